/// <summary>
/// Event for map init and path start or stop, carrying the target map id and a Status of Normal or
/// Break, which defaults to Normal.
/// </summary>
public class MapEvent : BaseEvent
{
	public enum Status
	{
		Normal,
		Break
	}

	public const string INIT_COMPLETE = "MapEvent_InitComplete";

	public const string PATH_START = "MapEvent_PahtStart";

	public const string PATH_STOP = "MapEvent_PahtStop";

	public int mapId;

	public MapEvent.Status state;

	public MapEvent(string type, int targetMapId, MapEvent.Status evtState = MapEvent.Status.Normal) : base(type)
	{
		this.mapId = targetMapId;
		this.state = evtState;
	}
}
