/*
 * Shows a list of bounty targets sent by the server, filtered by level, with a counter of the
 * daily rewards left. On show it registers a listener for the board acknowledgement and sends a
 * camp kill rank request by level; on hide it removes that listener, so replies arriving while
 * hidden are not handled. Each reply clears the grid and then either rebuilds the rows or shows
 * the empty label. The buttons request a fresh board or open the store, and holding the resource
 * icon shows an item tip.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class ChaseBoardPanel : AppModule
{
	const int onceReward = 100; //每完成一次缉凶任务获得多少奖励

	const int RESID = 100008;    //物品id

	const int totalCount = 3;	 //每天能通缉得总数

    const int SHOW_LEVEL = 25; //低于此等级不显示到界面上面

	private UIScrollView ScrollView;
	private UIScrollBar ScrollBar;
	private UIGrid grid;
    private UIButton changeBtn;//换一批按钮
    private UIButton storeBtn;//商店按钮

    private UILabel leftCount;
    private GameObject resIcon;
    private UILabel empty;

    /// <summary>
    /// Holds the list from the last reply; each reply replaces it.
    /// </summary>
    private List<ProtoMsg.stZSBoardInfo> infoList;

	public ChaseBoardPanel()
	{
	}



	protected override void OnAwake()
	{
		CloseButton.AddCloseButton (transform, () => {
				Hide();
		});

       

        ScrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        ScrollBar = transform.Find("ScrollBar").GetComponent<UIScrollBar>();
        grid = ScrollView.transform.Find("grid").GetComponent<UIGrid>();
        changeBtn = transform.Find("changeBtn").GetComponent<UIButton>();
        storeBtn = transform.Find("storeBtn").GetComponent<UIButton>();

        leftCount = transform.Find("leftCount").GetComponent<UILabel>();
        resIcon = transform.Find("resIcon").gameObject;
        empty = transform.Find("empty").GetComponent<UILabel>();


        UIEventListener.Get(resIcon.gameObject).onPress = onPressRes;
        UIEventListener.Get(changeBtn.gameObject).onClick = onClikcChange;
        UIEventListener.Get(storeBtn.gameObject).onClick = onClickStore;


        transform.Find("bg/labelSprite/Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("名称");
        transform.Find("bg/labelSprite/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("等级");
        transform.Find("bg/labelSprite/Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("赏金");
        transform.Find("bg/labelSprite/Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("缉凶");
        transform.Find("changeBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("换一拨");
        transform.Find("storeBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("商店");
        transform.Find("Label4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余缉凶奖励次数:");
        transform.Find("title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("缉凶榜");
        transform.Find("empty").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前没有可通缉的凶手");

	}

	protected override void OnHide()
	{
        //此处为了逻辑考虑转移到onhide,是为了当切换到其他的标签时候 也会删除此界面的侦听
		ProtoManager.RemoveMsgListener<ProtoMsg.stAckZSBoard_SC>(onChaseRankBack);

	}

	protected override void OnShow()
	{
		ProtoManager.AddMsgListener<ProtoMsg.stAckZSBoard_SC>(onChaseRankBack);
		ProtoMsg.stReqCampKillRank_CS req = new ProtoMsg.stReqCampKillRank_CS();
		req.rtype = (uint)ProtoMsg.StatisticsType.camp_kill_level; //等级排行
		ProtoManager.Send(req);
        // The counter is read from data cached in CampManager, not from the board reply, so it
        // shows whatever was cached when the panel opened.
        showLeftCount();
     }

    private void showLeftCount()
    {
        //已缉凶次数
        if (SingletonInstance<CampManager>.Instance.ackCampCoin != null)
        {
            // Uses are derived from coins gained today, at onceReward each: 200 coins gives
            // 200/100 = 2 uses, so 3 - 2 = 1 left. The integer division drops remainders, so 250
            // coins also counts as 2.
            uint leftNum = totalCount - SingletonInstance<CampManager>.Instance.ackCampCoin.daily_add_camp_coin / onceReward;

            if (leftCount != null)
            {

                // At zero the count is wrapped in NGUI colour tags, for example "[FF0000]0[-]/3",
                // so it shows in red.
                leftCount.text = leftNum <= 0 ? "[FF0000]" + leftNum + "[-]" + "/" + totalCount : leftNum + "/" + totalCount;
            }
        }
        
    }


	private void onChaseRankBack(BaseEvent e)
	{
        ProtoEvent msg = (ProtoEvent)e;
		ProtoMsg.stAckZSBoard_SC ack = msg.GetData<ProtoMsg.stAckZSBoard_SC>();
		infoList = ack.info;
		if(infoList.Count == 0)
		{
            clearGrid();
			showEmptyTips();
		}
		else
		{
            clearGrid();
            empty.gameObject.SetActive(false);
			for(int i=0;i<infoList.Count;i++)
			{
				ProtoMsg.stZSBoardInfo info = infoList[i];

                // Entries below level 25 are skipped. A non-empty list that holds only such
                // entries leaves the grid empty while the empty label stays hidden.
                if (info.level < SHOW_LEVEL) continue;
				ChaseItem item = ChaseItem.GetGrid(false);
				// The position is reset before grid.Reposition lays the rows out.
				item.transform.localPosition = Vector3.zero;
				grid.AddChild(item.transform);
				item.Info = info;
                //重新放置层级

                NguiUtil.BringToTop(grid.gameObject, item.gameObject);//重新排序
			}
			// Called once, after all rows are added, so the layout covers every new child.
			grid.Reposition();
		}
	}


    private void clearGrid()
    {
        //删除数据前先清理
        while (grid.GetChildList().Count > 0)
        {
            // DestroyImmediate removes the child at once, so the count in the loop condition goes
            // down each pass. A deferred Destroy would leave the child listed and the loop would
            // not end.
            Object.DestroyImmediate(grid.GetChild(0).gameObject);
        }

    }


	/// <summary>
	/// state is true on press and false on release, so the tip stays visible only while the icon is
	/// held.
	/// </summary>
	void onPressRes(GameObject obj,bool state)
	{
		if(state)
		{
			ModuleManager.Show(ModuleEnum.UI_TASK_ITEM_TIPS,
			                   new TaskTipsAlignData(RESID,obj,AlignTypeEnum.ALIGN_TO_CENTER),
			                   false,false,true);
		}
		else
		{
			ModuleManager.Hide(ModuleEnum.UI_TASK_ITEM_TIPS);
		}
	}

    void onClikcChange(GameObject obj)
    {
        //进行刷新
        ProtoMsg.stReqFreshZSBoard_CS req = new stReqFreshZSBoard_CS();
        // The panel updates only when a board acknowledgement reaches the listener registered in
        // OnShow.
        ProtoManager.Send(req);
    }


    void onClickStore(GameObject obj)
    {
        //进入商店面板
        ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.zhenYing, false, false, true);
    }

	private void showEmptyTips()
	{
        empty.gameObject.SetActive(true);
	}
}
