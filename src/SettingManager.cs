/*
 * Keeps client-side settings, most of them saved in PlayerPrefs under fixed keys, some suffixed by
 * account or user ID, with a default returned when a key is absent. A few flags live in
 * BufferManager or only in memory. Update measures the frame rate about once per second and, after
 * Setup has run, averages each 15 samples to lower the game quality: automatically the first time,
 * by prompt afterwards. Quality and quick-fight changes are announced through a static event
 * dispatcher reached via the static Add/Remove methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏画质类型
/// </summary>
public class GameQualityType
{
    /// <summary>
    /// Values stored by SettingManager.GameQuality; any value other than LOW keeps the FPS check
    /// running.
    /// </summary>
    public const int LOW = 0;
    public const int MIDDLE = 1;
    public const int HIGH = 2;
}

/// <summary>
/// 设置管理类
/// </summary>
public class SettingManager : SingletonInstance<SettingManager>
{
    private const string VOICE_VALUE = "VOICE_VALUE";

    private const string GAME_QUALITY = "GAME_QUALITY";

    private const string MUSICE_IS_OPEN = "MUSICE_IS_OPEN";

    private const string SOUND_IS_OPEN = "SOUND_IS_OPEN";

    private const string PAOPAO_IS_SHOW = "PAOPAO_IS_SHOW";

    private const string FLUSH_ZIJIN_CD = "FLUSH_ZIJIN_CD";

    private const string SEACRH_TEAM_TIME = "SEACRH_TEAM_TIME";

    private const string ACTIVITY = "ACTIVITY";

    private const string IS_AUTO_DZ_BUY_SELECT = "IS_AUTO_DZ_BUY_SELECT";

    private const string IS_AUTO_RL_BUY_SELECT = "IS_AUTO_RL_BUY_SELECT";

    private const string RESOURCE_BACK = "RESOURCE_BACK";

    private const string IS_CLICKED_HETI_SKILL = "IS_CLICKED_HETI_SKILL";

    private const string IS_PLAYED_FIRST_GUIDE_FIGHT = "IS_PLAYED_FIRST_GUIDE_FIGHT";

    private const string IS_SHOW_NOTIFY = "IS_SHOW_NOTIFY";

    private const string IS_SHOW_FirstRechargePanel = "IS_SHOW_FirstRechargePanel";

    private const string SERVER_IDS = "SERVER_IDS";

    private const string FIGHT_OPERATION_TYPE = "FIGHT_OPERATION_TYPE";

    private float lastTime;

    private int frameCnt;

    private float fps;

    //游戏画质根据当前FPS判断
    private static int maxCheckCount = 15;

    /// <summary>
    /// Averages at or below minFps map to LOW, averages above minFps up to maxFps map to MIDDLE,
    /// and higher averages change nothing.
    /// </summary>
    private static int minFps = 10;

    private static int maxFps = 20;

    //记录自定义帧率的值
    private List<float> fpsList = new List<float>();

    /// <summary>
    /// Seconds of real time between FPS samples, so each sample averages at least one second.
    /// </summary>
    private const float UPDATE_INTERVAL = 1;

    //init gamequality till get the fps and cancel the fps checking then 
    private bool isInitGameQualityCompleted;

    //confirm windon fps
    private bool isCancelSetGameQuality;

    //Won't check save game quality 
    private bool isSetup;

    /// <summary>
    /// Holds the quality prompt handed back through Alert.Show's callback; a new prompt is raised
    /// only while this is null. Being static, it is shared across instances.
    /// </summary>
    private static Alert fpsSetTips;

    /// <summary>
    /// Cached server ID list; MyServerList rebuilds it from PlayerPrefs on each read, and
    /// SetServerIds extends it.
    /// </summary>
    private List<uint> myServerList;

    /// <summary>
    /// In-memory only: it starts true each run and is never written to PlayerPrefs.
    /// </summary>
    private bool isPurification = true;
    public List<uint> MyServerList
    {
        get
        {
            // Each read throws away the cache and reparses the saved string; an absent key gives
            // an empty list, and uint.Parse throws if a piece is not a number.
            myServerList = new List<uint>();

            string tempStr = PlayerPrefs.HasKey(SettingManager.SERVER_IDS + LoginManager.Account) ? PlayerPrefs.GetString(SettingManager.SERVER_IDS + LoginManager.Account) : string.Empty;
            if (tempStr != string.Empty)
            {
                string[] serIdsStr = tempStr.Split(Split.SPLIT_1);
                foreach (string str in serIdsStr)
                {
                    myServerList.Add(uint.Parse(str));
                }
            }
            return myServerList;
        }
    }

    /// <summary>
    /// Adds an ID once, keeps the list ascending and saves it joined by '-'. Example: cached [3, 7]
    /// plus 5 becomes [3, 5, 7] and is saved as "3-5-7" under SERVER_IDS plus the account. It works
    /// on the cached list, so if MyServerList has not been read since Clear, the saved string is
    /// rebuilt from the new ID alone.
    /// </summary>
    public void SetServerIds(UInt32 serverId)
    {
        if (myServerList == null)
        {
            myServerList = new List<uint>();
        }

        if (!myServerList.Contains(serverId))
        {
            myServerList.Add(serverId);

            myServerList.Sort(SortList);

            string str = myServerList[0].ToString();
            int count = myServerList.Count;
            for (int i = 1; i < count; i++)
            {
                str += "-" + myServerList[i];
            }
            PlayerPrefs.SetString(SERVER_IDS + LoginManager.Account, str);
        }
    } 

    /// <summary>
    /// Ascending comparison used by SetServerIds when sorting.
    /// </summary>
    private int SortList(UInt32 id1, UInt32 id2)
    {
        if (id1 > id2)
        {
            return 1;
        }
        else if (id1 < id2)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Counts frames on each call and, once at least UPDATE_INTERVAL seconds of real time have
    /// passed, turns the count into a rate. Example: 45 frames over 1.5 seconds gives 30 fps. Using
    /// realtimeSinceStartup keeps the rate independent of Time.timeScale.
    /// </summary>
    public void Update()
    {
        frameCnt += 1;
        float currTime = Time.realtimeSinceStartup;
        if (currTime >= (lastTime + UPDATE_INTERVAL))
        {
            fps = (float)((double)frameCnt / ((double)currTime - (double)lastTime));

            lastTime = currTime;
            frameCnt = 0;

            CheckGameQualityByFps();
        }
    }

    /// <summary>
    /// Drops only the cached server list; the string saved in PlayerPrefs stays.
    /// </summary>
    public void Clear()
    {
        if (myServerList != null)
        {
            myServerList.Clear();
            myServerList = null;
        }
    }

    private void CheckGameQualityByFps()
    { 
        // Sampling runs only after Setup, while quality is above LOW and a map scene is loaded;
        // once quality is LOW, nothing more is checked.
        if (isSetup && GameQuality != GameQualityType.LOW && SceneManager.Instance.MapScene != null)
        {
            fpsList.Add(fps);

            if (fpsList.Count >= maxCheckCount)
            {
                // Averages the 15 samples, roughly 15 seconds of play; the list is cleared
                // afterwards, so each decision uses a fresh window.
                float temp = 0;
                for (int i = 0; i < maxCheckCount; i++)
                {
                    temp += fpsList[i];
                }

                float fpsTemp = temp / maxCheckCount; ;
                
                // The first full window sets the quality without asking; later windows ask the
                // player, unless they declined before.
                if (!isInitGameQualityCompleted)
                {
                    isInitGameQualityCompleted = true;

                    SetGameQualityByFps(fpsTemp);
                }
                else if (!isCancelSetGameQuality)
                {
                    string content = string.Empty;
                    // Example: an average of 8 asks for LOW; 15 asks for MIDDLE unless quality is
                    // already MIDDLE; 25 asks nothing.
                    if (fpsTemp <= minFps)
                    {
                        content = LanguageXml.GetLanguage("当前游戏不够流畅（Fps较低），是否设置画质为低？");
                    }
                    else if (fpsTemp> minFps && fpsTemp <= maxFps && GameQuality != GameQualityType.MIDDLE)
                    {
                        content = LanguageXml.GetLanguage("当前游戏不够流畅（Fps较低），是否设置画质为中？");
                    }
                    
                    if (content != string.Empty && fpsSetTips == null)
                    {
                        // Confirming applies the quality for the measured average; declining saves
                        // the refusal under isCancelSetGameQuality, which Setup reads back, so
                        // prompts stop across sessions.
                        Alert.Show(content,
                            () => { SetGameQualityByFps(fpsTemp); },
                        () => { PlayerPrefs.SetInt("isCancelSetGameQuality", 1); isCancelSetGameQuality = true; },
                        string.Empty, string.Empty, string.Empty, false, false, null, false,
                        (Alert at) => { fpsSetTips = at; });
                    }
                }
                fpsList.Clear();
            }
        }
    }

    /// <summary>
    /// Leaves quality unchanged when the average is above maxFps; the setter both saves and
    /// broadcasts updateGameQuality.
    /// </summary>
    private void SetGameQualityByFps(float fpsTemp)
    {
        if (fpsTemp <= minFps)
        {
            GameQuality = GameQualityType.LOW;
        }
        else if (fpsTemp > minFps && fpsTemp <= maxFps)
        {
            GameQuality = GameQualityType.MIDDLE;
        }
    }

    /// <summary>
    /// Per-app state stored under ACTIVITY plus the app ID; absent keys read as 0.
    /// </summary>
    public int GetActivityClickState(int appId)
    {
        string str = ACTIVITY + appId;
        if (PlayerPrefs.HasKey(str))
        {
            return PlayerPrefs.GetInt(str);
        }
        return 0;
    }

    public void SetActivityClickState(int appId, int value)
    {
        PlayerPrefs.SetInt(ACTIVITY + appId, value);
    }

    public bool IsShowNotify
    {
        get
        {
            return PlayerPrefs.HasKey(IS_SHOW_NOTIFY) && PlayerPrefs.GetInt(IS_SHOW_NOTIFY) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(IS_SHOW_NOTIFY, value == false ? 0 : 1);
        }
    }

    public bool IsShowFirstRecharge
    {
        get
        {
            // The key is suffixed with the current user ID, so the value is kept per user and
            // needs Global.ActorInfo to be set.
            return PlayerPrefs.HasKey(IS_SHOW_FirstRechargePanel + Global.ActorInfo.UserID) && PlayerPrefs.GetInt(IS_SHOW_FirstRechargePanel + Global.ActorInfo.UserID) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(IS_SHOW_FirstRechargePanel + Global.ActorInfo.UserID, value == false ? 0 : 1);
        }
    }

    public bool IsPlayedFirstGuideFight
    {
        get
        {
            return PlayerPrefs.HasKey(IS_PLAYED_FIRST_GUIDE_FIGHT) && PlayerPrefs.GetInt(IS_PLAYED_FIRST_GUIDE_FIGHT) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(IS_PLAYED_FIRST_GUIDE_FIGHT, value == false ? 0 : 1);
        }
    }

    public int ResourceBack
    {
        get
        {
            if (PlayerPrefs.HasKey(RESOURCE_BACK))
            {
                return PlayerPrefs.GetInt(RESOURCE_BACK);
            }
            return 0;
        }
        set
        {
            PlayerPrefs.SetInt(RESOURCE_BACK, value);
        }
    }

    public int SearchTeamTime
    {
        get
        {
            if (PlayerPrefs.HasKey(SEACRH_TEAM_TIME))
            {
                return PlayerPrefs.GetInt(SEACRH_TEAM_TIME);
            }
            return 0;
        }
        set
        {
            PlayerPrefs.SetInt(SEACRH_TEAM_TIME, value);
        }
    }

    /// <summary>
    /// Per-user value that defaults to 1 when no actor is loaded or nothing is saved; writes made
    /// without an actor are dropped.
    /// </summary>
    public int FightOperationType
    {
        get
        {
            if (Global.ActorInfo == null)
            {
                return 1;
            }
            string key = FIGHT_OPERATION_TYPE + Global.ActorInfo.UserID;
            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetInt(key);
            }
            return 1;
        }
        set
        {
            if (Global.ActorInfo != null)
            {
                PlayerPrefs.SetInt(FIGHT_OPERATION_TYPE + Global.ActorInfo.UserID, value);
            }
        }
    }

    public int IsAutoDZBuySelect
    {
        get
        {
            if (PlayerPrefs.HasKey(IS_AUTO_DZ_BUY_SELECT))
            {
                return PlayerPrefs.GetInt(IS_AUTO_DZ_BUY_SELECT);
            }
            return 0;
        }
        set
        {
            PlayerPrefs.SetInt(IS_AUTO_DZ_BUY_SELECT, value);
        }
    }

    public bool IsPurification
    {
        get
        {
            return isPurification;
        }
        set
        {
            isPurification = value;
        }
    }

    public int IsAutoRLBuySelect
    {
        get
        {
            if (PlayerPrefs.HasKey(IS_AUTO_RL_BUY_SELECT))
            {
                return PlayerPrefs.GetInt(IS_AUTO_RL_BUY_SELECT);
            }
            return 0;
        }
        set
        {
            PlayerPrefs.SetInt(IS_AUTO_RL_BUY_SELECT, value);
        }
    }

    public int FlushZijinCd
    {
        get
        {
            // The key puts the user ID before the constant, unlike the other per-user keys, and
            // needs Global.ActorInfo to be set.
            if (PlayerPrefs.HasKey(Global.ActorInfo.UserID + FLUSH_ZIJIN_CD))
            {
                return PlayerPrefs.GetInt(Global.ActorInfo.UserID + FLUSH_ZIJIN_CD);
            }
            return 0;
        }
        set
        {
            PlayerPrefs.SetInt((Global.ActorInfo.UserID + FLUSH_ZIJIN_CD), value);
        }
    }

    /// <summary>
    /// Music and sound default to 1 (on); Setup treats 0 as off when applying volume.
    /// </summary>
    public int MusicIsOpen
    {
        get
        {
            if (PlayerPrefs.HasKey(MUSICE_IS_OPEN))
            {
                return PlayerPrefs.GetInt(MUSICE_IS_OPEN);
            }
            return 1;
        }
        set
        {
            PlayerPrefs.SetInt(MUSICE_IS_OPEN, value);
        }
    }

    public int SoundIsOpen
    {
        get
        {
            if (PlayerPrefs.HasKey(SOUND_IS_OPEN))
            {
                return PlayerPrefs.GetInt(SOUND_IS_OPEN);
            }
            return 1;
        }
        set
        {
            PlayerPrefs.SetInt(SOUND_IS_OPEN, value);
        }
    }

    public int PaopaoIsShow
    {
        get
        {
            if (PlayerPrefs.HasKey(PAOPAO_IS_SHOW))
            {
                return PlayerPrefs.GetInt(PAOPAO_IS_SHOW);
            }
            return 0;
        }
        set
        {
            PlayerPrefs.SetInt(PAOPAO_IS_SHOW, value);
        }
    }

    /// <summary>
    /// Defaults to HIGH when nothing is saved; setting it saves and dispatches updateGameQuality
    /// even if the value is unchanged.
    /// </summary>
    public int GameQuality
    {
        get
        {
            if (PlayerPrefs.HasKey(GAME_QUALITY))
            {
                return PlayerPrefs.GetInt(GAME_QUALITY);
            }
            return GameQualityType.HIGH;
        }
        set
        {
            PlayerPrefs.SetInt(GAME_QUALITY, value);
            DispathcEvent(new DataEvent("updateGameQuality"));
        }
    }

    /// <summary>
    /// 游戏音量
    /// </summary>
    public float VoiceValue
    {
        get
        {
            if (PlayerPrefs.HasKey(VOICE_VALUE))
            {
                return PlayerPrefs.GetFloat(VOICE_VALUE);
            }
            return 1;
        }
        set
        {
            PlayerPrefs.SetFloat(VOICE_VALUE, value);
        }
    }

    /// <summary>
    /// 是否跳过必杀技
    /// </summary>
    public bool IsSkipBiShaSkill
    {
        get
        {
			// Held by BufferManager rather than PlayerPrefs.
			return BufferManager.GetBuffer(BufferEnum.BI_SHA);
        }
        set
        {
			BufferManager.SetBuffer(BufferEnum.BI_SHA, value, null);
        }
    }

    /// <summary>
    /// 是否屏蔽其他玩家
    /// </summary>
    public bool IsHidePlayer
    {
        get
        {
			return BufferManager.GetBuffer(BufferEnum.IS_HIDE_PLAYER);
        }
    }

	/// <summary>
	/// 设置隐藏玩家
	/// </summary>
	/// <param name="isHide">If set to <c>true</c> is hide.</param>
	/// <param name="sucess">Sucess.</param>
    public void SetHidePlayer(bool isHide, Action sucess)
    {
		BufferManager.SetBuffer (BufferEnum.IS_HIDE_PLAYER, isHide, sucess);
    }

	/// <summary>
	/// 检查是否隐藏玩家
	/// </summary>
    public void CheckIsHidePlayer()
    {
        // Reapplies the stored hide-player flag to the scene through PlayerManager.
        if (this.IsHidePlayer)
        {
            PlayerManager.Instance.CheckHidePlayer();
        }
        else
        {
            PlayerManager.Instance.ShowPlayer(false);
        }
    }

    public bool IsClickedHetiSkill
    {
        get
        {
            return PlayerPrefs.HasKey(IS_CLICKED_HETI_SKILL) && PlayerPrefs.GetInt(IS_CLICKED_HETI_SKILL) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(IS_CLICKED_HETI_SKILL, value == false ? 0 : 1);
        }
    }

    /// <summary>
    /// Sends the request and waits for the server's echo; the handler removes itself on its first
    /// reply.
    /// </summary>
    public void setQuickFightFlag(bool isOpen)
    {
        ProtoManager.AddMsgListener<ProtoMsg.stReqSetQuickFlag_CSC>(OnQuickFihgtFlagBack);
        ProtoMsg.stReqSetQuickFlag_CSC tmp = new ProtoMsg.stReqSetQuickFlag_CSC();
        tmp.quick_fight = isOpen;
        ProtoManager.Send<ProtoMsg.stReqSetQuickFlag_CSC>(tmp);
        
    }
    private void OnQuickFihgtFlagBack(BaseEvent evt)
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stReqSetQuickFlag_CSC>(OnQuickFihgtFlagBack);
        ProtoMsg.stReqSetQuickFlag_CSC csc=((ProtoEvent)evt).GetData<ProtoMsg.stReqSetQuickFlag_CSC>();
        // The flag stored is the one in the reply, not the one requested, so local state follows
        // the server.
        MassiveBufferManager.UserInfo.quick_fight = csc.quick_fight;
        BufferManager.SetBuffer(BufferEnum.IS_QUICK_FIGHT_OPEN, csc.quick_fight, null);
        DispathcEvent(new DataEvent("updateQuickFightStatus"));
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Setup()
    {
        // Resets these session values on each Setup, then applies volume: a channel turned off
        // gets 0, otherwise VoiceValue. Example: SoundIsOpen 1 and VoiceValue 0.6 give a UI volume
        // of 0.6.
        IsShowNotify = false;
        ResourceBack = 0;
        IsAutoDZBuySelect = 0;
        IsAutoRLBuySelect = 0;
        SetActivityClickState(47, 0);
        SetActivityClickState(63, 0);
        SoundManager.Instance.SetUISoundVolume(SoundIsOpen != 0 ? VoiceValue : 0);
        SoundManager.Instance.SetSceneSoundVolume(MusicIsOpen != 0 ? VoiceValue : 0);
        SearchTeamTime = 0;
        // From here on CheckGameQualityByFps may act.
        isSetup = true;

        // Restores a declined quality prompt saved by CheckGameQualityByFps.
        if (PlayerPrefs.HasKey("isCancelSetGameQuality") && PlayerPrefs.GetInt("isCancelSetGameQuality") > 0)
        {
            isCancelSetGameQuality = true;
        }
        else
        {
            isCancelSetGameQuality = false;
        }
    }

    /// <summary>
    /// Static, so listeners are shared across SettingManager instances and reached without one.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
}
