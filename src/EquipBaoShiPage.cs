/*
 * Runs the gem panel for one piece of equipment: an inset view with five equipment slots, a
 * combine view with five feed slots around a target gem, and a left-hand bag listing the player's
 * gems. Server replies fill the shared state: jewelDict holds the bag, equipJewelStatus holds the
 * gems set in the equipment, and each handler defers its UI work to the next frame. Clicks and
 * drags check their rules locally, then send inset, remove or combine requests. The replies
 * refresh the grids and ask for the bag again. The owner calls SetEquipInfo before checkInfo or
 * showInfo, and pairs each OnShow with an OnHide, which removes the same command listeners and the
 * per-frame drag update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain class, not a component. It holds its own transforms and grids, which are hidden and
/// cleared for reuse, not destroyed, between equipment changes.
/// </summary>
public class EquipBaoShiPage
{
	/// <summary>
	/// Gets the updated equipment after every inset, remove or combine reply.
	/// </summary>
	private EquipChuanDaiPage chuanDaiPage;

	/// <summary>
	/// One flag per combine feed slot, set while the slot holds a gem. Every feed-slot loop runs
	/// over this array's length of 5.
	/// </summary>
	private bool[] alreadyComNum = new bool[5];

	/// <summary>
	/// Set for half a second after a double click on an inset gem, so the single-click handler and
	/// its 300 ms timer don't also open the combine view.
	/// </summary>
	private bool doubleClickFlag;

	private Transform transform;

	private Transform BG;

	private HeroInfo currentHeroInfo;

	private EquipItemInfo currentEquipInfo;

	private EquipUpgradeConf currentEquipConf;

	private Transform jewelInsetLeft;

	private Transform jewelInsetRight;

	private Transform insetJewel;

	private Transform comJewel;

	private List<Transform> jewelInsetTranList = new List<Transform>();

	/// <summary>
	/// Inset grids keyed by equipment slot index 0 to 4. An entry is created once per slot and then
	/// reused, so its event handlers are attached only once.
	/// </summary>
	private Dictionary<int, JewelGrid> jewelInsetGridDict = new Dictionary<int, JewelGrid>();

	private List<JewelGrid> jewelList = new List<JewelGrid>();

	private List<Transform> jewelComTranList = new List<Transform>();

	/// <summary>
	/// Feed-slot grids keyed by feed slot index, created on first use and afterwards only cleared
	/// and hidden.
	/// </summary>
	private Dictionary<int, JewelGrid> comJewelDict = new Dictionary<int, JewelGrid>();

	/// <summary>
	/// Maps feed slot to the server ID of the gem placed there. It is the source of the combine
	/// request and of the counts handed back to the bag on leaving the combine view.
	/// </summary>
	private Dictionary<int, int> JewelComChildDict = new Dictionary<int, int>();

	/// <summary>
	/// Bag gems keyed by server ID. Replies replace entries one by one and never remove an ID that
	/// the reply leaves out.
	/// </summary>
	private Dictionary<int, JewelItemInfo> jewelDict = new Dictionary<int, JewelItemInfo>();

	/// <summary>
	/// Gems currently set in the equipment, each with its slot index. It is replaced by the 6161
	/// reply, appended to on a successful inset, and trimmed on a removal.
	/// </summary>
	private List<EquipBaoShiPage.EquipJewelStatus> equipJewelStatus = new List<EquipBaoShiPage.EquipJewelStatus>();

	private UISlider barExp;

	private UILabel expNum;

	private UILabel addExpNum;

	private Transform equipCenter;

	private Transform jewelCenter;

	/// <summary>
	/// Time of the last accepted single click on an inset gem. Another click within one second of
	/// it is ignored.
	/// </summary>
	private float timeFlag = 1E-06f;

	private UIPanel scrollView;

	private UIButton buttonJewelBag;

	private UIButton buttonBack;

	private UIButton buttonCom;

	private UIButton buttonFull;

	private UIButton buttonComBack;

	/// <summary>
	/// Mode flags: openJewelBag tracks the left bag panel, and the other two pick which of the two
	/// right-hand views handles drops and clicks.
	/// </summary>
	private bool openJewelBag;

	private bool insetJewePage;

	private bool comJewelPage;

	/// <summary>
	/// Bag grids keyed by gem server ID, rebuilt on every InitJewelBag. Only gems with a bag count
	/// above zero get an entry, so lookups by server ID assume the gem came from the bag.
	/// </summary>
	private Dictionary<int, JewelGrid> jewelBagGridDict = new Dictionary<int, JewelGrid>();

	private ItemGrid equipGrid;

	private JewelGrid targetJewelGrid;

	/// <summary>
	/// Equipment slot of the gem being combined into. It is sent with the combine request, and the
	/// reply uses it to find the new target in the equipment's jewel_slots.
	/// </summary>
	private int targetComJewelPos;

	private int addExp;

	private JewelItemInfo targetComJewelInfo;

	private UIGrid jewelBagGrid;

	private GuideInfo guideInfo;

	private GuideInfo stoneGuideInfo;

	private GameObject _guideObj;

	/// <summary>
	/// Attribute prefix of the current equipment: the part of its attribute name before the split
	/// separator. Bag sorting and greying compare each gem's prefix with it.
	/// </summary>
	private string arrName;

	/// <summary>
	/// Set when an inset request comes from a drop onto a specific slot, so the reply places the
	/// gem at toIndex instead of the first empty slot.
	/// </summary>
	private bool insetJewelPressFlag;

	private int toIndex = -1;

	/// <summary>
	/// Slot of the latest remove request. The remove reply reads it to know which inset grid to
	/// clear.
	/// </summary>
	private int putOffPos = -1;

	private bool isJewelPress;

	private JewelGrid tempJewelGrid;

	/// <summary>
	/// A press counts as a click until the pointer moves from eventPos. After that, UpdatePress
	/// moves the drag ghost with the pointer.
	/// </summary>
	private bool isClick;

	private Vector3 eventPos;

	/// <summary>
	/// Temporary object with its own top-depth UIPanel that hosts the ghost grid during a drag. It
	/// is created on press and destroyed on release.
	/// </summary>
	private Transform dragJewelTransform;

	private JewelGrid clickTempGrid;

	private bool doNotClick;

	/// <summary>
	/// Recomputed by the AddExp setter. While true, onClickCom asks for confirmation before
	/// sending.
	/// </summary>
	private bool isExpFullOver;

	/// <summary>
	/// Looks up every child by a fixed path, so renaming any of these objects in the prefab makes
	/// Find return null and a later call throw.
	/// </summary>
	public EquipBaoShiPage(Transform tran, Transform bg, EquipChuanDaiPage ecdp)
	{
		this.chuanDaiPage = ecdp;
		this.transform = tran;
		this.BG = bg;
		this.jewelInsetLeft = this.transform.Find("jewelInsetLeft");
		this.jewelInsetRight = this.transform.Find("jewelInsetRight");
		this.jewelBagGrid = this.jewelInsetLeft.Find("scrollView/Grid").GetComponent<UIGrid>();
		this.scrollView = this.jewelInsetLeft.Find("scrollView").GetComponent<UIPanel>();
		this.insetJewel = this.jewelInsetRight.Find("insetJewel");
		this.comJewel = this.jewelInsetRight.Find("comJewel");
		this.equipCenter = this.insetJewel.Find("equip");
		this.jewelCenter = this.comJewel.Find("jewelCenter");
		this.barExp = this.jewelCenter.Find("Bar").GetComponent<UISlider>();
		this.expNum = this.jewelCenter.Find("expNum").GetComponent<UILabel>();
		this.addExpNum = this.jewelCenter.Find("addExpNum").GetComponent<UILabel>();
		// Slots are named jewel0 to jewel4. Several handlers read the slot index back as the
		// single character at position 5 of the name, e.g. "jewel3" gives 3, so the names must
		// keep that form.
		for (int i = 0; i < 5; i++)
		{
			this.jewelInsetTranList.Add(this.insetJewel.Find("jewel" + i));
			this.jewelComTranList.Add(this.comJewel.Find("jewel" + i));
		}
		for (int j = 0; j < this.jewelInsetTranList.Count; j++)
		{
			UIEventListener.Get(this.jewelInsetTranList[j].Find("plus").gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickOpenBag);
		}
		this.buttonJewelBag = this.insetJewel.Find("buttonJewelBag").GetComponent<UIButton>();
		this.buttonBack = this.insetJewel.Find("buttonBack").GetComponent<UIButton>();
		this.buttonCom = this.comJewel.Find("buttonCom").GetComponent<UIButton>();
		this.buttonFull = this.comJewel.Find("buttonFull").GetComponent<UIButton>();
		this.buttonComBack = this.comJewel.Find("buttonComBack").GetComponent<UIButton>();
		// Starting layout: bag closed, combine view hidden, and the inset view showing only the
		// open-bag button.
		this.jewelInsetLeft.gameObject.SetActive(false);
		this.comJewel.gameObject.SetActive(false);
		this.buttonBack.gameObject.SetActive(false);
		this.buttonCom.gameObject.SetActive(false);
		this.insetJewePage = true;
		UIEventListener.Get(this.buttonJewelBag.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickOpenJewelBag);
		UIEventListener.Get(this.buttonBack.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickBack);
		UIEventListener.Get(this.buttonCom.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickCom);
		UIEventListener.Get(this.buttonFull.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickFull);
		UIEventListener.Get(this.buttonComBack.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickComBack);
		// Attaches a guide marker with a fixed id to the open-bag button, which UpdateGuideInfo
		// later marks as clicked.
		if (this.guideInfo == null)
		{
			this.guideInfo = this.buttonJewelBag.gameObject.AddComponent<GuideInfo>();
			this.guideInfo.id = 50092;
			this.guideInfo.transform = this.buttonJewelBag.gameObject.transform;
		}
	}

	/// <summary>
	/// With no equipment set, shows the background in place of the page. Otherwise it shows the
	/// page and refreshes it through showInfo.
	/// </summary>
	public void checkInfo()
	{
		if (this.currentEquipInfo == null)
		{
			this.BG.gameObject.SetActive(true);
			this.transform.gameObject.SetActive(false);
		}
		else
		{
			this.BG.gameObject.SetActive(false);
			this.transform.gameObject.SetActive(true);
			this.showInfo();
		}
	}

	/// <summary>
	/// Each handler is registered only when HasCmdListener reports none for that command, so
	/// repeated OnShow calls do not stack handlers. The page then sends 6179 and starts UpdatePress
	/// every frame.
	/// </summary>
	public void OnShow(int page = -1)
	{
		if (!SocketManager.HasCmdListener(6166u))
		{
			SocketManager.AddCmdListener(6166u, new Action<BaseEvent>(this.OnCmd_6166));
		}
		if (!SocketManager.HasCmdListener(6170u))
		{
			SocketManager.AddCmdListener(6170u, new Action<BaseEvent>(this.OnCmd_6170));
		}
		if (!SocketManager.HasCmdListener(6168u))
		{
			SocketManager.AddCmdListener(6168u, new Action<BaseEvent>(this.OnCmd_6168));
		}
		if (!SocketManager.HasCmdListener(6161u))
		{
			SocketManager.AddCmdListener(6161u, new Action<BaseEvent>(this.OnCmd_6161));
		}
		if (!SocketManager.HasCmdListener(6180u))
		{
			SocketManager.AddCmdListener(6180u, new Action<BaseEvent>(this.OnCmd_6180));
		}
		SocketManager.Send(6179u, new object[0]);
		Main.RunInUpdate(new Action(this.UpdatePress));
	}

	/// <summary>
	/// Removes the handlers with newly built delegates. .NET delegate equality compares method and
	/// target, so these match the ones OnShow added.
	/// </summary>
	public void OnHide()
	{
		Main.CancelRunInUpdate(new Action(this.UpdatePress));
		SocketManager.RemoveCmdListener(6166u, new Action<BaseEvent>(this.OnCmd_6166));
		SocketManager.RemoveCmdListener(6170u, new Action<BaseEvent>(this.OnCmd_6170));
		SocketManager.RemoveCmdListener(6168u, new Action<BaseEvent>(this.OnCmd_6168));
		SocketManager.RemoveCmdListener(6161u, new Action<BaseEvent>(this.OnCmd_6161));
		SocketManager.RemoveCmdListener(6180u, new Action<BaseEvent>(this.OnCmd_6180));
	}

	/// <summary>
	/// Rebuilds the bag grid from jewelDict: it sorts, creates one grid per gem with a bag count
	/// above zero, pads with blanks, and then reapplies the inset icons.
	/// </summary>
	private void InitJewelBag()
	{
		if (this.currentEquipInfo != null)
		{
			this.arrName = EquipManager.getEquipAttributeName(this.currentEquipInfo.ID).Split(Split.SPLIT_4)[0];
		}
		// The panel is switched on for the rebuild and switched back off at the end if the bag was
		// closed, so its visible state is unchanged.
		if (!this.openJewelBag)
		{
			this.jewelInsetLeft.gameObject.SetActive(true);
		}
		// DestroyImmediate removes the old children at once, so the child count taken after the
		// loop sees only the new grids.
		List<Transform> childList = this.jewelBagGrid.GetChildList();
		foreach (Transform child in childList)
		{
			UnityEngine.Object.DestroyImmediate(child.gameObject);
		}
		this.jewelBagGridDict.Clear();
		List<JewelItemInfo> sortedJewels = new List<JewelItemInfo>();
		foreach (int jewelServerID in this.jewelDict.Keys)
		{
			sortedJewels.Add(this.jewelDict[jewelServerID]);
		}
		// sortJewelInfo puts gems matching the equipment's attribute first, each group in
		// ascending ID order.
		sortedJewels.Sort(new Comparison<JewelItemInfo>(this.sortJewelInfo));
		foreach (JewelItemInfo jewelInfo in sortedJewels)
		{
			if (jewelInfo.jewel_inBag > 0)
			{
				int stoneType = ConfigManager.Instance.getStoneByID(jewelInfo.ID).stoneType;
				string attributeName = EquipBaoShiPage.getJewelAttributeName(stoneType).Split(Split.SPLIT_4)[0];
				JewelGrid jewelGrid = JewelGrid.GetJewelGrid();
				jewelGrid.Info = jewelInfo;
				jewelGrid.isShowExp(false);
				// Gems of another attribute are greyed. Their click shows a popup and they get no
				// press handler, so they cannot be dragged.
				if (attributeName != this.arrName)
				{
					jewelGrid.SetGrey(true);
					UIEventListener.Get(jewelGrid.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickGrey);
				}
				else
				{
					UIEventListener.Get(jewelGrid.gameObject).onClick = new UIEventListener.VoidDelegate(this.onJewelBagClick);
					UIEventListener.Get(jewelGrid.gameObject).onPress = new UIEventListener.BoolDelegate(this.onJewelBagPress);
				}
				this.jewelBagGrid.AddChild(jewelGrid.transform);
				this.jewelBagGridDict.Add(jewelInfo.ServerID, jewelGrid);
				NguiUtil.BringToTop(this.scrollView.gameObject, jewelGrid.gameObject);
				// Unity's overloaded == treats a destroyed object as null, so after a rebuild the
				// first new gem grid becomes the guide target.
				if (this._guideObj == null)
				{
					this._guideObj = jewelGrid.gameObject;
				}
			}
		}
		// Pads the grid to at least six cells with empty grids that are not put in
		// jewelBagGridDict. Example: two gems listed gives four blanks, and seven gems gives none.
		int count = this.jewelBagGrid.GetChildList().Count;
		if (count < 6)
		{
			for (int i = count; i < 6; i++)
			{
				JewelGrid emptyGrid = JewelGrid.GetJewelGrid();
				emptyGrid.Clear();
				emptyGrid.isShowExp(false);
				this.jewelBagGrid.AddChild(emptyGrid.transform);
			}
		}
		this.scrollView.depth = ModuleManager.TopDepth;
		if (!this.openJewelBag)
		{
			this.jewelInsetLeft.gameObject.SetActive(false);
		}
		// Inset icons are reapplied because each one's ChangeUp mark depends on the bag contents
		// just loaded.
		foreach (EquipBaoShiPage.EquipJewelStatus jewelStatus in this.equipJewelStatus)
		{
			this.setCurrJewelOfIcon(this.jewelInsetTranList[jewelStatus.index], jewelStatus);
		}
		SetTimeout.Start(new Action(this.AddStoneGuide), 1f, true);
	}

	/// <summary>
	/// Polled by the timeout until a bag grid exists. Once it attaches the guide marker, it cancels
	/// its own timeout.
	/// </summary>
	private void AddStoneGuide()
	{
		if (this.stoneGuideInfo == null && this._guideObj != null)
		{
			this.stoneGuideInfo = this._guideObj.AddComponent<GuideInfo>();
			this.stoneGuideInfo.id = 50094;
			this.stoneGuideInfo.transform = this._guideObj.transform;
			SetTimeout.Clear(new Action(this.AddStoneGuide));
		}
	}

	private void OnClickGrey(GameObject go)
	{
		PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此部位不能镶嵌该类型的宝石"), 1.5f);
	}

	public void SetHeroInfo(HeroInfo info)
	{
		this.currentHeroInfo = info;
	}

	public void SetEquipInfo(EquipItemInfo equipInfo)
	{
		this.currentEquipInfo = equipInfo;
	}

	/// <summary>
	/// Order matters here. onClickComBack first hands feed-slot counts back to the bag while
	/// JewelComChildDict still holds them, and only then is that map cleared.
	/// </summary>
	public void showInfo()
	{
		this.onClickComBack(null);
		this.clearComJewelGridList();
		this.clearInsetGridList();
		this.equipJewelStatus = null;
		this.equipJewelStatus = new List<EquipBaoShiPage.EquipJewelStatus>();
		if (this.currentEquipInfo != null)
		{
			this.BG.gameObject.SetActive(false);
			this.currentEquipConf = EquipManager.getEquipAdvanceConf(this.currentEquipInfo.Conf.ID);
			int equipPos = EquipManager.getEquipPos(this.currentEquipConf.id);
			int upgrade_level = this.currentEquipInfo.upgrade_level;
			EquipManager.setEquipQualityName(this.insetJewel.Find("equip/name").GetComponent<UILabel>(), this.currentEquipConf.name, upgrade_level);
			this.setCurrEqpOfIcon();
			// Sends 6160 with the equipment's server ID. The bag is then rebuilt from the
			// jewelDict already loaded.
			SocketManager.Send(6160u, new object[]
			{
				this.currentEquipInfo.ServerID
			});
			this.InitJewelBag();
		}
	}

	private void onClickOpenJewelBag(GameObject go)
	{
		if (this.insetJewePage)
		{
			this.comJewelPage = false;
		}
		this.jewelInsetLeft.gameObject.SetActive(true);
		this.buttonBack.gameObject.SetActive(true);
		this.buttonJewelBag.gameObject.SetActive(false);
		this.openJewelBag = true;
		this.UpdateGuideInfo(go);
	}

	private void UpdateGuideInfo(GameObject obj)
	{
		if (GuideManager.Instance.isFuncGuideRuning)
		{
			GuideInfo guide = obj.GetComponent<GuideInfo>();
			if (guide != null)
			{
				guide.isClick = true;
				this.buttonJewelBag.gameObject.SetActive(false);
			}
		}
	}

	private void onClickBack(GameObject go)
	{
		this.jewelInsetLeft.gameObject.SetActive(false);
		this.buttonBack.gameObject.SetActive(false);
		this.buttonJewelBag.gameObject.SetActive(true);
		this.openJewelBag = false;
	}

	/// <summary>
	/// The two lowest decimal digits of an ID act as the gem level, and 10 is refused as full.
	/// Example: an ID ending in 10 gives 10 % 100 = 10.
	/// </summary>
	private void onClickCom(GameObject go)
	{
		if (this.targetComJewelInfo.ID % 100 == 10)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("目标宝石已满级！"), 1.5f);
		}
		else if (this.isExpFullOver)
		{
			Alert.Show(LanguageXml.GetLanguage("合成宝石经验将溢出，是否继续合成？"), new Action(this.comJewelOK), null, string.Empty, string.Empty, string.Empty, false, false, null, false, null);
		}
		else
		{
			this.comJewelOK();
		}
	}

	/// <summary>
	/// Groups feed slots by gem server ID before sending. Example: slots {0:A, 1:A, 2:B} become
	/// {A:2, B:1}.
	/// </summary>
	private void comJewelOK()
	{
		Dictionary<int, int> jewelCounts = new Dictionary<int, int>();
		using (Dictionary<int, int>.Enumerator enumerator = this.JewelComChildDict.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, int> comChild = enumerator.Current;
				if (jewelCounts.ContainsKey(comChild.Value))
				{
					jewelCounts[comChild.Value] += 1;
				}
				else
				{
					jewelCounts.Add(comChild.Value, 1);
				}
			}
		}
		// Packet layout, all unsigned ints: equipment server ID, target slot, number of pairs,
		// then each gem server ID followed by its count.
		ByteArray byteArray = new ByteArray();
		byteArray.WriteUnsignedInt((uint)this.currentEquipInfo.ServerID);
		byteArray.WriteUnsignedInt((uint)this.targetComJewelPos);
		byteArray.WriteUnsignedInt((uint)jewelCounts.Count);
		foreach (int jewelServerID in jewelCounts.Keys)
		{
			byteArray.WriteUnsignedInt((uint)jewelServerID);
			byteArray.WriteUnsignedInt((uint)jewelCounts[jewelServerID]);
		}
		SocketManager.Send(6167u, new object[]
		{
			byteArray
		});
	}

	/// <summary>
	/// Fills the feed slots automatically. It takes bag gems of the target's stone type at or below
	/// the target's level, highest level first, and stops after five. With five or more slots
	/// already filled it only writes a log line.
	/// </summary>
	private void onClickFull(GameObject go)
	{
		if (this.targetComJewelInfo.ID % 100 == 10)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("目标宝石已满级！"), 1.5f);
		}
		else
		{
			int filledCount = 0;
			for (int i = 0; i < this.alreadyComNum.Length; i++)
			{
				if (this.alreadyComNum[i])
				{
					filledCount++;
				}
			}
			if (filledCount >= 5)
			{
				Debug.Log(LanguageXml.GetLanguage("已有宝石！"));
			}
			else
			{
				int lastSlot = -1;
				if (this.jewelDict.Count > 0)
				{
					// Example: with the target at level 3 and the bag holding two level-3 gems and
					// four level-1 gems, slots 0 and 1 get the level-3 gems and slots 2 to 4 get
					// level-1 gems.
					List<KeyValuePair<int, JewelItemInfo>> jewelsByLevel = new List<KeyValuePair<int, JewelItemInfo>>(this.jewelDict);
					jewelsByLevel.Sort((KeyValuePair<int, JewelItemInfo> first, KeyValuePair<int, JewelItemInfo> second) => (second.Value.ID % 100).CompareTo(first.Value.ID % 100));
					foreach (KeyValuePair<int, JewelItemInfo> jewelEntry in jewelsByLevel)
					{
						if (jewelEntry.Value.jewel_inBag > 0 && ConfigManager.Instance.getStoneByID(jewelEntry.Value.ID).stoneType == ConfigManager.Instance.getStoneByID(this.targetComJewelInfo.ID).stoneType && jewelEntry.Value.ID % 100 <= this.targetComJewelInfo.ID % 100)
						{
							int jewel_inBag = jewelEntry.Value.jewel_inBag;
							for (int j = 0; j < jewel_inBag; j++)
							{
								// lastSlot is the last filled slot; it stops after slot 4, which fills
								// 5 slots in total. Slots are taken in order from 0, ignoring any
								// already filled by hand.
								if (lastSlot >= 4)
								{
									break;
								}
								lastSlot++;
								this.addJewelToComPos(lastSlot, jewelEntry.Value);
							}
						}
					}
					// lastSlot still being -1 means no bag gem passed the filter, so the buttons
					// stay as they are.
					if (lastSlot == -1)
					{
						PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你的背包内没有符合条件的宝石！"), 1.5f);
						return;
					}
				}
				else
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你的背包内没有符合条件的宝石！"), 1.5f);
					return;
				}
				this.buttonCom.gameObject.SetActive(true);
				this.buttonFull.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Places one gem in a feed slot. It lowers that gem's shown bag count by one, adds the gem's
	/// own exp plus its configured Exp to AddExp, and records the slot in JewelComChildDict. The
	/// gem's server ID must be in jewelBagGridDict, or the indexer throws.
	/// </summary>
	private void addJewelToComPos(int Solt, JewelItemInfo info)
	{
		if (this.targetComJewelInfo.ID % 100 == 10)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("目标宝石已满级!"), 1.5f);
		}
		else
		{
			this.jewelBagGridDict[info.ServerID].setCurrentNum(this.jewelBagGridDict[info.ServerID].getShowNum - 1);
			// Assigning through the property also refreshes the +exp label and the overflow flag.
			this.AddExp = this.AddExp + info.exp + ConfigManager.Instance.getStoneByID(info.ID).Exp;
			this.addComJewel2Dict(Solt, info);
			if (this.comJewelDict.ContainsKey(Solt))
			{
				this.comJewelDict[Solt].Info = info;
				this.comJewelDict[Solt].Label = string.Empty;
				this.comJewelDict[Solt].Solt = Solt;
				this.comJewelDict[Solt].gameObject.SetActive(true);
				this.alreadyComNum[Solt] = true;
			}
			else
			{
				// A new feed grid gets its click and drag-off handlers here, once. Reused grids
				// keep theirs.
				JewelGrid jewelGrid = JewelGrid.GetJewelGrid();
				jewelGrid.transform.parent = this.jewelComTranList[Solt];
				jewelGrid.transform.localPosition = Vector3.zero;
				jewelGrid.Info = info;
				jewelGrid.ChangeUp = false;
				jewelGrid.Label = string.Empty;
				jewelGrid.Solt = Solt;
				jewelGrid.transform.localScale *= 0.92f;
				UIEventListener.Get(jewelGrid.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickPutOffComJewel);
				UIEventListener.Get(jewelGrid.gameObject).onPress = new UIEventListener.BoolDelegate(this.onClickPutOffComJewelPress);
				this.comJewelDict.Add(Solt, jewelGrid);
				this.alreadyComNum[Solt] = true;
				NguiUtil.BringToTop(this.jewelComTranList[Solt].gameObject, jewelGrid.gameObject);
			}
		}
	}

	/// <summary>
	/// Returns to the inset view. If the bag is open, each feed-slot entry adds one back to its bag
	/// grid's shown count, undoing the decrements made by addJewelToComPos. The map itself is left
	/// for clearComJewelGridList to empty.
	/// </summary>
	private void onClickComBack(GameObject go)
	{
		this.insetJewePage = true;
		this.comJewelPage = false;
		this.comJewel.gameObject.SetActive(false);
		this.insetJewel.gameObject.SetActive(true);
		if (this.openJewelBag)
		{
			foreach (int slot in this.JewelComChildDict.Keys)
			{
				this.jewelBagGridDict[this.JewelComChildDict[slot]].setCurrentNum(this.jewelBagGridDict[this.JewelComChildDict[slot]].getShowNum + 1);
			}
			this.buttonJewelBag.gameObject.SetActive(false);
			this.buttonBack.gameObject.SetActive(true);
		}
		else
		{
			this.buttonJewelBag.gameObject.SetActive(true);
			this.buttonBack.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Writes the equipment's attribute prefix into the type label of all ten slots, inset and
	/// feed. It then reuses the equipment grid by setting Info, or creates it once and sets ItemID.
	/// </summary>
	private void setCurrEqpOfIcon()
	{
		this.clearInsetGridList();
		if (this.currentEquipInfo != null)
		{
			string attributeName = EquipManager.getEquipAttributeName(this.currentEquipInfo.ID).Split(Split.SPLIT_4)[0];
			for (int i = 0; i < 5; i++)
			{
				this.jewelInsetTranList[i].Find("typeLabel").GetComponent<UILabel>().text = attributeName;
				this.jewelComTranList[i].Find("typeLabel").GetComponent<UILabel>().text = attributeName;
			}
			if (this.equipGrid != null)
			{
				this.equipGrid.Clear();
				this.equipGrid.Info = this.currentEquipInfo;
				this.equipGrid.Label = string.Empty;
			}
			else
			{
				this.equipGrid = ItemGrid.GetItemGrid();
				this.equipGrid.transform.parent = this.equipCenter;
				this.equipGrid.transform.localScale *= 0.92f;
				this.equipGrid.transform.localPosition = Vector3.zero;
				NguiUtil.BringToTop(this.equipCenter.gameObject, this.equipGrid.gameObject);
				this.equipGrid.ItemID = this.currentEquipInfo.ID;
				this.equipGrid.Label = string.Empty;
			}
		}
	}

	/// <summary>
	/// Shows a set gem in its inset slot. It reuses the slot's grid when one exists, and only a
	/// newly created grid gets the click, double-click and press handlers from addMouse2Me.
	/// </summary>
	private void setCurrJewelOfIcon(Transform place, EquipBaoShiPage.EquipJewelStatus ejs)
	{
		if (this.jewelInsetGridDict.ContainsKey(ejs.index))
		{
			this.jewelInsetGridDict[ejs.index].gameObject.SetActive(true);
			this.jewelInsetGridDict[ejs.index].Info = ejs.jewelInfo;
			this.jewelInsetGridDict[ejs.index].ChangeUp = this.isJewelCom(ejs.jewelInfo);
			this.jewelInsetGridDict[ejs.index].Label = string.Empty;
			this.jewelInsetGridDict[ejs.index].Solt = ejs.index;
		}
		else
		{
			JewelGrid jewelGrid = JewelGrid.GetJewelGrid();
			jewelGrid.transform.parent = place;
			jewelGrid.transform.localScale *= 0.91f;
			jewelGrid.transform.localPosition = Vector3.zero;
			NguiUtil.BringToTop(place.gameObject, jewelGrid.gameObject);
			jewelGrid.Info = ejs.jewelInfo;
			jewelGrid.ChangeUp = this.isJewelCom(ejs.jewelInfo);
			jewelGrid.Label = string.Empty;
			jewelGrid.Solt = ejs.index;
			this.jewelInsetGridDict.Add(ejs.index, jewelGrid);
			this.addMouse2Me(jewelGrid);
		}
	}

	/// <summary>
	/// True when the bag holds at least one gem with the same stone type, a level no higher than
	/// this gem, and a count above zero. A level-10 gem always gives false.
	/// </summary>
	private bool isJewelCom(JewelItemInfo jii)
	{
		int stoneType = ConfigManager.Instance.getStoneByID(jii.ID).stoneType;
		if (jii.Conf.ID % 100 == 10)
		{
			return false;
		}
		int jewelServerID;
		using (Dictionary<int, JewelItemInfo>.KeyCollection.Enumerator enumerator = this.jewelDict.Keys.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				jewelServerID = enumerator.Current;
				if (ConfigManager.Instance.getStoneByID(this.jewelDict[jewelServerID].ID).stoneType == stoneType && this.jewelDict[jewelServerID].Conf.ID % 100 <= jii.Conf.ID % 100 && this.jewelDict[jewelServerID].jewel_inBag > 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Dragging a set gem does anything only while the bag is open. Releasing it over the bag
	/// background sends a remove request for the gem's slot.
	/// </summary>
	private void onEquipJewelPress(GameObject go, bool state)
	{
		if (this.openJewelBag)
		{
			this.isJewelPress = state;
			JewelGrid jewelGrid = go.GetComponent<JewelGrid>();
			JewelItemInfo info = jewelGrid.Info;
			if (this.isJewelPress)
			{
				// The ghost starts far off screen at x = 10000 and stays there until UpdatePress
				// sees the pointer move. TweenAlpha with a duration of 0 sets it to half opacity
				// at once.
				this.isClick = true;
				this.eventPos = UnityEngine.Input.mousePosition;
				this.dragJewelTransform = new GameObject().transform;
				this.dragJewelTransform.gameObject.layer = LayerMask.NameToLayer("NGUI");
				this.dragJewelTransform.transform.parent = this.transform;
				this.dragJewelTransform.transform.localPosition = Vector3.zero;
				UIPanel dragPanel = this.dragJewelTransform.gameObject.AddComponent<UIPanel>();
				dragPanel.depth = ModuleManager.TopDepth;
				this.tempJewelGrid = JewelGrid.GetJewelGrid();
				this.tempJewelGrid.Clear();
				this.tempJewelGrid.Info = jewelGrid.Info;
				this.tempJewelGrid.Label = string.Empty;
				this.tempJewelGrid.Name = string.Empty;
				this.tempJewelGrid.isShowExp(false);
				this.tempJewelGrid.transform.parent = this.dragJewelTransform.transform;
				this.tempJewelGrid.transform.localPosition = new Vector3(10000f, 0f, 0f);
				this.tempJewelGrid.transform.localScale = Vector3.one * 0.8f;
				TweenAlpha.Begin(this.tempJewelGrid.gameObject, 0f, 0.5f);
				NguiUtil.BringToTop(this.transform.gameObject, this.tempJewelGrid.gameObject);
			}
			else
			{
				UnityEngine.Object.Destroy(this.dragJewelTransform.gameObject);
				UnityEngine.Object.Destroy(this.tempJewelGrid);
				if (CommonUtil.HitTestScreenPoint(this.jewelInsetLeft.Find("bg1").gameObject, UnityEngine.Input.mousePosition))
				{
					int serverID = this.currentEquipInfo.ServerID;
					// The slot index comes from the parent's name, e.g. "jewel2" gives 2.
					// putOffPos keeps it for the remove reply.
					int index = int.Parse(go.transform.parent.name.Substring(5, 1));
					this.putOffPos = index;
					if (this.insetJewePage)
					{
						SocketManager.Send(6165u, new object[]
						{
							serverID,
							index
						});
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws the combine target in the center, reusing one grid. It needs targetComJewelInfo to be
	/// set, since the AddExp reset at the end reads it.
	/// </summary>
	private void setTargetJewelIcon()
	{
		if (this.targetJewelGrid != null)
		{
			this.targetJewelGrid.Clear();
		}
		else
		{
			this.targetJewelGrid = JewelGrid.GetJewelGrid();
			this.targetJewelGrid.transform.parent = this.jewelCenter;
			this.targetJewelGrid.transform.localPosition = Vector3.zero;
		}
		this.targetJewelGrid.Info = this.targetComJewelInfo;
		this.targetJewelGrid.Label = string.Empty;
		this.targetJewelGrid.transform.localScale = Vector3.one * 0.92f;
		this.targetJewelGrid.isShowExp(false);
		Stone stoneByID = ConfigManager.Instance.getStoneByID(this.targetComJewelInfo.ID);
		// Progress is the current exp over the level's total. Example: 150 of 600 gives 0.25.
		this.barExp.value = (float)this.targetComJewelInfo.exp * 1f / ((float)stoneByID.totalExp * 1f);
		if (this.targetComJewelInfo.ID % 100 == 10)
		{
			this.expNum.text = string.Empty;
		}
		else
		{
			this.expNum.text = this.targetComJewelInfo.exp.ToString();
		}
		// Resetting AddExp clears the +exp label and recomputes the overflow flag for the new
		// target.
		this.AddExp = 0;
		NguiUtil.BringToTop(this.jewelCenter.gameObject, this.targetJewelGrid.gameObject);
	}

	/// <summary>
	/// On press it builds a drag ghost. On release it finds the slot under the pointer and
	/// validates the drop for the active view.
	/// </summary>
	private void onJewelBagPress(GameObject obj, bool pressed)
	{
		this.isJewelPress = pressed;
		JewelGrid jewelGrid = obj.GetComponent<JewelGrid>();
		JewelItemInfo info = jewelGrid.Info;
		if (this.isJewelPress)
		{
			this.isClick = true;
			this.eventPos = Input.mousePosition;
			this.dragJewelTransform = new GameObject().transform;
			this.dragJewelTransform.gameObject.layer = LayerMask.NameToLayer("NGUI");
			this.dragJewelTransform.transform.parent = this.transform;
			this.dragJewelTransform.transform.localPosition = Vector3.zero;
			UIPanel dragPanel = this.dragJewelTransform.gameObject.AddComponent<UIPanel>();
			dragPanel.depth = ModuleManager.TopDepth;
			this.tempJewelGrid = JewelGrid.GetJewelGrid();
			this.tempJewelGrid.Clear();
			this.tempJewelGrid.Info = jewelGrid.Info;
			this.tempJewelGrid.Label = string.Empty;
			this.tempJewelGrid.Name = string.Empty;
			this.tempJewelGrid.isShowExp(false);
			TweenAlpha.Begin(this.tempJewelGrid.gameObject, 0f, 0.5f);
			this.tempJewelGrid.transform.parent = this.dragJewelTransform.transform;
			this.tempJewelGrid.transform.localPosition = new Vector3(10000f, 0f, 0f);
			this.tempJewelGrid.transform.localScale = Vector3.one * 0.8f;
			NguiUtil.BringToTop(this.transform.gameObject, this.tempJewelGrid.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(this.dragJewelTransform.gameObject);
			UnityEngine.Object.Destroy(this.tempJewelGrid);
			// Only the first inset slot hit by the pointer is handled, and every outcome after the
			// hit test returns.
			if (this.insetJewePage)
			{
				using (List<Transform>.Enumerator enumerator = this.jewelInsetTranList.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Transform insetSlot = enumerator.Current;
						if (CommonUtil.HitTestScreenPoint(insetSlot.gameObject, Input.mousePosition))
						{
							this.toIndex = Convert.ToInt32(insetSlot.name.Substring(5, 1));
							int stoneType = ConfigManager.Instance.getStoneByID(info.ID).stoneType;
							string jewelAttributeName = EquipBaoShiPage.getJewelAttributeName(stoneType);
							// This compares the full attribute strings, not the prefixes that
							// InitJewelBag uses for greying.
							if (EquipManager.getEquipAttributeName(this.currentEquipInfo.Conf.ID) != jewelAttributeName)
							{
								PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("宝石与装备属性不符！"), 1.5f);
							}
							else
							{
								for (int i = 0; i < this.equipJewelStatus.Count; i++)
								{
									if (this.equipJewelStatus[i].index == this.toIndex)
									{
										PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("该位置已有宝石！"), 1.5f);
										return;
									}
								}
								// The flag makes the inset reply use toIndex instead of
								// recomputing the first empty slot.
								this.insetJewelPressFlag = true;
								int equipServerID = this.currentEquipInfo.ServerID;
								int jewelServerID = info.ServerID;
								SocketManager.Send(6164u, new object[]
								{
									equipServerID,
									this.toIndex,
									jewelServerID
								});
							}
							return;
						}
					}
				}
			}
			if (this.comJewelPage)
			{
				using (List<Transform>.Enumerator enumerator2 = this.jewelComTranList.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						Transform comSlot = enumerator2.Current;
						if (CommonUtil.HitTestScreenPoint(comSlot.gameObject, Input.mousePosition))
						{
							// A feed-slot drop is refused if the slot is occupied, the stone type
							// differs, or the gem's Conf.ID is above the target's. Otherwise it
							// switches to the combine button and places the gem.
							int slotIndex = Convert.ToInt32(comSlot.name.Substring(5, 1));
							if (this.alreadyComNum[slotIndex])
							{
								PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("该位置已有宝石！"), 1.5f);
								return;
							}
							else if (ConfigManager.Instance.getStoneByID(info.ID).stoneType != ConfigManager.Instance.getStoneByID(this.targetComJewelInfo.ID).stoneType)
							{
								PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("宝石种类不符！"), 1.5f);
								return;
							}
							else if (info.Conf.ID > this.targetComJewelInfo.Conf.ID)
							{
								PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("宝石等级不符！"), 1.5f);
								return;
							}
							else
							{
								this.buttonCom.gameObject.SetActive(true);
								this.buttonFull.gameObject.SetActive(false);
								this.addJewelToComPos(slotIndex, info);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A click inserts into the first free slot in the inset view, or the first free feed slot in
	/// the combine view. The press handler is removed on entry and put back on every path except a
	/// successful inset request.
	/// </summary>
	private void onJewelBagClick(GameObject obj)
	{
		UIEventListener.Get(obj).onPress = null;
		JewelGrid jewelGrid = obj.transform.GetComponent<JewelGrid>();
		JewelItemInfo info = jewelGrid.Info;
		// A shown count of 0 means every copy of this gem already sits in a feed slot.
		if (jewelGrid.getShowNum == 0)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("宝石数量不足！"), 1.5f);
			UIEventListener.Get(obj).onPress = new UIEventListener.BoolDelegate(this.onJewelBagPress);
		}
		else
		{
			if (this.insetJewePage)
			{
				int stoneType = ConfigManager.Instance.getStoneByID(info.ID).stoneType;
				string jewelAttributeName = EquipBaoShiPage.getJewelAttributeName(stoneType);
				if (EquipManager.getEquipAttributeName(this.currentEquipInfo.Conf.ID) != jewelAttributeName)
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("宝石与装备属性不符！"), 1.5f);
					return;
				}
				int equipServerID = this.currentEquipInfo.ServerID;
				// getFirstEmptySlot returns 5 when all five slots are occupied, so only values
				// below 5 are sent.
				int firstEmptySlot = this.getFirstEmptySlot();
				int jewelServerID = info.ServerID;
				if (firstEmptySlot < 5)
				{
					SocketManager.Send(6164u, new object[]
					{
						equipServerID,
						firstEmptySlot,
						jewelServerID
					});
				}
				else
				{
					UIEventListener.Get(obj).onPress = new UIEventListener.BoolDelegate(this.onJewelBagPress);
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("镶嵌位置已满！"), 1.5f);
				}
				// The stone guide is marked clicked even when the slots are full.
				if (this.stoneGuideInfo != null)
				{
					this.stoneGuideInfo.isClick = true;
				}
			}
			// The combine path repeats the type and level rules of a drop. getFirstComEmpty
			// returns -1 when all five feed slots are taken.
			if (this.comJewelPage)
			{
				UIEventListener.Get(obj).onPress = new UIEventListener.BoolDelegate(this.onJewelBagPress);
				if (ConfigManager.Instance.getStoneByID(info.ID).stoneType != ConfigManager.Instance.getStoneByID(this.targetComJewelInfo.ID).stoneType)
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("宝石种类不符！"), 1.5f);
				}
				else if (info.Conf.ID > this.targetComJewelInfo.Conf.ID)
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("宝石等级不符！"), 1.5f);
				}
				else
				{
					int firstComEmpty = this.getFirstComEmpty();
					if (firstComEmpty == -1)
					{
						PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("最多添加5个宝石！"), 1.5f);
					}
					else
					{
						this.addJewelToComPos(firstComEmpty, info);
					}
				}
			}
		}
	}

	/// <summary>
	/// Undoes addJewelToComPos for the clicked feed gem: it subtracts the same exp, clears and
	/// hides the slot, and gives one back to the bag count. When no feed slot is left filled, the
	/// auto-fill button returns.
	/// </summary>
	private void onClickPutOffComJewel(GameObject obj)
	{
		int slotIndex = int.Parse(obj.transform.parent.name.Substring(5, 1));
		JewelItemInfo info = obj.transform.GetComponent<JewelGrid>().Info;
		this.AddExp = this.AddExp - info.exp - ConfigManager.Instance.getStoneByID(info.ID).Exp;
		this.comJewelDict[slotIndex].Clear();
		this.JewelComChildDict.Remove(slotIndex);
		this.alreadyComNum[slotIndex] = false;
		if (!this.isJewelInCom())
		{
			this.buttonFull.gameObject.SetActive(true);
			this.buttonCom.gameObject.SetActive(false);
		}
		this.comJewelDict[slotIndex].gameObject.SetActive(false);
		this.jewelBagGridDict[info.ServerID].setCurrentNum(this.jewelBagGridDict[info.ServerID].getShowNum + 1);
	}

	/// <summary>
	/// The same ghost drag as the bag grids. A feed gem released over the bag background is taken
	/// out of its slot in the same way as onClickPutOffComJewel.
	/// </summary>
	private void onClickPutOffComJewelPress(GameObject go, bool state)
	{
		this.isJewelPress = state;
		JewelGrid jewelGrid = go.GetComponent<JewelGrid>();
		JewelItemInfo info = jewelGrid.Info;
		if (this.isJewelPress)
		{
			this.isClick = true;
			this.eventPos = Input.mousePosition;
			this.dragJewelTransform = new GameObject().transform;
			this.dragJewelTransform.gameObject.layer = LayerMask.NameToLayer("NGUI");
			this.dragJewelTransform.transform.parent = this.transform;
			this.dragJewelTransform.transform.localPosition = Vector3.zero;
			UIPanel dragPanel = this.dragJewelTransform.gameObject.AddComponent<UIPanel>();
			dragPanel.depth = ModuleManager.TopDepth;
			this.tempJewelGrid = JewelGrid.GetJewelGrid();
			this.tempJewelGrid.Clear();
			this.tempJewelGrid.Info = jewelGrid.Info;
			this.tempJewelGrid.Name = string.Empty;
			this.tempJewelGrid.Label = string.Empty;
			this.tempJewelGrid.transform.parent = this.dragJewelTransform.transform;
			this.tempJewelGrid.transform.localPosition = new Vector3(10000f, 0f, 0f);
			this.tempJewelGrid.transform.localScale = Vector3.one * 0.8f;
			TweenAlpha.Begin(this.tempJewelGrid.gameObject, 0f, 0.5f);
			NguiUtil.BringToTop(this.transform.gameObject, this.tempJewelGrid.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(this.dragJewelTransform.gameObject);
			UnityEngine.Object.Destroy(this.tempJewelGrid);
			if (CommonUtil.HitTestScreenPoint(this.jewelInsetLeft.Find("bg1").gameObject, Input.mousePosition))
			{
				int slotIndex = int.Parse(go.transform.parent.name.Substring(5, 1));
				this.AddExp = this.AddExp - info.exp - ConfigManager.Instance.getStoneByID(info.ID).Exp;
				this.comJewelDict[slotIndex].Clear();
				this.JewelComChildDict.Remove(slotIndex);
				this.alreadyComNum[slotIndex] = false;
				if (!this.isJewelInCom())
				{
					this.buttonFull.gameObject.SetActive(true);
					this.buttonCom.gameObject.SetActive(false);
				}
				this.comJewelDict[slotIndex].gameObject.SetActive(false);
				this.jewelBagGridDict[info.ServerID].setCurrentNum(this.jewelBagGridDict[info.ServerID].getShowNum + 1);
			}
		}
	}

	/// <summary>
	/// Sets or overwrites the gem server ID recorded for a feed slot.
	/// </summary>
	private void addComJewel2Dict(int solt, JewelItemInfo jii)
	{
		if (this.JewelComChildDict.ContainsKey(solt))
		{
			this.JewelComChildDict[solt] = jii.ServerID;
		}
		else
		{
			this.JewelComChildDict.Add(solt, jii.ServerID);
		}
	}

	/// <summary>
	/// Reads a count, then that many gem records. Each record replaces any entry with the same
	/// server ID.
	/// </summary>
	private void OnCmd_6180(BaseEvent e)
	{
		ByteArray data = (e as SocketEvent).Data;
		int jewelCount = (int)data.ReadUnsignedInt();
		for (int i = 0; i < jewelCount; i++)
		{
			JewelItemInfo jewelItemInfo = new JewelItemInfo(data);
			if (this.jewelDict.ContainsKey(jewelItemInfo.ServerID))
			{
				this.jewelDict.Remove(jewelItemInfo.ServerID);
			}
			this.jewelDict.Add(jewelItemInfo.ServerID, jewelItemInfo);
		}
		// EquipManager receives this same dictionary object, so later changes made here are
		// visible through it.
		EquipManager.JewelDict = this.jewelDict;
		// The bag rebuild and the red-point event run on the next frame through
		// Main.RunInNextFrame.
		Main.RunInNextFrame(delegate
		{
			this.InitJewelBag();
			EquipManager.DispathcEvent(new EquipRedPointEvent("showInset", false));
		});
	}

	/// <summary>
	/// An empty reply leaves the current status list and icons untouched. Otherwise the list is
	/// replaced and every slot is redrawn on the next frame.
	/// </summary>
	private void OnCmd_6161(BaseEvent e)
	{
		SocketEvent socketEvent = e as SocketEvent;
		ByteArray data = socketEvent.Data;
		int statusCount = (int)data.ReadUnsignedInt();
		if (statusCount > 0)
		{
			this.equipJewelStatus = null;
			this.equipJewelStatus = new List<EquipBaoShiPage.EquipJewelStatus>();
			for (int i = 0; i < statusCount; i++)
			{
				EquipBaoShiPage.EquipJewelStatus item = default(EquipBaoShiPage.EquipJewelStatus);
				JewelItemInfo jewelInfo = new JewelItemInfo(data);
				int upValue;
				// A byte above zero gives upFlag false, and a zero byte gives true. Each index
				// that follows must be 0 to 4, because it indexes jewelInsetTranList.
				if ((int)data.ReadUnsignedByte() > 0)
				{
					upValue = 0;
				}
				else
				{
					upValue = 1;
				}
				bool upFlag = upValue != 0;
				int index = (int)data.ReadUnsignedInt();
				item.jewelInfo = jewelInfo;
				item.upFlag = upFlag;
				item.index = index;
				this.equipJewelStatus.Add(item);
			}
			Main.RunInNextFrame(delegate
			{
				foreach (EquipBaoShiPage.EquipJewelStatus jewelStatus in this.equipJewelStatus)
				{
					this.setCurrJewelOfIcon(this.jewelInsetTranList[jewelStatus.index], jewelStatus);
				}
			});
		}
	}

	/// <summary>
	/// Combine result. It reads the equipment, then a count and the updated gem records, and
	/// applies them on the next frame.
	/// </summary>
	private void OnCmd_6168(BaseEvent e)
	{
		SocketEvent socketEvent = (SocketEvent)e;
		ByteArray data = socketEvent.Data;
		EquipItemInfo eInfo = new EquipItemInfo(data);
		int jewelCount = (int)data.ReadUnsignedInt();
		List<JewelItemInfo> tJewellist = new List<JewelItemInfo>();
		for (int i = 0; i < jewelCount; i++)
		{
			JewelItemInfo item = new JewelItemInfo(data);
			tJewellist.Add(item);
		}
		Main.RunInNextFrame(delegate
		{
			this.buttonCom.gameObject.SetActive(false);
			this.buttonFull.gameObject.SetActive(true);
			this.playerEffect();
			SingletonInstance<SoundManager>.Instance.Play(204006, false, 0f, 0f, null, false, false, 2);
			for (int i = 0; i < tJewellist.Count; i++)
			{
				if (this.jewelDict.ContainsKey(tJewellist[i].ServerID))
				{
					this.jewelDict.Remove(tJewellist[i].ServerID);
				}
				this.jewelDict.Add(tJewellist[i].ServerID, tJewellist[i]);
				// The record whose server ID sits in the equipment's jewel_slots at the target
				// slot becomes the new target, and the combine view is redrawn around it.
				if (tJewellist[i].ServerID == eInfo.jewel_slots[this.targetComJewelPos])
				{
					this.targetComJewelInfo = tJewellist[i];
					this.targetJewelGrid.Clear();
					// The feed slots are cleared without handing their counts back, because
					// InitJewelBag below rebuilds the bag from the updated jewelDict.
					this.clearComJewelGridList();
					this.setTargetJewelIcon();
				}
			}
			EquipManager.changeEquip(eInfo);
			this.chuanDaiPage.SetEquipInfo(eInfo);
			this.InitJewelBag();
			SocketManager.Send(6160u, new object[]
			{
				this.currentEquipInfo.ServerID
			});
		});
	}

	/// <summary>
	/// Inset or remove result. A leading type byte of 0 means a gem was set and 1 means one was
	/// taken off, followed by the equipment and the gem.
	/// </summary>
	private void OnCmd_6166(BaseEvent e)
	{
		SocketEvent socketEvent = (SocketEvent)e;
		ByteArray data = socketEvent.Data;
		int type = (int)data.ReadUnsignedByte();
		EquipItemInfo eii = new EquipItemInfo(data);
		JewelItemInfo jii = new JewelItemInfo(data);
		Main.RunInNextFrame(delegate
		{
			this.chuanDaiPage.SetEquipInfo(eii);
			if (type == 0)
			{
				SingletonInstance<SoundManager>.Instance.Play(204004, false, 0f, 0f, null, false, false, 2);
				int slot;
				// A click inset recomputes the first empty slot from the same status list it used
				// before. That gives the slot the request named, as long as the list has not
				// changed in between.
				if (this.insetJewelPressFlag)
				{
					this.insetJewelPressFlag = false;
					slot = this.toIndex;
				}
				else
				{
					slot = this.getFirstEmptySlot();
				}
				// A reused grid already has its handlers, so only a newly created grid goes
				// through addMouse2Me.
				if (this.jewelInsetGridDict.ContainsKey(slot))
				{
					this.jewelInsetGridDict[slot].gameObject.SetActive(true);
					this.jewelInsetGridDict[slot].Info = jii;
					this.jewelInsetGridDict[slot].Solt = slot;
					this.jewelInsetGridDict[slot].ChangeUp = true;
					this.jewelInsetGridDict[slot].Label = string.Empty;
				}
				else
				{
					JewelGrid jewelGrid = JewelGrid.GetJewelGrid();
					jewelGrid.transform.parent = this.jewelInsetTranList[slot];
					jewelGrid.transform.localScale *= 0.92f;
					jewelGrid.transform.localPosition = Vector3.zero;
					jewelGrid.Info = jii;
					jewelGrid.ChangeUp = true;
					jewelGrid.Label = string.Empty;
					NguiUtil.BringToTop(this.jewelInsetTranList[slot].gameObject, jewelGrid.gameObject);
					this.jewelInsetGridDict.Add(slot, jewelGrid);
					this.addMouse2Me(jewelGrid);
				}
				EquipBaoShiPage.EquipJewelStatus equipJewelStatus = default(EquipBaoShiPage.EquipJewelStatus);
				EquipManager.changeEquip(eii);
				equipJewelStatus.jewelInfo = jii;
				equipJewelStatus.index = slot;
				equipJewelStatus.upFlag = false;
				this.equipJewelStatus.Add(equipJewelStatus);
				this.ShowBaoshiEffect(type, equipJewelStatus);
				if (this.stoneGuideInfo != null)
				{
					this.stoneGuideInfo.isClick = true;
				}
			}
			else if (type == 1)
			{
				// Removal clears the grid at putOffPos and drops only the first status entry with
				// that index.
				EquipManager.changeEquip(eii);
				if (this.jewelInsetGridDict.ContainsKey(this.putOffPos))
				{
					SingletonInstance<SoundManager>.Instance.Play(204005, false, 0f, 0f, null, false, false, 2);
					this.jewelInsetGridDict[this.putOffPos].Clear();
					this.jewelInsetGridDict[this.putOffPos].gameObject.SetActive(false);
					for (int i = 0; i < this.equipJewelStatus.Count; i++)
					{
						if (this.equipJewelStatus[i].index == this.putOffPos)
						{
							this.equipJewelStatus.RemoveAt(i);
							break;
						}
					}
				}
				else
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("相应位置没有宝石"), 1.5f);
				}
			}
			// After either type of reply, the page sends 6179 again.
			SocketManager.Send(6179u, new object[0]);
		});
	}

	/// <summary>
	/// Maps an operation and error code to a localized popup: operation 1 for inset errors, 2 for
	/// removal errors and 3 for combine errors. A pair not listed leaves the message empty, and the
	/// popup is still shown with it.
	/// </summary>
	private void OnCmd_6170(BaseEvent e)
	{
		SocketEvent socketEvent = (SocketEvent)e;
		ByteArray data = socketEvent.Data;
		int operation = (int)data.ReadUnsignedInt();
		int errorCode = (int)data.ReadUnsignedInt();
		string message = string.Empty;
		if (operation == 1)
		{
			int code = errorCode;
			if (code != 1)
			{
				if (code != 2)
				{
					if (code == 3)
					{
						message = LanguageXml.GetLanguage("嵌入的宝石ID出错");
					}
				}
				else
				{
					message = LanguageXml.GetLanguage("嵌入槽位已经满了");
				}
			}
			else
			{
				message = LanguageXml.GetLanguage("嵌入装备ID错误");
			}
		}
		if (operation == 2)
		{
			int code = errorCode;
			switch (code)
			{
			case 1:
				message = LanguageXml.GetLanguage("卸下槽位指定错误");
				break;
			case 2:
				message = LanguageXml.GetLanguage("卸下装备ID错误");
				break;
			case 3:
				message = LanguageXml.GetLanguage("卸下槽位是空的");
				break;
			case 4:
				message = LanguageXml.GetLanguage("卸下宝石道具ID错误");
				break;
			}
		}
		if (operation == 3)
		{
			int code = errorCode;
			switch (code)
			{
			case 1:
				message = LanguageXml.GetLanguage("合成宝石道具ID错误");
				break;
			case 2:
				message = LanguageXml.GetLanguage("宝石等级已经达到最高");
				break;
			case 3:
				message = LanguageXml.GetLanguage("宝石数目不对");
				break;
			case 4:
				message = LanguageXml.GetLanguage("新生成的ID有错误");
				break;
			case 5:
				message = LanguageXml.GetLanguage("合并的装备的ID错误");
				break;
			case 6:
				message = LanguageXml.GetLanguage("指定的错位是空的");
				break;
			}
		}
		Main.RunInNextFrame(delegate
		{
			PopGetItem.ShowSimplePop(message, 1.5f);
		});
	}

	/// <summary>
	/// Runs every frame between OnShow and OnHide, and does work only while a press is active.
	/// </summary>
	public void UpdatePress()
	{
		if (this.isJewelPress)
		{
			if (UnityEngine.Input.mousePosition.x != this.eventPos.x || UnityEngine.Input.mousePosition.y != this.eventPos.y)
			{
				this.isClick = false;
			}
			if (!this.isClick)
			{
				Vector2 ghostPosition = Vector2.zero;
				// Converts the pointer to a UI space 1080 units high, centered on the screen, plus
				// a fixed offset. Example: a 1920×1080 screen with the pointer at (1000, 600)
				// gives (-36, 136).
				ghostPosition.x = (UnityEngine.Input.mousePosition.x - (float)(Screen.width / 2)) * (1080f / (float)Screen.height) - 76f;
				ghostPosition.y = (UnityEngine.Input.mousePosition.y - (float)(Screen.height / 2)) * (1080f / (float)Screen.height) + 76f;
				if (this.tempJewelGrid != null)
				{
					this.tempJewelGrid.transform.localPosition = ghostPosition;
				}
			}
			// The ghost is also destroyed on a Fire1 release, independent of the press callbacks.
			if (UnityEngine.Input.GetButtonUp("Fire1"))
			{
				if (this.dragJewelTransform != null)
				{
					UnityEngine.Object.Destroy(this.dragJewelTransform.gameObject);
				}
				UnityEngine.Object.Destroy(this.tempJewelGrid);
			}
		}
	}

	/// <summary>
	/// Sorts equipJewelStatus in place by slot index, so its stored order changes for everyone who
	/// reads it.
	/// </summary>
	private int getFirstEmptySlot()
	{
		this.equipJewelStatus.Sort(new Comparison<EquipBaoShiPage.EquipJewelStatus>(this.indexSort));
		int firstEmpty = 0;
		for (int i = 0; i < this.equipJewelStatus.Count; i++)
		{
			EquipBaoShiPage.EquipJewelStatus equipJewelStatus = this.equipJewelStatus[i];
			// Works only on the list sorted by index: it walks the occupied indexes and advances
			// firstEmpty past each one that is not above it, so the first gap wins. Example: occupied
			// {0,1,3} gives 2; {0..4} gives 5, which callers treat as "all full".
			if (equipJewelStatus.index <= firstEmpty)
			{
				firstEmpty = this.equipJewelStatus[i].index + 1;
			}
		}
		return firstEmpty;
	}

	/// <summary>
	/// Ascending by slot index. Equal indexes return 1, which cannot occur while each slot holds at
	/// most one gem.
	/// </summary>
	private int indexSort(EquipBaoShiPage.EquipJewelStatus first, EquipBaoShiPage.EquipJewelStatus second)
	{
		if (first.index < second.index)
		{
			return -1;
		}
		return 1;
	}

	/// <summary>
	/// Besides returning the first free feed slot, it switches to the combine button whenever a
	/// free slot exists.
	/// </summary>
	private int getFirstComEmpty()
	{
		for (int i = 0; i < this.alreadyComNum.Length; i++)
		{
			if (!this.alreadyComNum[i])
			{
				this.buttonCom.gameObject.SetActive(true);
				this.buttonFull.gameObject.SetActive(false);
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Sets the combine target to the gem at the given slot. If more than one entry had that index,
	/// the last one would win.
	/// </summary>
	private void getSoltInfo(int solt)
	{
		for (int i = 0; i < this.equipJewelStatus.Count; i++)
		{
			EquipBaoShiPage.EquipJewelStatus equipJewelStatus = this.equipJewelStatus[i];
			if (equipJewelStatus.index == solt)
			{
				this.targetComJewelInfo = this.equipJewelStatus[i].jewelInfo;
			}
		}
	}

	/// <summary>
	/// Gives an inset gem three handlers: a double click requests removal, a single click opens the
	/// combine view after 300 ms unless a double click arrives, and a press starts a drag.
	/// </summary>
	private void addMouse2Me(JewelGrid obj)
	{
		// Each call to AddComponent adds a separate UIEventTrigger, one for the double click and
		// one for the single click.
		obj.gameObject.AddComponent<UIEventTrigger>().onDoubleClick.Add(new EventDelegate(delegate
		{
			if (this.openJewelBag)
			{
				this.doubleClickFlag = true;
				SetTimeout.Start(delegate
				{
					this.doubleClickFlag = false;
				}, 0.5f, true);
				JewelItemInfo info = obj.Info;
				int serverID = this.currentEquipInfo.ServerID;
				int slotIndex = int.Parse(obj.transform.parent.name.Substring(5, 1));
				this.putOffPos = slotIndex;
				if (this.insetJewePage)
				{
					SocketManager.Send(6165u, new object[]
					{
						serverID,
						slotIndex
					});
				}
			}
		}));
		obj.gameObject.AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate
		{
			if (!this.doubleClickFlag)
			{
				this.clickTempGrid = obj;
				// Clicks within one second of the last accepted one are dropped.
				if (Time.time - this.timeFlag < 1f)
				{
					return;
				}
				this.timeFlag = Time.time;
				UIEventListener.Get(obj.gameObject).onPress = null;
				// A one-shot 300 ms timer gives a double click time to set doubleClickFlag first.
				// The press handler is off until the timer fires.
				global::System.Timers.Timer timer = new global::System.Timers.Timer(300.0);
				timer.Enabled = true;
				timer.AutoReset = false;
				this.targetComJewelPos = obj.Solt;
				this.getSoltInfo(this.targetComJewelPos);
				this.targetComJewelInfo = obj.Info;
				timer.Elapsed += new global::System.Timers.ElapsedEventHandler(this.checkDoubleClick);
			}
		}));
		UIEventListener.Get(obj.gameObject).onPress = new UIEventListener.BoolDelegate(this.onEquipJewelPress);
	}

	/// <summary>
	/// Runs when the System.Timers timer fires, on a thread-pool thread. All Unity work therefore
	/// goes through Main.RunInNextFrame.
	/// </summary>
	private void checkDoubleClick(object sender, global::System.Timers.ElapsedEventArgs e)
	{
		Main.RunInNextFrame(delegate
		{
			if (this.clickTempGrid != null)
			{
				UIEventListener.Get(this.clickTempGrid.gameObject).onPress = new UIEventListener.BoolDelegate(this.onEquipJewelPress);
			}
		});
		// Without a double click in that window, the page switches to the combine view around the
		// clicked gem. setTargetJewelIcon runs first, resetting AddExp, and then the feed slots
		// are cleared.
		if (!this.doubleClickFlag)
		{
			Main.RunInNextFrame(delegate
			{
				this.insetJewePage = false;
				this.comJewelPage = true;
				this.openJewelBag = true;
				this.jewelInsetLeft.gameObject.SetActive(true);
				this.insetJewel.gameObject.SetActive(false);
				this.comJewel.gameObject.SetActive(true);
				this.buttonFull.gameObject.SetActive(true);
				this.buttonCom.gameObject.SetActive(false);
				this.setTargetJewelIcon();
				this.clearComJewelGridList();
			});
		}
	}

	/// <summary>
	/// The slot plus buttons open the bag only when it is closed. Unlike the bag button, they do
	/// not update the guide.
	/// </summary>
	private void onClickOpenBag(GameObject obj)
	{
		if (!this.openJewelBag)
		{
			if (this.insetJewePage)
			{
				this.comJewelPage = false;
			}
			this.jewelInsetLeft.gameObject.SetActive(true);
			this.buttonBack.gameObject.SetActive(true);
			this.buttonJewelBag.gameObject.SetActive(false);
			this.openJewelBag = true;
		}
	}

	/// <summary>
	/// Empties the feed slots and their map and resets the overflow flag. It does not touch bag
	/// counts or AddExp.
	/// </summary>
	private void clearComJewelGridList()
	{
		this.isExpFullOver = false;
		this.JewelComChildDict.Clear();
		foreach (int slot in this.comJewelDict.Keys)
		{
			this.comJewelDict[slot].Clear();
			this.comJewelDict[slot].gameObject.SetActive(false);
		}
		for (int i = 0; i < this.alreadyComNum.Length; i++)
		{
			this.alreadyComNum[i] = false;
		}
	}

	/// <summary>
	/// Hides and clears the inset grids but keeps them in the dictionary for reuse.
	/// </summary>
	private void clearInsetGridList()
	{
		foreach (int slot in this.jewelInsetGridDict.Keys)
		{
			this.jewelInsetGridDict[slot].gameObject.SetActive(false);
			this.jewelInsetGridDict[slot].Clear();
		}
	}

	/// <summary>
	/// For type 0 it shows the success text with the stone's attribute label and "+" plus its
	/// addProperty. For any type it plays a particle on the slot at offset (70, -70).
	/// </summary>
	private void ShowBaoshiEffect(int type, EquipBaoShiPage.EquipJewelStatus ejs)
	{
		string message = string.Empty;
		int stoneType = ConfigManager.Instance.getStoneByID(ejs.jewelInfo.ID).stoneType;
		int addProperty = ConfigManager.Instance.getStoneByID(ejs.jewelInfo.ID).addProperty;
		string jewelAttributeName = EquipBaoShiPage.getJewelAttributeName(stoneType);
		if (type == 0)
		{
			message += LanguageXml.GetLanguage("镶嵌成功！");
			message = message + jewelAttributeName + "+" + addProperty.ToString();
			PopGetItem.ShowSimplePop(message, 1.5f);
		}
		NguiParticle particle = NguiParticle.GetParticle("10001103", null, null);
		particle.transform.parent = this.jewelInsetTranList[ejs.index];
		particle.transform.localPosition = new Vector3(70f, -70f, 0f);
	}

	/// <summary>
	/// Matching-attribute gems come before the rest, and each group is in ascending ID order. It
	/// never returns 0.
	/// </summary>
	private int sortJewelInfo(JewelItemInfo info_1, JewelItemInfo info_2)
	{
		int stoneType = ConfigManager.Instance.getStoneByID(info_1.ID).stoneType;
		string attributeName1 = EquipBaoShiPage.getJewelAttributeName(stoneType).Split(Split.SPLIT_4)[0];
		int stoneType2 = ConfigManager.Instance.getStoneByID(info_2.ID).stoneType;
		string attributeName2 = EquipBaoShiPage.getJewelAttributeName(stoneType2).Split(Split.SPLIT_4)[0];
		if (attributeName1 == this.arrName && attributeName2 != this.arrName)
		{
			return -1;
		}
		if (attributeName2 == this.arrName && attributeName1 != this.arrName)
		{
			return 1;
		}
		// Example: with both gems matching, IDs 305 and 210 order 210 first.
		if (attributeName1 == this.arrName && attributeName2 == this.arrName)
		{
			if (info_1.ID < info_2.ID)
			{
				return -1;
			}
			return 1;
		}
		else
		{
			if (info_1.ID < info_2.ID)
			{
				return -1;
			}
			return 1;
		}
	}

	/// <summary>
	/// Maps stone types 1 to 5 to a localized attribute label.
	/// </summary>
	public static string getJewelAttributeName(int type)
	{
		switch (type)
		{
		case 1:
			return LanguageXml.GetLanguage("外攻：");
		case 2:
			return LanguageXml.GetLanguage("内攻：");
		case 3:
			return LanguageXml.GetLanguage("外防：");
		case 4:
			return LanguageXml.GetLanguage("内防：");
		case 5:
			return LanguageXml.GetLanguage("生命：");
		// Any other type logs an error and returns an empty string, whose prefix then matches no
		// non-empty arrName.
		default:
			Debug.Log(LanguageXml.GetLanguage("装备ID错误！"));
			return string.Empty;
		}
	}

	/// <summary>
	/// Total exp of the gems in the feed slots. Every assignment updates the label, which is blank
	/// at 0 and otherwise shows "+N", and also recomputes the overflow flag.
	/// </summary>
	private int AddExp
	{
		get
		{
			return this.addExp;
		}
		set
		{
			this.addExp = value;
			if (this.addExp == 0)
			{
				this.addExpNum.text = string.Empty;
			}
			else
			{
				this.addExpNum.text = "+" + this.addExp.ToString();
			}
			// Overflow means the target's exp plus its configured Exp plus the feed exp exceeds
			// 98415. Example: 90000 + 5000 + 4000 = 99000 sets the flag.
			if (this.targetComJewelInfo.exp + ConfigManager.Instance.getStoneByID(this.targetComJewelInfo.ID).Exp + this.addExp > 98415)
			{
				this.isExpFullOver = true;
			}
			else
			{
				this.isExpFullOver = false;
			}
		}
	}

	/// <summary>
	/// True if any feed slot is filled.
	/// </summary>
	private bool isJewelInCom()
	{
		for (int i = 0; i < this.alreadyComNum.Length; i++)
		{
			if (this.alreadyComNum[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Success popup and a particle on the combine center, played from the combine reply.
	/// </summary>
	private void playerEffect()
	{
		PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("合成成功！"), 1.5f);
		NguiParticle particle = NguiParticle.GetParticle("10001103", null, null);
		particle.transform.parent = this.jewelCenter;
		particle.transform.localPosition = new Vector3(70f, -70f, 0f);
	}

	/// <summary>
	/// A value type, so list elements are copies, and changing one means writing it back.
	/// </summary>
	private struct EquipJewelStatus
	{
		public JewelItemInfo jewelInfo;

		/// <summary>
		/// Set from the 6161 byte and to false for a gem inserted on this page.
		/// </summary>
		public bool upFlag;

		public int index;
	}
}
