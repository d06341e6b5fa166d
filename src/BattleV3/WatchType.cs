namespace BattleV3
{
    /// <summary>
    /// Where a battle is watched. The order indexes BattleSpectatorModule's workers.
    /// </summary>
    public enum WatchType
    {
        SELF_CITY,
        PVP_CITY,
        PVP_WILD,
        PVE_WILD,
        PVP_ARENA,
        NORMAL,
        Defence,
    }
}
