/*
 * Runs the guild home page, which shows the guild's name, level, funds, leader, members, activity
 * and announcement, the flag, announcement editing and the accuse button. Setup caches the
 * widgets, builds the activity sub-page once, wires the clicks and fills the static texts. OnShow
 * registers the 40636 and 40650 listeners, requests 40635 and resets edit state, and OnHide
 * removes those listeners. The 40636 reply is stored in cmd_40636; it decides from the player's
 * GuildJob and the leader's offline time whether the accuse button appears, then Refresh fills the
 * labels from it. The edit button toggles between edit and save, and the save press sends the
 * trimmed announcement with 40637.
 */
using System;
using System.Text;
using UnityEngine;

public class GuildInfoHomePage
{
    /// <summary>
    /// Limit in UTF-8 bytes, not characters, used both to reject an announcement and as the length
    /// passed to WriteUTFBytes.
    /// </summary>
    private const int MAX_LEN = 151;
    private const int QQ_MAX_LEN = 18;
    /// <summary>
    /// OnChangeFlagClick compares the player's Diamand against this before opening the flag panel.
    /// </summary>
    private const int CHANGE_YB = 100;//摇旗的元宝

    private Transform transform;

    private Transform explanationBtn;
    private GameObject editPostBtn;
    private GameObject accuseBtn;

    private UITexture flagTexture;

    private UILabel nameLabel;
    private UILabel levelLabel;
    private UILabel moneyLabel;
    private UILabel captainLabel;
    private UILabel memberLabel;
    private UILabel totalActivitylLabel;
    private UILabel threeActivitylLabel;
    private UILabel stateTxt;
    private UILabel editStateTxt;
    private UIInput postLabel;

    private BoxCollider postBC;

    private Cmd_40636 cmd_40636;

    /// <summary>
    /// Shown in place of the announcement whenever the 40636 reply carries an empty Post.
    /// </summary>
    private string INIT_POST = LanguageXml.GetLanguage("每天参加护送可以获得大量的门派贡献，可以用来玩幸运转盘和学门派技能。");
    private string EDIT = LanguageXml.GetLanguage("编辑");
    private string SAVE = LanguageXml.GetLanguage("保存");

    /// <summary>
    /// True while the announcement input's collider is enabled; the next edit click saves and
    /// clears it.
    /// </summary>
    private bool isEdit = false;
    private bool isEditQQ = false;

    private GangActivePage gangActivePage;

    public void Setup(Transform tran, int type)
    {
        transform = tran;

        GameObject go = transform.Find("postLabel").gameObject;
        postLabel = go.GetComponent<UIInput>();
        postBC = go.GetComponent<BoxCollider>();
        nameLabel = transform.Find("nameLabel").gameObject.GetComponent<UILabel>();
        levelLabel = transform.Find("levelLabel").gameObject.GetComponent<UILabel>();
        moneyLabel = transform.Find("moneyLabel").gameObject.GetComponent<UILabel>();
        captainLabel = transform.Find("captainLabel").gameObject.GetComponent<UILabel>();
        memberLabel = transform.Find("memberLabel").gameObject.GetComponent<UILabel>();
        totalActivitylLabel = transform.Find("totalActivitylLabel").gameObject.GetComponent<UILabel>();
        threeActivitylLabel = transform.Find("threeActivitylLabel").gameObject.GetComponent<UILabel>();
        stateTxt = transform.Find("accuseBtn/stateTxt").gameObject.GetComponent<UILabel>();
        editStateTxt = transform.Find("editPostBtn/stateTxt").gameObject.GetComponent<UILabel>();
        flagTexture = transform.Find("flagTexture").gameObject.GetComponent<UITexture>();
        // The flag is drawn from ActorInfo.GuildFlag at scale 1.2 here; Refresh does not redraw
        // it.
        GangLogo.DrawLogoWithTexture(flagTexture, Global.ActorInfo.GuildFlag, 1.2f);
        editPostBtn = transform.Find("editPostBtn").gameObject;
        accuseBtn = transform.Find("accuseBtn").gameObject;
        explanationBtn = transform.Find("explanationBtn");
        // Stays hidden until a 40636 reply decides whether the player may accuse.
        accuseBtn.SetActive(false);

        // The page keeps its transform across shows, so its activity rows are built only once.
        if (gangActivePage == null)
        {
            gangActivePage = new GangActivePage(transform.Find("active"), type);
        }

        UIEventListener.Get(accuseBtn).onClick = OnAccuseClick;
        UIEventListener.Get(editPostBtn).onClick = OnEditPostClick;
        UIEventListener.Get(transform.Find("changeBtn").gameObject).onClick = OnChangeFlagClick;
        UIEventListener.Get(explanationBtn.gameObject).onClick = ShowGangExplanation;

        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派");
        transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("信息");
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派活动");
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派等级：");
        transform.Find("UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派首领：");
        transform.Find("UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派成员：");
        transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派资金：");
        transform.Find("UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("总活跃度：");
        transform.Find("UILabel_8").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("三日活跃：");
        transform.Find("UILabel_10").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("公告");
        transform.Find("changeBtn/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击修改");
        transform.Find("explanationBtn/stateTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("说明");


    }

    public void OnShow()
    {
        transform.gameObject.SetActive(true);
        gangActivePage.OnShow();

        SocketManager.AddCmdListener(40636u, OnCmd_40636);
        SocketManager.AddCmdListener(40650u, OnCmd_40650);

        SocketManager.Send(40635u, new object[] { });

        // The edit button is greyed for GuildJob below 2; OnEditPostClick checks the job again, so
        // greying alone does not block it.
        NguiUtil.SetGrey(editPostBtn, !(Global.ActorInfo.GuildJob >= 2));
        // Every show starts outside edit mode, and unsaved text from an earlier edit is dropped
        // without a save request.
        postBC.enabled = isEdit = isEditQQ = false;
        editStateTxt.text = EDIT;
    }

    public void OnHide()
    {
        gangActivePage.OnHide();
        transform.gameObject.SetActive(false);

        SocketManager.RemoveCmdListener(40636u, OnCmd_40636);
        SocketManager.RemoveCmdListener(40650u, OnCmd_40650);
    }

    private void OnChangeFlagClick(GameObject go)
    {
        // Only GuildJob 3 may change the flag, and only with at least CHANGE_YB yb.
        if (Global.ActorInfo.GuildJob == 3)
        {
            if (Global.ActorInfo.Diamand < CHANGE_YB)
            {

                Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
            }
            else
            {
                // The panel receives type 1 and the current flag, and is opened with true as its
                // third argument.
                FlagType type = new FlagType();
                type.type = 1;
                type.flag = Global.ActorInfo.GuildFlag;
                ModuleManager.Show(ModuleEnum.UI_GANG_FLAG_PANEL, type, true);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有掌门才能修改！"), 1.5f);
        }
    }

    private void ShowGangExplanation(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_GANG_EXPLANATION_PANEL);
    }


    private void OnAccuseClick(GameObject go)
    {
        SocketManager.Send(40649u, new object[] { });
    }

    private void OnEditPostClick(GameObject obj)
    {
        if (Global.ActorInfo.GuildJob >= 2)
        {
            // The first press makes the input editable and relabels the button; the second press
            // saves, then locks it again.
            isEdit = !isEdit;
            if (isEdit)
            {
                editStateTxt.text = SAVE;
                postBC.enabled = true;
            }
            else
            {
                // The button returns to EDIT even when ReqSavePost rejects an overlong text, so
                // the player must press twice again to retry.
                ReqSavePost();
                editStateTxt.text = EDIT;
                postBC.enabled = false;
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有掌门和长老才能编辑！"), 1.5f);
        }
    }

    private void ReqSavePost()
    {
        string post = postLabel.value;
        // Trimming happens before measuring; 50 Chinese characters at 3 bytes each give 150 bytes
        // and are sent, while 51 give 153 and are rejected.
        post = post.Trim();
        if (Encoding.UTF8.GetBytes(post).Length > MAX_LEN)
        {
            Alarm.Show(LanguageXml.GetLanguage("输入的门派公告过长！"));
        }
        else
        {
            ByteArray byteArray = new ByteArray();

            byteArray.WriteUTFBytes(post, MAX_LEN);

            SocketManager.Send(40637u, new object[] { byteArray });
        }
    }

    // 帮派信息
    private void OnCmd_40636(BaseEvent e)
    {
        SocketEvent queueEvent = e as SocketEvent;
        cmd_40636 = new Cmd_40636(queueEvent.Data);

        bool isShow = false;

        // A player with GuildJob 3 never gets the accuse button.
        if (Global.ActorInfo.GuildJob != 3)
        {
            if (cmd_40636.isAccuse)
            {
                UpdateAccuseState(true);
                isShow = true;
            }
            else
            {
                // Thresholds are in seconds: 604800 is 7 days for job 2, 691200 is 8 days for job
                // 1 and 777600 is 9 days for job 0; for example, 650000 seconds qualifies job 2
                // but not job 1.
                int captainTime = 604800;
                int elderTime = captainTime + 86400;
                int memberTime = captainTime + 172800;
                if ((Global.ActorInfo.GuildJob == 2 && cmd_40636.menZhunOffLineTime >= captainTime) ||
                    (Global.ActorInfo.GuildJob == 1 && cmd_40636.menZhunOffLineTime >= elderTime) ||
                    (Global.ActorInfo.GuildJob == 0 && cmd_40636.menZhunOffLineTime >= memberTime))
                {
                    UpdateAccuseState(false);
                    isShow = true;
                }
            }
        }

        accuseBtn.SetActive(isShow);
        // The explanation button moves left from x -335 to -425 to make room when the accuse
        // button is shown.
        explanationBtn.localPosition = isShow ? new Vector3(-425, 69, 0) : new Vector3(-335, 69, 0);
        // Refresh reads cmd_40636, so it must run after the assignment above.
        Refresh();
    }

    private void UpdateAccuseState(bool isAccuse)
    {
        if (isAccuse)
        {
            // The longer "already accused" text uses font size 38, while the plain accuse label
            // uses 48.
            stateTxt.fontSize = 38;
            stateTxt.text = LanguageXml.GetLanguage("已被弹劾");
        }
        else
        {
            stateTxt.fontSize = 48;
            stateTxt.text = LanguageXml.GetLanguage("弹劾");
        }
        // Passes isAccuse, so the button is greyed and its collider affected only after an
        // accusation.
        NguiUtil.SetGreyAndBoxCollider(accuseBtn, isAccuse);
    }

    private void OnCmd_40650(BaseEvent e)
    {
        SocketEvent queueEvent = e as SocketEvent;
        // The reply is a single unsigned byte; values 0 to 3 map to the messages below, and any
        // other value shows the popup with empty text.
        uint result = queueEvent.Data.ReadUnsignedByte();
        string txt = string.Empty;
        if (result == 0)
        {
            txt = LanguageXml.GetLanguage("申请弹劾成功！");
            UpdateAccuseState(true);
        }
        else if (result == 1)
        {
            txt = LanguageXml.GetLanguage("弹劾时间未到！");
        }
        else if (result == 2)
        {
            txt = LanguageXml.GetLanguage("已弹劾，请勿重复弹劾！");
        }
        else if (result == 3)
        {
            txt = LanguageXml.GetLanguage("不符合弹劾条件！");
        }
        PopGetItem.ShowSimplePop(txt, 1.5f);
    }

    private void Refresh()
    {
        nameLabel.text = Global.ActorInfo.GuildName;
        // 修正返回为空的时候不用服务器返回的值
        this.postLabel.value = cmd_40636.Post == string.Empty ? INIT_POST : cmd_40636.Post;
        levelLabel.text = cmd_40636.Level.ToString();
        moneyLabel.text = cmd_40636.Money.ToString();
        captainLabel.text = cmd_40636.CaptainName;
        // Shown as current over maximum, for example "18/30".
        memberLabel.text = cmd_40636.Member + "/" + cmd_40636.MaxMember;

        totalActivitylLabel.text = cmd_40636.totalActivity.ToString();
        threeActivitylLabel.text = cmd_40636.threeDayActivity.ToString();
    }
}
