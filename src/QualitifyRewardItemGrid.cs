/*
 * One row of the reward list. A loaded QRItem object gets this component, which finds its reward
 * grid and level label in Awake. Assigning Info adds a scaled-down item icon per reward, each
 * opening item tips on click, and sets the rank text.
 */
using UnityEngine;

public class QualitifyRewardItemGrid : MonoBehaviour
{
    UIGrid _rewardGrid;
    UILabel _levelLabel;
    QualitifyRewardItemInfo _info;
	public QualitifyRewardItemGrid ()
	{
	}

    public static QualitifyRewardItemGrid GetQualitifyRewardItemGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("QRItem");
        go.AddComponent<QualitifyRewardItemGrid>();
        return go.GetComponent<QualitifyRewardItemGrid>();
    }

    public void Awake()
    {
        _rewardGrid = CommonUtil.GetComponent<UIGrid>(this.transform, "rewardListCont");
        _levelLabel = CommonUtil.GetComponent<UILabel>(this.transform, "levelTxt");
    }

    public QualitifyRewardItemInfo Info
    {
        set
        {
            // The comparison is by reference, so assigning the same instance again skips
            // UpdateView.
            if (_info != value)
            {
                _info = value;
                UpdateView();
            }
        }
    }

    private void UpdateView()
    {
        foreach (ItemInfo item in _info.itemInfoList)
        {
            ItemGrid itemGrid = ItemGrid.GetItemGrid();
            // Icons are shrunk to 80% of their loaded scale.
            itemGrid.transform.localScale *= 0.8f;
            itemGrid.Info = item;
            _rewardGrid.AddChild(itemGrid.transform);
            NguiUtil.BringToTop(this.gameObject, itemGrid.gameObject);
            UIEventListener.Get(itemGrid.gameObject).onClick = OnClickItem;
            itemGrid.Select = false;
        }
        _levelLabel.text = LanguageXml.GetLanguage("第") + _info.levelStr + LanguageXml.GetLanguage("名");
    }

    private void OnClickItem(GameObject obj)
    {
        ItemGrid item = obj.GetComponent<ItemGrid>();
        if (item != null)
        {
            ItemTips.Show(item.ItemID, null);
        }
    }
}
