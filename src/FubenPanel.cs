/*
 * Drives a two-tab map screen of chapters and stages: a PU_TONG row and a JING_YING row, each a
 * horizontally scrollable root holding chapter grids, with the open chapter's stage grids inserted
 * after it. OnShow hides the panel and asks FubenManager for data, and the one-shot "update"
 * handler OnUpdate then builds the chapters (CreateZhangjie), the stages (CreateFuben), the x
 * layout (LayoutContent) and the scroll position (LayoutRoot). Chapter clicks close or open a
 * chapter with 0.4 s tweens chained through Invoke, and the isTweening flag, cleared in Update,
 * blocks drags and further clicks meanwhile. EnterFuben stores the current tab and chapter in the
 * static autoData, which the static scene-load listener uses to reopen the panel after returning
 * from a scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 副本面板
/// </summary>
public class FubenPanel : AppModule
{
    //章节宽度
    private const float ZHANGJIE_WIDTH = 380;
    //副本宽度
    private const float FUBEN_WIDTH = 320;
    //引导索引
    private const int GUIDE_ID = 31;

    //普通面板相对象
    private Transform pt;
    /// <summary>
    /// Scrolled container for the PU_TONG chapter and stage grids; drags and chapter clicks move
    /// its local x, always through CheckPos or capped to the same right bound.
    /// </summary>
    private Transform ptRoot;

    //精英面板相对象
    private Transform jy;
    /// <summary>
    /// Scrolled container for the JING_YING chapter and stage grids, handled like ptRoot.
    /// </summary>
    private Transform jyRoot;
    /// <summary>
    /// Node holding the JING_YING reward box; jyDropGrid is looked up under it.
    /// </summary>
    private Transform jyBonus;

    /// <summary>
    /// 普通章节列表
    /// </summary>
    private List<Transform> ptZhangjieList;
    /// <summary>
    /// 普通副本列表
    /// </summary>
    private List<Transform> ptFubenList;

    /// <summary>
    /// 精英章节列表
    /// </summary>
    private List<Transform> jyZhangjieList;
    /// <summary>
    /// 精英副本列表
    /// </summary>
    private List<Transform> jyFubenList;

    /// <summary>
    /// 普通章节信息列表
    /// </summary>
    private List<FubenChapterInfo> ptZhangjieInfoList;

    /// <summary>
    /// 精英章节信息列表
    /// </summary>
    private List<FubenChapterInfo> jyZhangjieInfoList;

    /// <summary>
    /// 当前副本类型
    /// </summary>
    private FubenEnum currentType;

    /// <summary>
    /// Id of the PU_TONG chapter whose stages are expanded; 0 means no chapter is open, and
    /// LayoutContent, CreateFuben and the click handlers all compare chapter ids against it.
    /// </summary>
    private int ptZhangjieID;

    /// <summary>
    /// Id of the expanded JING_YING chapter, 0 when none; used like ptZhangjieID.
    /// </summary>
    private int jyZhangjieID;

    /// <summary>
    /// Layout width of the PU_TONG row, recomputed by LayoutContent, OpenChapter and CloseChapter
    /// and read by CheckPos and the click handlers for the left scroll bound.
    /// </summary>
    private float ptTotalWidth;

    /// <summary>
    /// Layout width of the JING_YING row, maintained like ptTotalWidth.
    /// </summary>
    private float jyTotalWidth;

    /// <summary>
    /// Open request taken from the module data in OnShow; when null, OnUpdate falls back to
    /// DefaultOpen.
    /// </summary>
    private FubenPanelData openData;

    /// <summary>
    /// Screen width in UI units for a 1080-unit-high reference, set in OnShow; all scroll bounds
    /// are derived from it.
    /// </summary>
    private float targetWidth;

    /// <summary>
    /// Lock that makes drags and chapter clicks return early; set by the chapter click handlers and
    /// cleared by Update once tweenDurationTime has passed since tweenStartTime.
    /// </summary>
    private bool isTweening;

    /// <summary>
    /// Time.time when the current lock began.
    /// </summary>
    private float tweenStartTime;

    /// <summary>
    /// Length of the current lock: 0.4 s for a single tween step, 0.8 s when two 0.4 s steps are
    /// chained with Invoke.
    /// </summary>
    private float tweenDurationTime;

    /// <summary>
    /// 普通副本宝箱
    /// </summary>
    private FubenRewardBox ptFubenRewardBox;

    /// <summary>
    /// 精英副本宝箱
    /// </summary>
    private FubenRewardBox jyFubenRewardBox;

    //界面深度 
    private int depth;

    /// <summary>
    /// Guide marker added to the JING_YING tab button in OnAwake; ChangeType marks it clicked when
    /// that tab opens.
    /// </summary>
    private GuideInfo jytabGuideInfo;

    /// <summary>
    /// Cached tab button; ChangeType toggles it so that only the unselected tab's button is active.
    /// </summary>
    Transform jyBtnTransform;

    /// <summary>
    /// Grid under jyBonus that OnJyBonusClick refills with one first-clear bonus item per stage of
    /// the clicked chapter.
    /// </summary>
    private UIGrid jyDropGrid;

    //精英副本引导
    private GuideInfo jyFubenGuideInfo;

    //普通副本引导
    private GuideInfo ptFubenGuideInfo;

    //副本进度光特效
    private NguiParticle slectParticle;

    //精英界面副本进度光特效
    private NguiParticle slectJyParticle;

    /// <summary>
    /// Write-only switch read by OnSceneComplete: when true, the next non-battle scene load with a
    /// pending CmdListener_6205 result reopens this panel using autoData.
    /// </summary>
    public static bool AutoShow
    {
        set
        {
            autoShow = value;
        }
    }
    /// <summary>
    /// Static, so the scene-load listener is registered once per process, not once per panel
    /// instance.
    /// </summary>
    static bool hasSetup = false;
    /// <summary>
    /// Reset to false by OnSceneComplete once it has acted, so the panel reopens at most once per
    /// set.
    /// </summary>
    static bool autoShow = false;
    /// <summary>
    /// Shared open request filled by EnterFuben with the current tab and chapter; OnSceneComplete
    /// passes it to ModuleManager so the panel reopens where the player left.
    /// </summary>
    static FubenPanelData autoData = new FubenPanelData();
    /// <summary>
    /// Called from OnAwake; the hasSetup check keeps a recreated panel from adding a second
    /// OnSceneComplete listener.
    /// </summary>
    static void AddListener()
    {
        if (hasSetup == false)
        {
            hasSetup = true;
            SceneManager.Instance.AddEventListener("SceneEvent_LoadComplete", OnSceneComplete);
        }
    }
    /// <summary>
    /// Runs after every scene load. When autoShow is off it only shows a pending JING_YING result;
    /// otherwise it waits for a scene that is not BATTLE and a non-null cmd6205, then clears
    /// autoShow and queues this panel unless isFirstPassJy is set, and calls ShowJyFubenResult in
    /// both cases.
    /// </summary>
    static void OnSceneComplete(BaseEvent e)
    {
        if (autoShow == false)
        {
            ShowJyFubenResult();
            return;
        }

        // In a BATTLE scene nothing happens and autoShow stays set, so the next non-battle load
        // still reopens the panel.
        if (SceneManager.Instance.SceneType != SceneEnum.BATTLE)
        {
            if (CmdListener_6205.cmd6205 != null)
            {
                autoShow = false;
                // On a first JING_YING pass only the result panel is queued, not this panel.
                if (!CmdListener_6205.cmd6205.isFirstPassJy)
                {
                    ModuleManager.AddDelayPanel(ModuleEnum.UI_FUBEN, autoData, false, true);
                }
                ShowJyFubenResult();
            }
        }
    }

    /// <summary>
    /// 进入精英副本，显示封魔碑界面
    /// </summary>
    static void ShowJyFubenResult()
    {
        // Setting cmd6205 to null at the end consumes the result, so each stored result triggers
        // the result panel at most once.
        if (CmdListener_6205.cmd6205 != null)
        {
            if (CmdListener_6205.cmd6205.isFirstPassJy)
            {
                ModuleManager.AddDelayPanel(ModuleEnum.UI_JINGYING_FUBEN_RESULT_PANEL, CmdListener_6205.cmd6205.FubenID, false, true);
            }

            CmdListener_6205.cmd6205 = null;
        }
    }

    /// <summary>
    /// Releases the tween lock purely by elapsed time; the tweens and Invoke callbacks themselves
    /// never clear isTweening.
    /// </summary>
    public void Update()
    {
        //是否在缓动(避免面板出错)
        if (isTweening && UnityEngine.Time.time - tweenStartTime > tweenDurationTime)
        {
            isTweening = false;
        }
    }
    protected override void OnAwake()
    {
        // Flags read by the AppModule base; their effects are defined there.
        isTryGC = true;
        isStopTracking = isHidePlayerWhenShow = true;

        // The close button calls Hide, which leads to OnHide removing the FubenManager listeners.
        CloseButton.AddCloseButton(transform, Hide);

        //初始化工具
        pt = transform.Find("pt");
        // Both rows and their reward-box nodes are looked up by fixed child paths, so renaming
        // those children in the prefab breaks these lookups.
        ptRoot = transform.Find("pt/ptRoot");

        jy = transform.Find("jy");
        jyRoot = transform.Find("jy/jyRoot");
        jyBonus = transform.Find("jy/jyBonus");

        jyBtnTransform = transform.Find("topContainer/jyBtn");
        // Guide marker for the JING_YING tab; its transform field is pointed at the button itself.
        jytabGuideInfo = jyBtnTransform.gameObject.AddComponent<GuideInfo>();
        jytabGuideInfo.id = 5301;

        jytabGuideInfo.transform = jyBtnTransform.gameObject.transform;

        jyDropGrid = CommonUtil.GetComponent<UIGrid>(jyBonus, "dropPanel/dropGrid");

        ptZhangjieList = new List<Transform>();
        ptFubenList = new List<Transform>();
        jyZhangjieList = new List<Transform>();
        jyFubenList = new List<Transform>();

        ptZhangjieInfoList = new List<FubenChapterInfo>();
        jyZhangjieInfoList = new List<FubenChapterInfo>();

        // Registers the static scene-load handler; later calls do nothing because of hasSetup.
        AddListener();

        //背景
        ResizeUtil.AlignToTop(transform.Find("topContainer").gameObject);
        GameObject go = transform.Find("middleTexture").gameObject;
        ResizeUtil.ResizeHeight(go);
        // After ResizeHeight scales the middle texture to the screen height, x scale is copied
        // from y so the texture keeps its proportions.
        go.transform.localScale = new Vector3(go.transform.localScale.y, go.transform.localScale.y, go.transform.localScale.z);
        ResizeUtil.AlignToBottom(transform.Find("bottomTexture").gameObject);

        //宝箱
        ptFubenRewardBox = new FubenRewardBox(transform.Find("pt/ptBonus"));
        // Each row gets its own reward box; OnUpdateChapterState and the bonus click handlers pick
        // one by tab.
        jyFubenRewardBox = new FubenRewardBox(transform.Find("jy/jyBonus"));

        transform.Find("topContainer/ptBtn/txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("江湖游历");
        transform.Find("topContainer/jyBtn/txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("侠客奇遇");
        transform.Find("topContainer/ptSelectBtn/txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("江湖游历");
        transform.Find("topContainer/jySelectBtn/txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("侠客奇遇");
    }

    protected override void OnShow()
    {
        // Stage grids are drawn one panel depth above this panel; EnterFuben restores this depth
        // for a grid raised to the guide depth.
        depth = transform.gameObject.GetComponent<UIPanel>().depth + 1;
        if (data != null)
        {
            openData = (FubenPanelData)data;
        }

        // While guide GUIDE_ID is running, any passed open data is replaced with a request for
        // chapter 10001 on the default tab and flag.
        if (GuideManager.Instance.curGuide != null && GuideManager.Instance.curGuide.guideId == GUIDE_ID)
        {
            Debug.Log(GuideManager.Instance.curGuide.guideId);
            openData = new FubenPanelData();
            openData.chapterID = 10001;
        }

        // Both rows are parked at x = -10000, off screen; ChangeType later brings the selected one
        // to x = 0.
        pt.localPosition = new Vector3(-10000, 0);
        jy.localPosition = new Vector3(-10000, 0);
        OnPtBonusCloseClick(null);
        isTweening = false;
        // Example: 1920×1080 gives 1920 × (1080 / 1080) = 1920; 1280×720 gives 1280 × 1.5 = 1920;
        // 2340×1080 gives 2340.
        targetWidth = Screen.width * (1080f / Screen.height);

        // The panel stays inactive behind a loading alarm until FubenManager raises "update",
        // which OnUpdate handles.
        gameObject.SetActive(false);
        LoadingAlert.ShowAlarm(string.Empty, true);

        // Both listeners must be added before FubenManager.Update, or an "update" raised during
        // that call would be missed.
        FubenManager.AddEventListener("UPDATE_CHAPTER_STATE", OnUpdateChapterState);
        FubenManager.AddEventListener("update", OnUpdate);
        FubenManager.Update();
    }

    /// <summary>
    /// Removes "update" too, in case the panel is hidden before OnUpdate has run and removed it.
    /// </summary>
    protected override void OnHide()
    {
        FubenManager.RemoveEventListener("UPDATE_CHAPTER_STATE", OnUpdateChapterState);
        FubenManager.RemoveEventListener("update", OnUpdate);
    }

    //更新章节宝箱状态(主要用于宝箱动画)
    private void OnUpdateChapterState(BaseEvent be)
    {
        // Shows the rewards for the chapter and box index carried in the event, then refreshes the
        // reward box and the chapter grid of whichever tab is currently selected.
        FubenEvent e = (FubenEvent)be;
        //显示对应奖励
        FubenRewardConf conf = SingletonInstance<ConfigManager>.Instance.GetFubenRewardConf((int)e.fubenChapterInfo.id);
        // rewardList is indexed by the chapter info's index, so conf must hold at least index + 1
        // reward lists.
        ItemAlert.ShowCloneItemList(conf.rewardList[(int)e.fubenChapterInfo.index]);

        if (currentType == FubenEnum.PU_TONG)
        {
            ptFubenRewardBox.UpdateState((int)e.fubenChapterInfo.id);
            //宝箱移到对应章节
            foreach (Transform go in ptZhangjieList)
            {
                PtZhangjieGrid grid = CommonUtil.GetComponent<PtZhangjieGrid>(go);
                if (grid.Info.id == e.fubenChapterInfo.id)
                {
                    // Swaps in the event's chapter info so the grid shows the new box state; only
                    // the first grid with a matching id is updated.
                    grid.Info = e.fubenChapterInfo;
                    break;
                }
            }
        }
        else
        {
            jyFubenRewardBox.UpdateState((int)e.fubenChapterInfo.id);
            //宝箱移到对应章节
            foreach (Transform go in jyZhangjieList)
            {
                JyZhangjieGrid grid = CommonUtil.GetComponent<JyZhangjieGrid>(go);
                if (grid.Info.id == e.fubenChapterInfo.id)
                {
                    grid.Info = e.fubenChapterInfo;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Removing itself first makes this handler one-shot per OnShow, so later "update" events do
    /// not rebuild the rows.
    /// </summary>
    private void OnUpdate(BaseEvent e)
    {
        FubenManager.RemoveEventListener("update", OnUpdate);

        gameObject.SetActive(true);
        LoadingAlert.HideAlarm();

        //添加操作事件
        UIEventListener.Get(transform.Find("topContainer/ptBtn").gameObject).onClick = OnPtClick;
        UIEventListener.Get(transform.Find("topContainer/jyBtn").gameObject).onClick = OnJyClick;
        UIEventListener.Get(transform.Find("pt/ptSprite").gameObject).onDrag = OnPtDrag;
        UIEventListener.Get(transform.Find("jy/jySprite").gameObject).onDrag = OnJyDrag;
        UIEventListener.Get(transform.Find("pt/ptBonus/bgSprite").gameObject).onClick = OnPtBonusCloseClick;
        UIEventListener.Get(transform.Find("jy/jyBonus/bgSprite").gameObject).onClick = HideJyRewardBox;

        //打开面板
        if (openData == null)
        {
            DefaultOpen();
        }
        else if (openData.flag == FubenPanelOpenFlag.NORMAL)
        {
            if (openData.type == FubenEnum.PU_TONG)
            {
                ChangeType(FubenEnum.PU_TONG);
                if (openData.chapterID == 0)
                {
                    ptZhangjieID = GetMaxChapter(FubenEnum.PU_TONG);
                }
                else
                {
                    ptZhangjieID = openData.chapterID;
                }
                jyZhangjieID = GetMaxChapter(FubenEnum.JING_YING);

                CreateZhangjie();
                CreateFuben(FubenEnum.PU_TONG);
                CreateFuben(FubenEnum.JING_YING);
                LayoutContent(FubenEnum.PU_TONG);
                LayoutContent(FubenEnum.JING_YING);
                LayoutRoot(FubenEnum.PU_TONG);
                LayoutRoot(FubenEnum.JING_YING);
            }
            else if (openData.type == FubenEnum.JING_YING)
            {
                // A JING_YING request falls back to DefaultOpen when that feature is not open.
                if (AppOpenManager.Contains((int)AppType.JING_YING_FUBEN))
                {
                    ChangeType(FubenEnum.JING_YING);
                    ptZhangjieID = GetMaxChapter(FubenEnum.PU_TONG);
                    if (openData.chapterID == 0)
                    {
                        jyZhangjieID = GetMaxChapter(FubenEnum.JING_YING);
                    }
                    else
                    {
                        jyZhangjieID = openData.chapterID;
                    }

                    CreateZhangjie();
                    CreateFuben(FubenEnum.PU_TONG);
                    CreateFuben(FubenEnum.JING_YING);
                    LayoutContent(FubenEnum.PU_TONG);
                    LayoutContent(FubenEnum.JING_YING);
                    LayoutRoot(FubenEnum.PU_TONG);
                    LayoutRoot(FubenEnum.JING_YING);
                }
                else
                {
                    DefaultOpen();
                }
            }
            else
            {
                DefaultOpen();
            }
        }
        else if (openData.flag == FubenPanelOpenFlag.TREASURE)
        {
            DefaultOpen();

            foreach (FubenChapterInfo info in FubenManager.GetChapterList())
            {
                if (openData.type == FubenEnum.PU_TONG && info.type == FubenEnum.PU_TONG)
                {
                    foreach (int state in info.rewardStateList)
                    {
                        if (state == (int)FubenRewardState.CAN_GET)
                        {
                            ChangeType(FubenEnum.PU_TONG);
                            foreach (Transform go in ptZhangjieList)
                            {
                                PtZhangjieGrid grid = CommonUtil.GetComponent<PtZhangjieGrid>(go);
                                if (grid.Info.id == info.id)
                                {
                                    // Zeroing the open id makes the simulated click open the
                                    // chapter instead of treating it as a click on an already open
                                    // chapter, which would close it.
                                    ptZhangjieID = 0;
                                    OnPtZhangjieClick(go.gameObject);
                                    break;
                                }
                            }
                            return;
                        }
                    }
                }
                else if (openData.type == FubenEnum.JING_YING && info.type == FubenEnum.JING_YING)
                {
                    foreach (int state in info.rewardStateList)
                    {
                        if (state == (int)FubenRewardState.CAN_GET)
                        {
                            ChangeType(FubenEnum.JING_YING);
                            foreach (Transform go in jyZhangjieList)
                            {
                                JyZhangjieGrid grid = CommonUtil.GetComponent<JyZhangjieGrid>(go);
                                if (grid.Info.id == info.id)
                                {
                                    Debug.Log(grid.Info.name);
                                    jyZhangjieID = 0;
                                    OnJyZhangjieClick(go.gameObject);
                                    break;
                                }
                            }
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens on the PU_TONG tab with both rows expanded at their highest chapters and scrolled to
    /// the first unstarred stage, or to the chapter when none is found.
    /// </summary>
    private void DefaultOpen()
    {
        ChangeType(FubenEnum.PU_TONG);
        ptZhangjieID = GetMaxChapter(FubenEnum.PU_TONG);
        jyZhangjieID = GetMaxChapter(FubenEnum.JING_YING);

        CreateZhangjie();
        CreateFuben(FubenEnum.PU_TONG);
        CreateFuben(FubenEnum.JING_YING);
        LayoutContent(FubenEnum.PU_TONG);
        LayoutContent(FubenEnum.JING_YING);
        LayoutRoot(FubenEnum.PU_TONG, true);
        LayoutRoot(FubenEnum.JING_YING, true);
    }

    private void OnPtClick(GameObject go)
    {
        ChangeType(FubenEnum.PU_TONG);
    }

    private void OnJyClick(GameObject go)
    {
        ChangeType(FubenEnum.JING_YING);
    }

    /// <summary>
    /// 拖动普通章节
    /// </summary>
    private void OnPtDrag(GameObject go, Vector2 offset)
    {
        if (isTweening)
        {
            return;
        }
        Vector3 pos = ptRoot.localPosition;
        pos = new Vector3(pos.x + offset.x, ptRoot.localPosition.y);
        ptRoot.localPosition = CheckPos(FubenEnum.PU_TONG, pos);
    }

    /// <summary>
    /// 拖动精英章节
    /// </summary>
    private void OnJyDrag(GameObject go, Vector2 offset)
    {
        if (isTweening)
        {
            return;
        }
        Vector3 pos = jyRoot.localPosition;
        pos = new Vector3(pos.x + offset.x, jyRoot.localPosition.y);
        jyRoot.localPosition = CheckPos(FubenEnum.JING_YING, pos);
    }

    /// <summary>
    /// Clicking the open chapter collapses it; clicking another chapter removes the current stage
    /// grids, scrolls the root to the clicked chapter and then creates and tweens out its stages.
    /// Locked chapters and clicks during a tween are ignored.
    /// </summary>
    private void OnPtZhangjieClick(GameObject go)
    {
        if (isTweening)
        {
            return;
        }

        PtZhangjieGrid grid = CommonUtil.GetComponent<PtZhangjieGrid>(go.transform);

        if (!FubenManager.GetChapterIsOpen((int)grid.Info.id))
        {
            return;
        }

        isTweening = true;
        tweenStartTime = Time.time;
        // Close path: CloseChapter collapses the stages over 0.4 s and they are destroyed
        // afterwards. If the root is already at or right of the left bound for the shorter row it
        // stays; otherwise OnPtZhangjieClick_2 scrolls back to that bound after 0.4 s. Example: 5
        // chapters give ptTotalWidth 1900, and with targetWidth 1920 the bound is -1900 + 960 +
        // 170 = -770.
        if (grid.Info.id == ptZhangjieID)
        {
            CloseChapter(FubenEnum.PU_TONG);
            // Invoke calls by method name, so renaming RemoveAllPtFuben, OnPtZhangjieClick_1 or
            // OnPtZhangjieClick_2 breaks these delayed calls without a compile error.
            Invoke("RemoveAllPtFuben", 0.4f);
            ptZhangjieID = 0;
            Vector3 localPos = ptRoot.localPosition;
            if (localPos.x >= -ptTotalWidth + targetWidth / 2 + 170)
            {
                tweenDurationTime = 0.4f;
            }
            else
            {
                tweenDurationTime = 0.8f;
                Invoke("OnPtZhangjieClick_2", 0.4f);
            }
        }
        else
        {
            if (grid.Info.id > ptZhangjieID)
            {
                // When the clicked id is larger, the root moves right by the width of the current
                // stages (count × 320), capped at the right bound -targetWidth / 2 + 380 - 170
                // (-750 for width 1920).
                Vector3 pos = ptRoot.localPosition + new Vector3(ptFubenList.Count * FUBEN_WIDTH, 0);
                if (pos.x > -targetWidth / 2 + ZHANGJIE_WIDTH - 170)
                {
                    pos.x = -targetWidth / 2 + ZHANGJIE_WIDTH - 170;
                }
                ptRoot.localPosition = pos;
            }

            ptZhangjieID = (int)grid.Info.id;
            RemoveAllPtFuben();
            LayoutContent(FubenEnum.PU_TONG);
            Vector3 target = Vector3.zero;
            foreach (Transform zhangjie in ptZhangjieList)
            {
                PtZhangjieGrid tempGrid = CommonUtil.GetComponent<PtZhangjieGrid>(zhangjie);
                if (tempGrid.Info.id == ptZhangjieID)
                {
                    // Target root x is -targetWidth / 2 + 400 - chapterX. Example with width 1920:
                    // the chapter at x = 760 gives -1320, and the chapter at x = 0 gives -560,
                    // which is capped to -750.
                    target = new Vector3(-targetWidth / 2 + ZHANGJIE_WIDTH - 170 - zhangjie.transform.localPosition.x + 190, 0);
                    if (target.x > -targetWidth / 2 + ZHANGJIE_WIDTH - 170)
                    {
                        target.x = -targetWidth / 2 + ZHANGJIE_WIDTH - 170;
                    }
                }
            }

            // If the root is already within 1 unit of the target, the stages are created and
            // opened at once under a 0.4 s lock; otherwise the root tweens first and the stages
            // follow after 0.4 s, for a 0.8 s lock.
            if (Vector3.Distance(ptRoot.localPosition, target) < 1f)
            {
                CreateFuben(FubenEnum.PU_TONG);
                OpenChapter(FubenEnum.PU_TONG);
                tweenDurationTime = 0.4f;
            }
            else
            {
                TweenPosition.Begin(ptRoot.gameObject, 0.4f, target);
                Invoke("OnPtZhangjieClick_1", 0.4f);
                tweenDurationTime = 0.8f;
            }
        }
    }

    /// <summary>
    /// Second step of opening a chapter, run by Invoke after the root tween: builds the stage grids
    /// on top of the chapter and tweens the row into place.
    /// </summary>
    private void OnPtZhangjieClick_1()
    {
        CreateFuben(FubenEnum.PU_TONG);
        OpenChapter(FubenEnum.PU_TONG);
    }

    /// <summary>
    /// Second step of closing a chapter when the root was scrolled past the new left bound: tweens
    /// it back to that bound, keeping the current y.
    /// </summary>
    private void OnPtZhangjieClick_2()
    {
        TweenPosition.Begin(ptRoot.gameObject, 0.4f, new Vector3(-ptTotalWidth + targetWidth / 2 + 170, ptRoot.localPosition.y));
    }

    /// <summary>
    /// Same close and open sequence as OnPtZhangjieClick for the JING_YING row, using the jy fields
    /// and Invoke targets.
    /// </summary>
    private void OnJyZhangjieClick(GameObject go)
    {
        if (isTweening)
        {
            return;
        }

        isTweening = true;
        tweenStartTime = Time.time;

        JyZhangjieGrid grid = CommonUtil.GetComponent<JyZhangjieGrid>(go.transform);
        if (!FubenManager.GetChapterIsOpen((int)grid.Info.id))
        {
            return;
        }

        // Close path; the left bound uses jyTotalWidth, which CloseChapter has already reduced to
        // the width of the chapters alone.
        if (grid.Info.id == jyZhangjieID)
        {
            CloseChapter(FubenEnum.JING_YING);
            Invoke("RemoveAllJyFuben", 0.4f);
            jyZhangjieID = 0;
            Vector3 localPos = jyRoot.localPosition;
            if (localPos.x >= -jyTotalWidth + targetWidth / 2 + 170)
            {
                tweenDurationTime = 0.4f;
            }
            else
            {
                tweenDurationTime = 0.8f;
                Invoke("OnJyZhangjieClick_2", 0.4f);
            }
        }
        else
        {
            // Same rightward shift as in the PU_TONG handler, using the current JING_YING stage
            // count.
            if (grid.Info.id > jyZhangjieID)
            {
                Vector3 pos = jyRoot.localPosition + new Vector3(jyFubenList.Count * FUBEN_WIDTH, 0);
                if (pos.x > -targetWidth / 2 + ZHANGJIE_WIDTH - 170)
                {
                    pos.x = -targetWidth / 2 + ZHANGJIE_WIDTH - 170;
                }
                jyRoot.localPosition = pos;
            }

            jyZhangjieID = (int)grid.Info.id;
            RemoveAllJyFuben();
            LayoutContent(FubenEnum.JING_YING);
            Vector3 target = Vector3.zero;
            foreach (Transform zhangjie in jyZhangjieList)
            {
                JyZhangjieGrid tempGrid = CommonUtil.GetComponent<JyZhangjieGrid>(zhangjie);
                if (tempGrid.Info.id == jyZhangjieID)
                {
                    // Same target formula as the PU_TONG row: -targetWidth / 2 + 400 - chapterX,
                    // capped at the right bound.
                    target = new Vector3(-targetWidth / 2 + ZHANGJIE_WIDTH - 170 - zhangjie.transform.localPosition.x + 190, 0);
                    if (target.x > -targetWidth / 2 + ZHANGJIE_WIDTH - 170)
                    {
                        target.x = -targetWidth / 2 + ZHANGJIE_WIDTH - 170;
                    }
                }
            }

            if (Vector3.Distance(jyRoot.localPosition, target) < 1f)
            {
                CreateFuben(FubenEnum.JING_YING);
                OpenChapter(FubenEnum.JING_YING);
                tweenDurationTime = 0.4f;
            }
            else
            {
                TweenPosition.Begin(jyRoot.gameObject, 0.4f, target);
                Invoke("OnJyZhangjieClick_1", 0.4f);
                tweenDurationTime = 0.8f;
            }
        }
    }

    private void OnJyZhangjieClick_1()
    {
        CreateFuben(FubenEnum.JING_YING);
        OpenChapter(FubenEnum.JING_YING);
    }

    private void OnJyZhangjieClick_2()
    {
        TweenPosition.Begin(jyRoot.gameObject, 0.4f, new Vector3(-jyTotalWidth + targetWidth / 2 + 170, jyRoot.localPosition.y));
    }

    /// <summary>
    /// Finds the chapter behind a PU_TONG bonus button, from the guide data index when present,
    /// else from the button's parent, then refreshes and shows the reward box beside it.
    /// </summary>
    private void OnPtBonusClick(GameObject go)
    {
        GuideInfo guide = go.AddComponent<GuideInfo>();
        if (guide != null)
        {
            guide.isClick = true;
        }
        PtZhangjieGrid grid = default(PtZhangjieGrid); ;
        if (go.GetComponent<GuideInfo>() != null)
        {
            GuideUtils.UpdateGuideInfo(go);

            GuideInfo guideInfo = go.GetComponent<GuideInfo>();
            if (guideInfo.data != null)
            {
                // The data index comes from CreateZhangjie, which stores 0 on the first chapter's
                // bonus button, so this resolves to ptZhangjieList[0].
                int index = (int)guideInfo.data;
                grid = CommonUtil.GetComponent<PtZhangjieGrid>(ptZhangjieList[index]);
            }
            else
            {
                grid = CommonUtil.GetComponent<PtZhangjieGrid>(go.transform.parent);
            }
        }
        else
        {
            grid = CommonUtil.GetComponent<PtZhangjieGrid>(go.transform.parent);
        }



        // Chapter x in panel space is grid x plus root x; a box at or left of 0 opens 380 to the
        // right, otherwise 380 to the left. Example: grid 760 with root -1320 gives -560, so the
        // box goes to -180.
        int posX = (int)(grid.transform.localPosition.x + ptRoot.localPosition.x);
        //如果宝箱在左边
        posX = posX <= 0 ? posX + 380 : posX - 380;
        ptFubenRewardBox.UpdateState((int)grid.Info.id);
        ptFubenRewardBox.Show(posX);
    }

    private void HideJyRewardBox(GameObject go)
    {
        jyFubenRewardBox.Hide();
    }

    /// <summary>
    /// A second click on the same chapter's bonus toggles the box; a click on another chapter
    /// rebuilds the drop list and shows the box for that chapter.
    /// </summary>
    private void OnJyBonusClick(GameObject go)
    {
        JyZhangjieGrid grid = CommonUtil.GetComponent<JyZhangjieGrid>(go.transform.parent);
        int posX = (int)(grid.transform.localPosition.x + jyRoot.localPosition.x);
        //如果宝箱在左边
        posX = posX <= 0 ? posX + 380 : posX - 380;
        if (jyFubenRewardBox.ChapterId == grid.Info.id)
        {
            if (jyFubenRewardBox.IsShow)
            {
                jyFubenRewardBox.Hide();
            }
            else
            {
                jyFubenRewardBox.Show(posX);
            }

        }
        else
        {
            //获取掉落物品
            NguiUtil.RemoveGridAllChildren(jyDropGrid);
            // Collects every stage config of the clicked chapter, in fubenMap enumeration order,
            // which also fixes the order of the drop items.
            List<FubenConf> fc = new List<FubenConf>();

            foreach (FubenConf tempConf in SingletonInstance<ConfigManager>.Instance.fubenMap.Values)
            {
                if (tempConf.ChapterID == grid.Info.id)
                {
                    fc.Add(tempConf);
                }
            }
            foreach (FubenConf tempConf in fc)
            {
                // Only stages with a first-clear bonus get an item, and only the first bonus entry
                // is shown.
                if (tempConf.FristBonus.Count > 0)
                {
                    GameObject fubenDropItem = Main.Instance.StartLoadGrid("UI_JY_FUBEN_BONUS_ITEM");
                    JyFubenBonusItem jyFubenBonusItem = fubenDropItem.AddComponent<JyFubenBonusItem>();
                    jyFubenBonusItem.Info = tempConf.FristBonus[0];
                    jyFubenBonusItem.FubenName = tempConf.Name;
                    jyFubenBonusItem.transform.localScale = Vector3.one;
                    jyFubenBonusItem.transform.localPosition = Vector3.zero;
                    jyDropGrid.AddChild(jyFubenBonusItem.transform);
                    // A bonus counts as collected when the stage has a FubenManager entry with at
                    // least one star; stages without an entry show as not collected.
                    if (FubenManager.Contains(tempConf.ID))
                    {
                        jyFubenBonusItem.HasGet = (FubenManager.GetInfo(tempConf.ID).Star >= 1);
                    }
                    else
                    {
                        jyFubenBonusItem.HasGet = false;
                    }
                }

            }
            // Asks the UIGrid to lay out the new children.
            jyDropGrid.repositionNow = true;

            jyFubenRewardBox.UpdateState((int)grid.Info.id);
            jyFubenRewardBox.Show(posX);
        }
    }

    /// <summary>
    /// Also called with null from OnShow, so it must not use its argument.
    /// </summary>
    private void OnPtBonusCloseClick(GameObject go)
    {
        ptFubenRewardBox.Hide();
    }

    private void OnPtFubenClick(GameObject go)
    {
        // Both stage click handlers read the grid's FubenConf and pass it to EnterFuben with the
        // clicked object.
        PtFubenGrid grid = CommonUtil.GetComponent<PtFubenGrid>(go.transform);
        EnterFuben(go, grid.Conf);
    }

    private void OnJyFubenClick(GameObject go)
    {
        JyFubenGrid grid = CommonUtil.GetComponent<JyFubenGrid>(go.transform);
        EnterFuben(go, grid.Conf);
    }

    /// <summary>
    /// Switches the visible row by moving it to x = 0 and parking the other at x = -10000, and
    /// swaps which tab button is shown as selected. A JING_YING switch while that feature is closed
    /// restores the previous type and shows a message instead.
    /// </summary>
    private void ChangeType(FubenEnum type)
    {
        FubenEnum previousType = currentType;
        currentType = type;
        if (currentType == FubenEnum.PU_TONG)
        {
            transform.Find("topContainer/ptBtn").gameObject.SetActive(false);
            jyBtnTransform.gameObject.SetActive(true);
            transform.Find("topContainer/ptSelectBtn").gameObject.SetActive(true);
            transform.Find("topContainer/jySelectBtn").gameObject.SetActive(false);
            pt.localPosition = Vector3.zero;
            jy.localPosition = new Vector3(-10000, 0);
        }
        else if (currentType == FubenEnum.JING_YING)
        {
            if (AppOpenManager.Contains((int)AppType.JING_YING_FUBEN))
            {
                if (jytabGuideInfo != null)
                {
                    jytabGuideInfo.isClick = true;
                }
                transform.Find("topContainer/ptBtn").gameObject.SetActive(true);
                if (transform.Find("topContainer/jyBtn"))
                {
                    jyBtnTransform.gameObject.SetActive(false);
                }
                transform.Find("topContainer/ptSelectBtn").gameObject.SetActive(false);
                transform.Find("topContainer/jySelectBtn").gameObject.SetActive(true);
                pt.localPosition = new Vector3(-10000, 0);
                jy.localPosition = Vector3.zero;
            }
            else
            {
                // Restoring the previous type keeps currentType matching the row that is still on
                // screen.
                currentType = previousType;
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级达到21开启精英副本！"), 1.5f);
            }
        }
    }

    /// <summary>
    /// Builds one chapter info per distinct ChapterID, split by config Type 1 or 2, then creates a
    /// chapter grid for each in list order. Existing FubenManager chapter infos are reused and get
    /// their name and type set; chapters without one get a placeholder info carrying only id, name
    /// and type.
    /// </summary>
    private void CreateZhangjie()
    {
        bool ishave;
        foreach (FubenConf conf in SingletonInstance<ConfigManager>.Instance.fubenMap.Values)
        {
            // The config with ID 10000 never contributes a chapter.
            if (conf.ID == 10000)
            {
                continue;
            }
            else if (conf.Type == 1)
            {
                ishave = false;
                // Linear search keeps one info per ChapterID, so each chapter needs only one of
                // its stage configs to be seen.
                foreach (FubenChapterInfo info in ptZhangjieInfoList)
                {
                    if (conf.ChapterID == info.id)
                    {
                        ishave = true;
                        break;
                    }
                }
                if (!ishave)
                {
                    if (FubenManager.ContainsChapter(conf.ChapterID))
                    {
                        FubenChapterInfo tInfo = FubenManager.GetChapterInfo(conf.ChapterID);
                        tInfo.name = conf.ChapterName;
                        tInfo.type = FubenEnum.PU_TONG;
                        ptZhangjieInfoList.Add(tInfo);
                    }
                    else
                    {
                        FubenChapterInfo tInfo = new FubenChapterInfo(null);
                        tInfo.id = (uint)conf.ChapterID;
                        tInfo.name = conf.ChapterName;
                        tInfo.type = FubenEnum.PU_TONG;
                        ptZhangjieInfoList.Add(tInfo);
                    }
                }
            }
            else if (conf.Type == 2)
            {
                ishave = false;
                foreach (FubenChapterInfo info in jyZhangjieInfoList)
                {
                    if (conf.ChapterID == info.id)
                    {
                        ishave = true;
                        break;
                    }
                }
                if (!ishave)
                {
                    if (FubenManager.ContainsChapter(conf.ChapterID))
                    {
                        FubenChapterInfo tInfo = FubenManager.GetChapterInfo(conf.ChapterID);
                        tInfo.name = conf.ChapterName;
                        tInfo.type = FubenEnum.JING_YING;
                        jyZhangjieInfoList.Add(tInfo);
                    }
                    else
                    {
                        FubenChapterInfo tInfo = new FubenChapterInfo(null);
                        tInfo.id = (uint)conf.ChapterID;
                        tInfo.name = conf.ChapterName;
                        tInfo.type = FubenEnum.JING_YING;
                        jyZhangjieInfoList.Add(tInfo);
                    }
                }
            }
        }

        // Index of each PU_TONG chapter in the row; only the first chapter's bonus button gets
        // guide 60011, with its index stored as data for OnPtBonusClick.
        int index = 0;

        foreach (FubenChapterInfo info in ptZhangjieInfoList)
        {
            PtZhangjieGrid grid = PtZhangjieGrid.GetGrid();
            grid.Info = info;
            grid.transform.parent = ptRoot;
            ptZhangjieList.Add(grid.transform);
            // Drag handlers on every grid and bonus button let the row scroll even when the drag
            // starts on them.
            UIEventListener.Get(grid.gameObject).onClick = OnPtZhangjieClick;
            UIEventListener.Get(grid.gameObject).onDrag = OnPtDrag;

            UIEventListener.Get(grid.transform.Find("bonus").gameObject).onClick = OnPtBonusClick;
            UIEventListener.Get(grid.transform.Find("bonus").gameObject).onDrag = OnPtDrag;

            if (index == 0)
            {
                //单独处理tab指引
                GuideInfo gu = GuideUtils.AddGuideInfo(grid.transform.Find("bonus").gameObject, 60011);
                gu.data = index;
            }

            index++;
        }

        foreach (FubenChapterInfo info in jyZhangjieInfoList)
        {
            JyZhangjieGrid grid = JyZhangjieGrid.GetGrid();
            grid.Info = info;
            grid.transform.parent = jyRoot;
            jyZhangjieList.Add(grid.transform);
            UIEventListener.Get(grid.gameObject).onClick = OnJyZhangjieClick;
            UIEventListener.Get(grid.gameObject).onDrag = OnJyDrag;

            UIEventListener.Get(grid.transform.Find("bonusSprite").gameObject).onClick = OnJyBonusClick;
            UIEventListener.Get(grid.transform.Find("bonusSprite").gameObject).onDrag = OnJyDrag;
        }

    }

    /// <summary>
    /// Creates the stage grids of the open chapter for one tab, all stacked at that chapter's
    /// position so OpenChapter can tween them outward, and re-adds the progress glow.
    /// </summary>
    private void CreateFuben(FubenEnum type)
    {
        // When no PU_TONG chapter is open, chapter 1 is used for the lookup; the JING_YING branch
        // uses jyZhangjieID as it is.
        int chapterId = ptZhangjieID;
        if (chapterId == 0)
        {
            chapterId = 1;
        }
        if (type == FubenEnum.PU_TONG)
        {
            Vector3 pos = Vector3.zero;
            List<FubenConf> fubenList = new List<FubenConf>();
            foreach (Transform zhangjie in ptZhangjieList)
            {
                PtZhangjieGrid grid = CommonUtil.GetComponent<PtZhangjieGrid>(zhangjie);
                if (grid.Info.id == chapterId)
                {
                    pos = zhangjie.transform.localPosition;
                }
            }
            foreach (FubenConf conf in SingletonInstance<ConfigManager>.Instance.fubenMap.Values)
            {
                if (conf.ChapterID == chapterId)
                {
                    fubenList.Add(conf);
                }
            }
            // Drops the old glow before the loop so AddSelectParticle, which only creates one when
            // none exists, can place a fresh one.
            RemoveSlectParticle();
            int ct = fubenList.Count;
            for (int i = 0; i < ct; i++)
            {
                PtFubenGrid grid = PtFubenGrid.GetGrid();
                grid.Conf = fubenList[i];
                grid.transform.parent = ptRoot;
                grid.transform.localPosition = pos;
                grid.SetPanelDepth(depth);
                ptFubenList.Add(grid.transform);
                // Stages are brought to the top first and the chapters again after the loop, so
                // chapters end up drawn above the stages that start underneath them.
                NguiUtil.BringToTop(gameObject, grid.gameObject);
                UIEventListener.Get(grid.gameObject).onClick = OnPtFubenClick;
                UIEventListener.Get(grid.gameObject).onDrag = OnPtDrag;

                // The fifth stage grid (i == 4) gets guide 5303, only while no such marker exists
                // on this panel.
                if (i == 4 && ptFubenGuideInfo == null)
                {
                    ptFubenGuideInfo = grid.transform.gameObject.AddComponent<GuideInfo>();
                    ptFubenGuideInfo.id = 5303;
                    ptFubenGuideInfo.transform = grid.transform;
                }
                
                // The glow goes on the previous stage when that one has a FubenManager entry and
                // this one has none or fails IsCanSelect, so it marks the last reachable stage in
                // the chapter.
                if (i > 0 && FubenManager.Contains(fubenList[i - 1].ID))
                {
                    AddSelectParticle(grid.Conf.ID, ptFubenList[i - 1].transform);
                }
            }
            foreach (Transform zhangjie in ptZhangjieList)
            {
                NguiUtil.BringToTop(gameObject, zhangjie.gameObject);
            }
        }
        else if (type == FubenEnum.JING_YING)
        {
            Vector3 pos = Vector3.zero;
            List<FubenConf> fubenList = new List<FubenConf>();
            foreach (Transform zhangjie in jyZhangjieList)
            {
                JyZhangjieGrid grid = CommonUtil.GetComponent<JyZhangjieGrid>(zhangjie);
                if (grid.Info.id == jyZhangjieID)
                {
                    pos = zhangjie.transform.localPosition;
                }
            }
            foreach (FubenConf conf in SingletonInstance<ConfigManager>.Instance.fubenMap.Values)
            {
                if (conf.ChapterID == jyZhangjieID)
                {
                    fubenList.Add(conf);
                }
            }
            RemoveJySlectParticle();
            int ct = fubenList.Count;
            for (int i = 0; i < ct; i++)
            {
                JyFubenGrid grid = JyFubenGrid.GetGrid();
                grid.Conf = fubenList[i];
                grid.transform.parent = jyRoot;
                grid.transform.localPosition = pos;
                grid.SetPanelDepth(depth);
                jyFubenList.Add(grid.transform);
                //显示正确的层级
                NguiUtil.BringToTop(gameObject, grid.gameObject);
                UIEventListener.Get(grid.gameObject).onClick = OnJyFubenClick;
                UIEventListener.Get(grid.gameObject).onDrag = OnJyDrag;

                //添加指引
                if (jyFubenGuideInfo == null)
                {
                    jyFubenGuideInfo = grid.transform.gameObject.AddComponent<GuideInfo>();
                    jyFubenGuideInfo.id = 5302;
                    jyFubenGuideInfo.transform = grid.transform;

                    if (GuideManager.Instance.isFuncGuideRuning)
                    {
                        grid.SetPanelDepth(ModuleManager.GuideDepth);
                    }
                }
                if (i > 0 && FubenManager.Contains(fubenList[i - 1].ID))
                {
                    AddJySelectParticle(grid.Conf.ID, jyFubenList[i - 1].transform);
                  
                }
            }
            foreach (Transform zhangjie in jyZhangjieList)
            {
                NguiUtil.BringToTop(gameObject, zhangjie.gameObject);
            }
        }
    }

    /// <summary>
    /// Creates at most one glow at a time; the parent is the previous stage grid, and the glow is
    /// scaled to 0.97 in x and y.
    /// </summary>
    private void AddSelectParticle(int fubenId, Transform parent)
    {
        if (slectParticle == null)
        {
            if (!FubenManager.Contains(fubenId) || !IsCanSelect(fubenId))
            {
                slectParticle = NguiParticle.GetParticle(10001224);
                slectParticle.transform.parent = parent;
                slectParticle.transform.localPosition = Vector3.zero;
                slectParticle.transform.localScale = new Vector3(0.97f, 0.97f);
            }
        }
    }

    /// <summary>
    /// Returns false when the stage's level limit is above the player level, when its task limit is
    /// above the current main task id and it is not an insert, or when the task limit equals the
    /// current main task and that task is in the acceptted or able_apply state; otherwise true.
    /// </summary>
    private bool IsCanSelect(int fubenId)
    {
        FubenConf conf = SingletonInstance<ConfigManager>.Instance.fubenMap[fubenId];
        bool isCan = true;
        // A limit of 0 disables that check; the task check only runs when the level check passes.
        if (conf.LevelLimit != 0 && conf.LevelLimit > Global.ActorInfo.Level)
        {
            isCan = false;
        }
        else if (conf.TaskLimit != 0)
        {
            if (conf.TaskLimit > TaskManager.Instance.MainTaskInfo.Id && !conf.isInsert)
            {
                isCan = false;
            }
            else if (conf.TaskLimit == TaskManager.Instance.MainTaskInfo.Id)
            {
                //接了但是未完成的
                if (TaskManager.Instance.MainTaskInfo.State == Task_State.acceptted ||
                TaskManager.Instance.MainTaskInfo.State == Task_State.able_apply)
                {
                    isCan = false;
                }
            }
        }
        return isCan;
    }
    /// <summary>
    /// Destroys the PU_TONG glow and nulls the field so the next CreateFuben can create a new one.
    /// </summary>
    private void RemoveSlectParticle()
    {
        if (slectParticle != null)
        {
            GameObject.Destroy(slectParticle.gameObject);
            slectParticle = null;
        }
    }

    /// <summary>
    /// JING_YING version of AddSelectParticle, with its own field so each row keeps its own glow.
    /// </summary>
    private void AddJySelectParticle(int fubenId, Transform parent)
    {
        if (slectJyParticle == null)
        {
            if (!FubenManager.Contains(fubenId) || !IsCanSelect(fubenId))
            {
                slectJyParticle = NguiParticle.GetParticle(10001224);
                slectJyParticle.transform.parent = parent;
                slectJyParticle.transform.localPosition = Vector3.zero;
                slectJyParticle.transform.localScale = new Vector3(0.97f,0.97f);
            }
        }
    }

    /// <summary>
    /// Called from CreateFuben and CloseChapter for the JING_YING row.
    /// </summary>
    private void RemoveJySlectParticle()
    {
        if (slectJyParticle != null)
        {
            GameObject.Destroy(slectJyParticle.gameObject);
            slectJyParticle = null;
        }
    }

    /// <summary>
    /// 布局
    /// </summary>
    private void LayoutContent(FubenEnum type)
    {
        if (type == FubenEnum.PU_TONG)
        {
            ptTotalWidth = 0;
            //重新布局
            foreach (Transform zhangjie in ptZhangjieList)
            {
                PtZhangjieGrid grid = CommonUtil.GetComponent<PtZhangjieGrid>(zhangjie);
                grid.transform.localPosition = new Vector3(ptTotalWidth, -50);
                ptTotalWidth += ZHANGJIE_WIDTH;
                if (grid.Info.id == ptZhangjieID)
                {
                    foreach (Transform fuben in ptFubenList)
                    {
                        PtFubenGrid fubenGrid = CommonUtil.GetComponent<PtFubenGrid>(fuben);
                        fubenGrid.transform.localPosition = new Vector3(ptTotalWidth - 30, -50);
                        ptTotalWidth += FUBEN_WIDTH;
                    }
                }
            }
        }
        else if (type == FubenEnum.JING_YING)
        {
            jyTotalWidth = 0;
            //重新布局
            foreach (Transform zhangjie in jyZhangjieList)
            {
                JyZhangjieGrid grid = CommonUtil.GetComponent<JyZhangjieGrid>(zhangjie);
                grid.transform.localPosition = new Vector3(jyTotalWidth, -50);
                jyTotalWidth += ZHANGJIE_WIDTH;
                if (grid.Info.id == jyZhangjieID)
                {
                    foreach (Transform fuben in jyFubenList)
                    {
                        JyFubenGrid fubenGrid = CommonUtil.GetComponent<JyFubenGrid>(fuben);
                        fubenGrid.transform.localPosition = new Vector3(jyTotalWidth - 30, -50);
                        jyTotalWidth += FUBEN_WIDTH;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 定位
    /// </summary>
    private void LayoutRoot(FubenEnum type, bool toLastFuben = true)
    {
        if (type == FubenEnum.PU_TONG)
        {
            int toFubenID = 0;
            if (toLastFuben)
            {
                foreach (FubenInfo info in FubenManager.GetList())
                {
                    // The first match in FubenManager.GetList order wins, so the list order
                    // decides which stage is chosen.
                    if (info.Star == 0 && SingletonInstance<ConfigManager>.Instance.fubenMap[info.ID].ChapterID == ptZhangjieID)
                    {
                        toFubenID = info.ID;
                        break;
                    }
                }
            }

            if (toFubenID == 0)
            {
                foreach (Transform zhangjie in ptZhangjieList)
                {
                    PtZhangjieGrid grid = CommonUtil.GetComponent<PtZhangjieGrid>(zhangjie);
                    if (grid.Info.id == ptZhangjieID)
                    {
                        // Same chapter alignment as a chapter click: -targetWidth / 2 + 400 -
                        // chapterX.
                        Vector3 pos = new Vector3(-targetWidth / 2 + ZHANGJIE_WIDTH - 170 - zhangjie.transform.localPosition.x + 190, 0);
                        ptRoot.localPosition = CheckPos(FubenEnum.PU_TONG, pos);
                        break;
                    }
                }
            }
            else if (ptFubenList.Count == 0)
            {
                // With a target stage but no stage grids, the PU_TONG root is set from the chapter
                // count (-targetWidth / 2 + 380 × count - 170) and then clamped.
                Vector3 pos = new Vector3(-targetWidth / 2 + (ZHANGJIE_WIDTH) * ptZhangjieList.Count - 170, 0);
                ptRoot.localPosition = CheckPos(FubenEnum.PU_TONG, pos);
            }
            else
            {
                foreach (Transform fuben in ptFubenList)
                {
                    PtFubenGrid grid = CommonUtil.GetComponent<PtFubenGrid>(fuben);
                    if (grid.Conf.ID == toFubenID)
                    {
                        // Puts the stage at root-plus-local x = targetWidth / 2 - 160. Example
                        // with width 1920 and a stage at x = 1050: root x = -1050 + 960 - 160 =
                        // -250 before clamping.
                        Vector3 pos = new Vector3(-fuben.localPosition.x + targetWidth / 2 - FUBEN_WIDTH / 2f, 0);
                        ptRoot.localPosition = CheckPos(FubenEnum.PU_TONG, pos);
                        break;
                    }
                }
            }
        }
        else if (type == FubenEnum.JING_YING)
        {
            int toFubenID = 0;
            if (toLastFuben)
            {
                foreach (FubenInfo info in FubenManager.GetList())
                {
                    if (info.Star == 0 && SingletonInstance<ConfigManager>.Instance.fubenMap[info.ID].ChapterID == jyZhangjieID)
                    {
                        toFubenID = info.ID;
                        break;
                    }
                }
            }

            if (toFubenID == 0)
            {
                foreach (Transform zhangjie in jyZhangjieList)
                {
                    JyZhangjieGrid grid = CommonUtil.GetComponent<JyZhangjieGrid>(zhangjie);
                    if (grid.Info.id == jyZhangjieID)
                    {
                        Vector3 pos = new Vector3(-targetWidth / 2 + ZHANGJIE_WIDTH - 170 - zhangjie.transform.localPosition.x + 190, 0);
                        jyRoot.localPosition = CheckPos(FubenEnum.JING_YING, pos);
                        break;
                    }
                }
            }
            else
            {
                foreach (Transform fuben in jyFubenList)
                {
                    JyFubenGrid grid = CommonUtil.GetComponent<JyFubenGrid>(fuben);
                    if (grid.Conf.ID == toFubenID)
                    {
                        Vector3 pos = new Vector3(-fuben.localPosition.x + targetWidth / 2 - FUBEN_WIDTH / 2f, 0);
                        jyRoot.localPosition = CheckPos(FubenEnum.JING_YING, pos);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 打开章节
    /// </summary>
    private void OpenChapter(FubenEnum type)
    {
        if (type == FubenEnum.PU_TONG)
        {
            ptTotalWidth = 0;
            //重新布局
            foreach (Transform zhangjie in ptZhangjieList)
            {
                PtZhangjieGrid grid = CommonUtil.GetComponent<PtZhangjieGrid>(zhangjie);
                TweenPosition.Begin(grid.gameObject, 0.4f, new Vector3(ptTotalWidth, -50));
                ptTotalWidth += ZHANGJIE_WIDTH;
                if (grid.Info.id == ptZhangjieID)
                {
                    foreach (Transform fuben in ptFubenList)
                    {
                        PtFubenGrid fubenGrid = CommonUtil.GetComponent<PtFubenGrid>(fuben);
      
                        TweenPosition.Begin(fubenGrid.gameObject, 0.4f, new Vector3(ptTotalWidth - 30, -50));
                        ptTotalWidth += FUBEN_WIDTH;
                    }
                }
            }
        }
        else if (type == FubenEnum.JING_YING)
        {
            jyTotalWidth = 0;
            //重新布局
            foreach (Transform zhangjie in jyZhangjieList)
            {
                JyZhangjieGrid grid = CommonUtil.GetComponent<JyZhangjieGrid>(zhangjie);
                TweenPosition.Begin(grid.gameObject, 0.4f, new Vector3(jyTotalWidth, -50));
                jyTotalWidth += ZHANGJIE_WIDTH;
                if (grid.Info.id == jyZhangjieID)
                {
                    foreach (Transform fuben in jyFubenList)
                    {
                        JyFubenGrid fubenGrid = CommonUtil.GetComponent<JyFubenGrid>(fuben);
                        TweenPosition.Begin(fubenGrid.gameObject, 0.4f, new Vector3(jyTotalWidth - 30, -50));
                        jyTotalWidth += FUBEN_WIDTH;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 关闭章节
    /// </summary>
    private void CloseChapter(FubenEnum type)
    {
        if (type == FubenEnum.PU_TONG)
        {
            ptTotalWidth = 0;
            //重新布局
            RemoveSlectParticle();
            foreach (Transform zhangjie in ptZhangjieList)
            {
                PtZhangjieGrid grid = CommonUtil.GetComponent<PtZhangjieGrid>(zhangjie);
                TweenPosition.Begin(grid.gameObject, 0.4f, new Vector3(ptTotalWidth, -50));
                ptTotalWidth += ZHANGJIE_WIDTH;
                if (grid.Info.id == ptZhangjieID)
                {
                    foreach (Transform fuben in ptFubenList)
                    {
                        PtFubenGrid fubenGrid = CommonUtil.GetComponent<PtFubenGrid>(fuben);
                        // SetPanelAlpha(0.1f, 0) is applied to each stage before its collapse
                        // tween starts.
                        fubenGrid.SetPanelAlpha(0.1f, 0);
                        TweenPosition.Begin(fubenGrid.gameObject, 0.4f, new Vector3(ptTotalWidth - 30, -50));
                    }
                }
            }
        }
        else if (type == FubenEnum.JING_YING)
        {
            jyTotalWidth = 0;
            //重新布局
            RemoveJySlectParticle();
            foreach (Transform zhangjie in jyZhangjieList)
            {
                JyZhangjieGrid grid = CommonUtil.GetComponent<JyZhangjieGrid>(zhangjie);
                TweenPosition.Begin(grid.gameObject, 0.4f, new Vector3(jyTotalWidth, -50));
                jyTotalWidth += ZHANGJIE_WIDTH;
                if (grid.Info.id == jyZhangjieID)
                {
                    foreach (Transform fuben in jyFubenList)
                    {
                        JyFubenGrid fubenGrid = CommonUtil.GetComponent<JyFubenGrid>(fuben);
                        fubenGrid.SetPanelAlpha(0.1f, 0);
                        TweenPosition.Begin(fubenGrid.gameObject, 0.4f, new Vector3(jyTotalWidth - 30, -50));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroys every PU_TONG stage grid and empties the list; also called by Invoke after a close
    /// tween.
    /// </summary>
    private void RemoveAllPtFuben()
    {
        foreach (Transform fuben in ptFubenList)
        {
            GameObject.Destroy(fuben.gameObject);
        }
        ptFubenList.Clear();
    }

    private void RemoveAllJyFuben()
    {
        foreach (Transform fuben in jyFubenList)
        {
            GameObject.Destroy(fuben.gameObject);
        }
        jyFubenList.Clear();
    }

    /// <summary>
    /// Returns the highest ChapterID among FubenManager stages whose config Type equals the enum
    /// value, or 0 when there are none; it relies on conf.Type using the same numbers as FubenEnum.
    /// </summary>
    private int GetMaxChapter(FubenEnum type)
    {
        int maxChapterId = 0;
        foreach (FubenInfo info in FubenManager.GetList())
        {
            FubenConf conf = SingletonInstance<ConfigManager>.Instance.fubenMap[info.ID];
            if (conf.Type == (int)type)
            {
                if (conf.ChapterID >= maxChapterId)
                {
                    maxChapterId = conf.ChapterID;
                }
            }
        }
        return maxChapterId;
    }

    /// <summary>
    /// 检测位置
    /// </summary>
    private Vector3 CheckPos(FubenEnum type, Vector3 pos)
    {
        int offSet = 170;
        // The first bracket that fits wins: 1024×768 (1.33) gives 429, and 1920×1080 (1.78) gives
        // 170; ratios wider than 16:9 keep the default 170.
        float radio = Screen.width / (float)Screen.height;
        if (radio <= 5f / 4f)
        {
            offSet = 450;
        }
        else if (radio <= 4f / 3f)
        {
            offSet = 429;
        }
        else if (radio <= 3f / 2f)
        {
            offSet = 345;
        }
        else if (radio <= 8f / 5f)
        {
            offSet = 290;
        }
        else if (radio <= 16 / 9f)
        {
            offSet = 170;
        }

        if (type == FubenEnum.PU_TONG)
        {
            // The left bound is checked first, so when it lies right of the right bound, any x
            // below it is raised to the left bound.
            if (pos.x < -ptTotalWidth + targetWidth / 2 + offSet)
            {
                pos.x = -ptTotalWidth + targetWidth / 2 + offSet;
            }
            else if (pos.x > -targetWidth / 2 + ZHANGJIE_WIDTH - offSet)
            {
                pos.x = -targetWidth / 2 + ZHANGJIE_WIDTH - offSet;
            }
        }
        else if (type == FubenEnum.JING_YING)
        {
            if (pos.x < -jyTotalWidth + targetWidth / 2 + offSet)
            {
                pos.x = -jyTotalWidth + targetWidth / 2 + offSet;
            }
            else if (pos.x > -targetWidth / 2 + ZHANGJIE_WIDTH - offSet)
            {
                pos.x = -targetWidth / 2 + ZHANGJIE_WIDTH - offSet;
            }
        }
        return pos;
    }

    /// <summary>
    /// 进入副本
    /// </summary>
    private void EnterFuben(GameObject go, FubenConf conf)
    {
        if (!FubenManager.Contains(conf.ID))
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("通关之前的所有关卡才能进入！"), 1.5f);
        }
        else if (conf.LevelLimit != 0 && conf.LevelLimit > Global.ActorInfo.Level)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级达到") + conf.LevelLimit + LanguageXml.GetLanguage("才能进入！"), 1.5f);
        }
        else
        {
            // autoData is static, so this saved position outlives the panel and is what
            // OnSceneComplete reopens with.
            autoData.type = currentType;
            if (currentType == FubenEnum.PU_TONG)
            {
                autoData.chapterID = ptZhangjieID;
            }
            else if (currentType == FubenEnum.JING_YING)
            {
                autoData.chapterID = jyZhangjieID;
            }
            GuideInfo guide = go.GetComponent<GuideInfo>();
            if (guide != null)
            {
                guide.isClick = true;

                // A guided grid may have been raised to the guide depth in CreateFuben; it is set
                // back to this panel's stage depth before the enter module opens.
                if (conf.Type == (int)FubenEnum.JING_YING)
                {
                    JyFubenGrid fubGuideGrid = go.GetComponent<JyFubenGrid>();
                    if (fubGuideGrid != null)
                    {
                        fubGuideGrid.SetPanelDepth(depth);
                    }
                }
                else
                {
                    PtFubenGrid fubGuideGrid = go.GetComponent<PtFubenGrid>();
                    if (fubGuideGrid != null)
                    {
                        fubGuideGrid.SetPanelDepth(depth);
                    }
                }
            }

            ModuleManager.Show(ModuleEnum.UI_FUBEN_ENTER, new EnterFubenData(conf.ID, 1, 0));
        }

    }

}
