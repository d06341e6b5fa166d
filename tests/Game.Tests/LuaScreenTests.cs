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
public class LuaScreenTests
{
    readonly LuaState lua;

    public LuaScreenTests()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
        {
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "lua-screens-" + Guid.NewGuid().ToString("N")));
        }
        if (App.EventMgr == null) App.EventMgr = new EventKit.EventMgr();
        if (App.NewFileMgr == null) App.NewFileMgr = new NewFileManager();
        if (App.ResMgr == null) App.ResMgr = new GameObject("ResMgr").AddComponent<ResMgr>();
        if (App.GUIMgr == null)
        {
            GUIMgr gui = new GameObject("GUIMgr").AddComponent<GUIMgr>();
            gui.uiContainer = new GameObject("uiContainer");
            App.GUIMgr = gui;
        }
        LuaGameManager manager = new LuaGameManager();
        manager.InitAllManager();
        lua = manager.GetState();
        lua.doString("LuaNetWorkManager.SendProto = function(id, seqNum, data, mask, ok) Sent = {id = id, data = data, ok = ok} end");
    }

    // A response as the router hands it to Lua.
    void Push(ResponseId id, object message)
    {
        var stream = new MemoryStream();
        Serializer.NonGeneric.Serialize(stream, message);
        lua.getFunction("OnProtobufCallBack").call((int)id, new ByteArray(stream.ToArray()));
    }

    // The last request: its RequestId, and its body as T.
    T Sent<T>(RequestId id)
    {
        Assert.Equal((double)(int)id, Convert.ToDouble(lua.doString("return Sent.id")));
        return Serializer.Deserialize<T>(new MemoryStream(((ByteArray)lua.doString("return Sent.data")).data));
    }

    // The Lua event, the tap on the path under the screen, and the success of the request it sent.
    void Event(string name, params object[] args)
    {
        object[] all = new object[args.Length + 1];
        all[0] = name;
        args.CopyTo(all, 1);
        lua.getFunction("OnLuaEvent").call(all);
    }

    GameObject Find(string path)
    {
        Transform t = App.GUIMgr.uiContainer.transform.Find(path);
        Assert.NotNull(t);
        return t.gameObject;
    }

    void Tap(string path)
    {
        GameObject go = Find(path);
        UIEventListener.Get(go).onClick(go);
    }

    string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    void Answer()
    {
        lua.doString("Sent.ok()");
    }

    [Fact]
    public void TradePortDrawsTheChosenResource()
    {
        var index = new RpTradePortIndex { freeTimes = 1, vipTimes = 0 };
        index.baseValue.Add(new TradePortBaseValue { resType = ResourceType.RES_FOOD, value = 500 });
        index.baseValue.Add(new TradePortBaseValue { resType = ResourceType.RES_WOOD, value = 400 });
        Push(ResponseId.TRADE_PORT_INDEX, index);

        Event("tradePort", new object[] { null });
        Assert.Equal("wood", Text("TradePortLayout/list/item2/lblName"));
        Tap("TradePortLayout/list/item2/btn");
        RqDrawTradePort rq = Sent<RqDrawTradePort>(RequestId.H_POST_TRADE_PORT_DRAW);
        Push(ResponseId.TRADE_PORT_DRAW, new RpDrawTradePortResult { multiple = 3 });
        Answer();

        Assert.Equal(ResourceType.RES_WOOD, rq.resType);
        Assert.Equal(0u, rq.costType);
        Assert.Equal("wood x3", Text("TradePortLayout/lblResult"));
    }
}
