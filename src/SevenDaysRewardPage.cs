/*
 * Lists one day's reward tasks using pooled SevenDaysRewardGrid rows. Show filters
 * SevenDaysInfo.st by day, sorts the tasks with claimable ones first, and fills rows starting at
 * gridIndex. The first four rows are filled within the same call and later rows are scheduled
 * through SetTimeout. Rows stay in gridList and are reused for other days, and surplus rows are
 * hidden once the list ends. Show and Hide both clear any pending SetTimeout so only one fill
 * chain runs. UpdateRewardState re-sorts the tasks and rebinds the existing rows in place.
 */
using ProtoMsg;
using System.Collections.Generic;
using UnityEngine;

public class SevenDaysRewardPage
{
    /// <summary>
    /// Rows filled synchronously before deferring. With 6 tasks, rows 0 to 3 are filled inside
    /// Show, and rows 4 and 5 follow through SetTimeout.
    /// </summary>
    private const int ONE_PAGE_COUNT = 4;

    private GameObject gameObject;

    private UIGrid listGrid;

    private UIScrollView scrolView;

    private List<stSevenContent> infoList;

    private List<SevenDaysRewardGrid> gridList;

    /// <summary>
    /// Position of the next row to fill in both infoList and gridList.
    /// </summary>
    private int gridIndex;

    private int day;

    public SevenDaysRewardPage(Transform transform)
    {
        this.gameObject = transform.gameObject;
        this.listGrid = transform.Find("listPanel/listGrid").gameObject.GetComponent<UIGrid>();
        this.scrolView = transform.Find("listPanel").gameObject.GetComponent<UIScrollView>();
        this.gridList = new List<SevenDaysRewardGrid>();
        this.Hide();
    }

    public void Show(int day)
    {
        this.day = day;
        // Cancels a fill still pending from the previous day before infoList is replaced.
        SetTimeout.Clear(AddSevenDaysRewardGrid);
        this.listGrid.Reposition();
        this.scrolView.ResetPosition();
        this.infoList = GetDayInfoList();
        this.gridIndex = 0;
        this.AddSevenDaysRewardGrid();
    }

    public void Hide()
    {
        SetTimeout.Clear(AddSevenDaysRewardGrid);
    }

    /// <summary>
    /// Rebinds the rows in the UIGrid's child order to a freshly sorted list, so rows can move
    /// after a claim. It creates no rows.
    /// </summary>
    public void UpdateRewardState()
    {
        List<Transform> list = this.listGrid.GetChildList();
        List<stSevenContent> gridInfoList = GetDayInfoList();        
        SevenDaysRewardGrid grid;
        int count = list.Count;
        int gridCount = gridInfoList.Count;
        for (int i = 0; i < count; i++)
        {
            grid = list[i].gameObject.GetComponent<SevenDaysRewardGrid>();
            if (i<gridCount)
            {
                grid.gameObject.SetActive(true);
                grid.SevenActiveModel = gridInfoList[i];
            }
            else
            {
                grid.gameObject.SetActive(false);
            }
        }
    }

    private void AddSevenDaysRewardGrid()
    {
        // Reached when the day has no tasks, or when a deferred call finds the list already
        // exhausted. It hides the pooled rows left over from earlier, longer days.
        if (this.gridIndex >= this.infoList.Count)
        {
            for (int i = this.gridIndex; i < this.gridList.Count; i++)
            {
                this.gridList[i].gameObject.SetActive(false);
            }
            return;
        }
        SevenDaysRewardGrid grid;
        if (this.gridIndex < this.gridList.Count)
        {
            grid = this.gridList[this.gridIndex];
            grid.gameObject.SetActive(true);
        }
        else
        {
            GameObject go = Main.Instance.StartLoadGrid("SevenDaysRewardGrid");
            go.AddComponent<UIDragScrollView>().scrollView = this.scrolView;
            grid = go.AddComponent<SevenDaysRewardGrid>();
            this.listGrid.AddChild(grid.transform);
            this.gridList.Add(grid);
        }
        grid.SevenActiveModel = this.infoList[this.gridIndex];
        int infoCount = this.infoList.Count;
        this.gridIndex++;
        // Before row 4 the method recurses directly. After that each further row waits for a
        // SetTimeout with a 0.01 delay, and the last row hides the unused rows.
        if (this.gridIndex< ONE_PAGE_COUNT)
        {
            this.AddSevenDaysRewardGrid();
        }
        else if (this.gridIndex<infoCount)
        {
            SetTimeout.Start(AddSevenDaysRewardGrid, 0.01f, true);
        }
        else
        {
            for (int i = this.gridIndex; i < this.gridList.Count; i++)
            {
                this.gridList[i].gameObject.SetActive(false);
            }
        }
    }

    private List<stSevenContent> GetDayInfoList()
    {
        List<stSevenContent> list=new List<stSevenContent>();
        foreach (var info in SevenDaysActiveProxy.Instance.SevenDaysInfo.st)
        {
            if (info.day==this.day)
            {
                list.Add(info);
            }
        }
        list.Sort(SortList);
        return list;
    }

    /// <summary>
    /// Orders by CheckState first, so claimable (-1) comes before not done (0) and claimed (2),
    /// then by ascending act_index. Equal pairs return 1.
    /// </summary>
    private int SortList(stSevenContent info1, stSevenContent info2)
    {
        if (this.CheckState(info1.status)>this.CheckState(info2.status))
        {
            return 1;
        }
        else if (this.CheckState(info1.status) < this.CheckState(info2.status))
        {
            return -1;
        }
        else if (info1.act_index>info2.act_index)
        {
            return 1;
        }
        else if (info1.act_index<info2.act_index)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Mapping GET to -1 places claimable tasks ahead of NO (0).
    /// </summary>
    private int CheckState(uint state)
    {
        if (state==SevenDaysRewardState.GET)
        {
            return -1;
        }
        return (int)state;
    }
}
