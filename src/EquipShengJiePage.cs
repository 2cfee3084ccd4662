/*
 * Shows the advance view for one equipment item, using the item's upgrade config. If a next-level
 * ID exists, it shows the current and next icons, names, the grow attribute before and after, and
 * up to four material slots. Otherwise it shows the full-level panel. Materials come from an
 * "id:count,id:count" string, and checkMaterialFull both greys the button and gates the click. A
 * valid click sends socket message 6157 with the item's ServerID, and playerEffect later shows the
 * attribute gain against the item captured at click time.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipShengJiePage {
	private Transform transform;
	private HeroInfo currentHeroInfo;
	private EquipItemInfo currentEquipInfo;
	private EquipUpgradeConf currentEquipConf;
	private ItemGrid firstItem;
	private ItemGrid secondItem;

	private UIButton button;
	private Transform jiantou;
	private Transform icon0;
	private Transform icon1;
	private Transform matLabel;
	private Transform property;
	/// <summary>
	/// Holds the transforms of material grids added by addItemIcon; clearMaterial destroys and
	/// removes them.
	/// </summary>
	private List<Transform> materialPos = new List<Transform>();
	/// <summary>
	/// Original position of icon0, restored whenever the item can still advance, because the
	/// full-level branch moves icon0 onto the arrow.
	/// </summary>
	private Vector3 oldPosIcon0;
	private Transform jinJieFull;
	private string typeName;
	private int currentNum;
	private string attString;
	/// <summary>
	/// Equipment captured at click time. playerEffect uses its levels to compute the attribute
	/// value before the advance.
	/// </summary>
	private EquipItemInfo lastInfo;
	private GuideInfo guideInfo;

	public EquipShengJiePage(Transform tran) {
		transform = tran;
		button = transform.Find("Label/Button").GetComponent<UIButton>();
		jiantou = transform.Find("jiantou");
		icon0 = transform.Find("icon0");
		oldPosIcon0 = icon0.localPosition;
		icon1 = transform.Find("icon1");
		matLabel = transform.Find("Label");
		property = transform.Find("property");	
		jinJieFull = transform.Find("jinJieFull");
		jinJieFull.gameObject.SetActive(false);

		UIEventListener.Get(button.gameObject).onClick = onShengJieClick;
		// Reuses an existing GuideInfo on the button; otherwise it adds one with id 50014. Either
		// way isClick starts false.
		if(button.gameObject.GetComponent<GuideInfo>() == null){
			guideInfo = button.gameObject.AddComponent<GuideInfo>();
			guideInfo.transform = button.gameObject.transform;
			guideInfo.id = 50014;
		}else{
			guideInfo = button.gameObject.GetComponent<GuideInfo>();
		}
		guideInfo.isClick = false;
		transform.Find("jinJieFull/gold/lab0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("恭喜！");
		transform.Find("jinJieFull/gold/lab1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("此装备已进阶至满级");
		transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("进阶需求");
		transform.Find("Label/Button/UILabel_11").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("进阶");
	}
	public void checkInfo()
	{
		// Without equipment the whole page is hidden; otherwise it is shown and rendered.
		if (currentEquipInfo == null) {
			transform.gameObject.SetActive(false);
		}
		else {
			transform.gameObject.SetActive(true);
		  	showInfo();
		}
	}
	
	public void showInfo()
	{
		if (currentEquipInfo != null)
		{
			// A null config leaves every widget as it was.
			currentEquipConf = EquipManager.getEquipAdvanceConf(currentEquipInfo.Conf.ID);
			if (currentEquipConf != null)
			{
				int pos = EquipManager.getEquipPos(currentEquipConf.id);
				int growNum = currentEquipInfo.strengthen_level;
				int qualityID = currentEquipInfo.upgrade_level;
				
				typeName = EquipManager.getEquipAttributeName(currentEquipConf.id);
				

				// Both values use the same slot and strengthen level; the next value only raises
				// the upgrade level by one.
				currentNum = EquipManager.getEquipGrowAttribute(pos, qualityID, growNum);

				// A positive next-level ID means the item can still advance.
				if (currentEquipConf.id_next_level > 0)
				{
					jinJieFull.gameObject.SetActive(false);
					matLabel.gameObject.SetActive(true);
					property.gameObject.SetActive(true);
					button.gameObject.SetActive(true);
					icon1.gameObject.SetActive(true);
					jiantou.gameObject.SetActive(true);
					icon0.localPosition = oldPosIcon0;
					EquipManager.setEquipQualityName((transform.Find("icon0/name")).gameObject.GetComponent<UILabel>(), currentEquipConf.name, qualityID);
					EquipManager.setEquipQualityName((transform.Find("icon1/name")).gameObject.GetComponent<UILabel>(), SingletonInstance<ConfigManager>.Instance.getEquipUpgradeConfByID(currentEquipConf.id_next_level).name, qualityID +1);
					setCurrEqpOfIcon(transform.Find("icon0/icon"), 0);					
					setCurrEqpOfIcon(transform.Find("icon1/icon"), 1);
					
					int nextnum = EquipManager.getEquipGrowAttribute(pos, qualityID+1, growNum);
					(transform.Find("property/attr0")).GetComponent<UILabel>().text = typeName;
					(transform.Find("property/attr0/current")).GetComponent<UILabel>().text = currentNum.ToString();
					(transform.Find("property/attr0/next")).GetComponent<UILabel>().text = nextnum.ToString();
					showMaterial();
				}else{
					matLabel.gameObject.SetActive(false);
					property.gameObject.SetActive(false);
					button.gameObject.SetActive(false);
					icon1.gameObject.SetActive(false);
					jinJieFull.gameObject.SetActive(true);
					// Moves icon0 to the arrow's x before hiding the arrow, so the single icon
					// sits where the arrow was.
					Vector3 position = icon0.localPosition;
					position.x = jiantou.localPosition.x;
					icon0.localPosition = position;
					jiantou.gameObject.SetActive(false);
					EquipManager.setEquipQualityName((transform.Find("icon0/name")).gameObject.GetComponent<UILabel>(), currentEquipConf.name, qualityID);
					setCurrEqpOfIcon(transform.Find("icon0/icon"), 0);
					(jinJieFull.Find("des0/name")).GetComponent<UILabel>().text = typeName;
					(jinJieFull.Find("des0/currentNum")).GetComponent<UILabel>().text = currentNum.ToString();
				}
			}
		}
	}

	public void showMaterial()
	{
		if (transform != null)
		{
			// All four slots c0..c3 are hidden, then one is shown per material entry. For example,
			// "A:5,B:2" shows c0 and c1.
			transform.Find("Label/c0").localScale = Vector3.zero;
			transform.Find("Label/c1").localScale = Vector3.zero;
			transform.Find("Label/c2").localScale = Vector3.zero;
			transform.Find("Label/c3").localScale = Vector3.zero;
			string[] material = currentEquipConf.upgrade_material.Split(new char[]{','});
			for(int i=0;i<material.Length;i++){					
				transform.Find("Label/c"+i).localScale = Vector3.one;
				string[] mat = material[i].Split(new char[]{':'});
				int currentCha = ItemManager.GetItemCnt(int.Parse(mat[0]));
				// Red when the held count is below the required count, green otherwise.
				Color color = (currentCha<int.Parse(mat[1])) ? Color.red : Color.green;
				
				addItemIcon(int.Parse(mat[0]), transform.Find("Label/c"+i+"/Sprite"), i);
				(transform.Find("Label/c"+i+"/have")).GetComponent<UILabel>().text = TaskManager.stringColor(currentCha.ToString(), color);
				(transform.Find("Label/c"+i+"/Label")).GetComponent<UILabel>().text = mat[1];
				(transform.Find("Label/c"+i+"/gsdg")).GetComponent<UILabel>().text = "/";
			}

			// The grey state mirrors the same check that onShengJieClick uses to block the
			// request.
			if(checkMaterialFull()){
				NguiUtil.SetGrey(button.gameObject, false);
			}else{
				NguiUtil.SetGrey(button.gameObject, true);
			}
		} 
		
	}

	public void OnShow(int page = -1)
	{
	}

	public void OnHide()
	{
		// Clearing the transform makes showMaterial skip its work until a new transform is set.
		transform = null;
	}

	public void SetHeroInfo(HeroInfo info)
	{
		currentHeroInfo = info;
	}

	public void SetEquipInfo(EquipItemInfo equipInfo, bool re=false)
	{
		// Renders only when `re` is true; otherwise the next checkInfo or showInfo call uses the
		// stored item.
		currentEquipInfo = equipInfo;
		if (re) {
			showInfo();
		}

	}
	private void clearMaterial()
	{
		// Destroys and removes from the front until the list is empty, skipping entries whose
		// object is already gone.
		while(materialPos.Count>0)
		{
			if(materialPos[0] != null){
				GameObject.DestroyImmediate(materialPos[0].gameObject);
			}
			materialPos.RemoveAt(0);
		}
	}
	private void addItemIcon(int itemID, Transform icon, int pos)
	{
		// Emptying the slot first keeps repeated showMaterial calls from stacking grids in one
		// slot.
		while(icon.childCount > 0){
			GameObject.DestroyImmediate(icon.GetChild(0).gameObject);
		}
		ItemGrid iu = ItemGrid.GetItemGrid();
		iu.transform.parent = icon;
		iu.transform.localPosition = Vector3.zero;
		iu.transform.localScale *= 0.9f;
		NguiUtil.BringToTop(icon.gameObject, iu.gameObject);
		iu.Select = false;
		iu.ItemID = itemID;
		materialPos.Add(iu.transform);
		// Clicking a material grid opens its drop tips through onClickMaterial.
		UIEventListener.Get(iu.gameObject).onClick = onClickMaterial;
	}

	private void setCurrEqpOfIcon(Transform place, int pos)
	{
		// Slot 0 shows the current equipment and slot 1 the next-level item by ID. Each grid is
		// created once and then cleared and refilled on later calls.
		if(pos == 0 && currentEquipInfo != null){
			if(firstItem != null){
				firstItem.Clear();
				firstItem.Info = currentEquipInfo;
				firstItem.Label = string.Empty;
				return;
			}
			firstItem = ItemGrid.GetItemGrid();
			firstItem.transform.parent = place;
			firstItem.transform.localPosition = Vector3.zero;
			firstItem.transform.localScale *= 0.85f;
			firstItem.Info = currentEquipInfo;
			NguiUtil.BringToTop(place.gameObject, firstItem.gameObject);
			firstItem.Select = false;
			firstItem.Label = string.Empty;
		}
		if(pos == 1 && currentEquipInfo != null ){
			if(secondItem != null){
				secondItem.Clear();
				secondItem.ItemID = currentEquipConf.id_next_level;
				secondItem.Label = string.Empty;
				return;
			}
			secondItem = ItemGrid.GetItemGrid();
			secondItem.transform.parent = place;
			secondItem.transform.localPosition = Vector3.zero;
			secondItem.transform.localScale *= 0.85f;
			secondItem.ItemID = currentEquipConf.id_next_level;
			NguiUtil.BringToTop(place.gameObject, secondItem.gameObject);
			secondItem.Select = false;
			secondItem.Label = string.Empty;
		}
	}

	private void onShengJieClick(GameObject obj)
	{
		// Checks strengthening before materials, and marks the guide as clicked only after that
		// first check passes.
		if(currentEquipInfo.strengthen_level == 0){
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("装备强化后才能进阶，请先强化装备！"), 1.5f);
			return;
		}
		if(guideInfo != null){
			guideInfo.isClick = true;
		}
		// Captured before the material check, so playerEffect compares against the item as it was
		// when clicked.
		lastInfo = currentEquipInfo;
		if(!checkMaterialFull()){
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("升阶材料不足！"), 1.5f);
			return;
		}
		SocketManager.Send((uint)6157, new object[]{currentEquipInfo.ServerID});//发送升阶请求
	}

	private int lastNum;
	/// <summary>
	/// Returns false at the first entry whose held count is below its required count, and true only
	/// when every entry is met.
	/// </summary>
	private bool checkMaterialFull()
	{
		string[] material = currentEquipConf.upgrade_material.Split(new char[]{','});
		for(int i=0;i<material.Length;i++){
			string[] mat = material[i].Split(new char[]{':'});
			int currentCha = ItemManager.GetItemCnt(int.Parse(mat[0]));
			if(currentCha<int.Parse(mat[1])){
				return false;
			}
		}
		return true;
	}

	private void onClickMaterial(GameObject obj)
	{
		ItemGrid item = obj.GetComponent<ItemGrid>();
		// Grids with no positive item ID show no tips.
		if(item.ItemID > 0){
			ItemDropTips.Show(item.ItemID);
		}
	}

	/// <summary>
	/// Subtracts the value computed from lastInfo's levels from `currentNum`. For example, a
	/// current value of 120 and an earlier value of 100 shows "+20". It needs lastInfo set by a
	/// click and `currentNum` refreshed by showInfo.
	/// </summary>
	public void playerEffect()
	{
		SingletonInstance<SoundManager>.Instance.Play(204007);
		lastNum = EquipManager.getEquipGrowAttribute(EquipManager.getEquipPos(lastInfo.ID), lastInfo.upgrade_level, lastInfo.strengthen_level);
		attString = LanguageXml.GetLanguage("强化成功！")+typeName+"+"+(currentNum-lastNum);
		PopGetItem.ShowSimplePop(attString, 1.5f);
		NguiParticle np = NguiParticle.GetParticle("10001103",null,null);
		np.transform.parent = transform.Find("icon0");
		np.transform.localPosition = Vector3.zero;
	}


	private void onItemChange(BaseEvent e)
	{
		// Refreshes the material counts only while EquipManager is in the ADVANCED state.
		if (EquipManager.instance().state == EquipManager.EQUIP_STATE.ADVANCED)
		{
			showMaterial();
		}
	}
}
