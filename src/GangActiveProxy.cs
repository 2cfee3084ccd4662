/*
 * Keeps a copy of six activity state bytes sent by the server and tells listeners each time they
 * change. Setup registers the handler for command 6546 before it sends request 6545, so the reply
 * cannot arrive before the handler exists. Dispose removes only that handler. Every reply replaces
 * the whole list and then dispatches UPDATE_ACTIVE_STATE through the private dispatcher, so
 * subscribers should read StateList from inside their listener.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Index constants 0 to 5, the same range as the six entries that OnUpdateActiveState puts into
/// StateList.
/// </summary>
class GangActiveStateType
{
    public const int TURN_TABLE = 0;
    public const int TRIAL = 1;
    public const int CONVOY = 2;
    public const int WREST = 3;
    public const int GANG_WAR = 4;
    public const int GANG_SKILL = 5;
}

public class GangActiveProxy : SingletonInstance<GangActiveProxy>
{   
    public const string UPDATE_ACTIVE_STATE = "UPDATE_ACTIVE_STATE";

    private EventDispatcher eventDispatcher = new EventDispatcher();
    private List<uint> stateList;

    public GangActiveProxy()
    { 

    }

    public void AddEventListener(string type, System.Action<BaseEvent> listener)
    {
        eventDispatcher.AddEventListener(type,listener);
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
        SocketManager.AddCmdListener(6546u, OnUpdateActiveState);
        SocketManager.Send(6545u);
    }

    public void Dispose()
    {
        SocketManager.RemoveCmdListener(6546u, OnUpdateActiveState);
    }

    /// <summary>
    /// Null until the first 6546 reply has been handled.
    /// </summary>
    public List<uint> StateList
    {
        get { return stateList; }
    }
    
    private void OnUpdateActiveState(BaseEvent be)
    {
        SocketEvent se = (SocketEvent)be;
        ByteArray ba = se.Data;
        // A new list is built for each reply, so a reference taken from an earlier update keeps
        // the old values.
        stateList = new List<uint>();
        // Six bytes are read in order, one per list index; no length check is made on the payload.
        stateList.Add(ba.ReadUnsignedByte());
        stateList.Add(ba.ReadUnsignedByte());
        stateList.Add(ba.ReadUnsignedByte());
        stateList.Add(ba.ReadUnsignedByte());
        stateList.Add(ba.ReadUnsignedByte());
        stateList.Add(ba.ReadUnsignedByte());
        DispathcEvent(new BaseEvent(UPDATE_ACTIVE_STATE));
    }
}
