/// <summary>
/// Where a tournament stands against the server clock (VOExtension.GetStage); UNKNOWN until the
/// clock is synced.
/// </summary>
public enum TournamentStage
{
    UNKNOWN,
    NOT_VISIBLE,
    NOT_START,
    SIGNUPING,
    RUNNING,
    CLOSED,
}
