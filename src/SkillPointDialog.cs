/*
 * Fills a point-purchase dialog's static texts from a BuyPointInfo. The title, buy label, buy
 * result and VIP description come from info. The VIP button text is localized, and the tooltip
 * shows only when a message exists.
 */
using UnityEngine;

public class SkillPointDialog : GUIDialog 
{
    public GameObject objBuyRoot;
    public GameObject objInfoRoot;
    public GameObject objIncVipRoot;

    public UILabel lblTitle;
    public UILabel lblBuyResult;
    public UILabel lblBuy;
    public UIButton btnBuy;
    public UILabel lblGold;
    public UILabel lblBuyTimes;

    public GameObject objNextVipRoot;
    public UISprite sprNextVip;
    public UILabel lblNextVipFront;
    public UILabel lblNextVipEnd;
    public UILabel lblNextVipLevel;
    public TooltipBtn tip;

    public UILabel lblIncreaseVip;
    public UILabel lblIncreaseVipDesc;
    public UIButton btnIncreaseVip;
    // Use this for initialization
    public void InitStatic(BuyPointInfo info)
    {
        lblTitle.text = info.strTitle;
        lblBuy.text = info.strBuy;
        lblBuyResult.text = info.strBuyResult;
        // The tooltip is hidden for a null or empty message, but msg is still assigned either way.
        tip.gameObject.SetActive(!string.IsNullOrEmpty(info.strMsg));
        tip.msg = info.strMsg;

        lblIncreaseVip.text = DI18n.T("button.upgrade_vip");
        lblIncreaseVipDesc.text = info.strIncreaseVipDesc;
    }	
}
