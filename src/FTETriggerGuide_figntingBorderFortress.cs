/*
 * Makes a guided click on the border fortress entry in the top left menu, opens the CampWar
 * dialog, and lets the assistant NPC explain the border fortress before hiding it. The dialog gets
 * BorderFortressProxy.ifFlagShow as it stands when the action step runs, not when the steps are
 * built.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_figntingBorderFortress : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(
            new FTEGuideMainChromeClick(
                "TopLeftMenuBorderFortress",
                () =>
                {
                    Interrupt();
                }));
        _steps.Add(new FTEStepAction(() =>
        {
            App.GUIMgr.OpenDialog(GUIDialogId.CampWar, App.ProxyMgr.BorderFortressProxy.ifFlagShow);
        }));
        _steps.Add(new FTEStepNPCShow(
           FTEMask.Position.LeftBottom,
           FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.fighting_border_fortress.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
