/*
 * Drives a panel with two views under the given Transform: a bag view that lists equipment whose
 * heroID is zero as grid cells, and an info view for the equipment set through SetEquipInfo,
 * showing its name, strengthen level, base attribute and jewel cells. Callers set the hero and the
 * equipment first, then OnShow or showPageAuto picks the view: info when an equipment is set, bag
 * otherwise. The two buttons switch between the views. Every switch to the bag view rebuilds the
 * bag grid, while the info view is rebuilt only through refreshInfo, showPageAuto or the
 * isfreshInfo flag. Clicking a filled bag cell sends a socket message carrying the cell's
 * equipment server ID and the current hero ID, and changes no local state.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipChuanDaiPage
{
    private List<EquipItemInfo> EquipList = new List<EquipItemInfo>();

    private Transform transform;

    /// <summary>
    /// The icon cell on the info view; setCurrEqpOfIcon destroys it and creates a new one on every
    /// info rebuild.
    /// </summary>
    private ItemGrid item;

    private HeroInfo currentHeroInfo;

    private EquipItemInfo currentEquipInfo;

    /// <summary>
    /// Config looked up in addInfo2Page from the current equipment's Conf.ID; it supplies the name,
    /// position and attribute name.
    /// </summary>
    private EquipUpgradeConf currentEquipConf;

    private Transform equipBagPage;

    private Transform equipInfoPage;

    // info page
    private UIScrollView jeweelSV;
    private UIPanel jewelScrollView;
    private UIGrid jewelGrid;
    private UILabel tips;

    private UILabel equipName;

    private UILabel level;

    private Transform icon;

    private UILabel attNum;
    // end info page

    // bag page

    private UIPanel scrollView;
    private UIGrid equipGrid;
    // end bag page

    private UIButton equipBagBack;

    private UIButton equipBag;

    /// <summary>
    /// When true, the next showInfoPage clears the flag and rebuilds the info view, so a caller can
    /// request a rebuild before switching views.
    /// </summary>
    public bool isfreshInfo = false;

    /// <summary>
    /// True after showBagPage and false after showInfoPage succeeds; showPageAuto reads it to
    /// decide whether to switch views.
    /// </summary>
    public bool isBagPage = false;
    private ItemGrid lastItemGrid;

    /// <summary>
    /// The guide marker, with id 20001, is attached to a single bag cell and kept across rebuilds
    /// so the old one can be destroyed before a new cell gets it.
    /// </summary>
    GuideInfo guideInfo;

    /// <summary>
    /// Set when at least one jewel cell is requested; UpdateJewelGrid hides the tip label when it
    /// is true.
    /// </summary>
    bool tipsFlag = false;

    /// <summary>
    /// Every child is resolved by a fixed path, so a missing child makes Find or GetComponent fail
    /// with a NullReferenceException; the info view and its tip start hidden.
    /// </summary>
    public EquipChuanDaiPage(Transform tran)
    {
        transform = tran;
        equipBagPage = transform.Find("equipBagPage");
        equipInfoPage = transform.Find("equipInfoPage");

        equipName = equipInfoPage.Find("upPart/name").GetComponent<UILabel>();
        level = equipInfoPage.Find("upPart/level").GetComponent<UILabel>();
        icon = equipInfoPage.Find("upPart/icon");
        attNum = equipInfoPage.Find("middlePart/currentNum").GetComponent<UILabel>();
        jeweelSV = equipInfoPage.Find("belowPart/ScrollView").GetComponent<UIScrollView>();
        jewelScrollView = equipInfoPage.Find("belowPart/ScrollView").GetComponent<UIPanel>();
        jewelGrid = equipInfoPage.Find("belowPart/ScrollView/grid").GetComponent<UIGrid>();
        tips = equipInfoPage.Find("belowPart/tips").GetComponent<UILabel>();
        tips.gameObject.SetActive(false);

        equipBagBack = transform.Find("equipBagBack").GetComponent<UIButton>();
        equipBag = transform.Find("equipBag").GetComponent<UIButton>();

        equipInfoPage.gameObject.SetActive(false);

        scrollView = equipBagPage.Find("ScrollView").GetComponent<UIPanel>();
        equipGrid = equipBagPage.Find("ScrollView/Grid").GetComponent<UIGrid>();

        UIEventListener.Get(equipBagBack.gameObject).onClick = onClickBack;
        UIEventListener.Get(equipBag.gameObject).onClick = onClickBag;
        // 汉化
        transform.Find("equipBag/name").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("装备背包");
        transform.Find("equipBagBack/name").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("装备信息");
        transform.Find("equipInfoPage/upPart/tips").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("强化等级：");
        transform.Find("equipInfoPage/middlePart/name").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("基础属性：");
        transform.Find("equipInfoPage/middlePart/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("镶嵌属性");
        transform.Find("equipInfoPage/belowPart/tips").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("该装备可镶嵌外攻宝石");
    }

    public void OnShow(int page = -1)
    {
        // The page argument plays no part; only whether an equipment is set decides the view.
        if (currentEquipInfo != null)
            onClickBack(null);
        else
            onClickBag(null);
    }

    public void OnHide()
    {
    }
    /// <summary>
    /// Marks the bag button by adding a RedPoint component; clearRedPoint destroys the component
    /// that GetComponent finds.
    /// </summary>
    public void showRedPoint()
    {
        equipBag.gameObject.AddComponent<RedPoint>();
    }

    public void clearRedPoint()
    {
        GameObject.Destroy(equipBag.GetComponent<RedPoint>());
    }

    public void refreshBag()
    {
        addItem2Bag();
    }

    /// <summary>
    /// With an equipment set, the view switches to info if the bag is showing, and then the info
    /// view is rebuilt in every case.
    /// </summary>
    public void showPageAuto()
    {
        if (currentEquipInfo != null)
        {
            if(isBagPage)
                onClickBack(null);
            refreshInfo();
        }
        else
            onClickBag(null);

    }

    public void refreshInfo()
    {
        addInfo2Page();
    }

    public void SetHeroInfo(HeroInfo info)
    {
        currentHeroInfo = info;
    }
    public void SetEquipInfo(EquipItemInfo equipInfo)
    {
        currentEquipInfo = equipInfo;
    }

    /// <summary>
    /// Rebuilds the bag grid from EquipManager's list; a null or empty list returns early and
    /// leaves the existing cells in place.
    /// </summary>
    private void addItem2Bag()
    {
        ItemGrid itemGrid;

        List<EquipItemInfo> itemList = EquipManager.GetList();

        if (itemList == null || itemList.Count == 0)
            return;

        // DestroyImmediate removes the old cells at once, so the child count read later holds only
        // the cells added in this pass.
        List<Transform> itemTransform = equipGrid.GetChildList();
        foreach (Transform each in itemTransform)
        {
            GameObject.DestroyImmediate(each.gameObject);
        }


        bool isFirstUnworn = true;

        foreach (EquipItemInfo equipInfo in itemList)
        {
            // Only equipment with heroID zero gets a cell; the label shows the strengthen level
            // only when it is above zero.
            if (equipInfo.heroID == 0)
            {
                {
                    itemGrid = ItemGrid.GetItemGrid();
                    itemGrid.Select = false;
                    UIEventListener.Get(itemGrid.gameObject).onClick = ClickBagItem;

                    // 加入装备信息

                    itemGrid.Info = equipInfo;
                    if (equipInfo.strengthen_level > 0)
                        itemGrid.Label = equipInfo.strengthen_level.ToString();
                    else
                        itemGrid.Label = string.Empty;

                    equipGrid.AddChild(itemGrid.transform);

                    NguiUtil.BringToTop(scrollView.gameObject, itemGrid.gameObject);

                    // The first listed cell receives the guide marker, and the marker's previous
                    // object is destroyed first.
                    if (isFirstUnworn)
                    {
                        if (guideInfo)
                        {
                            GameObject.DestroyImmediate(guideInfo.transform.gameObject);
                        }
                        guideInfo = itemGrid.gameObject.AddComponent<GuideInfo>();
                        guideInfo.id = 20001;
                        guideInfo.transform = itemGrid.gameObject.transform;
                        isFirstUnworn = false;
                    }
                }
            }
        }
        
        // Pads the grid with empty cells up to 25: 7 listed items add 18 blanks, while 30 items
        // add none. Blank cells have no Info and no click handler.
        int count = equipGrid.GetChildList().Count;
        if (count < 25)
        {
            for (int i = count; i < 25; i++)
            {
                itemGrid = ItemGrid.GetItemGrid();
                itemGrid.Select = false;

                equipGrid.AddChild(itemGrid.transform);

                NguiUtil.BringToTop(scrollView.gameObject, itemGrid.gameObject);

                // Unity's null check is also true for a destroyed component, so when no item was
                // listed the first blank cell gets the marker.
                if (guideInfo == null)
                {
                    guideInfo = itemGrid.gameObject.AddComponent<GuideInfo>();
                    guideInfo.id = 20001;
                    guideInfo.transform = itemGrid.gameObject.transform;
                }
            }
        }
    }

    public void buttonTrue()
    {
        NguiUtil.SetGrey(equipBagBack.gameObject, false);
    }

    /// <summary>
    /// Fills the info view, for example attribute name "X" with growth 120 gives "X+120"; with no
    /// equipment set it shows the bag view and greys the back button.
    /// </summary>
    private void addInfo2Page()
    {
        if (currentEquipInfo != null)
        {
            NguiUtil.SetGrey(equipBagBack.gameObject, false);

            currentEquipConf = EquipManager.getEquipAdvanceConf(currentEquipInfo.Conf.ID);
            int itemPos = EquipManager.getEquipPos(currentEquipConf.id);
            int itemLv = currentEquipInfo.strengthen_level;
            int itemQuality = currentEquipInfo.upgrade_level;
            EquipManager.setEquipQualityName(equipName, currentEquipConf.name, itemQuality);

            setCurrEqpOfIcon(icon);
            level.text = itemLv.ToString();

            // 基础属性
            string attName = EquipManager.getEquipAttributeName(currentEquipConf.id);
            // Growth is computed from the equipment's position, its upgrade level as quality, and
            // its strengthen level.
            int growAttribute = EquipManager.getEquipGrowAttribute(itemPos, itemQuality, itemLv);
            string att = attName + '+' + growAttribute.ToString();

            attNum.text = att;

            addJewelInfo();
        }
        else
        {
            showBagPage();
            NguiUtil.SetGrey(equipBagBack.gameObject, true);
        }
    }

    private void addJewelInfo()
    {
        // tipsFlag is reset before the grid is rebuilt, so the tip only reflects this build.
        tipsFlag = false;
        // 清除宝石格子
        clearJewelGrid();

        // If no slot maps to a known jewel, the async chain is skipped and UpdateJewelGrid runs at
        // once, which shows the tip.
        bool hasKnownJewel = false;
        foreach (int JewelID in currentEquipInfo.jewel_slots)
        {
            if (ItemManager.getJewelInfoByServerID(JewelID) != null)
            {
                hasKnownJewel = true;
                break;
            }
        }

        if (hasKnownJewel)
        {
            int index = 0;
            GetJewelInfoGrid(index, currentEquipInfo.jewel_slots);
        }
        else
        {
            UpdateJewelGrid();
        }
    }

    void GetJewelInfoGrid(int index, List<int> jewel_slots)
    {
        // Jewel cells are built one after another. Each async callback adds its cell and then
        // recurses with the next index, so grid order follows jewel_slots order. A slot of zero or
        // less is skipped, and the end of the list finishes the layout.
        if (index < jewel_slots.Count)
        {
            if (jewel_slots[index] > 0)
            {
                var jii = ItemManager.getJewelInfoByServerID(jewel_slots[index]);
                // A slot whose jewel lookup returns null builds no cell and the chain moves on to
                // the next slot.
                if (jii != null)
                {
                    tipsFlag = true;
                    // The cell arrives through a callback; it reads currentHeroInfo.Star, so a
                    // hero must be set. The next slot is only requested after this cell has been
                    // added, and UpdateJewelGrid runs once after the last slot.
                    JewelInfoGrid.GetJewelInfoGrid((JewelInfoGrid tempJewel) =>
                    {
                        tempJewel.HeroStar = currentHeroInfo.Star;
                        tempJewel.ItemID = jii.Conf.ID;
                        tempJewel.transform.parent = jewelScrollView.transform;
                        NguiUtil.BringToTop(transform.gameObject, tempJewel.gameObject);
                        jewelGrid.AddChild(tempJewel.transform);
                        // The scroll view is reset after each added cell so the list stays aligned
                        // while cells arrive one by one.
                        jeweelSV.ResetPosition();

                        ++index;
                        GetJewelInfoGrid(index, jewel_slots);
                    });
                }
                else
                {
                    GetJewelInfoGrid(index + 1, jewel_slots);
                }
            }
            else
            {
                GetJewelInfoGrid(index + 1, jewel_slots);
            }
        }
        else
        {
            UpdateJewelGrid();
        }
    }

    /**
     * 修改宝石格子
     */
    private void UpdateJewelGrid()
    {
        // With no jewel cell, the tip is built from the attribute name: the part before the
        // SPLIT_4 separator loses its last character, so "abc" inserts "ab". An empty first part
        // makes Remove throw ArgumentOutOfRangeException.
        if (tipsFlag)
        {
            tips.gameObject.SetActive(false);
        }
        else
        {
            tips.gameObject.SetActive(true);
            string attr = EquipManager.getEquipAttributeName(currentEquipInfo.ID);
            string jewelName = attr.Split(Split.SPLIT_4)[0];
            string jewelstr = LanguageXml.GetLanguage("该装备可以佩戴") + jewelName.Remove(jewelName.Length - 1) + LanguageXml.GetLanguage("宝石");
            tips.text = jewelstr;
        }
        // The scroll position and the grid layout are refreshed after the cells change.
        jeweelSV.ResetPosition();
        jewelGrid.repositionNow = true;
        jewelGrid.Reposition();
    }

    /**
     * 清除宝石格子
     */
    private void clearJewelGrid()
    {
        // Children are destroyed immediately so that new jewel cells added in the same frame are
        // the only children left.
        List<Transform> jeweelList = jewelGrid.GetChildList();

        foreach (Transform each in jeweelList)
        {
            GameObject.DestroyImmediate(each.gameObject);
        }
    }

    private void ClickBagItem(GameObject go)
    {
        // Blank padding cells carry no Info and are never wired to this handler; a click with no
        // hero set sends nothing.
        if (go != null && go.GetComponent<ItemGrid>() != null)
        {
            lastItemGrid = go.GetComponent<ItemGrid>();
            if (lastItemGrid.Info != null && currentHeroInfo!= null)
            {
                // Message 6158 carries a zero byte, the equipment server ID and the hero ID; no
                // local state changes here.
                SocketManager.Send(6158u,
                    (byte)0,
                    lastItemGrid.Info.ServerID,
                    currentHeroInfo.ID
                    );
            }
        }
    }

    private void onClickBack(GameObject go)
    {
        showInfoPage();
    }

    private void onClickBag(GameObject go)
    {
        showBagPage();
    }

    private void showInfoPage()
    {
        // With no equipment set, a popup shows for 1.5 seconds and the views stay as they are; the
        // isfreshInfo check below still runs and would switch to the bag view.
        if (currentEquipInfo == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有佩戴装备！"), 1.5f);
        }
        else
        {
            isBagPage = false;
            transform.gameObject.SetActive(true);

            // Only the button that leads to the other view stays visible.
            equipBagBack.gameObject.SetActive(false);
            equipBag.gameObject.SetActive(true);

            equipBagPage.gameObject.SetActive(false);
            equipInfoPage.gameObject.SetActive(true);
        }

        if (isfreshInfo)
        {
            isfreshInfo = false;
            addInfo2Page();
        }
    }

    /// <summary>
    /// Every call rebuilds the bag grid, so switching to the bag always shows the current list.
    /// </summary>
    private void showBagPage()
    {
        isBagPage = true;
        transform.gameObject.SetActive(true);

        equipBagBack.gameObject.SetActive(true);
        equipBag.gameObject.SetActive(false);

        equipInfoPage.gameObject.SetActive(false);
        equipBagPage.gameObject.SetActive(true);

        addItem2Bag();
    }

    /// <summary>
    /// Replaces the icon cell under place: it is offset by (5, -5), scaled by 0.85 and left without
    /// a label, since the level has its own label.
    /// </summary>
    private void setCurrEqpOfIcon(Transform place)
    {
        if (item != null)
        {
            GameObject.DestroyImmediate(item.gameObject);
        }
        if (currentEquipInfo != null)
        {
            item = ItemGrid.GetItemGrid();

            item.transform.parent = place;
            item.transform.localPosition = new Vector3(5, -5, 0);
            item.transform.localScale *= 0.85f;

            NguiUtil.BringToTop(place.gameObject, item.gameObject);
            item.Select = false;
            item.Info = currentEquipInfo;
            item.Label = string.Empty;
        }
    }
}
