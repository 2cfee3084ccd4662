/*
 * Boots the game, then keeps running as its persistent frame driver and resource-loading front
 * end. Awake sizes the UI camera and shows the loading bar. Start reads the bundled Main config,
 * overlays the CDN copy, and calls CheckHotUpdate, which either forces a client download or runs
 * resource version checks and optional file downloads that end in Finish. Finish only raises a
 * flag: the next Update sees it and either creates a script-update prefab or runs SetupConf, which
 * waits through the config and UI preload stages before Setup starts the managers and the first
 * fight or the login screen. Static delegate lists, a static event dispatcher and the pending-load
 * dictionary are shared with all callers through static methods and Instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class Main : MonoBehaviour
{
    public Main()
    {

    }
    /// <summary>
    /// Shared by all the static event methods at the end of the class, so listeners added anywhere
    /// receive events dispatched anywhere.
    /// </summary>
    static EventDispatcher _dispatcher = new EventDispatcher();

    /// <summary>
    /// Assigned in Awake and never cleared, so Instance and SetupGame are null-unsafe until this
    /// component has awoken.
    /// </summary>
    private static Main instance = null;
    public static Main Instance
    {
        get
        {
            return instance;
        }
    }

    //游戏开始安装管理器
    public static void SetupGame()
    {
        // Runs SetupConf as a coroutine on the singleton, so it needs Awake to have run and the
        // GameObject to be active.
        instance.StartCoroutine(instance.SetupConf());
    }

    /// <summary>
    /// 清除所有缓存的委托和操作.
    /// </summary>
    public static void CancelAll()
    {
        // Nulling the multicast delegates drops every callback registered through the RunIn
        // methods; the frame methods null-check them, so later registrations start fresh lists.
        updateList = null;
        fixedUpdateList = null;
        nextFrameList = null;
        lateUpdateList = null;
        // The dictionary is only created near the end of Start, so this Clear needs Start to have
        // got that far.
        requestingDependLoadList.Clear();
    }

    public static void CancelAllLoad()
    {
        requestingDependLoadList.Clear();
    }

    /// <summary>
    /// Each list is a multicast delegate built with + and -, invoked once per frame by Update,
    /// FixedUpdate or LateUpdate; a null field means nothing is registered.
    /// </summary>
    static Action updateList = null;
    static Action fixedUpdateList = null;
    static Action nextFrameList = null;
    static Action lateUpdateList = null;
    /// <summary>
    /// Maps a bundle name to the callbacks still waiting for it, so several StartLoad calls for one
    /// name share one delivery in StartLoadBy; created in Start.
    /// </summary>
    static Dictionary<string, List<Action<GameObject, string>>> requestingDependLoadList;


    public static void RunInUpdate(Action function)
    {
        // Adding the same delegate twice makes it run twice per frame; each Cancel call removes
        // only one occurrence (the last one added).
        updateList = updateList + function;
    }

    public static void CancelRunInUpdate(Action function)
    {
        if (updateList != null)
        {
            // Delegate subtraction of a function that was never added leaves the list unchanged,
            // and removing the last entry sets the field back to null.
            updateList = updateList - function;

        }
    }

    public static void RunInFixedUpdate(Action function)
    {
        fixedUpdateList = fixedUpdateList + function;
    }

    public static void CancelRunInFixedUpdate(Action function)
    {
        if (fixedUpdateList != null)
        {
            fixedUpdateList = fixedUpdateList - function;
        }
    }

    public static void RunInNextFrame(Action function)
    {
        // Callbacks added here run once on the next Update and are then removed; see the snapshot
        // loop in Update.
        nextFrameList = nextFrameList + function;
    }

    public static void CancelRunInNextFrame(Action function)
    {
        if (nextFrameList != null)
        {
            nextFrameList = nextFrameList - function;

        }
    }

    public static void RunInLateUpdate(Action function)
    {
        lateUpdateList = lateUpdateList + function;
    }

    public static void CancelRunInLateUpdate(Action function)
    {
        if (lateUpdateList != null)
        {
            lateUpdateList = lateUpdateList - function;
        }
    }

    /// <summary>
    /// Unloads assets no longer referenced, then forces a managed collection; both are expensive,
    /// so callers should use it only at transitions.
    /// </summary>
    public static void GC()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    private bool isHotUpdateComplete = false;
    private bool isSetup = false;
    /// <summary>
    /// Set by CheckHotUpdate when the local and remote versions need a full client update instead
    /// of a resource update.
    /// </summary>
    private bool isNeedDownloadClient = false;//判断是否需要更新游戏

    //存储要更新的资源的分组
    private string[] groupsWant;
    //要下载的文件列表
    private IList<LocalVersion.ResInfo> downLoadList;
    //要下载文件的总量
    private float totalNeedDownLoadCount = 0;
    //下载文件的数量
    private float totalNeedUpdateSize = 0;
    /// <summary>
    /// Sum of finished file sizes divided by 1024, added in DownLoadCallBack and used with the
    /// in-progress part in OnProgress.
    /// </summary>
    private float currentDownLoadSize = 0;
    /// <summary>
    /// The 1-based position shown as "(n/total)"; OnInitResFinish starts it at 1 and
    /// DownLoadCallBack advances it.
    /// </summary>
    private int currentDownLoadCount = 0;
    /// <summary>
    /// Suffix for debug screenshots taken in Update: 0.png, 1.png and so on.
    /// </summary>
    private int screenIndex = 0;
    private LoadingBarPanel loadingBarPanel;
    private List<uint> recommendServerList;
    private List<string> backupCdnList;
    private int downLoadIndex;

    /// <summary>
    /// Returns the first queued download whose name appears anywhere inside path, for example path
    /// "android/UI/a.ab" matches an entry named "UI/a.ab"; returns null before OnInitResFinish
    /// fills the list or when nothing matches.
    /// </summary>
    public LocalVersion.ResInfo GetResInfo(string path)
    {
        if (downLoadList == null)
        {
            return null;
        }
        foreach (LocalVersion.ResInfo resInfo in downLoadList)
        {
            // A substring test, so a short entry name can match a longer path meant for another
            // entry; list order decides which one wins.
            if (path.IndexOf(resInfo.name) != -1)
            {
                return resInfo;
            }
        }
        return null;
    }

    public List<uint> RecommendServerList
    {
        get { return recommendServerList; }
    }


    /// <summary>
    /// Registers the singleton and keeps this object across scene loads, so the static frame lists
    /// keep being driven after a scene change.
    /// </summary>
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        //如果需要手动设置横屏那么改GUIRoot中GUICamera中spring CameraCotrol上调节相应的参数
        var guiRoot = GameObject.Find("GUIRoot");
        // Requires a "GUIRoot" object with a "GUICamera" child in the first scene; Find returning
        // null would throw here.
        var guiCamera = guiRoot.transform.Find("GUICamera").gameObject;

        //手机相机和UI相机的偏移量最好要保持一致
        var cameraParent = guiRoot;//需要调整的相机父物体
        cameraParent.transform.position = Global.GUIRootOffset;

        //相机宽度和高度的调整
        var camera = guiCamera.GetComponent<Camera>();
        camera.backgroundColor = Color.black;
        // Orthographic size is half the visible height, so this fixes the visible width at 1920
        // units: for 1080x1920 it is 1920*1920/1080/2 ≈ 1706.7, giving height 3413 and width
        // 3413*1080/1920 = 1920.
        camera.orthographicSize = 1920.0f * Screen.height / Screen.width / 2;

        LoadingBarPanel.Instance.Show(LoadingType.NORMAL);
        // Cached because Start, the progress callbacks and the setup stages all report through
        // this panel.
        loadingBarPanel = LoadingBarPanel.Instance;
        loadingBarPanel.ShowHotUpdateBg();

        CheatsManager.Instance.Setup();
    }

    /// <summary>
    /// Unity runs Start as a coroutine, so the logo delay and the config downloads below suspend it
    /// without blocking frames.
    /// </summary>
    private IEnumerator Start()
    {
        // Hides the loading bar while the logo panel shows for 1.5 seconds, then brings it back
        // for the config stage.
        loadingBarPanel.gameObject.SetActive(false);
        ModuleManager.Show(ModuleEnum.UI_GA_LOGO_PANEL);
        yield return new WaitForSeconds(1.5f);
        loadingBarPanel.gameObject.SetActive(true);
        SoundManager.Instance.Setup();
        string xmlName = "/Main" + AssetUtil.xmlSuffix;
        string mainXml = AssetUtil.LocalUrl + xmlName;

        Debug.Log("LOCAL:" + mainXml);
        var www = new WWW(mainXml);
        yield return www;

        Debug.Log("LOCAL:" + www.error);
        var nodeList = new System.Xml.XmlDocument();
        nodeList.XmlResolver = null;
        nodeList.LoadXml(www.text);
        var list = nodeList.SelectSingleNode("root").ChildNodes;
        recommendServerList = new List<uint>();
        backupCdnList = new List<string>();
        string backupCdn1 = string.Empty;
        string backupCdn2 = string.Empty;

        // Every child of root is cast to XmlElement, so comments or text nodes directly under root
        // would throw an InvalidCastException.
        for (int i = 0; i < list.Count; i++)
        {
            System.Xml.XmlElement nodeXml = (System.Xml.XmlElement)list[i];
            if (nodeXml.Name == "content")
            {
                // Missing attributes come back as empty strings; the Global flags take whatever
                // result TryParseBool writes out on such input.
                GeneralUtils.TryParseBool(nodeXml.GetAttribute("isDebug"), out Global.IsDebug);
                GeneralUtils.TryParseBool(nodeXml.GetAttribute("isTest"), out Global.IsTest);
                GeneralUtils.TryParseBool(nodeXml.GetAttribute("isOpenHotUpdate"), out Global.isOpenHotUpdate);
                GeneralUtils.TryParseBool(nodeXml.GetAttribute("isOpenScriptsHotUpdate"), out Global.isOpenScriptsHotUpdate);
                GeneralUtils.TryParseBool(nodeXml.GetAttribute("isTencent"), out Global.IsTencent);
                Global.hotUpdateURL = nodeXml.GetAttribute("hotUpdateURL");
                Global.localHotUpdateURL = nodeXml.GetAttribute("localHotUpdateURL");
                Global.homeURL = nodeXml.GetAttribute("homeURL");
                Global.cdnURL = nodeXml.GetAttribute("cdnURL");
                backupCdn1 = nodeXml.GetAttribute("cdnURL1");
                backupCdn2 = nodeXml.GetAttribute("cdnURL2");
                Global.localVersion = nodeXml.GetAttribute("ver");

                Host.debugIPAndPort1.IP = nodeXml.GetAttribute("debugIp1");
                // Convert.ToInt32 throws on an empty string, so both debug port attributes must be
                // present and numeric.
                Host.debugIPAndPort1.port = Convert.ToInt32(nodeXml.GetAttribute("debugPort1"));
                Host.debugIPAndPort2.IP = nodeXml.GetAttribute("debugIp2");
                Host.debugIPAndPort2.port = Convert.ToInt32(nodeXml.GetAttribute("debugPort2"));

            }
            else if (nodeXml.Name == "randomIP")
            {
                // Picks one child at random with the int overload, where the upper bound is
                // exclusive; a randomIP element with no children gives index 0 and a null node,
                // which throws.
                int randomLoginIPIndex = UnityEngine.Random.Range(0, nodeXml.ChildNodes.Count);
                var node = (System.Xml.XmlElement)nodeXml.ChildNodes[randomLoginIPIndex];
                Host.normalIPAndPort.IP = node.GetAttribute("IP");
                Host.normalIPAndPort.port = Convert.ToInt32(node.GetAttribute("port"));
            }
            else if (nodeXml.Name == "recommendServer")
            {
                recommendServerList.Add(uint.Parse(nodeXml.GetAttribute("id")));
            }
            else if (nodeXml.Name == "initServerId")
            {
                Global.initSeverId = uint.Parse(nodeXml.GetAttribute("id"));
            }
            else if (nodeXml.Name == "serverList")
            {
                // Server entries are handed straight to ConfigManager while parsing; id and showId
                // must parse as int or the whole Start coroutine stops.
                ConfigManager.Instance.ParseServerConf(int.Parse(nodeXml.GetAttribute("id")), int.Parse(nodeXml.GetAttribute("showId")), nodeXml.GetAttribute("name"));
            }
            else if (nodeXml.Name == "vip")
            {
            }
            else if (nodeXml.Name == "backup")
            {
                backupCdnList.Add(nodeXml.GetAttribute("cdnURL"));
            }
        }

        //读CDN上的配置文件
        string versionXml = "Main" + AssetUtil.xmlSuffix;
        // The CDN copy of the same file takes priority below: remote version, URLs, login host and
        // recommended servers come from it when it loads.
        www = new WWW(Global.cdnURL + versionXml);
        Debug.Log("CDN:" + Global.cdnURL);
        yield return www;

        // In debug builds a failed CDN read skips the backups and just keeps the local values.
        if (!Global.IsDebug && www.error != null)
        {
            Debug.Log("CDN:ERROR 1");
            www = new WWW(backupCdn1 + versionXml);
            yield return www;
            if (www.error != null)
            {
                Debug.Log("CDN:ERROR 2");
                www = new WWW(backupCdn2 + versionXml);
                yield return www;
                if (www.error != null)
                {
                    Debug.Log("CDN:ERROR 3");
                    // All three CDN addresses failed: the alarm's callback restarts the activity.
                    Alarm.Show(Alarm.CHECK_NET, () =>
                    {
                        DoReStart();
                    }, string.Empty, string.Empty, false, true, true);
                    // A wait of 10000 seconds holds the coroutine here so startup never goes on
                    // without a config; only the alarm's restart leaves it.
                    yield return new WaitForSeconds(10000);
                }
            }
        }
        if (www.error == null)
        {
            // The remote list replaces the local one; if the remote file has no recommendServer
            // elements, the list ends up empty.
            recommendServerList.Clear();

            nodeList = new System.Xml.XmlDocument();
            nodeList.XmlResolver = null;
            nodeList.LoadXml(www.text);
            list = nodeList.SelectSingleNode("root").ChildNodes;
            for (int i = 0; i < list.Count; i++)
            {
                System.Xml.XmlElement nodeXml = (System.Xml.XmlElement)list[i];
                if (nodeXml.Name == "content")
                {
                    Global.hotUpdateURL = nodeXml.GetAttribute("hotUpdateURL");
                    Global.homeURL = nodeXml.GetAttribute("homeURL");
                    Global.remoteVersion = nodeXml.GetAttribute("ver");
                    Global.iosClientURL = nodeXml.GetAttribute("iosClientURL");
                    Global.androidClientURL = nodeXml.GetAttribute("androidClientURL");
                    Global.iosPayPlatform = nodeXml.GetAttribute("iosPayPlatform");
                    // Only the exact string "1" counts as true; the flag later picks the local or
                    // cached path for the intro video in Setup.
                    Global.isWholeApk = nodeXml.GetAttribute("isWholeApk") == "1";
                }
                else if (nodeXml.Name == "randomIP")
                {
                    int randomLoginIPIndex = UnityEngine.Random.Range(0, nodeXml.ChildNodes.Count);
                    var node = (System.Xml.XmlElement)nodeXml.ChildNodes[randomLoginIPIndex];
                    Host.normalIPAndPort.IP = node.GetAttribute("IP");
                    Host.normalIPAndPort.port = Convert.ToInt32(node.GetAttribute("port"));
                }
                else if (nodeXml.Name == "recommendServer")
                {
                    recommendServerList.Add(uint.Parse(nodeXml.GetAttribute("id")));
                }
                else if (nodeXml.Name == "initServerId")
                {
                    Global.initSeverId = uint.Parse(nodeXml.GetAttribute("id"));
                }
                else if (nodeXml.Name == "serverList")
                {
                    ConfigManager.Instance.ParseServerConf(int.Parse(nodeXml.GetAttribute("id")), int.Parse(nodeXml.GetAttribute("showId")), nodeXml.GetAttribute("name"));
                }
                else if (nodeXml.Name == "vip")
                {
                }
            }
        }


        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
        // Created only now, so StartLoad, StartLoadBy and CancelAll need this point of Start to
        // have been reached.
        requestingDependLoadList = new Dictionary<string, List<Action<GameObject, string>>>();
        // Names that CheckDestroyWWW always reports as kept, on top of those added with
        // AddCacheBundle.
        fixedCacheBundleList = new string[] { "2001", "2002", "Map", "Action", "Effect", "Build", "UI" };
        dynamicCacheBundleList = new List<string>();
        Global.platformString = platform.platformString;
        // Keeps the screen awake, then applies the frame rate and time scale from Global before
        // version checking begins.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = Global.defaultFps;
        Time.timeScale = Global.TimeScale;
        // Called last so the versions and URLs read from both config files are in place.
        CheckHotUpdate();
    }

    /// <summary>
    /// Uses Android Java interop to call doRestart on the current Unity activity; on other
    /// platforms these classes cannot reach an Android runtime.
    /// </summary>
    void DoReStart()
    {
        var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var activtity = plugin.GetStatic<AndroidJavaObject>("currentActivity");
        activtity.Call("doRestart");
    }

    private string[] fixedCacheBundleList;
    private List<string> dynamicCacheBundleList;

    /// <summary>
    /// isBeginInitVersion is true only between BeginInit and OnInitResFinish, while LateUpdate
    /// mirrors the init progress on the loading bar.
    /// </summary>
    bool isCGEnd = false;
    bool isBeginInitVersion = false;
    public bool isGamePaused = false;

    void Update()
    {
        if (updateList != null)
        {
            updateList();
        }
        // Takes a snapshot of the invocation list and removes each callback before calling it, so
        // callbacks added during this loop are not in the snapshot and run next frame, and one
        // that throws has already been removed.
        if (nextFrameList != null)
        {
            var b = nextFrameList.GetInvocationList();
            for (int j = 0; j < b.Length; j++)
            {
                Action r = (Action)b[j];
                nextFrameList -= r;
                r();
            }

        }

        BuildManager.Instance.CheckIsDestroyCacheBuild();
        TextureLoader.CheckCacheTextureDestroy();
        ModuleManager.CheckCacheModuleDestroy();
        SettingManager.Instance.Update();

        ResmgrNative.Instance.Update();
        CheatsManager.Instance.Update();

        // Finish only sets isHotUpdateComplete; this checks it once per frame, and isSetup makes
        // the handover happen exactly once.
        if (isHotUpdateComplete && !isSetup)
        {
            isSetup = true;
            // With script updates on and the script file present, the HotUpdateManager prefab from
            // Resources/UI takes over; otherwise the normal config setup starts right away.
            if (Global.isOpenScriptsHotUpdate && AssetUtil.CheckLuaFileExists())
            {
                string name = "HotUpdateManager";
                GameObject loadingPrefab = Resources.Load("UI/" + name, typeof(GameObject)) as GameObject;
                GameObject loadingTemp = GameObject.Instantiate(loadingPrefab) as GameObject;
                loadingTemp.name = name;
                GameObject.DontDestroyOnLoad(loadingTemp);
            }
            else
            {
                SetupGame();
            }

        }
        // Polls each frame after setup until the Action bundle is available, then takes the first
        // shader in its ShaderList as HeroCommonShader.
        if (isSetup && actionShader == null)
        {
            AssetBundle bundle = DownloadManager.Instance.GetWWW("Action" + AssetUtil.abSuffix);
            if (bundle != null)
            {
                GameObject shaderTempList = GameObject.Instantiate(bundle.Load("ShaderList", typeof(GameObject))) as GameObject;
                ShaderList shaderList = shaderTempList.GetComponent<ShaderList>();
                actionShader = shaderList.list[0];
                // The instantiated ShaderList object survives scene loads, keeping the shader it
                // references alive.
                GameObject.DontDestroyOnLoad(shaderTempList);
                Shader.WarmupAllShaders();
            }
        }

        // Debug-only: while LeftAlt and Comma are both held, a numbered screenshot is written
        // every frame.
        if (UnityEngine.Input.GetKey(KeyCode.LeftAlt) && UnityEngine.Input.GetKey(KeyCode.Comma) && Global.IsDebug)
        {
            UnityEngine.Application.CaptureScreenshot(screenIndex + ".png");
            screenIndex++;
        }
    }

    void LateUpdate()
    {
        if (lateUpdateList != null)
        {
            lateUpdateList();
        }
        // Refreshes the stage-0 bar with the init progress each frame while version init is
        // running.
        if (isBeginInitVersion)
        {
            loadingBarPanel.UpdateTitle(0, ResmgrNative.Instance.InitVersionProgress);
        }
    }

    public void FixedUpdate()
    {
        if (fixedUpdateList != null)
        {
            fixedUpdateList();
        }
    }


    private UnityEngine.Shader actionShader;
    public UnityEngine.Shader HeroCommonShader
    {
        get { return actionShader; }
        set { actionShader = value; }
    }

    /// <summary>
    /// Converts the numeric id to its decimal string and passes it to the string overload.
    /// </summary>
    public void StartLoadNoDepend(int id, string folderName, Action<GameObject, string> onLoadComplete)
    {
        StartLoadNoDepend(id + "", folderName, onLoadComplete);
    }


    /// <summary>
    /// Wraps the bundle overload without long-term caching: it loads the asset named by the second
    /// callback argument, instantiates it and passes the instance on; if no bundle arrives,
    /// onLoadComplete is never called.
    /// </summary>
    public void StartLoadNoDepend(string name, string folderName, Action<GameObject, string> onLoadComplete)
    {
        StartLoadNoDepend(name, folderName, (ab, s) =>
        {
            if (ab != null)
            {
                UnityEngine.Object bundleObject = ab.Load(s);
                GameObject go = GameObject.Instantiate(bundleObject) as GameObject;
                onLoadComplete(go, s);
            }
        }, false);
    }

    /// <summary>
    /// 加载AB文件
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="folderName">Folder name.</param>
    /// <param name="onLoadComplete">On load complete.</param>
    /// <param name="isCache">If set to <c>true</c>, 是否长时间缓存.</param>
    public void StartLoadNoDepend(string name, string folderName, Action<AssetBundle, string> onLoadComplete, bool isCache = false)
    {
        // The load path adds the platform folder, but the cache check below uses only folder/name,
        // for example "UI/login" plus the bundle suffix.
        string resName = platform.platformString + "/" + folderName + "/" + name + AssetUtil.abSuffix;
        if (AssetUtil.CheckCacheFileExists(folderName + "/" + name + AssetUtil.abSuffix))
        {
            ResmgrNative.Instance.LoadAssetBundleFromCache(resName, name, (assetBundle, s) =>
            {
                // The callback runs before the bundle is unloaded, so it must load what it needs
                // synchronously; Unload(false) frees the bundle but keeps assets already loaded
                // from it.
                onLoadComplete(assetBundle, s);
                if (!isCache)
                {
                    assetBundle.Unload(false);
                }
            });
        }
        else
        {
            ResmgrNative.Instance.LoadFromStreamingAssets(resName, name, (www, s) =>
            {
                if (www != null && www.error == null)
                {
                    onLoadComplete(www.assetBundle, s);
                    if (!isCache)
                    {
                        www.assetBundle.Unload(false);
                        // Disposal waits a frame so the WWW is released only after this callback
                        // and its caller have finished with it.
                        RunInNextFrame(() => { www.Dispose(); });
                    }
                }
                else
                {
                    if (Global.IsDebug)
                    {
                        PopGetItem.ShowSimplePop("load fail " + resName, 5.0f);
                    }
                    // Failure is reported as a null bundle so callers waiting on it can continue.
                    onLoadComplete(null, s);
                    RunInNextFrame(() => { www.Dispose(); });
                }
            });
        }
    }

    /// <summary>
    /// Reads a bytes file from the cache when present, else from streaming assets; the callback's
    /// second argument is folderName, and on a failed read it is not called.
    /// </summary>
    public void StartLoadBytes(string name, string folderName, Action<byte[], string> onLoadComplete)
    {
        string resName = platform.platformString + "/" + folderName + "/" + name + AssetUtil.bytesSuffix;
        if (AssetUtil.CheckCacheFileExists(folderName + "/" + name + AssetUtil.bytesSuffix))
        {
            ResmgrNative.Instance.LoadBytesFromCache(resName, folderName, onLoadComplete);
        }
        else
        {
            ResmgrNative.Instance.LoadFromStreamingAssets(resName, folderName, (www, s) =>
            {
                if (www != null && www.error == null)
                {
                    onLoadComplete(www.bytes, folderName);
                    RunInNextFrame(() => { www.Dispose(); });
                }
            });
        }
    }

    public void StartLoadLua(string name, string folderName, Action<byte[], string> onLoadComplete)
    {
        string resName = string.Empty;
        // A name that already ends with the lua suffix, checked on its lowercased form, is used as
        // is; otherwise the suffix is appended.
        string lowName = name.ToLower();
        if (lowName.EndsWith(AssetUtil.luaSuffix))
        {
            resName = folderName + "/" + name;
        }
        else
        {
            resName = folderName + "/" + name + AssetUtil.luaSuffix;
        }

        if (AssetUtil.CheckCacheFileExists(resName))
        {
            ResmgrNative.Instance.LoadBytesFromCache(platform.platformString + "/" + resName, folderName, onLoadComplete);
        }
        else
        {
            ResmgrNative.Instance.LoadFromStreamingAssets(platform.platformString + "/" + resName, folderName, (www, s) =>
            {
                if (www != null && www.error == null)
                {
                    onLoadComplete(www.bytes, folderName);
                    RunInNextFrame(() => { www.Dispose(); });
                }
            });
        }
    }

    /// <summary>
    /// An empty or null folderName leaves the path at the root, such as just name plus the xml
    /// suffix; on a failed read the callback is not called.
    /// </summary>
    public void StartLoadXml(string name, string folderName, Action<string, string> onLoadComplete)
    {
        string resName = string.Empty;
        if (string.IsNullOrEmpty(folderName))
        {
            resName = name + AssetUtil.xmlSuffix;
        }
        else
        {
            resName = folderName + "/" + name + AssetUtil.xmlSuffix;
        }
        if (AssetUtil.CheckCacheFileExists(resName))
        {
            ResmgrNative.Instance.LoadStringFromCache(platform.platformString + "/" + resName, folderName, onLoadComplete);
        }
        else
        {
            ResmgrNative.Instance.LoadFromStreamingAssets(platform.platformString + "/" + resName, folderName, (www, s) =>
            {
                if (www != null && www.error == null)
                {
                    onLoadComplete(www.text, folderName);
                    RunInNextFrame(() => { www.Dispose(); });
                }
            });
        }

    }

    /// <summary>
    /// folderName plays no part in the path: the texture bundle is found by name alone, and
    /// folderName only reaches the loader and the callback.
    /// </summary>
    public void StartLoadTexture(string name, string folderName, Action<Texture2D, string> onLoadComplete)
    {
        string resName = platform.platformString + "/" + name + AssetUtil.abSuffix;
        if (AssetUtil.CheckCacheFileExists(name + AssetUtil.abSuffix))
        {
            ResmgrNative.Instance.LoadAssetBundleFromCache(resName, folderName, (assetBundle, s) =>
            {
                // mainAsset is read before Unload(false), so the texture stays valid after its
                // bundle is released.
                var tex = (Texture2D)assetBundle.mainAsset;
                assetBundle.Unload(false);
                onLoadComplete(tex, s);
            });
        }
        else
        {
            ResmgrNative.Instance.LoadFromStreamingAssets(resName, folderName, (www, s) =>
            {
                if (www != null && www.error == null)
                {
                    AssetBundle assetBundle = www.assetBundle;
                    var tex = (Texture2D)assetBundle.mainAsset;
                    //加载完成后，主动销毁资源
                    www.assetBundle.Unload(false);
                    onLoadComplete(tex, folderName);
                }
                else
                {
                    if (Global.IsDebug)
                    {
                        PopGetItem.ShowSimplePop("load fail " + resName, 5.0f);
                        Debug.Log("load fail " + resName);
                    }
                    onLoadComplete(null, folderName);
                }
                // Runs for success and failure alike, so the request is always disposed one frame
                // after the callback.
                RunInNextFrame(() => { www.Dispose(); });
            });
        }
    }

    public void StartLoad(int id, Action<GameObject, string> onLoadComplete = null)
    {
        StartLoad(id.ToString(), onLoadComplete);
    }

    public bool CheckResInBundleDict(string name)
    {
        return DownloadManager.Instance.CheckResInBundleDict(name);
    }

    /// <summary>
    /// Only names known to DownloadManager are loaded; every other name gets an immediate null
    /// callback so the caller does not wait.
    /// </summary>
    public void StartLoad(string name, Action<GameObject, string> onLoadComplete = null)
    {
        if (CheckResInBundleDict(name))
        {
            List<Action<GameObject, string>> onLoadCompleteList = null;
            if (!requestingDependLoadList.ContainsKey(name))
            {
                onLoadCompleteList = new List<Action<GameObject, string>>();
                // The first request for a name creates its waiting list; later requests made
                // before delivery join it.
                requestingDependLoadList.Add(name, onLoadCompleteList);
            }
            else
            {
                onLoadCompleteList = requestingDependLoadList[name];
            }
            if (onLoadComplete != null)
            {
                onLoadCompleteList.Add(onLoadComplete);
            }
            // Each call starts its own coroutine; the first to finish serves every queued callback
            // and removes the entry, so later coroutines for that name find no entry and only
            // dispose the download.
            StartCoroutine(StartLoadBy(name, onLoadComplete));
        }
        else
        {
            if (Global.IsDebug && !string.IsNullOrEmpty(name))
            {
                PopGetItem.ShowSimplePop("StartLoadBy name " + name + " load fail.(CheckResInBundleDict False.)", 1.5f);
            }
            if (onLoadComplete != null)
            {
                onLoadComplete(null, name);
            }
        }
    }



    // 拉网格
    public GameObject StartLoadGrid(string name)
    {
        AssetBundle bundle = DownloadManager.Instance.TryGetBundle(name);
        GameObject go = null;
        if (bundle != null)
        {
            UnityEngine.Object bundleObject = bundle.Load(name, typeof(GameObject));
            go = GameObject.Instantiate(bundleObject) as GameObject;
            var autoDependBundle = go.AddComponent<AutoCheckDependBundle>();
            // The tag records which bundle the instance came from, matching what StartLoadBy
            // attaches.
            autoDependBundle.url = name;
        }
        else
        {
            go = (GameObject)GameObject.Instantiate(UnityEngine.Resources.Load("FixedModule/Prefabs/" + name));
        }
        return go;
    }

    /// <summary>
    /// Waits for the bundle download, hands the raw bundle to the callback, then releases the
    /// download; a null bundle produces no callback.
    /// </summary>
    public IEnumerator StartLoadAB(string name, Action<AssetBundle, string> onLoadComplete = null)
    {
        yield return StartCoroutine(DownloadManager.Instance.WaitDownload(name + AssetUtil.abSuffix));
        AssetBundle bundle = DownloadManager.Instance.GetWWW(name + AssetUtil.abSuffix);
        if (bundle != null)
        {
            if (onLoadComplete != null)
            {
                onLoadComplete(bundle, name);
            }
            DownloadManager.Instance.DisposeWWW(name);
        }
    }

    /// <summary>
    /// Waits for the download, then serves the callbacks queued in requestingDependLoadList rather
    /// than its own argument, giving each callback a separate instance.
    /// </summary>
    public IEnumerator StartLoadBy(string name, Action<GameObject, string> onLoadComplete = null)
    {
        yield return StartCoroutine(DownloadManager.Instance.WaitDownload(name + AssetUtil.abSuffix));
        AssetBundle bundle = DownloadManager.Instance.GetWWW(name + AssetUtil.abSuffix);
        if (bundle != null)
        {
            if (requestingDependLoadList.ContainsKey(name))
            {
                var onLoadCompleteList = requestingDependLoadList[name];
                for (int i = 0; i < onLoadCompleteList.Count; i++)
                {
                    var onLoadCompleteTemp = onLoadCompleteList[i];
                    // Loads the asset named after the bundle itself, so the bundle must contain a
                    // GameObject with that name.
                    UnityEngine.Object bundleObject = bundle.Load(name, typeof(GameObject));
                    if (bundleObject != null)
                    {
                        GameObject go = GameObject.Instantiate(bundleObject) as GameObject;
                        var autoCheckDependBundle = go.AddComponent<AutoCheckDependBundle>();
                        autoCheckDependBundle.url = name;
                        onLoadCompleteTemp(go, name);
                    }
                    else
                    {
                        if (Global.IsDebug)
                        {
                            PopGetItem.ShowSimplePop("StartLoadBy name " + name + " load failed.", 1.5f);
                        }
                        onLoadCompleteTemp(null, name);
                    }
                }
                // Removing the entry after delivery means a later StartLoad for the same name
                // queues afresh.
                requestingDependLoadList.Remove(name);
            }
            DownloadManager.Instance.DisposeWWW(name);
        }
    }

    /// <summary>
    /// True only when the name is in neither the fixed nor the dynamic keep list, meaning its
    /// download may be disposed.
    /// </summary>
    public bool CheckDestroyWWW(string name)
    {
        return Array.IndexOf(fixedCacheBundleList, name) == -1 && dynamicCacheBundleList.IndexOf(name) == -1;
    }

    public void AddCacheBundle(string name)
    {
        if (dynamicCacheBundleList.IndexOf(name) == -1)
        {
            dynamicCacheBundleList.Add(name);
        }
    }

    /// <summary>
    /// Removes the name from the dynamic keep list and disposes its download, even when the name
    /// was not in the list.
    /// </summary>
    public void RemoveCacheBundle(string name)
    {
        if (dynamicCacheBundleList.IndexOf(name) != -1)
        {
            dynamicCacheBundleList.Remove(name);
        }
        DownloadManager.Instance.DisposeWWW(name);
    }

    /// <summary>
    /// Removing the callback before delivery stops StartLoadBy from calling it; the download itself
    /// still completes and is disposed.
    /// </summary>
    public void CancelLoad(string name, Action<GameObject, string> onLoadComplete)
    {
        if (requestingDependLoadList != null && requestingDependLoadList.ContainsKey(name))
        {
            requestingDependLoadList[name].Remove(onLoadComplete);
        }
    }

    private void CheckHotUpdate()
    {
        // A forced client update shows an alarm whose confirm opens the store page; otherwise
        // resource version init starts.
        isNeedDownloadClient = GeneralUtils.CheckNeedForceUpdate(Global.localVersion, Global.remoteVersion);
        Debug.Log("Global.localVersion>>>" + Global.localVersion + " Global.remoteVersion >>>" + Global.remoteVersion + " isNeedDownloadClient>>>" + isNeedDownloadClient);
        if (isNeedDownloadClient)
        {
            Alarm.Show(Alarm.NeedDownloadClientMsg, onTurnToHomePage, string.Empty, Alarm.CONFIRM, false, true, false);
        }
        else
        {
            loadingBarPanel.UpdateTitle(0, 0);
            // Only the current platform's group is checked and downloaded.
            groupsWant = new string[] { Global.platformString };

            isBeginInitVersion = true;

            // OnInitResFinish is called when the resource versions are initialised or init fails.
            ResmgrNative.Instance.BeginInit(Downloadurl, OnInitResFinish, groupsWant, taskLoadCount);
        }
    }

    /// <summary>
    /// Test builds read resources from the local hot-update address, all others from the remote
    /// one.
    /// </summary>
    private string Downloadurl
    {
        get
        {
            string dUrl = string.Empty;
            if (Global.IsTest)
            {
                dUrl = Global.localHotUpdateURL;
            }
            else
            {
                dUrl = Global.hotUpdateURL;
            }
            return dUrl;
        }
    }

    private int taskLoadCount = 1;

    //用于初始化检查配置文件.并交给后台线程解压文件完成初始化资源更新.
    private void OnInitResFinish(Exception err)
    {
        loadingBarPanel.UpdateTitle(0, ResmgrNative.Instance.InitVersionProgress);
        isBeginInitVersion = false;
        if (err != null)
        {
            loadingBarPanel.UpdateTitle(4, 0);
            Finish();
        }
        else if (!Global.isOpenHotUpdate)
        {
            loadingBarPanel.UpdateTitle(4, 0);
            Finish();
        }
        else
        {
            //初始化版本完成.
            downLoadList = ResmgrNative.Instance.GetNeedDownloadRes(groupsWant);
            totalNeedDownLoadCount = downLoadList.Count;
            // Starts at 1 so the first file shows as "(1/N)" while it downloads.
            currentDownLoadCount = 1;
            loadingBarPanel.UpdateTitle(1, 0);

            if (totalNeedDownLoadCount > 0)
            {
                Global.hasHotUpdateFiles = true;
                DownloadFiles();
            }
            else
            {
                Finish();
            }
        }
    }

    /// <summary>
    /// Sums the outstanding sizes and asks the player to confirm: confirm starts DownLoadOther, the
    /// other choice exits the application.
    /// </summary>
    private void DownloadFiles()
    {
        ResmgrNative.Instance.taskState.Clear();

        totalNeedUpdateSize = 0;
        currentDownLoadSize = 0;
        foreach (LocalVersion.ResInfo fileInfo in downLoadList)
        {
            totalNeedUpdateSize += fileInfo.size;
        }
        totalNeedUpdateSize = totalNeedUpdateSize / 1024;
        Global.version = GeneralUtils.GeneralVersion(ResmgrNative.Instance.verRemote.ver);
        float totalMB = totalNeedUpdateSize / 1024;
        string totalMBStr = string.Empty;
        if (totalMB < 1)
        {
            // Under one MB the prompt shows whole KB with a floor of 1: 300 gives 0.29 KB shown as
            // "1KB", and 524288 gives "512KB".
            totalMBStr = (totalNeedUpdateSize > 1 ? (int)totalNeedUpdateSize : 1) + "KB";
        }
        else
        {
            // Whole MB truncate: 3670016 gives 3584 KB, then 3.5 MB shown as "3MB".
            totalMBStr = (int)totalMB + "MB";
        }
        string updateMsg = Alarm.NeedUpdateClientMsg.Replace("$num", totalMBStr);
        Alert.Show(updateMsg, DownLoadOther, GeneralUtils.ExitApplication, string.Empty, Alert.COMFIRM, string.Empty, false, false, null, false, null);
    }

    private void onTurnToHomePage()
    {
        Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? Global.iosClientURL : Global.androidClientURL);
    }

    /// <summary>
    /// Starts every download at once; the pending-count branch means onDownloadFinish still runs
    /// when the list is empty.
    /// </summary>
    private void DownLoadOther()
    {

        loadingBarPanel.UpdateTitle(2, 0);
        foreach (LocalVersion.ResInfo resInfo in downLoadList)
        {
            resInfo.Download(DownLoadCallBack, true, OnProgress);
        }

        if (downLoadList.Count > 0)
        {
            ResmgrNative.Instance.WaitForTaskFinish(onDownloadFinish);
        }
        else
        {
            onDownloadFinish();
        }
    }

    private void OnProgress(float progress, int size)
    {
        // progress is the current file's fraction, so the bar shows finished size plus this file's
        // partial size, divided by the total computed in DownloadFiles.
        float currentSpeedDownLoadSize = progress * size;
        loadingBarPanel.UpdateTitleOfHotUpdateSize(size, currentSpeedDownLoadSize, progress, false, "(" + currentDownLoadCount + "/" + totalNeedDownLoadCount + ")");
        loadingBarPanel.UpdateTitle(2, (this.currentDownLoadSize + currentSpeedDownLoadSize) / this.totalNeedUpdateSize);
    }

    /// <summary>
    /// Only successful files leave the list; failed entries stay in downLoadList and are not
    /// counted.
    /// </summary>
    private void DownLoadCallBack(LocalVersion.ResInfo resInfo, Exception err)
    {
        if (err == null)
        {
            downLoadList.Remove(resInfo);
            int currentToDownNum = downLoadList.Count;
            currentDownLoadSize = currentDownLoadSize + resInfo.size / 1024;
            // With 5 files total and 3 still listed, this gives 5 - 3 + 1 = 3, so the label reads
            // "(3/5)".
            currentDownLoadCount = (int)totalNeedDownLoadCount - currentToDownNum + 1;
        }
    }

    private void onDownloadFinish()
    {
        Debug.Log("onDownloadFinish");
        // Saving the local version only after all tasks finish lets the next run see which files
        // are now current.
        ResmgrNative.Instance.verLocal.Save(groupsWant);
        Finish();
    }

    /// <summary>
    /// Stage 3 is shown and the size line cleared; the actual handover happens in the next Update
    /// through isHotUpdateComplete.
    /// </summary>
    private void Finish()
    {
        loadingBarPanel.UpdateTitle(3, 0);
        loadingBarPanel.UpdateTitleOfHotUpdateSize(0, 0, 0, true, string.Empty);
        isHotUpdateComplete = true;
    }

    private Alert exitApplicationAlert;

    private bool isFocus = false;
    /// <summary>
    /// Mutes sound when focus is lost and unmutes on return; once logged in, the server is sent
    /// message 1282 carrying 1 when focused and 0 when not.
    /// </summary>
    public void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
        if (focus)
        {
            SoundManager.Instance.Unmute();
        }
        else
        {
            SoundManager.Instance.Mute();
        }
        if (Global.ActorInfo != null)
        {
            int silent = focus ? 0 : 1;
            // isGamePaused follows focus only while an actor is logged in, since it is set inside
            // this check.
            isGamePaused = (silent > 0);
            int value = silent > 0 ? 0 : 1;
            ByteArray data = new ByteArray();
            data.WriteUnsignedShort((uint)value);
            SocketManager.Instance.Send(1282, data);
        }
    }

    public void OnApplicationPause()
    {
        SoundManager.Instance.Unmute();
    }

    #region 留存的代码.用来SDK联登回调
    /// <summary>
    /// A value that fails to parse leaves the id at 0, so the update event is dispatched only for a
    /// positive parsed id.
    /// </summary>
    public void SetMyFacebookId(string userId)
    {
        UInt64.TryParse(userId, out LoginManager.facebookID);
        Debug.Log("SetMyFacebookId:" + LoginManager.facebookID);
        if (LoginManager.facebookID > 0)
        {
            DispatchEvent("FACEBOOK_ID_UPDATE");
        }
    }
    #endregion

    public static void RemoveAllEventListener()
    {
        _dispatcher.RemoveAllEventListener();
    }

    public static bool HasEventListener(string type)
    {
        return _dispatcher.HasEventListener(type);
    }

    //添加事件监听
    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _dispatcher.AddEventListener(type, listener);
    }

    //移除事件监听
    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _dispatcher.RemoveEventListener(type, listener);
    }

    //派发事件
    public static void DispatchEvent(string type, object eventObj = null)
    {
        _dispatcher.DispatchEvent(new BaseEvent(type, eventObj));
    }
    //派发事件
    public static void DispatchEvent(BaseEvent evt)
    {
        _dispatcher.DispatchEvent(evt);
    }


    #region 配置加载初始化

    /// <summary>
    /// Each stage polls its manager once per frame until it reports ready, updating the loading bar
    /// from that manager's progress, then moves on; the order is downloads, config parsing, UI
    /// preload, then Setup.
    /// </summary>
    private IEnumerator SetupConf()
    {
        yield return new WaitForSeconds(0.05f);
        loadingBarPanel.UpdateTitleForConf(0);
        DownloadManager.Instance.Setup();
        // DownloadManager's setup must begin before ConfigLoaded can become true in the loop
        // below.
        CheatsManager.Instance.Setup();
        bool isReady = false;
        do
        {
            isReady = DownloadManager.Instance.ConfigLoaded;
            yield return null;
        }
        while (!isReady);
        ConfigManager.Instance.Setup();
        isReady = false;
        do
        {
            isReady = ConfigManager.Instance.IsParseConfComplete;
            loadingBarPanel.UpdateTitleForConf(ConfigManager.Instance.Progress);
            yield return null;
        }
        while (!isReady);

        UIPreloadManager.Instance.Setup();
        loadingBarPanel.UpdateTitleForMenu(0);
        isReady = false;
        do
        {
            isReady = UIPreloadManager.Instance.IsLoadComplete;
            loadingBarPanel.UpdateTitleForMenu(UIPreloadManager.Instance.Progress);
            yield return null;
        }
        while (!isReady);
        // Forces the bar full in case the last reported progress was below 1.
        loadingBarPanel.UpdateTitleForMenu(1.0f);
        Setup();
    }

    /// <summary>
    /// Starts the subsystems in this fixed order, plays the intro movie, then either runs the first
    /// guide fight or goes straight to login.
    /// </summary>
    private void Setup()
    {
        TextureLoader.Setup();
        CmdListener.Setup();
        TimeManager.Setup();
        OnlineGiftManager.Instance.Setup();
        FightManager.Instance.Setup();
        PlayerManager.Instance.Setup();
        NpcManager.Instance.Setup();
        BuildManager.Instance.Setup();
        PetManager.Instance.Setup();
        WaypointManager.Instance.Setup();
        SceneManager.Instance.Setup();
        BattlePVPManager.Setup();
        CampManager.Instance.Setup();
        CampWarManager.Instance.Setup();
        MassiveBufferManager.Setup();
        ActiveManager.Instance.Setup();
        SettingManager.Instance.Setup();
        VoiceManager.Instance.Setup();
        PaopaoManager.Instance.Setup();
        FingerGesturesManager.Instance.Setup();//加载多手势解释器
        PrivateChatManager.Instance.Setup();
        TeamManager.Instance.Setup();
        NotifyManager.Instance.Setup();
        PaopaoQuickTalk.Instance.Init();
        MoneyTreeManager.Instance.Setup();
        PipeisaiController.Setup();
        FubenManager.Setup();
        FactionBattleManager.Instance.Setup();
        HeroHandbookManager.Instance.Setup();
        ScenePVPManager.Instance.Setup();
        PopManager.Instance.Setup();
        CampTuiManager.Instance.Setup();
        WorldBossManager.Instance.Setup();
        TargetLevelManager.Instance.Setup();
        DongYingManager.Instance.Setup();
        SocialInfoManager.Instance.Setup();

        string videoPath = string.Empty;
        if (Global.isWholeApk)
        {
            //本地
            videoPath = platform.platformString + "/" + "gl.mp4";
        }
        else
        {
            //cdn
            videoPath = Path.Combine(videoPath + AssetUtil.CacheUrl, platform.platformString + "/" + "gl.mp4");
        }
        Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.CancelOnInput);
        if (!SettingManager.Instance.IsPlayedFirstGuideFight)
        {
            // The fight's "over" event leads to onLogin, which also removes this listener; the
            // flag is set so the guide fight runs only once.
            FightManager.AddEventListener("over", onLogin);
            BattleAIManager.BattleStart(Global.defaultGuideMap, 1, null);
            SettingManager.Instance.IsPlayedFirstGuideFight = true;
        }
        else
        {
            // The loading bar is hidden next frame because this path shows the login screen
            // without the fight.
            RunInNextFrame(LoadingBarPanel.Instance.Hide);
            onLogin(null);
        }
    }

    #endregion



    /// <summary>
    /// Removes leftover dialogue, news and connect-alarm panels from the fight, clears the prefab
    /// pool and opens the first login module.
    /// </summary>
    private void onLogin(BaseEvent obj)
    {
        GameObject.Destroy(GameObject.Find("UI_DIALOGUE(Clone)"));
        GameObject.Destroy(GameObject.Find("UI_SYSTEM_NEWS(Clone)"));
        GameObject.Destroy(GameObject.Find("UI_CONNECT_ALARM(Clone)"));
        FightManager.RemoveEventListener("over", onLogin);
        PrefabPoolManager.Instance.Clear();
        ModuleManager.Show(ModuleEnum.UI_LOGIN_FIRST, null, true, false, true);
    }

    /// <summary>
    /// Drops pending loads, hides modules and resets every subsystem's session data, then nulls the
    /// login and actor info so OnApplicationFocus stops sending focus messages.
    /// </summary>
    public void Clear()
    {
        CancelAllLoad();
        ModuleManager.HideAll();
        AppOpenManager.Clear();
        SceneAssetsManager.Clear();
        RelationManager.Instance.Setup();
        FightManager.Instance.Clear();
        SoundManager.Instance.Clear();
        SceneManager.Instance.Clear();
        PlayerManager.Instance.ClearHeroPlayer();
        BuildManager.Instance.ClearCacheData();
        FastHelpManager.Instance.clear();
        ChatMessageManager.Clear();
        Toolbar.Instance.chatInToolBar.Clear();
        FubenManager.Clear();
        HeroManager.Clear();
        ItemManager.Clear();
        CmdListener_6154.itemList.Clear();
        ReinforcementManager.Clear();
        HeroHandbookManager.Instance.Clear();
        Toolbar.Instance.mainTaskAndTeam.clear();
        TeamManager.Instance.Clear();
        NotifyManager.Instance.Clear();
        MoneyTreeManager.Instance.Clear();
        DrinkActivityManager.Instance.Clear();
        PipeisaiController.Clear();
        ScrollMsgPanel.Instance.Clear();
        SystemMsgPanel.Instance.Clear();
        GuideManager.Instance.Clear();
        PopManager.Instance.Clear();
        CommonUtil.RemoveAllUILayerChildren();
        FactionBattleManager.Instance.Clear();
        CampTuiManager.Instance.Clear();
        DongYingManager.Instance.Clear();
        SocketHeartBeat.Clear();
        PaopaoManager.Instance.Clear();
        SettingManager.Instance.Clear();
        SocialInfoManager.Instance.Clear();
        Global.LoginInfo = null;
        Global.ActorInfo = null;
        Global.ActorHeroInfo = null;
    }
}
