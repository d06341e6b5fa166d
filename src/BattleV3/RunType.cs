namespace BattleV3
{
    /// <summary>
    /// Watching a battle as it happens (synced to the server clock) or replaying a finished one.
    /// The order indexes BattleSpectatorModule's workers.
    /// </summary>
    public enum RunType
    {
        REALTIME,
        PLAYBACK,
    }
}
