/*
 * Shows another player's profile. OnShow sends a profile request for the id in the PlayerData show
 * data, and the one-shot reply handler fills a sorted hero list and selects its first hero.
 * RefreshCurrentHero then rewrites the model, the six equipment slots, the ten attribute values
 * and the five skill slots from currentInfo. OnAwake builds those slots once, and later refreshes
 * only show, hide or relabel them. Clicking a hero row swaps currentInfo and refreshes again. The
 * formation button reuses the stored reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfoPanel : AppModule
{
    private ulong userID;
    /// <summary>
    /// Last profile reply. It is assigned before its ret code is checked, so it can hold a failed
    /// reply; it stays null until the first reply arrives, which OnFormationClick tests.
    /// </summary>
    private ProtoMsg.stRetViewUserProfile_SC userInfo;

    private UIGrid heroGrid;
    private List<EquipGrid> equipGridList;
    private List<SkillGrid> skillGridList;
    private List<UILabel> skillLabelList;

    /// <summary>
    /// Hero shown in the detail area, always an element of userInfo.heros; set by RefreshHeroList
    /// or OnHeroClick.
    /// </summary>
    private ProtoMsg.stViewHeroInfo currentInfo;
    /// <summary>
    /// Model currently displayed for a hero; replaced inside the load callback and destroyed on
    /// hide.
    /// </summary>
    private Avatar avatar;

    /// <summary>
    /// Show data for this opening; its Type decides what the close button does.
    /// </summary>
    private PlayerData playerData;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, OnClosePanel);
        heroGrid = CommonUtil.GetComponent<UIGrid>(transform, "list/heroPanel/heroGrid");
        equipGridList = new List<EquipGrid>();
        skillGridList = new List<SkillGrid>();
        skillLabelList = new List<UILabel>();
        // Six equipment slots for prefab nodes equip_1 to equip_6, so list index i-1 belongs to
        // node equip_i; RefreshCurrentHero fills index p with the item whose
        // EquipManager.getEquipPos is p.
        for (int i = 1; i <= 6; i++)
        {
            EquipGrid equipGrid = EquipGrid.GetEquipGrid();
            equipGridList.Add(equipGrid);
            equipGrid.transform.parent = transform.Find("preview/equipGrid/equip_" + i + "/icon");
            equipGrid.transform.localPosition = new Vector3(1.5f, -1.5f);
            equipGrid.transform.localScale = Vector3.one * 0.8f;
            NguiUtil.BringToTop(gameObject, equipGrid.gameObject);
        }
        UIGrid grid = CommonUtil.GetComponent<UIGrid>(transform, "info/skillGrid");
        UIGrid grid2 = CommonUtil.GetComponent<UIGrid>(transform, "info/skillLabelGrid");
        // Five skill slots, paired by index with the children of skillLabelGrid so slot j and
        // label j always show the same skill.
        for (int j = 0; j < 5; j++)
        {
            SkillGrid skillGrid = SkillGrid.GetSkillGrid();
            grid.AddChild(skillGrid.transform);
            skillGridList.Add(skillGrid);
            skillGrid.transform.localScale = Vector3.one * 0.75f;
            NguiUtil.BringToTop(gameObject, skillGrid.gameObject);
            BoxCollider box = skillGrid.GetComponent<BoxCollider>();
            // The collider is resized to 200 by 295 and centred at (75, -40) in the slot's local
            // space, giving a larger click area than the scaled icon.
            box.center = new Vector3(75, -40);
            box.size = new Vector3(200, 295);

            // ShowSkillTip ignores slots with an empty name, and RefreshCurrentHero names every
            // filled slot after its skill id.
            UIEventListener.Get(skillGrid.gameObject).onClick = ShowSkillTip;

            skillLabelList.Add(CommonUtil.GetComponent<UILabel>(grid2.GetChild(j), ""));
        }

        UIEventListener.Get(transform.Find("preview/formationSprite").gameObject).onClick = OnFormationClick;
		
		NguiUtil.OptimizeLabelDepth (gameObject);
		
		transform.Find("preview/formationSprite/Label").gameObject.GetComponent<UILabel>().text=LanguageXml.GetLanguage("阵型");
		transform.Find("Sprite/forceLabel").gameObject.GetComponent<UILabel>().text=LanguageXml.GetLanguage("侠客属性");

        // Ten captions are set once; RefreshCurrentHero writes the values into the sibling
        // valueLabel of the same attribute_N node.
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_1/Label").text=LanguageXml.GetLanguage("生命");
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_2/Label").text=LanguageXml.GetLanguage("外攻");
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_3/Label").text=LanguageXml.GetLanguage("外防");
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_4/Label").text=LanguageXml.GetLanguage("内攻");
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_5/Label").text=LanguageXml.GetLanguage("内防");
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_6/Label").text=LanguageXml.GetLanguage("暴击");
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_7/Label").text=LanguageXml.GetLanguage("暴伤");
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_8/Label").text=LanguageXml.GetLanguage("速度");
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_9/Label").text=LanguageXml.GetLanguage("追击");
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_10/Label").text=LanguageXml.GetLanguage("控制");
    }
    /// <summary>
    /// The listener is added before the request is sent so it is in place when the reply comes.
    /// data must be a PlayerData, because any other type makes the as-cast give null and the Id
    /// read throw.
    /// </summary>
    protected override void OnShow()
    {
        playerData = data as PlayerData;
        ProtoManager.AddMsgListener<ProtoMsg.stRetViewUserProfile_SC>(OnstRetViewUserProfile_SC);
        ProtoMsg.stReqViewUserProfile_CS msg = new ProtoMsg.stReqViewUserProfile_CS();
        msg.vcharid = playerData.Id;
        ProtoManager.Send(msg);
    }

    /// <summary>
    /// The clicked slot is the alignment anchor, and the tip panel opens below it with a fixed
    /// offset of (-680, -580).
    /// </summary>
    private void ShowSkillTip(GameObject go)
    {
        if (go.name == string.Empty)
        {
            return;
        }
        ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, new AlignData(go, AlignTypeEnum.ALIGN_TO_BOTTOM, new Vector3(-680, -580)));
    }

    /// <summary>
    /// With Type 2 the close button opens the guild info module with argument 2 instead of hiding
    /// this panel; every other Type, including the default 0, just hides.
    /// </summary>
    private void OnClosePanel()
    {
        if (playerData.Type == 2)
        {
            ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, 2);
        }
        else
        {
            Hide();
        }
        
    }

    /// <summary>
    /// One-shot handler: it unregisters first, so further replies of this type are ignored until
    /// the next OnShow. A nonzero ret keeps the previous list and details on screen, but userInfo
    /// already holds the failed reply.
    /// </summary>
    private void OnstRetViewUserProfile_SC(BaseEvent e)
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetViewUserProfile_SC>(OnstRetViewUserProfile_SC);
        ProtoEvent ev = (ProtoEvent)e;
        userInfo = ev.GetData<ProtoMsg.stRetViewUserProfile_SC>();
        if (userInfo.ret != 0)
        {
            return;
        }
        // Clearing the selection lets RefreshHeroList pick the first hero after sorting, so this
        // order of calls must stay: clear, list, then details.
        currentInfo = null;
        RefreshHeroList();
        RefreshCurrentHero();
    }

    private void RefreshHeroList()
    {
        // Sorts the reply's own list in place, so OnFormationClick and OnHeroClick later see
        // heroes in this display order.
        userInfo.heros.Sort(SortInfoList);
        // Makes the row count equal the hero count, so row i always shows hero i.
        CheckGridNum(heroGrid, userInfo.heros.Count);
        for (int i = 0; i < userInfo.heros.Count; i++)
        {
            ProtoMsg.stViewHeroInfo heroInfo = userInfo.heros[i];
            // Only display fields are copied; unsigned proto values are cast to int.
            HeroInfo info = new HeroInfo(null);
            info.HeroID = (int)heroInfo.baseid;
            info.Name = heroInfo.name;
            info.Index = (int)heroInfo.pos;
            info.Force = (int)heroInfo.fpoint;
            info.Level = (int)heroInfo.level;
            info.Star = (int)heroInfo.star;
            info.Quality = (int)heroInfo.quality;
            HeroGrid grid = CommonUtil.GetComponent<HeroGrid>(heroGrid.GetChild(i), "");
            grid.Info = info;
            // currentInfo is cleared before each profile reply is applied, so it takes the
            // top-sorted hero of that reply.
            if (currentInfo == null)
            {
                currentInfo = heroInfo;
            }
        }
        // Scrolls the list back to its start after rows are added or removed.
        CommonUtil.GetComponent<UIScrollView>(transform, "list/heroPanel").ResetPosition();
    }

    private void RefreshCurrentHero()
    {
        // The model resource id is looked up from hero config by baseid and captured for the load
        // callback below.
        int curResID = SingletonInstance<ConfigManager>.Instance.heroConfMap[(int)currentInfo.baseid].actionResId;
        // The callback destroys any existing avatar first, then adopts the loaded model only when
        // its ResID equals the id requested by this call. HeroID is read from currentInfo at
        // callback time, not request time.
        Avatar.GetAvatar(curResID, transform.Find("preview/topLeft"), transform.Find("preview/bottomRight"), (ava) =>
        {
            if (avatar != null)
            {
                avatar.GetComponent<AvatarAction>().DestroyEffect();
                GameObject.Destroy(avatar);
            }
            if (ava.ResID == curResID)
            {
                avatar = ava;
                avatar.Depth = 100;
                avatar.HeroID = (int)currentInfo.baseid;
                avatar.gameObject.AddComponent<AvatarAction>();
            }
        }, transform);
        // For slot i, the first equipped item whose getEquipPos equals i fills it, and slots with
        // no match are hidden. For example, an item mapped to position 2 appears under equip_3.
        for (int i = 0; i < 6; i++)
        {
            EquipGrid grid = equipGridList[i];
            EquipItemInfo info = null;
            foreach (ProtoMsg.stViewEquipItem equip in currentInfo.equip.vequips)
            {
                if (EquipManager.getEquipPos((int)equip.etypeid) == i)
                {
                    info = new EquipItemInfo(null);
                    info.ID = (int)equip.etypeid;
                    info.strengthen_level = (int)equip.strenlv;
                    info.upgrade_level = (int)equip.gradelv;
                    info.jewel_slots = new List<int>();
                    // Gem ids are copied in the order the reply lists them.
                    info.refiningLevel = equip.jl_lev;
                    foreach (uint gem in equip.jewels)
                    {
                        info.jewel_slots.Add((int)gem);
                    }
                    break;
                }
            }
            if (info == null)
            {
                grid.gameObject.SetActive(false);
                continue;
            }
            grid.gameObject.SetActive(true);
            grid.Info = info;
            NguiUtil.BringToTop(gameObject, grid.gameObject);
            // The click handler is reassigned on every refresh; assigning the same delegate again
            // does not stack.
            UIEventListener.Get(grid.gameObject).onClick = OnShowEquipInfo;
        }
        // Example: level 35 with name Li gives "Lv.35 Li".
        CommonUtil.GetComponent<UILabel>(transform, "preview/nameLabel").text = "Lv." + currentInfo.level + " " + currentInfo.name;
        CommonUtil.GetComponent<UILabel>(transform, "preview/forceLabel").text = currentInfo.fpoint.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_1/valueLabel").text = currentInfo.attr.maxhp.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_2/valueLabel").text = currentInfo.attr.physicdmg.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_3/valueLabel").text = currentInfo.attr.physicdef.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_4/valueLabel").text = currentInfo.attr.magicdmg.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_5/valueLabel").text = currentInfo.attr.magicdef.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_6/valueLabel").text = currentInfo.attr.crit.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_7/valueLabel").text = currentInfo.attr.critAdd.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_8/valueLabel").text = currentInfo.attr.atkSpeed.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_9/valueLabel").text = currentInfo.attr.chase.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "info/attribute_10/valueLabel").text = currentInfo.attr.captive.ToString();
        // The first five skill ids fill slots in order and any beyond five are not shown. With
        // three skills, slots 3 and 4 and their labels are hidden.
        for (int i = 0; i < 5; i++)
        {
            SkillGrid skillGrid = skillGridList[i];
            UILabel skillLabel = skillLabelList[i];
            if (i < currentInfo.skills.Count)
            {
                skillGrid.gameObject.SetActive(true);
                skillGrid.SkillID = (int)currentInfo.skills[i];
                // Naming the slot with its skill id gives it a non-empty name, so ShowSkillTip
                // will open a tip for it.
                skillGrid.name = skillGrid.SkillID.ToString();
                skillLabel.gameObject.SetActive(true);
                skillLabel.text = SkillType.GetSkillTypeDes((int)currentInfo.skills[i]);
            }
            else
            {
                skillGrid.gameObject.SetActive(false);
                skillLabel.gameObject.SetActive(false);
            }
        }
        // Highlights every row whose HeroID equals the selected baseid and clears the rest.
        foreach (Transform trans in heroGrid.GetChildList())
        {
            HeroGrid grid = trans.GetComponent<HeroGrid>();
            if (grid.Info.HeroID == (int)currentInfo.baseid)
            {
                grid.Select = true;
            }
            else
            {
                grid.Select = false;
            }
        }
    }

    private void OnShowEquipInfo(GameObject go)
    {
        // The tip panel receives the clicked EquipGrid component itself.
        ModuleManager.Show(ModuleEnum.UI_EQUIP_INFO_PANEL, go.GetComponent<EquipGrid>());
    }

    private void Update()
    {
        // Any Fire1 press while this panel runs hides an open equipment tip, so a click elsewhere
        // dismisses it.
        if (Input.GetButtonDown("Fire1"))
        {
            AppModule m = ModuleManager.GetModuleByType(ModuleEnum.UI_EQUIP_INFO_PANEL);
            if (m != null)
            {
                m.Hide();
            }
        }
    }

    /// <summary>
    /// Order: actors first, then higher level, higher quality, higher star, then lower baseid.
    /// Example: two non-actors at level 40 with qualities 3 and 4 compare on quality, and the
    /// quality 4 hero comes first.
    /// </summary>
    private int SortInfoList(ProtoMsg.stViewHeroInfo info_1, ProtoMsg.stViewHeroInfo info_2)
    {
        if (HeroInfo.IsActor((int)info_1.baseid) && !HeroInfo.IsActor((int)info_2.baseid))
        {
            return -1;
        }
        else if (!HeroInfo.IsActor((int)info_1.baseid) && HeroInfo.IsActor((int)info_2.baseid))
        {
            return 1;
        }
        if (info_1.level > info_2.level)
        {
            return -1;
        }
        else if (info_1.level < info_2.level)
        {
            return 1;
        }
        if (info_1.quality > info_2.quality)
        {
            return -1;
        }
        else if (info_1.quality < info_2.quality)
        {
            return 1;
        }
        if (info_1.star > info_2.star)
        {
            return -1;
        }
        else if (info_1.star < info_2.star)
        {
            return 1;
        }
        if (info_1.baseid < info_2.baseid)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Adds or removes rows until the child count matches. Example: 3 rows and 5 heroes gives i = 2
    /// and adds two rows; 7 rows and 5 heroes gives i = -2 and removes the first child twice.
    /// </summary>
    private void CheckGridNum(UIGrid grid, int numChildren)
    {
        int i = numChildren - grid.GetChildList().Count;
        for (; i > 0; i--)
        {
            HeroGrid hGrid = HeroGrid.GetHeroGrid();
            // New rows are cleared and get OnHeroClick before RefreshHeroList assigns their Info.
            hGrid.Clear(true);
            grid.AddChild(hGrid.transform);
            hGrid.transform.localScale = Vector3.one * 0.9f;
            UIEventListener.Get(hGrid.gameObject).onClick = OnHeroClick;
        }
        for (; i < 0; i++)
        {
            Transform child = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, child);
        }
    }
	
	private void OnFormationClick(GameObject obj)
	{
        // userInfo is null only before the first reply; the user then sees a localized network
        // message for 1.5 seconds.
        if (userInfo == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络异常，请重新打开界面！"), 1.5f);
            return;
        }
        FormationPreviewData data = new FormationPreviewData();
        data.heroList = new  List<HeroInfo>(); 

        // Heroes go to the preview in the sorted order left by RefreshHeroList, together with the
        // reply's csm as reinforcement info.
        for (int i = 0; i < userInfo.heros.Count; i++)
        {
            ProtoMsg.stViewHeroInfo heroInfo = userInfo.heros[i];
            HeroInfo info = new HeroInfo(null);
            info.HeroID = (int)heroInfo.baseid;
            info.Name = heroInfo.name;
            info.Index = (int)heroInfo.pos;
            info.Force = (int)heroInfo.fpoint;
            info.Level = (int)heroInfo.level;
            info.Star = (int)heroInfo.star;
            info.Quality = (int)heroInfo.quality;
            data.heroList.Add(info);
        }
        data.reinforcementInfo = userInfo.csm;
		ModuleManager.Show(ModuleEnum.UI_FORMATION_PREVIEW, data);
	}

    private void OnHeroClick(GameObject obj)
    {
        HeroGrid grid = obj.GetComponent<HeroGrid>();
        // Clicking the already selected hero does nothing; otherwise the first reply hero with
        // that baseid becomes current.
        if (grid.Info.HeroID != (int)currentInfo.baseid)
        {
            foreach (ProtoMsg.stViewHeroInfo info in userInfo.heros)
            {
                if ((int)info.baseid == grid.Info.HeroID)
                {
                    currentInfo = info;
                    break;
                }
            }
            RefreshCurrentHero();
        }
    }

    /// <summary>
    /// Also removes the listener, so a reply arriving after the panel was hidden before its answer
    /// is ignored.
    /// </summary>
    protected override void OnHide()
    {
        if (avatar != null)
        {
            avatar.GetComponent<AvatarAction>().DestroyEffect();
            GameObject.Destroy(avatar);
        }
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetViewUserProfile_SC>(OnstRetViewUserProfile_SC);
    }
}
