namespace BattleV3
{
    /// <summary>
    /// The attributes of a fighter; the numbers are those the Lua binding gives.
    /// </summary>
    public enum FighterAttrType
    {
        Life = 0,
        Attack = 1,
        Defense = 2,
        AttackSpeed = 3,
        MoveSpeed = 4,
        Range = 5,
        Hit = 6,
        Dodge = 7,
        Crit = 8,
        Impale = 9,
    }
}
