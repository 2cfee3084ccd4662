/*
 * Drives an equipment refining panel with five attribute rows, each of which can be locked before
 * refining. Showing the page registers message and event listeners and re-applies the stored
 * equipment. That asks the server for the equipment's refining data, and the reply fills the five
 * rows. The reply also drives the material grids through item updates. The refine buttons send the
 * lock mask, the equipment id and the auto-buy flag to the server. The server's result message
 * either plays success effects on the unlocked rows or raises a shortage or payment prompt.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class EquipPurificationPage
{
    private const int TOTAL_PROP_COUNT = 5;
    private const int MAX_QUALIFY = 4;

    private Transform transform;
    private UILabel protectItemTxt;
    private UILabel equipNameTxt;
    private UILabel purificateItemTxt;
    private UILabel purificateItemCountTxt;
    private UILabel lockCountTxt;

    /// <summary>
    /// Five labels from "propTxt0" to "propTxt4", indexed to match the server's att and xl_value
    /// arrays.
    /// </summary>
    private List<UILabel> propTxtList;
    /// <summary>
    /// Keyed by the lock button's GameObject name ("lockedBtn0" to "lockedBtn4"), so OnLockClick
    /// can look up its row from go.name; true marks a locked row.
    /// </summary>
    private Dictionary<string, bool> propLockDic;

    private EquipItemInfo currentEquipInfo;
    private ItemGrid equipGrid;
    private ItemGrid protectItemGrid;
    private ItemGrid purificateItemGrid;

    /// <summary>
    /// The last refining reply from the server; it stays null until the first reply, and
    /// OnUpdateItem does nothing until then.
    /// </summary>
    private stRetXLInfo_SC purificationInfo;

    private GameObject purificateBtn;
    private GameObject autoSelect;
    private Alert autoBuyAlert;
    /// <summary>
    /// The material name from the last shortage prompt, kept so OnSelect can rebuild that prompt's
    /// text.
    /// </summary>
    private string itemName = "";

    /// <summary>
    /// Looks up fixed child objects by path and wires their click handlers; a missing child makes
    /// Find return null and the constructor throws.
    /// </summary>
    public EquipPurificationPage(Transform transform)
    {
        this.transform = transform;
        this.protectItemTxt = transform.Find("protectItemTxt").gameObject.GetComponent<UILabel>();
        this.equipNameTxt = transform.Find("equipNameTxt").gameObject.GetComponent<UILabel>();
        this.purificateItemTxt = transform.Find("purificateItemTxt").gameObject.GetComponent<UILabel>();
        this.purificateItemCountTxt = transform.Find("purificateItemCountTxt").gameObject.GetComponent<UILabel>();
        this.lockCountTxt = transform.Find("lockCountTxt").gameObject.GetComponent<UILabel>();
        
        this.propTxtList = new List<UILabel>();
        this.propLockDic = new Dictionary<string, bool>();
        // Seeds one unlocked entry per row and binds every lock button to the same handler, which
        // tells rows apart by object name.
        for (int i = 0; i < TOTAL_PROP_COUNT; i++) 
        {
            this.propTxtList.Add(transform.Find("propTxt" + i).gameObject.GetComponent<UILabel>());
            this.propLockDic.Add("lockedBtn" + i, false);
            this.transform.Find("lockedBtn" + i + "/lock").gameObject.SetActive(false);
            UIEventListener.Get(this.transform.Find("lockedBtn" + i).gameObject).onClick = OnLockClick;
        }
        
        this.purificateBtn = transform.Find("purificateBtn").gameObject;
        this.autoSelect = transform.Find("autoBuy/select").gameObject;
        UIEventListener.Get(transform.Find("autoBuy").gameObject).onClick = OnIsSelectAuto;
        UIEventListener.Get(this.purificateBtn).onClick = OnPurificationClick;
        UIEventListener.Get(transform.Find("autoPurificateBtn").gameObject).onClick = OnAutoPuficate;

        // Three pooled item grids are parented under the page, placed at fixed local positions and
        // shrunk. They are made non-selectable and brought to the top so they draw above the
        // page's widgets.
        this.protectItemGrid = ItemGrid.GetItemGrid();
        this.protectItemGrid.transform.parent = transform;
        this.protectItemGrid.transform.localPosition = new Vector3(-64, 478);
        this.protectItemGrid.transform.localScale *= 0.78f;
        this.protectItemGrid.Select = false;
        NguiUtil.BringToTop(transform.gameObject, this.protectItemGrid.gameObject);

        this.equipGrid = ItemGrid.GetItemGrid();
        this.equipGrid.SetCountLableActive(false);
        this.equipGrid.transform.parent = transform;
        this.equipGrid.transform.localPosition = new Vector3(174, 486);
        this.equipGrid.transform.localScale *= 0.85f;
        this.equipGrid.Select = false;
        NguiUtil.BringToTop(transform.gameObject, this.equipGrid.gameObject);

        this.purificateItemGrid = ItemGrid.GetItemGrid();
        this.purificateItemGrid.transform.parent = transform;
        this.purificateItemGrid.transform.localPosition = new Vector3(432, 478);
        this.purificateItemGrid.transform.localScale *= 0.78f;
        this.purificateItemGrid.Select = false;
        NguiUtil.BringToTop(transform.gameObject, this.purificateItemGrid.gameObject);

        transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("消耗：");
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("速度");
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("暴击");
        transform.Find("UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("暴伤");
        transform.Find("UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("追击");
        transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("控制");
        transform.Find("autoBuy/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("材料不足自动购买");
        transform.Find("purificateBtn/UILabel_12").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("熔炼");
        transform.Find("autoPurificateBtn/UILabel_12").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键熔炼");
    }

    private bool isShow = false;
    /// <summary>
    /// Calling OnHide first removes any listeners already registered, so repeated OnShow calls do
    /// not add duplicate handlers.
    /// </summary>
    public void OnShow()
    {
        this.OnHide();
        this.isShow = true;
        this.transform.gameObject.SetActive(true);
        ProtoManager.AddMsgListener<stRetXLInfo_SC>(OnRetPurificationInfo);
        ProtoManager.AddMsgListener<stEquipAttrError_SC>(OnRetEquipPurificationError);
        ItemManager.AddEventListener("ItemUpdate", OnUpdateItem);
        // Must run after isShow is set, because SetEquipInfo sends the server request only while
        // the page is shown.
        SetEquipInfo(this.currentEquipInfo);
        ModuleManager.AddEventListener("hide", OnHideAlert);
        ModuleManager.AddEventListener("SELECT", OnSelect);
        // Syncs the auto-buy checkbox with the saved setting right away, without waiting for a
        // "hide" event.
        OnHideAlert(null);

    }

    public void OnHide()
    {
        this.isShow = false;
        this.transform.gameObject.SetActive(false);
        ProtoManager.RemoveMsgListener<stRetXLInfo_SC>(OnRetPurificationInfo);
        ProtoManager.RemoveMsgListener<stEquipAttrError_SC>(OnRetEquipPurificationError);
        ItemManager.RemoveEventListener("ItemUpdate", OnUpdateItem);
        ModuleManager.RemoveEventListener("hide", OnHideAlert);
        ModuleManager.RemoveEventListener("SELECT", OnSelect);
    }

    private void OnHideAlert(BaseEvent be)
    {
        // The saved setting is an int flag, and only the value 1 shows the tick.
        this.autoSelect.SetActive(SettingManager.Instance.IsAutoRLBuySelect == 1);
    }

    private void OnSelect(BaseEvent be)
    {
        // Only acts when a shortage alert has been opened; it rewrites that alert's question from
        // the event's int data, where any nonzero value picks the auto-buy wording.
        if (autoBuyAlert != null)
        {
            int select = (int)((ModuleEvent)be).data;
            autoBuyAlert.UpdateMsg(itemName + LanguageXml.GetLanguage("不足，是否") + (select != 0 ? LanguageXml.GetLanguage("开启自动购买") : LanguageXml.GetLanguage("前往商城购买")) + LanguageXml.GetLanguage("？"));

        }
    }

    /// <summary>
    /// Every call resets all five rows to unlocked, even for the same equipment, so locks never
    /// carry over between equipment.
    /// </summary>
    public void SetEquipInfo(EquipItemInfo equipInfo)
    {
        this.currentEquipInfo = equipInfo;
        lockCountTxt.text = string.Empty;
        this.propLockDic.Clear();
        for (int i = 0; i < TOTAL_PROP_COUNT; i++)
        {
            this.propLockDic.Add("lockedBtn" + i, false);
            this.transform.Find("lockedBtn" + i + "/lock").gameObject.SetActive(true);
            this.transform.Find("lockedBtn" + i + "/unlock").gameObject.SetActive(false);
        }
        // With no equipment, or while hidden, every grid and label is cleared, the refine button
        // is greyed and disabled, and the page object is deactivated.
        if (this.isShow && this.currentEquipInfo != null)
        {
            this.transform.gameObject.SetActive(true);
            NguiUtil.SetGreyAndBoxCollider(this.purificateBtn, false);
            this.equipGrid.Info = this.currentEquipInfo;
            EquipManager.setEquipQualityName(this.equipNameTxt, SingletonInstance<ConfigManager>.Instance.getItemByID(this.currentEquipInfo.ID).Name, this.currentEquipInfo.upgrade_level);
            stReqXLInfo_CS send = new stReqXLInfo_CS();
            // Uses the server-side id, not the config ID, to identify the equipment item.
            send.equ_id = (uint)this.currentEquipInfo.ServerID;
            ProtoManager.Send(send);
        }
        else
        {
            this.protectItemGrid.Clear();
            this.equipGrid.Clear();
            this.purificateItemGrid.Clear();
            foreach (UILabel txt in this.propTxtList) { txt.text = string.Empty; }
            this.equipNameTxt.text = this.protectItemTxt.text = this.purificateItemTxt.text = this.purificateItemCountTxt.text = string.Empty;
            NguiUtil.SetGreyAndBoxCollider(this.purificateBtn, true);
            this.transform.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Each row shows the attribute value with its refine percentage, for example att 120 with
    /// xl_value 35 gives "120(35%)". The row is colored by the config looked up with that
    /// percentage, or by color type 0 when no config exists.
    /// </summary>
    private void OnRetPurificationInfo(BaseEvent be)
    {
        this.purificationInfo = ((ProtoEvent)be).GetData<stRetXLInfo_SC>();
        for (int i = 0; i < TOTAL_PROP_COUNT; i++)
        {
            PurificationConf conf = SingletonInstance<ConfigManager>.Instance.GetPurificationConfig((int)this.purificationInfo.xl_value[i]);
            this.propTxtList[i].text = QualityColor.GetColorText(this.purificationInfo.att[i] + "(" + this.purificationInfo.xl_value[i] + "%)", conf != null ? conf.colorType : 0);
        }
        // Asks ItemManager to refresh the bag; OnUpdateItem listens for "ItemUpdate" and shows the
        // material counts from the new reply.
        ItemManager.UpdateList(ItemEnum.BAG);
    }

    private void OnUpdateItem(BaseEvent be)
    {
        if (this.purificationInfo == null) { return; }
        ItemInfo itemInfo = new ItemInfo(null);
        // cfg_id_1 is the material shown in the right-hand grid with a fixed "x1" cost label;
        // cfg_id_2 goes in the protect grid. Both show the bag count from ItemManager.
        itemInfo.ID = (int)this.purificationInfo.cfg_id_1;
        itemInfo.Count = ItemManager.GetItemCnt(itemInfo.ID);
        this.purificateItemGrid.Info = itemInfo;
        this.purificateItemTxt.text = this.purificateItemCountTxt.text = SingletonInstance<ConfigManager>.Instance.getItemByID(itemInfo.ID).Name;
        this.purificateItemCountTxt.text += "x1";
        itemInfo = new ItemInfo(null);
        itemInfo.ID = (int)this.purificationInfo.cfg_id_2;
        itemInfo.Count = ItemManager.GetItemCnt(itemInfo.ID);
        this.protectItemGrid.Info = itemInfo;
        this.protectItemTxt.text = SingletonInstance<ConfigManager>.Instance.getItemByID(itemInfo.ID).Name;
    }

    private void OnRetEquipPurificationError(BaseEvent be)
    {
        ProtoEvent pe = (ProtoEvent)be;
        uint op = pe.GetData<stEquipAttrError_SC>().op;
        EQUIP_ATTR_OP_ERR err = pe.GetData<stEquipAttrError_SC>().err;
        string msg = string.Empty;
        
        // The enum's default value (zero) is treated as success: a sound plays and particles are
        // added to the rows that were not locked.
        if (err == default(EQUIP_ATTR_OP_ERR))
        {
            SoundManager.Instance.Play(204007, false, 0, 0, null, false, false);
            this.AddPurificationNP();
        }
        else if (err == EQUIP_ATTR_OP_ERR.EQUIP_ATTR_OP_NOT_ENOUGH_RC)
        {
            msg = LanguageXml.GetLanguage("熔炼石");
        }
        else if (err == EQUIP_ATTR_OP_ERR.EQUIP_ATTR_OP_ERR_BAOHU_RC)
        {
            msg = LanguageXml.GetLanguage("保护符");
        }
        else if (err == EQUIP_ATTR_OP_ERR.EQUIP_ATTR_OP_ERR_LACK_MONEY)
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }
        else if (err == EQUIP_ATTR_OP_ERR.EQUIP_ATTR_OP_ERR_AUTO_LACK_MONEY)
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，未能熔炼出黄色属性，是否前往充值？"), PayManager.Pay);
        }
        // Only the two material shortages set msg, so only they open the auto-buy alert; the
        // payment errors use a plain Alert with the pay action.
        if (msg != string.Empty)
        {
            itemName = msg;
            autoBuyAlert = AutoBuyAlert.Show(msg + LanguageXml.GetLanguage("不足，是否前往商城购买？"), () =>
            {
                // The store opens on confirm only while auto-buy is off (0).
                if (SettingManager.Instance.IsAutoRLBuySelect == 0)
                {
                    ModuleManager.Show(ModuleEnum.UI_STORE);
                }
            }, null, string.Empty, string.Empty, string.Empty, false, false, null, 1);
        }
        
    }

    /// <summary>
    /// Spawns one particle on each lock button whose row is unlocked, offset to the left so it sits
    /// over the attribute text; locked rows get none.
    /// </summary>
    private void AddPurificationNP()
    {
        Transform trans;
        foreach (var pair in this.propLockDic)
        {
            if (!pair.Value)
            {
                trans = transform.Find(pair.Key);
                NguiParticle np = NguiParticle.GetParticle(10001222, null, null);
                np.transform.parent = trans;
                np.transform.localPosition = new Vector3(-220, 0);
                NguiUtil.BringToTop(trans.gameObject, np.gameObject);
            }
        }
    }

    /// <summary>
    /// Flips the row's lock flag and swaps its "lock" and "unlock" children: a locked row (true)
    /// shows "unlock" and hides "lock". It then recounts every flag, so two locked rows show a
    /// count of 2.
    /// </summary>
    private void OnLockClick(GameObject go)
    {
        string key = go.name;
        bool value = this.propLockDic[key];
        value = !value;
        this.propLockDic[key] = value;
        this.transform.Find(key + "/lock").gameObject.SetActive(!value);
        this.transform.Find(key + "/unlock").gameObject.SetActive(value);
        int count = 0;
        foreach (KeyValuePair<string, bool> pair in propLockDic)
        {
            if (pair.Value) { count++; }
        }
        this.lockCountTxt.text = LanguageXml.GetLanguage("已锁定：") + count;
    }

    private void OnIsSelectAuto(GameObject go)
    {
        // Toggles the saved flag between 0 and 1, then refreshes the tick to match.
        SettingManager.Instance.IsAutoRLBuySelect = (SettingManager.Instance.IsAutoRLBuySelect == 0) ? 1 : 0;
        OnHideAlert(null);
    }

    private void OnPurificationClick(GameObject go)
    {
        Ronglian(0);
    }

    private void OnAutoPuficate(GameObject go)
    {
        // While IsPurification is true, a confirmation is shown first; only its confirm callback
        // sends the one-key request (1). The last callback flips IsPurification, and while it is
        // false the request is sent with no prompt.
        if (SettingManager.Instance.IsPurification)
        {
            Alert.Show(LanguageXml.GetLanguage("使用一键熔炼将自动消耗您背包中的熔炼石，直至出现金色属性或熔炼石耗尽为止，请问是否开启？"), () =>
            {
                Ronglian(1);
            },
             () =>
             {
                 SettingManager.Instance.IsPurification = true;
             },
             LanguageXml.GetLanguage("勾选后将一键付费，本次登陆不再提示！"),
             string.Empty,
             string.Empty,
             false,
             false,
             () =>
             {
                 SettingManager.Instance.IsPurification = !SettingManager.Instance.IsPurification;
             }, false);
        }
        else
        {
            Ronglian(1);
        }


    }

    /// <summary>
    /// isAll becomes one_key in the request: 0 for a single refine and 1 for one-key refining.
    /// </summary>
    private void Ronglian(uint isAll)
    {
        if (this.currentEquipInfo == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前没有可熔炼的装备！"), 1.5f);
            return;
        }

        stReqXLopt_CS send = new stReqXLopt_CS();
        bool isAllClick = true;
        // Builds the lock mask in row order, 1 for locked and 0 for free; locking rows 0 and 2
        // gives [1,0,1,0,0].
        for (int i = 0; i < TOTAL_PROP_COUNT; i++)
        {
            if (this.propLockDic["lockedBtn" + i]) { send.att.Add(1); }
            else
            {
                send.att.Add(0);
                isAllClick = false;
            }
        }

        // When all five rows are locked nothing could change, so no request is sent.
        if (isAllClick)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("属性全部锁定，无法熔炼！"), 1.5f);
            return;
        }
        send.equ_id = (uint)this.currentEquipInfo.ServerID;
        send.auto_buy = (uint)SettingManager.Instance.IsAutoRLBuySelect;
        send.one_key = isAll;
        PurificationConf conf;
        // If any unlocked row's config has color type 4, the same request is sent only after
        // confirmation, and the loop stops at the first such row. Otherwise the request goes out
        // at once.
        for (int i = 0; i < TOTAL_PROP_COUNT; i++)
        {
            conf = SingletonInstance<ConfigManager>.Instance.GetPurificationConfig((int)this.purificationInfo.xl_value[i]);
            if (conf != null && conf.colorType == 4 && send.att[i] == 0)
            {
                Alert.Show(LanguageXml.GetLanguage("您有高级属性未锁定，是否继续熔炼？"), () =>
                {
                    ProtoManager.Send(send);
                });
                return;
            }
        }
        ProtoManager.Send(send);
    }
}
