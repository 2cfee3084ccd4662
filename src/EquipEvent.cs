/*
 * Event for equipment update, change, suit-change, address and strengthen-help notices, each keyed
 * by a string, storing an optional EquipItemInfo given at construction.
 */
using System;

public class EquipEvent : BaseEvent
{
	public const string EQUIP_UPDATE = "EquipUpdate";

	public const string EQUIP_CHANGE = "EquipChange";

	public const string EQUIP_CHANGE_SUIT = "ChangeSuit";

	public const string EQUIP_ADDRESS = "Equip_Address";

	public const string EQUIP_HELP_STRENGTHEN = "EQUIP_HELP_STRENGTHEN";

	private EquipItemInfo Info;

	public EquipEvent(string Type, EquipItemInfo info = null) : base(Type)
	{
		this.Info = info;
	}
}
