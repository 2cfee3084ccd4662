/// <summary>
/// Event for the social panel, carrying a type string taken from the static names below. The second
/// constructor adds a character ID and a closeOthers flag that defaults to true, while the
/// one-argument constructor leaves charId at 0 and closeOthers false. The names are static,
/// non-readonly strings, so they cannot be used as switch labels.
/// </summary>
public class SocialInfoEvent : BaseEvent
{
    public static string SOCIAL_PANEL_OPEN_CHANGE_SKIN_VIEW = "SOCIAL_PANEL_OPEN_CHANGE_SKIN_VIEW";
    public static string SOCIAL_PANEL_CHANGE_SKIN_SUCCESS = "SOCIAL_PANEL_CHANGE_SKIN_SUCCESS";

    //留言
    public static string OPEN_SEND_LEAVE_MESSAGE_VIEW = "OPEN_SEND_LEAVE_MESSAGE_VIEW";

    public static string SHOW_SOCIAL_ALL_LIKE_VIEW = "SHOW_SOCIAL_ALL_LIKE_VIEW";

    /// <summary>
    /// 删除好友动态成功,刷新数据
    /// </summary>
    public static string RELAYOUT_FEEL_MESSAGE_LIST = "RELAYOUT_FEEL_MESSAGE_LIST";

    public static string DELETE_FEEL_MESSAGE_SUCCESS = "DELETE_FEEL_MESSAGE_SUCCESS";

    public static string OPEN_SOCIAL_PANEL = "OPEN_SOCIAL_PANEL";

    public static string CLOSE_SOCIAL_PANEL = "CLOSE_SOCIAL_PANEL";

    public static string REFRESH_SOCIAL_INFO_PANEL = "REFRESH_SOCIAL_INFO_PANEL";
    public static string REFRESH_SOCIAL_INFO_PANEL_WITH_NEW_DATA = "REFRESH_SOCIAL_INFO_PANEL_WITH_NEW_DATA";

    public ulong charId;
    public bool closeOthers;

    public SocialInfoEvent(string type) : base(type) { }

    public SocialInfoEvent(string type, ulong charId, bool closeOthers = true)
        : base(type)
    {
        this.charId = charId;
        this.closeOthers = closeOthers;
    }
}
