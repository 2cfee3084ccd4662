/// <summary>
/// Friend-list panel variant whose OnAwake sets type to 2.
/// </summary>
public class PaopaoGangListPanel : PaopaoFriendListPanel
{
	protected override void OnAwake()
	{
		type = 2u;
	}
}
