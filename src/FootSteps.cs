/*
 * Receives animation key-frame sound events. It plays the given sound id through SoundManager only
 * when footstep sound is enabled, the id is above 0 and a hero is assigned.
 */
using UnityEngine;

public class FootSteps : MonoBehaviour {
    private bool isPlayFootSound;
    private Hero hero;

    public Hero Hero {
        get {
            return this.hero;
        }
        set {
            this.hero = value;
        }
    }

    public bool IsPlayFootSound {
        get {
            return isPlayFootSound;
        }
        set {
            isPlayFootSound = value;
        }
    }

    // 动画关键帧函数，触发角色移动声音
    private void SoundEvent(int id) {
        triggerSoundEvent(id);
    }

    private void triggerSoundEvent(int id) {
        if (isPlayFootSound && id > 0 && this.hero != null) {
            // The Stand action type passes true for the last two Play arguments, while every other
            // action type passes false.
            if (this.hero.ActionType == ActionConstants.Stand) {
                SoundManager.Instance.Play(id, false, 0f, 0f, null, true, true);
            } else {
                SoundManager.Instance.Play(id, false, 0f, 0f, null, false, false);
            }
        }
    }
}
