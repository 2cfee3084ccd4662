/*
 * Event passed through MailManager's dispatcher, with data holding the payload. That payload is a
 * MailModel for MAIL_MODEL, a uint result for the open, reward and delete-all events, and a
 * MailGetAllRewardModel for the get-all event.
 */
using UnityEngine;

public class MailEvent : BaseEvent
{
    public const string MAIL_MODEL = "MailModel";
    public const string MAIL_OPEN_RESULT = "OpenMailResult";
    public const string MAIL_REWARD_GET_RESULT = "MailRewardGet";
    public const string MAIL_REWARD_GET_ALL_RESULT = "MailRewardGetAllModel";
    public const string MAIL_DELETE_ALL_RESULT = "MailDeleteAllResult";

    public object data;
    public MailEvent(string type, object data = null)
        : base(type)
    {
        this.data = data;
    }
}
