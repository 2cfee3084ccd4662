/*
 * Wraps the GCloud GVoice object in a lazily created singleton. Setup must run before any other
 * method, because they all use the voice field it creates. Setup initializes the SDK and sets the
 * recording time limits. It attaches listener objects for upload, download, playback and
 * recording, and clears the SDK's stored files. It then registers UpdateVoice with
 * Main.RunInUpdate, so the SDK's Update is called on each update. Playback works by asking the SDK
 * to download a URL. RecordFinish passes a file id and the duration set through RecordTime on to
 * VoiceManager.
 */
using GCloudSDK;
using UnityEngine;


public class VoiceSDK : EventDispatcher
{
    private static VoiceSDK _instance;

    private float _recordTime;
    public GCloudSDK.GVoice voice;

    private VoiceUploadListener uploadListener;
    private VoiceDownloadListener downloadListener;
    private VoiceToWordListener converterListener;
    private VoicePlayerListener playerListener;
    private VoiceRecordListsener recorderListener;

    
    public VoiceSDK()
    {

    }

    public void Setup()
    {


        /// 语音SDK初始化
        voice = new GVoice();
        // Calling Setup again replaces this object and registers UpdateVoice a second time.
        voice.Initialize(10018, 100, 4545455555L, "APP_KEY_PLACEHOLDER", "serverid");

        voice.SetRecordMaxTime(10);                                 //录音最长时间
        voice.SetRecordMinTime(0.5f);                              //录音最短时间

        
        ////设置监听
        //默认的监听
        uploadListener = new VoiceUploadListener();
        downloadListener = new VoiceDownloadListener();
        converterListener = new VoiceToWordListener();
        playerListener = new VoicePlayerListener();
        recorderListener = new VoiceRecordListsener();

        
        //上传监听器
        voice.SetUploaderListener(uploadListener);                   //设置上传监听
        voice.SetDownloaderListener(downloadListener);              //设置下载监听
        voice.SetPlayerListener(playerListener);                     //设置播放监听
        voice.SetRecorderListener(recorderListener);                 //设置录音监听

        // Stored SDK files are removed before any new recording or download begins.
        voice.DeleteAllGCloudFile();

        Main.RunInUpdate(UpdateVoice);

    }


    public static VoiceSDK Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new VoiceSDK();
            }

            return _instance;
        }
    }

    public float RecordTime
    {
        set { _recordTime = value; }
    }

    public void StartRecord()
    {
        voice.StartRecord();
    }

    public void StopRecord()
    {
        voice.StopRecord();
    }

    void UpdateVoice()
    {
        // Guards the per-update call in case voice has not been assigned.
        if (voice != null)
        {
            voice.Update();
        }
    }

    /// <summary>
    /// The duration sent is the last value given to RecordTime, or 0 if none was set, and it is
    /// converted to text. The second argument is always an empty string.
    /// </summary>
    public void RecordFinish(string str)
    {
        //向服务器发送数据 语音的id
        VoiceManager.Instance.RecordFinish(str, string.Empty, _recordTime.ToString());
    }

    /// <summary>
    /// This only asks the SDK to download the file at the given URL.
    /// </summary>
    public void playVoice(string url)
    {
        ////播放语音
        voice.DownloadFile(url);
    }

    public void CancelRecord()
    {
        voice.CancelRecord();
    }

    public void StopPlay()
    {
        voice.StopVoice();
    }

}
