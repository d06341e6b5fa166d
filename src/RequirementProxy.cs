/*
 * Answers two questions about game progression from static config tables: what a given
 * prerequisite unlocks, and whether the player meets the requirements of a building level or a
 * troop. DoInit builds a reverse index from every city_building and troop_stats row, keyed by the
 * serialized prerequisite, and it must run before the WillUnlock lookups, which assert on the
 * index. The checks read a config row's need_* columns by reflection through Utils and compare
 * each one against live values from the city, player, research and item proxies. The results go
 * into a CheckResult whose properties judge the outcome under different rules.
 */
using System;
using System.Collections.Generic;
using GDSKit;
using proto_structs;
using UnityEngine;

public class RequirementProxy : Proxy
{
    /// <summary>
    /// Identifies a requirement or an unlockable thing by type, name and value, where value is the
    /// level or amount given to the factory method; name is null for player-level and gold entries.
    /// </summary>
    public class Dependency
    {
        public enum DepType
        {
            RESOURCE,
            BUILDING,
            RESEARCH,
            TROOP,
            PLAYER_LEVEL,
            GOLD,
            ITEM
        }

        public DepType type;
        public string name;
        public int value;

        public Dependency(DepType tp, string name, int value)
        {
            type = tp;
            this.name = name;
            this.value = value;
        }

        public static Dependency CreateBuildingDep(string name, int level)
        {
            return new Dependency(DepType.BUILDING, name, level);
        }

        public static Dependency CreateResourceDep(CityProxy.ResType resType, int count)
        {
            return new Dependency(DepType.RESOURCE, resType.ToString(), count);
        }

        public static Dependency CreatePlayerLevelDep(int level)
        {
            return new Dependency(DepType.PLAYER_LEVEL, null, level);
        }

        public static Dependency CreateResearchDep(string name, int level)
        {
            return new Dependency(DepType.RESEARCH, name, level);
        }

        public static Dependency CreateTroopDep(string name, int count)
        {
            return new Dependency(DepType.TROOP, name, count);
        }

        public static Dependency CreateItemDep(string name, int count)
        {
            return new Dependency(DepType.ITEM, name, count);
        }

        /// <summary>
        /// Produces the unlockInfo key, so two dependencies match only if type, name and value all
        /// agree. Building farm at level 5 gives BUILDING-farm-5, and a player-level entry for
        /// level 10, whose name is null, gives PLAYER_LEVEL--10.
        /// </summary>
        public string Serialize()
        {
            return string.Format("{0}-{1}-{2}", type, name, value);
        }

        /// <summary>
        /// Only resource shortfalls count as exchangeable; GOLD does not.
        /// </summary>
        public bool IsExchangeable
        {
            get { return DepType.RESOURCE == type; }
        }
    }

    /// <summary>
    /// Gathers one status per requirement found in a config row. An empty result means nothing was
    /// required, and then every aggregate property reports true.
    /// </summary>
    public class CheckResult
    {
        public class DependencyStatus
        {
            public Dependency dependency;
            /// <summary>
            /// Current amount or level held, filled in by DoCheckRequirement from the live proxies.
            /// </summary>
            public ulong curValue;

            public DependencyStatus(Dependency.DepType type, string name, int value, ulong curValue)
            {
                dependency = new Dependency(type, name, value);
                this.curValue = curValue;
            }

            public bool isOk
            {
                // The required value is cast to ulong, so the comparison is unsigned: required 5
                // with current 3 is false, and current 5 is true.
                get { return curValue >= (ulong) dependency.value; }
            }
        }

        public List<DependencyStatus> dependencies;

        public CheckResult()
        {
            dependencies = new List<DependencyStatus>();
        }

        public bool isOk
        {
            get
            {
                var result = true;
                foreach (var check in dependencies)
                {
                    if (!check.isOk)
                    {
                        result = false;
                        break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Unmet RESOURCE and GOLD entries are ignored, so this is true when only currency is
        /// short. An unmet building, research, level or item entry makes it false.
        /// </summary>
        public bool isOkExceptResource
        {
            get
            {
                var result = true;
                foreach (var check in dependencies)
                {
                    if (!check.isOk && 
                        Dependency.DepType.RESOURCE != check.dependency.type &&
                        Dependency.DepType.GOLD != check.dependency.type)
                    {
                        result = false;
                        break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Stricter than isOkExceptResource about gold: an unmet GOLD entry makes this false,
        /// because Dependency.IsExchangeable covers RESOURCE alone.
        /// </summary>
        public bool IsExchangeable
        {
            get
            {
                if (isOk)
                {
                    return true;
                }

                var result = true;
                foreach (var check in dependencies)
                {
                    if (!check.isOk && !check.dependency.IsExchangeable)
                    {
                        result = false;
                        break;
                    }
                }
                return result;
            }
        }

        public void AddDependencyStatus(DependencyStatus ds)
        {
            dependencies.Add(ds);
        }
        
        /// <summary>
        /// Drops only RESOURCE entries; GOLD entries stay in the returned list.
        /// </summary>
        public List<DependencyStatus> GetDependenciesWithoutResource()
        {
            return dependencies.FindAll(d => {return d.dependency.type != Dependency.DepType.RESOURCE;});
        }

        /// <summary>
        /// Returns the first entry of that type, or null if there is none. When several building or
        /// research entries exist, the others cannot be reached through this method.
        /// </summary>
        public DependencyStatus GetDependency(Dependency.DepType depType)
        {
            return dependencies.Find(d => { return d.dependency.type == depType; });
        }
    }

    #region Player Requirements

    /// <summary>
    /// Maps a serialized prerequisite to every row that lists it as a requirement; null until
    /// DoInit and again after DoDestroy.
    /// </summary>
    private Dictionary<string, List<Dependency>> unlockInfo;

    public RequirementProxy()
    {
    }

    public override void DoInit()
    {
        InitUnlockInfo();
    }

    public override void DoDestroy()
    {
        DestroyUnlockInfo();
    }

    /// <summary>
    /// Returns null, not an empty list, when nothing depends on this exact name and level. Reaching
    /// building level 6 does not report what level 5 unlocks.
    /// </summary>
    public List<Dependency> GetBuildingWillUnlock(string name, int level)
    {
        return _GetUnlockInfo(Dependency.CreateBuildingDep(name, level));
    }

    public List<Dependency> GetResearchWillUnlock(string name, int level)
    {
        return _GetUnlockInfo(Dependency.CreateResearchDep(name, level));
    }

    public List<Dependency> GetPlayerLevelWillUnlock(int level)
    {
        return _GetUnlockInfo(Dependency.CreatePlayerLevelDep(level));
    }

    public CheckResult CheckBuildingReq(string name, int level, uint slot)
    {
        return DoCheckBuilding(name, level, slot);
    }

    public CheckResult CheckTrainingReq(string name, int level, int number)
    {
        return DoCheckTraining(name, level, number);
    }

    #endregion

    #region Impl

    /// <summary>
    /// Walks every config row and registers each of its prerequisites with the row itself as the
    /// thing unlocked, so a prerequisite shared by several rows collects all of them in one list.
    /// Troop rows contribute only building and research prerequisites.
    /// </summary>
    private void InitUnlockInfo()
    {
        unlockInfo = new Dictionary<string, List<Dependency>>();
        //building
        var buildings = city_building.Find(obj => { return true; });
        foreach (var building in buildings)
        {
            var playerBuilding = App.ProxyMgr.CityProxy.GetBuilding(building.name);
            var buildingNow = Dependency.CreateBuildingDep(building.name, building.level);
            if (building.need_playerlv > 0)
            {
                // A player level of zero or less adds no entry.
                RegisterUnlockInfo(Dependency.CreatePlayerLevelDep(building.need_playerlv), buildingNow);
            }

            foreach (var needBuilding in building.need_building)
            {
                RegisterUnlockInfo(Dependency.CreateBuildingDep(needBuilding.name, needBuilding.lv), buildingNow);
            }

            foreach (var needResearch in building.need_research)
            {
                RegisterUnlockInfo(Dependency.CreateResearchDep(needResearch.name, needResearch.lv), buildingNow);
            }

            foreach (var needItem in building.need_item)
            {
                RegisterUnlockInfo(Dependency.CreateItemDep(needItem.name, needItem.num), buildingNow);
            }
        }

        //troop
        var troops = troop_stats.Find(tp => { return true; });
        foreach (var troop in troops)
        {
            var troopNow = Dependency.CreateTroopDep(troop.troop_name, troop.troop_level);
            foreach (var needBuilding in troop.need_building)
            {
                RegisterUnlockInfo(Dependency.CreateBuildingDep(needBuilding.name, needBuilding.lv), troopNow);
            }

            foreach (var needResearch in troop.need_research)
            {
                RegisterUnlockInfo(Dependency.CreateResearchDep(needResearch.name, needResearch.lv), troopNow);
            }
        }
    }

    private void DestroyUnlockInfo()
    {
        unlockInfo = null;
    }

    /// <summary>
    /// Appends without checking for duplicates, so a row that lists the same prerequisite twice
    /// appears twice in its list.
    /// </summary>
    private void RegisterUnlockInfo(Dependency self, Dependency willunlock)
    {
        var key = self.Serialize();
        if (unlockInfo.ContainsKey(key))
        {
            unlockInfo[key].Add(willunlock);
        }
        else
        {
            var list = new List<Dependency>();
            list.Add(willunlock);
            unlockInfo.Add(key, list);
        }
    }

    private List<Dependency> _GetUnlockInfo(Dependency self)
    {
        Utils.AssertNotNull(unlockInfo);
        List<Dependency> result = null;
        // TryGetValue leaves result null on a miss, and that null is what callers receive.
        unlockInfo.TryGetValue(self.Serialize(), out result);
        return result;
    }

    /// <summary>
    /// Maps a resource type to its need_ column. Only FOOD, WOOD and SILVER have one; for any other
    /// type, field stays null when it is passed to GetField.
    /// </summary>
    private int GetResourceDependCount(object obj, CityProxy.ResType resType)
    {
        string field = null;
        switch (resType)
        {
            case CityProxy.ResType.FOOD:
                field = "need_food";
                break;
            case CityProxy.ResType.WOOD:
                field = "need_wood";
                break;
            case CityProxy.ResType.SILVER:
                field = "need_silver";
                break;
        }

        return Utils.GetField<int>(obj, field);
    }

    /// <summary>
    /// Builds the check in a fixed order (resources, gold, player level, buildings, research,
    /// items), and entries appear in the result in that order. param is the boxed city index for
    /// building checks and null for troops.
    /// </summary>
    private CheckResult DoCheckRequirement(object obj, object param = null)
    {
        var ckResult = new CheckResult();
        var cityProxy = App.ProxyMgr.CityProxy;
        var playerProxy = App.ProxyMgr.PlayerProxy;
        var reseachProxy = App.ProxyMgr.ResearchProxy;
        var itemProxy = App.ProxyMgr.PlayerItemProxy;

        //resource
        foreach (CityProxy.ResType resType in Enum.GetValues(typeof (CityProxy.ResType)))
        {
            // NONE is skipped.
            if (CityProxy.ResType.NONE == resType)
            {
                continue;
            }

            // A count of 0 or less adds no entry, so resources a row does not require never
            // appear.
            var count = GetResourceDependCount(obj, resType);
            if (count > 0)
            {
                ckResult.AddDependencyStatus(new CheckResult.DependencyStatus(Dependency.DepType.RESOURCE,
                    resType.ToString(), count, cityProxy.GetResource(resType)));
            }
        }

        //gold
        if (Utils.HasField(obj, "need_ruby"))
        {
            var gold = Utils.GetField<int>(obj, "need_ruby");
            if (gold > 0)
            {
                // Gold goes through Convert.ToInt32 before it is widened to ulong, so the current
                // amount must fit in an int.
                ckResult.AddDependencyStatus(new CheckResult.DependencyStatus(Dependency.DepType.GOLD,
                    null, gold, (ulong) Convert.ToInt32(playerProxy.player.gold)));
            }
        }
        
        //player level
        if (Utils.HasField(obj, "need_playerlv"))
        {
            var level = Utils.GetField<int>(obj, "need_playerlv");
            if (level > 0)
            {
                ckResult.AddDependencyStatus(new CheckResult.DependencyStatus(Dependency.DepType.PLAYER_LEVEL,
                    null, level, (ulong) Convert.ToInt32(playerProxy.player.level)));
            }
        }

        //building
        if (Utils.HasField(obj, "need_building"))
        {
            var requires = Utils.GetField<object[]>(obj, "need_building");
            // -1 is the index used when no city index is supplied, as in troop checks.
            var buildingIndex = -1;
            if (param != null)
            {
                buildingIndex = (int) param;
            }

            foreach (var require in requires)
            {
                var building = cityProxy.MaxSelfBuildingLevel(Utils.GetField<string>(require, "name"),
                    buildingIndex);
                // A building not found counts as level 0, so its requirement is unmet unless lv is
                // 0.
                var level = (building == null) ? 0 : Convert.ToInt32(building.level);
                // Unlike resources, gold and player level, building, research and item entries are
                // added even when the required value is 0.
                ckResult.AddDependencyStatus(new CheckResult.DependencyStatus(Dependency.DepType.BUILDING,
                    Utils.GetField<string>(require, "name"), Utils.GetField<int>(require, "lv"), (ulong) level));
            }
        }

        //research
        if (Utils.HasField(obj, "need_research"))
        {
            var requires = Utils.GetField<object[]>(obj, "need_research");

            foreach (var require in requires)
            {
                var researchTyp = Utils.GetField<string>(require, "name");
                var researchValue = Utils.GetField<int>(require, "lv");
                var levelNow = reseachProxy.GetResearchLevel(researchTyp);
                ckResult.AddDependencyStatus(new CheckResult.DependencyStatus(Dependency.DepType.RESEARCH,
                    researchTyp, researchValue, (ulong) levelNow));
            }
        }

        //item
        if (Utils.HasField(obj, "need_item"))
        {
            var requires = Utils.GetField<object[]>(obj, "need_item");
            foreach (var require in requires)
            {
                // Items compare the held count against num rather than against a level.
                var itemCount = itemProxy.GetItemCount(Utils.GetField<string>(require, "name"));
                ckResult.AddDependencyStatus(new CheckResult.DependencyStatus(Dependency.DepType.ITEM,
                    Utils.GetField<string>(require, "name"), Utils.GetField<int>(require, "num"),
                    (ulong) itemCount));
            }
        }

        return ckResult;
    }

    private CheckResult DoCheckBuilding(string name, int level, uint slot)
    {
        var buildingData = App.GDSMgr.Getcity_building(name, level);
        // The slot is converted to a city index and handed on as param. It becomes the second
        // argument to MaxSelfBuildingLevel for every building prerequisite.
        var cityIndex = App.ProxyMgr.OuterCityProxy.SlotIDToCityIndex(slot);
        Utils.AssertNotNull(buildingData);

        return DoCheckRequirement(buildingData, cityIndex);
    }

    private CheckResult DoCheckTraining(string name, int level, int number)
    {
        var troopData = App.GDSMgr.Gettroop_stats(name, level);
        Utils.AssertNotNull(troopData);
        Utils.Assert(number > 0);

        // Passing null leaves the building lookup at index -1.
        return DoCheckRequirement(troopData, null);
    }

    #endregion
}
