/*
 * Builds the activity hall panel. On each show it loads a button template and clones one button
 * for every open app whose config parent is the ACTIVEC type, in sortIndex order. The clones go
 * into a ButtonGroup, and a selection there creates a page per app id or reuses a cached one.
 * Three dictionaries chain a 1-based button position to an app id, and the app id to its button
 * object and page. Red-point events from AppOpenManager add or remove badges on buttons between
 * the load callback and OnHide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivitiesPanel : AppModule
{
    /// <summary>
    /// When the grid holds this many buttons or fewer, scrolling is locked.
    /// </summary>
    private const int MAX_SHOW_COUNT = 8;

    private UIGrid listGrid;
    private UIScrollView scrollView;

    /// <summary>
    /// btnDic maps a 1-based button position to an app id, btnGoDic maps an app id to its button
    /// object, and pageDic maps an app id to its created page.
    /// </summary>
    Dictionary<int, int> btnDic;
    Dictionary<int, GameObject> btnGoDic;
    Dictionary<int, BasePage> pageDic;

    private ButtonGroup buttonGroup;

    /// <summary>
    /// The page currently shown; it is hidden before another one is shown.
    /// </summary>
    private BasePage basePage;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(this.transform, Hide);

        UIPanel panel = transform.Find("list/listPanel").gameObject.GetComponent<UIPanel>();
        // Places the list panel two depth steps above this panel so the buttons draw over its
        // background.
        panel.depth = gameObject.GetComponent<UIPanel>().depth + 2;

        listGrid = transform.Find("list/listPanel/listGrid").gameObject.GetComponent<UIGrid>();
        scrollView = transform.Find("list/listPanel").gameObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();

        transform.Find("bg/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动大厅");

        base.OnAwake();
    }
    protected override void OnShow()
    {
        // Recreated on every show, so button positions start again from 1 and no page is carried
        // over from the last show.
        btnGoDic = new Dictionary<int, GameObject>();
        pageDic = new Dictionary<int, BasePage>();
        btnDic = new Dictionary<int, int>();

        
        buttonGroup = new ButtonGroup();
        buttonGroup.OnSelect = this.OnSelect;
        buttonGroup.IsRepeatSelect = false;
        // Everything below runs only once the template has loaded, including registering the
        // red-point listeners.
        Main.Instance.StartLoad("TeamActiveGrid", (obj, str) =>
        {
            obj.transform.parent = transform;
            int btnIndex = 0;  
            int appid;

			// Sorts the shared appList in place with SortList, so buttons appear in ascending
			// sortIndex order.
			AppOpenManager.appList.Sort(SortList);
            foreach (var ID in AppOpenManager.appList)
            {
                appid = ID;
                AppOpenConf conf;
                // App ids with no config entry are skipped, as are ids whose parent is not the
                // activity-hall type.
                if (SingletonInstance<ConfigManager>.Instance.appOpenConfMap.ContainsKey(appid))
                {
                    conf = SingletonInstance<ConfigManager>.Instance.appOpenConfMap[appid];
                    if (conf.parentID == (int)APP_TYPE.APP_TYPE_ACTIVEC)
                    {
                        GameObject go =(GameObject)UnityEngine.Object.Instantiate(obj);
						// This quaternion is a 180° turn about Y. The opposite turn on nameTxt
						// cancels it, so the label's net rotation is identity while the button
						// itself is flipped.
						go.transform.localRotation = new Quaternion(0f, -1f, 0f, 0f);
						go.transform.Find("nameTxt").gameObject.transform.localRotation = new Quaternion(0f, 1f, 0f, 0f);
                        // Lets a drag that starts on a button scroll the list.
                        go.AddComponent<UIDragScrollView>().scrollView = scrollView;
                        listGrid.AddChild(go.transform);
                        NguiUtil.BringToTop(listGrid.gameObject, go);

                        if (AppOpenManager.IsHaveRedpint(appid))
                        {
                            go.AddComponent<RedPoint>();
                        }
                        if (AppOpenManager.IsShowNewAppTag(appid))
                        {
                            Transform newTag = go.transform.Find("new");
                            // The "new" tag gets its own position and rotation to suit the flipped
                            // button.
                            newTag.localPosition = new Vector3(83, 28, 0);
                            newTag.localRotation = Quaternion.Euler(-2, -180f, 30);
                            newTag.gameObject.SetActive(true);
                        }

                        buttonGroup.AddBtn(go, conf.name);
                        // Incremented before the Add, so keys start at 1, which is the index used
                        // by SelectButton(1) and OnSelect(1) below. A repeated app id in appList
                        // would make these Adds throw.
                        btnIndex++;
                        btnDic.Add(btnIndex, appid);
                        btnGoDic.Add(appid, go);
                    }
                }
            }
            // The template is only a source for clones and is destroyed once every button exists.
            GameObject.Destroy(obj);
            if (btnDic.Count > 0)
            {
                // Highlights the first button and opens its page by calling OnSelect directly.
                buttonGroup.SelectButton(1, false);
                OnSelect(1);
            }

            if (listGrid.GetChildList().Count <= MAX_SHOW_COUNT)
            {
                scrollView.movement = UIScrollView.Movement.Custom;
                // A zero custom movement vector stops the scroll view from moving when dragged.
                scrollView.customMovement = new Vector2(0, 0);
            }

            List<Transform> list = listGrid.GetChildList();
            int count = list.Count;
            // Entry animation: each button starts 1000 units below its slot and tweens back up.
            // Durations are 0.3 + 0.1·i, so they arrive in order; for example, the third button (i
            // = 2) takes 0.5 s.
            for(int i = 0; i < count; i++)
            {
                Vector3 pos = list[i].localPosition;
                list[i].localPosition = pos + new Vector3(0f, -1000f);
                float length = (float)(0.3 + i * 0.1);
                TweenPosition tween = TweenPosition.Begin(list[i].gameObject, length, pos);
                tween.method = UITweener.Method.EaseInOut;
            }
            AppOpenManager.AddEventListener(AppOpenEvent.ADD_RED_POINT, OnAddRedPoint);
            AppOpenManager.AddEventListener(AppOpenEvent.REMOVE_RED_POINT, OnRemoveRedPoint);
        }
            );
        base.OnShow();
    }
    /// <summary>
    /// Removes the listeners, hides every cached page and clears the cache, so the next show builds
    /// fresh pages.
    /// </summary>
    protected override void OnHide()
    {
        AppOpenManager.RemoveEventListener(AppOpenEvent.ADD_RED_POINT, OnAddRedPoint);
        AppOpenManager.RemoveEventListener(AppOpenEvent.REMOVE_RED_POINT, OnRemoveRedPoint);
        if (pageDic != null)
        {
            foreach (var kvp in pageDic)
            {
                kvp.Value.Hide();
            }
            pageDic.Clear();
        }
        base.OnHide();
    }

    /// <summary>
    /// Adds a badge only if the app has a button and none is present yet, so repeated events never
    /// stack badges.
    /// </summary>
    private void OnAddRedPoint(BaseEvent be)
    {
        int id = ((AppOpenEvent)be).AppId;
        if (btnGoDic.ContainsKey(id))
        {
            GameObject go = btnGoDic[id];
            RedPoint redPoint = go.GetComponent<RedPoint>();
            if (redPoint == null)
            {
                go.AddComponent<RedPoint>();
            }
        }
    }

    /// <summary>
    /// Removes the badge from the app's button; ids without a button are ignored.
    /// </summary>
    private void OnRemoveRedPoint(BaseEvent be)
    {
        int id = ((AppOpenEvent)be).AppId;
        if (btnGoDic.ContainsKey(id))
        {
            GameObject go = btnGoDic[id];
            if (go != null)
            {
                GameObject.Destroy(go.GetComponent<RedPoint>());
            }
        }
    }
	/// <summary>
	/// 按活动配置的排序值排序
	/// </summary>
	/// <param name="id1">Identifier1.</param>
	/// <param name="id2">Identifier2.</param>
	int SortList(int id1,int id2)
	{
		var confMap = SingletonInstance<ConfigManager>.Instance.appOpenConfMap;
		if (!confMap.ContainsKey(id1) || !confMap.ContainsKey(id2))
		{
			return confMap.ContainsKey(id1) ? -1 : (confMap.ContainsKey(id2) ? 1 : 0);
		}
		int lev1=SingletonInstance<ConfigManager>.Instance.appOpenConfMap [id1].sortIndex;
		int lev2=SingletonInstance<ConfigManager>.Instance.appOpenConfMap [id2].sortIndex;
		if (lev1 > lev2)
		{
			return 1;
		}
		else if (lev1 < lev2)
		{
			return -1;
		}
		return 1;
	}
    /// <summary>
    /// Hides the current page and marks the app's "new" tag as seen before showing anything. A
    /// cached page is shown again with Show(). Otherwise a page type is chosen from the app id and
    /// constructed under this panel's transform.
    /// </summary>
    private void OnSelect(int index)
    {
        if (basePage != null)
        {
            basePage.Hide();
        }
        int appId = btnDic[index];
        AppOpenManager.AlreadyShowNewAppTag(appId);
        Transform newTag = btnGoDic[appId].transform.Find("new");
        newTag.gameObject.SetActive(false);
        if (pageDic.ContainsKey(appId))
        {
            basePage = pageDic[appId];
            basePage.Show();
        }
        else
        {
            if (appId == 90)
            {
                basePage = new OpenServerFundPage(transform, PageType.OPEN_SERVER_FUND_PAGE);
            }
            else if (appId == 65)
            {
                basePage = new ConsumptionPage(transform, PageType.CONSUMPTION_PAGE);
            }
			else if (appId == 101)
			{
				basePage = new FightingRankPage (transform,PageType.FIGHTING_RANK_PAGE);
			}
			else if(appId == 91)
            { 
                basePage = new DayRechargePage(transform, PageType.DAY_RECHARGE_PAGE);
            }
            else if (appId == 63)
            {
                basePage = new SevenDaysActivePage(transform, PageType.SEVEN_DAYS_ACTIVE_PAGE);
            }
            else if (appId == 73 || appId == 74 || appId == 75)
            {
                basePage = new ThanksgivingActivityPage(transform, PageType.THANKSGIVING_ACTIVITY_PAGE);
            }
            else if (
                appId == (int)APP_TYPE.APP_TYPE_COT_REBATE ||
                appId == (int)APP_TYPE.APP_TYPE_CONSUME_REBATE ||
                appId == (int)APP_TYPE.APP_TYPE_SUMMON_REBATE ||
                appId == (int)APP_TYPE.APP_TYPE_NEW_BIE_REBATE)
            {
                // The four rebate types share one page class and receive the app id to tell them
                // apart.
                basePage = new RebateActivityPage(transform, PageType.REBATE_ACTIVITY_PAGE,  appId);
            }
            else if (appId == (int)APP_TYPE.APP_TYPE_FORGING_REBATE)
            {
                basePage = new ForgingRebatePage(transform, PageType.FORGING_REBATE_PAGE);
            }
            else if (appId == (int)APP_TYPE.APP_TYPE_STORE_RED_PACKET)
            {
                basePage = new StoreRedPacketPage(transform, PageType.STORE_RED_PACKET_PAGE);
            }
            else if (appId == (int)APP_TYPE.APP_TYPE_QUALITYRWDRANK)
            {
                basePage = new QualitifyRewardRankPage(transform, PageType.QUALITIFY_REWARD_RANK_PAGE);
            }
            else if (appId == (int)APP_TYPE.APP_TYPE_RECHARGE_REBATE)
            {
                basePage = new RechargeRebatePage(transform, PageType.RECHARGE_REBATE_PAGE);
            }
            else if (appId == (int)APP_TYPE.APP_TYPE_DAILY_ONLINE_GIFT)
            {
                basePage = new DailyOnlineGiftPage(transform, PageType.DAILY_ONLINE_GIFT_PAGE);
            }
            else if (appId == (int)APP_TYPE.APP_TYPE_CUMULATIVE_RECHARGE)
            {
                basePage = new CumulativeRechargePage(transform, PageType.CUMULATIVE_RECHARGE_PAGE);
            }
            else if (appId == (int)APP_TYPE.APP_TYPE_BARGAIN_PRICE)
            {
                basePage = new BargainPricePage(transform, PageType.BARGAIN_PRICE_PAGE);
            }
            else if (appId == (int)APP_TYPE.APP_TYPE_DAILY_RECHARGE)
            {
                basePage = new DailyRechargePage(transform, PageType.DAILY_RECHARGE_PAGE);
            }
            else if (appId == (int)APP_TYPE.APP_TYPE_SERVICE_COMBINE_ACTIVITY)
            {
                basePage = new ServiceCombinePage3(transform, PageType.SERVICE_COMBINE_ACTIVITY_PAGE3);
            }
            // Caches the created page under its app id, so the next selection of that button takes
            // the Show() branch above.
            if (basePage != null)
            {
                pageDic.Add(appId, basePage);
            }
        }
    }
}

/// <summary>
/// String identifiers for page kinds, passed to each page constructor in OnSelect.
/// </summary>
public class PageType
{
    public const string CONSUMPTION_PAGE = "ConsumptionPage";
    public const string OPEN_SERVER_FUND_PAGE = "OpenServerFundPage";
    public const string FIGHTING_RANK_PAGE = "FightingRankPage";
    public const string DAY_RECHARGE_PAGE = "DayRechargePage";
    public const string SEVEN_DAYS_ACTIVE_PAGE = "SevenDaysActivePage";
    public const string THANKSGIVING_ACTIVITY_PAGE = "ThanksgivingActivityPage";
    public const string REBATE_ACTIVITY_PAGE = "RebateActivityPage";
    public const string FORGING_REBATE_PAGE = "ForgingRebatePage";
    public const string STORE_RED_PACKET_PAGE = "StoreRedPacketPage";
    public const string QUALITIFY_REWARD_RANK_PAGE = "QualitifyRewardRankPage";
    public const string RECHARGE_REBATE_PAGE = "RechargeRebatePage";
    public const string DAILY_ONLINE_GIFT_PAGE = "DailyOnlineGiftPage";
    public const string DAILY_RECHARGE_PAGE = "DailyRechargePage";
    public const string BARGAIN_PRICE_PAGE = "BargainPricePage";
    public const string CUMULATIVE_RECHARGE_PAGE = "CumulativeRechargePage";
    public const string SERVICE_COMBINE_ACTIVITY_PAGE3 = "SERVICE_COMBINE_ACTIVITY_PAGE3";
}
