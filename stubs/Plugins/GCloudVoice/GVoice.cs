// Stand-in for the GCloud voice SDK's GVoice engine object: keeps its settings; Update (called every
// frame by the game) advances recordings and playbacks and delivers the results to the listeners.
namespace GCloudSDK
{
    public class GVoice : GVoiceAndroid
    {
        public int AppId { get; private set; }
        public string AppKey { get; private set; }
        public string OpenId { get; private set; }
        public bool Initialized { get; private set; }

        public void Initialize(int appId, int gameId, long openId, string appKey, string serverId)
        {
            AppId = appId;
            AppKey = appKey;
            OpenId = openId.ToString();
            Initialized = true;
        }

        public void Update()
        {
            Tick();
            RunPending();
        }
    }
}
