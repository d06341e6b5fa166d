namespace BattleV3
{
    /// <summary>
    /// Where a battle is watched. The order indexes BattleSpectatorModule's workers. NORMAL is the
    /// player's own city seen as usual, attacker red and defender blue.
    /// </summary>
    public enum WatchType
    {
        SELF_CITY,
        PVP_CITY,
        PVP_WILD,
        PVE_WILD,
        PVP_ARENA,
        Defence,
        NORMAL = SELF_CITY,
    }
}
