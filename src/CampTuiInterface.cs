/*
 * Declares the two camp values and the handler signatures that an implementing class must supply.
 * The nineteen _SC members each take a BaseEvent. Of the eleven _CS members, stReqRegCBRacing_CS,
 * stReqCBRAutoEnter_CS and stReqAutoQueue_CS take a bool, stReqCBRPlace_CS takes an int team, and
 * the rest take a GameObject.
 */
using UnityEngine;

public enum CampTuiEnum
{
	/// <summary>
	/// Values start at 1, as in CampRank and HeroCamp, so default(CampTuiEnum) is 0, which names no
	/// member.
	/// </summary>
	CAMP_ERENGU = 1,
	CAMP_WULINMENG = 2,
}

public interface CampTuiInterface
{
	void stAckCBROnTimeEnter_SC(BaseEvent e);
	void stAckRegCBRUIInfo_SC(BaseEvent e);
	void stAckRegCBRacing_SC(BaseEvent e);
	void stAckCBRAutoEnter_SC(BaseEvent e);
	void stAckEnterCBRacing_SC(BaseEvent e);
	void stAckCBRInfo_SC(BaseEvent e);
	void stAckInspirCBR_SC(BaseEvent e);
	void stAckCBRRank_SC(BaseEvent e);
	void stAckScoreChange_SC(BaseEvent e);
	void stAckBroadcastFin_SC(BaseEvent e);
	void stAckBroadcastPK_SC(BaseEvent e);
	void stAckCBRPopQueue_SC(BaseEvent e);
	void stAckCBRPlace_SC(BaseEvent e);
	void stAckAutoQueue_SC(BaseEvent e);
	void stAckCBRReborn_SC(BaseEvent e);
	void stNtyCBRFinalRes_SC(BaseEvent e);
	void stAckCBRDie_SC(BaseEvent e);
	void stAckSyncChannel_SC(BaseEvent e);
	void stNtyCBRBegin_SC(BaseEvent e);

	void stReqRegCBRUIInfo_CS(GameObject go);
	void stReqRegCBRacing_CS(bool go);
	void stReqCBRAutoEnter_CS(bool go);
	void stReqCBRInfo_CS(GameObject go);
	void stReqInspirCBR_CS(GameObject go);
	void stReqCBRRank_CS(GameObject go);
	void stReqCBRPlace_CS(int team);
	void stReqAutoQueue_CS(bool go);
	void stReqCBRReborn_CS(GameObject go);
	void stReqQuitCBR_CS(GameObject go);
	void stReqSyncChannel_CS(GameObject go);
}
