/*
 * Caches the guild member list that arrives as a stGuildMemberList protobuf message and notifies
 * subscribers when it changes. Setup subscribes before it sends request 40604, so the first reply
 * is not missed. Each message overwrites gangMemberList before UPDATE_MEMBER_LSIT is dispatched,
 * so listeners always read the new list.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class GangMemberProxy : SingletonInstance<GangMemberProxy>
{
    public const string UPDATE_MEMBER_LSIT = "UPDATE_MEMBER_LSIT";

    private EventDispatcher eventDispatcher = new EventDispatcher();
    private List<stGuildMember> gangMemberList;

    public GangMemberProxy()
    {

    }

    public void AddEventListener(string type, System.Action<BaseEvent> listener)
    {
        eventDispatcher.AddEventListener(type, listener);
    }

    public void RemoveEventListener(string type, System.Action<BaseEvent> listener)
    {
        eventDispatcher.RemoveEventListener(type, listener);
    }

    public void DispathcEvent(BaseEvent evt)
    {
        eventDispatcher.DispatchEvent(evt);
    }

    public void Setup()
    {
        ProtoManager.AddMsgListener<stGuildMemberList>(OnUpdateMemberList);
        SocketManager.Send(40604u);
    }

    public void Dispose()
    {
        ProtoManager.RemoveMsgListener<stGuildMemberList>(OnUpdateMemberList);
    }
    
    /// <summary>
    /// Null until the first stGuildMemberList message arrives; after that it is the same list
    /// object that the latest message holds.
    /// </summary>
    public List<stGuildMember> GangMemberList
    {
        get { return gangMemberList; }
    }

    private void OnUpdateMemberList(BaseEvent be)
    {
        ProtoEvent pe = (ProtoEvent)be;
        gangMemberList = pe.GetData<stGuildMemberList>().memberlist;
        // Dispatched only after the field has been assigned, so handlers see the updated list.
        DispathcEvent(new BaseEvent(UPDATE_MEMBER_LSIT));
    }
}
