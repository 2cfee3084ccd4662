/*
 * Hero detail popup. It takes a hero id as its show data and fills the name, quality badge, star
 * row and avatar from config. Two tabs switch between a skill view and an ability view. OnAwake
 * caches every child node and opens the skill tab. OnShow relies on those cached references and
 * builds a new HeroSkills over the skill grid each time, and OnHide disposes it. The ability view
 * is refreshed whenever its tab becomes active, whether by clicking the tab or by being the open
 * tab on show.
 */
using UnityEngine;

public class HeroSkillInfoPanel : AppModule
{
    private UILabel nameTxt;
    private UISprite ssSprite;
    private HeroSkills heroSkills;
    private int heroId;
    private HeroAbilityView heroAbilityView;
    private HeroAbilityConf heroAbilityConf;

    private GameObject abilityNew = null;
    private GameObject skillNew = null;
    private GameObject skillBtn;
    private GameObject skillSelectBtn;
    private GameObject skillNormalBtn;

    private GameObject abilityBtn;
    private GameObject abilitySelectBtn;
    private GameObject abilityNormalBtn;

    protected override void OnAwake()
    {
        base.OnAwake();

        CloseButton.AddCloseButton(transform, Hide, null);
        nameTxt = transform.Find("hero/name").GetComponent<UILabel>();
        ssSprite = transform.Find("hero/level").GetComponent<UISprite>();
        GameObject textureGo = transform.Find("Texture").gameObject;
        ResizeUtil.ResizeHeight(textureGo);
        // Sets the x scale equal to the y scale and keeps z, so the texture is scaled evenly on
        // both axes after the height resize.
        textureGo.transform.localScale = new Vector3(textureGo.transform.localScale.y, textureGo.transform.localScale.y, textureGo.transform.localScale.z);


        abilityNew = transform.Find("abilityNew").gameObject;
        skillNew = transform.Find("skillView").gameObject;
        heroAbilityView = abilityNew.AddComponent<HeroAbilityView>();

        skillBtn = transform.Find("btn_skill").gameObject;
        skillSelectBtn = skillBtn.transform.Find("btn_1").gameObject;
        skillNormalBtn = skillBtn.transform.Find("btn_2").gameObject;

        abilityBtn = transform.Find("btn_ability").gameObject;
        abilitySelectBtn = abilityBtn.transform.Find("btn_1").gameObject;
        abilityNormalBtn = abilityBtn.transform.Find("btn_2").gameObject;


        skillBtn.transform.FindChild("btn_1/text_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("技能");
        skillBtn.transform.FindChild("btn_2/text_2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("技能");

        abilityBtn.transform.FindChild("btn_1/text_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("能力");
        abilityBtn.transform.FindChild("btn_2/text_2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("能力");


        UIEventListener.Get(skillBtn).onClick = onShowSkill;
        UIEventListener.Get(abilityBtn).onClick = onShowAbility;

        // No OnShow has run yet, so heroAbilityConf is still null here; tab 0 never calls the
        // ability view, so no config is needed.
        SwitchTag(0);

    }

    private void onShowAbility(GameObject go)
    {
        SwitchTag(1);
    }
    private void onShowSkill(GameObject go)
    {
        SwitchTag(0);
    }

    /// <summary>
    /// Index 0 shows the skill view and 1 the ability view. Each tab button has a highlighted btn_1
    /// and a plain btn_2, and one of each pair is shown. Any other index changes nothing.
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
                // The ability view is refreshed on every switch so it shows the conf loaded by the
                // latest OnShow.
                heroAbilityView.Show(heroAbilityConf);
                break;
        }


    }

    protected override void OnShow()
    {
        // data must be a boxed int hero id, or the cast throws; both dictionary lookups throw if
        // the id is missing from a map.
        heroId = (int)data;
        heroAbilityConf = ConfigManager.Instance.heroAbilityConfMap[heroId];

        HeroConf conf = ConfigManager.Instance.heroConfMap[heroId];
        nameTxt.text = QualityColor.GetColorText(conf.name, conf.showQuality);
        ssSprite.spriteName = QualityColor.GetSSRTip(conf.showQuality);
        // Star i is visible when baseStar >= i; for example, baseStar 3 shows star_1 to star_3 and
        // hides star_4 and star_5.
        for (int i = 1; i <= 5; i++)
        {
            transform.Find("hero/starGrid/star_" + i).gameObject.SetActive(conf.baseStar >= i);
        }
        // GetAvatar is the callback that receives the avatar and checks whether the panel was
        // hidden in the meantime.
        Avatar.GetAvatar(
            conf.actionResId,
            transform.Find("topLeft"),
            transform.Find("bottomRight"),
            GetAvatar,
            transform,
            180,
            true,
            false,
            0,
            0,
            true);
        // Each show gets its own HeroSkills, which OnHide disposes.
        heroSkills = new HeroSkills(heroId, skillNew.transform.Find("skillGrid"));
        base.OnShow();
        // If the panel was left on the ability tab, that tab is refreshed with the new hero's
        // conf; the skill tab was just filled by HeroSkills.
        if (abilityNew.activeSelf)
        {
            heroAbilityView.Show(heroAbilityConf);
        }
    }

    protected override void OnHide()
    {
        
        // Destroys the skill grids created in OnShow; the field stays null until the next OnShow.
        heroSkills.Dispose();
        heroSkills = null;
        base.OnHide();
    }

    private void GetAvatar(Avatar avatar)
    {
        // An avatar that arrives after the panel is hidden is destroyed instead of being kept.
        if (IsHide)
        {
            GameObject.Destroy(avatar.gameObject);
        }
        else
        {
            // A visible avatar is drawn at depth 100, scaled to 1.8 times its current scale, and
            // placed at a fixed spot on the left.
            avatar.Depth = 100;
            avatar.HeroID = heroId;
            avatar.transform.localScale *= 1.8f;

            avatar.transform.localPosition = new Vector3(-352, 12, 0);
        }
    }
}
