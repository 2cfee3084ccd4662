using System;

/// <summary>
/// Enum parsing by name or number.
/// </summary>
public class EnumUtils
{
    public static T Parse<T>(string text) where T : struct
    {
        return (T)Enum.Parse(typeof(T), text, true);
    }
}
