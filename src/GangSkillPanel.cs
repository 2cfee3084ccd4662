/*
 * Lists guild skills and manages their shared learning cooldown. OnShow builds one GangSkillGrid
 * per GuildXml.SkillPropMaxLvlList entry at level 0, keyed by prop index, then subscribes to
 * GangSkillManager events and calls Setup. The skill-info reply overwrites those grids with real
 * levels, shows the current contribution, and starts a 1-second countdown when cd_left is above 0.
 * The countdown decrements the manager's cd_left in place and keeps the price in an open
 * clear-cooldown Alert up to date; a successful clear reply zeroes cd_left and stops the
 * countdown. OnHide destroys the grids, stops the timer, disposes the manager and opens guild
 * info.
 */
using System;
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

public class GangSkillPanel : AppModule
{
    /// <summary>
    /// 4 hours, which is 14400 seconds. A cd_left at or above this value marks the cooldown as
    /// full: grids are drawn with isCdFull set and the countdown text turns red.
    /// </summary>
    private const uint MAX_CD_TIME = 4 * 60 * 60;

    private UILabel cdTimeTxt;
    private UILabel stduyMaxLvTxt;
    private UILabel curContributeTxt;
    private GameObject clearCdBtnGO;
    /// <summary>
    /// Holds the Alert instance that OnClickClearCd's callback hands back. UpdateTime uses it to
    /// refresh the price and CancleClick uses it to restore the background alpha; it stays unset
    /// until a clear prompt has been shown.
    /// </summary>
    private Alert alert;

    /// <summary>
    /// Keyed by prop_index, so the server's skill info can be matched to the grid made from the
    /// config entry.
    /// </summary>
    private Dictionary<uint, GangSkillGrid> skillGridDic;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(this.transform,
                                    Hide,
                                    null);
        this.cdTimeTxt = this.transform.Find("cdTimeTxt").gameObject.GetComponent<UILabel>();
        this.stduyMaxLvTxt = this.transform.Find("stduyMaxLvTxt").gameObject.GetComponent<UILabel>();
        this.curContributeTxt = this.transform.Find("curContributeTxt").gameObject.GetComponent<UILabel>();
        this.clearCdBtnGO = this.transform.Find("clearCdBtn").gameObject;
        UIEventListener.Get(this.clearCdBtnGO).onClick = this.OnClickClearCd;

        this.transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派技能");
        this.transform.Find("UILabel_12").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("学习等级上限：");
        this.transform.Find("UILabel_13").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前门派贡献：");


        this.transform.Find("UILabel_16").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派技能可提升所有上阵侠客属性");
        this.transform.Find("UILabel_17").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("退出门派已学的门派技能会暂时失效，加入门派后再生效。当已学技能等级高于门派上限时，超出等级技能效果失败。");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        UIScrollView listPanel = this.transform.Find("list/listPanel").gameObject.GetComponent<UIScrollView>();
        UIGrid skillGrid = this.transform.Find("list/listPanel/listGrid").gameObject.GetComponent<UIGrid>();

        // A fresh dictionary is built on each show; OnHide destroys these grids and clears the
        // dictionary.
        this.skillGridDic = new Dictionary<uint, GangSkillGrid>();

        foreach (KeyValuePair<uint, int> item in SingletonInstance<GuildXml>.Instance.SkillPropMaxLvlList)
        {
            stGuildSkillInfo skillInfo = new stGuildSkillInfo();
            skillInfo.prop_index = item.Key;
            skillInfo.prop_level = 0;

            GangSkillGrid gangSkillGrid = GangSkillGrid.GetGangSkillGrid();
            // Each skill first shows as level 0 with no full cooldown until the server's skill
            // info arrives.
            gangSkillGrid.OnShow(skillInfo, false);
            skillGrid.AddChild(gangSkillGrid.transform);
            // With UIDragScrollView attached, dragging on a row scrolls listPanel.
            gangSkillGrid.gameObject.AddComponent<UIDragScrollView>();
            gangSkillGrid.gameObject.GetComponent<UIDragScrollView>().scrollView = listPanel;
            this.skillGridDic.Add(item.Key, gangSkillGrid);
        }
        // The scroll view and grid are laid out only after all rows are added.
        listPanel.ResetPosition();
        skillGrid.Reposition();

        this.stduyMaxLvTxt.text = data.ToString();

        GangSkillManager.Instance.AddEventListener(GangSkillManager.RET_SKILL_INFO_SC, OnRetSkillInfoSc);
        GangSkillManager.Instance.AddEventListener(GangSkillManager.RET_CLEAR_CD_RESULT, OnRetClearCdResult);
        GangSkillManager.Instance.Setup();
        base.OnShow();
    }

    protected override void OnHide()
    {
        foreach (KeyValuePair<uint, GangSkillGrid> kv in this.skillGridDic)
        {
            UnityEngine.Object.Destroy(kv.Value.gameObject);
        }
        this.skillGridDic.Clear();

        this.ClearTime();
        GangSkillManager.Instance.Dispose();
        GangSkillManager.Instance.RemoveEventListener(GangSkillManager.RET_SKILL_INFO_SC, OnRetSkillInfoSc);
        GangSkillManager.Instance.RemoveEventListener(GangSkillManager.RET_CLEAR_CD_RESULT, OnRetClearCdResult);
        // Every hide, including the close button, returns to the guild info module.
        ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, 1, true, false, true);
        base.OnHide();
    }

    private void OnRetSkillInfoSc(BaseEvent be)
    {
        // Evaluated once, so every grid in this refresh uses the same full-cooldown state.
        bool isCdFull = GangSkillManager.Instance.StGuildSkillInfoSC.cd_left >= MAX_CD_TIME;
        foreach (stGuildSkillInfo skillInfo in GangSkillManager.Instance.StGuildSkillInfoSC.skillinfo)
        {
            // Every prop_index in the reply must be a key from SkillPropMaxLvlList; otherwise the
            // dictionary indexer throws.
            GangSkillGrid gangSkillGrid = this.skillGridDic[skillInfo.prop_index];
            gangSkillGrid.OnShow(skillInfo, isCdFull);
            this.skillGridDic[skillInfo.prop_index] = gangSkillGrid;
        }
        // This second pass redraws every grid, including skills the reply did not list, from its
        // stored info, so isCdFull reaches all rows.
        foreach (KeyValuePair<uint, GangSkillGrid> kv in this.skillGridDic)
        {
            kv.Value.OnShow(kv.Value.StGuildSkillInfo, isCdFull);
        }

        if (GangSkillManager.Instance.StGuildSkillInfoSC.cd_left > 0)
        {
            this.cdTimeTxt.gameObject.SetActive(true);
            this.clearCdBtnGO.SetActive(true);
            // One immediate call shows the time now instead of after the first 1-second tick.
            this.UpdateTime();
            SetInterval.Start(this.UpdateTime, 1f, true);
        }
        else
        {
            this.cdTimeTxt.gameObject.SetActive(false);
            this.clearCdBtnGO.SetActive(false);
        }
        
        this.curContributeTxt.text = GangSkillManager.Instance.StGuildSkillInfoSC.cur_gx.ToString();
    }

    private void OnRetClearCdResult(BaseEvent be)
    {
        // A ClearCdResult of 0 is handled as success: the local cd_left is zeroed, the countdown
        // stops, and all grids are redrawn without the full-cooldown state.
        if (GangSkillManager.Instance.ClearCdResult == 0)
        {
            GangSkillManager.Instance.StGuildSkillInfoSC.cd_left = 0;
            this.ClearTime();
            foreach (KeyValuePair<uint, GangSkillGrid> kv in this.skillGridDic)
            {
                kv.Value.OnShow(kv.Value.StGuildSkillInfo, false);
            }
        }
    }

    private void UpdateTime()
    {
        // The time is formatted before cd_left is decremented, so the text shows the value at the
        // start of this tick.
        string timeStr = LanguageXml.GetLanguage("学习冷却中：") + StringUtil.WatchFormat(GangSkillManager.Instance.StGuildSkillInfoSC.cd_left, true);
        if (GangSkillManager.Instance.StGuildSkillInfoSC.cd_left >= MAX_CD_TIME)
        {
            // NGUI colour tags: [ff0000] starts red text and [-] ends it.
            timeStr = "[ff0000]" + timeStr + "[-]";
        }
        this.cdTimeTxt.text = timeStr;
        // Counting down the manager's own field keeps OnClickClearCd's price in step with the
        // display; for example, 61 is shown, then becomes 60.
        --GangSkillManager.Instance.StGuildSkillInfoSC.cd_left;
        if (alert)
        {
            // The price is one per started minute, ceil(cd_left / 60); for example, 125 seconds
            // gives 3 and 60 gives 1.
            alert.UpdateMsg(LanguageXml.GetLanguage("是否花费") + Math.Ceiling((double)((float)GangSkillManager.Instance.StGuildSkillInfoSC.cd_left/60)) + LanguageXml.GetLanguage("元宝清除冷却时间？"));
        }
        
        // At zero, any open prompt is hidden and ClearTime hides the text and button and stops
        // this interval.
        if (GangSkillManager.Instance.StGuildSkillInfoSC.cd_left == 0)
        {
            if (alert)
            {
                alert.Hide();
            }   
            this.ClearTime();
        }
    }

    /// <summary>
    /// Called from OnHide, after a successful clear and when the countdown reaches zero.
    /// </summary>
    private void ClearTime()
    {
        this.cdTimeTxt.gameObject.SetActive(false);
        this.clearCdBtnGO.SetActive(false);
        SetInterval.Clear(UpdateTime);
    }

    private void OnClickClearCd(UnityEngine.GameObject go)
    {
        if (GangSkillManager.Instance.StGuildSkillInfoSC == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }

        // Uses the same per-minute price as UpdateTime; for example, 3601 seconds costs 61.
        double diamnd = Math.Ceiling((double)((float)GangSkillManager.Instance.StGuildSkillInfoSC.cd_left / 60));
        // When the cost exceeds the player's Diamand balance, a recharge prompt wired to
        // PayManager.Pay appears instead.
        if (Global.ActorInfo.Diamand < diamnd) {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }else{
        // The last callback captures the Alert and dims its background to 0.2; OkClick and
        // CancleClick both set it back to 1.
        Alert.Show(LanguageXml.GetLanguage("是否花费") + diamnd + LanguageXml.GetLanguage("元宝清除冷却时间？"), OkClick, CancleClick, string.Empty, string.Empty, string.Empty, false, false, null, false, (Alert at) =>
        {
            alert = at;
            alert.SetAlertBgAlpha(0.2f);
        });
        }
    }

    private void OkClick()
    {
        // The clear request is sent, then the shared cancel path restores the background alpha.
        GangSkillManager.Instance.ReqClearCdTime();
        CancleClick();
    }

    private void CancleClick()
    {
        alert.SetAlertBgAlpha(1f);
    }
}
