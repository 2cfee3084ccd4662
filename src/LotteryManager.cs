/*
 * Keeps the lottery's server state and turns draw requests into socket messages. AddCmdListener
 * hooks the panel-info and result commands. Each handler parses the payload into a new model,
 * replaces the stored one and raises a LotteryEvent on a static dispatcher, so listeners can read
 * PanelModel or ResultModel when notified. RequestLottery(uint) checks the coin or diamond balance
 * against the ChouJiangXml prices for the chosen selectType and draw count, and shows a prompt
 * when the balance is short. It then passes the verdict to the overload that sends the request.
 * Dispose undoes AddCmdListener, so the two go in pairs.
 */
using System;
using ProtoBuf;
using UnityEngine;

public class LotteryManager : SingletonInstance<LotteryManager>
{
    #region single instance

    #endregion

    #region event

    /// <summary>
    /// Static, so the events are shared by every LotteryManager instance and can be used without
    /// the singleton.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();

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

    #region Socket

    public void AddCmdListener()
    {
        SocketManager.AddCmdListener((uint) CMD_LOTTERY.GET_PICK_INFO_SC, OnLotteryPanelInfo);
        SocketManager.AddCmdListener((uint) CMD_LOTTERY.RES, OnLotteryResultInfo);
    }

    public void RemoveCmdListener()
    {
        SocketManager.RemoveCmdListener((uint) CMD_LOTTERY.GET_PICK_INFO_SC, OnLotteryPanelInfo);
        SocketManager.RemoveCmdListener((uint) CMD_LOTTERY.RES, OnLotteryResultInfo);
    }

    private void OnLotteryPanelInfo(BaseEvent evt)
    {
        // Assumes evt is a SocketEvent carrying the command payload.
        ByteArray data = (evt as SocketEvent).Data;
        _lotteryPanelModel = new LotteryPanelModel(data);
        // Dispatched only after the model is replaced, so a listener reading PanelModel sees the
        // new data.
        DispathcEvent(new LotteryEvent("lotteryPanelInfo", null));
    }

    private void OnLotteryResultInfo(BaseEvent evt)
    {
        ByteArray data = (evt as SocketEvent).Data;
        _lotteryResultModel = new LotteryResultModel(data);
        // Same order as the panel handler: ResultModel already holds the new data when listeners
        // are notified.
        DispathcEvent(new LotteryEvent("lotteryResultInfo", null));
    }

    #endregion

    #region 服务器发来的数据

    //当前页
    public int curPage = 0;

    private LotteryPanelModel _lotteryPanelModel;

    public LotteryPanelModel PanelModel
    {
        get { return _lotteryPanelModel; }
    }

    private LotteryResultModel _lotteryResultModel;

    public LotteryResultModel ResultModel
    {
        get { return _lotteryResultModel; }
        // Unlike PanelModel, this model can be replaced from outside.
        set { _lotteryResultModel = value; }
    }

    //抽一次还是十次
    public int flipNum = 0;
    //抽铜币还是元宝
    public uint selectType = 0;
    public bool isFlipAll = false;

    #endregion

    #region 发给服务器的数据

    public void RequestLotteryPanelInfo()
    {
        // Only sends the request; PanelModel changes later, when OnLotteryPanelInfo handles the
        // panel-info command.
        SocketManager.Send((int)CMD_LOTTERY.REQ_GET_PICK_INFO_CS);
    }
    #endregion

    #region 逻辑

    public void RequestLottery(uint num)
    {
        // Only OnLotteryPanelInfo sets the panel model, so null means no panel info has arrived
        // yet; nothing is sent.
        if (_lotteryPanelModel == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"));
            return;
        }
        // Starts true, so a selectType other than COIN or DAIMOND skips every balance check and
        // the draw is sent.
        bool isEnough = true;
        
        if (selectType == LotteryTypeConst.COIN)
        {
            // With gold_time_out above zero both draw sizes are checked; otherwise only a ten-draw
            // is checked, and a one-draw is sent without a balance check.
            if (_lotteryPanelModel.gold_time_out > 0)
            {
                // && binds tighter than ||, so this reads (Gold < OneGold and num is ONE) or (Gold
                // < TenGold and num is TEN); e.g. num 10, Gold 500, TenGold 900 sets isEnough to
                // false.
                if (Global.ActorInfo.Gold < SingletonInstance<ChouJiangXml>.Instance.OneGold && num == LotteryManager.ONE ||
                    Global.ActorInfo.Gold < SingletonInstance<ChouJiangXml>.Instance.TenGold && num == LotteryManager.TEN)
                {

                    // The prompt gets a callback that opens UI_YAOYIYAO only when that feature is
                    // in AppOpenManager; otherwise a plain notice is shown.
                    if (AppOpenManager.Contains((int)AppType.YAO_YI_YAO))
                    {
                        string info = LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？");
                        Alert.Show(info, () =>
                        {
                            ModuleManager.Show(ModuleEnum.UI_YAOYIYAO, null, false);
                        });
                    }
                    else
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"));
                    }
                    isEnough = false;
                }
            }
            else if (num == LotteryManager.TEN && Global.ActorInfo.Gold < SingletonInstance<ChouJiangXml>.Instance.TenGold)
            {
                if (AppOpenManager.Contains((int)AppType.YAO_YI_YAO))
                {
                    string info = LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？");
                    Alert.Show(info, () =>
                    {
                        ModuleManager.Show(ModuleEnum.UI_YAOYIYAO, null, false);
                    });
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"));
                }
                isEnough = false;
            }
        }
        else if (selectType == LotteryTypeConst.DAIMOND)
        {
            // Same rule as the coin branch, using diamonds, the OneYb and TenYb prices, and
            // PayManager.Pay as the prompt's callback.
            if (_lotteryPanelModel.yb_time_out > 0)
            {
                if (Global.ActorInfo.Diamand < SingletonInstance<ChouJiangXml>.Instance.OneYb && num == LotteryManager.ONE ||
                                Global.ActorInfo.Diamand < SingletonInstance<ChouJiangXml>.Instance.TenYb && num == LotteryManager.TEN)
                {
                    Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
                    isEnough = false;
                }
            }
            else if (num == LotteryManager.TEN && Global.ActorInfo.Diamand < SingletonInstance<ChouJiangXml>.Instance.TenYb)
            {
                Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
                isEnough = false;
            }
        }
        // Calls the bool overload, which sends nothing when isEnough is false.
        RequestLottery(isEnough , num);
    }

    public const int ONE = 1;
    public const int TEN = 10;

    public const int DIAMOND_TEN_NEED_ITEM = 9;

    //返回到了到底哪个界面的type
    public const string BACK_TO_SELECT_TYPE = "BACK_TO_SELECT_TYPE";


    //展示开门效果
    public const string SHOW_OPEN_DOOR_EFEECT = "SHOW_OPEN_DOOR_EFEECT";

    public const string PLAY_REWARD_PATH = "PLAY_REWARD_PATH";

    public const string PLAY_CAMARA_PATH = "PLAY_CAMARA_PATH";

    public const string SHOW_RECRUIT_HERO = "SHOW_RECRUIT_HERO";

    public const string ADD_REWARD_BOX = "ADD_REWARD_BOX";

    public const string DELAY_HIDE_RESULT = "DELAY_HIDE_RESULT";

    public const string DELAY_SHOW_RECRUIT_HERO = "DELAY_SHOW_RECRUIT_HERO";

    public const string HIDE_REWARD_PANEL = "HIDE_REWARD_PANEL";

    /// <summary>
    /// 请求抽奖
    /// </summary>
    /// <param name="isEnough"></param>
    /// <param name="num">1抽1次；10抽10次</param>
    public void RequestLottery(bool isEnough , uint num)
    {
        // selectType and num go into the message as sbyte; ONE and TEN both fit.
        if (isEnough)
            SocketManager.Send((int) CMD_LOTTERY.REQ_CS, (sbyte) selectType, (sbyte) num);
    }

    public void Dispose()
    {
        // Only removes the socket listeners; the stored models and the listeners on the static
        // dispatcher stay.
        RemoveCmdListener();
    }

    #endregion
}
