/*
 * Wraps one lucky draw's configuration (gds) and the player's draw record to decide the draw's
 * price. It also builds the text showing draws left in the current draw_time cycle and checks
 * cooldown, free draws left today and the VIP level needed. gds and record must be set before any
 * method runs. DecideIsFree must run before drawPriceType is read, because the price is only
 * stored there.
 */
using System;
using System.Collections.Generic;
using GDSKit;
using proto_structs;
using UnityEngine;

public class LuckyDraw
{
    public string drawName;

    public GDSKit.lucky_draw gds;

    public LuckDrawRecord record;

    public static String NormalDrawType = "normalluckydraw";

    public static String SuperDrawType = "superluckydraw";

    public static String VipDrawType = "vipluckydraw";

    private LuckDrawPrice priceType;

    public LuckDrawPrice drawPriceType
    {
        get
        {
            return this.priceType;
        }
    }

    /// <summary>
    /// The draw is free once the cooldown is over and either there is no daily free limit
    /// (free_time_day ≤ 0) or free draws remain today. Otherwise super draws take the price the
    /// record says comes next, and other draws pay full price.
    /// </summary>
    public void DecideIsFree()
    {
        int num = this.GetLeftCDTime();
        int freeTimeToday = this.GetFreeTimeToday();
        if (num <= 0 && (this.gds.free_time_day <= 0 || freeTimeToday != 0))
        {
            this.priceType = LuckDrawPrice.PRICE_FREE;
        }
        else if (this.record.type != SuperDrawType)
        {
            this.priceType = LuckDrawPrice.PRICE_FULL;
        }
        else
        {
            this.priceType = this.record.next;
        }
    }

    public string GetDrawName()
    {
        return DI18n.T("dialog." + this.drawName + ".luckydraw.name");
    }

    public string GetDrawDesc()
    {
        if (this.gds.draw_time == 0)
            return string.Empty;
        // Draws left in the current cycle. For example, draw_time 10 and 23 draws so far give 10 -
        // 3 = 7.
        int num1 = this.gds.draw_time - this.record.drawTimes % this.gds.draw_time;
        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("gacha_count", num1);
        if (this.drawName.Equals(VipDrawType))
        {
           return DI18n.T("dialog.vipluckydraw.luckydraw.nextdraw.obtaingeneral", args);
        }
        else if (this.drawName.Equals(SuperDrawType))
        {
           // Super draws use a separate text while fewer than 10 draws have been made.
           if (record.drawTimes < 10)
           {
               return DI18n.T("dialog.superluckydraw.luckydraw.nextdraw.obtaingeneral_new", args);
           }
           else
           {
               return DI18n.T("dialog." + this.drawName + ".luckydraw.nextdraw.obtaingeneral", args);
           }
        }
        else
          return DI18n.T("dialog." + this.drawName + ".luckydraw.nextdraw.obtaingeneral", args);
    }

    public bool IsCD()
    {
        return this.GetLeftCDTime() > 0;
    }

    public int GetFreeTimeToday()
    {
        return Mathf.Max(0, this.gds.free_time_day - this.record.dayDrawTimes);
    }

    public int GetLeftCDTime()
    {
        // free_countdown divided by 1000, minus DurationSince(lastDrawAt), truncated and clamped
        // at 0. For example, 600000 with 450.5 elapsed gives 149.
        return Mathf.Max(0, (int)((float)this.gds.free_countdown / 1000f - App.ProxyMgr.ApplicationProxy.DurationSince((ulong)this.record.lastDrawAt)));
    }

    public bool IsOpen()
    {
        // The draw is available when the VIP level is at least gds.need_condition.
        return App.ProxyMgr.VIPProxy.VIPLevel() >= this.gds.need_condition;
    }
    public enum ConsumeType
    {
        PROP = 1,
        GOLD = 2,
    }
}
