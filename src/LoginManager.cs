/*
 * Runs the login handshake over SocketManager in three stages. First it fetches the server list
 * from the login host. Then it verifies the account, which may place the player in a queue.
 * Finally it logs in or creates a role on the host given in the verify reply. Each stage stores
 * its success and error callbacks in static fields, registers reply listeners and sends a request;
 * the reply handler then clears both. When the socket is not connected, InitConnect stores connect
 * and failure actions that socket events fire, and ClearConnect detaches them. Account, password
 * and the chosen server are persisted in PlayerPrefs between runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class LoginManager
{
    /// <summary>
    /// Reply 2152 is registered by VerifyExe. It detaches the three verify reply listeners, then
    /// reads an unsigned int and hides the wait window only when that value is zero.
    /// </summary>
    private static void OnCmd_2152(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(1128u, OnCmd_1128);
        SocketManager.RemoveCmdListener(872u, OnCmd_872);
        SocketManager.RemoveCmdListener(4001u, OnCmd_4001);

        SocketEvent se = e as SocketEvent;
        uint result = se.Data.ReadUnsignedInt();
        if (result == 0)
        {
            ModuleManager.Hide(ModuleEnum.UI_LOGIN_WAIT);
        }
    }

    public static List<uint> TEST_SERVER_IDS = new List<uint>() { 998, 999 };

    public static bool isTX = false;
    public static bool HasGetGAInfo = false;

    /// <summary>
    /// Account, Password, UserType, NetType, UserID, TAKEN and PhoneID go into the verify packet;
    /// Account, Password and ServerID are also written to PlayerPrefs by SaveAccount.
    /// </summary>
    public static string Account = string.Empty;
    public static string Password = string.Empty;
    public static uint LastServerID = 0;
    public static uint ServerID = 0;
    public static string AccountFromPlatform = string.Empty;
    public static uint UserType = 0;
    public static uint NetType = 0;
    public static ulong UserID = 0;
    public static string TAKEN = string.Empty;
    public static string PhoneID = string.Empty;

    /// <summary>
    /// Sent in the server list request and in the verify and login packets; debug builds send a
    /// different value than release builds.
    /// </summary>
    public static uint GameID
    {
        get
        {
            if (Global.IsDebug)
            {
                return 5054;
            }

            return 5053;
        }
    }

    /// <summary>
    /// Loads only the keys that exist, so fields keep their defaults on first run; an exception
    /// from PlayerPrefs is logged and the remaining keys are skipped.
    /// </summary>
    public static void InitAccount()
    {
        try
        {
            if (PlayerPrefs.HasKey(LOCAL_ACCOUNT))
            {
                Account = PlayerPrefs.GetString(LOCAL_ACCOUNT);
            }
            if (PlayerPrefs.HasKey(LOCAL_PASSWORD))
            {
                Password = PlayerPrefs.GetString(LOCAL_PASSWORD);
            }
            if (PlayerPrefs.HasKey(LOCAL_LAST_SERVER_ID))
            {
                LastServerID = (uint)PlayerPrefs.GetInt(LOCAL_LAST_SERVER_ID);
            }
        }
        catch
        {
            Debug.Log("Get Local Account Error....");
        }
    }

    private const string LOCAL_ACCOUNT = "LOCAL_ACCOUNT";
    private const string LOCAL_PASSWORD = "LOCAL_PASSWORD";
    private const string LOCAL_LAST_SERVER_ID = "LOCAL_LAST_SERVER_ID";
    private const int RECONNECT_COUNT = 5;
    /// <summary>
    /// Saves the current ServerID under the last-server key, so on the next run InitAccount loads
    /// it into LastServerID, which UpdateServerID tries first. Login calls this before connecting.
    /// </summary>
    public static void SaveAccount()
    {
        try
        {
            PlayerPrefs.SetString(LOCAL_ACCOUNT, Account);
            PlayerPrefs.SetString(LOCAL_PASSWORD, Password);
            PlayerPrefs.SetInt(LOCAL_LAST_SERVER_ID, (int)ServerID);
        }
        catch
        {
            Debug.Log("Save Local Account Error....");
        }
    }

    /// <summary>
    /// Linear scan of the last received list; returns false before any list has arrived.
    /// </summary>
    public static bool ContainsServer(uint id)
    {
        if (cmd_1640 != null)
        {
            foreach (ServerInfo server in cmd_1640.serverList)
            {
                if (server.ID == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first entry with a matching ID, or null when none matches or no list has arrived
    /// yet.
    /// </summary>
    public static ServerInfo GetServerInfo(uint id)
    {
        if (cmd_1640 != null)
        {
            foreach (ServerInfo server in cmd_1640.serverList)
            {
                if (server.ID == id)
                {
                    return server;
                }
            }
        }
        return null;
    }

    // 处理 ServerID 不存在的情况 && 设置默认 ServerID
    public static void UpdateServerID()
    {
        // Called from OnCmd_1640 after cmd_1640 is stored, which the later loops rely on. The
        // chain stops at the first choice that yields a server. Example: ServerID 7 is not listed
        // and LastServerID 3 is, so ServerID becomes 3 whatever its Status.
        if (!ContainsServer(ServerID))
        {
            ServerID = 0;
        }
        if (ServerID == 0)
        {//最后进入的角色所在serverID
            ServerInfo info = GetServerInfo(LastServerID);
            if (info != null)
            {
                ServerID = info.ID;
                return;
            }
        }
        if (ServerID == 0)
        {//默认服id
            ServerInfo info = GetServerInfo(Global.initSeverId);
            if (info != null && info.Status == 0)
            {
                ServerID = info.ID;
                return;
            }
        }
        if (ServerID == 0)
        {//服务器列表中选第一个可用的
            // ServerID is 0 here, so this takes the first listed entry with Status 0 and a nonzero
            // ID.
            foreach (ServerInfo info in cmd_1640.serverList)
            {
                if (info.Status == 0 && info.ID > ServerID)
                {
                    ServerID = info.ID;
                    return;
                }
            }
        }
        // Last resort ignores Status; an empty list leaves ServerID at 0.
        if (ServerID == 0 && cmd_1640.serverList.Count > 0)
        {
            ServerID = cmd_1640.serverList[0].ID;
        }
    }
    #region 获取服务器列表

    /// <summary>
    /// onGetServer runs once after the list arrives. reonnectCount counts consecutive failed
    /// connects for the list request and resets on success or when the limit is reached.
    /// </summary>
    private static Action onGetServer;
    private static Cmd_1640 cmd_1640;
    private static int reonnectCount = 0;

    /// <summary>
    /// Null until the first server list reply has been parsed.
    /// </summary>
    public static List<ServerInfo> ServerList
    {
        get
        {
            if (cmd_1640 != null)
            {
                return cmd_1640.serverList;
            }
            return null;
        }
    }

    /// <summary>
    /// When already connected, it only registers for 1640 and sends 1384 with GameID; otherwise it
    /// connects to the login host first. Each failed or dropped connect retries after 3 seconds
    /// until RECONNECT_COUNT is reached, then shows a network alarm whose action restarts the
    /// cycle. Example: with 5, failures 1 to 4 schedule retries, and the fifth resets the counter
    /// and shows the alarm.
    /// </summary>
    public static void GetServerList(Action callback = null)
    {
        // Replaces any pending callback; ReGetServerList passes the stored one back in, so retries
        // keep it.
        onGetServer = callback;
        if (SocketManager.Instance.IsConnected)
        {
            SocketManager.AddCmdListener(1640u, OnCmd_1640);
            SocketManager.Send(1384u, GameID);
        }
        else
        {
            // The 1640 listener is added inside the connect action, after the connection exists.
            InitConnect(() =>
            {
                reonnectCount = 0;
                SocketManager.Send(30824u, 0, 1);
                SocketManager.AddCmdListener(1640u, OnCmd_1640);
                SocketManager.Send(1384u, GameID);
            },
            ()=>
            {
                reonnectCount++;
                if (reonnectCount < RECONNECT_COUNT)
                {
                    SetTimeout.Start(ReGetServerList, 3f, true);
                }
                else
                {
                    ConnectAlarm.HideAlarm();
                    reonnectCount = 0;
                    Alarm.Show(Alarm.CHECK_NET, ReGetServerList);
                }
            });
            SocketManager.Connect(Host.LoginIP, Host.LoginPort);
        }
    }

    private static void ReGetServerList()
    {
        ConnectAlarm.ShowAlarm(LanguageXml.GetLanguage("连接中"));
        GetServerList(onGetServer);
    }

    /// <summary>
    /// Detaches the connection handlers and its own listener so later socket events and repeated
    /// replies do not re-enter. It then parses the list, picks a ServerID, and calls and drops the
    /// stored callback.
    /// </summary>
    private static void OnCmd_1640(BaseEvent e)
    {
        ClearConnect();
        SocketManager.RemoveCmdListener(1640u, OnCmd_1640);

        SocketEvent se = e as SocketEvent;
        cmd_1640 = new Cmd_1640(se.Data);
        UpdateServerID();
        if (onGetServer != null)
        {
            onGetServer();
            onGetServer = null;
        }
    }


    #endregion

    #region 验证

    private static Action onVerify;
    private static Action<Cmd_872> onVerifyError;

    /// <summary>
    /// Closes any current socket before checking IsConnected. On a failed or dropped connection,
    /// errorCallback receives null instead of a reply, then Verify calls itself with the same
    /// callbacks, so each failure starts a new attempt.
    /// </summary>
    public static void Verify(Action callback, Action<Cmd_872> errorCallback)
    {
        ClearConnect();
        SocketManager.Close(false);
        onVerify = callback;
        onVerifyError = errorCallback;
        if (SocketManager.Instance.IsConnected)
        {
            VerifyExe();
        }
        else
        {
            InitConnect(() =>
            {
                SocketManager.Send(30824u, 0, 1);
                VerifyExe();
            }, () =>
            {
                //调整调用顺序，防止验证失败，只有重连失败一个回调，没有弹出验证提示
                if (onVerifyError != null)
                {
                    onVerifyError(null);
                }
                onVerify = null;
                onVerifyError = null;
                LoginManager.Verify(callback, errorCallback);

            });
            SocketManager.Connect(Host.LoginIP, Host.LoginPort);
        }
    }

    /// <summary>
    /// All replies are registered before 360 is sent. The packet holds UserType, Account (width
    /// 48), Password (33), GameID, ServerID, NetType, UserID, TAKEN (32) and PhoneID (48) in that
    /// order, with fixed widths, so reordering or resizing changes the wire format.
    /// </summary>
    private static void VerifyExe()
    {
        SocketManager.AddCmdListener(1128u, OnCmd_1128); //1128 三选一
        SocketManager.AddCmdListener(872u, OnCmd_872);  //872 三选一
        SocketManager.AddCmdListener(4001u, OnCmd_4001); //4001 三选一
        SocketManager.AddCmdListener(2152u, OnCmd_2152);

        ByteArray ba = new ByteArray();
        ba.WriteUnsignedShort(UserType);
        ba.WriteUTFBytes(Account, 48);
        ba.WriteUTFBytes(Password, 33);
        ba.WriteUnsignedShort(GameID);
        ba.WriteUnsignedShort(ServerID);
        ba.WriteUnsignedShort(NetType);
        ba.WriteUnsignedLong(UserID);
        ba.WriteUTFBytes(TAKEN, 32);
        ba.WriteUTFBytes(PhoneID, 48);
        SocketManager.Send(360u, ba);
    }

    /// <summary>
    /// Stores the reply in Global.LoginInfo, whose IP, Port, Account and LoginTempID the login
    /// stage uses, then closes the login-host socket and runs the success callback. Listeners and
    /// onVerify are dropped only when ServerType is 0; otherwise 1128, 872 and 4001 stay
    /// registered, so a later 1128 runs the callback again.
    /// </summary>
    private static void OnCmd_1128(BaseEvent e)
    {
        SocketEvent se = e as SocketEvent;
        Global.LoginInfo = new Cmd_1128(se.Data);

        ClearConnect();
        SocketManager.Close(false);

        if (onVerify != null)
        {
            onVerify();
        }
        onVerifyError = null;
        if (Global.LoginInfo.ServerType == 0)
        {
            ModuleManager.Hide(ModuleEnum.UI_LOGIN_WAIT);
            SocketManager.RemoveCmdListener(1128u, OnCmd_1128);
            SocketManager.RemoveCmdListener(872u, OnCmd_872);  //872
            SocketManager.RemoveCmdListener(4001u, OnCmd_4001); //4001
            onVerify = null;
        }
    }

    /// <summary>
    /// Verification failure: closes the wait window, detaches all verify reply listeners, and hands
    /// the parsed reply to the error callback once.
    /// </summary>
    private static void OnCmd_872(BaseEvent e)
    {
        ClearConnect();
        ModuleManager.Hide(ModuleEnum.UI_LOGIN_WAIT);
        SocketManager.RemoveCmdListener(1128u, OnCmd_1128);
        SocketManager.RemoveCmdListener(872u, OnCmd_872);
        SocketManager.RemoveCmdListener(4001u, OnCmd_4001);

        SocketEvent se = e as SocketEvent;
        Cmd_872 cmd_872 = new Cmd_872(se.Data);

        if (onVerifyError != null)
        {
            onVerifyError(cmd_872);
        }
        onVerify = null;
        onVerifyError = null;
    }

    #endregion 验证

    #region 排队

    /// <summary>
    /// Queue update, listened for during both verify and login. Each update replaces loginWaitInfo;
    /// the wait window is opened only if it is not already open, so repeated updates just refresh
    /// the stored data.
    /// </summary>
    private static void OnCmd_4001(BaseEvent e)
    {
        SocketEvent se = e as SocketEvent;
        loginWaitInfo = new LoginWaitInfo(se.Data);
        if (ModuleManager.GetModuleByType(ModuleEnum.UI_LOGIN_WAIT) == null)
        {
            ConnectAlarm.HideAlarm();
            ModuleManager.Show(ModuleEnum.UI_LOGIN_WAIT);
        }
    }

    /// <summary>
    /// Latest queue state; null until the first 4001 reply.
    /// </summary>
    public static LoginWaitInfo loginWaitInfo;

    /// <summary>
    /// Sends 4000 with the same UserType and 48-wide Account fields that open the verify packet.
    /// </summary>
    public static void ReqLoginWaitInfo()
    {
        ByteArray ba = new ByteArray();
        ba.WriteUnsignedShort(LoginManager.UserType);
        ba.WriteUTFBytes(LoginManager.Account, 48);
        SocketManager.Send(4000u, ba);
    }

    /// <summary>
    /// Needs Global.LoginInfo from a prior 1128 reply for LoginTempID. It sends 4002, then detaches
    /// the connection handlers and closes the socket without waiting for an answer.
    /// </summary>
    public static void CancelLoginWait()
    {
        ByteArray ba = new ByteArray();
        ba.WriteUnsignedShort(LoginManager.UserType);
        ba.WriteUnsignedInt(Global.LoginInfo.LoginTempID);
        ba.WriteUTFBytes(LoginManager.Account, 48);
        SocketManager.Send(4002u, ba);
        ClearConnect();
        SocketManager.Close(false);
    }

    #endregion 排队

    #region 登录

    /// <summary>
    /// These fields are written as they stand into the login packet by LoginExe; the strings
    /// default to empty.
    /// </summary>
    public static uint TX_LOGIN_TYPE = 0;

    public static string openID = string.Empty;
    public static string openKey = string.Empty;
    public static string payToken = string.Empty;
    public static string appID = string.Empty;
    public static string appKey = string.Empty;
    public static string pf = string.Empty;
    public static string pfKey = string.Empty;

    public static ulong facebookID = 0;

    /// <summary>
    /// Login and role creation share the 3005 and 3006 replies, so both handlers call whichever
    /// pair is set and then clear all four.
    /// </summary>
    private static Action onLogin;
    private static Action<Cmd_3006> onLoginError;
    private static Action onCreateRole;
    private static Action<Cmd_3006> onCreateRoleError;

    /// <summary>
    /// Saves the account, then uses the host and port from Global.LoginInfo, so Verify must have
    /// succeeded first. Both paths send 3000 before the login packet. A failed or dropped
    /// connection calls errorCallback with null and does not retry.
    /// </summary>
    public static void Login(Action callback, Action<Cmd_3006> errorCallback)
    {
        onLogin = callback;
        onLoginError = errorCallback;
        SaveAccount();

        if (SocketManager.Instance.IsConnected)
        {
            SocketManager.Send(3000u, 0, 1999);
            LoginExe();
        }
        else
        {
            InitConnect(() =>
            {
                SocketManager.Send(3000u, 0, 1999);
                LoginExe();
            }, () =>
            {
                if (onLoginError != null)
                {
                    onLoginError(null);
                }
                onLogin = null;
                onLoginError = null;
            });
            SocketManager.Connect(Global.LoginInfo.IP, (int)Global.LoginInfo.Port);
        }
    }

    /// <summary>
    /// Listeners, including 4001 for queueing, are added before 3003 is sent. The packet uses
    /// fixed-width fields: a zero int, UserType, LoginTempID, GameID, ServerID, the account from
    /// the verify reply rather than the typed Account, an empty 16-wide field, two zero ints,
    /// TX_LOGIN_TYPE, the constant 1, the string fields at widths 49 or 1025, and four "0" strings
    /// at width 65.
    /// </summary>
    private static void LoginExe()
    {
        SocketManager.AddCmdListener(3005u, OnCmd_3005);
        SocketManager.AddCmdListener(3006u, OnCmd_3006);
        SocketManager.AddCmdListener(4001u, OnCmd_4001);
        ByteArray ba = new ByteArray();
        ba.WriteUnsignedInt(0);
        ba.WriteUnsignedShort(UserType);
        ba.WriteUnsignedInt(Global.LoginInfo.LoginTempID);
        ba.WriteUnsignedShort(GameID);
        ba.WriteUnsignedShort(ServerID);
        ba.WriteUTFBytes(Global.LoginInfo.Account, 48);
        ba.WriteUTFBytes(string.Empty, 16);
        ba.WriteUnsignedInt(0);
        ba.WriteUnsignedInt(0);
        ba.WriteUnsignedShort(TX_LOGIN_TYPE);
        ba.WriteUnsignedShort(1);
        ba.WriteUTFBytes(openID, 49);
        ba.WriteUTFBytes(openKey, 1025);
        ba.WriteUTFBytes(payToken, 1025);
        ba.WriteUTFBytes(appID, 49);
        ba.WriteUTFBytes(appKey, 49);
        ba.WriteUTFBytes(pf, 1025);
        ba.WriteUTFBytes(pfKey, 1025);
        ba.WriteUTFBytes("0", 65);
        ba.WriteUTFBytes("0", 65);
        ba.WriteUTFBytes("0", 65);
        ba.WriteUTFBytes("0", 65);
        SocketManager.Send(3003u, ba);
    }

    /// <summary>
    /// Follows the same connect pattern as Login and reuses the 3005 and 3006 handlers; when
    /// already connected, it sends 3004 without first sending 3000.
    /// </summary>
    public static void CreateRole(uint sex, string name, uint campType, Action callback, Action<Cmd_3006> errorCallback)
    {
        onCreateRole = callback;
        onCreateRoleError = errorCallback;
        if (SocketManager.Instance.IsConnected)
        {
            CreateRoleExe(sex, name, campType);
        }
        else
        {
            InitConnect(() =>
            {
                SocketManager.Send(3000u, 0, 1999);
                CreateRoleExe(sex, name, campType);
            }, () =>
            {
                if (onCreateRoleError != null)
                {
                    onCreateRoleError(null);
                }
                onCreateRole = null;
                onCreateRoleError = null;
            });
            SocketManager.Connect(Global.LoginInfo.IP, (int)Global.LoginInfo.Port);
        }
    }

    /// <summary>
    /// Sends the name at width 33, followed by sex and campType written as unsigned bytes.
    /// </summary>
    private static void CreateRoleExe(uint sex, string name, uint campType)
    {
        SocketManager.AddCmdListener(3005u, OnCmd_3005);
        SocketManager.AddCmdListener(3006u, OnCmd_3006);

        ByteArray ba = new ByteArray();
        ba.WriteUTFBytes(name, 33);
        ba.WriteUnsignedByte(sex);
        ba.WriteUnsignedByte(campType);
    
        SocketManager.Send(3004u, ba);
    }

    /// <summary>
    /// Success reply: builds Global.ActorInfo, then passes the same ByteArray, already read by
    /// Cmd_3005, to BufferManager.Setup. SocketManager.IsReconnect is set only after this completed
    /// login.
    /// </summary>
    private static void OnCmd_3005(BaseEvent e)
    {
        ClearConnect();
        SocketManager.RemoveCmdListener(3005u, OnCmd_3005);
        SocketManager.RemoveCmdListener(3006u, OnCmd_3006);
        SocketManager.RemoveCmdListener(4001u, OnCmd_4001);

        SocketEvent se = e as SocketEvent;
        ByteArray data = se.Data;
        Global.ActorInfo = new Cmd_3005(data);

        BufferManager.Setup(data);

        if (onLogin != null)
        {
            onLogin();
        }
        if (onCreateRole != null)
        {
            onCreateRole();
        }
        onLogin = null;
        onLoginError = null;
        onCreateRole = null;
        onCreateRoleError = null;

        SocketManager.IsReconnect = true;
    }

    /// <summary>
    /// The failure reply goes to whichever error callback is set; all four callbacks are then
    /// cleared so a later reply cannot fire stale ones.
    /// </summary>
    private static void OnCmd_3006(BaseEvent e)
    {
        ClearConnect();
        SocketManager.RemoveCmdListener(3005u, OnCmd_3005);
        SocketManager.RemoveCmdListener(3006u, OnCmd_3006);
        SocketManager.RemoveCmdListener(4001u, OnCmd_4001);

        SocketEvent se = e as SocketEvent;
        Cmd_3006 cmd_3006 = new Cmd_3006(se.Data);

        if (onLoginError != null)
        {
            onLoginError(cmd_3006);
        }
        if (onCreateRoleError != null)
        {
            onCreateRoleError(cmd_3006);
        }
        onLogin = null;
        onLoginError = null;
        onCreateRole = null;
        onCreateRoleError = null;
    }

    #endregion 登录

    #region 连接
    /// <summary>
    /// hasListener stops the three socket event handlers from being added twice when InitConnect
    /// runs again before ClearConnect.
    /// </summary>
    private static Action onConnect;
    private static Action onConnectError;
    private static bool hasListener = false;

    /// <summary>
    /// Holds only one connect and failure pair, and a new call replaces the previous pair. It does
    /// not connect by itself; each caller calls SocketManager.Connect right after.
    /// </summary>
    private static void InitConnect(Action connect, Action connectError)
    {
        onConnect = connect;
        onConnectError = connectError;
        if (!hasListener)
        {
            hasListener = true;
            SocketManager.AddEventListener("connect", OnLoginConnect);
            SocketManager.AddEventListener("disconnect", OnLoginDisconnect);
            SocketManager.AddEventListener("connectFailed", OnLoginConnectFailed);
        }
    }

    /// <summary>
    /// Called by the reply handlers and the failure handlers, so socket events after a stage ends
    /// do not run that stage's actions.
    /// </summary>
    private static void ClearConnect()
    {
        onConnect = null;
        onConnectError = null;
        hasListener = false;
        SocketManager.RemoveEventListener("connect", OnLoginConnect);
        SocketManager.RemoveEventListener("disconnect", OnLoginDisconnect);
        SocketManager.RemoveEventListener("connectFailed", OnLoginConnectFailed);
    }

    /// <summary>
    /// Leaves the handlers registered; the stage's reply handler clears them.
    /// </summary>
    private static void OnLoginConnect(BaseEvent e)
    {
        if (onConnect != null)
        {
            onConnect();
        }
    }

    private static void OnLoginDisconnect(BaseEvent e)
    {
        // The action is copied before ClearConnect nulls it. The action may call InitConnect
        // again, as Verify does by calling itself, and clearing first lets that new registration
        // stand.
        Action connectError = onConnectError;
        ClearConnect();
        if (connectError != null)
        {
            connectError();
        }
    }

    private static void OnLoginConnectFailed(BaseEvent e)
    {
        // Handled the same way as a disconnect.
        Action connectError = onConnectError;
        ClearConnect();
        if (connectError != null)
        {
            connectError();
        }
    }
    #endregion 连接
}

/// <summary>
/// 本地账号数据
/// </summary>
public class LocalAccountInfo
{
    /// <summary>
    /// 账号
    /// </summary>
    public string Account;

    /// <summary>
    /// 密码
    /// </summary>
    public string Password;

    public int LastServerID;
}

/// <summary>
/// Parsed from a 4001 reply as three unsigned ints in order: myPos, queueSize, then waitSec.
/// </summary>
public class LoginWaitInfo
{
    public uint myPos;
    public uint queueSize;
    public uint waitSec;

    public LoginWaitInfo(ByteArray byteArray)
    {
        myPos = byteArray.ReadUnsignedInt();
        queueSize = byteArray.ReadUnsignedInt();
        waitSec = byteArray.ReadUnsignedInt();
    }
}
