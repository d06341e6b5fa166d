/*
 * Holds the display values for one squad card, copied either from a live Fighter or from bare
 * FighterData. Neither Set overload computes screenPos; UpdateUIPos has to be called afterwards to
 * turn logicPos into screen coordinates.
 */
using UnityEngine;
using BattleV3;

/// <summary>
/// 前线的部队显示Vo
/// </summary>
public class SquadDisplayVO
{
    public FighterState curState;//当前状态
    public bool isAttacker;
    public string generalName;
    public int generalLevel;
    public uint generalEvolveTimes;
    public string troopName;
    public int troopLevel;
    public Vector2 logicPos;
    public Vector2 screenPos;
    public bool hasTroopBuff;
    public int troopCount;
    public float curHP;
    public float maxHP;

    public void Set(Fighter fighter)
    {
        this.curState = fighter.StateId;
        // Faction 1 is treated as the attacking side.
        this.isAttacker = fighter.Data.FactionID == 1;
        this.generalName = fighter.Data.GeneralName;
        this.generalLevel = fighter.Data.GeneralLevel;
        this.generalEvolveTimes = fighter.Data.GeneralEvolveTimes;
        this.troopName = fighter.Data.TroopType;
        this.troopLevel = fighter.Data.TroopLevel;
        this.logicPos = fighter.Info.Position;
        this.curHP = fighter.Info.Attr.Get(FighterAttrType.Life);
        // Full HP is one unit's life times the squad size.
        this.maxHP = fighter.Data.UnitAttr.Get(FighterAttrType.Life) * fighter.Data.TroopQuantity;
        // troop count
        troopCount = Mathf.CeilToInt(curHP / fighter.Data.UnitAttr.Get(FighterAttrType.Life));
        // Living units are the HP divided by one unit's life, rounded up and capped at the squad
        // size. For example, life 100, size 10 and 250 HP give 3.
        troopCount = Mathf.Min(troopCount, fighter.Data.TroopQuantity);
        // The buff marker shows only while casting a skill at a target that still exists, when
        // TroopProxy reports 1 for this troop type against the target's.
        if (fighter.StateId == FighterState.CastSkill)
        {
            CastSkillState curstate = fighter.currentState as CastSkillState;
            Fighter target = BattlePlayer.Instance.FighterManager.GetFighter(curstate.TargetID);
            if (target != null)
            {
                int effect = TroopProxy.GetTroopBuff(troopName, target.Data.TroopType);
                this.hasTroopBuff = effect == 1;
            }
            else
            {
                this.hasTroopBuff = false;
            }

        }
        else
        {
            this.hasTroopBuff = false;
        }
    }

    public void Set(FighterData data)
    {
        this.isAttacker = data.FactionID == 1;
        this.generalName = data.GeneralName;
        this.generalLevel = data.GeneralLevel;
        this.generalEvolveTimes = data.GeneralEvolveTimes;
        this.troopName = data.TroopType;
        this.troopLevel = data.TroopLevel;
        // PosInMarchTeam is shifted down by one before conversion, then the result is moved 250
        // units to the right.
        this.logicPos = BattleUtil.FighterID2LogicPos(data.PosInMarchTeam - 1, false) + Vector2.right * 250;//表头向右偏移
        // Setting HP to 1 of 1 makes the bar read full.
        this.curHP = 1;
        this.maxHP = 1;
    }

    public void UpdateUIPos()
    {
        this.screenPos = BattleUtil.LogicPos2ScreenPos(this.logicPos.x, this.logicPos.y, 0);
    }

    public void Reset()
    {
        this.isAttacker = false;
        this.generalName = string.Empty;
        this.generalLevel = 0;
        this.generalEvolveTimes = 0;
        this.troopName = string.Empty;
        this.screenPos = Vector2.zero;
        this.curHP = 0;
        // maxHP stays at 1, so the HP ratio comes out as 0 rather than dividing by zero.
        this.maxHP = 1;
    }
}
