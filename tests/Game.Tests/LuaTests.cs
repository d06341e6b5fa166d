using System;
using System.Collections.Generic;
using System.IO;
using BattleV3;
using NetKit;
using proto_structs;
using ProtoBuf;
using SLua;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class LuaTests
{
    readonly ITestOutputHelper output;

    public LuaTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    // A chunk calls LuaEventManager.PostCSEvent through the binding Lua_LuaEventManager.reg made:
    // the table it passes reaches ActivityLuaManager, whose keys arrive as Lua numbers.
    [Fact]
    public void LuaChunkCallsTheBoundStatic()
    {
        LuaState state = new LuaState();
        try
        {
            Lua_LuaEventManager.reg(state.L);
            state.doString("LuaEventManager.PostCSEvent('updateActivityOpen', {[20] = true})");

            Assert.True(ActivityLuaManager.GetInstance().GetOpen(ActivityType.Arena));
        }
        finally
        {
            state.Dispose();
        }
    }

    // The game's own start of Lua: LuaGameManager binds BindCustom's types and runs LuaMain, listed by ResMgr.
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
        return LuaGameManager.instance().GetState();
    }

    static BattleInputToLua Squad(int typ, int pos, int qty, float life, float attack, float defense, float speed, float range, float interval)
    {
        return new BattleInputToLua { Typ = typ, PosInMarchTeam = pos, UnitQty = qty, UnitLife = life, Attack = attack, Defense = defense,
            MoveSpeed = speed, Range = range, AttackSpeed = interval, Hit = 1, Crit = 0.1f, Impale = 0.1f };
    }

    // OnStartBattleServer as BattleViewNew.CallLuaBattle calls it; then its instructions replayed through BattleV3 on
    // the fighters BattlePlayerToLua makes of the troops (places 1-10), with the other defenders given.
    FighterManager Battle(List<BattleInputToLua> inputs, string battleId, ulong createdAt, out Dictionary<string, object> result,
        params FighterInput[] others)
    {
        result = new Dictionary<string, object>();
        foreach (LuaTable.TablePair pair in (LuaTable)StartLua().getFunction("OnStartBattleServer").call(inputs, battleId, createdAt))
            result[(string)pair.key] = pair.value;
        var list = (List<Instruction>)result["list"];
        output.WriteLine("{0}: winner {1}, losses {2}/{3}, {4} ticks, {5} instructions", battleId, result["winner"],
            result["attackerLosses"], result["defenderLosses"], result["ticks"], list.Count);

        BattlePlayerToLua.ClearBattleSquadData();
        inputs.FindAll(s => s.PosInMarchTeam >= 1 && s.PosInMarchTeam <= 10).ForEach(BattlePlayerToLua.AddBattleSquadData);
        BattlePlayerToLua.battleInput.DefenderList.AddRange(others);
        var fighters = new FighterManager();
        fighters.Init(BattlePlayerToLua.battleInput);
        var instructions = new InstructionManager();
        instructions.Init(list);
        for (float t = 0; !instructions.NoMoreInstruction; t += BaseState.TickSeconds)
        {
            for (Instruction i = instructions.GetAvailableInstruction(t); i != null; i = instructions.GetAvailableInstruction(t))
                fighters.HandleInstruction(i);
            fighters.Update(BaseState.TickSeconds);
        }
        return fighters;
    }

    [Fact]
    public void BattleGoesToTheSideTheFiguresFavourAndReplays()
    {
        var inputs = new List<BattleInputToLua> { Squad(0, 1, 100, 100, 30, 10, 90, 60, 1.4f), Squad(1, 1, 60, 100, 30, 10, 90, 60, 1.4f) };

        Dictionary<string, object> result;
        FighterManager fighters = Battle(inputs, "b1", 7, out result);

        Assert.Equal(0.0, result["winner"]);
        Assert.Equal(60.0, result["defenderLosses"]);
        Assert.InRange((double)result["attackerLosses"], 1, 99);
        Assert.Null(fighters.GetFighter(101));
        Assert.True(fighters.GetFighter(1).IsAlive);
    }

    // A squad walking up to an enemy that stands still stops within its range and attacks: the last step left it a
    // rounding error short of its range, so it walked a hair a tick and never attacked until time was up.
    [Fact]
    public void WalkerStopsWithinItsRangeAndAttacks()
    {
        var inputs = new List<BattleInputToLua> { Squad(0, 1, 100, 100, 30, 0, 90, 60, 1), Squad(1, 2, 10, 100, 0, 0, 0, 60, 1) };

        Dictionary<string, object> result;
        Battle(inputs, "b1", 7, out result);

        Assert.Equal(0.0, result["winner"]);
    }

    // The tutorial's battle (PrepareFTEBattle): its id and time, a wall and a tower behind the defending troop; the same
    // inputs give the same battle.
    [Fact]
    public void TutorialBattleHoldsTheWallAndRepeats()
    {
        var inputs = new List<BattleInputToLua> { Squad(0, 1, 1100, 472, 51, 35, 90, 60, 1.43f), Squad(1, 1, 1200, 359, 70, 23, 135, 60, 1.43f),
            Squad(1, 0, 1, 10000000, 0, 0, 0, 0, 0), Squad(1, 20001, 1, 1, 1, 0, 0, 1500, 1175) };
        var wall = new FighterInput { Data = BattleInput.CreateWallData(10000, 10000000), Info = BattleInput.CreateWallInfo(1400, 0, 10000000) };
        var tower = new FighterInput { Data = BattleInput.CreateTowerData(23, 1, 1175, 1500, 1, 0, 0, 0), Info = BattleInput.CreateTowerInfo(23, 1, 1175, 1500, 1, 0, 0, 0) };

        Dictionary<string, object> first, second;
        FighterManager fighters = Battle(inputs, "ftebattle", 1024, out first, wall, tower);
        Battle(inputs, "ftebattle", 1024, out second, wall, tower);

        Assert.Equal(1.0, first["winner"]);
        Assert.Null(fighters.GetFighter(1));
        Assert.NotNull(fighters.GetFighter(10000));
        Assert.Equal(first["ticks"], second["ticks"]);
        Assert.Equal(first["attackerLosses"], second["attackerLosses"]);
        Assert.Equal(first["defenderLosses"], second["defenderLosses"]);
    }

    [Fact]
    public void HijackTakesTheRatioOfTheUnprotected()
    {
        LuaTable hijack = StartLua().getTable("hijackFormula");

        Assert.Equal(250.0, hijack.invoke("CalculateHijackRescource", 1000ul, 25));
    }

    // A response listed in Config/LuaCareResponseConfig goes from SocketRouter to OnProtobufCallBack, which decodes it
    // through LuaUtils and hands it to its handler.
    [Fact]
    public void LuaCaredResponseReachesItsHandler()
    {
        LuaState state = StartLua();
        var router = new SocketRouter();
        router.OnNewDownLoadFinish();
        var stream = new MemoryStream();
        var rp = new RpFortuneWheelDrawResultList();
        rp.posList.AddRange(new[] { 3, 7 });
        Serializer.Serialize(stream, rp);

        router.DealWithSocketData(new ReceiveMsg { data = new SocketData { handleId = (short)common.ResponseId.FORTUNE_WHEEL_REWARDS_RESULT_LIST, data = stream.ToArray() } });

        Assert.Equal(7.0, state.doString("return LuaData.FORTUNE_WHEEL_REWARDS_RESULT_LIST.posList:getItem(1)"));
    }
}
