/*
 * Runs the monthly sign-in tab of the welfare panel. Awake finds the widgets and draws whatever
 * sign-in reply WelfareProxy already holds. While the tab is shown, four proxy events either
 * redraw the list or only refresh the month and total labels. Redraws go through UpdateSignInfo,
 * which walks AddGrids one cell per short timer, reusing pooled WelfareQiandaoGrid cells and
 * hiding any surplus. Cell taps become sign or re-sign requests, and the scroll bar is moved
 * according to how many signs there are.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoMsg;

// 签到
public partial class WelfareQiandaoPage : WelfareBasePage
{
    // 最大的显示数量
    private const int MAX_SHOW_NUM = 18;
    // 每日群组
    private UIGrid dailyGrid;

    private UILabel monthLabel;
    private UILabel totalLabel;
    // 滚动条
    private UIScrollBar scrollBar;

    private Transform itemPanelTf;

    // 滚动视图
    private UIScrollView uiScrollView;

    // 签到列表
    private List<stDailySignData> dailySignList;
    // 格子视图列表
    private List<WelfareQiandaoGrid> welfareQiandaoGridList;

    // 当前页
    private int curPage;
    // 最大页
    private int maxPage;

    public WelfareQiandaoPage(Transform parent, WelfarePanelPage type)
        : base(parent, type)
    {
    }

	public override void Show()
	{
        // Each listener added here is removed in Hide with the same handler.
        WelfareProxy.Instance.AddEventListener("DAIFY_SIGN_INFO", RespDailySignInfo);
        WelfareProxy.Instance.AddEventListener("RESP_DAIFY_SIGN_INFO", OnRespSign);
        WelfareProxy.Instance.AddEventListener("REP_TOTAL_SIGN_REW", OnRepTotalSignRew);
        WelfareProxy.Instance.AddEventListener("RESP_UNSIGN_VIP_REW", OnRespUnsignVipRew);

		base.Show();
	}

	public override void Hide()
	{
        Main.Instance.StopCoroutine("AddWelfareQiandaoGrid");

        WelfareProxy.Instance.RemoveEventListener("DAIFY_SIGN_INFO", RespDailySignInfo);
        WelfareProxy.Instance.RemoveEventListener("RESP_DAIFY_SIGN_INFO", OnRespSign);
        WelfareProxy.Instance.RemoveEventListener("REP_TOTAL_SIGN_REW", OnRepTotalSignRew);
        WelfareProxy.Instance.RemoveEventListener("RESP_UNSIGN_VIP_REW", OnRespUnsignVipRew);

		base.Hide();
	}

    protected override void Awake()
    {
        transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("月");
        transform.Find("introSprite/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励说明");

        // 设置面板
        UIPanel itemPanel = transform.Find("itemPanel").gameObject.GetComponent<UIPanel>();
        itemPanel.depth = ModuleManager.TopDepth;

        // 获取列表
        dailyGrid = transform.Find("itemPanel/itemGrid").GetComponent<UIGrid>();

        itemPanelTf = transform.Find("itemPanel");

        // 获取滚动框
        uiScrollView = itemPanelTf.gameObject.GetComponent<UIScrollView>();

        // 滚动条
        scrollBar = transform.Find("scrollBar").gameObject.GetComponent<UIScrollBar>();

        monthLabel = transform.Find("monthLabel").gameObject.GetComponent<UILabel>();
        totalLabel = transform.Find("totalLabel").gameObject.GetComponent<UILabel>();

        // 格子
        dailySignList = new List<stDailySignData>();
        welfareQiandaoGridList = new List<WelfareQiandaoGrid>();

        UIEventListener.Get(transform.Find("introSprite").gameObject).onClick = OnIntroClick;

        // Called with null to draw any reply the proxy already holds. It returns at once when
        // there is none yet.
        RespDailySignInfo(null);
    }

    // 添加格子
    private void AddGrids(int addCount, int index)
    {
        // Final step, reached once addCount cells have been filled.
        if (index == addCount)
        {
            // Closes the alarm that UpdateSignInfo opened.
            LoadingAlert.HideAlarm();
            int signCount = dailySignList.Count;
            int max = welfareQiandaoGridList.Count;
            for (int i = 0; i < max; i++)
            {
                // Pooled cells past the new list length are hidden and set to Index -1, which
                // skips drawing and makes taps on them do nothing. Example: with 31 pooled cells
                // and a 30-day list, cell 30 is hidden.
                if (i >= signCount)
                {
                    WelfareQiandaoGrid grid = welfareQiandaoGridList[i];
                    grid.gameObject.SetActive(false);
                    grid.Index = -1;
                }
            }

            // With 18 or fewer days the view cannot be dragged.
            uiScrollView.disableDragIfFits = signCount <= MAX_SHOW_NUM;

            
            return;
        }

        // 开始添加
        WelfareQiandaoGrid gridItem;
        // A pooled cell at this index is reused. Otherwise a new cell is created, parented to the
        // grid, given its tap handler and added to the pool.
        if (index < welfareQiandaoGridList.Count)
        {
            // 获取格子
            gridItem = welfareQiandaoGridList[index];
            gridItem.gameObject.SetActive(true);
        }
        else
        {
            gridItem = WelfareQiandaoGrid.GetGrid();
            gridItem.Data = null;
            gridItem.transform.localScale = Vector3.one;
            dailyGrid.AddChild(gridItem.transform);
            UIEventListener.Get(gridItem.gameObject).onClick = OnDailyGridClick;

            // 置顶
			NguiUtil.BringToTop(dailyGrid.gameObject, gridItem.gameObject);
            welfareQiandaoGridList.Add(gridItem);
        }

        // Data is set before Index because the Index setter reads daily_sign from the data.
        gridItem.Data = WelfareProxy.Instance.dailySignInfo;
        gridItem.Index = index;

        uiScrollView.ResetPosition();

        index++;

        // The next cell is filled after a 0.005 s timer rather than in this call, so a long list
        // is built over several steps. Index was incremented above, so the closure carries the
        // next position.
        SetTimeout.Start(() =>
        {
            AddGrids(addCount, index);
        }, 0.005f);
    }

    // 更新签到信息
    private void UpdateSignInfo()
    {
        // The alarm stays up until AddGrids reaches its final step.
        LoadingAlert.ShowAlarm();

        int index = 0;
        AddGrids(dailySignList.Count, index);
        dailyGrid.Reposition();

        // Queued for the next frame as well; RespDailySignInfo also sets the value right away.
        Main.RunInNextFrame(UpdateScrollBarValue);
    }

    // 返回签到信息
    private void RespDailySignInfo(BaseEvent be)
    {
        if (WelfareProxy.Instance.dailySignInfo == null)
        {
            return;
        }

        UpdateCheckCount();
        dailySignList = WelfareProxy.Instance.dailySignInfo.daily_sign;
        // Pages of MAX_SHOW_NUM cells, rounded up: 30 days gives ceil(30 / 18) = 2.
        maxPage = (int)Math.Ceiling(WelfareProxy.Instance.dailySignInfo.daily_sign.Count / (float)MAX_SHOW_NUM);

        UpdateSignInfo();

        UpdateScrollBarValue();
    }

    // 返回签到结果
    private void OnRespSign(BaseEvent be)
    {
        stRespSign_SC scData = (be as WelfareEvent).Data as stRespSign_SC;
        // 更新签到信息
        dailySignList = WelfareProxy.Instance.dailySignInfo.daily_sign;
        UpdateSignInfo();

        UpdateCheckCount();
    }

    // 请求领取累积签到返回
    private void OnRepTotalSignRew(BaseEvent be)
    {
        stRepTotalSignRew_SC scData = (be as WelfareEvent).Data as stRepTotalSignRew_SC;

        // 更新签到总数
        UpdateCheckCount();
    }

    // 补签和领取VIP返回
    private void OnRespUnsignVipRew(BaseEvent be)
    {
        stRespUnsignVipRew_SC scData = (be as WelfareEvent).Data as stRespUnsignVipRew_SC;

        // 更新签到信息
        dailySignList = WelfareProxy.Instance.dailySignInfo.daily_sign;
        UpdateSignInfo();

        UpdateCheckCount();
    }

    // 物品格子点击
    void OnTotalGridClick(GameObject obj)
	{
		ItemGrid item = CommonUtil.GetComponent<ItemGrid>(obj.transform, string.Empty);
		
		// Tips open only for a cell that holds an item.
		if (item.Info != null)
			ItemTips.Show(item.Info.ID);
	}

    // 签到格子点击: the next unsigned day signs (or, once today is signed, re-signs with a VIP
    // count); a day owing its VIP double (state 2) claims it once the VIP level is reached. The
    // replies come back through OnRespSign and OnRespUnsignVipRew.
    void OnDailyGridClick(GameObject obj)
    {
        stRespDailySignInfo_SC info = WelfareProxy.Instance.dailySignInfo;
        int i = obj.GetComponent<WelfareQiandaoGrid>().Index;
        // Hidden pooled cells carry Index -1 and are ignored, as is any index outside the current
        // list.
        if (info == null || i < 0 || i >= info.daily_sign.Count)
            return;
        stDailySignData dsData = info.daily_sign[i];
        if (dsData.state == 0 && dsData.day == info.total_signs + 1 && info.is_signed == 0)
        {
            ProtoManager.Send(new stReqSign_CS());
        }
        else if ((dsData.state == 0 && dsData.day == info.total_signs + 1) || (dsData.state == 2 && Global.ActorInfo.VipLevel >= dsData.viplev))
        {
            stReqUnsignVipRew_CS msg = new stReqUnsignVipRew_CS();
            msg.day = dsData.day;
            ProtoManager.Send(msg);
        }
    }

    // 说明点击
    private void OnIntroClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_WELFARE_QIAN_DAO_INTRO, null);
    }

    // 更新签到次数
    private void UpdateCheckCount()
    {
        monthLabel.text = WelfareProxy.Instance.dailySignInfo.cur_month.ToString();
        totalLabel.text = LanguageXml.GetLanguage("本月已累计签到") + WelfareProxy.Instance.dailySignInfo.total_signs + LanguageXml.GetLanguage("次");
    }

    // 更新滚动条值
    private void UpdateScrollBarValue()
    {
        // 更新滚动条
        if (WelfareProxy.Instance.dailySignInfo.total_signs >= 6)
        {
            // Compares groups of six signs with groups of six days in the month. Example:
            // total_signs 12 and cur_mon_day 30 give floor(2) / ceil(5) = 0.4. Below six signs the
            // bar is left untouched.
            float sliderValue = (float)((Math.Floor((float)WelfareProxy.Instance.dailySignInfo.total_signs / 6.0f)) / Math.Ceiling(((float)WelfareProxy.Instance.dailySignInfo.cur_mon_day / 6.0f)));
            // Scaled by the free track length: with barSize 0.2, the value becomes 0.4 / 0.8 =
            // 0.5.
            scrollBar.value = sliderValue / (1 - scrollBar.barSize);
        }
    }
}
