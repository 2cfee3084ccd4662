// Replaces NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenRotation, TweenScale),
// UIPlayTween and UISpriteAnimation: they animate in Update over the engine's real frame time.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    /// <summary>Reshapes the 0..1 progress when set.</summary>
    public AnimationCurve animationCurve;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mDirection = 1f;
    bool mStarted;
    float mWait;

    /// <summary>Starts the tween from where its value is now (or ends it at once with no duration).</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = NGUITools.Peek<T>(go);
        if (comp == null) comp = go.AddComponent<T>();
        // Keeps the delay, animationCurve and earlier onFinished entries; NGUI's Begin sets the
        // delay to zero, resets the curve and clears onFinished.
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    /// <summary>Ends a tween begun with no duration at its target at once.</summary>
    protected void FinishIfInstant()
    {
        if (duration > 0f) return;
        mFactor = 1f;
        Sample(1f, true);
        enabled = false;
    }

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
        }
        if (mWait > 0f)
        {
            mWait -= dt;
            if (mWait > 0f) return;
            dt = -mWait;
        }
        mFactor += (duration > 0f ? dt / duration : 1000f) * mDirection;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
            mFactor = Mathf.Clamp01(mFactor);
        }
        if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            // Runs onFinished without setting a current tweener; in NGUI, UITweener.current names
            // the finished tween while the list runs.
            EventDelegate.Execute(onFinished);
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float v = Mathf.Clamp01(factor);
        // EaseIn and EaseOut match NGUI's quarter sine, but EaseInOut here is a half cosine where
        // NGUI uses v − sin(2πv)/2π: at v = 0.25 this gives about 0.146 and NGUI about 0.091.
        if (method == Method.EaseIn) v = 1f - Mathf.Cos(v * Mathf.PI * 0.5f);
        else if (method == Method.EaseOut) v = Mathf.Sin(v * Mathf.PI * 0.5f);
        else if (method == Method.EaseInOut) v = 0.5f - 0.5f * Mathf.Cos(v * Mathf.PI);
        if (animationCurve != null) v = animationCurve.Evaluate(v);
        OnUpdate(v, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Plays on towards the end (forward) or the start, from where it is.</summary>
    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        mStarted = false;
        enabled = true;
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Shows the value at the end the tween plays from.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
    public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }
    public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }
}

/// <summary>Fades the widget or panel on the same object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    float mAlpha = 1f;

    /// <summary>
    /// Sets both ends to the current alpha at Awake, overwriting ends set in the scene, as the
    /// other tweens' Awake does with their values; NGUI's tweens keep their serialized from and to.
    /// </summary>
    void Awake() { from = to = value; }

    public float value
    {
        get { UIRect r = NGUITools.Peek<UIRect>(gameObject); return r != null ? r.alpha : mAlpha; }
        set { mAlpha = value; UIRect r = NGUITools.Peek<UIRect>(gameObject); if (r != null) r.alpha = value; }
    }

    protected override void OnUpdate(float f, bool isFinished) { value = Mathf.Lerp(from, to, f); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.FinishIfInstant();
        return comp;
    }
}

/// <summary>Moves the object's local position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    void Awake() { from = to = transform.localPosition; }

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float f, bool isFinished) { value = Vector3.Lerp(from, to, f); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        comp.FinishIfInstant();
        return comp;
    }
}

/// <summary>Turns the object through Euler angles from..to.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    void Awake() { from = to = transform.localEulerAngles; }

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

    protected override void OnUpdate(float f, bool isFinished) { value = Quaternion.Euler(Vector3.Lerp(from, to, f)); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        comp.FinishIfInstant();
        return comp;
    }
}

/// <summary>Scales the object.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    void Awake() { from = to = transform.localScale; }

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float f, bool isFinished) { value = Vector3.Lerp(from, to, f); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        comp.FinishIfInstant();
        return comp;
    }
}

/// <summary>Plays the tweens of one group on a target (this object unless set).</summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren;

    /// <summary>
    /// Plays only when called; NGUI's UIPlayTween also starts itself on the click or other trigger
    /// it is set to.
    /// </summary>
    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        foreach (UITweener tw in tweens)
            if (tw.tweenGroup == tweenGroup) tw.Play(forward);
    }
}

/// <summary>Steps the UISprite on this object through its atlas's sprites (those whose names start
/// with namePrefix, in atlas order) at framesPerSecond.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    bool mPlaying = true;
    int mIndex;
    float mDelta;

    public bool isPlaying { get { return mPlaying; } }

    public void Play() { mPlaying = true; }
    public void Pause() { mPlaying = false; }

    void Update()
    {
        if (!mPlaying || framesPerSecond <= 0) return;
        UISprite sprite = NGUITools.Peek<UISprite>(gameObject);
        if (sprite == null || sprite.atlas == null) return;
        List<string> frames = new List<string>();
        // Frames keep atlas order here; NGUI sorts the names, so an atlas not stored in name order
        // plays in another order.
        foreach (UISpriteData d in sprite.atlas.spriteList)
            if (d != null && d.name != null && d.name.StartsWith(namePrefix ?? "")) frames.Add(d.name);
        if (frames.Count == 0) return;
        mDelta += Time.unscaledDeltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate && mPlaying)
        {
            mDelta -= rate;
            if (mIndex + 1 >= frames.Count)
            {
                if (loop) mIndex = 0;
                else mPlaying = false;
            }
            else mIndex++;
        }
        sprite.spriteName = frames[Mathf.Min(mIndex, frames.Count - 1)];
    }
}
