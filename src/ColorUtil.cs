/*
 * Parses a "#AARRGGBB" hex string into a Unity Color through Color32. When the leading '#' is
 * missing or any pair fails to parse, it logs an error and returns black.
 */
using System;
using UnityEngine;

/// <summary>
/// 颜色工具
/// </summary>
public class ColorUtil
{
    /// <summary>
    /// 颜色转自
    /// </summary>
    /// <param name="color">#FFFF00FF</param>
    /// <returns></returns>
    public static Color ColorFromString(string color)
    {
        Color c;
        if (color.IndexOf('#') == 0)
        {
            try
            {
                // Alpha comes first, so "#80FF0000" gives a=128, r=255, g=0, b=0, which is
                // half-transparent red. A string shorter than nine characters makes Substring
                // throw, and the catch turns that into black.
                c = new Color32()
                {
                    a = Byte.Parse(color.Substring(1, 2),
                        System.Globalization.NumberStyles.HexNumber),
                    r = Byte.Parse(color.Substring(3, 2),
                        System.Globalization.NumberStyles.HexNumber),
                    g = Byte.Parse(color.Substring(5, 2),
                        System.Globalization.NumberStyles.HexNumber),
                    b = Byte.Parse(color.Substring(7, 2),
                        System.Globalization.NumberStyles.HexNumber),
                };
            }
            catch 
            {
                Debug.LogError("颜色格式错误:" + color);
                c = Color.black;
            }
        }
        else
        {
            Debug.LogError("颜色格式错误:" + color);
            return Color.black;
        }

        return c;
    }
}
