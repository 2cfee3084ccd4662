/*
 * Drives the camp war sign-up window. On show it loads the camp XML schedule into CampTimeDict and
 * then asks CampWarManager for UI info. The reply arrives as a campWarUiUpdate event. Its server
 * time is converted to a UTC+8 weekday and clock, matched against the schedule to open the sign-up
 * or enter-battle window, and used to choose which buttons show. Sign-up and auto-enter replies
 * arrive as events that update local flags and redraw. A once-per-second Invoke counts leftTime
 * down to the end of the current window, and hiding removes the listeners and stops the countdown.
 */
using UnityEngine;
using ProtoMsg;
using System.Xml;
using System;
using System.Collections.Generic;

public class CampWarSignUp : AppModule
{

    private const double SIGNUP_BEGIN = 71100;
    private const double SIGNUP_END = 72000;
    private const double ENTER_BATTLE_FIELD_TIME = 72300;
    /// <summary>
    /// Seconds until the current window closes; set by SetCampTimeStep and decremented by
    /// refreshTime.
    /// </summary>
    private double leftTime;//剩余的时间

    /// <summary>
    /// Hours added to the Unix epoch before converting server time, which gives a UTC+8 clock.
    /// </summary>
    private const int TIME_ZONE = 8;//时区
    private string tips = string.Empty;
    private Transform mask;
    private Transform rule;
    private Transform ruleMask;
    private UILabel warName;
    private UILabel timeLabel;
    private UILabel timeIntr;
    private UIButton btnRule;
    private UIButton btnReward;
    private UIButton btnSignUp;
    private UIButton btnBeginWar;
    private UIButton btnAuto;
    private UIButton btnAutoAlready;
    /// <summary>
    /// signupAlready and autoEnter start from the UI info reply and change on sign-up and
    /// auto-enter acknowledgements. isSingupTime and isBeginWarTime are recomputed by
    /// SetCampTimeStep.
    /// </summary>
    private bool signupAlready;
    private bool isSingupTime;
    private bool isBeginWarTime;
    private bool autoEnter;
    private NguiParticle effect;
    private stAckCBUIInfo_SC stAckCBUIInfo;
    private ulong serverTime;
    private CampTimeXMLInfo campTime;

    /// <summary>
    /// Schedule from the camp XML, keyed by DayOfWeek number (Sunday is 0). Each entry's hour marks
    /// a battle hour.
    /// </summary>
    private Dictionary<int, List<CampTimeXMLInfo>> CampTimeDict = new Dictionary<int, List<CampTimeXMLInfo>>();
    /// <summary>
    /// Widgets are found by fixed paths. The rule panel and the begin-war button start hidden, and
    /// every click handler is bound once here.
    /// </summary>
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        mask = transform.Find("mask");
        rule = transform.Find("rule");
        ruleMask = rule.Find("mask");
        rule.gameObject.SetActive(false);
        warName = transform.Find("warName").GetComponent<UILabel>();
        timeLabel = transform.Find("time").GetComponent<UILabel>();
        timeIntr = transform.Find("timeIntr").GetComponent<UILabel>();
        btnRule = transform.Find("btnRule").GetComponent<UIButton>();
        btnReward = transform.Find("btnReward").GetComponent<UIButton>();
        btnSignUp = transform.Find("btnSignUp").GetComponent<UIButton>();
        btnBeginWar = transform.Find("btnBeginWar").GetComponent<UIButton>();
        btnAuto = transform.Find("btnAuto").GetComponent<UIButton>();
        btnAuto.gameObject.SetActive(true);
        btnAutoAlready = transform.Find("btnAutoAlready").GetComponent<UIButton>();
        btnAutoAlready.gameObject.SetActive(false);

        UIEventListener.Get(ruleMask.gameObject).onClick = onClickCloseRule;
        UIEventListener.Get(btnRule.gameObject).onClick = onClickOpenRule;
        UIEventListener.Get(btnReward.gameObject).onClick = onClickRewardScan;
        UIEventListener.Get(btnSignUp.gameObject).onClick = onClickSignUp;
        UIEventListener.Get(btnBeginWar.gameObject).onClick = onClickBeginWar;
        UIEventListener.Get(btnAuto.gameObject).onClick = onClickAuto;
        UIEventListener.Get(btnAutoAlready.gameObject).onClick = onClickAutoAlready;
        UIEventListener.Get(mask.gameObject).onClick = onClickMask;
        btnBeginWar.gameObject.SetActive(false); 
    }

    /// <summary>
    /// The three listeners stay registered until OnHide removes them.
    /// </summary>
    protected override void OnShow()
    {
        initXML();
        CampWarManager.AddEventListener("campWarUiUpdate", onUiUpdate);
        CampWarManager.AddEventListener("campWarSignUp", onSingUpBack);
        CampWarManager.AddEventListener("campWarAutoEnterACK", onAutoSignBack);      
    }
    /// <summary>
    /// Removes every listener added in OnShow and cancels the countdown, so refreshTime does not
    /// keep running while the window is hidden.
    /// </summary>
    protected override void OnHide()
    {
        CampWarManager.RemoveEventListener("campWarUiUpdate", onUiUpdate);
        CampWarManager.RemoveEventListener("campWarSignUp", onSingUpBack);
        CampWarManager.RemoveEventListener("campWarAutoEnterACK", onAutoSignBack);
        CancelInvoke("refreshTime");
    }

    /// <summary>
    /// Each child element of camp_battle becomes one CampTimeXMLInfo. Entries are grouped into one
    /// list per weekday, so two battle hours on the same weekday share a list.
    /// </summary>
    private void initXML()
    {
        Main.Instance.StartLoadXml("camp", "Xml", (txt, tag) =>
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(txt);
            XmlNode xn1 = xmlDoc.SelectSingleNode("config");
            XmlElement beginInfo = xn1["camp_battle"];
            foreach (XmlElement xe2 in beginInfo)
            {
                int weekday = System.Convert.ToInt32(xe2.GetAttribute("weekday"));
                int hour = System.Convert.ToInt32(xe2.GetAttribute("hour"));
                int min = System.Convert.ToInt32(xe2.GetAttribute("min"));
                int sec = System.Convert.ToInt32(xe2.GetAttribute("sec"));
             
                CampTimeXMLInfo info = new CampTimeXMLInfo();
                info.SetData(weekday, hour, min, sec);
                if (CampTimeDict.ContainsKey(info.weekday))
                {
                    CampTimeDict[info.weekday].Add(info);
                }
                else
                {
                    List<CampTimeXMLInfo> tempCampTimeList = new List<CampTimeXMLInfo>();
                    CampTimeDict.Add(info.weekday, tempCampTimeList);
                    CampTimeDict[info.weekday].Add(info);
                }
            }
            // The UI info is requested only after parsing, so onUiUpdate matches server time
            // against a filled schedule.
            CampWarManager.Instance.ApplyCampInfo();
        });
    }

    /// <summary>
    /// Order matters. The flags and campTime are set first, then SetCampTimeStep sets the window
    /// flags and leftTime, and only then does showUI read them. Any nonzero status or auto_enter
    /// counts as true.
    /// </summary>
    private void onUiUpdate(BaseEvent e)
    {
        CampWarEvent ce = (CampWarEvent)e;
        stAckCBUIInfo = ce.data as stAckCBUIInfo_SC;

        signupAlready = stAckCBUIInfo.status != 0;
        autoEnter = stAckCBUIInfo.auto_enter != 0;

        serverTime = stAckCBUIInfo.server_time;
        campTime = serverTime2CampTime(serverTime);
        SetCampTimeStep();
        showUI();
    }
    //service 发送报名协议返回
    private void onSingUpBack(BaseEvent e)
    {
        // res 0 means success. On success, sign-up also turns auto-enter on locally and redraws
        // both button groups; any other res only shows a failure pop.
        CampWarEvent ce = (CampWarEvent)e;

        stAckRegisCBRes_SC data = ce.data as stAckRegisCBRes_SC;
        if (data.res == 0)
        {
            CampWarManager.Instance.clear();
            autoEnter = true;
            signupAlready = true;
            Alarm.Show(LanguageXml.GetLanguage("你已经报名成功,请在10分钟后点击开战按钮进入战场。"));             
            showSingUp();
            showAutoEnter();
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未知错误，报名失败！"), 1.5f);
        }
    }

    /// <summary>
    /// The sign-up window takes priority over the enter window. Outside both, the sign-up button
    /// stays visible but greyed. The auto-enter buttons are updated in every case.
    /// </summary>
    private void showUI()
    {
        if (isSingupTime)
        {
            showSingUp();
        }
        else if (isBeginWarTime)
        {
            showBeginWar();
        }
        else
        {
            showNotInTime();
        }
        showAutoEnter();
    }
    //显示报名部分
    private void showSingUp()
    {
        // Once signed up, the sign-up button gives way to a greyed begin-war button and the
        // particle is destroyed. Otherwise the sign-up button gets a new particle effect parented
        // to it.
        if (signupAlready)
        {
            Destroy(effect);
            btnSignUp.gameObject.SetActive(false);
            btnBeginWar.gameObject.SetActive(true);
            NguiUtil.SetGrey(btnBeginWar.gameObject, true);
        }
        else
        {
            btnSignUp.gameObject.SetActive(true);
            btnBeginWar.gameObject.SetActive(false);
            NguiUtil.SetGrey(btnSignUp.gameObject, false);
            effect = NguiParticle.GetParticle("10001165");
            effect.transform.parent = btnSignUp.transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = new Vector3(1.6f, 0.9f, 0.9f);
        }
        timeIntr.text = LanguageXml.GetLanguage("后结束报名"); ;
    }

    /// <summary>
    /// Enter window: begin-war becomes active and coloured, with the same particle effect parented
    /// to it.
    /// </summary>
    private void showBeginWar()
    {
        btnSignUp.gameObject.SetActive(false);
        btnBeginWar.gameObject.SetActive(true);

        NguiUtil.SetGrey(btnBeginWar.gameObject, false);
        effect = NguiParticle.GetParticle("10001165");
        effect.transform.parent = btnBeginWar.transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localScale = new Vector3(1.6f, 0.9f, 0.9f);

        timeIntr.text = LanguageXml.GetLanguage("后禁止进入战场");
    }

    /// <summary>
    /// Also hides the countdown label, since no window is running.
    /// </summary>
    private void showNotInTime()
    {
        timeLabel.gameObject.SetActive(false);
        btnSignUp.gameObject.SetActive(true);
        btnBeginWar.gameObject.SetActive(false);
        NguiUtil.SetGrey(btnSignUp.gameObject, true);
        timeIntr.text = LanguageXml.GetLanguage("每日19:50开始战场报名");
    }

    /// <summary>
    /// Outside the sign-up window the plain auto button shows. Inside it, autoEnter chooses between
    /// the auto button and the already-set button.
    /// </summary>
    private void showAutoEnter()
    {
        //不是报名时间
        if (!isSingupTime)
        {
            btnAuto.gameObject.SetActive(true);
            btnAutoAlready.gameObject.SetActive(false);
        }
        else
        {
            if (autoEnter)
            {
                btnAuto.gameObject.SetActive(false);
                btnAutoAlready.gameObject.SetActive(true);
            }
            else
            {
                btnAuto.gameObject.SetActive(true);
                btnAutoAlready.gameObject.SetActive(false);
            }
        }
    }
    //show 时间/结束战斗时间
    private void startShowTime()
    {
        // leftTime must already be set before this is called, because refreshTime counts down from
        // it.
        timeLabel.gameObject.SetActive(true);
        timeIntr.gameObject.SetActive(true);
        // First tick after one second, then every second; any earlier repeat is replaced.
        CancelInvoke("refreshTime");
        InvokeRepeating("refreshTime", 1f, 1f);
    }
    //stop show 时间/结束战斗时间
    private void stopShowTime()
    {
        timeLabel.gameObject.SetActive(false);
        timeIntr.gameObject.SetActive(false);
        CancelInvoke("refreshTime");
    }

    private void onClickCloseRule(GameObject obj)
    {
        rule.gameObject.SetActive(false);
    }

    private void onClickOpenRule(GameObject obj)
    {
        rule.gameObject.SetActive(true);
    }

    private void onClickRewardScan(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_CampRewardScan, null, false, false, true);
    }

    /// <summary>
    /// Sends a sign-up request only inside the sign-up window and only when not yet signed up. The
    /// result comes back through onSingUpBack.
    /// </summary>
    private void onClickSignUp(GameObject obj)
    {
        if (isSingupTime)
        {
            if (signupAlready)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经报名，耐心等待"), 1.5f);
            }
            else
            {
                CampWarManager.Instance.ApplyCampWarSignUp();
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前不是报名时间"), 1.5f);
        }
    }

    /// <summary>
    /// The enter request goes out only when signed up and inside the enter window. A signed-up
    /// click outside both windows does nothing.
    /// </summary>
    private void onClickBeginWar(GameObject obj)
    {
        if (signupAlready)
        {
            if (isSingupTime)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前乃报名时间，请稍作准备。"), 1.5f);
            }
            else if (isBeginWarTime)
            {
                CampWarManager.Instance.ApplyEnterWar();
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("少侠错过了报名时间，改日再战！"), 1.5f);
        }
    }

    /// <summary>
    /// Turns auto-enter on, but only during sign-up and after signing up. The reply is handled by
    /// onAutoSignBack.
    /// </summary>
    private void onClickAuto(GameObject obj)
    {
        if (isSingupTime)
        {
            if (!signupAlready)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请先报名"), 1.5f);
                return;
            }
            if (!autoEnter)
            {
                CampWarManager.Instance.ApplyAutoEnter(true);
            }
            else
            {
                Debug.Log(LanguageXml.GetLanguage("自动报名错误"));
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前不是报名时间"), 1.5f);
        }
    }

    /// <summary>
    /// Mirror of onClickAuto that turns auto-enter off.
    /// </summary>
    private void onClickAutoAlready(GameObject obj)
    {
        if (isSingupTime)
        {
            if (!signupAlready)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请先报名"), 1.5f);
                return;
            }
            if (autoEnter)
            {
                CampWarManager.Instance.ApplyAutoEnter(false);
            }
            else
            {
                Debug.Log(LanguageXml.GetLanguage("自动报名取消错误"));
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前不是报名时间"), 1.5f);
        }
    }

    /// <summary>
    /// The acknowledgement carries only a result code, so on success the local flag is flipped.
    /// This relies on the request having been the opposite of the current state, which the two
    /// click handlers check before sending.
    /// </summary>
    private void onAutoSignBack(BaseEvent e)
    {
        CampWarEvent ce = (CampWarEvent)e;

        stAckCBAutoEnter_SC data = ce.data as stAckCBAutoEnter_SC;
        if (data.res == 0)
        {
            autoEnter = !autoEnter;
            showAutoEnter();
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("自动报名失败"), 1.5f);
        }
    }

    private void onClickMask(GameObject obj)
    {
        Hide();
    }

    /// <summary>
    /// Runs once a second through InvokeRepeating. Each tick lowers leftTime by one and shows it
    /// formatted; at zero it hides the labels and cancels itself.
    /// </summary>
    private void refreshTime()
    {
        if (leftTime > 0)
        {
            leftTime--;
            timeLabel.text = CommonUtil.GetCoolingTime((uint)leftTime);
        }
        else
        {
            stopShowTime();
        }
    }

    /// <summary>
    /// Adds TIME_ZONE hours and the server seconds to the Unix epoch. For example, a server time at
    /// 12:00 UTC yields hour 20 (12 + 8). DayOfWeek is cast to an int that matches the schedule
    /// keys.
    /// </summary>
    private CampTimeXMLInfo serverTime2CampTime(ulong Servertime)
    {
        CampTimeXMLInfo info = new CampTimeXMLInfo();
        System.DateTime date;
        System.DateTime starttime = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        date = starttime.AddHours(TIME_ZONE).AddSeconds(Servertime);
        info.SetData((int)date.DayOfWeek, date.Hour, date.Minute, date.Second);
        return info;
    }

    //判断时间
    private void SetCampTimeStep()
    {
        // Both flags are reset first, so a weekday or hour missing from the schedule leaves the
        // window closed. For a scheduled hour H, sign-up runs from H:50 to the end of the hour,
        // and entering runs from (H+1):00 through (H+1):01:59.
        isSingupTime = false;
        isBeginWarTime = false;
        foreach (int key in CampTimeDict.Keys)
        {
            if (campTime.weekday == key)
            {
                for (int i = 0; i < CampTimeDict[key].Count; i++)
                {
                    if (campTime.hour == CampTimeDict[key][i].hour)
                    {
                        // Sign-up window example: at 19:55:30, leftTime is (60-55-1)*60 + (60-30)
                        // = 270, the seconds until 20:00.
                        if (campTime.min >= 50)
                        {
                            isSingupTime = true;
                            isBeginWarTime = false;
                            //距离下个小时剩余秒数
                            leftTime = (60 - campTime.min - 1) * 60 + (60 - campTime.sec);
                            startShowTime();
                        }
                        else
                        {
                            isSingupTime = false;
                            isBeginWarTime = false;
                        }
                        // Returns at the first schedule entry whose hour equals the current hour
                        // or the one before it, so later entries on the same weekday are not
                        // checked.
                        return;
                    }
                    else if (campTime.hour == (CampTimeDict[key][i].hour + 1))
                    {
                        if (campTime.min < 2)
                        {
                            isSingupTime = false;
                            isBeginWarTime = true;
                            // Enter window example: at 20:00:20, leftTime is (2-0-1)*60 + (60-20)
                            // = 100, the seconds until 20:02.
                            leftTime = (2 - campTime.min - 1) * 60 + (60 - campTime.sec);
                            startShowTime();
                        }
                        else
                        {
                            isSingupTime = false;
                            isBeginWarTime = false;
                        }
                        return;
                    }
                }
            }
        }
    }
}
/// <summary>
/// Plain holder for a weekday as a DayOfWeek number, plus hour, minute and second. It is used both
/// for schedule entries and for the converted server time.
/// </summary>
public class CampTimeXMLInfo
{
    public int weekday;
    public int hour;
    public int min;
    public int sec;


    public void SetData(int w, int h, int m, int s)
    {
        weekday = w;
        hour = h;
        min = m;
        sec = s;
    }

}
