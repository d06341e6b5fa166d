using System.Collections.Generic;
using UnityEngine;
using BattleV3;

/// <summary>
/// What the battle UI shows, kept in step with the battle by BattleUIManager: one entry per
/// squad and per building (by fighter id), the troop totals of both sides and the time left.
/// </summary>
public class BattleUIProxy : Proxy
{
    public Dictionary<int, SquadDisplayVO> squadsInfo = new Dictionary<int, SquadDisplayVO>();
    public Dictionary<int, BuildingDisplayVO> buildingsInfo = new Dictionary<int, BuildingDisplayVO>();
    public Color colorAttacker;
    public Color colorDefender;
    public float attackerTroopsMaxHP;
    public float defenderTroopsMaxHP;
    public float attackerTroopsCurHP;
    public float defenderTroopsCurHP;
    public int battleSecondLeft = -1;

    public override void DoInit()
    {
    }

    public override void DoDestroy()
    {
        Dispose();
    }

    /// <summary>
    /// Takes the fighters of the battle just prepared: troops become squads, walls, towers and
    /// strongholds buildings.
    /// </summary>
    public void SetData()
    {
        Dispose();
        BattlePlayer.Instance.FighterManager.ForeachFighter(fighter =>
        {
            if (fighter.Data.Type == FighterType.Troop)
            {
                var vo = new SquadDisplayVO();
                vo.Set(fighter);
                vo.UpdateUIPos();
                squadsInfo[fighter.Data.ID] = vo;
            }
            else
            {
                var vo = new BuildingDisplayVO();
                vo.Set(fighter);
                buildingsInfo[fighter.Data.ID] = vo;
            }
        });
    }

    /// <summary>
    /// Takes the defending squads shown in the parade before a battle.
    /// </summary>
    public void SetParadeData(List<FighterInput> inputs)
    {
        Dispose();
        foreach (FighterInput input in inputs)
        {
            var vo = new SquadDisplayVO();
            vo.Set(input.Data);
            vo.UpdateUIPos();
            squadsInfo[input.Data.ID] = vo;
        }
    }

    public void Dispose()
    {
        squadsInfo.Clear();
        buildingsInfo.Clear();
        attackerTroopsMaxHP = 0;
        defenderTroopsMaxHP = 0;
        attackerTroopsCurHP = 0;
        defenderTroopsCurHP = 0;
        battleSecondLeft = -1;
    }
}
