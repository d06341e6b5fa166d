using System;
using System.Globalization;
using System.Text;

/// <summary>
/// Turns second counts and Unix timestamps (seconds) into display text.
/// </summary>
public static class TimeFormatter
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// "HH:MM:SS" (hours may pass 99); negative counts show as 0.
    /// </summary>
    public static string FormatH2M2S2Colon(double seconds)
    {
        long total = ToWholeSeconds(seconds);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", total / 3600, total / 60 % 60, total % 60);
    }

    /// <summary>
    /// Like FormatH2M2S2Colon without the leading fields that are 0 ("02:05" for 125), showing at
    /// most maxFields fields from the first one shown (all of them for -1).
    /// </summary>
    public static string FormatH2M2S2Trim(double seconds, int maxFields = -1)
    {
        long total = ToWholeSeconds(seconds);
        long[] fields = new long[] { total / 3600, total / 60 % 60, total % 60 };

        int first = 0;
        while (first < fields.Length - 1 && fields[first] == 0)
        {
            first++;
        }
        int last = fields.Length;
        if (maxFields > 0 && first + maxFields < last)
        {
            last = first + maxFields;
        }

        StringBuilder sb = new StringBuilder();
        for (int i = first; i < last; i++)
        {
            if (i > first)
            {
                sb.Append(':');
            }
            sb.Append(fields[i].ToString("D2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// How long ago, in the largest whole unit: seconds, minutes, hours or days.
    /// </summary>
    public static string FormatForMailDisplay(double secondsAgo)
    {
        long total = ToWholeSeconds(secondsAgo);
        if (total < 60)
        {
            return total + DI18n.T("common.second");
        }
        if (total < 3600)
        {
            return (total / 60) + DI18n.T("common.minute");
        }
        if (total < 86400)
        {
            return (total / 3600) + DI18n.T("common.hour");
        }
        return (total / 86400) + DI18n.T("common.day");
    }

    /// <summary>
    /// "yyyy-MM-dd HH:mm:ss" in UTC.
    /// </summary>
    public static string TimeStampToUTC(ulong timeStamp)
    {
        return TimeToDateTime(timeStamp).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    public static DateTime TimeToDateTime(ulong timeStamp)
    {
        return Epoch.AddSeconds(timeStamp);
    }

    private static long ToWholeSeconds(double seconds)
    {
        return seconds > 0 ? (long)seconds : 0;
    }
}
