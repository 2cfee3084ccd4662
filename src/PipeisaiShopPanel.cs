/*
 * Match-shop screen. OnShow hides the screen behind a loading alarm and sends command 6724; the
 * 6725 reply is stored in info, then the bag and hero-part item lists reload in turn before
 * Refresh fills one PipeisaiShopGrid per configured shop item. info holds the score, the
 * paid-refresh counter and a per-item count map that decides which slots are sold out, and the
 * 6727 (buy) and 6729 (refresh) replies edit it locally and redraw. OnItemClick stores the chosen
 * item in buyInfo, and OnBuyClick reads it to send command 6726.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class PipeisaiShopPanel : AppModule {
	/// <summary>
	/// Last shop state from the server, null until the 6725 reply arrives; Refresh, the item,
	/// refresh and buy handlers and the 6727/6729 replies all read or update it.
	/// </summary>
	private Cmd_6725 info;
	private UIPanel itemPanel;				//滚动区域
	private UIGrid itemGrid;				//物品列表grid
	/// <summary>
	/// Set only by OnItemClick; OnBuyClick is reached through the buy panel, which OnItemClick
	/// opens after setting this.
	/// </summary>
	private ItemInfo buyInfo;				//要购买的物品信息
	private GameObject buyPanel;			//购买界面
	private ItemGrid buyPanelGrid;			//购买界面物品框

	protected override void OnAwake() {
		CloseButton.AddCloseButton(this.transform, this.OnHideClick);

		this.itemPanel = CommonUtil.GetComponent<UIPanel>(this.transform, "itemPanel");
		this.itemGrid = CommonUtil.GetComponent<UIGrid>(this.transform, "itemPanel/itemGrid");

		this.buyPanel = this.transform.Find("buyPanel").gameObject;
		this.buyPanelGrid = ItemGrid.GetItemGrid();
		this.buyPanelGrid.transform.parent = this.transform.Find("buyPanel");
		this.buyPanelGrid.transform.localScale = Vector3.one * 0.9f;
		this.buyPanelGrid.transform.localPosition = new Vector3(-240, -45);
		NguiUtil.BringToTop(this.gameObject, this.buyPanelGrid.gameObject);

		// One slot per entry of PipeisaiXMLInfo.ShopItemList, in list order; Refresh relies on
		// child i of itemGrid matching entry i.
		for(int i = 0; i < PipeisaiXMLInfo.ShopItemList.Count; i ++) {
			PipeisaiShopGrid grid = PipeisaiShopGrid.GetGrid();
			this.itemGrid.AddChild(grid.transform);
			UIEventListener.Get(grid.gameObject).onClick = this.OnItemClick;
		}

		UIEventListener.Get(this.transform.Find("refreshSprite").gameObject).onClick = this.OnRefreshClick;
		UIEventListener.Get(this.transform.Find("buyPanel/bg").gameObject).onClick = this.OnBgClick;
		UIEventListener.Get(this.transform.Find("buyPanel/buySprite").gameObject).onClick = this.OnBuyClick;

		//变更国际化接口
		this.transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("匹配赛商城");
		this.transform.Find("refreshSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("刷新");
	}

	protected override void OnShow() {
		// The whole module stays inactive, with a loading alarm shown, until OnHeroPartUpdate
		// re-activates it after both item lists have loaded.
		this.buyPanel.SetActive(false);
		base.gameObject.SetActive(false);

		LoadingAlert.ShowAlarm("", true, 0, true);

		SocketManager.AddCmdListener(6725u, this.OnCmd_6725);
		SocketManager.AddCmdListener(6727u, this.OnCmd_6727);
		SocketManager.AddCmdListener(6729u, this.OnCmd_6729);
		SocketManager.Send(6724u);
	}

	protected override void OnHide() {
		// Every listener this class adds is removed here, so closing the screen partway through
		// the load chain leaves none registered.
		SocketManager.RemoveCmdListener(6725u, this.OnCmd_6725);
		ItemManager.RemoveEventListener("ItemUpdate", this.OnBagUpdate);
		ItemManager.RemoveEventListener("ItemUpdate", this.OnHeroPartUpdate);
		SocketManager.RemoveCmdListener(6727u, this.OnCmd_6727);
		SocketManager.RemoveCmdListener(6729u, this.OnCmd_6729);
	}

	//关闭按钮
	private void OnHideClick() {
		this.Hide();
		ModuleManager.Show(ModuleEnum.UI_PIPEI_FIRST);
	}
	
	//返回商店信息
	private void OnCmd_6725(BaseEvent e) {
		SocketManager.RemoveCmdListener(6725u, this.OnCmd_6725);

		SocketEvent _e = (SocketEvent)e;
		this.info = new Cmd_6725(_e.Data);

		// Load chain: 6725 → bag list → hero-part list → Refresh; each step removes its own
		// listener before registering the next one.
		ItemManager.AddEventListener("ItemUpdate", this.OnBagUpdate);
		ItemManager.UpdateList(ItemEnum.BAG);
	}

	private void OnBagUpdate(BaseEvent e) {
		ItemEvent _e = (ItemEvent)e;
		// ItemUpdate is shared by all item types, so events for other lists are ignored and the
		// listener stays registered until the bag update arrives.
		if(_e.ItemType != ItemEnum.BAG) {
			return;
		}
		ItemManager.RemoveEventListener("ItemUpdate", this.OnBagUpdate);

		ItemManager.AddEventListener("ItemUpdate", this.OnHeroPartUpdate);
		ItemManager.UpdateList(ItemEnum.HERO_PART);
	}

	private void OnHeroPartUpdate(BaseEvent e) {
		ItemEvent _e = (ItemEvent)e;
		if(_e.ItemType != ItemEnum.HERO_PART) {
			return;
		}
		ItemManager.RemoveEventListener("ItemUpdate", this.OnHeroPartUpdate);

		// The screen is shown and drawn on the next frame, once both lists have reported.
		Main.RunInNextFrame(delegate {
			this.gameObject.SetActive(true);

			LoadingAlert.HideAlarm();
			this.Refresh();
		});
	}
	
	//返回购买物品后的信息
	private void OnCmd_6727(BaseEvent e) {
		SocketEvent _e = (SocketEvent)e;
		Cmd_6727 cmd = new Cmd_6727(_e.Data);
		// On success the bought item's entry in itemDictionary is set to 0, which Refresh treats
		// as sold out; items missing from the map are left alone because Refresh already shows
		// them as sold out.
		if(cmd.result == 0) {
			info.score = cmd.score;
			if(this.info.itemDictionary.ContainsKey(cmd.itemID)) {
				this.info.itemDictionary[cmd.itemID] = 0;
			}
			Main.RunInNextFrame(delegate {
				this.Refresh();
			});
		}
		else {
			Main.RunInNextFrame(delegate {
				Alarm.Show(cmd.GetError());
			});
		}
	}
	
	//返回重新刷新商店后的信息
	private void OnCmd_6729(BaseEvent e) {
		SocketEvent _e = (SocketEvent)e;
		Cmd_6729 cmd = new Cmd_6729(_e.Data);
		if(cmd.result == 0) {
			this.info.score = cmd.score;
			this.info.refreshTime = cmd.refreshTime;
			// Keys are copied first because assigning through the indexer while enumerating Keys
			// would invalidate the enumerator.
			List<int> keyList = new List<int>();
			foreach(int key in info.itemDictionary.Keys) {
				keyList.Add(key);
			}
			foreach(int key in keyList) {
				// A successful paid refresh gives every listed item a count of 1, making all of
				// them buyable.
				this.info.itemDictionary[key] = 1;
			}
			Main.RunInNextFrame(delegate {
				this.Refresh();
			});
		}
		else {
			Main.RunInNextFrame(delegate {
				Alarm.Show(cmd.GetError());
			});
		}
	}
	
	//刷新界面展示
	private void Refresh() {
		CommonUtil.GetComponent<UILabel>(this.transform, "cionLabel").text = Global.ActorInfo.Gold.ToString();
		CommonUtil.GetComponent<UILabel>(this.transform, "goldLabel").text = Global.ActorInfo.Diamand.ToString();
		CommonUtil.GetComponent<UILabel>(this.transform, "scoreLabel").text = (this.info.score).ToString();

		// Picks the next automatic refresh from the current hour: before 9 → today 9, 9–11 → today
		// 12, 12–20 → today 21, otherwise tomorrow 9; at 15:00 the label shows today 21.
		if(TimeManager.Date.Hour < 9) {
			CommonUtil.GetComponent<UILabel>(this.transform, "refreshLabel").text =
				LanguageXml.GetLanguage("下次自动刷新时间：今日9点");
		}
		else if(TimeManager.Date.Hour < 12) {
			CommonUtil.GetComponent<UILabel>(this.transform, "refreshLabel").text =
				LanguageXml.GetLanguage("下次自动刷新时间：今日12点");
		}
		else if(TimeManager.Date.Hour < 21) {
			CommonUtil.GetComponent<UILabel>(this.transform, "refreshLabel").text =
				LanguageXml.GetLanguage("下次自动刷新时间：今日21点");
		}
		else {
			CommonUtil.GetComponent<UILabel>(this.transform, "refreshLabel").text =
				LanguageXml.GetLanguage("下次自动刷新时间：明日9点");
		}

		for(int i = 0; i < PipeisaiXMLInfo.ShopItemList.Count; i ++) {
			ItemInfo itemInfo = new ItemInfo(null);
			itemInfo.ID = PipeisaiXMLInfo.ShopItemList[i].itemID;
			itemInfo.Count = PipeisaiXMLInfo.ShopItemList[i].itemCnt;
			PipeisaiShopGrid grid = CommonUtil.GetComponent<PipeisaiShopGrid>(this.itemGrid.GetChild(i), "");
			grid.Info = itemInfo;

			//判断道具价格是否足够显示红色
			if(this.info.score >= PipeisaiXMLInfo.ShopItemList[i].itemPrice) {
				grid.Price = PipeisaiXMLInfo.ShopItemList[i].itemPrice.ToString();
			}
			else {
				grid.Price = NguiUtil.GetColorString(PipeisaiXMLInfo.ShopItemList[i].itemPrice.ToString(), Color.red);
			}

			// An item counts as sold out when its count in itemDictionary is 0 or less, or when
			// the server map has no entry for it.
			if(this.info.itemDictionary.ContainsKey(PipeisaiXMLInfo.ShopItemList[i].itemID)) {
				grid.Sellout = this.info.itemDictionary[PipeisaiXMLInfo.ShopItemList[i].itemID] <= 0;
			}
			else {
				grid.Sellout = true;
			}
		}
	}
	
	//点击物品框
	private void OnItemClick(GameObject go) {
		PipeisaiShopGrid grid = CommonUtil.GetComponent<PipeisaiShopGrid>(go.transform, "");
		//判断是否有物品并且是否是购买状态
		if(this.info.itemDictionary.ContainsKey(grid.Info.ID) && this.info.itemDictionary[grid.Info.ID] > 0) {
			this.buyInfo = grid.Info;
			ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.itemConfMap[this.buyInfo.ID];
			PipeisaiShopItemConf pipeisaiShopItemConf = null;
			// Finds the shop entry for the clicked item to get bundle size and price; with no
			// break, the last matching entry wins.
			foreach(PipeisaiShopItemConf conf in PipeisaiXMLInfo.ShopItemList) {
				if(conf.itemID == this.buyInfo.ID) {
					pipeisaiShopItemConf = conf;
				}
			}
			this.buyPanel.SetActive(true);
			this.buyPanelGrid.Info = this.buyInfo;
			//国际化接口
			CommonUtil.GetComponent<UILabel>(this.buyPanel.transform, "nameLabel").text = QualityColor.GetColorText(itemConf.Name + "*" + pipeisaiShopItemConf.itemCnt, itemConf.Quality);
			CommonUtil.GetComponent<UILabel>(this.buyPanel.transform, "nameLabel").effectColor = QualityColor.GetOutlineColor(itemConf.Quality);
			CommonUtil.GetComponent<UILabel>(this.buyPanel.transform, "cntLabel").text = LanguageXml.GetLanguage("拥有") + ItemManager.GetItemCnt(this.buyInfo.ID) + LanguageXml.GetLanguage("件");
			CommonUtil.GetComponent<UILabel>(this.buyPanel.transform, "introLabel").text = itemConf.Desc;
			CommonUtil.GetComponent<UILabel>(this.buyPanel.transform, "buyCntLabel").text = LanguageXml.GetLanguage("购买") + pipeisaiShopItemConf.itemCnt + LanguageXml.GetLanguage("件");
			//判断道具价格是否足够（显示红色）
			if(this.info.score >= pipeisaiShopItemConf.itemPrice) {
				CommonUtil.GetComponent<UILabel>(this.buyPanel.transform, "priceLabel").text = pipeisaiShopItemConf.itemPrice.ToString();
			}
			else {
				CommonUtil.GetComponent<UILabel>(this.buyPanel.transform, "priceLabel").text = NguiUtil.GetColorString(pipeisaiShopItemConf.itemPrice.ToString(), Color.red);
			}
		}
	}
	
	//点击刷新商店（商店刷新消耗：匹配币数=10*2^刷新次数）
	private void OnRefreshClick(GameObject go) {
		// The cost doubles with each paid refresh: refreshTime 0 → 10, 1 → 20, 3 → 80. refreshTime
		// is updated from the 6729 reply.
		int count = 10 * (int)Math.Pow(2, this.info.refreshTime);
		//判断匹配赛币是否不足
		if(this.info.score < count) {
			Alarm.Show(LanguageXml.GetLanguage("匹配币不足！"), null, LanguageXml.GetLanguage("（需要花费") + count + LanguageXml.GetLanguage("匹配币）"));
		}
		else {
			Alert.Show(LanguageXml.GetLanguage("花费") + count + LanguageXml.GetLanguage("匹配币刷新商店吗？"), delegate {
				// Sent only after confirmation; the result arrives in OnCmd_6729.
				SocketManager.Send(6728u);
			});
		}
	}
	
	//购买物品界面关闭
	private void OnBgClick(GameObject go) {
		this.buyPanel.SetActive(false);
	}
	
	//点击购买
	private void OnBuyClick(GameObject go) {
		// Looks the entry up again for the price check; if none matches, nothing is sent.
		PipeisaiShopItemConf pipeisaiShopItemConf = null;
		foreach(PipeisaiShopItemConf conf in PipeisaiXMLInfo.ShopItemList) {
			if(conf.itemID == this.buyInfo.ID) {
				pipeisaiShopItemConf = conf;
				break;				
			}
		}
		if(pipeisaiShopItemConf != null) {
			//判断匹配赛币是否不足
			if(this.info.score < pipeisaiShopItemConf.itemPrice) {
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("匹配币不足！"),1.5f);
			}
			else {
				Alert.Show(LanguageXml.GetLanguage("花费") + pipeisaiShopItemConf.itemPrice + LanguageXml.GetLanguage("匹配币购买") + SingletonInstance<ConfigManager>.Instance.itemConfMap[this.buyInfo.ID].Name + LanguageXml.GetLanguage("吗？"), delegate {
					// The reply arrives in OnCmd_6727, which marks this item sold out on success.
					SocketManager.Send(6726u, this.buyInfo.ID);
				});
			}
		}
		// Closes the buy panel in every case, even while the confirmation dialog is still open.
		this.buyPanel.SetActive(false);
	}
}
