/// <summary>
/// Text forms of timer values.
/// </summary>
public static class TimerUtility
{
    /// <summary>
    /// Seconds as "MM:SS", or "H:MM:SS" from one hour up; a negative value shows as "00:00". For
    /// example 125 gives "02:05" and 3725 gives "1:02:05".
    /// </summary>
    public static string GetFormattedTime(int aSeconds)
    {
        if (aSeconds < 0)
        {
            aSeconds = 0;
        }
        int hours = aSeconds / 3600;
        int minutes = (aSeconds % 3600) / 60;
        int seconds = aSeconds % 60;
        if (hours > 0)
        {
            return hours + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        }
        return minutes.ToString("00") + ":" + seconds.ToString("00");
    }
}
