/*
 * Ranked reward table that pairs its child view items one-to-one with the configured reward list
 * each time it is shown. The view items are collected once on awake. Any item beyond the end of
 * the config list receives a default value instead.
 */
using UnityEngine;
public class PaiweiRankRewardPanel : AppModule
{
	UIGrid uiGrid;
    PaiweiRankRewardViewItem[] paiweiRankRewardViewItemList;
	public PaiweiRankRewardPanel ()
	{

	}
    protected override void OnAwake()
    {
        base.OnAwake();
        Vector3 closeButtonPos = base.transform.Find("CloseButtonPos").localPosition;
        CloseButton.AddCloseButton(base.transform, closeButtonPos, base.Hide);
        // This list is collected once. GetComponentsInChildren without arguments skips inactive
        // children, so the items must be active at awake time even though their setter may
        // deactivate them later.
        paiweiRankRewardViewItemList = gameObject.GetComponentsInChildren<PaiweiRankRewardViewItem>();

        base.transform.Find("titleSprite/Label1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("排名");
        base.transform.Find("titleSprite/Label2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励");
    }

    protected override void OnShow()
    {
        base.OnShow();
        for (int i = 0; i < paiweiRankRewardViewItemList.Length; i++)
        {
            PaiweiRankRewardViewItem viewItem = paiweiRankRewardViewItemList[i];
            // Child i pairs with config entry i. For example, with 5 items and 3 rewards, items 3
            // and 4 receive the default value.
            if (PaiweiScoreXml.Instance.paiweiRankRewardItemList.Count > i)
            {
                PaiweiRankRewardItem item = PaiweiScoreXml.Instance.paiweiRankRewardItemList[i];
                viewItem.PaiweiRankRewardItem = item;
            }
            else
            {
                viewItem.PaiweiRankRewardItem = default(PaiweiRankRewardItem);
            }
        }
    }

}
