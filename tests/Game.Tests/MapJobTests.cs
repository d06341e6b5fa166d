using UnityEngine;
using Xunit;

[Collection("GameServer")]
public class MapJobTests
{
    const string Chrome = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/";
    const string Dialog = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/";

    // The monster next to the city, its squad dialog open showing the given text.
    static GameSession MonsterSquadDialog(string shown)
    {
        GameSession s = OnMap(247, 457);
        s.WaitFor("button.attack", 20, Chrome + "CityInfoMenu(Clone)");
        s.Type("tap " + Chrome + "CityInfoMenu(Clone)/subViewContent/MapPVESpaceInfoView(Clone)/menuGo/button.attack");
        s.WaitFor(shown, 20, Dialog + "PVESquadInfoDialog(Clone)");
        return s;
    }

    // From the city to the map, then the tile in the middle after locating it by its coordinates.
    internal static GameSession OnMap(int x, int y)
    {
        var s = new GameSession();
        s.LogIn();
        s.Type("tap " + Chrome + "MapMenu(Clone)/btnSwitchSceneMap");
        s.WaitFor("MapTileResourceShell", 60, "MapView/Lod0");
        Locate(s, x, y);
        return s;
    }

    static void Locate(GameSession s, int x, int y)
    {
        s.Type("tap " + Chrome + "MapCoordMenu(Clone)/btnSearch");
        s.WaitFor("inpX", 20, Dialog + "MapLocateDialog(Clone)");
        s.Type("type " + Dialog + "MapLocateDialog(Clone)/inpX " + x);
        s.Type("type " + Dialog + "MapLocateDialog(Clone)/inpY " + y);
        s.Type("wait 1");
        s.Type("tap " + Dialog + "MapLocateDialog(Clone)/btnConfirm");
        s.WaitFor("X:" + x + " Y:" + y, 20, Chrome + "MapCoordMenu(Clone)");
        s.Type("wait 1");
        s.Type("touch 640 360");
    }

    // World map: the blocks around the city arrive, a located tile shows its info, the bookmarks list (the enemy filter
    // lists the enemy alone; an edit files it under favourites with a new note), a tile located from the overview brings
    // the near view's sub-maps around it, back to the city.
    [Fact]
    public void MapShowsTilesBookmarksAndGoesBack()
    {
        using (GameSession s = OnMap(243, 458))
        {
            s.WaitFor("lblResourceName [UILabel text=\"resource_tile.food.name\"", 20, Chrome + "CityInfoMenu(Clone)");
            s.Type("touch 640 360");
            s.Type("wait 1");
            s.Type("tap " + Chrome + "MapCoordMenu(Clone)/btnBookmark");
            string bookmarks = Dialog + "BookmarkListDialog(Clone)/";
            string list = s.WaitFor("lblNotes [UILabel text=\"Food field\"]", 20, bookmarks);
            Assert.Contains("lblNotes [UILabel text=\"Harrow's city\"]", list);
            Assert.Contains("GameServer: H_GET_MAP", s.ServerOutput);
            s.Type("wait 1");
            s.Type("tap " + bookmarks + "catetoryEnemy/tglButton");
            s.WaitFor("tglButton [UIToggle value=true]", 20, bookmarks + "catetoryEnemy");
            Assert.DoesNotContain("Food field", s.Show(bookmarks + "bookMarkList"));
            s.Type("wait 1");
            s.Type("tap " + bookmarks + "bookMarkList/bookmarkTipItemTemp(Clone)/btnEdit");
            string edit = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)[1]/DialogTemplate_FadeInAndOut(Clone)/Content/BookmarkEditView(Clone)/";
            s.WaitFor("tglEnemy [UIToggle value=true]", 20, edit);
            s.Type("wait 1");
            s.Type("tap " + edit + "tglFavor");
            s.Type("type " + edit + "inputDesc Watch him");
            s.Type("wait 1");
            s.Type("tap " + edit + "btnConfirm");
            s.WaitFor("neutral(2)", 20, bookmarks);
            s.Type("wait 1");
            s.Type("tap " + bookmarks + "catetoryFavor/tglButton");
            s.WaitFor("lblNotes [UILabel text=\"Watch him\"]", 20, bookmarks + "bookMarkList");
            s.Type("wait 1");
            s.Type("tap " + bookmarks + "bookMarkList/bookmarkTipItemTemp(Clone)[1]/btnGoto");
            s.WaitFor("X:250 Y:455", 20, Chrome + "MapCoordMenu(Clone)");
            s.Type("wait 1");
            s.Type("tap " + Chrome + "MapMenu(Clone)/btnTopMap");
            s.Type("wait 1");
            Locate(s, 100, 300);
            s.WaitFor("SubMapView_4_18", 20, "MapView/Lod0");
            s.Type("wait 1");
            s.Type("tap " + Chrome + "MapMenu(Clone)/btnSwitchSceneCity");
            s.WaitFor("btnSwitchSceneMap", 30, Chrome + "MapMenu(Clone)");
        }
    }

    // PvE and marches: a monster tile's squad dialog sends the attack; the march on the map opens its info, and recall
    // offers the recall item.
    [Fact]
    public void MarchOpensItsInfoAndRecall()
    {
        using (GameSession s = MonsterSquadDialog("lblEnergy [UILabel text=\"5\"]"))
        {
            s.Type("tap " + Dialog + "PVESquadInfoDialog(Clone)/btnAttack");
            s.WaitFor("MapTroopLoserMarchLine", 20, "MapView");
            Assert.Contains("GameServer: H_POST_ATTACK_MARCH", s.ServerOutput);
            s.Type("touch MapView/MapTroopLoserMarchLine/troop");
            s.WaitFor("destination [UILabel text=\"pvetile.pvetile1.name\"", 20, Dialog + "MarchInfoDialog(Clone)");
            s.Type("tap " + Dialog + "MarchInfoDialog(Clone)/buttons/btnRecall");
            s.WaitFor("lblOwn [UILabel text=\"[000000]Own: [000000]3\"", 20, "GUIMgr(Clone)/uiContainer");
        }
    }

    // PvE sweep: a cleared level and a sweep ticket sweep the monster at once (H_PUT_SWEEP_MONSTER), to its result.
    [Fact]
    public void MonsterIsSweptToTheResult()
    {
        using (GameSession s = MonsterSquadDialog("lblSweepOwnReelCount [UILabel text=\"2\"]"))
        {
            s.Type("tap " + Dialog + "PVESquadInfoDialog(Clone)/btnSweep");
            string result = s.WaitFor("resultTitleWin [UILabel text=\"common.win\"", 30, "GUIMgr(Clone)/uiContainer");
            Assert.Contains("foodCount [UILabel text=\"+100\"]", result);
            Assert.Contains("GameServer: H_PUT_SWEEP_MONSTER", s.ServerOutput);
        }
    }

    // Campaign levels: the combat center opens the levels; the current one's squad dialog challenges it, its battle
    // plays to the result, and closing it goes back to the city's levels with the next one current.
    [Fact]
    public void CampaignLevelIsChallengedToTheResult()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("touch CityView/BuildingsRoot/Slot_113/building_combatcenter_1_1(Clone)");
            s.WaitFor("lblBtn [UILabel text=\"challenge\"]", 20, "GUIMgr(Clone)/uiContainer/GameLevelLayout/list/item2");
            s.Type("tap GUIMgr(Clone)/uiContainer/GameLevelLayout/list/item2/btn");
            s.WaitFor("gamelevelRewardName", 20, Dialog + "PVESquadInfoDialog(Clone)");
            s.Type("wait 1");
            s.Type("tap " + Dialog + "PVESquadInfoDialog(Clone)/btnAttack");
            s.WaitFor("resultTitleWin [UILabel text=\"common.win\"", 60, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
            Assert.Contains("GameServer: H_POST_CHALLENGE_NEXT_MISSION", s.ServerOutput);
            s.Type("wait 2");
            s.Type("tap GUIMgr(Clone)/uiContainer/DialogMask(Clone)/mask");
            s.WaitFor("lblInfo [UILabel text=\"current level 3\"]", 30, "GUIMgr(Clone)/uiContainer/GameLevelLayout");
        }
    }

    // Treasures: a treasure item from the bag is used (H_USE_ITEM) and its dialog goes to the treasure on the map; the
    // trigger tips then list both treasures, and a row goes to its tile.
    [Fact]
    public void TreasureItemIsUsedAndTheTreasuresListed()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string shop = Chrome + "EventMenuClick(Clone)/subViewContent/ItemShopView(Clone)/", tips = Chrome + "TriggerTipsMenu(Clone)/";
            s.Server("push PLAYER_ITEM_LIST {\"itemList\": [{\"name\": \"treasure_map_1\", \"quantity\": 1}]}");
            s.Type("tap " + Chrome + "TopLeftMenu/gridItem/ShopMenu(Clone)");
            s.WaitFor("togType0", 30, shop);
            s.Type("wait 1");
            s.Type("tap " + shop + "togType0");
            s.Type("wait 1");
            s.Type("tap " + shop + "listGroup/itemFilterView/filterList/filterItemTmp(Clone)[3]");
            s.WaitFor("item.treasure_map_1.name", 30, shop + "listGroup/itemListView");
            s.Type("wait 1");
            s.Type("tap " + shop + "listGroup/itemListView/listView/itemListItemTmp(Clone)[0]/inventoryGroup/btnUse");
            s.WaitFor("lbCoord [UILabel text=\"(250,460)\"]", 30, Dialog + "TreasureItemDilog(Clone)");
            s.Type("tap " + Dialog + "TreasureItemDilog(Clone)/buttonGo");
            s.WaitFor("X:250 Y:460", 60, Chrome + "MapCoordMenu(Clone)");
            s.Type("wait 1");
            s.Type("tap " + tips + "button");
            s.WaitFor("icon_button_treasure", 30, tips + "unfoldView/itemTemplate(Clone)[2]");
            s.Type("wait 1");
            s.Type("tap " + tips + "unfoldView/itemTemplate(Clone)[2]");
            string list = s.WaitFor("lbCoord [UILabel text=\"(240,450)\"]", 30, Dialog + "TreasureListDialog(Clone)/treasureList");
            Assert.Contains("lbCoord [UILabel text=\"(250,460)\"]", list);
            s.Type("wait 1");
            s.Type("tap " + Dialog + "TreasureListDialog(Clone)/treasureList/itemTemplete(Clone)[1]/btnGo");
            s.WaitFor("X:240 Y:450", 30, Chrome + "MapCoordMenu(Clone)");
        }
    }

    // Rallies: in an alliance (a PLAYER push), another alliance's city starts a rally after its wait time
    // (H_CREATE_MASS_MARCH); the trigger tips list the alliance's rallies (H_GET_MASS_MARCH_LIST), and an ally's
    // rally's member row shows its squads, and the rally goes to its city, whose info joins it (H_JOIN_MASS_MARCH); the alliance's super resource lists its teams.
    [Fact]
    public void RallyIsStartedListedAndJoined()
    {
        using (GameSession s = OnMap(250, 455))
        {
            string info = Chrome + "CityInfoMenu(Clone)/subViewContent/MapCityInfoView(Clone)/menuGo/", list = Dialog + "MassListDialog(Clone)/";
            s.Server("push PLAYER {\"id\": \"100001\", \"userId\": \"dev-tester\", \"name\": \"Tester\", \"level\": 10, \"realmId\": 1, \"campType\": 1, \"icon\": \"Defalut_01\", \"allianceId\": \"a1\", \"energy\": 50}");
            s.Type("wait 1");
            s.Type("touch 640 360");
            s.Type("wait 1");
            s.Type("touch 640 360");
            s.WaitFor("button.mass", 20, info);
            s.Type("tap " + info + "button.mass");
            s.WaitFor("popup.rob_protection.case1", 20, Dialog + "DoubleConfirmDialogTemp(Clone)");
            s.Type("wait 1");
            s.Type("tap " + Dialog + "DoubleConfirmDialogTemp(Clone)/btnConfirm");
            s.WaitFor("lblTime [UILabel text=\"01:00:00\"]", 20, Dialog + "MassTimeSelectDialog(Clone)/time3");
            s.Type("wait 1");
            s.Type("tap " + Dialog + "MassTimeSelectDialog(Clone)/btnMass");
            s.Type("wait 2");
            s.Type("tap " + Chrome + "TriggerTipsMenu(Clone)/button");
            s.WaitFor("job_mass", 20, Chrome + "TriggerTipsMenu(Clone)/unfoldView/itemTemplate(Clone)[2]");
            Assert.Contains("GameServer: H_CREATE_MASS_MARCH", s.ServerOutput);
            s.Type("wait 1");
            s.Type("tap " + Chrome + "TriggerTipsMenu(Clone)/unfoldView/itemTemplate(Clone)[2]");
            s.WaitFor("labelName [UILabel text=\"Rook\"]", 20, list + "massItemListView/massItemTemplate(Clone)[1]");
            s.Type("wait 1");
            s.Type("tap " + list + "massItemListView/massItemTemplate(Clone)[1]");
            s.WaitFor("label [UILabel text=\"button.joinmass\"]", 20, list + "buttonMass");
            s.Type("wait 1");
            s.Type("tap " + list + "infoItemListView/infoItemTemplate(Clone)/buttonDetail");
            string squads = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)[1]/DialogTemplate_FadeInAndOut(Clone)/Content/MassSquadInfoDialog(Clone)/";
            s.WaitFor("labelUnitQuantity [UILabel text=\"60\"]", 20, squads + "troopAnchor");
            s.Type("wait 1");
            s.Type("tap " + squads + "buttonOK");
            s.WaitFor("no object", 20, squads);
            s.Type("wait 1");
            s.Type("tap " + list + "buttonMass");
            s.WaitFor("lblPlayerName [UILabel text=\"Rook\"", 30, Chrome + "CityInfoMenu(Clone)");
            s.Type("wait 1");
            s.Type("tap " + info + "button.JoinMass");
            s.Type("wait 2");
            s.Show(Chrome + "MapCoordMenu(Clone)");
            Assert.Contains("GameServer: H_JOIN_MASS_MARCH", s.ServerOutput);
            Locate(s, 246, 449);
            s.WaitFor("button.spec_garrison", 20, Chrome + "CityInfoMenu(Clone)");
            s.Type("tap " + Chrome + "CityInfoMenu(Clone)/subViewContent/MapSuperResourceView(Clone)/menuGo/button.spec_garrison");
            string teams = s.WaitFor("lblPlayerName [UILabel text=\"Osric\"]", 20, Dialog + "SuperResourceTeamInfoDialog(Clone)");
            Assert.Contains("lbTitle [UILabel text=\"[000000]2[-][000000]/10[-]\"]", teams);
        }
    }

    // Gathering: a resource tile's gather sends the march (H_POST_MINING_MARCH), whose troop on the map opens its info.
    [Fact]
    public void GatheringMarchOpensItsInfo()
    {
        using (GameSession s = OnMap(243, 458))
        {
            s.WaitFor("button.gather", 20, Chrome + "CityInfoMenu(Clone)");
            s.Type("tap " + Chrome + "CityInfoMenu(Clone)/subViewContent/MapResourceInfoView(Clone)/menuGo/button.gather");
            s.WaitFor("MapTroopLoserMarchLine", 20, "MapView");
            s.Type("wait 1");
            s.Type("touch MapView/MapTroopLoserMarchLine/troop");
            s.WaitFor("coord [UILabel text=\"X:243 Y:458\"]", 20, Dialog + "MarchInfoDialog(Clone)");
        }
    }

    // Scouting: a city's scout (H_GET_SPY_INFO) brings its spy report, which opens on the report dialog.
    [Fact]
    public void ScoutOpensTheSpyReport()
    {
        using (GameSession s = OnMap(250, 455))
        {
            s.WaitFor("button.scout", 20, Chrome + "CityInfoMenu(Clone)");
            s.Type("tap " + Chrome + "CityInfoMenu(Clone)/subViewContent/MapCityInfoView(Clone)/menuGo/button.scout");
            string report = s.WaitFor("lblHeaderSubject [UILabel text=\"Scouted X:250 Y:455\"]", 20, Dialog + "ReportDialog(Clone)/SpyReportView(Clone)");
            Assert.Contains("labelValue [UILabel text=\"80/100\"]", report);
        }
    }

    // Attackers: a hostile march the sentry sees coming to the city (TARGET_MARCH_LIST) shows on the chrome's
    // warning icon, whose detail names the attacker, his power and the time left (the sentry's level 1 hides his squad).
    [Fact]
    public void AttackerComingShowsItsDetail()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            long endAt = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 600;
            s.Server("push TARGET_MARCH_LIST {\"marchList\": [{\"id\": \"e2\", \"marchType\": \"ATTACK_MARCH\", \"marchTeamId\": \"et2\", \"from\": {\"x\": 250, \"y\": 455}, \"to\": {\"x\": 245, \"y\": 462}, "
                + "\"marchStatus\": \"MARCH_STATUS_MARCHING\", \"playerInfo\": {\"rpPlayerInfo\": {\"playerId\": \"200002\", \"playerName\": \"Harrow\", \"playerLevel\": 4, \"allianceId\": \"a2\", \"allianceTag\": \"HRW\", \"camp\": 2, \"playerIcon\": \"Defalut_01\"}}, "
                + "\"pvpTargetInfo\": {\"rpPlayerInfo\": {\"playerId\": \"100001\"}}, \"jobParams\": {\"startAt\": 1700000000, \"endAt\": " + endAt + ", \"duration\": 600}}], "
                + "\"detailList\": [{\"id\": \"e2\", \"power\": 2100, \"marchTeam\": {\"marchTeamId\": \"et2\", \"power\": 2100, \"generalList\": [{\"id\": \"hg1\", \"name\": \"Brienne\", \"teamPosition\": 2}]}}]}");
            s.WaitFor("lblCount [UILabel text=\"1\"]", 20, Chrome + "AttackersMenu(Clone)");
            s.Type("tap " + Chrome + "AttackersMenu(Clone)/btnIcon");
            string detail = s.WaitFor("lblPlayerName [UILabel text=\"[HRW]Harrow\"]", 20, Dialog + "AttackersDetailDialog(Clone)/teamAnchor");
            Assert.Contains("lblPower [UILabel text=\"[000000]2,100\"]", detail);
            Assert.Contains("goUnknown", detail);
            Assert.Contains("lblTime [UILabel text=\"09:5", s.Show(Dialog + "AttackersDetailDialog(Clone)/lblTime"));
        }
    }

    // Battle replay: a PvP report's battle replays from the Lua simulation in the city battle scene, to the result.
    [Fact]
    public void ReportBattleReplaysToTheResult()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string box = Chrome + "ConsoleMenu(Clone)/subViewContent/ReportboxView(Clone)/reportList/";
            s.Type("tap " + Chrome + "ConsoleMenu(Clone)/btnReport/sprBackground");
            s.WaitFor("ReportItemTemplate(Clone)", 30, box);
            s.Type("wait 1");
            s.Type("tap " + box + "ReportItemTemplate(Clone)");
            s.WaitFor("btnReplay", 30, Dialog + "ReportDialog(Clone)/BattleReportView(Clone)");
            s.Type("wait 1");
            s.Type("tap " + Dialog + "ReportDialog(Clone)/BattleReportView(Clone)/btnReplay");
            s.WaitFor("defenderHPBar [UIProgressBar value=0]", 60, "GUIMgr(Clone)/uiContainer/BattleUI(Clone)");
            string result = s.WaitFor("resultTitleWin [UILabel text=\"common.win\"", 60, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
            Assert.Contains("foodCount [UILabel text=\"+1200\"]", result);
        }
    }

    // Battle replay: an enemy march fights at the own city; a tap on the battling tile watches the city's
    // defence live (H_GET_BATTLE_INFO), played to the result. Back on the map, the own march fighting the
    // monster next to it is watched the same way, as a PvE battle of its own.
    [Fact]
    public void CityDefenceIsWatchedToTheResult()
    {
        using (GameSession s = OnMap(245, 462))
        {
            s.WaitFor("lblPlayerName [UILabel text=\"Tester\"", 20, Chrome + "CityInfoMenu(Clone)");
            s.Server("push UPDATE_MARCHES_IN_BLOCKS {\"marchList\": [{\"id\": \"e1\", \"marchType\": \"ATTACK_MARCH\", \"marchTeamId\": \"et1\", \"from\": {\"x\": 260, \"y\": 470}, "
                + "\"to\": {\"x\": 245, \"y\": 462}, \"marchStatus\": \"MARCH_STATUS_BATTLE\", \"playerInfo\": {\"rpPlayerInfo\": {\"playerId\": \"300003\", \"playerName\": \"Cao\", \"camp\": 2}}, "
                + "\"jobParams\": {\"startAt\": 1700000000, \"endAt\": 1900000000, \"duration\": 60, \"marchTeamId\": \"et1\", \"x\": 245, \"y\": 462, \"id\": \"ej1\"}}, "
                + "{\"id\": \"m1\", \"marchType\": \"ATTACK_MARCH\", \"marchTeamId\": \"t1\", \"from\": {\"x\": 245, \"y\": 462}, \"to\": {\"x\": 247, \"y\": 457}, \"marchStatus\": \"MARCH_STATUS_BATTLE\", "
                + "\"playerInfo\": {\"rpPlayerInfo\": {\"playerId\": \"100001\", \"playerName\": \"Tester\", \"camp\": 1}}, \"jobParams\": {\"startAt\": 1700000000, \"endAt\": 1900000000, \"duration\": 60, \"marchTeamId\": \"t1\", \"x\": 247, \"y\": 457, \"id\": \"j1\"}}]}");
            s.Type("touch 640 360");
            s.Type("wait 2");
            s.Type("touch 640 360");
            s.WaitFor("defenderHPBar", 30, "GUIMgr(Clone)/uiContainer/BattleUI(Clone)");
            s.WaitFor("resultTitleWin [UILabel text=\"common.win\"", 90, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
            s.Type("wait 2");
            s.Type("tap GUIMgr(Clone)/uiContainer/DialogMask(Clone)/mask");
            s.WaitFor("MapTileResourceShell", 60, "MapView/Lod0");
            int before = s.ServerOutput.Length;
            Locate(s, 247, 457);
            s.WaitFor("resultTitleWin [UILabel text=\"common.win\"", 90, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
            Assert.Contains("H_GET_BATTLE_INFO", s.ServerOutput.Substring(before));
        }
    }

    // Map parts joined to the map view: the transport march out at login, located from the transport list, opens the
    // map on its line; a tapped tile is highlighted until its menu closes. Tiles the map fills: the field Harrow gathers
    // shows its collecting effect, the alliance's super resource its members' collecting, the border fortress its holder's
    // marker (H_GET_FRONTIER_FORTRESS_WARFARE_INFO); the located city, reported destroyed (a pushed MAP_CITY_DESTORYED),
    // shows its collapse. Away from the city the home compass counts the way home, and its tap goes back to the city.
    // Alliance territories: the flag shows its alliance's banner, and one pushed to the neutral middle of the map its
    // camp icon, with no exception on their data.
    [Fact]
    public void MapJoinsMarchLinesHighlightAndTheTilesItFills()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string tips = Chrome + "TriggerTipsMenu(Clone)/", list = Dialog + "TransportListDialog(Clone)/grid/itemTemplate(Clone)[0]";
            s.Type("tap " + tips + "button");
            s.WaitFor("job_transport", 20, tips + "unfoldView/itemTemplate(Clone)[0]");
            s.Type("wait 1");
            s.Type("tap " + tips + "unfoldView/itemTemplate(Clone)[0]");
            s.WaitFor("Transport to Vex", 20, list);
            s.Type("wait 1");
            s.Type("tap " + list + "/btnLocate");
            s.WaitFor("MapTroopResourceFullMarchLine", 60, "MapView");
            Assert.DoesNotContain("X:245 Y:462", s.Show(Chrome + "MapCoordMenu(Clone)"));
            Locate(s, 243, 458);
            s.WaitFor("button.gather", 20, Chrome + "CityInfoMenu(Clone)");
            Assert.Contains("MapHighlight [MapTileHighlightEffect]", s.Show("MapView"));
            s.Type("wait 1");
            s.Type("touch 640 360");
            s.WaitFor("no object", 20, "MapView/MapHighlight");
            s.Type("wait 1");
            Locate(s, 250, 455);
            string block = "MapView/Lod0/SubMapView_15_28";
            // The shells have their tiles' data: Harrow's city its title and tag, the world boss its power; no prefab is missing.
            Assert.Contains("lblAllianceTag [TextMesh text=\"[HRW]\"]", s.WaitFor("lblTitle [TextMesh text=\"Harrow\"]", 20, block));
            s.WaitFor("powerPercentage [TextMesh text=\"80\"]", 20, block + "/MapTileShellPveBoss");
            Assert.DoesNotContain("no prefab", s.Log);
            Assert.Contains("sprSymbol [SpriteRenderer]", s.WaitFor("sprAllianceBanner [MapAllianceBanner]", 20, block + "/AllianceTerritory"));
            Assert.Contains("pfbCollectingFoodEffect(Clone)", s.WaitFor("sprCollectingIcon", 20, block));
            Assert.Contains("pfbCollectingSilverEffect", s.Show(block + "/Alliance_super_silver_tile"));
            s.WaitFor("Spr [SpriteRenderer", 30, "MapView/Lod0/SubMapView_15_29/MapTileStrongholdShell");
            Assert.Contains("GameServer: H_GET_FRONTIER_FORTRESS_WARFARE_INFO", s.ServerOutput);
            Assert.DoesNotContain("EffectMapCityCollapse", s.Show(block));
            s.Server("push MAP_CITY_DESTORYED {\"blockId\": 911, \"x\": 250, \"y\": 455, \"status\": \"MAPCITY_DESTROYED\"}");
            s.WaitFor("EffectMapCityCollapse", 20, block);
            s.Type("touch 640 360");
            s.WaitFor("no object", 20, "MapView/MapHighlight");
            Locate(s, 230, 440);
            s.WaitFor("distance [UILabel text=\"13\"]", 20, Chrome + "HomeCompass(Clone)");
            s.Type("wait 1");
            s.Type("tap " + Chrome + "HomeCompass(Clone)");
            s.WaitFor("X:245 Y:462", 20, Chrome + "MapCoordMenu(Clone)");
            s.Type("wait 1");
            Locate(s, 256, 256);
            s.Server("push MAP {\"blockId\": 528, \"mapAllianceTerritories\": [{\"terr\": {\"id\": \"f2\", \"aid\": \"a2\", \"type\": \"flag\", \"x\": 256, \"y\": 256, "
                + "\"completed\": true, \"endurance\": 500}, \"allianceId\": \"a2\", \"allianceTag\": \"HRW\", \"allianceFlag\": \"0-1-2-3-4-5\", \"campType\": \"CAMP_TYPE_W\"}]}");
            s.WaitFor("CampIcon [SpriteRenderer", 20, "MapView/Lod0/SubMapView_16_16/AllianceTerritory");
            Assert.DoesNotContain("at MapTileTerritoryShell.SetTerrData", s.Log);
        }
    }

    // A tile's block is the one whose sub-map holds it, and MapViewLod0 numbers sub-maps the same way.
    [Theory]
    [InlineData(0, 0, 0u)]
    [InlineData(16, 15, 1u)]
    [InlineData(37, 55, 98u)]
    [InlineData(511, 511, 1023u)]
    public void TileBlockAndSubMapAgree(int x, int y, uint block)
    {
        Assert.Equal(block, MapBlockData.TileCoord2BlockId(x, y));
        Coord sub = MapBlockData.BlockId2SubMapCoord(block);
        Assert.Equal(new Coord(x / 16, y / 16), sub);
    }

    // A point near a hexagon's edge still falls in that tile, in even and odd rows.
    [Theory]
    [InlineData(5, 7)]
    [InlineData(6, 8)]
    public void PointInAHexagonFindsItsTile(int x, int y)
    {
        var layout = new MapLayout(0.5f);
        var c = new Coord(x, y);
        Vector3 centre = layout.HexCenter(c);
        Assert.Equal(c, layout.WorldPos2Coord(centre + new Vector3(0.42f, 0f, 0f)));
        Assert.Equal(c, layout.WorldPos2Coord(centre + new Vector3(0f, 0f, -0.45f)));
        Assert.Equal(new Coord(x + 1, y), layout.WorldPos2Coord(centre + new Vector3(0.45f, 0f, 0f)));
    }

    // The near view (LOD0) over a tile asks for that tile's block and its neighbours only.
    [Fact]
    public void CameraOverATileSeesItsSubMap()
    {
        var layout = new MapLayout(0.5f);
        var camera = new GameObject("cam").AddComponent<Camera>();
        var c = new Coord(245, 460);
        camera.transform.position = layout.HexCenter(c) + new Vector3(0f, 12f, -7f);
        camera.transform.rotation = Quaternion.Euler(60f, 0f, 0f);
        var subs = layout.CalcVisibleSubMaps(camera);
        Assert.Contains(new Coord(15, 28), subs);
        Assert.InRange(subs.Count, 1, 9);
    }
}
