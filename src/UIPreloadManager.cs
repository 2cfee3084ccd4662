/*
 * Preloads the main UI at startup and reports progress as a fraction through Progress. Setup fills
 * the name lists, sets the total to their combined length and starts StartLoadUI on Main's
 * coroutine runner. That coroutine sets up five panels one after another, waiting a frame at a
 * time for each to report completion, and then hands off to LoadNextGrid. LoadNextGrid loads the
 * asset bundles one at a time, each finished load starting the next. IsLoadComplete becomes true
 * after the last bundle, or right after the panels if no bundles remain.
 */
using System.Collections;
using UnityEngine;

public class UIPreloadManager : SingletonInstance<UIPreloadManager>
{
    private float currentLoaded;
    /// <summary>
    /// Starts at 1 so Progress reads 0 before Setup runs instead of dividing 0 by 0.
    /// </summary>
    private float totalNeedLoad = 1;

    private string[] preloadBundleList;

    /// <summary>
    /// Only its length is read, to build the total. StartLoadUI sets up the panels by name, so the
    /// two must list the same five.
    /// </summary>
    private string[] preloadToolBarList;

    public float Progress
    {
        get
        {
            return currentLoaded / totalNeedLoad;
        }
    }
    private bool isLoadComplete;

    public bool IsLoadComplete
    {
        get
        {
            return isLoadComplete;
        }
        set
        {
            isLoadComplete = value;
        }
    }
    public void Setup()
    {
        isLoadComplete = false;
                
        preloadBundleList = new string[] 
        {
            "ItemGrid",
            "SkillGrid",
            "HeroGrid",
            "UI_CONNECT_ALARM", //loading
            "UI_GUIDE_MASK",
            "UI_GUIDE_NEW_ARROW",
            "Joystick", //摇杆
            "UI_FIGHT_VS_PANEL",
            "CampResItem",

            //社交window
            "EquipGrid", //FriendHelperGrid
            "UI_VOICE_RECORD_ICON",

            //副本挑战
            "FubenResItem",

            //摇钱树
            "MoneyTreePop",

            //登陆界面
            "UI_LOGIN_FIRST",

            //极品装备，仪式感，
            "UI_COMMON_LABEL", 

            //拾取界面
            "PopGetItems",
            "TaskUIItem",
        };

        preloadToolBarList = new string[] 
        {
            //主菜单
            "MainMenu",
        
            //主界面底部功能栏
            "ToolBar",

            //主界面上面 显示头像，等级的栏目
            "MainHeroHead",

            //主界面左边 显示任务，组队的栏目
            "MainTaskAndTeam", 

            //主界面（副本内）说话框
            "ChatInToolBar",
        };

		currentLoaded = 0;
        // With 17 bundles and 5 panels, the total is 22 steps, and Progress reaches 1 when all
        // have finished.
        totalNeedLoad = preloadBundleList.Length + preloadToolBarList.Length;

        Main.Instance.StartCoroutine(StartLoadUI());
    }

    IEnumerator StartLoadUI()
    {
        // Waits one frame before starting the first panel.
        yield return null;

        bool isReady = false;
        MainMenu.Setup();
        currentLoaded = 0;//从头加载进度条
        do
        {
            // Polls the panel's flag once per frame, and the next panel starts only after this one
            // reports completion.
            isReady = MainMenu.isLoadComplete;
            yield return null;
        }
        while (!isReady);
        ++currentLoaded;

        isReady = false;
        Toolbar.Setup();
        do
        {
            isReady = Toolbar.isLoadComplete;
            yield return null;
        }
        while (!isReady);
        ++currentLoaded;

        isReady = false;
        MainHeroHead.Setup();
        do
        {
            isReady = MainHeroHead.isLoadComplete;
            yield return null;
        }
        while (!isReady);
        ++currentLoaded;

        isReady = false;
        MainTaskAndTeam.Setup();
        do
        {
            isReady = MainTaskAndTeam.isLoadComplete;
            yield return null;
        }
        while (!isReady);
        ++currentLoaded;

        isReady = false;
        ChatInToolBar.Setup();
        do
        {
            isReady = ChatInToolBar.isLoadComplete;
            yield return null;
        }
        while (!isReady);
        ++currentLoaded;

        // Moves from panels to bundles; from here on, the chain continues through load callbacks
        // rather than this coroutine.
        if (gridIndex < preloadBundleList.Length)
        {
            LoadNextGrid();
        }
        else
        {
            isLoadComplete = true;
        }
    }

    private int gridIndex = 0;
    void LoadNextGrid()
    {
        var bundleName = preloadBundleList[gridIndex];
        // The two-argument overload is passed as the completion callback. gridIndex is advanced
        // after the load starts, so the callback checks the index of the next bundle.
        Main.Instance.StartCoroutine(Main.Instance.StartLoadAB(bundleName, LoadNextGrid));

        ++gridIndex;
    }

    void LoadNextGrid(AssetBundle arg1, string arg2)
    {
        // Each finished bundle adds one step and registers its name with Main's cache before the
        // next load starts.
        ++currentLoaded;

        Main.Instance.AddCacheBundle(arg2);

        if (gridIndex < preloadBundleList.Length)
        {
            LoadNextGrid();
        }
        else
        {
            isLoadComplete = true;
        }
        
    }
}
