/*
 * Daily recharge variant of the holiday page. It inherits Show, Hide and the error popups but uses
 * function type 105 and keeps its own DailyRechargeGrid list. The first info reply builds one row
 * per dailyRechargeDic entry; an award reply marks the row whose recharge value matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyRechargePage : DailyOnlineGiftPage
{
    private List<DailyRechargeGrid> gridList;
   
    public DailyRechargePage(Transform parent, string type) : base(parent, type)
    { }

    /// <summary>初始化</summary>
    protected override void Init()
    {
        // Base Init is not called, so the base grid list and the loading alarm are not set up
        // here; the alarm is shown in OnHolidayInfo instead.
        funType = 105;

        transform.Find("timeTxt").gameObject.GetComponent<UILabel>().text = TimeManager.Time < HolidayXml.Instance.dailyRechargeEndTime
            ? HolidayXml.Instance.dailyRechargeEndTimeShow : LanguageXml.GetLanguage("已结束");

        transform.Find("txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage(
            "活动规则：" + "\n1.活动期间，每日充值指定金额套餐即可领取对应奖励" + "\n2.活动奖励会在次日更新，请及时领取，逾期无法补领" + "\n3.充值仅限指定套餐，月卡不包含在本次活动范围内" + "\n\n活动截止日期：");

        gridList = new List<DailyRechargeGrid>();


    }

	
    protected override void OnHolidayInfo(BaseEvent be)
    {
        ProtoMsg.stRetHolidayAct_SC info= ((ProtoEvent)be).GetData<ProtoMsg.stRetHolidayAct_SC>();
        
        
        int i = 0;
        int length = gridList.Count;
        if (length == 0)
        {
            LoadingAlert.ShowAlarm(string.Empty);

            Main.Instance.StartLoad("DailyRechargeGrid", (GameObject obj, string type) =>
            {
                obj.transform.parent = transform;
                UIGrid uiGrid = transform.Find("listGrid").GetComponent<UIGrid>();

                // Rows follow dictionary enumeration order and the i-th row takes state_list[i],
                // so the server list must be in the same order and at least as long.
                foreach (var v in HolidayXml.Instance.dailyRechargeDic)
                {
                    GameObject go = (GameObject)GameObject.Instantiate(obj);
                    uiGrid.AddChild(go.transform);

                    DailyRechargeGrid drig = go.AddComponent<DailyRechargeGrid>();
                    // The dictionary key becomes the row's rechargeYb, which is also the key
                    // matched in OnGetHolidayReward and the value sent when claiming.
                    drig.Data = new DayRechargeState((uint)v.Key, 0);
                    drig.ButtonState = (int)info.state_list[i];

                    gridList.Add(drig);
                    ++i;
                }

                GameObject.Destroy(obj);
                LoadingAlert.HideAlarm();
            });
        }
        else
        {
            // Here the reply's length drives the loop, so it must not exceed the number of rows.
            length = info.state_list.Count;
            for (i = 0; i < length; i++)
            {                
                gridList[i].ButtonState = (int)info.state_list[i];
            }
        }
    }


    protected override void OnGetHolidayReward(BaseEvent be)
    {
        ProtoMsg.stRetHolidayActAw_SC info = ((ProtoEvent)be).GetData<ProtoMsg.stRetHolidayActAw_SC>();

        // info.value is the dictionary key and each row's rechargeYb; only the first matching row
        // is marked claimed.
        ItemAlert.Show(HolidayXml.Instance.dailyRechargeDic[(int)info.value].itemList);


        foreach (DailyRechargeGrid grid in gridList)
        {
            if (grid.Data.rechargeYb == info.value)
            {
                grid.ButtonState = 2;
                break;
            }
        }

    }

}
