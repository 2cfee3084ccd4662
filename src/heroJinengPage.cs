/*
 * Shows a hero's skill page with five skill slots, a detail panel for the selected skill, and
 * either a main-character skill entry or a partner combo list. OnAwake builds the slot widgets
 * once after the prefab loads. SetInfo then runs RefreshList to fill the slots and RefreshSelect
 * to fill the details. OnShow subscribes to command 5010 and OnHide unsubscribes, and each 5010
 * event repeats both refreshes. currentSkillGrid and newAddSkillId are shared by RefreshList,
 * RefreshSelect and the click handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroJinengPage : BaseHeroPage
{
    /// <summary>
    /// Zero-based index of the fifth slot; child paths add 1 because slots are named skill_1 to
    /// skill_5.
    /// </summary>
    private const int NEW_ADD_SKILL_INDEX = 4;
    private Transform actorSprite;
    List<SkillGrid> skillGridList;
    SkillGrid currentSkillGrid;
    GuideInfo guideInfo;

    /// <summary>
    /// 0 means no locked preview skill. RefreshList sets it, and RefreshSelect compares the
    /// selection against it to add the star requirement.
    /// </summary>
    int newAddSkillId = 0;

    UILabel jueshaTxt;

    /// <summary>
    /// Partner name labels cloned by RefreshList; they are destroyed and the list cleared at the
    /// start of each RefreshList.
    /// </summary>
    List<UILabel> tempNameList;

    public HeroJinengPage()
    {

    }

    /// <summary>
    /// Runs from the Init load callback before Show and SetInfo; skillGridList, actorSprite and
    /// jueshaTxt set here are used by every later refresh.
    /// </summary>
    public override void OnAwake()
    {
        if (tempNameList != null)
        {
            tempNameList.Clear();
        }
        tempNameList = new List<UILabel>();
        actorSprite = transform.Find("actorSprite");

        skillGridList = new List<SkillGrid>();
        // skillGridList[i - 1] pairs with slot skill_i, so list order matches slot order.
        for (int i = 1; i <= 5; i++)
        {
            SkillGrid skillGrid = SkillGrid.GetSkillGrid();
            skillGrid.transform.parent = transform.Find("skillGrid/skill_" + i);
            skillGrid.transform.localScale = Vector3.one * 0.8f;
            skillGrid.transform.localPosition = new Vector3(34, -80);

            skillGridList.Add(skillGrid);
            NguiUtil.BringToTop(transform.gameObject, skillGrid.gameObject);
            // Drops the grid's own collider; the click is handled by the listener set on the
            // enclosing slot object below.
            UnityEngine.Object.Destroy(skillGrid.GetComponent<BoxCollider>());
            UIEventListener.Get(transform.Find("skillGrid/skill_" + i).gameObject).onClick = OnSkillClick;
        }
        transform.Find("actorSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("主角技能");

        UIEventListener.Get(actorSprite.gameObject).onClick = OnActorSkillClick;

        // UpdateGuideInfo marks this component clicked when the actor entry is tapped during a
        // function guide.
        guideInfo = actorSprite.gameObject.AddComponent<GuideInfo>();
        guideInfo.id = 20012;
        guideInfo.transform = actorSprite;

		// This label also serves as the template that RefreshList clones for each partner name.
		jueshaTxt = transform.Find("parter/Label_3").GetComponent<UILabel> ();
    }

    public override void OnShow()
    {
        base.OnShow();
        newAddSkillId = 0;
        // Greys the actor skill entry while the HERO_SKILL feature is not open.
        NguiUtil.SetGrey(transform.Find("actorSprite").gameObject, !AppOpenManager.Contains((int)AppType.HERO_SKILL));
        // Paired with RemoveCmdListener in OnHide. The base class runs OnShow only when the page
        // is not already marked shown, so the listener is added once per show/hide cycle.
        SocketManager.AddCmdListener(5010, OnCmd_5010);
    }

    public override void OnHide()
    {
        base.OnHide();
        SocketManager.RemoveCmdListener(5010, OnCmd_5010);
    }

    public override void SetInfo(HeroInfo info)
    {
        // A null info is ignored and the previous hero stays displayed.
        if (info == null)
        {
            return;
        }
        base.SetInfo(info);
        // Clearing the selection makes RefreshList select the first filled slot for the new hero.
        currentSkillGrid = null;
        RefreshList();
        RefreshSelect();
        if (NeedRedPoint(currentInfo))
        {
            // The red point is added only when missing, so repeated SetInfo calls do not stack
            // components.
            if (actorSprite.gameObject.GetComponent<RedPoint>() == null)
            {
                actorSprite.gameObject.AddComponent<RedPoint>();
            }
        }
        else
        {
            UnityEngine.Object.Destroy(actorSprite.gameObject.GetComponent<RedPoint>());
        }
    }

    /// <summary>
    /// Returns true only for the actor hero with the feature open, when any of seven skill-unlock
    /// flags is still false and the actor level has reached that unlock's configured level.
    /// Example: level 30, and skill (1,2) needs level 25 with its flag unset, gives true.
    /// </summary>
    public static bool NeedRedPoint(HeroInfo info)
    {
        if (!HeroInfo.IsActor(info.HeroID))
        {
            return false;
        }
        if (!AppOpenManager.Contains((int)AppType.HERO_SKILL))
        {
            return false;
        }

        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_1_2) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(1, 2).level)
        {
            return true;
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_1_3) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(1, 3).level)
        {
            return true;
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_2_2) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(2, 2).level)
        {
            return true;
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_2_3) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(2, 3).level)
        {
            return true;
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_3) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(3, 1).level)
        {
            return true;
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_4) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(4, 1).level)
        {
            return true;
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_5) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(5, 1).level)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the flag for each of the same seven checks that currently qualify, so NeedRedPoint
    /// turns false until the level reaches another unlock. It does not check the actor or the
    /// feature-open condition.
    /// </summary>
    public static void RecordRedPoint()
    {
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_1_2) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(1, 2).level)
        {
            BufferManager.SetBuffer(BufferEnum.ACTOR_SKILL_1_2, true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_1_3) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(1, 3).level)
        {
            BufferManager.SetBuffer(BufferEnum.ACTOR_SKILL_1_3, true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_2_2) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(2, 2).level)
        {
            BufferManager.SetBuffer(BufferEnum.ACTOR_SKILL_2_2, true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_2_3) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(2, 3).level)
        {
            BufferManager.SetBuffer(BufferEnum.ACTOR_SKILL_2_3, true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_3) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(3, 1).level)
        {
            BufferManager.SetBuffer(BufferEnum.ACTOR_SKILL_3, true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_4) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(4, 1).level)
        {
            BufferManager.SetBuffer(BufferEnum.ACTOR_SKILL_4, true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_5) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(5, 1).level)
        {
            BufferManager.SetBuffer(BufferEnum.ACTOR_SKILL_5, true);
        }
    }

    void RefreshList()
    {
        // Destroys the previous partner labels first so repeated refreshes do not stack clones.
        for (int i = tempNameList.Count, count = 0; count < i; count++)
        {
            UILabel temp_label = tempNameList[count];
            UnityEngine.Object.Destroy(temp_label.gameObject);
        }
        tempNameList.Clear();

        // With no skill data, a popup shows and the slots keep their previous state.
        if (transform == null || currentInfo == null || currentInfo.SkillList == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }

        // Sorts currentInfo.SkillList in place, putting type-2 skills first and then ascending
        // ids. Example: 30(type 3), 12(type 2), 10(type 3) becomes 12, 10, 30.
        currentInfo.SkillList.Sort(SortSkillList);

        GameObject skillGoTemp = null;
        newAddSkillId = 0;
        for (int i = 1; i <= 5; i++)
        {
            SkillGrid skillGrid = skillGridList[i - 1];
            skillGoTemp = transform.Find("skillGrid/skill_" + i).gameObject;
            // Slots past the skill count are hidden; with 3 skills, slots 4 and 5 are inactive.
            if (i <= currentInfo.SkillList.Count)
            {
                skillGoTemp.SetActive(true);
                skillGrid.SkillID = currentInfo.SkillList[i - 1];
                CommonUtil.GetComponent<UILabel>(transform, "skillGrid/skill_" + i + "/typeLabel").text = SkillType.GetSkillTypeDes(currentInfo.SkillList[i - 1]);
                // Keeps an existing selection, so a 5010 refresh does not move it, and picks the
                // first filled slot only after SetInfo cleared it.
                if (currentSkillGrid == null)
                {
                    currentSkillGrid = skillGrid;
                }
            }
            else
            {
                skillGoTemp.SetActive(false);
            }
        }

        // After the loop this is slot 5, so greying applied by the preview branch on an earlier
        // refresh is cleared.
        NguiUtil.SetGrey(skillGoTemp, false);

        if (currentInfo.ID == Global.ActorHeroInfo.ID)
        {
            transform.Find("actorSprite").gameObject.SetActive(true);
            transform.Find("parter").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("actorSprite").gameObject.SetActive(false);
            transform.Find("parter").gameObject.SetActive(true);
			jueshaTxt.text = LanguageXml.GetLanguage ("[ffffb4]绝杀组合：[-]");
			ReinforcementConf linkConf = null;
			// Takes the first reinforcement config whose HeroList contains this hero; with several
			// matches, the map's value order decides.
			foreach (ReinforcementConf item in SingletonInstance<ConfigManager>.Instance.reinforcementConfMap.Values) {
				if (item.HeroList.IndexOf (currentInfo.HeroID) >= 0) {
                    linkConf = item;
                    break;
				}
			}
            if (linkConf != null)
            {
				// Names are laid out left to right from x 195, each advancing str_len * 35.
				// Example: an owned 3-character name gives str_len 4 and moves x to 335.
				int x_pos = 195;
				for (int i = 0; i < linkConf.HeroList.Count; i++)
				{
					int id = linkConf.HeroList[i];
					if(id != currentInfo.HeroID)
					{
						HeroConf conf = SingletonInstance<ConfigManager>.Instance.heroConfMap[id];
						UILabel name_label = (UnityEngine.Object.Instantiate (jueshaTxt.gameObject) as GameObject).GetComponent<UILabel> ();
                        name_label.transform.SetParent(jueshaTxt.parent.transform);
						name_label.overflowMethod = UILabel.Overflow.ResizeFreely;
						name_label.gameObject.AddComponent<LinkHeroName>().heroID = id;
						name_label.transform.localPosition = new Vector3 (x_pos, jueshaTxt.transform.localPosition.y, 0);
						// The +1 covers the trailing space; an unowned hero adds 5 for the suffix
						// characters, so a 3-character name advances 9 * 35 = 315.
						int str_len = conf.name.Length + 1;
                        if(HeroManager.Contains(id))
                        {
                            name_label.text = LanguageXml.GetLanguage("[00ff00]" + conf.name + "[-]") + " ";
                        }
                        else
                        {
                            name_label.text = LanguageXml.GetLanguage("[ff0000]" + conf.name + "(未獲得)[-]") + " ";
                            str_len += 5;
                        }
						x_pos += str_len * 35;
						tempNameList.Add (name_label);

						// The collider matches the label size and is centred half a width right
						// and half a height down from the label's origin.
						BoxCollider bc = name_label.gameObject.AddComponent<BoxCollider>();
						bc.size = new Vector3(name_label.width, name_label.height, 0);
						bc.center  = new Vector3(name_label.width / 2f, -name_label.height / 2f, 0);
						// A click opens drop tips for that hero's chip, using the heroID stored on
						// the label.
						UIEventListener.Get(name_label.gameObject).onClick = ClickLinkHeroName;
					}
				}
			}
			else
			{
				jueshaTxt.text += LanguageXml.GetLanguage("无");
			}
            // A partner with exactly four skills gets a preview in slot five: the first next-star
            // skill with upStarType 2 is shown greyed and recorded in newAddSkillId. The return
            // ends the refresh there.
            if (currentInfo.SkillList.Count == 4)
            {
                List<int> skillIDList = SingletonInstance<ConfigManager>.Instance.heroConfMap[currentInfo.HeroID].GetSkillList(currentInfo.HeroID, currentInfo.Star + 1);
                foreach (int skillID in skillIDList)
                {
                    if (SingletonInstance<ConfigManager>.Instance.skillMap[skillID].upStarType == 2)
                    {
                        newAddSkillId = skillID;
                        skillGridList[NEW_ADD_SKILL_INDEX].SkillID = skillID;
                        GameObject go = transform.Find("skillGrid/skill_" + (NEW_ADD_SKILL_INDEX + 1)).gameObject;
                        go.transform.Find("typeLabel").gameObject.GetComponent<UILabel>().text = SkillType.GetSkillTypeDes(skillID);
                        go.SetActive(true);
                        NguiUtil.SetGrey(go, true);
                        return;
                    }
                }
            }
        }
    }

	private void ClickLinkHeroName(GameObject obj)
	{
		LinkHeroName temp = obj.GetComponent<LinkHeroName>();
		ItemDropTips.Show(SingletonInstance<ConfigManager>.Instance.heroConfMap[temp.heroID].chipId);
	}


    /// <summary>
    /// All name, intro and value labels are blanked first, so fields the skill type does not use
    /// stay empty.
    /// </summary>
    void RefreshSelect()
    {
        if (transform == null)
        {
            return;
        }

        CommonUtil.GetComponent<UILabel>(transform, "nameLabel").text = "";
        CommonUtil.GetComponent<UILabel>(transform, "introLabel").text = "";
        CommonUtil.GetComponent<UILabel>(transform, "value/Label_1").text = "";
        CommonUtil.GetComponent<UILabel>(transform, "value/Label_2").text = "";
        CommonUtil.GetComponent<UILabel>(transform, "value/Label_3").text = "";
        CommonUtil.GetComponent<UILabel>(transform, "value/Label_4").text = "";

        if (currentSkillGrid != null)
        {
            for (int i = 1; i <= 5; i++)
            {
                SkillGrid skillGrid = skillGridList[i - 1];
                // The marker shows on every slot whose SkillID equals the selected one.
                transform.Find("skillGrid/skill_" + i + "/selectSprite").gameObject.SetActive(skillGrid.SkillID == currentSkillGrid.SkillID);
            }

            SkillConf conf = SingletonInstance<ConfigManager>.Instance.skillMap[currentSkillGrid.SkillID];
            string name = "[00d2e1]" + conf.Name + "[-]";
            // A locked preview skill gets the required star, Star + 1, appended in red.
            if (currentSkillGrid.SkillID == newAddSkillId)
            {
                name += LanguageXml.GetLanguage("[ff0000](需要") + (currentInfo.Star + 1) + LanguageXml.GetLanguage("星开启)[-]");
            }
            CommonUtil.GetComponent<UILabel>(transform, "nameLabel").text = name;
            CommonUtil.GetComponent<UILabel>(transform, "introLabel").text = SingletonInstance<ConfigManager>.Instance.GetSkillDesBySkillId(conf.ID);

            // line picks the next value label. Type 2 fills labels 1-3 with the combo value on 4,
            // type 3 fills label 1 with the combo on 2, and other types put the combo on label 1.
            int line = 1;
            if (SkillType.GetSkillType(currentSkillGrid.SkillID) == 2)
            {
                if (conf.NormalCD == 0)
                {
                    CommonUtil.GetComponent<UILabel>(transform, "value/Label_" + line).text = LanguageXml.GetLanguage("[ffffb4]冷却时间：[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(transform, "value/Label_" + line).text = LanguageXml.GetLanguage("[ffffb4]冷却时间：[-]") + conf.NormalCD + LanguageXml.GetLanguage("回合");
                }
                line++;
                if (conf.PreviousCD == 0)
                {
                    CommonUtil.GetComponent<UILabel>(transform, "value/Label_" + line).text = LanguageXml.GetLanguage("[ffffb4]进场冷却：[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(transform, "value/Label_" + line).text = LanguageXml.GetLanguage("[ffffb4]进场冷却：[-]") + conf.PreviousCD + LanguageXml.GetLanguage("回合");
                }
                line++;
                if (conf.CostChakra == 0)
                {
                    CommonUtil.GetComponent<UILabel>(transform, "value/Label_" + line).text = LanguageXml.GetLanguage("[ffffb4]气力消耗：[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(transform, "value/Label_" + line).text = LanguageXml.GetLanguage("[ffffb4]气力消耗：[-]") + conf.CostChakra;
                }
                line++;
            }
            else if (SkillType.GetSkillType(currentSkillGrid.SkillID) == 3)
            {
                if (conf.PursueType == 0)
                {
                    CommonUtil.GetComponent<UILabel>(transform, "value/Label_" + line).text = LanguageXml.GetLanguage("[ffffb4]追击：[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(transform, "value/Label_" + line).text = LanguageXml.GetLanguage("[ffffb4]追击：[-]") + SkillPursue.GetDes(conf.PursueType);
                }
                line++;
            }
            CommonUtil.GetComponent<UILabel>(transform, "value/Label_" + line).text = LanguageXml.GetLanguage("[ffffb4]造成绝杀值：[-]") + ((conf.ComboCount != 0) ? conf.ComboCount.ToString() : LanguageXml.GetLanguage("无"));
        }
    }

    void OnCmd_5010(BaseEvent e)
    {
        // Refreshes without clearing currentSkillGrid, so the current selection survives server
        // updates.
        RefreshList();
        RefreshSelect();
    }

    void OnSkillClick(GameObject obj)
    {
        // Slots are named skill_1 to skill_5; the second name part gives the slot number, which
        // maps to the zero-based list.
        int index = System.Convert.ToInt32(obj.name.Split(Split.SPLIT_UNDERLINE)[1]);
        // Clicking the already selected slot does nothing.
        if (currentSkillGrid != skillGridList[index - 1])
        {
            currentSkillGrid = skillGridList[index - 1];
            RefreshSelect();
        }
    }

    void OnActorSkillClick(GameObject obj)
    {
        if (!AppOpenManager.Contains((int)AppType.HERO_SKILL))
        {
            // Shows the first open condition's value from config and stops there.
            PopGetItem.ShowSimplePop(SingletonInstance<ConfigManager>.Instance.appOpenConfMap[(int)AppType.HERO_SKILL].conditionList[0].value + LanguageXml.GetLanguage("级开启！"), 1.5f);
            return;
        }

        UpdateGuideInfo(obj);
        UnityEngine.Object.Destroy(actorSprite.gameObject.GetComponent<RedPoint>());

        // During a running function guide, opening is delayed 0.1s through SetTimeout; otherwise
        // it happens at once.
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            SetTimeout.Start(ShowActorSkill, 0.1f);
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_ACTOR_SKILL, FormationType.FU_BEN);
        }
    }

    void ShowActorSkill()
    {
        // Clears this callback's timeout registration before opening the module.
        SetTimeout.Clear(ShowActorSkill);
        ModuleManager.Show(ModuleEnum.UI_ACTOR_SKILL, FormationType.FU_BEN);
    }

    void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            GuideInfo info = obj.GetComponent<GuideInfo>();
            info.isClick = true;
        }
    }

    /// <summary>
    /// Type-2 skills sort before all others; within a group, the smaller id comes first.
    /// </summary>
    int SortSkillList(int skill_1, int skill_2)
    {
        if (SkillType.GetSkillType(skill_1) == 2 && SkillType.GetSkillType(skill_2) != 2)
        {
            return -1;
        }
        if (SkillType.GetSkillType(skill_1) != 2 && SkillType.GetSkillType(skill_2) == 2)
        {
            return 1;
        }

        if (skill_1 < skill_2)
        {
            return -1;
        }

        return 1;
    }
}
/// <summary>
/// Carries the hero id on each cloned partner label for ClickLinkHeroName.
/// </summary>
public class LinkHeroName: MonoBehaviour {
	public int heroID;
}
