/*
 * Makes a guided click on the top left activity entry, opens ActivityDialog with
 * ActivityType.PayMent, and lets the assistant NPC show, speak one localized line about the month
 * card and hide. Unlike the payment and chat guides, this click step gets no offset vectors.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_specialMounthCard : FTETriggerBaseTask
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
            App.GUIMgr.OpenDialog(GUIDialogId.ActivityDialog,ActivityType.PayMent);
        }));
        _steps.Add(new FTEStepNPCShow(
           FTEMask.Position.LeftBottom,
           FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.special_monthcard.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
