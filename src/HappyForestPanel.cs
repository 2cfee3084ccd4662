/*
 * Drives a four-entry activity panel: on show it asks the server for per-type state, and the reply
 * picks the current cycle's open-day config, selects the first type open today, fills the level
 * view and starts a one-second cooldown tick. Each type is a 1-based value used directly as an
 * index, so siShiList[type-1], info[type-1] and rewardBtnList[type-1] must line up. The cached
 * server reply is the shared state that click handlers, the timer and reward replies read and
 * patch in place. Battle and sweep both pass through CheckFight and startBattle and differ only in
 * HayypForestFightType, while the rule and reward popups are toggled on the same panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoMsg;

/// <summary>
/// Most handlers read stAckHappyForestInfo and happyForestOpenDayConf, which are only filled once
/// the server info reply has been handled in onHappyForestInfoBack.
/// </summary>
public class HappyForestPanel : AppModule {

    /// <summary>
    /// Item ID shown as the single reward icon when a dungeon's reward conf has type 3.
    /// </summary>
    private const int coinIcon = 100000;
    //radio button sprite
    private const string selectSpriteName = "yq2_1";
    /// <summary>
    /// Sprite names swapped by showRewardBtnTag to mark which reward tab is selected.
    /// </summary>
    private const string notSelectSpriteName = "yq2_2";

    //popup UI
    private Transform LevelUI;
    private Transform RuleUI;
    private Transform ruleMask;
    private Transform RewardUI;
    private Transform rewardMask;

    private UILabel RuleUIDesc;

    //three bg need to adapt the screen
    private Transform topBG;
    private Transform middleBG;
    private Transform belowBG;

    //right side avatar name 
    private List<Transform> siShiList;
    //left Up corner first avatar pos
    private Transform leftUp;
    //right down corner second avatar pos 
    private Transform rightDown;

    //button
    private UIButton btnRule;   //rule button
    private UIButton btnReward; //reward button
    private UIButton btnBattle;//battle button
    private UIButton saoDangBtn;//sweep button

    //text info
    private UILabel desTitle; //avatar name label
    private UILabel des;      //describe
    private UILabel num;      //number
    private UIGrid rewardGrid;//reward grid
    private UILabel CDTime;   //cold down time

    //effect pos
    private Transform EffectPos;

    //reward UI
    //top tag label
    private UILabel totalHurt;  //total hurt
    //once get reward btn
    private UIButton onceGetReward; 
    /// <summary>
    /// Filled in OnAwake from btn_1 to btn_4 in order, so index i is the tab for type i+1;
    /// showRedPoint pairs info entry i with this same index.
    /// </summary>
    private List<UISprite> rewardBtnList = new List<UISprite>();//four type tag

    private UIGrid rewardUIGrid;
    //record current type
    private int currentRewardType;

    /// <summary>
    /// Selected type; addOpenType overwrites it with the first type open today, and clicks change
    /// it through the CurrentType property so the view refreshes.
    /// </summary>
    private HappyForestType currentType = HappyForestType.jiu;
    private int fubenId;
    /// <summary>
    /// Last server snapshot; info[type-1] holds per-type counts, cooldown, total hurt and reward
    /// states, and reduceCD and onRewardBack edit it locally between replies.
    /// </summary>
    private ProtoMsg.stAckHappyForestInfo_SC stAckHappyForestInfo;
    private List<HappyForestType> currentOpenType = new List<HappyForestType>();
    private Dictionary<int, HappyForestRewardConf> currentRewardDict;
    private HappyForestInfoConf currentInfoConf;
    private Dictionary<int, HappyForestInfoConf> totalInfo;
    private Avatar siShiAvatar;
    private Dictionary<int, HappyForestOpenDayConf> happyForestOpenDayConfDict;
    private HappyForestOpenDayConf happyForestOpenDayConf;
    /// <summary>
    /// Cycle number from the server, used as the key into the open-day config; it is 1 only until
    /// the first reply arrives.
    /// </summary>
    private int currentCircle = 1;
    private List<int> currentTypeOpenDay = new List<int>();
    /// <summary>
    /// Reward rows kept across openings of the reward popup, indexed by reward key minus one, so
    /// rows are refilled in place instead of being created again.
    /// </summary>
    private List<HappyForestRewardGrid> rewardTranCache = new List<HappyForestRewardGrid>();


    /// <summary>
    /// Caches child transforms by path and wires handlers once; the sishi_N and btn_N object names
    /// used here are parsed back into numbers by onSiShiClick and onClickRewardTag.
    /// </summary>
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);

        LevelUI = transform.Find("levelUI");
        RuleUI = transform.Find("ruleUI");
        RewardUI = transform.Find("rewardUI");
        RuleUIDesc = RuleUI.Find("ScrollView/UILabel_1").GetComponent<UILabel>();
        RuleUIDesc.text = HappyForestXML.HappyForestRule;
        ruleMask = RuleUI.Find("mask");
        rewardMask = RewardUI.Find("mask");

        topBG = LevelUI.Find("top");
        middleBG = LevelUI.Find("middle");
        belowBG = LevelUI.Find("below");

        //atler info label
        siShiList = new List<Transform>();
        // Added in order 1 to 4, so siShiList[type-1] is the node for that type.
        for (int i = 1; i <= 4; i++)
        {
            siShiList.Add(LevelUI.Find("sishi_" + i));
            //cost label
            transform.Find("levelUI/sishi_" + i + "/costLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("体力消耗：");
        }
        leftUp = LevelUI.Find("leftUp");
        rightDown = LevelUI.Find("rightDown");

        btnRule = topBG.Find("btnRule").GetComponent<UIButton>();
        btnReward = topBG.Find("btnReward").GetComponent<UIButton>();
        // Battle and sweep buttons get a UIButton added at runtime rather than looked up;
        // showSiShiBg later toggles their BoxCollider to block clicks.
        btnBattle = LevelUI.Find("btnBattle").gameObject.AddComponent<UIButton>();
        saoDangBtn = LevelUI.Find("saoDangBtn").gameObject.AddComponent<UIButton>();

        desTitle = LevelUI.Find("desTitle").GetComponent<UILabel>();
        des = desTitle.transform.Find("des").GetComponent<UILabel>();
        num = LevelUI.Find("num").GetComponent<UILabel>();
        CDTime = LevelUI.Find("CDTime").GetComponent<UILabel>();
        rewardGrid = LevelUI.Find("rewardGrid").GetComponent<UIGrid>();
        EffectPos = LevelUI.Find("EffectPos");

        totalHurt = RewardUI.Find("totalHurtLabel").GetComponent<UILabel>();
        onceGetReward = RewardUI.Find("btn").GetComponent<UIButton>();

        rewardUIGrid = RewardUI.Find("ScrollView/grid").GetComponent<UIGrid>();

        // Pins the top strip to the screen top, stretches the middle and pins the bottom strip, so
        // the layout follows the screen height.
        ResizeUtil.AlignToTop(topBG.gameObject);
        ResizeUtil.ResizeHeight(middleBG.gameObject);
        ResizeUtil.AlignToBottom(belowBG.gameObject);

        UIEventListener.Get(btnRule.gameObject).onClick = onRuleClick;
        UIEventListener.Get(btnReward.gameObject).onClick = onRewardClick;
        UIEventListener.Get(btnBattle.gameObject).onClick = onBattleClick;
        UIEventListener.Get(saoDangBtn.gameObject).onClick = ReqSaoDang;

        UIEventListener.Get(ruleMask.gameObject).onClick = onCloseRule;
        UIEventListener.Get(rewardMask.gameObject).onClick = onCloseReward;

        UIEventListener.Get(onceGetReward.gameObject).onClick = onClickOnceReward;

        for (int i = 0; i < siShiList.Count; i++)
        {
            UIEventListener.Get(siShiList[i].gameObject).onClick = onSiShiClick;
        }

        addRewardBtnList();


        transform.Find("ruleUI/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("规则说明");
        transform.Find("rewardUI/btn_1/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("酒使奖励");
        transform.Find("rewardUI/btn_2/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("色使奖励");
        transform.Find("rewardUI/btn_3/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("财使奖励");
        transform.Find("rewardUI/btn_4/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("气使奖励");
        transform.Find("rewardUI/btn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键领取");
        transform.Find("rewardUI/bg/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("总累积伤害值");
        transform.Find("rewardUI/bg/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励金币");
        transform.Find("rewardUI/bg/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日伤害：");
        transform.Find("rewardUI/bg/UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("额外奖励");

        transform.Find("levelUI/top/btnRule/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("规则说明");
        transform.Find("levelUI/CDIntr").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("冷却时间：");
        transform.Find("levelUI/rewards").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("获胜奖励：");
        transform.Find("levelUI/tips0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("挑战次数：");

        btnBattle.transform.Find("txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("进入战斗");
        saoDangBtn.transform.Find("txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键扫荡");
    }


    /// <summary>
    /// Listeners are registered before the request is sent so the reply is handled; each show
    /// fetches fresh state, and the reply drives the whole refresh.
    /// </summary>
    protected override void OnShow()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stAckHapExtraReward_SC>(onRewardBack);
        ProtoManager.AddMsgListener<stErrHappyForest_SC>(onGetHappyForestErrorMsg);
        ProtoManager.AddMsgListener<ProtoMsg.stAckHappyForestInfo_SC>(onHappyForestInfoBack);
        ProtoManager.Send<ProtoMsg.stReqHappyForestInfo_CS>(new ProtoMsg.stReqHappyForestInfo_CS());
    }

    protected override void OnHide()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckHapExtraReward_SC>(onRewardBack);
        ProtoManager.RemoveMsgListener<stErrHappyForest_SC>(onGetHappyForestErrorMsg);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckHappyForestInfo_SC>(onHappyForestInfoBack);
        // Stops the one-second cooldown tick, which each info reply restarts, while the panel is
        // hidden.
        CancelInvoke("reduceCD");
    }

    /// <summary>
    /// Sweep needs VIP level 4; below that the level-4 privilege prompt is shown and nothing is
    /// sent. Otherwise fight type 1 is stored before CheckFight so startBattle takes the sweep
    /// branch.
    /// </summary>
    private void ReqSaoDang(GameObject go)
    {
        if (Global.ActorInfo.VipLevel < 4)
        {
            VipTripsPrivilege.SelectPrivilege(4);
        }
        else
        {
            ActiveManager.Instance.HayypForestFightType = 1;
            CheckFight();
        }

    }

    /// <summary>
    /// Maps each server error code to a 1.5-second popup; the OK code and any unlisted code show
    /// nothing.
    /// </summary>
    private void onGetHappyForestErrorMsg(BaseEvent e)
    {
        stErrHappyForest_SC stErrHappyForest = ((ProtoEvent)e).GetData<ProtoMsg.stErrHappyForest_SC>();
        Debug.Log("stErrHappyForest.err-----" + stErrHappyForest.err);

        if (stErrHappyForest.err == ErrHappyForestType.Err_HappyForest_OK)
        {
        }
        else if (stErrHappyForest.err == ErrHappyForestType.Err_HappyForest_CD)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("快活林冷却时间未到"), 1.5f);

        }
        else if (stErrHappyForest.err == ErrHappyForestType.Err_HappyForest_FBCNT)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("副本次数用完"), 1.5f);

        }
        else if (stErrHappyForest.err == ErrHappyForestType.Err_HappyForest_PHY)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("体力不足"), 1.5f);

        }
        else if (stErrHappyForest.err == ErrHappyForestType.Err_HappyForest_Verify)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("伤害验证不对"), 1.5f);

        }
        else if (stErrHappyForest.err == ErrHappyForestType.Err_HappyForest_CFG)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("配置错误"), 1.5f);

        }
        else if (stErrHappyForest.err == ErrHappyForestType.Err_HappyForest_FIRST)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("需挑战一次后才能扫荡"), 1.5f);
        }
    }

    /// <summary>
    /// The reply replaces the whole cached snapshot. addOpenType must run before switchType because
    /// it loads the open-day config and may change currentType; CancelInvoke before InvokeRepeating
    /// keeps a single tick running when replies repeat, and the zero delay updates the cooldown
    /// label at once.
    /// </summary>
    private void onHappyForestInfoBack(BaseEvent e)
    {
        stAckHappyForestInfo = ((ProtoEvent)e).GetData<ProtoMsg.stAckHappyForestInfo_SC>();
        currentCircle = (int)stAckHappyForestInfo.circle;

        addOpenType();
        switchType(currentType);
        showRedPoint();
        CancelInvoke("reduceCD");
        InvokeRepeating("reduceCD", 0f, 1f);
    }

    private void onRewardBack(BaseEvent e)
    {
        stAckHapExtraReward_SC stAckHapExtraReward = ((ProtoEvent)e).GetData<ProtoMsg.stAckHapExtraReward_SC>();

        for (int i = 0; i < stAckHappyForestInfo.info.Count; i++)
        {
            if (stAckHapExtraReward.type == stAckHappyForestInfo.info[i].type)
            {
                // The reply's index is 1-based, so index 3 updates extraReward[2]; only the first
                // info entry with a matching type is patched, then the shown tab and red points
                // are redrawn from the patched cache.
                stAckHappyForestInfo.info[i].extraReward[stAckHapExtraReward.index-1] = stAckHapExtraReward.state;
                break;
            }
        }
        initRewardPanel(currentRewardType);
        showRedPoint();

    }

    /// <summary>
    /// 根据当前开启的周期添加显示四个活动
    /// </summary>
    private void addOpenType()
    {
        // Labels and greys every type, then selects the first enumerated type whose open-day
        // string contains today's digit; if no type is open today, currentType keeps its previous
        // value.
        totalInfo = HappyForestXML.InfoDictionary;
        happyForestOpenDayConfDict = HappyForestXML.HappyForestOpenDayConfDict;
        happyForestOpenDayConf = happyForestOpenDayConfDict[currentCircle];

        int nowWeekDay = addFrom5Clock();

        bool haveSet = false;
        foreach (var key in happyForestOpenDayConf.typeOpenDict.Keys)
        {
            string openDay=happyForestOpenDayConf.typeOpenDict[key];
            showNameAndDay(key, openDay);

            // Open days are digits joined by dashes, e.g. "1-3-5"; IndexOf looks for today's digit
            // as a substring, so on weekday 3 this type is chosen.
            if (openDay.IndexOf(nowWeekDay.ToString()) != -1&&!haveSet)
            {
                haveSet = true;
                currentType = (HappyForestType)key;
            }
         }
  }

    private void showNameAndDay(int key,string openDay)
    {
        // Key is the 1-based type, so key 2 writes to siShiList[1]; the node is greyed when
        // today's digit is not in its open days.
        siShiList[key - 1].Find("name").GetComponent<UILabel>().text = totalInfo[key].name;
        //activity day
        siShiList[key - 1].Find("TimeLabel").GetComponent<UILabel>().text = string2Day(openDay);

        if (openDay.IndexOf(addFrom5Clock().ToString()) == -1)
        {
            NguiUtil.SetGrey(siShiList[key - 1].gameObject,true);
        }
        else
        {
            NguiUtil.SetGrey(siShiList[key - 1].gameObject, false);
        }
    }

    /// <summary>
    /// 从早上5点开始加1
    /// </summary>
    /// <returns></returns>
    private int addFrom5Clock()
    {
        // Returns a .NET DayOfWeek number (0 is Sunday) for a day that begins at 05:00: for hours
        // 0 to 4 it steps back one day, e.g. Monday 03:00 gives (1+6)%7 = 0 and Sunday 02:00 gives
        // 6. Every open-day check in the panel uses this value.
        int nowWeekDay;
        if (TimeManager.Date.Hour > 4)
        {
            nowWeekDay = (int)TimeManager.Date.DayOfWeek;
        }
        else
        {
            nowWeekDay = ((int)TimeManager.Date.DayOfWeek + 6) % 7;
        }

        return nowWeekDay;
    }


    #region button click event

    private void onRuleClick(GameObject obj)
    {
        RewardUI.gameObject.SetActive(false);
        RuleUI.gameObject.SetActive(true);
    }

    private void onRewardClick(GameObject obj)
    {
        RewardUI.gameObject.SetActive(true);
        RuleUI.gameObject.SetActive(false);
        
        // Opening rewards always starts on the selected type's tab; after that currentRewardType
        // follows tab clicks independently of currentType.
        currentRewardType = (int)currentType;
        initRewardPanel((int)currentType);

    }

    private void onCloseRule(GameObject obj)
    {
        RuleUI.gameObject.SetActive(false);
    }

    private void onCloseReward(GameObject obj)
    {
        RewardUI.gameObject.SetActive(false);
    }

    //once reward
    private void onClickOnceReward(GameObject obj)
    {
        // Requests rewards for the tab shown in the reward popup, which can differ from the type
        // selected in the level view.
        ProtoMsg.stReqHapGetAllReward_CS stReqHapGetAllReward = new ProtoMsg.stReqHapGetAllReward_CS();
        stReqHapGetAllReward.type = (uint)currentRewardType;
        ProtoManager.Send<ProtoMsg.stReqHapGetAllReward_CS>(stReqHapGetAllReward);
    }

    //battle button
    private void onBattleClick(GameObject obj)
    {
        // Fight type 0 makes startBattle enter the battle directly instead of sending a sweep
        // request.
        ActiveManager.Instance.HayypForestFightType = 0;
        CheckFight();
    }

    /// <summary>
    /// Gate shared by battle and sweep, checked in order: a loaded info conf, type open today,
    /// remaining count above zero, then cooldown at zero; each failing step shows its own message
    /// and only a full pass reaches startBattle.
    /// </summary>
    private void CheckFight()
    {
        int nowWeekDay = addFrom5Clock();
     
        if (currentInfoConf == null)
        {
            return;
        }
        if(happyForestOpenDayConf.typeOpenDict[(int)currentType].IndexOf(nowWeekDay.ToString())!=-1)
        {
            if (stAckHappyForestInfo.info[(int)currentType - 1].leftCnt > 0)
            {
                // leftCD is counted down once a second by reduceCD, so a type can become fightable
                // while the panel stays open.
                if (stAckHappyForestInfo.info[(int)currentType - 1].leftCD > 0)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("冷却时间未到"), 1.5f);
                }
                else
                {
                    startBattle();
                }
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日挑战次数不足"), 1.5f);
            }
        }
        else
        {
            Alarm.Show(LanguageXml.GetLanguage("该活动今日未开启"));
        }
    }

    private void startBattle()
    {
        // Does nothing until switchType has found a dungeon for the actor's level; the selected
        // type is stored on ActiveManager before either branch.
        if (FubenId > 0)
        {
            ActiveManager.Instance.HayypForestType = (int)currentType;
            FubenConf fubenConf = SingletonInstance<ConfigManager>.Instance.fubenMap[fubenId];
            if (ActiveManager.Instance.HayypForestFightType == 1)
            {
                // Sweep is sent as a raw socket message: the type and the dungeon ID as unsigned
                // ints, followed by fixed values.
                ByteArray b = new ByteArray();
                b.WriteUnsignedInt((uint)currentType);
                b.WriteUnsignedInt((uint)fubenConf.ID);
                b.WriteUnsignedInt(0);
                b.WriteUnsignedLong(0);
                b.WriteUnsignedShort(1);
                SocketManager.Send(6674, b);
            }
            else
            {
                BattleAIManager.BattleStart(fubenConf.ID, 6);
            }
        }
    }

    
    private void onSiShiClick(GameObject obj)
    {
        // Names are sishi_1 to sishi_4, so the number after the underscore is the type; setting
        // through CurrentType skips the refresh when the clicked type is already selected.
        int siShiNum = int.Parse(obj.name.Split('_')[1]);

        switch (siShiNum)
        {
            case 1:
                CurrentType = HappyForestType.jiu;
                break;
            case 2:
                CurrentType = HappyForestType.se;
                break;
            case 3:
                CurrentType = HappyForestType.cai;
                break;
            case 4:
                CurrentType = HappyForestType.qi;
                break;
        }
    }
    #endregion 

    #region properities

    private HappyForestType CurrentType
    {
        set
        {
            // Only a real change calls switchType, so repeated clicks on one entry do no config
            // lookup or avatar reload.
            if (currentType != value)
            {
                currentType = value;
                switchType(currentType);
            }
        }
        get
        {
            return currentType;
        }
    }

    public int FubenId
    {
        get { return fubenId; }
        set { fubenId = value; }
    }
    #endregion

    /// <summary>
    /// 切换类型的时候所处理的事件
    /// </summary>
    /// <param name="type"></param>
    private void switchType(HappyForestType type)
    {
        // Reads the currentType field, not the type argument, so callers set the field first.
        currentInfoConf = HappyForestXML.GetHappyForestInfoByType((int)currentType);
        currentRewardDict = HappyForestXML.GetHappyRewardConf((int)currentType);

        List<HappyForestFubenConf> fuBenList = currentInfoConf.fubenList;
  
        // Takes the first dungeon whose inclusive level range holds the actor's level, e.g. level
        // 35 with ranges 1-30 and 31-60 picks the second; if none matches, FubenId keeps its
        // previous value.
        for (int i = 0; i < fuBenList.Count; i++)
        {
            if (Global.ActorInfo.Level >= fuBenList[i].startLevel && Global.ActorInfo.Level <= fuBenList[i].endLevel)
            {
               FubenId=fuBenList[i].fubenId;
               break;
            }
        }

        showUI();
    }

    /// <summary>
    /// show information and fubenId when init
    /// </summary>
    private void showUI()
    {
        // When hidden, the config and FubenId are still updated but nothing is drawn.
        if (IsHide)
            return;

        // Adds a new particle under EffectPos on each call.
        showAvatarEffect();

        if (currentInfoConf != null)
        {
            // The avatar arrives later through the GetNewAvatar callback, which replaces any
            // earlier one.
            Avatar.GetAvatar(currentInfoConf.ID, leftUp, rightDown, GetNewAvatar, transform, 180f, true, true, 4.5f);
            showSiShiBg();
            desTitle.text = currentInfoConf.name;
            des.text = currentInfoConf.des;
        }

        // Shows remaining attempts over the allowance for the actor's VIP level taken from the VIP
        // config.
        if (Global.ActorInfo != null)
        {
            //激活次数
            num.text =stAckHappyForestInfo.info[(int)currentType - 1].leftCnt+"/"+ SingletonInstance<ConfigManager>.Instance.vipConfDictionary[(int)Global.ActorInfo.VipLevel].vip_happyforest;
        }

        showFubenReward();
    }

    /// <summary>
    /// 显示副本奖励
    /// </summary>
    private void showFubenReward()
    {


        // Old reward icons are destroyed immediately, so the grid holds only this dungeon's
        // rewards before new ones are added.
        List<Transform> children = rewardGrid.GetChildList();

        int childrenCount = children.Count;
        for (int i = 0; i < childrenCount; i++)
        {
            DestroyImmediate(children[i].gameObject);
        }

        HappyForestFubenRewardConf conf = SingletonInstance<ConfigManager>.Instance.happyForestFuebnRewardDict[FubenId];
        if (conf.type != 3)//not coin
        {
            // Keeps the first occurrence of each icon ID in list order, e.g. [5,7,5,9] shows 5, 7,
            // 9; a one-entry list shows only that entry.
            List<int> hasShow = new List<int>();
            hasShow.Add(conf.iconList[0]);
            if(conf.iconList.Count>1)
            {
                for (int i = 0; i < conf.iconList.Count; i++)
                {
                    bool hasAdd = false;
                    for (int j = 0; j < hasShow.Count; j++)
                    {
                        if (conf.iconList[i] == hasShow[j])
                        {
                            hasAdd = true;
                        }
                    }
                    if (!hasAdd)
                    {
                        hasShow.Add(conf.iconList[i]);
                    }
                }
            }

            for (int i = 0; i < hasShow.Count; i++)
            {
                ItemGrid itemt = ItemGrid.GetItemGrid();
                
                itemt.ItemID = hasShow[i];
                rewardGrid.AddChild(itemt.transform);
                itemt.transform.localScale = Vector3.one * 0.7f;
                // Press shows the item tip and release hides it, through onPressReward.
                UIEventListener.Get(itemt.gameObject).onPress = onPressReward;
            }

        }
        else
        {

            ItemGrid itemt = ItemGrid.GetItemGrid();
            itemt.ItemID = coinIcon;
            rewardGrid.AddChild(itemt.transform);
            itemt.transform.localScale = Vector3.one * 0.7f;
            UIEventListener.Get(itemt.gameObject).onPress = onPressReward;
        }
    }


    /// <summary>
    /// 圆圈显示特效
    /// </summary>
    private void showAvatarEffect()
    {
        NguiParticle particle = NguiParticle.GetParticle("10001170", null);
        particle.transform.parent = EffectPos;
        particle.transform.localScale = Vector3.one*1.5f;
        particle.transform.localPosition = Vector3.zero;
    }

    private void showSiShiBg()
    {
        // Only the selected type gets its bg shown and a 1.1 scale; every other node is reset.
        for (int i = 0; i < siShiList.Count; i++)
        {
            if ((int)currentType == i + 1)
            {
                siShiList[i].Find("bg").gameObject.SetActive(true);
                siShiList[i].localScale = Vector3.one * 1.1f;
            }
            else
            {
                siShiList[i].Find("bg").gameObject.SetActive(false);
                siShiList[i].localScale =Vector3.one;
            }
        }

        // Greying alone does not stop clicks, so the BoxColliders are switched off too while the
        // selected type is closed today.
        if (happyForestOpenDayConf.typeOpenDict[(int)currentType].IndexOf(addFrom5Clock().ToString()) == -1)
        {
            NguiUtil.SetGrey(btnBattle.gameObject,true);
            btnBattle.GetComponent<BoxCollider>().enabled = false;
            NguiUtil.SetGrey(saoDangBtn.gameObject, true);
            saoDangBtn.GetComponent<BoxCollider>().enabled=false;
        }
        else
        {
            NguiUtil.SetGrey(btnBattle.gameObject,false);
            btnBattle.GetComponent<BoxCollider>().enabled = true;
            NguiUtil.SetGrey(saoDangBtn.gameObject, false);
            saoDangBtn.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void GetNewAvatar(Avatar instance)
    {
        // Passes any previous Avatar to DestroyImmediate before storing the new one, so at most
        // one is held.
        if (siShiAvatar != null)
        {
            DestroyImmediate(siShiAvatar);
        }

        siShiAvatar = instance;
        siShiAvatar.Depth = 100;
    }

    #region 奖励部分初始化
    private void addRewardBtnList()
    {
        for (int i = 1; i <= 4; i++)
        {
            // Tab order matches type order, since onClickRewardTag parses btn_N into type N.
            rewardBtnList.Add(RewardUI.Find("btn_" + i).GetComponent<UISprite>());
            UIEventListener.Get(RewardUI.Find("btn_" + i).gameObject).onClick = onClickRewardTag;
        }
    }
    /// <summary>
    /// 响应奖励标签按扭点击
    /// </summary>
    /// <param name="obj"></param>
    private void onClickRewardTag(GameObject obj)
    {
        int rewardType = int.Parse(obj.name.Split('_')[1]);
        currentRewardType = rewardType;
        initRewardPanel(currentRewardType);
    }

    private void initRewardPanel(int type)
    {
        // Type is 1-based, so info[type-1] supplies the total hurt and the reward states.
        totalHurt.text = stAckHappyForestInfo.info[type - 1].totalHurt.ToString();

        //key index:1-8, value HappyForestRewardConf
        Dictionary<int, HappyForestRewardConf> rewardInfo = HappyForestXML.GetHappyRewardConf(type);
        //reward status
        List<uint> extraReward = stAckHappyForestInfo.info[type - 1].extraReward;

        // The one-click button stays grey unless at least one reward state equals 1, the same
        // value showRedPoint marks.
        bool set = true;
        for (int i = 0; i < extraReward.Count; i++)
        {
            if (extraReward[i] == 1)
            {
                set = false;
                break;
            }
        }
        NguiUtil.SetGrey(onceGetReward.gameObject, set);
        showRewardBtnTag(type);

        // Reward keys are 1-based and also index extraReward, so key 4 reads extraReward[3];
        // Reposition lays the rows out after all are filled.
        foreach (int key in rewardInfo.Keys)
        {//key from 1 to 8   value HappyForestRewardConf
             addRewardItem2Grid(key, (int)extraReward[key - 1], rewardInfo[key], type);
        }

        rewardUIGrid.Reposition();
    }

    /// <summary>
    /// 显示标签
    /// </summary>
    /// <param name="type"></param>
    private void showRewardBtnTag(int type)
    {
        // Tab i is type i+1, so type 2 selects rewardBtnList[1].
        for (int i = 0; i < rewardBtnList.Count; i++)
        {
            if (i == type - 1)
            {
                rewardBtnList[i].spriteName = selectSpriteName;
            }
            else
            {
                rewardBtnList[i].spriteName = notSelectSpriteName;
            }
        }
    }

    #endregion 

    private void reduceCD()
    {
        // Runs once a second via InvokeRepeating; decrements every type's cooldown, with the >0
        // check keeping it from going below zero, and redraws the label only for the selected
        // type.
        for (int i = 0; i < stAckHappyForestInfo.info.Count; i++)
        {
            if (stAckHappyForestInfo.info[i].leftCD > 0)
                stAckHappyForestInfo.info[i].leftCD -= 1;

            if (i == (int)currentType - 1)
            {
                showCDTime();
            }
        }
    }

    private void showCDTime()
    {
        // The formatted cooldown string has its first three characters removed before display.
        CDTime.text = CommonUtil.GetCoolingTime(stAckHappyForestInfo.info[(int)currentType - 1].leftCD).Remove(0,3);
    }

    private string second2Min(uint second)
    {
        if (second >= 60)
        {
            // Adds one to the whole minutes: 150 seconds gives 3, and 120 gives 3 as well; values
            // under 60 are shown in seconds.
            return (second / 60 + 1).ToString() + LanguageXml.GetLanguage("分");
        }

        return second.ToString() + LanguageXml.GetLanguage("秒");
    }

    private void onPressReward(GameObject obj, bool state)
    {
        // state is true on press, which shows the tip aligned to the pressed icon, and false on
        // release, which hides it.
        int itemId = obj.GetComponent<ItemGrid>().ItemID;
        if (state)
        {
            
            ModuleManager.Show(ModuleEnum.UI_TASK_ITEM_TIPS, new TaskTipsAlignData(itemId, obj, AlignTypeEnum.ALIGN_TO_LEFT_TOP));
        }
        else
        {
            ModuleManager.Hide(ModuleEnum.UI_TASK_ITEM_TIPS);
        }
    }

    /// <summary>
    /// add reward conf to reward Grid
    /// </summary>
    /// <param name="index">index in happyForestRewardConf</param>
    /// <param name="rewardStatus">rewardStatus from server</param>
    /// <param name="hConf">happyForestRewardConf conf info</param>
    /// <param name="type">current selected type</param>
    private void addRewardItem2Grid(int index, int rewardStatus, HappyForestRewardConf hConf, int type)
    {
        // Rows for indexes already cached are cleared, refilled in place and returned early; only
        // indexes beyond the cache create a grid, e.g. the first open with 8 keys creates 8 rows
        // and later opens reuse them.
        if (index - 1 < rewardTranCache.Count)
        {
            rewardTranCache[index - 1].Clear();
            rewardTranCache[index - 1].Index = index;
            rewardTranCache[index - 1].BtnType = rewardStatus;
            rewardTranCache[index - 1].HConf = hConf;
            rewardTranCache[index - 1].Type = type;
            return;
        }
        HappyForestRewardGrid grid = HappyForestRewardGrid.GetGrid();
        grid.Index = index;
        grid.BtnType = rewardStatus;
        grid.HConf = hConf;
        grid.Type = type;

        grid.transform.parent = rewardUIGrid.transform;

        rewardUIGrid.AddChild(grid.transform);

        NguiUtil.BringToTop(rewardUIGrid.gameObject, grid.gameObject);
        rewardTranCache.Add(grid);
    }

    /// <summary>
    /// 把开放日期数字转成星期显示
    /// </summary>
    /// <param name="openDay"></param>
    /// <returns></returns>
    private string string2Day(string openDay)
    {
        // Splits the dash-joined digits and appends one localized weekday name per digit with a
        // separator between them, e.g. "0-6" gives the Sunday and Saturday names; a digit outside
        // 0 to 6 adds no name but still gets a separator.
        string[] openInt= openDay.Split('-');
        string result=string.Empty;
        for (int i = 0; i < openInt.Length; i++)
        {
            switch (int.Parse(openInt[i]))
            {
                case 0:
                    result+=LanguageXml.GetLanguage("周日");
                    break;
                case 1:
                    result += LanguageXml.GetLanguage("周一");
                    break;
                case 2:
                    result += LanguageXml.GetLanguage("周二");
                    break;
                case 3:
                    result += LanguageXml.GetLanguage("周三");
                    break;
                case 4:
                    result += LanguageXml.GetLanguage("周四");
                    break;
                case 5:
                    result += LanguageXml.GetLanguage("周五");
                    break;
                case 6:
                    result += LanguageXml.GetLanguage("周六");
                    break;
            }

            if(i!=openInt.Length-1)
            {
                result += LanguageXml.GetLanguage("、");
            }
        }

        return result;
    }


    #region red point

    private void showRedPoint()
    {
        // Removes every existing RedPoint first so marks never stack, then marks each tab whose
        // type has a state of 1, and marks the reward button if any tab was marked.
        RedPoint rp;

        bool isRed = false;
        rp = btnReward.GetComponent<RedPoint>();
        if (rp != null)
        {
            DestroyImmediate(rp);
        }

        for (int i = 0; i < rewardBtnList.Count; i++)
        {
            rp = rewardBtnList[i].gameObject.GetComponent<RedPoint>();
            if (rp != null)
            {
                DestroyImmediate(rp);
            }
        }

        for (int i = 0; i < stAckHappyForestInfo.info.Count; i++)
        {
            for (int j = 0; j < stAckHappyForestInfo.info[i].extraReward.Count; j++)
            {
                if (stAckHappyForestInfo.info[i].extraReward[j] == 1)
                {
                    // Pairs info entry i with tab i; the break stops after the first state of 1 so
                    // each tab gets one RedPoint.
                    rewardBtnList[i].gameObject.AddComponent<RedPoint>();
                    isRed = true;
                    break;
                }
            }
        }

        if (isRed)
        {
            btnReward.gameObject.AddComponent<RedPoint>();
        }
    }

    #endregion 
    
}
