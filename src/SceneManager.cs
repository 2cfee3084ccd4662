/*
 * A singleton that drives every map change. Load runs the team, activity and repeat checks.
 * StartLoad then records the map and scene being left, loads the new configs, classifies the
 * transition with SetSyncLoadSceneStatus, tells the server and schedules LoadLoadingScene. That
 * call tears down the current map and switches to the Unity level named LoadingScene. The server's
 * reply either rolls those fields back or lets the switch go ahead, and LoadComplete reports the
 * finished load. Setup must run first: it registers the listeners, creates the persistent parent
 * objects and creates makeModObjectList.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using ProtoMsg;

/// <summary>
/// 场景控制管理器
/// </summary>
public class SceneManager : EventDispatcher
{
	private const int campWarMapId = 500;
	/// <summary>
	/// The integer values go to the server as change_type, and a server-supplied change_type is
	/// cast back to this enum, so the numbers must stay as they are.
	/// </summary>
	public enum SyncLoadSceneStatus
	{
		NullToNull = -1,
		MapToMap = 0,
		BattleToMap = 1,
		IS_FIRST_LOAD = 2,
		MapToBattle = 3,
		MapToFuben = 4,
		FubenToMap = 5,
		MapToMapByTeam = 6,
	}

	/// <summary>
	/// Set when the server rejects a change to map 500; LoadComplete consumes it once and shows the
	/// camp-war tip after the next finished load.
	/// </summary>
	private bool map500Tips = false;
	
	#region 单例
	/// <summary>
	/// Created on first access, but the listeners, parent objects and makeModObjectList come from
	/// Setup, not from the constructor.
	/// </summary>
	private static SceneManager instance;
	public static SceneManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SceneManager();
			}

			return instance;
		}
	}
	#endregion
	
    /// <summary>
    /// Only disables the main content camera and destroys nothing; a missing Scene or camera makes
    /// this a no-op, and ShowAll mirrors it.
    /// </summary>
    public void HideAll( )
    {
        if (Scene != null && Scene.ContentMainCamera != null)
        {
            Scene.ContentMainCamera.enabled = false;
        }
    }

    public void ShowAll()
    {
        if (Scene != null && Scene.ContentMainCamera != null)
        {
            Scene.ContentMainCamera.enabled = true;
        }
    }

	/// <summary>
	/// 当前异步加载类型
	/// </summary>
	private SyncLoadSceneStatus syncLoadSceneStatusType;

	public SyncLoadSceneStatus SyncLoadSceneStatusType
	{
		get { return syncLoadSceneStatusType; }
	}

	/// <summary>
	/// -1 means no server-forced type. It is set from stNotifyChangeScene_SC and reset by
	/// SetSyncLoadSceneStatus, so a forced type applies to one classification only.
	/// </summary>
	int changeSceneTypeByServer = -1;

	/// <summary>
	/// Carried from one load to the next: set when entering a battle from a processType 6 map, so
	/// the following battle-to-city load is classified FubenToMap instead of BattleToMap.
	/// </summary>
	private bool isBattleComingFromFuben;

	public GameObject DynamicObjectsParent;
	public GameObject BuildParent;
	public GameObject PlayerParent;
	public GameObject MapTriggerParent;
	public GameObject NpcParent;
	public GameObject AnimationParent;

	/// <summary>
	/// 正在切换场景中
	/// </summary>
	private bool _isStartLoading = false;
	/// <summary>
	/// True from StartLoad until LoadComplete, or until a rejected change request resets it.
	/// </summary>
	public bool IsStartLoading
	{
		get { return _isStartLoading; }
		set { _isStartLoading = value; }
	}

	/// <summary>
	/// While true, the next StartLoad sends the one-time post-login requests and
	/// SetSyncLoadSceneStatus forces IS_FIRST_LOAD; LoadComplete clears it.
	/// </summary>
	private bool _isFirstInCity = false;
	public bool IsFirstInCity
    {
		get { return _isFirstInCity; }
		set { _isFirstInCity = value; }
	}

	private MapConf _mapConf;

	public MapConf MapConf
	{
		get { return _mapConf; }
		set { _mapConf = value; }
	}

	/// <summary>
	/// Yields 0 when the map has no config, while SetSyncLoadSceneStatus uses -1 for the same case.
	/// </summary>
	public int ProcessType
	{
		get
		{
			if (MapConf == null)
			{
				return 0;
			}

			return MapConf.processType;
		}
	}

	private MapElementConf _mapElementConf;

    public MapElementConf MapElementConf
	{
		get { return _mapElementConf; }
		set { _mapElementConf = value; }
	}

	private Scene _scene = null;

	public Scene Scene
	{
		get { return _scene; }
        set { _scene = value; }
	}

	/// <summary>
	/// 地图对象
	/// </summary>
	private MapScene _mapScene = null;

	public MapScene MapScene
	{
		get { return _mapScene; }
		set { _mapScene = value; }
	}

    private int _mapID = 0;

    public int MapID
	{
		get { return _mapID; }
	}

	/// <summary>
	/// _lastCityMapID changes only when leaving a cacheable city map (see IsNeedCacheMap), whereas
	/// _lastMapId is the map before every StartLoad and is the value restored on a rejected
	/// request.
	/// </summary>
	private int _lastCityMapID;
	private int _lastMapId;

	/// <summary>
	/// 修改后的地图资源ID
	/// </summary>
	public int MapResId
	{
		// Falls back to the map id when there is no config or resId is 0. For example, map 12 with
		// resId 0 yields 12, and with resId 30 yields 30.
		get
		{
			if (_mapConf != null)
			{
				return _mapConf.resId != 0 ? _mapConf.resId : _mapID; // 修改为后台可以配置的id
			}

			return _mapID;
		}
	}

	/// <summary>
	/// 地图光照贴图资源ID
	/// </summary>
	public int MapLightMapResId
	{
		// Same fallback as MapResId, but on lightMapResId, so a map can share a lightmap with
		// another map while keeping its own resources.
		get
		{
			if (_mapConf != null)
			{
				return _mapConf.lightMapResId != 0 ? _mapConf.lightMapResId : _mapID;
			}

			return _mapID;
		}
	}

	/// <summary>
	/// 舞台类型
	/// </summary>
	private SceneEnum _sceneType;

	private SceneEnum _lastSceneType;

	public SceneEnum SceneType
	{
		get { return _sceneType; }
	}

	public int BgMusic
	{
		// Battle scenes take precedence over any config; the fixed fallback is used only outside
		// battle when the map has no config.
		get
		{
			if (SceneType == SceneEnum.BATTLE)
			{
				return 103001;
			}
			else
			{
				if (_mapConf != null)
				{
					return _mapConf.mapMusic;
				}
			}

			return 102001;
		}
	}

	#region 构成场景
	public void Setup()
	{
        ProtoManager.AddMsgListener<stRetChangeScene_SC>(onChangeSceneResult);
        ProtoManager.AddMsgListener<stNotifyChangeScene_SC>(onChangeSceneByServer);

        makeModObjectList = new List<MakeModObject>();
		// DontDestroyOnLoad below keeps this hierarchy alive across the Application.LoadLevel
		// switch made in LoadLoadingScene.
		DynamicObjectsParent = new GameObject();
		DynamicObjectsParent.name = "DynamicObjects";
		BuildParent = new GameObject();
		BuildParent.name = "Build";
		BuildParent.transform.parent = DynamicObjectsParent.transform;
		PlayerParent = new GameObject();
		PlayerParent.name = "Player";
		PlayerParent.transform.parent = DynamicObjectsParent.transform;
		MapTriggerParent = new GameObject();
		MapTriggerParent.name = "MapTrigger";
		MapTriggerParent.transform.parent = DynamicObjectsParent.transform;
		NpcParent = new GameObject();
		NpcParent.name = "Npc";
		NpcParent.transform.parent = DynamicObjectsParent.transform;
		Object.DontDestroyOnLoad(DynamicObjectsParent);
		_sceneType = SceneEnum.NullMap;
        changeSceneTypeByServer = -1;
    }

    private void onChangeSceneByServer(BaseEvent obj)
    {
        ProtoEvent e = (ProtoEvent)obj;
        stNotifyChangeScene_SC data = e.GetData<stNotifyChangeScene_SC>();
        // Stored before Load so that SetSyncLoadSceneStatus uses it and Load's team-member city
        // check lets the change through via IsChangeMapByServer.
        changeSceneTypeByServer = (int)data.change_type;
        Load((int)data.map_id, SceneEnum.CITY);
    }

    private void onChangeSceneResult(BaseEvent obj)
    {
        ProtoEvent e = (ProtoEvent)obj;
        stRetChangeScene_SC data = e.GetData<stRetChangeScene_SC>();

        // A ret of 1 is a rejection: the pending switch is cancelled, and the map id, scene type
        // and configs that StartLoad overwrote are restored from the previous map.
        if (data.ret == 1)
        {
            if (data.map_id == 500)
            {
                map500Tips = true;
            }

            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请求切换地图失败 ") + data.map_id, 1.5f);
            _isStartLoading = false;
            LoadingBarPanel.Instance.Hide();

            // Stops the 3-second timer started in StartLoad, so the loading scene is not entered
            // after the rollback.
            SetTimeout.Clear(LoadLoadingScene);
            _mapID = _lastMapId;
            _sceneType = _lastSceneType;
            _mapConf = SingletonInstance<ConfigManager>.Instance.mapConfMap.ContainsKey(_mapID) ? SingletonInstance<ConfigManager>.Instance.mapConfMap[_mapID] : null;
            _mapElementConf = SingletonInstance<ConfigManager>.Instance.mapElementConfMap.ContainsKey(_mapID) ? SingletonInstance<ConfigManager>.Instance.mapElementConfMap[_mapID] : null;
        }
        else
        {
            // On success while assets are still loading, this only logs; LoadLoadingScene itself
            // does nothing until SceneAssetsManager.isLoading is false.
            if (SceneAssetsManager.isLoading)
            {
                if (Global.IsDebug)
                {
                    Debug.Log(LanguageXml.GetLanguage("服务器通知加载新地图失败，正在加载地图中...") + data.map_id + " , " + syncLoadSceneStatusType);
                }
            }

            LoadLoadingScene();
        }
    }

    /// <summary>
    /// Can be reached from the next-frame callback, the 3-second timer and the server reply. Each
    /// call does nothing while assets are loading; a call that finds loading idle clears the timer,
    /// clears the map and loads the LoadingScene level.
    /// </summary>
    private void LoadLoadingScene()
    {
        if (!SceneAssetsManager.isLoading)
        {
            SetTimeout.Clear(LoadLoadingScene);
            ClearMap();
            Application.LoadLevel("LoadingScene");
        }
    }

	/// <summary>
	/// Must run after StartLoad writes _lastMapId, _lastSceneType and _mapConf. Priority is: the
	/// server-forced type, then first login, then a processType 5 or 6 or RECRUIT destination, then
	/// the same kinds of source, then plain city and battle pairs; anything else is NullToNull. For
	/// example, going from a CITY map with processType 0 to a BATTLE map with processType 0 gives
	/// MapToBattle.
	/// </summary>
	private void SetSyncLoadSceneStatus()
	{
        if (changeSceneTypeByServer >= 0)
        {
            // 服务器指定切换类型
            syncLoadSceneStatusType = (SyncLoadSceneStatus)changeSceneTypeByServer;
            changeSceneTypeByServer = -1;
            isBattleComingFromFuben = false;
            return;
        }
        else if(_isFirstInCity)
        {
            // 登录时，强制加载loading界面
            syncLoadSceneStatusType = SyncLoadSceneStatus.IS_FIRST_LOAD;
            isBattleComingFromFuben = false;
            return;
        }

		// A previous map with no config gets processType -1, which matches none of the process
		// checks below.
		var lastMapConfig = !SingletonInstance<ConfigManager>.Instance.mapConfMap.ContainsKey(_lastMapId) ? null : SingletonInstance<ConfigManager>.Instance.mapConfMap[_lastMapId];
		var currentMapConfig = MapConf;

		int _lastMapProcessType = lastMapConfig == null ? -1 : lastMapConfig.processType;
		int _currentMapProcessType = currentMapConfig == null ? -1 : currentMapConfig.processType;

		// These locals shadow the fields of the same name; the fields themselves are not changed
		// here.
		var _lastSceneType = this._lastSceneType;
		var _currentSceneType = this.SceneType;

		if (_currentMapProcessType == MapProcessType.MAP_PROCESS_6 || _currentMapProcessType == MapProcessType.MAP_PROCESS_5 || _currentSceneType == SceneEnum.RECRUIT)
		{
			if (_lastSceneType == SceneEnum.CITY)
			{
				syncLoadSceneStatusType = SyncLoadSceneStatus.MapToFuben;
			}
			else
			{
				syncLoadSceneStatusType = SyncLoadSceneStatus.NullToNull;
			}
		}
		else if (_lastMapProcessType == MapProcessType.MAP_PROCESS_6 || _lastMapProcessType == MapProcessType.MAP_PROCESS_5 || _lastSceneType == SceneEnum.RECRUIT)
		{
			if (_currentSceneType == SceneEnum.CITY)
			{
				syncLoadSceneStatusType = SyncLoadSceneStatus.FubenToMap;
			}
			else
			{
				syncLoadSceneStatusType = SyncLoadSceneStatus.NullToNull;
			}
		}
		else if (_lastSceneType == SceneEnum.CITY && _currentSceneType == SceneEnum.CITY)
		{
			syncLoadSceneStatusType = SyncLoadSceneStatus.MapToMap;
		}
		else if (_lastSceneType == SceneEnum.BATTLE && _currentSceneType == SceneEnum.CITY)
		{
			if (isBattleComingFromFuben)
			{
				syncLoadSceneStatusType = SyncLoadSceneStatus.FubenToMap;
			}
			else
			{
				syncLoadSceneStatusType = SyncLoadSceneStatus.BattleToMap;
			}
		}
		else if (_lastSceneType == SceneEnum.CITY && _currentSceneType == SceneEnum.BATTLE)
		{
			syncLoadSceneStatusType = SyncLoadSceneStatus.MapToBattle;
		}
		else
		{
			syncLoadSceneStatusType = SyncLoadSceneStatus.NullToNull;
		}

		// The early returns above set this to false instead. Here it becomes true only when
		// entering a battle from a processType 6 map.
		isBattleComingFromFuben = (_currentSceneType == SceneEnum.BATTLE && _lastMapProcessType == MapProcessType.MAP_PROCESS_6);
	}

	public bool IsNeedUpdateTaskFromServer
	{
		get
		{
			// True for every status except MapToMap, including first load and NullToNull.
			return syncLoadSceneStatusType != SyncLoadSceneStatus.MapToMap;
		}
	}

    private bool IsChangeMapByServer
    {
        get { return changeSceneTypeByServer >= 0; }
    }

	/// <summary>
	/// 加载地图
	/// </summary>
	/// <param name="newMapID"></param>
	public void Load(int newMapID, SceneEnum newSceneType = SceneEnum.CITY)
	{
		//如果自己正在组队中就不能进入野外  组队中和摇钱树活动中不能进入副本和野外地图
		if(newSceneType == SceneEnum.RECRUIT && PlayerManager.Instance.HeroModel.IsInTeam)
		{
			// Each rejection in Load only shows a popup and returns, so no field changes and no
			// request is sent.
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法进行"), 1.5f);
			return;
		}
		if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动"), 1.5f);
			return;
		}
		// Team members cannot pick a city map themselves, but a change pushed by the server
		// (changeSceneTypeByServer >= 0) passes.
		if (PlayerManager.Instance.HeroPlayer.IsTeamMember && newSceneType == SceneEnum.CITY && !IsChangeMapByServer)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法进行"), 1.5f);
			return;
		}

		if(_mapID == newMapID)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前已在该地图"), 1.5f);
			return;//已经是当前地图
		}

		// 验证队长身份
		if (PlayerManager.Instance.HeroModel != null && PlayerManager.Instance.HeroModel.IsTeamLeader && newSceneType == SceneEnum.CITY)
		{
			// The config map is indexed without a ContainsKey check, so for a team leader going to
			// a city, newMapID needs an entry in mapConfMap.
			var mapConfig = SingletonInstance<ConfigManager>.Instance.mapConfMap[newMapID];
			if (mapConfig != null)
			{
				if (!mapConfig.isAllowTeam)
				{
					// Confirming calls StartLoad directly, skipping the team-member loading check
					// below.
					Alert.Show(LanguageXml.GetLanguage("前往PVP区域会解散组队，是否前往？"), () =>
					{
						StartLoad(newMapID, newSceneType);
					});
					return;
				}
			}
		}

		// A leader on a city map with a member waits for the server's report of that member's
		// loading state. The load goes ahead only if the member is not loading or is loading into
		// the same target map; otherwise tracking stops.
		if (PlayerManager.Instance.HeroModel != null && PlayerManager.Instance.HeroModel.IsTeamLeader && PlayerManager.Instance.HeroModel.teamMemberID > 0 && _sceneType == SceneEnum.CITY)
		{
			var memberId = PlayerManager.Instance.HeroModel.teamMemberID;
			IsRoleInLoading(memberId, (isLoading, targetMapId) =>
			{
				if (isLoading && (int)targetMapId != newMapID)
				{
					// 如果要跳转的地图与队员的地图数值等一致，那么无需等待 
					// 否则 提示需要等待
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("队员正在准备中，请稍等！"), 1.5f);
					PlayerManager.Instance.HeroPlayer.IsTracking = false;
				}
				else
				{
					StartLoad(newMapID, newSceneType);
				}
			});
		}
		else
		{
			// The camp-map confirmation appears only from an ordinary map: not on the first load
			// after login, not from battle or recruit, and not from 145, 501, 502 or one of 136 to
			// 138. Moving between those maps therefore never prompts.
			if (!_isFirstInCity && _sceneType != SceneEnum.BATTLE && _sceneType != SceneEnum.RECRUIT && _mapID != 145 && _mapID != 502 && _mapID != 501 && _mapID != 137 && _mapID != 136 && _mapID != 138) //如果是带选门地图和vip待职的boss室并且 非战斗或招募状态则提示
			{
				if (newMapID == 137 || newMapID == 136 || newMapID == 138) //进入阵营非安全区提醒
				{
					Alert.Show(LanguageXml.GetLanguage("前往阵营区域会开启自由PK模式（25级以上可相互进行PK），是否确定前往？"), () =>
					{
						StartLoad(newMapID, newSceneType);
					});
				} else {
					StartLoad(newMapID, newSceneType);
				}
			}
				
			else
			{
				StartLoad(newMapID, newSceneType);
			}
		}
	}

    /// <summary>
    /// The order here matters: the previous map and scene are recorded and the new configs loaded
    /// before SetSyncLoadSceneStatus reads them, and the loading state goes to the server last with
    /// the new map id.
    /// </summary>
    private void StartLoad(int newMapID, SceneEnum sceneType = SceneEnum.CITY)
    {
		if(DrinkActivityManager.Instance.IsInDrinkArea)
        {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你离开了活动区域，不能继续获得收益"), 1.5f);
        }
		Main.CancelAllLoad();
        // These requests go out only on the first load after login, because LoadComplete then
        // clears _isFirstInCity.
        if (_isFirstInCity)
        {
            BufferManager.SetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE, false);
            FubenManager.Update();
            HeroManager.UpdateList();
            RelationshipManager.Instance.GetFriendList();
            SingletonInstance<RelationManager>.Instance.Setup();
            DrinkActivityManager.Instance.RequestDrinkActivityTime();
            GuideManager.Instance.Setup();
            SDKCode.LoginOKZTGame(); //用于登录平台统计

        }

		// This must run before _mapID and _sceneType are overwritten, because IsNeedCacheMap
		// checks the map being left. Only city maps with a config whose processType is not 5 are
		// remembered, together with the hero position, for BackToCityBy.
		if (IsNeedCacheMap())
		{
			_lastCityMapID = MapID;
			PlayerManager.Instance.SavaHeroPos();
		}

        _lastMapId = MapID;
        _mapID = newMapID;
		_lastSceneType = SceneType;
		_sceneType = sceneType;
        if (SingletonInstance<ConfigManager>.Instance.mapConfMap.ContainsKey(_mapID))
        {
            _mapConf = SingletonInstance<ConfigManager>.Instance.mapConfMap[_mapID];
        }
        else
        {
            _mapConf = null;
        }

        if (SingletonInstance<ConfigManager>.Instance.mapElementConfMap.ContainsKey(_mapID))
        {
            _mapElementConf = SingletonInstance<ConfigManager>.Instance.mapElementConfMap[_mapID];
        }
        else
        {
            _mapElementConf = null;
        }

        SetSyncLoadSceneStatus();
		// Only a battle on a map whose processType is not 6 gets FUBEN_FIGHTING; a processType 6
		// map gets NORMAL even in battle.
		uint loadType = LoadingType.NORMAL;

		if (ProcessType == MapProcessType.MAP_PROCESS_6)
		{
			loadType = LoadingType.NORMAL;
		}
		else if(_sceneType == SceneEnum.BATTLE)
		{
			loadType = LoadingType.FUBEN_FIGHTING;
		}
		else
		{
			loadType = LoadingType.NORMAL;
		}
		LoadingBarPanel.Instance.Show(loadType);
		// First-login and NullToNull loads send no change request, so no reply arrives for them;
		// the next-frame call below moves them on.
		if (syncLoadSceneStatusType != SyncLoadSceneStatus.IS_FIRST_LOAD && syncLoadSceneStatusType != SyncLoadSceneStatus.NullToNull)
		{
			stReqChangeScene_CS msg = new stReqChangeScene_CS();
			msg.map_id = (uint)this._mapID;
			msg.change_type = (uint)syncLoadSceneStatusType;
			ProtoManager.Send(msg);
		}

        // MapToMap, MapToMapByTeam, FubenToMap and BattleToMap wait for the server reply instead
        // of switching next frame, with the 3-second timer below as the other path.
        if (syncLoadSceneStatusType != SyncLoadSceneStatus.MapToMap && syncLoadSceneStatusType != SyncLoadSceneStatus.MapToMapByTeam && syncLoadSceneStatusType != SyncLoadSceneStatus.FubenToMap && syncLoadSceneStatusType != SyncLoadSceneStatus.BattleToMap)
	    {
            Main.RunInNextFrame(() =>
            {
                LoadLoadingScene();
            });
	    }

        SetTimeout.Start(LoadLoadingScene, 3f, true);

		// Tells the server this hero is loading into _mapID; a leader's IsRoleInLoading query
		// reads this state.
		_isStartLoading = true;
		SetHeroLoadingState(_isStartLoading);
    }

    /// <summary>
    /// 加载完成，关闭LoadingPanel等
    /// </summary>
    public void LoadComplete()
    {
		GuideManager.Instance.CheckGuideStep();
		// Sent for every status except NullToNull, so a first-login load reports completion even
		// though StartLoad sent no change request for it.
		if(syncLoadSceneStatusType != SyncLoadSceneStatus.NullToNull)
		{
            ProtoMsg.stLoadSceneOver_CS msg = new ProtoMsg.stLoadSceneOver_CS();
			msg.map_id = (uint)_mapID;
			msg.change_type = (uint)syncLoadSceneStatusType;
			ProtoManager.Send(msg);
		}
		if (syncLoadSceneStatusType== SyncLoadSceneStatus.BattleToMap)
		{
			CampTuiController.Instance.CanmpJoinBattle(null);
		}

		// Clears the hero's loading flag on the server, so a leader querying this hero no longer
		// sees it as loading.
		_isStartLoading = false;
      
		SetHeroLoadingState(_isStartLoading);

        if(map500Tips)
        {
            map500Tips = false;
            CampWarManager.Instance.showMap500Tips();

        }
        
        if (_isFirstInCity)
        {
            _isFirstInCity = false;
        }

	    if (SceneType == SceneEnum.CITY)
	    {
	        PaopaoManager.Instance.ShowList();
	    }
    }

    /// <summary>
    /// 是否需要保存地图数据
    /// </summary>
    /// <returns></returns>
    public bool IsNeedCacheMap()
    {
        // Reads the current fields, so it only describes the map being left when called before
        // StartLoad switches them.
        return SceneType == SceneEnum.CITY && MapConf != null && !(MapConf.processType == MapProcessType.MAP_PROCESS_5);
    }

    public void ClearMap()
    {
        // Empties the managers and UI of the current map but leaves the DynamicObjects hierarchy
        // in place; actor coordinates are zeroed so no position carries into the next map.
        PopManager.Instance.Reset();
        if (Scene != null)
        {
            Scene.enabled = false;
        }

        if (Global.ActorInfo != null)
        {
            Global.ActorInfo.x = 0;
            Global.ActorInfo.y = 0;
            Global.ActorInfo.z = 0;
        }
        Toolbar.Instance.Hide();
        ModuleManager.Clear();
		ModuleManager.HideAll();

        makeModObjectList.Clear();

        NpcManager.Instance.Clear();
        PlayerManager.Instance.Clear();
        BuildManager.Instance.Clear();
        SingletonInstance<WaypointManager>.Instance.Clear();
        TextureLoader.ClearCacheTexture();

        GuideManager.Instance.HideFuncTipsGuide();
    }

	public void Clear()
	{
        // Unlike ClearMap, this also drops pending member-loading callbacks and zeroes the map
        // ids, so the next Load of any map is not rejected as the current one.
        ProtoManager.RemoveAllMsgListener<ProtoMsg.stGetUserLoadState_CSC>(new System.Action<BaseEvent>(onGetUserLoadState_CSC));

        _isFirstInCity = false;
        _isStartLoading = false;
        isRoleInLoadingMap = null;
        _mapElementConf = null;
        map500Tips = false;
        _mapConf = null;
        _lastCityMapID = 0;
        _lastMapId = 0;
        _mapID = 0;
		ClearMap();
	}
	#endregion

	/// <summary>
	/// 传送回主城
	/// </summary>
	public void BackToCity()
	{
		// If the previous map was processType 6, this returns to it while the fuben is unfinished
		// and otherwise goes to its backToCity map; every other case goes through BackToCityBy.
		if (_lastMapId > 0)//有缓存的地图
		{
			if (SingletonInstance<ConfigManager>.Instance.mapConfMap.ContainsKey(_lastMapId))
			{
				MapConf lastCacheMapConf = SingletonInstance<ConfigManager>.Instance.mapConfMap[_lastMapId];

				if (lastCacheMapConf.processType == MapProcessType.MAP_PROCESS_6)
				{
                    if (!FubenManager.IsFubenComplete())
					{
						Load(_lastMapId);
					}
					else
					{
						Load(lastCacheMapConf.backToCity);
					}
				}
				else
				{
					BackToCityBy();
				}
			}
			else
			{
				BackToCityBy();
			}
		}
		else//没有缓存的城市地图
		{
			BackToCityBy();
		}
	}
	public void BackToLinkCity(){
		// The current map must have an entry in mapConfMap, since it is indexed directly.
		MapConf currentConf = SingletonInstance<ConfigManager>.Instance.mapConfMap[_mapID];
		Load(currentConf.backToCity);
	}
	private void BackToCityBy()
	{
		// Prefers the last remembered city map, otherwise the actor's own map id; Load still
		// rejects either if it equals the current map.
		if (_lastCityMapID > 0)
		{
			Load(_lastCityMapID);
		}
		else
		{
			Load((int)Global.ActorInfo.MapID);
		}
	}


	/// <summary>
	/// 物体修改对象序列表
	/// </summary>
	private List<MakeModObject> makeModObjectList;
	#region 属性
	public void AddMegaModifyObject(MakeModObject makeModObject)
	{
		// Appends without a duplicate check; the list is created in Setup and emptied by ClearMap.
		makeModObjectList.Add(makeModObject);
	}

	public List<MakeModObject> MakeModObjectList
	{
		get { return makeModObjectList; }
		set { makeModObjectList = value; }
	}

	/// <summary>
	/// 判断新的光照贴图是否跟当前的一样
	/// </summary>
	/// <param name="oldId">当前光照贴图ID</param>
	public bool CheckNewLightMapRepeat(string oldId)
	{
		// The ids are compared as decimal strings, so "012" would not match 12.
		return MapLightMapResId.ToString() == oldId;
	}

	/// <summary>
	/// 判断新的地图数据是否有当前Build
	/// </summary>
	/// <returns></returns>
	public bool CheckNewMapContainsBuild(int oldId)
	{
		// Returns false when the new map has no element config or no build nodes; otherwise it
		// does a linear search for the id.
		if(this._mapElementConf == null) {
			return false;
		}

		if(this._mapElementConf.buildNodes != null)
		{
			foreach(BuildNode item in this._mapElementConf.buildNodes)
			{
				if (item.id == oldId)
				{
					return true;
				}
			}
		}

		return false;
	}

    /// <summary>
    /// 判断新的地图资源是否跟当前地图一样
    /// </summary>
    /// <param name="id">当前地图资源ID</param>
    /// <returns></returns>
    public bool CheckNewMapRepeat(string id)
    {
        return MapResId.ToString() == id;
    }

	/// <summary>
	/// 判断新的地图所用的寻路数据是跟当前一样
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public bool CheckNewAstarDataRepeat(string id)
	{
		// Pathfinding data shares the map resource id, so this gives the same result as
		// CheckNewMapRepeat.
		return MapResId.ToString() == id;
	}

	#endregion

	public bool CheckIsBattleComingFromFuben(int fubenId)
	{
		bool isBattleComingFromFuben = false;
		// Resolves the fuben to its monster, then the monster to its map, and reports whether that
		// map is processType 6; a map without a config gives false. It does not touch the
		// isBattleComingFromFuben field.
		var targetMonsterId = FubenManager.GetMonsterIdByFubenId(fubenId);
		var targetMapId = NpcManager.Instance.GetTargetMapId(targetMonsterId);
		if (SingletonInstance<ConfigManager>.Instance.mapConfMap.ContainsKey(targetMapId))
		{
			var mapConf = SingletonInstance<ConfigManager>.Instance.mapConfMap[targetMapId];
			isBattleComingFromFuben = (mapConf.processType == MapProcessType.MAP_PROCESS_6);
		}

		return isBattleComingFromFuben;
	}

	/// <summary>
	/// 是否在阵营自己的地图上
	/// </summary>
	public bool IsInSelfCampMap
	{
		// Camp 1 pairs with map 137 and camp 2 with map 136; any other camp or map yields false.
		get { return (Global.ActorInfo.campId == 1 && MapID == 137) || (Global.ActorInfo.campId == 2 && MapID == 136); }
	}

	public int GetInteractiveLayer()
	{
		return LayerMask.NameToLayer(LayerConst.Interactive.ToString());
	}

	/// <summary>
	/// Holds pending callbacks per user id; repeated requests for one user combine into a single
	/// multicast delegate answered by one reply.
	/// </summary>
	private Dictionary<ulong, System.Action<bool, uint>> isRoleInLoadingMap;

	/// <summary>
	/// 判定是否在Loading界面和其跳转场景
	/// </summary>
	/// <param name="isRoleInLoading">bool: 判定结果（true： 在Loading界面; false: 不在Loading界面); 
	/// uint: 当关闭Loading界面时，表示目标场景mapId
	/// </param>
	public void IsRoleInLoading(ulong userId, System.Action<bool, uint> isRoleInLoading)
	{
		if (isRoleInLoadingMap == null)
		{
			isRoleInLoadingMap = new Dictionary<ulong, System.Action<bool, uint>>();
		}
		System.Action<bool, uint> action = null;
		// A repeat request for a user already awaiting an answer only adds its callback, and no
		// second message is sent.
		if (isRoleInLoadingMap.ContainsKey(userId))
		{
			action = isRoleInLoadingMap[userId];
			action += isRoleInLoading;
			isRoleInLoadingMap[userId] = action;
		}
		else
		{
			// The handler removes this listener on its first reply, so a request for a new user
			// registers it again.
			ProtoManager.AddMsgListener<ProtoMsg.stGetUserLoadState_CSC>(onGetUserLoadState_CSC);
			ProtoMsg.stGetUserLoadState_CSC msg = new ProtoMsg.stGetUserLoadState_CSC();
			msg.charid = userId;
			ProtoManager.Send(msg);

			action = isRoleInLoading;
			isRoleInLoadingMap.Add(userId, action);
		}
	}

	private void SetHeroLoadingState(bool isInLoading)
	{
		if (Global.ActorInfo != null)
		{
			ProtoMsg.stSetUserLoadState_CS msg = new ProtoMsg.stSetUserLoadState_CS();
			msg.charid = Global.ActorInfo.UserID;
			msg.loadflag = isInLoading;
			msg.mapid = (uint)_mapID;
			ProtoManager.Send(msg);
		}
	}

	private void onGetUserLoadState_CSC(BaseEvent obj)
	{
		// The callbacks are removed from the dictionary before they are invoked, so a callback can
		// start a fresh query for the same user.
		ProtoManager.RemoveMsgListener<ProtoMsg.stGetUserLoadState_CSC>(onGetUserLoadState_CSC);
		if (isRoleInLoadingMap != null)
		{
			ProtoEvent e = obj as ProtoEvent;
			ProtoMsg.stGetUserLoadState_CSC msg = e.GetData<ProtoMsg.stGetUserLoadState_CSC>();
			if (isRoleInLoadingMap.ContainsKey(msg.charid))
			{
				System.Action<bool, uint> action = isRoleInLoadingMap[msg.charid];
				isRoleInLoadingMap.Remove(msg.charid);
				action.Invoke(msg.loadflag, msg.mapid);
				action = null;
			}			
		}
	}
}
