/*
 * Shows a hero's star upgrade: the current-star hero beside a next-star preview, the skills of the
 * selected one with markers for changing skills, the gold cost, and chips owned against chips
 * needed. OnAwake builds five skill grids and two hero grids. SetInfo fills both hero grids,
 * selects the current one through OnShowSkills and then shows the page. Chip needs are the gap
 * between cumulative itemCnt values of the next and current star configs, and gold comes from the
 * current star's config. OnUpStar checks max star, gold and chips in order before sending 5008.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class HeroShengxingPage : BaseHeroPage
{
    /// <summary>
    /// Stars at or above this count as max; SetInfo also clamps the preview star to it.
    /// </summary>
    private const int MAX_STAR = 5;
    /// <summary>
    /// Indexed by Star - 1, so stars 1 to 5 read entries 0 to 4; star 3 shows +10%.
    /// </summary>
    private List<int> starUpPrecentDic;
    private UILabel skillNameTxt;
    private UILabel skillDesTxt;
    private UILabel costGoldTxt;
    private UILabel upCountTxt;
    private UILabel curCountTxt;
    private List<UILabel> upPrecentTxtList;
    private List<GameObject> upPrecentGOList;
    private List<GameObject> effectUpGOList;
    private List<GameObject> newAddGOList;
    /// <summary>
    /// Holds the same object as upPrecentGOList, both built from upPrecentGO0.
    /// </summary>
    private List<GameObject> upValueGOList;//属性加成列表
    private List<SkillGrid> skillGridList;//技能格子列表
    private List<HeroGrid> heroGridList;//武侠头像格子列表
    private HeroInfo heroInfo;
    private HeroGrid selectHeroGrid;//被选中的武侠头像格子
    private SkillGrid selectSkillGrid;//被选中的技能格子
    private HeroHandbookInfo heroHandbookInfo;
    private GameObject upStarBtn;

    private GuideInfo guideInfo;
    private int heroPartId;

    public HeroShengxingPage()
        : base()
    {
        starUpPrecentDic = new List<int>();
        starUpPrecentDic.Add(0);
        starUpPrecentDic.Add(5);
        starUpPrecentDic.Add(10);
        starUpPrecentDic.Add(12);
        starUpPrecentDic.Add(15);
    }
    public override void OnAwake()
    {
        skillNameTxt = transform.FindChild("skillNameTxt").gameObject.GetComponent<UILabel>();
        skillDesTxt = transform.FindChild("skillDesTxt").gameObject.GetComponent<UILabel>();
        costGoldTxt = transform.FindChild("costGoldTxt").gameObject.GetComponent<UILabel>();
        upCountTxt = transform.FindChild("upCountTxt").gameObject.GetComponent<UILabel>();
        curCountTxt = transform.FindChild("curCountTxt").gameObject.GetComponent<UILabel>();

        upPrecentTxtList = new List<UILabel>();
        upPrecentGOList = new List<GameObject>();
        effectUpGOList = new List<GameObject>();
        newAddGOList = new List<GameObject>();
        upValueGOList = new List<GameObject>();
        skillGridList = new List<SkillGrid>();
        heroGridList = new List<HeroGrid>();
        // Runs once, so each list holds a single entry.
        for (int i = 0; i < 1; i++)
        {
            upPrecentTxtList.Add(transform.FindChild("upPrecentGO" + i + "/valueTxt").gameObject.GetComponent<UILabel>());
            upPrecentGOList.Add(transform.FindChild("upPrecentGO" + i).gameObject);
            upValueGOList.Add(transform.FindChild("upPrecentGO" + i).gameObject);
        }
        // Each of the five skill slots has an effect marker and a new marker, hidden until
        // OnShowSkills decides which applies.
        for (int i = 0; i < 5; i++)
        {
            GameObject effectGO = transform.FindChild("newSkillUpGO" + i + "/effectUpGO").gameObject;
            effectGO.SetActive(false);
            effectUpGOList.Add(effectGO);
            GameObject newAddGO = transform.FindChild("newSkillUpGO" + i + "/newAddGO").gameObject;
            newAddGO.SetActive(false);
            newAddGOList.Add(newAddGO);

            SkillGrid skillGrid = SkillGrid.GetSkillGrid();
            skillGrid.transform.parent = transform;
            skillGrid.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            // Slots run from x = -290 to 546 in steps of 209.
            skillGrid.transform.localPosition = new Vector3(-290 + i * 209, 207, 0);
            skillGridList.Add(skillGrid);
            UIEventListener.Get(skillGrid.gameObject).onClick = OnClickSKill;
            NguiUtil.BringToTop(gameObject, skillGrid.gameObject);
        }
        // Two grids: index 0 shows the current star at x = -210, index 1 the preview at x = 416.
        for (int i = 0; i <= 1; i++)
        {
            HeroGrid HeroGrid = HeroGrid.GetHeroGrid();
            HeroGrid.transform.parent = transform;
            HeroGrid.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
            HeroGrid.transform.localPosition = new Vector3(-210 + i * 626, 430, 0);
            heroGridList.Add(HeroGrid);
        }

        upStarBtn = transform.FindChild("upStarBtn").gameObject;
        if (null == guideInfo) {
            // Guide added directly with isClick false; UpdateGuideInfo sets it true when the
            // button is pressed during a guide.
            guideInfo = upStarBtn.AddComponent<GuideInfo>();
            guideInfo.id = 50063;
            guideInfo.transform = upStarBtn.transform;
            guideInfo.isClick = false;
        }
        UIEventListener.Get(upStarBtn).onClick = OnUpStar;
        UIEventListener.Get(transform.FindChild("resourceBtn").gameObject).onClick = ShowItemSource;
        UIEventListener.Get(transform.FindChild("starPreviewBtn").gameObject).onClick = ShowStarPreview;

        /*lan*/
        transform.FindChild("starPreviewBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升星预览");
        transform.FindChild("UILabel_12").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前属性加成：");
        transform.FindChild("UILabel_9").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升星消耗");
        transform.FindChild("upStarBtn/UILabel_19").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升星");
        transform.FindChild("resourceBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("获取侠客");

        // The base call comes last, after every field above has been set.
        base.OnAwake();
    }
    private void ShowStarPreview(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_HERO_UP_STAR_PANEL, currentInfo);
    }
    public override void Hide()
    {
        base.Hide();
        // Moves the count labels to x = 100000; SetInfo puts them back at 323 and 390 unless the
        // hero is at max star.
        upCountTxt.transform.localPosition = new Vector3(100000, -80, 0);
        curCountTxt.transform.localPosition = new Vector3(100000, -80, 0);
    }
    /// <summary>
    /// Sets currentInfo and heroInfo itself instead of calling base.SetInfo, and ends with
    /// base.OnShow to show the page.
    /// </summary>
    public override void SetInfo(HeroInfo info)
    {
        currentInfo = info;
        heroInfo = info;

        HeroConf heroConf = ConfigManager.Instance.heroConfMap[heroInfo.HeroID];
        // Kept for ShowItemSource, which opens the drop tips for this chip.
        heroPartId = heroConf.chipId;
        int star = heroInfo.Star;

        // Star 3 gives 4, star 5 stays 5, so star >= nextStar holds only at max star.
        int nextStar = System.Math.Min(star + 1, MAX_STAR);
        HeroGrid grid = null;
        HeroInfo gridInfo = null;
        grid = heroGridList[0];
        // A fresh HeroInfo carries only id, quality and star, so the grid shows those values
        // rather than the live hero.
        gridInfo = new HeroInfo(null);
        gridInfo.HeroID =  this.heroInfo.HeroID;
        gridInfo.Quality = this.heroInfo.Quality;
        gridInfo.Star = star;
        grid.IsShowSSR = false;
        grid.Info = gridInfo;
        grid.gameObject.SetActive(true);
        UIEventListener.Get(grid.gameObject).onClick = OnShowSkills;
        // Selects the current-star grid at once, filling skills and costs before the page is
        // shown.
        OnShowSkills(grid.gameObject);

        grid = heroGridList[1];
        // At max star the preview and counts are hidden and the button is greyed.
        if (star >= nextStar)
        {
            grid.gameObject.SetActive(false);
            upValueGOList[0].transform.FindChild("UISprite_8").gameObject.SetActive(false);
            upCountTxt.transform.localPosition = new Vector3(100000, -80, 0);
            curCountTxt.transform.localPosition = new Vector3(100000, -80, 0);
            upStarBtn.GetComponent<UISprite>().Grey = true;
        }
        else
        {
            curCountTxt.transform.localPosition = new Vector3(390, -80, 0);
            upCountTxt.transform.localPosition = new Vector3(323, -80, 0);     
            upStarBtn.GetComponent<UISprite>().Grey = false;
            grid.gameObject.SetActive(true);
            upValueGOList[0].SetActive(true);
            gridInfo = new HeroInfo(null);
            gridInfo.HeroID = this.heroInfo.HeroID;
            gridInfo.Quality = this.heroInfo.Quality;
            gridInfo.Star = nextStar;
            grid.IsShowSSR = false;
            grid.Info = gridInfo;
            UIEventListener.Get(grid.gameObject).onClick = OnShowSkills;
        }
        upPrecentTxtList[0].text = "+" + starUpPrecentDic[heroInfo.Star - 1] +"%";
        base.OnShow();
    }

    private void ShowItemSource(GameObject go)
    {
        ItemDropTips.Show(heroPartId);
    }

    /// <summary>
    /// Moves the selection to the clicked hero grid and rebuilds skills and costs for that grid's
    /// star.
    /// </summary>
    private void OnShowSkills(GameObject go)
    {
        if (selectHeroGrid != null)
        {
            selectHeroGrid.Select = false;
        }
        selectHeroGrid = go.GetComponent<HeroGrid>();
        selectHeroGrid.Select = true;
        // Replaced by the first skill's name when OnClickSKill runs below.
        skillNameTxt.text = selectHeroGrid.Info.Name;
        HeroConf heroConf = ConfigManager.Instance.heroConfMap[selectHeroGrid.Info.HeroID];
        // The player hero uses its own live skill list; others use the config list for the grid's
        // star.
        var list = Global.IsPlayer(selectHeroGrid.Info.HeroID) ? heroInfo.SkillList : heroConf.GetSkillList(selectHeroGrid.Info.HeroID, selectHeroGrid.Info.Star);

        SkillGrid skillGrid = null;
        int size = list.Count;
        for (int i = 0; i < 5; i++)
        {
            skillGrid = skillGridList[i];
            if (i < size)
            {
                skillGrid.gameObject.SetActive(true);
                skillGrid.SkillID = list[i];
                int skillUpType = ConfigManager.Instance.skillMap[skillGrid.SkillID].upStarType;
                // upStarType 1 shows the effect marker, 2 the new marker; other values show
                // neither.
                effectUpGOList[i].SetActive(skillUpType == 1);
                newAddGOList[i].SetActive(skillUpType == 2);
            }
            else
            {
                skillGrid.gameObject.SetActive(false);
                effectUpGOList[i].SetActive(false);
                newAddGOList[i].SetActive(false);
            }
        }
        // Always selects the first slot, so the name and description show the first skill.
        OnClickSKill(skillGridList[0].gameObject);

        // Stays 0 at max star, so the owned count then always takes the enough color.
        int needItemCnt = 0;
        if (IsMaxStar(selectHeroGrid.Info))
        {
            costGoldTxt.text = LanguageXml.GetLanguage("无");
            curCountTxt.text = string.Empty;
        }
        else
        {
            // Gold comes from the current star's config and is recolored when the player has too
            // little.
            string str = HeroShengxingXML.GetShengxingConf(selectHeroGrid.Info.Star).needGold.ToString();
            if (!IsCoinEnough(selectHeroGrid.Info))
            {
                str = NguiUtil.GetColorString(str, "ff0000");
            }
            costGoldTxt.text = str;

            // itemCnt is cumulative per star, so 30 at star 2 and 80 at star 3 means 50 chips for
            // this step.
            needItemCnt = HeroShengxingXML.GetShengxingConf(selectHeroGrid.Info.Star + 1).itemCnt - HeroShengxingXML.GetShengxingConf(selectHeroGrid.Info.Star).itemCnt;
            curCountTxt.text = "/" + needItemCnt;
        }
        int currentCount = ItemManager.GetItemCnt(heroConf.chipId);
        upCountTxt.text = NguiUtil.GetColorString(currentCount.ToString(), currentCount < needItemCnt ? "ff0000" : "00a03c");
    }

    private void OnClickSKill(GameObject go)
    {
        if (selectSkillGrid != null)
        {
            selectSkillGrid.Select = false;
        }
        selectSkillGrid = go.GetComponent<SkillGrid>();
        selectSkillGrid.Select = true;
        skillNameTxt.text = ConfigManager.Instance.skillMap[selectSkillGrid.SkillID].Name;
        skillDesTxt.text = ConfigManager.Instance.GetSkillDesBySkillId(selectSkillGrid.SkillID);

    }

    private void UpdateGuideInfo(GameObject obj) {
        // Marks the guide step clicked only while a function guide runs and the object carries a
        // GuideInfo.
        if (GuideManager.Instance.isFuncGuideRuning && null != obj)	{
            GuideInfo guideInfo = obj.GetComponent<GuideInfo>();
            if (null != guideInfo) {
                guideInfo.isClick = true;
            }
        }


    }
    private void OnUpStar(GameObject go)
    {
        // The guide step is marked before any check, so it counts even when the upgrade is
        // refused.
        UpdateGuideInfo(go);
        if (IsMaxStar(heroInfo))
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("侠客星级已达到最高！"), 1.5f);
        }
        else if (!IsCoinEnough(heroInfo))
        {
            if (AppOpenManager.Contains((int)AppType.YAO_YI_YAO))
            {
                // When that feature is open, the short-gold case offers to open its module instead
                // of a plain message.
                Alert.Show(LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？"), ()=>ModuleManager.Show(ModuleEnum.UI_YAOYIYAO));
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"), 1.5f);
            }
        }
        else if (!IsStarItemEnough(heroInfo))
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("侠客碎片不足！"), 1.5f);
        }
        else if(GuideManager.Instance.isFuncGuideRuning)
        {
            // During a function guide the request goes out without a confirmation dialog.
            SocketManager.Send(5008, heroInfo.ID);
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("花费") + HeroShengxingXML.GetShengxingConf(heroInfo.Star).needGold
                + LanguageXml.GetLanguage("铜币将") + heroInfo.Name + LanguageXml.GetLanguage("提升至") + (heroInfo.Star + 1) + LanguageXml.GetLanguage("星？"),
                () =>
                {
                    // The lambda reads the heroInfo field when confirmed, so it sends whichever
                    // hero is set at that moment.
                    SocketManager.Send(5008, heroInfo.ID);
                });

        }
    }

    //是否已经最高星
    private static bool IsMaxStar(HeroInfo info)
    {
        return info.Star >= MAX_STAR;
    }

    //铜币是否足够
    private static bool IsCoinEnough(HeroInfo info)
    {
        return Global.ActorInfo.Gold >= HeroShengxingXML.GetShengxingConf(info.Star).needGold;
    }

    //侠客碎片是否足够
    private static bool IsStarItemEnough(HeroInfo info)
    {
        int chipId = ConfigManager.Instance.heroConfMap[info.HeroID].chipId;
        // Same cumulative difference as in OnShowSkills.
        int diffCount = HeroShengxingXML.GetShengxingConf(info.Star + 1).itemCnt - HeroShengxingXML.GetShengxingConf(info.Star).itemCnt;
        return ItemManager.GetItemCnt(chipId) >= diffCount;
    }
    public static bool NeedRedPoint(HeroInfo info)
    {
        bool flag = true;
        // Returns false until the star feature is open.
        if(!AppOpenManager.Contains((int)AppType.HERO_UP_STAR))
        {
            return false;
        }
        else
        {
            // == binds tighter than &&, so flag only compares the chip check and the result is the
            // three checks joined by and.
            return !IsMaxStar(info) && IsCoinEnough(info) && IsStarItemEnough(info) == flag;
        }
    }
}
