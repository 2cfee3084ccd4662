// Replaces NGUI's UICamera: the event camera's shared state (current camera, touch, scheme) and the
// pointer that the host moves as a finger does: Press, Move and Release deliver OnPress, OnDragStart,
// OnDrag, OnDragEnd, OnDrop and OnClick to objects the way NGUI does, and the engine's Input follows
// the finger (mousePosition and mouse button 0, as Unity reports a first touch).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ControlScheme { Mouse, Touch, Controller }
    public enum ClickNotification { None, Always, BasedOnDelta }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    static readonly List<UICamera> sList = new List<UICamera>();
    static readonly MouseOrTouch sMouse = new MouseOrTouch();
    static readonly MouseOrTouch sTouch = new MouseOrTouch();

    public static UICamera current;
    public static MouseOrTouch currentTouch;
    public static ControlScheme currentScheme = ControlScheme.Touch;
    public static GameObject hoveredObject;

    /// <summary>NGUI's defaults for a touch: a move this far (pixels) starts a drag, and a drag
    /// this far cancels the click.</summary>
    public static float touchDragThreshold = 40f;
    public static float touchClickThreshold = 40f;

    public LayerMask eventReceiverMask = -1;

    // the finger: the object it went down on, its travel since then, whether a drag started
    static GameObject sPressed;
    static Vector2 sTotalDelta;
    static bool sDragStarted;

    void OnEnable() { sList.Add(this); }
    void OnDisable() { sList.Remove(this); }

    /// <summary>The camera of the first event camera.</summary>
    public static Camera mainCamera
    {
        get { return sList.Count > 0 ? NGUITools.Peek<Camera>(sList[0].gameObject) : null; }
    }

    /// <summary>The camera of the event camera handling the current event (the first one otherwise).</summary>
    public static Camera currentCamera
    {
        get { return current != null ? NGUITools.Peek<Camera>(current.gameObject) : mainCamera; }
    }

    public static MouseOrTouch GetMouse(int button) { return sMouse; }
    public static MouseOrTouch GetTouch(int id) { return sTouch; }

    /// <summary>The object the finger is down on, or null.</summary>
    public static GameObject pressedObject { get { return sPressed; } }

    /// <summary>False when NGUI's ray misses go: its collider is switched off.</summary>
    public static bool TakesTaps(GameObject go)
    {
        if (go == null) return false;
        Collider c = NGUITools.Peek<Collider>(go);
        if (c != null) return c.enabled;
        Collider2D c2 = NGUITools.Peek<Collider2D>(go);
        return c2 == null || c2.enabled;
    }

    /// <summary>Where go is on the screen: a UI object (under a UIRoot) where the event camera
    /// shows it, anything else (the map behind the UI) at the centre of the screen.</summary>
    public static Vector2 ScreenPoint(GameObject go)
    {
        Camera cam = mainCamera;
        if (cam == null || NGUITools.FindInParents<UIRoot>(go) == null)
            return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        return cam.WorldToScreenPoint(go.transform.position);
    }

    /// <summary>A tap: the finger goes down on go and up again without moving (OnPress true,
    /// OnPress false, OnClick). False when the tap misses go (its collider is off).</summary>
    public static bool Tap(GameObject go)
    {
        if (!Press(go)) return false;
        Release(go);
        return true;
    }

    /// <summary>The finger goes down on go (lifting it first if it is down): OnPress(true). False
    /// when it misses go (its collider is off), and then nothing is pressed.</summary>
    public static bool Press(GameObject go)
    {
        if (sPressed != null) Release(sPressed);
        if (!TakesTaps(go)) return false;
        MouseOrTouch touch = Touch();
        touch.pos = ScreenPoint(go);
        touch.clickNotification = ClickNotification.Always;
        Input.mousePosition = touch.pos;
        Input.SetMouseButton(0, true);
        sPressed = go;
        sTotalDelta = Vector2.zero;
        sDragStarted = false;
        hoveredObject = go;
        Notify(go, "OnPress", true);
        return true;
    }

    /// <summary>The finger, down, moves by delta pixels: once past the drag threshold the pressed
    /// object gets OnDragStart, then OnDrag(delta) for each move; past the click threshold its
    /// click is cancelled.</summary>
    public static void Move(Vector2 delta)
    {
        if (sPressed == null) return;
        MouseOrTouch touch = Touch();
        touch.pos += delta;
        Input.mousePosition = touch.pos;
        sTotalDelta += delta;
        if (!sDragStarted && sTotalDelta.magnitude > touchDragThreshold)
        {
            sDragStarted = true;
            delta = sTotalDelta;
            Notify(sPressed, "OnDragStart", null);
        }
        if (!sDragStarted) return;
        Notify(sPressed, "OnDrag", delta);
        if (sTotalDelta.magnitude > touchClickThreshold) touch.clickNotification = ClickNotification.None;
    }

    /// <summary>The finger comes up over go (moving there first if it is elsewhere): after a drag
    /// OnDragEnd, then OnPress(false) to the pressed object; OnClick when go is the pressed object
    /// and the click stands, OnDrop on go (if its collider is on) after a drag.</summary>
    public static void Release(GameObject go)
    {
        if (sPressed == null) return;
        GameObject pressed = sPressed;
        Vector2 to = go == pressed || go == null ? Touch().pos : ScreenPoint(go);
        if (to != Touch().pos) Move(to - Touch().pos);
        MouseOrTouch touch = Touch();
        Input.SetMouseButton(0, false);
        sPressed = null;
        bool over = go != null && TakesTaps(go);
        hoveredObject = over ? go : null;
        if (sDragStarted) Notify(pressed, "OnDragEnd", null);
        Notify(pressed, "OnPress", false);
        if (over && go == pressed && touch.clickNotification != ClickNotification.None)
            Notify(pressed, "OnClick", null);
        else if (over && sDragStarted)
            Notify(go, "OnDrop", pressed);
    }

    static MouseOrTouch Touch()
    {
        return currentScheme == ControlScheme.Mouse ? sMouse : sTouch;
    }

    static void Notify(GameObject go, string message, object arg)
    {
        if (go == null) return;
        current = sList.Count > 0 ? sList[0] : null;
        currentTouch = Touch();
        if (arg == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
    }
}
