/*
 * Callback objects that the voice SDK invokes for upload, download, conversion, playback and
 * recording events. When a recording stops, its length goes into VoiceSDK.Instance.RecordTime and
 * its file is uploaded. A successful upload passes the returned URL to
 * VoiceSDK.Instance.RecordFinish. A downloaded voice is played by its URL, and completed playback
 * calls VoiceManager.Instance.PlayFinish so the play list advances. Amplitude readings taken
 * during recording are scaled and forwarded to VoiceManager.Instance.ChangeVolume.
 */
using UnityEngine;
using GCloudSDK;
using ProtoBuf;
using ProtoMsg;
using System;

class VoiceUploadListener : IUploaderListener
{
    public override void onUploadSuccess(string file, string url)
    {
        GCloudLog.Log("上传成功:" + url);
        VoiceSDK.Instance.RecordFinish(url);
    }
    public override void onUploadFailed(string file, string msg)
    {
        GCloudLog.Log(msg);
    }
}

class VoiceDownloadListener : IDownloaderListener
{
    public override void onDownloadFailed(string url, string msg)
    {
        GCloudLog.Log("语音下载失败:" + url + "error:" + msg);
    }

    /// <summary>
    /// Playback is started with the URL rather than the local file path that the SDK passed in.
    /// </summary>
    public override void onDownloadSuccess(string url, string file)
    {
        GCloudLog.Log("语音下载完成:" + url);
        ((GVoiceAndroid)VoiceSDK.Instance.voice).PlayVoice(url);
    }
}

class VoiceToWordListener : IConverterListener
{
    public override void onConvertError(string file, string error)
    {
    }

    public override void onConvertSuccess(string file, string words)
    {
    }
}

class VoicePlayerListener : IPlayerListener
{
    public override void onPlayError(string error)
    {
        GCloudLog.d("mediaplayer error:" + error);
    }

    public override void onPlayStart()
    {
        GCloudLog.d("play onStart");

        if (((GVoiceAndroid)VoiceSDK.Instance.voice).IsVoicePlaying())
        {
        }
    }

    public override void onPlayPause()
    {
    }

    public override void onPlayResume()
    {
    }

    public override void onPlayStop()
    {
    }

    public override void onPlayCompleted()
    {

        GCloudLog.d("playCallBack onCompleted");
        // Of the playback callbacks here, only completion moves the play list on; error, start,
        // pause, resume and stop just log or do nothing.
        VoiceManager.Instance.PlayFinish();
    }

}

class VoiceRecordListsener : IRecorderListener
{
    public override void onRecStart()
    {
        GCloudLog.Log("开始录音");
    }

    public override void onRecStop(float recordTime, string file)
    {
        GCloudLog.Log("录音总时间：" + recordTime);
        // RecordTime is stored before the upload call, so callbacks from that upload see the
        // length of this recording.
        VoiceSDK.Instance.RecordTime = recordTime;
        ((GCloudAndroid)VoiceSDK.Instance.voice).UploadFile(file);
    }

    public override void onRecError(string error)
    {
        GCloudLog.Log(error);
    }

    public override void onRecTimeRemain(float time)
    {
        GCloudLog.Log("距离最大录音时间限制还剩:" + time + "秒");
    }

    public override void onRecTimeUp()
    {
        GCloudLog.Log("onRecTimeUp 录音超过最大时间");
    }


    public override void onRecVolume(double amplitude)
    {
        GCloudLog.Log("录音振幅声音大小：" + amplitude);
        // Scales the amplitude by 100 and rounds to an int. For example, 0.37 becomes 37, which
        // ChangeVolume turns into all five bars lit.
        int n = System.Convert.ToInt32(amplitude * 100);
        VoiceManager.Instance.ChangeVolume(n);
    }
}
