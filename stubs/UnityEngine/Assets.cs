// The engine's stand-in (UnityEngine): assets. Prefabs and levels are blank placeholders made from the prefab table
// (Resources.PrefabTablePath, default src/Resources/prefabs.txt): a line "NAME Class [Class …]" gives the classes on the
// placeholder named NAME, a line "NAME/OBJECT Class …" adds a named object to it; a line whose first class is an asset
// type ("NAME Texture2D") makes an untyped Resources.Load of NAME, or the main asset of a bundle file whose path ends
// in NAME ("Hero/Normal/2002 Texture2D"), give a blank asset of that type; "tag=TAG",
// "layer=NAME", "pos=X,Y,Z" and "rot=X,Y,Z" (Euler degrees) among the classes set the object's tag, layer,
// localPosition and localEulerAngles, "closed" makes Find of a child the table does not list give null (as in a real
// prefab, for code that probes children until one is missing), "Class.field=VALUE" sets a field of the object's Class
// as the editor does (VALUE: another object of the prefab by its path from the root, a blank asset's name for an asset
// field, or a number or word; "x,y,z" a vector, "cx,cy,cz,sx,sy,sz" bounds), a line "NAME AssetType
// AssetType.field=VALUE" sets that field of the blank asset NAME (a mesh's bounds), and "%20" in NAME/OBJECT stands for
// a space. Text assets are read from src/Resources; textures, clips, materials… are blank objects named after the path.
// WWW reads files and loopback http only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_bytes = new byte[0];
        public TextAsset() { }
        public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        public string text { get { return WWW.Decode(m_bytes); } }
        public byte[] bytes { get { return m_bytes; } }
        public override string ToString() { return text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;
        public Object asset { get { return m_asset; } }
    }
    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_asset;
        public Object asset { get { return m_asset; } }
        public Object[] allAssets { get { return new[] { m_asset }; } }
    }
    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_bundle;
        public AssetBundle assetBundle { get { return m_bundle; } }
    }

    public static class Resources
    {
        static string tablePath;
        /// <summary>The prefab table; the host may set it. Default: src/Resources/prefabs.txt under the folder found
        /// by walking up from the current directory (then the program's folder).</summary>
        public static string PrefabTablePath
        {
            get
            {
                if (tablePath != null) return tablePath;
                string root = Application.FindRoot("Resources");
                return root == null ? null : Path.Combine(root, "src", "Resources", "prefabs.txt");
            }
            set { tablePath = value; table = null; }
        }
        /// <summary>Where text assets are read from: the folder of the prefab table.</summary>
        public static string ResourcesFolder { get { string p = PrefabTablePath; return p == null ? null : Path.GetDirectoryName(p); } }

        static Dictionary<string, List<string>> table;
        static Dictionary<string, List<KeyValuePair<string, List<string>>>> children;
        static string tableFrom;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static void ReadTable()
        {
            string path = PrefabTablePath;
            if (table != null && tableFrom == path) return;
            tableFrom = path;
            table = new Dictionary<string, List<string>>();
            children = new Dictionary<string, List<KeyValuePair<string, List<string>>>>();
            List<KeyValuePair<string, List<string>>> lines = new List<KeyValuePair<string, List<string>>>();
            if (path != null && File.Exists(path))
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("//")) continue;
                    string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    lines.Add(new KeyValuePair<string, List<string>>(parts[0].Replace("%20", " "), new List<string>(parts).GetRange(1, parts.Length - 1)));
                }
            // a key names a prefab or level unless a shorter prefix of it does ("A", "A/B", "A/B/C": only A)
            HashSet<string> keys = new HashSet<string>();
            List<string> sorted = lines.ConvertAll(l => l.Key);
            sorted.Sort((a, b) => a.Length.CompareTo(b.Length));
            foreach (string k in sorted) if (Owner(k, keys) == null) keys.Add(k);
            foreach (KeyValuePair<string, List<string>> l in lines)
            {
                // "NAME/OBJECT" when some prefab line is NAME (the longest such prefix); otherwise the whole key names a prefab
                string owner = Owner(l.Key, keys);
                if (owner == null)
                {
                    List<string> cls;
                    if (!table.TryGetValue(l.Key, out cls)) table[l.Key] = cls = new List<string>();
                    cls.AddRange(l.Value);
                }
                else
                {
                    List<KeyValuePair<string, List<string>>> list;
                    if (!children.TryGetValue(owner, out list)) children[owner] = list = new List<KeyValuePair<string, List<string>>>();
                    list.Add(new KeyValuePair<string, List<string>>(l.Key.Substring(owner.Length + 1), l.Value));
                }
            }
        }
        static string Owner(string key, HashSet<string> prefabs)
        {
            for (int i = key.LastIndexOf('/'); i > 0; i = key.LastIndexOf('/', i - 1))
                if (prefabs.Contains(key.Substring(0, i))) return key.Substring(0, i);
            return null;
        }
        static string TableKey(string path)
        {
            ReadTable();
            if (table.ContainsKey(path)) return path;
            string last = LastPart(path);
            return table.ContainsKey(last) ? last : null;
        }
        internal static string LastPart(string path)
        {
            string p = (path ?? "").Replace('\\', '/').TrimEnd('/');
            return p.Substring(p.LastIndexOf('/') + 1);
        }
        static void AddClasses(GameObject g, List<string> classes, List<KeyValuePair<GameObject, string>> fields)
        {
            foreach (string c in classes)
            {
                if (c == "closed") { g.m_closed = true; continue; }
                if (c.IndexOf('=') > c.IndexOf('.') && c.IndexOf('.') > 0) { fields.Add(new KeyValuePair<GameObject, string>(g, c)); continue; }
                if (c.StartsWith("tag=")) { g.tag = c.Substring(4); continue; }
                if (c.StartsWith("layer=")) { g.layer = LayerMask.NameToLayer(c.Substring(6)); continue; }
                if (c.StartsWith("pos=")) { g.m_transform.localPosition = Vec(c.Substring(4)); continue; }
                if (c.StartsWith("rot=")) { g.m_transform.localEulerAngles = Vec(c.Substring(4)); continue; }
                Type t = EngineLoop.FindType(c);
                if (t == null || !typeof(Component).IsAssignableFrom(t)) { if (t == null) Debug.LogError("prefab table: no class " + c); }
                else if (g.GetComponent(t) == null) g.AddComponent(t);
            }
        }
        /// <summary>"Class.field=VALUE" on an object: sets the field of its Class component (added if missing) once every
        /// object of the prefab or level is made; for a field that holds an engine object, VALUE is the path of another
        /// object from the placeholder's root ("." the root itself), for a field that holds an asset (a clip, a mesh…) the
        /// name of a blank asset of the field's type, else a number, word or enum name.</summary>
        static void SetFields(Transform root, List<KeyValuePair<GameObject, string>> fields)
        {
            foreach (KeyValuePair<GameObject, string> f in fields)
            {
                int dot = f.Value.IndexOf('.'), eq = f.Value.IndexOf('=');
                Type t = EngineLoop.FindType(f.Value.Substring(0, dot));
                if (t == null || !typeof(Component).IsAssignableFrom(t)) { Debug.LogError("prefab table: no class " + f.Value); continue; }
                Component c = f.Key.GetComponent(t) ?? f.Key.AddComponent(t);
                string name = f.Value.Substring(dot + 1, eq - dot - 1), value = f.Value.Substring(eq + 1).Replace("%20", " ");
                System.Reflection.FieldInfo field = FieldOf(t, name);
                if (field == null) { Debug.LogError("prefab table: no field " + f.Value); continue; }
                Type ft = field.FieldType;
                object v;
                if (typeof(Object).IsAssignableFrom(ft) && ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
                    v = MakeAsset(value, ft);
                else if (typeof(Object).IsAssignableFrom(ft))
                {
                    Transform target = value == "." ? root : root.Find(value, false);
                    v = target == null ? null : ft == typeof(GameObject) ? target.m_go : ft == typeof(Transform) ? target : (object)target.m_go.GetComponent(ft);
                    if (v == null) Debug.LogError("prefab table: no object " + f.Value);
                }
                else v = Value(value, ft);
                field.SetValue(c, v);
            }
        }
        /// <summary>A field of t or of a class it derives from, public or not (as the editor sets them), or null.</summary>
        static System.Reflection.FieldInfo FieldOf(Type t, string name)
        {
            System.Reflection.FieldInfo field = null;
            for (Type b = t; b != null && field == null; b = b.BaseType)
                field = b.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            return field;
        }
        /// <summary>A field's VALUE: an enum name, "x,y,z" for a Vector3, "cx,cy,cz,sx,sy,sz" (centre, size) for
        /// Bounds, else a number or word.</summary>
        static object Value(string value, Type ft)
        {
            if (ft.IsEnum) return Enum.Parse(ft, value);
            if (ft == typeof(Vector3)) return Vec(value);
            if (ft == typeof(Bounds)) { int i = value.IndexOf(',', value.IndexOf(',', value.IndexOf(',') + 1) + 1); return new Bounds(Vec(value.Substring(0, i)), Vec(value.Substring(i + 1))); }
            return Convert.ChangeType(value, ft, System.Globalization.CultureInfo.InvariantCulture);
        }
        static Vector3 Vec(string xyz)
        {
            string[] p = xyz.Split(',');
            return new Vector3(float.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture));
        }
        /// <summary>A placeholder GameObject for a prefab path: named after its last part, with the table's classes.</summary>
        internal static GameObject MakePrefab(string path, bool asset)
        {
            GameObject g = new GameObject(LastPart(path), asset);
            g.m_placeholder = true;
            string key = TableKey(path);
            if (key == null) return g;
            if (!asset) g.m_activeSelf = false;
            List<KeyValuePair<GameObject, string>> fields = new List<KeyValuePair<GameObject, string>>();
            AddClasses(g, table[key], fields);
            List<KeyValuePair<string, List<string>>> list;
            if (children.TryGetValue(key, out list))
                foreach (KeyValuePair<string, List<string>> child in list) AddClasses(g.m_transform.Find(child.Key, true, true).m_go, child.Value, fields);
            SetFields(g.m_transform, fields);
            if (!asset) g.SetActive(true);
            return g;
        }
        /// <summary>Makes a level's placeholder: a root named after the level with the table's classes, and each
        /// "NAME/OBJECT" line as an object of the scene (roots by the first part of OBJECT).</summary>
        internal static void MakeLevel(string name)
        {
            string key = TableKey(name);
            GameObject root = new GameObject(name);
            root.m_placeholder = true;
            if (key == null) return;
            List<GameObject> made = new List<GameObject> { root };
            root.m_activeSelf = false;
            List<KeyValuePair<GameObject, string>> fields = new List<KeyValuePair<GameObject, string>>();
            AddClasses(root, table[key], fields);
            List<KeyValuePair<string, List<string>>> list;
            if (children.TryGetValue(key, out list))
                foreach (KeyValuePair<string, List<string>> child in list)
                {
                    string first = child.Key.Split('/')[0];
                    GameObject top = made.Find(g => g.m_name == first && g != root);
                    if (top == null) { top = new GameObject(first); top.m_placeholder = true; top.m_activeSelf = false; made.Add(top); }
                    int slash = child.Key.IndexOf('/');
                    GameObject target = slash < 0 ? top : top.m_transform.Find(child.Key.Substring(slash + 1), true, true).m_go;
                    AddClasses(target, child.Value, fields);
                }
            SetFields(root.m_transform, fields);
            // every object of the level exists and is active before the root's script wakes (GameObject.Find in its Awake)
            for (int i = 1; i < made.Count; i++) made[i].SetActive(true);
            root.SetActive(true);
        }

        static string TextFile(string path)
        {
            string dir = ResourcesFolder;
            if (dir == null) return null;
            string full = Path.Combine(dir, path.Replace('\\', '/'));
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder)) return null;
            foreach (string f in Directory.GetFiles(folder, Path.GetFileName(full) + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && !f.EndsWith(".meta") && Path.GetFileName(f) != "prefabs.txt") return f;
            return null;
        }
        /// <summary>The asset type that a table line names for a bundle file (its path's trailing parts without the
        /// extension, longest first: "Hero/Normal/2002 Texture2D" keeps an icon apart from the model bundle 2002), else null.</summary>
        internal static Type BundleAssetType(string url)
        {
            ReadTable();
            string p = (url ?? "").Replace('\\', '/');
            p = p.Substring(0, p.Length - Path.GetExtension(p).Length);
            for (int i = p.IndexOf('/'); i >= 0; i = p.IndexOf('/', i + 1))
            {
                List<string> cls;
                Type t = table.TryGetValue(p.Substring(i + 1), out cls) && cls.Count > 0 ? EngineLoop.FindType(cls[0]) : null;
                if (t != null && typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)) return t;
            }
            return null;
        }
        /// <summary>An asset for a path: a TextAsset from a file, a GameObject placeholder, or a blank object of the type.</summary>
        internal static Object MakeAsset(string path, Type type)
        {
            if (type == null) type = typeof(Object);
            string file = TextFile(path);
            if (type == typeof(TextAsset) || (file != null && type.IsAssignableFrom(typeof(TextAsset))))
                return file == null ? null : new TextAsset { m_bytes = File.ReadAllBytes(file), m_name = LastPart(path) };
            if (type == typeof(Object))
            {
                // a table line may name an asset type instead of components ("flag Texture2D")
                string key = TableKey(path);
                Type asset = key == null || table[key].Count == 0 ? null : EngineLoop.FindType(table[key][0]);
                if (asset != null && typeof(Object).IsAssignableFrom(asset) && !typeof(Component).IsAssignableFrom(asset) && asset != typeof(GameObject)) type = asset;
            }
            if (type == typeof(Object) || type == typeof(GameObject)) return MakePrefab(path, true);
            if (typeof(Component).IsAssignableFrom(type)) return MakePrefab(path, true).GetComponent(type);
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            Object o = (Object)Activator.CreateInstance(type, true);
            o.m_name = LastPart(path);
            // a line naming the asset's type ("road Mesh Mesh.bounds=…") sets its fields
            string line = TableKey(path);
            if (line != null && table[line].Count > 0 && table[line][0] == type.Name)
                foreach (string f in table[line])
                    if (f.StartsWith(type.Name + ".") && f.IndexOf('=') > 0)
                    {
                        System.Reflection.FieldInfo field = FieldOf(type, f.Substring(type.Name.Length + 1, f.IndexOf('=') - type.Name.Length - 1));
                        field.SetValue(o, Value(f.Substring(f.IndexOf('=') + 1), field.FieldType));
                    }
            return o;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance;
            Object o;
            lock (cache)
            {
                if (cache.TryGetValue(key, out o) && o != null) return o;
                o = MakeAsset(path, systemTypeInstance);
                cache[key] = o;
            }
            return o;
        }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type) { ResourceRequest r = new ResourceRequest { m_asset = Load(path, type) }; r.Complete(); return r; }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type) { Object o = Load(path, type); return o == null ? new Object[0] : new[] { o }; }
        public static T[] LoadAll<T>(string path) where T : Object { T o = Load<T>(path); return o == null ? new T[0] : new[] { o }; }
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation().Done(); }
        internal static void ClearCache() { lock (cache) cache.Clear(); }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        Object main;
        string m_url;
        internal AssetBundle(string name) { m_name = name; }
        public Object mainAsset { get { return main ?? (main = Resources.MakeAsset(m_name, (m_url == null ? null : Resources.BundleAssetType(m_url)) ?? typeof(Object))); } }
        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            string key = name + "|" + type;
            Object o;
            if (!loaded.TryGetValue(key, out o) || o == null) loaded[key] = o = Resources.MakeAsset(name, type);
            return o;
        }
        public T Load<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }
        public Object LoadAsset(string name) { return Load(name); }
        public Object LoadAsset(string name, Type type) { return Load(name, type); }
        public T LoadAsset<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }
        public AssetBundleRequest LoadAsync(string name, Type type) { AssetBundleRequest r = new AssetBundleRequest { m_asset = Load(name, type) }; r.Complete(); return r; }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return LoadAsync(name, type); }
        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAsync(name, typeof(Object)); }
        public Object[] LoadAll() { return new[] { mainAsset }; }
        public Object[] LoadAll(Type type) { return new[] { Load(m_name, type) }; }
        public Object[] LoadAllAssets() { return LoadAll(); }
        public bool Contains(string name) { return true; }
        public string[] GetAllAssetNames() { return new[] { m_name }; }
        public void Unload(bool unloadAllLoadedObjects) { loaded.Clear(); m_destroyed = true; }
        static string NameOf(string path) { return Path.GetFileNameWithoutExtension(Resources.LastPart(path)); }
        public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? new AssetBundle(NameOf(path)) : null; }
        public static AssetBundle LoadFromFile(string path) { return CreateFromFile(path); }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle("bundle"); }
        public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle("bundle"); }
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { AssetBundleCreateRequest r = new AssetBundleCreateRequest { m_bundle = new AssetBundle("bundle") }; r.Complete(); return r; }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return CreateFromMemory(binary); }
        internal static AssetBundle FromUrl(string url) { return new AssetBundle(NameOf(url)) { m_url = url }; }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, byte[]>> fields = new List<KeyValuePair<string, byte[]>>();
        public Dictionary<string, string> headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, Encoding.UTF8.GetBytes(value ?? ""))); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents)); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }
        public byte[] data
        {
            get
            {
                StringBuilder b = new StringBuilder();
                foreach (KeyValuePair<string, byte[]> f in fields)
                {
                    if (b.Length > 0) b.Append('&');
                    b.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(Encoding.UTF8.GetString(f.Value)));
                }
                return Encoding.UTF8.GetBytes(b.ToString());
            }
        }
    }

    /// <summary>Reads file paths and file:// URLs from disk at once; http(s) only to loopback, in the background;
    /// any other host fails with error set.</summary>
    public class WWW : IDisposable
    {
        byte[] m_bytes;
        string m_error;
        volatile bool m_done;
        Texture2D m_texture;
        AssetBundle m_bundle;
        public readonly string url;
        public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
        public ThreadPriority threadPriority;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            try { Start(url, postData, headers); }
            catch (Exception e) { Fail(e.Message); }
        }
        void Fail(string e) { m_error = e; m_bytes = new byte[0]; m_done = true; }
        void Start(string url, byte[] post, Dictionary<string, string> headers)
        {
            if (string.IsNullOrEmpty(url)) { Fail("Empty URL"); return; }
            Uri uri;
            if (!url.Contains("://")) { ReadFile(url); return; }
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { Fail("Malformed URL"); return; }
            if (uri.IsFile) { ReadFile(uri.LocalPath); return; }
            if (uri.Scheme == "jar") { Fail("Unsupported URL"); return; }
            if ((uri.Scheme != "http" && uri.Scheme != "https") || !uri.IsLoopback) { Fail("Cannot resolve destination host"); return; }
            Task.Run(async () =>
            {
                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        HttpRequestMessage req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, uri);
                        if (post != null) req.Content = new ByteArrayContent(post);
                        if (headers != null)
                            foreach (KeyValuePair<string, string> h in headers)
                                if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        HttpResponseMessage res = await client.SendAsync(req);
                        byte[] body = await res.Content.ReadAsByteArrayAsync();
                        foreach (KeyValuePair<string, IEnumerable<string>> h in res.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                        responseHeaders["STATUS"] = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
                        if (!res.IsSuccessStatusCode) m_error = (int)res.StatusCode + " " + res.ReasonPhrase;
                        m_bytes = body;
                    }
                }
                catch (Exception e) { m_error = e.Message; m_bytes = new byte[0]; }
                m_done = true;
            });
        }
        void ReadFile(string path)
        {
            if (File.Exists(path)) { m_bytes = File.ReadAllBytes(path); m_done = true; }
            else Fail("Couldn't open file " + path);
        }

        internal static string Decode(byte[] b)
        {
            if (b == null) return "";
            int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, start, b.Length - start);
        }
        public bool isDone { get { return m_done; } }
        public float progress { get { return m_done ? 1f : 0f; } }
        public float uploadProgress { get { return m_done ? 1f : 0f; } }
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
        public int size { get { return bytes.Length; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string text { get { return Decode(bytes); } }
        public Texture2D texture
        {
            get
            {
                if (m_texture == null) { m_texture = new Texture2D(2, 2); m_texture.name = Path.GetFileNameWithoutExtension(Resources.LastPart(url)); m_texture.LoadImage(bytes); }
                return m_texture;
            }
        }
        public Texture2D textureNonReadable { get { return texture; } }
        public AssetBundle assetBundle { get { return m_bundle ?? (m_bundle = m_done && m_error == null ? AssetBundle.FromUrl(url) : null); } }
        public AudioClip audioClip { get { AudioClip c = new AudioClip(); c.name = Resources.LastPart(url); return c; } }
        public AudioClip GetAudioClip(bool threeD) { return audioClip; }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return audioClip; }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
        public static string EscapeURL(string s, Encoding e) { return EscapeURL(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
        public static string UnEscapeURL(string s, Encoding e) { return UnEscapeURL(s); }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
    }

    public static class Caching
    {
        public static bool enabled = true;
        public static bool ready = true;
        public static long maximumAvailableDiskSpace = long.MaxValue;
        public static bool CleanCache() { return true; }
        public static bool IsVersionCached(string url, int version) { return false; }
    }
}
