/*
 * Shows one glory-shop good as a row whose exchange button hands the good back to a listener.
 * UpdateItem stores the good, fills the icon, amount and price, and then decides whether the
 * button is enabled. That decision runs in order: the VIP level gate first, then the silver
 * balance check, then the canBuy flag. The good's result status decides whether the "+amount"
 * popup is shown with effects, shown plainly or hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class GloryBuyItem : MonoBehaviour
{
    /// <summary>
    /// Set only by UpdateItem and passed to btnBuyClicked on click, so it is null until the first
    /// UpdateItem.
    /// </summary>
    private GloryBuyDialog.GloryGood _good;
    public LoadTexture good_icon;
    public UILabel amount_label;
    public UIButton buy_button;

    public UILabel buy_label;
    public UISprite cost_icon;
    public UILabel cost_label;
    public GameObject GetShow;
    public UILabel unlocl_label;
    public Animator icon_animator;
    public ParticleSystem GetShowEffect;
    public UILabel getResNum;

    public delegate void hdlBuyClicked(GloryBuyDialog.GloryGood good);

    public hdlBuyClicked btnBuyClicked;


    public void UpdateItem(GloryBuyDialog.GloryGood good, bool canBuy = false)
    {
        _good = good;
        good_icon.spriteName = good.icon_name;
        amount_label.text = good.amount.ToString();
        buy_label.text = DI18n.T("button.exchange");
        if (App.ProxyMgr.VIPProxy.VIPLevel() >= good.unlockVip)
        {
            buy_button.isEnabled = true;
            Utils.SetActive(unlocl_label.gameObject, false);
            // For cost types other than 6 or 7, the cost icon and label keep whatever an earlier
            // call set.
            if (good.costType == 6)
            {
                cost_icon.spriteName = "icon_silver";
                // With 500 silver and a cost of 600, the button is disabled and the price turns
                // orange.
                if (App.ProxyMgr.CityProxy.GetResource(CityProxy.ResType.SILVER) >= (ulong)good.cost)
                {
                    buy_button.isEnabled = true;
                    cost_label.text = "[F0C067]" + good.cost.ToString();

                }
                else
                {
                    buy_button.isEnabled = false;
                    cost_label.text = "[FA7800]" + good.cost.ToString();
                }
            }
            else if (good.costType == 7)
            {
                cost_icon.spriteName = "icon_gold";
                buy_button.isEnabled = true;
                cost_label.text = "[F0C067]" + good.cost.ToString();
            }
        }
        else
        {
            buy_button.isEnabled = false;
            cost_label.text = "[F0C067]" + good.cost.ToString();
            Utils.SetActive(unlocl_label.gameObject, true);
            Dictionary<string, object> tmpDic = new Dictionary<string, object>();
            tmpDic.Add("vip_level", good.unlockVip);
            unlocl_label.text = DI18n.T("dialog.exchange_glory.need_vip", tmpDic);

        }
        // This runs last, so false overrides any earlier enable, while true keeps the VIP and
        // silver result.
        if (!canBuy)
        {
            buy_button.isEnabled = false;
        }
        // Any other status leaves GetShow as it was.
        switch (good.resultShowStatus)
        { 
            case GloryBuyDialog.GloryGood.ResultShowStatus.Waitting:
                ShowGetWithEffect(good.amount);
                break;
            case GloryBuyDialog.GloryGood.ResultShowStatus.Showing:
                ShowGet(good.amount);
                break;
            case GloryBuyDialog.GloryGood.ResultShowStatus.Ended:
                Utils.SetActive(GetShow, false);
                break;
        }
        
    }

    public void OnBtnBuyClicked()
    {
        if (btnBuyClicked != null)
        {
            btnBuyClicked(_good);
        }
    }

    /// <summary>
    /// 显示得到的数量
    /// </summary>
    public void ShowGet(int amount)
    {
        Utils.SetActive(GetShow, true);
        getResNum.text = "+" + amount;

    }

    /// <summary>
    /// 带特效显示得到的数量
    /// </summary>
    /// <param name="amount"></param>
    public void ShowGetWithEffect(int amount)
    {
        ShowGet(amount);
        // Layer 0 at normalized time 0 restarts the clip, so each call replays it from the
        // beginning.
        icon_animator.Play("ani_Icon_baoxiang", 0, 0f);
        GetShowEffect.Play();
    }

}
