/*
 * Makes a guided click on the VIP info element on the main chrome, opens the VIPDetail dialog,
 * lets the assistant NPC explain VIP, and then hides the NPC. The dialog opens from an action step
 * added after the guided click, with no argument. The spoken line comes from DI18n.T with the
 * special_vip key.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_specialVIP : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(
            new FTEGuideMainChromeClick(
                "mainChromePlayerVipInfo",
                () =>
                {
                    Interrupt();
                }));
        _steps.Add(new FTEStepAction(() =>
        {
            App.GUIMgr.OpenDialog(GUIDialogId.VIPDetail);
        }));
        _steps.Add(new FTEStepNPCShow(
           FTEMask.Position.LeftBottom,
           FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.special_vip.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
