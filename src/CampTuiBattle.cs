/*
 * Runs the camp battle screen. On awake it binds its widgets and routes button clicks to
 * CampTuiController. On show it fills the screen from the stAckCBRInfo_SC held in data, and
 * timers, server handlers and the controller then keep it current. State is shared through
 * CampTuiController's static fields, mainly isCamp, isReadingGo, IsBattle and the joinTeam and
 * teamCach lists for the three channels. Roles are placed one second after a show or a channel
 * sync, and two repeating intervals then redraw the rooms until IsBattle turns false.
 */
using LuaInterface;
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CampTuiBattle : AppModule
{
    private UILabel label_tongbiBaiFighting;

    private UILabel label_yuanbaoFighting;

    private UILabel label_YuanBaoCount;

    private UILabel label_TongBiCount;

    /// <summary>
    /// The left score label holds campId 1's erg_score and any other camp's wlm_score. The right
    /// label holds the other value.
    /// </summary>
    private UILabel label_ScoreLeft;

    private UILabel label_ScoreRight;

    private UILabel label_TimeCount;

    private UILabel label_FujiaFighting;

    private UILabel label_zhenxingFighting;

    private UILabel label_Team;

    private UILabel label_BattleTitle;

    private UILabel label_UpdateScore;

    /// <summary>
    /// These are the fill sprites of the score bar. UpdateScoreInfo sets the right fill to 1 minus
    /// the left fill.
    /// </summary>
    private UISprite sprite_ScrollLeft;

    private UISprite sprite_ScrollRight;

    private UIScrollBar Scroll_JT;

    /// <summary>
    /// These are per-room bar sprites. UpdateBroadScrollBar sizes them from the furthest point of
    /// each channel's team, using CAMP_LEFT for the red sprites and CAMP_RIGHT for the blue ones.
    /// </summary>
    private UISprite room_SpriteRed1;

    private UISprite room_SpriteRed2;

    private UISprite room_SpriteRed3;

    private UISprite room_SpriteBlue1;

    private UISprite room_SpriteBlue2;

    private UISprite room_SpriteBlue3;

    /// <summary>
    /// Grids 1, 2 and 3 receive the roles of channels 0, 1 and 2.
    /// </summary>
    private UIGrid room_Grid1;

    private UIGrid room_Grid2;

    private UIGrid room_Grid3;

    /// <summary>
    /// This holds the seconds left on the countdown. UpdateRemainingTime lowers it by one each tick
    /// and stops at zero. Every value assigned to it here is a whole number, which is what its
    /// exact comparisons with 0 and 3 depend on.
    /// </summary>
    private float battleTime;

    private Transform scoreRank;

    private UIGrid uigrid;

    private Transform bouns;

    /// <summary>
    /// RefrushBounsInterface creates this on first use and reuses it after that. CampTuiOver calls
    /// Hide on it.
    /// </summary>
    private CampTuiBouns campTuiBouns;

    private Transform team;

    private Transform behide;

    private Transform battleMask;

    private Transform myRoleScore;

    /// <summary>
    /// Together with chatPanelDepth and chatPosition, this holds the chat toolbar's original
    /// values, captured by ChatRefrush so that ChatCloseGetDate can put them back.
    /// </summary>
    private int chatDepth;

    private int chatPanelDepth;

    private Vector3 chatPosition;

    /// <summary>
    /// ChatRefrush finds this once and caches it. A non-null value means the toolbar has already
    /// been moved into this screen.
    /// </summary>
    private ChatInToolBar chatInTooBar;

    private UISprite sprite_Left;

    private UISprite sprite_Right;

    /// <summary>
    /// Runs once when the module wakes. It publishes this instance to CampTuiController, resolves
    /// each child widget by path, routes button clicks to the controller and resets controller
    /// state. It then marks the camp as active, starts a 600-second countdown ticking every second,
    /// plays the scene sound and fills the static label texts through LanguageXml.
    /// </summary>
    protected override void OnAwake()
    {
        CampTuiController.campTuiBattle = this;
        label_tongbiBaiFighting = CommonUtil.GetComponent<UILabel>(base.transform, "bg/tongbiBaiFighting");
        label_yuanbaoFighting = CommonUtil.GetComponent<UILabel>(base.transform, "bg/yuanbaoFighting");
        label_YuanBaoCount = CommonUtil.GetComponent<UILabel>(base.transform, "bg/YuanBaoCount");
        label_TongBiCount = CommonUtil.GetComponent<UILabel>(base.transform, "bg/TongBiCount");
        label_ScoreLeft = CommonUtil.GetComponent<UILabel>(base.transform, "top/label/MyScore");
        label_ScoreRight = CommonUtil.GetComponent<UILabel>(base.transform, "top/label/EnemyScore");
        label_TimeCount = CommonUtil.GetComponent<UILabel>(base.transform, "top/label/TimeCount");
        label_FujiaFighting = CommonUtil.GetComponent<UILabel>(base.transform, "bg/FujiaFighting");
        label_zhenxingFighting = CommonUtil.GetComponent<UILabel>(base.transform, "bg/zhenxingFighting");
        label_Team = CommonUtil.GetComponent<UILabel>(base.transform, "bg/Sprite_Team/UILabel_5");
        label_BattleTitle = CommonUtil.GetComponent<UILabel>(base.transform, "top/label/battleTitle");
        label_UpdateScore = CommonUtil.GetComponent<UILabel>(base.transform, "bg/updateScore");
        sprite_ScrollLeft = CommonUtil.GetComponent<UISprite>(base.transform, "top/Scroll Bar/Sprite_red");
        sprite_ScrollRight = CommonUtil.GetComponent<UISprite>(base.transform, "top/Scroll Bar/Sprite_blue");
        Scroll_JT = CommonUtil.GetComponent<UIScrollBar>(base.transform, "top/Scroll Bar");
        room_SpriteRed1 = CommonUtil.GetComponent<UISprite>(base.transform, "Room1/Sprite_bg_Red");
        room_SpriteRed2 = CommonUtil.GetComponent<UISprite>(base.transform, "Room2/Sprite_bg_Red");
        room_SpriteRed3 = CommonUtil.GetComponent<UISprite>(base.transform, "Room3/Sprite_bg_Red");
        room_SpriteBlue1 = CommonUtil.GetComponent<UISprite>(base.transform, "Room1/Sprite_bg_Blue");
        room_SpriteBlue2 = CommonUtil.GetComponent<UISprite>(base.transform, "Room2/Sprite_bg_Blue");
        room_SpriteBlue3 = CommonUtil.GetComponent<UISprite>(base.transform, "Room3/Sprite_bg_Blue");
        sprite_Left = CommonUtil.GetComponent<UISprite>(base.transform, "top/Sprite_left");
        sprite_Right = CommonUtil.GetComponent<UISprite>(base.transform, "top/Sprite_right");
        room_Grid1 = CommonUtil.GetComponent<UIGrid>(base.transform, "Room1/grid");
        room_Grid2 = CommonUtil.GetComponent<UIGrid>(base.transform, "Room2/grid");
        room_Grid3 = CommonUtil.GetComponent<UIGrid>(base.transform, "Room3/grid");
        scoreRank = base.transform.Find("bg/UI_CampScore");
        uigrid = CommonUtil.GetComponent<UIGrid>(base.transform, "bg/UI_CampScore/Panel/Grid");
        bouns = base.transform.Find("bouns");
        battleMask = base.transform.Find("BattleMask");
        team = base.transform.Find("UI_Camp_Team");
        behide = base.transform.Find("UI_Behide");
        myRoleScore = base.transform.Find("bg/UI_CampScore/Panel/RoleRank");
        // All three queue buttons share one handler, which receives the clicked GameObject.
        // GetGameObject maps channels 0 to 2 onto the same three buttons.
        UIEventListener.Get(base.transform.Find("button/Sprite_Queue1").gameObject).onClick = CampTuiController.Instance.CampJoinQueueClick;
        UIEventListener.Get(base.transform.Find("button/Sprite_Queue2").gameObject).onClick = CampTuiController.Instance.CampJoinQueueClick;
        UIEventListener.Get(base.transform.Find("button/Sprite_Queue3").gameObject).onClick = CampTuiController.Instance.CampJoinQueueClick;
        UIEventListener.Get(base.transform.Find("bg/Sprite_ScoreRank").gameObject).onClick = CampTuiController.Instance.CampScoreRankClick;
        UIEventListener.Get(base.transform.Find("bg/Sprite_zhenxing").gameObject).onClick = CampTuiController.Instance.CampFormationClick;
        UIEventListener.Get(base.transform.Find("bg/Sprite_Automatic").gameObject).onClick = CampTuiController.Instance.CampAutomaticCombatClick;
        UIEventListener.Get(base.transform.Find("bg/Sprite_tongbi").gameObject).onClick = CampTuiController.Instance.CampGameRmbInspireClick;
        UIEventListener.Get(base.transform.Find("bg/Sprite_yuanbao").gameObject).onClick = CampTuiController.Instance.CampRmbInspireClick;
        UIEventListener.Get(base.transform.Find("bg/Sprite_Team").gameObject).onClick = CampTuiController.Instance.ShowTeam;
        // ClearAll runs before isCamp turns true. From that point the isCamp checks in
        // SetChanelInfo, ShowBehide, AddKillAnimation and TeamButtonReinstatement let those
        // methods act.
        CampTuiController.Instance.ClearAll();
        CampTuiController.isCamp = true;
        // This is the default countdown; Show replaces it with the server's left_time.
        battleTime = 600f;
        SetInterval.Start(UpdateRemainingTime, 1f, true);
        SingletonInstance<SoundManager>.Instance.PlaySceneSound(103008, 0.3f, 0.3f);
        // The "hide" event refreshes the formation power label. OnHide removes this listener.
        ModuleManager.AddEventListener("hide", UpdateFormationFighting);
        base.transform.Find("UI_Behide/label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("正在复活中......");
        base.transform.Find("UI_Behide/Button/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("复活");
        base.transform.Find("UI_Camp_Team/SpriteLabel/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("队列信息");
        base.transform.Find("UI_Camp_Team/Button/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("隐藏");
        base.transform.Find("UI_Camp_Team/OpenSprite/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("下次开启自动隐藏");
        base.transform.Find("button/Sprite_Queue1/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击放置");
        base.transform.Find("bg/UI_CampScore/bg/label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("积分排名");
        base.transform.Find("bg/UI_CampScore/bg/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("排名");
        base.transform.Find("bg/UI_CampScore/bg/UILabel_2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("角色名");
        base.transform.Find("bg/UI_CampScore/bg/UILabel_3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("积分");
        base.transform.Find("bg/Sprite_ScoreRank/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("积分排行");
        base.transform.Find("bg/Sprite_zhenxing/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("更换阵型");
        base.transform.Find("bg/Sprite_Automatic/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("自动战斗");
        base.transform.Find("bg/Sprite_yuanbao/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("元宝鼓舞");
        base.transform.Find("bg/Sprite_tongbi/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("铜币鼓舞");
        base.transform.Find("bg/UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力");
        base.transform.Find("bg/UILabel_2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力");
        base.transform.Find("button/Sprite_Queue1/UILabel_5").GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("点击放置");
        base.transform.Find("button/Sprite_Queue2/UILabel_5").GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("点击放置");
        base.transform.Find("button/Sprite_Queue3/UILabel_5").GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("点击放置");
    }

    /// <summary>
    /// Hides the score rank, team and revive panels before Show reads the server data. That order
    /// lets Show's own ShowBehide call reopen the revive panel when reborn_time_left is above zero.
    /// </summary>
    protected override void OnShow()
    {
        ScoreShow(false);
        ShowTeam(false);
        ShowBehide(false, 0f);
        UpdateTeamLabel();
        SetZhenYingSprite();
        Show();
        // The close button goes through Close, so leaving needs a confirmation.
        CloseButton.AddCloseButton(base.transform, Close, null);
    }

    /// <summary>
    /// Undoes what OnAwake and Show set up. ChatCloseGetDate needs the toolbar that ChatRefrush
    /// cached. Then all three intervals stop, the team module is hidden if it exists, controller
    /// state is cleared and the listener is removed before the base hide.
    /// </summary>
    protected override void OnHide()
    {
        CampTuiManager.Instance.stReqAutoQueue_CS(true);
        ChatCloseGetDate();
        SingletonInstance<SoundManager>.Instance.PlaySceneSound();
        SetInterval.Clear(UpdateRemainingTime);
        SetInterval.Clear(UpdateBroadScrollBar);
        SetInterval.Clear(UpdateLookATeam);
        if (CampTuiController.campTuiTeam != null)
        {
            CampTuiController.campTuiTeam.Hide(null);
        }
        CampTuiController.Instance.ClearAll();
        ModuleManager.RemoveEventListener("hide", UpdateFormationFighting);
        base.OnHide();
    }

    /// <summary>
    /// Only the confirm callback sends the quit request and hides the screen. The last callback
    /// receives the created alert and sets its render queue through ModuleManager.
    /// </summary>
    public void Close()
    {
        Alert.Show(LanguageXml.GetLanguage("阵营战已经开战确定退出？"), delegate
        {
            CampTuiManager.Instance.stReqQuitCBR_CS(null);
            Hide();
        }, null, string.Empty, string.Empty, string.Empty, false, false, null, false, delegate (Alert alert)
        {
            ModuleManager.SetAppModuleRenderQueue(alert, 4500);
        });
    }

    /// <summary>
    /// Aligns bg to the bottom and top to the top first. OpenBattleMask then offsets its labels by
    /// top's local y, so it relies on that alignment being done.
    /// </summary>
    public void Show()
    {
        ResizeUtil.AlignToBottom(base.transform.Find("bg").gameObject);
        ResizeUtil.AlignToTop(base.transform.Find("top").gameObject);
        ProtoMsg.stAckCBRInfo_SC info = (ProtoMsg.stAckCBRInfo_SC)data;
        if (info.reborn_time_left > 0u)
        {
            CampTuiController.campTuiBattle.ShowBehide(true, info.reborn_time_left);
        }
        // Status 2 sets isReadingGo. That opens the mask with large countdown labels and greys all
        // three queue buttons. Any other status gets the in-battle layout with the buttons left as
        // they are.
        CampTuiController.isReadingGo = (info.status == 2u);
        OpenBattleMask(CampTuiController.isReadingGo);
        if (CampTuiController.isReadingGo)
        {
            SetLayState();
        }
        // campId 1 sees erg_score on the left and any other camp sees wlm_score there.
        // UpdateScoreInfo writes the same labels again further down.
        if (Global.ActorInfo.campId == 1u)
        {
            label_ScoreLeft.text = info.erg_score.ToString();
            label_ScoreRight.text = info.wlm_score.ToString();
        }
        else
        {
            label_ScoreLeft.text = info.wlm_score.ToString();
            label_ScoreRight.text = info.erg_score.ToString();
        }
        // The server's remaining seconds replace the 600-second default.
        battleTime = info.left_time;
        // Roles are placed one second later. Only then does IsBattle turn true and the two room
        // intervals start, because both intervals remove themselves whenever they tick with
        // IsBattle false.
        SetTimeout.Start(delegate
        {
            SetChanelInfo(info.channel_info1);
            SetChanelInfo(info.channel_info2);
            SetChanelInfo(info.channel_info0);
            SynchroChanelRole();
            CampTuiController.IsBattle = true;
            SetInterval.Start(UpdateBroadScrollBar, 0.1f, true);
            SetInterval.Start(UpdateLookATeam, 0.01f, true);
        }, 1f, false);
        SetInterval.Start(UpdateRemainingTime, 1f, true);
        UpdateScore((int)info.score);
        UpdateInspire(info.inspire_info);
        UpdateScoreInfo(info.erg_score, info.wlm_score);
        // A pos of 0 hides the waiting-count sprite. Any other value shows it with the number
        // appended.
        ShowTeamLabel((int)info.pos);
        ChatRefrush();
    }

    /// <summary>
    /// Moves the shared chat toolbar into this screen once. It saves the toolbar's panel depth,
    /// position and liaotianPanel depth, raises both panels above this module, shows voiceBtn_3 and
    /// realigns the toolbar to the bottom. Later calls do nothing while chatInTooBar is cached.
    /// </summary>
    public void ChatRefrush()
    {
        if (chatInTooBar == null)
        {
            chatInTooBar = GameObject.Find("UI_CHAT_TOOLBAR(Clone)").GetComponentInChildren<ChatInToolBar>();
            chatDepth = chatInTooBar.transform.GetComponent<UIPanel>().depth;
            chatPosition = chatInTooBar.GetComponent<UIPanel>().transform.localPosition;
            chatPanelDepth = CommonUtil.GetComponent<UIPanel>(chatInTooBar.transform, "liaotianPanel").depth;
            // With this module's panel at depth 10, the toolbar goes to depth 11 and its
            // liaotianPanel to depth 12.
            chatInTooBar.transform.GetComponent<UIPanel>().depth = CommonUtil.GetComponent<UIPanel>(base.transform, string.Empty).depth + 1;
            CommonUtil.GetComponent<UIPanel>(chatInTooBar.transform, "liaotianPanel").depth = CommonUtil.GetComponent<UIPanel>(base.transform, string.Empty).depth + 2;
            // Keeps x, sets y to 4464 and z to 0. AlignToBottom below then repositions the
            // toolbar.
            chatInTooBar.transform.localPosition = new Vector3(chatInTooBar.transform.localPosition.x, 4464f, 0f);
            chatInTooBar.transform.Find("chatGrid/voiceBtn_3").gameObject.SetActive(true);
            chatInTooBar.GetComponentInChildren<UIGrid>().repositionNow = true;
            chatInTooBar.GetComponentInChildren<UIGrid>().Reposition();
            ResizeUtil.AlignToBottom(chatInTooBar.gameObject);
        }
    }

    /// <summary>
    /// Restores the toolbar depths and position saved by ChatRefrush, hides voiceBtn_3 again and
    /// relays out the grid. It dereferences chatInTooBar, so ChatRefrush must have run first.
    /// </summary>
    public void ChatCloseGetDate()
    {
        chatInTooBar.transform.GetComponent<UIPanel>().depth = chatDepth;
        chatInTooBar.transform.GetComponent<UIPanel>().transform.localPosition = chatPosition;
        CommonUtil.GetComponent<UIPanel>(chatInTooBar.transform, "liaotianPanel").depth = chatPanelDepth;
        chatInTooBar.transform.Find("chatGrid/voiceBtn_3").gameObject.SetActive(false);
        chatInTooBar.GetComponentInChildren<UIGrid>().repositionNow = true;
        chatInTooBar.GetComponentInChildren<UIGrid>().Reposition();
    }

    /// <summary>
    /// Switches the title and time labels between two layouts, shows or hides the mask, and stores
    /// the flag in isReadingGo.
    /// </summary>
    public void OpenBattleMask(bool isTrue)
    {
        if (isTrue)
        {
            label_BattleTitle.enabled = true;
            label_BattleTitle.text = LanguageXml.GetLanguage("战斗倒计时");
            // Subtracting top's local y offsets the alignment done in Show. For example, with top
            // at y 300 the time label gets local y -315 and the title gets 153 - 300 = -147.
            label_TimeCount.transform.localPosition = new Vector3(0f, -15f - base.transform.Find("top").localPosition.y, 0f);
            label_BattleTitle.transform.localPosition = new Vector3(0f, 153f - base.transform.Find("top").localPosition.y, 0f);
            label_TimeCount.fontSize = 130;
            label_BattleTitle.fontSize = 130;
            Vector3 localPosition = base.transform.Find("top").localPosition;
            Debug.Log(localPosition.y);
        }
        else
        {
            // The in-battle layout uses fixed positions and font size 38, with no top offset.
            label_BattleTitle.text = LanguageXml.GetLanguage("战斗中");
            label_TimeCount.transform.localPosition = new Vector3(0f, 490f, 0f);
            label_BattleTitle.transform.localPosition = new Vector3(-200f, 490f, 0f);
            label_TimeCount.fontSize = 38;
            label_BattleTitle.fontSize = 38;
            Debug.Log(base.transform.Find("top").gameObject.transform.localPosition.y);
        }
        battleMask.gameObject.SetActive(isTrue);
        CampTuiController.isReadingGo = isTrue;
    }

    public void ScoreShow(bool isTrue)
    {
        scoreRank.gameObject.SetActive(isTrue);
    }

    /// <summary>
    /// Adds each role to the grid of its channel: channel 0 goes to Room1, 1 to Room2 and 2 to
    /// Room3. A role with any other channel is skipped. Nothing is added once isCamp is false.
    /// </summary>
    private void SetChanelInfo(List<ProtoMsg.userUnitInfo> list)
    {
        if (!CampTuiController.isCamp)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].channel == 0)
            {
                CampTuiController.Instance.ChanelAddRole(list[i], room_Grid1.transform, true);
            }
            else if (list[i].channel == 1)
            {
                CampTuiController.Instance.ChanelAddRole(list[i], room_Grid2.transform, true);
            }
            else if (list[i].channel == 2)
            {
                CampTuiController.Instance.ChanelAddRole(list[i], room_Grid3.transform, true);
            }
        }
    }

    /// <summary>
    /// Plays each placed role's UIPlayTween forward in all three join teams. Entries whose obj is
    /// null are skipped.
    /// </summary>
    private void SynchroChanelRole()
    {
        for (int i = 0; i < CampTuiController.joinTeam1.Count; i++)
        {
            if (CampTuiController.joinTeam1[i].obj != null)
            {
                CampTuiController.joinTeam1[i].obj.GetComponentInChildren<UIPlayTween>().Play(true);
            }
        }
        for (int j = 0; j < CampTuiController.joinTeam2.Count; j++)
        {
            if (CampTuiController.joinTeam2[j].obj != null)
            {
                CampTuiController.joinTeam2[j].obj.GetComponentInChildren<UIPlayTween>().Play(true);
            }
        }
        for (int k = 0; k < CampTuiController.joinTeam3.Count; k++)
        {
            if (CampTuiController.joinTeam3[k].obj != null)
            {
                CampTuiController.joinTeam3[k].obj.GetComponentInChildren<UIPlayTween>().Play(true);
            }
        }
    }

    /// <summary>
    /// Runs every 0.01 seconds while IsBattle holds, passing each channel's cache, join list and
    /// grid to LoopATeam. The first tick that finds IsBattle false removes this interval itself.
    /// </summary>
    private void UpdateLookATeam()
    {
        if (CampTuiController.IsBattle)
        {
            CampTuiController.Instance.LoopATeam(CampTuiController.teamCach1, CampTuiController.joinTeam1, room_Grid1);
            CampTuiController.Instance.LoopATeam(CampTuiController.teamCach2, CampTuiController.joinTeam2, room_Grid2);
            CampTuiController.Instance.LoopATeam(CampTuiController.teamCach3, CampTuiController.joinTeam3, room_Grid3);
        }
        else
        {
            SetInterval.Clear(UpdateLookATeam);
        }
    }

    /// <summary>
    /// Rebuilds the rooms from a channel sync. It removes the role objects, empties the join lists,
    /// caches and broadcast lists, drops IsBattle and stops both room intervals. It then repeats
    /// Show's one-second delayed placement using the lists in msg.
    /// </summary>
    public void SynchroChanel(ProtoMsg.stAckSyncChannel_SC msg)
    {
        CampTuiController.Instance.RemoveChanelAllRole(CampTuiController.joinTeam1);
        CampTuiController.Instance.RemoveChanelAllRole(CampTuiController.joinTeam2);
        CampTuiController.Instance.RemoveChanelAllRole(CampTuiController.joinTeam3);
        CampTuiController.joinTeam1.Clear();
        CampTuiController.joinTeam2.Clear();
        CampTuiController.joinTeam3.Clear();
        CampTuiController.broadCaseDiv.Clear();
        CampTuiController.teamCach1.Clear();
        CampTuiController.teamCach2.Clear();
        CampTuiController.teamCach3.Clear();
        CampTuiController.castFinDiv.Clear();
        // IsBattle stays false during the one-second gap. Any room tick in that gap stops itself
        // instead of drawing the emptied lists.
        CampTuiController.IsBattle = false;
        SetInterval.Clear(UpdateBroadScrollBar);
        SetInterval.Clear(UpdateLookATeam);
        SetTimeout.Start(delegate
        {
            SetChanelInfo(msg.channel_info1);
            SetChanelInfo(msg.channel_info2);
            SetChanelInfo(msg.channel_info0);
            SynchroChanelRole();
            CampTuiController.IsBattle = true;
            SetInterval.Start(UpdateBroadScrollBar, 0.1f, true);
            SetInterval.Start(UpdateLookATeam, 0.01f, true);
        }, 1f, false);
    }

    /// <summary>
    /// Example: campId 1 with erg 30 and wlm 10 gives a total of 40, a left fill of 30 / 40 = 0.75,
    /// a right fill of 0.25 and a scroll value of 0.75.
    /// </summary>
    public void UpdateScoreInfo(uint erg_score, uint wlm_score)
    {
        // The sum is held as a float, so the uint score divided by it gives a fraction rather than
        // an integer quotient.
        float total = erg_score + wlm_score;
        float ratio = 0f;
        if (Global.ActorInfo.campId != 1)
        {
            label_ScoreLeft.text = wlm_score.ToString();
            label_ScoreRight.text = erg_score.ToString();
            sprite_ScrollLeft.fillAmount = (ratio = wlm_score / total);
            sprite_ScrollRight.fillAmount = 1f - sprite_ScrollLeft.fillAmount;
        }
        else
        {
            label_ScoreLeft.text = erg_score.ToString();
            label_ScoreRight.text = wlm_score.ToString();
            sprite_ScrollLeft.fillAmount = (ratio = erg_score / total);
            sprite_ScrollRight.fillAmount = 1f - sprite_ScrollLeft.fillAmount;
        }
        // When both scores are 0 the ratio is 0 / 0, which is NaN. NaN fails both comparisons, so
        // the scroll bar keeps its previous value.
        if (ratio >= 0f && ratio <= 1f)
        {
            Scroll_JT.value = ratio;
        }
    }

    /// <summary>
    /// Runs every 0.1 seconds. Each room bar's width is the value Getfurthest returns for that side
    /// plus 125, truncated to int; for example, 300.6 gives 425. The interval removes itself once
    /// IsBattle is false.
    /// </summary>
    public void UpdateBroadScrollBar()
    {
        if (CampTuiController.IsBattle)
        {
            room_SpriteRed1.width = (int)(CampTuiController.Instance.Getfurthest(CampTuiController.joinTeam1, CampTuiDir.CAMP_LEFT) + 125f);
            room_SpriteRed2.width = (int)(CampTuiController.Instance.Getfurthest(CampTuiController.joinTeam2, CampTuiDir.CAMP_LEFT) + 125f);
            room_SpriteRed3.width = (int)(CampTuiController.Instance.Getfurthest(CampTuiController.joinTeam3, CampTuiDir.CAMP_LEFT) + 125f);
            room_SpriteBlue1.width = (int)(CampTuiController.Instance.Getfurthest(CampTuiController.joinTeam1, CampTuiDir.CAMP_RIGHT) + 125f);
            room_SpriteBlue2.width = (int)(CampTuiController.Instance.Getfurthest(CampTuiController.joinTeam2, CampTuiDir.CAMP_RIGHT) + 125f);
            room_SpriteBlue3.width = (int)(CampTuiController.Instance.Getfurthest(CampTuiController.joinTeam3, CampTuiDir.CAMP_RIGHT) + 125f);
        }
        else
        {
            SetInterval.Clear(UpdateBroadScrollBar);
        }
    }

    public void ShowTeam(bool isTrue)
    {
        team.gameObject.SetActive(isTrue);
    }

    public void ShowTeamLabel(int num)
    {
        if (num == 0)
        {
            base.transform.Find("bg/Sprite_Team").gameObject.SetActive(false);
        }
        else
        {
            base.transform.Find("bg/Sprite_Team").gameObject.SetActive(true);
            base.transform.Find("bg/Sprite_Team").GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("当前等候的人数 ") + num;
        }
    }

    /// <summary>
    /// Shows or hides the revive panel. When showing it, diedTime goes to CampTuiBehideScript.Init;
    /// Show passes reborn_time_left here. Calls are ignored while isCamp is false.
    /// </summary>
    public void ShowBehide(bool isTrue, float diedTime = 0f)
    {
        if (!CampTuiController.isCamp)
        {
            return;
        }
        behide.gameObject.SetActive(isTrue);
        if (isTrue)
        {
            behide.GetComponentInChildren<CampTuiBehideScript>().Init(diedTime);
        }
    }

    /// <summary>
    /// Builds the text from two localized pieces placed around CampTuiController.teamPos.
    /// </summary>
    public void UpdateTeamLabel()
    {
        label_Team.text = LanguageXml.GetLanguage("队列前方还有") + CampTuiController.teamPos + LanguageXml.GetLanguage("人在等待");
    }

    /// <summary>
    /// Creates the result panel wrapper on first use and shows msg in it. It then removes and
    /// empties the three join teams. Unlike SynchroChanel, it leaves the caches and IsBattle as
    /// they are.
    /// </summary>
    public void RefrushBounsInterface(ProtoMsg.stNtyCBRFinalRes_SC msg)
    {
        if (campTuiBouns == null)
        {
            campTuiBouns = new CampTuiBouns(bouns);
        }
        campTuiBouns.Show(msg);
        CampTuiController.Instance.RemoveChanelAllRole(CampTuiController.joinTeam1);
        CampTuiController.Instance.RemoveChanelAllRole(CampTuiController.joinTeam2);
        CampTuiController.Instance.RemoveChanelAllRole(CampTuiController.joinTeam3);
        CampTuiController.joinTeam1.Clear();
        CampTuiController.joinTeam2.Clear();
        CampTuiController.joinTeam3.Clear();
    }

    /// <summary>
    /// Replaces the ranking list. It destroys each existing row and empties the grid's list, then
    /// loads one RoleRank row per rank_info entry at zero position and unit scale and repositions
    /// the grid. Finally it writes self_info into the fixed own-rank row. An empty rank_info leaves
    /// only that row filled.
    /// </summary>
    public void UpdateScoreRank(ProtoMsg.stAckCBRRank_SC msg)
    {
        List<Transform>.Enumerator childEnumerator = uigrid.GetChildList().GetEnumerator();
        {
            while (childEnumerator.MoveNext())
            {
                Transform child = childEnumerator.Current;
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
        // Object.Destroy only takes effect at the end of the frame, so the old rows are still
        // present when the new ones are added.
        uigrid.GetChildList().Clear();
        for (int i = 0; i < msg.rank_info.Count; i++)
        {
            GameObject rankItem = Main.Instance.StartLoadGrid("RoleRank");
            rankItem.GetComponentInChildren<CampTuiRoleScoreScript>().Init(msg.rank_info[i]);
            rankItem.transform.localPosition = new Vector3(0f, 0f, 0f);
            rankItem.transform.localScale = new Vector3(1f, 1f, 1f);
            uigrid.AddChild(rankItem.transform);
        }
        uigrid.Reposition();
        uigrid.repositionNow = true;
        myRoleScore.GetComponentInChildren<CampTuiRoleScoreScript>().Init(msg.self_info);
    }

    /// <summary>
    /// Stores the max flags and the current gold and diamond costs in CampTuiController, and shows
    /// Force and the inspire bonus. A button is greyed once its max flag is set; nothing here turns
    /// the grey off again.
    /// </summary>
    public void UpdateInspire(ProtoMsg.InspireInfo msg)
    {
        CampTuiController.isGoldMax = msg.g_max;
        CampTuiController.isYuanBaoMax = msg.d_max;
        label_zhenxingFighting.text = Global.ActorInfo.Force.ToString();
        // The bonus is (gold_ft_add + diamond_ft_add) percent of Force. For example, adds of 2 and
        // 5 with Force 1000 give 7 * 1000 / 100 = 70, shown between the two localized bracket
        // pieces.
        label_FujiaFighting.text = LanguageXml.GetLanguage("【+") + ((msg.gold_ft_add + msg.diamond_ft_add) * Global.ActorInfo.Force / 100u).ToString() + LanguageXml.GetLanguage("】");
        // Both percentages are fixed texts and are not read from msg.
        label_tongbiBaiFighting.text = "+2%";
        label_yuanbaoFighting.text = "+5%";
        label_TongBiCount.text = msg.inspire_need_gold.ToString();
        label_YuanBaoCount.text = msg.inspire_need_diamond.ToString();
        CampTuiController.currentGod = (int)msg.inspire_need_gold;
        CampTuiController.currentRmb = (int)msg.inspire_need_diamond;
        if (msg.g_max)
        {
            NguiUtil.SetGrey(base.transform.Find("bg/Sprite_tongbi").gameObject, true);
        }
        if (msg.d_max)
        {
            NguiUtil.SetGrey(base.transform.Find("bg/Sprite_yuanbao").gameObject, true);
        }
    }

    /// <summary>
    /// This is the "hide" event listener. It ignores the event itself and only rereads Force.
    /// </summary>
    public void UpdateFormationFighting(BaseEvent e)
    {
        label_zhenxingFighting.text = Global.ActorInfo.Force.ToString();
    }

    /// <summary>
    /// Restarts the countdown at 839 seconds. It also re-enables both labels, which
    /// UpdateRemainingTime hides at 3 seconds during status 2.
    /// </summary>
    public void UpdateBattleStar()
    {
        SetInterval.Clear(UpdateRemainingTime);
        battleTime = 839f;
        SetInterval.Start(UpdateRemainingTime, 1f, true);
        label_TimeCount.enabled = true;
        label_BattleTitle.enabled = true;
    }

    /// <summary>
    /// Ticks once a second. At 0 it clears its own interval. While data holds status 2 and exactly
    /// 3 seconds remain, it starts the three-two-one display and hides both labels. It then
    /// subtracts one and formats the result; for example, 61 becomes 60, and WatchFormat's second
    /// argument is true only when isReadingGo is false.
    /// </summary>
    private void UpdateRemainingTime()
    {
        if (battleTime == 0f)
        {
            SetInterval.Clear(UpdateRemainingTime);
            return;
        }
        ProtoMsg.stAckCBRInfo_SC info = (ProtoMsg.stAckCBRInfo_SC)data;
        if (info != null && info.status == 2 && battleTime == 3f)
        {
            ScenePVPManager.Instance.showThreeTwoOne(null);
            label_TimeCount.enabled = false;
            label_BattleTitle.enabled = false;
        }
        battleTime--;
        label_TimeCount.text = StringUtil.WatchFormat((uint)battleTime, !CampTuiController.isReadingGo);
    }

    /// <summary>
    /// True puts the cancel text on the automatic-combat button; false restores the
    /// automatic-combat text that OnAwake set.
    /// </summary>
    public void SetButtonName(bool isTrue)
    {
        if (isTrue)
        {
            base.transform.Find("bg/Sprite_Automatic").GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("取消战斗");
        }
        else
        {
            base.transform.Find("bg/Sprite_Automatic").GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("自动战斗");
        }
    }

    /// <summary>
    /// Shakes this whole module by up to 10 units on each axis for 0.5 seconds.
    /// </summary>
    public void KillShake()
    {
        iTween.ShakePosition(base.gameObject, new Vector3(10f, 10f, 10f), 0.5f);
    }

    /// <summary>
    /// Shows a kill popup only while isCamp holds and IsKillPop accepts count. The Kill prefab is
    /// parented here at the origin and brought to the top of the draw order, and it shakes the
    /// screen when its rotation tween finishes.
    /// </summary>
    public void AddKillAnimation(int count)
    {
        if (!CampTuiController.isCamp)
        {
            return;
        }
        if (!CampTuiController.Instance.IsKillPop(count))
        {
            return;
        }
        GameObject killObject = Main.Instance.StartLoadGrid("Kill");
        killObject.transform.parent = base.gameObject.transform;
        killObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        killObject.GetComponent<CampTuiKillScript>().Init(count);
        TweenRotation rotationTween = killObject.GetComponent<TweenRotation>();
        NguiUtil.BringToTop(base.gameObject, killObject);
        EventDelegate.Add(rotationTween.onFinished, delegate
        {
            KillShake();
        });
    }

    public void UpdateScore(int score)
    {
        label_UpdateScore.text = LanguageXml.GetLanguage("积分：") + score;
    }

    /// <summary>
    /// Handles exit from the result panel and relies on RefrushBounsInterface having created
    /// campTuiBouns. It sends the quit request and hides without the confirmation that Close asks
    /// for.
    /// </summary>
    public void CampTuiOver(GameObject go)
    {
        campTuiBouns.Hide();
        CampTuiManager.Instance.stReqQuitCBR_CS(null);
        Hide();
    }

    /// <summary>
    /// Ungreys all three queue buttons and resets their labels to the placement text. It does
    /// nothing while isCamp is false.
    /// </summary>
    public void TeamButtonReinstatement()
    {
        if (!CampTuiController.isCamp)
        {
            return;
        }
        NguiUtil.SetGrey(base.transform.Find("button/Sprite_Queue1").gameObject, false);
        NguiUtil.SetGrey(base.transform.Find("button/Sprite_Queue2").gameObject, false);
        NguiUtil.SetGrey(base.transform.Find("button/Sprite_Queue3").gameObject, false);
        base.transform.Find("button/Sprite_Queue1/UILabel_5").GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("点击放置");
        base.transform.Find("button/Sprite_Queue2/UILabel_5").GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("点击放置");
        base.transform.Find("button/Sprite_Queue3/UILabel_5").GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("点击放置");
    }

    /// <summary>
    /// Greys all three queue buttons. Show calls this when status is 2.
    /// </summary>
    public void SetLayState()
    {
        NguiUtil.SetGrey(base.transform.Find("button/Sprite_Queue1").gameObject, true);
        NguiUtil.SetGrey(base.transform.Find("button/Sprite_Queue2").gameObject, true);
        NguiUtil.SetGrey(base.transform.Find("button/Sprite_Queue3").gameObject, true);
    }

    /// <summary>
    /// Greys the same three buttons and also changes the clicked button's label to the in-queue
    /// text.
    /// </summary>
    public void SetLayState(GameObject go)
    {
        NguiUtil.SetGrey(base.transform.Find("button/Sprite_Queue1").gameObject, true);
        NguiUtil.SetGrey(base.transform.Find("button/Sprite_Queue2").gameObject, true);
        NguiUtil.SetGrey(base.transform.Find("button/Sprite_Queue3").gameObject, true);
        go.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("在队列中");
    }

    /// <summary>
    /// Maps channel 0, 1 and 2 to queue buttons 1, 2 and 3. Any other channel returns null.
    /// </summary>
    public GameObject GetGameObject(uint channel)
    {
        if (channel == 0)
        {
            return base.transform.Find("button/Sprite_Queue1").gameObject;
        }
        if (channel == 1)
        {
            return base.transform.Find("button/Sprite_Queue2").gameObject;
        }
        if (channel == 2)
        {
            return base.transform.Find("button/Sprite_Queue3").gameObject;
        }
        return null;
    }

    /// <summary>
    /// For campId 1, puts wulinmeng, lxt and blue on the left and erengu, hxt and red on the right,
    /// and sets the room sprites to rwd2 and rwd0. Any other camp swaps the emblems, fills and
    /// colours and leaves the room sprites unchanged.
    /// </summary>
    private void SetZhenYingSprite()
    {
        if (Global.ActorInfo.campId == 1)
        {
            sprite_Left.spriteName = "wulinmeng";
            sprite_Right.spriteName = "erengu";
            sprite_ScrollLeft.spriteName = "lxt";
            sprite_ScrollRight.spriteName = "hxt";
            label_ScoreLeft.color = Color.blue;
            label_ScoreRight.color = Color.red;
            room_SpriteRed1.spriteName = "rwd2";
            room_SpriteRed2.spriteName = "rwd2";
            room_SpriteRed3.spriteName = "rwd2";
            room_SpriteBlue1.spriteName = "rwd0";
            room_SpriteBlue2.spriteName = "rwd0";
            room_SpriteBlue3.spriteName = "rwd0";
        }
        else
        {
            sprite_Left.spriteName = "erengu";
            sprite_Right.spriteName = "wulinmeng";
            sprite_ScrollLeft.spriteName = "hxt";
            sprite_ScrollRight.spriteName = "lxt";
            label_ScoreLeft.color = Color.red;
            label_ScoreRight.color = Color.blue;
        }
    }
}
