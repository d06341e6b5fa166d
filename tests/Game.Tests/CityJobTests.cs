using Xunit;

// The city's jobs as a user runs them from the job menu; the costs, times and gold shown come from the tables and the
// stand-in's replies.
[Collection("GameServer")]
public class CityJobTests : System.IDisposable
{
    const string Chrome = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/";
    const string Dialog = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/";
    const string Channel = Chrome + "EventMenuClick(Clone)/subViewContent/";
    const string Blur = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_Blur(Clone)/Content/";
    // A dialog opened over another.
    const string Second = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)[1]/DialogTemplate_FadeInAndOut(Clone)/Content/";
    const string Speed = Second + "InstantFinishDialog(Clone)/";

    [Fact]
    public void BuildOnAFreeSlotAndFinishWithGold()
    {
        string item = Dialog + "BuildingListDialog(Clone)/gridView/Content/itemTemplate(Clone)[0]/", finish = Dialog + "InstantFinishDialog(Clone)/";
        // (600 s left - 300 s free) at instant_finish_1hour_gold 20 is 2 gold.
        string server = Job("tap " + Chrome + "JobMenu(Clone)/BuildingAnch/JobTemplate(Clone)/collider",
            "labelName [UILabel text=\"Farm\"]|" + item + "labelName|" + item + "buttonBuild", "text=\"09:5|" + item + "labelRemainingTime|" + item + "buttonAccelrate",
            "text=\"2\"|" + finish + "lblGoldDemand|" + finish + "btnInstant", "0/2|" + Chrome + "JobMenu(Clone)/BuildingAnch/JobTemplate(Clone)/lblJobCount");
        Assert.Contains("H_PUT_INSTNANT_JOB", server);
    }

    // The feature tours (FTETrigger*): opening the shop starts the inventory tour (the NPC's line, the arrow on the
    // inventory tab, whose click goes through); a level pushed by the server starts, after a claimed quest's toaster,
    // the first unlocked tour not done (general_skill at level 3: the generals' skill tab, the arrow on a skill's
    // upgrade; then daily_quest).
    [Fact]
    public void FeatureToursFromTheShopAndALevelUp()
    {
        const string Mask = "GUIMgr(Clone)/uiContainer/FTEMask(Clone)", Tap = "|" + Mask + "|wait 1\ntap " + Mask + "/fteCollider";
        string skill = Channel + "GeneralView(Clone)/generalManageViewContainer/GeneralManageView(Clone)/";
        using (var s = new GameSession())
        {
            s.LogIn();
            Steps(s, "tap " + Chrome + "TopLeftMenu/gridItem/ShopMenu(Clone)", "use_item.step_1" + Tap, "texArrow|" + Mask + "|" + Channel + "ItemShopView(Clone)/togType0",
                "use_item.step_2" + Tap, "togType0 [UIToggle value=true|" + Channel + "ItemShopView(Clone)", "no object|" + Mask);
            s.Server("push PLAYER {\"id\": \"100001\", \"name\": \"Tester\", \"level\": 4, \"realmId\": 1, \"gold\": 500, \"campType\": 1, \"shareExp\": 500}");
            Steps(s, "tap " + Chrome + "QuestMenu(Clone)/btnClaim", "general_skill.step_1" + Tap, "general_skill.step_2" + Tap, "general_skill.step_3" + Tap,
                "tglSkill [UIToggle value=true|" + skill, "texArrow|" + Mask + "|" + skill + "generalSkillsAnchor/GeneralSkills/generalSkillList/listView/GeneralSkillItem(Clone)/grpLevelup/btnLevelup",
                "general_skill.step_4" + Tap, "no object|" + Mask);
            Assert.Contains("H_PUT_UPGRADE_GENERAL_SKILL", s.ServerOutput);
            // The next level-up, equipment and arena done, the daily quests' tour over the Lua daily activity's kingdom tab.
            s.Server("push GET_TRIGGER_FTE {\"steps\": [\"Equipment\", \"Arena\"]}\npush QUESTS {\"completedQuests\": [2], \"onGoingQuests\": []}");
            s.Server("push PLAYER {\"id\": \"100001\", \"name\": \"Tester\", \"level\": 5, \"realmId\": 1, \"gold\": 500, \"campType\": 1, \"shareExp\": 500}");
            Steps(s, "wait 2\ntap " + Chrome + "QuestMenu(Clone)/btnClaim", "daily_quest.step_1" + Tap, "text=\"kq_gather|GUIMgr(Clone)/uiContainer/DailyActivityLayout",
                "daily_quest.step_2" + Tap, "daily_quest.step_3" + Tap, "no object|" + Mask);
        }
    }

    // Logs in, then runs Steps; returns the server's log.
    static string Job(string first, params string[] steps)
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            Steps(s, first, steps);
            // Lets the last tap's request reach the server.
            s.Type("wait 2");
            s.Show("GUIMgr(Clone)/toaster");
            return s.ServerOutput;
        }
    }

    // Types the first line, then for each step "text|path[|tap]" waits for the text at the path and taps the tap path
    // (or types a "touch", "wait" or "type" line) if given.
    static void Steps(GameSession s, string first, params string[] steps)
    {
        s.Type(first);
        foreach (string step in steps)
        {
            string[] p = step.Split('|');
            s.WaitFor(p[0], 30, p[1]);
            if (p.Length > 2) s.Type("wait 1\n" + (p[2].StartsWith("touch ") || p[2].StartsWith("wait ") || p[2].StartsWith("type ") ? p[2] : "tap " + p[2]));
        }
    }

    [Fact]
    public void TrainInfantry()
    {
        string view = Channel + "TroopTrainingView(Clone)/";
        // 100 (the camp's train capacity) x 20 food; the slider at half trains 1 + 99 x 0.5 = 50 for 1,000; the archers' tab
        // shows the archers.
        Job("tap " + Chrome + "JobMenu(Clone)/TrainingAnch/JobTemplate(Clone)/collider", "text=\"2000\"|" + view + "lblCost|type " + view + "sldTrainingCount 0.5",
            "text=\"1000\"|" + view + "lblCost|" + view + "troopCategories/troopCatItemTemp(Clone)[1]", "text=\"Archer\"|" + view + "lblTroopName|" + view + "btnTrain",
            "text=\"09:5|" + view + "lblTimeRemain");
    }

    // The logging camp's flag shows its collectable wood at the producers' minute heartbeat; a touch on it collects.
    [Fact]
    public void ResourceFlagCollects()
    {
        string camp = "CityView/BuildingsRoot/Slot_20/building_loggingcamp_1_1(Clone)/";
        using (var s = new GameSession())
        {
            s.LogIn();
            s.WaitFor("text=\"20/20\"", 90, camp + "ResCollectFlag/lblResInfo");
            Steps(s, "touch " + camp + "ResCollectFlag/ResCollectCollider", "text=\"9020\"|" + Chrome + "ResourceMenu(Clone)/resourceWood/lblSource",
                "ResCollectFlag (inactive)|" + camp + "ResCollectFlag");
            Assert.Contains("H_GATHER_RES", s.ServerOutput);
        }
    }

    [Fact]
    public void ResearchConstructionSpeedAndSpeedItUp()
    {
        string info = Dialog + "ResearchInfoDialog(Clone)/", list = Speed + "itemListView/listView";
        using (var s = new GameSession())
        {
            s.LogIn();
            Steps(s, "tap " + Chrome + "JobMenu(Clone)/ResearchAnch/JobTemplate(Clone)/collider",
                "slotTemplate(Clone)|" + Channel + "ResearchView(Clone)/dragContent|" + Channel + "ResearchView(Clone)/dragContent/slotTemplate(Clone)",
                "Academy Lv.1|" + info + "lblRequire|" + info + "researchBtn", "text=\"09:5|" + info + "jobRoot/lblJobTime|" + info + "researchBtn");
            string items = s.WaitFor("item.speedup_5m.name", 30, list);
            int row = items.Substring(0, items.IndexOf("item.speedup_5m.name")).Split("ListItemTmp(Clone)").Length - 2;
            // The finished research hides its job's bar and time; the dialog's X closes it.
            Steps(s, "tap " + list + "/ListItemTmp(Clone)[" + row + "]/objUseGroup", "text=\"2\"|" + Speed + "lblGoldDemand|" + Speed + "btnInstant",
                "common.research|" + info + "lblResearchBtn", "jobRoot (inactive)|" + info + "jobRoot|" + Dialog.Replace("Content/", "btnClose"), "no object|" + info);
            Assert.Contains("H_USE_ITEM", s.ServerOutput);
        }
    }

    [Fact]
    public void MilitaryOverviewFromTheTroopFlagAndDismiss()
    {
        string view = Channel + "TroopTrainingView(Clone)/", dismiss = Blur + "TroopDismissDialog(Clone)/";
        string confirm = Second + "DoubleConfirmDialogTemp(Clone)/";
        // The troop flag opens the troops on their own-troops tab: owned and in-team counts, 1,646 of the 3,000 capacity.
        Job("touch CityView/BuildingsRoot/Slot_102/building_troopflag_1_1(Clone)", "1,646|" + view + "lblTotalTroopCount",
            "Pikeman|" + view + "troopList|" + view + "troopList/troopOverviewItemTemp(Clone)/btnDismiss",
            "text=\"1\"|" + dismiss + "lblCount|" + dismiss + "btnDismiss", "Dismiss 1 Infantry?|" + confirm + "lblDesc|" + confirm + "btnConfirm",
            "toaster.dissmiss.success|GUIMgr(Clone)/toaster");
    }

    [Fact]
    public void SquadCenterPutsTroopsInTheTeam()
    {
        string team = Chrome + "ConsoleMenu(Clone)/navMenu/ConsoleNavigationMenu0/", squad = Dialog + "SquadCenterView(Clone)/";
        string server = Job("tap " + team, "icon_btn_squad|" + team + "subMenus|" + team + "subMenus/subMenuTemplate(Clone)/sprFrame",
            "gnr_icon_icon_brienne|" + squad + "generalGrid|" + squad + "squadUnits/squadUnit3/squadUnit3",
            "text=\"700\"|" + squad + "troopCount|" + squad + "btnSubstract", "45[000000]/46|" + squad + "curTroopInfo/label|" + squad + "btnConfirm");
        Assert.Contains("H_UPDATE_MARCH_TEAM", server);
    }

    // A held press on the team slot previews the squad; the release closes it.
    [Fact]
    public void HoldingATeamSlotPreviewsTheSquad()
    {
        string team = Chrome + "ConsoleMenu(Clone)/navMenu/ConsoleNavigationMenu0";
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("press " + team);
            s.WaitFor("gnr_icon_icon_sagard", 10, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_Empty(Clone)/Content/SquadPopup(Clone)/teamUnitAnchor");
            s.Type("release " + team);
            s.WaitFor("no object", 10, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
        }
    }

    // A march out (MapJobTests' gather march, 60 s) shows its slot's time left, going down each second.
    [Fact]
    public void MarchOutShowsItsSlotTimeLeftGoingDown()
    {
        string slot = Chrome + "ConsoleMenu(Clone)/navMenu/ConsoleNavigationMenu0/jobArea";
        using (GameSession s = MapJobTests.OnMap(243, 458))
        {
            Steps(s, "wait 1", "button.gather|" + Chrome + "CityInfoMenu(Clone)|" + Chrome + "CityInfoMenu(Clone)/subViewContent/MapResourceInfoView(Clone)/menuGo/button.gather",
                "jobTime [UILabel text=\"5|" + slot, "jobTime [UILabel text=\"4|" + slot);
        }
    }

    // The buildings' own buttons (buildingInfo.json's handlers): the research center's opens the research view, the
    // wall's the city defence dialog and, in an alliance, the rally point's the rally list.
    [Fact]
    public void BuildingButtonsOpenTheirScreens()
    {
        string menu = Chrome + "CityInfoMenu(Clone)/subViewContent/BaseBuildingInfoView(Clone)/BasicBuildingInfoView(Clone)/menuGo/";
        using (var s = new GameSession())
        {
            s.LogIn();
            Steps(s, "touch CityView/BuildingsRoot/Slot_6/building_researchcenter_1_1(Clone)", "Research|" + menu + "button.research_center|" + menu + "button.research_center",
                "research.sort.military|" + Channel + "ResearchView(Clone)|" + Chrome + "EventMenuClick(Clone)/mask",
                "no object|" + Channel + "ResearchView(Clone)|touch CityView/BuildingsRoot/Slot_2/building_wall_1_1(Clone)",
                "City Defense|" + menu + "button.city_defense|" + menu + "button.city_defense",
                "labelDefense [UILabel text=\"60/100\"]|" + Dialog + "CityDefenseDialog(Clone)|GUIMgr(Clone)/uiContainer/DialogMask(Clone)/mask",
                "no object|GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
            s.Server("push PLAYER {\"id\": \"100001\", \"userId\": \"dev-tester\", \"name\": \"Tester\", \"level\": 10, \"realmId\": 1, \"campType\": 1, \"icon\": \"Defalut_01\", \"allianceId\": \"a1\", \"alreadyJoinedAlliance\": true, \"energy\": 50}");
            Steps(s, "wait 1\ntouch CityView/BuildingsRoot/Slot_4/building_rallypoint_1_1(Clone)", "Rallies|" + menu + "button.rally_list|" + menu + "button.rally_list",
                "labelName [UILabel text=\"Harrow\"]|" + Dialog + "MassListDialog(Clone)");
        }
    }

    [Fact]
    public void CityDefenseRepairFromTheTriggerTips()
    {
        string tips = Chrome + "TriggerTipsMenu(Clone)/", defense = Dialog + "CityDefenseDialog(Clone)/";
        // 60 of 100: 10 at 40 an hour and 30 at 60 an hour (city_defense_repair, fortress 2) is 45 minutes.
        Job("tap " + tips + "button", "icon_repairbutton|" + tips + "unfoldView|" + tips + "unfoldView/itemTemplate(Clone)[1]",
            "text=\"45:00\"|" + defense + "labelRepairNeedTime|" + defense + "buttonRepair", "text=\"44:5|" + defense + "labelRepairLeftTime|" + defense + "buttonFastRepair",
            "defense_repair_500|" + defense + "itemUseRoot/listView");
    }

    [Fact]
    public void TransportsFromTheTriggerTips()
    {
        string tips = Chrome + "TriggerTipsMenu(Clone)/", list = Dialog + "TransportListDialog(Clone)/grid/";
        string item = Speed + "itemListView/listView/ListItemTmp(Clone)/";
        using (var s = new GameSession())
        {
            s.LogIn();
            // The second job's march (a transport's march has its job's id); pushed here, as a march out at login
            // would stop the relocations of other tests.
            s.Server("push MARCHES {\"marches\": [{\"id\": \"tr2\", \"marchType\": \"TRANSPORT_MARCH\", \"from\": {\"x\": 245, \"y\": 462}, \"to\": {\"x\": 250, \"y\": 460}, \"marchStatus\": \"MARCH_STATUS_MARCHING\", " +
                "\"playerInfo\": {\"rpPlayerInfo\": {\"playerId\": \"100001\", \"playerName\": \"Tester\"}}, \"pvpTargetInfo\": {\"rpPlayerInfo\": {\"playerName\": \"Mira\"}}, \"jobParams\": {\"endAt\": 1, \"duration\": 900}}]}");
            // The account's two transport jobs, soonest first, with the time left to their runAt; a march's speed-up
            // offers march speed-up items only (no gold finish).
            Steps(s, "tap " + tips + "button", "job_transport|" + tips + "unfoldView|" + tips + "unfoldView/itemTemplate(Clone)[0]",
                "Transport to Vex|" + list + "itemTemplate(Clone)[0]/lblDesc", "text=\"14:|" + list + "itemTemplate(Clone)[1]/lblTime|" + list + "itemTemplate(Clone)[1]/btnSpeedUp",
                "Mira|" + Speed + "lblTitle", "text=\"30\"|" + item + "lblPrice|" + item + "objBuyGroup", ".name used.|GUIMgr(Clone)/toaster");
            Assert.Contains("H_BUY_AND_USE_ITEM", s.ServerOutput);
        }
    }

    [Fact]
    public void GoldFinishClearsTheArenaCooldown()
    {
        string arena = Dialog + "ArenaDialog(Clone)/", gold = Dialog + "GoldFinishDialog(Clone)/";
        // arena_change_cd 600 s from the last fight; arena_change_cd_need_gold 50.
        string server = Job("touch CityView/BuildingsRoot/Slot_111/building_arena_1_1(Clone)",
            "text=\"[c4b596]dialog.arena.challenge_cd[fff8ca] 09:|" + arena + "labelChallengeCD|" + arena + "buttonRemoveCD",
            "text=\"50\"|" + gold + "labelGold|" + gold + "buttonBuy", "buttonRemoveCD (inactive)|" + arena + "buttonRemoveCD");
        Assert.Contains("H_RESET_ARENA_FIGHT_TIME", server);
    }

    [Fact]
    public void OuterCityIsEnteredAndReset()
    {
        string menu = Chrome + "CityInfoMenu(Clone)/subViewContent/BaseBuildingInfoView(Clone)/BasicBuildingInfoView(Clone)/menuGo";
        string reset = Dialog + "OuterResetDialog(Clone)/", confirm = Second + "DoubleConfirmDialogTemp(Clone)/";
        string server = Job("touch CityView/BuildingsRoot/Slot_105/building_economy_secondarycity_2_1_1(Clone)",
            "button.citymap|" + Chrome + "MapMenu(Clone)/btnSwitchSceneCity|wait 3",
            "CityBuildingMediator]|OuterCityView/BuildingsRoot/Slot_1|touch OuterCityView/BuildingsRoot/Slot_1/building_secondary_economycenter_1_1(Clone)",
            "button.rebuild_secondary_city|" + menu + "|" + menu + "/button.rebuild_secondary_city",
            "text=\"building.military_secondary_city.name\"|" + reset + "lbCity2Nmae|" + reset + "btnUse",
            "popup.rebuild_secondary_city.step_2|" + confirm + "lblDesc|" + confirm + "btnConfirm");
        Assert.Contains("H_BUY_AND_USE_ITEM", server);
    }

    // A city broken while the offline reward is up shows its rebuild dialog once the reward is claimed; the rebuild
    // goes out and the map opens.
    [Fact]
    public void BrokenCityIsRebuiltAfterTheOfflineReward()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            s.WaitFor("claim", 20, "GUIMgr(Clone)/uiContainer/OfflineRewardLayout/btnClaim");
            s.Server("push CITY {\"id\": \"c1\", \"playerId\": \"100001\", \"name\": \"Tester\", \"x\": 245, \"y\": 462, \"cityStatus\": \"CITYSTATUS_BROKEN\"}");
            s.Type("wait 2");
            s.Type("tap GUIMgr(Clone)/uiContainer/OfflineRewardLayout/btnClaim");
            s.WaitFor("rebuild_label", 20, Dialog + "ReBuildCityDialog(Clone)");
            s.Type("wait 1");
            s.Type("tap " + Dialog + "ReBuildCityDialog(Clone)/btnReBuild");

            s.WaitFor("MapView [MapView", 30);
            Assert.Contains("GameServer: H_REBUILD_CITY", s.ServerOutput);
        }
    }

    // The server pushes a continuous recharge whose first-day chest is complete; the chest opens the common collect
    // dialog and its claim goes out.
    [Fact]
    public void ContinuousRechargeChestIsCollected()
    {
        string act = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_Empty(Clone)/Content/ActivityDialog(Clone)/";
        string chest = act + "transSubViewRoot/ActivityContinuousChargeView(Clone)/SpecialRewardItem", collect = Second + "CommonRewardCollectDialog(Clone)/";
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Server("push CONTINUOUS_RECHARGE_QUEST {\"additionNeedDay\": 3, \"continueDay\": 3, \"startAt\": 1700000000, \"closeAt\": 1900000000, \"date\": 1, " +
                "\"quests\": [{\"day\": 0, \"status\": \"CONTINUOUS_RECHARGE_STATUS_COMPLTED\", \"rewards\": [{\"type\": 1, \"name\": \"speedup_1h\", \"num\": 2}]}, " +
                "{\"day\": 1, \"needGold\": 100, \"rewards\": [{\"type\": 1, \"name\": \"speedup_5m\", \"num\": 3}]}]}");
            s.Type("wait 2\ntap " + Chrome + "EventEntranceMenu(Clone)/btnIcon");
            string list = s.WaitFor("button.consecutive_recharge", 30, act + "listActivityMenuList");
            int row = list.Substring(0, list.IndexOf("button.consecutive_recharge")).Split("ActivityListItem(Clone)").Length - 2;
            s.Type("wait 1\ntap " + act + "listActivityMenuList/ActivityListItem(Clone)[" + row + "]");
            s.WaitFor("BoxIcon", 30, chest);
            s.Type("wait 1\ntap " + chest);
            s.WaitFor("icon_speedup_1h", 30, collect + "itemGrid");
            s.Type("wait 1\ntap " + collect + "btnCollect");
            // The stand-in answers with the activity as at login (its first day unfinished): the chest shows closed.
            s.WaitFor("spriteName=\"icon_chest_L\"", 30, chest);
            Assert.Contains("H_POST_CLAIM_CONTINUOUS_RECHARGE_QUEST", s.ServerOutput);
        }
    }

    // A building's Details list the levels 1 to 25 of its table (the lumber camp's wood limit rising to 500 at 25);
    // Escape closes them, back to the building's info.
    [Fact]
    public void LumberCampDetailsListItsLevelsAndClose()
    {
        string info = Chrome + "CityInfoMenu(Clone)/subViewContent/BaseBuildingInfoView(Clone)/BasicBuildingInfoView(Clone)/menuGo/";
        using (var s = new GameSession())
        {
            s.LogIn();
            Steps(s, "touch CityView/BuildingsRoot/Slot_20/building_loggingcamp_1_1(Clone)", "button.info|" + info + "|" + info + "button.info",
                "Details|" + Dialog + "BuildingDetailDialog(Clone)|" + Dialog + "BuildingDetailDialog(Clone)/btnMoreInfo",
                "text=\"[000000]500\"|" + Second + "BuildingLevelInfoDialog(Clone)/listView");
            s.Type("wait 1\nkey Escape");
            s.WaitFor("no object", 30, Second + "BuildingLevelInfoDialog(Clone)");
            s.WaitFor("Lumber Camp", 30, Dialog + "BuildingDetailDialog(Clone)/lblTitle");
        }
    }

    // A build quest's guide leads to a block for its building (the farm quest: an empty farm block's build) and ends
    // (QuestGuideDone), so the quest menu guides again.
    [Fact]
    public void BuildQuestGuideLeadsToABlockAndEnds()
    {
        string mask = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)";
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Server("push QUESTS {\"completedQuests\": [], \"onGoingQuests\": [{\"questId\": 1, \"completedCount\": 0}]}");
            Steps(s, "wait 1", "[f0c067]/1[-]|" + Chrome + "QuestMenu(Clone)|" + Chrome + "QuestMenu(Clone)/btnGuide",
                "Farm[-]   [000000]Level 0|" + Dialog + "BuildingDetailDialog(Clone)/lblTitle|" + mask + "/mask", "no object|" + mask + "|" + Chrome + "QuestMenu(Clone)/btnGuide",
                "Farm[-]   [000000]Level 0|" + Dialog + "BuildingDetailDialog(Clone)/lblTitle");
        }
    }

    // The proxies the screens read, without the socket: the tables loaded, App's proxies made afresh (put back after
    // each test), the account's farm (level 2) and research levels given.
    const System.Reflection.BindingFlags Hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
    static readonly System.Reflection.FieldInfo ProxyMgrField = typeof(App).GetField("_proxyMgr", Hidden), GdsMgrField = typeof(App).GetField("_gdsMgr", Hidden);
    readonly object savedProxyMgr = ProxyMgrField.GetValue(null), savedGdsMgr = GdsMgrField.GetValue(null);
    readonly System.Collections.Generic.List<Proxy> inited = new System.Collections.Generic.List<Proxy>();

    public void Dispose()
    {
        inited.ForEach(p => p.Destroy());
        ProxyMgrField.SetValue(null, savedProxyMgr);
        GdsMgrField.SetValue(null, savedGdsMgr);
    }

    ProxyMgr Proxies(int constructionSpeed, int foodProduction)
    {
        if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
            System.Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "city-rule-tests-" + System.Guid.NewGuid().ToString("N")));
        var gds = new GDSKit.GDSMgr();
        foreach (var routine in new[] { gds.StartInit(), gds.InitGDSData(), gds.FinishInit() }) while (routine.MoveNext()) { }
        if (App.EventMgr == null) App.EventMgr = new EventKit.EventMgr();
        var pm = new UnityEngine.GameObject("ProxyMgr").AddComponent<ProxyMgr>();
        pm.CreateProxys();
        ProxyMgrField.SetValue(null, pm);
        GdsMgrField.SetValue(null, gds);
        typeof(PlayerProxy).GetField("_player", Hidden).SetValue(pm.PlayerProxy, new proto_structs.RpPlayer());
        foreach (Proxy p in new Proxy[] { pm.VIPProxy, pm.BuffDataProxy }) { p.Init(); inited.Add(p); }
        pm.CityProxy.SeedCity(new proto_structs.RpCity { food = 12000, wood = 9000, silver = 5000 });
        var farm = new proto_structs.Building { id = "b19", slot = 19, name = "farm", level = 2 };
        pm.CityProxy.SeedBuilidingList(new proto_structs.RpBuildingList { buildingList = { farm } });
        var research = new proto_structs.RpResearchList();
        research.researchList.Add(new proto_structs.Research { name = "construction_speed", level = constructionSpeed });
        research.researchList.Add(new proto_structs.Research { name = "food_production", level = foodProduction });
        typeof(ResearchProxy).GetMethod("OnRpResearchList", Hidden).Invoke(pm.ResearchProxy, new object[] { research });
        pm.BuffDataProxy.OnEvent(EventId.ResearchDataReceived, null);
        return pm;
    }

    // Instant finish: a building inside the free 300 s costs nothing, a research pays for the time past it at
    // instant_finish_1hour_gold (20), a training for all its time, a march one gold a started 10 s.
    [Fact]
    public void InstantFinishGoldByItsBranches()
    {
        JobProxy jobs = Proxies(0, 0).JobProxy;
        ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        var left = new[] { (int)JobVO.JobType.Building, 200, 0, (int)JobVO.JobType.Research, 3900, 20, (int)JobVO.JobType.Training, 3600, 20, (int)JobVO.JobType.March, 95, 10 };
        for (int i = 0; i < left.Length; i += 3)
        {
            jobs.Jobs["j" + i] = new JobVO(new proto_structs.RpJobInfo { id = "j" + i, type = (uint)left[i], runAt = now + (ulong)left[i + 1] });
            Assert.Equal(left[i + 2], jobs.GetInstantFinishRuby("j" + i));
        }
    }

    // Instant training of 100 infantry (troop_stats: 30 ms and 20 food each): 3 s at 80 gold an hour, 1, and the
    // 2000 food as hours of production (the farm's 20 an hour raised to the floor of 18000), 9.
    [Fact]
    public void InstantTrainingPaysTimeAndFoodAtTheProductionFloor()
    {
        Assert.Equal(1 + 9, Proxies(0, 0).TroopProxy.GetInstantTrainRuby(GDSKit.troop_stats.GetInstance("infantry", 1), 100));
    }

    // A level of construction_speed (buff_table build 0.1) cuts a building's time; food_production (0.1) raises
    // the farm's 20 an hour.
    [Fact]
    public void ResearchCutsBuildTimeAndRaisesProduction()
    {
        CityProxy city = Proxies(0, 0).CityProxy;
        int needTime = GDSKit.city_building.GetInstance("farm", 3).need_time;
        Assert.Equal(needTime / 1000, city.GetNeedTime(needTime));
        Assert.Equal(20f, App.ProxyMgr.CityProxy.GetProductRateOfType(CityProxy.ResType.FOOD) * 3600, 2);
        Assert.Equal((int)System.Math.Ceiling(needTime / 1.1 / 1000), Proxies(1, 1).CityProxy.GetNeedTime(needTime));
        Assert.Equal(22f, App.ProxyMgr.CityProxy.GetProductRateOfType(CityProxy.ResType.FOOD) * 3600, 2);
    }

    // A research opens in its tree once the researches it needs (food_production: construction_speed 1) are done.
    [Fact]
    public void ResearchOpensAfterItsPrerequisite()
    {
        System.Func<ResearchProxy, bool> open = r => System.Array.Find(r.TreeHelper.GenerateTree("economy")[1], vo => vo != null && vo.name == "food_production").isGraphicUnlocked;
        Assert.False(open(Proxies(0, 0).ResearchProxy));
        Assert.True(open(Proxies(1, 0).ResearchProxy));
    }

    // A general let go while the squad turned uneditable (the drag locked) leaves its head; once editable again, the
    // next general dragged shows its own head.
    [Fact]
    public void NextGeneralDraggedAfterALockedDropShowsItsOwnHead()
    {
        if (App.GUIMgr == null) App.GUIMgr = new UnityEngine.GameObject("GUIMgr").AddComponent<GUIMgr>();
        if (App.GUIMgr.cursorRoot == null) App.GUIMgr.cursorRoot = new UnityEngine.GameObject("cursorRoot");
        var drags = new DragDropController { getCustomCursorHandler = d => new UnityEngine.GameObject(((HeldGeneral)d).name + "Head") };
        HeldGeneral first = new UnityEngine.GameObject("Brienne").AddComponent<HeldGeneral>(), second = new UnityEngine.GameObject("Sagard").AddComponent<HeldGeneral>();
        drags.AddDraggable(first);
        drags.AddDraggable(second);
        first.OnDrag(UnityEngine.Vector2.one);
        drags.Lock();
        first.OnPress(false);
        drags.Unlock();
        second.OnDrag(UnityEngine.Vector2.one);
        Assert.Equal("SagardHead", App.GUIMgr.cursorRoot.transform.GetChild(0).name);
    }

    class HeldGeneral : Draggable
    {
    }
}
