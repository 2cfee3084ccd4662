/*
 * Lets the player feed bag materials into one engrave attribute of one hero and previews the
 * result before sending it. OnShow clears the selection and asks ItemManager to reload the bag.
 * Only when that first "ItemUpdate" arrives does OnItemUpdate read the panel data, subscribe to
 * item changes and to the replies for commands 5054 and 6155, and draw everything. Each preview
 * (target level, leftover exp, gold cost) is recomputed from chooseItemDict plus the stored
 * engrave level and exp in dataInfo. OnStartClick sends the selection as command 5053, and
 * OnCmd_5054 writes the server's new level and exp back into dataInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroEngraveMainPanel : AppModule
{
    /// <summary>
    /// Engrave state handed over by the list panel. engraveDict maps a hero ID to a list of
    /// per-attribute entries read at attributeIndex - 1, and OnCmd_5054 updates those entries in
    /// place.
    /// </summary>
    private Cmd_5052 dataInfo;
    private HeroInfo heroInfo;
    /// <summary>
    /// One-based attribute slot, 1 to 4. It keys conf.MingkeDict directly and is shifted down by
    /// one to index the engrave list.
    /// </summary>
    private int attributeIndex;

    private UILabel jinbiLabel;
    private UILabel shuijingLabel;

    private HeroCardGrid cardGrid;
    private UISprite attributeSprite;
    private UILabel attributeLabel_1;
    private UILabel attributeLabel_2;
    private UISlider attributeExpSlider;
    private UILabel attributeExpLabel;
    private UIGrid itemGrid;
    private UIButton startButton;
    private UILabel goldLabel;

    /// <summary>
    /// Bag items that qualify as engrave material, in display order; grid children are matched to
    /// it by position.
    /// </summary>
    private List<ItemInfo> itemInfoList;
    /// <summary>
    /// Chosen materials keyed by ServerID. Each value is a separate ItemInfo whose Count is how
    /// many of that bag item are chosen, held at or below the bag count by OnItemClick.
    /// </summary>
    private Dictionary<int, ItemInfo> chooseItemDict;

    public HeroEngraveMainPanel()
    {

    }

    protected override void OnAwake()
    {
        // Closing goes through OnHideClick so that the list panel is shown again.
        CloseButton.AddCloseButton(transform, OnHideClick);
        jinbiLabel = CommonUtil.GetComponent<UILabel>(transform, "jinbiBtn/jinbiLabel");
        shuijingLabel = CommonUtil.GetComponent<UILabel>(transform, "shuijingBtn/shuijingLabel");

        cardGrid = HeroCardGrid.GetHeroCard();
        cardGrid.transform.parent = transform;
        cardGrid.transform.localScale = Vector3.one;
        cardGrid.transform.localPosition = new Vector3(-480, 280, 0);
        // A zero-size collider leaves the card with no click area on this panel.
        cardGrid.gameObject.GetComponent<BoxCollider>().size = Vector3.zero;
        NguiUtil.BringToTop(gameObject, cardGrid.gameObject);
        cardGrid.Clear();
        attributeSprite = CommonUtil.GetComponent<UISprite>(transform, "shuxing/icon");
        attributeLabel_1 = CommonUtil.GetComponent<UILabel>(transform, "shuxing/label_1");
        attributeLabel_2 = CommonUtil.GetComponent<UILabel>(transform, "shuxing/label_2");
        attributeExpSlider = CommonUtil.GetComponent<UISlider>(transform, "shuxing/expSlider");
        attributeExpLabel = CommonUtil.GetComponent<UILabel>(transform, "shuxing/expSlider/expLabel");
        UIEventListener.Get(transform.Find("shuxing/prevButton").gameObject).onClick = OnAttributePrevClick;
        UIEventListener.Get(transform.Find("shuxing/nextButton").gameObject).onClick = OnAttributeNextClick;
        UIEventListener.Get(transform.Find("wupin/startButton").gameObject).onClick = OnStartClick;
        itemGrid = CommonUtil.GetComponent<UIGrid>(transform, "wupin/wupinPanel/wupinGrid");
        startButton = CommonUtil.GetComponent<UIButton>(transform, "wupin/startButton");
        goldLabel = CommonUtil.GetComponent<UILabel>(transform,"wupin/goldLabel");

        itemInfoList = new List<ItemInfo>();
        chooseItemDict = new Dictionary<int, ItemInfo>();

        transform.Find("wupin/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("铭刻升级材料：");
    }

    protected override void OnShow()
    {
        // Selections from an earlier showing are dropped, so each showing starts with nothing
        // chosen.
        itemInfoList.Clear();
        chooseItemDict.Clear();
        // Drawing waits for the bag to reload, because RefreshItem reads the bag dictionary.
        ItemManager.AddEventListener("ItemUpdate", OnItemUpdate);
        ItemManager.UpdateList(ItemEnum.BAG);
    }

    private void OnItemUpdate(BaseEvent e)
    {
        // The update listener is one-shot; later bag changes come through "ItemChange" until
        // OnHide removes it along with the two command listeners.
        ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);
        ItemManager.AddEventListener("ItemChange", OnItemChange);
        SocketManager.AddCmdListener(5054, OnCmd_5054);
        SocketManager.AddCmdListener(6155, OnCmd_6155);
        // The data is the array built by the list panel's OnEngraveClick: the Cmd_5052 state, the
        // hero, and the one-based slot number.
        object[] t = (object[])data;


        dataInfo = (Cmd_5052)t[0];
        heroInfo = (HeroInfo)t[1];
        attributeIndex = (int)t[2];

        // Drawing is deferred to the next frame, as are the other redraws triggered by events in
        // this panel.
        Main.RunInNextFrame(new Action(() => {
            RefreshHero();
            RefreshItem();
            RefreshMoney();
        }));
    }

    private void RefreshHero()
    {
        // Both values are previews that already count the chosen materials, not the stored level
        // alone.
        int level = GetTargetLevel();
        int levelExp = GetTargetLevelExp();
        cardGrid.Info = heroInfo;
        HeroConf conf = ConfigManager.Instance.heroConfMap[heroInfo.HeroID];
        int attributeType = conf.MingkeDict[attributeIndex];
        attributeLabel_1.text = "Lv." + level;
        // Level 0 reads no row from heroMingkeConfDictionary, so its bonus is written as +0.
        if (level == 0)
        {
            attributeLabel_2.text = HeroAttribute.GetDes(attributeType) + LanguageXml.GetLanguage("：+0");
        }
        else
        {
            attributeLabel_2.text = HeroAttribute.GetDes(attributeType) + LanguageXml.GetLanguage("：+") + ConfigManager.Instance.heroMingkeConfDictionary[level].GetValue(attributeType);
        }

        // When the config gives 0 exp for this level, the bar shows 0/0 instead of dividing by
        // zero.
        if (HeroMingkeXML.GetNeedExp(level) == 0)
        {
            attributeExpSlider.value = 0;
            attributeExpLabel.text = "0/0";
        }
        else
        {
            // Fill is leftover exp over the exp this level needs; for example, 50 of 100 gives
            // 0.5.
            attributeExpSlider.value = (float)levelExp / HeroMingkeXML.GetNeedExp(level);
            attributeExpLabel.text = levelExp + "/" + HeroMingkeXML.GetNeedExp(level);
        }
    }

    private void RefreshItem()
    {
        // The list is rebuilt from the bag on each call, so counts follow the latest bag contents.
        itemInfoList.Clear();

        foreach (ItemInfo info in ItemManager.GetItemDict(ItemEnum.BAG).Values)
        {
            int itemType = ConfigManager.Instance.itemConfMap[info.ID].Type;
            // Only these three item types are offered as material.
            if (itemType == 6001 || itemType == 6002 || itemType == 6005)
            {
                itemInfoList.Add(info);
            }
        }

        itemInfoList.Sort(SortItem);

        // A positive value means cells must be added and a negative value means surplus cells must
        // go; for example, 7 items and 9 cells give -2, so two cells are removed.
        int needMore = itemInfoList.Count - itemGrid.GetChildList().Count;

        for (; needMore > 0; --needMore)
        {
            ItemGrid newGrid = ItemGrid.GetItemGrid();
            this.itemGrid.AddChild(newGrid.transform);
            newGrid.transform.localScale = Vector3.one;
            NguiUtil.BringToTop(gameObject, newGrid.gameObject);
        }

        // Surplus cells are taken from the front. Every remaining cell is reassigned in the next
        // loop, so which cell goes does not matter.
        for (; needMore < 0; ++needMore)
        {
            Transform child = itemGrid.GetChild(0);
            NguiUtil.RemoveGridChild(itemGrid, child);
        }

        for (int i = 0; i < itemInfoList.Count; i++)
        {
            ItemInfo info = itemInfoList[i];
            var grid = CommonUtil.GetComponent<ItemGrid>(this.itemGrid.GetChild(i), string.Empty);
            grid.Info = info;
            UIEventListener.Get(grid.gameObject).onClick = OnItemClick;

            // A chosen item shows chosen/owned as its label, for example 3/10.
            if (chooseItemDict.ContainsKey(info.ServerID))
            {
                ItemInfo temp = chooseItemDict[info.ServerID];
                grid.Label = temp.Count + "/" + info.Count;
            }
        }

        goldLabel.text = GetItemNeedGold().ToString();
    }

    private void RefreshMoney()
    {
        jinbiLabel.text = Global.ActorInfo.Gold.ToString();
        shuijingLabel.text = Global.ActorInfo.Diamand.ToString();
    }

    private void OnAttributePrevClick(GameObject obj)
    {
        // Stepping back from slot 1 wraps to slot 4, and OnAttributeNextClick wraps 4 to 1. The
        // selection is kept, so the preview then applies it to the new slot.
        attributeIndex -= 1;

        if (attributeIndex <= 0)
        {
            attributeIndex = 4;
        }

        RefreshHero();
    }

    private void OnAttributeNextClick(GameObject obj)
    {
        attributeIndex += 1;

        if (attributeIndex > 4)
        {
            attributeIndex = 1;
        }

        RefreshHero();
    }

    private void OnStartClick(GameObject obj)
    {
        // Nothing is sent while no material is chosen; an alert is shown instead.
        if (chooseItemDict.Count <= 0)
        {
            Alarm.Show(LanguageXml.GetLanguage("未选择铭刻材料！"), null, string.Empty, string.Empty, false, true, true);
            return;
        }

        ByteArray ba = new ByteArray();

        // Each chosen item becomes two unsigned ints, ServerID then count, which is 8 bytes per
        // entry. The entry count is sent alongside so the bytes can be split.
        foreach (ItemInfo info in chooseItemDict.Values)
        {
            ba.WriteUnsignedInt((uint)info.ServerID);
            ba.WriteUnsignedInt((uint)info.Count);
        }
        
        // Command 5053 carries the hero ID, the slot as a ushort, the number of entries and the
        // packed entries. The result comes back through OnCmd_5054.
        SocketManager.Send(5053, new object[] { heroInfo.ID, (ushort)attributeIndex, chooseItemDict.Count, ba });
        // The selection is cleared as soon as the request is sent, without waiting for the reply.
        chooseItemDict.Clear();
    }

    private void OnItemClick(GameObject obj)
    {
        var grid = obj.GetComponent<ItemGrid>();
        // Refuses the click when stored exp plus chosen exp plus this item's exp would reach
        // GetMaxExp. For example, 30 + 100 + 50 = 180 passes against a cap of 200 but is refused
        // against a cap of 180.
        if (GetItemExp() + dataInfo.engraveDict[heroInfo.ID][attributeIndex - 1].Exp + HeroMingkeXML.GetExpConf(ConfigManager.Instance.itemConfMap[grid.Info.ID].Quality).exp >= GetMaxExp())
        {
            Alarm.Show(LanguageXml.GetLanguage("经验已满！"), null, string.Empty, string.Empty, false, true, true);
            return;
        }

        // The cost checked is that of the items already chosen, before this click adds one.
        if (GetItemNeedGold() > Global.ActorInfo.Gold)
        {
            Alarm.Show(LanguageXml.GetLanguage("金币不足！"), null, string.Empty, string.Empty, false, true, true);
            return;
        }

        // Clicking an item that is already chosen adds one more, up to the count in the bag.
        if (chooseItemDict.ContainsKey(grid.Info.ServerID))
        {
            ItemInfo temp = chooseItemDict[grid.Info.ServerID];
            if (temp.Count >= grid.Info.Count)
            {
                return;
            }
            temp.Count += 1;
        }
        else
        {
            // A fresh ItemInfo holds the chosen count, so the bag's own ItemInfo and its Count are
            // left as they are.
            ItemInfo temp = new ItemInfo(null);
            temp.ServerID = grid.Info.ServerID;
            temp.ID = grid.Info.ID;
            temp.Count = 1;
            chooseItemDict.Add(temp.ServerID, temp);
        }

        RefreshHero();
        RefreshItem();
    }

    private void OnItemReduceClick(GameObject obj)
    {
        var grid = obj.GetComponent<ItemGrid>();
        if (chooseItemDict.ContainsKey(grid.Info.ServerID))
        {
            ItemInfo temp = chooseItemDict[grid.Info.ServerID];
            temp.Count -= 1;

            if (temp.Count <= 0)
            {
                chooseItemDict.Remove(temp.ServerID);
            }
        }

        RefreshHero();
        RefreshItem();
    }

    private void OnItemChange(BaseEvent e)
    {
        // A bag change only rebuilds the material list; chosen entries keep their counts.
        Main.RunInNextFrame(new Action(() => {
            RefreshItem();
        }));
    }

    private void OnCmd_5054(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;
        Cmd_5054 cmd = new Cmd_5054(se.Data);
        // Result 0 is success; any other result shows the command's error text.
        if (cmd.Result == 0)
        {
            if (dataInfo.engraveDict.ContainsKey(cmd.ID))
            {
                // The new level and exp are written into the shared engrave entry, so later
                // previews start from them.
                HeroEngraveInfo heroEngraveInfo = dataInfo.engraveDict[cmd.ID][cmd.Index - 1];
                heroEngraveInfo.Level = cmd.Level;
                heroEngraveInfo.Exp = cmd.Exp;
            }

            Main.RunInNextFrame(new Action(() =>
            {
                RefreshHero();
            }));
        }
        else
        {
            Main.RunInNextFrame(new Action(() =>
            {
                Alarm.Show(cmd.GetError(), null, string.Empty, string.Empty, false, true, true);
            }));
        }
    }

    private void OnCmd_6155(BaseEvent e)
    {
        // Command 6155 only triggers a redraw of the gold and diamond labels from
        // Global.ActorInfo.
        Main.RunInNextFrame(new Action(() => 
        {
            RefreshMoney();
        }));
    }

    /// <summary>
    /// Orders materials by item type, then by id; equal items return 0.
    /// </summary>
    private int SortItem(ItemInfo info_1, ItemInfo info_2)
    {
        if (ConfigManager.Instance.itemConfMap[info_1.ID].Type < ConfigManager.Instance.itemConfMap[info_2.ID].Type)
        {
            return -1;
        }

        if (ConfigManager.Instance.itemConfMap[info_1.ID].Type > ConfigManager.Instance.itemConfMap[info_2.ID].Type)
        {
            return 1;
        }

        if (info_1.ID < info_2.ID)
        {
            return -1;
        }

        if (info_1.ID > info_2.ID)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Total exp the slot may still take: the sum of GetNeedExp from the stored level up to hero
    /// level / 4, with both ends included. For example, a stored level of 2 and a hero level of 22
    /// add the needs of levels 2 through 5.
    /// </summary>
    private int GetMaxExp()
    {
        int ret = 0;
        for (int i = dataInfo.engraveDict[heroInfo.ID][attributeIndex - 1].Level; i <= Mathf.Floor(heroInfo.Level / 4); ++i)
        {
            ret += HeroMingkeXML.GetNeedExp(i);
        }

        return ret;
    }

    /// <summary>
    /// Exp of the selection: each entry's item quality picks an exp conf, whose exp is multiplied
    /// by the chosen count.
    /// </summary>
    private int GetItemExp()
    {
        int ret = 0;

        foreach (ItemInfo info in chooseItemDict.Values)
        {
            HeroMingkeExpConf mingkeConf = HeroMingkeXML.GetExpConf(ConfigManager.Instance.itemConfMap[info.ID].Quality);
            ret += mingkeConf.exp * info.Count;
        }

        return ret;
    }

    /// <summary>
    /// Walks the selection the same way as GetItemExp but sums needGold; for example, 3 items at
    /// 100 gold each cost 300.
    /// </summary>
    private int GetItemNeedGold()
    {
        int ret = 0;

        foreach (ItemInfo info in chooseItemDict.Values)
        {
            HeroMingkeExpConf mingkeConf = HeroMingkeXML.GetExpConf(ConfigManager.Instance.itemConfMap[info.ID].Quality);
            ret += mingkeConf.needGold * info.Count;
        }

        return ret;
    }

    /// <summary>
    /// Starts from the stored level and the total exp, then spends exp level by level while it
    /// covers that level's need. For example, level 2 with 130 exp, where levels 2 and 3 need 80
    /// and 100, ends at level 3.
    /// </summary>
    private int GetTargetLevel()
    {
        int level = dataInfo.engraveDict[heroInfo.ID][attributeIndex - 1].Level;
        int exp = GetItemExp() + dataInfo.engraveDict[heroInfo.ID][attributeIndex - 1].Exp;

        while (exp > 0)
        {
            if (exp < HeroMingkeXML.GetNeedExp(level))
            {
                break;
            }

            exp -= HeroMingkeXML.GetNeedExp(level);
            ++level;
        }

        return level;
    }

    /// <summary>
    /// Runs the same walk as GetTargetLevel and returns the exp left over, 50 in that example. The
    /// two must stay in step for the bar to match the level label.
    /// </summary>
    private int GetTargetLevelExp()
    {
        int level = dataInfo.engraveDict[heroInfo.ID][attributeIndex - 1].Level;
        int exp = GetItemExp() + dataInfo.engraveDict[heroInfo.ID][attributeIndex - 1].Exp;

        while (exp > 0)
        {
            if (exp < HeroMingkeXML.GetNeedExp(level))
            {
                break;
            }

            exp -= HeroMingkeXML.GetNeedExp(level);
            ++level;
        }

        return exp;
    }

    /// <summary>
    /// Returns to the list panel and passes the hero, so the list reopens on the same hero.
    /// </summary>
    private void OnHideClick()
    {
        Hide();
        ModuleManager.Show(ModuleEnum.UI_HERO_ENGRAVE, heroInfo);
    }

    protected override void OnHide()
    {
        ItemManager.RemoveEventListener("ItemChange", OnItemChange);
        SocketManager.RemoveCmdListener(5054, OnCmd_5054);
        SocketManager.RemoveCmdListener(6155, OnCmd_6155);
    }
}
