/*
 * Drives the hero management screen: a horizontal strip of hero cards, a preview of the selected
 * hero, and five switchable detail pages. OnShow subscribes to socket and manager events, hides
 * the panel behind a loading alarm and requests the hero list. OnHeroPartUpdate later reveals the
 * panel, picks the current hero and fills the strip through RefreshHeroList, UpdateHeroInfo and
 * the recursive AddGrids. Selection flows through SetCurrentInfo, which pushes the hero to every
 * cached page, and then RefreshCurrentHero, which redraws the preview, the card highlights and the
 * red points. Top and sub tab buttons filter the strip by all heroes, by type or by pursue state,
 * and OnHide unsubscribes and resets the selection state.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroPanel : AppModule
{
	/// <summary>
	/// Values 0 to 4 double as tagGroup indexes. SwitchTag casts the selected tag index straight to
	/// this enum, and OnShow, RefreshRedPoint and the guide setup address tagGroup.ItemList[1..4]
	/// in the same order, so reordering the members shifts all of them.
	/// </summary>
	public enum HeroPageIndex
	{
		shengji,
		jineng,
		shengjie,
		shengxing,
		xiulian
	}

	private const int MAX_SHOW_NUM = 10;

	private const int ALL = 1;

	private const int DING_WEI = 2;

	private const int ZHUI_JI = 3;

	private const int ZHUI_JI_X = 790;

	/// <summary>
	/// X positions of the three top tab buttons, in order. ChangeToShowAll restores them, and the
	/// type and pursue modes place the sub tab strip 160 to the right of one of them.
	/// </summary>
	private List<int> topTabBtnPosX;

	/// <summary>
	/// Titles for the three top tab buttons. dingWeiNameList and zhuiJiNameList hold the three sub
	/// tab titles for top tabs 2 and 3.
	/// </summary>
	private List<string> btnNameList;

	private List<string> dingWeiNameList;

	private List<string> zhuiJiNameList;

	private Transform heroPanelTf;

	private Transform subTabBtnsTf;

	private NavigateGroup tagGroup;

	private Avatar avatar;

	private NguiParticle avatarParticle;

	private NguiParticle gridParticle;

	private UIScrollView scrollView;

	/// <summary>
	/// Mixed list of HeroInfo entries (owned heroes) and HeroConf entries (unowned heroes whose
	/// chips are enough to recruit). The grid at each index in heroGridList shows the entry at the
	/// same index.
	/// </summary>
	private List<object> heroInfoList;

	/// <summary>
	/// Hero IDs in the order produced by the last sorted RefreshHeroList. SortInfoListByID orders
	/// later unsorted refreshes by position in this list.
	/// </summary>
	private List<int> idList;

	/// <summary>
	/// Indicator objects for hero types 1 to 3. RefreshCurrentHero activates only the one matching
	/// the current hero's type.
	/// </summary>
	private List<GameObject> heroTypeGoList;

	/// <summary>
	/// Pool of card grids under heroPanelTf. AddGrids reuses them by index and creates new ones
	/// only when the list is longer; extra grids are hidden, not destroyed.
	/// </summary>
	private List<HeroGrid> heroGridList;

	/// <summary>
	/// For each owned hero, the distinct nonzero pursue types of its skills. InitChaseStateList
	/// builds it and GetHeroListByState reads it.
	/// </summary>
	private Dictionary<HeroInfo, List<int>> chaseStateMap;

	/// <summary>
	/// The selected hero. SetCurrentInfo keeps this same reference when a hero with the same ID is
	/// set again.
	/// </summary>
	private HeroInfo currentInfo;

	/// <summary>
	/// HeroID whose avatar and face were last loaded. RefreshCurrentHero reloads them only when
	/// currentInfo.HeroID differs, and it is reset to 0 on hide so the next show reloads.
	/// </summary>
	private int currentHeroID;

	/// <summary>
	/// Active top tab (1 all, 2 type, 3 pursue). It is 0 after hide so that the next
	/// OnSelectTopTabBtn(1) passes its change check.
	/// </summary>
	private int curTopTabIndex;

	private int curSubTabIndex;

	private GuideInfo tabGuideInfo;

	private GuideInfo tabGuideInfo4;

	private GuideInfo tabGuideInfo2;

	private GuideInfo tabGuideInfo3;

	private ButtonGroup topTabBtnGroup;

	private ButtonGroup subTabBtnGroup;

	private HeroSigns heroSigns;

	private GameObject changeFaceBtn;

	private GameObject timeSprite;

	private ChangeFace changeFace;

	/// <summary>
	/// Detail pages, created on first use by GetHeroPage and kept for the panel's life, keyed by
	/// page type.
	/// </summary>
	private Dictionary<HeroPageIndex, BaseHeroPage> heroPageList;

	private BaseHeroPage currentHeroPage;

	/// <summary>
	/// Level of the hero last passed to SetCurrentInfo. OnCmd_5010 compares the new level with it
	/// to decide whether to play the level-up effects.
	/// </summary>
	private int lastHeroLevel;

	private HeroGrid currentHeroGrid;

	private GuideInfo guideInfoLxf;

	private GuideInfo guideInfo;

	/// <summary>
	/// Set once the star-up guide marker has been attached to a grid. Nothing in this class clears
	/// it, so the marker is attached at most once per panel instance.
	/// </summary>
	private bool isAddStarUpGuide;

	/// <summary>
	/// Grid targeted by the delayed AddGuideInfo call, which is the first grid filled while a
	/// function guide runs. _guideHeroGridLxf is the hero 1001 grid targeted by AddGuideInfoLxf.
	/// </summary>
	private HeroGrid _guideHeroGrid;

	private HeroGrid _guideHeroGridLxf;

	/// <summary>
	/// Builds the fixed tab positions and localized button titles. Each list has three entries to
	/// match the three buttons in each ButtonGroup.
	/// </summary>
	public HeroPanel()
	{
		List<int> list = new List<int>();
		list.Add(0);
		list.Add(180);
		list.Add(360);
		topTabBtnPosX = list;
		List<string> nameList = new List<string>();
		nameList.Add(LanguageXml.GetLanguage("全部"));
		nameList.Add(LanguageXml.GetLanguage("定位"));
		nameList.Add(LanguageXml.GetLanguage("追击"));
		btnNameList = nameList;
		nameList = new List<string>();
		nameList.Add(LanguageXml.GetLanguage("攻"));
		nameList.Add(LanguageXml.GetLanguage("防"));
		nameList.Add(LanguageXml.GetLanguage("辅"));
		dingWeiNameList = nameList;
		nameList = new List<string>();
		nameList.Add(LanguageXml.GetLanguage("天"));
		nameList.Add(LanguageXml.GetLanguage("地"));
		nameList.Add(LanguageXml.GetLanguage("人"));
		zhuiJiNameList = nameList;
	}

	protected override void OnAwake()
	{
		heroPageList = new Dictionary<HeroPageIndex, BaseHeroPage>();
		// Marks the module as cached, GC-tried and shown with the open effect, and tells the base
		// to stop tracking and to hide the player while the panel is visible.
		base.isNeedCache = (base.isTryGC = (base.isShowOpenEffect = true));
		base.isStopTracking = (base.isHidePlayerWhenShow = true);
		CloseButton.AddCloseButton(base.transform, Hide);
		heroPanelTf = base.transform.Find("list/heroPanel");
		scrollView = heroPanelTf.gameObject.GetComponent<UIScrollView>();
		changeFaceBtn = base.transform.Find("changeFaceBtn").gameObject;
		timeSprite = base.transform.Find("timeSprite").gameObject;
		base.transform.Find("bg/tujianSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("已收集");
		UIEventListener.Get(base.transform.Find("bg/tujianSprite").gameObject).onClick = OnTujianClick;
		tagGroup = CommonUtil.GetComponent<NavigateGroup>(base.transform, "tagGroup");
		tagGroup.OnSelect = SwitchTag;
		heroTypeGoList = new List<GameObject>();
		// Type indicators type1..type3 start hidden. Each one's list index is its type minus 1.
		for (int i = 1; i <= 3; i++)
		{
			GameObject gameObject = base.transform.Find("preview/heroTypeGo/type" + i).gameObject;
			gameObject.SetActive(false);
			heroTypeGoList.Add(gameObject);
		}
		subTabBtnsTf = base.transform.Find("heroSortBtns/subTabBtns");
		topTabBtnGroup = new ButtonGroup();
		topTabBtnGroup.OnSelect = OnSelectTopTabBtn;
		// Each group takes three buttons from its container. OnShow selects top button 1 and
		// OnSelectTopTabBtn treats 1 as the all-heroes mode.
		topTabBtnGroup.AddBtnByGroup(base.transform.Find("heroSortBtns").gameObject, 3);
		topTabBtnGroup.UpdateTitle(btnNameList);
		subTabBtnGroup = new ButtonGroup();
		subTabBtnGroup.OnSelect = OnSelectSubTabBtn;
		subTabBtnGroup.AddBtnByGroup(subTabBtnsTf.gameObject, 3);
		heroSigns = new HeroSigns(base.transform.Find("preview/signContainer"), base.transform.Find("preview/signTip"));
		chaseStateMap = new Dictionary<HeroInfo, List<int>>();
		heroInfoList = new List<object>();
		heroGridList = new List<HeroGrid>();
	}

	/// <summary>
	/// Returns the cached page for index after calling Show on it, or creates a new page,
	/// initializes it with currentInfo and caches it. A new page only gets Init. An unrecognised
	/// index pops a message and returns null.
	/// </summary>
	private BaseHeroPage GetHeroPage(HeroPageIndex index)
	{
		BaseHeroPage baseHeroPage = null;
		if (heroPageList.ContainsKey(index))
		{
			baseHeroPage = heroPageList[index];
			baseHeroPage.Show();
		}
		else
		{
			switch (index)
			{
			case HeroPageIndex.shengji:
				baseHeroPage = new HeroShengjiPage();
				break;
			case HeroPageIndex.jineng:
				baseHeroPage = new HeroJinengPage();
				break;
			case HeroPageIndex.shengxing:
				baseHeroPage = new HeroShengxingPage();
				break;
			case HeroPageIndex.shengjie:
				baseHeroPage = new HeroShengjiePage();
				break;
			case HeroPageIndex.xiulian:
				baseHeroPage = new HeroXiulianPage();
				break;
			default:
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("无法识别的HeroPageIndex ") + index, 1.5f);
				break;
			}
			if (baseHeroPage != null)
			{
				// currentInfo may still be null on the first OnShow, because the hero list arrives
				// later. SetCurrentInfo pushes the hero to every cached page once it is chosen.
				baseHeroPage.Init(index, base.transform, currentInfo);
				heroPageList.Add(baseHeroPage.Type, baseHeroPage);
			}
		}
		return baseHeroPage;
	}

	protected override void OnShow()
	{
		// Five tag labels in enum order, joined by '|'.
		tagGroup.Labels = LanguageXml.GetLanguage("升级") + "|" + LanguageXml.GetLanguage("技能") + "|" + LanguageXml.GetLanguage("升阶") + "|" + LanguageXml.GetLanguage("升星") + "|" + LanguageXml.GetLanguage("修炼");
		// The panel stays inactive behind the loading alarm until OnHeroPartUpdate reactivates it,
		// once a hero-part item update arrives with a non-empty hero list.
		base.gameObject.SetActive(false);
		changeFace = new ChangeFace(changeFaceBtn, timeSprite, new Vector3(-838f, -148f, 0f), new Vector3(-668f, -148f, 0f), true);
		LoadingAlert.ShowAlarm(string.Empty, true, 0, true);
		SocketManager.AddCmdListener(5006u, OnCmd_5006);
		SocketManager.AddCmdListener(5010u, OnCmd_5010);
		ItemManager.AddEventListener("ItemUpdate", OnHeroPartUpdate);
		HeroManager.AddEventListener("update", OnHeroUpdate);
		// Requests the hero list. OnHeroUpdate, subscribed just above to "update", asks
		// ItemManager to refresh hero-part items, and the "ItemUpdate" handler OnHeroPartUpdate
		// then fills the panel.
		HeroManager.UpdateList();
		ItemManager.AddEventListener("ItemUpdate", OnChange);
		ItemManager.AddEventListener("ItemChange", OnChange);
		SocketManager.AddCmdListener(5026u, OnChange);
		SocketManager.AddCmdListener(5027u, OnChange);
		// Greys tags 3, 2 and 4 when their feature is closed. SwitchTag blocks the same tags using
		// the same app types.
		NguiUtil.SetGrey(tagGroup.ItemList[3].gameObject, !AppOpenManager.Contains((int)AppType.HERO_UP_STAR));
		NguiUtil.SetGrey(tagGroup.ItemList[2].gameObject, !AppOpenManager.Contains((int)AppType.HERO_UP_QUALITY));
		NguiUtil.SetGrey(tagGroup.ItemList[4].gameObject, !AppOpenManager.Contains((int)AppType.HERO_XIU_LIAN));
		// Guide markers are added to the tag objects only once and then reused. Only their click
		// flags are reset on every show.
		if (tabGuideInfo == null)
		{
			tabGuideInfo = base.transform.Find("tagGroup/1").gameObject.AddComponent<GuideInfo>();
			tabGuideInfo.id = 20011;
			tabGuideInfo.transform = base.transform.Find("tagGroup/1").gameObject.transform;
		}
		tabGuideInfo.isClick = false;
		if (tabGuideInfo4 == null)
		{
			tabGuideInfo4 = tagGroup.ItemList[4].gameObject.AddComponent<GuideInfo>();
			tabGuideInfo4.id = 50051;
			tabGuideInfo4.transform = tagGroup.ItemList[4].gameObject.transform;
		}
		tabGuideInfo4.isClick = false;
		if (tabGuideInfo2 == null)
		{
			tabGuideInfo2 = tagGroup.ItemList[3].gameObject.AddComponent<GuideInfo>();
			tabGuideInfo2.id = 50061;
			tabGuideInfo2.transform = tagGroup.ItemList[3].gameObject.transform;
		}
		tabGuideInfo2.isClick = false;
		if (tabGuideInfo3 == null)
		{
			tabGuideInfo3 = tagGroup.ItemList[2].gameObject.AddComponent<GuideInfo>();
			tabGuideInfo3.id = 50071;
			tabGuideInfo3.transform = tagGroup.ItemList[2].gameObject.transform;
		}
		tabGuideInfo3.isClick = false;
		if (data == null)
		{
			tagGroup.SelectIndex = 0;
			SwitchTag(0);
		}
		else
		{
			HeroPanelData heroPanelData = (HeroPanelData)data;
			// The data tag is 1-based while tag indexes are 0-based. For example, tag 3 selects
			// index 2, and tag 0 gives -1, which is clamped to 0.
			int tagIndex = (int)(heroPanelData.tag - 1);
			tagIndex = ((tagIndex < 0) ? 0 : tagIndex);
			tagGroup.SelectIndex = tagIndex;
			SwitchTag(tagIndex);
		}
		// Resets the top tab layout and then forces the all-heroes list. curTopTabIndex is 0 here,
		// so OnSelectTopTabBtn(1) passes its change check.
		ChangeToShowAll();
		topTabBtnGroup.SelectButton(1, false);
		OnSelectTopTabBtn(1);
	}

	protected override void OnDestroy()
	{
		topTabBtnGroup.Dispose();
		subTabBtnGroup.Dispose();
		chaseStateMap.Clear();
		base.OnDestroy();
	}

	protected override void OnHide()
	{
		HeroManager.RemoveEventListener("update", OnUpdateHeroList);
		SocketManager.RemoveCmdListener(5006u, OnCmd_5006);
		SocketManager.RemoveCmdListener(5010u, OnCmd_5010);
		SocketManager.RemoveCmdListener(5026u, OnChange);
		SocketManager.RemoveCmdListener(5027u, OnChange);
		HeroManager.RemoveEventListener("update", OnHeroUpdate);
		ItemManager.RemoveEventListener("ItemUpdate", OnHeroPartUpdate);
		ItemManager.RemoveEventListener("ItemUpdate", OnChange);
		ItemManager.RemoveEventListener("ItemChange", OnChange);
		// Destroys the grid guide markers added during function guides. Unity's overloaded null
		// comparison then treats these fields as null, so AddGrids and AddGuideInfo add fresh
		// markers next time.
		Object.DestroyImmediate(guideInfo);
		Object.DestroyImmediate(guideInfoLxf);
		currentInfo = null;
		currentHeroID = 0;
		curTopTabIndex = 0;
		curSubTabIndex = 0;
		changeFace.Hide();
		// Iterates over a snapshot copy of the cached pages, because a dictionary may not be
		// modified while it is being enumerated.
		List<BaseHeroPage> list = new List<BaseHeroPage>(heroPageList.Values);
		using (List<BaseHeroPage>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				BaseHeroPage page = enumerator.Current;
				page.OnHide();
			}
		}
	}

	private void OnHeroUpdate(BaseEvent e)
	{
		ItemManager.UpdateList(ItemEnum.HERO_PART);
	}

	/// <summary>
	/// Acts only on hero-part item updates, only when at least one hero exists, and only while the
	/// panel is not hidden.
	/// </summary>
	private void OnHeroPartUpdate(BaseEvent e)
	{
		ItemEvent itemEvent = (ItemEvent)(object)e;
		if (itemEvent.ItemType != ItemEnum.HERO_PART || HeroManager.GetList().Count == 0 || base.IsHide)
		{
			return;
		}
		base.gameObject.SetActive(true);
		LoadingAlert.HideAlarm();
		// With open data and no selection yet, selects the requested hero, or the first listed
		// hero when heroID is 0.
		if (data != null && currentInfo == null)
		{
			HeroPanelData heroPanelData = (HeroPanelData)data;
			SetCurrentInfo((heroPanelData.heroID != 0) ? HeroManager.GetInfo(heroPanelData.heroID) : HeroManager.GetList()[0]);
		}
		// Only the all tab (1) also adds recruitable unowned heroes.
		if (curTopTabIndex == 1)
		{
			RefreshHeroList(HeroManager.GetList(), true, true);
		}
		else
		{
			RefreshHeroList(HeroManager.GetList(), true);
		}
		RefreshCurrentHero();
	}

	private void OnCmd_5006(BaseEvent e)
	{
		SocketEvent socketEvent = (SocketEvent)(object)e;
		// Shows the error carried by command 5006.
		Cmd_5006 cmd = new Cmd_5006(socketEvent.Data);
		Alarm.Show(cmd.GetError());
	}

	private void OnCmd_5010(BaseEvent e)
	{
		SocketEvent socketEvent = (SocketEvent)(object)e;
		Cmd_5010 cmd = new Cmd_5010(socketEvent.Data);
		// Unity's overloaded == reports a destroyed component as null, so a reply arriving after
		// the panel is destroyed does nothing more.
		if (this == null)
		{
			return;
		}
		// Branches on the reply type. Each branch clears its fast-help shortcut and sets the
		// returned hero as current, with effects and sounds that differ per type.
		if (cmd.Type == 1)
		{
			FastHelpManager.DispathcEvent(new FastHelpEvent("clearShortCut", FastHelpManager.ShortcutType.HEOR_FRAG));
			SetCurrentInfo(cmd.Info);
			RefreshHeroList(HeroManager.GetList(), true, true);
			SingletonInstance<SoundManager>.Instance.Play(203001);
		}
		else if (cmd.Type == 2)
		{
			FastHelpManager.DispathcEvent(new FastHelpEvent("clearShortCut", FastHelpManager.ShortcutType.HERO_UP_LV));
			// Compared before SetCurrentInfo overwrites lastHeroLevel. Effects play only on an
			// actual level gain, such as 9 to 10, and not when the level is unchanged.
			if (cmd.Info.Level > lastHeroLevel)
			{
				PlayAvatarEffect();
				PlayGridEffect();
				SingletonInstance<SoundManager>.Instance.Play(203001);
			}
			SetCurrentInfo(cmd.Info);
		}
		else if (cmd.Type == 3)
		{
			FastHelpManager.DispathcEvent(new FastHelpEvent("clearShortCut", FastHelpManager.ShortcutType.HERO_UP_STAR));
			SetCurrentInfo(cmd.Info);
			PlayAvatarEffect();
			PlayGridEffect();
			SingletonInstance<SoundManager>.Instance.Play(203002);
		}
		else if (cmd.Type == 4)
		{
			FastHelpManager.DispathcEvent(new FastHelpEvent("clearShortCut", FastHelpManager.ShortcutType.HERO_ADVANCE));
			PlayAvatarEffect();
			PlayGridEffect();
			SingletonInstance<SoundManager>.Instance.Play(203003);
			SetCurrentInfo(cmd.Info);
			// Keeps the clicked grid in step with the reply. A different hero replaces its Info,
			// while the same ID calls Clone instead of swapping the reference.
			if (currentHeroGrid != null)
			{
				if (currentHeroGrid.Info == null || currentHeroGrid.Info.ID != cmd.Info.ID)
				{
					currentHeroGrid.Info = cmd.Info;
				}
				else
				{
					cmd.Info.Clone(currentHeroGrid.Info);
				}
			}
		}
		// After every type, redraws the preview, broadcasts UPDATE_CURRENT_HERO with the returned
		// hero and refreshes the red points.
		RefreshCurrentHero();
		HeroManager.DispathcEvent(new BaseEvent("UPDATE_CURRENT_HERO", cmd.Info));
		OnChange();
	}

	private void OnUpdateHeroList(BaseEvent obj)
	{
		// Looks up the hero by currentHeroID and reselects it if found.
		HeroInfo info = HeroManager.GetInfo(currentHeroID);
		if (info != null)
		{
			SetCurrentInfo(info);
		}
	}

	/// <summary>
	/// An owned card selects its hero. An unowned card offers recruitment if the chip count for its
	/// base star is held, and otherwise shows a shortage alarm. In every case the clicked grid
	/// becomes currentHeroGrid.
	/// </summary>
	private void OnHeroClick(GameObject obj)
	{
		UpdateGuideInfo(obj);
		HeroGrid card = obj.GetComponent<HeroGrid>();
		if (card.Info != null)
		{
			if (card.Info != currentInfo)
			{
				SetCurrentInfo(card.Info);
				// Points the grid at currentInfo so it shares the panel's reference.
				// SetCurrentInfo keeps the older object when the IDs match.
				card.Info = currentInfo;
				RefreshCurrentHero();
			}
		}
		else if (ItemManager.Contains(card.Conf.chipId, HeroShengxingXML.GetShengxingConf(card.Conf.baseStar).itemCnt))
		{
			string content = LanguageXml.GetLanguage("花费") + HeroShengxingXML.GetShengxingConf(card.Conf.baseStar).itemCnt + LanguageXml.GetLanguage("个") + SingletonInstance<ConfigManager>.Instance.itemConfMap[card.Conf.chipId].Name + LanguageXml.GetLanguage("招募") + card.Conf.name + LanguageXml.GetLanguage("吗？");
			// The confirmation sends nothing if the card or its config is gone by the time the
			// player confirms. Otherwise it sends command 5005 with the hero config id.
			Alert.Show(content, delegate
			{
				if (card != null && card.Conf != null)
				{
					SocketManager.Send(5005u, card.Conf.id);
				}
			});
		}
		else
		{
			Alarm.Show(SingletonInstance<ConfigManager>.Instance.itemConfMap[card.Conf.chipId].Name + LanguageXml.GetLanguage("不足！"));
		}
		currentHeroGrid = card;
	}

	/// <summary>
	/// Only during a function guide, flags a clicked grid's guide marker as clicked, and only for
	/// marker 50062 or 60030.
	/// </summary>
	private void UpdateGuideInfo(GameObject obj)
	{
		if (!GuideManager.Instance.isFuncGuideRuning)
		{
			return;
		}
		GuideInfo clickedGuide = obj.GetComponent<GuideInfo>();
		if ((bool)clickedGuide && (clickedGuide.id == 50062 || clickedGuide.id == 60030))
		{
			clickedGuide.isClick = true;
		}
	}

	private void OnTujianClick(GameObject obj)
	{
		ModuleManager.Show(ModuleEnum.UI_HERO_HANDBOOK_PANEL);
	}

	/// <summary>
	/// Casts the tag index to HeroPageIndex. Tags 1, 3, 2 and 4 mark their guide markers as
	/// clicked, and tags 3, 2 and 4 are gated by an app-open check. A closed feature pops the value
	/// of its first open condition and leaves the current page in place.
	/// </summary>
	private void SwitchTag(int indexOfInt)
	{
		HeroPageIndex heroPageIndex = (HeroPageIndex)indexOfInt;
		bool isOpen = true;
		int appOpenId = 0;
		if (heroPageIndex == HeroPageIndex.jineng)
		{
			if ((bool)tabGuideInfo)
			{
				tabGuideInfo.isClick = true;
			}
		}
		else if (heroPageIndex == HeroPageIndex.shengxing)
		{
			appOpenId = (int)AppType.HERO_UP_STAR;
			if ((bool)tabGuideInfo2)
			{
				tabGuideInfo2.isClick = true;
			}
		}
		else if (heroPageIndex == HeroPageIndex.shengjie)
		{
			appOpenId = (int)AppType.HERO_UP_QUALITY;
			if ((bool)tabGuideInfo3)
			{
				tabGuideInfo3.isClick = true;
			}
		}
		else if (heroPageIndex == HeroPageIndex.xiulian)
		{
			appOpenId = (int)AppType.HERO_XIU_LIAN;
			if ((bool)tabGuideInfo4)
			{
				tabGuideInfo4.isClick = true;
			}
		}
		if (appOpenId != 0)
		{
			isOpen = AppOpenManager.Contains(appOpenId);
			if (!isOpen)
			{
				PopGetItem.ShowSimplePop(SingletonInstance<ConfigManager>.Instance.appOpenConfMap[appOpenId].conditionList[0].value + LanguageXml.GetLanguage("级开启！"), 1.5f);
				return;
			}
		}
		// Hides the old page before fetching the new one. A revisited page is shown again by
		// GetHeroPage.
		if (currentHeroPage != null)
		{
			currentHeroPage.Hide();
		}
		currentHeroPage = GetHeroPage(heroPageIndex);
	}

	/// <summary>
	/// Replaces currentInfo when there is none or the ID differs. On the same ID it calls Clone
	/// between the two objects and keeps the existing reference. It then records the level and
	/// passes currentInfo to every cached page.
	/// </summary>
	private void SetCurrentInfo(HeroInfo info)
	{
		if (currentInfo == null || currentInfo.ID != info.ID)
		{
			currentInfo = info;
		}
		else if (currentInfo != null && currentInfo.ID == info.ID)
		{
			info.Clone(currentInfo);
		}
		lastHeroLevel = info.Level;
		List<BaseHeroPage> list = new List<BaseHeroPage>(heroPageList.Values);
		using (List<BaseHeroPage>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				BaseHeroPage page = enumerator.Current;
				page.SetInfo(currentInfo);
			}
		}
	}

	/// <summary>
	/// Rebuilds heroInfoList from heroList, optionally adds recruitable unowned heroes, sorts the
	/// list, redraws the grids and updates the collection label.
	/// </summary>
	private void RefreshHeroList(List<HeroInfo> heroList, bool sort = false, bool showFullChips = false)
	{
		heroInfoList.Clear();
		foreach (HeroInfo hero in heroList)
		{
			heroInfoList.Add(hero);
		}
		// Unowned heroes are added only when app 10 is open and showFullChips is set. A config
		// qualifies when no owned hero has its id and the chip count required for its base star is
		// held.
		if (AppOpenManager.Contains(10) && showFullChips)
		{
			foreach (HeroConf value in SingletonInstance<ConfigManager>.Instance.heroConfMap.Values)
			{
				bool owned = false;
				foreach (HeroInfo hero in HeroManager.GetList())
				{
					if (value.id == hero.HeroID)
					{
						owned = true;
						break;
					}
				}
				if (!owned && ItemManager.Contains(value.chipId, HeroShengxingXML.GetShengxingConf(value.baseStar).itemCnt))
				{
					heroInfoList.Add(value);
				}
			}
		}
		int count = heroInfoList.Count;
		// A sorted refresh uses SortInfoList and records the resulting id order in idList. An
		// unsorted refresh reorders entries by that recorded order.
		if (sort)
		{
			idList = new List<int>();
			heroInfoList.Sort(SortInfoList);
			for (int i = 0; i < count; i++)
			{
				object obj = heroInfoList[i];
				idList.Add((!(obj is HeroInfo)) ? (obj as HeroConf).id : (obj as HeroInfo).HeroID);
			}
		}
		else
		{
			heroInfoList.Sort(SortInfoListByID);
		}
		// With 10 or fewer cards the strip cannot be dragged when it fits. AddGrids sets this
		// again after filling.
		scrollView.disableDragIfFits = count <= 10;
		UpdateHeroInfo();
		int openCount = 0;
		foreach (HeroConf heroConf in SingletonInstance<ConfigManager>.Instance.heroConfMap.Values)
		{
			if (heroConf.isOpen)
			{
				openCount++;
			}
		}
		// Shows the owned count over the open config count minus one. For example, 7 owned and 25
		// open configs gives "7/24".
		CommonUtil.GetComponent<UILabel>(base.transform, "bg/tujianSprite/cntLabel").text = HeroManager.GetList().Count + "/" + (openCount - 1);
	}

	/// <summary>
	/// Adds guide 60030 to the hero 1001 grid. If that grid already has a marker and curAutoGuideId
	/// is above 80, it retargets that marker to 60030 and resets its click flag instead. It then
	/// clears its own pending timeout.
	/// </summary>
	private void AddGuideInfoLxf()
	{
		GuideInfo existingGuide = _guideHeroGridLxf.gameObject.GetComponent<GuideInfo>();
		if (existingGuide == null)
		{
			guideInfoLxf = GuideUtils.AddGuideInfo(_guideHeroGridLxf.gameObject, 60030);
		}
		else if (GuideManager.Instance.curAutoGuideId > 80)
		{
			existingGuide.id = 60030;
			existingGuide.isClick = false;
		}
		SetTimeout.Clear(AddGuideInfoLxf);
	}

	/// <summary>
	/// Adds guide 20002 to the first grid only when neither the grid nor the panel already has one,
	/// then syncs its click flag.
	/// </summary>
	private void AddGuideInfo()
	{
		if (_guideHeroGrid != null && _guideHeroGrid.GetComponent<GuideInfo>() == null && guideInfo == null)
		{
			guideInfo = _guideHeroGrid.gameObject.AddComponent<GuideInfo>();
			guideInfo.id = 20002;
			guideInfo.transform = _guideHeroGrid.gameObject.transform;
		}
		UpdateCurGuideInfo();
		SetTimeout.Clear(AddGuideInfo);
	}

	/// <summary>
	/// For guide 20002, the step counts as clicked when the first grid already holds an owned hero.
	/// </summary>
	private void UpdateCurGuideInfo()
	{
		if (guideInfo.id == 20002)
		{
			guideInfo.isClick = _guideHeroGrid.Info != null;
		}
	}

	/// <summary>
	/// Redraws the preview for currentInfo. The avatar and face reload only when the hero ID
	/// changes, and the avatar is delivered through GetNewAvatar.
	/// </summary>
	private void RefreshCurrentHero()
	{
		if (currentInfo == null)
		{
			return;
		}
		heroSigns.UpdateSignList(currentInfo.HeroID);
		HeroConf heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[currentInfo.HeroID];
		if (currentInfo.HeroID != currentHeroID)
		{
			currentHeroID = currentInfo.HeroID;
			changeFace.Show(currentHeroID);
			Avatar.GetAvatar(heroConf.actionResId, base.transform.Find("preview/topLeft"), base.transform.Find("preview/bottomRight"), GetNewAvatar, base.transform);
		}
		CommonUtil.GetComponent<UILabel>(base.transform, "preview/nameLabel").text = "Lv." + currentInfo.Level + " " + currentInfo.GetQualityName();
		CommonUtil.GetComponent<UILabel>(base.transform, "preview/forceLabel").text = currentInfo.Force.ToString();
		// The experience ratio is capped at 1. For example, 150/100 fills the bar fully while the
		// label still reads 150/100.
		CommonUtil.GetComponent<UISlider>(base.transform, "preview/expSlider").value = Mathf.Min(1f, (float)currentInfo.ExpCurrent / (float)currentInfo.Exp);
		CommonUtil.GetComponent<UILabel>(base.transform, "preview/expSlider/expLabel").text = currentInfo.ExpCurrent + "/" + currentInfo.Exp;
		// Stars 1 to 5 show when Star is at least i, so Star 3 lights star_1 to star_3. Only
		// values of i from 1 to 3 drive the type indicators.
		for (int i = 1; i <= 5; i++)
		{
			if (i < 4)
			{
				heroTypeGoList[i - 1].SetActive(heroConf.type == i);
			}
			base.transform.Find("preview/starGrid/star_" + i).gameObject.SetActive(currentInfo.Star >= i);
		}
		// Highlights the grid whose hero ID matches and makes it currentHeroGrid. Grids showing
		// unowned configs are never selected.
		foreach (HeroGrid heroGrid in heroGridList)
		{
			if (heroGrid.Info == null)
			{
				heroGrid.Select = false;
			}
			else
			{
				heroGrid.Select = heroGrid.Info.ID == currentInfo.ID;
			}
			if (heroGrid.Info != null && heroGrid.Info.ID == currentInfo.ID)
			{
				currentHeroGrid = heroGrid;
			}
		}
		RefreshRedPoint();
	}

	/// <summary>
	/// Ignores events while the panel is hidden.
	/// </summary>
	private void OnChange(BaseEvent e = null)
	{
		if (!base.IsHide && base.gameObject != null)
		{
			RefreshRedPoint();
		}
	}

	/// <summary>
	/// A grid gets a RedPoint when HeroJinengPage, HeroShengxingPage or HeroShengjiePage reports
	/// one for its hero. Tags 1, 3 and 2 mirror the same three checks for the current hero. Grids
	/// without Info are left untouched.
	/// </summary>
	private void RefreshRedPoint()
	{
		if (currentInfo == null)
		{
			return;
		}
		foreach (HeroGrid heroGrid in heroGridList)
		{
			bool hasRedPoint = false;
			if (heroGrid.Info != null)
			{
				if (HeroJinengPage.NeedRedPoint(heroGrid.Info) || HeroShengxingPage.NeedRedPoint(heroGrid.Info) || HeroShengjiePage.NeedRedPoint(heroGrid.Info))
				{
					if (heroGrid.gameObject.GetComponent<RedPoint>() == null)
					{
						heroGrid.gameObject.AddComponent<RedPoint>();
					}
					hasRedPoint = true;
				}
				if (!hasRedPoint)
				{
					Object.Destroy(heroGrid.gameObject.GetComponent<RedPoint>());
				}
			}
		}
		if (HeroJinengPage.NeedRedPoint(currentInfo))
		{
			if (tagGroup.ItemList[1].gameObject.GetComponent<RedPoint>() == null)
			{
				tagGroup.ItemList[1].gameObject.AddComponent<RedPoint>();
			}
		}
		else
		{
			Object.Destroy(tagGroup.ItemList[1].gameObject.GetComponent<RedPoint>());
		}
		if (HeroShengxingPage.NeedRedPoint(currentInfo))
		{
			if (tagGroup.ItemList[3].gameObject.GetComponent<RedPoint>() == null)
			{
				tagGroup.ItemList[3].gameObject.AddComponent<RedPoint>();
			}
		}
		else
		{
			Object.Destroy(tagGroup.ItemList[3].gameObject.GetComponent<RedPoint>());
		}
		if (HeroShengjiePage.NeedRedPoint(currentInfo))
		{
			if (tagGroup.ItemList[2].gameObject.GetComponent<RedPoint>() == null)
			{
				tagGroup.ItemList[2].gameObject.AddComponent<RedPoint>();
			}
		}
		else
		{
			Object.Destroy(tagGroup.ItemList[2].gameObject.GetComponent<RedPoint>());
		}
	}

	/// <summary>
	/// Callback for the avatar load. The new avatar is discarded when the panel is hidden, when the
	/// shown avatar already belongs to the current hero, or when its ResID no longer matches the
	/// current hero's actionResId, as after a hero switch during loading. Otherwise it replaces the
	/// old avatar, whose effects are destroyed first.
	/// </summary>
	private void GetNewAvatar(Avatar instance)
	{
		if (base.IsHide)
		{
			Object.Destroy(instance.gameObject);
		}
		else
		{
			if ((bool)avatar)
			{
				if (avatar.HeroID == currentInfo.HeroID)
				{
					Object.Destroy(instance.gameObject);
					return;
				}
				avatar.GetComponent<AvatarAction>().DestroyEffect();
				Object.Destroy(avatar.gameObject);
			}
			if (instance.ResID != SingletonInstance<ConfigManager>.Instance.heroConfMap[currentInfo.HeroID].actionResId)
			{
				Object.Destroy(instance.gameObject);
				return;
			}
			avatar = instance;
			// Depth, position and AvatarAction are applied only to the accepted avatar.
			avatar.Depth = 8;
			avatar.HeroID = currentInfo.HeroID;
			avatar.transform.localPosition = new Vector3(-675f, 70f, 0f);
			avatar.gameObject.AddComponent<AvatarAction>();
		}
	}

	/// <summary>
	/// Comparator for sorted refreshes. Config entries sort before owned heroes. Among owned
	/// heroes, those needing a red point come first, then actors per IsActor, then higher Index,
	/// Level, Quality and Star, then lower HeroID. Among configs, more held chips come first, then
	/// lower id.
	/// </summary>
	private int SortInfoList(object obj_1, object obj_2)
	{
		if (obj_1 is HeroInfo && obj_2 is HeroInfo)
		{
			HeroInfo heroInfo = obj_1 as HeroInfo;
			HeroInfo heroInfo2 = obj_2 as HeroInfo;
			if (IsNeedAddRedPoint(heroInfo) && !IsNeedAddRedPoint(heroInfo2))
			{
				return -1;
			}
			if (!IsNeedAddRedPoint(heroInfo) && IsNeedAddRedPoint(heroInfo2))
			{
				return 1;
			}
			if (HeroInfo.IsActor(heroInfo.HeroID) && !HeroInfo.IsActor(heroInfo2.HeroID))
			{
				return -1;
			}
			if (!HeroInfo.IsActor(heroInfo.HeroID) && HeroInfo.IsActor(heroInfo2.HeroID))
			{
				return 1;
			}
			if (heroInfo.Index > heroInfo2.Index)
			{
				return -1;
			}
			if (heroInfo.Index < heroInfo2.Index)
			{
				return 1;
			}
			if (heroInfo.Level > heroInfo2.Level)
			{
				return -1;
			}
			if (heroInfo.Level < heroInfo2.Level)
			{
				return 1;
			}
			if (heroInfo.Quality > heroInfo2.Quality)
			{
				return -1;
			}
			if (heroInfo.Quality < heroInfo2.Quality)
			{
				return 1;
			}
			if (heroInfo.Star > heroInfo2.Star)
			{
				return -1;
			}
			if (heroInfo.Star < heroInfo2.Star)
			{
				return 1;
			}
			if (heroInfo.HeroID < heroInfo2.HeroID)
			{
				return -1;
			}
			return 1;
		}
		if (obj_1 is HeroConf && obj_2 is HeroInfo)
		{
			return -1;
		}
		if (obj_1 is HeroInfo && obj_2 is HeroConf)
		{
			return 1;
		}
		HeroConf heroConf = obj_1 as HeroConf;
		HeroConf heroConf2 = obj_2 as HeroConf;
		int itemCnt = ItemManager.GetItemCnt(heroConf.chipId);
		int itemCnt2 = ItemManager.GetItemCnt(heroConf2.chipId);
		if (itemCnt > itemCnt2)
		{
			return -1;
		}
		if (itemCnt < itemCnt2)
		{
			return 1;
		}
		if (heroConf.id < heroConf2.id)
		{
			return -1;
		}
		return 1;
	}

	/// <summary>
	/// True when any of the three pages' NeedRedPoint checks holds, tested in order.
	/// </summary>
	private bool IsNeedAddRedPoint(HeroInfo heroInfo)
	{
		if (HeroJinengPage.NeedRedPoint(heroInfo))
		{
			return true;
		}
		if (HeroShengxingPage.NeedRedPoint(heroInfo))
		{
			return true;
		}
		if (HeroShengjiePage.NeedRedPoint(heroInfo))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Orders two entries by their position in idList. An id missing from idList gets IndexOf -1
	/// and so sorts first.
	/// </summary>
	private int SortInfoListByID(object obj_1, object obj_2)
	{
		int heroId1 = ((!(obj_1 is HeroInfo)) ? (obj_1 as HeroConf).id : (obj_1 as HeroInfo).HeroID);
		int heroId2 = ((!(obj_2 is HeroInfo)) ? (obj_2 as HeroConf).id : (obj_2 as HeroInfo).HeroID);
		if (idList.IndexOf(heroId1) < idList.IndexOf(heroId2))
		{
			return -1;
		}
		return 1;
	}

	/// <summary>
	/// Without a selection, selects the entry whose ID matches Global.ActorHeroInfo. It then fills
	/// the grids from index 0 under a loading alarm.
	/// </summary>
	private void UpdateHeroInfo()
	{
		int count = heroInfoList.Count;
		if (currentInfo == null)
		{
			for (int i = 0; i < count; i++)
			{
				object obj = heroInfoList[i];
				if (obj is HeroInfo && ((HeroInfo)obj).ID == Global.ActorHeroInfo.ID)
				{
					SetCurrentInfo((HeroInfo)obj);
					break;
				}
			}
		}
		int index = 0;
		LoadingAlert.ShowAlarm(string.Empty);
		AddGrids(count, index, true);
		if (GuideManager.Instance.isFuncGuideRuning)
		{
			// During a function guide, the scroll reset is delayed by 0.1 s.
			SetTimeout.Start(scrollView.ResetPosition, 0.1f);
		}
		else
		{
			scrollView.ResetPosition();
		}
	}

	/// <summary>
	/// Fills one grid per call, from index up to addCount, so the recursion depth equals the list
	/// length. On the final call it hides and clears grids beyond the list, sets the drag mode and
	/// refreshes the red points.
	/// </summary>
	private void AddGrids(int addCount, int index, bool isFirst)
	{
		if (index == addCount)
		{
			LoadingAlert.HideAlarm();
			int count = heroInfoList.Count;
			int count2 = heroGridList.Count;
			for (int i = 0; i < count2; i++)
			{
				if (i >= count)
				{
					heroGridList[i].Info = null;
					heroGridList[i].gameObject.SetActive(false);
				}
			}
			scrollView.disableDragIfFits = count <= 10;
			RefreshRedPoint();
			return;
		}
		HeroGrid heroGrid;
		if (index < heroGridList.Count)
		{
			heroGrid = heroGridList[index];
			heroGrid.gameObject.SetActive(true);
		}
		else
		{
			heroGrid = HeroGrid.GetHeroGrid();
			heroGrid.IsShowName = true;
			heroGrid.transform.parent = heroPanelTf;
			// New grids are laid out 170 apart, so the fourth card (index 3) sits at x 510. Each
			// is scaled to 95 % and brought to the top.
			heroGrid.transform.localPosition = new Vector3(170 * index, 0f, 0f);
			heroGrid.transform.localScale *= 0.95f;
			NguiUtil.BringToTop(heroPanelTf.gameObject, heroGrid.gameObject);
			UIEventListener.Get(heroGrid.gameObject).onClick = OnHeroClick;
			heroGridList.Add(heroGrid);
		}
		object obj = heroInfoList[index];
		if (obj is HeroInfo)
		{
			heroGrid.Info = (HeroInfo)obj;
		}
		else
		{
			// HeroConf entries set Conf rather than Info. OnHeroClick treats a grid with null Info
			// as recruitable.
			heroGrid.Conf = (HeroConf)obj;
		}
		// During a function guide, the first filled grid becomes the target of guide 20002, which
		// is added after 0.18 s if not already present.
		if (isFirst && GuideManager.Instance.isFuncGuideRuning)
		{
			_guideHeroGrid = heroGrid;
			isFirst = false;
			if (guideInfo == null)
			{
				SetTimeout.Start(AddGuideInfo, 0.18f);
			}
			else
			{
				UpdateCurGuideInfo();
			}
		}
		// During a function guide, the grid showing hero 1001 gets guide 60030 after 0.2 s, unless
		// that grid or the panel already has one.
		if (GuideManager.Instance.isFuncGuideRuning && heroGrid.Info != null && heroGrid.Info.HeroID == 1001 && heroGrid.gameObject.GetComponent<GuideInfo>() == null && guideInfoLxf == null)
		{
			_guideHeroGridLxf = heroGrid;
			SetTimeout.Start(AddGuideInfoLxf, 0.2f);
		}
		// While that feature is open, the first owned grid that can star up gets guide 50062. This
		// reuses the guideInfo field.
		if (!isAddStarUpGuide && heroGrid.Info != null && heroGrid.IsCanStarUp && AppOpenManager.Contains((int)AppType.HERO_UP_STAR))
		{
			if (heroGrid.gameObject.GetComponent<GuideInfo>() == null)
			{
				guideInfo = heroGrid.gameObject.AddComponent<GuideInfo>();
			}
			else
			{
				guideInfo = heroGrid.gameObject.GetComponent<GuideInfo>();
			}
			guideInfo.id = 50062;
			guideInfo.transform = heroGrid.gameObject.transform;
			guideInfo.isClick = false;
			isAddStarUpGuide = true;
		}
		// The scroll position is reset after every added grid.
		scrollView.ResetPosition();
		index++;
		AddGrids(addCount, index, isFirst);
	}

	/// <summary>
	/// Plays the avatar effect unless one is already running. The completion callback clears the
	/// field, guarded against a destroyed panel.
	/// </summary>
	private void PlayAvatarEffect()
	{
		if (!(avatarParticle != null))
		{
			avatarParticle = NguiParticle.GetParticle("10001102", delegate
			{
				if (!(this == null))
				{
					avatarParticle = null;
				}
			});
			avatarParticle.transform.parent = base.transform;
			avatarParticle.transform.localPosition = new Vector3(-665f, 40f);
		}
	}

	/// <summary>
	/// Plays the grid effect on the current hero's grid unless one is already running. When it ends
	/// while the panel is visible, the preview is redrawn.
	/// </summary>
	private void PlayGridEffect()
	{
		if (gridParticle != null)
		{
			return;
		}
		foreach (HeroGrid heroGrid in heroGridList)
		{
			if (heroGrid.Info != null && heroGrid.Info.ID == currentInfo.ID)
			{
				gridParticle = NguiParticle.GetParticle("10001103", delegate
				{
					if (!base.IsHide)
					{
						gridParticle = null;
						RefreshCurrentHero();
					}
				});
				gridParticle.transform.parent = heroGrid.transform;
				gridParticle.transform.localPosition = new Vector3(85f, -85f);
				break;
			}
		}
	}

	/// <summary>
	/// Acts only on a changed tab and resets the sub tab to 1. Tab 1 restores the positions and
	/// lists all heroes plus recruitables. Tab 2 moves the third button to x 790, puts the sub tabs
	/// at 180 + 160 = 340 and lists type 1. Tab 3 keeps the third button at 360, puts the sub tabs
	/// at 520 and lists pursue state 1.
	/// </summary>
	private void OnSelectTopTabBtn(int index)
	{
		if (curTopTabIndex != index)
		{
			curTopTabIndex = index;
			int thirdBtnIndex = 2;
			subTabBtnsTf.gameObject.SetActive(true);
			subTabBtnGroup.SelectButton(1, false);
			curSubTabIndex = 1;
			List<HeroInfo> list = new List<HeroInfo>();
			if (index == 1)
			{
				ChangeToShowAll();
				list = HeroManager.GetList();
				RefreshHeroList(list, true, true);
			}
			else if (index == 2)
			{
				topTabBtnGroup.GroupList[thirdBtnIndex].localPosition = new Vector3(790f, 0f, 0f);
				subTabBtnsTf.localPosition = new Vector3(topTabBtnPosX[1] + 160, 0f, 0f);
				subTabBtnGroup.UpdateTitle(dingWeiNameList);
				list = GetHeroListByType(1);
				RefreshHeroList(list, true);
			}
			else if (index == 3)
			{
				topTabBtnGroup.GroupList[thirdBtnIndex].localPosition = new Vector3(topTabBtnPosX[thirdBtnIndex], 0f, 0f);
				subTabBtnsTf.localPosition = new Vector3(topTabBtnPosX[thirdBtnIndex] + 160, 0f, 0f);
				subTabBtnGroup.UpdateTitle(zhuiJiNameList);
				InitChaseStateList();
				list = GetHeroListByState(1);
				RefreshHeroList(list, true);
			}
		}
	}

	/// <summary>
	/// Hides the sub tabs and returns the top buttons to x 0, 180 and 360.
	/// </summary>
	private void ChangeToShowAll()
	{
		subTabBtnsTf.gameObject.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			topTabBtnGroup.GroupList[i].localPosition = new Vector3(topTabBtnPosX[i], 0f, 0f);
		}
	}

	/// <summary>
	/// Rebuilds the map only when it has fewer entries than there are owned heroes. For each hero,
	/// it collects the pursue types of the skills from GetSkillList for i from 1 to 5, skipping 0
	/// and duplicates.
	/// </summary>
	private void InitChaseStateList()
	{
		if (chaseStateMap.Count >= HeroManager.GetList().Count)
		{
			return;
		}
		chaseStateMap.Clear();
		foreach (HeroInfo hero in HeroManager.GetList())
		{
			List<int> list = new List<int>();
			HeroConf heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[hero.HeroID];
			for (int i = 1; i <= 5; i++)
			{
				List<int> skillList = heroConf.GetSkillList(heroConf.id, i);
				foreach (int item in skillList)
				{
					int pursueType = SingletonInstance<ConfigManager>.Instance.skillMap[item].PursueType;
					if (pursueType != 0 && !list.Contains(pursueType))
					{
						list.Add(pursueType);
					}
				}
			}
			chaseStateMap.Add(hero, list);
		}
	}

	/// <summary>
	/// Returns the owned heroes whose config type equals type.
	/// </summary>
	private List<HeroInfo> GetHeroListByType(int type)
	{
		List<HeroInfo> list = new List<HeroInfo>();
		foreach (HeroInfo hero in HeroManager.GetList())
		{
			if (SingletonInstance<ConfigManager>.Instance.heroConfMap[hero.HeroID].type == type)
			{
				list.Add(hero);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the owned heroes whose pursue list contains state. Each list is free of duplicates,
	/// so each hero appears at most once.
	/// </summary>
	private List<HeroInfo> GetHeroListByState(int state)
	{
		List<HeroInfo> list = new List<HeroInfo>();
		foreach (KeyValuePair<HeroInfo, List<int>> pair in chaseStateMap)
		{
			foreach (int item in pair.Value)
			{
				if (item == state)
				{
					list.Add(pair.Key);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// The sub tab index is the type under top tab 2 or the pursue state under top tab 3. Under any
	/// other top tab the list stays empty.
	/// </summary>
	private void OnSelectSubTabBtn(int index)
	{
		if (curSubTabIndex != index)
		{
			curSubTabIndex = index;
			List<HeroInfo> list = new List<HeroInfo>();
			if (curTopTabIndex == 2)
			{
				list = GetHeroListByType(index);
			}
			else if (curTopTabIndex == 3)
			{
				list = GetHeroListByState(index);
			}
			RefreshHeroList(list, true);
		}
	}

	/// <summary>
	/// Ascending integer comparison by difference.
	/// </summary>
	private int SortList(int item1, int item2)
	{
		return item1 - item2;
	}
}
