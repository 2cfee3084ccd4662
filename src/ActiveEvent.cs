/*
 * Event class for a set of join, panel-info, activate, leave and add-gold notices, each named by a
 * string constant, with an optional untyped payload in data.
 */
using System;

public class ActiveEvent : BaseEvent
{
	public const string MoneyTree_Join = "MoneyTree_Join";

	public const string MoneyTree_PanelInfo = "MoneyTree_PanelInfo";

	public const string MoneyTree_Active = "MoneyTree_Active";

	public const string MoneyTree_LeaveMoneyTree = "MoneyTree_LeaveMoneyTree";

	public const string MoneyTree_AddGold = "MoneyTree_AddGold";

	public object data;

	public ActiveEvent(string Type, object data = null) : base(Type)
	{
		this.data = data;
	}
}
