/*
 * Shows a lineup target: its dec text, the lineup name, up to five skills with their unlock state,
 * and up to nine hero slots with stars, icons and names. Awake caches the five skill backgrounds
 * and the nine slot sprites into bgList, along with the label arrays Skill_Name and role_Name.
 * Init stores the entry id, puts the cached atlas back on every background and schedules
 * UpdateRemainingTime. That method builds all the content once and then clears its own schedule.
 * Remove destroys the skill grids and the Bouns buttons, while slot heroes are cleared at the
 * start of each build instead.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 目标界面第二页
/// </summary>
public class TargetLevelPageTwo : MonoBehaviour
{
    /// <summary>
    /// 引导信息
    /// </summary>
    void Awake()
    {
        bouns = transform.Find("Bouns");
        lingqu = transform.Find("lingqu");
        equipFormation = transform.Find("zhuangbei");
        skillGrid = CommonUtil.GetComponent<UIGrid>(transform, "Skill");
        dec = CommonUtil.GetComponent<UILabel>(transform, "Label/Label_Rule");
        formationName = CommonUtil.GetComponent<UILabel>(transform, "Formation");
        gameObject.SetActive(false);
        UIEventListener.Get(lingqu.gameObject).onClick = TargetLevelController.Instance.LingQu;
        UIEventListener.Get(equipFormation.gameObject).onClick = TargetLevelController.Instance.EquipFormation;
        guideInfo = GuideUtils.AddGuideInfo(equipFormation.gameObject, 51403);
        bgList = new List<UISprite>();
        UISprite bg = null;
        for (int i = 0; i < 5; i++)
        {
            // The skill slots are right/skill1 to right/skill5, so Skill_Name[0] is the label
            // under right/skill1, and the i-th configured skill writes its name there.
            bg = transform.Find("right/skill" + (i + 1)).GetComponent<UISprite>();
            bgList.Add(bg);
            Skill_Name[i] = bg.transform.Find("Label").GetComponent<UILabel>();
        }

        for (int i = 0; i < 9; i++)
        {
            // Slots are Formation/pos1 to pos9, and role_Name[k] belongs to pos(k+1); this is how
            // the 1-based pos from the config is mapped below.
            bg = transform.Find("Formation/pos" + (i + 1) + "/Sprite").GetComponent<UISprite>();
            bgList.Add(bg);
            role_Name[i] = bg.transform.Find("Label").GetComponent<UILabel>();
        }
        // After the loop, bg is the pos9 slot sprite, so its atlas is the one Init restores on all
        // fourteen cached sprites.
        bgAtlas = bg.atlas;
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    public void Init(int id)
    {
        this.id = id;
        skillGrid.GetChildList().Clear();
        SetInterval.Start(UpdateRemainingTime, 0.1f, true);
        foreach (UISprite bg in bgList)
        {
            bg.atlas = bgAtlas;
        }

    }

    /// <summary>
    /// 界面卸载
    /// </summary>
    public void Remove()
    {
        foreach (Transform item in skillGrid.GetChildList())
        {
            Destroy(item.gameObject);
        }
        UIButton[] children = bouns.GetComponentsInChildren<UIButton>();
        foreach (UIButton child in children)
        {
            Destroy(child.gameObject);
        }
        SetInterval.Clear(UpdateRemainingTime);
    }

    /// <summary>
    /// 状态更新
    /// </summary>
    private void UpdateRemainingTime()
    {
        //判断英雄是否齐全，决定阵容按钮是否为灰色
        SetEquipFormationButton(!TargetLevelController.Instance.IsPossessAllHero(id));
        TargetLevelConf conf = SingletonInstance<ConfigManager>.Instance.TargetLevelConfDictionary[id];
        dec.text = conf.dec;
        formationName.text = conf.formationNmae;
        FactionItemBouns.Instance.ReMoveBounsDirt(FactionBounsEnum.FACTION_TYPE_9);
        FactionItemBouns.Instance.AddBounsDirt(FactionBounsEnum.FACTION_TYPE_9, conf.Bouns);
        FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_9, bouns, 0);
        List<int> skill = new List<int>();
        List<int> openLevel = new List<int>();
        // skill and openLevel are parallel lists: index i of both comes from the same RoleSkill
        // entry.
        for (int i = 0; i < conf.RoleSkill.Count; i++)
        {
            skill.Add(conf.RoleSkill[i].skillId);
            openLevel.Add(conf.RoleSkill[i].openLevel); ;
        }

        int max = skill.Count;
        for (int i = 0; i < max; i++)
        {
            SkillGrid mySkill = SkillGrid.GetSkillGrid();
            // A skill above the player's level is still shown, only greyed. With openLevel 30, it
            // is grey at player level 25 and not grey at level 30.
            if (Global.ActorInfo.Level < openLevel[i])
            {
                NguiUtil.SetGrey(mySkill.gameObject, true);
            }
            mySkill.SkillID = skill[i];
            mySkill.name = mySkill.SkillID.ToString();
            mySkill.transform.localScale *= 0.5f;

            skillGrid.AddChild(mySkill.transform);
            UIEventListener.Get(mySkill.gameObject).onClick = OnClickSkillGrid;
            NguiUtil.BringToTop(skillGrid.gameObject, mySkill.gameObject);
            Skill_Name[i].text = SingletonInstance<ConfigManager>.Instance.skillMap[skill[i]].Name;

        }
        skillGrid.Reposition();
        skillGrid.repositionNow = true;

        // Heroes from a previous build are destroyed here and all nine names are blanked, so any
        // slot not listed in RoleFormation stays empty.
        for (int i = 0; i < 9; i++)
        {
            role_Name[i].text = string.Empty;
            foreach (HeroGrid child in role_Name[i].gameObject.GetComponentsInChildren<HeroGrid>())
            {
                Destroy(child.gameObject);
            }
        }

        for (int i = 0; i < conf.RoleFormation.Count; i++)
        {
            HeroGrid hg = HeroGrid.GetHeroGrid();
            HeroConf heroConf;
            // Only heroConf, which feeds the icon and base stars, is switched here. The owned-hero
            // lookup, the name label and the ownership check below still use the raw roleId.
            if (conf.RoleFormation[i].roleId == 2000)
            {
                // 根据角色性别选择主角配置
                if (Global.ActorInfo.Sex == 1) // 1男2女
                    heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[2000];
                else
                    heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[2001]; // 获得真英雄IconPath
            }
            else
                heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[conf.RoleFormation[i].roleId];
            // star_1 to star_5 are shown up to the hero's star count. The count comes from the
            // owned HeroInfo when one exists and from the config's baseStar otherwise. A count of
            // 3 shows star_1 to star_3 and hides star_4 and star_5.
            for (int j = 1; j <= 5; j++)
            {
                HeroInfo heroInfo = HeroManager.GetInfo(conf.RoleFormation[i].roleId);
                if (heroInfo == null)
                {
                    hg.transform.Find("star/star_" + j).gameObject.SetActive(heroConf.baseStar >= j);
                }
                else
                {
                    hg.transform.Find("star/star_" + j).gameObject.SetActive(heroInfo.Star >= j);
                }
            }
            // The icon is set inside the load callback, which finds the icon child again and
            // assigns only when both the child and its UITexture are present.
            TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(heroConf.actionResId), delegate(Texture2D texture)
            {
                if (hg.transform.Find("icon") != null
                    && hg.transform.Find("icon").GetComponent<UITexture>() != null)
                {
                    hg.transform.Find("icon").GetComponent<UITexture>().mainTexture = texture;
                }
            });
            hg.isShowRedpoint = false;
            // pos is 1-based: pos 1 parents the hero under role_Name[0], the label in
            // Formation/pos1. The hero is then placed at a fixed offset from that label.
            hg.transform.parent = role_Name[conf.RoleFormation[i].pos - 1].transform;
            hg.transform.localScale *= 0.5f;
            hg.transform.localPosition = new Vector3(-42.4f, 113.4f);
            NguiUtil.BringToTop(role_Name[conf.RoleFormation[i].pos - 1].transform.gameObject, hg.gameObject);
            HeroConf hroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[conf.RoleFormation[i].roleId];
            // The name colour comes from the base quality in the config for the raw roleId.
            role_Name[conf.RoleFormation[i].pos - 1].text = QualityColor.GetColorText(hroConf.name, HeroQuality.GetQualityType(hroConf.baseQuality));
            if (!TargetLevelController.Instance.IsPossessCurrentHero(conf.RoleFormation[i].roleId))
            {
                NguiUtil.SetGrey(hg.gameObject, true);
            }
        }
        SetInterval.Clear(UpdateRemainingTime);
    }

    /// <summary>
    /// 显示技能信息
    /// </summary>
    private void OnClickSkillGrid(GameObject go)
    {
        // Opens the skill info panel aligned to the left centre of the clicked skill, with a (220,
        // -263) offset.
        ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, new AlignData(go, AlignTypeEnum.ALIGN_TO_LEFT_CENTER, new Vector3(220, -263)));
    }

    /// <summary>
    /// 设置领取按钮
    /// </summary>
    public void SetButton(int state)
    {
        TargetLevelController.targetLevelSys.SetButton(state, lingqu);
    }

    /// <summary>
    /// 设置装备按钮
    /// </summary>
    public void SetEquipFormationButton(bool isTrue)
    {
        // Passing true greys the button; UpdateRemainingTime passes true when not every hero in
        // the lineup is owned.
        NguiUtil.SetGrey(equipFormation.gameObject, isTrue);
    }

    private Transform bouns;
    private Transform lingqu;
    private UIGrid skillGrid;
    private Transform equipFormation;
    private UILabel dec;
    private UILabel formationName;
    private GuideInfo guideInfo;
    private int id;
    private UIAtlas bgAtlas;
    private List<UISprite> bgList;
    private UILabel[] Skill_Name = new UILabel[5];
    private UILabel[] role_Name = new UILabel[9];
}
