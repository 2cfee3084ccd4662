/*
 * Defines four notification type names and an event that pairs a type string, passed to BaseEvent,
 * with an optional untyped payload.
 */
using UnityEngine;

public class NotifyEvent : BaseEvent {
    public const string UPDATE_PI_PEI_INVITE = "UPDATE_PI_PEI_INVITE";

    public const string UPDATE_PK_APPLY_LIST = "UPDATE_PK_APPLY_LIST";

    public const string REMOVE_APPLY_ENTER_TEAM_NOTIFY = "REMOVE_APPLY_ENTER_TEAM_NOTIFY";

    public const string REMOVE_INVITE_ENTER_TEAM_NOTIFY = "REMOVE_INVITE_ENTER_TEAM_NOTIFY";

    public object data = null;

    public NotifyEvent(string type, object data = null) : base(type) {
        this.data = data;
    }
}
