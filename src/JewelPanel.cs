/*
 * Drives a two-tab panel: the first tab sets jewels into a hero's equipment and merges them, and
 * the second tab is handed to an EquipFengLingPage object. ShowContent registers socket handlers
 * and starts a one-shot chain: hero list update, then bag item update, then equipment update, then
 * request 6179. The 6180 reply rebuilds jewelDict and the five per-type bag lists. Picking a hero
 * or an equipment funnels into showInsetAndCom, which asks 6160 for the equipment's slot contents,
 * and OnCmd_6161 draws them. Merging queues bag jewels into five slots, previews the added exp,
 * and sends their ServerIDs as 6167; OnCmd_6168 applies the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JewelPanel : AppModule {
	private const int jewelTipsId = 410111;//宝石tips ID
    private const int BAG_NUM_DEFULT = 15;//背包默认显示格子数量
    private const int EQUIP_NUM_DEFULT = 6;//侠客装备默认显示格子数量
    private const int EQUIP_JEWEL_NUM_DEFULT = 5;//装备镶嵌宝石默认显示数量
    private const float SCALE_RATE = 0.9f;
    /// <summary>
    /// Occupancy flags for the five merge slots, indexed by slot. getFirstComEmpty returns the
    /// lowest false entry, comJewelNum counts the true ones, and clearComPage resets all of them.
    /// </summary>
    private bool[] alreadyComNum = new bool[5] {false,false,false,false,false} ;
    /// <summary>
    /// Set from the digit in the inset slot's name when its merge button is clicked. It is later
    /// used to index equip.jewel_slots in OnCmd_6168 and is written into the 6167 request.
    /// </summary>
    private int targetComJewelPos = -1;//将要被合成的宝石位置
    private List<HeroInfo> heroList = new List<HeroInfo>();
    private List<EquipGrid> equipGridList = new List<EquipGrid>();
    /// <summary>
    /// Rebuilt on every 6161 reply with one entry per filled slot. getFirstEmptySlot sorts it in
    /// place to find a gap.
    /// </summary>
    private List<EquipJewelStatus> equipJewelStatus = new List<EquipJewelStatus>();
    private List<Transform> jewelInsetTranList = new List<Transform>();// 宝石镶嵌界面 5个宝石位置
    private List<Transform> jewelPlusBtnList = new List<Transform>();// 宝石镶嵌界面 5个宝石加号位置
    /// <summary>
    /// Keyed by inset slot index 0–4. Grids are created once per slot and then reused, so emptied
    /// slots are hidden rather than removed.
    /// </summary>
    private Dictionary<int, JewelGrid> jewelInsetGridDict = new Dictionary<int, JewelGrid>();
    private List<JewelGrid> jewelList = new List<JewelGrid>();
    private List<Transform> jewelComTranList = new List<Transform>();// 宝石合成界面 5个宝石位置
    private Dictionary<int, JewelGrid> jewelComGridDict = new Dictionary<int, JewelGrid>(); // 宝石合成界面 5个宝石 solt
    /// <summary>
    /// A slot can map to the same ServerID as another slot when one bag stack fills several slots.
    /// comJewelOK turns these repeats into counts.
    /// </summary>
    private Dictionary<int, int> JewelComChildDict = new Dictionary<int, int>();//祖册的所有子节点，solt，serverid
    /// <summary>
    /// Bag cells. showBagItem keeps at least BAG_NUM_DEFULT of them, and showBagItemInfo adds more
    /// when a type list is longer. Nothing here removes cells; unused ones only get a null Info.
    /// </summary>
    private List<ItemGrid> jewelGridList = new List<ItemGrid>();
    /// <summary>
    /// Keyed by ServerID. A 6180 reply replaces every entry, while a 6168 reply only overwrites the
    /// jewels it carries. The same dictionary object is also assigned to EquipManager.JewelDict.
    /// </summary>
    private Dictionary<int, JewelItemInfo> jewelDict = new Dictionary<int, JewelItemInfo>();
    /// <summary>
    /// The five lists are filled by sortJewelDict by stoneType. Their items' temp_jewelInBag
    /// counters go down as jewels are queued into merge slots and back up when the jewels are taken
    /// out. The bag view hides entries whose counter reaches 0.
    /// </summary>
    private List<JewelItemInfo> jewelWaiFangList = new List<JewelItemInfo>();
    private List<JewelItemInfo> jewelNeiFangList = new List<JewelItemInfo>();
    private List<JewelItemInfo> jewelShengMingList = new List<JewelItemInfo>();
    private List<JewelItemInfo> jewelWaiGongList = new List<JewelItemInfo>();
    private List<JewelItemInfo> jewelNeiGongList = new List<JewelItemInfo>();

    /// <summary>
    /// Chooses which sub-view showInsetAndCom shows. Equipment and hero selection set it to true,
    /// and a successful merge-button click sets it to false.
    /// </summary>
    private bool isJewelInsetPage = true;
    /// <summary>
    /// The first 6180 reply after this flips builds the hero list. Later replies only refresh the
    /// bag and the equipment.
    /// </summary>
    private bool isFirstOpen = true;

    /// <summary>
    /// Static, so the value is shared by every instance. OnShow writes the field directly, which
    /// resets the tab without going through the redrawing property.
    /// </summary>
    private static JewelShowPageType currentShowPage = JewelShowPageType.jewel_page;//默认宝石装备
    /// <summary>
    /// Assigning through this property redraws at once via showCurrentPage. The tab click handlers
    /// use it for that reason.
    /// </summary>
    private JewelShowPageType CurrentShowPage
    {
        get { return currentShowPage; }
        set
        {
            currentShowPage = value;
            showCurrentPage();
        }
    }
    Transform jewelPage;
    Transform fenglingPage;
    EquipFengLingPage fengLingClass;
    Transform jewelBtn;
    Transform fengLingBtn;
    UIButton buyBtn;
    /// <summary>
    /// Backing field of AddExp. It holds the exp that all queued merge jewels would add. Resetting
    /// it directly (as showInsetAndCom and OnCmd_6168 do) skips the label and bar refresh done by
    /// the setter.
    /// </summary>
    int addExp = 0;
    /// <summary>
    /// Set by the AddExp setter. onClickCom reads it to decide whether to ask for confirmation
    /// before sending.
    /// </summary>
    bool isExpFullOver = false;

    Transform jewelInset;
    Transform jewelCom;
    UIScrollView scrollView;
    UIGrid heroGrid;
    UIGrid equipGrid;
    UIGrid bagGrid;
    UIButton jewelInsetBtn;
    UIButton buttonCom;
    UIButton buttonFull;
    UIButton buttonComBack;//镶嵌界面

    Transform equipCenter;
    ItemGrid equipCenterGrid;
    UILabel equipName;

    Transform jewelCenter;
    JewelGrid jewelCenterGrid;
    UISlider barExp;
    UILabel expNum;

    ItemGrid BagClickGrid;//点击的宝石

    Dictionary<int, HeroGrid> heroGridDict;
    HeroGrid currentHeroGrid;
    HeroInfo currentHeroInfo;
    EquipGrid currentEquipGrid;
    EquipItemInfo currentEquipInfo;
    JewelItemInfo targetComJewelInfo;//合成界面要合成的宝石
    /// <summary>
    /// True only while a one-click inset request was sent for a hero whose grid showed a RedPoint.
    /// OnCmd_6161 consumes it to play a sound instead of sending 6179.
    /// </summary>
    bool isInsetOnce = false;
    /// <summary>
    /// Makes showJewelPageNow request an equipment refresh only when the tab was clicked, not when
    /// OnShow draws the page.
    /// </summary>
    bool isClickTag = false;
    bool refreshEquip = false;//装备信息更新时红点需要刷新

    /// <summary>
    /// Child names must match these paths, since Find returns null for a missing child and the
    /// chained GetComponent call then throws. The inset and merge slots must be named "jewel0" to
    /// "jewel4": several click handlers read the slot index from the character at position 5 of the
    /// parent's name.
    /// </summary>
    protected override void OnAwake()
    {
        this.isTryGC = true;
        this.isShowOpenEffect = true;
        this.isStopTracking = this.isHidePlayerWhenShow = true;
        CloseButton.AddCloseButton(transform, OnClosePanel, null);
        this.mask = transform.Find("mask");

        jewelPage = transform.Find("jewelPage");
        fenglingPage = transform.Find("fenglingPage");
        jewelBtn = transform.Find("tagGroup/baoshiPage");
        fengLingBtn = transform.Find("tagGroup/fenglingPage");
        fengLingClass = new EquipFengLingPage(fenglingPage, null);

        buyBtn = jewelPage.Find("buyBtn").GetComponent<UIButton>();

        jewelInset = jewelPage.Find("jewelInset");
        jewelCom = jewelPage.Find("jewelCom");
        scrollView = jewelPage.Find("jewelBag/scrollView").GetComponent<UIScrollView>();
        heroGrid = transform.Find("heroGrid").GetComponent<UIGrid>();
        equipGrid = transform.Find("equipGrid").GetComponent<UIGrid>();
        bagGrid = scrollView.transform.Find("Grid").GetComponent<UIGrid>();

        equipCenter = jewelInset.Find("equipIcon");
        equipName = jewelInset.Find("equipIcon/equipName").GetComponent<UILabel>();

        jewelCenter = jewelCom.Find("jewelCenter");
        barExp = jewelCenter.Find("Bar").GetComponent<UISlider>();
        expNum = jewelCenter.Find("expNum").GetComponent<UILabel>();

        GuideUtils.AddGuideInfo(jewelInset.Find("jewelInsetBtn").gameObject, 51201);
        jewelInsetBtn = jewelInset.Find("jewelInsetBtn").GetComponent<UIButton>();
        buttonCom = jewelCom.Find("buttonCom").GetComponent<UIButton>();
        buttonFull = jewelCom.Find("buttonFull").GetComponent<UIButton>();
        buttonComBack = jewelCom.Find("buttonComBack").GetComponent<UIButton>();


        for (int i = 0; i < EQUIP_JEWEL_NUM_DEFULT; i++)
        {
            // For i = 3 this finds "jewel3". Later, Substring(5, 1) of that name gives "3", so the
            // list index and the parsed name index agree.
            jewelInsetTranList.Add(jewelInset.Find("jewel" + i));
            jewelPlusBtnList.Add(jewelInset.Find("jewel" + i + "/plus"));
            jewelComTranList.Add(jewelCom.Find("jewel" + i));
            jewelInsetTranList[i].Find("typeLabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("宝石");
            jewelComTranList[i].Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("宝石");
        }

        for (int i = 0; i < jewelInsetTranList.Count; i++)
        {
            // Only the merge buttons and plus buttons are wired here. Jewel grid clicks are wired
            // when setInsetJewelOfIcon and addJewelToComPos create the grids.
            UIEventListener.Get(jewelInsetTranList[i].Find("comBtn").gameObject).onClick = onClickComInJewelBtn;
        }

        for (int i = 0; i < jewelPlusBtnList.Count; i++)
        {
            UIEventListener.Get(jewelPlusBtnList[i].gameObject).onClick = onClickJewelPlusBtn;
        }

        UIEventListener.Get(jewelBtn.gameObject).onClick = onClickJewelPage;
        UIEventListener.Get(fengLingBtn.gameObject).onClick = onClickFengLingPage;
        UIEventListener.Get(buyBtn.gameObject).onClick = onClickBuyBtn;
        UIEventListener.Get(jewelInsetBtn.gameObject).onClick = onClickOnceInset;
        UIEventListener.Get(buttonCom.gameObject).onClick = onClickCom;
        UIEventListener.Get(buttonComBack.gameObject).onClick = onClickComBack;
        UIEventListener.Get(buttonFull.gameObject).onClick = onClickComFull;

        // isJewelInsetPage starts true, so the panel opens on the inset view.
        jewelInset.gameObject.SetActive(isJewelInsetPage);
        jewelCom.gameObject.SetActive(!isJewelInsetPage);

        jewelPage.Find("jewelInset/jewel0/comBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("合成");
        jewelPage.Find("jewelInset/jewel1/comBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("合成");
        jewelPage.Find("jewelInset/jewel2/comBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("合成");
        jewelPage.Find("jewelInset/jewel3/comBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("合成");
        jewelPage.Find("jewelInset/jewel4/comBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("合成");
        jewelPage.Find("jewelInset/jewelInsetBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键镶嵌");
        jewelPage.Find("buyBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("购买");
        jewelPage.Find("jewelCom/buttonFull/name").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键填满");
    }


    /// <summary>
    /// Resets the tab to the jewel page on every show. Because isClickTag is false here,
    /// showJewelPageNow does not request an equipment refresh; the update chain in ShowContent
    /// covers that.
    /// </summary>
    protected override void OnShow()
    {
        currentShowPage = JewelShowPageType.jewel_page;
        ShowContent();
    }

    protected override void OnHide()
    {
        // Only the module-hide listener is removed here. The socket handlers and the EquipUpdate
        // listener are removed in OnDestroy.
        ModuleManager.RemoveEventListener("hide", OnModuleHide);
        base.OnHide();
    }

    /// <summary>
    /// Socket handlers are registered before HeroManager.UpdateList starts the update chain, so
    /// they are in place before any reply from that chain is handled.
    /// </summary>
    public void ShowContent()
    {
        SocketManager.AddCmdListener(6166u, OnCmd_6166);//镶嵌
        SocketManager.AddCmdListener(6170u, OnCmd_6170);
        SocketManager.AddCmdListener(6168u, OnCmd_6168);//合成
        SocketManager.AddCmdListener(6161u, OnCmd_6161);
        SocketManager.AddCmdListener(6180u, OnCmd_6180);

        showCurrentPage();
        ModuleManager.AddEventListener("hide", OnModuleHide);
        // First link of the chain. Each handler removes its own listener and adds the next one, so
        // a call to ShowContent walks hero, item, then equipment updates once.
        HeroManager.AddEventListener("update", OnHeroUpdate);
        HeroManager.UpdateList();
    }

    /// <summary>
    /// When the store module opened by the buy button closes, the current equipment is clicked
    /// again, which re-requests its slot contents.
    /// </summary>
    private void OnModuleHide(BaseEvent be)
    {
        ModuleEvent me = (ModuleEvent)be;
        if (me.moduleType == ModuleEnum.UI_STORE)
        {
            if (currentEquipGrid != null) OnEquipClick(currentEquipGrid.gameObject);
        }
    }

    //显示当前的Page
    private void showCurrentPage()
    {
        // Dispatches on the static field. Any value other than the two listed cases draws nothing.
        switch (currentShowPage)
        {
            case JewelShowPageType.jewel_page:
                showJewelPageNow();
                break;
            case JewelShowPageType.fengling_page:
                showFengLingPageNow();
                break;
        }
    }

    /// <summary>
    /// isClickTag must be set before the property assignment, because the assignment runs
    /// showJewelPageNow, which reads and clears the flag.
    /// </summary>
    private void onClickJewelPage(GameObject obj)
    {
        isClickTag = true;
        CurrentShowPage = JewelShowPageType.jewel_page;
    }

    /// <summary>
    /// Swaps the normal and selected children of both tab buttons so the jewel tab appears
    /// selected. changeFengLingTag does the reverse.
    /// </summary>
    private void chengeJewelTag()
    {
        jewelBtn.Find("normal").gameObject.SetActive(false);
        jewelBtn.Find("select").gameObject.SetActive(true);
        fengLingBtn.Find("normal").gameObject.SetActive(true);
        fengLingBtn.Find("select").gameObject.SetActive(false);
    }
    /// <summary>
    /// Goes through the property, so showFengLingPageNow runs at once and clears all red points.
    /// </summary>
    private void onClickFengLingPage(GameObject obj)
    {
        CurrentShowPage = JewelShowPageType.fengling_page;
    }

    private void onClickBuyBtn(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_STORE);
    }

    private void changeFengLingTag()
    {
        jewelBtn.Find("normal").gameObject.SetActive(true);
        jewelBtn.Find("select").gameObject.SetActive(false);
        fengLingBtn.Find("normal").gameObject.SetActive(false);
        fengLingBtn.Find("select").gameObject.SetActive(true);
    }

    //显示宝石装备界面
    private void showJewelPageNow()
    {
        // The equipment grid belongs to the jewel tab and is shown again here, after
        // showFengLingPageNow hid it.
        chengeJewelTag();
        equipGrid.gameObject.SetActive(true);
        jewelPage.gameObject.SetActive(true);
        fenglingPage.gameObject.SetActive(false);
        fengLingClass.OnHide();

        equipGrid.Reposition();
        if (isClickTag == true)
        {
            isClickTag = false;
            upDateEquipDate();
        }
    }

    //显示风灵界面
    private void showFengLingPageNow()
    {
        // The jewel page is hidden and the other page's content is refreshed before it is shown.
        // The red points, which belong to the jewel tab, are then cleared.
        changeFengLingTag();
        equipGrid.gameObject.SetActive(false);
        jewelPage.gameObject.SetActive(false);
        fenglingPage.gameObject.SetActive(true);

        fengLingClass.refreshInfo();
        fengLingClass.OnShow();

        clearRedPoint();
    }

    /// <summary>
    /// OnDestroy is called explicitly before Hide, so closing through this button removes the
    /// socket and equipment listeners.
    /// </summary>
    private void OnClosePanel()
    {
        OnDestroy();
        Hide();
    }

    /// <summary>
    /// Removes the same five socket handlers ShowContent added, plus the EquipUpdate listener added
    /// in onItemUpdate.
    /// </summary>
    protected override void OnDestroy()
    {
        SocketManager.RemoveCmdListener(6166u, OnCmd_6166);
        SocketManager.RemoveCmdListener(6170u, OnCmd_6170);
        SocketManager.RemoveCmdListener(6161u, OnCmd_6161);
        SocketManager.RemoveCmdListener(6180u, OnCmd_6180);
        SocketManager.RemoveCmdListener(6168u, OnCmd_6168);

        EquipManager.RemoveEventListener("EquipUpdate", OnEquipUpdate);
        fengLingClass.OnHide();
        base.OnDestroy();
    }

    //武将信息有更新
    private void OnHeroUpdate(BaseEvent e)
    {
        // Removing this listener first keeps later hero updates from restarting the chain.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        ItemManager.AddEventListener("ItemUpdate", onItemUpdate);
        ItemManager.UpdateList(ItemEnum.BAG);
    }

    /// <summary>
    /// Registers the EquipUpdate listener that stays active until OnDestroy. Later UpdateEquip
    /// calls from upDateEquipDate also land in OnEquipUpdate.
    /// </summary>
    private void onItemUpdate(BaseEvent e)
    {
        ItemManager.RemoveEventListener("ItemUpdate", onItemUpdate);
        EquipManager.AddEventListener("EquipUpdate",OnEquipUpdate);
        EquipManager.UpdateEquip();
    }

    /// <summary>
    /// Two paths share one listener. After upDateEquipDate has set refreshEquip, the next equipment
    /// update only redraws red points. Any other equipment update sends 6179 instead.
    /// </summary>
    private void OnEquipUpdate(BaseEvent e)
    {
        if (refreshEquip == true)
        {
            refreshEquip = false;
            showRedPoint();
        }
        else
        {
            SocketManager.Send(6179u, new object[0]);
        }
    }

    /// <summary>
    /// Reads a count, then that many jewel records. A repeated ServerID replaces the earlier
    /// record, so the last one wins. Per-type lists are rebuilt only after the dictionary is
    /// complete. The first reply builds the hero list; that selection cascade reaches
    /// showInsetAndCom and draws everything. Later replies redraw the bag and call upDateEquipDate,
    /// which routes the next equipment update to showRedPoint.
    /// </summary>
    private void OnCmd_6180(BaseEvent e)
    {
        ByteArray data = (e as SocketEvent).Data;
        Int32 num = (Int32)data.ReadUnsignedInt();
        jewelDict.Clear();
        for (UInt32 i = 0; i < num; i++)
        {
            JewelItemInfo jii = new JewelItemInfo(data);
            if (jewelDict.ContainsKey(jii.ServerID))
            {
                jewelDict.Remove(jii.ServerID);
            }
            jewelDict.Add(jii.ServerID, jii);
        }

        EquipManager.JewelDict = jewelDict;//为强化提供数据
        sortJewelDict();

        if (isFirstOpen == true)
        {
            isFirstOpen = false;
            UpdateXiakeList(true);
        }
        else
        {
            showBagItem();
            upDateEquipDate();
        }
    }

    //镶嵌界面 装备镶嵌情况 6161
    private void OnCmd_6161(BaseEvent e)
    {
        // Each record is a jewel, one flag byte and a slot index. A flag byte of 0 gives upFlag
        // true, and any other value gives false. All inset grids are hidden first, so slots
        // missing from the reply appear empty. Every index must be 0–4, because it indexes
        // jewelInsetTranList.
        ByteArray data = (e as SocketEvent).Data;
        Int32 num = (Int32)data.ReadUnsignedInt();
        equipJewelStatus.Clear();
        clearInsetPage();
        if (num > 0)
        {
            for (int i = 0; i < num; i++)
            {
                EquipJewelStatus ejs = new EquipJewelStatus();
                JewelItemInfo jii = new JewelItemInfo(data);
                bool upFlag = data.ReadUnsignedByte() > 0 ? false : true;
                Int32 index = (Int32)data.ReadUnsignedInt();
                ejs.jewelInfo = jii;
                ejs.upFlag = upFlag;
                ejs.index = index;
                equipJewelStatus.Add(ejs);
            }
            foreach (EquipJewelStatus ejs in equipJewelStatus)
            {
                setInsetJewelOfIcon(jewelInsetTranList[ejs.index], ejs);
            }
        }

        // A one-click inset reply is consumed here and ends with a sound. Any other slot update
        // sends 6179.
        if (isInsetOnce == true)//一键镶嵌
        {
            isInsetOnce = false;
            SingletonInstance<SoundManager>.Instance.Play(204004, false, 0.0f, 0.0f, null, false, false, 2);
        }
        else
        {
            SocketManager.Send(6179u, new object[0]);
        }
    }

    //镶嵌界面 镶嵌得到宝石结果 6166
    private void OnCmd_6166(BaseEvent e)
    {
        // The reply holds an operation byte, the equipment, then the jewel. For operation 0, the
        // effect slot is computed from equipJewelStatus as it stood before this reply, so it is
        // the gap the new jewel filled. For operation 1, the inset grid holding that ServerID is
        // hidden.
        SocketEvent se = (SocketEvent)e;
        ByteArray data = se.Data;

        Int32 stoneOpt = (Int32)data.ReadUnsignedByte();

        EquipItemInfo equip = new EquipItemInfo(data);
        JewelItemInfo jii = new JewelItemInfo(data);
        if (stoneOpt == 0)//0镶嵌
        {
            int index = getFirstEmptySlot();
            SingletonInstance<SoundManager>.Instance.Play(204004, false, 0.0f, 0.0f, null, false, false, 2);
            ShowBaoshiEffect(stoneOpt, index, jii);
        }
        else if (stoneOpt == 1)//1卸载
        {
            foreach (int i in jewelInsetGridDict.Keys)
            {
                if (jewelInsetGridDict[i].Info.ServerID == jii.ServerID)
                {
                    jewelInsetGridDict[i].gameObject.SetActive(false);
                }
            }
        }
        EquipManager.changeEquip(equip);
        // Passing false keeps the name and icon as they are and only re-sends 6160. The 6161 reply
        // then redraws the slots.
        showInsetPageInfo(false);
    }

    //镶嵌界面 6170镶嵌卸载失败返回
    private void OnCmd_6170(BaseEvent e)
    {
        // Operation codes here are 1, 2 and 3, unlike the 0/1 byte in 6166. An unlisted operation
        // or reason leaves failstr empty, and the empty popup is still shown.
        SocketEvent se = (SocketEvent)e;
        ByteArray data = se.Data;
        UInt32 stoneOpt = data.ReadUnsignedInt();
        UInt32 failReason = data.ReadUnsignedInt();

        string failstr = "";
        if (stoneOpt == 1)//0镶嵌==>1镶嵌
        {
            switch (failReason)
            {
                case 1: failstr = LanguageXml.GetLanguage("嵌入装备ID错误"); break;
                case 2: failstr = LanguageXml.GetLanguage("嵌入槽位已经满了"); break;
                case 3: failstr = LanguageXml.GetLanguage("嵌入的宝石ID出错"); break;
            }
        }
        if (stoneOpt == 2)//1卸载==>2卸载
        {
            switch (failReason)
            {
                case 1: failstr = LanguageXml.GetLanguage("卸下槽位指定错误"); break;
                case 2: failstr = LanguageXml.GetLanguage("卸下装备ID错误"); break;
                case 3: failstr = LanguageXml.GetLanguage("卸下槽位是空的"); break;
                case 4: failstr = LanguageXml.GetLanguage("卸下宝石道具ID错误"); break;
            }
        }
        if (stoneOpt == 3)//2合成==>3合成
        {
            switch (failReason)//合成失败
            {
                case 1: failstr = LanguageXml.GetLanguage("合成宝石道具ID错误"); break;
                case 2: failstr = LanguageXml.GetLanguage("宝石等级已经达到最高"); break;
                case 3: failstr = LanguageXml.GetLanguage("宝石数目不对"); break;
                case 4: failstr = LanguageXml.GetLanguage("新生成的ID有错误"); break;
                case 5: failstr = LanguageXml.GetLanguage("合并的装备的ID错误"); break;
                case 6: failstr = LanguageXml.GetLanguage("指定的错位是空的"); break;
            }
        }
        PopGetItem.ShowSimplePop(failstr, 1.5f);
    }

    //合成宝石返回
    private void OnCmd_6168(BaseEvent e)
    {
        // The reply holds the equipment, a count, then jewel records. The record whose ServerID
        // equals the equipment's entry at targetComJewelPos becomes the new merge target. The
        // local jewelList hides the field of the same name.
        SocketEvent se = (SocketEvent)e;
        ByteArray data = se.Data;
        EquipItemInfo equip = new EquipItemInfo(data);
        Int32 num = (Int32)data.ReadUnsignedInt();
        List<JewelItemInfo> jewelList = new List<JewelItemInfo>();
        for (int i = 0; i < num; i++)
        {
            JewelItemInfo jii = new JewelItemInfo(data);
            jewelList.Add(jii);
        }

        playerComEffect();
        //账户更新
        for (int i = 0; i < jewelList.Count; i++)
        {
            if (jewelDict.ContainsKey(jewelList[i].ServerID))
            {
                jewelDict.Remove(jewelList[i].ServerID);
            }
            jewelDict.Add(jewelList[i].ServerID, jewelList[i]);
            if (jewelList[i].ServerID == equip.jewel_slots[targetComJewelPos])
            {//要合成的宝石
                targetComJewelInfo = jewelList[i];
            }
        }
        // The slot mapping is cleared before showComPageInfo, because clearComPage refunds bag
        // counts for every mapped slot. The jewels used by the merge are gone and must not be
        // counted back.
        JewelComChildDict.Clear();
        EquipManager.changeEquip(equip);
        addExp = 0;
        showComPageInfo();
        // Re-requests the slot contents, so the inset view matches the merged jewel.
        SocketManager.Send(6160u, new object[]{currentEquipInfo.ServerID});
    }

    //显示镶嵌情况之icon
    private void setInsetJewelOfIcon(Transform place, EquipJewelStatus ejs)
    {
        // Reuses the slot's grid if one exists. Otherwise it creates one under the slot transform,
        // so onClickRemoveJewel can read the index from the parent name. ChangeUp marks whether
        // the bag holds a jewel this one could absorb.
        if (jewelInsetGridDict.ContainsKey(ejs.index))
        {
            jewelInsetGridDict[ejs.index].gameObject.SetActive(true);
            jewelInsetGridDict[ejs.index].Info = ejs.jewelInfo;
            jewelInsetGridDict[ejs.index].ChangeUp = isJewelCom(ejs.jewelInfo);
            jewelInsetGridDict[ejs.index].Label = "";
            jewelInsetGridDict[ejs.index].Solt = ejs.index;
        }
        else
        {
            JewelGrid jg = JewelGrid.GetJewelGrid();
            jg.transform.parent = place;
            jg.transform.localScale *= SCALE_RATE;
            jg.transform.localPosition = Vector3.zero;
            NguiUtil.BringToTop(place.gameObject,jg.gameObject);
            jg.Info = ejs.jewelInfo;
            jg.ChangeUp = isJewelCom(ejs.jewelInfo);
            jg.Label = "";
            jg.Solt = ejs.index;
            jewelInsetGridDict.Add(ejs.index, jg);
            UIEventListener.Get(jg.gameObject).onClick = onClickRemoveJewel;
        }
    }

    //更新武将列表
    private void UpdateXiakeList(bool reset = false)
    {
        // Returns early while the panel is hidden. Only heroes with Index > 0 are listed, and each
        // HeroID must be unique or the dictionary Add throws. The first sorted hero and its first
        // equipment are selected, and SetCurrentInfo then draws the equipment grid and the inset
        // view.
        if (IsHide) return;
        heroGridDict = new Dictionary<int, HeroGrid>();
        heroList = new List<HeroInfo>();

        foreach (HeroInfo hInfo in HeroManager.GetList())//添加武将信息
        {
            if (hInfo.Index > 0)
            {
                hInfo.addEquip2Me(EquipManager.GetList());
                heroList.Add(hInfo);
            }
        }
        heroList.Sort(SortInfoList);

        CheckCardNum(heroGrid, heroList.Count);
        for (int i = 0; i < heroList.Count; i++)
        {
            HeroInfo hInfo = heroList[i];
            HeroGrid hGrid = CommonUtil.GetComponent<HeroGrid>(heroGrid.GetChild(i));
            hGrid.Info = hInfo;
            heroGridDict.Add(hInfo.HeroID, hGrid);
        }
        SetCurrentInfo(heroList[0], heroList[0].EquipList.Count <= 0 ? null : heroList[0].EquipList[0]);

        currentHeroGrid = CommonUtil.GetComponent<HeroGrid>(heroGrid.GetChild(0));
        currentHeroGrid.Select = true;
    }

    //显示武将信息
    private void CheckCardNum(UIGrid grid, int numChildren)
    {
        // Grows or shrinks the grid to numChildren cells, removing from the front. With 3 cells
        // and 5 heroes, two cells are added; with 7 cells, two are removed.
        int iAdd = numChildren - grid.GetChildList().Count;
        for (; iAdd > 0; iAdd--)
        {
            HeroGrid hGrid = HeroGrid.GetHeroGrid();
            hGrid.Clear(true);
            grid.AddChild(hGrid.transform);
            hGrid.transform.localScale = Vector3.one * SCALE_RATE;
            NguiUtil.BringToTop(grid.gameObject, hGrid.gameObject);
            UIEventListener.Get(hGrid.gameObject).onClick = OnHeroClick;
        }

        for (; iAdd < 0; iAdd++)
        {
            Transform t = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, t);
        }
    }

    //显示当前镶嵌这个E界面所需要的数据
    private void SetCurrentInfo(HeroInfo hInfo = null, EquipItemInfo equipInfo = null)
    {
        // Always switches to the inset view, so choosing a hero or equipment discards any merge in
        // progress; clearComPage refunds its queued jewels.
        currentHeroInfo = hInfo;
        currentEquipInfo = equipInfo;

        showEquipIcon();
        isJewelInsetPage = true;
        showInsetAndCom();

    }

    /// <summary>
    /// Clears every existing cell, then refills them in order, creating cells when the hero has
    /// more equipment than cells. Cells are padded to EQUIP_NUM_DEFULT with empty ones. The cell
    /// whose Info.ID matches the current equipment is selected, falling back to cell 0, and
    /// clicked. A hero with no equipment leaves the cells cleared and selects nothing.
    /// </summary>
    private void showEquipIcon()
    {
        hideEquipList();
        
        if (currentHeroInfo.EquipList != null && currentHeroInfo.EquipList.Count > 0)
        {
            for (int i = 0; i < currentHeroInfo.EquipList.Count; i++)
            {
                if (equipGridList.Count > i)
                {
                    equipGridList[i].gameObject.SetActive(true);
                    equipGridList[i].Info = currentHeroInfo.EquipList[i];
                }
                else
                {
                    EquipGrid equipIconGrid = EquipGrid.GetEquipGrid();
                    equipIconGrid.Clear();
                    equipIconGrid.Info = currentHeroInfo.EquipList[i];
                    equipGrid.AddChild(equipIconGrid.transform);
                    equipIconGrid.transform.localScale = Vector3.one * SCALE_RATE;

                    NguiUtil.BringToTop(transform.gameObject, equipIconGrid.gameObject);
                    UIEventListener.Get(equipIconGrid.gameObject).onClick = OnEquipClick;
                    equipGridList.Add(equipIconGrid);
                }
            }
            if (equipGridList.Count < EQUIP_NUM_DEFULT)
            {
                int missingNum = EQUIP_NUM_DEFULT - equipGridList.Count;
                for (int i = 0; i < missingNum; i++)
                {
                    EquipGrid equipIconGrid = EquipGrid.GetEquipGrid();
                    equipIconGrid.Clear();
                    equipGrid.AddChild(equipIconGrid.transform);
                    equipIconGrid.transform.localScale = Vector3.one * SCALE_RATE;

                    NguiUtil.BringToTop(equipGrid.gameObject, equipIconGrid.gameObject);
                    UIEventListener.Get(equipIconGrid.gameObject).onClick = OnEquipClick;
                    equipGridList.Add(equipIconGrid);
                }
            }
            
            int currEquipGridIndex = 0;
            if (currentEquipInfo != null)
            {
                for (int i = 0; i < equipGridList.Count; i++)
                {
                    if (equipGridList[i].Info != null && equipGridList[i].Info.ID == currentEquipInfo.ID)
                    {
                        currEquipGridIndex = i;
                        currentEquipGrid = equipGridList[i];
                        currentEquipGrid.Select = true;
                        break;
                    }
                }
            }
            if (equipGridList.Count > 0)
                OnEquipClick(equipGridList[currEquipGridIndex].gameObject);
        }
        
    }

    //展示背包宝石
    private void showBagItem()
    {
        // Keeps at least BAG_NUM_DEFULT cells, clears them, then picks the jewel list by the last
        // digit of the equipment ID. For example, an ID ending in 3 shows jewelWaiGongList, and
        // digits 2 and 5 share jewelShengMingList. Digits 6–9 only log, leaving the bag empty.
        if (jewelGridList == null)
        {
            return;
        }
        if (jewelGridList.Count < BAG_NUM_DEFULT)
        {
            for (int i = jewelGridList.Count; i < BAG_NUM_DEFULT; i++)
            {
                ItemGrid ig = ItemGrid.GetItemGrid();
                bagGrid.AddChild(ig.transform);
                ig.transform.localScale = Vector3.one * SCALE_RATE;
                NguiUtil.BringToTop(scrollView.gameObject, ig.gameObject);
                UIEventListener.Get(ig.gameObject).onClick = OnBagItemClick;
                jewelGridList.Add(ig);
            }
        }

        hideBagJewelList();
        if (currentEquipInfo != null)
        {
            switch (currentEquipInfo.ID % 10)
            {
                case 0://武器:外攻
                    showBagItemInfo(jewelWaiFangList);
                    break;
                case 1://头饰:内攻
                    showBagItemInfo(jewelNeiFangList);
                    break;
                case 2://衣服:生命
                    showBagItemInfo(jewelShengMingList);
                    break;
                case 3://腰部:外功
                    showBagItemInfo(jewelWaiGongList);
                    break;
                case 4://鞋子:内功
                    showBagItemInfo(jewelNeiGongList);
                    break;
                case 5://项链:生命
                    showBagItemInfo(jewelShengMingList);
                    break;
                default:
                    Debug.Log(LanguageXml.GetLanguage("装备ID错误！"));
                    break;
            }
        }
    }

    //展示镶嵌装备背包的宝石信息
    private void showBagItemInfo(List<JewelItemInfo> jewelInfoList)
    {
        // Fills cells in list order, and the label shows the preview count temp_jewelInBag. Cells
        // past the list stay empty from hideBagJewelList, and extra cells are created when the
        // list is longer than the cells.
        List<JewelItemInfo> nonZeroJewelList = removeZeroItem(jewelInfoList);
        if (nonZeroJewelList.Count == 0)
        {
            hideBagJewelList();
        }
        else
        {
            int num = Mathf.Min(nonZeroJewelList.Count, jewelGridList.Count);
            for (int j = 0; j < num; j++)
            {
                jewelGridList[j].Info = nonZeroJewelList[j];
                jewelGridList[j].Label = nonZeroJewelList[j].temp_jewelInBag+"";
            }
            if (nonZeroJewelList.Count > jewelGridList.Count)
            {
                int tempLength = jewelGridList.Count;
                for (int k = tempLength; k < nonZeroJewelList.Count; k++)
                {
                    ItemGrid ig = ItemGrid.GetItemGrid();
                    ig.Clear();
                    ig.Info = nonZeroJewelList[k];
                    ig.Label = nonZeroJewelList[k].temp_jewelInBag + "";
                    bagGrid.AddChild(ig.transform);
                    ig.transform.localScale = Vector3.one * SCALE_RATE;
                    NguiUtil.BringToTop(scrollView.gameObject, ig.gameObject);
                    UIEventListener.Get(ig.gameObject).onClick = OnBagItemClick;
                    jewelGridList.Add(ig);
                }
            }
        }

    }

    //移除宝石数量为0的宝石
    private List<JewelItemInfo> removeZeroItem(List<JewelItemInfo> jewelList)
    {
        //跳过为0的宝石
        List<JewelItemInfo> nonZeroJewelList = new List<JewelItemInfo>();
        // Filters on the preview counter, not jewel_inBag. A stack whose jewels have all been
        // queued into merge slots disappears from the bag until one is taken out.
        for (int i = 0; i < jewelList.Count; i++)
        {
            if (jewelList[i].temp_jewelInBag > 0)
            {
                nonZeroJewelList.Add(jewelList[i]);
            }
        }
        return nonZeroJewelList;
    }

    //显示镶嵌或者合成
    private void showInsetAndCom()
    {
        // The inset branch resets the exp preview, and clearComPage refunds any queued jewels
        // before the merge view is hidden. The merge branch draws the target jewel held in
        // targetComJewelInfo.
        if (isJewelInsetPage)//镶嵌宝石
        {
            addExp = 0;
            expNum.text = "";
            clearComPage();
            jewelCom.gameObject.SetActive(false);
            jewelInset.gameObject.SetActive(true);
            showInsetPageInfo();
        }
        else//合成宝石
        {
            jewelInset.gameObject.SetActive(false);
            jewelCom.gameObject.SetActive(true);
            showComPageInfo();
        }
    }

    //显示当前装备镶嵌
    private void showInsetPageInfo(bool isClear = true)
    {
        // isClear true redraws the equipment name and icon and hides the slots. In both cases 6160
        // is sent, and its 6161 reply redraws the slots. With no equipment, nothing is requested
        // and the page is emptied.
        if (currentEquipInfo != null)
        {
            if (isClear)
            {
                clearInsetPage();
                EquipManager.setEquipQualityName(equipName, currentEquipInfo.Conf.Name, currentEquipInfo.upgrade_level);
                setCurrEqpOfIcon();
            }
            SocketManager.Send(6160u, new object[] { currentEquipInfo.ServerID });
        }
        else
        {
            if (equipCenterGrid != null)
            {
                equipName.text = "";
                equipCenterGrid.Clear();
            }
            clearInsetPage();
        }
    }

    //合成界面
    private void showComPageInfo()
    {
        // Draws nothing without a target jewel. The bar is current exp over the config total: for
        // example, 30 of 120 gives 0.25. An ID whose last two digits are 10 counts as max level
        // and hides the exp number. currentEquipInfo must be set, since its attribute name labels
        // every slot.
        clearComPage();
        if (targetComJewelInfo != null)
        {
            string tempComPro = EquipManager.getEquipAttributeName(currentEquipInfo.ID).Replace(LanguageXml.GetLanguage("："), "");
            for (int i = 0; i < EQUIP_JEWEL_NUM_DEFULT; i++)
            {
                jewelComTranList[i].Find("typeLabel").GetComponent<UILabel>().text = tempComPro;
            }
            jewelCenter.Find("typeLabel").GetComponent<UILabel>().text = tempComPro;

            if (jewelCenterGrid != null)
            {
                jewelCenterGrid.Info = targetComJewelInfo;
            }
            else
            {
                jewelCenterGrid = JewelGrid.GetJewelGrid();
                jewelCenterGrid.transform.parent = jewelCenter;
                jewelCenterGrid.transform.localScale *= SCALE_RATE;
                jewelCenterGrid.transform.localPosition = Vector3.zero;
                NguiUtil.BringToTop(jewelCenter.gameObject, jewelCenterGrid.gameObject);
                jewelCenterGrid.Info = targetComJewelInfo;
            }
            jewelCenterGrid.Label = "";
            jewelCenterGrid.isShowExp(false);
            Stone jewelConfig = ConfigManager.Instance.getStoneByID(targetComJewelInfo.ID);
            barExp.value = targetComJewelInfo.exp * 1.0f / (jewelConfig.totalExp * 1.0f);

            if (targetComJewelInfo.ID % 100 == 10)//满级展示
            {
                expNum.text = "";
            }
            else
            {
                expNum.text = targetComJewelInfo.exp + "";
            }
            jewelCenterGrid.gameObject.SetActive(true);
        }
    }

    //做icon装备信息和属性
    private void setCurrEqpOfIcon()
    {
        // Uses the part of the attribute name before the Split.SPLIT_4 separator for the five slot
        // labels. The center icon is rebuilt only when it shows a different ServerID, which avoids
        // clearing it on each refresh.
        if (currentEquipInfo != null)
        {
            string tempComPro = EquipManager.getEquipAttributeName(currentEquipInfo.ID).Split(Split.SPLIT_4)[0];
            for (int i = 0; i < EQUIP_JEWEL_NUM_DEFULT; i++)
            {
                jewelInsetTranList[i].Find("typeLabel").GetComponent<UILabel>().text = tempComPro + LanguageXml.GetLanguage("宝石");
            }
            if (equipCenterGrid != null)
            {
                if (equipCenterGrid.Info == null || equipCenterGrid.Info.ServerID != currentEquipInfo.ServerID)
                {
                    equipCenterGrid.Clear();
                    equipCenterGrid.Info = currentEquipInfo;
                    equipCenterGrid.Label = "";
                }
            }
            else
            {
                equipCenterGrid = ItemGrid.GetItemGrid();
                equipCenterGrid.transform.parent = equipCenter;
                equipCenterGrid.transform.localScale *= SCALE_RATE;
                equipCenterGrid.transform.localPosition = Vector3.zero;
                NguiUtil.BringToTop(equipCenter.gameObject, equipCenterGrid.gameObject);
                equipCenterGrid.Info = currentEquipInfo;
                equipCenterGrid.Label = "";
            }
        }
    }

    //点击侠客
    private void OnHeroClick(GameObject obj)
    {
        // Clicking the already selected hero does nothing. The new hero keeps the selected
        // equipment position when it has equipment there. Otherwise it falls back to its first
        // equipment, or to null when it has one or none. upDateEquipDate then refreshes the red
        // points for the new hero. currentHeroGrid must already be set.
        HeroGrid hGrid = obj.GetComponent<HeroGrid>();
        if (hGrid.Info != null)
        {
            if (currentHeroInfo != null && hGrid.Info.HeroID == currentHeroInfo.HeroID)
                return;
            hGrid.Info.addEquip2Me(EquipManager.GetList());//一定放在Select = true;之前.
            currentHeroGrid.Select = false;
            currentHeroGrid = hGrid;
            currentHeroGrid.Select = true;
            currentHeroInfo = hGrid.Info;

            if (currentEquipInfo != null)
            {
                bool equipExist = false;
                int pos = EquipManager.getEquipPos(currentEquipInfo.ID);
                for (int 	i = 0; i < hGrid.Info.EquipList.Count; i++)
                {
                    if (hGrid.Info.EquipList[i] != null && EquipManager.getEquipPos(hGrid.Info.EquipList[i].ID) == pos)
                    {
                        currentEquipInfo = hGrid.Info.EquipList[i];
                        equipExist = true;
                        break;
                    }
                }
                if (!equipExist)
                {
                    currentEquipInfo = hGrid.Info.EquipList.Count <= 1 ? null : hGrid.Info.EquipList[0];
                }
                SetCurrentInfo(currentHeroInfo, currentEquipInfo);
            }
            else
            {
                currentEquipInfo = hGrid.Info.EquipList.Count <= 1 ? null : hGrid.Info.EquipList[0];
                SetCurrentInfo(currentHeroInfo, currentEquipInfo);
            }

            upDateEquipDate();
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("选择侠客出错！"));
        }
    }

    //点击装备
    private void OnEquipClick(GameObject obj)
    {
        // Cells with no equipment only log. A valid click moves the selection and returns to the
        // inset view.
        EquipGrid eGrid = obj.GetComponent<EquipGrid>();
        if (eGrid.Info != null)
        {
            if (currentEquipGrid != null)
                currentEquipGrid.Select = false;
            currentEquipGrid = eGrid;
            currentEquipInfo = eGrid.Info;
            currentEquipGrid.Select = true;
            isJewelInsetPage = true;
            showInsetAndCom();
        }
        else
            Debug.Log(LanguageXml.GetLanguage("装备信息是空的！"));
    }

    //点击背包宝石
    private void OnBagItemClick(GameObject obj)
    {
        // Does nothing for empty cells or a zero preview count. On the inset view it sends 6164
        // with the equipment ServerID, slot and jewel ServerID. A slot of 5 means all five are
        // filled. On the merge view the jewel goes into the lowest free merge slot, but only if
        // its Conf.ID is not above the target's.
        BagClickGrid = obj.GetComponent<ItemGrid>();
        if (BagClickGrid.Info == null)
            return;
        JewelItemInfo jewel = BagClickGrid.Info as JewelItemInfo;
        if (jewel.temp_jewelInBag > 0)
        {
            if (isJewelInsetPage == true)//在镶嵌界面
            {
                int id = currentEquipInfo.ServerID;//装备的serverID 
                int pos = getFirstEmptySlot();//镶嵌的槽位solt
                int stone = jewel.ServerID;//宝石的serverID

                if (pos < EQUIP_JEWEL_NUM_DEFULT)
                {
                    SocketManager.Send(6164u,new object[]{id,pos,stone});
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("镶嵌位置已满！"), 1.5f);
                }
            }
            else//在合成界面
            {
                if ( jewel.temp_jewelInBag>0  )
                {
                    if (jewel.Conf.ID > targetComJewelInfo.Conf.ID)
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("宝石等级不符！"), 1.5f);
                        return;
                    }
                //先进行合成，然后刷新背包宝石
                    int solt = getFirstComEmpty();
                    if (solt == -1)
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("最多添加5个宝石！"), 1.5f);
                        return;
                    }
                    addJewelToComPos(solt, jewel);
                    buttonCom.gameObject.SetActive(true);
                    buttonFull.gameObject.SetActive(false);
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("宝石数量不足"), 1.5f);
                }
            }
        }
    }

    //选择宝石后在合成孔添加一个宝石
    private void addJewelToComPos(int Solt, JewelItemInfo info)
    {
        // Refuses a max-level target. Otherwise it takes one from the preview count, redraws the
        // bag, and adds the jewel's own exp plus its config Exp through AddExp. For example, exp
        // 20 and config Exp 10 add 30. The slot's grid is then reused or created, and the slot is
        // marked taken.
        if (targetComJewelInfo.ID % 100 == 10)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("目标宝石已满级!"), 1.5f);
            return;
        }
        changeCurrentBagInfo(info, -1);
        showBagItem();
        AddExp += info.exp + ConfigManager.Instance.getStoneByID(info.ID).Exp;
        addComJewel2Dict(Solt, info);
        if (jewelComGridDict.ContainsKey(Solt))
        {
            jewelComGridDict[Solt].Info = info;
            jewelComGridDict[Solt].Label = "";
            jewelComGridDict[Solt].Solt = Solt;
            jewelComGridDict[Solt].gameObject.SetActive(true);
            alreadyComNum[Solt] = true;
        }
        else
        {
            JewelGrid jg = JewelGrid.GetJewelGrid();
            jg.transform.parent = jewelComTranList[Solt];
            jg.transform.localPosition = Vector3.zero;
            jg.Info = info;
            jg.Label = "";
            jg.Solt = Solt;
            jg.transform.localScale *= SCALE_RATE;
            jewelComGridDict.Add(Solt, jg);
            UIEventListener.Get(jg.gameObject).onClick = onClickPutOffComJewel;
            alreadyComNum[Solt] = true;
            NguiUtil.BringToTop(jewelComTranList[Solt].gameObject, jg.gameObject);
        }
    }

    //改变背包当前宝石数量
    private void changeCurrentBagInfo(JewelItemInfo info, int changeNum)
    {
        // Finds the stack by ServerID in the list for the jewel's stoneType and shifts its preview
        // count. getCurrentJewelTypeList returns null outside types 1–5, so the type must be in
        // that range here.
        List<JewelItemInfo> bagJewelInfo = getCurrentJewelTypeList(ConfigManager.Instance.getStoneByID(info.Conf.ID).stoneType);
        for (int i = 0; i < bagJewelInfo.Count; i++)
        {
            if (bagJewelInfo[i].ServerID == info.ServerID)
            {
                bagJewelInfo[i].temp_jewelInBag += changeNum;
                break;
            }
        }
    }

    //获取当前镶嵌宝石的类型
    private List<JewelItemInfo> getCurrentJewelTypeList(int type)
    {
        // The same type-to-list mapping that sortJewelDict uses when filling the lists.
        switch (type)
        {
            case 1:
                return jewelWaiGongList;
            case 2:
                return jewelNeiGongList;
            case 3:
                return jewelWaiFangList;
            case 4:
                return jewelNeiFangList;
            case 5:
                return jewelShengMingList;
            default:
                return null;
        }
    }

    //点击宝石退镶嵌
    private void onClickRemoveJewel(GameObject obj)
    {
        // The grid's parent is the slot transform, so a parent named "jewel2" sends slot 2. The
        // result comes back as 6166 with operation 1, or as 6170 on failure.
        JewelGrid wj = obj.GetComponent<JewelGrid>();
        if (wj.Info != null)
        {
            int equipSerID = currentEquipInfo.ServerID;
            int jewelPositon = int.Parse(obj.transform.parent.name.Substring(5, 1));
            SocketManager.Send(6165u, new object[] { equipSerID, jewelPositon });
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前位置没有宝石"), 1.5f);
        }
    }

    //点击镶嵌装备合成宝石
    private void onClickComInJewelBtn(GameObject obj)
    {
        // The clicked object is the slot's comBtn, so the slot index is read from its parent's
        // name. The merge view opens only when the slot shows a jewel and isJewelCom finds a
        // qualifying bag jewel.
        targetComJewelPos = int.Parse(obj.transform.parent.name.Substring(5, 1));
        if (jewelInsetGridDict.ContainsKey(targetComJewelPos))
        {
            if (jewelInsetGridDict[targetComJewelPos].Info != null && jewelInsetGridDict[targetComJewelPos].gameObject.activeSelf == true)
            {
                jewelInsetGridDict[targetComJewelPos].ChangeUp = isJewelCom(jewelInsetGridDict[targetComJewelPos].Info);
                if (jewelInsetGridDict[targetComJewelPos].ChangeUp)
                {
                    targetComJewelInfo = jewelInsetGridDict[targetComJewelPos].Info;
                    isJewelInsetPage = false;
                    showInsetAndCom();
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有符合条件的宝石"), 1.5f);
                }
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前位置没有宝石"), 1.5f);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前位置没有宝石"), 1.5f);
        }

    }

    //点击加号
    private void onClickJewelPlusBtn(GameObject obj)
    {
        // Opens the drop tips for jewelTipsId. The slot is not used.
        ItemDropTips.Show(jewelTipsId, null);
    }

    //点击合成界面宝石，下架宝石
    private void onClickPutOffComJewel(GameObject obj)
    {
        // The grid's Info is read before Clear wipes it, and it is needed for the exp subtraction
        // and the refund. When no slot is left in use, the merge button is swapped back for the
        // fill button.
        int solt = int.Parse(obj.transform.parent.name.Substring(5, 1));

        JewelItemInfo info = obj.transform.GetComponent<JewelGrid>().Info;
        AddExp -= info.exp + ConfigManager.Instance.getStoneByID(info.ID).Exp;
        jewelComGridDict[solt].Clear();
        JewelComChildDict.Remove(solt);
        alreadyComNum[solt] = false;
        jewelComGridDict[solt].gameObject.SetActive(false);
        changeCurrentBagInfo(info, 1);
        showBagItem();
        if (comJewelNum() == 0)
        {
            buttonFull.gameObject.SetActive(true);
            buttonCom.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts the true flags in alreadyComNum, from 0 to 5.
    /// </summary>
    private int comJewelNum()
    {
        int num = 0;
        for (int i = 0; i < alreadyComNum.Length; ++i)
        {
            if (alreadyComNum[i] == true)
            {
                num++;
            }
        }
        return num;
    }

    //镶嵌界面 一键镶嵌
    private void onClickOnceInset(GameObject obj)
    {
        // The sound path in OnCmd_6161 is taken only if the current hero's grid carries a
        // RedPoint. The hero grid is matched by Info.ID, and 6198 is sent with the equipment
        // ServerID and the hero ID.
        GuideUtils.UpdateGuideInfo(obj);
        if (currentEquipInfo != null)
        {
            isInsetOnce = false;
            foreach (int i in heroGridDict.Keys)
            {
                if (heroGridDict[i].Info != null && heroGridDict[i].Info.ID == currentHeroInfo.ID && heroGridDict[i].gameObject.GetComponent<RedPoint>() != null)
                {
                    isInsetOnce = true;
                    break;
                }
            }
            SocketManager.Send(6198u, new object[] { currentEquipInfo.ServerID, currentHeroInfo.ID });
        }
    }

    //合成界面 合成
    private void onClickCom(GameObject obj)
    {
        // When AddExp flagged an overflow, comJewelOK runs only from the confirmation dialog.
        if (targetComJewelInfo.ID % 100 == 10)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("目标宝石已满级！"), 1.5f);
            return;
        }
        if (isExpFullOver)
        {
            Alert.Show(LanguageXml.GetLanguage("合成宝石经验将溢出，是否继续合成？"),comJewelOK,null);
        }
        else
        {
            comJewelOK();
        }
    }

    //合成界面 一键填满
    private void onClickComFull(GameObject obj)
    {
        // Fills free merge slots with bag jewels of the target's stoneType, up to the target's
        // level. It uses jewel_inBag and puts one jewel per slot, so a stack of 3 can take 3
        // slots. Filling stops after slot 4. If no slot gets filled, a popup is shown and the
        // buttons are left unchanged.
        if (targetComJewelInfo.ID % 100 == 10)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("目标宝石已满级！"), 1.5f);
            return;
        }
        JewelComChildDict.Clear();
        int num = 0;
        for (int i = 0; i < alreadyComNum.Length; ++i)
        {
            if (alreadyComNum[i] == true)
            {
                num++;
            }
        }

        if (num >= 5)
        {
            Debug.Log(LanguageXml.GetLanguage("已有宝石！"));
            return;
        }
        //准备材料 —— 按品级由小到大顺序往里面填

        // 宝石基础信息属性排序
        Int32 tSlot = -1;//找到孔的个数
        if (jewelDict.Count > 0)
        { // 已拥有的宝石等级小或者和合成的宝石同一品级，并且数量大于0，可以加入合成孔
            List<KeyValuePair<int, JewelItemInfo>> temp_jewelList = new List<KeyValuePair<int,JewelItemInfo>>(jewelDict);   // 对原始背包宝石进行数据处理
            // Negating second-versus-first gives first-versus-second, an ascending order by the
            // last two ID digits. IDs 103, 101 and 102 become 101, 102, 103, so the lowest levels
            // are used first.
            temp_jewelList.Sort(
                delegate(KeyValuePair<int, JewelItemInfo> first, KeyValuePair<int, JewelItemInfo> second)
                {
                    return -(second.Value.ID % 100).CompareTo(first.Value.ID % 100);
                }
                );
            
           
            foreach (var jewelInfo in temp_jewelList)
            {
                if (jewelInfo.Value.jewel_inBag > 0 && ConfigManager.Instance.getStoneByID(jewelInfo.Value.ID).stoneType == ConfigManager.Instance.getStoneByID(targetComJewelInfo.ID).stoneType && jewelInfo.Value.ID % 100 <= targetComJewelInfo.ID % 100)
                {
                    int tNum = jewelInfo.Value.jewel_inBag;
                    while (tNum > 0 && tSlot < 4)
                    {
                        ++tSlot;
                        --tNum;
                        addJewelToComPos(tSlot, jewelInfo.Value);
                    }
                }
            }
            if (tSlot == -1)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你的背包内没有符合条件的宝石！"), 1.5f);
                return;
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你的背包内没有符合条件的宝石！"), 1.5f);
            return;
        }
        buttonCom.gameObject.SetActive(true);
        buttonFull.gameObject.SetActive(false);
    }

    //合成界面 返回镶嵌界面
    private void onClickComBack(GameObject obj)
    {
        // showInsetAndCom's inset branch refunds any queued jewels before leaving the merge view.
        isJewelInsetPage = true;
        showInsetAndCom();
    }

    //请求6167发送镶孔
    private void comJewelOK()
    {
        // Turns the slot map into per-ServerID counts. For example, slots {0:A, 1:A, 2:B} become
        // {A:2, B:1}. The request carries the equipment ServerID, the target slot, the entry
        // count, and then each ServerID with its count.
        Dictionary<int, int> temp_JewelComChildDict = new Dictionary<Int32, Int32>();
        foreach (KeyValuePair<int, int> child in JewelComChildDict)
        {
            if (temp_JewelComChildDict.ContainsKey(child.Value))
            {
                temp_JewelComChildDict[child.Value]++;
            }
            else
            {
                temp_JewelComChildDict.Add(child.Value, 1);
            }
        }
        //合成宝石 4Byte装备serID,4Byte合成目标孔，4byte客户端附孔个数 4byte附孔1类型+4byte附孔1个数 4byte附孔2类型+4byte附孔2个数
        ByteArray ba = new ByteArray();
        ba.WriteUnsignedInt((UInt32)currentEquipInfo.ServerID);
        ba.WriteUnsignedInt((UInt32)targetComJewelPos);
        ba.WriteUnsignedInt((UInt32)temp_JewelComChildDict.Count);
        foreach (Int32 i in temp_JewelComChildDict.Keys)
        {
            ba.WriteUnsignedInt((UInt32)i);
            ba.WriteUnsignedInt((UInt32)temp_JewelComChildDict[i]);
        }
    
        SocketManager.Send(6167u, new object[]{ba});
    }

    //隐藏装备列表信息
    private void hideEquipList()
    {
        // Clears the cells but keeps them, so showEquipIcon can reuse them.
        for (int i = 0; i < equipGridList.Count; i++)
        {
            equipGridList[i].Clear();
        }
    }

    //隐藏宝石列表信息
    private void hideBagJewelList()
    {
        // Empties each bag cell without removing it.
        for (int i = 0; i < jewelGridList.Count; i++)
        {
            jewelGridList[i].Info = null;
        }
    }

    //镶嵌界面清理
    private void clearInsetPage()
    {
        // Hides the grids only. They stay in jewelInsetGridDict and are reused by
        // setInsetJewelOfIcon.
        foreach (Int32 i in jewelInsetGridDict.Keys)
        {
            jewelInsetGridDict[i].gameObject.SetActive(false);
        }
    }

    //合成界面清理
    private void clearComPage()
    {
        // Refunds the preview count for every queued slot that is flagged and still shows a jewel,
        // then redraws the bag. It also hides every merge grid, resets all five flags and shows
        // the fill button. Callers that must not refund clear JewelComChildDict first.
        if (jewelCenterGrid != null)
        {
            jewelCenterGrid.Clear();
            jewelCenterGrid.gameObject.SetActive(false);
        }
        if (JewelComChildDict.Count > 0)
        {
            foreach (Int32 i in JewelComChildDict.Keys)
            {
                if (jewelComGridDict.ContainsKey(i) && alreadyComNum[i] && jewelComGridDict[i].Info != null)
                {
                    changeCurrentBagInfo(jewelComGridDict[i].Info, 1);
                }
            }
            JewelComChildDict.Clear();
            showBagItem();
        }
        foreach (Int32 i in jewelComGridDict.Keys)
        {
            jewelComGridDict[i].gameObject.SetActive(false);
        }
        for (int j = 0; j < alreadyComNum.Length; j++)
	    {
            alreadyComNum[j] = false;
	    }
        buttonCom.gameObject.SetActive(false);
        buttonFull.gameObject.SetActive(true);
    }

    /// <summary>
    /// 查看宝石是否可以合成
    /// </summary>
    /// <param name="jii">Jewel II.宝石信息</param>
    /// <returns></returns>
    private bool isJewelCom(JewelItemInfo jii)
    {
        // Max-level jewels, with last two ID digits of 10, cannot merge. Otherwise this returns
        // true as soon as jewelDict holds a jewel of the same stoneType, at the same or a lower
        // level, with jewel_inBag above 0.
        int currType = ConfigManager.Instance.getStoneByID(jii.ID).stoneType;
        if (jii.Conf.ID % 100 == 10)//满级
        {
            return false;
        }
        else
        {
            foreach (int j in jewelDict.Keys)
            {
                if (ConfigManager.Instance.getStoneByID(jewelDict[j].ID).stoneType == currType &&
                    jewelDict[j].Conf.ID % 100 <= jii.Conf.ID % 100 && jewelDict[j].jewel_inBag > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    //做镶嵌成功
    private void ShowBaoshiEffect(int type, int index, JewelItemInfo jii)
    {
        // The popup appears only for type 0. The shown bonus is addProperty scaled by the hero's
        // star bonus as a percentage: addProperty 50 with a bonus of 20 shows 60. The particle is
        // placed under the slot at index, so index must be 0–4.
        string str = "";
        int stoneType = ConfigManager.Instance.getStoneByID(jii.ID).stoneType;
        float stonePro = ConfigManager.Instance.getStoneByID(jii.ID).addProperty;
        string proStr = EquipManager.getJewelAttributeName(stoneType);
        if (type == 0)
        {
            str += LanguageXml.GetLanguage("镶嵌成功！");
            str += proStr + "+" + stonePro * (1.0f + HeroShengjieXML.GetHeroAddByStar(currentHeroInfo.Star) * 0.01f);
            PopGetItem.ShowSimplePop(str, 1.5f);
        }
        NguiParticle np = NguiParticle.GetParticle("10001103");
        np.transform.parent = jewelInsetTranList[index];
        np.transform.localPosition = new Vector3(70, -70, 0);
    }

    //根据pos排序
    int indexSort(EquipJewelStatus first, EquipJewelStatus second)
    {
        // Orders by slot index ascending. Equal indices return 1, never 0.
        if (first.index < second.index)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// 将宝石进行排序
    /// </summary>
    private void sortJewelDict()
    {
        // Refills the five lists from jewelDict, skipping jewels with no jewel_inBag. List order
        // follows the dictionary's enumeration order.
        jewelWaiFangList.Clear();
        jewelNeiFangList.Clear();
        jewelShengMingList.Clear();
        jewelWaiGongList.Clear();
        jewelNeiGongList.Clear();
        foreach (Int32 i in jewelDict.Keys)
        {
            if (jewelDict[i].jewel_inBag > 0)
            {
                switch (ConfigManager.Instance.getStoneByID(jewelDict[i].ID).stoneType)
                {
                    case 1: jewelWaiGongList.Add(jewelDict[i]); break;
                    case 2: jewelNeiGongList.Add(jewelDict[i]); break;
                    case 3: jewelWaiFangList.Add(jewelDict[i]); break;
                    case 4: jewelNeiFangList.Add(jewelDict[i]); break;
                    case 5: jewelShengMingList.Add(jewelDict[i]); break;
                }
            }
        }
    }

    /// <summary>
    /// 获取一个没有被占用的最后一个镶孔
    /// </summary>
    /// <returns></returns>
    int getFirstEmptySlot()
    {
        // Returns the first gap in the sorted indices. For filled slots [0, 1, 3] it returns 2,
        // for [1, 2] it returns 0, and for all five it returns 5, which OnBagItemClick treats as
        // full.
        equipJewelStatus.Sort(indexSort);
        int index = 0;
        for (int i = 0; i < equipJewelStatus.Count; ++i)
        {
            EquipJewelStatus ejs = equipJewelStatus[i];
            if (ejs.index <= index)
            {
                index = equipJewelStatus[i].index + 1;
            }
        }
        return index;
    }

    /// <summary>
    /// 获得一个没被占的Com孔
    /// </summary>
    /// <returns></returns>
    int getFirstComEmpty()
    {
        // The lowest free merge slot, or -1 when all five are taken.
        for (int i = 0; i < alreadyComNum.Length; i++)
        {
            if (alreadyComNum[i] == false)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="info_1"></param>
    /// <param name="info_2"></param>
    /// <returns></returns>
    private int SortInfoList(HeroInfo info_1, HeroInfo info_2)
    {
        // Actor heroes come first, then higher level, quality and star, then lower HeroID. It
        // never returns 0.
        if (HeroInfo.IsActor(info_1.HeroID) && !HeroInfo.IsActor(info_2.HeroID))
        {
            return -1;
        }
        if (HeroInfo.IsActor(info_1.HeroID) == false && HeroInfo.IsActor(info_2.HeroID) == true)
        {
            return 1;
        }
        if (info_1.Level > info_2.Level)
        {
            return -1;
        }
        if (info_1.Level < info_2.Level)
        {
            return 1;
        }
        if (info_1.Quality > info_2.Quality)
        {
            return -1;
        }
        if (info_1.Quality < info_2.Quality)
        {
            return 1;
        }
        if (info_1.Star > info_2.Star)
        {
            return -1;
        }
        if (info_1.Star < info_2.Star)
        {
            return 1;
        }
        if (info_1.HeroID < info_2.HeroID)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// The setter refreshes the exp label, with the added part in yellow NGUI color markup, and
    /// sets the bar to (exp + added) over the config total. It also flags an overflow when exp plus
    /// the target's config Exp plus the added exp exceeds 98415. targetComJewelInfo must be set
    /// before any assignment.
    /// </summary>
    private Int32 AddExp
    {
        get
        {
            return addExp;
        }
        set
        {
            this.addExp = value;
            if (addExp == 0)
            {
                expNum.text = targetComJewelInfo.exp + "";
            }
            else
            {
                expNum.text = targetComJewelInfo.exp + "+" + "[FFFF00]" + addExp + "[-]";

            }
            Stone jewelConfig = ConfigManager.Instance.getStoneByID(targetComJewelInfo.ID);
            barExp.value = (targetComJewelInfo.exp + addExp) * 1.0f / (jewelConfig.totalExp * 1.0f);
            if (targetComJewelInfo.exp + ConfigManager.Instance.getStoneByID(targetComJewelInfo.ID).Exp + addExp > 98415)//满级
            {
                isExpFullOver = true;
            }
            else
            {
                isExpFullOver = false;
            }
        }
    }

    /// <summary>
    /// A later jewel in the same slot overwrites the earlier ServerID.
    /// </summary>
    private void addComJewel2Dict(int solt,JewelItemInfo jii)
    {
        if (JewelComChildDict.ContainsKey(solt))
        {
            JewelComChildDict[solt] = jii.ServerID;
        }
        else
        {
            JewelComChildDict.Add(solt, jii.ServerID);
        }
    }

    /// <summary>
    /// The flag is set before UpdateEquip, so the OnEquipUpdate it triggers redraws red points
    /// instead of sending 6179. This relies on the listener added in onItemUpdate.
    /// </summary>
    private void upDateEquipDate()
    {
        refreshEquip = true;
        EquipManager.UpdateEquip();
    }

    /// <summary>
    /// 红点
    /// </summary>
    private void showRedPoint() // 红点
    {
        // Removes every hero grid's RedPoint and reattaches equipment, after
        // EquipManager.checkBaoShiInset has run. It then marks each listed hero that has any
        // equipment with canInset. The jewel tab is also marked when that hero is the current one.
        EquipManager.checkBaoShiInset();
        foreach (int i in heroGridDict.Keys)
        {
            if (heroGridDict[i].Info != null)
            {
                Destroy(heroGridDict[i].gameObject.GetComponent<RedPoint>());
                heroGridDict[i].Info.addEquip2Me(EquipManager.GetList());
            }
        }
        currentHeroInfo.addEquip2Me(EquipManager.GetList());
        Destroy(jewelBtn.GetComponent<RedPoint>());

        updateEquipGridInfo();

        if (heroList == null)
        {
            return;
        }

        for (int k = 0; k < heroList.Count; k++)
        {
            bool isHeroJewelInset = false;
            if (heroList[k] != null && heroList[k].EquipList != null)
            {
                for (int j = 0; j < heroList[k].EquipList.Count; j++)
                {
                    if (heroList[k].EquipList[j].canInset)
                    {
                        isHeroJewelInset = true;
                        break;
                    }
                }
            }

            if (isHeroJewelInset == true)
            {
                if (heroList[k].HeroID == currentHeroInfo.HeroID)
                {
                    jewelBtn.gameObject.AddComponent<RedPoint>();
                }
                heroGridDict[heroList[k].HeroID].gameObject.AddComponent<RedPoint>();
            }
        }
    }

    //红点刷新装备信息
    private void updateEquipGridInfo()
    {
        // Hides every equipment cell's red point, then copies canInset from the current hero's
        // equipment onto the cell with the same ServerID and shows it.
        if (equipGridList.Count > 0)
        {
            for (int i = 0; i < equipGridList.Count; i++)
            {
                equipGridList[i].isShowRedPoint(false);
            }
        }
        for (int str = 0; str < currentHeroInfo.EquipList.Count; str++)
        {
            if (equipGridList.Count > 0)
            {
                for (int j = 0; j < equipGridList.Count; j++)
                {
                    if (equipGridList[j].Info != null && equipGridList[j].Info.ServerID == currentHeroInfo.EquipList[str].ServerID)
                    {
                        equipGridList[j].Info.canInset = currentHeroInfo.EquipList[str].canInset;
                        equipGridList[j].isShowRedPoint(equipGridList[j].Info.canInset);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 清理红点
    /// </summary>
    private void clearRedPoint()
    {
        // Looks up each listed hero's grid by HeroID, so it relies on heroGridDict having been
        // built from the same heroList.
        Destroy(jewelBtn.GetComponent<RedPoint>());
        for (int i = 0; i < equipGridList.Count; i++)
        {
            equipGridList[i].isShowRedPoint(false);
        }
        for (int j = 0; j < heroList.Count; j++)
        {
            Destroy(heroGridDict[heroList[j].HeroID].gameObject.GetComponent<RedPoint>());
        }
    }

    /// <summary>
    /// Shows the success popup, places the effect particle under the center jewel and plays the
    /// sound. The data update happens in OnCmd_6168 after this call.
    /// </summary>
    private void playerComEffect()
	{
		PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("合成成功！"), 1.5f);
		NguiParticle np = NguiParticle.GetParticle("10001103");
		np.transform.parent = jewelCenter;
		np.transform.localPosition = new Vector3(70, -70, 0);
        SingletonInstance<SoundManager>.Instance.Play(204006, false, 0.0f, 0.0f, null, false, false, 2);
	}

	/// <summary>
	/// One filled inset slot as read from a 6161 record. Being a struct, it is copied when stored
	/// in or sorted within equipJewelStatus.
	/// </summary>
	struct EquipJewelStatus
	{
		public JewelItemInfo jewelInfo;
		public bool upFlag;
		public Int32 index;
	}
}
