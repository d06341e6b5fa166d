using System.Collections.Generic;
using Xunit;

[Collection("GameServer")]
public class MailChatJobTests
{
    const string Chrome = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/";
    const string Dialog = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_";

    static void Tap(GameSession s, string path, string verb = "tap ")
    {
        s.Type(verb + path);
        s.Type("wait 1");
    }

    // The mailbox lists the stand-in's mails from the mail store; a mail opens with its text, the next one's
    // attachment is claimed and the mail deleted; a new mail without a recipient is not sent, with one it is; with the
    // mailbox open, the report button shows the reports in its place.
    [Fact]
    public void MailboxReadsClaimsDeletesAndWrites()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string box = Chrome + "ConsoleMenu(Clone)/subViewContent/MailboxView(Clone)/";
            Tap(s, Chrome + "ConsoleMenu(Clone)/btnMail/sprBackground");
            s.WaitFor("lblSummary [UILabel text=\"Trade route\"]", 30, box);
            // Outside edit mode a row shows its time, not the edit look.
            Assert.Contains("lblTime [UILabel", s.Show(box + "mailList/itemTemplate(Clone)"));
            Tap(s, box + "mailList/itemTemplate(Clone)");
            string mail = Dialog + "FadeInAndOut(Clone)/Content/MailDialog(Clone)/";
            s.WaitFor("Our alliance is recruiting", 30, mail);
            Tap(s, mail + "btnNext");
            s.WaitFor("lblBtnCollect [UILabel text=\"button.claim\"]", 30, mail);
            Tap(s, mail + "btnCollectAll");
            s.WaitFor("lblBtnCollect [UILabel text=\"button.claimed\"]", 30, mail);
            Tap(s, mail + "btnDelete");
            Assert.DoesNotContain("Welcome gift", s.WaitFor("totalMailCount [UILabel text=\"2\"]", 30, box));

            Tap(s, box + "btnWrite");
            string write = Dialog + "FadeInAndOut(Clone)/Content/NewMailDialog(Clone)/";
            s.WaitFor("NewMailDialog(Clone)", 30, write);
            Tap(s, write + "iptContent Hello", "type ");
            Tap(s, write + "btnSend");
            s.WaitFor("iptContent [UIInput value=\"Hello\"]", 30, write);
            Assert.DoesNotContain("H_SEND_PLAYER_MESSAGE", s.ServerOutput);
            Tap(s, write + "iptRecipient Liu", "type ");
            Tap(s, write + "btnSend");
            for (int i = 0; i < 30 && !s.ServerOutput.Contains("H_SEND_PLAYER_MESSAGE"); i++) System.Threading.Thread.Sleep(1000);
            Assert.Contains("H_SEND_PLAYER_MESSAGE", s.ServerOutput);
            Tap(s, Chrome + "ConsoleMenu(Clone)/btnReport/sprBackground");
            Assert.DoesNotContain("MailboxView", s.WaitFor("lblTitle [UILabel text=\"Troops transferred\"]", 30, Chrome + "ConsoleMenu(Clone)/subViewContent"));
        }
    }

    // Every report kind opens in its own view from the report box (whose rows show their time outside editing),
    // stepping with the next button; the resource, treasure and transport-army views draw their map tile.
    [Fact]
    public void EachReportKindOpensInItsView()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string box = Chrome + "ConsoleMenu(Clone)/subViewContent/ReportboxView(Clone)/";
            Tap(s, Chrome + "ConsoleMenu(Clone)/btnReport/sprBackground");
            s.WaitFor("lblTitle [UILabel text=\"Troops transferred\"]", 30, box);
            Assert.Contains("lblTime [UILabel", s.Show(box + "reportList/ReportItemTemplate(Clone)"));
            Tap(s, box + "reportList/ReportItemTemplate(Clone)");
            string report = Dialog + "FadeInAndOut(Clone)/Content/ReportDialog(Clone)";
            s.WaitFor("lblPlayerName [UILabel text=\"[000000]Cao\"", 30, report);
            foreach (string view in new[] { "lblHeaderSubject [UILabel text=\"Scouted Cao\"]", "SpiedReportView(Clone)",
                "maptile_part_food_south_lv1", "rightPlayerName [UILabel text=\"Liu\"]", "lblTeamPower [UILabel text=\"1200\"",
                "maptile_treasure_1 [MapTileTreasureShell]", "MapTileAllianceStrongHold [MapTileStrongholdShell]" })
            {
                Tap(s, report + "/btnNext");
                s.WaitFor(view, 30, report);
            }
        }
    }

    // The full chat sends on the channel shown (an empty message goes nowhere), shows what the stand-in pushes on
    // the camp channel (its sender with his icon), a shared coordinate as its link; the settings store the channels
    // chosen.
    [Fact]
    public void ChatSendsReceivesAndShowsSharedCoordinates()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            Tap(s, Chrome + "ChatMenu(Clone)");
            string chat = Dialog + "Empty(Clone)/Content/newChatFullMenu(Clone)/";
            s.WaitFor("CH_REALM [UIToggle value=true]", 30, chat);
            s.Type("type " + chat + "chatInput  ");
            s.Type("type " + chat + "chatInput Hello world");
            s.WaitFor("msg_chat [UILabel text=\" Hello world\"", 30, chat + "chatList");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(s.ServerOutput, "H_PUT_CHAT_MSG"));
            s.Server("push CHAT_MSG {\"msgType\": \"SHARE_COORD\", \"chatChannelType\": \"CH_CAMP\", \"sendAt\": 1700000901, " +
                "\"senderPlayerInfo\": {\"playerId\": \"200002\", \"playerName\": \"Liu\", \"camp\": 1, \"playerIcon\": \"Defalut_01\"}, " +
                "\"messageInfo\": {\"chatMessage\": \"\", \"shareInfo\": {\"shareId\": \"2500460\", \"shareDesc\": \" here\"}}}");
            Tap(s, chat + "CH_CAMP");
            Assert.Contains("senderName [UILabel text=\"[C65B2E]Liu\"", s.WaitFor("[url=0](250,460)[/url][-][/u] here", 30, chat + "chatList"));

            Tap(s, chat + "btnSetting");
            string setting = Dialog + "FadeInAndOut(Clone)/Content/ChatSettingDialog(Clone)/";
            s.WaitFor("tglChannelCamp [UIToggle value=true]", 30, setting);
            Tap(s, setting + "tglChannelCamp");
            Tap(s, setting + "btnConfirm");
            Tap(s, chat + "btnSetting");
            s.WaitFor("tglChannelCamp [UIToggle value=false]", 30, setting);
        }
    }

    // The talk button held under a second records nothing and says so; held longer it records through the voice
    // stand-in and sends the clip on the channel shown; tapping the message plays it back.
    [Fact]
    public void VoiceRecordsSendsAndPlaysBack()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            Tap(s, Chrome + "ChatMenu(Clone)");
            string chat = Dialog + "Empty(Clone)/Content/newChatFullMenu(Clone)/";
            s.WaitFor("btnVoiceTalk", 30, chat);
            s.Type("press " + chat + "btnVoiceTalk");
            s.Type("release " + chat + "btnVoiceTalk");
            s.WaitFor("lbTipInfo [UILabel text=\"dialog.voice.press_to_talk\"]", 30, Chrome + "MicrophoneMenu(Clone)");
            s.Type("wait 2");
            s.Type("press " + chat + "btnVoiceTalk");
            s.Type("wait 3");
            s.Type("release " + chat + "btnVoiceTalk");
            Assert.Matches("lbVoiceLen \\[UILabel text=\"\\([23]", s.WaitFor("lbVoiceLen [UILabel text=\"(", 30, chat + "chatList"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(s.ServerOutput, "H_PUT_CHAT_MSG"));
            s.Type("tap " + chat + "chatList/chatItemTemplate(Clone)/textBg_chat");
            s.WaitFor("originSprite [UISprite spriteName=\"voice_play_", 10, chat + "chatList");
        }
    }

    // The guide book names the level a locked topic needs; the quest view claims a completed quest and shows another
    // type's quests by its toggle.
    [Fact]
    public void GuideBookLockAndQuestsClaimAndSwitchType()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            Tap(s, Chrome + "TopLeftMenu/gridItem/StrongerGuideMenu(Clone)/btnGuide");
            string guide = Dialog + "FadeInAndOut(Clone)/Content/StrongerGuideDialog(Clone)/";
            s.WaitFor("objSecondBtnTemplate", 30, guide);
            s.Type("tap " + guide + "table/objMainBtnTemplate/childAnchor/objSecondBtnTemplate/btnGoGuide");
            s.WaitFor("lblDesc [UILabel text=\"Opens at player level ", 10);
            Tap(s, Dialog + "FadeInAndOut(Clone)/btnClose");

            Tap(s, Chrome + "QuestMenu(Clone)/showQuestInfoBtn");
            string quests = Chrome + "EventMenuClick(Clone)/subViewContent/QuestView(Clone)";
            s.WaitFor("desc [UILabel text=\"quest.build_farm.desc\"]", 30, quests);
            Tap(s, quests + "/btnClaim");
            Assert.DoesNotContain("quest.build_farm", s.WaitFor("desc [UILabel text=\"quest.build_home.desc\"]", 30, quests));
            Assert.Contains("H_PUT_CLAIM_QUEST", s.ServerOutput);
            Tap(s, quests + "/swapButtons/toggleTemplate(Clone)[1]");
            s.WaitFor("progress [UILabel text=\"[c4b596]4[-][f0c067]/10[-]\"]", 30, quests);
        }
    }

    // The realm's refusal shows in the announcement dialog; a quest's guide opens the screen it names; a mail to
    // a player the stand-in does not know gets its error, shown in the code's error dialog.
    [Fact]
    public void AnnouncementQuestGuideAndMailError()
    {
        using (var s = new GameSession())
        {
            s.WaitFor("DefaultRealmDialog(Clone)");
            s.Server("push REALM_VALIDATE_FAILED {\"title\": \"Realm 1\", \"content\": \"Closed until 18:00\"}");
            string notice = Dialog + "FadeInAndOut(Clone)/Content/AnnouncementDialog(Clone)/";
            s.WaitFor("lblContent [UILabel text=\"Closed until 18:00\"]", 30, notice);
            Tap(s, notice + "btnConfirm");
            s.LogIn();
            Tap(s, Chrome + "QuestMenu(Clone)/showQuestInfoBtn");
            string quests = Chrome + "EventMenuClick(Clone)/subViewContent/";
            Tap(s, quests + "QuestView(Clone)/swapButtons/toggleTemplate(Clone)[1]");
            Tap(s, quests + "QuestView(Clone)/btnGuide");
            s.WaitFor("lblTroop [UILabel text=\"common.infantry\"]", 30, quests + "TroopTrainingView(Clone)");

            Tap(s, Chrome + "ConsoleMenu(Clone)/btnMail/sprBackground");
            Tap(s, Chrome + "ConsoleMenu(Clone)/subViewContent/MailboxView(Clone)/btnWrite");
            string write = Dialog + "FadeInAndOut(Clone)/Content/NewMailDialog(Clone)/";
            Tap(s, write + "iptRecipient Nobody", "type ");
            Tap(s, write + "iptContent Hello", "type ");
            Tap(s, write + "btnSend");
            s.WaitFor("No player is named Nobody.", 30, "GUIMgr(Clone)/uiContainer/StreamConfirm(Clone)");
        }
    }

    // The activity list opens from its chrome icon; the login reward shows the month's rewards and claims today's.
    [Fact]
    public void ActivityListOpensTheLoginRewardAndClaims()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            Tap(s, Chrome + "EventEntranceMenu(Clone)/btnIcon");
            string act = Activities;
            OpenActivity(s, "button.loginreward");
            s.WaitFor("lblSubTitle [UILabel text=\"December sign-in\"]", 30, act + "transSubViewRoot");
            Tap(s, act + "transSubViewRoot/ActivityLoginRewardView(Clone)/btnGet");
            s.WaitFor("ActivityLoginRewardView(Clone)", 30, act + "transSubViewRoot");
            Assert.Contains("H_CLAIM_ACC_REWARD", s.ServerOutput);
        }
    }

    const string Activities = Dialog + "Empty(Clone)/Content/ActivityDialog(Clone)/";

    // Taps the activity list's row named name.
    static void OpenActivity(GameSession s, string name)
    {
        string list = s.WaitFor("text=\"" + name + "\"", 30, Activities + "listActivityMenuList");
        int row = list.Substring(0, list.IndexOf("text=\"" + name + "\"")).Split("ActivityListItem(Clone)").Length - 2;
        Tap(s, Activities + "listActivityMenuList/ActivityListItem(Clone)[" + row + "]");
    }

    static void WaitRequest(GameSession s, string id)
    {
        for (int i = 0; i < 30 && !s.ServerOutput.Contains(id); i++) System.Threading.Thread.Sleep(1000);
        Assert.Contains(id, s.ServerOutput);
    }

    // Each C# activity opens from the list with the stand-in's data; a claim goes out and its answer is shown; the
    // rank activities list their ranks; first pay, once the stand-in pushes a paid status, claims its gift.
    [Fact]
    public void CSharpActivitiesOpenAndClaim()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            Tap(s, Chrome + "EventEntranceMenu(Clone)/btnIcon");
            string v = Activities + "transSubViewRoot/";
            foreach (string[] job in new[] {
                new[] { "button.seven_days_goals", "ActivitySevenGoalView(Clone)/listView/itemTemplate(Clone)/buttonClaim", "H_SEVEN_GOAL_GET_LITTLE", "title [UILabel text=\"button.claimed\"]" },
                new[] { "dialog.addup_recharge.title", "ActivitySumRechargeView(Clone)/listRewardItem/ActivitySumRechargeRewardItem(Clone)/btnClaim", "H_PUT_CLAIM_SUMRECHARGE", "btnClaimed [UIButton" },
                new[] { "button.consecutive_recharge", "ActivityContinuousChargeView(Clone)/ListV/ItemTemplate(Clone)/ClaimBtn", "H_POST_CLAIM_CONTINUOUS_RECHARGE_QUEST", "title [UILabel text=\"button.claimed\"]" },
                new[] { "button.addup_consume", "ActivitySumExpenseView(Clone)/listView/itemTemplate(Clone)/buttonClaim", "H_PUT_CLAIM_SUMCONSUME", "lblClaim [UILabel text=\"button.claimed\"]" },
                new[] { "dialog.growth_fund.title", "ActivityGrowthFundView(Clone)/gridView/Content/listItemTemp(Clone)/btnClaimed", "H_POST_CLAIM_GROWTH_FUND_QUEST", "lbBtn [UILabel text=\"button.claimed\"]" },
                new[] { "dialog.player_level.title", "ActivityLeveGiftView(Clone)/rewardList/rewardListItemTemp(Clone)/btnClaim", "H_CLAIM_UPGRADE_LEVEL_QUEST", "lblClaim [UILabel text=\"button.claimed\"]" } })
            {
                OpenActivity(s, job[0]);
                Assert.DoesNotContain(job[3], s.WaitFor(job[1].Substring(0, job[1].IndexOf('/')), 30, v));
                Tap(s, v + job[1]);
                s.WaitFor(job[3], 30, v);
                Assert.Contains(job[2], s.ServerOutput);
            }
            OpenActivity(s, "button.seven_days_goals");
            Tap(s, v + "ActivitySevenGoalView(Clone)/texGeneral");
            string reward = Dialog + "FadeInAndOut(Clone)/Content/ActivitySevenGoalRewardDialog(Clone)";
            s.WaitFor("labelGeneralName [UILabel text=\"general.Sagard.name\"]", 30, reward);
            Tap(s, reward + "/buttonClaim");
            WaitRequest(s, "H_SEVEN_GOAL_GET_BIG");
            s.Type("wait 2");
            Assert.DoesNotContain("ActivitySevenGoalRewardDialog", s.Show(Dialog.Substring(0, Dialog.Length - 16)));
            OpenActivity(s, "button.new_tournament.player_level");
            s.WaitFor("lblName [UILabel text=\"[WEI]Cao\"]", 30, v);
            OpenActivity(s, "button.new_tournament.player_power");
            s.WaitFor("lblPower [UILabel text=\"9000\"]", 30, v);
            OpenActivity(s, "button.new_tournament.alliance_power");
            s.WaitFor("lblName [UILabel text=\"Wei Kingdom\"]", 30, v);

            s.Server("push PAYMENT_STATUS {\"frStatus\": \"NOT_CLAIMED\"}");
            OpenActivity(s, "button.first_payment");
            s.WaitFor("lbBtnGet [UILabel text=\"button.claim\"]", 30, v);
            Tap(s, v + "ActivityFirstPayView(Clone)/btnStatusGet");
            WaitRequest(s, "H_PUT_CLAIME_FIRST_RECHARGE_GIFT");
        }
    }

    static MailList Page(params ulong[] createdAt)
    {
        var mails = new List<MailVo>();
        foreach (ulong t in createdAt)
        {
            mails.Add(new MailVo { id = "m" + t, createdAt = t });
        }
        var page = new MailList();
        page.SetData(mails);
        return page;
    }

    // Pages read from the mail store merge newest first, a mail on two pages kept once.
    [Fact]
    public void MailPagesMergeNewestFirst()
    {
        var box = new MailList();
        box.AddData(Page(30, 20));
        box.AddData(Page(20, 50, 10));

        Assert.Equal(4, box.GetCount());
        Assert.Equal(0, box.GetMailIndexById("m50"));
        Assert.Equal(3, box.GetMailIndexById("m10"));
        Assert.Null(box.GetMailVoByIndex(4));
    }

    class Activity : IActivityProxy
    {
        public ActivityType Type;
        public bool Open;
        public bool IsOpen() { return Open; }
        public bool HasNotify() { return false; }
        public ulong GetStartTime() { return 0; }
        public bool IsShowCountDown() { return false; }
        public int GetRemainingTime() { return 0; }
        public ActivityData GetActivityData() { return new ActivityData(Type); }
    }

    // The activity list holds the open activities in type order, and is rebuilt only when one opens or closes.
    [Fact]
    public void ActivityListFollowsOpenAndClose()
    {
        var list = new ActivityDataManager();
        var rank = new Activity { Type = ActivityType.PlayerPowerRank, Open = true };
        list.RegisterActivityProxy(rank.Type, rank);
        list.RegisterActivityProxy(ActivityType.FirstPay, new Activity { Type = ActivityType.FirstPay });
        list.RegisterActivityProxy(ActivityType.SevenGoal, new Activity { Type = ActivityType.SevenGoal, Open = true });

        Assert.True(list.CheckRecreateAll());
        list.RecreateAllActivities();
        Assert.Equal(new[] { ActivityType.SevenGoal, ActivityType.PlayerPowerRank }, list.activityList.ConvertAll(a => a.type));
        Assert.False(list.CheckRecreateAll());

        rank.Open = false;
        Assert.True(list.CheckRecreateAll());
        list.RecreateAllActivities();
        Assert.Equal(ActivityType.SevenGoal, Assert.Single(list.activityList).type);
        Assert.Equal(3, list.activityWholeList.Count);
    }

    // A battle report's city defence bar is green from 70% of its max, yellow from 40%, red below.
    [Fact]
    public void ReportCityDefenseBarColoursByRatio()
    {
        var bar = new UnityEngine.GameObject("cityDefense").AddComponent<BattleReportCityDefense>();
        bar.progressDefense = new UnityEngine.GameObject("progressDefense").AddComponent<UIProgressBar>();
        bar.progressFore = new UnityEngine.GameObject("progressFore").AddComponent<UISprite>();
        bar.labelValue = new UnityEngine.GameObject("labelValue").AddComponent<UILabel>();
        bar.labelCut = new UnityEngine.GameObject("labelCut").AddComponent<UILabel>();
        bar.SetData(800, 1000);
        Assert.Equal(Utils.GetProgressGreenColor(), bar.progressFore.color);
        bar.SetData(500, 1000);
        Assert.Equal(Utils.GetProgressYellowColor(), bar.progressFore.color);
        bar.SetData(300, 1000);
        Assert.Equal(Utils.GetProgressRedColor(), bar.progressFore.color);
    }

    // The report view's rally list, given one report and then another, shows the second report's coordinate.
    [Fact]
    public void RallyListShowsTheLatestReportsCoordinate()
    {
        InProcess();
        var view = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("UI/Views/BattleReportView", typeof(UnityEngine.GameObject)));
        var rally = view.GetComponentInChildren<BattleReportMassListView>(true);
        rally.Init();
        foreach (var at in new[] { new Coord(10, 20), new Coord(30, 40) })
            rally.SetData(new BattleReportSideInfo(proto_structs.BattleType.BATTLE_TYPE_CITY_MASS, "1", "Cao", 1, "", 1, 0, at, "", "", "", false, "", 0,
                new proto_structs.TroopInfo(), new List<proto_structs.SimpleUnit>(), new List<proto_structs.UnitStatics>()),
                new List<proto_structs.MassMarchMember>(), (UnityEngine.GameObject)UnityEngine.Resources.Load("UI/BattleReportCoord", typeof(UnityEngine.GameObject)));
        Assert.Equal("(30, 40)", rally.GetComponentInChildren<BattleReportCoord>(true).lblCoord.text);
    }

    static ProxyMgr loggedIn;

    // App started in process as the start-up starts it, to the proxies that wait for the login, for replies through
    // SocketMgr.FakeDispatch.
    static void InProcess()
    {
        if (App.ProxyMgr != null)
        {
            if (loggedIn != App.ProxyMgr) App.ProxyMgr.InitLoginDependentProxys();
            loggedIn = App.ProxyMgr;
            return;
        }
        if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
            System.Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mail-rules-" + System.Guid.NewGuid().ToString("N")));
        if (App.EventMgr == null) App.EventMgr = new EventKit.EventMgr();
        App.Init();
        App.FileDepInit();
        AllianceRuleTests.Drain(new InitGDSTask().Exec());
        InProcess();
    }

    // The sum-consume list that comes after an empty one: the view, refreshed on its update, reads the tiers as the list
    // has them (none claimed) and the time left.
    [Fact]
    public void SumExpenseUpdateReadsTheNewList()
    {
        InProcess();
        ActivitySumExpenseProxy proxy = App.ProxyMgr.ActivitySumExpenseProxy;
        var list = new proto_structs.RpSumConsumeActivityInfoList();
        var activity = new proto_structs.SumConsumeActivityInfo { id = "spend1", end = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime + 600 };
        activity.claimStatus.Add(0);
        activity.rewardsInfoList.Add(new proto_structs.RewardsInfo { amount = 100 });
        list.sumConsumeActivityInfoList.Add(activity);
        string seen = null;
        System.Action<EventId, object> onUpdate = (id, p) => { if (id == EventId.ActivitySumExpenseUpdate) seen = proxy.HasClaimed(0) + " " + (proxy.GetRemainingTime() > 0); };
        App.EventMgr.PostHandler += onUpdate;
        App.SocketMgr.FakeDispatch(common.ResponseId.SUM_CONSUME_ACTIVITY_LIST, new proto_structs.RpSumConsumeActivityInfoList());
        App.SocketMgr.FakeDispatch(common.ResponseId.SUM_CONSUME_ACTIVITY_LIST, list);
        App.EventMgr.PostHandler -= onUpdate;
        Assert.Equal("False True", seen);
    }

    // The mail list's newest mail is where the next fetch starts; a later empty list (no new mail) keeps that place.
    [Fact]
    public void AnEmptyMailListKeepsTheFetchTime()
    {
        InProcess();
        var list = new proto_structs.RpMailList { category = proto_structs.MailCategory.MAIL_CATEGORY_MAILS };
        list.mailList.Add(new proto_structs.MailSummary { id = "f1", mailType = proto_structs.MailType.SYSTEM_MAIL, createdAt = 1700000900, senderInfo = new proto_structs.RpPlayerInfo() });
        App.SocketMgr.FakeDispatch(common.ResponseId.MAIL_LIST, list);
        App.SocketMgr.FakeDispatch(common.ResponseId.MAIL_LIST, new proto_structs.RpMailList { category = proto_structs.MailCategory.MAIL_CATEGORY_MAILS });
        Assert.Equal(1700000900UL, App.ProxyMgr.MailProxy.GetLastFetchTime(proto_structs.MailCategory.MAIL_CATEGORY_MAILS));
    }

    // A mail's content that comes after the reader has gone on to the next mail stays off that mail; its own shows.
    [Fact]
    public void LateMailContentStaysWithItsMail()
    {
        InProcess();
        MailList box = Page(30, 20);
        foreach (MailVo m in box.GetMailList())
        {
            m.mailType = proto_structs.MailType.SYSTEM_MAIL;
            m.senderInfo = new proto_structs.RpPlayerInfo();
            m.subjectTrans = new TranslateHelper(App.ProxyMgr.ApplicationProxy.ApplicationLocale, null, "", false);
        }
        if (App.ResMgr == null) App.ResMgr = new UnityEngine.GameObject("ResMgr").AddComponent<ResMgr>();
        var dialog = UnityEngine.Object.Instantiate(App.ResMgr.LoadSync<UnityEngine.GameObject>("MailDialog"));
        App.Game.AttachMediator<MailMediator>(dialog, new Tupple<MailList, string>(box, "m30"));
        var view = dialog.GetComponent<MailDialog>();
        UIEventListener.Get(view.btnNext.gameObject).onClick(view.btnNext.gameObject);
        App.SocketMgr.FakeDispatch(common.ResponseId.MAIL_CONTENT, new proto_structs.RpMailContent { reportNotificationId = "m30", mailContent = new proto_structs.MailContent { text = "first" } });
        Assert.Null(box.GetMailVoById("m20").MailContent);
        App.SocketMgr.FakeDispatch(common.ResponseId.MAIL_CONTENT, new proto_structs.RpMailContent { reportNotificationId = "m20", mailContent = new proto_structs.MailContent { text = "second" } });
        Assert.Equal("second", view.lblMailContent.text);
    }

    // A report's content that comes after the reader has gone on to the next report stays off that report.
    [Fact]
    public void LateReportContentStaysWithItsReport()
    {
        InProcess();
        MailList box = Page(30, 20);
        if (App.ResMgr == null) App.ResMgr = new UnityEngine.GameObject("ResMgr").AddComponent<ResMgr>();
        var dialog = UnityEngine.Object.Instantiate(App.ResMgr.LoadSync<UnityEngine.GameObject>("ReportDialog"));
        App.Game.AttachMediator<ReportMediator>(dialog, new Tupple<MailList, string>(box, "m30"));
        var view = dialog.GetComponent<ReportDialog>();
        UIEventListener.Get(view.btnNext.gameObject).onClick(view.btnNext.gameObject);
        App.SocketMgr.FakeDispatch(common.ResponseId.REPORT_CONTENT, new proto_structs.RpReportContent { reportNotificationId = "m30", reportContent = new proto_structs.ReportContent() });
        Assert.Null(box.GetMailVoById("m20").ReportContent);
    }
}
