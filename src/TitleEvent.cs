/*
 * An event with a string type and an optional untyped data payload, plus constants naming the
 * title list, item-click and operate-result events.
 */
using UnityEngine;


public class TitleEvent : BaseEvent
{
    public TitleEvent(string type, object data = null)
        : base(type)
    {
        this.data = data;
    }

    public const string TITLE_LIST_INFO = "TitleEvent_titleListInfo";
    public const string TITLE_ITEM_CLICK = "TitleEvent_titleItemClick";

    public const string TITLE_OPERATE_RESULT = "TitleEvent_operateResult";

    public object data = null;
}
