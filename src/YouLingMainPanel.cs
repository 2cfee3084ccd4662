/*
 * Runs a fifteen-level stage screen. On show it asks the server for the stage state, stores the
 * reply in MainInfo, and initUI repaints every level node, the reset counter, the reward button
 * and the difficulty label from it. Clicking the current level starts a chain of requests (6602,
 * 6604, 5016) whose replies build the enemy and player FormationCompareUserInfo and hand both to
 * FormationCompare with onClickFight as the continuation. That continuation sends 6606, and a zero
 * reply builds the two AI groups and starts the battle. Most reply handlers unregister themselves
 * on arrival, and OnHide drops several listeners that may still be pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ProtoMsg;
using Gamelogic.Extensions;

public class YouLingMainPanel : AppModule
{

    /// <summary>
    /// Static, so it is shared by every instance and outlives the panel; the panel subscribes in
    /// OnShow and unsubscribes in OnHide, and a value of none after a successful stage reply opens
    /// the mode selector.
    /// </summary>
    public static ObservedValue<YoulingModeType> modeType = new ObservedValue<YoulingModeType>(YoulingModeType.normal);

    private const string SMALL_REWARD_ICON = "xbx1";

    private const string SMALL_REWARD_OPEN_ICON = "xbxk";

    private const string BIG_REWARD_ICON = "dbx1";

    private const string BIG_REWARD_OPEN_ICON = "dbxk";

    private Transform PictureScrollLayer;

    private Transform ScrollView;

    private UIPanel ScrollPanel;

    private UITexture pictureScroll;

    private UITexture pictureMask;

    private UILabel leftTimesLabel;

    private UIButton Rule;

    private UIButton Shop;

    private UIButton Reset;

    private UIButton Reward;

    private Transform zhuanPanBtn;

    private NguiParticle currentLevelParticle;

    private NguiParticle currentLevelRewardParticle;

    private float ScrollPanelWidth;

    private float pictureMaskWidth;

    private Vector4 originalRect;

    private Vector2 offset;

    private Vector3 ScrollViewPos;

    private float cutWidth;

    /// <summary>
    /// OnAwake builds the paths levelNode_0 through levelNode_14 from this count, so it must match
    /// the scene hierarchy; initUI only logs a message when the server's level count differs.
    /// </summary>
    private int totalLevelNum = 15;

    /// <summary>
    /// Keyed by level index 0 to totalLevelNum - 1; the click handlers recover the same index by
    /// splitting the node name on its underscore.
    /// </summary>
    private Dictionary<int, Transform> levelNodes;

    /// <summary>
    /// Sweep buttons per level index. They are hidden in OnAwake and by hideSaoDangList, and
    /// setLevelState shows them again only for the current level.
    /// </summary>
    private Dictionary<int, Transform> saoDangList;

    /// <summary>
    /// Index of the level the player is on, not a count: 0 is the first level and 14 the last.
    /// </summary>
    private int currentLevel;

    /// <summary>
    /// Server status of the current level. setLevelState logs 0 as not activated, treats 1 as
    /// fightable, 2 as passed with a reward to collect, and 3 as passed with its box opened.
    /// </summary>
    private int currentLevelState;

    private int resetNum;

    /// <summary>
    /// Replaced whole by each UI or reset reply; initUI and the sweep helpers read it, so they
    /// cannot run before the first reply has arrived.
    /// </summary>
    private ExploreInfo MainInfo;

    /// <summary>
    /// Filled step by step along the fight chain: fightEnemy and enemyInfo from the 6603 reply,
    /// myFightHeros from 6605 and mySelfInfo from 5017. StartBattle reads mySelfInfo and enemyInfo.
    /// </summary>
    private Cmd_6603 fightEnemy;

    private Cmd_6605 myFightHeros;

    private FormationCompareUserInfo mySelfInfo;

    private FormationCompareUserInfo enemyInfo;

    /// <summary>
    /// Captured by onGetFormationPanel when the formation screen is opened from an alert, so that
    /// StartBattle can close it before the battle begins.
    /// </summary>
    private FormationPanel formationPanel;

    private ModeSelectorAlert modeSelectorAlert;

    private UILabel modeTxt;

    private UILabel modeTitleTxt;

    protected override void OnAwake()
    {
        isStopTracking = isHidePlayerWhenShow = true;
        this.PictureScrollLayer = this.transform.Find("PictureScrollLayer");
        this.ScrollView = transform.Find("ScrollView");
        this.ScrollPanel = this.ScrollView.GetComponent<UIPanel>();
        // Twice the visible width; Update divides the clip offset by it to map the scroll position
        // onto the picture's UV range.
        this.ScrollPanelWidth = ScrollPanel.GetViewSize().x * 2;
        this.pictureScroll = this.PictureScrollLayer.Find("pictureScroll").GetComponent<UITexture>();
        this.pictureMask = this.PictureScrollLayer.Find("pictureMask").GetComponent<UITexture>();
        this.pictureMaskWidth = this.pictureMask.width;
        this.leftTimesLabel = this.PictureScrollLayer.Find("leftTimesLabel").GetComponent<UILabel>();
        this.offset = ScrollPanel.clipOffset;
        // scroll2CurrentLevel moves the view relative to this starting position, so it must be
        // captured before any scrolling happens.
        this.ScrollViewPos = ScrollView.localPosition;

        this.Rule = this.transform.Find("btns/Rule").GetComponent<UIButton>();
        this.Shop = this.transform.Find("btns/Shop").GetComponent<UIButton>();
        this.Reset = this.transform.Find("btns/Reset").GetComponent<UIButton>();
        this.Reward = this.transform.Find("btns/Reward").GetComponent<UIButton>();

        levelNodes = new Dictionary<int, Transform>();
        saoDangList = new Dictionary<int, Transform>();

        // Each node is found by its index-based name. Its sweep button starts hidden and gets the
        // shared onClickSaoDang handler, which ignores which button was clicked.
        for (int a = 0; a < totalLevelNum; a++)
        {
            this.levelNodes.Add(a, ScrollView.Find("levelNodes/levelNode_" + a));
            this.saoDangList.Add(a, ScrollView.Find("levelNodes/levelNode_" + a + "/btnSaoDang"));
            ScrollView.Find("levelNodes/levelNode_" + a + "/btnSaoDang").gameObject.SetActive(false);
            UIEventListener.Get(ScrollView.Find("levelNodes/levelNode_" + a + "/btnSaoDang").gameObject).onClick = onClickSaoDang;
            ScrollView.Find("levelNodes/levelNode_" + a + "/btnSaoDang/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("快速通关");
        }

        zhuanPanBtn = ScrollView.Find("levelNodes/zhuanPanBtn");
        zhuanPanBtn.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("轮盘大奖");
        UIEventListener.Get(zhuanPanBtn.gameObject).onClick = onClickZhuanPan;

        UIEventListener.Get(Rule.gameObject).onClick = onClickRule;
        UIEventListener.Get(Shop.gameObject).onClick = onClickShop;
        UIEventListener.Get(Reset.gameObject).onClick = onClickReset;
        UIEventListener.Get(Reward.gameObject).onClick = onClickReward;

        Transform closebtn = this.transform.Find("btns");
        // The close button is attached under the btns container and its callback is this panel's
        // Hide.
        CloseButton.AddCloseButton(closebtn, this.Hide, null);

        this.transform.Find("PictureScrollLayer/leftTimesLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日重置次数:");
        this.transform.Find("PictureScrollLayer/resetLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每日5:00刷新重置次数");
        this.transform.Find("btns/Rule/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看规则");
        this.transform.Find("btns/Shop/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("山庄宝库");
        this.transform.Find("btns/Reset/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("重新开始");
        this.transform.Find("btns/Reward/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("积累奖励");

        // ModeSelectorAlert is added as a new component at runtime rather than looked up on the
        // child.
        modeSelectorAlert = transform.FindChild("ModeSelectorAlert").gameObject.AddComponent<ModeSelectorAlert>();
        modeTxt = ScrollView.FindChild("mode").GetComponent<UILabel>();
        modeTitleTxt = ScrollView.FindChild("dqnd").GetComponent<UILabel>();
        modeTitleTxt.text = LanguageXml.GetLanguage("当前难度：");

    }

    protected override void OnShow()
    {
        this.isStopTracking = true;

        // The roulette button stays hidden until initUI reads from the server reply whether any
        // spins are left.
        zhuanPanBtn.gameObject.SetActive(false);
        FormationCompare.AddEventListener("reinforcementChange", OnReinforcementChanged);

        // First link of a self-removing chain: OnHeroUpdate unsubscribes and triggers a
        // reinforcement refresh, whose handler also unsubscribes itself.
        HeroManager.AddEventListener("update", OnHeroUpdate);
        HeroManager.UpdateList();

        // The listener is added before the request is sent so the reply cannot be missed; it stays
        // registered until OnHide.
        ProtoManager.AddMsgListener<stRetXiuLianUI_SC>(OnCmd_6601);
        ProtoManager.Send(new stReqXiuLianUI_CS() { });

        // Added on each show and removed in OnHide, so repeated shows do not stack handlers.
        modeType.OnValueChange += ModeType_OnValueChange;
        modeSelectorAlert.Hide();
    }

    /// <summary>
    /// Maps the shared mode to the difficulty label: none clears the text and hides the title,
    /// normal picks one localized word, and any other value picks the other.
    /// </summary>
    private void ModeType_OnValueChange()
    {
        if (modeType.Value == YoulingModeType.none)
        {
            modeTxt.text = string.Empty;
            modeTitleTxt.gameObject.SetActive(false);
        }
        else
        {
            modeTitleTxt.gameObject.SetActive(true);
            modeTxt.text = modeType.Value == YoulingModeType.normal ? LanguageXml.GetLanguage("普通") : LanguageXml.GetLanguage("困难");
        }
    }

    /// <summary>
    /// Keeps the reinforcement on mySelfInfo in step with changes made on the comparison screen,
    /// limited to this stage's formation type, because StartBattle reads it from there.
    /// </summary>
    private void OnReinforcementChanged(BaseEvent e)
    {
        FormationCompareEvent data = (FormationCompareEvent)e;
        if (data.formationType == FormationType.YOU_LING_SHAN_ZHUANG)
        {
            mySelfInfo.reinforcementInfo = data.reinforcementInfo;
        }
    }

    protected override void OnHide()
    {
        // The particles are parented under level nodes; destroying them here means the next show
        // starts without them, and setLevelState creates new ones.
        if (currentLevelRewardParticle != null)
        {
            GameObject.DestroyImmediate(currentLevelRewardParticle.gameObject);
        }
        if (currentLevelParticle != null)
        {
            GameObject.DestroyImmediate(currentLevelParticle.gameObject);
        }
        FormationCompare.RemoveEventListener("reinforcementChange", OnReinforcementChanged);
        HeroManager.RemoveEventListener("update", OnHeroUpdate);

        // Reply listeners for the formation request, the stage UI and the reset request are
        // dropped so a late reply does not reach the hidden panel.
        SocketManager.RemoveCmdListener(5017, OnCmd_5017);

        ProtoManager.RemoveMsgListener<stRetXiuLianUI_SC>(OnCmd_6601);

        ProtoManager.RemoveMsgListener<stRetRefushXiuLian_SC>(OnCmd_6622);

        ModuleManager.RemoveEventListener("show", onGetFormationPanel);

        modeSelectorAlert.Hide();

        modeType.OnValueChange -= ModeType_OnValueChange;
    }

    /// <summary>
    /// 重置次数
    /// </summary>
    private void resetTimes()
    {
        // Listener first, then the request; OnCmd_6622 removes the listener again, so each
        // confirmed reset adds one listener that lasts until its reply.
        ProtoManager.AddMsgListener<stRetRefushXiuLian_SC>(OnCmd_6622);
        ProtoManager.Send(new stReqRefushXiuLian_CS { });
    }

    /// <summary>
    /// 进入战斗
    /// </summary>
    private void EnterFight()
    {
        // Sends the current level index; OnCmd_6607 removes itself and starts the battle only when
        // the result byte is zero.
        SocketManager.AddCmdListener(6607, OnCmd_6607);
        SocketManager.Send(6606, (uint)currentLevel);
    }

    /// <summary>
    /// 通关最高的一关
    /// </summary>
    private int CurrentLevel
    {
        get
        {
            return currentLevel;
        }
        set
        {
            // Greys the reward button when nothing has been earned: first level and its box not
            // yet opened (state below 3). For example, level 0 with state 3 enables it. The setter
            // reads currentLevelState, so callers must set that field first, as initUI does.
            currentLevel = value;
            if (currentLevel == 0 && currentLevelState < 3)
            {
                NguiUtil.SetGrey(Reward.gameObject, true);
            }
            else
            {
                NguiUtil.SetGrey(Reward.gameObject, false);
            }

        }

    }

    /// <summary>
    /// 剩余重置次数
    /// </summary>
    private int ResetNum
    {
        get
        {
            return resetNum;
        }
        set
        {
            // A zero count is wrapped in NGUI colour markup to highlight it. The reset button is
            // greyed whenever no positive count remains, which matches the check in onClickReset.
            resetNum = value;
            if (resetNum == 0)
            {
                leftTimesLabel.transform.Find("intr").GetComponent<UILabel>().text = "[FF0000]" + resetNum.ToString() + "[-]";
            }
            else
            {
                leftTimesLabel.transform.Find("intr").GetComponent<UILabel>().text = resetNum.ToString();
            }

            if (resetNum > 0)
            {
                NguiUtil.SetGrey(Reset.gameObject, false);
            }
            else
            {
                NguiUtil.SetGrey(Reset.gameObject, true);
            }
        }
    }

    private void initUI()
    {
        // Rebuilds the panel from MainInfo, and the order matters. The state comes before the
        // level so the CurrentLevel setter greys the reward button correctly. The level comes
        // before scroll2CurrentLevel and setLevelState, which both read currentLevel.
        if (totalLevelNum != MainInfo.guanka_num)
        {
            Debug.Log(LanguageXml.GetLanguage("前后端关卡数量不一致"));
        }
        currentLevelState = MainInfo.status;
        CurrentLevel = MainInfo.cur_guanka;
        scroll2CurrentLevel();
        ResetNum = MainInfo.reset_count;

        for (int i = 0; i < totalLevelNum; i++)
        {
            setLevelState(i, currentLevel);
        }
        // Roulette is offered only while the server reports spins remaining.
        zhuanPanBtn.gameObject.SetActive(MainInfo.zhuanpan_num>0);
        // Called directly because the shared mode may already hold its value, and then no change
        // event would refresh the label.
        ModeType_OnValueChange();
        
    }
    /// <summary>
    /// 滚动到当前关卡 
    /// </summary>
    private void scroll2CurrentLevel()
    {
        // Levels are grouped three to a band. rankLevel = currentLevel / 3 picks a hardcoded
        // offset that moves the view left and the clip right by the same amount, so the content
        // stays aligned. Example: level 7 gives band 2 and offset 2650. Levels 12 to 14 fall in
        // band 4, which uses the same offset as band 3.
        int rankLevel = 0;
        int rankNum = 0;
        int current = currentLevel;
        if (current > 0)
        {
            rankLevel = current / 3;
            rankNum = current % 3;
        }

        switch (rankLevel)
        {
            case 0:
                {
                    // Band 0 (levels 0 to 2) restores the scroll view's default position instead
                    // of applying an offset.
                    this.ScrollView.GetComponent<UIScrollView>().ResetPosition();
                }
                break;
            case 1:
                {
                    this.ScrollView.transform.localPosition = new Vector3(ScrollViewPos.x - 1796,0, 0);
                    this.ScrollPanel.clipOffset = new Vector2(1796, 0);
                }
                break;
            case 2:
                {
                    this.ScrollView.transform.localPosition = new Vector3(ScrollViewPos.x - 2650, 0, 0);
                    this.ScrollPanel.clipOffset = new Vector2(2650, 0);
                }
                break;
            case 3:
                {
                    this.ScrollView.transform.localPosition = new Vector3(ScrollViewPos.x - 3541, 0, 0);
                    this.ScrollPanel.clipOffset = new Vector2(3541, 0);
                }
                break;
            case 4:
                {
                    this.ScrollView.transform.localPosition = new Vector3(ScrollViewPos.x - 3541, 0, 0);
                    this.ScrollPanel.clipOffset = new Vector2(3541, 0);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets one node's look and click handlers by comparing its index to cLevel. The current level
    /// follows currentLevelState. Earlier levels show as passed with opened boxes, and later ones
    /// are greyed and answer clicks with a not-open message.
    /// </summary>
    private void setLevelState(int levelNum, int cLevel)
    {

        if (levelNum == cLevel)
        {

            // The sprite name itself records whether the box is open. The current level is turned
            // back to the closed icon first, because after a reset it may still show an earlier
            // opened box; only case 3 opens it again.
            if (levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName == SMALL_REWARD_OPEN_ICON)
            {
                levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName = SMALL_REWARD_ICON;
            }
            else if (levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName == BIG_REWARD_OPEN_ICON)
            {
                levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName = BIG_REWARD_ICON;
            }

            switch (currentLevelState)
            {
                case 0:
                    {
                        // State 0 is only logged as an error for the current level; the node's
                        // look and handlers are left as they were.
                        Debug.Log(LanguageXml.GetLanguage("当前关卡") + cLevel + LanguageXml.GetLanguage("未激活错误"));
                    }
                    break;
                case 1:
                    {
                        NguiUtil.SetGrey(levelNodes[levelNum].gameObject, false);

                        UIEventListener.Get(levelNodes[levelNum].Find("levelIcon").gameObject).onClick = onClickFightLevel;

                        UIEventListener.Get(levelNodes[levelNum].Find("levelReward").gameObject).onClick = onClickNotPassedReward;

                        // Only one pair of highlight particles exists, held in the two fields. Old
                        // ones are destroyed before a new one is requested so highlights from a
                        // previous call do not linger.
                        if (currentLevelRewardParticle != null)
                        {
                            GameObject.DestroyImmediate(currentLevelRewardParticle.gameObject);
                        }
                        if (currentLevelParticle != null)
                        {
                            GameObject.DestroyImmediate(currentLevelParticle.gameObject);
                        }
                        
                        // The load callback does the parenting and captures levelNum, so the
                        // particle lands on this node's icon.
                        currentLevelParticle = NguiParticle.GetParticle("10001150", null, (GameObject obj) =>
                        {
                            currentLevelParticle.transform.parent = levelNodes[levelNum].Find("levelIcon");
                            currentLevelParticle.transform.localPosition = Vector3.zero;
                        });

                        // Only state 1 can show a sweep button, and only on the current level.
                        showSaoDangBtn(levelNum);

                    }
                    break;
                case 2:
                    {	
                        NguiUtil.SetGrey(levelNodes[levelNum].gameObject, false);

                        // Passed with a reward to collect: clicking the icon only reports the
                        // level as passed, and the highlight moves to the reward box.
                        UIEventListener.Get(levelNodes[levelNum].Find("levelIcon").gameObject).onClick = onClickPassedLevel;

                        UIEventListener.Get(levelNodes[levelNum].Find("levelReward").gameObject).onClick = onClickGetReward;

                        if (currentLevelRewardParticle != null)
                        {
                            GameObject.DestroyImmediate(currentLevelRewardParticle.gameObject);
                        }
                        if (currentLevelParticle != null)
                        {
                            GameObject.DestroyImmediate(currentLevelParticle.gameObject);
                        }
                        
                        currentLevelRewardParticle = NguiParticle.GetParticle("10001149", null, (GameObject obj) =>
                         {
                             currentLevelRewardParticle.transform.parent = levelNodes[levelNum].Find("levelReward");
                             currentLevelRewardParticle.transform.localPosition = Vector3.zero;

                         });

                        this.saoDangList[levelNum].gameObject.SetActive(false);
                    }
                    break;
                case 3:
                    {
                        NguiUtil.SetGrey(levelNodes[levelNum].gameObject, false);

                        if (levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName == SMALL_REWARD_ICON)
                        {
                            levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName = SMALL_REWARD_OPEN_ICON;
                        }
                        else if (levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName == BIG_REWARD_ICON)
                        {
                            levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName = BIG_REWARD_OPEN_ICON;
                        }
                        UIEventListener.Get(levelNodes[levelNum].Find("levelIcon").gameObject).onClick = onClickPassedLevel;

                        UIEventListener.Get(levelNodes[levelNum].Find("levelReward").gameObject).onClick = onClickPassedReward;

                        this.saoDangList[levelNum].gameObject.SetActive(false);
                        // Index 14 is the last of the fifteen levels. With its box opened there is
                        // no further level to highlight, so both particles are removed.
                        if (levelNum == 14)
                        {
                            if (currentLevelRewardParticle != null)
                            {
                                GameObject.DestroyImmediate(currentLevelRewardParticle.gameObject);
                            }
                            if (currentLevelParticle != null)
                            {
                                GameObject.DestroyImmediate(currentLevelParticle.gameObject);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        else if (levelNum < cLevel)
        {
            NguiUtil.SetGrey(levelNodes[levelNum].gameObject, false);

            if (levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName == SMALL_REWARD_ICON)
            {
                levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName = SMALL_REWARD_OPEN_ICON;
            }
            else if (levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName == BIG_REWARD_ICON)
            {
                levelNodes[levelNum].Find("levelReward").GetComponent<UISprite>().spriteName = BIG_REWARD_OPEN_ICON;
            }

            UIEventListener.Get(levelNodes[levelNum].Find("levelIcon").gameObject).onClick = onClickPassedLevel;

            UIEventListener.Get(levelNodes[levelNum].Find("levelReward").gameObject).onClick = onClickPassedReward;

            this.saoDangList[levelNum].gameObject.SetActive(false);
        }
        else
        {
            NguiUtil.SetGrey(levelNodes[levelNum].gameObject, true);

            UIEventListener.Get(levelNodes[levelNum].Find("levelIcon").gameObject).onClick = onClickLevelNotOpen;
            UIEventListener.Get(levelNodes[levelNum].Find("levelReward").gameObject).onClick = onClickLevelNotOpen;

            // Later levels below saoDang_top have their sweep button hidden here; later levels at
            // or above it are left untouched.
            if (levelNum < MainInfo.saoDang_top)
            {
                this.saoDangList[levelNum].gameObject.SetActive(false);
            }
        }
    }

    private void showSaoDangBtn(int index)
    {
        // Below VIP 6 the button is shown greyed for the first half of lastPassNum, rounded up.
        // For example, lastPassNum 7 gives Ceil(3.5) = 4, which covers indices 0 to 3. From VIP 6
        // the limit is saoDang_top and the button is active.
        if (Global.ActorInfo.VipLevel < 6)
        {
            if (index < Mathf.Ceil(MainInfo.lastPassNum * 0.5f))
            {
                this.saoDangList[index].gameObject.SetActive(true);
                NguiUtil.SetGrey(this.saoDangList[index].gameObject, true);
            }
        }
        else
        {
            saoDangSetNormal(index);
        }

    }
    private void saoDangSetGrey(int index)
    {
        // Shows the sweep button greyed for indices below saoDang_top and leaves other indices
        // unchanged.
        if (index < MainInfo.saoDang_top)
        {
            this.saoDangList[index].gameObject.SetActive(true);
            NguiUtil.SetGrey(this.saoDangList[index].gameObject, true);
        }
    }
    private void saoDangSetNormal(int index)
    {
        // Shows the sweep button as clickable for indices below saoDang_top, logging the index in
        // debug builds.
        if (index < MainInfo.saoDang_top)
        {
            if (Global.IsDebug)
            {
                Debug.Log(LanguageXml.GetLanguage("可以扫荡") + index);
            }
            this.saoDangList[index].gameObject.SetActive(true);
            NguiUtil.SetGrey(this.saoDangList[index].gameObject, false);
        }
    }

    private void OnHeroUpdate(BaseEvent e)
    {
        // Removes itself so the reinforcement refresh is requested only once for each hero update
        // started in OnShow.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        ReinforcementManager.AddEventListener("update", OnReinforcementUpdate);
        ReinforcementManager.UpdateList();
    }

    private void OnReinforcementUpdate(BaseEvent e)
    {
        ReinforcementManager.RemoveEventListener("update", OnReinforcementUpdate);
    }

    private void OnCmd_5017(BaseEvent e)
    {
        // Removed before anything else, so further replies are ignored until onClickFightLevel
        // starts the chain again.
        SocketManager.RemoveCmdListener(5017, OnCmd_5017);

        // 在自动战斗播放中途隐藏了该界面
        if (this.IsHide) return;

        SocketEvent msg = e as SocketEvent;

        Cmd_5017 cmd = new Cmd_5017(msg.Data);

        // Builds the player's side from the current actor data plus this reply's fight power and
        // reinforcement ID.
        mySelfInfo = new FormationCompareUserInfo();
        mySelfInfo.userID = Global.ActorInfo.UserID;
        mySelfInfo.userName = Global.ActorInfo.UserName;
        mySelfInfo.level = (int)Global.ActorInfo.Level;
        mySelfInfo.force = (int)cmd.fightPoint;
        mySelfInfo.guideID = Global.ActorInfo.GuildID;
        mySelfInfo.guideName = Global.ActorInfo.GuildName;
        mySelfInfo.reinforcementInfo = ReinforcementManager.GetInfo((int)cmd.reinfid);
        mySelfInfo.heroList = new List<HeroInfo>();
        // Slots are numbered from 1. Each non-zero hero ID in the reply is matched against the
        // 6605 hero list, and only heroes with blood left are added, stamped with their slot.
        // Example: list [0, 55, 0, 71] puts hero 55 at Index 2 and hero 71 at Index 4.
        for (int i = 1; i <= cmd.list.Count; ++i)
        {
            ulong heroID = cmd.list[i - 1];
            if (heroID == 0) continue;
            for (int j = 0; j < myFightHeros.list.Count; ++j)
            {
                if (myFightHeros.list[j].hero_info.ID == heroID && myFightHeros.list[j].hero_info.BloodCurrentOf > 0)
                {
                    myFightHeros.list[j].hero_info.Index = i;
                    mySelfInfo.heroList.Add(myFightHeros.list[j].hero_info);
                }
            }
        }
        // Hands both sides to the comparison screen with onClickFight as the fight continuation,
        // then hides this panel.
        FormationCompare.Show(FormationType.YOU_LING_SHAN_ZHUANG, mySelfInfo, enemyInfo, onClickFight, true,MainInfo.heroSignTypeList);
        this.Hide();
    }

    private void OnCmd_6601(BaseEvent e)
    {
        GameObject.Destroy(currentLevelParticle);
        GameObject.Destroy(currentLevelRewardParticle);

        ProtoEvent msg = e as ProtoEvent;
        stRetXiuLianUI_SC retMsg = msg.GetData<stRetXiuLianUI_SC>();
        MainInfo = new ExploreInfo(retMsg);

        // A res of 0 means the stage can be entered; any other value shows a level-too-low message
        // and closes the panel.
        if (MainInfo.res == 0)
        {
            // Sweep buttons are cleared before initUI, so only the ones setLevelState shows again
            // stay visible.
            hideSaoDangList();
            initUI();
            if (modeType.Value == YoulingModeType.none)
            {
                modeSelectorAlert.Show();
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级不够"), 1.5f);
            Hide();
        }
    }

    private void hideSaoDangList()
    {
        // Relies on the keys of saoDangList being the contiguous indices 0 to Count - 1, as filled
        // in OnAwake.
        for (int i = 0; i < saoDangList.Count; i++)
        {
            saoDangList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 重置之后的回应包
    /// </summary>
    /// <param name="e"></param>
    private void OnCmd_6622(BaseEvent e)
    {
        // Unlike the 6601 listener, this one is removed on arrival because resetTimes adds it for
        // each reset request.
        ProtoManager.RemoveMsgListener<stRetRefushXiuLian_SC>(OnCmd_6622);
        ProtoEvent msg = e as ProtoEvent;
        stRetRefushXiuLian_SC retMsg = msg.GetData<stRetRefushXiuLian_SC>();

        MainInfo = new ExploreInfo(retMsg);

        // A non-zero result shows that no resets remain, and the panel keeps its old view.
        if (MainInfo.res == 0)
        {
            initUI();
            if (modeType.Value == YoulingModeType.none)
            {
                modeSelectorAlert.Show();
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前没有重置次数"), 1.5f);
        }
    }

    private void OnCmd_6603(BaseEvent e)
    {
        // First reply in the chain started by onClickFightLevel. It builds the enemy side, keeping
        // only heroes with blood left, and then requests the player's heroes.
        SocketManager.RemoveCmdListener(6603, OnCmd_6603);

        ByteArray data = (e as SocketEvent).Data;
        fightEnemy = new Cmd_6603(data);
        enemyInfo = new FormationCompareUserInfo();
        enemyInfo.userID = fightEnemy.userID;
        enemyInfo.userName = fightEnemy.name;
        enemyInfo.level = fightEnemy.level;
        enemyInfo.force = fightEnemy.fightPoint;
        enemyInfo.guideID = fightEnemy.guildID;
        enemyInfo.guideName = fightEnemy.guild;
        enemyInfo.reinforcementInfo = new stCompSkillMsg();
        enemyInfo.reinforcementInfo.skillid = (uint)fightEnemy.reinfSkillID;
        enemyInfo.reinforcementInfo.qualv = (uint)fightEnemy.qualv;
        enemyInfo.heroList = new List<HeroInfo>();
        for (int i = 0; i < fightEnemy.list.Count; ++i)
        {
            if (fightEnemy.list[i].hero_info.BloodCurrentOf > 0)
                enemyInfo.heroList.Add(fightEnemy.list[i].hero_info);
        }

        // Each step adds the next listener before sending, so the reply cannot arrive unhandled.
        SocketManager.AddCmdListener(6605, OnCmd_6605);
        SocketManager.Send(6604);
    }

    private void OnCmd_6607(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6607, OnCmd_6607);

        ByteArray data = (e as SocketEvent).Data;
        // The first byte is the result: zero defers StartBattle to the next frame, and anything
        // else is only logged.
        int result = (int)data.ReadUnsignedByte();
        if (result == 0)
        {
            Main.RunInNextFrame(StartBattle);
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("进入战斗返回失败！！"));
        }
    }

    private void OnCmd_6605(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6605, OnCmd_6605);

        ByteArray data = (e as SocketEvent).Data;
        // Stored for OnCmd_5017, which looks up the formation's hero IDs in this list.
        myFightHeros = new Cmd_6605(data);

        SocketManager.AddCmdListener(5017, OnCmd_5017);
        SocketManager.Send(5016, (ushort)4);
    }

    private void StartBattle()
    {
        // The formation screen opened from an alert is closed first so it is not left open over
        // the battle.
        if (formationPanel != null)
        {
            formationPanel.Hide();
        }

        AIGroupInfo selfGroup = new AIGroupInfo();
        selfGroup.TeamID = BattleTeamType.MY_TEAM;
        selfGroup.AutoFight = true;
        selfGroup.TeamList = new List<AITeamInfo>();

        AITeamInfo selfteam = new AITeamInfo();
        selfteam.TeamID = BattleTeamType.MY_TEAM;
        selfteam.HeroList = new List<AIHeroInfo>();

        selfGroup.TeamList.Add(selfteam);

        // Only the hero that Global.IsPlayer recognizes gets the reinforcement skill. An existing
        // assistant skill has its ID replaced; otherwise a new skill is added. The ID comes from
        // the reinforcement config, keyed by skillid and resolved by qualv, and skillid 0 adds
        // nothing.
        for (int i = 0; i < mySelfInfo.heroList.Count; i++)
        {
            AIHeroInfo h = mySelfInfo.heroList[i].AIHeroInfo;
            if (Global.IsPlayer(mySelfInfo.heroList[i].HeroID))
            {
                AISkillInfo skill = h.GetAssitantSkill();
                // A missing reinforcement is replaced by an empty message so the skillid check
                // below has something to read.
                if (mySelfInfo.reinforcementInfo == null) mySelfInfo.reinforcementInfo = new stCompSkillMsg();
                if (mySelfInfo.reinforcementInfo.skillid > 0)
                {
                    int skillID = SingletonInstance<ConfigManager>.Instance.reinforcementConfMap[(int)mySelfInfo.reinforcementInfo.skillid].GetSkillID((int)mySelfInfo.reinforcementInfo.qualv);
                    if (skill != null)
                    {
                        skill.SkillID = skillID;
                    }
                    else
                    {
                        skill = new AISkillInfo();
                        skill.SkillID = skillID;
                        h.AddSkillInfoToSkillList(skill);
                    }
                }
            }
            h.TeamID = BattleTeamType.MY_TEAM;
            selfteam.HeroList.Add(h);
        }

        // The enemy side is built the same way as the player's, but without any skill changes.
        AIGroupInfo enemyGroup = new AIGroupInfo();
        enemyGroup.TeamID = BattleTeamType.ENEMY_TEAM;
        enemyGroup.AutoFight = true;
        enemyGroup.heroName = enemyInfo.userName;
        enemyGroup.TeamList = new List<AITeamInfo>();

        AITeamInfo enemyTeam = new AITeamInfo();
        enemyTeam.TeamID = BattleTeamType.ENEMY_TEAM;
        enemyTeam.HeroList = new List<AIHeroInfo>();

        enemyGroup.TeamList.Add(enemyTeam);

        for (int i = 0; i < enemyInfo.heroList.Count; i++)
        {
            AIHeroInfo h = enemyInfo.heroList[i].AIHeroInfo;
            h.TeamID = BattleTeamType.ENEMY_TEAM;
            enemyTeam.HeroList.Add(h);
        }

        BattleAIManager.StartContinueBattle(selfGroup, enemyGroup, 999998, 5);
    }

    private void onClickFormation()
    {
        // Opens the formation screen for this stage with blood shown and listens for module show
        // events to capture the panel.
        FormationPanelData data = new FormationPanelData();
        data.showBlood = true;
        data.type = FormationType.YOU_LING_SHAN_ZHUANG;
        data.heroSignTypeList = MainInfo.heroSignTypeList;

        ModuleManager.AddEventListener("show", onGetFormationPanel);
        ModuleManager.Show(ModuleEnum.UI_FORMATION, data, false, false);
    }

    private void onGetFormationPanel(BaseEvent obj)
    {
        ModuleEvent e = obj as ModuleEvent;
        // Show events arrive for every module, so the listener stays until the formation screen
        // itself appears.
        if (e.moduleType == ModuleEnum.UI_FORMATION)
        {
            ModuleManager.RemoveEventListener("show", onGetFormationPanel);
            formationPanel = ModuleManager.GetModuleByType(ModuleEnum.UI_FORMATION) as FormationPanel;
        }
    }


    private void onClickFight()
    {
        // Zero heroes offers only the formation screen, fewer than four asks whether to rearrange
        // or fight anyway, and four or more fights at once. Both alerts are deferred by a frame.
        if (mySelfInfo != null)
        {
            if (mySelfInfo.heroList.Count <= 0)
            {
                Main.RunInNextFrame(()=>
                {
                    Alert.Show(LanguageXml.GetLanguage("当前没有侠客上阵"), onClickFormation, null, string.Empty, LanguageXml.GetLanguage("布阵"), LanguageXml.GetLanguage("取消"));
                });
            }
            else if (mySelfInfo.heroList.Count < 4)
            {
                Main.RunInNextFrame(() => 
                {
                    Alert.Show(LanguageXml.GetLanguage("当前上阵侠客不足4人是否继续"), onClickFormation, EnterFight, string.Empty, LanguageXml.GetLanguage("布阵"), LanguageXml.GetLanguage("战斗"));
                });
            }
            else
            {
                EnterFight();
            }
        }
    }


    private void onClickZhuanPan(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_YOULING_TURNTABLE);
    }

    private void onClickRule(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_ExploreRule);
    }

    private void onClickShop(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.shanZhuang);
    }

    private void onClickReset(GameObject go)
    {
        // The confirmation leads to resetTimes, whose reply rebuilds the panel through initUI.
        if (resetNum > 0)
        {
            Alert.Show(LanguageXml.GetLanguage("重新开始会重置当前进度，是否确定？"), () =>
                {
                    resetTimes();
                });
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("重置次数已经用完"), 1.5f);
        }
    }

    private void onClickReward(GameObject go)
    {
        // Same condition the CurrentLevel setter uses to grey this button.
        if (currentLevel == 0 && currentLevelState < 3)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前没有积累奖励"), 1.5f);
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_ExploreReward);
        }
    }

    /// <summary>
    /// 上一帧请求切磋的时间
    /// </summary>
    private float lastFrameTime;

    /// <summary>
    /// 点击切磋
    /// </summary>
    /// <param name="go"></param>
    private void onClickFightLevel(GameObject go)
    {
        // Clicks within 0.6 seconds of the last accepted one are dropped, so a double click sends
        // one request. lastFrameTime starts at 0, so clicks in the first 0.6 seconds of game time
        // are ignored as well.
        float currentTime = Time.time;
        float newTime = currentTime - lastFrameTime;
        if (newTime > 0.6f)
        {
            lastFrameTime = Time.time;
        }
        else
        {
            return;
        }
        // The level index comes from the parent node's name: levelNode_3 gives 3.
        int index = int.Parse(go.transform.parent.name.Split('_')[1]);

        SocketManager.AddCmdListener(6603, OnCmd_6603);
        SocketManager.Send(6602, index);
    }

    private void onClickNotPassedReward(GameObject go)
    {
        OncePanelData data = new OncePanelData();
        // Opens the reward preview for the clicked level, passing the current state along.
        data.index = int.Parse(go.transform.parent.name.Split('_')[1]);
        data.state = currentLevelState;
        ModuleManager.Show(ModuleEnum.UI_ExploreRewardOnce, data);

    }

    private void onClickGetReward(GameObject go)
    {
        // On the last level the highlights are removed before the reward panel opens.
        if (currentLevel == 14)
        {
            GameObject.Destroy(currentLevelRewardParticle);
            GameObject.Destroy(currentLevelParticle);
        }
        OncePanelData data = new OncePanelData();
        data.index = int.Parse(go.transform.parent.name.Split('_')[1]);
        data.state = currentLevelState;
        ModuleManager.Show(ModuleEnum.UI_ExploreRewardOnce, data);
    }

    private void onClickPassedLevel(GameObject go)
    {
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经通关"), 1.5f);
    }

    private void onClickPassedReward(GameObject go)
    {
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经领取奖励"), 1.5f);
    }

    private void onClickLevelNotOpen(GameObject go)
    {
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("关卡未开启"), 1.5f);
    }

    private void onClickSaoDang(GameObject go)
    {
        // Sweeping requires VIP 6; below that, the click opens the privilege view for level 6.
        if (Global.ActorInfo.VipLevel < 6)
        {
            VipTripsPrivilege.SelectPrivilege(6);
        }
        else
        {
            SocketManager.AddCmdListener(6626, onCmd6626);
            SocketManager.Send(6625);
        }
    }

    private void onCmd6626(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6626, onCmd6626);
        ByteArray arr = (e as SocketEvent).Data;
        // A zero result sends 6600 with no payload; anything else shows a failure message.
        int t = (int)arr.ReadUnsignedByte();
        if (t == 0)
        {
            SocketManager.Send(6600);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("失败"), 1.5f);
        }
    }

    /// <summary>
    /// 每帧控制图片滚动速度
    /// </summary>
    private void Update()
    {
        if (this.pictureScroll != null && this.ScrollPanel != null)
        {
            // Maps the scroll position to a texture offset. With a view 1000 wide,
            // ScrollPanelWidth is 2000, so a clip offset of 1796 gives a rate of 0.898 and the UV
            // rect starts at x 0.102.
            ScrollRate = ScrollPanel.clipOffset.x / ScrollPanelWidth;
            this.pictureScroll.uvRect = new Rect(1 - ScrollRate, 0, 1, 1);
            // Each frame the particles are set one below the picture's draw-call render queue, so
            // they follow any change to that queue.
            if (currentLevelRewardParticle != null && this.pictureScroll.drawCall != null)
            {
                currentLevelRewardParticle.RenderQueue = pictureScroll.drawCall.renderQueue - 1;
            }
            if (currentLevelParticle != null && this.pictureScroll.drawCall != null)
            {
                currentLevelParticle.RenderQueue = pictureScroll.drawCall.renderQueue - 1;
            }
        }
    }

    /// <summary>
    /// Written each frame by Update and read only there.
    /// </summary>
    private float ScrollRate;
}
