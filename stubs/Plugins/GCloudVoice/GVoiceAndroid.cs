// Stand-in for the GCloud voice SDK's recorder and player: no microphone or speaker is used. A
// recording is a silent clip as long as the time between StartRecord and StopRecord (capped at the
// maximum); playing a clip reports start, then completion once its length has passed.
using UnityEngine;

namespace GCloudSDK
{
    /// <summary>
    /// No sound is captured or played here, unlike the real SDK. A clip is only a length in
    /// seconds, kept in the shared clips table. PlayVoice finds a clip by its upload url through
    /// FileOf. Every result is queued with Post and delivered on the next GVoice.Update.
    /// </summary>
    public class GVoiceAndroid : GCloudAndroid
    {
        protected IPlayerListener playerListener;
        protected IRecorderListener recorderListener;

        protected float recordMaxTime = 60;
        protected float recordMinTime;

        private bool recording;
        private float recordStart;
        private int nextFile;

        private bool playing;
        private float playEnd;

        public void SetPlayerListener(IPlayerListener listener)
        {
            playerListener = listener;
        }

        public void SetRecorderListener(IRecorderListener listener)
        {
            recorderListener = listener;
        }

        public void SetRecordMaxTime(int seconds)
        {
            recordMaxTime = seconds;
        }

        public void SetRecordMinTime(float seconds)
        {
            recordMinTime = seconds;
        }

        public void StartRecord()
        {
            if (recording)
            {
                return;
            }
            recording = true;
            recordStart = Time.realtimeSinceStartup;
            Post(() =>
            {
                if (recorderListener != null) recorderListener.onRecStart();
            });
        }

        public void StopRecord()
        {
            if (!recording)
            {
                return;
            }
            recording = false;
            float length = Mathf.Min(Time.realtimeSinceStartup - recordStart, recordMaxTime);
            if (length < recordMinTime)
            {
                Post(() =>
                {
                    if (recorderListener != null) recorderListener.onRecError("record time too short");
                });
                return;
            }
            string file = "gvoice_" + (++nextFile) + ".amr";
            clips[file] = length;
            Post(() =>
            {
                if (recorderListener != null) recorderListener.onRecStop(length, file);
            });
        }

        public void CancelRecord()
        {
            recording = false;
        }

        /// <summary>Plays the downloaded clip of url.</summary>
        public void PlayVoice(string url)
        {
            float length;
            string file = FileOf(url);
            if (file == null || !clips.TryGetValue(file, out length))
            {
                Post(() =>
                {
                    if (playerListener != null) playerListener.onPlayError("voice not downloaded: " + url);
                });
                return;
            }
            playing = true;
            playEnd = Time.realtimeSinceStartup + length;
            Post(() =>
            {
                if (playerListener != null) playerListener.onPlayStart();
            });
        }

        public void StopVoice()
        {
            if (!playing)
            {
                return;
            }
            playing = false;
            Post(() =>
            {
                if (playerListener != null) playerListener.onPlayStop();
            });
        }

        public bool IsVoicePlaying()
        {
            return playing;
        }

        /// <summary>Ends a recording at its maximum length and a playback at its clip's end.</summary>
        protected void Tick()
        {
            if (recording && Time.realtimeSinceStartup - recordStart >= recordMaxTime)
            {
                Post(() =>
                {
                    if (recorderListener != null) recorderListener.onRecTimeUp();
                });
                StopRecord();
            }
            if (playing && Time.realtimeSinceStartup >= playEnd)
            {
                playing = false;
                Post(() =>
                {
                    if (playerListener != null) playerListener.onPlayCompleted();
                });
            }
        }
    }
}
