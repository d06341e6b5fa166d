/*
 * Dialog with a title, tips, a VIP increase group and upgrade and confirm buttons. Init only fills
 * the title, the reset tip and the two button captions with localized text.
 */
using UnityEngine;

public class VipTipsDialog : GUIDialog {
	
	public UILabel lblTitle;
	public UILabel lblCanBuyTime;
	public GameObject objVipIncrease;	// vip_icon[sprite], increase_front[label], vip,level[label], end[label]
	public UISprite sprVipIcon;
	public UILabel lblVipIncreaseFront;
	public UILabel lblVipIncreaseLevel;
	public UILabel lblVipIncreaseEnd;
	public UILabel lblResetTips;
	public UILabel lblContent;
	
	public GameObject objUpgradeVIP;	// button + lblText
    public UILabel lblUpgradeBtnText;
    public UIButton btnUpgradeVIP;
		
	public GameObject objConfirm;		// button + lblText
	public UILabel lblConfirmText;
	public UIButton btnConfirm;
	
	/// <summary>
	/// Sets text only; it leaves the groups' visibility and the remaining labels untouched.
	/// </summary>
	public void Init()
	{
		lblTitle.text = DI18n.T ("dialog.super_pve_all_max");
		lblResetTips.text = DI18n.T ("dialog.super_pve_atk_num.buy_reset");
		lblUpgradeBtnText.text = DI18n.T ("button.upgrade_vip");
		lblConfirmText.text = DI18n.T ("button.confirm");
	}
}
