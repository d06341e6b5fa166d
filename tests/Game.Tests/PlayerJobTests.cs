using System;
using System.Collections;
using System.IO;
using GDSKit;
using proto_structs;
using Xunit;

public class PlayerJobTests
{
    static void Drain(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
        }
    }

    static void LoadTables()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "player-job-tests-" + Guid.NewGuid().ToString("N")));
        var mgr = new GDSMgr();
        Drain(mgr.StartInit());
        Drain(mgr.InitGDSData());
        Drain(mgr.FinishInit());
    }

    // A skill's upgrade price is the next level's row; at the top level there is nothing left to pay.
    [Fact]
    public void SkillUpgradeCostsComeFromTheNextLevel()
    {
        LoadTables();
        var skills = new SkillGDSProxy();
        SkillFinalInfo first = skills.GetSkillFinalInfo(101, 1);
        Assert.Equal(2000, first.skillUpgradeSilverCost);
        Assert.Equal(2, first.skillUpgradeItemCost);
        Assert.Equal(0, skills.GetSkillFinalInfo(101, SkillGDSProxy.MAX_SKILL_LEVEL).skillUpgradeSilverCost);
    }

    // An equipment attribute is the level's value plus, once starred, the star's increase for that attribute.
    [Fact]
    public void EquipmentAttributeAddsTheStarsIncrease()
    {
        LoadTables();
        var formula = new HardcodeGameFormula();
        int attack = (int)EquipmentPropertyType.ATTACK, life = (int)EquipmentPropertyType.LIFE;
        Assert.Equal(20, formula.CalculateEquipmentProperty(2, 1, 0, 1, attack, 0, 1f, false));
        Assert.Equal(100 + 5, formula.CalculateEquipmentProperty(2, 1, 1, 1, life, 0, 1f, false));
        Assert.Equal(100 + 3, formula.CalculateEquipmentProperty(2, 1, 1, 1, life, 0, 1f, true));
    }

    // Smelting: an equipment gives the star's chance out of 10000, a lucky stone a tenth of it.
    [Fact]
    public void SmeltChanceOfEquipmentAndStone()
    {
        LoadTables();
        var equipment = new EquipmentProxy();
        Assert.Equal(25f, equipment.GetEquipmentPercent(1, 1, EquipmentPostion.HELMET), 3);
        Assert.Equal(2.5f, equipment.GetStonePercent(1, 1, EquipmentPostion.HELMET), 3);
    }
}
