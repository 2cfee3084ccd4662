// The engine's stand-in (UnityEngine): audio types. Nothing is heard; sources keep their state and report playing
// until the clip's length has passed (or until stopped, when looping).
using System;

namespace UnityEngine
{
    /// <summary>
    /// AudioSource derives time and isPlaying from the Time.time saved at its last Play and from
    /// the clip's length.
    /// </summary>
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, MPEG = 13, OGGVORBIS = 14, WAV = 20 }

    public sealed class AudioClip : Object
    {
        public float length = 1f;
        public int samples = 44100, channels = 2, frequency = 44100;
        public bool isReadyToPlay = true;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { m_name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
        /// <summary>
        /// Fills the buffer with zeros, unlike Unity, which copies the clip's samples into it.
        /// </summary>
        public bool GetData(float[] data, int offsetSamples) { Array.Clear(data, 0, data.Length); return true; }
        public bool SetData(float[] data, int offsetSamples) { return true; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, panStereo, spatialBlend, minDistance = 1f, maxDistance = 500f, dopplerLevel = 1f, pan, panLevel = 1f;
        public bool loop, mute, playOnAwake = true, bypassEffects, ignoreListenerVolume, ignoreListenerPause;
        public int priority = 128;
        public AudioRolloffMode rolloffMode;
        public float time { get { return playing ? Time.time - startedAt : 0f; } set { startedAt = Time.time - value; } }
        public bool isPlaying { get { return playing && (loop || clip == null || Time.time - startedAt < clip.length); } }
        public void Play() { playing = true; startedAt = Time.time; }
        public void Play(ulong delay) { Play(); }
        /// <summary>
        /// Starts at once; Unity waits delay seconds first.
        /// </summary>
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void UnPause() { playing = true; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }
}
