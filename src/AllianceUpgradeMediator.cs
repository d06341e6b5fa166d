/*
 * Sets up the alliance upgrade dialog with the gold the upgrade needs, the alliance's current gold
 * and the upgrade time in seconds. The dialog closes on cancel, or after starting the upgrade on
 * confirm.
 */
using System;
using UnityEngine;
public class AllianceUpgradeMediator : Mediator<AllianceUpgradeDialog>
{
    public AllianceUpgradeMediator()
    {
    }

    public override void OnOpen(System.Object param)
    {
        View.hdlBtnConfirmClicked = OnConfirm;
        View.hdlBtnCancelClicked = OnCancel;
        // The needed gold is cast to ulong to match the alliance gold passed beside it.
        ulong needGold = (ulong)App.ProxyMgr.AllianceProxy.GetUpgradeNeedGold();
        ulong min = App.ProxyMgr.AllianceProxy.allianceInfo.gold;
        int needTime = App.ProxyMgr.AllianceProxy.GetUpgradeNeedSecond();
        View.Init(needGold, min, needTime);
    }

    void OnCancel()
    {
        App.GUIMgr.CloseDialog(GUIDialogId.AllianceUpgrade, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
    }

    void OnConfirm()
    {
        // The upgrade request is sent before the dialog closes, and a failed close is ignored.
        App.ProxyMgr.AllianceProxy.DoUpgrade(null);
        App.GUIMgr.CloseDialog(GUIDialogId.AllianceUpgrade, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
    }
}
