/*
 * Public handlers take string arguments and route them into game systems: recording results and
 * volume go to VoiceManager, recognized text goes to a static id-to-text store and the server, and
 * payment outcomes go to the loading alert, VIP panel and charge request. Update also watches the
 * Escape key to show an exit prompt. The store and its static dispatcher are shared by all voice
 * bubbles. Add stores or replaces text and dispatches GET_VOICE_TEXT each time, and GetText reads
 * the text back, returning an empty string for unknown ids.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class VoiceExternal : MonoBehaviour {
    /// <summary>
    /// Prevents stacking exit prompts; it is reset when the prompt's callback runs.
    /// </summary>
    private bool isQuitGame = false;

    /// <summary>
    /// Static and shared by every voice bubble, so owners must remove their own listeners.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();
    public VoiceExternal()
    {

    }

	public void Update()
    {
	    if (Input.GetKeyDown(KeyCode.Escape)) {//Android返回键
            if (Global.IsDebug) {
                Debug.Log("GetKeyDown:");
            }
            QuitGame();
        }
    }


    public void QuitGame() {
        if (!isQuitGame) {
            isQuitGame = true;
            Alert.ShowExitApplication(string.Empty, delegate() {
                isQuitGame = false;
            });
        }
    }

    /// <summary>
    /// 录音完成
    /// </summary>
    /// <param name="str">『语音id|时长|语音数据』</param>
    public void RecordFinish(string str)
    {
        Debug.Log("voice:" + str);

        // Expects at least three '|'-separated parts; fewer parts make the indexing throw
        // IndexOutOfRangeException.
        string[] tempArr = str.Split('|');

        string voiceId = tempArr[0];
        string time = tempArr[1];
        string data = tempArr[2];

        VoiceManager.Instance.RecordFinish(voiceId, time, data);

    }

    /// <summary>
    /// 录音时实时音量
    /// </summary>
    /// <param name="str"></param>
    public void VoiceVolume(string str)
    {
        // int.Parse throws FormatException on non-numeric input.
        int volume = int.Parse(str);
        VoiceManager.Instance.ChangeVolume(volume);

    }

    /// <summary>
    /// 录音超时
    /// </summary>
    public void RecordTimeOut()
    {
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10秒录音限制，自动发送录音"), 1.5f);
    }

    /// <summary>
    /// 录音失败
    /// </summary>
    /// <param name="str"></param>
    public void RecordFailed(string str)
    {
        PopGetItem.ShowSimplePop(str, 1.5f);
    }

    /// <summary>
    /// 播放完成
    /// </summary>
    public void PlayFinish()
    {
        VoiceManager.Instance.PlayFinish();
    }

    /// <summary>
    /// 得到语音转文字内容
    /// </summary>
    /// <param name="str">语音id|文字内容</param>
    public void ShowVoiceText(string str)
    {
        // The documented format lists two parts; a third part is read only when present.
        string[] tempArr = str.Split('|');
        
        // Fewer than two parts make tempArr[1] throw IndexOutOfRangeException.
        string voiceId = tempArr[0];
        string text = tempArr[1];
        string filePath = tempArr.Length > 2 ? tempArr[2] : string.Empty;
        
        Debug.Log(LanguageXml.GetLanguage("得到语音转文字内容：") + voiceId + "|" + text);

        // Stores the text before sending, so bubbles notified by the event can already read it
        // through GetText.
        Add(voiceId,text);

        // Send 通信
        stReqVoiceTrun_CS req = new stReqVoiceTrun_CS();
        // Forwards the recognized text to the server, keyed by voice id.
        req.voice_id = voiceId;
        req.data = text;
        ProtoManager.Send(req);
    }

    /// <summary>
    /// 充值成功
    /// </summary>
    public void PaySuccess()
    {
        LoadingAlert.HideAlarm();
        VipPanel.Instance.UpdateVip();
    }

    /// <summary>
    /// 充值失败
    /// </summary>
    public void PayFailed(string productID)
    {
        LoadingAlert.HideAlarm();
    }

    public void TXPaySucess(string productID)
    {
        // Fills the request from LoginManager's stored session values, with refresh set to 0.
        req_gold_info info = new req_gold_info();
        info.type = LoginManager.TX_LOGIN_TYPE;
        info.openid = LoginManager.openID;
        info.openkey = LoginManager.openKey;
        info.pay_token = LoginManager.payToken;
        info.appid = LoginManager.appID;
        info.appkey = LoginManager.appKey;
        info.pf = LoginManager.pf;
        info.pfkey = LoginManager.pfKey;
        info.refresh = 0;

        charge_req_gold_info req = new charge_req_gold_info();
        req.info = info;
        // Convert.ToUInt32 throws if productID is not a number.
        req.id = Convert.ToUInt32(productID);
        ProtoManager.Send(req);

    }

    public void BackToLogin()
    {
        SocketManager.BackToLoginPanel();
    }


    private static Dictionary<string, string> dict;

    /// <summary>
    /// Creates the dictionary on first use and replaces any existing entry for the id. Both
    /// branches dispatch the event, so listeners hear about every update, not only the first.
    /// </summary>
    public static void Add(string id, string text)
    {
        if (dict == null)
        {
            dict = new Dictionary<string,string>();
        }
        if (!dict.ContainsKey(id))
        {
            dict.Add(id, text);

            DispathcEvent(new VoiceEvent(VoiceEvent.GET_VOICE_TEXT, id, text));
        }
        else
        {
            dict.Remove(id);
            dict.Add(id, text);
            DispathcEvent(new VoiceEvent(VoiceEvent.GET_VOICE_TEXT, id, text));
        }

    }

    /// <summary>
    /// Returns an empty string both before any text has arrived and for unknown ids.
    /// </summary>
    public static string GetText(string id)
    {
        if (dict == null)
        {
            return string.Empty;
        }

        if (!dict.ContainsKey(id))
        {
            return string.Empty;
        }
        else
        {
            return dict[id];
        }
    }

    #region event dispacth
    public static bool HasEventListener(string type) {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, System.Action<BaseEvent> listener) {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, System.Action<BaseEvent> listener) {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt) {
        _eventDispatcher.DispatchEvent(evt);
    }
    #endregion
}
