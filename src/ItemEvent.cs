/*
 * Event for item update and change notices, tagged with an ItemEnum category and an untyped
 * payload that is null when omitted.
 */
using System;

public class ItemEvent : BaseEvent
{
	public const string ITEM_UPDATE = "ItemUpdate";

	public const string ITEM_CHANGE = "ItemChange";

	public const string ITEM_CHANGE_TO_HELP = "ITEM_CHANGE_TO_HELP";

	public ItemEnum ItemType;

	public object data;

	public ItemEvent(string Type, ItemEnum ItemType, object data = null) : base(Type)
	{
		this.ItemType = ItemType;
		this.data = data;
	}
}
