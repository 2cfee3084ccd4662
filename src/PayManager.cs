using System.Runtime.InteropServices;
using UnityEngine;

public class PayManager
{
#if UNITY_IPHONE && (!UNITY_EDITOR)
	[DllImport("__Internal")]
	private static extern void _payMoney(string payStr);
#endif

	public static void Pay()
	{
		if (Global.IsDebug)
		{
			ModuleManager.Show(ModuleEnum.UI_VIP_TEST, null, false);
		}
		else
		{
#if UNITY_IPHONE && (!UNITY_EDITOR)
		    // ios充值方法
			_payMoney(Global.ActorInfo.UserID + "|" + Global.ActorInfo.Level);
#elif UNITY_ANDROID
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		    string str= Global.ActorInfo.UserID + "|" + Global.ActorInfo.Level;
			jo.Call("payMoney", str);//通过反射调用原生android的方法
#else
			Alarm.Show(LanguageXml.GetLanguage("weichongzhi"));
#endif
		}
	}

	public static void Pay(string appleId)
	{
	}
}
