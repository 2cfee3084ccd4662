/*
 * A panel that lists reinforcement entries and shows the one selected. Owned entries come from
 * ReinforcementManager, and configs the player has no entry for are shown as cards. Neither kind
 * of card is grey once every listed hero is owned. OnShow hides the panel behind a loading alarm
 * and runs a chain of steps: reinforcement list, then hero list, then bag items, then socket
 * command 5016, whose 5017 reply gives the id equipped for the current formation type. Only after
 * that reply does the panel appear and Refresh run. Later server messages and clicks change
 * skillID, currentCard and cmd_5017, then call Refresh again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

/// <summary>
/// Relies on AppModule for the data argument and the OnAwake, OnShow and OnHide hooks used below.
/// </summary>
public class ReinforcementPanel : AppModule
{
	private Transform skill;
	private Transform total;
	private UILabel nameLabel;
	private UILabel introLabel;
	private UIGrid reinforcementGrid;
	private GameObject jihuoButton;
	private GameObject shangzhenButton;
	private GameObject shengjieButton;
	
	/// <summary>
	/// Id of the selected entry, where 0 means nothing is chosen yet and Refresh picks the first
	/// sorted card. OnShow does not clear it.
	/// </summary>
	private int skillID;
	/// <summary>
	/// The list card whose id matched skillID in the last Refresh. Info is set when the entry is
	/// owned; Conf is set when it is not.
	/// </summary>
	private ReinforcementCardGrid currentCard;
	private GuideInfo guideInfo_1;
	private GuideInfo guideInfo_2;
	
	/// <summary>
	/// Formation this panel edits. It is sent with command 5016 and compared against the fmt of
	/// equip replies.
	/// </summary>
	private FormationType type;
	/// <summary>
	/// Maps an attribute id to the bonus summed over every owned entry, and is rebuilt from empty
	/// in each Refresh.
	/// </summary>
	private Dictionary<int, int> attributeDictionary = new Dictionary<int, int>();
	
	/// <summary>
	/// Reply to command 5016. Its reinfid holds the entry equipped in this formation and is updated
	/// locally when equip replies arrive.
	/// </summary>
	private Cmd_5017 cmd_5017;
	
	/// <summary>
	/// Large card under "skill" that previews the selected entry. OnShow fetches it again on each
	/// show.
	/// </summary>
	private ReinforcementGrid skillGrid;
	/// <summary>
	/// Avatars loaded for the current selection, kept so Refresh can destroy them when the
	/// selection changes.
	/// </summary>
	private List<Avatar> avatarList = new List<Avatar>();
	
	private GameObject bg;
	
	protected override void OnAwake()
	{
		isTryGC = true;
		isShowOpenEffect = true;
		
		// The close button calls Hide, which leads to OnHide below.
		CloseButton.AddCloseButton(transform, new System.Action(Hide));
		
		skill = transform.Find("skill");
		total = transform.Find("total");
		
		nameLabel = CommonUtil.GetComponent<UILabel>(transform, "skill/nameLabel");
		introLabel = CommonUtil.GetComponent<UILabel>(transform, "skill/introLabel");
		reinforcementGrid = CommonUtil.GetComponent<UIGrid>(transform, "yuanjun/yuanjunPanel/yuanjunGrid");
		
		bg = transform.Find("bg").gameObject;
		ResizeUtil.ResizeHeight(bg);
		
		jihuoButton = transform.Find("jihuoButton").gameObject;
		shangzhenButton = transform.Find("shangzhenButton").gameObject;
		shengjieButton = transform.Find("shengjieButton").gameObject;
		
		UIEventListener.Get(jihuoButton.gameObject).onClick = OnJihuoClick;
		UIEventListener.Get(shangzhenButton.gameObject).onClick = OnShangzhenClick;
		UIEventListener.Get(shengjieButton.gameObject).onClick = OnShengjieClick;
		
		// Guide ids 50101 and 50102 tag jihuoButton and shangzhenButton. Their click handlers pass
		// the clicked object to GuideUtils.UpdateGuideInfo.
		if(guideInfo_1 == null){
			guideInfo_1 = jihuoButton.gameObject.AddComponent<GuideInfo>();
			guideInfo_1.id = 50101;
			guideInfo_1.transform = jihuoButton.gameObject.transform;
		}
		if(guideInfo_2 == null){
			guideInfo_2 = shangzhenButton.gameObject.AddComponent<GuideInfo>();
			guideInfo_2.id = 50102;
			guideInfo_2.transform = shangzhenButton.gameObject.transform;
		}
		
		transform.Find("skill/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("（不需要上阵对应侠客也可以施放）");
		transform.Find("total/upLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("上阵侠客属性总加成");
		transform.Find("jihuoButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("激活");
		transform.Find("shangzhenButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("装备");
		transform.Find("shengjieButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升阶");
		// The attribute slots 7 to 10 under both total and skill match the attribute ids that
		// Refresh writes values into.
		transform.Find("total/attribute/attribute_8/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("暴击");
		transform.Find("total/attribute/attribute_9/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("暴伤");
		transform.Find("total/attribute/attribute_7/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("追击");
		transform.Find("total/attribute/attribute_10/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("控制");
		transform.Find("skill/attribute/attribute_8/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("暴击");
		transform.Find("skill/attribute/attribute_9/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("暴伤");
		transform.Find("skill/attribute/attribute_7/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("追击");
		transform.Find("skill/attribute/attribute_10/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("控制");
	}
	
	protected override void OnShow()
	{
		// Reparented under skill at a fixed local offset, with scale reset so the parent's scale
		// is not applied twice.
		skillGrid = ReinforcementGrid.GetReinforcementGrid();
		skillGrid.transform.parent = skill;
		skillGrid.transform.localScale = Vector3.one;
		skillGrid.transform.localPosition = new Vector3(-680f, -320f);
		
		NguiUtil.BringToTop(gameObject, skillGrid.gameObject);
		
		//关闭trigger
		UnityEngine.Object.Destroy(skillGrid.GetComponent<BoxCollider>()); 
		
		// With no data the formation defaults to FU_BEN; otherwise data is unboxed as an int and
		// cast to FormationType.
		if(data == null){
			type = FormationType.FU_BEN;			
		}
		else{
			type = (FormationType)(int)data;
		}
		
		// The panel stays hidden behind the loading alarm until OnCmd_5017 reactivates it.
		gameObject.SetActive(false);
		LoadingAlert.ShowAlarm(string.Empty, true, 0, true);
		// These three listeners stay active for the whole show and are removed in OnHide.
		ProtoManager.AddMsgListener<ProtoMsg.stRefCompSkill_SC>(OnstRefCompSkill_SC);
		ProtoManager.AddMsgListener<ProtoMsg.stRetCompSkillOpEr_SC>(OnstRetCompSkillOpEr_SC);
		ProtoManager.AddMsgListener<ProtoMsg.stReqEquipCompSkill_CSC>(OnReqEquipCompSkill_CSC); 
		// Each step of the loading chain removes its own listener before starting the next, so
		// every step runs once per show.
		ReinforcementManager.AddEventListener("update", OnReinforcementUpdate);
		ReinforcementManager.UpdateList();
		
		// All buttons start hidden; Refresh shows the ones that fit the selected card.
		jihuoButton.SetActive(false);
		shangzhenButton.SetActive(false);
		shengjieButton.SetActive(false);
		
		// Avatar layouts group_2 to group_4 are hidden here; Refresh turns on the one matching the
		// hero count.
		for(int i=2; i<=4; i++){
			transform.Find("group_" + i).gameObject.SetActive(false);
		}
	}
	
	private void OnReinforcementUpdate(BaseEvent e)
	{
		ReinforcementManager.RemoveEventListener("update", OnReinforcementUpdate);
		HeroManager.AddEventListener("update", OnHeroUpdate);
		HeroManager.UpdateList();
	}
	
	private void OnHeroUpdate(BaseEvent e)
	{
		HeroManager.RemoveEventListener("update", OnHeroUpdate);
		ItemManager.AddEventListener("ItemUpdate", OnItemUpdate);
		ItemManager.UpdateList(ItemEnum.BAG);
	}
	
	private void OnItemUpdate(BaseEvent e)
	{
		ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);
		
		SocketManager.AddCmdListener(5017, OnCmd_5017);
		// Sends the formation type as a ushort; the reply arrives as command 5017.
		SocketManager.Send(5016, (ushort)(int)type);
	}
	
	private void OnCmd_5017(BaseEvent e)
	{
		SocketManager.RemoveCmdListener(5017, OnCmd_5017);
		SocketEvent evt = e as SocketEvent;
		cmd_5017 = new Cmd_5017(evt.Data);
		
		gameObject.SetActive(true);
		LoadingAlert.HideAlarm();
		
		// First Refresh after loading, so the list scroll is reset and avatars are loaded.
		Refresh(true, true);
		OnPrevClick(null);
	}
	
	/// <summary>
	/// Builds a mixed list of owned messages and unowned configs, sorts it, and binds it to the
	/// grid children by index. It then fills the detail area and buttons for currentCard. resetList
	/// scrolls the list back to its start, and resetAvatar reloads the hero avatars.
	/// </summary>
	private void Refresh(bool resetList, bool resetAvatar)
	{
		attributeDictionary.Clear();
		
		List<object> list = new List<object>();
		foreach(stCompSkillMsg msg in ReinforcementManager.GetList()){
			// A new message is built so onfmt can be set from cmd_5017.reinfid without writing to
			// the manager's objects.
			stCompSkillMsg msg_new = new stCompSkillMsg();
			msg_new.skillid = msg.skillid;
			msg_new.qualv = msg.qualv;
			
			msg_new.onfmt = msg.skillid == cmd_5017.reinfid;
			
			list.Add(msg_new);
			
			// Each attribute in this entry's config gains that quality's value. For example, two
			// owned entries that both list attribute 8, worth 5 and 10 at their qualities, make
			// total attribute 8 show "+15".
			ReinforcementConf conf = SingletonInstance<ConfigManager>.Instance.reinforcementConfMap[(int)msg.skillid];
			foreach(int attribute in conf.AttributeList){
				if(!attributeDictionary.ContainsKey(attribute)){
					attributeDictionary.Add(attribute, 0);
				}
				attributeDictionary[attribute] += ReinforcementQuality.GetAttributeValue((int)msg.qualv);
			}
		}
		
		// Reset to +0 first so an attribute no owned entry gives does not keep an old value.
		CommonUtil.GetComponent<UILabel>(transform, "total/attribute/attribute_7/valueLabel").text = "+0";
		CommonUtil.GetComponent<UILabel>(transform, "total/attribute/attribute_8/valueLabel").text = "+0";
		CommonUtil.GetComponent<UILabel>(transform, "total/attribute/attribute_9/valueLabel").text = "+0";
		CommonUtil.GetComponent<UILabel>(transform, "total/attribute/attribute_10/valueLabel").text = "+0";
		
		if(attributeDictionary.ContainsKey(7)){
			CommonUtil.GetComponent<UILabel>(transform, "total/attribute/attribute_7/valueLabel").text = "+" + attributeDictionary[7];
		}
		if(attributeDictionary.ContainsKey(8)){
			CommonUtil.GetComponent<UILabel>(transform, "total/attribute/attribute_8/valueLabel").text = "+" + attributeDictionary[8];
		}
		if(attributeDictionary.ContainsKey(9)){
			CommonUtil.GetComponent<UILabel>(transform, "total/attribute/attribute_9/valueLabel").text = "+" + attributeDictionary[9];
		}
		if(attributeDictionary.ContainsKey(10)){
			CommonUtil.GetComponent<UILabel>(transform, "total/attribute/attribute_10/valueLabel").text = "+" + attributeDictionary[10];
		}
		
		// Configs with no owned entry of the same id are appended as ReinforcementConf objects,
		// which is why the list holds object.
		foreach(ReinforcementConf conf in SingletonInstance<ConfigManager>.Instance.reinforcementConfMap.Values){
			bool have = false;
			foreach(stCompSkillMsg msg in ReinforcementManager.GetList()){
				if(msg.skillid == conf.ID){
					have = true;
					break;
				}
			}
			if(!have){
				list.Add(conf);
			}
		}
		
		list.Sort(Sort);
		
		// Makes the grid's child count equal the list length so every index below has a card.
		CheckNum(reinforcementGrid, list.Count);
		
		for(int i=0; i<list.Count; i++){
			ReinforcementCardGrid grid = CommonUtil.GetComponent<ReinforcementCardGrid>(reinforcementGrid.GetChild(i), string.Empty);
			
			UIEventListener.Get(grid.gameObject).onClick = OnCardClick;
			
			if(list[i] is stCompSkillMsg){
				grid.Info = list[i] as stCompSkillMsg;
				grid.IsGray = false;
				
				// The first card in sorted order becomes the selection when none exists. If
				// skillID matches no card, currentCard keeps its previous value.
				if(skillID == 0){
					skillID = (int)grid.Info.skillid;
				}
				if(skillID == (int)grid.Info.skillid){
					currentCard = grid;
				}
				grid.IsSelect = skillID == (int)grid.Info.skillid;
				
				// Owned cards get a RedPoint when ReinforcementJinjiePanel.NeedRedPoint says so.
				if(ReinforcementJinjiePanel.NeedRedPoint(grid.Info)){
					if(grid.gameObject.GetComponent<RedPoint>() == null){
						grid.gameObject.AddComponent<RedPoint>();
					}
				}
				else{
					UnityEngine.Object.Destroy(grid.gameObject.GetComponent<RedPoint>());
				}
			}
			else{
				grid.Conf = list[i] as ReinforcementConf;
				
				if(skillID == 0){
					skillID = grid.Conf.ID;
				}
				if(skillID == grid.Conf.ID){
					currentCard = grid;
				}
				grid.IsSelect = skillID == grid.Conf.ID;
				
				// An unowned card is grey unless every hero in its config is owned, and only then
				// does it get a RedPoint.
				if(HeroEnough(grid.Conf)){
					grid.IsGray = false;
					
					if(grid.gameObject.GetComponent<RedPoint>() == null){
						grid.gameObject.AddComponent<RedPoint>();
					}
				}
				else{
					grid.IsGray = true;
					UnityEngine.Object.Destroy(grid.gameObject.GetComponent<RedPoint>());
				}
			}
		}
		
		if(resetList){
			CommonUtil.GetComponent<UIScrollView>(transform, "yuanjun/yuanjunPanel").ResetPosition();
		}
		
		ReinforcementConf conf_main = null;
		// Owned selection: the name, description and attribute values all come from the entry's
		// current qualv.
		if(currentCard.Info != null){//已激活
			conf_main = SingletonInstance<ConfigManager>.Instance.reinforcementConfMap[(int)currentCard.Info.skillid];
			
			skillGrid.Info = currentCard.Info;
			NguiUtil.SetGrey(skillGrid.gameObject, false);
			
			nameLabel.text = ReinforcementQuality.GetQualityName(currentCard.Info);
			nameLabel.effectColor = QualityColor.GetOutlineColor(ReinforcementQuality.GetQualityType((int)currentCard.Info.qualv));
			
			int skillId = conf_main.GetSkillID((int)currentCard.Info.qualv);
			string skillDes = SingletonInstance<ConfigManager>.Instance.GetSkillDesBySkillId(skillId);
			SkillConf skillConf = SingletonInstance<ConfigManager>.Instance.skillMap[skillId];
			// The "$num" placeholder in the description is replaced by the skill's CostCombo.
			skillDes = skillDes.Replace("$num", skillConf.CostCombo.ToString());
			
			introLabel.text = skillDes;
			
			foreach(int attribute in conf_main.AttributeList){
				CommonUtil.GetComponent<UILabel>(transform, "skill/attribute/attribute_" + attribute + "/valueLabel").text = "+" + ReinforcementQuality.GetAttributeValue((int)currentCard.Info.qualv);
			}
			
			jihuoButton.SetActive(false);
			shangzhenButton.SetActive(true);
			shengjieButton.SetActive(true);
			
			// shangzhenButton is greyed when this entry is already the one equipped in this
			// formation.
			NguiUtil.SetGrey(shangzhenButton.gameObject, currentCard.Info.onfmt);
			
			if(ReinforcementJinjiePanel.NeedRedPoint(currentCard.Info)){
				if(shengjieButton.gameObject.GetComponent<RedPoint>() == null){
					shengjieButton.gameObject.AddComponent<RedPoint>();
				}
			}
			else{
				UnityEngine.Object.Destroy(shengjieButton.gameObject.GetComponent<RedPoint>());
			}
		}
		else if(currentCard.Conf != null){//未激活
			conf_main = SingletonInstance<ConfigManager>.Instance.reinforcementConfMap[currentCard.Conf.ID];
			
			stCompSkillMsg msg = new stCompSkillMsg();
			msg.skillid = (uint)currentCard.Conf.ID;
			msg.qualv = 1;
			
			skillGrid.Info = msg;
			NguiUtil.SetGrey(skillGrid.gameObject, true);
			
			int skillId = conf_main.GetSkillID((int)msg.qualv);
			string skillDes = SingletonInstance<ConfigManager>.Instance.GetSkillDesBySkillId(skillId);
			SkillConf skillConf = SingletonInstance<ConfigManager>.Instance.skillMap[skillId];
			skillDes = skillDes.Replace("$num", skillConf.CostCombo.ToString());
			
			// The name comes from skillConf, since there is no owned quality to name.
			nameLabel.text = skillConf.Name;
			introLabel.text = skillDes;
			
			foreach(int attribute in conf_main.AttributeList){
				CommonUtil.GetComponent<UILabel>(transform, "skill/attribute/attribute_" + attribute + "/valueLabel").text = "+" + ReinforcementQuality.GetAttributeValue((int)msg.qualv);
			}
			
			jihuoButton.SetActive(true);
			shangzhenButton.SetActive(false);
			shengjieButton.SetActive(false);
			
			// jihuoButton is marked and active-looking only when every required hero is owned.
			if(HeroEnough(conf_main)){
				if(jihuoButton.gameObject.GetComponent<RedPoint>() == null){
					jihuoButton.gameObject.AddComponent<RedPoint>();
				}
				NguiUtil.SetGrey(jihuoButton.gameObject, false);
			}
			else{
				UnityEngine.Object.Destroy(jihuoButton.gameObject.GetComponent<RedPoint>());
				NguiUtil.SetGrey(jihuoButton.gameObject, true);
			}
		}
		
		//设置头像
		if(resetAvatar){
			foreach(Avatar avatar in avatarList){
				UnityEngine.Object.Destroy(avatar);
			}
			avatarList.Clear();
			for(int i=2; i<=4; i++){
				transform.Find("group_" + i).gameObject.SetActive(false);
			}
			// The layout group is picked by hero count, with one scale per slot. For example, 3
			// heroes show group_3 with hero_0 to hero_2 scaled 0.9, 1 and 0.8.
			transform.Find("group_" + conf_main.HeroList.Count).gameObject.SetActive(true);
			
			List<float> scales = new List<float>();
			if(conf_main.HeroList.Count == 2){
				scales.Add(1);
				scales.Add(0.9f);
			}
			else if(conf_main.HeroList.Count == 3){
				scales.Add(0.9f);
				scales.Add(1);
				scales.Add(0.8f);
			}
			else if(conf_main.HeroList.Count == 4){
				scales.Add(0.9f);
				scales.Add(0.8f);
				scales.Add(1);
				scales.Add(0.85f);
			}
			
			for(int i=0; i<conf_main.HeroList.Count; i++){
				Transform trans = transform.Find("group_" + conf_main.HeroList.Count + "/hero_" + i);
				CommonUtil.GetComponent<UILabel>(trans, "nameLabel").text = SingletonInstance<ConfigManager>.Instance.heroConfMap[conf_main.HeroList[i]].name;
				
				// skillID is captured at request time so LoadAvatar can drop avatars that finish
				// after the selection changed. An avatar is grey when HeroManager has no info for
				// that hero.
				LoadAvatar(skillID, 
					HeroManager.GetInfo(conf_main.HeroList[i]) == null, 
					scales[i],
					SingletonInstance<ConfigManager>.Instance.heroConfMap[conf_main.HeroList[i]].actionResId,
					trans.Find("topLeft"), 
					trans.Find("bottomRight"), 
					trans);
			}
		}
	}
	
	#region handle event
	/// <summary>
	/// The server refreshed the list; the scroll and avatars are kept as they are.
	/// </summary>
	private void OnstRefCompSkill_SC(BaseEvent e)
	{
		Refresh(false, false);
	}
	
	private void OnstRetCompSkillOpEr_SC(BaseEvent e)
	{
		ProtoEvent evt = e as ProtoEvent;
		ProtoMsg.stRetCompSkillOpEr_SC msg = evt.GetData<ProtoMsg.stRetCompSkillOpEr_SC>();
		
		// Error popups appear only when Global.IsDebug is set, and codes outside these four show
		// nothing.
		if(Global.IsDebug){
			switch(msg.err_code){
			case CompSkillOpError.COMPSKILL_ERR_PARAM:
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("参数错误！"));
				break;
			case CompSkillOpError.COMPSKILL_ERR_SYSTEM:
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("服务器错误！"));
				break;
			case CompSkillOpError.COMPSKILL_ERR_HERO:
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未收集全激活所需的英雄！"));
				break;
			case CompSkillOpError.COMPSKILL_ERROR_QAHERO:
				Alarm.Show(LanguageXml.GetLanguage("英雄品阶不够！"));
				break;
			}
		}
	}
	
	private void OnReqEquipCompSkill_CSC(BaseEvent e)
	{
		ProtoEvent evt = e as ProtoEvent;
		ProtoMsg.stReqEquipCompSkill_CSC msg = evt.GetData<ProtoMsg.stReqEquipCompSkill_CSC>();
		
		// Only replies for this panel's formation change cmd_5017.reinfid: op 0 clears it and any
		// other op sets it to the reply's skillid.
		if(msg.fmt == (int)type){
			if(msg.op == 0){
				cmd_5017.reinfid = 0;
			}
			else{
				cmd_5017.reinfid = msg.skillid;
			}
		}
		
		// The refresh recomputes each card's onfmt from the updated reinfid.
		Refresh(false, false);
		
		// Other listeners are told the formation's reinforcement changed, with the formation
		// parsed from fmt's number as text. Op 0 sends no message; otherwise a message with the
		// manager's qualv and onfmt true is sent.
		if(msg.op == 0){
			FormationCompareEvent _e = new FormationCompareEvent("reinforcementChange", EnumUtils.Parse<FormationType>(msg.fmt.ToString()), null, null);
			FormationCompare.DispathcEvent(_e);
		}
		else{
			stCompSkillMsg skillMsg = new stCompSkillMsg();
			skillMsg.skillid = msg.skillid;
			skillMsg.qualv = ReinforcementManager.GetInfo((int)msg.skillid).qualv;
			skillMsg.onfmt = true;
			FormationCompareEvent _e = new FormationCompareEvent("reinforcementChange", EnumUtils.Parse<FormationType>(msg.fmt.ToString()), null, skillMsg);
			FormationCompare.DispathcEvent(_e);
		}
	}
	#endregion
	
	
	private void OnPrevClick(GameObject obj)
	{
		
	}
	
	private void OnNextClick(GameObject obj)
	{
		
	}
	
	private void OnJihuoClick(GameObject obj)
	{
		// Acts only when the selection is an unowned config, and sends its id in an activate
		// request.
		if(currentCard != null && currentCard.Conf != null){
			stReqActCompSkill_CS cs = new stReqActCompSkill_CS();
			cs.skillid = (uint)currentCard.Conf.ID;
			ProtoManager.Send<stReqActCompSkill_CS>(cs);
			
			GuideUtils.UpdateGuideInfo(obj);
		}
	}
	private void OnShangzhenClick(GameObject obj)
	{
		// Only an owned entry that is not yet equipped is sent, with op 1, the op whose reply sets
		// reinfid. The guide is updated even when nothing is sent.
		if(currentCard.Info != null && !currentCard.Info.onfmt){
			stReqEquipCompSkill_CSC cs = new stReqEquipCompSkill_CSC();
			cs.fmt = (uint)(int)type;
			cs.op = 1;
			cs.skillid = currentCard.Info.skillid;
			ProtoManager.Send<stReqEquipCompSkill_CSC>(cs);
		}
		GuideUtils.UpdateGuideInfo(obj);
	}
	private void OnShengjieClick(GameObject obj)
	{
		if(currentCard.Info != null){
			// At top quality a popup is shown; otherwise the UI_REINFORCEMENT_JINJIE module opens
			// with the entry's skillid.
			if(ReinforcementJinjiePanel.IsMaxQuality(currentCard.Info)){
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("绝杀技品质已达到最高了！"));
			}
			else{
				ModuleManager.Show(ModuleEnum.UI_REINFORCEMENT_JINJIE, currentCard.Info.skillid);
			}
		}
	}
	private void OnCardClick(GameObject obj)
	{
		ReinforcementCardGrid grid = CommonUtil.GetComponent<ReinforcementCardGrid>(obj.transform, string.Empty);
		
		// Clicking the card already selected does nothing. Any other card becomes the selection,
		// and avatars are reloaded while the list scroll stays put.
		if(currentCard != grid){
			if(grid.Info != null){
				skillID = (int)grid.Info.skillid;
			}
			else if(grid.Conf != null){
				skillID = grid.Conf.ID;
			}
			
			Refresh(false, true);
		}
		
	}
	
	/// <summary>
	/// The `as` casts yield null for the other type, and HeroEnough(null) is false, so only unowned
	/// configs can count as having enough heroes. The order is: unowned configs with all heroes by
	/// ascending ID, then owned entries by descending qualv and then ascending skillid, then the
	/// other unowned configs by ascending ID. For example, owned B (qualv 3, id 2), owned A (qualv
	/// 3, id 5) and unowned C (all heroes, id 9) sort as C, B, A.
	/// </summary>
	private int Sort(object obj_1, object obj_2)
	{
		stCompSkillMsg msg_1 = obj_1 as stCompSkillMsg;
		stCompSkillMsg msg_2 = obj_2 as stCompSkillMsg;
		ReinforcementConf conf_1 = obj_1 as ReinforcementConf;
		ReinforcementConf conf_2 = obj_2 as ReinforcementConf;
		
		if(HeroEnough(conf_1) && HeroEnough(conf_2)){
			if(conf_1.ID < conf_2.ID){
				return -1;
			}
			else{
				return 1;
			}
		}
		else if(HeroEnough(conf_1) && !HeroEnough(conf_2)){
			return -1;
		}
		else if(!HeroEnough(conf_1) && HeroEnough(conf_2)){
			return 1;
		}
		else{		
			if(msg_1 != null && msg_2 != null){
				if(msg_1.qualv > msg_2.qualv){
					return -1;
				}
				else if(msg_1.qualv < msg_2.qualv){
					return 1;
				}
				else{
					if(msg_1.skillid < msg_2.skillid){
						return -1;
					}
					else{
						return 1;
					}
				}
			}
			else if(msg_1 != null && msg_2 == null){
				return -1;
			}
			else if(msg_1 == null && msg_2 != null){
				return 1;
			}
			else{
				if(conf_1.ID < conf_2.ID){
					return -1;
				}
				else{
					return 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Null gives false. A config with an empty HeroList gives true, because no hero can be
	/// missing.
	/// </summary>
	private bool HeroEnough(ReinforcementConf conf)
	{
		if(conf == null){
			return false;
		}
		foreach(int id in conf.HeroList){
			if(HeroManager.GetInfo(id) == null){
				return false;
			}
		}
		return true;
	}
	
	private void CheckNum(UIGrid grid, int numChildren)
	{
		// A positive difference adds new cards and a negative one removes cards from index 0. For
		// example, 5 children with 3 needed gives -2, so the first child is removed twice.
		int num = numChildren - grid.GetChildList().Count;
		for(; num>0; num--){
			ReinforcementCardGrid _grid = ReinforcementCardGrid.GetReinforcementGrid();
			grid.AddChild(_grid.transform);
			_grid.transform.localScale = Vector3.one;
			NguiUtil.BringToTop(gameObject, _grid.gameObject);
		}
		for(; num<0; num++){
			Transform trans = grid.GetChild(0);
			NguiUtil.RemoveGridChild(grid, trans); 
		}
	}
	
	private void LoadAvatar(int id, bool grey, float scale, int resID, Transform topLeft, Transform bottomRight, Transform parent)
	{
		// The avatar loads asynchronously. The callback returns if the panel object is already
		// destroyed, and destroys the avatar if the selection moved away from id while loading.
		Avatar.GetAvatar(resID, topLeft, bottomRight, delegate(Avatar instance) {
			if(this == null){
				return;
			}
			
			if(id == skillID){
				instance.Depth = 200;
				instance.transform.localScale = Vector3.one * scale;
				instance.GetComponent<UITexture>().Grey = grey;
				avatarList.Add(instance);
			}
			else{
				Destroy(instance);
			}
		}, parent, 150);
	}
	
	protected override void OnHide()
	{
		// The loading chain's listeners are removed too, in case the panel is hidden before
		// loading finishes.
		ProtoManager.RemoveMsgListener<ProtoMsg.stRefCompSkill_SC>(OnstRefCompSkill_SC);
		ProtoManager.RemoveMsgListener<ProtoMsg.stRetCompSkillOpEr_SC>(OnstRetCompSkillOpEr_SC);
		ProtoManager.RemoveMsgListener<ProtoMsg.stReqEquipCompSkill_CSC>(OnReqEquipCompSkill_CSC);
		
		ReinforcementManager.RemoveEventListener("update", OnReinforcementUpdate);
		HeroManager.RemoveEventListener("update", OnHeroUpdate);
		ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);
		SocketManager.RemoveCmdListener(5017, OnCmd_5017);
		
		// Hiding the panel while editing the MENG_PAI formation asks FCDEmbattle to refresh.
		if(type == FormationType.MENG_PAI){
			SingletonInstance<FCDEmbattle>.Instance.RequestRefresh();
		}
	}
}
