/*
 * Plays the game's audio. There is one persistent background-music player for the scene, plus
 * effect sounds identified by integer ids. Each id becomes an asset-bundle and clip name that is
 * loaded asynchronously through Main, and each loaded clip gets a new GameObject carrying an
 * AudioSource and a SoundPlayer. Volumes are kept in two public fields that the mute and settings
 * methods rewrite; the music player receives changes at once, while effect volume is read only
 * when a clip finishes loading. Setup must run before Clear, and the pause and fade methods need
 * PlaySceneSound to have created the music player first.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
public class SoundManager : SingletonInstance<SoundManager>
{
    /// <summary>
    /// Created by the first scene-music clip and kept across scene loads. It is null until then, so
    /// pauseMusic, unpauseMusic and the fade methods dereference null if called earlier.
    /// </summary>
    private SoundPlayer mapSoundPlayer;
    /// <summary>
    /// Holds ids that are temporarily blocked when isUnique is set; each entry removes itself 0.5
    /// seconds after being added. It stays null until Setup runs, and while null the uniqueness
    /// check is skipped.
    /// </summary>
    private List<int> uniqueIdList;
    public float UISoundVolume = 1f;//界面及UI音效音量
    public float sceneSoundVolume = 0.6f;//场景音效音量（长时间播放）
    public void Setup()
    {
        uniqueIdList = new List<int>();
    }
    public void Clear()
    {
        uniqueIdList.Clear();
    }
    public void Mute()
    {
        SetUISoundVolume(0);
        SetSceneSoundVolume(0);
    }
    public void Unmute()
    {
        // A settings flag counts as on when it is greater than zero. Both channels take their
        // level from VoiceValue, and SetSceneSoundVolume then scales the scene channel by 0.6.
        if (SingletonInstance<SettingManager>.Instance.SoundIsOpen > 0) SetUISoundVolume(SingletonInstance<SettingManager>.Instance.VoiceValue);
        else SetUISoundVolume(0);

        if (SingletonInstance<SettingManager>.Instance.MusicIsOpen > 0) SetSceneSoundVolume(SingletonInstance<SettingManager>.Instance.VoiceValue);
        else SetSceneSoundVolume(0);
    }
    public void pauseMusic()
    {
        mapSoundPlayer.pauseMusic();
    }
    public void unpauseMusic()
    {
        mapSoundPlayer.unpauseMusic();
    }
    public void fadeInMusic(float fadeIn)
    {
        mapSoundPlayer.fadeInMusic(fadeIn);
    }
    public void fadeOutMusic(float fadeOut)
    {
        mapSoundPlayer.fadeOutMusic(fadeOut);
    }
    public void SetSceneSoundVolume(float volume)
    {
        // Scene music is capped at 60% of the input, so a setting of 0.5 stores 0.3. The value is
        // stored even when no player exists yet, so PlaySceneSound can apply it later.
        sceneSoundVolume = 0.6f * volume;
        if (mapSoundPlayer != null)
        {
            mapSoundPlayer.setMusicVolume(sceneSoundVolume);
        }
    }
    public void SetUISoundVolume(float volume)
    {
        // The new level is not pushed to sounds already playing. LoadAndPlay reads it only when a
        // clip finishes loading, and Play(int) starts nothing while it is 0.
        UISoundVolume = volume;
    }

    public void PlaySceneSound()
    {
        var mapMusic = SceneManager.Instance.BgMusic;
        PlaySceneSound(mapMusic);
    }
    public void PlaySceneSound(int mapMusic, float fadeOut = 0.3f, float fadeIn = 0.3f)
    {
        // The load is asynchronous, and the bundle and the clip inside it share the id's decimal
        // string. A missing bundle returns early and leaves the current music playing.
        Main.Instance.StartLoadNoDepend(mapMusic.ToString(), "Audio", delegate (AssetBundle ab, string tag)
        {
            if (ab == null) return;
            AudioClip audioClip = ab.Load(mapMusic.ToString(), typeof(AudioClip)) as AudioClip;
            PlaySceneSound(audioClip, fadeOut, fadeIn);
        });
    }
    void PlaySceneSound(AudioClip audioClip, float fadeOut = 0.3f, float fadeIn = 0.3f)
    {
        // The first clip builds the player through Play and marks it DontDestroyOnLoad so the
        // music survives scene changes. Later clips reuse that player via playMusic with the given
        // fades.
        if (mapSoundPlayer == null)
        {
            mapSoundPlayer = Play(audioClip, true, fadeOut, fadeIn);
            UnityEngine.Object.DontDestroyOnLoad(mapSoundPlayer.gameObject);
        }
        else
        {
            mapSoundPlayer.playMusic(audioClip, fadeOut, fadeIn);
        }
        // The volume is reapplied after every switch, so a change made before the player existed
        // or while loading still takes effect.
        mapSoundPlayer.setMusicVolume(sceneSoundVolume);
    }
    public void PlayFromLua(int id, bool isLoop = false, float fadeOut = 0f, float fadeIn = 0f, LuaFunction luaFunction = null, bool isUnique = false, bool isCache = false, int preloadAmount = 2)
    {
        // The Lua function runs only on the fresh-load path. When a pooled object is replayed,
        // onGetSoundPlayer is never called, so the Lua callback does not run.
        Play(id, isLoop, fadeOut, fadeIn, delegate (SoundPlayer soundPlayer)
       {
           if (luaFunction != null) luaFunction.Call();
       }, isUnique, isCache, preloadAmount);
    }
    public void Play(int id, bool isLoop = false, float fadeOut = 0f, float fadeIn = 0f, System.Action<SoundPlayer> onGetSoundPlayer = null, bool isUnique = false, bool isCache = false, int preloadAmount = 2)
    {
        // If an earlier unique call added this id within the last 0.5 seconds, this call returns
        // without playing.
        if (isUnique && uniqueIdList != null)
        {
            if (uniqueIdList.IndexOf(id) != -1)
            {
                return;
            }
        }
        // With effect volume at 0, nothing is loaded or played at all. PlayAudio omits this check.
        if (UISoundVolume == 0)
        {
            return;
        }
        // An id of 0 plays nothing.
        if (id != 0)
        {
            bool isReplay = false;
            if (isCache)
            {
                // With isCache, a pooled object found under the id string is reused: its loop flag
                // is updated and it restarts through Replay instead of loading again. The cached
                // path never adds the id to uniqueIdList.
                GameObject soundGlobalPlayObj = PrefabPoolManager.Instance.GetGameObject(id.ToString());
                if (soundGlobalPlayObj != null)
                {
                    AudioSource oldAudiosource = soundGlobalPlayObj.GetComponent<AudioSource>();
                    oldAudiosource.loop = isLoop;

                    SoundPlayer oldMusicCreator = soundGlobalPlayObj.GetComponent<SoundPlayer>();
                    oldMusicCreator.Replay(fadeOut, fadeIn);
                    isReplay = false;
                }
                else
                {
                    isReplay = true;
                }
            }
            else
            {
                isReplay = true;
            }
            if (isReplay)
            {
                SoundLoadItem soundLoadItem = new SoundLoadItem();
                soundLoadItem.id = id;
                soundLoadItem.isLoop = isLoop;
                soundLoadItem.fadeOut = fadeOut;
                soundLoadItem.fadeIn = fadeIn;
                soundLoadItem.isCache = isCache;
                soundLoadItem.preloadAmount = preloadAmount;
                soundLoadItem.onGetSoundPlayer = onGetSoundPlayer;
                soundLoadItem.LoadAndPlay();

                // The id is added right after the asynchronous load starts, not when playback
                // begins. A second call within 0.5 seconds is therefore dropped even if the first
                // load has not finished.
                if (isUnique && uniqueIdList != null)
                {
                    uniqueIdList.Add(id);
                    SetTimeout.Start(delegate ()
                    {
                        uniqueIdList.Remove(id);
                    }, 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// Identical to Play(int) except that it lacks the zero-volume check. It still loads and plays
    /// when UISoundVolume is 0, and the player then receives volume 0 in LoadAndPlay.
    /// </summary>
    public void PlayAudio(int id, bool isLoop = false, float fadeOut = 0f, float fadeIn = 0f, System.Action<SoundPlayer> onGetSoundPlayer = null, bool isUnique = false, bool isCache = false, int preloadAmount = 2)
    {
        if (isUnique && uniqueIdList != null)
        {
            if (uniqueIdList.IndexOf(id) != -1)
            {
                return;
            }
        }
        if (id != 0)
        {
            bool isReplay = false;
            if (isCache)
            {
                GameObject soundGlobalPlayObj = PrefabPoolManager.Instance.GetGameObject(id.ToString());
                if (soundGlobalPlayObj != null)
                {
                    AudioSource oldAudiosource = soundGlobalPlayObj.GetComponent<AudioSource>();
                    oldAudiosource.loop = isLoop;

                    SoundPlayer oldMusicCreator = soundGlobalPlayObj.GetComponent<SoundPlayer>();
                    oldMusicCreator.Replay(fadeOut, fadeIn);
                    isReplay = false;
                }
                else
                {
                    isReplay = true;
                }
            }
            else
            {
                isReplay = true;
            }
            if (isReplay)
            {
                SoundLoadItem soundLoadItem = new SoundLoadItem();
                soundLoadItem.id = id;
                soundLoadItem.isLoop = isLoop;
                soundLoadItem.fadeOut = fadeOut;
                soundLoadItem.fadeIn = fadeIn;
                soundLoadItem.isCache = isCache;
                soundLoadItem.preloadAmount = preloadAmount;
                soundLoadItem.onGetSoundPlayer = onGetSoundPlayer;
                soundLoadItem.LoadAndPlay();

                if (isUnique && uniqueIdList != null)
                {
                    uniqueIdList.Add(id);
                    SetTimeout.Start(delegate ()
                    {
                        uniqueIdList.Remove(id);
                    }, 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// Each call creates a new GameObject with its own AudioSource and SoundPlayer. The loop flag
    /// is set on the source before playMusic starts, while IsCache and preloadAmount are assigned
    /// only after playMusic has been called.
    /// </summary>
    public SoundPlayer Play(AudioClip audioClip, bool isLoop = false, float fadeOut = 0f, float fadeIn = 0f, bool isCache = false, int preloadAmount = 2)
    {
        GameObject go = new GameObject();
        AudioSource audiosource = go.AddComponent<AudioSource>();
        audiosource.loop = isLoop;
        SoundPlayer musicCreator = go.AddComponent<SoundPlayer>();
        musicCreator.playMusic(audioClip, fadeOut, fadeIn);
        musicCreator.IsCache = isCache;
        musicCreator.preloadAmount = preloadAmount;
        return musicCreator;
    }

    /// <summary>
    /// Captures the arguments of one Play or PlayAudio call so the asynchronous load callback can
    /// still use them after that call has returned.
    /// </summary>
    private class SoundLoadItem
    {
        public int id;
        public bool isLoop;
        public float fadeOut;
        public float fadeIn;
        public bool isCache;
        public System.Action<SoundPlayer> onGetSoundPlayer;
        public int preloadAmount = 2;
        public void LoadAndPlay()
        {
            Main.Instance.StartLoadNoDepend(id.ToString(), "Audio", delegate (AssetBundle ab, string tag)
            {
                if (ab != null)
                {
                    AudioClip audioClip = ab.Load(id.ToString(), typeof(AudioClip)) as AudioClip;
                    if (audioClip != null)
                    {
                        audioClip.name = id.ToString();

                        // The shared instance is looked up again inside the callback, and the
                        // player it builds starts with the fades and loop flag captured at request
                        // time.
                        SoundPlayer soundPlayer = SingletonInstance<SoundManager>.Instance.Play(audioClip, isLoop, fadeOut, fadeIn, isCache, preloadAmount);
                        // Effect volume is read when loading completes, so a change made during
                        // the load is respected, but later changes do not reach this player.
                        soundPlayer.setMusicVolume(SingletonInstance<SoundManager>.Instance.UISoundVolume);
                        if (onGetSoundPlayer != null) onGetSoundPlayer(soundPlayer);
                    }
                    else
                    {
                        // A bundle that loads but lacks a clip of that name is only logged, and
                        // only in debug builds. onGetSoundPlayer is not called in this case.
                        if (Global.IsDebug) Debug.Log(LanguageXml.GetLanguage("找不到Audio ") + id.ToString());
                    }
                }
                else
                {
                    if (Global.IsDebug) Debug.Log(LanguageXml.GetLanguage("找不到Audio ") + id.ToString());
                }
            });
        }
    }
}
