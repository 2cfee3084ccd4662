/*
 * Builds and drives the main-menu HUD, a set of NGUI button lists. Setup loads the UI_MainMenu
 * prefab through Main.StartLoad, and the load callback keeps the object inactive and persistent
 * across scene loads. The first read of Instance activates it, sets its panel depth and position,
 * and attaches this component, whose Awake finds every list and button by path, resets the list
 * positions and wires click, module and online-gift listeners. Three grouped buttons (peiyang,
 * shouji, shangcheng) open child grids, and opening one closes the others; hideChildBtns closes an
 * open group by calling its toggle handler again with a null sender. zhedieBtn tweens bottomList
 * and rightList away from and back to their base positions, and zhedieFlag records which state
 * they are in for OnZhedieClick, OnTweenFinish, OpenBottomList and showBtns. The show*Mode methods
 * choose which lists are visible, and the online gift countdown ticks once a second against the
 * manager's left_time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainMenu : MonoBehaviour
    {
        /// <summary>
        /// Component cached by the Instance getter; stays null until that getter first runs after
        /// loading has finished.
        /// </summary>
        private static MainMenu instance;
        private Transform topParent;
        private Transform bottomParent;
        private Transform topList;
        private Transform bottomList;
        private Transform leftList;
        private Transform rightList;
        private Transform activityBtn;//活动按钮
        private Transform leftList2;//左侧图标2


        /// <summary>
        /// Filled once in initTransform and reversed in initTransFormState, so LayoutChildren gives
        /// index 0 to the last child in hierarchy order.
        /// </summary>
        private List<Transform> topChildList; //icon
        private List<Transform> bottomChildList; //icon
        private List<Transform> leftChildList; //icon
        private List<Transform> rightChildList; //icon

        /// <summary>
        /// Each button group pairs a child grid with the BoxCollider on that grid. Update treats a
        /// click on either the grid collider or the group button's collider as staying inside the
        /// group.
        /// </summary>
        private UIGrid shoujiChildGrid;
        private BoxCollider shoujiBoxCollider;//手机组合的按钮collider
        private UISprite peiyangChildGrid;
        private BoxCollider peiyangBoxCollider;//培养组合的按钮collider

        private UIGrid shangchengChildGrid;
		private BoxCollider shangchengBoxCollider;//商城组合的按钮collider

        /// <summary>
        /// True while bottomList and rightList are expanded at their base positions. It starts true
        /// to match initTransFormState, which places both lists at HENG_BASE_POS and SHU_BASE_POS.
        /// </summary>
        private bool zhedieFlag = true;

        #region 按钮

        private UIButton zhaomuBtn;
        private UIButton youjianBtn;
        private UIButton fuliBtn;//福利
        private UIButton shangchengBtn;//商城
        private BoxCollider shangchengBtnCollider; //商城按钮
        private UIButton rechargeBtn;
        private UIButton firstRechargeBtn;

        private UIButton wanfaBtn;
        private UIButton fubenBtn;
        private UIButton xiakeBtn;
        private UIButton zhuangbeiBtn;
        private UIButton zhenxingBtn;
        private UIButton peiyangBtn;
        private BoxCollider peiyangBtnBoxCollider;
        private UIButton shoujiBtn;

        private BoxCollider shoujiBtnBoxCollider;

        private UIButton jueshaBtn;
        private UIButton baoshiBtn;//宝石
        private UIButton jingmaiBtn;//经脉
        private UIButton lianhuaBtn;//炼化
        private UIButton baokuBtn; //宝库
        private UIButton oldBaokuBtn;
        private UIButton shangcheng2Btn;//商城2

        private UIButton tujianBtn;

        private UIButton zhenyingBtn;
        private UIButton menpaiBtn;
        private UIButton paihangBtn;
        private UIButton jianghuBtn;//江湖
        private UIButton beibaoBtn;
        private UIButton zhedieBtn;
        /// <summary>
        /// zhedieIcon_1 is shown while the lists are expanded and zhedieIcon_2 while they are
        /// collapsed; every branch that flips zhedieFlag swaps them together.
        /// </summary>
        private UISprite zhedieIcon_1;
        private UISprite zhedieIcon_2;

        /// <summary>
        /// Both particles are created in Awake and are destroyed and set to null on the first click
        /// of their button, so every later use checks for null first.
        /// </summary>
        private NguiParticle activityParticle;
        private NguiParticle firstRechargeParticle;

        #endregion

        //在线礼包
        private UILabel onlineGiftTimeTxt;
        private GameObject onlineSprite;
        /// <summary>
        /// Whole seconds left on the online gift. It is copied from OnlineGiftInfo.left_time,
        /// counted down by UpdateOnlineTime and written back to the manager on each tick.
        /// </summary>
        private int onlineTime;

        #region 静态资源初始化
        /// <summary>
        /// Expanded local position of bottomList. Collapsing moves x right by 130 per child, so 6
        /// children give a target x of 745 + 780 = 1525 at y -410.
        /// </summary>
        private static Vector3 HENG_BASE_POS = new Vector3(745, -410); //横
        /// <summary>
        /// Expanded local position of rightList. Collapsing moves y down by 140 per child, so 3
        /// children give a target y of -270 - 420 = -690.
        /// </summary>
        private static Vector3 SHU_BASE_POS = new Vector3(875, -270); //竖

        #endregion

        /// <summary>
        /// False from Setup until the load callback runs; Instance returns null for this whole
        /// window.
        /// </summary>
        public static bool isLoadComplete = false;

        /// <summary>
        /// These strings serve as PlayerPrefs keys. OnModuleShowEvent sets two of them to 1 so the
        /// camp tip is shown only once.
        /// </summary>
        public static string isShowTipsGuideByCampPanel = "isShowTipsGuideByCampPanel";
        public static string isShowTipsGuideByTask = "isShowTipsGuideByTask";
        public static string isShowTipsGuideByClickCampBtn = "isShowTipsGuideByClickCampBtn";

        /// <summary>
        /// Load callback for Setup. It stores the prefab instance in mainMenuGo, hides it and
        /// exempts it from scene unloading before flagging the load complete. Instance relies on
        /// mainMenuGo being set before isLoadComplete becomes true.
        /// </summary>
        private static Action<GameObject, String> setmainmenuCompleted = delegate(GameObject go, string tag)
        {
            mainMenuGo = go;
            mainMenuGo.SetActive(false);
            DontDestroyOnLoad(mainMenuGo);
            isLoadComplete = true;
        };

        /// <summary>
        /// Must run before Instance is used. It clears the flag first, so Instance reports null
        /// until the new load finishes.
        /// </summary>
        public static void Setup()
        {
            isLoadComplete = false;
            Main.Instance.StartLoad("UI_MainMenu", setmainmenuCompleted);
        }
		

        /// <summary>
        /// Creates the component lazily on the first read after loading. The object is activated
        /// before AddComponent so that Awake runs at once; Awake then deactivates it again, and it
        /// stays hidden until Show or one of the show*Mode methods runs.
        /// </summary>
        public static MainMenu Instance 
        {
            get
            {
                if (isLoadComplete == false)
                    return null;
            
                if (instance == null)
                {
                    mainMenuGo.SetActive(true);
                    // The menu panel takes ModuleManager.BottomDepth, which places it at the depth
                    // reserved for the bottom layer.
                    int depth = ModuleManager.BottomDepth;
                    CommonUtil.GetComponent<UIPanel>(mainMenuGo.transform).depth = depth;
                    mainMenuGo.transform.localPosition = Global.GUIRootOffset;
                    instance = mainMenuGo.AddComponent<MainMenu>();
                }
                return instance;
            }
        }





		
        /// <summary>
        /// The order matters: initTransformState and addEvent both use the fields that
        /// initTransform assigns.
        /// </summary>
        public void Awake()
        {
            // Keeps the freshly attached menu hidden; callers reveal it through Show,
            // showNormalMode, showFuBenMode or showWorldBossMode.
            gameObject.SetActive(false);
            initTransform();
            initTransFormState();
            addEvent();
        }

        private static GameObject mainMenuGo;

        /// <summary>
        /// Resolves every list and button by a fixed child path under topParent or bottomParent. If
        /// any path is missing, the later member access on the lookup result throws, so the prefab
        /// hierarchy and these strings must change together.
        /// </summary>
        private void initTransform()
        {
            topParent = transform.Find("topParent");
            bottomParent = transform.Find("bottomParent");
            topList = transform.Find("topParent/topList");
            bottomList = transform.Find("bottomParent/bottomList");
            leftList = transform.Find("topParent/leftList");
            rightList = transform.Find("bottomParent/rightList");
            leftList2 = transform.Find("topParent/leftList2");
            

            topChildList = CommonUtil.GetChildList(topList, false);
            bottomChildList = CommonUtil.GetChildList(bottomList, false);
            leftChildList = CommonUtil.GetChildList(leftList, false);
            rightChildList = CommonUtil.GetChildList(rightList, false);
           

            zhaomuBtn = CommonUtil.GetComponent<UIButton>(topParent, "topList/zhaomuBtn");
            youjianBtn = CommonUtil.GetComponent<UIButton>(topParent, "topList/youjianBtn");
            fuliBtn = CommonUtil.GetComponent<UIButton>(topParent, "topList/fuliBtn");
            rechargeBtn = CommonUtil.GetComponent<UIButton>(topParent, "topList/rechargeBtn");
            firstRechargeBtn = CommonUtil.GetComponent<UIButton>(topParent, "leftList2/firstRechargeBtn");

            wanfaBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/wanfaBtn");
            fubenBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/fubenBtn");
            xiakeBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/xiakeBtn");
            zhuangbeiBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/zhuangbeiBtn");
            zhenxingBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/zhenxingBtn");

            //peiyangBtn组合
            peiyangBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/peiyangBtn");
            
            // Registers the guide marker on peiyangBtn; baoshiBtn and jingmaiBtn below use the
            // same GuideUtils call.
            GuideUtils.AddGuideInfo(peiyangBtn.gameObject, GuideEnum.BtnGuide92);
           
            peiyangBtnBoxCollider = peiyangBtn.gameObject.GetComponent<BoxCollider>();
            // Each group's child grid starts hidden and is shown only by its toggle handler. The
            // collider on the grid itself is what Update tests against.
            peiyangChildGrid = CommonUtil.GetComponent<UISprite>(bottomParent, "bottomList/peiyangBtn/peiyangChildGrid");
            peiyangBoxCollider = peiyangChildGrid.gameObject.GetComponent<BoxCollider>();
            peiyangChildGrid.gameObject.SetActive(false);

            //shoujiBtn 组合
            shoujiBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/shoujiBtn");
            
            shoujiBtnBoxCollider = shoujiBtn.gameObject.GetComponent<BoxCollider>();
            shoujiChildGrid = CommonUtil.GetComponent<UIGrid>(bottomParent, "bottomList/shoujiBtn/shoujiChildGrid");
            shoujiBoxCollider = shoujiChildGrid.gameObject.GetComponent<BoxCollider>();
            shoujiChildGrid.gameObject.SetActive(false);

            // 商城 组合
            shangchengBtn = CommonUtil.GetComponent<UIButton>(topParent, "topList/shangchengBtn");
            shangchengBoxCollider = shoujiBtn.gameObject.GetComponent<BoxCollider>();
            shangchengChildGrid = CommonUtil.GetComponent<UIGrid>(topParent, "topList/shangchengBtn/shangchengChildGrid");
            // This assignment leaves shangchengBoxCollider pointing at the shangcheng grid's own
            // collider, which OnShangchengClick sizes through its UISprite.
            shangchengBoxCollider = shangchengChildGrid.gameObject.GetComponent<BoxCollider>();
            shangchengChildGrid.gameObject.SetActive(false);

            //组合中的按钮
            jueshaBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/peiyangBtn/peiyangChildGrid/jueshaBtn");
            baoshiBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/baoshiBtn");
            GuideUtils.AddGuideInfo(baoshiBtn.gameObject, GuideEnum.BtnGuide23);
            jingmaiBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/peiyangBtn/peiyangChildGrid/jingmaiBtn");//经脉
            GuideUtils.AddGuideInfo(jingmaiBtn.gameObject, GuideEnum.BtnGuide72);
            tujianBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/shoujiBtn/shoujiChildGrid/tujianBtn");//图鉴
            oldBaokuBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/shoujiBtn/shoujiChildGrid/baokuBtn");//宝库
            lianhuaBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "bottomList/peiyangBtn/peiyangChildGrid/lianhuaBtn");//炼化

            zhenyingBtn = CommonUtil.GetComponent<UIButton>(topParent, "leftList/zhenyingBtn");
            menpaiBtn = CommonUtil.GetComponent<UIButton>(topParent, "leftList/menpaiBtn");
            paihangBtn = CommonUtil.GetComponent<UIButton>(topParent, "leftList/paihangBtn");
            jianghuBtn = CommonUtil.GetComponent<UIButton>(topParent, "leftList/jianghuBtn");

            //在线礼包
            onlineSprite = CommonUtil.GetComponent<UISprite>(bottomParent, "rightList/onlineGiftBtn/Sprite").gameObject;
            onlineGiftTimeTxt = CommonUtil.GetComponent<UILabel>(bottomParent, "rightList/onlineGiftBtn/Label");
            onlineGiftTimeTxt.trueTypeFont = TextureLoader.Simhei;
            onlineGiftTimeTxt.text = string.Empty;
            // ResizeFreely lets the label width follow the countdown text as it changes length.
            onlineGiftTimeTxt.overflowMethod = UILabel.Overflow.ResizeFreely;
            onlineGiftTimeTxt.fontSize = 25;
            beibaoBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "rightList/beibaoBtn");
            zhedieBtn = CommonUtil.GetComponent<UIButton>(bottomParent, "zhedieBtn");
            zhedieIcon_1 = CommonUtil.GetComponent<UISprite>(bottomParent, "zhedieBtn/icon_1");
            zhedieIcon_2 = CommonUtil.GetComponent<UISprite>(bottomParent, "zhedieBtn/icon_2");

            // activityBtn is a plain Transform found under topList, not a UIButton; addEvent wires
            // its click handler directly.
            activityBtn = topList.Find("activeBtn");
            baokuBtn = CommonUtil.GetComponent<UIButton>(topParent, "topList/shangchengBtn/shangchengChildGrid/baokuBtn");
            shangcheng2Btn = CommonUtil.GetComponent<UIButton>(topParent, "topList/shangchengBtn/shangchengChildGrid/shangchengBtn");

            // The particles are parented to their buttons before the two parents are aligned, so
            // they follow whatever alignment ResizeUtil applies.
            AddFirstRechargeNp();
            AddActivityNp();
            ResizeUtil.AlignToTop(topParent.gameObject);
            ResizeUtil.AlignToBottom(bottomParent.gameObject);

            //添加引导
            GuideInfo guideInfo;
            guideInfo = fubenBtn.gameObject.GetComponent<GuideInfo>();
            if (guideInfo == null)
            {
                guideInfo = fubenBtn.gameObject.AddComponent<GuideInfo>();
            }
            guideInfo.id = 99;
            guideInfo.transform = fubenBtn.transform;

            guideInfo = shoujiBtn.gameObject.GetComponent<GuideInfo>();
            if (guideInfo == null)
            {
                guideInfo = shoujiBtn.gameObject.AddComponent<GuideInfo>();
            }
            guideInfo.id = 93;
            guideInfo.transform = shoujiBtn.transform;

            guideInfo = tujianBtn.gameObject.GetComponent<GuideInfo>();
            if (guideInfo == null)
            {
                guideInfo = tujianBtn.gameObject.AddComponent<GuideInfo>();
            }
            guideInfo.id = 95;
            guideInfo.transform = tujianBtn.transform;

            guideInfo = lianhuaBtn.gameObject.GetComponent<GuideInfo>();
            if (guideInfo == null)
            {
                guideInfo = lianhuaBtn.gameObject.AddComponent<GuideInfo>();
            }
            guideInfo.id = GuideEnum.BtnGuide111;
            guideInfo.transform = lianhuaBtn.transform;
        }

        /// <summary>
        /// Parenting to the button and zeroing the local position centres the effect on the button.
        /// The scale is multiplied, so the result is 70% of whatever scale NguiParticle.GetParticle
        /// returned.
        /// </summary>
        private void AddFirstRechargeNp()
        {
            firstRechargeParticle = NguiParticle.GetParticle("10001255", null, null);
            firstRechargeParticle.transform.parent = firstRechargeBtn.transform;
            firstRechargeParticle.transform.localPosition = Vector3.zero;
            firstRechargeParticle.transform.localScale *= 0.7f;
        }

        private void AddActivityNp()
        {
            activityParticle = NguiParticle.GetParticle("10001201", null, null);
            activityParticle.transform.parent = activityBtn;
            activityParticle.transform.localPosition = Vector3.zero;
            activityParticle.transform.localScale *= 0.7f;
        }

        /// <summary>
        /// Registered in addEvent for ModuleManager's "show" event. Whenever a module is shown,
        /// both button particles are hidden.
        /// </summary>
        private void OnModuleHideEvent(BaseEvent e)
        {
            if (firstRechargeParticle != null)
                firstRechargeParticle.gameObject.SetActive(false);
            if (activityParticle != null)
                activityParticle.gameObject.SetActive(false);
        }

        /// <summary>
        /// Registered for ModuleManager's "hide" event. The particles return only when
        /// ModuleManager.AnyModuleOpen is false. The camp tip fires when the hero's level equals
        /// LevelUpPanel.showCampGuidePanelBylv and the click key is still 0 (GetInt gives 0 for a
        /// missing key); setting that key to 1 stops it from appearing again.
        /// </summary>
        private void OnModuleShowEvent(BaseEvent e)
        {
            if (firstRechargeParticle != null)
                firstRechargeParticle.gameObject.SetActive(!ModuleManager.AnyModuleOpen);
            if (activityParticle != null)
                activityParticle.gameObject.SetActive(!ModuleManager.AnyModuleOpen);
            if (Global.ActorHeroInfo != null && Global.ActorHeroInfo.Level == LevelUpPanel.showCampGuidePanelBylv && PlayerPrefs.GetInt(isShowTipsGuideByClickCampBtn) <= 0)
            {
                PlayerPrefs.SetInt(isShowTipsGuideByCampPanel, 1);
                PlayerPrefs.SetInt(isShowTipsGuideByClickCampBtn, 1);
                GuideManager.Instance.ShowTipsGuide(zhenyingBtn.gameObject, "left", LanguageXml.GetLanguage("阵营战已开启，点击此处可以打开阵营界面参与活动"), true, 1f, false, true, "center");
            }
        }

        /// <summary>
        /// Puts the lists back in their expanded layout and orientation.
        /// </summary>
        private void initTransFormState()
        {
            // Rebuilding with a two-argument Vector3 keeps x and y and sets z to 0.
            topList.localPosition = new Vector3(topList.localPosition.x, topList.localPosition.y);
            bottomList.transform.localPosition = HENG_BASE_POS;
            rightList.transform.localPosition = SHU_BASE_POS;

            zhedieIcon_1.gameObject.SetActive(true);
            zhedieIcon_2.gameObject.SetActive(false);

            // Reversal decides which child sits at the origin in LayoutChildren: top children [A,
            // B, C] become [C, B, A], giving C x 0, B x -120 and A x -240. leftChildList is left
            // in hierarchy order.
            topChildList.Reverse();
            bottomChildList.Reverse();
            rightChildList.Reverse();
        }

        private void addEvent()
        {
            UIEventListener.Get(fubenBtn.gameObject).onClick = OnFubenClick;
            UIEventListener.Get(paihangBtn.gameObject).onClick = OnPaihangClick;
            UIEventListener.Get(zhaomuBtn.gameObject).onClick = OnZhaoMuClick;
            UIEventListener.Get(youjianBtn.gameObject).onClick = OnYoujianClick;
            UIEventListener.Get(wanfaBtn.gameObject).onClick = OnWanfaClick;
            UIEventListener.Get(fuliBtn.gameObject).onClick = OnFuliClick;
            UIEventListener.Get(firstRechargeBtn.gameObject).onClick = OnFirstRechargeClick;
            UIEventListener.Get(shoujiBtn.gameObject).onClick = OnShouJiClick;
            UIEventListener.Get(peiyangBtn.gameObject).onClick = OnPeiYangClick;
            UIEventListener.Get(xiakeBtn.gameObject).onClick = OnXiakeClick;
            UIEventListener.Get(zhuangbeiBtn.gameObject).onClick = OnZhuangbeiClick;
            UIEventListener.Get(zhenxingBtn.gameObject).onClick = OnZhenxingClick;

            UIEventListener.Get(jueshaBtn.gameObject).onClick = OnJueshaClick;
            UIEventListener.Get(lianhuaBtn.gameObject).onClick = OnLianhuaClick;
            UIEventListener.Get(zhenyingBtn.gameObject).onClick = OnZhenyingClick;
            UIEventListener.Get(menpaiBtn.gameObject).onClick = OnMenpaiClick;
            UIEventListener.Get(baoshiBtn.gameObject).onClick = onBaoshiClick;
            UIEventListener.Get(jingmaiBtn.gameObject).onClick = onJingmaiClick;

            UIEventListener.Get(baokuBtn.gameObject).onClick = onBaokuClick;
            UIEventListener.Get(shangcheng2Btn.gameObject).onClick = onshangcheng2Click;
            UIEventListener.Get(tujianBtn.gameObject).onClick = onTuJianClick;

            UIEventListener.Get(rechargeBtn.gameObject).onClick = OnRechargeClick;
            UIEventListener.Get(shangchengBtn.gameObject).onClick = OnShangchengClick;
            UIEventListener.Get(jianghuBtn.gameObject).onClick = OnHaoyouClick;
            UIEventListener.Get(beibaoBtn.gameObject).onClick = OnBeibaoClick;
            UIEventListener.Get(CommonUtil.GetComponent<UIButton>(bottomParent, "rightList/onlineGiftBtn").gameObject).onClick = OnShowOnlineGift;

            UIEventListener.Get(zhedieBtn.gameObject).onClick = OnZhedieClick;
            UIEventListener.Get(activityBtn.gameObject).onClick = OnShowActivitiesPanel;

            // The event names are crossed on purpose in effect: "show" runs OnModuleHideEvent,
            // which hides the particles, and "hide" runs OnModuleShowEvent, which restores them.
            ModuleManager.AddEventListener("show", OnModuleHideEvent);
            ModuleManager.AddEventListener("hide", OnModuleShowEvent);

            // The countdown starts only when OnlineGiftManager raises UPDATE_ONLINE_GIFT_INFO;
            // nothing here polls the manager.
            OnlineGiftManager.Instance.AddEventListener("UPDATE_ONLINE_GIFT_INFO", UpdateOnlineGiftInfo);
        }

        private void onshangcheng2Click(GameObject go)
        {
            ModuleManager.Show(ModuleEnum.UI_STORE);
        }

        /// <summary>
        /// Marks the lianhua guide step as clicked before opening the panel.
        /// </summary>
        private void OnLianhuaClick(GameObject go)
        {
            GuideInfo g = go.GetComponent<GuideInfo>();
            if (g != null)
            {
                g.isClick = true;
            }
            ModuleManager.Show(ModuleEnum.UI_LIANHUA);
        }

        /// <summary>
        /// Closes any open group and cancels a pending RepositionRightList, so the timer cannot
        /// reactivate onlineSprite while the menu is hidden.
        /// </summary>
        public void Hide()
        {
            hideChildBtns();
            SetTimeout.Clear(RepositionRightList);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the menu and closes the groups. With no ActorInfo it returns early, after a
        /// debug-only popup. Otherwise onlineSprite is hidden and the right list is laid out 0.1
        /// seconds later.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
            transform.position = Global.GUIRootOffset;
            hideChildBtns();
            if (Global.ActorInfo == null)
            {
                if (Global.IsDebug)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("用户数据为空"), 1.5f);
                }
                return;
            }
            onlineSprite.SetActive(false);
            SetTimeout.Start(RepositionRightList, 0.1f);
        }

        /// <summary>
        /// Deferred from Show. Removing any leftover TweenPosition first keeps a collapse or expand
        /// tween from moving the list after the grid has arranged it.
        /// </summary>
        private void RepositionRightList()
        {
            onlineSprite.SetActive(true);
            Destroy(rightList.GetComponent<TweenPosition>());
            rightList.GetComponent<UIGrid>().Reposition();
        }

        private void OnShowOnlineGift(GameObject go)
        {
            ModuleManager.Show(ModuleEnum.UI_ONLINE_GIFT_PANEL);
        }

        /// <summary>
        /// Reads left_time from the manager. When it is positive, the label and icon are shown and
        /// the 1-second interval is restarted; clearing before Start leaves only one ticking
        /// interval. A left_time of 0 hides both.
        /// </summary>
        private void UpdateOnlineGiftInfo(BaseEvent be)
        {
            onlineTime = (int) OnlineGiftManager.Instance.OnlineGiftInfo.left_time;
            if (onlineTime > 0)
            {
                onlineGiftTimeTxt.text = StringUtil.WatchFormat(OnlineGiftManager.Instance.OnlineGiftInfo.left_time, true);
                onlineSprite.SetActive(true);
                SetInterval.Clear(UpdateOnlineTime);
                SetInterval.Start(UpdateOnlineTime, 1);
            }
            else
            {
                onlineGiftTimeTxt.text = string.Empty;
                onlineSprite.SetActive(false);
            }
        }

        /// <summary>
        /// Counts down one second per tick. With onlineTime at 1, the tick writes and shows 0; the
        /// next tick reaches -1, stops the interval and clears the display. The value is written
        /// back as uint only after the negative check.
        /// </summary>
        private void UpdateOnlineTime()
        {
            onlineTime--;
            if (onlineTime < 0)
            {
                SetInterval.Clear(UpdateOnlineTime);
                onlineGiftTimeTxt.text = string.Empty;
                onlineSprite.SetActive(false);
                return;
            }
            OnlineGiftManager.Instance.OnlineGiftInfo.left_time = (uint) onlineTime;
            onlineGiftTimeTxt.text = StringUtil.WatchFormat(OnlineGiftManager.Instance.OnlineGiftInfo.left_time, true);
        }

        /// <summary>
        /// The activity particle is removed for good on the first click; nothing re-creates it.
        /// </summary>
        private void OnShowActivitiesPanel(GameObject go)
        {
            if (activityParticle != null)
            {
                Destroy(activityParticle.gameObject);
                activityParticle = null;
            }
            ModuleManager.Show(ModuleEnum.UI_ACTIVITIES_PANEL);
        }

        private void OnRechargeClick(GameObject obj)
        {
            PayManager.Pay();
        }

        /// <summary>
        /// Closes the shouji and peiyang groups and resets the peiyang buttons, then toggles the
        /// shangcheng grid. Opening it places the grid 140 below the button and sizes the grid
        /// sprite to 150 per child by 166, so 2 children give 300 by 166. The obj parameter is not
        /// read, which lets hideChildBtns pass null.
        /// </summary>
        private void OnShangchengClick(GameObject obj)
        {
            peiyangChildGrid.gameObject.SetActive(false);
            shoujiChildGrid.gameObject.SetActive(false);
            resetBtnPos(peiyangChildGrid.transform);
            shangchengChildGrid.gameObject.SetActive(!shangchengChildGrid.gameObject.activeSelf);
            if (shangchengChildGrid.gameObject.activeSelf)
            {
                shangchengChildGrid.transform.localPosition = new Vector3(0, -140, 0);
                shangchengBoxCollider.gameObject.GetComponent<UISprite>().width = 150 * shangchengChildGrid.GetChildList().Count;
                shangchengBoxCollider.gameObject.GetComponent<UISprite>().height = 166;
            }
            else
            {
                shangchengChildGrid.transform.localPosition = Vector3.zero;
            }
        }

        private void OnFuliClick(GameObject obj)
        {
            ModuleManager.Show(ModuleEnum.UI_WELFARE);
        }

        /// <summary>
        /// Removes the first-recharge particle permanently before the panel opens, just as
        /// OnShowActivitiesPanel does for its own particle.
        /// </summary>
        private void OnFirstRechargeClick(GameObject go)
        {
            if (firstRechargeParticle != null)
            {
                Destroy(firstRechargeParticle.gameObject);
                firstRechargeParticle = null;
            }
            ModuleManager.Show(ModuleEnum.UI_FIRST_RECHARGE_PANEL);
        }

        /// <summary>
        /// The cooldown starts before any checks, so the button is blocked for 2 seconds even when
        /// the request is refused. The panel opens only when the map's processType is not 4 and the
        /// toolbar is not in FUBEN mode.
        /// </summary>
        private void OnFubenClick(GameObject obj)
        {
			SetBtnCd(obj);
            if (SceneManager.Instance.MapConf.processType == 4)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战争进行中..."), 1.5f);
                return;
            }
            if (Toolbar.Instance.CurrentMode != Toolbar.ToolBarMode.FUBEN)
            {
                ModuleManager.Show(ModuleEnum.UI_FUBEN);
                GuideUtils.UpdateGuideInfo(obj);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前场景,此功能不可用"), 1.5f);
            }
        }

        /// <summary>
        /// The recruit scene opens once the guide is over, or at level 10 or above. Below level 10
        /// it opens only while a function guide is running; for example, level 8 with no guide
        /// running shows the level popup instead.
        /// </summary>
        private void OnZhaoMuClick(GameObject obj)
        {
			SetBtnCd(obj);
            Action OpenRequit =
                () =>
                {
                    SceneManager.Instance.Load((int) SceneIDEnum.ID40000, SceneEnum.RECRUIT);
                    GuideUtils.UpdateGuideInfo(obj);
                };
            if (GuideManager.Instance.isGuideOver)
            {
                OpenRequit();
            }
            else if (Global.ActorInfo.Level < 10)
            {
                if (!GuideManager.Instance.isFuncGuideRuning)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
                }
                else
                {
                    OpenRequit();
                }
            }
            else
            {
                OpenRequit();
            }
        }

        private void OnPaihangClick(GameObject obj)
        {
            ModuleManager.Show(ModuleEnum.UI_RANKING_MAIN, RankMainPanel.TypeB.genrenxinxi_zhandouli);
        }

        private void OnYoujianClick(GameObject obj)
        {
            ModuleManager.Show(ModuleEnum.UI_MAIL);
        }

        /// <summary>
        /// Starts the 2-second cooldown, opens the panel, then advances the guide on this button.
        /// </summary>
        private void OnWanfaClick(GameObject obj)
        {
			SetBtnCd(obj);
            ModuleManager.Show(ModuleEnum.UI_ACTIVE);
            GuideUtils.UpdateGuideInfo(obj);
        }

        //手机组合按钮
        private void OnShouJiClick(GameObject obj)
        {
            peiyangChildGrid.gameObject.SetActive(false);
            shangchengChildGrid.gameObject.SetActive(false);
            resetBtnPos(peiyangChildGrid.transform);
            shoujiChildGrid.gameObject.SetActive(!shoujiChildGrid.gameObject.activeSelf);
            oldBaokuBtn.gameObject.SetActive(false);
            if (shoujiChildGrid.gameObject.activeSelf)
            {
                shoujiChildGrid.transform.localPosition = new Vector3(0, 140, 0);
                shoujiBoxCollider.gameObject.GetComponent<UISprite>().width = 150 * shoujiChildGrid.GetChildList().Count;
                shoujiBoxCollider.gameObject.GetComponent<UISprite>().height = 166;
            }
            else
            {
                shoujiChildGrid.transform.localPosition = Vector3.zero;
            }
            if (obj != null)
            {
                GuideInfo g = obj.GetComponent<GuideInfo>();
                if (g != null)
                {
                    g.isClick = true;
                }
            }
        }

        //培养组合按钮
        private void OnPeiYangClick(GameObject obj)
        {
            if (obj != null)
            {
                ModuleManager.HideAll();
            }
            shoujiChildGrid.gameObject.SetActive(false);
            shangchengChildGrid.gameObject.SetActive(false);
            peiyangChildGrid.gameObject.SetActive(!peiyangChildGrid.gameObject.activeSelf);
            if (peiyangChildGrid.gameObject.activeSelf)
            {
                peiyangChildGrid.transform.localPosition = new Vector3(0, 140, 0);
                peiyangBoxCollider.gameObject.GetComponent<UISprite>().width = 150 * sortChildBtn(peiyangChildGrid.transform);
                peiyangBoxCollider.gameObject.GetComponent<UISprite>().height = 166;
            }
            else
            {
                resetBtnPos(peiyangChildGrid.transform);
            }
            GuideUtils.UpdateGuideInfo(obj);
        }

        /// <summary>
        /// Centres the active buttons on a 130 spacing and returns how many there are. For num 3
        /// the offset is 130*2/2 = 130, giving x -130, 0 and 130; for num 2 it is 65, giving -65
        /// and 65. The product is even, so the integer division is exact. With no active buttons it
        /// returns 0 and the width becomes 0.
        /// </summary>
        private int sortChildBtn(Transform tf)
        {
            List<UIButton> allBtn = CommonUtil.GetComponentsInChildren<UIButton>(tf);
            List<Transform> activeTFList = new List<Transform>();
            int num = 0;
            for (int i = 0; i < allBtn.Count; i++)
            {
                if (allBtn[i].gameObject.activeSelf)
                {
                    activeTFList.Add(allBtn[i].transform);
                    num++;
                }
            }
            if (num > 0)
            {
                for (int i = 0; i < activeTFList.Count; i++)
                {
                    activeTFList[i].localPosition = new Vector3(130 * i - 130 * (num - 1) / 2, 0, 0);
                }
            }
            return num;
        }

        /// <summary>
        /// Undoes sortChildBtn and the open-state sizing: the grid returns to the origin as a 90 by
        /// 90 sprite, with every child button stacked at its centre.
        /// </summary>
        private void resetBtnPos(Transform tf)
        {
            tf.localPosition = Vector3.zero;
            tf.GetComponent<UISprite>().width = 90;
            tf.GetComponent<UISprite>().height = 90;
            List<UIButton> allBtn = CommonUtil.GetComponentsInChildren<UIButton>(tf);
            for (int i = 0; i < allBtn.Count; i++)
            {
                allBtn[i].transform.localPosition = Vector3.zero;
            }
        }

        //侠客
        private void OnXiakeClick(GameObject obj)
        {
			SetBtnCd(obj);
            ModuleManager.Show(ModuleEnum.UI_HERO);
            GuideUtils.UpdateGuideInfo(obj);
        }

        //装备
        private void OnZhuangbeiClick(GameObject obj)
        {
			SetBtnCd(obj);
            ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP);
            GuideUtils.UpdateGuideInfo(obj);
        }

        //阵型
        private void OnZhenxingClick(GameObject obj)
        {
			SetBtnCd(obj);
            ModuleManager.Show(ModuleEnum.UI_FORMATION);
            GuideUtils.UpdateGuideInfo(obj);
        }

        /// <summary>
        /// Removing the RedPoint component clears the bag's marker as soon as the bag is opened.
        /// </summary>
        private void OnBeibaoClick(GameObject obj)
        {
            Destroy(beibaoBtn.GetComponent<RedPoint>());
            ModuleManager.Show(ModuleEnum.UI_ITEM_BAG);
        }

        //科技
        private void onClickKeZhang(GameObject obj)
        {
        }

        //宝石
        private void onBaoshiClick(GameObject obj)
        {
			SetBtnCd(obj);
            GuideUtils.UpdateGuideInfo(obj);
            ModuleManager.Show(ModuleEnum.UI_BaoShi);
        }

        //经脉
        private void onJingmaiClick(GameObject obj)
        {
            GuideUtils.UpdateGuideInfo(obj);
            ModuleManager.Show(ModuleEnum.UI_SecretBook);
        }

        //宝库(仓库)
        private void onBaokuClick(GameObject obj)
        {
            ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE);
        }

        //图鉴
        private void onTuJianClick(GameObject obj)
        {
            // Opens the handbook first, then marks the tujian guide step as clicked.
            ModuleManager.Show(ModuleEnum.UI_HERO_HANDBOOK_PANEL);
            GuideInfo g = obj.GetComponent<GuideInfo>();
            if (g != null)
            {
                g.isClick = true;
            }
        }

        //绝杀
        private void OnJueshaClick(GameObject obj)
        {
			SetBtnCd(obj);
            ModuleManager.Show(ModuleEnum.UI_REINFORCEMENT);
            GuideUtils.UpdateGuideInfo(obj);
        }

        //好友
        private void OnHaoyouClick(GameObject obj)
        {
            ModuleManager.Show(ModuleEnum.UI_FRIEND);
        }

        //阵营
        private void OnZhenyingClick(GameObject obj)
        {
            if (Global.ActorInfo.campId > 0)
            {
                ModuleManager.Show(ModuleEnum.UI_CampPanel);
            }
            else
            {
                ModuleManager.Show(ModuleEnum.UI_SelectCamp);
            }
        }

        //门派
        private void OnMenpaiClick(GameObject obj)
        {
            if (Global.ActorInfo.GuildID == 0)
            {
                ModuleManager.Show(ModuleEnum.UI_GUILD_LIST);
            }
            else
            {
                ModuleManager.Show(ModuleEnum.UI_GUILD_INFO);
            }
            GuideUtils.UpdateGuideInfo(obj);
        }

        /// <summary>
        /// Toggles between the collapsed and expanded states. It is locked only while the auto
        /// guide is unfinished and the level is below 10. Pending repositions and existing tweens
        /// are removed first, so each list is driven by at most one new tween.
        /// </summary>
        private void OnZhedieClick(GameObject obj)
        {
            if (GuideManager.Instance.isAutoGuideEnd == false && Global.ActorInfo.Level < 10)
            {
                string str = LanguageXml.GetLanguage("等级达到") + 10 + LanguageXml.GetLanguage("级后开启");
                PopGetItem.ShowSimplePop(str, 1.5f);
                return;
            }
            SetTimeout.Clear(RepositionRightList);
            hideChildBtns();
            Destroy(bottomList.GetComponent<TweenPosition>());
            Destroy(rightList.GetComponent<TweenPosition>());
            bottomList.GetComponent<UIGrid>().Reposition();
            rightList.GetComponent<UIGrid>().Reposition();
            if (zhedieFlag)
            {
                zhedieFlag = false;
                zhedieIcon_1.gameObject.SetActive(false);
                zhedieIcon_2.gameObject.SetActive(true);

                var bottomListTween = bottomList.gameObject.AddComponent<TweenPosition>();
                bottomListTween.from = bottomList.transform.localPosition;
                // The tween runs from the current position, so a toggle in the middle of a move
                // continues smoothly. With 6 children the list ends at x 1525.
                bottomListTween.to = new Vector3(HENG_BASE_POS.x + CommonUtil.GetChildCount(bottomList, true) * 130, HENG_BASE_POS.y);
                bottomListTween.duration = 0.3f;
                // Both collapse tweens register OnTweenFinish, so it runs once for each list when
                // they end.
                bottomListTween.AddOnFinished(OnTweenFinish);
                bottomListTween.Play(true);

                var rightListToggle = rightList.gameObject.AddComponent<TweenPosition>();
                rightListToggle.from = rightList.transform.localPosition;
                rightListToggle.to = new Vector3(SHU_BASE_POS.x, SHU_BASE_POS.y - CommonUtil.GetChildCount(rightList, true) * 140);
                rightListToggle.duration = 0.3f;
                rightListToggle.AddOnFinished(OnTweenFinish);
                rightListToggle.Play(true);
            }
            else
            {
                zhedieFlag = true;
                zhedieIcon_1.gameObject.SetActive(true);
                zhedieIcon_2.gameObject.SetActive(false);
                // The lists were left inactive by the collapse, so they are reactivated before
                // they move back.
                bottomList.gameObject.SetActive(true);
                rightList.gameObject.SetActive(true);

                // While a guide is running the lists snap straight to their base positions with no
                // tween, so guide targets are already in place.
                if (GuideManager.Instance.curGuide != null)
                {
                    bottomList.transform.localPosition = HENG_BASE_POS;
                    rightList.transform.localPosition = SHU_BASE_POS;
                    return;
                }

                // The expand tweens have no finish callback; the lists simply stay active at their
                // base positions.
                TweenPosition bottomListTween = bottomList.gameObject.AddComponent<TweenPosition>();
                bottomListTween.from = bottomList.transform.localPosition;
                bottomListTween.to = HENG_BASE_POS;
                bottomListTween.duration = 0.3f;
                bottomListTween.Play(true);

                TweenPosition rightListToggle = rightList.gameObject.AddComponent<TweenPosition>();
                rightListToggle.from = rightList.transform.localPosition;
                rightListToggle.to = SHU_BASE_POS;
                rightListToggle.duration = 0.3f;
                rightListToggle.Play(true);
                rightList.GetComponent<UIGrid>().Reposition();
            }
        }

        /// <summary>
        /// Runs when each collapse tween ends and hides both lists. If OpenBottomList was called
        /// during the collapse, zhedieFlag is set again, so the expanded state is restored here.
        /// isOpenBottom is cleared on the first finish callback.
        /// </summary>
        private void OnTweenFinish()
        {
            // Both lists end inactive after a collapse; showBtns later reactivates them only when
            // zhedieFlag is true.
            rightList.gameObject.SetActive(false);
            bottomList.gameObject.SetActive(false);
            if (zhedieFlag)
            {
                isOpenBottom = false;
                zhedieFlag = true;
                zhedieIcon_1.gameObject.SetActive(true);
                zhedieIcon_2.gameObject.SetActive(false);
                bottomList.gameObject.SetActive(true);
                rightList.gameObject.SetActive(true);
                bottomList.transform.localPosition = HENG_BASE_POS;
                rightList.transform.localPosition = SHU_BASE_POS;
                rightList.GetComponent<UIGrid>().Reposition();
            }
        }

        /// <summary>
        /// Hot-update apps are enabled before the layout runs, so LayoutChildGroup counts them as
        /// active and gives them slots.
        /// </summary>
        public void UpdateApp()
        {
            CheckHotUpdateApp();
            LayoutChildGroup();
        }

        /// <summary>
        /// Top items step 120 to the left and bottom items 130 to the left; left-list items step
        /// 120 down and right-list items 140 up.
        /// </summary>
        private void LayoutChildGroup()
        {
            LayoutChildren(topChildList, -120, 0);
            LayoutChildren(bottomChildList, -130, 0);
            LayoutChildren(leftChildList, 0, -120);
            LayoutChildren(rightChildList, 0, 140);
        }

        /// <summary>
        /// For each id in AppOpenManager.appList that has a config with hotUpdate above 0 and a
        /// node at conf.path under the menu, this fills the node's AppInfo, shows the node and
        /// routes its click to onClickHotUpdateApp. The node must already carry an AppInfo
        /// component; none is added here.
        /// </summary>
        private void CheckHotUpdateApp()
        {
            for (int j = 0; j < AppOpenManager.appList.Count; j++)
            {
                if (SingletonInstance<ConfigManager>.Instance.appOpenConfMap.ContainsKey(AppOpenManager.appList[j]))
                {
                    AppOpenConf conf = SingletonInstance<ConfigManager>.Instance.appOpenConfMap[AppOpenManager.appList[j]];
                    if (conf != null && conf.hotUpdate > 0 && transform.Find(conf.path) != null)
                    {
                        AppInfo appInfo = transform.Find(conf.path).gameObject.GetComponent<AppInfo>();
                        appInfo.id = conf.id;
                        appInfo.needRedPoint = true;
                        appInfo.moduleName = conf.moduleName;
                        appInfo.transform = transform.Find(conf.path);
                        appInfo.transform.gameObject.SetActive(true);
                        UIEventListener.Get(appInfo.transform.gameObject).onClick = onClickHotUpdateApp;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the module named in the clicked node's AppInfo; nodes without AppInfo or without a
        /// module name do nothing.
        /// </summary>
        private void onClickHotUpdateApp(GameObject obj)
        {
            AppInfo appInfo = obj.GetComponent<AppInfo>();
            if (appInfo != null && appInfo.moduleName != null)
            {
                ModuleManager.Show(appInfo.moduleName, null, true, true);
            }
        }

        /// <summary>
        /// Only active children take an index, so hidden ones leave no gap. With gapX -130, [A
        /// active, B inactive, C active] puts A at 0 and C at -130. A child whose parent is no
        /// longer one of the four lists keeps its position but still uses up an index.
        /// </summary>
        private void LayoutChildren(List<Transform> list, int gapX, int gapY)
        {
            int tempIndex = 0;
            foreach (Transform child in list)
            {
                if (child != null && child.gameObject != null && child.gameObject.activeSelf)
                {
                    if (child.parent == topList || child.parent == bottomList || child.parent == leftList || child.parent == rightList)
                    {
                        child.localPosition = new Vector3(tempIndex * gapX, tempIndex * gapY);
                    }

                    tempIndex++;
                }
            }
        }

        /// <summary>
        /// Hides zhedieBtn, all four lists and leftList2, leaving only the two parents and anything
        /// outside those lists.
        /// </summary>
        public void showFuBenMode()
        {
            gameObject.SetActive(true);
            hideBtns();
            leftList2.gameObject.SetActive(false);
        }

        /// <summary>
        /// showBtns first restores the normal set; the hide pass then removes most of it, leaving
        /// zhedieBtn and the bottomList buttons that are not hidden explicitly.
        /// </summary>
        public void showWorldBossMode()
        {
            gameObject.SetActive(true);
            showBtns();
            hideWorldBossModeBtns();
        }

        private void hideWorldBossModeBtns()
        {
            hideChildBtns();
            topList.gameObject.SetActive(false);
            leftList.gameObject.SetActive(false);
            rightList.gameObject.SetActive(false);
            peiyangBtn.gameObject.SetActive(false);
            shoujiBtn.gameObject.SetActive(false);
            fubenBtn.gameObject.SetActive(false);
            wanfaBtn.gameObject.SetActive(false);
            beibaoBtn.gameObject.SetActive(false);
        }

        private void hideBtns()
        {
            zhedieBtn.gameObject.SetActive(false);
            topList.gameObject.SetActive(false);
            leftList.gameObject.SetActive(false);
            bottomList.gameObject.SetActive(false);
            rightList.gameObject.SetActive(false);
        }

        /// <summary>
        /// showBtns respects zhedieFlag, so lists that were collapsed stay hidden. The layout pass
        /// then closes any gaps left by buttons whose active state has changed.
        /// </summary>
        public void showNormalMode()
        {
            gameObject.SetActive(true);
            showBtns();
            LayoutChildGroup();
            leftList2.gameObject.SetActive(true);
        }

        /// <summary>
        /// Makes the lists visible, with bottomList and rightList shown only while expanded, then
        /// asks the separate Toolbar to refresh its apps.
        /// </summary>
        private void showBtns()
        {
            zhedieBtn.gameObject.SetActive(true);
            topList.gameObject.SetActive(true);
            leftList.gameObject.SetActive(true);
            rightList.gameObject.SetActive(zhedieFlag);
            bottomList.gameObject.SetActive(zhedieFlag);
            Toolbar.Instance.UpdateApp();
        }

        /// <summary>
        /// Closes the groups when a Fire1 press lands outside them. RaycastAll on the NGUI layer
        /// collects every collider under the pointer, not just the front one. The check runs only
        /// while the shouji or peiyang grid is open.
        /// </summary>
        public void Update()
        {
            if (Input.GetButtonDown("Fire1"))
            {
                Ray ray2 = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
                if (shoujiChildGrid.gameObject.activeSelf || peiyangChildGrid.gameObject.activeSelf)
                {
                    RaycastHit[] hits = Physics.RaycastAll(ray2, Mathf.Infinity, LayerMask.GetMask(new string[] { "NGUI" }));
                    List<Collider> hitList = new List<Collider>();

                    for (int i = 0; i < hits.Length; i++)
                    {
                        hitList.Add(hits[i].collider);
                    }
                    bool shoujiBoxFlag = hitList.Contains(shoujiBoxCollider);
                    bool peiyangBoxFlag = hitList.Contains(peiyangBoxCollider);
                    bool peiyangBtnFlag = hitList.Contains(peiyangBtnBoxCollider);
                    bool shoujiBtnFlag = hitList.Contains(shoujiBtnBoxCollider);
                    bool shangchengBoxFlag = hitList.Contains(shangchengBoxCollider);
                    bool shangchengBtnFlag = hitList.Contains(shangchengBtnCollider);

                    // The groups stay open when any group button or grid collider is among the
                    // hits.
                    if (!shoujiBoxFlag && !peiyangBoxFlag && !peiyangBtnFlag && !shoujiBtnFlag && !shangchengBoxFlag && !shangchengBtnFlag)
                    {
                        hideChildBtns();
                    }
                }
            }
        }

        /// <summary>
        /// Each open group is closed by calling its toggle handler with null; because the grid is
        /// active, the toggle flips it to closed. The null sender skips ModuleManager.HideAll in
        /// OnPeiYangClick and the GuideInfo update in OnShouJiClick.
        /// </summary>
        private void hideChildBtns()
        {
            if (peiyangChildGrid != null)
            {
                if (peiyangChildGrid.gameObject.activeSelf)
                {
                    OnPeiYangClick(null);
                }
            }
            if (shoujiChildGrid != null)
            {
                if (shoujiChildGrid.gameObject.activeSelf)
                {
                    OnShouJiClick(null);
                }
            }
            if (shangchengChildGrid != null)
            {
                if (shangchengChildGrid.gameObject.activeSelf)
                {
                    OnShangchengClick(null);
                }
            }
        }

        #region 设置按钮cd

        /// <summary>
        /// Blocks repeat clicks by turning off the button's BoxCollider for 2 seconds. The button
        /// must have a BoxCollider. When the timer ends, the collider is re-enabled and any
        /// UISprite on the button is set back to white.
        /// </summary>
        private void SetBtnCd(GameObject go)
        {
            BoxCollider bc = go.GetComponent<BoxCollider>();
            bc.enabled = false;
            SetTimeout.Start(delegate
            {
                bc.enabled = true;
                UISprite us = go.GetComponent<UISprite>();
                if (us != null)
                {
                    us.color = Color.white;
                }
            }, 2f);
        }
        #endregion

        /// <summary>
        /// Set by OpenBottomList and cleared in OnTweenFinish's restore branch.
        /// </summary>
        private bool isOpenBottom = false;

        /// <summary>
        /// Forces the lists open without a tween. Setting zhedieFlag makes sure a collapse tween
        /// still running cannot hide them again when it finishes.
        /// </summary>
        public void OpenBottomList()
        {
            zhedieFlag = true;

            zhedieIcon_1.gameObject.SetActive(true);
            zhedieIcon_2.gameObject.SetActive(false);
            bottomList.gameObject.SetActive(true);
            rightList.gameObject.SetActive(true);

            // Snaps the lists without a tween and re-lays out rightList's grid, matching
            // OnTweenFinish's restore branch.
            bottomList.transform.localPosition = HENG_BASE_POS;
            rightList.transform.localPosition = SHU_BASE_POS;
            rightList.GetComponent<UIGrid>().Reposition();
            isOpenBottom = true;
        }
    }
