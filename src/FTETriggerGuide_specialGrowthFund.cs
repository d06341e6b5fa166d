/*
 * Makes a guided click on the activity entry in the top left menu, opens the activity dialog on
 * the growth fund, and lets the assistant NPC explain it before hiding. The month card guide uses
 * the same guided control and differs only in the ActivityType passed and the text key.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_specialGrowthFund : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(
            new FTEGuideMainChromeClick(
                "TopLeftMenuActivity",
                () =>
                {
                    Interrupt();
                }));
        _steps.Add(new FTEStepAction(() =>
        {
            App.GUIMgr.OpenDialog(GUIDialogId.ActivityDialog, ActivityType.GrowthFund);
        }));
        _steps.Add(new FTEStepNPCShow(
           FTEMask.Position.LeftBottom,
           FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.special_growth_fund.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
