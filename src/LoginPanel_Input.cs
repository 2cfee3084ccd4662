/*
 * Handles the account and password entry panel. On Awake it wires the close and login buttons and
 * scales the background. A login click stores the typed credentials in LoginManager and chains
 * Verify, Login and a scene load through callbacks, while the error handlers show an alarm for
 * server or network failures.
 */
using UnityEngine;

public class LoginPanel_Input : AppModule {
    private UIButton _loginBtn;
    private UIInput _accountInput;
    private UIInput _passwordInput;

    protected override void OnAwake() {
        CloseButton.AddCloseButton(this.transform, Hide);
        _loginBtn = CommonUtil.GetComponent<UIButton>(this.transform, "loginBtn");
        _accountInput = CommonUtil.GetComponent<UIInput>(this.transform, "accountInput");
        _passwordInput = CommonUtil.GetComponent<UIInput>(this.transform, "passwordInput");
        GameObject bg = transform.Find("bgTexture").gameObject;
        ResizeUtil.ResizeHeight(bg);
        // ResizeHeight adjusts the background first; copying its y scale into x then keeps both
        // axes scaled alike.
        bg.transform.localScale = new Vector3(bg.transform.localScale.y, bg.transform.localScale.y, bg.transform.localScale.z);

        EventDelegate.Add(_loginBtn.onClick, OnLoginClick);
    }

    private void OnLoginClick() {
        // A field still holding the localized prompt text leaves the stored value untouched, so
        // LoginManager keeps what it had before.
        if (_accountInput.value != LanguageXml.GetLanguage("请输入账号")) {
            LoginManager.Account = _accountInput.value;
        }
        if (_passwordInput.value != LanguageXml.GetLanguage("请输入密码")) {
            LoginManager.Password = _passwordInput.value;
        }
        LoginManager.Verify(OnVerify, OnVerifyError);
    }

    private void OnQuickClick() {
        LoginManager.Verify(OnVerify, OnVerifyError);
    }

    private void OnVerify() {
        LoginManager.Login(OnLogin, OnLoginError);
    }

    private void OnVerifyError(Cmd_872 cmd) {
        if (cmd != null) {
            // Code 41 shows the server's own message and other codes are mapped through
            // LoginError. A null command means no reply came, so the network alarm returns to the
            // login panel.
            if (cmd.ErrorCode == 41) {
                Alarm.Show(cmd.ErrorMessage);
            } else {
                Alarm.Show(LoginError.GetErrorMessage(cmd.ErrorCode));
            }
        } else {
            Alarm.Show(Alarm.CHECK_NET, SocketManager.BackToLoginPanel);
        }
        LoadingAlert.HideAlarm();
    }

    private void OnLogin() {
        //直接登陆，跳过游戏入口
        if (Global.ActorInfo.UserID == 0) {
            SceneManager.Instance.Load(30000, SceneEnum.ROLE);
        } else {
            SingletonInstance<CampManager>.Instance.RequestCampOwnerInfo();
            SceneManager.Instance.IsFirstInCity = true;
            SceneManager.Instance.Load((int)Global.ActorInfo.MapID, SceneEnum.CITY);
        }
    }

    private void OnLoginError(Cmd_3006 cmd) {
        LoadingAlert.HideAlarm();
        if (cmd != null) {
            Alarm.Show(LoginError.GetErrorMessage(cmd.ErrorCode));
        } else {
            Alarm.Show(Alarm.CHECK_NET, SocketManager.BackToLoginPanel);
        }
    }
}
