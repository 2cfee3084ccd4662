/*
 * Shows a death countdown with a resurrection button. Init marks the player dead and starts a
 * repeating one-second tick that counts down and, at zero, clears the dead flag, stops itself and
 * hides the panel.
 */
using UnityEngine;

public class CampTuiBehideScript : MonoBehaviour
{
    private UILabel label_Time;
    private UILabel label_YuanBaoCount;

    private float time;


    private void Awake()
    {
        label_Time = CommonUtil.GetComponent<UILabel>(transform, "label_time");
        label_YuanBaoCount = CommonUtil.GetComponent<UILabel>(transform, "UILabel_yuanbaoCount");
        // Clicks go straight to the controller's resurrection handler, wired once in Awake.
        UIEventListener.Get(transform.Find("Button").gameObject).onClick = CampTuiController.Instance.CampResurrectionClick;
    }

    public void Init(float diedTime)
    {
        CampTuiController.isDied = true;
        time = diedTime;
        SetInterval.Start(UpdateRemainingTime, 1f, true);
    }

    private void UpdateRemainingTime()
    {
        if (label_Time == null)
        {
            return;
        }
        // For Init(3), ticks show 2, 1 and 0, and the fourth tick hides the panel.
        if (time <= 0)
        {
            CampTuiController.isDied = false;
            CampTuiController.effectDepth = 3100;
            SetInterval.Clear(UpdateRemainingTime);
            Hide(gameObject);
        }
        else
        {
            time--;
            label_Time.text = StringUtil.WatchFormat((uint)time, true);
        }
    }



    /// <summary>
    /// The argument is ignored; only this component's own object is deactivated.
    /// </summary>
    public void Hide(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
}
