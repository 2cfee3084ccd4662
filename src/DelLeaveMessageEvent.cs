/*
 * Carries the deletion of a leave-message, identified by mid, charId and date, under one of two
 * type names. The request constructor also stores a position, while the success constructor leaves
 * pos at Vector3.zero.
 */
using UnityEngine;

public class DelLeaveMessageEvent : BaseEvent
{
    public const string DELETE_LEAVE_MESSAGE = "DELETE_LEAVE_MESSAGE";
    public const string DELETE_LEAVE_MESSAGE_SUCCESS = "DELETE_LEAVE_MESSAGE_SUCCESS";

    public uint mid;
    public ulong charId;
    public uint date;
    internal Vector3 pos;

    public DelLeaveMessageEvent(Vector3 pos, ulong charId, uint date,uint mid)
        : base(DELETE_LEAVE_MESSAGE)
    {
        this.pos = pos;
        this.mid = mid;
        this.charId = charId;
        this.date = date;
    }

    public DelLeaveMessageEvent(ulong charId, uint date, uint mid)
        : base(DELETE_LEAVE_MESSAGE_SUCCESS)
    {
        this.mid = mid;
        this.charId = charId;
        this.date = date;
    }
}
