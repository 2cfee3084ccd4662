/*
 * Runs a turn-based battle scene: it places the camera from map config, gathers numbered
 * spawn-slot markers by tag, and exposes slot lookups used to position and orient heroes as they
 * are loaded. Server sync lists (buffs, deaths, rebirths, unique skills, lucky rewards) are
 * applied to heroes found by 0-based index and camp. Camp HP totals are kept for the blood bars
 * and later give the total damage dealt. When the battle ends, the result is settled per enemy
 * type and win or loss: a result message is sent, a panel is queued or shown, or the fight is
 * quit. A 5-second timer quits the fight if no panel appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class BattleScene : Scene
{
	/// <summary>
	/// Spawn-slot markers found by tag in Awake; each is named by its 1-based slot number, which
	/// the lookups below compare against index.ToString().
	/// </summary>
	public GameObject[] appearLeftList;
	public GameObject[] appearRightList;
	/// <summary>
	/// Exit markers on each side, found by tag in Awake and looked up by name the same way as the
	/// appear slots.
	/// </summary>
	GameObject[] outLeftList;
	GameObject[] outRightList;
    UpdateCameraFieldOfView updateCameraFieldOfView;
    BattleActionInfo battleActionInfo;
	BattleSelector selector;
	bool isWin;

    /// <summary>
    /// The hero currently picked as a target, or null; SelectTarget sets it and CheckCancelSelect
    /// clears it.
    /// </summary>
    ActionAnimation _selectedAction;

    GameObject selfFightGrid;
    GameObject enemyFightGrid;

    /// <summary>
    /// Summed camp HP values for the blood bars; the full UpdateBloodBar rebuilds them and the
    /// two-argument overload subtracts from them.
    /// </summary>
    float selfMaxHp;
    float selfHp;

    float enemyMaxHp;
    float enemyHp;

    /// <summary>
    /// Null until the first "show" event reaches OnShowFight, so methods that touch the panel
    /// either check for null or rely on that event having come.
    /// </summary>
    FightPanel fightPanel;
    /// <summary>
    /// Reference taken from FightManager in Awake; StartNewRound clears and refills it, and Quit
    /// clears it.
    /// </summary>
    List<ActionAnimation> allActionList;


	List<ActionAnimation> hetiActionList;//记录合体技列表
	/// <summary>
	/// Parent created in Awake for every loaded hero; destroying it in Quit removes them all
	/// together.
	/// </summary>
	GameObject FightResParent;
	
    /// <summary>
    /// Sets up the camera, slot markers, selector and fight grids, then starts the fight; the fight
    /// panel is picked up later in OnShowFight.
    /// </summary>
    void Awake()
    {
		isHideLoadingBarPanelImmediate = false;
		isSetPrefabPoolImmediate = false;
        base.Awake();

		//根据战斗配置中的相机坐位置和旋转设置相机坐标
        Camera mainCamera = Camera.main;
		GameObject battleAppearAndCamera = GameObject.Find ("BattleAppearAndCamera").gameObject;
		if(SceneManager.Instance.MapElementConf != null && SceneManager.Instance.MapElementConf.battleAppearAndCamera != null) {
			// The 0.3 lift on Y is added to the configured position; rotation is copied unchanged.
			battleAppearAndCamera.transform.position = SceneManager.Instance.MapElementConf.battleAppearAndCamera.pos + new Vector3(0f, 0.3f, 0f);
			battleAppearAndCamera.transform.rotation = SceneManager.Instance.MapElementConf.battleAppearAndCamera.rotation;
		}

		FightResParent = new GameObject();//战斗资源父结点
		FightResParent.name = "FightRes";
		FightResParent.transform.parent = DynamicObjectsParent.transform;

		hetiActionList = new List<ActionAnimation>();

		updateCameraFieldOfView = mainCamera.GetComponent<UpdateCameraFieldOfView>();
        // A new BattleSelector component is added to the main camera each time a battle scene
        // wakes.
        selector = mainCamera.gameObject.AddComponent<BattleSelector>();

        appearLeftList = GameObject.FindGameObjectsWithTag("AppearLeft");
        appearRightList = GameObject.FindGameObjectsWithTag("AppearRight");
        outLeftList = GameObject.FindGameObjectsWithTag("OutLeft");
        outRightList = GameObject.FindGameObjectsWithTag("OutRight");

		// Slot "5" must exist in both the left and right appear lists, since its FightGrid child
		// is looked up with no null check.
		selfFightGrid = GetAppearLeftGo(5).transform.Find("FightGrid").gameObject;
		enemyFightGrid = GetAppearRightGo(5).transform.Find("FightGrid").gameObject;

		selfFightGrid.SetActive(false);
        enemyFightGrid.SetActive(false);

		PlayerManager.Instance.HeroPlayer.IsTracking = false;
		PlayerManager.Instance.HeroPlayer.IsWaitingForFight = false;

		SingletonInstance<FightManager>.Instance.StartFight();
		SingletonInstance<SoundManager>.Instance.PlaySceneSound();
		MoveJoystick.Hide ();
		allActionList = SingletonInstance<FightManager>.Instance.AllActionList;

        // The panel is fetched only once the module system raises "show".
        ModuleManager.AddEventListener("show", OnShowFight);
    }
    
	void OnShowFight(BaseEvent be)
	{
        // Unsubscribes at once, so the panel is read and the bars are filled only on the first
        // "show".
        ModuleManager.RemoveEventListener("show", OnShowFight);
		fightPanel = SingletonInstance<FightManager>.Instance.FightPanel;
		UpdateBloodBar();
	}

	public void HideLoadingBarPanel()
	{
		LoadingBarPanel.Instance.Hide();
	}

	/// <summary>
	/// Heroes added here are only kept in the list until Quit clears it.
	/// </summary>
	public void AddHetiAction(ActionAnimation action)
	{
		hetiActionList.Add(action);
	}

	public void HideSceneStatic()
	{
		// mapAB is set to inactive together with every building, so the battle is drawn without
		// the static map.
		mapAB.SetActive(false);
		BuildManager.Instance.HideAllBuild ();
	}
	
	public void ShowSceneStatic()
	{
		mapAB.SetActive(true);
		BuildManager.Instance.ShowAllBuild ();
	}

	/// 退出时，各种清理工作
	public void Quit()
	{
		// Destroys every loaded hero under FightResParent and resets the lists, the selection and
		// the HP totals, so a later UpdateBloodBar starts again from zero.
		GameObject.Destroy(FightResParent);
		allActionList.Clear();
        hetiActionList.Clear();
		_selectedAction = null;
		FightResParent=null;
        selfMaxHp = 0;
        selfHp = 0;
        enemyMaxHp = 0;
        enemyHp = 0;
	}

	/// 送养玩具结算
	private void SocketToys(int type)
	{
		// Packs one camp's heroes into a byte message: a camp byte (0 for self, 1 for enemy), the
		// hero count, then for each hero its ID, HP and a flag that is 0 while HP is above 0 and 1
		// otherwise. It queues a return panel, sends the message and quits the fight.
		List<ActionAnimation> _list = SingletonInstance<FightManager>.Instance.GetHeroActionList(type);

		ByteArray byteArray = new ByteArray();
		if(type == HeroCampType.self)
			byteArray.WriteUnsignedByte(0x00);
		else if(type == HeroCampType.enemy)
			byteArray.WriteUnsignedByte(0x01);
		
		byteArray.WriteUnsignedInt((uint)_list.Count);
		for(int i = 0; i < _list.Count; i++)
		{
			BattleHeroInfo bhi = _list[i].gameObjectModel.battleHeroInfo;
			byteArray.WriteUnsignedLong(bhi.ID);
			byteArray.WriteUnsignedInt((uint)_list[i].Hp);
			// Example: HP 35 writes flag 0; HP 0 or below writes flag 1.
			byteArray.WriteUnsignedByte((uint)((_list[i].Hp > 0) ? 0x00 : 0x01));
		}
		
		ModuleManager.AddDelayPanel(ModuleEnum.UI_YOULINGSHANZHUANG, null, false, true);

		SocketManager.Send(6608, byteArray);
		SingletonInstance<FightManager>.Instance.Quit(true);
	}
	
	//新门派战将the battle result sync to server
	public void SyncNewMenpaizhanResultToServer( NewMenpaizhanResult currentResult, bool isOver, int wave)
	{
		// Reports the HP of every enemy hero, copies included, for the given 1-based wave; the
		// team ID comes from TeamList[wave - 1]. When isOver is true it also queues the faction
		// area panel and quits the fight; otherwise only the message is sent.
		List<ActionAnimation> _list = SingletonInstance<FightManager>.Instance.GetHeroActionList(HeroCampType.enemy);

		stNewGBBattleResult_CS cs = new stNewGBBattleResult_CS();
		cs.res = (uint)currentResult;
		// wave 1 reads TeamList[0], so wave must be between 1 and the team count.
		ulong teamID = SingletonInstance<FCDEmbattle>.Instance.EnemyGroup.TeamList[wave-1].CharID;

		for(int i = 0; i < _list.Count; i++)
		{
			BattleHeroInfo bhi = _list[i].gameObjectModel.battleHeroInfo;
			stBattleResultHero result_hero = new stBattleResultHero();
			result_hero.heroid = bhi.ID;
			result_hero.hp = (uint)_list[i].Hp;
			result_hero.state = (uint)((_list[i].Hp > 0) ? 0x00 : 0x01);
			cs.hero_list.Add(result_hero);
		}
		cs.charid = teamID;
		// Flag is 1 when the whole battle is over and 0 for a wave report sent between rounds.
		cs.flag = (uint)(isOver?1:0);
		ProtoManager.Send<stNewGBBattleResult_CS>(cs);
	
		if (isOver)
		{
			var jumpInfo = new FactionCombatArea.JumpInfo();
			ModuleManager.AddDelayPanel(ModuleEnum.UI_FACTION_COMBATAREA, jumpInfo, false, true);
			SingletonInstance<FightManager>.Instance.Quit(true);
		}
	}

	/// 逃跑
	public void Escape()
	{
		// Settles the escape for the current enemy type; when battleActionInfo is null, only the
		// AI escape and the "fail" event below happen.
		if(battleActionInfo != null)
		{
			if(battleActionInfo.EnemyType == BattleEnemyType.QUALIFYING)
			{
				SocketManager.Send(6236, 1);
			}
			else if(battleActionInfo.EnemyType == BattleEnemyType.HERO_FUBEN)
			{
				ModuleManager.AddDelayPanel(ModuleEnum.UI_HERO_FUBEN, null, false, true);
			}
			else if(battleActionInfo.EnemyType == BattleEnemyType.TOYS)
			{
				List<ActionAnimation> selfList = GetHeroActionList(HeroCampType.self);

				ByteArray byteArray = new ByteArray();
				// Uses 0x02 as the leading byte, where SocketToys writes 0 or 1, and then sends
				// the self camp's heroes in the same count, ID, HP, flag layout.
				byteArray.WriteUnsignedByte(0x02);
				byteArray.WriteUnsignedInt((uint)selfList.Count);
				for(int i = 0; i < selfList.Count; i++)
				{
					BattleHeroInfo bhi = selfList[i].gameObjectModel.battleHeroInfo;
					byteArray.WriteUnsignedLong(bhi.ID);
					byteArray.WriteUnsignedInt((uint)selfList[i].Hp);
					byteArray.WriteUnsignedByte((uint)((selfList[i].Hp > 0) ? 0x00 : 0x01));
				}

				ModuleManager.AddDelayPanel(ModuleEnum.UI_YOULINGSHANZHUANG, null, false, true);
				SocketManager.Send(6608, byteArray);
			}
			else if(battleActionInfo.EnemyType == BattleEnemyType.CHALLENGE_CREEP)
			{
				stChallengeCreepRes_CS creepRes = new stChallengeCreepRes_CS();
				// battle_res 1 is sent for an escape here, the same value the NPC branch below
				// uses.
				creepRes.battle_res = 1;
				ProtoManager.Send<stChallengeCreepRes_CS>(creepRes);
			}
			else if(battleActionInfo.EnemyType == BattleEnemyType.CHALLENGE_NPC)
			{
				stChallengeNpcRes_CS npcRes = new stChallengeNpcRes_CS();
				npcRes.battle_res = 1;
				ProtoManager.Send<stChallengeNpcRes_CS>(npcRes);
			}
			else if(battleActionInfo.EnemyType == BattleEnemyType.WILD_MONSTER)
			{
				BufferManager.SetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE, true, null);
			}
			else if(battleActionInfo.EnemyType == BattleEnemyType.FORMATION_TUTORIAL)
			{
				ModuleManager.AddDelayPanel(ModuleEnum.UI_FORMATION_TUTORIAL_PANEL, true, false, true);
			}
			else if(battleActionInfo.EnemyType == BattleEnemyType.NEW_MENPAIZHAN)
			{
				SyncNewMenpaizhanResultToServer(NewMenpaizhanResult.escape, true, battleActionInfo.CurWave);
			}
			else
			{
				BufferManager.SetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE, true, null);
			}
		}

		// Whichever branch ran, the AI is told to escape and a "fail" result is raised.
		BattleAIManager.Escape();
		FightManager.DispathcEvent(new FightResultEvent("fail", BattleAIManager.fubenID));
	}

	/// 战斗结束，按战斗类型结算
	public void FightEnd()
	{
		// Restores the game time scale, then works out total damage from the HP totals, so
		// UpdateBloodBar must have kept enemyHp current. Example: enemyMaxHp 5000 and enemyHp 1200
		// give totalHurt 3800.
		Time.timeScale = Global.TimeScale;
		battleActionInfo.ResultInfo.totalHurt = (int)(enemyMaxHp - enemyHp);
		isWin = battleActionInfo.ResultInfo.WinnerID == HeroCampType.self;

		// Arms the auto-quit: if no "show" event comes within 5 seconds, autoQuitBattle quits the
		// fight; any "show" event cancels the timer.
		ModuleManager.AddEventListener("show", OnClearAutoQuitBattle);
		SetTimeout.Start(autoQuitBattle, 5f, false);

		int enemyType = battleActionInfo.ResultInfo.battleEnemyType;

		if(isWin)
		{
			if(enemyType == BattleEnemyType.QUALIFYING)
			{
				ModuleManager.AddDelayPanel(ModuleEnum.UI_Qualifying, null, false, true);
				ModuleManager.Show(ModuleEnum.UI_Qualifying_success, null, false, false, true);
			}
			else if(enemyType == BattleEnemyType.NEW_MENPAIZHAN)
			{
				SyncNewMenpaizhanResultToServer(NewMenpaizhanResult.win, true, battleActionInfo.CurWave);
			}
			else if(enemyType == BattleEnemyType.LEADER_HUNT)
			{
				ModuleManager.AddDelayPanel(ModuleEnum.UI_LeaderHunt, null, false, true);
				SingletonInstance<FightManager>.Instance.Quit(true);
			}
			else if(enemyType == BattleEnemyType.TOYS)
			{
				SocketToys(HeroCampType.self);
			}
			else if(enemyType == BattleEnemyType.CHALLENGE_CREEP)
			{
				stChallengeCreepRes_CS creepRes = new stChallengeCreepRes_CS();
				creepRes.battle_res = 0;
				// The listener is added before the send so the server reply is not missed;
				// OnGetCampFightResult then shows the win panel and removes itself.
				ProtoManager.AddMsgListener<stAckChallengeRes_SC>(OnGetCampFightResult);
				ProtoManager.Send<stChallengeCreepRes_CS>(creepRes);
				TaskManager.Instance.sendBattleOver(BattleAIManager.fubenID);
			}
			else if(enemyType == BattleEnemyType.CHALLENGE_NPC)
			{
				stChallengeNpcRes_CS npcRes = new stChallengeNpcRes_CS();
				npcRes.battle_res = 0;
				ProtoManager.AddMsgListener<stAckChallengeRes_SC>(OnGetCampFightResult);
				ProtoManager.Send<stChallengeNpcRes_CS>(npcRes);
				TaskManager.Instance.sendBattleOver(BattleAIManager.fubenID);
			}
			else if(enemyType == BattleEnemyType.WANTED)
			{
				ActiveManager.Instance.sendActiveOver(ActiveManager.ActiveEnum.WantedActive);
				ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.WIN, true, false, true);
			}
			else if(enemyType == BattleEnemyType.WILD_MONSTER)
			{
				BufferManager.SetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE, false, null);
				ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.WIN, true, false, true);
			}
			else if(enemyType == BattleEnemyType.FORMATION_TUTORIAL)
			{
				ModuleManager.AddDelayPanel(ModuleEnum.UI_FORMATION_TUTORIAL_PANEL, true, false, true);
				ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.WIN, true, false, true);
			}
			else if(enemyType == BattleEnemyType.HAPPY_FOREST)
			{
				List<int> hurtInfo = new List<int>();
				hurtInfo.Add(battleActionInfo.ResultInfo.totalHurt);
				// The second entry is 60% of total damage, truncated: totalHurt 1000 gives 600,
				// and 999 gives 599.
				hurtInfo.Add((int)(battleActionInfo.ResultInfo.totalHurt * 0.6f));
				hurtInfo.Add(BattleAIManager.fubenID);

				ByteArray byteArray = new ByteArray();
				byteArray.WriteUnsignedInt((uint)ActiveManager.Instance.HayypForestType);
				byteArray.WriteUnsignedInt((uint)BattleAIManager.fubenID);
				byteArray.WriteUnsignedInt((uint)hurtInfo[0]);
				// OR with int.MinValue sets the top bit of the 32-bit damage before it is widened.
				// Example: 1000 becomes 0x800003E8, which is 2147484648 as a ulong.
				byteArray.WriteUnsignedLong(Convert.ToUInt64((uint)(hurtInfo[0] | int.MinValue)));
				byteArray.WriteUnsignedShort(ActiveManager.Instance.HayypForestFightType);
				SocketManager.Send(6674, byteArray);

				ModuleManager.Show(ModuleEnum.UI_HappyEnd, hurtInfo, false, false, true);
			}
			else if(enemyType == BattleEnemyType.REVENGE)
			{
				BattleAIManager.SendRevengeBattleResult(0);
			}
			else
			{
				// Any other win type asks the AI manager for rewards; OnShowBattleResulePanel
				// removes this listener when it fires.
				BattleAIManager.AddEventListener("battleReward", OnShowBattleResulePanel);
				BattleAIManager.GetBattleReward(battleActionInfo.ResultInfo.Star, battleActionInfo.ResultInfo.addFubenId, battleActionInfo.ResultInfo.itemList);
			}

			// Raised after the per-type handling; branches that already called FightManager.Quit
			// still reach this dispatch.
			FightManager.DispathcEvent(new FightResultEvent("win", BattleAIManager.fubenID));
		}
		else
		{
			if(enemyType == BattleEnemyType.QUALIFYING)
			{
				SocketManager.Send(6236, 1);
				ModuleManager.AddDelayPanel(ModuleEnum.UI_Qualifying, null, false, true);
				ModuleManager.Show(ModuleEnum.UI_BATTLE_RESULT, null, false, false, false);
			}
			else if(enemyType == BattleEnemyType.LEADER_HUNT)
			{
				ModuleManager.AddDelayPanel(ModuleEnum.UI_LeaderHunt, null, false, true);
				SingletonInstance<FightManager>.Instance.Quit(true);
			}
			else if(enemyType == BattleEnemyType.TOYS)
			{
				SocketToys(HeroCampType.enemy);
			}
			else if(enemyType == BattleEnemyType.NEW_MENPAIZHAN)
			{
				SyncNewMenpaizhanResultToServer(NewMenpaizhanResult.fail, true, battleActionInfo.CurWave);
			}
			else if(enemyType == BattleEnemyType.HAPPY_FOREST)
			{
				List<int> hurtInfo = new List<int>();
				hurtInfo.Add(battleActionInfo.ResultInfo.totalHurt);
				hurtInfo.Add((int)(battleActionInfo.ResultInfo.totalHurt * 0.6f));
				hurtInfo.Add(BattleAIManager.fubenID);

				ByteArray byteArray = new ByteArray();
				byteArray.WriteUnsignedInt((uint)ActiveManager.Instance.HayypForestType);
				byteArray.WriteUnsignedInt((uint)BattleAIManager.fubenID);
				byteArray.WriteUnsignedInt((uint)hurtInfo[0]);
				byteArray.WriteUnsignedLong(Convert.ToUInt64((uint)(hurtInfo[0] | int.MinValue)));
				byteArray.WriteUnsignedShort(ActiveManager.Instance.HayypForestFightType);
				SocketManager.Send(6674, byteArray);

				ModuleManager.Show(ModuleEnum.UI_HappyEnd, hurtInfo, false, false, true);
			}
			else if(enemyType == BattleEnemyType.CHALLENGE_CREEP)
			{
				stChallengeCreepRes_CS creepRes = new stChallengeCreepRes_CS();
				// On a loss the creep result sends 2, while the NPC branch below sends 1.
				creepRes.battle_res = 2;
				ProtoManager.Send<stChallengeCreepRes_CS>(creepRes);
				ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.LOSE, true, false, true);
			}
			else if(enemyType == BattleEnemyType.CHALLENGE_NPC)
			{
				stChallengeNpcRes_CS npcRes = new stChallengeNpcRes_CS();
				npcRes.battle_res = 1;
				ProtoManager.Send<stChallengeNpcRes_CS>(npcRes);
				ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.LOSE, true, false, true);
			}
			else if(enemyType == BattleEnemyType.HERO_FUBEN)
			{
				ModuleManager.AddDelayPanel(ModuleEnum.UI_HERO_FUBEN, null, false, true);
				ModuleManager.Show(ModuleEnum.UI_BATTLE_RESULT, battleActionInfo.ResultInfo.EndReason, false, false, false);
			}
			else if(enemyType == BattleEnemyType.PIPEISAI)
			{
				PipeisaiController.ShowBattleResult();
			}
			else if(enemyType == BattleEnemyType.WILD_MONSTER)
			{
				BufferManager.SetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE, true, null);
				ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.LOSE, true, false, true);
			}
			else if(enemyType == BattleEnemyType.FORMATION_TUTORIAL)
			{
				ModuleManager.AddDelayPanel(ModuleEnum.UI_FORMATION_TUTORIAL_PANEL, true, false, true);
				ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.LOSE, true, false, true);
			}
			else if(enemyType == BattleEnemyType.PVP)
			{
				// The PvP sub-type picks the loss screen; types not listed fall through to the
				// generic result panel with the end reason.
				uint pvpType = BattlePVPManager.PvpType;
				if(pvpType == 203)
				{
					GangConvoyManager.Instance.ShowFailResult();
				}
				else if(pvpType == 204)
				{
					SingletonInstance<FightManager>.Instance.Quit(true);
				}
				else if(pvpType == 201)
				{
					PipeisaiController.ShowBattleResult();
				}
				else if(pvpType == 102)
				{
					ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.LOSE, true, false, true);
				}
				else if(pvpType == 200 || pvpType == 103)
				{
					ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.LOSE, true, false, true);
				}
				else if(pvpType == 208)
				{
					ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.LOSE, true, false, true);
				}
				else if(pvpType == 206)
				{
					ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.LOSE, true, false, true);
				}
				else
				{
					ModuleManager.Show(ModuleEnum.UI_BATTLE_RESULT, battleActionInfo.ResultInfo.EndReason, false, false, false);
				}
			}
			else if(enemyType == BattleEnemyType.GANG_CONVOY_WREST)
			{
				// The wrest result is set before the request is sent and the fail result is shown.
				GangConvoyManager.Instance.WrestResult = 2;
				GangConvoyManager.Instance.ReqPveWrestResult(1);
				GangConvoyManager.Instance.ShowFailResult();
			}
			else if(enemyType == BattleEnemyType.REVENGE)
			{
				BattleAIManager.SendRevengeBattleResult(1);
			}
			else
			{
				BufferManager.SetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE, true, null);
				ModuleManager.Show(ModuleEnum.UI_BATTLE_RESULT, battleActionInfo.ResultInfo.EndReason, false, false, false);
			}

			FightManager.DispathcEvent(new FightResultEvent("fail", BattleAIManager.fubenID));
		}
	}

	/// <summary>
	/// Cancels the 5-second auto-quit once any panel is shown, then unsubscribes so later "show"
	/// events are ignored.
	/// </summary>
	void OnClearAutoQuitBattle(BaseEvent evt)
	{
		SetTimeout.Clear(autoQuitBattle);
		ModuleManager.RemoveEventListener("show", OnClearAutoQuitBattle);
	}

	/// 结算界面没有弹出时，自动退出战斗
	void autoQuitBattle()
	{
		// Clears its own timer and quits only if the scene is still a battle, so a scene change
		// within the 5 seconds leaves nothing to do.
		SetTimeout.Clear(autoQuitBattle);
		if(SceneManager.Instance.SceneType == SceneEnum.BATTLE)
		{
			SingletonInstance<FightManager>.Instance.Quit(true);
		}
	}

	void OnGetCampFightResult(BaseEvent obj)
	{
		ProtoManager.RemoveMsgListener<stAckChallengeRes_SC>(OnGetCampFightResult);
		ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.WIN, true, false, true);
	}

	void OnShowBattleResulePanel(BaseEvent evt)
	{
		// One-shot: the listener removes itself before reading the reward event.
		BattleAIManager.RemoveEventListener("battleReward", OnShowBattleResulePanel);
		BattleEvent battleEvent = evt as BattleEvent;

		// For a hero dungeon win no panel is shown here.
		if(battleActionInfo.ResultInfo.battleEnemyType != BattleEnemyType.HERO_FUBEN)
		{
			// Result data is ordered as the event data, the self hero IDs with copies left out,
			// then the star count.
			ArrayList resultData = new ArrayList();
			resultData.Add(battleEvent.data);

			List<ActionAnimation> selfList = GetHeroActionList(HeroCampType.self, false);
			List<int> heroIdList = new List<int>();
			for(int i = 0; i < selfList.Count; i++)
			{
				heroIdList.Add(selfList[i].gameObjectModel.battleHeroInfo.HeroID);
			}
			resultData.Add(heroIdList);
			resultData.Add(battleActionInfo.ResultInfo.Star);

			uint pvpType = BattlePVPManager.PvpType;
			if(pvpType == 101 || pvpType == 104 || pvpType == 105)
			{
				ModuleManager.Show(ModuleEnum.UI_TEAM_FUBEN_WIN_PANEL, ((Cmd_6205)battleEvent.data).BonusList, true, false, true);
			}
			else
			{
				ModuleManager.Show(ModuleEnum.UI_BATTLE_RESULT, resultData, false, false, false);
			}
		}
	}

	public BattleActionInfo BattleActionInfo
	{
		get { return battleActionInfo; }
		set { battleActionInfo = value; }
	}
	
	/// <summary>
	/// Returns the position of the left appear slot whose name equals the number, or Vector3.zero
	/// when none matches, which cannot be told apart from a slot placed at the origin.
	/// </summary>
	public Vector3 GetAppearLeft(int index)
	{
		foreach(var item in appearLeftList)
		{
			if(item.name == index.ToString())
			{
				return item.transform.position;
			}
		}
		return Vector3.zero;
	}
	
	public Vector3 GetOutLeft(int index)
	{
		foreach(var item in outLeftList)
		{
			if(item.name == index.ToString())
			{
				return item.transform.position;
			}
		}
		return Vector3.zero;
	}
	
	/// <summary>
	/// Same name match as GetAppearLeft but returns the marker object, or null when none matches.
	/// </summary>
	public GameObject GetAppearLeftGo(int index)
	{
		foreach(var item in appearLeftList)
		{
			if(item.name == index.ToString())
			{
				return item;
			}
		}
		return null;
	}

	public Vector3 GetAppearRight(int index)
	{
		foreach(var item in appearRightList)
		{
			if(item.name == index.ToString())
			{
				return item.transform.position;
			}
		}
		return Vector3.zero;
	}

	public Vector3 GetAppear(int index, int campType)
	{
		if(campType == HeroCampType.self)
		{
			return GetAppearRight(index);
		}
		else
		{
			return GetAppearLeft(index);
		}
	}

	public Vector3 GetOutRight(int index)
	{
		foreach(var item in outRightList)
		{
			if(item.name == index.ToString())
			{
				return item.transform.position;
			}
		}
		return Vector3.zero;
	}
	
	public GameObject GetAppearRightGo(int index)
	{
		foreach(var item in appearRightList)
		{
			if(item.name == index.ToString())
			{
				return item;
			}
		}
		return null;
	}
	
	public UpdateCameraFieldOfView UpdateCameraFieldOfView
	{
		get { return updateCameraFieldOfView; }
	}

	public BattleSelector Selector
	{
		get { return selector; }
	}

	/// <summary>
	/// 索引，队伍是第几项
    /// 0  1  2  3  
    /// 5  6  7  4
	/// </summary>
	public GameObject GetRotateTarget(int index, int camp)
	{
		// Takes a 0-based team index and looks up the slot named index + 1, so index 0 maps to
		// slot "1"; enemies use the right list and self the left. Any other camp value gives null.
		if(camp == HeroCampType.enemy)
		{
			return GetAppearRightGo(index + 1);
		}
		else if(camp == HeroCampType.self)
		{
			return GetAppearLeftGo(index + 1);
		}
		return null;
	}
    
	/// <summary>
	/// 选择目标
	/// </summary>
	//selectIndex是0-7
    public void SelectTarget(int selectIndex, int camp) 
	{
		// Does nothing once the battle has ended. With nothing selected it picks the hero at the
		// index; picking a different index or camp clears the old flag and moves the selection;
		// picking the same hero again changes nothing.
		if(SingletonInstance<FightManager>.Instance.IsBattleEnd)
		{
			return;
		}
        if (_selectedAction == null) 
		{

            if (fightPanel) 
			{
                // -1 for the previous index and camp tells the panel there was no earlier
                // selection.
                fightPanel.Select(selectIndex, -1, camp, -1);
			}

			ActionAnimation nextAction = GetSelectedHeroByIndex(selectIndex, camp);
			if(nextAction)
            {
				_selectedAction = nextAction;
                _selectedAction.IsSelected = true;
            }
		}
        else if (_selectedAction.index != selectIndex || _selectedAction.CampType != camp)
		{
			//取消旋转
            if (fightPanel)
			{
				fightPanel.Select(selectIndex, _selectedAction.index, camp, _selectedAction.CampType);
			}

            // The old hero is cleared even if no live hero is found at the new slot, so
            // _selectedAction can still point to a hero whose flag is off.
            _selectedAction.IsSelected = false;

			//转向新的对象
			ActionAnimation nextAction = GetSelectedHeroByIndex(selectIndex, camp);
			if(nextAction)
            {
				_selectedAction = nextAction;
                _selectedAction.IsSelected = true;
            }
        }

        ShowFightGrid();
	}

	/// 隐藏战斗格子
	public void HideFightGrid()
	{
		selfFightGrid.SetActive(false);
		enemyFightGrid.SetActive(false);
	}

	public void ShowFightGrid()
	{
	}

	/// <summary>
	/// Returns the 1-based index of the first selected hero still in play, or 0 when none is
	/// selected; the camp is not returned.
	/// </summary>
	public int GetSelectedHeroIndex() 
	{
        foreach(var item in allActionList)
        {
			if(!item.IsDestroyAll && item.IsSelected)
            {
				return item.index + 1;
			}
        }
		return 0;
	}

	/// <summary>
	/// Destroyed heroes are skipped, so a dead slot yields null and the selection is not moved.
	/// </summary>
	public ActionAnimation GetSelectedHeroByIndex(int selectIndex, int camp)
	{
		foreach(var item in allActionList)
		{
			if(!item.IsDestroyAll && item.index == selectIndex && item.CampType == camp)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// 根据血量，刷新血量条
	/// </summary>
	/// <param name="changeHp"></param>
	/// <param name="camp"></param>
	public void UpdateBloodBar(float changeHp, int camp)
	{
		// Positive changeHp lowers the camp total and negative heals: selfHp 200 with changeHp 30
		// gives 170. fightPanel is used without a null check, so this overload relies on
		// OnShowFight having run.
		if(camp == HeroCampType.self)
		{
			selfHp -= changeHp;
		}
		else
		{
			enemyHp -= changeHp;
		}
		fightPanel.UpdateSelfBlood(selfHp, selfMaxHp);
		fightPanel.UpdateEnemyBlood(enemyHp, enemyMaxHp);
	}

	/// <summary>
	/// 根据allActionList， 全量刷新血量条
	/// </summary>
	public void UpdateBloodBar()
	{
		// Rebuilds the totals from scratch by summing base and extra HP per camp; every camp other
		// than self counts as enemy. Example: self heroes at 100/100 and 80/100, the first with
		// 20/20 extra, give selfHp 200 and selfMaxHp 220.
		selfMaxHp = 0;
        selfHp = 0;
        enemyMaxHp = 0;
        enemyHp = 0;

        foreach(ActionAnimation item in allActionList)
        {
            if (item.CampType == HeroCampType.self)
			{
				selfMaxHp += item.MaxHp;
				selfMaxHp += item.ExtraMaxHp;
				selfHp += item.Hp;
				selfHp += item.ExtraHp;
			}
			else
			{
				enemyMaxHp += item.MaxHp;
				enemyMaxHp += item.ExtraMaxHp;
				enemyHp += item.Hp;
				enemyHp += item.ExtraHp;
			}
        }

        if (fightPanel != null)
        {
		    fightPanel.UpdateSelfBlood(selfHp, selfMaxHp);
		    fightPanel.UpdateEnemyBlood(enemyHp, enemyMaxHp);
        }
	}

	/// <summary>
	/// 根据死亡状态刷新格子
	/// </summary>
	public void UpdateGridStatus(int index, int camp, bool isDead)
	{
		if(fightPanel != null)
		{
			fightPanel.UpdateGridStatus(index, camp, isDead);
		}
	}

	/// 根据技能状态刷新头像上技能名
	public void UpdateRoleSkillIcon(List<BattleUniqueSkillInfo> uniqueSkillList)
	{
		// Each entry is matched to its hero by 0-based index and team. The skill icon and tip
		// effect are shown only when the skill is marked clicked and the action type is not the
		// coliseum type; otherwise both are hidden.
		if(uniqueSkillList != null)
		{
			foreach(BattleUniqueSkillInfo item in uniqueSkillList)
			{
				ActionAnimation action = GetAction(item.HeroInfo.Index - 1, item.HeroInfo.TeamID);
				if(action != null)
				{
					bool isSame = action.index == item.HeroInfo.Index - 1 && action.CampType == item.HeroInfo.TeamID;
					if(isSame)
					{
						if(item.UniqueSkillIsClick && battleActionInfo.ActionType != SkillType.SkillColiseum)	//这个状态只有被动技能！如果是竞技场技能，这个状态无效
						{
							action.ShowSkillIcon(item.UniqueSkillID);
							action.ShowBigSkillTipEffect();
						}
						else
						{
							action.HideBigSkillTipEffect();
							action.HideSkillIcon(true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 根据复活状态，刷新复活英雄
	/// </summary>
	/// <param name="rebornHeroSyncList">Reborn hero sync list.</param>
	public void UpdateRebornHeroSyncList(List<BattleRebornHeroInfo> rebornHeroSyncList)
	{
		// Starts one coroutine per reborn entry, so several heroes can wait for their death
		// animations at the same time.
		if(rebornHeroSyncList != null)
		{
			for(int i = 0; i < rebornHeroSyncList.Count; ++i)
			{
				BattleRebornHeroInfo battleRebornHeroInfo = rebornHeroSyncList[i];
				StartCoroutine(TryAlive(battleRebornHeroInfo));
			}
		}
	}
	
	/// <summary>
	/// Waits at least one frame, then polls every frame until the hero's death animation ends, so
	/// Alive does not run while the death is still playing.
	/// </summary>
	IEnumerator TryAlive(BattleRebornHeroInfo battleRebornHeroInfo)
	{
		yield return new WaitForSeconds(0f);	

		BattleHeroInfo battleHeroInfo = battleRebornHeroInfo.battleHeroInfo;
		ActionAnimation rebornAction = GetAction(battleHeroInfo.Index - 1, battleHeroInfo.TeamID);
		
		//等待死亡动画做完
		do
		{
			yield return null;
		}
		while(rebornAction.BeAttackAnimation.IsPlayingDieAction);
		
		rebornAction.Alive(battleRebornHeroInfo.battleHeroInfo);
		
		// When replaceIndex is above 0, the hero in that slot is killed. The slot is looked up
		// with replaceIndex - 1, like the other lookups.
		if(battleRebornHeroInfo.replaceIndex > 0)
		{
			ActionAnimation dieAction = GetAction(battleRebornHeroInfo.replaceIndex - 1, battleHeroInfo.TeamID);
			dieAction.Die();
		}
	}

	/// <summary>
	/// 根据buff刷新
	/// </summary>
	/// <param name="buffSyncList">Buff sync list.</param>
	public void UpdateBuffList(List<BattleBuffSyncInfo> buffSyncList)
	{
		// Entries whose hero is missing, or that arrive before the fight panel is set, are skipped
		// entirely, HP update included. For the rest, the listed buffs are removed, HP is taken
		// from the sync, and the camp's grid cell shows the block state.
		if(buffSyncList != null)
		{
            foreach(BattleBuffSyncInfo item in buffSyncList)
            {
				BattleHeroSimpleInfo heroInfo = item.HeroInfo;
				ActionAnimation action = GetAction(heroInfo.Index - 1, heroInfo.TeamID);
				if(action != null && fightPanel != null)
				{
					action.RemoveBuffList(item.BuffList);
					action.Hp = item.HeroInfo.BloodCurrent;
					
					if(heroInfo.TeamID == HeroCampType.self)
					{
						fightPanel.UpdateSelfGridBuff(heroInfo.Index - 1, action.IsBlock());
					}
					else
					{
						fightPanel.UpdateEnemyGridBuff(heroInfo.Index - 1, action.IsBlock());
					}
				}
            }
		}
	}

	//蹭buff导致的血量变化刷新
	public void UpdateBuffList(List<BattleBuffAttackInfo> buffAttackList)
	{
		// Applies each buff hit in order: AttackType 1 shows BloodChange as given and every other
		// type shows it negated. MaxHp is refreshed from the total, and HP is set to the hit's
		// current value after the change is shown. Example: BloodChange 50 with type 2 shows -50.
		if (buffAttackList != null)
		{
			foreach(BattleBuffAttackInfo buffAttack in buffAttackList)
			{
				BattleHeroSimpleInfo heroInfo = buffAttack.HeroInfo;
				ActionAnimation action = GetAction(heroInfo.Index - 1, heroInfo.TeamID);

				if(action != null)
				{
					foreach(BattleSingleBuffAttackInfo buffHit in buffAttack.AttackList)
					{
                        action.MaxHp = heroInfo.BloodTotal;
                        if (buffHit.AttackType == 1)
                        {
							action.ShowBuffHpChange(buffHit.BloodChange, true, buffHit.BuffID);
                        }
                        else
                        { 
							action.ShowBuffHpChange(-buffHit.BloodChange, true, buffHit.BuffID);
                        }

                        // Reads IsDead after the change is shown but before Hp is assigned for
                        // this hit.
                        if (action.IsDead)
                        {
							action.RemoveAllCopy();
                        }

						action.CheckBuffBeAttackEffect();

						action.Hp = buffHit.BloodCurrent;
					}
				}
			}
		}
	}

	/// <summary>
	/// 刷新死亡状态list
	/// </summary>
	/// <param name="battleHeroSimpleInfoList">Battle hero simple info list.</param>
	public void UpdateBuffList(List<BattleHeroSimpleInfo> battleHeroSimpleInfoList)
	{
		// Despite the name, this overload destroys every listed hero that is still found by index
		// and team.
		if(battleHeroSimpleInfoList != null)
		{
			for(int i = 0; i < battleHeroSimpleInfoList.Count; ++i)
			{
				BattleHeroSimpleInfo battleHeroSimpleInfo = battleHeroSimpleInfoList[i];
				ActionAnimation action = GetAction(battleHeroSimpleInfo.Index - 1, battleHeroSimpleInfo.TeamID);
				
				if(action)
				{	
					action.DestroyAll();
				}
			}
		}
	}

	/// 刷新惊喜文字
	public void UpdateSurpriseList(List<BattleLuckyRewardInfo> battleLuckyRewardInfoList)
	{
		// Shows each lucky reward label above its hero; entries whose hero is not found are
		// skipped.
		if(battleLuckyRewardInfoList != null)
		{
			for(int i = 0; i < battleLuckyRewardInfoList.Count; ++i)
			{
				BattleLuckyRewardInfo battleLuckyRewardInfo = battleLuckyRewardInfoList[i];
				ActionAnimation action = GetAction(battleLuckyRewardInfo.heroInfo.Index - 1, battleLuckyRewardInfo.heroInfo.TeamID);
				
				if(action)
				{	
					action.NameAndHp.ShowSurpriseLabel(battleLuckyRewardInfo);
				}
			}
		}
	}

	/// 检查回合战斗是否结束
	public bool IsBattleEndBy()
	{
		// Without battle info the battle never counts as ended. Earlier waves return false even if
		// a camp is wiped; only the last wave, when CurWave reaches TotalWave, checks the camps.
		if(battleActionInfo == null)
		{
			return false;
		}

		if(battleActionInfo.CurWave < battleActionInfo.TotalWave)
		{
			return false;
		}
		return IsCurrentWaveBattleEndBy();
	}

	/// 检查当前波次战斗是否结束
	public bool IsCurrentWaveBattleEndBy()
	{
		// Returns true when one camp has no living action left. Example: two living self heroes
		// and no living enemy return true, as does the reverse case.
		bool isSelfAllDead = true;
		bool isEnemyAllDead = true;

		foreach(ActionAnimation action in allActionList)
		{
            if (!action.IsDead)
            {
				if (action.CampType == HeroCampType.self)
				{
					isEnemyAllDead = false;
				}
				else
				{
					isSelfAllDead = false;
				}
            }
		}

        return isEnemyAllDead ? true : isSelfAllDead;
	}

	/// 开启关闭战斗的按钮
	public void EnabledCloseButton()
	{
		// Calls the panel with no null check, so it needs OnShowFight to have run.
		fightPanel.EnabledCloseButton();
	}

	/// 获取当前阵营的英雄
	/// isContainsCopy 是否包括方块，true包括（默认）
	/// isContainsHeti 是否包括合体攻击的精灵，false不包括（默认）
	public List<ActionAnimation> GetHeroActionList(int camp, bool isContainsCopy = true, bool isContainsHeti = false)
	{
		// Builds a new filtered list each call from FightManager's list, so callers may change the
		// result freely. Null entries and other camps are skipped; copies are kept unless
		// isContainsCopy is false, and combined-attack sprites are left out unless isContainsHeti
		// is true.
		List<ActionAnimation> returnValue = new List<ActionAnimation>();
		List<ActionAnimation> allActionList = SingletonInstance<FightManager>.Instance.AllActionList;
		if(allActionList != null)
		{
			for(int i = 0; i < allActionList.Count; ++i)
			{
				ActionAnimation action = allActionList[i];
				if(action != null)
				{
					if(action.campType == camp)
					{
						if(isContainsCopy || (!isContainsCopy && !action.isCopy))
						{
							if(isContainsHeti || (!isContainsHeti && !action.isHeti))
							{
								returnValue.Add(action);
							}
						}
					}
				}
			}
		}
		return returnValue;
	}

	/// <summary>
	/// Only single-target skill types are checked; if the selected hero is among the skill's
	/// targets, the grid is hidden and the selection is cleared.
	/// </summary>
	public void CheckCancelSelect(FightActionModel fightActionModel)	//检查取消选中
	{
		if(_selectedAction == null)
		{
			return;
		}

		if(fightActionModel.Type == SkillType.SkillSingle || fightActionModel.Type == SkillType.SkillSingleRenxing)
		{
			for(int i = 0; i < fightActionModel.fightBeAttackModelList.Count; ++i)
			{
				FightBeAttackModel fightBeAttackModel = fightActionModel.fightBeAttackModelList[i];
				if(fightBeAttackModel.enemyActionAnimation == _selectedAction)
				{
					HideFightGrid();
					_selectedAction.IsSelected = false;
					_selectedAction = null;
				}
			}
		}
	}

	/// <summary>
	/// Takes a 0-based index and returns the hero's scene object, or null when no action matches.
	/// </summary>
	public GameObject GetHero(int index, int type)	//根据索引和阵营获得英雄对象
	{
		ActionAnimation action = GetAction(index, type);
		if(action != null)
		{
			return action.gameObject;
		}
		return null;
	}


	/// <summary>
	/// Returns the first enemy action in list order, whether or not it is alive.
	/// </summary>
	public ActionAnimation GetBoss()
	{
		List<ActionAnimation> allActionList = SingletonInstance<FightManager>.Instance.AllActionList;
        
		foreach(ActionAnimation item in allActionList)
        {
			if(item.CampType == HeroCampType.enemy)
			{
				return item;
			}
        }

		return null;
    }

	/// <summary>
	/// Matches on the 0-based index and camp only, and includes destroyed actions; callers pass
	/// Index - 1 from server data.
	/// </summary>
	public ActionAnimation GetAction(int index, int type)	//根据索引和阵营获得英雄动画
	{
		List<ActionAnimation> allActionList = SingletonInstance<FightManager>.Instance.AllActionList;
        
		foreach(ActionAnimation item in allActionList)
        {
			if(item.index == index && item.CampType == type)
			{
				return item;
			}
        }
        return null;
    }

    //开始新的一轮:删除复制酱油综
    public void StartNewRound()
    {
		// Before clearing a wave after the first, the faction-battle mode reports the enemy HP of
		// the previous wave as a won, not-over wave.
		if (battleActionInfo.EnemyType == BattleEnemyType.NEW_MENPAIZHAN && battleActionInfo.CurWave > 1)
		{
			//Send last wave final blood
			SyncNewMenpaizhanResultToServer(NewMenpaizhanResult.win, false, battleActionInfo.CurWave-1);
		}
        bool removeEnemy = true;
        bool removeSelf = true;

        // In PvP both camps are destroyed and the list ends up empty; otherwise only the enemies
        // are destroyed and the self heroes are kept, with their skill icons and tip effects
        // hidden.
        if (BattleEnemy.IsPVP(battleActionInfo.EnemyType))
        {
            removeEnemy = true;
            removeSelf = true;
        }
        else
        {
            removeEnemy = true;
            removeSelf = false;
        }

        List<ActionAnimation> actionList = new List<ActionAnimation>();
        List<ActionAnimation> needKeepList = new List<ActionAnimation>();

        if (removeEnemy == true)
        {
            actionList = GetHeroActionList(HeroCampType.enemy);
            // The enemy HP totals are zeroed here; a later full UpdateBloodBar sums them again
            // once the next wave's heroes are in the list.
            enemyHp = 0;
            enemyMaxHp = 0;
            for(var i = 0; i < actionList.Count; i++)
            {
                var action = actionList[i]; 
                action.DestroyAll();
            }
        }
        else
        {
            needKeepList = GetHeroActionList(HeroCampType.enemy);

            for(var i = 0; i < needKeepList.Count; i++)
            {
                var action = needKeepList[i];
                action.HideBigSkillTipEffect();
                action.HideSkillIcon(true);
            }
        }

        if (removeSelf == true)
        {
            actionList = GetHeroActionList(HeroCampType.self);
            selfHp = 0;
            selfMaxHp = 0;
            for(var i = 0; i < actionList.Count; i++)
            {
                var action = actionList[i]; 
                action.DestroyAll();
            }
        }
        else
        {
            needKeepList = GetHeroActionList(HeroCampType.self);

            for(var i = 0; i < needKeepList.Count; i++)
            {
                var action = needKeepList[i];
                action.HideBigSkillTipEffect();
                action.HideSkillIcon(true);
            }
        }

        // The shared list is cleared and refilled with the kept heroes only, so destroyed heroes
        // no longer count in lookups or HP totals.
        allActionList.Clear();
        allActionList.AddRange(needKeepList);
    }

	public void RemoveAction(ActionAnimation action)	//从把英雄从list中移除
    {
        // Removes only the first matching entry; the break is required because the loop is
        // iterating the same list.
        foreach(ActionAnimation item in allActionList)
        {
			if(item == action)
			{
				allActionList.Remove(item);
				break;
			}
        }
    }

	//添加英雄到战斗
	public void AddHero(BattleHeroInfo battleHeroInfo, Action<ActionAnimation> loadCompleteAction, bool isCopy = false)
	{
		// Each call adds a new FightHeroActionLoadProxy to this scene's object, which loads the
		// hero at the computed position and rotation under FightResParent and passes the result to
		// loadCompleteAction.
		GameObjectModel gameObjectModel = GetGameObjectModel(battleHeroInfo, isCopy);
		
		GameObject rotateTarget = GetRotateTarget(battleHeroInfo.Index - 1, battleHeroInfo.TeamID);
		
		FightHeroActionLoadProxy fightHeroActionLoadProxy = gameObject.AddComponent<FightHeroActionLoadProxy>();
		fightHeroActionLoadProxy.AddHero(gameObjectModel, loadCompleteAction, rotateTarget, FightResParent.transform);
	}
	
	//添加英雄到战斗
	public void AddHero(BattleHeroInfo battleHeroInfo, GameObject go, bool isCopy = false)
	{
		// Same setup as the other overload, but hands an existing GameObject to the proxy instead
		// of a completion callback.
		GameObjectModel gameObjectModel = GetGameObjectModel(battleHeroInfo, isCopy);
		
		GameObject rotateTarget = GetRotateTarget(battleHeroInfo.Index - 1, battleHeroInfo.TeamID);
		
		FightHeroActionLoadProxy fightHeroActionLoadProxy = gameObject.AddComponent<FightHeroActionLoadProxy>();
		fightHeroActionLoadProxy.AddHero(gameObjectModel, go, rotateTarget, FightResParent.transform);
	}
	//获得英雄模型
	private GameObjectModel GetGameObjectModel(BattleHeroInfo battleHeroInfo, bool isCopy = false)
	{
		// Copies the battle info, sets the spawn position from the 1-based slot, and turns the
		// hero toward its rotate target on the horizontal plane. Example: position (0,0,0) and
		// target (3,2,4) give direction (3,0,4), so the hero turns without tilting. With no rotate
		// target the rotation is left unset.
		GameObjectModel returnValue = new GameObjectModel();
		returnValue.CopyFrom(battleHeroInfo);
		returnValue.isCopy = isCopy;
		returnValue.position = GetAppear(battleHeroInfo.Index, battleHeroInfo.TeamID);
		GameObject rotateTarget = GetRotateTarget(battleHeroInfo.Index - 1, battleHeroInfo.TeamID);
		
		if(rotateTarget != null)
		{
			Vector3 position = rotateTarget.transform.position - returnValue.position;
			position.y = 0f;
			Quaternion rotation = Quaternion.LookRotation(position, Vector3.up);
			returnValue.rotation = rotation;
		}
		
		return returnValue;
	}
	
    /// <summary>
    /// Removes all three listeners this class may have added, quits the fight with false instead of
    /// true, and cancels a pending auto-quit so it cannot fire after the scene is gone.
    /// </summary>
    public void OnDestroy()
    {
        ModuleManager.RemoveEventListener("show", OnShowFight);
		BattleAIManager.RemoveEventListener("battleReward", OnShowBattleResulePanel);
		ModuleManager.RemoveEventListener("show", OnClearAutoQuitBattle);

		SingletonInstance<FightManager>.Instance.Quit(false);
		SetTimeout.Clear(autoQuitBattle);
    }
}
