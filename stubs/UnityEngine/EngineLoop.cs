// The engine's stand-in (UnityEngine): the frame loop that the host drives (EngineLoop.Frame), the component lifecycle
// (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy), coroutines, Invoke, SendMessage
// by reflection, destruction at the end of the frame, Instantiate, and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        static float fixedAccumulator;
        internal static string pendingLevel;
        internal static AsyncOperation pendingLevelOp;

        class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

        /// <summary>Runs one frame of deltaTime seconds (unscaled): FixedUpdate steps, Start, Update, coroutines,
        /// Invoke, LateUpdate, end-of-frame coroutines, destruction and a pending level load.</summary>
        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            float dt = deltaTime * Time.timeScale;
            if (dt > Time.maximumDeltaTime) dt = Time.maximumDeltaTime;

            fixedAccumulator += dt;
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Time.inFixedTimeStep = true;
                RunStarts();
                foreach (MonoBehaviour b in behaviours.ToArray()) if (b.m_started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
                Time.inFixedTimeStep = false;
                ResumeCoroutines(c => c.m_wait is WaitForFixedUpdate);
            }

            Time.time += dt;
            Time.timeSinceLevelLoad += dt;
            Time.deltaTime = dt;
            Time.smoothDeltaTime = dt;
            Input.BeginFrame();

            RunStarts();
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.m_started && b.isActiveAndEnabled) Call(b, "Update");
            ResumeCoroutines(Ready);
            RunInvokes();
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.m_started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            ResumeCoroutines(c => c.m_wait is WaitForEndOfFrame);

            for (int i = timedDestroy.Count - 1; i >= 0; i--)
                if (timedDestroy[i].Key <= Time.time) { toDestroy.Add(timedDestroy[i].Value); timedDestroy.RemoveAt(i); }
            while (toDestroy.Count > 0)
            {
                Object[] batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (pendingLevel != null) LoadLevelNow();
        }

        /// <summary>Destroys every object, coroutine and pending call, and resets Time, so that a fresh scene can start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (g.m_transform.m_parent == null) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); timedDestroy.Clear();
            pendingLevel = null; pendingLevelOp = null; fixedAccumulator = 0f;
            Application.loadedLevelName = ""; Application.loadedLevel = 0;
            Time.Reset();
            Input.Reset();
            Resources.ClearCache();
        }

        // ---- registry ----
        internal static void Register(GameObject g) { objects.Add(g); }
        internal static List<GameObject> SceneObjects() { return objects.FindAll(g => !g.m_destroyed); }
        internal static List<Object> FindObjects(Type type)
        {
            List<Object> res = new List<Object>();
            foreach (GameObject g in objects)
            {
                if (g.m_destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) res.Add(g);
                foreach (Component c in g.m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) res.Add(c);
            }
            return res;
        }
        internal static GameObject FindGameObject(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path[0] == '/';
            string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in objects)
            {
                if (g.m_destroyed || g.m_name != parts[0] || !g.activeInHierarchy) continue;
                if (rooted && g.m_transform.m_parent != null) continue;
                if (parts.Length == 1) return g;
                Transform t = g.m_transform.Find(parts[1], false);
                if (t != null && t.m_go.activeInHierarchy) return t.m_go;
            }
            return null;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        /// <summary>A class by full or short name over all loaded assemblies.</summary>
        public static Type FindType(string name)
        {
            lock (types)
            {
                Type found;
                if (types.TryGetValue(name, out found)) return found;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type t = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false);
                    if (t != null) { found = t; break; }
                }
                if (found == null)
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Type[] all;
                        try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = Array.FindAll(e.Types, x => x != null); }
                        foreach (Type t in all) if (t.Name == name && typeof(Object).IsAssignableFrom(t)) { found = t; break; }
                        if (found != null) break;
                    }
                if (found != null) types[name] = found;
                return found;
            }
        }

        // ---- components and lifecycle ----
        internal static Component AddComponent(GameObject g, Type type)
        {
            if (type == null || g == null || g.m_destroyed) return null;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add " + type.FullName);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !req.IsAbstract && typeof(Component).IsAssignableFrom(req) && FindOn(g, req) == null) AddComponent(g, req);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_go = g;
            g.m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                behaviours.Add(mb);
                if (!g.m_asset && g.activeInHierarchy) WakeAndEnable(mb);
            }
            return c;
        }
        static Component FindOn(GameObject g, Type t) { foreach (Component c in g.m_components) if (!c.m_destroyed && t.IsInstanceOfType(c)) return c; return null; }

        static void WakeAndEnable(MonoBehaviour b)
        {
            if (!b.m_awoken) { b.m_awoken = true; Call(b, "Awake"); }
            if (b.m_enabled && !b.m_onEnabled && !b.m_destroyed && b.m_go.activeInHierarchy) { b.m_onEnabled = true; Call(b, "OnEnable"); }
        }
        static void Disable(MonoBehaviour b)
        {
            if (!b.m_onEnabled) return;
            b.m_onEnabled = false;
            Call(b, "OnDisable");
        }

        internal static void ActivationChanged(GameObject root)
        {
            if (root.m_asset) return;
            bool on = root.activeInHierarchy;
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Transform t in root.m_transform.Walk())
            {
                if (t != root.m_transform && !t.m_go.m_activeSelf) continue;
                if (t.m_go.activeInHierarchy != on) continue;
                foreach (Component c in t.m_go.m_components.ToArray()) if (c is MonoBehaviour && !c.m_destroyed) list.Add((MonoBehaviour)c);
            }
            foreach (MonoBehaviour b in list)
            {
                if (on) { if (b.m_go.activeInHierarchy) WakeAndEnable(b); }
                else { Disable(b); StopCoroutines(b, c => true); }
            }
        }
        internal static void EnabledChanged(Behaviour be)
        {
            MonoBehaviour b = be as MonoBehaviour;
            if (b == null || b.m_go == null || b.m_go.m_asset || b.m_destroyed || !b.m_go.activeInHierarchy) return;
            if (b.m_enabled) WakeAndEnable(b); else Disable(b);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.m_started || !b.isActiveAndEnabled || b.m_go.m_asset) continue;
                b.m_started = true;
                IEnumerator r = Call(b, "Start") as IEnumerator;
                if (r != null) StartCoroutine(b, r, "Start");
            }
        }

        // ---- reflection calls ----
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
        static MethodInfo[] Methods(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            lock (methods)
            {
                if (methods.TryGetValue(key, out found)) return found;
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters
                            && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                            list.Add(m);
                found = list.ToArray();
                methods[key] = found;
                return found;
            }
        }
        // the most derived method of that name wins (a `new` method hides the base one, as in the engine)
        static MethodInfo Pick(Component c, string name, object arg, bool hasArg)
        {
            MethodInfo zero = null, one = null;
            foreach (MethodInfo m in Methods(c.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (zero == null) zero = m; if (!hasArg) return m; }
                else if (one == null && (!hasArg || (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))))
                {
                    one = m;
                    if (hasArg) return m;
                }
            }
            return zero ?? one;
        }
        static object Invoke(Component c, MethodInfo m, object arg)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> plain = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        internal static object Call(Component c, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(c.GetType(), name);
            MethodInfo m;
            lock (plain) if (!plain.TryGetValue(key, out m)) plain[key] = m = Pick(c, name, null, false);
            return m == null ? null : Invoke(c, m, null);
        }
        internal static object CallByName(Component c, string name, object arg, bool hasArg)
        {
            MethodInfo m = Pick(c, name, arg, hasArg);
            if (m == null) { Debug.LogError("Trying to call " + name + " on " + c + ", but it has no such method."); return null; }
            return Invoke(c, m, arg);
        }
        static bool SendTo(GameObject g, string name, object arg, bool hasArg)
        {
            bool any = false;
            foreach (Component c in g.m_components.ToArray())
            {
                if (c.m_destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = Pick(c, name, arg, hasArg);
                if (m == null) continue;
                any = true;
                Invoke(c, m, arg);
            }
            return any;
        }
        internal static void Send(GameObject g, string name, object arg, bool hasArg, SendMessageOptions o)
        {
            if (g.m_destroyed || !g.activeInHierarchy) return;
            if (!SendTo(g, name, arg, hasArg) && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
        internal static void Broadcast(GameObject g, string name, object arg, bool hasArg, SendMessageOptions o)
        {
            bool any = false;
            foreach (Transform t in g.m_transform.Walk()) if (!t.m_destroyed && t.m_go.activeInHierarchy) any |= SendTo(t.m_go, name, arg, hasArg);
            if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
        }
        internal static void Upwards(GameObject g, string name, object arg, bool hasArg, SendMessageOptions o)
        {
            bool any = false;
            foreach (Transform t in g.m_transform.Ancestors()) if (t.m_go.activeInHierarchy) any |= SendTo(t.m_go, name, arg, hasArg);
            if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + name + " has no receiver!");
        }
        /// <summary>Sends a message to every active script in the scene (the engine's OnApplicationPause/Quit/OnLevelWasLoaded).</summary>
        public static void SendToAll(string name, object arg, bool hasArg)
        {
            foreach (GameObject g in objects.ToArray()) if (!g.m_destroyed && g.activeInHierarchy) SendTo(g, name, arg, hasArg);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine { m_owner = owner, m_root = routine, m_method = method };
            if (owner.m_go == null || owner.m_destroyed || !owner.m_go.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.m_done = true;
                return c;
            }
            c.m_stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }
        static void Step(Coroutine c)
        {
            c.m_frame = Time.frameCount;
            c.m_wait = null;
            while (!c.m_done)
            {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.m_done) return;
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator && !(cur is CustomYieldInstruction)) { c.m_stack.Push((IEnumerator)cur); continue; }
                Coroutine sub = cur as Coroutine;
                if (sub != null && sub.m_done) continue;
                if (cur is WaitForSeconds) c.m_until = Time.time + ((WaitForSeconds)cur).m_seconds;
                if (cur is WaitForSecondsRealtime) c.m_until = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)cur).m_seconds;
                c.m_wait = cur;
                if (sub != null) sub.m_waiters.Add(c);
                return;
            }
        }
        static void Finish(Coroutine c)
        {
            if (c.m_done) return;
            c.m_done = true;
            coroutines.Remove(c);
            foreach (Coroutine w in c.m_waiters.ToArray()) if (!w.m_done && w.m_wait == c) Step(w);
            c.m_waiters.Clear();
        }
        static bool Ready(Coroutine c)
        {
            object w = c.m_wait;
            if (c.m_frame == Time.frameCount) return false;
            if (w == null) return true;
            if (w is WaitForEndOfFrame || w is WaitForFixedUpdate || w is Coroutine) return false;
            if (w is WaitForSeconds) return Time.time >= c.m_until;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= c.m_until;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
            return true;
        }
        static void ResumeCoroutines(Predicate<Coroutine> ready)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.m_done) continue;
                if (c.m_owner.m_destroyed || c.m_owner.m_go == null || c.m_owner.m_go.m_destroyed) { Finish(c); continue; }
                if (ready(c)) Step(c);
            }
        }
        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.m_owner == owner && which(c)) { c.m_done = true; coroutines.Remove(c); }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Exists(i => i.owner == owner && (method == null || i.method == method)); }
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.m_destroyed) { invokes.Remove(i); continue; }
                if (i.at > Time.time) continue;
                if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner.m_go.activeInHierarchy || i.repeat <= 0f) CallByName(i.owner, i.method, null, false);
            }
        }

        // ---- destruction ----
        internal static void Destroy(Object o, float t)
        {
            if (o == null) return;
            if (t > 0f) timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, o));
            else if (!toDestroy.Contains(o)) toDestroy.Add(o);
        }
        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.m_destroyed) return;
            GameObject g = o as GameObject;
            Component comp = o as Component;
            if (comp is Transform) g = comp.m_go;
            if (g != null)
            {
                List<Transform> all = new List<Transform>(g.m_transform.Walk());
                foreach (Transform t in all) if (t.m_go.activeInHierarchy && !t.m_go.m_asset)
                    foreach (Component c in t.m_go.m_components.ToArray()) if (c is MonoBehaviour) Disable((MonoBehaviour)c);
                foreach (Transform t in all)
                    foreach (Component c in t.m_go.m_components.ToArray())
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b != null && b.m_awoken && !t.m_go.m_asset) Call(b, "OnDestroy");
                    }
                if (g.m_transform.m_parent != null) g.m_transform.m_parent.m_children.Remove(g.m_transform);
                foreach (Transform t in all)
                {
                    foreach (Component c in t.m_go.m_components) Forget(c);
                    t.m_go.m_destroyed = true;
                    objects.Remove(t.m_go);
                }
            }
            else if (comp != null)
            {
                MonoBehaviour b = comp as MonoBehaviour;
                if (b != null && !comp.m_go.m_asset) { Disable(b); if (b.m_awoken) Call(b, "OnDestroy"); }
                comp.m_go.m_components.Remove(comp);
                Forget(comp);
            }
            else o.m_destroyed = true;
        }
        static void Forget(Component c)
        {
            c.m_destroyed = true;
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Remove(b);
            StopCoroutines(b, x => true);
            invokes.RemoveAll(i => i.owner == b);
        }
        internal static void KeepOnLoad(Object o)
        {
            GameObject g = o as GameObject;
            if (g == null && o is Component) g = ((Component)o).m_go;
            if (g != null) g.m_transform.root.m_go.m_keep = true;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).m_go : null);
            if (src == null)
            {
                Object copy = original.CloneAsset();
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            root.m_name = src.m_name + "(Clone)";
            if (parent != null) root.m_transform.SetParent(parent, worldStays);
            if (pos.HasValue) root.m_transform.position = pos.Value;
            if (rot.HasValue) root.m_transform.rotation = rot.Value;
            // a transform's place and links are CloneTree's (copying them would give the root the original's parent)
            foreach (KeyValuePair<Object, Object> kv in map) if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
            if (root.activeInHierarchy) ActivationChanged(root);
            return map[original];
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.m_name, false);
            g.m_activeSelf = false;  // no messages until the whole hierarchy is made
            g.tag = src.tag; g.layer = src.layer; g.m_placeholder = src.m_placeholder; g.m_closed = src.m_closed; g.hideFlags = src.hideFlags;
            Transform t = g.m_transform, st = src.m_transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[src] = g; map[st] = t;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_go = g;
                g.m_components.Add(n);
                if (n is MonoBehaviour) behaviours.Add((MonoBehaviour)n);
                map[c] = n;
            }
            foreach (Transform child in st.m_children)
            {
                GameObject cg = CloneTree(child.m_go, map);
                cg.m_transform.m_parent = t;
                t.m_children.Add(cg.m_transform);
            }
            g.m_activeSelf = src.m_activeSelf;
            return g;
        }
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour) ((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
            to.hideFlags = from.hideFlags;
            FieldInfo[] fields;
            lock (fieldCache)
                if (!fieldCache.TryGetValue(from.GetType(), out fields))
                {
                    List<FieldInfo> list = new List<FieldInfo>();
                    for (Type t = from.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                        if (t != typeof(MonoBehaviour))
                            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                                if (!f.IsInitOnly) list.Add(f);
                    fields = list.ToArray();
                    fieldCache[from.GetType()] = fields;
                }
            foreach (FieldInfo f in fields) f.SetValue(to, Remap(f.GetValue(from), map));
        }
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object o = v as Object;
            Object m;
            if (o != null) return map.TryGetValue(o, out m) ? m : o;
            Array arr = v as Array;
            if (arr != null)
            {
                Array copy = (Array)arr.Clone();
                if (arr.Rank == 1 && !arr.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // every List<T> gets its own copy, elements remapped (as the engine's copy of serialized fields)
            IList list = v as IList;
            if (list != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in list) copy.Add(Remap(x, map));
                return copy;
            }
            return v;
        }

        // ---- levels ----
        internal static AsyncOperation RequestLevel(string name)
        {
            pendingLevel = name ?? "";
            pendingLevelOp = new AsyncOperation();
            return pendingLevelOp;
        }
        static void LoadLevelNow()
        {
            string name = pendingLevel;
            AsyncOperation op = pendingLevelOp;
            pendingLevel = null; pendingLevelOp = null;
            foreach (GameObject g in objects.ToArray())
                if (!g.m_destroyed && g.m_transform.m_parent == null && !g.m_keep) DestroyNow(g);
            Application.loadedLevelName = name;
            Application.loadedLevel = Application.LevelIndex(name);
            Time.timeSinceLevelLoad = 0f;
            Resources.MakeLevel(name);
            if (op != null) op.Complete();
            SendToAll("OnLevelWasLoaded", Application.loadedLevel, true);
        }
    }
}
