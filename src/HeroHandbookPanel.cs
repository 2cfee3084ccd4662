/*
 * Hero handbook screen that pages through every open hero, owned or not, 21 grids per page, with
 * filters. On show it creates the grids and subscribes to hero, item and module events. A
 * hero-list update requests an item refresh, and the item update rebuilds allInfoList from config,
 * owned hero data and chip counts. UpdateSearchType then applies the drop-down and button filters,
 * sorts, recomputes the page count and page dots, and UpdateHeroInfo fills the grids for curPage.
 * Drags past set offsets move between pages, and a button opens the attribute bonus popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class HeroHandbookPanel:AppModule 
{
	private const int STAR=1;
	private const int CHASE_STATE=2;
	private const int RESULT_STATE=3;
	private const int INTERNAL_FORCE=4;
	
	private string STAR_TITLE=LanguageXml.GetLanguage("星级");
	private string CHASE_STATE_TITLE=LanguageXml.GetLanguage("追打状态");
	private string RESULT_STATE_TITLE=LanguageXml.GetLanguage("造成状态");
	private string INTERNAL_FORCE_TITLE=LanguageXml.GetLanguage("气力");
	
	private const int MAX_SHOW_NUM=21;

	private List<string> btnNameList=new List<string>(){LanguageXml.GetLanguage("全部"),LanguageXml.GetLanguage("攻击"),LanguageXml.GetLanguage("防御"),LanguageXml.GetLanguage("辅助")};
	
	private List<string> starNameList=new List<string>(){LanguageXml.GetLanguage("全部"),LanguageXml.GetLanguage("1星"),LanguageXml.GetLanguage("2星"),LanguageXml.GetLanguage("3星"),LanguageXml.GetLanguage("4星"),LanguageXml.GetLanguage("5星")};
	private List<string> chaseStateNameList=new List<string>(){LanguageXml.GetLanguage("全部"),LanguageXml.GetLanguage("追击天"),LanguageXml.GetLanguage("追击地"),LanguageXml.GetLanguage("追击人")};
	private List<string> resultStateNameList=new List<string>(){LanguageXml.GetLanguage("全部"),LanguageXml.GetLanguage("天"),LanguageXml.GetLanguage("地"),LanguageXml.GetLanguage("人"),LanguageXml.GetLanguage("中毒"),
		LanguageXml.GetLanguage("点燃"),LanguageXml.GetLanguage("流血"),LanguageXml.GetLanguage("混乱"),LanguageXml.GetLanguage("标记"),LanguageXml.GetLanguage("眩晕"),LanguageXml.GetLanguage("定身"),
		LanguageXml.GetLanguage("麻痹"),LanguageXml.GetLanguage("睡眠"),LanguageXml.GetLanguage("封穴")};
	/// <summary>
	/// internalForceLists maps a stored internalForceIndex to the required InternalForce value.
	/// Entry 0 is the "all" slot: its -1 never filters anything, because UpdateSearchType skips the
	/// check when the index is 0.
	/// </summary>
	private List<string> internalForceNameList=new List<string>(){LanguageXml.GetLanguage("全部"),"0","20","40","60","80","100"};
	
	private List<int> internalForceLists=new List<int>(){-1,0,20,40,60,80,100};

	/// <summary>
	/// Filter indexes, where 0 means no filter. Each stored value is one less than the index passed
	/// to its select handler.
	/// </summary>
	private int starIndex=0;
	private int chaseStateIndex=0;
	private int resultStateIndex=0;
	private int internalForceIndex=0;
	
	/// <summary>
	/// Button group selection. 1 shows all types; any other value k keeps heroes whose
	/// HeroConf.type is k-1, so 2 keeps type 1.
	/// </summary>
	private int heroType=1;
	
	/// <summary>
	/// curPage is zero-based. maxPage is the page count, which is 0 when no hero passes the
	/// filters.
	/// </summary>
	private int curPage=0;
	private int maxPage=0;

	private Transform listPanelTf;
	private ButtonGroup buttonGroup;
	private DropListGroup dropListGroup;
	
	private UILabel collectNumTxt;
	
	private UIGrid listGrid;
	private UIScrollView uiScrollView;
	
	private List<HeroHandbookInfo> allInfoList;
	private List<HeroHandbookInfo> searchResultInfoList =new List<HeroHandbookInfo>();
	
	private List<HeroConf> openHeroList;
	private List<HandbookInfoGrid> handbookInfoGridList;
	private List<PagePoint> pagePointList;
	
	private Dictionary<int,int> searchTypeKey=new Dictionary<int,int>();
	
	private PagePoint curPagePoint;
	
	protected override void OnAwake()
	{
		isStopTracking=isHidePlayerWhenShow=true;
		
		CloseButton.AddCloseButton(transform,Hide);
		collectNumTxt=transform.Find("collectNumTxt").gameObject.GetComponent<UILabel>();
		listPanelTf=transform.Find("list/listPanel");
		listGrid=listPanelTf.Find("listGrid").gameObject.GetComponent<UIGrid>();
		uiScrollView=transform.Find("list/listPanel").gameObject.GetComponent<UIScrollView>();
		uiScrollView.onDragFinished=OnDragFinished;


		List<DropListElement> dropListElementList=new List<DropListElement>();
		// The initial label is the selected option's name when a filter is already set, otherwise
		// the category title.
		DropListElement item=new DropListElement(transform.Find("starLevelSearchList"),starNameList,starIndex!=0? starNameList[starIndex]:STAR_TITLE,OnStarLevelSelect);
		
		dropListElementList.Add(item);
		
		item=new DropListElement(transform.Find("chaseStateSearchList"),chaseStateNameList,chaseStateIndex!=0? chaseStateNameList[chaseStateIndex]:CHASE_STATE_TITLE,OnChaseStateSelect);
		
		dropListElementList.Add(item);
		
		item=new DropListElement(transform.Find("resultStateSearchList"),resultStateNameList,resultStateIndex!=0? resultStateNameList[resultStateIndex]:RESULT_STATE_TITLE,OnResultStateSelect);
		
		dropListElementList.Add(item);
		
		item=new DropListElement(transform.Find("internalForceSearchList"),internalForceNameList,internalForceIndex!=0? internalForceNameList[internalForceIndex]:INTERNAL_FORCE_TITLE,OnInternalForceSelect);
		
		dropListElementList.Add(item);
		
		dropListGroup=new DropListGroup();
		dropListGroup.AddDropList(dropListElementList);
		
		if(allInfoList==null) 
		{
			allInfoList=new List<HeroHandbookInfo>();
		}
		searchResultInfoList=new List<HeroHandbookInfo>();
		searchTypeKey=new Dictionary<int, int>();
		
		buttonGroup=new ButtonGroup();
		buttonGroup.AddBtnByGroup(transform.Find("btns").gameObject,4);
		buttonGroup.UpdateTitle(btnNameList,false);
		buttonGroup.OnSelect=OnSlectType;
		
		heroType=1;
		buttonGroup.SelectButton(heroType,false);
		
		openHeroList=new List<HeroConf>();
		// One hero id, chosen by the player's Sex, is left out of the handbook list.
		int filteredHeroID= Global.ActorInfo.Sex==1?2001:2000;
		foreach(KeyValuePair<int, HeroConf> kv in ConfigManager.Instance.heroConfMap)
		{
			if(kv.Value.id!=filteredHeroID&&kv.Value.isOpen)
			{
				openHeroList.Add(kv.Value);
			}
		}
		
		handbookInfoGridList=new List<HandbookInfoGrid>();
		
		pagePointList=new List<PagePoint>();

		transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text=LanguageXml.GetLanguage("图鉴");
		transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text=LanguageXml.GetLanguage("已收集:");

		base.OnAwake ();

		// The popup is attached at runtime and hidden at once. Its button carries a guide marker
		// so the guide can track the click.
		heroAddAttribute=transform.Find("AddAttributePanel").gameObject.AddComponent<HeroAddAttribute>();
		addHeroAttributeBtn=transform.Find("heroAddAttributeBtn").gameObject;
		UIEventListener.Get(addHeroAttributeBtn).onClick=onShowAddHeroAttribute;
		heroAddAttributeGuideInfo=addHeroAttributeBtn.AddComponent<GuideInfo>();
		heroAddAttributeGuideInfo.transform=addHeroAttributeBtn.transform;
		heroAddAttributeGuideInfo.id=1001001;
		heroAddAttribute.Hide();
	}

	private HeroAddAttribute heroAddAttribute;
	private GameObject addHeroAttributeBtn;
	GuideInfo heroAddAttributeGuideInfo;
	protected override void OnShow()
	{
		// Grids are created on the first show only and kept across hides, so later shows reuse
		// them. UpdateHeroInfo fills all MAX_SHOW_NUM of them.
		for(int i=handbookInfoGridList.Count;i<MAX_SHOW_NUM;i++)
		{
			
			HandbookInfoGrid grid=HandbookInfoGrid.GetHandbookInfoGrid();
			listGrid.AddChild(grid.transform);
			NguiUtil.BringToTop(listPanelTf.gameObject,grid.gameObject);
			handbookInfoGridList.Add(grid);
		}
		
		// Reset so the first rebuild after showing starts at page 0.
		heroInfoModuleIsShow=false;
		HeroManager.AddEventListener("update",OnUpdateHeroList);
		ItemManager.AddEventListener("ItemUpdate",OnUpdateHeroPart);
		
		// Starts the refresh chain: the "update" handler requests hero parts, and the "ItemUpdate"
		// handler rebuilds the list.
		HeroManager.UpdateList();
		
		ModuleManager.AddEventListener("show",OnModuleShow);
		ModuleManager.AddEventListener("hide",OnModuleHide);

		base.OnShow ();
	}
	
	protected override void OnHide()
	{
		HeroManager.RemoveEventListener("update",OnUpdateHeroList);
		
		ItemManager.RemoveEventListener("ItemUpdate",OnUpdateHeroPart);
		
		ModuleManager.RemoveEventListener("show",OnModuleShow);
		ModuleManager.RemoveEventListener("hide",OnModuleHide);
		
		searchTypeKey.Clear();
		searchTypeKey.Clear();
		searchResultInfoList.Clear();
		
		dropListGroup.Dispose();
		buttonGroup.Dispose();

		base.OnHide ();
	}
	
	private void OnSlectType(int index)
	{
		if(heroType!=index)
		{
			heroType=index;
			UpdateSearchType();
		}
	}
	
	private bool heroInfoModuleIsShow=false;
	/// <summary>
	/// Tracks whether the hero info panel is open, so that rebuilds triggered meanwhile keep the
	/// current page instead of returning to page 0.
	/// </summary>
	private void OnModuleShow(BaseEvent be)
	{
		if(((ModuleEvent)be).moduleType==ModuleEnum.UI_HERO_INFO_PANEL)
		{
			heroInfoModuleIsShow=true;
		}
	}
	
	private void OnModuleHide(BaseEvent be)
	{
		if(((ModuleEvent)be).moduleType==ModuleEnum.UI_HERO_INFO_PANEL)
		{
			// Chip counts may have changed while the info panel was open, so hero parts are
			// requested again; the flag is cleared only after this call.
			ItemManager.UpdateList(ItemEnum.HERO_PART);
			heroInfoModuleIsShow=false;
		}
	}
	
	private void OnUpdateHeroList(BaseEvent be)
	{
		ItemManager.UpdateList(ItemEnum.HERO_PART);
	}

	private void OnUpdateHeroPart(BaseEvent be)
	{
		allInfoList.Clear();
		// This value is declared outside the hero loop and reset for each hero. A hero with no
		// Type 2 skill gets 0.
		int internalForce=0;
		HeroInfo heroInfoes;
		HeroInfo ownedHeroInfoes;
		Dictionary<int,ItemInfo> heroPartDict=ItemManager.GetItemDict(ItemEnum.HERO_PART);
		foreach(HeroConf hc in openHeroList)
		{
			// A new HeroInfo for each hero. Unowned heroes get their config base quality and star,
			// and an owned hero's data is cloned into it through Clone.
			heroInfoes=new HeroInfo(null);
			internalForce=0;
			ownedHeroInfoes=HeroManager.GetInfo(hc.id);
			if(ownedHeroInfoes==null)
			{
				heroInfoes.HeroID=hc.id;
				heroInfoes.Name=hc.name;
				heroInfoes.Quality=ConfigManager.Instance.heroConfMap[heroInfoes.HeroID].baseQuality;
				heroInfoes.Star=ConfigManager.Instance.heroConfMap[heroInfoes.HeroID].baseStar;
			}
			else
			{
				ownedHeroInfoes.Clone(heroInfoes);
			}
			
			List<int> chaseStateList=new List<int>();
			List<int> resultStateList=new List<int>();
			// Skill slots 1 to 5 are scanned. Pursue types are added once each, ignoring 0; result
			// states are appended as they come, so duplicates can occur; internalForce takes the
			// CostChakra of the last Type 2 skill found.
			for(int i=1;i<6;i++)
			{
				List<int> skillList=hc.GetSkillList(hc.id,i);
				foreach (int skillID  in skillList)
				{
					SkillConf sconf= ConfigManager.Instance.skillMap[skillID];
					SkillHeroConf shconf=ConfigManager.Instance.skillHeroDic[skillID];
					if(sconf.PursueType!=0&&!chaseStateList.Contains(sconf.PursueType))
					{
						chaseStateList.Add(sconf.PursueType);
					}
					
					if(shconf.resultStateList.Count>0)
					{
						resultStateList=resultStateList.Concat(shconf.resultStateList).ToList();
					}
					
					if(sconf.Type==2)
					{
						internalForce=sconf.CostChakra;
					}
				}
			}
			
			// Number of the hero's chip item held, or 0 when none is held.
			int chipRemainValue= heroPartDict.ContainsKey(hc.chipId)? heroPartDict[hc.chipId].Count:0;
			
			allInfoList.Add(new HeroHandbookInfo(heroInfoes,chipRemainValue,ownedHeroInfoes!=null,chaseStateList,resultStateList,internalForce));
		}
		
		// Owned hero count over the configured total of open heroes.
		collectNumTxt.text=HeroManager.GetList().Count+"/"+ConfigManager.Instance.AllOpenHeroCount;
		
		UpdateSearchType();
	}
	
	private void OnDragFinished()
	{
		float posX=listPanelTf.localPosition.x;
		// Thresholds on the panel's local x: dragging left to -175 or beyond moves forward a page,
		// and dragging right to 95 or beyond moves back. Nothing happens on the last or first
		// page. UpdateHeroInfo then resets the scroll position.
		if(posX<=-175)
		{
			if(curPage<maxPage-1)
			{
				curPage++;
				UpdateHeroInfo();
			}
		}
		else if(posX>=95)
		{
			if(curPage>0)
			{
				curPage--;
				UpdateHeroInfo();
			}
		}
	}
	
	private void OnStarLevelSelect(int index)
	{
		// Example: a received index of 3 stores 2, so only heroes with Star 2 pass; a received 1
		// stores 0, which clears the filter.
		starIndex=index;
		starIndex--;
		UpdateSearchType();
	}
	
	private void OnChaseStateSelect(int index)
	{
		chaseStateIndex=index;
		chaseStateIndex--;
		UpdateSearchType();
	}
	private void OnResultStateSelect(int index)
	{
		resultStateIndex=index;
		resultStateIndex--;
		UpdateSearchType();
	}
	private void OnInternalForceSelect(int index)
	{
		// Example: a received 4 stores 3, and UpdateSearchType then requires InternalForce to
		// equal internalForceLists[3], which is 40.
		internalForceIndex=index;
		internalForceIndex--;
		UpdateSearchType();
	}
	
	private void UpdateSearchType()
	{
		searchResultInfoList.Clear();
		
		foreach (HeroHandbookInfo hhi in allInfoList)
		{
			
			//星级
			if(hhi.HeroInfoes.Star!=starIndex&&starIndex!=0)
			{
				continue;
			}
			//追击类型
			if(!hhi.ChaseStateList.Contains(chaseStateIndex)&&chaseStateIndex!=0)
			{
				continue;
			}
			//造成特效
			if(!hhi.ResultStateList.Contains(resultStateIndex)&&resultStateIndex!=0)
			{
				continue;
			}
			//气力
			if(hhi.InternalForce!=internalForceLists[internalForceIndex]&&internalForceIndex!=0)
			{
				continue;
			}
			//英雄类型
			if((hhi.HeroConf.type!=(heroType-1))&&heroType!=1)
			{
				continue;
			}
			
			searchResultInfoList.Add(hhi);
		}
		
		
		// Sorted by level, then by quality, both descending. Ties have no fixed order, because
		// List.Sort is unstable.
		searchResultInfoList.Sort(SortFromLevel);
		// The page is kept while the hero info panel is open, so returning to the handbook shows
		// the same page.
		if(!heroInfoModuleIsShow)
		{
			curPage=0;
		}
		
		// Example: 45 results give ceil(45/21) = 3 pages. 0 results give 0, and UpdateHeroInfo
		// then selects no page point.
		maxPage=(int)Math.Ceiling((float)searchResultInfoList.Count/MAX_SHOW_NUM);
		
		uiScrollView.disableDragIfFits=maxPage==1;
		
		UpdatePagePoint();
		
		UpdateHeroInfo();
	}
	
	private void UpdatePagePoint()
	{
		int pagePointNum=pagePointList.Count;
		// Points are created up to maxPage and never destroyed. When enough already exist, all are
		// reset and parked at (300,-485), and only the first maxPage are activated.
		if(pagePointNum<maxPage)
		{
			for (int i=pagePointNum;i<maxPage;i++)
			{
				GameObject go=Main.Instance.StartLoadGrid("PagePoint");
				go.transform.parent=transform;
				NguiUtil.BringToTop(transform.gameObject,go);
				pagePointList.Add(go.AddComponent<PagePoint>());
			}
		}
		else
		{
			for(int i=0;i<pagePointNum;i++)
			{
				PagePoint pp=pagePointList[i];
				pp.IsSlect=false;
				pp.transform.localPosition=new Vector3(300,-485,0);
				pp.gameObject.SetActive(i<maxPage);
			}
		}
		for (int i=0;i<maxPage;i++)
		{
			// Points spread out from the centre 40 units apart: i = 0, 1, 2, 3, 4 give x = 0, -40,
			// 40, -80, 80, using integer division.
			pagePointList[i].transform.localPosition=new Vector3((i%2!=0?-(i+1)/2:i/2)*40,-430,0);
		}
		
		// Sorting by x puts the list in left-to-right order, so pagePointList[curPage] marks page
		// curPage counted from the left.
		pagePointList.Sort(SortPagePoint);
	}
	private int SortPagePoint(PagePoint pp1,PagePoint pp2)
	{
		if(pp1.transform.localPosition.x<pp2.transform.localPosition.x)
		{
			return -1;
		}
		else if(pp1.transform.localPosition.x>pp2.transform.localPosition.x)
		{
			return 1;
		}
		return 0;
	}
	
	private void UpdateHeroInfo()
	{
		// With no pages there is no point to select, but all grids are still cleared below.
		if(maxPage>0)
		{
			if(curPagePoint!=null)
			{
				curPagePoint.IsSlect=false;
			}
			curPagePoint=pagePointList[curPage];
			curPagePoint.IsSlect=true;
		}
		
		// CurPageInfoList mirrors the grids' data for other listeners, and UPDATE_CUR_INFO_LIST is
		// sent once it is filled.
		HeroHandbookManager.Instance.CurPageInfoList.Clear();
		HeroHandbookInfo hhi;
		int heroCount=searchResultInfoList.Count;
		int index;
		for (int i=0;i<MAX_SHOW_NUM;i++)
		{
			// Page p shows results p*21 to p*21+20, and grids past the end get null Data. Example:
			// curPage 1 with 30 results fills grids 0 to 8 with results 21 to 29.
			index=curPage*MAX_SHOW_NUM+i;
			if(index<heroCount)
			{
				hhi=searchResultInfoList[index];
				handbookInfoGridList[i].Data=hhi;
				HeroHandbookManager.Instance.CurPageInfoList.Add(hhi);
			}
			else
			{
				handbookInfoGridList[i].Data=null;
			}
		}
		uiScrollView.ResetPosition();
		HeroHandbookManager.Instance.DispatchEvent(new BaseEvent(HeroHandbookManager.UPDATE_CUR_INFO_LIST));
	}
	
	//排序
	private int SortFromLevel(HeroHandbookInfo hhi1,HeroHandbookInfo hhi2)
	{
		
		if(hhi1.HeroInfoes.Level>hhi2.HeroInfoes.Level)
		{
			return -1;
		}
		else if(hhi1.HeroInfoes.Level<hhi2.HeroInfoes.Level)
		{
			return 1;
		}
		else
		{
			if(hhi1.HeroInfoes.Quality>hhi2.HeroInfoes.Quality)
			{
				return -1;
			}
			else if(hhi1.HeroInfoes.Quality<hhi2.HeroInfoes.Quality)
			{
				return 1;
			}
		}
		
		return 0;
	}

	private void onShowAddHeroAttribute(GameObject go)
	{
		// Marks the guide step on the button as clicked before opening the popup.
		heroAddAttributeGuideInfo.isClick=true;
		heroAddAttribute.Show();
	}
}
