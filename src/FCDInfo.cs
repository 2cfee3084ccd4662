using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// Battle info of the new guild battle: one side's guild and member scores, or the statistics of
/// both sides. Each reply is kept here and the info screen is told to redraw.
/// </summary>
public class FCDInfo : SingletonInstance<FCDInfo>
{
    public ProtoMsg.stRetNewGBUserScore_SC CurrentInfo = new ProtoMsg.stRetNewGBUserScore_SC();
    public List<ProtoMsg.stNewGBUserScore> PlayerData = new List<ProtoMsg.stNewGBUserScore>();
    public ProtoMsg.stRetNewGBTotal_SC CurrentTotal = new ProtoMsg.stRetNewGBTotal_SC();
    public FactionCombatInfo MAINUI = null;

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBUserScore_SC>(this.ServerInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBTotal_SC>(this.ServerTotal);
    }

    public void Init(FactionCombatInfo _ui)
    {
        this.MAINUI = _ui;
    }

    /// <summary>
    /// Opens the screen at once; it asks for its first page's data when shown.
    /// </summary>
    public void RequestOpen()
    {
        ModuleManager.Show(ModuleEnum.UI_FACTION_COMBATINFO, null, false, false, true);
    }

    /// <summary>
    /// flag 0 asks for the player's own guild, 1 for the opponent.
    /// </summary>
    public void RequestInfo(int flag)
    {
        ProtoMsg.stReqNewGBUserScore_CS info = new ProtoMsg.stReqNewGBUserScore_CS();
        info.flag = (uint)flag;
        ProtoManager.Send(info);
    }

    public void RequeststTotal()
    {
        ProtoManager.Send(new ProtoMsg.stReqNewGBTotal_CS());
    }

    void ServerInfo(BaseEvent obj)
    {
        this.CurrentInfo = ((ProtoEvent)obj).GetData<ProtoMsg.stRetNewGBUserScore_SC>();
        this.PlayerData = this.CurrentInfo.user_list;
        this.Refresh();
    }

    void ServerTotal(BaseEvent obj)
    {
        this.CurrentTotal = ((ProtoEvent)obj).GetData<ProtoMsg.stRetNewGBTotal_SC>();
        this.Refresh();
    }

    void Refresh()
    {
        if (this.MAINUI != null)
        {
            this.MAINUI.RefreshInfoPage();
        }
    }
}
