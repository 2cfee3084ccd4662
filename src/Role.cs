/// <summary>
/// Represents a player character on the map. It loads the model by its action resource id, snaps it
/// to the ground with a vertical linecast, adds a character controller and A* pathfinding one frame
/// later, and builds a name plate with gang, title, relation and team icons. Info events,
/// subscribed in Init and removed in Destroy, drive head effects, ghost shading, names and online
/// handling. Update finishes the name plate load, hides distant players every maxFrameCount frames,
/// feeds team following, and raises addPlayerComplete once both the AI and the spawn position are
/// set. Team members replay the leader's recorded transforms through WalkBy, while offline players
/// get an EventActorManager and a one-second dead-status countdown.
/// </summary>
public class Role : BaseMapObject {
    /// <summary>
    /// Effect id shown above the head while UsStatus or Camp_battle_status is 1 or 2; the
    /// CurrentHeadEffect setter removes it before applying any new value.
    /// </summary>
    private const int inBattleHeadEffect = 1000529;
    /// <summary>
    /// Sentinel for CurrentHeadEffect: instead of spawning an effect, it turns on ghost shading.
    /// </summary>
    private const int deadEffect = -1;
    private const int moneyTreeEffect = 1000384;
    private const int drinkEffect = 1000386;
    private int currentHeadEffect;
    public static string TAG = "Player";
    protected float popDistance = 34f;
    /// <summary>
    /// A team member follows once the leader has buffered more than this many transforms, or is at
    /// least TeamFollowMaxDistance2 units away (see IsCanTeamFollow).
    /// </summary>
    public static int TeamFollowMaxDistance = 15;
    public static int TeamFollowMaxDistance2 = 5;
    /// <summary>
    /// Leader's recorded transforms, one per UpdateFollow call while walking with a member
    /// attached; members take entries from the front, and entries are pooled through PlayerManager.
    /// </summary>
    private System.Collections.Generic.List<PlayerManager.CacheTeamLeaderTransform> followPointList;
    protected UnityEngine.CharacterController characterController;
    private AStarController aStarController;
    protected UnityEngine.GameObject playerSpawn;
    protected UnityEngine.Vector3 playerSpawnPos;
    protected UnityEngine.Quaternion playerSpawnRot;
    protected EventActorManager eventActor;
    protected UITexture headIcon;
    protected UnityEngine.Texture2D flagTexture;
    private UILabel gangName;
    private UnityEngine.Transform titleContTf;
    protected UIGrid iconGrid;
    protected UISprite relationShipSp;
    protected UISprite quickFihgtIcon;
    protected UnityEngine.GameObject teamLeaderIcon;
    /// <summary>
    /// Radius given to the base object in the constructor: 1 / 10000 = 0.0001.
    /// </summary>
    private float standardRadius = (float)1 / 10000;
    protected UnityEngine.GameObject clickTarget;
    protected int actionResId;
    /// <summary>
    /// Holds only the Map layer, so spawn linecasts test ground geometry only.
    /// </summary>
    private UnityEngine.LayerMask layerMask;
    /// <summary>
    /// frameCount starts at 45 of 60, so the first distance check comes after 15 Update calls.
    /// LoadComplete sets it to 60, so the Update it calls checks immediately.
    /// </summary>
    protected int frameCount = 45;
    protected int maxFrameCount = 60;
    protected bool isDeactivate;
    /// <summary>
    /// Camera distance beyond which the player is deactivated; onSetDeactivateAtDistance sets it to
    /// 50 at GameQuality 0 and 75 otherwise.
    /// </summary>
    protected float deactivateAtDistance = 75f;
    protected float cameraAndThisObjectDistance;
    protected float cameraAndThisObjectDistance2;
    protected bool isShow;
    protected float speed;
    protected RandomDialogPop randomDialogPop;
    /// <summary>
    /// Pending async load of the name plate prefab; Update instantiates it once it is done, then
    /// clears the field so the plate is built once.
    /// </summary>
    private UnityEngine.ResourceRequest nameResourceRequest;
    private bool isTeamLeader;
    private bool isTeamMember;
    private Role teamMember;
    private Role teamLeader;
    private bool isFollowing;
    protected bool isAstarWalking;
    private bool isJoystickWalking;
    private bool isOpenGhost;
    /// <summary>
    /// Material arrays of the model's mesh renderers, filled lazily by TryInitRendererList. The
    /// field is null before load and after Destroy, and empty between LoadComplete and the first
    /// fill.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.Material[]> rendererList;
    private System.Collections.Generic.List<VisibleChecker> visibleCheckerList;
    private bool isDialogTarget;
    /// <summary>
    /// Starts at -1, so the first UpdateRelationShipIcon call with any other type applies it.
    /// </summary>
    private int _curRelationType = -1;
    /// <summary>
    /// Queued walk targets. Stays null until the first unforced WalkBy, whose target is snapped to
    /// directly rather than queued.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.Vector3> pathList;
    /// <summary>
    /// Set in SetSpawnPosByLinecast and InitAI. Update dispatches addPlayerComplete once both are
    /// true, and isDispatchAddCompleteEvt keeps it to one dispatch until Destroy resets all three
    /// flags.
    /// </summary>
    private bool isSetSpawnPosComplete;
    private bool isAddAIComplete;
    private bool isDispatchAddCompleteEvt;
    private GangWarsCombo gangWarsCombo;
    private TitleInfoComponent titleInfoComponent;
    /// <summary>
    /// Height added above the ground hit while walking; also passed to CheckShowName while
    /// standing.
    /// </summary>
    private float headMuzzleOffset = 0.5f;
    /// <summary>
    /// Records a hide request made while the dialog pop is still being fetched, so the fetch
    /// callback hides instead of showing content.
    /// </summary>
    private bool isHideDialogPop;
    public Role() {
        radius = standardRadius;
        // Converts the Map layer index into a bit mask for Physics.Linecast.
        layerMask = 1 << UnityEngine.LayerMask.NameToLayer("Map");
    }
    public bool IsDialogTarget {
        get {
            return isDialogTarget;
        }
        set {
            isDialogTarget = value;
        }
    }
    public AStarController AStarController {
        get {
            return aStarController;
        }
    }
    public bool IsJoystickWalking {
        get {
            return isJoystickWalking;
        }
        set {
            // Acts only on a change. The model is re-snapped to the ground, lifted by
            // headMuzzleOffset (0.5) while either walking flag is set and by 0.1 when both are
            // clear. IsAstarWalking below applies the same height rule.
            if (isJoystickWalking != value) {
                isJoystickWalking = value;
                if (GameObject != null) {
                    if (isAstarWalking || isJoystickWalking) {
                        SetSpawnPosByLinecast(Transform.position, headMuzzleOffset);
                    } else {
                        SetSpawnPosByLinecast(Transform.position, 0.1f);
                    }
                }
            }
        }
    }
    public virtual bool IsAstarWalking {
        get {
            return isAstarWalking;
        }
        set {
            if (isAstarWalking != value) {
                isAstarWalking = value;
                if (GameObject != null) {
                    if (isAstarWalking || isJoystickWalking) {
                        SetSpawnPosByLinecast(Transform.position, headMuzzleOffset);
                    } else {
                        SetSpawnPosByLinecast(Transform.position, 0.1f);
                    }
                }
            }
        }
    }
    public virtual bool IsWalking {
        get {
            return isAstarWalking || isJoystickWalking;
        }
    }
    public bool IsFollowing {
        get {
            return isFollowing;
        }
        set {
            isFollowing = value;
        }
    }
    public Role TeamMember {
        get {
            return teamMember;
        }
        set {
            teamMember = value;
        }
    }
    public Role TeamLeader {
        get {
            return teamLeader;
        }
        set {
            teamLeader = value;
        }
    }
    public bool IsTeamLeader {
        get {
            return isTeamLeader;
        }
        set {
            // On leaving leadership, buffered follow points are returned before the flag clears,
            // because TryCacheTeamLeaderTransform acts only while isTeamLeader is still true.
            if (isTeamLeader != value) {
                if (! value) {
                    TryCacheTeamLeaderTransform();
                }
                isTeamLeader = value;
                if (isTeamLeader) {
                    // Forced, so Show runs its body even when isShow is already set.
                    Show(true);
                }
                UpdateTeamLeaderIcon();
            }
        }
    }
    public virtual bool IsTeamMember {
        get {
            return isTeamMember;
        }
        set {
            // Becoming a member forces the player visible, places it behind the leader and drops
            // queued walk points. A change in either direction refreshes the pathfinding settings.
            if (isTeamMember != value) {
                isTeamMember = value;
                if (isTeamMember) {
                    Show(true);
                    SetSpawnByTeam();
                    if (pathList != null) {
                        pathList.Clear();
                    }
                }
                if (aStarController != null) {
                    aStarController.SetAStarControllerSetting();
                }
            }
        }
    }
    public virtual float Speed {
        get {
            return speed;
        }
        set {
            speed = value;
        }
    }
    public override string Id {
        get {
            return _mapObjectInfo.UserID.ToString();
        }
    }
    public override string Name {
        get {
            // Appends a localized camp tag for CampType 1 or 2; any other camp type gives the bare
            // name.
            if (Info.CampType == 1) {
                return Info.Name + LanguageXml.GetLanguage("【恶】");
            } else if (Info.CampType == 2) {
                return Info.Name + LanguageXml.GetLanguage("【武】");
            } else {
                return Info.Name;
            }
        }
    }
    public virtual string Tag {
        get {
            return TAG;
        }
    }
    public virtual int ActionResId {
        get {
            return actionResId;
        }
        set {
            // Only a new id starts a load, whose result arrives in LoadComplete. Destroy cancels
            // the load using the same id string and callback.
            if (ActionResId != value) {
                actionResId = value;
                Main.Instance.StartLoad(ActionResId.ToString(), LoadComplete);
            }
        }
    }
    public virtual void TransferToPositon(UnityEngine.Vector3 pos, int searchLength = 150) {
        // A positive searchLength goes through ConstantPathUtil, which calls SetOnlinePlayerSpawn
        // back. Zero or less snaps to pos at once.
        if (searchLength > 0) {
            ConstantPathUtil.Start(this.SetOnlinePlayerSpawn, pos, searchLength);
        } else {
            this.SetOnlinePlayerSpawn(pos);
        }
    }
    public override void RealInteractive() {
        // First asks SceneManager whether the target is still loading. If it is not, the map's
        // syncType picks a handler (1 and 7 normal, 2 camp war, 4 gang war); any other syncType
        // does nothing.
        SceneManager.Instance.IsRoleInLoading(Info.UserID, delegate(bool isLoading, uint mapId) {
                if (!isLoading) {
                    switch (SceneManager.Instance.MapConf.syncType) {
                        case 1: 
                        case  7:
                            this.normalSceneInteractive();
                            break;
                        case 2:
                            this.campWarSceneInteractive();
                            break;
                        case 4:
                            this.gangWarSceneInteractive();
                            break;
                    }
                } else {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("该玩家暂时无法被攻击，请稍后再试！"), 1.5f);
                }
            });
    }
    private void normalSceneInteractive() {
        // Checks run in this order: target dead, target busy (UsStatus not 0, reported by
        // showStatusError), hero dead, then camp. A challenge goes only to a live, idle target of
        // another camp, and only while the hero is idle too.
        if (Info.IsDead) {
            if (Global.ActorInfo.UserID != Info.UserID) {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此玩家重伤，不可交战"), 1.5f);
            }
        } else if (Info.UsStatus == 0) {
            if (PlayerManager.Instance.HeroPlayer.Info.IsDead) {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("自身状态不可战斗"), 1.5f);
            } else if ((int) Global.ActorInfo.campId != Info.CampType) {
                if (PlayerManager.Instance.HeroPlayer.Info.UsStatus == 0) {
                    ScenePVPManager.Instance.ChallengePlayer_Normal(Info.UserID);
                }
            } else {
                if (Info.UserID != Global.ActorInfo.UserID) {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("同阵营玩家不可交战"), 1.5f);
                }
            }
        } else {
            showStatusError();
        }
    }
    private void campWarSceneInteractive() {
        // For the target, this handler checks Camp_battle_status rather than UsStatus. 0 allows a
        // challenge, 3 reports death, and any other value reports an ongoing fight. If GetPlayerBy
        // finds no local player, nothing happens.
        if ((int) Global.ActorInfo.campId != Info.CampType) {
            if (CampWarManager.Instance.inCampWarBattleTime) {
                if (Info.Camp_battle_status == 0) {
                    if (PlayerManager.Instance.GetPlayerBy(Global.ActorInfo.UserID) != null) {
                        if (PlayerManager.Instance.GetPlayerBy(Global.ActorInfo.UserID).Info.UsStatus == 0) {
                            ScenePVPManager.Instance.ChallengePlayer_CampWar(Info.UserID);
                        } else {
                            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("自身状态不可战斗"), 1.5f);
                        }
                    }
                } else if (Info.Camp_battle_status == 3) {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("玩家死亡"), 1.5f);
                } else {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在战斗中"), 1.5f);
                }
            } else {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("准备阶段不可战斗"), 1.5f);
            }
        } else {
            if (Global.ActorInfo.UserID != Info.UserID) {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("同阵营玩家不可交战"), 1.5f);
            }
        }
    }
    private void gangWarSceneInteractive() {
        // Like the normal handler but with no camp check: any other live, idle player can be
        // challenged while the hero is alive and idle.
        if (Info.IsDead) {
            if (Global.ActorInfo.UserID != Info.UserID) {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此玩家重伤，不可交战"), 1.5f);
            }
        } else if (Info.UsStatus == 0) {
            if (PlayerManager.Instance.HeroPlayer.Info.IsDead) {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("自身状态不可战斗"), 1.5f);
            } else if (Global.ActorInfo.UserID != Info.UserID && PlayerManager.Instance.HeroPlayer.Info.UsStatus == 0) {
            ScenePVPManager.Instance.ChallengePlayer_GangWar(Info.UserID);
        }
        } else {
            this.showStatusError();
        }
    }
    private void showStatusError() {
        // Statuses 1 and 2 share one message; 0 and unknown values show nothing.
        switch (Info.UsStatus) {
            case 1:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此玩家正在交战中"), 1.5f);
                break;
            case 2:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此玩家正在交战中"), 1.5f);
                break;
            case 3:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此玩家正在抽将"), 1.5f);
                break;
            case 4:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此玩家正在副本战斗中"), 1.5f);
                break;
        }
    }
    public override void Interactive() {
        // NPCs, and any map with mapMode 1, use the base interaction. Elsewhere, clicking another
        // player opens the player handle panel with that user id, and clicking oneself does
        // nothing.
        if (this is Npc) {
            base.Interactive();
        } else if (SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.mapMode == 1) {
            base.Interactive();
        } else if (Info.UserID != Global.ActorInfo.UserID) {
            ModuleManager.Show(ModuleEnum.UI_PLAYER_HANDLE_PANEL, Info.UserID);
        }
    }
    public override void Destroy() {
        // Resetting the three completion flags lets addPlayerComplete fire again after a later
        // load. Leader follow points are returned while isTeamLeader still holds, and the
        // dead-status timer is stopped before the listeners are removed.
        this.isAddAIComplete = false;
        this.isSetSpawnPosComplete = false;
        this.isDispatchAddCompleteEvt = false;
        this.TryCacheTeamLeaderTransform();
        SetInterval.Clear(refreshDeadStatus);
        isShow = false;
        isDeactivate = false;
        isOpenGhost = false;
        rendererList = null;
        visibleCheckerList = null;
        Main.Instance.CancelLoad(ActionResId.ToString(), LoadComplete);
        Info.RemoveEventListener("updateQuickFightStatus", onSetQuickFightStatus);
        Info.RemoveEventListener("updateUsStatus", onSetUsStatus);
        Info.RemoveEventListener("updateGB_COMBO", onUpdateGangWarsComboInfo);
        Info.RemoveEventListener("updateIsDead", onSetIsDead);
        Info.RemoveEventListener("updateCampBattleStatus", onSetCampBattleStatus);
        Info.RemoveEventListener("updateActionRes", onSetActionRes);
        Info.RemoveEventListener("updateOnline", onChangeOnlineStatus);
        Info.RemoveEventListener("updateUpdateName", onChangeName);
        Info.RemoveEventListener("updateauraFlagType", OnUpdateAuraFlagType);
        Info.RemoveEventListener("updateCampType", onUpdateCamp);
        Info.RemoveEventListener("updateUPDATE_GANG_LOGO", OnUpdateGangLogo);
        Info.RemoveEventListener("updateUPDATE_GANG_NAME", OnUpdateGangName);
        if (PlayerManager.Instance.HeroModel != null) {
            PlayerManager.Instance.HeroModel.RemoveEventListener("updateCampType", onUpdateCamp);
        }
        SettingManager.RemoveEventListener ("updateGameQuality", onSetDeactivateAtDistance);
        UnityEngine.Object.Destroy(flagTexture);
        UnityEngine.Object.Destroy(clickTarget);
        clickTarget = null;
        // Clears any pending ConstantPathUtil callback registered by TransferToPositon or
        // AddAIAndSetSpawnPos.
        ConstantPathUtil.Clear(this.SetOnlinePlayerSpawn);
        flagTexture = null;
        aStarController = null;
        characterController = null;
        if(eventActor) {
            eventActor.End();
            eventActor = null;
        }
        if (randomDialogPop != null) {
            UnityEngine.Object.Destroy(randomDialogPop.gameObject);
        }
        randomDialogPop = null;
        // Team state and the action id are cleared after base.Destroy. With actionResId at 0, the
        // next nonzero ActionResId assignment starts a fresh load.
        base.Destroy();
        actionResId = 0;
        nameResourceRequest = null;
        isTeamLeader = false;
        isTeamMember = false;
        teamMember = null;
        teamLeader = null;
        pathList = null;
    }
    public virtual void ShowLvUpEffect() {
        if (GameObject != null) {
            InitEffect(300104, 3f, GameObject.transform.position, GameObject.transform.rotation, GameObject.layer);
        }
    }
    public override void Stand() {
        // Clearing IsAstarWalking through the property re-snaps the model to 0.1 above the ground
        // when no joystick walk is active; following stops as well.
        base.Stand();
        IsAstarWalking = false;
        isFollowing = false;
        if (characterController != null) {
            aStarController.canMove = false;
            aStarController.StopPath();
        }
    }
    protected virtual bool IsCanWalk(bool isForce) {
        // Requires the player to be shown and the controllers from InitAI to exist. Team members
        // may walk only when forced, which lets UpdateFollow's forced WalkBy calls through while
        // unforced Walk calls are refused.
        return isShow && (!isTeamMember || (isTeamMember && isForce == true)) && characterController != null && aStarController.transform != null;
    }
    public override void Walk(UnityEngine.Transform target, bool isForce = false) {
        // The walking flag is set first, so the model is lifted by headMuzzleOffset before
        // movement is enabled and a path search starts toward target.
        if (IsCanWalk(isForce)) {
            IsAstarWalking = true;
            base.Walk(target);
            aStarController.canMove = true;
            aStarController.target = target;
            aStarController.SearchPath();
        }
    }
    public void WalkBy(UnityEngine.Vector3 target, bool isStopByDistance = false, bool isForce = true) {
        // isForce == true:队员
        if (isForce == false) {
            if (pathList == null) {
                pathList = new System.Collections.Generic.List<UnityEngine.Vector3>();
                SetOnlinePlayerSpawn(target);
            } else {
                pathList.Add(target);
            }
        }
        if (isForce == false) {
            if (IsWalking || pathList.Count <= 1) {
                return;
            }
        }
        if (clickTarget != null) {
            UnityEngine.Vector3 target2;
            if (isForce == true) {
                target2 = target;
            } else {
                target2 = pathList[0];
                pathList.RemoveAt(0);
            }
            clickTarget.transform.position = target2;
            Walk(clickTarget.transform, isForce);
        }
        if (aStarController != null) {
            // Stop-by-distance is set even when no walk started above.
            aStarController.IsStopByDistance = isStopByDistance;
        }
    }
    public override void Show(bool isForce = false) {
        // Runs only when hidden or forced. It clears deactivation, activates the model, fills
        // renderer materials if still empty, resumes the event actor only when the model is
        // active, and re-evaluates the name plate.
        if (!isShow || isForce) {
            isShow = true;
            isDeactivate = false;
            base.Show(isForce);
            if (GameObject != null) {
                GameObject.SetActive(true);
                TryInitRendererList();
            }
            if (eventActor && GameObject && GameObject.activeSelf) {
                eventActor.Play();
            }
            if (nameContainer) {
                nameContainer.SetActive(true);
            }
            if (shadow) {
                shadow.gameObject.SetActive(true);
            }
            CheckShowName();
        }
    }
    public override void Hide() {
        // Here the event actor is paused and the name plate and shadow are hidden; Show reverses
        // each of these.
        if (isShow) {
            isShow = false;
            base.Hide();
            if (eventActor) {
                eventActor.Pause();
            }
            if (nameContainer) {
                nameContainer.SetActive(false);
            }
            if (shadow) {
                shadow.gameObject.SetActive(false);
            }
        }
    }
    protected override void Init() {
        // The spawn transform is cached before base.Init, so Position and Rotation return spawn
        // values from here on.
        playerSpawn = GetPlayerSpawn();
        if (playerSpawn) {
            playerSpawnPos = playerSpawn.transform.position;
            playerSpawnRot = playerSpawn.transform.rotation;
        }
        base.Init();
        Info.AddEventListener("updateQuickFightStatus", onSetQuickFightStatus);
        Info.AddEventListener("updateUsStatus", onSetUsStatus);
        Info.AddEventListener("updateGB_COMBO", onUpdateGangWarsComboInfo);
        Info.AddEventListener("updateIsDead", onSetIsDead);
        Info.AddEventListener("updateCampBattleStatus", onSetCampBattleStatus);
        Info.AddEventListener("updateActionRes", onSetActionRes);
        Info.AddEventListener("updateOnline", onChangeOnlineStatus);
        Info.AddEventListener("updateUpdateName", onChangeName);
        Info.AddEventListener("updateauraFlagType", OnUpdateAuraFlagType);
        Info.AddEventListener("updateCampType", onUpdateCamp);
        Info.AddEventListener("updateTitleId", onUpdateTitleInfo);
        Info.AddEventListener("updateUPDATE_GANG_LOGO", OnUpdateGangLogo);
        Info.AddEventListener("updateUPDATE_GANG_NAME", OnUpdateGangName);
        // The hero model's camp change also recolours this player's name, because GetColor
        // compares against the local actor's camp.
        if (PlayerManager.Instance.HeroModel != null) {
            PlayerManager.Instance.HeroModel.AddEventListener("updateCampType", onUpdateCamp);
        }
        SettingManager.AddEventListener ("updateGameQuality", onSetDeactivateAtDistance);
    }
    protected virtual UnityEngine.GameObject GetPlayerSpawn() {
        return SceneManager.Instance.MapScene.GetPlayerSpawn(Info.CampType, Info.GangSpawnPos);
    }
    private void onSetQuickFightStatus(BaseEvent obj) {
        if (GameObject != null) {
            UpdateQuickFightIcon();
        }
    }
    private void onSetUsStatus(BaseEvent obj) {
        if (GameObject != null) {
            changeUsStatus();
        }
    }
    private void changeUsStatus() {
        // Statuses 1 and 2 show the in-battle effect; every other value sets 0.
        switch (Info.UsStatus) {
            case 1:
            case 2:
                CurrentHeadEffect = inBattleHeadEffect;
                break;
            case 0:
            case 4:
            default:
                CurrentHeadEffect = 0;
                break;
        }
    }
    private void OnUpdateGangLogo(BaseEvent be) {
        // An empty logo or an offline player (Online 0) clears the icon. Otherwise the logo is
        // drawn into headIcon, its texture is kept so Destroy can free it, and the size is reset
        // to 48 after 0.05 seconds.
        if (Info.GangLogo == string.Empty || Info.Online == 0) {
            headIcon.mainTexture = null;
        } else {
            flagTexture = GangLogo.DrawLogoWithTexture(headIcon, Info.GangLogo);
            SetTimeout.Start(delegate {
                headIcon.width = headIcon.height = 48;
            }, 0.05f);
        }
    }
    private void OnUpdateGangName(BaseEvent be) {
        // With no gang name, or for an offline player, the title container sits at y 60; otherwise
        // it sits at y 120. The label text is set in both cases.
        if (Info.GangName == string.Empty || Info.Online == 0) {
            titleContTf.localPosition = new UnityEngine.Vector3((float) - 42, (float)60, 0);
        } else {
            titleContTf.localPosition = new UnityEngine.Vector3((float) - 42, (float)120, 0);
            SetTimeout.Start(delegate {
                headIcon.width = headIcon.height = 48;
            }, 0.05f);
        }
        gangName.text = Info.GangName;
    }
    private void onSetIsDead(BaseEvent obj) {
        // When the local player dies, a RebornTime countdown is shown, with a last argument of 222
        // on processType 8 maps and 284 elsewhere. Any death removes the in-battle effect, and the
        // ghost shading follows IsDead.
        if (GameObject != null) {
            if (Global.ActorInfo.UserID == Info.UserID) {
                if (Info.IsDead) {
                    MapConf mapConf = SceneManager.Instance.MapConf;
                    if (mapConf != null && mapConf.processType == 8) {
                        ScenePVPManager.Instance.showCountDown(Info.RebornTime, true, this.getSceneRebornType(), string.Empty, LanguageXml.GetLanguage(" 后复活"), null, 222, null);
                    } else {
                        ScenePVPManager.Instance.showCountDown(Info.RebornTime, true, this.getSceneRebornType(), string.Empty, LanguageXml.GetLanguage(" 后复活"), null, 284, null);
                    }
                }
            }
            if (Info.IsDead) {
                RemoveEffect(inBattleHeadEffect);
            }
            SetGhost(Info.IsDead);
        }
    }
    /// <summary>
    /// Returns the current map's syncType, or 0 when no map config is loaded.
    /// </summary>
    private int getSceneRebornType() {
        MapConf mc = SceneManager.Instance.MapConf;
        if (mc != null) {
            return mc.syncType;
        }
        return 0;
    }
    private void onSetCampBattleStatus(BaseEvent obj) {
        if (GameObject != null) {
            changeCampBattleStatus();
        }
    }
    private void changeCampBattleStatus() {
        // Status 3 sets the ghost sentinel, 1 and 2 set the in-battle effect, and any other value
        // sets 0.
        switch (Info.Camp_battle_status) {
            case 3:
                CurrentHeadEffect = deadEffect;
                break;
            case 1:
            case 2:
                CurrentHeadEffect = inBattleHeadEffect;
                break;
            case 0:
            default:
                CurrentHeadEffect = 0;
                break;
        }
    }
    public int CurrentHeadEffect {
        get {
            return currentHeadEffect;
        }
        set {
            // Removes the in-battle effect before every change. -1 switches on ghost shading
            // without an effect. Any other value, 0 included, goes to InitEffect, placed 0.3 right
            // and 1 up from the head muzzle and parented to the model. Ghost shading is switched
            // off elsewhere, by onSetIsDead and refreshDeadStatus.
            RemoveEffect(inBattleHeadEffect);
            currentHeadEffect = value;
            if (currentHeadEffect == deadEffect) {
                SetGhost(true);
            } else {
                InitEffect(currentHeadEffect, -1f,
                    HeadMuzzleTransform.position + new UnityEngine.Vector3(0.3f, 1f, 0f),
                    UnityEngine.Quaternion.identity, GameObject.layer, GameObject.transform);
            }
        }
    }
    private void onUpdateTitleInfo(BaseEvent e) {
        if (titleInfoComponent != null) {
            titleInfoComponent.TitleId = Info.TitleId;
        }
    }
    private void onUpdateGangWarsComboInfo(BaseEvent e) {
        if (gangWarsCombo != null) {
            gangWarsCombo.Combo = Info.Gb_combo;
            // The combo sits at the title container's position when there is no title, and 120
            // units above it otherwise.
            gangWarsCombo.transform.localPosition = Info.TitleId == 0 ? titleInfoComponent.transform.localPosition : new UnityEngine.Vector3(0f, 120f, 0f) + titleInfoComponent.transform.localPosition;
        }
    }
    protected virtual void onUpdateCamp(BaseEvent obj) {
        // Recomputes the colour and the camp-tagged name, since both depend on CampType.
        if (nameLabel != null) {
            nameLabel.color = GetColor();
            name = Name;
            nameLabel.text = name;
        }
    }
    private void OnUpdateAuraFlagType(BaseEvent obj) {
        // Camp party attaches the drink effect at the head muzzle's local position under the
        // model. Money tree changes nothing. None and unknown values remove both the money-tree
        // and drink effects.
        switch (Info.AuraFlagType) {
            case ProtoMsg.AuraFlagType.Aura_Camp_Party://阵营酒会
                if (HeadMuzzleTransform != null && GameObject != null) {
                    InitEffect(drinkEffect, -1f, HeadMuzzleTransform.localPosition, UnityEngine.Quaternion.identity, GameObject.layer, GameObject.transform, true);
                }
                break;
            case ProtoMsg.AuraFlagType.Aura_Money_Tree:
                break;
            case ProtoMsg.AuraFlagType.Aura_None:
            default:
                RemoveEffect(moneyTreeEffect);
                RemoveEffect(drinkEffect);
                break;
        }
    }
    protected void TryCacheTeamLeaderTransform() {
        // Returns every buffered follow point to PlayerManager's pool, oldest first. It does
        // nothing unless this player is still marked as leader.
        if (followPointList != null && isTeamLeader) {
            while (followPointList.Count > 0) {
                PlayerManager.Instance.ReturnCacheTeamLeaderTransform(followPointList[0]);
                followPointList.RemoveAt(0);
            }
        }
    }
    protected virtual void onSetDeactivateAtDistance(BaseEvent obj) {
        if (SettingManager.Instance.GameQuality == 0) {
            deactivateAtDistance = 50f;
        } else {
            deactivateAtDistance = 75f;
        }
    }
    protected override void InitAI() {
        // Runs one frame after the model loads. It reuses or adds a CharacterController sized like
        // the capsule collider, with collision detection off. It then adds AStarController with
        // moving and searching off, plus a funnel modifier and a seeker whose priorities set the
        // order of the path modifiers. Finally it disables the capsule collider and stands.
        if (GameObject != null) {
            isAddAIComplete = true;
            characterController = mapObject.GetComponent<UnityEngine.CharacterController>();
            if (characterController == null) {
                characterController = mapObject.AddComponent<UnityEngine.CharacterController>();
            }
            characterController.center = CapsuleCollider.center;
            characterController.height = CapsuleCollider.height;
            characterController.radius = CapsuleCollider.radius;
            characterController.detectCollisions = false;
            characterController.isTrigger = false;
            characterController.enabled = true;
            aStarController = mapObject.AddComponent<AStarController>();
            aStarController.canMove = false;
            aStarController.canSearch = false;
            aStarController.repathRate = 1f;
            aStarController.RolePlayer = this;
            Pathfinding.FunnelModifier funnelModifier = mapObject.AddComponent<Pathfinding.FunnelModifier>();
            Seeker seeker = mapObject.AddComponent<Seeker>();
            // Placed after the controllers exist, since SetEventActorManager calls Stand, which
            // reaches aStarController.
            InitEventActorManager();
            seeker.startEndModifier.priority = 2;
            funnelModifier.priority = 1;
            CapsuleCollider.enabled = false;
            Stand();
        }
    }
    protected virtual void InitEventActorManager() {
        // Only maps with processType 0 or 4 get event-actor handling; on other maps, or with no
        // map config, the player is just shown.
        if (SceneManager.Instance.MapConf != null) {
            if (SceneManager.Instance.MapConf.processType == 0 || SceneManager.Instance.MapConf.processType == 4) {
                SetEventActorManager();
            } else {
                Show(false);
            }
        } else {
            Show(false);
        }
    }
    private void SetEventActorManager() {
        // Online 0 adds an EventActorManager, starts a one-second repeating dead-status check and
        // clears queued walk points. Online 1 stops that check and removes the actor, and other
        // values change neither. Afterwards the player stands and, if hidden, is shown.
        if (Info.Online == 0) {
            eventActor = mapObject.AddComponent<EventActorManager>();
            eventActor.Player = this;
            // 死亡变鬼检测
            SetInterval.Start(refreshDeadStatus, 1f, true);
            if(pathList != null){
                pathList.Clear();
            }
        } else if (Info.Online == 1) {
            SetInterval.Clear(refreshDeadStatus);
            if (eventActor != null) {
                eventActor.Pause();
                UnityEngine.Object.Destroy(eventActor);
                eventActor = null;
            }
        }
        Stand();
        Show(false);
    }
    protected void SetOnlinePlayerSpawn(UnityEngine.Vector3 pos) {
        // Snaps to the ground with no height offset.
        SetSpawnPosByLinecast(pos, 0f);
    }
    protected override void InitName() {
        // Looks up each name-plate child once and caches it, so later calls from onChangeName only
        // reset the colour and icons. The title and combo components are added, and their fields
        // assigned, only when the child lacks them.
        base.InitName();
        if (headIcon == null) {
            headIcon = nameContainer.transform.Find("gangIcon").GetComponent<UITexture>();
        }
        headIcon.width = headIcon.height = 48;
        if (gangName == null) {
            gangName = nameContainer.transform.Find("gangName").GetComponent<UILabel>();
        }
        if (titleContTf == null) {
            titleContTf = nameContainer.transform.Find ("titleCont");
        }
        if (iconGrid == null) {
            iconGrid = nameContainer.transform.Find("iconGrid").GetComponent<UIGrid>();
        }
        if (relationShipSp == null) {
            relationShipSp = iconGrid.transform.Find("relationIcon").GetComponent<UISprite>();
        }
        if (quickFihgtIcon == null) {
            quickFihgtIcon = iconGrid.transform.Find("quickFihgtIcon").GetComponent<UISprite>();
        }
        if (teamLeaderIcon == null) {
            teamLeaderIcon = iconGrid.transform.Find("teamLeaderIcon").gameObject;
        }
        nameLabel.color = GetColor();
        // Icons start hidden; the update calls below switch on those that apply and re-lay the
        // grid.
        relationShipSp.spriteName = string.Empty;
        relationShipSp.gameObject.SetActive(false);
        quickFihgtIcon.gameObject.SetActive(false);
        teamLeaderIcon.SetActive(false);
        UpdateTeamLeaderIcon();
        OnUpdateGangLogo(null);
        OnUpdateGangName(null);
        UpdateRelationShipIcon(Info.RelationShipType);
        UpdateQuickFightIcon();
        nameContainer.name = TAG;
        if (nameContainer.transform.Find ("titleCont").GetComponent<TitleInfoComponent>() == null) {
            titleInfoComponent = nameContainer.transform.Find ("titleCont").gameObject.AddComponent<TitleInfoComponent>();
            onUpdateTitleInfo(null);
        }
        if(nameContainer.transform.Find("combo").gameObject.GetComponent<GangWarsCombo>() == null){
            gangWarsCombo = nameContainer.transform.Find("combo").gameObject.AddComponent<GangWarsCombo>();
            onUpdateGangWarsComboInfo(null);
        }
    }
    protected virtual UnityEngine.Color GetColor() {
        // processType 7 colours by guild: red for another guild, green for the same guild.
        // Otherwise another camp is red when processType is above 0 and light red at 0, and the
        // same camp is green. With no map config the colour is white. Example: another camp on
        // processType 0 gives (1, 144/255, 144/255).
        if (SceneManager.Instance.MapConf != null) {
            if (SceneManager.Instance.MapConf.processType == 7){
                if (Global.ActorInfo.GuildID != Info.GuildID) {
                    return UnityEngine.Color.red;
                } else {
                    return new UnityEngine.Color(120f / 255f, 208f / 255f, 72f / 255f);
                }
            } else if ((int) Global.ActorInfo.campId != Info.CampType) {
                if (SceneManager.Instance.MapConf.processType > 0) {
                    // VIP副本敌方阵营和战场敌方阵营可战斗
                    return UnityEngine.Color.red;
                } else {
                    return new UnityEngine.Color(1f, 144f / 255f, 144f / 255f);
                }
            } else {
                return new UnityEngine.Color(120f / 255f, 208f / 255f, 72f / 255f);
            }
        }
        return UnityEngine.Color.white;
    }
    public void UpdateRelationShipIcon(int relationType) {
        if (relationShipSp != null) {
            // Type 1 shows sprite you, 2 shows di, and any other type hides the icon. An unchanged
            // type skips the sprite change but still repositions the grid.
            if (_curRelationType != relationType) {
                _curRelationType = relationType;
                relationShipSp.gameObject.SetActive(true);
                if (relationType == 1) {
                    relationShipSp.spriteName = "you";
                } else if (relationType == 2) {
                    relationShipSp.spriteName = "di";
                } else {
                    relationShipSp.spriteName = string.Empty;
                    relationShipSp.gameObject.SetActive(false);
                }
            }
            UpdateIconPosition();
        }
    }
    public void UpdateQuickFightIcon() {
        // When quick fight is forbidden globally, the icon is left as it is.
        if (! Global.isForbidQuickFight && quickFihgtIcon != null) {
            quickFihgtIcon.gameObject.SetActive(Info.QuickFight);
            UpdateIconPosition();
        }
    }
    protected override void InitMapGameObject() {
        // Setting ActionResId starts the model load; setup continues in LoadComplete.
        ActionResId = Info.ActionResId;
    }
    protected virtual void LoadComplete(UnityEngine.GameObject go, string name) {
        // Sets frameCount to the maximum, so the Update call below checks camera distance at once.
        // Any earlier model is destroyed, and the new one is parked at (1000, 1000, 1000) until
        // AddAIAndSetSpawnPos places it. The click target used by WalkBy is created once, beside
        // the model, and the renderer lists are reset so the new model's renderers are gathered.
        frameCount = maxFrameCount;
        if (mapObject != null) {
            UnityEngine.Object.Destroy(mapObject);
        }
        mapObject = go;
        mapObject.transform.position = new UnityEngine.Vector3(1000, 1000, 1000);
        mapObject.transform.rotation = Rotation;
        mapObject.transform.parent = MapObjectContainer;
        mapObject.name = Id;
        mapObject.tag = Tag;
        if (clickTarget == null) {
            clickTarget = new UnityEngine.GameObject();
            clickTarget.name = "ClickTarget" + GameObject.name;
            clickTarget.transform.parent = GameObject.transform.parent;
        }
        rendererList = new System.Collections.Generic.List<UnityEngine.Material[]>();
        visibleCheckerList = new System.Collections.Generic.List<VisibleChecker>();
        Animator = mapObject.GetComponent<UnityEngine.Animator>();
        ActionType = actionType;
        base.InitMapGameObject();
        // The name plate prefab is requested once, and not when the scene ProcessType is 6; Update
        // completes it.
        if (nameContainer == null && nameResourceRequest == null && SceneManager.Instance.ProcessType != 6) {
            nameResourceRequest = UnityEngine.Resources.LoadAsync("UI/Name");
        }
        HeroAvatarActionEvent heroAvatarActionEvent = mapObject.AddComponent<HeroAvatarActionEvent>();
        heroAvatarActionEvent.IsPlaySound = false;
        // Placement and the deferred InitAI come first, then Update and CheckShowName, and then
        // refreshStatus applies the current status effects to the new model.
        this.AddAIAndSetSpawnPos();
        Update();
        CheckShowName();
        refreshStatus();
        TryInitRendererList();
    }
    protected virtual void AddAIAndSetSpawnPos() {
        // On processType 0 maps, placement goes through ConstantPathUtil with search length 15000
        // and calls back into SetOnlinePlayerSpawn; elsewhere the model is snapped at Position
        // directly. InitAI is deferred one frame in both cases.
        if (SceneManager.Instance.MapConf.processType == 0)
        {
            ConstantPathUtil.Start(this.SetOnlinePlayerSpawn, Position, 15000);
        } else {
            SetSpawnPosByLinecast(Position);
        }
        Main.RunInNextFrame(() =>
        {
            InitAI();
        });
    }
    private void refreshStatus() {
        // Camp battle status is applied after UsStatus, so its head effect replaces the one chosen
        // by changeUsStatus.
        changeUsStatus();
        UpdateQuickFightIcon();
        changeCampBattleStatus();
        onSetIsDead(null);
        OnUpdateAuraFlagType(null);
    }
    protected void InitRendererList() {
        // For every skinned and plain mesh renderer, this turns off shadow casting and receiving,
        // attaches a VisibleChecker and records the materials. TryInitRendererList calls it only
        // while the list is empty.
        foreach (UnityEngine.SkinnedMeshRenderer item in GameObject.GetComponentsInChildren<UnityEngine.SkinnedMeshRenderer>()) {
            item.castShadows = false;
            item.receiveShadows = false;
            AddVisibleChecker(item);
            rendererList.Add(item.materials);
        }
        foreach (UnityEngine.MeshRenderer item in GameObject.GetComponentsInChildren<UnityEngine.MeshRenderer>()) {
            item.castShadows = false;
            item.receiveShadows = false;
            AddVisibleChecker(item);
            rendererList.Add(item.materials);
        }
    }
    private void UpdateTeamLeaderIcon() {
        if (teamLeaderIcon != null) {
            teamLeaderIcon.SetActive(isTeamLeader);
            UpdateIconPosition();
        }
    }
    private void UpdateIconPosition() {
        // Sorts the grid's children by UISprite depth, lets the grid lay them out, then moves the
        // first active team leader icon 25 units right.
        System.Collections.Generic.List<UnityEngine.Transform> childList = iconGrid.GetChildList();
        childList.Sort(this.SortIconList);
        iconGrid.Reposition();
        foreach (UnityEngine.Transform tf in childList) {
            if (tf.gameObject.activeSelf && tf.gameObject.name == "teamLeaderIcon") {
                tf.transform.localPosition += new UnityEngine.Vector3(25f, 0, 0);
                return;
            }
        }
    }
    /// <summary>
    /// Lower depth sorts first.
    /// </summary>
    private int SortIconList(UnityEngine.Transform tf1, UnityEngine.Transform tf2) {
        UISprite s1 = tf1.gameObject.GetComponent<UISprite>();
        UISprite s2 = tf2.gameObject.GetComponent<UISprite>();
        if (s1.depth > s2.depth) {
            return 1;
        } else if (s1.depth < s2.depth)
            return -1;
        return 1;
    }
    private void AddVisibleChecker(UnityEngine.Renderer meshRenderer) {
        // Seeds the checker's isVisible from the renderer; IsVisible reads these checkers.
        VisibleChecker visibleChecker = meshRenderer.gameObject.AddComponent<VisibleChecker>();
        visibleChecker.Player = this;
        visibleChecker.isVisible = meshRenderer.isVisible;
        visibleCheckerList.Add(visibleChecker);
    }
    protected void TryInitRendererList() {
        // Fills materials only when the list exists and is empty and the model is shown, not
        // deactivated and loaded. It then applies the common shader and the current ghost state.
        // Because Show, Update and LoadComplete all call it, a model hidden at load is set up when
        // next shown.
        if (rendererList != null && rendererList.Count <= 0 && isShow && !isDeactivate && GameObject != null) {
            InitRendererList();
            GeneralUtils.SetCommonShader(rendererList, false);
            GeneralUtils.SetHeroShaderGhost(rendererList, isOpenGhost);
        }
    }
    protected virtual UnityEngine.Vector3 SetSpawnPosByLinecast(UnityEngine.Vector3 pos, float offset = 0) {
        // Marks placement complete even when nothing is hit. The cast runs from 5 above pos to 5
        // below on the Map layer, and a hit places the model offset above it. Example: pos y 10
        // with ground at y 8 casts from 15 to 5, hits 8, and with offset 0.5 places the model at y
        // 8.5.
        this.isSetSpawnPosComplete = true;
        UnityEngine.Vector3 fromPos = new UnityEngine.Vector3(pos.x, pos.y + 5, pos.z);
        UnityEngine.Vector3 toPos = new UnityEngine.Vector3(pos.x, pos.y - 5, pos.z);
        UnityEngine.RaycastHit hit;
        if (UnityEngine.Physics.Linecast(fromPos, toPos, out hit, layerMask)) {
            mapObject.transform.position = hit.point + new UnityEngine.Vector3(0, offset, 0);
        }
        return hit.point;
    }
    protected override void Update() {
        // Finishes the async name plate: it is instantiated, its labels set up, it is parented
        // under the UI layer and initialized, and it is matched to the model's active state.
        if (nameResourceRequest != null && nameResourceRequest.isDone) {
            nameContainer = UnityEngine.Object.Instantiate(nameResourceRequest.asset) as UnityEngine.GameObject;
            TextureLoader.SetUILabel(nameContainer.transform);
            nameContainer.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
            InitName();
            nameResourceRequest = null;
            nameContainer.SetActive(GameObject.activeSelf);
        }
        frameCount++;
        if (frameCount >= maxFrameCount) {
            if (IsNeedCheckDeactiveByDis) {
                CheckDeactiveByDis();
            }
        }
        base.Update();
        UpdateFollow();
        TryInitRendererList();
        // Fires once both InitAI and spawn placement have run.
        if (this.isAddAIComplete && this.isSetSpawnPosComplete && !this.isDispatchAddCompleteEvt) {
            this.isDispatchAddCompleteEvt = true;
            SceneEvent se = new SceneEvent("addPlayerComplete");
            Info.DispatchEvent (se);
        }
    }
    public void UpdateFollow() {
        // A walking leader with a member pushes one pooled snapshot of position, rotation and
        // action per call. A member that may follow takes the oldest snapshot, walks to it by
        // force and returns it to the pool; with none buffered, it is placed behind the leader. A
        // member that may not follow stands.
        if (GameObject != null) {
            if (isTeamLeader && IsWalking && teamMember != null) {
                if (followPointList == null) {
                    followPointList = new System.Collections.Generic.List<PlayerManager.CacheTeamLeaderTransform>();
                }
                PlayerManager.CacheTeamLeaderTransform cttf = PlayerManager.Instance.GetCacheTeamLeaderTransform();
                cttf.pos = Transform.position;
                cttf.rot = Transform.rotation;
                cttf.actionType = ActionType;
                followPointList.Add(cttf);
            }
            if (isTeamMember) {
                if (IsCanTeamFollow) {
                    if (TeamLeader.followPointList.Count > 0) {
                        PlayerManager.CacheTeamLeaderTransform cttf2 = TeamLeader.followPointList[0];
                        TeamLeader.followPointList.RemoveAt(0);
                        WalkBy(cttf2.pos, false, true);
                        PlayerManager.Instance.ReturnCacheTeamLeaderTransform(cttf2);
                    } else {
                        SetSpawnByTeam();
                    }
                } else {
                    Stand();
                }
            }
        }
    }
    private bool IsCanTeamFollow {
        get {
            // Returns false until the leader has a transform and a buffer. Example: 10 buffered
            // points at 6 units apart follows by distance; 16 points follows even at 2 units; 10
            // points at 3 units waits.
            if (TeamLeader.Transform != null && TeamLeader.followPointList != null) {
                return TeamLeader.followPointList.Count > TeamFollowMaxDistance || UnityEngine.Vector3.Distance(TeamLeader.Transform.position, Transform.position) >= TeamFollowMaxDistance2;
            }
            return false;
        }
    }
    protected virtual void ShowDialogPop(string content = "") {
        // The first call fetches a pop asynchronously. If HideDialogPop ran meanwhile, the fetched
        // pop is hidden instead of given content. The hide flag is cleared only in that callback.
        if (randomDialogPop == null) {
            RandomDialogPop.GetRandomDialogPop((RandomDialogPop rdp) => {
                randomDialogPop = rdp;
                if (isHideDialogPop) {
                    HideDialogPop();
                } else {
                    randomDialogPop.SetContent(content);
                }
                isHideDialogPop = false;
            });
        } else {
            randomDialogPop.SetContent(content);
        }
    }
    protected virtual void HideDialogPop() {
        // The flag is set before the null check, so a hide that arrives before the fetch completes
        // is not lost.
        isHideDialogPop = true;
        if (randomDialogPop != null) {
            randomDialogPop.DelayHide();
        }
    }
    protected override void CheckShowName(float offset = 0) {
        // Shows the name only when the player is not deactivated, is shown, on screen and not the
        // dialog target. While walking the base offset is used; while standing the name is lifted
        // by headMuzzleOffset. Otherwise the plate is turned off when both the label and container
        // exist.
        if (!isDeactivate && isShow && IsVisible && ! IsDialogTarget) {
            if (IsWalking) {
                base.CheckShowName();
            } else {
                // 人物站立，名称将在头顶
                base.CheckShowName(headMuzzleOffset);
            }
        } else if (nameLabel && nameContainer) {
                // 不可见之后再关闭
                nameContainer.SetActive(false);
        }
    }
    protected virtual void CheckDeactiveByDis() {
        // Resets the counter, so the next check is maxFrameCount frames away. Beyond
        // deactivateAtDistance, and unless it is the hero's target, the player is hidden once:
        // name plate, event actor, shadow and model off, then Deactivate. Returning in range
        // reverses this and calls Activate. Example: 60 units away hides at quality 0 and stays
        // visible otherwise.
        frameCount = 0;
        if (GameObject != null) {
            cameraAndThisObjectDistance = UnityEngine.Vector3.Distance(SceneManager.Instance.MapScene.MainCamera.transform.position, GameObject.transform.position);
            if (cameraAndThisObjectDistance > deactivateAtDistance && PlayerManager.Instance.HeroPlayer.TargetMapObject != this) {
                if (!isDeactivate) {
                    isDeactivate = true;
                    if (nameContainer) {
                        nameContainer.SetActive(false);
                    }
                    if (eventActor) {
                        eventActor.Pause();
                    }
                    if (shadow) {
                        shadow.gameObject.SetActive(false);
                    }
                    GameObject.SetActive(false);
                    Deactivate();
                }
            } else {
                if (isDeactivate) {
                    isDeactivate = false;
                    GameObject.SetActive(true);
                    if (nameContainer) {
                        nameContainer.SetActive(true);
                    }
                    if (eventActor) {
                        eventActor.Play();
                    }
                    if (shadow) {
                        shadow.gameObject.SetActive(true);
                    }
                    Activate();
                }
            }
        }
    }
    /// <summary>
    /// Empty hooks for subclasses, called when distance hiding switches.
    /// </summary>
    protected virtual void Deactivate() {
    }
    protected virtual void Activate() {
    }
    private void onSetActionRes(BaseEvent obj) {
        ActionResId = Info.ActionResId;
    }
    private void onChangeName(BaseEvent obj) {
        InitName();
    }
    /// <summary>
    /// Model rotation comes from the cached spawn rotation, which SetRotation can replace.
    /// </summary>
    protected override UnityEngine.Quaternion Rotation {
        get {
            return playerSpawnRot;
        }
    }
    public override UnityEngine.Vector3 Position {
        get {
            // A zero position is treated as unset and replaced with the spawn position, which is
            // written back into Info.
            if (Info.position == UnityEngine.Vector3.zero) {
                Info.position = playerSpawnPos;
            }
            return Info.position;
        }
    }
    protected override UnityEngine.Transform MapObjectContainer {
        get {
            return ((MapScene)SceneManager.Instance.Scene).PlayerParent.transform;
        }
    }
    public void SetRotation(UnityEngine.Quaternion value) {
        playerSpawnRot = value;
    }
    public void SetPosition(UnityEngine.Vector3 value) {
        playerSpawnPos = value;
    }
    public virtual void SetGhost(bool isOpen) {
        // Only a change applies. The flag is kept even without a model, so TryInitRendererList
        // applies it when the renderers are filled.
        if (isOpenGhost != isOpen) {
            isOpenGhost = isOpen;
            if (GameObject != null) {
                GeneralUtils.SetHeroShaderGhost(rendererList, isOpen);
            }
        }
    }
    private void onChangeOnlineStatus(BaseEvent obj) {
        if (GameObject != null) {
            // The hero itself does not switch event-actor handling on online changes.
            if (!(this is Hero)) {
                SetEventActorManager();
            }
        }
    }
    private void refreshDeadStatus(){
        // Runs each second for an offline player. RebornTime counts down by one per tick, and at
        // zero the player revives, the timer stops and ghost shading clears. Example: RebornTime 3
        // revives on the fourth tick. For a living player the timer just stops.
        if (Info.IsDead){
            if (Info.RebornTime > 0){
                Info.RebornTime--;
            } else {
                Info.IsDead = false;
                SetInterval.Clear(refreshDeadStatus);
                SetGhost(false);
            }
        } else {
            SetInterval.Clear(refreshDeadStatus);
        }
    }
    public bool IsVisible {
        get {
            // True when any renderer checker reports visible; false before the model loads or when
            // the model has no renderers.
            if (visibleCheckerList != null) {
                for (int i = 0; i < visibleCheckerList.Count; i += 1) {
                    VisibleChecker vc = visibleCheckerList[i];
                    if (vc.isVisible) {
                        return true;
                    }
                }
            }
            return false;
        }
    }
    protected virtual void SetSpawnByTeam() {
        // Places the member 3 units behind the leader along its facing: the yaw in degrees times
        // 0.017453292 gives radians, and the offset is -3 times (sin, cos). Example: a leader at
        // (10, 0, 10) at yaw 0 gives (10, 0, 7), and at yaw 90 gives (7, 0, 10), before ground
        // snapping.
        if (TeamLeader != null && TeamLeader.Transform != null && GameObject != null) {
            int len = -3;
            UnityEngine.Vector3 position = TeamLeader.Transform.position;
            float rot = TeamLeader.Transform.rotation.eulerAngles.y * 0.017453292f;
            float dx = UnityEngine.Mathf.Sin(rot) * len;
            float dz = UnityEngine.Mathf.Cos(rot) * len;

            UnityEngine.Vector3 vector = new UnityEngine.Vector3(position.x + dx, position.y, position.z + dz);
            SetOnlinePlayerSpawn(vector);
        }
    }
    public virtual void WalkEnd() {
        // Continues the queue started by WalkBy: the next point is walked to by force with
        // stop-by-distance off. An empty or missing queue stands.
        if (pathList != null && pathList.Count > 0) {
            UnityEngine.Vector3 target = pathList[0];
            pathList.RemoveAt(0);
            if (clickTarget != null) {
                clickTarget.transform.position = target;
                Walk(clickTarget.transform, true);
            }
            if (aStarController != null) {
                aStarController.IsStopByDistance = false;
            }
        } else {
            Stand();
        }
    }
    public bool HasNextPath {
        get {
            return this.pathList != null && this.pathList.Count > 0;
        }
    }
}
