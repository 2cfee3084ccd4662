/*
 * Shown when the server connection is lost. It clears any active guide, lifts itself to
 * ModuleManager.SuperDepth so it draws above other panels, and on "reconnect" hides itself and
 * returns to the login panel.
 */
using UnityEngine;

public class ConnectFailPanel : AppModule
{
    protected override void OnAwake()
    {
        UIEventListener.Get(this.transform.Find("connectBtn").gameObject).onClick = OnConnect;
		transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("断开连接......");
		transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("无法连接服务器，请检查您的网络连接。");
		transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("重新连接");
        base.OnAwake();
    }

    protected override void OnShow()
    {
		GuideManager.Instance.Clear();
        this.gameObject.GetComponent<UIPanel>().depth = ModuleManager.SuperDepth;
        base.OnShow();
    }

    void OnConnect(GameObject go)
    {
        this.Hide();
        SocketManager.BackToLoginPanel();
    }
}
