/*
 * Event with a type name and an optional payload object.
 */
using System;

public class FastHelpEvent : BaseEvent
{
    public const string CLEAR_SHORT_CUT = "clearShortCut";

    public object data;

    public FastHelpEvent(string Type, object data = null)
        : base(Type)
    {
        this.data = data;
    }
}
