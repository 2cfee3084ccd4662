/*
 * Previews a hero in a panel with a skill tab and an ability tab. OnAwake caches the tab buttons
 * and content roots, localizes the tab labels, hides the hero details and wires both tab clicks to
 * SwitchTag. OnShow loads the hero's ability config, starts on the skill content, asks the lottery
 * flow to play its camera path and schedules DelayShow 0.1 s later. DelayShow builds the 3D
 * avatar, name, quality sprite, stars and skill slots. OnHide destroys the created skill grids,
 * disposes the avatar and reopens the recruit-hero and single-recruit panels.
 */
using System.Collections.Generic;
public class HeroPreviewPanel : AppModule
{
    private const int MAX_SKILL = 5;
    private AvatarActionIn3D avatarAction;
    /// <summary>
    /// Filled only by DelayShow and emptied by OnHide, so OnHide needs DelayShow to have run during
    /// that showing.
    /// </summary>
    private List<SkillGrid> skillGridList;
    private UnityEngine.GameObject skillGridGO;
    private UnityEngine.GameObject heroGO;
    private UnityEngine.GameObject skillTextureGO;
    private UnityEngine.GameObject skillNew;
    private UnityEngine.GameObject title;
    private UILabel nameTxt;
    private UISprite ssLevel;

    private HeroAbilityView heroAbilityView;
    /// <summary>
    /// Set in OnShow and passed to the ability view each time the ability tab opens.
    /// </summary>
    private HeroAbilityConf heroAbilityConf;
    private UnityEngine.GameObject abilityNew;

    private UnityEngine.GameObject skillBtn;
    private UnityEngine.GameObject skillSelectBtn;
    private UnityEngine.GameObject skillNormalBtn;

    private UnityEngine.GameObject abilityBtn;
    private UnityEngine.GameObject abilitySelectBtn;
    private UnityEngine.GameObject abilityNormalBtn;
    public HeroPreviewPanel()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        skillBtn = base.transform.Find("btn_skill").gameObject;
        // Each tab button has two children: btn_1 is the selected look and btn_2 the normal look.
        // SwitchTag shows exactly one of each pair.
        skillSelectBtn = skillBtn.transform.Find("btn_1").gameObject;
        skillNormalBtn = skillBtn.transform.Find("btn_2").gameObject;

        abilityBtn = base.transform.Find("btn_ability").gameObject;
        abilitySelectBtn = abilityBtn.transform.Find("btn_1").gameObject;
        abilityNormalBtn = abilityBtn.transform.Find("btn_2").gameObject;

        skillBtn.transform.FindChild("btn_1/text_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("技能");
        skillBtn.transform.FindChild("btn_2/text_2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("技能");
        abilityBtn.transform.FindChild("btn_1/text_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("能力");
        abilityBtn.transform.FindChild("btn_2/text_2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("能力");

        skillGridGO = base.transform.Find("skillNew/skillGrid").gameObject;
        heroGO = base.transform.Find("hero").gameObject;
        nameTxt = base.transform.Find("hero/name").GetComponent<UILabel>();
        ssLevel = base.transform.Find("hero/level").GetComponent<UISprite>();
        skillTextureGO = base.transform.Find("skillTexture").gameObject;
        skillNew = base.transform.Find("skillNew").gameObject;
        abilityNew = base.transform.Find("abilityNew").gameObject;
        // The ability view is added as a component at runtime and stays on abilityNew for the
        // panel's lifetime.
        heroAbilityView = abilityNew.AddComponent<HeroAbilityView>();

        title = base.transform.Find("Sprite").gameObject;
        title.gameObject.SetActive(false);

        // The skill area, hero, name and level stay hidden until DelayShow turns them on.
        skillTextureGO.SetActive(false);
        skillGridGO.SetActive(false);
        heroGO.SetActive(false);
        nameTxt.gameObject.SetActive(false);
        ssLevel.gameObject.SetActive(false);

        UIEventListener.Get(skillBtn).onClick = onShowSkill;
        UIEventListener.Get(abilityBtn).onClick = onShowAbility;
    }

    private void onShowAbility(UnityEngine.GameObject go)
    {
        SwitchTag(1);
    }

    private void onShowSkill(UnityEngine.GameObject go)
    {
        SwitchTag(0);
    }

    /// <summary>
    /// Index 0 shows the skill page and 1 the ability page. Each case flips both content roots and
    /// both buttons' selected and normal children; any other index changes nothing. Only the
    /// ability case refreshes its view, so it redraws on every switch to that tab.
    /// </summary>
    private void SwitchTag(int index)
    {
        switch (index)
        {
            case 0:
                skillNew.SetActive(true);
                abilityNew.SetActive(false);
                skillSelectBtn.SetActive(true);
                skillNormalBtn.SetActive(false);
                abilitySelectBtn.SetActive(false);
                abilityNormalBtn.SetActive(true);
                break;
            case 1:
                skillNew.SetActive(false);
                abilityNew.SetActive(true);
                skillSelectBtn.SetActive(false);
                skillNormalBtn.SetActive(true);
                abilitySelectBtn.SetActive(true);
                abilityNormalBtn.SetActive(false);
                heroAbilityView.Show(heroAbilityConf);
                break;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        int heroId = (int)this.data;
        // The hero id taken from the panel data is expected to be a key of heroAbilityConfMap.
        heroAbilityConf = SingletonInstance<ConfigManager>.Instance.heroAbilityConfMap[heroId];
        skillNew.SetActive(true);
        abilityNew.SetActive(false);
        LotteryManager.DispathcEvent(new BaseEvent("PLAY_CAMARA_PATH"));
        // The details appear 0.1 s after the camera-path event is sent.
        SetTimeout.Start(DelayShow, 0.1f);
    }

    protected override void OnHide()
    {
        // The grids are destroyed immediately, so the next DelayShow fills the slots from scratch.
        base.OnHide();
        foreach (SkillGrid skillGrid in skillGridList)
        {
            UnityEngine.Object.DestroyImmediate(skillGrid.gameObject);
        }
        skillGridList.Clear();
        avatarAction.Dispose();
        // Closing the preview reopens the recruit-hero panel and then the single-recruit panel;
        // the two calls differ only in the third flag.
        ModuleManager.Show(ModuleEnum.UI_RECRUIT_HERO_PANEL, null, true, false, true);
        ModuleManager.Show(ModuleEnum.UI_SINGLE_RECRUIT_PANEL, null, false, false, true);
    }

    private void DelayShow()
    {
        SetTimeout.Clear(DelayShow);
        CloseButton.AddCloseButton(this.transform, Hide);

        heroGO.SetActive(true);
        nameTxt.gameObject.SetActive(true);
        ssLevel.gameObject.SetActive(true);
        int heroId = (int)this.data;
        HeroConf conf = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroId];
        skillTextureGO.SetActive(true);
        skillGridGO.SetActive(true);
        title.SetActive(true);
        avatarAction = new AvatarActionIn3D(heroId, RecruitAsset.heroPreTf.position, RecruitAsset.heroPreTf.rotation, true, false, true, true, 101, false);

        for (int i = 1; i <= 5; i++)
        {
            transform.Find("hero/starGrid/star_" + i).gameObject.SetActive(conf.baseStar >= i);
        }
        nameTxt.text = QualityColor.GetColorText(conf.name, conf.showQuality);
        ssLevel.spriteName = QualityColor.GetSSRTip(conf.showQuality);

        skillGridList = new List<SkillGrid>();
        // Skill ids come from the hero config for the base star. Slots skill_0 to skill_4 are
        // filled in order and slots past the list are hidden. For example, 3 skills fill skill_0
        // to skill_2 and hide skill_3 and skill_4; ids past the fifth are not shown.
        List<int> skillStringList = conf.GetSkillList(heroId, conf.baseStar);
        int skillCount = skillStringList.Count;
        for (int index = 0; index < 5; index++)
        {
            UnityEngine.Transform skillPath = base.transform.Find("skillNew/skillGrid/skill_" + index);
            if (index < skillCount)
            {
                skillPath.gameObject.SetActive(true);
                // Each new grid sits at its slot's origin and is brought to the panel's top depth
                // so it draws over the slot.
                SkillGrid skillGrid = SkillGrid.GetSkillGrid();
                skillGrid.transform.parent = skillPath;
                skillGrid.transform.localPosition = UnityEngine.Vector3.zero;
                int skillId = skillStringList[index];
                skillGrid.SkillID = skillId;
                UILabel text = skillPath.transform.Find("typeTxt").gameObject.GetComponent<UILabel>();
                text.text = SkillType.GetColorText(skillId);
                text = skillPath.transform.Find("skillNameTxt").gameObject.GetComponent<UILabel>();
                // Every skill id in the list must be a key of skillMap.
                SkillConf skillConf = SingletonInstance<ConfigManager>.Instance.skillMap[skillId];
                text.text = skillConf.Name;
                text = skillPath.transform.Find("skillDesTxt").gameObject.GetComponent<UILabel>();
                text.text = SingletonInstance<ConfigManager>.Instance.GetSkillDesBySkillId(skillConf.ID);
                NguiUtil.BringToTop(base.transform.gameObject, skillGrid.gameObject);
                skillGridList.Add(skillGrid);
            }
            else
            {
                skillPath.gameObject.SetActive(false);
            }
        }
    }
}
