/*
 * Keeps the target-level feature's selection in static fields and turns the selected entry's
 * configuration into formation, skill and reward data. UI handlers such as LingQu and
 * EquipFormation record guide progress and then call TargetLevelManager, which builds its requests
 * from chioseId and from the lists made here. The static list holds each entry's id and state:
 * GetState reads it, and SetList changes the entry that matches chioseId. chioseId must be set
 * before HuoDeBouns, SetList, GetListStFmtHeros, GetListSkill or EquipFormation run, because each
 * of them reads the configuration for that id.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetLevelController {

    private static TargetLevelController instance;

    public static int iconId;//标记点击了第几个榜单
    public static int chioseId;//标记点击的icon所对应的id
    public static int currentId;
    public static int chioseIndex;
    public static int targetCount;
    public static bool isOpenPage = false;
    public static TargetLevelIcon targetLevelIcon = null;
    public static TargetLevelSystem targetLevelSys = null;
    /// <summary>
    /// Entries are matched by id; GetState and SetList scan the list in order and act on the first
    /// match.
    /// </summary>
    public static List<ProtoMsg.stGogalEntry> list = new List<ProtoMsg.stGogalEntry>();

    
    public static TargetLevelController Instance 
    {
        get
        {
            if (instance == null)
            {
                instance = new TargetLevelController();
            }

            return instance;
        }
    }

    public void ChioseEffect(GameObject go)
    {

    }

    public void RequestInfro(GameObject go)
    {
        TargetLevelManager.Instance.stReqGogalGuidanceInfo_CS(go);
    }


    public void LingQu(GameObject go)
    {
        GuideUtils.UpdateGuideInfo(go);
        TargetLevelManager.Instance.stGetGogalGuidanceRwd_CS(go);
    }

    public void OpenTargetLevel(GameObject go)
    {
        // Guide progress is recorded against the clicked object's parent, not against the object
        // itself.
        GuideUtils.UpdateGuideInfo(go.transform.parent.gameObject);
        ModuleManager.Show(ModuleEnum.UI_TARGETLEVEL);
    }

    public void EquipFormation(GameObject go)
    {
        GuideUtils.UpdateGuideInfo(go);
        // The request is sent only if every hero in the selected entry's formation is owned;
        // otherwise a popup is shown and nothing is sent.
        if (!IsPossessAllHero(chioseId))
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("缺少侠客,无法装备"));
            return ;
        }
        TargetLevelManager.Instance.stReplaceFmtHeros_CS(go);
    }
    /// <summary>
    /// 获得奖励
    /// </summary>
    public void HuoDeBouns()
    {
        TargetLevelConf conf = ConfigManager.Instance.TargetLevelConfDictionary[chioseId];
        // Each configured bonus item gets its own popup, showing the item's name and count.
        for (int i = 0; i < conf.Bouns.Count; i++)
        {
            ItemConf itmConf = ConfigManager.Instance.itemConfMap[conf.Bouns[i].ID];
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得：") + itmConf.Name + " " + conf.Bouns[i].Count + LanguageXml.GetLanguage("个"));           
        }
    
    }

    /// <summary>
    /// 获得最近的一个任务id
    /// </summary>
    public int GetTaskId(Dictionary<int, TargetLevelConf> conf)
    {
        // day limits the accepted level gap, so an entry the player has passed by 100 or more
        // levels is never chosen as minTarget.
        int day = 100;
        TargetLevelConf minTarget = new TargetLevelConf();
        if (conf.Count == 0)
        {
            Debug.Log(LanguageXml.GetLanguage("数据空"));
            return  0;
        }
        // Entries are checked in dictionary enumeration order, and the first entry the player has
        // not yet passed ends the search. Example: at player level 30 with open levels 10, 25 and
        // 40 in that order, the gaps of 20 and then 5 make the 25 entry minTarget; the 40 entry is
        // not passed, so its id is returned.
        foreach (var tmp in conf.Values)
        {
            if (Global.ActorInfo.Level > tmp.OpenLevel)
            {
                if (day > (Global.ActorInfo.Level - tmp.OpenLevel))
                {

                    day = (int)(Global.ActorInfo.Level - tmp.OpenLevel);
                    minTarget = tmp;
                }
            }
            else
            {
                return tmp.Id;
            }
        }
        // This line runs only when every entry's open level is below the player's level. The entry
        // with the smallest gap under 100 is returned, and on a tie the earlier entry is kept.
        Debug.Log(minTarget.Id);
        return minTarget.Id;
    }

    public int GetState(int id)
    {
        for (int i = 0; i < list.Count;i++)
        {
            if (list[i].id == id)
            {
                return (int)list[i].state;
            }
        }
        // An id that is not in the list reads as state 0.
        return 0;
    }

    public void SetList(uint state)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == chioseId)
            { 
                // Only the first entry whose id matches chioseId is changed; if no entry matches,
                // the list stays as it is.
                list[i].state = state;
                break;
            }
        }
        
    }

    /// <summary>
    /// 返回陣形信息
    /// </summary>
    /// <returns></returns>
    public List<ProtoMsg.stFmtHeros> GetListStFmtHeros()
    {
        List<ProtoMsg.stFmtHeros> fmtHeroList = new List<ProtoMsg.stFmtHeros>();
        TargetLevelConf conf = ConfigManager.Instance.TargetLevelConfDictionary[chioseId];
        for (int i = 0; i < conf.RoleFormation.Count; i++)
        {
            ProtoMsg.stFmtHeros fmt = new global::ProtoMsg.stFmtHeros();
          
            HeroInfo hero;
            // Role 2000 depends on the player's Sex: it becomes hero 2001 when Sex is 2 and hero
            // 2000 otherwise.
            if (conf.RoleFormation[i].roleId == 2000)
            {
                if (Global.ActorInfo.Sex == 2)
                {
                    hero = HeroManager.GetInfo(2001);
                }
                else
                {
                    hero = HeroManager.GetInfo(2000);
                }
            }
            else
            {
                 hero= HeroManager.GetInfo(conf.RoleFormation[i].roleId);
            }
            fmt.heroid = (uint)hero.ID;
            fmt.pos = (uint)conf.RoleFormation[i].pos;
            fmtHeroList.Add(fmt);
        }

        return fmtHeroList;
    }

    /// <summary>
    /// 返回解锁技能
    /// </summary>
    /// <returns></returns>
    public List<ProtoMsg.stUserSkills> GetListSkill()
    {
        List<ProtoMsg.stUserSkills> listUserSkills = new List<global::ProtoMsg.stUserSkills>();
        TargetLevelConf conf = ConfigManager.Instance.TargetLevelConfDictionary[chioseId];
        for (int i = 0; i < conf.RoleSkill.Count; i++)
        {
            ProtoMsg.stUserSkills skill = new ProtoMsg.stUserSkills();
            // Skills whose openLevel is above the player's level are left out, so the result can
            // be shorter than RoleSkill.
            if (Global.ActorInfo.Level >= conf.RoleSkill[i].openLevel)
            {
               
                skill.row = (uint)conf.RoleSkill[i].type;
                skill.skillid = (uint)conf.RoleSkill[i].skillId;
                listUserSkills.Add(skill);
            }
        }
        return listUserSkills;
    }


    public bool IsPossessAllHero(int id)
    {
        List<HeroInfo> infoList = HeroManager.GetList();
        TargetLevelConf conf = ConfigManager.Instance.TargetLevelConfDictionary[id];
        for (int j = 0; j < conf.RoleFormation.Count; j++)
        {
            for (int i = 0; i < infoList.Count;i++)
            {
                // Roles 2000 and 2001 count as owned as long as the roster has any hero. A role
                // that is still unmatched at the last roster entry makes the whole check fail. An
                // empty roster skips the inner loop, so the method returns true.
                if ((conf.RoleFormation[j].roleId == infoList[i].HeroID)||conf.RoleFormation[j].roleId == 2001||conf.RoleFormation[j].roleId == 2000)
                {
                    break;
                }
                if (i == infoList.Count - 1)
                {
                    return false;
                }
            }
        }
        return true;
    }


    /// <summary>
    /// Uses the same rule as IsPossessAllHero for a single id: 2000 and 2001 always pass, and an
    /// empty roster gives true.
    /// </summary>
    public bool IsPossessCurrentHero(int id)
    {
        List<HeroInfo> infoList = HeroManager.GetList();
        for (int i = 0; i < infoList.Count; i++)
        {
            if ((id == infoList[i].HeroID)||(id == 2000)||(id == 2001))
            {
                return true;
            }
            if (i == infoList.Count - 1)
            {
                return false;
            }
        }
        return true;
    }
}
