/*
 * A tip row made from a loaded RRTItem object with this component added. Assigning rebateItemInfo
 * shows the tier's recharge amount followed by a localized currency word.
 */
using UnityEngine;

public class RechargeRebateTipItemGrid : AppModule
{
    UILabel _numLabel;
    RebateItemInfo _rebateItemInfo;

    public RechargeRebateTipItemGrid()
    {
    }

    public static RechargeRebateTipItemGrid GetRechargeRebateTipItemGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("RRTItem");
        go.AddComponent<RechargeRebateTipItemGrid>();
        return go.GetComponent<RechargeRebateTipItemGrid>();
    }	

	public void Awake()
	{
        _numLabel = CommonUtil.GetComponent<UILabel>(transform, "numLabel");
	}

    public RebateItemInfo rebateItemInfo
    {
        get
        {
            return _rebateItemInfo;
        }
        // The label is found in Awake, so Awake must have run before this setter is used.
        set
        {
            _rebateItemInfo = value;
            _numLabel.text = _rebateItemInfo.recharge.ToString() + LanguageXml.GetLanguage("元宝");
        }
    }
}
