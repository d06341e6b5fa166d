using System;
using System.Collections.Generic;
using System.IO;
using BattleV3;
using SLua;
using UnityEngine;
using Xunit;

public class BattleRuleTests
{
    // A squad walking up to an enemy that stands still stops within its range and attacks (the Lua battle): the last
    // step left it a rounding error short of its range, so it walked a hair a tick and never attacked until time was up.
    [Fact]
    public void WalkerStopsWithinItsRangeAndAttacks()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "battle-rules-" + Guid.NewGuid().ToString("N")));
        if (App.EventMgr == null) App.EventMgr = new EventKit.EventMgr();
        if (App.NewFileMgr == null) App.NewFileMgr = new NewFileManager();
        if (App.ResMgr == null) App.ResMgr = new GameObject("ResMgr").AddComponent<ResMgr>();
        if (LuaGameManager.instance().GetState() == null) LuaGameManager.instance().InitAllManager();
        var inputs = new List<BattleInputToLua>
        {
            new BattleInputToLua { Typ = 0, PosInMarchTeam = 1, UnitQty = 100, UnitLife = 100, Attack = 30, MoveSpeed = 90, Range = 60, AttackSpeed = 1, Hit = 1 },
            new BattleInputToLua { Typ = 1, PosInMarchTeam = 2, UnitQty = 10, UnitLife = 100, Range = 60, AttackSpeed = 1, Hit = 1 },
        };

        var result = (LuaTable)LuaGameManager.instance().GetState().getFunction("OnStartBattleServer").call(inputs, "b1", 7ul);

        Assert.Contains(result, p => (string)p.key == "winner" && (double)p.value == 0);
    }
}
