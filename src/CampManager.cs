/*
 * Keeps the player's camp state and turns camp server messages into game actions. Setup registers
 * the handlers, creates the CampModel and immediately requests camp main info. The reply fills the
 * model, renames the two leader NPCs on a loaded map and broadcasts "update" through a static
 * dispatcher. Challenge replies start battles, and the fuben id comes from NPC config or, for
 * battle level 1, from the hero's level. Request methods only send messages; their outcomes arrive
 * through the handlers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoMsg;

public class CampManager : SingletonInstance<CampManager>
{
	#region 获取资源
	public ackCampCoin_SC ackCampCoin;
	
	#endregion
	#region  数据部分
	public enum RoleCampEnum
	{
		none = 0,
		erengu,
		wulinmeng
	}

	/// <summary>
	/// NPC ids of the two camp leaders, used to update their NPCs and as name fallbacks.
	/// </summary>
	private const int ERENGU_ID = 303002;
	private const int WULINMENG_ID = 304002;
	
	private stBattleOver_SC stBattleOver;
	
	private stSendBattleReward_SC stSendBattleReward;
	
    private CampModel campModel;
	
	private ulong  uID;
	
	private static SceneManager instance;
	
	public bool isShowPkTips=true;
	
	public stBattleOver_SC StBattleOver
	{
		get { return stBattleOver; }
		set { stBattleOver = value; }
	}
	
	public stSendBattleReward_SC StSendBattleReward
	{
		get { return stSendBattleReward; }
		set { stSendBattleReward = value; }
	}
	
	public CampModel CampModel
    {
        get { return campModel; }
    }
	
	/// <summary>
	/// Static, so listeners added through the static methods receive events such as the "update"
	/// sent after owner info arrives.
	/// </summary>
	private static EventDispatcher dispather = new EventDispatcher();
	
    public void Setup()
    {
    	ProtoManager.AddMsgListener<ProtoMsg.stAckSelectCamp_SC>(OnSelectCamp);
		ProtoManager.AddMsgListener<ProtoMsg.stAckCampMainInfo_SC>(OnGetCampOwnerInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stAckChallengeNpc_SC>(OnGetChallengeNpInfos);
        ProtoManager.AddMsgListener<ProtoMsg.stAckChallengeCreep_SC>(OnGetChallengeMonsterInfos);
		ProtoManager.AddMsgListener<ProtoMsg.stAckMapUserStatus_SC>(OnGetHeroStatus); //协议6027 玩家状态
		ProtoManager.AddMsgListener<ProtoMsg.stIntoQuickBattle_SC>(OnIntoQuickBattle);
		
		campModel = new CampModel();
		//加载数据
		RequestCampOwnerInfo();
    }
	//是否是帮主，是帮派且名字是帮主名字
	public bool IsCampOwner
	{
		// Camp id 1 pairs with the erengu owner name and 2 with the wulinmeng one, matching
		// RoleCampEnum; it reads campModel, so Setup must have run.
		get{return (Global.ActorInfo.campId == 1 && Global.ActorInfo.UserName == campModel.erenguOwnerName)||(Global.ActorInfo.campId == 2 && Global.ActorInfo.UserName == campModel.wulinmengOwnerName);}
	}

	private void OnIntoQuickBattle(BaseEvent e)
	{	
		ProtoMsg.stIntoQuickBattle_SC msg = ((ProtoEvent)e).GetData<ProtoMsg.stIntoQuickBattle_SC>();
		ModuleManager.Show(ModuleEnum.UI_QUICK_FIGHT , msg , true , false , true);
	}

    private void OnGetHeroStatus(BaseEvent obj)
    {
        ProtoEvent protoEvent = (ProtoEvent)obj;
        ProtoMsg.stAckMapUserStatus_SC data = protoEvent.GetData<ProtoMsg.stAckMapUserStatus_SC>();
    }

    private void OnGetChallengeMonsterInfos(BaseEvent obj)
    {
        ProtoEvent protoEvent = (ProtoEvent)obj;
        ProtoMsg.stAckChallengeCreep_SC data = protoEvent.GetData<ProtoMsg.stAckChallengeCreep_SC>();
        // A creep at battle level 1 gets a fuben derived from the hero's level, otherwise its
        // configured fubenId; the battle starts without an AI group.
        NpcConf creepConf = SingletonInstance<ConfigManager>.Instance.npcMap[(int)data.creep_id];
		int fubenId;
		if(creepConf.battle_level == 1){
			fubenId=setCurrentLevelFuben(creepConf);
		}else{
			fubenId=creepConf.fubenId;
		}
        BattleAIManager.BattleStart(fubenId, (int)stBattleTemplate.CampCreep_Type, null);
    }
    private void OnGetChallengeNpInfos(BaseEvent obj)
    {
        // Builds one enemy team inside the group, which the loop below fills from the reply.
        AIGroupInfo aiGroupInfo = new AIGroupInfo();
        aiGroupInfo.TeamID = BattleTeamType.ENEMY_TEAM;

        AITeamInfo teamInfo = new AITeamInfo();
        teamInfo.TeamID = BattleTeamType.ENEMY_TEAM;
        aiGroupInfo.TeamList.Add(teamInfo);
        
        ProtoEvent protoEvent = (ProtoEvent)obj;
        ProtoMsg.stAckChallengeNpc_SC data = protoEvent.GetData<ProtoMsg.stAckChallengeNpc_SC>();
        NpcConf npcConf = SingletonInstance<ConfigManager>.Instance.npcMap[(int)data.npc_id];
		int fubenId;
        if (npcConf.battle_level == 1) {
            fubenId=setCurrentLevelFuben(npcConf);
        } else {
            fubenId=npcConf.fubenId;
        }
        
        // For each server NPC, takes the AIHeroInfo from that NPC's config and overwrites position
        // and stats with the server values, so the battle uses the server's HP and attributes.
        for (int i=0;i<data.npc_infos.Count;i++){
            ProtoMsg.stNpcInfo info = data.npc_infos[i];
			NpcConf formerNpcConf = SingletonInstance<ConfigManager>.Instance.npcMap[(int)info.npc_id];
			AIHeroInfo AIHeroInfo = formerNpcConf.AIHeroInfo;
			AIHeroInfo.Index = (int)info.pos;
			AIHeroInfo.BloodCurrent = (int)info.attr.Hp;
			AIHeroInfo.Blood = (int)info.attr.maxHp;
			AIHeroInfo.Atk = (int)info.attr.physicDmg;
			AIHeroInfo.MagicAtk = (int)info.attr.magicDmg;
			AIHeroInfo.Def = (int)info.attr.physicDef;
			AIHeroInfo.MagicDef = (int)info.attr.magicDef;
			AIHeroInfo.Speed = (int)info.attr.atkSpeed;
			AIHeroInfo.Critical = (int)info.attr.crit;
			AIHeroInfo.CriticalAdd = (int)info.attr.critAdd;
			AIHeroInfo.Multiple = (int)info.attr.chase;
			AIHeroInfo.BuffProbalility = (int)info.attr.captive;
			teamInfo.HeroList.Add(AIHeroInfo);
        }
        BattleAIManager.BattleStart(fubenId, (int)stBattleTemplate.CampNpc_Type, aiGroupInfo);
    }
    private void OnGetCampOwnerInfo(BaseEvent obj)
    {

        ProtoEvent protoEvent = (ProtoEvent)obj;
        ProtoMsg.stAckCampMainInfo_SC data = protoEvent.GetData<ProtoMsg.stAckCampMainInfo_SC>();
        campModel.campId = (int)data.camp_id;
        campModel.wulinmengOwnerName = data.wlm_master_name;
        campModel.wulinmengOwnerSex = (int)data.wlm_master_sex;
        campModel.erenguOwnerName = data.erg_master_name;
        campModel.erenguOwnerSex = (int)data.erg_master_sex;
        campModel.coins = (int)data.camp_coins;
        campModel.totalGuidCount = (int)(data.guild_num);
        campModel.guanwei = (int)data.guanwei;
        campModel.zhangong = (int)data.zhangong;
        campModel.leftChangeCampTime = data.left_change_camp_time;
		campModel.isCamp = data.is_campbattle_time;
        //增加帮派领袖木偶人复活动作
        if (SceneManager.Instance.MapConf != null) {
            if (NpcManager.Instance.GetNpc(WULINMENG_ID) != null) {
                NpcManager.Instance.GetNpc(WULINMENG_ID).ActionResId = campModel.wulinmengOwnerSex == 1 ? 2003 : 2004;
                NpcManager.Instance.GetNpc(WULINMENG_ID).Info.Name = campModel.wulinmengOwnerName;
            }
            if (NpcManager.Instance.GetNpc(ERENGU_ID) != null) {
                NpcManager.Instance.GetNpc(ERENGU_ID).ActionResId = campModel.erenguOwnerSex == 1 ? 2003 : 2004;
                NpcManager.Instance.GetNpc(ERENGU_ID).Info.Name = campModel.erenguOwnerName;
            }
        }
        
		//UI界面刷新阵营和霸刀信息
		DispatchEvent(new DataEvent("update"));

    }
	
	//得到两军统帅动作ID
	public int getERenGULeaderActionId(){
		// With no model, falls back to 2003 here and 2004 for wulinmeng.
		if(this.CampModel != null){
			return this.CampModel.erenguOwnerSex == 1 ? 2003 : 2004;
		}
		return 2003;
	}
	public int getWuLinMengLeaderActionId(){
		if(this.CampModel != null){
			return this.CampModel.wulinmengOwnerSex == 1 ? 2003 : 2004;
		}
		return 2004;
	}
	//获取阵营统领名称
	public string getERenGuLeaderName(){
		// Uses the owner name when it is set, otherwise the configured name of the leader NPC.
		if(this.CampModel != null && this.CampModel.erenguOwnerName != string.Empty && this.CampModel.erenguOwnerName !=null){
			return this.CampModel.erenguOwnerName;
		}else{
			return SingletonInstance<ConfigManager>.Instance.npcMap[ERENGU_ID].name;
		}
	}
	public string getWuLinMengLeaderName(){
		if(this.CampModel != null && this.CampModel.wulinmengOwnerName != string.Empty && this.CampModel.wulinmengOwnerName !=null){
			return this.CampModel.wulinmengOwnerName;
		}else{
			return SingletonInstance<ConfigManager>.Instance.npcMap[WULINMENG_ID].name;
		}
	}
	//根据当前人物等级设置副本id
	private int setCurrentLevelFuben(NpcConf conf){
		// Replaces the third digit of fubenId with max(Level/10 - 1, 0); for example, id 12345 at
		// level 35 gives 3 - 1 = 2, and "1245" becomes 12245. From level 110 the value has two
		// digits, so the id grows by one digit.
		int id=conf.fubenId;
		string idStr=id.ToString();
		int level = Math.Max((int)(Global.ActorInfo.Level / 10) - 1, 0);
		string idStr1=idStr.Remove(2,1);
		string idStr2=idStr1.Insert(2,level.ToString());
		return int.Parse(idStr2);
	}
    private void OnSelectCamp(BaseEvent obj)
    {
        ProtoEvent protoEvent = (ProtoEvent)obj;
        ProtoMsg.stAckSelectCamp_SC data = protoEvent.GetData<ProtoMsg.stAckSelectCamp_SC>();
		//选择阵营成功
        if (data.res == 0){
			Global.ActorInfo.campId = data.camp_id;
			RequestCampOwnerInfo();
        }
	}
    /// <summary>
    /// Only sends the request; the result arrives in OnSelectCamp.
    /// </summary>
    public void SelectCamp(int camp)
    {

        ProtoMsg.stReqSelectCamp_CS loMsgSelectCamp = new ProtoMsg.stReqSelectCamp_CS();
        loMsgSelectCamp.camp_id = (uint)camp;
        ProtoManager.Send<ProtoMsg.stReqSelectCamp_CS>(loMsgSelectCamp);
    }
    public void RequestCampOwnerInfo()
    {
        ProtoMsg.stReqCampMainInfo_CS loMsgChallengeNpc = new ProtoMsg.stReqCampMainInfo_CS();
        ProtoManager.Send<ProtoMsg.stReqCampMainInfo_CS>(loMsgChallengeNpc);
    }
    public void ChallengeNpc(int npcId)
    {
        ProtoMsg.stReqChallengeNpc_CS loMsgChallengeNpc = new ProtoMsg.stReqChallengeNpc_CS();
        loMsgChallengeNpc.npc_id = (uint)npcId;
        ProtoManager.Send<ProtoMsg.stReqChallengeNpc_CS>(loMsgChallengeNpc);
    }
    public void ChallengeMonster(int npcId)
    {

        ProtoMsg.stReqChallengeCreep_CS loMsgChallengeMonster = new ProtoMsg.stReqChallengeCreep_CS();
        loMsgChallengeMonster.creep_id = (uint)npcId;
        ProtoManager.Send<ProtoMsg.stReqChallengeCreep_CS>(loMsgChallengeMonster);
    }
    public void ChallengePlayer(ulong userID)
    {
  		// Stores the target so beginPK can send it.
  		uID = userID;
        beginPK();
    }

    /// <summary>
    /// 开始阵营战
    /// </summary>
    private void beginPK()
    {
        ProtoMsg.stReqChallengePlayer_CS loMsg = new ProtoMsg.stReqChallengePlayer_CS();
        loMsg.target_user_id = uID;
        ProtoManager.Send<ProtoMsg.stReqChallengePlayer_CS>(loMsg);
    }
	
	public void RequestPKStatus()
	{
		ProtoMsg.stReqMapUserStatus_CS loMsg = new ProtoMsg.stReqMapUserStatus_CS();
		ProtoManager.Send<ProtoMsg.stReqMapUserStatus_CS>(loMsg);
	}
	
	
    /// <summary>
    /// Static wrappers over the shared dispatcher, usable without an instance.
    /// </summary>
    public static bool HasEventListener(string type)
    {
        return dispather.HasEventListener(type);
    }
    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        dispather.AddEventListener(type, listener);
    }
    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        dispather.RemoveEventListener(type, listener);
    }
    public static void DispatchEvent(BaseEvent evt)
    {
        dispather.DispatchEvent(evt);
    }
    #endregion
}
