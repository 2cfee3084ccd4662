/*
 * Holds the relation data received from the server, the enemy list and the black list, in static
 * fields and sends the matching requests. Setup registers the proto and socket listeners once and
 * asks for the black list; each reply updates the static state and is re-broadcast as a
 * RelationEvent through a static dispatcher that UI code subscribes to with AddEventListener and
 * RemoveEventListener. When the enemy list arrives, the relation type and icon of every listed
 * Role are updated. GetRelationShipType combines the enemy list with RelationshipManager's friend
 * check.
 */
using UnityEngine;
using ProtoBuf;
using ProtoMsg;
using System.Collections.Generic;

public class RelationManager : SingletonInstance<RelationManager>
{
    #region 全局变量
    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    public static stRetEnemyList_SC stRetEnemyListModel;
    private static Cmd_40003 friendListModel;
    /// <summary>
    /// Makes Setup run its body once; later calls do nothing.
    /// </summary>
    private bool isAddEvent;

    public static List<stBlackInfoMsg> blackList;
    #endregion
    #region 函数
    public void Setup()
    {
        if (!isAddEvent)
        {
            ProtoManager.AddMsgListener<stRetEnemyList_SC>(OnGetEnemyListInfo);
            ProtoManager.AddMsgListener<stRetBlackList_SC>(OnGetBlackListInfo);
            ProtoManager.AddMsgListener<stRetAddBlack_SC>(OnAddBlack);
            ProtoManager.AddMsgListener<stRetRemoveBlack_SC>(OnRemoveBlack);

            SocketManager.AddCmdListener(40003, OnCmd_40003);
            SocketManager.AddCmdListener(40010, OnCmd_40010);

            // Requested after the listeners are registered, so the reply reaches
            // OnGetBlackListInfo.
            ReqBlackList();

            isAddEvent = true;
        }
    }


    /// <summary>
    /// Keeps the latest friend list and forwards it as FriendRelationListInfo.
    /// </summary>
    private void OnCmd_40003(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;
        friendListModel = new Cmd_40003(se.Data);
        DispathcEvent(new RelationEvent("FriendRelationListInfo", friendListModel));
    }
    private void OnCmd_40010(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;
        Cmd_40010 friendApplyListModel = new Cmd_40010(se.Data);
        DispathcEvent(new RelationEvent("FriendApplyListInfo", friendApplyListModel));
    }

    private static void OnGetEnemyListInfo(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        stRetEnemyListModel = protoEvent.GetData<stRetEnemyList_SC>();

        List<Role> roleList = PlayerManager.Instance.GetPlayerList();
        foreach (Role rl in roleList)
        {
            // Roles on the enemy list become ENEMY; a role is set back to NONE only when it was
            // ENEMY, so FRIEND and other types stay as they are.
            if(rl!=null&&rl.Info != null)
            {
                if (CheckIsInEnemyList(rl.Info.UserID))
                {
                    rl.Info.RelationShipType = RelationShipType.ENEMY;

                }
                else
                {
                    if (rl.Info.RelationShipType == RelationShipType.ENEMY)
                        rl.Info.RelationShipType = RelationShipType.NONE;
                }

                rl.UpdateRelationShipIcon(rl.Info.RelationShipType);
            }
        }

        DispathcEvent(new RelationEvent("RelationListInfo", stRetEnemyListModel));
    }

    private static void OnGetBlackListInfo(BaseEvent e)
    {
        ProtoEvent ev = (ProtoEvent)e;
        blackList = ev.GetData<stRetBlackList_SC>().black_list;
        DispathcEvent(new RelationEvent("BLACK_LIST_INFO", null));
    }

    /// <summary>
    /// ret 0 is success and broadcasts ADD_TO_BLACK_SUC with the charid; 1 and 2 have their own
    /// messages, and any other value is a generic failure.
    /// </summary>
    private static void OnAddBlack(BaseEvent e)
    {
        ProtoEvent ev = (ProtoEvent)e;
        stRetAddBlack_SC data = ev.GetData<stRetAddBlack_SC>();
        if (data.ret == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("添加成功！"));
            DispathcEvent(new RelationEvent("ADD_TO_BLACK_SUC",data.charid));
        }
        else if (data.ret == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("对方已在黑名单中！"));
        }
        else if (data.ret == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("黑名单已达上限！"));
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("添加失败！"));
        }
    }

    private static void OnRemoveBlack(BaseEvent e)
    {
        ProtoEvent ev = (ProtoEvent)e;
        stRetRemoveBlack_SC ret = ev.GetData<stRetRemoveBlack_SC>();
        if (ret.ret == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("移除成功！"));
            DispathcEvent(new RelationEvent("REMOVE_FROM_BLACK_SUC",ret.charid));
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("移除失败！"));
        }
    }
    /// <summary>
    /// Linear scan over the last received enemy list; returns false before any list has arrived.
    /// </summary>
    private static bool CheckIsInEnemyList(ulong id)
    {
        if (stRetEnemyListModel != null)
        {
            foreach (stEnemyInfo info in stRetEnemyListModel.enemy_list)
            {
                if (info.charid == id) return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 请求仇家列表
    /// </summary>
    public void RequestEnemyListInfo()
    {
        stReqEnemyList_CS data = new stReqEnemyList_CS();
        ProtoManager.Send<stReqEnemyList_CS>(data);
    }

    /// <summary>
    /// 请求删除仇家
    /// </summary>
    /// <param name="charid">角色id</param>
    public void RequestDeleteEnemyList(ulong charid)
    {
        stReqDelEnemy_CS data = new stReqDelEnemy_CS();
        data.charid = charid;
        ProtoManager.Send<stReqDelEnemy_CS>(data);
    }

    /// <summary>
    /// 请求复仇
    /// </summary>
    /// <param name="charid">角色id</param>
    /// <param name="type">复仇类型</param>
    public void RequestRevenge(ulong charid,uint type)
    {
        stReqRevenge_CS data = new stReqRevenge_CS();
        data.charid = charid;
        data.type = type;
        ProtoManager.Send<stReqRevenge_CS>(data);
    }

    /// <summary>
    /// 请求复仇泡泡
    /// </summary>
    public void RequestRevengePaopao(ulong charid)
    {
        stReqRevengeBubble_CS data = new stReqRevengeBubble_CS();
        data.charid = charid;
        ProtoManager.Send<stReqRevengeBubble_CS>(data);
    }

    /// <summary>
    /// The enemy check runs first, so someone who is both enemy and friend is reported as ENEMY.
    /// </summary>
    public int GetRelationShipType(ulong id)
    {
        if (CheckIsInEnemyList(id))
        {
            return RelationShipType.ENEMY;
        }else if (RelationshipManager.Instance.IsFriend(id))
        {
            return RelationShipType.FRIEND;
        }else
        {
            return RelationShipType.NONE;
        }
    }

    public void ReqBlackList()
    {
        stReqBlackList_CS ask = new stReqBlackList_CS();
        ProtoManager.Send(ask);
    }

    /// <summary>
    /// 请求添加黑名单
    /// </summary>
    /// <param name="userId"></param>
    public void ReqAddBlackList(ulong userId)
    {
        stReqAddBlack_CS ask = new stReqAddBlack_CS();
        ask.charid = userId;
        ProtoManager.Send(ask);
    }

    /// <summary>
    /// 请求移除黑名单
    /// </summary>
    /// <param name="userId"></param>
    public void ReqRemoveBlackList(ulong userId)
    {
        stReqRemoveBlack_CS ask = new stReqRemoveBlack_CS();
        ask.charid = userId;
        ProtoManager.Send(ask);
    }

    /// <summary>
    /// 检测是否在黑名单内
    /// </summary>
    /// <param name="userId"></param>
    /// <returns></returns>
    public static bool IsInBlackList(ulong userId)
    {
        // Before the first black list reply arrives, nobody counts as blacklisted.
        if (blackList == null) return false;
        foreach (stBlackInfoMsg msg in blackList)
        {
            if (msg.charid == userId) return true;
        }
        return false;
    }
    #region 事件系统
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
    /// <summary>
    /// Every relation event in this class is broadcast through this method.
    /// </summary>
    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
    #endregion
    #endregion
}
