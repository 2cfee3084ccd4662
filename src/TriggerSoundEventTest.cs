using UnityEngine;


/// <summary>
/// Logs a sound id and plays it through SoundManager. Both methods are private, so they are reached
/// only through name-based calls such as SendMessage or animation events.
/// </summary>
public class TriggerSoundEventTest : MonoBehaviour {

	void triggerSoundEvent(int soundId)
	{
		Debug.Log("triggerSoundEvent soundId " + soundId);

		SingletonInstance<SoundManager>.Instance.Play(soundId);
	}

	void triggerEffectSoundEvent(int soundId)
	{
		Debug.Log("triggerEffectSoundEvent soundId " + soundId);

		SingletonInstance<SoundManager>.Instance.Play(soundId);
	}
}
