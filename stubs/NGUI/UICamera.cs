// Replaces NGUI's UICamera: the event camera's shared state (current camera, touch, scheme) and
// Tap, which delivers a tap to an object the way NGUI does (OnPress true, OnPress false, OnClick).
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

    public LayerMask eventReceiverMask = -1;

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

    /// <summary>Taps go: sends OnPress(true), OnPress(false), then OnClick unless a press handler
    /// set currentTouch.clickNotification to None. The touch is at the centre of the screen.</summary>
    public static void Tap(GameObject go)
    {
        if (go == null) return;
        MouseOrTouch touch = currentScheme == ControlScheme.Mouse ? sMouse : sTouch;
        touch.pos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        touch.clickNotification = ClickNotification.Always;
        current = sList.Count > 0 ? sList[0] : null;
        currentTouch = touch;
        hoveredObject = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (touch.clickNotification != ClickNotification.None)
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
    }
}
