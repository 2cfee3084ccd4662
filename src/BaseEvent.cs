/*
 * Base of each event class here: a settable type string plus an optional read-only eventObj. Only
 * MainEvent fills eventObj; the other subclasses keep payloads in their own fields.
 */
using System;

public class BaseEvent
{
	protected string _type;

	protected object _eventObj;

	public BaseEvent(string type, object eventObj)
	{
		this._type = type;
		this._eventObj = eventObj;
	}

	public BaseEvent(string type)
	{
		this._type = type;
		this._eventObj = null;
	}

	public object eventObj
	{
		get
		{
			return this._eventObj;
		}
	}

	public string Type
	{
		get
		{
			return this._type;
		}
		set
		{
			this._type = value;
		}
	}
}
