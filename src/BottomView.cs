/*
 * Drives the bottom battle HUD from the state held by FightManager. InitView must run first: it
 * finds every child object by its fixed path, hooks up the click handlers and records the resting
 * positions. After that, callers push values in through UpdateChakela, UpdateHit, the
 * Max_altogetherCombo and AltogetherCombo setters, UpdateSkillGrid and the disable flags. The
 * combo counter fills a ring, and when the ring is full it shows particle effects and a button
 * that casts the combined skill through FightManager. TweenOut and TweenIn slide the whole bar,
 * and the chat toolbar when there is one, off screen and back. While a slide is running,
 * isTweenComplete stays false, which makes IsPlayAnimation hold back effects, pop animations and
 * guides until RefreshView runs again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BottomView
{
    /// <summary>
    /// Root of the HUD: every child is found under it, the spawned particles are parented to it,
    /// and it is the object that TweenOut and TweenIn move.
    /// </summary>
    private GameObject bottomGo;
    /// <summary>
    /// These effect objects stay null until the first matching Show call creates them from
    /// NguiParticle; later calls only toggle them, which is why every Hide method checks for null
    /// first.
    /// </summary>
    private GameObject hetiReadyEffect;
    private GameObject hetiWaitEffect;
    private GameObject longtouFireEffect;
    private GameObject hetiProgressEffect;
    private GameObject autoButtonGray;
    private GameObject closeButtonGray;
    private GameObject autoButtonBgGray;
    private GameObject closeButtonBgGray;
    private UILabel chakelaTxt;
    private UILabel hitText;
    private GameObject autoFightButton;
    private GameObject auotBg;         //auot  是 auto
    private GameObject cancelAutoBg;
    private GameObject speedButton;
    private GameObject speedButtonx2;
    private GameObject closeButton;
    private GameObject skillGrid;
    private GameObject lockSprite;
    private GameObject hetiBtnClick;
    private GameObject hetiBtn;
    /// <summary>
    /// Combo threshold for the combined skill; 0 makes IsCanCombo false, so the ring, effects and
    /// counter stay hidden.
    /// </summary>
    private int max_altogetherCombo = 0;

    /// <summary>
    /// Starts at -1 and stays there until hits are added, because the setter only clamps from
    /// above; e.g. with a max of 10, UpdateHit(0) leaves it at -1 and UpdateHit(1) then gives 0.
    /// </summary>
    private int altogetherCombo = -1;

    private GameObject maskForSphere;
    private UIPanel maskForSpherePanel;
    private FightSkillGrid[] fightSkillGrids;
    private GameObject mask2;
    private GameObject fireSprite;
    private UISprite progressSprite;
    private GameObject circleCenter;
    private UILabel addChakraTxt;
    private GameObject lianjiBg;
    /// <summary>
    /// Set only by UseHetiSkillSucess and cleared only by HideHetiWaitEffect; while it is true, the
    /// ready effect refuses to show, UseHetiSkill refuses to cast, and the AltogetherCombo setter
    /// leaves the button and effects alone.
    /// </summary>
    private bool isHetiSkillWaited = false;//this means the heti skill can cast when come the time 

    private GameObject mask3;
    private GameObject mask3Bg;


    /// <summary>
    /// Recomputed by each UpdateSkillGrid call from whether the actor hero's slot reports
    /// IsSelectable.
    /// </summary>
    private bool isHeroSkillReady;
    private UISlider chakelaProgressBar;
    private UIGrid fightSkillGrid;
    private bool isDisableSpeed = false;
    private GameObject speedButtonBgGray;//set speeb button gray 
    private bool isDisable;
    private bool isShowTipsGuide;
    private GameObject bottomBgL;
    private GameObject bottomBgR;
    private GameObject chakelaProgressBarBg;
    /// <summary>
    /// Takes the isAutoMode argument of InitView; when it is true, chatInToolBar exists and is
    /// shown, hidden and slid together with the HUD.
    /// </summary>
    private bool isChatMode;
    private ChatInToolBar chatInToolBar;
    /// <summary>
    /// Local positions recorded in InitView after alignment; they are the home positions that the
    /// slide tweens leave from and return to.
    /// </summary>
    private Vector3 bottomGoPos;
    private Vector3 chatGoPos;

    public FightPanel.FightChatMode CurrentChatMode
    {
        get { return currentChatMode; }
        set { currentChatMode = value; }
    }
    public bool IsHeroSkillReady
    {
        get { return isHeroSkillReady; }
        set { isHeroSkillReady = value; }
    }
    GameObject gameObject;
    /// <summary>
    /// False from the start of TweenOut or TweenIn until RefreshView, and again after Destroy;
    /// while false, IsPlayAnimation returns false.
    /// </summary>
    private bool isTweenComplete = true;
    public GameObject GameObject
    {
        get { return gameObject; }
        set { gameObject = value; }
    }
    FightPanel.FightChatMode currentChatMode;

    GuideInfo speedButtonGuideInfo;
    GuideInfo autoButtonGuideInfo;
    /// <summary>
    /// Filled by a scan of the skill slots and read by SkipGuide to decide whether the actor's slot
    /// skips a guide step.
    /// </summary>
    bool IsAdd30002GuideInfo;
    bool IsAdd30001GuideInfo;
    FightSkillGrid fightSkillHeroGrid;

    /// <summary>
    /// Radius, in world units, of the circle around circleCenter along which GetCirclePos places
    /// the progress effect.
    /// </summary>
    int circleRadious = 79;
    /// <summary>
    /// Each Find path must exist in the prefab, because .gameObject and GetComponent are called on
    /// the result straight away.
    /// </summary>
    public void InitView(GameObject bottomGo, bool isAutoMode)
    {
        this.bottomGo = bottomGo;
        this.gameObject = bottomGo;
        isChatMode = isAutoMode;
        bottomBgR = bottomGo.transform.Find("UISprite_0").gameObject;
        bottomBgL = bottomGo.transform.Find("UISprite_3").gameObject;
        chakelaProgressBarBg = bottomGo.transform.Find("UISprite_25").gameObject;
        skillGrid = bottomGo.transform.Find("Skill").gameObject;
        fightSkillGrid = skillGrid.GetComponentInChildren<UIGrid>();
        autoFightButton = bottomGo.transform.Find("UISprite_1").gameObject;
        auotBg = autoFightButton.transform.Find("UISprite_38").gameObject;
        cancelAutoBg = autoFightButton.transform.Find("UISprite_39").gameObject;

        speedButton = bottomGo.transform.Find("UISprite_29").gameObject;
        speedButtonx2 = speedButton.transform.Find("UILabel_3").gameObject;
        chakelaTxt = bottomGo.transform.Find("UILabel_10").gameObject.GetComponent<UILabel>();
        lianjiBg = bottomGo.transform.Find("LianjiBg").gameObject;
        closeButton = bottomGo.transform.Find("UISprite_2").gameObject;
        hitText = bottomGo.transform.Find("Mask3/HitText").gameObject.GetComponent<UILabel>();
        hitText.text = "0";
        // Assigning with = replaces any onClick handler already set on these buttons.
        UIEventListener.Get(autoFightButton).onClick = OnSetFightOperationType;
        UIEventListener.Get(speedButton).onClick = OnSetFightSpeed;
        UIEventListener.Get(closeButton).onClick = OnClose;
        maskForSphere = bottomGo.transform.Find("Mask").gameObject;
        mask2 = bottomGo.transform.Find("Mask2").gameObject;
        progressSprite = maskForSphere.transform.Find("Progress").GetComponent<UISprite>();
        circleCenter = maskForSphere.transform.Find("CircleCenter").gameObject;
        progressSprite.fillAmount = 0;
        maskForSpherePanel = maskForSphere.GetComponent<UIPanel>();
        // Resets the clipping offset of the sphere mask panel to its origin.
        maskForSpherePanel.clipOffset = new Vector2(0f, 0f);

        mask3 = bottomGo.transform.Find("Mask3").gameObject;
        mask3Bg = mask3.transform.Find("Sprite").gameObject;
        hetiBtn = mask2.transform.Find("UISprite_28").gameObject;
        hetiBtnClick = mask3.transform.Find("UISprite_28_bg").gameObject;
        lockSprite = mask3.transform.Find("Lock").gameObject;
        // Both combined-skill buttons pass themselves as a non-null argument, so a player click
        // reaches ClickHetiSkill(false), while the auto cast from the AltogetherCombo setter
        // passes null.
        UIEventListener.Get(hetiBtn).onClick = UseHetiSkill;
        UIEventListener.Get(hetiBtnClick).onClick = UseHetiSkill;
        // The combined-skill button stays hidden until the combo fills or a wait or ready effect
        // is first created.
        this.hetiBtn.SetActive(false);
        speedButtonBgGray = bottomGo.transform.Find("UISprite_29/Sprite").gameObject;
        autoButtonBgGray = bottomGo.transform.Find("UISprite_1/Sprite").gameObject;
        closeButtonBgGray = bottomGo.transform.Find("UISprite_2/Sprite").gameObject;
        closeButtonGray = bottomGo.transform.Find("UISprite_27/Sprite").gameObject;
        autoButtonGray = auotBg.transform.Find("Sprite").gameObject;
        // Every gray overlay starts hidden; SetOBView, IsDisable and the click handlers turn them
        // on later.
        speedButtonBgGray.SetActive(false);
        autoButtonBgGray.SetActive(false);
        closeButtonBgGray.SetActive(false);
        autoButtonGray.SetActive(false);
        closeButtonGray.SetActive(false);
        lockSprite.SetActive(false);
        this.fireSprite = bottomGo.transform.Find("FireSprite").gameObject;
        addChakraTxt = bottomGo.transform.Find("AddChakra").GetComponent<UILabel>();
        addChakraTxt.text = string.Empty;

        GameObject chakelaProgress = bottomGo.transform.Find("UISprite_26").gameObject;
        chakelaProgressBar = chakelaProgress.GetComponent<UISlider>();
        fightSkillGrids = skillGrid.GetComponentsInChildren<FightSkillGrid>();
        if (isAutoMode)
        {
            // Chat toolbar mode: the toolbar is moved down 52 world units and its resulting local
            // position becomes the home position for the slide tweens.
            chatInToolBar = Toolbar.Instance.onlyShowChatInToolBar();
            chatInToolBar.transform.position -= new Vector3(0f, 52f, 0f);
            chatGoPos = chatInToolBar.transform.localPosition;
        }
        // The HUD is aligned before bottomGoPos is read, so the tweens return it to the aligned
        // spot.
        ResizeUtil.AlignToBottom(GameObject);
        bottomGoPos = GameObject.transform.localPosition;
        // Puts the displays into their starting state; UpdateHit(0) also runs the AltogetherCombo
        // setter once.
        UpdateChakela(0);
        UpdateHit(0);
        HideHetiReadyEffect();
        speedButtonGuideInfo = AddGuide(30005, speedButton.transform);
        autoButtonGuideInfo = AddGuide(30006, autoFightButton.transform);
    }
    /// <summary>
    /// Checks run in order: the level gate outside the default guide map, then the IsBattleEndBy
    /// block, then a direct quit if the battle has ended, and otherwise a pause followed by a
    /// confirmation dialog whose cancel button resumes the fight.
    /// </summary>
    private void OnClose(GameObject go)
    {
        if (BattleAIManager.fubenID != Global.defaultGuideMap && Global.ActorInfo.Level < Global.finishGuideLevel)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
            return;
        }

        if (SingletonInstance<FightManager>.Instance.IsBattleEndBy())
            return; // 战斗结束不能订立的话，即使无弹出框，也不能退出战斗。

        if (SingletonInstance<FightManager>.Instance.IsBattleEnd)
            SingletonInstance<FightManager>.Instance.Quit(true);
        else
        {
            SingletonInstance<FightManager>.Instance.Pause();

            if (BattleAIManager.fubenID == Global.defaultGuideMap)
            {
                // In the default guide map, confirming marks the combined skill as clicked, which
                // stops TryShowTipsGuide from showing again, then quits and resets fubenID to 0.
                Alert.Show(LanguageXml.GetLanguage("退出新手战斗后无法再次进入，是否退出？"),
                    () =>
                    {
                        SingletonInstance<SettingManager>.Instance.IsClickedHetiSkill = true;
                        SingletonInstance<FightManager>.Instance.Quit(false);
                        BattleAIManager.fubenID = 0;
                    },
                    () =>
                    {
                        SingletonInstance<FightManager>.Instance.Resume();
                    });
            }
            else
            {
                Alert.Show(LanguageXml.GetLanguage("撤退将判定本场战斗失败，确定撤退吗？"), () =>
                {
                    if (BattleAIManager.enemyType == 19)//大蛇丸死斗中，选择撤退，不计输赢
                        BattleAIManager.SendRevengeBattleResult(1);
                    else
                        SingletonInstance<FightManager>.Instance.Quit(true);
                },
                    () =>
                    {
                        SingletonInstance<FightManager>.Instance.Resume();
                    }
                    );
            }
        }
    }

    /// <summary>
    /// Attaches a new GuideInfo component to the target's object every time it is called; callers
    /// check for an existing one first.
    /// </summary>
    GuideInfo AddGuide(int guideId, Transform target, bool isClick = false)
    {
        var guide = target.gameObject.AddComponent<GuideInfo>();
        guide.id = guideId;
        guide.transform = target;
        guide.isClick = isClick;
        return guide;
    }

    /// <summary>
    /// When app 54 is open, FightManager switches the operation type and returns the new value, the
    /// button art follows it, and any attached guide is marked as clicked; when it is not open, a
    /// tip pops up and the gray overlay is shown.
    /// </summary>
    private void OnSetFightOperationType(GameObject obj)
    {
        if (IsDisable)
            return;
        if (AppOpenManager.Contains(54))//自动战斗	 54
        {
            autoButtonBgGray.SetActive(false);
            int operationType = SingletonInstance<FightManager>.Instance.ChangeFightOperationType();
            UpdateAutoFightButton(operationType);
            if (autoButtonGuideInfo != null)
                autoButtonGuideInfo.isClick = true;
        }
        else
        {
            string tips = AppOpenManager.GetAppNotOpenTips(54);
            PopGetItem.ShowSimplePop(tips, 1.5f);
            autoButtonBgGray.SetActive(true);
        }
    }

    /// <summary>
    /// The value 0, which the AltogetherCombo setter treats as auto fight, fades cancelAutoBg in
    /// and auotBg out over 0.1 s; any other value does the opposite.
    /// </summary>
    public void UpdateAutoFightButton(int operationType)
    {
        if (operationType == 0)
        {
            TweenAlpha.Begin(cancelAutoBg, 0.1f, 1);
            TweenAlpha.Begin(auotBg, 0.1f, 0);
        }
        else
        {
            TweenAlpha.Begin(cancelAutoBg, 0.1f, 0);
            TweenAlpha.Begin(auotBg, 0.1f, 1);
        }
    }

    /// <summary>
    /// Ignored while the HUD or the speed button is disabled; otherwise it mirrors
    /// OnSetFightOperationType, using app 55 and ChangeSpeedBy.
    /// </summary>
    private void OnSetFightSpeed(GameObject obj)
    {
        if (IsDisable) return;
        if (isDisableSpeed) return;
        if (AppOpenManager.Contains(55))//加速	55
        {
            SingletonInstance<FightManager>.Instance.ChangeSpeedBy();
            speedButtonBgGray.SetActive(false);
            if (speedButtonGuideInfo != null)
                speedButtonGuideInfo.isClick = true;
        }
        else
        {
            string tips = AppOpenManager.GetAppNotOpenTips(55);
            PopGetItem.ShowSimplePop(tips, 1.5f);
            speedButtonBgGray.SetActive(true);
        }
    }

    /// <summary>
    /// A SpeedType of 1 shows "x1", and any other value shows "x2".
    /// </summary>
    public void UpdateSpeedButton()
    {
        UILabel uiName = speedButtonx2.GetComponent<UILabel>();
        if (SingletonInstance<FightManager>.Instance.SpeedType == 1)
            uiName.text = "x1";
        else
            uiName.text = "x2";
    }

    #region 查克拉进度

    /// <summary>
    /// Chakra is shown out of a fixed 100; e.g. 45 sets the slider to 0.45, the label to "45 /
    /// 100", and the CurrentChakela of every skill slot to 45.
    /// </summary>
    public void UpdateChakela(int currentChakela)
    {
        float rate = currentChakela / 100f;
        if (!float.IsNaN(rate))
        {
            chakelaProgressBar.value = rate;
            chakelaTxt.text = currentChakela + " / " + 100;
            rate = Mathf.Max(rate, 0.0001f);
            foreach (FightSkillGrid item in fightSkillGrids)
            {
                item.CurrentChakela = currentChakela;
            }
        }
    }

    #endregion 查克拉进度

    /// <summary>
    /// True only when no slide is running and the chat mode matches the view: a view with chat in
    /// hasChat mode, or a view without chat in noChat mode.
    /// </summary>
    bool IsPlayAnimation
    {
        get
        {
            if (!isTweenComplete)
                return false;
            return (isChatMode && CurrentChatMode == FightPanel.FightChatMode.hasChat) || (!isChatMode && CurrentChatMode == FightPanel.FightChatMode.noChat);
        }
    }
    /// <summary>
    /// Adds through the AltogetherCombo setter, which clamps the total and may trigger the ready
    /// state. The counter shows only while the combo is below the threshold and no wait or ready
    /// effect is active. E.g. with a max of 10, 7 plus 2 gives 9, which is shown with a pop; adding
    /// 3 more clamps the total to 10 and hides the counter.
    /// </summary>
    public void UpdateHit(int addHit)
    {
        AltogetherCombo += addHit;

        // ReferenceEquals skips Unity's overloaded null check, so this tests only whether the
        // fields were ever assigned.
        if (!ReferenceEquals(hitText,null)&&!ReferenceEquals(lianjiBg,null))
        {
            hitText.text = AltogetherCombo.ToString();
            if (!IsCanCombo)
            {
                hitText.gameObject.SetActive(false);
                lianjiBg.gameObject.SetActive(false);
                return;
            }
            else if (altogetherCombo < max_altogetherCombo)
            {
                if (hetiWaitEffect == null || hetiWaitEffect.activeSelf == false)
                {
                    if (hetiReadyEffect == null || hetiReadyEffect.activeSelf == false)
                    {
                        hitText.gameObject.SetActive(true);
                        lianjiBg.gameObject.SetActive(true);
                    }
                    else
                    {
                        hitText.gameObject.SetActive(false);
                        lianjiBg.gameObject.SetActive(false);
                    }
                }
                else
                {
                    hitText.gameObject.SetActive(false);
                    lianjiBg.gameObject.SetActive(false);
                }
                // The pop plays only for positive hits: the scale snaps to 1, grows to 1.8 over
                // 0.1 s, and HitTextNextTween shrinks it back after 0.2 s.
                if (addHit > 0 && hitText.gameObject.activeSelf && IsPlayAnimation)
                {
                    float scale = 1f;
                    TweenScale.Begin(hitText.gameObject, 0, new Vector3(scale, scale, 1f));
                    scale = 1.8f;
                    TweenScale.Begin(hitText.gameObject, 0.1f, new Vector3(scale, scale, 1f));
                    SetTimeout.Start(HitTextNextTween, 0.2f, true);
                }
            }
            else
            {
                hitText.gameObject.SetActive(false);
                lianjiBg.gameObject.SetActive(false);
            }
        }
    }

    void HitTextNextTween()
    {
        float scale = 1f;
        TweenScale.Begin(hitText.gameObject, 0.1f, new Vector3(scale, scale, 1f));
    }

    /// <summary>
    /// When the combo becomes unavailable, the setter clears the effects through UpdateLockSprite;
    /// otherwise it hides the lock, unless the wait effect is showing.
    /// </summary>
    public int Max_altogetherCombo
    {
        get { return max_altogetherCombo; }
        set
        {
            max_altogetherCombo = value;
            if (!IsCanCombo)
                UpdateLockSprite();
            else if(hetiWaitEffect == null || hetiWaitEffect.activeSelf == false)
                lockSprite.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only when the combo is unavailable; the lock is switched on inside HideHetiWaitEffect,
    /// and UpdateHit(0) then hides the counter again.
    /// </summary>
    public void UpdateLockSprite()
    {
        if (!IsCanCombo)
        {
            HideHetiProgressEffect();
            HideHetiReadyEffect();
            HideHetiWaitEffect();
            UpdateHit(0);
            return;
        }
    }
    /// <summary>
    /// Acts only on a real change. Setting it true disables every skill slot and grays the speed
    /// and auto buttons; setting it false only refreshes the guides, and the overlays stay until
    /// SetOBView or a button click clears them.
    /// </summary>
    public bool IsDisable
    {
        get
        {
            return this.isDisable;
        }
        set
        {
            if (isDisable != value)
            {
                isDisable = value;
                if (isDisable)
                {
                    foreach (FightSkillGrid item in fightSkillGrids)
                    {
                        item.IsDisable = true;
                    }
                    this.speedButtonBgGray.SetActive(true);
                    this.autoButtonBgGray.SetActive(true);
                    this.autoButtonGray.SetActive(true);
                }
                CheckAddOrRemoveSpeedBtnGuide();
                CheckAddOrRemoveAutoBtnGuide();
            }
        }
    }
    /// <summary>
    /// Setting it true grays the speed button, and OnSetFightSpeed ignores clicks while it is true;
    /// setting it false only refreshes the speed guide.
    /// </summary>
    public bool IsDisableSpeed
    {
        get { return this.isDisableSpeed; }
        set
        {
            if (isDisableSpeed != value)
            {
                isDisableSpeed = value;
                if (isDisableSpeed)
                {
                    this.speedButtonBgGray.SetActive(true);
                }
                CheckAddOrRemoveSpeedBtnGuide();
            }
        }
    }

    /// <summary>
    /// The combined skill needs a non-zero threshold, a non-observer fight, an enemy type other
    /// than 12 or 4, and FightManager's castable flag; UseHetiSkillSucess clears that flag, which
    /// turns this false.
    /// </summary>
    bool IsCanCombo
    {
        get
        {
            return max_altogetherCombo != 0 && !SingletonInstance<FightManager>.Instance.IsOB && SingletonInstance<FightManager>.Instance.EnemyType != 12 && SingletonInstance<FightManager>.Instance.EnemyType != 4 && SingletonInstance<FightManager>.Instance.isHetiSkillCastable;
        }
    }

    /// <summary>
    /// The tip pointing at the combined-skill button appears only in the default guide map, before
    /// the skill has ever been clicked, with the combo full, outside battle end and skill camera,
    /// and while animation is allowed.
    /// </summary>
    public void TryShowTipsGuide()
    {
        if (!SingletonInstance<SettingManager>.Instance.IsClickedHetiSkill
            && !SingletonInstance<FightManager>.Instance.IsBattleEnd
            && !SingletonInstance<FightManager>.Instance.IsSkillCameraPlaying
            && BattleAIManager.fubenID == Global.defaultGuideMap
            && altogetherCombo >= max_altogetherCombo
            && IsPlayAnimation)
        {
            GuideManager.Instance.ShowTipsGuide(hetiBtnClick, "bottom", LanguageXml.GetLanguage("点击使用绝杀技"), true, 1f, false, true, "left");
            isShowTipsGuide = true;
        }
    }

    /// <summary>
    /// The value is clamped from above only; e.g. with a max of 10, setting 13 stores 10.
    /// </summary>
    public int AltogetherCombo {
        get { return altogetherCombo; }
        set
        {
            altogetherCombo = (value < max_altogetherCombo ? value : max_altogetherCombo);//查克拉数与合体技的最大值来决定显示出来的

            if (IsCanCombo)
            {
                // When the combo is full, the button is shown even while animation is held back;
                // the effects, the auto cast (outside the guide map with operation type 0) or the
                // tip wait for IsPlayAnimation, and RefreshView re-runs this setter to deliver
                // them.
                if (altogetherCombo >= max_altogetherCombo)
                {
                    if (IsPlayAnimation)
                    {
                        ShowHetiReadyEffect();
                        ShowLongtouFireEffect();

                        if (BattleAIManager.fubenID != Global.defaultGuideMap && SingletonInstance<FightManager>.Instance.OperationType == 0)//自动战斗模式下直接使用
                            UseHetiSkill(null);
                        else
                            TryShowTipsGuide();
                    }
                    hetiBtn.SetActive(true);
                }
                else if (!isHetiSkillWaited)
                {
                    //如果没有超过最大合体值并且不是合体技状态则隐藏合体
                    HideHetiReadyEffect();
                    HideLongtouFireEffect();
                    hetiBtn.SetActive(false);
                }

                // The fill is the ratio of combo to threshold, e.g. 4 of 10 gives 0.4; IsCanCombo
                // has already ruled out a threshold of 0.
                progressSprite.fillAmount = (float)altogetherCombo / max_altogetherCombo;
                // The moving progress effect appears only for a partial fill, so an empty or full
                // ring hides it.
                if (progressSprite.fillAmount > 0f && progressSprite.fillAmount < 1f && IsPlayAnimation)
                {
                    ShowHetiProgressEffect();
                }
                else
                {
                    HideHetiProgressEffect();
                }
            }
            else if (!isHetiSkillWaited)
            {
                HideHetiProgressEffect();
                HideHetiReadyEffect();
                HideHetiWaitEffect();
            }
        }
    }

    /// <summary>
    /// Scheduled by TweenIn. It re-enables animation, then assigns AltogetherCombo to itself so the
    /// setter re-runs the effects, auto cast and tip it held back during the slide, rebuilds the
    /// guides, and restores the wait effect if a cast is pending.
    /// </summary>
    void RefreshView() {
        isTweenComplete = true;
        AltogetherCombo = AltogetherCombo;
        CheckAddOrRemoveGuide();
        CheckAddOrRemoveSpeedBtnGuide();
        CheckAddOrRemoveAutoBtnGuide();
        if (isHetiSkillWaited && SingletonInstance<SettingManager>.Instance.IsClickedHetiSkill)
        {
            ShowHetiWaitEffect();
        }
    }
    /// <summary>
    /// In observer mode, the controls, chakra bar, combo display and effects are hidden. Otherwise
    /// everything is shown with the gray overlays cleared, and then the disable flags, the unopened
    /// apps 55 and 54, and the lock conditions are applied again on top.
    /// </summary>
    public void SetOBView()
    {
        if (SingletonInstance<FightManager>.Instance.IsOB)
        {
            skillGrid.SetActive(false);
            maskForSphere.SetActive(false);
            mask3.SetActive(false);
            speedButtonx2.SetActive(false);
            autoFightButton.SetActive(false);
            closeButton.SetActive(false);
            bottomBgL.SetActive(false);
            bottomBgR.SetActive(false);
            // These parents are the buttons the overlays sit on, following the paths used in
            // InitView: auotBg for autoButtonGray, and UISprite_27 for closeButtonGray.
            autoButtonGray.transform.parent.gameObject.SetActive(false);
            closeButtonGray.transform.parent.gameObject.SetActive(false);
            speedButtonBgGray.transform.parent.gameObject.SetActive(false);
            closeButtonBgGray.transform.parent.gameObject.SetActive(false);
            autoButtonBgGray.transform.parent.gameObject.SetActive(false);
            chakelaProgressBar.gameObject.SetActive(false);
            chakelaProgressBarBg.gameObject.SetActive(false);
            chakelaTxt.gameObject.SetActive(false);
            cancelAutoBg.gameObject.SetActive(false);
            HideHetiProgressEffect();
            HideHetiReadyEffect();
            HideHetiWaitEffect();
            mask3Bg.SetActive(false);
            lianjiBg.SetActive(false);
        }
        else
        {
            skillGrid.SetActive(true);
            maskForSphere.SetActive(true);
            mask3.SetActive(true);
            speedButtonx2.SetActive(true);
            autoFightButton.SetActive(true);
            closeButton.SetActive(true);
            bottomBgL.SetActive(true);
            bottomBgR.SetActive(true);
            cancelAutoBg.gameObject.SetActive(true);
            autoButtonGray.transform.parent.gameObject.SetActive(true);
            closeButtonGray.transform.parent.gameObject.SetActive(true);
            speedButtonBgGray.transform.parent.gameObject.SetActive(true);
            closeButtonBgGray.transform.parent.gameObject.SetActive(true);
            autoButtonBgGray.transform.parent.gameObject.SetActive(true);
            speedButtonBgGray.SetActive(false);
            autoButtonBgGray.SetActive(false);
            closeButtonBgGray.SetActive(false);
            autoButtonGray.SetActive(false);
            closeButtonGray.SetActive(false);
            lockSprite.SetActive(false);
            chakelaProgressBar.gameObject.SetActive(true);
            chakelaProgressBarBg.gameObject.SetActive(true);
            chakelaTxt.gameObject.SetActive(true);
            mask3Bg.SetActive(true);
            lianjiBg.SetActive(true);
            if (IsDisable)
            {
                this.speedButtonBgGray.SetActive(true);
                this.autoButtonBgGray.SetActive(true);
                this.autoButtonGray.SetActive(true);
            }
            if (isDisableSpeed)
            {
                this.speedButtonBgGray.SetActive(true);
            }
            //还没有开放的话显示灰色遮盖物
            if (!AppOpenManager.Contains(55))
            {
                speedButtonBgGray.SetActive(true);
            }
            if (!AppOpenManager.Contains(54))
            {
                autoButtonBgGray.SetActive(true);
            }
            // The lock appears for a zero threshold or enemy type 12, which is a narrower test
            // than IsCanCombo.
            if (max_altogetherCombo == 0 || SingletonInstance<FightManager>.Instance.EnemyType == 12)
            {
                lockSprite.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Reads the component from the button again, because an earlier pass may have destroyed it.
    /// The guide is removed while the button is disabled, app 55 is not open, or animation is held
    /// back; otherwise it is re-added if missing.
    /// </summary>
    void CheckAddOrRemoveSpeedBtnGuide()
    {
        speedButtonGuideInfo = speedButton.GetComponent<GuideInfo>();
        if (IsDisable || IsDisableSpeed || !AppOpenManager.Contains(55) || !IsPlayAnimation)
        {
            GameObject.Destroy(speedButtonGuideInfo);
            speedButtonGuideInfo = null;
            return;
        }
        if (speedButtonGuideInfo == null)
        {
            speedButtonGuideInfo = AddGuide(30005, speedButton.transform);
        }
    }

    /// <summary>
    /// Same pattern as the speed guide, for app 54 and guide 30006, without the separate speed
    /// flag.
    /// </summary>
    void CheckAddOrRemoveAutoBtnGuide()
    {
        autoButtonGuideInfo = autoFightButton.GetComponent<GuideInfo>();
        if (IsDisable || !AppOpenManager.Contains(54) || !IsPlayAnimation)
        {
            GameObject.Destroy(autoButtonGuideInfo);
            autoButtonGuideInfo = null;
            return;
        }
        if (autoButtonGuideInfo == null)
        {
            autoButtonGuideInfo = AddGuide(30006, autoFightButton.transform);
        }
    }

    /// <summary>
    /// Does nothing while a cast is pending. The first call builds the particle at the
    /// combined-skill button, brings it to the top of bottomGo, and shows the button; later calls
    /// only reactivate it.
    /// </summary>
    public void ShowHetiReadyEffect()
    {
        if (isHetiSkillWaited) return;
        if (this.hetiReadyEffect)
        {
            this.hetiReadyEffect.SetActive(true);
        }
        else
        {
            NguiParticle particle = NguiParticle.GetParticle("10001127");
            particle.transform.parent = bottomGo.transform;
            particle.transform.position = this.hetiBtn.transform.position;
            NguiUtil.BringToTop(bottomGo, particle.gameObject);
            this.hetiReadyEffect = particle.gameObject;
            this.hetiBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Has no wait-state guard, because it is the effect shown while a cast is pending; RefreshView
    /// and UseHetiSkillSucess call it.
    /// </summary>
    public void ShowHetiWaitEffect()
    {
        if (this.hetiWaitEffect)
        {
            this.hetiWaitEffect.SetActive(true);
        }
        else
        {
            NguiParticle particle = NguiParticle.GetParticle("10001161");
            particle.transform.parent = bottomGo.transform;
            particle.transform.position = this.hetiBtn.transform.position;
            NguiUtil.BringToTop(bottomGo, particle.gameObject);
            this.hetiWaitEffect = particle.gameObject;
            this.hetiBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike the other effects, this one is repositioned on every call, so it follows the current
    /// fill along the ring.
    /// </summary>
    public void ShowHetiProgressEffect()
    {
        if (this.hetiProgressEffect)
        {
            this.hetiProgressEffect.SetActive(true);
        }
        else
        {
            NguiParticle particle = NguiParticle.GetParticle("10001200");
            particle.transform.parent = bottomGo.transform;
            NguiUtil.BringToTop(bottomGo, particle.gameObject);
            this.hetiProgressEffect = particle.gameObject;
        }
        hetiProgressEffect.transform.position = GetCirclePos();
    }

    public void ShowLongtouFireEffect()
    {
        if (this.longtouFireEffect != null)
        {
            this.longtouFireEffect.gameObject.SetActive(true);
        }
        else
        {
            NguiParticle particle = NguiParticle.GetParticle("10001199");
            particle.transform.parent = bottomGo.transform;
            particle.transform.position = this.fireSprite.transform.position;
            NguiUtil.BringToTop(bottomGo, particle.gameObject);
            this.longtouFireEffect = particle.gameObject;
        }
    }

    public void HideHetiProgressEffect()
    {
        if (this.hetiProgressEffect)
        {
            this.hetiProgressEffect.SetActive(false);
        }
    }
    public void HideLongtouFireEffect()
    {
        if (this.longtouFireEffect)
        {
            this.longtouFireEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Also hides the combined-skill button, so any caller of this hides the button as well.
    /// </summary>
    public void HideHetiReadyEffect()
    {
        if (this.hetiReadyEffect != null)
        {
            this.hetiReadyEffect.SetActive(false);
        }
        if (this.hetiBtn != null)
        {

            this.hetiBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Ends the pending-cast state. It is the only place isHetiSkillWaited returns to false; it
    /// also hides the fire and the button, shows the lock, and empties the ring.
    /// </summary>
    public void HideHetiWaitEffect()
    {
        isHetiSkillWaited = false;
        if (this.hetiWaitEffect)
        {
            this.hetiWaitEffect.SetActive(false);
        }
        HideLongtouFireEffect();
        hetiBtn.SetActive(false);
        lockSprite.SetActive(true);
        progressSprite.fillAmount = 0;
    }

    /// <summary>
    /// A cast needs an enabled HUD, a full combo, a non-zero threshold, no pending cast and an
    /// available combo. A null go comes from the auto cast in the AltogetherCombo setter and passes
    /// true; a button click passes false.
    /// </summary>
    public void UseHetiSkill(GameObject go)
    {
        if (!IsDisable && AltogetherCombo >= Max_altogetherCombo && !(Max_altogetherCombo == 0) && !isHetiSkillWaited && IsCanCombo)
        {
            if (go != null)
            {
                SingletonInstance<FightManager>.Instance.ClickHetiSkill(false);
            }
            else
            {
                SingletonInstance<FightManager>.Instance.ClickHetiSkill(true);
            }
        }
    }

    /// <summary>
    /// Records the accepted cast: it clears FightManager's castable flag, which makes IsCanCombo
    /// false and blocks a second cast, then hides the tip and shows the wait effect when animation
    /// is allowed.
    /// </summary>
    public void UseHetiSkillSucess()
    {
        SingletonInstance<SettingManager>.Instance.IsClickedHetiSkill = true;
        isShowTipsGuide = false;
        isHetiSkillWaited = true;
        SingletonInstance<FightManager>.Instance.isHetiSkillCastable = false;
        GuideManager.Instance.HideTipsGuide();
        if (IsPlayAnimation)
        {
            ShowHetiWaitEffect();
        }
    }

    /// <summary>
    /// Only tints the close button gray; OnClose still handles clicks.
    /// </summary>
    public void EnabledCloseButton()
    {
        NguiUtil.SetColor(closeButton, Color.gray);
    }

    /// <summary>
    /// Skill info is assigned to slots by index, and slots beyond the list length are cleared. The
    /// guide flags are only ever set true here, never reset, before SkipGuide reads them.
    /// </summary>
    public void UpdateSkillGrid(List<BattleUniqueSkillInfo> uniqueSkillList)
    {
        isHeroSkillReady = false;//当前可用技能位
        if (!SingletonInstance<FightManager>.Instance.IsOB)
        {
            skillGrid.SetActive(true);
            for (int i = 0; i < fightSkillGrids.Length; i++)
            {
                FightSkillGrid fsg = fightSkillGrids[i];
                if (i >= uniqueSkillList.Count)
                {
                    fsg.BattleUniqueSkillInfo = null;
                }
                else
                {
                    BattleUniqueSkillInfo uniqueSkillInfo = uniqueSkillList[i];
                    fsg.BattleUniqueSkillInfo = uniqueSkillInfo;
                    fsg.CheckAddOrRemoveGuide(IsPlayAnimation);   //并检查是否要开启引导
                    if (uniqueSkillInfo.HeroInfo.HeroID == 1002)//宁次
                    {
                        IsAdd30001GuideInfo = true;
                    }
                    else if (uniqueSkillInfo.HeroInfo.HeroID == Global.ActorHeroID)
                    {
                        fightSkillHeroGrid = fsg;
                        if (fsg.IsSelectable())//判断玩家的英雄技能是否能被使用
                            isHeroSkillReady = true;//是否允许开启玩家技能的Tips
                        else
                            isHeroSkillReady = false;
                    }
                    else if (uniqueSkillInfo.HeroInfo.HeroID == 1001)//火影
                    {
                        IsAdd30002GuideInfo = true;
                    }
                }
            }
            SkipGuide();
        }
    }

    /// <summary>
    /// Rebuilds the guide flags and the actor's slot from scratch, using only slots that currently
    /// hold skill info.
    /// </summary>
    void CheckAddOrRemoveGuide()
    {
        IsAdd30002GuideInfo = false;
        IsAdd30001GuideInfo = false;
        fightSkillHeroGrid = null;
        for (int i = 0; i < fightSkillGrids.Length; i++)
        {
            FightSkillGrid fsg = fightSkillGrids[i];
            BattleUniqueSkillInfo uniqueSkillInfo = fsg.BattleUniqueSkillInfo;
            if (uniqueSkillInfo == null) continue;
            fsg.CheckAddOrRemoveGuide(IsPlayAnimation);
            if (uniqueSkillInfo.HeroInfo.HeroID == 1002)//宁次
            {
                IsAdd30001GuideInfo = true;
            }
            else if (uniqueSkillInfo.HeroInfo.HeroID == Global.ActorHeroID)
            {
                fightSkillHeroGrid = fsg;
            }
            else if (uniqueSkillInfo.HeroInfo.HeroID == 1001)//火影
            {
                IsAdd30002GuideInfo = true;
            }
        }
        SkipGuide();
    }

    /// <summary>
    /// In fuben 10001 without hero 1002, or in fuben 10002 without hero 1001, the actor's slot is
    /// told to skip guide 30001 or 30002 respectively.
    /// </summary>
    void SkipGuide()
    {
        if (fightSkillHeroGrid != null)
        {
            if (!IsAdd30001GuideInfo && BattleAIManager.fubenID == 10001)
                fightSkillHeroGrid.SkipGuide(30001);
            else if (!IsAdd30002GuideInfo && BattleAIManager.fubenID == 10002)
                fightSkillHeroGrid.SkipGuide(30002);
        }
    }

    /// <summary>
    /// Index is zero-based while HeroInfo.Index is one-based, so index 0 matches Index 1; only the
    /// first matching slot is updated.
    /// </summary>
    public void UpdateSelfGridBuff(int index, bool isBlock)
    {
        for (int i = 0; i < fightSkillGrids.Length; i++)
        {
            FightSkillGrid item = fightSkillGrids[i];
            if (item != null && item.BattleUniqueSkillInfo != null && item.BattleUniqueSkillInfo.HeroInfo.Index == index + 1)
            {
                item.IsBlock = isBlock;
                return;
            }
        }
    }

    public void UpdateSkillStatus(int index, bool isDead)
    {
        for (int i = 0; i < fightSkillGrids.Length; i++)
        {
            FightSkillGrid item = fightSkillGrids[i];
            if (item != null && item.BattleUniqueSkillInfo != null && item.BattleUniqueSkillInfo.HeroInfo.Index == index + 1)
            {
                item.IsDead = isDead;
                return;
            }
        }
    }

    #region 进度条

    /// <summary>
    /// The fill is clamped to 0.1–0.9 and shifted by 0.18, and 1.28 counts as a full turn. E.g. a
    /// fill of 0.5 gives 0.32, which is 90°, so the result is centre + (0, -79); a fill of 0.1
    /// gives -0.08, which wraps to 1.2, or 337.5°. Y is negated, so the angle grows clockwise on
    /// screen.
    /// </summary>
    public Vector3 GetCirclePos()
    {
        float result = 0;
        float temp = progressSprite.fillAmount > 0.9f ? 0.9f : progressSprite.fillAmount;
        temp = temp < 0.1f ? 0.1f : temp;
        result = temp - 0.18f;
        result = result >= 0f ? result : 1.28f + result;
        float percent = result * 360 / 1.28f;
        float angle = percent * Mathf.PI / 180;
        float poxX = Mathf.Cos(angle) * circleRadious;
        float poxY = Mathf.Sin(angle) * circleRadious;
        tempVec.x = poxX;
        tempVec.y = -poxY;
        return circleCenter.transform.position + tempVec;
    }
    /// <summary>
    /// Reused across calls; only x and y are written, so z stays 0.
    /// </summary>
    Vector3 tempVec = Vector3.zero;

    #endregion 进度条

    #region 查克拉增加减少

    /// <summary>
    /// Shows "+n" at the slider's current end, e.g. a value of 0.5 gives an x offset of -462 + 927
    /// × 0.5 = 1.5 from the bar. The text pops to 1.6 scale over 0.1 s, drifts by (15, 33) over 0.2
    /// s, and starts fading after 1 s.
    /// </summary>
    public void AddChakra(int addChakra)
    {
        addChakraTxt.text = "+" + addChakra.ToString();
        TweenAlpha.Begin(addChakraTxt.gameObject, 0f, 1f);
        TweenScale.Begin(addChakraTxt.gameObject, 0f, Vector3.one);
        TweenScale.Begin(addChakraTxt.gameObject, 0.1f, new Vector3(1.6f, 1.6f, 1f));
        float posX = startPosX + sliderWidth * chakelaProgressBar.value;
        Vector3 startPos = chakelaProgressBar.gameObject.transform.position + new Vector3(posX, 0f, 0f);
        addChakraTxt.gameObject.transform.position = startPos;
        TweenPosition.Begin(addChakraTxt.gameObject, 0.2f, startPos + new Vector3(15f, 33f, 0f));
        SetTimeout.Start(HideAddChakraTxt, 1f, true);
    }
    void HideAddChakraTxt()
    {
        TweenAlpha.Begin(addChakraTxt.gameObject, 0.3f, 0f);
    }

    /// <summary>
    /// Offset and length along the chakra bar used by AddChakra; they are added to the bar's world
    /// position.
    /// </summary>
    int startPosX = -462;
    int sliderWidth = 927;

    #endregion 查克拉增加减少

    /// <summary>
    /// Slides the bar 1920 local units to the right and the chat toolbar 1920 to the left, snapping
    /// instantly when isForce is set. Because isTweenComplete is now false, the guide checks that
    /// follow remove the guides; only TweenIn, through RefreshView, turns it back on. Returns the
    /// slide time.
    /// </summary>
    public float TweenOut(bool isForce = false)
    {
        float duration = 0.3f;
        this.isTweenComplete = false;
        if (isForce)
        {
            bottomGo.transform.localPosition = bottomGoPos + new Vector3(1920, 0, 0);
            if (isChatMode) chatInToolBar.transform.localPosition = chatGoPos - new Vector3(1920, 0, 0);
        }
        else
        {
            TweenPosition.Begin(bottomGo, duration, bottomGoPos + new Vector3(1920, 0, 0));
            if (isChatMode) TweenPosition.Begin(chatInToolBar.gameObject, duration, chatGoPos - new Vector3(1920, 0, 0));
        }
        CheckAddOrRemoveGuide();
        CheckAddOrRemoveSpeedBtnGuide();
        CheckAddOrRemoveAutoBtnGuide();
        return duration;
    }

    public float TweenIn()
    {
        float duration = 0.1f;
        this.isTweenComplete = false;
        // RefreshView runs 0.5 s after the 0.1 s slide-in, giving 0.6 s in total.
        SetTimeout.Start(RefreshView, duration + 0.5f, true);
        if (isChatMode)
        {
            Hashtable args = new Hashtable();
            args.Add("easetype", iTween.EaseType.easeInCirc);
            args.Add("time", duration);
            args.Add("position", chatGoPos);
            args.Add("islocal", true);
            iTween.MoveTo(this.chatInToolBar.gameObject, args);
        }
        Hashtable bottomArgs = new Hashtable();
        bottomArgs.Add("easetype", iTween.EaseType.easeInCirc);
        bottomArgs.Add("time", duration);
        bottomArgs.Add("position", bottomGoPos);
        bottomArgs.Add("islocal", true);
        iTween.MoveTo(bottomGo, bottomArgs);
        return duration;
    }

    public bool IsShowTipsGuide
    {
        get { return isShowTipsGuide; }
        set { isShowTipsGuide = value; }
    }

    /// <summary>
    /// Each call moves the chat toolbar down 52 world units from wherever it is, as InitView does.
    /// </summary>
    public void Show()
    {
        bottomGo.SetActive(true);
        if (isChatMode)
        {
            chatInToolBar.Show();
            chatInToolBar.transform.position -= new Vector3(0f, 52f, 0f);
        }
    }
    public void Hide()
    {
        bottomGo.SetActive(false);
        if (isChatMode) chatInToolBar.Hide();
    }
    /// <summary>
    /// Cancels pending timers and the chat toolbar's iTween and keeps IsPlayAnimation false; it
    /// does not destroy any of the HUD objects.
    /// </summary>
    public void Destroy()
    {
        isTweenComplete = false;
        SetTimeout.Clear(RefreshView);
        SetTimeout.Clear(HitTextNextTween);
        SetTimeout.Clear(HideAddChakraTxt);
        if (isChatMode && chatInToolBar) iTween.Stop(chatInToolBar.gameObject);
    }
}
