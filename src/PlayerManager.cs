/*
 * Keeps the client-side roster of roles in a city scene: the local hero plus the other users the
 * server reports. Server user-list replies update roles already present, queue unseen users in a
 * waiting list, or remove users. A per-frame callback turns queued entries into hidden roles one
 * at a time, spacing them by a frame gap and holding off while the scene loads, before the hero is
 * ready, or at low quality with too many roles. Move-sync messages make other roles walk, and the
 * hero's own moves go out through one reused message. Setup must run before AddHero, which builds
 * the hero from Global.ActorInfo; Clear destroys every role and resets the pacing state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class PlayerManager : EventDispatcher
{
    /// <summary>
    /// Compared against Info.Online: 0 means the role is offline, 1 means it is online.
    /// </summary>
    public enum PlayerType
    {
        offline_player = 0,
        online_player = 1,
    }

    /// <summary>
    /// Matched against the rtype of a user-info reply. init, add and update all take the same
    /// update-or-queue path, and remove deletes the listed users.
    /// </summary>
    private enum SyncPlayerEnum
    {
        init = 0,
        add = 1,
        remove = 2,
        update = 3,
    }
        

    /// <summary>
    /// Creates every list and the hero objects that the handlers and AddHero dereference, so it
    /// must run before any message arrives. The final ClearPlayerPrefs discards any hero position
    /// saved before this call, so that position is never restored.
    /// </summary>
    public void Setup()
    {
        ProtoManager.AddMsgListener<stRetSceneUserInfo_SC>(OnGetPlayerList);
        ProtoManager.AddMsgListener<stRetSceneUserError_SC>(OnGetPlayerListError);
        ProtoManager.AddMsgListener<stSyncSceneUserMove_CSC>(OnSyncPlayerMove);
        ProtoManager.AddMsgListener<stRetSceneUserBatchSub_SC>(OnRemovePlayers);

        SocketManager.AddCmdListener((uint)Command.SC_SCENE_REFRESHMONEY, OnUpdateHeroInfo);

        waitingAddToSceneList = new List<stSceneUserInfo>();
        stSyncSceneUserMove_CSC = new stSyncSceneUserMove_CSC();
        cacheFollowPointList = new List<CacheTeamLeaderTransform>();
        playerList = new List<Role>();
        heroPlayer = new Hero();
        heroModel = new MapObjectInfo();
        syncPlayerMoveVec = Vector3.zero;
        ClearPlayerPrefs();
    }

    /// <summary>
    /// Resets the aura only on roles that have the money-tree aura. The hero is included once
    /// AddHero has put it in playerList.
    /// </summary>
    public void ClearMoneyTreeStatus()
    {
        foreach (Role player in playerList)
        {
            if (player.Info.AuraFlagType == AuraFlagType.Aura_Money_Tree)
            {
                player.Info.AuraFlagType = AuraFlagType.Aura_None;
            }
        }
    }

    /// <summary>
    /// Clears whatever aura the hero has, not only a party aura.
    /// </summary>
    public void ClearHeroDrinkStatus()
    {
        if (heroPlayer != null)
        {
            heroPlayer.Info.AuraFlagType = AuraFlagType.Aura_None;
        }
    }

    /// <summary>
    /// Only roles with the camp-party aura whose CampType equals campId are reset. The uint and the
    /// int are both promoted to long for the comparison.
    /// </summary>
    public void ClearDrinkStatus(uint campId)
    {
        foreach (Role player in playerList)
        {
            if (player.Info.AuraFlagType == AuraFlagType.Aura_Camp_Party && player.Info.CampType == campId)
            {
                player.Info.AuraFlagType = AuraFlagType.Aura_None;
            }
        }
    }

    public void ClearHeroPlayer()
    {
        heroPlayer.ClearStatsAndDestroy();
    }

    /// <summary>
    /// Marks every role offline (0) without removing any. After an init reply, roles the server did
    /// not report back as online stay at 0, and CheckPlayerAlreadyOfflineWhenReconnect removes
    /// them.
    /// </summary>
    public void ClearStats()
    {
        heroPlayer.ClearStats();
        foreach (Role player in playerList)
        {
            player.Info.Online = 0;
        }
    }

    /// <summary>
    /// Reads the raw buffer straight into Global.ActorInfo. That data is copied onto the hero only
    /// in a map scene that is not loading, but the toolbar refresh runs whenever ActorInfo exists.
    /// </summary>
    private void OnUpdateHeroInfo(BaseEvent obj)
    {
        if (Global.ActorInfo != null)
        {
            SocketEvent gameEvent = (SocketEvent)obj;
            IByteBuffer data = gameEvent.Data;

            Global.ActorInfo.Read(data);

            if (SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading)
            {
                UpdateHero(heroPlayer.Info);
            }

            Toolbar.Instance.UpdateBaseResource();
        }
    }

    /// <summary>
    /// GetPlayerBy is called without the waiting flag, so users still queued and roles that are
    /// offline ignore the move. The destination is written into the shared syncPlayerMoveVec field.
    /// </summary>
    private void OnSyncPlayerMove(BaseEvent obj)
    {
        ProtoEvent pe = (ProtoEvent)obj;
        stSyncSceneUserMove_CSC protoData = pe.GetData<stSyncSceneUserMove_CSC>();
        Role player = GetPlayerBy(protoData.charid);
        if (player != null && player.Info.Online == 1)
        {
            syncPlayerMoveVec.x = protoData.destx;
            syncPlayerMoveVec.y = protoData.desty;
            syncPlayerMoveVec.z = protoData.destz;

            // The role walks only when it has a transform, is not a team member and is not already
            // at the destination (distance above 0).
            if (player.Transform != null && Vector3.Distance(syncPlayerMoveVec, player.Transform.position) > 0f && !player.IsTeamMember)
            {
                player.WalkBy(syncPlayerMoveVec);
            }
        }
    }

    /// <summary>
    /// The message's own charid list is handed over, and RemovePlayer empties it as it goes.
    /// </summary>
    private void OnRemovePlayers(BaseEvent be)
    {
        ProtoEvent pe = (ProtoEvent)be;
        stRetSceneUserBatchSub_SC retSceneUserBatchSub_SC = pe.GetData<stRetSceneUserBatchSub_SC>();

        List<ulong> removePlayerList = retSceneUserBatchSub_SC.charid;
        RemovePlayer(removePlayerList);
    }

    /// <summary>
    /// Overwrites all fields of the single stored message on each call, so only the latest
    /// destination goes out, tagged with the hero's UserID.
    /// </summary>
    public void SyncHeroMove(float x , float y , float z)
    {
        stSyncSceneUserMove_CSC.charid = heroPlayer.Info.UserID; 
        stSyncSceneUserMove_CSC.destx = x;
        stSyncSceneUserMove_CSC.desty = y;
        stSyncSceneUserMove_CSC.destz = z;
        ProtoManager.Send(stSyncSceneUserMove_CSC);
    }

    //---------------------属性-------------------------

    public Hero HeroPlayer
    {
        get { return heroPlayer; }
        set { heroPlayer = value; }
    }

    /// <summary>
    /// Reads heroPlayer.Info rather than the heroModel field; the two are the same object once
    /// AddHero has run.
    /// </summary>
    public MapObjectInfo HeroModel
    {
        get
        {
            return heroPlayer == null ? null : heroPlayer.Info;
        }
    }

    public GameObject Hero
    {
        get { return hero; }
        set { hero = value; }
    }

    public bool IsLevelUpPlaying
    {
        get { return isLevelUpPlaying; }
    }

    //-------------------------跟踪-----------------------
    /// <summary>
    /// 停止挂机
    /// </summary>
    public void StopTracking()
    {
        // Does nothing unless the hero is tracking. Otherwise it stops tracking, drops every
        // target and leaves the hero standing.
        if (heroPlayer != null && heroPlayer.IsTracking)
        {
            heroPlayer.IsTracking = false;
            ClearTrackingTarget();
            heroPlayer.Stand();
        }
    }

    /// <summary>
    /// 清空挂机目标
    /// </summary>
    public void ClearTrackingTarget()
    {
        // Does not check heroPlayer for null.
        heroPlayer.TargetMapObject = null;
        heroPlayer.TargetNpcId = 0;
        heroPlayer.TargetBuildId = 0;
        heroPlayer.TargetMapId = 0;
    }

    /// <summary>
    /// 请求指定地图的玩家列表
    /// </summary>
    public void RequestPlayerList(uint mapId)
    {
        //进入队伍副本准备界面的时候去掉请求场景人物
        if(SceneManager.Instance.SceneType == SceneEnum.CITY && SceneManager.Instance.ProcessType != SceneProcess.TEAM_REDAY && SceneManager.Instance.ProcessType != SceneProcess.TEAM_REDAY_OPPONENT)
        {
            // The request goes out only in a city scene outside both team-ready processes.
            // Otherwise nothing is sent.
            stReqSceneUserInfo_CS stReqSceneUserInfo_CS = new stReqSceneUserInfo_CS();
            stReqSceneUserInfo_CS.map_id = mapId;
            ProtoManager.Send(stReqSceneUserInfo_CS);
        }
    }

    //-------------------------玩家相关-----------------------
    private void OnGetPlayerList(BaseEvent evt)
    {
        // Uses the same guard as RequestPlayerList, so replies that arrive outside a city, or
        // during team-ready, are dropped.
        if (SceneManager.Instance.SceneType == SceneEnum.CITY && SceneManager.Instance.ProcessType != SceneProcess.TEAM_REDAY_OPPONENT && SceneManager.Instance.ProcessType != SceneProcess.TEAM_REDAY)
        {
            ProtoEvent pe = (ProtoEvent)evt;
            stRetSceneUserInfo_SC stReqSceneUserInfo = pe.GetData<stRetSceneUserInfo_SC>();

            if (stReqSceneUserInfo.rtype == (int)SyncPlayerEnum.init
                || stReqSceneUserInfo.rtype == (int)SyncPlayerEnum.add
                || stReqSceneUserInfo.rtype == (int)SyncPlayerEnum.update)
            {
                // This overload consumes suinfo entry by entry, leaving the list empty.
                AddPlayerByFrame(stReqSceneUserInfo);
            }
            else if (stReqSceneUserInfo.rtype == (int)SyncPlayerEnum.remove)
            {
                // A remove reply carries full user entries; only their charids are needed.
                List<ulong> removePlayerList = new List<ulong>();
                for (int i = 0; i < stReqSceneUserInfo.suinfo.Count; i++)
                {
                    stSceneUserInfo suInfo = stReqSceneUserInfo.suinfo[i];
                    removePlayerList.Add(suInfo.charid);
                }
                RemovePlayer(removePlayerList);
            }


            if (stReqSceneUserInfo.rtype == (int)SyncPlayerEnum.init)
            {
                // Runs after the update pass, so roles the init reply refreshed already hold their
                // new Online value.
                CheckPlayerAlreadyOfflineWhenReconnect();

                // 数据已经加载完成，通知UI刷新地图人物信息
                PlayerManager.Instance.DispatchEvent(new SceneEvent("addPlayerALL", null, stReqSceneUserInfo));
            }
        }
    }

    /// <summary>
    /// 检查玩家是否已经提前离开，并删除
    /// </summary>
    private void CheckPlayerAlreadyOfflineWhenReconnect()
    {
        // Skipped in the SIMPLEICITY process. Elsewhere, every role whose Online is 0 is removed
        // in one batch.
        if (SceneManager.Instance.SceneType == SceneEnum.CITY && SceneManager.Instance.ProcessType != SceneProcess.SIMPLEICITY)
        {
            List<ulong> removePlayerList = new List<ulong>();
            for (int i = 0; i < playerList.Count; i++)
            {
                Role role = playerList[i];
                if (role.Info.Online == (int)PlayerType.offline_player)
                {
                    removePlayerList.Add(role.Info.UserID);
                }
            }
            RemovePlayer(removePlayerList);
        }
    }

    /// <summary>
    /// 更新人物
    /// </summary>
    /// <param name="stReqSceneUserInfo"></param>
    private void AddPlayerByFrame(stRetSceneUserInfo_SC stReqSceneUserInfo)
    {
        // Pops entries from the front until the list is empty. A role that already exists is
        // updated in place; this path sets Online and Name but not guild logo, guild name or
        // relationship, which AddPlayer sets.
        while (stReqSceneUserInfo.suinfo.Count > 0)
        {
            stSceneUserInfo suInfo = stReqSceneUserInfo.suinfo[0];
            stReqSceneUserInfo.suinfo.RemoveAt(0);

            Role player = this.GetPlayerBy(suInfo.charid);

            //更新
            if (player != null)
            {
                player.Info.RebornTime = suInfo.reborn_time_left;   // 复活剩余时间
                player.Info.GuildID = suInfo.guild_id;
                player.Info.lv = suInfo.level;
                player.Info.UsStatus = (int)suInfo.ustatus;
                player.Info.IsDead = suInfo.isdead;
                player.Info.CampType = (int)suInfo.camp_id;
                player.Info.Camp_battle_status = suInfo.camp_battle_status;
                player.Info.Online = suInfo.online;
                player.Info.MapEntryType = suInfo.map_entry_type;
                player.Info.QuickFight = suInfo.quick_fight;
                player.Info.AuraFlagType = suInfo.aura_type;
                player.Info.TitleId = (int)suInfo.title_id;
                player.Info.Gb_combo = (int)suInfo.gb_winsteak;
                player.Info.VipLevel = suInfo.viplv;
                player.Info.Name = suInfo.name;
                PlayerManager.Instance.DispatchEvent(new SceneEvent("updateState", null, suInfo));
            }
            else
            {
                // For an unseen id, a queued entry with the same charid is overwritten with the
                // newer data, so the queue holds at most one entry per user. The "addPlayer" event
                // fires only the first time that user is queued.
                bool replace = false;
                for (int i = 0; i < waitingAddToSceneList.Count; i++)
                {
                    stSceneUserInfo userInfo = waitingAddToSceneList[i];
                    if (userInfo.charid == suInfo.charid)
                    {
                        waitingAddToSceneList[i] = suInfo;
                        replace = true;
                        break;
                    }
                }
                if (!replace)
                {
                    waitingAddToSceneList.Add(suInfo);
                    PlayerManager.Instance.DispatchEvent(new SceneEvent("addPlayer", null, suInfo));
                }
            }
        }

        // Starts the per-frame creation if it is not already running.
        CheckAddPlayer();
    }

    /// <summary>
    /// isAddPlayering keeps the callback from being registered twice. This check excludes only
    /// TEAM_REDAY_OPPONENT, not TEAM_REDAY.
    /// </summary>
    private void CheckAddPlayer()
    {
        if (SceneManager.Instance.SceneType == SceneEnum.CITY && SceneManager.Instance.ProcessType != SceneProcess.TEAM_REDAY_OPPONENT && !isAddPlayering)
        {
            Main.RunInUpdate(AddPlayerByFrame);
            isAddPlayering = true;
        }
    }



    /// <summary>
    /// Consumes the given list. An id still waiting is just dropped from the queue, so no role is
    /// ever made for it. Otherwise an existing role is taken out of playerList and destroyed.
    /// "removePlayer" is dispatched for every id, even one found nowhere.
    /// </summary>
    private void RemovePlayer(List<ulong> removePlayerList)
    {
        while (removePlayerList.Count > 0)
        {
            ulong id = removePlayerList[0];
            bool foundinWaitingAddToSceneList = false;
            for (int i = 0; i < waitingAddToSceneList.Count; i++)
            {
                stSceneUserInfo userInfo = waitingAddToSceneList[i];
                if (userInfo.charid == id)
                {
                    waitingAddToSceneList.RemoveAt(i);
                    foundinWaitingAddToSceneList = true;
                    break;
                }
            }
            if (!foundinWaitingAddToSceneList)
            {
                Role role = GetPlayerBy(id);
                if (role != null)
                {
                    foundinWaitingAddToSceneList = true;
                    playerList.Remove(role);
                    role.Destroy();
                }
            }
            removePlayerList.RemoveAt(0);

            //通知客户端移除玩家
            PlayerManager.Instance.DispatchEvent(new SceneEvent("removePlayer", null, id));
        }
    }

    /// <summary>
    /// 添加玩家
    /// </summary>
    private void AddPlayerByFrame()
    {
        // Per-frame worker registered through Main.RunInUpdate. currentFrame starts at -10 and
        // counts up before the check, so with a gap of 15 the first user appears on the 25th call.
        // After each creation the count resets to 0, and the next user needs 15 more calls.
        currentFrame++;
        
        if (waitingAddToSceneList.Count > 0)
        {
            // Waits while a scene is loading, until AddHero has marked the hero ready, and while
            // the quality limit is reached. HidePlayer sets the gap to int.MaxValue, which holds
            // creation back.
            if (currentFrame >= addPlayerGap && !SceneManager.Instance.IsStartLoading && heroPlayer.IsReady && IsCanAddPlayerByFps())
            {
                stSceneUserInfo suInfo = waitingAddToSceneList[0];
                AddPlayer(suInfo);
                waitingAddToSceneList.RemoveAt(0);
                currentFrame = 0;
                addPlayerGap = maxAddPlayerGap;
            }
        }
        else
        {
            // With nothing left to create, the callback unregisters itself so that CheckAddPlayer
            // can start it again later.
            Main.CancelRunInUpdate(AddPlayerByFrame);
            isAddPlayering = false;
        }
    }

    /// <summary>
    /// Role cap used only at game quality 0.
    /// </summary>
    static int maxPlayerWhenFpsLow = 15;
    static int maxPlayer = 30;

    /// <summary>
    /// At quality 0, creation is blocked once playerList holds more than 15 roles, the hero
    /// included. With 15 roles one more is added; at 16 the queue waits. Other quality levels have
    /// no cap here.
    /// </summary>
    private bool IsCanAddPlayerByFps()
    {
        if (SettingManager.Instance.GameQuality == 0 && playerList.Count > maxPlayerWhenFpsLow)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Logs only when Global.IsDebug is set. Error codes other than the two shown are ignored.
    /// </summary>
    private void OnGetPlayerListError(BaseEvent evt)
    {
        if (Global.IsDebug)
        {
            ProtoEvent pe = (ProtoEvent)evt;
            stRetSceneUserError_SC stRetSceneUserError = pe.GetData<stRetSceneUserError_SC>();

            if (stRetSceneUserError.ret_code == SU_E_TYPE.SU_E_TYPE_PARAM)
            {
                Debug.Log(LanguageXml.GetLanguage("参数错误"));
            }
            else if (stRetSceneUserError.ret_code == SU_E_TYPE.SU_E_TYPE_SYS)
            {
                Debug.Log(LanguageXml.GetLanguage("服务器内部错误"));
            }
        }
    }

    /// <summary>
    /// 根据传入的信息创建玩家
    /// </summary>
    /// <param name="stSceneUserInfo"></param>
    /// <returns></returns>
    private Role AddPlayer(stSceneUserInfo stSceneUserInfo)
    {
        // Updates the role if it already exists. Otherwise it builds a new role from the entry,
        // adds it to playerList and leaves it hidden until ShowPlayer. Callers remove the entry
        // from the waiting list themselves.
        Role player = GetPlayerBy(stSceneUserInfo.charid);

        //更新
        if (player != null)
        {
            player.Info.RebornTime = stSceneUserInfo.reborn_time_left;   // 复活剩余时间
            player.Info.GuildID = stSceneUserInfo.guild_id;
            player.Info.GangLogo = stSceneUserInfo.guild_logo;
            player.Info.GangName = stSceneUserInfo.guild_name;
            player.Info.lv = stSceneUserInfo.level;
            player.Info.IsDead = stSceneUserInfo.isdead;
            player.Info.UsStatus = (int)stSceneUserInfo.ustatus;
            player.Info.CampType = (int)stSceneUserInfo.camp_id;
            player.Info.Camp_battle_status = stSceneUserInfo.camp_battle_status;
            player.Info.MapEntryType = stSceneUserInfo.map_entry_type;
            player.Info.QuickFight = stSceneUserInfo.quick_fight;
            player.Info.AuraFlagType = stSceneUserInfo.aura_type;
            player.Info.TitleId = (int)stSceneUserInfo.title_id;
            player.Info.RelationShipType = RelationManager.Instance.GetRelationShipType(stSceneUserInfo.charid);
            player.Info.Gb_combo = (int)stSceneUserInfo.gb_winsteak;
            player.Info.VipLevel = stSceneUserInfo.viplv;
            player.UpdateRelationShipIcon(player.Info.RelationShipType);
            PlayerManager.Instance.DispatchEvent(new SceneEvent("updateState", null, stSceneUserInfo));
        }
        else
        {
            // 初始化
            MapObjectInfo info = new MapObjectInfo();
            info.RebornTime = stSceneUserInfo.reborn_time_left;   // 复活剩余时间
            info.GuildID = stSceneUserInfo.guild_id;
            info.GangLogo = stSceneUserInfo.guild_logo;
            info.GangName = stSceneUserInfo.guild_name;
            info.lv = stSceneUserInfo.level;
            info.UserID = stSceneUserInfo.charid;
            info.Name = stSceneUserInfo.name;
            info.HeroConf = ConfigManager.Instance.heroConfMap[(int)stSceneUserInfo.baseid];
            info.CampType = (int)stSceneUserInfo.camp_id;
            info.UsStatus = (int)stSceneUserInfo.ustatus;
            info.IsDead = stSceneUserInfo.isdead;
            info.position = new Vector3(stSceneUserInfo.posx, stSceneUserInfo.posy, stSceneUserInfo.posz);
            info.Camp_battle_status = stSceneUserInfo.camp_battle_status;
            // A faceid of 0 keeps the base hero's action resource. Any other value looks up that
            // face's config instead.
            info.ActionResId = stSceneUserInfo.faceid == 0 ? info.HeroConf.actionResId : ConfigManager.Instance.heroConfMap[(int)stSceneUserInfo.faceid].actionResId;
            info.Online = stSceneUserInfo.online;
            info.MapEntryType = stSceneUserInfo.map_entry_type;
            info.QuickFight = stSceneUserInfo.quick_fight;
            info.AuraFlagType = stSceneUserInfo.aura_type;
            info.TitleId = (int)stSceneUserInfo.title_id;
            info.Gb_combo = (int)stSceneUserInfo.gb_winsteak;
            info.VipLevel = stSceneUserInfo.viplv;
            info.RelationShipType = RelationManager.Instance.GetRelationShipType(stSceneUserInfo.charid);
            player = new Role();
            // New roles start with IsNeedCheckDeactiveByDis set to false.
            player.IsNeedCheckDeactiveByDis = false;
            playerList.Add(player);
            player.Info = info;
            player.UpdateRelationShipIcon(player.Info.RelationShipType);
            player.Hide();
        }
        
        return player;
    }

    /// <summary>
    /// The base hero config supplies ActionResId when there is no face change, when the face flag
    /// is set, or during TEAM_REDAY_OPPONENT. Otherwise the changed face's config is used. Nothing
    /// happens without both a model and ActorInfo.
    /// </summary>
    private void UpdateHero(MapObjectInfo heroModel)
    {
        if (heroModel != null && Global.ActorInfo != null)
        {
            heroModel.HeroConf = ConfigManager.Instance.heroConfMap[Global.ActorHeroID];
            if (Global.ActorInfo.HeroChangeFaceId == 0 || Global.ActorInfo.IsShowFace || SceneManager.Instance.ProcessType == SceneProcess.TEAM_REDAY_OPPONENT)
            {
                heroModel.ActionResId = heroModel.HeroConf.actionResId;
            }
            else
            {
                heroModel.ActionResId = ConfigManager.Instance.heroConfMap[Global.ActorInfo.HeroChangeFaceId].actionResId;
            }
            heroModel.lv = Global.ActorInfo.Level;
            heroModel.UserID = Global.ActorInfo.UserID;
            heroModel.CampType = (int)Global.ActorInfo.campId;
            heroModel.Name = Global.ActorInfo.UserName;
            heroModel.sex = (int)Global.ActorInfo.Sex;
            heroModel.VipLevel = Global.ActorInfo.VipLevel;
            heroModel.GangLogo = Global.ActorInfo.GuildFlag;
            heroModel.GangName = Global.ActorInfo.GuildName;
        }
    }

    /// <summary>
    /// 添加主角
    /// </summary>
    public void AddHero()
    {
        // The order matters. The model is filled before being assigned, and IsReady is set here,
        // which AddPlayerByFrame waits on. The hero then joins playerList, so lookups and the
        // quality cap count it. The closing CheckAddPlayer starts creating users queued before the
        // hero was ready.
        UpdateHero(heroModel);
        heroPlayer.Info = heroModel;
        heroPlayer.IsReady = true;

        // A position saved by SavaHeroPos is used only when it was saved on this same map. It is
        // copied back into ActorInfo and then deleted, so it is restored just once.
        if (PlayerPrefs.HasKey("mapId") && PlayerPrefs.GetInt("mapId") == SceneManager.Instance.MapID)
        {
            Vector3 pos = new Vector3(PlayerPrefs.GetFloat("heroX"), PlayerPrefs.GetFloat("heroY"), PlayerPrefs.GetFloat("heroZ"));
            Quaternion rot = new Quaternion(PlayerPrefs.GetFloat("heroRotX"), PlayerPrefs.GetFloat("heroRotY"), PlayerPrefs.GetFloat("heroRotZ"), PlayerPrefs.GetFloat("heroRotW"));
            heroModel.position = pos;
            heroModel.rotation = rot;
            Global.ActorInfo.x = pos.x;
            Global.ActorInfo.y = pos.y;
            Global.ActorInfo.z = pos.z;
            ClearPlayerPrefs();
        }
        else
        {
            heroModel.position = new Vector3(Global.ActorInfo.x, Global.ActorInfo.y, Global.ActorInfo.z);
        }
        
        heroPlayer.Info.Online = (int)PlayerType.online_player;
        playerList.Add(heroPlayer);

        hero = heroPlayer.GameObject;
        heroPlayer.Show();

        HeroManager.AddEventListener(HeroEvent.UPDATE, onCheckHeroUpdate);

        HeroHandbookManager.Instance.UpdateCdTime();

        CheckAddPlayer();
    }

    /// <summary>
    /// Any difference between the hero's level and ActorInfo.Level counts as a level-up.
    /// IsLevelUpPlaying stays true from here until the LEVEL_UP event fires, one frame plus two
    /// seconds later.
    /// </summary>
    private void onCheckHeroUpdate(BaseEvent obj)
    {
        MapObjectInfo info = heroPlayer.Info;
        if (info.lv != Global.ActorInfo.Level)
        {
            // 升级成功
            isLevelUpPlaying = true;
            info.lv = Global.ActorInfo.Level;

            Main.RunInNextFrame(()=> {
                SetTimeout.Start(() => // 两秒后再播放升级
                {
                    isLevelUpPlaying = false;
                    this.DispatchEvent(new ActorEvent(ActorEvent.LEVEL_UP));
                }, 2f);
            });
        }
    }
    
    /// <summary>
    /// Destroys every role in playerList, the hero included, and empties the queue. It resets the
    /// gap to 15 and currentFrame to 0, not the initial -10. The heroPlayer reference and the
    /// transform cache are kept.
    /// </summary>
    public void Clear()
    {
        HeroManager.RemoveEventListener(HeroEvent.UPDATE, onCheckHeroUpdate);
        Main.CancelRunInUpdate(AddPlayerByFrame);
        isAddPlayering = false;
        waitingAddToSceneList.Clear();
        for (int i = 0; i < playerList.Count; i++)
        {
            Role player = playerList[i];
            player.Destroy();
        }
        playerList.Clear();
        hero = null;
        currentFrame = 0;
        maxAddPlayerGap = 15;
        addPlayerGap = maxAddPlayerGap;
    }

    /// <summary>
    /// 保存主角的位置，以便加载场景时赋值
    /// </summary>
    public void SavaHeroPos()
    {
        // Unity's bool conversion is false for a null or destroyed GameObject, so nothing is saved
        // then. The mapId key is what AddHero checks before restoring.
        if (hero)
        {
            int mapId = SceneManager.Instance.MapID;
            Vector3 pos = hero.transform.position;
            Quaternion rot = hero.transform.rotation;
            PlayerPrefs.SetInt("mapId", mapId);
            PlayerPrefs.SetFloat("heroX", pos.x);
            PlayerPrefs.SetFloat("heroY", pos.y);
            PlayerPrefs.SetFloat("heroZ", pos.z);
            PlayerPrefs.SetFloat("heroRotX", rot.x);
            PlayerPrefs.SetFloat("heroRotY", rot.y);
            PlayerPrefs.SetFloat("heroRotZ", rot.z);
            PlayerPrefs.SetFloat("heroRotW", rot.w);
        }
    }

    /// <summary>
    /// 清除保存的位置信息
    /// </summary>
    private void ClearPlayerPrefs()
    {
        // Removes all eight keys written by SavaHeroPos.
        PlayerPrefs.DeleteKey("heroX");      
        PlayerPrefs.DeleteKey("heroY");
        PlayerPrefs.DeleteKey("heroZ");
        PlayerPrefs.DeleteKey("heroRotX");
        PlayerPrefs.DeleteKey("heroRotY");
        PlayerPrefs.DeleteKey("heroRotZ");
        PlayerPrefs.DeleteKey("heroRotW");
        PlayerPrefs.DeleteKey("mapId");
    }

    /// <summary>
    /// Side effect: a match is taken off the queue and created at once through AddPlayer, skipping
    /// the frame gap and the quality cap. The new role is still hidden.
    /// </summary>
    private Role GetPlayerFromWaitingList(ulong id)
    {
        for (int i = 0; i < waitingAddToSceneList.Count; i++)
        {
            stSceneUserInfo userInfo = waitingAddToSceneList[i];
            if (userInfo.charid == id)
            {
                waitingAddToSceneList.RemoveAt(i);
                return AddPlayer(userInfo);
            }
        }
        return null;
    }

    /// <summary>
    /// 获取id对应玩家
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isCheckWaitingList"></param>
    /// <returns></returns>
    public GameObject GetPlayer(ulong id, bool isCheckWaitingList = false)
    {
        // Searches created roles first and returns their GameObject. With isCheckWaitingList set,
        // a queued user is created on the spot.
        foreach (Role player in playerList)
        {
            MapObjectInfo info = player.Info;
            if (info.UserID == id)
            {
                return player.GameObject;
            }
        }

        if (isCheckWaitingList)
        {
            Role role = GetPlayerFromWaitingList(id);
            if (role != null)
            {
                return role.GameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches by comparing the decimal text of charid with the given string.
    /// </summary>
    private Role GetPlayerFromWaitingList(string id)
    {
        for (int i = 0; i < waitingAddToSceneList.Count; i++)
        {
            stSceneUserInfo userInfo = waitingAddToSceneList[i];
            if (userInfo.charid.ToString() == id)
            {
                waitingAddToSceneList.RemoveAt(i);
                return AddPlayer(userInfo);
            }
        }
        return null;
    }

    /// <summary>
    ///  name为人物GameObject名字（user_id）
    /// </summary>
    /// <param name="name"></param>
    /// <param name="isNeedCheckWait"></param>
    /// <returns></returns>
    public Role GetPlayer(string name, bool isNeedCheckWait = false)
    {
        foreach (Role player in playerList)
        {
            // Roles without a live GameObject are skipped. The match is on the GameObject's name.
            if (player.GameObject && player.GameObject.name == name)
            {
                return player;
            }
        }

        if (isNeedCheckWait)
        {
            Role newRole = GetPlayerFromWaitingList(name);
            return newRole;
        }
        return null;
    }

    /// <summary>
    ///  id对应的人物
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isNeedCheckWait"></param>
    /// <returns></returns>
    public Role GetPlayerBy(ulong id, bool isNeedCheckWait = false)
    {
        // Matches on Info.UserID, so it finds a role even before its GameObject exists.
        foreach (Role player in playerList)
        {
            if (player.Info.UserID == id)
            {
                return player;
            }
        }

        if (isNeedCheckWait)
        {
            Role newRole = GetPlayerFromWaitingList(id);
            return newRole;
        }
        return null;
    }

    /// <summary>
    /// Matches by name, not by reference, so any object named like a role's GameObject returns that
    /// role.
    /// </summary>
    public Role GetPlayer(GameObject go)
    {
        foreach (Role player in playerList)
        {
            if (player.GameObject && player.GameObject.name == go.name)
            {
                return player;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the live list, so changes to it change the roster. ClonePlayerList gives a shallow
    /// copy that can be iterated while roles are added or removed.
    /// </summary>
    public List<Role> GetPlayerList()
    {
        return playerList;
    }
    
    public List<Role> ClonePlayerList()
    {
        List<Role> list = new List<Role>();
        foreach (Role player in playerList)
        {
            list.Add(player);  
        }
        return list;
    }

    /// <summary>
    /// Does nothing at all when the settings hide players. The hero is shown only when forced.
    /// Restoring addPlayerGap lets queued users be created again after HidePlayer.
    /// </summary>
    public void ShowPlayer(bool isForce = false)
    {
        if (!SettingManager.Instance.IsHidePlayer)
        {
            if (playerList != null)
            {
                foreach (Role player in playerList)
                {
                    if (!player.IsHero || isForce)
                    {
                        player.Show(isForce);
                    }
                }
            }
            addPlayerGap = maxAddPlayerGap;
        }
    }

    /// <summary>
    /// Keeps the hero, team leaders and team members visible. The int.MaxValue gap stops new roles
    /// from being created until ShowPlayer or SetAddPlayerGap resets it.
    /// </summary>
    public void HidePlayer()
    {
        if (playerList != null)
        {
            foreach (Role player in playerList)
            {
                if (!player.IsHero && !player.IsTeamLeader && !player.IsTeamMember)
                {
                    player.Hide();//除去队长，队伍才能显示
                }
            }
        }
        addPlayerGap = int.MaxValue;
    }

    /// <summary>
    /// The five listed maps always show other players. Every other map leaves the choice to the
    /// settings.
    /// </summary>
    public void CheckShowPlayer()
    {
        if (SceneManager.Instance.MapID == BossXml.UnionBossMapId 
            || SceneManager.Instance.MapID == BossXml.PrivilegeBossMapId 
            || SceneManager.Instance.MapID == BossXml.UltimateBossMapId
            || SceneManager.Instance.MapID == MapIdDefine.BossTowerMap
            || SceneManager.Instance.MapID == MapIdDefine.DevilTowerMap) //工会地图不隐藏别人
        {
            ShowPlayer();
        }
        else
        {
            SettingManager.Instance.CheckIsHidePlayer();
        }
    }

    /// <summary>
    /// The exact inverse of CheckShowPlayer's map test, so players are never hidden on those five
    /// maps.
    /// </summary>
    public void CheckHidePlayer()
    {
        if (SceneManager.Instance.MapID != BossXml.UnionBossMapId
            && SceneManager.Instance.MapID != BossXml.PrivilegeBossMapId
            && SceneManager.Instance.MapID != BossXml.UltimateBossMapId
            && SceneManager.Instance.MapID != MapIdDefine.BossTowerMap
            && SceneManager.Instance.MapID != MapIdDefine.DevilTowerMap)
        {
            HidePlayer();
        }
    }

    /// <summary>
    /// Sets both the stored spacing and the current threshold, so the change takes effect on the
    /// next frame. The default of 15 matches Clear.
    /// </summary>
    public void SetAddPlayerGap(int gap = 15)
    {
        maxAddPlayerGap = gap;
        addPlayerGap = maxAddPlayerGap;
    }

    /// <summary>
    /// 查看指定玩家
    /// </summary>
    /// <param name="userID"></param>
    /// <param name="mapID"></param>
    public void SeekPlayer(ulong userID, int mapID = 0)
    {
        // Refuses while the hero is blocked, jumping or tracking. A mapID of 0 is treated as the
        // current map. A user on another map gets only a message.
        if (Instance.HeroPlayer.IsBlock
            || Instance.HeroPlayer.IsJumping
            || Instance.HeroPlayer.IsTracking)
        {
            return;
        }
        Instance.ClearTrackingTarget();
        if (mapID == 0
            || SceneManager.Instance.MapConf.id == mapID)
        {
            //在同一地图中
            seekPlayerImmediate(userID);
        }
        else
        {
            //不在同一地图
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("对方已经逃离"), 1.5f);
        }
    }

    /// <summary>
    /// 切换到指定的地图和对应点
    /// </summary>
    /// <param name="mapID"></param>
    /// <param name="pos"></param>
    /// <param name="userID"></param>
    public void SeekPlayer(int mapID, Vector3 pos, ulong userID = 0)
    {
        // For another map, the target is stored on the hero and the map is loaded. StartNewPath
        // finishes the move once loading completes.
        if (mapID == SceneManager.Instance.MapConf.id)
        {
            //在同一地图中
            seekPlayerImmediate(pos);
        }
        else
        {
            //不在同一地图
            heroPlayer.TargetPos = pos;
            SceneManager.Instance.Load(mapID, SceneEnum.CITY);
        }
    }

    /// <summary>
    /// 传送到指定玩家的位置
    /// </summary>
    /// <param name="userId"></param>
    private void seekPlayerImmediate(ulong userId)
    {
        // Only created roles are searched. If the user is not found, the hero does not move.
        if (Instance.GetPlayer(userId) != null)
        {
            Instance.HeroPlayer.GameObject.transform.position = Instance.GetPlayer(userId).transform.position;
        }
    }

    /// <summary>
    /// 直接传送到同地图的地点
    /// </summary>
    /// <param name="pos"></param>
    private void seekPlayerImmediate(Vector3 pos)
    {
        // After the transfer, a pending chase id triggers one challenge and is then reset to 0, so
        // it fires only once.
        Instance.HeroPlayer.TransferToPositon(pos, 150);
        if (ActiveManager.Instance.ChaseUserID > 0)
        {
            SingletonInstance<CampManager>.Instance.ChallengePlayer(ActiveManager.Instance.ChaseUserID);
            ActiveManager.Instance.ChaseUserID = 0;
        }
    }

    /// <summary>
    /// 地图加载完成后，开始继续游戏
    /// </summary>
    public void StartNewPath()
    {
        // Vector3.zero marks "no pending target". The target is cleared after use so it is not
        // applied twice.
        if (heroPlayer.TargetPos != Vector3.zero)
        {
            //直接传送过来
            seekPlayerImmediate(heroPlayer.TargetPos);
            heroPlayer.TargetPos = Vector3.zero;
        }
    }

    /// <summary>
    /// Pool of transform records. Entries are added while the count is at most 80, so it tops out
    /// at 81: 80 becomes 81, and at 81 the value is dropped.
    /// </summary>
    public void ReturnCacheTeamLeaderTransform(CacheTeamLeaderTransform cacheTeamLeaderTransform)
    {
        if(cacheFollowPointList.Count <= maxCache)
        cacheFollowPointList.Add(cacheTeamLeaderTransform);    
    }

    /// <summary>
    /// Hands out the first pooled value, or a zeroed new one when the pool is empty.
    /// </summary>
    public CacheTeamLeaderTransform GetCacheTeamLeaderTransform()
    {
        CacheTeamLeaderTransform cacheTeamLeaderTransform;
        if (cacheFollowPointList.Count > 0)
        {
            cacheTeamLeaderTransform = cacheFollowPointList[0];
            cacheFollowPointList.Remove(cacheTeamLeaderTransform);
        }
        else
        {
            cacheTeamLeaderTransform = new CacheTeamLeaderTransform();
        }

        return cacheTeamLeaderTransform;
    }

    /// <summary>
    /// A struct, so pooled entries are stored and returned as copies.
    /// </summary>
    public struct CacheTeamLeaderTransform
    {
        public Vector3 pos;
        public Quaternion rot;
        public int actionType;
    }

    /// <summary>
    /// 玩家列表
    /// </summary>
    private List<Role> playerList;
    /// <summary>
    /// maxAddPlayerGap is the configured spacing between creations. addPlayerGap is the threshold
    /// AddPlayerByFrame checks right now; HidePlayer raises it to int.MaxValue.
    /// </summary>
    private int maxAddPlayerGap = 15;
    private int addPlayerGap = 15;

    /// <summary>
    /// 英雄主角
    /// </summary>
    private GameObject hero;
    private Hero heroPlayer;
    private MapObjectInfo heroModel;

    /// <summary>
    /// Users the server reported that have no role yet, in arrival order, with at most one entry
    /// per charid.
    /// </summary>
    private List<stSceneUserInfo> waitingAddToSceneList;

    /// <summary>
    /// Single outgoing move message, reused by every SyncHeroMove call.
    /// </summary>
    private stSyncSceneUserMove_CSC stSyncSceneUserMove_CSC;

    private const int maxCache = 80;
    private List<CacheTeamLeaderTransform> cacheFollowPointList;

    /// <summary>
    /// The -10 start delays the first creation by ten extra frames.
    /// </summary>
    private int currentFrame = -10;
    /// <summary>
    /// True while AddPlayerByFrame is registered for per-frame calls.
    /// </summary>
    private bool isAddPlayering = false;
    private bool isLevelUpPlaying = false;

    private static PlayerManager instance;
    /// <summary>
    /// Created lazily on first access. Setup still has to be called before use.
    /// </summary>
    public static PlayerManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerManager();
            }
            return instance;
        }
    }

    private int heroPKState = 0;

    /// <summary>
    /// Scratch vector that OnSyncPlayerMove refills for each move message.
    /// </summary>
    private Vector3 syncPlayerMoveVec;
}
