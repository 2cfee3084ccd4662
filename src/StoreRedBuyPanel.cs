/*
 * Shows a quantity picker for buying one item with red packets. OnShow asks ItemManager to update
 * the hero-part list. The resulting ItemUpdate event unhooks the listener, reads the
 * storeRedPacketItemInfo from the module's data, fills in the owned count, name, description and
 * icon, and registers the purchase-reply listener. The add, reduce and max buttons and a submitted
 * input value change the quantity and total cost together through two properties that also refresh
 * their labels. The quantity is capped by the remaining allowance, the fixed limit of 100 and the
 * owned packets. Buy sends an exchange request, and the reply shows the received item and closes
 * the panel.
 */
using System;
using System.Collections.Generic;
using ProtoMsg;

using UnityEngine;

public class StoreRedBuyPanel:AppModule {
	/// <summary>
	/// Fixed upper limit on one purchase, always combined with the remaining allowance through
	/// Math.Min.
	/// </summary>
	private const int System_Max_Buy_Num = 100;
	private Transform mask;
	private UILabel haveNum;
	private UILabel name;
	private Transform iconBg;
	private UILabel labelItemIntr;
	private UIInput buyNum;
	private UILabel needRedNum;

	private UIButton btnAdd;
	private UIButton btnReduce;
	private UIButton btnMax;
	private UIButton btnBuy;
	private UIButton btnCancel;

	private storeRedPacketItemInfo currentRedPacketInfo;
	private ItemConf itemConf;
	private int itemID;
	private int singlePrice;
	private int _currentBuyNum;
	private int _currentGoldNum;

	private ProtoMsg.STORE_ITEM_TYPE type;
	private int kind;
	/// <summary>
	/// Starts at 999; initUI replaces it with the remaining allowance, canbuy − havebuy.
	/// </summary>
	private int maxBuyNum = 999;
	/// <summary>
	/// Set in initUI when the owned packets can't cover one unit; onClickBuy then refuses to send a
	/// request.
	/// </summary>
	private bool redNotEnough;

	public StoreRedBuyPanel ():base ()
	{

	}

	protected override void OnAwake ()
	{
		mask = transform.Find ("mask");
		haveNum = transform.Find ("haveNum").GetComponent<UILabel> ();
		name = transform.Find ("name").GetComponent<UILabel> ();
		labelItemIntr = (transform.Find ("labelItemIntr")).GetComponent<UILabel> ();
		buyNum = (transform.Find ("buyNum")).GetComponent<UIInput> ();
		needRedNum = (transform.Find ("goldNum")).GetComponent<UILabel> ();
		iconBg = transform.Find ("iconBg");
		// Assigning through the properties also writes the input and cost label, so both start at
		// 0.
		currentBuyNum = 0;
		currentNeedRedNum = 0;
		btnAdd = transform.Find ("btnAdd").GetComponent<UIButton> ();
		btnReduce = transform.Find ("btnReduce").GetComponent<UIButton> ();
		btnMax = transform.Find ("btnMax").GetComponent<UIButton> ();
		btnBuy = transform.Find ("btnBuy").GetComponent<UIButton> ();
		btnCancel = transform.Find ("btnCancel").GetComponent<UIButton> ();
		UIEventListener.Get (btnAdd.gameObject).onClick = onClickAdd;
		UIEventListener.Get (btnReduce.gameObject).onClick = onClickReduce;
		UIEventListener.Get (btnMax.gameObject).onClick = onClickMax;
		UIEventListener.Get (btnBuy.gameObject).onClick = onClickBuy;
		UIEventListener.Get (btnCancel.gameObject).onClick = onClickCancel;
		UIEventListener.Get (mask.gameObject).onClick = onClickCancel;
		(transform.Find ("labelIntr")).GetComponent <UILabel> ().text = LanguageXml.GetLanguage ("拥有");
		(transform.Find ("labelUnit")).GetComponent <UILabel> ().text = LanguageXml.GetLanguage ("件");
		(transform.Find ("labelConsume")).GetComponent <UILabel> ().text = LanguageXml.GetLanguage ("消耗红包:");
		(transform.Find ("btnCancel/UILabel_8")).GetComponent <UILabel> ().text = LanguageXml.GetLanguage ("取消");
		(transform.Find ("btnBuy/UILabel_7")).GetComponent <UILabel> ().text = LanguageXml.GetLanguage ("购买");
	}

	protected override void OnShow ()
	{
		ItemManager.AddEventListener ("ItemUpdate", OnHeroPartUpdate);
		ItemManager.UpdateList (ItemEnum.HERO_PART);
	}

	protected override void OnHide ()
	{
		currentRedPacketInfo = null;
		// The reply listener is added in OnHeroPartUpdate, so it is removed here when the panel
		// hides.
		ProtoManager.RemoveMsgListener<stRetBuyStoreItem_SC> (onBuyItemBack);
	}

	private void OnHeroPartUpdate (BaseEvent e)
	{
		ItemEvent info = (ItemEvent)e;
		// The listener is removed on the first ItemUpdate event of any type, before the type check
		// runs.
		ItemManager.RemoveEventListener ("ItemUpdate", OnHeroPartUpdate);
		if (info.ItemType == ItemEnum.HERO_PART) {
			if (data is storeRedPacketItemInfo) {
				currentRedPacketInfo = data as storeRedPacketItemInfo;
				itemID = currentRedPacketInfo.getConf ().itemID;
				if (ItemManager.GetItemInfo (itemID) != null) {
					haveNum.text = ItemManager.GetItemInfo (itemID).Count.ToString ();
				} else {
					haveNum.text = "0";
				}
				itemConf = ConfigManager.Instance.getItemByID (itemID);
				initUI ();
			} else {
				Debug.Log (LanguageXml.GetLanguage ("购买信息错误！"));	
				Hide ();
			}
			ProtoManager.AddMsgListener<stRetBuyStoreItem_SC> (onBuyItemBack);
		}
	}

	private void onBuyItemBack (BaseEvent be)
	{
		stRetBuyStoreItem_SC info = (be as ProtoEvent).GetData<stRetBuyStoreItem_SC> ();
		if (info.ret == 0) {
			// Builds a single ItemInfo from the reply's id and num only to feed the reward popup;
			// Hide runs whether or not ret is 0.
			ItemInfo item = new ItemInfo (null);
			item.ID = (int)info.id;
			item.Count = (int)info.num;
			List<ItemInfo> itemList = new List<ItemInfo> ();
			itemList.Add (item);
			ItemAlert.Show (itemList);
		}
		Hide ();
	}

	private void initUI ()
	{
		name.text = QualityColor.GetColorText (itemConf.Name, itemConf.Quality);
		labelItemIntr.text = itemConf.Desc;
		ItemGrid itemGrid = ItemGrid.GetItemGrid ();
		itemGrid.ItemID = itemID;
		itemGrid.transform.parent = iconBg;
		itemGrid.transform.localPosition = Vector3.zero;
		// Scales the cell to 90% of its current scale rather than setting an absolute size.
		itemGrid.transform.localScale *= 0.9f;
		NguiUtil.BringToTop (iconBg.gameObject, itemGrid.gameObject);
		int buyIt;
		if (data is storeRedPacketItemInfo) {
			singlePrice = currentRedPacketInfo.getConf ().needRedPacket;
			// Example: canbuy 5 and havebuy 2 leave an allowance of 3.
			maxBuyNum = currentRedPacketInfo.canbuy - currentRedPacketInfo.havebuy;
			//首次进来时，先默认一次居然价格的数量。
			if (currentBuyNum < Math.Min (maxBuyNum, System_Max_Buy_Num)) {
				// The first unit is preselected only when the packets cover it; for example, 30
				// packets at price 25 select 1 unit costing 25.
				if (currentRedPacketInfo.totalRedNum >= currentNeedRedNum + singlePrice) {
					currentBuyNum += 1;
					currentNeedRedNum += singlePrice;
				} else {
					//红包不足时
					redNotEnough = true;
					// Shows quantity 1 and the unit price in NGUI red markup, but currentBuyNum
					// stays 0.
					buyIt = singlePrice;
					buyNum.value = "1";
					needRedNum.text = "[FF0000]" + buyIt.ToString () + "[-]";
				}
			} else {
				PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("物品已售完！"),1.5f);
			}
		}

		// Runs on input submit: strips minus signs, parses the number, clamps it to what the
		// packets and limits allow, then writes the quantity and cost back. Example: 70 packets at
		// price 20 with an allowance of 10 and a typed 8 give 70 / 20 = 3 by integer division, so
		// the quantity becomes 3 and the cost 60.
		EventDelegate.Callback item = delegate() {
			string numValue = buyNum.value;
			if (buyNum.value.IndexOf ('-') != -1) {
				numValue = buyNum.value.Replace ("-", string.Empty);
			}
			int buy = int.Parse (numValue);
			int maxCanBuyNum;
			int currentHaveRed = currentRedPacketInfo.totalRedNum;
			//拥有红包大于单价时
			if (currentHaveRed >= singlePrice) {
				int maxShow = (int)Mathf.Floor (currentHaveRed / singlePrice);
				//超过限购数量时，以限购数量为准
				if (maxShow > Math.Min (maxBuyNum, System_Max_Buy_Num)) {
					maxShow = Math.Min (maxBuyNum, System_Max_Buy_Num);
				}
				maxCanBuyNum = maxShow;
			} else {
				//拥有红包小于单价时
				maxCanBuyNum = currentBuyNum;
			}
			buy = Math.Min (maxCanBuyNum, buy);
			buyNum.value = buy.ToString ();
			currentBuyNum = buy;
			currentNeedRedNum = buy * singlePrice;
		};
		EventDelegate.Add (buyNum.onSubmit, item);
	}


	/// <summary>
	/// Quantity to buy; the setter keeps the input text in step with the stored value.
	/// </summary>
	private int currentBuyNum {
		get {
			return _currentBuyNum;
		}
		set {
			_currentBuyNum = value;
			buyNum.value = _currentBuyNum.ToString ();
		}
	}

	/// <summary>
	/// Total red-packet cost of the chosen quantity; the setter writes it to the cost label.
	/// </summary>
	private int currentNeedRedNum {
		get {
			return _currentGoldNum;
		}
		set {
			_currentGoldNum = value;
			needRedNum.text = _currentGoldNum.ToString ();
		}
	}

	private void onClickAdd (GameObject go)
	{
		//当前数量小于限购总量和系统限量时
		if (currentBuyNum < Math.Min (maxBuyNum, System_Max_Buy_Num)) {
			//红包数量大于花费 
			if (currentRedPacketInfo.totalRedNum >= currentNeedRedNum + singlePrice) {
				currentBuyNum += 1;
				currentNeedRedNum += singlePrice;
			} else {
				PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("红包不足！"),1.5f);
			}
		} else {
			// The limit text shows only when the count equals the remaining allowance; any other
			// way of reaching the cap shows the sold-out text.
			if (maxBuyNum == currentBuyNum) {
				PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("已达本次购买上限"),1.5f);
			} else {
				PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("物品已售完！"),1.5f);
			}	
		}
	}

	private void onClickReduce (GameObject go)
	{
		if (currentBuyNum > 0) {
			currentBuyNum -= 1;
			// Each decrement lowers the cost by one unit price, keeping cost equal to count ×
			// price.
			currentNeedRedNum -= singlePrice;
		}
	}

	private void onClickMax (GameObject go)
	{
		int currentHaveRed = currentRedPacketInfo.totalRedNum;
		//拥有红包大于单价时
		if (currentHaveRed >= singlePrice) {
			// Example: 55 packets at price 10 give 5 units, then capped by min(allowance, 100).
			int maxShow = (int)Mathf.Floor (currentHaveRed / singlePrice);
			//超过限购数量时，以限购数量为准
			if (maxShow > Math.Min (maxBuyNum, System_Max_Buy_Num)) {
				maxShow = Math.Min (maxBuyNum, System_Max_Buy_Num);
			}
			currentBuyNum = maxShow;
			currentNeedRedNum = maxShow * singlePrice;
		} else {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("红包不足！"),1.5f);
		}
	}

	private void onClickBuy (GameObject go)
	{
		if (redNotEnough) {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("红包不足！"),1.5f);
			return;
		}
		if (currentBuyNum > 0) {
			ProtoMsg.stReqExchangeRedEnvItem_CS info = new ProtoMsg.stReqExchangeRedEnvItem_CS ();
			// The request names the entry by xmlIndex and the chosen count; its reply reaches
			// onBuyItemBack as stRetBuyStoreItem_SC.
			info.id = (uint)currentRedPacketInfo.xmlIndex;
			info.num = (uint)currentBuyNum;
			ProtoManager.Send (info);
		} else {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("请增加购买数量。"),1.5f);
		}
	}


	private void onClickCancel (GameObject go)
	{
		Hide ();
	}
}
