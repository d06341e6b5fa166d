using System;
using System.IO;
using common;
using NetKit;
using proto_structs;
using ProtoBuf;
using SLua;
using UnityEngine;
using Xunit;

// The activities Lua runs, through the program's Lua: a push in, the activity open in the list, its panel, a claim out.
// LuaTests' own collection (xunit's default name for it), so that the two never use the one Lua state at once.
[Collection("Test collection for LuaTests")]
public class LuaActivityTests
{
    static LuaState StartLua()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
        {
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH",
                Path.Combine(Path.GetTempPath(), "lua-tests-" + Guid.NewGuid().ToString("N")));
        }
        if (App.EventMgr == null) App.EventMgr = new EventKit.EventMgr();
        if (App.NewFileMgr == null) App.NewFileMgr = new NewFileManager();
        if (App.ResMgr == null) App.ResMgr = new GameObject("ResMgr").AddComponent<ResMgr>();
        if (LuaGameManager.instance().GetState() == null) LuaGameManager.instance().InitAllManager();
        LuaState state = LuaGameManager.instance().GetState();
        // The server clock at 1000, and the requests kept instead of sent.
        state.doString("activityDataManager.Now = function() return 1000 end; sent = {}; " +
            "LuaNet.Send = function(id, proto, fields) sent[#sent + 1] = {id = id, proto = proto, fields = fields} end");
        return state;
    }

    static void Push(ResponseId id, object message)
    {
        var router = new SocketRouter();
        router.OnNewDownLoadFinish();
        var stream = new MemoryStream();
        Serializer.NonGeneric.Serialize(stream, message);
        router.DealWithSocketData(new ReceiveMsg { data = new SocketData { handleId = (short)id, data = stream.ToArray() } });
    }

    // The panel of type drawn under a fresh parent, and its first row's button tapped.
    static GameObject ShowAndTapFirstRow(LuaState state, ActivityType type)
    {
        LuaTable manager = state.getTable("activityDataManager");
        var parent = new GameObject("SubViewRoot");
        manager.invoke("Show", manager, type, parent);
        GameObject button = parent.transform.GetChild(0).Find("Grid").GetChild(0).Find("btnClaim").gameObject;
        UIEventListener.Get(button).onClick(button);
        return parent.transform.GetChild(0).gameObject;
    }

    static string Text(GameObject root, string path)
    {
        return root.transform.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void ShortTermActivityOpensShowsAndClaims()
    {
        LuaState state = StartLua();
        new ActivityMysteryShopProxy().Init();
        var info = new PlayerShortermActivityInfo { id = "ms1", type = PlayerShortermActivityType.MysteryShop, startTime = 900, endTime = 4600, name = "Mystery week" };
        info.rewardInfoList.Add(new PlayerShortermRewardInfo { param = 3 });
        info.rewardInfoList.Add(new PlayerShortermRewardInfo { param = 10 });
        info.rewardInfoList[0].rewards.Add(new Reward { name = "gold", num = 50 });
        var list = new RpPlayerShortermActivityInfoList();
        list.list.Add(info);
        Push(ResponseId.PLAYER_SHORTERM_ACTIVITY_LIST, list);
        var record = new RpPlayerShortermActivityRecord { record = new PlayerShortermActivityRecord { id = "ms1", process = 5 } };
        Push(ResponseId.PLAYER_SHORTERM_ACTIVITY_RECORD, record);

        ActivityDataManager activities = ActivityDataManager.GetInstance();
        activities.CheckRecreateAll();
        activities.RecreateAllActivities();
        Assert.Equal("Mystery week", activities.GetActivityData(ActivityType.MysteryShop).name);
        Assert.Contains(activities.activityList, a => a.type == ActivityType.MysteryShop);
        Assert.True(activities.HasNotifyHint(ActivityType.MysteryShop));

        GameObject panel = ShowAndTapFirstRow(state, ActivityType.MysteryShop);

        Assert.Equal("Progress: 5", Text(panel, "lblProcess"));
        Assert.Equal("3: gold x50 (claim)", Text(panel, "Grid/Row1/lblText"));
        Assert.Equal("10:  (todo)", Text(panel, "Grid/Row2/lblText"));
        Assert.Equal(3631.0, state.doString("return sent[1].id"));
        Assert.Equal("ms1", state.doString("return sent[1].fields.id"));
        Assert.Equal(0.0, state.doString("return sent[1].fields.pos"));
    }

    [Fact]
    public void LoopChargeOpensShowsAndClaims()
    {
        LuaState state = StartLua();
        new ActivityLoopChargeProxy().Init();
        var info = new SumRechargeActivityInfo { id = "loop1", type = 1, title = "Recharge again", start = 900, tEnd = 4600, currentAmount = 60 };
        info.claimStatus.AddRange(new uint[] { 2, 1 });
        info.rewardsInfoList.Add(new RewardsInfo { amount = 50 });
        info.rewardsInfoList.Add(new RewardsInfo { amount = 100 });
        var list = new RpSumRechargeActivityInfoList();
        list.sumRechargeActivityInfoList.Add(info);
        Push(ResponseId.SUM_RECHARGE_ACTIVITY_LIST, list);

        ActivityDataManager activities = ActivityDataManager.GetInstance();
        activities.CheckRecreateAll();
        activities.RecreateAllActivities();
        Assert.Equal("Recharge again", activities.GetActivityData(ActivityType.LoopCharge).name);
        Assert.Contains(activities.activityList, a => a.type == ActivityType.LoopCharge);
        Assert.True(activities.HasNotifyHint(ActivityType.LoopCharge));

        GameObject panel = ShowAndTapFirstRow(state, ActivityType.LoopCharge);

        Assert.Equal("Recharged: 60", Text(panel, "lblProcess"));
        Assert.Equal("100:  (todo)", Text(panel, "Grid/Row2/lblText"));
        Assert.Equal("RqClaimSumRecharge", state.doString("return sent[#sent].proto"));
        Assert.Equal("loop1", state.doString("return sent[#sent].fields.id"));
    }

    [Fact]
    public void TimeLimitPurchaseOpensShowsAndBuys()
    {
        LuaState state = StartLua();
        new ActivityTimeLimitPurchaseProxy().Init();
        var info = new TimeLimitPurchaseActivityInfo { id = "tl1", startTime = 900, endTime = 4600, title = "Flash sale", discribe = "Two days only", bgImg = "" };
        info.giftInfoList.Add(new TimeLimitRewardsInfo { level = 1, price = 100, discount = 50, limit = 2 });
        info.giftInfoList.Add(new TimeLimitRewardsInfo { level = 2, price = 300, discount = 40, limit = 1 });
        info.buyTimes.AddRange(new uint[] { 1, 1 });
        var list = new RpTimeLimitPurchaseActivityInfoList();
        list.timeLimitPurchaseActivityInfoList.Add(info);
        Push(ResponseId.TIME_LIMIT_PURCHASE_ACTIVITY_LIST, list);

        ActivityDataManager activities = ActivityDataManager.GetInstance();
        activities.CheckRecreateAll();
        activities.RecreateAllActivities();
        Assert.Contains(activities.activityList, a => a.type == ActivityType.TimeLimitPurchase);

        GameObject panel = ShowAndTapFirstRow(state, ActivityType.TimeLimitPurchase);

        Assert.Equal("Flash sale", Text(panel, "lblName"));
        Assert.False(panel.transform.Find("Grid/Row2/btnClaim").gameObject.activeSelf);
        Assert.Equal("RqBuyTimeLimitPurchaseGift", state.doString("return sent[#sent].proto"));
        Assert.Equal(1.0, state.doString("return sent[#sent].fields.level"));
    }
}
