/*
 * Makes a guided click on the payment menu on the main chrome, opens the Payment dialog, and lets
 * the assistant NPC explain payment before hiding. The click step gets two offset vectors, both
 * with negative components. Its callback calls the inherited Interrupt().
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_specialPayment : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(
            new FTEGuideMainChromeClick(
                "mainChromePaymentMenu",
                () =>
                {
                    Interrupt();
                },
                new Vector3(-25,-25f),
                new Vector3(-10f,-10f)));
        _steps.Add(new FTEStepAction(() =>
        {
            // No argument goes to the dialog here, unlike the activity guides, which pass an
            // ActivityType.
            App.GUIMgr.OpenDialog(GUIDialogId.Payment);
        }));
        _steps.Add(new FTEStepNPCShow(
           FTEMask.Position.LeftBottom,
           FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.special_payment.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
