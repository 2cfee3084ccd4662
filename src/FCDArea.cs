using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// The area map of the new guild battle: the phase (ready or battle day) and its countdown, both
/// guilds and their ten rooms, and which side's rooms are in view.
/// </summary>
public class FCDArea : SingletonInstance<FCDArea>
{
    public enum DATE
    {
        None,
        Ready,
        Battle
    }

    public enum FACTION
    {
        Self,
        Enemy
    }

    /// <summary>
    /// What to do when the area data arrives: None shows the area, RoomOnChoose opens the room
    /// chosen last with its new data.
    /// </summary>
    public enum CMD
    {
        None,
        RoomOnChoose
    }

    public DATE date = DATE.None;
    public FACTION FactionInView = FACTION.Self;
    public ProtoMsg.stRetNewGBInfo_SC AreaData = new ProtoMsg.stRetNewGBInfo_SC();
    public List<ProtoMsg.stNewGBInfo> DATAINVIEW = new List<ProtoMsg.stNewGBInfo>();
    public float TotalSeconds = 0;
    public FactionCombatArea MAINUI = null;

    private CMD currentCmd = CMD.None;

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBInfo_SC>(this.ServerOpen);
    }

    public void Init(FactionCombatArea _ui)
    {
        this.MAINUI = _ui;
    }

    public void RequestOpen(CMD cmd)
    {
        this.currentCmd = cmd;
        ProtoManager.Send(new ProtoMsg.stReqNewGBInfo_CS());
    }

    /// <summary>
    /// Switches the rooms in view to the other guild's.
    /// </summary>
    public void FactionChange()
    {
        this.FactionInView = this.FactionInView == FACTION.Self ? FACTION.Enemy : FACTION.Self;
        this.DATAINVIEW = this.GetList(this.FactionInView);
    }

    List<ProtoMsg.stNewGBInfo> GetList(FACTION faction)
    {
        return faction == FACTION.Self ? this.AreaData.lhs_list : this.AreaData.rhs_list;
    }

    /// <summary>
    /// An open area screen is redrawn in place; otherwise it is opened. With RoomOnChoose the room
    /// chosen last is opened again with its new data.
    /// </summary>
    void ServerOpen(BaseEvent obj)
    {
        ProtoMsg.stRetNewGBInfo_SC data = ((ProtoEvent)obj).GetData<ProtoMsg.stRetNewGBInfo_SC>();
        this.AreaData = data;
        this.date = (DATE)data.state;
        this.TotalSeconds = data.left_time;
        this.DATAINVIEW = this.GetList(this.FactionInView);

        CMD cmd = this.currentCmd;
        this.currentCmd = CMD.None;
        if (cmd == CMD.RoomOnChoose)
        {
            FCDEmbattle embattle = SingletonInstance<FCDEmbattle>.Instance;
            if (embattle.FieldDataOnChoose != null)
            {
                for (int i = 0; i < this.DATAINVIEW.Count; i++)
                {
                    if (this.DATAINVIEW[i].room == embattle.FieldDataOnChoose.room)
                    {
                        embattle.RequestOpen(this.DATAINVIEW[i], embattle.RoomDataOnChoose);
                        return;
                    }
                }
            }
        }

        if (this.MAINUI != null && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_FACTION_COMBATAREA))
        {
            this.MAINUI.UpdateUI();
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_FACTION_COMBATAREA, null, true, false, true);
        }
    }
}
