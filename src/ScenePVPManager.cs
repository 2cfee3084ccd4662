/*
 * Handles client-side player challenges and revival results for three modes: ordinary scene PVP,
 * camp war and gang war. The class is a singleton created on first access. Setup registers six
 * server-reply handlers with ProtoManager. Each challenge method sends a request, and the matching
 * handler turns a nonzero result into a short popup. Revival replies stop the countdown on success
 * and offer recharge otherwise; the single countDownItem field is shared by showCountDown and all
 * three revival handlers, so a new countdown replaces any running one.
 */
using ProtoMsg;
using UnityEngine;

public class ScenePVPManager
{
    /// <summary>
    /// Server result codes for an ordinary challenge. The values 1 to 13 match the literal cases in
    /// OnChallengePlayerBack_Normal, which switches on the raw number rather than on these names.
    /// </summary>
    public enum PVP_ERROR
    {
        RET_ACP_SELF_DEAD = 1,          //自身死亡
        RET_ACP_TARGET_DEAD = 2,        //目标死亡中
        RET_ACP_SELF_STATUS = 3,        //自身状态不可攻击
        RET_ACP_TARGET_STATUS = 4,      //敌方状态不可被攻击
        RET_ACP_LEVEL_PROTECT = 5,      //双方等级超过配置差距
        RET_ACP_ERROR_PLAYER = 6,       //玩家不在该场景
        RET_ACP_SAME_CAMP = 7,          //同阵营不可挑战
        RET_ACP_IN_MATCH = 8,           //敌方正在匹配赛中
        RET_ACP_IN_BATTING = 9,         //敌方正在战斗中
        RET_ACP_PEACE_MAP = 10,         //所在场景不可战斗
        RET_ACP_SELF_LV_LIMI = 11,      //自身等级低于配置等级 PK限制 
        RET_ACP_TARGET_LV_LIMIT = 12,   //对方等级低于配置等级
        RET_ACP_TARGET_LOSE_LIMIT = 13, //对方被击杀次数大于配置等级
    }

    private static ScenePVPManager _instance;
    public static ScenePVPManager Instance
    {
        get {
            if (_instance == null) _instance = new ScenePVPManager();
            return _instance; 
        }
    }

    public ScenePVPManager() { }

    /// <summary>
    /// Resets only the stored ordinary-challenge target; the countdown and the registered listeners
    /// are left as they are.
    /// </summary>
    public void Clear()
    {
        normalUserID = 0;
    }


    /// <summary>
    /// The countdown widget on screen, or null. It is assigned inside the GetGrid callbacks and
    /// cleared by stopCountDown.
    /// </summary>
    CountDownItem countDownItem;
    public void Setup()
    {
        // The three revival replies share the same success and failure handling; only the message
        // type differs.
        ProtoManager.AddMsgListener<ProtoMsg.stAckBuyReborn_SC>(OnPVPRebornBack);//PVP回城返回
        ProtoManager.AddMsgListener<ProtoMsg.stAckCBReborn_SC>(OnCampWarRebornBack);//CampWAR回城返回
        ProtoManager.AddMsgListener<ProtoMsg.stAckGBReborn_SC>(OnGangWarRebornBack);//GangWAR回城返回
        //pk返回
        ProtoManager.AddMsgListener<ProtoMsg.stAckChallengePlayer_SC>(OnChallengePlayerBack_Normal);//PVP
        ProtoManager.AddMsgListener<ProtoMsg.stAckCBChallenge_SC>(OnChallengePlayerBack_CampWar);//阵营战
        ProtoManager.AddMsgListener<ProtoMsg.stAckGBChallenge_SC>(OnChallengePlayerBack_GangWar);//门派战
    }

    #region 回城返回
    void OnPVPRebornBack(BaseEvent e)
    {
        ProtoEvent data = e as ProtoEvent;
        ProtoMsg.stAckBuyReborn_SC msg = data.GetData<ProtoMsg.stAckBuyReborn_SC>();
        // res 0 removes the running countdown. Any other value is treated as lacking currency and
        // offers to open payment.
        if (msg.res == 0)
        {
            stopCountDown();
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }
    }
    void OnCampWarRebornBack(BaseEvent e)
    {
        ProtoEvent data = e as ProtoEvent;
        ProtoMsg.stAckCBReborn_SC msg = data.GetData<ProtoMsg.stAckCBReborn_SC>();
        if (msg.res == 0)
        {
            stopCountDown();
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }
    }
    void OnGangWarRebornBack(BaseEvent e)
    {
        ProtoEvent data = e as ProtoEvent;
        ProtoMsg.stAckGBReborn_SC msg = data.GetData<ProtoMsg.stAckGBReborn_SC>();
        if (msg.res == 0)
        {
            stopCountDown();
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }
    }
    /// <summary>
    /// Stopping and clearing are split so that a null field only gets reassigned null.
    /// </summary>
    void stopCountDown()
    {
        if (countDownItem != null) countDownItem.Stop();
        countDownItem = null;
    }
    /// <summary>
    /// Stops the existing countdown item when there is one, then fetches a new one through
    /// CountDownItem.GetGrid and applies the settings in its callback. yPos sets only the vertical
    /// position; x and z stay 0.
    /// </summary>
    public void showCountDown(uint time, bool isShowBtn = false, int type = 0, string frontTips = "", string backTips = "", System.Action onCountDown = null, int yPos = 284, System.Action<uint> OnUpdateTime = null)
    {
        // The settings are held in a closure because GetGrid hands over the widget through a
        // callback, so the captured parameters are applied only when that callback runs. For
        // example, showCountDown(30, type: 2) gives a widget with LeftTime 30, Type 2 and Position
        // (0, 284, 0).
        System.Action showCountDownItem = () =>
        {
            countDownItem.Type = type;
            countDownItem.setTips(frontTips, backTips);
            countDownItem.onCountDown = onCountDown;
            countDownItem.OnUpdateTime = OnUpdateTime;
            countDownItem.LeftTime = time;
            countDownItem.Position = new Vector3(0, yPos, 0);
        };

        if (countDownItem == null)
        {
            CountDownItem.GetGrid(isShowBtn, (cdi) =>
            {
                countDownItem = cdi;
                showCountDownItem();
            });
        }
        else
        {
            // An existing widget is stopped and dropped before a new one is requested, so the old
            // widget is no longer held once the new one is assigned.
            stopCountDown();
            CountDownItem.GetGrid(isShowBtn, (cdi) =>
            {
                countDownItem = cdi;
                showCountDownItem();
            });
        }
    }
    public void showThreeTwoOne(System.Action callBack)
    {
        // Attaches the three-two-one display to the current scene's UI layer and passes callBack
        // straight through.
        ThreeTwoOne.GetThreeTwoOne(SceneManager.Instance.Scene.UILayer.transform, callBack);

    }
    #endregion


    #region 玩家挑战
    #region 通用挑战

    /// <summary>
    /// Target of the last ordinary challenge. It is kept even when no request is sent and is reset
    /// to 0 by Clear.
    /// </summary>
    ulong normalUserID = 0;
    public void ChallengePlayer_Normal(ulong userID)
    {
        normalUserID = userID;
        // When the current map ID is 100, the target is only stored and no request is sent.
        if (SceneManager.Instance.MapID != 100)
        {
            beginPK();
        }
    }
    /// <summary>
    /// Sends the stored normalUserID, so ChallengePlayer_Normal must set it first.
    /// </summary>
    void beginPK()
    {
        ProtoMsg.stReqChallengePlayer_CS msg = new ProtoMsg.stReqChallengePlayer_CS();
        msg.target_user_id = normalUserID;
        ProtoManager.Send(msg);
    }
    void OnChallengePlayerBack_Normal(BaseEvent e)
    {
        ProtoEvent data = e as ProtoEvent;
        ProtoMsg.stAckChallengePlayer_SC msg = data.GetData<ProtoMsg.stAckChallengePlayer_SC>();
        // Each code from 1 to 13 shows a popup with 1.5f passed to ShowSimplePop; 0 and unknown
        // codes show nothing. Codes 5, 11, 12 and 13 insert the configured limit from ScenePVPXml.
        // For example, with difflv 10, code 5 shows the level-gap text, then 10, then the level
        // unit.
        switch (msg.res)
        {
            case 1:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("自身死亡"), 1.5f);
                break;
            case 2:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("目标死亡中"), 1.5f);
                break;
            case 3:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("自身状态不可攻击"), 1.5f);
                break;
            case 4:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("敌方状态不可被攻击"), 1.5f);
                break;
            case 5:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("双方等级差距超过") + ScenePVPXml.ScenePVPConf.difflv + LanguageXml.GetLanguage("级"), 1.5f);
                break;
            case 6:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("玩家不在该场景"), 1.5f);
                break;
            case 7:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("同阵营不可挑战"), 1.5f);
                break;
            case 8:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("敌方正在匹配赛中"), 1.5f);
                break;
            case 9:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("敌方正在战斗中"), 1.5f);
                break;
            case 10:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("所在场景不可战斗"), 1.5f);
                break;
            case 11:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("自身等级低于") + ScenePVPXml.ScenePVPConf.selflv + LanguageXml.GetLanguage("级不可发起PK"), 1.5f);
                break;
            case 12:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("对方等级低于") + ScenePVPXml.ScenePVPConf.targetlv + LanguageXml.GetLanguage("级不能被PK"), 1.5f);
                break;
            case 13:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("对方被击杀次数大于") + ScenePVPXml.ScenePVPConf.lose_times + LanguageXml.GetLanguage("次"), 1.5f);
                break;
        }
    }
    #endregion


    #region 阵营战
    /// <summary>
    /// A camp-war challenge sends the target directly, with no map check and no stored state.
    /// </summary>
    public void ChallengePlayer_CampWar(ulong userID)
    {
        ProtoMsg.stReqCBChallenge_CS msg = new ProtoMsg.stReqCBChallenge_CS();
        msg.user_id = userID;
        ProtoManager.Send(msg);
    }
    void OnChallengePlayerBack_CampWar(BaseEvent e)
    {
        ProtoEvent data = e as ProtoEvent;
        ProtoMsg.stAckCBChallenge_SC msg = data.GetData<ProtoMsg.stAckCBChallenge_SC>();
        // Camp-war replies only tell success from failure, so every nonzero result shows the same
        // generic message.
        if (msg.res != 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前玩家不可战斗"), 1.5f);
        }
    }
    #endregion
    #region 门派战
    public void ChallengePlayer_GangWar(ulong userID)
    {
        // The log line is written only when Global.IsDebug is set.
        if (Global.IsDebug) Debug.Log(LanguageXml.GetLanguage("挑战玩家") + userID);
        ProtoMsg.stReqGBChallenge_CS msg = new ProtoMsg.stReqGBChallenge_CS();
        msg.user_id = userID;
        ProtoManager.Send(msg);
    }
    void OnChallengePlayerBack_GangWar(BaseEvent e)
    {
        if (Global.IsDebug) Debug.Log(LanguageXml.GetLanguage("门派战战斗"));
        ProtoEvent data = e as ProtoEvent;
        ProtoMsg.stAckGBChallenge_SC msg = data.GetData<ProtoMsg.stAckGBChallenge_SC>();
        // As with camp war, any nonzero result gets one generic message.
        if (msg.res != 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前玩家不可战斗"), 1.5f);
        }
    }
    #endregion
    #endregion
}
