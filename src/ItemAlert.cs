/*
 * Shows reward-style alerts for lists of items, one alert at a time, through a static queue. Show
 * cuts a list longer than maxShowItem into a first batch to display and a remainder to queue. It
 * also queues whole batches while an alert is open, and otherwise loads the module and hands the
 * batch to ShowAlert. ShowAlert fades the panel in and schedules Tween, whose two moving objects
 * drive FixedUpdate's widening of the grid's clip region, and onTweenComplete then fills the grid.
 * Closing through the button or the mask clears isShow and calls Next, which shows the oldest
 * queued batch.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemAlert : AppModule {
	private static readonly int maxShowItem = 10;
	private UIGrid itemListGridContainer;
	private Transform confirmBtnTf;
	private UIPanel girdPanel;
	private UIPanel alertPanel;
	private UIPanel maskPanel;
	private GameObject leftMove;
	private GameObject rightMove;
	private GameObject reward;
	private List<ItemInfo> itemList;
	private int depth;
	private readonly int defaultMaskHeight = 670;
	private Vector4 clipRange = Vector4.zero;
	private Vector4 finalClipRange = new Vector4(0, 0, 988, 670);

	/// <summary>
	/// Added to the alert depth of each newly loaded alert and raised after each load, so later
	/// alerts sit above earlier ones.
	/// </summary>
	private static int startAddDepth = 1;
    /// <summary>
    /// Batches waiting for the current alert to close; Next takes them from the front.
    /// </summary>
    private static List<List<ItemInfo>> itemAlertInfoList = new List<List<ItemInfo>>();
    private static bool isShow = false;
	/// <summary>
	/// Copies the list first because onTweenComplete clears the list it was given, so the caller's
	/// list stays intact.
	/// </summary>
	public static void ShowCloneItemList(List<ItemInfo> itemList) {
		List<ItemInfo> clone = new List<ItemInfo> ();
		clone.AddRange (itemList);
		Show (clone);
	}
	public static void Show (List<ItemInfo> itemList) {
		if (itemList != null && itemList.Count > 0) {
            // Example with 25 items: items 10 to 24 are queued and items 0 to 9 are shown. When
            // that alert closes, Next passes the 15 queued items back here, which queues items 20
            // to 24 and shows items 10 to 19.
            if (itemList.Count > maxShowItem)
            {
                ItemInfo[] array = itemList.ToArray();
                List<ItemInfo> secondList = new List<ItemInfo>(GeneralUtils.Slice(array, maxShowItem));
                itemAlertInfoList.Add(secondList);

                List<ItemInfo> list = new List<ItemInfo>(GeneralUtils.Slice(array, 0, maxShowItem));
                Show(list);
            }
            else
            {
                if (!isShow)
                {
                    // OnAwake and ShowAlert set isShow once the module exists, so later calls
                    // queue their batch instead of loading another alert.
                    Main.Instance.StartLoad(ModuleEnum.UI_ItemAlert.ToString(), (go, name) =>
                    {
                        ItemAlert itemAlert = (ItemAlert)go.GetComponent<AppModule>();
                        itemAlert.ShowAlert(itemList);
                        startAddDepth++;
                    });
                }
                else
                {
                    itemAlertInfoList.Add(itemList);
                }
            }
		}
	}
	public static void Show(uint itemId, uint itemCount)
	{
		List<ItemInfo> items = new List<ItemInfo>();
		ItemInfo item = new ItemInfo((int) itemId, (int) itemCount);
		items.Add(item);
		Show(items);
	}

    private static void Next()
    {
        if (itemAlertInfoList.Count > 0)
        {
            List<ItemInfo> infoList = itemAlertInfoList[0];
            itemAlertInfoList.RemoveAt(0);
            Show(infoList);
        }
    }

	protected override void OnAwake () {
		
		itemListGridContainer = transform.Find("MaskClip/GridContainer").gameObject.GetComponent<UIGrid>();
		confirmBtnTf = transform.Find ("OKBtn");
		confirmBtnTf.gameObject.SetActive (false);
		reward = transform.Find ("Reward").gameObject;
		leftMove = transform.transform.Find ("LeftMove").gameObject;
		rightMove = transform.transform.Find ("RightMove").gameObject;
		//中间的面板
		alertPanel = gameObject.GetComponent<UIPanel> ();
		//用于限制点击事件的面板
		maskPanel = transform.Find ("Mask").GetComponent<UIPanel>();
		GameObject mask = maskPanel.transform.Find ("Mask").gameObject;
		UIEventListener.Get (mask).onClick = ClosePanel;
		//道具Grid的父对象的MASK
		girdPanel = transform.Find ("MaskClip").GetComponent<UIPanel>();
		// Stacks the three panels downward from the alert: with an alert depth of 100 and
		// startAddDepth 1, the alert gets 101, the item grid 100 and the click-blocking mask 99.
		alertPanel.depth = ModuleManager.AlertDepth + startAddDepth;
		girdPanel.depth = alertPanel.depth - 1;
		maskPanel.depth = girdPanel.depth - 1;
		depth = gameObject.GetComponent<UIPanel> ().depth;
		UIEventListener.Get (confirmBtnTf.gameObject).onClick = ClosePanel;
		base.OnAwake ();
        isShow = true;
	}
  
	protected override void OnDestroy()
	{
		isShow = false;
		// Cancels pending Tween and onTweenComplete callbacks so they do not run on a destroyed
		// module.
		SetTimeout.Clear (onTweenComplete);
		SetTimeout.Clear (Tween);
		base.OnDestroy();
	}
	public override void Hide () {
		ModuleManager.DispathcEvent(new ModuleEvent("hide", ModuleEnum.UI_ItemAlert));
		base.Hide ();
		// Also cancels pending animation steps so a hidden alert does not fill its grid later.
		SetTimeout.Clear (onTweenComplete);
		SetTimeout.Clear (Tween);
	}
	public void ShowAlert(List<ItemInfo> data, System.Action onOk = null) {
		ModuleManager.DispathcEvent(new ModuleEvent("show", ModuleEnum.UI_ItemAlert));
        isShow = true;
        Show();
		confirmBtnTf.gameObject.SetActive (false);
		itemList = data;
		
		// Sets the clip height to the default; the clip width is driven each FixedUpdate from the
		// moving objects.
		clipRange.w = defaultMaskHeight;
		girdPanel.baseClipRegion = clipRange;
		//将奖励图标关闭
		reward.SetActive (false);
		// Alpha drops to 0 at once and then tweens to 1 over 0.3 seconds, while Tween starts 0.1
		// seconds later.
		TweenAlpha.Begin (gameObject, 0, 0);
		SetTimeout.Start(Tween,0.1f);
		TweenAlpha.Begin (gameObject, 0.3f, 1);
	}

	//通过iTween动画将两个Sprite由中间移动到两边
	private void Tween () {
		//从中间移动到两边
		iTween.MoveTo (leftMove, iTween.Hash("position", new Vector3 (-542, 0, 0), "time", 1f, "islocal", true));
		iTween.MoveTo (rightMove, iTween.Hash("position", new Vector3 (542, 0, 0), "time", 1f, "islocal", true));
		//等待
		SetTimeout.Start (onTweenComplete,0.3f);
	}
	//动画结束后调用这个方法
	private void onTweenComplete(){
		//打开背景的图标
		reward.SetActive (true);
		confirmBtnTf.gameObject.SetActive (true);

		reward.transform.localScale = Vector3.zero;
		iTween.ScaleTo(reward, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.1F));
		//将道具Grid加载到父节点
		for (int index = 0; index < itemList.Count; index++) {
			ItemGrid itemGrid = ItemGrid.GetItemGrid ();
			itemGrid.Info = itemList [index];
            itemGrid.IsShowName = true;
			itemListGridContainer.AddChild (itemGrid.transform);
			UIEventListener.Get (itemGrid.gameObject).onClick = OnItemClick;
			// Each item grid is raised to the top of this panel's drawing order so it renders
			// inside the alert.
			NguiUtil.BringToTop(this.gameObject, itemGrid.gameObject);
		}
		itemListGridContainer.Reposition ();
		// Empties the list that was passed to Show once its grids exist.
		itemList.Clear ();
	}
	private void FixedUpdate() {
		//动画执行过程中不断改变mask 的大小，动态截取道具grid容器
		clipRange.z = rightMove.transform.position.x - leftMove.transform.position.x;
		girdPanel.baseClipRegion = clipRange;
	}
	
	//道具点击监听
	private void OnItemClick(GameObject obj){
		ItemGrid itemGrid = obj.GetComponent<ItemGrid>();
		if(itemGrid.Info!=null){
			ItemTips.Show(itemGrid.Info.ID,null);
		}
	}
	
	//关闭面板事件
	private void ClosePanel(GameObject go){
		// Serves both the OK button and the mask. isShow must be false before Next, so that Show
		// displays the next batch instead of queuing it again.
		OnClose ();
	    isShow = false;
        Next();
	}
}
