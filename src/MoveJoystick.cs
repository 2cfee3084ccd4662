/*
 * Lazily creates a single Joystick that survives scene loads, and either shows it under the
 * current scene's UI layer at a fixed bottom-left offset or hides it and resets its state.
 */
using UnityEngine;

public class MoveJoystick
{
    static Joystick instance;

    public static int distance = 20;

    public static Joystick Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Joystick.GetJoystick();
                GameObject.DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public static void Show()
    {
        // Reading Instance first creates the joystick if it is missing, so the lines below can use
        // the field directly.
        Instance.gameObject.SetActive(true);
        if (SceneManager.Instance.Scene.UILayer != null)
        {
            instance.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
            instance.transform.localPosition = new Vector3(-646, -60, 0);
            instance.transform.localScale = Vector3.one;
            ResizeUtil.AlignToBottom(instance.gameObject);
        }
    }
    public static void Hide()
    {
        Instance.gameObject.SetActive(false);
        Instance.Reset();
    }
}
