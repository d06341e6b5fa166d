/*
 * Holds VIP rules on top of the GDSKit.vip table, with levels from 0 to a fixed maximum of 12.
 * Level 0 has no table row, so DoInit builds a separate record that the getters return for level
 * 0. Player exp becomes a level by walking the table's need_recharge_gold thresholds upward.
 * GetVIPProps reads a level's row by reflection into display entries.
 */
using System;
using System.Collections.Generic;

public class VIPProxy : Proxy
{
    public class VIPPropertyVO
    {
        public VIPPropType propType;
        public string keyName;
        public float percentVal;
        public float intVal;
        public bool boolVal;

        public bool Visible()
        {
            // An entry is visible only with a true unlock flag or a positive number; any other
            // type gives false.
            if (propType == VIPPropType.Unlock)
            {
                return boolVal;
            }
            else if (propType == VIPPropType.Percentage)
            {
                return percentVal > 0;
            }
            else if (propType == VIPPropType.Value)
            {
                return intVal > 0;
            }

            return false;
        }
    }

    public enum VIPPropType
    {
        /// <summary>
        /// As the first member, this is also the default propType of a new VIPPropertyVO.
        /// </summary>
        Percentage,
        Value,
        Unlock
    }

    public int MaxVIPLevel
    {
        get{return 12;}
    }

    public int SweepVIPLevel
    {
        get{return 0;}
    }

    GDSKit.vip _vipZeroGdsInfo;

    public GDSKit.vip VipZeroGdsInfo { get { return _vipZeroGdsInfo; } }

    public override void DoInit()
    {
        _vipZeroGdsInfo = new GDSKit.vip();
        _vipZeroGdsInfo.buy_stamina_times = 1;
        // The value is read from the parameter table when that entry exists, and is 8 otherwise.
        _vipZeroGdsInfo.attack_super_pve_total_times = getTotalTimes();
    }

    int getTotalTimes()
    {
        if (GDSKit.parameter.HasInstance("vip0_player_attack_super_pve_times"))
                { return Convert.ToInt32(GDSKit.parameter.GetInstance("vip0_player_attack_super_pve_times").parameter_value); }
        return 8;
    }

    public override void DoDestroy()
    {
    }

    public List<VIPPropertyVO> GetVIPProps(int level)
    {
        GDSKit.vip gds = GDSKit.vip.GetInstance(level);
        Type classType = typeof(GDSKit.vip);
        // These fields are left out of the display; every other public field of the row becomes an
        // entry.
        var filterProps = new HashSet<string> {
			"vip_level",
			"vip_icon",
            "need_recharge_gold",
            "vip_reward_content",
            "buy_stamina_times"
        };

        List<VIPPropertyVO> ret = new List<VIPPropertyVO>();

        foreach (System.Reflection.FieldInfo fi in classType.GetFields())
        {
            if (filterProps.Contains(fi.Name))
            {
                continue;
            }

            VIPPropertyVO vip = new VIPPropertyVO();
            // Int fields become Value entries and float fields become Percentage entries. String
            // fields become Unlock entries whose flag comes from bool.TryParse, so text other than
            // true or false leaves it false. Fields of any other type are still added with the
            // default type and zero value, so Visible hides them.
            if (fi.FieldType == typeof(int))
            {
                vip.propType = VIPPropType.Value;
                vip.intVal = (int)fi.GetValue(gds);
            }
            else if (fi.FieldType == typeof(float))
            {
                vip.propType = VIPPropType.Percentage;
                vip.percentVal = (float)fi.GetValue(gds);
            }
            else if (fi.FieldType == typeof(string))
            {
                vip.propType = VIPPropType.Unlock;
                bool.TryParse((fi.GetValue(gds) as string), out vip.boolVal);
            }
            vip.keyName = fi.Name;
            ret.Add(vip);
        }

        return ret;
    }

    public int VIPLevel()
    {
        return VIPLevel(App.ProxyMgr.PlayerProxy.player.vipExperience);
    }

    public GDSKit.vip CurrentLevelGDS()
    {
        int level = VIPLevel();
        // Level 0 has no table row, so the record built in DoInit is returned.
        return level > 0 ? GDSKit.vip.GetInstance(VIPLevel()) : VipZeroGdsInfo;
    }

    public int VIPLevel(ulong curExp)
    {
        int currLevel = 0;
        // Climbs while exp reaches the next level's threshold. With thresholds 100 and 300 and exp
        // 150, level 1 is reached, then 150 < 300 stops the loop and the result is 1. At
        // MaxVIPLevel it breaks before reading a row beyond the maximum.
        ulong toLevelOne = (ulong)GDSKit.vip.GetInstance(1).need_recharge_gold;
        while (currLevel < App.ProxyMgr.VIPProxy.MaxVIPLevel
                && curExp >= toLevelOne)
        {
            currLevel++;
            if (currLevel == (int)App.ProxyMgr.VIPProxy.MaxVIPLevel)
            {
                break;
            }
            toLevelOne = (ulong)GDSKit.vip.GetInstance(currLevel + 1).need_recharge_gold;
        }
        return currLevel;
    }

    public ulong CurrentExp(ulong curExp)
    {
        int currLevel = 0;
        ulong toLevelOne = 0;

        // Returns exp unchanged unless it is above every threshold from level 1 to MaxVIPLevel, in
        // which case it is capped at the top threshold; exp 0 never enters the loop.
        while (currLevel <= (int)App.ProxyMgr.VIPProxy.MaxVIPLevel
                && curExp > toLevelOne)
        {
            currLevel++;
            if (currLevel > (int)App.ProxyMgr.VIPProxy.MaxVIPLevel)
            {
                curExp = (ulong)GDSKit.vip.GetInstance(App.ProxyMgr.VIPProxy.MaxVIPLevel).need_recharge_gold;
                break;
            }
            toLevelOne = (ulong)GDSKit.vip.GetInstance(currLevel).need_recharge_gold;
        }
        return curExp;
    }

    public GDSKit.vip GetGds(ulong curExp)
    {
        int level = VIPLevel(curExp);
        // Level 0 maps to the DoInit record, and every other level is read from the table.
        if (level == 0)
        {
            return VipZeroGdsInfo;
        }
        else
        {
            return GDSKit.vip.GetInstance(level);
        }
    }

    public GDSKit.vip GetGds(int vipLevel)
    {
        if (vipLevel == 0)
        {
            return VipZeroGdsInfo;
        }
        else
        {
            return GDSKit.vip.GetInstance(vipLevel);
        }
    }
}
