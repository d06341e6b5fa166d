/// <summary>
/// Who shared the battle report being played back from chat.
/// </summary>
public class BattleShareInfo
{
    public string sharePlayerId;
}
