/*
 * Drives one map building: it builds the building's scene object from its MapObjectInfo, checks
 * hero distance to fire entry and exit interactions, and handles each configured type's behavior,
 * such as chests, dungeon coins, collect tasks, the money tree and the banquet area. The Info
 * setter caches the BuildConf and starts setup. InitMapGameObject then places the object and turns
 * on per-type listeners and distance checks. Update throttles the distance test, moves floating
 * pops above the building and refreshes the money tree or banquet views. Server replies and
 * manager events feed repeating timers that write countdown text into those pops. Destroy and
 * DontDestroyAndClear undo the listeners and timers.
 */
using UnityEngine;
using System.Collections;
using ProtoBuf;
using ProtoMsg;
using System;
using System.Collections.Generic;

public class Build : BaseMapObject
{
    public static string TAG = "Build";
    /// <summary>
    /// Number of Update calls between money tree reminder dialogs; the counter must exceed it, so
    /// the dialog fires on the 901st call.
    /// </summary>
    private const int moneyTreeTipTotalFrame = 900;

    private BuildConf buildConf = null;

    public bool IsCanClick { get { return isCanClick; } set { isCanClick = value; } }

    public bool IsPlayerInMoneyTreeRange { get { return isPlayerInMoneyTreeRange; } set { isPlayerInMoneyTreeRange = value; } }

    public BuildConf BuildConf { get { return buildConf; } set { buildConf = value; } }

    public bool IsAlreadyOpen { get { return isAlreadyOpen; } set { isAlreadyOpen = value; } }

    /// <summary>
    /// The distance test runs only every maxFrame calls: with maxFrame 10 it runs on the 10th,
    /// 20th, … call. The in/out flags make entry and exit fire once each. RealInteractive clears
    /// the "in" flag and sets the "out" flag, and OutOfInteractive does the reverse, so standing
    /// inside range does not re-trigger every check.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        ++currentFrame;
        if (currentFrame >= maxFrame)
        {
            currentFrame = 0;
            if (isNeedCheckInteractiveByUpdate)
            {
                if (hero != null && hero.GameObject != null && buildConf != null)
                {
                    float dis = Vector3.Distance(hero.GameObject.transform.position, Info.position);
                    if (dis <= Default_interactive_dis && isCanInteractiveInByUpdate)
                    {
                        RealInteractive();
                    }else if (dis > Default_interactive_dis && isCanInteractiveOutByUpdate)
                    {
                        OutOfInteractive();
                    }
                }
            }
        }

        // The pops are screen-space UI, so they are moved every frame to follow the building's
        // head point. Each sits at its own height so they do not overlap.
        if (buildConf != null && hero != null && hero.GameObject != null)
        {
            if (countDownTreePop != null)
            {
                countDownTreePop.transform.position = WorldToScreenPosition(HeadMuzzleTransform.position + new Vector3(0f, 9f, 0f));
            }
            if (rewardPop != null)
            {
                rewardPop.transform.position = WorldToScreenPosition(HeadMuzzleTransform.position + new Vector3(0f, 7.5f, 0f));
            }
            if (randomDialogPop1 != null)
            {
                randomDialogPop1.transform.position = WorldToScreenPosition(HeadMuzzleTransform.position + new Vector3(5f, 12f, 10f));
            }
            if (buildConf.type == 6)
            {
                UpdateMoneyTreeView();
            }else if (buildConf.type == 7)
            {
                UpdateDrinkView();
            }
        }
    }

    /// <summary>
    /// Called each frame for type 7 buildings. The isUpdateDrinkViewInterval flag keeps the
    /// one-second repeating refresh from being started again every frame while the hero stays in
    /// the area. Both pops are created before the interval starts, and UpdateDrinkViewInterval
    /// relies on that.
    /// </summary>
    private void UpdateDrinkView()
    {
        if (DrinkActivityManager.Instance.IsInDrinkArea) {
            if (rewardPop == null) {
                rewardPop = MoneyTreePop.GetMoneyTreePop();
            }
            if (countDownTreePop == null) {
                countDownTreePop = MoneyTreePop.GetMoneyTreePop();
            }
            if (!isUpdateDrinkViewInterval) {
                isUpdateDrinkViewInterval = true;
                SetInterval.Start(UpdateDrinkViewInterval, 1.0f, true);
            }
        } else {
            if (countDownTreePop != null) {
                countDownTreePop.DelayHide();
            }
            if (rewardPop != null) {
                rewardPop.DelayHide();
            }
            isUpdateDrinkViewInterval = false;
            SetInterval.Clear(UpdateDrinkViewInterval);
        }
    }

    /// <summary>
    /// Writes the stamina gained so far and the remaining time from DrinkActivityManager into the
    /// two pops once per second.
    /// </summary>
    void UpdateDrinkViewInterval () {
        rewardPop.SetSimpleContent(LanguageXml.GetLanguage("[ffd200]累计获得体力[-] ") + DrinkActivityManager.Instance.CurrentPhyPower);
        countDownTreePop.SetSimpleContent(LanguageXml.GetLanguage("[0bea00]剩余时间[-]") + CommonUtil.GetCoolingTime((uint)DrinkActivityManager.Instance.LeftContinueTime));
    }

    /// <summary>
    /// Runs each frame for type 6 buildings. The reward pop shows only while the hero carries the
    /// money tree aura. The countdown pop's content comes from the server request made in
    /// showMoneyTreeCountDownTime and the interval timers. The reminder dialog repeats while joins
    /// remain and the player has not given up.
    /// </summary>
    void UpdateMoneyTreeView()
    {
        if (hero.Info.AuraFlagType == ProtoMsg.AuraFlagType.Aura_Money_Tree)
        {
            if (rewardPop == null)
            {
                rewardPop = MoneyTreePop.GetMoneyTreePop();
            }
            if (MoneyTreeManager.Instance.stAckAddGoldOnMoney != null)
            {
                rewardPop.SetSimpleContent(LanguageXml.GetLanguage("[ffd200]累积获得铜币[-] ") + MoneyTreeManager.Instance.stAckAddGoldOnMoney.cur_gold);
            }
        }else
        {
            if (rewardPop != null)
            {
                rewardPop.DelayHide();
            }
        }
        if (MoneyTreeManager.Instance.IsJoinMoneyTreeActive && !MoneyTreeManager.Instance.AlreadyGiveUp)
        {
            showMoneyTreeCountDownTime();
        }else
        {
            if (countDownTreePop != null) {
                countDownTreePop.DelayHide();
            }
        }
        if (MoneyTreeManager.Instance.leftNum > 0 && !MoneyTreeManager.Instance.AlreadyGiveUp)
        {
            // This frame counter only advances while the reminder condition holds, and it is reset
            // to zero each time the dialog is shown or refreshed.
            ++currentMoneyTreeFrame;
            if (currentMoneyTreeFrame > moneyTreeTipTotalFrame)
            {
                currentMoneyTreeFrame = 0;
                if (randomDialogPop1 == null)
                {
                    // The dialog pop arrives through a callback. Destroy sets id to 0, so if the
                    // building was destroyed before the callback runs, the pop is hidden and
                    // dropped instead of being kept.
                    RandomDialogPop.GetRandomDialogPop((RandomDialogPop rdp) => {
                        if (id == 0) {
                            if (rdp != null) {
                                rdp.DelayHide();
                            }
                            randomDialogPop1 = null;
                        } else {
                            randomDialogPop1 = rdp;
                            randomDialogPop1.SetContent(LanguageXml.GetLanguage("集齐人数可领元宝，赶快发语音召集大家"), 5.0f, 15.0f);
                            SetTimeout.Start(randomDialogPop1.DelayHide, 5.0f);
                        }
                    }) ;
                }else
                {
                    randomDialogPop1.SetContent(LanguageXml.GetLanguage("集齐人数可领元宝，赶快发语音召集大家"), 5.0f, 15.0f);
                }
            }
        }else
        {
            if (randomDialogPop1 != null)
            {
                randomDialogPop1.DelayHide();
            }
        }
    }

    /// <summary>
    /// Set on the first request and never cleared in this class, so panel info is requested at most
    /// once per Build instance.
    /// </summary>
    private bool isApplyMoneyTreeInfo = false;
    void showMoneyTreeCountDownTime()
    {
        if (!isApplyMoneyTreeInfo)
        {
            isApplyMoneyTreeInfo = true;
            MoneyTreeManager.Instance.applyMoneyTreePanelInfo();
        }
    }

    /// <summary>
    /// Also called with null during setup so an already-full tree shows its state at once. When the
    /// full-tree cooldown is positive, it adds the activation effect and swaps the waiting
    /// countdown timer for the active countdown timer.
    /// </summary>
    void onActiveTreeInfo(BaseEvent obj)
    {
        if (MoneyTreeManager.Instance.stAckMoneyTreeFull_SC!= null && MoneyTreeManager.Instance.stAckMoneyTreeFull_SC.leftcd > 0)
        {
            InitEffect(1000383, -1f, HeadMuzzleTransform.position + new Vector3(-0.8f, 0f, 0f), Quaternion.identity, GameObject.layer, GameObject.transform);
            SetInterval.Clear(updateWaitTime);
            SetInterval.Start(updateActiveTime, 1);
        }
    }

    /// <summary>
    /// One-second tick that counts down leftcd held on the manager's reply object. When leftcd
    /// reaches zero it hides the pop and clears its own interval.
    /// </summary>
    void updateActiveTime()
    {
        if (MoneyTreeManager.Instance.stAckMoneyTreeFull_SC!= null && MoneyTreeManager.Instance.stAckMoneyTreeFull_SC.leftcd > 0)
        {
            MoneyTreeManager.Instance.stAckMoneyTreeFull_SC.leftcd -= 1;
            uint num = 0;
            if (MoneyTreeManager.Instance.stAckMTAttendNum!= null)
            {
                num = MoneyTreeManager.Instance.stAckMTAttendNum.attendNum;
            }else
            {
                num = MoneyTreeManager.Instance.stAckMoneyTreeFull_SC.num;
            }
            if (countDownTreePop == null)
            {
                countDownTreePop = MoneyTreePop.GetMoneyTreePop();
            }
            countDownTreePop.SetSimpleContent(LanguageXml.GetLanguage("[0bea00]剩余时间[-]") + CommonUtil.GetCoolingTime(MoneyTreeManager.Instance.stAckMoneyTreeFull_SC.leftcd) + LanguageXml.GetLanguage(" [0bea00]已激活 "));
        }else
        {
            if (countDownTreePop != null)
            {
                countDownTreePop.DelayHide();
            }
            SetInterval.Clear(updateActiveTime);
        }
    }

    /// <summary>
    /// Handles the panel-info reply. The extra second added before the interval starts is taken off
    /// by the first updateWaitTime tick, so the first displayed value matches the server's leftcd.
    /// </summary>
    void onMoneyTreeInfo(BaseEvent evt)
    {
        if (MoneyTreeManager.Instance.stAckShakeMoneyInfo.leftcd > 0)
        {
            if (countDownTreePop == null)
            {
                countDownTreePop = MoneyTreePop.GetMoneyTreePop();
            }
            MoneyTreeManager.Instance.stAckShakeMoneyInfo.leftcd += 1;
            SetInterval.Start(updateWaitTime, 1);
        }
    }

    /// <summary>
    /// Counts down the waiting period and shows how many more players are needed. The count is
    /// totalNum minus the live attendance count if one has arrived, otherwise minus the count from
    /// the panel info. Example: totalNum 10 and attendNum 7 show 3. Zero or fewer shows the
    /// activated text instead.
    /// </summary>
    void updateWaitTime()
    {
        if (MoneyTreeManager.Instance.stAckShakeMoneyInfo.leftcd > 0)
        {
            MoneyTreeManager.Instance.stAckShakeMoneyInfo.leftcd -= 1;
            int num = (int)MoneyTreeManager.Instance.stAckShakeMoneyInfo.totalNum;
            if (MoneyTreeManager.Instance.stAckMTAttendNum != null)
            {
                num -= (int)MoneyTreeManager.Instance.stAckMTAttendNum.attendNum;
            }else
            {
                num -= (int)MoneyTreeManager.Instance.stAckShakeMoneyInfo.num;
            }
            if (num > 0)
            {
                if(countDownTreePop != null)
                {
                    countDownTreePop.SetSimpleContent(LanguageXml.GetLanguage("[0bea00]剩余时间[-]") + CommonUtil.GetCoolingTime(MoneyTreeManager.Instance.stAckShakeMoneyInfo.leftcd) + LanguageXml.GetLanguage(" [0bea00]还差[-] ") + num.ToString() + LanguageXml.GetLanguage(" [0bea00]人可激活[-] "));
                }
            }else
            {
                if(countDownTreePop != null)
                {
                    countDownTreePop.SetSimpleContent(LanguageXml.GetLanguage("[0bea00]剩余时间[-]") + CommonUtil.GetCoolingTime(MoneyTreeManager.Instance.stAckShakeMoneyInfo.leftcd) + LanguageXml.GetLanguage(" [0bea00]已激活 "));
                }
            }
        }else
        {
            // The waiting period is over, so activation events are no longer handled. Then the pop
            // is hidden and this timer is stopped.
            MoneyTreeManager.RemoveEventListener("MoneyTree_Active", onActiveTreeInfo);
            countDownTreePop.DelayHide();
            SetInterval.Clear(updateWaitTime);
        }
    }

    /// <summary>
    /// Moves the hero back inside the tree's range on the side they were standing. The yaw of the
    /// building-to-hero vector gives the direction, and sin/cos of it give x and z offsets at
    /// Default_interactive_dis minus 5. Example: a hero due east gives yaw 90°, so the whole
    /// distance goes to x and none to z.
    /// </summary>
    void onCancelLeaveMoneyTree()
    {
        MoneyTreeManager.Instance.IsShowLeaveTips = false;
        if (mapObject != null)
        {
            Vector3 v = hero.Transform.position - Transform.position;
            // The height difference is flattened so the look rotation stays horizontal and only
            // the yaw is used.
            v.y = 0f;
            Quaternion r = Quaternion.LookRotation(v, Vector3.up);

            float dis = Default_interactive_dis - 5f;
            float dis_x, dis_z, agl;
            agl = r.eulerAngles.y * Mathf.Deg2Rad;
            dis_x = Mathf.Sin(agl) * dis;
            dis_z = Mathf.Cos(agl) * dis;

            Vector3 v2 = new Vector3(Transform.position.x + dis_x, Transform.position.y , Transform.position.z + dis_z);
            hero.TransferToPositon(v2, 150);
        }
    }

    /************************************* 成员变量 *************************************/
    private int continueTime = 0;
    private bool isStatic = false;
    private int id = 0; // 地图场景建筑物ID
    private Hero hero = null;
    /// <summary>
    /// When false, Update skips the distance test entirely. It is turned on per building type in
    /// InitMapGameObject and onCheckInteractive.
    /// </summary>
    private bool isNeedCheckInteractiveByUpdate = false;
    private bool isCanInteractiveInByUpdate = true;
    private bool isCanClick = true;

    /// <summary>
    /// Update calls between distance checks.
    /// </summary>
    private int maxFrame = 10;
    private int currentFrame = 0;
    private bool isAlreadyOpen = false;

    // 摇钱树
    private int currentMoneyTreeFrame = 0;
    private RandomDialogPop randomDialogPop1 = null;
    private MoneyTreePop countDownTreePop = null;
    private MoneyTreePop rewardPop = null;
    private bool isPlayerInMoneyTreeRange = false;

    public bool IsStatic { get { return isStatic; } set { isStatic = value; } }

    /// <summary>
    /// OutOfInteractive(true) runs before id is cleared, so a money tree leave request and the
    /// banquet flag reset happen even when the player never walked out. Resetting id to 0 is what
    /// the pending RandomDialogPop callback checks. The listeners and the three interval timers are
    /// removed so no callback touches this destroyed building.
    /// </summary>
    public override void Destroy()
    {
        if (hideByContinueTimeRoutine != null)
        {
            Main.Instance.StopCoroutine(hideByContinueTimeRoutine);
        }
        if (null != buildConf)
        {
            OutOfInteractive(true);
        }
        id = 0;
        base.Destroy();
        if (randomDialogPop1 != null)
        {
            randomDialogPop1.DelayHide();
            SetTimeout.Clear(randomDialogPop1.DelayHide);
        }
        if (countDownTreePop != null)
        {
            countDownTreePop.Destroy();
        }
        if (rewardPop != null)
        {
            rewardPop.Destroy();
        }
        Main.CancelRunInUpdate(this.Update);
        ProtoManager.RemoveMsgListener<stAckOpenTrapBox_SC>(onOpenBaoXiang);
        SettingManager.RemoveEventListener("updateGameQuality", onCheckHideBuild);
        MoneyTreeManager.RemoveEventListener("MoneyTree_PanelInfo", onMoneyTreeInfo);
        MoneyTreeManager.RemoveEventListener("MoneyTree_Active", onActiveTreeInfo);
        if(PlayerManager.Instance.HeroModel != null)
        {
            PlayerManager.Instance.HeroModel.RemoveEventListener("updateTeam", onCheckInteractive);
        }
        isNeedCheckInteractiveByUpdate = false;
        isCanInteractiveInByUpdate = true;
        SetInterval.Clear(UpdateDrinkViewInterval);
        SetInterval.Clear(updateActiveTime);
        SetInterval.Clear(updateWaitTime);
        isUpdateDrinkViewInterval = false;
    }
    /// <summary>
    /// 不删除引用清除等待，重用
    /// </summary>
    public void DontDestroyAndClear()
    {
        if (null != buildConf)
        {
            OutOfInteractive(true);
        }
        Main.CancelRunInUpdate(this.Update);
        SettingManager.RemoveEventListener("updateGameQuality", onCheckHideBuild);
        MoneyTreeManager.RemoveEventListener("MoneyTree_PanelInfo", onMoneyTreeInfo);
        MoneyTreeManager.RemoveEventListener("MoneyTree_Active", onActiveTreeInfo);
        if (PlayerManager.Instance.HeroModel != null) {
            PlayerManager.Instance.HeroModel.RemoveEventListener("updateTeam", onCheckInteractive);
        }

        GameObject.DontDestroyOnLoad(mapObject);
        _mapObjectInfo = null;
        continueTime = 0;
        nameContainer = null;
        shadow = null;
        capsuleCollider = null;
        uiCamera = null;
        isNeedCheckInteractiveByUpdate = false;
        isCanInteractiveInByUpdate = true;
        if (null != effectList)
        {
            effectList.Clear();
            effectList = null;
        }
        SetInterval.Clear(UpdateDrinkViewInterval);
        SetInterval.Clear(updateActiveTime);
        SetInterval.Clear(updateWaitTime);
        isUpdateDrinkViewInterval = false;
    }

    public int Id { get { return id; } }

    protected override void InitShadow() {}
    protected override void InitName(){}

    /// <summary>
    /// The building id is parsed from the object's name, which InitMapGameObject sets from the info
    /// id. A non-numeric name would make Int32.Parse throw. Preloaded buildings get the "Static"
    /// tag, and the others get TAG.
    /// </summary>
    public void InitComplete(bool isPreload = false)
    {
        mapObject.SetActive(true);
        id = Int32.Parse(mapObject.name);
        CommonUtil.RecursiveAndSetLayer(mapObject, "Map"); // 不能使用“Interactive”层
        mapObject.transform.parent = SceneManager.Instance.Scene.BuildParent.transform;
        if (isPreload)
        {
            mapObject.tag = "Static";
        }else
        {
            mapObject.tag = TAG;
        }
        SettingManager.AddEventListener("updateGameQuality", onCheckHideBuild);
        // Called once directly so the current quality setting applies right away, not only on the
        // next quality change event.
        onCheckHideBuild(null);
        hero = PlayerManager.Instance.HeroPlayer;

        GeneralUtils.SetCommonShader(this.GameObject);
    }

    /// <summary>
    /// Only buildings BuildManager marks for hiding are affected. They are hidden at every game
    /// quality except 2 and shown at 2.
    /// </summary>
    void onCheckHideBuild(BaseEvent obj)
    {
        if (BuildManager.Instance.CheckNeedHide(Id))
        {
            if (SettingManager.Instance.GameQuality != 2)
            {
                Hide();
            }else
            {
                Show();
            }
        }
    }

    /// <summary>
    /// For type 5 buildings whose cooldown is already recorded, nothing is loaded and no scene
    /// object is created. Buildings with an action resource load it asynchronously, and setup
    /// continues in the callback. Buildings without one get an empty GameObject.
    /// </summary>
    protected override void InitMapGameObject()
    {
        if (Info.ActionResId != 0)
        {
            if (Info.BuildConf != null && Info.BuildConf.type == 5)
            {
                if (FubenManager.CheckIsCDing(SceneManager.Instance.MapID, (int)Info.id))
                {
                    // 已经被打开了
                    return;
                }
            }
            Main.Instance.StartLoad (Info.ActionResId, (GameObject go, string s) => {
                if (go != null)
                {
                    InitMapGameObject(go);
                }
                else
                {
                    if (Global.IsDebug)
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("Build资源找不到 ") + Info.ActionResId, 1.5f);
                    }
                }
            });
        }else
        {
            mapObject = new GameObject();
            InitMapGameObject(mapObject);
        }
    }

    /// <summary>
    /// Both interaction flags are cleared first, so only the types that set them in the switch get
    /// distance-driven interaction. Configured buildings are then moved to the interactive layer,
    /// which overrides the "Map" layer set in InitComplete. ADD_BUILD is dispatched last, after
    /// setup is done.
    /// </summary>
    private void InitMapGameObject(GameObject go)
    {
        mapObject = go;
        mapObject.transform.position = Info.position;
        mapObject.transform.rotation = Info.rotation;
        mapObject.transform.localScale = Info.scale;
        mapObject.transform.parent = SceneManager.Instance.Scene.BuildParent.transform;
        mapObject.name = _mapObjectInfo.id.ToString();
        mapObject.tag = Build.TAG;
        Animator = mapObject.GetComponent<Animator>();
        
        base.InitMapGameObject();
        InitComplete();
        isNeedCheckInteractiveByUpdate = false;
        isCanInteractiveInByUpdate = false;
        if (null != buildConf)
        {
            switch (buildConf.type)
            {
                case 3:
                    InitEffect(10001205, -1f, HeadMuzzleTransform.position + new Vector3(-0.8f, 0f, 0f), Quaternion.identity, GameObject.layer, GameObject.transform);
                    break;
                case 4:
                    isNeedCheckInteractiveByUpdate = true;
                    isCanInteractiveInByUpdate = true;
                    // A chest that is not cooling down gets the die action and one that is
                    // gets idle2. This is kept in sync with FubenManager's cooldown
                    // record.
                    if (!FubenManager.CheckIsCDing(SceneManager.Instance.MapID, Id))
                    {
                        ActionType = ActionEnumType.die;
                    }else
                    {
                        ActionType = ActionEnumType.idle2;
                    }
                    break;
                case 5: // 地宫金币
                    isNeedCheckInteractiveByUpdate = true;
                    isCanInteractiveInByUpdate = true;
                    GameObject.transform.localScale *= 2;
                    break;
                case 6: // 摇钱树
                    MoneyTreeManager.AddEventListener("MoneyTree_PanelInfo", onMoneyTreeInfo);
                    MoneyTreeManager.AddEventListener("MoneyTree_Active", onActiveTreeInfo);
                    PlayerManager.Instance.HeroModel.AddEventListener("updateTeam", onCheckInteractive);
                    // Both handlers are also called directly to set the starting team-based
                    // interaction state and any already-active tree state.
                    onCheckInteractive(null);
                    onActiveTreeInfo(null);
                    break;
                case 7: // 酒宴特效
                    PlayerManager.Instance.HeroModel.AddEventListener("updateTeam", onCheckInteractive);
                    onCheckInteractive(null);
                    InitEffect(1000385, -1f, HeadMuzzleTransform.position , Quaternion.identity, GameObject.layer, GameObject.transform);
                    break;
            }

            RecursiveAndSetLayer(GameObject, SceneManager.Instance.GetInteractiveLayer());
        }

        BuildManager.Instance.DispatchEvent(new SceneEvent("ADD_BUILD", null, this));
    }

    /// <summary>
    /// Assumes buildConf is set, as only types 6 and 7 register it. Being in a team turns off
    /// distance-driven interaction. Type 6 is never clickable, while type 7 is clickable only
    /// outside a team.
    /// </summary>
    void onCheckInteractive(BaseEvent obj)
    {
        switch (buildConf.type)
        {
            case 6:
                if(!PlayerManager.Instance.HeroModel.IsInTeam)
                {
                    isNeedCheckInteractiveByUpdate = true;
                    isCanInteractiveInByUpdate = true;
                }else
                {
                    isNeedCheckInteractiveByUpdate = false;
                    isCanInteractiveInByUpdate = false;
                }
                IsCanClick = false;
                break;
            case 7:
                if (!PlayerManager.Instance.HeroModel.IsInTeam) {
                    isNeedCheckInteractiveByUpdate = true;
                    isCanInteractiveInByUpdate = true;
                    IsCanClick = true;
                } else {
                    isNeedCheckInteractiveByUpdate = false;
                    isCanInteractiveInByUpdate = false;
                    IsCanClick = false;
                }
                break;
        }
    }

    private IEnumerator hideByContinueTimeRoutine = null;

    /// <summary>
    /// After the wait, it destroys this building and removes it from BuildManager.
    /// </summary>
    IEnumerator HideByContinueTime(float time)
    {
        yield return new WaitForSeconds(time);
        this.Destroy();
        BuildManager.Instance.RemoveBuild(this);
    }

    private bool isUpdateDrinkViewInterval = false;
    private bool isCanInteractiveOutByUpdate = false;
    /// <summary>
    /// Re-arms the entry trigger for the next approach. For the money tree, an unforced exit leaves
    /// only if the player has joined, was marked in range, no leave tips are showing and they have
    /// not given up. A forced exit from Destroy or DontDestroyAndClear always sends the leave
    /// request.
    /// </summary>
    public void OutOfInteractive(bool isForce = false)
    {
        isCanInteractiveInByUpdate = true;
        isCanInteractiveOutByUpdate = false;
        switch (buildConf.type)
        {
            case 4:
                break;
            case 5:
                break;
            case 6:
                if (!isForce)
                {
                    if (MoneyTreeManager.Instance.IsJoinMoneyTreeActive && IsPlayerInMoneyTreeRange && !MoneyTreeManager.Instance.IsShowLeaveTips && !MoneyTreeManager.Instance.AlreadyGiveUp)
                    {
                        applyLeaveMoneyTree();
                    }
                }else
                {
                    applyLeaveMoneyTree();
                }
                break;
            case 7:
                // The leave warning is skipped on forced exits and once the maximum reward is
                // reached, but the banquet flags are reset in every case.
                if(!isForce && !DrinkActivityManager.Instance.IsGetMaxReward)
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你离开了宴席区域，无法继续获得收益"), 1.5f);
                DrinkActivityManager.Instance.IsInDrinkArea = false;
                DrinkActivityManager.Instance.isNeedShowContinueTips = true;
                DrinkActivityManager.Instance.isDrinkActivityPanelShow = false;
                break;
        }
    }

    /// <summary>
    /// Sends the leave request and clears the in-range mark that RealInteractive sets for type 6.
    /// </summary>
    void applyLeaveMoneyTree()
    {
        MoneyTreeManager.Instance.applyLeaveMoneyTree();
        IsPlayerInMoneyTreeRange = false;
    }

    /// <summary>
    /// Fired once per approach by Update. Clearing the "in" flag first means a declined chest
    /// prompt or a skipped branch does not ask again until the hero leaves range and returns.
    /// </summary>
    public override void RealInteractive ()
    {
        isCanInteractiveInByUpdate = false;
        isCanInteractiveOutByUpdate = true;
        switch (buildConf.type) {
            case 1:
                PlayerManager.Instance.HeroPlayer.IsTracking = false;
                float ct = 3.0f;
                ProgressBar.Show(ct, () => {
                    CangBaotuManager.Instance.getReward();
                }) ;
                break;
            case 2:
                PlayerManager.Instance.HeroPlayer.IsTracking = false;
                // Only the building matching the current collect task reacts. Both task ids are
                // zeroed after sending, so a second bar on the same building does not match again.
                if (Id == TaskManager.Instance.collectBuildID)
                {
                    float ct2 = 3.0f;
                    ProgressBar.Show(ct2, () => {
                        SocketManager.Send(6320, new object[]{TaskManager.Instance.collectTaskID});
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得") + ConfigManager.Instance.getTaskByID(TaskManager.Instance.collectTaskID).taskName, 1.5f);

                        TaskManager.Instance.applyCamptask();
                        TaskManager.Instance.applyRewardtask();

                        TaskManager.Instance.collectTaskID = 0;
                        TaskManager.Instance.collectBuildID = 0;
                    });
                }
                break;
            case 4: // 请求宝箱接口
                // The chest prompt is suppressed while the hero is in attack range. A chest
                // already on cooldown just plays idle2 instead.
                if (!NpcManager.Instance.IsHeroInAttackRange())
                {
                    if (!FubenManager.CheckIsCDing(SceneManager.Instance.MapID, Id))
                    {
                        if(SceneManager.Instance.MapConf.id == 200)
                        {
                            PlayerManager.Instance.StopTracking();
                        }
                        Alert.Show(LanguageXml.GetLanguage("发现一个奇怪的宝箱，是否打开？"), OpenBaoXiang, null);
                    }else
                    {
                        ActionType = ActionEnumType.idle2;
                    }
                }
                break;
            case 5: // 请求金币接口
                // Distance checks stop here so the coin request is sent only once for this
                // building.
                isNeedCheckInteractiveByUpdate = false;
                sendOpenCoin();
                break;
            case 6: // 摇钱树
                IsPlayerInMoneyTreeRange = true;
                if (!MoneyTreeManager.Instance.IsGetMaxReward)
                {
                    // True when the player has not joined the money tree activity. The panel opens
                    // only then, and only if joins remain and the panel is not already shown.
                    bool isJoinMoneyTreeActiveAndRewardMax = !MoneyTreeManager.Instance.IsJoinMoneyTreeActive;
                    if (!IsShowMoneyTreePanel && MoneyTreeManager.Instance.leftNum > 0 && isJoinMoneyTreeActiveAndRewardMax)
                    {
                        MoveJoystick.Instance.Reset();
                        ModuleManager.Show(ModuleEnum.UI_MoneyTreePanel);
                    }else if(MoneyTreeManager.Instance.leftNum <= 0 && !MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日摇钱树参与次数已用尽。"), 1.5f);
                    }
                }
                break;
            case 7: // 宴席
                if (DrinkActivityManager.Instance.IsInDrinkArea) {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("您正在享用美食中"), 1.5f);
                } else if (!DrinkActivityManager.Instance.isDrinkActivityPanelShow) {
                    DrinkActivityManager.Instance.isDrinkActivityPanelShow = true;
                    ModuleManager.Show(ModuleEnum.UI_DRINK_ACTIVITY);
                }
                break;
        }
    }

    private bool IsShowMoneyTreePanel { get
        {
            return ModuleManager.GetModuleByType(ModuleEnum.UI_MoneyTreePanel) != null;
        }
    }

    /// <summary>
    /// The reply listener is added before sending so the reply cannot be missed. onOpenCoinBack
    /// removes it first, so each request is handled once.
    /// </summary>
    private void sendOpenCoin()
    {
        stReqOpenTrapCoin_CS msg = new stReqOpenTrapCoin_CS();
        msg.fb_id = (uint)FubenManager.currentBossFubenID;
        ProtoManager.AddMsgListener<stAckOpenTrapCoin_SC>(onOpenCoinBack);
        ProtoManager.Send(msg);
    }

    /// <summary>
    /// On success the coin building is put on cooldown, the coins are added to the dungeon total,
    /// the toolbar is refreshed and the building destroys itself.
    /// </summary>
    void onOpenCoinBack(BaseEvent e)
    {
        ProtoManager.RemoveMsgListener<stAckOpenTrapCoin_SC>(onOpenCoinBack);
        ProtoEvent msg = e as ProtoEvent;
        stAckOpenTrapCoin_SC data = msg.GetData<stAckOpenTrapCoin_SC>();
        if (data != null && data.ret == 0)
        {
            FubenManager.AddBuildCD(Id, 0);
            uint coin = data.coins;
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获取铜币") + coin, 1.5f);
            
            BuildManager.Instance.FubenCoin += (int)coin;
            Toolbar.Instance.UpdateFuBenRes();
            this.Destroy();
        }
    }

    /// <summary>
    /// The open action plays right away, before the server reply arrives.
    /// </summary>
    void OpenBaoXiang()
    {
        stReqOpenTrapBox_CS msg = new stReqOpenTrapBox_CS();
        msg.boxid = (uint)id;
        ProtoManager.AddMsgListener<stAckOpenTrapBox_SC>(onOpenBaoXiang);
        ProtoManager.Send(msg);

        ActionType = ActionEnumType.outAction;
    }

    /// <summary>
    /// On success the box id from the reply gets a cooldown and the building is marked opened. A
    /// result of 0 means an item. Any other result is used as a dungeon id whose battle starts one
    /// second later. The reply's boxnum replaces BuildManager's opened-box count.
    /// </summary>
    void onOpenBaoXiang(BaseEvent baseEvt)
    {
        ProtoManager.RemoveMsgListener<stAckOpenTrapBox_SC>(onOpenBaoXiang);
        ProtoEvent msg = baseEvt as ProtoEvent;
        stAckOpenTrapBox_SC data = msg.GetData<stAckOpenTrapBox_SC>();
        if (data.ret == 0)
        {
            FubenManager.AddBuildCD((int)data.boxid, 0);
            IsAlreadyOpen = true;
            if (data.result  == 0)
            {
                ItemConf cg = SingletonInstance<ConfigManager>.Instance.getItemByID((int)data.itemid);
                if(cg != null)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("从宝箱中发现了") + QualityColor.GetColorText(cg.Name, cg.Quality) + "X" + data.itemnum.ToString(), 1.5f);
                    // Stored as "itemid:itemnum". For example, item 1001 with count 3 becomes
                    // "1001:3".
                    string reward = data.itemid.ToString()+ ":" + data.itemnum.ToString();
                    BuildManager.Instance.BaoXiangReward.Add(reward);
                }

            }
            else
            {
                int fubenId = data.result;
                FubenConf fuben = SingletonInstance<ConfigManager>.Instance.fubenMap[fubenId];
                SetTimeout.Start(() =>
                {
                    BattleAIManager.BattleStart(fubenId, 10);
                    
                },1.0f);
            }
            BuildManager.Instance.AlreadyOpenBaoXiangNum = (int)data.boxnum;
            Toolbar.Instance.UpdateFuBenRes();
        }else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励配置错误"), 1.5f);
        }
    }

    /// <summary>
    /// Assigning the same reference does nothing. buildConf is cached before Init so the setup that
    /// follows can read the building type. A positive configured continueTime starts the timed
    /// self-destroy.
    /// </summary>
    public override MapObjectInfo Info
    {
        get
        {
            return _mapObjectInfo;
        }
        set
        {
            if (_mapObjectInfo != value)
            {
                _mapObjectInfo = value;
                buildConf = _mapObjectInfo.BuildConf;
                base.Id = _mapObjectInfo.id.ToString();
                if (GameObject == null)
                {
                    Init();
                }
                if (null != buildConf && buildConf.continueTime > 0)
                {
                    ContinueTime = buildConf.continueTime;
                }
            }
        }
    }

    /// <summary>
    /// Any value of zero or more restarts the self-destroy coroutine. The wait length comes from
    /// buildConf.continueTime, so buildConf must already be set.
    /// </summary>
    public int ContinueTime
    {
        get { return continueTime; }
        set 
        {
            continueTime = value;
            if (continueTime >= 0)
            {
                if (hideByContinueTimeRoutine != null)
                {
                    Main.Instance.StopCoroutine(hideByContinueTimeRoutine);
                }
                hideByContinueTimeRoutine = HideByContinueTime(buildConf.continueTime);
                Main.Instance.StartCoroutine(hideByContinueTimeRoutine);
            }
        }
    }

    /// <summary>
    /// Uses the configured interactive distance when it is positive. Otherwise it is the base
    /// default plus 2: a base of 3 gives 5.
    /// </summary>
    public override float Default_interactive_dis
    {
        get
        {
            if (Info.BuildConf.interactiveDis > 0)
                return Info.BuildConf.interactiveDis;
            else
                return base.default_interactive_dis + 2;
        }
    }
}
