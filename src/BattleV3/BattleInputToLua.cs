namespace BattleV3
{
    /// <summary>
    /// One squad as the battle script hands it over (BattlePlayerToLua.AddBattleSquadData): Typ 0
    /// is an attacker, any other a defender.
    /// </summary>
    public class BattleInputToLua
    {
        public int Typ;
        public int UnitQty;
        public float UnitLife;
        public float Attack;
        public float Defense;
        public float MoveSpeed;
        public float AttackSpeed;
        public float Range;
        public float Hit;
        public float Dodge;
        public float Crit;
        public float Impale;
        public int Load;
        public int PosInMarchTeam;
        public int UnitTypeIndex;
    }
}
