/*
 * Fills in and handles the VIP tips dialog about super PVE attack counts. The player's VIP table
 * row is looked up once at registration. On each open the dialog shows one of two layouts: a
 * max-level message with only a confirm button, or the next level with the extra attacks it grants
 * and an upgrade button. The upgrade button closes the dialog and opens the payment dialog. Both
 * layouts end with the remaining daily attacks over the current level's total.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using GDSKit;

public class VipTipsMediator : Mediator<VipTipsDialog>
{
    /// <summary>
    /// Looked up in OnRegister from the player's vipExperience and reused by every OnOpen, so it
    /// reflects the player's state at registration.
    /// </summary>
    GDSKit.vip vipConfData;

    public VipTipsMediator()
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();

        View.Init();

        vipConfData = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);
		
        UIEventListener.Get(View.btnUpgradeVIP.gameObject).onClick += OnUpgradeVIPClicked;
        UIEventListener.Get(View.btnConfirm.gameObject).onClick += OnConfirmClicked;
    }
	
    public override void OnOpen(object param)
    {
		base.OnOpen(param);
		
		View.lblVipIncreaseFront.text = "(";
        Dictionary<string, object> localMap = new Dictionary<string, object>();
        GDSKit.vip nextVipGds = null;
        // 是否是最大VIP等级
        if (vipConfData.vip_level >= App.ProxyMgr.VIPProxy.MaxVIPLevel)
        {
            View.lblVipIncreaseLevel.text = vipConfData.vip_level.ToString();
            Utils.SetActive(View.objConfirm, true);
            Utils.SetActive(View.objUpgradeVIP, false);
            Utils.SetActive(View.objVipIncrease, false);
            View.lblContent.text = DI18n.T("dialog.super_pve_atk_num_all.vip_max");
        }
        else
        {
            nextVipGds = App.ProxyMgr.VIPProxy.GetGds(vipConfData.vip_level + 1);
            View.lblVipIncreaseLevel.text = (vipConfData.vip_level + 1).ToString();
            Utils.SetActive(View.objConfirm, false);
            Utils.SetActive(View.objUpgradeVIP, true);

            View.lblContent.text = DI18n.T("dialog.super_pve_atk_num_all_max");
            // The extra attempts are the next level's total minus the current one, so 8 - 5 gives
            // "3"; the closing parenthesis pairs with the "(" set at the top of OnOpen.
            localMap.Add("extra_times", (nextVipGds.attack_super_pve_total_times - vipConfData.attack_super_pve_total_times).ToString());
            View.lblVipIncreaseEnd.text = DI18n.T("dialog.stamina.vip_extra_times", localMap) + ")";
            View.sprVipIcon.MakePixelPerfect();
        }

        // The bracketed hex codes are color tags inside the label text, so the remaining count and
        // the slash-total are shown in different colors.
        View.lblCanBuyTime.text = DI18n.T("dialog.super_pve_all_max") + " [c4b596]" + App.ProxyMgr.PveProxy.SuperPveLeftAttackTimes.dayLeft + "[f0c067]/" + vipConfData.attack_super_pve_total_times;
    }
     

    private void OnUpgradeVIPClicked(GameObject go)
    {
        // The dialog closes itself before the payment dialog is requested.
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
        App.GUIMgr.OpenDialog(GUIDialogId.Payment, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }
    private void OnConfirmClicked(GameObject go)
    {
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
    }
}
