/*
 * The cumulative-recharge tab. Init sets the deadline, rules and label texts. OnHolidayInfo shows
 * the total recharged and builds or refreshes one CumulativeRechargeGrid per entry of
 * HolidayXml.cumulativeRechargeDic, paired with state_list by position. OnGetHolidayReward shows
 * the claimed tier's items and marks its grid.
 */
using ProtoMsg;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CumulativeRechargePage : DailyRechargePage
{
	private List<CumulativeRechargeGrid> gridList;

	private UILabel totalYbTxt;

	public CumulativeRechargePage(Transform parent, string type) : base(parent, type)
	{
	}

	protected override void Init()
	{
		// The alarm raised here is hidden only in the grid-load callback in OnHolidayInfo.
		LoadingAlert.ShowAlarm(string.Empty, false, 0, true);
		this.funType = 107u;
		this.totalYbTxt = this.transform.Find("totalYbTxt").GetComponent<UILabel>();
		this.transform.Find("timeTxt").gameObject.GetComponent<UILabel>().text = ((TimeManager.Time < SingletonInstance<HolidayXml>.Instance.cumulativeRechargeEndTime) ? SingletonInstance<HolidayXml>.Instance.cumulativeRechargeEndTimeShow : LanguageXml.GetLanguage("已结束"));
		this.transform.Find("ruleTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则：\n1.活动期间，玩家累积充值达到指定金额\n即可领取奖励。\n2.奖励需在活动期间及时领取，逾期无法补领。\n活动截止日期：");
		this.transform.Find("txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前累计充值：");
		this.gridList = new List<CumulativeRechargeGrid>();
	}

	protected override void OnHolidayInfo(BaseEvent be)
	{
		stRetHolidayAct_SC stRetHolidayAct_SC = ((ProtoEvent)be).GetData<stRetHolidayAct_SC>();
		this.totalYbTxt.text = stRetHolidayAct_SC.recharge.ToString();
		int i = 0;
		int num = this.gridList.Count;
		if (num == 0)
		{
			Main.Instance.StartLoad("CumulativeRechargeGrid", delegate(GameObject obj, string tag)
			{
				// If the page was hidden before the load finished, no grids are built and gridList
				// stays empty, so the next reply loads again. The template is destroyed either
				// way.
				if (this.isShow)
				{
					obj.transform.parent = this.transform;
					UIGrid listGrid = this.transform.Find("listGrid").GetComponent<UIGrid>();
					using (Dictionary<int, HoliyDayRechargeModel>.Enumerator modelEnumerator = SingletonInstance<HolidayXml>.Instance.cumulativeRechargeDic.GetEnumerator())
					{
						while (modelEnumerator.MoveNext())
						{
							KeyValuePair<int, HoliyDayRechargeModel> modelEntry = modelEnumerator.Current;
							GameObject gridObject = (GameObject)UnityEngine.Object.Instantiate(obj);
							listGrid.AddChild(gridObject.transform);
							CumulativeRechargeGrid cumulativeRechargeGrid = gridObject.AddComponent<CumulativeRechargeGrid>();
							// Data is set before ButtonState, matching the order the bargain page
							// uses.
							cumulativeRechargeGrid.Data = new DayRechargeState((uint)modelEntry.Key, 0);
							cumulativeRechargeGrid.ButtonState = (int)stRetHolidayAct_SC.state_list[i];
							this.gridList.Add(cumulativeRechargeGrid);
							i++;
						}
					}
				}
				UnityEngine.Object.Destroy(obj);
				LoadingAlert.HideAlarm();
			});
		}
		else
		{
			// Later replies loop over gridList's length and read state_list at the same positions.
			for (i = 0; i < num; i++)
			{
				this.gridList[i].ButtonState = (int)stRetHolidayAct_SC.state_list[i];
			}
		}
	}

	protected override void OnGetHolidayReward(BaseEvent be)
	{
		stRetHolidayActAw_SC stRetHolidayActAw_SC = ((ProtoEvent)be).GetData<stRetHolidayActAw_SC>();
		// The items shown come from the model whose key equals the reply's value.
		ItemAlert.Show(SingletonInstance<HolidayXml>.Instance.cumulativeRechargeDic[(int)stRetHolidayActAw_SC.value].itemList);
		using (List<CumulativeRechargeGrid>.Enumerator gridEnumerator = this.gridList.GetEnumerator())
		{
			while (gridEnumerator.MoveNext())
			{
				CumulativeRechargeGrid grid = gridEnumerator.Current;
				if (grid.Data.rechargeYb == stRetHolidayActAw_SC.value)
				{
					// The claimed tier's grid is set to state 2, and the search stops at the first
					// match.
					grid.ButtonState = 2;
					break;
				}
			}
		}
	}
}
