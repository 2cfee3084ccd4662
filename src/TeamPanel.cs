/*
 * Team panel that switches between a team list page and a page for the player's own team, driven
 * by TeamManager events. OnShow subscribes to four team events and picks the starting page from
 * IsHaveTeam. OnHide removes those listeners and hides both pages. The one bottom button creates a
 * team on the list page and quits on the own-team page, but the page itself changes only when
 * CREATE_TEAM_SUC or QUIT_TEAM_SUC arrives. A tip line summarises the queue from AllTeamList on
 * every list or team update.
 */
using System;
using UnityEngine;

/// <summary>
/// 队伍面板
/// </summary>
public class TeamPanel : AppModule
{
    private UILabel stateTxt;
    private UILabel tipTxt;

    /// <summary>
    /// True while the team list page is shown; ChangePage and SelectTeamStateGrid branch on it.
    /// </summary>
    private bool isTeamListPage;
    private TeamListPage teamListPage;
    private CreateTeamPage createTeamPage;

    private string QUIT_TEAM = LanguageXml.GetLanguage("退出队伍");
    private string CREATE_TEAM = LanguageXml.GetLanguage("创建队伍");

    protected override void OnAwake()
    {
        isTryGC = true;
        CloseButton.AddCloseButton(transform, OnClose);
        stateTxt = transform.Find("btn/stateTxt").gameObject.GetComponent<UILabel>();
        tipTxt = transform.Find("tipTxt").gameObject.GetComponent<UILabel>();
        
        // Both pages wrap child transforms of this panel and are swapped by ShowTeamListPage and
        // ShowCreateTeamPage.
        teamListPage = new TeamListPage(transform.Find("teamList"));
        createTeamPage = new CreateTeamPage(transform.Find("createTeam"));
        isTeamListPage = false;

        UIEventListener.Get(transform.Find("btn").gameObject).onClick = ChangePage;
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("队伍");
        transform.Find("createTeam/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("队伍详情");
        transform.Find("createTeam/UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("申请列表");
        transform.Find("createTeam/inviteBtn/UILabel_25").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("邀请玩家");
        transform.Find("createTeam/flushBtn/UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("刷新");
        transform.Find("createTeam/inviteSprite/gangBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("邀请门派成员");
        transform.Find("createTeam/inviteSprite/friendBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("邀请好友");
        transform.Find("createTeam/team0/operate/lookInfoBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看信息");
        transform.Find("createTeam/team0/operate/addFriendBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("加为好友");
        transform.Find("createTeam/team0/operate/privateChatBtn/UILabel_20").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("私聊");
        transform.Find("createTeam/team1/operate/lookInfoBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看信息");
        transform.Find("createTeam/team1/operate/addFriendBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("加为好友");
        transform.Find("createTeam/team1/operate/privateChatBtn/UILabel_20").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("私聊");
        transform.Find("createTeam/team1/operate/removeBtn/UILabel_21").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("踢出队伍");
        transform.Find("createTeam/team1/operate/turnTeamLeaderBtn/UILabel_22").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("转让队长");
        transform.Find("teamList/UILabel_35").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("队伍列表");
        transform.Find("teamList/UILabel_40").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("队伍列表");
        transform.Find("teamList/flushBtn/UILabel_38").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("刷新");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        TeamManager.Instance.AddEventListener(TeamManager.UPDATE_MY_TEAM_INFO, RetUpdateMyTeamInfo);
        TeamManager.Instance.AddEventListener(TeamManager.QUIT_TEAM_SUC, RetQuitTeamSuc);
        TeamManager.Instance.AddEventListener(TeamManager.CREATE_TEAM_SUC, RetCreateTeamSuc);
        TeamManager.Instance.AddEventListener(TeamManager.UPDATE_ALL_TEAM_LIST, RetUpdateAllTeamList);
        if (TeamManager.Instance.IsHaveTeam)
        {
            // With a team, the own-team page is first filled from cached info and the full list is
            // then requested; its reply arrives as UPDATE_ALL_TEAM_LIST.
            RetUpdateMyTeamInfo(null);
            TeamManager.Instance.ReqAllTeamList();
        }
        else
        {
            ShowTeamListPage();
        }
        base.OnShow();
    }

    protected override void OnHide()
    {
        TeamManager.Instance.RemoveEventListener(TeamManager.UPDATE_MY_TEAM_INFO, RetUpdateMyTeamInfo);
        TeamManager.Instance.RemoveEventListener(TeamManager.QUIT_TEAM_SUC, RetQuitTeamSuc);
        TeamManager.Instance.RemoveEventListener(TeamManager.CREATE_TEAM_SUC, RetCreateTeamSuc);
        TeamManager.Instance.RemoveEventListener(TeamManager.UPDATE_ALL_TEAM_LIST, RetUpdateAllTeamList);

        createTeamPage.Hide();
        teamListPage.Hide();
        base.OnHide();
    }

    private void RetUpdateMyTeamInfo(BaseEvent be)
    {
        // The member count check keeps an empty team record from opening the own-team page; the
        // tip text is refreshed either way.
        if (TeamManager.Instance.IsHaveTeam && TeamManager.Instance.MyTeamInfo.member_list.Count > 0)
        {
            ShowCreateTeamPage();
            createTeamPage.UpdateMyTeamInfo();
        }
        RetUpdateAllTeamList(null);
    }

    private void RetQuitTeamSuc(BaseEvent be)
    {
        ShowTeamListPage();
    }

    private void RetCreateTeamSuc(BaseEvent be)
    {
        ShowCreateTeamPage();
    }

    private void RetUpdateAllTeamList(BaseEvent be)
    {
        uint emptyTeamNum = 0;
        foreach (TeamInfo teamInfo in TeamManager.Instance.AllTeamList)
        {
            // Teams with apply_flag 0 are counted separately and feed the member figure below.
            if (teamInfo.Team.apply_flag == 0)
            {
                emptyTeamNum++;
            }
        }
        // The leader count is the list size. The member figure is the apply_flag-0 count times a
        // value from RandomUtil.Random(2, 6), so it can change on every refresh even for the same
        // list. For example, 5 teams with 2 counted and a draw of 3 read as 5 leaders and 6
        // members.
        string teamStateTxt = LanguageXml.GetLanguage("当前排队信息：队长") + TeamManager.Instance.AllTeamList.Count + LanguageXml.GetLanguage("人，队员：") + emptyTeamNum * RandomUtil.Random(2, 6) + LanguageXml.GetLanguage("人");
        if (!TeamManager.Instance.IsHaveTeam)
        {
            // Without a team, the text is prefixed with a not-yet-created notice.
            teamStateTxt = LanguageXml.GetLanguage("你尚未创建队伍，") + teamStateTxt;
        }
        tipTxt.text = teamStateTxt;
    }

    /// <summary>
    /// 显示队伍列表面板
    /// </summary>
    private void ShowTeamListPage()
    {
        isTeamListPage = true;
        // On the list page, the button offers team creation.
        stateTxt.text = CREATE_TEAM;
        createTeamPage.Hide();
        teamListPage.Show();
    }

    /// <summary>
    /// 显示创建队伍面板
    /// </summary>
    private void ShowCreateTeamPage()
    {
        // The guard keeps repeated team updates from hiding and re-showing the same page.
        if (!createTeamPage.IsShow)
        {
            isTeamListPage = false;
            stateTxt.text = QUIT_TEAM;
            teamListPage.Hide();
            createTeamPage.Show();
        }
    }

    private void SelectTeamStateGrid(GameObject go)
    {
        // An active team search blocks every selection change.
        if (TeamManager.Instance.IsSearchTeam)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在搜索队伍中，请稍后！"), 1.5f);
        }
        else
        {
            TeamStateGrid grid = go.GetComponent<TeamStateGrid>();
            // On the list page, only players without a team may toggle a row; on the own-team
            // page, only the leader may.
            if (isTeamListPage)
            {
                if (TeamManager.Instance.IsHaveTeam)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已在队伍中，无法操作！"), 1.5f);
                }
                else
                {
                    grid.IsSelect = !grid.IsSelect;
                }
            }
            else
            {
                if (TeamManager.Instance.IsTeamLeader)
                {
                    grid.IsSelect = !grid.IsSelect;
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有队长才能操作！"), 1.5f);
                }
            }
        }
    }

    /// <summary>
    /// 切换面板
    /// </summary>
    /// <param name="go"></param>
    private void ChangePage(GameObject go)
    {
        // Flipping the flag reveals the current page: true means the own-team page was showing, so
        // the click quits.
        isTeamListPage = !isTeamListPage;
        if (isTeamListPage)
        {
            TeamManager.Instance.ReqQuitTeam();
        }
        else
        {
            // Creating does not switch pages here. The flag goes back to true so the list page
            // state holds until CREATE_TEAM_SUC calls ShowCreateTeamPage.
            isTeamListPage = true;
            if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动，不能组队！"), 1.5f);
            }
            else if (DrinkActivityManager.Instance.IsInDrinkArea)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加阵营聚义活动，不能组队！"), 1.5f);
            }
            else
            {
                // The selected list index becomes a bit mask. Index 1 sets one bit per entry of
                // teamActiveFunList, so three entries give 2^3 - 1 = 7.
                if (teamListPage.CurSelectIndex == 1)
                {
                    double maxClickValue = Math.Pow(2, SingletonInstance<ConfigManager>.Instance.teamActiveFunList.Count) - 1;
                    TeamManager.Instance.ReqCreateTeam((uint)maxClickValue, 0, 100);
                }
                else
                {
                    // Other indices select a single bit: index 2 gives 1, index 3 gives 2 and
                    // index 4 gives 4.
                    TeamManager.Instance.ReqCreateTeam((uint)Math.Pow(2, teamListPage.CurSelectIndex - 2), 0, 100);
                }
            }
        }
    }
}
