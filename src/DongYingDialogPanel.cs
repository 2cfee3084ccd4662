/*
 * A dialog panel for a boss NPC in the DongYing activity. It points the map camera at the target
 * NPC, hides other actors and the toolbar, and shows text and fight or close buttons based on the
 * NPC's function type and state. Monster bosses redraw from DY_MONSTER_INFO and, after a queue
 * acknowledgement, count down each second. Human elites count down the remaining prepare time
 * before they can be fought. OnHide undoes what OnShow hid, stops both timers and removes both
 * listeners. The time field is also what OnClosePanel checks to decide whether leaving needs a
 * confirmed dequeue.
 */
using UnityEngine;
using ProtoMsg;

public class DongYingDialogPanel : AppModule
{
    private GameObject rightGo;
    private UILabel npcNameTxt;
    private UILabel contentTxt;
    private NpcConf npcConf;
    private uint time;
    private Npc targetNpc;
    private MapCameraController mapCameraController;
    /// <summary>
    /// These dialog lines are looked up once, when each panel instance is created.
    /// </summary>
    private string ELITE_PRE_DIALOG= LanguageXml.GetLanguage("哼，现在就想挑战我？");
    private string ELITE_ALIVE_DIALOG = LanguageXml.GetLanguage("想进入千军营，先过了我这一关！");
    private string ELITE_DIA_DIALOG = LanguageXml.GetLanguage("哼，无耻小人，绝不是我们大名的一合之敌。");
    private string BOSS_ALIVE_DIALOG=LanguageXml.GetLanguage("凭你也想战胜我？哼，自不量力。");
    private string BOSS_DIA_DIALOG = LanguageXml.GetLanguage("你，你们……哼，下周我们一定会卷土重来。（该BOSS已经战败，本次活动期间不再接受挑战）");
    

    protected override void OnAwake()
    {
        // The full-screen click area is doubled in x and y.
        transform.Find("fullScreenClick").localScale = new Vector3(2, 2, 1);
        npcNameTxt = transform.Find("bottomBg/dialog/npcNameTxt").GetComponent<UILabel>();
        contentTxt = transform.Find("bottomBg/dialog/contentTxt").GetComponent<UILabel>();

        rightGo = transform.Find("right").gameObject;

        // The fight and close buttons stay hidden until a state allows fighting.
        rightGo.SetActive(false);

        GameObject closeBtn = transform.Find("closeBtn").gameObject;
        ResizeUtil.AlignToTop(closeBtn);
        

        GameObject topBg = transform.Find("topBg").gameObject;
        ResizeUtil.AlignToTop(topBg);
        Vector3 vec =  topBg.transform.localPosition;
        // The top bar is moved 170 units above its aligned position, then tweened back over 0.3
        // seconds so it slides in.
        topBg.transform.localPosition = vec + new Vector3(0,170,0);
        TweenPosition.Begin(topBg,0.3f,vec);



        GameObject bottomBg = transform.Find("bottomBg").gameObject;
        ResizeUtil.AlignToBottom(bottomBg);
        vec = bottomBg.transform.localPosition;
        // The bottom bar does the same from 318 units below its aligned position.
        bottomBg.transform.localPosition = vec - new Vector3(0, 318, 0);
        TweenPosition.Begin(bottomBg, 0.3f, vec);


        UIEventListener.Get(transform.Find("right/fightBtn").gameObject).onClick = OnFight;
        UIEventListener.Get(transform.Find("right/closeBtn").gameObject).onClick = OnClosePanel;

        UIEventListener.Get(closeBtn).onClick = OnClosePanel;

        transform.Find("right/titleTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("大侠有何贵干");
        transform.Find("right/fightBtn/txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("进入战斗");
        transform.Find("right/closeBtn/txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("稍等片刻");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        npcConf = ConfigManager.Instance.npcMap[(int)DongYingManager.Instance.NpcInfo.bossid];
        npcNameTxt.text =npcConf.name;
        if(npcConf.funcType==(int)ProtoMsg.FuncTypeEnum.ActivitySiegeBossMonster)
        {
            // The handler ignores its event argument, so passing null draws the boss's current
            // state right away.
            OnDYMonsterInfo(null);
        }
        else if(npcConf.funcType==(int)ProtoMsg.FuncTypeEnum.ActivitySiegeBossHuman)
        {
            if(DongYingManager.Instance.SceneInfo.state==enumDongYingBattleState.DongYingBattleState_Prepare)
            {
                contentTxt.text = ELITE_PRE_DIALOG;
                // While the elite is still preparing, a one-second timer counts down the remaining
                // time and shows it.
                SetInterval.Start(OnUpdateActiveTime, 1f, true);
            }
            else if(DongYingManager.Instance.NpcInfo.boss_state==0)
            {
                rightGo.SetActive(true);
                contentTxt.text = ELITE_ALIVE_DIALOG;
            }
            else if(DongYingManager.Instance.NpcInfo.boss_state==enumDongYingBossState.DongYingBossState_Die)
            {
                contentTxt.text = ELITE_DIA_DIALOG;
            }
        }

        

        DongYingManager.Instance.AddEventListener("ACK_ROB_DY_BOSS", OnAckRobDYboss);
        DongYingManager.Instance.AddEventListener("DY_MONSTER_INFO", OnDYMonsterInfo);

        // Every NPC except the hero's target is hidden, and the other players and the hero are
        // hidden as well.
        NpcManager.Instance.HideNpcWithoutNpcId(PlayerManager.Instance.HeroPlayer.TargetNpcId);
        PlayerManager.Instance.HidePlayer();
        PlayerManager.Instance.HeroPlayer.Hide();
        Toolbar.Instance.ShowOtherUI(false);

        targetNpc = NpcManager.Instance.GetNpc(PlayerManager.Instance.HeroPlayer.TargetNpcId);


        targetNpc.IsDialogTarget = true;
        // This overwrites the name taken from npcConf with the target NPC's own name.
        npcNameTxt.text = targetNpc.Name;
        mapCameraController = Camera.main.GetComponent<MapCameraController>();
        mapCameraController.StartCCTV(targetNpc.GameObject);



        base.OnShow();
    }

    protected override void OnHide()
    {
        targetNpc.IsDialogTarget = false;
        mapCameraController.StopCCTV();
        NpcManager.Instance.ShowNpc();
        PlayerManager.Instance.HeroPlayer.Show(false);
        PlayerManager.Instance.ShowPlayer(false);
        Toolbar.Instance.ShowOtherUI(true);

        SetInterval.Clear(OnUpdateTime);
        SetInterval.Clear(OnUpdateActiveTime);

        DongYingManager.Instance.RemoveEventListener("ACK_ROB_DY_BOSS", OnAckRobDYboss);
        DongYingManager.Instance.RemoveEventListener("DY_MONSTER_INFO", OnDYMonsterInfo);
        
        base.OnHide();
    }

    private void OnDYMonsterInfo(BaseEvent be)
    {
        // Any monster update resets time to 0 and stops the queue countdown, so after it, closing
        // no longer asks for confirmation.
        time = 0;
        SetInterval.Clear(OnUpdateTime);
        rightGo.SetActive(false);
        // The branches run in order: state 0 (alive), Pking, Die. For any other state, the text
        // depends on whether the named challenger is the local user.
        if(DongYingManager.Instance.NpcInfo.boss_state==0)
        {
            rightGo.SetActive(true);
            contentTxt.text = BOSS_ALIVE_DIALOG;
        }
        else if(DongYingManager.Instance.NpcInfo.boss_state==enumDongYingBossState.DongYingBossState_Pking)
        {
            
            contentTxt.text = LanguageXml.GetLanguage("今天我就接受的[ff0000]") + DongYingManager.Instance.NpcInfo.name + LanguageXml.GetLanguage("[-]的挑战，若[ff0000]") + DongYingManager.Instance.NpcInfo.name + LanguageXml.GetLanguage("[-]实力不济，那你再来吧。");
        }
        else if (DongYingManager.Instance.NpcInfo.boss_state == enumDongYingBossState.DongYingBossState_Die)
        {
            contentTxt.text = BOSS_DIA_DIALOG;
        }
        else if (DongYingManager.Instance.NpcInfo.name == Global.ActorInfo.UserName)
        {
            contentTxt.text = LanguageXml.GetLanguage("就选你了，") + DongYingManager.Instance.NpcInfo.name + LanguageXml.GetLanguage("，来与我一战吧！");
        }else
        {
            contentTxt.text = LanguageXml.GetLanguage("待我杀了") + DongYingManager.Instance.NpcInfo.name + LanguageXml.GetLanguage("，再来取你性命！");
        }
    }

    private void OnAckRobDYboss(BaseEvent be)
    {
        rightGo.SetActive(false);
        // Adding 1 before the immediate OnUpdateTime call makes the first value shown equal the
        // event's number. For example, 10 becomes 11, shows 10, then 9, 8 and so on each second,
        // and reaches 0 after ten more ticks.
        time = (uint)(be as DongYingEvent).Data+1;
        OnUpdateTime();
        SetInterval.Start(OnUpdateTime, 1f, true);
    }

    private void OnUpdateTime()
    {
        time--;
        contentTxt.text = LanguageXml.GetLanguage("这么多人挑战我？那我就在[ff0000]") + time + LanguageXml.GetLanguage("[-]秒后随机挑一个人（请勿关闭界面，关闭界面将退出排队）。");
        // Stopping the timer at 0 keeps the unsigned time from wrapping on the next decrement.
        if(time==0)
        {
            SetInterval.Clear(OnUpdateTime);
            contentTxt.text = BOSS_ALIVE_DIALOG+LanguageXml.GetLanguage("（即将选人中，请稍后...）");
        }
    }

    private void OnUpdateActiveTime()
    {
        // This decrements the shared scene info in DongYingManager directly, so the countdown
        // lives there rather than in the panel.
        DongYingManager.Instance.SceneInfo.left_prepare_time -= 1;
        contentTxt.text = ELITE_PRE_DIALOG + LanguageXml.GetLanguage("等到[ff0000]") + StringUtil.WatchFormat(DongYingManager.Instance.SceneInfo.left_prepare_time, false) + LanguageXml.GetLanguage("[-]再来吧");
        if (DongYingManager.Instance.SceneInfo.left_prepare_time == 0)
        {
            time = 0;
            SetInterval.Clear(OnUpdateActiveTime);
            // When preparation ends, the fight buttons appear and the elite's alive line replaces
            // the countdown.
            rightGo.SetActive(true);
            contentTxt.text = ELITE_ALIVE_DIALOG;
        }
    }

    private void OnFight(GameObject go)
    {
        if (npcConf.funcType == (int)ProtoMsg.FuncTypeEnum.ActivitySiegeBossMonster)
        {
            // A monster boss only joins a queue, so the panel stays open to show the countdown. An
            // elite hides the panel before sending its fight request.
            DongYingManager.Instance.ReqFightBossQueue((uint)npcConf.ID);
        }
        else if (npcConf.funcType == (int)ProtoMsg.FuncTypeEnum.ActivitySiegeBossHuman)
        {
            Hide();
            DongYingManager.Instance.ReqFightElite();
        }
    }

    private void OnClosePanel(GameObject go)
    {
        // Confirmation is asked only for a monster boss while a queue countdown is running (time
        // above 0). Confirming sends the dequeue and then hides the panel; the null cancel handler
        // leaves the panel open.
        if (npcConf.funcType == (int)ProtoMsg.FuncTypeEnum.ActivitySiegeBossMonster && time>0)
        {
            Alert.Show(LanguageXml.GetLanguage("关闭界面将退出挑战排队，是否确定？"),
                        delegate()
                        {
                            DongYingManager.Instance.ReqFightBossDequeue((uint)npcConf.ID);
                            Hide();
                        }, null);
        }
        else
        {
            Hide();
        }
    }
   
}
