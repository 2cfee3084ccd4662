/*
 * Runs the dialog panel shown when the hero talks to a function NPC. OnShow hides the toolbar, the
 * other players and NPCs, points the camera at the target NPC, subscribes to the messages for the
 * NPC's type and calls UpdateInfo. UpdateInfo fills the title, the text and the two buttons for
 * the banquet, team wanted or criminal activity case, and OnHide undoes all of it. The button
 * handlers branch on the NPC type and, for the activity case, on the text a show method last wrote
 * on each button, so that label also decides what a click does. The activity state is kept in
 * stAckCriminalActInfo, which server replies update in place and copy to ActiveManager.
 */
using UnityEngine;
using ProtoMsg;

public class FunctionNpcDialogPanel : AppModule
{
    /// <summary>
    /// 藏宝任务
    /// </summary>
    string WANTED_TASK_LABEL = LanguageXml.GetLanguage("藏宝任务");
    /// <summary>
    /// 立即前往
    /// </summary>
    string GO_NOW_LABEL = LanguageXml.GetLanguage("立即前往");
    /// <summary>
    /// 放弃任务
    /// </summary>
    string GIVE_UP_LABEL = LanguageXml.GetLanguage("放弃任务");
    /// <summary>
    /// 随便看看
    /// </summary>
    string CANCEL_LABEL = LanguageXml.GetLanguage("随便看看");
    /// <summary>
    /// 大侠有何贵干？
    /// </summary>		
    string INIT_TITLE_LABEL = LanguageXml.GetLanguage("大侠有何贵干");
    /// <summary>
    /// 奖励
    /// </summary>
    string REWARD_LABEL = LanguageXml.GetLanguage("奖励");
    /// <summary>
    /// 放弃当前任务则损失今日一次藏宝任务机会，是否确定放弃？剩余藏宝任务次数：
    /// </summary>
    string GIVE_UP_TIP = LanguageXml.GetLanguage("放弃当前任务则损失今日一次藏宝任务机会，是否确定放弃？剩余藏宝任务次数：");
    /// <summary>
    /// Daily task count shown in the give-up prompt as the maximum minus accept_cnt over this
    /// value, so accept_cnt 2 reads 3/5.
    /// </summary>
    private const uint MAX_WANTED_TASK_NUM = 5;
    /// <summary>
    /// Number of reward slots. ShowReward clamps the parsed reward count to it, and CheckAddReward
    /// walks slots reward0 through reward4.
    /// </summary>
    private const int MAX_WANTED_RWD_NUM = 5;
    /// <summary>
    /// 最近江湖上大盗横行，望诸位侠客能前来相助，六扇门必有重谢！
    /// </summary>
    string WANTED_TASK_DIALOG = LanguageXml.GetLanguage("最近江湖上大盗横行，望诸位侠客能前来相助，六扇门必有重谢！");
    /// <summary>
    /// 抓捕闹事的
    /// </summary>
    string WANTED_TASK_DES = LanguageXml.GetLanguage("抓捕闹事的");

    string DRINK_LABEL = LanguageXml.GetLanguage("开启宴席");
    /// <summary>
    /// UpdateDrinkView replaces $name with a camp name chosen from campId.
    /// </summary>
    string DRINK_DES1 = LanguageXml.GetLanguage("当今武林，皆是有为之士，热闹非凡，$name等待像少侠这样的才俊已经多时了，少侠远道而来，想必饿了，我等早已备下酒菜，待到盟主号令，宴请来自五湖四海的少年英才，来我$name欢聚一堂，大家喝个尽兴。");

    string TEAM_TASK_LABEL = LanguageXml.GetLanguage("接取任务");
    /// <summary>
    /// $num becomes the remaining team wanted reward count; [FF0000]...[-] is NGUI colour markup
    /// around it.
    /// </summary>
    string TEAM_TASK_ACCESS = LanguageXml.GetLanguage("近日城中动荡，不少亡命之徒逃出监狱，你能帮我抓他们回来吗？队长将有额外奖励，今日你还可以拿到[FF0000]$num[-]次奖励");
    /// <summary>
    /// showTeamWantedNpcUI fills $num with the remaining count, $loop with the task's loopId and
    /// $name with the monster's configured name.
    /// </summary>
    string TEAM_TASK_ACCESSED = LanguageXml.GetLanguage("抓捕$name（$loop/10），今日你还可以拿到[FF0000]$num[-]次奖励");

    private UILabel rwdTitleTxt;
    private UILabel sltTitleTxt;
    private UILabel npcNameTxt;
    private UILabel contentTxt;
    private UILabel confirmTxt;
    private UILabel cancelTxt;

    private GameObject dialogGo;
    private GameObject selectBtnGo;
    private GameObject rewardGo;
    private GameObject nextGo;
    private GameObject skipBtn;
    private MapCameraController mapCameraController;

    /// <summary>
    /// Activity state for the active NPC type, where criminal_id 0 means no task has been taken.
    /// Server replies overwrite its fields in place, and while it is null OnNextClick does nothing.
    /// </summary>
    private stAckCriminalActInfo_SC stAckCriminalActInfo;
    /// <summary>
    /// Set once a start request is sent. While true, the select buttons are swapped for the reward
    /// view and CheckAddReward fills slots; the next full-screen tap clears it.
    /// </summary>
    private bool isReqWanted;
    /// <summary>
    /// Reward entries parsed by ShowReward, their count clamped to MAX_WANTED_RWD_NUM, and the slot
    /// index CheckAddReward is currently filling.
    /// </summary>
    private string[] rewadList;
    private int rwdTotalNum;
    private int addIndex;
    private GameObject activeBtn;
    private GameObject cancelBtn;
    private Npc targetNpc;
    private FunctionNpcModel functionNpcModel;

    //宴席
    SelectDrinkActiveTimeView selectDrinkTimeView;

    protected override void OnAwake()
    {

        // Caches the labels and groups and hides the dialog, skip, select and reward parts. It
        // then slides the top bar down from 170 units above and the bottom bar up from 318 units
        // below over 0.3 s; each tween targets the aligned position read before the offset.
        rwdTitleTxt = transform.Find("reward/titleTxt").GetComponent<UILabel>();
        sltTitleTxt = transform.Find("select/titleTxt").GetComponent<UILabel>();
        npcNameTxt = transform.Find("bottomBg/dialog/npcNameTxt").GetComponent<UILabel>();
        contentTxt = transform.Find("bottomBg/dialog/contentTxt").GetComponent<UILabel>();
        confirmTxt = transform.Find("select/confirmTxt").GetComponent<UILabel>();
        cancelTxt = transform.Find("select/cancelTxt").GetComponent<UILabel>();

        dialogGo = transform.Find("bottomBg/dialog").gameObject;
        selectBtnGo = transform.Find("select").gameObject;
        rewardGo = transform.Find("reward").gameObject;
        nextGo = transform.Find("bottomBg/dialog/nextSprite").gameObject;
        skipBtn = transform.Find("ClickSkip").gameObject;
        dialogGo.SetActive(false);
        skipBtn.SetActive(false);
        SetBtnActive(false, false);
        ResizeUtil.AlignToTop(skipBtn);
        GameObject go = transform.Find("topBg").gameObject;
        ResizeUtil.AlignToTop(go);
        Vector3 pos = go.transform.localPosition;
        go.transform.localPosition = pos + new Vector3(0, 170f, 0);
        TweenPosition.Begin(go, 0.3f, pos);

        go = transform.Find("bottomBg").gameObject;
        ResizeUtil.AlignToBottom(go);
        pos = go.transform.localPosition;
        go.transform.localPosition = pos - new Vector3(0, 318f, 0);
        TweenPosition.Begin(go, 0.3f, pos);

        Transform fullScreenClickTF = this.transform.Find("fullScreenClick");
        // Doubling the scale makes the click catcher cover more of the screen, so a tap almost
        // anywhere reaches OnNextClick.
        fullScreenClickTF.localScale = new Vector3(2f, 2f, 1f);
        UIEventListener.Get(fullScreenClickTF.gameObject).onClick = OnNextClick;

        activeBtn = transform.Find("select/btnActive").gameObject;
        cancelBtn = transform.Find("select/btnCancel").gameObject;
        UIEventListener.Get(activeBtn).onClick = OnActiveClick;
        UIEventListener.Get(cancelBtn).onClick = OnCancelClick;

        // Skip shares the cancel handler, so it closes through the same per-type logic.
        UIEventListener.Get(skipBtn).onClick = OnCancelClick;

        transform.Find("reward/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励：");

        base.OnAwake();
    }

    protected override void OnShow()
    {
       
        FastHelpManager.Instance.HideHelpItem(); //隐藏快捷栏
        Toolbar.Instance.ShowOtherUI(false);

        // Every NPC except the one being talked to is hidden, along with the other players and the
        // hero; OnHide shows them again.
        NpcManager.Instance.HideNpcWithoutNpcId(PlayerManager.Instance.HeroPlayer.TargetNpcId);
        PlayerManager.Instance.HidePlayer();
        PlayerManager.Instance.HeroPlayer.Hide();

        // targetNpc may be null here, so OnHide checks it and mapCameraController before use.
        targetNpc = NpcManager.Instance.GetNpc(PlayerManager.Instance.HeroPlayer.TargetNpcId);

        if (targetNpc != null)
        {
            targetNpc.IsDialogTarget = true;
            npcNameTxt.text = targetNpc.Name;
            mapCameraController = Camera.main.GetComponent<MapCameraController>();
            mapCameraController.StartCCTV(targetNpc.GameObject, null, false);
        }

        functionNpcModel = this.data as FunctionNpcModel;
        // Only the activity type listens for start and abort replies, and its payload is cast with
        // as, so any other payload type leaves the state null.
        if (functionNpcModel.NpcType == NpcFuncType.active)
        {
            this.stAckCriminalActInfo = functionNpcModel.Data as stAckCriminalActInfo_SC;
            ProtoManager.AddMsgListener<stAckCriminalActStart_SC>(onStartActive);
            ProtoManager.AddMsgListener<stAckCriminalActAbort_SC>(onGiveUpActive);
        }

        if (functionNpcModel.NpcType == NpcFuncType.teamWanted)
        {
            // This listener is removed after its first call by onAccessTeamWantedTask, and again
            // in OnHide.
            TaskManager.AddEventListener("TEAM_WANTED_UPDATE", onAccessTeamWantedTask);
        }

        skipBtn.SetActive(false);
        // The content is filled while the dialog is still hidden; the delayed ShowDialog reveals
        // it once the bars have slid in.
        UpdateInfo();

        //先推迟0.3秒再显示对话框
        SetTimeout.Start(ShowDialog, 0.3F, true);

        base.OnShow();
    }

    protected override void OnHide()
    {
        // Restores everything OnShow hid and removes every listener the panel may have added,
        // whatever the type, including the banquet status listener from showDrinkActiveNpcUI.
        // Clearing the ShowDialog timer keeps a pending call from reopening the dialog after
        // close.
        if (targetNpc != null)
        {
            targetNpc.IsDialogTarget = false;
        }
        SetTimeout.Clear(ShowDialog);
        if (mapCameraController != null)
        {
            mapCameraController.StopCCTV();
        }
        FastHelpManager.Instance.ShowHelpItem();
        NpcManager.Instance.ShowNpc();
        PlayerManager.Instance.HeroPlayer.Show(false);
        PlayerManager.Instance.ShowPlayer(false);
        
        Toolbar.Instance.ShowOtherUI(true);
        

        TaskManager.RemoveEventListener("TEAM_WANTED_UPDATE", onAccessTeamWantedTask);
       
        ProtoManager.RemoveMsgListener<stAckCriminalActStart_SC>(onStartActive);
        ProtoManager.RemoveMsgListener<stAckCriminalActAbort_SC>(onGiveUpActive);
        DrinkActivityManager.Instance.RemoveEventListener("updateDrinkStatus", onUpdateDrinkStatus);
        base.OnHide();
    }

    private void ShowDialog()
    {
        // Clears its own timer entry before revealing the dialog.
        SetTimeout.Clear(ShowDialog);
        dialogGo.SetActive(true);
    }

    private void OnNextClick(GameObject go)
    {
        //用于防止点击退出
        if (stAckCriminalActInfo == null)
        {
            return;
        }

        // With a task assigned and no request pending, a tap pathfinds to the criminal NPC and
        // closes the panel.
        if (confirmTxt.text == GO_NOW_LABEL && !isReqWanted)
        {
            NpcManager.Instance.SeekNpc((int)stAckCriminalActInfo.criminal_id, false);
            Hide();
        }
      
        // The first tap after a start request swaps the reward view back to the select buttons and
        // clears the flag.
        if (isReqWanted)
        {
            this.SetBtnActive(true, false);
            isReqWanted = false;
        }

        // When only the skip button is showing and the select group is hidden, a tap behaves like
        // cancel.
        if (skipBtn.activeSelf && !selectBtnGo.activeSelf)
        {
            OnCancelClick(null);
        }
    }

    private void OnActiveClick(GameObject go)
    {
        // Confirm handler. The action depends on the NPC type and, for the activity case, on the
        // confirm label that showActiveNpcUI wrote.
        string inText = confirmTxt.text;
        NpcFuncType npcType = functionNpcModel.NpcType;
        switch (npcType)
        {
            case NpcFuncType.drink:
                switch (DrinkActivityManager.Instance.currentDrinkActivityStatus)
                {
                        case DrinkActivityManager.DrinkActivityStatus.notOpen:
                        case DrinkActivityManager.DrinkActivityStatus.activeBySystemAndWait:
                        // Before a time is fixed, only a camp owner who may still set it gets the
                        // picker; everyone else gets a popup explaining why not.
                        if (!DrinkActivityManager.Instance.IsCanSetActivityTime())
                        {
                            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经超时，系统默认设置")+DrinkActivityManager.Instance.setOpenTime + LanguageXml.GetLanguage("开启活动"),1.5f);
                        }
                        else
                        {
                            if (!SingletonInstance<CampManager>.Instance.IsCampOwner)
                            {
                                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("您不是阵营首领，无法决定开启宴席时间"),1.5f);
                            }
                            else
                            {
                                // The picker is built once from the SelectDrinkTimeView prefab
                                // under the UI layer at ModuleManager.TopDepth, so it draws above
                                // this panel. It is reused until OnCancelClick calls its Destroy
                                // and clears the reference.
                                if (selectDrinkTimeView == null)
                                {
                                    GameObject prefab = Main.Instance.StartLoadGrid("SelectDrinkTimeView");
                                    prefab.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
                                    prefab.transform.localPosition = Vector3.zero;
                                    selectDrinkTimeView = prefab.AddComponent<SelectDrinkActiveTimeView>();
                                    int topDepth = ModuleManager.TopDepth;
                                    UIPanel panel = prefab.GetComponent<UIPanel>();
                                    panel.depth = topDepth;
                                }
                                selectDrinkTimeView.Show();
                            }
                        }                        
                        break;
                    case DrinkActivityManager.DrinkActivityStatus.activeByOwnerAndWait:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("宴会将") + DrinkActivityManager.Instance.setOpenTime + LanguageXml.GetLanguage("开启，请做好准备"),1.5f);
                        break;
                    case DrinkActivityManager.DrinkActivityStatus.open:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经开宴了，各位快去宴席处品尝美味吧。"),1.5f);
                        break;
                    case DrinkActivityManager.DrinkActivityStatus.end:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("本次活动已经结束，请明日再来"),1.5f);
                        break;
                }

                
                break;
            case NpcFuncType.testFormation:
                
                break;
            case NpcFuncType.teamWanted:
                
                Cmd_6327 teamWantedInfo = TaskManager.Instance.teamWantedInfos;

                if (teamWantedInfo != null)
                {
                    // TaskID 0 means no team task is held, so confirm asks TaskManager to accept
                    // one. Otherwise the panel closes, SeekTenLoopNpc is set and the hero
                    // pathfinds to the task's monster.
                    if (teamWantedInfo.TaskID == 0)
                    {
                        TaskManager.Instance.accessTeamWantedTask();
                    }
                    else
                    {
                        Hide();
                        ActiveManager.Instance.SeekTenLoopNpc = true;
                        NpcManager.Instance.SeekNpc(teamWantedInfo.taskConf.monsterID, false);
                    }
                }
                break;
            case NpcFuncType.active:
                if (inText == WANTED_TASK_LABEL)
                {
                    // Stores a provisional criminal id and sends the start request for activity
                    // 104. onStartActive later overwrites the id with the server's value.
                    // isReqWanted makes the redraw on that reply show rewards.
                    stAckCriminalActInfo.criminal_id = (uint)(RandomUtil.Random(1, 5) + 380000);
                    stReqCriminalActStart_CS req = new stReqCriminalActStart_CS();
                    req.act_id = 104;
                    req.criminal_id = stAckCriminalActInfo.criminal_id;
                    ProtoManager.Send(req);
                    isReqWanted = true;
                }
                else if (inText == GO_NOW_LABEL)
                {
                    Hide();
                    // The panel is closed before seeking here, while OnNextClick seeks first.
                    NpcManager.Instance.SeekNpc((int)stAckCriminalActInfo.criminal_id, false);
                }
                break;
        }
    }

    private void OnCancelClick(GameObject go)
    {
      
        // Handler for both cancel and skip.
        NpcFuncType npcType = functionNpcModel.NpcType;
        switch (npcType)
        {
            case NpcFuncType.drink:
                // Destroys any open picker and nulls the reference, so a later confirm builds a
                // fresh one.
                if (selectDrinkTimeView != null)
                {
                    selectDrinkTimeView.Destroy();
                    selectDrinkTimeView = null;
                }
                Hide();
                break;
            case NpcFuncType.testFormation:
                
                break;
            case NpcFuncType.teamWanted:
              

                // On loop 10, leaving the dialog resets the SeekTenLoopNpc flag that confirm sets
                // before seeking.
                if (ActiveManager.Instance.TeamWantedLoop == 10)
                {
                    if (ActiveManager.Instance.SeekTenLoopNpc == true)
                    {
                        ActiveManager.Instance.SeekTenLoopNpc = false;
                    }
                }

                Hide();

                break;
            case NpcFuncType.active:
                string inText = cancelTxt.text;
                // In the activity case the cancel label decides: the casual-look label closes the
                // panel, and the give-up label asks for confirmation first.
                if (inText == CANCEL_LABEL)
                {
                    Hide();
                }
                else if (inText == GIVE_UP_LABEL)
                {
                    // The prompt ends with remaining over maximum; for example accept_cnt 4 gives
                    // 1/5.
                    Alert.Show(GIVE_UP_TIP + (MAX_WANTED_TASK_NUM - stAckCriminalActInfo.accept_cnt) + "/" + MAX_WANTED_TASK_NUM, onGiveUp);
                }
                break;
        }
        
    }

    private void onGiveUp()
    {
        // Alert callback that only sends the abort request. The panel refreshes when
        // onGiveUpActive receives the reply.
        stReqCriminalActAbort_CS req = new stReqCriminalActAbort_CS();
        req.act_id = 104;
        ProtoManager.Send(req);
    }

    private void onStartActive(BaseEvent obj)
    {

        // Start reply: copies the activity and criminal ids into the shared state, publishes it to
        // ActiveManager and redraws. isReqWanted is still true here, so the reward view appears.
        ProtoEvent pe = obj as ProtoEvent;
        stAckCriminalActStart_SC data = pe.GetData<stAckCriminalActStart_SC>();
        this.stAckCriminalActInfo.act_id = data.act_id;
        this.stAckCriminalActInfo.criminal_id = data.criminal_id;
        ActiveManager.Instance.stAckCriminalActInfo = this.stAckCriminalActInfo;
        ActiveManager.Instance.CriminalID = (int)this.stAckCriminalActInfo.criminal_id;
        UpdateInfo();
    }

    private void onGiveUpActive(BaseEvent obj)
    {
        // Abort reply: copies all four fields, publishes the state, clears isReqWanted and
        // redraws. If the server sends criminal_id 0, the panel returns to the accept view.
        ProtoEvent pe = obj as ProtoEvent;
        stAckCriminalActAbort_SC data = pe.GetData<stAckCriminalActAbort_SC>();
        stAckCriminalActInfo.act_id = data.act_id;
        stAckCriminalActInfo.criminal_id = data.criminal_id;
        stAckCriminalActInfo.accept_cnt = data.accept_cnt;
        stAckCriminalActInfo.finish_cnt = data.finish_cnt;

        ActiveManager.Instance.stAckCriminalActInfo = stAckCriminalActInfo;
        ActiveManager.Instance.CriminalID = (int)stAckCriminalActInfo.criminal_id;
        this.isReqWanted = false;
        UpdateInfo();
    }

    private void onAccessTeamWantedTask(BaseEvent e)
    {
        // Unsubscribes itself first, so it redraws only once per show.
        TaskManager.RemoveEventListener("TEAM_WANTED_UPDATE", onAccessTeamWantedTask);
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        // Sends each type to its view. testFormation leaves the panel as it is, and any unlisted
        // type closes it.
        NpcFuncType npcType = functionNpcModel.NpcType;
        switch (npcType)
        {
            case NpcFuncType.drink:
                showDrinkActiveNpcUI();
                break;
            case NpcFuncType.testFormation:
                
                break;
            case NpcFuncType.teamWanted:
                showTeamWantedNpcUI();
                break;
            case NpcFuncType.active:
                showActiveNpcUI();
                break;
            default:
                this.Hide();
                break;
        }
    }

    private void showActiveNpcUI()
    {
        // Nothing is drawn while no activity payload exists.
        if (stAckCriminalActInfo != null)
        {
            // criminal_id 0 offers a new task. Otherwise the text names the target in red markup,
            // the buttons become go-now and give-up, and isReqWanted picks between the select
            // group and the reward view.
            if (stAckCriminalActInfo.criminal_id == 0)
            {
                this.SetBtnActive(true, false);
                this.sltTitleTxt.text = INIT_TITLE_LABEL;
                contentTxt.text = WANTED_TASK_DIALOG;
                this.confirmTxt.text = WANTED_TASK_LABEL;
                this.cancelTxt.text = CANCEL_LABEL;
            }
            else
            {
                SetBtnActive(!isReqWanted, isReqWanted);
                ShowReward();

                rwdTitleTxt.text = REWARD_LABEL;
                contentTxt.text = WANTED_TASK_DES + "[ff0000]" + SingletonInstance<ConfigManager>.Instance.getNpcConfByID((int)this.stAckCriminalActInfo.criminal_id).name + "[-]";
                confirmTxt.text = GO_NOW_LABEL;
                cancelTxt.text = GIVE_UP_LABEL;
            }
        }
    }

    private void showDrinkActiveNpcUI()
    {
        // Subscribing before drawing means status changes redraw the view while it is open; OnHide
        // removes the listener.
        DrinkActivityManager.Instance.AddEventListener("updateDrinkStatus", onUpdateDrinkStatus);
        UpdateDrinkView();
    }

    private void showTeamWantedNpcUI()
    {
        Cmd_6327 teamWantedInfo = TaskManager.Instance.teamWantedInfos;

        // Draws nothing until TaskManager holds team wanted info. Both branches show the select
        // buttons, and the confirm label changes between accepting and going.
        if (teamWantedInfo != null)
        {
            Debug.Log(teamWantedInfo.TaskID);

            this.SetBtnActive(true, false);
            if (teamWantedInfo.TaskID == 0)
            {
                this.sltTitleTxt.text = INIT_TITLE_LABEL;
                this.contentTxt.text = TEAM_TASK_ACCESS.Replace("$num", teamWantedInfo.teamWantedLastNum.ToString());
                this.confirmTxt.text = TEAM_TASK_LABEL;
                this.cancelTxt.text = CANCEL_LABEL;
            }
            else
            {
                string monsterName = SingletonInstance<ConfigManager>.Instance.getNpcConfByID(teamWantedInfo.taskConf.monsterID).name;
                this.sltTitleTxt.text = INIT_TITLE_LABEL;
                this.contentTxt.text = TEAM_TASK_ACCESSED.Replace("$num", teamWantedInfo.teamWantedLastNum.ToString())
                    .Replace("$loop", teamWantedInfo.taskConf.loopId.ToString())
                    .Replace("$name", monsterName);
                this.confirmTxt.text = GO_NOW_LABEL;
                this.cancelTxt.text = CANCEL_LABEL;
            }
        }
       
    }
   //---宴席相关---
    private void UpdateDrinkView()
    {
        // Redraws the banquet view from the current status. The reward group and next arrow are
        // always hidden. Only a settable time shows the select buttons; every other state shows
        // the skip button with an info message.
        this.rewardGo.SetActive(false);
        this.nextGo.SetActive(false);
        string message = string.Empty;
        switch (DrinkActivityManager.Instance.currentDrinkActivityStatus)
		{
            case DrinkActivityManager.DrinkActivityStatus.notOpen:
            case DrinkActivityManager.DrinkActivityStatus.activeBySystemAndWait:
                if (DrinkActivityManager.Instance.IsCanSetActivityTime())
                {
                    // campId 1 picks one camp name and any other id picks the other.
                    string campName = Global.ActorInfo.campId != 1 ? LanguageXml.GetLanguage("武林盟") : LanguageXml.GetLanguage("恶人谷");
                    message = DRINK_DES1.Replace("$name", campName);
                    this.confirmTxt.text = DRINK_LABEL;
                    skipBtn.SetActive(false);
                    this.selectBtnGo.SetActive(true);
                }
                else
                {
                    message = LanguageXml.GetLanguage("已经超时，系统默认设置")+DrinkActivityManager.Instance.setOpenTime + LanguageXml.GetLanguage("开启活动。");
                    skipBtn.SetActive(true);
                    this.selectBtnGo.SetActive(false);
                    
                }
                break;
            case DrinkActivityManager.DrinkActivityStatus.activeByOwnerAndWait:
                message = LanguageXml.GetLanguage("宴会将在") + DrinkActivityManager.Instance.setOpenTime + LanguageXml.GetLanguage("开启，请做好准备。");
                skipBtn.SetActive(true);
                this.selectBtnGo.SetActive(false);
                	break;
             case DrinkActivityManager.DrinkActivityStatus.open:
                	message = LanguageXml.GetLanguage("已经开宴了，各位快去宴席处品尝美味吧。");
                    skipBtn.SetActive(true);
                    this.selectBtnGo.SetActive(false);
                	break;
             case DrinkActivityManager.DrinkActivityStatus.end:
                	message = LanguageXml.GetLanguage("本次活动已经结束，请明日再来。");
                    skipBtn.SetActive(true);
                    this.selectBtnGo.SetActive(false);
                break;
		}
        
        this.contentTxt.text = message;
        this.cancelTxt.text = CANCEL_LABEL;
        this.sltTitleTxt.text = INIT_TITLE_LABEL;
    
    }
    private void onUpdateDrinkStatus(BaseEvent obj)
    {
        UpdateDrinkView();
    }

    /// <summary>
    /// Reads activity 104's reward string, whose entries are split on ';' and each read as
    /// itemId-count. For example '1001-2;1002-5' gives rwdTotalNum 2, fills reward0 and reward1,
    /// and hides reward2 through reward4.
    /// </summary>
    private void ShowReward()
    {
        ActiveConf activeConf = SingletonInstance<ConfigManager>.Instance.getActiveConfByID(104);
        string rwd = activeConf.rewards;
        rewadList = rwd.Split(';');
        rwdTotalNum = rewadList.Length;
        if (rwdTotalNum > MAX_WANTED_RWD_NUM)
        {
            rwdTotalNum = MAX_WANTED_RWD_NUM;
        }

        addIndex = 0;
        CheckAddReward();
    }

    private void CheckAddReward()
    {
        // Fills slot addIndex and then moves to the next, up to index MAX_WANTED_RWD_NUM-1. For a
        // filled slot the move waits inside the texture callback, so slots load one after another,
        // and the chain stops if the panel was hidden meanwhile. Slots are filled only while
        // isReqWanted is true.
        GameObject rwdTemp = transform.Find("reward/reward" + addIndex).gameObject;

        if (addIndex < rwdTotalNum && isReqWanted)
        {
            rwdTemp.SetActive(true);

            string[] reward = rewadList[addIndex].Split('-');
            ItemConf itemConfig = ItemManager.GetItemConf(int.Parse(reward[0]));
            string iconUrl = string.Empty;
            // Item types 2001 and 2003 take their icon from the hero icon path; all others use the
            // item icon path.
            if (itemConfig.Type == 2001L || itemConfig.Type == 2003L)
            {
                iconUrl = AssetUtil.GetHeroNormalIconUrl(itemConfig.Icon);
            }
            else
            {
                iconUrl = AssetUtil.GetItemIconUrl(itemConfig.Icon);
            }
            TextureLoader.Load(iconUrl, (texture) =>
            {
                if (!IsHide)
                {
                    // The count part after '-' is shown as x plus the number, and the background
                    // sprite comes from the item's quality.
                    transform.Find("reward/reward" + addIndex + "/num").gameObject.GetComponent<UILabel>().text = "x" + reward[1];
                    transform.Find("reward/reward" + addIndex + "/icon/iconbg").gameObject.GetComponent<UISprite>().spriteName = QualifyingShopGridPanel.bgColor(SingletonInstance<ConfigManager>.Instance.getItemByID(int.Parse(reward[0])).Quality);
                    transform.Find("reward/reward" + addIndex + "/icon").gameObject.GetComponent<UITexture>().mainTexture = texture;
                    addIndex++;
                    if (addIndex <= MAX_WANTED_RWD_NUM - 1)
                    {
                        CheckAddReward();
                    }
                }

            });
           
        }
        else
        {
            rwdTemp.SetActive(false);
            addIndex++;
            if (addIndex <= MAX_WANTED_RWD_NUM - 1)
            {
                CheckAddReward();
            }
        }
    }

    private void SetBtnActive(bool isShow1, bool isShow2)
    {
        // The first flag toggles the select buttons; the second toggles the reward group and the
        // next arrow together.
        this.selectBtnGo.SetActive(isShow1);
        this.rewardGo.SetActive(isShow2);
        this.nextGo.SetActive(isShow2);
    }
}

/// <summary>
/// Read-only pair of an NPC function type and an optional payload that reaches the panel as its
/// data; for the active type, the payload is read as the criminal activity info.
/// </summary>
class FunctionNpcModel
{
    private NpcFuncType npcType;
    private object data;

    public FunctionNpcModel(NpcFuncType npcType, object data = null)
    {
        this.npcType = npcType;
        this.data = data;
    }

    public NpcFuncType NpcType
    {
        get { return npcType; }
    }

    public object Data
    {
        get { return data; }
    }
}
