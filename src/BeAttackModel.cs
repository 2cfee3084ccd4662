/*
 * Holds how a struck target reacts to one hit: the reaction action and how often it plays, an
 * effect with its parameter, and the height, time and easing of the knock-up and knock-back
 * motions. ParseFly and ParseBack fill the motion fields from comma-separated text, and the two
 * ease properties turn stored integer codes into iTween ease values.
 */
using System;

public class BeAttackModel{
	public int beAttackAction;
	//被攻击动作id
	public int beAttackActionLoopType;
	//播放次数
	public int beAttackActionPlayType;
	//多次播放
	public int beAttackEffect;
	//受击动作特效
	public float beAttackEffectParam;

	//被攻击表现
	public float beAttackFlyHeight;
	public float beAttackFlyTime;
	public float beAttackFlyStayTime;
	public int beAttackPathEaseType;
	public float beAttackBackHeight;
	public float beAttackBackTime;
	public int beAttackBackPathEaseType;

	//被攻击动作
	public int beAttackBackAction;
	//播放帧延时时间
	public float beAttackGapTime;


	public int shakeAnimationId;

	/// <summary>
	/// Reads up to three comma-separated floats in the order height, time, stay time; fields past
	/// the third are ignored and missing ones leave their field untouched.
	/// </summary>
	public void ParseFly(string beAttackFly) {
		string[] beAttackFlys = beAttackFly.Split(new char[] { ',' });
		if (beAttackFlys.Length > 0) {
			GeneralUtils.TryParseFloat(beAttackFlys[0], out beAttackFlyHeight);
		}
		if (beAttackFlys.Length > 1) {
			GeneralUtils.TryParseFloat(beAttackFlys[1], out beAttackFlyTime);
		}
		if (beAttackFlys.Length > 2) {
			GeneralUtils.TryParseFloat(beAttackFlys[2], out beAttackFlyStayTime);
		}
		// A zero or missing stay time becomes 100.
		beAttackFlyStayTime = beAttackFlyStayTime != 0 ? beAttackFlyStayTime : 100;
    }

	/// <summary>
	/// Reads up to two comma-separated floats, height then time.
	/// </summary>
	public void ParseBack(string beAttackBack) {
		string[] beAttackBacks = beAttackBack.Split(new char[] { ',' });
		if (beAttackBacks.Length > 0) {
			GeneralUtils.TryParseFloat(beAttackBacks[0], out beAttackBackHeight);
		}
		if (beAttackBacks.Length > 1) {
			GeneralUtils.TryParseFloat(beAttackBacks[1], out beAttackBackTime);
		}
    }

	/// <summary>
	/// Code 0 means linear; any other code n picks the ease member whose value is n - 1, so 3 gives
	/// the member with value 2.
	/// </summary>
	public iTween.EaseType BeAttackPathEaseType {
		get {
			if (beAttackPathEaseType == 0) {
				return iTween.EaseType.linear;
			} else {
				string name = Enum.GetName(typeof(iTween.EaseType), beAttackPathEaseType - 1);
				iTween.EaseType easeType = (iTween.EaseType)Enum.Parse(typeof(iTween.EaseType), name);
				return easeType;
			}
		}
	}

	/// <summary>
	/// Same mapping as BeAttackPathEaseType, applied to the knock-back code.
	/// </summary>
	public iTween.EaseType BeAttackBackPathEaseType {
		get {
			if (beAttackBackPathEaseType == 0) {
				return iTween.EaseType.linear;
			} else {
				string name = Enum.GetName(typeof(iTween.EaseType), beAttackBackPathEaseType - 1);
				iTween.EaseType easeType = (iTween.EaseType)Enum.Parse(typeof(iTween.EaseType), name);
				return easeType;
			}
		}
	}

}
