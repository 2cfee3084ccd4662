/*
 * Holds game-wide static state: server login and actor records, hero, NPC, map and task IDs for
 * the new-player guide, URL and feature flags, and default camera, frame-rate and time-scale
 * values. A few helpers map the actor's sex to a base hero ID or action resource ID, with 1
 * meaning Boy and any other value Girl, and TimeScale chooses between the normal and cheat speeds.
 */
using System.Collections.Generic;
using UnityEngine;

public class Global
{
    public const int ADD_HP_GUIDE_FUBEN_ID = 11003;//引导增加体力相关
    public const int ADD_HP_GUIDE_NPC_ID = 1024;

    public const int ADD_HP_GUIDE_NPC_ID_LXF = 342010;

    public static Cmd_1128 LoginInfo; //登录时服务器信息,包括区,服等
    public static Cmd_3005 ActorInfo; 
    public static HeroInfo ActorHeroInfo; 

    public static int newTagAppOffset = 200;
    public static int mainTaskHeroTag = 300000;//主线任务替换英雄的tag
    public static int Boy = 2000;//出生时男性基本ID
    public static int Girl = 2001;//出生时女性基本ID

    public static int DefaultLeaderFubenID = 10001;
    public static int finishGuideLevel = 10;//小于等于这个等级进行新手引导

    public static string remoteVersion;
    public static string localVersion;
    public static int mainCity = 100; //主城

    //0333 新手引导出生农村多了2个NPC
    public static int defaultHeroCopyNpcID4 = 341001;
    public static int defaultHeroCopyNpcID1 = 340004;
    public static int defaultHeroCopyNpcID = 341003;
    public static NpcConf defaultHeroCopyNpc;
    public static List<int> defaultGuideHeroIndexList = new List<int>(new [] { 5,6,1});

    public static List<int> defaultGuideCopyNpcIDList1 = new List<int>(new[]{341001,341002,341003});//队友
    public static List<int> defaultGuideCopyNpcIDList2 = new List<int>(new[]{340001,340002,340003,340004});   //怪物
    /// <summary>
    /// Holds the IDs of both lists above in the same order but is written out separately, so an
    /// edit to either of them leaves this list unchanged.
    /// </summary>
    public static List<int> defaultGuideCopyNpcIDList = new List<int>(new []{341001,341002,341003,340001,340002,340003,340004});   
    public static int defaultGuideHeroHetiSkill = 610013;

    public static int defaultGuideMap = 10000;//地图ID
    public static int defaultGuideTaskID = 19000;//任务ID
    public static int defaultGuideNpcID = 320000;//NPC

    /// <summary>
    /// When true, PlayCameraAppearAnimation in UpdateCameraFieldOfView returns early if the fight
    /// panel or the normal camera path animator is missing.
    /// </summary>
    public static bool IsDebug = true;
    public static bool IsTest = true;
    public static string cdnURL = string.Empty;
    public static string localHotUpdateURL = string.Empty;
    public static string hotUpdateURL = string.Empty;
    public static string homeURL = string.Empty;

    public static string iosClientURL = string.Empty;
    public static string androidClientURL = string.Empty;
    public static bool isOpenHotUpdate = false;
    public static bool isOpenScriptsHotUpdate = false;
    public static bool IsTraceSocketLog = false;

    public static int defaultAntiAliasing = 4;
    public static int defaultFps = 30;
	public static string platformString = string.Empty;

	public static float defaultMapCameraPathTime = 0.3f;
    public static bool hasHotUpdateFiles = false;
    public static Vector3 GUIRootOffset = new Vector3(5000f, 5000f, 0f);
    public static float defaultTimeScale = 1.0f;
    public static float defaultCheatTimeScale = 10f;
    public static bool LuaEncode = false;

    public static bool IsTencent = false;
    public static string version = "3.0.0";

    public static bool isNeedLoadUIOfAssetBundle = false;
    public static uint initSeverId = 0;
    public static bool isOpenVip = true;
    public static string iosPayPlatform = "tw";
    public static bool isWholeApk = false;
    public static bool isForbidQuickFight = true; 


    /// <summary>
    /// Returns 0 until ActorInfo is set; after that Sex 1 gives Boy (2000) and any other Sex,
    /// including 0, gives Girl (2001).
    /// </summary>
    public static int ActorHeroID
    {
        get
        {
            if (ActorInfo != null)
            {
                if (ActorInfo.Sex == 1)
                {
                    return Boy;
                }

                return Girl;
            }

            return 0;
        }
    }
    /// <summary>
    /// Reads the hero config entry keyed by the current Boy ID on every access, so it follows
    /// changes to Boy; GirlResId does the same for Girl.
    /// </summary>
    public static int BoyResId
    {
        get
        {
            return SingletonInstance<ConfigManager>.Instance.heroConfMap[Boy].actionResId;
        }
    }

    public static int GirlResId
    {
        get
        {
            return SingletonInstance<ConfigManager>.Instance.heroConfMap[Girl].actionResId;
        }
    }

    public static int GetHeroIdBySex(uint sex)
    {
        if (sex == 1)
        {
            return Boy;
        }

        return Girl;
    }
    public static int GetResIdBySex(uint sex)
    {
        if (sex == 1)
        {
            return BoyResId;
        }

        return GirlResId;
    }

    /// <summary>
    /// True only for the two base hero IDs, Boy and Girl, as they stand when called.
    /// </summary>
    public static bool IsPlayer(int id)
    {
        if (id == Boy || id == Girl)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns defaultCheatTimeScale (10) while the cheats manager is active and defaultTimeScale
    /// (1) otherwise; both are read on each access, so changing them takes effect at once.
    /// </summary>
    public static float TimeScale
    {
        get
        {
            if (SingletonInstance<CheatsManager>.Instance.Active)
            {
                return defaultCheatTimeScale;
            }

            return defaultTimeScale;
        }
    }
}
