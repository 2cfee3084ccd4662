/*
 * Keeps one lazily created instance that handles the Thanksgiving activity. Setup must run before
 * replies arrive: it registers handlers for command 6262 and for stHkContentList messages, and
 * Dispose removes them. ReqActivityInfo sends 6260, and ReqGetReward sends 6261. The replies are
 * stored in fields that the getters expose, and then announced through ThanksgivingActivityEvent
 * dispatches.
 */
using UnityEngine;
using ProtoMsg;
/// <summary>
/// 感恩节活动
/// </summary>
public class ThanksgivingActivityProxy : EventDispatcher
{
    public ThanksgivingActivityProxy()
    {

    }

    private static ThanksgivingActivityProxy instance;
    public static ThanksgivingActivityProxy Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ThanksgivingActivityProxy();
            }
            return instance;
        }
    }

    public void Setup()
    {
        //6262
        SocketManager.AddCmdListener(6262u, OnRetReward);
        ProtoManager.AddMsgListener<stHkContentList>(OnRetActivityList);
    }

    public void Dispose()
    {
        // Removal passes the same method groups used in Setup, so the handlers registered there
        // are the ones removed.
        SocketManager.RemoveCmdListener(6262u, OnRetReward);
        ProtoManager.RemoveMsgListener<stHkContentList>(OnRetActivityList);
    }

    private stHkContentList activityInfo;

    public stHkContentList ActivityInfo
    {
        get { return activityInfo; }
    }

    private uint activityType;

    public uint ActivityType
    {
        get { return activityType; }
    }

    private uint activityIndex;

    public uint ActivityIndex
    {
        get { return activityIndex; }
    }

    /// <summary>
    /// 请求活动信息(6260)
    /// </summary>
    public void ReqActivityInfo()
    {
        SocketManager.Send(6260u);
    }

    /// <summary>
    /// 请求领取奖励(6261)
    /// </summary>
    public void ReqGetReward(uint activityType, uint index)
    {
        ByteArray ba = new ByteArray();
        // Each argument is written as one unsigned byte, the same layout the 6262 reply reads back
        // for type and index.
        ba.WriteUnsignedByte(activityType);
        ba.WriteUnsignedByte(index);

        SocketManager.Send(6261u, ba);
    }

    private void OnRetReward(BaseEvent be)
    {
        ByteArray recData = ((SocketEvent)be).Data;
        activityType = recData.ReadUnsignedByte();
        activityIndex = recData.ReadUnsignedByte();
        // Type and index are stored whatever the result, but listeners are notified only when the
        // result byte is 0.
        uint result = recData.ReadUnsignedByte();
        if (result == 0)
        {
            DispatchEvent(new ThanksgivingActivityEvent("UPDATAE_REWARD"));
        }
    }

    /// <summary>
    /// 请求活动信息返回
    /// </summary>
    private void OnRetActivityList(BaseEvent be)
    {
        activityInfo = (be as ProtoEvent).GetData<stHkContentList>();
        DispatchEvent(new ThanksgivingActivityEvent("UPDATE_ACTIVITY_INFO"));
    }
}
