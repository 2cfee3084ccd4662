// Stand-ins for the GCloud voice SDK's listener bases (named like interfaces, but classes whose
// callbacks the game overrides): upload, download, speech-to-text, playback and recording results.
namespace GCloudSDK
{
    /// <summary>
    /// This stub raises only the record start, stop, error and time-up callbacks and the play
    /// start, stop, completed and error callbacks.
    /// </summary>
    public abstract class IUploaderListener
    {
        public abstract void onUploadSuccess(string file, string url);
        public abstract void onUploadFailed(string file, string msg);
    }

    public abstract class IDownloaderListener
    {
        public abstract void onDownloadSuccess(string url, string file);
        public abstract void onDownloadFailed(string url, string msg);
    }

    public abstract class IConverterListener
    {
        public abstract void onConvertSuccess(string file, string words);
        public abstract void onConvertError(string file, string error);
    }

    public abstract class IPlayerListener
    {
        public abstract void onPlayStart();
        public abstract void onPlayPause();
        public abstract void onPlayResume();
        public abstract void onPlayStop();
        public abstract void onPlayCompleted();
        public abstract void onPlayError(string error);
    }

    public abstract class IRecorderListener
    {
        public abstract void onRecStart();
        public abstract void onRecStop(float recordTime, string file);
        public abstract void onRecError(string error);
        public abstract void onRecTimeRemain(float time);
        public abstract void onRecTimeUp();
        public abstract void onRecVolume(double amplitude);
    }
}
