/*
 * Drives the daily activity panel. On show it asks the server for all activity info. The reply is
 * sorted, split into two tab lists by config act_type (1 and 2), and fills an activeness progress
 * bar with four reward tiers. Setting CurrentPage rebuilds the item grid from the chosen list,
 * reusing ActiveItem instances. Guide scrolling waits until item creation, which may be
 * asynchronous, has finished; isAddOrUpdateGrid and a 0.3s poll coordinate this. Reward claims
 * send phase 0 (claim all) or a 1-based tier. The reply updates liveness_state locally and redraws
 * the bar, and OnHide clears the lists and listeners.
 */
using ProtoMsg;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivePanel : AppModule
{
    /// <summary>
    /// Horizontal step per grid item, used by autoMoveGuildPos to turn a list index into a scroll
    /// offset, e.g. index 3 gives 3 * 426 = 1278.
    /// </summary>
    private const int gridWidth = 426;

    /// <summary>
    /// The two tabs. The int passed as module data is cast to this enum in onGetActivityInfos, so 1
    /// selects JingJi and anything else JiangHu.
    /// </summary>
    public enum ActiveType
    {
        JiangHu = 0,
        JingJi,
    }

    /// <summary>
    /// Matches the integers the server puts in liveness_state: 0 not reached, 1 claimable, 2
    /// claimed.
    /// </summary>
    private enum rewardState
    { 
        canNotGet = 0,
        canGet,
        alreadyGet,
    }

    private string selectSprite = "anniu";//按下状态
    private string notSelectSprite = "anniu_r";//弹起状态

    private Transform top;
    private Transform bottom;
    private Transform jiangHuRedPoint;
    private Transform jingJiRedPoint;

    private UIScrollView scrollView;

    private Vector3 scrollViewPos;

    private UIPanel scrollPanel;

    private UIScrollBar scrollBar;

    private UIGrid itemGrid;

    private UISprite jianghuBtn;
    private UISprite jingjiBtn;

    private UIButton calendarBtn;

    private Transform activeBtn;

    private UISlider activeSlider;
    private UILabel currentActiveNum;
    /// <summary>
    /// Parent sprites of the four reward slots active_1..active_4, indexed the same way as
    /// liveness_state and activenessList.
    /// </summary>
    private List<Transform> activenessRewardList = new List<Transform>();

    private Transform leftBtn;

    private Transform rightBtn;

    /// <summary>
    /// Looked up by the server's liveness_index in updateActiveness; entry 3 of its activenessList
    /// is treated as the top tier and the bar's maximum.
    /// </summary>
    private ActivenessConf activenessConf;

    /// <summary>
    /// Every activity from the last reply, while the two lists below hold only type 1 and type 2
    /// entries; all three are cleared in OnHide.
    /// </summary>
    private List<ActiveItemInfo> totalList = new List<ActiveItemInfo>();
    private List<ActiveItemInfo> jiangHuList = new List<ActiveItemInfo>();
    private List<ActiveItemInfo> jingJiList = new List<ActiveItemInfo>();

    /// <summary>
    /// ActiveItem instances shown in the grid, in list order; tab switches reuse and hide them
    /// instead of destroying them.
    /// </summary>
    private List<ActiveItem> itemList = new List<ActiveItem>();

    private bool showJingJiRedPoint = false;

    private bool showJiangHuRedPoint = false;

    private ActiveType currentPage = ActiveType.JiangHu;

    /// <summary>
    /// Last server reply; its liveness_state is changed locally after claims and passed back to
    /// updateActiveness to redraw.
    /// </summary>
    private stAckActivityInfo_SC stAckActivityInfo;

    /// <summary>
    /// Local positions of two placeholder children; tier markers are laid out on the x range
    /// between them.
    /// </summary>
    private Vector3 startPos;
    private Vector3 endPos;

    /// <summary>
    /// Tier index to reward icon; an icon is created once per index, and the dictionary is not
    /// cleared in OnHide.
    /// </summary>
    private Dictionary<int, Transform> rewardDict = new Dictionary<int, Transform>();

    /// <summary>
    /// Particle effects added for claimable tiers; clearRewardEffect only deactivates them.
    /// </summary>
    private List<Transform> rewardEffect = new List<Transform>();

    /// <summary>
    /// 按钮指引
    /// </summary>
    private GuideInfo guideJingji;
	
	/// <summary>
	/// True while AddOrUpdateGrid is still creating items, possibly across GetGrid callbacks;
	/// CurrentPage defers guide scrolling until it is false again.
	/// </summary>
	private bool isAddOrUpdateGrid = false;

    /// <summary>
    /// awake function
    /// </summary>
    protected override void OnAwake()
    {
        isTryGC = true;
        isStopTracking = isHidePlayerWhenShow = true;
        isNeedCache = true;


        CloseButton.AddCloseButton(transform, Hide);

        top = transform.Find("top");
        jiangHuRedPoint = top.Find("jiangHuRedPoint");
        jingJiRedPoint = top.Find("jingJiRedPoint");

        bottom = transform.Find("bottom");

        // Pins the top and bottom groups to the screen edges.
        ResizeUtil.AlignToTop(top.gameObject);
        ResizeUtil.AlignToBottom(bottom.gameObject);

        // Marker range is taken from placeholder children so layout follows the prefab.
        startPos = bottom.Find("startPos").localPosition;
        endPos = bottom.Find("endPos").localPosition;

        scrollView = transform.Find("scrollView").GetComponent<UIScrollView>();
        // Original scroll view position, kept so autoMoveGuildPos offsets from a fixed base.
        scrollViewPos = scrollView.transform.localPosition;

        scrollPanel = transform.Find("scrollView").GetComponent<UIPanel>();
        scrollBar = transform.Find("scrollBar").GetComponent<UIScrollBar>();

        itemGrid = scrollView.transform.Find("itemGrid").GetComponent<UIGrid>();

        jianghuBtn = top.Find("jianghuBtn").GetComponent<UISprite>();
        jingjiBtn = top.Find("jingjiBtn").GetComponent<UISprite>();
        calendarBtn = top.Find("calendarBtn").GetComponent<UIButton>();
        // The calendar button is hidden even though its click handler is wired below.
        calendarBtn.gameObject.SetActive(false);

        activeBtn = bottom.Find("activeBtn");

        activeSlider = bottom.Find("activeSlider").GetComponent<UISlider>();
        currentActiveNum = bottom.Find("currentActiveNum").GetComponent<UILabel>();

        leftBtn = transform.Find("leftBtn");

        rightBtn = transform.Find("rightBtn");

        // Exactly four slots, matching the fixed index 3 used as the top tier in updateActiveness.
        for (int i = 0; i < 4; i++)
        {
            activenessRewardList.Add(bottom.Find("active_" + (i + 1) + "/Sprite"));
        }

        UIEventListener.Get(calendarBtn.gameObject).onClick = onClickCalendar;
        UIEventListener.Get(jianghuBtn.gameObject).onClick = onClickJiangHu;
        UIEventListener.Get(jingjiBtn.gameObject).onClick = onClickJingJi;

        UIEventListener.Get(activeBtn.gameObject).onClick = onClickActivenessReward;

        UIEventListener.Get(leftBtn.gameObject).onClick = onClickLeft;
        UIEventListener.Get(rightBtn.gameObject).onClick = onClickRight;
       
        //button引导添加
        guideJingji = jingjiBtn.gameObject.AddComponent<GuideInfo>();
        // Attaches a GuideInfo to the competitive tab button so the guide system can target it;
        // onClickJingJi marks it as clicked through UpdateGuideInfo.
        guideJingji.id = 5001;
        guideJingji.transform = jingjiBtn.gameObject.transform;

        Transform activeIntr = transform.Find("top/activeIntr");
        activeIntr.localPosition = new Vector3(-890, 4, 0);
        activeIntr.gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动于每日早上05:00刷新");

        transform.Find("top/jianghuBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("江湖玩法");
        transform.Find("top/jingjiBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("竞技玩法");

        transform.Find("bottom/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活跃度：");
        transform.Find("bottom/activeBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键领取");
    }
    
	protected override void OnShow()
    {
        // Lets onSeekNpc close this panel on a matching "hide" module event.
        ModuleManager.AddEventListener("hide", onSeekNpc);
        jiangHuRedPoint.gameObject.SetActive(false);
        jingJiRedPoint.gameObject.SetActive(false);
        // DestroyImmediate removes the child at once, so childCount drops each pass; a deferred
        // Destroy would leave the count unchanged and the loop would not end.
        while (itemGrid.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(itemGrid.transform.GetChild(0).gameObject);
        }
        // Listeners are added before the request is sent so the reply cannot arrive unheard.
        ProtoManager.AddMsgListener<stAckActivityInfo_SC>(onGetActivityInfos);
		ProtoManager.AddMsgListener<stAckGetLiveNessRwd_SC>(onTotalRewardBack);
		ProtoMsg.stReqAllActivityInfo_CS activityReq = new ProtoMsg.stReqAllActivityInfo_CS();
		ProtoManager.Send<ProtoMsg.stReqAllActivityInfo_CS>(activityReq);
    }

    protected override void OnHide()
    {
        // Scroll position and red point flags are reset so the next show starts clean.
        scrollView.horizontalScrollBar.value = 0;
        showJiangHuRedPoint = false;
        showJingJiRedPoint = false;
        totalList.Clear();
        jiangHuList.Clear();
        jingJiList.Clear();
        itemList.Clear();
        ModuleManager.RemoveEventListener("hide", onSeekNpc);
        ProtoManager.RemoveMsgListener<stAckActivityInfo_SC>(onGetActivityInfos);
        ProtoManager.RemoveMsgListener<stAckGetLiveNessRwd_SC>(onTotalRewardBack);
		// Clearing the flag and the poll timer stops a pending guide scroll from firing after the
		// panel is hidden.
		isAddOrUpdateGrid = false;
		SetInterval.Clear(CheckAutoMoveGuildPos);
    }

    private void onSeekNpc(BaseEvent e)
    {
        ModuleEvent me = e as ModuleEvent;
        // Reacts only to events whose module type is UI_ACTIVE.
        if (me.moduleType == ModuleEnum.UI_ACTIVE)
        {
            Hide();
        }
    }

    private void onGetActivityInfos(BaseEvent obj)
    {
        // Handled once per show; removing the listener first keeps a second reply from appending
        // duplicates to the lists.
        ProtoManager.RemoveMsgListener<stAckActivityInfo_SC>(onGetActivityInfos);
        ProtoEvent proto = obj as ProtoEvent;
		stAckActivityInfo = proto.GetData<stAckActivityInfo_SC>();
        // Activities are first ordered by ascending act_id before they are split into tabs.
        stAckActivityInfo.baseInfo.Sort(SortInfoList);
        updateActiveness(stAckActivityInfo);
        // An empty reply only logs; no tab is selected and the grid stays empty.
        if (stAckActivityInfo.baseInfo.Count > 0)
        {
            ActiveItemInfo info = null;
            for (int i = 0; i < stAckActivityInfo.baseInfo.Count; i++)
            {
                info = new ActiveItemInfo();
                ActiveConf conf = ConfigManager.Instance.getActiveConfByID((int)stAckActivityInfo.baseInfo[i].act_id);
                info.Conf = conf;
                info.Type = conf.act_type;
                info.Info = stAckActivityInfo.baseInfo[i];

                // For these ids the config count is overwritten with the server's total_cnt, and
                // for 118 with the team info total when it exists; the count is later read by
                // zeroNumToLast.
                if (info.Conf.act_id == 102)//材料副本
                {
                    info.Conf.num = (int)info.Info.total_cnt;
                }
                else if (info.Conf.act_id == 105)//龙珠试炼
                {
                    info.Conf.num = (int)info.Info.total_cnt;
                }
                else if (info.Conf.act_id == 112)//跨服战
                {
                    info.Conf.num = (int)info.Info.total_cnt;
                }
                else if (info.Conf.act_id == 118 && TaskManager.Instance.teamWantedInfos != null)//组队副本
                {
                    info.Conf.num = TaskManager.Instance.teamWantedInfos.totalNum;
                }
                totalList.Add(info);

                // Types other than 1 and 2 end up only in totalList and show on neither tab.
                switch (info.Type)
                {
                    case 1://江湖活动
                        info.ActiveType = ActiveType.JiangHu;
                        if (info.Info.reddot)
                        {
                            showJiangHuRedPoint = true;
                        }
                        jiangHuList.Add(info);
                        break;
                    case 2://竞技
                        info.ActiveType = ActiveType.JingJi;
                        if (info.Info.reddot)
                        {
                            showJingJiRedPoint = true;
                        }
                        jingJiList.Add(info);
                        break;
                }
            }
            // Lists must be sorted before CurrentPage is set, since the grid is filled in list
            // order.
            sortItemList();
            if (data != null)
            {
                // The module's show parameter picks the starting tab; null or any value other than
                // JingJi opens JiangHu.
                ActiveType type = (ActiveType)(int)data;
                switch (type)
                { 
                    case ActiveType.JingJi:
                        CurrentPage = ActiveType.JingJi;
                        break;
                    default:
                        CurrentPage = ActiveType.JiangHu;
                        break;
                }
            }
            else
            {
                CurrentPage = ActiveType.JiangHu;
            }
            // Red points are only switched on here; OnShow has already turned both off.
            showRedPoint();
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("返回信息错误！"));
        }
    }

    public ActiveType CurrentPage
    {
        get
        {
            return currentPage;
        }
        set
        {
            // Rebuilds the grid for the new tab, then scrolls to the guided item at once if
            // building has finished, or else polls every 0.3s via CheckAutoMoveGuildPos.
            currentPage = value;
            switch (currentPage)
            {
                case ActiveType.JiangHu:
                    showJiangHuUI();
                    break;
                case ActiveType.JingJi:
                    showJingJiUI();
                    break;
            }
			if (!isAddOrUpdateGrid)
			{
				autoMoveGuildPos();
			}
			else
			{
				SetInterval.Start(CheckAutoMoveGuildPos, 0.3f, true);
			}
        }
    }

	private void CheckAutoMoveGuildPos()
	{
		// Poll callback: once grid building is done it scrolls to the guide target and stops its
		// own timer.
		if (!isAddOrUpdateGrid)
		{
			autoMoveGuildPos();
			SetInterval.Clear(CheckAutoMoveGuildPos);
		}
	}

    /// <summary>
    /// 更新活跃度信息
    /// </summary>
    private void updateActiveness(stAckActivityInfo_SC info)
    {
        //删除领取按钮红点
        removeActiveRewardRedPoint();
        // Old red point and effects are removed first so repeated redraws after claims do not
        // stack them.
        clearRewardEffect();
        if (info != null)
        {
            bool isCanGetActiveness = false;
            // Throws if liveness_index has no entry in activenessDict.
            activenessConf = ConfigManager.Instance.activenessDict[(int)info.liveness_index];
            // Fill is degree over the top tier, floored at 0.05 so small progress stays visible,
            // forced to 0 at zero degree and capped at 1. With a top tier of 100, degree 3 gives
            // 0.03, raised to 0.05; degree 120 gives 1.2, capped to 1.
            float value = Mathf.Max(0.05f, (float)(info.liveness_degree * 1.0f / activenessConf.activenessList[3].liveness));
            if (info.liveness_degree == 0)
            {
                value = 0f;
            }
            activeSlider.value = Mathf.Min(1f, value);
            currentActiveNum.text = info.liveness_degree.ToString();
            // Iterates the server's tier states; up to four are expected since there are four
            // slots.
            for (int i = 0; i < info.liveness_state.Count; i++)
            {
                // Marker x = start + (end - start) * tier / topTier. With start -300, end 300 and
                // tier 50 of 100, the marker lands at 0; the top tier always lands on endPos.
                bottom.Find("active_" + (i + 1)).localPosition = new Vector3(startPos.x + (endPos.x - startPos.x) * (activenessConf.activenessList[i].liveness * 1.0f / activenessConf.activenessList[3].liveness), startPos.y, startPos.z);
                bottom.Find("active_" + (i + 1)).GetComponent<UILabel>().text = activenessConf.activenessList[i].liveness.ToString();
                //item
                addRewardIcon(i, activenessRewardList[i]);

                // State 1 (canGet) on any tier enables the claim-all button.
                if (info.liveness_state[i] == 1)
                {
                    isCanGetActiveness = true;
                }
            }

            // The claim-all button is greyed with its collider off unless a tier is claimable, and
            // gets a red point when one is.
            NguiUtil.SetGrey(activeBtn.gameObject, !isCanGetActiveness);
            activeBtn.GetComponent<BoxCollider>().enabled = isCanGetActiveness;
            if (isCanGetActiveness)
            {
                activeBtn.gameObject.AddComponent<RedPoint>();
            }
        }
    }

    private void removeActiveRewardRedPoint()
    {
        UnityEngine.Object.Destroy(activeBtn.gameObject.GetComponent<RedPoint>());
    }

    private void clearRewardEffect()
    {
        for (int i = 0; i < rewardEffect.Count; i++)
        {
            rewardEffect[i].gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// 添加活跃度奖励
    /// </summary>
    private void addRewardIcon(int index, Transform parent)
    {
        // Icons are built once per tier index and then only restyled on later redraws.
        if (!rewardDict.ContainsKey(index))
        {
            ItemGrid grid = ItemGrid.GetItemGrid();
            // The tier index is stored in the name so onClickReward and onPressItem can parse it
            // back.
            grid.name = index.ToString();
            // The reward string is read as "itemId-count"; both parts must parse as ints.
            int itemid = int.Parse(activenessConf.activenessList[index].reward.Split('-')[0]);
            int num = int.Parse(activenessConf.activenessList[index].reward.Split('-')[1]);
            grid.ItemID = itemid;
            grid.Label = num.ToString();
            grid.transform.parent = parent;
            grid.transform.localPosition = Vector3.zero + new Vector3(-77, 90f, 0);
            grid.transform.localScale *= 0.52f;
            rewardDict.Add(index, grid.transform);
            NguiUtil.BringToTop(parent.gameObject, grid.gameObject);
        }
        // Unclaimable or claimed tiers are greyed and only show a tooltip on press; a claimable
        // tier gets a particle effect and claims on click.
        switch (stAckActivityInfo.liveness_state[index])
        {
            case (int)rewardState.canNotGet:
            case (int)rewardState.alreadyGet:
                NguiUtil.SetGrey(rewardDict[index].gameObject, true);
                UIEventListener.Get(rewardDict[index].gameObject).onClick = null;
                UIEventListener.Get(rewardDict[index].gameObject).onPress = onPressItem;
                break;
            case (int)rewardState.canGet:
                addEffect(parent);
                NguiUtil.SetGrey(rewardDict[index].gameObject, false);
                UIEventListener.Get(rewardDict[index].gameObject).onClick = onClickReward;
                break;
        }
    }

    private void addEffect(Transform parent)
    {
        // The effect is parented to the slot and tracked so clearRewardEffect can hide it on the
        // next redraw.
        NguiParticle particle = NguiParticle.GetParticle("10001240", null);
        particle.transform.parent = parent;
        particle.transform.localPosition = Vector3.zero + new Vector3(7, 5, 0);
        rewardEffect.Add(particle.transform);
    }

    /// <summary>
    /// 领取活跃度奖励
    /// </summary>
    /// <param name="obj"></param>
    private void onClickReward(GameObject obj)
    {
        int index = int.Parse(obj.name);
        stReqGetLiveNessRwd_CS req = new stReqGetLiveNessRwd_CS();
        // Server phases are 1-based tiers, e.g. icon "2" sends phase 3; phase 0 is kept for
        // claim-all.
        req.phase = (uint)(index + 1);
        ProtoManager.Send<stReqGetLiveNessRwd_CS>(req);
    }

    /// <summary>
    /// 按下活跃度奖品item
    /// </summary>
    private void onPressItem(GameObject obj, bool state)
    {
        int index = int.Parse(obj.name);
        int itemid = int.Parse(activenessConf.activenessList[index].reward.Split('-')[0]);
        // Press shows the item tip anchored on the icon; release hides it.
        if (state)
        {
            ModuleManager.Show(ModuleEnum.UI_TASK_ITEM_TIPS, new TaskTipsAlignData(ConfigManager.Instance.getItemByID(itemid).Icon, obj, AlignTypeEnum.ALIGN_TO_CENTER));
        }
        else
        {
            ModuleManager.Hide(ModuleEnum.UI_TASK_ITEM_TIPS);
        }
    }

    private void showRedPoint()
    {
        if (showJiangHuRedPoint)
        {
            jiangHuRedPoint.gameObject.SetActive(true);
        }
        if (showJingJiRedPoint)
        {
            jingJiRedPoint.gameObject.SetActive(true);
        }
    }

    private int SortInfoList(ActivityBaseInfo info_1, ActivityBaseInfo info_2)
    {
        // Orders by ascending act_id.
        if (info_1.act_id < info_2.act_id) return -1;
        return 1;
    }

    /// <summary>
    /// 显示江湖活动信息
    /// </summary>
    private void showJiangHuUI()
    {
        jianghuBtn.spriteName = selectSprite;
        jingjiBtn.spriteName = notSelectSprite;
        // All pooled items are hidden first, then only the needed ones are reshown.
        clearItemGird();
        if (jiangHuList.Count > 0)
        {
            int addIndex = 0;
            if (itemList.Count > 0)
            {
                // With more pooled items than entries, the first N are reused and the rest stay
                // hidden; e.g. 6 items and 4 entries hide items 4 and 5. Otherwise AddOrUpdateGrid
                // reuses every pooled item and creates the missing ones.
                if (itemList.Count > jiangHuList.Count)
                {
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        if (i < jiangHuList.Count)
                        {
                            itemList[i].gameObject.SetActive(true);
                            itemList[i].ItemInfo = jiangHuList[i];
                        }
                        else
                        {
                            itemList[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    AddOrUpdateGrid(addIndex, jiangHuList);
                }
            }
            else
            {
                AddOrUpdateGrid(addIndex, jiangHuList);
            }
            // Re-lays out the grid and returns the scroll view to its start.
            itemGrid.Reposition();
            scrollView.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    /// <summary>
    /// Recursive fill: first reuses existing items from index onward, then asks ActiveItem.GetGrid
    /// for each missing one and continues from its callback, so new items are appended in list
    /// order. With 2 pooled items and 5 entries, items 0 and 1 are reused and 2 to 4 created. The
    /// flag clears when index reaches list.Count.
    /// </summary>
    void AddOrUpdateGrid(int index, List<ActiveItemInfo> list)
    {
		isAddOrUpdateGrid = true; 
        if (index < itemList.Count)
        {
            itemList[index].gameObject.SetActive(true);
            itemList[index].ItemInfo = list[index];
            index += 1;
            AddOrUpdateGrid(index, list);
        }
        else if (index < list.Count)
        {
            ActiveItem.GetGrid((ai) =>
            {
                ai.ItemInfo = list[index];
                ai.transform.parent = itemGrid.transform;
                itemGrid.AddChild(ai.transform);
                itemList.Add(ai);
                // Brings the new item's render order above the scroll view.
                NguiUtil.BringToTop(ai.gameObject, scrollView.gameObject);
                index++;
                AddOrUpdateGrid(index, list);
            });
        }
		else
		{
			isAddOrUpdateGrid = false;
		}
    }

    /// <summary>
    /// 显示竞技活动信息
    /// </summary>
    private void showJingJiUI()
    {
        // Mirror of showJiangHuUI for the competitive list.
        jianghuBtn.spriteName = notSelectSprite;
        jingjiBtn.spriteName = selectSprite;
        clearItemGird();
        if (jingJiList.Count > 0)
        {
            int addIndex = 0;
            if (itemList.Count > 0)
            {
                if (itemList.Count > jingJiList.Count)
                {
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        if (i < jingJiList.Count)
                        {
                            itemList[i].gameObject.SetActive(true);
                            itemList[i].ItemInfo = jingJiList[i];
                        }
                        else
                        {
                            itemList[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    AddOrUpdateGrid(addIndex, jingJiList);
                }
            }
            else
            {
                AddOrUpdateGrid(addIndex, jingJiList);
            }
            itemGrid.Reposition();
            scrollView.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    private void autoMoveGuildPos()
    {
        // A guide function id of 0 means no guide is pending, so nothing moves.
        int guideId = GuideUtils.GetNotifyGuideFuncId();
        if (guideId != 0)
        {
            int offsetpos = 0;
            switch (CurrentPage)
            {
                case ActiveType.JiangHu:
                    for (int i = 0; i < jiangHuList.Count; i++)
                    {
                        // Finds the first entry whose funOpen matches the guide; itemList[i] is
                        // taken to be that entry's item because items are filled in list order.
                        if (jiangHuList[i].Conf.funOpen == guideId)
                        {
                            offsetpos += i * gridWidth;
                            itemList[i].AddGuideInfo();
                            break;
                        }
                    }
                    break;
                case ActiveType.JingJi:
                    for (int i = 0; i < jingJiList.Count; i++)
                    {
                        if (jingJiList[i].Conf.funOpen == guideId)
                        {
                            offsetpos += i * gridWidth;
                            itemList[i].AddGuideInfo();
                            break;
                        }
                    }
                    break;
            }
            // The first item (offset 0) or no match leaves the view in place.
            if (offsetpos > 0)
            {
                // Moving the panel left and adding the same amount to clipOffset scrolls the
                // content while the clipped window stays in place on screen; e.g. index 2 shifts
                // by 852.
                scrollView.transform.localPosition = new Vector3(scrollViewPos.x - offsetpos, 0, 0);
                scrollPanel.clipOffset += new Vector2(offsetpos, 0);
            }
        }
    }

    private void clearItemGird()
    {
        // Only deactivates; the items stay in itemList for reuse.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 一键领取活跃度奖励
    /// </summary>
    /// <param name="obj"></param>
    private void onClickActivenessReward(GameObject obj)
    {
		stReqGetLiveNessRwd_CS req = new stReqGetLiveNessRwd_CS();
        // Phase 0 asks the server to claim every claimable tier at once.
        req.phase = 0;
        ProtoManager.Send<stReqGetLiveNessRwd_CS>(req);
    }

    /// <summary>
    /// 活跃度奖励领取
    /// </summary>
    /// <param name="e"></param>
    private void onTotalRewardBack(BaseEvent e)
    {
        // Replies arriving after the panel is hidden are ignored.
        if (IsHide)
        {
            return;
        }
		ProtoEvent proto = e as ProtoEvent;
		var rwd = proto.GetData<stAckGetLiveNessRwd_SC>();
        switch(rwd.ret)
        {
            case 0://成功
                // For claim-all, every canGet tier is marked alreadyGet locally and its reward is
                // added to the popup string as "id:count", with "/" after each entry except the
                // final tier.
                if (rwd.phase == 0)//一键领取
                {
                    string str = string.Empty; 
                    for (int i = 0; i < stAckActivityInfo.liveness_state.Count; i++)
                    {
                        if (stAckActivityInfo.liveness_state[i] == (int)rewardState.canGet)
                        {
                            stAckActivityInfo.liveness_state[i] = (int)rewardState.alreadyGet;
                            if (i == stAckActivityInfo.liveness_state.Count - 1)
                            {
                                str += activenessConf.activenessList[i].reward.Replace("-",":");
                            }
                            else
                            {
                                str += activenessConf.activenessList[i].reward.Replace("-",":") + "/";
                            }
                        }
                    }
                    PopGetItem.ShowPopItem(str);
                }
                else
                {
                    // A single claim stores the state the server returned for that 1-based phase.
                    stAckActivityInfo.liveness_state[(int)rwd.phase - 1] = rwd.state;
                    PopGetItem.ShowPopItem(activenessConf.activenessList[(int)rwd.phase - 1].reward.Replace("-", ":"));
                }
                // Redraws the bar and icons from the updated local states.
                updateActiveness(stAckActivityInfo);
                break;
            // Return codes other than 0, 1 and 2 show nothing.
            case 1://配置不存在
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("配置不存在"), 1.5f);
                break;
            case 2://领取失败
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("领取失败"), 1.5f);
                break;
        }
    }

    /// <summary>
    /// 活动时间表
    /// </summary>
    /// <param name="obj"></param>
    private void onClickCalendar(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_ACTIVE_TIME,null);
    }

    /// <summary>
    /// 点击江湖玩法
    /// </summary>
    /// <param name="obj"></param>
    private void onClickJiangHu(GameObject obj)
    {
        // An empty list shows a notice, but the tab is still switched.
        if (jiangHuList.Count == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("暂无江湖玩法"), 1.5f);
        }
        if (currentPage != ActiveType.JiangHu)
        {
            CurrentPage = ActiveType.JiangHu;
        }
    }

    /// <summary>
    /// 点击竞技玩法
    /// </summary>
    /// <param name="obj"></param>
    private void onClickJingJi(GameObject obj)
    {
        // Unlike the other tab, an empty list shows a notice and stops here without switching.
        if (jingJiList.Count == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("暂无竞技玩法"), 1.5f);
            return;
        }
        if (currentPage != ActiveType.JingJi)
        {
            CurrentPage = ActiveType.JingJi;
        }
        // Tells a running function guide that this button was clicked.
        UpdateGuideInfo(obj);
    }

    /// <summary>
    /// 点击向左箭头
    /// </summary>
    /// <param name="obj"></param>
    private void onClickLeft(GameObject obj)
    {
        // Steps a quarter of the scroll range, clamped to 0..1.
        scrollBar.value = Mathf.Max(0, scrollBar.value - 0.25f);
    }

    /// <summary>
    /// 点击向右箭头
    /// </summary>
    /// <param name="obj"></param>
    private void onClickRight(GameObject obj)
    {
        scrollBar.value = Mathf.Min(1, scrollBar.value + 0.25f);
    }

    /// <summary>
    /// 按红点排序
    /// </summary>
    private void sortItemList()
    {
        // Each tab list is sorted by sortList, then some entries are moved to the end by
        // zeroNumToLast.
        if (jiangHuList.Count > 0)
        {
            jiangHuList.Sort(sortList);
            zeroNumToLast(jiangHuList);
        }
        if (jingJiList.Count > 0)
        {
            jingJiList.Sort(sortList);
            zeroNumToLast(jingJiList);
        }
    }

    /// <summary>
    /// 将可打开次数为0的挪到最后
    /// </summary>
    /// <param name="activeList"></param>
    private void zeroNumToLast(List<ActiveItemInfo> activeList)
    {
        ActiveItemInfo resultInfo;
        for (int i = 0; i < activeList.Count; i++)
        {
            // Entries with a positive count, zero finish_cnt and isOpen set are removed and
            // appended at the end; the list count stays the same, so the loop bound is unchanged.
            if (activeList[i].Conf.num > 0 && activeList[i].Info.finish_cnt == 0 && activeList[i].Info.isOpen)
            {
                resultInfo = activeList[i];
                activeList.RemoveAt(i);
                activeList.Add(resultInfo);
            }
        }
    }

    private int sortList(ActiveItemInfo info1, ActiveItemInfo info2)
    {
        // Priority: red dot first, then open before closed, then the smaller integer after the
        // first '-' in constraint (e.g. "1-30" before "1-45"), then the smaller act_id.
        if (info1.Info.reddot && !info2.Info.reddot)
        {
            return -1;
        }
        else if (!info1.Info.reddot && info2.Info.reddot)
        {
            return 1;
        }
        if (info1.Info.isOpen && !info2.Info.isOpen)
        {
            return -1;
        }
        else if (!info1.Info.isOpen && info2.Info.isOpen)
        {
            return 1;
        }
        if (int.Parse(info1.Conf.constraint.Split('-')[1]) < int.Parse(info2.Conf.constraint.Split('-')[1]))
        {
            return -1;
        }
        else if (int.Parse(info1.Conf.constraint.Split('-')[1]) > int.Parse( info2.Conf.constraint.Split('-')[1]))
        {
            return 1;
        }
        if (info1.Conf.act_id < info2.Conf.act_id)
        {
            return -1;
        }
        else if (info1.Conf.act_id > info2.Conf.act_id)
        {
            return 1;
        }
        return 0;
    }

    private void UpdateGuideInfo(GameObject obj)
    {
        // Only acts while a function guide is running, and only if the clicked object carries a
        // GuideInfo, such as the one added in OnAwake.
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            if (obj != null)
            {
                GuideInfo gInfo = obj.GetComponent<GuideInfo>();
                if (gInfo != null)
                {
                    gInfo.isClick = true;
                }
            }
        }
    }

}

/// <summary>
/// Holder pairing an activity's config with its server info and the tab it was sorted into.
/// </summary>
public class ActiveItemInfo
{
    private ActiveConf conf;

    /// <summary>
    /// Raw act_type copied from the config; only 1 and 2 are mapped to a tab.
    /// </summary>
    private int type;

    private ActivityBaseInfo info;

    /// <summary>
    /// Set only for entries of type 1 or 2 in onGetActivityInfos.
    /// </summary>
    private ActivePanel.ActiveType activeType;

    public ActivePanel.ActiveType ActiveType
    {
        get
        {
            return activeType;
        }
        set
        {
            activeType = value;
        }
    }

    public ActiveConf Conf
    {
        get
        {
            return conf;
        }
        set
        {
            conf = value;
        }
    }

    public int Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

    public ActivityBaseInfo Info
    {
        get
        {
            return info;
        }
        set
        {
            info = value;
        }
    }
}
