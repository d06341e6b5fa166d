/*
 * Tests the BattleV3 fight simulation and the polygon sprite's fill in process. Fighter builds one
 * fighter input, and Battle puts one troop against a wall and two towers; each battle test sends
 * one instruction to FighterManager.HandleInstruction and then checks fighters by id. The last
 * test fills vertices from a concave polygon and compares them in order.
 */
using BattleV3;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    static FighterInput Fighter(int id, FighterType type, float life)
    {
        var unit = new FighterAttr();
        unit.Set(FighterAttrType.Life, life);
        var input = new FighterInput();
        // Troops get faction 1 and every other type gets faction 2.
        input.Data = new FighterData { ID = id, Type = type, FactionID = type == FighterType.Troop ? 1 : 2, TroopQuantity = 1, UnitAttr = unit };
        // Info takes its own Clone of the attributes, and position x is the id, so the wall stands
        // at (10000, 0).
        input.Info = new FighterInfo { Position = new Vector2(id, 0), Attr = unit.Clone() };
        return input;
    }

    static FighterManager Battle()
    {
        var input = new BattleInput();
        input.AttackerList.Add(Fighter(1, FighterType.Troop, 100));
        // The wall is 10000 and the towers are 20001 and 20002, the ids the dead-wall test looks
        // up.
        input.DefenderList.Add(Fighter(10000, FighterType.Wall, 500));
        input.DefenderList.Add(Fighter(20001, FighterType.Tower, 50));
        input.DefenderList.Add(Fighter(20002, FighterType.Tower, 50));
        var manager = new FighterManager();
        manager.Init(input);
        return manager;
    }

    [Fact]
    public void DamageInstructionChangesTheFightersLife()
    {
        FighterManager manager = Battle();
        var delta = new FighterAttr();
        // The troop starts at life 100, so a delta of -30 gives the 70 asserted below.
        delta.Set(FighterAttrType.Life, -30);
        manager.HandleInstruction(new DamageInstruction
        {
            SelfID = 1,
            SelfState = FighterState.None,
            TargetDeltaAttr = new SkillContext { Attr = delta },
        });

        Assert.Equal(70f, manager.GetFighter(1).Info.Attr.Get(FighterAttrType.Life));
        Assert.True(manager.GetFighter(1).IsAlive);
    }

    [Fact]
    public void DeadWallTakesTheTowersWithIt()
    {
        FighterManager manager = Battle();
        // Only the wall is reported dead, yet the asserts expect both towers gone and the troop
        // kept.
        manager.HandleInstruction(new DeadInstruction { SelfID = 10000, SelfState = FighterState.Dead });

        Assert.Null(manager.GetFighter(10000));
        Assert.Null(manager.GetFighter(20001));
        Assert.Null(manager.GetFighter(20002));
        Assert.NotNull(manager.GetFighter(1));
    }

    // A polygon (the troop's HP mask is one) is cut into quads of neighbouring corners, also when its first corner is
    // concave: the arrow (1,0),(.5,.5),(0,0),(0,1),(1,1) into the quad from (.5,.5) to (1,1) and the triangle left.
    [Fact]
    public void PolygonWithAConcaveFirstCornerIsCutAtNeighbouringCorners()
    {
        var sprite = new GameObject("polygon").AddComponent<PolygonSprite>();
        sprite.pivot = UIWidget.Pivot.BottomLeft;
        // The BottomLeft pivot and a size of 100 scale unit corners to pixels, so (0.5, 0.5)
        // becomes (50, 50).
        sprite.width = sprite.height = 100;
        sprite.AddPolygon(new System.Collections.Generic.List<Vector2> { new Vector2(1, 0), new Vector2(0.5f, 0.5f), new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1) });
        var verts = new BetterList<Vector3>();
        sprite.FillTriangles(verts, new BetterList<Vector2>(), new BetterList<Color32>());
        // The last four vertices are the leftover triangle (100,0), (50,50), (100,100), with
        // (50,50) written twice to fill a quad.
        Assert.Equal(new[] { new Vector3(50, 50), new Vector3(0, 0), new Vector3(0, 100), new Vector3(100, 100),
            new Vector3(100, 0), new Vector3(50, 50), new Vector3(50, 50), new Vector3(100, 100) }, verts);
    }
}
