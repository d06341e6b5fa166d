namespace BattleV3
{
    /// <summary>
    /// BattlePlayer's phases: the opening cheer, the fight, and the closing cheer or flight.
    /// </summary>
    public enum PlayerState
    {
        Start,
        Battle,
        End,
    }
}
