/*
 * Assembles player, city, building, general, march-team, quest, troop and mission-level data on
 * the client for a given FTEStepSavePoint. It delivers that data in three ways: seeding the
 * proxies directly, posting Lua events, or passing it to App.SocketMgr.FakeDispatch under a
 * response id as if it were a socket response. PrepareOfflineLaunch is the entry point; it runs
 * the per-save-point builders in a fixed order and then reloads localisation. The other public
 * helpers adjust the city or player held by the proxies after a quest reward, a building cost, a
 * training cost or a gold spend. They also search the map for coordinates and dispatch two
 * scripted battle records. Every method is static and reads shared state through App and
 * FTEUtils.campInt. A save point missing from a switch keeps the defaults of whatever that switch
 * builds.
 */
using GDSKit;
using proto_structs;
using System;
using System.Collections.Generic;
using UnityEngine;

public class OfflineDataHooker
{
    /// <summary>
    /// Put all fake data prepare before entering game.
    /// </summary>
    /// <param name="save">The save point to start from.</param>
    public static void PrepareOfflineLaunch(FTEStepSavePoint save)
    {
        // The player comes first. Its name is resolved through DI18n.T here, before the
        // localisation tables are cleared and reloaded at the end of this method.
        FakePlayer(save);
        // The same RpBuildingList object is seeded into CityProxy and then posted to Lua, so both
        // receive one instance.
        RpBuildingList rpBuildingList = FakeBuildingList(save);
        App.ProxyMgr.CityProxy.SeedBuilidingList(rpBuildingList);
        App.EventMgr.PostLuaEvent("fakeBuildingList", rpBuildingList);
        // FakeCity picks its centre coordinate from FTEUtils.campInt, so the camp must already be
        // set when this runs.
        RpCity rpCity = FakeCity(save);
        App.ProxyMgr.CityProxy.SeedCity(rpCity);
        App.EventMgr.PostLuaEvent("fakeCity", rpCity);
        // With miniStep 0, the GETGENERALQUEST save point yields both generals without troops and
        // with teamPosition -1. FakeGeneralList explains how miniStep changes this.
        App.SocketMgr.FakeDispatch(common.ResponseId.GENERAL_LIST, FakeGeneralList(save, 0));
        // Nothing is dispatched here before FORMATIONGENERAL, because FakeMarchTeamList only
        // builds data from that save point on.
        FakeMarchTeamList(save, 0);
        FakeQuests(save);
        FakeTroops(save);
        FakeGameLevel(save);

        // Clear runs before Load so the table is rebuilt for the current ApplicationLocale.
        // LoadOperationLocale is called only after that load.
        DI18n.Clear();
        DI18n.Load(App.ProxyMgr.ApplicationProxy.ApplicationLocale, null);
        DI18n.LoadOperationLocale();
    }

    /// <summary>
    /// Builds an RpPlayer with a fixed id, 100 gold and the system icon. It then sets level and exp
    /// from the save point: the first five save points give level 1 and the next five give level 2,
    /// both with exp 0. The same id string is used as the defender player_id in
    /// PlayFirstLevelBattle and PlaySecondLevelBattle.
    /// </summary>
    public static void FakePlayer(FTEStepSavePoint save)
    {
        RpPlayer player = new RpPlayer();
        player.id = "0100000";
        player.name = DI18n.T("fte.defense.life");
        player.gold = 100;
        player.icon = App.ProxyMgr.PlayerInfoProxy.GetSystemIcon();

        // A save point not listed below leaves level and exp at the defaults of a new RpPlayer.
        switch (save)
        {
            case FTEStepSavePoint.NONE:
            case FTEStepSavePoint.CHOOSECAMP:
            case FTEStepSavePoint.FIRSTSIEGE:
            case FTEStepSavePoint.SHOWZOMBIEINCITY:
            case FTEStepSavePoint.PUSHFIRSTLEVEL:
                player.level = 1;
                player.exp = 0;
                break;
            case FTEStepSavePoint.GETGENERALQUEST:
            case FTEStepSavePoint.FORMATIONGENERAL:
            case FTEStepSavePoint.BUILDFRAM:
            case FTEStepSavePoint.TRAINSOLDIER:
            case FTEStepSavePoint.PUSHSECONDLEVEL:
                player.level = 2;
                player.exp = 0;
                break;
        }

        // The player is seeded into PlayerProxy and posted to Lua as the same object.
        App.ProxyMgr.PlayerProxy.Seed(player);
        App.EventMgr.PostLuaEvent("fakePlayer", player);
    }

    /// <summary>
    /// Chooses the slot-to-level map for the save point and lets FakeBuildingListWith expand it to
    /// a full list. Slot 12 is at level 1 in every listed case. Slot 29 is added at level 1 from
    /// BUILDFRAM onward. An unlisted save point passes an empty map, so only default buildings get
    /// level 1.
    /// </summary>
    public static RpBuildingList FakeBuildingList(FTEStepSavePoint save)
    {
        Dictionary<uint, uint> slotLevel = new Dictionary<uint, uint>();
        switch (save)
        {
            case FTEStepSavePoint.NONE:
            case FTEStepSavePoint.CHOOSECAMP:
            case FTEStepSavePoint.FIRSTSIEGE:
            case FTEStepSavePoint.SHOWZOMBIEINCITY:
            case FTEStepSavePoint.PUSHFIRSTLEVEL:
            case FTEStepSavePoint.GETGENERALQUEST:
            case FTEStepSavePoint.FORMATIONGENERAL:
                slotLevel.Add(12, 1);
                break;
            case FTEStepSavePoint.BUILDFRAM:
            case FTEStepSavePoint.TRAINSOLDIER:
            case FTEStepSavePoint.PUSHSECONDLEVEL:
                slotLevel.Add(29, 1);
                slotLevel.Add(12, 1);
                break;
        }
        return FakeBuildingListWith(slotLevel);
    }

    /// <summary>
    /// Builds the city record. The centre coordinate is fixed per camp, and resources start at 1000
    /// each before adjustment by save point. Quest 1 resource rewards are added from
    /// GETGENERALQUEST on. BUILDFRAM also subtracts the level-1 cost of slot 29's first building.
    /// TRAINSOLDIER and PUSHSECONDLEVEL subtract that cost plus six level-1 infantry. Example with
    /// a quest food reward of 500 and a building food cost of 200: BUILDFRAM gives 1000 + 500 - 200
    /// = 1300 food.
    /// </summary>
    private static RpCity FakeCity(FTEStepSavePoint save)
    {
        RpCity result = new RpCity();
        //centerCoord
        switch (FTEUtils.campInt)
        {
            case 0:
                result.x = 245;
                result.y = 462;
                break;
            case 1:
                result.x = 58;
                result.y = 240;
                break;
            case 2:
                result.x = 462;
                result.y = 240;
                break;
            case 3:
                result.x = 245;
                result.y = 50;
                break;
        }

        // These are the base amounts that every later reward or cost in this method is applied to.
        result.food = 1000;
        result.wood = 1000;
        result.silver = 1000;

        // The cases build on each other. Each later group repeats the adjustments of the earlier
        // group and then adds its own.
        switch (save)
        {
            case FTEStepSavePoint.NONE:
            case FTEStepSavePoint.CHOOSECAMP:
            case FTEStepSavePoint.FIRSTSIEGE:
            case FTEStepSavePoint.SHOWZOMBIEINCITY:
            case FTEStepSavePoint.PUSHFIRSTLEVEL:
                break;
            case FTEStepSavePoint.GETGENERALQUEST:
            case FTEStepSavePoint.FORMATIONGENERAL:
                // The amount for each resource type comes from the quest config through
                // QuestProxy.GetResRewardByQuestGDS and is cast to ulong before being added.
                quest gainGeneralQuest = App.GDSMgr.Getquest(1);
                result.food = result.food + (ulong)QuestProxy.GetResRewardByQuestGDS(gainGeneralQuest, ItemType.ITEM_FOOD);
                result.wood = result.wood + (ulong)QuestProxy.GetResRewardByQuestGDS(gainGeneralQuest, ItemType.ITEM_WOOD);
                result.silver = result.silver + (ulong)QuestProxy.GetResRewardByQuestGDS(gainGeneralQuest, ItemType.ITEM_SILVER);
                break;
            case FTEStepSavePoint.BUILDFRAM:
                gainGeneralQuest = App.GDSMgr.Getquest(1);
                result.food = result.food + (ulong)QuestProxy.GetResRewardByQuestGDS(gainGeneralQuest, ItemType.ITEM_FOOD);
                result.wood = result.wood + (ulong)QuestProxy.GetResRewardByQuestGDS(gainGeneralQuest, ItemType.ITEM_WOOD);
                result.silver = result.silver + (ulong)QuestProxy.GetResRewardByQuestGDS(gainGeneralQuest, ItemType.ITEM_SILVER);

                // The building cost is read from the config for the first building listed in block
                // 29, at level 1. FakeBuildingList puts slot 29 at level 1 for the same save
                // points.
                city_block johanBlock = App.GDSMgr.Getcity_block(29);
                string johanBuilding = johanBlock.building[0];
                city_building johanInstance = App.GDSMgr.Getcity_building(johanBuilding, 1);
                result.food = result.food - (ulong)johanInstance.need_food;
                result.wood = result.wood - (ulong)johanInstance.need_wood;
                result.silver = result.silver - (ulong)johanInstance.need_silver;
                break;
            case FTEStepSavePoint.TRAINSOLDIER:
            case FTEStepSavePoint.PUSHSECONDLEVEL:
                gainGeneralQuest = App.GDSMgr.Getquest(1);
                result.food = result.food + (ulong)QuestProxy.GetResRewardByQuestGDS(gainGeneralQuest, ItemType.ITEM_FOOD);
                result.wood = result.wood + (ulong)QuestProxy.GetResRewardByQuestGDS(gainGeneralQuest, ItemType.ITEM_WOOD);
                result.silver = result.silver + (ulong)QuestProxy.GetResRewardByQuestGDS(gainGeneralQuest, ItemType.ITEM_SILVER);

                // Repeats the BUILDFRAM deduction, so a city at these save points has paid for the
                // same building.
                city_block trainBlock = App.GDSMgr.Getcity_block(29);
                city_building trainInstance = App.GDSMgr.Getcity_building(trainBlock.building[0], 1);
                result.food = result.food - (ulong)trainInstance.need_food;
                result.wood = result.wood - (ulong)trainInstance.need_wood;
                result.silver = result.silver - (ulong)trainInstance.need_silver;

                {
                    // Takes the first troop_stats entry whose troop_name is infantry and
                    // troop_level is 1, then charges six units of it. FakeTroops shows 660
                    // infantry at these save points against 654 earlier, a difference of the same
                    // six.
                    List<troop_stats> tinfo = troop_stats.Find(
            delegate(troop_stats ts) { return ts.troop_name.Equals("infantry") && ts.troop_level.Equals(1); }
            );

                    result.food = result.food - (ulong)(tinfo[0].need_food * 6);
                    result.wood = result.wood - (ulong)(tinfo[0].need_wood * 6);
                    result.silver = result.silver - (ulong)(tinfo[0].need_silver * 6);
                }
                break;
        }

        // Adds four satellite-city entries at positions 1 through 4, each with type
        // CITY_TYPE_NONE, for every save point.
        for (int pos = 1; pos <= 4; pos++)
        {
            SatelliteCity empplosyee = new SatelliteCity();
            empplosyee.satelliteCityPos = pos;
            empplosyee.satelliteCityType = SatelliteCityType.CITY_TYPE_NONE;
            result.satelliteCities.Add(empplosyee);
        }
        return result;
    }

    /// <summary>
    /// Builds the general list for a save point. Early save points get only the first general, with
    /// no troops and teamPosition -1. At GETGENERALQUEST, miniStep gates the state. With 0, both
    /// generals are present but unarmed at -1. With 1, the first general gets 46 troops at position
    /// 2. With 2 or more, the second general also gets troops at position 3. From FORMATIONGENERAL
    /// on, the result equals the miniStep 2 state.
    /// </summary>
    public static RpGeneralList FakeGeneralList(FTEStepSavePoint save, int miniStep = 0)
    {
        RpGeneralList generalList = new RpGeneralList();
        switch (save)
        {
            case FTEStepSavePoint.NONE:
            case FTEStepSavePoint.CHOOSECAMP:
            case FTEStepSavePoint.FIRSTSIEGE:
            case FTEStepSavePoint.SHOWZOMBIEINCITY:
            case FTEStepSavePoint.PUSHFIRSTLEVEL:
                {
                    General first = FakeInitialGeneral(false);
                    first.teamPosition = -1;
                    generalList.generalList.Add(first);
                }
                break;
            case FTEStepSavePoint.GETGENERALQUEST:
                {
                    General first = FakeInitialGeneral(miniStep >= 1);
                    // The troop flag and the team position use the same threshold, so a general
                    // has troops exactly when it is placed in the team.
                    first.teamPosition = miniStep >= 1 ? 2 : -1;
                    generalList.generalList.Add(first);
                    General second = FakeQuestGainGeneral(miniStep >= 2);
                    second.teamPosition = miniStep >= 2 ? 3 : -1;
                    generalList.generalList.Add(second);
                }
                break;
            case FTEStepSavePoint.FORMATIONGENERAL:
            case FTEStepSavePoint.BUILDFRAM:
            case FTEStepSavePoint.TRAINSOLDIER:
            case FTEStepSavePoint.PUSHSECONDLEVEL:
                {
                    General first = FakeInitialGeneral(true);
                    first.teamPosition = 2;
                    generalList.generalList.Add(first);
                    General second = FakeQuestGainGeneral(true);
                    second.teamPosition = 3;
                    generalList.generalList.Add(second);
                }
                break;
        }
        return generalList;
    }

    /// <summary>
    /// Dispatches quest state through the RpQuests overload. Before PUSHFIRSTLEVEL, quest 1 is
    /// ongoing with a count of 0. At PUSHFIRSTLEVEL, quest 1 is completed. From GETGENERALQUEST on,
    /// quest 2 is reported completed. Each dispatch carries exactly one quest id.
    /// </summary>
    public static void FakeQuests(FTEStepSavePoint save)
    {
        switch (save)
        {
            case FTEStepSavePoint.NONE:
            case FTEStepSavePoint.CHOOSECAMP:
            case FTEStepSavePoint.FIRSTSIEGE:
            case FTEStepSavePoint.SHOWZOMBIEINCITY:
                App.SocketMgr.FakeDispatch(common.ResponseId.QUESTS, FakeQuests(1u, false));
                break;
            case FTEStepSavePoint.PUSHFIRSTLEVEL:
                App.SocketMgr.FakeDispatch(common.ResponseId.QUESTS, FakeQuests(1u, true));
                break;
            case FTEStepSavePoint.GETGENERALQUEST:
            case FTEStepSavePoint.FORMATIONGENERAL:
            case FTEStepSavePoint.BUILDFRAM:
            case FTEStepSavePoint.TRAINSOLDIER:
            case FTEStepSavePoint.PUSHSECONDLEVEL:
                App.SocketMgr.FakeDispatch(common.ResponseId.QUESTS, FakeQuests(2u, true));
                break;
        }
    }

    /// <summary>
    /// Starts from four empty units and adds level-1 counts, so archers always stay empty. From
    /// FORMATIONGENERAL on, infantry is 654 and pikeman is 354. Each is 46 below the earlier 700
    /// and 400, the same 46 troops each general carries. At TRAINSOLDIER and later, infantry is
    /// 660, six more, matching the six infantry charged in FakeCity. An unlisted save point
    /// dispatches nothing.
    /// </summary>
    public static void FakeTroops(FTEStepSavePoint save)
    {
        RpUnitList unitList = FakeUnitListEmpty();
        switch (save)
        {
            case FTEStepSavePoint.NONE:
            case FTEStepSavePoint.CHOOSECAMP:
            case FTEStepSavePoint.FIRSTSIEGE:
            case FTEStepSavePoint.SHOWZOMBIEINCITY:
            case FTEStepSavePoint.PUSHFIRSTLEVEL:
            case FTEStepSavePoint.GETGENERALQUEST:
                FakeUnitListAdd(unitList, TroopProxy.TroopType.Infantry, 1, 700);
                FakeUnitListAdd(unitList, TroopProxy.TroopType.Cavalry, 1, 400);
                FakeUnitListAdd(unitList, TroopProxy.TroopType.PikeMan, 1, 400);
                App.SocketMgr.FakeDispatch(common.ResponseId.UNIT_LIST, unitList);
                break;
            case FTEStepSavePoint.FORMATIONGENERAL:
            case FTEStepSavePoint.BUILDFRAM:
                FakeUnitListAdd(unitList, TroopProxy.TroopType.Infantry, 1, 654);
                FakeUnitListAdd(unitList, TroopProxy.TroopType.Cavalry, 1, 400);
                FakeUnitListAdd(unitList, TroopProxy.TroopType.PikeMan, 1, 354);
                App.SocketMgr.FakeDispatch(common.ResponseId.UNIT_LIST, unitList);
                break;
            case FTEStepSavePoint.TRAINSOLDIER:
            case FTEStepSavePoint.PUSHSECONDLEVEL:
                FakeUnitListAdd(unitList, TroopProxy.TroopType.Infantry, 1, 660);
                FakeUnitListAdd(unitList, TroopProxy.TroopType.Cavalry, 1, 400);
                FakeUnitListAdd(unitList, TroopProxy.TroopType.PikeMan, 1, 354);
                App.SocketMgr.FakeDispatch(common.ResponseId.UNIT_LIST, unitList);
                break;
        }
    }

    /// <summary>
    /// Dispatches a march-team list only from FORMATIONGENERAL on. That list is built with miniStep
    /// 2, so the single team holds both generals, the same state FakeGeneralList reports for those
    /// save points.
    /// </summary>
    private static void FakeMarchTeamList(FTEStepSavePoint save, int miniStep = 0)
    {
        RpMarchTeamList data = null;
        switch (save)
        {
            case FTEStepSavePoint.NONE:
            case FTEStepSavePoint.CHOOSECAMP:
            case FTEStepSavePoint.FIRSTSIEGE:
            case FTEStepSavePoint.SHOWZOMBIEINCITY:
            case FTEStepSavePoint.PUSHFIRSTLEVEL:
            case FTEStepSavePoint.GETGENERALQUEST:
                break;
            case FTEStepSavePoint.FORMATIONGENERAL:
            case FTEStepSavePoint.BUILDFRAM:
            case FTEStepSavePoint.TRAINSOLDIER:
            case FTEStepSavePoint.PUSHSECONDLEVEL:
                data = CreateFakeMarchTeamList(2);
                break;
        }
        // Earlier save points leave data null, so no MARCH_TEAM_LIST response is sent at all.
        if (data != null)
        {
            App.SocketMgr.FakeDispatch(common.ResponseId.MARCH_TEAM_LIST, data);
        }
    }

    /// <summary>
    /// Maps a save point to the current mission passed to FakeGameLevel(int). The mapping is 1
    /// before PUSHFIRSTLEVEL, 2 from PUSHFIRSTLEVEL through TRAINSOLDIER, and 3 at PUSHSECONDLEVEL.
    /// </summary>
    private static void FakeGameLevel(FTEStepSavePoint save)
    {
        switch (save)
        {
            case FTEStepSavePoint.NONE:
            case FTEStepSavePoint.CHOOSECAMP:
            case FTEStepSavePoint.FIRSTSIEGE:
            case FTEStepSavePoint.SHOWZOMBIEINCITY:
                FakeGameLevel(1);
                break;
            case FTEStepSavePoint.PUSHFIRSTLEVEL:
            case FTEStepSavePoint.GETGENERALQUEST:
            case FTEStepSavePoint.FORMATIONGENERAL:
            case FTEStepSavePoint.BUILDFRAM:
            case FTEStepSavePoint.TRAINSOLDIER:
                FakeGameLevel(2);
                break;
            case FTEStepSavePoint.PUSHSECONDLEVEL:
                FakeGameLevel(3);
                break;
        }
    }

    /// <summary>
    /// Expands a slot-to-level map into a building list covering slots 1 through 33. Slots with no
    /// city_block instance are skipped. Each slot uses the first building name listed in its block.
    /// A slot's level comes from the map, and is otherwise 0. A level of 0 is raised to 1 when the
    /// level-1 config marks the building isdefault. Map keys outside 1 to 33 are never read.
    /// </summary>
    public static RpBuildingList FakeBuildingListWith(Dictionary<uint, uint> slotLevel)
    {
        RpBuildingList _buildingList = new RpBuildingList();
        _buildingList.buildingList.Clear();
        for (uint i = 1; i <= 33; i++)
        {
            if (!city_block.HasInstance((int)i))
            {
                continue;
            }
            // The level-1 config entry is needed only for its isdefault flag. The stored level
            // still comes from the map or the default rule.
            city_block block = App.GDSMgr.Getcity_block((int)i);
            string buildingName = block.building[0];
            city_building building = App.GDSMgr.Getcity_building(buildingName, 1);
            Building info = new Building();
            info.slot = i;
            info.name = buildingName;
            uint level = 0;
            if (slotLevel.ContainsKey(i))
            {
                level = slotLevel[i];
            }
            // Example: a slot missing from the map whose building has isdefault 0 is still added,
            // with level 0. A slot the map sets to 1 keeps 1 whatever isdefault is.
            if (level == 0 && building.isdefault != 0)
            {
                level = 1;
            }
            info.level = level;
            _buildingList.buildingList.Add(info);
        }
        return _buildingList;
    }

    /// <summary>
    /// Builds the first general as a level-1 infantry general with leadership 46. It carries 46
    /// troops when hasTroop is true and 0 otherwise, and has one level-1 skill at position 0. The
    /// fixed id keeps the two generals distinct, since FakeQuestGainGeneral uses a different id.
    /// </summary>
    private static General FakeInitialGeneral(bool hasTroop = true)
    {
        General result = new General();
        result.name = "Sagard";
        result.level = 1;
        result.curexp = 1;
        result.id = "FakeGeneral001";
        // The unit type is stored as the lower-cased enum name, so this gives the string infantry.
        result.unitType = TroopProxy.TroopType.Infantry.ToString().ToLower();
        result.unitLevel = 1;
        result.finalLeaderShip = 46;
        result.unitQty = (ulong)(hasTroop ? 46 : 0);

        GeneralSkillInfo skill = new GeneralSkillInfo();
        skill.level = 1;
        skill.pos = 0;
        result.skillInfos.Add(skill);
        return result;
    }

    /// <summary>
    /// A completed quest is reported only by its id in completedQuests. An ongoing quest gets one
    /// RpOnGoingQuest with completedCount 0. The two branches never both fill.
    /// </summary>
    public static RpQuests FakeQuests(uint questId, bool isCompleted)
    {
        RpQuests data = new RpQuests();
        if (isCompleted)
        {
            data.completedQuests.Add(questId);
        }
        else
        {
            data.onGoingQuests.Add(new RpOnGoingQuest());
            data.onGoingQuests[0].questId = questId;
            data.onGoingQuests[0].completedCount = 0;
        }
        return data;
    }

    /// <summary>
    /// Builds the second general. Its name is taken from the first drop_content entry of quest 1
    /// whose drop_type is 2, and it is a level-1 pikeman general with leadership 46. Troops are 46
    /// or 0 as with the first general, and it has one skill at position 0.
    /// </summary>
    private static General FakeQuestGainGeneral(bool hasTroop = false)
    {
        proto_structs.General result = new proto_structs.General();
        quest gainGeneralQuest = GDSKit.quest.GetInstance(1);
        quest.composed_drop_content generalDrop = null;
        foreach (quest.composed_drop_content d in gainGeneralQuest.drop_content)
        {
            if (d.drop_type == 2)
            {
                generalDrop = d;
                break;
            }
        }
        // The assert states the requirement that quest 1 has a drop entry of type 2. The name on
        // the next line is read from that entry.
        Utils.Assert(generalDrop != null, "Fte train quest_general error");
        result.name = generalDrop.drop_name;
        result.level = 1;
        result.id = "FakeGeneral002";
        result.unitType = TroopProxy.TroopType.PikeMan.ToString().ToLower();
        result.unitLevel = 1;
        result.finalLeaderShip = 46;
        result.unitQty = (ulong)(hasTroop ? 46 : 0);

        GeneralSkillInfo skill = new GeneralSkillInfo();
        skill.level = 1;
        skill.pos = 0;
        result.skillInfos.Add(skill);
        return result;
    }

    /// <summary>
    /// Creates all four units up front. FakeUnitListAdd selects an existing Unit by type and adds
    /// to its LevelList, and skips the type when that Unit is null.
    /// </summary>
    public static RpUnitList FakeUnitListEmpty()
    {
        RpUnitList unitList = new RpUnitList();

        unitList.Archer = new Unit();
        unitList.Cavalry = new Unit();
        unitList.Pikeman = new Unit();
        unitList.Infantry = new Unit();

        return unitList;
    }

    /// <summary>
    /// Adds count units of one type at one level. The level entry is reused if the type already has
    /// one, or a new entry with quantity 0 is created first. Repeated calls therefore accumulate.
    /// Example: adding 700 and then 46 level-1 infantry leaves one entry with 746. A type outside
    /// the four cases is ignored.
    /// </summary>
    public static void FakeUnitListAdd(RpUnitList unitList, TroopProxy.TroopType type, int level, int count)
    {
        Unit typedUnit = null;
        switch (type)
        {
            case TroopProxy.TroopType.Archer: typedUnit = unitList.Archer; break;
            case TroopProxy.TroopType.Cavalry: typedUnit = unitList.Cavalry; break;
            case TroopProxy.TroopType.Infantry: typedUnit = unitList.Infantry; break;
            case TroopProxy.TroopType.PikeMan: typedUnit = unitList.Pikeman; break;
        }
        if (typedUnit != null)
        {
            LevelInfo levelInfo = null;
            foreach (LevelInfo l in typedUnit.LevelList)
            {
                if (l.Level == level)
                {
                    levelInfo = l;
                    break;
                }
            }
            if (levelInfo == null)
            {
                levelInfo = new LevelInfo();
                levelInfo.Level = level;
                levelInfo.Quantity = 0;
                typedUnit.LevelList.Add(levelInfo);
            }
            levelInfo.Quantity += (ulong)count;
        }
    }

    /// <summary>
    /// Builds a list with one idle team with fixed id, load and speed. miniStep adds generals
    /// cumulatively: 1 adds the first general at position 2, and 2 or more adds the second at
    /// position 3 as well.
    /// </summary>
    public static RpMarchTeamList CreateFakeMarchTeamList(int miniStep = 0)
    {
        RpMarchTeamList teamList = new RpMarchTeamList();

        MarchTeam firstTeam = new MarchTeam();
        firstTeam.cityId = string.Empty;
        firstTeam.marchTeamId = "fteTeam";
        firstTeam.status = proto_structs.MarchTeamStatus.TEAM_IDLE;
        firstTeam.load = 900;
        firstTeam.position = 0;
        firstTeam.speed = 90;
        if (miniStep >= 1)
        {
            General firstHero = FakeInitialGeneral(true);
            firstHero.teamPosition = 2;
            firstTeam.generalList.Add(firstHero);
        }
        if (miniStep >= 2)
        {
            General secondHero = FakeQuestGainGeneral(true);
            secondHero.teamPosition = 3;
            firstTeam.generalList.Add(secondHero);
        }
        // Power is computed after the generals are added, so it reflects the team's final general
        // list.
        firstTeam.power = App.ProxyMgr.MarchTeamProxy.GetPowerByMarchTeam(firstTeam, false);
        teamList.marchTeam.Add(firstTeam);
        return teamList;
    }

    /// <summary>
    /// Reports the given level as the current mission with nothing claimed yet. The same data is
    /// sent both as a PLAYER_MISSION_INFO response and as a Lua event.
    /// </summary>
    public static void FakeGameLevel(int level)
    {
        RpMissionInfo data = new RpMissionInfo();
        data.currentMission = level;
        data.lastClaimedMission = 0;
        App.SocketMgr.FakeDispatch(common.ResponseId.PLAYER_MISSION_INFO, data);
        App.EventMgr.PostLuaEvent("UpdatePlayerMissionInfo", data);
    }

    /// <summary>
    /// Searches up to radius 49 around the coordinate for a PVE tile of the given level in the
    /// current camp.
    /// </summary>
    public static Coord NearestPVECoord(Coord coord, int level)
    {
        const int maxRadius = 50;
        return NearestCoord(coord, MapTileType.PVE, level, maxRadius);
    }
    /// <summary>
    /// Uses a much wider radius than NearestPVECoord, up to 499 rings.
    /// </summary>
    public static Coord NearestSuperPVECoord(Coord coord, int level)
    {
        const int maxRadius = 500;
        return NearestCoord(coord, MapTileType.SuperPVE, level, maxRadius);
    }

    /// <summary>
    /// Scans square rings of growing radius around coord, so closer rings, measured by the larger
    /// of the x and y offsets, are checked first. The first tile whose type, pveLevel and camp
    /// (FTEUtils.campInt) all match is returned. If no ring up to maxRadius - 1 matches, the result
    /// is (0, 0).
    /// </summary>
    private static Coord NearestCoord(Coord coord, MapTileType tileType, int level, int maxRadius = 50)
    {
        for (int topRadius = 1; topRadius < maxRadius; topRadius++)
        {
            // Each ring of radius r holds 8r cells. The loop takes 2r offsets per side across four
            // sides, which visits each cell once.
            for (int length = topRadius * 2, index = 0; index < length; index++)
            {
                // Yields offsets 0, +1, -1, +2, -2, and so on, so each side is walked from its
                // middle outward. For r = 1 the offsets are 0 and +1. Across the four sides these
                // cover all eight neighbours of coord.
                int sideDelta = (index + 1) / 2 * (index % 2 == 0 ? -1 : 1);
                Coord top = new Coord(coord.x - topRadius, coord.y + sideDelta);
                Coord left = new Coord(coord.x - sideDelta, coord.y - topRadius);
                Coord bottom = new Coord(coord.x + topRadius, coord.y - sideDelta);
                Coord right = new Coord(coord.x + sideDelta, coord.y + topRadius);
                List<Coord> tiles = new List<Coord> { top, left, bottom, right };
                foreach (Coord tile in tiles)
                {
                    MapTileVO tileVO = App.ProxyMgr.MapProxy.GetTile(tile);
                    if (tileVO != null && tileVO.type == tileType && tileVO.pveLevel == level &&
                        tileVO.IsSameCamp(FTEUtils.campInt))
                    {
                        return tile;
                    }
                }
            }
        }
        return new Coord(0, 0);
    }

    /// <summary>
    /// Picks a random free tile in the middle region of the camp that owns coord. It asks MapProxy
    /// for the region rectangle of that camp with the argument 1. It then samples up to 1001 random
    /// positions inside it. It accepts the first one that is a level-1 Camp tile of the same camp
    /// and has no city or resource data.
    /// </summary>
    public static Coord GetRandomMiddleAreaCoord(Coord coord)
    {
        MapTileVO vo = App.ProxyMgr.MapProxy.GetTile(coord);
        int camp = vo.camp;
        UnityEngine.Rect region;
        region = new UnityEngine.Rect();
        App.ProxyMgr.MapProxy.GetRegionRect(camp, 1, out region);
        System.Random rd = new System.Random();
        MapTileVO v = new MapTileVO();
        MapTileVO coordRand = null;
        for (int t = 0; t <= 1000; t++)
        {
            // Random.Next(n) returns 0 to n - 1, so x stays within region.x to region.x + width -
            // 1, and y likewise.
            int x = rd.Next((int)region.width) + (int)region.x;
            int y = rd.Next((int)region.height) + (int)region.y;
            Coord randCoord = new Coord(x, y);
            MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(randCoord, v);
            if (tile != null && tile.IsSameCamp(camp) && tile.type == MapTileType.Camp && tile.level == 1)
            {
                TileData td = App.ProxyMgr.MapProxy.GetTileData(randCoord);
                // A position with no TileData at all counts as free, as does one whose data holds
                // neither a city nor a resource.
                if (td == null || (td.cityData == null && td.resourceData == null))
                {
                    coordRand = tile;
                    break;
                }
            }
        }

        return coordRand.coord;
    }

    /// <summary>
    /// Adds the food, wood and silver rewards of the given quest to the RpCity obtained from
    /// CityProxy.city and returns it.
    /// </summary>
    public static RpCity FakeCityWithQuest(uint questId)
    {
        quest q = App.GDSMgr.Getquest((int)questId);
        RpCity newCity = App.ProxyMgr.CityProxy.city;
        newCity.food = newCity.food + (ulong)QuestProxy.GetResRewardByQuestGDS(q, ItemType.ITEM_FOOD);
        newCity.wood = newCity.wood + (ulong)QuestProxy.GetResRewardByQuestGDS(q, ItemType.ITEM_WOOD);
        newCity.silver = newCity.silver + (ulong)QuestProxy.GetResRewardByQuestGDS(q, ItemType.ITEM_SILVER);
        return newCity;
    }

    /// <summary>
    /// Adds the quest's exp reward to the proxy's player. The new total is compared with the
    /// player_exp gap between the next level and the current one. Level rises by at most one, and
    /// exp is not reduced. Example: with table values of 0 and 100, exp 80 plus a 30 reward gives
    /// 110, which is at least 100, so level goes up by one and exp stays 110.
    /// </summary>
    public static RpPlayer FakePlayerWithQuest(uint questId)
    {
        quest q = App.GDSMgr.Getquest((int)questId);
        RpPlayer newPlayer = App.ProxyMgr.PlayerProxy.player;
        newPlayer.exp = newPlayer.exp + (ulong)q.quest_reward_exp;
        ulong currentLevelExp = (ulong)player_level.GetInstance((int)newPlayer.level).player_exp;
        ulong levelExpDelta = (ulong)player_level.GetInstance((int)newPlayer.level + 1).player_exp - currentLevelExp;
        if (newPlayer.exp >= levelExpDelta)
        {
            newPlayer.level++;
        }
        return newPlayer;
    }

    /// <summary>
    /// Subtracts the food, wood and silver cost of the named building at level lv from the city
    /// obtained from CityProxy.city.
    /// </summary>
    public static RpCity FakeCityWithBuilding(string buildingName, int lv)
    {
        city_building building = App.GDSMgr.Getcity_building(buildingName, lv);
        RpCity newCity = App.ProxyMgr.CityProxy.city;
        newCity.food = newCity.food - (ulong)building.need_food;
        newCity.wood = newCity.wood - (ulong)building.need_wood;
        newCity.silver = newCity.silver - (ulong)building.need_silver;
        return newCity;
    }

    /// <summary>
    /// Takes the first level-1 troop_stats entry for troopName. It multiplies each resource cost by
    /// count, so training 6 units at 10 food each removes 60 food from the city.
    /// </summary>
    public static RpCity FakeCityWithTraining(string troopName, int count)
    {
        List<troop_stats> tinfo = troop_stats.Find(
            delegate(troop_stats ts) { return ts.troop_name.Equals(troopName) && ts.troop_level.Equals(1); }
            );

        RpCity newCity = App.ProxyMgr.CityProxy.city;
        newCity.food = newCity.food - (ulong)(tinfo[0].need_food * count);
        newCity.wood = newCity.wood - (ulong)(tinfo[0].need_wood * count);
        newCity.silver = newCity.silver - (ulong)(tinfo[0].need_silver * count);
        return newCity;
    }

    /// <summary>
    /// Deducts the ruby amount that JobProxy reports for finishing the given job instantly from the
    /// player's gold.
    /// </summary>
    public static RpPlayer FakePlayerWithGoldCost(string jobId)
    {
        RpPlayer player = App.ProxyMgr.PlayerProxy.player;
        player.gold = player.gold - (ulong)App.ProxyMgr.JobProxy.GetInstantFinishRuby(jobId);
        return player;
    }

    /// <summary>
    /// Returns a click-type idle reward with all resource and general-exp amounts at 0 and a single
    /// normal item with quantity 1.
    /// </summary>
    public static RpIdleRewardList FakeRpIdleRewardList()
    {
        RpIdleRewardList ret = new RpIdleRewardList();
        ret.typ = IdleRewardType.R_CLICK;
        ret.food = 0;
        ret.silver = 0;
        ret.wood = 0;
        ret.generalexp = 0;
        {
            Reward r = new Reward();
            r.type = ItemType.ITEM_NORMAL;
            r.name = "exp100";
            r.num = 1;
            ret.rewards.Add(r);
        }
        return ret;
    }

    /// <summary>
    /// Builds one closed challenge-mission battle and dispatches it as a BATTLE_LIST response. The
    /// attacker has five level-7 groups at positions 0 to 4, and the defender has five groups at
    /// positions 1, 3, 6, 7 and 8. The defender's player_id equals the id FakePlayer gives the
    /// player. The result records faction 1 as winner after 657 turns. Rewards come from game_level
    /// 1.
    /// </summary>
    public static void PlayFirstLevelBattle()
    {
        Battle b = new Battle();
        b.id = "level_1";
        b.type = BattleType.BATTLE_TYPE_CHALLENGE_MISSION;
        b.status = BattleStatus.BATTLE_STATUS_CLOSED;

        proto_structs.TroopInfo from = new proto_structs.TroopInfo();
        from.player_id = "僵尸";
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "pve_pikeman7";
            g.unit_level = 7;
            g.unit_qty = 1000;
            g.pos = 0;
            g.attack = 125928;
            g.defense = 265928;
            g.life = 2304928;
            g.range = 300000;
            g.move_speed = 900000;
            g.attack_speed = 10000000;
            g.hero_name = "Alisdair";
            g.hero_level = 100;
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 0;
            g.hit = 10000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            from.groups.Add(g);
        }
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "pve_infantry7";
            g.unit_level = 7;
            g.unit_qty = 1000;
            g.pos = 1;
            g.attack = 125928;
            g.defense = 265928;
            g.life = 2504928;
            g.range = 300000;
            g.move_speed = 900000;
            g.attack_speed = 10000000;
            g.hero_name = "Alisdair";
            g.hero_level = 100;
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 0;
            g.hit = 10000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            from.groups.Add(g);
        }
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "pve_infantry7";
            g.unit_level = 7;
            g.unit_qty = 1000;
            g.pos = 2;
            g.attack = 125928;
            g.defense = 265928;
            g.life = 2504928;
            g.range = 300000;
            g.move_speed = 900000;
            g.attack_speed = 10000000;
            g.hero_name = "Alisdair";
            g.hero_level = 100;
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 0;
            g.hit = 10000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            from.groups.Add(g);
        }
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "pve_infantry7";
            g.unit_level = 7;
            g.unit_qty = 1000;
            g.pos = 3;
            g.attack = 125928;
            g.defense = 265928;
            g.life = 2504928;
            g.range = 300000;
            g.move_speed = 900000;
            g.attack_speed = 10000000;
            g.hero_name = "Alisdair";
            g.hero_level = 100;
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 0;
            g.hit = 10000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            from.groups.Add(g);
        }
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "pve_pikeman7";
            g.unit_level = 7;
            g.unit_qty = 1000;
            g.pos = 4;
            g.attack = 125928;
            g.defense = 265928;
            g.life = 2304928;
            g.range = 300000;
            g.move_speed = 900000;
            g.attack_speed = 10000000;
            g.hero_name = "Alisdair";
            g.hero_level = 100;
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 0;
            g.hit = 10000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            from.groups.Add(g);
        }

        // The attacker side is complete here. Every group was added through its own scoped block,
        // which is why each block can reuse the name g.
        b.attacker = from;

        proto_structs.TroopInfo to = new proto_structs.TroopInfo();
        to.player_id = "0100000";
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "infantry";
            g.unit_level = 7;
            g.unit_qty = 1200;
            g.pos = 1;
            g.attack = 126216;
            g.defense = 268164;
            g.life = 2697823;
            g.range = 600000;
            g.move_speed = 700000;
            g.attack_speed = 10000000;
            g.hero_name = "jamie";
            g.hero_level = 100;
            {
                GeneralSkillInfo skill = new GeneralSkillInfo();
                skill.pos = 0;
                skill.level = 1;
                g.skillInfos.Add(skill);
            }
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 2000;
            g.hit = 10000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            to.groups.Add(g);
        }
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "infantry";
            g.unit_level = 7;
            g.unit_qty = 1200;
            g.pos = 3;
            g.attack = 126216;
            g.defense = 268164;
            g.life = 2697823;
            g.range = 600000;
            g.move_speed = 700000;
            g.attack_speed = 10000000;
            g.hero_name = "Obella";
            g.hero_level = 100;
            {
                GeneralSkillInfo skill = new GeneralSkillInfo();
                skill.pos = 0;
                skill.level = 1;
                g.skillInfos.Add(skill);
            }
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 2000;
            g.hit = 10000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            to.groups.Add(g);
        }
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "archer";
            g.unit_level = 7;
            g.unit_qty = 1200;
            g.pos = 6;
            g.attack = 206216;
            g.defense = 208164;
            g.life = 2697823;
            g.range = 12600000;
            g.move_speed = 700000;
            g.attack_speed = 10000000;
            g.hero_name = "anil";
            g.hero_level = 100;
            {
                GeneralSkillInfo skill = new GeneralSkillInfo();
                skill.pos = 0;
                skill.level = 1;
                g.skillInfos.Add(skill);
            }
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 2000;
            g.hit = 10000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            to.groups.Add(g);
        }
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "archer";
            g.unit_level = 7;
            g.unit_qty = 1200;
            g.pos = 7;
            g.attack = 206216;
            g.defense = 208164;
            g.life = 2697823;
            g.range = 12600000;
            g.move_speed = 700000;
            g.attack_speed = 10000000;
            g.hero_name = "BryndenTully";
            g.hero_level = 100;
            {
                GeneralSkillInfo skill = new GeneralSkillInfo();
                skill.pos = 0;
                skill.level = 1;
                g.skillInfos.Add(skill);
            }
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 2000;
            g.hit = 10000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            to.groups.Add(g);
        }
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "archer";
            g.unit_level = 7;
            g.unit_qty = 1200;
            g.pos = 8;
            g.attack = 206216;
            g.defense = 208164;
            g.life = 2697823;
            g.range = 12600000;
            g.move_speed = 700000;
            g.attack_speed = 10000000;
            g.hero_name = "RhaegarTargaryen";
            g.hero_level = 100;
            {
                GeneralSkillInfo skill = new GeneralSkillInfo();
                skill.pos = 0;
                skill.level = 1;
                g.skillInfos.Add(skill);
            }
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 2000;
            g.hit = 10000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            to.groups.Add(g);
        }

        b.defender = to;
        // These wall and power values are set on the same TroopInfo variable that was just
        // assigned to b.defender.
        to.wall_hp = 0;
        to.wall_lvl = 1;
        to.power = 1655;

        BattleResultInfo result = new BattleResultInfo();
        result.total_turns = 657;
        result.winner_faction_id = 1;
        b.result = result;

        // Copies each victory reward of game level 1 into hijackInfo, casting the config type to
        // ItemType and the quantity to uint.
        game_level gl = game_level.GetInstance(1);
        b.hijackInfo = new HijackInfo();
        for (int i = 0; i < gl.game_level_victory_reward.Length; i++)
        {
            Reward r = new Reward();
            r.type = (ItemType)gl.game_level_victory_reward[i].reward_type;
            r.name = gl.game_level_victory_reward[i].reward_name;
            r.num = (uint)gl.game_level_victory_reward[i].reward_quantity;
            b.hijackInfo.itemList.Add(r);
        }

        b.attacker_name = "1";
        b.defender_name = "神秘部队";
        b.lastTurn = true;
        b.attackerGetFeats = 0;
        b.defenderGetFeats = 0;
        b.towerBuff = new TowerBuff();
        b.towerBuff.increaseTowerRange = 0;
        b.towerBuff.decreaseTowerSpeed = 0;
        b.towerBuff.increaseTowerAttack = 0;

        RpBattleList bl = new RpBattleList();
        bl.battleList.Add(b);

        // The whole battle goes out as a one-element list under the BATTLE_LIST response id.
        App.SocketMgr.FakeDispatch(common.ResponseId.BATTLE_LIST, bl);
    }

    /// <summary>
    /// Builds the second scripted battle in the same shape as the first and dispatches it as a
    /// BATTLE_LIST response. The attacker has two level-1 groups of 15 units. The defender has two
    /// level-1 groups, an infantry and a pikeman group with 46 units and leadership 46, the same
    /// figures the two generals from FakeInitialGeneral and FakeQuestGainGeneral carry. Rewards
    /// come from game_level 2.
    /// </summary>
    public static void PlaySecondLevelBattle()
    {
        Battle b = new Battle();
        b.id = "level_1";
        b.type = BattleType.BATTLE_TYPE_CHALLENGE_MISSION;
        b.status = BattleStatus.BATTLE_STATUS_CLOSED;

        proto_structs.TroopInfo from = new proto_structs.TroopInfo();
        from.player_id = "僵尸";
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "pve_pikeman1";
            g.unit_level = 1;
            g.unit_qty = 15;
            g.pos = 3;
            g.attack = 125928;
            g.defense = 265928;
            g.life = 2304928;
            g.range = 300000;
            g.move_speed = 900000;
            g.attack_speed = 10000000;
            g.hero_name = "Alisdair3";
            g.hero_level = 1;
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 0;
            g.hit = 8500;
            g.crit = 0;
            g.dodge = 100;
            g.impale = 0;
            from.groups.Add(g);
        }
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "pve_cavalry1";
            g.unit_level = 1;
            g.unit_qty = 15;
            g.pos = 2;
            g.attack = 283338;
            g.defense = 132964;
            g.life = 1457375;
            g.range = 300000;
            g.move_speed = 1300000;
            g.attack_speed = 10000000;
            g.hero_name = "Alisdair3";
            g.hero_level = 1;
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 0;
            g.hit = 8000;
            g.crit = 0;
            g.dodge = 0;
            g.impale = 0;
            from.groups.Add(g);
        }
        b.attacker = from;

        proto_structs.TroopInfo to = new proto_structs.TroopInfo();
        to.player_id = "0100000";
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "infantry";
            g.unit_level = 1;
            g.unit_qty = 46;
            g.pos = 3;
            g.attack = 126216;
            g.defense = 268164;
            g.life = 2497823;
            g.range = 600000;
            g.move_speed = 900000;
            g.attack_speed = 10000000;
            g.hero_name = "Sagard";
            g.hero_level = 1;
            {
                GeneralSkillInfo skill = new GeneralSkillInfo();
                skill.pos = 0;
                skill.level = 1;
                g.skillInfos.Add(skill);
            }
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 46;
            g.hit = 8528;
            g.crit = 0;
            g.dodge = 100;
            g.impale = 0;
            to.groups.Add(g);
        }
        {
            UnitGroupInfo g = new UnitGroupInfo();
            g.unit_name = "pikeman";
            g.unit_level = 1;
            g.unit_qty = 46;
            g.pos = 2;
            g.attack = 156216;
            g.defense = 268164;
            g.life = 2497823;
            g.range = 600000;
            g.move_speed = 700000;
            g.attack_speed = 10000000;
            g.hero_name = "Boris";
            g.hero_level = 1;
            {
                GeneralSkillInfo skill = new GeneralSkillInfo();
                skill.pos = 0;
                skill.level = 1;
                g.skillInfos.Add(skill);
            }
            g.hero_evolve = 0;
            g.hero_enhance = 0;
            g.finalLeaderShip = 46;
            g.hit = 8528;
            g.crit = 0;
            g.dodge = 100;
            g.impale = 0;
            to.groups.Add(g);
        }
        // The defender uses wall level 3 here, where the first battle uses 1. Power is the same
        // 1655.
        b.defender = to;
        to.wall_hp = 0;
        to.wall_lvl = 3;
        to.power = 1655;

        BattleResultInfo result = new BattleResultInfo();
        result.total_turns = 657;
        result.winner_faction_id = 1;
        b.result = result;

        // Rewards are read from game level 2, matching the mission that FakeGameLevel reports as
        // current from PUSHFIRSTLEVEL through TRAINSOLDIER.
        game_level gl = game_level.GetInstance(2);
        b.hijackInfo = new HijackInfo();
        for (int i = 0; i < gl.game_level_victory_reward.Length; i++)
        {
            Reward r = new Reward();
            r.type = (ItemType)gl.game_level_victory_reward[i].reward_type;
            r.name = gl.game_level_victory_reward[i].reward_name;
            r.num = (uint)gl.game_level_victory_reward[i].reward_quantity;
            b.hijackInfo.itemList.Add(r);
        }

        b.attacker_name = "2";
        b.defender_name = "守城部队";
        b.lastTurn = true;
        b.attackerGetFeats = 0;
        b.defenderGetFeats = 0;
        b.towerBuff = new TowerBuff();
        b.towerBuff.increaseTowerRange = 0;
        b.towerBuff.decreaseTowerSpeed = 0;
        b.towerBuff.increaseTowerAttack = 0;

        RpBattleList bl = new RpBattleList();
        bl.battleList.Add(b);

        App.SocketMgr.FakeDispatch(common.ResponseId.BATTLE_LIST, bl);
    }
}
