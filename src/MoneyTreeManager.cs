/*
 * Tracks the client's state for a money tree event, such as whether the player has joined, has
 * given up and how many attempts remain, and relays server replies to UI code. Setup registers
 * persistent handlers for pushed messages. The join and leave requests each add a reply handler
 * that removes itself on its first reply. Every handler caches its message or updates flags, then
 * announces a string-typed ActiveEvent through one static dispatcher shared by all callers, so UI
 * code subscribes with AddEventListener instead of holding the instance.
 */
using UnityEngine;
using ProtoMsg;

public class MoneyTreeManager
{
    private static MoneyTreeManager _instance;
    ///是否已经参加摇钱树活动
    private bool isJoinMoneyTreeActive = false;
    public stAckMTAttendNum_SC stAckMTAttendNum;
    public stAckMoneyTreeFull_SC stAckMoneyTreeFull_SC;
    //剩余次数
    public int leftNum = 0;
    //是否弹出显示 退出/继续参加摇钱树活动提示
    private bool isShowLeaveTips = false;
    private NguiParticle effectOver;
    /// <summary>
    /// Starts true, is set false only by a successful join reply, and becomes true again on a
    /// successful leave reply or Clear.
    /// </summary>
    private bool alreadyGiveUp = true;

    private bool isGetMaxReward = false;

    public MoneyTreeManager()
    {
    }

    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    public static MoneyTreeManager Instance
    {
        get
        {
            if (_instance == null) {
                _instance = new MoneyTreeManager();
            }
            return _instance;
        }
    }

    public bool IsGetMaxReward
    {
        get {
            return isGetMaxReward;
        }
        set {
            isGetMaxReward = value;
        }
    }

    /// <summary>
    /// Resets the session fields, but leaves IsGetMaxReward, stAckShakeMoneyInfo and
    /// stAckAddGoldOnMoney as they were.
    /// </summary>
    public void Clear()
    {
        alreadyGiveUp = true;
        isShowLeaveTips = false;
        isJoinMoneyTreeActive = false;
        leftNum = 0;
        stAckMTAttendNum = null;
        stAckMoneyTreeFull_SC = null;
        effectOver = null;
    }

    public bool IsJoinMoneyTreeActive
    {
        get
        {
            return isJoinMoneyTreeActive;
        }
        set
        {
            isJoinMoneyTreeActive = value;
        }
    }

    public bool IsShowLeaveTips
    {
        get
        {
            return isShowLeaveTips;
        }
        set
        {
            isShowLeaveTips = value;
        }
    }

    public bool IsJoiningMoneyTreeActive
    {
        get
        {
            return false;
        }
    }

    public bool AlreadyGiveUp
    {
        get {
            return alreadyGiveUp;
        }
        set {
            alreadyGiveUp = value;
        }
    }

    /// <summary>
    /// Without these handlers, close notices, panel info, gold updates, attend counts and full
    /// notices are not cached or relayed.
    /// </summary>
    public void Setup()
    {
        ProtoManager.AddMsgListener<stCloseMoneyTree_SC>(OnGetCloseMoney);
        ProtoManager.AddMsgListener<stAckShakeMoneyInfo_SC>(onGetMoneyTreePanelInfo);//服务器返回显示信息(剩余次数以及剩余时间)
        ProtoManager.AddMsgListener<stAckAddGoldOnMoney_SC>(onMoneyTreeAddGold);
        ProtoManager.AddMsgListener<stAckMTAttendNum_SC>(onMoneyTreeNumBack);
        ProtoManager.AddMsgListener<stAckMoneyTreeFull_SC>(onActiveMoneyTree);
    }

    private void revertLeaveTipsStatus()
    {
        IsShowLeaveTips = false;
    }

    private void onActiveMoneyTree(BaseEvent obj)
    {
        this.stAckMoneyTreeFull_SC = ((ProtoEvent)obj).GetData<stAckMoneyTreeFull_SC>();
        // Listeners of MoneyTree_Active receive the same message object that is cached in the
        // public field.
        DispathcEvent(new ActiveEvent("MoneyTree_Active",stAckMoneyTreeFull_SC));
    }

    /// <summary>
    /// When the event closes, this shows the accumulated copper total, stores the remaining count,
    /// drops the cached gold and attend-count messages, and marks the session as not joined. It
    /// also sets IsGetMaxReward and shows a particle effect.
    /// </summary>
    private void OnGetCloseMoney(BaseEvent evt) {
        stCloseMoneyTree_SC msg = ((ProtoEvent)evt).GetData<stCloseMoneyTree_SC>();
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("您已累积获得") + msg.cur_gold + LanguageXml.GetLanguage("铜币，以及元宝奖励请前往邮箱领取"),3);
        this.leftNum = (int)msg.leftcnt;
        PlayerManager.Instance.ClearMoneyTreeStatus();
        stAckAddGoldOnMoney = null ;
        stAckMTAttendNum = null;
        IsJoinMoneyTreeActive = false;
        IsGetMaxReward = true;
        int prefabId = 10001237;
        NguiParticle.GetParticle(prefabId, null,
                (go) => {
            // Parents the spawned effect to the scene's UI layer, then resets its local scale and
            // position so it sits at the layer's origin.
            go.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        });
    }

    /**
     * 申请加入摇钱树活动
     */ 
    public void applyJoinMoneyTreeActive()
    {
        // The reply handler is added just before sending so that the response is caught.
        // onJoinMoneyTreeBack removes it again.
        ProtoManager.AddMsgListener<ProtoMsg.stAttendShakeMoney_SC>(onJoinMoneyTreeBack);
        ProtoMsg.stAttendShakeMoney_CS proto = new ProtoMsg.stAttendShakeMoney_CS();
        ProtoManager.Send<stAttendShakeMoney_CS>(proto);
    }

    private void onJoinMoneyTreeBack(BaseEvent e)
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stAttendShakeMoney_SC>(onJoinMoneyTreeBack);
        stAttendShakeMoney_SC msg = ((ProtoEvent)e).GetData<stAttendShakeMoney_SC>();
        // A ret of 0 counts as success. MoneyTree_Join is dispatched in either case, so listeners
        // must check msg.ret themselves.
        if (msg.ret == 0)
        {
            IsJoinMoneyTreeActive = true;
            AlreadyGiveUp = false;
        }
        DispathcEvent(new ActiveEvent("MoneyTree_Join",msg));
    }

    /**
     * 申请摇钱树面板信息
     */ 
    public void applyMoneyTreePanelInfo()
    {
        ProtoMsg.stReqShakeMoneyInfo_CS proto = new ProtoMsg.stReqShakeMoneyInfo_CS();
        ProtoManager.Send<stReqShakeMoneyInfo_CS>(proto);
    }
    public stAckShakeMoneyInfo_SC stAckShakeMoneyInfo;

    /**
     * 获得摇钱树面板信息
     */ 
    private void onGetMoneyTreePanelInfo(BaseEvent e)
    {
        stAckShakeMoneyInfo = ((ProtoEvent)e).GetData<stAckShakeMoneyInfo_SC>();
        // The server's attend flag overwrites the local join state, and leftcnt is narrowed from
        // its wire type to int.
        IsJoinMoneyTreeActive = stAckShakeMoneyInfo.attend;
        this.leftNum = (int)stAckShakeMoneyInfo.leftcnt;
        DispathcEvent(new ActiveEvent("MoneyTree_PanelInfo",stAckShakeMoneyInfo));
    }

    /**
     * 申请离开摇钱树活动
     */ 
    public void applyLeaveMoneyTree()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stAckLeaveMoney_SC>(onLevelMoneyTree);
        ProtoMsg.stLeaveMoneyTree_CS proto = new ProtoMsg.stLeaveMoneyTree_CS();
        ProtoManager.Send<stLeaveMoneyTree_CS>(proto);
    }
    /**
     * 离开摇钱树活动信息的反映
     */ 
    private void onLevelMoneyTree(BaseEvent e)
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckLeaveMoney_SC>(onLevelMoneyTree);
        stAckLeaveMoney_SC msg = ((ProtoEvent)e).GetData<stAckLeaveMoney_SC>();
        // A successful leave sets only AlreadyGiveUp. IsJoinMoneyTreeActive keeps its value until
        // a panel-info or close message changes it.
        if (msg.ret == 0)
        {
            AlreadyGiveUp = true;
        }
        revertLeaveTipsStatus();
        // This reuses the MoneyTree_PanelInfo type with an stAckLeaveMoney_SC payload, so
        // listeners of that type can receive either message class and must check it before
        // casting.
        DispathcEvent(new ActiveEvent("MoneyTree_PanelInfo", msg));
    }

    public stAckAddGoldOnMoney_SC stAckAddGoldOnMoney;

    /**
     * 收到摇钱树增加金币的信息
     */ 
    private void onMoneyTreeAddGold(BaseEvent e)
    {
        // Only caches the message. No event is dispatched, so the UI must read this field itself.
        stAckAddGoldOnMoney = ((ProtoEvent)e).GetData<stAckAddGoldOnMoney_SC>();
    }

    /**
     * 收到摇钱树参加次数信息
     */ 
    private void onMoneyTreeNumBack(BaseEvent e)
    {
        stAckMTAttendNum = ((ProtoEvent)e).GetData<stAckMTAttendNum_SC>();
    }

    static public bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }
    static public void AddEventListener(string type, System.Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }
    static public void RemoveEventListener(string type, System.Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }
    /// <summary>
    /// Delivers the event synchronously through the shared static dispatcher to every listener
    /// registered for its type string.
    /// </summary>
    static public void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
}
