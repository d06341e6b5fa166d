/// <summary>
/// The hour of the server day that EventId.OnEnterNewDay carries, read as which new day began:
/// 4 is the daily reset of the whole world (the other listeners test the same hour 4).
/// </summary>
public enum NewDayResult
{
    World = 4,
}
