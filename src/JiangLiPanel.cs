/*
 * Shows the win and fail items for one PinZhanXML entry, chosen by FightCompareManager's
 * StPinZhanInfo_SC.cnt. Start reads three win items and one fail item into itemInfo. It then
 * builds one ItemGrid per entry inside the pailie grid, and clicking a grid opens ItemTips for
 * that item. A caller can set the static fromModule before the panel hides, and OnHide reopens
 * that module once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class JiangLiPanel : AppModule
{
    private Transform parent;
    private List<ItemInfo> itemInfo ;
    private List<ItemGrid> itemGridList;
    private UIGrid pailie;
    /// <summary>
    /// Static, so one value is shared by every instance. UI_NONE means nothing is reopened on hide.
    /// </summary>
    private static ModuleEnum fromModule = ModuleEnum.UI_NONE;

    public JiangLiPanel()
    {
    }

    /// <summary>
    /// Write-only: callers set the module to return to, and only OnHide reads it.
    /// </summary>
    public static ModuleEnum FromModule
    {
        set
        {
            fromModule = value;
        }
    }

    private void Awake()
    {
        // The close button calls Hide, and through it OnHide, which may reopen fromModule.
        CloseButton.AddCloseButton(base.transform, new Action(this.Hide), null);
        base.transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看奖励");
        base.transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("获胜奖励：");
        base.transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("失败奖励：");
    }
    public void Start()
    {
        print("start----------------------------");
        pailie = base.transform.Find("pailie").GetComponent<UIGrid>();
        itemInfo = new List<ItemInfo>();
        itemGridList = new List<ItemGrid>();

        // Reads indexes 0 to 2 of winRewardID and winRewardNum, so both arrays in the entry need
        // at least three items.
        for (int i = 0; i < 3;i++ )
        {
            ItemInfo item = new ItemInfo(null);
            item.ID = PinZhanXML.Instance.PinZhanInfo[FightCompareManager.Instance.StPinZhanInfo_SC.cnt].winRewardID[i];
            item.Count = PinZhanXML.Instance.PinZhanInfo[FightCompareManager.Instance.StPinZhanInfo_SC.cnt].winRewardNum[i];
            itemInfo.Add(item);
        }

        // The fail item is appended last, so it always sits at index 3 of itemInfo.
        ItemInfo failReward = new ItemInfo(null);
        failReward.ID = PinZhanXML.Instance.PinZhanInfo[FightCompareManager.Instance.StPinZhanInfo_SC.cnt].failRewardID;
        failReward.Count = PinZhanXML.Instance.PinZhanInfo[FightCompareManager.Instance.StPinZhanInfo_SC.cnt].failRewardNum;
        itemInfo.Add(failReward);

        // Four grids map in order onto itemInfo: grids 0 to 2 are the win items and grid 3 is the
        // fail item. The count must match the four entries added above.
        for (int i = 0; i < 4; i++) {
            ItemGrid itemGrid = ItemGrid.GetItemGrid();
            itemGrid.transform.localScale = Vector3.one * 0.9f;
            NguiUtil.BringToTop(gameObject, itemGrid.gameObject);
            itemGrid.Info = itemInfo[i];
            pailie.AddChild(itemGrid.transform);
            UIEventListener.Get(itemGrid.gameObject).onClick = OnIconClick;
            itemGridList.Add(itemGrid);  
        }
    }

    private void OnIconClick(GameObject obj) {
        // Finds the ItemGrid on the clicked object. Tips open by item ID, and only when the grid
        // has Info.
        ItemGrid itemGrid = CommonUtil.GetComponent<ItemGrid>(obj.transform, string.Empty);
        if (itemGrid.Info != null)
        {
            ItemTips.Show(itemGrid.Info.ID, null);
        }
    }


    protected override void OnHide()
    {
        //show fromModule
        if (fromModule != ModuleEnum.UI_NONE)
        {
            ModuleManager.Show(fromModule, null, true, false, true);
            // Reset after use, so a later hide with no new FromModule reopens nothing.
            fromModule = ModuleEnum.UI_NONE;
        }
    }
}
