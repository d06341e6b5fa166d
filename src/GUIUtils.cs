/// <summary>
/// Time checks for what screens show.
/// </summary>
public static class GUIUtils
{
    private const ulong SECONDS_PER_DAY = 24 * 60 * 60;

    /// <summary>
    /// True when the given hour of the server day has come round since time (Unix seconds), that
    /// is when time lies before the latest such hour: what was taken at time has been reset.
    /// </summary>
    public static bool IsBeyondHour(ulong time, int hour)
    {
        ApplicationProxy app = App.ProxyMgr.ApplicationProxy;
        ulong latest = app.GetTodayTimestamp(hour);
        if (latest > app.CurrentServerTime)
        {
            latest -= SECONDS_PER_DAY;
        }
        return time < latest;
    }
}
