/*
 * The spending-reward tab. Show registers for stRetOpenConsume_SC and requests it.
 * OnRetConsumeInfo builds one ConsumptionGiftGrid per configured tier on the first reply. On every
 * reply it sorts the server entries, assigns them to grids by position, and writes the next-tier
 * hint, deadline and total spent. Hide destroys the grids and unregisters, so each Show rebuilds
 * the list.
 */
using ProtoMsg;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsumptionPage : BasePage
{
	private UIGrid listGrid;

	private UILabel titleTxt;

	private UILabel consumYbTxt;

	private UIScrollView scrollView;

	private List<ConsumptionGiftGrid> cggList;

	private List<GameObject> gridContents;

	public ConsumptionPage(Transform parent, string type) : base(parent, type, null)
	{
	}

	protected override void Init()
	{
		this.gridContents = new List<GameObject>();
		UIPanel listPanel = this.transform.Find("list/listPanel").gameObject.GetComponent<UIPanel>();
		// Set two above the parent panel's depth, so the list draws on top of it.
		listPanel.depth = this.parent.gameObject.GetComponent<UIPanel>().depth + 2;
		this.titleTxt = this.transform.Find("titleTxt").gameObject.GetComponent<UILabel>();
		this.consumYbTxt = this.transform.Find("consumYbTxt").gameObject.GetComponent<UILabel>();
		this.scrollView = this.transform.Find("list/listPanel").gameObject.GetComponent<UIScrollView>();
		this.listGrid = this.transform.Find("list/listPanel/listGrid").gameObject.GetComponent<UIGrid>();
	}

	public override void Show()
	{
		// A fresh empty list sends the next reply down the build path.
		this.cggList = new List<ConsumptionGiftGrid>();
		ProtoManager.AddMsgListener<stRetOpenConsume_SC>(new Action<BaseEvent>(this.OnRetConsumeInfo));
		ProtoManager.Send<stOpenConsume_CS>(new stOpenConsume_CS());
		base.Show();
	}

	public override void Hide()
	{
		this.cggList.Clear();
		using (List<GameObject>.Enumerator gridEnumerator = this.gridContents.GetEnumerator())
		{
			while (gridEnumerator.MoveNext())
			{
				GameObject gridContent = gridEnumerator.Current;
				UnityEngine.Object.Destroy(gridContent);
			}
		}
		this.gridContents.Clear();
		// This removal pairs with the add in Show, so a hidden page gets no replies.
		ProtoManager.RemoveMsgListener<stRetOpenConsume_SC>(new Action<BaseEvent>(this.OnRetConsumeInfo));
		base.Hide();
	}

	private void OnRetConsumeInfo(BaseEvent be)
	{
		ProtoEvent protoEvent = (ProtoEvent)be;
		stRetOpenConsume_SC retInfo = protoEvent.GetData<stRetOpenConsume_SC>();
		Action<stRetOpenConsume_SC> UpdateInfo = delegate(stRetOpenConsume_SC consumeInfo)
		{
			string text = string.Empty;
			consumeInfo.info.Sort(new Comparison<stOpenConsume>(this.SortList));
			int count = consumeInfo.info.Count;
			ConsumptionGiftGrid consumptionGiftGrid;
			// Loops over every configured tier. The first count grids take the sorted server
			// entries, each mapped to its model through the entry's consume key.
			for (int count2 = OpenServerXML.consumeGiftDic.Count, i = 0; i < count2; i++)
			{
				if (i < count)
				{
					stOpenConsume stOpenConsume = consumeInfo.info[i];
					OpenserverModel openserverModel = OpenServerXML.GetConsumeGiftDic()[stOpenConsume.consume];
					openserverModel.state = (int)stOpenConsume.status;
					consumptionGiftGrid = this.cggList[i];
					consumptionGiftGrid.Data = openserverModel;
				}
				else
				{
					// Grids past the server entries keep the model they last held. The first one
					// whose yb exceeds total spending sets the hint, and the loop stops; for
					// example, 300 spent and a 500 tier gives 200 more.
					OpenserverModel openserverModel2 = this.cggList[i].Data;
					if (openserverModel2.yb > consumeInfo.consume)
					{
						text = string.Concat(new object[]
						{
							LanguageXml.GetLanguage("再消费"),
							openserverModel2.yb - consumeInfo.consume,
							LanguageXml.GetLanguage("元宝即可领取"),
							openserverModel2.yb,
							LanguageXml.GetLanguage("元宝礼包，")
						});
						break;
					}
				}
			}
			// After the end time the hint is replaced by the ended text; otherwise the deadline is
			// appended to it.
			if (TimeManager.Time >= consumeInfo.end_time)
			{
				text = LanguageXml.GetLanguage("活动截止时间：已结束");
			}
			else
			{
				text = text + LanguageXml.GetLanguage("活动截止时间：") + TimeUtil.ParseToDateString(consumeInfo.end_time);
			}
			this.titleTxt.text = text;
			this.consumYbTxt.text = LanguageXml.GetLanguage("已消费元宝：") + consumeInfo.consume;
		};
		if (this.cggList.Count == 0)
		{
			LoadingAlert.ShowAlarm(string.Empty, false, 0, true);
			Main.Instance.StartLoad("ConsumptionGiftGrid", delegate(GameObject obj, string str)
			{
				obj.transform.parent = this.transform;
				using (Dictionary<uint, OpenserverModel>.Enumerator giftEnumerator = OpenServerXML.GetConsumeGiftDic().GetEnumerator())
				{
					while (giftEnumerator.MoveNext())
					{
						KeyValuePair<uint, OpenserverModel> giftEntry = giftEnumerator.Current;
						GameObject gridObject = (GameObject)UnityEngine.Object.Instantiate(obj);
						gridObject.AddComponent<UIDragScrollView>().scrollView = this.scrollView;
						ConsumptionGiftGrid consumptionGiftGrid = gridObject.AddComponent<ConsumptionGiftGrid>();
						// Every tier starts at -1 until the server reply is applied just below.
						giftEntry.Value.state = -1;
						consumptionGiftGrid.Data = giftEntry.Value;
						this.cggList.Add(consumptionGiftGrid);
						this.gridContents.Add(gridObject);
						this.listGrid.AddChild(gridObject.transform);
					}
				}
				UpdateInfo(retInfo);
				UnityEngine.Object.Destroy(obj);
				LoadingAlert.HideAlarm();
			});
		}
		else
		{
			UpdateInfo(retInfo);
		}
	}

	/// <summary>
	/// Orders by CheckState, then by consume ascending. Status 0 maps to -1, so statuses 1, 0, 2
	/// sort as 0, 1, 2.
	/// </summary>
	private int SortList(stOpenConsume info1, stOpenConsume info2)
	{
		if (this.CheckState(info1.status) > this.CheckState(info2.status))
		{
			return 1;
		}
		if (this.CheckState(info1.status) < this.CheckState(info2.status))
		{
			return -1;
		}
		if (info1.consume > info2.consume)
		{
			return 1;
		}
		if (info1.consume < info2.consume)
		{
			return -1;
		}
		return 1;
	}

	private int CheckState(uint state)
	{
		if (state == 0u)
		{
			return -1;
		}
		return (int)state;
	}
}
