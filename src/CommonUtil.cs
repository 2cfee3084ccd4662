using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component look-ups by path, child lists, layers, count-down and number texts.
/// </summary>
public class CommonUtil
{
    /// <summary>
    /// Equipment name colours by quality (0..10): [quality, 0] is the text colour, [quality, 1]
    /// its outline. White, green, blue, purple, orange, then red for 10; each pair of qualities
    /// shares a hue, the higher one a little brighter.
    /// </summary>
    public static Color[,] equipQualityInName = new Color[,]
    {
        { new Color(1f, 1f, 1f), new Color(0.2f, 0.2f, 0.2f) },
        { new Color(1f, 1f, 1f), new Color(0.2f, 0.2f, 0.2f) },
        { new Color(0.36f, 0.85f, 0.29f), new Color(0.07f, 0.26f, 0.05f) },
        { new Color(0.45f, 1f, 0.36f), new Color(0.07f, 0.26f, 0.05f) },
        { new Color(0.27f, 0.6f, 1f), new Color(0.04f, 0.15f, 0.35f) },
        { new Color(0.4f, 0.72f, 1f), new Color(0.04f, 0.15f, 0.35f) },
        { new Color(0.75f, 0.36f, 1f), new Color(0.25f, 0.05f, 0.35f) },
        { new Color(0.85f, 0.5f, 1f), new Color(0.25f, 0.05f, 0.35f) },
        { new Color(1f, 0.6f, 0.13f), new Color(0.35f, 0.17f, 0.02f) },
        { new Color(1f, 0.72f, 0.3f), new Color(0.35f, 0.17f, 0.02f) },
        { new Color(1f, 0.2f, 0.2f), new Color(0.35f, 0.03f, 0.03f) },
    };

    /// <summary>
    /// The T on the object at path under parent (parent itself when path is empty), or null.
    /// </summary>
    public static T GetComponent<T>(Transform parent, string path = null) where T : Component
    {
        if (parent == null)
        {
            return null;
        }
        Transform tf = string.IsNullOrEmpty(path) ? parent : parent.Find(path);
        return tf == null ? null : tf.GetComponent<T>();
    }

    /// <summary>
    /// Every T under the object at path below parent (parent when path is empty), inactive ones
    /// included.
    /// </summary>
    public static List<T> GetComponentsInChildren<T>(Transform parent, string path = null) where T : Component
    {
        List<T> list = new List<T>();
        Transform tf = parent == null || string.IsNullOrEmpty(path) ? parent : parent.Find(path);
        if (tf != null)
        {
            list.AddRange(tf.GetComponentsInChildren<T>(true));
        }
        return list;
    }

    /// <summary>
    /// The direct children of parent, or only the active ones when onlyActive.
    /// </summary>
    public static List<Transform> GetChildList(Transform parent, bool onlyActive)
    {
        List<Transform> list = new List<Transform>();
        if (parent == null)
        {
            return list;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (!onlyActive || child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }

    public static int GetChildCount(Transform parent, bool onlyActive)
    {
        return GetChildList(parent, onlyActive).Count;
    }

    /// <summary>
    /// Destroys every child of go (at once when immediate).
    /// </summary>
    public static void RemoveAllChildren(GameObject go, bool immediate)
    {
        if (go == null)
        {
            return;
        }
        Transform tf = go.transform;
        for (int i = tf.childCount - 1; i >= 0; i--)
        {
            GameObject child = tf.GetChild(i).gameObject;
            if (immediate)
            {
                UnityEngine.Object.DestroyImmediate(child);
            }
            else
            {
                child.transform.parent = null;
                UnityEngine.Object.Destroy(child);
            }
        }
    }

    /// <summary>
    /// Destroys what has been put on the current scene's UI layer.
    /// </summary>
    public static void RemoveAllUILayerChildren()
    {
        if (SceneManager.Instance.Scene == null || SceneManager.Instance.Scene.UILayer == null)
        {
            return;
        }
        RemoveAllChildren(SceneManager.Instance.Scene.UILayer.transform.gameObject, false);
    }

    public static void RecursiveAndSetLayer(GameObject go, string layerName)
    {
        RecursiveAndSetLayer(go, LayerMask.NameToLayer(layerName));
    }

    public static void RecursiveAndSetLayer(GameObject go, int layer)
    {
        if (go == null)
        {
            return;
        }
        go.layer = layer;
        Transform tf = go.transform;
        for (int i = 0; i < tf.childCount; i++)
        {
            RecursiveAndSetLayer(tf.GetChild(i).gameObject, layer);
        }
    }

    /// <summary>
    /// Whether the screen point falls on go's widgets (as the UI camera sees them).
    /// </summary>
    public static bool HitTestScreenPoint(GameObject go, Vector3 screenPos)
    {
        if (go == null)
        {
            return false;
        }
        Vector3[] bound = NguiUtil.GetWorldBound(go, true);
        Vector3 p = NguiUtil.ScreenToWorldPosition(screenPos);
        return p.x >= bound[0].x && p.x <= bound[0].x + bound[1].x
            && p.y <= bound[0].y && p.y >= bound[0].y - bound[1].y;
    }

    /// <summary>
    /// A count-down as "HH:MM:SS": 3661 gives "01:01:01".
    /// </summary>
    public static string GetCoolingTime(uint seconds)
    {
        return StringUtil.WatchFormat(seconds, true);
    }

    public static string GetCoolingTime(int seconds)
    {
        return GetCoolingTime(seconds > 0 ? (uint)seconds : 0u);
    }

    /// <summary>
    /// Large amounts shortened with 万 (10 000) and 亿 (100 000 000): up to 99 999 as they are,
    /// then whole 万 (123456 gives "12万"), or with one decimal when keepDecimal ("12.3万").
    /// </summary>
    public static string simplifyNum(uint num, bool keepDecimal = false)
    {
        if (num < 100000)
        {
            return num.ToString();
        }
        double value;
        string unit;
        if (num < 100000000)
        {
            value = num / 10000.0;
            unit = LanguageXml.GetLanguage("万");
        }
        else
        {
            value = num / 100000000.0;
            unit = LanguageXml.GetLanguage("亿");
        }
        value = keepDecimal ? Math.Floor(value * 10) / 10 : Math.Floor(value);
        return value.ToString(keepDecimal ? "0.#" : "0") + unit;
    }
}
