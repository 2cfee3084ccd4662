/*
 * Star-upgrade preview for a HeroInfo passed as show data. OnAwake creates five skill grids and
 * caches the per-slot labels and markers. OnShow lays out one hero grid per star, from the hero's
 * base star up to five, with bonus percentages between stages, and selects the grid that matches
 * the hero's current star. Selecting a hero grid refills the skill grids, then selects the first
 * skill, which fills the detail lines. NeedRedPoint and its helpers report whether an upgrade can
 * be paid for now.
 */
using System.Collections.Generic;
using UnityEngine;

//英雄预览升级界面弹出
public class HeroUpStarPanel : AppModule
{
    private const int MAX_STAR = 5;

    /// <summary>
    /// Key is the star being reached and value is the bonus percent shown on the marker leading
    /// into it; OnShow looks up starMin + i + 1, so every star it reaches must be a key here.
    /// </summary>
    private Dictionary<int, int> starUpPrecentDic = new Dictionary<int, int>()
    {
        {2, 5},
        {3, 10},
        {4, 12},
        {5, 15}
    };

    private UILabel skillNameTxt;
    private UILabel skillDesTxt;

    private List<UILabel> skillValueTxtList;
    private List<UILabel> upPrecentTxtList;
    private List<GameObject> upPrecentGOList;
    private List<GameObject> effectUpGOList;
    private List<GameObject> newAddGOList;
    private List<GameObject> upValueGOList;

    private List<SkillGrid> skillGridList;
    private Transform selectTf;

    private HeroInfo heroInfo;

    private HeroGrid selectHeroGrid;
    private SkillGrid selectSkillGrid;
    private HeroHandbookInfo heroHandbookInfo;

    private int heroPartId;
    protected override void OnAwake()
    {
        skillNameTxt = transform.Find("skillNameTxt").gameObject.GetComponent<UILabel>();
        skillDesTxt = transform.Find("skillDesTxt").gameObject.GetComponent<UILabel>();
        selectTf = transform.Find("selectTf");
        skillValueTxtList = new List<UILabel>();
        upPrecentTxtList = new List<UILabel>();
        upPrecentGOList = new List<GameObject>();
        effectUpGOList = new List<GameObject>();
        newAddGOList = new List<GameObject>();
        upValueGOList = new List<GameObject>();
        skillGridList = new List<SkillGrid>();
        // There are five skill slots but only four value lines and bonus markers, so only i < 4
        // adds to those lists. upValueGOList holds the same objects as upPrecentGOList.
        for (int i = 0; i < MAX_STAR; i++)
        {
            if (i < MAX_STAR - 1)
            {
                skillValueTxtList.Add(transform.Find("skillValueTxt" + i).gameObject.GetComponent<UILabel>());
                upPrecentTxtList.Add(transform.Find("upPrecentGO" + i + "/valueTxt").gameObject.GetComponent<UILabel>());
                upPrecentGOList.Add(transform.Find("upPrecentGO" + i).gameObject);

                upValueGOList.Add(transform.Find("upPrecentGO" + i).gameObject);
            }

            GameObject go = transform.Find("newSkillUpGO" + i + "/effectUpGO").gameObject;
            go.SetActive(false);
            effectUpGOList.Add(go);

            go = transform.Find("newSkillUpGO" + i + "/newAddGO").gameObject;
            go.SetActive(false);
            newAddGOList.Add(go);


            SkillGrid skillGrid = SkillGrid.GetSkillGrid();
            skillGrid.transform.parent = transform;
            skillGrid.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            // Grids sit 165 apart: x = -387, -222, -57, 108, 273.
            skillGrid.transform.localPosition = new Vector3(-387 + i * 165, 130, 0);
            skillGridList.Add(skillGrid);
			UIEventListener.Get(skillGrid.gameObject).onClick = OnClickSKill;

            NguiUtil.BringToTop(transform.gameObject, skillGrid.gameObject);
        }

        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升星信息");
        transform.Find("UILabel_12").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("全属性加成：");

        base.OnAwake();
    }

    protected override void OnShow()
    {
        heroInfo = data as HeroInfo;
        HeroConf conf = ConfigManager.Instance.heroConfMap[heroInfo.HeroID];
        heroPartId = conf.chipId;
        int starMin = conf.baseStar;

        int index = 0;
        // For example, base star 3 creates grids for stars 3, 4 and 5 at x -480, -275 and -70. The
        // grid whose star equals the hero's current star is selected right away.
        for (int i = starMin; i <= MAX_STAR; i++)
        {
            HeroGrid heroGrid = HeroGrid.GetHeroGrid();
			heroGrid.transform.parent = transform;
			heroGrid.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
            heroGrid.transform.localPosition = new Vector3(-480 + index * 205, 355, 0);
            HeroInfo info = new HeroInfo();
            info.HeroID = heroInfo.HeroID;
            info.Quality = heroInfo.Quality;
            info.Star = i;
            heroGrid.IsShowSSR = false;
            heroGrid.Info = info;
			UIEventListener.Get(heroGrid.gameObject).onClick = OnShowSkills;
            index++;
            if (info.Star == heroInfo.Star)
            {
                OnShowSkills(heroGrid.gameObject);
            }
        }
        // index is now the number of steps between grids; base star 3 gives 2.
        index--;

        // Marker i sits between grid i and grid i+1 and shows the bonus for star starMin+i+1; with
        // base star 3 it shows +12% and +15% and hides markers 2 and 3.
        for (int i = 0; i < MAX_STAR - 1; i++)
        {
            if (i < index)
            {
                upPrecentGOList[i].SetActive(true);
                upPrecentTxtList[i].text = "+" + starUpPrecentDic[starMin + i + 1] + "%";
            }
            else
            {
                upPrecentGOList[i].SetActive(false);
            }
        }       

        base.OnShow();
    }


    private void OnShowSkills(GameObject go)
    {
        if (selectHeroGrid != null)
        {
            selectHeroGrid.Select = false;
        }
        selectHeroGrid = go.GetComponent<HeroGrid>();
        selectHeroGrid.Select = true;
        Vector3 pos = selectHeroGrid.transform.localPosition;
        // Moves the selection frame 72 units right of the chosen grid at a fixed height; the
        // two-argument Vector3 leaves z at 0.
        selectTf.localPosition = new Vector3(pos.x + 72, 182);

        // OnClickSKill replaces this text with the skill name at the end of this method.
        skillNameTxt.text = selectHeroGrid.Info.Name;
        HeroConf conf = ConfigManager.Instance.heroConfMap[selectHeroGrid.Info.HeroID];
        List<int> list = new List<int>();
        // Player heroes show the current hero's own skill list whatever star is previewed; other
        // heroes get the configured list for that star.
        if (!Global.IsPlayer(selectHeroGrid.Info.HeroID))
            list.AddRange(conf.GetSkillList(selectHeroGrid.Info.HeroID, selectHeroGrid.Info.Star));
        else
            list.AddRange(heroInfo.SkillList);
        int skillCount = list.Count;
        for (int i = 0; i < MAX_STAR; i++)
        {
            SkillGrid skillGrid = skillGridList[i];
            if (i < skillCount)
            {
                skillGrid.gameObject.SetActive(true);
                skillGrid.SkillID = list[i];
                int upType = ConfigManager.Instance.skillMap[skillGrid.SkillID].upStarType;
                // An upStarType of 1 shows the effectUp marker and 2 shows the newAdd marker; any
                // other value shows neither.
                effectUpGOList[i].SetActive(upType == 1);
                newAddGOList[i].SetActive(upType == 2);
            }
            else
            {
                skillGrid.gameObject.SetActive(false);
                effectUpGOList[i].SetActive(false);
                newAddGOList[i].SetActive(false);
            }
        }

		// Selecting slot 0 refreshes the detail lines for the new list.
		this.OnClickSKill (skillGridList[0].gameObject);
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
        // Every line is cleared first, so lines unused by this skill type keep no text from the
        // previously selected skill.
        foreach(UILabel label in skillValueTxtList)
        {
            label.text = string.Empty;
        }

        SkillConf conf = ConfigManager.Instance.skillMap[selectSkillGrid.SkillID];

        int index = 0;

        UILabel skillValueTxt = skillValueTxtList[index];
        if(SkillType.GetSkillType(selectSkillGrid.SkillID) == 2)
        {
            // Zero or negative values show the language's "none" text; otherwise the number is
            // followed by a unit text.
            skillValueTxt.text = LanguageXml.GetLanguage("[ffffb4]冷却时间：[-]") + (conf.NormalCD <= 0 ? LanguageXml.GetLanguage("无") : conf.NormalCD + LanguageXml.GetLanguage("回合"));
            index++;

            skillValueTxt = skillValueTxtList[index];
            skillValueTxt.text = LanguageXml.GetLanguage("[ffffb4]进场冷却：[-]") + (conf.PreviousCD <= 0 ? LanguageXml.GetLanguage("无") : conf.PreviousCD + LanguageXml.GetLanguage("回合"));
            index++;

            skillValueTxt = skillValueTxtList[index];
            skillValueTxt.text = LanguageXml.GetLanguage("[ffffb4]气力消耗：[-]") + (conf.CostChakra <= 0 ? LanguageXml.GetLanguage("无") : conf.CostChakra.ToString());
            index++;
        }
        else if (SkillType.GetSkillType(selectSkillGrid.SkillID) == 3)
        {
            skillValueTxt.text = LanguageXml.GetLanguage("[ffffb4]追击：[-]") + (conf.PursueType <= 0 ? LanguageXml.GetLanguage("无") : SkillPursue.GetDes(conf.PursueType));
            index++;
        }

        // Only zero counts as none here, so a negative ComboCount is printed as a number.
        skillValueTxtList[index].text = LanguageXml.GetLanguage("[ffffb4]造成绝杀值：[-]") + ((conf.ComboCount != 0) ? conf.ComboCount.ToString() : LanguageXml.GetLanguage("无"));
    }

    private void OnClosePanel(GameObject go)
    {
        Hide();
    }

    private void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning && (obj != null))
        {
            GuideInfo guideInfo = obj.GetComponent<GuideInfo>();
            if (guideInfo != null)
                guideInfo.isClick = true;
        }
    }

    private bool IsMaxStar(HeroInfo info)
    {
        return info.Star >= MAX_STAR;
    }

    private bool IsCoinEnough(HeroInfo info)
    {
        // Checks gold against the cost configured for the current star.
        return Global.ActorInfo.Gold >= HeroShengxingXML.GetShengxingConf(info.Star).needGold;
    }

    private bool IsStarItemEnough(HeroInfo info)
    {
        int chipId = ConfigManager.Instance.heroConfMap[info.HeroID].chipId;
        // itemCnt is read as cumulative, so the cost is the difference between next and current;
        // for example, 30 and 10 need 20 chips.
        int count = HeroShengxingXML.GetShengxingConf(info.Star + 1).itemCnt - HeroShengxingXML.GetShengxingConf(info.Star).itemCnt;
        return ItemManager.GetItemCnt(chipId) >= count;
    }

    /// <summary>
    /// Returns false when the upgrade feature is not open. The &amp;&amp; order checks max star
    /// first, so the star+1 lookup only runs below the max star.
    /// </summary>
    public bool NeedRedPoint(HeroInfo info)
    {
        bool b = true;

        if (!AppOpenManager.Contains((int)AppType.HERO_UP_STAR))
            return false;

        return !IsMaxStar(info) && IsCoinEnough(info) && IsStarItemEnough(info) == b;
    }
}
