/*
 * Holds the client's copy of welfare data: daily sign-in, level gifts, fight gifts, the TaoCan
 * card and resource recovery. It also answers whether each welfare tab needs a red point. Setup
 * registers protobuf and socket listeners, then sends the initial requests. Each handler either
 * replaces a cached message or patches it in place, then dispatches a WelfareEvent with a string
 * key so listeners can re-read the public fields. The red-point checks read these cached fields
 * directly, so they assume the matching response has already arrived, and Dispose removes the
 * listeners Setup added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;
using Gamelogic.Extensions;

public class WelfareProxy : EventDispatcher
{

    /// <summary>
    /// Created on the first read of Instance and shared by every caller afterwards.
    /// </summary>
    private static WelfareProxy instance;

    /// <summary>
    /// Null until the first daily-sign response arrives; after that the sign handlers update
    /// counters and states on this same object instead of replacing it.
    /// </summary>
    public ProtoMsg.stRespDailySignInfo_SC dailySignInfo;
    public ProtoMsg.stRetLevelGift_SC levelGiftInfo;
    public ProtoMsg.stRetFtGift_SC fightGiftInfo;
    /// <summary>
    /// OnAckTaoCanCardReward writes status on this object, so the info response has to be received
    /// before the reward response.
    /// </summary>
    public ProtoMsg.stAckTaoCanCardInfo_SC ackTaoCanCardInfo;
    public uint ackTaoCanCardRewardResult;

    /// <summary>
    /// Per-activity recovery entries, cleared and rebuilt from every resource-recovery packet.
    /// </summary>
    public List<ResRecoveryModel> resRecoveryModelList = new List<ResRecoveryModel>();
    /// <summary>
    /// One-key recovery entries; each packet fills it with exactly maxOneKeyBtn models.
    /// </summary>
    public List<ResRecoveryModel> oneKeyResRecoveryModelList = new List<ResRecoveryModel>();
    /// <summary>
    /// Number of one-key blocks read from the front of the resource-recovery packet; the reader
    /// depends on it matching the packet layout.
    /// </summary>
    private readonly int maxOneKeyBtn = 4;
    public WelfareProxy()
    {

    }

    public static WelfareProxy Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new WelfareProxy();
            }
            return instance;
        }
    }
	private void OnAckTaoCanCardInfo(BaseEvent be)
	{
		this.ackTaoCanCardInfo = ((ProtoEvent)be).GetData<ProtoMsg.stAckTaoCanCardInfo_SC>();
		base.DispatchEvent(new WelfareEvent("ACK_TAO_CAN_CARD_INFO", null));
	}
	private void OnAckTaoCanCardReward(BaseEvent be)
	{
		// Setting status to 1 makes IsNeedRedPointInMonthVip return false, because that check
		// requires status 0.
		this.ackTaoCanCardInfo.status = 1u;
		this.ackTaoCanCardRewardResult = ((ProtoEvent)be).GetData<ProtoMsg.stAckGetTaoCanReward_SC>().res;
		base.DispatchEvent(new WelfareEvent("ACK_TAO_CAN_CARD_REWARD", null));
	}


    /// <summary>
    /// Listeners are registered before any request is sent so that no reply can arrive unhandled;
    /// call once per Dispose.
    /// </summary>
    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRespDailySignInfo_SC>(this.OnRespDailySignInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stRetLevelGift_SC>(this.OnRetLevelGift);
        ProtoManager.AddMsgListener<ProtoMsg.stRetFtGift_SC>(this.OnRetFtGift);
        ProtoManager.AddMsgListener<ProtoMsg.stAckTaoCanCardInfo_SC>(this.OnAckTaoCanCardInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stAckGetTaoCanReward_SC>(this.OnAckTaoCanCardReward);


        ProtoManager.AddMsgListener<ProtoMsg.stRespSign_SC>(this.OnRespSign);
        ProtoManager.AddMsgListener<ProtoMsg.stRepTotalSignRew_SC>(this.OnRepTotalSignRew);
        ProtoManager.AddMsgListener<ProtoMsg.stRespUnsignVipRew_SC>(this.OnRespUnsignVipRew);

        //资源找回
        SocketManager.AddCmdListener(6831, OnResRecoveryInfo);

        // Initial requests; their replies fill the cached fields through the handlers registered
        // above.
        ProtoManager.Send(new ProtoMsg.stReqDailySignInfo_CS());

        SocketManager.Send(6866);
        SocketManager.Send(6870);
        //资源找回信息
        SocketManager.Send(6830);

        ReqMonthVipInfo();
    }

    /// <summary>
    /// Only unregisters handlers; the cached data and lists keep their last values.
    /// </summary>
    public void Dispose()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stRespDailySignInfo_SC>(this.OnRespDailySignInfo);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetLevelGift_SC>(this.OnRetLevelGift);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetFtGift_SC>(this.OnRetFtGift);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckTaoCanCardInfo_SC>(this.OnAckTaoCanCardInfo);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckGetTaoCanReward_SC>(this.OnAckTaoCanCardReward);

        ProtoManager.RemoveMsgListener<ProtoMsg.stRespSign_SC>(this.OnRespSign);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRepTotalSignRew_SC>(this.OnRepTotalSignRew);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRespUnsignVipRew_SC>(this.OnRespUnsignVipRew);

        SocketManager.RemoveCmdListener(6831, OnResRecoveryInfo);

    }

    /// <summary>
    /// Red point for the next unsigned day, which must be day total_signs + 1 and not later than
    /// today's day of month. It also shows for any state-2 day whose viplev the actor meets.
    /// Example: with total_signs 4 on the 10th, day 5 qualifies. It shows if today's normal sign is
    /// unused, or if the VIP level's buqianTime exceeds vip_used.
    /// </summary>
    public bool IsNeedRedPointInSign()
    {
        foreach (ProtoMsg.stDailySignData data in dailySignInfo.daily_sign)
        {
            if (data.state == 0
                && data.day <= TimeManager.Date.Day
                && data.day == dailySignInfo.total_signs + 1)
            {
                if (dailySignInfo.is_signed == 0)
                {
                    return true;
                }
                else if (SingletonInstance<ConfigManager>.Instance.vipConfDictionary[(int)Global.ActorInfo.VipLevel].buqianTime > dailySignInfo.vip_used)
                {
                    return true;
                }
            }
            else if(data.state == 2 && Global.ActorInfo.VipLevel >= data.viplev)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Walks configured levels, finds the server gift with the same level, and signals a red point
    /// on the first unclaimed one (flag 0) the actor has reached. Configured levels with no
    /// matching server gift are skipped.
    /// </summary>
    public bool IsNeedRedPointInLevel()
    {
        ProtoMsg.stLevelGift myGift = null;
        foreach (WelfareDengjiConf conf in WelfareXML.GetDengjiList())
        {
            myGift = null;
            foreach (ProtoMsg.stLevelGift gift in levelGiftInfo.gift)
            {
                if (gift.level == conf.level)
                {
                    myGift = gift;
                    break;
                }
            }
            if (myGift != null
                && myGift.flag == 0
                && Global.ActorInfo.Level >= conf.level)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True as soon as any fight gift has flag 0.
    /// </summary>
    public bool IsNeedRedPointInFight()
    {
        foreach (ProtoMsg.stFtGift gift in fightGiftInfo.gift)
        {
            if (gift.flag == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the per-activity list is checked, and only while the ResourceBack setting is 0 and the
    /// resource-recovery app is open.
    /// </summary>
    public bool IsNeedRedPointInResource()
    {
        if (SingletonInstance<SettingManager>.Instance.ResourceBack == 0 && AppOpenManager.Contains((int)AppType.RES_RECOVERY))
        {
            for (int i = 0; i < resRecoveryModelList.Count; i++)
            {
                ResRecoveryModel resRecovery = resRecoveryModelList[i];
                if (resRecovery.hasRecovery.Value)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Needs both remaining days and an unclaimed status (0).
    /// </summary>
    public bool IsNeedRedPointInMonthVip()
    {
        if (ackTaoCanCardInfo.leftDay>0
            && ackTaoCanCardInfo.status==0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 请求月卡信息
    /// </summary>
    void ReqMonthVipInfo()
    {
        // Payload is one unsigned byte: the month card type from VipRechargeXML.
        ByteArray bytes = new ByteArray();
        bytes.WriteUnsignedByte(VipRechargeXML.MonthCard.type);
        SocketManager.Send(6819, bytes);
    }

    private void OnRespDailySignInfo(BaseEvent be)
    {
        dailySignInfo = ((ProtoEvent)be).GetData<ProtoMsg.stRespDailySignInfo_SC>();

        DispatchEvent(new WelfareEvent("DAIFY_SIGN_INFO", null));
    }

    /// <summary>
    /// A sign made after today's normal sign is already used counts as a VIP use. total_signs
    /// always grows by one, which moves the day IsNeedRedPointInSign looks for.
    /// </summary>
    private void OnRespSign(BaseEvent be)
    {
        if (dailySignInfo.is_signed == 0)
        {
            dailySignInfo.is_signed = 1;
        }
        else
        {
            dailySignInfo.vip_used += 1;
        }

        dailySignInfo.total_signs += 1;
        var data = ((ProtoEvent)be).GetData<ProtoMsg.stRespSign_SC>();

        int count = dailySignInfo.daily_sign.Count;
        for (int i = 0; i < count; i++)
        {
            var info = dailySignInfo.daily_sign[i];
            // Only the state of the day echoed by the server is patched; the other days keep their
            // cached state.
            if (info.day == data.daily_sign.day)
            {
                info.state = data.daily_sign.state;
            }
        }

        DispatchEvent(new WelfareEvent("RESP_DAIFY_SIGN_INFO", data));
    }

    private void OnRepTotalSignRew(BaseEvent be)
    {
        var data = ((ProtoEvent)be).GetData<ProtoMsg.stRepTotalSignRew_SC>();

        foreach (var item in dailySignInfo.total_sign)
        {
            // Updates only the first total-sign reward with the same day count.
            if (item.days == data.total_sign.days)
            {
                item.state = data.total_sign.state;
                break;
            }
        }

        DispatchEvent(new WelfareEvent("REP_TOTAL_SIGN_REW", data));
    }

    private void OnRespUnsignVipRew(BaseEvent be)
    {
        var data = ((ProtoEvent)be).GetData<ProtoMsg.stRespUnsignVipRew_SC>();
        
        // Only the day state changes here; is_signed, vip_used and total_signs stay as they are.
        int count = Instance.dailySignInfo.daily_sign.Count;
        for (int i = 0; i < count; i++)
        {
            var info = dailySignInfo.daily_sign[i];
            if (info.day == data.daily_sign.day)
            {
                info.state = data.daily_sign.state;
            }
        }

        DispatchEvent(new WelfareEvent("RESP_UNSIGN_VIP_REW", data));
    }

    private void OnRetLevelGift(BaseEvent be)
    {
        levelGiftInfo = ((ProtoEvent)be).GetData<ProtoMsg.stRetLevelGift_SC>();

        DispatchEvent(new WelfareEvent("LEVEL_GIFT_INFO", null));
    }

    private void OnRetFtGift(BaseEvent be)
    {
        fightGiftInfo = ((ProtoEvent)be).GetData<ProtoMsg.stRetFtGift_SC>();

        DispatchEvent(new WelfareEvent("FIGHT_GIFT_INFO", null));
    }


    /// <summary>
    /// Packet layout: maxOneKeyBtn one-key blocks come first. Each block holds an index, one uint
    /// per RecoveryResType value in the order Enum.GetValues returns, and one cost. After the
    /// blocks comes a uint count of entries, each seven uints long.
    /// </summary>
    private void OnResRecoveryInfo(BaseEvent be)
    {
        oneKeyResRecoveryModelList.Clear();
        resRecoveryModelList.Clear();
        ByteArray bytes = ((SocketEvent)be).Data;
        Array types = Enum.GetValues(typeof(RecoveryResType));
        for (int oneKeyIndex = 0; oneKeyIndex < maxOneKeyBtn; oneKeyIndex++)
        {
            var resRecovery = new ResRecoveryModel();
            resRecovery.isOneKey = true;

            resRecovery.Index = bytes.ReadUnsignedInt();
            for (int i = 0; i < types.Length; i++)
            {
                uint amount = bytes.ReadUnsignedInt();
                // Zero amounts are skipped, so a one-key model lists only resources the server
                // reports.
                if (amount > 0)
                {
                    RecoveryResType recoveryResType = (RecoveryResType)types.GetValue(i);
                    uint itemId = GetResItemId(recoveryResType);
                    var item = new ItemInfo((int)itemId, (int)amount);
                    resRecovery.itemInfoList.Add(item);
                }
            }
            // Even blocks (0 and 2) carry a coin cost and odd blocks (1 and 3) a yb cost; the read
            // order must follow this alternation.
            if (oneKeyIndex % 2 <= 0)
            {
                resRecovery.needCoin = bytes.ReadUnsignedInt();

                resRecovery.isNeedCoin = true;
            }
            else
            {
                resRecovery.needYb = bytes.ReadUnsignedInt();

                resRecovery.isNeedCoin = false;
            }
            // A one-key block is offered whenever either cost is nonzero.
            resRecovery.hasRecovery.Value = (resRecovery.needYb > 0 || resRecovery.needCoin != 0);

            oneKeyResRecoveryModelList.Add(resRecovery);
        }

        uint infoCount = bytes.ReadUnsignedInt();
        for (int i = 0; i < infoCount; i++)
        {
            var resRecovery = new ResRecoveryModel();
            resRecovery.Index = bytes.ReadUnsignedInt();
            resRecovery.res1Type = bytes.ReadUnsignedInt();
            resRecovery.res1 = bytes.ReadUnsignedInt();
            resRecovery.res2 = bytes.ReadUnsignedInt();
            resRecovery.needYb = bytes.ReadUnsignedInt();
            // isNeedCoin for normal entries depends on the coin cost being above zero, not on the
            // block position.
            resRecovery.needCoin = bytes.ReadUnsignedInt();
            if (resRecovery.needCoin > 0)
            {
                resRecovery.isNeedCoin = true;
            }
            else
            {
                resRecovery.isNeedCoin = false;
            }
            uint flag = bytes.ReadUnsignedInt();
            // A flag of 0 means the entry can still be recovered.
            resRecovery.hasRecovery = new ObservedValue<bool>(flag == 0 ? true : false);
            uint itemId = GetResItemId((RecoveryResType)resRecovery.res1Type);
            // Coin recovery shows half the amount, truncated by the int cast. For example, res1
            // 101 with a coin cost gives 50.5, shown as 50; with no coin cost the full 101 is
            // shown.
            var item = new ItemInfo((int)itemId, resRecovery.needCoin <= 0 ? (int)resRecovery.res1 : (int)(resRecovery.res1 * 0.5));
            resRecovery.itemInfoList.Add(item);

            // A second item is added only when res2 is positive.
            if (resRecovery.res2 > 0)
            {
                itemId = GetResItemId((RecoveryResType)resRecovery.res2Type);
                item = new ItemInfo((int)itemId, resRecovery.needCoin <= 0 ? (int)resRecovery.res2 : (int)(resRecovery.res2 * 0.5));
                resRecovery.itemInfoList.Add(item);
            }

            resRecoveryModelList.Add(resRecovery);
        }

        DispatchEvent(new WelfareEvent("RES_RECONVERY_INFO", null));
    }

    /// <summary>
    /// Maps a recovery resource type to the item id used for display. zhujuesuipian depends on the
    /// actor's Sex being above 0, and any type not listed falls through to the default id.
    /// </summary>
    public uint GetResItemId(RecoveryResType recoveryResType)
    {
        switch (recoveryResType)
        {
            case RecoveryResType.exp:
                return 100003;
            case RecoveryResType.honor:
                return 100014;
            case RecoveryResType.menpaibi:
                return 100013;
            case RecoveryResType.camp:
                return 100008;
            case RecoveryResType.zhujuesuipian:
                if (Global.ActorInfo.Sex > 0)
                    return 220000;
                else
                    return 220001;
            case RecoveryResType.xiuliandian:
                return 100006;
            case RecoveryResType.zijinbi:
                return 100002;
            default:
                return 100007;
        }
    }

}
