/*
 * Drives one floating chat bubble built on NGUI: it drifts under an IPaopaoFloat behavior, opens
 * to an enlarged panel when tapped, and lets the user answer by recorded voice, typed text or a
 * preset phrase. Start picks the float behavior from IsInBox, then InitView finds the child
 * widgets by fixed transform paths and AddEvent hooks the buttons, the server reply message and,
 * outside the box, a timeout. Opening and closing both go through OnClickBg, which closes the
 * previously opened bubble through the static currentPP. Sending goes through OnSend to
 * PaopaoManager.HandlerPaopao, after which Small closes the panel and DisappearRandom flings the
 * bubble away. Info must be assigned before Start runs, since Start and every initialization step
 * read it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BasePaopao : MonoBehaviour
{
    /// <summary>
    /// Bubble whose panel is open, shared by all instances; OnClickBg closes it before opening
    /// another, and closing or Disappear clear it only while it still points at this instance.
    /// </summary>
    private static BasePaopao currentPP;
    protected PaopaoSelectUserPanel SelectPanel;
    // 移动参数
    private bool isPress = false;
    // "弹出后"相关
    protected GameObject bgBtn;
    protected UITexture bg;
    protected UITexture sys_bg;

    private PaopaoModel _info;
    /// <summary>
    /// Bubble data (type, active type, sender, payload in Data); read by Start and all
    /// initialization, so it has to be set first.
    /// </summary>
    public PaopaoModel Info{
        set{_info=value;}
        get{return _info;}
    }
    /// <summary>
    /// Toggled by OnRecordTxt and cleared by hidTxtInput after a voice recording; while true,
    /// sending uses the typed text instead of the recording.
    /// </summary>
    protected bool isSendTxt;// 是否发送文本模式
    protected bool isOpen = false;
    protected bool isEffect = false;
    /// <summary>
    /// Cleared when the received voice item is first created, so autoplay happens only on that
    /// first open.
    /// </summary>
    private bool isFirstOpen = true;//是否是第一次打开该泡泡
    /// <summary>
    /// Set by afterRecordShow once a voice or text reply has been prepared.
    /// </summary>
    protected bool isReply = false;//是否已经回复此泡泡
    protected GameObject TxtContent;
    protected UIInput InputLabel;
    protected UIGrid TxtGrid;
    protected GameObject ContentSprite;
    protected GameObject SystemSprite;
    protected GameObject UserSprite;
    protected UILabel SysLabel;
    protected UIButton SysDelBtn;
    protected UILabel Mine_TxtLabel;
    protected UILabel Receive_TxtLabel;
    protected UIButton SysVoiceBtn;
    protected UIButton SysTxtBtn;

    protected UILabel UserLabel;
    protected UILabel UserTitleLabel;
    protected UILabel UserPosLabel;
    protected UILabel UserDistanceLabel;
    protected UIButton UserVoiceBtn;
    protected UIButton UserTxtBtn;
    protected UIButton FriendBtn;
    protected UIButton UserDelBtn;

    protected UILabel MineLabel;

    protected UIButton SysSendBtn;
    protected UIButton UserSendBtn;

    protected GameObject HeadIcon;
    protected UITexture HeadIconTex = null;
    /// <summary>
    /// Particle shown on the head icon while the sender picture loads; destroyed when the texture
    /// arrives or at once when there is nothing to load.
    /// </summary>
    protected NguiParticle connectParticle;
    /// <summary>
    /// Latest recording from OnRecordVoice; HandlerAfterSelecetUser and SendPaopao build the
    /// payload from it.
    /// </summary>
    protected SingleVoiceModel voice;
    protected SingleVoiceItem UserVoiceItem;
    protected SingleVoiceItem MineVoiceItem;
    /// <summary>
    /// Drift strategy chosen in Start; Update forwards to it, and its IsDisappear and IsFlyToBox
    /// flags make presses and clicks return early.
    /// </summary>
    protected IPaopaoFloat FloatBehavior;
    protected bool _isInBox=false;
    public bool IsInBox
    {
        get { return _isInBox;}
        set{_isInBox = value;}
    }

    protected bool _isInReciveTab = false;
    public bool IsInReciveTab
    {
        get { return _isInReciveTab; }
        set { _isInReciveTab = value; }
    }

    protected UILabel PaopaoNameLabel;

    protected UITexture ybTexture;
    protected UITexture tipTexture;

    /// <summary>
    /// NGUI color tags that color the sender name and the local user name in titles.
    /// </summary>
    protected string SENDER_COLOR = "[ffa800]";
    protected string MINE_COLOR = "[3386fe]";

    /// <summary>
    /// Set when the received Data begins with [SYS]; accepting such a bubble also starts a
    /// VirtualPaopaoReply.
    /// </summary>
    protected bool isVirtual = false;//是否为假数据；

    #region 初始化
    /// <summary>
    /// FloatBehavior is set before InitView and AddEvent because the handlers they wire use it; a
    /// reply bubble is scaled by 1.5 on x and y, so a scale of 1 becomes 1.5.
    /// </summary>
    void Start()
    {
        if (_isInBox)
        {
            FloatBehavior = new PaopaoFloatInBox(this);
        }
        else
        {
            FloatBehavior = new PaopaoFloatOnMainUI(this);
        }
        InitView();
        AddEvent();
        if (Info.IsReply)//回复的泡泡放大
        {
            Vector3 scale = this.transform.localScale;
            this.transform.localScale = new Vector3(scale.x * 1.5f, scale.y * 1.5f, 1);
        }
    }

    /// <summary>
    /// Runs after recipients are chosen. For a system bubble (Type 1) of active type 1 or 2 whose
    /// daily counter is non-zero and equal to the configured maximum, it first shows a notice and
    /// re-enters itself through the notice's callback with checkFirst false, so the notice does not
    /// show again on that pass.
    /// </summary>
    public void HandlerAfterSelecetUser(uint type, List<ulong> list = null, bool checkFirst = true)
    {
        KeyValueConf conf = SingletonInstance<ConfigManager>.Instance.KeyValueConfDict[KeyValueConf.BUBBLE_MAX_COUNT_ID];
        // Example: with a configured maximum of 3 and CountTime 3 the notice shows; with CountTime
        // 0 it is skipped whatever the maximum.
        if (checkFirst && PaopaoManager.Instance.CountTime != 0 && conf.value == PaopaoManager.Instance.CountTime && (Info.ActiveType == 1 || Info.ActiveType == 2) && Info.Type == 1)
        {
            Alert3.Show(
                LanguageXml.GetLanguage("每日前三次发送交友泡泡\n可获得元宝奖励"),
                () => { this.HandlerAfterSelecetUser(type, list, false); },
                string.Empty
            );
            return;
        }

        // The payload is id|space|time from the recording, or the bubble's own Data when nothing
        // was recorded; typed text marked with TXT_TAG overrides both. Voice id abc with time 5
        // gives abc| |5.
        string voiceStr;
        if (voice != null)
            voiceStr = voice.id + "|" + ' ' + "|" + voice.time;
        else
            voiceStr = Info.Data;

        if (isSendTxt)
            voiceStr = VoiceManager.TXT_TAG + InputLabel.value;
        // Reports acceptance with the chosen recipient type and list; this path closes the panel
        // but does not fling the bubble away.
        PaopaoManager.Instance.HandlerPaopao(Info, true, voiceStr, type, list);

        Small();
    }

    /// <summary>
    /// Finds each child widget by a fixed transform path, so renaming a child in the prefab breaks
    /// the lookup. Content, text entry and send buttons start hidden; only the background shows
    /// until the bubble opens. The head image lookup is caught so a prefab without it leaves
    /// HeadIcon null, which AddEvent checks.
    /// </summary>
    protected virtual void InitView()
    {
        // OnClickBg fetches these two components later for the open and close shake and the move
        // to the center.
        gameObject.AddComponent<PaopaoShake>();
        gameObject.AddComponent<PaopaoMove>();
        bg = CommonUtil.GetComponent<UITexture>(transform, "bgContainer/bg");
        sys_bg = CommonUtil.GetComponent<UITexture>(transform, "bgContainer/sys_bg");
        bgBtn = transform.Find("bgContainer").gameObject;
        ContentSprite = transform.Find("Content").gameObject;
        TxtContent = transform.Find("TxtContent").gameObject;
        TxtContent.gameObject.SetActive(false);
        InputLabel = TxtContent.transform.Find("InputLabel").GetComponent<UIInput>();
        // The hint text is also put in the input value; HandlerTxtPaopao treats it as an empty
        // field.
        TxtContent.transform.Find("InputLabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击输入文字");
        InputLabel.value = LanguageXml.GetLanguage("点击输入文字");
        // Submitting the input runs OnTxtSubmit, the same path a preset phrase takes.
        EventDelegate.Add(InputLabel.onSubmit, OnTxtSubmit);
        TxtGrid = TxtContent.transform.Find("scrollView/TxtGrid").GetComponent<UIGrid>();

        SystemSprite = ContentSprite.transform.Find("sys").gameObject;
        UserSprite = ContentSprite.transform.Find("user").gameObject;
        Mine_TxtLabel = CommonUtil.GetComponent<UILabel>(ContentSprite.transform, "Mine_TxtLabel");
        Receive_TxtLabel = CommonUtil.GetComponent<UILabel>(ContentSprite.transform, "Receive_TxtLabel");
        SysLabel = CommonUtil.GetComponent<UILabel>(SystemSprite.transform, "Label");
        SysVoiceBtn = CommonUtil.GetComponent<UIButton>(SystemSprite.transform, "voice_btn");
        SysTxtBtn = CommonUtil.GetComponent<UIButton>(SystemSprite.transform, "txt_btn");

        UserLabel = CommonUtil.GetComponent<UILabel>(UserSprite.transform, "name");
        UserTitleLabel = CommonUtil.GetComponent<UILabel>(UserSprite.transform, "title");
        UserPosLabel = CommonUtil.GetComponent<UILabel>(UserSprite.transform, "pos");
        UserDistanceLabel = CommonUtil.GetComponent<UILabel>(UserSprite.transform, "distance");
        MineLabel = CommonUtil.GetComponent<UILabel>(UserSprite.transform, "mine_label");
        UserVoiceBtn = CommonUtil.GetComponent<UIButton>(UserSprite.transform, "voice_btn");
        UserTxtBtn = CommonUtil.GetComponent<UIButton>(UserSprite.transform, "txt_btn");
        FriendBtn = CommonUtil.GetComponent<UIButton>(UserSprite.transform, "friend_btn");
        SysDelBtn = CommonUtil.GetComponent<UIButton>(SystemSprite.transform, "del_btn");
        UserDelBtn = CommonUtil.GetComponent<UIButton>(UserSprite.transform, "del_btn");

        SysSendBtn = CommonUtil.GetComponent<UIButton>(SystemSprite.transform, "send_btn");
        UserSendBtn = CommonUtil.GetComponent<UIButton>(UserSprite.transform, "send_btn");
        try
        {
            HeadIcon = UserSprite.transform.Find("headImage").gameObject;
            HeadIconTex = UserSprite.transform.Find("headImage/Texture").GetComponent<UITexture>();
        }
        catch
        {
            HeadIcon = null;
            HeadIconTex = null;
        }

        ContentSprite.gameObject.SetActive(false);
        SysSendBtn.gameObject.SetActive(false);
        UserSendBtn.gameObject.SetActive(false);
        MineLabel.gameObject.SetActive(false);

        // Type 1 marks a system bubble; a non-system bubble inside the box gets a name label under
        // it.
        bool isSystem = Info.Type == 1;
        bg.gameObject.SetActive(true);
        sys_bg.gameObject.SetActive(false);
        if (IsInBox && !isSystem) AddUserName();
        ybTexture = CommonUtil.GetComponent<UITexture>(ContentSprite.transform, "ybTexture");
        ybTexture.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        tipTexture = CommonUtil.GetComponent<UITexture>(ContentSprite.transform, "tipTexture");
        // tipTexture may be missing, so its scale is set only when it was found.
        if (tipTexture)
        {
            tipTexture.transform.localScale = new Vector3(1.1f, 1.1f, 1);
        }
        InitTxtContent();

        LoadTexture();
        transform.Find("Content/user/send_btn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("发送");
        transform.Find("Content/sys/send_btn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("发送");
    }
    #endregion

    /// <summary>
    /// Fills TxtGrid with one label per preset phrase from the PaopaoConf of this active type,
    /// taking the system, other or own list by TxtType; any other TxtType keeps the system list set
    /// as the default. Items are named by index and stacked downward, so item 2 sits at y = -2 ×
    /// cellHeight. Clicking one copies its text into the input and submits it.
    /// </summary>
    private void InitTxtContent()//生成文字快捷键列表
    {
        List<string> dataSource = SingletonInstance<ConfigManager>.Instance.PaopaoConfDict[(int)Info.ActiveType].sysCallTextList;
        switch (Info.TxtType)
        {
            case PaopaoTxtType.systemTxt:
                dataSource = SingletonInstance<ConfigManager>.Instance.PaopaoConfDict[(int)Info.ActiveType].sysCallTextList;
                break;
            case PaopaoTxtType.otherTxt:
                dataSource = SingletonInstance<ConfigManager>.Instance.PaopaoConfDict[(int)Info.ActiveType].otherCallTextList;
                break;
            case PaopaoTxtType.myTxt:
                dataSource = SingletonInstance<ConfigManager>.Instance.PaopaoConfDict[(int)Info.ActiveType].myCallTextList;
                break;
        }
        for (int i = 0; i < dataSource.Count; i++)
        {
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("FixedModule/Prefabs/Paopao/UI_PAOPAO_TXT_ITEM"));
            go.name = i.ToString();
            go.transform.parent = TxtGrid.transform;
            go.transform.localPosition = Vector3.zero + new Vector3(0, -i * TxtGrid.cellHeight, 0f);
            go.transform.localScale = Vector3.one;
            UILabel lb = go.GetComponent<UILabel>();
            TextureLoader.SetUILabel(lb);
            lb.text = dataSource[i];
            UIEventListener.Get(go).onClick = OnSelectPaoPaoTxt;
        }
    }

    /// <summary>
    /// Sizes the background and its click collider by avatar: avatar 2001 gets a 674×588 background
    /// with a 600×500 collider, any other a 580×580 background and collider. For active types below
    /// 7 and type 13 the head icon and labels move left. The loaded object only carries the
    /// texture, so its texture goes to bg and the object is destroyed.
    /// </summary>
    protected virtual void LoadTexture()
    {
        if (Info.AvatarID == 2001)//女性头像
        {
            if (Info.ActiveType < 7 || Info.ActiveType == 13)
            {
                HeadIcon.transform.localPosition = new Vector3(-220, 140, 0);
                UserLabel.transform.localPosition = new Vector3(-220, UserLabel.transform.localPosition.y, 0);
                UserTitleLabel.transform.localPosition = new Vector3(-120, UserTitleLabel.transform.localPosition.y, 0);
            }
            bg.width = 674;
            bg.height = 588;
            BoxCollider bc = bgBtn.GetComponent<BoxCollider>();
            bc.size = new Vector3(600, 500, 0);

        }
        else
        {
            if (Info.ActiveType < 7 || Info.ActiveType == 13)
            {
                HeadIcon.transform.localPosition = new Vector3(-160, 140, 0);
                UserLabel.transform.localPosition = new Vector3(-160, UserLabel.transform.localPosition.y, 0);
                UserTitleLabel.transform.localPosition = new Vector3(-100, UserTitleLabel.transform.localPosition.y, 0);
            }
            bg.width = 580;
            bg.height = 580;
            BoxCollider bc = bgBtn.GetComponent<BoxCollider>();
            bc.size = new Vector3(580, 580, 0);
        }
        Main.Instance.StartLoad("friendPaoPao" + Info.AvatarID, (go, name) =>
        {
            UITexture texture = go.GetComponent<UITexture>();
            bg.mainTexture = texture.mainTexture;
            UnityEngine.Object.Destroy(texture);
            UnityEngine.Object.Destroy(go);
        });
    }

    /// <summary>
    /// Label below the bubble with the sender name; ResetClickState hides it while open and Dispose
    /// destroys it.
    /// </summary>
    protected virtual void AddUserName()
    {
        PaopaoNameLabel = NguiUtil.CreateNewLabel();
        PaopaoNameLabel.transform.parent = transform;
        PaopaoNameLabel.transform.localPosition = new Vector3(0, -430, 1);
        PaopaoNameLabel.transform.localScale = new Vector3(5, 5, 1);
        PaopaoNameLabel.text = Info.SenderName;
    }

    /// <summary>
    /// The server reply listener added here is removed in Dispose; voice buttons go through
    /// VoiceManager, which hands finished recordings to OnRecordVoice.
    /// </summary>
    protected virtual void AddEvent()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRetOptBubble_SC>(OnHandlePaopaoResult);
        VoiceManager.Instance.AddVoiceController(SysVoiceBtn.gameObject, OnRecordVoice);
        UIEventListener.Get(SysTxtBtn.gameObject).onClick = OnRecordTxt;
        VoiceManager.Instance.AddVoiceController(UserVoiceBtn.gameObject, OnRecordVoice);
        UIEventListener.Get(UserTxtBtn.gameObject).onClick = OnRecordTxt;
        UIEventListener.Get(FriendBtn.gameObject).onClick = OnAddFriend;
        UIEventListener.Get(SysDelBtn.gameObject).onClick = OnDelet;
        UIEventListener.Get(UserDelBtn.gameObject).onClick = OnDelet;

        UIEventListener.Get(bgBtn.gameObject).onPress = OnPress;
        UIEventListener.Get(bgBtn.gameObject).onDrag = OnDrag;
        UIEventListener.Get(bgBtn.gameObject).onClick = OnClickBg;
        UIEventListener.Get(SysSendBtn.gameObject).onClick = OnSend;
        UIEventListener.Get(UserSendBtn.gameObject).onClick = OnSend;

        if (HeadIcon != null)
        {
            UIEventListener.Get(HeadIcon).onClick = onShowSocialPanel;
        }
        // Disappear and Dispose clear this timer, so a bubble flung away or disposed before it
        // fires is not timed out.
        if (!IsInBox)//回到泡泡箱中后不用计时
            SetTimeout.Start(TimeOutAndDestroy, 110, true);
    }


    /// <summary>
    /// Opens the sender's social panel and closes this bubble; a zero SenderID only logs an error.
    /// </summary>
    void onShowSocialPanel(GameObject go)
    {
        if (Info.SenderID > 0)
        {
            SocialInfoManager.DispatchEvent(new SocialInfoEvent(SocialInfoEvent.OPEN_SOCIAL_PANEL, Info.SenderID, false));
            Small();
        }
        else
        {
            Debug.LogError(" Info.SenderID :0");
        }
    }

    /// <summary>
    /// Closes the panel and flings the bubble with isDelete true, which reports it through
    /// HandlerPaopao with accept false.
    /// </summary>
    void OnDelet(GameObject obj)
    {
        Small();
        DisappearRandom(true);
    }

    /// <summary>
    /// On timeout a reply bubble is flung away without a report and BACK_IN_BOX is dispatched with
    /// its Info; any other bubble is flung with isDelete true, which reports accept false.
    /// </summary>
    protected virtual void TimeOutAndDestroy()
    {
        Small();
        if (Info.IsReply)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("泡泡已经自动收入泡泡箱..."), 1.5f);
            DisappearRandom();
            PaopaoManager.DispathcEvent(new PaopaoEvent(PaopaoEvent.BACK_IN_BOX, Info));
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("时间太久，泡泡逃走了~~~o~~~"), 1.5f);
            DisappearRandom(true);
        }
    }

    /// <summary>
    /// Runs for every stRetOptBubble_SC this bubble hears, so is_resend is stored on Info for any
    /// reply, but the bubble flies away only for active type 1 or 2 when the reply's bid equals
    /// this bubble's ID.
    /// </summary>
    protected virtual void OnHandlePaopaoResult(BaseEvent e)
    {
        ProtoEvent pe = e as ProtoEvent;
        ProtoMsg.stRetOptBubble_SC msg = pe.GetData<ProtoMsg.stRetOptBubble_SC>();
        Info.isReSend = msg.is_resend == 1u;
        if (Info.ActiveType == 2 || Info.ActiveType == 1)
        {
            if (Info.ID == msg.bid)//必须是自己当前的泡泡才漂走
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("泡泡已发送，请耐心等待对方回应"), 3f);
                DisappearRandom();
            }
        }
    }

    /// <summary>
    /// Drifting pauses while the finger is down or the panel is open, so it does not fight the drag
    /// or the move to the center.
    /// </summary>
    void Update()
    {
        if (isPress || isOpen) return;
        if (FloatBehavior != null)
        {
            FloatBehavior.Update();
        }
    }

    /// <summary>
    /// Real time at the start of the current press, used to tell a quick flick from a slow drag.
    /// </summary>
    private float time;

    // 移动相关
    private Vector3 beginPos;
    /// <summary>
    /// Stores where and when a press starts. On release, a move over 80 units within 0.5 seconds,
    /// while closed and outside the box, is a flick that flings the bubble with isDelete true. From
    /// (0,0) to (200,100) in 0.3 s: rem 1, speed_x = FloatSpeed×30, speed_y = speed_x×100/200, so
    /// the flight keeps the flick's direction.
    /// </summary>
    void OnPress(GameObject obj, bool state)
    {
        if (FloatBehavior.IsDisappear || FloatBehavior.IsFlyToBox) return;

        isPress = state;

        if (isPress)
        {
            beginPos = this.transform.localPosition;
            time = Time.realtimeSinceStartup;
        }
        else
        {
            Vector3 endPos = this.transform.localPosition;
            if (Vector3.Distance(beginPos, endPos) > 80f && Time.realtimeSinceStartup - time < 0.5f && !isOpen && !IsInBox)
            {
                int rem = (endPos.x - beginPos.x) > 0 ? 1 : -1;
                float speed_x = FloatBehavior.FloatSpeed * 30f * rem;
                float speed_y = (speed_x) * (endPos.y - beginPos.y) / (endPos.x - beginPos.x);
                Disappear(speed_x, speed_y, true);
            }
            // Runs on every release, flick or not.
            FloatBehavior.DragEndHandler();
        }
    }

    /// <summary>
    /// Puts the bubble under the pointer, mapping screen pixels into a space 1080 units high
    /// centered on the screen. On a 1920×1080 screen seita is 1, so a pointer at (960,540) maps to
    /// (0,0).
    /// </summary>
    void OnDrag(GameObject go, Vector2 delta)
    {
        Vector3 pos = Input.mousePosition;
        float seita = 1080f / Screen.height;
        this.transform.localPosition = new Vector3(pos.x * seita - Screen.width * seita / 2f, pos.y * seita - 540, 1f);
    }

    /// <summary>
    /// Picks a random horizontal sign with speed between FloatSpeed×30 and FloatSpeed×35, and an
    /// independent vertical sign with speed 12 to 16. Integer Range(0,2) returns 0 or 1, so each
    /// sign has an even chance.
    /// </summary>
    protected void DisappearRandom(bool isDelete = false)
    {
        int random = UnityEngine.Random.Range(0, 2);
        int rem = random < 1 ? 1 : -1;
        float speed_x = UnityEngine.Random.Range(FloatBehavior.FloatSpeed * 30, FloatBehavior.FloatSpeed * 35) * rem;
        random = UnityEngine.Random.Range(0, 2);
        rem = random < 1 ? 1 : -1;
        float speed_y = UnityEngine.Random.Range(12f, 16f) * rem;
        Disappear(speed_x, speed_y, isDelete);
    }

    /// <summary>
    /// Starts the flight away: frees both voice items, cancels the timeout, optionally reports
    /// accept false, then gives the speed to the float behavior and marks it disappearing, which
    /// blocks later presses and clicks. The object is not destroyed here.
    /// </summary>
    private void Disappear(float speed_x, float speed_y, bool isDelete = false)
    {
        if (UserVoiceItem) UserVoiceItem.Dispose();
        if (MineVoiceItem) MineVoiceItem.Dispose();
        SetTimeout.Clear(TimeOutAndDestroy);
        if (isDelete)
            HandlerPaopao(false, null);
        FloatBehavior.SetSpeed(speed_x, speed_y);
        isPress = false;
        FloatBehavior.IsDisappear = true;
        if (currentPP == this) currentPP = null;
    }

    /// <summary>
    /// Closing uses the same toggle as a tap, so it does nothing on a closed bubble and every send
    /// or dismiss path can call it.
    /// </summary>
    public void Small()
    {
        if (isOpen) OnClickBg(null);
    }

    /// <summary>
    /// Toggles the panel. Opening closes the previously opened bubble, shakes to scale 1, fills
    /// content through InitOpenState, moves to the center in 0.5 and raises the panel to
    /// AlertDepth. Closing shakes back to the float's initial scale, reapplies the 1.5 reply
    /// enlargement and hides content and text entry. Ignored while disappearing or flying to the
    /// box.
    /// </summary>
    void OnClickBg(GameObject obj)
    {
        if (FloatBehavior.IsDisappear || FloatBehavior.IsFlyToBox) return;
        isOpen = !isOpen;
        PaopaoShake ps = this.gameObject.GetComponent<PaopaoShake>();
        if (isOpen)
        {
            if (currentPP)
            {
                currentPP.Small();
            }
            currentPP = this;
            ps.DoShake(new Vector3(1.0f, 1.0f, 0f));
            //弹出放大
            bg.gameObject.SetActive(true);
            sys_bg.gameObject.SetActive(false);
            InitOpenState();
            ContentSprite.SetActive(true);
            PaopaoMove pm = gameObject.GetComponent<PaopaoMove>();
            pm.MoveTo(new Vector3(0, 0, 1), 0.5f);
            // The phrase list's depth is derived from this panel's depth, so the panel is raised
            // first.
            var parent = gameObject.GetComponent<UIPanel>();
            parent.depth = ModuleManager.AlertDepth;
            setTxtContentDepth();
        }
        else
        {
            ps.DoShake(new Vector3(FloatBehavior.InitScale, FloatBehavior.InitScale, 0f));
            if (Info.IsReply)
            {
                Vector3 scale = this.transform.localScale;
                this.transform.localScale = new Vector3(scale.x * 1.5f, scale.y * 1.5f, 1);
            }
            if (currentPP == this) currentPP = null;
            ContentSprite.SetActive(false);
            TxtContent.SetActive(false);
        }

        ResetClickState(isOpen);
    }

    /// <summary>
    /// Hides the name label while open; asks PaopaoManager to hide or show this bubble in the box,
    /// dispatches PAOPAO_OPEN or PAOPAO_HIDE, and shows or hides the tips to match.
    /// </summary>
    protected virtual void ResetClickState(bool isOpen)
    {
        if (PaopaoNameLabel != null)
        {
            if (isOpen)
            {
                PaopaoNameLabel.gameObject.SetActive(false);
            }
            else
            {
                PaopaoNameLabel.gameObject.SetActive(true);
            }
        }


        if (isOpen)
        {
            PaopaoManager.Instance.ShowOrHidePaopaoInBox(false, this);
            PaopaoManager.DispathcEvent(new PaopaoEvent(PaopaoEvent.PAOPAO_OPEN, Info));
            PaopaoTipData.Instance.ShowTips(this,Info);
        }
        else
        {
            PaopaoManager.Instance.ShowOrHidePaopaoInBox(true, this);
            PaopaoManager.DispathcEvent(new PaopaoEvent(PaopaoEvent.PAOPAO_HIDE, Info));
            PaopaoTipData.Instance.HideTips();
        }
    }

    /// <summary>
    /// Fills the opened panel. A system bubble shows its configured text and, only when CountTime
    /// is positive for active types 1 and 2, the reward image. A user bubble shows picture,
    /// location, distance and title for active types below 7 or 13, else only a title, then either
    /// the typed text or a voice item built from Data.
    /// </summary>
    protected virtual void InitOpenState()
    {
        if (Info.Type == 1)
        {
            // A missing config for the active type lands in the catch, which shows a placeholder
            // text followed by the type number.
            try
            {
                PaopaoConf conf = SingletonInstance<ConfigManager>.Instance.PaopaoConfDict[(int)Info.ActiveType];
                if (Info.ActiveType <= 6 && Info.ActiveType != 3)
                {
                    SysLabel.text = conf.text;
                    UnityEngine.Object obj = Resources.Load("FixedModule/Texture/paopao/wz1");
                    Texture2D ss = (Texture2D)obj;
                    ybTexture.width = 424;
                    ybTexture.height = 72;
                    ybTexture.mainTexture = ss;
                }
                else
                {
                    SysLabel.text = conf.text;
                }
            }
            catch (Exception)
            {
                SysLabel.text = LanguageXml.GetLanguage("王强快配表") + (int)Info.ActiveType;
            }

            // Puts the reward image 30 units below the label's bottom: a label at y 100 with
            // height 40 gives y 30.
            ybTexture.transform.localPosition = new Vector3(ybTexture.transform.localPosition.x, SysLabel.transform.localPosition.y - SysLabel.height - 30, 1);
            if (PaopaoManager.Instance.CountTime > 0 && (Info.ActiveType == 1 || Info.ActiveType == 2))//元宝奖励的泡泡
            {
                ybTexture.gameObject.SetActive(true);
            }
            else
            {
                ybTexture.gameObject.SetActive(false);
            }
            SystemSprite.gameObject.SetActive(true);
            UserSprite.gameObject.SetActive(false);
        }
        else
        {
            SystemSprite.gameObject.SetActive(false);
            UserSprite.gameObject.SetActive(true);
            if (Info.ActiveType < 7 || Info.ActiveType == 13)
            {
                UserLabel.gameObject.SetActive(false);
                // The particle is reused across opens; it is reparented to the head icon and
                // brought above the bubble.
                if (connectParticle == null)
                    connectParticle = NguiParticle.GetParticle(10001220);
                connectParticle.RenderQueue = 6000;
                connectParticle.SortingOrder = 2;
                connectParticle.transform.parent = HeadIcon.transform;
                connectParticle.transform.localPosition = Vector3.zero;
                connectParticle.transform.localScale = Vector3.one;
                NguiUtil.BringToTop(this.gameObject, connectParticle.gameObject);
                // 如果有 FB头像
                if (Info.SenderFBImage > 0)
                {
                    // SenderFBImage wins over SenderIcon; each callback sets the head texture and
                    // removes the particle, and with neither the particle is removed at once.
                    TextureLoader.LoadFromHttps(string.Format(SocialInfoPanel.FaceBook_Icon_Url_Large, Info.SenderFBImage), (texture) =>
                    {
                        if (HeadIconTex != null)
                        {
                            HeadIconTex.mainTexture = texture;
                        }
                        if (connectParticle != null)
                        {
                            GameObject.Destroy(connectParticle.gameObject);
                        }
                    });
                }
                else if (Info.SenderIcon > 0)
                {
                    TextureLoader.Load(AssetUtil.GetHeroFightIconUrl((int)Info.SenderIcon),
                        (texture) =>
                        {
                            if (HeadIconTex != null)
                            {
                                HeadIconTex.mainTexture = texture;
                            }

                            if (connectParticle != null)
                            {
                                GameObject.Destroy(connectParticle.gameObject);
                            }

                        });
                }
                else if (connectParticle != null)
                {
                    GameObject.Destroy(connectParticle.gameObject);
                }

                UserLabel.text = Info.SenderName;
                LocationConf conf = SingletonInstance<ConfigManager>.Instance.GetLocationConf((int)Info.SenderPos);
                UserPosLabel.text = LanguageXml.GetLanguage("定位") + ":" + conf.area3;

                // SenderDistance 1 to 5 picks the wording from near to very far; any other value
                // leaves the label as it was.
                switch (Info.SenderDistance)
                {
                    case 1:
                        UserDistanceLabel.text = LanguageXml.GetLanguage("距离:近");
                        break;
                    case 2:
                        UserDistanceLabel.text = LanguageXml.GetLanguage("距离:比较");
                        break;
                    case 3:
                        UserDistanceLabel.text = LanguageXml.GetLanguage("距离:有点远");
                        break;
                    case 4:
                        UserDistanceLabel.text = LanguageXml.GetLanguage("距离:很远");
                        break;
                    case 5:
                        UserDistanceLabel.text = LanguageXml.GetLanguage("距离:非常远");
                        break;
                }
                if (Info.IsReply)
                {
                    UserTitleLabel.text = GetReplyPaopaoTitle();
                }
                else
                {
                    UserTitleLabel.text = GetUserPaopaoTitle();
                }
            }
            else
            {
                UserLabel.gameObject.SetActive(true);
                if (Info.IsReply)
                {
                    UserLabel.text = GetReplyPaopaoTitle();
                }
                else
                {
                    UserLabel.text = GetUserPaopaoTitle();
                }
            }
            ybTexture.gameObject.SetActive(false);
            // Data starting with TXT_TAG is a text reply shown with the tag removed; otherwise a
            // voice item is made once and kept in UserVoiceItem for later opens.
            if (Info.Data.IndexOf(VoiceManager.TXT_TAG) == 0)
            {
                Receive_TxtLabel.text = Info.Data.Replace(VoiceManager.TXT_TAG, string.Empty);
                ybTexture.transform.localPosition = new Vector3(ybTexture.transform.localPosition.x, UserLabel.transform.localPosition.y - UserLabel.height - 30, 1);
                // The text takes the reward image's place when that image is hidden or has no
                // texture, otherwise sits one label height below it.
                if (!ybTexture.gameObject.activeSelf || ybTexture.mainTexture == null)
                {
                    Receive_TxtLabel.transform.localPosition = ybTexture.transform.localPosition;
                }
                else
                {
                    Receive_TxtLabel.transform.localPosition = new Vector3(0, ybTexture.transform.localPosition.y - Receive_TxtLabel.height, 1);
                }
            }
            else if (UserVoiceItem == null)
            {
                string id;
                string stepNum;
                string time;
                // [SYS] data marks a virtual bubble played with time 3; other data must split into
                // exactly three |-separated parts (id, step, time), else all three stay empty.
                // abc| |5 gives id abc, step a space, time 5.
                if (Info.Data.IndexOf("[SYS]") == 0)
                {
                    id = Info.Data;
                    time = "3";
                    stepNum = string.Empty;
                    isVirtual = true;
                }
                else
                {
                    string[] msg = Info.Data.Split(new char[] { '|' });
                    if (msg.Length == 3)
                    {
                        id = msg[0];
                        stepNum = msg[1];
                        time = msg[2];
                    }
                    else
                    {
                        id = string.Empty;
                        time = string.Empty;
                        stepNum = string.Empty;
                    }
                }
                ybTexture.transform.localPosition = new Vector3(ybTexture.transform.localPosition.x, UserLabel.transform.localPosition.y - UserLabel.height - 30, 1);
                SingleVoiceItem.GetItem(svi =>
                {
                    UserVoiceItem = svi;
                    UserVoiceItem.Info = new SingleVoiceModel(id, stepNum, time);
                    UserVoiceItem.transform.parent = UserSprite.transform;
                    UserVoiceItem.transform.localScale = Vector3.one;
                    UserVoiceItem.transform.localPosition = new Vector3(0, ybTexture.transform.localPosition.y - (ybTexture.height), 1);
                    UserVoiceItem.Width = 360;
                    if (isFirstOpen)
                    {
                        isFirstOpen = false;
                        UserVoiceItem.OnPlayVoice(null);
                    }
                });
            }

            // Active type 3 hides the add-friend button.
            if (Info.ActiveType == 3)
            {
                FriendBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds an NGUI color-tagged line with the sender in SENDER_COLOR, the local user in
    /// MINE_COLOR and the active type's name; empty when Info or the actor is null.
    /// </summary>
    protected virtual string GetReplyPaopaoTitle()
    {
        if (Info != null && Global.ActorInfo != null)
        {
            return SENDER_COLOR + Info.SenderName + LanguageXml.GetLanguage("[ffffff]回复了") + MINE_COLOR + Global.ActorInfo.UserName + LanguageXml.GetLanguage("[ffffff]的") + PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡");
        }
        return string.Empty;
    }

    /// <summary>
    /// Both branches return the same title; for data without [SYS] it also loads the reward image
    /// into ybTexture along the way.
    /// </summary>
    protected virtual string GetUserPaopaoTitle()
    {
        if (Info.Data.IndexOf("[SYS]") == 0)
        {
            return LanguageXml.GetLanguage("[ffffff]来自：") + SENDER_COLOR + Info.SenderName + LanguageXml.GetLanguage("[ffffff]的") + PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡");
        }
        else
        {
            UnityEngine.Object obj = Resources.Load("FixedModule/Texture/paopao/wz1");
            Texture2D ss = (Texture2D)obj;
            ybTexture.width = 424;
            ybTexture.height = 72;
            ybTexture.mainTexture = ss;
        }
        return LanguageXml.GetLanguage("[ffffff]来自：") + SENDER_COLOR + Info.SenderName + LanguageXml.GetLanguage("[ffffff]的") + PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡");
    }

    /// <summary>
    /// 获取我发送文字的Label位置
    /// </summary>
    /// <returns>The mine txt position.</returns>
    protected Vector3 GetMineVoicePos()
    {
        // Vertical offset of the user's own reply: -100 for type 4, -90 for types 1, 2, 3 and 5,
        // -110 for any other.
        switch (Info.ActiveType)
        {
            case 1: return new Vector3(0, -90, 0);
            case 2: return new Vector3(0, -90, 0);
            case 3: return new Vector3(0, -90, 0);
            case 4: return new Vector3(0, -100, 0);
            case 5: return new Vector3(0, -90, 0);
            default: return new Vector3(0, -110, 0);
        }
    }

    /// <summary>
    /// Reports the bubble with recipient type 0: accepting sends the voice as id| |time, rejecting
    /// an empty payload. Accepting a virtual bubble turns the digits after [SYS] into an int, so
    /// [SYS]12 gives 12, and starts a VirtualPaopaoReply with it.
    /// </summary>
    protected virtual void HandlerPaopao(bool accept, SingleVoiceModel voice)
    {
        string voiceStr;
        if (accept)
            voiceStr = voice.id + "|" + ' ' + "|" + voice.time;
        else
            voiceStr = string.Empty;
        PaopaoManager.Instance.HandlerPaopao(Info, accept, voiceStr, 0);

        if (accept && isVirtual)
        {
            var id = Info.Data.Replace("[SYS]", string.Empty);
            var sysId = System.Convert.ToInt32(id);
            var virtualReply = new VirtualPaopaoReply(sysId);//只能通过 数字 得到要显示的语音所在的范围；
            virtualReply.Start();
        }
    }

    /// <summary>
    /// Sends the typed text with TXT_TAG in front, refusing an empty field or one that still holds
    /// the hint text. Recipient type is 5 for active type 13, else 0; on success it closes and
    /// flings the bubble.
    /// </summary>
    protected virtual void HandlerTxtPaopao()
    {
        if (InputLabel.value != string.Empty && InputLabel.value != LanguageXml.GetLanguage("点击输入文字"))
        {
            uint recvID = 0;
            if (Info.ActiveType == 13)//庄园探险泡泡
            {
                recvID = 5;
            }
            PaopaoManager.Instance.HandlerPaopao(Info, true, VoiceManager.TXT_TAG + InputLabel.value, recvID);
            Small();
            DisappearRandom();
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请输入发送信息"), 1.5f);
        }
    }

    /// <summary>
    /// Keeps the recording for sending and shows it as the user's own voice item: below the reward
    /// image in system content, or mirrored at GetMineVoicePos in user content. The item arrives in
    /// a callback, so the button swap and closing text entry happen there.
    /// </summary>
    protected virtual void OnRecordVoice(SingleVoiceModel voice, GameObject obj)
    {
        this.voice = voice;
        SingleVoiceItem.GetItem(svi =>
        {
            MineVoiceItem = svi;
            MineVoiceItem.Info = voice;
            if (Info.Type == 1)
            {
                MineVoiceItem.transform.parent = SystemSprite.transform;
                MineVoiceItem.transform.localPosition = new Vector3(0, ybTexture.transform.localPosition.y - ybTexture.height, 1);
            }
            else
            {
                MineVoiceItem.transform.parent = UserSprite.transform;
                MineVoiceItem.transform.localPosition = GetMineVoicePos();
                MineVoiceItem.Reverse = true;
            }
            MineVoiceItem.transform.localScale = Vector3.one;
            MineVoiceItem.Width = 360;

            afterRecordShow();
            hidTxtInput();
        });
    }

    /// <summary>
    /// 录制声音后
    /// </summary>
    protected virtual void afterRecordShow()
    {
        // Swaps the record buttons for the send button. User bubbles also show the own-reply
        // label, 25 units higher for voice than text: for active type 1 the y is -90 for text and
        // -65 for voice.
        isReply = true;
        if (Info.Type == 1)
        {
            SysVoiceBtn.gameObject.SetActive(false);
            SysTxtBtn.gameObject.SetActive(false);
            SysSendBtn.gameObject.SetActive(true);
        }
        else
        {
            UserVoiceBtn.gameObject.SetActive(false);
            UserTxtBtn.gameObject.SetActive(false);
            UserSendBtn.gameObject.SetActive(true);
            MineLabel.gameObject.SetActive(true);
            if (isSendTxt)
            {
                MineLabel.transform.localPosition = new Vector3(MineLabel.transform.localPosition.x, GetMineVoicePos().y, 1);
            }
            else
            {
                MineLabel.transform.localPosition = new Vector3(MineLabel.transform.localPosition.x, GetMineVoicePos().y + 25, 1);
            }
        }
    }

    /// <summary>
    /// 隐藏文字输入框
    /// </summary>
    void hidTxtInput()
    {
        // Goes back to voice mode, so a later send uses the recording.
        isSendTxt = false;
        TxtContent.SetActive(isSendTxt);
    }

    /// <summary>
    /// Toggles text mode and shows or hides the text entry to match.
    /// </summary>
    protected virtual void OnRecordTxt(GameObject obj)
    {
        isSendTxt = !isSendTxt;
        setTxtContentDepth();
    }

    /// <summary>
    /// 点击快捷输入文字
    /// </summary>
    /// <param name="go"></param>
    protected virtual void OnSelectPaoPaoTxt(GameObject go)
    {
        // The preset phrase replaces the input and is submitted at once.
        string txt = go.GetComponent<UILabel>().text;
        InputLabel.value = txt;
        OnTxtSubmit();
    }

    /// <summary>
    /// Puts the hint back into an empty input, shows the text entry per isSendTxt, and sets the
    /// phrase list's scroll panel one depth above this bubble's panel so it draws on top.
    /// </summary>
    private void setTxtContentDepth()
    {
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("设置层级"));
        }
        if (InputLabel.value == string.Empty)
        {
            InputLabel.value = LanguageXml.GetLanguage("点击输入文字");
        }
        TxtContent.SetActive(isSendTxt);
        TxtContent.transform.Find("scrollView").GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth + 1;
    }

    /// <summary>
    /// Sends message 40004 with the sender's ID and 1 through SocketManager; no reply is handled
    /// here.
    /// </summary>
    protected void OnAddFriend(GameObject obj)
    {
        SocketManager.Send(40004u, Info.SenderID, 1);
    }

    /// <summary>
    /// For active types 1 and 2 sent by the local user or with no sender, recipients are chosen in
    /// the selection panel first; every other case sends right away.
    /// </summary>
    protected virtual void OnSend(GameObject obj)
    {
        if ((Info.ActiveType == uint.Parse("2") || Info.ActiveType == uint.Parse("1")))
        {
            if (Info.SenderID == Global.ActorInfo.UserID || Info.SenderID == 0)
            {
                ShowSelectPanel();
            }
            else
            {
                SendPaopao();
            }
        }
        else
        {
            SendPaopao();
        }
    }

    /// <summary>
    /// Destroys any earlier selection panel at once, then loads a new one into the scene's UI layer
    /// at AlertDepth, linked back to this bubble; nothing loads when the scene has no UI layer.
    /// </summary>
    protected void ShowSelectPanel(bool isMulti = false)
    {
        if (SelectPanel)
        {
            SelectPanel.IsMulti = isMulti;
            GameObject.DestroyImmediate(SelectPanel.gameObject);
        }
        if (SceneManager.Instance.Scene.UILayer != null)
        {
            Main.Instance.StartLoad("UI_PAOPAO_SELECT_USER", (go, name) =>
            {
                SelectPanel = go.AddComponent<PaopaoSelectUserPanel>();
                SelectPanel.Paopao = this;
                SelectPanel.IsMulti = isMulti;
                go.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
                go.transform.localPosition = Vector3.zero;
                go.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
            });
        }
    }

    /// <summary>
    /// Text mode goes through HandlerTxtPaopao, which closes and flings only on valid input; voice
    /// mode reports acceptance with the recording, then closes and flings.
    /// </summary>
    private void SendPaopao()
    {
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("发送泡泡"));
        }
        if (isSendTxt)
        {
            HandlerTxtPaopao();

        }
        else
        {
            HandlerPaopao(true, voice);
            Small();
            DisappearRandom();
        }
    }

    /// <summary>
    /// Cancels the timeout and removes the server listener so the bubble gets no later callbacks,
    /// then destroys the name label and particle it created.
    /// </summary>
    public virtual void Dispose()
    {
        if (Global.IsDebug)
        {
            Debug.Log("paopao-------------------------RemoveMsgListener");
        }
        SetTimeout.Clear(TimeOutAndDestroy);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetOptBubble_SC>(OnHandlePaopaoResult);
        if (PaopaoNameLabel)
        {
            DestroyImmediate(PaopaoNameLabel.gameObject);
        }

        if (connectParticle)
        {
            DestroyImmediate(connectParticle);
        }
    }

    /// <summary>
    /// Shows the typed text as the user's own reply at the per-type offset from GetMineVoicePos.
    /// </summary>
    protected virtual void SetMineTxtPos()
    {
        Mine_TxtLabel.text = InputLabel.value;
        Mine_TxtLabel.transform.localPosition = GetMineVoicePos();
    }

    /// <summary>
    /// Shows the entry and switches to the send-button state; nothing is sent until OnSend.
    /// </summary>
    protected virtual void OnTxtSubmit()
    {
        SetMineTxtPos();
        afterRecordShow();

    }

    /// <summary>
    /// 手动销毁泡泡
    /// </summary>
    public void ManualDestroy()
    {
        // Dispose runs first so the timer and listener are gone before the object is destroyed.
        Dispose();
        GameObject.Destroy(gameObject);
    }
}
