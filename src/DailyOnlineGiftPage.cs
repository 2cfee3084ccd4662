/*
 * Drives the daily online gift page. Show registers three protocol listeners and asks the server
 * for activity 104. The first info reply loads the grid prefab and builds seven rows; later
 * replies only refresh their button states. An award reply shows the day's items and marks that
 * row claimed, and error replies become popups. Hide removes the same listeners, so each Show is
 * paired with a Hide.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyOnlineGiftPage : BasePage
{
    private List<DailyOnlineGiftGrid> gridList;

    protected uint funType;

    public DailyOnlineGiftPage(Transform parent, string type) : base(parent, type)
    { }

    /// <summary>初始化</summary>
    protected override void Init()
    {
        // The loading alarm stays up until the grid prefab has loaded or the page is hidden.
        LoadingAlert.ShowAlarm(string.Empty);
        
        funType = 104;


        transform.Find("timeTxt").gameObject.GetComponent<UILabel>().text = TimeManager.Time < HolidayXml.Instance.dailyOnlineEndTime
            ? HolidayXml.Instance.dailyOnlineEndTimeShow : LanguageXml.GetLanguage("已结束");
        transform.Find("txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则：\n1、活动期间，每日上线可领取一份礼包。" + "\n2、礼包需每日上线领取，逾期无法补领。" + "\n活动截止时间：");

        gridList = new List<DailyOnlineGiftGrid>();
    }

    public override void Show()
    {

        ProtoManager.AddMsgListener<ProtoMsg.stRetHolidayActErr_SC>(OnHolidayRewardError);
        ProtoManager.AddMsgListener<ProtoMsg.stRetHolidayAct_SC>(OnHolidayInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stRetHolidayActAw_SC>(OnGetHolidayReward);



        ProtoMsg.stReqHolidayAct_CS msg = new ProtoMsg.stReqHolidayAct_CS();
        msg.func_type = funType;
        ProtoManager.Send(msg);

        
        base.Show();
    }

    public override void Hide()
    {
        LoadingAlert.HideAlarm();

        ProtoManager.RemoveMsgListener<ProtoMsg.stRetHolidayActErr_SC>(OnHolidayRewardError);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetHolidayAct_SC>(OnHolidayInfo);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetHolidayActAw_SC>(OnGetHolidayReward);
        base.Hide();
    }

    /// <summary>
    /// Codes 1 to 5 each show a popup; any other code shows nothing.
    /// </summary>
    private void OnHolidayRewardError(BaseEvent be)
    {
        ProtoMsg.stRetHolidayActErr_SC info = ((ProtoEvent)be).GetData<ProtoMsg.stRetHolidayActErr_SC>();
        if (info.err_code == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("领取奖励状态错误！"));
        }
        else if (info.err_code == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("V等级不足！"));
        }
        else if (info.err_code == 3)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("限购礼包数量不足！"));
        }
        else if (info.err_code == 4)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("元宝不足！"));
        }
        else if (info.err_code == 5)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动已结束！"));
        }
    }
	
	
    protected virtual void OnHolidayInfo(BaseEvent be)
    {
       ProtoMsg.stRetHolidayAct_SC info= ((ProtoEvent)be).GetData<ProtoMsg.stRetHolidayAct_SC>();
      
        
        int i;
        int length = gridList.Count;
        if (length == 0)
        {
            Main.Instance.StartLoad("DailyOnlineGiftGrid", (GameObject obj, string tag) =>
            {               
                // If the page was hidden before the prefab arrived, no rows are built and gridList
                // stays empty, so the next info reply starts another load.
                if (isShow)
                {
                    obj.transform.parent = transform;
                    UIGrid uiGrid = transform.Find("listGrid").GetComponent<UIGrid>();

                    // Exactly seven rows, one per day; state_list needs at least seven entries,
                    // and entry i belongs to day i+1.
                    for (i = 0; i < 7; i++)
                    {
                        GameObject go = (GameObject)GameObject.Instantiate(obj);
                        uiGrid.AddChild(go.transform);

                        DailyOnlineGiftGrid drig = go.AddComponent<DailyOnlineGiftGrid>();
                        drig.Data = new DayRechargeState((uint)(i+1),0);
                        drig.ButtonState = (int)info.state_list[i];

                        gridList.Add(drig);                   
                    }
                }
                // The loaded prefab is only a template and is destroyed after cloning, whether or
                // not rows were built.
                GameObject.Destroy(obj);
                LoadingAlert.HideAlarm();
            });
        }
        else
        {
            // Refresh path: entry i of state_list updates row i, so the reply must cover every
            // existing row.
            for (i = 0; i < length; i++)
            {                
                gridList[i].ButtonState = (int)info.state_list[i];
            }
        }
    }


    protected virtual void OnGetHolidayReward(BaseEvent be)
    {
        ProtoMsg.stRetHolidayActAw_SC info = ((ProtoEvent)be).GetData<ProtoMsg.stRetHolidayActAw_SC>();

        // info.value is the one-based day; for example, value 3 shows dailyOnlineList[2] and sets
        // row 2 to state 2 (claimed).
        int value = (int)info.value-1;
        ItemAlert.Show(HolidayXml.Instance.dailyOnlineList[value]);

        gridList[value].ButtonState = 2;
    }
}
