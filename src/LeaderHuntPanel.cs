/*
 * Runs the camp leader challenge window. On show it asks CampWarManager for the leader of the
 * player's camp, draws the leader's name and model, and runs a one-second cooldown countdown while
 * the player may not challenge. A challenge is a chain of one-shot listeners: a hero list refresh,
 * enemy data (command 6785), then the player's own formation (commands 5016/5017). When no player
 * holds the post, the fight is against a configured stage at once; otherwise a formation
 * comparison opens, and confirming it asks the server for permission. The battle result is
 * computed locally by BattleAIManager, and only win or loss is reported back. Fields such as
 * leaderID, fightEnemy, mySelfInfo and isChallengeFuben carry state between these callbacks, so
 * each step relies on the one before having filled them.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;
public class LeaderHuntPanel : AppModule
{
    const double SIGNUP_BEGIN = 72000f; // 20:00
    const double SIGNUP_END = 75600f; // 21:00
    const int modleBoy = 2003;
    const int modleGirl = 2004;
    /// <summary>
    /// Item whose icon is loaded into the scroll view on show, and whose drop tips open when that
    /// icon is tapped.
    /// </summary>
    const int REWARD_ID = 800000;
    Transform mask;
    Transform ScrollView;
    UILabel labelName;
    UIButton btnChallenge;
    Avatar avatar;
    Transform reborn;
    UITexture icon;
    /// <summary>
    /// Leader snapshot from the open-UI reply, read by initUI.
    /// </summary>
    stAckCampChiefUI_SC stAckCampChiefUI;
    /// <summary>
    /// Latest leader push from stUpdateCampChief_SC, read by refreshUI.
    /// </summary>
    stUpdateCampChief_SC stUpdateCampChief;
    Transform personalTime;

    Transform test;
    Cmd_6785 fightEnemy;
    Cmd_6605 myFightHeros;
    /// <summary>
    /// Seconds of challenge cooldown left. refreshTime lowers it once per second, and while it is
    /// positive the challenge button is replaced by the countdown.
    /// </summary>
    uint personalTimeLeft = 0;
    /// <summary>
    /// Character ID of the current leader, compared with the player's UserID to choose between
    /// defending and challenging.
    /// </summary>
    ulong leaderID;
    CampModel model;
    FormationCompareUserInfo mySelfInfo;
    FormationCompareUserInfo enemyInfo;
    /// <summary>
    /// Set in OnCmd_6785 when the enemy reply carries userID 0, meaning the fight is against the
    /// configured stage rather than a player.
    /// </summary>
    bool isChallengeFuben;
    protected override void OnAwake()
    {
        test = transform.Find("test");
        UIEventListener.Get(test.gameObject).onClick = onClickTest;

        personalTime = transform.Find("personalTime");

        CloseButton.AddCloseButton(transform, Hide);
        mask = transform.Find("mask");
        ScrollView = transform.Find("ScrollView");
        labelName = transform.Find("name").GetComponent<UILabel>();
        btnChallenge = transform.Find("btnChallenge").GetComponent<UIButton>();
        reborn = personalTime.Find("reborn");
        icon = transform.Find("ScrollView/icon/Texture").GetComponent<UITexture>();


        // The icon node gets a 154 by 154 BoxCollider at runtime so that NGUI can deliver clicks
        // to it.
        GameObject go = transform.Find("ScrollView/icon").gameObject;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(154f, 154f);
        UIEventListener.Get(go).onClick = OnShowItemTip;

        UIEventListener.Get(mask.gameObject).onClick = onClickMask;
        UIEventListener.Get(btnChallenge.gameObject).onClick = onClickChallenge;
        UIEventListener.Get(reborn.gameObject).onClick = onClickReborn;

        transform.Find("personalTime/time").transform.localPosition = new Vector3(175f,0f,0f);

        transform.Find("timeIntr").GetComponent<UILabel>().text = LanguageXml.GetLanguage("首领之争");
        transform.Find("personalTime").GetComponent<UILabel>().text = LanguageXml.GetLanguage("挑战倒计时:");
        transform.Find("personalTime/reborn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("复活");

        transform.Find("ScrollView/UILabel_2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("规则：");
        transform.Find("ScrollView/UILabel_3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("1.点击挑战首领即可与首领对战,获胜后成为临时首领;");
        transform.Find("ScrollView/UILabel_4").GetComponent<UILabel>().text = LanguageXml.GetLanguage("2.每天21:00还在坚持在首领之位的玩家,成为正式的阵营首领;");
        transform.Find("ScrollView/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("3.挑战首领失败的玩家会进入挑战冷却;");
        transform.Find("ScrollView/UILabel_6").GetComponent<UILabel>().text = LanguageXml.GetLanguage("首领任职特权:");
        transform.Find("btnChallenge/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("挑战首领");
    }
    void OnShowItemTip(UnityEngine.GameObject go)
    {
        ItemDropTips.Show(REWARD_ID);
    }
    void onClickTest(GameObject obj)
    {
        CampWarManager.Instance.sendLeaderWarTest();
    }
    protected override void OnShow()
    {
        model = CampManager.Instance.CampModel;
        // Listeners are registered before the request goes out, so a quick reply cannot be missed.
        ProtoManager.AddMsgListener<stUpdateCampChief_SC>(OnLeaderWarInfoUpdate);
        CampWarManager.AddEventListener("leaderWarOpenUI", onLeaderWarUIInfoBack);
        CampWarManager.AddEventListener("leaderWarCanChallenge", onLeaderWarCanChallengeBack);
        // The reply comes back as the leaderWarOpenUI event, which onLeaderWarUIInfoBack handles.
        CampWarManager.Instance.ApplyLeaderWarUI(Global.ActorInfo.campId);
        TextureLoader.Load(AssetUtil.GetItemIconUrl(ConfigManager.Instance.getItemByID(REWARD_ID).Icon),OnLoad);
    }
    void OnLoad(Texture2D texture)
    {
        if (icon != null)
        {
            icon.mainTexture = texture;
        }
    }
    void GetNewAvatar(Avatar instance)
    {
        if (avatar != null)
        {
            // The previous model component is destroyed at once, so refreshUI calling GetAvatar
            // again leaves only one avatar tracked.
            DestroyImmediate(avatar);
        }
        avatar = instance;
        avatar.Depth = 30;
        avatar.HeroID = Global.ActorHeroID;
    
    }
    protected override void OnHide()
    {
        NpcManager.Instance.RemoveEventListener("update", onNpcInfoEncryptBack);
        ProtoManager.RemoveMsgListener<stUpdateCampChief_SC>(OnLeaderWarInfoUpdate);
        CampWarManager.RemoveEventListener("leaderWarOpenUI", onLeaderWarUIInfoBack);
        CampWarManager.RemoveEventListener("leaderWarCanChallenge", onLeaderWarCanChallengeBack);
    }

    private void OnLeaderWarInfoUpdate(BaseEvent obj)
    {
        ProtoEvent proto = obj as ProtoEvent;
        stUpdateCampChief = proto.GetData<stUpdateCampChief_SC>();
        refreshUI();
    }
    private void onLeaderWarUIInfoBack(BaseEvent obj)
    {
        // Unsubscribes on the first reply, so one snapshot is handled per show; later changes
        // arrive through OnLeaderWarInfoUpdate.
        CampWarManager.RemoveEventListener("leaderWarOpenUI", onLeaderWarUIInfoBack);
        CampWarEvent proto = obj as CampWarEvent;
        stAckCampChiefUI = proto.data as stAckCampChiefUI_SC;
        leaderID = stAckCampChiefUI.charid;
        personalTimeLeft = stAckCampChiefUI.leftcd;

        initUI();
    }

    private void initUI()
    {
        // The `as` cast leaves this null when the event data is not a stAckCampChiefUI_SC, and the
        // window then closes.
        if (stAckCampChiefUI == null)
        {
            Hide();
            return;
        }
        // The leader gets the defence formation label; everyone else gets the challenge label.
        // onClickChallenge branches on the same comparison.
        if (Global.ActorInfo.UserID == leaderID)
        {
            btnChallenge.transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("防守阵型");
        }
        else
        {
            btnChallenge.transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("挑战首领");
        }
        // An empty or null name means the post is unfilled. Camp 1 shows its placeholder title
        // with model 2003, and any other camp shows its own with model 2004.
        if (stAckCampChiefUI.name == string.Empty || stAckCampChiefUI.name == null)
        {
            if (Global.ActorInfo.campId == 1)
            {
                labelName.text = LanguageXml.GetLanguage("恶人谷（暂无）");
                Avatar.GetAvatar(modleBoy, transform.Find("topLeft"), transform.Find("bottomRight"), GetNewAvatar, transform, 180f, true, false, 12f, 0, true);
            }
            else
            {
                labelName.text = LanguageXml.GetLanguage("武林盟（暂无）");
                Avatar.GetAvatar(modleGirl, transform.Find("topLeft"), transform.Find("bottomRight"), GetNewAvatar, transform, 180f, true, false, 12f, 0, true);
            }
        }
        else
        {
            // The ID is bumped before loading, so baseid 2000 loads model 2001 and 2001 loads
            // 2002. The change is written into the stored message.
            if (stAckCampChiefUI.baseid == 2000 || stAckCampChiefUI.baseid == 2001)//检测是否更新
            {
                stAckCampChiefUI.baseid += 1;
            }
            Avatar.GetAvatar(stAckCampChiefUI.baseid, transform.Find("topLeft"), transform.Find("bottomRight"), GetNewAvatar, transform, 180f, true, false, 0f, 0, true);
            labelName.text = stAckCampChiefUI.name + LanguageXml.GetLanguage("（首领）");
        }

        // Only a positive cooldown swaps the button for the countdown.
        if (personalTimeLeft > 0)
        {
            showCountTime();
        }
    }
    private void showCountTime()
    {
        btnChallenge.gameObject.SetActive(false);
        personalTime.gameObject.SetActive(true);
        // Invoked by method name, so renaming refreshTime stops the timer. The first tick comes
        // after one second and then every second.
        InvokeRepeating("refreshTime", 1.0f, 1.0f);
    }

    private void refreshUI()
    {
        // Unlike initUI, this neither checks for an empty name nor starts the countdown. A timer
        // that is already running picks up the new personalTimeLeft.
        leaderID = stUpdateCampChief.charid;
        personalTimeLeft = stUpdateCampChief.leftcd;
        labelName.text = stUpdateCampChief.name + LanguageXml.GetLanguage("（首领）");
        if (Global.ActorInfo.UserID == leaderID)
        {
            btnChallenge.transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("防守阵型");
        }
        else
        {
            btnChallenge.transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("挑战首领");
        }
        if (stUpdateCampChief.baseid == 2000 || stUpdateCampChief.baseid == 2001)//检测是否更新
        {
            stUpdateCampChief.baseid += 1;
        }
        Avatar.GetAvatar(stUpdateCampChief.baseid, transform.Find("topLeft"), transform.Find("bottomRight"), GetNewAvatar, transform, 180f, true, false, 0f, 0, true);
    }
    private void refreshTime()
    {
        // With a cooldown of 3, ticks show 2, 1 and 0, and the fourth tick stops the timer and
        // brings the challenge button back.
        if (personalTimeLeft > 0)
        {
            personalTimeLeft--;
            // Every "00:" substring is removed from the formatted time before it is shown.
            personalTime.Find("time").GetComponent<UILabel>().text = CommonUtil.GetCoolingTime(personalTimeLeft).Replace("00:", string.Empty);
        }
        else
        {
            CancelInvoke("refreshTime");
            btnChallenge.gameObject.SetActive(true);
            personalTime.gameObject.SetActive(false);
        }
    }

    void onClickMask(GameObject obj)
    {
        Hide();
    }
    void onClickReborn(GameObject obj)
    {
        Alert.Show(LanguageXml.GetLanguage("是否花费50元宝立即复活？"), 
            delegate()
            {
                // The reply listener is added before sending, and onRebonBack removes it again.
                ProtoManager.AddMsgListener<stAckCLRCampChiefCD_SC>(onRebonBack);
                stReqCLRCampChiefCD_CS cs = new stReqCLRCampChiefCD_CS();
                ProtoManager.Send<stReqCLRCampChiefCD_CS>(cs);
            });
    }
    void onClickChallenge(GameObject obj)
    {
        if (Global.ActorInfo.UserID == leaderID)
        {
            FormationPanelData data = new FormationPanelData();
            data.type = FormationType.SHOU_LING_ZHAN;
            ModuleManager.Show(ModuleEnum.UI_FORMATION, data);
        }
        else
        {
            // Non-leaders first refresh the hero list, so that OnCmd_5017 can match formation slot
            // IDs against current HeroInfo entries.
            HeroManager.AddEventListener("update", OnHeroUpdate);
            HeroManager.UpdateList();
            
        }
    }
    public void OnHeroUpdate(BaseEvent e)
    {
        // One-shot: it unsubscribes itself, then listens for 6785 before ApplyLeaderWarInfo sends
        // the request that produces it.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);

        SocketManager.AddCmdListener(6785, OnCmd_6785); //请求挑战

        CampWarManager.Instance.ApplyLeaderWarInfo();
        
    }
    private void OnCmd_6785(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6785, OnCmd_6785); 
        SocketEvent se = e as SocketEvent;
        ByteArray buffer = se.Data;
        fightEnemy = new Cmd_6785(buffer);
        // userID 0 means no player holds the post, so no enemyInfo is built and the stage is
        // fought instead.
        if (fightEnemy.userID == 0)
        { 
            isChallengeFuben = true; 
        }
        else
        {
            isChallengeFuben = false;
            enemyInfo = new FormationCompareUserInfo();
            enemyInfo.userID = (ulong)fightEnemy.userID;
            enemyInfo.userName = fightEnemy.name;
            enemyInfo.level = fightEnemy.level;
            enemyInfo.force = fightEnemy.fightPoint;
            enemyInfo.guideID = (ulong)fightEnemy.guildID;
            enemyInfo.guideName = fightEnemy.guildName;
            enemyInfo.reinforcementInfo = new stCompSkillMsg() //把对方支援技能赋值到友军技能中
            {
                skillid = (uint)fightEnemy.reinfSkillID,
                qualv = (uint)fightEnemy.qualv,
            };
            enemyInfo.heroList = new List<HeroInfo>();
            for (int j = 0; j < fightEnemy.list.Count; ++j)
            {
                enemyInfo.heroList.Add(fightEnemy.list[j]);
            }
        }
        // The player's own formation is requested only after the enemy data is stored, so
        // OnCmd_5017 can branch on isChallengeFuben.
        SocketManager.AddCmdListener(5017, OnCmd_5017); //自己阵型数据
        SocketManager.Send(5016, new object[1] { (ushort)6 }); //请求自己阵型数据
        

    }
    private void OnCmd_5017(BaseEvent e) //自己阵型
    {
        SocketManager.RemoveCmdListener(5017, OnCmd_5017);
        SocketEvent se = e as SocketEvent;
        Cmd_5017 formation = new Cmd_5017(se.Data);
        mySelfInfo = new FormationCompareUserInfo();
        mySelfInfo.userID = Global.ActorInfo.UserID;
        mySelfInfo.userName = Global.ActorInfo.UserName;
        mySelfInfo.level = (int)Global.ActorInfo.Level;
        mySelfInfo.force = (int)Global.ActorInfo.Force;
        mySelfInfo.guideID = Global.ActorInfo.GuildID;
        mySelfInfo.guideName = Global.ActorInfo.GuildName;
        mySelfInfo.reinforcementInfo = ReinforcementManager.GetInfo((int)formation.reinfid);
        mySelfInfo.heroList = new List<HeroInfo>();
        // Slots are numbered from 1. For slot IDs [0, 42, 0, 7], hero 42 gets Index 2 and hero 7
        // gets Index 4, and the empty slots are skipped.
        for (int i = 1; i <= formation.list.Count; i++) //依次检查此阵型中每一个位置上的英雄
        {
            ulong heroID = formation.list[i - 1];
            if (heroID != 0) //非空的阵型位置
            {
                // A linear search over HeroManager's list for each slot. A slot ID not found there
                // adds nothing.
                for (int j = 0; j < HeroManager.GetList().Count; j++) //从HeroManager中根据ID取得该英雄
                {
                    if (HeroManager.GetList()[j].ID == heroID)
                    {
                        HeroInfo heroInfo = HeroManager.GetList()[j]; //从英雄Manager中取出此英雄
                        heroInfo.Index = i;
                        mySelfInfo.heroList.Add(heroInfo); //把英雄压到自己的英雄列表中
                    }
                }

            }
        }
        // The stage fight starts at once with no server permission step; a player leader needs the
        // comparison view and onClickFight first.
        if (isChallengeFuben) 
        {
            challengeFuben();
        }
        else
        {
            FormationCompare.Show(FormationType.SHOU_LING_ZHAN, mySelfInfo, enemyInfo, onClickFight, true, null);
        }
        
        
    }
    void onClickFight()
    {
        // Asks the server whether the fight may start. The answer arrives as leaderWarCanChallenge
        // and is handled by onLeaderWarCanChallengeBack.
        CampWarManager.Instance.ApplyLeaderImmediately(leaderID);
    }
    private void onLeaderWarCanChallengeBack(BaseEvent e)
    {
        CampWarEvent proto = e as CampWarEvent;
        stAckCLGCampChief_SC sc = proto.data as stAckCLGCampChief_SC;
        // 0 starts the local battle. Codes 1 to 4 show a short pop-up: cannot challenge yourself,
        // leader already being challenged, cooling down, or leader has changed. Any other code
        // does nothing.
        switch (sc.ret)
        {
            case 0:
                getBattleResultImmediately();
                break;
            case 1:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能挑战自己"), 1.5f);
                break;
            case 2:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("首领正在被挑战中"), 1.5f);
                break;
            case 3:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("冷却中..."), 1.5f);
                break;
            case 4:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("首领已经变更了"), 1.5f);
                break;
        }
    }
    void getBattleResultImmediately()
    {
        // Team A comes from mySelfInfo, so OnCmd_5017 must have run before this.
        AIGroupInfo teamA = new AIGroupInfo(); //玩家方
        teamA.TeamID = BattleTeamType.MY_TEAM;
        teamA.AutoFight = true;
        teamA.TeamList = new List<AITeamInfo>();
        AITeamInfo teamInfo1 = new AITeamInfo();
        teamInfo1.TeamID = BattleTeamType.MY_TEAM;
        teamInfo1.HeroList = new List<AIHeroInfo>();
        for (int i = 0; i < mySelfInfo.heroList.Count; i++)
        {
            teamInfo1.HeroList.Add(mySelfInfo.heroList[i].AIHeroInfo);
        }
        teamA.TeamList.Add(teamInfo1);
        AIGroupInfo teamB = new AIGroupInfo(); //敌
        teamB.TeamID = BattleTeamType.ENEMY_TEAM;
        teamB.TeamList = new List<AITeamInfo>();
        teamB.AutoFight = true;

        AITeamInfo teamInfo2 = new AITeamInfo();
        teamInfo2.TeamID = BattleTeamType.ENEMY_TEAM;
        teamInfo2.HeroList = new List<AIHeroInfo>();
        teamB.TeamList.Add(teamInfo2);
        for (int i = 0; i < fightEnemy.list.Count; i++)
        {
            // Only enemy heroes with a positive Index, that is, placed in a formation slot, join
            // the fight.
            if (fightEnemy.list[i].Index > 0)
            {
                AIHeroInfo hero = fightEnemy.list[i].AIHeroInfo;
                // The enemy team ID is set on each hero as well as on the group.
                hero.TeamID = BattleTeamType.ENEMY_TEAM;
                teamInfo2.HeroList.Add(hero);
            }
        }
        BattleAIManager.BattleImmediateResult(teamA, teamB, OnBattleEnd, 12);
    }
    void OnBattleEnd(AIResultInfo aiResult)
    {
        // Any WinnerID other than 1 is reported as a loss (2).
        if (aiResult.WinnerID == 1)//胜利
        {
            CampWarManager.Instance.ApplyResultToServer(1);
        }
        else
        {
            CampWarManager.Instance.ApplyResultToServer(2);
        }
    }
    void challengeFuben()
    {
        AIGroupInfo teamA = new AIGroupInfo(); //玩家方
        teamA.TeamID = (BattleTeamType.MY_TEAM);
        teamA.AutoFight = true;
        teamA.TeamList = new List<AITeamInfo>();
        AITeamInfo teamInfo1 = new AITeamInfo();
        teamInfo1.TeamID = BattleTeamType.MY_TEAM;
        teamInfo1.HeroList = new List<AIHeroInfo>();
        for (int i = 0; i < mySelfInfo.heroList.Count; i++)
        {
            teamInfo1.HeroList.Add(mySelfInfo.heroList[i].AIHeroInfo);
        }
        teamA.TeamList.Add(teamInfo1);

        AIGroupInfo teamB = new AIGroupInfo();

        //敌方战斗信息
        FubenConf fu = ConfigManager.Instance.fubenMap[Global.DefaultLeaderFubenID];
        // teamB is replaced by the stage config's GroupInfo, so the fields below are written onto
        // that config object.
        teamB = fu.GroupInfo;
        teamB.AutoFight = true;
        teamB.TeamID = 2;
        teamB.TeamIndex = 1;
        teamB.UserID = 99999;
        // The stage ID is stored on BattleAIManager before the battle call.
        BattleAIManager.fubenID = Global.DefaultLeaderFubenID;
        BattleAIManager.BattleImmediateResult(teamA, teamB, OnBattleEnd, 12);
    }
    void onNpcInfoEncryptBack(BaseEvent e)
    {
        NpcManager.Instance.RemoveEventListener("update", onNpcInfoEncryptBack);
    }
    List<int> getFubenNpcList(int febenId)
    {
        List<int> result = new List<int>(); //获取该关卡的NPC列表
        // Reads the config for Global.DefaultLeaderFubenID. For GroupStr "101,3|205,1" the result
        // is [101, 205]: the first comma field of each '|' part. A non-numeric field makes
        // int.Parse throw.
        FubenConf fu = ConfigManager.Instance.fubenMap[Global.DefaultLeaderFubenID];
        string[] ans = fu.GroupStr.Split('|');  //各层
        foreach (string a in ans)
        {
            string groudStr = a.Split(',')[0]; //单层组队NPC字符串
            result.Add(int.Parse(groudStr));
        }
        return result;
    }
    void onRebonBack(BaseEvent e)
    {
        ProtoManager.RemoveMsgListener<stAckCLRCampChiefCD_SC>(onRebonBack);
        ProtoEvent proto = e as ProtoEvent;
        stAckCLRCampChiefCD_SC sc = proto.GetData<stAckCLRCampChiefCD_SC>();
        // On success the new cooldown replaces personalTimeLeft, and a value of 0 ends the
        // countdown on the next tick. Any other ret offers the pay screen.
        if (sc.ret == 0)
        {
            personalTimeLeft = sc.leftcd;
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"),
                delegate()
                {
                    PayManager.Pay();
                });
        }
    }
   

	void Start () {
	
	}
	
	void Update () {
	
	}
}

/// <summary>
/// Parses the 6785 reply, which describes the leader to be challenged: player info, reinforcement
/// skill, and a list of HeroInfo records.
/// </summary>
public class Cmd_6785
{
    public long userID;
    public int level;
    public int baseid;
    public string name;
    public long guildID;
    public string guildName;
    public int reinfSkillID;
    public int qualv;
    public int fightPoint;
    public int size;
    public List<HeroInfo> list;

    /// <summary>
    /// Fields are read in a fixed wire order, and that order must match the sender. With no buffer,
    /// every field keeps its default and list stays null.
    /// </summary>
    public Cmd_6785(ByteArray data = null)
    {
        if (data != null)
        {
            userID = (long)data.ReadUnsignedLong();
            level = (int)data.ReadUnsignedInt();
            baseid = (int)data.ReadUnsignedInt();
            // Names occupy a fixed 33-byte field.
            name = data.ReadUTFBytes(33);
            guildID = (long)data.ReadUnsignedLong();
            guildName = data.ReadUTFBytes(33);
            reinfSkillID = (int)data.ReadUnsignedInt();
            qualv = (int)data.ReadUnsignedInt();
            fightPoint = (int)data.ReadUnsignedInt();
            size = (int)data.ReadUnsignedInt();
            list = new List<HeroInfo>();
            // size comes from the buffer, and each HeroInfo reads its own record from the same
            // buffer in sequence.
            for (int i = 0; i < size; i++)
            {
                HeroInfo info = new HeroInfo(data);
                list.Add(info);
            }
        }
    }
}
