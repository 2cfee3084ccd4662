// Replaces NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel, UIAtlas, UIRoot):
// they keep what the code sets; the renderer is a stand-in, so nothing is drawn.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    /// <summary>The nearest UIRect above this one in the hierarchy.</summary>
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect r = NGUITools.Peek<UIRect>(t.gameObject);
                if (r != null) return r;
            }
            return null;
        }
    }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    Color mColor = Color.white;
    protected int mWidth = 100;
    protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get; set; }
    public Pivot pivot { get; set; } = Pivot.Center;
    public virtual int width { get { return mWidth; } set { mWidth = value; } }
    public virtual int height { get { return mHeight; } set { mHeight = value; } }
    public Vector2 localSize { get { return new Vector2(width, height); } }
    /// <summary>Drawn in grey (this game's own addition to its widgets).</summary>
    public bool Grey { get; set; }
    /// <summary>No draw calls exist without a renderer.</summary>
    public UIDrawCall drawCall { get { return null; } }

    public virtual void MakePixelPerfect() { }
}

/// <summary>A batch of widgets drawn together; only its queue is read.</summary>
public class UIDrawCall
{
    public int renderQueue;
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
    public enum Effect { None, Shadow, Outline, Outline8 }

    string mText = "";
    Overflow mOverflow = Overflow.ShrinkContent;
    static readonly Regex sTags = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisu]|/?sub|/?sup|/?url[^\]]*|/?c)\]");

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ProcessText(); }
    }
    public int fontSize { get; set; } = 20;
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; ProcessText(); } }
    public Effect effectStyle { get; set; }
    public Color effectColor { get; set; } = Color.black;
    public Vector2 effectDistance { get; set; } = Vector2.one;
    public int spacingX { get; set; }
    public int spacingY { get; set; }
    public NGUIText.Alignment alignment { get; set; }
    public Font trueTypeFont { get; set; }
    public bool applyGradient { get; set; }

    /// <summary>The text without its colour and style tags.</summary>
    public string plainText { get { return sTags.Replace(mText, ""); } }

    /// <summary>Sizes the label to its text when it resizes itself (an estimate: wide glyphs a full
    /// font size, narrow ones half).</summary>
    public void ProcessText()
    {
        if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
        string[] lines = plainText.Split('\n');
        int widest = 0, rows = 0;
        foreach (string line in lines)
        {
            int w = 0;
            foreach (char c in line) w += (c < 128 ? fontSize / 2 : fontSize) + spacingX;
            widest = Mathf.Max(widest, w);
            rows += (mOverflow == Overflow.ResizeHeight && mWidth > 0) ? Mathf.Max(1, Mathf.CeilToInt(w / (float)mWidth)) : 1;
        }
        if (mOverflow == Overflow.ResizeFreely) mWidth = Mathf.Max(2, widest);
        mHeight = Mathf.Max(2, rows * (fontSize + spacingY) - spacingY);
    }

    public override void MakePixelPerfect() { ProcessText(); }
}

public class UISprite : UIWidget
{
    float mFill = 1f;

    public UIAtlas atlas { get; set; }
    public string spriteName { get; set; }
    public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
    public Shader shader { get; set; }
    public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

    public override void MakePixelPerfect()
    {
        if (mainTexture == null) return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}

public class UIPanel : UIRect
{
    public enum RenderQueue { Automatic, StartAt, Explicit }

    float mAlpha = 1f;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get; set; }
    public int sortingOrder { get; set; }
    public RenderQueue renderQueue { get; set; }
    public int startingRenderQueue { get; set; } = 3000;
    /// <summary>Centre (x, y) and size (z, w) of the clip area; no size means no clipping.</summary>
    public Vector4 baseClipRegion { get; set; }
    public Vector2 clipOffset { get; set; }
    public Vector2 clipSoftness { get; set; }

    /// <summary>Clips to the rectangle whose bottom-left corner is (x, y).</summary>
    public void SetRect(float x, float y, float width, float height)
    {
        baseClipRegion = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
    }

    public Vector2 GetViewSize()
    {
        Vector4 r = baseClipRegion;
        if (r.z > 0f && r.w > 0f) return new Vector2(r.z, r.w);
        return new Vector2(Screen.width, Screen.height);
    }
}

/// <summary>A texture atlas: the names of its sprites. Atlases load as blank placeholders, so an
/// empty one holds a single sprite named after it.</summary>
public class UIAtlas : MonoBehaviour
{
    List<UISpriteData> mSprites = new List<UISpriteData>();

    public List<UISpriteData> spriteList
    {
        get
        {
            if (mSprites.Count == 0) mSprites.Add(new UISpriteData { name = name });
            return mSprites;
        }
    }
}

public class UISpriteData
{
    public string name;
}

/// <summary>Top of a UI hierarchy; UIScreen lists what is under the active roots.</summary>
public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}
