/*
 * Single-payment recharge reward page built on OpenServerProxy. Init clones one DayRechargeGrid
 * per configured tier, each starting in state -1. Show registers proxy events and requests the
 * player's states, and every item-add notification requests them again. Each info or reward reply
 * copies the server states onto the shared DayRechargeState objects, sorts them and rebinds the
 * rows, so claimable tiers come first. DayRechargeModel parses the server payload, and
 * DayRechargeGrid renders one tier and sends claim requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

// 单笔充值奖励
public class DayRechargePage : BasePage
{
    private UILabel timeTxt;
    private List<DayRechargeGrid> gridList;
    /// <summary>
    /// Holds the same DayRechargeState objects as the rows' Data, so updating its entries changes
    /// what the rows show on rebind.
    /// </summary>
    private List<DayRechargeState> drsList;
    public DayRechargePage(Transform parent, string type) : base(parent, type) { }


    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Init()
    {
        transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则:");
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动截止日期：");
        transform.Find("Label/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("1、活动期间，每日单笔充值指定数额的套餐，即可领取对应奖励。" + "\n2、活动奖励次日凌晨5点刷新，请及时领取，逾期无法补领。" + "\n3、月卡不在本活动范围内。");
        UIPanel panel = transform.Find("list/listPanel").GetComponent<UIPanel>();
        panel.depth = parent.GetComponent<UIPanel>().depth + 2;
        UIGrid listGrid = transform.Find("list/listPanel/listGrid").gameObject.GetComponent<UIGrid>();
        UIScrollView scrollView = transform.Find("list/listPanel").gameObject.GetComponent<UIScrollView>();
        timeTxt = transform.Find("timeTxt").gameObject.GetComponent<UILabel>();
        gridList = new List<DayRechargeGrid>();
        drsList = new List<DayRechargeState>();
        LoadingAlert.ShowAlarm(string.Empty);
        // Until this load finishes both lists are empty, so an earlier UpdateInfo changes nothing.
        Main.Instance.StartLoad("DayRechargeGrid", (GameObject obj, string str) => 
        {
            obj.transform.parent = transform;

            foreach (KeyValuePair<uint, OpenserverModel> kv in OpenServerXML.dayRechargeDic)
            {
                GameObject go = (GameObject) GameObject.Instantiate(obj);
                go.AddComponent<UIDragScrollView>().scrollView = scrollView;
                DayRechargeGrid drg = go.AddComponent<DayRechargeGrid>();
                // State -1 is the local not-reached state until a server reply overwrites it.
                drg.Data = new DayRechargeState(kv.Value.yb, -1);
                listGrid.AddChild(drg.transform);
                gridList.Add(drg);
                drsList.Add(drg.Data);
                NguiUtil.BringToTop(listGrid.gameObject, go);
            }
            LoadingAlert.HideAlarm();
            GameObject.Destroy(obj);
        });
    }

    public override void Show()
    {
        OpenServerProxy.Instance.AddEventListener("GET_DAY_RECHARGE_REWARD", OnGetDayRechargeReward);
        OpenServerProxy.Instance.AddEventListener("DAY_RECHARGE_INFO", OnDayRechargeInfo);
        // Setup runs before the first request; Hide disposes the proxy before removing its
        // listeners.
        OpenServerProxy.Instance.Setup();
        OpenServerProxy.Instance.ReqDayRechargeInfo();
        
        ProtoManager.AddMsgListener<ProtoMsg.stNotifyItemAddInfo_SC>(OnGetNotifyItemListInfo);
        
        base.Show();
    }

    void OnGetNotifyItemListInfo(BaseEvent e)
    {
        // Any item-add notification triggers a fresh state request, which ends in UpdateInfo.
        OpenServerProxy.Instance.ReqDayRechargeInfo();
    }

    public override void Hide()
    {
        OpenServerProxy.Instance.Dispose();
        OpenServerProxy.Instance.RemoveEventListener("DAY_RECHARGE_INFO", OnDayRechargeInfo);
        OpenServerProxy.Instance.RemoveEventListener("GET_DAY_RECHARGE_REWARD", OnGetDayRechargeReward);
        
        ProtoManager.RemoveMsgListener<ProtoMsg.stNotifyItemAddInfo_SC>(OnGetNotifyItemListInfo);
        
        base.Hide();
    }

    private void OnDayRechargeInfo(BaseEvent be)
    {
        // Shows the formatted end time while the current time is before it, otherwise the ended
        // text.
        timeTxt.text = TimeManager.Time < OpenServerProxy.Instance.DayRechargeModel.endTime ? 
            TimeUtil.ParseToDateString(OpenServerProxy.Instance.DayRechargeModel.endTime) : LanguageXml.GetLanguage("已结束");
        UpdateInfo();
    }

    private void OnGetDayRechargeReward(BaseEvent be)
    {
        // The event data holds the claimed tier's key into dayRechargeDic.
        ItemAlert.Show(OpenServerXML.dayRechargeDic[(uint)((OpenServerEvent)be).data].itemList);
        UpdateInfo();
    }
    
    private void UpdateInfo()
    {
        // Tiers missing from the server list keep their previous state; server entries with no
        // matching tier are ignored.
        foreach (var v in OpenServerProxy.Instance.DayRechargeModel.list)
        {
            foreach (var a in drsList)
            {
                if (v.rechargeYb == a.rechargeYb)
                {
                    a.state = v.state;
                    break;
                }
            }
        }
        // Sorting reorders the shared objects, and the loop rebinds row i to the i-th one, so
        // tiers move between rows.
        drsList.Sort(SortList);
        for (int i = 0, max = gridList.Count; i < max; i++)
        {
            gridList[i].Data = drsList[i];
        }
    }
    /// <summary>
    /// State 1 (claimed) is treated as -2 and larger states sort first, giving claimable 0, then
    /// unreached -1, then claimed. Ties sort by ascending rechargeYb; for example, tiers 60
    /// claimed, 30 unreached and 100 claimable sort as 100, 30, 60.
    /// </summary>
    public int SortList(DayRechargeState info1, DayRechargeState info2)
    {
        int state1 = info1.state;
        int state2 = info2.state;
        if (info1.state == 1)
        {
            state1 = -2;
        }
        if (info2.state == 1)
        {
            state2 = -2;
        }
        if (state1 > state2)
        {
            return -1;
        }
        else if(state1 < state2)
        {
            return 1;
        }
        else if (info1.rechargeYb > info2.rechargeYb)
        {
            return 1;
        }
        else if (info1.rechargeYb < info2.rechargeYb)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
}
/// <summary>
/// 单笔充值奖励数据
/// </summary>
public class DayRechargeModel
{
    public uint endTime;
    public List<DayRechargeState> list;
    public DayRechargeModel(ByteArray byteArray)
    {
        // Reads in wire order: end time, entry count, then that many pairs of recharge value and
        // state, all unsigned ints; the state is cast to int.
        endTime = byteArray.ReadUnsignedInt();
        list = new List<DayRechargeState>();
        uint size = byteArray.ReadUnsignedInt();
        DayRechargeState drs;
        for (int i = 0; i < size; i++)
        {
            drs = new DayRechargeState(byteArray.ReadUnsignedInt(), (int)byteArray.ReadUnsignedInt());
            list.Add(drs);
        }
    }
}
/// <summary>
/// 单笔充值奖励数据
/// </summary>
public class DayRechargeState
{
    public uint rechargeYb;
    public int state;
    public DayRechargeState(uint rechargeYb, int state)
    {
        this.rechargeYb = rechargeYb;
        this.state = state;
    }
}
// 单笔充值奖励
public class DayRechargeGrid : SevenDaysRewardGrid
{
    private DayRechargeState data;
    public DayRechargeGrid() : base()
    {}

    public DayRechargeState Data
    {
        set
        {
            if (value == null)
            {
                gameObject.SetActive(false);
                return;
            }
            data = value;
            gameObject.SetActive(true);
            // Both buttons are hidden and goBtn is reset first, so rebinding a row from another
            // state leaves no stale button.
            goBtn.SetActive(false);
            getBtn.SetActive(false);
            NguiUtil.SetGreyAndBoxCollider(goBtn, false);
            string stateTxt = string.Empty;
            // -1 shows the go button, greyed once the activity has ended; 0 shows claim; 1 shows a
            // greyed go button as claimed. Any other state leaves both buttons hidden and the
            // label empty.
            if (value.state == -1)
            {
                stateTxt = LanguageXml.GetLanguage("前往");
                goBtn.SetActive(true);
                NguiUtil.SetGrey(goBtn, OpenServerProxy.Instance.DayRechargeIsEnd);
            }
            else if (value.state == 0)
            {
                stateTxt = LanguageXml.GetLanguage("领取");
                getBtn.SetActive(true);
            }
            else if (value.state == 1)
            {
                stateTxt = LanguageXml.GetLanguage("已领取");
                goBtn.SetActive(true);
                NguiUtil.SetGreyAndBoxCollider(goBtn, true);
            }
            this.stateTxt.text = stateTxt;
            // dayRechargeDic2 is looked up by rechargeYb, so every tier value needs an entry.
            OpenserverModel drm = OpenServerXML.dayRechargeDic2[value.rechargeYb];
            nameTxt.text = drm.desc;
            UpdateItemList(drm.itemList);
        }
        get
        {
            return data;
        }
    }

    protected override void GetReward()
    {
        OpenServerProxy.Instance.ReqGetDayRechargeReward(data.rechargeYb);
    }

    protected override void GoCompleteTarget(GameObject go)
    {
        // After the end time the go button only shows a popup instead of opening payment.
        if (OpenServerProxy.Instance.DayRechargeIsEnd)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动已结束！"));
        }
        else
        {
            PayManager.Pay();    
        }
        
    }
}
