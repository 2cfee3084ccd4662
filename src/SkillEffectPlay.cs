/*
 * Plays a skill's effect models one after another for the acting hero. ShowSkillEffect(int, bool)
 * resets the counters and starts the first model. Each model adds a SkillSingleEffectPlay
 * component for the main target, plus delayed copies for every other target. The main player's
 * showNext event starts the next model. Its checkPlayComplete event counts completions until
 * totalSkillEffectCount is reached; this component then either reports to ActionAnimation or
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillEffectPlay : BaseAnimation {
    /// <summary>
    /// Index of the next model in skillEffectModelList.
    /// </summary>
    int skillEffectIndex;            // 播放第几个技能效果
    /// <summary>
    /// Cursor into muzzleList, advanced by GetOriginPathPosition.
    /// </summary>
    int skillEffectOriginPathIndex;  // 技能出现位置
    /// <summary>
    /// Counts completion events and is compared against SkillProcConf.totalSkillEffectCount.
    /// </summary>
    int effectCompleteCount;
    bool isSkillEffectComplete;      // 技能效果是否播放完成

    /// <summary>
    /// Decides whether finishing reports to ActionAnimation or only removes this component.
    /// </summary>
    bool isTriggerNext;
    FightActionModel fightActionModel;

    List<GameObject> muzzleList;

    bool isMoreTarget;

    void Awake() {
        actionAnimation = GetComponent<ActionAnimation>();
    }

    /// <summary>
    /// 显示技能
    /// </summary>
    public void ShowSkillEffect(int triggeredMuzzleIndex, bool isTriggerNext) {
        // Every counter is reset here, so this overload must be called first each time a skill
        // starts.
        fightActionModel = actionAnimation.fightActionModel;
        this.SkillProcConf = fightActionModel.skillProcConf;
        this.triggeredMuzzleIndex = triggeredMuzzleIndex;
        this.isTriggerNext = isTriggerNext;

        skillEffectOriginPathIndex = 0;
        effectCompleteCount = 0;
        isSkillEffectComplete = false;
        ActionType = SkillProcConf.attackActionId;
        skillEffectIndex = 0;

        muzzleList = GetMuzzleList(gameObject);
        ShowSkillEffect();
    }

    /// <summary>
    /// Does nothing once every model has been started, so the last showNext ends the chain.
    /// </summary>
    public void ShowSkillEffect()
    {
        if (SkillProcConf.skillEffectModelList.Count > skillEffectIndex) {
            SkillEffectModel skillEffectModel = SkillProcConf.skillEffectModelList[skillEffectIndex];
            if (skillEffectModel != null)
            {
                Transform skillOriginPathPosition = null;
                if (skillEffectModel.isSkillPath == 1)
                {
                    skillOriginPathPosition = GetOriginPathPosition();
                }
                else
                {
                    skillOriginPathPosition = transform;
                }

                // Only the player for the first attacked unit subscribes to both events. Copies
                // for the other targets raise nothing, so they neither advance nor complete the
                // sequence.
                FightBeAttackModel fightBeAttackModel = fightActionModel.GetBeAttackModel(0);
                SkillSingleEffectPlay skillSingleEffectPlay = gameObject.AddComponent<SkillSingleEffectPlay>();
                skillSingleEffectPlay.actionShowNext += ShowNext;
                skillSingleEffectPlay.actionCheckPlayComplete += CheckPlayComplete;
                skillSingleEffectPlay.ShowEffectByDelay(skillEffectModel, fightBeAttackModel, skillOriginPathPosition);
                skillEffectIndex++;

                float delay = 0;
                foreach (FightBeAttackModel a in fightActionModel.fightBeAttackModelList)
                {
                    if (a != fightBeAttackModel)
                    {
                        // The delays add up. With moreTargetParam 0.2 and three other targets, the
                        // copies start at 0.2, 0.4 and 0.6 seconds.
                        delay += skillEffectModel.moreTargetParam;
                        StartCoroutine(ShowCopySkillEffect(delay, skillEffectModel, a, skillOriginPathPosition));
                    }
                }
            }
        }
    }

    IEnumerator ShowCopySkillEffect(float delay, SkillEffectModel skillEffectModel, FightBeAttackModel fightBeAttackModel, Transform originPathPosition)
    {
        yield return new WaitForSeconds(delay);
        SkillSingleEffectPlay skillSingleEffectPlay = gameObject.AddComponent<SkillSingleEffectPlay>();
        skillSingleEffectPlay.ShowEffectByDelay(skillEffectModel, fightBeAttackModel, originPathPosition);
    }

    /// <summary>
    /// With no muzzles this object's own transform is used, and with one muzzle that muzzle is
    /// always used. With several, each call takes the next muzzle and falls back to the first once
    /// the list is used up; for three muzzles, successive calls give 0, 1, 2, 0, 0.
    /// </summary>
    Transform GetOriginPathPosition()
    {
        if (muzzleList.Count == 0)
        {
            return gameObject.transform;
        }
        else if (muzzleList.Count == 1)
        {
            return muzzleList[0].transform;
        }
        else {
            if (skillEffectOriginPathIndex >= muzzleList.Count)
            {
                return muzzleList[0].transform;
            }
            else {
                Transform transform = muzzleList[skillEffectOriginPathIndex].transform;
                skillEffectOriginPathIndex++;
                return transform;
            }
        }
    }

    void ShowNext(object sender, System.EventArgs evt)
    {
        SkillSingleEffectPlay skillSingleEffectPlay = sender as SkillSingleEffectPlay;
        // The handler unsubscribes itself, so each player can start the next model only once.
        skillSingleEffectPlay.actionShowNext -= ShowNext;
        ShowSkillEffect();
    }

    void CheckPlayComplete(object sender, System.EventArgs evt)
    {
        SkillSingleEffectPlay skillSingleEffectPlay = sender as SkillSingleEffectPlay;
        // The handler detaches itself, so each player counts toward completion once.
        skillSingleEffectPlay.actionCheckPlayComplete -= CheckPlayComplete;
        CheckNextEffect();
    }

    /// <summary>
    /// 检查是否还有下一个播放
    /// </summary>
    void CheckNextEffect()
    {
        effectCompleteCount++;
        if (effectCompleteCount >= SkillProcConf.totalSkillEffectCount)
        {
            isSkillEffectComplete = true;
            if (isTriggerNext)
            {
                actionAnimation.SkillEffectPlayComplete(this);
            }
            else
            {
                Destroy(this);
            }
        }
    }

}
