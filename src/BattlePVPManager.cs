/*
 * Runs the client side of a PVP battle as one static manager that turns server battle messages
 * into a queue of BattleActionInfo steps for the fight scene. Setup registers the network
 * listeners once. The start-battle reply builds the hero lists, the camps and both sides'
 * unique-skill lists, and later packets (turn attacks, buff effects, buff syncs, round syncs,
 * skill replies, battle over) look heroes up in those lists by camp and position. Each converted
 * action is appended to a FIFO queue and handed to a one-shot consumer registered through
 * GetBattleNextAction, which asks the server for the next turn package when the queue is empty.
 * Static fields carry Chakra, combo counters, round and wave across messages until Clear resets
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every member is static, so only one battle's state exists at a time, and a new start message
/// overwrites the previous battle's hero and skill lists.
/// </summary>
public class BattlePVPManager
{
	/// <summary>
	/// Chakra总量
	/// </summary>
	private const int MaxChakra = 100;
	/// <summary>
	/// 当前战斗ID，是GS生成的一个唯一值，开始战斗时记录。
	/// </summary>
	private static uint _battleId;
	/// <summary>
	/// 当前BattleActionInfo数据。
	/// </summary>
	private static BattleActionInfo _curBattleActionInfo;
	/// <summary>
	/// 自己队、敌人对应的必杀技信息。（客户端需要一直维护队列中的必杀技Cd信息）
	/// </summary>
	private static List<BattleUniqueSkillInfo> _selfUniqueSkillList;
	/// <summary>
	/// Built only from the start message; OnSyncBattleRoundInfo rebuilds the self list but never
	/// this one, so enemy entries change only through skill replies and skill-state syncs.
	/// </summary>
	private static List<BattleUniqueSkillInfo> _enemyUniqueSkillList;
	
	/// <summary>
	/// 保存战斗中所有英雄信息。
	/// </summary>
	private static List<BattleHeroInfo> _battleHeroInfoList;
	/// <summary>
	/// 保存战斗中双方英雄信息。
	/// </summary>
	private static List<BattleHeroInfo> _selfBattleHeroInfoList;
	/// <summary>
	/// Filled at battle start by TransferModel next to the self list; later hit, buff and reborn
	/// updates go to _battleHeroInfoList instead, and these two lists are read by
	/// EnemyBattleHeroInfo.
	/// </summary>
	private static List<BattleHeroInfo> _enemyBattleHeroInfoList;
	/// <summary>
	/// 当前玩家所选择阵营。
	/// </summary>
	private static int _selfCamp;
	/// <summary>
	/// 对手阵营。
	/// </summary>
	private static int _enemyCamp;
	/// <summary>
	/// Pvp类型
	/// </summary>
	private static uint _pvpType;
	/// <summary>
	/// 战斗类型。
	/// </summary>
	private static uint _battletype;
	/// <summary>
	/// Fuben.xml配置数据。
	/// </summary>
	private static FubenConf _fubenConf;
	/// <summary>
	/// 战斗地图ID
	/// </summary>
	private static int _fubenID;
	/// <summary>
    /// 战斗奖励result 结果
    /// </summary>
    private static ProtoMsg.stSendBattleReward_SC _battleRewardModel;

	/// <summary>
	/// Returns the first hero that Global.IsPlayer accepts, searching the enemy side before the own
	/// side, or null when neither list has one; both lists must already be built by a start
	/// message.
	/// </summary>
	public static BattleHeroInfo EnemyBattleHeroInfo {
		get {
			foreach (BattleHeroInfo info in _enemyBattleHeroInfoList) {
				if (Global.IsPlayer (info.HeroID)) {
					return info;
				}
			}
			foreach (BattleHeroInfo info in _selfBattleHeroInfoList) {
				if (Global.IsPlayer (info.HeroID)) {
					return info;
				}
			}
			return null;
		}
		}

	/// <summary>
	/// One-shot consumer of the next queued action: GetBattleNextAction sets it only while it is
	/// null, and it is cleared after one delivery or by ResetBattleData.
	/// </summary>
	private static System.Action<BattleActionInfo> _getNextActionFunc;
	/// <summary>
	/// Guards Setup so each listener is registered once even if Setup is called again.
	/// </summary>
	private static bool IsSetup = false;
	/// <summary>
	/// FIFO of converted actions waiting for a consumer; items are appended at the end and
	/// delivered from index 0.
	/// </summary>
	private static List<BattleActionInfo> _getNextActionInfoList = new List<BattleActionInfo>();
	private static List<BattleUniqueSkillInfo> uniqueSkillList = new List<BattleUniqueSkillInfo>();
	/// <summary>
	/// 战斗回合数。
	/// </summary>
	private static int _round = 1;
		/// <summary>
		/// Spectator flag: TransferModel sets it true and clears it when the local user's id
		/// appears among the battle users; while true, the Request methods send nothing.
		/// </summary>
		private static bool _IsOB = false;
		public static bool IsOB {
		get {
			return _IsOB;
		}
		}
	/// <summary>
	/// Overwritten with the server's power value by start, round-sync, skill and attack messages
	/// for the own camp.
	/// </summary>
	private static int _Chakra = 1;
	/// <summary>
	/// 总连击数。
	/// </summary>
	static int _totalCombo = 0;
	/// <summary>
	/// 连击增加数。
	/// </summary>
	static int _addCombo = 0;
	/// <summary>
	/// 本次连击数。
	/// </summary>
	static int _curAssistantCombo = 0;
	/// <summary>
	/// 本次战斗最大连击数。
	/// </summary>
	static int _maxAssistantCombo = 0;
	/// <summary>
	/// 强化技消耗连击数。
	/// </summary>
	static int _altogetherCombo = 0;
	/// <summary>
	/// 敌人类型。
	/// </summary>
	private static int _enemyType = BattleEnemyType.TYPE_OTHER_PLAYER;
	/// <summary>
	/// 本次战斗战斗关数。
	/// </summary>
	private static uint _curWave = 1;
	/// <summary>
	/// 本次战斗最大战斗关数。
	/// </summary>
	private static uint _totalWave = 1;
	/// <summary>
	/// 战斗是否结束。
	/// </summary>
	private static bool _IsBattleFinish = true;
	/// <summary>
	/// 是否已请求中途逃跑。
	/// </summary>
	private static bool _isEscape = false;
	/// <summary>
	/// 战斗玩家所选择的玩法。(后台定义的类型。)
	/// </summary>
	public static uint PvpType {
		// Combined play type set by the start message as base_type + battletype * 100; for example
		// base_type 3 with battletype 2 gives 203.
		get { return _pvpType; }
	}
	public static int selfCamp {
		get { return _selfCamp; }
	}
	/// <summary>
	/// Starts as TYPE_OTHER_PLAYER and no member of this class assigns it afterwards, so every
	/// action built here carries that enemy type.
	/// </summary>
	public static int enemyType {
		get { return _enemyType; }
	}

	/// <summary>
	/// These private wrappers are the only path the converters use to read and write the combo
	/// counters that each action copies.
	/// </summary>
	static int maxAssistantCombo {
		get { return _maxAssistantCombo; }
		set { _maxAssistantCombo = value; }
	}
	
	static int curAssistantCombo {
		get { return _curAssistantCombo; }
		set { _curAssistantCombo = value; }
	}

	static int totalCombo {
		get { return _totalCombo; }
		set { _totalCombo = value; }
	}
	
	static int altogetherCombo {
		get { return _altogetherCombo; }
		set { _altogetherCombo = value; }
	}
	
	static int addCombo {
		get { return _addCombo; }
		set { _addCombo = value; }
	}

	/// <summary>
	/// Publicly writable, but start, buff, buff-sync and round-sync messages overwrite it with the
	/// server's round.
	/// </summary>
	public static int round {
		get { return _round; }
		set { _round = value; }
	}

	/// <summary>
	/// Publicly writable; server messages for the own camp overwrite it, and every action copies it
	/// into Chakra_1.
	/// </summary>
	public static int Chakra {
		get { return _Chakra; }
		set { _Chakra = value; }
	}

	/// <summary>
	/// Replaced with a new list each time a non-quick reward message arrives, so holders of the old
	/// reference keep the previous rewards.
	/// </summary>
	public static List<ItemSimpleInfo> rewardItemList = new List<ItemSimpleInfo>();

	/// <summary>
	/// Must run before a battle starts, because every server reply below reaches this class only
	/// through these listeners.
	/// </summary>
	public static void Setup()
	{
		if (!IsSetup) {
			#region 增加网络回调监听。
			// Start reply: records battle type, camps and heroes, then queues or continues the
			// first action.
			ProtoManager.AddMsgListener<ProtoMsg.stRetBattleAtk_SC>(OnGetBattleSuccessInfo);
			// Turn attack package: converted to a skill-cast action and queued.
			ProtoManager.AddMsgListener<ProtoMsg.stRetBattleTurnAtkPKG_SC>(OnGetBattleAttackInfo);
			ProtoManager.AddMsgListener<ProtoMsg.stRetBattleUseSkill_SC>(OnGetUseSkillInfo);
			ProtoManager.AddMsgListener<ProtoMsg.stSyncBattleRound_SC>(OnSyncBattleRoundInfo);
			ProtoManager.AddMsgListener<ProtoMsg.stBattleBuffEffectPKG_SC>(OnBattleBuffAttackInfo);
			ProtoManager.AddMsgListener<ProtoMsg.stBattleOver_SC>(OnBattleEndInfo);
			ProtoManager.AddMsgListener<ProtoMsg.stSyncBattleBuffList_SC>(OnSyncBattleBuffInfo);
			// Combined-skill reply, which also completes the pending ClickAssitantSkill callback.
			ProtoManager.AddMsgListener<ProtoMsg.stRetUseCompSkill_SC>(OnUseCompSkillCallBackInfo);
            // Reward and auto-fight replies only store data; they never queue an action.
            ProtoManager.AddMsgListener<ProtoMsg.stSendBattleReward_SC>(OnGetBattleRewardInfo);
            ProtoManager.AddMsgListener<ProtoMsg.stSyncSkillRelInfo_SC>(OnSyncSkillRelInfo);
			ProtoManager.AddMsgListener<ProtoMsg.stReqSetAutoFight_CSC>(OnSetAutoFightCallBack);
			#endregion
			IsSetup = true;
		}
	}
	#region listeners
	/// <summary>
	/// 收到开始战斗的响应信息。
	/// </summary>
	/// <param name="e">E.</param>
	static void OnGetBattleSuccessInfo(BaseEvent e)
	{
		// Handles the start-battle reply for both a new battle and a later wave or refresh of a
		// running one.
		ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stRetBattleAtk_SC model = protoEvent.GetData<ProtoMsg.stRetBattleAtk_SC> ();
		_pvpType = model.base_type;
		_battletype = model.battletype;
		// Replaces the raw base_type stored just above with the combined value that PvpType
		// reports.
		_pvpType = model.base_type+(_battletype*100);
		// Recorded before ret is checked, so a failed reply still changes which map LoadBattleMap
		// would load.
		_fubenID = (int)model.fbid;
		if (model.ret == 0) {
			_isEscape = false;
			_IsBattleFinish = false;
			// battle_num counts from zero while _curWave counts from one: battle_num 0 gives wave
			// 1 and battle_num 2 gives wave 3.
			_curWave = model.battle_num + 1;
			_totalWave = model.wave_sum;
			// Must run before the branches below: it rebuilds the hero and skill lists and
			// _selfCamp, and it sets _IsOB and the combo and Chakra values that the queued action
			// carries.
			BattleActionInfo actionInfo = TransferModel (model);
			// First wave while the battle map is not loaded means a new battle, so leftover queued
			// actions and any waiting consumer from an earlier battle are dropped.
			if (_curWave == 1 && !CheckIsInPVPBattleMap ()) {
				ResetBattleData ();
			}
			// send_type 1 always drops the queue and the pending consumer, whatever the wave.
			if (model.send_type == 1) {
				ResetBattleData ();
			}
			// When the map is already loaded and send_type is 1, the action goes straight to
			// FightManager.ContinueFight and bypasses the queue; every other case queues it for
			// the normal consumer.
			if (CheckIsInPVPBattleMap () && model.send_type == 1) {
				ResetBattleData ();
				SingletonInstance<FightManager>.Instance.ContinueFight (actionInfo);
			} else {
				CheckBattleActionIntoQueue (actionInfo);
			}
			// Does nothing when the current scene already matches the battle map, so a later wave
			// reuses the loaded scene.
			LoadBattleMap ();
		} else {
			if (Global.IsDebug) {
				string str = LanguageXml.GetLanguage("开始进入pvp战斗不成功错误返回码：") + model.ret;
				PopGetItem.ShowSimplePop (str, 1.5f);
			}
		}
	}

	/// <summary>
	/// 不在PVP战斗地图时加载战斗地图。
	/// </summary>
	private static void LoadBattleMap()
	{
		// Loads the configured battle scene and tells BattleAIManager the map id and enemy type
		// before the scene load starts.
		if (!CheckIsInPVPBattleMap ()) {
			_fubenConf = ConfigManager.Instance.fubenMap [_fubenID];
			BattleAIManager.fubenID = _fubenID;
			BattleAIManager.enemyType = BattleEnemyType.TYPE_OTHER_PLAYER;
			SceneManager.Instance.Load (_fubenConf.BattleMapID, SceneEnum.BATTLE);
		}
	}

	/// <summary>
	/// 检查当前是否已在PVP战斗地图中。
	/// </summary>
	private static bool CheckIsInPVPBattleMap()
	{
		// Returns false whenever _fubenConf is null; OnBattleEndInfo and Clear set it to null, so
		// the next start reply reloads the map.
		if (_fubenConf != null && _fubenConf.BattleMapID == SceneManager.Instance.MapID) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 战斗未结束时将Action数据加入队列。
	/// </summary>
	/// <param name="actionInfo">Action info.</param>
	private static void CheckBattleActionIntoQueue(BattleActionInfo actionInfo)
	{
		// Actions that arrive after the battle is marked finished are dropped, so OnBattleEndInfo
		// queues its end action before it sets the finish flag.
		if (!_IsBattleFinish) {
			_getNextActionInfoList.Add (actionInfo);
			// Tries to deliver right away when a consumer is already waiting for this action.
			CheckActionInfoList (_getNextActionInfoList);
		}
	}

	/// <summary>
	/// 收到战斗PVP的信息
	/// </summary>
	/// <param name="e">E.</param>
	static void OnGetBattleAttackInfo (BaseEvent e)
	{
		ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stRetBattleTurnAtkPKG_SC model = protoEvent.GetData<ProtoMsg.stRetBattleTurnAtkPKG_SC> ();
		if (model.ret == 0) {
			// Packages that arrive after the battle ended are ignored before conversion, so they
			// cannot change stored hero HP or skill state.
			if (_IsBattleFinish) {
				return;
			}
			BattleActionInfo actionInfo = TransferAttackModel (model);

			CheckBattleActionIntoQueue (actionInfo);
		} else {
			if (Global.IsDebug) {
				string str = LanguageXml.GetLanguage("获得攻击包数据错误返回码：") + model.ret;
				PopGetItem.ShowSimplePop (str, 1.5f);
			}
		}
	}

	/// <summary>
	/// 收到战斗必杀技使用回调
	/// </summary>
	/// <param name="e">E.</param>
	static void OnGetUseSkillInfo (BaseEvent e)
	{
		// Handles a unique-skill reply for either camp: only the own camp updates Chakra and the
		// reported cost, but both camps update the cooldown and clicked state of the entry at
		// model.pos.
		ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stRetBattleUseSkill_SC model = protoEvent.GetData<ProtoMsg.stRetBattleUseSkill_SC> ();
		if (model.ret == 0) {
			BattleTeamUniqueSkillInfo teamUniqueSkillInfo = new BattleTeamUniqueSkillInfo ();
			BattleUniqueSkillInfo uniqueSkillInfo;
			// Looks the skill up by the casting hero's position, not by skill id, so it relies on
			// each position owning at most one entry.
			if (model.camp == _selfCamp) {
				uniqueSkillInfo = GetUniqueSkillByPos (_selfUniqueSkillList, (int)model.pos);
				Chakra = (int)model.cur_power;
				teamUniqueSkillInfo.UniqueSkillList = _selfUniqueSkillList;
				teamUniqueSkillInfo.Chakra = Chakra;
				teamUniqueSkillInfo.MaxChakra = MaxChakra;
				if(uniqueSkillInfo!=null)
				{
				// Cost comes from the skill config of the entry found at model.pos, and it is only
				// set when such an entry exists.
				teamUniqueSkillInfo.ClickUseChakra = ConfigManager.Instance.skillMap[uniqueSkillInfo.UniqueSkillID].CostChakra;
				}
			} else {
				uniqueSkillInfo = GetUniqueSkillByPos (_enemyUniqueSkillList, (int)model.pos);
				teamUniqueSkillInfo.UniqueSkillList = _enemyUniqueSkillList;
			}
			if(uniqueSkillInfo!=null)
			{
			// The entry in the live list is updated, and snapshot lists built by
			// SetBattleActionUniqueSkillInfo share these entry objects, so queued actions see the
			// new cooldown as well.
			uniqueSkillInfo.UniqueSkillColdTime = (int)model.round_cd;
			uniqueSkillInfo.UniqueSkillIsClick = true;
			}
			// A pending ClickUniqueSkill callback takes the result once and is cleared; with no
			// callback, an own-camp reply is queued as a SYNC action so the consumer still sees
			// the new Chakra.
			if (_clickSkillCallBackFunc != null && model.camp == _selfCamp) {
				_clickSkillCallBackFunc (teamUniqueSkillInfo);
				_clickSkillCallBackFunc = null;
			} else {
				if (!_IsBattleFinish && model.camp == _selfCamp) {
					BattleActionInfo actionInfo = new BattleActionInfo ();
					actionInfo.TotalWave = (int)_totalWave;
					actionInfo.CurWave = (int)_curWave;
					actionInfo.Round = round;
					actionInfo.ActionType = BattleActionType.SYNC;
					actionInfo.Chakra_1 = Chakra;
					CheckBattleActionIntoQueue (actionInfo);
				}
			}
		} else {
			if (Global.IsDebug) {
				string str = LanguageXml.GetLanguage("必杀技能使用错误返回码：") + model.ret;
				PopGetItem.ShowSimplePop (str, 1.5f);
			}
		}
	}

	/// <summary>
	/// 收到战斗合体技能回调。
	/// </summary>
	/// <param name="e">E.</param>
	static void OnUseCompSkillCallBackInfo (BaseEvent e)
	{
		// Handles a combined-skill reply: success updates the own combo and either completes the
		// click callback or queues a SYNC action, and a cooldown error reports IsCastSuccess
		// false.
		ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stRetUseCompSkill_SC model = protoEvent.GetData<ProtoMsg.stRetUseCompSkill_SC> ();

		if (model.ret == 0) {
			if (model.camp == _selfCamp) {
				// Only own-camp replies change the combo; for an enemy reply the info below still
				// reports the own current and max combo.
				curAssistantCombo = (int)model.cur_combo;
			}
			BattleAssistantComboInfo info = new BattleAssistantComboInfo ();
			info.curAssistantCombo = curAssistantCombo;
			info.maxAssistantCombo = maxAssistantCombo;
			info.IsCastSuccess = true;
			if (_clickAssitantSkillCallBackFunc != null && model.camp == _selfCamp) {
				_clickAssitantSkillCallBackFunc (info);
				_clickAssitantSkillCallBackFunc = null;
			} else {
				if (!_IsBattleFinish && model.camp == _selfCamp) {
					BattleActionInfo actionInfo = new BattleActionInfo ();
					actionInfo.TotalWave = (int)_totalWave;
					actionInfo.CurWave = (int)_curWave;
					actionInfo.Round = round;
					actionInfo.ActionType = BattleActionType.SYNC;
					actionInfo.Chakra_1 = Chakra;
					actionInfo.battleAssistantComboInfo = info;
					CheckBattleActionIntoQueue (actionInfo);
				}
			}
		} else if (model.ret == ProtoMsg.USE_SKILL_ER.USE_SKILL_ER_CD) {
			BattleAssistantComboInfo info = new BattleAssistantComboInfo ();
			info.curAssistantCombo = curAssistantCombo;
			info.maxAssistantCombo = maxAssistantCombo;
			info.IsCastSuccess = false;
			if (_clickAssitantSkillCallBackFunc != null) {
				_clickAssitantSkillCallBackFunc (info);
				_clickAssitantSkillCallBackFunc = null;
			}
		} else {
			if (Global.IsDebug) {
				string str = LanguageXml.GetLanguage("合体技错误返回码：") + model.ret;
				PopGetItem.ShowSimplePop (str, 1.5f);
			}
		}
	}
	
	/// <summary>
	/// 收到 告诉客户端每个回合时发送给该客户端的战斗力数据
	/// </summary>
	/// <param name="e">E.</param>
	static void OnSyncBattleRoundInfo (BaseEvent e)
	{
		// Per-round sync for the own side: round, Chakra and the own unique-skill list are
		// replaced from the server, and a SYNC action carries them to the consumer.
		ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stSyncBattleRound_SC model = protoEvent.GetData<ProtoMsg.stSyncBattleRound_SC> ();
		round = (int)model.round;
		Chakra = (int)model.power;

		// Rebuilding the list resets every own entry's clicked flag to false and takes cooldowns
		// from model.skills; heroes are looked up by position, so the start message must already
		// have filled _battleHeroInfoList.
		_selfUniqueSkillList = TransferToUniqueSkillInfoList(model.skills,_selfCamp);

		BattleActionInfo actionInfo = new BattleActionInfo ();
		actionInfo.EnemyType = _enemyType;
		actionInfo.IsEnd = false;
		actionInfo.Round = _round;
		actionInfo.CurWave = (int)_curWave;
		actionInfo.TotalWave = (int)_totalWave;
		actionInfo.ActionType = BattleActionType.SYNC;
		
		actionInfo.TeamIndex_1 = 1;
		actionInfo.TeamIndex_2 = 1;
		actionInfo.TotalCombo = totalCombo;
		actionInfo.AddCombo = addCombo;
		actionInfo.AltogetherCombo = curAssistantCombo;
		BattleAssistantComboInfo info = new BattleAssistantComboInfo();
		info.curAssistantCombo = curAssistantCombo;
		info.maxAssistantCombo = maxAssistantCombo;
		
		actionInfo.Chakra_1 = Chakra;
		actionInfo.Chakra_2 = 1;
		// Fills TeamUnigueSkillInfo with the live list; the call below also attaches self and
		// enemy snapshots while the battle is running.
		actionInfo.TeamUnigueSkillInfo = new BattleTeamUniqueSkillInfo ();
		actionInfo.TeamUnigueSkillInfo.UniqueSkillList = _selfUniqueSkillList;
		actionInfo.TeamUnigueSkillInfo.Chakra = Chakra;
		actionInfo.TeamUnigueSkillInfo.MaxChakra = MaxChakra;
		SetBattleActionUniqueSkillInfo (actionInfo);
		
		CheckBattleActionIntoQueue (actionInfo);
	}
	
	/// <summary>
	/// 收到技能时间技或者debuff效果携带强制技能包。
	/// </summary>
	/// <param name="e">E.</param>
	static void OnBattleBuffAttackInfo (BaseEvent e)
	{
		// Buff and forced-skill effects are converted without a ret check and queued in arrival
		// order with the other actions.
		ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stBattleBuffEffectPKG_SC model = protoEvent.GetData<ProtoMsg.stBattleBuffEffectPKG_SC> ();

		BattleActionInfo actionInfo = TransferToBuffAttackModel (model);
		CheckBattleActionIntoQueue (actionInfo);
	}
	
	/// <summary>
	/// 收到战斗中角色Buff同步请求
	/// </summary>
	/// <param name="e">E.</param>
	static void OnSyncBattleBuffInfo (BaseEvent e)
	{
		// Buff-list syncs are queued like other actions, so they reach the consumer only after
		// every action queued before them.
		ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stSyncBattleBuffList_SC model = protoEvent.GetData<ProtoMsg.stSyncBattleBuffList_SC> ();

		BattleActionInfo actionInfo = TransferToSyncBuffModel (model);
		CheckBattleActionIntoQueue (actionInfo);
	}

	/// <summary>
	/// 处理服务器同步必杀技状态数据。
	/// </summary>
	static void OnSyncSkillRelInfo (BaseEvent @event)
	{
		// Clears the clicked flag of each listed skill position for the given camp and, for the
		// own camp, refreshes Chakra; nothing is queued, so the change shows in the next snapshot
		// or through the shared entry objects.
		ProtoEvent protoEvent = (ProtoEvent)@event;
		ProtoMsg.stSyncSkillRelInfo_SC model = protoEvent.GetData<ProtoMsg.stSyncSkillRelInfo_SC> ();

		List<BattleUniqueSkillInfo> uniqueSkillInfoList;
		if (model.camp == _selfCamp) {
			uniqueSkillInfoList = _selfUniqueSkillList;
			Chakra = (int)model.power;
		} else {
			uniqueSkillInfoList = _enemyUniqueSkillList;
		}
		// A null skills list still updates Chakra for the own camp but leaves every clicked flag
		// unchanged.
		if (model.skills != null) {
			foreach (ProtoMsg.stRelSkillInfo info in model.skills) {
				BattleUniqueSkillInfo uniqueSkillInfo = GetUniqueSkillByPos (uniqueSkillInfoList, (int)info.pos);
				if (uniqueSkillInfo != null) {
					uniqueSkillInfo.UniqueSkillIsClick = false;
				}
			}
		}
	}

	/// <summary>
	/// Quick-fight rewards are handed to CampManager; other rewards rebuild rewardItemList from
	/// rwds.rwd and leave it empty when that data is missing.
	/// </summary>
	static void OnGetBattleRewardInfo (BaseEvent e)
	{
		ProtoEvent v = (ProtoEvent)e;
		_battleRewardModel = v.GetData<ProtoMsg.stSendBattleReward_SC>();

		if (_battleRewardModel.quick_fight) {
			SingletonInstance<CampManager>.Instance.StSendBattleReward = _battleRewardModel;
		} else {
			rewardItemList = new List<ItemSimpleInfo> ();
			if (_battleRewardModel.rwds != null && _battleRewardModel.rwds.rwd != null) {
				foreach (ProtoMsg.stItemReward v1 in _battleRewardModel.rwds.rwd) {
					ItemSimpleInfo info = new ItemSimpleInfo (null);
					info.ID = (int)v1.itemid;
					info.Count = (int)v1.num;
					rewardItemList.Add (info);
				}
			}
		}
	}

	/// <summary>
	/// 收到战斗结束时响应消息，结束战斗。
	/// </summary>
	/// <param name="e">E.</param>
	static void OnBattleEndInfo (BaseEvent e)
	{
		// Quick-fight results are only handed to CampManager and leave this battle's state
		// untouched; a normal end queues an OVER action and then marks the battle finished.
		ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stBattleOver_SC model = protoEvent.GetData<ProtoMsg.stBattleOver_SC> ();

		if (model.quick_fight) {
			SingletonInstance<CampManager>.Instance.StBattleOver = model;
		} else {
			// Built and queued while _IsBattleFinish is still false, because both
			// SetBattleActionUniqueSkillInfo and CheckBattleActionIntoQueue skip their work once
			// the flag is set.
			BattleActionInfo actionInfo = TransferToBattleEndModel(model);
			CheckBattleActionIntoQueue(actionInfo);
			_IsOB = false;
			_IsBattleFinish = true;
			// Clearing the map config makes CheckIsInPVPBattleMap false, so the next start reply
			// loads the map again.
			_fubenConf = null;
		}                          
	}

	private static void OnSetAutoFightCallBack(BaseEvent e)
	{
		ProtoEvent v = (ProtoEvent)e;
		ProtoMsg.stReqSetAutoFight_CSC model = v.GetData<ProtoMsg.stReqSetAutoFight_CSC> ();
		// Stores the flag as the server echoed it; RequestAutoBattle sends 0 for auto fight and 1
		// for manual.
		MassiveBufferManager.UserInfo.auto_fight = model.auto_flag;
	}

	#endregion listeners
	#region TransferModel数据转换

	/// <summary>
	/// 数据转换，将网络包数据转换为BattleActionInfo数据。
	/// </summary>
	/// <param name="model">Model.</param>
	/// <returns>The model.</returns>
	private static BattleActionInfo TransferModel(ProtoMsg.stRetBattleAtk_SC model)
	{
		// Builds the GO_ON action for a start reply and, as a side effect, rebuilds every hero
		// list, both camps, both unique-skill lists and the own Chakra and combo state.
		_battleId = model.battleid;
		// The battle id recorded here is the one sent later by escape and skill requests.
		round = (int)model.round;
		BattleActionInfo actionInfo = new BattleActionInfo ();
		actionInfo.EnemyType = enemyType;
		actionInfo.refreshType = (int)model.send_type;
		actionInfo.IsEnd = false;
		actionInfo.Round = round;
		actionInfo.TotalWave = (int)_totalWave;
		actionInfo.CurWave = (int)_curWave;
		actionInfo.ActionType = BattleActionType.GO_ON;
		
		actionInfo.TeamIndex_1 = 1;
		actionInfo.TeamIndex_2 = 1;
		actionInfo.TotalCombo = totalCombo;
		actionInfo.AddCombo = addCombo;
		actionInfo.AltogetherCombo = curAssistantCombo;
		BattleAssistantComboInfo info = new BattleAssistantComboInfo();
		info.curAssistantCombo = curAssistantCombo;
		info.maxAssistantCombo = maxAssistantCombo;
		// The combo info is attached now and its fields are written again below once the own
		// user's combo values are read.
		actionInfo.battleAssistantComboInfo = info;
		
		actionInfo.Chakra_1 = Chakra;
		actionInfo.Chakra_2 = 1;
		
		// All three hero lists are recreated, so heroes from a previous wave or battle are gone
		// after each start reply.
		_selfBattleHeroInfoList = new List<BattleHeroInfo> ();
		_enemyBattleHeroInfoList = new List<BattleHeroInfo> ();
		_battleHeroInfoList = new List<BattleHeroInfo> ();
		List<BattleHeroInfo> heroInfoList = new List<BattleHeroInfo> ();
		BattleHeroInfo info1 = new BattleHeroInfo();
		// Spectator unless the loop below finds the local user's id among the battle users.
		_IsOB = true;
		for (int i = 0; i < model.btinfo.Count; i ++) {
		   ProtoMsg.stBattleUserInfo userInfo = model.btinfo[i];
			if(userInfo.charid == Global.ActorInfo.UserID){
				_IsOB = false;
			}
			int teamId;
			// A user whose camp equals selfcamp is treated as the own side; every other user
			// counts as the enemy and sets _enemyCamp.
			if (userInfo.camp == model.selfcamp) {
				_selfCamp = (int)model.selfcamp;
				teamId = BattleTeamType.MY_TEAM;
				Chakra = (int)userInfo.power;
				actionInfo.Chakra_1 = Chakra;

				// Without cskill data the combo values keep whatever they held before this reply.
				if(userInfo.cskill!=null){
					curAssistantCombo = (int)userInfo.cskill.cur_combo;
					maxAssistantCombo = (int)userInfo.cskill.rel_combo;
				}
				info.maxAssistantCombo = maxAssistantCombo;
				info.curAssistantCombo = curAssistantCombo;
			
				totalCombo = (int)userInfo.total_combo;
				actionInfo.TotalCombo = (int)userInfo.total_combo;
			} else {
				_enemyCamp = (int)userInfo.camp;
				teamId = BattleTeamType.ENEMY_TEAM;
			}
			for (int j = 0; j < userInfo.bthero.Count; j ++) {
				info1 = new BattleHeroInfo ();
				ProtoMsg.stBattleHero heroMode = userInfo.bthero [j];
				info1.HeroID = (int)heroMode.baseid;
				info1.Index = (int)heroMode.pos;
				info1.Name = heroMode.name;
				info1.Level = (int)heroMode.level;
				info1.sex = heroMode.sex;
				info1.camp = (int)userInfo.camp;
				
				info1.TeamID = teamId;
				info1.BloodCurrent = (int)heroMode.hp;
				info1.Blood = (int)heroMode.maxhp;
				info1.DBloodCurrent = (int)heroMode.shield_cur_hp;
				info1.DBloodTotal = (int)heroMode.shield_total_hp;
				info1.IsCopy = heroMode.iscopy;

				if(heroMode.cur_buffs != null)
				{
					info1.BuffList = GetIntList(heroMode.cur_buffs.buffids);
				}
			
				// ComeInFirstList receives the hero objects built here, while the lookup lists
				// receive their Clone values.
				heroInfoList.Add (info1);
				_battleHeroInfoList.Add (info1.Clone);
				
				if (info1.camp == _selfCamp) {
					_selfBattleHeroInfoList.Add(info1.Clone);
				} else {
					_enemyBattleHeroInfoList.Add(info1.Clone);
				}
			}
			if (userInfo.camp == model.selfcamp) {
				// Skill lists are built after this user's heroes were added, because
				// TransferToUniqueSkillInfoList finds each skill's hero by camp and position in
				// _battleHeroInfoList.
				_selfUniqueSkillList = TransferToUniqueSkillInfoList(userInfo.btskill,(int)userInfo.camp);
			} else {
				_enemyUniqueSkillList = TransferToUniqueSkillInfoList(userInfo.btskill,(int)userInfo.camp);
			}
		}
		actionInfo.ComeInFirstList = heroInfoList;
		
		// Runs after both skill lists exist, since the snapshot copies them.
		SetBattleActionUniqueSkillInfo (actionInfo);
		
		return actionInfo;
	}

	/// <summary>
	/// Converts server skills into entries that start unclicked, take their cooldown from
	/// model.round and link the hero found at model.pos in the given camp; list must not be null.
	/// </summary>
	private static List<BattleUniqueSkillInfo> TransferToUniqueSkillInfoList(List<ProtoMsg.stBattleSkill> list,int camp = 0)
	{
		List< BattleUniqueSkillInfo > uniqueSkillInfoList = new List<BattleUniqueSkillInfo> ();
		for (int i = 0; i < list.Count; i ++) {
			ProtoMsg.stBattleSkill model = list[i];
			BattleUniqueSkillInfo info = new BattleUniqueSkillInfo();
			info.UniqueSkillID = (int)model.skillid;
			info.UniqueSkillColdTime = (int)model.round;
			info.UniqueSkillIsClick = false;
			// A position with no stored hero yields the fallback hero from
			// GetBattleHeroInfoByCampAndPos rather than null, so the entry is still created.
			info.HeroInfo = GetBattleHeroInfoByCampAndPos(camp,(int)model.pos).SimpleInfo;
			uniqueSkillInfoList.Add(info);
		}
		return uniqueSkillInfoList;
	}

	/// <summary>
	/// 处理Buff同步数据
	/// </summary>
	/// <param name="model">Model.</param>
	private static BattleActionInfo TransferToSyncBuffModel(ProtoMsg.stSyncBattleBuffList_SC model)
	{
		// Builds a buff-sync action: each listed hero's current buff ids, plus a list of hero
		// infos taken from model.heros.
		round = (int)model.round;
		BattleActionInfo actionInfo = new BattleActionInfo ();
		actionInfo.EnemyType = enemyType;
		actionInfo.IsEnd = false;
		actionInfo.Round = round;
		actionInfo.TotalWave = (int)_totalWave;
		actionInfo.CurWave = (int)_curWave; 
		actionInfo.ActionType = 3;
		
		actionInfo.TeamIndex_1 = 1;
		actionInfo.TeamIndex_2 = 1;
		actionInfo.TotalCombo = totalCombo;
		actionInfo.AddCombo = addCombo;
		actionInfo.AltogetherCombo = curAssistantCombo;
		BattleAssistantComboInfo comboInfo = new BattleAssistantComboInfo();
		comboInfo.curAssistantCombo = curAssistantCombo;
		comboInfo.maxAssistantCombo = maxAssistantCombo;
		actionInfo.battleAssistantComboInfo = comboInfo;
		
		actionInfo.Chakra_1 = Chakra;
		actionInfo.Chakra_2 = 1;
		
		// BuffSyncList is always set, and stays empty when the packet has no hbuffs.
		actionInfo.BuffSyncList = new List<BattleBuffSyncInfo> ();
		if (model.hbuffs != null) {
			for (int i = 0; i < model.hbuffs.Count; i ++) {
				BattleBuffSyncInfo info = new BattleBuffSyncInfo ();
				ProtoMsg.stHeroBuffList heroBuffList = model.hbuffs [i];
				// Each entry is resolved against the stored heroes by camp and position, so the
				// start reply must have run first.
				info.HeroInfo = GetBattleHeroInfoByCampAndPos ((int)heroBuffList.camp, (int)heroBuffList.pos).SimpleInfo;
				info.BuffList = GetIntList (heroBuffList.buffs);
				actionInfo.BuffSyncList.Add (info);
			}
		}
		
		if (model.heros != null) {
			List<BattleHeroSimpleInfo> infoList = new List<BattleHeroSimpleInfo>();
			for (int i= 0; i < model.heros.Count; i ++) {
				ProtoMsg.stHeroDel heroModel = model.heros[i];
				BattleHeroSimpleInfo info = GetBattleHeroInfoByCampAndPos ((int)heroModel.camp, (int)heroModel.pos).SimpleInfo;
				infoList.Add(info);
			}
			// CopyHeroSyncList is only assigned when the packet carries heros, and stays unset
			// otherwise.
			actionInfo.CopyHeroSyncList = infoList;
		}
		SetBattleActionUniqueSkillInfo (actionInfo);
		return actionInfo;
	}
	
	/// <summary>
	/// 战斗结束时转换战斗数据。
	/// </summary>
	/// <param name="model">Model.</param>
	private static BattleActionInfo TransferToBattleEndModel(ProtoMsg.stBattleOver_SC model)
	{
		// Builds the OVER action with the end reason, star count and winner, keeping the last
		// known round, wave, combo and Chakra.
		BattleActionInfo actionInfo = new BattleActionInfo ();
		actionInfo.EnemyType = enemyType;
		actionInfo.IsEnd = true;
		actionInfo.Round = round;
		actionInfo.TotalWave = (int)_totalWave;
		actionInfo.CurWave = (int)_curWave;
		actionInfo.ActionType = BattleActionType.OVER;
		
		actionInfo.TeamIndex_1 = 1;
		actionInfo.TeamIndex_2 = 1;
		actionInfo.TotalCombo = totalCombo;
		actionInfo.AddCombo = addCombo;
		actionInfo.AltogetherCombo = curAssistantCombo;
		BattleAssistantComboInfo info = new BattleAssistantComboInfo();
		info.curAssistantCombo = curAssistantCombo;
		info.maxAssistantCombo = maxAssistantCombo;
		actionInfo.battleAssistantComboInfo = info;
		
		actionInfo.Chakra_1 = Chakra;
		actionInfo.Chakra_2 = 1;
		
		actionInfo.ResultInfo = new AIResultInfo ();
		actionInfo.ResultInfo.battleEnemyType = BattleEnemyType.TYPE_OTHER_PLAYER;
		actionInfo.ResultInfo.EndReason = (int)model.reason;
		actionInfo.ResultInfo.Star = (int)model.star;
		// Translates the server's winning camp into the own or enemy team id.
		actionInfo.ResultInfo.WinnerID = GetTeamIdByCamp ((int)model.win_camp);
			
		SetBattleActionUniqueSkillInfo (actionInfo);
		return actionInfo;
	}
	/// <summary>
	/// Any camp other than the own camp, including 0 or an unknown value, maps to ENEMY_TEAM.
	/// </summary>
	private static int GetTeamIdByCamp(int camp)
	{
		if (camp == _selfCamp) {
			return BattleTeamType.MY_TEAM;
		} else {
			return BattleTeamType.ENEMY_TEAM;
		}
	}

	/// <summary>
	/// 处理技能循环技或者强制技能包信息。
	/// </summary>
	/// <param name="model">Model.</param>
	private static BattleActionInfo TransferToBuffAttackModel(ProtoMsg.stBattleBuffEffectPKG_SC model)
	{
		// Builds a BUFF_ATTACK action with one entry per affected hero; BuffAttackList stays empty
		// when hbeffs is null.
		round = (int)model.round;
		BattleActionInfo actionInfo = new BattleActionInfo ();
		actionInfo.EnemyType = enemyType;
		actionInfo.IsEnd = false;
		actionInfo.Round = round;
		actionInfo.TotalWave = (int)_totalWave;
		actionInfo.CurWave = (int)_curWave;
		actionInfo.ActionType = BattleActionType.BUFF_ATTACK;
		
		actionInfo.TeamIndex_1 = 1;
		actionInfo.TeamIndex_2 = 1;
		actionInfo.TotalCombo = totalCombo;
		actionInfo.AddCombo = addCombo;
		actionInfo.AltogetherCombo = curAssistantCombo;
		BattleAssistantComboInfo info = new BattleAssistantComboInfo();
		info.curAssistantCombo = curAssistantCombo;
		info.maxAssistantCombo = maxAssistantCombo;
		actionInfo.battleAssistantComboInfo = info;
		
		actionInfo.Chakra_1 = Chakra;
		actionInfo.Chakra_2 = 1;
		
		actionInfo.BuffAttackList = new List<BattleBuffAttackInfo> ();
		if (model.hbeffs != null) {
			for (int i = 0; i < model.hbeffs.Count; i ++) {
				BattleBuffAttackInfo  buffAttackInfo = TransferSingleHeroBuffAttackInfo (model.hbeffs [i]);
				actionInfo.BuffAttackList.Add (buffAttackInfo);
			}
		}
		SetBattleActionUniqueSkillInfo (actionInfo);
		return actionInfo;
	}
	/// <summary>
	/// 处理单个英雄的循环技信息。
	/// </summary>
	/// <returns>The single hero buff attack info.</returns>
	/// <param name="model">Model.</param>
	private static BattleBuffAttackInfo TransferSingleHeroBuffAttackInfo(ProtoMsg.stHeroBuffEffects model)
	{
		// The hero is the stored entry, so each effect writes its HP into the lookup list; with
		// effects leaving 900 and then 750 HP, the hero ends at 750.
		BattleBuffAttackInfo info = new BattleBuffAttackInfo ();
		BattleHeroInfo heroInfo = GetBattleHeroInfoByCampAndPos ((int)model.camp, (int)model.pos);
		info.AttackList = new List<BattleSingleBuffAttackInfo> ();
		for (int i= 0; i < model.beffs.Count; i ++) {
			ProtoMsg.stBuffEffect buffModel = model.beffs[i];
			BattleSingleBuffAttackInfo singleBuffAttackInfo = new BattleSingleBuffAttackInfo();
			singleBuffAttackInfo.AttackType = (int)buffModel.hp_type;
			// Only the size of the change is kept, so -120 and 120 both give 120 and AttackType
			// carries the rest.
			singleBuffAttackInfo.BloodChange = Mathf.Abs((int)buffModel.change_hp);
            singleBuffAttackInfo.BloodCurrent = (int)buffModel.cur_hp;
			singleBuffAttackInfo.BuffID = (int)buffModel.buffid;
			heroInfo.BloodCurrent = singleBuffAttackInfo.BloodCurrent;
			info.AttackList.Add(singleBuffAttackInfo);
		}
		info.HeroInfo = heroInfo.SimpleInfo;
		return info;
	}

	#endregion
	
	#region TransferAttackModel(转换攻击模式），重点
	
	/// <summary>
	/// 转换战斗数据。
	/// </summary>
	/// <param name="model">Model.</param>
	private static BattleActionInfo TransferAttackModel(ProtoMsg.stRetBattleTurnAtkPKG_SC model)
	{ 
		// Converts one turn package into an action: the main cast first, then any chase casts in
		// order, sorted into a list chosen by fstate.
		BattleActionInfo actionInfo = new BattleActionInfo ();
		
		// Only own-camp packages refresh combo and Chakra; enemy packages reuse the stored values
		// when filling the action.
		if (model.camp == _selfCamp) {
			totalCombo = (int)model.total_combo;
			addCombo = (int)model.add_combo;
			curAssistantCombo = (int)model.cur_combo;
			Chakra = (int)model.power;
		}
		
		actionInfo.EnemyType = enemyType;
		actionInfo.IsEnd = false;
		actionInfo.Round = round;
		actionInfo.TotalWave = (int)_totalWave;
		actionInfo.CurWave = (int)_curWave;
		actionInfo.ActionType = (int)model.fstate;
		
		actionInfo.TeamIndex_1 = 1;
		actionInfo.TeamIndex_2 = 1;
		actionInfo.TotalCombo = totalCombo;
		actionInfo.AddCombo = addCombo;
		actionInfo.AltogetherCombo = curAssistantCombo;
		BattleAssistantComboInfo info = new BattleAssistantComboInfo();
		info.curAssistantCombo = curAssistantCombo;
		info.maxAssistantCombo = maxAssistantCombo;
		actionInfo.battleAssistantComboInfo = info;
		actionInfo.Chakra_1 = Chakra;
		actionInfo.Chakra_2 = 1;
		
		List<BattleCastSkillInfo> castSkillList = new List<BattleCastSkillInfo> ();
		BattleCastSkillInfo castSkillInfo = new BattleCastSkillInfo ();
		List<BattleHeroSimpleInfo> comeInHeroList = new List<BattleHeroSimpleInfo> ();
		// Clears the clicked flag when the cast skill is a unique skill, for the caster's camp and
		// position.
		UpdateUniqueSkillInfo ((int)model.skillid, (int)model.camp, (int)model.pos);
		castSkillInfo.SkillID = (int)model.skillid;
		castSkillInfo.AttackType = (int)model.atk_type;
		
		// Any non-zero trigger_chase marks the main cast as multiple and is also kept as its
		// PursueType.
		castSkillInfo.IsMutliple = model.trigger_chase == 0 ? false : true;
		    
		BattleHeroSimpleInfo attackerInfo = GetBattleHeroInfoByCampAndPos ((int)model.camp, (int)model.pos).SimpleInfo;
		castSkillInfo.HeroInfo = attackerInfo;
		castSkillInfo.PursueType = (int)model.trigger_chase;
		castSkillInfo.AttackList = new List<BattleSkillAttackInfo> ();
		if (model.rdef != null) {
			for (int i = 0; i < model.rdef.Count; i ++) {
				BattleSkillAttackInfo skillAttackInfo = TransferToBattleSkillAttackInfo (model.rdef [i]);
				castSkillInfo.AttackList.Add (skillAttackInfo);
			}
		}
		castSkillInfo.CopyHeroList = new List<BattleHeroInfo> ();
		// Summoned heroes are added to _battleHeroInfoList so later packets can find them by camp
		// and position; the per-camp lists are not changed.
		if (castSkillInfo.AttackType == BattleAttackType.SUMMONER) {//召唤英雄
			for (int i = 0; i < model.copy_heros.Count; i ++) {
				BattleHeroInfo heroInfo = new BattleHeroInfo ();
				ProtoMsg.stBattleHero heroMode = model.copy_heros [i];
				heroInfo.HeroID = (int)heroMode.baseid;
				heroInfo.Index = (int)heroMode.pos;
				heroInfo.Name = heroMode.name;
				heroInfo.Level = (int)heroMode.level;
				heroInfo.sex = heroMode.sex;
				heroInfo.camp = (int)model.camp;
				heroInfo.TeamID = GetTeamIdByCamp ((int)model.camp);
				heroInfo.BloodCurrent = (int)heroMode.hp;
				heroInfo.Blood = (int)heroMode.maxhp;
				heroInfo.IsCopy = true;
				if (heroMode.cur_buffs != null) {
					heroInfo.BuffList = GetIntList (heroMode.cur_buffs.buffids);
				}
				castSkillInfo.CopyHeroList.Add (heroInfo);
				_battleHeroInfoList.Add (heroInfo.Clone);
			}
		}
		// Reborn data is converted only for reborn attacks that carry reborn_heros.
		if (castSkillInfo.AttackType == BattleAttackType.TYPE_REBORN&&model.reborn_heros!=null) {
			castSkillInfo.BattleRebornHeroInfoList = TransferToBattleRebornHeroInfoList (model.reborn_heros,(int)model.camp);
		}
		castSkillList.Add (castSkillInfo);
		// Each cast's hero is collected here, but the list reaches the action only for
		// CHANGE_ROUND.
		comeInHeroList.Add(castSkillInfo.HeroInfo);
		
		// Each chase becomes its own cast entry, with its own caster, skill and targets, appended
		// after the main cast.
		if (model.chase_defs != null && model.chase_defs.Count > 0) {
			for (int i = 0; i < model.chase_defs.Count; i ++) {
				ProtoMsg.stDefChaseEffect chaseDefModel = model.chase_defs [i];
				castSkillInfo = new BattleCastSkillInfo ();
				castSkillInfo.SkillID = (int)chaseDefModel.do_chase_skillid;
				castSkillInfo.AttackType = (int)chaseDefModel.atk_type;
			
				attackerInfo = GetBattleHeroInfoByCampAndPos ((int)chaseDefModel.do_chase_camp, (int)chaseDefModel.do_chase_pos).SimpleInfo;
				castSkillInfo.HeroInfo = attackerInfo;
				castSkillInfo.PursueType = (int)chaseDefModel.catch_chase;
				UpdateUniqueSkillInfo ((int)chaseDefModel.do_chase_skillid, (int)chaseDefModel.do_chase_camp, (int)chaseDefModel.do_chase_pos);
				castSkillInfo.AttackList = new List<BattleSkillAttackInfo> ();
				if (chaseDefModel.def_effect != null) {
					for (int j = 0; j < chaseDefModel.def_effect.Count; j ++) {
						BattleSkillAttackInfo skillAttackInfo = TransferToBattleSkillAttackInfo (chaseDefModel.def_effect [j]);
						castSkillInfo.AttackList.Add (skillAttackInfo);
					}
				}
				castSkillList.Add (castSkillInfo);
				comeInHeroList.Add(castSkillInfo.HeroInfo);
			}
		}
		
		if (model.fstate == BattleActionType.NONE){
			if (Global.IsDebug) {
				Alert.Show (LanguageXml.GetLanguage("fstate数据错误"));
			}
		}
		
		// ROUND puts the casts in PassiveSkillList, HAND_IN and CHANGE_ROUND put them in
		// CastSkillList, and any other fstate leaves both lists unset.
		if (model.fstate == BattleActionType.ROUND) {
			actionInfo.PassiveSkillList = castSkillList;
		}
		if (model.fstate == BattleActionType.HAND_IN) {
			actionInfo.CastSkillList = castSkillList;
		}
		if (model.fstate == BattleActionType.CHANGE_ROUND) {
			actionInfo.CastSkillList = castSkillList;
			actionInfo.ComeInFightingList = comeInHeroList;
		}
		
		SetBattleActionUniqueSkillInfo (actionInfo);
		return actionInfo;
	}
	/// <summary>
	/// 处理复活英雄数据
	/// </summary>
	/// <returns>The battle reborn hero info list.</returns>
	/// <param name="model">Model.</param>
	private static List<BattleRebornHeroInfo> TransferToBattleRebornHeroInfoList(ProtoMsg.stRebornHeroList model,int camp){
		// Converts reborn heroes for the given camp and swaps each into _battleHeroInfoList at the
		// slot currently held for its camp and position.
		List <BattleRebornHeroInfo> rebornHeroInfoList = new List<BattleRebornHeroInfo>();
		if (model.reborn_heros != null) {
			rebornHeroInfoList = new List<BattleRebornHeroInfo>();
			for (int i= 0;i < model.reborn_heros.Count;i++){
				BattleRebornHeroInfo battleRebornHeroInfo = new BattleRebornHeroInfo();
				BattleHeroInfo battleHeroInfo = new BattleHeroInfo();
				// replaceIndex takes the scapegoat value unchanged from the server.
				battleRebornHeroInfo.replaceIndex = (int)model.reborn_heros[i].scapegoat;
				ProtoMsg.stBattleHero heroModel = model.reborn_heros[i].rhero;
				battleHeroInfo.HeroID = (int)heroModel.baseid;
				battleHeroInfo.Index = (int)heroModel.pos;
				battleHeroInfo.Name = heroModel.name;
				battleHeroInfo.Level = (int)heroModel.level;
				battleHeroInfo.sex = heroModel.sex;
				battleHeroInfo.camp = camp;
				battleHeroInfo.TeamID = GetTeamIdByCamp (camp);
				battleHeroInfo.BloodCurrent = (int)heroModel.hp;
				battleHeroInfo.Blood = (int)heroModel.maxhp;
				battleHeroInfo.IsCopy = heroModel.iscopy;
				if (heroModel.cur_buffs != null) {
					battleHeroInfo.BuffList = GetIntList (heroModel.cur_buffs.buffids);
				}
				battleRebornHeroInfo.battleHeroInfo = battleHeroInfo;
				rebornHeroInfoList.Add(battleRebornHeroInfo);

				// The stored hero entry at this camp and position is replaced by the reborn hero.
				BattleHeroInfo clearInfo = GetBattleHeroInfoByCampAndPos(battleHeroInfo.camp, battleHeroInfo.Index);
				int clearIndex = _battleHeroInfoList != null ? _battleHeroInfoList.IndexOf(clearInfo) : -1;
				// A reborn hero with no existing entry at its camp and position is returned to the
				// caller but never added to the lookup list.
				if (clearIndex >= 0) {
					_battleHeroInfoList[clearIndex] = battleHeroInfo.Clone;
				}
			}
		}
		return rebornHeroInfoList;
	}
	/// <summary>
	/// 处理受击英雄数据
	/// </summary>
	/// <returns>The battle skill attack info.</returns>
	/// <param name="model">Model.</param>
	private static BattleSkillAttackInfo TransferToBattleSkillAttackInfo(ProtoMsg.stDefSkillEffect model)
	{
		// Converts one hit target and writes the new HP, shield and buffs back into the stored
		// hero so later packets start from these values.
		BattleSkillAttackInfo info = new BattleSkillAttackInfo ();
		// Critical and dodge both come from dmg_type, so at most one of them is true for a hit.
		info.IsCritical = model.dmg_type == ProtoMsg.DAMAGER_TYPE.DMG_TYPE_CRIT;
		info.IsDodge = model.dmg_type == ProtoMsg.DAMAGER_TYPE.DMG_TYPE_DODGE;
		info.AttackType = (int)model.hp_type;
		info.BloodChangeType = (int)model.change_type;
		// Only the size of the change is kept: change_hp -300 gives BloodChange 300, and
		// BloodChangeType keeps the kind of change.
		info.BloodChange = Mathf.Abs((int)model.change_hp);
		info.BloodTotal = (int)model.total_hp;
		info.BloodCurrent = (int)model.cur_hp;
		info.DBloodCurrent = (int)model.shield_cur_hp;
		info.DBloodTotal = (int)model.shield_total_hp;
		if (model.cur_buffs != null) {
			info.BuffList = GetIntList(model.cur_buffs.buffids);
		} else {
			// A missing buff list becomes empty, so the avoid checks below and the stored hero get
			// a list rather than null.
			info.BuffList = new List<int> ();
		}
		info.AddBuffList = GetIntList (model.add_bufs);
		info.IsAvoidAtk = AIUtils.ContainAvoidAtkBuffState (info.BuffList);
		info.IsAvoidHurt = AIUtils.ContainAvoidHurtBuffState (info.BuffList);
		info.IsAvoidMagicAtk = AIUtils.ContainAvoidMagicAtkBuffState (info.BuffList);
		
		BattleHeroInfo updateInfo = GetBattleHeroInfoByCampAndPos ((int)model.camp, (int)model.pos);
		info.HeroInfo = updateInfo.SimpleInfo;
		info.HeroInfo.BloodCurrent = info.BloodCurrent;
		info.HeroInfo.BloodTotal = info.BloodTotal;
		info.HeroInfo.DBloodCurrent = info.DBloodCurrent;
		info.HeroInfo.DBloodTotal = info.DBloodTotal;
		// The stored hero's buffs, HP and shield are replaced outright by this hit's values, and
		// the previous values are not merged in.
		updateInfo.BuffList = info.BuffList;
		updateInfo.BloodCurrent = info.BloodCurrent;
		updateInfo.Blood = info.BloodTotal;
		updateInfo.DBloodTotal = info.DBloodTotal;
		updateInfo.DBloodCurrent = info.DBloodCurrent;
		return info;
	}
	
	/// <summary>
	/// 设置静态战斗Buff数据List。
	/// </summary>
	/// <returns>The int list.</returns>
	/// <param name="sourceList">Source list.</param>
	private static List<int> GetIntList (List<uint> sourceList)
	{
		// Casts each uint to int; in C#'s default unchecked context a value above int.MaxValue
		// wraps negative, for example 4294967295 becomes -1; sourceList must not be null, or the
		// foreach throws.
		List<int> list = new List<int> ();
		foreach (uint item in sourceList) {
			list.Add ((int)item);
		}
		return list;
	}

	#endregion
	
	#region 战斗Send向服务器发送数据请求

	/// <summary>
	/// 请求进入PVP战斗。
	/// </summary>
	/// defid 战斗对手id
	public static void RequestStartBattle(ulong defid = 1 )
	{
		// Sends the request only; nothing is stored until the stRetBattleAtk_SC reply arrives.
		ProtoMsg.stReqBattleAtk_CS info = new ProtoMsg.stReqBattleAtk_CS();
		info.defid = defid;
		ProtoManager.Send<ProtoMsg.stReqBattleAtk_CS> (info);
	}
	
	/// <summary>
	/// 请求战斗信息。
	/// </summary>
	public static void RequestBattleAttackInfo(uint battleId)
	{
		// Spectators never ask for turn packages and receive only what the server sends on its
		// own.
		if (!IsOB) {
			ProtoMsg.stReqBattleTurnAtkPKG_CS info = new ProtoMsg.stReqBattleTurnAtkPKG_CS ();
			info.battleid = battleId;
			info.battletype = _battletype;
			ProtoManager.Send<ProtoMsg.stReqBattleTurnAtkPKG_CS> (info);
		}
	}
	
	/// <summary>
	/// 请求使用必杀技。
	/// </summary>
	/// <param name="info">Info.</param>
	public static void RequestUseUniqueSkill(ProtoMsg.stReqBattleUseSkill_CS info)
	{
		if (!IsOB) {
			ProtoManager.Send<ProtoMsg.stReqBattleUseSkill_CS> (info);
		}
	}
	
	/// <summary>
	/// 请求使用合体技。
	/// </summary>
	/// <param name="info">Info.</param>
	public static void RequestUseCompSkill(ProtoMsg.stReqUseCompSkill_CS info)
	{
		if (!IsOB) {
			ProtoManager.Send<ProtoMsg.stReqUseCompSkill_CS> (info);
		}
	}
	
	/// <summary>
	/// 请求中途逃跑
	/// </summary>
	public static void RequestEscapeBattle()
	{
		// After an escape request the queue is emptied and _isEscape makes the next
		// CheckActionInfoList call Clear instead of delivering; only a later successful start
		// reply clears _isEscape again.
		if (!IsOB) {
			ProtoMsg.stReqQuitBattle_CS info = new ProtoMsg.stReqQuitBattle_CS ();
			info.battleid = _battleId;
			info.battletype = _battletype;
			info.camp = (uint)_selfCamp;
			ProtoManager.Send<ProtoMsg.stReqQuitBattle_CS> (info);
			_isEscape = true;
			_getNextActionInfoList.Clear ();
		}
	}

	/// <summary>
	/// The server flag is inverted from the argument: autoFight true sends 0 and false sends 1, and
	/// FightOperationType stores the same 0 or 1.
	/// </summary>
	public static void RequestAutoBattle(bool autoFight)
	{
		if (!IsOB) {
			ProtoMsg.stReqSetAutoFight_CSC info = new ProtoMsg.stReqSetAutoFight_CSC ();
			if (autoFight) {
				info.auto_flag = 0;
			} else {
				info.auto_flag = 1;
			}
			ProtoManager.Send<ProtoMsg.stReqSetAutoFight_CSC> (info);
			SettingManager.Instance.FightOperationType = autoFight ? 0 : 1;
		}
	}

	#endregion
	
	#region static 公有接口。
	
	/// <summary>
	/// 请求获得下一个战斗Action数据（GetNexActionInfo）。
	/// </summary>
	public static void GetBattleNextAction(System.Action<BattleActionInfo> function = null)
	{
		// Only one consumer can wait at a time; a call while one is pending, or with a null
		// function, does nothing. If the queue is empty a turn package is requested, and the
		// consumer waits for the reply; otherwise the head is handed over at once. For example,
		// with two queued actions, two calls deliver them in order and a third call sends a
		// request.
		if (function != null && _getNextActionFunc == null) {
			_getNextActionFunc = function;
			if (_getNextActionInfoList != null && _getNextActionInfoList.Count == 0) {
				RequestBattleAttackInfo (_battleId);
			}
			CheckActionInfoList (_getNextActionInfoList);
		}
	}
	
	/// <summary>
	/// Pending callback for ClickUniqueSkill; OnGetUseSkillInfo calls it once for an own-camp reply
	/// and then clears it.
	/// </summary>
	private static System.Action<BattleTeamUniqueSkillInfo> _clickSkillCallBackFunc;
	/// <summary>
	/// 点击必杀技请求。
	/// </summary>
	/// <param name="teamID">Team I.</param>
	/// <param name="selectIndex">Select index.</param>
	/// <param name="targetIndex">Target index.</param>
	/// <param name="clickSkillCallBackFunc">Click skill call back func.</param>
	public static void ClickUniqueSkill(int teamID,int selectIndex,int targetIndex,System.Action<BattleTeamUniqueSkillInfo> clickSkillCallBackFunc = null){
		// The first pending callback is kept, so a second click before the reply arrives does not
		// replace it.
		if(_clickSkillCallBackFunc == null){
			_clickSkillCallBackFunc = clickSkillCallBackFunc;
		}
		ProtoMsg.stReqBattleUseSkill_CS info = new ProtoMsg.stReqBattleUseSkill_CS ();
		info.battleid = _battleId;
		info.battletype = _battletype;
		
		info.camp = (uint)_selfCamp;
		info.pos = (uint)selectIndex;
		info.target_pos = (uint)targetIndex;
		RequestUseUniqueSkill (info);
	}
	
	/// <summary>
	/// Pending callback for ClickAssitantSkill, completed by a success reply for the own camp or by
	/// a cooldown error reply.
	/// </summary>
	private static System.Action<BattleAssistantComboInfo> _clickAssitantSkillCallBackFunc;
	/// <summary>
	/// 点击强化技请求。
	/// </summary>
	/// <param name="teamID">Team I.</param>
	/// <param name="targetIndex">Target index.</param>
	/// <param name="callBackFunc">Call back func.</param>
	public static void ClickAssitantSkill(int teamID,int targetIndex,System.Action<BattleAssistantComboInfo> callBackFunc = null)
	{
		// The first pending callback is kept until a reply completes it, as with ClickUniqueSkill.
		if(_clickAssitantSkillCallBackFunc == null) {
			_clickAssitantSkillCallBackFunc = callBackFunc;
		}
		ProtoMsg.stReqUseCompSkill_CS info = new ProtoMsg.stReqUseCompSkill_CS ();
		info.battleid = _battleId;
		info.battletype = _battletype;
		
		info.camp = (uint)_selfCamp;
		info.target_pos = (uint)targetIndex;
		RequestUseCompSkill (info);
	}
	
	#endregion
	#region 内部处理方法

	/// <summary>
	/// 检查当前队列中是否有数据，有的话返回回去。
	/// </summary>
	/// <param name="list">List.</param>
	static void CheckActionInfoList(List<BattleActionInfo> list)
	{
		// While an escape is pending, every check wipes the battle state and delivers nothing.
		if (_isEscape) {
			Clear ();
			return;
		}
		if (list != null && list.Count > 0 && _getNextActionFunc != null) {
			// _curBattleActionInfo is set before the callback runs, so GetTeamUniqueSkillInfo
			// called inside it already sees this action's snapshots.
			_curBattleActionInfo = list[0];
			// The consumer is cleared only after the callback returns, so a GetBattleNextAction
			// call made inside the callback is ignored.
			_getNextActionFunc(list[0]);
			list.Remove(list[0]);
			_getNextActionFunc = null;
		}
	}
	/// <summary>
	/// 根据阵营和索引获得战斗英雄信息。
	/// </summary>
	/// <returns>The battle hero info by camp and position.</returns>
	/// <param name="camp">Camp.</param>
	/// <param name="index">Index.</param>
	private static BattleHeroInfo GetBattleHeroInfoByCampAndPos(int camp, int index)
	{
		// Returns the stored entry itself, so callers can change it in place; when no entry
		// matches, a new empty BattleHeroInfo comes back instead of null.
		BattleHeroInfo info = new BattleHeroInfo ();
		if (_battleHeroInfoList != null) {
			for (int i = 0; i < _battleHeroInfoList.Count; i ++) {
				BattleHeroInfo heroInfo = _battleHeroInfoList [i];
				if (heroInfo.camp == camp && heroInfo.Index == index) {
					info = heroInfo;
					return heroInfo;
				}
			}
			// The popup appears only when the fallback's Index is 0; when the list is null, only
			// the log message is written.
			if (info.Index == 0) {
				string str = LanguageXml.GetLanguage("攻击者在队伍中找不到：") + "Camp = " + camp + "index = " + index + "  " + LanguageXml.GetLanguage("敌方Camp = ") + _enemyCamp + LanguageXml.GetLanguage("我方Camp = ") + _selfCamp;
				Debug.Log (str);
				PopGetItem.ShowSimplePop (str, 3);
			}
		} else {
			Debug.Log (LanguageXml.GetLanguage("战斗数据未初始化"));
		}
		return info;
	}
	
	/// <summary>
	/// Prefers the snapshot of the action last handed to the consumer and otherwise builds one from
	/// the live lists; the enemy fallback carries no Chakra values.
	/// </summary>
	public static BattleTeamUniqueSkillInfo GetTeamUniqueSkillInfo (int teamID)
	{
		BattleTeamUniqueSkillInfo teamUniqueSkillInfo = new BattleTeamUniqueSkillInfo ();
		if (teamID == BattleTeamType.MY_TEAM) {
			if (_curBattleActionInfo != null && _curBattleActionInfo.selfTeamUniqueSkillInfo != null) {
				teamUniqueSkillInfo = _curBattleActionInfo.selfTeamUniqueSkillInfo;
			} else {
				teamUniqueSkillInfo.Chakra = Chakra;
				teamUniqueSkillInfo.MaxChakra = MaxChakra;
				teamUniqueSkillInfo.UniqueSkillList = _selfUniqueSkillList;
			}
		} else {
			if (_curBattleActionInfo != null && _curBattleActionInfo.enemyTeamUniqueSkillInfo != null) {
				teamUniqueSkillInfo = _curBattleActionInfo.enemyTeamUniqueSkillInfo;
			} else {
				teamUniqueSkillInfo.UniqueSkillList = _enemyUniqueSkillList;
			}
		}
		return teamUniqueSkillInfo;
	}
	
	/// <summary>
	/// Attaches per-action copies of both skill lists while the battle runs; AddRange copies the
	/// references, so the entry objects stay shared with the live lists, and both lists must have
	/// been built by a start reply.
	/// </summary>
	private static void SetBattleActionUniqueSkillInfo (BattleActionInfo actionInfo)
	{
		if (!_IsBattleFinish) {
			actionInfo.selfTeamUniqueSkillInfo = new BattleTeamUniqueSkillInfo ();
			actionInfo.selfTeamUniqueSkillInfo.UniqueSkillList = new List<BattleUniqueSkillInfo> ();
			actionInfo.selfTeamUniqueSkillInfo.UniqueSkillList.AddRange (_selfUniqueSkillList);
			actionInfo.selfTeamUniqueSkillInfo.Chakra = Chakra;
			actionInfo.selfTeamUniqueSkillInfo.MaxChakra = MaxChakra;
		
			actionInfo.enemyTeamUniqueSkillInfo = new BattleTeamUniqueSkillInfo ();
			actionInfo.enemyTeamUniqueSkillInfo.UniqueSkillList = new List<BattleUniqueSkillInfo> ();
			actionInfo.enemyTeamUniqueSkillInfo.UniqueSkillList.AddRange (_enemyUniqueSkillList);
		}
	}
	
	/// <summary>
	/// Only skills whose config type is UNIQUE are affected; the caster's entry becomes unclicked,
	/// and other skill types leave the lists unchanged.
	/// </summary>
	private static void UpdateUniqueSkillInfo(int skillId,int camp,int pos)
	{
		SkillConf skillConf = ConfigManager.Instance.skillMap [skillId];
		if (skillConf!=null && skillConf.Type == SkillType.UNIQUE) {
			BattleUniqueSkillInfo uniqueSkillInfo;
			if (camp == _selfCamp) {
				uniqueSkillInfo = GetUniqueSkillByPos (_selfUniqueSkillList, pos);
			} else {
				uniqueSkillInfo = GetUniqueSkillByPos (_enemyUniqueSkillList, pos);
			}
			
			if(uniqueSkillInfo!=null)
			{
				uniqueSkillInfo.UniqueSkillIsClick = false;
			}
		}
	}
	
	/// <summary>
	/// Returns the first entry whose hero index equals pos, or null when none matches or the list
	/// is null.
	/// </summary>
	private static BattleUniqueSkillInfo GetUniqueSkillByPos (List<BattleUniqueSkillInfo> list, int pos)
	{
		if (list != null) {
			for (int i = 0; i < list.Count; i ++) {
				BattleUniqueSkillInfo uniqueSkillInfo = list [i];
				if (uniqueSkillInfo.HeroInfo.Index == pos) {
					return uniqueSkillInfo;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Drops only the queue, the waiting consumer and the current action; heroes, camps, skills,
	/// combo and Chakra stay as they are.
	/// </summary>
	private static void ResetBattleData()
	{
		_getNextActionInfoList.Clear ();
		
		_getNextActionFunc = null;
		
		_curBattleActionInfo = null;
	}
	
	/// <summary>
	/// Full reset after a battle or an escape; round, _addCombo, _battleId, _isEscape and the hero
	/// and skill lists are left as they are.
	/// </summary>
	public static void Clear()
	{
		ResetBattleData ();
		_IsOB = false;
		_IsBattleFinish = true;
		_fubenConf = null;
		
		_enemyCamp = 0;
		_selfCamp = 0;
		maxAssistantCombo = 0;
		curAssistantCombo = 0;
		altogetherCombo = 0;
		totalCombo = 0;

		_pvpType = 0;
		_totalWave = 1;
		_curWave = 1;
		_Chakra = 0;
	}
	#endregion
}
