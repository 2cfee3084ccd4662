/*
 * Drives the hero dungeon screen: a row of three level cards (previous, current, next), a reward
 * progress track, the reset, challenge and sweep buttons, and a banner naming the first player to
 * clear a level. OnAwake caches the widgets and wires click handlers. OnShow builds the cards and
 * reward items, registers listeners on HeroFubenProxy and then asks the server for the player's
 * dungeon state. Each server reply arrives as an event. The handlers store the reply, and most of
 * them redraw through UpdateView, which updates the buttons and counters, then RefreshRewardView
 * and RefreshCurrent. The handlers for enter, reset and challenge read _heroFubenModel, so they
 * depend on a "HeroFubenModel" event having arrived first. OnHide clears both grids and removes
 * the listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 英雄副本面板
/// </summary>
public class HeroFubenPanel : AppModule {

    /// <summary>
    /// The left and right cards are drawn at 0.85 of the middle card's size.
    /// </summary>
    private const float SCALE_NUM = 0.85f; //缩放比例
    private UIGrid _fubenGrid; //关卡头像栅格
    private List<HeroFubenItemGrid> _fubenList; //头像容器
    /// <summary>
    /// Holds the player's current level, copied from the model in UpdateView and read by
    /// RefreshCurrent.
    /// </summary>
    private int currentIndex; //当前关卡
    private UILabel _countTxt; //今日可重置次数
    private UILabel _maxLevel; //最高纪录
    private UIButton _curRewardBtn; //查看累计奖励
    private UIButton _resetBtn; //重置
    private UIButton _tiaozhanBtn; //挑战
    private UIButton _radarBtn; //扫荡
    private UIButton _previewRewardBtn; //查看每日进度奖励
    private UIGrid _rewardGrid; //奖励栅格
    private UISprite _processBg; //进度条背景
    private UISprite _processBar; //进度条长度
	private UISlider _uiSlider;
    private UIScrollBar _uiScrollBar;//滚动条
    private GuideInfo guideInfo;
    private List<HeroFubenLevelRewardItem> _rewardList;
    private GameObject _formationCont;
    private UILabel _passLabel;
    private Transform _passTf;
    /// <summary>
    /// The width given to each reward item on the progress track. For example, four reward items
    /// make the track 4 × 460 = 1840 wide.
    /// </summary>
    private int gapY = 460;

    public HeroFubenPanel()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        CloseButton.AddCloseButton(base.transform, Hide);
		ResizeUtil.AlignToTop(transform.Find("top").gameObject);
		ResizeUtil.AlignToBottom (transform.Find ("bottom").gameObject);
		ResizeUtil.ResizeHeight (transform.Find ("midBg").gameObject);
        this._fubenGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "heroFubenCont/fubenGrid");

		this._countTxt = base.transform.Find("bottom/countTxt").gameObject.GetComponent<UILabel>();
		this._maxLevel = base.transform.Find("info/maxLevel").gameObject.GetComponent<UILabel>();

        this._curRewardBtn = base.transform.Find("top/curRewardBtn").gameObject.GetComponent<UIButton>();
        this._resetBtn = base.transform.Find("bottom/resetBtn").gameObject.GetComponent<UIButton>();
        this._tiaozhanBtn = base.transform.Find("bottom/tiaozhanBtn").gameObject.GetComponent<UIButton>();
        this._radarBtn = base.transform.Find("bottom/radarBtn").gameObject.GetComponent<UIButton>();
        UIEventListener.Get(this._curRewardBtn.gameObject).onClick = this.OnCurRewardBtnClick;
        UIEventListener.Get(this._resetBtn.gameObject).onClick = this.OnResetBtnClick;
        UIEventListener.Get(this._tiaozhanBtn.gameObject).onClick = this.OnTiaozhanBtnClick;
        UIEventListener.Get(this._radarBtn.gameObject).onClick = this.OnRadarBtnClick;
        this._uiScrollBar = CommonUtil.GetComponent<UIScrollBar>(base.transform, "top/jindutiao/goalRewardCont/scrollBar");
        this._uiScrollBar.value = 0;

        //挑战按钮的新手引导设置
        if (guideInfo == null)
        {
            this.guideInfo = this._tiaozhanBtn.gameObject.AddComponent<GuideInfo>();
            this.guideInfo.transform = this._tiaozhanBtn.gameObject.transform;
            this.guideInfo.id = 50021;
        }


        // The arrows jump the reward scroll bar straight to one end: right sets 0 and left sets 1.
        // They do not step through the rewards.
        UIEventListener.Get(base.transform.Find("top/jindutiao/right").gameObject).onClick = this.OnNextBtnClick;
		UIEventListener.Get(base.transform.Find("top/jindutiao/left").gameObject).onClick = this.OnPreBtnClick;

        this._rewardGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "top/jindutiao/goalRewardCont/rewardGrid");
		this._processBg = CommonUtil.GetComponent<UISprite>(base.transform, "top/jindutiao/goalRewardCont/exp/expbg");
		this._processBar = CommonUtil.GetComponent<UISprite>(base.transform, "top/jindutiao/goalRewardCont/exp/expBar");
		this._uiSlider = CommonUtil.GetComponent<UISlider>(base.transform, "top/jindutiao/goalRewardCont/exp");
		this._uiSlider.value = 0;

		this._formationCont = base.transform.Find ("formationCont").gameObject;
        this._passTf = _formationCont.transform.Find("Sprite");
        _passTf.gameObject.SetActive(false);

        this._passLabel = CommonUtil.GetComponent<UILabel>(base.transform, "formationCont/passLabel");

		UIEventListener.Get (base.transform.Find ("formationCont/formationBtn").gameObject).onClick = OnFormationBtnClick;

        base.transform.Find("top/curRewardBtn/UILabel_9").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("累计奖励");
        base.transform.Find("formationCont/formationBtn/UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("最低战力通关");
        base.transform.Find("bottom/resetBtn/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("重置");
        base.transform.Find("bottom/radarBtn/UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("扫荡");
        base.transform.Find("bottom/UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日可重置次数：");
        base.transform.Find("Sprite/UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("最高纪录：");
    }

	/// <summary>
	/// Does nothing until a first-pass reply has arrived. The formation view is opened for the
	/// level that reply names.
	/// </summary>
	private void OnFormationBtnClick(GameObject obj){
		if (this._firstPassModel != null) {
			ModuleManager.Show (ModuleEnum.UI_HERO_FUBEN_FORMATION, _firstPassModel.level);
		}
	}

    private void OnNextBtnClick(GameObject obj)
    {
        _uiScrollBar.value = 0;
    }

    private void OnPreBtnClick(GameObject obj)
    {
        _uiScrollBar.value = 1;
    }

    private void OnCurRewardBtnClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_HERO_FUBEN_TOTAL_REWARD);
    }

    /// <summary>
    /// The reset request is sent only if the player confirms the dialog. Its reply comes back
    /// through the "_heroFubenResetModel" event.
    /// </summary>
    private void OnResetBtnClick(GameObject obj)
    {
        Alert.Show(LanguageXml.GetLanguage("确定重置？"), () => { SingletonInstance<HeroFubenProxy>.Instance.RequestResetFuben(); });
    }

    /// <summary>
    /// The enter request is sent only after the dungeon model has arrived. The guide click is
    /// recorded either way, so a running guide can move on.
    /// </summary>
    private void OnTiaozhanBtnClick(GameObject obj)
    {
        if (this._heroFubenModel != null) //合法判定
        {
            SingletonInstance<HeroFubenProxy>.Instance.RequestEnterFuben();
        }
        UpdateGuideInfo(obj);
    }
    /// <summary>
    /// Reads the GuideInfo from the clicked object. For the challenge button this is the component
    /// added in OnAwake.
    /// </summary>
    private void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning == true) //引导功能是否运行
        {
            GuideInfo info = obj.GetComponent<GuideInfo>();
            info.isClick = true;
        }
    }
    /// <summary>
    /// Sends the sweep request without checking anything here. UpdateView disables this button's
    /// collider whenever the model says sweeping is not allowed.
    /// </summary>
    private void OnRadarBtnClick(GameObject obj)
    {
        SingletonInstance<HeroFubenProxy>.Instance.RequestRadarFuben();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Makes sure the grid has at least three cards. The first three children are then used as
        // the left, middle and right cards.
        CheckImageNum(_fubenGrid, 3);
        _fubenList = new List<HeroFubenItemGrid>();
        for (int i = 0; i < 3; i++)
        {
            HeroFubenItemGrid iGrid = CommonUtil.GetComponent<HeroFubenItemGrid>(_fubenGrid.GetChild(i));
            // Cards start invisible and become visible only when RefreshCurrent runs after the
            // model arrives.
            NguiUtil.SetAlpha(iGrid.gameObject, 0); //初始全设置为透明
            _fubenList.Add(iGrid);
        }

        int rewardCount = 0;
        _rewardList = new List<HeroFubenLevelRewardItem>();
        // One reward item is made for each config whose isShowReward is 1, in the order the map
        // enumerates its values.
        foreach (HeroFubenConf conf in SingletonInstance<ConfigManager>.Instance.heroFubenConfMap.Values)
        {
            if (conf.isShowReward == 1)
            {
                HeroFubenLevelRewardItem rewardItem = HeroFubenLevelRewardItem.GetHeroFubenLevelRewardItem();
                rewardItem.conf = conf;
                _rewardGrid.AddChild(rewardItem.transform);
                NguiUtil.BringToTop(this.gameObject, rewardItem.gameObject);
                _rewardList.Add(rewardItem);
                rewardCount++;
            }
        }
        _processBg.width = rewardCount * gapY;  //调出背景宽度
        _processBar.width = rewardCount * gapY;  //调出进度条
        isStopTracking = true;
        HideItemView();

		// The proxy's command listener and the event listeners are set up before the request is
		// sent, so the reply is not missed.
		SingletonInstance<HeroFubenProxy>.Instance.AddCmdListener ();

        HeroFubenProxy.AddEventListener("HeroFubenModel", OnGetHeroFubenModel); ////////////监听事件注册
        HeroFubenProxy.AddEventListener("HeroFubenEnterResult", OnGetEnterFubenResult);
        HeroFubenProxy.AddEventListener("_heroFubenResetModel", OnGetResetFubenResult);
        HeroFubenProxy.AddEventListener("HeroFubenRadarModel", OnGetRadarFubenModel);
        HeroFubenProxy.AddEventListener("HeroFubenFirstPassModel", OnGetFirstPassModel);

        SingletonInstance<HeroFubenProxy>.Instance.RequestHeroFubenModel(); //发送请求并显示
    }


    /// <summary>
    /// Clears the cards and reward items so the next OnShow builds them again. The event names here
    /// must match those registered in OnShow, or the handlers stay attached while the panel is
    /// hidden.
    /// </summary>
    protected override void OnHide() //隐藏面板调用的函数
    {
        base.OnHide();
        NguiUtil.RemoveGridAllChildren(_fubenGrid);
        NguiUtil.RemoveGridAllChildren(_rewardGrid);
        //英雄副本和接口相关联
        HeroFubenProxy.RemoveEventListener("HeroFubenModel", OnGetHeroFubenModel); ////////////监听事件移除
        HeroFubenProxy.RemoveEventListener("HeroFubenEnterResult", OnGetEnterFubenResult);
        HeroFubenProxy.RemoveEventListener("_heroFubenResetModel", OnGetResetFubenResult);
        HeroFubenProxy.RemoveEventListener("HeroFubenRadarModel", OnGetRadarFubenModel);
        HeroFubenProxy.RemoveEventListener("HeroFubenFirstPassModel", OnGetFirstPassModel);
    }

    private HeroFubenFirstPassModel _firstPassModel;
    /// <summary>
    /// A non-empty passName shows the banner, for example "第12关由[00FF00]name[-]首次通关", where the
    /// bracket tags colour the name green. An empty name hides the whole formation area.
    /// </summary>
    private void OnGetFirstPassModel(BaseEvent e)
    {
        HeroFubenEvent he = (HeroFubenEvent)e;
        this._firstPassModel = (HeroFubenFirstPassModel)he.data;
        if (_firstPassModel.passName != string.Empty)
        {
            _formationCont.gameObject.SetActive(true);
            _passLabel.text = LanguageXml.GetLanguage("第") + _firstPassModel.level + LanguageXml.GetLanguage("关") + LanguageXml.GetLanguage("由") + "[00FF00]" + _firstPassModel.passName + "[-]" + LanguageXml.GetLanguage("首次通关");
            _passTf.gameObject.SetActive(true);
            // The sprite's x position depends on the label width. For example, a label 400 wide
            // puts the sprite at x = 900 - 400 = 500.
            _passTf.localPosition = new UnityEngine.Vector3(900 - _passLabel.width, -326, 0);
        }
        else
        {
            _formationCont.gameObject.SetActive(false);
        }
    }
    
    

    private HeroFubenModel _heroFubenModel;
    /// <summary>
    /// Replaces the whole cached model and redraws every part of the view from it.
    /// </summary>
    private void OnGetHeroFubenModel(BaseEvent e)
    {
        HeroFubenEvent he = (HeroFubenEvent)e;
        this._heroFubenModel = (HeroFubenModel)he.data;
        UpdateView();
    }

    private void HideItemView()
    {
        for (int i = 0; i < _fubenList.Count; i++)
        {
            HeroFubenItemGrid item = _fubenList[i];
            NguiUtil.SetAlpha(item.gameObject, 0);
        }
    }

    /// <summary>
    /// Each button is turned off by disabling its collider and greying it, and turned back on by
    /// doing the reverse.
    /// </summary>
    private void UpdateView()
    {
        if (this._heroFubenModel.IsCanRadar())  ////首先判断是否能够扫荡
        {
            NguiUtil.SetGrey(_radarBtn.gameObject, false);
            _radarBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            _radarBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
            NguiUtil.SetGrey(_radarBtn.gameObject, true);
        }

        if (this._heroFubenModel.resetCount == 0) ////判断是否可以重置
        {
            _resetBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
            NguiUtil.SetGrey(_resetBtn.gameObject, true);
        }
        else
        {
            _resetBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
            NguiUtil.SetGrey(_resetBtn.gameObject, false);
        }

        // When the current level is past the last configured level, every level is cleared and
        // challenge is turned off. For example, with 30 levels, curLevel 31 disables the button.
        if (this._heroFubenModel.curLevel > SingletonInstance<ConfigManager>.Instance.heroFubenConfMap.Count) //判断是否可以进入
        {
            _tiaozhanBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
            NguiUtil.SetGrey(_tiaozhanBtn.gameObject, true);
        }
        else
        {
            _tiaozhanBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
            NguiUtil.SetGrey(_tiaozhanBtn.gameObject, false);
        }

        // Each pass of this loop sets currentIndex to the same curLevel value. RefreshCurrent
        // depends on it being set before it runs.
        for (int i = 0; i < _fubenList.Count; i++)
        {
            HeroFubenItemGrid _fubenGrid = _fubenList[i];
            currentIndex = (int)this._heroFubenModel.curLevel;
        }
        // The count text is tinted red when no resets remain.
        if (_heroFubenModel.resetCount == 0)
        {
            _countTxt.color = new UnityEngine.Color(255, 0, 0);
        }
        else
        {
            _countTxt.color = new UnityEngine.Color(255, 255, 255);
        }
        _countTxt.text = this._heroFubenModel.resetCount.ToString();
        _maxLevel.text = this._heroFubenModel.historyMaxLevel.ToString() + LanguageXml.GetLanguage("关");
        RefreshRewardView();
        RefreshCurrent();
    }

    private void RefreshRewardView()
    {
        // The slider shows the share of levels reached. For example, curLevel 15 out of 30 levels
        // gives 0.5. Multiplying by 1.0f makes the division use floats.
        _uiSlider.value = this._heroFubenModel.curLevel / (SingletonInstance<ConfigManager>.Instance.heroFubenConfMap.Count * 1.0f); 
        foreach (HeroFubenLevelRewardItem item in _rewardList)
        {
            // Each reward item is given the current level so it can update its own state.
            item.currentLevel = (int)this._heroFubenModel.curLevel;
        }
    }

    /// <summary>
    /// A result of 0 starts the battle. It uses the dungeon linked to the config stored under the
    /// current level. Any other result does nothing here.
    /// </summary>
    private void OnGetEnterFubenResult(BaseEvent e)
    {
        HeroFubenEvent he = (HeroFubenEvent)e;
        uint result = (uint)he.data;
        if (result == 0)
        {
            HeroFubenConf conf = SingletonInstance<ConfigManager>.Instance.heroFubenConfMap[(int)this._heroFubenModel.curLevel];
            BattleAIManager.BattleStart(conf.fubenId, 3);
        }
    }

    private HeroFubenResetModel _resetModel;
    /// <summary>
    /// A successful reset changes only curLevel and resetCount in the cached model and then
    /// redraws. No new model is requested. A reset reply that arrives before any model is ignored.
    /// </summary>
    private void OnGetResetFubenResult(BaseEvent e)
    {
        HeroFubenEvent he = (HeroFubenEvent)e;
        this._resetModel = (HeroFubenResetModel)he.data;
        if (this._resetModel.errorCode == 0 && this._heroFubenModel != null)
        {
            this._heroFubenModel.curLevel = this._resetModel.curLevel;
            this._heroFubenModel.resetCount = this._resetModel.resetCount;
            UpdateView();
           
        }
    }

    private HeroFubenRadarModel _radarModel;
    /// <summary>
    /// The model is requested again whatever the outcome, so the screen picks up the state after
    /// the sweep. On success the sweep result view opens; otherwise the player is told to reset
    /// first.
    /// </summary>
    private void OnGetRadarFubenModel(BaseEvent e)
    {
        HeroFubenEvent he = (HeroFubenEvent)e;
        this._radarModel = (HeroFubenRadarModel)he.data;

        SingletonInstance<HeroFubenProxy>.Instance.RequestHeroFubenModel(); //发送请求并显示
        if (this._radarModel.errorCode == 0)
        {
            ModuleManager.Show(ModuleEnum.UI_HERO_FUBEN_RADAR, this._radarModel);
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("请先重置"));
        }
    }

    /// <summary>
    /// Adds only the missing cards. For example, with one child and numChildren 3, the loop runs
    /// for i = 2 and then 1, creating two cards at the parent depth + 2 and then + 1. With three or
    /// more children it adds nothing.
    /// </summary>
    private void CheckImageNum(UIGrid grid, int numChildren) //////加载获取的头像数据
    {  
        for (int i = numChildren - grid.GetChildList().Count; i > 0; i--)
        {
            HeroFubenItemGrid imageGridTmp = HeroFubenItemGrid.GetHeroFubenItemGrid();
            grid.AddChild(imageGridTmp.transform);
            imageGridTmp.transform.localScale = Vector3.one;
            imageGridTmp.gameObject.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + i;
            NguiUtil.BringToTop(this.gameObject, imageGridTmp.gameObject);
        }
    }


    /// <summary>
    /// Inside the loop, the local _fubenGrid hides the field of the same name. Only the statement
    /// above the loop moves the grid itself.
    /// </summary>
    private void RefreshCurrent() 
    {
		//头像容器的坐标
        _fubenGrid.gameObject.transform.localPosition = new Vector3(-465, 12, 0);
			
        // Example with 30 levels: currentIndex 1 shows only the middle card (1) and the right card
        // (2). currentIndex 30 shows 29 and 30, with the right card hidden. currentIndex 31 shows
        // only the left card (30).
        for (int i = 0; i < _fubenList.Count; i++)
        {
            HeroFubenItemGrid _fubenGrid = _fubenList[i];

            if (i == 0)  //左,矫正引导问题
            {
                if (currentIndex == 1)
                {
                    NguiUtil.SetAlpha(_fubenGrid.gameObject, 0);
                    _fubenGrid.level = 1;
                }
                else
                {
                    _fubenGrid.gameObject.transform.localScale = Vector3.one * SCALE_NUM;
                    NguiUtil.SetAlpha(_fubenGrid.gameObject, 1);
                    _fubenGrid.level = currentIndex - 1;  
                }
            }

            // The middle card is hidden once every level is cleared, but it still holds the last
            // level number.
            if (i == 1) //中
            {
                if (currentIndex > SingletonInstance<ConfigManager>.Instance.heroFubenConfMap.Count)
                {
                    _fubenGrid.level = SingletonInstance<ConfigManager>.Instance.heroFubenConfMap.Count;
                    NguiUtil.SetAlpha(_fubenGrid.gameObject, 0);
                }
                else
                {
                    _fubenGrid.level = currentIndex;
                    NguiUtil.SetAlpha(_fubenGrid.gameObject, 1);
                }
                _fubenGrid.gameObject.transform.localScale = Vector3.one;
            }

            // The right card is hidden on the last level and after it, so it never points past the
            // configured levels.
            if (i == 2)  //右
            {
                if (currentIndex >= SingletonInstance<ConfigManager>.Instance.heroFubenConfMap.Count) //如果关卡超过上限
                {
                    NguiUtil.SetAlpha(_fubenGrid.gameObject, 0);
                    _fubenGrid.level = SingletonInstance<ConfigManager>.Instance.heroFubenConfMap.Count;
                }
                else
                {
                    _fubenGrid.gameObject.transform.localScale = Vector3.one * SCALE_NUM;
                    NguiUtil.SetAlpha(_fubenGrid.gameObject, 1);
                    _fubenGrid.level = currentIndex + 1;  
                }
            }

            // Each card also gets the player's own level, whatever level it displays.
            _fubenGrid.curLevel = this._heroFubenModel.curLevel; //当前关卡等于我的关卡
        }
    }

}
