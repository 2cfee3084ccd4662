/*
 * Builds and drives the main in-game HUD from a prefab that Setup loads asynchronously. Instance
 * returns null until that load finishes. The first access after it activates the prefab, sets the
 * bottom panel depth, caches the main atlas and font, and adds this component, whose Awake
 * attaches the hero head, menu, task/team and chat panels and gathers the AppInfo buttons. Show
 * registers socket listeners and requests task state, and Hide removes them. The CurrentMode
 * setter reconfigures the panels and resource bars per map type. UpdateApp and updateAppNewTag
 * toggle buttons, their group parents and NewAppTag markers from AppOpenManager.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

/// <summary>
/// 主界面的Layer（UI_TOOL_BAR）
/// </summary>
public class Toolbar : MonoBehaviour
{
    private static Toolbar instance;
    public bool isQiLiBtnPress = false;//弃历按钮是否按下
    /// <summary>
    /// Set by LayOutChatToolBar the first time the bubble button is active, so that layout runs
    /// only once; nothing in this class clears it.
    /// </summary>
    private bool isChatLayout; //工具条里的聊天条是否挪动过位置
    public MainHeroHead mainHeroHead;
    public ChatInToolBar chatInToolBar;
    public MainMenu mainMenu;
    public MainTaskAndTeam mainTaskAndTeam;
    private CampResItem campResItem;
    private FubenResItem fubenResItem;
    private BossName bossName;
    public bool IsShowToolbar = true;
    private ToolBarMode currentMode;
    private GameObject popPos;
    private UISprite jingyanSprite;
    private UILabel jingyanLabel;
    /// <summary>
    /// Pixel width of a full experience fill, measured in initExpBar from the left and right marker
    /// children; UpdateExp scales it by Exp / MaxExp.
    /// </summary>
    private float jingyanWidth;
    /// <summary>
    /// Every AppInfo found under this toolbar and the four child panels; Awake starts them all
    /// hidden and UpdateApp decides visibility.
    /// </summary>
    private List<AppInfo> appInfoList;
    /// <summary>
    /// Subset of appInfoList whose open config has newTag &gt; 0; only these are considered by
    /// updateAppNewTag.
    /// </summary>
    private List<AppInfo> newTagAppInfoList;
    private float lastFrameTime = 0;

    public GameObject scrollMsg;

    /// <summary>
    /// Root of the loaded prefab, held here between the load callback and the first Instance
    /// access.
    /// </summary>
    private static GameObject mainMenuGo;
    public static bool isLoadComplete = false;

    #region 静态方法
    public static void Setup()
    {
        // Cleared first so Instance keeps returning null while a new load is in flight.
        isLoadComplete = false;
        // The callback keeps the prefab inactive, so Awake does not run until Instance activates
        // it; the flag is raised last, after the object is stored.
        Main.Instance.StartLoad("UI_TOOL_BAR", (go, tag) => {
            mainMenuGo = go;
            mainMenuGo.SetActive(false);
            GameObject.DontDestroyOnLoad(mainMenuGo);
            isLoadComplete = true;
        });
    }

    public static Toolbar Instance
    {
        get
        {
            // Callers must handle null here, because Setup's load may not have completed yet.
            if (!isLoadComplete)
            {
                return null;
            }
            if (instance == null)
            {
                GameObject MainMenu = mainMenuGo;
                mainMenuGo.SetActive(true);
                GameObject.DontDestroyOnLoad(MainMenu);
                int depth = ModuleManager.BottomDepth;
                // The toolbar panel takes the bottom depth; the child panels are later placed at
                // depth + 1 (and the chat's inner panel at + 2) so they draw above it.
                CommonUtil.GetComponent<UIPanel>(MainMenu.transform, string.Empty).depth = depth;
                TextureLoader.MainUIAtlasCache = NguiUtil.GetUIAtlas(MainMenu, TextureLoader.FixedCacheAtlas.MainUi.ToString());
                TextureLoader.Simhei = NguiUtil.GetUIFont(MainMenu, "simhei");
                // Because the object was activated above, Unity runs Awake inside AddComponent, so
                // the atlas and font caches assigned just before are already set when the child
                // panels are built.
                instance = MainMenu.AddComponent<Toolbar>();
            }
            return instance;
        }
    }
    #endregion

    public ChatInToolBar ChatInToolBar
    {
        get{
            return this.chatInToolBar;
        }
        set{
            this.chatInToolBar = value;
        }
    }

    /// <summary>
    /// 获取底下spwan弹出pos 
    /// </summary>
    public GameObject getPopPos()
    {
        return this.popPos;
    }

    /// <summary>
    /// 检测弃历是否有使用完成
    /// </summary>
    public bool QiLiBtnNotUseOver() 
    {
        if (fubenResItem != null) {
            return fubenResItem.QiLiBtnNotUseOver();
        }
        return false;
    }

    #region 模式设置
    
    public enum ToolBarMode{
        NORMAL          //主城模式
        ,FUBEN          //PVE
        ,ZHENYINGZHAN   //战场
        ,PK_MAP         //PK地图
        ,WORLD_BOSS     //世界boss地图
        ,DONG_YING      //东营
    }
    public ToolBarMode CurrentMode {
        get { return currentMode; }
        set
        {
            // The value is stored before the switch; each case then reapplies that mode's layout
            // to the child panels even if the mode has not changed.
            this.currentMode = value;
			//战场和全屏模式都需要全显示和隐藏
			this.mainHeroHead.ShowOrHideAppOpenTips(true);
            switch (currentMode)
            {
                case ToolBarMode.NORMAL:
                    showNormalToolBar();
                    break;
                case ToolBarMode.FUBEN:
                    showFuBenToolbar();
                    break;
                case ToolBarMode.ZHENYINGZHAN:
                    // Camp-war mode leaves the menu mode and both resource bars as the previous
                    // mode left them.
                    showZhenYingZhanToolbar();
                    break;
                case ToolBarMode.PK_MAP:
                    showPKToolbar();
                    break;
                case ToolBarMode.WORLD_BOSS:
                    showWorldBossToolbar();
                    break;
				case ToolBarMode.DONG_YING:
					ShowDongYingToolBar();
					break;
            }
        }
    }
    #endregion

    #region MonoBehaviou功能
    public void Awake()
    {
        // Order matters: initTransform finds jingyanSprite before initExpBar positions it, and the
        // child panels must exist before generateAppInfoList reads their transforms.
        initTransform();
        initExpBar();
        generateChildTransform();
        generateAppInfoList();
    }

    private void initTransform()
    {
        popPos = transform.Find("rightItem/popPos").gameObject;
        jingyanSprite = CommonUtil.GetComponent<UISprite>(transform, "rightItem/jingyan/jingyanSprite");
        jingyanLabel = CommonUtil.GetComponent<UILabel>(transform, "rightItem/jingyan/jingyanLabel");
        scrollMsg = transform.Find("rightItem/scrollMsg").gameObject;
        scrollMsg.gameObject.SetActive(false);
    }

    private void initExpBar()
    {
        Transform left = transform.Find("rightItem/jingyan/left");
        Transform right = transform.Find("rightItem/jingyan/right");
        UISprite border = CommonUtil.GetComponent<UISprite>(transform, "rightItem/jingyan/borderSprite");
        // Worked example: left marker x = -200, right x = 200 gives a border 404 wide starting at
        // -202, so it overhangs the fill by 2 on each side.
        border.width = (int)(right.localPosition.x - left.localPosition.x + 4);
        border.transform.localPosition = new Vector3(left.localPosition.x - 2, 10);
        // Same markers give a full fill width of 398, starting at the left marker x of -200.
        jingyanWidth = right.localPosition.x - left.localPosition.x - 2;
        jingyanSprite.transform.localPosition = new Vector3(left.localPosition.x, 14);

        ResizeUtil.AlignToBottom(transform.Find("rightItem").gameObject);
    }
    private void generateChildTransform()
    {
        generateMainHeroHead();
        generateMainMenu();
        generateMainTaskAndTeam();
        generateChatInToolBar();
    }

    private void generateMainHeroHead()
    {
        if (mainHeroHead == null)
        {
            mainHeroHead = MainHeroHead.Instance;
            // Each child panel is placed one depth above the toolbar's own panel so it renders on
            // top.
            mainHeroHead.transform.GetComponent<UIPanel>().depth = CommonUtil.GetComponent<UIPanel>(transform, string.Empty).depth + 1;
        }
    }

    private void generateMainMenu()
    {
        if (mainMenu == null)
        {
            mainMenu = MainMenu.Instance;
            mainMenu.transform.GetComponent<UIPanel>().depth = CommonUtil.GetComponent<UIPanel>(transform, string.Empty).depth + 1;
        }
    }

    private void generateMainTaskAndTeam()
    {
        if (mainTaskAndTeam == null)
        {
            mainTaskAndTeam = MainTaskAndTeam.Instance;
            mainTaskAndTeam.transform.GetComponent<UIPanel>().depth = CommonUtil.GetComponent<UIPanel>(transform, string.Empty).depth + 1;
        }
    }

    private void generateChatInToolBar()
    {
        if (chatInToolBar == null)             
        {
            chatInToolBar = ChatInToolBar.initShow();
			chatInToolBar.transform.GetComponent<UIPanel>().depth = CommonUtil.GetComponent<UIPanel>(transform, string.Empty).depth + 1;
            // The chat's inner liaotianPanel goes one level higher still, above the rest of the
            // chat panel.
            CommonUtil.GetComponent<UIPanel>(chatInToolBar.transform, "liaotianPanel").depth = CommonUtil.GetComponent<UIPanel>(transform, string.Empty).depth + 2;
        }
    }

    private void generateAppInfoList()
    {
        newTagAppInfoList = new List<AppInfo>();
        // Buttons are gathered from the toolbar itself and then from each child panel, so the
        // panels must already be assigned.
        appInfoList = CommonUtil.GetComponentsInChildren<AppInfo>(transform, null);
        appInfoList.AddRange(CommonUtil.GetComponentsInChildren<AppInfo>(mainHeroHead.transform, null));
        appInfoList.AddRange(CommonUtil.GetComponentsInChildren<AppInfo>(mainMenu.transform, null));
        appInfoList.AddRange(CommonUtil.GetComponentsInChildren<AppInfo>(mainTaskAndTeam.transform, null));
        appInfoList.AddRange(CommonUtil.GetComponentsInChildren<AppInfo>(chatInToolBar.transform, null));
        for (int i = 0; i < appInfoList.Count; i++)
        {
            // The button id is the key into appOpenConfMap; a positive newTag marks it for
            // new-feature hints.
            if (ConfigManager.Instance.appOpenConfMap[appInfoList[i].id].newTag > 0)
            {
                newTagAppInfoList.Add(appInfoList[i]);
            }
        }
        foreach (AppInfo info in appInfoList)
        {
            // All buttons start hidden; UpdateApp later shows the ones AppOpenManager reports as
            // open.
            info.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Hide/show
    public void Hide()
    {
        // Clears the per-session input flags and removes all three socket listeners that Show and
        // ApplyTaskState register.
        isQiLiBtnPress = false;
        isFastWalk = false;
        gameObject.SetActive(false);
        hideChildTransform();
        SocketManager.RemoveCmdListener(6319u, OnCmd_6319);
        SocketManager.RemoveCmdListener(6103u, OnCmd_6103);
        SocketManager.RemoveCmdListener(3005u, OnCmd_3005);
    }

    private void hideChildTransform()
    {
        mainMenu.Hide();
        mainHeroHead.Hide();
        mainTaskAndTeam.Hide();
        // Unity's object bool check is false for a missing or destroyed bar, so only a live camp
        // bar is destroyed.
        if (campResItem)
        {
            campResItem.Destroy();
        }
        chatInToolBar.Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.position = Global.GUIRootOffset;
        // Without actor data, Show returns after activating the object, without listeners or child
        // panels; the popup appears only in debug builds.
        if (Global.ActorInfo == null)
        {
            if (Global.IsDebug)
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("用户数据为空"), 1.5f);
            return;
        }
        // Listeners are added before the task request goes out, and the guild check runs last
        // because it reads the chat panel and relayouts it.
        addCommandListener();
        ApplyTaskState();
        showChildTransform();
        CheckGuild();
    }

    private void showChildTransform()
    {
        UpdateExp();
        mainHeroHead.Show();
        chatInToolBar.Show();
        mainMenu.Show();
        mainTaskAndTeam.Show();
    }
    #endregion
    #region UI更新
    public void UpdateLevel()
    {
        mainHeroHead.UpdateNameAndLevel();
    }
    public void UpdateForce(int force)
    {
        mainHeroHead.UpdateForce(force);
    }

    public void UpdateVip()
    {
        mainHeroHead.UpdateVip();
    }

    public void UpdateBaseResource()
    {
        mainHeroHead.UpdateBaseResource();
    }

    public void UpdateExp()
    {
        // Worked example: Exp 250, MaxExp 1000 and a 398-pixel full width give (int)99.5 = 99
        // pixels, and the label reads "25.00%".
        jingyanSprite.width = (int)((float)Global.ActorInfo.Exp / (float)Global.ActorInfo.MaxExp * jingyanWidth);
        // With zero experience the fill sprite is hidden rather than drawn at width 0.
        jingyanSprite.gameObject.SetActive(Global.ActorInfo.Exp != 0);
        jingyanLabel.text = ((float)Global.ActorInfo.Exp * 100.0f / (float)Global.ActorInfo.MaxExp).ToString("0.00")+"%";
    }
    #endregion

    #region 任务逻辑
    /// <summary>
    /// 其他的事件监听
    /// </summary>
    void addCommandListener()
    {
        SocketManager.AddCmdListener(6103u, OnCmd_6103);
        SocketManager.AddCmdListener(3005u, OnCmd_3005);
    }

    /// <summary>
    /// 检查任务状态
    /// </summary>
    public void ApplyTaskState()
    {
        // The listener goes on before the 6318 request is sent, so the 6319 reply is caught; the
        // handler removes itself after one reply.
        SocketManager.AddCmdListener(6319u, OnCmd_6319);
        SocketManager.Send(6318u);
    }

    /// <summary>
    /// 服务器接受任务的返回
    /// </summary>
    void OnCmd_6319(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6319u, OnCmd_6319);
        SocketEvent socketEvt = (SocketEvent)e;
        Cmd_6319 cmd = new Cmd_6319(socketEvt.Data);
        if (mainTaskAndTeam != null)
        {
            // The reply is parsed even when the task panel is absent, but it is only applied when
            // the panel exists.
            mainTaskAndTeam.refrashTaskRedPoint(cmd);
        }
    }

    /// <summary>
    /// 服务器推抢红包
    /// </summary>
    void OnCmd_6103(BaseEvent e)
    {
        SocketEvent socketEvt = (SocketEvent)e;
        Cmd_6103 cmd = new Cmd_6103(socketEvt.Data);
        // Shows the message from the pushed command as a short popup lasting 1.5 seconds.
        PopGetItem.ShowSimplePop(cmd.GetError(), 1.5f);
    }
    #endregion

    #region 聊天
    /// <summary>
    /// 添加聊天记录
    /// </summary>
    public void UpdateChat(ChatMessageInfo info)
    {
        chatInToolBar.UpdateChat(info);
    }
    #endregion

    #region 副本资源管理

    /// <summary>
    /// 副本资源刷新
    /// </summary>
    public void UpdateFuBenRes()
    {
        if (fubenResItem != null)
        {
            fubenResItem.UpdateFuBenRes();
        }
    }
    #endregion

    #region 阵营资源管理
    /// <summary>
    /// 阵营资源刷新
    /// </summary>
    public void UpdateCampRes(ackCampCoin_SC ackCampCoin)
    {
        if (campResItem != null)
        {
            campResItem.UpdateCampRes(CampManager.Instance.ackCampCoin);
        }
    }
    #endregion

    #region 公会按钮隐藏
    void OnCmd_3005(BaseEvent e)
    {
        CheckGuild();
    }

    public void CheckGuild()
    {
        // The guild button is the chat grid's voiceBtn_4; it is hidden when GuildID is 0, then the
        // chat bar is relaid out to close or open the gap.
        GameObject guildBtn = CommonUtil.GetComponent<UIButton>(chatInToolBar.transform, "chatGrid/voiceBtn_4").gameObject;
        if (Global.ActorInfo.GuildID == 0)
            guildBtn.SetActive(false);
        else
            guildBtn.SetActive(true);

        chatInToolBar.ChatToolBarLayOut();
    }
    #endregion

    #region 按钮
    /// <summary>
    /// 按钮功能开放
    /// </summary>
    public void UpdateApp()
    {
        List<Transform> emptyParent = new List<Transform>();
        for (int i = 0; i < appInfoList.Count; i++)
        {
            AppInfo info = appInfoList[i];
            if (info == null || info.gameObject == null || info.transform == null)
            { continue; }
            // A button is shown if its feature is already open or is opening right now; otherwise
            // it is hidden.
            if (AppOpenManager.Contains(info.id))
            {
                info.gameObject.SetActive(true);
            }
            else if (AppOpenManager.CurrentOpen(info.id))
            {
                info.gameObject.SetActive(true);
            }
            else
            {
                info.gameObject.SetActive(false);
            }
            // Each group parent is recorded once, so the second pass visits every group exactly
            // one time.
            if (info.parentTransform != null && !emptyParent.Contains(info.parentTransform))
            {
                emptyParent.Add(info.parentTransform);
            }
        }
        for (int i = 0; i < emptyParent.Count; i++)
        {
            Transform trans = emptyParent[i];
            if (trans == null || trans.gameObject == null)
            { continue; }
            // A group stays visible if at least one AppInfo child is open; for example, a group of
            // three buttons with none open is hidden as a whole.
            bool active = false;
            List<AppInfo> infos = CommonUtil.GetComponentsInChildren<AppInfo>(trans, null);
            for (int j = 0; j < infos.Count; j++)
            {
                AppInfo info = infos[j];
                if (AppOpenManager.Contains(info.id) || AppOpenManager.CurrentOpen(info.id))
                {
                    active = true;
                    break;
                }
            }
            trans.gameObject.SetActive(active);
        }
        mainMenu.UpdateApp();
        LayOutChatToolBar();
    }
    //更新新功能按钮提示
    public void updateAppNewTag()
    {
        List<Transform> emptyTags = new List<Transform>();
        List<Transform> notEmptyTags = new List<Transform>();
        // notEmptyTag holds ids of open buttons that should show a hint; notEmptyTags holds their
        // parents; emptyTags holds parents of open buttons without a hint.
        List<int> notEmptyTag = new List<int>();
        for (int i = 0; i < newTagAppInfoList.Count; i++)
        {
            if (AppOpenManager.Contains(newTagAppInfoList[i].id))
            {
                if (AppOpenManager.IsShowNewAppTag(newTagAppInfoList[i].id))
                {
                    notEmptyTag.Add(newTagAppInfoList[i].id);
                    // A grouped button's hint is shown on its parent only; buttons without a
                    // parent get the NewAppTag on themselves.
                    if (newTagAppInfoList[i].parentTransform != null)
                    {
                        if (!notEmptyTags.Contains(newTagAppInfoList[i].parentTransform))
                        {
                            notEmptyTags.Add(newTagAppInfoList[i].parentTransform);
                        }
                    }
                    else
                    {
                        if (newTagAppInfoList[i].gameObject.GetComponent<NewAppTag>() == null)
                        {
                            newTagAppInfoList[i].gameObject.AddComponent<NewAppTag>();
                        }
                    }
                }
                else
                {
                    if (newTagAppInfoList[i].parentTransform != null)
                    {
                        emptyTags.Add(newTagAppInfoList[i].parentTransform);
                    }
                }
            }
            else
            {
                // Features that are not open lose their hint marker.
                Destroy(newTagAppInfoList[i].gameObject.GetComponent<NewAppTag>());
            }
        }
        for (int i = 0; i < emptyTags.Count; i++)
        {
                // A parent loses its marker only if no other child in the same pass asked for one.
                if (!notEmptyTags.Contains(emptyTags[i]))
                {
                    NewAppTag newAppTag = emptyTags[i].GetComponent<NewAppTag>();
                    GameObject.Destroy(newAppTag);
                }

        }
        if (notEmptyTags.Count > 0)
        {
            for (int i = 0; i < notEmptyTags.Count; i++)
            {
                bool active = false;
                // For each hinted parent the children are rescanned, and the marker stays only if
                // one of their ids is in notEmptyTag.
                List<AppInfo> infos = CommonUtil.GetComponentsInChildren<AppInfo>(notEmptyTags[i], null);
                for (int j = 0; j < infos.Count; j++)
                {
                    if (notEmptyTag.Contains(infos[j].id))
                    {
                        active = true;
                        break;
                    }
                }
                if (notEmptyTags[i] != null && notEmptyTags[i].gameObject != null)
                {
                    if (active)
                    {
                        // The marker is added only when absent, so repeated calls do not stack
                        // components.
                        if (notEmptyTags[i].gameObject.GetComponent<NewAppTag>() == null)
                        {
                            NewAppTag newAppTag = notEmptyTags[i].gameObject.AddComponent<NewAppTag>();
                        }
                    }
                    else
                    {
                        GameObject.Destroy(notEmptyTags[i].gameObject.GetComponent<NewAppTag>());
                    }
                }
            }
        }
    }

    private void LayOutChatToolBar()
    {
        // Runs the chat layout only the first time the bubble button is active; later calls are
        // skipped by isChatLayout.
        if (chatInToolBar != null && chatInToolBar.paopaoBtn.gameObject.activeSelf && !isChatLayout)
        {
            chatInToolBar.ChatToolBarLayOut();
            isChatLayout = true;
        }
    }

    public AppInfo GetAppInfo(int id)
    {
        // Linear search that returns the first button with the id, or null if none matches.
        foreach (AppInfo info in appInfoList)
        {
            if (info.id == id)
            {
                return info;
            }
        }

        return null;
    }

    public List<AppInfo> GetAppInfoList()
    {
        return appInfoList;
    }

    public List<GuideInfo> GetGuildInfoList()
    {
        // Guide markers are collected from the menu, hero head and task panels only, skipping any
        // panel that is missing.
        List<GuideInfo> guilds = new List<GuideInfo>();
        if (mainMenu)
            guilds.AddRange(CommonUtil.GetComponentsInChildren<GuideInfo>(this.mainMenu.transform, null));
        if (mainHeroHead)
            guilds.AddRange(CommonUtil.GetComponentsInChildren<GuideInfo>(this.mainHeroHead.transform, null));
        if (mainTaskAndTeam)
            guilds.AddRange(CommonUtil.GetComponentsInChildren<GuideInfo>(mainTaskAndTeam.transform, null));

        return guilds;
    }
    #endregion

    #region  动态创建UI
    public void ShowOtherUI(bool show)
    {
        this.IsShowToolbar = show;
        if (show)
        {
            // The shown time is written to both this toolbar and TaskUIItem before the panels come
            // back.
            lastFrameTime = Time.time;
            TaskUIItem.lastFrameTime = Time.time;
            transform.localPosition = Global.GUIRootOffset;
            MoveJoystick.Instance.gameObject.SetActive(true);
            showChildTransform();
            mainTaskAndTeam.updateExtend();
        }
        else
        {
            hideChildTransform();
            // Hiding moves the toolbar off-screen instead of deactivating it, and also hides the
            // joystick.
            transform.localPosition = new UnityEngine.Vector3(10000, 0, 0);
            MoveJoystick.Instance.gameObject.SetActive(false);
        }
    }

    public ChatInToolBar onlyShowChatInToolBar()
    {
        // Hides every child panel, which also destroys a live camp bar, then brings back only the
        // chat panel.
        hideChildTransform();
        chatInToolBar.Show();
        return chatInToolBar;
    }

    public void showCenterLabel(string text, bool isBoss = false,float time = 1.0F)
    {
        if(bossName == null) 
        {
            // The label is created through a callback; the requested text is shown when it
            // arrives, and later calls reuse the stored label directly.
            BossName.GetBossName(false, (bn) => { 
                bossName = bn; 
                bossName.transform.parent = this.transform;
                bossName.transform.localPosition = Vector3.zero;
                bossName.showCenterLabel(text,isBoss, time); });
        }else{
            bossName.showCenterLabel(text,isBoss, time);
        }
    }
    #endregion

    #region 模式不同时的Toolbar

    private void ShowDongYingToolBar()
    {
        this.mainHeroHead.hideTargetLevel();
        this.mainMenu.showWorldBossMode();
        this.mainTaskAndTeam.Show();
        this.chatInToolBar.changeToNormal();
    }

    private void showNormalToolBar()
    {
        this.mainHeroHead.showTargetLevel();
        this.mainMenu.showNormalMode();
        this.mainTaskAndTeam.Show();
        this.chatInToolBar.changeToNormal();
        hideCampResItem();
        hideFubenResItem();
    }

    private void showFuBenToolbar()
    {
        this.mainHeroHead.hideTargetLevel();
        this.mainHeroHead.ShowOrHideAppOpenTips(false);
        this.mainMenu.showFuBenMode();
        this.mainTaskAndTeam.Show();
        this.chatInToolBar.changeToNormal();
        showFubenResItem();
        hideCampResItem();
    }

    private void showPKToolbar()
    {
        this.mainHeroHead.showTargetLevel();
        this.mainMenu.showNormalMode();
        this.mainTaskAndTeam.Show();
        this.chatInToolBar.changeToNormal();
        showCampResItem();
        hideFubenResItem();
    }

    private void showZhenYingZhanToolbar()
    {
        this.mainHeroHead.hideTargetLevel();
        this.mainTaskAndTeam.Show();
        this.chatInToolBar.changeToCampWar();
    }

    private void showWorldBossToolbar()
    {
        this.mainHeroHead.hideTargetLevel();
        this.mainMenu.showWorldBossMode();
        this.mainTaskAndTeam.Hide();
        this.chatInToolBar.changeToNormal();
        hideFubenResItem();
        hideCampResItem();
    }
    #endregion

    #region 资源条

    private void showFubenResItem()
    {
        if (fubenResItem == null)
        {
            // The bar is created only while the field is null, then parented here, positioned at
            // the toolbar's origin, filled and placed.
            fubenResItem = FubenResItem.GetFubenResItem(false);
            fubenResItem.transform.parent = transform;
            fubenResItem.transform.localPosition = Vector3.zero;
            fubenResItem.UpdateFuBenRes();
            fubenResItem.UpDatePos();
        }
    }
    
    private void hideFubenResItem()
    {
        if (fubenResItem != null)
        {
            fubenResItem.Destroy();
        }
    }
    
    private void showCampResItem()
    {
        if (campResItem == null)
        {
            campResItem = CampResItem.GetCampResItem();
            campResItem.transform.parent = transform;
            campResItem.transform.localPosition = Vector3.zero;
            campResItem.UpdateCampRes(CampManager.Instance.ackCampCoin);
            // The camp bar is filled from CampManager's current coins and then pinned to the top
            // of the screen.
            ResizeUtil.AlignToTop(campResItem.gameObject);
        }
    }
    
    private void hideCampResItem()
    {
        if (campResItem != null)
        {
            campResItem.Destroy();
        }
    }
    #endregion

    #region 摇杆
    public enum JianTouShouShi_Direction
    { up = 1, down = 2, left = 3, right = 4, }

    bool isFastWalk;
    public void ChangeWalkView(bool isFastWalk)
    {
        // The flag is stored only in dungeon mode; Hide clears it.
        if (currentMode != ToolBarMode.FUBEN)
            return;
        if (this.isFastWalk != isFastWalk)
        {
            this.isFastWalk = isFastWalk;
        }
    }
    #endregion

    //移动 和 攻击 事件处理
    public void showFingerGesturesView(JianTouShouShi_Direction direction, float speed = 0.5F)
    {
        if (fubenResItem != null)
        {
            fubenResItem.showFingerGesturesView(direction, speed);
        }
    }

    public void hideFingerGesturesView(float speed = 0.3F)
    {
        if (fubenResItem != null)
        {
            fubenResItem.hideFingerGesturesView(speed);
        }
    }

    public void Update()
    {
        if (TaskManager.Instance.completeOver)
        {
            // The flag is cleared before the animation starts, so each completion set by
            // TaskManager plays the animation once per frame check.
            TaskManager.Instance.completeOver = false;
            TaskManager.Instance.completeTaskAnimator();
        }
    }

    #region 新手指引

    public void showXinShowTips()
    {
        // Forwards the beginner hint to the task panel, which must already exist.
        mainTaskAndTeam.showXinShowTips();
    }
    public void DeleteXinShouTips()
    {
        mainTaskAndTeam.DeleteXinShouTips();
    }
    #endregion
}
