// The engine's stand-in (UnityEngine): animation types. Nothing moves; Animator and Animation keep their parameters,
// the state played last (Play, or the value set on an int parameter) and when it started, so that state info and
// isPlaying answer from the clip's length.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, BasedOnRenderers = 1, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public int tangentMode;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; tangentMode = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0; }
    }

    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> m_keys = new List<Keyframe>();
        public WrapMode preWrapMode, postWrapMode;
        public AnimationCurve(params Keyframe[] keys) { if (keys != null) { m_keys.AddRange(keys); Sort(); } }
        public AnimationCurve() { }
        void Sort() { m_keys.Sort((a, b) => a.time.CompareTo(b.time)); }
        public Keyframe[] keys { get { return m_keys.ToArray(); } set { m_keys.Clear(); m_keys.AddRange(value); Sort(); } }
        public int length { get { return m_keys.Count; } }
        public Keyframe this[int index] { get { return m_keys[index]; } }
        /// <summary>
        /// A key at a time that already has one is added as a second key here, while Unity refuses
        /// it and returns -1.
        /// </summary>
        public int AddKey(Keyframe key) { m_keys.Add(key); Sort(); return m_keys.IndexOf(key); }
        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public int MoveKey(int index, Keyframe key) { m_keys.RemoveAt(index); return AddKey(key); }
        public void RemoveKey(int index) { m_keys.RemoveAt(index); }
        /// <summary>Hermite interpolation between the keys around t, clamped at the ends.</summary>
        public float Evaluate(float t)
        {
            // preWrapMode and postWrapMode are ignored, so the end values hold outside the keys;
            // Unity loops or ping-pongs the curve when those modes ask for it.
            if (m_keys.Count == 0) return 0f;
            if (t <= m_keys[0].time) return m_keys[0].value;
            Keyframe last = m_keys[m_keys.Count - 1];
            if (t >= last.time) return last.value;
            int i = 0;
            while (m_keys[i + 1].time < t) i++;
            Keyframe a = m_keys[i], b = m_keys[i + 1];
            float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float t = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }

    public sealed class AnimationEvent
    {
        public string functionName, stringParameter;
        public float time, floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
        public AnimationState animationState;
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
        /// <summary>
        /// length is a settable field that starts at 1 second here, while in Unity it is read-only
        /// and comes from the clip's curves.
        /// </summary>
        public float length = 1f, frameRate = 30f;
        public WrapMode wrapMode;
        public bool legacy = true;
        public Bounds localBounds;
        public AnimationEvent[] events { get { return m_events.ToArray(); } set { m_events.Clear(); m_events.AddRange(value); } }
        public void AddEvent(AnimationEvent e) { m_events.Add(e); }
        /// <summary>
        /// SetCurve, ClearCurves and SampleAnimation do nothing here, so no curve is stored and no
        /// object is posed, unlike Unity.
        /// </summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { }
        public void ClearCurves() { }
        public void SampleAnimation(GameObject go, float time) { }
    }

    public sealed class AnimationState
    {
        internal float startedAt;
        public AnimationClip clip;
        public string name;
        public bool enabled;
        public float weight = 1f, speed = 1f;
        public int layer;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        public float length { get { return clip == null ? 0f : clip.length; } }
        public float time { get { return enabled ? (Time.time - startedAt) * speed : 0f; } set { startedAt = Time.time - value / (speed == 0f ? 1f : speed); } }
        public float normalizedTime { get { return length > 0f ? time / length : 1f; } set { time = value * length; } }
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationState current;
        public AnimationClip clip;
        public bool playAutomatically = true, animatePhysics;
        public WrapMode wrapMode;
        public AnimationCullingType cullingType;
        public Bounds localBounds;
        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
        AnimationState State(string name)
        {
            AnimationState s = this[name];
            if (s == null && clip != null && clip.name == name) AddClip(clip, name);
            return this[name];
        }
        bool Playing(AnimationState s)
        {
            if (s == null || !s.enabled) return false;
            WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : s.clip.wrapMode;
            return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || s.time < s.length;
        }
        public bool isPlaying { get { return states.Exists(Playing); } }
        public bool IsPlaying(string name) { return Playing(this[name]); }
        public void AddClip(AnimationClip c, string newName)
        {
            RemoveClip(newName);
            states.Add(new AnimationState { clip = c, name = newName });
        }
        public void AddClip(AnimationClip c, string newName, int firstFrame, int lastFrame) { AddClip(c, newName); }
        public void AddClip(AnimationClip c, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(c, newName); }
        public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }
        public void RemoveClip(AnimationClip c) { states.RemoveAll(s => s.clip == c); }
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
        public int GetClipCount() { return states.Count; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = State(animation);
            if (s == null) return false;
            foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
            s.enabled = true; s.startedAt = Time.time; current = s;
            return true;
        }
        /// <summary>
        /// CrossFade and Blend switch to the state at once with full weight and ignore fadeLength
        /// and targetWeight, while Unity fades over time.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation) { Play(animation); }
        public void Blend(string animation, float targetWeight) { Play(animation); }
        public void Blend(string animation, float targetWeight, float fadeLength) { Play(animation); }
        /// <summary>
        /// Queued calls start the state at once instead of after the running ones end, and return
        /// the named state itself, not the new copy that Unity makes.
        /// </summary>
        public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
        public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return this[animation]; }
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode) { Play(animation, mode); return this[animation]; }
        public AnimationState CrossFadeQueued(string animation) { Play(animation); return this[animation]; }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { Play(animation); return this[animation]; }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return this[animation]; }
        public void Stop() { foreach (AnimationState s in states) s.enabled = false; current = null; }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.enabled = false; }
        public void Rewind() { foreach (AnimationState s in states) s.startedAt = Time.time; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.startedAt = Time.time; }
        public void Sample() { }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
    }

    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimationClip this[string name] { get { AnimationClip c; return overrides.TryGetValue(name, out c) ? c : null; } set { overrides[name] = value; } }
        public AnimationClip this[AnimationClip clip] { get { return this[clip.name]; } set { this[clip.name] = value; } }
    }
    public class Avatar : Object { public bool isValid = true, isHuman; }

    public struct AnimatorStateInfo
    {
        internal int m_name, m_path, m_tag;
        internal float m_time, m_length;
        internal bool m_loop;
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_name || h == m_path; }
        public bool IsTag(string tag) { return Animator.StringToHash(tag) == m_tag; }
        public int nameHash { get { return m_path; } }
        public int fullPathHash { get { return m_path; } }
        public int shortNameHash { get { return m_name; } }
        public int tagHash { get { return m_tag; } }
        public float normalizedTime { get { return m_time; } }
        public float length { get { return m_length; } }
        public bool loop { get { return m_loop; } }
    }
    public struct AnimatorClipInfo { public AnimationClip clip; public float weight; }
    public struct AnimatorTransitionInfo { public int nameHash, userNameHash; public float normalizedTime; public bool IsName(string name) { return false; } }

    /// <summary>Keeps its parameters and the state played last on each layer; a state lasts one second of
    /// animator time (speed-scaled) unless a clip of that name is in the controller.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly Dictionary<int, KeyValuePair<string, float>> layers = new Dictionary<int, KeyValuePair<string, float>>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public float speed = 1f;
        public bool applyRootMotion, stabilizeFeet, logWarnings = true, fireEvents = true;
        public AnimatorCullingMode cullingMode;
        public AnimatorUpdateMode updateMode;
        public RuntimeAnimatorController runtimeAnimatorController;
        public Avatar avatar;
        public bool isHuman { get { return avatar != null && avatar.isHuman; } }
        public bool hasRootMotion { get { return false; } }
        public bool isInitialized { get { return true; } }
        /// <summary>
        /// layerCount is fixed at 1 and root motion reports nothing, whatever the controller holds.
        /// </summary>
        public int layerCount { get { return 1; } }
        public Vector3 deltaPosition { get { return Vector3.zero; } }
        public Quaternion deltaRotation { get { return Quaternion.identity; } }

        /// <summary>The engine's hash of a name: CRC-32.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }
        T Get<T>(int id) { object v; return parameters.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        /// <summary>
        /// dampTime and deltaTime are ignored and the value is set at once, while Unity eases
        /// toward it.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }
        // the game's controllers go from Any State to the state named after an int parameter's value (actionType == N → "N")
        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value)
        {
            object old;
            bool changed = !parameters.TryGetValue(id, out old) || !(old is int) || (int)old != value;
            parameters[id] = value;
            if (changed) Play(value.ToString());
        }
        public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
        public int GetInteger(int id) { return Get<int>(id); }
        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        /// <summary>
        /// A trigger stays true until ResetTrigger, because nothing here consumes it the way a
        /// transition in Unity does.
        /// </summary>
        public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
        public void SetTrigger(int id) { parameters[id] = true; }
        public void ResetTrigger(string name) { parameters[StringToHash(name)] = false; }
        public void ResetTrigger(int id) { parameters[id] = false; }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            // Layer -1 means layer 0 here, while Unity plays the first state of that name on any
            // layer.
            if (layer < 0) layer = 0;
            layers[layer] = new KeyValuePair<string, float>(stateName, Time.time - normalizedTime * Length(stateName) / (speed == 0f ? 1f : speed));
        }
        /// <summary>
        /// The hash's decimal text becomes the state name, so Length finds no clip for it and
        /// IsName matches that text, not the hashed state.
        /// </summary>
        public void Play(int stateNameHash) { Play(stateNameHash.ToString(), 0, 0f); }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, 0, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
        float Length(string state)
        {
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips) if (c != null && c.name == state) return c.length;
            return 1f;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            KeyValuePair<string, float> s;
            if (!layers.TryGetValue(layerIndex, out s)) return new AnimatorStateInfo { m_length = 1f };
            string name = s.Key;
            float len = Length(name);
            int dot = name.LastIndexOf('.');
            string shortName = dot >= 0 ? name.Substring(dot + 1) : name;
            return new AnimatorStateInfo
            {
                m_name = StringToHash(shortName), m_path = StringToHash(dot >= 0 ? name : "Base Layer." + name),
                m_length = len, m_time = len > 0f ? (Time.time - s.Value) * speed / len : 1f
            };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        /// <summary>
        /// No blending is modelled: IsInTransition is always false, and next-state, transition and
        /// clip info come back empty.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }
        public float GetLayerWeight(int layerIndex) { float w; return weights.TryGetValue(layerIndex, out w) ? w : layerIndex == 0 ? 1f : 0f; }
        public void SetLayerWeight(int layerIndex, float weight) { weights[layerIndex] = weight; }
        public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex; }
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) { return null; }
        /// <summary>
        /// Rebind, Update and StopPlayback do nothing here; Unity's Update advances the animator by
        /// deltaTime, but state times here follow Time.time alone.
        /// </summary>
        public void Rebind() { }
        public void Update(float deltaTime) { }
        public void StopPlayback() { }
    }
    public enum HumanBodyBones { Hips = 0, Spine = 7, Chest = 8, Neck = 9, Head = 10, LeftHand = 17, RightHand = 18 }
}
