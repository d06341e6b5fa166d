/*
 * Top-left chrome icon for the first-payment offer, driven by the payment proxy's first-charge
 * state. It stays visible until the reward is claimed, shows a hint while the reward is unclaimed,
 * and opens the first-pay dialog on click.
 */
using proto_structs;
using UnityEngine;

public class FirstPayMenu : ChromeIconsMenu, ITopLeftIconMenu
{
	public GameObject UIRoot;
	public GameObject IconRoot;

	public UpgradeHintFlag updategradeHintFlag;

	private bool show = false;

	public GameObject go {
		get{
			return this.gameObject;
		}
	}

	public bool isShown {
		get {
			return show;
		}
	}

	public bool hasNotify
	{
		get
		{
			var state = App.ProxyMgr.PaymentProxy.GetFirstChargeState();

			return state == FirstRechargeStatusType.NOT_CLAIMED;
		}
	}

	public override void InitMenu(Chrome chrome)
	{
		base.InitMenu(chrome);

		if (updategradeHintFlag) {
			// The hint flag polls hasNotify, so the hint is active only while the state is
			// NOT_CLAIMED.
			updategradeHintFlag.hdlActive = () => hasNotify;
		}
	}

	public void UpdateUI()
	{
		var state = App.ProxyMgr.PaymentProxy.GetFirstChargeState();
		
		show = state != FirstRechargeStatusType.CLAIMED;

		this.gameObject.SetActive( show );
	}


	public void OnClick()
	{
		var state = App.ProxyMgr.PaymentProxy.GetFirstChargeState();

		if (state != FirstRechargeStatusType.CLAIMED)
		{
			App.GUIMgr.OpenDialog(GUIDialogId.FirstPayDialog);
		}
	}
}
