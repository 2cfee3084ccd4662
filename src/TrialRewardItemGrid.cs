/*
 * Builds one row of the sweep result list. The factory loads the row prefab and adds this
 * component, and Show fills the title with the floor number and adds one item icon per reward at
 * 0.9 scale.
 */
using UnityEngine;
using System.Collections.Generic;

internal class TrialRewardItemGrid : MonoBehaviour
{
    private UILabel titleTxt;
    private UIGrid itemGrid;

    public static TrialRewardItemGrid GetTrialRewardItemGrid()
    {
        GameObject gameObject = Main.Instance.StartLoadGrid("UI_GANG_TRIAL_RAIDS_RWD_ITEM");
        return gameObject.AddComponent<TrialRewardItemGrid>();
    }

    private void Awake()
    {
        titleTxt = transform.Find("titleTxt").gameObject.GetComponent<UILabel>();
        itemGrid = transform.Find("itemGrid").gameObject.GetComponent<UIGrid>();
    }

    public void Show(List<TrialRaidsRwdModel> rewardList)
    {
        // The floor is read from the first entry, so the list must not be empty.
        titleTxt.text = LanguageXml.GetLanguage("第") + rewardList[0].Floor.ToString() + LanguageXml.GetLanguage("关扫荡");

        foreach (TrialRaidsRwdModel model in rewardList)
        {
            ItemGrid item = ItemGrid.GetItemGrid();
            item.Info = model.ItemInfo;
            item.transform.localScale = Vector3.one;
            item.transform.localScale *= 0.9f;
            itemGrid.AddChild(item.transform);
        }
    }
}
