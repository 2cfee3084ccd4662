/*
 * Turns a string into a flat text mesh from a Unity Font, in play mode and in the editor. Setters
 * mark the label dirty, and those that change which glyphs are needed first ask the font to
 * rasterise them. LateUpdate then builds one quad per character, aligns it, adds shadow or outline
 * layers, scales pixels to units and swaps in a new mesh through MeshBuilder. A static table
 * counts the enabled labels per font and holds one material per font, so OnEnable, OnDisable and
 * the Font setter must register and release in pairs.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class Label3D : MonoBehaviour
{
    /// <summary>
    /// LateUpdate reads the horizontal part (the Left and Right families) and the vertical part
    /// (the Top and Bottom families) separately. A member outside a family stays centred on that
    /// axis.
    /// </summary>
    public enum Label3D_Alignment
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public enum Label3D_Effect
    {
        None, // 没有效果
        Shadow, // 阴影效果
        Outline, // 描边效果
    }

    /// <summary>
    /// These fields are serialized but hidden in the Inspector. A change to them that does not go
    /// through the properties does not mark the label dirty, so the mesh catches up only on the
    /// next OnEnable.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    // 引用的Font的对象
    Font font;
    [HideInInspector]
    [SerializeField]
    string text = string.Empty; // 默认是空字符串
    [HideInInspector]
    [SerializeField]
    int fontSize = 16; // 默认字体大小是16
    [SerializeField]
    [HideInInspector]
    Color fontColor = Color.white; // 默认字体颜色是白色的
    [HideInInspector]
    [SerializeField]
    FontStyle fontStyle; // 默认字体的类型是普通类型
    [HideInInspector]
    [SerializeField]
    Label3D_Effect effectStyle; // 默认没有任何效果
    [HideInInspector]
    [SerializeField]
    Color effectColor = Color.black; // 默认效果的颜色是黑色
    [HideInInspector]
    [SerializeField]
    Vector2 effectDistance = new Vector2(2f, 2f); // 默认效果的距离是2
    [HideInInspector]
    [SerializeField]
    Vector2 spacing = Vector2.zero; // 默认的间隔大小是0

    [SerializeField]
    [HideInInspector]
    Label3D_Alignment alignment = Label3D_Alignment.Center; // 默认居中

    /// <summary>
    /// Dirty flag polled by LateUpdate. Setters, PrepareTexture and OnEnable set it; it is cleared
    /// when a rebuild starts or the label is disabled.
    /// </summary>
    private bool hasChanged;
    private MeshRenderer meshRenderer;
    private MeshFilter meshFilter;
    private MeshBuilder meshBuilder;
    /// <summary>
    /// Glyph extent in font pixels from the last rebuild, measured before effect layers, alignment
    /// and scaling; TextWidth and TextHeight read it.
    /// </summary>
    private Bounds bounds;
    private Mesh mesh;

    // 保存字体信息，所有的字体都以Dictionary存放
    private static Dictionary<Font, FontInfo> fontDictionary = new Dictionary<Font, FontInfo>();

    #region 属性
    // 标签3D的文本信息
    public string Text
    {
        get
        {
            return this.text;
        }
        set
        {
            if (this.text != value)
            {
                this.text = value;
                // New text can need glyphs that are not yet in the font texture, so they are
                // requested first; PrepareTexture also sets the dirty flag.
                this.PrepareTexture(); // 设置文本信息的时候，首先去更新字体的纹理信息
            }
        }
    }

    // 引用的字体对象
    public Font Font
    {
        get
        {
            return this.font;
        }
        set
        {
            // 当前已经有字体对象，取消删除一下回调
            if (this.font != null && this.enabled && this.gameObject.activeInHierarchy)
            {
                // 移除字体纹理重建时的回调
                this.font.textureRebuildCallback -= this.PrepareTexture;
                // Only enabled, active labels are registered (see OnEnable), so the same condition
                // guards this release to keep the callback and the reference count balanced.
                // Setting the same font releases it here and registers it again below, leaving the
                // count unchanged.
                ReduceLabel(this.font);
            }
            // 重新设置字体对象，更新字体
            if (this.font != value)
            {
                this.font = value;
                this.PrepareTexture();
            }
            // 当设置的字体不是非空的时候，重新添加回调
            if (this.font != null && this.enabled && this.gameObject.activeInHierarchy)
            {
                this.font.textureRebuildCallback += this.PrepareTexture;
                AddLabel(this.font);
            }
        }
    }

    // 字体的大小
    public int FontSize
    {
        get
        {
            return this.fontSize;
        }
        set
        {
            if (this.fontSize != value)
            {
                this.fontSize = value;
                this.PrepareTexture();
            }
        }
    }

    // 字体类型
    public FontStyle FontStyle
    {
        get
        {
            return this.fontStyle;
        }
        set
        {
            if (this.fontStyle != value)
            {
                this.fontStyle = value;
                this.PrepareTexture();
            }
        }
    }

    // 字体颜色
    public Color FontColor
    {
        get
        {
            return this.fontColor;
        }
        set
        {
            if (this.fontColor != value)
            {
                this.fontColor = value;
                this.hasChanged = true;
            }
        }
    }

    // 标签的效果类型
    public Label3D_Effect EffectStyle
    {
        get
        {
            return this.effectStyle;
        }
        set
        {
            if (this.effectStyle != value)
            {
                this.effectStyle = value;
                this.hasChanged = true;
            }
        }
    }

    // 效果的颜色
    public Color EffectColor
    {
        get
        {
            return this.effectColor;
        }
        set
        {
            if (this.effectColor != value)
            {
                this.effectColor = value;
                // Effect colour and distance only reach the mesh when an effect is on, so with
                // None no rebuild is queued.
                if (this.effectStyle != Label3D_Effect.None)
                {
                    this.hasChanged = true;
                }
            }
        }
    }

    // 效果的距离
    public Vector2 EffectDistance
    {
        get
        {
            return this.effectDistance;
        }
        set
        {
            if (this.effectDistance != value)
            {
                this.effectDistance = value;
                if (this.effectStyle != Label3D_Effect.None)
                {
                    this.hasChanged = true;
                }
            }
        }
    }

    // 字体之间的间隔
    public Vector2 Spacing
    {
        get
        {
            return this.spacing;
        }
        set
        {
            if (this.spacing != value)
            {
                this.spacing = value;
                this.hasChanged = true;
            }
        }
    }

    // 文本的对齐方式
    public Label3D_Alignment Alignment
    {
        get
        {
            return this.alignment;
        }
        set
        {
            if (this.alignment != value)
            {
                this.alignment = value;
                this.hasChanged = true;
            }
        }
    }

    // 文本宽度
    public int TextWidth
    {
        get
        {
            // Truncated to int. It reads 0 before the first rebuild and leaves out effect offsets.
            return (int)(this.bounds.max.x - this.bounds.min.x);
        }
    }

    // 文本的高度
    public int TextHeight
    {
        get
        {
            return (int)(this.bounds.max.y - this.bounds.min.y);
        }
    }
    #endregion

    public void Awake()
    {
        // 获取MeshRenderer和MeshFilter组件
        this.meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
        this.meshRenderer.castShadows = false;
        this.meshRenderer.receiveShadows = false;
        this.meshRenderer.hideFlags = HideFlags.HideInInspector;
        this.meshFilter = this.gameObject.GetComponent<MeshFilter>();
        this.meshFilter.hideFlags = HideFlags.HideInInspector;

        // 创建MeshBuilder
        this.meshBuilder = new MeshBuilder();
    }

    /// <summary>
    /// Rebuilds at most once per frame, after that frame's setters, however many properties
    /// changed. Positions stay in font pixels until the final scale, and the pen starts at (0, 0)
    /// and moves only right, so the text is one line.
    /// </summary>
    public void LateUpdate()
    {
        // 1. 如果没有找到文字信息
        if (this.font == null)
        {
            return;
        }
        // 2. 如果文字没有改变
        if (!this.hasChanged)
        {
            return;
        }
        this.hasChanged = false; // 表示不用改变了

        // 当前文字的位置，指定一个固定的值
        float x = 0, y = 0;

        foreach (char c in this.text)
        {
            CharacterInfo info = new CharacterInfo();
            if (c == ' ')
            {
                // Spaces add no quad. The advance uses integer division, so size 17 moves the pen
                // 8 px, and spacing.x is not added.
                x += fontSize / 2;
                continue;
            }
            else if (!this.font.HasCharacter(c))
            {
                font.GetCharacterInfo('?', out info, fontSize, fontStyle);
            }
            else
            {
                this.font.GetCharacterInfo(c, out info, this.fontSize, this.fontStyle);
            }
            // x, y应该是文字左下角的位置
            this.meshBuilder.Vertices.Add(new Vector3(x, y + info.vert.y)); // 顶点位置(左下角)
            this.meshBuilder.Vertices.Add(new Vector3(x, y + info.vert.y + info.vert.height)); // 顶点位置(左上角)
            this.meshBuilder.Vertices.Add(new Vector3(x + info.vert.width, y + info.vert.y + info.vert.height)); // 顶点位置(右上角)
            this.meshBuilder.Vertices.Add(new Vector3(x + info.vert.width, y + info.vert.y)); // 顶点位置(右下角)

            this.meshBuilder.Normals.Add(Vector3.back);
            this.meshBuilder.Normals.Add(Vector3.back);
            this.meshBuilder.Normals.Add(Vector3.back);
            this.meshBuilder.Normals.Add(Vector3.back);

            // A flipped glyph is stored flipped in the font texture, so its UV corners are
            // assigned in a different order to map it onto the same quad.
            if (info.flipped)
            {
                this.meshBuilder.UVs.Add(new Vector2(info.uv.xMax, info.uv.yMin));
                this.meshBuilder.UVs.Add(new Vector2(info.uv.xMin, info.uv.yMin));
                this.meshBuilder.UVs.Add(new Vector2(info.uv.xMin, info.uv.yMax));
                this.meshBuilder.UVs.Add(new Vector2(info.uv.xMax, info.uv.yMax));
            }
            else
            {
                this.meshBuilder.UVs.Add(new Vector2(info.uv.xMin, info.uv.yMax));
                this.meshBuilder.UVs.Add(new Vector2(info.uv.xMin, info.uv.yMin));
                this.meshBuilder.UVs.Add(new Vector2(info.uv.xMax, info.uv.yMin));
                this.meshBuilder.UVs.Add(new Vector2(info.uv.xMax, info.uv.yMax));
            }

            // 每次都只改变x
            x += info.vert.width + this.spacing.x;

            // Colours, like UVs and normals, grow by four per glyph, so every list stays
            // index-aligned with Vertices, which CreateMesh needs before it copies a channel.
            this.meshBuilder.Colors.Add(this.fontColor);
            this.meshBuilder.Colors.Add(this.fontColor);
            this.meshBuilder.Colors.Add(this.fontColor);
            this.meshBuilder.Colors.Add(this.fontColor);
        }

        // 获取当前的范围框
        this.bounds = this.meshBuilder.GetBounds();

        // 修改中心点位置
        Vector3 offset;
        // The offset first moves the glyph box's centre to the origin, and alignment then shifts
        // it by half the box so the chosen edge lands on the origin. Example: glyphs spanning x
        // 0..100 give centre 50 and offset.x -50. Left adds 50, putting the left edge at x 0;
        // Right subtracts 50, putting the right edge at 0. Top likewise puts the top edge at y 0.
        Vector3 center = this.bounds.center;
        offset = new Vector3(-center.x, -bounds.center.y);

        if (this.alignment == Label3D_Alignment.Left || this.alignment == Label3D_Alignment.TopLeft || this.alignment == Label3D_Alignment.BottomLeft)
        {
            offset.x += bounds.size.x / 2;
        }
        else if (this.alignment == Label3D_Alignment.Right || this.alignment == Label3D_Alignment.TopRight || this.alignment == Label3D_Alignment.BottomRight)
        {
            offset.x -= bounds.size.x / 2;
        }
        if (this.alignment == Label3D_Alignment.Top || this.alignment == Label3D_Alignment.TopLeft || this.alignment == Label3D_Alignment.TopRight)
        {
            offset.y -= bounds.size.y / 2;
        }
        else if (this.alignment == Label3D_Alignment.Bottom || this.alignment == Label3D_Alignment.BottomLeft || this.alignment == Label3D_Alignment.BottomRight)
        {
            offset.y += bounds.size.y / 2;
        }

        // 有效果的时候，是有多个Mesh
        if (this.effectStyle != Label3D_Effect.None)
        {
            // AddShadow turns the range [start, end) into an effect layer and appends a fresh copy
            // of it, so each call's new copy becomes the next call's range. The last copy, still
            // in the font colour, ends up last in the triangle list. For 3 glyphs the vertex count
            // goes from 12 to 24 for Shadow (offset +x, -y), and with Outline on to 36, 48 and 60,
            // which is four layers under the text.
            int start = 0, end = this.meshBuilder.Vertices.Count;
            this.AddShadow(start, end, this.effectDistance.x, -this.effectDistance.y);
            start = end;
            end = this.meshBuilder.Vertices.Count;

            // 描边效果，添加4次调用
            if (this.effectStyle == Label3D_Effect.Outline)
            {
                this.AddShadow(start, end, this.effectDistance.x, this.effectDistance.y);
                start = end;
                end = this.meshBuilder.Vertices.Count;
                this.AddShadow(start, end, -this.effectDistance.x, this.effectDistance.y);
                start = end;
                end = this.meshBuilder.Vertices.Count;
                this.AddShadow(start, end, -this.effectDistance.x, -this.effectDistance.y);
                start = end;
                end = this.meshBuilder.Vertices.Count;
            }
        }

        // 世界坐标位置=(顶点位置+偏移位置)乘以PixelsToUnits(每个单位的长度)，UNITY中的长度单位换算是100（像素=单位）
        for (int j = 0; j < this.meshBuilder.Vertices.Count; j++)
        {
            // The offset, taken from the glyph-only bounds, moves every layer alike; then pixels
            // are divided by 100, so a 32 px glyph is 0.32 units tall.
            Vector3 vector3 = (this.meshBuilder.Vertices[j] + offset) * 0.01f;
            this.meshBuilder.Vertices[j] = vector3;
        }

        // 设置顶点索引三角形指示
        for (int k = 0; k < this.meshBuilder.Vertices.Count / 4; k++)
        {
            // Each quad's vertices 0..3 (BL, TL, TR, BR) become the triangles (0, 3, 2) and (2, 1,
            // 0).
            this.meshBuilder.Triangles.Add(k * 4);
            this.meshBuilder.Triangles.Add(k * 4 + 3);
            this.meshBuilder.Triangles.Add(k * 4 + 2);
            this.meshBuilder.Triangles.Add(k * 4 + 2);
            this.meshBuilder.Triangles.Add(k * 4 + 1);
            this.meshBuilder.Triangles.Add(k * 4);
        }

        // 设置MeshFilter网格
        if (this.mesh != null)
        {
            // DestroyImmediate is used because the component also runs in edit mode, where
            // deferred Destroy is not allowed.
            UnityEngine.Object.DestroyImmediate(this.mesh);
        }
        this.mesh = this.meshBuilder.CreateMesh();
        // Kept out of the hierarchy and not saved with the scene, since it is regenerated from the
        // serialized fields.
        this.mesh.hideFlags = HideFlags.HideInHierarchy | HideFlags.DontSaveInEditor | HideFlags.NotEditable;
        this.meshRenderer.sharedMaterials = new Material[] { GetMaterial(this.font) };
        this.meshFilter.mesh = this.mesh;
    }

    // 当组件激活的时候，
    public void OnEnable()
    {
        // Forces a rebuild on the next LateUpdate, which also covers field values loaded while
        // disabled.
        this.hasChanged = true; // 数据更改了
        if (this.font != null)
        {
            this.font.textureRebuildCallback += this.PrepareTexture;
            AddLabel(this.font);
        }
    }

    public void OnDisable()
    {
        this.hasChanged = false;
        this.meshFilter.mesh = null;
        if (this.mesh != null)
        {
            UnityEngine.Object.DestroyImmediate(this.mesh);
        }
        if (this.font != null)
        {
            this.font.textureRebuildCallback -= this.PrepareTexture;
            ReduceLabel(this.font);
        }
    }


    #region 内部方法

    /// <summary>
    /// Asks the font to rasterise every character of the current text at the current size and
    /// style, then marks the label dirty. It is also the font's textureRebuildCallback, so when the
    /// texture is rebuilt and old UVs go stale the label queues a rebuild.
    /// </summary>
    private void PrepareTexture()
    {
        // 更新字体的纹理信息
        if (this.font != null)
        {
            this.font.RequestCharactersInTexture(this.text, this.fontSize, this.fontStyle);
            this.hasChanged = true;
        }
    }

    // 添加阴影信息
    private void AddShadow(int start, int end, float x, float y)
    {
        // Works in two passes: the first appends an untouched copy of [start, end) in all four
        // channels, and the second shifts the originals by (x, y) and recolours them with
        // effectColor. Normals and UVs are reassigned to themselves, so only position and colour
        // change.
        Vector3 offset = new Vector3(x, y);
        // 完全拷贝一份
        for (int i = start; i < end; i++)
        {
            this.meshBuilder.Vertices.Add(this.meshBuilder.Vertices[i]);
            this.meshBuilder.Normals.Add(this.meshBuilder.Normals[i]);
            this.meshBuilder.UVs.Add(this.meshBuilder.UVs[i]);
            this.meshBuilder.Colors.Add(this.meshBuilder.Colors[i]);
        }
        for (int i = start; i < end; i++)
        {
            this.meshBuilder.Vertices[i] = this.meshBuilder.Vertices[i] + offset;
            this.meshBuilder.Normals[i] = this.meshBuilder.Normals[i];
            this.meshBuilder.UVs[i] = this.meshBuilder.UVs[i];
            this.meshBuilder.Colors[i] = this.effectColor; // 设置成其他的颜色
        }
    }
    #endregion

    #region 静态方法

    // 当Label3D被创建的时候，调用添加一次
    private static void AddLabel(Font font)
    {
        // The first label to use a font creates its material with the Unlit/Text shader, render
        // queue 3500 and the font material's current texture; later labels reuse that material.
        if (fontDictionary.ContainsKey(font))
        {
            // 当前引用的次数加一
            fontDictionary[font].labelCnt++;
        }
        else
        {
            FontInfo fi = new FontInfo();
            fi.labelCnt = 1;
            fi.labelMaterial = new Material(Shader.Find("Unlit/Text"));
            fi.labelMaterial.renderQueue = 3500;
            fi.labelMaterial.mainTexture = font.material.mainTexture;
            fontDictionary.Add(font, fi);
        }
    }

    // 当Label3D销毁的时候，调用减少一次
    private static void ReduceLabel(Font font)
    {
        // A font with no entry is ignored. At zero the entry is removed, and the next AddLabel for
        // that font creates a new material.
        if (fontDictionary.ContainsKey(font))
        {
            fontDictionary[font].labelCnt--;// 当前引用的次数减一
            if (fontDictionary[font].labelCnt <= 0) // 如果当前引用次数为0，删除
            {
                fontDictionary.Remove(font);
            }
        }
    }

    // 根据Font获取对应的渲染材质
    private static Material GetMaterial(Font font)
    {
        if (fontDictionary.ContainsKey(font))
        {
            return fontDictionary[font].labelMaterial;
        }
        return null;
    }
    #endregion
}

#region 字体管理
// 封装Font对象
class FontInfo
{
    public int labelCnt; // 引用的次数
    public Material labelMaterial; // 材质实体
}
#endregion
