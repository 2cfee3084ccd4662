/*
 * Drives a guild page with three upgrade rows (guild, turntable and skill), each showing a level,
 * a requirement, a cost and an upgrade button. Setup binds the buttons and fixed captions once.
 * OnShow registers five server-message handlers and requests a level snapshot. The snapshot
 * handler stores it and requests guild money, and the money handler stores that and calls Refresh
 * to fill the rows. Button clicks check the snapshot and the player's GuildJob before sending an
 * upgrade request, a successful upgrade reply requests a new snapshot that restarts the same
 * chain, and OnHide hides the page and drops the handlers.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 门派详情-升级页面
/// </summary>
public class GuildInfoLevelupPage
{
    /// <summary>
    /// Multiplier for the skill learning cap shown in the skill row: the cap is the guild level,
    /// counted as 1 when it is 0, times this value.
    /// </summary>
    private const uint SKILL_LEVEL = 5;
    private Transform transform;
    /// <summary>
    /// Latest level snapshot from the server. It stays null until the first snapshot arrives, and
    /// the click handlers and Refresh show the network popup and stop while it is null.
    /// </summary>
    private Cmd_40639 cmd_40639 = null;
    /// <summary>
    /// Guild funds from the money reply. It stays 0 until that reply arrives, and Refresh compares
    /// it against each row's cost.
    /// </summary>
    private int guildMoney;

    public GuildInfoLevelupPage()
    {

    }

    /// <summary>
    /// Must run before OnShow and the other methods, since they all find their children through the
    /// transform stored here.
    /// </summary>
    public void Setup(Transform tran)
    {
        this.transform = tran;

        UIEventListener.Get(transform.Find("guild/levelupSprite").gameObject).onClick = this.OnGuildClick;
        UIEventListener.Get(transform.Find("turntable/levelupSprite").gameObject).onClick = this.OnTurntableClick;
        UIEventListener.Get(transform.Find("skill/levelupSprite").gameObject).onClick = this.OnSkillClick;

        transform.Find("UILabel_51").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升级");

        List<string> item = new List<string>();
        item.Add("guild");
        item.Add("turntable");
        item.Add("skill");

        List<string> list = item;
        // The bound of 3 matches the three row names above. Each row has the same child layout, so
        // one set of paths relative to the row name fills all three.
        for (int i = 0; i < 3; ++i)
        {
            string str = list[i];
            transform.Find(str + "/UILabel_43").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("说明") + "：";
            transform.Find(str + "/UILabel_44").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("条件") + "：";
            transform.Find(str + "/UILabel_45").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("消耗组织资金") + "：";
            transform.Find(str + "/levelupSprite/UILabel_47").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升级");
        }
    }

    public void OnShow()
    {
        this.transform.gameObject.SetActive(true);

        // Handlers are added on every show and removed in OnHide, so the page reacts to replies
        // only while it is visible.
        SocketManager.AddCmdListener(40639, OnCmd_40639);
        SocketManager.AddCmdListener(40625, OnCmd_40625);
        SocketManager.AddCmdListener(40623, OnCmd_40623);
        SocketManager.AddCmdListener(40641, OnCmd_40641);

        SocketManager.AddCmdListener(40638, OnCmd_40638);

        // Starts the refresh chain: the snapshot handler asks for money, and the money handler
        // calls Refresh.
        SocketManager.Send(40639, 0, 0, 0);
    }

    public void OnHide()
    {
        this.transform.gameObject.SetActive(false);

        // Mirrors the five registrations in OnShow, using the same handler methods.
        SocketManager.RemoveCmdListener(40639, OnCmd_40639);
        SocketManager.RemoveCmdListener(40625, OnCmd_40625);
        SocketManager.RemoveCmdListener(40623, OnCmd_40623);
        SocketManager.RemoveCmdListener(40641, OnCmd_40641);

        SocketManager.RemoveCmdListener(40638, OnCmd_40638);
    }

    private void OnGuildClick(GameObject obj)
    {
        if (cmd_40639 == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }
        // Only GuildJob values 3 and 2 may request upgrades. Any other value gets the refusal
        // popup without contacting the server, and the turntable and skill handlers repeat this
        // check.
        if (Global.ActorInfo.GuildJob == 3 || Global.ActorInfo.GuildJob == 2)
        {
            // A guild upgrade needs the turntable and skill levels to have both caught up with the
            // guild level. For example, guild 4, turntable 4 and skill 3 shows the popup, which
            // matches the condition Refresh uses to grey this button.
            if (cmd_40639.TurntableLevel >= cmd_40639.GuildLevel && cmd_40639.SkillLevel >= cmd_40639.GuildLevel)
            {
                SocketManager.Send(40624);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请先升级门派转盘和门派技能等级！"), 1.5f);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有掌门和长老才能升级！"), 1.5f);
        }
    }

    private void OnTurntableClick(GameObject obj)
    {
        if (cmd_40639 == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }
        if (Global.ActorInfo.GuildJob == 3 || Global.ActorInfo.GuildJob == 2)
        {
            // A turntable upgrade is sent only while the turntable level is below the guild level.
            // At equal levels the guild must rise first.
            if (cmd_40639.TurntableLevel < cmd_40639.GuildLevel)
            {
                SocketManager.Send(40622);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请先升级门派等级！"), 1.5f);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有掌门和长老才能升级！"), 1.5f);
        }
    }

    private void OnSkillClick(GameObject obj)
    {
        if (cmd_40639 == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }
        if (Global.ActorInfo.GuildJob == 3 || Global.ActorInfo.GuildJob == 2)
        {
            // Same rule as the turntable: the skill level must be below the guild level.
            if (cmd_40639.SkillLevel < cmd_40639.GuildLevel)
            {
                SocketManager.Send(40640);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请先升级门派等级！"), 1.5f);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有掌门和长老才能升级！"), 1.5f);
        }
    }

    private void OnCmd_40638(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;
        var cmd = new Cmd_40638(evt.Data);
        // The money reply follows a snapshot request in the chain, so Refresh here sees both the
        // current snapshot and the current funds.
        this.guildMoney = cmd.GuildMoney;
        Refresh();
    }

    private void OnCmd_40639(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;
        // Replaces the snapshot but does not redraw. The rows are drawn only when the money reply
        // reaches OnCmd_40638.
        cmd_40639 = new Cmd_40639(evt.Data);
        SocketManager.Send(40638, 0, 0, 0, 0, 0, 0);
    }

    /// <summary>
    /// Upgrade replies report failures. A successful upgrade requests a new snapshot, so the page
    /// shows fresh levels once that snapshot and the following money reply arrive.
    /// </summary>
    private void OnCmd_40625(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;
        var cmd = new Cmd_40625(evt.Data);

        if (cmd.Result != 0)
        {
            PopGetItem.ShowSimplePop(cmd.GetError(), 1.5f);
            return;
        }
        SocketManager.Send(40639, 0, 0, 0);
    }

    private void OnCmd_40623(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;
        var cmd = new Cmd_40623(evt.Data);

        // Same reply pattern as OnCmd_40625: a nonzero Result shows the server's error text and
        // stops, and zero requests a fresh snapshot.
        if (cmd.Result != 0)
        {
            PopGetItem.ShowSimplePop(cmd.GetError(), 1.5f);
            return;
        }
        SocketManager.Send(40639, 0, 0, 0);
    }

    private void OnCmd_40641(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;
        var cmd = new Cmd_40641(evt.Data);

        if (cmd.Result != 0)
        {
            PopGetItem.ShowSimplePop(cmd.GetError(), 1.5f);
            return;
        }
        SocketManager.Send(40639, 0, 0, 0);
    }

    /// <summary>
    /// Rebuilds all three rows from the snapshot and guildMoney. At its cap a row shows "none"
    /// texts. Otherwise it shows current/required money, the next level's effect and the
    /// guild-level requirement.
    /// </summary>
    private void Refresh()
    {
        if (cmd_40639 == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }

        //-- guild
        NguiUtil.SetGrey(this.transform.Find("guild/levelupSprite").gameObject, cmd_40639.GuildLevel == SingletonInstance<GuildXml>.Instance.GangMaxLevel || cmd_40639.TurntableLevel < cmd_40639.GuildLevel || cmd_40639.SkillLevel < cmd_40639.GuildLevel);

        //turntable
        NguiUtil.SetGrey(this.transform.Find("turntable/levelupSprite").gameObject, cmd_40639.TurntableLevel >= cmd_40639.GuildLevel);

        //skill
        NguiUtil.SetGrey(this.transform.Find("skill/levelupSprite").gameObject, cmd_40639.SkillLevel >= cmd_40639.GuildLevel);

        // The level-based grey states are set first. The money checks below can only grey a button
        // further, so running them before those calls would let the level results overwrite them.
        UILabel cond = CommonUtil.GetComponent<UILabel>(this.transform, "guild/conditionLabel");
        UILabel spend = CommonUtil.GetComponent<UILabel>(this.transform, "guild/spendLabel");
        UILabel intro = CommonUtil.GetComponent<UILabel>(this.transform, "guild/introLabel");
        CommonUtil.GetComponent<UILabel>(this.transform, "guild/levelLabel").text = LanguageXml.GetLanguage("门派等级 Lv") + cmd_40639.GuildLevel;

        if (cmd_40639.GuildLevel == SingletonInstance<GuildXml>.Instance.GangMaxLevel)
        {
            cond.text = LanguageXml.GetLanguage("无");
            spend.text = LanguageXml.GetLanguage("无");
            intro.text = LanguageXml.GetLanguage("门派等级已满");

        }
        else
        {
            // The cost is looked up by the current level, meaning the price of moving from that
            // level to the next.
            int spenVal = SingletonInstance<GuildXml>.Instance.GetGangLevelUpMoney(cmd_40639.GuildLevel);

            string str = guildMoney.ToString();

            if (guildMoney < spenVal)
            {
                // NGUI color markup: [ff0000] turns the money red and [-] ends the color. For
                // example, 300 funds against a cost of 500 shows "[ff0000]300[-]/500".
                str = "[ff0000]" + guildMoney + "[-]";
                NguiUtil.SetGrey(this.transform.Find("guild/levelupSprite").gameObject, true);
            }

            // The member cap is read for the next level, GuildLevel + 1, because the text
            // describes the state after upgrading.
            intro.text = LanguageXml.GetLanguage("升级后，成员上限为") + SingletonInstance<GuildXml>.Instance.GetMemberNum(cmd_40639.GuildLevel + 1) + LanguageXml.GetLanguage("人");
            cond.text = LanguageXml.GetLanguage("门派转盘，门派技能达到") + cmd_40639.GuildLevel + LanguageXml.GetLanguage("级");
            spend.text = str + "/" + spenVal;
        }

        cond = CommonUtil.GetComponent<UILabel>(this.transform, "turntable/conditionLabel");
        spend = CommonUtil.GetComponent<UILabel>(this.transform, "turntable/spendLabel");
        intro = CommonUtil.GetComponent<UILabel>(this.transform, "turntable/introLabel");
        CommonUtil.GetComponent<UILabel>(this.transform, "turntable/levelLabel").text = LanguageXml.GetLanguage("门派转盘 Lv") + cmd_40639.TurntableLevel;
        // The turntable cap comes from TurntableMaLevel, a different value from the GangMaxLevel
        // used by the guild row.
        if (cmd_40639.TurntableLevel == SingletonInstance<GuildXml>.Instance.TurntableMaLevel)
        {
            cond.text = LanguageXml.GetLanguage("无");
            spend.text = LanguageXml.GetLanguage("无");
            intro.text = LanguageXml.GetLanguage("转盘等级已满");
        }
        else
        {
            int spenVal = SingletonInstance<GuildXml>.Instance.GetTurentableLevelUpMoney(cmd_40639.TurntableLevel);

            string str = guildMoney.ToString();

            if (guildMoney < spenVal)
            {
                str = "[ff0000]" + guildMoney + "[-]";
                NguiUtil.SetGrey(this.transform.Find("turntable/levelupSprite").gameObject, true);
            }

            intro.text = LanguageXml.GetLanguage("升级后，转动上限为") + SingletonInstance<GuildXml>.Instance.GetTurentableLevelUpCount(cmd_40639.TurntableLevel + 1) + LanguageXml.GetLanguage("次");
            // Shows min(guild, turntable) + 1. Guild 3 with turntable 2 gives 3, and guild 2 with
            // turntable 2 gives 3.
            cond.text = LanguageXml.GetLanguage("门派等级达到") + (cmd_40639.GuildLevel > cmd_40639.TurntableLevel ? cmd_40639.TurntableLevel + 1 : cmd_40639.GuildLevel + 1) + LanguageXml.GetLanguage("级");
            spend.text = str + "/" + spenVal;
        }

        cond = CommonUtil.GetComponent<UILabel>(this.transform, "skill/conditionLabel");
        spend = CommonUtil.GetComponent<UILabel>(this.transform, "skill/spendLabel");
        intro = CommonUtil.GetComponent<UILabel>(this.transform, "skill/introLabel");

        CommonUtil.GetComponent<UILabel>(this.transform, "skill/levelLabel").text = LanguageXml.GetLanguage("门派技能 Lv") + cmd_40639.SkillLevel;

        if (cmd_40639.SkillLevel == SingletonInstance<GuildXml>.Instance.GangMaxLevel)
        {
            cond.text = LanguageXml.GetLanguage("无");
            spend.text = LanguageXml.GetLanguage("无");
            intro.text = LanguageXml.GetLanguage("技能等级已满");
        }
        else
        {
            int spenVal = SingletonInstance<GuildXml>.Instance.GetSkillLevelUpMoney(cmd_40639.SkillLevel);

            string str = guildMoney.ToString();

            if (guildMoney < spenVal)
            {
                str = "[ff0000]" + guildMoney + "[-]";
                NguiUtil.SetGrey(this.transform.Find("skill/levelupSprite").gameObject, true);
            }

            // Uses the current guild level, not the next one. Guild level 0 shows 1 × 5 = 5, and
            // guild level 4 shows 20.
            intro.text = LanguageXml.GetLanguage("升级后，技能等级学习上限为") + (((cmd_40639.GuildLevel == 0 ? 1 : cmd_40639.GuildLevel)) * GuildInfoLevelupPage.SKILL_LEVEL) + LanguageXml.GetLanguage("级");
            // Same min-plus-one rule as the turntable row: guild 5 with skill 3 gives 4.
            cond.text = LanguageXml.GetLanguage("门派等级达到") + (cmd_40639.GuildLevel > cmd_40639.SkillLevel ? cmd_40639.SkillLevel + 1 : cmd_40639.GuildLevel + 1) + LanguageXml.GetLanguage("级");
            spend.text = str + "/" + spenVal;
        }
    }
}
