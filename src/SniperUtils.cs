using System;

public static class SniperUtils
{
    /// <summary>
    /// Total minutes and two-digit seconds: 30 s gives "0:30", 90 s gives "1:30".
    /// </summary>
    public static string FormatTimeSpanShorter(TimeSpan timeSpan)
    {
        return (int)timeSpan.TotalMinutes + ":" + timeSpan.Seconds.ToString("00");
    }
}
