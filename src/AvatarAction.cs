/*
 * Animation-driven behaviour for avatar models. AvatarEvent receives animation events on the model
 * and plays sounds through SoundManager. AvatarAction sits on an Avatar's object and sets the
 * Animator's actionType to state 102. On each click it steps through the hero's configured action
 * list. Update returns the Animator to 102 once any other state has played through.
 */
using System;
using UnityEngine;

public class AvatarEvent : MonoBehaviour
{
    private Animator animator;
    public void Awake()
    {
        animator = gameObject.GetComponent<Animator>();      
    }

    public void triggerEvent(int index)
    {

    }
    public void triggerEvent2(int index)
    {

    }
    
    public void triggerSoundEvent(int id)
    {
		// The sound is skipped while layer 0 is in the state named 301. triggerEffectSoundEvent
		// plays its sound unconditionally.
		if( ! animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer." + 301) )
		SingletonInstance<SoundManager>.Instance.Play(id);
    }
    void triggerEffectSoundEvent(int id)
    {
        SingletonInstance<SoundManager>.Instance.Play(id);
    }

    /// <summary>
    /// SoundEvent and EffectSoundEvent are alternate event names that forward to the trigger
    /// methods.
    /// </summary>
    public void SoundEvent(int id)
    {
        triggerSoundEvent(id);
    }

    void EffectSoundEvent(int id)
    {
        triggerEffectSoundEvent(id);
    }
}

public class AvatarAction : MonoBehaviour
{
    private Avatar avatar;
    private int actionIndex;
    private Animator animator;
    private GameObject actionEffect;
	
	public bool stopCheckFightIdle;
	
    public void Update()
    {
        if (avatar != null)
        {
            if (avatar.Model == null)
            {
                return;
            }
			if(stopCheckFightIdle)
			{
				return;
			}
            AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);

            // A normalizedTime above 1 means the current non-102 state has played through at least
            // once. Its effect is then removed and actionType is set back to 102.
            if (!currentState.IsName("Base Layer." + 102) && currentState.normalizedTime > 1)
            {
               DestroyEffect();
               animator.SetInteger(Animator.StringToHash("actionType"), 102);
            }
        }
    }

    public void Awake()
    {
        avatar = gameObject.GetComponent<Avatar>();
        // The Animator is read from avatar.Model, so the model must already be loaded when this
        // component is added, for example from Avatar's ready callback.
        animator = avatar.Model.gameObject.GetComponent<Animator>();
        animator.SetInteger(Animator.StringToHash("actionType"), 102);
        if (avatar != null)
        {
            UIEventListener.Get(avatar.gameObject).onClick = OnAvatarClick;
            // Called once at startup, so the first action plays without a click.
            OnAvatarClick(null);
        }        
    }

    public void DestroyEffect()
    {
        if (actionEffect)
        {
            Destroy(actionEffect);
            actionEffect = null;
        }
    }

    public void PlayAction()
    {
        if (avatar != null)
        {
            if (avatar.Model == null)
            {
                return;
            }
            // Avatars with hero id 0 never play actions.
            if (avatar.HeroID == 0)
            {
                return;
            }
            Animator animator = avatar.Model.gameObject.GetComponent<Animator>();
            AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
            // A new action starts only from state 102, so clicks during an action are ignored. The
            // index cycles: with actionIdList [201, 202], clicks give 201, then 202, then 201
            // again.
            if (currentState.IsName("Base Layer." + 102))
            {
                HeroActionEffectConf heroActionEffectConf =
                    SingletonInstance<ConfigManager>.Instance.GetHeroAcitonEffectConf(avatar.HeroID);
                int action = heroActionEffectConf.actionIdList[actionIndex];
                animator.SetInteger(Animator.StringToHash("actionType"), action);
                actionIndex++;
                if (actionIndex >= heroActionEffectConf.actionIdList.Count) actionIndex = 0;
            }
        }
    }

    void OnAvatarClick(object obj)
    {
        PlayAction();
    }
}
