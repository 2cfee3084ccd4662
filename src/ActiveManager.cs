/*
 * Tracks client state for numbered game activities, mainly the wanted-order activity, and
 * exchanges messages with the server about it. Setup registers the handler for the server's
 * activity info, ApplyWantedActiveInfo requests that info, and OnGetWantedActiveInfo stores the
 * reply, updates CriminalID and can open a dialog or a popup. sendActiveOver asks the server to
 * end the activity, and onCriminalActEnd clears the criminal ID, queues the returned rewards and
 * requests fresh info. A static dispatcher lets other code listen for the update event raised when
 * CriminalID is set outside battle.
 */
using System.Collections.Generic;
using ProtoMsg;

/// <summary>
/// 活动管理器
/// </summary>
public class ActiveManager
{
	/// <summary>
	/// Members after ZiJinZhiDian continue the numbering, so PiPeiSai is 106 and MenPaiJieBiao is
	/// 110.
	/// </summary>
	public enum ActiveEnum
    {
		WuJueMiZang = 101,
		YouLingShangZhuang = 102,
		MenPaiShiLian = 103,
        /// <summary>
        /// 通缉令
        /// </summary>
        WantedActive = 104,
        /// <summary>
        /// 紫金之巅
        /// </summary>
        ZiJinZhiDian=105,
        /// <summary>
        /// 匹配赛
        /// </summary>
        PiPeiSai,
        /// <summary>
        /// 正义战
        /// </summary>
        ZhengYingZhan,
        /// <summary>
        /// 首领战
        /// </summary>
        ShouLingZhan,
        /// <summary>
        /// 门派押镖
        /// </summary>
        MenPaiYaBiao,
        /// <summary>
        /// 门派劫镖
        /// </summary>
        MenPaiJieBiao,
    }

    private int activeID;

    private int teamWantedLoop = 0;
    public bool SeekTenLoopNpc
    {
        get
        {
            return seekTenLoopNpc;
        }
        set
        {
            seekTenLoopNpc = value;
        }
    }
    private bool seekTenLoopNpc = true;
    /// <summary>
    /// 队逃党次数
    /// </summary>
    public int TeamWantedLoop
    {
        get
        {
            return teamWantedLoop;
        }
        set
        {
            teamWantedLoop = value;
        }
    }

    /// <summary>
    /// Must run before any info reply arrives, or OnGetWantedActiveInfo never sees it.
    /// </summary>
    public void Setup()
    {
        ProtoManager.AddMsgListener<stAckCriminalActInfo_SC>(OnGetWantedActiveInfo);
    }


    private static ActiveManager _instance;
    /// <summary>
    /// Created on first access; every later access returns that same object.
    /// </summary>
    public static ActiveManager Instance
    {
        get
        {

            if (_instance == null)
            {
                _instance = new ActiveManager();
            }
            return _instance;
        }
    }

    private int criminalID;

    public int CriminalID
    {
        get { return criminalID; }
        // Raises WANTED_TASK_UPDATE on every set, even when the value is unchanged, but never
        // while the scene is a battle.
        set
        {
            criminalID = value;
            if (SceneManager.Instance.SceneType != SceneEnum.BATTLE)
            {
                DispathcEvent(new TaskEvent("WANTED_TASK_UPDATE"));
            }
        }
    }
    /// <summary>
    /// 秘藏的房间类型
    /// </summary>
    private int hayypForestType;
    public int HayypForestType
    {
        get { return hayypForestType; }
        set { hayypForestType = value; }
    }
    /// <summary>
    /// 打樵幽的副本 % 3分隔
    /// </summary>
    private uint hayypForestFightType;
    public uint HayypForestFightType
    {
        get { return hayypForestFightType; }
        set { hayypForestFightType = value; }
    }
    /// <summary>
    /// 被追杀的玩家ID
    /// </summary>
    private ulong chaseUserID;

    public ulong ChaseUserID
    {
        get { return chaseUserID; }
        set { chaseUserID = value; }
    }

    /// <summary>
    /// 发送活动数据(结束某个数据)
    /// </summary>
    /// <param name="activeType"></param>
    public void sendActiveOver(ActiveEnum activeType)
    {
        switch (activeType)
        {
            case ActiveEnum.WantedActive:
                // The end-reply listener is added per request and removed inside its handler, so
                // it handles one reply.
                ProtoManager.AddMsgListener<stAckCriminalActEnd_SC>(onCriminalActEnd);

                stReqCriminalActEnd_CS stReqCriminalActEndCS = new stReqCriminalActEnd_CS();
                // Sends the activity number 104 as the activity ID.
                stReqCriminalActEndCS.act_id = (uint)ActiveEnum.WantedActive;
                ProtoManager.Send(stReqCriminalActEndCS);

                break;
        }
    }

    void onCriminalActEnd(BaseEvent obj)
    {
        // Writes the field rather than the property, so no update event fires here; the refreshed
        // info requested below sets the property again.
        criminalID = 0;
		ProtoManager.RemoveMsgListener<stAckCriminalActEnd_SC> (onCriminalActEnd);
        ProtoEvent e=(ProtoEvent)obj;
        var d = e.GetData<stAckCriminalActEnd_SC>();

        int actId = (int)d.act_id;  //活动ID
        int rewardCount = (int)d.finish_cnt;  //领取通缉令奖励的次数
        List<rewardInfo> list = d.rwdInfo;
        string events=string.Empty;
		// Joins the rewards as id:count separated by slashes, e.g. items (1001, 2) and (1002, 5)
		// give "1001:2/1002:5"; an empty list leaves the string empty and nothing is queued.
		for(int index=0;index<list.Count;index++)
        {
            int thingId = (int)list[index].itemId;
            int thingNum = (int)list[index].itemNum;
            if (index == list.Count - 1)
                events += thingId + ":" + thingNum;
            else
                events += thingId + ":" + thingNum + "/";
        }
        if (events != string.Empty)
        {
            ModuleManager.AddDelayReward(events);
        }

        // Called without the UI flag, so the refreshed reply only updates state.
        ApplyWantedActiveInfo();
    }

    /// <summary>
    /// 请求通缉令的次数
    /// </summary>
    public void ApplyWantedActiveInfo(bool isShowUI=false)
    {
        // Returns before touching the UI flag when the feature is not open, so no request is sent.
        if (!AppOpenManager.Contains((int)AppType.TJ_TASK))
            return;

        // Remembered for the reply handler, since the reply arrives later through the registered
        // listener.
        isShowWantedUI = isShowUI;
        stReqSingleActInfo_CS stReqSingleActInfoCS = new stReqSingleActInfo_CS();
        stReqSingleActInfoCS.act_id = (uint)ActiveEnum.WantedActive; //通缉令的ID
        ProtoManager.Send(stReqSingleActInfoCS);
    }
    /// <summary>
    /// 是否显示UI
    /// </summary>
    private bool isShowWantedUI;

    public stAckCriminalActInfo_SC stAckCriminalActInfo;

    void OnGetWantedActiveInfo(BaseEvent obj)
    {
        ProtoEvent e = (ProtoEvent)obj;
		stAckCriminalActInfo = e.GetData<stAckCriminalActInfo_SC>();

        // Set through the property so listeners receive the update event.
        CriminalID = (int)stAckCriminalActInfo.criminal_id; //当前通缉的身份
        if (isShowWantedUI)
        {
            // Cleared first so later replies not asked for by the player open no UI.
            isShowWantedUI = false;
            // No current criminal with fewer than 5 accepts, or any current criminal, opens the
            // dialog; no criminal with 5 or more accepts shows the used-up popup instead.
            if (Instance.stAckCriminalActInfo.criminal_id == 0 && Instance.stAckCriminalActInfo.accept_cnt < 5)
            {
				ModuleManager.Show(ModuleEnum.UI_FUNCTION_NPC_DIALOG_PANEL, new FunctionNpcModel(NpcFuncType.active, Instance.stAckCriminalActInfo));
            }
            else if (Instance.stAckCriminalActInfo.criminal_id != 0)
            {
				ModuleManager.Show(ModuleEnum.UI_FUNCTION_NPC_DIALOG_PANEL, new FunctionNpcModel(NpcFuncType.active, Instance.stAckCriminalActInfo));
            }
            else
            {
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今天次数已经用完！"), 1.5f);
            }
        }
    }

    /// <summary>
    /// Static, so listeners are shared through the class rather than tied to the instance.
    /// </summary>
    static EventDispatcher _eventDispatcher = new EventDispatcher();

    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, System.Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, System.Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
}
