/// <summary>
/// Event asking a module, named by a ModuleEnum, to show, hide or select, with an optional untyped
/// payload.
/// </summary>
public class ModuleEvent : BaseEvent
{
	public const string SHOW = "show";

	public const string HIDE = "hide";

	public const string SELECT = "SELECT";

	public ModuleEnum moduleType;

	public object data;

	public ModuleEvent(string type, ModuleEnum moduleType, object data = null) : base(type)
	{
		this.moduleType = moduleType;
		this.data = data;
	}
}
