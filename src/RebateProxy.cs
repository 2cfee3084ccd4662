/*
 * Holds the last rebate activity state sent by the server and turns its replies into local events.
 * Setup registers two message handlers and Dispose removes the same pair. ReqActivityInfo and
 * ReqGetReward send requests, and each reply handler stores its payload before dispatching a
 * RebateActivityEvent, so listeners read the new value through ActivityInfo or RewardInfo.
 */
using ProtoMsg;
using UnityEngine;

public class RebateProxy : EventDispatcher
{
    private static RebateProxy instance;
    public RebateProxy()
    { }

    public static RebateProxy Instance
    {
        get
        {
            // The shared instance is created on first access and reused afterwards.
            if (instance == null)
            {
                instance = new RebateProxy();
            }
            return instance;
        }
    }

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRetRebateActInfo_SC>(OnRetActivityInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stRetGetRebateActReward_SC>(OnRetGetReward);
    }

    public void Dispose()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetRebateActInfo_SC>(OnRetActivityInfo);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetGetRebateActReward_SC>(OnRetGetReward);
    }

    private ProtoMsg.stRetRebateActInfo_SC activityInfo;
    private ProtoMsg.stActEntry rewardInfo;

    public ProtoMsg.stRetRebateActInfo_SC ActivityInfo
    {
        get { return activityInfo; }
    }

    public ProtoMsg.stActEntry RewardInfo
    {
        get { return rewardInfo; }
    }

    /// <summary>
    /// 请求活动信息
    /// </summary>
    public void ReqActivityInfo(uint activityId)
    {
        ProtoMsg.stReqRebateActInfo_CS req = new ProtoMsg.stReqRebateActInfo_CS();
        req.funid = activityId;
        ProtoManager.Send(req);
    }
    /// <summary>
    /// 请求领奖
    /// </summary>
    public void ReqGetReward(uint index)
    {
        ProtoMsg.stReqGetRebateActReward_CS req = new ProtoMsg.stReqGetRebateActReward_CS();
        // The activity id comes from the stored activity info, so an info reply must have arrived
        // first; until then activityInfo is null.
        req.funid = activityInfo.funid;
        req.entryid = index;
        ProtoManager.Send(req);
    }

    /// <summary>
    /// 返回活动信息
    /// </summary>
    private void OnRetActivityInfo(BaseEvent be)
    {
        activityInfo = (be as ProtoEvent).GetData<ProtoMsg.stRetRebateActInfo_SC>();
        // Stored before dispatch so listeners see the new info.
        DispatchEvent(new RebateActivityEvent(RebateActivityEvent.UPDATE_ACTIVITY_INFO));
    }

    private void OnRetGetReward(BaseEvent be)
    {
        ProtoMsg.stRetGetRebateActReward_SC result = (be as ProtoEvent).GetData<ProtoMsg.stRetGetRebateActReward_SC>();
        // Only the returned entry is kept; a reward reply leaves ActivityInfo unchanged.
        rewardInfo = result.entryid;
        DispatchEvent(new RebateActivityEvent(RebateActivityEvent.UPDATAE_REWARD));
    }
}
