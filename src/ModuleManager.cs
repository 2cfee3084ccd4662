/*
 * Opens, closes, layers and caches UI modules. Show(ModuleEnum) marks a type as showing and may
 * hide the others. It then reuses a cached or registered module, or loads a prefab from a bundle
 * (asynchronously, perhaps after preloading grids) or from Resources. The private Show registers
 * the module, assigns NGUI depths and render queues, and dispatches "show". Remove unregisters a
 * module and parks it in the cache when IsNeedCache is set; CheckCacheModuleDestroy destroys
 * cached modules whose time is up. isShowOrHideDic lets a close during a pending load discard the
 * loaded object, and showDelayPanelNow shows queued panels once the scene is CITY.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ModuleManager
{
    /// <summary>
    /// Base render queues; SetAppModuleRenderQueue(AppModule, ...) adds 100 for each registered
    /// module to whichever base it is given.
    /// </summary>
    public const int BOTTOM_RENDER_QUEUE = 3500;
    public const int MIDDLE_RENDER_QUEUE = 4000;
    public const int TOP_RENDER_QUEUE = 4500;

    #region Module深度管理

    /// <summary>
    /// Depth counters, one band per 100000. Each getter below adds 100 before returning, so the
    /// first BottomDepth read gives 100 and the first MiddleDepth read gives 100100. Nothing here
    /// lowers them.
    /// </summary>
    private static int _bottomDepth = 0;

    private static int _middleDepth = 100000;

    private static int _topDepth = 200000;

    private static int _guideDepth = 300000;

    private static int _alertDepth = 400000;

    private static int _superDepth = 500000;

    /// <summary>
    /// Show clears this while it runs HideAll, so Remove and AddModule2Dict calls made in the
    /// meantime dispatch no hide or show event.
    /// </summary>
    private static bool hideEvent = true;

    /// <summary>
    /// Registered modules. An entry can hold a destroyed component, which compares equal to null in
    /// Unity; Show replaces such an entry.
    /// </summary>
    private static Dictionary<ModuleEnum, AppModule> moduleDictionary = new Dictionary<ModuleEnum, AppModule>();
    /// <summary>
    /// Lua-driven modules from Show(string), keyed by the bundle name passed in; Dictionary.Add
    /// throws if the same name is shown again before Remove drops it.
    /// </summary>
    private static Dictionary<string, AppModule> luaModuleDictionary = new Dictionary<string, AppModule>();

    //缓存界面
    private static Dictionary<ModuleEnum, AppModule> cacheModuleDictionary = new Dictionary<ModuleEnum, AppModule>();
    /// <summary>
    /// Gives CheckCacheModuleDestroy its order. It holds the same keys as cacheModuleDictionary,
    /// and every member here changes the two together.
    /// </summary>
    private static List<ModuleEnum> cacheModuleList = new List<ModuleEnum>();
    public static void CheckCacheModuleDestroy()
    {
        for (int index = 0; index < cacheModuleList.Count; index++)
        {
            ModuleEnum me = cacheModuleList[index];            
            AppModule appModel = cacheModuleDictionary[me];            
            // A module expires once it has been cached for maxCacheTime seconds; e.g. cached at 10
            // with maxCacheTime 30, it is destroyed on the first check at time 40 or later.
            if (Time.time - appModel.startCacheTime >= appModel.maxCacheTime) 
            {
                GameObject.Destroy(appModel.gameObject);
                cacheModuleList.Remove(me);
                cacheModuleDictionary.Remove(me);
                // Stepping back stops the loop from skipping the next entry, which has moved into
                // this index; e.g. with [A, B] and A expired, index returns to 0 and B is checked.
                index--;
            }
        }
    }
    
    //打开该界面的界面列表集合
    private static List<ModuleEnum> moduleShowingList = new List<ModuleEnum>();

    /// <summary>
    /// 判断那些界面是否已经显示出来
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool CheckModuleIsShow(ModuleEnum type)
    {
        // Read from moduleShowingList, which Show(ModuleEnum) fills before loading starts, so a
        // type counts as shown while its prefab is still loading.
        if (moduleShowingList.Contains(type))
            return true;
        else
            return false;
    }
    /// <summary>
    /// 在主界面显示的延迟界面
    /// </summary>
    private static List<ModuleEnum> delayPanel = new List<ModuleEnum>();
    /// <summary>
    /// Reward strings for PopGetItem.ShowPopItem, shown in insertion order by showDelayPanelNow in
    /// the CITY scene.
    /// </summary>
    private static List<string> delayReward = new List<string>();

    /// <summary>
    /// 保存的数据
    /// </summary>
    private static Dictionary<ModuleEnum, object> delayPanelDic = new Dictionary<ModuleEnum, object>();
    /// <summary>
    /// 是否隐藏其他界面
    /// </summary>
    private static Dictionary<ModuleEnum, bool> isHideOtherDic = new Dictionary<ModuleEnum, bool>();
    /// <summary>
    /// 是否 添加 Loading界面
    /// </summary>
    private static Dictionary<ModuleEnum, bool> isAddLoadingDic = new Dictionary<ModuleEnum, bool>();

    /// <summary>
    /// 是否应该显示，这个用来处理界面 边显示，边点击 关闭时的处理
    /// </summary>
    private static Dictionary<ModuleEnum, bool> isShowOrHideDic = new Dictionary<ModuleEnum, bool>();

    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    /// <summary>
    /// Reads moduleShowingList, unlike AnyModuleOpen and ModuleCount, which read moduleDictionary.
    /// The two can differ, since Hide drops a type from the list but keeps it registered.
    /// </summary>
    public static bool IsHavaModuleShowing
    {
        get
        {
            return moduleShowingList.Count > 0;
        }
    }

    public static void AddDelayPanel(ModuleEnum me, object data = null, bool isHideOther = false, bool isAddLoading = true)
    {
        // A type is queued at most once; later calls with other data or flags are ignored until
        // showDelayPanelNow clears the queue.
        if (!delayPanel.Contains(me))
        {
            delayPanel.Add(me);
            delayPanelDic.Add(me, data);
            isHideOtherDic.Add(me, isHideOther);
            isAddLoadingDic.Add(me, isAddLoading);
        }
    }

    public static void AddDelayReward(string reward)
    {
        delayReward.Add(reward);
    }

    /// <summary>
    /// 添加到Hash中
    /// </summary>
    /// <param name="type"></param>
    /// <param name="module"></param>
    public static void AddModule2Dict(ModuleEnum type, AppModule module)
    {
        // For modules created outside Show; an already registered type is left as it is and no
        // event is raised.
        if (!moduleDictionary.ContainsKey(type))
        {
            moduleDictionary.Add(type, module);
            if (hideEvent)
            {
                DispathcEvent(new ModuleEvent("show",type));
            }
        }
    }

    /// <summary>
    /// Returns the live list, so a caller's changes affect the queue.
    /// </summary>
    public static List<ModuleEnum> DelayPanel
    {
        get { return delayPanel; }
    }

    /// <summary>
    /// Each read moves the counter up by 100, so two reads never return the same value.
    /// </summary>
    public static int BottomDepth
    {
        get
        {
            _bottomDepth += 100;
            return _bottomDepth;
        }
    }

    public static int MiddleDepth
    {
        get
        {
            _middleDepth += 100;
            return _middleDepth;
        }
    }

    public static int TopDepth
    {
        get
        {
            _topDepth += 100;
            return _topDepth;
        }
    }

    public static int GuideDepth
    {
        get
        {
            _guideDepth += 100;
            return _guideDepth;
        }
    }

    public static int AlertDepth
    {
        get
        {
            _alertDepth += 100;
            return _alertDepth;
        }
    }
    public static int SuperDepth
    {
        get
        {
            _superDepth += 100;
            return _superDepth;
        }
    }
    
    /// <summary>
    /// True while any module is registered, including hidden ones that were never removed.
    /// </summary>
    public static bool AnyModuleOpen
    {
        get { return moduleDictionary.Count > 0; }
    }

    /// <summary>
    /// 获取当前打开的界面数量
    /// </summary>
    /// <returns></returns>
    public static int ModuleCount
    {
        get
        {
            return moduleDictionary.Count;
        }
    }

    /// 获取当前字典列表
    /// <returns></returns>
    public static Dictionary<ModuleEnum, AppModule> GetModuleDictionary
    {
        // Hands out the dictionary itself, not a copy.
        get
        {
            return moduleDictionary;
        }
    }

    /// <summary>
    /// 获取或取显示模块
    /// </summary>
    /// <returns></returns>
    public static AppModule GetModuleByType(ModuleEnum type)
    {
        // Returns null for an unregistered type, and also for an entry whose component is null.
        if (moduleDictionary.ContainsKey(type))
        {
            AppModule module = moduleDictionary[type];
            return module;
        }
        else
        {
            return null;
        }
    }

    #endregion

    /// <summary>
    /// 加载带UILayer的UI界面
    /// </summary>
    /// <param name="name"></param>
    public static void Show(string name, object data = null, bool hideOther = true, bool isAddLoading = true)
    {
        // The loading alarm is hidden in the load callback.
        if (isAddLoading)
        {
            LoadingAlert.ShowAlarm(string.Empty,false,1,true);
        }

        // In the BATTLE scene other modules are never hidden, whatever hideOther says.
        if (hideOther && SceneManager.Instance.SceneType == SceneEnum.BATTLE)
        {
            hideOther = false;
        }
        if (hideOther)
        {
            hideEvent = false;
            HideAll();
            hideEvent = true;
        }
        // An empty name still runs the hiding step above before returning.
        if (string.IsNullOrEmpty(name)) { return; }

        Main.Instance.StartLoad(name, (GameObject go, string nameTag) => 
        {
            //第二步加载需要生成资源初始化的信息
            LoadingAlert.HideAlarm();
            string mname = string.Empty;
            // The lua file name and object name are the parts after the first underscore joined
            // together; e.g. "UI_HERO_LIST" gives "HEROLIST" and runs "logic/HEROLIST".
            string[] mStrLst = name.Split('_');
            for (int i = 1; i < mStrLst.Length; i += 1)
            {
                mname += mStrLst[i];
            }
            go.name = mname;

            ioo.gameManager.uluaMgr.DoFile("logic/" + mname); //加载lua文件

            AppModule module = go.AddComponent<BaseLua>();
            SetAppModuleDepth(module);
            // Lua modules always use the top render queue, offset by the count of registered C#
            // modules.
            SetAppModuleRenderQueue(module, TOP_RENDER_QUEUE);

            module.name = mname;
            module.TypeOfLuaModule = name;

            module.Show(data);
            if (Global.IsDebug)
            {
                Debug.Log("uluaMgr DoFile " + mname);
            }

            // Registered after Show(data); Remove(type, typeOfLuaModule) takes it out again.
            luaModuleDictionary.Add(name, module);
        });
    }

    public static void Show(ModuleEnum type, object data = null, bool hideOther = true, bool isSetAppModuleRenderQueue = false, bool isAddLoading = true)
    {
        // Marked as showing before any loading, so CheckModuleIsShow returns true at once.
        if (!moduleShowingList.Contains(type))
        {
            moduleShowingList.Add(type);
        }

        if (isAddLoading)
        {
            LoadingAlert.ShowAlarm(string.Empty,false,1,true);
        }

        if (hideOther && SceneManager.Instance.SceneType == SceneEnum.BATTLE)
        {
            hideOther = false;
        }
        if (hideOther)
        {
            hideEvent = false;
            HideAll();
            hideEvent = true;
        }

        // UI_NONE stops here, after the hiding step.
        if (type == ModuleEnum.UI_NONE)
        {
            return;
        }
        //处理Cache
        if (!cacheModuleDictionary.ContainsKey(type))
        {
            // Loads only when the type is neither cached nor registered with a live component;
            // otherwise the private Show reuses the existing module and go is null.
            if (!moduleDictionary.ContainsKey(type) || moduleDictionary[type] == null)
            {
                // Bundled prefabs load asynchronously. The flag set below stays true while the
                // show is still wanted, and HideAll, Clear or Remove clear it if the module is
                // closed first.
                if (Main.Instance.CheckResInBundleDict(type.ToString()))
                {//加载进来的资源
                    if (isShowOrHideDic.ContainsKey(type))
                    {
                        isShowOrHideDic[type] = true;
                    }
                    else
                    {
                        isShowOrHideDic.Add(type, true);
                    }
                    Main.Instance.StartLoad(type.ToString(), (GameObject go, string nameTag) => {
                        //proto 中 用到了上一界面通知下一界面 要马上通知，不能做 延迟
                        Debug.Log("Show1 " + type.ToString() + " nameTag " + nameTag);
                        // A close before the load finished leaves the flag false or missing, so
                        // the new object is hidden and destroyed instead of shown.
                        if (isShowOrHideDic.ContainsKey(type) && isShowOrHideDic[type])
                        {
                            Debug.Log("Show2 " + go);
                            TextureLoader.SetUISpriteAndLabel(go.transform, type.ToString());
                            PreloadGrid(type, go, data, isSetAppModuleRenderQueue);
                        }
                        else
                        {
                            LoadingAlert.HideAlarm();
                            var m = go.GetComponent<AppModule>();
                            if (m != null) 
                            {
                                m.Hide();
                            }           
                            GameObject.Destroy(go);
                        }
                    });
                }
                else
                {
                    // Prefabs not in a bundle come from Resources: FixedModule first, and Module
                    // as the fallback only when Global.IsDebug is set.
                    string path = "FixedModule/Prefabs/" + type.ToString();
                    UnityEngine.Object obj = Resources.Load(path);
                    if (obj == null && Global.IsDebug)
                    {
                        path = "Module/Prefabs/" + type.ToString();
                        obj = Resources.Load(path);
                    }
                    GameObject go = (GameObject)GameObject.Instantiate(obj);

                    Show(type, go, data, isSetAppModuleRenderQueue);
                }
            }
            else
            {
                Show(type, null, data, isSetAppModuleRenderQueue);
            }
        }
        else
        {
            Show(type, null, data, isSetAppModuleRenderQueue);
        }
    }

    private static void PreloadGrid(ModuleEnum type, GameObject go, object data = null, bool isSetAppModuleRenderQueue = false)
    {
        //预加载Grid的过程中，有可能该界面被关闭了，该加载怎么办呢？
        //做一个标志位，当Hide时，做一个标识

        if (SingletonInstance<ModuleGridPreloadXml>.Instance.modulePreloadGridMap.ContainsKey(type.ToString()))
        {
            // Listed grid bundles are loaded and added to the cache bundles before the module is
            // shown; with an empty list or no entry the module is shown directly.
            ModulePreloadGridConf conf = SingletonInstance<ModuleGridPreloadXml>.Instance.modulePreloadGridMap[type.ToString()];
            if (conf.preloadGridList.Length > 0)
            {
                int totalNeedLoadGridCount = conf.preloadGridList.Length;
                // Shared by all the load callbacks below through the closure; e.g. with 3 grids,
                // the callback that raises it to 3 does the show or the discard, whatever order
                // the loads finish in.
                int currentLoadedGridCount = 0;
                for (int i = 0; i < conf.preloadGridList.Length; ++i)
                {
                    string gridName = conf.preloadGridList[i];
                    Main.Instance.StartCoroutine(Main.Instance.StartLoadAB(gridName, (arg1, arg2) =>
                    {
                        currentLoadedGridCount += 1;
                        Main.Instance.AddCacheBundle(gridName);
                        if (currentLoadedGridCount >= totalNeedLoadGridCount)
                        {
                            // Checked again because the module may have been closed while the
                            // grids loaded.
                            if (isShowOrHideDic.ContainsKey(type) && isShowOrHideDic[type])
                            {
                                Show(type, go, data, isSetAppModuleRenderQueue);
                            }
                            else
                            {
                                LoadingAlert.HideAlarm();
                                //在 当前帧不会真正地清除掉
                                GameObject.Destroy(go);

                                // Destroys only the object passed to the last callback; the
                                // earlier grids stay in the cache bundles.
                                if (arg1 != null && arg1.mainAsset != null)
                                    GameObject.Destroy(arg1);
                            }
                        }
                    }));
                }
            }
            else
            {
                Show(type, go, data, isSetAppModuleRenderQueue);
            }
        }
        else
        {
            Show(type, go, data, isSetAppModuleRenderQueue);
        }
    }

    private static void Show(ModuleEnum type, GameObject go, object data = null, bool isSetAppModuleRenderQueue = false)
    {
        LoadingAlert.HideAlarm();

        AppModule appModule;
        // A registered type whose entry is null is re-registered with the component from go; a
        // non-null entry is reused and go is ignored.
        if (moduleDictionary.ContainsKey(type))
        {
            appModule = moduleDictionary[type];
            if (appModule == null)
            {
                moduleDictionary.Remove(type);
                appModule = go.GetComponent<AppModule>();
                moduleDictionary.Add(type, appModule);
            }
        }
        else if (cacheModuleDictionary.ContainsKey(type))//使用缓存
        {
            appModule = cacheModuleDictionary[type];
            appModule.gameObject.SetActive(true);            
            // A cached module is reactivated and put back under the current scene's UILayer, then
            // moved from the cache into moduleDictionary.
            appModule.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
            cacheModuleList.Remove(type);
            cacheModuleDictionary.Remove(type);
            moduleDictionary.Add(type, appModule);
            
        }
        else
        {
            appModule = go.GetComponent<AppModule>();

            moduleDictionary.Add(type, appModule);
        }

        // Depth is reassigned on every show, so a re-shown module moves above modules shown
        // earlier.
        SetAppModuleDepth(appModule);
        // Render queues are rebased here only when the caller asks; otherwise the prefab's own
        // values stay.
        if (isSetAppModuleRenderQueue)
        {
            SetAppModuleRenderQueue(appModule, MIDDLE_RENDER_QUEUE);
        }

        appModule.Type = type;

        appModule.Show(data);

        // Raised on every show, re-shows included, regardless of hideEvent.
        DispathcEvent(new ModuleEvent("show",type));
    }

    private static void SetAppModuleDepth(AppModule appModule)
    {
        // All panels share one MiddleDepth read as their base; e.g. child depths [5, 2, 9] sort to
        // [2, 5, 9] and, with base 100300, become 100300, 100301, 100302, keeping their order.
        List<UIPanel> panelList = CommonUtil.GetComponentsInChildren<UIPanel>(appModule.transform);
        panelList.Sort(SortPanel);

        int dep = MiddleDepth;
        for (int j = 0; j < panelList.Count; j++)
        {
            var item = panelList[j];
            item.alpha = 1;
            item.depth = dep + j;
        }
    }

    public static void SetAppModuleRenderQueue(ModuleEnum type, int startingRenderQueue)
    {
        AppModule appModule = GetModuleByType(type);
        if (appModule != null)
        {
            SetAppModuleRenderQueue(appModule, startingRenderQueue);
        }     
    }

    public static void SetAppModuleRenderQueue(AppModule appModule, int startingRenderQueue)
    {
        // The offset grows with the number of registered modules; e.g. 3 registered with
        // TOP_RENDER_QUEUE gives a start of 4500 + 300 = 4800.
        int panelCount = moduleDictionary.Values.Count;
        int payenlCountOffset = panelCount * 100;
        SetAppModuleRenderQueue(appModule.gameObject, startingRenderQueue + payenlCountOffset);
    }

    /// <summary>
    /// 重置AppMoudle的renderQueue
    /// </summary>
    /// <param name="appModule"></param>
    public static void SetAppModuleRenderQueue(GameObject appModule, int startingRenderQueue)
    {
        List<UIPanel> panelList = CommonUtil.GetComponentsInChildren<UIPanel>(appModule.transform);
        // Panels are taken in order of their current startingRenderQueue, so their relative order
        // survives the rebase.
        panelList.Sort(CompareRenderQueue);

        int count = panelList.Count;

        int preRenderQueue = -1;

        int offset = 0;
        for (int j = 0; j < count; j++)
        {
            var panel = panelList[j];
            // Keeps the gap to the previous panel's old value. The first panel, or a panel after
            // one whose old value was not above zero, gets no gap. E.g. old values [3000, 3002,
            // 3010] with start 4800 become 4800, 4802, 4810.
            if (preRenderQueue > 0)
            {
                //上一个是0，表示新加的panel      
                offset = (panel.startingRenderQueue - preRenderQueue);
            }
            else
            {
                offset = 0;
            }

            //preRenderQueue 上个panel
            preRenderQueue = panel.startingRenderQueue;

            // StartAt makes NGUI use startingRenderQueue as given.
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = offset + startingRenderQueue;
            //下个panel的
            startingRenderQueue = panel.startingRenderQueue;

            // Particles under the panel get queues just above it: the first one start + 1, the
            // next start + 2, and so on.
            List<NguiParticle> particleList = CommonUtil.GetComponentsInChildren<NguiParticle>(panel.transform);
            for (int num = 0; num < particleList.Count; num++)
            {
                var effect = particleList[num];
                effect.RenderQueue = panel.startingRenderQueue + num + 1;
            }
        }
    }

    private static int CompareRenderQueue(UIPanel panel1, UIPanel panel2)
    {
        // Sorts ascending by startingRenderQueue.
        return panel1.startingRenderQueue - panel2.startingRenderQueue;
    }

    /// <summary>
    /// 获得引导Mask
    /// </summary>
    /// <returns></returns>
    public static AppModule GetGuideMask()
    {
        // The guide mask is loaded synchronously and is not registered in moduleDictionary. Its
        // root panel gets the guide depth band, and it gets the top render queue plus the usual
        // module offset.
        GameObject go = Main.Instance.StartLoadGrid("UI_GUIDE_MASK");
        AppModule guideMask = go.GetComponent<AppModule>();
        UIPanel panel = guideMask.gameObject.GetComponent<UIPanel>();
        panel.depth = GuideDepth;
        SetAppModuleRenderQueue(guideMask, TOP_RENDER_QUEUE);
        return guideMask;
    }

    /// <summary>
    /// 根据界面类型隐藏界面
    /// </summary>
    /// <param name="type"></param>
    public static void Hide(ModuleEnum type)
    {
        // Hiding leaves the module in moduleDictionary, since only Remove unregisters it; missing
        // or null entries are ignored.
        if (moduleDictionary.ContainsKey(type))
        {
            AppModule appModule = moduleDictionary[type];
            if (appModule != null)
            {
                appModule.Hide();
                moduleShowingList.Remove(type);
            }
        }
    }

    /// <summary>
    /// 隐藏所有界面
    /// </summary>
    public static void HideAll()
    {
        // Clearing the flags first makes every pending asynchronous load discard its object when
        // it arrives.
        isShowOrHideDic.Clear();

        // Iterates over a copy so the dictionaries can change while modules hide; modules with
        // IsHideSelf false, and UI_LOGIN_FIRST, stay open.
        foreach (AppModule appModule in moduleDictionary.Values.ToList())
        {
            if (appModule != null && appModule.IsHideSelf && appModule.Type != ModuleEnum.UI_LOGIN_FIRST)
            {
                appModule.Hide();
                moduleShowingList.Remove(appModule.Type);
            }
        }

        foreach (AppModule appModule in luaModuleDictionary.Values.ToList())
        {
            if (appModule != null && appModule.IsHideSelf && appModule.Type != ModuleEnum.UI_LOGIN_FIRST)
            {
                appModule.Hide();
                moduleShowingList.Remove(appModule.Type);
            }
        }
    }

    public static void Clear()
    {
        // Only clears the showing list and the pending-load flags; registered modules, the cache
        // and the delay queue are untouched.
        moduleShowingList.Clear();
        isShowOrHideDic.Clear();
    }

    /// <summary>
    /// Same as Remove(type), but it also releases the preloaded grid bundles and falls back to the
    /// lua dictionary when the type is not registered.
    /// </summary>
    public static void Remove(ModuleEnum type , string typeOfLuaModule)
    {
        if (moduleShowingList.Contains(type))
        {
            moduleShowingList.Remove(type);
        }

        if (isShowOrHideDic.ContainsKey(type))
        {
            isShowOrHideDic.Remove(type);
        }

        if (moduleDictionary.ContainsKey(type))
        {
            AppModule appModule = moduleDictionary[type];
            // A cached module keeps its GameObject and is still taken out of moduleDictionary
            // below; Dictionary.Add throws if the type is already cached.
            if (appModule.IsNeedCache)
            {
                appModule.startCacheTime = Time.time;
                cacheModuleList.Add(type);
                cacheModuleDictionary.Add(type, appModule);
            }
            moduleDictionary.Remove(type);
            if (hideEvent)
            {
                DispathcEvent(new ModuleEvent("hide", type));
            }

            //移除缓存的资源
            if (SingletonInstance<ModuleGridPreloadXml>.Instance.modulePreloadGridMap.ContainsKey(type.ToString()))
            {
                // Releases every grid that PreloadGrid loaded for this type.
                ModulePreloadGridConf conf = SingletonInstance<ModuleGridPreloadXml>.Instance.modulePreloadGridMap[type.ToString()];
                if (conf != null)
                {
                    for (int i = 0; i < conf.preloadGridList.Length; ++i)
                    {
                        string gridName = conf.preloadGridList[i];
                        Main.Instance.RemoveCacheBundle(gridName);
                    }
                }
            }
        }
        else if (luaModuleDictionary.ContainsKey(typeOfLuaModule))
        {
            luaModuleDictionary.Remove(typeOfLuaModule);
        }
    }

    /// <summary>
    /// Unlike the overload above, this leaves the preloaded grid bundles in the cache and never
    /// touches luaModuleDictionary.
    /// </summary>
    public static void Remove(ModuleEnum type)
    {
        if (moduleShowingList.Contains(type))
        {
            moduleShowingList.Remove(type);
        }

        if (isShowOrHideDic.ContainsKey(type))
        {
            isShowOrHideDic.Remove(type);
        }

        if (moduleDictionary.ContainsKey(type))
        {
            AppModule appModule = moduleDictionary[type];
            if (appModule.IsNeedCache)
            {

                appModule.startCacheTime = Time.time;
                cacheModuleList.Add(type);
                cacheModuleDictionary.Add(type, appModule);
            }
            moduleDictionary.Remove(type);
            if (hideEvent)
            {
                DispathcEvent(new ModuleEvent("hide", type));
            }      
        }
    }

    /// <summary>
    /// Ascending by depth; used by SetAppModuleDepth.
    /// </summary>
    private static int SortPanel(UIPanel panel_1, UIPanel panel_2)
    {
        if (panel_1.depth < panel_2.depth)
        {
            return -1;
        }
        else if (panel_1.depth > panel_2.depth)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 切到主场景的时候检测是否显示
    /// </summary>
    public static void showDelayPanelNow()
    {
        // Outside CITY nothing happens and the queues stay for a later call.
        if (SceneManager.Instance.SceneType == SceneEnum.CITY)
        {
            // Reversing in place makes the most recently queued panel show first.
            delayPanel.Reverse();//交换上下位置
            for (int i = 0; i < delayPanel.Count; i++)
            {
                ModuleEnum me = delayPanel[i];
                // Some types are not opened with Show but are handed to FastHelpManager or an
                // Alert; they are still removed from the queue below.
                if (me == ModuleEnum.UI_Change_Strong)
                {
                    // Shown only when the map's processType is 0.
                    if(SceneManager.Instance.MapConf.processType == 0)
                        FastHelpManager.Instance.showChangeStrong();
                }
                else if (me == ModuleEnum.UI_Fast_help)
                {
                    if (SceneManager.Instance.Scene != null && SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.processType == 0)
                    {
                        Dictionary<int, FastHelpData> dic = FastHelpManager.Instance.getDict();
                        List<KeyValuePair<int, FastHelpData>> list = new List<KeyValuePair<int, FastHelpData>>(dic);

                        for (int j = 0; j < list.Count; j++)
                        {
                            FastHelpManager.Instance.showTipsOnScreenIntimate(list[j].Value);
                        }
                    }
                    else
                    {
                        FastHelpManager.Instance.clear();
                    }
                }
                else if (me == ModuleEnum.UI_CAMP_TIME_COME)
                {
                    Alert.Show(LanguageXml.GetLanguage("是否要进入战场，点击取消，将失去本次战斗资格！"), CampWarManager.Instance.ApplyEnterWar);
                }
                else if (me == ModuleEnum.UI_YOULINGSHANZHUANG || me == ModuleEnum.UI_FUBEN || me == ModuleEnum.UI_HERO_FUBEN || me == ModuleEnum.UI_HappyForest || me == ModuleEnum.UI_GANG_TRIAL_PANEL || me == ModuleEnum.UI_LEVEL_UP_PANEL)
                {
                    // While a function guide runs, these types are skipped, and since the queue is
                    // cleared below they are dropped.
                    if (!GuideManager.Instance.isFuncGuideRuning)
                    {
                        // Restores the data and flags saved by AddDelayPanel; render queues are
                        // not rebased.
                        Show(me, delayPanelDic.ContainsKey(me) ? delayPanelDic[me] : null, isHideOtherDic[me], false, isAddLoadingDic[me]);
                    }
                }
                else
                {
                    Show(me, delayPanelDic.ContainsKey(me) ? delayPanelDic[me] : null, isHideOtherDic[me], false, isAddLoadingDic[me]);
                }
            }

            delayPanel.Clear();
            delayPanelDic.Clear();
            isHideOtherDic.Clear();
            isAddLoadingDic.Clear();

            // Drains the rewards first-in, first-out.
            while (delayReward.Count > 0)
            {
                string s = delayReward[0];
                delayReward.RemoveAt(0);
                PopGetItem.ShowPopItem(s);
            }
        }
    }

    public static void showDelayPanel()
    {
        // Same as showDelayPanelNow.
        showDelayPanelNow();
    }
    
    #region module Event
    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    /// <summary>
    /// Listeners receive "show" and "hide" ModuleEvents carrying the module type.
    /// </summary>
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

    #endregion
}
