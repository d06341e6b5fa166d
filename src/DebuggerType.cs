/// <summary>
/// The part of the game a DebugLogger message comes from.
/// </summary>
public enum DebuggerType
{
    Common,
    GUI,
    Socket,
    BattleV3,
}
