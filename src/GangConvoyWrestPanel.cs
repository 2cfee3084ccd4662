/*
 * Runs the gang convoy and wrest menu. On show it sets up GangConvoyManager, subscribes to its
 * RET_CONVOY_INFO event and to socket command 40636, then calls ReqConvoyInfo and sends 40635. The
 * replies fill the remaining-count labels and GangLevel. The three buttons share a guard chain
 * before each starts its own action: the activity's open time, whether the player is joining the
 * money tree, and whether Cmd6528 and GangLevel are present. Hiding resets ConvoyCode, disposes
 * the manager and removes both listeners, so the listeners are only live while the panel is shown.
 */
using System;
using System.Collections.Generic;
using ProtoMsg;

public class GangConvoyWrestPanel : AppModule
{
    private UILabel convoyTxt;
    private UILabel wrestTxt;

    private static Action ani = null;

    protected override void OnAwake()
    {
        this.isStopTracking = true;
        // Closing goes through OnClosePanel rather than Hide, so the guild info module is reopened
        // as well.
        CloseButton.AddCloseButton(this.transform,
        OnClosePanel,
        null);

        this.convoyTxt = this.transform.Find("convoyTxt").gameObject.GetComponent<UILabel>();
        this.wrestTxt = this.transform.Find("wrestTxt").gameObject.GetComponent<UILabel>();

        UIEventListener.Get(this.transform.Find("singleBtn").gameObject).onClick = this.OnSingleClick;
        UIEventListener.Get(this.transform.Find("teamBtn").gameObject).onClick = this.OnTeamClick;
        UIEventListener.Get(this.transform.Find("wrestBtn").gameObject).onClick = this.OnWrestClick;

        //说明
        this.transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("押镖可增加门派贡献与门派资源，组队押镖可获得更多奖励");
        this.transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("劫镖成功可增加门派贡献与门派资源");
        this.transform.Find("UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日剩余次数：");
        this.transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日剩余次数：");

        this.transform.Find("singleBtn/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("单人");
        this.transform.Find("teamBtn/UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("组队");
        this.transform.Find("wrestBtn/UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("劫镖");

        base.OnAwake();
    }

    protected override void OnShow()
    {
        // Both listeners are registered before either request is sent, so a quick reply still
        // reaches OnRetConvoyInfo or OnRetGangInfo.
        GangConvoyManager.Instance.Setup();
        GangConvoyManager.Instance.AddEventListener(GangConvoyManager.RET_CONVOY_INFO, OnRetConvoyInfo);
        SocketManager.AddCmdListener(40636, OnRetGangInfo);

        GangConvoyManager.Instance.ReqConvoyInfo();
        SocketManager.Send(40635);

        base.OnShow();
    }

    protected override void OnHide()
    {
        // Resetting ConvoyCode clears the "already in a team" state that OnTeamClick and
        // OnWrestClick check the next time the panel opens.
        GangConvoyManager.Instance.ConvoyCode = 0;
        GangConvoyManager.Instance.Dispose();
        // These removals mirror the registrations in OnShow; without them a hidden panel would
        // keep receiving replies.
        SocketManager.RemoveCmdListener(40636, OnRetGangInfo);
        GangConvoyManager.Instance.RemoveEventListener(GangConvoyManager.RET_CONVOY_INFO, OnRetConvoyInfo);
        base.OnHide();
    }

    private void OnClosePanel()
    {
        this.Hide();
        ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, 1, true, false, true);
    }

    private void OnRetGangInfo(BaseEvent be)
    {
        SocketEvent e = be as SocketEvent;
        Cmd_40636 cmd = new Cmd_40636(e.Data);
        // GangLevel is only written here, so the button guards treat a zero level as this reply
        // not having arrived yet.
        GangConvoyManager.Instance.GangLevel = cmd.Level;
    }

    private void OnRetConvoyInfo(BaseEvent be)
    {
        // Remaining convoys is max minus used, as unsigned values; for example, max 3 and used 1
        // displays 2. When it reaches 0, HavaAward is set to 1.
        uint convoyNum = GangConvoyManager.Instance.Cmd6528.ConvoyMaxNum - GangConvoyManager.Instance.Cmd6528.UsedConvoyNum;
        if (convoyNum == 0)
        {
            GangConvoyManager.Instance.HavaAward = 1;
        }
        this.convoyTxt.text = convoyNum.ToString();
        // The wrest label is computed the same way from WrestMaxNum and UsedWrestNum.
        this.wrestTxt.text = (GangConvoyManager.Instance.Cmd6528.WrestMaxNum - GangConvoyManager.Instance.Cmd6528.UsedWrestNum).ToString();
    }

    private void OnSingleClick(UnityEngine.GameObject go)
    {
        // Each guard shows a 1.5-second popup and returns, so the first failing check is the only
        // message the player sees.
        if (!this.IsInOpenTime)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动已结束！"), 1.5f);
            return;
        }
        if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动！"), 1.5f);
            return;
        }

        // Cmd6528 and GangLevel come from the replies to OnShow's requests; if either is missing,
        // the player is told to reopen the panel.
        if(GangConvoyManager.Instance.Cmd6528 == null || GangConvoyManager.Instance.GangLevel == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络异常，请重现打开界面！"), 1.5f);
            return;
        }

        if (GangConvoyManager.Instance.Cmd6528.UsedConvoyNum == GangConvoyManager.Instance.Cmd6528.ConvoyMaxNum)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日护送次数已用完，请明日再来！"), 1.5f);
            return;
        }
        // Manager state is cleared before the start-convoy request is sent.
        GangConvoyManager.Instance.Clear();
        GangConvoyManager.Instance.ReqStartConvoy();
    }
    private void OnTeamClick(UnityEngine.GameObject go)
    {
        if (!this.IsInOpenTime)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动已结束！"), 1.5f);
            return;
        }
        if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动！"), 1.5f);
            return;
        }
        if (GangConvoyManager.Instance.Cmd6528 == null || GangConvoyManager.Instance.GangLevel == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络异常，请重现打开界面！"), 1.5f);
            return;
        }
        // ConvoyCode 1 blocks starting a team run; OnWrestClick uses the same check.
        if (GangConvoyManager.Instance.ConvoyCode == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已有队伍，正在护送中！"), 1.5f);
            return;
        }

        // With no convoys left, a team run is still allowed after the player confirms in an Alert,
        // and the Alert's callback opens the same team panel as the normal path.
        if (GangConvoyManager.Instance.Cmd6528.ConvoyMaxNum == GangConvoyManager.Instance.Cmd6528.UsedConvoyNum)
        {
            Alert.Show(LanguageXml.GetLanguage("今日押镖次数已用完，组队押镖不会有收益，是否继续组队？"), () =>
            {
                ModuleManager.Show(ModuleEnum.UI_CONVOY_TEAM_PANEL, null, true, false, true);
            }, null);
            return;
        }

        ModuleManager.Show(ModuleEnum.UI_CONVOY_TEAM_PANEL, null, true, false, true);
    }
    private void OnWrestClick(UnityEngine.GameObject go)
    {
        if (!this.IsInOpenTime)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动已结束！"), 1.5f);
            return;
        }
        if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动！"), 1.5f);
            return;
        }

        if (GangConvoyManager.Instance.Cmd6528 == null || GangConvoyManager.Instance.GangLevel == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络异常，请重现打开界面！"), 1.5f);
            return;
        }

        // Here the wrest-count check comes before the ConvoyCode check, the reverse of
        // OnTeamClick's order.
        if (GangConvoyManager.Instance.Cmd6528.UsedWrestNum == GangConvoyManager.Instance.Cmd6528.WrestMaxNum)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日掠夺次数已用完，请明日再来！"), 1.5f);
            return;
        }

        if (GangConvoyManager.Instance.ConvoyCode == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已有队伍，正在护送中！"), 1.5f);
            return;
        }

        // The search panel opens right after the request is sent, without waiting for a reply.
        GangConvoyManager.Instance.ReqStartWrest();

        ModuleManager.Show(ModuleEnum.UI_WREST_SEARCH_PANEL, null, false, false, true);
    }

    /// <summary>
    /// Reads activity config 109's parallel open and end time lists. If both first entries are 0,
    /// the activity counts as always open. Otherwise the current value from TimeUtil.GetSecondsTime
    /// must fall in some half-open window [open, end); for example, open 36000, end 39600 and time
    /// 37000 gives true, while time 39600 gives false. Entry 0 of each list is read first, so both
    /// lists need at least one entry, and endTimeList needs as many entries as openTimeList.
    /// </summary>
    private bool IsInOpenTime
    {
        get
        {
            List<int> openTimeList = SingletonInstance<ConfigManager>.Instance.getActiveConfByID(109).openTimeList;
            List<int> endTimeList = SingletonInstance<ConfigManager>.Instance.getActiveConfByID(109).endTimeList;
            if (openTimeList[0] == 0 && endTimeList[0] == 0)
            {
                return true;
            }
            int time = TimeUtil.GetSecondsTime(TimeManager.Time);
            for (int i = openTimeList.Count, index = 0; index < i; index++)
            {
                if (openTimeList[index] <= time && time < endTimeList[index])
                {
                    return true;
                }
            }
            return false;
        }
    }
}
