/// <summary>
/// Event for update and current-hero notices, storing an optional HeroInfo given at construction.
/// </summary>
public class HeroEvent : BaseEvent
{
	public const string UPDATE = "update";

	public const string UPDATE_CURRENT_HERO = "UPDATE_CURRENT_HERO";

	private HeroInfo info;

	public HeroEvent(string type, HeroInfo heroInfo = null) : base(type)
	{
		this.info = heroInfo;
	}
}
