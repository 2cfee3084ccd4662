/// <summary>
/// 寻找劫镖
/// </summary>
public class WrestSearchPanel : AppModule
{
    private UILabel timeTxt;

    private int time;
    /// <summary>
    /// Ticks before giving up: at one tick per 0.5 s, 200 ticks is 100 seconds.
    /// </summary>
    private const uint WAIT_SEARCH_TIME = 200;

    private string dot;

    protected override void OnAwake()
    {
        timeTxt = transform.Find("timeTxt").gameObject.GetComponent<UILabel>();
        timeTxt.text = LanguageXml.GetLanguage("前往劫镖中，请稍后");
        transform.Find("tipTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("正在前往劫镖的路上，请稍后");
        transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击屏幕任意位置可取消劫镖");

        base.OnAwake();
    }

    protected override void OnShow()
    {
        time = 0;
        // The tick count restarts at 0 on each show.
        SetInterval.Start(OnUpdateTime, 0.5f);

        base.OnShow();
    }

    protected override void OnHide()
    {
        SetInterval.Clear(OnUpdateTime);

        base.OnHide();
    }

    protected override void OnClose()
    {
        // Closing sends the cancel request, while reaching the tick limit only hides the panel.
        GangConvoyManager.Instance.ReqCancleWrest();

        base.OnClose();
    }

    // 更新
    private void OnUpdateTime()
    {
        time++;

        // From the third tick on, the text shows one, two, then three dots, resetting at every
        // multiple of three.
        if (time % 3 == 0)
        {
            dot = ".";
        }
        else
        {
            dot += ".";
        }

        timeTxt.text = LanguageXml.GetLanguage("前往劫镖中，请稍后") + dot;
        if (time == WAIT_SEARCH_TIME)
        {
            Hide();
        }
    }
}
