/*
 * Panel for sending flowers to another user, opened with a RelationInfo as its data. The first
 * show builds four FlowerGridItem rows, one per flower kind; later shows reuse them and only
 * reassign their info. Friends see a relation level and experience bar, and everyone else sees an
 * add-friend button. This area is recomputed whenever the friend-list event fires. A row sends the
 * gift request itself, and the panel handles the server reply. A successful reply refreshes the
 * bag, which raises ItemUpdate so every row reloads its owned count.
 */
using UnityEngine;

using ProtoMsg;
using System.Collections.Generic;

/// <summary>
/// 赠送鲜花
/// </summary>
public class FlowerPanel : AppModule {
	/// <summary>
	/// Replaced by the friend record when the user is a friend, so later reads of UserID and
	/// relation fields use that record.
	/// </summary>
	private RelationInfo info;

	private UILabel NameLabel;
	private UILabel contactLevelLabel;

	private GameObject contactSprite;
	private UIButton friendBtn;
	
	private UITexture iconTexture;
	
	private UIGrid grid;
	
	private bool isInit;
	
	private List<FlowerGridItem> list;
	
	protected override void OnAwake() {
		CloseButton.AddCloseButton(transform,Hide);
		NameLabel = CommonUtil.GetComponent<UILabel>(transform, "name_label");
		friendBtn = CommonUtil.GetComponent<UIButton>(transform, "friend_btn");
		grid = CommonUtil.GetComponent<UIGrid>(transform, "Grid");
		contactSprite = transform.Find("contactSprite").gameObject;
		
		iconTexture = CommonUtil.GetComponent<UITexture>(transform, "iconTexture");
		
		UIEventListener.Get(friendBtn.gameObject).onClick = AddFriend;

		transform.Find("title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("赠送礼物");

		transform.Find("friend_btn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("加为好友");
	}
	
	protected override void OnShow () {
		// The panel needs a RelationInfo here; UserName and UserID are read from it straight away.
		info = data as RelationInfo;
		NameLabel.text = info.UserName;
		// Listeners added in this method are removed in OnHide, so each show registers them once.
		ProtoManager.AddMsgListener<stReqSendFlower_SC>(OnFlowerMsg);
		
		/*头像*/
		TextureLoader.Load(AssetUtil.GetHeroFightIconUrl(info.icon),OnLoad);
		
		// The four items are built only on the first show; later shows reuse them and reset
		// counts, prices and the recipient.
		if(!isInit) {
			InitGrid();
			isInit = true;
		} else {
			ResetGrid();
		}
		
		bool mo = RelationshipManager.Instance.IsFriend(info.UserID);
		
		contactSprite.gameObject.SetActive(mo);
		friendBtn.gameObject.SetActive(!mo);
		
		if(mo) {
			// The friend record supplies rela_level, rela_exp and rela_exp_max, which the
			// passed-in info may not hold.
			info = RelationshipManager.Instance.GetFriendInfo(info.UserID);
			UILabel label = CommonUtil.GetComponent<UILabel>(contactSprite.transform, "star/levelTxt");
			UISlider slider = CommonUtil.GetComponent<UISlider>(contactSprite.transform, "Hp");
			UISprite bgSprite = CommonUtil.GetComponent<UISprite>(contactSprite.transform, "bgSprite");
			
			label.text = info.rela_level.ToString();
			// Fill ratio of the bar: 30 experience of a 120 maximum gives 0.25.
			slider.value = (float)((float)info.rela_exp) /((float) info.rela_exp_max) *1f;
		}

		// Registering before UpdateList lets the refreshed bag counts reach the rows through
		// OnItemUpdate.
		ItemManager.AddEventListener("ItemUpdate", OnItemUpdate);
		ItemManager.UpdateList(ItemEnum.BAG);

		RelationshipManager.AddEventListener(RelationshipEvent.GET_FRIEND_LIST, OnGetFriendList);
	}
	
	/// <summary>
	/// Refreshes only the owned count of each row, without touching the chosen amount or the price.
	/// </summary>
	private void OnItemUpdate(BaseEvent e) {
		foreach(FlowerGridItem item in list) {
			item.SetMineFlower();
		}
	}
	
	private void OnLoad(Texture2D texture) {
		if(iconTexture != null) {
			iconTexture.mainTexture = texture;
		}
	}

	/// <summary>
	/// Mirrors the three registrations in OnShow, so a hidden panel stops reacting to replies and
	/// item updates.
	/// </summary>
	protected override void OnHide() {
		base.OnHide ();
		ProtoManager.RemoveMsgListener<stReqSendFlower_SC>(OnFlowerMsg);
		ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);

		RelationshipManager.RemoveEventListener(RelationshipEvent.GET_FRIEND_LIST, OnGetFriendList);
	}

	/// <summary>
	/// Same friend check as OnShow, repeated whenever the friend list changes while the panel is
	/// open.
	/// </summary>
	private void OnGetFriendList(BaseEvent e) {
		bool mo = RelationshipManager.Instance.IsFriend(info.UserID);
		
		contactSprite.gameObject.SetActive(mo);
		friendBtn.gameObject.SetActive(!mo);

		if(mo) {
			info = RelationshipManager.Instance.GetFriendInfo(info.UserID);
			UILabel label = CommonUtil.GetComponent<UILabel>(contactSprite.transform, "star/levelTxt");
			UISlider slider = CommonUtil.GetComponent<UISlider>(contactSprite.transform, "Hp");
			UISprite bgSprite = CommonUtil.GetComponent<UISprite>(contactSprite.transform, "bgSprite");
			
			label.text = info.rela_level.ToString();
			slider.value = (float)((float)info.rela_exp) /((float) info.rela_exp_max) *1f;
		}
	}
	
	private void AddFriend(GameObject obj) {
		SocketManager.Send(40004, info.UserID,0);
	}
	
	/// <summary>
	/// err 1 and err 2 only show an alert. The second alert offers PayManager.Pay as the confirm
	/// action. Any other value is treated as success.
	/// </summary>
	private void OnFlowerMsg(BaseEvent e) {
		ProtoEvent pe = e as ProtoEvent;
		stReqSendFlower_SC data = pe.GetData<stReqSendFlower_SC>();
		
		if(data.err == 1) {
			Alert.Show (LanguageXml.GetLanguage("鲜花不足"), null, null, "", "", "", false, false, null, false, null);
		} else if(data.err == 2) {
			Alert.Show (LanguageXml.GetLanguage("对不起，你的元宝不足，请充值后再购买！"),()=>{
				PayManager.Pay();
			},null,"",LanguageXml.GetLanguage("充值"), "", true, false, null, false, null);
		} else {
			// The bag refresh raises ItemUpdate, and that event updates the owned counts in every
			// row.
			ItemManager.UpdateList(ItemEnum.BAG);
		}
	}
	
	/// <summary>
	/// Type 1 to 4 tells each row which flower it handles; list keeps the rows in that order for
	/// ResetGrid.
	/// </summary>
	private void InitGrid() {
		list = new List<FlowerGridItem>();

		// Type 1 to 4 selects one of the four flower kinds in FlowerGridItem.Reset. The UserID is
		// set here and again by ResetGrid on later shows.
		for(int i=0;i<4;i++) {
			GameObject obj = Main.Instance.StartLoadGrid("UI_FLOWER_PANEL_ITEM");
			FlowerGridItem item = obj.AddComponent<FlowerGridItem>();
			FlowerGridItemInfo _info = new FlowerGridItemInfo();
			_info.type = i+1;
			_info.UserID = info.UserID;

			item.Info = _info;
			grid.AddChild(obj.transform);

			list.Add(item);
		}
	}
	
	/// <summary>
	/// A fresh info object per row makes the Info setter rerun Reset. That returns the amount to 1
	/// and puts in the current UserID.
	/// </summary>
	private void ResetGrid() {
		for(int i=0;i<list.Count;i++) {
			FlowerGridItemInfo _info = new FlowerGridItemInfo();
			_info.type = i+1;
			_info.UserID = info.UserID;
			list[i].Info = _info;
		}
	}
}

/// <summary>
/// One row of the flower panel: shows a flower's name, owned count, unit price and icon, with an
/// amount picker capped at 99.
/// </summary>
public class FlowerGridItem : MonoBehaviour {
	
	private FlowerGridItemInfo _info;
	private UINumChangedUtil numChange;
	private UILabel PriceLabel;
	private UILabel ContactLabel;
	
	private UILabel NameLabel;
	private UILabel HaveLabel;

	private UITexture iconTexture;
	
	private UIButton okBtn;
	
	void Awake() {
		
		var ss = CommonUtil.GetComponent<UISprite>(transform, "numChangedBar").gameObject;
		
		numChange = new UINumChangedUtil(ss,1);
		
		PriceLabel = CommonUtil.GetComponent<UILabel>(transform, "price_label");
		ContactLabel = CommonUtil.GetComponent<UILabel>(transform, "contact_label");
		
		NameLabel = CommonUtil.GetComponent<UILabel>(transform, "name_label");
		HaveLabel = CommonUtil.GetComponent<UILabel>(transform, "have_label");
		iconTexture = CommonUtil.GetComponent<UITexture>(transform, "icon_texture");
		
		ContactLabel.gameObject.SetActive(false);
		
		okBtn = CommonUtil.GetComponent<UIButton>(transform, "okBtn");
		
		transform.Find("okBtn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("赠 送");
		UIEventListener.Get(okBtn.gameObject).onClick = SendHandler;
		
		// AddComponent runs Awake before Info is assigned, so this call returns early on a null
		// _info; the Info setter fills the row.
		Reset();
	}
	
	void OnDestroy() {
		numChange.Dispose();
	}
	
	/// <summary>
	/// Write-only; each assignment redraws the row through Reset.
	/// </summary>
	public FlowerGridItemInfo Info {
		set {
			this._info = value;
			
			Reset();
		}
	}
	
	private void AddEvent() {
	}
	
	public void SetMineFlower() {
		HaveLabel.text = LanguageXml.GetLanguage("拥有：")+ItemManager.GetItemCnt(ItemID);
	}
	
	private int ItemID = 0;
	
	private int KeyID = 0;
	
	private string ItemName;
	
	/// <summary>
	/// Maps type to an item id and a price key. Type 0 or a null info leaves the row unchanged.
	/// </summary>
	public void Reset() {
		if(_info == null) {
			return;
		}
		
		if(_info.type == 0) {
			return;
		}
		
		if(_info.type == 1) {
			ItemID = 103201;
			KeyID = 41;
			
		} else if(_info.type == 2) {
			ItemID = 103202;
			KeyID = 42;
		} else if(_info.type == 3) {
			ItemID = 103203;
			KeyID = 43;
		} else if(_info.type == 4) {
			ItemID = 103204;
			KeyID = 44;
		}
		
		ItemConf item = ItemManager.GetItemConf(ItemID);
		ItemName = item.Name;
		
		NameLabel.text = item.Name;
		HaveLabel.text = LanguageXml.GetLanguage("拥有：")+ItemManager.GetItemCnt(ItemID);
		
		KeyValueConf key = ConfigManager.Instance.KeyValueConfDict[KeyID];
		PriceLabel.text = LanguageXml.GetLanguage("单价：")+key.value;
		
		TextureLoader.Load(AssetUtil.GetItemIconUrl(ItemID),OnLoad);
		
		// Each reset puts the picker back to 1 out of at most 99.
		numChange.MaxNum = 99;
		numChange.CurNum = 1;
	}
	
	private void OnLoad(Texture2D texture) {
		if(iconTexture != null) {
			iconTexture.mainTexture = texture;
		}
	}
	
	/// <summary>
	/// With enough owned flowers it only asks for confirmation. Otherwise it quotes the cost of the
	/// shortfall: owning 2, choosing 5 at a unit price of 10 means buying 3 for 30.
	/// </summary>
	private void SendHandler(GameObject obj) {
		int cnt = ItemManager.GetItemCnt(ItemID);
		
		if(cnt >= numChange.CurNum) {
			Alert.Show(LanguageXml.GetLanguage("确定要赠送给对方[00ff00]")+numChange.CurNum+LanguageXml.GetLanguage("[-]朵[-][ff0000]")+ItemName+LanguageXml.GetLanguage("[-]吗？"),BuyHandler, null, "", "", "", true, false, null, false, null);
		} else {
			
			KeyValueConf key = ConfigManager.Instance.KeyValueConfDict[KeyID];
			
			if(key != null) {
				
				Alert.Show(
		            LanguageXml.GetLanguage("你当前拥有[00ff00]")+cnt+
		            LanguageXml.GetLanguage("[-]朵[ff0000]")+ItemName+LanguageXml.GetLanguage("[-]，是否要花费[00ff00]")+
		            ((numChange.CurNum-cnt)*key.value)+LanguageXml.GetLanguage("[-]元宝购买余下的[00ff00]")+
		            (numChange.CurNum-cnt) +LanguageXml.GetLanguage("[-]朵，并赠送给对方。"), BuyHandler, null, "", "", "", true, false, null, false, null
		        );
			} else {
				Alert.Show(LanguageXml.GetLanguage("花朵配置有误"), null, null, "", "", "", false, false, null, false, null);
			}
		}
	}
	
	/// <summary>
	/// Both confirm paths send the same request with type, recipient and amount; the reply is
	/// handled by FlowerPanel.OnFlowerMsg.
	/// </summary>
	private void BuyHandler() {
		stReqSendFlower_CS send = new stReqSendFlower_CS();
		send.type = (uint)_info.type;
		send.charid = _info.UserID;
		send.num = (uint)numChange.CurNum;
		ProtoManager.Send<stReqSendFlower_CS>(send);
	}
}

/// <summary>
/// Carried from FlowerPanel to a row: type picks the flower (0 means unset), UserID is the
/// recipient.
/// </summary>
public class FlowerGridItemInfo {
	public int type = 0;
	public ulong UserID;
}
