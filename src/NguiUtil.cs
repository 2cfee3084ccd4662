using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI helpers: greying, draw order (widget depths), colour strings, grids, bounds and
/// conversions between the 3D camera, the screen and the UI camera.
/// </summary>
public class NguiUtil
{
    /// <summary>
    /// Greys (or restores) every widget under go, inactive ones included.
    /// </summary>
    public static void SetGrey(GameObject go, bool isGrey = true)
    {
        if (go == null)
        {
            return;
        }
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].Grey = isGrey;
        }
    }

    /// <summary>
    /// Greys go and switches its collider off, so a greyed button takes no clicks.
    /// </summary>
    public static void SetGreyAndBoxCollider(GameObject go, bool isGrey)
    {
        if (go == null)
        {
            return;
        }
        SetGrey(go, isGrey);
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box != null)
        {
            box.enabled = !isGrey;
        }
    }

    /// <summary>
    /// Draws item above everything else under root: item's widgets keep their order among
    /// themselves and start one above the highest depth of root's other widgets; item's panels
    /// likewise go above root's panels.
    /// </summary>
    public static void BringToTop(GameObject root, GameObject item)
    {
        if (root == null || item == null)
        {
            return;
        }
        int max = int.MinValue;
        foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>(true))
        {
            if (!IsUnder(w.transform, item.transform) && w.depth > max)
            {
                max = w.depth;
            }
        }
        UIWidget[] own = item.GetComponentsInChildren<UIWidget>(true);
        if (max != int.MinValue && own.Length > 0)
        {
            int min = int.MaxValue;
            foreach (UIWidget w in own)
            {
                min = Math.Min(min, w.depth);
            }
            int shift = max + 1 - min;
            foreach (UIWidget w in own)
            {
                w.depth += shift;
            }
        }
        int maxPanel = int.MinValue;
        foreach (UIPanel p in root.GetComponentsInChildren<UIPanel>(true))
        {
            if (!IsUnder(p.transform, item.transform) && p.depth > maxPanel)
            {
                maxPanel = p.depth;
            }
        }
        UIPanel[] ownPanels = item.GetComponentsInChildren<UIPanel>(true);
        if (maxPanel != int.MinValue && ownPanels.Length > 0)
        {
            int min = int.MaxValue;
            foreach (UIPanel p in ownPanels)
            {
                min = Math.Min(min, p.depth);
            }
            int shift = maxPanel + 1 - min;
            foreach (UIPanel p in ownPanels)
            {
                p.depth += shift;
            }
        }
    }

    public static void BringToTop(UILayer layer, GameObject item)
    {
        if (layer != null)
        {
            BringToTop(layer.gameObject, item);
        }
    }

    /// <summary>
    /// Draws item below root's other widgets, keeping the order among item's own widgets.
    /// </summary>
    public static void BringToBottom(GameObject root, GameObject item)
    {
        if (root == null || item == null)
        {
            return;
        }
        int min = int.MaxValue;
        foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>(true))
        {
            if (!IsUnder(w.transform, item.transform) && w.depth < min)
            {
                min = w.depth;
            }
        }
        UIWidget[] own = item.GetComponentsInChildren<UIWidget>(true);
        if (min == int.MaxValue || own.Length == 0)
        {
            return;
        }
        int max = int.MinValue;
        foreach (UIWidget w in own)
        {
            max = Math.Max(max, w.depth);
        }
        int shift = min - 1 - max;
        foreach (UIWidget w in own)
        {
            w.depth += shift;
        }
    }

    private static bool IsUnder(Transform t, Transform parent)
    {
        for (; t != null; t = t.parent)
        {
            if (t == parent)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// NGUI colour markup: GetColorString("abc", "ff0000") is "[ff0000]abc[-]".
    /// </summary>
    public static string GetColorString(string text, string color)
    {
        return "[" + color + "]" + text + "[-]";
    }

    public static string GetColorString(string text, Color color)
    {
        Color32 c = color;
        return GetColorString(text, c.r.ToString("x2") + c.g.ToString("x2") + c.b.ToString("x2"));
    }

    /// <summary>
    /// Takes child out of the grid, destroys it and lays the grid out again.
    /// </summary>
    public static void RemoveGridChild(UIGrid grid, Transform child)
    {
        if (child == null)
        {
            return;
        }
        child.parent = null;
        UnityEngine.Object.Destroy(child.gameObject);
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }

    public static void RemoveGridAllChildren(UIGrid grid)
    {
        if (grid == null)
        {
            return;
        }
        Transform tf = grid.transform;
        for (int i = tf.childCount - 1; i >= 0; i--)
        {
            Transform child = tf.GetChild(i);
            child.parent = null;
            UnityEngine.Object.Destroy(child.gameObject);
        }
        grid.repositionNow = true;
    }

    public static void SetAlpha(GameObject go, float alpha)
    {
        if (go == null)
        {
            return;
        }
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            w.alpha = alpha;
        }
    }

    public static void SetColor(GameObject go, Color color)
    {
        if (go == null)
        {
            return;
        }
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            w.color = color;
        }
    }

    /// <summary>
    /// A new label in the shared font (TextureLoader.Simhei), on its own GameObject.
    /// </summary>
    public static UILabel CreateNewLabel()
    {
        GameObject go = new GameObject("Label");
        UILabel label = go.AddComponent<UILabel>();
        label.trueTypeFont = TextureLoader.Simhei;
        return label;
    }

    /// <summary>
    /// A label under parent at localPos with the given text, font size, size and depth.
    /// </summary>
    public static UILabel CreateNewLabel(Transform parent, Vector3 localPos, string text, int fontSize, int width, int height = 0, int bl_depth = 0)
    {
        UILabel label = CreateNewLabel();
        Transform tf = label.transform;
        tf.parent = parent;
        tf.localPosition = localPos;
        tf.localScale = Vector3.one;
        if (parent != null)
        {
            label.gameObject.layer = parent.gameObject.layer;
        }
        label.fontSize = fontSize;
        label.width = width;
        if (height > 0)
        {
            label.height = height;
        }
        label.depth = bl_depth;
        label.text = text;
        return label;
    }

    /// <summary>
    /// Puts every label under go above every other widget there (keeping the labels' own
    /// order), so the text is drawn last.
    /// </summary>
    public static void OptimizeLabelDepth(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        int max = int.MinValue;
        int minLabel = int.MaxValue;
        foreach (UIWidget w in widgets)
        {
            if (w is UILabel)
            {
                minLabel = Math.Min(minLabel, w.depth);
            }
            else
            {
                max = Math.Max(max, w.depth);
            }
        }
        if (max == int.MinValue || minLabel == int.MaxValue || minLabel > max)
        {
            return;
        }
        int shift = max + 1 - minLabel;
        foreach (UIWidget w in widgets)
        {
            if (w is UILabel)
            {
                w.depth += shift;
            }
        }
    }

    /// <summary>
    /// The world bounds of go's widget (or of all widgets under it when includeChildren):
    /// [0] is the top-left corner, [1] the width and height, in world units.
    /// </summary>
    public static Vector3[] GetWorldBound(GameObject go, bool includeChildren = false)
    {
        UIWidget[] widgets;
        UIWidget own = go.GetComponent<UIWidget>();
        if (includeChildren || own == null)
        {
            widgets = go.GetComponentsInChildren<UIWidget>(false);
        }
        else
        {
            widgets = new UIWidget[] { own };
        }
        if (widgets.Length == 0)
        {
            return new Vector3[] { go.transform.position, Vector3.zero };
        }
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, 0f);
        foreach (UIWidget w in widgets)
        {
            foreach (Vector3 c in WorldCorners(w))
            {
                min = Vector3.Min(min, c);
                max = Vector3.Max(max, c);
            }
        }
        Vector3 topLeft = new Vector3(min.x, max.y, go.transform.position.z);
        return new Vector3[] { topLeft, new Vector3(max.x - min.x, max.y - min.y, 0f) };
    }

    /// <summary>
    /// The widget's four corners in world space, from its size and pivot.
    /// </summary>
    private static Vector3[] WorldCorners(UIWidget w)
    {
        float px = 0.5f, py = 0.5f;
        switch (w.pivot)
        {
            case UIWidget.Pivot.TopLeft: px = 0f; py = 1f; break;
            case UIWidget.Pivot.Top: py = 1f; break;
            case UIWidget.Pivot.TopRight: px = 1f; py = 1f; break;
            case UIWidget.Pivot.Left: px = 0f; break;
            case UIWidget.Pivot.Right: px = 1f; break;
            case UIWidget.Pivot.BottomLeft: px = 0f; py = 0f; break;
            case UIWidget.Pivot.Bottom: py = 0f; break;
            case UIWidget.Pivot.BottomRight: px = 1f; py = 0f; break;
        }
        float x0 = -px * w.width, y0 = -py * w.height;
        float x1 = x0 + w.width, y1 = y0 + w.height;
        Transform t = w.transform;
        return new Vector3[]
        {
            t.TransformPoint(new Vector3(x0, y0, 0f)),
            t.TransformPoint(new Vector3(x0, y1, 0f)),
            t.TransformPoint(new Vector3(x1, y1, 0f)),
            t.TransformPoint(new Vector3(x1, y0, 0f)),
        };
    }

    /// <summary>
    /// A full-screen sprite under go, drawn below go's widgets, with a collider that stops clicks
    /// reaching what lies behind; transparent when isTransparent, else half-dark.
    /// </summary>
    public static UISprite CreatUIBgMask(GameObject go, bool isTransparent)
    {
        GameObject maskGo = new GameObject("bgMask");
        maskGo.layer = go.layer;
        maskGo.transform.parent = go.transform;
        maskGo.transform.localPosition = Vector3.zero;
        maskGo.transform.localScale = Vector3.one;
        UISprite sprite = maskGo.AddComponent<UISprite>();
        sprite.width = Screen.width * 2;
        sprite.height = Screen.height * 2;
        sprite.color = new Color(0f, 0f, 0f, isTransparent ? 0f : 0.5f);
        int min = 0;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            if (w != sprite)
            {
                min = Math.Min(min, w.depth);
            }
        }
        sprite.depth = min - 1;
        BoxCollider box = maskGo.AddComponent<BoxCollider>();
        box.size = new Vector3(sprite.width, sprite.height, 0f);
        return sprite;
    }

    /// <summary>
    /// The atlas named atlasName that a sprite under go uses, or null.
    /// </summary>
    public static UIAtlas GetUIAtlas(GameObject go, string atlasName)
    {
        foreach (UISprite sprite in go.GetComponentsInChildren<UISprite>(true))
        {
            if (sprite.atlas != null && sprite.atlas.name == atlasName)
            {
                return sprite.atlas;
            }
        }
        return null;
    }

    /// <summary>
    /// The font named fontName that a label under go uses, or null.
    /// </summary>
    public static Font GetUIFont(GameObject go, string fontName)
    {
        foreach (UILabel label in go.GetComponentsInChildren<UILabel>(true))
        {
            if (label.trueTypeFont != null && label.trueTypeFont.name == fontName)
            {
                return label.trueTypeFont;
            }
        }
        return null;
    }

    /// <summary>
    /// Makes go a clickable button: a UIButton and a collider the size of its widget.
    /// </summary>
    public static void FormatButton(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        if (go.GetComponent<UIButton>() == null)
        {
            go.AddComponent<UIButton>();
        }
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = go.AddComponent<BoxCollider>();
        }
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            box.size = new Vector3(widget.width, widget.height, 0f);
        }
    }

    /// <summary>
    /// A point of the 3D scene (seen by the main camera) as a world position of the UI camera,
    /// moved by the offsets in UI units.
    /// </summary>
    public static Vector3 WorldToScreenPosition(Vector3 position, float offsetY = 0f, float offsetX = 0f)
    {
        Camera sceneCamera = Camera.main;
        Vector3 screen = sceneCamera != null ? sceneCamera.WorldToScreenPoint(position) : position;
        return ScreenToWorldPosition(screen, offsetY, offsetX);
    }

    /// <summary>
    /// A screen point as a world position of the UI camera, moved by the offsets in UI units.
    /// </summary>
    public static Vector3 ScreenToWorldPosition(Vector3 position, float offsetY = 0f, float offsetX = 0f)
    {
        Camera uiCamera = UICamera.mainCamera;
        if (uiCamera == null)
        {
            return position;
        }
        Vector3 world = uiCamera.ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
        float unit = uiCamera.orthographicSize * 2f / Screen.height;
        world.x += offsetX * unit;
        world.y += offsetY * unit;
        world.z = 0f;
        return world;
    }
}
