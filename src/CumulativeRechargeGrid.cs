/*
 * A DailyRechargeGrid variant that sets funType 107 and shows the cumulative-recharge model's name
 * and items for its rechargeYb.
 */
using UnityEngine;

public class CumulativeRechargeGrid : DailyRechargeGrid
{
	protected override void CreateItemList()
	{
		this.funType = 107u;
		HoliyDayRechargeModel cumulativeRechargeModel = SingletonInstance<HolidayXml>.Instance.GetCumulativeRechargeModel((int)base.data.rechargeYb);
		this.nameTxt.text = cumulativeRechargeModel.desc;
		base.UpdateItemList(cumulativeRechargeModel.itemList);
	}
}
