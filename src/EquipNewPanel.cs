/*
 * Runs the equipment screen: a grid of deployed heroes, the selected hero's avatar with six
 * equipment slots, and five tabbed sub-pages (wear, strengthen, advance, refining, purification)
 * that all work on one shared selected hero and one selected item. Showing the panel starts a
 * loading chain: OnShow requests heroes, OnHeroUpdate requests bag items, onItemUpdate requests
 * equipment, and OnEquipUpdate builds the hero grid, picks a hero and opens the tab named by any
 * jump data. Each selection passes through SetCurrentInfo and SetCurrentEquipInfo into every
 * sub-page, so all pages see the same hero and item. Server replies on commands 6181, 6159 and
 * 5010 update the slots, show error pops and refresh the force label. The red-point methods
 * recompute hints after each change, and OnHide removes every listener that OnShow registers.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

/// <summary>
/// 装备界面，原版，最先实现的功能
/// </summary>
public class EquipNewPanel : AppModule
{
    /// <summary>
    /// Values start at 1, so SwitchTag turns a tab index into a page with index + 1 (tab 3 gives
    /// REFINING, value 4), and OnEquipUpdate maps a page back to its tab by subtracting one.
    /// </summary>
    public enum EquipPanelFlag
    {
        CHUAN_DAI = 1, //穿戴
        QIANG_HUA, //强化
        SHENG_JIE, //升阶
        REFINING, //锻造
        PURIFICATION, //熔炼
    }

    /// <summary>
    /// Indexed by OnCmd_6159 with two 1-based server values, row first and column second. Row 1
    /// holds strengthen messages, row 2 advance messages and row 3 wear and remove messages. The
    /// trailing cells are empty strings, which produce an empty pop. Being a static initializer,
    /// the texts are looked up through LanguageXml once, when the class is first used, and not
    /// again each time the panel is shown.
    /// </summary>
    private static string[,] ErrInfo = new string[,]
        {
            {
                LanguageXml.GetLanguage("强化达到了最高级！！"), LanguageXml.GetLanguage("强化金币不够！！"), string.Empty, string.Empty,
                string.Empty
            },
            {
                LanguageXml.GetLanguage("升阶到最高级了！！"), LanguageXml.GetLanguage("升阶材料不足！！"), string.Empty, string.Empty,
                string.Empty
            },
            {
                LanguageXml.GetLanguage("装备已经被使用！！"), LanguageXml.GetLanguage("位置已经有其他装备！！"),
                LanguageXml.GetLanguage("非上阵英雄。"), LanguageXml.GetLanguage("没有装备。"),
                LanguageXml.GetLanguage("脱错误，部位有问题。")
            }
        };

    //操作数据
    private EquipPanelData equipPanelData;

    //左右容器
    private Transform leftCon = null;
    /// <summary>
    /// Parent of the five sub-page transforms. Its "bg" child is the "no equipment in this slot"
    /// placeholder.
    /// </summary>
    private Transform rightCon = null;
    /// <summary>
    /// Shown only on tabs other than wear, and only while currentEquipInfo is null (see
    /// SetCurrentEquipInfo and SwitchTag).
    /// </summary>
    private Transform rightConBg = null;

    //右部的各个label
    private Transform chuanDai = null;
    private Transform qiangHua = null;
    private Transform shengJie = null;
    /// <summary>
    /// The five page wrappers are created again on every OnShow around the same transforms, so any
    /// state they held is dropped between showings.
    /// </summary>
    private EquipChuanDaiPage chuanDaiPage;
    private EquipQiangHuaPage qiangHuaPage;
    private EquipShengJiePage shengJiePage;
    private EquipRefiningPage refiningPage;
    private EquipPurificationPage purificationPage;

    //切换TAG按钮组
    private NavigateGroup tagGroup = null;

    //侠客列表
    private UIGrid xiakeGrid = null;

    /// <summary>
    /// 当前页面
    /// </summary>
    private EquipPanelFlag currentPage = EquipPanelFlag.CHUAN_DAI;

    /// <summary>
    /// 人物模型
    /// </summary>
    private Avatar avatar;

    //选中的英雄
    private HeroInfo currentHeroInfo = null;

    //选中的装备
    private EquipItemInfo currentEquipInfo = null;

    /// <summary>
    /// 选中的英雄ID
    /// </summary>
    private int currentHeroId;

    //相关label
    private UIButton btnChange;
    private UILabel nameLable;
    private UILabel forceLabel;

    /// <summary>
    /// Holds only heroes whose Index is above 0, sorted by SortInfoList. Entry i is shown by
    /// xiakeGrid child i, so the list and the grid must be rebuilt together.
    /// </summary>
    private List<HeroInfo> heroList = new List<HeroInfo>();

    /// <summary>
    /// Minimum number of seconds between two accepted hero clicks in OnXiakeClick.
    /// </summary>
    private float _gapTime = 0.2f;

    /// <summary>
    /// 装备GRID
    /// </summary>
    private Dictionary<int, Transform> equipTranDict = new Dictionary<int, Transform>();
    /// <summary>
    /// Keyed by slot position from EquipManager.getEquipPos (0–5). Grids are created on first use
    /// and then hidden and reused, never destroyed, so a key stays present after its item is
    /// removed.
    /// </summary>
    private Dictionary<int, EquipGrid> equipGridDict = new Dictionary<int, EquipGrid>();
    /// <summary>
    /// Red point under each slot icon, keyed 0–5 in the order Sprite1..Sprite6.
    /// </summary>
    private Dictionary<int, Transform> equipRedPoint = new Dictionary<int, Transform>();
    /// <summary>
    /// Red point for each tab, keyed 0–4 in tab order. The shown code sets keys 0, 2 and 4.
    /// </summary>
    private Dictionary<int, Transform> switchTagRedPoint = new Dictionary<int, Transform>();

    /// <summary>
    /// 上一个选中的装备
    /// </summary>
    private EquipGrid lastSelectEquip;

    /// <summary>
    /// 选中装备INDEX
    /// </summary>
    private int selectIndex;

    /// <summary>
    /// 上一个选中的武将
    /// </summary>
    private HeroGrid lastSelectHero;

    /// <summary>
    /// 上此点击时间
    /// </summary>
    private float lastFrameTime = 0;

    /// <summary>
    /// Last error text chosen from ErrInfo by OnCmd_6159.
    /// </summary>
    private string errorInfo = "";

    /// <summary>
    /// 换自已的穿戴时刷新
    /// </summary>
    private bool refreshFlag = false;

    #region 指引相关

    /// <summary>
    /// One GuideInfo per slot, in slot order. Its data is set to "false" on slots where the current
    /// tab's action (upgrade or strengthen) is possible and to "true" elsewhere; see
    /// showEquipIconRedPoint.
    /// </summary>
    private List<GuideInfo> guideInfoList;

    //穿戴锻造(及各个标签)
    private GuideInfo redPointGuideInfo;
    /// <summary>
    /// The four tab guides are created in addGuideInfo and marked clicked by SetTabGuideInfo when
    /// their tab opens: 1 strengthen, 2 advance, 3 refining, 4 purification.
    /// </summary>
    private GuideInfo tabGuideInfo1;
    private GuideInfo tabGuideInfo2;
    private GuideInfo tabGuideInfo3;
    private GuideInfo tabGuideInfo4;

    /// <summary>
    /// 跳转定位，默认一次
    /// </summary>
    private bool jinquedingwei = false;

    /// <summary>
    /// 免费强化时是否开始走时间
    /// </summary>
    private bool helpStrengthenUpdateTime = false;

    /// <summary>
    /// //vip侠客引导
    /// </summary>
    private GuideInfo guideInfo = null;

    #endregion

    /// <summary>
    /// 卡牌ui列表
    /// </summary>
    private Dictionary<int, HeroGrid> heroCardList;

    #region 初始化相关

    /// <summary>
    /// Runs once per panel instance. It caches transforms and creates the per-slot and per-tab
    /// objects that OnShow and the red-point code index by fixed counts (6 slots, 5 tabs).
    /// </summary>
    protected override void OnAwake()
    {
        // Module flags consumed by the AppModule base class. They are only set here.
        isShowOpenEffect = true;

        isTryGC = true;
        isNeedCache = true;
        isStopTracking = true;
        isHidePlayerWhenShow = true;

        // The close button calls Hide, which leads to OnHide and the removal of listeners.
        CloseButton.AddCloseButton(transform, Hide);

        //选择容器
        leftCon = transform.Find("leftCon");
        rightCon = transform.Find("rightCon");
        rightConBg = rightCon.Find("bg");
        // The placeholder starts hidden; SetCurrentEquipInfo and SwitchTag later decide whether it
        // shows.
        rightConBg.gameObject.SetActive(false);

        //右侧选项Label
        chuanDai = transform.Find("rightCon/chuanDai");
        qiangHua = transform.Find("rightCon/qiangHua");
        shengJie = transform.Find("rightCon/advanced");

        //按钮组
        tagGroup = CommonUtil.GetComponent<NavigateGroup>(transform, "tagGroup");
        // Every tab click is routed to SwitchTag with the zero-based tab index. OnEquipUpdate also
        // calls SwitchTag directly after setting SelectIndex.
        tagGroup.OnSelect = SwitchTag;

        xiakeGrid = CommonUtil.GetComponent<UIGrid>(transform, "belowCon/heroPanel/heroGrid");

        nameLable = transform.Find("leftCon/nameBg/nameLable").GetComponent<UILabel>();
        forceLabel = transform.Find("leftCon/forceLabel").GetComponent<UILabel>();
        btnChange = leftCon.Find("btnChange").GetComponent<UIButton>();

        //指引相关
        guideInfoList = new List<GuideInfo>();
        // Slot i uses child "Sprite(i+1)", so slot 0 is Sprite1 and slot 5 is Sprite6. Its guide
        // id is 51071 + i, which gives 51071 for slot 0 through 51076 for slot 5.
        for (int i = 0; i < 6; i++)
        {
            equipTranDict.Add(i, leftCon.Find("eqp/Sprite" + (i + 1) + "/icon"));
            equipRedPoint.Add(i, leftCon.Find("eqp/Sprite" + (i + 1) + "/redPoint"));

            GuideInfo gInfo = leftCon.Find("eqp/Sprite" + (i + 1)).gameObject.AddComponent<GuideInfo>();
            gInfo.transform = leftCon.Find("eqp/Sprite" + (i + 1));
            gInfo.id = 51071 + i;
            gInfo.data = null;
            guideInfoList.Add(gInfo);
        }

        // Tab red points are looked up as redPoint0..redPoint4 under "bg".
        for (int i = 0; i < 5; i++)
        {
            switchTagRedPoint.Add(i, transform.Find("bg/redPoint" + i));
        }

        // The change button opens the hero-selection module through onSelcetClick.
        UIEventListener.Get(btnChange.gameObject).onClick = onSelcetClick;
        transform.Find("rightCon/bg/UILabel_11").gameObject.GetComponent<UILabel>().text =
            LanguageXml.GetLanguage("该位置没有穿戴装备！");
    }

    #endregion

    #region 初始化数据

    /// <summary>
    /// Sets up the tabs and listeners, then starts the asynchronous loading chain. The hero, item
    /// and equipment data are not ready when this method returns; the panel is filled in
    /// OnEquipUpdate.
    /// </summary>
    protected override void OnShow()
    {
        // NavigateGroup receives its five captions as one "|"-separated string, in the same order
        // as EquipPanelFlag.
        tagGroup.Labels = LanguageXml.GetLanguage("穿戴") + "|" + LanguageXml.GetLanguage("强化") + "|"
                          + LanguageXml.GetLanguage("进阶") + "|" + LanguageXml.GetLanguage("锻造") + "|"
                          + LanguageXml.GetLanguage("熔炼");

        // Clears the guide data on all six slot guides so no hint from the previous showing
        // remains.
        int count = 6;
        //重新赋data
        for (int i = 0; i < count; i++)
        {
            guideInfoList[i].data = null;
        }

        //实例化页面
        chuanDaiPage = new EquipChuanDaiPage(chuanDai);
        qiangHuaPage = new EquipQiangHuaPage(qiangHua);
        shengJiePage = new EquipShengJiePage(shengJie);
        refiningPage = new EquipRefiningPage(transform.Find("rightCon/refining"));
        purificationPage = new EquipPurificationPage(transform.Find("rightCon/purification"));
        // All sub-pages start hidden; SwitchTag later shows exactly one.
        chuanDai.gameObject.SetActive(false);
        qiangHua.gameObject.SetActive(false);
        shengJie.gameObject.SetActive(false);
        refiningPage.OnHide();
        purificationPage.OnHide();

        //开启判断
        List<NavigateItem> items = tagGroup.ItemList;
        // Tabs 1–4 are enabled and un-greyed only when their feature is open. Tab 0 (wear) is
        // never gated. SwitchTag checks the same features again, so a blocked click shows a tip
        // instead of opening the page.
        CommonUtil.GetComponent<UIButton>(items[1].transform, string.Empty).enabled = AppOpenManager.Contains((int)AppType.EQUIP_QIANG_HUA);
        NguiUtil.SetGrey(items[1].gameObject, !AppOpenManager.Contains((int)AppType.EQUIP_QIANG_HUA));

        CommonUtil.GetComponent<UIButton>(items[2].transform, string.Empty).enabled = AppOpenManager.Contains((int)AppType.EQUIP_SHENG_JIE);
        NguiUtil.SetGrey(items[2].gameObject, !AppOpenManager.Contains((int)AppType.EQUIP_SHENG_JIE));

        CommonUtil.GetComponent<UIButton>(items[3].transform, string.Empty).enabled = AppOpenManager.Contains((int)AppType.EQUIP_DUAN_ZAO);
        NguiUtil.SetGrey(items[3].gameObject, !AppOpenManager.Contains((int)AppType.EQUIP_DUAN_ZAO));

        CommonUtil.GetComponent<UIButton>(items[4].transform, string.Empty).enabled = AppOpenManager.Contains((int)AppType.EQUIP_RONG_LIAN);
        NguiUtil.SetGrey(items[4].gameObject, !AppOpenManager.Contains((int)AppType.EQUIP_RONG_LIAN));

        // Each listener registered here is removed in OnHide. Registering them again without a
        // hide in between would add them twice.
        EquipManager.AddEventListener("EQUIP_HELP_STRENGTHEN", onHelpStrengthenBack);
        SocketManager.AddCmdListener(5010u, OnCmd_5010);
        SocketManager.AddCmdListener(6181u, OnCmd_6181);
        SocketManager.AddCmdListener(6159u, OnCmd_6159);
        EquipManager.AddEventListener("showFenglingRedPoint", onShowFengLingRedPoint);
        EquipManager.AddEventListener("showInset", onShowStoneRedPoint);
        ItemManager.AddEventListener("ItemChange", onItemChange);
        HeroManager.AddEventListener("update", OnHeroUpdate);

        // First step of the chain. OnHeroUpdate handles the "update" event, then asks for bag
        // items, then for equipment.
        HeroManager.UpdateList();

        //显示switch的红点
        RefreshRedPoint();
    }

    private void onItemChange(BaseEvent e)
    {
        // Refreshes the cached count of item 103001 before the pages redraw, so they read the new
        // value.
        EquipManager.freeStrengthenItemCount = ItemManager.GetItemCnt(103001);

        // Only the visible page is redrawn. Hidden pages pick up the change when SwitchTag or
        // refreshCurrentPage shows them.
        if (currentPage == EquipPanelFlag.SHENG_JIE)
        {
            shengJiePage.showMaterial();
        }
        if (currentPage == EquipPanelFlag.QIANG_HUA)
        {
            qiangHuaPage.showInfo();
        }

        showRedPoint();
    }

    /// <summary>
    /// Stops the countdown, drops the selection and removes every listener. Both the event
    /// listeners from OnShow and the "EquipUpdate" one from the loading chain are removed, in case
    /// the panel closes before the chain has finished.
    /// </summary>
    protected override void OnHide()
    {
        CancelInvoke("UpdateHelpStrengthen");
        // Resetting the id forces showCurrentHero to load the avatar again on the next showing,
        // even for the same hero.
        currentHeroId = 0;
        currentHeroInfo = null;
        currentEquipInfo = null;
        EquipManager.RemoveEventListener("EQUIP_HELP_STRENGTHEN", onHelpStrengthenBack);
        ItemManager.RemoveEventListener("ItemChange", onItemChange);
        EquipManager.RemoveEventListener("showInset", onShowStoneRedPoint);
        EquipManager.RemoveEventListener("showFenglingRedPoint", onShowFengLingRedPoint);
        SocketManager.RemoveCmdListener(5010u, OnCmd_5010);
        SocketManager.RemoveCmdListener(6181u, OnCmd_6181);
        SocketManager.RemoveCmdListener(6159u, OnCmd_6159);
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        HeroManager.Clear();
        EquipManager.RemoveEventListener("EquipUpdate", OnEquipUpdate);
        chuanDaiPage.OnHide();
        qiangHuaPage.OnHide();
        shengJiePage.OnHide();
        refiningPage.OnHide();
        purificationPage.OnHide();

        //必须放在显示后面，跳转需要(后改)
        currentHeroInfo = null;

        // Guide components live on the tab objects across showings, so their click state is reset
        // here and in addGuideInfo.
        if (tabGuideInfo1 != null)
        {
            tabGuideInfo1.isClick = false;
        }
        if (tabGuideInfo2 != null)
        {
            tabGuideInfo2.isClick = false;
        }
        if (tabGuideInfo3 != null)
        {
            tabGuideInfo3.isClick = false;
        }
        if (tabGuideInfo4 != null)
        {
            tabGuideInfo4.isClick = false;
        }
    }

    private void OnHeroUpdate(BaseEvent e)
    {
        // One-shot handler: it removes itself first, so later hero updates from elsewhere do not
        // restart the chain. refresh() adds it again when a full reload is needed.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        ItemManager.AddEventListener("ItemUpdate", onItemUpdate);
        ItemManager.UpdateList(ItemEnum.BAG);
    }

    /// <summary>
    /// One-shot handler, like OnHeroUpdate. It removes itself and requests equipment, which ends in
    /// OnEquipUpdate.
    /// </summary>
    private void onItemUpdate(BaseEvent e)
    {
        EquipManager.freeStrengthenItemCount = ItemManager.GetItemCnt(103001);
        ItemManager.RemoveEventListener("ItemUpdate", onItemUpdate);
        EquipManager.AddEventListener("EquipUpdate", OnEquipUpdate);
        EquipManager.UpdateEquip();
    }

    private void OnEquipUpdate(BaseEvent e)
    {
        CancelInvoke("UpdateHelpStrengthen");
        // Cancelling first keeps at most one repeating countdown. The countdown ticks once per
        // second from now on and does real work only while helpStrengthenUpdateTime is true.
        InvokeRepeating("UpdateHelpStrengthen", 0, 1f);
        if (EquipManager.helpLeftStrengthenTime > 0)
        {
            helpStrengthenUpdateTime = true;
        }

        //注销事件
        EquipManager.RemoveEventListener("EquipUpdate", OnEquipUpdate);

        //接受链接数据
        if (data != null)
        {
            // Jump data comes in through the module's data. A non-zero heroID selects that hero
            // and sets refreshFlag, so UpdateXiakeList highlights its card instead of the first
            // one.
            equipPanelData = data as EquipPanelData;

            //缺陷，这个大于0，只有跳转才会大于0 ，等跳转到战斗力秘技一起这个判断就没意义了。
            if (equipPanelData.heroID != 0)
            {
                currentHeroInfo = HeroManager.GetInfo(equipPanelData.heroID);
                if (currentHeroInfo != null)
                {
                    refreshFlag = true;
                }
            }
        }

        // Passing true resets the hero scroll view to its start.
        UpdateXiakeList(true);
        RefreshCurrentHero();

        // The pages are told which page is current before SwitchTag changes which one is visible.
        chuanDaiPage.OnShow((int) currentPage);
        qiangHuaPage.OnShow((int) currentPage);
        shengJiePage.OnShow((int) currentPage);
        qiangHuaPage.updateQiuzhu();

        // Without jump data the wear tab opens.
        if (equipPanelData == null)
        {
            tagGroup.SelectIndex = 0;
            SwitchTag(0);
        }
        else
        {
            // A jump that names no hero turns on one-time positioning: the tag* methods choose the
            // first hero and slot that fit the opened tab.
            jinquedingwei = equipPanelData.heroID == 0;

            // Each page maps to tab (value − 1). An unknown value falls back to the wear tab.
            switch (equipPanelData.page)
            {
                case EquipPanelFlag.CHUAN_DAI:
                    tagGroup.SelectIndex = 0;
                    SwitchTag(0);
                    break;
                case EquipPanelFlag.QIANG_HUA:
                    tagGroup.SelectIndex = 1;
                    SwitchTag(1);
                    break;
                case EquipPanelFlag.SHENG_JIE:
                    tagGroup.SelectIndex = 2;
                    SwitchTag(2);
                    break;
                case EquipPanelFlag.REFINING:
                    tagGroup.SelectIndex = 3;
                    SwitchTag(3);
                    break;
                case EquipPanelFlag.PURIFICATION:
                    tagGroup.SelectIndex = 4;
                    SwitchTag(4);
                    break;
                default:
                    tagGroup.SelectIndex = 0;
                    SwitchTag(0);
                    break;
            }
        }

        // Guide components are added after the tab switch. On a first showing, the SetTabGuideInfo
        // call inside SwitchTag sees a null guide and does nothing.
        addGuideInfo();
        RefreshRedPoint();
    }

    private void addGuideInfo()
    {
        #region 穿戴锻造(及各个标签)引导
        // Each tab guide component is added once and kept for the panel's lifetime. Ids: tab 1 is
        // 50011, tab 2 is 50013, tab 3 is 50091 and tab 4 is 50081.
        if (tabGuideInfo1 == null)
        {
            tabGuideInfo1 = transform.Find("tagGroup/1").gameObject.AddComponent<GuideInfo>();
            tabGuideInfo1.id = 50011;
            tabGuideInfo1.transform = transform.Find("tagGroup/1").gameObject.transform;
        }
        tabGuideInfo1.isClick = false;

        if (tabGuideInfo2 == null)
        {
            tabGuideInfo2 = transform.Find("tagGroup/2").gameObject.AddComponent<GuideInfo>();
            tabGuideInfo2.id = 50013;
            tabGuideInfo2.transform = transform.Find("tagGroup/2").gameObject.transform;
        }
        tabGuideInfo2.isClick = false;

        if (tabGuideInfo4 == null)
        {
            tabGuideInfo4 = transform.Find("tagGroup/4").gameObject.AddComponent<GuideInfo>();
            tabGuideInfo4.id = 50081;
            tabGuideInfo4.transform = transform.Find("tagGroup/4").gameObject.transform;
        }
        tabGuideInfo4.isClick = false;

        if (tabGuideInfo3 == null)
        {
            tabGuideInfo3 = transform.Find("tagGroup/3").gameObject.AddComponent<GuideInfo>();
            tabGuideInfo3.id = 50091;
            tabGuideInfo3.transform = transform.Find("tagGroup/3").gameObject.transform;
        }
        tabGuideInfo3.isClick = false;
        #endregion
    }

    /// <summary>
    /// 有免费强化次数归零时
    /// </summary>
    /// <param name="e"></param>
    private void onHelpStrengthenBack(BaseEvent e)
    {
        // Restarts the countdown in UpdateHelpStrengthen once the manager reports remaining time
        // again.
        if (EquipManager.helpLeftStrengthenTime > 0)
        {
            helpStrengthenUpdateTime = true;
        }
    }

    /// <summary>
    /// 刷新右侧人物选择列表
    /// </summary>
    private void UpdateXiakeList(bool reset = false)
    {
        // Both collections are rebuilt from scratch each call, so old cards and keys never carry
        // over.
        heroCardList = null;
        heroCardList = new Dictionary<int, HeroGrid>();
        heroList = null;
        heroList = new List<HeroInfo>();
        //更新武将装备。
        foreach (HeroInfo info in HeroManager.GetList())
        {
            //这里上阵的格子+替补的格子
            if (info.Index > 0)
            {
                // Clears and refills each hero's equipment from the manager's full list, so items
                // worn or removed since the last load are reflected.
                info.EquipList = null;
                info.addEquip2Me(EquipManager.GetList());
                heroList.Add(info);
            }
        }
        // SortInfoList sets the on-screen order that later index-based lookups depend on.
        if (heroList.Count > 1)
        {
            heroList.Sort(SortInfoList);
        }

        // Makes the number of grid children equal heroList.Count before the cards are filled by
        // index.
        CheckCardNum(xiakeGrid, heroList.Count);
        // Counts cards as they are filled. While a function guide runs, the second card
        // (guideCount 2) gets the guide component carrying that hero.
        uint guideCount = 0;
        for (int i = 0; i < heroList.Count; i++)
        {
            guideCount++;
            var heroInfo = heroList[i];
            HeroGrid card = CommonUtil.GetComponent<HeroGrid>(xiakeGrid.GetChild(i), string.Empty);
            card.IsShowName = true;
            card.Info = heroInfo;
            heroCardList.Add(heroInfo.HeroID, card);

            if (guideCount == 2 && GuideManager.Instance.isFuncGuideRuning)
            {
                if (guideInfo)
                {
                    // Only one guide component is kept; the previous one is destroyed before a new
                    // one is added.
                    GameObject.DestroyImmediate(guideInfo);
                }
                guideInfo = card.gameObject.AddComponent<GuideInfo>();
                guideInfo.id = 20005;
                guideInfo.transform = card.gameObject.transform;
                guideInfo.data = heroInfo;
            }
        }

        // No hero is selected yet, so the first card is chosen. If an item was selected before,
        // the slot it was in is kept: with a previous item in slot 3, getPosEquip returns this
        // hero's slot-3 item, or the hero's first item if slot 3 is empty.
        if (currentHeroInfo == null)
        {
            if (xiakeGrid.GetChild(0) != null)
            {
                HeroGrid heroGrid = CommonUtil.GetComponent<HeroGrid>(xiakeGrid.GetChild(0), string.Empty);
                if (currentEquipInfo != null)
                {
                    int pos = EquipManager.getEquipPos(currentEquipInfo.ID);
                    SetCurrentInfo(heroGrid.Info, getPosEquip(heroGrid.Info.EquipList, pos));
                }
                else
                {
                    SetCurrentInfo(heroGrid.Info, (heroGrid.Info.EquipList.Count <= 0 ? null : heroGrid.Info.EquipList[0]));
                }
                lastSelectHero = heroGrid;
                heroGrid.Select = true;
            }
        }
        else if (refreshFlag)
        {
            // The flag is used once. Later list rebuilds keep the current selection without
            // re-highlighting it.
            refreshFlag = false;
            List<HeroGrid> gridList = CommonUtil.GetComponentsInChildren<HeroGrid>(xiakeGrid.transform);
            for (int i = 0; i < gridList.Count; i++)
            {
                // Highlights the card whose HeroID matches the selected hero. The loop does not
                // stop at the first match.
                if (currentHeroInfo.HeroID == gridList[i].Info.HeroID)
                {
                    lastSelectHero = gridList[i];
                    gridList[i].Select = true;
                }
            }

            foreach (HeroInfo info in heroList)
            {
                if (info.HeroID == currentHeroInfo.HeroID)
                {
                    if (currentEquipInfo != null)
                    {
                        int pos = EquipManager.getEquipPos(currentEquipInfo.ID);
                        SetCurrentInfo(info, getPosEquip(info.EquipList, pos));
                    }
                    else
                    {
                        SetCurrentInfo(info, (info.EquipList.Count <= 0 ? null : info.EquipList[0]));
                    }
                    break;
                }
            }
        }
        //用于强化侠客保持滚动条在顶部
        if (reset)
        {
            // Leaves the hero scroll view at its start.
            CommonUtil.GetComponent<UIScrollView>(transform, "belowCon/heroPanel").ResetPosition();
        }
    }

    private void SetCurrentInfo(HeroInfo info = null, EquipItemInfo equipInfo = null)
    {
        // Order matters: the hero's equipment is refilled before the red points are computed and
        // before the pages receive the hero, and the item is applied last so the pages already
        // hold its owner.
        currentHeroInfo = info;
        currentHeroInfo.addEquip2Me(EquipManager.GetList());
        showRedPoint();

        EquipManager.setHeroInfo(currentHeroInfo);
        SetCurrentHeroInfo(currentHeroInfo);
        SetCurrentEquipInfo(equipInfo);
    }

    private void SetCurrentHeroInfo(HeroInfo info)
    {
        chuanDaiPage.SetHeroInfo(info);
        qiangHuaPage.SetHeroInfo(info);
        shengJiePage.SetHeroInfo(info);
    }

    private void SetCurrentEquipInfo(EquipItemInfo equipInfo)
    {
        // Every page receives the same item, so switching tabs keeps the selection.
        currentEquipInfo = equipInfo;

        chuanDaiPage.SetEquipInfo(equipInfo);
        qiangHuaPage.SetEquipInfo(equipInfo);
        shengJiePage.SetEquipInfo(equipInfo);
        refiningPage.SetEquipInfo(equipInfo);
        purificationPage.SetEquipInfo(equipInfo);

        // On the wear page the placeholder stays hidden even with no item. On other pages it shows
        // exactly when no item is selected.
        if (currentPage != EquipPanelFlag.CHUAN_DAI)
        {
            rightConBg.gameObject.SetActive(equipInfo == null);
        }
        else
        {
            rightConBg.gameObject.SetActive(false);
        }
    }

    private void RefreshCurrentHero()
    {
        // Does nothing while no hero is selected.
        if (currentHeroInfo != null)
        {
            showCurrentHero();
            showEquipIcon();
        }
    }

    private void showCurrentHero()
    {
        //同一个英雄不刷新
        if (currentHeroInfo != null && currentHeroInfo.HeroID != currentHeroId)
        {
            // The id is stored before the avatar request so that repeat calls for the same hero
            // skip reloading. The avatar arrives later through GetNewAvatar.
            currentHeroId = currentHeroInfo.HeroID;

            Avatar.GetAvatar(
                SingletonInstance<ConfigManager>.Instance.heroConfMap[currentHeroId].actionResId,
                    transform.Find("leftCon/topLeft"),
                    transform.Find("leftCon/bottomRight"),
                    GetNewAvatar, transform, 180f, true, false, 0, 0);

            // Label format is "Lv.<level> <quality name>".
            nameLable.text = "Lv." + currentHeroInfo.Level + " " + currentHeroInfo.GetQualityName();
            forceLabel.text = currentHeroInfo.Force.ToString();
        }
    }

    /// <summary>
    /// Avatar loading is asynchronous, so the result may be out of date. It is discarded if the
    /// panel is hidden, if the current avatar already belongs to the selected hero, or if its
    /// resource no longer matches the selected hero's actionResId because the user switched heroes
    /// while it loaded.
    /// </summary>
    private void GetNewAvatar(Avatar instance)
    {
        if (IsHide)
        {
            Destroy(instance.gameObject);
            return;
        }
        if (avatar)
        {
            if (avatar.HeroID == currentHeroInfo.HeroID)
            {
                Destroy(instance.gameObject);
                return;
            }
            // The old avatar's effects are destroyed before its object is replaced.
            avatar.GetComponent<AvatarAction>().DestroyEffect();
            Destroy(avatar.gameObject);
        }
        if (instance)
        {
            if (instance.ResID != SingletonInstance<ConfigManager>.Instance.heroConfMap[currentHeroInfo.HeroID].actionResId)
            {
                Destroy(instance.gameObject);
                return;
            }
            avatar = instance;
            // Depth 30 places the model in front of the panel's widgets. AvatarAction is added to
            // play its actions.
            avatar.Depth = 30;
            avatar.HeroID = currentHeroInfo.HeroID;
            avatar.gameObject.AddComponent<AvatarAction>();
        }
    }

    /// <summary>
    /// 显示装备
    /// </summary>
    private void showEquipIcon()
    {
        // Hides every slot grid first, so slots the new hero leaves empty do not show the previous
        // hero's icons.
        clearEquipDict();
        // -1 means no slot was selected before. Otherwise the previous slot is kept when this hero
        // has an item there.
        int equipPos = -1;
        if (lastSelectEquip != null && lastSelectEquip.Info != null)
        {
            equipPos = EquipManager.getEquipPos(lastSelectEquip.Info.ID);
            lastSelectEquip.Select = false;
        }

        if (currentHeroInfo != null && currentHeroInfo.EquipList != null && currentHeroInfo.EquipList.Count > 0)
        {
            // Starts at 5, the highest slot, and is lowered to the smallest occupied slot when
            // there was no previous selection. For items in slots 4 and 2, initIndex ends at 2.
            int initIndex = 5;
            for (int i = 0; i < currentHeroInfo.EquipList.Count; i++)
            {
                int pos = EquipManager.getEquipPos(currentHeroInfo.EquipList[i].ID);
                if (equipPos != -1)
                {
                    if (pos == equipPos)
                    {
                        initIndex = equipPos;
                    }
                }
                else
                {
                    if (pos < initIndex)
                    {
                        initIndex = pos;
                    }
                }
                // Grids are reused per slot. A new grid is parented under that slot's icon,
                // centered and shrunk to 85% of its scale, and gets onEquipClick.
                if (equipGridDict.ContainsKey(pos))
                {
                    equipGridDict[pos].gameObject.SetActive(true);
                    equipGridDict[pos].Info = currentHeroInfo.EquipList[i];
                }
                else
                {
                    EquipGrid equipGrid = EquipGrid.GetEquipGrid();
                    equipGrid.transform.parent = equipTranDict[pos];
                    equipGrid.transform.localPosition = Vector3.zero;
                    equipGrid.transform.localScale = equipGrid.transform.localScale * 0.85f;
                    // 设置装备红点置顶，否则会被icon遮住
                    NguiUtil.BringToTop(equipTranDict[pos].gameObject, equipGrid.gameObject);

                    equipGrid.Info = currentHeroInfo.EquipList[i];
                    UIEventListener.Get(equipGrid.gameObject).onClick = onEquipClick;
                    equipGridDict.Add(pos, equipGrid);
                }
            }

            // A still-selected item overrides the choice above, so its slot wins.
            if (currentEquipInfo != null)
            {
                initIndex = EquipManager.getEquipPos(currentEquipInfo.ID);
            }

            // initIndex must be a key of equipGridDict, which holds when it came from an item of
            // this hero.
            lastSelectEquip = equipGridDict[initIndex];
            lastSelectEquip.Select = true;
            SetCurrentEquipInfo(lastSelectEquip.Info);
        }
        else
        {
            // A hero with no items leaves no slot selected.
            lastSelectEquip = null;
        }
    }
    #endregion

    #region UI响应
    /// <summary>
    /// Adds or removes cards until the grid has numChildren children. With 5 children and 7 heroes,
    /// two cards are added. With 7 children and 4 heroes, the first child is removed three times.
    /// </summary>
    private void CheckCardNum(UIGrid grid, int numChildren)
    {
        //Grid中格子数量处理逻辑
        int count = numChildren - grid.GetChildList().Count;
        while (count > 0)
        {
            HeroGrid card = HeroGrid.GetHeroGrid();
            // A new card starts cleared and greyed until UpdateXiakeList fills it.
            card.Clear(true); // 初始默认为置灰

            grid.AddChild(card.transform);
            //同一个grid中真实区分大小为3,为了显示居中加入适量
            card.transform.localScale = Vector3.one * 0.9f;
            UIEventListener.Get(card.gameObject).onClick = OnXiakeClick;
            count--;
        }

        while (count < 0)
        {
            Transform card = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid,card);
            count++;
        }
    }

    private void SwitchTag(int index)
    {
        // Tabs 1–4 are checked against their feature. A closed feature shows the not-open tip for
        // 1.5 seconds and leaves the current page unchanged.
        switch (index)
        {
            case 1:
                {
                    if (!AppOpenManager.Contains((int)AppType.EQUIP_QIANG_HUA))
                    {
                        PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.EQUIP_QIANG_HUA), 1.5f);
                        return;
                    }
                }
                break;
            case 2:
                {
                    if (!AppOpenManager.Contains((int)AppType.EQUIP_SHENG_JIE))
                    {
                        PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.EQUIP_SHENG_JIE), 1.5f);
                        return;
                    }
                }
                break;
            case 3:
                {
                    if (!AppOpenManager.Contains((int)AppType.EQUIP_DUAN_ZAO))
                    {
                        PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.EQUIP_DUAN_ZAO), 1.5f);
                        return;
                    }
                }
                break;
            case 4:
                {
                    if (!AppOpenManager.Contains((int)AppType.EQUIP_RONG_LIAN))
                    {
                        PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.EQUIP_RONG_LIAN), 1.5f);
                        return;
                    }
                }
                break;
        }

        // Tab index 0–4 becomes page 1–5.
        currentPage = (EquipPanelFlag) (index + 1);
        // All pages are hidden before the selected one is shown, so only one is visible.
        chuanDai.gameObject.SetActive(false);
        qiangHua.gameObject.SetActive(false);
        shengJie.gameObject.SetActive(false);
        refiningPage.OnHide();
        purificationPage.OnHide();

        // The placeholder depends on the selected item here; the wear branch then hides it again.
        rightConBg.gameObject.SetActive(currentEquipInfo == null);
        if (index == 0) //chuanDai
        {
            // The manager's state follows the tab for wear, strengthen and advance. Refining and
            // purification leave it unchanged.
            EquipManager.instance().state = EquipManager.EQUIP_STATE.CHUANG_DAI;
            rightConBg.gameObject.SetActive(false);
            chuanDai.gameObject.SetActive(true);
            chuanDaiPage.showPageAuto();

        }
        else if (index == 1)
        {
            EquipManager.instance().state = EquipManager.EQUIP_STATE.QIANG_HUA;
            qiangHuaPage.checkInfo();
            SetTabGuideInfo(tabGuideInfo1);

            // With one-time positioning on, the strengthen tab jumps to the hero holding the
            // least-strengthened item.
            autoSeletQianghuaHero();
            showRedPoint();
        }
        else if (index == 2)
        {
            EquipManager.instance().state = EquipManager.EQUIP_STATE.ADVANCED;
            shengJiePage.checkInfo();
            SetTabGuideInfo(tabGuideInfo2);
            showRedPoint();
        }
        else if (index == 3)
        {
            refiningPage.OnShow();
            SetTabGuideInfo(tabGuideInfo3);
        }
        else
        {
            purificationPage.OnShow();
            SetTabGuideInfo(tabGuideInfo4);
        }
        // Re-applies the slot highlight, which the page switch may have changed.
        if (lastSelectEquip != null)
        {
            lastSelectEquip.Select = true;
        }
    }

    /// <summary>
    /// 自动选择强化侠客按等级排序
    /// </summary>
    private void autoSeletQianghuaHero()
    {
        // Only runs during one-time positioning. It scans every item of every listed hero for the
        // lowest strengthen_level. Because the comparison is strict, the first item found wins
        // ties: heroes A (levels 3, 1) and B (1) select A.
        if (jinquedingwei)
        {
            //程序设定的大值
            int MinStrengthenStar = 999;
            // Stores a HeroID, not a list index. 0 means no item was found and nothing is clicked.
            int MinStrengthenIndex = 0;
            for (int i = 0; i < heroList.Count; i++)
            {
                if (heroList[i] != null && heroList[i].EquipList!=null)
                {
                    for (int j = 0; j < heroList[i].EquipList.Count; j++)
                    {
                        if (heroList[i].EquipList[j].strengthen_level < MinStrengthenStar)
                        {
                            MinStrengthenStar = heroList[i].EquipList[j].strengthen_level;
                            MinStrengthenIndex = heroList[i].HeroID;
                        }
                    }
                }
            }
            if (MinStrengthenIndex != 0)
            {
                // Goes through OnXiakeClick, so its throttle applies and a click within _gapTime
                // of the last one is dropped.
                OnXiakeClick(heroCardList[MinStrengthenIndex].gameObject);
            }
        }
    }

    private void SetTabGuideInfo(GuideInfo guide)
    {
        // A tab guide that has not been created yet is skipped.
        if (guide != null)
        {
            guide.isClick = true;
        }
    }

    /// <summary>
    /// 挂载/卸载装备完成时进行红点刷新
    /// </summary>
    private void showRedPoint()
    {
        // Order matters: first the data is refreshed and the slot points hidden, then card points
        // are removed, then slot points and tab points are set again.
        refreshRedPointDate();

        showOrDisappearPoint();
        showEquipIconRedPoint();

        showSwitchTagRedPoint();

        RefreshRedPoint();
    }

    private void refreshRedPointDate()
    {
        // Recomputes upgrade flags on all equipment before anything reads canUpGrade.
        EquipManager.checkUpGrade();
        if (currentHeroInfo != null)
        {
            currentHeroInfo.addEquip2Me(EquipManager.GetList());
        }

        int count = 6;
        // Hides all six slot red points; showEquipIconRedPoint shows some again on the advance
        // tab.
        for (int i = 0; i < count; i++)
        {
            Transform equip = equipRedPoint[i];
            if (equip != null && equip.gameObject != null)
            {
                equip.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 右侧边上的红点
    /// </summary>
    private void showOrDisappearPoint()
    {
        // Removes the RedPoint component from every hero card. tagShengjie and tagChuanDai add it
        // back where needed. Each hero's equipment is also refilled.
        for (int i = 0; i < heroList.Count; i++)
        {
            RedPoint point =
                    heroCardList[heroList[i].HeroID].gameObject.GetComponent<RedPoint>();
            if (point != null)
            {
                DestroyImmediate(point);
            }
            heroList[i].addEquip2Me(EquipManager.GetList());
        }
    }

    /// <summary>
    /// 装备icon下的红点
    /// </summary>
    private void showEquipIconRedPoint()
    {

        //重置
        int cc = 6;
        // "true" means no hint for a slot. The loops below set "false" on slots with a possible
        // action.
        for (int i = 0; i < cc; i++)
        {
            guideInfoList[i].data = "true";
        }

        if (currentHeroInfo != null && currentHeroInfo.EquipList != null)
        {
            // On the advance tab, with the feature open, each slot's red point follows its item's
            // canUpGrade.
            if (currentPage == EquipPanelFlag.SHENG_JIE && AppOpenManager.Contains((int)AppType.EQUIP_SHENG_JIE))
            {
                //升阶
                if (currentHeroInfo.EquipList.Count > 0)
                {
                    for (int i = 0; i < currentHeroInfo.EquipList.Count; i++)
                    {
                        int pos = EquipManager.getEquipPos(currentHeroInfo.EquipList[i].ID);
                        equipRedPoint[pos].gameObject.SetActive(currentHeroInfo.EquipList[i].canUpGrade);
                        if (currentHeroInfo.EquipList[i].canUpGrade)
                        {
                            guideInfoList[pos].data = "false";
                        }
                    }
                }
            }
            // On the strengthen tab only the guide data changes. The slot red points stay hidden.
            if (currentPage == EquipPanelFlag.QIANG_HUA)
            {
                //强化
                if (currentHeroInfo.EquipList.Count > 0)
                {
                    for (int i = 0; i < currentHeroInfo.EquipList.Count; i++)
                    {
                        int pos = EquipManager.getEquipPos(currentHeroInfo.EquipList[i].ID);

                        if (currentHeroInfo.EquipList[i].canStrengthen)
                        {
                            guideInfoList[pos].data = "false";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 侠客装备上红点，tag相同红点
    /// </summary>
    private void showSwitchTagRedPoint()
    {
        // Nothing is updated while the panel is hidden.
        if (IsHide)
        {
            return;
        }
        // Tab points 0 and 2 and the wear page's points are cleared first; the per-hero checks
        // below turn them on again.
        if (switchTagRedPoint[0])
        {
            switchTagRedPoint[0].gameObject.SetActive(false);
        }
        if (switchTagRedPoint[2])
        {
            switchTagRedPoint[2].gameObject.SetActive(false);
        }

        if (chuanDaiPage != null)
        {
            chuanDaiPage.clearRedPoint();
        }

        if (heroList == null || heroList.Count == 0)
        {
            return;
        }

        // Heroes without equipment are skipped, so their cards get no red point from these checks.
        for (int i = 0; i < heroList.Count; i++)
        {
            if (heroList[i] != null && heroList[i].EquipList != null && heroList[i].EquipList.Count > 0)
            {
                tagShengjie(heroList[i]);
                tagChuanDai(heroList[i]);
                tagQianghua(heroList[i]);
            }
        }
    }

    /// <summary>
    /// 升阶
    /// </summary>
    /// <param name="info"></param>
    private void tagShengjie(HeroInfo info)
    {
        bool isred = false;
        // Looks for the hero's first upgradable item. If the advance feature is open the card is
        // marked, and the advance tab point is shown when this is the selected hero.
        for (int i = 0; i < info.EquipList.Count; i++)
        {
            if (info.EquipList[i].canUpGrade)
            {
                if (AppOpenManager.Contains((int)AppType.EQUIP_SHENG_JIE))
                {
                    isred = true;
                    if (currentHeroInfo != null && info.HeroID == currentHeroInfo.HeroID)
                    {
                        if (switchTagRedPoint[2])
                        {
                            switchTagRedPoint[2].gameObject.SetActive(true);
                        }
                    }

                }

                //装备定位引导
                if (currentPage == EquipPanelFlag.SHENG_JIE && jinquedingwei)
                {
                    jinquedingwei = false;
                    Destroy(avatar);
                    OnXiakeClick(heroCardList[info.HeroID].gameObject);
                    onEquipClick(equipGridDict[EquipManager.getEquipPos(info.EquipList[i].ID)].gameObject);
                    return;
                }
                // Only the first upgradable item matters for the red point.
                break;
            }
        }

        if (isred && heroCardList[info.HeroID].gameObject.GetComponent<RedPoint>() == null)
        {
            heroCardList[info.HeroID].gameObject.AddComponent<RedPoint>();
        }
        return;
    }

    /// <summary>
    /// 穿戴
    /// </summary>
    /// <param name="info"></param>
    private void tagChuanDai(HeroInfo info)
    {
        bool isred = false;
        // Checks only heroes with fewer than six items that are in the list (Index > 0).
        if (info.EquipList.Count < 6 && info.Index > 0)//有装备而且不是备战侠客
        {
            // Takes the first unworn item in the manager's list (heroID 0). count counts the
            // hero's items whose slot differs from it. If all differ, the slot is free: a hero
            // wearing slots 0, 1, 2 and an unworn slot-4 item gives count 3 of 3, so the card is
            // red. An unworn slot-1 item gives 2 of 3, so it is not.
            for (int i = 0; i < EquipManager.GetList().Count; i++)
            {
                //若多个装备座位相同则只红点一次
                if (EquipManager.GetList()[i].heroID == 0)
                {
                    int count = 0;
                    for (int j = 0; j < info.EquipList.Count; j++)
                    {
                        if (EquipManager.getEquipPos(info.EquipList[j].ID) != EquipManager.getEquipPos(EquipManager.GetList()[i].ID))
                        {
                            count++;
                        }
                    }
                    if (count == info.EquipList.Count)
                    {
                        isred = true;
                        // For the selected hero the wear page and wear tab red points are shown as
                        // well.
                        if (info.HeroID == currentHeroInfo.HeroID)
                        {
                            chuanDaiPage.showRedPoint();

                            if (switchTagRedPoint[0])
                            {
                                switchTagRedPoint[0].gameObject.SetActive(true);
                            }
                        }
                    }

                    //装备定位引导
                    if (jinquedingwei && currentPage == EquipPanelFlag.CHUAN_DAI)
                    {
                        jinquedingwei = false;
                        Destroy(avatar);
                        OnXiakeClick(heroCardList[info.HeroID].gameObject);
                        if (info.EquipList.Count > 0)
                        {
                            onEquipClick(equipGridDict[EquipManager.getEquipPos(info.EquipList[0].ID)].gameObject);
                        }
                        return;
                    }
                    // Only the first unworn item in the manager's list is compared.
                    break;
                }
            }
        }

        if (isred && heroCardList[info.HeroID].gameObject.GetComponent<RedPoint>() == null)
        {
            heroCardList[info.HeroID].gameObject.AddComponent<RedPoint>();
        }

        return;
    }

    /// <summary>
    /// 强化
    /// </summary>
    /// <param name="info"></param>
    private void tagQianghua(HeroInfo info)
    {
        bool isred = false;

        //装备定位引导
        if (jinquedingwei && currentPage == EquipPanelFlag.QIANG_HUA)
        {
            for (int i = 0; i < info.EquipList.Count; i++)
            {
                if (info.EquipList[i].canStrengthen)
                {
                    jinquedingwei = false;
                    if (AppOpenManager.Contains((int)AppType.EQUIP_QIANG_HUA))
                    {
                        Destroy(avatar);
                        OnXiakeClick(heroCardList[info.HeroID].gameObject);
                        onEquipClick(equipGridDict[EquipManager.getEquipPos(info.EquipList[i].ID)].gameObject);
                        return;
                    }
                }
            }
        }

        if (isred && heroCardList[info.HeroID].gameObject.GetComponent<RedPoint>() == null)
        {
            heroCardList[info.HeroID].gameObject.AddComponent<RedPoint>();
        }
        return;
    }

    /// <summary>
    /// 单击选中武将
    /// </summary>
    /// <param name="obj"></param>
    private void OnXiakeClick(GameObject obj)
    {
        // Clicks are ignored while the panel is hidden.
        if (obj == null)
        {
            return;
        }
        if (IsHide)
        {
            return;
        }

        // Throttles clicks. With _gapTime 0.2, clicks at 1.0 s and 1.1 s accept only the first,
        // because 0.1 ≤ 0.2. lastFrameTime moves only on accepted clicks.
        float currentTime = Time.time;
        float time = currentTime - lastFrameTime;
        if (time > _gapTime)
        {
            lastFrameTime = Time.time;
        }
        else
        {
            return;
        }

        HeroGrid card = obj.GetComponent<HeroGrid>();
        if (card != null && card.Info != null)
        {
            //vip侠客引导
            if (GuideManager.Instance.isFuncGuideRuning && guideInfo != null)
            {
                HeroInfo tempInfo = (HeroInfo)guideInfo.data;
                if (tempInfo.HeroID == card.Info.HeroID)
                {
                    guideInfo.isClick = true;
                }
            }

            // Clicking the already selected hero changes nothing.
            if (card.Info.HeroID == currentHeroInfo.HeroID)
            {
                return;
            }
            if (lastSelectHero != null)
            {
                lastSelectHero.Select = false;
            }
            lastSelectHero = card;
            card.Select = true;
            //自动刷新一下装备列表，以应对有个别OnShow里面的连锁刷新引起的膝跳
            card.Info.addEquip2Me(EquipManager.GetList());

            if (card.Info.EquipList == null)
            {
                Debug.Log(LanguageXml.GetLanguage("没有装备列表"));
                return;
            }

            // Keeps the slot of the current item across heroes and falls back to the new hero's
            // first item (see getPosEquip).
            if (currentEquipInfo != null)
            {
                int pos = EquipManager.getEquipPos(currentEquipInfo.ID);
                SetCurrentInfo(card.Info, getPosEquip(card.Info.EquipList, pos));
            }
            else
            {
                SetCurrentInfo(card.Info, (card.Info.EquipList.Count <= 0 ? null : card.Info.EquipList[0]));
            }

            // The visible page is redrawn before the avatar and slot icons are refreshed.
            refreshCurrentPage();

            RefreshCurrentHero();
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("选择侠客出错！"));
        }
    }

    /// <summary>
    /// 得到装备
    /// </summary>
    /// <param name="list"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    private EquipItemInfo getPosEquip(List<EquipItemInfo> list, int pos)
    {
        // Returns the item in slot pos, otherwise the first item, and null for an empty list.
        for (int i = 0; i < list.Count; i++)
        {
            if (EquipManager.getEquipPos(list[i].ID) == pos)
            {
                return list[i];
            }
        }
        //如果传过来的部位没找到对应装备，默认显示第一个
        if (list.Count > 0)
        {
            return list[0];
        }
        return null;
    }

    /// <summary>
    /// 刷新当前界面
    /// </summary>
    private void refreshCurrentPage()
    {
        // Refining and purification have no redraw here; their pages get the item through
        // SetCurrentEquipInfo.
        switch (currentPage)
        {
            case EquipPanelFlag.CHUAN_DAI:
                chuanDaiPage.buttonTrue();
                chuanDaiPage.showPageAuto();
                break;
            case EquipPanelFlag.QIANG_HUA:
                qiangHuaPage.checkInfo();
                break;
            case EquipPanelFlag.SHENG_JIE:
                shengJiePage.checkInfo();
                break;
            case EquipPanelFlag.REFINING:
                break;
        }
    }

    /// <summary>
    /// 单击选中装备
    /// </summary>
    /// <param name="obj"></param>
    private void onEquipClick(GameObject obj)
    {
        // The slot comes from the item's Conf.ID and picks that slot's guide while a function
        // guide runs.
        EquipGrid equipGrid = obj.transform.GetComponent<EquipGrid>();

        //穿戴装备
        int index = EquipManager.getEquipPos(equipGrid.Info.Conf.ID);
        //穿戴锻造标签(及各个标签)引导
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            GuideInfo guideInfo = guideInfoList[index];
            guideInfo.isClick = true;
        }

        //再次点击返回
        if (equipGrid.Select && currentPage != EquipPanelFlag.CHUAN_DAI)
        {
            UpdateGuideInfo(obj);
            return;
        }
        // Finds the slot holding this exact item by ServerID and stores it in selectIndex, which
        // later picks lastSelectEquip.
        foreach (int pos in equipGridDict.Keys)
        {
            if (equipGridDict[pos].Info != null && equipGridDict[pos].Info.ServerID == equipGrid.Info.ServerID)
            {
                selectIndex = pos;
                UpdateGuideInfo(obj);
                break;
            }
        }

        //卸装备的时候再次单击用于刷强化页面，不改变装备选中状态
        if (currentPage != EquipPanelFlag.CHUAN_DAI || !chuanDaiPage.isBagPage)
        {
            SetCurrentEquipInfo(equipGrid.Info);
        }

        //卸装备后会强制刷
        if (currentPage == EquipPanelFlag.CHUAN_DAI)
        {
            // In bag mode a slot click sends request 6158 with (1, the item's ServerID, the hero's
            // ID) instead of selecting. The reply arrives as command 6181 and ends in
            // updateEquipGrid.
            if (chuanDaiPage.isBagPage)
            {
                EquipItemInfo info = obj.transform.GetComponent<EquipGrid>().Info;
                SocketManager.Send(6158u, new object[] { (byte)1, info.ServerID, currentHeroInfo.ID });
            }
            else
            {
                if (lastSelectEquip != null)
                {
                    lastSelectEquip.Select = false;
                }

                // Moves the highlight to the clicked slot and redraws the wear page.
                lastSelectEquip = equipGridDict[selectIndex];
                equipGrid.Select = true;
                chuanDaiPage.refreshInfo();
            }
        }
        else
        {
            if (lastSelectEquip != null)
            {
                lastSelectEquip.Select = false;
            }

            lastSelectEquip = equipGridDict[selectIndex];
            equipGrid.Select = true;

            // The visible page is redrawn for the new item.
            switch (currentPage)
            {
                case EquipPanelFlag.QIANG_HUA:
                    qiangHuaPage.showInfo();
                    break;
                case EquipPanelFlag.SHENG_JIE:
                    shengJiePage.showInfo();
                    break;
                case EquipPanelFlag.REFINING:
                    refiningPage.OnShow();
                    break;
                case EquipPanelFlag.PURIFICATION:
                    purificationPage.OnShow();
                    break;
            }
        }
    }

    /// <summary>
    /// 穿戴锻造引导
    /// </summary>
    /// <param name="obj"></param>
    private void UpdateGuideInfo(GameObject obj)
    {
        // Only acts while a function guide runs and the guide component exists.
        if (GuideManager.Instance.isFuncGuideRuning && redPointGuideInfo != null)
        {
            redPointGuideInfo.isClick = true;
        }
    }

    private void refresh()
    {
        // Reloads heroes, items and equipment through the same chain as OnShow. refreshFlag makes
        // UpdateXiakeList keep and highlight the current hero.
        refreshFlag = true;
        HeroManager.AddEventListener("update", OnHeroUpdate);
        HeroManager.UpdateList();
    }

    private void onSelcetClick(GameObject obj)
    {
        // Swapping needs a selected hero and at least two heroes in the list; otherwise a tip is
        // shown.
        if (heroList == null || heroList.Count < 2 || currentHeroInfo == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前没有可换装侠客！"), 1.5f);
            return;
        }
        // The selection module gets a two-element list: a copy of the current hero, then copies of
        // every listed hero. It receives new HeroInfo objects filled by Clone, not the panel's own
        // instances.
        List<object> arr = new List<object>();
        HeroInfo info = new HeroInfo(null);
        List<HeroInfo> list = new List<HeroInfo>();
        currentHeroInfo.Clone(info);
        for (int i = 0; i < heroList.Count; i++)
        {
            HeroInfo newInfo = new HeroInfo(null);
            heroList[i].Clone(newInfo);
            list.Add(newInfo);
        }

        arr.Add(info);
        arr.Add(list);
        ModuleManager.Show(ModuleEnum.UI_SelectEquip, arr, false, false, true);
    }
    #endregion

    #region 服务器响应
    private void updateEquipGrid(EquipItemInfo ep)
    {
        // A null record is ignored. The selected hero's equipment is refilled before the slot
        // changes.
        if (ep != null)
        {
            if (currentHeroInfo != null)
            {
                currentHeroInfo.addEquip2Me(EquipManager.GetList());
            }
            int pos = EquipManager.getEquipPos(ep.ID);
            // heroID > 0 means the item is now worn, so its slot is filled. Otherwise it was
            // removed and its slot is emptied.
            if (ep.heroID > 0)
            {
                addEquip(pos, ep);
            }
            else
            {
                putoffEquip(pos, ep);
            }
        }
    }

    private void addEquip(int pos, EquipItemInfo ep)
    {
        // Reuses or creates the slot grid in the same way as showEquipIcon.
        if (equipGridDict.ContainsKey(pos))
        {
            equipGridDict[pos].Info = ep;
            equipGridDict[pos].gameObject.SetActive(true);
        }
        else
        {
            EquipGrid equipGrid = EquipGrid.GetEquipGrid();
            equipGrid.transform.parent = equipTranDict[pos];
            equipGrid.transform.localPosition = Vector3.zero;
            equipGrid.transform.localScale = equipGrid.transform.localScale * 0.85f;
            // 设置装备红点置顶，否则会被icon遮住
            NguiUtil.BringToTop(equipTranDict[pos].gameObject, equipGrid.gameObject);

            equipGrid.Info = ep;
            UIEventListener.Get(equipGrid.gameObject).onClick = onEquipClick;
            equipGridDict.Add(pos, equipGrid);
        }
        // The new item becomes selected when nothing was selected or when it replaces the selected
        // slot.
        if (currentEquipInfo == null)
        {
            SetCurrentEquipInfo(equipGridDict[pos].Info);
        }
        else if (EquipManager.getEquipPos(currentEquipInfo.ID) == EquipManager.getEquipPos(ep.ID))
        {
            SetCurrentEquipInfo(equipGridDict[pos].Info);
        }
    }

    private void putoffEquip(int pos, EquipItemInfo ep)
    {
        // The slot grid is hidden and cleared but stays in the dictionary for reuse.
        if (equipGridDict.ContainsKey(pos))
        {
            equipGridDict[pos].gameObject.SetActive(false);
            equipGridDict[pos].Clear();
            // If the removed item was the selected one, the hero's first remaining item is
            // selected and highlighted, and the wear page is flagged to refresh its info.
            // Otherwise the selection is cleared.
            if (ep.ServerID == currentEquipInfo.ServerID)
            {
                if (currentHeroInfo.EquipList.Count > 0)
                {
                    SetCurrentEquipInfo(currentHeroInfo.EquipList[0]);
                    chuanDaiPage.isfreshInfo = true;

                    int lastPos = EquipManager.getEquipPos(currentEquipInfo.ID);
                    lastSelectEquip = equipGridDict[lastPos];
                    lastSelectEquip.Select = true;
                }
                else
                {
                    SetCurrentEquipInfo(null);
                }
            }
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("脱装备错误，该位置没有装备"));
        }
    }

    /// <summary>
    /// 返回
    /// </summary>
    /// <param name="e"></param>
    private void OnCmd_6181(BaseEvent e)
    {
        // Reply layout: one unsigned byte operation type, one unsigned int subtype, then item
        // records unless the type is 4.
        SocketEvent evt = (SocketEvent) e;
        ByteArray ba = evt.Data;

        int optType = (int) ba.ReadUnsignedByte();
        int subType = (int) ba.ReadUnsignedInt();

        // Type 4 reloads everything through refresh(). currentHeroId is reset so the avatar is
        // rebuilt.
        if (optType != 4) //刷新全部装备
        {
            // The first record is applied to the manager before any handler reads it. Type 1 is
            // wear (subtype 2 is a swap carrying a second record), type 2 is strengthen and type 3
            // is advance.
            EquipItemInfo info = new EquipItemInfo(ba);
            EquipManager.changeEquip(info);

            switch (optType)
            {
                case 1:
                    SingletonInstance<SoundManager>.Instance.Play(204001);
                    showRedPoint();
                    if (subType == 2)
                    {
                        swapEquipBack(info, ba);
                    }
                    else if (info != null)
                    {
                        dressBack(info);
                    }

                    break;
                case 2:
                    strengthenBack(info);
                    break;
                case 3:
                    advanceBack(info);
                    break;
            }

            RefreshRedPoint();
        }
        else //刷新全部装备
        {
            currentHeroId = 0;
            refresh();
        }
    }

    private void swapEquipBack(EquipItemInfo eInfo, ByteArray data)
    {
        // Reads the second record of a swap from the same buffer. The grid is updated with
        // whichever of the two records is now worn.
        EquipItemInfo remove = new EquipItemInfo(data);
        EquipManager.changeEquip(remove);
        updateEquipGrid(eInfo.heroID <= 0 ? remove : eInfo);

        chuanDaiPage.refreshBag();
        chuanDaiPage.refreshInfo();
        // Both values come from getEquipGrowAttribute for each item's slot, upgrade and strengthen
        // levels. A gain tip shows only when the worn item's value is higher: worn 120 and removed
        // 100 gives "+20".
        string attributeName = EquipManager.getEquipAttributeName(eInfo.ID);
        int lastAttribute = EquipManager.getEquipGrowAttribute(EquipManager.getEquipPos(eInfo.Conf.ID),
                                                               eInfo.upgrade_level, eInfo.strengthen_level);
        int currentAttribute = EquipManager.getEquipGrowAttribute(EquipManager.getEquipPos(remove.Conf.ID),
                                                                  remove.upgrade_level, remove.strengthen_level);
        if (eInfo.heroID > 0)
        {
            if (lastAttribute > currentAttribute)
            {
                string tips = LanguageXml.GetLanguage("穿戴成功！") + attributeName + "+" +
                              (lastAttribute - currentAttribute);
                PopGetItem.ShowSimplePop(tips, 1.5f);
            }
        }
        else
        {
            if (remove.heroID > 0)
            {
                if (currentAttribute > lastAttribute)
                {
                    string tips = LanguageXml.GetLanguage("穿戴成功！") + attributeName + "+" +
                                  (currentAttribute - lastAttribute);
                    PopGetItem.ShowSimplePop(tips, 1.5f);
                }
            }
        }
    }

    /// <summary>
    /// 穿戴成功
    /// </summary>
    /// <param name="info"></param>
    private void dressBack(EquipItemInfo eInfo)
    {
        // After the grid and wear page are updated, a worn item fires "Equip_Address" and pops the
        // item's full growth attribute as a gain.
        if (eInfo != null)
        {
            updateEquipGrid(eInfo);
            chuanDaiPage.refreshBag();
            chuanDaiPage.refreshInfo();

            if (eInfo.heroID > 0)
            {
                //刷新面板
                EquipManager.DispathcEvent(new EquipEvent("Equip_Address", null));
                //播放提示
                //穿戴成功
                string attributeName = EquipManager.getEquipAttributeName(eInfo.ID);
                int attribute = EquipManager.getEquipGrowAttribute(EquipManager.getEquipPos(eInfo.Conf.ID),
                                                                   eInfo.upgrade_level, eInfo.strengthen_level);
                string tips = LanguageXml.GetLanguage("穿戴成功！") + attributeName + "+" + attribute;
                PopGetItem.ShowSimplePop(tips, 1.5f);
            }
        }
    }

    /// <summary>
    /// 强化成功
    /// </summary>
    /// <param name="info"></param>
    private void strengthenBack(EquipItemInfo eInfo)
    {
        // Clears the strengthen shortcut, updates the slot, pushes the new item to the wear and
        // strengthen pages, then plays the strengthen effect.
        FastHelpManager.DispathcEvent(new FastHelpEvent("clearShortCut",
                                                        FastHelpManager.ShortcutType.STRENGTHEN));
        updateEquipGrid(eInfo);
        chuanDaiPage.SetEquipInfo(eInfo);
        qiangHuaPage.SetEquipInfo(eInfo, true);
        qiangHuaPage.playerEffect(eInfo);
    }

    /// <summary>
    /// 进阶成功
    /// </summary>
    /// <param name="info"></param>
    private void advanceBack(EquipItemInfo eInfo)
    {
        // Same pattern as strengthenBack for advancing, with a sound, and red points recomputed
        // because upgrade flags change.
        FastHelpManager.DispathcEvent(new FastHelpEvent("clearShortCut",
                                                        FastHelpManager.ShortcutType.ADVANCE));
        SingletonInstance<SoundManager>.Instance.Play(204003);
        chuanDaiPage.SetEquipInfo(eInfo);

        updateEquipGrid(eInfo);
        shengJiePage.SetEquipInfo(eInfo, true);
        shengJiePage.playerEffect();
        showRedPoint();
    }

    private void OnCmd_6159(BaseEvent e)
    {
        // Two 1-based unsigned ints pick ErrInfo[row − 1, column − 1]. The pair (3, 2) selects the
        // third row's second cell.
        ByteArray bytes = ((SocketEvent) e).Data;
        uint tab1 = bytes.ReadUnsignedInt();
        uint tab2 = bytes.ReadUnsignedInt();

        errorInfo = ErrInfo[tab1 - 1, tab2 - 1];

        PopGetItem.ShowSimplePop(errorInfo, 1.5f);
    }
    /// <summary>
    /// 战斗力
    /// </summary>
    /// <param name="e"></param>
    private void OnCmd_5010(BaseEvent e)
    {
        // Updates force only for the selected hero, keeping the manager's copy and the label in
        // step.
        SocketEvent evt = (SocketEvent) e;
        Cmd_5010 cmd = new Cmd_5010(evt.Data);

        if (currentHeroInfo != null)
        {
            if (cmd.Info.HeroID == currentHeroInfo.HeroID)
            {
                currentHeroInfo.Force = cmd.Info.Force;
                EquipManager.setHeroInfo(currentHeroInfo);
                forceLabel.text = currentHeroInfo.Force.ToString();
            }
            else
            {
                Debug.Log(LanguageXml.GetLanguage("不是当前英雄的战斗力!"));
            }
        }
    }
    #endregion

    #region 工具函数
    private int SortInfoList(HeroInfo info_1, HeroInfo info_2)
    {
        // Order: actor heroes first, then higher level, higher quality, higher star, and finally
        // lower HeroID. Two heroes at level 30 with quality 4 and 5 put the quality-5 hero first.
        if (HeroInfo.IsActor(info_1.HeroID) == true && HeroInfo.IsActor(info_2.HeroID) == false)
        {
            return -1;
        }
        else if (HeroInfo.IsActor(info_1.HeroID) == false && HeroInfo.IsActor(info_2.HeroID) == true)
        {
            return 1;
        }
        else if (info_1.Level > info_2.Level)
        {
            return -1;
        }
        else if (info_1.Level < info_2.Level)
        {
            return 1;
        }
        else if (info_1.Quality > info_2.Quality)
        {
            return -1;
        }
        else if (info_1.Quality < info_2.Quality)
        {
            return 1;
        }
        else if (info_1.Star > info_2.Star)
        {
            return -1;
        }
        else if (info_1.Star < info_2.Star)
        {
            return 1;
        }
        else if (info_1.HeroID < info_2.HeroID)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// 清空装备
    /// </summary>
    private void clearEquipDict()
    {
        // Only hides the grids; the keys and objects remain for reuse.
        foreach (var pos in equipGridDict.Keys)
        {
            if (equipGridDict[pos].gameObject != null)
            {
                equipGridDict[pos].gameObject.SetActive(false);
            }
        }
    }

    //点击锻造开启围墙
    private void onShowFengLingRedPoint(BaseEvent e)
    {
        // The purification tab point follows the event's onOff flag directly.
        EquipRedPointEvent ee = (EquipRedPointEvent) e;
        bool b = ee.onOff;
        switchTagRedPoint[4].gameObject.SetActive(b);
    }

    /// <summary>
    /// 刷新侠客下红点
    /// </summary>
    /// <param name="e"></param>
    private void onShowStoneRedPoint(BaseEvent e)
    {
        //先刷新武将装备。
        EquipManager.checkBaoShiInset();
        currentHeroInfo.addEquip2Me(EquipManager.GetList());
        showRedPoint();
    }

    private void UpdateHelpStrengthen()
    {
        // Called once per second by InvokeRepeating. While enabled it counts
        // helpLeftStrengthenTime down by one and updates the strengthen page if visible. At zero
        // it stops counting and refreshes the request state.
        if (helpStrengthenUpdateTime)
        {
            if (EquipManager.helpLeftStrengthenTime > 0)
            {
                EquipManager.helpLeftStrengthenTime--;
                if (currentPage == EquipPanelFlag.QIANG_HUA)
                {
                    qiangHuaPage.UpDateHelpTime();
                }
            }
            else
            {
                helpStrengthenUpdateTime = false;
                qiangHuaPage.updateQiuzhu();
            }
        }
    }

    #endregion

    private void RefreshRedPoint()
    {
    }
}
