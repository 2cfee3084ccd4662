/*
 * A waiting panel for another player joining the team: OnShow starts a 0.5 s tick and listens for
 * the team-info update, and OnHide stops both. The panel hides itself when that event arrives or
 * when its 60-step countdown reaches zero.
 */
using UnityEngine;

public class WaitEnterTeamPanel : AppModule
{
    private UILabel timeTxt;
    private UILabel cdTxt;

    private int time;
    private uint waitTime;
    private string dot;

    // Use this for initialization
    protected override void OnAwake()
    {
        timeTxt = transform.Find("timeTxt").gameObject.GetComponent<UILabel>();
        cdTxt = transform.Find("cdTxt").gameObject.GetComponent<UILabel>();
        transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击屏幕任意位置可取消等待");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        time = 0;
        waitTime = 60;
        SetInterval.Start(OnUpdateTime, 0.5f);
        TeamManager.Instance.AddEventListener("UPDATE_MY_TEAM_INFO", RetUpdateMyTemaInfo);
        base.OnShow();
    }

    protected override void OnHide()
    {
        SetInterval.Clear(OnUpdateTime);
        TeamManager.Instance.RemoveEventListener("UPDATE_MY_TEAM_INFO", RetUpdateMyTemaInfo);
        base.OnHide();
    }

    void RetUpdateMyTemaInfo(BaseEvent be)
    {
        Hide();
    }

    void OnUpdateTime()
    {
        time++;
        // The dots cycle: ticks 1 and 2 give one and two dots, tick 3 resets to one, ticks 4 and 5
        // add more, so the text always shows one to three dots.
        if (time % 3 == 0)
        {
            dot = ".";
        }
        else
        {
            dot += ".";
        }
        timeTxt.text = LanguageXml.GetLanguage("正在等待对方入队，请稍后") + dot;

        // waitTime drops on every second tick, so going from 60 to 0 takes 120 ticks of 0.5 s,
        // about 60 seconds.
        if (time % 2 == 0)
        {
            waitTime--;
            cdTxt.text = LanguageXml.GetLanguage("剩余时间：") + waitTime;

            if (waitTime == 0)
            {
                Hide();
            }
        }
    }
}
