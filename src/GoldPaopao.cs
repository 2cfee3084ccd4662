/*
 * Runs a progress bubble that becomes active once Info.Max is above zero. While active it shows
 * progress and a countdown in one of two state views, the small one while closed and the big one
 * while open. AddEvent subscribes to server messages for progress changes, countdown end, reward
 * results and errors, and Dispose removes them again. A one-second timer started by CountOverTime
 * lowers overTime until isOver becomes true, which switches the reward button flag and shows the
 * views' finished text. InitView must run first, since it builds the active panel and both views
 * that these handlers use.
 */
using ProtoMsg;
using UnityEngine;


public class GoldPaopao : BasePaopao
{
    /// <summary>
    /// Panel found under ContentSprite that replaces the user and system panels while the bubble is
    /// active. It holds the status text, the reward button and the text button.
    /// </summary>
    protected GameObject ActiveSprite;
    protected UILabel ActiveLabel;
    protected UISprite SendBtn;
    protected UIButton ActiveTxtBtn;
    protected IGoldStateView BigView;
    protected IGoldStateView SmallView;
    /// <summary>
    /// View currently attached to the bubble. It is set only through SetStateView.
    /// </summary>
    protected IGoldStateView CurrentView;
    /// <summary>
    /// Becomes true the first time Info.Max is above zero; nothing in this class clears it again.
    /// </summary>
    protected bool isActive = false;
    protected bool isOver;
    /// <summary>
    /// Seconds left, taken from Info.OverTime when a countdown starts and lowered once per tick.
    /// </summary>
    protected int overTime = 0;

    public GoldPaopao()
        : base()
    {
    }

    protected override void InitView()
    {
        base.InitView();
        ActiveSprite = ContentSprite.transform.Find("active").gameObject;
        ActiveSprite.SetActive(false);
        ActiveLabel = CommonUtil.GetComponent<UILabel>(ActiveSprite.transform, "Label");
        SendBtn = CommonUtil.GetComponent<UISprite>(ActiveSprite.transform, "send_btn");
        ActiveTxtBtn = CommonUtil.GetComponent<UIButton>(ActiveSprite.transform, "txt_btn");
        UIEventListener.Get(ActiveTxtBtn.gameObject).onClick = OnRecordTxt;
        UIEventListener.Get(SendBtn.gameObject).onClick = OnGetReward;


        // Both views are built up front and hidden; SetStateView later shows one and parents it
        // under this bubble.
        SmallView = new SmallGoldStateView();
        BigView = new BigGoldStateView();
        SmallView.Trans.gameObject.SetActive(false);
        BigView.Trans.gameObject.SetActive(false);
        // An OverTime of zero counts as finished. CountOverTime below then returns without
        // starting the timer, and the view shows its finished text at once.
        isOver = Info.OverTime == 0;

        UserSendBtn.transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("发送");
        SysSendBtn.transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("发送");
        SendBtn.transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("领奖");
        // A bubble that is already running when built starts in the small view; ResetClickState
        // swaps to the big one on opening.
        if (Info.Max > 0){
            isActive = true;
            SetStateView(SmallView);
            if (isOver)
            {
                this.CurrentView.Over();
            }
            CountOverTime();
        }
    }

    
    protected override void OnTxtSubmit() {
        // While the active panel has replaced both the user and system panels, submitted text only
        // repositions the player's own text instead of going through the base submit.
        if(UserSprite.gameObject.activeSelf || SystemSprite.gameObject.activeSelf){
            base.OnTxtSubmit();
        }
        else{
            SetMineTxtPos();
        }
    }

    protected override void TimeOutAndDestroy()
    {
        // On timeout the bubble is not destroyed: it shrinks, shows a notice for 1.5 seconds and
        // flies into the box.
        this.Small();
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("泡泡已经自动收入泡泡箱..."), 1.5f);

        FloatBehavior.FlyToBox();
    }
    protected override void LoadTexture()
    {
        // Loaded synchronously from Resources; the cast requires the asset to be a Texture2D.
        UnityEngine.Object obj = Resources.Load("FixedModule/Texture/paopao/gold/1");
        this.bg.mainTexture = (Texture2D)obj;
    }

    protected override void AddEvent()
    {
        base.AddEvent();
        // Each listener added here has a matching RemoveMsgListener in Dispose. Every handler acts
        // only on messages whose bid equals Info.ID.
        ProtoManager.AddMsgListener<stRetBubbleGoldChange_SC>(this.OnStateChange);
        ProtoManager.AddMsgListener<stRetBubbleGoldEnd_SC>(this.OnGoldEnd);
        ProtoManager.AddMsgListener<stRetBubbleGoldRew_SC>(this.OnRewardResult);
        ProtoManager.AddMsgListener<stRetBubbleError_SC>(this.OnError);
    }

    void OnGoldEnd(BaseEvent e)
    {
        ProtoEvent evt = e as ProtoEvent;
        stRetBubbleGoldEnd_SC cmd = evt.GetData<stRetBubbleGoldEnd_SC>();
        if (cmd.bid == this.Info.ID)
        {
            // Zeroing OverTime matches the rule used by InitView and OnStateChange, where an
            // OverTime of 0 means over. CheckIsEnd then expects CurrentView to have been set by
            // SetStateView.
            this.Info.OverTime = 0;
            isOver = true;
            CheckIsEnd();
        }
    }

    void OnStateChange(BaseEvent e)
    {
        ProtoEvent evt = e as ProtoEvent;
        stRetBubbleGoldChange_SC cmd = evt.GetData<stRetBubbleGoldChange_SC>();
        // Logged before the bid check, so it reports changes for any bubble id.
        Debug.Log(LanguageXml.GetLanguage("泡泡状态改变。...") + cmd.max + "|" + cmd.over_time);
        if (cmd.bid == this.Info.ID)
        {
            this.Info.Max = cmd.max;
            this.Info.Process = cmd.process;
            this.Info.OverTime = cmd.over_time;
            isOver = Info.OverTime == 0;

            // On first activation a waiting bubble picks the view that matches its open state.
            // Later changes keep whichever view is current.
            if (this.isActive == false && Info.Max > 0)
            {
                this.isActive = true;
                if(this.isOpen){
                    this.SetStateView(BigView);
                }else{
                    this.SetStateView(SmallView);
                }
            }

            if (this.isActive)
            {
                ShowActiveState();

                if (this.CurrentView != null)
                {
                    this.CurrentView.ChangeProcess(this.Info.Process, this.Info.Max);
                    // Restarts the countdown from the new over_time. With over_time 0, isOver is
                    // already true and CountOverTime returns at once.
                    this.CountOverTime();
                }
            }
        }
    }




    void OnError(BaseEvent e)
    {
        ProtoEvent evt = e as ProtoEvent;
        stRetBubbleError_SC cmd = evt.GetData<stRetBubbleError_SC>();
        if (cmd.bid == this.Info.ID)
        {
            // Codes 1 to 4 show a message and call DisappearRandom(false); codes 2 to 4 shrink the
            // bubble first through OnErrorHandler. Codes 8 and 9 only show a message, and any
            // other code is ignored.
            switch (cmd.err_code)
            {
                case 1:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("泡泡已经过期了……"), 3f);
                    DisappearRandom(false);
                    break;
                case 2:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("很遗憾，人数已满，本次报名失败，下次请再接再厉"), 3f);
                    OnErrorHandler();
                    break;
                case 3:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("很遗憾，此次无人参与，任务失败，下次请再接再厉"), 3f);
                    OnErrorHandler();
                    break;
                case 4:
                    PopGetItem.ShowSimplePop(PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡的奖励已经领取过了……"), 3f);
                    OnErrorHandler();
                    break;
                case 8:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("他今天太累了，请明天再找他帮忙吧！~~~"), 3f);
                	break;
                case 9:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此泡泡已经送达过该玩家处啦，请换一个人发送吧"), 3f);
                break;
            }
        }
    }

    void OnErrorHandler()
    {
        this.Small();
        DisappearRandom(false);
    }

    void OnGetReward(GameObject obj)
    {
        Debug.Log(LanguageXml.GetLanguage("领取泡泡奖励"));
        // The bubble is shrunk and DisappearRandom is called as soon as the request is made,
        // before the server answers. OnRewardResult runs the same step when the matching result
        // arrives.
        this.AfterGetRewardResult();

        stReqBubbleGoldRew_CS cmd = new stReqBubbleGoldRew_CS();
        cmd.bid = this.Info.ID;
        ProtoManager.Send(cmd);
    }



    void OnRewardResult(BaseEvent e)
    {
        ProtoEvent evt = e as ProtoEvent;
        stRetBubbleGoldRew_SC cmd = evt.GetData<stRetBubbleGoldRew_SC>();
        Debug.Log(LanguageXml.GetLanguage("奖励领取成功") + (cmd.bid == this.Info.ID));
        if (cmd.bid == this.Info.ID)
        {
            this.AfterGetRewardResult();
        }
    }

    /// <summary>
    /// Subclasses can override this; here the bubble shrinks and then calls DisappearRandom(false).
    /// </summary>
    protected virtual void AfterGetRewardResult()
    {
        this.Small();
        DisappearRandom(false);
    }

    protected override void InitOpenState()
    {
        base.InitOpenState();

        if(Info.Type != 1 && Info.ActiveType == 7)
        {
            UserSendBtn.gameObject.SetActive(true);
        }

        if(isActive)
        {
            ShowActiveState();
        }
    }

    protected virtual void ShowActiveState()
    {
        SystemSprite.SetActive(false);
        UserSprite.SetActive(false);
        ActiveSprite.SetActive(true);
        ActiveLabel.text = LanguageXml.GetLanguage("任务已开始，支持人数越多奖励越丰厚，赶紧在聊天频道里呼吁大家一起参与吧。");
        // While the countdown runs, the reward button gets the flag true; CheckIsEnd passes false
        // once isOver is set.
        if (!isOver)
        {
            NguiUtil.SetGreyAndBoxCollider(SendBtn.gameObject, true);
        }
    }

    /// <summary>
    /// 启动倒计
    /// </summary>
    void CountOverTime()
    {
        if (isOver)
        {
            return;
        }
        this.overTime = (int)Info.OverTime;
        SetInterval.Start(TimeHandler, 1f, true);
    }

    protected void TimeHandler()
    {
        // For example, with OverTime 3 the first two ticks show 2 and 1. The third tick reaches 0,
        // sets isOver, clears the timer and lets CheckIsEnd show the finished text.
        overTime--;
        if (overTime <= 0)
        {
            isOver = true;
            SetInterval.Clear(TimeHandler);
        }
        CheckIsEnd();
    }

    /// <summary>
    /// Called on each tick and from OnGoldEnd. It shows the remaining seconds while running, or the
    /// finished text plus the reward button flag false once over.
    /// </summary>
    protected virtual void CheckIsEnd()
    {
        if (isOver)
        {
            NguiUtil.SetGreyAndBoxCollider(SendBtn.gameObject, false);
            this.CurrentView.Over();
        }
        else
        {
            this.CurrentView.ChangeCountTime(overTime);
        }
    }

    protected override void ResetClickState(bool isOpen)
    {
        base.ResetClickState(isOpen);
        BoxCollider collider = this.bgBtn.GetComponent<BoxCollider>();
        // Opening moves an active bubble (Max above zero) to BigView and closing moves it back to
        // SmallView; a bubble that is not active gets no view here.
        if (isOpen)
        {
            collider.size = new Vector3(680f, 450f, 0f);

            if (Info.Max > 0)
            {
                this.SetStateView(BigView);
            }
        }
        else
        {
            if (Info.Max > 0)
            {
                this.SetStateView(SmallView);
            }
        }
    }

    private void SetStateView(IGoldStateView view)
    {
        // The outgoing view is hidden first even when view is null; in that case CurrentView keeps
        // its old value but stays hidden.
        if (this.CurrentView != null && this.CurrentView.Trans != null)
        {
            this.CurrentView.Trans.gameObject.SetActive(false);
        }
        if (view == null)
        {
            return;
        }
        this.CurrentView = view;
        Transform tm = this.CurrentView.Trans;
        if (tm == null)
        {
            return;
        }
        tm.gameObject.SetActive(true);
        tm.parent = this.transform;
        tm.localPosition = Vector3.zero;
        tm.localScale = Vector3.one;

        // Each switch redraws progress and, when isOver is set, the finished text, so the newly
        // shown view matches the current state.
        this.CurrentView.ChangeProcess(Info.Process, Info.Max);
        if(isOver)
        {
             this.CurrentView.Over();
        }
    }

    protected override string GetReplyPaopaoTitle()
    {
        // NGUI hex color tags such as [ffffff] color the sender name differently from the rest of
        // the title.
        return LanguageXml.GetLanguage("[ffffff]来自：") + SENDER_COLOR + Info.SenderName + LanguageXml.GetLanguage("[ffffff]的") + PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡\n报名参加可获得丰厚奖励，名额有限，赶紧抢一下吧");
    }

    protected override string GetUserPaopaoTitle()
    {
        return SENDER_COLOR + Info.SenderName + LanguageXml.GetLanguage("[ffffff]向你发出了") + PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡，抢到泡泡的玩家直接获得大量铜币奖励，赶紧抢夺哟！~");
    }

    protected override void HandlerPaopao(bool accept, SingleVoiceModel voice)
    {
        string param;
        if (voice == null)
        {
            param = string.Empty;
        }
        else
        {
            // Voice id and time are joined with "| |"; for example, an id of 42 and a time of 7
            // give "42| |7". Without a recording the parameter is empty.
            param = voice.id + "| |" + voice.time;
        }
        PaopaoManager.Instance.HandlerPaopao(Info, accept, param, 0);
    }

    protected override void OnSend(GameObject obj) 
    {
        // Info.Type 1 opens the select panel, passing true only for ActiveType 8 and 9. Any other
        // type accepts the bubble at once with the recorded voice, if any, then shrinks it.
        if(Info.Type == 1)
        {
          
            if(Info.ActiveType == 9 || Info.ActiveType == 8) // 群起淬炼宝物  群起打赏金挂
            {
                ShowSelectPanel(true);
            }
            else
            {
                ShowSelectPanel(false);
            }
        }
        else
        { 
            this.HandlerPaopao(true, this.voice);
            Small();
        }
    } 
   
    protected virtual void AfterUserHelpBehavior()
    {
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("恭喜您报名成功，您可在泡泡箱内查看本次财神泡泡进度和领取奖励。^_^"), 3f);
        if(!IsInBox){
           FloatBehavior.FlyToBox();
        }
    }

    protected virtual void AfterSendMission()
    {
        PopGetItem.ShowSimplePop(PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡发送成功，请在已收到泡泡箱中查看"), 3f);
        FlyToBoxTab();
    }


    protected override void OnHandlePaopaoResult(BaseEvent e)
    {
        // The base handler runs first; DoHanlderResult then acts only when cmd_info.bid equals
        // Info.ID.
        base.OnHandlePaopaoResult(e);
        ProtoEvent evt = e as ProtoEvent;
        stRetOptBubble_SC cmd_info = evt.GetData<stRetOptBubble_SC>();
        DoHanlderResult(cmd_info);
    }

    protected virtual void DoHanlderResult(stRetOptBubble_SC cmd_info)
    {
        // Type 2 runs AfterUserHelpBehavior and Type 1 runs AfterSendMission; any other type, or a
        // different bid, does nothing.
        if(Info.Type == 2 && Info.ID == cmd_info.bid)
        {
            Debug.Log("paopao-------------------------AfterUserHelpBehavior");
            this.AfterUserHelpBehavior();
        }
        else if(Info.Type == 1 && Info.ID == cmd_info.bid)
        {
            Debug.Log("paopao-------------------------AfterSendMission");
            this.AfterSendMission();
        }
    }

    protected void FlyToBoxTab()
    {
        // Without the box module there is no target, so the bubble is disposed at once and
        // RemovePaopao is not called.
        PaopaoBox module = ModuleManager.GetModuleByType(ModuleEnum.UI_PAOPAO_BOX) as PaopaoBox;
        if(module)
        {
            FloatBehavior.IsFlyToBox = true;
            Transform tm = module.ReceiveSprite;

            // Both tweens last 0.5 seconds. The position tween heads to the box's ReceiveSprite
            // and calls FlyEnd when done, while the scale tween shrinks the bubble to zero over
            // the same time.
            TweenPosition tp = this.gameObject.AddComponent<TweenPosition>();
            tp.from = this.transform.localPosition;
            tp.to = tm.localPosition;
            tp.duration = 0.5f;
            tp.AddOnFinished(FlyEnd);
            tp.Play(true);

            TweenScale ts = this.gameObject.AddComponent<TweenScale>();
            ts.from = this.transform.localScale;
            ts.to = new Vector3 (0, 0, 0);
            ts.duration = 0.5f;
            ts.Play(true);
        }
        else
        {
            Dispose();
        }
    }

    void FlyEnd()
    {
        // Both tween components are removed before Dispose, then PaopaoManager drops this bubble
        // by Info.ID.
        TweenScale cdts = this.gameObject.GetComponent<TweenScale>();
        if (cdts != null)
        {
            GameObject.DestroyImmediate(cdts);
        }
        TweenPosition ts = this.gameObject.GetComponent<TweenPosition>();
        if (ts != null)
        {
            GameObject.DestroyImmediate(ts);
        }
        this.Dispose();
        PaopaoManager.Instance.RemovePaopao(Info.ID, true);
    }

    public override void Dispose()
    {
        // Destroys both view objects, clears the countdown timer and removes the four listeners
        // added in AddEvent.
        base.Dispose();
        if (SmallView != null && SmallView.Trans != null)
        {
            GameObject.DestroyImmediate(SmallView.Trans.gameObject);
        }
        if (BigView != null && BigView.Trans != null)
        {
            GameObject.DestroyImmediate(BigView.Trans.gameObject);
        }
        SetInterval.Clear(TimeHandler);
        ProtoManager.RemoveMsgListener<stRetBubbleGoldChange_SC>(this.OnStateChange);
        ProtoManager.RemoveMsgListener<stRetBubbleGoldEnd_SC>(this.OnGoldEnd);
        ProtoManager.RemoveMsgListener<stRetBubbleGoldRew_SC>(this.OnRewardResult);
        ProtoManager.RemoveMsgListener<stRetBubbleError_SC>(this.OnError);
        
        if(SelectPanel != null)
        {
            GameObject.DestroyImmediate(SelectPanel.gameObject);
        }
    }
}

/// <summary>
/// 大的状态显示
/// </summary>
public class BigGoldStateView : IGoldStateView
{
    protected GameObject obj;
    protected UISprite Bar;
    protected UILabel TimeLabel;
    protected UILabel ProcessLabel;
    /// <summary>
    /// Bar scale at construction, used by ChangeProcess as the full-progress size.
    /// </summary>
    protected Vector3 OrgVect3;

    public BigGoldStateView() : base()
    {
        // CreateGameObj is virtual and called from this constructor, so SmallGoldStateView's
        // override chooses the prefab before the child lookups below run.
        CreateGameObj();
        TimeLabel = CommonUtil.GetComponent<UILabel>(this.obj.transform, "time_label");
        ProcessLabel = CommonUtil.GetComponent<UILabel>(this.obj.transform, "process_label");
        Bar = CommonUtil.GetComponent<UISprite>(this.obj.transform, "process_bar");
        OrgVect3 = Bar.transform.localScale;

    }

    protected virtual void CreateGameObj()
    {
        UnityEngine.Object obj = Resources.Load("FixedModule/Prefabs/Paopao/UI_BIG_STATE_VIEW");
        this.obj = (GameObject)GameObject.Instantiate(obj);
        TextureLoader.SetUISpriteAndLabel(this.obj.transform, "UI_BIG_STATE_VIEW");
    }


    public Transform Trans
    {
        get
        {
            // Unity's overloaded == treats a destroyed GameObject as null, so Trans returns null
            // after Dispose has destroyed the object.
            if (obj == null)
            {
                return null;
            }
            return obj.transform;
        }
    }

    public virtual void ChangeCountTime(int time)
    {
        TimeLabel.text = LanguageXml.GetLanguage("倒计时：") + time + LanguageXml.GetLanguage("秒");
    }

    public void ChangeProcess(uint current, uint max)
    {
        if (Bar == null)
        {
            return;
        }
        // Bar width is progress times the original width. With current 3, max 10 and an original x
        // scale of 200, the bar gets x 60 and the label reads 3/10.
        Bar.transform.localScale = new Vector3((current * OrgVect3.x) / max, OrgVect3.y, 1);
        ProcessLabel.text = current + "/" + max;
    }

    public virtual void Over()
    {
        TimeLabel.text = LanguageXml.GetLanguage("请点击领取奖励");
    }
}

/// <summary>
/// 小的状态显示
/// </summary>
public class SmallGoldStateView : BigGoldStateView
{
    public SmallGoldStateView()
        : base()
    {

    }

    protected override void CreateGameObj()
    {
        UnityEngine.Object obj = Resources.Load("FixedModule/Prefabs/Paopao/UI_SMALL_STATE_VIEW");
        this.obj = (GameObject)GameObject.Instantiate(obj);
        TextureLoader.SetUISpriteAndLabel(this.obj.transform, "UI_SMALL_STATE_VIEW");
    }

    /// <summary>
    /// The small layout shows only the seconds, and Over below uses its own short finished text.
    /// </summary>
    public override void ChangeCountTime(int time)
    {
        TimeLabel.text = time + LanguageXml.GetLanguage("秒");
    }

    public override void Over()
    {
        TimeLabel.text = LanguageXml.GetLanguage("可领取");
    }
}
