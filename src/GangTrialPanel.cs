/*
 * Drives the gang trial screen. On show it subscribes to GangProxy events and requests trial
 * status and contribution data. Each BACK_TRIAL_INFO reply refreshes the passed mark, the buttons,
 * the score text, the reward tiers and the progress slider. The first reply after a show also
 * picks the dungeon, loads the boss avatar, fills the drop icons and builds one ScoreRewardGrid
 * per tier into rewardDic, which reward replies and the claim-all button later read. Challenge and
 * sweep use fubenConf and trialFubenData from that first reply; fighting refreshes the hero list
 * first, and the resulting HeroManager update starts the battle.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;
/// <summary>
/// 试炼窟
/// </summary>
public class GangTrialPanel : AppModule {
    private FubenConf fubenConf;
    private GameObject passedSprite;
    private GameObject challengeBtn;
    private GameObject saoDangBtn;
    private GameObject rewardBtn;
    private GameObject scoreBtn;
    private Avatar monsterAvatar;
    private Transform leftTF;
    private Transform rightTF;
    private UIGrid itemGrid;
    private UIGrid scoreGrid;
    private Dictionary<uint, ScoreRewardGrid> rewardDic;
    /// <summary>
    /// Cell width of the score grid, keyed by the number of reward tiers at the gang level; only 3
    /// and 4 tiers have an entry, and any other count throws on lookup.
    /// </summary>
    private Dictionary<int, int> scoreGridCellWidthDic = new Dictionary<int, int>{{3, 370}, {4, 260}};
    private UISlider slider;
    private UILabel activityTxt;
    private UILabel gangLvlTxt;
    private TrialFubenData trialFubenData;
    private slItemList contributionItemList;
    /// <summary>
    /// True from OnShow until the first trial info reply is handled, so only that reply rebuilds
    /// the avatar, drop icons and tier cells.
    /// </summary>
    private bool isFirstShow;
    /// <summary>
    /// Set by Challenge so that OnHeroUpdate starts a battle only for the hero refresh it asked
    /// for, not for other update events.
    /// </summary>
    private bool isReqHeroList;

    protected override void OnAwake()
    {
        this.isStopTracking = true;
        this.isHidePlayerWhenShow = true;
        CloseButton.AddCloseButton(base.transform, OnClose, null);
        leftTF = base.transform.Find("topLeft");
        rightTF = base.transform.Find("bottomRight");
        itemGrid = base.transform.Find("itemGrid").gameObject.GetComponent<UIGrid>();
        scoreGrid = base.transform.Find("scoreGrid").gameObject.GetComponent<UIGrid>();
        slider = base.transform.Find("slider").gameObject.GetComponent<UISlider>();
        activityTxt = base.transform.Find("activityTxt").gameObject.GetComponent<UILabel>();
        gangLvlTxt = base.transform.Find("gangLvlTxt").gameObject.GetComponent<UILabel>();
        passedSprite = base.transform.Find("passedSprite").gameObject;
        challengeBtn = base.transform.Find("challengeBtn").gameObject;
        saoDangBtn = base.transform.Find("saoDangBtn").gameObject;
        rewardBtn = base.transform.Find("rewardBtn").gameObject;
        scoreBtn = base.transform.Find("scoreBtn").gameObject;
        
        // The reward button starts greyed; the info reply ungreys it when a tier can be collected.
        passedSprite.SetActive(false);
        slider.value = 0;
        NguiUtil.SetGrey(rewardBtn, true);

        UIEventListener.Get(base.transform.Find("rankBtn").gameObject).onClick = ShowRankPanel;
        UIEventListener.Get(base.transform.Find("ruleBtn").gameObject).onClick = ShowRulePanel;
        UIEventListener.Get(scoreBtn).onClick = ShowScorePanel;
        UIEventListener.Get(challengeBtn).onClick = Challenge;
        UIEventListener.Get(saoDangBtn).onClick = ReqSaoDang;
        UIEventListener.Get(rewardBtn).onClick = ReqGetAllReward;

        base.transform.Find("challengeBtn/txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("进入战斗");
        base.transform.Find("saoDangBtn/txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键扫荡");
        base.transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派试炼");
        base.transform.Find("UISprite_5/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("本关掉落");
        base.transform.Find("ruleBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("规则说明");
        base.transform.Find("scoreBtn/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("积分奖励");
        base.transform.Find("rankBtn/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("上期排行");
        base.transform.Find("rewardBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键领取");
        base.transform.Find("UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派等级越高，奖励越好，通关门派试炼可增加一点试炼进度，进度将于第二天5:00刷新");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        isFirstShow = true;
        isReqHeroList = false;
        // Listeners are attached before Setup and the two requests, so their replies are received.
        GangProxy.Instance.AddEventListener("BACK_TRIAL_INFO", OnBackTrialInfo);
        GangProxy.Instance.AddEventListener("BACK_TRIAL_REWARD", OnBackTrialReward);
        GangProxy.Instance.AddEventListener("BACK_TRIAL_CONTRIBUTION_INFO", OnBackTrialContributionInfo);
        GangProxy.Instance.AddEventListener("BACK_TRIAL_DISTRIBUTION_REWARD", OnBackTrialDistributionRreward);
        GangProxy.Instance.Setup();
        GangProxy.Instance.ReqTrialInfo();
        GangProxy.Instance.ReqTrialContributionInfo();
        HeroManager.AddEventListener("update", OnHeroUpdate);
        base.OnShow();
    }

    protected override void OnHide()
    {
        GangProxy.Instance.Dispose();
        GangProxy.Instance.RemoveEventListener("BACK_TRIAL_INFO", OnBackTrialInfo);
        GangProxy.Instance.RemoveEventListener("BACK_TRIAL_REWARD", OnBackTrialReward);
        GangProxy.Instance.RemoveEventListener("BACK_TRIAL_CONTRIBUTION_INFO", OnBackTrialContributionInfo);
        GangProxy.Instance.RemoveEventListener("BACK_TRIAL_DISTRIBUTION_REWARD", OnBackTrialDistributionRreward);
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        base.OnHide();
    }

    protected override void OnClose()
    {
        ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, 1, true, false, true);
        base.OnClose();
    }

    private void ReqSaoDang(GameObject go)
    {
        // Sweeping needs VIP level 4; below that, the VIP privilege prompt for level 4 opens and
        // no request is sent.
        if (Global.ActorInfo.VipLevel < 4)
        {
            VipTripsPrivilege.SelectPrivilege(4); 
            return;
        }
        // Sends the point and dungeon ID chosen by the first info reply after show.
        GangProxy.Instance.ReqSaodang(trialFubenData.point, fubenConf.ID);
    }

    private void OnBackTrialContributionInfo(BaseEvent be)
    {
        // Kept for the score panel; only members with GuildJob 2 or above get the red point
        // updated.
        contributionItemList = (be as GangEvent).Data as slItemList;

        if (Global.ActorInfo.GuildJob >= 2)
        {
            UpdateScoreBtnRp();
        }
    }

    private void OnBackTrialDistributionRreward(BaseEvent be)
    {
        // Mirrors a distribution locally: the receiving user records the item id and that item's
        // count drops by one, then the red point is recomputed. Each loop stops at its first
        // match.
        DiscontributionModel model = (be as GangEvent).Data as DiscontributionModel;

        if (Global.ActorInfo.GuildJob >= 2)
        {
            foreach (slUser user in contributionItemList.userlist)
            {
                if (user.userid == model.userId)
                {
                    user.itemid = model.itemId;
                    break;
                }
            }

            foreach (slItem item in contributionItemList.itemlist)
            {
                if (item.itemid == model.itemId)
                {
                    item.itemnum -= 1;
                    break;
                }
            }

            UpdateScoreBtnRp();
        }
    }

    /// <summary>
    /// The red point shows only while some item has a count above zero and some user still has item
    /// id 0. For example, one item with count 2 and one user at id 0 shows it, while all counts at
    /// 0 remove it whatever the users hold. The component is added only when absent.
    /// </summary>
    private void UpdateScoreBtnRp()
    {
        bool hasItem = false;

        foreach (slItem item in contributionItemList.itemlist)
        {
            if (item.itemnum > 0)
            {
                hasItem = true;
                break;
            }
        }

        RedPoint redPoint = scoreBtn.GetComponent<RedPoint>();
        bool showRedPoint = false;

        if (hasItem)
        {
            foreach (slUser user in contributionItemList.userlist)
            {
                if (user.itemid == 0)
                {
                    showRedPoint = true;
                    if (redPoint == null)
                    {
                        scoreBtn.AddComponent<RedPoint>();
                    }
                    break;
                }
            }
        }

        if (!showRedPoint)
        {
            Destroy(redPoint);
        }
    }

    private void OnBackTrialInfo(BaseEvent be)
    {
        // Tiers for the current gang level; their count selects the cell width and divides the
        // slider value below.
        List<TrialRewardModel> trialRewardModelList = SingletonInstance<GangTrialXml>.Instance.GetTrialRewardModelList(GangProxy.Instance.TrialModel.gangLevel);
        int trialRewardModelListTotal = trialRewardModelList.Count;

        if (isFirstShow)
        {
            // Dungeon for this trial index and player level; the boss avatar comes from the last
            // NPC in its target list.
            trialFubenData = SingletonInstance<GangTrialXml>.Instance.GetTrialFubenData(GangProxy.Instance.TrialModel.index, Global.ActorInfo.Level);
            fubenConf = SingletonInstance<ConfigManager>.Instance.fubenMap[trialFubenData.fubenId];
            int actionId = SingletonInstance<ConfigManager>.Instance.npcMap[fubenConf.TargetNpcList[fubenConf.TargetNpcList.Count - 1]].actionId;

            // Avatar and tier cells from an earlier show are removed before rebuilding.
            if (monsterAvatar != null)
            {
                Destroy(monsterAvatar.gameObject);
            }

            if (rewardDic != null)
            {
                foreach (ScoreRewardGrid oldGrid in rewardDic.Values)
                {
                    // Detaching first takes the cell out of the grid at once, because Destroy only
                    // takes effect at the end of the frame.
                    oldGrid.transform.parent = null;
                    Destroy(oldGrid.gameObject);
                }
            }

            Avatar.GetAvatar(actionId, leftTF, rightTF, GetNewAvatar, base.transform, 180, true);
            int itemBonusTotal = fubenConf.ItemBonus.Count;

            // Drop icons are taken from the end of ItemBonus backwards until the grid holds three;
            // with five bonuses that is entries 4, 3 and 2. ItemBonus needs at least three
            // entries. The icons stay under the grid, so a later show finds three children and
            // adds none.
            while (itemGrid.GetChildList().Count < 3)
            {
                itemBonusTotal -= 1;

                ItemGrid grid = ItemGrid.GetItemGrid();
                grid.ItemID = fubenConf.ItemBonus[itemBonusTotal];
                // The item ID is stored in the object name so ShowItemResoure can read it back on
                // click.
                grid.gameObject.name = grid.ItemID.ToString();
                grid.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                UIEventListener.Get(grid.gameObject).onClick = ShowItemResoure;
                NguiUtil.BringToTop(base.gameObject, grid.gameObject);
                itemGrid.AddChild(grid.transform);
            }

            rewardDic = new Dictionary<uint, ScoreRewardGrid>();
            scoreGrid.cellWidth = scoreGridCellWidthDic[trialRewardModelListTotal];
        }

        // Once the trial is passed, the mark shows and both the fight and sweep buttons are greyed
        // and disabled.
        passedSprite.SetActive(GangProxy.Instance.TrialModel.isPassed);
        NguiUtil.SetGreyAndBoxCollider(challengeBtn, GangProxy.Instance.TrialModel.isPassed);
        NguiUtil.SetGreyAndBoxCollider(saoDangBtn, GangProxy.Instance.TrialModel.isPassed);
        gangLvlTxt.text = LanguageXml.GetLanguage("门派等级：") + GangProxy.Instance.TrialModel.gangLevel;
        activityTxt.text = GangProxy.Instance.TrialModel.score.ToString();

        bool isShowTemp = false;
        int trialRewardModelIndex = 1;

        // State 2 means already claimed, 1 means the gang score reaches the tier's score, and 0
        // means the tier is not yet reached.
        foreach (TrialRewardModel trialRewardModel in trialRewardModelList)
        {
            if (GangProxy.Instance.TrialModel.gettedIndexList.Contains(trialRewardModel.index))
            {
                trialRewardModel.state = 2;
            }
            else
            {
                trialRewardModel.state = GangProxy.Instance.TrialModel.score < trialRewardModel.score ? 0 : 1;
            }

            if (isFirstShow)
            {
                GameObject scoreRewardGrid = Main.Instance.StartLoadGrid("ScoreRewardGrid");
                ScoreRewardGrid grid = scoreRewardGrid.AddComponent<ScoreRewardGrid>();
                grid.Data = trialRewardModel;
                NguiUtil.BringToTop(base.gameObject, scoreRewardGrid);
                scoreGrid.AddChild(grid.transform);
                rewardDic.Add(trialRewardModel.index, grid);
            }

            // Ungreys the reward button as soon as any tier is claimable after passing; this loop
            // never greys it again.
            if (trialRewardModel.state == 1 && GangProxy.Instance.TrialModel.isPassed)
            {
                NguiUtil.SetGrey(rewardBtn, false);
            }

            // The slider fills in equal segments per tier. Each tier already passed sets it to 1,
            // and the first tier whose score is at least the gang score sets it to score /
            // tierScore * position / tierCount. With tiers 100, 200 and 300 and a score of 150,
            // tier 100 sets 1, then tier 200 gives 150 / 200 * 2 / 3 = 0.5. A score above every
            // tier leaves it at 1.
            if (!isShowTemp)
            {
                if (trialRewardModel.score >= GangProxy.Instance.TrialModel.score)
                {
                    isShowTemp = true;
                    slider.value = (float)GangProxy.Instance.TrialModel.score / trialRewardModel.score * trialRewardModelIndex / trialRewardModelListTotal;
                }
                else
                {
                    slider.value = 1;
                }

                trialRewardModelIndex += 1;
            }
        }

        isFirstShow = false;
    }

    private void OnBackTrialReward(BaseEvent be)
    {
        // The event carries the claimed tier index; it is recorded as claimed, and that tier's
        // cell shows the item alert and moves to state 2.
        uint index = (uint)(be as GangEvent).Data;
        GangProxy.Instance.TrialModel.gettedIndexList.Add(index);
        rewardDic[index].UpdateState();

        // If any tier is still claimable the method returns without touching the button; otherwise
        // the button is greyed and disabled.
        bool canGetAllReward = true;

        foreach (KeyValuePair<uint, ScoreRewardGrid> de in rewardDic)
        {
            if (de.Value.Data.state == 1)
            {
                canGetAllReward = false;
                return;
            }
        }

        NguiUtil.SetGreyAndBoxCollider(rewardBtn, canGetAllReward);
    }

    private void GetNewAvatar(Avatar instance)
    {
        monsterAvatar = instance;
        // The avatar's collider is turned off so it takes no clicks, and the avatar is placed at a
        // fixed spot with depth 100.
        monsterAvatar.GetComponent<BoxCollider>().enabled = false;
        monsterAvatar.transform.localPosition = new Vector3(-16, 142, 0);
        monsterAvatar.Depth = 100;
    }

    private void ShowItemResoure(GameObject go)
    {
        ItemTips.Show(System.Convert.ToInt32(go.name), null);
    }

    private void ShowRulePanel(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_RULE_PANEL, 1u, false, false, true);
    }

    private void ShowRankPanel(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_RANKING_MAIN, RankMainPanel.TypeB.gonghui_sl);
        ModuleManager.SetAppModuleRenderQueue(ModuleEnum.UI_RANKING_MAIN, 4500);
    }

    private void ShowScorePanel(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_TRIAL_DISTRIBUTION_PANEL, contributionItemList);
        ModuleManager.SetAppModuleRenderQueue(ModuleEnum.UI_TRIAL_DISTRIBUTION_PANEL, 4500);
    }

    private void Challenge(GameObject go)
    {
        if (GangProxy.Instance.TrialModel == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }

        // The battle starts in OnHeroUpdate, once this hero list refresh reports back.
        isReqHeroList = true;
        HeroManager.UpdateList();
    }

    private void ReqGetAllReward(GameObject go)
    {
        if (GangProxy.Instance.TrialModel == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }
        else if (!GangProxy.Instance.TrialModel.isPassed)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("您未完成试炼，无法领取奖励！"), 1.5f);
            return;
        }

        // Sends one claim request per claimable tier; each reply arrives as BACK_TRIAL_REWARD. If
        // none is claimable, a message shows instead.
        bool canGetReward = false;

        foreach (KeyValuePair<uint, ScoreRewardGrid> de in rewardDic)
        {
            if (de.Value.Data.state == 1)
            {
                canGetReward = true;
                GangProxy.Instance.ReqGetTrialReward(de.Key);
                NguiUtil.SetGrey(rewardBtn, true);
            }
        }

        if (!canGetReward)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有可以领取的奖励！"), 1.5f);
        }
    }

    private void OnHeroUpdate(BaseEvent be)
    {
        if (!isReqHeroList)
        {
            return;
        }

        // Cleared before the battle starts, so a second update event does not start another.
        isReqHeroList = false;

        AIHeroInfo aIHeroInfo = Global.ActorHeroInfo.AIHeroInfo.Clone();
        // Builds one auto-fight group with a single team, both numbered 1, using the current
        // battle heroes against the dungeon group from fubenConf. The panel hides once the battle
        // is started.
        AIGroupInfo aiGroupInfo = new AIGroupInfo();
        aiGroupInfo.AutoFight = true;
        aiGroupInfo.TeamID = 1;
        aiGroupInfo.TeamIndex = 1;

        AITeamInfo aiTeamInfo = new AITeamInfo();
        aiTeamInfo.TeamID = 1;
        aiTeamInfo.SelectTeamID = 1;
        aiTeamInfo.SelectHeroIndex = 1;
        aiTeamInfo.Chakra = 0;
        aiTeamInfo.HeroList = HeroManager.GetBattleAIHeroInfoList();
        aiGroupInfo.TeamList.Add(aiTeamInfo);

        BattleAIManager.StartContinueBattle(aiGroupInfo, fubenConf.GroupInfo, fubenConf.ID, 11);
        Hide();
    }
}
