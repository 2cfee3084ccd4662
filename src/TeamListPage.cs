/*
 * Drives the team browser page on a given transform: a column of activity filter buttons, a pooled
 * list of team grids and a refresh button. Show resets the filter to all, subscribes to
 * TeamManager's list and apply events, and polls the full team list every five seconds. Each list
 * update re-runs the current filter, which resizes the grid pool and fills it. Hide stops polling,
 * unsubscribes, destroys the grids and deactivates the page.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamListPage
{
    private Transform transform;

    private Transform listPanelTf;
    private UIScrollView teamScrollView;
    private ButtonGroup buttonGroup;
    private List<TeamInfoGrid> teamList;

    private int curSelectIndex;

    public TeamListPage(Transform transform)
    {
        this.transform = transform;

        Transform btnPanelTf = transform.Find("btnSprite/btnPanel");
        listPanelTf = transform.Find("listSprite/listPanel");
        teamScrollView = listPanelTf.gameObject.GetComponent<UIScrollView>();

        //按钮初始化
        int num = ConfigManager.Instance.teamActiveFunList.Count + 1;
        for (int i = 0; i < num; ++i)
        {
            GameObject go = Main.Instance.StartLoadGrid("TeamActiveGrid");
            go.transform.parent = btnPanelTf;
            go.transform.localPosition = new Vector3(-17, -110 * i + 278, 0);
            UILabel nameTxt = go.transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
            go.name = "btn" + i;
            if (i == 0)
            {
                nameTxt.text = LanguageXml.GetLanguage("全部活动");
            }
            else
            {
                nameTxt.text = ConfigManager.Instance.teamActiveFunList[i - 1].name;
            }
        }

        teamList = new List<TeamInfoGrid>();
        buttonGroup = new ButtonGroup();
        buttonGroup.OnSelect = OnSelect;
        buttonGroup.AddBtnByGroup(btnPanelTf.gameObject, num);
        // ButtonGroup indexes are 1-based: index 1 is the all button, and index n maps to
        // teamActiveFunList[n - 2].
        buttonGroup.SelectButton(1, false);


        //刷新按钮
        UIEventListener.Get(transform.Find("flushBtn").gameObject).onClick = OnFlushTeamList;
    }

    public int CurSelectIndex
    {
        get { return curSelectIndex; }
        set { curSelectIndex = value; }
    }

    public void Show()
    {
        // Hide runs first to remove any earlier listeners, interval and grids, so calling Show
        // twice does not register them twice.
        Hide();
        curSelectIndex = 1;

        TeamManager.Instance.AddEventListener("UPDATE_ALL_TEAM_LIST", RetUpdateAllTeamList);
        TeamManager.Instance.AddEventListener("APPLY_ENTER_TEAM_SUC", RetApplyEnterTeamSuc);
        TeamManager.Instance.ReqAllTeamList();
        SetInterval.Start(TeamManager.Instance.ReqAllTeamList, 5f);

        transform.gameObject.SetActive(true);
    }

    public void Hide()
    {
        RemoveTeamList();
        SetInterval.Clear(TeamManager.Instance.ReqAllTeamList);
        TeamManager.Instance.RemoveEventListener("UPDATE_ALL_TEAM_LIST", RetUpdateAllTeamList);
        TeamManager.Instance.RemoveEventListener("APPLY_ENTER_TEAM_SUC", RetApplyEnterTeamSuc);

        transform.gameObject.SetActive(false);
    }

    private void RemoveTeamList()
    {
        foreach (TeamInfoGrid grid in teamList)
        {
            GameObject.Destroy(grid.gameObject);
        }
        teamList.Clear();
    }

    private void RetUpdateAllTeamList(BaseEvent be)
    {
        OnSelect(curSelectIndex);
    }

    private void RetApplyEnterTeamSuc(BaseEvent be)
    {
        foreach (TeamInfoGrid grid in teamList)
        {
            // Marks the grid of the team just applied to, then sets apply_flag to 1 on the
            // matching entry of the cached full list so that the cached data agrees with the grid.
            if (TeamManager.Instance.ApplyTeamId == grid.TeamInfo.Team.teamid)
            {
                grid.SetApplyState();

                foreach (TeamInfo info in TeamManager.Instance.AllTeamList)
                {
                    if (info.Team.teamid == TeamManager.Instance.ApplyTeamId)
                    {
                        info.Team.apply_flag = 1;
                        break;
                    }
                }
                return;
            }
        }
    }

    private void OnSelect(int index)
    {
        curSelectIndex = index;
        List<TeamInfo> list = new List<TeamInfo>();
        //全部
        if (curSelectIndex == 1)
        {
            list = TeamManager.Instance.AllTeamList;
        }
        //其他
        else
        {
            foreach (TeamInfo info in TeamManager.Instance.AllTeamList)
            {
                foreach (int teamType in info.TeamTypeList)
                {
                    // A team listed under several activity types yields one new TeamInfo that
                    // carries only the matched type.
                    if(teamType == ConfigManager.Instance.teamActiveFunList[curSelectIndex-2].teamType)
                    {
                        list.Add(new TeamInfo(info.Team, new List<int>() { teamType }));
                        break;
                    }
                }
            }
        }

        int count = list.Count;
        CheckListNum(count);
        // After CheckListNum the pool holds exactly list.Count grids, so each grid receives the
        // entry at its own index.
        count = teamList.Count;
        for (int i = 0; i < count; ++i)
        {
            teamList[i].TeamInfo = list[i];
        }
    }

    /// <summary>
    /// Grows the pool with new draggable grids, or shrinks it by destroying grids from the front,
    /// until it holds count entries. It then lays them out 180 units apart starting at y 110: for
    /// three grids, y is 110, -70 and -250.
    /// </summary>
    private void CheckListNum(int count)
    {
        int addNum = count - teamList.Count;

        while (addNum > 0)
        {
            TeamInfoGrid grid = TeamInfoGrid.GetTeamInfoGrid();
            grid.transform.parent = listPanelTf;
            UIDragScrollView drag = grid.gameObject.AddComponent<UIDragScrollView>();
            drag.scrollView = teamScrollView;
            teamList.Add(grid);
            --addNum;
        }

        while (addNum < 0)
        {
            GameObject.Destroy(teamList[0].gameObject);
            teamList.RemoveAt(0);
            ++addNum;
        }

        count = teamList.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; ++i)
            {
                teamList[i].transform.localPosition = new Vector3(-70, -180 * i + 110, 0);
            }
        }
    }

    private void OnFlushTeamList(GameObject go)
    {
        TeamManager.Instance.ReqAllTeamList();
    }
}
