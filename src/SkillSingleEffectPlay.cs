/*
 * Runs one effect model against one target. ShowEffectByDelay works out the start and end points,
 * spawns the effect except at GameQuality 0, and schedules ShowEffect after the play delay.
 * ShowEffect sets the effect's motion by path type, then schedules three timers: showNext, the hit
 * (BeAttackBy) and the completion check. checkPlayComplete is raised only after both the hit and
 * the completion timer have run, in whichever order they happen. ForceEnd runs any step still
 * pending at once and cancels the timers.
 */
using System.Collections;
using System;
using UnityEngine;

public class SkillSingleEffectPlay : BaseAnimation
{
    Vector3 skillEffectStart;               // 技能效果开始的位置
    Vector3 skillEffectEnd;                 // 技能效果结束的位置
    GameObject targetGameObject;                // 攻击目标
    ParabolaPath parabolaPath;

    bool isSkillEffectComplete = false;     // 技能效果是否播放完成

    /// <summary>
    /// Passed to the target's GetMuzzlePoint when the start or end point is on the enemy.
    /// </summary>
    int beAttackAction;

    /// <summary>
    /// Both tables hold slots 0–8 of a 3x3 grid numbered row by row. cols[a,*] is row a from left
    /// to right; rows[b,*] is column b from first to last.
    /// </summary>
    int[,] cols = { { 0, 1, 2 }, { 3, 4, 5 }, { 6, 7, 8 } };    //列
    int[,] rows = { { 0, 3, 6 }, { 1, 4, 7 }, { 2, 5, 8 } };    //行
    GameObject effect;

    /// <summary>
    /// These three flags record which scheduled steps have run; ForceEnd reads them to skip steps
    /// already done.
    /// </summary>
    public bool isTriggerBeAttack;
    public bool isTriggerNextEffect;
    public bool isPlayComplete;
    FightBeAttackModel fightBeAttackModel;
    FightActionModel fightActionModel;
    SkillEffectModel skillEffectModel;

    FightPreloadProxy fightResLoadProxy;

    public delegate void ActionCheckPlayComplete(object sender, EventArgs evt);
    public delegate void ActionShowNext(object sender, EventArgs evt);
    ActionShowNext showNextHandler;
    ActionCheckPlayComplete checkPlayCompleteHandler;

    public event ActionShowNext actionShowNext
    {
        add { showNextHandler += value; }
        remove{ showNextHandler -= value; }
    }

    public event ActionCheckPlayComplete actionCheckPlayComplete
    {
        add { checkPlayCompleteHandler += value; }
        remove { checkPlayCompleteHandler -= value; }
    }


    void Awake()
    {
        actionAnimation = GetComponent<ActionAnimation>();
        parabolaPath = GetComponent<ParabolaPath>();
        // Read when the component is added, so it reflects the fight action current at that
        // moment.
        fightActionModel = actionAnimation.fightActionModel;
        fightResLoadProxy = gameObject.GetComponent<FightPreloadProxy>();
    }

    // 播放某个效果
    public void ShowEffectByDelay(SkillEffectModel skillEffectModel, FightBeAttackModel fightBeAttackModel, Transform originPathPosition)
    {
        this.skillEffectModel = skillEffectModel;
        this.fightBeAttackModel = fightBeAttackModel;
        targetGameObject = fightBeAttackModel.enemy;
        beAttackAction = skillEffectModel.BeAttackModel == null ? 102 : skillEffectModel.BeAttackModel.beAttackAction;
        ActionType = actionAnimation.ActionType;
      
        // 确定效果起点位置
        switch(skillEffectModel.skillEffectPt)
        {
            case 1: // enemy
                if (skillEffectModel.isSkillPath == 1) {
                    skillEffectStart = GetTargetMuzzlePoint();
                }
                else {
                    skillEffectStart = targetGameObject.transform.position;
                }
                break;
            case 0: // self
                if (skillEffectModel.isSkillPath == 1) {
                    skillEffectStart = originPathPosition.position;
                } else {
                    skillEffectStart = gameObject.transform.position;
                }
                break;
            case 2:
            case 3:
            case 4:
            case 5:
                skillEffectStart = GetPosition(skillEffectModel.skillEffectPt);
                break;
        }

        // 确定效果终点位置
        switch (skillEffectModel.skillEffectPt2)
        {
            case 1: // enemy
                skillEffectEnd = GetTargetMuzzlePoint();
                break;
            case 0: // self
                // An end point of self always uses the origin transform, whatever isSkillPath is.
                skillEffectEnd = originPathPosition.position;
                break;
            case 2:
            case 3:
            case 4:
            case 5:
                skillEffectEnd = GetPosition(skillEffectModel.skillEffectPt2);
                break;
        }

        // This is the play delay plus the path duration; for example 0.3 + 0.5 gives 0.8.
        float delay = skillEffectModel.skillEffectPlayDelay + skillEffectModel.skillEffectPathParam;
        // 显示特效
        if (SingletonInstance<SettingManager>.Instance.GameQuality != 0) {
            effect = fightResLoadProxy.GetObject(skillEffectModel.skillEffect);
            if (effect != null)
            {
                InitEffectBy(effect, skillEffectModel.skillEffect, delay, skillEffectStart, gameObject.transform.rotation, gameObject.layer, true, false);
            }
            // Follow type 1 parents the effect to the origin, so the effect moves with it.
            if (skillEffectModel.skillEffectFollowType == 1 && effect != null)
            {
                effect.transform.parent = originPathPosition;
            }
        }

        // 执行攻击
        SetTimeout.Start(ShowEffect, skillEffectModel.skillEffectPlayDelay, true);
    }

    void ShowEffect() {
        if (effect)
        {      
                                
            switch (skillEffectModel.skillEffectPathType)
            {
                case 0: // point to point
                    effect.transform.rotation = gameObject.transform.rotation;
                    break;
                case 1: // straight line
                    Hashtable ht = new Hashtable();
                    ht.Add("easetype", skillEffectModel.SkillEffectPathEaseType);
                    ht.Add("time", skillEffectModel.skillEffectPathParam);
                    ht.Add("position", skillEffectEnd);
                    iTween.MoveTo(effect, ht);
                    break;
                case 2: // parabola
                    // ParabolaPath sets its speed to 10 divided by the given time; a path
                    // parameter of 0.5 gives 20 units per second.
                    parabolaPath.ParabolaTo(skillEffectEnd, effect, true, skillEffectModel.skillEffectPathParam);
                    break;
            }
        }
        else if (Global.IsDebug && SingletonInstance<SettingManager>.Instance.GameQuality != 0)
        {
            Debug.Log(LanguageXml.GetLanguage("技能特效找不到 ") + skillEffectModel.skillEffect);
        }
        
        // The work delay is the work parameter when positive, otherwise the path duration. Zero
        // trigger and path delays become 0.0001. Any work delay at or above the completion delay
        // becomes 0.1 s less than it. For example, path 0.5 and work 0 give a hit at 0.4 and
        // completion at 0.5.
        float workDelay = skillEffectModel.skillEffectPathWorkParam > 0 ? skillEffectModel.skillEffectPathWorkParam : skillEffectModel.skillEffectPathParam;
        float delay = skillEffectModel.skillEffectTriggerDelay != 0 ? skillEffectModel.skillEffectTriggerDelay : 0.0001f;
        float maxDelay = skillEffectModel.skillEffectPathParam != 0 ? skillEffectModel.skillEffectPathParam : 0.0001f;
        workDelay = workDelay >= maxDelay ? maxDelay - 0.1f : workDelay;

        SetTimeout.Start(ShowSkillEffectByDelay, delay, true);
        SetTimeout.Start(BeAttackBy, workDelay, true);
        SetTimeout.Start(CheckEffectPlayComplete, maxDelay, true);
    }

    /// <summary>
    /// Pending timers are cancelled by method, so none of them fire after the component is removed.
    /// </summary>
    public void OnDestroy() {
        SetTimeout.Clear(ShowSkillEffectByDelay);
        SetTimeout.Clear(CheckEffectPlayComplete);
        SetTimeout.Clear(BeAttackBy);
        SetTimeout.Clear(ShowEffect);
    }

    /// <summary>
    /// Runs each step not yet done in the normal order: next effect, hit, then completion. The hit
    /// sets its flag before the completion check, so the completion event fires here if it was
    /// still pending.
    /// </summary>
    public void ForceEnd()
    {
        if (!isTriggerNextEffect)
        {
            ShowSkillEffectByDelay();
        }
        if (!isTriggerBeAttack)
        {
            BeAttackBy();
        }
        if (!isPlayComplete)
        {
            CheckEffectPlayComplete();
        }

        SetTimeout.Clear(ShowSkillEffectByDelay);
        SetTimeout.Clear(CheckEffectPlayComplete);
        SetTimeout.Clear(BeAttackBy);
        SetTimeout.Clear(ShowEffect);
    }

    void CheckEffectPlayComplete()
    {
        isPlayComplete = true;
        CheckPlayComplete();
    }

    void ShowSkillEffectByDelay()
    {
        // 触发下个效果
        this.isTriggerNextEffect = true;
        // The flag is set even when nobody is subscribed, as with the copies for extra targets.
        if (showNextHandler != null)
        {
            SingleEffectPlayEventArgs evt = new SingleEffectPlayEventArgs();
            evt.Type = 0;
            showNextHandler(this, evt);
        }
    }

    void CheckPlayComplete()
    {
        // May pass on more than one call. The subscriber in SkillEffectPlay detaches on its first
        // call, so it is notified once.
        if (checkPlayCompleteHandler != null && isPlayComplete && isTriggerBeAttack)
        {
            SingleEffectPlayEventArgs evt = new SingleEffectPlayEventArgs();
            evt.Type = 1;
            checkPlayCompleteHandler(this, evt);
        }
    }

    void BeAttackBy()
    {
        isTriggerBeAttack = true;
        // Assigned even when null; the hit animation runs only for a non-null model, but the step
        // still counts as done.
        fightBeAttackModel.beAttackModel = skillEffectModel.BeAttackModel;
        if (fightBeAttackModel.beAttackModel != null)
        {
            actionAnimation.BeAttack(fightBeAttackModel);
        }
        CheckPlayComplete();
    }

    // 获得目标
    Vector3 GetTargetMuzzlePoint() {
        ActionAnimation targetActionAnimation = targetGameObject.GetComponent<ActionAnimation>();
        return targetActionAnimation.GetMuzzlePoint(targetActionAnimation.gameObject, beAttackAction);
    }

    /// <summary>
    /// 获得位置
    /// </summary>
    /// <returns></returns>
    Vector3 GetPosition(int type)
    {
        // Uses the grid slot of the actor's current target: a = index / 3 is its row and b = index
        // % 3 is its column. For index 5: type 4 gives slot 2, type 5 gives slot 8, type 2 gives
        // slot 3, type 3 gives slot 5. Any other type uses slot 0.
        int index = actionAnimation.TargetActionAnimation.index;
        int a = index / 3;
        int b = index % 3;
        int caseId = 0;
        switch (type)
        {
            case 4: // entrance
                caseId = rows[b, 0];
                break;
            case 5: // exit
                caseId = rows[b, 2];
                break;
            case 2: // left
                caseId = cols[a, 0];
                break;
            case 3: // right
                caseId = cols[a, 2];
                break;
        }
        // The slot is looked up in appearLefts for a target on the self camp, otherwise in
        // appearRights.
        if (actionAnimation.TargetActionAnimation.CampType == HeroCampType.self)
        {
            return fightActionModel.appearLefts[caseId].transform.position;
        }
        else
        {
            return fightActionModel.appearRights[caseId].transform.position;
        }
    }
}
