/*
 * Loads two rank lists for the season rank UI and pushes them into the FactionCombatRankOfSeason
 * view passed to Init. The reply listener for the earlier rank list is registered once, in Setup.
 * The listener for the current rank list is added on each request and removed on its reply. Both
 * reply handlers call MAINUI directly, so Init must have been given the view before any reply
 * arrives.
 */
using UnityEngine;
using ProtoBuf;

public class FCDRankOfSeason : SingletonInstance<FCDRankOfSeason>
{
    public ProtoMsg.stRetRankList_SC CurrentRank = null;
    public ProtoMsg.stRetNewGBRankList_SC BeforeRank = null;
    public float LeftTime = 0;
    public FactionCombatRankOfSeason MAINUI = null;

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBRankList_SC>(ServerOpenRankOfBefore);
    }
    
    public void Init(FactionCombatRankOfSeason _ui)
    {
        this.MAINUI = _ui;
    }
    
    public void RequestOpen()
    {
        ModuleManager.Show(ModuleEnum.UI_FACTION_RANKOFSEASON, null, false, false, true);
    }


    //查看当前排名
    public void RequestOpenRankOfNow(ProtoMsg.RANK_TYPE type)
    {
        // The listener is added just before sending and removed in ServerOpenRankOfNow, so only a
        // requested reply is handled.
        ProtoManager.AddMsgListener<ProtoMsg.stRetRankList_SC>(ServerOpenRankOfNow);
        ProtoMsg.stReqRankList_CS info = new ProtoMsg.stReqRankList_CS();
        info.rank_type = (uint)type;
        ProtoManager.Send(info);
    }

    void ServerOpenRankOfNow(BaseEvent obj)
    {
        // Removes itself before reading the data, so later stRetRankList_SC messages are ignored
        // until the next request.
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetRankList_SC>(ServerOpenRankOfNow);
        ProtoEvent data = obj as ProtoEvent;
        this.CurrentRank = data.GetData<ProtoMsg.stRetRankList_SC>();
        this.MAINUI.RefreshRankPage();
    }


    //查看颠覆赛排名
    public void RequestOpenRankOfBefore()
    {
        ProtoMsg.stReqNewGBRankList_CS info = new ProtoMsg.stReqNewGBRankList_CS();
        ProtoManager.Send(info);
    }
    
    void ServerOpenRankOfBefore(BaseEvent obj)
    {
        ProtoEvent data = obj as ProtoEvent;
        this.BeforeRank = data.GetData<ProtoMsg.stRetNewGBRankList_SC>();
        // LeftTime is copied from the reply before RefreshTime runs, so the view reads the new
        // value.
        this.LeftTime = this.BeforeRank.left_time;
        this.MAINUI.RefreshTime();
        this.MAINUI.RefreshRankPage();
    }
}
