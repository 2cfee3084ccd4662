/*
 * Drives the guild-battle page: OnAwake finds the panels, labels and buttons, wires them to
 * FactionBattleManager requests and fills the fixed texts, and OnShow passes the server status
 * message held in the module's data to SingUp. SingUp chooses the visible phase panel through
 * SetGameState, fills its labels, greys join buttons and records the join state on
 * FactionBattleManager. A one-second interval runs UpdateRemainingTime, which counts down the
 * shared Time field and writes it to the current phase's label until it reaches zero or the page
 * is hidden. ShowInterface switches between the tab pages and creates the rematch and final pages
 * the first time they are needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class FactionSignUp : AppModule
{
    Transform singUpAll;                                   //报名界面
    FactionScoreRank scoreRank;                            //报名排行版
    FactionTag factionTag;
    Transform signUp;
    Transform preliminaries;                              //预选赛剩余时间
    Transform intermediary;                               //中期赛剩余时间
    Transform finals;                                     //决赛剩余时间
    Transform bouns;
    Transform signUpkuang;
    FactionCheer cheer;
    Transform signRule;
    UILabel signOn_LabelTime;                              //报名时间
    UILabel preliminaries_Time;                            //预练赛时间
    UILabel intermediary_Time;                             //中期赛时间
    UILabel finalsTime;                                    //决赛时间
    UILabel preliminaries_Count;                           //预选赛报名
    UILabel intermediary_Count;                            //中期赛报名
    UILabel finals_Count;                                  //决赛报名人数
    UILabel signonCount;                                   //报名人数
    UILabel label_SignOn;

    UILabel tripsPreliminaries;                            //预选赛开场时间
    UILabel tripsIntermediary;                             //中期赛开场时间
    UILabel tripsFinals;                                   //决赛开场时间
    UILabel singupKaiChang;                                //报名开场时间                                 
    UILabel preliminariesKaiChang;
    UILabel intermediaryKaiChang;
    UILabel finalsKaiChang;
    private Dictionary<FactionBounsEnum,List<ItemInfo>> bounsDict = new Dictionary<FactionBounsEnum, List<ItemInfo>>();              //奖励
    /// <summary>
    /// Seconds left on the countdown. SingUp loads it from left_time, and UpdateRemainingTime
    /// lowers it by one per tick and stops at zero.
    /// </summary>
    private float Time;
    /// <summary>
    /// The phase panel now showing (sign-up, preliminaries, rematch or finals). SetGameState swaps
    /// it, and UpdateCheer hides it when the cheer panel takes its place. It is null until SingUp
    /// first picks a panel.
    /// </summary>
    private GameObject currentState;
    /// <summary>
    /// Created by ShowInterface on first use and reused after that. It is null until then, which is
    /// why the Hide helpers check for null.
    /// </summary>
    private GangRematchWarPage rematchWarPage;
    private GangFinalWarPage finalWarPage;
    protected override void OnAwake()
    {
        // Stores this instance in a static field of FactionBattleManager, so code outside this
        // class has a handle on the live page.
        FactionBattleManager.signUp = this;
        singUpAll = transform.Find("SingUp");
        signUp = transform.Find("SingUp/SignUp");
        bouns = transform.Find("SingUp/bg/signUpkuang/Bouns");
        preliminaries = transform.Find("SingUp/Preliminaries");
        intermediary = transform.Find("SingUp/intermediary");
        // Child paths must match exactly; Transform.Find returns null for a path that does not
        // exist.
        cheer = new FactionCheer(transform.Find("SingUp/cheer"));
        finals = transform.Find("SingUp/Finals");
        signRule = transform.Find("SignUpRule");
        signUpkuang = transform.Find("SingUp/bg/signUpkuang");
        // The rules panel starts hidden; only the rules tab turns it on.
        signRule.gameObject.SetActive(false);
        factionTag = new FactionTag(transform.Find("tag"));
        scoreRank = new FactionScoreRank(transform.Find("ScoreRank"));
        label_SignOn = CommonUtil.GetComponent<UILabel>(transform, "SingUp/SignUp/button/Faction_SignUpJoin/UILabel_5");
        signOn_LabelTime = CommonUtil.GetComponent<UILabel>(transform, "SingUp/SignUp/Rule_SignUp/UILabel_Time");
        preliminaries_Time = CommonUtil.GetComponent<UILabel>(transform, "SingUp/Preliminaries/Rule_Preliminaries/UILabel_Time");
        intermediary_Time = CommonUtil.GetComponent<UILabel>(transform, "SingUp/intermediary/Rule_intermediary/UILabel_Time");
        finalsTime = CommonUtil.GetComponent<UILabel>(transform, "SingUp/Finals/Rule_Finals/UILabel_Time");
        signonCount = CommonUtil.GetComponent<UILabel>(transform, "SingUp/SignUp/Rule_SignUp/UILabel_0");
        preliminaries_Count = CommonUtil.GetComponent<UILabel>(transform, "SingUp/Preliminaries/Rule_Preliminaries/UILabel_0");
        intermediary_Count = CommonUtil.GetComponent<UILabel>(transform, "SingUp/intermediary/Rule_intermediary/UILabel_0");
        finals_Count = CommonUtil.GetComponent<UILabel>(transform, "SingUp/Finals/Rule_Finals/UILabel_0");
        singupKaiChang = CommonUtil.GetComponent<UILabel>(transform, "SingUp/SignUp/Rule_SignUp/UILabel_kaichang");
        preliminariesKaiChang = CommonUtil.GetComponent<UILabel>(transform, "SingUp/Preliminaries/Rule_Preliminaries/UILabel_KaiChang");
        intermediaryKaiChang = CommonUtil.GetComponent<UILabel>(transform, "SingUp/intermediary/Rule_intermediary/UILabel_kaichang");
        finalsKaiChang = CommonUtil.GetComponent<UILabel>(transform, "SingUp/Finals/Rule_Finals/UILabel_kaichang");

        // The three phase join buttons share one handler, while the sign-up and cheer buttons each
        // have their own request.
        UIEventListener.Get(transform.Find("SingUp/SignUp/button/Faction_SignUpJoin").gameObject).onClick = FactionBattleManager.Instance.stReqGBReg_CS;
        UIEventListener.Get(transform.Find("SingUp/intermediary/button_Join").gameObject).onClick = FactionBattleManager.Instance.stRetGBPreEnter_CS;
        UIEventListener.Get(transform.Find("SingUp/Finals/button_Join").gameObject).onClick = FactionBattleManager.Instance.stRetGBPreEnter_CS;
        UIEventListener.Get(transform.Find("SingUp/Preliminaries/button_Join").gameObject).onClick = FactionBattleManager.Instance.stRetGBPreEnter_CS;
        UIEventListener.Get(transform.Find("SingUp/cheer/button_cheer").gameObject).onClick = FactionBattleManager.Instance.stReqGBCheer_CS;
        // The phase tabs: sign-up and rules show their page here, the others ask the server, whose answer shows it.
        UIEventListener.Get(transform.Find("tag/tagButton_0").gameObject).onClick = delegate { ShowInterface(FactionType.SINGUP); };
        UIEventListener.Get(transform.Find("tag/tagButton_1").gameObject).onClick = FactionBattleManager.Instance.stReqGBPreRank_CS;
        UIEventListener.Get(transform.Find("tag/tagButton_2").gameObject).onClick = FactionBattleManager.Instance.stReqGBRepeat_CS;
        UIEventListener.Get(transform.Find("tag/tagButton_3").gameObject).onClick = FactionBattleManager.Instance.stRetGBFinal_CS;
        UIEventListener.Get(transform.Find("tag/tagButton_4").gameObject).onClick = delegate { ShowInterface(FactionType.RULE); };
        isStopTracking = true;

        CloseButton.AddCloseButton(transform, Hide);
        // Every fixed caption goes through LanguageXml.GetLanguage, with the Chinese text as the
        // lookup argument.
        preliminariesKaiChang.text = LanguageXml.GetLanguage("剩余时间");
        transform.Find("tag/tagButton_0/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("报名");
        transform.Find("tag/tagButton_1/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("预赛");
        transform.Find("tag/tagButton_2/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("复赛");
        transform.Find("tag/tagButton_3/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("决赛");
        transform.Find("tag/tagButton_4/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("规则说明");
        transform.Find("SingUp/bg/UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战");
        transform.Find("SingUp/bg/signUpkuang/Bouns/UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派礼包");
        transform.Find("SingUp/SignUp/Rule_SignUp/UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战即将开始,请尽快报名！");
        transform.Find("SingUp/SignUp/Rule_SignUp/UILabel_kaichang").GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余时间");
        transform.Find("SingUp/Finals/Rule_Finals/UILabel_kaichang").GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余时间");
        transform.Find("SingUp/Finals/Rule_Finals/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("提示：助威可获得400门派币和25门派贡献; 参与人员无法助威");
        transform.Find("SingUp/Finals/bouns_Finals/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战前8强可得门派礼包");
        transform.Find("SingUp/intermediary/Rule_intermediary/UILabel_kaichang").GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余时间");
        transform.Find("SingUp/intermediary/Rule_intermediary/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("提示：助威可获得400门派币和25门派贡献;参与人员无法助威");
        transform.Find("SingUp/intermediary/bouns_intermediary/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战前8强可得门派礼包");
        transform.Find("SingUp/SignUp/bouns_Sign/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战前8强可得门派礼包");
        transform.Find("SingUp/cheer/UILabel_Info").GetComponent<UILabel>().text = LanguageXml.GetLanguage("提示: 助威可得400门派币和25门派贡献");
        transform.Find("SingUp/cheer/button_cheer/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("助 威");
        transform.Find("SingUp/cheer/labelInfo/UILabel_title1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("已经开始");
        transform.Find("SingUp/cheer/labelInfo/UILabel_title2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("请为勇士们助威吧！");
        transform.Find("SingUp/Preliminaries/Rule_Preliminaries/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("提示：助威可获得400门派币和25门派贡献; 参与人员无法助威");
        transform.Find("SingUp/Preliminaries/bouns_Preliminaries/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战前8强可得门派礼包");
        transform.Find("SignUpRule/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("规则说明");
        // The rules text is built from five blocks, each translated separately and then joined, so
        // each block is looked up as a whole.
        transform.Find("SignUpRule/scroll/grid/UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("[fff799]报名规则[ffffff]" +
            "\n1.报名时间周一0:00~周二20:00" +
            "\n2.必须是门派掌门和长老才能报名" +
            "\n3.门派三日活跃度>=200" +
            "\n\n[fff799]门派战赛程[ffffff]" +
            "\n1.门派战由预赛，复赛和决赛组成" +
            "\n2.预赛有2轮对战，每轮对战根据门派战况获得积分，2轮积分累积排前16名的门派获得复赛资格" +
            "\n3.复赛采用淘汰制，对战中失败的门派不能进入下一轮对战，复赛决出前4强即结束，最多2轮对战" +
            "\n4.决赛对战2轮，获胜者决出第一、第二名；失败者决出第三、第四名，最多2轮对战\n\n") + 
             LanguageXml.GetLanguage("[fff799]门派战单场对战规则[ffffff]" +
            "\n1.门派战开始前10分钟可以任意进出战场，期间门派掌门或长老可调整战场所有作战人员的位置" +
            "\n2.对战开始至对战结束，这期间不能再进入战场【除战场中掉线可进入，主动退出不可再次进入】" +
            "\n3.对抗门派只能对同一战场的敌人进行对战，在战场上，玩家可自由选择敌人进行攻击" +
            "\n4.在战场上的玩家初始拥有100士气，失败一次，扣除25士气，当士气为0时，该玩家将会被请出战场" +
            "\n5.战场总积分根据该组别参战人数计算，即总积分=人数*100底分，参战人数越多，则总分越高，每成功击杀敌人一次，则敌方总积分扣除25分。" +
            "\n6.战场上一方总分数扣完或活动时间结束时，总积分低的一方为负；如积分相同则为平局\n\n") +
            LanguageXml.GetLanguage("[fff799]门派战获胜条件[ffffff]" +
            "\n1.将同一战场中地方成员全部击败则该战场获胜，若该战场敌人没有人参战，也直接获胜，获胜后将得到该战场对应的积分" +
            "\n2.战斗结束时某战场双方未决出胜负，则双方都不能获得该战场积分" +
            "\n3.比赛结束时，看双方门派最后获得积分累加值，累加值高的获胜；若积分累加值一样，攻克战场数量多的一方获胜" +
            "\n4.获胜门派将有额外的30积分加成，将更有利于其进入决赛\n\n") +
            LanguageXml.GetLanguage("[fff799]门派战奖励注意事项[ffffff]" +
            "\n1.决赛后前8强门派将获得门派奖励，奖励的礼包由掌门进行分配，礼包必须在下次门派战报名结束前分配完毕，否则将会消失" +
            "\n2.门派战战斗开始时在战场中即可获得奖励，10分钟布阵期间进入战场但是在战斗开始时退出不能获得奖励。门派落单直接获胜的话，也需要战斗开始时有成员在战场中才能获得奖励\n\n") +
            LanguageXml.GetLanguage("[fff799]加油助威[ffffff]" +
            "\n1.加油助威可获得一定的门派功勋和贡献奖励，标准：本门派参战获胜玩家奖励的25%" +
            "\n2.若门派有匹配到对手，则没有参与战斗的门派成员可以在战斗开始至本门派战斗结束期间进行加油助威；若门派轮空，则没有参与战斗的门派成员可以在战斗开始至本轮所有门派战斗结束期间进行加油助威。");
        // Sets the sign-up reward grid's local position once at start-up. ShowBouns later fills
        // this same grid for states 0 and 4.
        transform.Find("SingUp/SignUp/bouns_Sign/grid_Item").localPosition = new Vector3(320f,150f);
    }

    /// <summary>
    /// Each time the page opens, it is reset to a neutral state: every phase panel and the cheer
    /// panel are hidden and the reward frame is shown. This lets SingUp turn on only the panel that
    /// fits the message.
    /// </summary>
    protected override void OnShow()
    {   //每次UI打开的时候
        signRule.gameObject.SetActive(false);
        preliminaries.gameObject.SetActive(false);
        intermediary.gameObject.SetActive(false);
        finals.gameObject.SetActive(false);
        cheer.Hide();
        signUp.gameObject.SetActive(false);
        signUpkuang.gameObject.SetActive(true);
        // The module's data must be a stRetGuildBattle_SC; any other type makes this cast throw.
        ProtoMsg.stRetGuildBattle_SC msg = (ProtoMsg.stRetGuildBattle_SC)data;
        SingUp(msg);
    }

    /// <summary>
    /// Hides the pages and the ranking before base.OnHide runs.
    /// </summary>
    protected override void OnHide()
    {   //界面关闭的时候处理
        HideRematchPage();                          //隐藏门派战报名重赛布防
        HideFinalPage();                            //隐藏门派战报名决赛布防
        if (scoreRank != null)                      //门派战的分数排行
        {
            scoreRank.Hide();
        }
        // Stops the one-second countdown so UpdateRemainingTime does not keep writing to the
        // labels of a hidden page.
        SetInterval.Clear(UpdateRemainingTime);

        base.OnHide();
    }

    /// <summary>
    /// Everything is hidden first, then the case for the chosen tab turns on one page. A type not
    /// listed here leaves all pages hidden but still updates the tag. data is only passed on to the
    /// score ranking.
    /// </summary>
    public void ShowInterface(FactionType type, System.Object data = null)
    {   //显示对应的UI界面
        if (scoreRank != null)                      //门派战的分数排行
        {
            scoreRank.Hide();
        }
        
        singUpAll.gameObject.SetActive(false);
        signRule.gameObject.SetActive(false);
        HideRematchPage();
        HideFinalPage();

        switch (type)
        {
            case FactionType.SINGUP:
                singUpAll.gameObject.SetActive(true);
                break;
            case FactionType.PRELIMINARIES:
                scoreRank.Show(data);
                break;
            case FactionType.INTERMEDIARY:
                // The rematch and final pages are built from this transform on first request and
                // kept for later opens.
                if (rematchWarPage ==null)
                {
                    rematchWarPage = new GangRematchWarPage(transform);
                }
                rematchWarPage.Show();
                break;
            case FactionType.FINALS:
                if (finalWarPage == null)
                {
                    finalWarPage = new GangFinalWarPage(transform);
                }
                finalWarPage.Show();
                break;
            case FactionType.RULE:
                signRule.gameObject.SetActive(true);
                break;
        }
        // The tag strip is updated for every type, including the ones handled by the switch.
        factionTag.UpdateTag(type);         //更新状态
    }

    private void SetCurrentState(bool isTrue)
    {   //设置状态
        if (currentState != null)
        {
            currentState.gameObject.SetActive(isTrue);
        }
    }


    /// <summary>
    /// Turns one server status message into page state. If open_ui is 4, it goes straight to the
    /// finals request. Otherwise, an unregistered guild outside state 0 gets a closed sign-up page.
    /// In all other cases the panel for msg.state is filled, cheering is applied and
    /// TaoTaiJoinState is set.
    /// </summary>
    public void SingUp(ProtoMsg.stRetGuildBattle_SC msg)
    {
        // IsBouns is reset on every message and set again only when open_ui is 5.
        FactionBattleManager.IsBouns = false;
        // With open_ui 4, no panel is filled here. A loading alert is shown, the finals tag is
        // marked and greyed from the message, and the finals data is requested.
        if (msg.open_ui == 4u)
        {
            LoadingAlert.ShowAlarm(string.Empty, true, 0, true);
            factionTag.UpdateTag(FactionType.FINALS);
            factionTag.SetGrey(msg);
            FactionBattleManager.Instance.stRetGBFinal_CS(this.gameObject);
            return;
        }

        if (msg.open_ui == 5u) FactionBattleManager.IsBouns = true;
        // When reg is 0 and state is nonzero, the sign-up panel shows the next-week text with no
        // countdown. TaoTaiJoinState becomes 2, and the method returns before the cheer logic and
        // the state switch run.
        if (msg.reg == 0 && msg.state != 0)
        {
            ShowInterface(FactionType.SINGUP);
            FactionBattleManager.TaoTaiJoinState = 2;
            // SingOnLabel(false) un-greys the sign-up button and JoinButtonGrey(0) below greys it
            // again, so the order of these two calls decides how the button finally looks.
            SingOnLabel(false);
            ShowBouns(0);
            signOn_LabelTime.text = string.Empty;
            singupKaiChang.text = string.Empty;
            signonCount.text = LanguageXml.GetLanguage("门派战将于下周一开启报名，请尽快提升实力！");
            SetGameState(signUp.gameObject);
            factionTag.SetGrey(msg);
            JoinButtonGrey(0);
            return;
        }
        ShowInterface(FactionType.SINGUP);
        factionTag.SetGrey(msg);
        // A reg of 1 shows the button as already signed up; any other value shows the open sign-up
        // button.
        bool isTrue = msg.reg == 1 ? true : false;
        SingOnLabel(isTrue);
        ShowBouns(msg.state);
        switch (msg.state)
        {
            case 0:             //报名
                // Above 72000 seconds, no countdown runs and fixed texts are shown instead. At or
                // below that value, Time takes left_time and the one-second interval starts.
                if (msg.left_time > 72000)
                {
                    signOn_LabelTime.text = string.Empty;
                    singupKaiChang.text = LanguageXml.GetLanguage("掌门与长老可报名");
                    signonCount.text = LanguageXml.GetLanguage("门派战将在周二20:00开启，请尽快报名");                
                }
                else
                {
                    Time = msg.left_time;
                    SetInterval.Start(UpdateRemainingTime, 1f, true);
                }
                SetGameState(signUp.gameObject);
                break;
            // State 4 shows the sign-up panel with the next-week text and no countdown, clearing
            // both time labels.
            case 4:             //没有报名
                signOn_LabelTime.text = string.Empty;
                singupKaiChang.text = string.Empty;        
                signonCount.text = LanguageXml.GetLanguage("门派战将于下周一开启报名，请尽快提升实力！");
                SetGameState(signUp.gameObject);
                break;
            case 1:             //预赛
                // In each match phase, battle_state 0 to 2 start the countdown with their own
                // round text. A battle_state of 3 clears the time label and shows the closing text
                // with no countdown. Any other value leaves the labels unchanged but still shows
                // the panel.
                if (msg.battle_state == 0)
                {
                    Time = msg.left_time;
                    SetInterval.Start(UpdateRemainingTime, 1f, true);
                    preliminaries_Count.text = LanguageXml.GetLanguage("预选赛第") + GetString(msg.round) + LanguageXml.GetLanguage("轮即将开始,请尽快加入");
                }
                else if (msg.battle_state == 1)
                {
                    preliminaries_Count.text = LanguageXml.GetLanguage("预选赛第") + GetString(msg.round) + LanguageXml.GetLanguage("轮正在进行中");
                    Time = msg.left_time;
                    SetInterval.Start(UpdateRemainingTime, 1f, true);
                }
                else if (msg.battle_state == 2)
                {
                    preliminaries_Count.text = LanguageXml.GetLanguage("本轮门派战已结束,下轮即将开启");
                    Time = msg.left_time;
                    SetInterval.Start(UpdateRemainingTime, 1f, true);
                }
                else if (msg.battle_state == 3)
                {
                    preliminaries_Time.text = string.Empty;
                    preliminaries_Count.text = LanguageXml.GetLanguage("预选赛已全部结束");
                    preliminariesKaiChang.text = LanguageXml.GetLanguage("复赛周四20:00开启");
                }
                SetGameState(preliminaries.gameObject);
                break;
            // Same pattern as the preliminaries, writing to the rematch labels.
            case 2:             //复赛
                if (msg.battle_state == 0)
                {
                    Time = msg.left_time;
                    SetInterval.Start(UpdateRemainingTime, 1f, true);
                    intermediary_Count.text = LanguageXml.GetLanguage("复赛第") + GetString(msg.round) + LanguageXml.GetLanguage("轮即将开始,请尽快加入");
                }
                else if (msg.battle_state == 1)
                {
                    intermediary_Count.text = LanguageXml.GetLanguage("复赛第") + GetString(msg.round) + LanguageXml.GetLanguage("轮正在进行中");
                    Time = msg.left_time;
                    SetInterval.Start(UpdateRemainingTime, 1f, true);
                }
                else if (msg.battle_state == 2)
                {
                    intermediary_Count.text = LanguageXml.GetLanguage("本轮门派战已结束,下轮即将开启");
                    Time = msg.left_time;
                    SetInterval.Start(UpdateRemainingTime, 1f, true);
                }
                else if (msg.battle_state == 3)
                {
                    intermediary_Count.text = LanguageXml.GetLanguage("复赛已全部结束");
                    intermediary_Time.text = string.Empty;
                    intermediaryKaiChang.text = LanguageXml.GetLanguage("决赛周六20:00开启");
                }
                SetGameState(intermediary.gameObject);
                break;
            // Same pattern again, writing to the finals labels. Here battle_state 3 also clears
            // the count label.
            case 3:             //决赛
                if (msg.battle_state == 0)
                {
                    Time = msg.left_time;
                    SetInterval.Start(UpdateRemainingTime, 1f, true);
                    finals_Count.text = LanguageXml.GetLanguage("决赛第") + GetString(msg.round) + LanguageXml.GetLanguage("轮即将开始,请尽快加入");

                }
                else if (msg.battle_state == 1)
                {
                    finals_Count.text = LanguageXml.GetLanguage("决赛第") + GetString(msg.round) + LanguageXml.GetLanguage("轮正在进行中");
                    Time = msg.left_time;
                    SetInterval.Start(UpdateRemainingTime, 1f, true);
                }
                else if (msg.battle_state == 2)
                {
                    finals_Count.text = LanguageXml.GetLanguage("本轮门派战已结束,下轮即将开启");
                    Time = msg.left_time;
                    SetInterval.Start(UpdateRemainingTime, 1f, true);
                }
                else if (msg.battle_state == 3)
                {
                    finals_Count.text = string.Empty;
                    finalsTime.text = string.Empty;
                    finalsKaiChang.text = LanguageXml.GetLanguage("本周门派战已全部结束");
                }
                SetGameState(finals.gameObject);
                break;
        }
        // Cheering is applied after SetGameState, so UpdateCheer can hide the panel that was just
        // chosen.
        UpdateCheer(msg);
        // TaoTaiJoinState is 3 when battle_state is 3, 1 when join_state is 1, and 0 otherwise. In
        // the first two cases this phase's join button is also greyed.
        if (msg.battle_state == 3)
        {
            JoinButtonGrey(msg.state);
            FactionBattleManager.TaoTaiJoinState = 3;
        }
        else if (msg.join_state == 1)
        {
            JoinButtonGrey(msg.state);
            FactionBattleManager.TaoTaiJoinState = 1;
        }
        else FactionBattleManager.TaoTaiJoinState = 0;
    }

    /// <summary>
    /// This method only greys, never un-greys. Only the button matching the state is set grey, and
    /// values outside 0 to 4 do nothing; SingOnLabel is what restores the sign-up button.
    /// </summary>
    private void JoinButtonGrey(int state)
    {   //参加按钮置灰处理
        if (state == 0 || state == 4)
        {
            NguiUtil.SetGrey(transform.Find("SingUp/SignUp/button/Faction_SignUpJoin").gameObject, true);
        }
        else if (state == 1)
        {
            NguiUtil.SetGrey(transform.Find("SingUp/Preliminaries/button_Join").gameObject, true);
        }
        else if (state == 2)
        {
            NguiUtil.SetGrey(transform.Find("SingUp/intermediary/button_Join").gameObject, true);
        }
        else if (state == 3)
        {
            NguiUtil.SetGrey(transform.Find("SingUp/Finals/button_Join").gameObject, true);
        }
    }

    /// <summary>
    /// When cheer is 1, the current phase panel and the reward frame are swapped for the cheer
    /// panel, and its button is set from is_cheer. Any other value shows the reward frame and hides
    /// the cheer panel. currentState must already be set, which SingUp does first through
    /// SetGameState.
    /// </summary>
    public void UpdateCheer(ProtoMsg.stRetGuildBattle_SC msg)
    {   //显示加油
        if (msg.cheer == 1)
        {
            currentState.SetActive(false);
            cheer.Show(msg);
            bouns.gameObject.SetActive(false);
            UpdateCheerButton(msg.is_cheer); 
        }
        else
        {
            bouns.gameObject.SetActive(true);
            cheer.Hide();
        }

    }

    /// <summary>
    /// Forwards the cheer state to the cheer panel's button without touching the rest of the page.
    /// </summary>
    public void UpdateCheerButton( uint type ) { cheer.UpdateCheerButton( type ); }

    /// <summary>
    /// Round 2 gives the round-two text; every other value, including 0, gives round one.
    /// </summary>
    private string GetString(uint round)
    {
        if (round == 2)
        {
            return LanguageXml.GetLanguage("二");
        }else
        {
            return LanguageXml.GetLanguage("一");
        }
    }

    /// <summary>
    /// Sets the label, the grey look and the collider together. When signed up, the button is
    /// greyed and its collider disabled so it cannot be clicked; otherwise all three are restored.
    /// </summary>
    public void SingOnLabel(bool isTure)
    {   //已报名
        if (isTure)
        {
            label_SignOn.text = LanguageXml.GetLanguage("已报名");
            NguiUtil.SetGrey(transform.Find("SingUp/SignUp/button/Faction_SignUpJoin").gameObject, true);
            transform.Find("SingUp/SignUp/button/Faction_SignUpJoin").collider.enabled = false;
        }
        else
        {
            label_SignOn.text = LanguageXml.GetLanguage("报 名");
            NguiUtil.SetGrey(transform.Find("SingUp/SignUp/button/Faction_SignUpJoin").gameObject, false);
            transform.Find("SingUp/SignUp/button/Faction_SignUpJoin").collider.enabled = true;
        }

    }

    private void HideRematchPage()
    {
        if (rematchWarPage != null)
        {
            rematchWarPage.Hide();
        }
    }

    private void HideFinalPage()
    {
        if (finalWarPage != null)
        {
            finalWarPage.Hide();
        }
    }

    /// <summary>
    /// Keeps at most one phase panel active by hiding the previous one before showing obj and
    /// remembering it.
    /// </summary>
    private void SetGameState(GameObject obj)
    {
        if (currentState != null)
        {
            currentState.SetActive(false);
        }
        obj.SetActive(true);
        currentState = obj;
    }

    
    /// <summary>
    /// Every state uses the same reward type and the same last argument; the state only picks which
    /// panel's grid receives the items. States 0 and 4 share the sign-up grid, and other values
    /// show nothing.
    /// </summary>
    private void ShowBouns(int state)
    {   //显示礼包宝箱
        switch (state)
        {
            case 0:
            case 4:
                FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_2, transform.Find("SingUp/SignUp/bouns_Sign/grid_Item"),2);
                break;
            case 1:
                FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_2, transform.Find("SingUp/Preliminaries/bouns_Preliminaries/grid_Item"),2);
                break;
            case 2:
                FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_2, transform.Find("SingUp/intermediary/bouns_intermediary/grid_Item"), 2);
                break;
            case 3:
                FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_2, transform.Find("SingUp/Finals/bouns_Finals/grid_Item"), 2);
                break;
        }
    }

    /// <summary>
    /// Runs once a second while the interval is active. The phase is read again from the module's
    /// data on every tick, not taken from a parameter.
    /// </summary>
    private void UpdateRemainingTime()
    {   //更新剩余时间
        ProtoMsg.stRetGuildBattle_SC msg = (ProtoMsg.stRetGuildBattle_SC)data;
        // Example: with left_time 3, the first three ticks show 2, 1 and 0. The fourth tick finds
        // 0 and clears the interval without writing anything.
        if (Time == 0)
        {
            SetInterval.Clear(UpdateRemainingTime);
            return;
        }
        Time--;
        switch (msg.state)
        {
            case 0:                 //报名
            case 4:                 //没有报名
                // Time never drops below zero here, because the zero check returns before the
                // decrement, so the cast to uint gets a non-negative count.
                this.signOn_LabelTime.text = StringUtil.WatchFormat((uint)Time, true);
                break;
            case 1:                 //预赛
                this.preliminaries_Time.text = StringUtil.WatchFormat((uint)Time, true);
                break;
            case 2:                 //复赛
                this.intermediary_Time.text = StringUtil.WatchFormat((uint)Time, true);
                break;
            case 3:                 //决赛
                this.finalsTime.text = StringUtil.WatchFormat((uint)Time, true);
                break;
        }
    }
}
