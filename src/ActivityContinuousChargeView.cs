/*
 * Shows the continuous-charge activity page: a repeating countdown label, the charged-days
 * progress, the special reward chest and a list wrapper for the daily rows. Init builds the list
 * wrapper, starts the countdown refresh and does the first layout. UpdateUI re-reads the payment
 * proxy to redo the progress and chest.
 */
using UnityEngine;

public class ActivityContinuousChargeView : GUIView
{
    public UILabel LblCntDown;
    public UILabel LblDays;
    public ListView ListV;
    public GameObject ItemTemplate;
    public ActivityRewardBox SpecialRewardItem;

    System.Action mSpecialClkFunc;
    ListViewWrapper mListViewWrapper;
    public Color timeCountDownColor; 
    public Color countDownDescColor;
    /// <summary>
    /// Row height passed to the list wrapper, truncated to an int in Init.
    /// </summary>
    public float ITEM_HEIGHT = 256f;

    #region Func
    public ListViewWrapper ChargeList
    {
        get { return mListViewWrapper; }
    }

    public System.Action SpecialClkFunc
    {
        get { return mSpecialClkFunc; }
        set { mSpecialClkFunc = value; }
    }

    public void Init()
    {
        mListViewWrapper = new ListViewWrapper(ListV, ItemTemplate, (int)ITEM_HEIGHT);
        // Starts immediately and repeats every half second, calling UpdateCountDownText by name.
        InvokeRepeating("UpdateCountDownText", 0, 0.5f);
        UpdateBasicUI();
    }

    void UpdateCountDownText()
    {
        string cntdown_text = (string)App.ProxyMgr.PaymentProxy.GetContinuousChargeInfo("CountDownText");
		// Wraps the proxy's text in the color tag and closes it with [-], so the color ends before
		// the rest of the label.
		cntdown_text = Utils.Color2NGUIPrefix(timeCountDownColor) + cntdown_text + "[-]";
        string cntdown_desc = Utils.Color2NGUIPrefix(countDownDescColor) + DI18n.T("common.activity.count_down") + "[-]";

        LblCntDown.text = cntdown_desc + " " + cntdown_text;
    }

    public void OnSpecialRewardClicked(GameObject go)
    {
        if (mSpecialClkFunc != null)
        {
            mSpecialClkFunc();
        }
    }

    #endregion

    public void UpdateUI()
    {
        UpdateBasicUI();
    }

    void UpdateBasicUI()
    {
        PaymentProxy paymentProxy = App.ProxyMgr.PaymentProxy;
        //"累积充值天数 2/4 天"
        string str_days = DI18n.T("dialog.consecutive_recharge.jackpot_count");
        string str_day = DI18n.T("common.day");
        int continue_days = (int)paymentProxy.GetContinuousChargeInfo("ContinuousChargedDays");
        int must_days = (int)paymentProxy.GetContinuousChargeInfo("ContinuousChargeTotalDayForSpecialReward");
        string sday = string.Empty;
        // Below the required days, the count and the total get separate color tags, as in 2/4.
        // Once the requirement is reached, as in 4/4, both share one tag.
        if (continue_days < must_days)
        {
            sday = "[c4b596]" + str_days +
                   " [fff8ca]" + continue_days + "[f0c067]/" + must_days +
                   "[c4b596] " + str_day;
        }
        else
        {
            sday = "[c4b596]" + str_days +
                   " [15d740]" + continue_days + "/" + must_days +
                   "[c4b596] " + str_day;
        }
        LblDays.text = sday;

        //Special Button.
        string state = (string)paymentProxy.GetContinuousChargeInfo("SpecialRewardClaimState");
        SpecialRewardItem.BoxType = ActivityRewardBox.ChestType.ChestType_Large;
        // Assigned rather than added, so repeated updates keep a single click handler.
        UIEventListener.Get(SpecialRewardItem.gameObject).onClick = OnSpecialRewardClicked;
        // Any state string other than the three here leaves the chest's previous state.
        if (state == "Claimed")
        {
            SpecialRewardItem.State = ActivityRewardBox.OpenState.OpenState_Empty;
        }
        else if (state == "CanClaim")
        {
            SpecialRewardItem.State = ActivityRewardBox.OpenState.OpenState_Open;
        }
        else if (state == "CantClaim")
        {
            SpecialRewardItem.State = ActivityRewardBox.OpenState.OpenState_Close;
        }
    }
}
