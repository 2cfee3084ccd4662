using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Parsing, version checks, shader helpers and small checks shared by many screens.
/// </summary>
public class GeneralUtils
{
    /// <summary>
    /// Parses text as an integer; false (and 0) when it is empty or not a number.
    /// </summary>
    public static bool TryParseInt(string text, out int value)
    {
        return int.TryParse(text == null ? null : text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
    }

    public static bool TryParseFloat(string text, out float value)
    {
        return float.TryParse(text == null ? null : text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// "true"/"false" in any case, or a number (non-zero is true); false when it is neither.
    /// </summary>
    public static bool TryParseBool(string text, out bool value)
    {
        value = false;
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        text = text.Trim();
        if (bool.TryParse(text, out value))
        {
            return true;
        }
        int number;
        if (TryParseInt(text, out number))
        {
            value = number != 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The integer in text, or 0 when it is not one.
    /// </summary>
    public static int ForceInt(string text)
    {
        int value;
        TryParseInt(text, out value);
        return value;
    }

    public static float ForceFloat(string text)
    {
        float value;
        TryParseFloat(text, out value);
        return value;
    }

    /// <summary>
    /// Battle positions are the 3x3 formation slots 1..9.
    /// </summary>
    public static bool IsHeroPositonIndexRight(int index)
    {
        return index >= 1 && index <= 9;
    }

    /// <summary>
    /// A new client must be downloaded when the remote version's first two numbers (major and
    /// minor) are higher than the local ones; the last number changes with hot updates only.
    /// A missing version on either side asks for nothing.
    /// </summary>
    public static bool CheckNeedForceUpdate(string localVer, string remoteVer)
    {
        if (string.IsNullOrEmpty(localVer) || string.IsNullOrEmpty(remoteVer))
        {
            return false;
        }
        string[] local = localVer.Split('.');
        string[] remote = remoteVer.Split('.');
        for (int i = 0; i < 2; i++)
        {
            int l = i < local.Length ? ForceInt(local[i]) : 0;
            int r = i < remote.Length ? ForceInt(remote[i]) : 0;
            if (r != l)
            {
                return r > l;
            }
        }
        return false;
    }

    /// <summary>
    /// The version shown to the player: the client's major and minor (Global.localVersion) with
    /// the resource version as last number, e.g. "3.0" and 12 give "3.0.12".
    /// </summary>
    public static string GeneralVersion(int resVersion)
    {
        string[] parts = (string.IsNullOrEmpty(Global.localVersion) ? Global.version : Global.localVersion).Split('.');
        string head = parts.Length >= 2 ? parts[0] + "." + parts[1] : parts[0];
        return head + "." + resVersion;
    }

    /// <summary>
    /// The extra attributes a hero gets at the given star, one line each ("type +value"), the
    /// value growing with the star.
    /// </summary>
    public static string GetContentTips(HeroConf heroConf, int star)
    {
        if (heroConf == null || heroConf.exAttributeList == null)
        {
            return string.Empty;
        }
        List<string> lines = new List<string>();
        foreach (SingleExAttribute attribute in heroConf.exAttributeList)
        {
            lines.Add(LanguageXml.GetLanguage(attribute.type.ToString()) + " +" + attribute.exAttribute * star);
        }
        return string.Join("\n", lines.ToArray());
    }

    /// <summary>
    /// The items of array from start on, at most count of them (all the rest when count is
    /// left out).
    /// </summary>
    public static IEnumerable<ItemInfo> Slice(ItemInfo[] array, int start, int count = int.MaxValue)
    {
        for (int i = start; i < array.Length && i - start < count; i++)
        {
            yield return array[i];
        }
    }

    /// <summary>
    /// Puts the heroes' common shader (Main.HeroCommonShader, from the Action bundle) on every
    /// material under go.
    /// </summary>
    public static void SetCommonShader(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        List<Material[]> list = new List<Material[]>();
        foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
        {
            list.Add(renderer.materials);
        }
        SetCommonShader(list, false);
    }

    public static void SetCommonShader(List<Material[]> materialsList, bool isGhost)
    {
        Shader shader = Main.Instance != null ? Main.Instance.HeroCommonShader : null;
        if (materialsList == null || shader == null)
        {
            return;
        }
        foreach (Material[] materials in materialsList)
        {
            foreach (Material material in materials)
            {
                material.shader = shader;
            }
        }
        SetHeroShaderGhost(materialsList, isGhost);
    }

    /// <summary>
    /// Switches the common shader's ghost (see-through) look on or off.
    /// </summary>
    public static void SetHeroShaderGhost(List<Material[]> materialsList, bool isOpen)
    {
        if (materialsList == null)
        {
            return;
        }
        foreach (Material[] materials in materialsList)
        {
            foreach (Material material in materials)
            {
                material.SetInt("_Ghost", isOpen ? 1 : 0);
            }
        }
    }

    public static void ExitApplication()
    {
        Application.Quit();
    }
}
