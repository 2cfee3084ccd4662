/*
 * Plays a camera-shake clip on the main camera's Animation when a hit asks for one, and reports
 * the end to BeAttackAnimation.ShakeComplete. BeAttack only records the request, and Update starts
 * it when no shake is running, isPause is not set and the battle has not ended. Critical hits load
 * a clip from a bundle; other hits use the camera's clip named by the id, falling back to a
 * preloaded clip. StopShake sets isPause, which blocks new shakes in Update and suppresses the
 * pending completion report.
 */
using System.Collections;
using UnityEngine;

public class BeAttackShakeAnimation : MonoBehaviour
{
    private bool   isStartShake;
    private bool   isShakeComplete = true;
    public bool IsShakeComplete
    {
        get
        {
            return isShakeComplete;
        }
        set
        {
            isShakeComplete = value;
        }
    }
    private Animation                shakeAnimation;
    private FightBeAttackModel       fightBeAttackModel;
    private BeAttackModel            beAttackModel;
    private BeAttackAnimation        beAttackAnimation;
    private bool                     isPause;
    private int shakeAnimationResId;
    private FightPreloadProxy        fightPreloadProxy;
    
    void Start()
    {
        shakeAnimation = Camera.main.GetComponent<Animation>();
        beAttackAnimation = gameObject.GetComponent<BeAttackAnimation>();
        // Disabled so the camera Animation plays nothing until a shake starts.
        shakeAnimation.enabled = false;
        fightPreloadProxy = gameObject.GetComponent<FightPreloadProxy>();
    }
    
    public void BeAttack(FightBeAttackModel fightBeAttackModel)
    {
        this.fightBeAttackModel = fightBeAttackModel;
        beAttackModel = fightBeAttackModel.beAttackModel;
        // No request is recorded once the battle has ended.
        isStartShake = true && !SingletonInstance<FightManager>.Instance.IsBattleEnd;
    }

    private void Update()
    {
        // Only one shake runs at a time. A request made during a shake waits until isShakeComplete
        // is set again.
        if (isStartShake && isShakeComplete && !isPause && !SingletonInstance<FightManager>.Instance.IsBattleEnd)
        {
            isShakeComplete = false;
            isStartShake = false;
            shakeAnimation.enabled = true;
            shakeAnimationResId = beAttackModel.shakeAnimationId;
            AnimationClip clip = null;
            if (fightBeAttackModel.battleSkillAttackInfo.IsCritical)
            {
                // The clip loads asynchronously and a copy is played. If the bundle is missing,
                // completion is reported at once so the owner is not held up.
                Main.Instance.StartLoadNoDepend("1000100", "CameraShake", (ab, s) =>
                            {
                                if (ab != null)
                                {
                                    clip = Instantiate(ab.Load(s, typeof(AnimationClip))) as AnimationClip;
                                    Play(clip);
                                }
                                else
                                {
                                    StartCoroutine(ShakeComplete(0));
                                }
                            }, false);
            }
            else
            {
                clip = shakeAnimation.GetClip(shakeAnimationResId.ToString());
                Play(clip);
            }
        }
    }

    private void Play(AnimationClip clip)
    {
        
        // With no clip yet, the preloaded clip for the id is used and added to the Animation under
        // its own name.
        if(clip == null)
        {
            clip = fightPreloadProxy.GetAnimationClip(shakeAnimationResId);
            if (clip)
            {
                shakeAnimation.AddClip(clip, clip.name);
            }
        }
                
        if (clip)
        {
            shakeAnimation.clip = clip;
            shakeAnimation.Play();
            // Completion is reported after the clip's length.
            StartCoroutine(ShakeComplete(shakeAnimation.clip.length));
        }
        else
        {
            StartCoroutine(ShakeComplete(0));
        }
    }
    
    public void StopShake()
    {
        isPause = true;
        // Completion is reported immediately, without waiting for the clip.
        isShakeComplete = true;
        if (shakeAnimation != null)
        {
            shakeAnimation.Stop();
            shakeAnimation.playAutomatically = false;
            shakeAnimation.enabled = false;
        }

        if (beAttackAnimation != null)
        {
            beAttackAnimation.ShakeComplete();
        }
    }
    
    private IEnumerator ShakeComplete(float time)
    {
        yield return new WaitForSeconds(time);
        // The report is skipped if StopShake has already made it.
        if (!isPause)
        {
            shakeAnimation.enabled = false;
            isShakeComplete = true;
            beAttackAnimation.ShakeComplete();
        }
    }
}
