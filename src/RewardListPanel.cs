using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI_REWARD_LIST_PANEL: the items of a chapter chest that cannot be claimed yet (FubenRewardBox
/// shows it with the chest's List&lt;ItemInfo&gt; from Conf/fubenReward), each with its name and count.
/// </summary>
public class RewardListPanel : AppModule
{
    private UIGrid itemGrid;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        itemGrid = transform.Find("itemGrid").gameObject.GetComponent<UIGrid>();
        base.OnAwake();
    }

    protected override void OnShow()
    {
        ItemGrid grid;
        foreach (ItemInfo info in (List<ItemInfo>)data)
        {
            grid = ItemGrid.GetItemGrid();
            grid.transform.localPosition = Vector3.zero;
            grid.IsShowName = true;
            grid.Info = info;
            itemGrid.AddChild(grid.transform);
            UIEventListener.Get(grid.gameObject).onClick = ShowItemInfo;
            NguiUtil.BringToTop(itemGrid.gameObject, grid.gameObject);
        }
        base.OnShow();
    }

    private void ShowItemInfo(GameObject go)
    {
        ItemTips.Show(go.GetComponent<ItemGrid>().Info.ID);
    }
}
