/*
 * Bridges a few server messages and one battle event to static game state. Setup registers the
 * handlers: a stRetUserInfo_SC message is kept in UserInfo and its skill id is copied to
 * HeroManager.ReinforcementSkillID. A stMisUserInfo_SC message updates the trigger-reward count
 * and piece coins, and a BattleTriggerRewardCount battle event is sent back to the server as a
 * stMisUserInfo_CS.
 */
using UnityEngine;

using ProtoMsg;
public class MassiveBufferManager
{
    /// <summary>
    /// Stays -1 until the first stMisUserInfo_SC arrives.
    /// </summary>
    public static int piece_coin = -1;
    public static void Setup()
    {
        ProtoManager.AddMsgListener<stRetUserInfo_SC>(OnGetUserInfo);

        ProtoManager.AddMsgListener<stMisUserInfo_SC>(OnGetTriggerRewardCountInfo);

        BattleEventDispatcher.Instance.AddEventListener("BattleTriggerRewardCount", OnGetTriggerReward);
    }

    public static stRetUserInfo_SC UserInfo;
    static void OnGetUserInfo(BaseEvent e)
    {
        ProtoEvent pe = (ProtoEvent)e;
        UserInfo = pe.GetData<stRetUserInfo_SC>();
        HeroManager.ReinforcementSkillID = (int)UserInfo.bt_skillid;
    }

    #region 技能mark触发次数

    static void OnGetTriggerRewardCountInfo(BaseEvent e)
    {
        ProtoEvent pe = (ProtoEvent)e;
        stMisUserInfo_SC data = pe.GetData<stMisUserInfo_SC>();
        BattleSetInfoFromService.triggerRewardCount = (int)data.caidan_count;
        piece_coin = (int)data.piece_coin;
        // ActorInfo may not exist yet; piece_coin still keeps the value.
        if (Global.ActorInfo != null)
        {
            Global.ActorInfo.pieceCount = (int)data.piece_coin;
        }
    }

    public static void SendBufferInfo(stReqSetPVECompCount_CS info)
    {
        ProtoManager.Send(info);
    }


    static void SendTriggerRewardCount(int count)
    {
        stMisUserInfo_CS info = new stMisUserInfo_CS();
        info.caidan_count = (uint)count;
        ProtoManager.Send(info);
    }

    static void OnGetTriggerReward(BaseEvent e)
    {
        BattleEvent be = (BattleEvent)e;
        // data must hold a boxed int; unboxing anything else throws InvalidCastException.
        int count = (int)be.data;

        SendTriggerRewardCount(count);
    }

    #endregion
}
