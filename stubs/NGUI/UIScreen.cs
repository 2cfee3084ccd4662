// Replaces what NGUI draws, for the renderer's stand-in: a text listing of the active UI.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class UIScreen
{
    /// <summary>One line per active object under the UI roots (every active UIRoot and any object
    /// named "GUIRoot"): its path from the top of the scene (see NameOf), the label text, the sprite or texture
    /// name, and [click] when it takes taps. A root that the code moved off screen (more than a
    /// screen's width or height away from the GUIRoot, which the UI camera looks at) is not shown.</summary>
    public static string Describe()
    {
        List<Transform> roots = new List<Transform>();
        foreach (UIRoot r in UIRoot.list)
            if (r != null && r.gameObject.activeInHierarchy && !roots.Contains(r.transform)) roots.Add(r.transform);
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
            if (t.name == "GUIRoot" && t.gameObject.activeInHierarchy && !roots.Contains(t)) roots.Add(t);
        StringBuilder sb = new StringBuilder();
        foreach (Transform root in roots)
        {
            bool nested = false;
            for (Transform p = root.parent; p != null; p = p.parent) if (roots.Contains(p)) nested = true;
            if (!nested && OnScreen(root, roots)) Walk(root, PathOf(root), sb);
        }
        return sb.ToString();
    }

    static bool OnScreen(Transform root, List<Transform> roots)
    {
        bool anyGui = false;
        foreach (Transform g in roots)
        {
            if (g.name != "GUIRoot") continue;
            anyGui = true;
            Vector3 d = root.position - g.position;
            if (Mathf.Abs(d.x) <= Screen.width && Mathf.Abs(d.y) <= Screen.height) return true;
        }
        return !anyGui;
    }

    static string PathOf(Transform t)
    {
        string path = NameOf(t);
        for (Transform p = t.parent; p != null; p = p.parent) path = NameOf(p) + "/" + path;
        return path;
    }

    /// <summary>The object's name as a path shows it: the second and later active siblings (or
    /// roots of the scene) of one name get their index among them, "NAME[1]", "NAME[2]"….</summary>
    public static string NameOf(Transform t)
    {
        int index = 0;
        foreach (Transform s in Siblings(t))
        {
            if (s == t) break;
            if (s.name == t.name && s.gameObject.activeSelf) index++;
        }
        return index == 0 ? t.name : t.name + "[" + index + "]";
    }

    /// <summary>The children of t's parent in order, or the roots of the scene for a root.</summary>
    static List<Transform> Siblings(Transform t)
    {
        List<Transform> list = new List<Transform>();
        if (t.parent != null)
            for (int i = 0; i < t.parent.childCount; i++) list.Add(t.parent.GetChild(i));
        else
            foreach (Transform r in Object.FindObjectsOfType<Transform>()) if (r.parent == null) list.Add(r);
        return list;
    }

    static void Walk(Transform t, string path, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        sb.Append(path);
        UILabel label = NGUITools.Peek<UILabel>(go);
        if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
            sb.Append(" \"").Append(label.plainText.Replace("\n", "\\n")).Append('"');
        UIInput input = NGUITools.Peek<UIInput>(go);
        if (label == null && input != null && input.label == null && input.value.Length > 0) sb.Append(" \"").Append(input.value).Append('"');
        UISprite sprite = NGUITools.Peek<UISprite>(go);
        if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
            sb.Append(" sprite=").Append(sprite.spriteName);
        UITexture tex = NGUITools.Peek<UITexture>(go);
        if (tex != null && tex.enabled && tex.mainTexture != null)
            sb.Append(" texture=").Append(tex.mainTexture.name);
        if (TakesClicks(go)) sb.Append(" [click]");
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.gameObject.activeSelf) Walk(c, path + "/" + NameOf(c), sb);
        }
    }

    static bool TakesClicks(GameObject go)
    {
        if (!UICamera.TakesTaps(go)) return false;
        if (NGUITools.Peek<Collider>(go) != null || NGUITools.Peek<Collider2D>(go) != null) return true;
        return NGUITools.Peek<UIButton>(go) != null || NGUITools.Peek<UIEventListener>(go) != null;
    }
}
