/*
 * Handles three payment-related server messages once Setup registers them with ProtoManager. A
 * recharge notice whose user_type equals UC shows a success alarm and refreshes the VIP panel. A
 * pay-token refresh request warns that authorization expired and leads back to login. A
 * return-code message sends a new req_gold_info request built from LoginManager's stored
 * credentials.
 */
using ProtoMsg;

public class ProtoListener_PayTokenError
{
	/// <summary>
	/// Callback for the expiry alarm, created on first use and reused afterwards.
	/// </summary>
	static System.Action aec;
	public ProtoListener_PayTokenError()
	{
	}
	static uint UC = 26u;
	public static void Setup()
	{
		ProtoManager.AddMsgListener<req_refresh_pay_token>(OnRefreshPayToken);
		ProtoManager.AddMsgListener<return_retcode>(OnReturnErrorCode);
		ProtoManager.AddMsgListener<stAckRechargeInfo_SC>(OnPayNotify);
	}
	static void OnPayNotify(BaseEvent e)
	{
		ProtoEvent _event = (ProtoEvent)e;
		stAckRechargeInfo_SC data = _event.GetData<stAckRechargeInfo_SC>();
		// Notices with any other user_type produce no reaction here.
		if(data.user_type == UC)
		{
			Alarm.Show(LanguageXml.GetLanguage("恭喜你，充值成功！"));
			VipPanel.Instance.UpdateVip();
			return;
		}
	}
	static void OnRefreshPayToken(BaseEvent e)
	{
		ProtoEvent _event = (ProtoEvent)e;
		req_refresh_pay_token data = _event.GetData<req_refresh_pay_token>();
		string errorMessage = LanguageXml.GetLanguage("授权已过期，请重新登陆！");
		if (aec == null){
			aec = delegate(){
				SocketManager.BackToLoginPanel();
			};
		}
		// aec is handed to Alarm.Show, so SocketManager.BackToLoginPanel runs through the alarm's
		// callback.
		Alarm.Show(errorMessage, aec);
	}
	static void OnReturnErrorCode(BaseEvent e)
	{
		ProtoEvent _event = (ProtoEvent)e;
		req_gold_info goldinfo = new req_gold_info();
		goldinfo.type = LoginManager.TX_LOGIN_TYPE;
		goldinfo.openid = LoginManager.openID;
		goldinfo.openkey = LoginManager.openKey;
		goldinfo.pay_token = LoginManager.payToken;
		goldinfo.appid = LoginManager.appID;
		goldinfo.appkey = LoginManager.appKey;
		goldinfo.pf = LoginManager.pf;
		goldinfo.pfkey = LoginManager.pfKey;
		goldinfo.refresh = 0;
		ProtoManager.Send<req_gold_info>(goldinfo);
	}	
}
