/*
 * Renders one payment product in the store grid and reports buy clicks with the product's
 * commodity id. Init runs once per instance: it fixes the settings, creates the alliance gift view
 * and hooks both buy buttons. SetData runs each time the grid binds a product; it picks the card
 * layout for payment_type 2 or the other layout otherwise, and fills in prices, bonuses and a
 * badge. While PaymentProxy reports the product as locked, a repeating invoke animates dots after
 * the paying text, until a later SetData sees the lock cleared.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class PaymentGridItem : MonoBehaviour
{
	public int payingSuffixMaxLength = 3; // 钻石后面省略点个数
	public float payingRefreshTime = 1f; // 钻石后面省略点刷新周期
	public UISprite sprIcon;

	// 月卡提前充值的时候，显示月卡名字
	public UILabel lbl_Card_Prop_Name;
	// 普通充值的时候，显示普通充值的名字
	public UILabel lbl_Prop_Name;

	public UISprite sprBg;
	public UISprite sprHot;

	// 正在支付中
	public GameObject payingGroup;
	public UILabel lblPaying;

	public GameObject cardGroup;
	public Color cardBgColor;
	public Color remainTitleColor; // 废弃
	public Color remainTimesColor; // 废弃
	public UIButton btnBuyCard;
	public GameObject cardNormalGroup;
	public UILabel lblBuyCard;
	public UILabel lblRemainTimes; // 显示卡片剩余的天数
	public UILabel lblGetImmediately;
	public UILabel lblGetEveryDay;

	// 其他
	public GameObject otherGroup;
	public GameObject otherNormalGroup;
	public Color otherBgColor;
	public UIButton btnBuyOther;
	public UILabel lblBuyOther;
	public GameObject objExtraGold; // 产品额外奖励的钻石
	public UILabel lblFirstPresent; // 废弃
	public UILabel lblFirstPresentAmount; // 显示赠送的钻石数量

	public GameObject giftParent;
	public UILabel giftNum;
	public GameObject giftTmp;

	private const string payingSuffix = ".";
	private const string kGoldEffectName = "gold_ef";
	private bool mLocking;
	private int mPayingIndex;
	private string mCommodityId = string.Empty;
	private string payingStr = string.Empty;
	private AllianceGift allianceGift;
	private GDSKit.alliance_gift giftCfg;
	private GameObject gold_effect_object_;

	public Action<string> hdlBuyBtnClicked;

	public void Init()
	{
		// A zero refresh period becomes 1. A negative dot count becomes 1, since UpdatePayingState
		// takes the modulo of payingSuffixMaxLength + 1.
		if (this.payingRefreshTime == 0f)
		{
			this.payingRefreshTime = 1f;
		}
		if (this.payingSuffixMaxLength < 0)
		{
			this.payingSuffixMaxLength = 1;
		}
		this.payingStr = DI18n.T("payment.paying");
		// The gift view is created only once per item, at half scale under giftParent, so pooled
		// items keep it.
		if (this.allianceGift == null)
		{
			GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.giftTmp);
			Transform transform = go.transform;
			transform.SetParent(this.giftParent.transform);
			transform.localScale = new Vector3(0.5f, 0.5f, 1f);
			transform.localPosition = Vector3.zero;
			this.allianceGift = go.GetComponent<AllianceGift>();
		}
		// Both buttons report mCommodityId, so a click names the product most recently passed to
		// SetData.
		UIEventListener.Get(this.btnBuyCard.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnBuyBtnClicked);
		UIEventListener.Get(this.btnBuyOther.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnBuyBtnClicked);
	}

	public void SetData(ProductInfo productInfo)
	{
		// The gold effect is loaded once per item. Its visibility comes from the product given to
		// the call that started the load, and a failed load leaves the item without the effect.
		if (this.gold_effect_object_ == null)
		{
			App.ResMgr.Load<GameObject>(kGoldEffectName, new ResMgr.OnAssetLoadedSuccess<GameObject>(delegate(GameObject obj)
			{
				this.gold_effect_object_ = UnityEngine.Object.Instantiate<GameObject>(obj);
				Utils.AddChildAndReset(this.sprIcon.gameObject, this.gold_effect_object_, true, true);
				this.gold_effect_object_.SetActive(productInfo.gds.payment_type == 1);
			}), new ResMgr.OnAssetLoadedFailed(delegate(string error)
			{
			}));
		}
		this.mCommodityId = productInfo.gds.internal_id;
		// A locked commodity shows the paying group and hides the normal buy group of whichever
		// layout is used.
		bool flag = App.ProxyMgr.PaymentProxy.HasLocked(this.mCommodityId);
		GDSKit.payment_ui instance = GDSKit.payment_ui.GetInstance(this.mCommodityId);
		this.sprIcon.spriteName = instance.style_param_orig.icon;
		this.payingGroup.gameObject.SetActive(flag);
		// Entering or leaving the paying state on every bind keeps a reused item from animating a
		// lock that belonged to a previous product.
		if (flag)
		{
			this.EnterPayingState();
		}
		else
		{
			this.QuitPayingState();
		}
		// payment_type 2 uses the card layout, with remaining days and daily gold. Every other
		// type uses the other layout, with extra gold and an alliance gift.
		if (productInfo.gds.payment_type == 2)
		{
			this.cardGroup.SetActive(true);
			this.otherGroup.SetActive(false);
			this.giftParent.SetActive(false);
			Utils.SetActive(this.lbl_Card_Prop_Name.gameObject, true);
			Utils.SetActive(this.lbl_Prop_Name.gameObject, false);
			this.lbl_Card_Prop_Name.text = PaymentProxy.GetCommodityName(productInfo.gds.internal_id);
			this.cardNormalGroup.SetActive(!flag);
			this.lblBuyCard.text = productInfo.PriceStr;
			this.sprBg.color = this.cardBgColor;
			proto_structs.PaymentGoldMineRec goldmine = App.ProxyMgr.PaymentProxy.GetGoldmine(productInfo.gds.internal_id);
			// Remaining days are shown only when a goldmine record exists for this product.
			this.lblRemainTimes.gameObject.SetActive(goldmine != null);
			if (goldmine != null)
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("month_card_remaining_days", PaymentProxy.GetGoldmineRemainTimes(goldmine));
				this.lblRemainTimes.text = DI18n.T("monthly_card.remainingdays", dictionary);
			}
			// The card button is enabled only when PaymentProxy allows this goldmine to be bought.
			this.btnBuyCard.isEnabled = App.ProxyMgr.PaymentProxy.CanBuyGoldmine(productInfo.gds.internal_id);
			Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
			dictionary2.Add("month_card_gold", productInfo.gds.gold);
			this.lblGetImmediately.text = DI18n.T("monthly_card.bonus_description", dictionary2);
			Dictionary<string, object> dictionary3 = new Dictionary<string, object>();
			dictionary3.Add("month_card_daily_gold", PaymentProxy.MonthCardGetEveryDay);
			this.lblGetEveryDay.text = DI18n.T("monthly_card.bonus_desp_extra", dictionary3);
			this.sprHot.gameObject.SetActive(true);
			this.sprHot.spriteName = "icon_payment_overflow";
		}
		else
		{
			this.cardGroup.SetActive(false);
			this.otherGroup.SetActive(true);
			this.giftParent.SetActive(true);
			Utils.SetActive(this.lbl_Card_Prop_Name.gameObject, false);
			Utils.SetActive(this.lbl_Prop_Name.gameObject, true);
			this.lbl_Prop_Name.text = PaymentProxy.GetCommodityName(productInfo.gds.internal_id);
			this.otherNormalGroup.SetActive(!flag);
			this.lblBuyOther.text = productInfo.PriceStr;
			this.sprBg.color = this.otherBgColor;
			string text = string.Empty;
			proto_structs.PaymentRechargeRec recharge = App.ProxyMgr.PaymentProxy.GetRecharge(productInfo.gds.internal_id);
			// With a recharge record the bonus shown is extra_gold; without one it is
			// firstbuy_extra_gold. In both cases objExtraGold is shown.
			if (recharge != null)
			{
				text = "+" + productInfo.gds.extra_gold.ToString();
				this.objExtraGold.SetActive(true);
			}
			else
			{
				text = "+" + productInfo.gds.firstbuy_extra_gold.ToString();
				this.objExtraGold.SetActive(true);
			}
			this.lblFirstPresentAmount.text = text;
			this.giftCfg = GDSKit.alliance_gift.GetInstance(productInfo.gds.alliance_gift_name);
			this.allianceGift.SetData(this.giftCfg);
			this.giftNum.text = "x" + productInfo.gds.alliance_gift_quantity.ToString();
			// Badge priority: a missing recharge record gives the double badge. Failing that, the
			// one fixed id gives the overflow badge, then a nonzero is_hot gives the hot sale
			// badge, and otherwise no badge is shown.
			if (recharge == null)
			{
				this.sprHot.gameObject.SetActive(true);
				this.sprHot.spriteName = "icon_payment_double";
			}
			else if (productInfo.gds.internal_id == "648rmb")
			{
				this.sprHot.gameObject.SetActive(true);
				this.sprHot.spriteName = "icon_payment_overflow";
			}
			else if (instance.style_param_orig.is_hot != 0)
			{
				this.sprHot.gameObject.SetActive(true);
				this.sprHot.spriteName = "icon_payment_hot_sale";
			}
			else
			{
				this.sprHot.gameObject.SetActive(false);
			}
		}
	}

	private void EnterPayingState()
	{
		// mLocking keeps InvokeRepeating from being started twice; setting mPayingIndex to -1
		// makes the first tick show 0 dots.
		if (this.mLocking)
		{
			return;
		}
		this.mLocking = true;
		this.mPayingIndex = -1;
		base.InvokeRepeating("UpdatePayingState", 0f, this.payingRefreshTime);
	}

	private void UpdatePayingState()
	{
		// Cycles through 0..payingSuffixMaxLength; with 3, the dot count on each tick runs 0, 1,
		// 2, 3, 0.
		this.mPayingIndex = (this.mPayingIndex + 1) % (this.payingSuffixMaxLength + 1);
		StringBuilder stringBuilder = new StringBuilder(this.mPayingIndex);
		for (int i = 0; i < this.mPayingIndex; i++)
		{
			stringBuilder.Append(".");
		}
		this.lblPaying.text = this.payingStr + stringBuilder.ToString();
	}

	private void QuitPayingState()
	{
		// Cancels only when a paying animation was actually started.
		if (!this.mLocking)
		{
			return;
		}
		this.mLocking = false;
		base.CancelInvoke("UpdatePayingState");
	}

	private void OnBuyBtnClicked(GameObject obj)
	{
		if (this.hdlBuyBtnClicked != null)
		{
			this.hdlBuyBtnClicked(this.mCommodityId);
		}
	}
}
