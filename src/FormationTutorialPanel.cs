/*
 * Shows reference lineups from two config lists, chosen with a two-tab ButtonGroup, one page at a
 * time, and lets the player start a trial battle with the current page. OnAwake builds fixed
 * widgets: five skill-name labels, two main and three passive skill icons, nine formation cells
 * with background and hero sprites, and four reusable HeroGrid icons. OnSelect swaps the active
 * list and resets to page 0, the page buttons step curPage and toggle their own visibility, and
 * UpdateInfo redraws everything from formationTutorialList[curPage]. MatchingClick rejects several
 * busy states, then pairs the page's lineup from GetAiGroupInfo with the opponent from
 * GetAIGroupInfoByConf.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FormationTutorialPanel : AppModule
{
    /// <summary>
    /// Cells are keyed 1 to 9 in the dictionaries below; UpdateInfo indexes them with formationDic
    /// keys, so those keys must fall in this range.
    /// </summary>
    const int FORMATION_POS = 9;
    const int SKILL_COUNT = 5;
    /// <summary>
    /// Only four HeroGrid icons exist, so a page's formationDic can hold at most four entries; a
    /// fifth would miss heroGridDic.
    /// </summary>
    const int FORMATION_HERO_COUNT = 4;
    /// <summary>
    /// Passive slots, which show skillList entries 2 to 4 after the two main skills.
    /// </summary>
    const int BEI_DONG_COUNT = 3;
    private UILabel titleTxt;
    private UILabel desTxt;
    private GameObject preBtn;
    private GameObject nextBtn;

    private ButtonGroup buttonGroup;
    private List<FormationTutorialConf> formationTutorialList;
    private List<UILabel> skillNameList;
    private List<SkillGrid> skillGridList;
    private Dictionary<int, HeroGrid> heroGridDic;
    private Dictionary<int, UILabel> heroNameDic;
    private Dictionary<int, GameObject> formationBgDic;
    private Dictionary<int, GameObject> heroBgDic;
    private SkillGrid skillGrid1;
    private SkillGrid skillGrid2;

    /// <summary>
    /// Zero-based index into formationTutorialList; OnSelect resets it to 0 and the page buttons
    /// keep it within 0 to totalPage - 1.
    /// </summary>
    private int curPage;
    private int totalPage;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        titleTxt = transform.Find("titleTxt").gameObject.GetComponent<UILabel>();
        desTxt = transform.Find("desTxt").gameObject.GetComponent<UILabel>();
        preBtn = transform.Find("preBtn").gameObject;
        nextBtn = transform.Find("nextBtn").gameObject;

        UIEventListener.Get(transform.Find("MatchingBtn").gameObject).onClick = MatchingClick;
        // The button is registered with the guide system, and MatchingClick reports the click back
        // through UpdateGuideInfo before any check runs.
        GuideUtils.AddGuideInfo(transform.Find("MatchingBtn").gameObject, 51502);
       
        skillNameList = new List<UILabel>();
        for (int i = 0; i < SKILL_COUNT; i++)
        {
            skillNameList.Add(transform.Find("skillName" + i).gameObject.GetComponent<UILabel>());
        }
        skillGrid1 = SkillGrid.GetSkillGrid();
        skillGrid1.transform.parent = transform;
        skillGrid1.transform.localPosition = new Vector3(-790, 103);
        // Main skill icons are scaled to 70% and placed left of the passive row.
        skillGrid1.transform.localScale *= 0.7f;
        NguiUtil.BringToTop(transform.gameObject, skillGrid1.gameObject);

        skillGrid2 = SkillGrid.GetSkillGrid();
        skillGrid2.transform.parent = transform;
        skillGrid2.transform.localPosition = new Vector3(-609, 103);
        skillGrid2.transform.localScale *= 0.7f;
        NguiUtil.BringToTop(transform.gameObject, skillGrid2.gameObject);

        skillGridList = new List<SkillGrid>();
        for (int i = 0; i < BEI_DONG_COUNT; i++)
        {
            SkillGrid grid = SkillGrid.GetSkillGrid();
            grid.transform.parent = transform;
            grid.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            // Passive icons sit 134 units apart: x is -428, -294 and -160 for i = 0, 1 and 2.
            grid.transform.localPosition = new Vector3(-428 + i * 134, 103);
            // Hidden until UpdateInfo finds a skill for this slot.
            grid.gameObject.SetActive(false);
            skillGridList.Add(grid);

            NguiUtil.BringToTop(transform.gameObject, grid.gameObject);
        }

        formationBgDic = new Dictionary<int, GameObject>();
        heroBgDic = new Dictionary<int, GameObject>();
        heroNameDic = new Dictionary<int, UILabel>();
        for (int i = 1; i <= FORMATION_POS; i++)
        {
            formationBgDic.Add(i, transform.Find("formation/grid" + i + "/bgSprite").gameObject);
            heroBgDic.Add(i, transform.Find("formation/grid" + i + "/heroSprite").gameObject);
            heroNameDic.Add(i, transform.Find("formation/grid" + i + "/heroSprite/nameTxt").gameObject.GetComponent<UILabel>());
        }
        heroGridDic = new Dictionary<int, HeroGrid>();
        for (int i = 0; i < FORMATION_HERO_COUNT; i++)
        {
            HeroGrid heroGrid = HeroGrid.GetHeroGrid();
            heroGrid.isShowRedpoint = false;
            // HeroGrids start under hero sprites 1 to 4, but UpdateInfo moves them into whichever
            // cells the current page uses.
            heroGrid.transform.parent = heroBgDic[i + 1].transform;
            heroGrid.transform.localScale *= 0.8f;
            heroGrid.transform.localPosition = new Vector3(-68, 90);

            NguiUtil.BringToTop(heroBgDic[i + 1].transform.gameObject, heroGrid.gameObject);

            heroGridDic.Add(i + 1, heroGrid);
        }
        //布阵攻略改为两个页签
        buttonGroup = new ButtonGroup();
        buttonGroup.AddBtnByGroup(transform.Find("btns").gameObject, 2);
        buttonGroup.OnSelect = OnSelect;
        buttonGroup.UpdateTitle(new List<string> { LanguageXml.GetLanguage("日常"), LanguageXml.GetLanguage("高端") }, false);
        buttonGroup.IsRepeatSelect = false;
        buttonGroup.SelectButton(1,false);
        // Called directly so the first tab's list is loaded and page 0 drawn during Awake.
        OnSelect(1);
        UIEventListener.Get(preBtn).onClick = OnPrePage;
        UIEventListener.Get(nextBtn).onClick = OnNextPage;

        transform.Find("Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵容参考");
        transform.Find("Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("技能参考:");
        transform.Find("Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵容排布:");
        transform.Find("Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("布阵说明:");
        transform.Find("MatchingBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵容试用");
        transform.Find("Sprite0/typeLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("普攻");
        transform.Find("Sprite1/typeLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("必杀");
        transform.Find("Sprite2/typeLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("被动");
        base.OnAwake();
    }

    /// <summary>
    /// Also the close button callback from OnAwake, so closing the panel always returns to
    /// UI_FORMATION.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        ModuleManager.Show(ModuleEnum.UI_FORMATION, null, true, false, true);
    }

    private void MatchingClick(GameObject go)
    {
        GuideUtils.UpdateGuideInfo(go);

        // Checks run in this order and the first that matches shows its message and aborts; only
        // when none applies does the trial battle start.
        if (PlayerManager.Instance.HeroModel.IsInTeam)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法进行"), 1.5f);
            return;
        }

        if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动"), 1.5f);

            return;
        }
        if (SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.processType == 8)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加外敌来袭活动，无法进行"), 1.5f);
            return;
        }
        if (CampTuiController.isCamp)
        {
            //玩家在阵营战战斗中                        
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加阵营战，无法进行"), 1.5f);
            return;
        }
        //门派战（入林）组队判断
        if (FactionBattleManager.primary != null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加门派战，无法进行"), 1.5f);
            return;
        }
        //达到10级后再行操作提示
        if (Global.ActorInfo.Level < Global.finishGuideLevel)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
            return;
        }



        // The player side is built from the current page, the opponent from fuben config 71201.
        BattleAIManager.StartContinueBattle(GetAiGroupInfo(), GetAIGroupInfoByConf(), 71201,16);
    }

    /// <summary>
    /// Takes the GroupInfo of fuben 71201 and sets it to auto-fight as team 2, index 1, opposite
    /// the player's team 1.
    /// </summary>
    private AIGroupInfo GetAIGroupInfoByConf()
    {
        AIGroupInfo aiGroupInfo = new AIGroupInfo();
        FubenConf conf = ConfigManager.Instance.fubenMap[71201];
        aiGroupInfo = conf.GroupInfo;
        aiGroupInfo.AutoFight = true;
        aiGroupInfo.TeamID = 2;
        aiGroupInfo.TeamIndex = 1;

        return aiGroupInfo;
    }

    /// <summary>
    /// Builds team 1 from the current page: each formationDic entry becomes an AIHeroInfo with
    /// stats from MatchingConfDictionary, level 100, and the cell key as its Index.
    /// </summary>
    private AIGroupInfo GetAiGroupInfo()
    {
        AIGroupInfo aiGroupInfo = new AIGroupInfo();
        aiGroupInfo.TeamID = 1;
        AITeamInfo aiTeamInfo = new AITeamInfo();
        aiTeamInfo.TeamID = 1;
        aiGroupInfo.heroName = Global.ActorInfo.UserName;
        FormationTutorialConf conf = formationTutorialList[curPage];
        if (conf != null)
        {
            // Keys and values are copied into parallel lists from one dictionary, whose Keys and
            // Values enumerate in matching order, so index i pairs a hero id with its cell.
            List<int> heroIdList = new List<int>();
            List<int> indexList = new List<int>();
            foreach (int heroId in conf.formationDic.Values)
            {
                heroIdList.Add(heroId);
            }
            foreach (int index in conf.formationDic.Keys)
            {
                indexList.Add(index);
            }
            for (int i = 0; i < heroIdList.Count; i++)
            {
                AIHeroInfo aiHeroInfo = new AIHeroInfo();
                MatchingLineUpConf matchingConf = ConfigManager.Instance.MatchingConfDictionary[heroIdList[i]];

                aiHeroInfo.HeroID = heroIdList[i];
                aiHeroInfo.Atk = matchingConf.physicdmg;
                aiHeroInfo.MagicAtk = matchingConf.magicdmg;
                aiHeroInfo.Def = matchingConf.physicdef;
                aiHeroInfo.MagicDef = matchingConf.magicdef;
                aiHeroInfo.Blood = matchingConf.hp;
                aiHeroInfo.Speed = 0;
                aiHeroInfo.RoundCure = 0;
                aiHeroInfo.Multiple = 0;
                aiHeroInfo.Critical = 0;
                aiHeroInfo.CriticalAdd = 0;
                aiHeroInfo.BloodCurrent = matchingConf.hp;
                aiHeroInfo.BuffProbalility = 0;
                aiHeroInfo.Level = 100;
                aiHeroInfo.Name = matchingConf.name;
                aiHeroInfo.sex = 1;
                aiHeroInfo.voice = 0;
                aiHeroInfo.Index = indexList[i];
                // The player's own hero takes the page's skillList; every other hero gets
                // HeroConf.GetSkillList for its id at the star from MatchingLineUpConf.
                if (heroIdList[i] == Global.ActorHeroID)//如果是玩家
                {
                    foreach (int skillId in conf.skillList)
                    {
                        AISkillInfo aiSkillInfo = new AISkillInfo();
                        aiSkillInfo.SkillID = skillId;
                        aiHeroInfo.AddSkillInfoToSkillList(aiSkillInfo);
                        aiHeroInfo.TeamID = 1;
                    }
                    aiTeamInfo.HeroList.Add(aiHeroInfo);
                }
                else
                {
                    HeroConf heroConf = ConfigManager.Instance.heroConfMap[heroIdList[i]];
                    List<int> skillIdList = heroConf.GetSkillList(heroIdList[i], matchingConf.star);
                    foreach (int skillId in skillIdList)
                    {
                        AISkillInfo aiSkillInfo = new AISkillInfo();
                        aiSkillInfo.SkillID = skillId;
                        aiHeroInfo.AddSkillInfoToSkillList(aiSkillInfo);
                        aiHeroInfo.TeamID = 1;
                    }
                    aiTeamInfo.HeroList.Add(aiHeroInfo);
                }
                aiGroupInfo.TeamList.Add(aiTeamInfo);
            }
        }
        return aiGroupInfo;
    }

    private void OnSelect(int index)
    {
        // Tabs are 1-based: tab 1 loads baseFormationTutorialList, tab 2
        // hiheFormationTutorialList, and any other index keeps the current list.
        int indexTemp = index - 1;
        if (indexTemp == 0)
        {
            formationTutorialList = ConfigManager.Instance.baseFormationTutorialList;
        }
        else if (indexTemp == 1)
        {
            formationTutorialList = ConfigManager.Instance.hiheFormationTutorialList;
        }
        curPage = 0;
        preBtn.SetActive(false);
        // Next shows only when a second page exists; a one-page list shows neither button.
        nextBtn.SetActive(formationTutorialList.Count > 1);
        totalPage = formationTutorialList.Count;
        UpdateInfo();
    }

    private void OnPrePage(GameObject go)
    {
        // Stepping back to totalPage - 2 re-shows Next, e.g. with 4 pages, going from page 3 to
        // page 2.
        curPage--;
        if (curPage == 0)
        {
            preBtn.SetActive(false);
        }
        if (curPage == totalPage - 2)
        {
            nextBtn.SetActive(true);
        }
        UpdateInfo();
    }

    private void OnNextPage(GameObject go)
    {
        curPage++;
        // Reaching the last page hides Next; reaching page 1 re-shows Prev, which only page 0
        // hides.
        if (curPage == totalPage - 1)
        {
            nextBtn.SetActive(false);
        }
        if (curPage == 1)
        {
            preBtn.SetActive(true);
        }
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        FormationTutorialConf conf = formationTutorialList[curPage];
        // skillList needs at least two entries, since the main icons read indices 0 and 1
        // unconditionally.
        int skillCount = conf.skillList.Count;
        skillGrid1.SkillID = conf.skillList[0];
        skillGrid2.SkillID = conf.skillList[1];
        for (int i = 0; i < SKILL_COUNT; i++)
        {
            // The first five skill names are shown; labels past the end of skillList are cleared.
            skillNameList[i].text = i < skillCount ? ConfigManager.Instance.skillMap[conf.skillList[i]].Name : string.Empty;

            if (i < BEI_DONG_COUNT)
            {
                SkillGrid skillGrid = skillGridList[i];
                // Slot i shows skillList[i + 2]; e.g. with 4 skills, slots 0 and 1 show entries 2
                // and 3 and slot 2 is hidden.
                if ((i + 2) < skillCount)
                {
                    skillGrid.SkillID = conf.skillList[i + 2];
                    skillGrid.gameObject.SetActive(true);
                }
                else
                {
                    skillGrid.gameObject.SetActive(false);
                }
            }
        }
        // index walks heroGridDic from 1 in formationDic order, independent of the cell key, so
        // the n-th entry gets the n-th HeroGrid.
        int index = 1;
        foreach (KeyValuePair<int, int> kvp in conf.formationDic)
        {
            formationBgDic[kvp.Key].SetActive(false);
            Transform itemTrans = heroBgDic[kvp.Key].transform;
            itemTrans.gameObject.SetActive(true);
            // Entries flagged by Global.IsPlayer are drawn with the current player's hero id.
            int heroId = Global.IsPlayer(kvp.Value) == false ? kvp.Value : Global.ActorHeroID;
            HeroConf heroConf = ConfigManager.Instance.heroConfMap[heroId];
            heroNameDic[kvp.Key].text = QualityColor.GetColorText(heroConf.name, HeroQuality.GetQualityType(heroConf.baseQuality));
            HeroGrid heroGrid = heroGridDic[index];
            heroGrid.Conf = heroConf;
            heroGrid.transform.parent = itemTrans;
            heroGrid.transform.localPosition = new Vector3(-68, 90);
            index++;
        }
        // Cells absent from this page get the empty background again, undoing what a previous page
        // drew there.
        for (int i = 1; i <= FORMATION_POS; i++)
        {
            if (!conf.formationDic.ContainsKey(i))
            {
                heroNameDic[i].text = string.Empty;
                formationBgDic[i].SetActive(true);
                heroBgDic[i].gameObject.SetActive(false);
            }
        }
        titleTxt.text = conf.name;
        desTxt.text = conf.des;

	}
}
