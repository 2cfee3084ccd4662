/*
 * Drives a fighter's reaction to a hit. BeAttack reads a FightBeAttackModel, starts the hit-point
 * display and picks the hit animation, then hands off to the fly and shake components that Awake
 * adds to the same object. Update watches the animator and uses coroutines to time the end of the
 * hit, down and die actions. Each triggerEvent uses up one of playCount hits, and the last one
 * runs CheckDie and CheckLastAttack. The reaction ends when TryEndAction finds all four completion
 * flags set; EndAction then flushes any remaining hits, notifies ActionAnimation and resets the
 * flags, while the fly and shake components report back through FlyCompleteBy and ShakeComplete.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BeAttackAnimation : BaseAnimation
{
    /// <summary>
    /// This is true from the damage branch of BeAttack until EndAction or StopBeAttack. If a new
    /// hit arrives while it is still true, the previous hit is ended first.
    /// </summary>
    public  bool             isBeAttacking;
    private BeAttackModel    beAttackModel;
    private bool             isStartBeAttacking;
    private bool             isStartDownAction;
    private bool             isStartDieAction;
    private bool             isPlayingDieAction;
    /// <summary>
    /// These two flags start true so that TryEndAction is not blocked when no fly or shake is
    /// started.
    /// </summary>
    private bool             isFlyComplete            = true;
    private bool             isShakeComplete          = true;
    private bool             isBeAttackEffectComplete;
    private bool             isBeAttackActionComplete;
    private bool             isHpNumFlyComplete;
    private bool             hasNextAction;
    private bool             isTriggerNext;
    private float            delayTime;
    private FightBeAttackModel fightBeAttackModel;
    private BeAttackFlyAnimation   beAttackFlyAnimation;
    private HpChangeAnimation      currentHpChangeAnimation;
    private BeAttackShakeAnimation beAttackShakeAnimation;
    /// <summary>
    /// Counts the hits not yet shown. Both triggerEvent and PlayLeft lower it, and reaching 0
    /// triggers the death and buff checks.
    /// </summary>
    private int currentLeftPlayCount;
    public  int PlayCount { get { return playCount; } }
    /// <summary>
    /// Holds how many times the hit clip loops. It comes from beAttackActionLoopType and is at
    /// least 1.
    /// </summary>
    private int playCount;
    private GameObject beAttackEffectMuzzle601;
    private GameObject beAttackEffectMuzzle602;
    /// <summary>
    /// Sets how many seconds DieActionComplete waits after the die action starts.
    /// </summary>
    private float default_dead = 2.0f;

    private void Awake()
    {
        // Caches the sibling components. ActionAnimation must be present because its members are
        // read right away.
        actionAnimation = GetComponent<ActionAnimation>();
        animator = GetComponent<Animator>();
        NameAndHp = actionAnimation.NameAndHp;
        MeshRenderer = actionAnimation.MeshRenderer;
        beAttackFlyAnimation = gameObject.AddComponent<BeAttackFlyAnimation>();
        beAttackShakeAnimation = gameObject.AddComponent<BeAttackShakeAnimation>();
        currentHpChangeAnimation = gameObject.AddComponent<HpChangeAnimation>();
        HeadMuzzle = actionAnimation.HeadMuzzle;
        // When a muzzle is not found, a generated one is used in its place, so the later position
        // reads never see null.
        beAttackEffectMuzzle601 = getMuzzle(gameObject, 601);
        beAttackEffectMuzzle602 = getMuzzle(gameObject, 602);

        if (beAttackEffectMuzzle601 == null)
        {
            beAttackEffectMuzzle601 = CreateNewMuzzle();
        }
        
        if (beAttackEffectMuzzle602 == null)
        {
            beAttackEffectMuzzle602 = CreateNewMuzzle();
        }
    }

    public bool IsPlayingDieAction
    {
        get { return isPlayingDieAction; }
        set { isPlayingDieAction = value; }
    }
    
    /// <summary>
    /// 创建新的Muzzle
    /// </summary>
    /// <returns></returns>
    private GameObject CreateNewMuzzle()
    {
        // The new child sits 1 unit above the fighter and, being parented, moves with it.
        GameObject newMuzzle = new GameObject();
        newMuzzle.name = "AutoMuzzle";
        newMuzzle.transform.position = new Vector3(transform.position.x, transform.position.y + 1f,
            transform.position.z);
        newMuzzle.transform.parent = transform;
        return newMuzzle;
    }
    
    public void ShowBossSyncHpChange(int changeHp)
    {
        if(currentHpChangeAnimation!=null)
        {
            currentHpChangeAnimation.ShowBossSyncHpChange(changeHp);
        }
    }

    /// <summary>
    /// Handles one hit event. It is skipped while this fighter is attacking, while everything is
    /// being destroyed, or once all hits have been used.
    /// </summary>
    private void triggerEvent(int index)
    {
        if (!actionAnimation.IsAttacking && !actionAnimation.IsDestroyAll && currentLeftPlayCount > 0)
        {
            actionAnimation.CheckBuffBeAttackEffect();
            ShowBeAttackEffect();
            // The pending colour reset is stopped before the new tint is applied, so an earlier
            // 0.1 s reset cannot clear this tint early. Stopping it by name works because it is
            // started by name.
            StopCoroutine("ResetGameObjectColor");
            SetGameObjectColor();
            StartCoroutine("ResetGameObjectColor", 0.1f);
            if (currentHpChangeAnimation!=null)
            {
                currentHpChangeAnimation.ShowHpChange(true);
            }
            if(beAttackModel!=null)
            {
                // Critical hits play a different sound from normal hits.
                if(fightBeAttackModel.battleSkillAttackInfo.IsCritical)
                {
                    SingletonInstance<SoundManager>.Instance.Play(201002501,false,0.0f,0.0f,null,false,false,2);
                }
                else
                {
                    SingletonInstance<SoundManager>.Instance.Play(201002001,false,0.0f,0.0f,null,false,true,4);
                }
            }
            currentLeftPlayCount--;
            if (currentLeftPlayCount == 0)
            {
                CheckDie();
                // This coroutine runs on Main.Instance, so it survives the StopAllCoroutines call
                // in EndAction.
                Main.Instance.StartCoroutine(CheckLastAttack());
            }
        }
    }

    /// <summary>
    /// Shows all remaining hits at once, without effects or sounds. For example, with 3 hits left
    /// it calls ShowHpChange three times, then runs CheckDie and CheckLastAttack once.
    /// </summary>
    private void PlayLeft()
    {
        while (currentLeftPlayCount > 0)
        {
            currentHpChangeAnimation.ShowHpChange(true);
            currentLeftPlayCount--;
            if (currentLeftPlayCount == 0)
            {
                CheckDie();
                Main.Instance.StartCoroutine(CheckLastAttack());
            }
        }
    }

    private void Update()
    {
        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // delayTime measures the gap between the start of the hit and the animator actually
        // entering the new state. That gap is then subtracted from the wait.
        if (isStartBeAttacking || isStartDownAction)
        {
            delayTime += Time.deltaTime;
        }

        // Animator states are named "Base Layer." plus the ActionType number, so ActionType also
        // serves as the state name.
        if (animatorStateInfo.nameHash == Animator.StringToHash("Base Layer." + ActionType))
        {
            float time = animatorStateInfo.length;
            if (isStartBeAttacking)
            {
                // For example, a 0.5 s clip with playCount 3 and a 0.1 s delay gives a
                // BeAttackComplete wait of 1.4 s.
                time *= playCount;
                time -= delayTime;
                isStartBeAttacking = false;
                StartCoroutine(BeAttackComplete(time, beAttackModel));
                actionAnimation.IsAtomic = false;
            }
            else if (isStartDownAction)
            {
                isStartDownAction = false;
                // The down action waits for its clip length minus the delay, then
                // DownActionComplete switches to action 102.
                StartCoroutine(DownActionComplete(time - delayTime));
            }

            delayTime = 0;
        }

        // This flag is set by CheckDie and consumed once here. The die coroutine runs on Main so
        // that this component's StopAllCoroutines cannot cancel it.
        if (isStartDieAction)
        {
            isStartDieAction = false;
            Main.Instance.StartCoroutine(DieActionComplete(default_dead));
            SingletonInstance<SoundManager>.Instance.Play(201004001,false,0.0f,0.0f,null,true,false,2);
        }
    }
    
    /// <summary>
    /// 战斗玩家停止受击后
    /// </summary>
    public void StopBeAttack()
    {
        // Stops the tweens on the fighter and on the main camera, marks the fly as done, then
        // flushes the remaining hits so hit points and death state catch up.
        iTween.Stop(gameObject);
        iTween.Stop(Camera.main.gameObject);
        ResetGameObjectColor();
        isFlyComplete = true;
        actionAnimation.IsFly = false;
        isBeAttacking = false;
        // Setting IsFlyComplete to true also stops the fly component's coroutines and its camera
        // follow.
        beAttackFlyAnimation.IsFlyComplete = true;
        PlayLeft();
    }
    private float GetAttackContinueTime()
    {
        return SingletonInstance<FightManager>.Instance.GetNextActionTime();
    }
    
    /// <summary>
    /// 战斗动作随机后，其他角色受击
    /// </summary>
    public void BeAttack(FightBeAttackModel fightBeAttackModel, bool hasNextAction, bool isTriggerNext)
    {
        // When there is no hit action, the fighter has no reaction; only the next step is
        // notified, with 0.
        if (fightBeAttackModel.beAttackModel.beAttackAction <= 0)
        {
            if (isTriggerNext)
            {
                actionAnimation.BeAttackComplete(0);
            }
            return;
        }
        // BloodChangeType 0 means no hit-point change. Buffs may be added, and the next step is
        // notified with 1.
        if (fightBeAttackModel.battleSkillAttackInfo.BloodChangeType == 0)
        {
            fightBeAttackModel.IsCanAddBuff = true;
            actionAnimation.attackAnimation.CheckAddBuff(false);
            if (isTriggerNext)
            {
                actionAnimation.BeAttackComplete(1);
            }
        }
        else
        {
            // Ending the previous hit first flushes its pending hits and resets its flags.
            if (isBeAttacking)
            {
                EndAction();
            }
            if (actionAnimation.attackAnimation == null)
            {
                EndAction();
                return;
            }
            isBeAttacking = true;
            currentHpChangeAnimation.BeAttack(fightBeAttackModel);
            delayTime = 0;
            this.hasNextAction = hasNextAction;
            this.isTriggerNext = isTriggerNext;
            this.fightBeAttackModel = fightBeAttackModel;
            beAttackModel = fightBeAttackModel.beAttackModel;
            isBeAttackEffectComplete = true;
            // Action 102 counts as already complete because no hit clip has to be waited for.
            isBeAttackActionComplete = fightBeAttackModel.beAttackModel.beAttackAction == 102;
            isShakeComplete = true;
            isHpNumFlyComplete = true;
            MaxHp = fightBeAttackModel.battleSkillAttackInfo.BloodTotal;
            ExtraMaxHp = fightBeAttackModel.battleSkillAttackInfo.DBloodTotal;
            // For example, a loop type of 3 gives 3 hits and a loop type of 0 gives 1 hit.
            playCount = beAttackModel.beAttackActionLoopType != 0 ? beAttackModel.beAttackActionLoopType : 1;
            currentLeftPlayCount = playCount;
            currentHpChangeAnimation.ShowHpChange(actionAnimation.attackAnimation.fightActionModel.Level, beAttackModel, IsShowCombo());
            
            // Type 2 plays the hit reaction; type 1 ends right after the hit-point display has
            // started.
            if(fightBeAttackModel.battleSkillAttackInfo.BloodChangeType == 2)
            {
                // A hit whose enemy is the current attacker itself, or whose action is 102, ends
                // at once.
                if (fightBeAttackModel.enemy == actionAnimation.attackAnimation.gameObject || beAttackModel.beAttackAction == 102)
                {
                    EndAction();
                    return;
                }
                // On a dodge, the effect plays and ShowShanbiAction ends the hit after 0.3 s.
                if (fightBeAttackModel.battleSkillAttackInfo.IsDodge)
                {
                    ShowShanbiEffect();
                    return;
                }
                isStartBeAttacking = true;
                animator.speed = 1;
                if (beAttackModel.beAttackAction == 102)
                {
                    ActionType = beAttackModel.beAttackAction;
                }
                else
                {
                    // A repeated hit of the type already set gets "0" appended, for example 601
                    // becomes 6010. This lets Update's state-name comparison see a different
                    // state.
                    if (ActionType == beAttackModel.beAttackAction)
                    {
                        string actionTypeString = beAttackModel.beAttackAction + "0";
                        ActionType = GeneralUtils.ForceInt(actionTypeString);
                    }
                    else
                    {
                        ActionType = beAttackModel.beAttackAction;
                    }
                }
                actionAnimation.ActionType = ActionType;
                actionAnimation.IsAtomic = true;
                if (IsCanBeAttackFly)
                {
                    beAttackFlyAnimation.StopAllCoroutines();
                    beAttackFlyAnimation.BeAttack(fightBeAttackModel);
                }
                else
                {
                    // With no fly, the camera's local y is snapped back to 0.
                    iTween.Stop(Camera.main.gameObject);
                    iTween.MoveTo(Camera.main.gameObject, iTween.Hash("y", 0, "time", 0f, "islocal", true));
                }

                if (beAttackModel.shakeAnimationId > 0)
                {
                    beAttackShakeAnimation.BeAttack(fightBeAttackModel);
                }

                // Copies the current completion states. A fly that has just started makes
                // isFlyComplete false, which holds TryEndAction until FlyCompleteBy updates it.
                isFlyComplete = beAttackFlyAnimation.IsFlyComplete;
                isShakeComplete = beAttackShakeAnimation.IsShakeComplete;
            }
            else if (fightBeAttackModel.battleSkillAttackInfo.BloodChangeType == 1)
            {
                EndAction();
            }
        }
    }

    private bool IsCanBeAttackFly
    {
        get
        {
            // Flying needs a positive fly height and a fighter that is not godlike.
            return beAttackModel.beAttackFlyHeight > 0 && !actionAnimation.IsGodlike();
        }
    }
    
    /// <summary>
    /// After the wait, play type 0 switches to action 102 at normal speed and play type 1 freezes
    /// the animator on its current frame. Any other play type leaves the animation as it is.
    /// </summary>
    private IEnumerator BeAttackComplete(float time, BeAttackModel beAttackModel)
    {
        yield return new WaitForSeconds(time);
        isBeAttackActionComplete = true;
        if (beAttackModel.beAttackActionPlayType == 0)
        {
            ActionType = 102;
            actionAnimation.ActionType = ActionType;
            animator.speed = 1;
        }
        else if (beAttackModel.beAttackActionPlayType == 1)
        {
            animator.speed = 0;
        }

        TryEndAction();
    }

    /// <summary>
    /// The fly component calls this on landing. A nonzero back action plays that state, and Update
    /// then times DownActionComplete for it.
    /// </summary>
    public void FlyCompleteBy(int beAttackBackAction)
    {
        isFlyComplete = beAttackFlyAnimation.IsFlyComplete;
        if (beAttackBackAction != 0 && !actionAnimation.IsDead)
        {
            animator.speed = 1;
            ActionType = beAttackBackAction;
            actionAnimation.ActionType = ActionType;
            isStartDownAction = true;
        }
        // Death is checked again because IsCanDie needs the fly to be finished.
        CheckDie();
    }
    
    private IEnumerator CheckLastAttack()
    {
        // Waits one frame before checking.
        yield return new WaitForSeconds(0);
        if (actionAnimation != null)
        {
            // After a successful reborn, buffs are checked at once. Otherwise the check waits
            // until DieActionComplete clears isPlayingDieAction, and the do-while waits at least
            // one frame.
            if (actionAnimation.attackAnimation.IsRebornSucess)
            {
                actionAnimation.attackAnimation.CheckAddBuff(false);
            }
            else
            {
                do
                {
                    yield return null;
                } while (isPlayingDieAction);
                actionAnimation.attackAnimation.CheckAddBuff(false);
            }
        }
    }

    /// <summary>
    /// 检查hp是否为0,播放死亡动画
    /// </summary>
    /// <param name="isForce">是否忽略死亡动画检测</param>
    public void CheckDie(bool isForce = false)
    {
        // IsCanDie is called first because it can also set Hp to 0.
        bool isCanDie = IsCanDie(isForce);
        if (!actionAnimation.IsDead)
        {
            // Death is held back while further actions follow this one.
            if (isCanDie && !hasNextAction)
            {
                animator.speed = 1;
                // Copies do not play action 501; an effect is shown at muzzle 601 instead.
                if (!actionAnimation.isCopy)
                {
                    ActionType = 501;
                    actionAnimation.ActionType = ActionType;
                }
                else
                {
                    Vector3 pos = beAttackEffectMuzzle601.transform.position;
                    InitEffect(300110, 0.6f, pos, Quaternion.identity, gameObject.layer, true, null, false);
                }

                isStartDieAction = true;
                isPlayingDieAction = true;
                actionAnimation.IsDead = true;
                ResetGameObjectColor();
                actionAnimation.HideBigSkillTipEffect();
                // Runs only for the last wave, or when no model is set.
                if (fightBeAttackModel == null || fightBeAttackModel.isLastWave)
                {
                    // The IsPlayingDieAnimation guard lets only the first death at battle end do
                    // this.
                    if (SingletonInstance<FightManager>.Instance.IsBattleEndBy() && 
                        !SingletonInstance<FightManager>.Instance.IsPlayingDieAnimation)
                    {
                        SingletonInstance<FightManager>.Instance.IsPlayingDieAnimation = true;
                        SingletonInstance<FightManager>.Instance.EnabledCloseButton();
                        if (!SingletonInstance<FightManager>.Instance.IsSkillCameraPlaying && 
                            actionAnimation.CampType == HeroCampType.enemy && 
                            SingletonInstance<FightManager>.Instance.IsPlayingCameraNormalPath)
                        {
                            // Restarts the camera path by sending Stop and then Play.
                            SingletonInstance<FightManager>.Instance.cameraPath10.SendMessage("Stop");
                            SingletonInstance<FightManager>.Instance.cameraPath10.SendMessage("Play");
                        }
                        beAttackShakeAnimation.StopShake();
                    }
                }
            }
        }
    }
    public bool IsCanDie(bool isForce)
    {
        // When the model's blood is 0 but the displayed Hp is still positive and no split hit
        // points are pending, Hp is forced to 0.
        if (fightBeAttackModel != null && fightBeAttackModel.blood == 0 && 
            Hp > 0 && currentHpChangeAnimation != null && 
            currentHpChangeAnimation.HasNextSplitHp() == 0)
        {
            Hp = 0;
        }

        // Returns true only if Hp is not above 0, blood is 0 (or isForce is set, or there is no
        // model), the fly is finished and no split hit points are pending. For example, Hp 0 with
        // blood 5 and no force gives false.
        return !(Hp > 0) && (fightBeAttackModel == null || fightBeAttackModel.blood == 0 || isForce) && 
               (beAttackFlyAnimation == null || beAttackFlyAnimation.IsFlyComplete) && 
               (currentHpChangeAnimation == null ||
                currentHpChangeAnimation.HasNextSplitHp() == 0);
    }
    
    /// <summary>
    /// The shake component calls this when a shake ends or is stopped.
    /// </summary>
    public void ShakeComplete()
    {
        isShakeComplete = true;
        TryEndAction();
    }
    
    private IEnumerator DownActionComplete(float time)
    {
        yield return new WaitForSeconds(time);
        ActionType = 102;
        actionAnimation.ActionType = ActionType;
    }
    
    /// <summary>
    /// After default_dead seconds, the animator is disabled and the model is cleared, so later
    /// checks treat the fighter as having no model. Copies are then destroyed.
    /// </summary>
    private IEnumerator DieActionComplete(float time)
    {
        yield return new WaitForSeconds(time);
        isPlayingDieAction = false;
        if (actionAnimation != null && !actionAnimation.IsDestroyAll)
        {
            animator.enabled = false;
            fightBeAttackModel = null;
            EndAction();
            if (actionAnimation.isCopy)
            {
                actionAnimation.DestroyAll();
            }
        }
    }

    /// <summary>
    /// 受击动作播放完成后，结束此角色受击
    /// </summary>
    private void TryEndAction()
    {
        // Each of the four flags is set elsewhere: by BeAttackComplete, by ShakeComplete, or
        // already at the start of BeAttack.
        if (isBeAttackActionComplete && isBeAttackEffectComplete &&
            isShakeComplete && isHpNumFlyComplete)
        {
            EndAction();
        }
    }
    
    /// <summary>
    /// 结束受击
    /// </summary>
    private void EndAction()
    {
        // Remaining hits are flushed first, so hit points and death state are final before the
        // blood bar update and the callback.
        PlayLeft();
        if (!hasNextAction && currentHpChangeAnimation.HasNextSplitHp() == 0)
        {
            // The fighter is sent back down only when no further action follows and no split hit
            // points are pending.
            beAttackFlyAnimation.TryBack();
        }
        SingletonInstance<FightManager>.Instance.UpdateBloodBar();
        if (isTriggerNext)
        {
            // Reports playCount to ActionAnimation as the hit count.
            actionAnimation.BeAttackComplete(playCount);
        }
        // Cancels pending coroutines on this component, such as BeAttackComplete,
        // DownActionComplete, the colour reset and ShowShanbiAction. Coroutines started on Main
        // are not affected.
        StopAllCoroutines();
        ResetGameObjectColor();
        isBeAttacking = false;
        isTriggerNext = false;
        isBeAttackActionComplete = true;
        isBeAttackEffectComplete = true;
        isShakeComplete = true;
        isHpNumFlyComplete = true;
    }

    /// <summary>
    /// 是否显示连击
    /// </summary>
    /// <returns></returns>
    private bool IsShowCombo()
    {
        // Combos are shown only when the attacker is from the self camp and its fightActionModel
        // type is neither 4 nor 5.
        if (actionAnimation.attackAnimation.CampType == HeroCampType.self && 
            actionAnimation.attackAnimation.fightActionModel.Type != 4 && 
            actionAnimation.attackAnimation.fightActionModel.Type != 5)
        {
            return true;
        }
        return false;
    }

    private void ShowBeAttackEffect()
    {
        if (beAttackModel == null)
        {
            return;
        }

        Vector3 pos;
        // Action 601 uses muzzle 601; every other action uses muzzle 602.
        if (beAttackModel.beAttackAction == 601)
        {
            pos = beAttackEffectMuzzle601.transform.position;
        }
        else
        {
            pos = beAttackEffectMuzzle602.transform.position;
        }

        // 被击中特效
        if (beAttackModel.beAttackEffect > 0)
        {
            InitEffect(beAttackModel.beAttackEffect, beAttackModel.beAttackEffectParam, pos, Quaternion.identity, gameObject.layer, true, null, false);
        }

        // 木棉花森林 - 盒子怪挨打时掉出钻石的特效, 不受含有特效产生数量限制
        if (SingletonInstance<FightManager>.Instance.battleActionInfo.EnemyType == 6
            && HappyForestXML.GetFubenType(BattleAIManager.fubenID) == 3
            || SingletonInstance<FightManager>.Instance.isAddMonsterSurpriseBox
            && SingletonInstance<FightManager>.Instance.battleActionInfo.CurWave ==
            SingletonInstance<FightManager>.Instance.battleActionInfo.TotalWave)
        {
            if (actionAnimation.CampType == HeroCampType.enemy)
            {
                InitEffect(1000373, beAttackModel.beAttackEffectParam, pos, Quaternion.identity, gameObject.layer, true, null, false);
            }
        }
    }

    /// <summary>
    /// Called when IsDodge is set. It hides the fighter for 0.3 s, then ShowShanbiAction shows it
    /// again and ends the hit.
    /// </summary>
    private void ShowShanbiEffect()
    {
        Vector3 pos = beAttackEffectMuzzle601.transform.position;
        InitEffect(300110, 0.3f, pos, Quaternion.identity, gameObject.layer, true, null, false);
        actionAnimation.Hide();
        StartCoroutine(ShowShanbiAction(0.3f));
        SingletonInstance<SoundManager>.Instance.Play(201009001, false, 0, 0f, null, false, false, 2);
    }

    private IEnumerator ShowShanbiAction(float time)
    {
        yield return new WaitForSeconds(time);
        actionAnimation.Show();
        EndAction();
    }
}
