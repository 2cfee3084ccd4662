/*
 * Tracks the client side of a camp drinking activity: its status, remaining play time, stamina and
 * reward flags, and tells listeners through events. Setup registers listeners for the battle-end
 * push and stamina updates. Setting IsInDrinkArea sends an enter or leave request, and a
 * successful enter reply starts a once-per-second countdown of the remaining time. When the time
 * reaches zero, IsGetMaxReward becomes true, which clears the hero's drink status and stops the
 * countdown. Clear resets these fields and stops both timers when leaving the game.
 */
using UnityEngine;
using ProtoMsg;

public class DrinkActivityManager : EventDispatcher
{
    //单例实例
    private static DrinkActivityManager instance = null;
    //是否在喝酒区，用于客户端区分
    private bool isInDrinkArea = false;
    //是否奖励满了领不了
    private bool isGetMaxReward;
    //是否已完成活动
    private bool isGettedReward = false;
    //是否要提示上次没有结算
    public bool isNeedShowContinueTips = false;
    //活动界面是否已经显示，用于阵营战结束的递送
    public bool isDrinkActivityPanelShow = false;
    //最大奖励
    public int maxReward;
    //活动时间
    public string setOpenTime;
    //活动小时
    public int setOpenTimeHour;
    //活动分钟
    public int setOpenTimeMin;
    //活动间隔,已秒为单位，和策划协议
    public int setTimeGap = 3600;
    //活动可以玩多久
    private int leftContinueTime = 0;
    //总共可以玩多久
    public int totalContinueTime;
    //当前体力
    private int currentPhyPower = 0;
    //增加体力
    public int addPhyPower = 0;
    //参加人数
    public int totalJoinNum = 0;

    public enum DrinkActivityStatus
    {
        notOpen = 0,                 //0：未开启倒计
        activeBySystemAndWait,       //1：系统开启等待仙盟玩家预约激活（开启时）
        activeByOwnerAndWait,        //2：仙盟玩家预约激活等待开启
        open,                        //3：开启中
        end                          //4：已经结束
    }
    //返回设置酒局状态（和协议一样）
    private enum SetTimeStatus
    {
        sucess = 0,             //设置成功。
        notCampOwner = 1,       //不是阵营拥有者不能设置时间
        noEnoughCount,          //可以设置时间已经全部设置完了。
        valueIsInvalid          //错误的值
    }
    //请求进入推广活动返回状态
    private enum ReqEntryCampPartyStatus
    {
        sucess = 0,             //进入成功
        isGetMaxReward = 1,     //次数已用完
        activityNotOpenOrEnd,   //活动未开始或已经结束
        campNotMatch,        //阵营不匹配
    }

    /// <summary>
    /// Creates the singleton on first access; the constructor is public, so other instances can
    /// still be made.
    /// </summary>
    public static DrinkActivityManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DrinkActivityManager();
            }
            return instance;
        }
    }
    //现在活动状态
    public DrinkActivityStatus currentDrinkActivityStatus = DrinkActivityStatus.notOpen;
    //能否设置常用活动时间
    private bool isCanSetActivityTime = false;

    public DrinkActivityManager()
    { }

    public void Setup()
    {
        InitActivity();
    }
    //退出游戏时调用
    public void Clear()
    {
        isInDrinkArea = false;
        isGetMaxReward = false;
        isNeedShowContinueTips = false;
        isDrinkActivityPanelShow = false;
        setOpenTime = string.Empty;
        leftContinueTime = 0;
        currentPhyPower = 0;
        addPhyPower = 0;
        totalJoinNum = 0;
        maxReward = 0;
        isCanSetActivityTime = false;
        isGettedReward = false;
        currentDrinkActivityStatus = DrinkActivityStatus.notOpen;

        // Stops both repeating callbacks so neither runs against the reset fields.
        SetInterval.Clear(CountDownContinueTimeInterval);
        SetInterval.Clear(CheckIsCanSetActivityTime);
    }

    public int LeftContinueTime
    {
        set
        {
            leftContinueTime = value;
            // The remaining time drives the reward flag. Zero or less marks rewards as full, and
            // through IsGetMaxReward that also stops the countdown. A positive value clears the
            // finished-reward flag.
            IsGetMaxReward = leftContinueTime > 0 ? false : true;

            if (leftContinueTime > 0)
                IsGettedReward = false;

        }
        get
        {
            return leftContinueTime;
        }
    }

    public bool IsGettedReward
    {
        set { isGettedReward = value; }
        get { return isGettedReward; }
    }

    public bool IsDrinkActivityOpen
    {
        get { return currentDrinkActivityStatus == DrinkActivityStatus.open; }
    }

    public bool IsTimeSet
    {
        get
        {
            //上次点喝酒不提醒点了后还要提醒了
            if (currentDrinkActivityStatus == DrinkActivityStatus.open ||
               currentDrinkActivityStatus == DrinkActivityStatus.activeByOwnerAndWait ||
                currentDrinkActivityStatus == DrinkActivityStatus.activeBySystemAndWait && !isCanSetActivityTime)
                return true;

            return false;
        }
    }
    //请求活动时间
    public void RequestDrinkActivityTime()
    {
    }
    //请求设置活动时间
    //index打点的顺序,协议中是小时索引0-23
    public void RequestSetDrinkActivityTime(int index)
    {
    }

    private void InitActivity()
    {
        // Marks the activity as open at once and stops any leftover countdown before registering
        // the push listeners.
        currentDrinkActivityStatus = DrinkActivityStatus.open;
        SetInterval.Clear(CountDownContinueTimeInterval);

        //监听喝酒完成
        ProtoManager.AddMsgListener<stCampPartyOnEnd_SC>(onShowDrinkActivityPanel);
        ProtoManager.AddMsgListener<stAckAddPhyOnCPT_SC>(onUpdatePhy);
    }

    //非阵队战最后一次拾取时候会发送此协议更新体力
    private void onUpdatePhy(BaseEvent obj)
    {
        ProtoEvent data = obj as ProtoEvent;
        stAckAddPhyOnCPT_SC info = data.GetData<stAckAddPhyOnCPT_SC>();
        // Goes through the CurrentPhyPower setter so addPhyPower and the updateGold event follow.
        CurrentPhyPower = (int)info.curPhyPower;
    }

    //阵营战结束的推送
    private void onShowDrinkActivityPanel(BaseEvent obj)
    {
        //需求每次阵营战结束都会回去协议
        LeftContinueTime = 0;
        // Assigns the field directly, so no leave request is sent. Zeroing LeftContinueTime on the
        // line above has already cleared the hero drink status and stopped the countdown.
        isInDrinkArea = false;
        isDrinkActivityPanelShow = true;
        ModuleManager.Show(ModuleEnum.UI_DRINK_ACTIVITY);
    }

    //检查是否能够继续设置活动时间
    private void CheckIsCanSetActivityTime()
    {
        bool tempIsCanSetActivityTime = IsCanSetActivityTime();
        // Dispatches updateDrinkStatus only when the result changes, so a repeated check does not
        // send the same event again.
        if (isCanSetActivityTime != tempIsCanSetActivityTime)
        {
            isCanSetActivityTime = tempIsCanSetActivityTime;
            DispatchEvent(new DrinkActivityEvent("updateDrinkStatus"));
        }
    }
    //喝酒区域监听
    public bool IsInDrinkArea
    {
        get
        {
            return isInDrinkArea;
        }
        set
        {
            // Assigning the same value is ignored, so no duplicate request goes out. Leaving also
            // clears the hero drink status at once, without waiting for the reply.
            if (isInDrinkArea != value)
            {
                isInDrinkArea = value;
                if (isInDrinkArea)
                {
                    ProtoManager.AddMsgListener<stAckEntryCampParty_SC>(onReqEntryCampParty);
                    stReqEntryCampParty_CS req = new stReqEntryCampParty_CS();
                    ProtoManager.Send<stReqEntryCampParty_CS>(req);
                }
                else
                {
                    ProtoManager.AddMsgListener<stAckLeaveCampParty_SC>(onReqLeaveCampParty);
                    stReqLeaveCampParty_CS req = new stReqLeaveCampParty_CS();
                    ProtoManager.Send<stReqLeaveCampParty_CS>(req);
                    PlayerManager.Instance.ClearHeroDrinkStatus();
                }
            }
        }
    }

    //离开区域，会通知服务器发送
    private void onReqLeaveCampParty(BaseEvent obj)
    {
        SetInterval.Clear(CountDownContinueTimeInterval);
    }
    //当前体力值
    public int CurrentPhyPower
    {
        get
        {
            return currentPhyPower;
        }
        set
        {
            if (currentPhyPower != value)
            {
                int temp = value;
                //增加的部分
                addPhyPower = temp - currentPhyPower;
                currentPhyPower = temp;
                DispatchEvent(new DrinkActivityEvent("updateGold"));
            }
        }
    }
    //请求进入喝酒活动返回
    private void onReqEntryCampParty(BaseEvent obj)
    {
        // Removes both reply listeners, so each enter request handles one reply. A leave listener
        // added on an earlier leave is dropped here as well.
        ProtoManager.RemoveMsgListener<stAckEntryCampParty_SC>(onReqEntryCampParty);
        ProtoManager.RemoveMsgListener<stAckLeaveCampParty_SC>(onReqLeaveCampParty);
        ProtoEvent data = obj as ProtoEvent;
        stAckEntryCampParty_SC info = data.GetData<stAckEntryCampParty_SC>();
        // Casts the server ret to the local enum. Values outside 0-3 match no case and are
        // ignored.
        ReqEntryCampPartyStatus status = (ReqEntryCampPartyStatus)info.ret;
        switch (status)
        {
            case ReqEntryCampPartyStatus.sucess:
                CurrentPhyPower = (int)info.curPhyPower;
                CountDownContinueTime();
                break;
            case ReqEntryCampPartyStatus.isGetMaxReward:
                IsGetMaxReward = true;
                break;
            case ReqEntryCampPartyStatus.activityNotOpenOrEnd:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("上次有奖励没领还不能进入挂机"), 1.5f);
                break;
            case ReqEntryCampPartyStatus.campNotMatch:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能参加该阵营的阵营喝酒活动"), 1.5f);
                break;
        }
    }
    //倒计时可以持续玩多久
    private void CountDownContinueTime()
    {
        SetInterval.Start(CountDownContinueTimeInterval, 1.0f, true);
        // Records the start time so the first tick measures the seconds elapsed since this call.
        lastServerTime = (int)TimeManager.Time;
    }

    private int lastServerTime = 0;
    //秒表时间
    private void CountDownContinueTimeInterval()
    {
        // Subtracts the server seconds that passed instead of counting ticks, so a late tick still
        // removes the real gap. Example: with 100 left and ticks at times 500 and 503, the
        // remaining time becomes 97.
        int currentInterval = (int)TimeManager.Time - lastServerTime;
        lastServerTime = (int)TimeManager.Time;
        // Writes the field, not the property, so IsGettedReward is not touched. The result is
        // clamped at 0, and the reward flag is set on the next line.
        leftContinueTime = ((leftContinueTime - currentInterval) >= 0) ? (leftContinueTime - currentInterval) : 0;
        IsGetMaxReward = leftContinueTime > 0 ? false : true;
    }

    //检查是否能够设置活动时间
    public bool IsCanSetActivityTime()
    {
        // Time can be set only before the activity opens, and only when the configured start is at
        // least setTimeGap seconds away.
        return (currentDrinkActivityStatus == DrinkActivityStatus.notOpen || currentDrinkActivityStatus == DrinkActivityStatus.activeBySystemAndWait) && CheckIsCanSet(setOpenTimeHour, setOpenTimeMin);
    }
    ///<summary>
    ///判断是否在可以设置酒局的时段
    ///<summary>
    public bool CheckIsCanSet(int hour, int min)
    {
        // Counts the seconds from now to hour:min on the same day. Example: a target of 20:00 at
        // 18:30:00 gives 5400, which meets the default gap of 3600. Earlier times give negative
        // values and fail, because there is no wrap to the next day.
        return (hour - TimeManager.Date.Hour) * 3600 + (min - TimeManager.Date.Minute) * 60 - TimeManager.Date.Second >= setTimeGap;
    }
    //是否满了领不了奖励
    public bool IsGetMaxReward
    {
        set
        {
            // Only a change to true has side effects: it clears the hero drink status and stops
            // the countdown. A change to false just stores the value.
            if (isGetMaxReward != value)
            {
                isGetMaxReward = value;
                if (isGetMaxReward)
                {
                    PlayerManager.Instance.ClearHeroDrinkStatus();
                    SetInterval.Clear(CountDownContinueTimeInterval);
                }
            }
        }
        get
        {
            return isGetMaxReward;
        }
    }
}
