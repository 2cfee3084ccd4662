/*
 * Runs the in-battle guild war HUD. OnAwake caches child transforms by path, aligns the top, left
 * and right groups, wires click handlers and fills the actor's head panel. OnShow builds a pool of
 * roster rows, subscribes to gold-change and battle messages and requests battle info; the reply
 * fills scores, names, logos and the countdown and picks which guild's roster to show. Scene
 * players fed in through addPlayerAll, addPlayer, removePlayer and onUpdateState land in
 * playerDict, from which the pooled rows are refilled. OnHide unsubscribes, stops both timers and
 * empties both collections, so each OnShow rebuilds the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class GangWarsPanel : AppModule
{
    //每边最大人数
    const int MAX_PLAYER = 10;
    /// <summary>
    /// Set on the fold button while the roster is collapsed; TO_SMALL_ICON is set while it is
    /// expanded.
    /// </summary>
    const string TO_BIG_ICON = "addbt1";
    const string TO_SMALL_ICON = "addbt2";
    /// <summary>
    /// Starts true because the roster starts at extendPos; onClickFoldBtn flips it after each
    /// tween.
    /// </summary>
    bool isExtend = true;
    //当前显示的是哪个帮派
    ulong currentShowGuild;
    //左右帮派的id
    ulong leftGuildID;
    ulong rightGuildID;

    /// <summary>
    /// Collapsed target for the roster tween, built in initUIRight as extendPos shifted 450 along
    /// x, e.g. x 100 gives 550.
    /// </summary>
    Vector3 btnPos;
    Vector3 extendPos;
    /// <summary>
    /// Counts down by one on each one-second tick of showTimeCutDown and is reloaded from left_time
    /// whenever battle info arrives.
    /// </summary>
    uint leftTimeCount = 0; //左侧剩余时间

    //倒计时子元素
    Transform countDown;
    //顶部
    Transform topParent;
    //左侧栏
    Transform leftParent;
    //右侧栏
    Transform rightParent;

    //左侧商城背包侠客阵型菜单UI
    UIGrid leftList;
    UIButton shangchengBtn;
    UIButton zhenxingBtn;
    UIButton zhuangbeiBtn;
    UIButton xiakeBtn;

    //左上角 角色头像 ，底部缩放头像，部阵营图标，名字，体力，经验，元宝，金币，vip，战力
    Transform heroHead;
    UIButton touxiangBtn;
    UITexture touxiangTexture;
    UILabel mingziLabel;
    UISprite tiliSprite;
    UILabel tiliLabel;
    UILabel jinbiLabel;
    UILabel goldLabel;
    UILabel vipLabel;
    UILabel zhanliLabel;
    UISprite campSprite;
    //返回主城按钮
    UIButton backToCity;
    //顶部标题
    Transform title;
    UILabel leftGangName;
    UILabel leftGangScore;
    UITexture leftFlagTexture;
    UILabel leftNum;
    UILabel rightGangName;
    UILabel rightGangScore;
    UITexture rightFlagTexture;
    UILabel rightNum;
    //个人积分
    UILabel personalScore;
    //胜场
    UILabel winTimes;
    //士气
    UILabel morale;
    //剩余人数
    UILabel playerCount;


    //右侧
    Transform extend;
    //剩余时间
    UILabel leftTime;
    //收起按钮
    UISprite foldBtn;
    //名字列表
    UIGrid nameGrid;
    /// <summary>
    /// Outer key is guild id, inner key is char id, value is the latest info for that player; the
    /// roster reads only the entry for currentShowGuild, while updatePlayerCount sums every guild.
    /// </summary>
    Dictionary<ulong, Dictionary<ulong, stSceneUserInfo>> playerDict = new Dictionary<ulong, Dictionary<ulong, stSceneUserInfo>>();
    /// <summary>
    /// Rows created by generatePlayerItems in OnShow; OnHide empties the list without touching the
    /// row objects.
    /// </summary>
    List<GangWarsPlayer> playerItems = new List<GangWarsPlayer>();

    //标题
    Transform leftTitle;
    Transform rightTitle;
    UILabel leftExtendName;
    UILabel rightExtendName;
    /// <summary>
    /// The init calls must come first: ResizePos, addClickEvent and showLeftItem all dereference
    /// the fields they cache.
    /// </summary>
    protected override void OnAwake() {
        this.isHideSelf = false;

        initUIParent();

        initUILeft();

        initUITop();

        initUIRight();

        //调整位置
        ResizePos();
        //绑定按键事件
        addClickEvent();
        //显示头像等其他信息
        showLeftItem();
        //字体翻译
        transform.Find("topParent/title/leftGangScore/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("积分：");
        transform.Find("topParent/title/rightGangScore/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("积分：");

        transform.Find("topParent/title/someLabel/someLabel1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("我的胜场：");
        transform.Find("topParent/title/someLabel/someLabel2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("我的士气： ");
        transform.Find("topParent/title/someLabel/someLabel3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余人数：");
        transform.Find("rightParent/extend/leftTime/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余时间：");


    }

    /// <summary>
    /// Must run before the other init methods, which search under these parent transforms.
    /// </summary>
    private void initUIParent()
    {
        countDown = transform.Find("countDown");
        topParent = transform.Find("topParent");
        leftParent = transform.Find("leftParent");
        rightParent = transform.Find("rightParent");
    }

    private void initUILeft()
    {
        leftList = leftParent.Find("leftList").GetComponent<UIGrid>();
        shangchengBtn = leftList.transform.Find("shangchengBtn").GetComponent<UIButton>();
        zhenxingBtn = leftList.transform.Find("zhenxingBtn").GetComponent<UIButton>();
        zhuangbeiBtn = leftList.transform.Find("zhuangbeiBtn").GetComponent<UIButton>();
        xiakeBtn = leftList.transform.Find("xiakeBtn").GetComponent<UIButton>();
    }

    private void initUITop()
    {

        // The head block lives under leftParent even though it is cached here with the top-bar
        // labels.
        heroHead = leftParent.Find("heroHead");
        touxiangBtn = heroHead.Find("touxiangBtn").GetComponent<UIButton>();
        touxiangTexture = heroHead.Find("touxiangTexture").GetComponent<UITexture>();
        mingziLabel = heroHead.Find("mingziLabel").GetComponent<UILabel>();
        tiliSprite = heroHead.Find("tiliSprite").GetComponent<UISprite>();
        tiliLabel = heroHead.Find("tiliLabel").GetComponent<UILabel>();
        jinbiLabel = heroHead.Find("jinbiLabel").GetComponent<UILabel>();
        goldLabel = heroHead.Find("goldLabel").GetComponent<UILabel>();
        vipLabel = heroHead.Find("vipLabel").GetComponent<UILabel>();
        zhanliLabel = heroHead.Find("zhanliLabel").GetComponent<UILabel>();
        campSprite = heroHead.Find("campSprite").GetComponent<UISprite>();

        //返回主城按钮
        backToCity = topParent.Find("backToCity").GetComponent<UIButton>();
        //顶部标题
        title = topParent.Find("title");
        leftGangName = title.Find("leftGangName").GetComponent<UILabel>();
        leftGangScore = title.Find("leftGangScore").GetComponent<UILabel>();
        leftFlagTexture = title.Find("leftFlagTexture").GetComponent<UITexture>();
        leftNum = title.Find("leftNum").GetComponent<UILabel>();

        rightGangName = title.Find("rightGangName").GetComponent<UILabel>();
        rightGangScore = title.Find("rightGangScore").GetComponent<UILabel>();
        rightFlagTexture = title.Find("rightFlagTexture").GetComponent<UITexture>();
        rightNum = title.Find("rightNum").GetComponent<UILabel>();

        personalScore = title.Find("personalScore").GetComponent<UILabel>();

        winTimes = title.Find("winTimes").GetComponent<UILabel>();
        morale = title.Find("morale").GetComponent<UILabel>();
        playerCount = title.Find("playerCount").GetComponent<UILabel>();

    }

    private void initUIRight()
    {

        extend = rightParent.Find("extend");
        leftTime = extend.Find("leftTime").GetComponent<UILabel>();
        foldBtn = extend.Find("foldBtn").GetComponent<UISprite>();
        nameGrid = extend.Find("ScrollView/nameGrid").GetComponent<UIGrid>();
        leftTitle = extend.Find("leftTitle");
        rightTitle = extend.Find("rightTitle");
        leftExtendName = extend.Find("leftExtendName").GetComponent<UILabel>();
        rightExtendName = extend.Find("rightExtendName").GetComponent<UILabel>();
        // Expanded target for the fold tween, read at this point in awake before ResizePos runs.
        extendPos = extend.position;
        btnPos = new Vector3(extendPos.x + 450, extendPos.y, extendPos.z);

    }

    /// <summary>
    /// Each group is aligned to the top of the screen so the HUD follows the display size.
    /// </summary>
    private void ResizePos()
    {
        ResizeUtil.AlignToTop(topParent.gameObject);
        ResizeUtil.AlignToTop(leftParent.gameObject);
        ResizeUtil.AlignToTop(rightParent.gameObject);
    }

    //绑定点击事件
    private void addClickEvent()
    {
        // Plain assignment replaces any earlier onClick delegate on these objects, so handlers
        // never stack.
        UIEventListener.Get(zhuangbeiBtn.gameObject).onClick = new UIEventListener.VoidDelegate(onClickZhuangBei);
        UIEventListener.Get(zhenxingBtn.gameObject).onClick = new UIEventListener.VoidDelegate(onClickZhengXing);
        UIEventListener.Get(shangchengBtn.gameObject).onClick = new UIEventListener.VoidDelegate(onClickShangCheng);
        UIEventListener.Get(xiakeBtn.gameObject).onClick = new UIEventListener.VoidDelegate(onClickXiaKe);

        UIEventListener.Get(backToCity.gameObject).onClick = new UIEventListener.VoidDelegate(onClickBackToCity);
        UIEventListener.Get(foldBtn.gameObject).onClick = new UIEventListener.VoidDelegate(onClickFoldBtn);
        // The two titles act as tabs: clicking one switches the roster to that side's guild.
        UIEventListener.Get(leftTitle.gameObject).onClick = new UIEventListener.VoidDelegate(onClickExtendLeft);
        UIEventListener.Get(rightTitle.gameObject).onClick = new UIEventListener.VoidDelegate(onClickExtendRight);
    }

    //生成list
    private void generatePlayerItems()
    {
        // Each row is parented under the name grid at the origin and hidden until filled;
        // nameGrid.Reposition later lays the active rows out.
        for (int i = 0; i < MAX_PLAYER; i++)
        {
            GangWarsPlayer gangWarsPlayer = GangWarsPlayer.GetGangWarsPlayerItem();
            //初始化列表框,动态的设置他的父物体和相对位移
            gangWarsPlayer.transform.parent = nameGrid.transform;
            gangWarsPlayer.transform.localPosition = Vector3.zero;

            gangWarsPlayer.gameObject.SetActive(false);
            playerItems.Add(gangWarsPlayer);

            // Every row shares onClickPlayerItem, which reads the clicked row's UserInfo to choose
            // a target.
            UIEventListener.Get(gangWarsPlayer.gameObject).onClick = new UIEventListener.VoidDelegate(onClickPlayerItem);
        }

    }

    //左侧区域数据显示
    private void showLeftItem()
    {
        // The hero portrait loads asynchronously; OnHeroLoad applies it once ready, which may be
        // after the panel is gone.
        TextureLoader.Load(AssetUtil.GetHeroFightIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[Global.ActorHeroID].actionResId),
            new Action<UnityEngine.Texture2D>(OnHeroLoad));

        mingziLabel.text = "Lv." + Global.ActorInfo.Level+ " " + Global.ActorInfo.UserName;
        zhanliLabel.text = Global.ActorInfo.Force.ToString();
        vipLabel.text = "V" + Global.ActorInfo.VipLevel;
        // Only the CAMP_WULIN id maps to "wlm"; every other camp id gets "erg".
        campSprite.spriteName = Global.ActorInfo.campId == ((uint)CampInitEnum.CAMP_WULIN) ? "wlm" : "erg";
        //体力
        UpdateBaseResource();
    }

    //更新门派积分
    public void updateScore(stNtyGBGuildInfo_SC score)
    {
        leftGangScore.text = score.lhs_score.ToString();
        rightGangScore.text = score.rhs_score.ToString();
    }
    /// <summary>
    /// Mirrors OnShow: listeners come off and both timers are cleared so neither the countdown nor
    /// a pending auto-quit fires after hiding.
    /// </summary>
    protected override void OnHide() {
        CampManager.RemoveEventListener("updateGoldChange", onGoldChange);
        ProtoManager.RemoveMsgListener<stNtyGBLocalBattleEnd_SC>(onGetGangWarsOver);
        ProtoManager.RemoveMsgListener<stAckGBInfo_SC>(onGetGangWarsInfo);
        SetInterval.Clear(showTimeCutDown);
        SetTimeout.Clear(quitGangWars);
        // Forgetting players and rows here lets the next OnShow start from an empty roster and a
        // fresh pool.
        playerDict.Clear();
        playerItems.Clear();
    }

    protected override void OnShow() {
        // Rows must exist before the info reply arrives, because that reply refills the roster
        // through onClickExtendLeft or onClickExtendRight.
        generatePlayerItems();
        //显示自身
        currentShowGuild = Global.ActorInfo.GuildID;
        CampManager.AddEventListener("updateGoldChange", onGoldChange);
        ProtoManager.AddMsgListener<stNtyGBLocalBattleEnd_SC>(onGetGangWarsOver);
        ProtoManager.AddMsgListener<stAckGBInfo_SC>(onGetGangWarsInfo);
        // The reply goes to onGetGangWarsInfo, which removes its own listener, so only the first
        // reply after each show is processed.
        ProtoManager.Send(new stReqGBInfo_CS());
    }

    private void onGoldChange(BaseEvent e)
    {
        UpdateBaseResource();
    }
    /**
     *强制退出战斗 
    */
    private void onGetGangWarsOver(BaseEvent e)
    {
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("后台发送结束战斗"));
        }
        // Both the 3-second timeout and the alarm's confirm button call quitGangWars; whichever
        // comes first also clears the timeout there.
        SetTimeout.Start(quitGangWars, 3.0f);


        Alarm.Show(LanguageXml.GetLanguage("门派战已经结束，点击确定按钮退出战场"), quitGangWars, string.Empty, string.Empty);
    }

    /**
     *战斗的基本信息
    */
    private void onGetGangWarsInfo(BaseEvent e)
    {
        ProtoManager.RemoveMsgListener<stAckGBInfo_SC>(onGetGangWarsInfo);
        stAckGBInfo_SC titleInfo = (e as ProtoEvent).GetData<stAckGBInfo_SC>();
        updateTitleInfo(titleInfo);
    }
    /// <summary>
    /// Copies both guilds' ids, names, scores, member caps and logos plus the actor's own score,
    /// wins, morale and time left into the HUD, then selects a roster side, checks the end
    /// conditions and starts the countdown.
    /// </summary>
    private void updateTitleInfo(stAckGBInfo_SC titleInfo)
    {
        //左右门派的id
        leftGuildID = titleInfo.lhs_guild;
        rightGuildID = titleInfo.rhs_guild;

        //左右门派的名字
        leftExtendName.text = titleInfo.lhs_name;
        leftGangName.text = titleInfo.lhs_name;
        //左右门派的积分
        leftGangScore.text = titleInfo.lhs_score.ToString();
        //左右门派的总人数
        leftNum.text = LanguageXml.GetLanguage("（") + titleInfo.lhs_score_max.ToString() + LanguageXml.GetLanguage("人）");

        rightExtendName.text = titleInfo.rhs_name;
        rightGangName.text = titleInfo.rhs_name;
        rightGangScore.text = titleInfo.rhs_score.ToString();
        rightNum.text = LanguageXml.GetLanguage("（") + titleInfo.rhs_score_max.ToString() + LanguageXml.GetLanguage("人）");
        //个人积分
        personalScore.text = titleInfo.score.ToString();
        //个人胜场
        winTimes.text = titleInfo.win_match.ToString();
        //个人士气
        morale.text = titleInfo.morale.ToString();
        //左侧剩余时间
        leftTimeCount = titleInfo.left_time;

        //绘制左右门派logo
        GangLogo.DrawLogoWithTexture(leftFlagTexture, titleInfo.lhs_logo, 2);
        GangLogo.DrawLogoWithTexture(rightFlagTexture, titleInfo.rhs_logo, 2);
        if (Global.IsDebug) {
            Debug.Log(LanguageXml.GetLanguage("自身门派id") + Global.ActorInfo.GuildID);
            Debug.Log(LanguageXml.GetLanguage("左边id") + leftGuildID);
            Debug.Log(LanguageXml.GetLanguage("右边id") + rightGuildID);
        }
        // Selects the guild that is not the actor's: with own 5, left 5 and right 9 it picks 9;
        // with own 9 it picks 5; if the actor is in neither guild it picks the left one.
        currentShowGuild = Global.ActorInfo.GuildID != leftGuildID ? leftGuildID : rightGuildID;
        if (currentShowGuild == leftGuildID)
        {
            // A null sender is fine since the handler ignores it; the call also sets the tab
            // visibility and refills the roster.
            onClickExtendLeft(null);
        } else
        {
            onClickExtendRight(null);
        }
        gangWarIsOver(titleInfo);
        // Starts the one-second ticks that drive showTimeCutDown from the leftTimeCount just
        // loaded.
        SetInterval.Start(showTimeCutDown, 1.0f);
    }

    /// <summary>
    /// The branches are checked in order and only the first match acts: group end, then status 0,
    /// then morale at or below zero each schedule a 3-second auto-quit with a confirm alarm;
    /// otherwise a positive respawn time shows a countdown.
    /// </summary>
    private void gangWarIsOver(stAckGBInfo_SC titleInfo)
    {
        if (titleInfo.group_end > 0)
        {
            if (Global.IsDebug)
            {
                Debug.Log(LanguageXml.GetLanguage("局部战斗结束"));
            }
            SetTimeout.Start(quitGangWars, 3.0f);
            Alarm.Show(LanguageXml.GetLanguage("当前战斗已经结束，点击确定按钮退出战场"), quitGangWars, string.Empty, string.Empty);
        }
        else if (titleInfo.status == 0)
        {
            SetTimeout.Start(quitGangWars, 3.0f);
            Alarm.Show(LanguageXml.GetLanguage("门派战已经结束，点击确定按钮退出战场"), quitGangWars, string.Empty, string.Empty);
        }
        else if (titleInfo.morale <= 0) { //个人士气为0
            SetTimeout.Start(quitGangWars, 3.0f);
            Alarm.Show(LanguageXml.GetLanguage("个人士气消耗完毕，点击确定按钮退出战场"), quitGangWars, string.Empty, string.Empty);
        } else if (titleInfo.reborn_time_left > 0)
        {
            // reborn_time_left is cast to uint for the countdown; this branch runs only when it is
            // above zero.
            ScenePVPManager.Instance.showCountDown((uint)titleInfo.reborn_time_left, true, 4, string.Empty, LanguageXml.GetLanguage(" 后复活"),null,300);
        }
    }

    //显示左侧剩余时间
    private void showTimeCutDown()
    {
        // Shows the current value and then decrements, so left_time 3 displays 3, 2, 1 and the
        // fourth tick clears the interval; the greater-than-zero check also keeps the unsigned
        // counter from wrapping below zero.
        if (leftTimeCount > 0)
        {
            // Guards against the label being gone when a tick arrives.
            if (leftTime != null)
            {
                leftTime.text = CommonUtil.GetCoolingTime(leftTimeCount);
            }
            leftTimeCount--;
        }
        else {

            SetInterval.Clear(showTimeCutDown);
        }
    }


    #region 左侧按钮区域
    private void OnHeroLoad(Texture2D texture)
    {
        if (touxiangTexture == null)
        {
            // Handles a load that finishes after the panel's texture is gone.
            return;  // 页面关闭时，贴图异步加载完成
        }

        touxiangTexture.mainTexture = texture;

    }

    /// <summary>
    /// Refreshes gold, diamonds and stamina from Global.ActorInfo; onGoldChange calls it on each
    /// gold change event.
    /// </summary>
    public void UpdateBaseResource()
    {
        jinbiLabel.text = Global.ActorInfo.Gold.ToString();
        goldLabel.text = Global.ActorInfo.Diamand.ToString();
        tiliLabel.text = Global.ActorInfo.Power + "/" + Global.ActorInfo.MaxPower;
        // The stamina bar is 271 wide at full: Power 60 of MaxPower 120 gives 135, and any ratio
        // above one is capped at 271.
        tiliSprite.width = Mathf.Min(271, (int)((float)Global.ActorInfo.Power / (float)Global.ActorInfo.MaxPower * 271.0f));
    }

    /**
     * 初始获得所有人
    */
    public void addPlayerAll(stRetSceneUserInfo_SC allUserInfo)
    {
        // Only fills playerDict; the rows change on the next updatePlayerItem_All, such as the one
        // triggered when battle info arrives or a tab is clicked.
        if (allUserInfo.suinfo != null && allUserInfo.suinfo.Count > 0)
        {
            for (int i = 0; i < allUserInfo.suinfo.Count; i++)
            {
                insertPlayerDict(allUserInfo.suinfo[i]);
            }
        }
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("显示的门派ID") + currentShowGuild);
        }
    }

    /**
     *  别人进入视野 添加人物
    */ 
    public void addPlayer(stSceneUserInfo player)
    {
        // A full refill is needed because the new player may belong to the guild on display.
        insertPlayerDict(player);
        updatePlayerItem_All();
    }
    /**
     *  别人离开视野 删除人物
    */
    public void removePlayer(stSceneUserInfo player)
    {
        removePlayerDict(player);
        updatePlayerItem_All();
    }


    /**
     *  人物属性更新
    */
    public void onUpdateState(stSceneUserInfo player)
    {
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("更新人物")+player.name + LanguageXml.GetLanguage("___门派ID")+player.guild_id);
        }
        // Only a row already showing this char id is refreshed; a player not on screen stays
        // hidden until the next full refill.
        insertPlayerDict(player);
        updatePlayerItem_One(player);
    }

    /// <summary>
    /// Creates the inner map the first time a guild id appears, then replaces any entry with the
    /// same char id, so each player appears once per guild.
    /// </summary>
    private void insertPlayerDict(stSceneUserInfo player)
    {
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("插入人物") + player.name + LanguageXml.GetLanguage("___门派ID") + player.guild_id);
        }
        if (!playerDict.ContainsKey(player.guild_id))
        {
            Dictionary<ulong, stSceneUserInfo> playerInGuilds = new Dictionary<ulong, stSceneUserInfo>();
            playerDict.Add(player.guild_id, playerInGuilds);

        }
        if (playerDict[player.guild_id].ContainsKey(player.charid)) {
            playerDict[player.guild_id].Remove(player.charid);
        }
        playerDict[player.guild_id].Add(player.charid, player);
    }

    /// <summary>
    /// Searches every guild rather than the one in the info, removing the char id wherever it
    /// appears; a null player is ignored.
    /// </summary>
    private void removePlayerDict(stSceneUserInfo player)
    {
        if(player != null)
        {
            if (Global.IsDebug)
            {
                Debug.Log(LanguageXml.GetLanguage("删除人物")+player.name);
            }
            foreach (ulong guild in playerDict.Keys)
            {
                if (playerDict[guild].ContainsKey(player.charid)) {
                    playerDict[guild].Remove(player.charid);
                }
            }
        }
    }

    /// <summary>
    /// Rows are matched by char id, so every row holding this player gets the new info and is
    /// shown; the count and layout are refreshed even when nothing matched.
    /// </summary>
    private void updatePlayerItem_One(stSceneUserInfo player)
    {
        for (int i = 0; i< playerItems.Count; i++)
        {
            if (playerItems[i].UserInfo != null && playerItems[i].UserInfo.charid == player.charid)
            {
                playerItems[i].UserInfo = player;
                playerItems[i].gameObject.SetActive(true);
            }
        }
        updatePlayerCount();
        nameGrid.Reposition();
    }

    /// <summary>
    /// Hides every row, then fills rows in the inner map's enumeration order until the pool runs
    /// out: with 12 players in the shown guild and 10 rows, only 10 are listed.
    /// </summary>
    private void updatePlayerItem_All()
    {
        clearPlayerItems();
        int index = 0;
        if (playerDict.Count > 0 && playerDict.ContainsKey(currentShowGuild) )
        {
            foreach (ulong pid in playerDict[currentShowGuild].Keys)
            {
                if (index >= playerItems.Count)
                {
                    break;
                }
                playerItems[index].UserInfo = playerDict[currentShowGuild][pid];
                playerItems[index].gameObject.SetActive(true);
                index++;
            }
            // The count is refreshed only when the shown guild has an entry; otherwise the label
            // keeps its previous value.
            updatePlayerCount();
        }
        nameGrid.Reposition();
    }

    private void clearPlayerItems()
    {
        for (int i = 0; i< playerItems.Count; i++)
        {
            playerItems[i].UserInfo = null;
            playerItems[i].gameObject.SetActive(false);
        }
    }

    /**
     *更新剩余人数 
     */ 
    private void updatePlayerCount()
    {
        // Totals every guild in playerDict, not only the one displayed: 3 left plus 4 right shows
        // 7.
        int count = 0;
        foreach (ulong guild in playerDict.Keys)
        {
            count += playerDict[guild].Count;
        }
        playerCount.text = count.ToString();
    }

    /**
     *跳转目标 
     */
    private void onClickPlayerItem(GameObject obj)
    {
        // Players of another guild become the hero's target if they are found in the scene;
        // players of the actor's own guild only trigger a popup.
        GangWarsPlayer playItem = obj.GetComponent<GangWarsPlayer>();
        if (playItem != null)
        {
            stSceneUserInfo user = playItem.UserInfo;
            if (user.guild_id != Global.ActorInfo.GuildID)
			{
				if (PlayerManager.Instance.GetPlayerBy(user.charid,false) != null)
				{
					PlayerManager.Instance.HeroPlayer.TargetMapObject = PlayerManager.Instance.GetPlayerBy(user.charid,false);
				}else
				{	
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("场景上没有这个人"),1.5f);
				}
            } else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("同门派不可击杀"), 1.5f);
            }
        }
    }


    /**
     *防止玩家当前战斗不动，给予背包传输 
     */
    void onClickZhuangBei(GameObject obj)
    {
        // The four menu buttons open their modules with the same argument pattern and differ only
        // in the module id.
        ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, null, false, false, true);
    }

    void onClickZhengXing(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_FORMATION, null, false, false, true);
    }

    void onClickShangCheng(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_STORE, null, false, false, true);
    }

    void onClickXiaKe(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_HERO, null, false, false, true);
    }

    /**
     *撤退 
     */
    void onClickBackToCity(GameObject obj)
    {
        // Retreat needs confirmation because leaving after the battle starts clears the actor's
        // morale; confirming sends the quit request.
        Alert.Show(LanguageXml.GetLanguage("战斗开始后撤退个人士气将清零，是否强行撤退？"), delegate ()
        {
            applyQuitWar();
        });
    }

    private void applyQuitWar()
    {
        // The listener is added before sending so the reply is not missed; onGetQuitWar removes it
        // again.
        ProtoManager.AddMsgListener<stAckGBQuitBattle_SC>(onGetQuitWar);
        ProtoManager.Send(new stReqGBQuitBattle_CS());

    }

    private void onGetQuitWar(BaseEvent e)
    {
        ProtoManager.RemoveMsgListener<stAckGBQuitBattle_SC>(onGetQuitWar);
        stAckGBQuitBattle_SC quitRes = (e as ProtoEvent).GetData<stAckGBQuitBattle_SC>();
        // A result of 0 lets the actor leave at once; any other value keeps them in the battle
        // with a popup.
        if (quitRes.res == 0)
        {
            quitGangWars();
        } else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不可退出"), 1.5f);
        }
    }

    /// <summary>
    /// Shared exit path for the auto-quit timeout, the alarm confirm and an accepted retreat; the
    /// pending timeout is cleared first so it cannot run this again later.
    /// </summary>
    private void quitGangWars()
    {
        try{
            SetTimeout.Clear(quitGangWars);
            // Unity's object test skips the exit once the panel's object has been destroyed.
            if (gameObject)
            {
                Hide();
                // Hides the panel, loads the city scene and queues the preliminaries panel to open
                // afterwards.
                SceneManager.Instance.Load(100, SceneEnum.CITY);	
				ModuleManager.AddDelayPanel(ModuleEnum.UI_FACTION_PRELIMINARIES, null,false,true);
            }
        }catch
        {
        }
    }

    //点击收起按钮
    void onClickFoldBtn(GameObject obj)
    {
        // Tweens the roster over 0.2 seconds to btnPos when collapsing or back to extendPos when
        // expanding, then flips isExtend.
        if (isExtend)
        {
            foldBtn.spriteName = TO_BIG_ICON;
            TweenPosition.Begin(extend.gameObject, 0.2f, btnPos);
        }
        else
        {
            foldBtn.spriteName = TO_SMALL_ICON;
            TweenPosition.Begin(extend.gameObject, 0.2f, extendPos);
        }
        isExtend = !isExtend;
    }

    /// <summary>
    /// Hides the left tab and shows the right one, so the remaining visible tab switches back;
    /// onClickExtendRight does the reverse.
    /// </summary>
    void onClickExtendLeft(GameObject obj)
    {
        currentShowGuild = leftGuildID;
        rightTitle.gameObject.SetActive(true);
        leftTitle.gameObject.SetActive(false);
        updatePlayerItem_All();
    }

    void onClickExtendRight(GameObject obj)
    {
        currentShowGuild = rightGuildID;
        leftTitle.gameObject.SetActive(true);
        rightTitle.gameObject.SetActive(false);
        updatePlayerItem_All();
    }
    #endregion

}
