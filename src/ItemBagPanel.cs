/*
 * Shows the player's bag as a tabbed, filtered grid of item cells, with a detail pane and use and
 * sell buttons. On show, GetItems registers for bag events and a socket reply, then asks
 * ItemManager for a bag refresh. Each refresh refilters the bag by the current tab, sorts it, and
 * rebuilds the grid one cell per timer tick through AddGrids, reusing pooled cells. ClickItem
 * tracks the chosen cell in lastItemGrid and fills the pane through UpdateSelect, which sets the
 * item that OnUseItem and OnSellItem act on. OnHide cancels the timer, destroys the cells and
 * removes the listeners GetItems added, so every show must be matched by a hide.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class ItemBagPanel : AppModule
{
    /// <summary>
    /// When the rebuild ends with this many cells or fewer walked, the scroll view is told it may
    /// stop dragging if the content fits.
    /// </summary>
    private const int MAX_SHOW_NUM = 30;
    /// <summary>
    /// Tab values: DIAMOND and MATERIAL are compared with Conf.Type / BASE_TYPE, so config type
    /// 6022 gives 6 and matches MATERIAL; ALL matches every item, and USED filters on UseType
    /// instead.
    /// </summary>
    private const int ALL = 0;
    private const int DIAMOND = 4;  // 宝石
    private const int MATERIAL = 6;  // 材料
    private const int USED = 8;  // 消耗品，即回复药水

    /// <summary>
    /// Indexed by tab position, the same order as TabBtns, so show data 2 selects MATERIAL (6).
    /// </summary>
    List<int> itemUseTypeList = new List<int>() { ALL, DIAMOND, MATERIAL, USED };      // 顺序与真正类型mapping

    /// <summary>
    /// Integer division by this turns a config type into its category, as in 4005 / 1000 = 4.
    /// </summary>
    private const int BASE_TYPE = 1000;

    /// <summary>
    /// OnUseItem reads the last two digits of this type's item ID as the card's VIP level.
    /// </summary>
    private const int VIP_ITEM_TYPE = 1018;    //vip卡不能使用

    /// <summary>
    /// Items of this config type get the compose label on the use button instead of the use label.
    /// </summary>
    private const int MATERIAL_TYPE = 6022;

    private const int NORMAL_CANGBAOTU = 6010;
    private const int FRAG_CANGBAOTU = 6011;
    private const int ADVANCE_CANGBAOTU = 6012;
    /// <summary>
    /// Minimum fragment count before a compose request is sent.
    /// </summary>
    private const int FRAG_CANGBAOTU_COMPOUND_NUM = 6;

    private UIButton _UseBtn;
    private UIButton _SellBtn;

    private BoxCollider _UseBC;
    private BoxCollider _SellBC;

    private Transform listPanelTf;
    private UIScrollView uiScrollView;

    private ItemGrid _ItemGrid;

    // item select
    private UILabel NameLabel;
    private UILabel NumLabel;
    private UILabel DescLabel;
    private UILabel PriceLabel;

    /// <summary>
    /// Set only by UpdateSelect and read by both button handlers; the buttons stay disabled until a
    /// first selection fills it.
    /// </summary>
    private ItemInfo _SelectedItemInfo;

    private UILabel useTxt;

    // btn
    private ItemBagTabButton AllBtn;
    private ItemBagTabButton DiamondBtn;
    private ItemBagTabButton MaterialBtn;

    private List<ItemBagTabButton> TabBtns;

    // grid item
    ItemGrid lastItemGrid = null;

    /// <summary>
    /// Holds one of the tab values above and drives the filter in OnItemUpdate.
    /// </summary>
    private int CurItemType;

    private UIGrid _GridLayout;

    /// <summary>
    /// Pool of grid cells that only grows while shown; later rebuilds reuse its cells and hide the
    /// surplus.
    /// </summary>
    private List<ItemGrid> itemGridList = new List<ItemGrid>();
    private List<ItemInfo> itemInfoList = new List<ItemInfo>();

    /// <summary>
    /// Cursor that AddGrids carries across timer ticks, running from 0 up to the pool size.
    /// </summary>
    private int index = 0;

    /// <summary>
    /// Set when the previously selected item turns up again during a rebuild, so the first cell is
    /// not auto-selected at the end.
    /// </summary>
    private bool isHave = false;
    protected override void OnAwake()
    {
        isShowOpenEffect = true;
        isTryGC = true;
        isHidePlayerWhenShow = isStopTracking = true;

        CloseButton.AddCloseButton(transform, Hide);

        _UseBtn = GameObject.Find("UseBtn").GetComponent<UIButton>();
        _SellBtn = GameObject.Find("SellBtn").GetComponent<UIButton>();
        _GridLayout = GameObject.Find("Grid").GetComponent<UIGrid>();

        useTxt = transform.Find("LeftPanel/UseBtn/Label").gameObject.GetComponent<UILabel>();

        NumLabel = GameObject.Find("NumLabel").GetComponent<UILabel>();
        NumLabel.text = LanguageXml.GetLanguage("拥有");
        NameLabel = GameObject.Find("NameLabel").GetComponent<UILabel>();
        DescLabel = GameObject.Find("DesLabel").GetComponent<UILabel>();
        PriceLabel = GameObject.Find("PriceLabel").GetComponent<UILabel>();

        listPanelTf = transform.Find("RightPanel/listPanel");

        uiScrollView = listPanelTf.GetComponent<UIScrollView>();

        _UseBC = transform.Find("LeftPanel/UseBtn").GetComponent<BoxCollider>();
        _SellBC = transform.Find("LeftPanel/SellBtn").GetComponent<BoxCollider>();

        // Both buttons start inert and grey until an item is selected.
        _SellBtn.enabled = _UseBtn.enabled = _UseBC.enabled = _SellBC.enabled = false;

        NguiUtil.SetGrey(_UseBtn.gameObject, true);
        NguiUtil.SetGrey(_SellBtn.gameObject, true);
        // Each tab pairs its normal object with a pressed-look object whose name ends in 2.
        AllBtn = new ItemBagTabButton(CommonUtil.GetComponent<UIButton>(transform, "AllBtn").gameObject, CommonUtil.GetComponent<UISprite>(transform, "AllBtn2").gameObject, ALL);
        DiamondBtn = new ItemBagTabButton(CommonUtil.GetComponent<UIButton>(transform, "DiamondBtn").gameObject, CommonUtil.GetComponent<UISprite>(transform, "DiamondBtn2").gameObject, DIAMOND);
        MaterialBtn = new ItemBagTabButton(CommonUtil.GetComponent<UIButton>(transform, "MaterialBtn").gameObject, CommonUtil.GetComponent<UISprite>(transform, "MaterialBtn2").gameObject, MATERIAL);

        ItemBagTabButton UsedBtn = new ItemBagTabButton(CommonUtil.GetComponent<UIButton>(transform, "itemUseBtn").gameObject, CommonUtil.GetComponent<UISprite>(transform, "itemUseBtn2").gameObject, USED);
        TabBtns = new List<ItemBagTabButton>();

        TabBtns.Add(AllBtn);
        TabBtns.Add(DiamondBtn);
        TabBtns.Add(MaterialBtn);
        TabBtns.Add(UsedBtn);
        AllBtn.AddEventListener(ItemBagBtnEvent.CLICK_BAG_TAB_BTN, ClickBagTabBtn);
        DiamondBtn.AddEventListener(ItemBagBtnEvent.CLICK_BAG_TAB_BTN, ClickBagTabBtn);
        MaterialBtn.AddEventListener(ItemBagBtnEvent.CLICK_BAG_TAB_BTN, ClickBagTabBtn);
        UsedBtn.AddEventListener(ItemBagBtnEvent.CLICK_BAG_TAB_BTN, ClickBagTabBtn);
        AllBtn.Pressed = true;
        CurItemType = ALL;

        UIEventListener.Get(_UseBtn.gameObject).onClick = OnUseItem;
        UIEventListener.Get(_SellBtn.gameObject).onClick = OnSellItem;

        // Separate cell in the left pane that mirrors the selected item; it is not part of the
        // pool and never shows a selection mark.
        _ItemGrid = ItemGrid.GetItemGrid();
        _ItemGrid.Select = false;
        _ItemGrid.Label = string.Empty;

        _ItemGrid.gameObject.transform.parent = GameObject.Find("LeftPanel").transform;
        _ItemGrid.transform.localPosition = new Vector3(-434, 460, 0);
        _ItemGrid.transform.localScale *= 0.9f;
        NguiUtil.BringToTop(transform.gameObject, _ItemGrid.gameObject);

        itemInfoList = new List<ItemInfo>();
        itemGridList = new List<ItemGrid>();

        transform.Find("titleLable").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("背包");
        transform.Find("LeftPanel/nameTipLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("道具简介");
        transform.Find("LeftPanel/sellLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("出售单价：");
        transform.Find("LeftPanel/SellBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("出售");
        transform.Find("LeftPanel/UseBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("使用");
        transform.Find("AllBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("全部");
        transform.Find("AllBtn2/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("全部");
        transform.Find("DiamondBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("宝石");
        transform.Find("DiamondBtn2/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("宝石");
        transform.Find("MaterialBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("材料");
        transform.Find("MaterialBtn2/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("材料");
    }

    protected override void OnShow()
    {
        if (data != null)
        {
            // data must be a tab position from 0 to 3, since it indexes both TabBtns and
            // itemUseTypeList.
            TabBtns[(int)data].Pressed = true;
            CurItemType = itemUseTypeList[(int)data];
        }

        // The grid is not built here; it is built when the refresh requested in GetItems raises
        // ITEM_UPDATE.
        GetItems();
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Cancels a pending rebuild tick so it cannot run against cells destroyed just below.
        SetTimeout.Clear(AddGrids);
        LoadingAlert.HideAlarm();
        // Cells are destroyed rather than pooled across shows, so the next show creates them
        // again.
        foreach (ItemGrid item in itemGridList)
        {
            if (item != null)
            {
                GameObject.Destroy(item.gameObject);
            }
        }
        itemGridList.Clear();
        itemInfoList.Clear();

        SocketManager.RemoveCmdListener(Cmd_6696.CMD, onCmd_6696);

        ItemManager.RemoveEventListener(ItemEvent.ITEM_UPDATE, OnItemUpdate);
        ItemManager.RemoveEventListener(ItemEvent.ITEM_CHANGE, OnItemUpdate);
    }

    private void ClickBagTabBtn(BaseEvent e)
    {
        ItemBagBtnEvent be = e as ItemBagBtnEvent;
        // All tabs are released first so that only the clicked one shows as pressed.
        foreach (ItemBagTabButton btn in TabBtns)
        {
            btn.Pressed = false;
        }
        ItemBagTabButton cur_Btn = be.obj;
        cur_Btn.Pressed = true;
        // Dropping the selection makes the rebuild pick the first cell of the new tab instead of
        // searching for the old item.
        if (lastItemGrid != null)
        {
            lastItemGrid.Select = false;
        }
        lastItemGrid = null;
        CurItemType = be.ItemType;
        // Rebuilds from the bag data already held by ItemManager, without a new server request.
        OnItemUpdate(null);
    }

    private void OnUseItem(GameObject obj)
    {
        // These config-type checks come before the UseType switch, so treasure maps, fragments and
        // VIP cards never reach it.
        if (_SelectedItemInfo.Conf.Type == NORMAL_CANGBAOTU || _SelectedItemInfo.Conf.Type == ADVANCE_CANGBAOTU) // 藏宝图
        {
            // 关闭背包面板，打开一个新窗口
            Hide();
            CangBaotuManager.Instance.cangBaoTuInfo = _SelectedItemInfo;
            CangBaotuManager.Instance.seekCangBaoTu(_SelectedItemInfo.Conf.ID);
            return;
        }
        else if (_SelectedItemInfo.Conf.Type == FRAG_CANGBAOTU) // 藏宝图碎片，数量大于6时合成
        {
            // The count is read again from ItemManager by ID; with 5 fragments the popup is shown,
            // with 6 the compose request goes out.
            uint num = (uint)ItemManager.GetItemInfo(_SelectedItemInfo.Conf.ID).Count;
            if (num >= FRAG_CANGBAOTU_COMPOUND_NUM)
            {
                SocketManager.Send(Cmd_6695.CMD, _SelectedItemInfo.Conf.ID);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("碎片不足6个"), 1.5f);
            }
            return;
        }
        else if (_SelectedItemInfo.Conf.Type == VIP_ITEM_TYPE)
        {
            string vip_id_str = _SelectedItemInfo.Conf.ID.ToString();
            // The ID needs at least two digits; an ID ending in 05 gives level 5, which is used
            // only if the player's VIP level is below 5.
            uint vipLevel = Convert.ToUInt16(vip_id_str.Substring(vip_id_str.Length - 2));
            if (vipLevel <= Global.ActorInfo.VipLevel)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前V等级过高，无法使用！"), 1.5f);
            }
            else
            {
                ItemManager.UseItem(ItemEnum.BAG, _SelectedItemInfo.ServerID, 1);
            }
            return;
        }

        // Most upgrade stones open their feature only when AppOpenManager reports it unlocked,
        // otherwise they show that feature's not-open tip.
        switch (_SelectedItemInfo.Conf.UseType)
        {
            case ItemUseTypeDefine.ITEM_BOX:  //礼包
                ModuleManager.Show(ModuleEnum.UI_USE_ITEM_PANEL, _SelectedItemInfo);
                break;
            case ItemUseTypeDefine.ITEM_SINGLE:  //消耗品
                ItemManager.UseItem(ItemEnum.BAG, _SelectedItemInfo.ServerID, 1);
                break;
            case ItemUseTypeDefine.ITEM_EXPECIAL:  //升级石
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(0, HeroPanelTag.SHENG_JI));
                break;
            case ItemUseTypeDefine.ITEM_XING_EXP_STONE:  //升星石
                
                    if (AppOpenManager.Contains((int)AppType.HERO_UP_STAR))
                    {
                        ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(0, HeroPanelTag.SHENG_XING));
                    }
                    else
                    {
                        PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(20),1.5f);
                    }
                    
                break;
            case ItemUseTypeDefine.ITEM_TUPO_STONE:  //升阶石
                if (AppOpenManager.Contains((int)AppType.HERO_UP_QUALITY))
                {
                    ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(0, HeroPanelTag.SHENG_JIE));
                }
                else
                {
                    PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(19), 1.5f);
                }
                break;
            case ItemUseTypeDefine.ITEM_HECHENG_STONE:  //宝石合成石
                if (AppOpenManager.Contains((int)AppType.JEWEL))
                {
                    ModuleManager.Show(ModuleEnum.UI_BaoShi);
                }
                else
                {
                    PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(23), 1.5f);;
                }
                break;
            case ItemUseTypeDefine.ITEM_EQUIP_UPGRADE_STONE:  //装备升阶石
                if (AppOpenManager.Contains((int)AppType.EQUIP_SHENG_JIE))
                {
                    ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0, EquipNewPanel.EquipPanelFlag.SHENG_JIE));
                }
                else
                {
                    PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(15), 1.5f);;
                }
                break;
            case ItemUseTypeDefine.ITEM_RECRUIT_TICKET: //永久招募票
                if (AppOpenManager.Contains((int)AppType.CHOU_JIANG))
                {
                    SceneManager.Instance.Load(40000, SceneEnum.RECRUIT);
                }
                else
                {
                    PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(17), 1.5f);;
                }
                break;
            case ItemUseTypeDefine.ITEM_EQUIP_REFINING_STONE:  //精炼石
                if (AppOpenManager.Contains((int)AppType.EQUIP_DUAN_ZAO))
                {
                    ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0, EquipNewPanel.EquipPanelFlag.REFINING));
                }
                else
                {
                    PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(49), 1.5f);;
                }
                break;

            case ItemUseTypeDefine.ITEM_PURIFICATION_STONE:  //洗炼石
                if (AppOpenManager.Contains((int)AppType.EQUIP_RONG_LIAN))
                {
                    ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0, EquipNewPanel.EquipPanelFlag.PURIFICATION));
                }
                else
                {
                    PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(50), 1.5f);
                 }
                break;
            case ItemUseTypeDefine.ITEM_CAMP_CHANGE_STONE:  //阵营变更石
                SingletonInstance<UseChangeCampItemTips>.Instance.Show();
                break;
            case ItemUseTypeDefine.ITEM_NAME_CHANGE_STONE:   //改名卡
                ModuleManager.Show(ModuleEnum.UI_ChangeNamePanel, null, false);
                break;
            case ItemUseTypeDefine.ITEM_CHOICE_ITEM: //选择礼包
                ModuleManager.Show(ModuleEnum.UI_CHOICE_ITEM_PANEL, _SelectedItemInfo, false);
                break;
            case ItemUseTypeDefine.ITEM_FRIEND:
                ModuleManager.Show(ModuleEnum.UI_FRIEND_ADD, true, false);
                break;
            default:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("无效的道具使用类型！"), 1.5f);
                break;
        } 
    }

    // 碎片
    private void onCmd_6696(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;
        ByteArray Data = se.Data;
        // Whatever item the reply names, the whole bag is refreshed, which raises ITEM_UPDATE and
        // rebuilds the grid.
        int ItemID = (int)Data.ReadUnsignedInt();
        ItemManager.UpdateList(ItemEnum.BAG);
    }

    private void OnSellItem(GameObject obj)
    {
        // The sell panel receives the selected item, so the button must stay disabled until
        // UpdateSelect has run.
        ModuleManager.Show(ModuleEnum.UI_SELL_ITEM_PANEL, _SelectedItemInfo, false);
    }

    private void GetItems()
    {
        // Listeners are removed in OnHide; showing twice without hiding would register them twice.
        SocketManager.AddCmdListener(Cmd_6696.CMD, onCmd_6696);
        ItemManager.AddEventListener(ItemEvent.ITEM_UPDATE, OnItemUpdate);
        ItemManager.AddEventListener(ItemEvent.ITEM_CHANGE, OnItemUpdate);

        ItemManager.UpdateList(ItemEnum.BAG);
    }

    private void OnItemUpdate(BaseEvent be)
    {
        // With no bag data yet, the current grid is left as it is.
        Dictionary<int, ItemInfo> itemDict = ItemManager.GetItemDict(ItemEnum.BAG);
        if (itemDict == null)
        {
            return;
        }
        itemInfoList.Clear();

        foreach (ItemInfo info in itemDict.Values)
        {
            // Entries with a zero count are never shown, whatever the tab.
            if (info.Count > 0)
            {
                if (CurItemType == USED)  // 筛选消耗品
                {
                    if (info.Conf.UseType == ItemUseTypeDefine.ITEM_SINGLE)   // usetype = 2
                    {
                        itemInfoList.Add(info);
                    }
                }
                else if (info.Conf.Type / BASE_TYPE == CurItemType || CurItemType == ALL)
                {
                    itemInfoList.Add(info);
                }
            }
        }

        //根据物品大类型(ItemConf.type)排序

        itemInfoList.Sort(new Comparison<ItemInfo>(SortList));

        // The loading alarm stays up until AddGrids reaches the end of the list.
        LoadingAlert.ShowAlarm(string.Empty);
        HideItemGrids(); // 先将最近一次隐藏

        // The cursor is reset and any earlier chain cancelled before a new chain starts, so two
        // rebuilds never interleave.
        index = 0;
        isHave = false;
        SetTimeout.Clear(AddGrids);
        AddGrids();
    }

    /// <summary>
    /// Binds one item per call and schedules the next call after 0.005 s, spreading large bags over
    /// frames. At the end it hides unused pooled cells, e.g. 3 items and 5 cells hides cells 3 and
    /// 4 and leaves index at 5.
    /// </summary>
    void AddGrids()
    {
        int gridNum = itemGridList.Count;
        if (index == itemInfoList.Count)
        {
            LoadingAlert.HideAlarm();
            while (index < gridNum)
            {
                ItemGrid left = itemGridList[index];
                left.Info = null;
                left.gameObject.SetActive(false);
                ++index;
            }
            uiScrollView.disableDragIfFits = (index <= MAX_SHOW_NUM);

            // If the old selection was not found, the first child of the grid is clicked;
            // ClickItem ignores it when that cell has no item.
            if (!isHave)
            {
                lastItemGrid = null;
                Transform childTf = _GridLayout.GetChild(0);
                if (childTf != null)
                {
                    ClickItem(childTf.gameObject);
                }
            }
            return;
        }

        ItemGrid grid;
        // Pooled cells are reused in order; only when the pool runs out is a new cell created and
        // added.
        if (index < gridNum)
        {
            grid = itemGridList[index];
            grid.gameObject.SetActive(true);
        }
        else
        {
            grid = ItemGrid.GetItemGrid();
            grid.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            _GridLayout.AddChild(grid.transform);
            // Only new cells get the click handler; reused cells keep the one they got here.
            UIEventListener.Get(grid.gameObject).onClick = ClickItem;
            NguiUtil.BringToTop(listPanelTf.gameObject, grid.gameObject);
            itemGridList.Add(grid); 
        }
        ItemInfo info = itemInfoList[index];
        grid.Info = info;
        // With no selection, the first item is selected; the ID check below then matches it too
        // and sets isHave.
        if (index == 0 && lastItemGrid == null)
        {
            ClickItem(grid.gameObject);
        }

        // Matching is by item ID, with 0 standing for no selection, so after a refresh the same
        // item is picked again wherever it now sorts.
        int lastinfoID = lastItemGrid != null && lastItemGrid.Info != null ? lastItemGrid.Info.ID : 0;
        if (lastinfoID == info.ID)
        {
            lastItemGrid = itemGridList[index];
            ClickItem(lastItemGrid.gameObject);
            isHave = true;
        }
        uiScrollView.ResetPosition();
        ++index;
        // The next tick is scheduled before the new-marker scan, so the early return below does
        // not stop the chain.
        SetTimeout.Start(AddGrids,0.005f);

        // An item listed in CmdListener_6154.itemList gets the new marker; ClickItem takes it off
        // that list.
        foreach (ItemInfo temp in CmdListener_6154.itemList)
        {
            if (info.ID == temp.ID)
            {
                grid.IsShowNew = true;
                return;
            }
        }
    }

    /// <summary>
    /// Everything is hidden before a rebuild; AddGrids shows each reused cell again as it binds it.
    /// </summary>
    private void HideItemGrids()
    {
        foreach (ItemGrid item in itemGridList)
        {
            item.gameObject.SetActive(false);
        }
    }

    private void OnItemChange(BaseEvent be)
    {

    }

    /// <summary>
    /// Rebinds the current list onto existing cells in a single pass with no timer, clearing
    /// surplus cells and finding the selected cell again by ID; it never creates cells.
    /// </summary>
    private void ResetItemGridInfo()
    {
        int count = itemInfoList.Count;
        int ItemNum = itemGridList.Count;
        int lastinfoID = lastItemGrid != null && lastItemGrid.Info != null ? lastItemGrid.Info.ID : 0;
        for (int i = 0; i < ItemNum; ++i)
        {
            if (i < count)
            {
                ItemInfo info = itemInfoList[i];
                itemGridList[i].Info = info;
                if (lastinfoID == info.ID)
                {
                    lastItemGrid = itemGridList[i];
                }
            }
            else
            {
                itemGridList[i].Info = null;
            }
        }
        uiScrollView.ResetPosition();
    }

    /// <summary>
    /// Resets the pane to an empty state before UpdateSelect fills it.
    /// </summary>
    private void ClearSelect()
    {
        NameLabel.text = string.Empty;
        NumLabel.text = LanguageXml.GetLanguage("拥有 0 件");
        DescLabel.text = string.Empty;
        PriceLabel.text = "0";
        if (_ItemGrid != null)
        {
            _ItemGrid.Clear();
        }
    }

    private void UpdateSelect(ItemInfo info)
    {
        ClearSelect();
        // Name, description and price come from the config fetched by ID, while the quality color
        // comes from the item's own Conf.
        ItemConf conf = ItemManager.GetItemConf(info.ID);
        _SelectedItemInfo = info;
        _ItemGrid.Info = info;
        NameLabel.text = QualityColor.GetColorText(conf.Name, info.Conf.Quality);
        NumLabel.text = LanguageXml.GetLanguage("拥有 ") + info.Count.ToString() + LanguageXml.GetLanguage(" 件");
        DescLabel.text = conf.Desc;
        PriceLabel.text = conf.Price.ToString();

        // Selling depends only on the config's IsForSell flag.
        _SellBtn.enabled = _SellBC.enabled = conf.IsForSell;  //sell
        NguiUtil.SetGrey(_SellBtn.gameObject, !conf.IsForSell);

        bool enable = true;
        if (_ItemGrid.Info == null)
        {
            enable = false;
        }
        // Items with this use type keep the use button disabled and grey.
        if (info.Conf.UseType == ItemUseTypeDefine.ITEM_HIDE)   // usetype = 3,,,不显示按钮
        {
            enable = false;
        }
        //Use
        _UseBtn.enabled = _UseBC.enabled = enable;
        useTxt.text = conf.Type == MATERIAL_TYPE ? LanguageXml.GetLanguage("合成") : LanguageXml.GetLanguage("使用");
        NguiUtil.SetGrey(_UseBtn.gameObject, !enable);
    }

    private void ClickItem(GameObject go)
    {
        ItemGrid itemGrid = go.GetComponent<ItemGrid>();
        // Surplus cells carry no item, so clicks on them change nothing.
        if (itemGrid.Info != null)
        {
            // Unity's bool conversion, which is false for a cell that was destroyed.
            if (lastItemGrid)
            {
                lastItemGrid.Select = false; 
            }
            lastItemGrid = itemGrid; 
            lastItemGrid.Select = true;

            // Removing the item from the new list below keeps the marker off after later rebuilds.
            itemGrid.IsShowNew = false;
            UpdateSelect(lastItemGrid.Info);

            // every click delete itemInfo in array.

            foreach (ItemInfo temp in CmdListener_6154.itemList)
            {
                if (temp.ID == itemGrid.Info.ID)
                {
                    // The loop breaks right after Remove, since continuing a foreach over a list
                    // that has changed would throw.
                    CmdListener_6154.itemList.Remove(temp);
                    break;
                }
            }
        }
    }


    //comparator
    int SortList(ItemInfo info1, ItemInfo info2)
    {
            // Orders by config type ascending, then by item ID, so a 4001 item sorts before a 6022
            // item.
            if (info1.Conf.Type > info2.Conf.Type)
            {
                return 1;
            }
            else if (info1.Conf.Type < info2.Conf.Type)
            {
                return -1;
            }
            else
            {
                if (info1.ID > info2.ID)
                {
                    return 1;
                }
                else if (info1.ID < info2.ID)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
    }
}

/// <summary>
/// Shows one of two objects, normal or pressed, and raises a tab event when the normal object is
/// pressed.
/// </summary>
public class ItemBagTabButton : EventDispatcher
{
    private GameObject _NormalBtn;
    private GameObject _PressBtn;
    private int _Type;

    public ItemBagTabButton(GameObject normalBtn, GameObject pressBtn, int Type)
    {
        _NormalBtn = normalBtn;
        _PressBtn = pressBtn;

        _Type = Type;

        // Only the normal object listens, so pressing a tab that is already shown as pressed
        // raises nothing.
        UIEventListener.Get(normalBtn).onPress = ClickEvent;

        Pressed = false;
    }

    private void ClickEvent(GameObject go, bool isPressed)
    {
        // Dispatches on both press and release, because isPressed is not checked.
        DispatchEvent(new ItemBagBtnEvent(ItemBagBtnEvent.CLICK_BAG_TAB_BTN, _Type, this));
    }

    /// <summary>
    /// Write-only; the tab's state lives only in which of the two objects is active.
    /// </summary>
    public bool Pressed
    {
        set
        {
            if (value)
            {
                _NormalBtn.SetActive(false);
                _PressBtn.SetActive(true);
            }
            else
            {
                _NormalBtn.SetActive(true);
                _PressBtn.SetActive(false);
            }
        }
    }
}

/// <summary>
/// Carries the tab's value and the button that raised it, so the handler can press that button.
/// </summary>
public class ItemBagBtnEvent : BaseEvent
{
    public const string CLICK_BAG_TAB_BTN = "clickBagTabBtn";
    public int ItemType;
    public ItemBagTabButton obj;
    public ItemBagBtnEvent(string Type, int ItemType, ItemBagTabButton obj) : base(Type) 
    {
        this.ItemType = ItemType;
        this.obj = obj;
    }
}

public class ItemType
{
    public const uint HERO_PART = 2001;
    public const uint HERO_ITEM = 2003;
}

/// <summary>
/// These positions follow the TabBtns and itemUseTypeList order: 0 All, 1 gem, 2 material, 3
/// consumable.
/// </summary>
public class BagBtnType
{
    public static int ALL = 0;
    public static int JEWEL = 1;
    public static int MATERIAL = 2;
    public static int USE = 3;
}
