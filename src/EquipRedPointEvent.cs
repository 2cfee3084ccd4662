/*
 * Event carrying a bool onOff under one of two type strings; onOff defaults to false when omitted.
 */
using System;

public class EquipRedPointEvent : BaseEvent
{
	public const string SHOW_FENGLING_REDPOINT = "showFenglingRedPoint";

	public const string SHOW_INSET = "showInset";

	public bool onOff;

	public EquipRedPointEvent(string Type, bool onOff = false) : base(Type)
	{
		this.onOff = onOff;
	}
}
