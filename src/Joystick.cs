/*
 * An on-screen virtual joystick. Pressing the button takes the current touch or mouse point as a
 * centre and moves bg and dragItem there. Each frame while pressed, it measures distance and
 * direction from that centre to the input and keeps dragItem within 128 units of it. Screen points
 * are mapped to a space centred on the screen and scaled so the width spans 1920 units. Releasing,
 * or setting Flag to false, calls Reset, which clears state and returns both visuals to the
 * origin.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {

    private GameObject button;

    private GameObject bg;

    private GameObject dragItem;

    private bool isPress;

    private Vector2 pos;

    private float distance;

    private Vector2 direction;

    private int touchIndex;

    private bool flag = true;

    public Joystick()
    {
    }

    /// <summary>
    /// The loaded object needs children named button, bg and dragItem, because Awake looks them up
    /// and Reset moves two of them.
    /// </summary>
    public static Joystick GetJoystick()
    {
        GameObject  joystickObj= Main.Instance.StartLoadGrid("Joystick");
        Joystick    joystick = joystickObj.AddComponent<Joystick>();
        return joystick;
    }

    public bool IsPress
    {
        get
        {
            return this.isPress;
        }
        set
        {
            this.isPress = value;
        }
    }

    public bool Flag
    {
        get
        {
            return this.flag;
        }
        // Only false has an effect beyond storing the value: it resets the stick at once.
        set
        {
            this.flag = value;
            if (!this.flag)
            {
                this.Reset();
            }
        }
    }

    public float Distance
    {
        get
        {
            return this.distance;
        }
    }

    public Vector2 Direction
    {
        get
        {
            return this.direction;
        }
    }

    public void Awake()
    {
        button = this.transform.transform.Find("button").gameObject;
        bg = this.transform.transform.Find("bg").gameObject;
        dragItem = this.transform.transform.Find("dragItem").gameObject;
        UIEventListener.Get(button).onPress = new UIEventListener.BoolDelegate(this.OnButtonPress);
        this.Reset();
    }

    public void Update()
    {
        if (isPress)
        {
            // Caps touchIndex at the current touch count; if it was 3 and only 2 touches remain,
            // it becomes 2.
            this.touchIndex = ((this.touchIndex > Input.touchCount) ? Input.touchCount : this.touchIndex);
            Vector2 touchPoint = Vector2.zero;
            Vector2 position;
            // Both axes scale by 1920/Screen.width so units stay square; on a 960-wide screen,
            // x=960 maps to (960-480)*2 = 960.
            touchPoint.x = (this.InputPosition.x - Screen.width / 2) * (1920f / Screen.width);
            touchPoint.y = (this.InputPosition.y - Screen.height / 2) * (1920f / Screen.width);
            this.distance = Vector2.Distance(this.pos, touchPoint);
            this.direction = GeomUtil.AngleSpeed(pos, touchPoint);
            // Beyond 128 units, dragItem is placed on the 128-radius circle around pos, in the
            // direction of the input. Subtracting the joystick's localPosition puts it in local
            // space.
            if (this.distance <= 128f)
            {
                this.dragItem.transform.localPosition = new Vector3(touchPoint.x - this.transform.localPosition.x, touchPoint.y - this.transform.localPosition.y, 0f);
            }
            else
            {
                position = GeomUtil.DegreesCirclePoint(this.pos, GeomUtil.PointDegrees(this.pos, touchPoint), 128.0);
                this.dragItem.transform.localPosition = new Vector3(position.x - this.transform.localPosition.x, position.y - this.transform.localPosition.y, 0f);
            }
        }
    }

    private void OnButtonPress(GameObject obj, bool pressed)
    {
        this.isPress = pressed;
        if (this.isPress)
        {
            // With InputPosition reading touch touchIndex-1, this follows the last touch; with no
            // touches it stays 0, so the mouse is read.
            this.touchIndex = Input.touchCount;
            this.pos = Vector2.zero;
            this.pos.x = (this.InputPosition.x - Screen.width / 2) * (1920f / Screen.width);
            this.pos.y = (this.InputPosition.y - Screen.height / 2) * (1920f / Screen.width);
            this.bg.transform.localPosition = new Vector3(this.pos.x - base.transform.localPosition.x, this.pos.y - base.transform.localPosition.y, 0f);
            this.dragItem.transform.localPosition = new Vector3(this.pos.x - base.transform.localPosition.x, this.pos.y - base.transform.localPosition.y, 0f);
        }
        else
        {
            this.Reset();
            // Cleared after Reset so later reads fall back to the mouse.
            this.touchIndex = 0;
        }
    }

    public void Reset()
    {
        this.isPress = false;
        this.pos = Vector2.zero;
        this.distance = 0f;
        this.direction = Vector2.zero;
        this.bg.transform.localPosition = Vector3.zero;
        this.dragItem.transform.localPosition = Vector3.zero;
    }

    public Vector3 InputPosition
    {
        get
        {
            // touchIndex is 1-based; 0 or an out-of-range value falls back to the mouse position.
            if (this.touchIndex > 0 && this.touchIndex <= Input.touchCount && Input.touchCount > 0)
            {
                return Input.GetTouch(this.touchIndex - 1).position;
            }
            return Input.mousePosition;
        }
    }
}
