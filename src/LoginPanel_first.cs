/*
 * Drives the first login screen. OnAwake fetches the widgets, registers click handlers and starts
 * with every login button hidden. OnShow fetches the server list; after that, a debug build greets
 * any saved account and a release build passes the server ID to the Android activity's
 * initGALogin. The public string-taking methods such as GALogin fill LoginManager from
 * '|'-separated text. A login click checks the list, the chosen server and its status before
 * RealLogin chains Verify, Login and a scene load through callbacks, while a timer shows a failure
 * tip unless cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;

public class LoginPanel_First : AppModule {
    // test server list
    private List<uint> TEST_SERVER_IDS = new List<uint>() { 998, 999 };

    //最大尝试连接游戏的数量
    private const int maxTryLoginCount = 2;
    
    private UILabel _serverLabel;
    private UILabel _serverNameLabel;
    private UIButton _serverBtn;
    private UIButton _loginBtn;
    private UIButton _qqLoginBtn;
    private UIButton _wechatLoginBtn;
    private UIButton _deleteBtn;
    private UIButton _userCenterBtn;
    private UIButton _cgBtn;
    private UISprite _welcomeSprite;
    private UILabel _welcomeLabel;

    private int currentTryLoginCount = 0;   //当前连接的次数

    [DllImport("__Internal")]
    private static extern void _getMyFacebookId();

    [DllImport("__Internal")]
    private static extern void _HideFloatView();

    [DllImport("__Internal")]
    private static extern void _ShowGALogin();

    [DllImport("__Internal")]
    private static extern void _initGALogin(String str);

    [DllImport("__Internal")]
    private static extern void _ShowUserCenter();

    [DllImport("__Internal")]
    private static extern void _checkActive();
    /// <summary>
    /// Takes a '|'-separated string with at least eight fields: a numeric login type followed by
    /// openID, openKey, payToken, appID, appKey, pf and pfKey, in that order. Fewer fields throw an
    /// index exception, and a non-numeric first field makes uint.Parse throw before anything is
    /// stored.
    /// </summary>
    public void InitTxParms(string str)
    {
        Debug.Log("InitTxParms");
        string[] strArr = str.Split('|');
        LoginManager.TX_LOGIN_TYPE = uint.Parse(strArr[0]);
        //登陆态
        LoginManager.openID = strArr[1];
        LoginManager.openKey = strArr[2];
        LoginManager.payToken = strArr[3];
        LoginManager.appID = strArr[4];
        LoginManager.appKey = strArr[5];
        LoginManager.pf = strArr[6];
        LoginManager.pfKey = strArr[7];
    }

    public void GALogin(string str) {
        if (Global.IsDebug)
        {
            Debug.Log("GA_LOGIN");
        }
        // Needs three '|'-separated fields: platform name, account and token. The account's part
        // before the first '-' must parse as a uint, e.g. "p|3-abc|tok" gives AccountFromPlatform
        // "p", Account "3-abc", TAKEN "tok" and UserType 3.
        string[] strArr = str.Split('|');
        if (Global.IsDebug)
        {
            Debug.Log(strArr[0] + "    " + strArr[1]);
        }
        LoginManager.AccountFromPlatform = strArr[0];//某一平台的名称
        LoginManager.TAKEN = strArr[2];//托管平台传来的Token，用于检验公司端和拖管平台端是否是一致的人
        string tempAccount = strArr[1];
        LoginManager.Account = tempAccount;
        string[] arraytempAccount = tempAccount.Split('-');
        LoginManager.UserID = 0;//公司账户id为0表示是新用户
        LoginManager.UserType = uint.Parse(arraytempAccount[0]);
        if (Global.IsDebug)
        {
            Debug.Log("GA_LOGIN:Get GA Info");
        }
        // OnLoginClick checks this flag in release builds before letting RealLogin run; while it
        // is false, a click requests the Android login again.
        LoginManager.HasGetGAInfo = true;
        if (Global.IsDebug)
        {
            // Debug builds show the welcome banner and schedule HideWelcome with a delay of 3;
            // OnHide clears that timer.
            SetTimeout.Start(HideWelcome, 3, true);
            _welcomeSprite.gameObject.SetActive(true);
            _welcomeLabel.text = LoginManager.AccountFromPlatform + LanguageXml.GetLanguage("，欢迎进入游戏！");
            Debug.Log(LoginManager.AccountFromPlatform + LanguageXml.GetLanguage("，欢迎进入游戏！"));
        }
        // In release builds this is where the plain login button first appears, since OnAwake
        // leaves every login button hidden.
        ShowNormalButton();
    }

    //获取MyFacebookId
    public static void GetMyFacebookId() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("GetMyFacebookId");
    }

    public void ShowNormalButton() {
        // The plain login button and the QQ and WeChat pair are mutually exclusive;
        // ShowTencentButton swaps them and also sets LoginManager.isTX.
        _loginBtn.gameObject.SetActive(true);
        _qqLoginBtn.gameObject.SetActive(false);
        _wechatLoginBtn.gameObject.SetActive(false);
    }

    public void ShowTencentButton() {
        LoginManager.isTX = true;
        _loginBtn.gameObject.SetActive(false);
        _qqLoginBtn.gameObject.SetActive(true);
        _wechatLoginBtn.gameObject.SetActive(true);
    }

    public void ShowUserCenterButton() {
    }

    public void ShowSwitchAccountButton() {
        _deleteBtn.gameObject.SetActive(true);
    }

    public void ShowVersion(String str) {
        UILabel versionLabel = CommonUtil.GetComponent<UILabel>(this.transform, "VersionLabel");
        // Converts the screen width into a 1080-tall virtual space, e.g. 1280x720 gives 1920 and
        // 2340x1080 gives 2340. Half of it, negated, is the left edge and -540 is the bottom edge,
        // so the label sits in the bottom-left corner.
        float bgTextureWidth = Screen.width * (1080.0f / Screen.height);   // 1080宽
        versionLabel.transform.localPosition = new Vector3(-bgTextureWidth / 2, -540, versionLabel.transform.localPosition.z);
        versionLabel.text = LanguageXml.GetLanguage("VER:") + str;
    }

    protected override void OnAwake() {
        Toolbar.Instance.Hide();
        SocketManager.IsReconnect = false;
        // bg
        UITexture bgTexture = transform.Find("bgTexture").GetComponent<UITexture>();
        // Instantiate gives this widget its own copy of the loaded login background.
        bgTexture.mainTexture = UnityEngine.Object.Instantiate(Resources.Load("FixedModule/Texture/loginBg")) as Texture2D;
        _serverLabel = CommonUtil.GetComponent<UILabel>(this.transform, "serverLabel");
        _serverNameLabel = CommonUtil.GetComponent<UILabel>(this.transform, "serverNameLabel");
        _serverBtn = CommonUtil.GetComponent<UIButton>(this.transform, "serverBtn");
        _loginBtn = CommonUtil.GetComponent<UIButton>(this.transform, "loginBtn");
        _qqLoginBtn = CommonUtil.GetComponent<UIButton>(this.transform, "qqLoginBtn");
        _wechatLoginBtn = CommonUtil.GetComponent<UIButton>(this.transform, "wechatLoginBtn");
        _deleteBtn = CommonUtil.GetComponent<UIButton>(this.transform, "deleteBtn");
        _userCenterBtn = CommonUtil.GetComponent<UIButton>(this.transform, "userCenterBtn");
        // cg
        _cgBtn = CommonUtil.GetComponent<UIButton>(this.transform, "cgBtn");
        _welcomeSprite = CommonUtil.GetComponent<UISprite>(this.transform, "welcomeSprite");
        _welcomeLabel = CommonUtil.GetComponent<UILabel>(this.transform, "welcomeSprite/welcomeLabel");
        NguiUtil.BringToTop(this.transform.gameObject, _loginBtn.gameObject);
        // listener
        UIEventListener.Get(_serverBtn.gameObject).onClick = OnServerClick;
        UIEventListener.Get(_loginBtn.gameObject).onClick = OnLoginClick;
        UIEventListener.Get(_qqLoginBtn.gameObject).onClick = OnQQLoginClick;
        UIEventListener.Get(_wechatLoginBtn.gameObject).onClick = OnWechatLoginClick;
        UIEventListener.Get(_deleteBtn.gameObject).onClick = OnDeleteClick;
        UIEventListener.Get(_userCenterBtn.gameObject).onClick = OnUserCenterClick;
        UIEventListener.Get(_cgBtn.gameObject).onClick = PlayCG;

        // particle
        NguiParticle particle;
        particle = NguiParticle.GetParticle(10001239);
        particle.RenderQueue = 2950;
        particle.transform.localPosition = Vector3.zero;
        // The particle is parented under the background texture so it follows it.
        particle.transform.parent = bgTexture.transform;
        particle.transform.localScale = Vector3.one;

        // init
        LoginManager.InitAccount();
        _serverBtn.transform.localPosition = new Vector2(280, -255);
        _serverNameLabel.transform.localPosition = new Vector2(-50, -255);
        _serverNameLabel.width = 457;
        _serverLabel.gameObject.SetActive(false);
        _welcomeSprite.gameObject.SetActive(false);
        // All login buttons start hidden. Debug builds show the plain button at once, while
        // release builds wait for GALogin or ShowTencentButton. Only release builds hide the
        // switch-account button.
        _loginBtn.gameObject.SetActive(false);
        _qqLoginBtn.gameObject.SetActive(false);
        _wechatLoginBtn.gameObject.SetActive(false);
        if (Global.IsDebug){
            ShowNormalButton();
        } else {
            _deleteBtn.gameObject.SetActive(false);
        }
        _userCenterBtn.gameObject.SetActive(false);
        // The server-list callback in GetServerList hides this connecting alarm again.
        ConnectAlarm.ShowAlarm(LanguageXml.GetLanguage("连接中"), true);
        NguiUtil.CreatUIBgMask(this.gameObject, false);
        transform.Find("serverBtn").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击换区");
        transform.Find("loginBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("进入游戏");
        ResizeUtil.AlignToCenter(gameObject);

        //首个背景音乐
        SingletonInstance<SoundManager>.Instance.PlaySceneSound(101002, 0.3f, 0.3f);
    }

    protected override void OnShow() {
        DrinkActivityManager.Instance.Setup();
        base.OnShow();

        GetServerList();
        if (!Global.IsDebug)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Release builds ask the Android activity to hide its floating view; debug builds make
            // no Android call here.
            jo.Call("HideFloatView");//隐藏浮标 
        }
        // OnHide removes this listener, so the panel reacts to other modules closing only while it
        // is shown.
        ModuleManager.AddEventListener("hide", OnHideModule);
    }

    protected override void OnHide() {
        SetTimeout.Clear(HideWelcome);
        SetTimeout.Clear(ShowLoginErrorTip);
        ModuleManager.RemoveEventListener("hide", OnHideModule);
        base.OnHide();
    }

    private void OnHideModule(BaseEvent be) {
        ModuleEvent e = be as ModuleEvent;
        // Closing the server selection module may have changed LoginManager.ServerID, so the
        // displayed name is refreshed.
        if (e.moduleType == ModuleEnum.UI_LOGIN_SERVER) {
            UpdateServerName();
        }
    }

    private void UpdateServerName() {
        if (LoginManager.ServerList == null) {
            _serverLabel.text = string.Empty;
        } else {
            // A null serverMap leaves the name label unchanged; an ID missing from the map shows
            // the localized fallback name.
            if (SingletonInstance<ConfigManager>.Instance.serverMap != null) {
                if (SingletonInstance<ConfigManager>.Instance.serverMap.ContainsKey((int)LoginManager.ServerID)) {
                    _serverNameLabel.text = SingletonInstance<ConfigManager>.Instance.serverMap[(int)LoginManager.ServerID].Name;
                } else {
                    _serverNameLabel.text = LanguageXml.GetLanguage("测试服");
                }
            }
        }
    }

    private void GetServerList() {
        ConnectAlarm.ShowAlarm(LanguageXml.GetLanguage("连接中"), true);       
        // The callback hides the alarm, then runs the build-specific greeting or Android call, and
        // always ends with UpdateServerName.
        LoginManager.GetServerList(() => {
            ConnectAlarm.HideAlarm();
            if (Global.IsDebug) {
                if (LoginManager.Account != string.Empty) {
                    SetTimeout.Start(HideWelcome, 3, true);
                    _welcomeSprite.gameObject.SetActive(true);
                    _welcomeLabel.text = LoginManager.Account + LanguageXml.GetLanguage("，欢迎进入游戏！");
                    if (Global.IsDebug)
                    {
                        Debug.Log(LoginManager.Account + LanguageXml.GetLanguage("，欢迎进入游戏！"));
                    }
                }
            } else {
                // The Android side receives "serverID|flag", e.g. ServerID 12 with IsTencent true
                // gives "12|1".
                String str = LoginManager.ServerID + "|" + (Global.IsTencent? "1" : "0");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("initGALogin", str);
            }
            UpdateServerName();
        });
    }

    private void OnServerClick(GameObject obj) {
        // The server picker opens only once the list has arrived; earlier clicks do nothing.
        if (LoginManager.ServerList != null) {
            ModuleManager.Show(ModuleEnum.UI_LOGIN_SERVER);
        }
    }

    private bool IsServerOpen() {
        if (LoginManager.ServerList == null) {
            return false;
        }
        if (!LoginManager.ContainsServer(LoginManager.ServerID)) {
            return false;
        }
        if (LoginManager.GetServerInfo(LoginManager.ServerID).Status != 0) {
            return false;
        }
        return true;
    }

    private void OnLoginClick(GameObject obj) {
        // Checks run in order and stop at the first failure: list not loaded, server not in the
        // list, or status other than 0 (opens the notice panel). Then no account: debug opens the
        // input panel and release calls the Android login. Only after all of these does login
        // itself start.
        if (LoginManager.ServerList == null) {
            Alarm.Show(LanguageXml.GetLanguage("正在获取服务器列表！"));
        } else if (!LoginManager.ContainsServer(LoginManager.ServerID)) {
            Alarm.Show(LanguageXml.GetLanguage("找不到服务器！"));
        } else if (LoginManager.GetServerInfo(LoginManager.ServerID).Status != 0) {
            ModuleManager.Show(ModuleEnum.UI_SYS_TEXT_NOTIFY_PANEL);
        } else if (LoginManager.Account == string.Empty) {
            if (Global.IsDebug) {
                ModuleManager.Show(ModuleEnum.UI_LOGIN_INPUT);
            } else {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("login");
            }
        } else {
            if (Global.IsDebug) {
               RealLogin();
            } else {
                // Release builds also need the platform info set by GALogin; without it the
                // Android login is requested again instead of logging in.
                if (LoginManager.HasGetGAInfo)
                {
                    RealLogin();
                }
                else
                {
                    Debug.Log("NOT GET GA ACCOUT INFO....");
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("login");
                }
            }
        }
    }

    public void RealLogin() {
        // ShowLoginErrorTip fires after a delay of 5 unless OnVerifyError or OnHide clears it
        // first. A successful verify continues in OnVerify, which calls Login.
        SetTimeout.Start(ShowLoginErrorTip, 5, true);
        ConnectAlarm.ShowAlarm(LanguageXml.GetLanguage("游戏登陆中"), true);
        LoginManager.Verify(OnVerify, OnVerifyError);
    }

    private void ShowLoginErrorTip() {
        ConnectAlarm.HideAlarm();
        // GetServerList is passed along with the alarm, restarting the list fetch and its
        // connecting alarm.
        Alarm.Show(LanguageXml.GetLanguage("登陆失败，请重新登陆！"), GetServerList);
    }

    private void OnQQLoginClick(GameObject obj) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("QQLogin");
    }

    private void OnWechatLoginClick(GameObject obj) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("WXLogin");  
    }

    private void OnDeleteClick(GameObject obj) {
        // Clearing Account makes the next login click take the no-account branch of OnLoginClick;
        // SaveAccount runs after both fields are emptied.
        LoginManager.Account = string.Empty;
        LoginManager.Password = string.Empty;
        LoginManager.SaveAccount();
        if (Global.IsDebug) {
            // Debug builds also reset two SettingManager flags, while release builds hand account
            // switching to the Android activity.
            SingletonInstance<SettingManager>.Instance.IsPlayedFirstGuideFight = false;
            SingletonInstance<SettingManager>.Instance.IsClickedHetiSkill = false;
            Alarm.Show(LanguageXml.GetLanguage("清理完成"));
        } else {
            Debug.Log("DELETE....");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("switchAccount");
        }
    }

    private void OnUserCenterClick(GameObject obj) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showUserCenter");
    }

    private void PlayCG(GameObject obj) {
        string movieUrl = string.Empty;
        // Whole-package builds use the relative path platform/gl.mp4. Otherwise movieUrl is still
        // empty, so the first argument is just CacheUrl: e.g. CacheUrl "/cache" and platformString
        // "android" give "/cache/android/gl.mp4". CancelOnInput lets a touch stop playback.
        if (Global.isWholeApk) {
            movieUrl = platform.platformString + @"/gl.mp4";
        } else {
            movieUrl = System.IO.Path.Combine(movieUrl + AssetUtil.CacheUrl, platform.platformString + @"/gl.mp4");
        }
        Handheld.PlayFullScreenMovie(movieUrl, Color.black, FullScreenMovieControlMode.CancelOnInput);
    }

    private void HideWelcome() {
        // Unity's overloaded null check skips a sprite that has already been destroyed.
        if (_welcomeSprite) {
            _welcomeSprite.gameObject.SetActive(false);
        }
    }

    private void OnVerify() {  
        LoginManager.Login(OnLogin, OnLoginError);
    }

    private void OnVerifyError(Cmd_872 cmd) {
        if (cmd != null){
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
        // Clearing the timer keeps ShowLoginErrorTip from adding a second alarm on top of this
        // one.
        SetTimeout.Clear(ShowLoginErrorTip);
        ConnectAlarm.HideAlarm();
    }

    private void OnLogin() {
        //直接登陆，跳过游戏入口
        ConnectAlarm.HideAlarm();
        // A user ID of 0 loads scene 30000 as the ROLE scene; any other ID goes on to the city
        // scene.
        if (Global.ActorInfo.UserID == 0) {
            SceneManager.Instance.Load(30000, SceneEnum.ROLE);
        } else {
            SingletonInstance<SettingManager>.Instance.SetServerIds(LoginManager.ServerID);
            SDKCode.TDLogin(); //SDK登陆上报
            // A MapID of 0 falls back to Global.mainCity, e.g. MapID 0 loads the main city and
            // MapID 7 loads map 7. The server ID is stored and the SDK login reported before this.
            int cityID = Global.ActorInfo.MapID != 0? (int)Global.ActorInfo.MapID : Global.mainCity;
            // IsFirstInCity and the camp owner request are both set before Load is called.
            SceneManager.Instance.IsFirstInCity = true;
            SingletonInstance<CampManager>.Instance.RequestCampOwnerInfo();
            SceneManager.Instance.Load(cityID, SceneEnum.CITY);
        }
    }

    private void OnLoginError(Cmd_3006 cmd) {
        ConnectAlarm.HideAlarm();
        // A null command is treated as no server reply: the network-check alarm is shown with
        // BackToLoginPanel.
        if (cmd != null) {
             Alarm.Show(LoginError.GetErrorMessage(cmd.ErrorCode));
        } else {
            Alarm.Show(Alarm.CHECK_NET, SocketManager.BackToLoginPanel);
        }
    }
}
