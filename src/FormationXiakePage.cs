/*
 * Runs the hero tab of a formation panel: nine formation slots, a scrollable hero list filtered by
 * pursue type, and a preview of combo chains for one selected on-stage hero. OnShow starts the
 * per-frame Update and registers listeners, then asks for heroes, either by socket command 6604 or
 * through HeroManager. The reply handlers fill heroList and redraw everything. Clicks and drags
 * send command 5013 with from and to slot positions, and its reply rewrites info.list, the nine
 * hero IDs shared by every redraw method. OnHide removes the listeners that OnShow added.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class FormationXiakePage
{
	/// <summary>
	/// When the hero list has at most this many entries, the scroll view's drag is turned off; see
	/// the end of UpdateXiakeList.
	/// </summary>
	private const int MAX_SHOW_NUM = 11;
	/// <summary>
	/// Labels for buttons pursueSprite_0 to pursueSprite_3, in order. Button i selects pursueType
	/// i: 0 lists all heroes, and 1 to 3 keep only heroes with a skill of that PursueType.
	/// </summary>
	private List<string> btnNameList = new List<string>()
	{
		LanguageXml.GetLanguage("全部"),
		LanguageXml.GetLanguage("追击天"),
		LanguageXml.GetLanguage("追击地"),
		LanguageXml.GetLanguage("追击人")
	};

	private FormationPanel parent;
	private UIGrid xiakeGrid;
	/// <summary>
	/// Index k holds slot k+1. Both slot lists are filled in the same order by the constructor, so
	/// IndexOf(grid) + 1 gives a slot's 1-based position.
	/// </summary>
	private List<HeroGrid> zhenxingXiakeGridList;
	private List<Transform> zhenxingXiakeTransformList;
	private UIGrid normalPursueGrid;
	private UIGrid uniquePursueGrid;
	private FormationPanelData openData;
	/// <summary>
	/// info.list holds nine hero IDs, one per slot, with 0 meaning empty; info.orderList and
	/// info.fightPoint are read and written here as well.
	/// </summary>
	private Cmd_5017 info;
	/// <summary>
	/// The heroes this page can place. GetInfo searches this list, and it is replaced on every hero
	/// fetch.
	/// </summary>
	private List<HeroInfo> heroList;

	/// <summary>
	/// Starts at -1, meaning no filter yet, so that the first SwitchPursueType(0) gets past its
	/// equality check and builds the list.
	/// </summary>
	private int pursueType = -1;
	private bool isPress = false;//是否按下
	/// <summary>
	/// Set to true when a press starts; Update clears it as soon as the pointer moves, which turns
	/// the press into a drag and stops click handling.
	/// </summary>
	private bool isClick = false;
	/// <summary>
	/// Set by each 5013 reply so that AddGrids clears reused grids before binding new data. The
	/// final AddGrids step resets it.
	/// </summary>
	private bool isOnUpHero = false;
	private Vector3 eventPos;
	private Transform dragXiakeTransform;
	private HeroGrid dragXiakeGrid;
	private UIButton skillBtn;

	/// <summary>
	/// The on-stage hero whose combos are previewed, or 0 when there is none. It must be an element
	/// of selectList to be highlighted.
	/// </summary>
	private ulong selectID = 0;
	/// <summary>
	/// IDs of on-stage heroes shown in the up to four pursueGrid/xiake_i buttons. UpdateSelectList
	/// keeps it sorted.
	/// </summary>
	private List<ulong> selectList;

	/// <summary>
	/// Resolves every UI node by path under the panel. Each slot and button gets its listeners
	/// here, and nothing else is registered until OnShow.
	/// </summary>
	public FormationXiakePage(FormationPanel p)
	{
		parent = p;
		xiakeGrid = CommonUtil.GetComponent<UIGrid>(parent.transform, "xiake/xiakePanel/xiakeGrid");

		zhenxingXiakeGridList = new List<HeroGrid>();
		zhenxingXiakeTransformList = new List<Transform>();

		normalPursueGrid = CommonUtil.GetComponent<UIGrid>(parent.transform, "xiake/pursuePanel/normal/pursueGrid");
		uniquePursueGrid = CommonUtil.GetComponent<UIGrid>(parent.transform, "xiake/pursuePanel/unique/pursueGrid");

		//初始化队形界面的元素
		effect = parent.transform.Find("effectJianTou");
		banshenxiang = parent.transform.Find("banshenxiang");
		CommonUtil.GetComponent<UILabel>(banshenxiang, "arrowTip/tipLabel").text = LanguageXml.GetLanguage("陆小凤擅长防守，放在第一排可吸收伤害。");
		CommonUtil.GetComponent<UILabel>(parent.transform,"xiake/skillBtn/Label").text = LanguageXml.GetLanguage("主角技能");
		CommonUtil.GetComponent<UILabel>(parent.transform,"formationTutorialBtn/Label").text = LanguageXml.GetLanguage("阵容技巧");
		skillBtn = CommonUtil.GetComponent<UIButton>(parent.transform, "xiake/skillBtn");
		UIEventListener.Get(skillBtn.gameObject).onClick = onClickSkill;
		// Builds slots grid_1 to grid_9 in order. Each gets its own HeroGrid under heroSprite, and
		// both sprites stay hidden until UpdateZhenxingXiake shows the right one.
		for (int i = 1; i <= 9; i++)
		{
			Transform trans = parent.transform.Find("xiake/zhenxing/grid_" + i);
			zhenxingXiakeTransformList.Add(trans);

			HeroGrid zhenxingXiakeGrid = HeroGrid.GetHeroGrid();
			zhenxingXiakeGrid.IsShowName = true;
			zhenxingXiakeGrid.transform.parent = trans.Find("heroSprite");
			zhenxingXiakeGrid.transform.localScale = Vector3.one * 0.9f;
			zhenxingXiakeGrid.transform.localPosition = new Vector3(-78, 100, 0);
			zhenxingXiakeGridList.Add(zhenxingXiakeGrid);
			NguiUtil.BringToTop(trans.gameObject, zhenxingXiakeGrid.gameObject);
			NguiUtil.BringToTop(trans.gameObject, parent.transform.Find("xiake/zhenxing/grid_" + i + "/heroSprite/bloodSprite").gameObject);
			trans.Find("bgSprite").gameObject.SetActive(false);
			trans.Find("heroSprite").gameObject.SetActive(false);

			UIEventListener.Get(zhenxingXiakeGrid.gameObject).onClick = OnZhenxingXiakeClick;
			UIEventListener.Get(zhenxingXiakeGrid.gameObject).onPress = OnZhenxingXiakePress;
		}

		selectID = 0;
		selectList = new List<ulong>();
		// Button names end in _i, and OnPursueTypeClick and OnSelectClick split on the underscore
		// to recover i.
		for (int i = 0; i < 4; i++)
		{
			parent.transform.Find("xiake/button/pursueSprite_" + i + "/Label").gameObject.GetComponent<UILabel>().text = btnNameList[i];
			parent.transform.Find("xiake/button/pursueSprite_" + i + "/sprite_1").gameObject.SetActive(false);
			parent.transform.Find("xiake/button/pursueSprite_" + i + "/sprite_2").gameObject.SetActive(false);
			UIEventListener.Get(parent.transform.Find("xiake/button/pursueSprite_" + i).gameObject).onClick = OnPursueTypeClick;

			parent.transform.Find("xiake/pursueGrid/xiake_" + i + "/sprite_1").gameObject.SetActive(false);
			parent.transform.Find("xiake/pursueGrid/xiake_" + i + "/sprite_2").gameObject.SetActive(false);
			UIEventListener.Get(parent.transform.Find("xiake/pursueGrid/xiake_" + i).gameObject).onClick = OnSelectClick;
		}

		// heroInfoList is static, so this assignment replaces it for every instance. The static
		// SetFormationEffect reads whatever list was assigned last.
		heroPanelTf = parent.transform.Find("xiake/xiakePanel");
		scrollView = heroPanelTf.gameObject.GetComponent<UIScrollView>();
		heroInfoList = new List<HeroInfo>();
		heroGridList = new List<HeroGrid>();
		CommonUtil.GetComponent<UILabel>(parent.transform, "xiake/pursuePanel/normal/Label").text = LanguageXml.GetLanguage("普攻起手连招");
		CommonUtil.GetComponent<UILabel>(parent.transform, "xiake/pursuePanel/unique/Label").text = LanguageXml.GetLanguage("必杀起手连招");
	}

	/// <summary>
	/// Called every frame between OnShow and OnHide. While a press is held, any movement from the
	/// press position turns it into a drag, and the drag icon then follows the pointer.
	/// </summary>
	public void Update()
	{
		if (isPress)
		{
			if (UnityEngine.Input.mousePosition.x != eventPos.x
			    || UnityEngine.Input.mousePosition.y != eventPos.y)
			{
				isClick = false;
			}

			if (!isClick)
			{
				Vector2 tempPos = Vector2.zero;
				// Maps the pointer into a 1920x1080 space centred on the origin, then shifts it by
				// 76. Example: on a 1280-wide screen, mouse x 960 gives (960-640)*1.5-76 = 404.
				tempPos.x = (UnityEngine.Input.mousePosition.x - Screen.width / 2) * (1920f / Screen.width) - 76;
				tempPos.y = (UnityEngine.Input.mousePosition.y - Screen.height / 2) * (1080f / Screen.height) + 76;

				if (dragXiakeGrid != null)
				{
					dragXiakeGrid.transform.localPosition = tempPos;
				}
			}
		}

		// Checked on every frame, pressed or not, so that any release removes the drag holder made
		// by OnZhenxingXiakePress.
		if (UnityEngine.Input.GetButtonUp("Fire1"))
		{
			if (dragXiakeTransform != null)
			{
				GameObject.Destroy(dragXiakeTransform.gameObject);
			}
			GameObject.Destroy(dragXiakeGrid);
		}
	}

	/// <summary>
	/// Must run before any hero data arrives, because every handler reads openData and info, which
	/// are assigned here.
	/// </summary>
	public void OnShow()
	{
		openData = parent.OpenData;


		// Joins the sign names for the hint shown by OnXiakeClick. Signs A, B and C give "A、B、C",
		// with no separator after the last one.
		heroSignStr = string.Empty;
		for (int i = 0; openData.heroSignTypeList != null &&  openData.heroSignTypeList != null && i < openData.heroSignTypeList.Count; i++)
		{
			HeroSignType type = openData.heroSignTypeList[i];
			heroSignStr += HeroSign.GetSignName((int)type);
			if (i < openData.heroSignTypeList.Count - 1)
			{
				heroSignStr += "、";
			}
		}


		info = parent.Info;
		Main.RunInUpdate(Update);

		// Listeners are added before the request, so the reply cannot arrive unheard. The
		// HeroManager listener removes itself on its first call, so it fires once per show; the
		// 6605 listener stays until OnHide.
		if(openData.type == FormationType.YOU_LING_SHAN_ZHUANG)
		{
			SocketManager.AddCmdListener(6605, OnCmd_6605);
			SocketManager.Send(6604);
		}
		else
		{
			HeroManager.AddEventListener("update", OnHeroUpdate);
			HeroManager.UpdateList();
		}

		FormationCompare.AddEventListener("skillChange", onGetSkillChange);

		SocketManager.AddCmdListener(5013, OnCmd_5013);
		SocketManager.AddCmdListener(5015, OnCmd_5015);
		SocketManager.AddCmdListener(5115, OnCmd_5115);
	}

	/// <summary>
	/// Empties the selection buttons' source list. OnHeroUpdate then adds the actor's hero first.
	/// </summary>
	public void clear()
	{
		selectList.Clear();
	}

	/// <summary>
	/// Undoes the registrations made in OnShow, including the per-frame Update.
	/// </summary>
	public void OnHide()
	{
		Main.CancelRunInUpdate(Update);
		FormationCompare.RemoveEventListener("skillChange", onGetSkillChange);

		HeroManager.RemoveEventListener("update", OnHeroUpdate);

		SocketManager.RemoveCmdListener(6605, OnCmd_6605);
		SocketManager.RemoveCmdListener(5013, OnCmd_5013);
		SocketManager.RemoveCmdListener(5015, OnCmd_5015);
		SocketManager.RemoveCmdListener(5115, OnCmd_5115);
	}

	/// <summary>
	/// Fills the hero list one grid per step, waiting 0.005 s between steps. index is the next
	/// heroInfoList position. Grids in heroGridList are reused by position, and new ones are
	/// created only when the pool is short. Example: pool of 10 and addCount 7 means steps 0 to 6
	/// reuse grids, then the final step hides grids 7 to 9.
	/// </summary>
	private void AddGrids(int addCount, int index, int isGuideIndex, int isShangzhenNum)
	{
		int poolCount = heroGridList.Count;
		// The final step: hides the loading alarm that UpdateXiakeList showed and unbinds pooled
		// grids that are not needed.
		if(index == addCount)
		{
			LoadingAlert.HideAlarm();
			while (index < poolCount)
			{
				HeroGrid heroGrid = heroGridList[index];
				heroGrid.Info = null;
				heroGrid.gameObject.SetActive(false);
				index += 1;
			}

			isOnUpHero = false;
			return;
		}

		HeroGrid heroGrid_1;
		if (index < poolCount)
		{
			heroGrid_1 = heroGridList[index];
			heroGrid_1.gameObject.SetActive(true);
		}
		else
		{
			heroGrid_1 = HeroGrid.GetHeroGrid();
			heroGrid_1.isShowOrder = true;
			heroGrid_1.IsShowName = true;
			heroGrid_1.BloodVisible = false;
			heroGrid_1.transform.localScale = Vector3.one * 0.9f;
			xiakeGrid.AddChild(heroGrid_1.transform);
			NguiUtil.BringToTop(xiakeGrid.gameObject, heroGrid_1.gameObject);

			UIEventListener.Get(heroGrid_1.gameObject).onClick = OnXiakeClick;
			UIEventListener.Get(heroGrid_1.gameObject).onPress = OnXiakePress;
			heroGridList.Add(heroGrid_1);
		}

		HeroInfo info = heroInfoList[index];
		if (isOnUpHero)
		{
			heroGrid_1.Clear(false);
		}

		heroGrid_1.Info = info;
		heroGrid_1.BloodVisible = openData.showBlood;

		// isGuideIndex ends up equal to the number of grids filled, and isShangzhenNum counts how
		// many of them are on stage (Index not 0).
		isGuideIndex += 1;
		if (info.Index != 0)
		{
			isShangzhenNum += 1;
		}
		// While a function guide runs, the last grid gets GuideInfo 20003, replacing any earlier
		// one. It is clickable only if that hero is already on stage.
		if (GuideManager.Instance.isFuncGuideRuning && isGuideIndex == addCount)
		{
			if (guideInfo)
				GameObject.DestroyImmediate(guideInfo);
			guideInfo = heroGrid_1.gameObject.AddComponent<GuideInfo>();
			guideInfo.id = 20003;
			guideInfo.transform = heroGrid_1.gameObject.transform;
			guideInfo.isClick = info.Index != 0;
		}
		// With more than four heroes listed, reaching four on-stage heroes makes the guide target
		// clickable whatever hero it is on.
		if (addCount > 4 && isShangzhenNum == 4 && guideInfo != null)//引导玩家去布阵引导下一个阶段
		{
			guideInfo.isClick = true;
		}

		// Reset on every step, so the list stays at its start while it grows.
		scrollView.ResetPosition();

		index += 1;
		// The recursion is asynchronous: UpdateXiakeList returns before most grids exist, and a
		// second call while a chain runs starts another chain; the older chain stops at its next step.
		int gen = addGridsGen;
		SetTimeout.Start(() => { if (gen == addGridsGen) AddGrids(addCount, index, isGuideIndex, isShangzhenNum); }, 0.005f);
	}

	/// <summary>
	/// Clones of the heroList entries that pass the current filter, in display order. It is static
	/// so that SetFormationEffect can read it.
	/// </summary>
	private static List<HeroInfo> heroInfoList;
	private List<HeroGrid> heroGridList;
	private UIScrollView scrollView;
	private Transform heroPanelTf;
	private static Transform effect;
	private static Transform banshenxiang;
	/// <summary>
	/// Filled by OnShow and put into the hint that OnXiakeClick shows when it refuses a hero.
	/// </summary>
	private string heroSignStr = string.Empty; 
	private GuideInfo guideInfo;
	/// <summary>
	/// Bumped by each UpdateXiakeList. Each scheduled AddGrids step compares its captured copy with
	/// this field and stops if they differ.
	/// </summary>
	private int addGridsGen = 0;
	/// <summary>
	/// One-shot handler for the HeroManager fetch. It takes the list, applies orderList, and puts
	/// the actor first in selectList. It rebuilds the hero list unless filter 0 is already active,
	/// then draws the slots and adds each on-stage ID once.
	/// </summary>
	private void OnHeroUpdate(BaseEvent e)
	{
		HeroManager.RemoveEventListener("update", OnHeroUpdate);
		heroList = HeroManager.GetList();
		sortHeroOrder();
		

		selectList.Add(Global.ActorHeroInfo.ID);

		if (this == null) return;

		SwitchPursueType(0);

		UpdateZhenxingXiake();

		foreach (ulong id in info.list)
		{
			if (id == 0)
			{
				continue;
			}

			if (!selectList.Contains(id))
			{
				selectList.Add(id);
			}
		}
		// Keeps selectID pointing at a member of selectList, falling back to the first one, or to
		// 0 when the list is empty.
		if (selectList.Count == 0)
		{
			selectID = 0;
		}
		else if (!selectList.Contains(selectID))
		{
			selectID = selectList[0];
		}
		UpdateSelectList();
	}

	/// <summary>
	/// Reply to request 6604. It wraps each entry's hero_info into heroList. It stays registered,
	/// so the 6604 sent from onGetSkillChange also ends up here.
	/// </summary>
	private void OnCmd_6605(BaseEvent e)
	{
		SocketEvent e2 = (SocketEvent) e;
		Cmd_6605 cmd = new Cmd_6605(e2.Data);

		heroList = new List<HeroInfo>();
		foreach (ShanZhuangHeroInfo heroInfo in cmd.list)
		{
			heroList.Add(heroInfo.hero_info);
		}
		// Reset so that the following SwitchPursueType(0) always rebuilds the list, even when
		// filter 0 was already active.
		pursueType = -1;

		if (this == null) return;

		SwitchPursueType(0);
		UpdateZhenxingXiake();

		foreach (ulong id in info.list)
		{
			if (id == 0)
			{
				continue;
			}

			if (!selectList.Contains(id))
			{
				selectList.Add(id);
			}
		}

		if(selectList.Count == 0)
		{
			selectID = 0;
		}
		else if (!selectList.Contains(selectID))
		{
			selectID = selectList[0];
		}
		UpdateSelectList();
	}

	/// <summary>
	/// Reply to a 5013 move. Positions are 1-based slots, and 0 means the hero list. Replies for
	/// other formation types are ignored.
	/// </summary>
	private void OnCmd_5013(BaseEvent e)
	{
		
		SocketEvent e2 = (SocketEvent) e;
		Cmd_5013 cmd = new Cmd_5013(e2.Data);
		isOnUpHero = true;

		if (cmd.Type == (uint) openData.type)
		{
			if (cmd.FromPos == 0) //侠客从侠客列表拖动到阵势中
			{
				// Example: FromPos 2 and ToPos 5 with FromID A and ToID B gives list[1]=B and
				// list[4]=A. When slot 5 was empty, ToID is 0 and slot 2 empties.
				info.list[Convert.ToInt32(cmd.ToPos - 1)] = cmd.FromID;
			}
			else if (cmd.ToPos == 0) //侠客从阵势中移动到侠客列表
			{
				info.list[Convert.ToInt32(cmd.FromPos - 1)] = cmd.ToID;
			}
			else
			{
				info.list[Convert.ToInt32(cmd.FromPos - 1)] = cmd.ToID;
				info.list[Convert.ToInt32(cmd.ToPos - 1)] = cmd.FromID;
			}

			info.orderList = cmd.orderList;
			sortHeroOrder();

			// Syncs selectList with the new slots: new on-stage IDs are added, and IDs no longer
			// placed are dropped.
			foreach (ulong id in info.list)
			{
				if (id == 0)
				{
					continue;
				}

				if (!selectList.Contains(id))
				{
					selectList.Add(id);
				}
			}

			// Removals are collected first, because removing from selectList while enumerating it
			// would make the List enumerator throw.
			List<ulong> removeList = new List<ulong>();
			foreach (ulong id in selectList)
			{
				if (!info.list.Contains(id))
				{
					removeList.Add(id);
				}
			}

			foreach (ulong id in removeList)
			{
				selectList.Remove(id);
			}

			if (selectList.Count == 0)
			{
				selectID = 0;
			}
			else if (!selectList.Contains(selectID))
			{
				selectID = selectList[0];
			}

			if (parent != null && parent.transform != null)
			{
				// The redraws come after selectList and selectID are fixed, because
				// UpdateSelectList reads both.
				UpdateXiakeList();
				UpdateZhenxingXiake();
				UpdateSelectList();


				// Sends clones rather than the shared heroList entries, each with Index set to its
				// slot. Example: an ID at list[3] gets Index 4.
				List<HeroInfo> forceList = new List<HeroInfo>();
				foreach (ulong id in info.list)
				{
					if (id == 0)
						continue;

					var forceInfo = new HeroInfo(null);
					GetInfo(id).Clone(forceInfo);
					forceList.Add(forceInfo);
				}
				foreach (HeroInfo forceInfo in forceList)
				{
					forceInfo.Index = info.list.IndexOf(forceInfo.ID) + 1;
				}

				var evt = new FormationCompareEvent("heroChange", openData.type, forceList, null);
				FormationCompare.DispathcEvent(evt);
			}

			// Re-checks the arrow hint after the move, and only hides it if the hero has left a
			// back slot.
			CloseEffect();
		}
	}

	/// <summary>
	/// Reply status for a formation request. Any Result other than 1 shows the error text carried
	/// in the reply.
	/// </summary>
	private void OnCmd_5015(BaseEvent e)
	{
		SocketEvent e2 = (SocketEvent) e;
		Cmd_5015 cmd = new Cmd_5015(e2.Data);
		if (cmd.Result != 1)
		{
			Alarm.Show(cmd.GetError());
		}
	}

	private void OnCmd_5115(BaseEvent e)
	{
		SocketEvent e2 = (SocketEvent) e;
		Cmd_5115 cmd = new Cmd_5115(e2.Data);

		// A new fight value for this formation type is stored in info and forwarded to the
		// FormationCompare listeners.
		if (cmd.Type == (uint) openData.type)
		{
			info.fightPoint = cmd.Force;
			FormationCompare.DispathcEvent(new FormationCompareEvent("updateForce", openData.type, null, null, info.fightPoint));

		}
	}

	/// <summary>
	/// Selecting the active filter does nothing. Otherwise the chosen button shows sprite_2 and the
	/// others show sprite_1, then the list is rebuilt.
	/// </summary>
	private void SwitchPursueType(int pursue)
	{
		if (pursue == pursueType)
		{
			return;
		}

		pursueType = pursue;

		for (int i = 0; i < 4; ++i)
		{
			parent.transform.Find("xiake/button/pursueSprite_" + i + "/sprite_1").gameObject.SetActive(i != pursueType);
			parent.transform.Find("xiake/button/pursueSprite_" + i + "/sprite_2").gameObject.SetActive(i == pursueType);
		}

		UpdateXiakeList();
	}

	/// <summary>
	/// Builds heroInfoList from heroList and starts filling the grids. The first AddGrids step runs
	/// before this method returns, and the remaining steps run later on timers.
	/// </summary>
	private void UpdateXiakeList()
	{
		heroInfoList.Clear();
		foreach (HeroInfo heroInfo in heroList)
		{
			if (IsHeroSelectable(heroInfo.HeroID))
			{
				if (pursueType == 0)
				{
					var tempInfo = new HeroInfo(null);
					heroInfo.Clone(tempInfo);
					heroInfoList.Add(tempInfo);
				}
				else
				{
					// The break stops a hero from being added twice when several of its skills
					// match the filter.
					foreach (int skillId in heroInfo.SkillList)
					{
						if (ConfigManager.Instance.skillMap[skillId].PursueType == pursueType)
						{
							var tempInfo = new HeroInfo(null);
							heroInfo.Clone(tempInfo);
							heroInfoList.Add(tempInfo);
							break;
						}
					}
				}
			}
		}

		// Index and PosOrder must be set before sorting, because SortHeroInfo orders by Index.
		sortHeroIndexPos(heroInfoList);
		heroInfoList.Sort(SortHeroInfo);

		LoadingAlert.ShowAlarm(string.Empty, false, 0, true);

		int index = 0;
		int isGuideIndex = 0;
		int isShangzhenNum = 0;
		int addCount = heroInfoList.Count;
		// Incrementing makes any AddGrids chain still pending from an earlier call stop at its
		// next step.
		addGridsGen++;
		AddGrids(addCount, index, isGuideIndex, isShangzhenNum);

		scrollView.ResetPosition();
		// Example: 11 heroes turn the drag off, and 12 turn it on.
		scrollView.disableDragIfFits = (addCount <= MAX_SHOW_NUM);
	}
	/// <summary>
	/// Slot i shows info.list[i-1]. An empty ID clears the grid and shows the background, and any
	/// other ID binds the shared heroList entry.
	/// </summary>
	private void UpdateZhenxingXiake()
	{
		for (int i = 1; i <= 9; ++i)
		{
			ulong id = info.list[i - 1];
			HeroGrid heroGrid = zhenxingXiakeGridList[i - 1];
			if (id == 0)
			{
				heroGrid.Clear(false);

				parent.transform.Find("xiake/zhenxing/grid_" + i + "/bgSprite").gameObject.SetActive(true);
				parent.transform.Find("xiake/zhenxing/grid_" + i + "/heroSprite").gameObject.SetActive(false);
			}
			else
			{
				HeroInfo heroInfo = GetInfo(id);
				heroGrid.isShowOrder = true;
				heroGrid.IsShowName = true;
				heroGrid.Info = heroInfo;

				parent.transform.Find("xiake/zhenxing/grid_" + i + "/bgSprite").gameObject.SetActive(false);
				parent.transform.Find("xiake/zhenxing/grid_" + i + "/heroSprite").gameObject.SetActive(true);

				if (openData.showBlood)
				{
					UISprite sprite = CommonUtil.GetComponent<UISprite>(parent.transform, "xiake/zhenxing/grid_" + i + "/heroSprite/bloodSprite");
					// The bar scales a full width of 112 by the current/max blood ratio. The float
					// cast avoids integer division. Example: 300 of 1200 gives a width of 28.
					sprite.width = (int)((float)heroInfo.BloodCurrentOf / heroInfo.BloodOf * 112);
				}
				else
				{
					parent.transform.Find("xiake/zhenxing/grid_" + i + "/heroSprite/bloodSprite").gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Draws the selection buttons and both combo chains for selectID. IndexOf returns -1 when
	/// selectID is not listed, so then no button is highlighted.
	/// </summary>
	private void UpdateSelectList()
	{
		selectList.Sort(SortHeroId);

		for (int i = 0; i < 4; ++i)
		{
			parent.transform.Find("xiake/pursueGrid/xiake_" + i).gameObject.SetActive(i < selectList.Count);
			parent.transform.Find("xiake/pursueGrid/xiake_" + i + "/sprite_1").gameObject.SetActive(i != selectList.IndexOf(selectID));
			parent.transform.Find("xiake/pursueGrid/xiake_" + i + "/sprite_2").gameObject.SetActive(i == selectList.IndexOf(selectID));

			if (i < selectList.Count)
			{
				HeroInfo heroInfo = GetInfo(selectList[i]);
				CommonUtil.GetComponent<UILabel>(parent.transform, "xiake/pursueGrid/xiake_" + i + "/nameLabel").text = GetInfo(selectList[i]).Name;
			}
		}

		HeroInfo selectHeroInfo = GetInfo(selectID);
		// With no resolvable selection (including selectID 0), both chains are emptied and the
		// unique panel goes to its top position.
		if (selectHeroInfo == null)
		{
			CheckPursueGridNum(normalPursueGrid, 0);
			parent.transform.Find("xiake/pursuePanel/unique").localPosition = new Vector3(-228, -80);
			CheckPursueGridNum(uniquePursueGrid, 0);
			return;
		}
		// The chain searches heroes in ascending slot Index, so front slots are tried first.
		List<ulong> pursueList = new List<ulong>();
		pursueList.AddRange(selectList);
		pursueList.Sort(SortPursueHeroInfo);
	
		List<FormationPursueGridInfo> normalList = new List<FormationPursueGridInfo>();
		List<FormationPursueHeroInfo> heroList = GetPursueHeroInfoList(pursueList);

		// The normal chain starts with the selected hero's first type-1 skill.
		// GetPursueGridInfoList then appends follow-ups, and their ComboCount values are summed
		// into the label.
		SkillConf normalPursue = GetSkillConf(selectHeroInfo, 1);
		if (normalPursue != null)
		{
			FormationPursueGridInfo firstInfo = new FormationPursueGridInfo();
			firstInfo.heroInfo = selectHeroInfo;
			firstInfo.skillID = normalPursue.ID;
			normalList.Add(firstInfo);

			GetPursueGridInfoList(normalList, heroList, normalPursue.OutputPursueType);

			CheckPursueGridNum(normalPursueGrid, normalList.Count);

			int bloodCount = 0;
			for (int i = 0; i < normalList.Count; i++)
			{
				FormationHeroPursueGrid grid = CommonUtil.GetComponent<FormationHeroPursueGrid>(normalPursueGrid.GetChild(i), string.Empty);
				grid.Hero.Info = normalList[i].heroInfo;
				grid.Skill.SkillID = normalList[i].skillID;
				grid.Combo = i + 1;
				bloodCount += ConfigManager.Instance.skillMap[normalList[i].skillID].ComboCount;
			}
			parent.transform.Find("xiake/pursuePanel/normal/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("[FFE632]普攻起手连招（绝杀值 : [-][FF0000]") + bloodCount + LanguageXml.GetLanguage("[-][FFE632]）[-]");
		}

		// The unique panel sits below the normal chain's rows of four, 170 units per row. Example:
		// 5 entries make 2 rows, so y = -420; no entries give -80.
		int halfHeight = (int)Math.Ceiling(normalList.Count / 4f);
		parent.transform.Find("xiake/pursuePanel/unique").localPosition = new Vector3(-228, -halfHeight * 170 - 80);
		

		// Rebuilt rather than reusing heroList, because the normal chain decremented CastCnt on
		// that list's skill entries.
		List<FormationPursueHeroInfo> uniqueHeroList = GetPursueHeroInfoList(pursueList);
		List<FormationPursueGridInfo> uniqueList = new List<FormationPursueGridInfo>();

		SkillConf uniquePursue = GetSkillConf(selectHeroInfo, 2);
		if (uniquePursue != null)
		{
			FormationPursueGridInfo firstInfo = new FormationPursueGridInfo();
			firstInfo.heroInfo = selectHeroInfo;
			firstInfo.skillID = uniquePursue.ID;
			uniqueList.Add(firstInfo);

			GetPursueGridInfoList(uniqueList, uniqueHeroList, uniquePursue.OutputPursueType);

			CheckPursueGridNum(uniquePursueGrid, uniqueList.Count);
			for (int i = 0; i < uniqueList.Count; i++)
			{
				FormationHeroPursueGrid grid = CommonUtil.GetComponent<FormationHeroPursueGrid>(uniquePursueGrid.GetChild(i), string.Empty);
				grid.Hero.Info = uniqueList[i].heroInfo;
				grid.Skill.SkillID = uniqueList[i].skillID;
				grid.Combo = i + 1;
			}
		}

		CommonUtil.GetComponent<UIScrollView>(parent.transform, "xiake/pursuePanel").ResetPosition();
	}

	/// <summary>
	/// Returns the first skill in SkillList whose Type matches, or null. Type 1 is used for the
	/// normal chain and type 2 for the unique chain.
	/// </summary>
	private SkillConf GetSkillConf(HeroInfo heroInfo, int type)
	{
		foreach (int skillID in heroInfo.SkillList)
		{
			SkillConf skill = ConfigManager.Instance.skillMap[skillID];
			if (skill.Type == type)
			{
				return skill;
			}
		}
		return null;
	}

	/// <summary>
	/// For the shan zhuang type, the heroes are fetched again and the 6605 reply redraws
	/// everything. Otherwise only the combo preview is redrawn.
	/// </summary>
	private void onGetSkillChange(BaseEvent e)
	{
		if (openData.type == FormationType.YOU_LING_SHAN_ZHUANG)
		{
			SocketManager.Send(6604);
		}
		else
		{
			UpdateSelectList();
		}
	}

	/// <summary>
	/// One entry per ID, in the given order, holding only the hero's type-3 skills. These are the
	/// only skills a chain can follow on.
	/// </summary>
	private List<FormationPursueHeroInfo> GetPursueHeroInfoList(List<ulong> pursueList)
	{
		List<FormationPursueHeroInfo> heroList = new List<FormationPursueHeroInfo>();
		foreach (ulong pursueID in pursueList)
		{
			HeroInfo heroInfo = GetInfo(pursueID);
			FormationPursueHeroInfo pursue = new FormationPursueHeroInfo();
			pursue.heroInfo = heroInfo;
			foreach (int skillID in heroInfo.SkillList)
			{
				SkillConf skill = ConfigManager.Instance.skillMap[skillID];
				if (skill.Type == 3)
				{
					pursue.skillList.Add(skill.CloneToFormation());
				}
			}
			heroList.Add(pursue);
		}
		return heroList;
	}

	/// <summary>
	/// Depth first: the first skill, in hero order, whose PursueType matches and has CastCnt left
	/// is used up. It is appended, then its OutputPursueType is followed, and the return keeps one
	/// follow-up per step. Output type 0 or no match ends the chain. Because every step uses up a
	/// cast, the chain always ends.
	/// </summary>
	private void GetPursueGridInfoList(List<FormationPursueGridInfo> gridList, List<FormationPursueHeroInfo> heroList, int outputPursueType)
	{
		if (outputPursueType != 0)
		{
			foreach (FormationPursueHeroInfo hero in heroList)
			{
				foreach (SkillConf skill in hero.skillList)
				{
					if (skill.PursueType == outputPursueType && skill.CastCnt > 0)
					{
						skill.CastCnt--;
						FormationPursueGridInfo grid = new FormationPursueGridInfo();
						grid.heroInfo = hero.heroInfo;
						grid.skillID = skill.ID;
						grid.ComboCount = skill.ComboCount;
						gridList.Add(grid);
						GetPursueGridInfoList(gridList, heroList, skill.OutputPursueType);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Acts only while isClick is still true, so a press that moved counts as a drag and not a
	/// click. Success sends 5013 with the slot as the source and 0 as the target, which removes the
	/// hero.
	/// </summary>
	private void OnZhenxingXiakeClick(GameObject obj)
	{
		HeroGrid heroGrid = obj.GetComponent<HeroGrid>();
		if (isClick)
		{
			if (heroGrid.Info == null)
			{
				return;
			}
			if (HeroInfo.IsActor(heroGrid.Info.HeroID) && openData.type != FormationType.YOU_LING_SHAN_ZHUANG)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("主角不可下阵！"));
			}
			else if (Global.ActorInfo.Level < 10)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"));
			}
			else
			{
				int pos = zhenxingXiakeGridList.IndexOf(heroGrid) + 1;
				SocketManager.Send(5013, Convert.ToInt16(openData.type), Convert.ToInt16(pos), heroGrid.Info.ID, Convert.ToInt16(0), Convert.ToUInt64(0), Convert.ToByte(0), Convert.ToByte(0), Convert.ToUInt64(0), Convert.ToUInt64(0), Convert.ToUInt64(0), Convert.ToUInt64(0));
			}
		}
	}

	/// <summary>
	/// On press, a holder with a UIPanel 100 deeper than the hero list is created, and the drag
	/// icon is parked at x 10000 until Update moves it. On release, dropping on spaceSprite removes
	/// the hero, and dropping on another slot swaps with it.
	/// </summary>
	private void OnZhenxingXiakePress(GameObject obj, bool flag)
	{
		isPress = flag;
		HeroGrid heroGrid = obj.GetComponent<HeroGrid>();
		if (heroGrid.Info == null)
		{
			return;
		}
		if (isPress)
		{
			if (dragXiakeTransform != null)
			{
				GameObject.Destroy(dragXiakeTransform.gameObject);
			}
			GameObject.Destroy(dragXiakeGrid);
			isClick = true;
			eventPos = UnityEngine.Input.mousePosition;

			dragXiakeTransform = new GameObject().transform;
			dragXiakeTransform.gameObject.layer = LayerMask.NameToLayer("NGUI");
			dragXiakeTransform.parent = parent.transform;
			dragXiakeTransform.localPosition = Vector3.zero;
			UIPanel panel = dragXiakeTransform.gameObject.AddComponent<UIPanel>();
			panel.depth = CommonUtil.GetComponent<UIPanel>(parent.transform, "xiake/xiakePanel").depth + 100;

			dragXiakeGrid = HeroGrid.GetHeroGrid();
			dragXiakeGrid.Clear(false);
			dragXiakeGrid.Info = heroGrid.Info;
			dragXiakeGrid.transform.parent = dragXiakeTransform.transform;
			dragXiakeGrid.transform.localPosition = new Vector3(10000, 0, 0);
			dragXiakeGrid.transform.localScale = Vector3.one * 0.9f;
			NguiUtil.BringToTop(parent.gameObject, dragXiakeGrid.gameObject);
		}
		else
		{
			if (dragXiakeTransform != null)
			{
				GameObject.Destroy(dragXiakeTransform.gameObject);
			}
			GameObject.Destroy(dragXiakeGrid);
			if (CommonUtil.HitTestScreenPoint(parent.transform.Find("xiake/spaceSprite").gameObject, UnityEngine.Input.mousePosition))
			{
				if (Global.ActorInfo.Level < 10)
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"));
					return;
				}
				int pos = zhenxingXiakeGridList.IndexOf(heroGrid) + 1;
				SocketManager.Send(5013, Convert.ToInt16(openData.type), Convert.ToInt16(pos), heroGrid.Info.ID, Convert.ToInt16(0), Convert.ToUInt64(0), Convert.ToByte(0), Convert.ToByte(0), Convert.ToUInt64(0), Convert.ToUInt64(0), Convert.ToUInt64(0), Convert.ToUInt64(0));
			}
			else
			{
				foreach (Transform trans in zhenxingXiakeTransformList)
				{
					if (CommonUtil.HitTestScreenPoint(trans.gameObject, UnityEngine.Input.mousePosition))
					{
						int pos = zhenxingXiakeGridList.IndexOf(heroGrid) + 1;
						// The target slot number comes from the name grid_N.
						int toPos = Convert.ToInt32(trans.name.Split(Split.SPLIT_UNDERLINE)[1]);
						if (pos != toPos)
						{
							// Sends the target slot's current ID as well, so the reply can put it
							// in the source slot. That ID is 0 if the target slot is empty.
							SocketManager.Send(5013, Convert.ToInt16(openData.type), Convert.ToInt16(pos), heroGrid.Info.ID, Convert.ToInt16(toPos), info.list[toPos - 1], Convert.ToByte(0), Convert.ToByte(0), Convert.ToUInt64(0), Convert.ToUInt64(0), Convert.ToUInt64(0), Convert.ToUInt64(0));
						}
						break;
					}
				}
			}
		}
	}

	private void OnPursueTypeClick(GameObject obj)
	{
		// The filter index comes from the name pursueSprite_i.
		int i = Convert.ToInt32(obj.name.Split(Split.SPLIT_UNDERLINE)[1]);
		SwitchPursueType(i);
	}

	private void OnSelectClick(GameObject obj)
	{
		// The button index comes from the name xiake_i and indexes selectList, which
		// UpdateSelectList has just sorted and drawn.
		int i = Convert.ToInt32(obj.name.Split(Split.SPLIT_UNDERLINE)[1]);
		if (selectList[i] != selectID)
		{
			selectID = selectList[i];
			UpdateSelectList();
		}
	}

	/// <summary>
	/// Places an off-stage hero in the first empty slot and counts the slots already filled. Heroes
	/// already on stage (Index not 0) are ignored.
	/// </summary>
	private void OnXiakeClick(GameObject obj)
	{
		if (obj != null && info != null)
		{
			HeroGrid heroGrid = obj.GetComponent<HeroGrid>();
			if (heroGrid != null)
			{
				int emptyIndex = 0;
				int upCount = 0;
				// Visits slots in the order 1,4,7,2,5,8,3,6,9. Example: with slots 1 and 4 filled,
				// emptyIndex becomes 7.
				for (int index = 1; index <= 9; index++)
				{
					ulong id = info.list[GetPosIndex(index) - 1];
					if (id == 0)
					{
						if (emptyIndex == 0)
						{
							emptyIndex = GetPosIndex(index);
						}
					}
					else
					{
						upCount++;
					}
				}

				if (heroGrid.Info.Index == 0)
				{
					if (upCount >= 4)
					{
						Alarm.Show(LanguageXml.GetLanguage("上阵英雄数量已满！"));
					}

					bool isSelectable = IsHeroSelectable(heroGrid.Info.HeroID);
					if (isSelectable)
					{
						SocketManager.Send(5013, Convert.ToInt16(openData.type), Convert.ToInt16(0), heroGrid.Info.ID, Convert.ToInt16(emptyIndex), info.list[emptyIndex - 1], Convert.ToByte(0), Convert.ToByte(0), Convert.ToUInt64(0), Convert.ToUInt64(0), Convert.ToUInt64(0), Convert.ToUInt64(0));
					}
					else
					{
						string tip = LanguageXml.GetLanguage("请上阵$name属性的侠客"); ;
						tip = tip.Replace("$name", heroSignStr);

						Alarm.Show(tip);
					}
				}
			}
		}
	}

	/// <summary>
	/// Only the shan zhuang type with a non-empty sign list restricts heroes. A hero passes if any
	/// of its signs is in that list or is HeroSignType.all.
	/// </summary>
	private bool IsHeroSelectable(int HeroID)
	{
		if (openData.type == FormationType.YOU_LING_SHAN_ZHUANG && openData.heroSignTypeList != null && openData.heroSignTypeList.Count > 0)
		{
			List<int> signList = ConfigManager.Instance.heroConfMap[HeroID].signList;
			bool isSelectable = false;
			for(int i=0;i<signList.Count;i++)
			{
				HeroSignType sign = (HeroSignType)signList[i];
				if (openData.heroSignTypeList.IndexOf(sign) >= 0 || sign == HeroSignType.all)
				{
					isSelectable = true;
					break;
				}
			}
			return isSelectable;
		}
		return true;
	}
	/// <summary>
	/// Maps scan step 1 to 9 onto slots 1,4,7,2,5,8,3,6,9. Any other value gives slot 1.
	/// </summary>
	private int GetPosIndex(int index)
	{
		switch (index)
		{
			case 1:
				return 1;
			case 2:
				return 4;
			case 3:
				return 7;
			case 4:
				return 2;
			case 5:
				return 5;
			case 6:
				return 8;
			case 7:
				return 3;
			case 8:
				return 6;
			case 9:
				return 9;
			default:
				return 1;
		}
	}

	/// <summary>
	/// 通过指定id，在侠客列表中查找出该侠客的阵位，返回index
	/// 查找失败返回0
	/// </summary>
	public static int GetFormationHeroIndex(int id, List<HeroInfo> hero)
	{
		
		// The first entry with a matching HeroID wins. Its Index is the one last set by
		// sortHeroIndexPos.
		for(int i=0;i<hero.Count;i++)
		{
			if(id== hero[i].HeroID)
			{
				return hero[i].Index;
			}
		}
		return 0;
	}

	/// <summary>
	/// 陆小凤加成效果
	/// </summary>
	public static void SetFormationEffect()
	{
		// Shows the arrow and tip only for hero 1001 in slots 4 to 9. Slots 4 to 6 start at x 557
		// and tween in 0.75 s, slots 7 to 9 start at x 777 and take 1.5 s, and y steps 220 per
		// row. Example: slot 8 goes from (777,113) to (337,113).
		int index = GetFormationHeroIndex(1001, heroInfoList);
		if(index==1 || index==2 || index==3 || index==0)
		{
			effect.gameObject.SetActive(false);
			banshenxiang.gameObject.SetActive(false);
			return;
		}
		else
		{
			effect.gameObject.SetActive(true);
			banshenxiang.gameObject.SetActive(true);
		}

		TweenPosition tween = effect.GetComponent<TweenPosition>();
		switch(index)
		{
		case 4:
		case 5:
		case 6:
			effect.localPosition = new Vector3(557, 333-(index-4)*220, 0);
			tween.from = effect.localPosition;
			tween.to = new Vector3(337, effect.localPosition.y, 0);
			tween.duration = 0.75f;
			tween.enabled = true;
			break;

		case 7:
		case 8:
		case 9:
			effect.localPosition = new Vector3(777, 333-(index-7)*220, 0);
			tween.from = effect.localPosition;
			tween.to = new Vector3(337, effect.localPosition.y, 0);
			tween.duration = 1.5f;
			tween.enabled = true;
			break;

		}
	}

	/// <summary>
	/// Only re-checks while the arrow is visible, so this can hide it but never show it.
	/// </summary>
	public void CloseEffect()
	{
		if (effect.gameObject.activeSelf)
		{
			SetFormationEffect();
		}
	}

	private void onClickSkill(GameObject obj)
	{
		// Opens the actor skill module for this formation type if that feature is open; otherwise
		// the feature's not-open tip is shown.
		if (AppOpenManager.Contains((int)AppType.HERO_SKILL))
		{
			ModuleManager.Show(ModuleEnum.UI_ACTOR_SKILL, openData.type);
		}
		else
		{
			PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.HERO_SKILL));
		}

	}

	/// <summary>
	/// List grids only record the press position and state. Update's movement check then clears
	/// isClick.
	/// </summary>
	private void OnXiakePress(GameObject obj, bool flag)
	{
		isPress = flag;
		HeroGrid heroGrid = obj.GetComponent<HeroGrid>();

		if (isPress)
		{
			isClick = true;

			eventPos = UnityEngine.Input.mousePosition;
		}
	}

	private int SortHeroId(ulong heroId1, ulong heroId2)
	{
		return HeroInfo.SortHeroInfo(GetInfo(heroId1), GetInfo(heroId2));
	}

	/// <summary>
	/// Actor first, then higher Index, then higher Level, Star and Quality, then lower HeroID.
	/// Example: non-actors at Index 3 and 0 put the Index 3 hero first, so off-stage heroes come
	/// last.
	/// </summary>
	private static int SortHeroInfo(HeroInfo info_1, HeroInfo info_2)
	{
		if (HeroInfo.IsActor(info_1.HeroID) && !HeroInfo.IsActor(info_2.HeroID))
		{
			return -1;
		}
		if (!HeroInfo.IsActor(info_1.HeroID) && HeroInfo.IsActor(info_2.HeroID))
		{
			return 1;
		}
		if (info_1.Index > info_2.Index)
		{
			return -1;
		}
		if (info_1.Index < info_2.Index)
		{
			return 1;
		}
		if (info_1.Level > info_2.Level)
		{
			return -1;
		}
		if (info_1.Level < info_2.Level)
		{
			return 1;
		}
		if (info_1.Star > info_2.Star)
		{
			return -1;
		}
		if (info_1.Star < info_2.Star)
		{
			return 1;
		}
		if (info_1.Quality > info_2.Quality)
		{
			return -1;
		}
		if (info_1.Quality < info_2.Quality)
		{
			return 1;
		}
		if (info_1.HeroID < info_2.HeroID)
		{
			return -1;
		}
		return 1;
	}

	/// <summary>
	/// Ascending slot Index; equal Index values return 1.
	/// </summary>
	private int SortPursueHeroInfo(ulong id_1, ulong id_2)
	{
		HeroInfo info_1 = GetInfo(id_1);
		HeroInfo info_2 = GetInfo(id_2);

		if (info_1.Index < info_2.Index)
		{
			return -1;
		}
		return 1;
	}

	/// <summary>
	/// Adds or destroys children until the count matches. Example: 2 children with 5 needed adds 3;
	/// 6 children with 2 needed destroys child 0 four times.
	/// </summary>
	private void CheckPursueGridNum(UIGrid grid, int numChildren)
	{
		int numOfNeedAdd = numChildren - grid.GetChildList().Count;
		for (int i = numOfNeedAdd; i > 0; i--)
		{
			FormationHeroPursueGrid pursueGrid = FormationHeroPursueGrid.GetGrid();
			grid.AddChild(pursueGrid.transform);
			NguiUtil.BringToTop(grid.gameObject, pursueGrid.gameObject);
			pursueGrid.transform.localScale = Vector3.one * 1.2f;
		}
		for (int i = numOfNeedAdd; i < 0; i++)
		{
			Transform trans = grid.GetChild(0);
			// Destroyed at once, so the next GetChild(0) returns the next child and Reposition
			// sees the final set.
			GameObject.DestroyImmediate(trans.gameObject);
		}
		grid.Reposition();
	}

	/// <summary>
	/// Linear search of heroList that returns the shared entry, not a copy. It returns null for 0
	/// or any ID that is not present.
	/// </summary>
	private HeroInfo GetInfo(ulong id)
	{
		foreach (HeroInfo info in heroList)
		{
			if (info.ID == id)
			{
				return info;
			}
		}

		return null;
	}

	// 特殊顺序首发位
	private void sortHeroOrder()
	{
		// Clears every order, then gives the hero at orderList position i the order i+1, skipping
		// 0 entries. Example: orderList [0, 77] gives hero 77 order 2.
		for (int i = 0; i < heroList.Count; ++i)
		{
			heroList[i].order = 0;
		}

		for (int i = 0; i < info.orderList.Count; ++i)
		{
			for (int j = 0; j < heroList.Count; ++j)
			{
				if (info.orderList[i] != 0 && info.orderList[i] == heroList[j].ID)
				{
					heroList[j].order = i + 1;
				}
			}
		}
	}

	// 真实上阵及横向顺序排序
	private void sortHeroIndexPos(List<HeroInfo> list = null)
	{
		// Index becomes the 1-based slot, or 0 when off stage, and PosOrder becomes the rank among
		// placed heroes in slot order. Example: [0,A,0,B,...] gives A Index 2 PosOrder 1, and B
		// Index 4 PosOrder 2. The loop variable hides the field, hence this.info.
		foreach (HeroInfo info in heroList)
		{
			info.Index = this.info.list.IndexOf(info.ID) + 1;
			info.PosOrder = 0;
		}

		if (list != null)
		{
			// The clones in list are separate objects from heroList's entries, so each one needs
			// its own update.
			for (int i = 0; i < list.Count; ++i)
			{
				list[i].Index = this.info.list.IndexOf(list[i].ID) + 1;
				list[i].PosOrder = 0;
			}
		}

		// 列表所有上阵侠客
		List<ulong> onStagelist = new List<ulong>();
		for (int i = 0; i < info.list.Count; ++i)
		{
			if (info.list[i] > 0)
			{
				onStagelist.Add(info.list[i]);
			}
		}

		// 更新横向索引
		for (int i = 0; i < onStagelist.Count; ++i)
		{
			if (list != null)
			{
				foreach (HeroInfo hero in list)
				{
					if (hero.ID == onStagelist[i])
					{
						hero.PosOrder = i + 1;
					}
				}

				foreach (HeroInfo hero in heroList)
				{
					if (hero.ID == onStagelist[i])
					{
						hero.PosOrder = i + 1;
					}
				}
			}
			else
			{
				foreach (HeroInfo hero in heroList)
				{
					if (hero.ID == onStagelist[i])
					{
						hero.PosOrder = i + 1;
					}
				}
			}
		}
	}
}
