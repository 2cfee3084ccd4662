/*
 * Shows the thanksgiving activity inside the activity hall. Show registers proxy listeners, then
 * requests activity info. The info event turns on one of three type headers and shows the end
 * date. It labels up to six tabs by distinct sub_type, selects the first tab and badges tabs with
 * claimable entries. Selecting a tab filters entries by sub_type == index-1, sorts them and fills
 * reused rows; missing rows are created four at once, then one per timer tick. The reward event
 * marks the claimed entry and re-sorts the visible rows. Hide cancels pending row creation and
 * disposes the proxy.
 */
using UnityEngine;
using System;
using ProtoMsg;
using System.Collections.Generic;
using Debug = GSDebug.Debug;

public class ThanksgivingActivityPage : BasePage
{
    /// <summary>
    /// ONE_PAGE_COUNT is both the number of rows created synchronously and the entry count at or
    /// below which scrolling is locked. MAX_TOP_COUNT is the number of tab buttons.
    /// </summary>
    private const int ONE_PAGE_COUNT = 4;
    private const int MAX_TOP_COUNT = 6;

    private UIGrid listGrid;
    private UIScrollView scrollView;
    private UILabel timeTxt;

    private Dictionary<uint, GameObject> activityDic;
    private List<stHkContent> infoList;
    private List<ThanksgivingActivityGrid> gridList;
    private ButtonGroup buttonGroup;

    /// <summary>
    /// gridIndex is the infoList position used for the next created row. btnIndex is the selected
    /// tab, starting at 1.
    /// </summary>
    private int gridIndex = 0;
    private int btnIndex = 0;

    public ThanksgivingActivityPage(Transform parent, string type) :base(parent, type, null)
    {
       
    }
	protected override void Init()
    {
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动截止日期：");

        // The list panel sits two depth steps above the parent panel and the tab panel three, so
        // the tabs draw over the list.
        int depth = parent.gameObject.GetComponent<UIPanel>().depth + 2;
        UIPanel panel = transform.Find("list/listPanel").gameObject.GetComponent<UIPanel>();
        panel.depth = depth;

        listGrid = transform.Find("list/listPanel/listGrid").gameObject.GetComponent<UIGrid>();
        scrollView = transform.Find("list/listPanel").gameObject.GetComponent<UIScrollView>();
        timeTxt = transform.Find("timeTxt").gameObject.GetComponent<UILabel>();

        gridList = new List<ThanksgivingActivityGrid>();
        infoList = new List<stHkContent>();

        activityDic = new Dictionary<uint, GameObject>();
        // Headers activityType0 to 2 start hidden and are keyed by type_class; UpdateActivityInfo
        // needs type_class to be 0, 1 or 2 to find one.
        for (uint i = 0; i < 3; i++)
        {
            GameObject go = transform.Find("activityType" + i).gameObject;
            go.SetActive(false);
            activityDic.Add(i, go);
        }

        panel = transform.Find("btnPanel").gameObject.GetComponent<UIPanel>();
        panel.depth = depth + 1;

        buttonGroup = new ButtonGroup();
        buttonGroup.AddBtnByGroup(transform.Find("btnPanel/btns").gameObject, MAX_TOP_COUNT);
        buttonGroup.OnSelect = this.OnSelect;
        buttonGroup.IsRepeatSelect = false;
    }

    public override void Show()
    {
        // Listeners are attached before the request is sent, so the info event from the reply is
        // caught.
        ThanksgivingActivityProxy.Instance.Setup();
        ThanksgivingActivityProxy.Instance.AddEventListener(ThanksgivingActivityEvent.UPDATE_ACTIVITY_INFO, UpdateActivityInfo);
        ThanksgivingActivityProxy.Instance.AddEventListener(ThanksgivingActivityEvent.UPDATAE_REWARD, UpdateReward);

        ThanksgivingActivityProxy.Instance.ReqActivityInfo();

        base.Show();
    }
    public override void Hide()
    {
        // Stops any timed row creation before the proxy is disposed.
        SetTimeout.Clear(AddGridAndSetData);

        ThanksgivingActivityProxy.Instance.Dispose();
        ThanksgivingActivityProxy.Instance.RemoveEventListener(ThanksgivingActivityEvent.UPDATE_ACTIVITY_INFO, UpdateActivityInfo);
        ThanksgivingActivityProxy.Instance.RemoveEventListener(ThanksgivingActivityEvent.UPDATAE_REWARD, UpdateReward);
        base.Hide();
    }

    void UpdateActivityInfo(BaseEvent be)
    {
        activityDic[ThanksgivingActivityProxy.Instance.ActivityInfo.type_class].SetActive(true);
        timeTxt.text = TimeUtil.ParseToDateString(ThanksgivingActivityProxy.Instance.ActivityInfo.time_end);

        OnSelect(1);
        buttonGroup.SelectButton(1, false);

        // Collects distinct sub types in ascending order to label the tabs. Tab i+1 is labelled
        // from teamId[i] but filters by sub_type i, so labels and contents agree when the sub
        // types run 0, 1, 2… without gaps.
        List<uint> teamId = new List<uint>();
        foreach (stHkContent content in ThanksgivingActivityProxy.Instance.ActivityInfo.st)
        {
            if (!teamId.Contains(content.sub_type))
            {
                teamId.Add(content.sub_type);
            }
        }

        teamId.Sort(SortBtnList);

        int count = teamId.Count;
        string name = string.Empty;

        for (int i = 0; i < MAX_TOP_COUNT; i++)
        {
            Transform selectTransform = buttonGroup.SelectList[i].transform;
            Transform normalTransform = buttonGroup.NormalList[i].transform;
            if (i < count)
            {
                name = SingletonInstance<ThanksgivingActivityXml>.Instance.GetActivityName(ThanksgivingActivityProxy.Instance.ActivityInfo.type_class, teamId[i]);
                selectTransform.Find("Label").gameObject.GetComponent<UILabel>().text = name;
                normalTransform.Find("Label").gameObject.GetComponent<UILabel>().text = name;
            }
            else
            {
                // Tabs beyond the sub type count lose their collider and both state images, so
                // they cannot be clicked or seen.
                buttonGroup.GroupList[i].gameObject.GetComponent<BoxCollider>().enabled = false;
                selectTransform.gameObject.SetActive(false);
                normalTransform.gameObject.SetActive(false);
            }
        }

        CheckAddRedPoint();
    }

    /// <summary>
    /// CheckRemoveRedPoint first changes the claimed entry's status, then the re-sort moves it. The
    /// existing rows are then refilled in the new order, and rows beyond the entry count are
    /// hidden.
    /// </summary>
    void UpdateReward(BaseEvent be)
    {
        CheckRemoveRedPoint();
        infoList.Sort(SortList);

        List<Transform> list = listGrid.GetChildList();

        ThanksgivingActivityGrid grid;
        int gridCount = list.Count;
        int infoCount = infoList.Count;
        for (int i = 0; i < gridCount; i++)
        {
            grid = list[i].gameObject.GetComponent<ThanksgivingActivityGrid>();
            if (i < infoCount)
            {
                grid.gameObject.SetActive(true);
                grid.Data = infoList[i];
            }
            else
            {
                grid.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds infoList for the tab: tab 1 holds sub_type 0, tab 2 holds sub_type 1, and so on.
    /// </summary>
    void OnSelect(int index)
    {
        btnIndex = index;
        infoList.Clear();
        foreach (stHkContent content in ThanksgivingActivityProxy.Instance.ActivityInfo.st)
        {
            if (content.sub_type == btnIndex - 1)
            {
                infoList.Add(content);
            }
        }
        infoList.Sort(SortList);

        // Cancels row creation left over from the previous tab and restarts from the first entry.
        SetTimeout.Clear(AddGridAndSetData);
        listGrid.Reposition();
        scrollView.ResetPosition();
        gridIndex = 0;
        CheckAddGrid();

        if (infoList.Count <= ONE_PAGE_COUNT)
        {
            scrollView.movement = UIScrollView.Movement.Custom;
            scrollView.customMovement = new Vector2(0, 0);
        }
        else
        {
            scrollView.movement = UIScrollView.Movement.Vertical;
            scrollView.customMovement = new Vector2(1, 0);
        }
    }

    /// <summary>
    /// If there are fewer rows than entries, one row is added. It is added at once while gridIndex
    /// &lt; 4, otherwise after a 0.01 s timeout. For example, 6 entries and no rows create rows 0–3
    /// in the same call chain and rows 4 and 5 on later ticks. After that, UpdateGridInfo assigns
    /// every row.
    /// </summary>
    void CheckAddGrid()
    {
        int gridCount = gridList.Count;
        int infoCount = infoList.Count;
        if (gridCount < infoCount)
        {
            if (gridIndex < ONE_PAGE_COUNT)
            {
                AddGridAndSetData();
            }
            else
            {
                SetTimeout.Start(AddGridAndSetData, 0.01f, true);
            }
        }
        else
        {
            UpdateGridInfo(gridCount, infoCount);
        }
    }

    /// <summary>
    /// Rows past the entry count get null, which hides them through the Data setter.
    /// </summary>
    void UpdateGridInfo(int gridCount, int infoCount)
    {
        for (int i = 0; i < gridCount; i++)
        {
            gridList[i].Data = i >= infoCount ? null : infoList[i];
        }
    }

    /// <summary>
    /// AddGridAndSetData and CheckAddGrid call each other until the row count reaches the entry
    /// count.
    /// </summary>
    void AddGridAndSetData()
    {
        GameObject go = Main.Instance.StartLoadGrid("ThanksgivingActivityGrid");
        go.AddComponent<UIDragScrollView>().scrollView = scrollView;
        ThanksgivingActivityGrid grid = go.AddComponent<ThanksgivingActivityGrid>();
        grid.Data = infoList[gridIndex];
        listGrid.AddChild(grid.transform);
        gridList.Add(grid);
        gridIndex++;
        scrollView.ResetPosition();

        int gridCount = gridList.Count;
        int infoCount = infoList.Count;
        if (gridCount < infoCount)
        {
            CheckAddGrid();
        }
        else
        {
            UpdateGridInfo(gridCount, infoCount);
        }
    }

    /// <summary>
    /// Ascending order; equal values return 1.
    /// </summary>
    int SortBtnList(uint type1, uint type2)
    {
        if (type1 > type2)
        {
            return 1;
        }
        else if (type1 < type2)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Orders rows by mapped status, then by ascending act_index. Because CheckState maps status 1
    /// to -1, claimable entries come first; for example, status 1 against status 0 compares -1 with
    /// 0 and returns -1.
    /// </summary>
    int SortList(stHkContent info1, stHkContent info2)
    {
        if (CheckState(info1.status) > CheckState(info2.status))
        {
            return 1;
        }
        else if (CheckState(info1.status) < CheckState(info2.status))
        {
            return -1;
        }
        else
        {
            if (info1.act_index > info2.act_index)
            {
                return 1;
            }
            else if (info1.act_index < info2.act_index)
            {
                return -1;
            }
        }
        return 1;
    }

    int CheckState(uint state)
    {
        if (state == 1)
        {
            return -1;
        }
        return (int)state;
    }

    /// <summary>
    /// For each claimable entry with sub_type below 6, badges the tab at position sub_type, which
    /// is tab sub_type+1. The badge is added once, scaled to 0.7 and shifted 20 units left.
    /// </summary>
    void CheckAddRedPoint()
    {
        foreach (stHkContent content in ThanksgivingActivityProxy.Instance.ActivityInfo.st)
        {
            if (content.status == 1 && content.sub_type < MAX_TOP_COUNT)
            {
                GameObject btnGo = buttonGroup.GroupList[(int)content.sub_type].gameObject;
                RedPoint redPoint = btnGo.GetComponent<RedPoint>();
                if (redPoint == null)
                {
                    redPoint = btnGo.AddComponent<RedPoint>();
                    redPoint.LocalScale = new Vector3(0.7f, 0.7f, 0.7f);
                    redPoint.LocalPosition -= new Vector3(20, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// The entry whose act_index matches the proxy's ActivityIndex is set to status 2 and a sound
    /// plays. If no entry in the current tab is still at status 1, the current tab's badge is
    /// destroyed.
    /// </summary>
    void CheckRemoveRedPoint()
    {
        bool hasReward = false;
        foreach (stHkContent content in infoList)
        {
            if (content.act_index == ThanksgivingActivityProxy.Instance.ActivityIndex)
            {
                content.status = 2;
				SingletonInstance<SoundManager>.Instance.Play(307002, false);
            }
            if (!hasReward)
            {
                hasReward = (content.status == 1);
            }
        }

        if (!hasReward)
        {
            RedPoint redPoint = buttonGroup.GroupList[btnIndex - 1].gameObject.GetComponent<RedPoint>();
            if (redPoint != null)
            {
                GameObject.Destroy(redPoint);
            }
        }
    }
}
