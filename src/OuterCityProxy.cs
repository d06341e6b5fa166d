using System;
using System.Collections.Generic;
using GDSKit;
using proto_structs;

/// <summary>
/// The player's outer (satellite) cities, numbered 1 to 4: whether each is locked, unlocked or
/// created, its type, and its buildings. Buildings of every city come in the one building list
/// (CityProxy.bdlist); an outer city's slots are numbered cityIndex * SLOT_BASE + the slot's index
/// inside that city, main city slots are below SLOT_BASE.
/// </summary>
public class OuterCityProxy : Proxy
{
    public const uint SLOT_BASE = 1000;
    public const int MAX_OUTER_CITY = 4;

    public enum OuterCityState
    {
        Locked,
        UnlockUnCreated,
        Created,
    }

    public override void DoInit()
    {
    }

    public override void DoDestroy()
    {
    }

    #region slots
    public static bool IsSlotInOuterCity(uint slot)
    {
        return slot >= SLOT_BASE;
    }

    public bool IsSlotInMainCity(uint slot)
    {
        return !IsSlotInOuterCity(slot);
    }

    /// <summary>
    /// True when the slot is an outer city's and holds an outer-city building.
    /// </summary>
    public bool IsSlotInOuterCityByType(uint slot)
    {
        if (!IsSlotInOuterCity(slot))
        {
            return false;
        }
        Building b;
        return App.ProxyMgr.CityProxy.bdlist.TryGetValue(slot, out b) && IsBuildNameInOuterCity(b.name);
    }

    /// <summary>
    /// The outer city a slot belongs to; 0 for the main city.
    /// </summary>
    public int SlotIDToCityIndex(uint slot)
    {
        return (int)(slot / SLOT_BASE);
    }

    /// <summary>
    /// The slot's index inside its own city (the scene's slot object number).
    /// </summary>
    public int SlotIDToBuildIndex(uint slot)
    {
        return (int)(slot % SLOT_BASE);
    }

    public static JobVO.JobType GetSlotJobType(uint slot)
    {
        return IsSlotInOuterCity(slot) ? JobVO.JobType.SatelliteCityBuilding : JobVO.JobType.Building;
    }

    /// <summary>
    /// Outer-city buildings are the "secondary_" ones (secondary_farm, secondary_turret ...).
    /// </summary>
    public bool IsBuildNameInOuterCity(string name)
    {
        return name != null && name.StartsWith("secondary_");
    }
    #endregion

    #region cities
    SatelliteCity FindCity(int outerCityIndex)
    {
        RpCity city = App.ProxyMgr.CityProxy.city;
        if (city == null)
        {
            return null;
        }
        foreach (SatelliteCity sc in city.satelliteCities)
        {
            if (sc.satelliteCityPos == outerCityIndex)
            {
                return sc;
            }
        }
        return null;
    }

    public SatelliteCityType GetCityType(int outerCityIndex)
    {
        SatelliteCity sc = FindCity(outerCityIndex);
        return sc != null ? sc.satelliteCityType : SatelliteCityType.CITY_TYPE_NONE;
    }

    /// <summary>
    /// Created once it has a type; else unlocked when the player has reached the level of
    /// function_unlock "secondary_city" + index.
    /// </summary>
    public OuterCityState GetOuterCityState(int outerCityIndex)
    {
        if (GetCityType(outerCityIndex) != SatelliteCityType.CITY_TYPE_NONE)
        {
            return OuterCityState.Created;
        }
        string key = "secondary_city" + outerCityIndex;
        if (function_unlock.HasInstance(key)
            && (long)App.ProxyMgr.PlayerProxy.player.level >= function_unlock.GetInstance(key).player_level)
        {
            return OuterCityState.UnlockUnCreated;
        }
        return OuterCityState.Locked;
    }

    public bool HasOuterCity()
    {
        return GetOuterCityCount() > 0;
    }

    public int GetOuterCityCount()
    {
        int count = 0;
        for (int i = 1; i <= MAX_OUTER_CITY; i++)
        {
            if (GetOuterCityState(i) == OuterCityState.Created)
            {
                count++;
            }
        }
        return count;
    }

    public bool CanUnlockOuterCity()
    {
        for (int i = 1; i <= MAX_OUTER_CITY; i++)
        {
            if (GetOuterCityState(i) == OuterCityState.UnlockUnCreated)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The buildings of one outer city, by slot.
    /// </summary>
    public Dictionary<uint, Building> GetBuildingsByOuterCityIndex(int outerCityIndex)
    {
        var result = new Dictionary<uint, Building>();
        foreach (var kvp in App.ProxyMgr.CityProxy.bdlist)
        {
            if (IsSlotInOuterCity(kvp.Key) && SlotIDToCityIndex(kvp.Key) == outerCityIndex)
            {
                result.Add(kvp.Key, kvp.Value);
            }
        }
        return result;
    }

    /// <summary>
    /// The highest-level building of that name in the outer city; null when there is none.
    /// </summary>
    public Building GetBuildingByOuterCityIndexAndName(int outerCityIndex, string name)
    {
        Building best = null;
        foreach (var kvp in GetBuildingsByOuterCityIndex(outerCityIndex))
        {
            if (kvp.Value.name == name && (best == null || kvp.Value.level > best.level))
            {
                best = kvp.Value;
            }
        }
        return best;
    }

    public bool IsHaveEnoughToCreateOuterCity(int outerCityIndex)
    {
        secondary_city cost = secondary_city.GetInstance(outerCityIndex);
        RpCity city = App.ProxyMgr.CityProxy.city;
        if (cost == null || city == null)
        {
            return false;
        }
        if (city.silver < (ulong)cost.need_silver || city.food < (ulong)cost.need_food || city.wood < (ulong)cost.need_wood)
        {
            return false;
        }
        foreach (var item in cost.need_item)
        {
            if (App.ProxyMgr.PlayerItemProxy.GetItemCount(item.name) < item.num)
            {
                return false;
            }
        }
        return true;
    }

    public void RequestCreateOuterCity(int outerCityIndex, SatelliteCityType type, SocketMgr.SuccessCallback cb = null, SocketMgr.FailCallbak failCb = null)
    {
        var rq = RequestVO.Create<RqBuildSatelliteCity>();
        rq.cityId = App.ProxyMgr.CityProxy.city.id;
        rq.satelliteCityPos = outerCityIndex;
        rq.satelliteCityType = type;
        App.SocketMgr.SendProto(common.RequestId.H_POST_BUILD_SATELLITE_CITY, rq.rqData.seqNum, rq, true, cb, failCb);
    }
    #endregion

    #region reset
    /// <summary>
    /// Share of the spent resources and time given back when an outer city is rebuilt (parameter
    /// secondary_city_reborn_return_proportion, a fraction).
    /// </summary>
    public double GetOutCityResetReturnRate()
    {
        if (!parameter.HasInstance("secondary_city_reborn_return_proportion"))
        {
            return 0;
        }
        return Convert.ToDouble(parameter.GetInstance("secondary_city_reborn_return_proportion").parameter_value,
            System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Adds up what the outer city's buildings cost to build up to their levels: food under key
    /// 1, wood under 2, silver under 3, and the build time in seconds.
    /// </summary>
    public void CountOutCitySpentTimeAndRes(int outerCityIndex, Dictionary<int, long> resCount, out long buildingTime)
    {
        buildingTime = 0;
        long food = 0, wood = 0, silver = 0;
        foreach (var kvp in GetBuildingsByOuterCityIndex(outerCityIndex))
        {
            for (int lv = 1; lv <= (int)kvp.Value.level; lv++)
            {
                if (!city_building.HasInstance(kvp.Value.name, lv))
                {
                    continue;
                }
                city_building gds = city_building.GetInstance(kvp.Value.name, lv);
                food += gds.need_food;
                wood += gds.need_wood;
                silver += gds.need_silver;
                buildingTime += gds.need_time;
            }
        }
        resCount[1] = food;
        resCount[2] = wood;
        resCount[3] = silver;
    }
    #endregion
}
