// Replaces NGUI's helpers: NGUITools, NGUIMath, NGUIText.
using UnityEngine;

public static class NGUITools
{
    /// <summary>The component of type T on go, or null; unlike GetComponent it never adds one to a
    /// placeholder object.</summary>
    public static T Peek<T>(GameObject go) where T : class
    {
        if (go == null) return null;
        foreach (Component c in go.GetComponents<Component>())
        {
            T t = c as T;
            if (t != null) return t;
        }
        return null;
    }

    /// <summary>The nearest T on go or above it.</summary>
    public static T FindInParents<T>(GameObject go) where T : class
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T c = Peek<T>(t.gameObject);
            if (c != null) return c;
        }
        return null;
    }

    /// <summary>Adds a child object showing spriteName from atlas, drawn above the widgets already there.</summary>
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        GameObject child = new GameObject("Sprite");
        child.layer = go.layer;
        child.transform.parent = go.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
        child.transform.localScale = Vector3.one;
        int depth = 0;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth + 1);
        UISprite sprite = child.AddComponent<UISprite>();
        sprite.depth = depth;
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }
}

public static class NGUIMath
{
    /// <summary>Places trans over target. Without separate cameras to map between, that is target's world position.</summary>
    public static void OverlayPosition(Transform trans, Transform target)
    {
        trans.position = target.position;
    }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    /// <summary>The colour as RRGGBBAA hex, the form label colour tags use.</summary>
    public static string EncodeColor32(Color c)
    {
        return Hex(c.r) + Hex(c.g) + Hex(c.b) + Hex(c.a);
    }

    static string Hex(float v) { return Mathf.RoundToInt(Mathf.Clamp01(v) * 255f).ToString("X2"); }
}
