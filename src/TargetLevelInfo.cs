/*
 * Holds plain data classes for the level-goal feature and drives its hero page. TargetLevelPageOne
 * hides itself in Awake. Init stores a goal ID and schedules UpdateRemainingTime on a 0.1-second
 * repeating interval. That method builds the hero avatar, the skill icons, the rule text and the
 * reward items from the goal and hero configs, then clears its own interval, so it runs as a
 * one-time deferred build. Remove destroys the built skill icons, reward buttons and avatar and
 * cancels the interval if it is still pending.
 */
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

// 英雄信息已拥有
public class TargetLevelInfo 
{
    /// <summary>
    /// Hero ID and position stored for an owned-hero entry.
    /// </summary>
    public int roleId;
    public int pos;
}
//英雄技能信息
public class TargetLevelSkillInfo 
{
    /// <summary>
    /// 0是技能类型1是变身
    /// </summary>
    public int type;
    public int skillId;
    public int openLevel;
}
//奖励信息
public class TargetLevelBounsInfo 
{
    /// <summary>
    /// Reward ID and how many of it are given.
    /// </summary>
    public int bounsId;
    public int count;

}
//等级追寻英雄显示

public class TargetLevelPageOne : MonoBehaviour
{
    private Transform bouns;
    private Transform lingqu;
    private GameObject avater;
    private UIGrid skillGrid;
    private UILabel label_Rule;
    private UILabel label_Name;

    private GuideInfo guideInfo;

    private int id;

    void Awake()
    {

        bouns = transform.Find("Bouns");
        lingqu = transform.Find("lingqu");
        label_Name = CommonUtil.GetComponent<UILabel>(transform, "Sprite_ditu/Label");
        label_Rule = CommonUtil.GetComponent<UILabel>(transform, "Label/Label_Rule");
        skillGrid = CommonUtil.GetComponent<UIGrid>(transform, "Skill");
        UIEventListener.Get(lingqu.gameObject).onClick = TargetLevelController.Instance.LingQu;
        guideInfo = GuideUtils.AddGuideInfo(lingqu.gameObject, 51401);
        // Starts hidden until the controller shows it.
        gameObject.SetActive(false);
	}

    public void Init(int id)
    {
        this.id = id;
        skillGrid.GetChildList().Clear();
        skillGrid = CommonUtil.GetComponent<UIGrid>(transform, "Skill");
        // Repeating is on, but UpdateRemainingTime clears the interval at its end, so the build
        // happens once after the delay.
        SetInterval.Start(UpdateRemainingTime, 0.1f, true);
    }

    public void Remove()
    {
        foreach (var t in skillGrid.GetChildList())
        {
            Destroy(t.gameObject);
        }
        // Reward items are found as UIButton children of the bonus container, so only those are
        // removed.
        foreach (var t in bouns.GetComponentsInChildren<UIButton>())
        {
            Destroy(t.gameObject);
        }
        if (avater != null)
        {
            Destroy(avater.gameObject);
        }
        SetInterval.Clear(UpdateRemainingTime);
    }

    private void UpdateRemainingTime()
    {
        TargetLevelConf Conf = ConfigManager.Instance.TargetLevelConfDictionary[id];
        HeroConf heroConf = ConfigManager.Instance.heroConfMap[Conf.RoleShow];

        // Replaces the avatar reference each build; Remove destroys whatever this field last held.
        avater = Avatar.GetAvatar(heroConf.actionResId, transform.Find("topLeft"),transform.Find("bottomRight"), GetAvatar, transform,180,true,false,0,0,true);
        label_Name.text = heroConf.name;
        List<int> skillss = heroConf.GetSkillList(Conf.RoleShow, heroConf.baseStar);
        int skillsCount = skillss.Count;
        for (int i = 0; i < skillsCount; i++)
        {
            SkillGrid skillGrid = SkillGrid.GetSkillGrid();
            skillGrid.SkillID = skillss[i];
            skillGrid.name = skillGrid.SkillID.ToString();
            // Each skill icon is shrunk to 70% before it joins the grid.
            skillGrid.transform.localScale *= 0.7f;
            this.skillGrid.AddChild(skillGrid.transform);
            UIEventListener.Get(skillGrid.gameObject).onClick = OnClickSkillGrid;
            NguiUtil.BringToTop(this.skillGrid.gameObject,skillGrid.gameObject);
        }
        this.skillGrid.Reposition();
        this.skillGrid.repositionNow = true;
        label_Rule.text = Conf.dec;
        // Clears the FACTION_TYPE_9 reward set before adding this goal's rewards, so earlier
        // rewards are not shown together with the new ones.
        FactionItemBouns.Instance.ReMoveBounsDirt(FactionBounsEnum.FACTION_TYPE_9);
        FactionItemBouns.Instance.AddBounsDirt(FactionBounsEnum.FACTION_TYPE_9, Conf.Bouns);
        FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_9, bouns,0);
        // Stops the repeating interval after the first full build.
        SetInterval.Clear(UpdateRemainingTime);
    }

    private void InvokeInit()
    {
    }
	
	private void OnClickSkillGrid(GameObject go)
    {
        // Opens the skill info panel centred on the clicked skill icon.
        ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, new AlignData(go, AlignTypeEnum.ALIGN_TO_CENTER), false, false, true);
    }

    private void GetAvatar(Avatar avatar)
    {
        // Runs as the avatar load callback and sets its draw depth.
        avatar.Depth = 100;
    }

    public void SetButton(int state)
    {
        // Passes the claim-button state and the claim button to the controller's shared level-goal
        // system.
        TargetLevelController.targetLevelSys.SetButton(state,lingqu);
    }
}
