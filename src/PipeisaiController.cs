/*
 * Holds static match state filled in by socket command listeners and shows match screens from it.
 * Setup and Clear register and unregister the 6736, 6741 and 6712 listeners, guarded by hasSetup
 * so each happens at most once per cycle. AddListener adds the 6717/6718 selection-timer listeners
 * on each queue entry, after removing any earlier registration. Handlers parse incoming data into
 * the static cmd fields or the selfSelect state. ShowBattleResult shows the result module only
 * once a 6741 packet has been stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 匹配赛控制器
/// 用于匹配赛前挑英雄等
/// 进入战斗场景后，跳转至战斗模块
/// </summary>
public class PipeisaiController
{

    #region cmd定义
    public static Cmd_6711 cmd_6711;
    public static Cmd_6712 cmd_6712;
    public static Cmd_6713 cmd_6713;
    public static Cmd_6723 cmd_6723;
    public static Cmd_6741 cmd_6741;
    #endregion
    public static bool isPVE = false;///<是否是PVE模式

    public static bool selfSelect = false;///<判断玩家计时
    public static int selfSelectCnt = 0;///<玩家计时时间

    public static List<HeroInfo> selfSelectList;///<玩家选中的英雄列表
    public static List<HeroInfo> enemySelectList;///<敌方选中的英雄列表

    #region 初始化
    /// <summary>
    /// Guards Setup and Clear so listeners are added at most once and removed only if they were
    /// added; Clear resets it so Setup can register again.
    /// </summary>
    private static bool hasSetup = false;

    /// <summary>
    /// Alarm callback built lazily on the first escape notice and reused for every later one.
    /// </summary>
    private static Action ago;

    public static void Setup()
    {

        if (!hasSetup)
        {
            hasSetup = true;

            // 服务器通知逃跑成功
            SocketManager.AddCmdListener(6736u, OnCmd_6736);
            SocketManager.AddCmdListener(6741u, OnCmd_6741);
            SocketManager.AddCmdListener(6712u, OnCmd_6712); 
        

        }
    }

    public static void Clear()
    {
        if (hasSetup)
        {
            hasSetup = false;

            // 服务器通知逃跑成功
            SocketManager.RemoveCmdListener(6736u, OnCmd_6736);
            SocketManager.RemoveCmdListener(6741u, OnCmd_6741);
            SocketManager.RemoveCmdListener(6712u, OnCmd_6712);
        }
    }

    /// <summary>
    /// 登陆匹配队列时，调用此函数
    /// </summary>
    public static void AddListener()
    {
        // Setup returns at once when hasSetup is true, so calling it here only ensures the
        // persistent listeners exist before queueing.
        Setup();
        PipeisaiController.selfSelect = false;
        PipeisaiController.selfSelectCnt = 0;
        // Removing first keeps repeated AddListener calls from registering the 6717/6718 handlers
        // twice.
        RemoveListener();
        SocketManager.AddCmdListener(6717u, OnCmd_6717);
        SocketManager.AddCmdListener(6718u, OnCmd_6718);
    }

    /// <summary>
    /// 退出匹配队列时，调用此函数
    /// </summary>
    public static void RemoveListener()
    {
        SocketManager.RemoveCmdListener(6717u, OnCmd_6717);
        SocketManager.RemoveCmdListener(6718u, OnCmd_6718);
    }
    #endregion

    /// <summary>
    /// 显示战斗结算模块
    /// </summary>
    public static void ShowBattleResult()
    {
        TryToShowBattleResult();
    }

    #region 服务器通知处理
    /// <summary>
    /// 尝试显示匹配赛结算界面
    /// </summary>
    private static void TryToShowBattleResult()
    {
        // Nothing is shown until a 6741 result has arrived; nothing in this class clears cmd_6741,
        // so a later call shows the same stored result again.
        if (cmd_6741 == null)
            return;
        ModuleManager.Show(ModuleEnum.UI_BATTLE_RESULT_PIPEISAI, cmd_6741, true);
    }

    #region 服务器逃跑成功通知
    /// <summary>
    /// 处理服务器逃跑成功的通知
    /// </summary>
    /// <param name="e"></param>
    private static void OnCmd_6736(BaseEvent e)
    {
        string info = LanguageXml.GetLanguage("对方逃跑了！");
        if(ago == null)
        {
            ago = () =>
            {
                ModuleManager.Show(ModuleEnum.UI_PIPEI_FIRST, null, true);
            };
        }
        // ago is passed as the alert's callback; it shows the UI_PIPEI_FIRST module.
        Alarm.Show(info, ago);
    }
    #endregion

    #region 匹配赛 - 双方匹配成功 启动匹配赛预备状态
    /// <summary>
    /// 收到6712 匹配赛 - 双方匹配成功 启动匹配赛预备状态
    /// </summary>
    /// <param name="e"></param>
    private static void OnCmd_6712(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;
        // Only stores the parsed command; nothing in this class reads cmd_6712 afterwards.
        cmd_6712 = new Cmd_6712(se.Data);
    }
    #endregion

    #region 匹配赛 - 战斗结算
    /// <summary>
    /// 匹配赛战斗结算
    /// </summary>
    /// <param name="e"></param>
    private static void OnCmd_6741(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;
        cmd_6741 = new Cmd_6741(se.Data);
    }
    #endregion


    #region 匹配赛 选英雄 - 计时
    /// <summary>
    /// 匹配赛 选英雄 - 计时状态开始
    /// </summary>
    /// <param name="e"></param>
    private static void OnCmd_6717(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;
        Cmd_6717 cmd_6717 = new Cmd_6717(se.Data);
        PipeisaiController.selfSelect = true;
        // The count comes from the server packet; selfSelect stays true until a 6718 arrives or
        // the next AddListener resets it.
        PipeisaiController.selfSelectCnt = cmd_6717.cnt;
    }

    /// <summary>
    /// 匹配赛 选英雄 - 计时状态中止
    /// </summary>
    /// <param name="e"></param>
    private static void OnCmd_6718(BaseEvent e)
    {
        // Clears the flag but leaves selfSelectCnt at its last value.
        PipeisaiController.selfSelect = false;
    }
    #endregion
    #endregion
}
