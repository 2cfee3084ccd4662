/// <summary>
/// Maps a fight speed setting to a time scale. GetSpeed returns Global.TimeScale while cheats are
/// active. Otherwise a setting of 1 gives 2 (1.5 during a skill camera), and any other value gives
/// 4.5 (2.5 during a skill camera).
/// </summary>
public class FightSpeedType
{
	public const int normal = 1;

	public const int speed = 2;

	public const float normalTimeScale = 2f;

	public const float normalTimeScaleOfSkillCamera = 1.5f;

	public const float speedTimeScale = 4.5f;

	public const float speedTimeScaleOfSkillCamera = 2.5f;

	public FightSpeedType()
	{
	}

	public static float GetSpeed(float fightSpeedType)
	{
		float result = 1f;
		if (SingletonInstance<CheatsManager>.Instance.Active)
		{
			result = Global.TimeScale;
		}
		else if (fightSpeedType == 1f)
		{
			if (SingletonInstance<FightManager>.Instance.IsSkillCameraPlaying)
			{
				result = 1.5f;
			}
			else
			{
				result = 2f;
			}
		}
		else if (SingletonInstance<FightManager>.Instance.IsSkillCameraPlaying)
		{
			result = 2.5f;
		}
		else
		{
			result = 4.5f;
		}
		return result;
	}
}
