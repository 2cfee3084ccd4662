/*
 * Drives a map NPC: it picks its name colour, head icon and marker effects from its config's
 * function type and camp, and runs a frame-throttled Update that shows dialog bubbles and scales
 * the icon by camera distance. In world-boss scenes (ProcessType 6) the same Update becomes a
 * chase loop: the monster reacts to the hero's distance from its spawn point, walks toward or back
 * from the hero, and finally calls RealInteractive. RealInteractive is the single entry for player
 * interaction and sends each function type to its own panel, request or battle. Spawn position and
 * rotation are written into Info in LoadComplete, and the Position and Rotation properties,
 * fleeing and rotation reset all read them back from there. InitAI, which runs one frame after
 * AddAIAndSetSpawnPos, sets heroPlayer, the ranges and the throttle, and until then Update skips
 * all hero logic.
 */
using Pathfinding;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Npc : Role
{
    /// <summary>
    /// Dungeon id that gets a confirm/strengthen alert in BattleStart instead of starting the fight
    /// straight away.
    /// </summary>
    private const int LAO_SHI_FUBENID = 10006;

    /// <summary>
    /// Hides the base TAG; the Tag override returns this value.
    /// </summary>
    public new static string TAG = "NPC";

    /// <summary>
    /// Effect ids indexed by Info.TaskState in onUpdateTaskState, so state 0 uses the first entry
    /// and state 1 the second.
    /// </summary>
    private int[] npcTaskEffect = new int[] { 10003, 10004 };

    /// <summary>
    /// Empty holder object parented to the NPC that carries the task marker effect; it is destroyed
    /// and rebuilt on every task-state update.
    /// </summary>
    private GameObject currentTaskEffect;

    /// <summary>
    /// When the camera is farther than this from the NPC and the hero has no target, Update
    /// restores the spawn rotation after LookAtTarget has turned the NPC.
    /// </summary>
    private float rotationDistance = 40f;
    /// <summary>
    /// Starts at 45 against a maximum of 60, so the first throttled check runs about 15 frames
    /// after spawn instead of a full 60.
    /// </summary>
    protected int npcFrameCount = 45;
    /// <summary>
    /// Set by InitAI to 5 in world-boss scenes and 60 elsewhere; Stand also copies it into
    /// npcFrameCount to force a check on the next frame.
    /// </summary>
    protected int npcMaxFrameCount = 60;
    private NpcConf npcConf;
    /// <summary>
    /// Cached result of the FubenId lookup; -1 means not yet looked up.
    /// </summary>
    private int fubenId = -1;
    /// <summary>
    /// Cleared while a voice clip plays and set back once the clip's length has passed.
    /// </summary>
    private bool canPlayVoice = true;
    private Hero heroPlayer;

    /// <summary>
    /// False after LookAtTarget has turned the NPC toward the hero; Update only calls
    /// ResetNpcRotation while it is false.
    /// </summary>
    private bool isResetRotaion = true;
    /// <summary>
    /// Both ranges are set in InitAI for monsters, with attackRange being 60% of warningRange; they
    /// are measured from the spawn point, not the current position.
    /// </summary>
    private float warningRange;
    private float attackRange;
    private int waringEffect = 1000532;
    private int attackEffect = 1000533;
    private bool isHeroInAttackRange = false;
    private bool isHeroInWarningRange = false;
    /// <summary>
    /// Counts how many times Stand ended a chase in attack range; reaching maxSeekCount makes the
    /// next Update interact anyway.
    /// </summary>
    private int currentSeekCount;
    private int maxSeekCount = 3;
    /// <summary>
    /// False from the moment FleeEnemy is scheduled until the next Stand; while false, the attack
    /// branch and the turn toward the hero are both suppressed.
    /// </summary>
    private bool isFleeEnemyComplete = true;

    protected override void Init()
    {
        // Registered before base.Init so task-state events from Info reach this NPC; Destroy
        // removes the same listener.
        Info.AddEventListener("updateTaskState", onUpdateTaskState);
        base.Init();
    }

    /// <summary>
    /// Rebuilds the task marker above the head: the old holder is always destroyed, and a new one
    /// is made only when TaskState is 0 or more. LoadComplete calls this with null, so the argument
    /// is never read.
    /// </summary>
    void onUpdateTaskState(BaseEvent obj)
    {
        if (GameObject != null)
        {
            GameObject.Destroy(currentTaskEffect);
            currentTaskEffect = null;
            if (Info.TaskState >= 0)
            {
                currentTaskEffect = new GameObject();
                currentTaskEffect.transform.parent = GameObject.transform;
                currentTaskEffect.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
                // Places the marker one unit above the head muzzle, in the NPC's local space.
                currentTaskEffect.transform.localPosition = HeadMuzzleTransform.localPosition + new Vector3(0f, 1f, 0f);
                InitEffect(npcTaskEffect[Info.TaskState], -1f, Vector3.zero, Quaternion.identity, currentTaskEffect.layer, currentTaskEffect.transform, true, true);
            }
        }
    }

    public bool IsHeroInAttackRange
    {
        get { return isHeroInAttackRange; }
        set { isHeroInAttackRange = value; }
    }

    /// <summary>
    /// Robot NPCs get a random name from config keyed by their sex, which can differ on every read;
    /// other NPCs use Info.Name, and a missing config yields an empty string.
    /// </summary>
    public override string Name
    {
        get
        {
            if (NpcConf != null)
            {
                if (NpcConf.funcType == (int)NpcFuncType.robot)
                {
                    return SingletonInstance<ConfigManager>.Instance.GetRobotRandomName((uint)npcConf.sex);
                }
                else
                {
                    return Info.Name;
                }
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Looked up lazily from the monster id and cached, but a result of zero or less is not cached,
    /// so the lookup repeats on every read until it returns a positive id.
    /// </summary>
    public int FubenId
    {
        get
        {
            if (fubenId <= 0)
            {
                fubenId = FubenManager.GetFubenIdByMonsterId(npcConf.ID);
            }
            return fubenId;
        }
    }

    /// <summary>
    /// The getter reads the config from Info, while the setter writes the private npcConf field
    /// that the rest of the class uses.
    /// </summary>
    public NpcConf NpcConf
    {
        get { return Info.NpcConf; }
        set { npcConf = value; }
    }

    public override string Id
    {
        get
        {
            return _mapObjectInfo.id.ToString();
        }
    }

    public override string Tag
    {
        get
        {
            return Npc.TAG;
        }
    }

    /// <summary>
    /// Name label, head icon and camp marker are skipped entirely in world-boss scenes (ProcessType
    /// 6).
    /// </summary>
    protected override void InitName()
    {
        if (SceneManager.Instance.ProcessType != 6)
        {
            base.InitName();
            nameLabel.effectColor = Color.black;
            int headIconResID = 0;
            // This local shadows the attackEffect field; it only picks the marker for chase-board
            // NPCs and does not change the field used by the world-boss logic.
            int attackEffect = 0;
            nameLabel.color = GetColor();

            switch (npcConf.funcType)
            {
                case (int)NpcFuncType.player:
                    {
                        headIconResID = 900002;
                        break;
                    }
                case (int)NpcFuncType.suFuJa:
                    {
                        headIconResID = 900003;
                        break;
                    }
                case (int)NpcFuncType.wanted:
                    {
                        headIconResID = 900001;
                        break;
                    }
                case (int)NpcFuncType.mission:
                    {
                        headIconResID = 900005;
                        break;
                    }
                case (int)NpcFuncType.active:
                    {
                        headIconResID = 900004;
                        break;
                    }
                // Chase boards get no head icon, only a camp marker effect: camp 2 and camp 1 each
                // have their own effect, and any other camp gets none.
                case (int)NpcFuncType.chaseBoard:
                    {
                        if (npcConf.camp == 2)
                        {
                            attackEffect = 1000530;
                        }
                        else if (npcConf.camp == 1)
                        {
                            attackEffect = 1000531;
                        }
                        break;
                    }
                default:
                    {
                        headIconResID = 0;
                        break;
                    }
            }

            if (headIconResID > 0)
            {
                // The icon is loaded asynchronously, so headIcon gets its texture and 48x48 size
                // only when the load callback runs.
                TextureLoader.Load(AssetUtil.GetItemIconUrl(headIconResID), (Texture2D texture) =>
                {
                    headIcon.mainTexture = texture;
                    headIcon.width = headIcon.height = 48;
                });
            }
            if (attackEffect > 0)
            {
                InitEffect(attackEffect, -1f, HeadMuzzleTransform.position + new Vector3(0f, 1.2f, 0f), HeadMuzzleTransform.rotation, HeadMuzzleTransform.gameObject.layer, GameObject.transform, false, true);
            }
        }
    }

    /// <summary>
    /// Checks run in order and the first match wins: robots are always white, then on maps with
    /// processType &gt; 0 the camp decides (red for another camp, green for the same one), then
    /// monsters are red, then function NPCs are yellow, and everything else is light green.
    /// </summary>
    protected override Color GetColor()
    {
        if (npcConf.funcType == (int)NpcFuncType.robot)
        {
            return Color.white;
        }
        else if (SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.processType > 0)
        {
            if (Global.ActorInfo.campId != npcConf.camp)
            {
                return Color.red;
            }
            else
            {
                return Color.green;
            }
        }
        else if (npcConf.IsMonster()) 
        {
            return Color.red;
        }
        else if (IsFuncNpc())
        {
            return new Color(1, 230 / 255f, 50 / 255f);
        }
        else
        {
            return new Color(40 / 255f, 1f, 40 / 255f);
        }
    }

    /// <summary>
    /// Every frame calls base.Update and HideDialogPop; the heavier checks run only once every
    /// npcMaxFrameCount frames, and only after InitAI has set heroPlayer.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        npcFrameCount++;
        if (npcFrameCount >= npcMaxFrameCount)
        {
            npcFrameCount = 0;
            if (heroPlayer != null && GameObject != null)
            {
                // This camera distance is cached in a field and also read by HideDialogPop and
                // ShowDialogPop, so it is refreshed only on throttled frames.
                cameraAndThisObjectDistance = Vector3.Distance(SceneManager.Instance.MapScene.MainCamera.transform.position, GameObject.transform.position);
                if (npcConf.funcType != (int)NpcFuncType.robot)
                {
                    ShowDialogPop("");
                }
                if (SceneManager.Instance.ProcessType == 6)
                {
                    //世界BOSS，寻找玩家
                    if (!heroPlayer.IsJumping && !heroPlayer.IsDead())
                    {
                        // Distance from the hero to the spawn point (Info.position), not to the
                        // NPC's current position; all range checks below use it. E.g. warningRange
                        // 10 gives attackRange 6: hero within 6 of spawn means chase, 6 to 10
                        // means warn and retreat, and beyond 10 clears both states.
                        cameraAndThisObjectDistance2 = Vector3.Distance(heroPlayer.GameObject.transform.position, Info.position);
                        if (npcConf.IsMonster())
                        {
                            // Interaction happens once the hero is within interaction distance of
                            // the NPC's current position, or once maxSeekCount chases have ended
                            // in Stand without contact; the counter is reset so the next approach
                            // starts fresh.
                            if (currentSeekCount >= maxSeekCount || Vector3.Distance(heroPlayer.GameObject.transform.position, GameObject.transform.position) <= Default_interactive_dis)
                            {
                                currentSeekCount = 0;
                                RealInteractive();
                                isHeroInAttackRange = false;
                            }
                            else if (cameraAndThisObjectDistance2 <= attackRange && isFleeEnemyComplete)
                            {
                                isHeroInWarningRange = false;
                                // The flag makes the chase start and the effect swap happen once
                                // per entry into attack range, not on every throttled frame.
                                if (!isHeroInAttackRange)
                                {
                                    isHeroInAttackRange = true;
                                    // The chase is skipped if the hero is already targeting this
                                    // NPC, so the NPC does not walk while the hero walks toward
                                    // it.
                                    if (this.heroPlayer.TargetMapObject != this)
                                    {
                                        SeekEnemy();
                                    }
                                    RemoveEffect(waringEffect);
                                    InitEffect(attackEffect, -1, HeadMuzzleTransform.position, HeadMuzzleTransform.rotation, HeadMuzzleTransform.gameObject.layer, GameObject.transform, false, true);
                                }
                            }
                            else if (cameraAndThisObjectDistance2 > attackRange && cameraAndThisObjectDistance2 <= warningRange)
                            {
                                isHeroInAttackRange = false;
                                if (!isHeroInWarningRange)
                                {
                                    isHeroInWarningRange = true;
                                    if (npcConf.funcType == (int)NpcFuncType.worldBossMonster)
                                    {
                                        ActionType = ActionEnumType.idle2;
                                        Toolbar.Instance.showCenterLabel(npcConf.name, true, 1.5f);
                                    }
                                    RemoveEffect(attackEffect);
                                    InitEffect(waringEffect, -1, HeadMuzzleTransform.position, HeadMuzzleTransform.rotation, HeadMuzzleTransform.gameObject.layer, GameObject.transform, false, true);
                                    // The retreat to spawn is started through a zero-delay
                                    // timeout, and the flag is cleared right after so the turn
                                    // toward the hero waits until Stand reports the retreat
                                    // finished.
                                    SetTimeout.Start(FleeEnemy, 0);
                                    isFleeEnemyComplete = false;
                                }
                            }
                            else if (isHeroInWarningRange || isHeroInAttackRange)
                            {
                                RemoveEffect(waringEffect);
                                RemoveEffect(attackEffect);
                                isHeroInAttackRange = false;
                                isHeroInWarningRange = false;
                            }
                        }
                    }
                }
                else
                {
                    //野外监视玩家
                    if (!isResetRotaion && heroPlayer.TargetMapObject == null && cameraAndThisObjectDistance > rotationDistance)
                    {
                        ResetNpcRotation();
                    }
                }
            }
            //野外上方显示按钮
            if (IsFuncNpc() && headIcon != null)
            {
                if (cameraAndThisObjectDistance <= 20f)
                {
                    headIcon.gameObject.SetActive(true);
                    float size = 1f;
                    TweenScale.Begin(headIcon.gameObject, 0.1f, new Vector3(size, size, 1));
                }
                else
                {
                    if (cameraAndThisObjectDistance > 20f && cameraAndThisObjectDistance < 100f)
                    {
                        headIcon.gameObject.SetActive(true);
                        // E.g. a distance of 60 gives per = 0.4 and size = Lerp(1, 0.5, 0.4) =
                        // 0.8; the divisor is 100, not the 80-unit band, so the size is about 0.6
                        // just before 100 and the icon then disappears.
                        float per = (cameraAndThisObjectDistance - 20f) / 100f;
                        float size = Mathf.Lerp(1f, 0.5f, per);
                        TweenScale.Begin(headIcon.gameObject, 0.1f, new Vector3(size, size, 1));
                    }
                    else
                        headIcon.gameObject.SetActive(false);
                }
            }
        }
        // Runs every frame, not throttled, so the NPC turns smoothly toward the hero while it
        // stands in the warning range after its retreat.
        if (isFleeEnemyComplete && isHeroInWarningRange)
        {
            SmoothLookAt(heroPlayer.GameObject.transform.position, 30f);
        }
        HideDialogPop();
    }

    /// <summary>
    /// Drink NPCs of the player's own camp show banquet status; all others pick a random line from
    /// their configured dialog ids, but only when they have some and the cached camera distance is
    /// under popDistance.
    /// </summary>
    protected override void ShowDialogPop(string content = "")
    {
        if (PlayerManager.Instance.HeroPlayer.GameObject != null && this.GameObject != null)
        {
            if (npcConf.funcType == (int)NpcFuncType.drink && Global.ActorInfo.campId == npcConf.camp)
            {
                CheckShowDrinkDialog();
            }
            else
            {
                List<int> dialogContent = SingletonInstance<ConfigManager>.Instance.npcMap[(int)Info.id].dialogIdList;
                if (dialogContent.Count > 0 && cameraAndThisObjectDistance < popDistance)
                {
                    string content1 = SingletonInstance<ConfigManager>.Instance.RandomDialog(dialogContent);
                    base.ShowDialogPop(content1);
                }
            }
        }
    }

    /// <summary>
    /// Picks a message from the drink activity state; in the open state it either shows the
    /// one-shot continue tip (clearing its flag) or shows the remaining time and schedules itself
    /// again 60 seconds later.
    /// </summary>
    void CheckShowDrinkDialog()
    {
        switch (DrinkActivityManager.Instance.currentDrinkActivityStatus)
        {
            case DrinkActivityManager.DrinkActivityStatus.notOpen:
                base.ShowDialogPop(LanguageXml.GetLanguage("宴会还没开启，望少侠去知会首领一声"));
                break;
            case DrinkActivityManager.DrinkActivityStatus.activeByOwnerAndWait:
                base.ShowDialogPop(LanguageXml.GetLanguage("宴会将在") + DrinkActivityManager.Instance.setOpenTime + LanguageXml.GetLanguage("开启，请做好准备"));
                break;
            case DrinkActivityManager.DrinkActivityStatus.open:
                {
                    if (DrinkActivityManager.Instance.isNeedShowContinueTips)
                    {
                        DrinkActivityManager.Instance.isNeedShowContinueTips = false;
                        base.ShowDialogPop(LanguageXml.GetLanguage("宴会还没结束，再来吃点儿吧？"));
                    }
                    else
                    {
                        base.ShowDialogPop(LanguageXml.GetLanguage("距离宴会结束还有") + DrinkActivityManager.Instance.LeftContinueTime / 60 + LanguageXml.GetLanguage("分钟"));
                        SetTimeout.Start(CheckShowDrinkDialog, 60);
                    }
                }
                break;
            case DrinkActivityManager.DrinkActivityStatus.end:
                base.ShowDialogPop(LanguageXml.GetLanguage("本次活动已经结束"));
                break;
        }
    }

    /// <summary>
    /// Hides the bubble once the camera moves past popDistance and otherwise keeps it pinned to the
    /// screen position beside the head; it also cancels any pending CheckShowDrinkDialog timeout.
    /// </summary>
    protected override void HideDialogPop()
    {
        if (randomDialogPop != null && randomDialogPop.IsShow)
        {
            if (cameraAndThisObjectDistance > popDistance)
            {
                base.HideDialogPop();
            }
            randomDialogPop.transform.position = WorldToScreenPosition(HeadMuzzleTransform.position + new Vector3(2f, 0f, 0f));
        }
        SetTimeout.Clear(CheckShowDrinkDialog);
    }

    /// <summary>
    /// Restores the rotation that LoadComplete stored in Info.
    /// </summary>
    void ResetNpcRotation()
    {
        GameObject.transform.rotation = Info.rotation;
        isResetRotaion = true;
    }

    protected override void Deactivate()
    {
        ResetNpcRotation();
        SetTimeout.Clear(CheckShowDrinkDialog);
        // Resetting to 0 means a reactivated NPC waits a full npcMaxFrameCount frames before its
        // next throttled check.
        npcFrameCount = 0;
    }

    protected override void Activate()
    {

    }

    /// <summary>
    /// Camp leaders are checked first and get +3; otherwise world-boss scenes get +1. E.g. with a
    /// base of 2, a camp leader uses 5 in any scene and other NPCs use 3 in a world-boss scene.
    /// </summary>
    public override float Default_interactive_dis
    {
        get
        {
            if (npcConf != null && npcConf.funcType == (int)NpcFuncType.campLeader)
            {
                return default_interactive_dis + 3f;
            }
            if (SceneManager.Instance.ProcessType == 6)
            {
                return default_interactive_dis + 1f;
            }
            return default_interactive_dis;
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        RemoveWorldBossEffect();
        RemoveWorldBossEventListener();
        Info.RemoveEventListener("updateTaskState", onUpdateTaskState);
        // Robot names come from a shared used-name list, so a destroyed robot gives its name back
        // here.
        if (npcConf != null && npcConf.funcType == (int)NpcFuncType.robot)
        {
            SingletonInstance<ConfigManager>.Instance.robotUsedNameList.Remove(name);
        }
        SetTimeout.Clear(CheckShowDrinkDialog);
        // Both pending timeouts are cancelled so neither callback runs after the NPC is gone.
        SetTimeout.Clear(FleeEnemy);
        isResetRotaion = true;
        currentTaskEffect = null;
    }

    /// <summary>
    /// The voice plays only if this NPC is not the last one that spoke (the id is kept on
    /// NpcManager for all NPCs) and no clip of its own is playing; canPlayVoice stays false for the
    /// clip's length.
    /// </summary>
    void playVoice()
    {
        if (npcConf.voice > 0 && canPlayVoice && NpcManager.Instance.lastVoiceNpc != npcConf.ID)
        {
            NpcManager.Instance.lastVoiceNpc = npcConf.ID;
            canPlayVoice = !canPlayVoice;
            SoundManager.Instance.Play(npcConf.voice, false, 0, 0, (SoundPlayer sp) =>
            {
                float time = sp.audio.clip.length;
                SetTimeout.Start(() => { canPlayVoice = true; }, time);
            });
        }
    }

    /// <summary>
    /// Turns only around the vertical axis, because the height difference is zeroed before
    /// LookRotation; camp leaders never turn. isResetRotaion is cleared so Update can later restore
    /// the spawn rotation.
    /// </summary>
    void LookAtTarget()
    {
        if (npcConf.funcType != (int)NpcFuncType.campLeader && heroPlayer != null && heroPlayer.Transform != null && Transform != null)
        {
            var rotDelta = heroPlayer.Transform.position - Transform.position;
            rotDelta.y = 0f;
            Quaternion targetRotation = Quaternion.LookRotation(rotDelta, Vector3.up);
            isResetRotaion = false;
            GameObject.transform.rotation = targetRotation;
        }
    }

    /// <summary>
    /// Order matters: tracking stops first, then the team check blocks most types while the hero is
    /// in a team (team-wanted and dongYing types are exempt), and a pending task on this NPC takes
    /// precedence over its function.
    /// </summary>
    public override void RealInteractive()
    {
        PlayerManager.Instance.HeroPlayer.IsTracking = false;
        if (npcConf != null && GameObject != null)
        {
            playVoice();
            LookAtTarget();
            if (PlayerManager.Instance.HeroModel.IsInTeam && npcConf.funcType != (int)NpcFuncType.teamWanted && npcConf.funcType != (int)NpcFuncType.teamWantedMonster && npcConf.funcType != (int)NpcFuncType.dongYingElite && npcConf.funcType != (int)NpcFuncType.dongYingBoss)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法进行"), 1.5f);
                return;
            }
            bool hasNpcTask = TaskManager.Instance.NpcWithTask((int)Info.id); //判断是否有任务，有的话处理任务逻辑
            if (hasNpcTask)
            {
                return;
            }
            switch (npcConf.funcType)
            {
                case (int)NpcFuncType.player:
                    break;
                case (int)NpcFuncType.suFuJa:
                    break;
                case (int)NpcFuncType.wanted:
                    {
                        if (!AppOpenManager.Contains((int)AppType.TJ_TASK))
                        {
                            PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.TJ_TASK), 1.5f);
                            return;
                        }
                        ActiveManager.Instance.ApplyWantedActiveInfo(true);
                        break;
                    }
                case (int)NpcFuncType.mission:
                    break;
                case (int)NpcFuncType.active:
                    break;
                case (int)NpcFuncType.exchange:
                    break;
                case (int)NpcFuncType.monster:
                case (int)NpcFuncType.worldBossMonster:
                    // Monsters and world-boss monsters refuse a fight while the hero is dead.
                    if (PlayerManager.Instance.HeroPlayer.Info.IsDead)
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("复活中，无法挑战"), 1.5f);
                        return;
                    }

                    // A team leader with a member first asks whether that member is still loading;
                    // the battle starts only from the callback, and the outer method returns at
                    // once without waiting.
                    if(PlayerManager.Instance.HeroModel != null && PlayerManager.Instance.HeroModel.IsTeamLeader && PlayerManager.Instance.HeroModel.teamMemberID > 0)
                    {
                        var memberId = PlayerManager.Instance.HeroModel.teamMemberID;
                        SceneManager.Instance.IsRoleInLoading(memberId, (isLoading, targetMapId) =>
                        {
                            if (isLoading)
                            {
                                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("队员正在准备中，请稍等！"), 1.5f);
                                return;
                            }
                            else
                            {
                                BattleStart();
                                return;
                            }
                        });
                        return;
                    }

                    BattleStart();
                    break;
                case (int)NpcFuncType.eliteMonster:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("功能暂未开启"), 1.5f);
                    return;
                case (int)NpcFuncType.campLeader:
                    {
                        // Only a camp leader of the player's own camp opens the hunt panel, and
                        // only when app 39 is open; otherwise it shows the not-open tip, and other
                        // camps get no response.
                        if (npcConf.camp == Global.ActorInfo.campId)
                        {
                            if (AppOpenManager.Contains(39))
                            {
                                ModuleManager.Show(ModuleEnum.UI_LeaderHunt);
                                return;
                            }
                            PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(39), 1.5f);
                        }
                        break;
                    }
                case (int)NpcFuncType.criminal:
                    // Only the currently active criminal id starts a battle; its dungeon id is
                    // rewritten for the hero's level by setCurrentLevelFuben.
                    if (ActiveManager.Instance.CriminalID > 0 && npcConf.ID == ActiveManager.Instance.CriminalID)
                    {
                        BattleAIManager.BattleStart(setCurrentLevelFuben(npcConf), 10);
                    }
                    break;
                case (int)NpcFuncType.chaseBoard:
                    {
                        if (npcConf.camp == Global.ActorInfo.campId)
                        {
                            ModuleManager.Show(ModuleEnum.UI_CHASE_BOARD);
                        }
                        break;
                    }
                case (int)NpcFuncType.rewardBoard:
                    {
                        // Camp 1 players get one rank panel and every other camp gets the other.
                        ModuleManager.Show(ModuleEnum.UI_REWARD_RANK, Global.ActorInfo.campId == 1 ? CampRank.erengu : CampRank.wulinmeng);
                        break;
                    }
                case (int)NpcFuncType.drink:
                    {
                        if (npcConf.camp == Global.ActorInfo.campId)
                        {
                            ModuleManager.Show(ModuleEnum.UI_FUNCTION_NPC_DIALOG_PANEL, new FunctionNpcModel(NpcFuncType.drink));
                            return;
                        }
                        break;
                    }
                case (int)NpcFuncType.testFormation:
                    {
                        ModuleManager.Show(ModuleEnum.UI_TEST_NPC_DIALOG_PANEL);
                        break;
                    }
                case (int)NpcFuncType.teamWanted:
                    {
                        if (!AppOpenManager.Contains(89))
                        {
                            PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(89), 1.5f);
                            return;
                        }
                        if (TeamManager.Instance.startTeamWantedTask())
                        {
                            ModuleManager.Show(ModuleEnum.UI_FUNCTION_NPC_DIALOG_PANEL, new FunctionNpcModel(NpcFuncType.teamWanted));
                        }
                        break;
                    }
                case (int)NpcFuncType.teamWantedMonster:
                    {
                        if (!PlayerManager.Instance.HeroModel.IsTeamLeader)
                        {
                            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("需要组队才能进入战斗"), 1.5f);
                            return;
                        }
                        if (TaskManager.Instance.teamWantedInfos.TaskID > 0)
                        {
                            TeamManager.Instance.ReqEnterTeamWantedFuben(TaskManager.Instance.teamWantedInfos.fubenID);
                        }
                        else
                        {
                            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未领取通缉任务"), 1.5f);
                        }
                        break;
                    }
                case (int)NpcFuncType.worldBoss:
                    {
                        WorldBossManager.Instance.RequestChallengeWorldBoss();
                        break;
                    }
                case (int)NpcFuncType.dongYingBoss:
                    {
                        DongYingManager.Instance.ReqBossInfo((uint)npcConf.ID);
                        break;
                    }
                case (int)NpcFuncType.dongYingElite:
                    {
                        DongYingManager.Instance.ReqEliteInfo((uint)npcConf.ID);
                        break;
                    }
            }
            
        }
    }

    /// <summary>
    /// NPCs with a camp are challenged only by players of a different camp, with camp 3 going
    /// through ChallengeMonster; NPCs without a camp start a local battle, and the LAO_SHI dungeon
    /// asks first (confirm fights, cancel opens equipment strengthening).
    /// </summary>
    void BattleStart()
    {
        if (npcConf.camp > 0)
        {
            if (Global.ActorInfo.campId != npcConf.camp )
            {
                if (npcConf.camp == 3)
                {
                    CampManager.Instance.ChallengeMonster(npcConf.ID);
                }
                else
                {
                    CampManager.Instance.ChallengeNpc(npcConf.ID);
                }
            }
        }
        else if (FubenId == LAO_SHI_FUBENID)
        {
            Alert.Show(LanguageXml.GetLanguage("老实和尚实力很强，请做好最佳准备，建议提升侠客和装备的等级。"), ConfirmBattle, CancelBattle, "", LanguageXml.GetLanguage("直接开战"), LanguageXml.GetLanguage("前往强化"));
        }
        else
        {
            ConfirmBattle();
        }
    }

    /// <summary>
    /// IsWaitingForFight keeps a second interaction from starting another battle; both actors stop,
    /// the hero faces the NPC, players are hidden, and the scene switch waits 0.6 seconds.
    /// </summary>
    private void ConfirmBattle()
    {
        if (!PlayerManager.Instance.HeroPlayer.IsWaitingForFight)
        {
            Stand();
            heroPlayer.Stand();
            heroPlayer.ActionType = ActionEnumType.startFight;
            heroPlayer.SmoothLookAt(GameObject.transform.position);
            PlayerManager.Instance.HeroPlayer.IsWaitingForFight = true;
            ActionType = ActionEnumType.idle2;
            Toolbar.Instance.showCenterLabel(LanguageXml.GetLanguage("进入战斗场景"), false, 0.1f);
            PlayerManager.Instance.HidePlayer();
            // The coroutine runs on Main.Instance rather than on this NPC, so the delayed battle
            // start does not depend on this object staying alive.
            Main.Instance.StartCoroutine(BattleStart(0.6f));
        }
    }

    private void CancelBattle()
    {
        ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0, EquipNewPanel.EquipPanelFlag.QIANG_HUA));
    }

    /// <summary>
    /// In world-boss scenes, world-boss monsters start a PVE battle and other monsters a PVEN
    /// battle; everywhere else it is PVE.
    /// </summary>
    IEnumerator BattleStart(float time)
    {
        yield return new WaitForSeconds(time);

        if (SceneManager.Instance.ProcessType == 6)
        {
            if (Global.IsDebug) Debug.Log(LanguageXml.GetLanguage("进入战斗副本") + FubenId);
            if (npcConf.funcType == (int)NpcFuncType.worldBossMonster)
            {
                BattleAIManager.BattleStart(FubenId, PKType.PVE);
            }
            else
            {
                BattleAIManager.BattleStart(FubenId, PKType.PVEN);
            }
        }
        else
        {
            BattleAIManager.BattleStart(FubenId, PKType.PVE);
        }
    }

    private bool IsFuncNpc()
    {
        return npcConf != null && npcConf.funcType > 0;
    }

    /// <summary>
    /// Assigning the same id does nothing; a new id starts an asset load that ends in LoadComplete,
    /// and dongYing elite and boss NPCs load the id with a "Battle" prefix.
    /// </summary>
    public override int ActionResId
    {
        set
        {
            if (ActionResId != value)
            {
                actionResId = value;
                if (npcConf.funcType == (int)NpcFuncType.dongYingElite || npcConf.funcType == (int)NpcFuncType.dongYingBoss)
                {
                    Main.Instance.StartLoad("Battle" + ActionResId, LoadComplete);
                }
                else
                {
                    Main.Instance.StartLoad(ActionResId.ToString(), LoadComplete);
                }

            }
        }
        get
        {
            return actionResId;
        }
    }

    protected override void InitMapGameObject()
    {
        // The config must be set before base.InitMapGameObject, because the overrides it triggers
        // read npcConf.
        npcConf = SingletonInstance<ConfigManager>.Instance.npcMap[(int)Info.id];
        base.InitMapGameObject();
    }

    protected override void LoadComplete(GameObject go, string name)
    {
        // These function types stay active at any distance instead of being deactivated by the
        // distance check.
        if (npcConf.funcType == (int)NpcFuncType.campLeader || npcConf.funcType == (int)NpcFuncType.drink || npcConf.funcType == (int)NpcFuncType.dongYingElite || npcConf.funcType == (int)NpcFuncType.dongYingBoss)
        {
            IsNeedCheckDeactiveByDis = false;
        }
        base.LoadComplete(go, name);
        // The loaded transform is saved as the spawn point; Position, Rotation, ResetNpcRotation,
        // FleeEnemy and the world-boss range checks all read these values later.
        Info.position = GameObject.transform.position;
        Info.rotation = GameObject.transform.rotation;
        if (this.npcConf.funcType == (int)NpcFuncType.worldBoss)
        {
            shadow.transform.localScale = Vector3.one * 1.5f;
        }
        // Shows the initial task marker, subscribes world-boss events, and applies the current
        // world-boss state once without waiting for an event.
        onUpdateTaskState(null);
        AddWorldBossEventListener();
        OnWorldBossActive(null);
    }

    void AddWorldBossEventListener()
    {
        if (npcConf != null && npcConf.funcType == (int)NpcFuncType.worldBoss)
        {
            WorldBossManager.AddEventListener("WorldBossActive", OnWorldBossActive);
            WorldBossManager.AddEventListener("WorldBossEnd", OnWorldBossEnd);
        }
    }

    void RemoveWorldBossEventListener()
    {
        if (npcConf != null && npcConf.funcType == (int)NpcFuncType.worldBoss)
        {
            WorldBossManager.RemoveEventListener("WorldBossActive", OnWorldBossActive);
            WorldBossManager.RemoveEventListener("WorldBossEnd", OnWorldBossEnd);
        }
    }

    /// <summary>
    /// State 2 and state 1 each get their own effect; any other state just clears both effects.
    /// This only applies to world-boss NPCs with main info present.
    /// </summary>
    void OnWorldBossActive(BaseEvent e)
    {
        if (npcConf != null && npcConf.funcType == (int)NpcFuncType.worldBoss && WorldBossManager.Instance.worldBossMainInfo != null)
        {
            RemoveWorldBossEffect();
            if (WorldBossManager.Instance.worldBossMainInfo.state == 2)
            {
                InitEffect(1000383, -1, mapObject.transform.localPosition, Quaternion.identity, GameObject.layer, GameObject.transform, false, true);
            }
            else if (WorldBossManager.Instance.worldBossMainInfo.state == 1)
            {
                InitEffect(1000412, -1, mapObject.transform.localPosition, Quaternion.identity, GameObject.layer, GameObject.transform, false, true);
            }
        }
    }

    void OnWorldBossEnd(BaseEvent e)
    {
        RemoveWorldBossEffect();
    }

    void RemoveWorldBossEffect()
    {
        if (npcConf != null && npcConf.funcType == (int)NpcFuncType.worldBoss)
        {
            RemoveEffect(1000383);
            RemoveEffect(1000412);
        }
    }

    /// <summary>
    /// Base AI is set up for camp-3 NPCs and for monsters in world-boss scenes; the other steps run
    /// for every NPC.
    /// </summary>
    protected override void InitAI()
    {
        if (npcConf.camp == 3)
        {
            base.InitAI();
        }
        else if (SceneManager.Instance.ProcessType == 6 && npcConf.IsMonster())
        {
            base.InitAI();

        }
        if (npcConf.IsMonster())
        {
            warningRange = npcConf.warningRange;
            // E.g. a warningRange of 10 gives an attackRange of 6.
            attackRange = npcConf.warningRange * 0.6f;
            if (Global.IsDebug)
            {
                // In debug builds two gizmo circles show the warning radius (green) and the attack
                // radius (red) around the NPC.
                HeGizmosCircle hgc = GameObject.AddComponent<HeGizmosCircle>();
                hgc.m_Transform = GameObject.transform;
                hgc.m_Radius = warningRange;
                hgc.m_Color = Color.green;

                HeGizmosCircle hgc2 = GameObject.AddComponent<HeGizmosCircle>();
                hgc2.m_Transform = GameObject.transform;
                hgc2.m_Radius = attackRange;
                hgc2.m_Color = Color.red;
            }
        }
        if (SceneManager.Instance.ProcessType == 6)
        {
            npcMaxFrameCount = 5;
        }
        else
        {
            npcMaxFrameCount = 60;
        }
        // Setting heroPlayer here enables the hero logic in Update, which is skipped while it is
        // null.
        heroPlayer = PlayerManager.Instance.HeroPlayer;
    }

    /// <summary>
    /// Robots use the role event actor; other NPCs get the NPC event actor with A* speed 5 only
    /// outside world-boss scenes, so world-boss NPCs that are not robots get no event actor here.
    /// </summary>
    protected override void InitEventActorManager()
    {
        if (npcConf.funcType == (int)NpcFuncType.robot)
        {
            eventActor = mapObject.AddComponent<RoleEventActorManager>();
            eventActor.Player = this;
        }
        else if (SceneManager.Instance.ProcessType != 6)
        {
            eventActor = mapObject.AddComponent<NpcEventActorManager>();
            eventActor.Player = this;
            this.AStarController.Speed = 5;
        }
    }

    protected override Quaternion Rotation
    {
        get { return Info.rotation; }
    }

    public override Vector3 Position
    {
        get { return Info.position; }
    }

    protected override Transform MapObjectContainer
    {
        get { return ((MapScene)SceneManager.Instance.Scene).NpcParent.transform; }
    }

    /// <summary>
    /// Replaces the third digit of the configured dungeon id with a level tier: Level / 10 - 1,
    /// floored at 0 and capped at 9. E.g. fubenId 12345 at level 35 gives digits 1,2,3,4,5, tier 2,
    /// and result 12245. The id needs at least three digits for index 2 to exist.
    /// </summary>
    private int setCurrentLevelFuben(NpcConf conf)
    {
        int id = conf.fubenId;
        int format = 10;
        int length = id.ToString().Length;
        int tempInt = id;
        int[] temp = new int[length];
        // Splits the id into decimal digits, most significant digit first.
        for (int i = 0; i < length; i++)
        {
            temp[length - 1 - i] = tempInt % format;
            tempInt = tempInt / format;
        }
        uint level = Global.ActorInfo.Level / 10 > 0 ? Global.ActorInfo.Level / 10 - 1 : 0;
        if (level >= 9)
        {
            level = 9;
        }
        temp[2] = (int)level;
        int maxfubenid = 0;
        // Rebuilds the number from the digits, with the last one as the units digit.
        for (int i = 0; i < length; i++)
        {
            maxfubenid += (int)(temp[length - 1 - i] * Math.Pow(10, i));
        }
        return maxfubenid;
    }

    /// <summary>
    /// Every Stand marks a retreat as finished. A monster stopping in attack range counts one
    /// failed chase and sets the frame counter to its maximum, so the next frame runs the range
    /// checks again.
    /// </summary>
    public override void Stand()
    {
        base.Stand();
        isFleeEnemyComplete = true;
        if (isHeroInAttackRange && npcConf.IsMonster())
        {
            npcFrameCount = npcMaxFrameCount;
            isHeroInAttackRange = false;
            currentSeekCount++;
        }
    }

    /// <summary>
    /// Uses the NPC's own speed if positive, otherwise 1.3 times the hero's speed so it can catch
    /// up. Only when attackRange equals float.MaxValue and the hero is beyond warningRange does it
    /// go through ConstantPathUtil, which calls the Vector3 overload.
    /// </summary>
    void SeekEnemy()
    {
        if (Speed > 0)
        {
            this.AStarController.Speed = Speed;
        }
        else
        {
            this.AStarController.Speed = heroPlayer.Speed * 1.3f;
        }
        if (attackRange == float.MaxValue && Vector3.Distance(GameObject.transform.position, heroPlayer.GameObject.transform.position) > warningRange)
        {
            ConstantPathUtil.Start(SeekEnemy, heroPlayer.GameObject.transform.position, 35000);
        }
        else
        {
            WalkBy(heroPlayer.GameObject.transform.position, true, true);
        }
    }

    /// <summary>
    /// Moves the NPC straight to the given position and then walks toward the hero.
    /// </summary>
    void SeekEnemy(Vector3 pos)
    {
        GameObject.transform.position = pos;
        WalkBy(heroPlayer.GameObject.transform.position, true, true);
    }

    /// <summary>
    /// Walks back to the spawn point saved in Info.position; Stand at arrival sets
    /// isFleeEnemyComplete again.
    /// </summary>
    void FleeEnemy()
    {
        WalkBy(Info.position, false, true);
    }

    protected override void AddAIAndSetSpawnPos()
    {
        // InitAI is deferred one frame while the spawn position is placed now, so heroPlayer and
        // the ranges are missing for that first frame.
        Main.RunInNextFrame(() =>
        {
            InitAI();
        });
        SetSpawnPosByLinecast(Position, 0.0f);
    }
}
