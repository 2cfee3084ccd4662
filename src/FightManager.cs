/*
 * Drives the on-screen side of a turn-based battle, one server-style step at a time. StartFight
 * resets the flags and InitFight finds scene objects and opens the fight UI; once the panel
 * reports it is shown, the first BattleActionInfo is requested from BattleAIManager. Each reply is
 * stored in battleActionInfo and parsed by the ParserData coroutine, which waits for guides and
 * running attacks and then hands off to ParserStepData to branch on ActionType. Skill steps build
 * FightActionModels and run OutStepOne, NextOut, OutStepTwo and StartAttack, while the units call
 * back through TriggerNext and ActionComplete, and Next then moves to a chained model list or
 * requests the next step. All coroutines run on Main.Instance, and Quit stops them and clears the
 * shared references and flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class FightManager : SingletonInstance<FightManager>
{

    const int max = 9;

    /// <summary>
    /// Gate for Trace; when false, callers still build their message strings but nothing is logged.
    /// </summary>
    private bool isTraceLog;

    /// <summary>
    /// Debug output used to follow the parse/step/attack flow below; every call is a no-op unless
    /// isTraceLog is set.
    /// </summary>
    public void Trace(string log)
    {
        if (isTraceLog)
        {
            Debug.Log(log);
        }
    }
    #region 生命周期

    /// <summary>
    /// 开始回合
    /// </summary>
    public void StartNewRound()
    {
        // Called from the ROUND_START branch of ParserStepData just before ComeInFirst places the
        // units.
        battleScene.StartNewRound();
    }


    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
        // A time scale of 0 also freezes every WaitForSeconds in the coroutines below, because
        // they count scaled time, so the step flow stalls until Resume.
        Time.timeScale = 0f;
    }

    

    public void ChangeSpeed(float speed)
    {
        // With cheats active the speed argument is ignored and only the speed-type multiplier
        // applies; otherwise the argument scales it, e.g. speed 0.5 halves whatever GetSpeed
        // returns for the current speedType.
        if (CheatsManager.Instance.Active)
        {
            Time.timeScale = FightSpeedType.GetSpeed(speedType);
        }
        else
        {
            Time.timeScale = speed * FightSpeedType.GetSpeed(speedType);
        }
    }

    public void ChangeSpeedBy()
    {
        // Two-way toggle: a current value of 1 becomes 2, and any other value, including the
        // normal speed type, becomes 1.
        if(speedType == 1)
        {
            speedType = 2;
        }
        else
        {
            speedType = 1;
        }
        Time.timeScale = FightSpeedType.GetSpeed(speedType);
        // The panel reads speedType back, so it is refreshed only after the new value is stored.
        fightPanel.UpdateSpeedButton();
    }

    /// <summary>
    /// 继续
    /// </summary>
    public void Resume()
    {
        // Rebuilds the time scale from speedType alone, so a multiplier passed earlier to
        // ChangeSpeed is not restored here.
        Time.timeScale = FightSpeedType.GetSpeed(speedType);
    }

    public bool IsBattleEnd//战斗结束
    {
        // Set by the BATTLE_END step; StartAttack and ShowHeros check it, and Quit and StartFight
        // reset it.
        get { return isBattleEnd; }
        set { isBattleEnd = value; }
    }

    private void Escape()//逃跑
    {
        // Reached only from Quit, while the battle has not ended and the map is not the default
        // guide map.
        battleScene.Escape();
    }

    public void Clear()
    {
        // isClear makes any ParserData coroutine still alive spin before touching
        // battleActionInfo; only StartFight sets it back to false.
        isClear = true;
        FightManager.Instance.SpeedType = FightSpeedType.normal;
        if (fightPanel != null)
        {
            fightPanel.UpdateSpeedButton();
        }
        // Passing false keeps Quit from sending the player back to the city.
        Quit(false);
    }

    public void Quit(bool backToCity = true)
    {
        Trace("Quit isQuit " + isQuit);
        // isQuit starts true and only StartFight clears it, so Quit before a fight has started, or
        // a second Quit, does nothing.
        if (isQuit == false)
        {
            isQuit = true;
            Trace("Quit Sucess...");
            // Both listeners are removed in case the fight panel never reported ready or the
            // combined-skill panel is still open.
            ModuleManager.RemoveEventListener("show", onFightPanelReady);
            ModuleManager.RemoveEventListener("hide", onHideModule);
            if (battleScene != null)
             {
                battleScene.Quit();
            }
            // Escape goes through battleScene, so it has to run before battleScene is set to null
            // further down.
            if (isBattleEnd == false)
            {
                if (BattleAIManager.fubenID != Global.defaultGuideMap)
                {
                    Escape();
                }
            }

            if(Main.Instance != null)
            {
                // Every coroutine of this class is started on Main.Instance, so this halts any
                // pending parse, step, out or end-panel coroutine, together with any other
                // coroutine running on Main.
                Main.Instance.StopAllCoroutines();
            }

            // Dropping these references means calls that reach them after Quit, such as EnemyType
            // or the panel-less wrappers, see null until the next StartFight.
            fightActionModelList = null;
            battleActionInfo = null;
            skillCameraPathContainer = null;
            allActionList = null;
            cameraPath1 = null;
            cameraPath2 = null;
            cameraPath6 = null;
            cameraPath8 = null;
            cameraPath9 = null;
            cameraPath = null;

            camera = null;

            isBattleEnd = false;
            // The global time scale replaces the fight speed so the rest of the game does not keep
            // running at battle speed.
            Time.timeScale = Global.TimeScale;
            isNewRoundDataInit = false;
            isForceEnd = false;

            fightPanel = null;
            battleScene = null;
            isPlayingDieAnimation = false;
            isOB = false;
            IsSkillCameraPlaying = false;

            isClickedByGuide = false;
            isCanAutoNextByGuide = false;
            isAutoEscapeByGuide = false;
            selfUniqueSkillList = null;
            enemyUniqueSkillList = null;
            currentWaitAddChakra = 0;
            isAddMonsterSurpriseBox = false;
            isShowDialogue = false;
            isHetiSkillCastable = true;
            // The flag is saved inverted: true is written as 0 and false as 1, matching the read
            // in Setup, e.g. true is saved as 0 and Setup turns 0 back into true.
            if (this.isPlayingCameraNormalPath)
            {
                PlayerPrefs.SetInt("isPlayingCameraNormalPath",0);
            }
            else
            {
                PlayerPrefs.SetInt("isPlayingCameraNormalPath", 1);
            }

            if (backToCity)
            {
                // The default guide map never returns to the city, even when backToCity is true.
                if (BattleAIManager.fubenID != Global.defaultGuideMap)
                {
                    SceneManager.Instance.BackToCity();
                }
            }
            ModuleManager.Hide(ModuleEnum.UI_Fight);
            // Sent through the static dispatcher to anything that registered for "over", with the
            // map id so listeners can tell which fight ended.
            DispathcEvent(new FightResultEvent("over",BattleAIManager.fubenID));
        }
    }


    #endregion

    #region 路径

    /// <summary>
    /// Scene camera paths, looked up by name in InitFight; only path 10, 11 and 12 and the main
    /// path are used directly in this class, through SendMessage or their animators.
    /// </summary>
    public GameObject cameraPath1;
    public GameObject cameraPath2;
    public GameObject cameraPath6;
    public GameObject cameraPath8;
    public GameObject cameraPath9;
    public GameObject cameraPath10;
    public GameObject cameraPath11;
    public GameObject cameraPath;

    public CameraPathBezierAnimator cameraPathBezierAnimator;

    public GameObject cameraPath12;
    public CameraPathBezierAnimator cameraPath12BezierAnimator;

    /// <summary>
    /// Chooses between normal and other camera playback for the end of a won battle; persisted by
    /// Quit and restored by Setup.
    /// </summary>
    private bool isPlayingCameraNormalPath = true;

    public bool IsPlayingCameraNormalPath
    {
        get { return isPlayingCameraNormalPath; }
        set { isPlayingCameraNormalPath = value; }
    }

    /// <summary>
    /// Set once a surprise box is accepted; on the last wave the ROUND_START step then shows the
    /// surprise click prompt again.
    /// </summary>
    public bool isAddMonsterSurpriseBox = false;

    public bool isHetiSkillCastable = true;

    public void Setup()
    {//设置镜头播放标记
        if (PlayerPrefs.HasKey("isPlayingCameraNormalPath"))
        {
            // A stored 0 means true and any other stored value means false; a missing key falls
            // back to true.
            isPlayingCameraNormalPath = ((PlayerPrefs.GetInt("isPlayingCameraNormalPath") == 0) ? true : false);
        }
        else
        {
            isPlayingCameraNormalPath = true;
        }
    }

    #endregion

    #region 变量声明

    /// <summary>
    /// Stored as the int value of FightOperationType; writes should go through OperationType so
    /// BattleAIManager hears about auto mode.
    /// </summary>
    private int operationType = (int)FightOperationType.noneAuto;

    private FightActionModelList fightActionModelList;//战斗行动列表
    private FightPanel fightPanel;//战斗ui
    private Camera camera;
    private bool isOB = false;//是否ob状态

    public bool IsOB
    {
        get { return isOB; }
        // The setter calls the panel without a null check, so it may only be used after
        // onFightPanelReady has set fightPanel; Quit resets the field directly for that reason.
        set { isOB = value; fightPanel.SetOBView(); }
    }

    public FightPanel FightPanel
    {
        get { return fightPanel; }
        set { fightPanel = value; }
    }

    /// <summary>
    /// Taken from the BattleScene in InitFight; several callers null-check it because Quit does not
    /// reset it.
    /// </summary>
    private UpdateCameraFieldOfView updateCameraFieldOfView;

    public GameObject skillCameraPathContainer; //大招环绕容器

    public List<ActionAnimation> AllActionList
    {
        get { return allActionList; }
        set { allActionList = value; }
    }

    /// <summary>
    /// Filled through AddHeroToList as loaded units finish; rebuilt empty in InitFight and set to
    /// null in Quit, which makes IsAllAttackComplete return false.
    /// </summary>
    private List<ActionAnimation> allActionList;//活着的战斗单位列表

    private List<BattleUniqueSkillInfo> selfUniqueSkillList;//己方角色技能列表
    private List<BattleUniqueSkillInfo> enemyUniqueSkillList;//敌方角色技能列表

    public List<BattleUniqueSkillInfo> SelfUniqueSkillList
    {
        get { return selfUniqueSkillList; }
        set { selfUniqueSkillList = value; }
    }

    public List<BattleUniqueSkillInfo> EnemyUniqueSkillList
    {
        get { return enemyUniqueSkillList; }
        set { enemyUniqueSkillList = value; }
    }



    /// <summary>
    /// Per-battle speed multiplier key, chosen by SetSetting, toggled by ChangeSpeedBy and read by
    /// Resume.
    /// </summary>
    private int speedType = FightSpeedType.normal;//战斗倍数

    public int SpeedType
    {
        get { return speedType; }
        set { speedType = value; }
    }

    private BattleSelector selector;//战斗目标选择器
    /// <summary>
    /// Captured when the skip button fires so Next can wait for the time this unit still has to
    /// play.
    /// </summary>
    private ActionAnimation playingActionWhenSkip;//跳过时正在播放的战斗动作;

    /// <summary>
    /// Set in TriggerNext when no model is left and data is requested; a later CAST_SKILL of hurt
    /// type reuses it if it is still attacking.
    /// </summary>
    private ActionAnimation currentTriggerAction;//当前触发的战斗动作;

    private BattleScene battleScene;

    public BattleScene BattleScene
    {
        get { return battleScene; }
        set { battleScene = value; }
    }


    /// <summary>
    /// Reset on Quit; AutoEscapeByGuide sets it before quitting the guide fight.
    /// </summary>
    private bool isAutoEscapeByGuide = false;//新手引导挂机遭遇战

    /// <summary>
    /// True outside a fight; the ParserData callback drops replies that arrive while it is true.
    /// </summary>
    private bool isQuit = true;//是否退出战斗

    public bool IsQuit
    {
        get { return isQuit; }
        set { isQuit = value; }
    }

    private bool isClear;

    #endregion

    #region 战斗数据

    /// <summary>
    /// Becomes true once the guide fight's unique skill has been cast, by the player or by
    /// AutoNextByGuide, so only one of them requests the next step.
    /// </summary>
    private bool isClickedByGuide = false;//新手引导用超杀技

    private bool isCanAutoNextByGuide = false;

    /// <summary>
    /// Set when a new skill step arrives while one of its units is still attacking; ActionComplete
    /// then returns only that unit and Next restarts the out sequence.
    /// </summary>
    private bool isNewRoundDataInit = false;//是否新回合

    /// <summary>
    /// Set by the skip button; ActionComplete ignores IsCanNext while it is true, and Next clears
    /// it.
    /// </summary>
    private bool isForceEnd = false;//强制结束（跳过时）
    private bool isBattleEnd = false;//战斗结束

    private bool isPlayingDieAnimation = false;//是否播放死亡动画（显示和隐藏obj）

    /// <summary>
    /// While true IsAllAttackComplete reports false, which holds back ParserData.
    /// </summary>
    private bool isSkillCameraPlaying = false;//是否播放镜头动画（版本兼容）

    public bool IsSkillCameraPlaying
    {
        get { return isSkillCameraPlaying; }
        set { isSkillCameraPlaying = value; }
    }

    public bool IsPlayingDieAnimation
    {
        get { return isPlayingDieAnimation; }
        set { isPlayingDieAnimation = value; }
    }
    /// <summary>
    /// Loaded from the player buffer in StartFight; while false the first pursue step shows a guide
    /// dialogue and then saves true.
    /// </summary>
    private bool isPlayedPursueGuide = true;

    #endregion

    #region 战斗模型

    /// <summary>
    /// Rebuilt by each ComeInFirst and split by TeamID into own side and enemy side for the panel
    /// grids.
    /// </summary>
    private List<BattleHeroInfo> comeInFirstSelfList = new List<BattleHeroInfo>();
    private List<BattleHeroInfo> comeInFirstEnemyList = new List<BattleHeroInfo>();

    private int currentChakra;
    private int addChakra;
    private ActionAnimation mainHero;

    public ActionAnimation MainHero
    {
        get { return mainHero; }
        set { mainHero = value; }
    }

    public int AddChakra
    {
        get { return addChakra; }
        // Pushes the value to the panel without a null check.
        set { addChakra = value; fightPanel.AddChakra(addChakra); }
    }

    public int CurrentChakra
    {
        get { return currentChakra; }
        set
        {
            currentChakra = value;
            // Negative results are clamped, e.g. 3 minus a cost of 5 stores 0 rather than -2.
            currentChakra = currentChakra < 0 ? 0 : currentChakra;
            if (fightPanel != null)
            {
                fightPanel.UpdateChakela(currentChakra);
            }
        }
    }

    /// <summary>
    /// Kept equal to CurrentChakra after the opening step and after each skill use; reset to 0 by
    /// Quit.
    /// </summary>
    private int currentWaitAddChakra;

    public int CurrentWaitAddChakra
    {
        get { return currentWaitAddChakra; }
        set { currentWaitAddChakra = value; }
    }


    /// <summary>
    /// 战斗开始初始化数据
    /// </summary>
    /// <param name="actionInfo"></param>
    public void ContinueFight(BattleActionInfo actionInfo)
    {
        // Unlike the ParserData callback, this entry starts parsing whether or not isQuit is set.
        battleActionInfo = actionInfo;
        Main.Instance.StartCoroutine(ParserData());
    }

    public int EnemyType
    {
        // Reads battleActionInfo directly, so it is valid only while a step is loaded; Quit sets
        // it to null.
        get { return battleActionInfo.EnemyType; }
    }

    private void SetSetting()
    {
        // The guide map forces normal speed and auto play with the panel enabled; enemy types 4
        // and 12 force fast auto play with the panel disabled; a PVP fight with user info forces
        // fast speed, takes the player's operation setting and locks the speed button; any other
        // fight with user info only takes the operation setting.
        if (BattleAIManager.fubenID == Global.defaultGuideMap)
        {
            SpeedType = FightSpeedType.normal;
            OperationType = (int)FightOperationType.auto;
            fightPanel.IsDisable = false;
        }
        else if (battleActionInfo.EnemyType == 4 || battleActionInfo.EnemyType == 12)
        {
            SpeedType = FightSpeedType.speed;
            OperationType = (int)FightOperationType.auto;
            fightPanel.IsDisable = true;
        }
        else if (IsPVP() && MassiveBufferManager.UserInfo != null)
        {
            SpeedType = FightSpeedType.speed;
            OperationType = SettingManager.Instance.FightOperationType;
            fightPanel.IsDisableSpeed = true;
        }else if(MassiveBufferManager.UserInfo != null) {
            OperationType = SettingManager.Instance.FightOperationType;
        }
        // Applies the chosen speed type to the time scale, then both buttons are refreshed from
        // the final values.
        Resume();
        fightPanel.UpdateAutoFightButton(OperationType);
        fightPanel.UpdateSpeedButton();
    }

    private void startWithNoUI(bool bs)
    {
        // With no panel yet nothing changes, including the units, so hero visibility follows the
        // panel here.
        if (fightPanel != null)
        {
            if (!bs)
            {
                fightPanel.HideBy();
                HideHeros();
            }
            else
            {
                fightPanel.ShowBy();
                ShowHeros();
            }
        }
    }

    public void HideFightPanel()
    {
        // The panel wrappers below do nothing before onFightPanelReady sets fightPanel or after
        // Quit clears it.
        if (fightPanel != null)
        {
            fightPanel.HideBy();
        }
    }

    public void ShowFightPanel()
    {
        if (fightPanel != null)
        {
            fightPanel.ShowBy();
        }
    }

    public void ShowSkipBtn()
    {
        if (fightPanel != null)
        {
            fightPanel.ShowSkipBtn();
        }
    }

    public void HideSkipBtn()
    {
        if (fightPanel != null)
        {
            fightPanel.HideSkipBtn();
        }
    }


    public void ShowBigSkillName()
    {
        if (fightPanel != null)
        {
            fightPanel.ShowBigSkillName();
        }
    }

    public void HideBigSkillName()
    {
        if (fightPanel != null)
        {
            fightPanel.HideBigSkillName();
        }
    }

    /// <summary>
    /// 解析数据
    /// </summary>
    /// <param name="actionInfo"></param>
    private void ParserData(BattleActionInfo actionInfo)
    {
        Trace("Start ParserData");
        // Callback handed to BattleAIManager for every step after the first; replies that arrive
        // after Quit are dropped instead of parsed.
        if (isQuit == false)
        {
            battleActionInfo = actionInfo;
            Main.Instance.StartCoroutine(ParserData());
        }
    }

    private void GetDataNoParser(BattleActionInfo actionInfo)
    {
        // Used only for the first reply, requested from onFightPanelReady, and parses it without
        // the isQuit check.
        battleActionInfo = actionInfo;
        Main.Instance.StartCoroutine(ParserData());
    }

    /// <summary>
    /// ParserStepData waits on this flag before it requests the first action after the opening.
    /// </summary>
    private bool isShowDialogue = false;

    private void TryShowDialogue()
    {
        // Dialogue runs only on the first wave (CurWave of 0 or 1); later waves clear the flag at
        // once.
        if (battleActionInfo.CurWave <= 1)
        {
            isShowDialogue = true;
            startWithNoUI(false);
            // The camera is moved to its appear pose while the UI is hidden, and the appear
            // animation plays only after the dialogue callback.
            updateCameraFieldOfView.SetCameraAppearPosAndRot();
            if (BattleAIManager.fubenID == Global.defaultGuideMap)
            {
                TaskManager.Instance.ShowGuideDialogue(10000, true, delegate ()
                {
                    updateCameraFieldOfView.PlayCameraAppearAnimation();
                    startWithNoUI(true);

                    isShowDialogue = false;
                });
            }
            else
            {
                TaskManager.Instance.executeStoryBegin(delegate()
                {
                    // Guides are held back while the story ends and released 0.1 seconds later by
                    // WaitForGuide.
                    GuideManager.Instance.IsGuideStop = true;
                    updateCameraFieldOfView.PlayCameraAppearAnimation();
                    startWithNoUI(true);

                    isShowDialogue = false;
                    Main.Instance.StartCoroutine(WaitForGuide(0.1f));
                }, true);
            }
        }
        else
        {
            isShowDialogue = false;
        }
    }

    
    private IEnumerator WaitForGuide(float time)
    {
        // Counts scaled time, so a paused game delays the release.
        yield return new WaitForSeconds(time);
        GuideManager.Instance.IsGuideStop = false;
    }

    /// <summary>
    /// 解析步骤
    /// </summary>
    /// <returns></returns>
    private IEnumerator ParserData()
    {
        // Defers the parse to a later frame so it never runs inside the callback that delivered
        // the data.
        yield return new WaitForSeconds(0.0f);
        Trace("ParserData start...");
        // Spins while Clear is in effect; StartFight lets it through.
        do
        {
            yield return null;
        } while (isClear);

        int roundStep = battleActionInfo.ActionType;

        bool isPauseByGuide = false;

        do
        {//等待步骤提示,如果处于回合开始就不需要判断引导
            // A running function guide holds every step except ROUND_START, which has to run to
            // bring the units in.
            isPauseByGuide = GuideManager.Instance.isFuncGuideRuning && roundStep != BattleActionType.ROUND_START;
            yield return null;
        } while (isPauseByGuide);


        isPauseByGuide = false;
        do
        {
            // A visible tips guide on the panel also holds the step.
            isPauseByGuide = (fightPanel != null && fightPanel.IsShowTipsGuide) ? true : false;
            yield return null;
        } while (isPauseByGuide);

        bool isCanNewRound = false;

        do
        {//等待战斗完成
            // No step is parsed while any unit is still attacking or a skill camera is playing.
            isCanNewRound = IsAllAttackComplete();
            yield return null;
        } while (!isCanNewRound);

        if (fightPanel != null)
        {
           
            fightPanel.UpdateWave(battleActionInfo.CurWave, battleActionInfo.TotalWave);
            fightPanel.UpdateRound(battleActionInfo.Round);
        }

        // The scene gets the new step, and the models of the previous step, along with any chained
        // next list, are emptied so the new step starts from a clean list.
        battleScene.BattleActionInfo = battleActionInfo;
        if (fightActionModelList != null)
        {
            fightActionModelList.Clear();
            if (fightActionModelList.next != null)
            {
                fightActionModelList.next.Clear();
                fightActionModelList.next = null;
            }
        }

        Trace("ParserData end...");
      

        // The branch on the step type runs in its own coroutine, so this one ends here.
        Main.Instance.StartCoroutine(ParserStepData());
    }

    public int SortByTeamId(BattleHeroInfo a, BattleHeroInfo b)
    {
        // Ascending TeamID; List.Sort is not stable, so the order within one team is not kept.
        return a.TeamID.CompareTo(b.TeamID);
    }

    private void ComeInFirst()
    {
        Trace("ComeInFirst");
        // Cleared before the loop; ParserStepData waits until the count of ready units reaches the
        // list size and this turns true.
        isActionBundleSucceed = false;
        comeInFirstEnemyList.Clear();
        comeInFirstSelfList.Clear();
        List<BattleHeroInfo> comeInFirstList = battleActionInfo.ComeInFirstList; 
        int appearCount = 0;
        comeInFirstList.Sort(this.SortByTeamId);//按TeamID从小到大排序
        foreach (BattleHeroInfo battleHeroInfo in comeInFirstList)
        {
            // A bad position index only shows a popup; the hero is still processed.
            if (!GeneralUtils.IsHeroPositonIndexRight(battleHeroInfo.Index))
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("初始化战斗角色数据错误 Index ") + battleHeroInfo.Index, 1.5f);
            }
            if (battleHeroInfo.TeamID == HeroCampType.self)
            {
                comeInFirstSelfList.Add(battleHeroInfo);
            }
            else
            {
                comeInFirstEnemyList.Add(battleHeroInfo);
            }
            Trace("ComeInFirst addHero total " + comeInFirstList.Count);
            // Hero indices in this data start at 1, while the scene lookup starts at 0.
            var actionController = this.BattleScene.GetAction(battleHeroInfo.Index-1, battleHeroInfo.TeamID);
            if(actionController == null)
            {
                // Uncached heroes are loaded through a coroutine, and the callback adds them to
                // allActionList and counts them; e.g. 5 heroes with 3 cached reach 3 after the
                // loop, and the flag turns true on the second loaded callback, at 5.
                Main.Instance.StartCoroutine(AddHero(battleHeroInfo, delegate (ActionAnimation action) {
                    AddHeroToList(action);
                    appearCount++;
                    Trace("ComeInFirst addHero byLoad..." + appearCount);
                    isActionBundleSucceed = comeInFirstList.Count == appearCount;
                    action.IsDead = false;
                    action.In();
                }, battleHeroInfo.IsCopy));
            }else
            {
                appearCount++;
                Trace("ComeInFirst addHero byCache..." + appearCount);
                // A unit already in the scene is revived with the new data and counted at once.
                actionController.Alive(battleHeroInfo);
                isActionBundleSucceed = comeInFirstList.Count == appearCount;
            }
        }
        // Enemy count of this opening, public for other callers.
        this.addMonsterNum = comeInFirstEnemyList.Count;
    }

    bool isActionBundleSucceed = false;

    public int addMonsterNum = 0;

    private IEnumerator ParserStepData()
    {
        yield return new WaitForSeconds(0.0f);
        bool isPauseByGuide = false;
        // Every branch ends in one of three ways: it requests the next step with the ParserData
        // callback, it starts the out-and-attack sequence whose ActionComplete leads to Next, or
        // it schedules BattleEnd.
        int roundStep = battleActionInfo.ActionType;
        if (roundStep == BattleActionType.ROUND_START)
        {
            Trace("ParserStepData ComeInFirst");
            // StartNewRound runs before ComeInFirst so the scene round is set up before units are
            // placed or revived.
            StartNewRound();
            ComeInFirst();

            do
            {
                yield return null;
            } while (isActionBundleSucceed == false);
            Trace("ParserStepData isActionBundleSucceed");
            // Chakra is taken from the step data, and the pending chakra value is synced to it.
            CurrentChakra = battleActionInfo.Chakra_1;
            CurrentWaitAddChakra = CurrentChakra;
            // Safe here because the first step is only requested after onFightPanelReady has
            // stored the panel.
            IsOB = BattlePVPManager.IsOB;
            startWithNoUI(true);

            // The buff sync list is optional on the opening step, unlike the BUFF_SYNC step.
            if (battleActionInfo.BuffSyncList != null)
            {
                UpdateBuffList(battleActionInfo.BuffSyncList);
            }

            if (fightPanel != null)
            {

                if (comeInFirstEnemyList.Count > 0)
                {
                    fightPanel.UpdateEnemyGrid(comeInFirstEnemyList);
                }

                if (comeInFirstSelfList.Count > 0)
                {
                    fightPanel.UpdateSelfGrid(comeInFirstSelfList);
                }

                UpdateAltogetherComboByRound();
                // Clears the combo counter left from the previous wave.
                fightPanel.UpdateHit(0);//清空屏幕上的Combo

            }


            BattleTeamUniqueSkillInfo battleTeamUniqueSkillInfo = BattleAIManager.GetTeamUnqueSkillInfo(HeroCampType.self);
            if (battleTeamUniqueSkillInfo != null && fightPanel != null)
            {
                SelfUniqueSkillList = battleTeamUniqueSkillInfo.UniqueSkillList;
                fightPanel.UpdateSkillGrid(SelfUniqueSkillList);
            }

            // Speed and operation mode are chosen only on the first wave so later waves keep what
            // the player changed.
            if (battleActionInfo.CurWave <= 1 && fightPanel != null)
            {
                SetSetting();
            }

            UpdateBloodBar();

            if (isAddMonsterSurpriseBox && IsLastWave && fightPanel != null)
            {
                fightPanel.ShowSurpriseClick();
            }

            LoadingBarPanel.Instance.Hide();
            PrefabPoolManager.Instance.Setup();

            // Showing the dialogue comes last, after loading is hidden, so the story plays over a
            // ready battlefield.
            TryShowDialogue();

            do
            {
                yield return null;
            } while (isShowDialogue);
            Trace("ParserStepData isShowDialogue false");
            // The first action of the fight is requested 1.5 seconds of scaled time after the
            // opening ends.
            Main.Instance.StartCoroutine(RequestOutData(1.5f));
        }
        else if (roundStep == BattleActionType.BUFF_ATTACK)
        {

            Trace("ParserStepData BUFF_ATTACK");

            bool isCanNewRound = false;

            // A second wait on top of the one in ParserData, so buff damage is not applied while
            // an attack is still playing.
            do
            {//等待战斗完成
                isCanNewRound = IsAllAttackComplete();
                yield return null;
            } while (!isCanNewRound);

            Trace("ParserStepData BUFF_ATTACK isCanNewRound");
            UpdateBuffList(battleActionInfo.BuffAttackList);
            UpdateRebornHeroSyncList(battleActionInfo.RebornHeroSyncList);
            // The method group resolves to the private ParserData(BattleActionInfo) callback, not
            // the coroutine, because the parameter is an Action taking the info.
            GetBattleNextAction(ParserData);
        }
        else if (roundStep == BattleActionType.BUFF_SYNC)
        {
            Trace("ParserStepData BUFF_SYNC");
            UpdateBuffList(battleActionInfo.BuffSyncList);
            // The UpdateBuffList overloads are chosen by the element type of each list.
            UpdateBuffList(battleActionInfo.CopyHeroSyncList);
            UpdateRebornHeroSyncList(battleActionInfo.RebornHeroSyncList);
            GetBattleNextAction(ParserData);
        }
        else if (roundStep == BattleActionType.CAST_SKILL)
        {
            Trace("ParserStepData CAST_SKILL");
            // Both teams are expected to have unique-skill info at this step; the results are not
            // null-checked.
            SelfUniqueSkillList = BattleAIManager.GetTeamUnqueSkillInfo(HeroCampType.self).UniqueSkillList;
            EnemyUniqueSkillList = BattleAIManager.GetTeamUnqueSkillInfo(HeroCampType.enemy).UniqueSkillList;
            List<BattleCastSkillInfo> castSkillList = battleActionInfo.CastSkillList;
            // Only the first cast skill of the step is modeled; the pursue step below adds every
            // entry.
            BattleCastSkillInfo battleCastSkillInfo = castSkillList[0];
            FightActionModel fightActionModel = AddFightActionModel(battleCastSkillInfo);

            // The camera path is set up right away, while the model may still be loading.
            InitFightCameraPath();//初始化环绕镜头位置
            do
            {
                // The model reports ready once its assets are loaded; nothing below runs before
                // that.
                yield return null;
            } while (!fightActionModel.isReady);
            Trace("ParserStepData CAST_SKILL fightActionModel.isReady");
            if(BattleAIManager.fubenID == Global.defaultGuideMap)
            {
                
                // In the guide fight a model of type 2 cast by the guide copy NPC pauses for a
                // dialogue, then shows a chat bubble over the first target.
                if (fightActionModel.Type == 2)
                {
                    if (fightActionModel.OutHeroAction.HeroId == Global.defaultHeroCopyNpcID4)
                    {
                        isPauseByGuide = true;
                        startWithNoUI(false);
                        TaskManager.Instance.ShowGuideDialogue(10000, false, delegate ()
                        {
                            startWithNoUI(true);
                            isPauseByGuide = false;
                            ActionAnimation chatAction = fightActionModel.fightBeAttackModelList[0].enemyActionAnimation;
                            chatAction.NameAndHp.ShowChat();
                        });

                        do
                        {
                            yield return null;
                        } while (isPauseByGuide);
                    }
                }
            }
            else if (BattleAIManager.fubenID == 11003 && fightActionModel.Type == 2
            && fightActionModel.OutHeroAction.HeroId == 342010)
            {
                // Dispatched for this one map, model type and hero id only.
                DispathcEvent(new BattleEvent("ADD_HP_GUIDE", null));
            }

            CheckCancelSelect(fightActionModel);

            ActionAnimation attackingAction = fightActionModel.GetAttackingAction();
            Trace("ParserStepData CAST_SKILL attackingAction " + attackingAction);
            // If a unit of the new model is still attacking, its trigger flag is reset and
            // isNewRoundDataInit set, so its ActionComplete returns it and Next restarts the out
            // sequence after 0.3 seconds.
            if (attackingAction != null)
            {
                attackingAction.IsTriggered = false;
                isNewRoundDataInit = true;
            }
            else if (currentTriggerAction != null && currentTriggerAction.IsAttacking && fightActionModel.Type == SkillType.SKILL_HURT)
            {
                currentTriggerAction.IsTriggered = false;
                isNewRoundDataInit = true;
            }
            else
            {
                // With nobody still busy, the out sequence starts at once.
                OutStepOne();
            }

        }
        else if (roundStep == BattleActionType.PASSIVE_SKILL)
        {
            Trace("ParserStepData PASSIVE_SKILL");
            List<BattleCastSkillInfo> passiveSkillList = battleActionInfo.PassiveSkillList;
            BattleCastSkillInfo battleCastSkillInfo = passiveSkillList[0];
            FightActionModel fightActionModel = AddFightActionModel(battleCastSkillInfo);

            // A passive with no model or no proc configs plays no animation: the step waits for
            // the caster to stop attacking, applies its buff, clears the buff flag and requests
            // the next step.
            if (fightActionModel == null || fightActionModel.SkillProcConfs == null)
            {
                if (fightActionModel != null)
                {
                    bool isOutHeroActionComplete = true;
                    do
                    {
                        isOutHeroActionComplete = !fightActionModel.OutHeroAction.IsAttacking ? true : false;
                        yield return null;
                    } while (!isOutHeroActionComplete);

                    Trace("ParserStepData PASSIVE_SKILL isOutHeroActionComplete");

                    fightActionModel.OutHeroAction.CheckAddBuff(fightActionModel, true);
                    fightActionModel.OutHeroAction.IsAddBuffSuccess = false;

                    GetBattleNextAction(ParserData);
                }
                else
                {
                    Trace("ParserStepData PASSIVE_SKILL fightActionModel null");
                    GetBattleNextAction(ParserData);
                }
            }
            else
            {
 
                // Passive skills with procs skip the first out step and go straight to OutStepTwo
                // unless a unit is still attacking.
                InitFightCameraPath();
                ActionAnimation attackingAction = fightActionModel.GetAttackingAction();
                if (attackingAction != null)
                {
                    attackingAction.IsTriggered = false;
                    isNewRoundDataInit = true;
                }
                else
                {
                    OutStepTwo();
                }
            }
        }
        else if (roundStep == BattleActionType.CLICK_SKILL)
        {
            Trace("ParserStepData CLICK_SKILL");
            // Skill icons and combo are refreshed before the grid so the panel shows the values
            // from this step.
            UpdateRoleSkillIcon();
            UpdateAltogetherComboByRound();
            if (fightPanel != null)
            {
                fightPanel.UpdateSkillGrid(selfUniqueSkillList);
            }

            // In the guide fight with the hero skill ready and not yet used, auto casting is armed
            // for 3 seconds and the step waits until the skill has been clicked, by the player or
            // by AutoNextByGuide; both of those request the next step, so this branch does not.
            if (BattleAIManager.fubenID == Global.defaultGuideMap && fightPanel != null && fightPanel.IsHeroSkillReady() && !isClickedByGuide)
            {//新手引导模式AI自动使用超杀技
                isCanAutoNextByGuide = true;
                Main.Instance.StartCoroutine(AutoNextByGuide(3.0f));

                isPauseByGuide = false;
                do
                {
                    isPauseByGuide = !isClickedByGuide;
                    yield return null;
                } while (isPauseByGuide);
            }
            else
            {
                Trace("ParserStepData CLICK_SKILL GetBattleNextAction");
                GetBattleNextAction(ParserData);
            }

            // Runs after the guide wait, so the chakra gain lands once the skill has been cast.
            UpdateChakra();
        }
        else if (roundStep == BattleActionType.ROUND_CURE)
        {//回合结束
            Trace("ParserStepData ROUND_CURE");
            // Chakra for the round's end is added before the next step is requested.
            UpdateChakra();
            GetBattleNextAction(ParserData);
        }
        else if (roundStep == BattleActionType.BATTLE_END)
        {

            Trace("ParserStepData BATTLE_END");
            // isBattleEnd makes StartAttack a no-op, and BattleEnd only runs once both flags allow
            // it.
            isBattleEndComplete = false;
            isBattleEnd = true;

            float maxWaitTime = 0.0f;

            selector.enabled= false;
            if (fightPanel != null)
            {
                fightPanel.HideChangeCameraViewBtn();
            }
            // A win with the normal camera path waits 3.5 seconds, any other end waits 2.5
            // seconds, before BattleEnd runs.
            if (battleActionInfo.ResultInfo.WinnerID == HeroCampType.self && IsPlayingCameraNormalPath)
            {
                maxWaitTime = 3.5f;
            }
            else
            {
                maxWaitTime = 2.5f;
            }

            SetTimeout.Start(()=> {
                BattleEnd();
            }, maxWaitTime, true);


        }
        else if (roundStep == BattleActionType.PURSUE_SKILL)
        {
            Trace("ParserStepData PURSUE_SKILL");
            List<BattleCastSkillInfo> castSkillList = battleActionInfo.CastSkillList;
            // Adding several pursue skills may produce a chained next list, which holds the models
            // after the first.
            for (int i = 0; i < castSkillList.Count; i++)
            {
                BattleCastSkillInfo battleCastSkillInfo = castSkillList[i];
                AddFightActionModel(battleCastSkillInfo);
            }

            if (fightActionModelList.next != null)
            {
                //处理追打相机初始化
                fightActionModelList.next.SplitPurseOutForFightPosition2();

                // The chained list is either split for area skills or has its model levels reset
                // for single-target ones.
                if (fightActionModelList.next.IsNeedSplitSkill())
                {//AoE技能
                    fightActionModelList.next.SplitPursueSkill();
                }
                else
                {//普通技能
                    fightActionModelList.next.ResetFightActionModelLevel();
                }
            }

            InitFightCameraPath();
            // The first model of the current list decides whether to wait for a busy attacker or
            // start the out sequence at once.
            FightActionModel actionModel = fightActionModelList.GetFightModelList()[0];
            ActionAnimation attackingAction = actionModel.GetAttackingAction();
            if (attackingAction != null)
            {
                attackingAction.IsTriggered = false;
                isNewRoundDataInit = true;
            }
            else
            {
                OutStepOne();
            }
        }

        // Runs after whichever branch finished, including the waits inside it, so reward boxes
        // appear once the step is settled.
        CheckTriggerSurpriseBox();

    }

    private void UpdateChakra()
    {
        // Gain is worked out by the model list from the step data; the CurrentChakra setter clamps
        // the sum at 0.
        int addChakra = fightActionModelList.GetAddChakra(battleActionInfo);
        CurrentChakra += addChakra;
    }

    private void CheckTriggerSurpriseBox()
    {
        if (fightPanel != null)
        {
            // A reward type of 2 shows the box and its click prompt; type 1 with at least one
            // lucky reward hides the prompt and shows the rewards; other values change nothing.
            if (battleActionInfo.triggerRewardType == 2)
            {
                fightPanel.ShowSurpriseBox();
                fightPanel.ShowSurpriseClick();
            }
            else if (battleActionInfo.triggerRewardType == 1 && battleActionInfo.luckyRewardList.Count > 0)
            {
                fightPanel.ShowSurpriseClick(false);
                battleScene.UpdateSurpriseList(battleActionInfo.luckyRewardList);
                fightPanel.ShowSurpriseReward(battleActionInfo.luckyRewardList);
            }
        }
    }

    public void UpdateAltogetherComboByRound()
    {
        // The maximum is set before the current value so the panel compares against the new cap.
        if (battleActionInfo.battleAssistantComboInfo != null && fightPanel != null)
        {
            fightPanel.Max_altogetherCombo = battleActionInfo.battleAssistantComboInfo.maxAssistantCombo;
            fightPanel.AltogetherCombo = battleActionInfo.battleAssistantComboInfo.curAssistantCombo;
        }
    }

    private void CheckCancelSelect(FightActionModel fightActionModel)
    {
        battleScene.CheckCancelSelect(fightActionModel);
    }


    private IEnumerator ShowHetiPanel(float time, List<int> hetiHeroIdList)
    {
        // The hide listener is registered before the module opens so its closing is caught; the
        // fight UI and units stay hidden until then.
        yield return new WaitForSeconds(time); ModuleManager.AddEventListener("hide", onHideModule);
        ModuleManager.Show(ModuleEnum.UI_FIT_SKILL_PANEL, hetiHeroIdList,false,false,true);
        HideFightPanel();
        HideHeros();
    }

    private void onHideModule(BaseEvent be)
    {
        // Every module hide comes through here; only the combined-skill panel resumes the fight,
        // by unsubscribing first and then continuing with OutStepTwo.
        ModuleEvent mo = (ModuleEvent)be;
        if (mo.moduleType == ModuleEnum.UI_FIT_SKILL_PANEL)
        {
            ModuleManager.RemoveEventListener("hide", onHideModule);
            ShowFightPanel();
            OutStepTwo();
        }
    }

    /// <summary>
    /// 初始化战场中的镜头
    /// </summary>
    private void InitFightCameraPath()
    {
        // The camera uses the current model list to place the surrounding shots.
        updateCameraFieldOfView.InitCameraAppearView(fightActionModelList);
    }

    #endregion

    #region 战斗结算

    private bool isBattleEndComplete = false;//战斗结算完毕

    public void BattleEnd()
    {
        // Guarded so that BattleEnd runs once per battle, and only after a BATTLE_END step.
        if (!isBattleEndComplete && isBattleEnd)
        {
           

            isBattleEndComplete = true;
            if (updateCameraFieldOfView != null)
            {
                updateCameraFieldOfView.Restart();
            }
            // The speed type is restored next, so the end sequence runs at battle speed even if
            // the game was paused.
            cameraPath10.SendMessage("Stop");
            Resume();

            // HUDs are hidden for every unit while shadows stay, and pending big-skill effects are
            // removed.
            for (int i = 0; i < allActionList.Count; i++)
            {
                ActionAnimation action = allActionList[i];
                action.NameAndHp.HideHudWithoutShadow();
                action.HideBigSkillTipEffect();
            }

            // A win first plays the end story with the UI hidden; the camera path, win poses after
            // 1 second and the end panel after 3 seconds start in its callback.
            if (battleActionInfo.ResultInfo.WinnerID == HeroCampType.self)
            {
                startWithNoUI(false);
                TaskManager.Instance.executeStoryBegin(delegate ()
                {
                    cameraPath11.SendMessage("Stop");
                    cameraPath11.SendMessage("Play");
                    startWithNoUI(true);
                    Main.Instance.StartCoroutine(PlayWinAction(1.0f));
                    Main.Instance.StartCoroutine(ShowBattleEndPanel(3.0f));

                }, false);
            }
            else
            {
                // A loss or draw replays the end camera and shows the end panel after 3 seconds
                // without a story.
                cameraPath11.SendMessage("Stop");
                cameraPath11.SendMessage("Play");
          
                Main.Instance.StartCoroutine(ShowBattleEndPanel(3.0f));
            }
        }
    }

    private IEnumerator ShowBattleEndPanel(float time)
    {
        yield return new WaitForSeconds(time);
        // The surprise box is hidden before the scene's FightEnd takes over.
        if (fightPanel != null)
        {
            fightPanel.HideSurpriseBox();
        }
        HideFightPanel();
        if (battleScene != null)
        {
            battleScene.FightEnd();
        }
    }

    private IEnumerator PlayWinAction(float time)
    {
        yield return new WaitForSeconds(time);
        foreach (var action in allActionList)
        {
            // Destroyed units fail the Unity object checks and are skipped; only living units of
            // the winning camp play the win pose.
            if (action && action.gameObject && action.CampType == battleActionInfo.ResultInfo.WinnerID && action.IsDead == false)
            {
                action.Win();
            }
        }
    }
    #endregion
    #region 战斗模型构建

    private FightActionModel AddFightActionModel(BattleCastSkillInfo battleCastSkillInfo)
    {
        // The model list builds the model from the cast skill and the whole step info and may
        // chain further lists.
        return fightActionModelList.AddFightActionModel(battleCastSkillInfo, battleActionInfo);
    }
    #endregion

    #region 战斗入口

    public void StartFight()
    {
        // Must precede everything else: clearing isQuit lets ParserData accept replies, and
        // clearing isClear releases its wait.
        isQuit = false;
        isBattleEnd = false;
        isClear = false;
        isPlayedPursueGuide = BufferManager.GetBuffer(BufferEnum.IS_PlAYED_PURSUE);
        InitFight();
    }

    private Dictionary<BattleActionInfo, bool> battleActionInfoEndFlagMap;

    public BattleActionInfo battleActionInfo = null;

    private void InitFight()
    {
        Trace("InitFight");

        // Fresh per fight, together with the model list and unit list below.
        battleActionInfoEndFlagMap = new Dictionary<BattleActionInfo, bool>();

        fightActionModelList = new FightActionModelList();

        // The listener goes in before Show so a show event dispatched during Show is still caught.
        ModuleManager.AddEventListener("show", onFightPanelReady);
        ModuleManager.Show(ModuleEnum.UI_Fight);

        // The current scene is expected to be a BattleScene; its camera controller and selector
        // are taken from it.
        battleScene = SceneManager.Instance.Scene as BattleScene;

        updateCameraFieldOfView = battleScene.UpdateCameraFieldOfView;

        camera = Camera.main;

        selector = battleScene.Selector;

        allActionList = new List<ActionAnimation>();

        // Objects are found by exact name, and path 0 and path 12 must exist because their
        // animators are read right away.
        cameraPath = GameObject.Find("Camera Path0");

        cameraPath1 = GameObject.Find("Camera Path1");
        cameraPath2 = GameObject.Find("Camera Path2");

        cameraPath6 = GameObject.Find("Camera Path6");

        cameraPath8 = GameObject.Find("Camera Path8");

        cameraPath9 = GameObject.Find("Camera Path9");

        cameraPath10 = GameObject.Find("Camera Path10");

        cameraPath11 = GameObject.Find("Camera Path11");

        cameraPath12 = GameObject.Find("Camera Path12");

        cameraPathBezierAnimator = cameraPath.GetComponent<CameraPathBezierAnimator>();

        cameraPath12BezierAnimator = cameraPath12.GetComponent<CameraPathBezierAnimator>();

        skillCameraPathContainer = GameObject.FindGameObjectWithTag("SkillCameraPath");

    }

    private void onFightPanelReady(BaseEvent obj)
    {
        ModuleEvent moEvt = obj as ModuleEvent;
        // Other modules' show events are ignored; the listener is removed once the fight panel
        // arrives.
        if (moEvt.moduleType == ModuleEnum.UI_Fight)
        {
            Trace("onFightPanelReady");
            ModuleManager.RemoveEventListener("show", onFightPanelReady);
            fightPanel = ModuleManager.GetModuleByType(ModuleEnum.UI_Fight) as FightPanel;
            // Panel and units stay hidden until the opening step shows them.
            fightPanel.HideBy();
            HideHeros();
            // The first step goes to GetDataNoParser; all later requests use the ParserData
            // callback.
            GetBattleNextAction(GetDataNoParser);
        }
    }

    private void GetBattleNextAction(Action<BattleActionInfo> function)
    {
        // BattleAIManager calls back with the next step's info.
        BattleAIManager.GetBattleNextAction(function);
    }

    #endregion

    #region 战斗顺序

    public void ChangeCameraView()
    {
        updateCameraFieldOfView.ChangeCameraAppearView(fightActionModelList);
    }

    public Vector3 GetAppearLeft(int index)
    {
        return battleScene.GetAppearLeft(index);
    }

    public Vector3 GetOutLeft(int index)
    {
        return battleScene.GetOutLeft(index);
    }

    public Vector3 GetAppearRight(int index)
    {
        return battleScene.GetAppearRight(index);
    }

    public Vector3 GetOutRight(int index)
    {
        return battleScene.GetOutRight(index);
    }

    public IEnumerator AddHero(BattleHeroInfo battleHeroInfo, Action<ActionAnimation> loadCompleteAction, bool isCopy = false)
    {
        // Waits one frame before the scene starts loading, so the loads started by ComeInFirst
        // begin on the next frame.
        yield return null;
        battleScene.AddHero(battleHeroInfo, loadCompleteAction, isCopy);
    }

    public void AddHero(BattleHeroInfo battleHeroInfo, GameObject go, bool isCopy = false)
    {
        battleScene.AddHero(battleHeroInfo, go, isCopy);
    }

    public void AddHeroToList(ActionAnimation action)
    {
        allActionList.Add(action);
    }

    private IEnumerator RequestOutData(float wait)
    {
        // Counts scaled time, so pausing also delays the request.
        yield return new WaitForSeconds(wait);
        Trace("RequestOutData...");
        GetBattleNextAction(ParserData);
    }

    public void AutoEscapeByGuide()
    {
        // Only the default guide map auto-escapes; Quit(false) there skips both Escape and the
        // return to the city.
        if (BattleAIManager.fubenID == Global.defaultGuideMap)
        {
            isAutoEscapeByGuide = true;
            FightManager.Instance.Quit(false);
        }
    }

    private IEnumerator AutoNextByGuide(float time)
    {
        yield return new WaitForSeconds(time);
        Trace("AutoNextByGuide");
        // Acts only if the player has not cast yet: targets the first enemy, casts the main hero's
        // skill with a 1-based index, and requests the next step; the isClickedByGuide flag set
        // first stops ClickUniqueSkill from requesting a second time.
        if (!isClickedByGuide)
        {
            isClickedByGuide = true;
            ActionAnimation enemy = GetHeroActionList(HeroCampType.enemy)[0];
            SelectTarget(enemy.index, enemy.CampType);
            ClickUniqueSkill(mainHero.index + 1);
            Trace("AutoNextByGuide GetBattleNextAction");
            GetBattleNextAction(ParserData);
        }
    }

    /// <summary>
    /// 出场步骤一 隐藏全部其他人 根据出场类型 显示 出场 出战需要显示目标
    /// </summary>
    private IEnumerator OutStepOne(float time)
    {
        // Delayed entry used by Next after new-step data arrived.
        yield return new WaitForSeconds(time);
        OutStepOne();
    }

    private void OutStepOne()
    {
        Trace("OutStepOne");
        // Combined skills open their panel after 0.8 seconds and resume from onHideModule; lists
        // that skip this step go straight to OutStepTwo; all others play entrances after the
        // list's animation time.
        if (fightActionModelList.Type == SkillType.HETI_OUT)
        {
            FightActionModel fightActionModel = fightActionModelList.GetFightModelList()[0];
            SkillProcConf hetiSkillProcConf = fightActionModel.GetSkillProcConfBy();
            Main.Instance.StartCoroutine(ShowHetiPanel(0.8f, hetiSkillProcConf.hetiHeroIdList));
        }
        else if(fightActionModelList.IsSkipOutStepOne())
        {
            OutStepTwo();
        }
        else
        {
            Main.Instance.StartCoroutine(OutBy(fightActionModelList.AnimationTime));
        }
    }

    /// <summary>
    /// 隐藏所有单位
    /// </summary>
    private void HideHeros()
    {
        // Null-safe on the list, on destroyed units and on missing name bars.
        if (allActionList != null)
        {
            foreach (var action in allActionList)
            {
                if (action)
                {
                    if (action.gameObject)
                    {
                        action.Hide();
                    }
                    if (action.NameAndHp)
                    {
                        action.NameAndHp.HideHud();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 展示当前场景
    /// </summary>
    private void ShowHeros()
    {

        // Unlike HideHeros, this needs allActionList to be set.
        foreach (var action in allActionList)
        {
            if (action && action.gameObject)
            {
                if (action.NameAndHp != null)
                {
                    // After the battle ends only the shadow comes back, not the HUD.
                    if (!IsBattleEnd)
                    {
                        action.NameAndHp.ShowHud();
                    }
                    else
                    {
                        action.NameAndHp.ShowShadow();
                    }
                  
                }
                action.Show();
            }
        }
    }

    private IEnumerator OutBy(float time)
    {
        yield return new WaitForSeconds(time);
        NextOut();
    }

    private void NextOut()
    {//出场

        // Entrances play one model at a time: each waits for its out time through
        // OutActionComplete, which calls back here, e.g. out times of 1.0, 0.8 and 1.2 seconds
        // reach OutStepTwo about 3.5 seconds later with the final 0.5.
        FightActionModel beActionModel = fightActionModelList.GetNextOutActionModel();

        if (beActionModel == null)//所有主动方出场完毕
        {
            Main.Instance.StartCoroutine(OutStepTwo(0.5f));
        }
        else
        {
     

            ActionAnimation outHeroAction = beActionModel.OutHeroAction;
            // The second argument is true for every step except pursue.
            float time = outHeroAction.Out(beActionModel.BattleCastSkillInfo.PursueType, battleActionInfo.ActionType != BattleActionType.PURSUE_SKILL ? true : false);
            Main.Instance.StartCoroutine(OutActionComplete(time));
        }
    }

    /// <summary>
    /// 出场
    /// </summary>
    /// <returns></returns>
    private IEnumerator OutActionComplete(float time)
    {
        yield return new WaitForSeconds(time);

        if (battleActionInfo.ActionType == BattleActionType.PURSUE_SKILL)
        {
            // The first pursue of a player pauses for a guide dialogue and saves the flag before
            // the next entrance.
            if (!isPlayedPursueGuide)
            {
                startWithNoUI(false);
                TaskManager.Instance.ShowGuideDialogue(19998, true, delegate ()
                {
                    startWithNoUI(true);
                    isPlayedPursueGuide = true;
                    BufferManager.SetBuffer(BufferEnum.IS_PlAYED_PURSUE, isPlayedPursueGuide);
                    NextOut();
                });
            }
            else
            {
                NextOut();
            }
        }
        else
        {
            NextOut();
        }
    }

    private IEnumerator OutStepTwo(float time)
    {
        yield return new WaitForSeconds(time);
        OutStepTwo();
    }

    /// <summary>
    /// 播放入场动画
    /// </summary>
    private void OutStepTwo()
    {
        // Some lists hide every other unit before the attackers and targets are shown again below.
        if (fightActionModelList.IsNeedHideOther())
        {
            HideHeros();
        }

        UpdateRoleSkillIcon();

        List<FightActionModel> fightModelList = fightActionModelList.GetFightModelList();
        foreach (var fightActionModel in fightModelList)
        {
            fightActionModel.OutHeroAction.Show();
            fightActionModel.OutHeroAction.NameAndHp.ShowHud();
            ActionAnimation actionController = fightActionModel.OutHeroAction;
            // Each model needs at least one be-attack entry; the attacker faces the first target.
            actionController.TargetActionAnimation = fightActionModel.fightBeAttackModelList[0].enemyActionAnimation;


            // Model type 3 hides the HUD and waits at the second fight position; otherwise a unit
            // only waits at a position in a pursue that did not skip the first out step.
            if (fightActionModel.Type == 3)
            {
                fightActionModel.OutHeroAction.NameAndHp.HideHudWithoutShadow();
                actionController.WaitForStartAttack(fightActionModel.outForFightPosition2);
            }
            else
            {
                if (fightActionModelList.IsSkipOutStepOne() == false)
                {
                    if (fightActionModelList.IsPursue())
                    {
                        actionController.WaitForStartAttack(fightActionModel.outForFightPosition);
                    }
                }
            }



            foreach (FightBeAttackModel fightBeAttackModel in fightActionModel.fightBeAttackModelList)
            {
                // A unit that targets itself is left alone so it is not pointed at itself.
                if (fightBeAttackModel.enemyActionAnimation != actionController)
                {
                    fightBeAttackModel.enemyActionAnimation.TargetActionAnimation = actionController;
                    fightBeAttackModel.enemyActionAnimation.Show();
                    fightBeAttackModel.enemyActionAnimation.NameAndHp.ShowHud();
                    if (fightActionModelList.IsPursue())
                    {
                        fightBeAttackModel.enemyActionAnimation.WaitForStartAttack(fightActionModel.outBeAttackPosition);
                    }
                }
            }
        }


        // Pursue indices are set before the first model is fetched, so attack order follows them.
        fightActionModelList.SetFightActionModelPursueIndex();
        StartAttack(fightActionModelList.GetNextActionModel());

        // Pursue steps play their own camera path and hide the camera-view button; other steps
        // offer the button.
        if (fightActionModelList.IsPursue())
        {
            fightActionModelList.pursueFightPath.SendMessage("Stop");
            fightActionModelList.pursueFightPath.SendMessage("Play");
            if (fightPanel != null)
            {
                fightPanel.HideChangeCameraViewBtn();
            }
        }
        else
        {
            if (fightPanel != null)
            {
                fightPanel.ShowChangeCameraViewBtn();
            }
        }
    }
    /// <summary>
    /// 开始战斗
    /// </summary>
    private void StartAttack(FightActionModel fightActionModel)
    {
        // Nothing starts after the battle has ended or when the list has no model left.
        if (IsBattleEnd == false && fightActionModel != null)
        {
            ActionAnimation actionController = fightActionModel.OutHeroAction;
            // Clearing IsTriggered lets this unit call TriggerNext again during the new attack.
            actionController.IsTriggered = false;
            actionController.StartAttack(fightActionModel);
            if (updateCameraFieldOfView != null)
            {
                updateCameraFieldOfView.Restart();
            }

            // Normal-type models announce their name and sound only when the real skill is not
            // normal; unique or assistant skills show the big name with sound; other skills show
            // the name without sound.
            if (fightActionModel.Type == SkillType.NORMAL)
            {
                if (fightActionModel.RealSkillType != SkillType.NORMAL)
                {
                    if (fightPanel != null)
                    {
                        fightPanel.ShowSkillName(fightActionModel.SkillConf.Name);
                    }
                    SoundManager.Instance.Play(fightActionModel.skillProcConf.skillNameSound, false, 0, 0, null, false, false, PackageType.MAIN);
                }
            }
            else
            {
                if (fightActionModel.IsUniqueOrAssistantSkill())
                {
                    if (fightPanel != null)
                    {
                        fightPanel.ShowSkillName(fightActionModel.SkillConf.Name,true);
                    }
                    SoundManager.Instance.Play(fightActionModel.skillProcConf.skillNameSound, false, 0, 0, null, false, false, PackageType.MAIN);
                }
                else
                {
                    if (fightPanel != null)
                    {
                        fightPanel.ShowSkillName(fightActionModel.SkillConf.Name);
                    }
                }
            }
        }
    }

    #endregion
    #region 战斗接口

    public bool HasNextFightAction()
    {
        return fightActionModelList.HasNext();
    }

    public bool TriggerNext(ActionAnimation action)
    {
        Trace("TriggerNext");

        // Returns true when it moved on. More models start the next attacker; otherwise, for
        // normal, passive or type 4 skill configs, the unit is marked triggered and the chained
        // list is started or new data requested. Anything else returns false.
        if (action != null)
        {
            if (fightActionModelList.HasNext())
            {
                FightActionModel nextFightActionModel = fightActionModelList.GetNextActionModel();
                nextFightActionModel.OutHeroAction.StopAttack();
                StartAttack(nextFightActionModel);
                return true;
            }
            else if (action.fightActionModel.SkillConf.Type == SkillType.NORMAL || action.fightActionModel.SkillConf.Type == SkillType.PASSIVE || action.fightActionModel.SkillConf.Type == 4)
            {
                action.IsTriggered = true;
                if (fightActionModelList.next != null)
                {
                    fightActionModelList.Clear();
                    fightActionModelList = fightActionModelList.next;
                    OutStepOne();
                }
                else
                {
                    // Remembered so a following hurt-type cast step can reuse this unit if it is
                    // still attacking.
                    currentTriggerAction = action;
                    Trace("TriggerNext GetBattleNextAction");
                    GetBattleNextAction(ParserData);
                }
                return true;
            }
        }
        return false;
    }

    public void ActionComplete()
    {//跳过战斗结算条件

        // Force-ending also resumes time, so a paused fight can still be skipped.
        isForceEnd = true;
        FightManager.Instance.Resume();

        // The unit acting now stands in for the skip; with no current model only a failure popup
        // appears.
        if (fightActionModelList != null && fightActionModelList.currentActionModel != null)
        {
            playingActionWhenSkip = fightActionModelList.currentActionModel.OutHeroAction;
            ActionComplete(playingActionWhenSkip);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("跳过战斗失败"),1.5f);
        }
    }

    public void ClearTriggerAction(ActionAnimation action)
    {
        // Cleared only if the given unit is the one remembered.
        if (currentTriggerAction == action)
        {
            currentTriggerAction = null;
        }
    }

    private ActionAnimation currentAction = null;

    public void ActionComplete(ActionAnimation action)
    {//战斗结算条件

        currentAction = action;

        // Completion goes ahead only when new step data is waiting, there is no list, the list
        // says it can go on, or a skip forced it; otherwise the call does nothing and a later
        // unit's completion finishes the step.
        if (isNewRoundDataInit || fightActionModelList == null || fightActionModelList.IsCanNext() || isForceEnd)
        {
            action.EndSkillCameraPlay(isForceEnd);
            // With new step data waiting only this unit returns; otherwise every attacker and its
            // target return.
            if (isNewRoundDataInit)
            {
                action.In();
            }
            else
            {
                if (fightActionModelList != null)
                {
                    List<FightActionModel> fightModelList = fightActionModelList.GetFightModelList();
                    foreach (var fightActionModel in fightModelList)
                    {
                        fightActionModel.OutHeroAction.In();
                        fightActionModel.OutHeroAction.TargetActionAnimation.In();
                        // Combined-skill units are hidden, destroyed after 5 seconds and handed to
                        // the scene.
                        if (fightActionModel.Type == SkillType.HETI_OUT)
                        {
                            fightActionModel.OutHeroAction.Hide();
                            fightActionModel.OutHeroAction.NameAndHp.HideHud();
                            fightActionModel.OutHeroAction.DelayDestroyAll(5.0f);
                            battleScene.AddHetiAction(fightActionModel.OutHeroAction);
                            
                        }
                    }
                }              
            }

            ShowHeros();

            if (updateCameraFieldOfView != null)
            {
                // The camera is reset before playing its post-action move, which reads the model
                // list.
                updateCameraFieldOfView.Reset();
                updateCameraFieldOfView.PlayCameraWhenActionComplete(fightActionModelList);
            }

            Next();
        }
    }

    private void Next()
    {
        Trace("Next");
        // Checked first: in the guide fight a finished combined skill shows a dialogue whose
        // callback auto-escapes.
        if (BattleAIManager.fubenID == Global.defaultGuideMap && currentAction.fightActionModel.Type == SkillType.HETI_OUT)
        {//第二场遭遇战结束
            startWithNoUI(false);
            TaskManager.Instance.ShowGuideDialogue(19997, false, AutoEscapeByGuide);
        }
        else if (isNewRoundDataInit)
        {
            isNewRoundDataInit = false;
            // The 0.3 second delay re-enters OutStepOne with the models of the waiting step.
            Main.Instance.StartCoroutine(OutStepOne(0.3f));
        }
        else if (isForceEnd)
        {
            isForceEnd = false;
            // The next step is requested once the skipped unit's remaining play time has passed.
            float forceEndLeftTime = playingActionWhenSkip.PlayLeft();
            Main.Instance.StartCoroutine(RequestOutData(forceEndLeftTime));

        }
        else
        {
            // A chained list is emptied and replaced by its next one, whose out sequence starts;
            // without one, the next step is requested.
            if (fightActionModelList != null && fightActionModelList.next != null)
            {
                fightActionModelList.Clear();
                fightActionModelList = fightActionModelList.next;
                OutStepOne();
            }
            else
            {
                Trace("Next GetBattleNextAction");
                GetBattleNextAction(ParserData);
            }
        }
    }

    public GameObject GetHero(int index, int camp)
    {
        return battleScene.GetHero(index, camp);
    }

    public float GetNextActionTime()
    {
        // Needs a model list, so only valid between InitFight and Quit.
        return fightActionModelList.GetNextActionTime();
    }

    public int OperationType
    {
        get
        {
            return operationType;
        }
        set
        {

            operationType = value;
            // BattleAIManager is told whether auto mode is on and which success callback to use
            // for auto casts.
            BattleAIManager.SetAutoFight(operationType == (int)FightOperationType.auto, UseUniqueSkillSucess);
        }
    }

    public int ChangeFightOperationType()
    {
        if (operationType == (int)FightOperationType.auto)
        {
            OperationType = (int)FightOperationType.noneAuto;
        }
        else
        {
            OperationType = (int)FightOperationType.auto;
        }
        // The panel is refreshed from the stored value so the button shows the mode that was set.
        fightPanel.UpdateAutoFightButton(OperationType);

        return OperationType;
    }

    /// <summary>
    /// 0-based index of the last clicked caster, used by the success callback to find its unit.
    /// </summary>
    private int castSkillHeroIndex;

    /// <summary>
    /// 点击超杀技
    /// </summary>
    /// <param name="selectIndex">选择的角色索引 从1开始 因为保留了绝杀技索引</param>
    public void ClickUniqueSkill(int selectIndex)
    {
        // selectIndex starts at 1 because index 0 is kept for another skill, e.g. 3 stores caster
        // index 2.
        castSkillHeroIndex = selectIndex - 1;
        BattleAIManager.ClickUniqueSkill(HeroCampType.self, selectIndex, GetSelectedHeroIndex(), UseUniqueSkillSucess);

        if (BattleAIManager.fubenID == Global.defaultGuideMap)
        {
            // In the guide fight a click after auto casting is armed requests the next step itself
            // and blocks AutoNextByGuide.
            if (!isClickedByGuide && isCanAutoNextByGuide)
            {
                GetBattleNextAction(ParserData);
                isClickedByGuide = true;
            }
        }

        // A manual click switches auto play off and refreshes its button.
        if (operationType == (int)FightOperationType.auto)
        {
            OperationType = (int)FightOperationType.noneAuto;
            fightPanel.UpdateAutoFightButton(OperationType);
        }
    }

    private void UseUniqueSkillSucess(int useChakra)
    {
        // useChakra is added as given, so its sign comes from BattleAIManager; the clamp in
        // CurrentChakra still applies.
        CurrentChakra += useChakra;
        CurrentWaitAddChakra = CurrentChakra;

        BattleTeamUniqueSkillInfo battleTeamUniqueSkillInfo = BattleAIManager.GetTeamUnqueSkillInfo(HeroCampType.self);
        if (battleTeamUniqueSkillInfo != null)
        {
            SelfUniqueSkillList = battleTeamUniqueSkillInfo.UniqueSkillList;
            fightPanel.UpdateSkillGrid(selfUniqueSkillList);
            UpdateRoleSkillIcon(SelfUniqueSkillList);
        }
        //处理技能返回使用失败
        battleActionInfo.Chakra_1 += useChakra;
    }

    private void UseUniqueSkillSucess(BattleTeamUniqueSkillInfo battleTeamUniqueSkillInfo)
    {
        if (battleScene != null)
        {
            ActionAnimation action = GetAction(castSkillHeroIndex, HeroCampType.self);
            if (action != null && action.IsCastSkillUseChakra())
            {
                // Only a caster whose skill uses chakra lowers the display, e.g. 5 minus 2 leaves
                // 3, while the step data's Chakra_1 is lowered in every case.
                CurrentChakra -= battleTeamUniqueSkillInfo.ClickUseChakra;
                CurrentWaitAddChakra = CurrentChakra;
            }
            SelfUniqueSkillList = battleTeamUniqueSkillInfo.UniqueSkillList;
            fightPanel.UpdateSkillGrid(selfUniqueSkillList);
            UpdateRoleSkillIcon(SelfUniqueSkillList);
            battleActionInfo.Chakra_1 -= battleTeamUniqueSkillInfo.ClickUseChakra;
        }
    }

    /// <summary>
    /// 更新技能状态
    /// </summary>
    public void UpdateUniqueSkillView()
    {
        // Skipped when the current step has no team skill info.
        if (FightManager.Instance.battleActionInfo.TeamUnigueSkillInfo != null)
        {
            BattleTeamUniqueSkillInfo battleTeamUniqueSkillInfo = BattleAIManager.GetTeamUnqueSkillInfo(HeroCampType.self);
            if (battleTeamUniqueSkillInfo != null)
            {
                SelfUniqueSkillList = battleTeamUniqueSkillInfo.UniqueSkillList;
                fightPanel.UpdateSkillGrid(selfUniqueSkillList);
                UpdateRoleSkillIcon(SelfUniqueSkillList);
            }
        }
    }

    public void ClickHetiSkill(bool isAuto = false)
    {
        BattleAIManager.ClickAssitantSkill(HeroCampType.self, GetSelectedHeroIndex(), delegate (BattleAssistantComboInfo battleAssistantComboInfo)
        {
            // On success the panel combo drops by the reinforcement skill's combo cost, if that
            // skill is configured.
            if (battleAssistantComboInfo.IsCastSuccess)
            {
                if (ConfigManager.Instance.skillMap.ContainsKey(HeroManager.ReinforcementSkillID))
                {
                    SkillConf skillConf = ConfigManager.Instance.skillMap[HeroManager.ReinforcementSkillID];
                    fightPanel.AltogetherCombo -= skillConf.CostCombo;
                    fightPanel.UseHetiSkillSucess();
                }
            }
            else
            {
                // Failure shows the one-use message only for manual casts and hides any tips
                // guide.
                if (isAuto == false)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("绝杀技单场战斗只能释放一次"), 1.5f);
                }

                if (fightPanel != null && fightPanel.IsShowTipsGuide)
                {
                    GuideManager.Instance.HideTipsGuide();
                }
            }
        });
    }

    /// <summary>
    /// 选择战斗目标
    /// </summary>
    /// <param name="selectIndex"></param>
    public void SelectTarget(int selectIndex, int camp)
    {
        if (battleScene != null)
        {
            // Ignored when no battle scene is loaded.
            battleScene.SelectTarget(selectIndex, camp);
        }
    }


    public void ShowBossSyncHp(int hp)
    {
        if (isQuit == false)
        {
            ActionAnimation action = battleScene.GetBoss();
            if (action != null)
            {
                // Damage is the boss's last known HP minus the synced HP, floored at 0, e.g. 1000
                // and 750 give 250, while 1000 and 1200 give 0.
                int demageHp = fightActionModelList.bossHp - hp;
                demageHp = demageHp <= 0 ? 0 : demageHp;

                action.BeAttackByOtherPlayer(demageHp);
            }
        }
    }

    public void HideFightGrid()
    {
        battleScene.HideFightGrid();
    }

    public void ShowFightGrid()
    {
        battleScene.ShowFightGrid();
    }

    /// <summary>
    /// 获取选中目标角色
    /// </summary>
    private int GetSelectedHeroIndex()
    {
        return battleScene.GetSelectedHeroIndex();
    }

    public void UpdateBloodBar()
    {
        // Uses Unity's null check, so a destroyed scene is skipped too.
        if (battleScene) {
            battleScene.UpdateBloodBar();
        }
    }

    public void AddCombo(int addHit)
    {
        // Hits are added only while the step's total combo is above what the panel shows.
        if (battleActionInfo.AltogetherCombo > fightPanel.AltogetherCombo)
        {
            fightPanel.AddHit(addHit);
        }
    }

    public void UpdateGridStatus(int index, int camp, bool isDead)
    {
        if (fightPanel != null)
        {
            fightPanel.UpdateGridStatus(index, camp, isDead);
        }
    }

    public void UpdateRoleSkillIcon()
    {
        // Each team's icons are refreshed only when BattleAIManager has info for it.
        BattleTeamUniqueSkillInfo battleTeamUniqueSkillInfo = BattleAIManager.GetTeamUnqueSkillInfo(HeroCampType.self);

        if (battleTeamUniqueSkillInfo != null)
        {
            SelfUniqueSkillList = battleTeamUniqueSkillInfo.UniqueSkillList;
            UpdateRoleSkillIcon(SelfUniqueSkillList);
        }
        battleTeamUniqueSkillInfo = BattleAIManager.GetTeamUnqueSkillInfo(HeroCampType.enemy);
        if (battleTeamUniqueSkillInfo != null)
        {
            EnemyUniqueSkillList = battleTeamUniqueSkillInfo.UniqueSkillList;
            UpdateRoleSkillIcon(EnemyUniqueSkillList);
        }
    }

    private void UpdateRoleSkillIcon(List<BattleUniqueSkillInfo> uniqueSkillList)
    {
        battleScene.UpdateRoleSkillIcon(uniqueSkillList);
    }

    private void UpdateBuffList(List<BattleBuffSyncInfo> buffSyncList)
    {
        battleScene.UpdateBuffList(buffSyncList);
    }

    private void UpdateBuffList(List<BattleBuffAttackInfo> buffAttackList)
    {
        battleScene.UpdateBuffList(buffAttackList);
    }

    private void UpdateBuffList(List<BattleHeroSimpleInfo> battleHeroSimpleInfoList)
    {
        battleScene.UpdateBuffList(battleHeroSimpleInfoList);
    }

    private void UpdateRebornHeroSyncList(List<BattleRebornHeroInfo> rebornHeroSyncList)
    {
        battleScene.UpdateRebornHeroSyncList(rebornHeroSyncList);
    }

    public bool IsBattleEndBy()
    {
        return battleScene.IsBattleEndBy();
    }

    public void EnabledCloseButton()
    {
        fightPanel.EnabledCloseButton();
    }

    public List<ActionAnimation> GetHeroActionList(int camp)
    {
        return battleScene.GetHeroActionList(camp);
    }


    public void RemoveAction(ActionAnimation action)
    {
        battleScene.RemoveAction(action);
    }


    public void HideSceneStatic()
    {
        battleScene.HideSceneStatic();
    }

    public void ShowSceneStatic()
    {
        battleScene.ShowSceneStatic();
    }


    public bool IsPVP()
    {
        // False whenever no step is loaded.
        return battleActionInfo != null && BattleEnemy.IsPVP(battleActionInfo.EnemyType);
    }
    /// <summary>
    /// 是否跳过绝杀技
    /// </summary>
    /// <returns></returns>
    public bool IsSkipSkill()
    {
        // Skipped when the player chose to or runs low quality, but never in PVP, e.g. low quality
        // in PVP still plays the skill.
        bool isSetSkip = SettingManager.Instance.IsSkipBiShaSkill;
        bool isLowQuality = SettingManager.Instance.GameQuality == GameQualityType.LOW;
        return ((isSetSkip || isLowQuality) && !IsPVP());
    }

    /// <summary>
    /// Static, so listeners survive Quit and across fights until their owners remove them.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();//事件派发器

    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }

    #endregion

    #region 战斗其他

    /// <summary>
    /// 检查下一个追打出场者是否和当前正在进行的战斗为同一英雄(用于缩放镜头)
    /// </summary>
    /// <returns></returns>
    public bool CheckNextPurseIsRepeat()
    {
        // False when no model list exists.
        return fightActionModelList != null && fightActionModelList.CheckNextPurseIsRepeat();
    }

    /// <summary>
    /// 是否全部英雄战斗结束
    /// </summary>
    /// <returns></returns>
    public bool IsAllAttackComplete()
    {
        // False without a unit list, while any unit is still attacking (null entries skipped), or
        // while a skill camera plays.
        if (allActionList == null)
        {
            return false;
        }
        for (int i = 0; i < allActionList.Count; i++)
        {
            ActionAnimation action = allActionList[i];
            if (action != null && action.IsAttacking)
            {
                return false;
            }
        }
        if (IsSkillCameraPlaying)
        {
            return false;
        }
        return true;
    }

    public bool IsAllBeAttackComplete()
    {
        // An empty list counts as complete.
        for (int i = 0; i < allActionList.Count; i++)
        {
            ActionAnimation action = allActionList[i];
            if (action.isBeAttackComplete == false)
            {
                return false;
            }
        }
        return true;
    }

    public bool IsAllDead(int camp)
    {
        for (int i = 0; i < allActionList.Count; i++)
        {
            ActionAnimation action = allActionList[i];
            // True when no living unit of that camp is found, which includes a camp with no units.
            if (action.campType == camp && !action.IsDead)
            {
                return false;
            }
        }
        return true;
    }

    public bool ClickSurpriseBox()
    {
        // A null result means the box was not granted; otherwise the wave total grows and the
        // panel shows the new waves and coins.
        BattleTriggerRewardModel battleTriggerRewardModel = BattleAIManager.ClickTriggerRewardItem();
        if(battleTriggerRewardModel != null)
        {
            isAddMonsterSurpriseBox = true;
            battleActionInfo.TotalWave = battleTriggerRewardModel.totalWave;
            fightPanel.UpdateWave(battleActionInfo.CurWave, battleActionInfo.TotalWave);
            fightPanel.ShowSurpriseReward(battleTriggerRewardModel.coinNum);
            return true;
        }
        return false;
    }

    public void ClickSurpriseReward(int index,int itemType,int itemNum)
    {
        // The reward is sent before the panel update and the check for whether all boxes are used.
        BattleAIManager.SendTriggerReward(index);
        fightPanel.UpdateSurpriseRewardStatus(itemType, itemNum);
        CheckAllSurpriseRewardTriggered();
    }

    /// <summary>
    /// 检查是否全部惊喜箱子已经触发
    /// </summary>
    public void CheckAllSurpriseRewardTriggered()
    {
        // The prompt and rewards are hidden once no enemy still shows a surprise marker, which
        // includes having no enemies.
        bool isAllTriggered = true;
        for (int i = 0; i < allActionList.Count; i++)
        {
            ActionAnimation action = allActionList[i];
            if (action.CampType == HeroCampType.enemy)
            {
                if (action.NameAndHp.IsSurpriseShow)
                {
                    isAllTriggered = false;
                }
            }
        }

        if (isAllTriggered)
        {
            fightPanel.HideSurpriseClick();
            fightPanel.TryHideSurpriseReward();
        }
    }

    public ActionAnimation GetAction(int index, int type)
    {
        return BattleScene.GetAction(index,type);
    }

    public bool IsLastWave
    {
        // False without step data; e.g. wave 3 of 3 is the last, but after a surprise box raises
        // the total to 4 it is not.
        get { return battleActionInfo != null && battleActionInfo.CurWave >= battleActionInfo.TotalWave ? true : false; }
    }
    #endregion
}
