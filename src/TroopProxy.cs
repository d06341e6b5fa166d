/*
 * Keeps the client's troop state: static tables from troop-type numbers to camp building names and
 * from troop names to TroopType, camp properties (troop and training caps per building level)
 * loaded in DoInit, and the latest unit list from the server. Each UNIT_LIST response replaces
 * _unitList, rebuilds the per-type, per-level idle counts and their total, then posts
 * UnitListReceived. Query members combine these with city buildings, march teams, jobs and buffs
 * to derive capacity, free training room, owned counts and costs. Request methods send unit-list,
 * training, instant-training and dismissal requests for the current city. Counts that read
 * _unitList or _availableTroops need a unit list to have arrived first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GDSKit;
using proto_structs;

public class TroopProxy : Proxy
{
    /// <summary>
    /// The numbers 1 to 4 are the keys of TroopBuildingNameDic, which TroopCapacity and
    /// TroopBuildingCount index with (int)TroopType; None (-1) maps to an empty name.
    /// </summary>
    public enum TroopType { None = -1, Infantry = 1, PikeMan, Cavalry, Archer }
    public static Dictionary<int, string> TroopBuildingNameDic;
    static TroopProxy()
    {
        var dic = new Dictionary<int, string>();
        dic.Add(-1, string.Empty);
        dic.Add(1, "infantrycamp");
        dic.Add(2, "pikemancamp");
        dic.Add(3, "cavalrycamp");
        dic.Add(4, "archercamp");
        TroopBuildingNameDic = dic;
        // Keys are lower-case troop names and are matched with exact case, unlike TroopNameToType,
        // which ignores case.
        var dic1 = new Dictionary<string, TroopType>();
        dic1.Add("archer", TroopType.Archer);
        dic1.Add("cavalry", TroopType.Cavalry);
        dic1.Add("infantry", TroopType.Infantry);
        dic1.Add("pikeman", TroopType.PikeMan);
        troopStringToEnumDic = dic1;
    }
    /// <summary>
    /// troopCap adds to the city's TroopCapacity; trainCap limits how many units one training batch
    /// can hold.
    /// </summary>
    public class TroopBuildingProp
    {
        public int troopCap;
        public int trainCap;
        public TroopBuildingProp()
        {
            
        }
    }
    /// <summary>
    /// The outer key is the troop type and the inner key is the camp's building level. Filled once
    /// by InitBuildingGDS; since it uses Add, a second call would throw on the duplicate keys.
    /// </summary>
    private Dictionary<TroopType, Dictionary<int, TroopBuildingProp>> _troopBuildingProps = new Dictionary<TroopType, Dictionary<int, TroopBuildingProp>>();
    public Dictionary<TroopType,Dictionary<int,TroopBuildingProp>> TroopBuildingProps
    {
        get { return _troopBuildingProps; }
    }
    

    RpUnitList _unitList;
    UInt64 _availableTroopCount;
    /// <summary>
    /// Stays null until the first CalcAvailableTroops, so GetOwnedTroopCount and AvailableTroops
    /// depend on a unit list having been received.
    /// </summary>
    Dictionary<TroopType, Dictionary<Int32, UInt64>> _availableTroops;
    static Dictionary<string, TroopType> troopStringToEnumDic;
    public static TroopType TroopNameToType(string troopName)
    {
        // Parsing ignores case, so "archer" gives Archer; a name that matches no TroopType makes
        // Enum.Parse throw.
        return (TroopType)Enum.Parse(typeof(TroopType), troopName, true);
    }

	public TroopProxy() : base()
    {

	}
	public override void DoInit()
	{
		InitBuildingGDS();
        RegisterNetworkHandlers();
	}
	public void InitBuildingGDS()
	{
		// Every filter here returns true for each row it is given, so no camp row is excluded.
		building_infantrycamp.building_infantrycampFilter filterInfaCamp = delegate(building_infantrycamp obj) {
			return true;
		};
		_troopBuildingProps.Add(TroopType.Infantry,new TroopProps<building_infantrycamp>("infantry", filterInfaCamp).Props);

		building_pikemancamp.building_pikemancampFilter filterPikeCamp = delegate(building_pikemancamp obj) {
			return true;
		};
		_troopBuildingProps.Add(TroopType.PikeMan, new TroopProps<building_pikemancamp>("pikeman", filterPikeCamp).Props);

		building_cavalrycamp.building_cavalrycampFilter filterCaviCamp = delegate(building_cavalrycamp obj) {
			return true;
		};
		_troopBuildingProps.Add(TroopType.Cavalry, new TroopProps<building_cavalrycamp>("cavalry", filterCaviCamp).Props);

		building_archercamp.building_archercampFilter filterArcherCamp = delegate(building_archercamp obj) {
			return true;
		};
		_troopBuildingProps.Add(TroopType.Archer, new TroopProps<building_archercamp>("archer", filterArcherCamp).Props);
    }


    public void CalcAvailableTroops()
    {
        // For every TroopType except None, copies the counts from LevelDic, overwriting levels
        // already stored, and sums them into the total; e.g. infantry {1:10, 2:5} and archer {1:3}
        // give 18.
        UInt64 ownedTroopCount = 0;
        if (_availableTroops == null)
        {
            _availableTroops = new Dictionary<TroopType, Dictionary<int, UInt64>>();
        }
        Array troopTypes = Enum.GetValues(typeof(TroopType));
        foreach (TroopType troopType in troopTypes)
        {
            if (troopType == TroopType.None)
            {
                continue;
            }
            if(!_availableTroops.ContainsKey(troopType))
            {
                _availableTroops.Add(troopType, new Dictionary<int, UInt64>());
            }
            Dictionary<int, UInt64> levelDic = LevelDic(troopType);
            foreach (KeyValuePair<Int32, UInt64> keyValuePair in levelDic)
            {
                if (!_availableTroops[troopType].ContainsKey(keyValuePair.Key))
                {
                    _availableTroops[troopType].Add(keyValuePair.Key, keyValuePair.Value);
                }
                else
                {
                    _availableTroops[troopType][keyValuePair.Key] = keyValuePair.Value;
                }
                ownedTroopCount += keyValuePair.Value;
            }
        }

        _availableTroopCount = ownedTroopCount;
    }
    
	public override void DoDestroy()
	{
        UnRegisterNetworkHandlers();
	}

    public void RegisterNetworkHandlers()
    {
        App.SocketMgr.AddListener(common.ResponseId.UNIT_LIST, OnRpUnitList);

    }
    public void UnRegisterNetworkHandlers()
    {
       
        App.SocketMgr.RmListener(common.ResponseId.UNIT_LIST, OnRpUnitList);
       
    }

    public RpUnitList UnitList
    {
        get { return _unitList; }
    }

    private Dictionary<int, UInt64> GetLevelDic(TroopType tp, Unit unit)
    {
        // Every level from 1 to the type's maximum starts at 0, so callers can index any valid
        // level. Server quantities are then added, and a repeated level is summed: with a maximum
        // of 3 and entries (1, 4) and (3, 2), the result is {1:4, 2:0, 3:2}. A level outside that
        // range makes the indexer throw.
        Dictionary<int, UInt64> result = new Dictionary<int, ulong>();
        for (int i = 1; i <= GetMaxTroopLevel(tp); i++)
        {
            result.Add(i, 0);
        }
        foreach (LevelInfo levelInfo in unit.LevelList)
        {
            result[(int)levelInfo.Level] += levelInfo.Quantity;
        }
        return result;
    }
    private Dictionary<TroopType, int> maxLevelDict = new Dictionary<TroopType, int>();
    private int GetMaxTroopLevel(TroopType tp)
    {
        // The result is cached per type. The predicate always returns false and only records the
        // highest troop_level among rows whose name matches ignoring case. With no matching row
        // the cached value stays -1 and the assert fails.
        var ret = -1;
        if (!maxLevelDict.TryGetValue(tp, out ret))
        {
            var tpName = tp.ToString();
            troop_stats.Find(obj => {
                if (!string.Equals(obj.troop_name, tpName, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                ret = Math.Max(ret, obj.troop_level);
                return false;
            });
            maxLevelDict.Add(tp, ret);
        }
        Utils.Assert(ret >= 1);
        return ret;
    }
    public Dictionary<int, UInt64> LevelDic(TroopType troopType)
    {

        switch (troopType)
        {
            case TroopType.Infantry:
                {
                    return GetLevelDic(troopType, _unitList.Infantry);
                }
            case TroopType.PikeMan:
                {
                    return GetLevelDic(troopType, _unitList.Pikeman);
                }
            case TroopType.Cavalry:
                {
                    return GetLevelDic(troopType, _unitList.Cavalry);
                }

            case TroopType.Archer:
                {
                    return GetLevelDic(troopType, _unitList.Archer);
                }
            default:
                {
                    // None and any other value give null, so callers must pass a real troop type.
                    return null;
                }
        }
    }

    public UInt64 AvailableTroopCount
    {
        get { return _availableTroopCount; }
    }

    public Dictionary<TroopType, Dictionary<Int32, UInt64>> AvailableTroops
    {
        get { return _availableTroops; }
    }

    /// <summary>
    /// Gets the owned all troop count.
    /// </summary>
    /// <value>The owned all troop count.</value>
    public UInt64 OwnedAllTroopCount
    {
        get
        {
            // Idle troops from the last unit list plus the troops that march teams hold.
            return AvailableTroopCount + App.ProxyMgr.MarchTeamProxy.AssingedTroopCount;
        }
    }

    /// <summary>
    /// Gets the owned troop count.
    /// </summary>
    /// <returns>The owned troop count.</returns>
    /// <param name="type">Type.</param>
    /// <param name="level">Level.</param>
    public UInt64 GetOwnedTroopCount(TroopType type, int level)
    {
        // The lower-case enum name, e.g. "pikeman", is compared with the general's unitType and
        // the training job's type strings.
        string typeStr = type.ToString().ToLower();

        // Throws if the type or level is missing, which includes calls made before the first unit
        // list.
        UInt64 availableTroop = _availableTroops[type][level];
        UInt64 alreadyAssignedTroop = 0;
        UInt64 TroopCountInAllTroopLists = 0;

        List<MarchTeam> listData = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();

        foreach (MarchTeam team in listData)
        {
            foreach (General general in team.generalList)
            {
                if (general.unitType == typeStr && general.unitLevel == level)
                {
                    alreadyAssignedTroop += general.unitQty;
                }
            }
        }

        foreach(JobVO tj in App.ProxyMgr.JobProxy.TrainingJobs)
        {
            JobVO.TrainingJobArgs tjArgs = tj.TrainingArgs;
            if (tjArgs.type == typeStr && tjArgs.level == level)
            {
                TroopCountInAllTroopLists += (ulong)tjArgs.quantity;
            }
        }

        // The sum of idle, assigned and in-training troops at that level, e.g. 10 idle + 5 on
        // generals + 20 in training = 35.
        UInt64 totalTroopCount = availableTroop + alreadyAssignedTroop + TroopCountInAllTroopLists;
        return totalTroopCount;
    }


    /// <summary>
    /// Gets the troop capacity.
    /// </summary>
    /// <value>The troop capacity.</value>
    public UInt64 TroopCapacity
    {
        get
        {
            // Sums troopCap for each camp at its current level. Camps that are not built, or whose
            // level has no properties, add nothing. The troop_capacity_additive buff is then
            // added, e.g. 300 + 200 from two camps plus a buff of 50 gives 550.
            UInt64 capacity = 0;
            var enumerator = _troopBuildingProps.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var pair = enumerator.Current;
                string buildingName = TroopBuildingNameDic[(int)pair.Key];
                Building building = App.ProxyMgr.CityProxy.GetBuilding(obj => obj.name == buildingName);
                if (building != null)
                {
                    TroopBuildingProp prop = null;
                    var success = pair.Value.TryGetValue((int)building.level, out prop);
                    if (success)
                    {
                        capacity += (UInt64)prop.troopCap;
                    }
                }
            }

            UInt64 buff = System.Convert.ToUInt64(App.ProxyMgr.BuffDataProxy.GetBuff("troop_capacity_additive"));
            return capacity + buff;
        }
    }


    /// <summary>
    /// Gets the troop building count.
    /// </summary>
    /// <value>The troop building count.</value>
    public int TroopBuildingCount
    {
        get
        {
            // Counts the camps that exist at level 1 or higher.
            int count = 0;
            var enumerator = _troopBuildingProps.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var pair = enumerator.Current;
                string buildingName = TroopBuildingNameDic[(int)pair.Key];
                var building = App.ProxyMgr.CityProxy.GetBuilding(b => b.name == buildingName);
                if (building != null && building.level >= 1)
                {
                    count++;
                }
            }
            return count;
        }
    }

    /// <summary>
    /// Gets the maximum training number.
    /// </summary>
    /// <value>The maximum training number.</value>
    public UInt64 MaxTrainingNumber
    {
        get
        {
            UInt64 availableTroopCount = this.AvailableTroopCount;

            int trainUnitCount = 0;
            foreach(var jobVoKv in App.ProxyMgr.JobProxy.Jobs)
            {
                if(jobVoKv.Value.Type == JobVO.JobType.Training)
                {
                    trainUnitCount += jobVoKv.Value.TrainingArgs.quantity;
                }
            }
            // Returning 0 when idle, training and assigned troops already exceed capacity keeps
            // the unsigned subtraction below from wrapping around.
            if(((ulong)availableTroopCount + (ulong)trainUnitCount + App.ProxyMgr.MarchTeamProxy.AssingedTroopCount) > this.TroopCapacity)
            {
                return 0;
            }
            // Free room, e.g. capacity 1000 - 400 idle - 100 in training - 300 assigned = 200;
            // with 600 assigned the check above returns 0.
            ulong maxTrainingNumber = this.TroopCapacity - availableTroopCount - (ulong)trainUnitCount - App.ProxyMgr.MarchTeamProxy.AssingedTroopCount;
            return maxTrainingNumber;
        }
    }

    /// <summary>
    /// Gets the instant train ruby.
    /// </summary>
    /// <returns>The instant train ruby.</returns>
    /// <param name="troopStats">Troop stats.</param>
	public int GetInstantTrainRuby(troop_stats troopStats, UInt64 troopCount)
    {
        // Total time is need_time times the count divided by 1000, e.g. 2000 × 10 / 1000 = 20. The
        // food total is clamped at zero and passed with two zero resources to the city's ruby
        // formula together with the train_troop buff.
        float time = (troopStats.need_time * (float)troopCount) / 1000;
        float wood_gold = (troopStats.need_food * (float)troopCount);
        if (wood_gold < 0)
        {
            wood_gold = 0;
        }
        return App.ProxyMgr.CityProxy.GetInstantBuildRubyByProductRate(time, App.ProxyMgr.BuffDataProxy.GetBuff("train_troop"),
                            wood_gold, 0, 0);
    }

    /// <summary>
    /// Gets the available troop training count.
    /// </summary>
    /// <returns>The available troop training count.</returns>
    /// <param name="troopStats">Troop stats.</param>
	public UInt64 GetAvailableTroopTrainingCount(troop_stats troopStats)
    {
		// Integer division rounds down, e.g. 1050 food at 100 each gives 10; need_food has to be
		// nonzero.
		return App.ProxyMgr.CityProxy.GetResourceULong(CityProxy.ResType.FOOD) / (UInt64)troopStats.need_food;
    }

    /// <summary>
    /// Gets the troop highest level.
    /// </summary>
    /// <returns>The troop highest level.</returns>
	public int GetTroopHighestLevel(TroopType type)
	{
		int maxLevel = GetMaxTroopLevel(type);

		// Walks down from the highest configured level and returns the first level whose
		// requirements for one unit pass when resources are ignored, or 0 if none do.
		for (int i = maxLevel; i >= 1; i--)
		{
			RequirementProxy.CheckResult res = App.ProxyMgr.RequirementProxy.CheckTrainingReq(type.ToString().ToLower(), i, 1);
			if (res.isOkExceptResource)
			{
				return i;
			}
		}
		return 0;
	}
    
    public static int GetTroopBuff(string myTroopType, string enemyTroopType)
    {
        // An unknown enemy name gives 0, but myTroopType has to be one of the four keys or the
        // indexer throws.
        if (!troopStringToEnumDic.ContainsKey(enemyTroopType))
        {
            return 0;
        }
        return GetTroopBuff(troopStringToEnumDic[myTroopType], troopStringToEnumDic[enemyTroopType]);
    }
    public static int GetTroopBuff(TroopType myTroopType, TroopType enemyTroopType)
    {
        int buff = 0;
        // A triangle in which infantry beats pikeman, pikeman beats cavalry and cavalry beats
        // infantry: +1 for an advantage, -1 for the reverse, and 0 otherwise, including every
        // pairing with an archer.
        switch (myTroopType)
        {
            case TroopType.Infantry:
                {
                    if (enemyTroopType == TroopType.PikeMan)
                    {
                        buff = 1;
                    }
                    else if (enemyTroopType == TroopType.Cavalry)
                    {
                        buff = -1;
                    }
               
                    break;
                }
            case TroopType.Cavalry:
                {

					if (enemyTroopType == TroopType.Infantry)
					{
						buff = 1;
					}
					else if (enemyTroopType == TroopType.PikeMan)
					{
						buff = -1;
					}
					
                    break;
                }
            case TroopType.PikeMan:
                {
                    if (enemyTroopType == TroopType.Cavalry)
                    {
                        buff = 1;
                    }
					else if (enemyTroopType == TroopType.Infantry)
					{
						buff = -1;
					}
                    break;
                }
            case TroopType.Archer:
                {
                    break;                
                }

        }
        return buff;
    }

    /// <summary>
    /// Gets the unit list.
    /// </summary>
    public void GetUnitList()
    {
        RqCity rq = RequestVO.Create<RqCity>();
        rq.cityId = App.ProxyMgr.CityProxy.city.id;
        // The reply arrives as UNIT_LIST and is handled by OnRpUnitList, which
        // RegisterNetworkHandlers subscribes.
        App.SocketMgr.SendProto(common.RequestId.H_UNIT_LIST, rq.rqData.seqNum, rq, true);
    }
    public void TrainUnit(string type, int level, ulong qty)
    {
        RqTraining rq = RequestVO.Create<RqTraining>();
        rq.cityId = App.ProxyMgr.CityProxy.city.id;
        rq.level = level;
        rq.quantity = qty;
        rq.type = type;    
        // No callback is passed here; the new troops show up through later server data.
        App.SocketMgr.SendProto(common.RequestId.H_TRAIN_UNIT, rq.rqData.seqNum, rq, true);
    }



    /// <summary>
    /// Instants the train unit.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="level">Level.</param>
    /// <param name="qty">Qty.</param>
    /// <param name="sc">Sc.</param>
    public void InstantTrainUnit(string type, int level, ulong qty, SocketMgr.SuccessCallback sc = null)
    {
        RqTraining rq = RequestVO.Create<RqTraining>();
        rq.cityId = App.ProxyMgr.CityProxy.city.id;
        rq.level = level;
        rq.quantity = qty;
        rq.type = type;
        // Built like TrainUnit but sent under the instant-training request id, with the optional
        // success callback passed through.
        App.SocketMgr.SendProto(common.RequestId.H_INSTANCE_TRAIN_UNIT, rq.rqData.seqNum, rq, true, sc);
    }
    public void DismissUnit(string type, int level, ulong qty, SocketMgr.SuccessCallback cb)
    {
        RqDismissUnit rq = RequestVO.Create<RqDismissUnit>();
        rq.targetId = App.ProxyMgr.CityProxy.city.id;
        rq.level = level;
        rq.quantity = qty;
        rq.type = type;
        App.SocketMgr.SendProto(common.RequestId.H_DISSMISS_UNIT, rq.rqData.seqNum, rq , true, cb);
    }

	private void OnRpUnitList(object vo)
    {
        RpUnitList data = vo as RpUnitList;
        // The unit list has to be stored before CalcAvailableTroops reads it, and the event is
        // posted last so listeners see the new counts.
        _unitList = data;
        CalcAvailableTroops();
        App.EventMgr.Post(EventId.UnitListReceived, null);
    }
    public static string GetTroopType(string buildingType)
    {
        // Removes every "camp" from the string, e.g. "archercamp" gives "archer"; GetBuildingType
        // does the reverse.
        return buildingType.Replace("camp", string.Empty);
    }
    public static string GetBuildingType(string troopType)
    {
        return troopType + "camp";
    }

    public int GetMaxCanTrainingTroopCount(troop_stats troopStat)
    {
        UInt64 num = GetAvailableTroopTrainingCount(troopStat);

        int num2 = GetMaxCanTrainingTroopIgnoreFood(troopStat);
        // The smaller of the food limit and the batch cap, e.g. food for 30 and a cap of 50 gives
        // 30.
        return (int)Mathf.Min(num, (float)num2);
    }

    public int GetMaxCanTrainingTroopIgnoreFood(troop_stats troopStat)
    {
        Building building = App.ProxyMgr.CityProxy.GetBuilding((Building obj) => { return obj.name == troopStat.troop_name + "camp"; });

        // Expects the camp to exist; an unbuilt camp (level 0) returns 0 here instead of asserting
        // as the dialog mediator does.
        if (building.level == 0)
        {
            return 0;
        }
        var dic = App.ProxyMgr.TroopProxy.TroopBuildingProps;
        var troopType = TroopProxy.TroopNameToType(troopStat.troop_name);
        if (!dic.ContainsKey(troopType))
        {
            return 0;
        }
        var props = dic[troopType];
        if (props == null || !props.ContainsKey((int)building.level))
        {
            return 0;
        }
        //max train count at a time
        int capacity = Mathf.Min(props[(int)building.level].trainCap, (int)App.ProxyMgr.TroopProxy.MaxTrainingNumber);

        return capacity;
    }

    /// <summary>
    /// Gets the max can dismiss troop count.
    /// </summary>
    /// <returns>The max can dismiss troop count.</returns>
    public UInt64 GetMaxCanDismissTroopCount(string troopName, int level)
    {
        // The idle count at that level from the current unit list; the name is parsed ignoring
        // case.
        Dictionary<Int32, UInt64> levelDic = LevelDic((TroopType)Enum.Parse(typeof(TroopType), troopName, true));
        return levelDic[level];
    }
    public int GetDismissFood(string troopName, int level, int count)
    {
        troop_stats ts = troop_stats.GetInstance(troopName, level);
        // Refunds half of the food cost, rounded down, e.g. need_food 15 × 3 units × 0.5 = 22.5
        // gives 22.
        return (int)Mathf.Floor((ts.need_food * count) * 0.5f);
    }

    public string GetDi18nTroopName(string troopName, int level)
    {
        // Builds a key such as "troop.archer_2.name" for archer level 2.
        return DI18n.T("troop." + troopName + "_" + level + ".name");
    }

    public static string GetTroopSpritename(int troopLevel)
    {
        // e.g. level 3 gives "icon_troop_level3".
        return "icon_troop_level" + troopLevel;
    }

}
