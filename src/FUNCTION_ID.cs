/// <summary>
/// Functions of the game settings menu that ApplicationProxy.IsFunctionHidden can hide: the
/// official info entry and the gift code entry.
/// </summary>
public enum FUNCTION_ID
{
    OFFICIAL_INFO,
    GIVE_GIFTCODE,
}
