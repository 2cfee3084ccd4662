/*
 * Runs the client side of a seven-day login activity. It sends numeric socket commands, keeps the
 * server's replies, and raises SevenDaysActiveEvent notifications for listeners. Setup registers
 * three reply handlers and Dispose removes the same three. RetGetReward updates entries in the
 * list that RetSevenDaysActiveInfo stored, so the info reply is expected to arrive before any
 * reward reply.
 */
using UnityEngine;

/// <summary>
/// 七日登录活动
/// </summary>
public class SevenDaysActiveProxy : EventDispatcher
{
    private static SevenDaysActiveProxy instance;
    private ProtoMsg.stSevenCtList sevenDaysInfo;
    private SevenDaysRwdMode sevenDaysRwdModel;
    public SevenDaysActiveProxy()
    { }

    public static SevenDaysActiveProxy Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SevenDaysActiveProxy();
            }
            return instance;
        }
    }

    #region Setup and Dispose

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stSevenCtList>(RetSevenDaysActiveInfo);
        SocketManager.AddCmdListener(6252, RetGetReward);
        SocketManager.AddCmdListener(6254, RetGetHero);
    }

    public void Dispose()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stSevenCtList>(RetSevenDaysActiveInfo);
        SocketManager.RemoveCmdListener(6252, RetGetReward);
        SocketManager.RemoveCmdListener(6254, RetGetHero);
    }

    #endregion

    #region 请求

    /// <summary>
    /// 请求7日签到信息
    /// </summary>
    public void ReqActiveInfo()
    {
        SocketManager.Send(6250);
    }

    /// <summary>
    /// 请求领取奖励
    /// </summary>
    public void ReqGetReward(uint day, uint index)
    {
        // The request body is two bytes: day first, then index, each written as one unsigned byte.
        ByteArray bytes = new ByteArray();
        bytes.WriteUnsignedByte(day);
        bytes.WriteUnsignedByte(index);
        SocketManager.Send(6251, bytes);
    }

    /// <summary>
    /// 领取7日达人奖励
    /// </summary>
    public void ReqGetHero(int index)
    {
        ByteArray bytes = new ByteArray();
        // The body is a single byte, so the index is cast to uint and written as one unsigned
        // byte.
        bytes.WriteUnsignedByte((uint)index);
        SocketManager.Send(6253, bytes);
    }
    #endregion

    #region 数据
    public ProtoMsg.stSevenCtList SevenDaysInfo
    {
        get { return sevenDaysInfo; }
    }

    public SevenDaysRwdMode SevenDaysRwdModel
    {
        get { return sevenDaysRwdModel; }
    }
    #endregion

    #region 请求回调
    /// <summary>
    /// 7日登录信息
    /// </summary>
    private void RetSevenDaysActiveInfo(BaseEvent be)
    {
        sevenDaysInfo = (be as ProtoEvent).GetData<ProtoMsg.stSevenCtList>();
        DispatchEvent(new SevenDaysActiveEvent("RET_ACTIVE_INFO"));
    }

    private void RetGetReward(BaseEvent be)
    {
        // The parsed reply is stored even when its code is nonzero, but only code 0 changes the
        // activity state or raises an event.
        sevenDaysRwdModel = new SevenDaysRwdMode((be as SocketEvent).Data);
        if (sevenDaysRwdModel.code == 0)
        {
            // The first entry that matches both day and act_index is set to ALREADY_GET, so
            // listeners can redraw without asking for the info again. Its items are shown, and the
            // search stops there.
            foreach (ProtoMsg.stSevenContent v in Instance.SevenDaysInfo.st)
            {
                if (v.day == sevenDaysRwdModel.day && v.act_index == Instance.SevenDaysRwdModel.index)
                {
                    v.status = (uint)SevenActivityState.ALREADY_GET;
                    ItemAlert.Show(SingletonInstance<SevenDaysActiveXml>.Instance.GetSevenDaysActiveModel(v.day, v.type, v.act_index).itemList);
                    break;
                }
            }
            // This event is raised under code 0 even when no entry matched.
            DispatchEvent(new SevenDaysActiveEvent("RET_GET_RWD"));
        }
    }

    private void RetGetHero(BaseEvent be)
    {
        ByteArray data = (be as SocketEvent).Data;
        // The first reply byte is a result code. Code 0 raises RET_GET_HERO, code 1 shows an
        // already-claimed popup for 1.5 seconds, and any other code is ignored.
        uint code = data.ReadUnsignedByte();
        if (code == 0)
        {
            DispatchEvent(new SevenDaysActiveEvent("RET_GET_HERO"));
        }
        else if (code == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励已领取，请勿重复领取！"), 1.5f);
        }
    }
    #endregion

}
