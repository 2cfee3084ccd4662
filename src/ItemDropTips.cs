/*
 * Shows where an item can be obtained, with one row per drop entry in the item's configuration.
 * Each row is labelled green when its source is available and grey when it is not, and clicking an
 * available row closes the tips and opens that source. Show falls back to plain ItemTips for items
 * with no drop entries. ShowTips fills the header, subscribes to dungeon updates and calls
 * Refresh, which sizes the row grid with CheckItemNum, labels each row and stretches the
 * background to fit. The first dungeon update unsubscribes and refreshes once more, and
 * OnItemClick repeats Refresh's availability checks before navigating.
 */
using System;
using UnityEngine;

public class ItemDropTips : AppModule {
	/// <summary>
	/// Player level needed before a recruit row (type 3) opens the recruit scene.
	/// </summary>
	const int MIN_ZHAOMU_LVL = 10;

	int itemID;
	Action closeCallback;
	ItemGrid itemGrid;
	UIGrid tipsItemGrid;
	GuideInfo guideInfo;

	public static void Show(int itemID,Action onClose = null,int depth = -1) {
		if (SingletonInstance<ConfigManager>.Instance.itemConfMap[itemID].DropConfList.Count > 0)
        {
            Main.Instance.StartLoad("UI_ITEM_DROP_TIPS", (go, name) => 
            {
                ItemDropTips inst = go.AddComponent<ItemDropTips>();
                inst.ShowTips(itemID,onClose);
                // A depth of zero or more is used as given; the default -1 places the panel at the
                // module manager's top depth. The depth is applied after ShowTips has run.
                go.GetComponent<UIPanel>().depth = depth >= 0 ? depth : ModuleManager.TopDepth;
            });
		}
		else
		{
			ItemTips.Show (itemID,onClose);
		}
	}

	protected override void OnAwake() {
		//不需要由系统来清理内容，而且由于使用新配置，不允许清除。
		isTryGC = false;

		// The header icon is created once per module and reused by each ShowTips call through
		// ItemID.
		itemGrid = ItemGrid.GetItemGrid();
		itemGrid.transform.parent = transform.Find("content");  
		itemGrid.transform.localScale = Vector3.one * 0.9f;
		itemGrid.transform.localPosition = new Vector3(-260, -50);
		NguiUtil.BringToTop(transform.gameObject, itemGrid.gameObject);

		tipsItemGrid = CommonUtil.GetComponent<UIGrid>(transform, "content/tipsItemGrid");

		transform.Find("content/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("来源:");
		transform.Find("content/closeLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击空白处关闭");
	}
	
	public void ShowTips(int id,Action onClose = null) {
		ModuleManager.DispathcEvent(new ModuleEvent("show", ModuleEnum.UI_ITEM_DROP_TIPS));
		Show();
        
		itemID = id;
		closeCallback = onClose;
		itemGrid.ItemID = itemID;

		ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.itemConfMap[itemID];
		CommonUtil.GetComponent<UILabel>(transform, "content/nameLabel").text = QualityColor.GetColorText(itemConf.Name, itemConf.Quality);
		CommonUtil.GetComponent<UILabel>(transform, "content/nameLabel").effectColor = QualityColor.GetOutlineColor(itemConf.Quality);

		// Refresh runs now with the current dungeon data and again when the requested update
		// arrives. OnHide removes the listener if that update never came.
		FubenManager.AddEventListener("update", OnFubenUpdate);
		FubenManager.Update ();

		Refresh();
	}
	protected override void OnHide() {
		ModuleManager.DispathcEvent(new ModuleEvent("hide", ModuleEnum.UI_ITEM_DROP_TIPS));
		FubenManager.RemoveEventListener("update", OnFubenUpdate);
	}

	
	void Refresh() {
		ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.itemConfMap[itemID];
		// Makes the grid hold exactly one row per drop entry before the loop below indexes rows by
		// position.
		CheckItemNum(tipsItemGrid, itemConf.DropConfList.Count); 

		for (int i = 0; i < itemConf.DropConfList.Count; ++i) {
			ItemDropConf itemDropConf = itemConf.DropConfList[i];
			ItemDropTipsItem item = CommonUtil.GetComponent<ItemDropTipsItem>(tipsItemGrid.GetChild(i), string.Empty);
			// A guide marker is attached only to the first row ever labelled and is kept across
			// refreshes.
			if (guideInfo == null)
			{
				guideInfo = GuideUtils.AddGuideInfo(item.gameObject, 60022);
			}

			item.Conf = itemDropConf;

			// Type 1 shows its configured text in grey. Types 3 to 7 depend on a feature being
			// open, type 8 on the player having a guild, and types 9 and 11 are always shown as
			// available.
			if (itemDropConf.type == 1) {
				item.Label = NguiUtil.GetColorString(itemDropConf.value, "8c8c8c");
			}
			else if (itemDropConf.type == 2) {
				// For dungeon entries the value is a dungeon ID; a dungeon not contained in
				// FubenManager is shown as unavailable.
				int fubenID = Convert.ToInt32(itemDropConf.value);
				FubenConf fubenConf = SingletonInstance<ConfigManager>.Instance.fubenMap[fubenID];
				if(FubenManager.Contains(fubenID)) {
					// Type 2 dungeons need the JING_YING_FUBEN feature to be open.
					if(fubenConf.Type == 2) {
						if(AppOpenManager.Contains((int)AppType.JING_YING_FUBEN)) {
							item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("副本：") + fubenConf.Name, "00ff00");
						}
						else {
							item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("副本：") + fubenConf.Name + LanguageXml.GetLanguage("（未开启）"), "8c8c8c");
						}
					}
					else if(fubenConf.Type == 1) {
						// A type 1 dungeon is locked in two cases. One is when its task limit is
						// beyond the current main task and it is not flagged isInsert. The other
						// is when its limit equals the current main task and that task is still
						// unactivated or able_apply. OnItemClick uses the same test.
						if((fubenConf.TaskLimit > TaskManager.Instance.MainTaskInfo.Id && !fubenConf.isInsert) || 
						   (fubenConf.TaskLimit == TaskManager.Instance.MainTaskInfo.Id && (TaskManager.Instance.MainTaskInfo.State == Task_State.unactivated || TaskManager.Instance.MainTaskInfo.State == Task_State.able_apply))) {
							item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("副本：") + fubenConf.Name + LanguageXml.GetLanguage("（未开启）"), "8c8c8c");
						}
						else {
							item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("副本：") + fubenConf.Name, "00ff00");
						}
					}
					else {
						item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("副本：") + fubenConf.Name, "00ff00");
					}
				}
				else {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("副本：") + fubenConf.Name + LanguageXml.GetLanguage("（未开启）"), "8c8c8c");
				}
			}
			else if(itemDropConf.type == 3) {
				if(AppOpenManager.Contains((int)AppType.CHOU_JIANG)) {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("招募"), "00ff00");
				}
				else {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("招募（未开启）"), "8c8c8c");
				}
			}
			else if (itemDropConf.type == 4) {
				if(AppOpenManager.Contains((int)AppType.MALL)) {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("商城"), "00ff00");
				}
				else {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("商城（未开启）"), "8c8c8c");
				}
			}
			else if(itemDropConf.type == 5) {
				if(AppOpenManager.Contains((int)AppType.YOU_LING_SHAN_ZHUANG)) {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("山庄宝库"), "00ff00");
				}
				else {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("山庄宝库（未开启）"), "8c8c8c");
				}
			}
			else if(itemDropConf.type == 6) {
				if(AppOpenManager.Contains((int)AppType.ZI_JIN)) {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("大内宝库"), "00ff00");
				}
				else {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("大内宝库（未开启）"), "8c8c8c");
				}
			}
			else if(itemDropConf.type == 7) {
				if(AppOpenManager.Contains((int)AppType.PI_PEI)) {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("匹配商店"), "00ff00");
				}
				else {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("匹配商店（未开启）"), "8c8c8c");
				}
			}
			else if(itemDropConf.type == 8) {
				if(Global.ActorInfo.GuildID != 0) {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("门派商店"), "00ff00");
				}
				else {
					item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("门派商店（未开启）"), "8c8c8c");
				}
			}
			else if(itemDropConf.type == 9) {
				item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("阵营商店"), "00ff00");
			}else if(itemDropConf.type == 11){
				item.Label = NguiUtil.GetColorString(LanguageXml.GetLanguage("赏金商店"), "00ff00");
			}
		}
		
		// Background heights and the close label move by 90 per row. With 3 rows, bgSprite_1
		// becomes 676 high, the close label sits at -624, and content is raised by half of 676,
		// which is 338.
		CommonUtil.GetComponent<UISprite>(transform, "content/bgSprite_1").height = 406 + 90 * itemConf.DropConfList.Count;
		CommonUtil.GetComponent<UISprite>(transform, "content/bgSprite_2").height = 382 + 90 * itemConf.DropConfList.Count;
		CommonUtil.GetComponent<UISprite>(transform, "content/bgSprite_3").height = 294 + 90 * itemConf.DropConfList.Count;
		transform.Find("content/closeLabel").localPosition = new Vector3(0, -354 - 90 * itemConf.DropConfList.Count);
		transform.Find("content").localPosition = new Vector3(0, CommonUtil.GetComponent<UISprite>(transform, "content/bgSprite_1").height / 2);
	}

	protected override void OnClose() {
		// Runs the caller's close action before the base class closes the module.
		if (closeCallback != null) {
			closeCallback();
		}
		
		base.OnClose();
	}

	void OnItemClick(GameObject obj) {
		// The battle flag is cleared and the guide advanced before any other check, even when the
		// click then does nothing.
		BattleAIManager.IsPVEGetBattleReward = false;
		GuideUtils.UpdateGuideInfo (obj);

		// On maps whose process type is 4, only a short message is shown and the close action is
		// not run.
		if (SceneManager.Instance.MapConf.processType == 4) {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("阵营战战斗中..."),1.5f);
			return;
		}
		// The close action runs before navigation, so it also runs for rows whose source turns out
		// to be locked.
		if (closeCallback != null) {
			closeCallback();
		}

		ItemDropTipsItem item = obj.GetComponent<ItemDropTipsItem>();
		if (item.Conf.type == 2) {
			int fubenID = Convert.ToInt32(item.Conf.value);
			FubenConf fubenConf = SingletonInstance<ConfigManager>.Instance.fubenMap[fubenID];
			// Each branch opens its destination only under the condition that made Refresh label
			// the row green; otherwise the panel stays open.
			if (FubenManager.Contains(fubenID)) {
				if(fubenConf.Type == 2) {
					if(AppOpenManager.Contains((int)AppType.JING_YING_FUBEN)) {
						Hide();
						ModuleManager.Show(ModuleEnum.UI_FUBEN_ENTER, new EnterFubenData(fubenID, 0, itemID));
					}
				}
				else if(fubenConf.Type == 1) {
					if(!(fubenConf.TaskLimit > TaskManager.Instance.MainTaskInfo.Id && !fubenConf.isInsert) && 
					   !(fubenConf.TaskLimit == TaskManager.Instance.MainTaskInfo.Id && (TaskManager.Instance.MainTaskInfo.State == Task_State.unactivated || TaskManager.Instance.MainTaskInfo.State == Task_State.able_apply))) {
						Hide();
						ModuleManager.Show(ModuleEnum.UI_FUBEN_ENTER, new EnterFubenData(fubenID, 0, itemID));
					}
				}
				else {
					Hide();
					ModuleManager.Show(ModuleEnum.UI_FUBEN_ENTER, new EnterFubenData(fubenID, 0, itemID));
				}
			}
		}
		else if (item.Conf.type == 3) {
			if(AppOpenManager.Contains((int)AppType.CHOU_JIANG)) {
				// Even with recruiting open, players below MIN_ZHAOMU_LVL get a message and stay
				// on this panel.
				if (Global.ActorInfo.Level < MIN_ZHAOMU_LVL) {
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"),1.5f);
					return;
				}
				Hide();
				SceneManager.Instance.Load(40000, SceneEnum.RECRUIT);
			}
		}
		else if(item.Conf.type == 4) {
			if(AppOpenManager.Contains((int)AppType.MALL)) {
				Hide();
				ModuleManager.Show(ModuleEnum.UI_STORE);
			}
		}
		else if(item.Conf.type == 5) {
			if(AppOpenManager.Contains((int)AppType.YOU_LING_SHAN_ZHUANG)) {
				Hide();
				ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.shanZhuang);
			}
		}
		else if(item.Conf.type == 6) {
			if(AppOpenManager.Contains((int)AppType.ZI_JIN)) {
				Hide();
				ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.ziJin);
			}
		}
		else if(item.Conf.type == 7) {
			if(AppOpenManager.Contains((int)AppType.PI_PEI)) {
				Hide();
				ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.piPei);
			}
		}
		else if(item.Conf.type == 8) {
			if(Global.ActorInfo.GuildID != 0) {
				Hide();
				ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.menPai);
			}
		}
		else if(item.Conf.type == 11){
			Hide();
			ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.zhenYing);
		}
		else if(item.Conf.type == 9) {
			Hide();
			ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.zhenYing);
		}
	}

	void OnFubenUpdate(BaseEvent e) {
		// Handles only the first update after ShowTips.
		FubenManager.RemoveEventListener("update", OnFubenUpdate);
		Refresh();
	}
	
	void CheckItemNum(UIGrid grid,int numChildren) {
		// n is rows needed minus rows present. With 2 rows and 5 entries, 3 new rows are made and
		// wired to OnItemClick; with 5 rows and 2 entries, the first child is removed 3 times.
		int n = numChildren - grid.GetChildList().Count;
		while (n > 0) {
			ItemDropTipsItem item = ItemDropTipsItem.GetItem();
			
			grid.AddChild(item.transform);
			item.transform.localScale = Vector3.one;
			NguiUtil.BringToTop(this.gameObject, item.gameObject);
			UIEventListener.Get(item.gameObject).onClick = OnItemClick;

			n--;
		}

		while (n < 0) {
			Transform child = grid.GetChild(0);
			NguiUtil.RemoveGridChild(grid, child);
			n++;
		}
	}
}

public class ItemDropTipsItem : MonoBehaviour {
	ItemDropConf conf;
	UILabel label;

	/// <summary>
	/// Instantiates the row prefab from Resources and adds this component; Label relies on Awake
	/// having found the child label.
	/// </summary>
	public static ItemDropTipsItem GetItem() {
		GameObject go=(GameObject)GameObject.Instantiate(Resources.Load("FixedModule/Prefabs/Tips/UI_ITEM_DROP_TIPS_GRID"));
		return go.AddComponent<ItemDropTipsItem>();
	}
 
	void Awake(){
		label = transform.Find("label").GetComponent<UILabel>();
		TextureLoader.SetUILabel (label);
	}
	
	public string Label {
		set {
			label.text = value;
		}
	}

	public ItemDropConf Conf {
		get {
			return conf;
		}
		set {
			conf = value;
		}
	}
}
