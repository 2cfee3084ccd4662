/// <summary>
/// Text helpers for labels: clock-style times, zero padding, length limits.
/// </summary>
public class StringUtil
{
    /// <summary>
    /// Seconds as a clock: "HH:MM:SS" when showHour (3661 gives "01:01:01"), else "MM:SS" with
    /// the hours folded into the minutes (3661 gives "61:01").
    /// </summary>
    public static string WatchFormat(uint seconds, bool showHour = true)
    {
        uint s = seconds % 60;
        if (showHour)
        {
            uint h = seconds / 3600;
            uint m = seconds / 60 % 60;
            return h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
        }
        return (seconds / 60).ToString("00") + ":" + s.ToString("00");
    }

    /// <summary>
    /// Pads text with leading zeros to length: RenewZero("7", 3) is "007"; longer text stays.
    /// </summary>
    public static string RenewZero(string text, int length)
    {
        return (text ?? string.Empty).PadLeft(length, '0');
    }

    /// <summary>
    /// text cut to at most maxLen characters.
    /// </summary>
    public static string CheckStrLen(string text, int maxLen)
    {
        if (text == null || text.Length <= maxLen)
        {
            return text;
        }
        return text.Substring(0, maxLen);
    }
}
