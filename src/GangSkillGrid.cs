/*
 * Displays one row of a guild skill list: a prefab instance showing a stat's icon, its level, its
 * bonus text and the contribution cost of the next level, plus a study button. OnShow fills the
 * row from a stGuildSkillInfo and the GuildXml tables. Clicking study asks GangSkillManager to
 * raise that stat, and the next OnShow that brings a higher level plays an upgrade effect.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class GangSkillGrid : MonoBehaviour {
    /// <summary>
    /// Indexed by prop_index minus one, so prop_index 1 uses the first name and 10 uses the last.
    /// </summary>
    List<string> iconNameList = new List<string>() { 
        "waigong",
        "neigong",
        "waifang",
        "neifang",
        "shenming",
        "sudu",
        "zhuiji",
        "baoji",
        "baoshang",
        "kongzhi"
    };

    UILabel costContributeTxt;
    UILabel propTxt;
    UILabel propMaxTxt;
    UILabel levelTxt;
    GameObject studyBtnGO;
    UISprite iconSprite;

    UIAtlas atlas;

    stGuildSkillInfo guildSkillInfo;

    bool isStudy;
    /// <summary>
    /// Loads the prefab by name and attaches this component; on an active object, Unity runs Awake
    /// inside AddComponent, so the child lookups are done before the method returns.
    /// </summary>
    public static GangSkillGrid GetGangSkillGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("UI_GANG_SKILL_ITEM");
        GangSkillGrid gangSkillGrid = go.AddComponent<GangSkillGrid>();
        return gangSkillGrid;
    }

    void Awake()
    {
	    costContributeTxt = this.transform.Find("costContributeTxt").gameObject.GetComponent<UILabel>();
        propTxt = this.transform.Find("propTxt").gameObject.GetComponent<UILabel>();
        propMaxTxt = this.transform.Find("propMaxTxt").gameObject.GetComponent<UILabel>();
        levelTxt = this.transform.Find("levelTxt").gameObject.GetComponent<UILabel>();
        iconSprite = this.transform.Find("iconSprite").gameObject.GetComponent<UISprite>();
        
        studyBtnGO = this.transform.Find("studyBtn").gameObject;
        isStudy = false;

        atlas = Resources.Load("FixedModule/Atlas/juese/juese", typeof(UIAtlas)) as UIAtlas;
        iconSprite.atlas = atlas;

        UIEventListener.Get(studyBtnGO).onClick = OnClickStudy;

        this.transform.Find("UILabel_3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("消耗贡献：");
        this.transform.Find("studyBtn/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("学习");
    }

    public void OnShow(stGuildSkillInfo info , bool isGrey = false)
    {
        NguiUtil.SetGrey(studyBtnGO, isGrey);
        // The effect plays only when study was clicked on this row and the new level is higher
        // than the stored one, for example level 3 rising to 4.
        if(isStudy && info.prop_level > guildSkillInfo.prop_level)
        {
            NguiParticle np = NguiParticle.GetParticle("10001104");
            np.transform.parent = iconSprite.transform;
            np.transform.localPosition = Vector3.zero;
            SoundManager.Instance.Play(203004);
        }
        
        // Reset so a later refresh without a click plays no effect.
        isStudy = false;
        guildSkillInfo = info;
        iconSprite.spriteName = iconNameList[(int)info.prop_index - 1];
	    levelTxt.text = info.prop_level.ToString();
        // At level 0 the number is hidden.
        levelTxt.gameObject.SetActive(info.prop_level != 0);
        string des = HeroAttribute.GetDes((int)info.prop_index);
        propTxt.text = des + LanguageXml.GetLanguage("增益");
        propMaxTxt.text = "(" + des + LanguageXml.GetLanguage("上限+");
        // At the maximum level, the current level's condition is shown with a cost of 0 and the
        // button is hidden. Otherwise the next level's condition is used, so level 3 shows the
        // consume for level 4.
        bool isMaxLvl = info.prop_level == SingletonInstance<GuildXml>.Instance.GetSKillPropMaxLvl(info.prop_index);

        SKillPropCondition sk = null;

        if(isMaxLvl)
        {
            sk = SingletonInstance<GuildXml>.Instance.GetSKillPropCondition(info.prop_level, info.prop_index);
            costContributeTxt.text = "0";
        }else
        {
            sk = SingletonInstance<GuildXml>.Instance.GetSKillPropCondition(info.prop_level + 1, info.prop_index);
            costContributeTxt.text = sk.consume.ToString();
        }
        // Closes the text opened with "(" above, adding the prop value of the selected level.
        propMaxTxt.text += sk.prop + ")";
        studyBtnGO.SetActive(!isMaxLvl);
    }

    public stGuildSkillInfo StGuildSkillInfo{
        get{ return guildSkillInfo; }
    }

    void OnClickStudy(GameObject go)
    {
        isStudy = true;
        GangSkillManager.Instance.ReqStudyGangSkill(guildSkillInfo.prop_index);
    }
}
