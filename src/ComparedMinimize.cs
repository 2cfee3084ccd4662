/*
 * Minimised countdown badge for a comparison fight. Start reads the remaining seconds from
 * FightCompareManager and calls LeftTime once a second. Each call formats the value as HH:MM:SS
 * and writes it back to the manager, so reopening shows the current time. Once the count falls
 * below -1, the badge sets its label to 00:00:00 and destroys itself. Clicking it reopens the full
 * compare view.
 */
using System;
using UnityEngine;
using ProtoMsg;

public class ComparedMinimize : AppModule
{
    private UILabel time;
    int second1;

    int minute1;

    int hour1;

    int endTime1;

    string secondTime1;

    string minuteTime1;

    string hourTime1;
    /// <summary>
    /// Start this instance.
    /// </summary>
    public void Start()
    {
        this.Type = ModuleEnum.UI_COMPARE_MINIMIZE;
        this.transform.localPosition = new Vector3(446, 350);
		ResizeUtil.AlignToTop(this.transform.gameObject);
        time = this.transform.Find("time").GetComponent<UILabel>();
        UIEventListener.Get(this.transform.Find("maxMize").gameObject).onClick = MaxMize;
        // Seconds left, counted down locally by LeftTime.
        this.endTime1 = (int)SingletonInstance<FightCompareManager>.Instance.StPinZhanInfo_SC.lefttime;
        if (SingletonInstance<FightCompareManager>.Instance.Time != string.Empty)
        {
            this.time.text = SingletonInstance<FightCompareManager>.Instance.Time;
        }
        // First tick after 0.2 s, then every 1 s.
        InvokeRepeating("LeftTime", 0.2f, 1);
        

    }

    private void LeftTime()
    {
        // For example, 3725 gives 5 s, 2 min and 1 h, which displays as 01:02:05; hours are not
        // wrapped at 24.
        second1 = endTime1 % 60;
        minute1 = (endTime1 / 60) % 60;
        hour1 = (endTime1) / 3600;

        if (second1 < 10)
        {
            secondTime1 = ":0";
        }
        else
        {
            secondTime1 = ":";
        }

        if (minute1 < 10)
        {
            minuteTime1 = ":0";
        }
        else
        {
            minuteTime1 = ":";
        }

        if (hour1 < 10)
        {
            hourTime1 = "0";
        }
        else
        {
            hourTime1 = string.Empty;
        }

        this.time.text = hourTime1 + hour1 + minuteTime1 + minute1 + secondTime1 + second1;
        endTime1--;

        if (SingletonInstance<FightCompareManager>.Instance.StPinZhanInfo_SC != null)
        {
            // Clamped at 0 because lefttime is unsigned and endTime1 goes negative on the last
            // ticks.
            SingletonInstance<FightCompareManager>.Instance.StPinZhanInfo_SC.lefttime = (uint)Math.Max(endTime1, 0);
        }


        if (endTime1 < -1)
        {
            this.time.text = "00:00:00";
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else
        {
            SingletonInstance<FightCompareManager>.Instance.Time = time.text;
        }
    }
    private void MaxMize(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_FORCE_COMPARE, null, true, false, true);
    }
}
