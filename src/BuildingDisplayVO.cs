using UnityEngine;
using BattleV3;

/// <summary>
/// The health bar of a battle building (wall, tower, stronghold): where it shows and how much life
/// is left.
/// </summary>
public class BuildingDisplayVO
{
    public FighterType type;
    public Vector2 logicPos;
    public Vector2 screenPos;
    public float curHP;
    public float maxHP = 1;

    public void Set(Fighter fighter)
    {
        type = fighter.Data.Type;
        logicPos = fighter.Info.Position;
        screenPos = BattleUtil.LogicPos2ScreenPos(logicPos.x, logicPos.y, 0);
        curHP = fighter.Info.Attr.Get(FighterAttrType.Life);
        maxHP = Mathf.Max(1, fighter.Data.UnitAttr.Get(FighterAttrType.Life) * Mathf.Max(1, fighter.Data.TroopQuantity));
    }

    public void Reset()
    {
        screenPos = Vector2.zero;
        curHP = 0;
        maxHP = 1;
    }
}
