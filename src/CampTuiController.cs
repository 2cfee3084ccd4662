/*
 * Drives a lane-based camp battle screen. Server messages fill per-channel waiting caches and two
 * lookup tables, one for duel results and one for single-role finish data. LoopATeam moves the
 * head of a cache into a channel as a tweened role object, and ChanelAddRole registers that object
 * in the channel's join list. When two roles meet, UpdateRoleCollider plays the stored duel
 * result; when a role reaches the far end, UpdateRolePathOver applies its finish data. Almost all
 * state is static, so it is shared by every caller through Instance. The rest of the methods are
 * UI click handlers that check flags and the `state` value before sending requests through
 * CampTuiManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CampTuiController
{
    #region 常量
    /// <summary>
    /// 同步时间
    /// </summary>
    public const float SYNCHORTIME = 10;

    /// <summary>
    /// 延迟
    /// </summary>
    public const float DELAY = 1;

    /// <summary>
    /// Not read by any method of this class.
    /// </summary>
    public const int MAXADDCOUNT = 20;

    /// <summary>
    /// 通道长度
    /// </summary>
    public const int CHANNEL_LENGTH = 1518;

    /// <summary>
    /// 通道个数
    /// </summary>
    public const int CHANNEL_NUM = 20;

    /// <summary>
    /// 通道时间
    /// </summary>
    public const int CHANNEL_TIME = 19;//秒

    /// <summary>
    /// 移动时间
    /// </summary>
    public const float MOVE_TIME = 1;

    /// <summary>
    /// 人头间距离
    /// </summary>
    public const int ROLEJIANTOUDIS = 125;

    /// <summary>
    /// 突破的界面深度
    /// </summary>
    public static int effectDepth = 3100;

    /// <summary>
    /// 人的位置偏移
    /// </summary>
    public static float roleOffsetX = 72.2f;
    #endregion

    #region 法阵合并相关信息
    /// <summary>
    /// 合并返回的字典
    /// key：双方角色id拼接
    /// </summary>
    public static Dictionary<string, ProtoMsg.stAckBroadcastPK_SC> broadCaseDiv = new Dictionary<string, ProtoMsg.stAckBroadcastPK_SC>();

    /// <summary>
    /// Waiting queues of units not yet spawned, one per channel: teamCach1 is channel 0, teamCach2
    /// channel 1, teamCach3 channel 2. AddTeam appends to the end, LoopATeam reads index 0 and
    /// RemoveTeam drops index 0, so each list is used first-in first-out.
    /// </summary>
    public static List<ProtoMsg.userUnitInfo> teamCach1 = new List<ProtoMsg.userUnitInfo>();

    public static List<ProtoMsg.userUnitInfo> teamCach2 = new List<ProtoMsg.userUnitInfo>();

    public static List<ProtoMsg.userUnitInfo> teamCach3 = new List<ProtoMsg.userUnitInfo>();
    /// <summary>
    /// 单人爆炸死亡信息
    /// </summary>
    public static Dictionary<string, ProtoMsg.stAckBroadcastFin_SC> castFinDiv = new Dictionary<string, ProtoMsg.stAckBroadcastFin_SC>();

    /// <summary>
    /// 进入队列的角色信息
    /// </summary>
    public static List<CampTuiRoleScript> joinTeam1 = new List<CampTuiRoleScript>();

    /// <summary>
    /// Spawned role scripts per channel, indexed as the caches are (joinTeam1 is channel 0).
    /// GetRecently and Getfurthest scan them for spacing, IsATeam caps them at CHANNEL_NUM, and
    /// RomoveCampTuiRoleScript removes entries when a role is knocked off or reaches the end.
    /// </summary>
    public static List<CampTuiRoleScript> joinTeam2 = new List<CampTuiRoleScript>();

    public static List<CampTuiRoleScript> joinTeam3 = new List<CampTuiRoleScript>();
    #endregion

    /// <summary>
    /// Created lazily by Instance. It only matters for isAutomaticJoin, because the other fields
    /// are static.
    /// </summary>
    private static CampTuiController instance;

    /// <summary>
    /// 铜币鼓舞是否不再弹出提示
    /// </summary>
    public static bool isPopGod = false;
    /// <summary>
    /// Yuanbao counterpart of isPopGod: when true, CampRmbInspireClick sends the request without a
    /// confirmation dialog. Action1 flips it and Chanel1 resets it.
    /// </summary>
    public static bool isPopRmb = false;

    /// <summary>
    /// 延迟进入
    /// </summary>
     public static bool isDelayEnter = false;
     /// <summary>
     /// 报名倒计时
     /// </summary>
     public static bool isReadingGo = false;
     /// <summary>
     /// 报名是否可以点
     /// </summary>
     public static bool isSign = false;
     /// <summary>
     /// 进入阵营战弹出警示提醒
     /// </summary>
     public static bool isCamp = false;
     /// <summary>
     /// 是否已经鼓舞满
     /// </summary>
     public static bool isGoldMax = false;
     /// <summary>
     /// 是否已经鼓舞满
     /// </summary>
     public static bool isYuanBaoMax = false;

     /// <summary>
     /// 当前鼓舞消耗铜币数量
     /// </summary>
     public static int currentGod = 0;
     /// <summary>
     /// 当前鼓舞消耗元宝数量
     /// </summary>
     public static int currentRmb = 0;

     /// <summary>
     /// 广播数据保存时间
     /// </summary>
     public static float synchroSaveTime = 0;

     /// <summary>
     /// 是否显示队伍
     /// </summary>
     public static bool isShowTeam = false;

     /// <summary>
     /// Sent as-is with the auto-queue request in CampAutomaticCombatClick.
     /// </summary>
     public static bool isTeam = false;

     /// <summary>
     /// While true, CampJoinQueueClick refuses to queue, and UpdateRolePathOver skips the +3 score
     /// popup for the player's own role.
     /// </summary>
     public static bool isDied = false;

     /// <summary>
     /// 队列位置
     /// </summary>
     public static int teamPos = 0;

     /// <summary>
     /// 积分排行界面
     /// </summary>
     public static bool isOpenScore = false;
     /// <summary>
     /// 状态
     /// </summary>
     public static int state = 0;

    /// <summary>
    /// Instance field, so it lives on the singleton. It is sent with the registration request and
    /// replaced by the toggle value in CampJoinClick.
    /// </summary>
    private bool isAutomaticJoin = true;

    /// <summary>
    /// 报名界面
    /// </summary>
    public static CampTuiSingUp campTuiSingUp = null;

    /// <summary>
    /// 多人战斗界面
    /// </summary>
    public static CampTuiBattle campTuiBattle = null;

    /// <summary>
    /// Team panel shown by ShowTeam. It is assigned from outside and used here without a null
    /// check.
    /// </summary>
    public static CampTuiTeamScript campTuiTeam = null;

    public static bool isBattle = false;

    /// <summary>
    /// Property view of the static isBattle field; ClearAll resets it through this property.
    /// </summary>
    public static bool IsBattle
    {
        get { return CampTuiController.isBattle; }
        set { CampTuiController.isBattle = value; }
    }


    #region public方法
    /// <summary>
    /// 获取CampTuiController实例
    /// </summary>
    public static CampTuiController Instance
    {
        // Creates the controller on first access and reuses it afterwards.
        get 
        {
            if (instance == null)
            {
                instance = new CampTuiController();
            }

            return CampTuiController.instance; 
        }
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public void ClearAll()
    {
        // Drops the formation listener in case CampFormationClick added it and the formation SHOW
        // event never arrived.
        ModuleManager.RemoveEventListener(ModuleEvent.SHOW, onSetAppModuleRenderQueue);
        CampTuiController.isCamp = false;
        IsBattle = false;
        CampTuiController.isGoldMax = false;
        CampTuiController.isYuanBaoMax = false;
        CampTuiController.isShowTeam = false;
        CampTuiController.isTeam = false;
        CampTuiController.isDied = false;
        CampTuiController.isOpenScore = false;

        // Only the list references are cleared here; role objects are not destroyed. Call
        // RemoveChanelAllRole on each join list first if the objects must go. state, teamPos, the
        // spend amounts and the no-prompt choices keep their values.
        CampTuiController.joinTeam1.Clear();
        CampTuiController.joinTeam2.Clear();

        CampTuiController.joinTeam3.Clear();

        CampTuiController.broadCaseDiv.Clear();

        teamCach1.Clear();

        teamCach2.Clear();

        teamCach3.Clear();

        CampTuiController.castFinDiv.Clear();
    }

    /// <summary>
    /// 添加角色单人死亡数据
    /// </summary>
    public void AddCastFinDir(ProtoMsg.stAckBroadcastFin_SC msg)
    {
        // Duplicate charids are logged and the first message is kept, so a repeated finish for the
        // same role is ignored until the entry is removed.
        if (castFinDiv.ContainsKey(msg.charid.ToString()))
        {
            UnityEngine.Debug.Log(LanguageXml.GetLanguage("添加错误，数据已有"));
            return;
        }
        else
        {
            castFinDiv.Add(msg.charid.ToString(),msg);
        }
    }

    /// <summary>
    /// 删除助手单人死亡数据
    /// </summary>
    /// <param name="key"></param>
    public void RemoveCastFinDir(string key)
    {
        // Removing a key that is absent only logs a message, so calling this twice for one role is
        // harmless.
        if (castFinDiv.ContainsKey(key))
        {
            castFinDiv.Remove(key);
        }
        else
        {
            UnityEngine.Debug.Log(LanguageXml.GetLanguage("出错,未找到对应的数据"));
        }
    }

    /// <summary>
    /// 添加步数
    /// </summary>
    /// <param name="list"></param>
    public void AddStep(List<CampTuiRoleScript> list)
    {
        // Each role's step grows by one. A later ChanelAddRole for that unit starts it roleOffsetX
        // further along and shortens its travel by MOVE_TIME.
        for (int a = 0; a < list.Count; a++)
        {
            list[a].user.step += 1;
        }
    }

    /// <summary>
    /// 处理角色列表
    /// </summary>
    /// <param name="list">碰撞的元素组</param>
    /// <param name="join">队列里的元素</param>
    /// <param name="room_Grid">队列里元素要插入的位置</param>
    public void LoopATeam(List<ProtoMsg.userUnitInfo> list, List<CampTuiRoleScript> join, UIGrid room_Grid)
    {
        // Spawns only when the cache has a waiting unit and the channel still has room, so the
        // caller can call this repeatedly. It assumes `list` is the cache for the same channel as
        // `join`, because RemoveTeam drops index 0 of that unit's channel cache.
        if (Instance.IsATeam(list, join))
        {
            // isSynChor false keeps the new role hidden and lets OrderedOutTeam release it once
            // the lane entrance is clear.
            Instance.ChanelAddRole(list[0], room_Grid.transform, false);

            if (list[0].campid == Global.ActorInfo.campId)
            {
                // Only the player's own camp moves the player's queue position forward.
                Instance.UpdateTeamPos();
            }
            Instance.RemoveTeam(list[0]);

            campTuiBattle.UpdateTeamLabel();
        }
    }

    /// <summary>
    /// 得到队列的朝向
    /// </summary>
    /// <param name="user"></param>
    /// <returns></returns>
    public CampTuiDir GetCampTuiDir(ProtoMsg.userUnitInfo user)
    {
        //如果是自己的
        if (Global.ActorInfo.campId == user.campid)
        {
            // The player's own camp always appears on the right side of the lane and the other
            // camp on the left, matching the prefab names chosen in ChanelAddRole.
            return CampTuiDir.CAMP_RIGHT;
        }
        else
        {
            return CampTuiDir.CAMP_LEFT;
        }
    }

    /// <summary>
    /// 更新队列位置店
    /// </summary>
    public void UpdateTeamPos()
    {
        // Stops at zero, so teamPos never goes negative; e.g. 3 becomes 2 and is shown, while 0
        // stays 0 with no label update.
        if (CampTuiController.teamPos > 0)
        {
            CampTuiController.teamPos--;
            campTuiBattle.ShowTeamLabel(teamPos);
        }
    }

    /// <summary>
    /// 更新人物路径结束
    /// </summary>
    /// <param name="role"></param>
    public void UpdateRolePathOver(CampTuiRoleScript role)
    {
        // Unity defers Destroy until the end of the frame, so role is still usable for the calls
        // below.
        GameObject.Destroy(role.obj);

        RomoveCampTuiRoleScript(role.user);

        // A role with no finish entry is removed from its lane without any score change; only a
        // log line is written.
        if (castFinDiv.ContainsKey(role.user.charid.ToString()))
        {
            if (IsCurrentRoleIsMyRole(role))
            {
                campTuiBattle.TeamButtonReinstatement();
            }

            // The player's own role gets a +3 personal and +3 camp popup, unless the player is
            // marked dead.
            if (!isDied && Global.ActorInfo.UserID == role.user.charid) 
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("个人积分+") + 3 + LanguageXml.GetLanguage("，阵营积分+") + 3, 1.5f);
            }

            // Reads the camp scores from the finish message before RemoveCastFinDir deletes it.
            campTuiBattle.UpdateScoreInfo(castFinDiv[role.user.charid.ToString()].erg_score, castFinDiv[role.user.charid.ToString()].wlm_score);
            RemoveCastFinDir(role.user.charid.ToString());
            role.Hide();

            return;
        }
        else
        {
            UnityEngine.Debug.Log(LanguageXml.GetLanguage("查找不到对应的数据"));
        }
    }

    /// <summary>
    /// 清空chanel所有数据
    /// </summary>
    /// <param name="team"></param>
    public void RemoveChanelAllRole(List<CampTuiRoleScript> team)
    {
        // Destroys the objects only; the list keeps its entries until ClearAll or
        // RomoveCampTuiRoleScript removes them.
        foreach (var item in team)
        {
            UnityEngine.GameObject.Destroy(item.obj);
        }
    }

    /// <summary>
    /// 点击的时候飞行
    /// </summary>
    /// <param name="role"></param>
    public void ClickTheFly(CampTuiRoleScript role)
    {
        // Roles named RoleRight fly up and right by 300 units, and RoleLeft roles fly up and left.
        // The name is the one ChanelAddRole assigns.
        if (role.obj.name == "RoleRight")
        {
            role.obj.GetComponentInChildren<TweenPosition>().from = role.obj.transform.localPosition;
            role.obj.GetComponentInChildren<TweenPosition>().to = new Vector3(role.obj.transform.localPosition.x + 300, role.obj.transform.localPosition.y + 300, 0);
   
        }
        else
        {
            role.obj.GetComponentInChildren<TweenPosition>().from = role.obj.transform.localPosition;
            role.obj.GetComponentInChildren<TweenPosition>().to = new Vector3(role.obj.transform.localPosition.x - 300, role.obj.transform.localPosition.y + 300, 0);
        }
        // Group 1 with a 0.6 s duration makes the UIPlayTween below drive the fly-away tweens
        // together rather than the lane movement.
        role.obj.GetComponentInChildren<TweenPosition>().tweenGroup = 1;
        role.obj.GetComponentInChildren<TweenPosition>().duration = 0.6f;
        role.obj.GetComponentInChildren<TweenRotation>().duration = 0.6f;
        role.obj.GetComponentInChildren<TweenScale>().duration = 0.6f;


        TweenPosition tweenPos = role.obj.GetComponentInChildren<TweenPosition>();
        // Clearing onFinished drops callbacks attached earlier, so when this is the same tween
        // that carries the lane path-end handler, only the destroy below runs.
        tweenPos.onFinished.Clear();
        EventDelegate.Add(tweenPos.onFinished, () =>
        {
            GameObject.Destroy(role.obj);
        });

        // Turning off every 2D collider stops the flying role from touching other roles during its
        // exit.
        BoxCollider2D[] cis = role.obj.GetComponentsInChildren<BoxCollider2D>();
        foreach (var item in cis)
        {
            item.enabled = false;
        }

        role.obj.GetComponentInChildren<UIPlayTween>().tweenGroup = 1;
        role.obj.GetComponentInChildren<UIPlayTween>().Play(true);
    }


    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="myRole">我的角色信息</param>
    /// <param name="enemyRole">敌方角色信息</param>
    public bool UpdateRoleCollider(CampTuiRoleScript myRole, CampTuiRoleScript enemyRole)
    {
        // The key is always the camp-1 charid followed by the other charid, whichever role is
        // "mine". It matches AddBroadCase when erg_charid belongs to the camp-1 role.
        string key = string.Empty;

        //如果是阵营1的角色
        if (myRole.user.campid == 1)
        {
            key = myRole.user.charid.ToString() + enemyRole.user.charid.ToString();


            if (broadCaseDiv.ContainsKey(key))
            {
                //如果是阵营1赢了
                if (broadCaseDiv[key].win == 1)
                {
                    ClickTheFly(enemyRole);

                    RomoveCampTuiRoleScript(enemyRole.user);

                    myRole.UpdateHpSlider(broadCaseDiv[key].win_hp);
                    myRole.UpdateNameColor((int)broadCaseDiv[key].win_kill, myRole.user.charid, true);
                }
                else if (broadCaseDiv[key].win == 2)
                {
                    ClickTheFly(myRole);

                    RomoveCampTuiRoleScript(myRole.user);

                    enemyRole.UpdateHpSlider(broadCaseDiv[key].win_hp);
                    enemyRole.UpdateNameColor((int)broadCaseDiv[key].win_kill, enemyRole.user.charid, true);
                }
                else
                {
                    ClickTheFly(enemyRole);

                    RomoveCampTuiRoleScript(enemyRole.user);

                    ClickTheFly(myRole);

                    RomoveCampTuiRoleScript(myRole.user);
                }
                // Both scores come from the duel message, and the entry is removed so the same
                // pair cannot be resolved twice.
                campTuiBattle.UpdateScoreInfo(broadCaseDiv[key].erg_score, broadCaseDiv[key].wlm_score);

                RemoveBroadCase(key);

                return true;
            }
            else
            {
                // No result has arrived for this pair yet; nothing changes and the caller gets
                // false.
                return false;
            }
        }
        else
        {
            // Same key order as above, with the camp-1 role now being enemyRole.
            key = enemyRole.user.charid.ToString() + myRole.user.charid.ToString();

            if (broadCaseDiv.ContainsKey(key))
            {
                //如果是阵营1赢了
                if (broadCaseDiv[key].win == 1)
                {
                    ClickTheFly(myRole);

                    RomoveCampTuiRoleScript(myRole.user);

                    enemyRole.UpdateHpSlider(broadCaseDiv[key].win_hp);
                    enemyRole.UpdateNameColor((int)broadCaseDiv[key].win_kill, enemyRole.user.charid, true);
                }
                else if (broadCaseDiv[key].win == 2)
                {
                    ClickTheFly(enemyRole);

                    RomoveCampTuiRoleScript(enemyRole.user);
                    
                    myRole.UpdateHpSlider(broadCaseDiv[key].win_hp);
                    myRole.UpdateNameColor((int)broadCaseDiv[key].win_kill, myRole.user.charid, true);
                }
                else
                {
                    ClickTheFly(enemyRole);

                    RomoveCampTuiRoleScript(enemyRole.user);

                    ClickTheFly(myRole);

                    RomoveCampTuiRoleScript(myRole.user);
                }
                campTuiBattle.UpdateScoreInfo(broadCaseDiv[key].erg_score, broadCaseDiv[key].wlm_score);

                RemoveBroadCase(key);

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// 添加移动人物到通道
    /// </summary>
    /// <param name="user"></param>
    public void ChanelAddRole(ProtoMsg.userUnitInfo user, Transform grid, bool isSynChor = true)
    {
        // Without a parent grid no role is created, registered or counted.
        if (grid == null)
            return;

        float from = 0.0f;

        string dir = string.Empty;

        Vector3 vpos;

        // Own-camp example with step 2: from = 1518 - 72.2 × 2 = 1373.6, ending at x = 72.2. An
        // enemy at step 2 starts at 144.4 and ends at 1445.8.
        if (Global.ActorInfo.campId == user.campid)//右边
        {
            from = CHANNEL_LENGTH - roleOffsetX * user.step;
            dir = "RoleRight";
            vpos = new Vector3(roleOffsetX, 0, 0);
       

        }
        else
        {
            from = roleOffsetX * user.step;
            dir = "RoleLeft";
            vpos = new Vector3(CHANNEL_LENGTH - roleOffsetX, 0, 0);
        }

        // The prefab name doubles as the object name. ClickTheFly, GetRecently and Getfurthest
        // tell the two sides apart by it.
        GameObject role = Main.Instance.StartLoadGrid(dir);
        TweenPosition temp = role.GetComponent<TweenPosition>();

        role.transform.parent = grid.transform;

        role.GetComponentInChildren<CampTuiRoleScript>().obj = role;
        role.GetComponentInChildren<CampTuiRoleScript>().user = user;
        role.GetComponentInChildren<CampTuiRoleScript>().Show(user);
        // Registered in its channel's join list before it is positioned, so spacing checks already
        // see it.
        Instance.AddCampTuiRoleScript(role.GetComponentInChildren<CampTuiRoleScript>());

        role.transform.localPosition = new Vector3(from, 0, 0);
        role.name = dir;
        temp.from = new Vector3(from, 0, 0);
        temp.to = vpos;
        // With CHANNEL_TIME 19 and MOVE_TIME 1, a step-3 unit travels for 16 seconds over its
        // shorter remaining distance.
        temp.duration = CHANNEL_TIME - MOVE_TIME * user.step;

        // When the lane tween ends, the role is resolved against its finish data by
        // UpdateRolePathOver.
        EventDelegate.Add(temp.onFinished, () =>
        {
            UpdateRolePathOver(role.GetComponentInChildren<CampTuiRoleScript>());
        });

        temp.delay = 0f;

        // Unsynchronised spawns stay inactive. After DELAY (1 s), OrderedOutTeam starts checking
        // whether there is room to show them.
        if (!isSynChor)
        {
            
            role.gameObject.SetActive(false);
            SetTimeout.Start(()=>
                {
                    OrderedOutTeam(user, role);
                }, DELAY);
 
        }
    }

    /// <summary>
    /// 同步排队
    /// </summary>
    /// <param name="user"></param>
    /// <param name="role"></param>
    public void OrderedOutTeam(ProtoMsg.userUnitInfo user, GameObject role)
    {
        // Stops polling once the role object no longer exists.
        if (role == null)
        {
            return;
        }

        // Shows the role once the nearest active same-side role in its channel is at least
        // roleOffsetX (72.2) from the entry end. Otherwise it checks again every DELAY / 10 = 0.1
        // s, so roles leave the entrance one at a time.
        if (Instance.GetRecently(Instance.GetJoinTeam((int)user.channel), Instance.GetCampTuiDir(user)) >= roleOffsetX)
        {

            role.gameObject.SetActive(true);
            role.GetComponentInChildren<UIPlayTween>().Play(true);
        }
        else
        {
            SetTimeout.Start(()=>
            {
                OrderedOutTeam(user, role);
            }, DELAY / 10); 
        }
    }

    /// <summary>
    /// 返回通道对象
    /// </summary>
    /// <param name="channel"></param>
    /// <returns></returns>
    public List<CampTuiRoleScript> GetJoinTeam(int channel)
    {
        // Channels 0, 1 and 2 map to joinTeam1 to joinTeam3; any other value gives null.
        if (channel == 0)
        {
            return joinTeam1;
        }
        else if (channel == 1)
        {
            return joinTeam2;
        }
        else if (channel == 2)
        {
            return joinTeam3;
        }

        return null;
    }

    /// <summary>
    /// 判断是否存在一队
    /// </summary>
    /// <param name="list"></param>
    /// <param name="join"></param>
    /// <returns></returns>
    public bool IsATeam(List<ProtoMsg.userUnitInfo> list, List<CampTuiRoleScript> join)
    {
        // For example, 3 waiting units and 19 roles in the lane give true; 20 roles give false
        // whatever is waiting.
        if (list.Count > 0 && join.Count < CHANNEL_NUM)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 返回朝向某物时最远的物体
    /// </summary>
    /// <param name="list"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public float Getfurthest(List<CampTuiRoleScript> list, CampTuiDir type)
    {
        // An empty list gives 0.
        if (list.Count <= 0)
        {
            return 0;
        }

        float self = 0;

        for (int a = 0; a < list.Count; a++)
        {
            // Distance is measured from each side's own start: x for RoleLeft and CHANNEL_LENGTH -
            // x for RoleRight. The largest value is kept, and roles of the other side or already
            // destroyed are skipped; inactive roles still count.
            if (type == CampTuiDir.CAMP_LEFT)
            {
                if (list[a].obj != null && list[a].obj.name == "RoleLeft")
                {
                    if (self < list[a].obj.transform.localPosition.x)
                    {
                        self = list[a].obj.transform.localPosition.x;
                    }
                }
            }
            else
            {
                if (list[a].obj != null && list[a].obj.name == "RoleRight")
                {
                    if (self < CHANNEL_LENGTH - list[a].obj.transform.localPosition.x)
                    {
                        self = CHANNEL_LENGTH - list[a].obj.transform.localPosition.x;
                    }
                }
            }
        }

        return self;
    }

    /// <summary>
    /// 返回朝向某物时最近的物体
    /// </summary>
    /// <param name="list"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public float GetRecently(List<CampTuiRoleScript> list, CampTuiDir type)
    {
        // 2000 exceeds CHANNEL_LENGTH, so an empty lane, or one with no active role on that side,
        // always passes the roleOffsetX check in OrderedOutTeam.
        if (list.Count <= 0)
        {
            return  2000;
        }

        float self = 2000;

        for (int a = 0; a < list.Count; a++)
        {
            if (type == CampTuiDir.CAMP_LEFT)
            {
                // Keeps the smallest distance from the side's start, counting only active objects.
                // A RoleRight at x = 1400 gives 1518 - 1400 = 118.
                if (list[a].obj != null && list[a].obj.name == "RoleLeft" && list[a].obj.activeSelf)
                {
                    if (self > list[a].obj.transform.localPosition.x)
                    {
                        self = list[a].obj.transform.localPosition.x;
                    }
                }
            }
            else
            {
                if (list[a].obj != null && list[a].obj.name == "RoleRight")
                {
                    if (self > CHANNEL_LENGTH - list[a].obj.transform.localPosition.x && list[a].obj.activeSelf)
                    {
                        self = CHANNEL_LENGTH - list[a].obj.transform.localPosition.x;
                    }
                }
            }
        }

        
        return self;
    }

    /// <summary>
    /// 添加人物进入队列
    /// </summary>
    /// <param name="role"></param>
    public void AddCampTuiRoleScript(CampTuiRoleScript role)
    {
        // Units with a channel outside 0 to 2 are not added to any list.
        if (role.user.channel == 0)
        {
            joinTeam1.Add(role);
        }
        else if (role.user.channel == 1)
        {
            joinTeam2.Add(role);
        }
        else if (role.user.channel == 2)
        {
            joinTeam3.Add(role);
        }
    }

    /// <summary>
    /// 移出人物队列
    /// </summary>
    /// <param name="user"></param>
    public void RomoveCampTuiRoleScript(ProtoMsg.userUnitInfo user)
    {
        if (user.channel == 0)
        {
            // Only the first role with a matching charid is removed. The break right after Remove
            // ends the foreach before it continues over the changed list, which would otherwise
            // throw.
            foreach (var item in joinTeam1)
            {
                if (item.user.charid == user.charid)
                {
                    joinTeam1.Remove(item);
                    break;
                }
            }
        }
        else if (user.channel == 1)
        {
            foreach (var item in joinTeam2)
            {
                if (item.user.charid == user.charid)
                {
                    joinTeam2.Remove(item);
                    break;
                }
            }
        }
        else if (user.channel == 2)
        {
            foreach (var item in joinTeam3)
            {
                if (item.user.charid == user.charid)
                {
                    joinTeam3.Remove(item);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The key is erg_charid then wlm_charid as strings. A second message for the same pair is
    /// logged and dropped while the first is still pending.
    /// </summary>
    public void AddBroadCase(ProtoMsg.stAckBroadcastPK_SC broad)
    {
        if (!broadCaseDiv.ContainsKey(broad.erg_charid.ToString()+broad.wlm_charid.ToString()))
        {
            broadCaseDiv.Add(broad.erg_charid.ToString() + broad.wlm_charid.ToString(), broad);
        }
        else
        {
            UnityEngine.Debug.Log(LanguageXml.GetLanguage("此两个人已在队列！！"));
        }
    }

    /// <summary>
    /// Called by UpdateRoleCollider after a duel is played; a missing key only logs.
    /// </summary>
    public void RemoveBroadCase(string key)
    {
        if (broadCaseDiv.ContainsKey(key))
        {
            broadCaseDiv.Remove(key);
        }
        else
        {
            UnityEngine.Debug.Log(LanguageXml.GetLanguage("找不到爆炸消息"));
        }
    }

    /// <summary>
    /// 添加列表入队缓冲
    /// </summary>
    /// <param name="user"></param>
    public void AddTeam(ProtoMsg.userUnitInfo user)
    {
        // Appends to the end of the channel's waiting cache; other channel values are ignored.
        if (user.channel == 0)
        {
            teamCach1.Add(user);
        }
        else if (user.channel == 1)
        {
            teamCach2.Add(user);
        }
        else if (user.channel == 2)
        {
            teamCach3.Add(user);
        }
    }

    /// <summary>
    /// 移除入队缓冲
    /// </summary>
    /// <param name="user"></param>
    public void RemoveTeam(ProtoMsg.userUnitInfo user)
    {
        // Drops the oldest waiting unit of that channel, not necessarily `user` itself, so it
        // relies on `user` being the head of the cache as in LoopATeam.
        if (user.channel == 0)
        {
            if (teamCach1.Count > 0)
            {
                teamCach1.RemoveAt(0);
            }
        }
        else if (user.channel == 1)
        {
            if (teamCach2.Count > 0)
            {
                teamCach2.RemoveAt(0);
            }
        }
        else if (user.channel == 2)
        {
            if (teamCach3.Count > 0)
            {
                teamCach3.RemoveAt(0);
            }
        }
    }
    #endregion

    #region UI入口
    #region 报名界面
    /// <summary>
    /// 开始报名
    /// </summary>
    /// <param name="go"></param>
    public void CampSingUpClick(GameObject go)
    {
        // Players below the unlock level see a popup built from the first unlock condition value
        // in the app-open config, and no request is sent.
        if (!AppOpenManager.Contains(AppOpenCheck.CAMPTUI))
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("需要玩家") +
                SingletonInstance<ConfigManager>.Instance.appOpenConfMap[AppOpenCheck.CAMPTUI].conditionList[0].value +
                LanguageXml.GetLanguage("级才可以进入"), 1.5f);

            return;
        }

        if (state == 1)
        {
            CampTuiManager.Instance.stReqRegCBRacing_CS(isAutomaticJoin);
        }
        else if (state == 2 || state == 3)
        {
            // In the entry states a click sends the enter request only while isSign is true;
            // otherwise the registration-closed popup is shown.
            if (!isSign) 
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("很遗憾报名时间已过，无法加入"), 1.5f);
                return; 
            }

            CampTuiManager.Instance.stReqEnterCBR_CS(go);
        }
        else if (state == 4)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("阵营战已关闭"), 1.5f);
        }
        else if (state == 5)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不在活动时间内"), 1.5f);
        }
        else if(state == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未开启"), 1.5f);
        }
    }

    /// <summary>
    /// 发出协议进入战斗
    /// </summary>
    /// <param name="go"></param>
    public void CanmpJoinBattle(GameObject go)
    {
        // Acts only once per pending late entry: the flag is cleared right after the dialog opens,
        // whether the player confirms or not.
        if (isDelayEnter)
        {
            Alert.Show(LanguageXml.GetLanguage("阵营战已开始，是否进入"), () =>
            {
                CampTuiManager.Instance.stReqEnterCBR_CS(go);
            }
            );
            isDelayEnter = false;
        }
    }

    /// <summary>
    /// 报名自动加入协议
    /// </summary>
    /// <param name="go"></param>
    public void CampJoinClick(GameObject go)
    {
        // Reads the sign-up toggle first, so the request and the later registration both use the
        // current choice.
        isAutomaticJoin = campTuiSingUp.IsToggleValue();
        CampTuiManager.Instance.stReqCBRAutoEnter_CS(isAutomaticJoin);
    }
    #endregion

    #region 战斗界面
    /// <summary>
    /// 显示介绍界面
    /// </summary>
    /// <param name="go"></param>
    public void CampInformationClick(GameObject go)
    {
        campTuiSingUp.ShowRule(true);
    }

    /// <summary>
    /// 关闭介绍界面
    /// </summary>
    /// <param name="go"></param>
    public void CampCloseInformationClick(GameObject go)
    {
        campTuiSingUp.ShowRule(false);
    }

    /// <summary>
    /// 展示队伍
    /// </summary>
    /// <param name="go"></param>
    public void ShowTeam(GameObject go)
    {
        // Opening the team view also closes the score board through ScoreTeamRepel(1).
        CampTuiController.isShowTeam = true;

        campTuiBattle.ShowTeam(CampTuiController.isShowTeam);

        campTuiTeam.Show();

        ScoreTeamRepel(1);
    }

    /// <summary>
    /// 加入队列点击
    /// </summary>
    /// <param name="go"></param>
    public void CampJoinQueueClick(GameObject go)
    {
        if (isDied)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前死亡状态,不能加入队列"), 1.5f);
            return;
        }

        // The queue sprite's name selects channel 0, 1 or 2; other names send nothing.
        if (go.name == "Sprite_Queue1")
        {
            CampTuiManager.Instance.stReqCBRPlace_CS(0);
        }
        else if (go.name == "Sprite_Queue2")
        {
            CampTuiManager.Instance.stReqCBRPlace_CS(1);
        }
        else if (go.name == "Sprite_Queue3")
        {
            CampTuiManager.Instance.stReqCBRPlace_CS(2);
        }
    }

    /// <summary>
    /// 加入队列说明
    /// </summary>
    public void CampQueueInformationClick()
    {
    }

    /// <summary>
    /// 查看积分排行
    /// </summary>
    /// <param name="go"></param>
    public void CampScoreRankClick(GameObject go)
    {
        // Opening requests the ranking and closes the team view. Closing hides the board and
        // clears the flag locally.
        if (!CampTuiController.isOpenScore)
        {
            CampTuiManager.Instance.stReqCBRRank_CS(go);

            ScoreTeamRepel(2);
        }
        else
        {
            campTuiBattle.ScoreShow(false);
            CampTuiController.isOpenScore = false;
        }
    }

    /// <summary>
    /// 积分板和队列二斥
    /// </summary>
    /// <param name="type"></param>
    public void ScoreTeamRepel(int type)
    {
        // Type 1 closes the score board and type 2 closes the team view, so the two panels are
        // never left open together by these handlers.
        if (type == 1)
        {
            if (CampTuiController.isOpenScore)
            {
                campTuiBattle.ScoreShow(false);
                CampTuiController.isOpenScore = false;
            }
        }
        else if (type == 2)
        {
            if (CampTuiController.isShowTeam)
            {
                CampTuiController.isShowTeam = false;
                campTuiBattle.ShowTeam(CampTuiController.isShowTeam);
            }
        }
    }

    /// <summary>
    /// 点击打开阵型
    /// </summary>
    /// <param name="go"></param>
    public void CampFormationClick(GameObject go)
    {
        // The listener is added before Show so it can catch the formation SHOW event.
        ModuleManager.AddEventListener(ModuleEvent.SHOW, onSetAppModuleRenderQueue);
        ModuleManager.Show(ModuleEnum.UI_FORMATION);
    }

    private void onSetAppModuleRenderQueue(BaseEvent obj)
    {
        ModuleEvent moduleEvent = obj as ModuleEvent;
        // Ignores SHOW events of other modules. On the formation's event it removes itself, so it
        // handles one showing, and sets that module's render queue to 4500.
        if (moduleEvent.moduleType == ModuleEnum.UI_FORMATION)
        {
            ModuleManager.RemoveEventListener(ModuleEvent.SHOW, onSetAppModuleRenderQueue);
            AppModule module = ModuleManager.GetModuleByType(ModuleEnum.UI_FORMATION);
            ModuleManager.GetModuleByType(ModuleEnum.UI_FORMATION);
            ModuleManager.SetAppModuleRenderQueue(module, 4500);
        }
    }

    /// <summary>
    /// 自动战斗点击
    /// </summary>
    /// <param name="go"></param>
    public void CampAutomaticCombatClick(GameObject go)
    {
        CampTuiManager.Instance.stReqAutoQueue_CS(isTeam);
    }

    /// <summary>
    /// 消耗元宝鼓舞
    /// </summary>
    /// <param name="go"></param>
    public void CampRmbInspireClick(GameObject go)
    {
        // Once yuanbao inspiring is maxed, a popup replaces the request.
        if (isYuanBaoMax)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("元宝已鼓舞到最大值"), 1.5f);
            return;
        }

        if (isPopRmb) 
        {
            CampTuiManager.Instance.stReqInspirCBR_CS(go);
        }
        else 
        {
            // The confirmation shows currentRmb. Chanel1 and Action1 are passed to the dialog
            // together with the "don't ask again" label.
            Alert.Show(LanguageXml.GetLanguage("是否花费") + currentRmb + LanguageXml.GetLanguage("元宝来鼓舞？"),
            () =>
                {
                    CampTuiManager.Instance.stReqInspirCBR_CS(go);
                }, Chanel1, LanguageXml.GetLanguage("勾选不再提示消费信息"), string.Empty, string.Empty, false, false, Action1);
        }
    }

    /// <summary>
    /// 消耗铜币鼓舞
    /// </summary>
    /// <param name="go"></param>
    public void CampGameRmbInspireClick(GameObject go)
    {
        // Copper counterpart of CampRmbInspireClick, using isGoldMax, isPopGod and currentGod.
        if (CampTuiController.isGoldMax)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币已鼓舞到最大值"), 1.5f);
            return;
        }

        if (isPopGod)
        {
            CampTuiManager.Instance.stReqInspirCBR_CS(go);
        }
        else 
        {
            Alert.Show(LanguageXml.GetLanguage("是否花费") + currentGod + LanguageXml.GetLanguage("铜币来鼓舞？"),
            () =>
            {
                CampTuiManager.Instance.stReqInspirCBR_CS(go);
            }, Chanel, LanguageXml.GetLanguage("勾选不再提示消费信息"), string.Empty, string.Empty, false, false, Action);
        }
    }
    #endregion

    /// <summary>
    /// Each call flips isPopRmb, so an even number of calls leaves it as it was.
    /// </summary>
    public void Action1()
    {
        CampTuiController.isPopRmb = !CampTuiController.isPopRmb;
    }

    /// <summary>
    /// Resets isPopRmb so the yuanbao confirmation is asked again.
    /// </summary>
    public void Chanel1()
    {
        CampTuiController.isPopRmb = false;
    }

    /// <summary>
    /// Each call flips isPopGod, the copper no-prompt flag.
    /// </summary>
    public void Action()
    {
        CampTuiController.isPopGod = !CampTuiController.isPopGod;
    }

    /// <summary>
    /// Resets isPopGod so the copper confirmation is asked again.
    /// </summary>
    public void Chanel()
    {
        CampTuiController.isPopGod = false;
    }

    #region 死斗界面

    /// <summary>
    /// 复活
    /// </summary>
    /// <param name="go"></param>
    public void CampResurrectionClick(GameObject go)
    {
        CampTuiManager.Instance.stReqCBRReborn_CS(go);
    }
    #endregion
    #endregion

    #region 判断相关
    /// <summary>
    /// 处理是否弹出多Kill
    /// </summary>
    /// <param name="count"></param>
    public bool IsKillPop(int count)
    {
        // True for 3, 5, 8 and 10, and also for any other multiple of 10 such as 20 or 30. Counts
        // like 4, 15 or 21 give false.
        switch (count)
        {
            case 3:
            case 5:
            case 8:
            case 10:
                return true;
            default:
                break;
        }

        //处理大于10的
        if (count % 10 == 0 )
        {
            return true;
        }

        return false;
    }
 
    /// <summary>
    /// 判断是否是自己的人物
    /// </summary>
    /// <param name="role"></param> 
    /// <returns></returns>
    public bool IsCurrentRoleIsMyRole(CampTuiRoleScript role)
    {
        // Compares the role's charid with the logged-in player's UserID.
        if (role.user.charid == Global.ActorInfo.UserID)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion

    /// <summary>
    /// The score grows with the kill count up to a cap: 1 to 4 kills give the same number, 5 or
    /// more give 5, and 0 or negative counts give 1.
    /// </summary>
    public int GetAddScore(int killNum)
    {
        if (killNum == 1)
        {
            return 1;
        }
        else if (killNum == 2)
        {
            return 2;
        }
        else if (killNum == 3)
        {
            return 3;
        }
        else if (killNum == 4)
        {
            return 4;
        }
        else if (killNum >= 5)
        {
            return 5;
        }

        return 1;
    }

    public void MyWinAddScore(ulong charid)
    {
        if (Global.ActorInfo.UserID == charid)
        {
            
        }
    }
}
