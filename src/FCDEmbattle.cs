using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// One room of the new guild battle: the room chosen on the area map, its three defenders from the
/// server, and the battle groups for attacking it. A room of the player's own guild opens the
/// defence screen, an opponent's room the attack screen.
/// </summary>
public class FCDEmbattle : SingletonInstance<FCDEmbattle>
{
    public ProtoMsg.stNewGBInfo FieldDataOnChoose = null;
    public Room RoomDataOnChoose = null;
    public ProtoMsg.stRetNewGBRoom_SC ROOMDATAS = new ProtoMsg.stRetNewGBRoom_SC();
    public AIGroupInfo EnemyGroup = null;
    public FactionCombatAttack MAINUI = null;

    private bool opening = false;
    private Action attackDone = null;

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBRoom_SC>(this.ServerRoom);
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBAttack_SC>(this.ServerAttack);
    }

    public void Init(FactionCombatAttack _ui)
    {
        this.MAINUI = _ui;
    }

    /// <summary>
    /// Remembers the chosen room and asks for its defenders of the side in view; the screen opens
    /// when they arrive.
    /// </summary>
    public void RequestOpen(ProtoMsg.stNewGBInfo field, Room room)
    {
        this.FieldDataOnChoose = field;
        this.RoomDataOnChoose = room;
        this.opening = true;
        this.SendRoom(SingletonInstance<FCDArea>.Instance.FactionInView == FCDArea.FACTION.Self ? 0u : 1u);
    }

    /// <summary>
    /// Asks again for the chosen room (after a formation change); nothing is sent before a room was
    /// chosen.
    /// </summary>
    public void RequestRefresh()
    {
        if (this.FieldDataOnChoose == null)
        {
            return;
        }
        this.SendRoom(this.ROOMDATAS.flag);
    }

    public void RequestDefence(FactionCombatDefenceCell cell)
    {
        ProtoMsg.stReqNewGBDefence_CS info = new ProtoMsg.stReqNewGBDefence_CS();
        info.room = this.FieldDataOnChoose.room;
        info.pos = (uint)cell.POSITION;
        info.opt = 0;
        ProtoManager.Send(info);
    }

    public void RequestDefenceCancel()
    {
        ProtoMsg.stReqNewGBDefence_CS info = new ProtoMsg.stReqNewGBDefence_CS();
        info.room = this.FieldDataOnChoose.room;
        info.opt = 1;
        ProtoManager.Send(info);
    }

    /// <summary>
    /// The battle starts through callback only once the server allows the attack.
    /// </summary>
    public void RequestAttack(Action callback)
    {
        this.attackDone = callback;
        ProtoMsg.stReqNewGBAttack_CS info = new ProtoMsg.stReqNewGBAttack_CS();
        info.room = this.FieldDataOnChoose.room;
        ProtoManager.Send(info);
    }

    /// <summary>
    /// The player's formation as one team.
    /// </summary>
    public AIGroupInfo GetSelfGroup()
    {
        AIGroupInfo group = new AIGroupInfo();
        group.TeamID = BattleTeamType.MY_TEAM;
        group.AutoFight = true;
        AITeamInfo team = new AITeamInfo();
        team.TeamID = BattleTeamType.MY_TEAM;
        team.HeroList = HeroManager.GetBattleAIHeroInfoList();
        team.HeroList.Sort(AIUtils.SortAIHeroInfo);
        group.TeamList.Add(team);
        return group;
    }

    /// <summary>
    /// One wave per defender still standing, in slot order; wave n is TeamList[n-1], whose CharID
    /// the battle reports back. Kept in EnemyGroup.
    /// </summary>
    public AIGroupInfo GetEnemyGroup()
    {
        List<ProtoMsg.stRoomUserInfo> defenders = new List<ProtoMsg.stRoomUserInfo>();
        for (int i = 0; i < this.ROOMDATAS.user_list.Count; i++)
        {
            ProtoMsg.stRoomUserInfo player = this.ROOMDATAS.user_list[i];
            if (player.charid != 0 && player.room_state == 0)
            {
                defenders.Add(player);
            }
        }
        defenders.Sort((a, b) => a.pos.CompareTo(b.pos));

        AIGroupInfo group = new AIGroupInfo();
        group.TeamID = BattleTeamType.ENEMY_TEAM;
        group.AutoFight = true;
        for (int i = 0; i < defenders.Count; i++)
        {
            AITeamInfo team = new AITeamInfo();
            team.TeamID = BattleTeamType.ENEMY_TEAM;
            team.CharID = defenders[i].charid;
            for (int j = 0; j < defenders[i].hero_list.Count; j++)
            {
                team.HeroList.Add(HeroInfo.FromEnemy(defenders[i].hero_list[j]).AIHeroInfo);
            }
            team.HeroList.Sort(AIUtils.SortAIHeroInfo);
            group.TeamList.Add(team);
        }
        this.EnemyGroup = group;
        return group;
    }

    void SendRoom(uint flag)
    {
        ProtoMsg.stReqNewGBRoom_CS info = new ProtoMsg.stReqNewGBRoom_CS();
        info.room = this.FieldDataOnChoose.room;
        info.flag = flag;
        ProtoManager.Send(info);
    }

    /// <summary>
    /// Room data opens its screen when asked by RequestOpen, and redraws it when that screen is
    /// already showing (refresh, taking or leaving a slot).
    /// </summary>
    void ServerRoom(BaseEvent obj)
    {
        ProtoMsg.stRetNewGBRoom_SC data = ((ProtoEvent)obj).GetData<ProtoMsg.stRetNewGBRoom_SC>();
        bool open = this.opening;
        this.opening = false;
        if (data.ret != 0)
        {
            return;
        }
        this.ROOMDATAS = data;
        ModuleEnum screen = data.flag == 0 ? ModuleEnum.UI_FACTION_COMBATDEFENCE : ModuleEnum.UI_FACTION_COMBATATTACK;
        if (open || ModuleManager.CheckModuleIsShow(screen))
        {
            ModuleManager.Show(screen, null, false, false, true);
        }
    }

    void ServerAttack(BaseEvent obj)
    {
        ProtoMsg.stRetNewGBAttack_SC data = ((ProtoEvent)obj).GetData<ProtoMsg.stRetNewGBAttack_SC>();
        Action callback = this.attackDone;
        this.attackDone = null;
        if (data.ret == 0 && callback != null)
        {
            callback();
        }
    }
}
