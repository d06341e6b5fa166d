/*
 * Fills one day's row of the continuous-charge list. SetData asks the payment proxy for that day's
 * rewards, claim state and charge amounts. It reuses pooled reward widgets and sets the claim
 * button and day label. The day passed to SetData is kept and handed to the claim callback when
 * OnClaimBtnClicked runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityContinuousChargeListItem : MonoBehaviour
{
    public UIGrid gridItems;
    public UIButton ClaimBtn;
    public UILabel LblDay;

    public DropItem itemTmp;

    private System.Action<int> mClaimClickFunc;
    /// <summary>
    /// Reward widgets created so far; they are kept between SetData calls and hidden rather than
    /// destroyed when fewer rewards are shown.
    /// </summary>
    private List<DropItem> item_pool = new List<DropItem>();
    private int mDay;

    #region Func
    public System.Action<int> ClaimBtnClickFunc
    {
        get { return mClaimClickFunc; }
        set { mClaimClickFunc = value; }
    }

    public void Init()
    {
    }

    public void SetData(int day)
    {
        PaymentProxy paymentProxy = App.ProxyMgr.PaymentProxy;
        mDay = day;
        //Item
        DropItemVO[] item_array = (DropItemVO[])paymentProxy.GetContinuousChargeInfo("GetRewardListByDay_DropVO", day);

        int i;
        // Reuses pooled widgets and clones the template only when the pool runs out. For example,
        // 3 rewards with a pool of 5 fills slots 0 to 2, and the loop below hides slots 3 and 4.
        for (i = 0; i < item_array.Length; ++i)
        {
            if (i + 1 > this.item_pool.Count)
            {
                GameObject item_go = GameObject.Instantiate(itemTmp.gameObject) as GameObject;
                Utils.AddChildAndReset(gridItems.gameObject, item_go);

                var _item = item_go.GetComponent<DropItem>();
                this.item_pool.Add(_item);
            }

            DropItem item = item_pool[i];
            Utils.SetActive(item.gameObject, true);
            DropItemVO di = item_array[i];
            item.SetData(di);
        }

        for (; i < this.item_pool.Count; ++i)
        {
            Utils.SetActive(this.item_pool[i].gameObject, false);
        }

        //Button
        string state = (string)paymentProxy.GetContinuousChargeInfo("GetClaimStateByDay", day);
        // A state string not matched below leaves the button's text and enabled flag from the
        // previous call.
        if (state == "Claimed")
        {
            ClaimBtn.isEnabled = false;
            ClaimBtn.title.text = DI18n.T("button.claimed");
        }
        else if (state == "CanClaim")
        {
            ClaimBtn.isEnabled = true;
            ClaimBtn.title.text = DI18n.T("button.claim");
        }
        else if (state == "NeedCharge")
        {
            ClaimBtn.isEnabled = true;
            ClaimBtn.title.text = DI18n.T("button.payment");
        }
        else if (state == "Wait")
        {
            // The Wait label is filled with this row's day number.
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("day", mDay);

            ClaimBtn.title.text = DI18n.T("button.day_open", args);
            ClaimBtn.isEnabled = false;
        }
        else if (state == "Closed")
        {
            ClaimBtn.title.text = DI18n.T("button.miss_activity");
            ClaimBtn.isEnabled = false;
        }

        //LabelS
        int day_now = (int)paymentProxy.GetContinuousChargeInfo("ActivityToday");

        Dictionary<string, object> args2 = new Dictionary<string, object>();
        args2.Add("day", mDay);
        string str_desc = DI18n.T("dialog.consecutive_recharge.ordinal_day", args2);
        // Only today's row shows the amount charged so far; other rows show zero against their
        // threshold. For example, 30 charged of 50 needed takes the split-color form, while 60 of
        // 50 takes the single-color form.
        if (day_now == mDay)
        {
            //当天
            int coin_today = (int)paymentProxy.GetContinuousChargeInfo("ChargedCoinToday");
            int need_coin = (int)paymentProxy.GetContinuousChargeInfo("NeedChargeCoinByDay", day_now);

            args2.Clear();
            args2.Add("threshold", need_coin);
            if (coin_today < need_coin)
            {
                args2.Add("fill_in", "[c4b596]" + coin_today + "[f0c067]/" + need_coin);
            }
            else
            {
                args2.Add("fill_in", "[15d740]" + coin_today + "/" + need_coin);
            }

            str_desc += "   " + DI18n.T("dialog.consecutive_recharge.today_detail", args2);
        }
        else
        {
            int need_coin = (int)paymentProxy.GetContinuousChargeInfo("NeedChargeCoinByDay", mDay);

            args2.Clear();
            args2.Add("threshold", need_coin);
            args2.Add("fill_in", "[c4b596]0[f0c067]/" + need_coin);
            str_desc += "   " + DI18n.T("dialog.consecutive_recharge.today_detail", args2);
        }

        LblDay.text = str_desc;
    }

    #endregion

    /// <summary>
    /// Reports the stored day, so SetData must run before a click for the callback to receive a
    /// meaningful day.
    /// </summary>
    public void OnClaimBtnClicked()
    {
        if (mClaimClickFunc != null)
        {
            mClaimClickFunc(mDay);
        }
    }
}
