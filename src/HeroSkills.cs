/*
 * Fills the five slots skill_0 to skill_4 under a given transform from the hero's skill list at
 * its base star. Each used slot gets a new SkillGrid plus type, name and description labels.
 * Dispose destroys only the grids this instance created.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroSkills
{
    private const int MAX_SKILL = 5;

    List<SkillGrid> skillGridList;

    public HeroSkills(int heroId, Transform transform)
    {
        Debug.Log("transform " + transform.name);
        skillGridList = new List<SkillGrid>();
        HeroConf conf = ConfigManager.Instance.heroConfMap[heroId];
        List<int> list = conf.GetSkillList(heroId, conf.baseStar);
        int skillCount = list.Count;
        // Slots past the list length are hidden; with 3 skills, skill_3 and skill_4 are hidden.
        // Skills past the fifth are never shown.
        for (int i = 0; i < MAX_SKILL; i++)
        {
            Transform skill = transform.Find("skill_" + i);
            if (i < skillCount)
            {
                skill.gameObject.SetActive(true);
                SkillGrid skillGrid = SkillGrid.GetSkillGrid();
                skillGrid.transform.parent = skill;
                skillGrid.transform.localPosition = Vector3.zero;
                int skillId = list[i];
                skillGrid.SkillID = skillId;

                UILabel txt = skill.transform.Find("typeTxt").gameObject.GetComponent<UILabel>();
                txt.text = SkillType.GetColorText(skillId);
                txt = skill.transform.Find("skillNameTxt").gameObject.GetComponent<UILabel>();
                SkillConf skillConf = ConfigManager.Instance.skillMap[skillId];
                txt.text = skillConf.Name;
                txt = skill.transform.Find("skillDesTxt").gameObject.GetComponent<UILabel>();
                txt.text = ConfigManager.Instance.GetSkillDesBySkillId(skillConf.ID);
                // Raises the new grid above the slot's other widgets so it draws on top.
                NguiUtil.BringToTop(transform.gameObject, skillGrid.gameObject);

                skillGridList.Add(skillGrid);
            }
            else
            {
                skill.gameObject.SetActive(false);
            }
            
        }
    }

    /// <summary>
    /// The slot labels keep their text; only the grids are destroyed, and the list is emptied so a
    /// second call destroys nothing.
    /// </summary>
    public void Dispose()
    {
        foreach (SkillGrid skillGrid in skillGridList)
        {
            GameObject.Destroy(skillGrid.gameObject);
        }
        skillGridList.Clear();
    }

}
