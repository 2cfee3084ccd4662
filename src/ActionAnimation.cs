/*
 * Drives one battle unit: it holds the unit's animator action, plays an attack as a sequence of
 * timed steps, spreads hits to targets, shows and hides attached effects, and passes buff queries
 * on to a BuffBehaviour added in Awake. An attack starts with StartAttack, whose coroutine waits
 * for resource preloading and then sets the attack action. Update sees when the animator has
 * entered that state, schedules NextActionBy and moves the unit with iTween. Animation events,
 * effect callbacks, hit callbacks and timers each set one of four completion flags. NextAction
 * only ends the attack, or starts its next step, once all four are set and the special buff check
 * passes. In, Alive and DestroyAll reset or tear down this shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionAnimation : BaseAnimation
{
    /// <summary>
    /// Grid slot index; the IsDead setter passes it to FightManager together with campType.
    /// </summary>
    public int index = 0;

    public int outIndex = 0;

    public int campType = 0;

    public int sex = 0;

    public GameObject rotateTarget;

    public GameObjectModel gameObjectModel;

    // 0 target 1 self 2 nolook
    public int lookTargetType = 0;

    public bool isMainHero = false;

    public bool isCopy = false;

    public bool isHeti = false;

    public ActionAnimation attackAnimation;

    public FightActionModel fightActionModel;

    public ActionAnimation parent;

    /// <summary>
    /// Position and rotation captured in Appear; ResetAction returns the unit here, and attackers
    /// use the target's copy as the anchor point for their movement path.
    /// </summary>
    public Vector3 inStayPosition;

    public Quaternion inStayRotation;

    public bool isBeAttackComplete = false;

    /// <summary>
    /// Hits still owed to targets in the current step: StartAttack sets it to hits per target times
    /// target count, and BeAttackCompleteBy counts it down.
    /// </summary>
    public int beAttackPlayCount = 0;

    public int skillId = 0;

    public int skillProcId = 0;

    private enum EffectPositionType
    {
        body = 0,
        head = 1,
    }

    public int HeroId
    {
        get
        {
            return gameObjectModel.battleHeroInfo.HeroID;
        }
    }

    public FightPreloadProxy FightResLoadProxy
    {
        get
        {
            return fightResLoadProxy;
        }
    }

    public bool IsAtomic
    {
        get
        {
            return isAtomic;
        }
        set
        {
            isAtomic = value;
            // Keeps the animator's "isAtomic" parameter in step with the field, so state
            // transitions can branch on it.
            animator.SetBool("isAtomic", isAtomic);
        }
    }

    public ActionAnimation TargetActionAnimation
    {
        get
        {
            return targetActionAnimation;
        }
        set
        {
            targetActionAnimation = value;
            // Also caches the target's GameObject for LookAt and distance calls; assigning the
            // public targetActionAnimation field directly skips this, and a null value throws
            // here.
            targetGameObject = targetActionAnimation.gameObject;
        }
    }

    public bool IsAttacking
    {
        get
        {
            return isAttacking;
        }
    }

    public bool IsTriggered
    {
        get
        {
            return isTriggered;
        }
        set
        {
            isTriggered = value;
        }
    }

    /// <summary>
    /// Set when an attack action is requested; Update clears it once the animator has actually
    /// entered that state, and only then schedules the rest of the step.
    /// </summary>
    bool isStartAttacking = false;

    /// <summary>
    /// The four completion flags below are checked together in NextAction; each is cleared or set
    /// at the start of a step and set again by its own completion path.
    /// </summary>
    bool isAttackActionComplete = false;

    bool isAttackEffectComplete = false;

    bool isSkillEffectComplete = false;

    /// <summary>
    /// Cached at StartAttack and passed to targets as part of hasNext, so they know another fight
    /// action follows.
    /// </summary>
    bool isHasNextFightAction = false;

    GameObject targetGameObject;

    public ActionAnimation targetActionAnimation;

    public bool isPlayAppearEffectComplete = false;

    public bool isAttacking = false;

    bool isStartOuting = false;

    bool isWining = false;

    /// <summary>
    /// Records that an animation event, or a delayed hit list, has already driven effects or hits
    /// this step, so NextActionBy does not drive them a second time.
    /// </summary>
    bool isTriggeredEvent = false;

    bool hasNextAction = false;

    bool isDead = false;

    bool isFly = false;

    bool isSelected = false;

    bool isLooking = false;

    /// <summary>
    /// Seconds spent between requesting an action and the animator entering it; Update subtracts
    /// this from the action length so timers still end with the clip.
    /// </summary>
    float delayTime = 0f;

    /// <summary>
    /// Number of SkillEffectPlay components still running; SkillEffectPlayComplete counts down, and
    /// the step's skill effects count as finished when it reaches zero.
    /// </summary>
    int skillEffectPlayCount = 0;

    List<SkillEffectPlay> skillEffectPlayList;

    FightBeAttackModel fightBeAttackModel;

    SkillCameraPlay skillCameraPlay;

    BeAttackAnimation beAttackAnimation;

    /// <summary>
    /// Hit rounds still due this step, taken from actionEventCount; each be-attack round lowers it,
    /// and PlayLeft fires whatever remains.
    /// </summary>
    int totalTriggerEventCount = 0;

    BeAttackFlyAnimation beAttackFlyAnimation;

    public bool isTriggered = false;

    public BeAttackAnimation BeAttackAnimation
    {
        get
        {
            return beAttackAnimation;
        }
        set
        {
            beAttackAnimation = value;
        }
    }

    public bool isWaitingTrigger = false;

    /// <summary>
    /// Cursor into SkillProcConf.beAttackModelList; GetBeAttackModel uses it to cycle through the
    /// models.
    /// </summary>
    int beAttackModelIndex = 0;

    bool isAtomic = false;

    /// <summary>
    /// Guards against spawning a second tip effect while the first one is still loading and cannot
    /// yet be found by name.
    /// </summary>
    bool isBigSkillTipEffectShow = false;

    FightPreloadProxy fightResLoadProxy;

    BuffBehaviour buffBehaviour;

	/// <summary>
	/// Finds the required "Muzzle" child and adds the helper components; BeAttackFlyAnimation is
	/// only fetched, so it must already be on the object, because In calls it without a null check.
	/// </summary>
	void Awake () {
        HeadMuzzle = transform.Find("Muzzle").gameObject;

        fightResLoadProxy = gameObject.AddComponent<FightPreloadProxy>();

        NameAndHp = gameObject.AddComponent<NameAndHp>();

        this.animator = GetComponent<Animator>();

        this.ActionType = CommonActionType.stay1;

        // Hash used for the "actionType" animator integer, which selects the animator state by
        // number.
        this.actionTypeHash = Animator.StringToHash("actionType");

        this.animator.SetInteger(this.actionTypeHash, this.ActionType);

        beAttackAnimation = gameObject.AddComponent<BeAttackAnimation>();

        buffBehaviour = gameObject.AddComponent<BuffBehaviour>();

        skillEffectPlayList = new List<SkillEffectPlay>();

        MeshRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();

        GeneralUtils.SetCommonShader(gameObject);

        skillCameraPlay = gameObject.AddComponent<SkillCameraPlay>();

        beAttackFlyAnimation = gameObject.GetComponent<BeAttackFlyAnimation>();

        // Movement comes from iTween and direct transform writes, so root motion is off;
        // AlwaysAnimate keeps state timing running while off screen, which Update's timing relies
        // on.
        animator.applyRootMotion = false;

        animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
	}

    /// <summary>
    /// Animation event handler. If the skill effect is already finished but the attack action is
    /// not, the next be-attack model is applied to every target as one hit round. Otherwise, while
    /// the action is still running, it records which muzzle fired and starts a skill effect.
    /// </summary>
    private void triggerEvent(int index) {
        if (isAttacking) {
            isTriggeredEvent = true;
            // Nothing happens once the action is complete; NextActionBy handles that stage
            // instead.
            if (isSkillEffectComplete && !isAttackActionComplete) {
                BeAttackModel beAttackModel = GetBeAttackModel();
                if (beAttackModel != null) {
                    totalTriggerEventCount--;
                    foreach (FightBeAttackModel value in fightActionModel.fightBeAttackModelList) {
                        value.beAttackModel = beAttackModel;
                        BeAttack(value);
                    }
                }
            } else if (!isAttackActionComplete) {
                triggeredMuzzleIndex = index;
                ShowSkillEffect();
            }
        }
    }

    /// <summary>
    /// Delayed hit round used by StartAttack's delay list and by PlayLeft; after the wait it does
    /// the same as triggerEvent's hit branch and lowers the remaining round count.
    /// </summary>
    IEnumerator BeAttack(float time) {
        yield return new WaitForSeconds(time);
        BeAttackModel beAttackModel = GetBeAttackModel();
        if (beAttackModel != null) {
            totalTriggerEventCount--;
            foreach (FightBeAttackModel value in fightActionModel.fightBeAttackModelList) {
                value.beAttackModel = beAttackModel;
                BeAttack(value);
            }
        }
    }

    private void triggerSoundEvent(int id) {
        SoundManager.Instance.Play(id, false, 0f, 0f, null, false, false, 2);
    }

    private void triggerEffectSoundEvent(int id) {
        SoundManager.Instance.Play(id, false, 0f, 0f, null, false, false, 2);
    }

    public void SoundEvent(int id) {
        triggerSoundEvent(id);
    }

    private void EffectSoundEvent(int id) {
        SoundManager.Instance.Play(id, false, 0f, 0f, null, false, false, 2);
    }

    /// <summary>
    /// Animation event that resumes the fight and applies a new fight speed, but only while this
    /// unit is attacking.
    /// </summary>
    private void triggerEvent2(float speed) {
        if (isAttacking) {
            FightManager.Instance.Resume();
            FightManager.Instance.ChangeSpeed(speed);
        }
    }

	void Update () {
        // Each frame it checks whether the animator has entered the state named after the current
        // ActionType number, for example "Base Layer.701", and starts the pending step's timers
        // then.
        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // The time between the request and entering the state is added up so it can be taken off
        // the clip length below.
        if (isStartAttacking || isStartOuting) {
            delayTime += Time.deltaTime;
        }
        if (animatorStateInfo.nameHash == Animator.StringToHash("Base Layer." + ActionType)) {
            if (ActionType == CommonActionType.stay1) {
                // Idle playback is slowed while the unit is in stay1.
                animator.speed = 0.6f;
            }
            float actionTime;
            // Real duration is clip length divided by speed, for example a 2s clip at 0.5 speed
            // lasts 4s; at speed 0 the raw length is used to avoid dividing by zero.
            if (animator.speed > 0) {
                actionTime = animatorStateInfo.length / animator.speed;
            } else {
                actionTime = animatorStateInfo.length;
            }
            if (isStartAttacking) {
                isStartAttacking = false;
                float actionPathParam = SkillProcConf.actionPathParam;
                int actionPlayLoopType = SkillProcConf.actionPlayLoopType;
                // A loop type of 0 counts as a single play, so the action time is never multiplied
                // to zero.
                if (actionPlayLoopType == 0) {
                    actionPlayLoopType = 1;
                }
                // Worked case: a 4s action looped 2 times gives 8s, and with 0.3s of delay 7.7s
                // remain; with actionPathParam 0 the step continues after 7.7s plus 0.05s padding.
                actionTime *= actionPlayLoopType;
                actionTime -= delayTime;
                float continueTime = actionPathParam > 0 ? actionPathParam : actionTime;
                // Started by name so StopAttack can cancel it with StopCoroutine("NextActionBy").
                StartCoroutine("NextActionBy", continueTime + 0.05f);
                SmoothLookAtBy(lookTargetType);

                Vector3 targetPosition = GetTargetPosition(SkillProcConf.actionPathType, continueTime);
                // Path types 1 and 3 move in a straight line to the target position; 2 and 4 pass
                // through pointPathList offsets, relative to the current position, before ending
                // at the target position; the move lasts the same continueTime as the action.
                switch (SkillProcConf.actionPathType) {
                    case 1:
                    case 3:
                        Hashtable hashtable = new Hashtable();
                        hashtable.Add("easetype", SkillProcConf.ActionPathEaseType);
                        hashtable.Add("time", continueTime);
                        hashtable.Add("position", targetPosition);
                        iTween.MoveTo(gameObject, hashtable);
                        break;
                    case 2:
                    case 4:
                        List<Vector3> positionList = new List<Vector3>();
                        positionList.Add(gameObject.transform.position);
                        for (int i = 0; i < SkillProcConf.pointPathList.Count; i++) {
                            positionList.Add(gameObject.transform.position + SkillProcConf.pointPathList[i]);
                        }
                        positionList.Add(targetPosition);
                        Hashtable hashtable2 = new Hashtable();
                        hashtable2.Add("path", positionList.ToArray());
                        hashtable2.Add("time", continueTime);
                        hashtable2.Add("easetype", SkillProcConf.ActionPathEaseType);
                        iTween.MoveTo(gameObject, hashtable2);
                        break;
                    default:
                        break;
                }
                // Only the types that move toward the target (1 and 2) show the ghost trail, and
                // NextActionBy hides it.
                if (SkillProcConf.actionPathType == 1 || SkillProcConf.actionPathType == 2) {
                    ShowGhost();
                }
            } else if (isStartOuting) {
                isStartOuting = false;
                actionTime -= delayTime;
                OutAction(actionTime);
            } else if (isWining) {
                isWining = false;
                actionTime -= delayTime;
                StartCoroutine(WinComplete(actionTime));
            }
            // Reset every time the state matches, so idle frames do not build up delay.
            delayTime = 0f;
        }
	}

    public BeAttackFlyAnimation BeAttackFlyAnimation
    {
        get
        {
            return beAttackFlyAnimation;
        }
        set
        {
            beAttackFlyAnimation = value;
        }
    }

    public SkillCameraPlay SkillCameraPlay
    {
        get
        {
            return skillCameraPlay;
        }
    }

    public override int ActionType
    {
        get
        {
            return actionType;
        }
        set
        {
            // Once the unit is dead, only the die action can be set, so later requests cannot take
            // a dead unit out of its death pose.
            if (value == CommonActionType.die || !isDead) {
                actionType = value;
                animator.SetInteger("actionType", ActionType);
            }
        }
    }

    IEnumerator ResetSceneSpeed(float time) {
        yield return new WaitForSeconds(time);
        FightManager.Instance.Resume();
    }

    /// <summary>
    /// Returns the unit to stay1 after the given time.
    /// </summary>
    private void OutAction(float actionTime) {
        StartCoroutine(OutComplete(actionTime));
    }

    public bool IsLooking {
        get {
            return isLooking;
        }
        set {
            isLooking = value;
        }
    }

    public bool IsRendering() {
        return NameAndHp.IsRendering();
    }

    public bool IsDead {
        get {
            return isDead;
        }
        set {
            // Only a real change acts. On death the effects, buffs and HUD are cleared, and the
            // grid status is updated for both death and revival.
            if (isDead != value) {
                isDead = value;
                FightManager.Instance.UpdateGridStatus(index, campType, isDead);
                if (isDead) {
                    HideAllEffect();
                    HideAllEffect2();
                    buffBehaviour.BuffList.Clear();
                    NameAndHp.HideHudWithoutShadow();
                }
            }
        }
    }

    /// <summary>
    /// Revives the unit from server hero data, plays a revive effect, and calls In to restore its
    /// idle pose and completion flags.
    /// </summary>
    public void Alive(BattleHeroInfo battleHeroInfo) {
        MaxHp = battleHeroInfo.Blood;
        Hp = battleHeroInfo.BloodCurrent;
        ExtraMaxHp = battleHeroInfo.DBloodTotal;
        ExtraHp = battleHeroInfo.DBloodCurrent;
        this.isCopy = battleHeroInfo.IsCopy;
        IsDead = false;
        NameAndHp.ShowBloodBar();
        ShowEffect(1000535, 2, gameObject, true, 0, false);
        In();
    }

    public void Die() {
        Hp = 0;
        ExtraHp = 0;
        // IsDead is set before the action, which the ActionType setter still allows because the
        // value is die.
        IsDead = true;
        ActionType = CommonActionType.die;
    }

    public void RemoveAllCopy() {
        buffBehaviour.RemoveAllCopy();
    }

    public bool IsSelected {
        get {
            return isSelected;
        }
        set {
            isSelected = value;
            // Selection shows a marker effect, with one id for the own camp and another for the
            // other camp, at the head muzzle if there is one. It has no timed disposal (-1) and is
            // not pushed to the list, so only the else branch removes it.
            if (isSelected) {
                GameObject parent = HeadMuzzle != null ? HeadMuzzle : gameObject;
                if (campType == HeroCampType.self) {
                    ShowEffect(1000621, -1, parent, false, 0, false, false);
                } else {
                    ShowEffect(1000611, -1, parent, false, 0, false, false);
                }
                // The name is shown only while the unit is visible; Show shows it later for a unit
                // that is still selected.
                if (IsShow()) {
                    NameAndHp.ShowName();
                }
            } else {
                if (campType == HeroCampType.self) {
                    HideEffect(1000621);
                } else {
                    HideEffect(1000611);
                }
                NameAndHp.HideName();
            }
        }
    }

    public bool IsFly {
        get {
            return isFly;
        }
        set {
            isFly = value;
        }
    }

    /// <summary>
    /// Where the attacker moves for the current step. For path types 1 and 2 it is a point in front
    /// of the target's idle position, along the target's facing.
    /// </summary>
    private Vector3 GetTargetPosition(int actionPathType, float actionContinueTime) {
        if (actionPathType == 1 || actionPathType == 2) {
            // Only the horizontal length of actionTarget is used, not its direction: for (3,0,4)
            // the length is 5, and with the target facing 90° in y the offset is (5,0,0) from the
            // target's inStayPosition.
            if (Vector3.Distance(SkillProcConf.actionTarget, Vector3.zero) > 0) {
                float mul = SkillProcConf.actionTarget.x * SkillProcConf.actionTarget.x + SkillProcConf.actionTarget.z * SkillProcConf.actionTarget.z;
                mul = Mathf.Sqrt(mul);
                Vector3 startPosition = targetActionAnimation.inStayPosition;

                Quaternion r = targetActionAnimation.transform.rotation;
                Vector3 eulerAngles = r.eulerAngles;
                float rad = eulerAngles.y * Mathf.Deg2Rad;
                float x = Mathf.Sin(rad) * mul;
                float z = Mathf.Cos(rad) * mul;
                return new Vector3(startPosition.x + x, startPosition.y, startPosition.z + z);
            } else if (fightActionModel.Type == 3) {
                BeAttackFlyAnimation flyAnimation = targetActionAnimation.BeAttackFlyAnimation;
                Vector3 targetPosition = flyAnimation.GetGameObjectMoveToPos(actionContinueTime);
                return new Vector3(fightActionModel.outForFightPosition3.x, targetPosition.y, fightActionModel.outForFightPosition3.z);
            } else {
                // Without a configured offset, the attacker stops 3 units in front of the target.
                float length = 3;
                Vector3 startPosition = targetActionAnimation.inStayPosition;
                float rad = targetActionAnimation.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
                float x = Mathf.Sin(rad) * length;
                float z = Mathf.Cos(rad) * length;
                return new Vector3(startPosition.x + x, startPosition.y, startPosition.z + z);
            }
        } else if (actionPathType == 3 || actionPathType == 4) {
            if (fightActionModel.Type == 3) {
                return fightActionModel.outForFightPosition2;
            } else {
                return fightActionModel.outForFightPosition;
            }
        }
        // Any other path type gets a zero position, but Update does not move the unit for those
        // types.
        return Vector3.zero;
    }

    /// <summary>
    /// Records the idle pose that ResetAction and attackers use later, then faces the rotate target
    /// if there is one.
    /// </summary>
    public void Appear() {
        ActionType = CommonActionType.stay1;
        inStayPosition = transform.position;
        inStayRotation = transform.rotation;
        if (rotateTarget != null) {
            transform.LookAt(rotateTarget.transform.position);
        }
    }

    /// <summary>
    /// Hides the unit and its HUD, then shows them again after the delay. Negative delays are
    /// clamped to 0, and the coroutine is started by name so Hide can cancel it.
    /// </summary>
    public void PlayAppearEffect(float delayTime = .5f) {
        Hide();
        NameAndHp.HideHud();
        delayTime = Mathf.Max(0, delayTime);
        isPlayAppearEffectComplete = false;
        StartCoroutine("PlayAppearEffectComplete", delayTime);
    }

    IEnumerator PlayAppearEffectComplete(float t) {
        yield return new WaitForSeconds(t);
        isPlayAppearEffectComplete = true;
        Show();
        NameAndHp.ShowHud();
        // Copies get their own appear effect; original units get one only on the own camp.
        if (isCopy) {
            InitEffect(300110, 1f, gameObject.transform.position, Quaternion.identity, LayerMask.NameToLayer("Default"), true, null, false);
        } else {
            if (campType == HeroCampType.self) {
                InitEffect(10100003, 2, gameObject.transform.position, Quaternion.identity, LayerMask.NameToLayer("Default"), true, null, false);
            }
        }
    }

    /// <summary>
    /// With isPlayOutActon, plays action 701 and turns the camera rig to look at this unit; Update
    /// returns the unit to stay1 when the clip ends. Without it, the unit goes back to stay1 after
    /// 0.5s. Either way it plays the pursue effect for the given type and returns 0.5.
    /// </summary>
    public float Out(int pursueType, bool isPlayOutActon) {
        if (isPlayOutActon) {
            isStartOuting = true;
            ActionType = 701;
            Vector3 f = transform.position - Camera.main.transform.parent.position;
            Quaternion q = Quaternion.LookRotation(f, Vector3.up);
            Camera.main.transform.parent.rotation = q;
        } else {
            OutAction(0.5f);
        }
        if (pursueType == SkillPursue.A_ER_FA) {
            PlayPursueEffect(300101);
        } else if (pursueType == SkillPursue.BEI_TA) {
            PlayPursueEffect(300102);
        } else if (pursueType == SkillPursue.GA_MA) {
            PlayPursueEffect(300103);
        }
        return 0.5f;
    }

    private void PlayPursueEffect(int id) {
        // Uses a pooled instance if the pool has one, otherwise the effect is loaded by id; the
        // pursue sound plays in both cases.
        GameObject pursueEffect = PrefabPoolManager.Instance.GetGameObject(id.ToString());
        if (pursueEffect != null) {
            ShowEffect(pursueEffect, id, 1f, gameObject, true, 0, true);
        } else {
            ShowEffect(id, 1f, gameObject, true, 0, true);
        }
        SoundManager.Instance.Play(205001, false, 0f, 0f, null, false, false, 2);
    }

    IEnumerator ResetSceneStatic(float time) {
        yield return new WaitForSeconds(time);
        FightManager.Instance.ShowSceneStatic();
    }

    /// <summary>
    /// Stops all movement, hit and fly coroutines, restores the idle pose, and marks every
    /// completion flag as done, so no pending step can still call NextAction. It does nothing once
    /// the unit has been destroyed.
    /// </summary>
    public void In() {
        if (!IsDestroyAll) {
            ResetGameObjectColor();
            iTween.Stop(gameObject);
            beAttackAnimation.StopBeAttack();
            beAttackAnimation.StopAllCoroutines();
            beAttackFlyAnimation.StopAllCoroutines();
            beAttackAnimation.CheckDie(false);
            ResetAction();
            HideAllEffect();
            isAttacking = false;
            isAttackActionComplete = true;
            isAttackEffectComplete = true;
            isBeAttackComplete = true;
            isSkillEffectComplete = true;
            isLooking = false;
            lookTargetType = 2;
        }
    }

    public void Win() {
        // Update sees isWining when the win state is entered and returns the unit to stay1 after
        // the clip length.
        ActionType = CommonActionType.win;
        isWining = true;
    }

    public void WaitForStartAttack(Vector3 position) {
        transform.position = position;
        // Needs targetGameObject, which is only set through the TargetActionAnimation setter.
        transform.LookAt(targetGameObject.transform);
    }

    public void SmoothLookAtBy(int lookAtType)
    {
        if (!IsDestroyAll)
        {
            // lookAt: the target turns toward this unit once, guarded by its isLooking flag, and
            // this unit turns toward the target unless the target has been destroyed. zero: this
            // unit's rotation is overwritten and the target turns toward it.
            if (lookAtType == (int)LookAtType.lookAt) {
                if (targetActionAnimation && !targetActionAnimation.isLooking) {
                    targetActionAnimation.SmoothLookAt(transform.position, 200);
                    targetActionAnimation.isLooking = true;
                }
                if (!targetActionAnimation.IsDestroyAll) {
                    SmoothLookAt(targetGameObject.transform.position, 200);
                }
            } else if (lookAtType == (int)LookAtType.zero) {
                transform.rotation = new Quaternion();
                targetActionAnimation.SmoothLookAt(transform.position, 200);
            }

            // Stored even for other values, so later calls during the step repeat the same choice.
            lookTargetType = lookAtType;
        }
    }

    public void SmoothLookAtBy() {
        if (targetGameObject != null) {
            SmoothLookAt(targetGameObject.transform.position, 200);
        }
    }

    public void StopAttack() {
        // Marks the action as done and cancels the pending end-of-step timer; other coroutines
        // keep running.
        if (fightActionModel != null) {
            fightActionModel.isComplete = true;
        }
        StopCoroutine("NextActionBy");
    }

    /// <summary>
    /// Starts one step of a fight action; NextAction calls it again for each following step of the
    /// same model. It caches the data for the step, then continues in the coroutine overload.
    /// </summary>
    public void StartAttack(FightActionModel fightActionModel) {
        isHasNextFightAction = FightManager.Instance.HasNextFightAction();

        this.fightActionModel = fightActionModel;

        lookTargetType = fightActionModel.GetLookAt();

        outIndex = fightActionModel.outIndex;

        skillId = this.fightActionModel.SkillConf.ID;

        // Pursuit is assumed, then dropped if there is no next action time or the target will
        // already be down by then.
        if (fightActionModel.IsNeedCheckPursueType()) {
            fightActionModel.PursueType = SkillPursue.A_ER_FA;
            BeAttackFlyAnimation targetFlyAnimation = targetGameObject.GetComponent<BeAttackFlyAnimation>();
            float continueTime = fightActionModel.GetNextActionTime();
            if (continueTime < 0 || targetFlyAnimation.GetGameObjectIsDown(continueTime)) {
                fightActionModel.PursueType = 0;
            }
        }

        SkillProcConf = fightActionModel.GetSkillProcConf();

        skillProcId = this.fightActionModel.skillProcConf.id;

        // Called before the coroutine, so hit values are split before any hit can happen.
        fightActionModel.SplitHp();

        totalTriggerEventCount = SkillProcConf.actionEventCount;

        StartCoroutine(StartAttack());
    }

    public bool IsPlayAttackSkillCamera()
    {
        return skillCameraPlay.IsStart;
    }

    /// <summary>
    /// Resets the per-step counters and flags, waits one frame at a time until every resource for
    /// the action has loaded, then starts the action, its effects, any delayed hits and the gap
    /// timer.
    /// </summary>
    IEnumerator StartAttack() {
        FightManager.Instance.Trace("StartAttack " + SkillProcConf.id);
        beAttackModelIndex = 0;
        skillEffectPlayCount = 0;
        beAttackPlayCount = 0;
        delayTime = 0;
        isAttackActionComplete = false;
        isBeAttackComplete = false;
        isTriggeredEvent = false;
        // With no action events, copy and reborn checks pass at once; otherwise each passes only
        // when its list is empty, and BuffBehaviour is left to update them.
        if (fightActionModel.ActionEventCount > 0) {
            buffBehaviour.IsCopySucess = fightActionModel.BattleCastSkillInfo.CopyHeroList.Count == 0;
            buffBehaviour.IsRebornSucess = fightActionModel.BattleCastSkillInfo.BattleRebornHeroInfoList.Count == 0;
        } else {
            buffBehaviour.IsCopySucess = true;
            buffBehaviour.IsRebornSucess = true;
        }
        IsAddBuffSuccess = false;
        triggeredMuzzleIndex = 0;
        hasNextAction = fightActionModel.HasNext();
        // Skill and attack effects that the configuration does not have are marked done right
        // away.
        isSkillEffectComplete = SkillProcConf.totalSkillEffectCount == 0;
        isAttackEffectComplete = SkillProcConf.attackEffect == 0;
        fightResLoadProxy.StartPush(this.fightActionModel);
        fightResLoadProxy.EndPush();
        do {
            yield return null;
        } while (!fightResLoadProxy.IsLoadComplete);
        // Every target gets each configured hit, for example 3 hits times 2 targets gives 6; the
        // step is only complete once BeAttackCompleteBy has counted all 6.
        beAttackPlayCount = fightActionModel.GetTotalBeAttackCount(SkillProcConf) * fightActionModel.fightBeAttackModelList.Count;
        if (fightActionModel.IsPlayAttackSkillCamera()) {
            HideBlood();
            skillCameraPlay.Play();
        }
        // Delayed hits stop animation events from also driving hits; they are only scheduled when
        // the step has no skill effects, and delays of zero or below are skipped.
        if (SkillProcConf.attackDelayBeAttackList.Count > 0) {
            isTriggeredEvent = true;
            if (isSkillEffectComplete) {
                for (int i = 0; i < SkillProcConf.attackDelayBeAttackList.Count; i++) {
                    float attackDelayBeAttack = SkillProcConf.attackDelayBeAttackList[i];
                    if (attackDelayBeAttack > 0) {
                        StartCoroutine(BeAttack(attackDelayBeAttack));
                    }
                }
            }
        }
        SmoothLookAtBy(lookTargetType);
        if (SkillProcConf.actionSpeed > 0) {
            animator.speed = SkillProcConf.actionSpeed;
        }else{
            animator.speed = 1;
        }
        isStartAttacking = true;
        isAttacking = true;
        ActionType = SkillProcConf.attackActionId;
        // In no-wait mode the step does not wait for hit playback.
        if (GetIsTriggerNoWait()) {
            isBeAttackComplete = true;
        }
        if (!isAttackEffectComplete) {
            ShowAttackEffect();
        }
        // A positive gap time keeps the action open until TriggerNext runs; until then NextAction
        // will not report ActionComplete.
        if (SkillProcConf.beAttackGapTime > 0) {
            isWaitingTrigger = true;
            FightManager.Instance.Trace("add TriggerNext " + SkillProcConf.id + " time " + SkillProcConf.beAttackGapTime);
            SetTimeout.Start(TriggerNext, SkillProcConf.beAttackGapTime, true);
        }else{
            isWaitingTrigger = false;
        }
        if (fightActionModel.IsRangeAttack()) {
            SoundManager.Instance.Play(20100103, false, 0f, 0f, null, false, false, 2);
        }
    }

    /// <summary>
    /// Spawns the attack effect only on a non-zero quality setting or for action types 5 and 2. Its
    /// completion flag is still set, either at once in no-wait mode or after attackEffectParam
    /// seconds, whether or not the effect was spawned.
    /// </summary>
    private void ShowAttackEffect() {
        // This local shadows the component's gameObject, so base.gameObject is used below for the
        // unit's own layer.
        GameObject gameObject = null;
        if (SkillProcConf.attackEffect > 0) {
            if (SettingManager.Instance.GameQuality != 0 || fightActionModel.Type == 5 || fightActionModel.Type == 2) {
                gameObject = fightResLoadProxy.GetObject(SkillProcConf.attackEffect);
                InitEffectBy(gameObject, SkillProcConf.attackEffect, SkillProcConf.attackEffectParam, transform.position, transform.rotation, base.gameObject.layer, true, false);
                if (fightActionModel.IsPlayAttackSkillCamera()) {
                    // The skill camera takes its muzzle points from the spawned effect's children.
                    MuzzlePoint[] muzzlePoints = gameObject.GetComponentsInChildren<MuzzlePoint>();
                    skillCameraPlay.MuzzlePoints = muzzlePoints;
                    HetiMuzzle[] hetiMuzzlePoints = gameObject.GetComponentsInChildren<HetiMuzzle>();
                    skillCameraPlay.HetiMuzzlePoints = hetiMuzzlePoints;
                } else {
                    if (gameObject != null) {
                        SmoothLookAt(gameObject, targetGameObject.transform.position, 200);
                    }
                }
            }
            bool isTriggerNoWait = GetIsTriggerNoWait();
            if (isTriggerNoWait) {
                isAttackEffectComplete = true;
                NextAction();
            } else {
                StartCoroutine(AttackEffectPlayComplete(SkillProcConf.attackEffectParam));
            }
        } else {
            isAttackEffectComplete = true;
        }
    }

    IEnumerator AttackEffectPlayComplete(float time) {
        yield return new WaitForSeconds(time);
        isAttackEffectComplete = true;
        NextAction();
    }

    /// <summary>
    /// Adds a new SkillEffectPlay component for the muzzle that fired and counts it. Because
    /// isTriggerNoWait is then set to false, every effect here is waited for, and the effect
    /// reports back through SkillEffectPlayComplete.
    /// </summary>
    private void ShowSkillEffect() {
        isSkillEffectComplete = false;
        bool isTriggerNoWait = GetIsTriggerNoWait();
        isTriggerNoWait = false;
        SkillEffectPlay skillEffectPlay = gameObject.AddComponent<SkillEffectPlay>();
        skillEffectPlayList.Add(skillEffectPlay);
        skillEffectPlay.ShowSkillEffect(triggeredMuzzleIndex, !isTriggerNoWait);
        if (isTriggerNoWait) {
            isSkillEffectComplete = true;
            NextAction();
        } else {
            skillEffectPlayCount++;
        }
    }

    /// <summary>
    /// Callback from each SkillEffectPlay. When the last one finishes, every SkillSingleEffectPlay
    /// on the unit is force-ended and removed before the skill effect flag is set.
    /// </summary>
    public void SkillEffectPlayComplete(SkillEffectPlay skillEffectPlay) {
        skillEffectPlayList.Remove(skillEffectPlay);
        skillEffectPlayCount--;
        if (skillEffectPlayCount <= 0) {
            SkillSingleEffectPlay[] skillSingleEffectPlays = gameObject.GetComponents<SkillSingleEffectPlay>();
            foreach (SkillSingleEffectPlay effectPlay in skillSingleEffectPlays) {
                effectPlay.ForceEnd();
                Destroy(effectPlay);
            }

            isSkillEffectComplete = true;
            NextAction();
        }
    }

    public void NextAction() {
        // All four completion flags, plus the special buff check, must hold. Each completion path
        // calls this, so only the last one to finish goes on.
        if ( isAttacking && isAttackActionComplete && isBeAttackComplete && isSkillEffectComplete && isAttackEffectComplete && IsSpecialBuffSuccess) {
            isAttacking = false;
            // isAttacking is cleared before isComplete is worked out, so isComplete ends up equal
            // to !isWaitingTrigger.
            IsAddBuffSuccess = false;
            FightManager.Instance.Resume();
            if (fightActionModel.HasNext()) {
                StartAttack(fightActionModel);
            } else {
                fightActionModel.isComplete = !isAttacking && !isWaitingTrigger;

                FightManager.Instance.ClearTriggerAction(this);
                FightManager.Instance.Trace("NextAction " + SkillProcConf.id);
                // A pending gap timer or a triggered action delays ActionComplete; TriggerNext
                // reports it later instead.
                if (!IsTriggered && !isWaitingTrigger) {
                    FightManager.Instance.Trace("ActionComplete " + SkillProcConf.id);
                    FightManager.Instance.ActionComplete(this);
                }
            }
        }
    }

    public bool EndSkillCameraPlay(bool isForceEnd = false)
    {
        return skillCameraPlay.End(isForceEnd);
    }

    /// <summary>
    /// Plays every remaining hit round at once. It cancels all coroutines and the gap timer, starts
    /// rounds 0.01s apart, and returns how long to wait: for 3 rounds, hits at 0, 0.01 and 0.02s,
    /// and the wait is 2*0.1+2 = 2.2s. It returns 0 when nothing is left.
    /// </summary>
    public float PlayLeft() {
        if (totalTriggerEventCount <= 0) {
            return 0f;
        }
        StopAllCoroutines();
        SetTimeout.Clear(TriggerNext);
        float time = (totalTriggerEventCount - 1) * 0.1f + 2f;
        for (int i = 0; i < totalTriggerEventCount; i++) {
            float t = 0.01f * i;
            StartCoroutine(BeAttack(t));
        }
        return time;
    }

    public bool GetIsTriggerNoWait() {
        return SkillProcConf != null ? SkillProcConf.isTriggerNoWait == 1 : false;
    }

    /// <summary>
    /// Runs when the attack action's time is up. actionPlayType 0 goes back to idle at normal
    /// speed, and 1 freezes the animator on its current frame. If no animation event fired, the
    /// step's skill effect or one hit round is started here, so steps without events still finish.
    /// </summary>
    IEnumerator NextActionBy(float time) {
        yield return new WaitForSeconds(time);
        SmoothLookAtBy(lookTargetType);
        HideGhost();
        isAttackActionComplete = true;
        if (SkillProcConf.actionPlayType == 0) {
            ActionType = CommonActionType.stay1;
            animator.speed = 1;
        } else if (SkillProcConf.actionPlayType == 1) {
            animator.speed = 0;
        }
        if (!isTriggeredEvent && !isSkillEffectComplete) {
            isTriggeredEvent = true;
            ShowSkillEffect();
        } else if (!isTriggeredEvent && !isBeAttackComplete) {
            BeAttackModel beAttackModel = GetBeAttackModel();
            if (beAttackModel != null) {
                totalTriggerEventCount--;
                foreach (FightBeAttackModel value in fightActionModel.fightBeAttackModelList) {
                    value.beAttackModel = beAttackModel;
                    BeAttack(value);
                }
            } else {
                isBeAttackComplete = true;
                NextAction();
            }
        } else {
            NextAction();
        }
    }

    /// <summary>
    /// Cycles through the models: with 2 models, calls return index 0, 1, 0, and so on. An empty
    /// list returns null.
    /// </summary>
    private BeAttackModel GetBeAttackModel() {
        BeAttackModel beAttackModel = null;
        if (beAttackModelIndex >= SkillProcConf.beAttackModelList.Count) {
            beAttackModelIndex = 0;
        }
        if (SkillProcConf.beAttackModelList.Count == 0) {
            return null;
        }
        beAttackModel = SkillProcConf.beAttackModelList[beAttackModelIndex];
        beAttackModelIndex++;
        return beAttackModel;
    }

    IEnumerator OutComplete(float time) {
        yield return new WaitForSeconds(time);
        ActionType = CommonActionType.stay1;
    }

    IEnumerator WinComplete(float time) {
        yield return new WaitForSeconds(time);
        ActionType = CommonActionType.stay1;
    }

    /// <summary>
    /// The effect is placed on the parent's body or at the head muzzle, then reparented and named
    /// after its id once loaded, which is how Find and HideEffect locate it later.
    /// </summary>
    public void ShowEffect(int id, float delayDispose, GameObject parent, bool isPushToList = true, int posType = (int)EffectPositionType.body, bool isCache = false, bool isHideByDead = true) {
        GameObject effect = null;
        Vector3 pos = Vector3.zero;
        if (posType == (int)EffectPositionType.body) {
            pos = parent.transform.position;
        } else if (posType == (int)EffectPositionType.head) {
            pos = HeadMuzzle.transform.position;
        }
        InitEffect(id, delayDispose, pos, parent.transform.rotation, parent.layer, isPushToList, delegate(GameObject go) {
            // If the parent is gone by the time the effect loads, it is disposed at once instead
            // of being attached.
            if (parent != null) {
                effect = go;
                if (effect != null) {
                    effect.transform.parent = parent.transform;
                    if (posType == (int)EffectPositionType.body) {
                        effect.transform.position = parent.transform.position;
                    } else if (posType == (int)EffectPositionType.head) {
                        effect.transform.position = HeadMuzzle.transform.position;
                    }
                  effect.name = id.ToString();
                  RecursiveAndSetLayer(effect, parent.layer);
                    // An effect that finishes loading after the unit died is hidden right away,
                    // unless isHideByDead is false.
                    if (IsDead) {
                        if (isHideByDead) {
                            HideEffect(id);
                        }
                    }
                }
            } else if (go != null) {
                AutoDispose dispose = go.AddComponent<AutoDispose>();
                dispose.delay = 0;
                dispose.isCache = isCache;
            }
        }, isCache);
    }

    /// <summary>
    /// Overload for an effect that already exists; any posType other than body puts it at the head.
    /// </summary>
    public void ShowEffect(UnityEngine.GameObject effect, int id, float delayDispose, GameObject parent, bool isPushToList = true, int posType = (int)EffectPositionType.body, bool isCache = false) {
        Vector3 pos;
        if (posType == (int)EffectPositionType.body) {
            pos = parent.transform.position;
        } else {
            pos = HeadMuzzle.transform.position;
        }
        InitEffectBy(effect, id, delayDispose, pos, parent.transform.rotation, parent.layer, isPushToList, isCache);
        if (effect != null) {
            effect.transform.parent = parent.transform;
            effect.name = id.ToString();
        }
    }

    public void ShowBigSkillTipEffect() {
        // The tip effect is found by the child name its id gets in ShowEffect, so it is reused if
        // it exists; the flag stops a second spawn while it is still loading.
        Transform tip = transform.Find("10001164");
        if (tip == null) {
            if (!isBigSkillTipEffectShow) {
                isBigSkillTipEffectShow = true;
                ShowEffect(10001164, -1, gameObject, false);
            }
        } else {
            GameObject tipEffect = tip.gameObject;
            tipEffect.SetActive(true);
        }
    }

    public void HideBigSkillTipEffect() {
        isBigSkillTipEffectShow = false;
        Transform tip = transform.Find("10001164");
        if (tip != null) {
            GameObject tipEffect = tip.gameObject;
            if (tipEffect != null) {
                tipEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Looks in the main list, then the second list, and otherwise drops any pending load for the
    /// id, so an effect still loading is not attached. Loaded effects are disposed through
    /// AutoDispose when present.
    /// </summary>
    public void HideEffect(int id) {
        GameObject effect = null;
        if (effectList.ContainsKey(id)) {
            effect = effectList[id];
            effectList.Remove(id);
        } else if (effectList2.ContainsKey(id)) {
            effect = effectList2[id];
            effectList2.Remove(id);
        } else {
            effectWaittingLoadList.Remove(id);
        }
        if (effect != null) {
            AutoDispose autoDispose = effect.GetComponent<AutoDispose>();
            if (autoDispose != null) {
                autoDispose.DestroyThis();
            } else {
                Destroy(effect);
            }
        }
    }

    /// <summary>
    /// The effect is attached to this unit at the given position; if it loads after the unit was
    /// destroyed, it is destroyed.
    /// </summary>
    public void ShowEffect(int id, float delayDispose, Vector3 position) {
        InitEffect(id, delayDispose, transform.position, transform.rotation, gameObject.layer, true, delegate(GameObject go) {
            if (go != null && !IsDestroyAll) {
                go.transform.parent = gameObject.transform;
                go.transform.position = position;
            } else {
                Destroy(go);
                go = null;
            }
        }, false);
    }

    /// <summary>
    /// Sends one hit to the given target and remembers the model. isTriggerNextAction is true here,
    /// so targets are told not to trigger the next action, and this unit marks hits done and tries
    /// NextAction at once.
    /// </summary>
    public void BeAttack(FightBeAttackModel fightBeAttackModel) {
        isBeAttackComplete = false;
        bool hasNext = (fightActionModel.HasNextByBeAttack() || isHasNextFightAction);
        bool isTriggerNextAction = true;
        ActionAnimation enemyActionAnimation = fightBeAttackModel.enemyActionAnimation;
        if (!enemyActionAnimation.IsDestroyAll) {
            enemyActionAnimation.BeAttackBy(this, fightBeAttackModel, hasNext, !isTriggerNextAction);
            this.fightBeAttackModel = fightBeAttackModel;
            SmoothLookAtBy(lookTargetType);
        }

        if (isTriggerNextAction || enemyActionAnimation.isDead) {
            isBeAttackComplete = true;
            NextAction();
        }
    }

    public void RemoveCopy(ActionAnimation action) {
        CopyActionList.Remove(action);
    }

    public void BeAttackByOtherPlayer (int changeHp) {
        beAttackAnimation.ShowBossSyncHpChange(changeHp);
    }

    /// <summary>
    /// Called on the target: records the attacker, starts the hit playback, and turns toward the
    /// attacker once if the attacker uses lookAt.
    /// </summary>
    public void BeAttackBy(ActionAnimation attackAnimation, FightBeAttackModel fightBeAttackModel, bool hasNext, bool isTriggerNext) {
        this.attackAnimation = attackAnimation;
        fightBeAttackModel.attackAnimation = attackAnimation;
        beAttackAnimation.BeAttack(fightBeAttackModel, hasNext, isTriggerNext);
        if (attackAnimation.lookTargetType == (int)LookAtType.lookAt && !isLooking) {
            SmoothLookAt(attackAnimation.transform.position, 200);
            IsLooking = true;
        }
    }

    /// <summary>
    /// Passes this target's finished hit count back to its recorded attacker.
    /// </summary>
    public void BeAttackComplete (int playCount) {
        attackAnimation.BeAttackCompleteBy (playCount);
    }

    /// <summary>
    /// Takes finished hits off the attacker's outstanding count; at zero or below, hits are done
    /// and NextAction is tried. Returns whether that happened.
    /// </summary>
    public bool BeAttackCompleteBy(int count) {
        beAttackPlayCount -= count;
        if (beAttackPlayCount <= 0) {
            isBeAttackComplete = true;
            NextAction();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gap timer callback. It always clears the waiting flag, but only when the special buff check
    /// passes does it mark completion, notify FightManager and report ActionComplete once the
    /// attack is no longer running.
    /// </summary>
    private void TriggerNext () {
        isWaitingTrigger = false;
        if (IsSpecialBuffSuccess) {
            fightActionModel.isComplete = !isAttacking && !isWaitingTrigger;
            FightManager.Instance.Trace("Action TriggerNext " + SkillProcConf.beAttackGapTime + " ID " + SkillProcConf.id);
            FightManager.Instance.TriggerNext(this);
            if (!IsTriggered && !isAttacking) {
                FightManager.Instance.ActionComplete(this);
            }
        }
    }

    private void ResetAction() {
        transform.position = inStayPosition;
        transform.rotation = inStayRotation;
        isStartAttacking = false;
        // Dead or flying units keep their current animator state instead of going back to idle.
        if (!isDead && !isFly) {
            animator.enabled = true;
            ActionType = CommonActionType.stay1;
            animator.speed = 1;
        }
    }

    public int CampType {
        get {
            return campType;
        }
        set {
            // The blood bar is rebuilt because its look depends on the camp.
            campType = value;
            NameAndHp.InitBloodBar();
        }
    }

    public void RemoveBuffList(List<int> newBuffList) {
        buffBehaviour.RemoveBuffList(newBuffList);
    }

    public void CheckBuffBeAttackEffect() {
        buffBehaviour.CheckBuffBeAttackEffect();
    }

    public bool AddBuffList(List<int> newBuffList, List<int> addBuffList, float extraMaxHp, float extraHp) {
        return buffBehaviour.AddBuffList(newBuffList, addBuffList, extraMaxHp, extraHp);
    }

    public void CheckAddBuff(bool isForceAdd = false) {
        buffBehaviour.CheckAddBuff(fightActionModel, isForceAdd);
    }

    public void CheckAddBuff(FightActionModel fightActionModel, bool isForceAdd = false, Action addBuffSucceed = null) {
        buffBehaviour.CheckAddBuff(fightActionModel, isForceAdd, addBuffSucceed);
    }

    public void AddBuff(FightBeAttackModel fightBeAttackModel) {
        buffBehaviour.AddBuff(fightBeAttackModel);
    }

    public bool IsGod() {
        return buffBehaviour.IsGod();
    }

    public bool IsGodlike() {
        // True when either the NPC or the hero configuration has a positive godLike value.
        if (gameObjectModel.npcConf != null && gameObjectModel.npcConf.godLike > 0) {
            return true;
        }
        if (gameObjectModel.heroConf != null && gameObjectModel.heroConf.godLike > 0) {
            return true;
        }
        return false;
    }

    public bool IsBlock() {
        return buffBehaviour.IsBlock();
    }

    public bool IsKind() {
        return buffBehaviour.IsKind();
    }

    public override void ShowBlood() {
        if (!isDead && NameAndHp) {
            NameAndHp.ShowBloodBar();
        }
    }

    public void ShowBuffHpChange(float changeHp, bool isTrueHpChange = false, int buffId = 0) {
        buffBehaviour.ShowBuffHpChange(changeHp, isTrueHpChange, buffId);
        // The death check only runs for positive changeHp values.
        if (changeHp > 0) {
            BeAttackAnimation.CheckDie(true);
        }
    }


    /// <summary>
    /// Always removes the unit from FightManager, but the rest of the teardown runs only once. A
    /// copy is removed from its parent's copy list unless the parent is dead.
    /// </summary>
    public virtual void DestroyAll() {
        FightManager.Instance.RemoveAction(this);

        if (!IsDestroyAll) {

            if (isCopy && parent != null && !parent.IsDead) {
                parent.RemoveCopy(this);
            }

            parent = null;

            // The gap timer and coroutines are stopped first, so none of them can call back into a
            // destroyed unit.
            SetTimeout.Clear(TriggerNext);
            StopAllCoroutines();
            HideAllEffect();
            HideAllEffect2();
            Destroy(NameAndHp);
            Destroy(gameObject);
            IsDestroyAll = true;
        }
    }

    public List<ActionAnimation> CopyActionList {
        get {
            return buffBehaviour.CopyActionList;
        }
    }

    public bool IsAddBuffSuccess {
        get {
            return buffBehaviour.IsAddBuffSuccess;
        }
        set {
           buffBehaviour.IsAddBuffSuccess = value;
        }
    }

    public bool IsSpecialBuffSuccess {
        get {
            return buffBehaviour.IsSpecialBuffSuccess;
        }
    }

    public bool IsRebornSucess {
        get {
            return buffBehaviour.IsRebornSucess;
        }
    }

    public override void Hide() {
        base.Hide();
        // Cancels a pending appear coroutine so it cannot show the unit again; PlayAppearEffect
        // relies on this to restart its timer.
        StopCoroutine("PlayAppearEffectComplete");
    }

    public override void Show() {
        base.Show();
        // Restores the name label for a unit that was selected while hidden.
        if (IsSelected) {
            NameAndHp.ShowName();
        }
    }

    public void DelayDestroy(float delay) {
        StartCoroutine(DelayDestroyAll (delay));
    }

    public IEnumerator DelayDestroyAll(float time) {
        yield return new WaitForSeconds (time);
        DestroyAll ();
    }

    public void OnDestroy()
    {
        // Marks the unit as destroyed when Unity destroys the object on its own, so later
        // DestroyAll, In and look calls skip their work.
        if (!IsDestroyAll)
        {
            IsDestroyAll = true;
        }
    }

    public bool ContainsBuffEffect(int id) {
        // An effect that is still loading counts as present, which avoids a second request for the
        // same buff effect.
        if (IsEffectLoading(id)) {
            return true;
        }
        return effectList2.ContainsKey(id);
    }

    public bool IsCastSkillUseChakra() {
        return buffBehaviour.IsUseChakra();
    }
}
