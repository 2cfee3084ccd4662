/// <summary>
/// Plain data holder for an ID, name, count, time, content and list flag.
/// </summary>
public class PaopaoChatCountInfo
{
	public ulong ID;
	public string Name;
	public uint Count;
	public uint Time;
	public bool IsInList;
	public string content;
	public PaopaoChatCountInfo()
	{
	}
}
