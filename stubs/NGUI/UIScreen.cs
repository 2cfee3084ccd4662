// Replaces what NGUI draws, for the renderer's stand-in: a text listing of the active UI.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class UIScreen
{
    /// <summary>One line per active object under the UI roots (every active UIRoot and any object
    /// named "GUIRoot"): its path from the top of the scene, the label text, the sprite or texture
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
        string path = t.name;
        for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
        return path;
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
            if (c.gameObject.activeSelf) Walk(c, path + "/" + c.name, sb);
        }
    }

    static bool TakesClicks(GameObject go)
    {
        Collider c = NGUITools.Peek<Collider>(go);
        if (c != null && c.enabled) return true;
        Collider2D c2 = NGUITools.Peek<Collider2D>(go);
        if (c2 != null && c2.enabled) return true;
        return NGUITools.Peek<UIButton>(go) != null || NGUITools.Peek<UIEventListener>(go) != null;
    }
}
