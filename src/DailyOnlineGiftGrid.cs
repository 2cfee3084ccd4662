/*
 * Shows one day's gift in the daily online gift list. Assigning Data stores the state, shows the
 * row, applies ButtonState and fills the item list from HolidayXml. The claim button then sends a
 * holiday-award request with function type 104 and the row's day number. DailyRechargeGrid derives
 * from it and reuses the same Data flow.
 */
using UnityEngine;


public class DailyOnlineGiftGrid : SevenDaysRewardGrid
{    

    protected DayRechargeState data;

    /// <summary>
    /// Only set in CreateItemList, which the Data setter calls, so it holds its value only once
    /// Data has been assigned.
    /// </summary>
    protected uint funType;

    public DailyOnlineGiftGrid()
    { }

    public DayRechargeState Data
    {
        set
        {
            // A null value only hides the row and keeps the previously stored data.
            if (value == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                data = value; 
                gameObject.SetActive(true);                
                ButtonState = value.state;
                CreateItemList();
            }            
        }
        get
        {
            return data;
        }
    }

    protected override void CreateItemGrid()
    {
        itemScale = 0.65f;
        base.CreateItemGrid();
    }


    protected virtual void CreateItemList()
    {
        nameTxt.text = data.rechargeYb.ToString();

        funType = 104;
        // The day number is one-based, so day 1 reads dailyOnlineList[0]; rechargeYb must be at
        // least 1.
        UpdateItemList(HolidayXml.Instance.dailyOnlineList[(int)data.rechargeYb - 1]);
    }


    protected override void GetReward()
    {
        ProtoMsg.stReqHolidayActAw_CS msg = new ProtoMsg.stReqHolidayActAw_CS();
        msg.func_type = funType;
        msg.value = data.rechargeYb;
        ProtoManager.Send(msg);
    }

	public int ButtonState
	{
		get
		{
			return data.state;
		}
		set
		{
			data.state = value;

            string btn = string.Empty;
            bool hasCollider = true;
            // State 0 is not reached, 1 is claimable and 2 is claimed; only state 1 passes false
            // to SetGreyAndBoxCollider, and any other value leaves the label empty.
            if (value == 0)
            {
				btn = LanguageXml.GetLanguage( "未达成");
            }
            else if (value == 1)
            {
				btn = LanguageXml.GetLanguage( "领取");
                hasCollider = false;
			}
			else if (value == 2)
			{
				btn = LanguageXml.GetLanguage( "已领取");
			}

            stateTxt.text =btn;
            NguiUtil.SetGreyAndBoxCollider(getBtn, hasCollider);

        }

	}
}
