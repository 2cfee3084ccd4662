/*
 * Shows two lineups side by side before a fight and keeps the right-hand side in sync while the
 * player edits it. Show loads the panel asynchronously, registers it with ModuleManager and passes
 * both user infos to ShowPanel. ShowPanel stores them, draws everything through Refresh, and
 * subscribes to a socket command and to events on a static dispatcher shared by all instances.
 * Those handlers patch info_2, then either redraw through Refresh or set the right force label
 * directly. OnDestroy removes each listener that ShowPanel added.
 */
using UnityEngine;
using ProtoMsg;
using System;
using System.Collections.Generic;

public class FormationCompare : AppModule {
    /// <summary>
    /// Selects the mode-specific parts that Refresh shows, and filters incoming events and
    /// commands; anything tagged with another formation type is ignored.
    /// </summary>
    private FormationType type;

    /// <summary>
    /// Left side of the view, filled from the second argument of ShowPanel.
    /// </summary>
    private FormationCompareUserInfo info_1;
    /// <summary>
    /// Right side of the view, filled from the first argument of ShowPanel; it is the only side the
    /// event handlers modify.
    /// </summary>
    private FormationCompareUserInfo info_2;

    /// <summary>
    /// Run by the fight button; when it is null the button does nothing.
    /// </summary>
    private Action onFight;
    private bool showBlood;

    private UILabel nameLabel_1;
    private UILabel nameLabel_2;
    private UILabel guideLabel_1;
    private UILabel guideLabel_2;
    private UILabel forceLabel_1;
    private UILabel forceLabel_2;

    private UILabel signTitleTxt;
    private UILabel signTxt;

    /// <summary>
    /// Refresh reads this only in YOU_LING_SHAN_ZHUANG mode, where it must be non-null; it is also
    /// forwarded to the formation panel.
    /// </summary>
    private List<HeroSignType> heroSignTypeList;

    private GuideInfo guideInfo;
    /// <summary>
    /// Static flag shared by all instances: cleared once the loaded panel is shown, set again in
    /// OnHide.
    /// </summary>
    public static bool isHide = true;

    /// <summary>
    /// Both formation grids are created on the first Refresh and reused afterwards, unlike the
    /// objects in dynamicList.
    /// </summary>
    private GameObject zhengXingGridLeft;
    private GameObject zhengXingGridRight;

    /// <summary>
    /// Static, so other code can dispatch FormationCompareEvent without holding the panel instance;
    /// listeners stay registered until they are removed.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    /// <summary>
    /// Objects created by each Refresh; they are destroyed at the start of the next Refresh so that
    /// redraws do not stack duplicates.
    /// </summary>
    private List<GameObject> dynamicList = new List<GameObject>();

    private Vector3 leftPos = new Vector3(-800, 40, 0);
    private Vector3 rightPos = new Vector3(250, 40, 0);//处理侠客信息的位置

    //type种类. 因为进入守灵战、奇门遁甲时均是 玩家布阵 vs 结界。个人拼斗赛是玩家 vs 玩家，所以此处会有一个type来判断
    public static void Show(FormationType type, FormationCompareUserInfo info_1, FormationCompareUserInfo info_2, Action onFight = null, bool showBlood = false, List<HeroSignType> heroSignTypeList = null) {
        // Setup happens inside the load callback, so nothing is shown and isHide stays true until
        // the prefab has loaded.
        Main.Instance.StartLoad("UI_FORMATION_COMPARE", delegate(GameObject go, string name) {
            FormationCompare formationCompare = go.AddComponent<FormationCompare>();

            go.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
            // Falls back to the GUI root offset when there is no UI layer to parent to.
            if (go.transform.parent == null)
            {
                go.transform.localPosition = Global.GUIRootOffset;
            }
            else
            {
                go.transform.localPosition = Vector3.zero;
            }

            UIPanel panel = go.GetComponent<UIPanel>();
            panel.depth = ModuleManager.MiddleDepth;

            // Registered under UI_FORMATION_COMPARE before ShowPanel runs, so ModuleManager can
            // find this panel while it draws.
            formationCompare.Type = ModuleEnum.UI_FORMATION_COMPARE;
            ModuleManager.AddModule2Dict(ModuleEnum.UI_FORMATION_COMPARE, formationCompare);
            formationCompare.ShowPanel(type, info_1, info_2, onFight, showBlood, heroSignTypeList);

            isHide = false;
        });
    }

    /// <summary>
    /// Thin static wrappers over the shared dispatcher; ShowPanel and OnDestroy use them here, and
    /// other code can use them to raise FormationCompareEvent.
    /// </summary>
    public static bool HasEventListener(string type) {
        return _eventDispatcher.HasEventListener(type);
    }

    
    public static void AddEventListener(string type, Action<BaseEvent> listener) {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener) {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt) {
        _eventDispatcher.DispatchEvent(evt);
    }

    /// <summary>
    /// Re-activates the YOULINGSHANZHUANG panel if it exists, clears HeroManager and removes every
    /// listener ShowPanel added; OnClosePanel also calls it directly before Hide.
    /// </summary>
    protected override void OnDestroy()
    {
        AppModule formationModule = ModuleManager.GetModuleByType(ModuleEnum.UI_YOULINGSHANZHUANG);//返回游陵山庄界面
        if (formationModule)
        {
            formationModule.gameObject.SetActive(true);
        }

        HeroManager.Clear();

        SocketManager.RemoveCmdListener(5115u, OnCmd_5115);

        ModuleManager.RemoveEventListener("show", onFormationPanelShow);
        ModuleManager.RemoveEventListener("hide", onFormationPanelHide);

        RemoveEventListener(FormationEvent.SKILL_CHANGE, onHeroSkillChange);
        RemoveEventListener(FormationCompareEvent.HERO_CHANGE, OnHeroChange);
        RemoveEventListener(FormationCompareEvent.REINFORCEMENT_CHANGE, OnReinforcementChange);
        RemoveEventListener(FormationCompareEvent.UPDATE_FORCE, onForceUpdate);

        base.OnDestroy();
    }

    /// <summary>
    /// Wires the buttons and caches the labels; this must run before ShowPanel, which writes to
    /// these label fields through Refresh.
    /// </summary>
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, OnClosePanel);

        isStopTracking = isHidePlayerWhenShow = true;

        GameObject go = transform.Find("bgTexture").gameObject;
        ResizeUtil.ResizeHeight(go);
        // Copies the resized y scale into x so the background scales uniformly after ResizeHeight.
        go.transform.localScale = new Vector3(go.transform.localScale.y, go.transform.localScale.y, go.transform.localScale.z);

        UIEventListener.Get(transform.Find("hetiSprite").gameObject).onClick = OnHetiClick;
        UIEventListener.Get(transform.Find("formationSprite").gameObject).onClick = OnFormationClick;
        UIEventListener.Get(transform.Find("fightSprite").gameObject).onClick = OnFightClick;

        nameLabel_1 = transform.Find("nameLabel_1").GetComponent<UILabel>();
        nameLabel_2 = transform.Find("nameLabel_2").GetComponent<UILabel>();
        guideLabel_1 = transform.Find("guideLabel_1").GetComponent<UILabel>();
        guideLabel_2 = transform.Find("guideLabel_2").GetComponent<UILabel>();
        forceLabel_1 = transform.Find("forceLabel_1").GetComponent<UILabel>();
        forceLabel_2 = transform.Find("forceLabel_2").GetComponent<UILabel>();

        signTitleTxt = transform.FindChild("signTitleTxt").GetComponent<UILabel>();
        signTxt = transform.FindChild("signTxt").GetComponent<UILabel>();
        signTitleTxt.text = LanguageXml.GetLanguage("当前闯过侠客满足五行属性：");

        // Guide hook on the fight button; OnFightClick marks it clicked after the fight callback
        // runs.
        if (guideInfo == null) {
            guideInfo = transform.Find("fightSprite").gameObject.AddComponent<GuideInfo>();
            guideInfo.transform = transform.Find("fightSprite").gameObject.transform;
            guideInfo.id = 50042;
        }

        (transform.Find("Label0").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("绝杀");
        (transform.Find("Label1").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("绝杀");
        (transform.Find("formationSprite/Label").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("布阵");
        (transform.Find("fightSprite/Label").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("战斗");
    }

    /// <summary>
    /// Only the static flag is reset here; listeners are removed in OnDestroy, and some handlers
    /// check IsHide themselves when they fire.
    /// </summary>
    protected override void OnHide()
    {
        isHide = true;
        base.OnHide();
    }

    /// <summary>
    /// Removes the listeners before hiding; in YOU_LING_SHAN_ZHUANG mode it then shows that panel
    /// again.
    /// </summary>
    private void OnClosePanel(){
        OnDestroy();
        Hide();
        if (type == FormationType.YOU_LING_SHAN_ZHUANG)
        {
            ModuleManager.Show(ModuleEnum.UI_YOULINGSHANZHUANG, null, true, false, true);
        }
    }

    //type种类. 因为进入守灵战、奇门遁甲时均是 玩家布阵 vs 结界。个人拼斗赛是玩家 vs 玩家，所以此处会有一个type来判断
    public void ShowPanel(FormationType type, FormationCompareUserInfo info_1, FormationCompareUserInfo info_2, Action onFight = null, bool showBlood = false, List<HeroSignType> heroSignTypeList = null) {
        // Runs base Show, stores the data and draws once, and only then adds the listeners, so
        // handlers always find info_1 and info_2 already set.
        base.Show(null);
        // The arguments are stored crossed: the first goes to the right side (info_2) and the
        // second to the left (info_1).
        this.info_2 = info_1;
        this.info_1 = info_2;

        this.type = type;
        this.onFight = onFight;
        this.showBlood = showBlood;
        this.heroSignTypeList = heroSignTypeList;

        Refresh();

        SocketManager.AddCmdListener(5115u, OnCmd_5115);

        ModuleManager.AddEventListener("show", onFormationPanelShow);
        ModuleManager.AddEventListener("hide", onFormationPanelHide);

        AddEventListener(FormationEvent.SKILL_CHANGE, onHeroSkillChange);
        AddEventListener(FormationCompareEvent.HERO_CHANGE, OnHeroChange);
        AddEventListener(FormationCompareEvent.REINFORCEMENT_CHANGE, OnReinforcementChange);
        AddEventListener(FormationCompareEvent.UPDATE_FORCE, onForceUpdate);

        // Refresh never re-activates the forceLabel_2 object itself, so in this mode it stays
        // hidden for the life of the panel.
        if (type == FormationType.YOU_LING_SHAN_ZHUANG)
        {
            (transform.Find("forceLabel_2").gameObject).SetActive(false);
        }
    }

    /// <summary>
    /// Hides this panel while the UI_FORMATION module is open; onFormationPanelHide shows it again
    /// when that module hides.
    /// </summary>
    private void onFormationPanelShow(BaseEvent e) {
        ModuleEvent moduleEvent = (ModuleEvent)e;
        if (moduleEvent.moduleType == ModuleEnum.UI_FORMATION && gameObject != null) {
            gameObject.SetActive(false);
        }
    }

    private void onFormationPanelHide(BaseEvent e) {
        ModuleEvent moduleEvent = (ModuleEvent)e;
        if (moduleEvent.moduleType == ModuleEnum.UI_FORMATION && gameObject != null) {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Copies HeroManager's current skill list onto the first actor hero in info_2 that HeroManager
    /// also holds, then returns; later heroes are not checked and no redraw happens.
    /// </summary>
    private void onHeroSkillChange(BaseEvent e) {
        List<HeroInfo> heroInfoList = HeroManager.GetList();
        for (int i = 0; i < info_2.heroList.Count; i++) {
            if (HeroInfo.IsActor(info_2.heroList[i].HeroID)) {
                for (int j = 0; j < heroInfoList.Count; j++) {
                    if (info_2.heroList[i].HeroID == heroInfoList[j].HeroID) {
                        info_2.heroList[i].SkillList = heroInfoList[j].SkillList;
                        return;
                    }
                }
            }
        }
    }

    //战力变化
    private void OnCmd_5115(BaseEvent e) {
        // While hidden, the handler unsubscribes itself and drops the message instead of updating
        // the panel.
        if (IsHide) {
            SocketManager.RemoveCmdListener(5115u, OnCmd_5115);
        } else {
            SocketEvent socketEvent = (SocketEvent)e;
            Cmd_5115 c = new Cmd_5115(socketEvent.Data);

            // Only force updates for this panel's formation type are applied.
            if (c.Type != (uint)type)
            {
                return;
            }

            // The uint force is cast to int; keeping it in info_2 means a later Refresh shows the
            // same value.
            info_2.force = (int)c.Force;
            CommonUtil.GetComponent<UILabel>(transform, "forceLabel_2").text = info_2.force.ToString();
        }
    }

    //守灵战玩家布阵更改后刷新
    private void OnHeroChange(BaseEvent e) {
        // Same self-removal while hidden as the force command handler.
        if (IsHide) {
            RemoveEventListener(FormationCompareEvent.HERO_CHANGE, OnHeroChange);
        } else {
            FormationCompareEvent evt = (FormationCompareEvent)e;
            if (evt.formationType == type) {
                // Replaces the whole hero list with the event's list by reference, then redraws.
                info_2.heroList = evt.heroList;
                Refresh();
            }
        }
    }

    //守灵战玩家侍妖布阵更改后刷新
    private void OnReinforcementChange(BaseEvent e) {
        // Unlike OnHeroChange, this handler has no IsHide check and redraws whenever the type
        // matches.
        FormationCompareEvent evt = (FormationCompareEvent)e;
        if (evt.formationType == type) {
            info_2.reinforcementInfo = evt.reinforcementInfo;
            Refresh();
        }
    }

    /// <summary>
    /// Writes only the label; info_2.force is unchanged, so the next Refresh shows the stored force
    /// again.
    /// </summary>
    private void onForceUpdate(BaseEvent e) {
        FormationCompareEvent evt = (FormationCompareEvent)e;
        if (evt.formationType == type) {
            CommonUtil.GetComponent<UILabel>(transform, "forceLabel_2").text = evt.Force.ToString();

        }
    }

    /// <summary>
    /// Rebuilds the whole view from info_1, info_2 and type; it can run repeatedly because the
    /// previous dynamic objects are destroyed and the formation cells are reset first.
    /// </summary>
    private void Refresh() {
        foreach (GameObject go in dynamicList) {
            Destroy(go);
        }
        dynamicList.Clear();

        nameLabel_1.text = info_1.userName + "  Lv." + info_1.level;
        nameLabel_2.text = info_2.userName + "  Lv." + info_2.level;

        // A guideID of 0 shows the "none" text instead of a guide name.
        if (info_1.guideID == 0) {
            guideLabel_1.text = LanguageXml.GetLanguage("门派：无");
        }
        else
        {
            guideLabel_1.text = LanguageXml.GetLanguage("门派：") + info_1.guideName;
        }
        if (info_2.guideID == 0) {
            guideLabel_2.text = LanguageXml.GetLanguage("门派：无");
        }
        else
        {
            guideLabel_2.text = LanguageXml.GetLanguage("门派：") + info_2.guideName;
        }

        // SHOU_LING_ZHAN hides both force values and their icons; every other type shows them.
        if (type == FormationType.SHOU_LING_ZHAN) {
            forceLabel_1.text = string.Empty;
            forceLabel_2.text = string.Empty;

            transform.Find("Power1").gameObject.SetActive(false);
            transform.Find("forceLabel_2/Power2").gameObject.SetActive(false);
        } else {
            forceLabel_1.text = info_1.force.ToString();
            forceLabel_2.text = info_2.force.ToString();

            transform.Find("Power1").gameObject.SetActive(true);
            transform.Find("forceLabel_2/Power2").gameObject.SetActive(true);
        }

        //添加合体类型技能
        ReinforcementGrid grid1 = ReinforcementGrid.GetReinforcementGrid();
        // Both reinforcement grids are display-only: scaled to 0.6, placed at fixed left and right
        // positions, and stripped of colliders.
        grid1.transform.parent = this.transform;
        grid1.transform.localScale = Vector3.one * (0.6f);
        grid1.transform.localPosition = new Vector3(-570, 175);
        Destroy(grid1.GetComponent<BoxCollider>());
        dynamicList.Add(grid1.gameObject);

        ReinforcementGrid grid2 = ReinforcementGrid.GetReinforcementGrid();
        grid2.transform.parent = this.transform;
        grid2.transform.localScale = Vector3.one * (0.6f);
        grid2.transform.localPosition = new Vector3(470, 175);
        Destroy(grid2.GetComponent<BoxCollider>());
        dynamicList.Add(grid2.gameObject);

        // A grid gets info only when a skill is set (skillid non-zero); otherwise it keeps its
        // default state.
        if (info_1.reinforcementInfo != null && info_1.reinforcementInfo.skillid != 0) {
            grid1.Info = info_1.reinforcementInfo;
        }
        if (info_2.reinforcementInfo != null && info_2.reinforcementInfo.skillid != 0) {
            grid2.Info = info_2.reinforcementInfo;
        }

        NguiUtil.BringToTop(gameObject, transform.Find("chongwuSprite_1/Sprite").gameObject);
        NguiUtil.BringToTop(gameObject, transform.Find("chongwuSprite_2/Sprite").gameObject);

        // Created once and kept out of dynamicList, so it survives later refreshes.
        if (zhengXingGridLeft == null) {
            zhengXingGridLeft = GameObject.Instantiate(Resources.Load("FixedModule/Prefabs/ZhengXingGridLeft")) as GameObject;
            zhengXingGridLeft.transform.parent = this.transform;
            zhengXingGridLeft.transform.localPosition = leftPos;//处理左边
        }
        if (zhengXingGridRight == null) {
            zhengXingGridRight = GameObject.Instantiate(Resources.Load("FixedModule/Prefabs/ZhengXingGridRight")) as GameObject;
            zhengXingGridRight.transform.parent = this.transform;
            zhengXingGridRight.transform.localPosition = rightPos;//处理右边
        }

        // Resets all nine cells, grid_1 to grid_9, to the empty background before heroes are
        // placed.
        for (int i = 1; i <= 9; i++) {
            zhengXingGridLeft.transform.Find("grid_" + i + "/bgSprite").gameObject.SetActive(true);
            zhengXingGridLeft.transform.Find("grid_" + i + "/heroSprite").gameObject.SetActive(false);
            zhengXingGridRight.transform.Find("grid_" + i + "/bgSprite").gameObject.SetActive(true);
            zhengXingGridRight.transform.Find("grid_" + i + "/heroSprite").gameObject.SetActive(false);
        }



        if (info_1.heroList != null) {
            foreach (HeroInfo heroInfo in info_1.heroList) {
                // An Index of 0 means the hero is not placed and is skipped; 1 to 9 selects the
                // cell, so Index 5 fills grid_5.
                if (heroInfo.Index != 0) {
                    zhengXingGridLeft.transform.Find("grid_" + heroInfo.Index + "/bgSprite").gameObject.SetActive(false);
                    Transform heroSpriteTrans = zhengXingGridLeft.transform.Find("grid_" + heroInfo.Index + "/heroSprite");
                    heroSpriteTrans.gameObject.SetActive(true);
                    // HeroIDs of 100000 or more are drawn with NPCGrid; lower IDs use HeroGrid
                    // with name and blood shown. Both are scaled to 0.75 and lose their colliders.
                    if (heroInfo.HeroID >= 100000) {
                        NPCGrid grid = NPCGrid.GetHeroGrid();
                        grid.Info = heroInfo;
                        grid.transform.parent = heroSpriteTrans;
                        grid.transform.localScale = Vector3.one * (0.75f);
                        grid.transform.localPosition = new Vector3(7, 12, 0);
                        Destroy(grid.GetComponent<BoxCollider>());
                        // Tracked so the next Refresh destroys it, even though it is parented
                        // under the cell.
                        dynamicList.Add(grid.gameObject);
                    } else {
                        HeroGrid grid = HeroGrid.GetHeroGrid();
                        grid.IsShowName = true;
                        grid.Info = heroInfo;
                        grid.BloodVisible = true;
                        grid.transform.parent = heroSpriteTrans;
                        grid.transform.localScale = Vector3.one * (0.75f);
                        grid.transform.localPosition = new Vector3(7, 12, 0);
                        Destroy(grid.GetComponent<BoxCollider>());
                        dynamicList.Add(grid.gameObject);
                    }
                }
            }
        }

        // Same placement as the left side, using the right formation grid.
        if (info_2.heroList != null) {
            foreach (HeroInfo heroInfo in info_2.heroList) {

                if (heroInfo.Index != 0) {
                    zhengXingGridRight.transform.Find("grid_" + heroInfo.Index + "/bgSprite").gameObject.SetActive(false);
                    Transform heroSpriteTrans = zhengXingGridRight.transform.Find("grid_" + heroInfo.Index + "/heroSprite");
                    heroSpriteTrans.gameObject.SetActive(true);
                    if (heroInfo.HeroID >= 100000) {
                        NPCGrid grid = NPCGrid.GetHeroGrid();
                        grid.Info = heroInfo;
                        grid.transform.parent = heroSpriteTrans;
                        grid.transform.localScale = Vector3.one * (0.75f);
                        grid.transform.localPosition = new Vector3(7, 12, 0);
                        Destroy(grid.GetComponent<BoxCollider>());
                        dynamicList.Add(grid.gameObject);
                    } else {
                        HeroGrid grid = HeroGrid.GetHeroGrid();
                        grid.IsShowName = true;
                        grid.Info = heroInfo;
                        grid.BloodVisible = true;
                        grid.transform.parent = heroSpriteTrans;
                        grid.transform.localScale = Vector3.one * (0.75f);
                        grid.transform.localPosition = new Vector3(7, 12, 0);
                        Destroy(grid.GetComponent<BoxCollider>());
                        dynamicList.Add(grid.gameObject);
                    }
                }
            }
        }

        // Only YOU_LING_SHAN_ZHUANG lists sign names; for [A, B, C] the text becomes A、B、C, with
        // the separator added after every entry except the last.
        if (type == FormationType.YOU_LING_SHAN_ZHUANG) {
            signTxt.text = string.Empty;
            if (heroSignTypeList.Count <= 0) {
                signTitleTxt.gameObject.SetActive(false);
            } else {
                signTitleTxt.gameObject.SetActive(true);
                for (int i = 0; i < heroSignTypeList.Count; i++) {
                    HeroSignType heroSignType = heroSignTypeList[i];
                    signTxt.text += HeroSign.GetSignName((int)heroSignType);
                    if (i < heroSignTypeList.Count - 1) {
                        signTxt.text += "、";
                    }
                }
            }

        } else {
            signTxt.text = string.Empty;
            signTitleTxt.gameObject.SetActive(false);
        }
    }

    private void OnHetiClick(GameObject obj) {
        // Opens the reinforcement panel with the current formation type as its data.
        ModuleManager.Show(ModuleEnum.UI_REINFORCEMENT, type, false, false, true);
    }

    //布阵按钮回调
    private void OnFormationClick(GameObject obj) {
        // The formation panel's showBlood comes from type, not from this panel's showBlood field.
        FormationPanelData data = new FormationPanelData();
        data.type = type;
        data.heroSignTypeList = heroSignTypeList;

        if (type == FormationType.YOU_LING_SHAN_ZHUANG)
        {
            data.showBlood = true;
        }

        ModuleManager.Show(ModuleEnum.UI_FORMATION, data, false, false, true);
    }

    //fight按钮回调
    private void OnFightClick(GameObject obj) {
        // The guide click is recorded only when a fight callback exists and has run.
        if (onFight != null) {
            onFight();
            if (guideInfo != null) {
                guideInfo.isClick = true;
            }
        }
    }
}
