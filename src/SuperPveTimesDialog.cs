/*
 * Sets the fixed, localized text of the dialog for buying extra attack attempts. It also sets the
 * tooltip message and the text and caret colors of the purchase-count input. Init only writes
 * static content. It sets no counts, prices or VIP values.
 */
using UnityEngine;

public class SuperPveTimesDialog : GUIDialog {

    public UILabel lblTitle;
    public UILabel lblCanBuyTimes;

    public GameObject objVipIncrease; // vip额外增加次数的addon Vip图标
    public UISprite sprVipIcon;
    public UILabel lblVipIncreaseFront;
    public UILabel lblVipIncreaseLevel;
    public UILabel lblVipIncreaseEnd;
    public UILabel lblUpdateTip;
    public TooltipBtn toolTipBtn;

    public GameObject objBuyGroup;
    public UIInput inputBuyCount;
    public UIButton btnAddCount;
    public UIButton btnReduceCount;

    public UIButton btnBuy;
    public UILabel lblBuy;

    public UILabel lblBuyCount;
    public UILabel lblGold;

    public GameObject objPromotionGroup;
    public UILabel lblBuyVipTip;
    public UILabel lblBuyVipBtn;
    public GameObject btnBtnBuyVip;

    public void Init() {
        lblTitle.text = DI18n.T("dialog.super_pve_atk_num.buy_title");
        lblBuy.text = DI18n.T("button.buy");
        lblUpdateTip.text = DI18n.T("dialog.super_pve_atk_num.buy_reset");

        toolTipBtn.msg = DI18n.T("hints.super_pve_buy");

        // The input text and the caret use the same cream RGB (1, 0.973, 0.792) at full alpha.
        inputBuyCount.activeTextColor = new Color(1f, 0.9725490f, 0.7921569f, 1.0f);
        inputBuyCount.caretColor = new Color(1f, 0.9725490f, 0.7921569f, 1.0f);

        lblBuyVipBtn.text = DI18n.T("button.upgrade_vip");
    }
}
