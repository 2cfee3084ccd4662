/*
 * Builds the level-gift list from WelfareProxy.Instance.levelGiftInfo and the configured level
 * gifts. Each refresh clears the grid and adds one row per server gift in sorted order, matched to
 * its config by level. It then appends a flag-0 row for each config the server did not mention.
 * Awake builds once from cached data, and the LEVEL_GIFT_INFO listener is active only between Show
 * and Hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WelfareDengjiPage : WelfareBasePage
{
    private UIScrollView scrollView;

    private UIGrid itemGrid;

    private UIScrollBar scrollBar;

    public WelfareDengjiPage(Transform parent, WelfarePanelPage type) : base(parent, type)
    {
    }

    protected override void Awake()
    {
        UIPanel panel = transform.Find("itemPanel").gameObject.GetComponent<UIPanel>();
        panel.depth = ModuleManager.TopDepth;

        itemGrid = CommonUtil.GetComponent<UIGrid>(transform, "itemPanel/itemGrid");
        scrollView = transform.Find("itemPanel").gameObject.GetComponent<UIScrollView>();
        scrollBar = transform.Find("scrollBar").gameObject.GetComponent<UIScrollBar>();
        OnstRetLevelGiftInfo(null);
    }

    public override void Show()
    {
        WelfareProxy.Instance.AddEventListener("LEVEL_GIFT_INFO", OnstRetLevelGiftInfo);
        base.Show();
    }

    public override void Hide()
    {
        WelfareProxy.Instance.RemoveEventListener("LEVEL_GIFT_INFO", OnstRetLevelGiftInfo);
        base.Hide();
    }

    private void OnstRetLevelGiftInfo(BaseEvent e)
    {
        if (WelfareProxy.Instance.levelGiftInfo == null)
        {
            return;
        }
        NguiUtil.RemoveGridAllChildren(itemGrid);
        scrollBar.value = 0;

        List<ProtoMsg.stLevelGift> giftList = WelfareProxy.Instance.levelGiftInfo.gift;
        List<WelfareDengjiConf> list = new List<WelfareDengjiConf>();
        list.AddRange(WelfareXML.GetDengjiList());
        // Sorts the proxy's own list in place, lower flag first and then lower level.
        giftList.Sort(SortList);
        int giftCount = giftList.Count;
        int confCount = list.Count;
        for (int i = 0; i < giftCount; i++)
        {
            ProtoMsg.stLevelGift gift = giftList[i];
            WelfareDengjiGrid grid = WelfareDengjiGrid.GetGrid();
            foreach (WelfareDengjiConf conf in list)
            {
                if (conf.level == gift.level)
                {
                    grid.Conf = conf;
                    // Matched configs are removed, so the loop after this one only sees configs
                    // without a server entry. The break right after Remove keeps the foreach from
                    // moving on over the changed list.
                    list.Remove(conf);
                    break;
                }
            }
            grid.transform.localScale = Vector3.one;
            grid.transform.localPosition = Vector3.zero;
            // Flag is set after Conf because the Flag setter reads the config's level.
            grid.Flag = gift.flag;
            itemGrid.AddChild(grid.transform);
        }

        foreach (WelfareDengjiConf conf in list)
        {
            WelfareDengjiGrid grid = WelfareDengjiGrid.GetGrid();
            grid.transform.localScale = Vector3.one;
            grid.transform.localPosition = Vector3.zero;
            grid.Conf = conf;
            grid.Flag = 0;
            itemGrid.AddChild(grid.transform);
        }

        itemGrid.Reposition();

        scrollView.ResetPosition();
    }

    private int SortList(ProtoMsg.stLevelGift gift1, ProtoMsg.stLevelGift gift2)
    {
        // For example, flag 0 level 30 sorts before flag 1 level 10, and flag 0 level 10 sorts
        // before flag 0 level 30.
        if (gift1.flag > gift2.flag)
        {
            return 1;
        }
        else if (gift1.flag < gift2.flag)
        {
            return -1;
        }
        else if (gift1.level > gift2.level)
        {
            return 1;
        }
        else if (gift1.level < gift2.level)
        {
            return -1;
        }
        // Gifts with the same flag and level compare as equal.
        return 0;
    }
}
