/*
 * Shows one store entry: a coloured item name, a price block and an embedded item grid that opens
 * the buy window when clicked. Setting Info picks the layout from the store item type, normal or
 * special, and each layout reads its own config from the info. Players at VIP level 7 or above
 * also see a second price beside the original one, which shifts the original price block to the
 * left.
 */
using UnityEngine;

public class StoreItem : MonoBehaviour {
	private GameObject newPriceGo;
	private Transform oldPriceTf;
	
	UILabel labelName;
	private UILabel labelPrice;
	private UILabel newPriceTxt;
	private Transform iconBg;
	private UISprite textHot;
	private UISprite textXl;
	private UISprite textQG;
	
	/// <summary>
	/// At or above this VIP level, conf.price is shown in a second price block next to conf.pri.
	/// </summary>
	const int VIP_LEVEL = 7;
	
	/// <summary>
	/// These are the positions of the original price block: centred when it is alone, and 30 units
	/// further left when the second price is visible.
	/// </summary>
	private Vector3 oldPos = new Vector3(0,-98,0);
	private Vector3 newPos = new Vector3(-30,-98,0);
	
	private ItemGrid item;
	
	public static StoreItem GetItem(){
		GameObject go = Main.Instance.StartLoadGrid("StoreItem");
		go.AddComponent<StoreItem>();
		
		return go.GetComponent<StoreItem>();
	}
	
	
	public void Awake(){
		// This runs before item is created, so at this point it only clears _info.
		clear();
		CommonUtil.GetComponent<UISprite>(transform, "newPriceTf/newPriceTip").height =4;
		labelName = CommonUtil.GetComponent<UILabel>(transform, "labelName");
		labelPrice = CommonUtil.GetComponent<UILabel>(transform, "oldPriceTf/labelPrice");
		newPriceTxt = CommonUtil.GetComponent<UILabel>(transform, "newPriceTf/newPriceTxt");
		newPriceTxt.text = string.Empty;
		newPriceGo = transform.Find("newPriceTf").gameObject;
		newPriceGo.SetActive(false);
		
		
		oldPriceTf = transform.Find("oldPriceTf");
		oldPriceTf.localPosition = oldPos;
		iconBg = transform.Find("iconBg");
		
		textHot = CommonUtil.GetComponent<UISprite>(transform, "textHot");
		textXl = CommonUtil.GetComponent<UISprite>(transform, "textXl");
		textQG = CommonUtil.GetComponent<UISprite>(transform, "textQG");
		
		NguiUtil.BringToTop(gameObject , textXl.gameObject);
		
		item = ItemGrid.GetItemGrid();
		item.transform.parent = iconBg;
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale *=0.9f;
		NguiUtil.BringToTop(transform.gameObject, item.gameObject);
		
		UIEventListener.Get(item.gameObject).onClick = onClick;
	}
	storeItemInfo _info;
	/// <summary>
	/// Only special items whose kind is not S_ITEM_NORMAL_HALF get a label, written as num/totalNum
	/// straight from the argument.
	/// </summary>
	public void setLabel(int num){
		if(_info.type == ProtoMsg.STORE_ITEM_TYPE.S_ITEM_SPECIAL){
			StoreSpecialConf conf = _info.getConf() as StoreSpecialConf;
			if(conf.kind != (int)ProtoMsg.STORE_ITEM_KIND.S_ITEM_NORMAL_HALF)
				item.Label = num+"/"+conf.totalNum;
		}
	}
	private ProtoMsg.STORE_ITEM_TYPE type;	
	public storeItemInfo Info{
		get{
			return _info;
		}
		set{
			_info = value;
			type = _info.type;
			switch(type){
			case ProtoMsg.STORE_ITEM_TYPE.S_ITEM_NORMAL:
				addNormalItem();
				break;
			case ProtoMsg.STORE_ITEM_TYPE.S_ITEM_SPECIAL:
				addSpecialItem();
				break;
			case ProtoMsg.STORE_ITEM_TYPE.S_ITEM_MYSTERY:
				addMysteryItem();
				break;
			}
		}
	}
	/// <summary>
	/// Replaces the stored info without redrawing anything, unlike the Info setter.
	/// </summary>
	public void resetInfo(storeItemInfo sii){
		_info = sii;
	}
	
	
	private void addNormalItem(){
		StoreNormalConf conf = _info.getConf() as StoreNormalConf;
		ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.getItemByID(conf.id);
		labelName.text = QualityColor.GetColorText(itemConf.Name,itemConf.Quality);
		
		// At VIP 7 or above, conf.price is shown as the second price and the original block moves
		// to newPos. Below that, the second block is hidden and the original returns to oldPos.
		if(Global.ActorInfo.VipLevel >= VIP_LEVEL){
			oldPriceTf.localPosition = newPos;
			newPriceGo.SetActive(true);
			newPriceTxt.text = conf.price.ToString();
		}else{
			oldPriceTf.localPosition = oldPos;
			newPriceGo.SetActive(false);
		}
		labelPrice.text = conf.pri.ToString();
		item.ItemID = conf.id;
		textHot.gameObject.SetActive(conf.isHot);
	}
	
	void onClick(GameObject go){
		ModuleManager.Show(ModuleEnum.UI_Store_Buy,_info, false);
		
	}
	
	private void addSpecialItem(){
		StoreSpecialConf conf = _info.getConf() as StoreSpecialConf;
		ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.getItemByID(conf.id);
		labelName.text = QualityColor.GetColorText(itemConf.Name,itemConf.Quality);
		
		item.ItemID = conf.id;
		
		textHot.gameObject.SetActive(false);
		textXl.gameObject.SetActive(false);
		textQG.gameObject.SetActive(false);
		
		if(conf.kind == (int)ProtoMsg.STORE_ITEM_KIND.S_ITEM_NORMAL_HALF){ //每日推荐
			textHot.gameObject.SetActive(true);
		}
		if(conf.kind == (int)ProtoMsg.STORE_ITEM_KIND.S_ITEM_LIMIT_ACCOUNT){ //限量
			// The label shows what remains, so totalNum 10 with num 3 gives 7/10. Both limited
			// kinds count the same way and differ only in which tag is shown.
			item.Label = (conf.totalNum - _info.num)+"/"+conf.totalNum;
			textXl.gameObject.SetActive(true);
		}else if(conf.kind == (int)ProtoMsg.STORE_ITEM_KIND.S_ITEM_LIMIT_USER){ //抢购
			item.Label = (conf.totalNum-_info.num)+"/"+conf.totalNum;
			
			textQG.gameObject.SetActive(true);
		}
		
		// Unlike the normal layout, only the text is set here. Whether the second price block is
		// visible, and where the original sits, stays as Awake or an earlier set left them.
		if(Global.ActorInfo.VipLevel >= VIP_LEVEL){
			newPriceTxt.text = conf.price.ToString();
		}
		labelPrice.text = conf.pri.ToString();
	}
	
	private void addMysteryItem(){
		StoreMysteryConf conf = _info.getConf() as StoreMysteryConf;
	}
	
	public void clear(){
		_info = null;
		
		// Destroys the embedded grid immediately when it exists.
		if(item){
			GameObject.DestroyImmediate(item.gameObject);
		}
	}
	
}
