using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// The guild's defence formation for the new guild battle: which member defends which room. Holds
/// the last formation from the server and the edit and lock switches the leader screen shows.
/// </summary>
public class FCDLeaderDefence : SingletonInstance<FCDLeaderDefence>
{
    public enum EditType
    {
        Off,
        On
    }

    public enum LockType
    {
        Off,
        On
    }

    /// <summary>
    /// Called back when the server has accepted a placement asked by RequestFormat.
    /// </summary>
    public delegate void Message();

    public ProtoMsg.stRetNewGBLeaderDef_SC DefenceData = new ProtoMsg.stRetNewGBLeaderDef_SC();
    public List<ProtoMsg.stRoomUserInfo> DefencePlayer = new List<ProtoMsg.stRoomUserInfo>();
    public EditType CurrentEdit = EditType.Off;
    public LockType CurrentLock = LockType.Off;
    public FactionCombatLeaderDefence MANAGER = null;

    private bool opening = false;
    private Message formatDone = null;

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBLeaderDef_SC>(this.ServerDefence);
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBLeaderEdit_SC>(this.ServerEdit);
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBLeaderLock_SC>(this.ServerLock);
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBLeaderFormat_SC>(this.ServerFormat);
    }

    /// <summary>
    /// Asks for the formation; the screen opens when it arrives.
    /// </summary>
    public void RequestOpen()
    {
        this.opening = true;
        ProtoManager.Send(new ProtoMsg.stReqNewGBLeaderDef_CS());
    }

    public void RequestCheckEditor(EditType type)
    {
        ProtoMsg.stReqNewGBLeaderEdit_CS info = new ProtoMsg.stReqNewGBLeaderEdit_CS();
        info.state = (uint)type;
        ProtoManager.Send(info);
    }

    public void RequestCheckLock(LockType type)
    {
        ProtoMsg.stReqNewGBLeaderLock_CS info = new ProtoMsg.stReqNewGBLeaderLock_CS();
        info.state = (uint)type;
        ProtoManager.Send(info);
    }

    /// <summary>
    /// The server places the members itself and answers with the whole formation.
    /// </summary>
    public void RequestAutoFormat()
    {
        ProtoManager.Send(new ProtoMsg.stReqNewGBLeaderAuto_CS());
    }

    /// <summary>
    /// Places a member in a room's slot (room 0: off the rooms). Only the last request's callback
    /// is kept; it runs when the server accepts.
    /// </summary>
    public void RequestFormat(ulong charid, int room, int pos, Message callback)
    {
        this.formatDone = callback;
        ProtoMsg.stReqNewGBLeaderFormat_CS info = new ProtoMsg.stReqNewGBLeaderFormat_CS();
        info.charid = charid;
        info.room = (uint)room;
        info.pos = (uint)pos;
        ProtoManager.Send(info);
    }

    /// <summary>
    /// A formation asked by RequestOpen opens the screen; any other (auto formation) redraws the open
    /// screen's cards.
    /// </summary>
    void ServerDefence(BaseEvent obj)
    {
        ProtoMsg.stRetNewGBLeaderDef_SC data = ((ProtoEvent)obj).GetData<ProtoMsg.stRetNewGBLeaderDef_SC>();
        this.DefenceData = data;
        this.DefencePlayer = data.user_list;
        this.CurrentEdit = (EditType)data.edit_state;
        this.CurrentLock = (LockType)data.lock_state;
        if (this.opening)
        {
            this.opening = false;
            ModuleManager.Show(ModuleEnum.UI_FACTION_COMBATLEADERDEFENCE, null, false, false, true);
        }
        else if (this.MANAGER != null)
        {
            this.MANAGER.Refresh();
            this.MANAGER.Change(this.CurrentEdit, this.CurrentLock);
        }
    }

    void ServerEdit(BaseEvent obj)
    {
        ProtoMsg.stRetNewGBLeaderEdit_SC data = ((ProtoEvent)obj).GetData<ProtoMsg.stRetNewGBLeaderEdit_SC>();
        if (data.ret == 0)
        {
            this.CurrentEdit = (EditType)data.state;
        }
        if (this.MANAGER != null)
        {
            this.MANAGER.Change(this.CurrentEdit, this.CurrentLock);
        }
    }

    void ServerLock(BaseEvent obj)
    {
        ProtoMsg.stRetNewGBLeaderLock_SC data = ((ProtoEvent)obj).GetData<ProtoMsg.stRetNewGBLeaderLock_SC>();
        if (data.ret == 0)
        {
            this.CurrentLock = (LockType)data.state;
        }
        if (this.MANAGER != null)
        {
            this.MANAGER.Change(this.CurrentEdit, this.CurrentLock);
        }
    }

    /// <summary>
    /// On success the member's room and slot are kept in DefencePlayer before the cell moves its
    /// card; on failure the open screen is laid out again from the data.
    /// </summary>
    void ServerFormat(BaseEvent obj)
    {
        ProtoMsg.stRetNewGBLeaderFormat_SC data = ((ProtoEvent)obj).GetData<ProtoMsg.stRetNewGBLeaderFormat_SC>();
        Message callback = this.formatDone;
        this.formatDone = null;
        if (data.ret != 0)
        {
            if (this.MANAGER != null)
            {
                this.MANAGER.Refresh();
            }
            return;
        }
        ProtoMsg.stRoomUserInfo moved = null;
        ProtoMsg.stRoomUserInfo holder = null;
        for (int i = 0; i < this.DefencePlayer.Count; i++)
        {
            ProtoMsg.stRoomUserInfo player = this.DefencePlayer[i];
            if (player.charid == data.charid)
            {
                moved = player;
            }
            else if (data.room != 0 && player.room == (int)data.room && player.pos == data.pos)
            {
                holder = player;
            }
        }
        if (moved != null)
        {
            // A member already in the target slot swaps into the moved member's old slot.
            if (holder != null)
            {
                holder.room = moved.room;
                holder.pos = moved.pos;
            }
            moved.room = (int)data.room;
            moved.pos = data.pos;
        }
        if (callback != null)
        {
            callback();
        }
    }
}
