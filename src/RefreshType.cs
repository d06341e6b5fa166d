/// <summary>
/// The hour of the server day that EventId.OnEnterNewDay carries, read as which shop refresh is
/// due: the shops (black market, alliance shop) refresh at noon.
/// </summary>
public enum RefreshType
{
    Noon = 12,
}
