using UnityEngine;

/// <summary>
/// UI_LOGIN_WAIT: the login queue. Shows the player's place, the queue length and the expected
/// wait from the server's queue message (4001, LoginManager.loginWaitInfo), asks again every
/// REFRESH_TIME seconds (4000), and Cancel leaves the queue (4002). LoginManager hides it when the
/// login goes through.
/// </summary>
public class LoginWaitPanel : AppModule
{
    private const float REFRESH_TIME = 5f;

    private UILabel infoLabel;

    protected override void OnAwake()
    {
        infoLabel = transform.Find("infoLabel").GetComponent<UILabel>();
        UIEventListener.Get(transform.Find("cancelBtn").gameObject).onClick = OnCancel;
    }

    protected override void OnShow()
    {
        SocketManager.AddCmdListener(4001u, OnCmd_4001);
        UpdateInfo();
        SetInterval.Start(LoginManager.ReqLoginWaitInfo, REFRESH_TIME, true);
    }

    protected override void OnHide()
    {
        SetInterval.Clear(LoginManager.ReqLoginWaitInfo);
        SocketManager.RemoveCmdListener(4001u, OnCmd_4001);
    }

    private void OnCmd_4001(BaseEvent e)
    {
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        LoginWaitInfo info = LoginManager.loginWaitInfo;
        if (info == null)
        {
            infoLabel.text = string.Empty;
            return;
        }
        infoLabel.text = LanguageXml.GetLanguage("当前排队位置：") + info.myPos + "/" + info.queueSize + "\n" + LanguageXml.GetLanguage("预计等待时间：") + (info.waitSec / 60 + 1) + LanguageXml.GetLanguage("分钟");
    }

    private void OnCancel(GameObject go)
    {
        LoginManager.CancelLoginWait();
        Hide();
    }
}
