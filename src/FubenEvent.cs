/// <summary>
/// Event for three update notices, carrying an optional FubenInfo and an optional public
/// FubenChapterInfo, both null when omitted.
/// </summary>
public class FubenEvent : BaseEvent
{
	public const string UPDATE = "update";

	public const string UPDATE_UnfinishedFuben = "updateUnfinishedFuben";

	public const string UPDATE_CHAPTER_STATE = "UPDATE_CHAPTER_STATE";

	public FubenChapterInfo fubenChapterInfo;

	private FubenInfo info;

	public FubenEvent(string type, FubenInfo heroInfo = null, FubenChapterInfo fci = null) : base(type)
	{
		this.info = heroInfo;
		this.fubenChapterInfo = fci;
	}
}
