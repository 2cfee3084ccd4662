/*
 * Runs the main enemy list view on a given transform. OnShow makes it visible, subscribes to the
 * RelationListInfo event and requests the list, and OnHide undoes both. Each reply updates the
 * daily revenge count label and sorts the entries with SortList. It then resizes the grid to one
 * EnemyGridItem per entry and gives each row its index and entry. The delete button opens the
 * separate delete module.
 */
using System;
using System.Linq;
using ProtoBuf;
using UnityEngine;

public class EnemyMainView
{
    private Transform transform;
    private UIGrid enemyGrid;
    private UILabel revengeCountTxt;
    private ProtoMsg.stRetEnemyList_SC stRetEnemyListModel = null;

    public EnemyMainView(Transform tf)
    {
        transform = tf;
        enemyGrid = CommonUtil.GetComponent<UIGrid>(transform,"friend/friendPanel/friendGrid");
        // The count label is created in code and right-aligned, not found in the prefab.
        revengeCountTxt = NguiUtil.CreateNewLabel(tf, new Vector3(400, 330, 0), "", 44, 435, 48, 100);
        revengeCountTxt.alignment = NGUIText.Alignment.Right;
        UIEventListener.Get(transform.Find("deleteSprite").gameObject).onClick = OnDeleteClick;
    }

    public void OnShow()
    {
        transform.gameObject.SetActive(true);
        RelationManager.AddEventListener("RelationListInfo",
                                         OnGetEnemyListInfo);
        SingletonInstance<RelationManager>.Instance.RequestEnemyListInfo();
    }

    public void OnHide()
    {
        transform.gameObject.SetActive(false);
        RelationManager.RemoveEventListener("RelationListInfo",
                                            OnGetEnemyListInfo);
    }

    private void OnDeleteClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_ENEMY_DELETE, null);
    }

    private void OnGetEnemyListInfo(BaseEvent e)
    {
        RelationEvent relationEvent = (RelationEvent) e;
        stRetEnemyListModel = (ProtoMsg.stRetEnemyList_SC) relationEvent.data;
        revengeCountTxt.text = LanguageXml.GetLanguage("今日复仇次数：") + stRetEnemyListModel.count + "/" +
                               stRetEnemyListModel.max_count;
        UpdateView();
    }

    private void UpdateView()
    {
        // Placeholder text that is replaced at the end of this method with the online and total
        // counts.
        CommonUtil.GetComponent<UILabel>(transform,"applySprite/applyLabel").text =
            LanguageXml.GetLanguage("仇敌( 0 / 0 )");

        // Sorts the reply's list in place, so each row index equals the entry's position in the
        // sorted order.
        stRetEnemyListModel.enemy_list.Sort(SortList);

        CheckEnemyCount(enemyGrid, stRetEnemyListModel.enemy_list.Count);
        int index = 0;
        int count = 0;
        foreach (var info in stRetEnemyListModel.enemy_list)
        {
            EnemyGridItem item = CommonUtil.GetComponent<EnemyGridItem>(enemyGrid.GetChild(index), String.Empty);
            // Index has to come before enemyInfo, because the enemyInfo setter redraws at once and
            // reads the index to pick the background.
            item.Index = index;
            index++;
            item.enemyInfo = info;
            // Counts online entries. For example, 2 online out of 5 shows as "(2/5)".
            if (info.online == 1) count++;
        }

        CommonUtil.GetComponent<UILabel>(transform, "applySprite/applyLabel").text =
            LanguageXml.GetLanguage("仇敌(") + count + "/" + stRetEnemyListModel.enemy_list.Count + ")";
    }

    /// <summary>
    /// Uses the same resizing as the delete panel, but new rows come from
    /// EnemyGridItem.GetEnemyGridItem, and extra rows are removed from the front.
    /// </summary>
    private void CheckEnemyCount(UIGrid grid, int count)
    {
        int rowDiff = count - grid.GetChildList().Count;

        while (rowDiff > 0)
        {
            var gridItem = EnemyGridItem.GetEnemyGridItem();
            grid.AddChild(gridItem.transform);
            gridItem.transform.localScale = Vector3.one;
            --rowDiff;
        }

        while (rowDiff < 0)
        {
            Transform grid1 = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, grid1);
            ++rowDiff;
        }
    }

    
    /// <summary>
    /// Online enemies come first, then higher enemy_level, then higher level. Full ties return 0,
    /// so their order after sorting is not defined.
    /// </summary>
    int SortList(ProtoMsg.stEnemyInfo info_1, ProtoMsg.stEnemyInfo info_2)
    {
        if (info_1.online == 1 && info_2.online == 0) return -1;
        if (info_1.online == 0 && info_2.online == 1) return 1;
        if (info_1.enemy_level > info_2.enemy_level) return -1;
        if (info_1.enemy_level < info_2.enemy_level) return 1;
        if (info_1.level > info_2.level) return -1;
        if (info_1.level < info_2.level) return 1;
        return 0;
    }
}
