/*
 * Event that carries a rank list payload under one fixed type string.
 */
using UnityEngine;

public class RankEvent : BaseEvent {
	public const string RANK_MODEL = "RankEvent_RankModel";
	public object data = null;
	public RankEvent(string type, object data = null) : base(type) {
		this.data = data;
	}
}
