// The engine's stand-in (UnityEngine): rendering types. Nothing is drawn; they keep their state
// (Camera also converts between screen, viewport and world points with the real projection formulas).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }
    public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }
    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
        public bool orthographic, useOcclusionCulling = true, hdr;
        public int cullingMask = -1, eventMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        public TransparencySortMode transparencySortMode;
        public DepthTextureMode depthTextureMode;
        public float[] layerCullDistances = new float[32];
        float m_aspect = -1f;
        public float aspect { get { return m_aspect > 0f ? m_aspect : pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f; } set { m_aspect = value; } }
        public void ResetAspect() { m_aspect = -1f; }
        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }
        /// <summary>
        /// Unity tracks the camera's movement; this stub always reports zero.
        /// </summary>
        public Vector3 velocity { get { return Vector3.zero; } }

        public static Camera main { get { foreach (Object o in EngineLoop.FindObjects(typeof(Camera))) { Camera c = (Camera)o; if (c.enabled && c.gameObject.CompareTag("MainCamera")) return c; } return null; } }
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Array.FindAll(EngineLoop.FindObjects(typeof(Camera)).ConvertAll(o => (Camera)o).ToArray(), c => c.enabled); } }
        public static int allCamerasCount { get { return allCameras.Length; } }
        public static int GetAllCameras(Camera[] cameras) { Camera[] all = allCameras; int n = Math.Min(all.Length, cameras.Length); Array.Copy(all, cameras, n); return n; }

        float HalfHeight(float z) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(v.z);
            if (h == 0f) return new Vector3(0.5f, 0.5f, v.z);
            return new Vector3(v.x / (h * aspect) * 0.5f + 0.5f, v.y / h * 0.5f + 0.5f, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 vp)
        {
            float h = HalfHeight(vp.z);
            Vector3 local = new Vector3((vp.x - 0.5f) * 2f * h * aspect, (vp.y - 0.5f) * 2f * h, vp.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 ViewportToScreenPoint(Vector3 vp) { Rect r = pixelRect; return new Vector3(r.x + vp.x * r.width, r.y + vp.y * r.height, vp.z); }
        public Vector3 ScreenToViewportPoint(Vector3 sp) { Rect r = pixelRect; return new Vector3((sp.x - r.x) / r.width, (sp.y - r.y) / r.height, sp.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public Vector3 ScreenToWorldPoint(Vector3 sp) { return ViewportToWorldPoint(ScreenToViewportPoint(sp)); }
        public Ray ViewportPointToRay(Vector3 vp)
        {
            if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(vp.x, vp.y, nearClipPlane)), transform.forward);
            return new Ray(transform.position, ViewportToWorldPoint(new Vector3(vp.x, vp.y, 1f)) - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 sp) { return ViewportPointToRay(ScreenToViewportPoint(sp)); }
        /// <summary>
        /// Unity's camera space follows the OpenGL convention, with forward along negative z, so it
        /// differs from transform.worldToLocalMatrix; this stub returns the transform's matrix
        /// unchanged.
        /// </summary>
        public Matrix4x4 worldToCameraMatrix { get { return transform.worldToLocalMatrix; } }
        public Matrix4x4 cameraToWorldMatrix { get { return transform.localToWorldMatrix; } }
        /// <summary>
        /// Unity derives this from the field of view, aspect and clip planes; here it stays
        /// identity until it is set, and the point conversions above never read it.
        /// </summary>
        public Matrix4x4 projectionMatrix = Matrix4x4.identity;
        public void ResetProjectionMatrix() { projectionMatrix = Matrix4x4.identity; }
        public void Render() { }
        public void RenderWithShader(Shader shader, string replacementTag) { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane; orthographic = other.orthographic;
            orthographicSize = other.orthographicSize; depth = other.depth; cullingMask = other.cullingMask; clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor; rect = other.rect; targetTexture = other.targetTexture; m_aspect = other.m_aspect;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public int maximumLOD = 600;
        /// <summary>
        /// Unity reports per shader and platform; this stub always says supported, and it always
        /// gives 2000 as the render queue.
        /// </summary>
        public bool isSupported { get { return true; } }
        public int renderQueue { get { return 2000; } }
        public static Shader Find(string name)
        {
            if (name == null) return null;
            // Unity's Find gives null for an unknown name; this stub creates and caches a shader
            // for any name that is not null.
            lock (shaders) { Shader s; if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { m_name = name }; return s; }
        }
        public static void WarmupAllShaders() { }
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name) { lock (ids) { int id; if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1; return id; } }
        public static int globalMaximumLOD = 600;
        public static void SetGlobalFloat(string name, float value) { }
        public static void SetGlobalColor(string name, Color value) { }
        public static void SetGlobalVector(string name, Vector4 value) { }
        public static void SetGlobalTexture(string name, Texture value) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = -1;
        public string[] shaderKeywords = new string[0];
        public Material(Shader shader) { this.shader = shader; m_name = shader == null ? "" : shader.name; }
        public Material(Material source) { if (source != null) { shader = source.shader; m_name = source.m_name; renderQueue = source.renderQueue; CopyPropertiesFromMaterial(source); } }
        /// <summary>
        /// Unity compiles the string as shader source; this stub only looks it up as a shader name.
        /// </summary>
        public Material(string contents) { shader = Shader.Find(contents); }
        internal Material() { }
        internal override Object CloneAsset() { return new Material(this); }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public int passCount { get { return 1; } }
        T Get<T>(string n, T d) { object v; return props.TryGetValue(n, out v) && v is T ? (T)v : d; }
        /// <summary>
        /// Unity checks the shader's properties; this stub always answers true.
        /// </summary>
        public bool HasProperty(string name) { return true; }
        public void SetTexture(string name, Texture t) { props[name] = t; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetColor(string name, Color c) { props[name] = c; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetFloat(string name, float v) { props[name] = v; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetInt(string name, int v) { props[name] = v; }
        public int GetInt(string name) { return Get(name, 0); }
        public void SetVector(string name, Vector4 v) { props[name] = v; }
        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
        public void SetMatrix(string name, Matrix4x4 m) { props[name] = m; }
        public void SetTextureOffset(string name, Vector2 v) { props[name + "_ST_offset"] = v; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 v) { props[name + "_ST_scale"] = v; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST_scale", Vector2.one); }
        public void CopyPropertiesFromMaterial(Material m) { foreach (KeyValuePair<string, object> kv in m.props) props[kv.Key] = kv.Value; }
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
        public bool SetPass(int pass) { return true; }
    }

    public class Texture : Object
    {
        internal int m_width = 2, m_height = 2;
        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;
        public float mipMapBias;
        public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }
        public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format = TextureFormat.RGBA32;
        public int mipmapCount = 1;
        public Texture2D(int width, int height) { m_width = width; m_height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { m_width = width; m_height = height; this.format = format; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
        internal Texture2D() { }
        internal override Object CloneAsset() { Texture2D t = (Texture2D)base.CloneAsset(); if (pixels != null) t.pixels = (Color[])pixels.Clone(); return t; }
        Color[] Pixels { get { if (pixels == null || pixels.Length != m_width * m_height) pixels = new Color[Math.Max(0, m_width * m_height)]; return pixels; } }
        public Color GetPixel(int x, int y) { x = Mathf.Clamp(x, 0, m_width - 1); y = Mathf.Clamp(y, 0, m_height - 1); return Pixels[y * m_width + x]; }
        /// <summary>
        /// Unity interpolates between neighbouring pixels and applies the wrap mode; this stub
        /// returns the nearest pixel, clamped to the edges.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * m_width), (int)(v * m_height)); }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < m_width && y < m_height) Pixels[y * m_width + x] = c; }
        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
        public Color[] GetPixels(int x, int y, int w, int h) { Color[] r = new Color[w * h]; for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j); return r; }
        public Color32[] GetPixels32() { return Array.ConvertAll(Pixels, c => (Color32)c); }
        public void SetPixels(Color[] colors) { Array.Copy(colors, Pixels, Math.Min(colors.Length, Pixels.Length)); }
        public void SetPixels(int x, int y, int w, int h, Color[] colors) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]); }
        public void SetPixels32(Color32[] colors) { SetPixels(Array.ConvertAll(colors, c => (Color)c)); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int w, int h) { m_width = w; m_height = h; pixels = null; return true; }
        public bool Resize(int w, int h, TextureFormat f, bool mipmap) { format = f; return Resize(w, h); }
        /// <summary>
        /// Unity copies pixels from the active render target; here the texture is left unchanged.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Compress(bool highQuality) { }
        /// <summary>Takes the size from a PNG or JPEG header; the pixels stay blank.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) break;
                    int marker = data[i + 1], len = data[i + 2] << 8 | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3) { Resize(data[i + 7] << 8 | data[i + 8], data[i + 5] << 8 | data[i + 6]); return true; }
                    i += 2 + len;
                }
            return false;
        }
        /// <summary>
        /// Unity returns the encoded image; this stub returns an empty array, and so does
        /// EncodeToJPG.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
        public byte[] EncodeToJPG() { return new byte[0]; }
        /// <summary>
        /// Unity returns one shared white texture; this stub makes a new 4×4 texture on each call,
        /// and its pixels keep the default Color, all components zero, rather than white.
        /// </summary>
        public static Texture2D whiteTexture { get { return new Texture2D(4, 4) { m_name = "white" }; } }
        public static Texture2D blackTexture { get { return new Texture2D(4, 4) { m_name = "black" }; } }
    }

    public class RenderTexture : Texture
    {
        public int depth, antiAliasing = 1;
        public RenderTextureFormat format;
        public bool isPowerOfTwo, useMipMap;
        public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        public static RenderTexture active;
        public bool Create() { return true; }
        public void Release() { }
        public bool IsCreated() { return true; }
        public void DiscardContents() { }
        /// <summary>
        /// Unity pools temporary textures and reuses them; here each call allocates a new one, and
        /// ReleaseTemporary does nothing.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depth) { return new RenderTexture(width, height, depth); }
        public static RenderTexture GetTemporary(int width, int height, int depth, RenderTextureFormat format) { return new RenderTexture(width, height, depth, format); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public sealed class Sprite : Object
    {
        public Rect rect;
        public Texture2D texture;
        public Vector2 pivot;
        public Bounds bounds;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot, m_name = texture == null ? "" : texture.name }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0], uv1 = new Vector2[0];
        public Color[] colors = new Color[0];
        public Color32[] colors32 = new Color32[0];
        public int[] triangles = new int[0];
        public Bounds bounds;
        public int subMeshCount = 1;
        public Matrix4x4[] bindposes = new Matrix4x4[0];
        public BoneWeight[] boneWeights = new BoneWeight[0];
        public int vertexCount { get { return vertices.Length; } }
        public Mesh() { }
        internal override Object CloneAsset()
        {
            Mesh m = (Mesh)base.CloneAsset();
            m.vertices = (Vector3[])vertices.Clone(); m.normals = (Vector3[])normals.Clone(); m.tangents = (Vector4[])tangents.Clone(); m.uv = (Vector2[])uv.Clone();
            m.colors = (Color[])colors.Clone(); m.triangles = (int[])triangles.Clone();
            return m;
        }
        public void Clear() { Clear(true); }
        /// <summary>
        /// keepVertexLayout is ignored; every listed array is replaced with an empty one.
        /// </summary>
        public void Clear(bool keepVertexLayout) { vertices = new Vector3[0]; normals = new Vector3[0]; tangents = new Vector4[0]; uv = new Vector2[0]; uv2 = new Vector2[0]; colors = new Color[0]; colors32 = new Color32[0]; triangles = new int[0]; bounds = new Bounds(); }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        /// <summary>
        /// Unity computes normals from the triangles; this stub sets every normal to Vector3.back.
        /// </summary>
        public void RecalculateNormals() { normals = new Vector3[vertices.Length]; for (int i = 0; i < normals.Length; i++) normals[i] = Vector3.back; }
        /// <summary>
        /// The submesh index is ignored, so every submesh shares one index list that each call
        /// replaces.
        /// </summary>
        public void SetTriangles(int[] tris, int submesh) { triangles = tris; }
        public int[] GetTriangles(int submesh) { return triangles; }
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) { triangles = indices; }
        public void MarkDynamic() { }
        public void Optimize() { }
        public void UploadMeshData(bool markNoLogerReadable) { }
    }
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }
    public struct BoneWeight { public int boneIndex0, boneIndex1, boneIndex2, boneIndex3; public float weight0, weight1, weight2, weight3; }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true, castShadows = true, receiveShadows = true, useLightProbes;
        public int sortingOrder, sortingLayerID, lightmapIndex = -1;
        public string sortingLayerName = "Default";
        public Material[] sharedMaterials = new Material[0];
        /// <summary>The renderer's box in the world: with no mesh drawn, an empty box at the object's position.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; } }
        public Material material
        {
            // Unity's material getter duplicates the shared material for this renderer; this stub
            // returns the shared material itself, creating a Diffuse one only when none is set.
            get { if (sharedMaterial == null) sharedMaterial = new Material(Shader.Find("Diffuse")); return sharedMaterial; }
            set { sharedMaterial = value; }
        }
        /// <summary>
        /// Unity's materials getter returns copies; this stub returns the shared array.
        /// </summary>
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value ?? new Material[0]; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
        public SkinQuality quality;
        public bool updateWhenOffscreen;
        public Bounds localBounds;
        public void BakeMesh(Mesh mesh) { }
    }
    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        readonly List<Vector3> positions = new List<Vector3>();
        public void SetVertexCount(int count) { while (positions.Count < count) positions.Add(Vector3.zero); if (positions.Count > count) positions.RemoveRange(count, positions.Count - count); }
        public void SetPosition(int index, Vector3 position) { if (index >= positions.Count) SetVertexCount(index + 1); positions[index] = position; }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }
    public class TrailRenderer : Renderer { public float time = 5f, startWidth = 1f, endWidth = 1f; public bool autodestruct; }
    public class ParticleRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        bool playing;
        public float duration = 5f, playbackSpeed = 1f, startDelay, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation, emissionRate = 10f, time, gravityModifier;
        public bool loop = true, playOnAwake = true, enableEmission = true;
        public Color startColor = Color.white;
        public int maxParticles = 1000;
        public uint randomSeed;
        /// <summary>
        /// No particles are ever simulated, so the count is always 0 and Emit does nothing.
        /// </summary>
        public int particleCount { get { return 0; } }
        public bool isPlaying { get { return playing; } }
        public bool isStopped { get { return !playing; } }
        public bool isPaused { get; private set; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { playing = true; isPaused = false; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Stop(false); }
        public void Pause() { Pause(true); }
        /// <summary>
        /// Unlike Unity, the withChildren flag is ignored, so only this system is paused.
        /// </summary>
        public void Pause(bool withChildren) { isPaused = true; playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { time = t; }
        public void Simulate(float t, bool withChildren) { time = t; }
        public void Simulate(float t, bool withChildren, bool restart) { time = t; }
        public void Emit(int count) { }
        /// <summary>
        /// Unity keeps a system alive while particles remain, even after it stops; here it is alive
        /// only while playing.
        /// </summary>
        public bool IsAlive() { return playing; }
        public bool IsAlive(bool withChildren) { return playing; }
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f, range = 10f, spotAngle = 30f, shadowStrength = 1f;
        public LightShadows shadows;
        public int cullingMask = -1;
    }

    public class Projector : Behaviour { public float nearClipPlane = 0.1f, farClipPlane = 100f, fieldOfView = 30f, aspectRatio = 1f, orthographicSize = 10f; public bool orthographic; public Material material; public int ignoreLayers; }

    public struct CharacterInfo
    {
        public int index, size;
        public Rect uv, vert;
        public float width;
        public FontStyle style;
        public bool flipped;
        public int advance { get { return (int)width; } set { width = value; } }
        public int glyphWidth { get { return (int)vert.width; } }
        public int glyphHeight { get { return (int)-vert.height; } }
        public int minX { get { return (int)vert.x; } }
        public int maxX { get { return (int)(vert.x + vert.width); } }
        public int minY { get { return (int)(vert.y + vert.height); } }
        public int maxY { get { return (int)vert.y; } }
        public Vector2 uvBottomLeft { get { return new Vector2(uv.x, uv.y); } }
        public Vector2 uvBottomRight { get { return new Vector2(uv.xMax, uv.y); } }
        public Vector2 uvTopLeft { get { return new Vector2(uv.x, uv.yMax); } }
        public Vector2 uvTopRight { get { return new Vector2(uv.xMax, uv.yMax); } }
    }

    /// <summary>A dynamic font with stand-in metrics: a glyph is half the size wide for ASCII, the size wide otherwise.</summary>
    public sealed class Font : Object
    {
        public delegate void FontTextureRebuildCallback();
        public FontTextureRebuildCallback textureRebuildCallback { get; set; }
        public static event Action<Font> textureRebuilt;
        public Material material = new Material(Shader.Find("GUI/Text Shader"));
        public string[] fontNames = new string[0];
        public bool dynamic = true;
        public int fontSize = 16, ascent = 13, lineHeight = 16;
        public CharacterInfo[] characterInfo = new CharacterInfo[0];
        public Font() { }
        public Font(string name) { m_name = name; }
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname) { fontSize = size }; }
        public static string[] GetOSInstalledFontNames() { return new string[0]; }
        /// <summary>
        /// Unity checks the font's glyphs; this stub always answers true.
        /// </summary>
        public bool HasCharacter(char c) { return true; }
        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, fontSize, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            if (size <= 0) size = fontSize;
            float w = ch < 128 ? size * 0.5f : size;
            info = new CharacterInfo { index = ch, size = size, style = style, width = w, vert = new Rect(0f, 0f, w, -size), uv = new Rect(0f, 0f, 0f, 0f) };
            return true;
        }
        internal static void RaiseRebuilt(Font f) { Action<Font> h = textureRebuilt; if (h != null) h(f); }
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = Color.gray, ambientLight = Color.gray;
        public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static Material skybox;
    }
    public static class QualitySettings
    {
        static int level = 3;
        public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int vSyncCount, antiAliasing, pixelLightCount = 1, masterTextureLimit, maximumLODLevel;
        public static float shadowDistance = 50f, lodBias = 1f;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }
    public static class Graphics
    {
        /// <summary>
        /// Unity copies the source into the destination through the material; these calls leave the
        /// destination unchanged.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
    }
}
