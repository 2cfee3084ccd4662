/*
 * Relays world boss protocol traffic between the server and the UI. Setup registers one handler
 * per server message type, and each handler stores what it needs, such as buff counts, main info,
 * boss blood or the death result, then republishes the payload through a static EventDispatcher
 * under a string name like "WorldBossMainInfo". The panel subscribes to those names through the
 * static Add/RemoveEventListener methods. The Request methods build client messages and send them,
 * and the replies return through the same handlers. Setup must run before any reply can be
 * handled.
 */
using System;
using ProtoMsg;

/// <summary>
/// 世界BOSS管理器
/// </summary>
public class WorldBossManager : SingletonInstance<WorldBossManager>
{
    /// <summary>
    /// Static so that listeners can subscribe without an instance; every subscriber shares this one
    /// dispatcher.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    /// <summary>
    /// BOSS当前血量
    /// </summary>
    public int _bossBlood = 0;             
    
    /// <summary>
    /// 铜钱购买加成
    /// </summary>
    uint coinCount = 0;

    /// <summary>
    /// 元宝购买加成
    /// </summary>
    uint goldCount = 0;

    /// <summary>
    /// 铜钱和元宝加成百分比
    /// </summary>
    int _addPercent = 0;

    /// <summary>
    /// 铜钱和元宝加成百分比
    /// </summary>
    public int addPercent
    {
        // Recomputed on every read: the coin entry at coinCount (type 0) plus the gold entry at
        // goldCount (type 1), where a missing entry adds 0. For example, entries of 5 and 10 give
        // 15.
        get
        {
            _addPercent = 0;
            WorldBossBuffItemInfo temp = SingletonInstance<WorldBossXml>.Instance.GetXmlItemInfo((int)coinCount, 0);
            if (temp != null)
            {
                _addPercent += temp.addPercent;
            }

            temp = SingletonInstance<WorldBossXml>.Instance.GetXmlItemInfo((int)goldCount, 1);
            if (temp != null)
            {
                _addPercent += temp.addPercent;
            }

            return _addPercent;
        }
    }
    
    /// <summary>
    /// boss结果信息
    /// </summary>
    public stWBIsDie_SC worldBossResult = null;
    
    /// <summary>
    /// 主界面信息
    /// </summary>
    public stRetWBMainInfo_SC worldBossMainInfo;

    /// <summary>
    /// BOSS当前血量
    /// </summary>
    public int bossBlood
    {
        get
        {
            return _bossBlood;
        }

        set
        {
            _bossBlood = value;
        }
    }
    
    /// <summary>
    /// 初始化信息监听
    /// </summary>
	public void Setup()
	{
        // Each message type maps to one handler; the two buff messages feed coinCount and
        // goldCount.
        ProtoManager.AddMsgListener<stRetWBEnter_SC>(OnEnterWorldBossBack);
        ProtoManager.AddMsgListener<stRetWBChallenge_SC>(OnChallengeWorldBossBack);
        ProtoManager.AddMsgListener<stRetWBMainInfo_SC>(OnWorldBossMainInfoBack);
        ProtoManager.AddMsgListener<stRetWBQuit_SC>(OnWorldBossQuitBack);
        ProtoManager.AddMsgListener<stSyncWBInfo_SC>(OnSyncWorldBossInfo);
        ProtoManager.AddMsgListener<stWBIsDie_SC>(OnGetWorldBossResult);

        ProtoManager.AddMsgListener<stRetWBBufCount_SC>(OnGetWorldBuffCountInfo);
        ProtoManager.AddMsgListener<stRetWBBuf_SC>(OnGetWorldBuffBuyResult);
    }

    /// <summary>
    /// 购买Buff请求回应
    /// </summary>
    /// <param name="e"></param>
    void OnGetWorldBuffBuyResult(BaseEvent e)
    {
        // The counts are stored before dispatching, so listeners that read addPercent see the new
        // total. The counts are taken whatever the value of ret.
        ProtoEvent worldEvent = (ProtoEvent)e;
        stRetWBBuf_SC retMsg = worldEvent.GetData<stRetWBBuf_SC>();
        coinCount = retMsg.gc;
        goldCount = retMsg.dc;
        DispathcEvent(new WorldBossEvent("WorldBossBuffBuyResult", retMsg));
    }

    /// <summary>
    /// 获取次数信息请求回应
    /// </summary>
    /// <param name="e"></param>
    void OnGetWorldBuffCountInfo(BaseEvent e)
    {
        ProtoEvent worldEvent = (ProtoEvent)e;
        stRetWBBufCount_SC retMsg = worldEvent.GetData<stRetWBBufCount_SC>();
        coinCount = retMsg.gc;
        goldCount = retMsg.dc;
        DispathcEvent(new WorldBossEvent("WorldBossBuffCount", retMsg));
    }
    
    /// <summary>
    /// boss死亡结果回应
    /// </summary>
    /// <param name="e"></param>
    void OnGetWorldBossResult(BaseEvent e)
    {
        ProtoEvent worldEvent = (ProtoEvent)e;
        // Kept on the instance because the panel checks worldBossResult rather than the event
        // data.
        worldBossResult = worldEvent.GetData<stWBIsDie_SC>();

        DispathcEvent(new WorldBossEvent("WorldBossBattleResult", worldBossResult));
    }

    /// <summary>
    /// boss血量广播回应
    /// </summary>
    /// <param name="e"></param>
    void OnSyncWorldBossInfo(BaseEvent e)
    {
        ProtoEvent worldEvent = (ProtoEvent)e;
        stSyncWBInfo_SC retMsg = worldEvent.GetData<stSyncWBInfo_SC>();
        // The synced blood goes to FightManager before the UI event is sent.
        _bossBlood = (int)retMsg.blood;
        SingletonInstance<FightManager>.Instance.ShowBossSyncHp(_bossBlood);
        DispathcEvent(new WorldBossEvent("WorldBossSyncInfo", retMsg));
    }

    /// <summary>
    /// 进入回应
    /// </summary>
    /// <param name="e"></param>
    private void OnEnterWorldBossBack(BaseEvent e)
    {
        ProtoEvent worldEvent = (ProtoEvent)e;
        stRetWBEnter_SC retMsg = worldEvent.GetData<stRetWBEnter_SC>();
        // Only success loads scene 502 and notifies listeners; a nonzero ret is dropped silently.
        if (retMsg.ret == 0)
        {
            SceneManager.Instance.Load(502, SceneEnum.CITY);
            DispathcEvent(new WorldBossEvent("WorldBossEnterResult", retMsg));
        }
    }

    /// <summary>
    /// 攻击BOSS回应
    /// </summary>
    /// <param name="e"></param>
    private void OnChallengeWorldBossBack(BaseEvent e)
    {
        ProtoEvent worldEvent = (ProtoEvent)e;
        stRetWBChallenge_SC retMsg = worldEvent.GetData<stRetWBChallenge_SC>();
        if (retMsg.ret == 0)
        {
            DispathcEvent(new WorldBossEvent("WorldBossChallenge", retMsg));
        }
    }

    /// <summary>
    /// 主界面信息回应
    /// </summary>
    /// <param name="e"></param>
    private void OnWorldBossMainInfoBack(BaseEvent e)
    {
        ProtoEvent worldEvent = (ProtoEvent)e;
        // Stored so that RequestChallengeWorldBoss can check state, with blood mirrored into
        // _bossBlood.
        worldBossMainInfo = worldEvent.GetData<stRetWBMainInfo_SC>();
        _bossBlood = (int)worldBossMainInfo.blood;
        DispathcEvent(new WorldBossEvent("WorldBossMainInfo", worldBossMainInfo));
    }

    /// <summary>
    /// 退出回应
    /// </summary>
    /// <param name="e"></param>
    private void OnWorldBossQuitBack(BaseEvent e)
    {
        ProtoEvent worldEvent = (ProtoEvent)e;
        stRetWBQuit_SC retMsg = worldEvent.GetData<stRetWBQuit_SC>();
        if (retMsg.ret == 0)
        {
            DispathcEvent(new WorldBossEvent("WorldBossQuit", retMsg));
        }
    }

    /// <summary>
    /// 请求进入世界BOSS
    /// </summary>
    public void RequestEnterWorldBoss()
    {
        stReqWBEnter_CS msg = new stReqWBEnter_CS();
        ProtoManager.Send(msg);
    }

    /// <summary>
    /// 请求攻击世界BOSS
    /// </summary>
    public void RequestChallengeWorldBoss()
    {
        // With no main info yet, nothing is sent and nothing is shown. In state 2 the challenge is
        // sent; any other state shows a 1.5-second waiting popup.
        if (worldBossMainInfo != null)
        {
            if (worldBossMainInfo.state == 2)
            {
                stReqWBChallenge_CS msg = new stReqWBChallenge_CS();
                ProtoManager.Send(msg);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("准备中请等待"), 1.5f);
            }
        }
    }
    
    /// <summary>
    /// 请求世界BOSS主界面信息
    /// </summary>
    public void RequestWorldBossMainInfo()
    {
        stReqWBMainInfo_CS msg = new stReqWBMainInfo_CS();
        ProtoManager.Send(msg);
    }

    /// <summary>
    /// 请求退出世界BOSS
    /// </summary>
    public void RequestQuitWorldBoss()
    {
        stReqWBQuit_CS msg = new stReqWBQuit_CS();
        ProtoManager.Send(msg);
    }

    /// <summary>
    /// 请求购买BUFF
    /// </summary>
    /// <param name="type"></param>
    public void RequestBuyBuffCount(int type)
    {
        stReqWBBuf_CS msg = new stReqWBBuf_CS();
        // The panel passes 0 for coin purchases and 1 for gold purchases.
        msg.type = (uint)type;
        ProtoManager.Send(msg); 
    }

    /// <summary>
    /// 请求BUFF信息
    /// </summary>
    public void RequestBuffCountInfo()
    {
        stReqWBBufCount_CS msg = new stReqWBBufCount_CS();
        ProtoManager.Send(msg); 
    }

    #region
    /// <summary>
    /// 清理数据
    /// </summary>
    public void Clear()
    {

    }

    /// <summary>
    /// 事件监听
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
    #endregion
}
