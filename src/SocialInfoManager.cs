/*
 * Fetches a player's extra social info from the server before showing or refreshing an information
 * panel. The class is a singleton created on first access. Setup registers three local events on
 * the static dispatcher and adds the server-reply listener. Opening and refreshing both send the
 * same request and set a pending flag. The reply handler reads those flags to decide whether to
 * show a panel in the skin colour from the reply, raise a refresh event carrying the new data, or
 * both. The handler does not compare the reply's character with the requested one.
 */
using System;
using ProtoMsg;

/// <summary>
/// 打开social信息前，先向服务器发送请求信息
/// </summary>
public class SocialInfoManager
{
    /// <summary>
    /// The values match the color field of the server reply, which OnRetGetTwExtraInfo_SC casts to
    /// this enum to pick the panel.
    /// </summary>
    public enum Skin
    {
        Pink = 0,
        Yellow = 1,
        Green = 2,
        Purple = 3,
        Blue = 4
    }


    private static SocialInfoManager instance;

    /// <summary>
    /// 标志：如果为true，则在拿到数据并打开界面后刷新
    /// </summary>
    private bool waitForRefresh = false;

    /// <summary>
    /// 标志：如果为true，则在拿到数据后打开界面
    /// </summary>
    private bool waitForOpen = false;

    /// <summary>
    /// 标志：打开界面时是否关闭其他界面
    /// </summary>
    private bool closeOthers = false;

    public static SocialInfoManager Instance
    {
        get {
            if (instance == null) { 
                instance = new SocialInfoManager();
            }
            return instance;
        }
    }

    public void Setup()
    {
        AddEventListener(SocialInfoEvent.CLOSE_SOCIAL_PANEL, OnCloseSocialInfoPanel);
        AddEventListener(SocialInfoEvent.OPEN_SOCIAL_PANEL, OnOpenSocialInfoPanel);
        AddEventListener(SocialInfoEvent.REFRESH_SOCIAL_INFO_PANEL, OnRefreshSocialInfoPanel);
        ProtoManager.AddMsgListener<stRetGetTwExtraInfo_SC>(OnRetGetTwExtraInfo_SC);
    }

    /// <summary>
    /// 需要刷新界面
    /// </summary>
    /// <param name="obj"></param>
    private void OnRefreshSocialInfoPanel(BaseEvent obj)
    {
        // eventObj must be a boxed UInt64. Unboxing any other type, such as a boxed int, throws
        // InvalidCastException.
        waitForRefresh = true;
        stReqGetTwExtraInfo_CS messsage = new stReqGetTwExtraInfo_CS();
        messsage.charid = (UInt64)obj.eventObj;
        ProtoManager.Send(messsage);
    }

    /// <summary>
    /// 服务器返回查询的信息
    /// </summary>
    /// <param name="obj"></param>
    private void OnRetGetTwExtraInfo_SC(BaseEvent obj)
    {
        stRetGetTwExtraInfo_SC data = (obj as ProtoEvent).GetData<stRetGetTwExtraInfo_SC>();

        // The flag is cleared before showing, so a later reply without a new open request shows no
        // panel.
        if (waitForOpen)
        {
            waitForOpen = false;
            // A color outside 0 to 4 falls to the default and uses the pink panel, the same as
            // color 0.
            switch ((Skin)data.color)
	        {
		        case Skin.Blue :
                    ModuleManager.Show(ModuleEnum.UI_Information_Blue, data,closeOthers);
                    break;
                case Skin.Green:
                    ModuleManager.Show(ModuleEnum.UI_Information_Green, data, closeOthers);
                    break;
                case Skin.Pink:
                    ModuleManager.Show(ModuleEnum.UI_Information_Pink, data, closeOthers);
                    break;
                case Skin.Purple:
                    ModuleManager.Show(ModuleEnum.UI_Information_Purple, data, closeOthers);
                    break;
                case Skin.Yellow:
                    ModuleManager.Show(ModuleEnum.UI_Information_Yellow, data, closeOthers);
                    break;
                default:
         	        ModuleManager.Show(ModuleEnum.UI_Information_Pink, data, closeOthers);
                    break;
	        }
        }

        // This is checked separately from waitForOpen, so one reply can both open a panel and
        // raise the refresh event.
        if (waitForRefresh)
        {
            waitForRefresh = false;
            DispatchEvent(SocialInfoEvent.REFRESH_SOCIAL_INFO_PANEL_WITH_NEW_DATA, data);
        }
    }

    /// <summary>
    /// 打开社交信息界面
    /// </summary>
    /// <param name="obj"></param>
    private void OnOpenSocialInfoPanel(BaseEvent obj)
    {
        SocialInfoEvent eve = obj as SocialInfoEvent;
        // closeOthers is stored now and read when the reply arrives, because the panel is shown
        // only then.
        closeOthers = eve.closeOthers;
        stReqGetTwExtraInfo_CS messsage = new stReqGetTwExtraInfo_CS();
        messsage.charid = eve.charId;
        ProtoManager.Send(messsage);
        waitForOpen = true;
    }


    /// <summary>
    /// 关闭社交信息界面
    /// </summary>
    /// <param name="obj"></param>
    private void OnCloseSocialInfoPanel(BaseEvent obj)
    {
        // All five skin variants are hidden because the one on screen depends on the color in the
        // reply.
        ModuleManager.Hide(ModuleEnum.UI_Information_Green);
        ModuleManager.Hide(ModuleEnum.UI_Information_Pink);
        ModuleManager.Hide(ModuleEnum.UI_Information_Purple);
        ModuleManager.Hide(ModuleEnum.UI_Information_Yellow);
        ModuleManager.Hide(ModuleEnum.UI_Information_Blue);
    }

    public void Clear()
    {
    }


    #region Event
    /// <summary>
    /// The dispatcher is static, so every instance and the static helpers share one set of
    /// listeners. RemoveAllEventListener also drops the ones Setup added.
    /// </summary>
    private static EventDispatcher _dispatcher = new EventDispatcher();

    public static void RemoveAllEventListener()
    {
        _dispatcher.RemoveAllEventListener();
    }

    /// <summary>
    /// 已经存在事件处理函数？
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool HasEventListener(string type)
    {
        return _dispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _dispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _dispatcher.RemoveEventListener(type, listener);
    }

    /// <summary>
    /// Wraps the type and the optional payload in a new BaseEvent. The reply handler uses this to
    /// pass the server data as eventObj.
    /// </summary>
    public static void DispatchEvent(string type, object eventObj = null)
    {
        _dispatcher.DispatchEvent(new BaseEvent(type, eventObj));
    }

    public static void DispatchEvent(BaseEvent evt)
    {
        _dispatcher.DispatchEvent(evt);
    }

    #endregion
}
