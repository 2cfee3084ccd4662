/*
 * Shows the details of one fuben entry, chosen by the EnterFubenData passed in as module data, and
 * lets the player enter it, run saodang once or MAX_SAO_DANG times, or pay to reset its remaining
 * count. OnAwake caches the labels and buttons and wires the click handlers once. OnShow reads the
 * data, drops the previous stage grid, calls Refresh, fills the hero and drop grids from config,
 * and subscribes to command 6213 and item events, which OnHide unsubscribes. Refresh recomputes
 * texts, colors, button visibility and grey state from FubenManager's info and the config, and is
 * called again after power purchases, saodang replies and 6213 replies. The hasClick flag, cleared
 * on each show, stops Saodang and Enter from starting a second request while one is pending.
 */
using ProtoMsg;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Module data for FubenEnterPanel: fufenId keys both ConfigManager's fubenMap and
/// FubenManager.GetInfo, and from says which screen opened the panel.
/// </summary>
internal class EnterFubenData
{
    /// <summary>
    /// 副本掉落装备类型
    /// </summary>
    public const int ITEM_DROP_TIPS = 0;
    /// <summary>
    /// 副本内容
    /// </summary>
    public const int FU_FEN = 1;

    /// <summary>
    /// Holds ITEM_DROP_TIPS or FU_FEN; only FU_FEN changes behaviour, in OnClose, where the fuben
    /// list is reopened.
    /// </summary>
    public int fufenId;
    public int from;
    public int itemId;

    /// <summary>
    /// itemId defaults to 0, so callers that only open the panel can leave it out.
    /// </summary>
    public EnterFubenData(int fubenId, int from, int itemId = 0)
    {
        this.fufenId = fubenId;
        this.from = from;
        this.itemId = itemId;
    }
}

public class FubenEnterPanel : AppModule
{
    /// <summary>
    /// 最大扫荡次数
    /// </summary>
    private const int MAX_SAO_DANG = 5;
    /// <summary>
    /// Caps the number of distinct NPC entries OnShow puts in heroGrid; entries past the sixth are
    /// not shown.
    /// </summary>
    private const int MAX_SHOW_HERO = 6;

    private List<int> tiliIdList = new List<int>() { 120001, 120002, 120003 };

    /// <summary>
    /// Set when a saodang or enter request starts; while it is true, further Saodang and Enter
    /// calls do nothing.
    /// </summary>
    private bool hasClick = false;

    private UILabel nameLabel;
    private UILabel introLabel;
    private UILabel tiliLabel;
    private UILabel passTimeLabel;
    private UILabel saodangLabel;
    private UILabel chongzhiLabel;
    private UIGrid heroGrid;
    private UIGrid dropGrid;

    private Transform saodangButton;
    private Transform saodangButton_10;
    private Transform enterButton;
    private Transform chongzhiButton;
    /// <summary>
    /// Type-specific grid that Refresh creates lazily; OnShow destroys it and sets it to null, so
    /// each showing builds a grid for the current config.
    /// </summary>
    private Transform fubenGrid;

    EnterFubenData enterFubenData = null;
    /// <summary>
    /// One above this panel's UIPanel depth, computed in OnShow and given to JyFubenGrid.
    /// </summary>
    int depth;

    GuideInfo guideInfoSd;

    protected override void OnAwake()
    {
        //进副本时保证正确
        FubenResetXML.Setup();

        CloseButton.AddCloseButton(transform, OnClose, null);

        nameLabel = CommonUtil.GetComponent<UILabel>(transform, "topContainer/nameLabel");
        introLabel = CommonUtil.GetComponent<UILabel>(transform, "introLabel");
        tiliLabel = CommonUtil.GetComponent<UILabel>(transform, "tiliLabel");
        passTimeLabel = CommonUtil.GetComponent<UILabel>(transform, "passTimeLabel");
        saodangLabel = CommonUtil.GetComponent<UILabel>(transform, "saodangLabel");
        chongzhiLabel = CommonUtil.GetComponent<UILabel>(transform, "chongzhiLabel");
        heroGrid = CommonUtil.GetComponent<UIGrid>(transform, "heroGrid");
        dropGrid = CommonUtil.GetComponent<UIGrid>(transform, "dropGrid");

        saodangButton = transform.Find("saodangButton");
        guideInfoSd = GuideUtils.AddGuideInfo(saodangButton.gameObject, 60031);
        saodangButton_10 = transform.Find("saodangButton_10");
        enterButton = transform.Find("enterButton");
        chongzhiButton = transform.Find("chongzhiButton");

        UIEventListener.Get(saodangButton.gameObject).onClick = OnSaodangClick;
        UIEventListener.Get(saodangButton_10.gameObject).onClick = OnSaodangClick_10;
        UIEventListener.Get(enterButton.gameObject).onClick = OnEnterClick;
        UIEventListener.Get(chongzhiButton.gameObject).onClick = OnChongzhiClick;
        // Both VIP-only buttons start hidden when VIP is off; Refresh hides them again and
        // re-enables them only under Global.isOpenVip.
        saodangButton_10.gameObject.SetActive(Global.isOpenVip);
        chongzhiButton.gameObject.SetActive(Global.isOpenVip);

        NguiUtil.OptimizeLabelDepth(gameObject);

        ResizeUtil.AlignToTop(transform.Find("topContainer").gameObject);
        GameObject texture = transform.Find("middleTexture").gameObject;
        ResizeUtil.ResizeHeight(texture);
        // Forces the x scale to the y scale, keeping z, so the texture is scaled equally on both
        // axes.
        texture.transform.localScale = new Vector3(texture.transform.localScale.y, texture.transform.localScale.y, texture.transform.localScale.z);

        ResizeUtil.AlignToBottom(transform.Find("bottomTexture").gameObject);

        saodangLabel.text = LanguageXml.GetLanguage("三星通关后解锁扫荡");
        transform.Find("rewardLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("可能掉落");
        transform.Find("tiliTitleLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("体力消耗:");
        transform.Find("saodangButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("扫荡");
        // This label is overwritten by Refresh with the computed count, so this text only shows
        // until the first Refresh.
        transform.Find("saodangButton_10/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("扫荡10次");
        transform.Find("enterButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("挑战");
    }

    protected override void OnShow()
    {
        // Refresh returns early while enterFubenData is null, so it must be set before Refresh is
        // called.
        enterFubenData = data as EnterFubenData;
        hasClick = false;
        depth = transform.gameObject.GetComponent<UIPanel>().depth + 1;

        if (fubenGrid != null)
        {
            // Destroying the old grid before Refresh makes Refresh build a new one, since it only
            // creates a grid when fubenGrid is null.
            UnityEngine.Object.Destroy(fubenGrid.gameObject);
            fubenGrid = null;
        }

        Refresh();

        FubenConf fubenConf = ConfigManager.Instance.fubenMap[enterFubenData.fufenId];
        /**
         * 结构为队伍--英雄
         * 1、展示队伍中所有英雄 2、同时展示掉落
         * **/
        List<NpcConf> npcConfList = new List<NpcConf>();
        List<int> npcActIdList = new List<int>();
        foreach (AITeamInfo info in fubenConf.GroupInfo.TeamList)
        {
            foreach (AIHeroInfo info1 in info.HeroList)
            {
                NpcConf npcConf = ConfigManager.Instance.npcMap[info1.HeroID];

                // Keeps only the first NPC for each actionId across all teams; for example, team A
                // holding X and Y with actionId 7 and team B holding Z with actionId 9 yields X
                // and Z.
                if (!npcActIdList.Contains(npcConf.actionId))
                {
                    npcConfList.Add(npcConf);
                    npcActIdList.Add(npcConf.actionId);
                }
            }
        }

        // The panel can be shown again for a different entry, so the grids are emptied before the
        // new children are added.
        NguiUtil.RemoveGridAllChildren(heroGrid);
        NguiUtil.RemoveGridAllChildren(dropGrid);

        int N = npcConfList.Count;
        if (N > MAX_SHOW_HERO)
        {
            N = MAX_SHOW_HERO;
        }
        for (int i = 0; i < N; i++)
        {
            NpcConf npcConf = npcConfList[i];
            // The HeroInfo is built from NPC config only to drive the grid's display, with ID and
            // level copied from NpcConf.
            HeroInfo heroInfo = new HeroInfo(null);
            heroInfo.HeroID = npcConf.ID;
            heroInfo.Level = npcConf.level;
            NPCGrid grid = NPCGrid.GetHeroGrid();
            grid.Info = heroInfo;
            heroGrid.AddChild(grid.transform);
            grid.transform.localScale = Vector3.one * 0.9f;

            NguiUtil.BringToTop(gameObject, grid.gameObject);
        }

        foreach (int itemId in fubenConf.ItemBonus)
        {
            AddDropItem(itemId);
        }

        //如果有特殊掉落也添加
        if (fubenConf.specialRewardId != 0)
        {
            AddDropItem(fubenConf.specialRewardId);
        }

        // Each of these registrations is paired with a removal in OnHide.
        SocketManager.AddCmdListener(6213, OnCmd_6213);
        ItemManager.AddEventListener("ItemUpdate", OnItemUpdate);
        ItemManager.AddEventListener("ItemChange", OnItemUpdate);

        // Called after the item listeners are registered, so OnItemUpdate receives the resulting
        // events.
        ItemManager.UpdateList(ItemEnum.BAG);
    }

    protected override void OnHide()
    {
        ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);
        ItemManager.RemoveEventListener("ItemChange", OnItemUpdate);

        SocketManager.RemoveCmdListener(6213, OnCmd_6213);

        // While the automatic guide is not finished, hiding this panel hides every module.
        if (!GuideManager.Instance.isAutoGuideEnd)
        {
            ModuleManager.HideAll();
        }
    }
    #region 使用道具
    void OnItemUpdate(BaseEvent be)
    {
    }
    #endregion

    /// <summary>
    /// Called when power is short: if the player holds any item of PowerManager.TILI_ITEM_TYPE,
    /// offers to open the bag in USE mode; otherwise opens the power purchase with Refresh as
    /// callback so the power label's color updates.
    /// </summary>
    private void CheckTili()
    {
        if (ItemManager.IsHaveItemFormType(PowerManager.TILI_ITEM_TYPE))
        {
            Alert.Show(LanguageXml.GetLanguage("体力不足，是否前往背包使用体力丹？"), () =>
            {
                ModuleManager.Show(ModuleEnum.UI_ITEM_BAG, BagBtnType.USE, true);
            }, null);
        }
        else
        {
            PowerManager.Buy(Refresh);
        }
    }

    /// <summary>
    /// When opened from the fuben list, reopens UI_FUBEN at this entry's type and chapter before
    /// the base close runs.
    /// </summary>
    protected override void OnClose()
    {
        if (enterFubenData.from == EnterFubenData.FU_FEN)
        {
            FubenConf conf = ConfigManager.Instance.fubenMap[enterFubenData.fufenId];
            var fubenData = new FubenPanelData();
            fubenData.type = (FubenEnum)conf.Type;
            fubenData.chapterID = conf.ChapterID;
            ModuleManager.Show(ModuleEnum.UI_FUBEN, fubenData, true);
        }
        base.OnClose();
    }

    /// <summary>
    /// Adds one clickable item icon at 0.9 scale to dropGrid; the click opens tips for the item.
    /// </summary>
    private void AddDropItem(int itemId)
    {
        ItemGrid grid = ItemGrid.GetItemGrid();
        grid.ItemID = itemId;
        dropGrid.AddChild(grid.transform);
        grid.transform.localScale = Vector3.one * 0.9f;
        NguiUtil.BringToTop(gameObject, grid.gameObject);

        UIEventListener.Get(grid.gameObject).onClick = OnIconClick;
    }

    /// <summary>
    /// On result 0, copies PassTime and ResetTime from the reply into the cached FubenInfo and
    /// redraws; any other result only shows the failure alarm.
    /// </summary>
    private void OnCmd_6213(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;
        Cmd_6213 cmd = new Cmd_6213(se.Data);
        if (cmd.result == 0)
        {
            FubenInfo fubenInfo = FubenManager.GetInfo(enterFubenData.fufenId);
            fubenInfo.PassTime = cmd.info.PassTime;
            fubenInfo.ResetTime = cmd.info.ResetTime;

            Refresh();
        }
        else
        {
            Alarm.Show(LanguageXml.GetLanguage("重置失败！"));
        }
    }

    private void OnIconClick(GameObject obj)
    {
        ItemGrid grid = CommonUtil.GetComponent<ItemGrid>(obj.transform, "");
        if (grid.Info != null)
        {
            ItemTips.Show(grid.Info.ID);
        }
    }
    #region 扫荡
    /// <summary>
    /// Checks in order: team membership, then power against one NeedPower; short power goes to
    /// CheckTili, otherwise one saodang runs. The guide click is recorded before any check.
    /// </summary>
    private void OnSaodangClick(GameObject obj)
    {
        GuideUtils.UpdateGuideInfo(obj);
        if (PlayerManager.Instance.HeroModel.IsInTeam)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法进行"));
            return;
        }
        FubenConf config = ConfigManager.Instance.fubenMap[enterFubenData.fufenId];
        if (Global.ActorInfo.Power < config.NeedPower)
        {
            CheckTili();
        }
        else
        {
            Saodang(1);
        }
    }

    private void OnSaodangClick_10(GameObject obj)
    {
        if (PlayerManager.Instance.HeroModel.IsInTeam)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法进行"));
            return;
        }

        // Below VIP level 4 this only opens the privilege prompt for level 4.
        if (Global.ActorInfo.VipLevel < 4)
        {
            VipTripsPrivilege.SelectPrivilege(4);
        }
        else
        {
            FubenInfo info = FubenManager.GetInfo(enterFubenData.fufenId);
            FubenConf config = ConfigManager.Instance.fubenMap[enterFubenData.fufenId];
            if (Global.ActorInfo.Power < config.NeedPower * MAX_SAO_DANG)
            {
                CheckTili();
            }
            else
            {
                Saodang(MAX_SAO_DANG);
            }
        }
    }

    /// <summary>
    /// hasClick is set before the request and cleared in the reply callback, which also opens the
    /// saodang result module; Refresh runs only when the panel is still visible.
    /// </summary>
    private void Saodang(int time)
    {
        if (!hasClick)
        {
            hasClick = true;
            FubenManager.SaodangFuben(enterFubenData.fufenId, (Cmd_6207 cmd) =>
            {
                ModuleManager.Show(ModuleEnum.UI_FUBEN_SAODANG, cmd, false);
                hasClick = false;

                if (IsHide == false)
                {
                    Refresh();
                }
            }, time);
        }
    }
    #endregion
    #region 进入副本
    /// <summary>
    /// Unlike saodang, short power here goes straight to the power purchase rather than through
    /// CheckTili's bag check.
    /// </summary>
    private void OnEnterClick(GameObject obj)
    {
        if (PlayerManager.Instance.HeroModel.IsInTeam)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法进行"));
            return;
        }

        FubenConf config = ConfigManager.Instance.fubenMap[enterFubenData.fufenId];
        if (Global.ActorInfo.Power < config.NeedPower)
        {
            PowerManager.Buy(Refresh);
        }
        else
        {
            Enter(obj);
        }
    }

    /// <summary>
    /// hasClick is set here and not cleared in this method. When the entry has a monster id above
    /// zero, the battle start waits for FubenManager's update event, handled in OnFuBenUpdate;
    /// otherwise the battle starts at once.
    /// </summary>
    private void Enter(GameObject obj)
    {
        if (!hasClick)
        {
            hasClick = true;

            FubenConf config = ConfigManager.Instance.fubenMap[enterFubenData.fufenId];
            // FubenPanel.AutoShow is set when the config type is 2 or the entry already has at
            // least one star.
            if (config.Type == 2 || FubenManager.GetInfo(enterFubenData.fufenId).Star > 0)
            {
                FubenPanel.AutoShow = true;
            }

            UpdateGuideInfo(obj);

            GuideManager.Instance.CheckCurGuide();

            int monsterId = FubenManager.GetMonsterIdByFubenId(enterFubenData.fufenId);
            if (monsterId > 0)
            {
                FubenManager.AddEventListener("update", OnFuBenUpdate);
                FubenManager.Update();
            }
            else
            {
                BattleAIManager.BattleStart(enterFubenData.fufenId, 1);
            }
        }
    }

    /// <summary>
    /// Removes itself first, so it runs once per Enter call. Nothing happens when the chapter is
    /// not open.
    /// </summary>
    private void OnFuBenUpdate(BaseEvent e)
    {
        FubenManager.RemoveEventListener("update", OnFuBenUpdate);

        bool isOpen = FubenManager.GetChapterIsOpen(ConfigManager.Instance.fubenMap[enterFubenData.fufenId].ChapterID);
        if (isOpen)
        {
            int monsterId = FubenManager.GetMonsterIdByFubenId(enterFubenData.fufenId);
            int mapId = NpcManager.Instance.GetTargetMapId(monsterId);
            // A target map whose processType is 6 is reached by clearing IS_PLAYER_NOT_ALIVE and
            // seeking the monster NPC; every other map starts the battle directly.
            if (ConfigManager.Instance.mapConfMap[mapId].processType == 6)
            {
                BufferManager.SetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE, false);
                NpcManager.Instance.SeekNpc(monsterId, false);
            }
            else
            {
                BattleAIManager.BattleStart(enterFubenData.fufenId, 1);
            }
        }
    }
    #endregion
    #region 挑战次数
    /// <summary>
    /// Below VIP level 2 this only opens the level 2 privilege prompt. The reset limit comes from
    /// the VIP config for the current level; when ResetTime already reaches it, the click does
    /// nothing.
    /// </summary>
    private void OnChongzhiClick(GameObject obj)
    {
        FubenInfo info = FubenManager.GetInfo(enterFubenData.fufenId);
        FubenConf conf = ConfigManager.Instance.fubenMap[enterFubenData.fufenId];

        if (Global.ActorInfo.VipLevel < 2)
        {
            VipTripsPrivilege.SelectPrivilege(2);
        }
        else
        {
            int maxReset = ConfigManager.Instance.vipConfDictionary[(int)Global.ActorInfo.VipLevel].fubenResetTime;
            if (info.ResetTime < maxReset)
            {
                // Cost of the next reset: with ResetTime 1, the config for reset 2 is used.
                FubenResetConf resetConf = FubenResetXML.GetConf(info.ResetTime + 1);
                Alert.Show(LanguageXml.GetLanguage("是否花费") + resetConf.cost.ToString() + LanguageXml.GetLanguage("元宝重置该副本的挑战次数为") + conf.PassTime + LanguageXml.GetLanguage("次？"), () =>
                {
                    // Diamonds are checked when the player confirms, not when the prompt opens; on
                    // success command 6212 is sent with the entry id.
                    if (Global.ActorInfo.Diamand >= resetConf.cost)
                    {
                        SocketManager.Send(6212, enterFubenData.fufenId);
                    }
                    else
                    {
                        Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), () =>
                        {
                            PayManager.Pay();
                        });
                    }
                }, null, LanguageXml.GetLanguage("今日已重置次数：") + info.ResetTime + "/" + maxReset);
            }
        }
    }
    #endregion
    #region 显示
    /// <summary>
    /// Every label and button is first hidden or un-greyed, then only the ones the current state
    /// allows are turned back on, so repeated calls never leave stale state.
    /// </summary>
    private void Refresh()
    {
        if (enterFubenData == null)
            return;

        FubenInfo info = FubenManager.GetInfo(enterFubenData.fufenId);
        FubenConf conf = ConfigManager.Instance.fubenMap[enterFubenData.fufenId];

        // The power label turns green when Power >= NeedPower and red otherwise.
        if (Global.ActorInfo.Power >= conf.NeedPower)
        {
            tiliLabel.color = new Color(0, 1, 0, 1);
        }
        else
        {
            tiliLabel.color = new Color(1, 0, 0, 1);
        }

        nameLabel.text = conf.ChapterName;
        introLabel.text = conf.Intro;
        tiliLabel.text = conf.NeedPower.ToString();
        passTimeLabel.gameObject.SetActive(false);
        saodangLabel.gameObject.SetActive(false);
        chongzhiLabel.gameObject.SetActive(false);

        saodangButton.gameObject.SetActive(false);
        saodangButton_10.gameObject.SetActive(false);
        enterButton.gameObject.SetActive(false);
        chongzhiButton.gameObject.SetActive(false);

        NguiUtil.SetGrey(saodangButton.gameObject, false);
        NguiUtil.SetGrey(saodangButton_10.gameObject, Global.ActorInfo.VipLevel < 4);
        NguiUtil.SetGrey(enterButton.gameObject, false);

        int maxEnter;

        // canEnter = floor(Power / 10); for example, Power 37 gives 3.
        int canEnter = (int)System.Math.Floor((float)Global.ActorInfo.Power / 10);
        // A config PassTime of 0 means no count limit: maxEnter is min(MAX_SAO_DANG, canEnter), or
        // MAX_SAO_DANG when canEnter is 0.
        if (conf.PassTime == 0)
        {
            if (canEnter <= 0)
            {
                maxEnter = MAX_SAO_DANG;
            }
            else
            {
                maxEnter = System.Math.Min(MAX_SAO_DANG, canEnter);
            }
        }
        else
        {
            // With a limit, maxEnter is min(remaining, canEnter), or the remaining count when
            // canEnter is 0; for example, 2 remaining and Power 37 give 2, and Power 5 also gives
            // 2.
            if (canEnter <= 0)
            {
                maxEnter = info.PassTime;
            }
            else
            {
                maxEnter = System.Math.Min(info.PassTime, canEnter);
            }
            if (info.PassTime <= 0)
            {
                NguiUtil.SetGrey(saodangButton.gameObject, true);
                NguiUtil.SetGrey(saodangButton_10.gameObject, true);
                NguiUtil.SetGrey(enterButton.gameObject, true);
            }
        }

        if (conf.PassTime != 0)
        {
            passTimeLabel.gameObject.SetActive(true);
            passTimeLabel.text = LanguageXml.GetLanguage("剩余次数：") + info.PassTime + "/" + conf.PassTime;
        }
        CommonUtil.GetComponent<UILabel>(transform, "saodangButton_10/Label").text = LanguageXml.GetLanguage("扫荡") + maxEnter + LanguageXml.GetLanguage("次");

        // With a count limit and nothing left, only the reset label and button appear (VIP only),
        // and the enter and saodang buttons stay hidden.
        if (info.PassTime <= 0 && conf.PassTime != 0)
        {
            if (Global.isOpenVip)
            {
                int maxReset = ConfigManager.Instance.vipConfDictionary[(int)Global.ActorInfo.VipLevel].fubenResetTime;
                chongzhiLabel.gameObject.SetActive(true);
                chongzhiLabel.text = LanguageXml.GetLanguage("今日已重置次数：") + info.ResetTime + "/" + maxReset;
                chongzhiButton.gameObject.SetActive(true);
                // The reset button is greyed once ResetTime reaches the VIP limit.
                NguiUtil.SetGrey(chongzhiButton.gameObject, info.ResetTime >= maxReset);
            }
        }
        else
        {
            // Saodang buttons appear at 3 or more stars, or at 1 or more stars with VIP level 1 or
            // above; otherwise the unlock hint label is shown.
            if (info.Star >= 3)
            {
                saodangButton.gameObject.SetActive(true);
                if (Global.isOpenVip)
                {
                    saodangButton_10.gameObject.SetActive(true);
                }
            }
            else if (info.Star >= 1 && Global.ActorInfo.VipLevel >= 1)
            {
                saodangButton.gameObject.SetActive(true);
                if (Global.isOpenVip)
                {
                    saodangButton_10.gameObject.SetActive(true);
                }
            }
            else
            {
                saodangLabel.gameObject.SetActive(true);
            }
            enterButton.gameObject.SetActive(true);
        }
        // The stage grid is built once per showing of the panel, so later refreshes keep that
        // grid.
        if (fubenGrid == null)
        {
            // Type 1 gets a PtFubenGrid and type 2 a JyFubenGrid, both placed at (-630, -20);
            // other types get no grid, so fubenGrid stays null and each Refresh tries again.
            if (conf.Type == 1)
            {
                PtFubenGrid grid = PtFubenGrid.GetGrid();
                grid.SetPanelDepth(transform.gameObject.GetComponent<UIPanel>().depth + 1);
                grid.Conf = conf;
                grid.transform.parent = transform;
                grid.transform.localPosition = new Vector3(-630, -20);

                NguiUtil.BringToTop(gameObject, grid.gameObject);

                fubenGrid = grid.transform;
            }
            else if (conf.Type == 2)
            {
                JyFubenGrid grid = JyFubenGrid.GetGrid();
                grid.Conf = conf;
                grid.transform.parent = transform;
                grid.transform.localPosition = new Vector3(-630, -20);

                grid.SetPanelDepth(depth);
                NguiUtil.BringToTop(gameObject, grid.gameObject);

                fubenGrid = grid.transform;
            }
        }
    }
    #endregion

    /// <summary>
    /// Marks the clicked object's GuideInfo as clicked, only while a functional guide is running.
    /// </summary>
    private void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            GuideInfo guideInfo = obj.GetComponent<GuideInfo>();
            guideInfo.isClick = true;
        }
    }
}
