/*
 * Plain data holders for arena state: full arena status with its opponent list, a reduced form
 * carrying only the two attempt counters, and one squad entry built through a factory.
 */
using System.Collections.Generic;
using proto_structs;

public class ArenaInfo
{
    public int Rank;
    public int Score;
    public int RemainTimes;
    public int PurchaseTimes;
    public long UpdatedAt;
    public long LastFightAt;
    public List<ArenaOpponent> Opponents;
}

public class ArenaSimpleInfo
{
    public int RemainTimes;
    public int PurchaseTimes;
}

public class ArenaSquadInfo
{
    public string GeneralName;
    public string TroopType;
    public int TroopLevel;
    public int TroopQuantity;
    public int pos;

    /// <summary>
    /// Copies each argument into the matching field; troopQty is stored in TroopQuantity.
    /// </summary>
    public static ArenaSquadInfo Create(string generalName, int pos, string troopType, int troopLevel, int troopQty)
    {
        return new ArenaSquadInfo
        {
            GeneralName = generalName,
            pos = pos,
            TroopType = troopType,
            TroopLevel = troopLevel,
            TroopQuantity = troopQty,
        };
    }
}
