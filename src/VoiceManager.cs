/*
 * Drives press-to-talk voice recording and voice playback on top of VoiceSDK. AddVoiceController
 * wires a button: pressing starts RecordVoice, dragging more than 150 units cancels, and releasing
 * stops the SDK recording and calls SendVoice, which enforces a 0.5 s minimum and a 5 s cooldown.
 * The result arrives through RecordFinish and reaches the pressed button's
 * VoiceInteractive.OnRecord via the stored _onRecord. PlayAudio mutes game sound while a voice
 * plays, and PlayFinish unmutes and advances VoicePlayList. The flags isRecording,
 * isPaopaoPlaying, isCDing and isCancel decide which of these calls take effect.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using GCloudSDK;
using ProtoBuf;
using ProtoMsg;
using System;

public class VoiceManager
{
    private static VoiceManager instance;
    /// <summary>
    /// Replaced by each RecordVoice call and invoked by RecordFinish, so a result always goes to
    /// the most recently started recording.
    /// </summary>
    private Action<SingleVoiceModel> _onRecord;
    private bool isRecording = false;	//是否正在录音
    /// <summary>
    /// The button currently held to record. It is set on press and cleared by SendVoice, by
    /// CancelRecord, or by a release after a drag-cancel.
    /// </summary>
    public GameObject RecordingObj = null;

    private GameObject voiceIcon = null;
    private GameObject voiceCancelIcon = null;
    private float startTime; //开始录音的时间
    /// <summary>
    /// While true, non-bubble voices are refused. It is cleared by PlayFinish, or after the clip
    /// length for system sounds.
    /// </summary>
    private bool isPaopaoPlaying = false; //泡泡 是否正在播放中
    /// <summary>
    /// True for 5 seconds after a recording is sent; during that time it blocks both starting and
    /// sending.
    /// </summary>
    private bool isCDing = false;
    /// <summary>
    /// Set when a drag cancels the current press, so that later drag events and the release are
    /// ignored. It is reset on the next press.
    /// </summary>
    private bool isCancel = false;
    private bool isTimeOut = false;

    /// <summary>
    /// "__Internal" binds these to native code linked into the player executable itself.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _beginRecord();
    [DllImport("__Internal")]
    private static extern void _sendRecord();
    [DllImport("__Internal")]
    private static extern void _cancelRecord();
    [DllImport("__Internal")]
    private static extern void _playAudio(string id);
    [DllImport("__Internal")]
    private static extern void _stopPlayAudio();
    [DllImport("__Internal")]
    private static extern void _voice2Text(string id);

    public static string TXT_TAG = "[TXT]";
    public static string VOICE_TAG = "[VOICE]";
    public static string VOICE_END_TAG = "[VOICE_END]";

    /// <summary>
    /// Created lazily on first access, with no locking.
    /// </summary>
    public static VoiceManager Instance{
        get{
            if(instance == null){
                instance = new VoiceManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Call this before recording or playback. It creates a "VoiceObj" carrying VoiceExternal that
    /// survives scene loads, subscribes to the server's voice-to-text replies, and sets up the SDK.
    /// </summary>
    public void Setup()
    {
        GameObject obj = new GameObject();
        obj.name = "VoiceObj";
        obj.AddComponent<VoiceExternal>();
        GameObject.DontDestroyOnLoad(obj);

        ProtoManager.AddMsgListener<stRetVoiceTrun_SC>(OnVoiceTurn);
        VoiceSDK.Instance.Setup();
    }

    /// <summary>
    /// The server reply pairs a voice id with its text, which is stored in VoiceExternal under that
    /// id.
    /// </summary>
    private void OnVoiceTurn(BaseEvent e)
    {
        ProtoEvent protoEvent = e as ProtoEvent;
        stRetVoiceTrun_SC ret = protoEvent.GetData<stRetVoiceTrun_SC>();
        Debug.Log(LanguageXml.GetLanguage("语音文字同步：") + ret.voice_id + "  " + ret.data);
        VoiceExternal.Add(ret.voice_id, ret.data); 
    }

    /// <summary>
    /// Refused with a popup during the cooldown. Otherwise it records the start time for
    /// SendVoice's minimum-length check, hides any cancel icon, shows the recording icon with its
    /// countdown restarted from 10, and mutes game sound before starting the SDK.
    /// </summary>
    private void RecordVoice(Action<SingleVoiceModel> onRecord)
    {
        if (isCDing) {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("发言过于频繁，请等待5秒后再试"), 1.5f);
            return;
        }
        startTime = Time.realtimeSinceStartup;
        SetVoiceCancelIconActive(false);
        isRecording = true;
        _onRecord = onRecord;
        GetVoiceIcon().SetActive(true);
        RecordCountTime countIcon = GetVoiceIcon().gameObject.GetComponent<RecordCountTime>();
        countIcon.Reset();
        SingletonInstance<SoundManager>.Instance.Mute();
        VoiceSDK.Instance.StartRecord();
    }

    /// <summary>
    /// Does nothing during the cooldown or when no recording is active. A release 0.3 s after the
    /// start is under 0.5 s, so it gets a popup and CancelRecord. Any longer recording starts the
    /// 5-second cooldown, and its result comes later through RecordFinish.
    /// </summary>
    public void SendVoice()
    {
        RecordingObj = null;
        if (isCDing) {
            return;
        }
        if (!isRecording) {
            return;
        }
        isRecording = false;
        GetVoiceIcon().SetActive(false);

        // Game sound was muted by RecordVoice and is restored here, before the length check, so
        // both the short and the normal path unmute it.
        SingletonInstance<SoundManager>.Instance.Unmute();

        if (Time.realtimeSinceStartup - startTime < 0.5f){
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("录音时间太短，请重试"), 1.5f);
            CancelRecord();
            return;
        }

        isCDing = true;
        SetTimeout.Start(CleartCD, 5);

        if(Global.IsDebug)
        {
            TempSendVoice();
        }
    }

    /// <summary>
    /// In debug builds, reports a fixed text id and a time of "5.5" straight through RecordFinish
    /// without the SDK.
    /// </summary>
    private void TempSendVoice()
    {
        int endCode1 = UnityEngine.Random.Range(40000, 49999);
        int endCode2 = UnityEngine.Random.Range(30000, 49999);
        int endCode3 = UnityEngine.Random.Range(20000, 49999);
        int endCode4 = UnityEngine.Random.Range(4000, 4999);
        string endCode = endCode1.ToString() + endCode2.ToString() + endCode3.ToString() + endCode4.ToString();
        RecordFinish("[TXT]12345", string.Empty, "5.5");
    }

    private void CleartCD()
    {
        isCDing = false;
    }

    /// <summary>
    /// Lights bars v1 to v5 up to l = ceil(n/9). For example, n=20 gives 3 bars, n=0 gives none,
    /// and n of 37 or more lights all five. Each bar child must exist under the icon.
    /// </summary>
    public void ChangeVolume(int n)
    {
        int l = Convert.ToInt32(System.Math.Ceiling(n / 9.0));
        for (int i = 1; i <= 5; i++) {
            GameObject v = GetVoiceIcon().transform.Find("v" + i).gameObject;
            if (i <= l) {
                v.SetActive(true);
            } else {
                v.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Shows the cancel icon for one second; clearing the pending hide first restarts that second
    /// on repeated cancels. It also unmutes game sound and cancels the SDK recording.
    /// </summary>
    public void CancelRecord()
    {
        RecordingObj = null;
        isRecording = false;
        GetVoiceIcon().SetActive(false);
        SetVoiceCancelIconActive(true);
        SetTimeout.Clear(HideVoiceCancelIcon);
        SetTimeout.Start(HideVoiceCancelIcon, 1);

        SingletonInstance<SoundManager>.Instance.Unmute();
        VoiceSDK.Instance.CancelRecord();
    }

    public void HideVoiceCancelIcon()
    {
        SetVoiceCancelIconActive(false);
    }
    
    /// <summary>
    /// Refused while recording, and a non-bubble voice is refused while a bubble voice plays; both
    /// refusals also stop the play list. An empty id is ignored. Bubble voices, or callers passing
    /// isStopPlayList, stop the play list before playing.
    /// </summary>
    public void PlayAudio(string id, bool isPaopao, bool isStopPlayList = false)
    {
        if(isRecording) {
            Debug.Log(LanguageXml.GetLanguage("正在录音中....不能播放语音"));
            VoicePlayList.Instance.Stop();
            return;
        }
        Debug.Log("play voice..." + id);
        if (!isPaopao && isPaopaoPlaying) {
            Debug.Log(LanguageXml.GetLanguage("泡泡语音播放中，非泡泡语音不播放"));
            VoicePlayList.Instance.Stop();
            return;
        }
        if (id == string.Empty) {
            return;
        }

        if(isStopPlayList || isPaopao) {
            VoicePlayList.Instance.Stop();
        }
        //系统音效
        if (id.IndexOf("[SYS]") == 0){
            string sysid = id.Replace("[SYS]", string.Empty);
            try {
                StopPlayAudio();
                int sid = SingletonInstance<ConfigManager>.Instance.PaopaoVoiceConfDict[System.Convert.ToInt32(sysid)].resID;
                isPaopaoPlaying = true;
                SingletonInstance<SoundManager>.Instance.PlayAudio(sid, false, 0, 0, OnGetSoundPlayer);
            } catch (Exception) {
                
            }
            return;
        }
        
        // Stops any current voice and mutes game sound. The 12-second timer from CountUnmuteTime
        // brings sound back even if PlayFinish is never called.
        string voiceID = id;
        Debug.Log("play voice endcode.." + voiceID);
        StopPlayAudio();
        SingletonInstance<SoundManager>.Instance.Mute();
        isPaopaoPlaying = isPaopao;
        CountUnmuteTime();
        VoiceSDK.Instance.playVoice(voiceID);

        if (Global.IsDebug)
        {
            TempPlayAudio();
        }
    }

    /// <summary>
    /// In debug builds, simulates playback completion 3 seconds later.
    /// </summary>
    private void TempPlayAudio()
    {
        SetTimeout.Start(() => {
            PlayFinish();
        }, 3);
    }

    public void StopPlayAudio()
    {
        VoiceSDK.Instance.StopPlay();
    }

    /// <summary>
    /// Keeps the bubble flag set for the clip's length, so a system sound blocks non-bubble voices
    /// until it ends.
    /// </summary>
    private void OnGetSoundPlayer(SoundPlayer player)
    {
        float clipLen = player.audio.clip.length;
        SetTimeout.Start(()=>
        {
            isPaopaoPlaying = false;
        }, clipLen);
    }

    /// <summary>
    /// Clears the bubble flag, restores game sound and moves VoicePlayList to its next entry.
    /// </summary>
    public void PlayFinish()
    {
        isPaopaoPlaying = false;
        SingletonInstance<SoundManager>.Instance.Unmute();
        VoicePlayList.Instance.Next();
    }

    /// <summary>
    /// Wraps the result and passes it to the latest RecordVoice callback; nothing happens if there
    /// is none.
    /// </summary>
    public void RecordFinish(string id, string text, string time)
    {
        SingleVoiceModel voice = new SingleVoiceModel(id, text, time);
        if (_onRecord != null){
            _onRecord(voice);
        }
    }

	/// <summary>
	/// Every controlled button shares these press and drag handlers. Each button's own callback is
	/// kept on an added VoiceInteractive so the press handler can find it from the button.
	/// </summary>
	public void AddVoiceController(GameObject obj, Action<SingleVoiceModel, GameObject> OnRecord)
    {
		UIEventListener.Get(obj).onPress = OnVoicePress;
		UIEventListener.Get(obj).onDrag = OnVoiceDarg;
		VoiceInteractive voice = obj.AddComponent<VoiceInteractive>();
		voice.OnRecord = OnRecord;
    }
	
	/// <summary>
	/// The drag total is reset on every press and release. Below level 10 this shows a popup and
	/// returns; outside debug builds, the Android activity's recordAudioIsPermission must return
	/// true. A press starts recording, and the callback looks up the button's VoiceInteractive only
	/// if the button still exists. A release after a drag-cancel only clears RecordingObj;
	/// otherwise it stops the SDK and sends.
	/// </summary>
	private void OnVoicePress(GameObject obj, bool state)
    {
		delta = Vector2.zero;
		if (Global.ActorInfo.Level < 10) {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
            return;
		} else {

            if (!Global.IsDebug)
            {
                // 语音权限检测
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                bool result = jo.Call<bool>("recordAudioIsPermission");
                if (result == false)
                {
                    return;
                }
            }

			if(state) {
				isCancel = false;
				Instance.RecordVoice((SingleVoiceModel voice) => {
					if(obj != null) {
						VoiceInteractive vo = obj.GetComponent<VoiceInteractive>();
						vo.OnRecord(voice, obj);
					}
				});

				RecordingObj = obj;
			} else {
				if(isCancel) {
                    RecordingObj = null;
					return;
				}
				VoiceSDK.Instance.StopRecord();
                Instance.SendVoice();

                if (Global.IsDebug)
                {
                    if (!isTimeOut)
                    {
                        Instance.SendVoice();
                    }
                    else
                    {
                        isTimeOut = false;
                    }
                }
			}
            
		}

        // Reached only when the press or release was acted on; the early returns above skip
        // marking the guide step.
        UpdateGuideInfo(obj);
	}

    private void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            GuideInfo guideInfo = obj.GetComponent<GuideInfo>();
            if (guideInfo != null)
            {
                guideInfo.isClick = true;
            }
        }
    }
	
	private Vector2 delta = Vector2.zero;
    /// <summary>
    /// Drag deltas add up from the press. Drags of (100,0) then (0,120) reach a distance of about
    /// 156, which is over 150, so the recording is cancelled once.
    /// </summary>
    private void OnVoiceDarg(GameObject obj, Vector2 detla)
    {
		if(isCancel) {
			return;
		}
		delta += detla;
		if(Vector2.Distance(new Vector2(0, 0), delta) > 150) {
			isCancel = true;
			Instance.CancelRecord();
		}
    }

    /// <summary>
    /// Clearing first means each played voice restarts the full 12 seconds rather than adding
    /// another timer.
    /// </summary>
    private void CountUnmuteTime()
    {
        SetTimeout.Clear(Unmute);
        SetTimeout.Start(Unmute, 12);
    }

    private void Unmute()
    {
        SingletonInstance<SoundManager>.Instance.Unmute();
    }

    /// <summary>
    /// Loaded synchronously on first use, placed at the GUI root at top depth, and hidden; later
    /// calls reuse the same object.
    /// </summary>
    private GameObject GetVoiceIcon()
    {
        if (voiceIcon == null){
            voiceIcon = Main.Instance.StartLoadGrid("UI_VOICE_RECORD_ICON");
            voiceIcon.AddComponent<RecordCountTime>();
            voiceIcon.transform.localPosition = Global.GUIRootOffset;
            voiceIcon.GetComponent<UIPanel>().depth = ModuleManager.SuperDepth;
            voiceIcon.SetActive(false);
        }
        return voiceIcon;
    } 

    /// <summary>
    /// On first use the icon loads through a callback, and the visibility asked for in that call is
    /// applied once loading completes.
    /// </summary>
    private void SetVoiceCancelIconActive(bool isShow)
    {
        if (voiceCancelIcon == null){
            Main.Instance.StartLoad("UI_VOICE_CANCEL_ICON",
                (GameObject go, string name) =>
            {
                voiceCancelIcon = go;
                voiceCancelIcon.transform.localPosition = Global.GUIRootOffset;
                voiceCancelIcon.GetComponent<UIPanel>().depth = ModuleManager.SuperDepth;
                voiceCancelIcon.SetActive(isShow);
            });
        }else {
            voiceCancelIcon.SetActive(isShow);
        }
    }
}

/// <summary>
/// Counts a label down from 10 to 0, one step per second.
/// </summary>
public class RecordCountTime : MonoBehaviour
{
    private UILabel label;
    private int time = 0;
	
	void Awake()
	{
		label = CommonUtil.GetComponent<UILabel>(transform, "Label");
    }

    /// <summary>
    /// Unity calls Start once; Reset calls it again to restart the countdown from 10.
    /// </summary>
    void Start()
    {
        time = 10;
        label.text = time.ToString();
        SetInterval.Start(Count, 1f);
    }

    /// <summary>
    /// The interval stops on the tick after the label shows 0, or as soon as the label is gone.
    /// </summary>
    void Count()
    {
        if (time == 0) {
            SetInterval.Clear(Count);
            return;
        }

        time--;
        if(label == null) {
            SetInterval.Clear(Count);
        } else {
            label.text = time.ToString();
        }
    }

    public void Reset()
    {
        SetInterval.Clear(Count);
        Start();
    }
}
