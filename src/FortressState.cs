/// <summary>
/// Fortress states, with UNKNOWN at -1 below NEUTRAL at zero.
/// </summary>
public enum FortressState
{
    UNKNOWN = -1,
    NEUTRAL = 0,
    WAITING = 1,
    FIGHTING = 2,
    CLOSED = 3,
}
