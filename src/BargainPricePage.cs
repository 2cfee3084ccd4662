/*
 * The bargain-pack tab of the holiday activity. Init sets the deadline and rules text.
 * OnHolidayInfo builds one BargainPriceGrid per entry of HolidayXml.bargainPriceDic on the first
 * server reply, and on later replies only pushes new purchase counts. OnGetHolidayReward shows the
 * items just bought and updates the matching grid. Grids and state_list entries are paired by
 * position, matching dictionary enumeration order against server list order.
 */
using ProtoMsg;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BargainPricePage : DailyOnlineGiftPage
{
	private List<BargainPriceGrid> gridList;

	private int day;

	public BargainPricePage(Transform parent, string type) : base(parent, type)
	{
	}

	protected override void Init()
	{
		this.funType = 106u;
		// Shows the configured end-time text while TimeManager.Time is before bargainPriceEndTime,
		// and the ended text after that.
		this.transform.Find("timeTxt").gameObject.GetComponent<UILabel>().text = ((TimeManager.Time < SingletonInstance<HolidayXml>.Instance.bargainPriceEndTime) ? SingletonInstance<HolidayXml>.Instance.bargainPriceEndTimeShow : LanguageXml.GetLanguage("已结束"));
		this.transform.Find("otherui/txtbg/txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则：\n1.活动期间，玩家可以在这里购买各种特价礼包\n2.每日礼包会在次日凌晨0点刷新购买次数\n\n截止日期：");
		this.gridList = new List<BargainPriceGrid>();
	}

	protected override void OnHolidayInfo(BaseEvent be)
	{
		stRetHolidayAct_SC stRetHolidayAct_SC = ((ProtoEvent)be).GetData<stRetHolidayAct_SC>();
		// The server day is 1-based and is turned into an index into the daily model's item list,
		// for example day 3 reads itemList[2].
		this.day = (int)stRetHolidayAct_SC.day - 1;
		// The model keyed by dailyGiftVipLevel takes today's item count and price before any grid
		// reads it.
		BargainPriceModel bargainPriceModel = SingletonInstance<HolidayXml>.Instance.bargainPriceDic[SingletonInstance<HolidayXml>.Instance.dailyGiftVipLevel];
		ItemInfo itemInfo = bargainPriceModel.itemList[this.day];
		bargainPriceModel.count = itemInfo.Count;
		bargainPriceModel.price = (int)itemInfo.ExpiredTime;
		int i = 0;
		int num = this.gridList.Count;
		// An empty gridList means the grids are not built yet. The prefab is loaded once, cloned
		// per model, and the template is then destroyed.
		if (num == 0)
		{
			LoadingAlert.ShowAlarm(string.Empty, false, 0, true);
			Main.Instance.StartLoad("BargainPriceGrid", delegate(GameObject obj, string type)
			{
				obj.transform.parent = this.transform;
				UIGrid listGrid = this.transform.Find("listGrid").GetComponent<UIGrid>();
				using (Dictionary<int, BargainPriceModel>.Enumerator modelEnumerator = SingletonInstance<HolidayXml>.Instance.bargainPriceDic.GetEnumerator())
				{
					while (modelEnumerator.MoveNext())
					{
						KeyValuePair<int, BargainPriceModel> modelEntry = modelEnumerator.Current;
						GameObject gridObject = (GameObject)UnityEngine.Object.Instantiate(obj);
						listGrid.AddChild(gridObject.transform);
						BargainPriceGrid bargainPriceGrid = gridObject.AddComponent<BargainPriceGrid>();
						bargainPriceGrid.Data = new DayRechargeState((uint)modelEntry.Key, 0);
						// Data is set before ButtonState because the setter reads data.rechargeYb
						// to find its model.
						bargainPriceGrid.ButtonState = (int)stRetHolidayAct_SC.state_list[i];
						this.gridList.Add(bargainPriceGrid);
						i++;
					}
				}
				UnityEngine.Object.Destroy(obj);
				LoadingAlert.HideAlarm();
			});
		}
		else
		{
			// Later replies only update states, looping over the length of the server's list.
			num = stRetHolidayAct_SC.state_list.Count;
			for (i = 0; i < num; i++)
			{
				this.gridList[i].ButtonState = (int)stRetHolidayAct_SC.state_list[i];
			}
		}
	}

	protected override void OnGetHolidayReward(BaseEvent be)
	{
		VipBuyPanel.Dispose();
		stRetHolidayActAw_SC stRetHolidayActAw_SC = ((ProtoEvent)be).GetData<stRetHolidayActAw_SC>();
		using (List<BargainPriceGrid>.Enumerator gridEnumerator = this.gridList.GetEnumerator())
		{
			while (gridEnumerator.MoveNext())
			{
				BargainPriceGrid grid = gridEnumerator.Current;
				if (grid.Data.rechargeYb == stRetHolidayActAw_SC.value)
				{
					// The gap between the old state and the new count is how many packs were just
					// bought, for example state 1 and count 3 give 2.
					int count = Math.Abs(grid.ButtonState - (int)stRetHolidayActAw_SC.count);
					List<ItemInfo> itemList = SingletonInstance<HolidayXml>.Instance.bargainPriceDic[(int)stRetHolidayActAw_SC.value].itemList;
					// For the daily pack only today's item is shown. For any other pack, every
					// item in its list is shown with that same count.
					if ((int)stRetHolidayActAw_SC.value == SingletonInstance<HolidayXml>.Instance.dailyGiftVipLevel)
					{
						ItemInfo itemInfo = new ItemInfo(itemList[this.day].ID, count);
						List<ItemInfo> list = new List<ItemInfo>();
						list.Add(itemInfo);
						ItemAlert.Show(list);
					}
					else
					{
						List<ItemInfo> shownList = new List<ItemInfo>();
						using (List<ItemInfo>.Enumerator itemEnumerator = itemList.GetEnumerator())
						{
							while (itemEnumerator.MoveNext())
							{
								shownList.Add(new ItemInfo(itemEnumerator.Current.ID, count));
							}
						}
						ItemAlert.Show(shownList);
					}
					// The state is updated only after the count above has been computed from the
					// old value.
					grid.ButtonState = (int)stRetHolidayActAw_SC.count;
					break;
				}
			}
		}
	}
}
