// Replaces NGUI's input-taking widgets: UIEventListener, UIButton, UIEventTrigger, UIToggle,
// UIProgressBar/UISlider/UIScrollBar and UIInput. Taps reach them as SendMessage("OnClick") etc.
using System.Collections.Generic;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;
    public VoidDelegate onDragOver;
    public VoidDelegate onDragOut;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDragOver(GameObject dragged) { if (onDragOver != null) onDragOver(gameObject); }
    void OnDragOut(GameObject dragged) { if (onDragOut != null) onDragOut(gameObject); }

    /// <summary>The listener on go, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = NGUITools.Peek<UIEventListener>(go);
        return l != null ? l : go.AddComponent<UIEventListener>();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>The object whose sprite shows the button's state (itself unless set).</summary>
    public GameObject tweenTarget;
    string mNormalSprite;
    bool mEnabled = true;

    void Awake() { if (tweenTarget == null) tweenTarget = gameObject; }

    /// <summary>False when the button or its collider is switched off; a disabled button ignores clicks.</summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider c = NGUITools.Peek<Collider>(gameObject);
            if (c != null) return c.enabled;
            Collider2D c2 = NGUITools.Peek<Collider2D>(gameObject);
            // With no collider, this stub answers with the last value set, which is true at first;
            // NGUI's UIButton counts a button without an enabled collider as disabled.
            return c2 != null ? c2.enabled : mEnabled;
        }
        set
        {
            mEnabled = value;
            Collider c = NGUITools.Peek<Collider>(gameObject);
            if (c != null) c.enabled = value;
            Collider2D c2 = NGUITools.Peek<Collider2D>(gameObject);
            if (c2 != null) c2.enabled = value;
        }
    }

    /// <summary>The sprite shown in the normal state: setting it shows it on the target's sprite.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sp = tweenTarget != null ? NGUITools.Peek<UISprite>(tweenTarget) : null;
            if (sp != null) sp.spriteName = value;
        }
    }

    void OnClick()
    {
        if (!isEnabled) return;
        // Runs onClick without setting a current button; in NGUI, UIButton.current names the
        // clicked button while the list runs.
        EventDelegate.Execute(onClick);
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onDoubleClick = new List<EventDelegate>();

    void OnClick() { Run(onClick); }
    void OnDoubleClick() { Run(onDoubleClick); }

    void Run(List<EventDelegate> list)
    {
        EventDelegate.Execute(list);
    }
}

/// <summary>A check box; toggles sharing a non-zero group act as radio buttons.</summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    static readonly List<UIToggle> sAll = new List<UIToggle>();

    public int group;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue;

    public bool value { get { return mValue; } set { Set(value); } }

    void OnEnable() { sAll.Add(this); }
    void OnDisable() { sAll.Remove(this); }

    void OnClick()
    {
        if (!enabled) return;
        if (group != 0 && mValue && !optionCanBeNone) return;
        value = !mValue;
    }

    void Set(bool state)
    {
        if (mValue == state) return;
        if (state && group != 0)
            foreach (UIToggle t in sAll.ToArray())
                if (t != this && t.group == group) t.Set(false);
        mValue = state;
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;
    float mAlpha = 1f;

    /// <summary>0..1; a change runs onChange.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            UIProgressBar prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }

    /// <summary>
    /// Only stored in this stub; NGUI's UIProgressBar also applies the alpha to its foreground and
    /// background widgets.
    /// </summary>
    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider
{
    float mSize = 1f;

    /// <summary>The share of the content that is in view (0..1).</summary>
    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}

/// <summary>A text field. Its label (on it or a child) shows the value, or defaultText when empty.</summary>
public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public int characterLimit;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue = "";
    string mDefault;

    void Awake()
    {
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null && mDefault == null) mDefault = label.text;
        UpdateLabel();
    }

    public string defaultText { get { return mDefault ?? ""; } set { mDefault = value; UpdateLabel(); } }

    /// <summary>
    /// Only holds the flag in this stub; in NGUI, setting isSelected selects or deselects the field
    /// and so gives or takes its keyboard focus.
    /// </summary>
    public bool isSelected { get; set; }

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (v == mValue) return;
            mValue = v;
            UpdateLabel();
            Run(onChange);
        }
    }

    /// <summary>Runs onSubmit, as pressing Enter in the field does.</summary>
    public void Submit() { Run(onSubmit); }

    void Run(List<EventDelegate> list)
    {
        UIInput prev = current;
        current = this;
        EventDelegate.Execute(list);
        current = prev;
    }

    void UpdateLabel()
    {
        if (label != null) label.text = mValue.Length > 0 ? mValue : defaultText;
    }
}
