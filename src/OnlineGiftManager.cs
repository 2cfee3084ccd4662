/// <summary>
/// 在线礼品管理
/// </summary>
public class OnlineGiftManager : EventDispatcher
{
    private static OnlineGiftManager instance;

    public OnlineGiftManager()
    {

    }

    public static OnlineGiftManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new OnlineGiftManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// Registers the two server-message handlers; without it, OnlineGiftInfo stays null and no
    /// events are dispatched.
    /// </summary>
    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stNtyOnlineInfo_SC>(OnOnlineTime);
        ProtoManager.AddMsgListener<ProtoMsg.stRetGetOnlineRew_SC>(OnRetGetOnlineReward);

    }

    /// <summary>
    /// Latest online-gift notification from the server, replaced on each message; null until the
    /// first one arrives.
    /// </summary>
    private ProtoMsg.stNtyOnlineInfo_SC onlineGiftInfo;

    /// <summary>
    /// 请求领取在线礼品
    /// </summary>
    public void ReqGetOnlineGift()
    {
        ProtoMsg.stReqGetOnlineRew_CS msg = new ProtoMsg.stReqGetOnlineRew_CS();
        msg.id = onlineGiftInfo.id;
        ProtoManager.Send<ProtoMsg.stReqGetOnlineRew_CS>(msg);
    }

    public ProtoMsg.stNtyOnlineInfo_SC OnlineGiftInfo
    {
        get { return onlineGiftInfo; }    
    }

    private void OnOnlineTime(BaseEvent be)
    {
        ProtoEvent e = (ProtoEvent)be;

        onlineGiftInfo = e.GetData<ProtoMsg.stNtyOnlineInfo_SC>();
        
        DispatchEvent(new OnlineGiftEvent(OnlineGiftEvent.UPDATE_ONLINE_GIFT_INFO));
    }

    private void OnRetGetOnlineReward(BaseEvent be)
    {
        ProtoEvent e = (ProtoEvent)be;
        ProtoMsg.stRetGetOnlineRew_SC msg = e.GetData<ProtoMsg.stRetGetOnlineRew_SC>();
        uint ret = msg.ret;
        // Result 0 is success and result 1 shows a wrong-state popup; any other value is ignored.
        switch (ret)
        {
            case 0:
                // UPDATE_REWARD_INFO is dispatched only when the claimed gift is the last reward
                // id from OnlineGiftXml.
                if (onlineGiftInfo.id == SingletonInstance<OnlineGiftXml>.Instance.LastRewardId)
                {
                    DispatchEvent(new OnlineGiftEvent(OnlineGiftEvent.UPDATE_REWARD_INFO));
                }
                break;
            case 1:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励状态不对"), 1.5f);
                break;
        }

    }
}

/// <summary>
/// 在线礼品事件
/// </summary>
public class OnlineGiftEvent : BaseEvent
{
    /// <summary>
    /// Event type strings that OnlineGiftManager dispatches for notification updates and the final
    /// reward claim.
    /// </summary>
    public const string UPDATE_ONLINE_GIFT_INFO = "UPDATE_ONLINE_GIFT_INFO";
    public const string UPDATE_REWARD_INFO = "UPDATE_REWARD_INFO";

    public OnlineGiftEvent(string type)
        : base(type)
    {
    }
}
