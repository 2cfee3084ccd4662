/*
 * Drives the refining panel for one equipment item, from a request to the server through to the
 * buttons that start refining. The constructor finds the labels and buttons under the given
 * transform, wires the clicks and sets up the item grid. OnShow adds the module listeners and
 * reapplies the current equipment. SetEquipInfo then adds the protocol and item listeners and
 * requests refining info, whose reply fills the levels, experience bar, bless text and five
 * property pairs. Bag updates recompute the material count and `isEnough`. The two refining
 * buttons check for max level, the `isCding` flag and materials or auto-buy before sending. Error
 * replies clear `isCding` and show a recharge or auto-buy alert.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipRefiningPage {
   private EquipItemInfo currentEquipInfo;
   private ItemGrid itemGrid;
   private UILabel equipNameTxt;
   private UILabel expProcessTxt;
   private UILabel curLvlTxt;
   private UILabel nextLvlTxt;
   private UILabel costItemNameTxt;
   private UILabel costItemCountTxt;
   private UILabel blessNumTxt;
   private List<UILabel> curPropList;
   private List<UILabel> nextPropList;
   private GameObject gameObject;
   private GameObject singleRefiningBtn;
   private GameObject autoRefiningBtn;
   private GameObject autoSelect;
   private UISlider expProcessSlider;
   /// <summary>
   /// Taken from the current level's config: index 0 is the cost item ID and index 1 the required
   /// count. Null means max level, which blocks both refining buttons and blanks the cost text.
   /// </summary>
   private List<int> costItemList;
   private NguiParticle maxLevelNP;
   private Alert autoBuyAlert;
   /// <summary>
   /// Decides whether a refining click sends a request or shows the auto-buy alert. It is
   /// recomputed from the bag count in OnUpdateItem and also set by error replies.
   /// </summary>
   private bool isEnough = false;
   /// <summary>
   /// Keeps a second OnShow while visible from adding the "hide" and "SELECT" module listeners
   /// again.
   /// </summary>
   private bool isShow = false;
   /// <summary>
   /// Level from the previous info reply, reset to 0 by Clear. While it is 0 the next reply plays
   /// no level-up effect, so opening the page or switching equipment never triggers one.
   /// </summary>
   private uint lastLevel;
   public EquipRefiningPage(Transform transform){
      gameObject = transform.gameObject;
      equipNameTxt = transform.Find("equipNameTxt").gameObject.GetComponent<UILabel>();
      curLvlTxt = transform.Find("curLvlTxt").gameObject.GetComponent<UILabel>();
      nextLvlTxt = transform.Find("nextLvlTxt").gameObject.GetComponent<UILabel>();
      costItemNameTxt = transform.Find("costItemNameTxt").gameObject.GetComponent<UILabel>();
      costItemCountTxt = transform.Find("costItemCountTxt").gameObject.GetComponent<UILabel>();
      blessNumTxt = transform.Find("blessNumTxt").GetComponent<UILabel>();
      expProcessTxt = transform.Find("expProcessSlider/expProcessTxt").gameObject.GetComponent<UILabel>();
      expProcessSlider = transform.Find("expProcessSlider").gameObject.GetComponent<UISlider>();
      singleRefiningBtn = transform.Find("singleRefiningBtn").gameObject;
      autoRefiningBtn = transform.Find("autoRefiningBtn").gameObject;
      autoSelect = transform.Find("autoBuy/select").gameObject;
      UIEventListener.Get(transform.Find("autoBuy").gameObject).onClick = OnIsSelectAuto;
      UIEventListener.Get(singleRefiningBtn).onClick = OnSingleRefining;
      UIEventListener.Get(autoRefiningBtn).onClick = OnAutoRefining;
      curPropList = new List<UILabel>();
      nextPropList = new List<UILabel>();
      // Expects children curPropTxt0..4 and nextPropTxt0..4. OnRetEquipRefiningInfo reads indices
      // 0..4 of both lists and of the config's propList.
      for(int i=0;i<5;i++){
         curPropList.Add(transform.Find("curPropTxt"+i).gameObject.GetComponent<UILabel>());
         nextPropList.Add(transform.Find("nextPropTxt"+i).gameObject.GetComponent<UILabel>());
      }
      // Syncs the auto-buy check mark with the stored setting before the page is first shown.
      OnHideAlert(null);
      lastLevel = 0;
      // The grid shows the selected equipment without a count label and cannot be selected.
      itemGrid = ItemGrid.GetItemGrid();
      itemGrid.SetCountLableActive(false);
      itemGrid.transform.parent = transform;
      itemGrid.transform.localPosition = new Vector3(-75f,480f);
      itemGrid.transform.localScale *= 0.85f;
      itemGrid.Select = false;
      NguiUtil.BringToTop(transform.gameObject, itemGrid.gameObject);
      transform.Find("UILabel_18").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("速度");
      transform.Find("UILabel_19").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("暴击");
      transform.Find("UILabel_20").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("暴伤");
      transform.Find("UILabel_21").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("追击");
      transform.Find("UILabel_22").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("控制");
      transform.Find("autoBuy/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("材料不足自动购买");
      transform.Find("singleRefiningBtn/UILabel_34").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("锻造");
      transform.Find("autoRefiningBtn/autoRefiningTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键锻造");
   }
   public void OnShow() {
      if(!isShow){
         ModuleManager.AddEventListener("hide", OnHideAlert);
         ModuleManager.AddEventListener("SELECT", OnSelect);
      }
      isShow = true;
      // Clearing the flag here means a request that never got a reply does not lock both buttons
      // after the page reopens.
      isCding = false;
      gameObject.SetActive(isShow);
      // With equipment set, this sends a fresh info request; with none, it greys the buttons and
      // hides the panel.
      SetEquipInfo(currentEquipInfo);
   }
   public void OnHide() {
      // Clear drops the protocol and ItemUpdate listeners, so replies arriving while hidden do not
      // touch the labels.
      Clear();
      RemoveMaxLevelNP();
      isShow = false;
      gameObject.SetActive(isShow);
      ModuleManager.RemoveEventListener("hide", OnHideAlert);
      ModuleManager.RemoveEventListener("SELECT", OnSelect);
   }
   /// <summary>
   /// Runs from the "hide" module event, the constructor and the check-box toggle. The check mark
   /// is visible only when the setting equals 1.
   /// </summary>
   private void OnHideAlert(BaseEvent be){
      autoSelect.SetActive(SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect == 1);
   }
   /// <summary>
   /// Only acts while an auto-buy alert has been shown. The event data is an int: non-zero rewords
   /// the prompt to offer enabling auto-buy, zero to offer going to the store.
   /// </summary>
   private void OnSelect(BaseEvent be){
      if(autoBuyAlert != null){
         int index = (int)((ModuleEvent)be).data;
         string itemName = SingletonInstance<ConfigManager>.Instance.getItemByID(costItemList[0]).Name;
         autoBuyAlert.UpdateMsg(itemName + LanguageXml.GetLanguage("不足，是否") + (index != 0 ? LanguageXml.GetLanguage("开启自动购买"):LanguageXml.GetLanguage("前往商城购买")) + LanguageXml.GetLanguage("？"));
      }
   }
   public void SetEquipInfo(EquipItemInfo equipInfo) {
      currentEquipInfo = equipInfo;
      RemoveMaxLevelNP();
      if(isShow && currentEquipInfo != null){
         gameObject.SetActive(true);
         NguiUtil.SetGreyAndBoxCollider(singleRefiningBtn, false);
         NguiUtil.SetGreyAndBoxCollider(autoRefiningBtn, false);
         itemGrid.Info = currentEquipInfo;
         EquipManager.setEquipQualityName(equipNameTxt,SingletonInstance<ConfigManager>.Instance.getItemByID(currentEquipInfo.ID).Name, currentEquipInfo.upgrade_level);
         // Removing the listeners first keeps repeated SetEquipInfo calls from stacking duplicate
         // handlers. It also resets `lastLevel` so a new item starts without a level-up effect.
         Clear();
         ProtoMsg.stReqJLInfo_CS msg = new ProtoMsg.stReqJLInfo_CS();
         msg.equ_id = (uint)currentEquipInfo.ServerID;
         ProtoManager.AddMsgListener<ProtoMsg.stRetJLInfo_SC>(OnRetEquipRefiningInfo);
         ProtoManager.AddMsgListener<ProtoMsg.stEquipAttrError_SC>(OnRetEquipRefiningError);
         ItemManager.AddEventListener("ItemUpdate", OnUpdateItem);
         // Sent only after the listeners are registered, so the reply has a handler.
         ProtoManager.Send<ProtoMsg.stReqJLInfo_CS>(msg);
      }else{
         // No equipment or page hidden: greys both buttons, blanks every label and the bar,
         // empties the grid and hides the panel.
         NguiUtil.SetGreyAndBoxCollider(singleRefiningBtn, true);
         NguiUtil.SetGreyAndBoxCollider(autoRefiningBtn, true);
         foreach(UILabel label in curPropList){
            label.text = string.Empty;
         }
         foreach(UILabel label in nextPropList){
            label.text = string.Empty;
         }
         curLvlTxt.text = expProcessTxt.text = costItemCountTxt.text = costItemNameTxt.text = equipNameTxt.text = nextLvlTxt.text = curLvlTxt.text =  string.Empty;
         expProcessSlider.value = 0;
         itemGrid.Clear();
         gameObject.SetActive(false);
      }
   }
   private void Clear(){
      lastLevel = 0;
      ProtoManager.RemoveMsgListener<ProtoMsg.stRetJLInfo_SC>(OnRetEquipRefiningInfo);
      ProtoManager.RemoveMsgListener<ProtoMsg.stEquipAttrError_SC>(OnRetEquipRefiningError);
      ItemManager.RemoveEventListener("ItemUpdate", OnUpdateItem);
   }
   private void OnRetEquipRefiningInfo(BaseEvent be) {
       ProtoMsg.stRetJLInfo_SC multimsg = ((ProtoEvent)be).GetData<ProtoMsg.stRetJLInfo_SC>();
       
       RefiningConf curConf = SingletonInstance<ConfigManager>.Instance.GetRefiningConfig(multimsg.lev);  
       costItemList = curConf.costItemList;
       // For example, `lastLevel` 3 and a reply at level 4 plays the effect; `lastLevel` 0 never
       // does.
       if(lastLevel != 0 && multimsg.lev > lastLevel){
         AddLevelUpNP();
       }
       lastLevel = multimsg.lev;
       RefiningConf nextConf = null;
       // A null cost list marks the max level. No next config is fetched, so every next label
       // shows the "full" text and the max-level particle is added.
       if(curConf.costItemList == null){
         nextLvlTxt.text = LanguageXml.GetLanguage("已满级");
         AddMaxLevelNP();
       }else{
         nextLvlTxt.text = "Lv"+(multimsg.lev+1);
         nextConf = SingletonInstance<ConfigManager>.Instance.GetRefiningConfig(multimsg.lev+1);
       }
       curLvlTxt.text = "Lv"+multimsg.lev;
       expProcessTxt.text = multimsg.exp + "/" +multimsg.max_exp;
       // For example, exp 30 of max_exp 120 gives a slider value of 0.25.
       expProcessSlider.value =(float)multimsg.exp/(float)multimsg.max_exp;
       // The bless label appears only when act_state is positive and shows exp_extra.
       if(multimsg.act_state > 0){
         blessNumTxt.text = LanguageXml.GetLanguage("获得限时祝福值：")+multimsg.exp_extra;
         blessNumTxt.gameObject.SetActive(true);
       }else{
         blessNumTxt.gameObject.SetActive(false);
       }
       for(int i =0;i<5;i++){
         curPropList[i].text = curConf.propList[i].ToString();
         nextPropList[i].text = nextConf != null? nextConf.propList[i].ToString() : LanguageXml.GetLanguage("已满");
       }
       // Asks ItemManager to refresh the bag. Cost text, `isEnough` and `isCding` are recomputed
       // in OnUpdateItem when an ItemUpdate event arrives.
       ItemManager.UpdateList(ItemEnum.BAG);
   }
   private void OnRetEquipRefiningError(BaseEvent be) {
       ProtoEvent e = (ProtoEvent)be;
       ProtoMsg.stEquipAttrError_SC multimsg = e.GetData<ProtoMsg.stEquipAttrError_SC>();
       uint op = multimsg.op;
       ProtoMsg.EQUIP_ATTR_OP_ERR err =  multimsg.err;
       // An error code of 0 marks materials as sufficient and leaves `isCding` unchanged. Only the
       // money and material errors clear it.
       if(err == 0){
         isEnough = true;
       }else if(err == ProtoMsg.EQUIP_ATTR_OP_ERR.EQUIP_ATTR_OP_ERR_LACK_MONEY){
         isCding = false;
         Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"),delegate() {
            PayManager.Pay();
         },null);
       }else if(err == ProtoMsg.EQUIP_ATTR_OP_ERR.EQUIP_ATTR_OP_NOT_ENOUGH_RC){
         isEnough = false;
         isCding = false;
         // At max level there is no cost item to name, so no alert is shown.
         if(costItemList != null){
            ShowAutoBuyAlert();
         }
       }
   }
   /// <summary>
   /// For example, needing 10 while holding 7 shows "[ff0000]7[-]/10". The bracketed NGUI tags
   /// colour the held count red, or green when it is at least the required count.
   /// </summary>
   private void OnUpdateItem(BaseEvent be) {
      if(costItemList == null){
         costItemNameTxt.text = costItemCountTxt.text = string.Empty;
      }else{
         costItemNameTxt.text = LanguageXml.GetLanguage("消耗：")+SingletonInstance<ConfigManager>.Instance.getItemByID(costItemList[0]).Name;
         int currentCha = ItemManager.GetItemCnt(costItemList[0]);
         isEnough = (currentCha>=costItemList[1]);
         string color = isEnough ? "[00cc00]" : "[ff0000]";
         costItemCountTxt.text = color + currentCha.ToString()+"[-]/"+costItemList[1];
      }
      // Any bag update re-enables refining clicks, ending the wait started by a request.
      isCding = false;
   }
   /// <summary>
   /// The particle is not kept in a field, so RemoveMaxLevelNP does not affect it.
   /// </summary>
   private void AddLevelUpNP(){
      SingletonInstance<SoundManager>.Instance.Play(307002);
      NguiParticle np = NguiParticle.GetParticle(10001221,null,null);
      np.transform.parent = gameObject.transform;
      np.transform.localPosition = new Vector3(300f,405f);
      NguiUtil.BringToTop(gameObject, np.gameObject);
   }
   private void AddMaxLevelNP(){
      // Removing first keeps only one max-level particle, even when several info replies report
      // max level.
      RemoveMaxLevelNP();
      maxLevelNP = NguiParticle.GetParticle(10001223,null,null);
      maxLevelNP.transform.parent = gameObject.transform;
      maxLevelNP.transform.localPosition = new Vector3(-3f,407f);
      NguiUtil.BringToTop(gameObject, maxLevelNP.gameObject);
   }
   private void RemoveMaxLevelNP(){
      // Unity's object truth test also catches a particle whose GameObject was already destroyed
      // elsewhere.
      if(maxLevelNP != null && maxLevelNP.gameObject){
         GameObject.Destroy(maxLevelNP.gameObject);
      }
      maxLevelNP = null;
   }
   private void OnIsSelectAuto(GameObject go){
      // Flips the stored setting between 0 and 1, then refreshes the check mark.
      SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect = SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect == 0 ? 1 : 0;
      OnHideAlert(null);
   }
   /// <summary>
   /// Checks run in order: max level, then the cooldown flag, then materials. With auto-buy on, the
   /// request is sent even when materials are short.
   /// </summary>
   private void OnSingleRefining(GameObject go){
      if(costItemList == null){
         ShowMaxLevelPop();
      }else if(isCding){        
         PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("操作过快，请稍后！"), 1.5f);
      }else{
         if(isEnough || SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect == 1){
            ReqSingleDuanzao();
         }
         else{
            ShowAutoBuyAlert();
         }
      }
   }
   /// <summary>
   /// Same gates as a single refine, but sends the one-key request instead.
   /// </summary>
   private void OnAutoRefining(GameObject go){
      if(costItemList == null){
         ShowMaxLevelPop();
      }else if(isCding){
         PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("操作过快，请稍后！"), 1.5f);
      }else{
         if(isEnough || SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect == 1){
            ReqAutoDuanzao();
         }else{
            ShowAutoBuyAlert();
         }
      }
   }
   private bool isCding = false;
   private void ReqSingleDuanzao(){
      SingletonInstance<SoundManager>.Instance.Play(204002);
      // Set before sending. It blocks further clicks until OnUpdateItem or a money/material error
      // reply clears it, or OnShow when the page reopens.
      isCding = true;
      ProtoMsg.stReqJLopt_CS msg = new ProtoMsg.stReqJLopt_CS();
      msg.equ_id = (uint)currentEquipInfo.ServerID;
      // Passes the 0/1 auto-buy setting so the server can buy missing materials.
      msg.auto_buy = (uint)SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect;
      ProtoManager.Send<ProtoMsg.stReqJLopt_CS>(msg);
   }
   private void ReqAutoDuanzao(){
      SingletonInstance<SoundManager>.Instance.Play(307002);
      isCding = true;
      ProtoMsg.stReqJLoptOnekey_CS msg = new ProtoMsg.stReqJLoptOnekey_CS();
      msg.equ_id = (uint)currentEquipInfo.ServerID;
      msg.auto_buy = (uint)SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect;
      ProtoManager.Send<ProtoMsg.stReqJLoptOnekey_CS>(msg);
   }
   /// <summary>
   /// The reference is kept so OnSelect can reword the message. Confirming opens the store only
   /// while auto-buy is off.
   /// </summary>
   private void ShowAutoBuyAlert(){
      autoBuyAlert = AutoBuyAlert.Show(SingletonInstance<ConfigManager>.Instance.getItemByID(costItemList[0]).Name + LanguageXml.GetLanguage("不足，是否前往商城购买？"),delegate() {
         if(SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect == 0){
           ModuleManager.Show(ModuleEnum.UI_STORE);
         }
      },null, string.Empty, string.Empty, string.Empty, false, false, null, 0);
   }
   private void ShowMaxLevelPop(){
      PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("该装备锻造等级已达上限！"), 1.5f);
   }
}
