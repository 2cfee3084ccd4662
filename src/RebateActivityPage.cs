/*
 * Shows one of four rebate activities chosen by the id passed as page data, and lists its entries
 * in reusable RebateActivityGrid rows. Show reveals the matching sub-view and requests the
 * activity info through RebateProxy. UpdateActivityInfo sorts the entries and fills the rows, with
 * the first four filled at once and the rest one per short timeout. UpdateReward copies a claim
 * result into the cached entries, re-sorts them and rebinds the existing rows. Item-add
 * notifications trigger a fresh info request, and Hide cancels any pending row fill.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class RebateActivityPage : BasePage
{
	//1个界面单位最多能显示的活动数量
	private const int ONE_PAGE_COUNT = 4;
	
	private UIGrid listGrid;	//list滚动层
	private UIScrollView scrolView;

	private UILabel timeTxt;	//活动时间
	private UILabel ybTxt;	//累积充值元宝数
	private Transform ybIcon;

	private Dictionary<uint, GameObject> activityDic;	//活动id与活动画面的映射
	private List<RebateActivityGrid> gridList;
	/// <summary>
	/// The four activity ids, each of which must match a child named "activityId" plus that id.
	/// </summary>
	private List<int> activityIdList;

	private uint activityId;
	/// <summary>
	/// Position of the next entry that AddActivityGrid will bind. It is reset to 0 before each
	/// fill.
	/// </summary>
	private int gridIndex;

	public RebateActivityPage (Transform parent, string type, object data = null) : base(parent, type, data)
	{
	}

	//界面初始化
	protected override void Init ()
	{
		transform.Find ("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage ("活动截止日期：");
		transform.Find ("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage ("活动规则");
		transform.Find ("activityId77/UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage ("已累积充值：");
		transform.Find ("activityId77/UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage ("提示：本活动仅累积直接充值所得元宝数，\n不包含月卡、双倍以及赠送的元宝数量。");
		transform.Find ("activityId77/ruleTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage ("活动期间，累积充值达到指定数额即可领取对\n应奖励！");
		transform.Find ("activityId78/ruleTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage ("活动期间，参与侠客金令招募次数到指定数额\n即可领取对应奖励!");
		transform.Find ("activityId79/ruleTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage ("活动期间，购买宝石达到指定数额即可领取对\n应奖励！");
		transform.Find ("activityId80/ruleTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage ("活动期间，累积消费元宝达到指定数额即可领\n取对应奖励！");

		// Places the scrolling list two depth levels above the parent panel.
		int depth = parent.gameObject.GetComponent<UIPanel> ().depth + 2;
		Transform listTran = transform.Find ("list/listPanel");
		UIPanel listPanel = listTran.gameObject.GetComponent<UIPanel> ();
		listPanel.depth = depth;
		listGrid = transform.Find ("list/listPanel/listGrid").gameObject.GetComponent<UIGrid> ();
		scrolView = transform.Find ("list/listPanel").gameObject.GetComponent<UIScrollView> ();

		timeTxt = transform.Find ("timeTxt").gameObject.GetComponent<UILabel> ();
		ybTxt = transform.Find ("activityId77/ybTxt").gameObject.GetComponent<UILabel> ();
		ybIcon = transform.Find ("activityId77/ybIcon");

		gridList = new List<RebateActivityGrid> ();
		activityDic = new Dictionary<uint, GameObject> ();
		activityIdList = new List<int>{77, 78, 79, 80};
		
		int id;
		GameObject gameObject;

		for (uint i = 0; i < 4; i++) {
			id = activityIdList [(int)i];
			gameObject = transform.Find ("activityId" + id).gameObject;
			gameObject.SetActive (false);
			activityDic.Add ((uint)id, gameObject);
			// Activity 80 gets no click handler, and OnClick has no branch for it either.
			if(id != 80){
				UIEventListener.Get (transform.Find("activityId"+id+"/btn").gameObject).onClick = OnClick;
			}
		}
	}

	//显示界面
	public override void Show ()
	{
		// data must be a boxed int equal to one of the ids in activityIdList. Any other value
		// fails the dictionary lookup.
		int index = (int)data;
		activityId = (uint)index;

		activityDic[activityId].SetActive (true);
		
		// The proxy is set up and its listeners added before the info request is sent, so the
		// reply reaches UpdateActivityInfo.
		RebateProxy.Instance.Setup();
		RebateProxy.Instance.AddEventListener("UPDATE_ACTIVITY_INFO", UpdateActivityInfo);
		RebateProxy.Instance.AddEventListener("UPDATAE_REWARD", UpdateReward);
		RebateProxy.Instance.ReqActivityInfo(activityId);

		ProtoManager.AddMsgListener<stNotifyItemAddInfo_SC> (OnGetNotifyItemListInfo);
		
		base.Show();
	}

	private void OnGetNotifyItemListInfo(BaseEvent e)
	{
		// Any item gain refetches the whole activity info, which then refills the rows.
		RebateProxy.Instance.ReqActivityInfo(activityId);
	}

	//隐藏界面
	public override void Hide ()
	{
		// Stops an in-progress timed fill before the proxy is disposed.
		SetTimeout.Clear (AddActivityGrid);
		RebateProxy.Instance.Dispose();
		RebateProxy.Instance.RemoveEventListener("UPDATE_ACTIVITY_INFO", UpdateActivityInfo);
		RebateProxy.Instance.RemoveEventListener("UPDATAE_REWARD", UpdateReward);

		ProtoManager.RemoveMsgListener<stNotifyItemAddInfo_SC> (OnGetNotifyItemListInfo);

		base.Hide();
	}

	//更新活动信息
	private void UpdateActivityInfo(BaseEvent be)
	{
		if(activityId == 77)	//只有id == 77时，才需要更新ybTxt，ybIcon
		{
			ybTxt.text = RebateProxy.Instance.ActivityInfo.count.ToString();
			// Places the icon 35 units to the right of the label's right edge. For example, a
			// label at x 100 with width 60 puts the icon at x 195.
			ybIcon.transform.localPosition = new Vector3(ybTxt.transform.localPosition.x + ybTxt.width + 35, -304, 0);
		}

		timeTxt.text = TimeUtil.ParseToDateString (RebateProxy.Instance.ActivityInfo.endtime);

		gridIndex = 0;
		// Cancels a fill still running from an earlier update, so two fill chains never advance
		// gridIndex together.
		SetTimeout.Clear (AddActivityGrid);
		RebateProxy.Instance.ActivityInfo.entries.Sort (SortList);	//对活动排序
		AddActivityGrid ();	//添加活动表格
	}

	//领取活动奖励后，更新相关奖励信息
	private void UpdateReward(BaseEvent be)
	{
		//重新设置相关奖励状态
		foreach (stActEntry info in RebateProxy.Instance.ActivityInfo.entries) {
			if(info.entryid == RebateProxy.Instance.RewardInfo.entryid)
			{
				// Writes the claimed state into the cached entry so the re-sort below moves it.
				info.state = RebateProxy.Instance.RewardInfo.state;
				ItemAlert.Show (SingletonInstance<RebateActivityXml>.Instance.GetRebateActivityModel((int)RebateProxy.Instance.ActivityInfo.funid, (int)info.entryid).itemList);
				SingletonInstance<SoundManager>.Instance.Play (307002);
				break;
			}
		}
		RebateProxy.Instance.ActivityInfo.entries.Sort (SortList);	//对活动重新排序

		// Rebinds only rows that already exist, in the new sorted order. No rows are created here.
		List<Transform> gridList = listGrid.GetChildList ();
		RebateActivityGrid grid;
		int gridLen = gridList.Count;
		int entryLen = RebateProxy.Instance.ActivityInfo.entries.Count;
		for (int i = 0; i < gridLen; i++) {
			grid = gridList [i].gameObject.GetComponent<RebateActivityGrid> ();
			if(i < entryLen ){
				grid.gameObject.SetActive (true);
				grid.ActEntry = RebateProxy.Instance.ActivityInfo.entries[i];	//更新、排序grid
			}
			else{
				grid.gameObject.SetActive (false);	//超出范围，则隐藏
			}
		}
	}

	//添加表格
	private void AddActivityGrid()
	{
		int gridLen = gridList.Count;
		RebateActivityGrid grid;

		// A pooled row is reused when one exists at this position, and otherwise a new row is
		// loaded, made draggable within the scroll view and appended.
		if (gridIndex < gridLen) {
			grid = gridList [gridIndex];
			grid.gameObject.SetActive (true);
		} else {
			GameObject gameObject = Main.Instance.StartLoadGrid ("ThanksgivingActivityGrid");
			UIDragScrollView uiDragScrollView = gameObject.AddComponent<UIDragScrollView> ();
			uiDragScrollView.scrollView = scrolView;
			grid = gameObject.AddComponent<RebateActivityGrid> ();
			listGrid.AddChild (grid.transform);
			gridList.Add (grid);	//添加表格
			listGrid.Reposition ();
			scrolView.ResetPosition ();
		}

		grid.ActEntry = RebateProxy.Instance.ActivityInfo.entries [gridIndex];

		gridIndex++;
		int entryLen = RebateProxy.Instance.ActivityInfo.entries.Count;
		// With fewer than four entries, all rows are bound synchronously by recursion. Otherwise
		// the first four are bound synchronously and each later one after a 0.01 second timeout.
		// For example, 6 entries bind rows 0 to 3 at once and rows 4 and 5 on two timeouts, and
		// the last call hides any pooled rows past the final entry.
		if (entryLen < ONE_PAGE_COUNT) {	//A
			if (gridIndex < entryLen) {
				AddActivityGrid ();	//添加表格
			} else {
				for (int i = gridIndex; i < gridLen; i++) {	//gridIndex >= entryLen
					(gridList [i]).gameObject.SetActive (false);
				}
			}
		} else {	//B
			if (gridIndex < ONE_PAGE_COUNT) {	//C
				AddActivityGrid ();	//添加表格
			} else if (gridIndex < entryLen) {
				SetTimeout.Start (AddActivityGrid, 0.01f, true);	//添加表格
			} else {
				for (int i = gridIndex; i < gridLen; i++) {	//gridIndex >= entryLen
					(gridList [i]).gameObject.SetActive (false);
				}
			}
		}
	}

	//对活动列表的排序
	private int SortList(stActEntry info1, stActEntry info2)
	{
		// Orders by mapped state ascending and then by entry id. Because state 1 maps to -1,
		// entries in state 1 come first. For example, entries with states 2, 1 and 0 sort to the
		// order 1, 0, 2.
		if (CheckState (info1.state) > CheckState (info2.state)) {
			return 1;
		} else if (CheckState (info1.state) < CheckState (info2.state)) {
			return -1;
		} else {
			if (info1.entryid > info2.entryid) {
				return 1;
			} else if (info1.entryid < info2.entryid) {
				return -1;			
			} else {
				return 1;
			}
		}
	}

	//对活动状态值的设置
	private int CheckState(uint state)
	{
		if (state == 1)
			return -1;
		else
			return (int)state;
	}

	//指引
	private void OnClick(GameObject go)
	{
		// Routes the button to the place where the chosen activity's target can be pursued.
		// Activity 78 first checks that the recruit feature is open.
		if (activityId == 77)	//累积充值元宝
		{
			PayManager.Pay ();
		}
		else if (activityId == 78)	//累积参与招募次数
		{
			if(AppOpenManager.Contains((int)AppType.CHOU_JIANG))
			{
				SceneManager.Instance.Load (40000, SceneEnum.RECRUIT);
			}
			else
			{
				PopGetItem.ShowSimplePop (AppOpenManager.GetAppNotOpenTips (17), 1.5f);
			}
		}
		else if (activityId == 79)	//累积购买宝石
		{
			ModuleManager.Show(ModuleEnum.UI_STORE);	//跳转商店
		}
	}
}
