/*
 * Receives animation event calls carrying a sound id and plays that sound through
 * SoundManager.Instance.Play. A call is ignored when the id is 0 or when IsPlaySound has been set
 * to false. The index-based trigger methods take no action.
 */
using UnityEngine;

public class HeroAvatarActionEvent : MonoBehaviour
{
    /// <summary>
    /// Starts as true, so event sounds play until a caller sets IsPlaySound to false.
    /// </summary>
    private bool isPlaySound = true;
    public bool IsPlaySound
    {
        get
        {
            return isPlaySound;
        }
        set
        {
            isPlaySound = value;
        }
    }

    public void triggerEvent(int index)
    {
    }

    public void triggerEvent2(int index)
    {
    }

    public void triggerSoundEvent(int id)
    {
        if (id == 0 || isPlaySound == false)
            return ;
        SoundManager.Instance.Play(id);
    }

    private void triggerEffectSoundEvent(int id)
    {
        if (id == 0 || isPlaySound == false)
            return ;
        SoundManager.Instance.Play(id);
    }

    // called by skeleton animation. the name can not change...
    public void SoundEvent(int id)
    {
        triggerSoundEvent(id);
    }
    
    private void EffectSoundEvent(int id)
    {
        triggerEffectSoundEvent(id);
    }

}
