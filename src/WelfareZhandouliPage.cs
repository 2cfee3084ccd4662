/*
 * Fills the combat-power reward tab. When gift info arrives, and once in Awake, the list is
 * cleared and rebuilt. Server gift entries are sorted and each is paired with the config of the
 * same power; configs left without an entry are added after them as not reached. Example: configs
 * 1000, 2000 and 3000 with entries 2000 claimed and 1000 unclaimed give rows 1000, 2000, then
 * 3000.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using ProtoMsg;

public class WelfareZhandouliPage : WelfareBasePage
{
	// 滚动视图
	private UIScrollView scrollView;
	// 列表格
	private UIGrid itemGrid;
	// 滚动条
    private UIScrollBar scrollBar;

	public WelfareZhandouliPage(Transform parent, WelfarePanelPage type)
        : base(parent, type)
	{
		
	}

	protected override void Awake()
	{
        // 设置面板
        UIPanel itemPanel = transform.Find("itemPanel").gameObject.GetComponent<UIPanel>();
        itemPanel.depth = ModuleManager.TopDepth;

        itemGrid = CommonUtil.GetComponent<UIGrid>(transform, "itemPanel/itemGrid");
		scrollView = transform.Find("itemPanel").gameObject.GetComponent<UIScrollView>();
		scrollBar = transform.Find("scrollBar").gameObject.GetComponent<UIScrollBar>();

		OnstRetFtGiftInfo(null);
	}

	public override void Show()
	{
		WelfareProxy.Instance.AddEventListener("FIGHT_GIFT_INFO", OnstRetFtGiftInfo);

		base.Show();
	}

	public override void Hide()
	{
		WelfareProxy.Instance.RemoveEventListener("FIGHT_GIFT_INFO", OnstRetFtGiftInfo);

		base.Hide();
	}

	/// <summary>
	/// 更新战斗力等级奖励
	/// </summary>
	private void OnstRetFtGiftInfo(BaseEvent e)
	{
		if (WelfareProxy.Instance.fightGiftInfo == null)
			return;

		NguiUtil.RemoveGridAllChildren(itemGrid);
		scrollBar.value = 0;
		List<stFtGift> giftList = WelfareProxy.Instance.fightGiftInfo.gift;
        List<WelfareZhandouliConf> confTemp = new List<WelfareZhandouliConf>();

        confTemp.AddRange(WelfareXML.GetZhandouliList());
        // Sorts the proxy's own list in place, by flag and then by power, both ascending.
        giftList.Sort(SortList);
        
		int len = giftList.Count;
        int confCount = confTemp.Count;
		for (int i = 0; i < len; i++)
		{
			stFtGift gift = giftList[i];
            WelfareZhandouliGrid grid = WelfareZhandouliGrid.GetGrid();

            // 去除
		    foreach(WelfareZhandouliConf item in confTemp)
            {
                // Each matched config is removed so it is neither reused nor added again as a
                // leftover. The break leaves the foreach right after Remove, since continuing to
                // enumerate a changed List throws.
                if (item.force == gift.ft)
                {
                    grid.Conf = item;
                    confTemp.Remove(item);
                    break;
                }
		    }

			grid.transform.localScale = Vector3.one;
			grid.transform.localPosition = Vector3.zero;
			grid.Info = gift;
			itemGrid.AddChild(grid.transform);
		}

        // 剩余
        foreach (WelfareZhandouliConf item in confTemp)
        {
            WelfareZhandouliGrid grid = WelfareZhandouliGrid.GetGrid();
            grid.transform.localScale = Vector3.one;
            grid.transform.localPosition = Vector3.zero;
            grid.Conf = item;
            // A null Info shows the not-reached button.
            grid.Info = null;
            itemGrid.AddChild(grid.transform);
        }
        
        itemGrid.Reposition();
		scrollView.ResetPosition();
	}

	// 排序
	private int SortList(stFtGift gift1, stFtGift gift2)
	{
        if(gift1.flag > gift2.flag)
        {
            return 1;   
        }
        else if(gift1.flag < gift2.flag)
        {
            return -1;
        }
        else
        {
            if(gift1.ft > gift2.ft)
            {
                return 1;
            }
            else if(gift1.ft < gift2.ft)
            {
                return -1;
            }
        }

        return 1;
	}
}
