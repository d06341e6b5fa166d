namespace BattleV3
{
    /// <summary>
    /// What a fighter is, fixed for the whole battle: id and side, its troop (type, level, count,
    /// per-unit attributes) and its general.
    /// </summary>
    public class FighterData
    {
        public int ID;
        public int PosInMarchTeam;
        public FighterType Type;
        public int FactionID;
        public string TroopType;
        public bool IsHuman;
        public int TroopLevel;
        public int TroopQuantity;
        public FighterAttr UnitAttr;
        public string GeneralName;
        public int GeneralLevel;
        public uint GeneralEvolveTimes;
    }
}
