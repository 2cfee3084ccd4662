/*
 * Event for camp war and leader war notices, each keyed by a string constant: sign-up, entry,
 * begin, info replies and updates, challenge and PVP results, rebirth, plus leader-war open,
 * challenge, elimination and encouragement notices.
 */
using System;

public class CampWarEvent : BaseEvent
{
	public const string CAMP_WAR_UI_UPDATE = "campWarUiUpdate";

	public const string CAMP_WAR_SIGN_UP = "campWarSignUp";

	public const string CAMP_WAR_AUTO_ENTER_ACK = "campWarAutoEnterACK";

	public const string CAMP_WAR_ENTER_WAR = "campWarEnterWar";

	public const string CAMP_WAR_BEGIN = "campWarBegin";

	public const string CAMP_WAR_INFO_BACK = "campWarInfoBack";

	public const string CAMP_WAR_INFO_UPDATE = "campWarInfoUpdate";

	public const string CAMP_WAR_CHALLEGE_PLAYER_BACK = "campWarChallengePlayerBack";

	public const string CAMP_WAR_PVP_PLAYER_BACK = "campWarPVPPlayerBack";

	public const string CAMP_WAR_REBORN = "campWarReborn";

	public const string LEADER_WAR_OPEN_UI = "leaderWarOpenUI";

	public const string LEADER_WAR_CAN_CHALLENGE = "leaderWarCanChallenge";

	public const string LEADER_WAR_CHALLENGE_INFO_UPDATE = "leaderWarChallengeInfoUpdate";

	public const string LEADER_WAR_ELIMINATION_INFO_BACK = "leaderWarEliminationInfoUpdate";

	public const string LEADER_WAR_ENCOURAGE_SUCC = "leaderWarEncourageSucc";

	/// <summary>
	/// Untyped payload set by the constructor and null when omitted; receivers must cast it to
	/// whatever the raiser passed for that type string.
	/// </summary>
	public object data;

	public CampWarEvent(string Type, object data = null) : base(Type)
	{
		this.data = data;
	}
}
