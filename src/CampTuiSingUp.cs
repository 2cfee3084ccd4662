/*
 * Runs the camp battle sign-up panel. OnAwake registers the panel on CampTuiController and routes
 * its clicks to the controller's handlers. OnShow reads this.data as a stAckRegCBRUIInfo_SC,
 * stores the status on the controller and the remaining seconds locally, and SetLabelType sets the
 * texts and starts a one-second countdown. UpdateRemainingTime decrements the count, and when it
 * reaches zero in state 1 it moves to state 2 with 3600 seconds. OnHide stops the countdown.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoMsg;

/// <summary>
/// The camp tui sing up.
/// </summary>
public class CampTuiSingUp : AppModule
{
    /// <summary>
    /// The toggle.
    /// </summary>
	private UIToggle toggle;

    /// <summary>
    /// The rule.
    /// </summary>
    private Transform rule;
    /// <summary>
    /// The bouns1.
    /// </summary>
    private Transform bouns1;
    /// <summary>
    /// The bouns2.
    /// </summary>
    private Transform bouns2;

    /// <summary>
    /// The label_ sign.
    /// </summary>
    private UILabel label_Sign;

    /// <summary>
    /// The label_ type.
    /// </summary>
    private UILabel label_Type;

    /// <summary>
    /// The label_ time.
    /// </summary>
    private UILabel label_Time;

    /// <summary>
    /// The battletime.
    /// </summary>
    private float battleTime;

    /// <summary>
    /// Raises the awake event.
    /// </summary>
    protected override void OnAwake()
    {
        // Static registration lets the controller call back into this panel (UpdateButtonLabel,
        // ShowRule, IsToggleValue) after its own handlers run.
        CampTuiController.campTuiSingUp = this;

		// The checkbox value is read by the controller through IsToggleValue.
		toggle = CommonUtil.GetComponent<UIToggle>(transform, "Control - Colored Checkbox");

        rule = transform.Find("rule");

        bouns1 = transform.Find("bouns1");
        bouns2 = transform.Find("bouns2");

        label_Sign = CommonUtil.GetComponent<UILabel>(transform, "Sprite_singUp/Label");
        label_Type = CommonUtil.GetComponent<UILabel>(transform, "UILabel_type");
        label_Time = CommonUtil.GetComponent<UILabel>(transform, "UILabel_time");

        UIEventListener.Get(transform.Find("Sprite_rule_camp").gameObject).onClick = CampTuiController.Instance.CampInformationClick;
        UIEventListener.Get(transform.Find("Sprite_singUp").gameObject).onClick = CampTuiController.Instance.CampSingUpClick;
        UIEventListener.Get(toggle.gameObject).onClick = CampTuiController.Instance.CampJoinClick;
        UIEventListener.Get(transform.Find("rule/UI_CAMP_SIGNONUP_RULE/mask").gameObject).onClick = CampTuiController.Instance.CampCloseInformationClick;

       

        transform.Find("UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营战");
        transform.Find("UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励预览");
        transform.Find("UILabel_2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("胜利奖励");
        transform.Find("UILabel_3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("排名奖励");
        transform.Find("Sprite_rule_camp/UILabel_3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("规则详情");
        transform.Find("Sprite_singUp/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("报名");
        transform.Find("rule/UI_CAMP_SIGNONUP_RULE/label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("报名规则");
        // The rules text is built from four localized chunks joined together, so each chunk is
        // looked up as a separate key.
        transform.Find("rule/UI_CAMP_SIGNONUP_RULE/ScrollView/grid/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("报名规则\n"
                                                                                                                                     + "活动时间：每天19:30开启\n"
                                                                                                                                     + "参战条件：所有等级到达15级的玩家\n"
                                                                                                                                     + "\n"
                                                                                                                                     + "基础规则：\n"
                                                                                                                                     + "1.武林盟和恶人谷分别各有3个出生点，玩家可以自行摆放出生位置\n"
                                                                                                                                     + "2.双方阵营基础阵营积分为500点\n"
                                                                                                                                     + "3.玩家阵型和通关阵型一致，进入阵营战后，将无法更改\n")
                                                                                                                                     + LanguageXml.GetLanguage("4.玩家将角色摆放至指定出生点后，根据排序规则上战场，途中无法改变线路\n"
                                                                                                                                     + "5.在战斗过程中，玩家将无法回复生命，生命消耗完，则视为死亡，进入复活CD\n"
                                                                                                                                     + "6.战斗过程中死亡将会进入30秒复活时间，复活后血量自动补满\n"
                                                                                                                                     + "7.玩家活着抵达敌方出生点后可再次选择摆放，但血量不会刷新\n"
                                                                                                                                     + "\n")
                                                                                                                                     + LanguageXml.GetLanguage("积分规则：\n"
                                                                                                                                     + "1.玩家成功抵达敌方出生点可获得3点阵营积分，敌方扣除3分，成功击杀敌人也可获得1点阵营积分，敌方扣除1分\n"
                                                                                                                                     + "2.连续击杀敌人将会获得积分加成，每多击杀一人，可额外增加1分，敌方则扣除1分，连杀最高可获得5点积分\n"
                                                                                                                                     + "\n")
                                                                                                                                     + LanguageXml.GetLanguage("胜利条件：\n"
                                                                                                                                     + "1.一方阵营优先积分达到1000分，则获得胜利，活动结束\n"
                                                                                                                                     + "2.活动时间结束，积分高的一方阵营获胜\n"
                                                                                                                                     + "3.如活动结束，积分一致，则总击杀数多的一方获胜");
    }

    /// <summary>
    /// Raises the show event.
    /// </summary>
    protected override void OnShow()
    {
        // Rewards are filled first, then the server state; the rule popup is hidden last.
        Init();
        UpdateSignUp();
        CloseButton.AddCloseButton(transform, Hide);
        rule.gameObject.SetActive(false);
    }

    /// <summary>
    /// Raises the hide event.
    /// </summary>
    protected override void OnHide()
    {
        // The interval is keyed by the delegate, so this stops the countdown started in
        // SetLabelType.
        SetInterval.Clear(UpdateRemainingTime);

        base.OnHide();
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    private void Init()
    {
        FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_3, bouns1, 0);
        FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_6, bouns2, 0);

    }

    /// <summary>
    /// Updates the sign up.
    /// </summary>
    private void UpdateSignUp()
    {
        // With no data the method returns early, leaving whatever texts the labels already had.
        ProtoMsg.stAckRegCBRUIInfo_SC data = (ProtoMsg.stAckRegCBRUIInfo_SC)this.data;
        
        if (data == null)
        {
            return;
        }

        // State is kept on the controller so the countdown and click handlers can read it.
        CampTuiController.state = (int)data.status;
        battleTime = data.left_time;

        SetLabelType((int)data.status, (int)data.reg_status);
        if (data.auto_enter == 1)
        {    
            ShowRule(true);
        }
        else
        {
            ShowRule(false);
        }
    }

    /// <summary>
    /// Sets the type of the label.
    /// </summary>
    /// <param name="state">State.</param>
    /// <param name="isSign">If set to <c>1</c> is sign.</param>
    private void SetLabelType(int state, int isSign)
    {
        // isSign is stored on the controller so UpdateRemainingTime can redraw the signed or
        // unsigned text later. State 1 shows sign-up or signed text and greys the button once
        // signed; 2 and 3 show join text with an active button; 0, 4 and 5 grey the button and
        // clear the time without a countdown. Any other state changes no labels.
        CampTuiController.isSign = isSign == 1;
        if (state == 1)
        {
            if (isSign == 0)
            {
                label_Sign.text = LanguageXml.GetLanguage("报名");
                label_Type.text = LanguageXml.GetLanguage("阵营战即将在20：00点开启，请大侠尽快前去报名！");
                NguiUtil.SetGrey(transform.Find("Sprite_singUp").gameObject, false);
            }
            else
            {
                label_Sign.text = LanguageXml.GetLanguage("已报名");
                NguiUtil.SetGrey(transform.Find("Sprite_singUp").gameObject, true);
                label_Type.text = LanguageXml.GetLanguage(" 阵营战报名成功，战斗即将开启！");
            }
            // repeat is true, so UpdateRemainingTime fires every second until it is cleared.
            SetInterval.Start(UpdateRemainingTime, 1f, true);
        }
        else if (state == 2 || state == 3)
        {
            label_Sign.text = LanguageXml.GetLanguage("加入");
            label_Type.text = LanguageXml.GetLanguage("阵营战已开启，请尽快加入！");
            SetInterval.Start(UpdateRemainingTime, 1f, true);
            NguiUtil.SetGrey(transform.Find("Sprite_singUp").gameObject, false);
        }
        else if (state == 4 || state == 5 || state == 0)
        {
            label_Sign.text = LanguageXml.GetLanguage("报名");
            label_Type.text = LanguageXml.GetLanguage("阵营战每日19:30开启，请明日准时报名！");
            NguiUtil.SetGrey(transform.Find("Sprite_singUp").gameObject, true);
            label_Time.text = string.Empty;
        }
    }

    /// <summary>
    /// Updates the remaining time.
    /// </summary>
    private void UpdateRemainingTime()
    {
        // battleTime drops by one per tick and is checked before decrementing. Example with
        // left_time 3: the ticks show 2, 1 and 0, and the fourth tick finds 0 and stops the
        // interval. If the state was 1, it becomes 2 with 3600 seconds, and SetLabelType restarts
        // the timer for the running phase; in any other state the countdown simply ends.
        if (battleTime == 0)
        {
            SetInterval.Clear(UpdateRemainingTime);
            if (CampTuiController.state==1)
            {
                battleTime = 3600;
                CampTuiController.state = 2;
                if (CampTuiController.isSign)
                {
                    SetLabelType(2, 1);
                }
                else
                {
                    SetLabelType(2, 0);
                }  
            }
        }
        else
        {
            // A missing time label stops the interval rather than failing on every tick.
            if (label_Time==null)
            {
                SetInterval.Clear(UpdateRemainingTime);
                return;
            }
            battleTime--;
            label_Time.text = LanguageXml.GetLanguage("剩余时间 ：") + StringUtil.WatchFormat((uint)battleTime, true);
        }
    }

    /// <summary>
    /// Updates the button label.
    /// </summary>
    public void UpdateButtonLabel()
    {
        // Same result as the signed branch of SetLabelType, but it neither sets isSign nor starts
        // a countdown.
        label_Sign.text = LanguageXml.GetLanguage("已报名");
        NguiUtil.SetGrey(transform.Find("Sprite_singUp").gameObject, true);
        label_Type.text = LanguageXml.GetLanguage(" 阵营战报名成功，战斗即将开启！");
    }

    /// <summary>
    /// Shows the rule.
    /// </summary>
    /// <param name="isTrue">If set to <c>true</c> is true.</param>
    public void ShowRule(bool isTrue) 
    { 
        // Shows or hides the whole rule popup.
        rule.gameObject.SetActive(isTrue);
    }

    public bool IsToggleValue()
    {
        // Reports the checkbox's current value.
        return toggle.value;
    }
}
