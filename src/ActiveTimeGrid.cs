/*
 * Wraps a loaded "activeTime" grid object. Awake caches its "time" label and "Sprite" background,
 * and the properties expose them.
 */
using UnityEngine;

public class ActiveTimeGrid : MonoBehaviour
{
    public static ActiveTimeGrid GetItemGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("activeTime");
        go.AddComponent<ActiveTimeGrid>();
        return go.GetComponent<ActiveTimeGrid>();
    }

    private UILabel time;
    private UISprite bg;

    /// <summary>
    /// Reads and writes the label text directly, so it needs Awake to have run first; before that
    /// the time field is null.
    /// </summary>
    public string Time
    {
        get
        {
            return time.text;
        }
        set
        {
            time.text = value;
        }
    }
    public UISprite Bg {
        get 
        {
            return bg;
        }
        set
        {
            bg = value;
        }
    }

    public void Awake()
    {
        time = CommonUtil.GetComponent<UILabel>(this.transform, "time");
        bg = CommonUtil.GetComponent<UISprite>(this.transform, "Sprite");
    }
}
