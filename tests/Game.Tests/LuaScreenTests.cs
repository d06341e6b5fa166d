using System;
using System.IO;
using common;
using proto_structs;
using ProtoBuf;
using SLua;
using UnityEngine;
using Xunit;

// The screens Lua draws, through the program's Lua (a LuaGameManager of their own): the event opens the screen, a tap
// sends the request with what was chosen, and the answer shows. Requests are kept in Lua's Sent instead of sent.
// In LuaTests' collection (xunit names a class's own one so), as both use the same ResMgr and GUI, one test at a time.
[Collection("Test collection for LuaTests")]
public class LuaScreenTests
{
    /// <summary>
    /// The Lua state of this test's own manager. xunit builds a new instance for each test, so each
    /// test gets a fresh state.
    /// </summary>
    readonly LuaState lua;

    public LuaScreenTests()
    {
        // The variable is only set when it is empty, so a path given by the environment or by an
        // earlier test in this process is kept.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
        {
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "lua-screens-" + Guid.NewGuid().ToString("N")));
        }
        // App's managers are static and shared by every test in the process; each is created only
        // when missing, so later tests reuse the first ones.
        if (App.EventMgr == null) App.EventMgr = new EventKit.EventMgr();
        if (App.NewFileMgr == null) App.NewFileMgr = new NewFileManager();
        if (App.ResMgr == null) App.ResMgr = new GameObject("ResMgr").AddComponent<ResMgr>();
        if (App.GUIMgr == null) App.GUIMgr = new GameObject("GUIMgr").AddComponent<GUIMgr>();
        // The container is replaced on every construction, so Find under it sees only screens this
        // test opened. The old container is not destroyed here.
        App.GUIMgr.uiContainer = new GameObject("uiContainer");
        // This is a new LuaGameManager rather than LuaGameManager.instance(), so the stubbed
        // globals below stay in this test's state.
        LuaGameManager manager = new LuaGameManager();
        manager.InitAllManager();
        lua = manager.GetState();
        // The stubs are installed after InitAllManager so they replace whatever LuaMain defined.
        // Each request overwrites Sent, so only the latest one can be read. CSEvent[1] is the
        // event's name and the following entries are its arguments.
        lua.doString("LuaNetWorkManager.SendProto = function(id, seqNum, data, mask, ok) Sent = {id = id, data = data, ok = ok} end " +
            "LuaEventManager.PostCSEvent = function(...) CSEvent = {...} end");
    }

    // The game data table as GDSMgr loads it.
    static void Table(Type table)
    {
        // The file name comes from the type's name: GDSKit.game_level reads
        // NewFileSystem/Data/GDS/game_level.csv. The static Initialize is found by reflection and
        // invoked with no target.
        string csv = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "NewFileSystem/Data/GDS/" + table.Name + ".csv"));
        table.GetMethod("Initialize").Invoke(null, new object[] { GDSKit.CSVParser.ParseRows(csv) });
    }

    // A response as the router hands it to Lua.
    void Push(ResponseId id, object message)
    {
        // NonGeneric serialization is used because the message's type is only known at run time.
        // The bytes are wrapped in a ByteArray and passed with the numeric response id.
        var stream = new MemoryStream();
        Serializer.NonGeneric.Serialize(stream, message);
        lua.getFunction("OnProtobufCallBack").call((int)id, new ByteArray(stream.ToArray()));
    }

    // The last request: its RequestId, and its body as T.
    T Sent<T>(RequestId id)
    {
        // Lua hands numbers back as doubles, so the id is compared as one. A wrong id fails here,
        // before the body is decoded.
        Assert.Equal((double)(int)id, Convert.ToDouble(lua.doString("return Sent.id")));
        return Serializer.Deserialize<T>(new MemoryStream(((ByteArray)lua.doString("return Sent.data")).data));
    }

    // The Lua event as PostLuaEvent passes it, a tap on a path under the GUI container, the success of the request.
    void Event(string name, params object[] args)
    {
        // For example, Event("dailyActivity", "kingdom") calls OnLuaEvent("dailyActivity",
        // "kingdom").
        object[] all = new object[args.Length + 1];
        all[0] = name;
        args.CopyTo(all, 1);
        lua.getFunction("OnLuaEvent").call(all);
    }

    GameObject Find(string path)
    {
        // The path is relative to the container. The assert turns a missing object into a clear
        // failure instead of a null reference later.
        Transform t = App.GUIMgr.uiContainer.transform.Find(path);
        Assert.NotNull(t);
        return t.gameObject;
    }

    void Tap(string path)
    {
        GameObject go = Find(path);
        // The listener's onClick is invoked directly, so an object whose listener has no click
        // handler throws here.
        UIEventListener.Get(go).onClick(go);
    }

    string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    void Answer()
    {
        // Tests push the response before calling this, so the screen's refresh after the
        // acknowledgement already sees the new data.
        lua.doString("Sent.ok()");
    }

    [Fact]
    public void TradePortDrawsTheChosenResource()
    {
        var index = new RpTradePortIndex { freeTimes = 1, vipTimes = 0 };
        index.baseValue.Add(new TradePortBaseValue { resType = ResourceType.RES_FOOD, value = 500 });
        index.baseValue.Add(new TradePortBaseValue { resType = ResourceType.RES_WOOD, value = 400 });
        Push(ResponseId.TRADE_PORT_INDEX, index);

        // A lone null passed to a params array would make args itself null, so the one null
        // argument is wrapped in an array.
        Event("tradePort", new object[] { null });
        Assert.Equal("wood", Text("TradePortLayout/list/item2/lblName"));
        Tap("TradePortLayout/list/item2/btn");
        RqDrawTradePort rq = Sent<RqDrawTradePort>(RequestId.H_POST_TRADE_PORT_DRAW);
        // rq was decoded before this push. The asserts on it come last only to keep the checks
        // together.
        Push(ResponseId.TRADE_PORT_DRAW, new RpDrawTradePortResult { multiple = 3 });
        Answer();

        Assert.Equal(ResourceType.RES_WOOD, rq.resType);
        Assert.Equal(0u, rq.costType);
        Assert.Equal("wood x3", Text("TradePortLayout/lblResult"));
    }

    // A login reward with nothing in it opens no screen and lets the login's pop-ups come at once.
    [Fact]
    public void EmptyOfflineRewardIsClaimedWithoutAScreen()
    {
        // The login reward has no entries. The expected CSEvent lets the login's pop-ups proceed
        // with no screen made.
        Push(ResponseId.PLAYER_IDLE_REWARD, new RpIdleRewardList { typ = IdleRewardType.R_LOGIN });
        Event("firstEnterCity", true, 1, "string");

        Assert.Equal("ClaimedOfflineReward", lua.doString("return CSEvent[1]"));
        // transform.Find is used directly because the Find helper asserts that the object exists.
        Assert.Null(App.GUIMgr.uiContainer.transform.Find("OfflineRewardLayout"));
    }

    [Fact]
    public void GameLevelChallengesTheCurrentLevel()
    {
        // The level table must be loaded before the screen lists levels. With currentMission 2,
        // item1 reads "passed" and item2 is the current level.
        Table(typeof(GDSKit.game_level));
        Push(ResponseId.PLAYER_MISSION_INFO, new RpMissionInfo { currentMission = 2 });

        Event("showGameLevelLayout");
        Assert.Equal("passed", Text("GameLevelLayout/list/item1/lblInfo"));
        Tap("GameLevelLayout/list/item2/btn");

        Assert.Equal("current", Text("GameLevelLayout/list/item2/lblInfo"));
        // The challenge goes out as a C# event carrying level 2, not as a request, so nothing is
        // read from Sent.
        Assert.Equal("ChallengeGameLevel", lua.doString("return CSEvent[1]"));
        Assert.Equal(2.0, Convert.ToDouble(lua.doString("return CSEvent[2]")));
    }

    [Fact]
    public void DailyKingdomQuestIsClaimedWhenCompleted()
    {
        // q2 at position 1 is the completed quest, so the claim button is on item2 and the request
        // carries position 1.
        var list = new RpDailyKingdomQuests { score = 0, takenQty = 2, freeQty = 1 };
        list.quests.Add(new DailyKingdomQuest { questId = "q1", position = 0, curProcess = 0, maxProcess = 5, status = DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_NONE });
        list.quests.Add(new DailyKingdomQuest { questId = "q2", position = 1, curProcess = 5, maxProcess = 5, status = DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_COMPLETED });
        Push(ResponseId.DAILY_KINGDOM_QUEST_LIST, list);

        Event("dailyActivity", "kingdom");
        Assert.Equal("claim", Text("DailyActivityLayout/list/item2/btn/lblBtn"));
        Tap("DailyActivityLayout/list/item2/btn");
        RqDailyKingdomQuestOperation rq = Sent<RqDailyKingdomQuestOperation>(RequestId.H_CLAIM_DAILY_KINGDOM_QUEST);
        // The same list object is changed and pushed again. Each push serializes it at that
        // moment, so the first push is unaffected.
        list.score = 3;
        list.quests.RemoveAt(1);
        Push(ResponseId.DAILY_KINGDOM_QUEST_LIST, list);
        Answer();

        Assert.Equal("q2", rq.questId);
        Assert.Equal(1u, rq.position);
        // The label takes score 3, takenQty 2 and freeQty 1 from the second push.
        Assert.Equal("stars 3 taken 2 free refresh 1", Text("DailyActivityLayout/lblInfo"));
        Assert.False(Find("DailyActivityLayout/list/item2").activeSelf);
    }

    [Fact]
    public void LuckyDrawDrawsFreeWhileFreeDrawsLast()
    {
        // The lucky_draw table supplies the draw rows; superluckydraw is the second one.
        Table(typeof(GDSKit.lucky_draw));

        Event("luckyDrawShow", true);
        Assert.Equal("superluckydraw", Text("LuckyDrawLayout/list/item2/lblName"));
        Tap("LuckyDrawLayout/list/item2/btn");
        RqDrawLucky rq = Sent<RqDrawLucky>(RequestId.H_DRAW_LUCKY);
        var records = new RpLuckDrawRecords();
        records.recs.Add(new LuckDrawRecord { type = "superluckydraw", drawTimes = 1, dayDrawTimes = 1 });
        Push(ResponseId.LUCKY_DRAW_RECORDS, records);
        Answer();

        Assert.Equal("superluckydraw", rq.type);
        Assert.Equal(1, rq.times);
        Assert.Equal(LuckDrawPrice.PRICE_FREE, rq.ptype);
        Assert.Equal("draws 1", Text("LuckyDrawLayout/list/item2/lblInfo"));
    }

    [Fact]
    public void FortuneWheelShowsThePlacesWon()
    {
        var wheels = new RpFortuneWheelInfoList();
        // w1 has one free spin, so the draw is sent as free. Its closeAt lies far ahead, which
        // keeps it open.
        wheels.list.Add(new FortuneWheelInfo { id = "w1", name = "Wheel", freeTimes = 1, costPertime = 100, openAt = 1, closeAt = 4000000000 });
        wheels.list.Add(new FortuneWheelInfo { id = "w2", name = "Gold wheel", freeTimes = 0, costPertime = 300 });
        Push(ResponseId.FORTUNE_WHEEL_LIST, wheels);
        // The list's push alone posts the status event with true, before any screen is opened.
        Assert.Equal(true, lua.doString("return CSEvent[1] == 'uptadeFortuneWheelStatus' and CSEvent[2]"));

        Event("gotoLuckyTurnTable", new object[] { null });
        Tap("LuckyDrawLayout/list/item1/btn");
        RqDrawFortuneWheel rq = Sent<RqDrawFortuneWheel>(RequestId.H_POST_DRAW_FORTUNE_WHEEL);
        var result = new RpFortuneWheelDrawResultList();
        result.posList.Add(3);
        Push(ResponseId.FORTUNE_WHEEL_REWARDS_RESULT_LIST, result);
        // With posList holding 3 and w1's free spins now 0, the screen reads "won 3" and the row
        // "free 0 cost 100".
        Push(ResponseId.FORTUNE_WHEEL_FREE_TIMES, new RpFortuneWheelFreeTimes { id = "w1", freeTimes = 0 });
        Answer();

        Assert.Equal("w1", rq.id);
        Assert.True(rq.isFree);
        Assert.Equal("won 3", Text("LuckyDrawLayout/lblInfo"));
        Assert.Equal("free 0 cost 100", Text("LuckyDrawLayout/list/item1/lblInfo"));
    }

    [Fact]
    public void AllianceGiftIsClaimedThenDeletable()
    {
        var list = new RpAllianceGiftList();
        list.lists.Add(new proto_structs.AllianceGift { giftId = "g1", giftName = "Chest", from = "Ann", startAt = 100, status = ClaimButtonStatus.CanClaim });
        list.lists.Add(new proto_structs.AllianceGift { giftId = "g2", giftName = "Box", from = "Bob", startAt = 200, status = ClaimButtonStatus.HasClaim });
        Push(ResponseId.ALLIANCE_GIFT_LIST, list);

        Event("showAllianceGiftsLayout");
        // Opening the screen requests the gift list. Its acknowledgement reports 200, the newer of
        // the two startAt values, as the latest gift read.
        Sent<RqData>(RequestId.H_GET_ALLIANCE_GIFT_LIST);
        Answer();
        Assert.Equal("uptadeReadLatestAllianceGift", lua.doString("return CSEvent[1]"));
        Assert.Equal(200.0, Convert.ToDouble(lua.doString("return CSEvent[2]")));
        Tap("AllianceGiftsLayout/list/item1/btn");
        RqAllianceGiftOperation rq = Sent<RqAllianceGiftOperation>(RequestId.H_CLAIM_ALLIANCE_GIFT);
        // Only g1's status changes. It is sent back in an update push, after which the row's
        // button reads "delete".
        list.lists[0].status = ClaimButtonStatus.HasClaim;
        Push(ResponseId.UPDATE_ALLIANCE_GIFT, new RpUpdateAllianceGift { gift = list.lists[0] });
        Answer();

        Assert.Equal("g1", rq.giftId);
        Assert.Equal("delete", Text("AllianceGiftsLayout/list/item1/btn/lblBtn"));
        Event("showAllianceGiftInfo", new System.Collections.Generic.Dictionary<string, object> { { "giftConfig", new GDSKit.alliance_gift { alliance_gift_name = "gift_chest" } } });
        Assert.Equal("gift_chest", Text("AllianceGiftInfoLayout/lblName"));
    }

    [Fact]
    public void EventCenterLeadsToItsEventsAndOpensByLayoutName()
    {
        // The level table is needed because the fourth entry opens GameLevelLayout.
        Table(typeof(GDSKit.game_level));

        Event("eventcenter", new object[] { null });
        Assert.Equal("campaign", Text("EventCenterLayout/list/item4/lblName"));
        Tap("EventCenterLayout/list/item4/btn");
        Assert.True(Find("GameLevelLayout").activeSelf);
        Assert.False(Find("EventCenterLayout").activeSelf);
        // openLayout with a layout name reopens the hidden event center.
        Event("openLayout", "EventCenterLayout", null);

        Assert.True(Find("EventCenterLayout").activeSelf);
    }
}

// The Lua screens reached from the city through the Player and the game server's stand-in.
[Collection("GameServer")]
public class LuaScreenPlayerTests
{
    /// <summary>
    /// Object paths in the Player's tree are rooted under this prefix.
    /// </summary>
    const string UI = "GUIMgr(Clone)/uiContainer/";

    // The trade station's HUD opens the trade port; a draw of wood shows the multiple and the free draw used.
    [Fact]
    public void TradePortFromItsHud()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("tap " + UI + "HUD(Clone)/HUDRoot/TradeStationHUD");
            s.WaitFor("lblName [UILabel text=\"wood\"]", 20, UI + "TradePortLayout");
            s.Type("wait 1");
            s.Type("tap " + UI + "TradePortLayout/list/item2/btn");
            string shown = s.WaitFor("wood x2", 20, UI + "TradePortLayout");

            Assert.Contains("lblInfo [UILabel text=\"free 0 vip 0\"]", shown);
            Assert.Contains("GameServer: H_POST_TRADE_PORT_DRAW", s.ServerOutput);
        }
    }

    // The login shows what was earned offline; a buy brings it once more; the claim closes it and, the server having
    // said the first pay is paid and not claimed, the first-pay notice follows.
    [Fact]
    public void OfflineRewardAtLoginThenTheFirstPayNotice()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string shown = s.WaitFor("buy (3 left)", 20, UI + "OfflineRewardLayout");
            Assert.Contains("lblInfo [UILabel text=\"300\"]", shown);
            Assert.Contains("lblName [UILabel text=\"general exp\"]", shown);
            s.Type("tap " + UI + "OfflineRewardLayout/btnBuy");
            s.WaitFor("lblName [UILabel text=\"speedup_5m\"]", 20, UI + "OfflineRewardLayout");
            s.Server("push PAYMENT_STATUS {\"frStatus\": \"NOT_CLAIMED\"}");
            // Waiting for the first-pay menu before claiming ensures the status has arrived, so
            // the claim can be followed by the notice.
            s.WaitFor("FirstPayMenu(Clone)", 30, UI + "MainChrome(Clone)/TopLeftMenu/gridItem");
            s.Type("wait 1");
            s.Type("tap " + UI + "OfflineRewardLayout/btnClaim");

            s.WaitFor("ActivityFirstPayDlg(Clone)", 20, UI + "DialogMask(Clone)");
            // A closed layout is still in the tree, shown as inactive.
            Assert.Contains("OfflineRewardLayout (inactive)", s.Show(UI + "OfflineRewardLayout"));
            Assert.Contains("GameServer: H_POST_BUY_PLAYER_IDLE_REWARD", s.ServerOutput);
        }
    }

    // The daily activity menu opens the activity points; the kingdom tab claims a completed quest.
    [Fact]
    public void DailyActivityFromItsMenu()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("tap " + UI + "MainChrome(Clone)/TopLeftMenu/gridItem/DailyActivityMenu(Clone)");
            s.WaitFor("lblInfo [UILabel text=\"points 30\"]", 20, UI + "DailyActivityLayout");
            s.Type("tap " + UI + "DailyActivityLayout/btnKingdom");
            s.WaitFor("lblBtn [UILabel text=\"claim\"]", 20, UI + "DailyActivityLayout/list/item2");
            s.Type("wait 1");
            s.Type("tap " + UI + "DailyActivityLayout/list/item2/btn");

            s.WaitFor("lblInfo [UILabel text=\"stars 3 taken 1 free refresh 1\"]", 20, UI + "DailyActivityLayout");
            Assert.Contains("GameServer: H_CLAIM_DAILY_KINGDOM_QUEST", s.ServerOutput);
        }
    }
}
