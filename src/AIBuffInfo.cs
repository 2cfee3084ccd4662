/// <summary>
/// Tracks one buff on a hero: assigning a new BuffID loads its config and resets RoundCount to the
/// config's round effect count. ReduceBuffRoundCount counts RoundCount down and stops at zero, and
/// ResetRoundEffectCount restores it. Assigning the current ID again does nothing, so a fresh
/// instance given ID 0 keeps a null buffConf.
/// </summary>
public class AIBuffInfo
{
	int _BuffID;
	public int RemainTime;
	public BuffConf buffConf;
	public AIHeroInfo AttackHeroInfo;
	public AIHeroInfo cloneAttackHeroInfo;
	public int RoundCount;
	
	public AIBuffInfo ()
	{
		
	}
	
	public void ReduceBuffRoundCount ()
	{
		if (RoundCount > 0) {
			RoundCount--;
		}
	}
	
	public int BuffID {
		get {
			return _BuffID;
		}
		set {
			if (_BuffID != value) {
				_BuffID = value;
				buffConf = SingletonInstance<ConfigManager>.Instance.buffConfMap [_BuffID];
				RoundCount = buffConf.roundEffectCount;
			}
		}
	}
	
	public void ResetRoundEffectCount ()
	{
		if (buffConf != null) {
			RoundCount = buffConf.roundEffectCount;
		}
	}
	
	public bool IsEffect {
		get {
			// Only buffs whose effect type is All stay in force once their AttackHeroInfo is dead.
			if (buffConf.buffEffectType != (int)AIEnum.BuffConfCanEffectRange.All &&
				AttackHeroInfo.IsDead) {
				return false;
			} 
			return true;			
		}
	}
}
