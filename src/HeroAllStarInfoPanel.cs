/*
 * Shows a hero's star-up chart: one hero grid for each star from the hero's configured base star
 * to five, plus skill grids for the selected star. OnShow builds the star row and selects the grid
 * for the hero's current star. Selection runs through OnShowSkills, which updates the name, star
 * icons and bonus text and rebuilds the skill grids. The panel owns every grid it creates, and
 * OnHide destroys them all, so each show starts empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroAllStarInfoPanel : AppModule
{
    /// <summary>
    /// Upper bound of the star row; the star-icon and level-up-flag loops use a literal 5 in its
    /// place.
    /// </summary>
    private const int MAX_STAR = 5;
    private UILabel nameTxt;
    private UILabel addProTxt;
    private Transform starGridTF;
    private HeroGrid lastSelectHG;
    private HeroConf heroConf;
    private HeroHandbookInfo heroHandbookInfo;
    private List<SkillGrid> skillGridList;
    /// <summary>
    /// Created once with the panel and emptied in OnHide, so grids from one show never carry over
    /// into the next.
    /// </summary>
    private List<HeroGrid> heroGridList = new List<HeroGrid>();
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        nameTxt = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
        addProTxt = transform.Find("addProTxt").gameObject.GetComponent<UILabel>();
        starGridTF = transform.Find("starGrid");
        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升星信息");
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升星加成效果：");
        transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("技能");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        // The show data is cast to HeroHandbookInfo; its hero ID then picks the HeroConf entry, so
        // the entry must exist before the panel is shown.
        heroHandbookInfo = data as HeroHandbookInfo;
        heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroHandbookInfo.HeroInfoes.HeroID];
        // A fresh list each show; OnHide checks it for null because it does not exist before the
        // first show.
        skillGridList = new List<SkillGrid>();
        int star = 0;
        int idx = 0;
        // Example: baseStar 3 gives three grids for stars 3, 4 and 5, at x = -500, -295 and -90.
        for (star = heroConf.baseStar; star <= MAX_STAR; star++)
        {
            HeroInfo info = new HeroInfo(null);
            info.HeroID = heroHandbookInfo.HeroInfoes.HeroID;
            info.Star = star;
            info.Quality = heroHandbookInfo.HeroInfoes.Quality;
            HeroGrid hg = HeroGrid.GetHeroGrid();
            hg.Info = info;
            hg.transform.parent = transform;
            hg.transform.localPosition = new Vector3(-500 + idx * 205, 340, 0);
            heroGridList.Add(hg);
            // The grid's name carries its star, which OnShowSkills parses back with
            // Convert.ToInt32.
            hg.name = star.ToString();
            UIEventListener.Get(hg.gameObject).onClick = OnShowSkills;
            idx++;

            // Only the grid matching the hero's current star is selected at once; if that star
            // lies outside the row, nothing is selected and no skills show until a click.
            if (star == heroHandbookInfo.HeroInfoes.Star)
            {
                OnShowSkills(hg.gameObject);
            }
        }
        // Example: current star 3 gives distance 2, so levelUpFlag1 and levelUpFlag2 are active
        // and levelUpFlag3 and levelUpFlag4 are hidden.
        int distance = 5 - heroHandbookInfo.HeroInfoes.Star;
        for (star = 1; star < 5; star++)
        {
            GameObject go = transform.Find("levelUpFlag" + star).gameObject;
            go.SetActive(star <= distance);
        }
        base.OnShow();
    }

    protected override void OnHide()
    {
        if (skillGridList != null)
        {
            RemoveSkillGrid();
        }
        foreach (HeroGrid item in heroGridList)
        {
            UnityEngine.GameObject.Destroy(item.gameObject);
        }
        heroGridList.Clear();
        lastSelectHG = null;
        base.OnHide();
    }

    void OnShowSkills(GameObject go)
    {
        // Clears the highlight on the previous grid so only one stays selected.
        if (lastSelectHG != null)
        {
            lastSelectHG.Select = false;
        }
        lastSelectHG = go.transform.GetComponent<HeroGrid>();
        lastSelectHG.Select = true;
        int star = Convert.ToInt32(go.name);
        nameTxt.text = heroHandbookInfo.HeroInfoes.GetQualityName();
        // Puts the star icons 50 units past the name label's x plus its width, so they follow the
        // name's length.
        starGridTF.localPosition = new Vector3(nameTxt.transform.localPosition.x + nameTxt.width + 50, 103, 0);
        addProTxt.text = LanguageXml.GetLanguage("全属性提高") + HeroShengjieXML.GetHeroAddByStar(star) + "%";
        int i = 1;
        for (i = 1; i <= 5; i++)
        {
            // star_1 through star_N are shown for star N; e.g. star 4 hides only star_5.
            starGridTF.Find("star_" + i).gameObject.SetActive(star >= i);
        } 
        // Destroys the previous star's skill grids first, so repeated clicks do not stack them.
        RemoveSkillGrid();
        // The player's own hero uses its stored skill list whatever star is picked; other heroes
        // get the list the config gives for the picked star.
        List<int> skillList = heroHandbookInfo.HeroInfoes.HeroID == Global.ActorHeroID ?
        heroHandbookInfo.HeroInfoes.SkillList//获取自己英雄的技能
        :
        heroConf.GetSkillList(heroHandbookInfo.HeroInfoes.HeroID, star);//获取其它NPC英雄的技能
        int skillCount = skillList.Count;
        for (i = 0; i < skillCount; i++)
        {
            SkillGrid skillGrid = SkillGrid.GetSkillGrid();            
            skillGrid.SkillID = skillList[i];
            skillGrid.transform.parent = transform;
            // Skill grids are laid out 190 units apart from x = -450 and raised above the panel so
            // they stay clickable.
            skillGrid.transform.localPosition = new Vector3(-450 + i * 190, -238, 0);
            skillGrid.name = skillGrid.SkillID.ToString();
            skillGridList.Add(skillGrid);
            NguiUtil.BringToTop(gameObject, skillGrid.gameObject);
            UIEventListener.Get(skillGrid.gameObject).onClick = OnSkillInfo;
        }
    }

    void OnSkillInfo(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, new AlignData(go, AlignTypeEnum.ALIGN_TO_CENTER));
    }

    void RemoveSkillGrid()
    {
        foreach (SkillGrid item in skillGridList)
        {
            UnityEngine.GameObject.Destroy(item.gameObject);
        }
        skillGridList.Clear();
    }
}
