using UnityEngine;

/// <summary>
/// Plays one clip on the AudioSource of its GameObject, with fades. A clip that does not loop
/// ends the player after its length: back to the prefab pool when IsCache, else destroyed.
/// Fades run on real time, so they go on while the game is paused.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
    private AudioSource source;
    private float volume = 1f;
    private float fade = 1f;
    private float fadeSpeed = 0f;
    private AudioClip nextClip;
    private float nextFadeIn;
    private float playedTime;
    private bool paused;
    private bool finished;

    public bool IsCache { get; set; }

    public int preloadAmount { get; set; }

    public new AudioSource audio
    {
        get
        {
            if (source == null)
            {
                source = GetComponent<AudioSource>();
                if (source == null)
                {
                    source = gameObject.AddComponent<AudioSource>();
                }
            }
            return source;
        }
    }

    /// <summary>
    /// Plays clip: what is playing fades out over fadeOut seconds first, then clip fades in over
    /// fadeIn seconds (at once for 0).
    /// </summary>
    public void playMusic(AudioClip clip, float fadeOut, float fadeIn)
    {
        if (audio.clip != null && audio.isPlaying && fadeOut > 0f)
        {
            nextClip = clip;
            nextFadeIn = fadeIn;
            fadeOutMusic(fadeOut);
            return;
        }
        StartClip(clip, fadeIn);
    }

    /// <summary>
    /// Plays the current clip again from its start.
    /// </summary>
    public void Replay(float fadeOut, float fadeIn)
    {
        playMusic(audio.clip, fadeOut, fadeIn);
    }

    private void StartClip(AudioClip clip, float fadeIn)
    {
        nextClip = null;
        audio.clip = clip;
        playedTime = 0f;
        paused = false;
        finished = false;
        if (fadeIn > 0f)
        {
            fade = 0f;
            fadeSpeed = 1f / fadeIn;
        }
        else
        {
            fade = 1f;
            fadeSpeed = 0f;
        }
        audio.volume = volume * fade;
        audio.Play();
    }

    public void setMusicVolume(float value)
    {
        volume = Mathf.Clamp01(value);
        audio.volume = volume * fade;
    }

    public void fadeInMusic(float time)
    {
        if (time <= 0f)
        {
            fade = 1f;
            fadeSpeed = 0f;
        }
        else
        {
            fadeSpeed = 1f / time;
        }
        audio.volume = volume * fade;
    }

    public void fadeOutMusic(float time)
    {
        if (time <= 0f)
        {
            fade = 0f;
            fadeSpeed = 0f;
            OnFadedOut();
        }
        else
        {
            fadeSpeed = -1f / time;
        }
        audio.volume = volume * fade;
    }

    public void pauseMusic()
    {
        paused = true;
        audio.Pause();
    }

    public void unpauseMusic()
    {
        paused = false;
        audio.UnPause();
    }

    private void OnFadedOut()
    {
        if (nextClip != null)
        {
            StartClip(nextClip, nextFadeIn);
        }
    }

    private void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (fadeSpeed != 0f)
        {
            fade = Mathf.Clamp01(fade + fadeSpeed * dt);
            audio.volume = volume * fade;
            if (fade <= 0f || fade >= 1f)
            {
                bool faded = fadeSpeed < 0f;
                fadeSpeed = 0f;
                if (faded)
                {
                    OnFadedOut();
                }
            }
        }
        if (paused || finished || audio.loop || audio.clip == null)
        {
            return;
        }
        playedTime += dt;
        if (playedTime >= audio.clip.length)
        {
            audio.Stop();
            finished = true;
            if (IsCache)
            {
                PrefabPoolManager.Instance.ReturnOrRegisterGameObject(gameObject, preloadAmount);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
