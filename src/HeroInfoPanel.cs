/*
 * Shows one hero from the handbook's current page (model, stars, fragment progress, skills, extra
 * attributes and change-face controls), and the previous and next buttons step through that page.
 * OnShow takes the passed HeroHandbookInfo and finds its position in
 * HeroHandbookManager.Instance.CurPageInfoList to set curIndex. UpdateHeroInfo then redraws the
 * panel from the list entry at curIndex and replaces heroHandbookInfo with that entry. Item and
 * manager listeners are added in OnShow and removed in OnHide. They keep the item count, the
 * change-face cooldown timer and the change-face label current while the panel is open.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class HeroInfoPanel : AppModule
{
    UILabel nameTxt;
    UILabel fightingTxt;
    UILabel processTxt;
    UILabel changeFaceCdTxt;

    UILabel heroDesTxt;

    UILabel faceTxt;
    UILabel chageFaceItemTotalTxt;
    UILabel costItemNumTxt;
    UILabel upStarTxt;

    GameObject fightingGO;
    GameObject changeFaceGO;
    GameObject changeFaceBtnGO;
    GameObject preBtnGO;
    GameObject nextBtnGO;

    Transform starGridTF;
    Transform topLeftTF;
    Transform bottomRightTF;

    UISlider processSlider;

    Avatar avatar;

    //英雄信息
    HeroHandbookInfo heroHandbookInfo;
    UITexture itemTexture1;
    UITexture itemTexture2;
    /// <summary>
    /// Scale of itemTexture2 as read in OnAwake; OnLoad halves this stored value rather than the
    /// current scale.
    /// </summary>
    Vector3 itemTextureScale;
    List<int> skillList;

    const int CHANGE_FACE_COST_NUM = 1;
    //数量
    int changeFaceItemCount;

    /// <summary>
    /// Position of the shown hero in CurPageInfoList; the previous and next handlers clamp it to
    /// 0..totalHeroes-1.
    /// </summary>
    int curIndex;
    int totalHeroes;

    /// <summary>
    /// Local countdown in seconds, seeded from Global.ActorInfo.ChangeFaceCd and lowered by one on
    /// each OnUpdateTime tick.
    /// </summary>
    uint cdTime;
    HeroSigns heroSigns;

    /// <summary>
    /// Pool of skill grids reused across heroes; grids beyond the current skill count are only
    /// hidden, never removed.
    /// </summary>
    List<SkillGrid> backSkillGridList;

    /// <summary>
    /// Level the player's own hero must reach before the up-star label can switch to the direct
    /// upgrade text.
    /// </summary>
    const int UP_STAR_OPEN_LEVEL = 21;

    UILabel exAttributeTxt;
    UILabel nextExAttributeTxt;
    UILabel exAttributeContentTxt;
    UILabel nextExAttributeContentTxt;

    UISprite ssSprite;

    /// <summary>
    /// Guide component set up in OnShow; the click lambda added there writes to this field.
    /// </summary>
    GuideInfo info;

    /// <summary>
    /// Caches widgets by fixed child paths. If a child is renamed, Find returns null and the
    /// chained .gameObject access throws here.
    /// </summary>
    protected override void OnAwake()
    {
        isHidePlayerWhenShow = true;

        //CloseButton
        CloseButton.AddCloseButton(this.transform, Hide);

        topLeftTF = this.transform.Find("leftSprite/topLeft");
        bottomRightTF = this.transform.Find("leftSprite/bottomRight");

        starGridTF = this.transform.Find("leftSprite/starGrid");
        starGridTF.GetComponent<UIGrid>().cellHeight = 55f;

        nameTxt = this.transform.Find("leftSprite/nameTxt").gameObject.GetComponent<UILabel>();
        fightingTxt = this.transform.Find("leftSprite/fightingSprite/fightingTxt").gameObject.GetComponent<UILabel>();
        changeFaceCdTxt = this.transform.Find("leftSprite/changeFaceSprite/changeFaceCdTxt").gameObject.GetComponent<UILabel>();

        processTxt = this.transform.Find("leftSprite/processSlider/processTxt").gameObject.GetComponent<UILabel>();
        processSlider = this.transform.Find("leftSprite/processSlider").gameObject.GetComponent<UISlider>();

        changeFaceGO = this.transform.Find("leftSprite/changeFaceSprite").gameObject;
        fightingGO = this.transform.Find("leftSprite/fightingSprite").gameObject;
        changeFaceBtnGO = this.transform.Find("rightSprite/changeFaceBtn").gameObject;

        preBtnGO = this.transform.Find("preBtn").gameObject;
        nextBtnGO = this.transform.Find("nextBtn").gameObject;

        heroDesTxt = this.transform.Find("rightSprite/heroDesTxt").gameObject.GetComponent<UILabel>();

        faceTxt = this.transform.Find("rightSprite/changeFaceBtn/faceTxt").gameObject.GetComponent<UILabel>();
        chageFaceItemTotalTxt = this.transform.Find("rightSprite/chageFaceItemTotalTxt").gameObject.GetComponent<UILabel>();
        costItemNumTxt = this.transform.Find("rightSprite/costItemNumTxt").gameObject.GetComponent<UILabel>();
        upStarTxt = this.transform.Find("rightSprite/upStarTxt").gameObject.GetComponent<UILabel>();

        itemTexture1 = this.transform.Find("rightSprite/itemTexture1").gameObject.GetComponent<UITexture>();
        itemTexture2 = this.transform.Find("rightSprite/itemTexture2").gameObject.GetComponent<UITexture>();
        // Read before any texture has loaded, so OnLoad always scales from the prefab's own value.
        itemTextureScale = itemTexture2.transform.localScale;

        heroSigns = new HeroSigns(this.transform.Find("leftSprite/signContainer"), this.transform.Find("leftSprite/signTip"));

        UIEventListener.Get(changeFaceBtnGO).onClick = onClickChangeFace;
        UIEventListener.Get(this.transform.Find("rightSprite/upStarBtn").gameObject).onClick = OnClickUpStar;
        UIEventListener.Get(this.transform.Find("rightSprite/getBtn").gameObject).onClick = OnClickShowGet;

        UIEventListener.Get(preBtnGO).onClick = OnShowPreHeroInfo;
        UIEventListener.Get(nextBtnGO).onClick = OnShowNextHeroInfo;

        this.transform.Find("leftSprite/changeFaceSprite/changeFaceTipTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("易容效果：");
        this.transform.Find("leftSprite/UILabel_3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前碎片进度：");

        this.transform.Find("rightSprite/UILabel_13").GetComponent<UILabel>().text = LanguageXml.GetLanguage("简介");
        this.transform.Find("rightSprite/UILabel_14").GetComponent<UILabel>().text = LanguageXml.GetLanguage("技能");

        this.transform.Find("rightSprite/UILabel_9").GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余：");
        this.transform.Find("rightSprite/UILabel_11").GetComponent<UILabel>().text = LanguageXml.GetLanguage("需消耗：");
        this.transform.Find("rightSprite/UILabel_7").GetComponent<UILabel>().text = LanguageXml.GetLanguage("获取途径");

        exAttributeTxt = this.transform.Find("leftSprite/mesbg/exAttributeTxt").GetComponent<UILabel>();
        nextExAttributeTxt = this.transform.Find("leftSprite/mesbg/nextExAttributeTxt").GetComponent<UILabel>();

        exAttributeContentTxt = exAttributeTxt.transform.FindChild("content").GetComponent<UILabel>();
        nextExAttributeContentTxt = nextExAttributeTxt.transform.FindChild("content").GetComponent<UILabel>();

        ssSprite = this.transform.Find("leftSprite/color").GetComponent<UISprite>();

        exAttributeTxt.text = LanguageXml.GetLanguage("当前增加属性：");
        nextExAttributeTxt.text = LanguageXml.GetLanguage("下一星增加属性：");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        // OnUpdateCurInfoList must run before UpdateHeroInfo so that curIndex points at the hero
        // that was passed in, not at whatever index was left from the previous show.
        heroHandbookInfo = data as HeroHandbookInfo;
        OnUpdateCurInfoList(null);

        TextureLoader.Load(AssetUtil.GetItemIconUrl(590000), OnLoad);
        ItemManager.AddEventListener("ItemUpdate", OnUpdateItem);
        ItemManager.AddEventListener("ItemChange", OnChangeItem);
        ItemManager.UpdateList(ItemEnum.BAG);
        // Listeners are added before the request below, so an UPDATE_CHANGE_FACE event raised for
        // it reaches OnUpdateChangeFace.
        HeroHandbookManager.Instance.AddEventListener(HeroHandbookManager.UPDATE_CHANGE_FACE, OnUpdateChangeFace);
        HeroHandbookManager.Instance.AddEventListener(HeroHandbookManager.UPDATE_CUR_INFO_LIST, OnUpdateCurInfoList);
        HeroHandbookManager.Instance.ReqChangeHeroFace(0, 0);
        base.OnShow();

        UpdateHeroInfo();

        // Only during a running function guide and only for the hero whose config id is 1024, the
        // attribute background becomes clickable. Clicking it marks the guide step as clicked and
        // closes both the handbook panel and this one.
        if (GuideManager.Instance.isFuncGuideRuning && heroHandbookInfo.HeroConf.id == 1024)
        {
            GameObject go = transform.Find("leftSprite/mesbg").gameObject;
            UIButton btn = go.AddComponent<UIButton>();
            BoxCollider boxCollider = go.AddComponent<BoxCollider>();
            UISprite sprite = go.GetComponent<UISprite>();
            // The collider is sized to the sprite so that the whole background takes clicks.
            boxCollider.size = new Vector3(sprite.width, sprite.height, 1);
            // An existing GuideInfo is reused, so only one is ever attached to this object.
            info = go.GetComponent<GuideInfo>();
            if (info == null)
            {
                info = go.AddComponent<GuideInfo>();
            }
            info.id = 1001004;
            info.transform = go.transform;
            btn.onClick.Add(new EventDelegate(() =>
                {
                    info.isClick = true;
                    ModuleManager.Hide(ModuleEnum.UI_HERO_HANDBOOK_PANEL);
                    Hide();
                }));
        }
    }

    /// <summary>
    /// Each listener and the timer added in OnShow or OnUpdateChangeFace is removed here. Without
    /// this, events would keep updating a hidden panel.
    /// </summary>
    protected override void OnHide()
    {
        TextureLoader.CancelLoad(AssetUtil.GetItemIconUrl(590000), OnLoad);
        SetInterval.Clear(OnUpdateTime);
        ItemManager.RemoveEventListener("ItemUpdate", OnUpdateItem);
        ItemManager.RemoveEventListener("ItemChange", OnChangeItem);
        HeroHandbookManager.Instance.RemoveEventListener(HeroHandbookManager.UPDATE_CHANGE_FACE, OnUpdateChangeFace);
        HeroHandbookManager.Instance.RemoveEventListener(HeroHandbookManager.UPDATE_CUR_INFO_LIST, OnUpdateCurInfoList);
        base.OnHide();
    }

    /// <summary>
    /// Searches the page list for the entry whose HeroID matches the current hero. For example,
    /// with 5 heroes, a match at index 0 hides the previous button, and a match at index 4 hides
    /// the next button. If nothing matches, curIndex and the buttons are left as they were.
    /// </summary>
    void OnUpdateCurInfoList(BaseEvent be)
    {
        totalHeroes = HeroHandbookManager.Instance.CurPageInfoList.Count;

        HeroInfo hi;
        for (int i = 0; i < totalHeroes; i++)
        {
            hi = HeroHandbookManager.Instance.CurPageInfoList[i].HeroInfoes;
            if (hi != null && heroHandbookInfo != null
                && heroHandbookInfo.HeroInfoes != null && heroHandbookInfo.HeroInfoes.HeroID == hi.HeroID)
            {
                curIndex = i;
                preBtnGO.SetActive(curIndex != 0);
                nextBtnGO.SetActive(curIndex != totalHeroes - 1);
                break;
            }
        }
    }

    /// <summary>
    /// Both item events end in the same recount of the item.
    /// </summary>
    void OnUpdateItem(BaseEvent be)
    {
        OnChangeItem(null);
    }

    void OnChangeItem(BaseEvent be)
    {
        // Until this runs, changeFaceItemCount keeps its default of 0, so onClickChangeFace would
        // open the store.
        changeFaceItemCount = ItemManager.GetItemCnt(590000);
        chageFaceItemTotalTxt.text = changeFaceItemCount.ToString();
    }

    void OnUpdateChangeFace(BaseEvent be)
    {
        // Stops any running tick first, so repeated updates never stack two timers.
        SetInterval.Clear(OnUpdateTime);
        cdTime = Global.ActorInfo.ChangeFaceCd;
        if (cdTime > 0)
        {
            changeFaceGO.SetActive(true);
            // Run once at once so the label is filled before the first one-second tick.
            OnUpdateTime();
            SetInterval.Start(OnUpdateTime, 1, true);
        }
        else
        {
            changeFaceGO.SetActive(false);
        }
        UpdateFaceTxt();
    }

    void UpdateFaceTxt()
    {
        // The label has three states: the generic change-face text for other heroes, and for the
        // hero whose face is in use, a toggle between hiding and restoring the face depending on
        // IsShowFace.
        if (Global.ActorInfo.HeroChangeFaceId == heroHandbookInfo.HeroInfoes.HeroID)
        {
            faceTxt.text = !Global.ActorInfo.IsShowFace ? LanguageXml.GetLanguage("隐藏易容") : LanguageXml.GetLanguage("恢复易容");
        }
        else
        {
            faceTxt.text = LanguageXml.GetLanguage("易容");
        }
    }

    void OnUpdateTime()
    {
        cdTime--;
        // When the countdown reaches 0, the cooldown area is hidden and the repeating timer stops
        // itself.
        if (cdTime == 0)
        {
            changeFaceGO.SetActive(false);
            SetInterval.Clear(OnUpdateTime);
        }
        else
        {
            // The text is formatted from Global.ActorInfo.ChangeFaceCd, not from the local cdTime.
            changeFaceCdTxt.text = StringUtil.WatchFormat(Global.ActorInfo.ChangeFaceCd, true);
        }
    }

    void GetNewAvatar(Avatar instance)
    {
        // Each UpdateHeroInfo requests a new avatar, so the previous model is destroyed before the
        // new one is stored.
        if (avatar != null && avatar.gameObject != null)
        {
            UnityEngine.Object.Destroy(avatar.gameObject);
        }
        avatar = instance;

        avatar.Depth = 97;
        // HeroID is the listed hero's id even when UpdateHeroInfo loaded a different model for an
        // active change face.
        avatar.HeroID = heroHandbookInfo.HeroInfoes.HeroID;
        avatar.gameObject.AddComponent<AvatarAction>();
        avatar.gameObject.GetComponent<AvatarAction>().PlayAction();

        avatar.transform.localPosition = new Vector3(-500, 15);
    }

    void OnClickSkillGrid(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, new AlignData(go, AlignTypeEnum.ALIGN_TO_CENTER));
    }

    /// <summary>
    /// The branches are checked in order. The hero already in use as the face sends a hide or show
    /// toggle that matches the label set by UpdateFaceTxt. An owned hero that is the player's own
    /// hero gets a refusal. An item count of 0 opens the store for the item. Otherwise a
    /// confirmation shows the count and then calls ReqChangeHeroFace. A hero that is not owned gets
    /// a popup.
    /// </summary>
    void onClickChangeFace(GameObject go)
    {
        if (heroHandbookInfo == null || heroHandbookInfo.HeroInfoes == null)
        {
            return;
        }
        if (Global.ActorInfo.HeroChangeFaceId == heroHandbookInfo.HeroInfoes.HeroID)
        {
            HeroHandbookManager.Instance.ReqChangeHeroFace(heroHandbookInfo.HeroInfoes.HeroID,
                !Global.ActorInfo.IsShowFace ? (uint)ChangeHeroFaceEnum.HIDE_FACE : (uint)ChangeHeroFaceEnum.SHOW_FACE);
        }
        else if (heroHandbookInfo.IsGetted)
        {
            if (heroHandbookInfo.HeroInfoes.HeroID == Global.ActorHeroID)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能易容成主角！"));
            }
            else if (changeFaceItemCount == 0)
            {
                ModuleManager.Show(ModuleEnum.UI_Store_Buy, SingletonInstance<ConfigManager>.Instance.getStoreItemInfoById(590000));
            }
            else
            {
                Alert.Show(LanguageXml.GetLanguage("消耗1个易容卡，且之前的易容效果将会消失，是否确定易容？\n当前易容卡剩余：") + changeFaceItemCount, ReqChangeHeroFace);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("英雄未获得，暂不能易容！"));
        }
    }

    void ReqChangeHeroFace()
    {
        // Sends the CHANGE mode for the shown hero; reached only through the confirmation in
        // onClickChangeFace.
        HeroHandbookManager.Instance.ReqChangeHeroFace(heroHandbookInfo.HeroInfoes.HeroID, (uint)ChangeHeroFaceEnum.CHANGE);
    }

    void OnClickUpStar(GameObject go)
    {
        // An upgrade needs three things: a full fragment slider, the hero held by HeroManager, and
        // a star count that is not at the maximum. These open the hero panel on its up-star tab;
        // otherwise the star info panel opens.
        if (processSlider.value == 1 && HeroManager.Contains(heroHandbookInfo.HeroInfoes.HeroID)
            && heroHandbookInfo.NextStarCount != -1)
        {
            ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(heroHandbookInfo.HeroInfoes.HeroID, HeroPanelTag.SHENG_XING), true);
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_HERO_ALL_STAR_INFO_PANEL, heroHandbookInfo);
        }
    }

    void OnClickShowGet(GameObject go)
    {
        // Looks up the hero's fragment id in the config map and shows where it drops.
        ItemDropTips.Show(SingletonInstance<ConfigManager>.Instance.heroConfMap[heroHandbookInfo.HeroInfoes.HeroID].chipId);
    }

    void OnShowPreHeroInfo(GameObject go)
    {
        // Stepping below 0 clamps back to 0 and returns without redrawing. From index 1, the step
        // to 0 hides the previous button and shows the next button.
        curIndex--;
        if (curIndex < 0)
        {
            curIndex = 0;
            return;
        }
        preBtnGO.SetActive(curIndex != 0);
        nextBtnGO.SetActive(true);

        UpdateHeroInfo();
    }

    void OnShowNextHeroInfo(GameObject go)
    {
        // With 5 heroes, stepping from 3 to 4 hides the next button. Stepping past 4 clamps back
        // and returns without redrawing.
        curIndex++;
        if (curIndex == totalHeroes)
        {
            curIndex = totalHeroes - 1;
            return;
        }
        nextBtnGO.SetActive(curIndex != totalHeroes - 1);
        preBtnGO.SetActive(true);

        UpdateHeroInfo();
    }

    void UpdateHeroInfo()
    {
        // Replaces heroHandbookInfo with the page entry, so every later read in this panel uses
        // the hero at curIndex.
        heroHandbookInfo = HeroHandbookManager.Instance.CurPageInfoList[curIndex];

        int actorHeroID = Global.ActorHeroID;

        HeroConf heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroHandbookInfo.HeroInfoes.HeroID];

        ssSprite.spriteName = QualityColor.GetSSRTip(heroConf.showQuality);

        heroDesTxt.text = heroConf.intro;

        for (int i = 1; i <= 3; i++)
        {
            // Exactly one of type1..type3 stays active: the one equal to heroConf.type.
            this.transform.Find("leftSprite/heroTypeGo/type" + i).gameObject.SetActive(i == heroConf.type);
        }

        // Other heroes get their skill list from config for their id and star. The player's own
        // hero uses the SkillList stored on its HeroInfo.
        skillList = heroHandbookInfo.HeroInfoes.HeroID != actorHeroID ? heroConf.GetSkillList(heroHandbookInfo.HeroInfoes.HeroID, heroHandbookInfo.HeroInfoes.Star) : heroHandbookInfo.HeroInfoes.SkillList;

        int count = skillList.Count;

        SkillGrid skillGrid;
        if (backSkillGridList == null)
        {
            backSkillGridList = new List<SkillGrid>();
        }
        else
        {
            // Hides pooled grids past the new count. With 4 pooled grids and 3 skills, only grid 3
            // is hidden.
            for (int i = count; i < backSkillGridList.Count; i++)
            {
                backSkillGridList[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < count; i++)
        {
            if (i < backSkillGridList.Count)
            {
                skillGrid = backSkillGridList[i];
                skillGrid.gameObject.SetActive(true);
            }
            else
            {
                skillGrid = SkillGrid.GetSkillGrid();
                skillGrid.transform.parent = this.transform;
                // Only newly created grids are placed, 160 apart on x: index 0 at -142, index 2 at
                // 178. Reused grids keep their earlier position.
                skillGrid.transform.localPosition = new Vector3(-142 + i * 160, 70, 0);
                NguiUtil.BringToTop(this.gameObject, skillGrid.gameObject);
                UIEventListener.Get(skillGrid.gameObject).onClick = OnClickSkillGrid;
                backSkillGridList.Add(skillGrid);
            }
            skillGrid.SkillID = skillList[i];
            skillGrid.name = skillGrid.SkillID.ToString();
        }

        costItemNumTxt.text = "x" + CHANGE_FACE_COST_NUM;

        int modelHeroID;
        // When the shown hero is the player's own hero and a change face is active (id not 0 and
        // cooldown above 0), the disguise hero's model is loaded and the change-face button is
        // hidden.
        if (heroHandbookInfo.HeroInfoes.HeroID == actorHeroID
            && Global.ActorInfo.HeroChangeFaceId != 0 && Global.ActorInfo.ChangeFaceCd > 0)
        {
            modelHeroID = Global.ActorInfo.HeroChangeFaceId;
            changeFaceBtnGO.SetActive(false);
        }
        else
        {
            modelHeroID = heroHandbookInfo.HeroInfoes.HeroID;
            changeFaceBtnGO.SetActive(true);
        }
        Avatar.GetAvatar(SingletonInstance<ConfigManager>.Instance.heroConfMap[modelHeroID].actionResId, topLeftTF, bottomRightTF, GetNewAvatar, transform);

        if (heroHandbookInfo.IsGetted)
        {
            fightingGO.SetActive(true);
            nameTxt.text = "Lv " + heroHandbookInfo.HeroInfoes.Level + " " + heroHandbookInfo.HeroInfoes.GetQualityName();
            fightingTxt.text = heroHandbookInfo.HeroInfoes.Force.ToString();
        }
        else
        {
            fightingGO.SetActive(false);
            nameTxt.text = heroHandbookInfo.HeroInfoes.Name;
        }

        for (int i = 1; i <= 5; i++)
        {
            // star_i is shown when Star is at least i, so Star 3 shows star_1 to star_3.
            starGridTF.Find("star_" + i).gameObject.SetActive(heroHandbookInfo.HeroInfoes.Star >= i);
        }

        // A NextStarCount of -1 means maximum star: the slider is full and there is no count.
        // Otherwise 30 fragments of 50 shows "30/50" and a value of 0.6.
        if (heroHandbookInfo.NextStarCount == -1)
        {
            processTxt.text = LanguageXml.GetLanguage("满星");
            processSlider.value = 1;
        }
        else
        {
            processTxt.text = heroHandbookInfo.HeroPartCount + "/" + heroHandbookInfo.NextStarCount;
            processSlider.value = ((float)heroHandbookInfo.HeroPartCount) / heroHandbookInfo.NextStarCount;
        }

        if (Global.ActorHeroInfo.Level >= UP_STAR_OPEN_LEVEL)
        {
            // Uses the same three checks as OnClickUpStar, and in addition requires the player's
            // hero to reach UP_STAR_OPEN_LEVEL.
            upStarTxt.text = processSlider.value == 1 && HeroManager.Contains(heroHandbookInfo.HeroInfoes.HeroID) && heroHandbookInfo.NextStarCount != -1 ? LanguageXml.GetLanguage("升星") : LanguageXml.GetLanguage("升星信息");
        }
        else
        {
            upStarTxt.text = LanguageXml.GetLanguage("升星信息");
        }

        // Signs follow modelHeroID, so a disguised player hero shows the disguise hero's signs.
        heroSigns.UpdateSignList(modelHeroID);

        UpdateFaceTxt();

        if (heroConf.exAttributeList.Count > 0)
        {
            this.exAttributeTxt.gameObject.SetActive(true);
            exAttributeContentTxt.text = GeneralUtils.GetContentTips(heroConf, heroHandbookInfo.HeroInfoes.Star);
            // At maximum star there is no next star, so the next-star row is cleared and hidden.
            if (heroHandbookInfo.NextStarCount == -1)
            {
                nextExAttributeContentTxt.text = string.Empty;
                nextExAttributeTxt.gameObject.SetActive(false);
            }
            else
            {
                // Tips for Star + 1 show what the next star adds.
                nextExAttributeContentTxt.text = GeneralUtils.GetContentTips(heroConf, heroHandbookInfo.HeroInfoes.Star + 1);
                nextExAttributeTxt.gameObject.SetActive(true);
            }
        }
        else
        {
            nextExAttributeContentTxt.text = string.Empty;
            exAttributeTxt.gameObject.SetActive(false);
            nextExAttributeContentTxt.text = string.Empty;
            nextExAttributeTxt.gameObject.SetActive(false);
        }
    }

    void OnLoad(Texture2D texture)
    {
        // A texture that arrives after the panel is hidden is destroyed instead of being assigned.
        if (IsHide)
        {
            UnityEngine.Object.Destroy(texture);
            return;
        }
        itemTexture1.mainTexture = itemTexture2.mainTexture = texture;
        Transform t1 = itemTexture1.transform;
        Transform t2 = itemTexture2.transform;
        // Sets the scale to half of the scale found at awake, so repeated shows keep the same size.
        t1.localScale = t2.localScale = itemTextureScale * 0.5f;
    }
}
