/*
 * Shows up to four items drawn at random from the bonus list of the fuben whose id arrives as the
 * panel data; clicking an item opens its tips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamFubenRewardPanel : AppModule
{
    private UIGrid itemGrid;

    public TeamFubenRewardPanel()
    {

    }

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        itemGrid = transform.Find("itemGrid").gameObject.GetComponent<UIGrid>();

        UIEventListener.Get(transform.Find("closeBtn").gameObject).onClick = OnClosePanel;

        transform.Find("title").GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看奖励");
        transform.Find("timeIntr").GetComponent<UILabel>().text = LanguageXml.GetLanguage("通关副本有概率获得以下奖励：");
        transform.Find("closeBtn/timeIntr").GetComponent<UILabel>().text = LanguageXml.GetLanguage("关闭");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        // The panel data must be an int fuben id present in fubenMap. The bonus list is copied so
        // that picks can be removed without touching the config.
        List<int> itemIdList = ConfigManager.Instance.fubenMap[(int) data].ItemBonus;
        List<int> sourceList = new List<int>();
        List<int> resultList = new List<int>();

        foreach (int id in itemIdList)
        {
            sourceList.Add(id);
        }

        int id2;
        // Each pick removes the chosen id from the copy so it is not drawn again. List.Remove
        // drops only one occurrence, so an id listed twice in the config can appear twice. With
        // only two bonus items, the loop stops after two picks.
        for (int i = 0; i < 4 && sourceList.Count > 0; ++i)
        {
            id2 = sourceList[RandomUtil.Random(0, sourceList.Count)];
            resultList.Add(id2);
            sourceList.Remove(id2);
        }

        ItemGrid grid;
        foreach (int id in resultList)
        {
            grid = ItemGrid.GetItemGrid();
            grid.transform.localPosition = Vector3.zero;
            grid.ItemID = id;
            itemGrid.AddChild(grid.transform);
            UIEventListener.Get(grid.gameObject).onClick = ShowItemInfo;
            NguiUtil.BringToTop(itemGrid.gameObject, grid.gameObject);
        }
        
        base.OnShow();
    }

    private void ShowItemInfo(GameObject go)
    {
        ItemTips.Show(go.GetComponent<ItemGrid>().ItemID);
    }

    private void OnClosePanel(GameObject go)
    {
        Hide();
    }
}
