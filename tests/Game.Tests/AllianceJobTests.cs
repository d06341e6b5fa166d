using Xunit;

// The alliance, boss, city war, arena and tournament jobs, run through the Player against the game server's stand-in.
[Collection("GameServer")]
public class AllianceJobTests
{
    const string Chrome = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/";
    const string View = Chrome + "EventMenuClick(Clone)/subViewContent/AllianceView(Clone)/";
    const string Pages = View + "subViewParentObj/";
    const string Guide = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/AllianceGuideView(Clone)/";

    static void OpenAlliance(GameSession s, string guideButton)
    {
        s.LogIn();
        s.Type("tap " + Chrome + "MapMenu(Clone)/btnAlliance");
        s.WaitFor("btnJoin [UIButton; UIEventListener]");
        s.Type("tap " + Guide + guideButton);
    }

    // Joins the first alliance of the guide's recommended list.
    static void JoinAlliance(GameSession s)
    {
        OpenAlliance(s, "btnJoin");
        s.WaitFor("[SHK]Silver Hawks", 30, Pages);
        s.Type("tap " + Pages + "AllianceRecommendView(Clone)/allianceListView/listView/AllianceListItem(Clone)/btnJoin");
    }

    // Creates the alliance Iron Wolves [IWF] (or the one named) from the guide, as its leader.
    static void CreateAlliance(GameSession s, string name = "Iron Wolves", string tag = "IWF")
    {
        OpenAlliance(s, "btnCreate");
        string create = Pages + "AllianceCreateView(Clone)/";
        s.WaitFor("inpName [UIInput", 30, create);
        s.Type("type " + create + "inpName " + name);
        s.Type("type " + create + "inpTag " + tag);
        s.Type("wait 1");
        s.Type("tap " + create + "btnCreate");
    }

    // Without an alliance the guide's join opens the recommended list; joining one makes the player a member: the
    // info page shows the alliance (not one the account created before, which the login after a restart no longer
    // names), and the member list holds both members; the side menu's mask closes it.
    [Fact]
    public void JoinAnAllianceFromTheRecommendedList()
    {
        using (var s = new GameSession())
        {
            CreateAlliance(s, "Night Owls", "NOW");
            s.WaitFor("lblName [UILabel text=\"[NOW]  Night Owls\"]", 30, Pages);
            s.Restart();
            OpenAlliance(s, "btnJoin");
            string list = s.WaitFor("[SHK]Silver Hawks", 30, Pages);
            Assert.Contains("[IWF]Iron Wolves", list);
            s.Type("tap " + Pages + "AllianceRecommendView(Clone)/allianceListView/listView/AllianceListItem(Clone)/btnJoin");
            string menu = s.WaitFor("alliance.func_menu.quite", 30, View);
            Assert.DoesNotContain("alliance.func_menu.management", menu);
            s.WaitFor("lblName [UILabel text=\"[IWF]  Iron Wolves\"]", 30, Pages);
            s.Type("tap " + View + "menuListView/menuItemTemplate(Clone)[5]");
            Assert.Contains("lblName [UILabel text=\"Tester\"]", s.WaitFor("lblName [UILabel text=\"Rook\"]", 30, Pages));
            Assert.Contains("GameServer: H_APPLY_ALLIANCE", s.ServerOutput);
            s.Type("wait 1");
            s.Type("tap " + Chrome + "EventMenuClick(Clone)/mask");
            s.WaitFor("subViewContent [GUIAnchor]\n  widget", 30, Chrome + "EventMenuClick(Clone)");
        }
    }

    // In an alliance the chrome's alliance help button shows how many members' jobs wait for help, and a tap sends the
    // help: the toaster says so and the button goes. Without an alliance (the login after a restart names none) the
    // button stays hidden.
    [Fact]
    public void AllianceHelpFromTheChrome()
    {
        using (var s = new GameSession())
        {
            string help = Chrome + "AllianceHelpMenu(Clone)";
            JoinAlliance(s);
            Assert.Contains("lblHelp [UILabel text=\"common.help\"]", s.WaitFor("lblCount [UILabel text=\"3\"]", 30, help));
            s.Type("tap " + Chrome + "EventMenuClick(Clone)/mask");
            s.Type("wait 1");
            s.Type("tap " + help + "/btnAllianceHelp");
            s.WaitFor("toaster.alliance_help_self", 10, "GUIMgr(Clone)/toaster");
            s.WaitFor("subViewContent [GUIAnchor]\n    widget [UIWidget]\n  widget", 10, help);
            Assert.Contains("GameServer: H_PUT_DO_ALLIANCE_HELP", s.ServerOutput);
            s.Restart();
            Assert.DoesNotContain("btnAllianceHelp", s.LogIn());
        }
    }

    // The create page refuses an empty name with its tip; a name and tag create the alliance, whose info shows them and
    // whose leader gets the management page that a member does not; the donation ranks' total tab lists the all-time
    // donations.
    [Fact]
    public void CreatingAnAllianceMakesTheLeader()
    {
        using (var s = new GameSession())
        {
            OpenAlliance(s, "btnCreate");
            string create = Pages + "AllianceCreateView(Clone)/";
            s.WaitFor("inpName [UIInput", 30, create);
            s.Type("tap " + create + "btnCreate");
            s.WaitFor("alliance.error.alliance_name_length_too_short", 10, create);
            s.Type("type " + create + "inpName Stone Bears");
            s.Type("type " + create + "inpTag STB");
            s.Type("wait 1");
            s.Type("tap " + create + "btnCreate");
            Assert.DoesNotContain("func_menu.quite", s.WaitFor("alliance.func_menu.management", 30, View));
            s.WaitFor("lblName [UILabel text=\"[STB]  Stone Bears\"]", 30, Pages);
            Assert.Contains("GameServer: H_CREATE_ALLIANCE", s.ServerOutput);
            // Donating two bundles of food is estimated at two points (one a bundle, under the daily limit).
            s.Type("tap " + View + "menuListView/menuItemTemplate(Clone)[1]");
            string donate = Pages + "AllianceContributionView(Clone)/";
            s.WaitFor("lblTotalDonate [UILabel text=\"120\"]", 30, donate);
            s.Type("type " + donate + "ipt1 2");
            s.WaitFor("lblCurDonate [UILabel text=\"+2\"]", 10, donate);
            s.Type("wait 1");
            s.Type("tap " + donate + "btnDonate");
            s.WaitFor("ipt1 [UIInput value=\"0\"]", 10, donate);
            Assert.Contains("GameServer: H_POST_ALLIANCE_DONATE", s.ServerOutput);
            // With 200 gained today, 12 food and 9 wood bundles (+210) stay under the cap of 1000: neither is cut.
            s.Type("type " + donate + "ipt1 12");
            s.Type("type " + donate + "ipt2 9");
            s.WaitFor("ipt2 [UIInput value=\"9\"]", 10, donate);
            Assert.Contains("ipt1 [UIInput value=\"12\"]", s.Show(donate));
            s.Type("wait 1");
            s.Type("tap " + donate + "tglTotalRank");
            s.WaitFor("lblScore [UILabel text=\"5400\"]", 30, donate + "lsvRankList");
        }
    }

    // The event center's tournament icon opens the tournament channel: the player tournaments (one running, one not
    // started) with the running one's summary; its reward list button lists the total ranking's rank ranges with their
    // rewards, and the dialog's close returns to the board; its rank button lists the player ranks.
    [Fact]
    public void TournamentFromTheEventCenter()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string hud = "GUIMgr(Clone)/uiContainer/HUD(Clone)/HUDRoot/EventCenterHUD";
            string view = Chrome + "EventMenuClick(Clone)/subViewContent/TournamentView(Clone)";
            // The icon shows the event of the server time % (10 s an event). With up to three events (the wheel, the
            // tournament, the elite boss) the tournament comes within three turns. A fortress status push makes it look
            // at the tournaments again once the server clock is known. Tap while it shows the tournament, again if it
            // turned meanwhile.
            for (int i = 0; i < 3 && !s.Show(view).Contains("TournamentViewMediator"); i++)
            {
                s.Server("push FFORTRESS_SIMPLE_STATUS {\"simpleInfo\": []}");
                s.WaitFor("eventCenter_tournament", 60, hud);
                s.Type("tap " + hud);
                s.Type("wait 2");
            }
            string shown = s.WaitFor("lblTitle [UILabel text=\"tournament.kill_troop.name\"]", 30, view);
            Assert.Contains("lblTitle [UILabel text=\"tournament.gather.name\"]", shown);
            s.Type("tap " + view + "/sloganGrid/sloganTemplate(Clone)[1]/btnSelf");
            s.Type("wait 2");
            string dialogs = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)";
            s.Type("tap " + view + "/rewardBoard/btnAllRewardList");
            shown = s.WaitFor("Rank [ffd340]4-10[-]", 30, dialogs);
            Assert.Contains("Rank [ffd340]1[-]", shown.Split("2-3")[0]);
            Assert.Contains("spriteName=\"icon_speedup_1h\"", shown.Split("2-3")[0]);
            Assert.Contains("count [UILabel text=\"5K\"]", shown.Split("4-10")[1]);
            s.Type("wait 1");
            s.Type("tap " + dialogs + "/mask");
            s.WaitFor("no object", 10, dialogs);
            s.Type("wait 1");
            s.Type("tap " + view + "/rewardBoard/btnRank");
            shown = s.WaitFor("text=\"Runner\"", 30, dialogs);
            Assert.Contains("text=\"Champion\"", shown);
            Assert.Contains("GameServer: H_GET_TOURNAMENT_SUMMARY", s.ServerOutput);
        }
    }

    // The shop menu's arena tab lists the arena wares with the arena score; a ware bought once at most is bought at once.
    [Fact]
    public void ArenaShopFromTheShopMenu()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("tap " + Chrome + "TopLeftMenu/gridItem/ShopMenu(Clone)");
            string shop = Chrome + "EventMenuClick(Clone)/subViewContent/ItemShopView(Clone)/";
            s.WaitFor("togType4", 30, shop);
            s.Type("tap " + shop + "togType4");
            string arena = shop + "arenaViewContainer/ArenaShopView(Clone)";
            string shown = s.WaitFor("nameLb [UILabel text=\"Rebuild secondary city\"]", 30, arena);
            Assert.Contains("lblScore [UILabel text=\"1000\"]", shown);
            Assert.Contains("nameLb [UILabel text=\"Advancedmovecity\"]", shown);
            s.Type("wait 1");
            s.Type("tap " + arena + "/gridView/Content/ArenaShopItem(Clone)/btnBuy");
            for (int i = 0; i < 10 && !s.ServerOutput.Contains("H_PUT_BUY_ARENA_WARE"); i++) s.Show();
            Assert.Contains("GameServer: H_PUT_BUY_ARENA_WARE", s.ServerOutput);
        }
    }

    // The camp war menu opens the camp war dialog; the fortresses the server pushes are listed with their holders (the north's
    // held, a neutral one unoccupied); the score tab shows the score view in the battle view's place.
    [Fact]
    public void CampWarListsThePushedFortresses()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("tap " + Chrome + "TopLeftMenu/gridItem/CampWarMenu(Clone)");
            string dialog = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)";
            s.WaitFor("CampWarDialogMediator", 30, dialog);
            s.Server("push FFORTRESS_WARFARE_INFO {\"frontierFortress\": [{\"takenBy\": \"CAMP_TYPE_W\", \"ffPos\": {\"x\": 300, \"y\": 310}, " +
                "\"roundBegin\": true}, {\"takenBy\": \"CAMP_TYPE_N\", \"ffPos\": {\"x\": 500, \"y\": 520}}, " +
                "{\"takenBy\": \"CAMP_TYPE_NEUTRAL\", \"ffPos\": {\"x\": 700, \"y\": 720}}]}");
            string shown = s.WaitFor("lbTip [UILabel text=\"X:700 Y:720\"]", 30, dialog);
            Assert.Contains("lbTip [UILabel text=\"X:300 Y:310\"]", shown);
            Assert.DoesNotContain("unoccupied", shown.Split("X:500 Y:520")[1].Split("itemTemplate")[0]);
            Assert.Contains("border_fortress.tile.unoccupied", shown.Split("X:700 Y:720")[1].Split("itemTemplate")[0]);
            s.Type("wait 1");
            s.Type("tap " + dialog + "/DialogTemplate_FadeInAndOut(Clone)/Content/CampWarDialog(Clone)/tglScore");
            Assert.DoesNotContain("battleView", s.WaitFor("lblScoreTitle", 30, dialog));
        }
    }

    // The boss page of a level 1 alliance: a boss needing alliance level 1 can be summoned, one needing level 3 only
    // looked at; the history tab lists the past summons, a summon's rank opens the rank dialog, whose reward tab shows;
    // the summon button opens the summon dialog, titled with the boss, whose alliance-fund summon is sent.
    [Fact]
    public void BossesUnlockByAllianceLevel()
    {
        using (var s = new GameSession())
        {
            CreateAlliance(s);
            s.WaitFor("alliance.func_menu.boss", 30, View);
            s.Type("tap " + View + "menuListView/menuItemTemplate(Clone)[3]");
            string list = Pages + "AllianceBossView(Clone)/listview";
            string shown = s.WaitFor("Boss.boss_bear.name", 30, list);
            Assert.Matches("boss_wolf.name[^\\n]*\\n[^\\n]*\\n[^\\n]*btnName \\[UILabel text=\"button.alliance_boss_summon\"", shown);
            Assert.Matches("boss_bear.name[^\\n]*\\n[^\\n]*\\n[^\\n]*btnName \\[UILabel text=\"button.alliance_boss_check\"", shown);
            s.Type("wait 1");
            s.Type("tap " + Pages + "AllianceBossView(Clone)/tglHistory");
            s.WaitFor("dialog.alliance_boss_victory", 30, list);
            // The summon tab's rows went back to the pool, hidden: the history's row is the one that takes the tap.
            for (int i = 0; i < 2; i++) s.Type("wait 1\ntap " + list + "/AllianceBossListItem(Clone)[" + i + "]/rankBtn");
            string rank = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/AllianceBossRankDialog(Clone)/";
            s.WaitFor("lbTitle [UILabel text=\"button.boss_rank\"]", 30, rank);
            s.Type("wait 1");
            s.Type("tap " + rank + "tglRankAward");
            s.WaitFor("lbTitle [UILabel text=\"button.boss_rank_reward\"]", 30, rank);
            s.Type("wait 1");
            s.Type("tap " + Pages + "AllianceBossView(Clone)/tglSummon");
            s.WaitFor("button.alliance_boss_summon", 30, list);
            s.Type("wait 1");
            s.Type("tap " + list + "/AllianceBossListItem(Clone)/btnCall");
            string call = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)[1]/DialogTemplate_FadeInAndOut(Clone)/Content/AllianceCallDialog(Clone)";
            s.WaitFor("lbTitle [UILabel text=\"Boss.boss_wolf.name\"]", 30, call);
            s.Type("wait 1");
            s.Type("tap " + call + "/btnAllianceCall");
            s.WaitFor("no object", 30, call);
            Assert.Contains("GameServer: H_POST_BOSS_SUMMON_OPEN", s.ServerOutput);
        }
    }

    // The leader's info page: the banner picker's random banner is saved (the banner picker closes and the page shows
    // the banner the server sends back); a typed announcement is sent and shown; the management page sends a required
    // level, kept within 1-100.
    [Fact]
    public void LeaderEditsTheBannerAnnouncementAndRequiredLevel()
    {
        using (var s = new GameSession())
        {
            CreateAlliance(s);
            string info = Pages + "AllianceInfoView(Clone)/";
            s.WaitFor("inpAnnouncementInner [UIInput value=\"Gather at dawn\"", 30, info);
            s.Type("tap " + info + "btnModifyFlag");
            s.WaitFor("btnRandomize", 30, info + "AllianceBannerView(Clone)");
            s.Type("wait 1");
            s.Type("tap " + info + "AllianceBannerView(Clone)/btnRandomize");
            s.Type("wait 1");
            var picked = System.Text.RegularExpressions.Regex.Matches(s.Show(info + "AllianceBannerView(Clone)/bannerRoot"), "spriteName=\"[^\"]+\"");
            s.Type("tap " + info + "AllianceBannerView(Clone)/btnSave");
            string banner = s.WaitFor(picked[2].Value, 30, info + "bannerRoot");
            Assert.Contains(picked[0].Value, banner);
            Assert.Contains(picked[1].Value, banner);
            Assert.DoesNotContain("AllianceBannerView", s.Show(info));
            s.Type("wait 1");
            s.Type("type " + info + "inpAnnouncementInner Meet at the fort");
            s.WaitFor("inpAnnouncementInner [UIInput value=\"Meet at the fort\"", 30, info);
            s.Type("wait 1");
            s.Type("tap " + View + "menuListView/menuItemTemplate(Clone)[6]");
            string manage = Pages + "AllianceManagementView(Clone)/";
            s.WaitFor("inputReqLevel [UIInput value=\"1\"]", 30, manage);
            s.Type("type " + manage + "inputReqLevel 250");
            s.WaitFor("lblReqLevel [UILabel text=\"100\"", 30, manage);
            Assert.Equal(4, s.ServerOutput.Split("H_ALLIANCE_MANAGEMENT").Length);
            // A cleared level, submitted, sends nothing and throws nothing.
            int logged = s.Log.Length;
            s.Type("type " + manage + "inputReqLevel");
            s.WaitFor("inputReqLevel [UIInput", 30, manage);
            Assert.DoesNotContain("Exception", s.Log.Substring(logged));
            Assert.Equal(4, s.ServerOutput.Split("H_ALLIANCE_MANAGEMENT").Length);
        }
    }

    // The arena building opens the arena: its opponents; the rank tab lists the server's ranks and robots below. A
    // challenge within the cooldown after the last fight offers its reset for gold; after it, the challenge plays the
    // battle, whose end shows the new rank, and the arena opens again in the city.
    [Fact]
    public void ArenaChallengeFromItsBuilding()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("touch CityView/BuildingsRoot/Slot_111/building_arena_1_1(Clone)");
            string dialogs = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/";
            string arena = dialogs + "ArenaDialog(Clone)/";
            Assert.Contains("labelName [UILabel text=\"Mira\"]", s.WaitFor("labelName [UILabel text=\"Osk\"]", 30, arena + "gridOpponents"));
            // Rank 12 falls in arena_rank's row for ranks 11-100, whose reward is one march recall.
            Assert.Contains("spriteName=\"icon_marchcallback\"", s.Show(arena + "gridRewards"));
            s.Type("tap " + arena + "toggleRank");
            string ranks = s.WaitFor("labelPlayerName [UILabel text=\"Runner\"]", 30, arena + "listviewRank");
            Assert.Contains("labelPlayerName [UILabel text=\"dialog.arena.robot.name\"]", ranks);
            s.Type("wait 1");
            s.Type("tap " + arena + "toggleArena");
            s.WaitFor("labelName [UILabel text=\"Vex\"]", 30, arena + "gridOpponents");
            s.Type("wait 1");
            s.Type("tap " + arena + "gridOpponents/opponentTemplate(Clone)/buttonFight");
            s.WaitFor("labelConfirm [UILabel text=\"dialog.arena.instant_arena_cd\"]", 30, dialogs + "GoldFinishDialog(Clone)");
            s.Type("tap " + dialogs + "GoldFinishDialog(Clone)/buttonBuy");
            s.WaitFor("buttonRemoveCD (inactive)", 30, arena + "buttonRemoveCD");
            s.Type("wait 1");
            s.Type("tap " + arena + "gridOpponents/opponentTemplate(Clone)/buttonFight");
            s.WaitFor("closeBtn [UIButton]", 30, "GUIMgr(Clone)/uiContainer/BattleUI(Clone)/battleCtrl");
            s.Type("tap GUIMgr(Clone)/uiContainer/BattleUI(Clone)/battleCtrl/closeBtn");
            string result = s.WaitFor("resultTitleWin [UILabel text=\"common.win\"", 30, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
            Assert.Contains("rank [UILabel text=\"9\"]", result);
            s.Type("key Escape");
            s.WaitFor("ArenaDialog(Clone)", 40, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
            Assert.Contains("GameServer: H_POST_ARENA_FIGHT", s.ServerOutput);
        }
    }

    // The event menu's switch bar opens the rank list on the players' power (the server's list with the player); its
    // alliance toggle lists the alliances.
    [Fact]
    public void RankListFromTheEventMenuSwitch()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("tap " + Chrome + "TopLeftMenu/gridItem/ShopMenu(Clone)");
            s.WaitFor("button.leaderboard", 30, Chrome + "EventMenuSwitch(Clone)");
            s.Type("wait 1");
            s.Type("tap " + Chrome + "EventMenuSwitch(Clone)/menuList/menuItemTemplate(Clone)[2]");
            string ranks = Chrome + "EventMenuClick(Clone)/subViewContent/RankListView(Clone)";
            string shown = s.WaitFor("lblName [UILabel text=\"Tester\"", 30, ranks + "/root1");
            Assert.Contains("lblName [UILabel text=\"Champion\"", shown);
            s.Type("wait 1");
            s.Type("tap " + ranks + "/tglAlliance");
            Assert.Contains("text=\"[SHK]Silver Hawks\"", s.WaitFor("text=\"[IWF]Iron Wolves\"", 30, ranks + "/root3"));
        }
    }

    // Without an alliance the board lists the alliances, and the search page sends the typed tag and lists the answer.
    [Fact]
    public void BoardAndSearchListTheAlliances()
    {
        using (var s = new GameSession())
        {
            OpenAlliance(s, "btnJoin");
            s.WaitFor("alliance.func_menu.search", 30, View + "menuListView");
            s.Type("tap " + View + "menuListView/menuItemTemplate(Clone)[1]");
            Assert.Contains("[SHK]Silver Hawks", s.WaitFor("[IWF]Iron Wolves", 30, Pages + "AllianceBoardView(Clone)"));
            s.Type("wait 1");
            s.Type("tap " + View + "menuListView/menuItemTemplate(Clone)[2]");
            string search = Pages + "AllianceSearchView(Clone)/";
            s.WaitFor("btnSearch", 30, search);
            s.Type("type " + search + "input IWF");
            s.Type("wait 1");
            s.Type("tap " + search + "btnSearch");
            for (int i = 0; i < 10 && s.ServerOutput.Split("H_ALLIANCE_LIST").Length < 5; i++) s.Show();
            Assert.Contains("[IWF]Iron Wolves", s.WaitFor("[SHK]Silver Hawks", 30, search + "allianceListView"));
            // One list each for the recommended page, the board, the search page, and the search.
            Assert.True(s.ServerOutput.Split("H_ALLIANCE_LIST").Length >= 5);
        }
    }

    // A member who leaves (two confirmations) may not join again at once: joining shows the sanction's time left.
    [Fact]
    public void LeavingBarsJoiningForAWhile()
    {
        using (var s = new GameSession())
        {
            OpenAlliance(s, "btnJoin");
            s.WaitFor("[SHK]Silver Hawks", 30, Pages);
            string join = "tap " + Pages + "AllianceRecommendView(Clone)/allianceListView/listView/AllianceListItem(Clone)/btnJoin";
            s.Type(join);
            s.WaitFor("alliance.func_menu.quite", 30, View);
            s.Type("tap " + View + "menuListView/menuItemTemplate(Clone)[6]");
            string confirm = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/DoubleConfirmDialogTemp(Clone)";
            s.WaitFor("popup.confirm_to_leave_alliance_1", 30, confirm);
            s.Type("tap " + confirm + "/btnConfirm");
            s.WaitFor("popup.confirm_to_leave_alliance_2", 30, confirm);
            s.Type("tap " + confirm + "/btnConfirm");
            s.WaitFor("alliance.func_menu.recommend", 30, View + "menuListView");
            s.WaitFor("[SHK]Silver Hawks", 30, Pages);
            s.Type("wait 1");
            s.Type(join);
            s.WaitFor("lblDesc [UILabel text=\"popup.alliance.cooldown_tip59:", 30, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
            Assert.Contains("GameServer: H_LEAVE_ALLIANCE", s.ServerOutput);
        }
    }

    // A member's territory page: its flag tab lists the alliance's two flags at their coordinates, at the cap of two.
    // With one flag lost (the server's list now holds one), the free slot's build places a flag at the city on the map:
    // its tile with the placing buttons, and the alliance's border around its stronghold's and the flag's tiles (a
    // stronghold's or flag's alone is 84 vertices); its cancel takes both away.
    [Fact]
    public void TerritoryListsTheFlags()
    {
        using (var s = new GameSession())
        {
            JoinAlliance(s);
            s.WaitFor("alliance.func_menu.territory", 30, View);
            s.Type("tap " + View + "menuListView/menuItemTemplate(Clone)[4]");
            string territory = Pages + "AllianceTerritoryView(Clone)/";
            s.WaitFor("2[F0C067]/2", 30, territory + "flag_num_label");
            s.Type("wait 1");
            s.Type("tap " + territory + "flag_toggle");
            Assert.Contains("text=\"[u](256,470)[/u]\"", s.WaitFor("text=\"[u](250,466)[/u]\"", 30, territory + "flag_grid"));
            s.Server("push ALLIANCE_TERRITORY_LIST {\"list\": [{\"id\": \"f1\", \"aid\": \"a1\", \"type\": \"flag\", \"index\": 1, \"x\": 250, \"y\": 466, \"completed\": true, \"endurance\": 1000}]}");
            s.WaitFor("alliance_building.flag.title", 30, territory + "flag_grid");
            s.Type("wait 1");
            s.Type("tap " + territory + "flag_grid/Content/flag_item_temp(Clone)/new_build_ctrl/build_btn");
            string helper = "MapView/Lod0/territoryBuildHelper/";
            Assert.Contains("AllianceTerritory [MapTileTerritoryShell]", s.WaitFor("btnTwoGold [UIButton; UIEventListener]", 60, helper));
            s.WaitFor("builtMesh [MeshFilter vertices=116]", 60, "MapView/Lod0");
            s.Type("tap " + helper + "TerritoryBuildUI/btnTwoCancel");
            s.WaitFor("no object", 20, helper + "AllianceTerritory");
            Assert.DoesNotContain("vertices=116", s.Show("MapView/Lod0"));
        }
    }

    // A member's operate dialog sends a transport of the resources the sliders choose; the alliance shop sells for points;
    // the alliance move item moves the city beside a member; the operate dialog's reinforcement moves the map to the
    // member's city, which sends a march.
    [Fact]
    public void TransportShopMoveCityAndReinforce()
    {
        using (var s = new GameSession())
        {
            JoinAlliance(s);
            s.WaitFor("alliance.func_menu.quite", 30, View);
            s.Type("tap " + View + "menuListView/menuItemTemplate(Clone)[5]");
            string rook = "tap " + Pages + "AllianceMembersView(Clone)/memberListView/listView/AllianceMemberListItem(Clone)[1]";
            s.WaitFor("text=\"Rook\"", 30, Pages);
            s.Type(rook);
            string dialogs = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/";
            s.WaitFor("button.transport", 30, dialogs);
            s.Type("tap " + dialogs + "PlayerOperateDialog(Clone)/btnGrid/btnTemplate(Clone)[3]");
            string transport = dialogs + "AllianceTransportDialog(Clone)/";
            s.WaitFor("sldFood", 30, transport);
            s.Type("type " + transport + "sldFood 0.5");
            // Half of the market's load of 10 (its level 1 row), the city holding more food than that.
            s.WaitFor("[fff8ca]5 [f0c067]/ 10", 10, transport);
            s.Type("wait 1");
            s.Type("tap " + transport + "btnTransport");
            for (int i = 0; i < 10 && !s.ServerOutput.Contains("H_PUT_TRANSPORT_MARCH"); i++) s.Show();
            Assert.Contains("GameServer: H_PUT_TRANSPORT_MARCH", s.ServerOutput);
            s.Type("wait 1");
            // The alliance move item lists the other members; an exile is refused with the code's toaster, a member's
            // city is moved to (confirmed), and the map follows the city.
            string shop = Chrome + "EventMenuClick(Clone)/subViewContent/ItemShopView(Clone)/";
            // The account has had the shop's inventory tour, whose mask would take the map's touch below.
            s.Server("push GET_TRIGGER_FTE {\"steps\": [\"Inventory\"]}");
            s.Type("tap " + Chrome + "TopLeftMenu/gridItem/ShopMenu(Clone)");
            s.WaitFor("togType0", 30, shop);
            s.Type("wait 2");
            // The alliance shop: a ware the member's 150 points pay for is bought once, then shown bought.
            s.Type("tap " + shop + "togType2");
            string ware = shop + "allianceGroup/gvAllianceShopItems/Content/allianceShopItemTemplate(Clone)[1]/";
            s.WaitFor("lblPrice [UILabel text=\"100\"]", 30, ware);
            s.Type("wait 1");
            s.Type("tap " + ware + "btnBuy");
            s.WaitFor("lblBtnBuy [UILabel text=\"button.bought\"]", 30, ware);
            s.Type("tap " + shop + "togType0");
            s.Type("wait 2");
            s.Type("tap " + shop + "listGroup/itemFilterView/filterList/filterItemTmp(Clone)[2]");
            s.WaitFor("item.alliance_movecity.name", 30, shop + "listGroup/itemListView/listView/itemListItemTmp(Clone)[1]");
            s.Type("wait 2");
            s.Type("tap " + shop + "listGroup/itemListView/listView/itemListItemTmp(Clone)[1]/inventoryGroup/btnUse");
            string move = dialogs + "AllianceMoveCityDialog(Clone)/";
            s.WaitFor("exileLabel [UILabel text=\"dialog.exile\"]", 30, move);
            s.Type("tap " + move + "listView/itemTemplate(Clone)[1]");
            s.WaitFor("dialog.ally_exile", 10, "GUIMgr(Clone)/toaster");
            s.Type("wait 3");
            s.Type("tap " + move + "listView/itemTemplate(Clone)[0]");
            s.WaitFor("HighlightSpr", 10, move + "listView/itemTemplate(Clone)[0]");
            s.Type("wait 1");
            s.Type("tap " + move + "MoveCityBtn");
            s.WaitFor("popup.alliance_movecity.confirm", 30, "GUIMgr(Clone)/uiContainer");
            s.Type("tap " + dialogs + "DoubleConfirmDialogTemp(Clone)/btnConfirm");
            s.WaitFor("X:253 Y:460", 30, Chrome + "MapCoordMenu(Clone)");
            s.Type("tap " + Chrome + "MapMenu(Clone)/btnAlliance");
            s.WaitFor("alliance.func_menu.quite", 30, View);
            s.Type("tap " + View + "menuListView/menuItemTemplate(Clone)[5]");
            s.WaitFor("text=\"Rook\"", 30, Pages);
            s.Type(rook);
            s.WaitFor("button.reinforcement", 30, dialogs);
            s.Type("tap " + dialogs + "PlayerOperateDialog(Clone)/btnGrid/btnTemplate(Clone)[2]");
            s.WaitFor("X:252 Y:462", 60, Chrome + "MapCoordMenu(Clone)");
            s.Type("wait 1");
            s.Type("touch 640 360");
            s.WaitFor("lblPlayerName [UILabel text=\"Rook\"", 30, Chrome + "CityInfoMenu(Clone)");
            s.Type("tap " + Chrome + "CityInfoMenu(Clone)/subViewContent/MapCityInfoView(Clone)/menuGo/button.reinforcement");
            s.WaitFor("MapTroopLoserMarchLine", 20, "MapView");
            Assert.Contains("GameServer: H_PUT_REINFORCE_MARCH", s.ServerOutput);
        }
    }

    // The alliance's stronghold on the map: its army pool lists the pooled troops by type, and the leader dismisses some;
    // its log lists the members' transfers, a log row the troops it moved; its send-troop dialog marches troops there.
    [Fact]
    public void StrongholdArmyPoolAndLog()
    {
        using (var s = new GameSession())
        {
            CreateAlliance(s);
            s.WaitFor("alliance.func_menu.management", 30, View);
            s.Type("tap " + Chrome + "MapMenu(Clone)/btnSwitchSceneMap");
            s.WaitFor("MapTileResourceShell", 60, "MapView/Lod0");
            TouchTile(s, 248, 460);
            string info = Chrome + "CityInfoMenu(Clone)/subViewContent/MapTerritoryView(Clone)/";
            Assert.Contains("button.send_troop", s.WaitFor("lblArmyPool [UILabel text=\"[000000]300[-]", 30, info));
            s.Type("tap " + info + "armPoolBtn");
            string garrison = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/AllianceStrongHoldGarrisonDialog(Clone)/";
            Assert.Contains("troopName [UILabel text=\"Infantry\"]", s.WaitFor("troopName [UILabel text=\"Archer\"]", 30, garrison + "armyPoolList"));
            // The leader dismisses half of the pooled infantry (confirmed).
            s.Type("wait 1");
            s.Type("tap " + garrison + "armyPoolList/armyPoolItemTemp(Clone)/btnDismiss");
            string dismiss = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)[1]/DialogTemplate_Blur(Clone)/Content/AllianceStrongHoldTroopDismissDialog(Clone)/";
            s.WaitFor("Dismiss Infantry", 30, "GUIMgr(Clone)/uiContainer");
            s.Type("type " + dismiss + "sldCount 0.5");
            s.WaitFor("lblCount [UILabel text=\"100\"]", 10, "GUIMgr(Clone)/uiContainer");
            s.Type("tap " + dismiss + "btnDismiss");
            s.WaitFor("Dismiss 100 Infantry?", 30, "GUIMgr(Clone)/uiContainer");
            s.Type("tap GUIMgr(Clone)/uiContainer/DialogMask(Clone)[2]/DialogTemplate_FadeInAndOut(Clone)/Content/DoubleConfirmDialogTemp(Clone)/btnConfirm");
            s.WaitFor("toaster.dissmiss.success", 30, "GUIMgr(Clone)/toaster");
            s.Type("tap " + garrison + "tglLog");
            s.WaitFor("lbTroopLogInfo [UILabel text=\"[000000]+300[-]\"]", 30, garrison + "logList");
            s.Type("wait 1");
            s.Type("tap " + garrison + "logList/logItemTemplate(Clone)");
            s.WaitFor("teamCount [UILabel text=\"+200\"]", 30, "GUIMgr(Clone)/uiContainer");
            // Sending troops there: half of the city's 700 infantry, chosen on its slider, march to the stronghold.
            s.Type("key Escape");
            s.Type("wait 2");
            s.Type("tap GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/btnClose");
            s.Type("wait 2");
            TouchTile(s, 248, 460);
            s.WaitFor("button.send_troop", 30, info);
            s.Type("tap " + info + "menuGo/button.send_troop");
            string send = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/AllianceTransportSoldierDialog(Clone)/";
            s.WaitFor("UISlider", 30, send + "SoldierList");
            s.Type("type " + send + "SoldierList/soldierSliderItemTemp(Clone)/UISlider 0.5");
            s.WaitFor("[fff8ca]350 [f0c067]/ 10,000", 10, send);
            s.Type("wait 1");
            s.Type("tap " + send + "btnTransport");
            s.WaitFor("MapTroopLoserMarchLine", 20, "MapView");
            Assert.Contains("GameServer: H_POST_CREATE_ALLIANCE_TERRITORY_TRANSPORT_TROOP_MARCH", s.ServerOutput);
            Assert.Contains("GameServer: H_POST_DISMISS_ALLIANCE_STRONGHOLD_UNIT", s.ServerOutput);
        }
    }

    // The city's reinforcement hall lists the allies' teams stationed there; repatriating one sends its recall and asks
    // for the list again.
    [Fact]
    public void ReinforcementHallRepatriatesATeam()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("touch CityView/BuildingsRoot/Slot_101/building_reinforce_1_1(Clone)");
            string list = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/ReinforceHallDialog(Clone)/listView/listView/";
            string shown = s.WaitFor("lblPlayerName [UILabel text=\"Frost\"", 30, list);
            Assert.Contains("head [UISprite spriteName=\"gnr_icon_icon_sagard\"]", shown);
            s.Type("wait 1");
            s.Type("tap " + list + "listItemTemplate(Clone)/btnRepatriate");
            for (int i = 0; i < 10 && s.ServerOutput.Split("H_GET_REINFORCE_TEAMS").Length < 3; i++) s.Show();
            Assert.Contains("GameServer: H_RECALL_MARCH_TEAM", s.ServerOutput);
            Assert.Equal(3, s.ServerOutput.Split("H_GET_REINFORCE_TEAMS").Length);
        }
    }

    // Moves the map to a tile and touches it (the screen's centre).
    static void TouchTile(GameSession s, int x, int y)
    {
        string locate = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/MapLocateDialog(Clone)/";
        s.Type("tap " + Chrome + "MapCoordMenu(Clone)/btnSearch");
        s.WaitFor("inpX", 20, locate);
        s.Type("type " + locate + "inpX " + x);
        s.Type("type " + locate + "inpY " + y);
        s.Type("wait 1");
        s.Type("tap " + locate + "btnConfirm");
        s.WaitFor("X:" + x + " Y:" + y, 20, Chrome + "MapCoordMenu(Clone)");
        s.Type("wait 1");
        s.Type("touch 640 360");
    }

    // The map block's alliance boss, city war spot and buff point each open their own info: the boss's health from the
    // boss list, the spot held by another alliance with its defenders, the buff point with its table row.
    [Fact]
    public void BossSpotAndBuffTilesOnTheMap()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string info = Chrome + "CityInfoMenu(Clone)/subViewContent/";
            s.Type("tap " + Chrome + "MapMenu(Clone)/btnSwitchSceneMap");
            s.WaitFor("MapTileResourceShell", 60, "MapView/Lod0");
            TouchTile(s, 249, 458);
            Assert.Contains("lbAllianceName [UILabel text=\"[HRW]  Harrowmen\"]", s.WaitFor("lbProgress [UILabel text=\"50000/", 30, info + "AllianceBossMapView(Clone)"));
            s.Type("touch 640 360");
            TouchTile(s, 244, 455);
            s.WaitFor("citywartile.detail.station_squads : 2/5", 30, info + "CityWarSpotView(Clone)");
            s.Type("tap " + info + "CityWarSpotView(Clone)/menuGo/button.station_info");
            Assert.Contains("spriteName=\"archer_1\"", s.WaitFor("n1 [UILabel text=\"300\"]", 30, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)"));
            s.Type("key Escape");
            s.Type("wait 2");
            TouchTile(s, 253, 455);
            s.WaitFor("buffNameLb [UILabel text=\"citywarbufftile.detailbuff_attack.title\"]", 30, info + "CityWarBuffPointView(Clone)");
        }
    }

    // On the map, the border fortress tile shows the fortress info: its actions and the buff of its rule row; its
    // spectator action opens the battle dialog with the fortress's fight, its sides and log.
    [Fact]
    public void FortressInfoFromItsMapTile()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("tap " + Chrome + "MapMenu(Clone)/btnSwitchSceneMap");
            s.WaitFor("MapTileResourceShell", 60, "MapView/Lod0");
            TouchTile(s, 242, 468);
            string info = s.WaitFor("lbBuffName [UILabel text=\"border_fortress.ff_south.buff.name\"]", 30, Chrome + "CityInfoMenu(Clone)");
            Assert.Contains("lblMenu [UILabel text=\"button.spectator\"]", info);
            Assert.Contains("sprBuffIcon [UISprite spriteName=\"icon_buff_build\"]", info);
            // The spectator's battle dialog asks for the fortress's details and log and shows them.
            s.Type("tap " + Chrome + "CityInfoMenu(Clone)/subViewContent/FortressInfoView(Clone)/menuGo/button.spectator");
            string battle = s.WaitFor("pfbUnitItem(Clone) [UILabel text=\"Rook  28000\"]", 20, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
            Assert.Contains("lblPower [UILabel text=\"64000\"]", battle);
            Assert.Contains("lblEnemyCampStatus [UILabel text=\"border_fortress.spectator.defenders\"]", battle);
            Assert.Contains("lblContent [UILabel text=\"[000000]border_fortress.spectator.log.change_side[-]\"]", battle);
            // A match within the occupy time is a fight: its bar is the attackers' share of the power (32000 of 96000).
            Assert.Contains("lblFortressState [UILabel text=\"Squads in battle: 1\"]", battle);
            Assert.Contains("pbOccupy [UIProgressBar value=0.3333", battle);
        }
    }
}
