using System;

/// <summary>
/// What the buy-points dialog (SkillPointDialog) shows and does for one kind of daily purchase:
/// its texts, today's count, the cap (or the VIP table field holding it when maxBuyTimes is not
/// positive), the price of a purchase by the number already bought, and the purchase itself.
/// </summary>
public class BuyPointInfo
{
    public string strTitle;
    public string strBuy;
    public string strBuyResult;
    public string strBuyTimes;
    public string strNextVip;
    public string strMsg;
    public string strIncreaseVipDesc;

    public int maxBuyTimes;
    public int buyTimesToday;
    public string VipField;

    public Func<int, int> CallbackGetCost;
    public Action CallbackBuyPoint;
}
