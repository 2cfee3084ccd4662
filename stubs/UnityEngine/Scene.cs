// The engine's stand-in (UnityEngine): the scene graph — Object (a destroyed object equals null, as in the engine),
// GameObject, Component, Behaviour, MonoBehaviour and Transform. The lifecycle and the frame loop live in EngineLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for the engine's scene graph. A GameObject keeps its components in a list whose
    /// first entry is its own Transform, and each Component reaches its owner through m_go.
    /// Object's == and bool conversion count a destroyed object as null. Destroy, Instantiate,
    /// activation, messages, coroutines and invokes are all handed to EngineLoop. Transforms form a
    /// parent and child tree, and the child and parent searches walk it through Walk and Ancestors.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum Space { World = 0, Self = 1 }
    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

    public class Object
    {
        static int lastId;
        internal int m_id = System.Threading.Interlocked.Increment(ref lastId);
        internal string m_name = "";
        internal bool m_destroyed;
        public HideFlags hideFlags;

        public string name
        {
            get { Component c = this as Component; return c != null && (object)c.m_go != null ? c.m_go.m_name : m_name; }
            set { Component c = this as Component; if (c != null && (object)c.m_go != null) c.m_go.m_name = value; else m_name = value; }
        }
        public int GetInstanceID() { return m_id; }
        internal virtual Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.m_id = System.Threading.Interlocked.Increment(ref lastId); return o; }
        public override int GetHashCode() { return m_id; }
        public override bool Equals(object other) { Object o = other as Object; return (other == null || o != null) && this == o; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static void Destroy(Object obj) { EngineLoop.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineLoop.Destroy(obj, t); }
        public static void DestroyObject(Object obj) { EngineLoop.Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { EngineLoop.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored, so this stub destroys any object at once, while Unity
        /// refuses to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) { EngineLoop.KeepOnLoad(target); }

        public static Object Instantiate(Object original) { return EngineLoop.Clone(original, null, false, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineLoop.Clone(original, null, false, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return EngineLoop.Clone(original, parent, true, position, rotation); }
        public static Object Instantiate(Object original, Transform parent) { return EngineLoop.Clone(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return EngineLoop.Clone(original, parent, instantiateInWorldSpace, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)EngineLoop.Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)EngineLoop.Clone(original, null, false, position, rotation); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)EngineLoop.Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)EngineLoop.Clone(original, parent, worldPositionStays, null, null); }

        public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return EngineLoop.FindObjects(type).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return EngineLoop.FindObjects(typeof(T)).ConvertAll(o => (T)o).ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_asset;        // loaded asset (prefab): not in the scene, runs no messages
        internal bool m_closed;       // placeholder whose Find makes no missing child (prefab table token "closed")
        internal bool m_placeholder;  // blank stand-in for a prefab or level: Find and GetComponent make what is missing
        internal bool m_keep;         // DontDestroyOnLoad
        string m_tag = "Untagged";
        public int layer;
        public bool isStatic;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false) { foreach (Type t in components) AddComponent(t); }
        internal GameObject(string name, bool asset)
        {
            m_name = name ?? "";
            m_asset = asset;
            m_transform = new Transform();
            m_transform.m_go = this;
            m_components.Add(m_transform);
            if (!asset) EngineLoop.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
        public bool CompareTag(string t) { return m_tag == t; }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy { get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_go.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy) EngineLoop.ActivationChanged(this);
        }
        public void SetActiveRecursively(bool state) { foreach (Transform t in m_transform.Walk()) t.m_go.SetActive(state); }

        public T AddComponent<T>() where T : Component { return (T)EngineLoop.AddComponent(this, typeof(T)); }
        public Component AddComponent(Type componentType) { return EngineLoop.AddComponent(this, componentType); }
        public Component AddComponent(string className) { Type t = EngineLoop.FindType(className); return t == null ? null : AddComponent(t); }

        public Component GetComponent(Type type)
        {
            if (type == null) return null;
            foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            // On a placeholder, a missing component is added and returned if it is a concrete
            // Component other than Transform and its type comes from this assembly or from the
            // assemblies named NGUI or Plugins. Unity's GetComponent never adds a component and
            // returns null when none is found.
            if (m_placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && type != typeof(Transform) && !type.ContainsGenericParameters && EngineComponent(type))
                return AddComponent(type);
            return null;
        }
        // only the stand-ins' components (engine, NGUI, plug-ins) are made on a placeholder; the project's own scripts come from the prefab table
        static bool EngineComponent(Type type)
        {
            string a = type.Assembly.GetName().Name;
            return type.Assembly == typeof(GameObject).Assembly || a == "NGUI" || a == "Plugins";
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_components) if (!c.m_destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public Component[] GetComponents(Type type) { return Collect<Component>(type, false, false, false).ToArray(); }
        public T[] GetComponents<T>() { return Collect<T>(typeof(T), false, false, false).ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(Collect<T>(typeof(T), false, false, false)); }
        public Component GetComponentInChildren(Type type) { return First<Component>(type, true, false, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return First<Component>(type, true, false, includeInactive); }
        public T GetComponentInChildren<T>() { return First<T>(typeof(T), true, false, false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return First<T>(typeof(T), true, false, includeInactive); }
        public Component[] GetComponentsInChildren(Type type) { return Collect<Component>(type, true, false, false).ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect<Component>(type, true, false, includeInactive).ToArray(); }
        public T[] GetComponentsInChildren<T>() { return Collect<T>(typeof(T), true, false, false).ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(typeof(T), true, false, includeInactive).ToArray(); }
        public void GetComponentsInChildren<T>(List<T> results) { results.Clear(); results.AddRange(Collect<T>(typeof(T), true, false, false)); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(Collect<T>(typeof(T), true, false, includeInactive)); }
        public Component GetComponentInParent(Type type) { return First<Component>(type, false, true, false); }
        public T GetComponentInParent<T>() { return First<T>(typeof(T), false, true, false); }
        public T[] GetComponentsInParent<T>() { return Collect<T>(typeof(T), false, true, false).ToArray(); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return Collect<T>(typeof(T), false, true, includeInactive).ToArray(); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive) { return Collect<Component>(type, false, true, includeInactive).ToArray(); }

        T First<T>(Type type, bool children, bool parents, bool inactive)
        {
            List<T> all = Collect<T>(type, children, parents, inactive);
            return all.Count > 0 ? all[0] : default(T);
        }
        List<T> Collect<T>(Type type, bool children, bool parents, bool inactive)
        {
            List<T> res = new List<T>();
            IEnumerable<Transform> where = children ? m_transform.Walk() : parents ? m_transform.Ancestors() : new Transform[] { m_transform };
            foreach (Transform t in where)
            {
                if ((children || parents) && !inactive && !t.m_go.activeInHierarchy) continue;
                foreach (Component c in t.m_go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) res.Add((T)(object)c);
            }
            return res;
        }

        public void SendMessage(string methodName) { EngineLoop.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { EngineLoop.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { EngineLoop.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineLoop.Send(this, methodName, value, true, options); }
        public void BroadcastMessage(string methodName) { EngineLoop.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { EngineLoop.Broadcast(this, methodName, parameter, true, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { EngineLoop.Broadcast(this, methodName, null, false, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { EngineLoop.Broadcast(this, methodName, parameter, true, options); }
        public void SendMessageUpwards(string methodName) { EngineLoop.Upwards(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { EngineLoop.Upwards(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { EngineLoop.Upwards(this, methodName, null, false, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { EngineLoop.Upwards(this, methodName, value, true, options); }

        public static GameObject Find(string name) { return EngineLoop.FindGameObject(name); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineLoop.SceneObjects().FindAll(g => g.m_tag == tag && g.activeInHierarchy).ToArray(); }
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>(); go.AddComponent<MeshRenderer>();
            // Plane and Quad get a BoxCollider in this stub, while Unity gives them a
            // MeshCollider.
            if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>(); else if (type == PrimitiveType.Capsule) go.AddComponent<CapsuleCollider>(); else go.AddComponent<BoxCollider>();
            return go;
        }

        // legacy shortcuts of the engine's old API
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }

    public class Component : Object
    {
        internal GameObject m_go;
        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go == null ? null : m_go.m_transform; } }
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
        public bool CompareTag(string t) { return m_go.CompareTag(t); }

        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_go.GetComponent(type); }
        public Component[] GetComponents(Type type) { return m_go.GetComponents(type); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public void GetComponents<T>(List<T> results) { m_go.GetComponents(results); }
        public Component GetComponentInChildren(Type t) { return m_go.GetComponentInChildren(t); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_go.GetComponentInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type t) { return m_go.GetComponentsInChildren(t); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return m_go.GetComponentsInChildren(t, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(List<T> results) { m_go.GetComponentsInChildren(results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { m_go.GetComponentsInChildren(includeInactive, results); }
        public Component GetComponentInParent(Type t) { return m_go.GetComponentInParent(t); }
        public T GetComponentInParent<T>() { return m_go.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return m_go.GetComponentsInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return m_go.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_go.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { m_go.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_go.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_go.BroadcastMessage(methodName, parameter, options); }
        public void SendMessageUpwards(string methodName) { m_go.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { m_go.SendMessageUpwards(methodName, value); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { m_go.SendMessageUpwards(methodName, options); }

        // legacy shortcuts of the engine's old API
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set { if (m_enabled == value) return; m_enabled = value; EngineLoop.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled { get { return m_enabled && m_go != null && m_go.activeInHierarchy && !m_destroyed; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_onEnabled;
        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = EngineLoop.CallByName(this, methodName, value, value != null);
            return EngineLoop.StartCoroutine(this, r as IEnumerator, methodName);
        }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(this, c => c.m_root == routine); }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c.m_method == methodName); }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return EngineLoop.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_pos = Vector3.zero, m_scale = Vector3.one;
        Quaternion m_rot = Quaternion.identity;
        public bool hasChanged;

        internal Transform() { }

        public Vector3 localPosition { get { return m_pos; } set { m_pos = value; hasChanged = true; } }
        public Quaternion localRotation { get { return m_rot; } set { m_rot = value; hasChanged = true; } }
        public Vector3 localScale { get { return m_scale; } set { m_scale = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get { return m_rot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return m_parent == null ? m_pos : m_parent.TransformPoint(m_pos); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_rot : m_parent.rotation * m_rot; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return m_parent == null ? m_scale : Vector3.Scale(m_parent.lossyScale, m_scale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
        public Matrix4x4 localToWorldMatrix { get { Matrix4x4 m = Matrix4x4.TRS(m_pos, m_rot, m_scale); return m_parent == null ? m : m_parent.localToWorldMatrix * m; } }
        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 TransformPoint(Vector3 p) { Vector3 r = m_pos + m_rot * Vector3.Scale(m_scale, p); return m_parent == null ? r : m_parent.TransformPoint(r); }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            l = Quaternion.Inverse(m_rot) * (l - m_pos);
            return new Vector3(Div(l.x, m_scale.x), Div(l.y, m_scale.y), Div(l.z, m_scale.z));
        }
        public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public Vector3 TransformVector(Vector3 v) { return TransformPoint(v) - TransformPoint(Vector3.zero); }
        public Vector3 InverseTransformVector(Vector3 v) { return InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero); }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.World ? t : TransformDirection(t); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Translate(Vector3 t, Transform relativeTo) { position += relativeTo == null ? t : relativeTo.TransformDirection(t); }
        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = m_rot * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = m_rot * Quaternion.AngleAxis(angle, axis); else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp); }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return m_children.Count; } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent || p == this) return;
            for (Transform a = p; a != null; a = a.m_parent) if (a == this) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool was = m_go.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (was != m_go.activeInHierarchy) EngineLoop.ActivationChanged(m_go);
        }
        public Transform GetChild(int index) { return m_children[index]; }
        public int GetChildCount() { return m_children.Count; }
        public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.m_children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (m_parent == null) return;
            List<Transform> l = m_parent.m_children;
            l.Remove(this);
            l.Insert(Mathf.Clamp(index, 0, l.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void DetachChildren() { foreach (Transform c in m_children.ToArray()) c.SetParent(null, true); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.m_parent) if (t == p) return true; return false; }

        /// <summary>
        /// On a placeholder GameObject, each missing part of the path is made as a new placeholder
        /// child with its parent's layer, unless that parent is closed. Unity's Transform.Find
        /// returns null for a missing child.
        /// </summary>
        public Transform Find(string name) { return Find(name, m_go.m_placeholder); }
        public Transform FindChild(string name) { return Find(name); }
        /// <summary>make: a missing child is made (on a placeholder), unless its parent is closed and the prefab table
        /// is not the one making it (table).</summary>
        internal Transform Find(string path, bool make, bool table = false)
        {
            if (path == null) return null;
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0 || part == ".") continue;
                if (part == "..") { t = t.m_parent; if (t == null) return null; continue; }
                Transform next = null;
                foreach (Transform c in t.m_children) if (!c.m_destroyed && c.m_go.m_name == part) { next = c; break; }
                if (next == null)
                {
                    if (!make || (t.m_go.m_closed && !table)) return null;
                    GameObject g = new GameObject(part, m_go.m_asset);
                    g.m_placeholder = true;
                    g.layer = t.m_go.layer;
                    g.m_transform.SetParent(t, false);
                    next = g.m_transform;
                }
                t = next;
            }
            return t;
        }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        internal IEnumerable<Transform> Walk()
        {
            yield return this;
            foreach (Transform c in m_children.ToArray())
                foreach (Transform d in c.Walk()) yield return d;
        }
        internal IEnumerable<Transform> Ancestors() { for (Transform t = this; t != null; t = t.m_parent) yield return t; }
    }
}
