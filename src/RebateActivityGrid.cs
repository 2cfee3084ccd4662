/*
 * Fills one row of a rebate activity list from a single entry. Assigning ActEntry picks a button
 * and status text from the entry state, and looks up the row's description, target and items by
 * the activity's funid and the entry id. A claim sends the entry id to RebateProxy.
 */
using UnityEngine;
using ProtoMsg;

public class RebateActivityGrid : ThanksgivingActivityGrid
{
	//用于扩展活动的描述类型
	private const int LOGIN = 0;
	
	private stActEntry aActEntry;
	
	public stActEntry ActEntry
	{
		get { return aActEntry; }
		set
		{
			aActEntry = value;

			// Both buttons are hidden and goBtn's grey state is cleared first, so a reused row
			// keeps nothing from its previous entry. A state that matches none of the three
			// branches leaves both buttons hidden and the text empty.
			goBtn.SetActive (false);
			getBtn.SetActive (false);
			NguiUtil.SetGreyAndBoxCollider (goBtn, false);

			string str = string.Empty;
			if (value.state == (uint)ActivityStateType.NOT_FINISH)
			{
				str = LanguageXml.GetLanguage ("未达成");
				NguiUtil.SetGreyAndBoxCollider(goBtn, true);
				goBtn.SetActive (true);
			}
			else if (value.state == (uint)ActivityStateType.FINISH)
			{
				str = LanguageXml.GetLanguage ("领取");
				getBtn.SetActive (true);
			}
			else if (value.state == (uint)ActivityStateType.RECEIVED)
			{
				str = LanguageXml.GetLanguage ("已领取");
				goBtn.SetActive (true);
				NguiUtil.SetGreyAndBoxCollider(goBtn, true);
			}
			
			stateTxt.text = str;
			// The funid comes from the proxy's current ActivityInfo, so that info must be loaded
			// before any entry is assigned.
			RebateActivityModel model = SingletonInstance<RebateActivityXml>.Instance.GetRebateActivityModel ((int)RebateProxy.Instance.ActivityInfo.funid, (int)value.entryid);
			//内容
			nameTxt.text = "[FFDC28]" + model.desc + "[-][FFFFFF](" + value.extparam + "/" +  model.targetValue +")[-]";
			//物品

			UpdateItemList (model.itemList2);
		}
	}
	
	//领取奖励
	protected override void GetReward()
	{
		// Sends only the entry id. The resulting state arrives through the page's UPDATAE_REWARD
		// handler.
		RebateProxy.Instance.ReqGetReward(aActEntry.entryid);
	}
	
	//前往目标
	protected override void GoCompleteTarget(GameObject go)
	{
	}
	
	//表格组件通用事务
	protected override void CompleteTarget(uint type)
	{
	}
}
