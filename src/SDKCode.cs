using System.Security.Cryptography;
using System.Runtime.InteropServices;
using UnityEngine;


    public class SDKCode
    {
		// 游戏添加
#if UNITY_IPHONE
		[DllImport ("__Internal")]
#else
		[DllImport ("__Internal")]
#endif
		private static extern void _TDReg(string username);
		
		// 游戏登录
#if UNITY_IPHONE
		[DllImport ("__Internal")]
#else
		[DllImport ("__Internal")]
#endif
		private static extern void _TDLogin(string username);
		
		// 角色上报
#if UNITY_IPHONE
		[DllImport ("__Internal")]
#else
		[DllImport ("__Internal")]
#endif
	private static extern  void loginOKZTGame(string username);
        #region 成就统计
		 /// <summary>
		 /// 注册
		 /// </summary>
        public static void TDReg()
        {
            if (Global.IsDebug)
                return;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("TDReg", Global.ActorInfo.UserName);
        }

        /// <summary>
        /// 登录
        /// </summary>
        public static void TDLogin()
        {
            if (Global.IsDebug)
                return;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("TDLogin", Global.ActorInfo.UserName);
        }

        #endregion

		/// <summary>
        /// 退出接口
        /// </summary>
        public static void QuitGame()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("showQuit");
        }

        /// <summary>
        /// 角色上报
        /// </summary>
        public static void LoginOKZTGame()
        {
            string displayName = StringUtil.RenewZero(LoginManager.ServerID.ToString(), 3) + " " + GetServerName((int)LoginManager.ServerID);
            if (Global.IsDebug)
                return;
            string info = Global.ActorInfo.UserID + "|" + Global.ActorInfo.UserName + "|" + Global.ActorInfo.Level + "|" + displayName + "|" + LoginManager.ServerID; //角色id，角色名字，角色等级，区服名称，区ID
            Debug.Log("LoginOKZTGame info---------" + info);
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("loginOKZTGame", info);
        }

        /// <summary>
        /// 根据服务器usid获得服务器名称
        /// </summary>
        /// <param name="serverID"></param>
        /// <returns></returns>
        private static string GetServerName(int serverID)
        {
            if (SingletonInstance<ConfigManager>.Instance.serverMap.ContainsKey(serverID))
                return SingletonInstance<ConfigManager>.Instance.serverMap[serverID].Name;
            else
                return LanguageXml.GetLanguage("测试服");
        }
    }
