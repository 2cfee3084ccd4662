/*
 * Runs a shop window, first refreshing the bag, then registering protocol listeners and requesting
 * the store list from the server once the bag update event arrives. The store list reply turns
 * server-sent special items and configured normal items into storeItemInfo records, creates one
 * pooled StoreItem row per kept record, and builds one tab button per config category. Choosing a
 * tab matches that category's config entries to records by ID and fills the rows in order. A
 * mystery merchant button stays visible while the server's mystery info has time left, counted
 * down each second by refreshTime. Purchase and quit replies update the rows or hide the merchant.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StorePanel : AppModule
{
    Transform ScrollView;
    Transform ScrollBar;

    Transform mystery;

    UIGrid ItemGrid;

    StoreMysteryPanel storeMysteryPanel;

    NguiParticle effect;

    /// <summary>
    /// Maps a 1-based tab index to that category's config entries, which must be StoreConf
    /// instances; filled when the store list reply arrives.
    /// </summary>
    Dictionary<int, List<object>> totalItemDic;

    //保存从配置文件中读出的初始商店物品
    Dictionary<int, StoreNormalConf> storeNormalDict;
    Dictionary<int, StoreSpecialConf> storeSpecialDict;
    Dictionary<int, StoreMysteryConf> storeMysteryDict;

    //更新之后的商店与奇遇商人信息
    ProtoMsg.stRetItemStoreList_SC sAndMInfo;
    /// <summary>
    /// Special items from the server reply; each entry needs a matching key in storeSpecialDict.
    /// </summary>
    List<ProtoMsg.stSpecialItemInfo> siinfo;
    /// <summary>
    /// All rows ever added to ItemGrid; OnSelect reuses them by position rather than creating rows
    /// per tab.
    /// </summary>
    List<StoreItem> storeItemList;
    /// <summary>
    /// Null when no merchant is present; its mystime is lowered by one on each refreshTime tick.
    /// </summary>
    ProtoMsg.stMysteryItemInfo mysinfo;
    /// <summary>
    /// Specials first, then normal items; addItem2Grid removes filtered specials, so OnSelect never
    /// finds them.
    /// </summary>
    List<storeItemInfo> totalItemInfoList = new List<storeItemInfo>();


    ButtonGroup buttonGroup;
    UIGrid btnGrid;
    GameObject btnGo;

    UIScrollView uiScrollView;

    UILabel diamondTxt;

    public StorePanel() : base()
    {
    }

    protected override void OnAwake()
    {
        isTryGC = true;
        this.isStopTracking = this.isHidePlayerWhenShow = true;

        CloseButton.AddCloseButton(transform, Hide);

        ScrollView = transform.Find("ScrollView");
        uiScrollView = ScrollView.GetComponent<UIScrollView>();
        ScrollBar = transform.Find("ScrollBar");
        mystery = transform.Find("mystery/mystery");
        ItemGrid = ScrollView.Find("grid").GetComponent<UIGrid>();

        UIEventListener.Get(mystery.gameObject).onClick = this.onClickMystery;
        // Stays hidden until a store list or notify message brings mystery info.
        mystery.gameObject.SetActive(false);

        storeNormalDict = SingletonInstance<ConfigManager>.Instance.storeItemConf.normalDict;
        storeSpecialDict = SingletonInstance<ConfigManager>.Instance.storeItemConf.specialDict;

        btnGrid = transform.Find("btns").GetComponent<UIGrid>();
        btnGrid.animateSmoothly = false;
        btnGo = transform.Find("btns/btn").gameObject;
        // Renamed so the clones made later follow as btn1, btn2 and so on.
        btnGo.name = "btn0";

        // The template button gets a 220 by 80 sprite and a collider of the same size so it can be
        // drawn and clicked.
        UISprite sprite = btnGo.AddComponent<UISprite>();
        sprite.depth = 100;
        sprite.width = 220;
        sprite.height = 80;

        BoxCollider box = btnGo.AddComponent<BoxCollider>();
        box.size = new Vector3(220, 80, 0);

        this.buttonGroup = new ButtonGroup();

        totalItemDic = new Dictionary<int, List<object>>();

        storeItemList = new List<StoreItem>();

        transform.Find("titleBg/storeName").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("道具商店");
        if (Global.isOpenVip)
        {
            NguiUtil.CreateNewLabel(transform.Find("titleBg/boss"), new Vector3(55, -375, 0), LanguageXml.GetLanguage("[fff846]V7及以上可享有八折优惠[-]"), 58, 220, 60, 10);
        }

        diamondTxt = transform.FindChild("TotalGold/num").GetComponent<UILabel>();
        diamondTxt.text = Global.ActorInfo.Diamand.ToString();
    }

    protected override void OnShow()
    {
        // The loading alarm stays up until the store list reply is handled.
        LoadingAlert.ShowAlarm(string.Empty, true);

        // The listener must be attached before UpdateList so the bag update event is not missed;
        // the store request is chained from OnItemUpdate.
        ItemManager.AddEventListener("ItemUpdate", OnItemUpdate);
        ItemManager.UpdateList(ItemEnum.BAG);
        SocketManager.AddCmdListener((uint)ProtoMsg.SYS_CMD.SYS_SET_RESOURCE, OnUpdateResource);
    }

    protected virtual void OnUpdateResource(BaseEvent be)
    {
        diamondTxt.text = Global.ActorInfo.Diamand.ToString();
    }


    void OnSelect(int index)
    {
        // Example: if tab 2 has three config entries and storeItemList holds ten rows, rows 0 to 2
        // get the matched records and rows 3 to 9 are hidden. An entry with no matching record,
        // such as a special filtered by VIP level, is skipped, so fewer rows are shown.
        List<object> items = totalItemDic[index];
        List<storeItemInfo> itemInfos = new List<storeItemInfo>();
        foreach (var item in items)
        {
            foreach (var itemInfo in totalItemInfoList)
            {
                if ((item as StoreConf).id == itemInfo.ID)
                {
                    itemInfos.Add(itemInfo);
                    break;
                }
            }
        }
        int itemLength = storeItemList.Count;
        int itemInfoCount = itemInfos.Count;
        for (int i = 0; i < itemLength; ++i)
        {
            StoreItem item = storeItemList[i];
            if (i < itemInfoCount)
            {
                item.Info = itemInfos[i];
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }

        // Dragging is turned off when fewer than nine items are shown.
        uiScrollView.disableDragIfFits = itemInfoCount < 9;
        uiScrollView.ResetPosition();
        ItemGrid.repositionNow = true;

    }


    void OnItemUpdate(BaseEvent e)
    {
        // Removing itself first makes the listener registration and store request run once per
        // show.
        ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);
        ProtoManager.AddMsgListener<ProtoMsg.stRetBuyStoreItem_SC>(onBuyItemBack);
        ProtoManager.AddMsgListener<ProtoMsg.stRetQuitMystery_SC>(onCancelMystery);
        ProtoManager.AddMsgListener<ProtoMsg.stRetItemStoreList_SC>(OnGetStoreSpecialAndMysteryList);
        ProtoManager.AddMsgListener<ProtoMsg.stNofityMysteryData_SC>(onMysteryCome);

        ProtoManager.Send(new ProtoMsg.stReqItemStoreList_CS());

    }

    protected override void OnHide()
    {
        buttonGroup.Dispose();
        clearEffect();
        storeMysteryPanel = null;

        ModuleManager.RemoveEventListener("show", onGetStoreMysteryPanel);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetQuitMystery_SC>(onCancelMystery);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetBuyStoreItem_SC>(onBuyItemBack);
        ProtoManager.RemoveMsgListener<ProtoMsg.stNofityMysteryData_SC>(onMysteryCome);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetItemStoreList_SC>(OnGetStoreSpecialAndMysteryList);
        SocketManager.RemoveCmdListener((uint)ProtoMsg.SYS_CMD.SYS_SET_RESOURCE, OnUpdateResource);
    }

    void OnGetStoreSpecialAndMysteryList(BaseEvent e)
    {
        // One-shot handler: later store list messages are ignored until the listener is added
        // again.
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetItemStoreList_SC>(OnGetStoreSpecialAndMysteryList);
        ProtoEvent pEvent = e as ProtoEvent;
        sAndMInfo = pEvent.GetData<ProtoMsg.stRetItemStoreList_SC>();

        siinfo = sAndMInfo.siinfo;
        mysinfo = sAndMInfo.mysinfo;

        storeItemInfo SilInfo;

        // One button per config category to begin with; reduced by one below when there are no
        // specials.
        int length = SingletonInstance<ConfigManager>.Instance.storeItemConf.totalItemDic.Count;

        //保存目前已经拥有按钮列表名

        List<string> names = new List<string>();

        int k, k2, itemCount = siinfo.Count;

        // With specials, every category becomes a tab. Without them, the category with key 4 is
        // skipped. Example: five categories and no specials give length 4 and tabs 1 to 4 from
        // keys 1, 2, 3 and 5.
        if (itemCount > 0)
        {
            k2 = 0;
            for (k = 0; k < itemCount; ++k)
            {
                SilInfo = new storeItemInfo();
                SilInfo.ID = (int)siinfo[k].id;
                SilInfo.num = (int)siinfo[k].num;
                SilInfo.type = ProtoMsg.STORE_ITEM_TYPE.S_ITEM_SPECIAL;
                // The storeItemInfo type assigned on the line above is set again by this overload.
                SilInfo.setConf(storeSpecialDict[SilInfo.ID]);
                totalItemInfoList.Add(SilInfo);
            }

            k2 = 0;
            foreach (KeyValuePair<int, List<object>> item in SingletonInstance<ConfigManager>.Instance.storeItemConf.totalItemDic)
            {
                k2++;
                totalItemDic.Add(k2, item.Value);
                // The tab title is the name of the category's first entry, so each category list
                // must be non-empty.
                names.Add((item.Value[0] as StoreConf).name);
            }

        }
        else
        {
            length--;//特价消失，按钮减少一个
            k2 = 0;
            foreach (KeyValuePair<int, List<object>> item in SingletonInstance<ConfigManager>.Instance.storeItemConf.totalItemDic)
            {

                if (item.Key != 4)
                {
                    k2++;
                    totalItemDic.Add(k2, item.Value);

                    names.Add((item.Value[0] as StoreConf).name);
                }
            }

        }

        // The merchant button only appears when more than two seconds remain; showing it is
        // deferred to the next frame.
        if (mysinfo != null && mysinfo.mystime > 2)
        {
            Main.RunInNextFrame(() =>
            {
                mystery.gameObject.SetActive(true);
                ShowEffect();
                CancelInvoke("refreshTime");
                InvokeRepeating("refreshTime", 1.0f, 1.0f);
            });
        }

        foreach (var id in storeNormalDict.Keys)
        {
            storeItemInfo Info = new storeItemInfo();
            Info.ID = id;
            Info.type = ProtoMsg.STORE_ITEM_TYPE.S_ITEM_NORMAL;
            Info.setConf(storeNormalDict[id]);
            totalItemInfoList.Add(Info);
        }

        // Rows are built before the buttons so OnSelect(1) below has rows to fill.
        addItem2Grid();

        // btnGo already counts as one button, so length minus one clones are added. For example,
        // length 4 yields btn1 to btn3 beside btn0.
        for (k = 0; k < (length - 1); ++k)
        {
            GameObject btnClone = UnityEngine.Object.Instantiate(btnGo) as GameObject;
            btnClone.name = "btn" + (k + 1);
            btnGrid.AddChild(btnClone.transform);
        }

        buttonGroup.AddBtnByGroup(btnGrid.gameObject, length);
        buttonGroup.OnSelect = this.OnSelect;
        buttonGroup.IsRepeatSelect = false;
        buttonGroup.UpdateTitle(names, false);
        buttonGroup.SelectButton(1, false);
        // Called directly so the grid is filled for the first tab.
        OnSelect(1);

        LoadingAlert.HideAlarm();
    }

    /// <summary>
    /// Builds one StoreItem per item info, and drops special items above the player's VIP level and
    /// limited special items already sold out from the info list.
    /// </summary>
    void addItem2Grid()
    {
        if (totalItemInfoList.Count > 0)
        {
            for (int k = 0; k < totalItemInfoList.Count; ++k)
            {
                if (totalItemInfoList[k].type == ProtoMsg.STORE_ITEM_TYPE.S_ITEM_SPECIAL)
                {
                    //  专场或者折扣商品不在vip等级范围
                    StoreSpecialConf conf = totalItemInfoList[k].getConf() as StoreSpecialConf;
                    if (Global.ActorInfo.VipLevel < conf.vip)
                    {
                        // Removing at k and then decrementing k keeps the loop on the element that
                        // slid into this index.
                        totalItemInfoList.RemoveAt(k--);
                        continue;
                    }
                    //折扣品，售完也不显示
                    if (conf.kind != (int)StoreSpecialKind.ALL_IS_DISCOUNT && totalItemInfoList[k].num >= conf.totalNum)
                    {
                        totalItemInfoList.RemoveAt(k--);
                        continue;
                    }
                }

                StoreItem item = StoreItem.GetItem();
                item.Info = totalItemInfoList[k];
                ItemGrid.AddChild(item.transform);
                storeItemList.Add(item);
            }
            // Sets the bar back to its starting value after the rows are added.
            ScrollBar.GetComponent<UIScrollBar>().value = 0;
        }


    }


    void onBuyItemBack(BaseEvent e)
    {
        ProtoEvent pEvent = e as ProtoEvent;
        ProtoMsg.stRetBuyStoreItem_SC pMsg = pEvent.GetData<ProtoMsg.stRetBuyStoreItem_SC>();

        ProtoMsg.STORE_ITEM_TYPE type = pMsg.type;
        int id = (int)pMsg.id;
        int num = (int)pMsg.num;
        int left_num = (int)pMsg.left_num;

        // Result codes not listed here produce no feedback.
        switch ((ProtoMsg.STORE_BUY_ERR)pMsg.ret)
        {
            case ProtoMsg.STORE_BUY_ERR.B_ERR_SUC:
                SingletonInstance<SoundManager>.Instance.Play(304001);
                // Buying from the merchant ends the merchant: its info, button, timer, open panel
                // and effect are cleared. Other item types only update their row's remaining
                // count.
                if (type == ProtoMsg.STORE_ITEM_TYPE.S_ITEM_MYSTERY)
                {
                    mysinfo = null;
                    mystery.gameObject.SetActive(false);
                    CancelInvoke("refreshTime");
                    PopGetItem.ShowPopItem(id.ToString() + ":" + num.ToString());
                    if (storeMysteryPanel != null)
                    {
                        storeMysteryPanel.Hide();
                        clearEffect();
                    }
                }
                else refresh(id, left_num);
                break;
            case ProtoMsg.STORE_BUY_ERR.B_ERR_LACK_YB:
                Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), () => { PayManager.Pay(); });
                break;
            case ProtoMsg.STORE_BUY_ERR.B_ERR_SOLD_OUT:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("商品数量不足"), 1.5f);
                break;
            case ProtoMsg.STORE_BUY_ERR.B_ERR_UPPER_LIMIT:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("购买数量超出上限"), 1.5f);
                break;
            case ProtoMsg.STORE_BUY_ERR.B_ERR_OUT_OF_TIME:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不在活动时间内"), 1.5f);
                break;
            case ProtoMsg.STORE_BUY_ERR.B_ERR_ITEM_ID:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("商品不存在"), 1.5f);
                break;
            case ProtoMsg.STORE_BUY_ERR.B_ERR_VIP_LEVEL:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级不足"), 1.5f);
                break;
            case ProtoMsg.STORE_BUY_ERR.B_ERR_SYSTEM:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("服务器错误"), 1.5f);
                break;
            case ProtoMsg.STORE_BUY_ERR.B_ERR_NO_MYSTERY:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前无奇遇商人"), 1.5f);
                break;
            case ProtoMsg.STORE_BUY_ERR.B_ERR_MYSTERY_LEAVE:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奇遇商人离开"), 1.5f);
                break;
            case ProtoMsg.STORE_BUY_ERR.B_ERR_BUYED:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能重复购买"), 1.5f);
                break;
        }
    }

    /// <summary>
    /// Updates every grid child whose record has this ID, including rows hidden by the current tab.
    /// </summary>
    void refresh(int itemID, int left_num)
    {
        List<Transform> items = ItemGrid.GetChildList();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].GetComponent<StoreItem>().Info.ID == itemID)
            {
                items[i].GetComponent<StoreItem>().setLabel(left_num);
            }
        }

    }

    void onMysteryCome(BaseEvent e)
    {
        ProtoEvent pEvent = e as ProtoEvent;
        ProtoMsg.stNofityMysteryData_SC pMsg = pEvent.GetData<ProtoMsg.stNofityMysteryData_SC>();

        // A notify message replaces any earlier mystery info, and its time is counted down from
        // the new value.
        mysinfo = pMsg.mysinfo;
        if (mysinfo != null)
        {
            mystery.gameObject.SetActive(true);
            SingletonInstance<SoundManager>.Instance.Play(308001);
            ShowEffect();
            // Cancelling before InvokeRepeating keeps a single one-second timer running.
            CancelInvoke("refreshTime");
            InvokeRepeating("refreshTime", 1.0f, 1.0f);
        }
    }


    void onCancelMystery(BaseEvent e)
    {
        ProtoEvent pEvent = e as ProtoEvent;
        ProtoMsg.stRetQuitMystery_SC pMsg = pEvent.GetData<ProtoMsg.stRetQuitMystery_SC>();

        // 0 hides the merchant button. The open panel, mysinfo and the timer are cleared only when
        // storeMysteryPanel is set.
        switch (pMsg.ret)
        {
            case 0:  //成功
                mystery.gameObject.SetActive(false);
                if (storeMysteryPanel != null)
                {
                    storeMysteryPanel.Hide();
                    storeMysteryPanel = null;
                    mysinfo = null;
                    CancelInvoke("refreshTime");
                }
                break;
            case 1:  //失败
                break;
        }
    }


    void onClickMystery(GameObject go)
    {
        // The listener catches the mystery module's show event so its panel can be cached for
        // countdown updates and hiding.
        ModuleManager.AddEventListener("show", onGetStoreMysteryPanel);

        ModuleManager.Show(ModuleEnum.UI_Store_Mystery, mysinfo, false);
    }

    void onGetStoreMysteryPanel(BaseEvent obj)
    {
        ModuleEvent eos = obj as ModuleEvent;
        // Show events for other modules leave the listener in place.
        if (eos.moduleType == ModuleEnum.UI_Store_Mystery)
        {
            ModuleManager.RemoveEventListener("show", onGetStoreMysteryPanel);
            storeMysteryPanel = ModuleManager.GetModuleByType(ModuleEnum.UI_Store_Mystery) as StoreMysteryPanel;
        }
    }

    /// <summary>
    /// Runs each second through InvokeRepeating and expects mysinfo to be set. Example: from
    /// mystime 3 it ticks to 2, 1 and 0, and the next tick hides the merchant and stops the timer.
    /// </summary>
    void refreshTime()
    {
        if (mysinfo.mystime > 0)
        {
            mysinfo.mystime = mysinfo.mystime - 1;

            // Lets the open mystery panel redraw its countdown after each decrement.
            if (storeMysteryPanel != null)
                storeMysteryPanel.refreshMysteryTime();
        }
        else
        {
            mystery.gameObject.SetActive(false);
            if (storeMysteryPanel != null)
            {
                storeMysteryPanel.Hide();
            }
            storeMysteryPanel = null;
            mysinfo = null;
            CancelInvoke("refreshTime");
        }
    }

    void ShowEffect()
    {
        // Created only while effect is null; the load callback attaches the particle to the
        // merchant button at zero offset and unit scale.
        if (effect == null)
        {
            effect = NguiParticle.GetParticle(10001172, null, (go) =>
            {
                effect.transform.parent = mystery;
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localScale = Vector3.one;
                effect.RenderQueue = 4000;

            });
        }

    }


    void clearEffect()
    {
        GameObject.Destroy(effect);
    }





}


/// <summary>
/// Pairs a store item ID and server count with its config object; every setConf overload also sets
/// type to match the config.
/// </summary>
public class storeItemInfo
{
    public ProtoMsg.STORE_ITEM_TYPE type;
    public int ID;
    /// <summary>
    /// Filled only for special items from the server; addItem2Grid compares it against the config's
    /// totalNum.
    /// </summary>
    public int num;

    private System.Object conf;

    public storeItemInfo()
    {

    }

    public void setConf(StoreNormalConf snn)
    {
        type = ProtoMsg.STORE_ITEM_TYPE.S_ITEM_NORMAL;
        conf = snn;
    }

    public void setConf(StoreSpecialConf ssn)
    {
        type = ProtoMsg.STORE_ITEM_TYPE.S_ITEM_SPECIAL;
        conf = ssn;
    }

    public void setConf(StoreMysteryConf smn)
    {
        type = ProtoMsg.STORE_ITEM_TYPE.S_ITEM_MYSTERY;
        conf = smn;
    }

    /// <summary>
    /// Picks the type by the object's runtime class. Any other object leaves type and conf
    /// unchanged.
    /// </summary>
    public void setConf(System.Object obj)
    {
        if (obj is StoreNormalConf)
        {
            type = ProtoMsg.STORE_ITEM_TYPE.S_ITEM_NORMAL;
            conf = obj as StoreNormalConf;
        }
        else if (obj is StoreSpecialConf)
        {
            type = ProtoMsg.STORE_ITEM_TYPE.S_ITEM_SPECIAL;
            conf = obj as StoreSpecialConf;
        }
        else if (obj is StoreMysteryConf)
        {
            type = ProtoMsg.STORE_ITEM_TYPE.S_ITEM_MYSTERY;
            conf = obj as StoreMysteryConf;
        }

    }

    /// <summary>
    /// Callers cast the result according to type, as addItem2Grid does for special items.
    /// </summary>
    public System.Object getConf()
    {
        return conf;

    }
}
