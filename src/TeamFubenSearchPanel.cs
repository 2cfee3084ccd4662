/*
 * Shows how long team matching has been running, updated once a second from the start time kept in
 * SettingManager.SearchTeamTime. The panel hides itself once that time is reset to 0.
 */
using UnityEngine;

public class TeamFubenSearchPanel : AppModule
{
    private UILabel timeTxt;

    public TeamFubenSearchPanel()
    {

    }

    protected override void OnAwake()
    {
        timeTxt = transform.Find("timeTxt").gameObject.GetComponent<UILabel>();

        transform.Find("Sprite/timeIntr1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("匹配时间：");
        transform.Find("Sprite/timeIntr2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("队伍匹配中，关闭界面将继续匹配");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        // A zero start time means no search has been recorded, so the current time becomes the
        // start. An existing start is kept, so reopening the panel continues the count.
        if (SettingManager.Instance.SearchTeamTime == 0)
        {
            SettingManager.Instance.SearchTeamTime = (int)TimeManager.Time;
        }
        UpdateTime();
        SetInterval.Start(UpdateTime, 1f);
        base.OnShow();
    }

    protected override void OnHide()
    {
        SetInterval.Clear(UpdateTime);
        base.OnHide();
    }

    private void UpdateTime()
    {
        if (SettingManager.Instance.SearchTeamTime == 0)
        {
            Hide();
        }
        else
        {
            timeTxt.text = StringUtil.WatchFormat(TimeManager.Time - (uint)SettingManager.Instance.SearchTeamTime, true);
        }
    }
}
