/*
 * Builds and drives a five-row, three-column skill picker for the player's actor. Each time the
 * panel shows, OnShow rebuilds the grids from ActorSkillXML, greys out skills above the actor's
 * level and opens the details of the first skill. Once HeroManager raises "update", OnUpdate wires
 * the icon clicks and marks the selected skills. A click always refreshes the details, and for an
 * unlocked, unselected skill it sends command 5021 with the row and skill id. OnCmd_5022 then
 * re-marks the icons and raises "skillChange". OnHide removes the listeners and the pending guide
 * timer that OnShow added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActorSkillPanel : AppModule
{
    /// <summary>
    /// Separator for grid item names of the form "row_column", which OnIconClick splits back into
    /// numbers.
    /// </summary>
    private char[] SPLIT = new char[] { '_' };

    /// <summary>
    /// Id of the skill whose details are shown; UpdateCurrent redraws only when this differs from
    /// the requested id.
    /// </summary>
    private int skillID = 0;

    /// <summary>
    /// Guide marker attached to the row 3, column 3 item by AddGuideInfo; UpdateGuideInfo flags it
    /// as clicked.
    /// </summary>
    private GuideInfo guideInfo;

    /// <summary>
    /// Formation view over "formationContainer"; OnUpdate shows it and OnHide hides it.
    /// </summary>
    private HeroFormation heroFormation;

    private static Action<CloseButton> akb;

    protected override void OnAwake()
    {
        isStopTracking = isHidePlayerWhenShow = true;
        // The callback passed here receives the created close button and sets id 999 on its
        // GuideInfo component.
        CloseButton.AddCloseButton(transform, Hide,
            (CloseButton cb) =>
            {
                GuideInfo gi = cb.GetComponent<GuideInfo>();
                gi.id = 999;
            }
        );
        heroFormation = new HeroFormation(transform.Find("formationContainer"));
        //必杀
        transform.Find("formationContainer/pursuePanel/unique/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("必杀起手连招");
        transform.Find("bg/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("技能");

        transform.Find("list/row_1/Sprite/typeLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("普攻");
        transform.Find("list/row_2/Sprite/typeLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("必杀");
        transform.Find("list/row_3/Sprite/typeLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("被动");
    }

    protected override void OnShow()
    {
        // Resetting to 0 makes the UpdateCurrent call for skill (1,1) below redraw the details,
        // even when that skill was shown last time.
        skillID = 0;

        for (int i = 1; i <= 5; i++)
        {
            UIGrid grid = CommonUtil.GetComponent<UIGrid>(transform, "list/row_" + i + "/skillGrid");
            // Clears the items from the previous show so that reopening the panel does not stack
            // duplicates.
            NguiUtil.RemoveGridAllChildren(grid);
            guideInfo = null;
            for (int j = 1; j <= 3; j++)
            {
                ActorSkillSingleInfo xml = ActorSkillXML.GetSkillInfo(i, j);
                // Only the first skill of row 1 becomes the initial detail view.
                if (i == 1 && j == 1)
                    UpdateCurrent(xml.id);

                ActorSkillGrid item = ActorSkillGrid.GetGrid();
                // The "row_column" name is the contract that OnIconClick parses and that
                // UpdateScrollBar's paths such as "skillGrid/1_2" depend on.
                item.name = i + "_" + j;
                item.Grid.SkillID = xml.id;
                item.SkillName = SingletonInstance<ConfigManager>.Instance.skillMap[xml.id].Name;
                item.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                grid.AddChild(item.transform);
                NguiUtil.BringToTop(this.gameObject, item.gameObject);
                //是否激活
                if (Global.ActorInfo.Level >= xml.level)
                {
                    // Reached when the actor's level is at least the skill's required level: the
                    // level hint is blank and the icon is in normal colour.
                    item.SkillLevel = string.Empty;
                    NguiUtil.SetGrey(item.Grid.gameObject, false);
                }
                else
                {
                    // Locked skill: for a required level of 15 the label reads "Lv.15" followed by
                    // the localized line, and the icon is greyed.
                    item.SkillLevel = "Lv." + xml.level + LanguageXml.GetLanguage("\n开启");
                    NguiUtil.SetGrey(item.Grid.gameObject, true);
                }
            }
        }

        // OnUpdate runs once HeroManager raises "update" after UpdateList, and it unregisters
        // itself, so it runs once per show.
        HeroManager.AddEventListener("update", OnUpdate);
        HeroManager.UpdateList();

        // Handles the replies to the 5021 request sent in OnIconClick; OnHide removes it.
        SocketManager.AddCmdListener(5022u, OnCmd_5022);

        NguiUtil.OptimizeLabelDepth(gameObject);
        // Shows the effect sprites on unlocked skills whose buffer flag is unset.
        UpdateScrollBar();
        //修改新手引导用(临时解决方案)
        if (guideInfo == null)
            SetTimeout.Start(AddGuideInfo, 0.5f, true);

        HeroJinengPage.RecordRedPoint();
        CmdListener_6781.Remove(13);
    }

    private void AddGuideInfo()
    {
        for (int i = 1; i <= 5; i++)
        {
            UIGrid grid = CommonUtil.GetComponent<UIGrid>(transform, "list/row_" + i + "/skillGrid");
            for (int j = 1; j <= 3; j++)
            {
                // Child index j-1 relies on the items having been added to each row grid in column
                // order by OnShow.
                ActorSkillGrid item = CommonUtil.GetComponent<ActorSkillGrid>(grid.GetChild(j - 1), string.Empty);
                if (i == 3 && j == 3)
                {
                    // Only the row 3, column 3 item receives the GuideInfo component with id
                    // 20013.
                    guideInfo = item.gameObject.AddComponent<GuideInfo>();
                    guideInfo.id = 20013;
                    guideInfo.transform = item.gameObject.transform;
                }
            }
        }
        // Removes this method's own scheduled entry once the component is attached.
        SetTimeout.Clear(AddGuideInfo);
    }

    private void UpdateScrollBar()
    {
        // Each check needs both an unset buffer flag and a reached level. Rows 1 and 2 check
        // columns 2 and 3 one at a time.
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_1_2) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(1, 2).level)
        {
            transform.Find("list/row_1/skillGrid/1_2/effectSprite").gameObject.SetActive(true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_1_3) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(1, 3).level)
        {
            transform.Find("list/row_1/skillGrid/1_3/effectSprite").gameObject.SetActive(true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_2_2) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(2, 2).level)
        {
            transform.Find("list/row_2/skillGrid/2_2/effectSprite").gameObject.SetActive(true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_2_3) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(2, 3).level)
        {
            transform.Find("list/row_2/skillGrid/2_3/effectSprite").gameObject.SetActive(true);
        }
        // Rows 3 to 5 use one flag per row, and the column 1 level gates all three effect sprites
        // in the row.
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_3) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(3, 1).level)
        {
            transform.Find("list/row_3/skillGrid/3_1/effectSprite").gameObject.SetActive(true);
            transform.Find("list/row_3/skillGrid/3_2/effectSprite").gameObject.SetActive(true);
            transform.Find("list/row_3/skillGrid/3_3/effectSprite").gameObject.SetActive(true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_4) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(4, 1).level)
        {
            transform.Find("list/row_4/skillGrid/4_1/effectSprite").gameObject.SetActive(true);
            transform.Find("list/row_4/skillGrid/4_2/effectSprite").gameObject.SetActive(true);
            transform.Find("list/row_4/skillGrid/4_3/effectSprite").gameObject.SetActive(true);
        }
        if (BufferManager.GetBuffer(BufferEnum.ACTOR_SKILL_5) == false && Global.ActorInfo.Level >= ActorSkillXML.GetSkillInfo(5, 1).level)
        {
            transform.Find("list/row_5/skillGrid/5_1/effectSprite").gameObject.SetActive(true);
            transform.Find("list/row_5/skillGrid/5_2/effectSprite").gameObject.SetActive(true);
            transform.Find("list/row_5/skillGrid/5_3/effectSprite").gameObject.SetActive(true);
        }
    }

    private void OnUpdate(BaseEvent e)
    {
        // Unregistering first keeps later "update" events from rewiring the icons and reshowing
        // the formation.
        HeroManager.RemoveEventListener("update", OnUpdate);

        for (int i = 1; i <= 5; i++)
        {
            UIGrid grid = CommonUtil.GetComponent<UIGrid>(transform, "list/row_" + i + "/skillGrid");
            for (int j = 1; j <= 3; j++)
            {
                ActorSkillGrid item = CommonUtil.GetComponent<ActorSkillGrid>(grid.GetChild(j - 1), string.Empty);
                // The click goes to the inner Grid object, so OnIconClick reads the row and column
                // from its parent's "row_column" name.
                UIEventListener.Get(item.Grid.gameObject).onClick = OnIconClick;
            }
        }

        UpdateIcon();

        heroFormation.Show(data);

    }

    //更新图标
    private void UpdateIcon()
    {
        for (int i = 1; i <= 5; i++)
        {
            UIGrid grid = CommonUtil.GetComponent<UIGrid>(transform, "list/row_" + i + "/skillGrid");
            for (int j = 1; j <= 3; j++)
            {
                // Skips empty slots, so the method is harmless before OnShow has filled every
                // grid.
                if (grid.GetChild(j - 1) != null)
                {
                    ActorSkillGrid item = CommonUtil.GetComponent<ActorSkillGrid>(grid.GetChild(j - 1), string.Empty);
                    // A skill counts as chosen when its id is in the hero's SkillList; the flag
                    // and the select sprite are kept in step.
                    item.Grid.Select = Global.ActorHeroInfo.SkillList.Contains(item.Grid.SkillID);
                    item.transform.Find("selectSprite").gameObject.SetActive(Global.ActorHeroInfo.SkillList.Contains(item.Grid.SkillID));
                }
            }
        }
    }

    //更新技能信息
    private void UpdateCurrent(int id)
    {
        // Repeat requests for the shown skill leave the labels as they are.
        if (this.skillID != id)
        {
            this.skillID = id;
            // All four value rows are blanked, because each skill type fills a different number of
            // rows.
            CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_1").text = string.Empty;
            CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_2").text = string.Empty;
            CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_3").text = string.Empty;
            CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_4").text = string.Empty;

            UILabel nameLabel = CommonUtil.GetComponent<UILabel>(transform, "info/nameLabel");
            nameLabel.text = SingletonInstance<ConfigManager>.Instance.skillMap[this.skillID].Name;
            UILabel introLabel = CommonUtil.GetComponent<UILabel>(transform, "info/introLabel");
            introLabel.text = SingletonInstance<ConfigManager>.Instance.GetSkillDesBySkillId(this.skillID);

            // n is the next free value label; each filled row moves it on by one.
            int n = 1;
            SkillConf xml = SingletonInstance<ConfigManager>.Instance.skillMap[this.skillID];

            // Type 2 fills three rows (cooldown, entry cooldown, chakra cost) and type 3 fills one
            // (pursue); any other type fills none.
            if (SkillType.GetSkillType(this.skillID) == 2)
            {
                if (xml.NormalCD == 0)
                {
                    CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_" + n).text = LanguageXml.GetLanguage("[ffffb4]冷却时间：[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_" + n).text = LanguageXml.GetLanguage("[ffffb4]冷却时间：[-]") + xml.NormalCD + LanguageXml.GetLanguage("回合");
                }
                n++;

                if (xml.PreviousCD == 0)
                {
                    CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_" + n).text = LanguageXml.GetLanguage("[ffffb4]进场冷却：[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_" + n).text = LanguageXml.GetLanguage("[ffffb4]进场冷却：[-]") + xml.PreviousCD + LanguageXml.GetLanguage("回合");
                }
                n++;

                if (xml.CostChakra == 0)
                {
                    CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_" + n).text = LanguageXml.GetLanguage("[ffffb4]气力消耗：[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_" + n).text = LanguageXml.GetLanguage("[ffffb4]气力消耗：[-]") + xml.CostChakra;
                }
                n++;
            }
            else if (SkillType.GetSkillType(this.skillID) == 3)
            {
                if (xml.PursueType == 0)
                {
                    CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_" + n).text = LanguageXml.GetLanguage("[ffffb4]追击：[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_" + n).text = LanguageXml.GetLanguage("[ffffb4]追击：[-]") + SkillPursue.GetDes(xml.PursueType);
                }
                n++;
            }
            // The combo row lands on the next free label: label 4 for type 2, label 2 for type 3,
            // label 1 otherwise. A ComboCount of 0 shows the localized "none" text.
            CommonUtil.GetComponent<UILabel>(transform, "info/valueLabel_" + n).text = LanguageXml.GetLanguage("[ffffb4]造成绝杀值：[-]") + (xml.ComboCount != 0 ? xml.ComboCount.ToString() : LanguageXml.GetLanguage("无"));
        }
    }

    //图标回调
    private void OnIconClick(GameObject go)
    {
        // For a parent named "2_3", row is 2 and column is 3.
        int row = Convert.ToInt32(go.transform.parent.gameObject.name.Split(SPLIT)[0]);
        int column = Convert.ToInt32(go.transform.parent.gameObject.name.Split(SPLIT)[1]);

        ActorSkillSingleInfo info = ActorSkillXML.GetSkillInfo(row, column);

        // Details are shown even for a locked skill; only the request below depends on level and
        // selection.
        UpdateCurrent(info.id);

        // A request goes out only for an unlocked skill that is not already in SkillList, so
        // clicking a chosen skill sends nothing.
        if (Global.ActorInfo.Level >= info.level && !Global.ActorHeroInfo.SkillList.Contains(info.id))
        {
            SocketManager.Send(5021u, Convert.ToUInt16(row), info.id);
        }
        UpdateGuideInfo(go);
    }

    private void UpdateGuideInfo(GameObject obj)
    {
        // The guide marker is flagged only while a function guide runs and after AddGuideInfo has
        // attached it.
        if (GuideManager.Instance.isFuncGuideRuning && guideInfo != null)
        {
            guideInfo.isClick = true;
        }
    }

    //返回技能选择
    private void OnCmd_5022(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;
        Cmd_5022 cmd = new Cmd_5022(evt.Data);
        // Only a Result of 0 refreshes the panel; other results are ignored.
        if (cmd.Result == 0)
        {
            // A reply that arrives after the panel is hidden changes nothing.
            if (IsHide)
            {
                return;
            }
            UpdateIcon();
            SingletonInstance<SoundManager>.Instance.Play(203005, false, 0f, 0f, null, false, false, 2);
            // Raises "skillChange" so that formation listeners can react to the new selection.
            FormationCompare.DispathcEvent(new FormationEvent("skillChange"));
        }
    }

    protected override void OnHide()
    {
        // Removed here as well, because OnUpdate may never have run if no "update" arrived while
        // shown.
        HeroManager.RemoveEventListener("update", OnUpdate);

        SocketManager.RemoveCmdListener(5022u, OnCmd_5022);

        SetTimeout.Clear(AddGuideInfo);

        heroFormation.Hide();

    }
}
