/*
 * Guides the player from the player info button on the main chrome into the nobility section, then
 * lets the assistant NPC explain nobility. LoadFTEGDS keeps the base steps and then appends these
 * in order: a guided main chrome click, an action that opens the PlayerInfo dialog, a half-second
 * wait, a guided dialog click on the nobility button, and finally the NPC show, speak and hide
 * steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_StrengthenGlory : FTETriggerBaseTask
{
    bool condition_isOpenDecompose;
    Vector2 slotScreenPos = Vector2.zero;
    int recvSlotClicked = 0;

    public FTETriggerGuide_StrengthenGlory() { }

    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(
            new FTEGuideMainChromeClick(
                "mainChromePlayerInfoView",
                () =>
                {
                    Interrupt();
                },
                new Vector3(10f, -50),
                new Vector3(50f, 0)));
        _steps.Add(new FTEStepAction(() =>
            {
                // The dialog receives the id from PlayerProxy.player. The lambda reads it when the
                // action step runs, not when LoadFTEGDS builds the list.
                App.GUIMgr.OpenDialog(GUIDialogId.PlayerInfo, App.ProxyMgr.PlayerProxy.player.id);
            }));
        _steps.Add(new FTEStepWait(.5f));   // waiting for dialog opened animation.
        _steps.Add(
            new FTEGuideDialogClick(
                "NobilityClickNobilityButton",
                () =>
                {
                    Interrupt();
                },
                new Vector3(50f, 0)));
        _steps.Add(new FTEStepNPCShow(
            FTEMask.Position.LeftBottom,
            FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.stronger_nobility.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
