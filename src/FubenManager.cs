/*
 * Keeps static client-side fuben state and wraps the socket and proto requests around it. Update
 * sends 6200 and waits for both replies, 6201 with the fuben list and 6209 with the chapter list,
 * before it dispatches "update" through the private dispatcher. Later Update calls dispatch
 * straight from the cached lists until Clear or ClearCache resets the flags. Enter, finish and
 * SaodangFuben requests each store one callback and register a reply listener that removes itself.
 * A separate part records, per map, which NPC or building ids were defeated, by listening to
 * FightManager win and fail events between AddMapCD and RemoveMapCD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ProtoMsg;

public class FubenManager
{
    #region 事件
    /// <summary>
    /// Shared by the static wrappers below. This class itself dispatches only "update" and
    /// "updateUnfinishedFuben" through it.
    /// </summary>
    static private EventDispatcher _eventDispatcher = new EventDispatcher();

    static public bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    static public void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    static public void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    static public void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
    #endregion


    #region 变量
    /// <summary>
    /// 当前可进入副本
    /// </summary>
    static int currentUnfinishedFuben = -1;
    /// <summary>
    /// 是否监听了
    /// </summary>
    static bool hasListen = false;
    /// <summary>
    /// 副本信息是否已获取
    /// </summary>
    static bool hasUpdate_6201 = false;
    /// <summary>
    /// 副本挑战信息是否已获取
    /// </summary>
    static bool hasUpdate_6209 = false;
    /// <summary>
    /// 玩家副本信息
    /// </summary>
    static List<FubenInfo> fubenList = new List<FubenInfo>();
    /// <summary>
    /// 玩家副本挑战信息
    /// </summary>
    static List<FubenChapterInfo> fubenChaperList = new List<FubenChapterInfo>();
    /// <summary>
    /// 副本内NPC阵亡记录
    /// </summary>
    static public Dictionary<int, List<int>> fubenNpcCDMap = new Dictionary<int, List<int>>();
    /// <summary>
    /// 副本内BOSS副本ID，用于记录是否死亡
    /// </summary>
    static public int currentBossFubenID = 0;
    /// <summary>
    /// 当前记录的地图id
    /// </summary>
    static private int currentCDMapId = 0;
    /// <summary>
    /// 当前的boss战是否死亡
    /// </summary>
    static private bool isBossKilled = false;
    /// <summary>
    /// 临时记录的建筑ID
    /// </summary>
    static private int currentBuildFubenId = 0;
    /// <summary>
    /// 临时记录的建筑id
    /// </summary>
    static private int currentBuildId = 0;

    /// <summary>
    /// 副本入口回调
    /// </summary>
    static Action<Cmd_6203> enterCallback;
    /// <summary>
    /// 副本结束回调
    /// </summary>
    static Action<Cmd_6205> finishCallback;
    /// <summary>
    /// 副本扫荡回调
    /// </summary>
    static Action<Cmd_6207> saodangCallback;

    /// <summary>
    /// These hold the arguments of the last FinishFuben call, so that onBoxRewardBack can send the
    /// same reward request after the box reply arrives. stAckTrapBoxReward holds that reply until
    /// onCmd_6205 merges it.
    /// </summary>
    private static ProtoMsg.stAckTrapBoxReward_SC stAckTrapBoxReward;
    private static int finishFuBenID;
    private static int finishFuBenStar;
    private static int finishAddFubenId;
    private static List<ItemSimpleInfo> finishItemList;

    #endregion
    /// <summary>
    /// 获取当前记录的地图中BOSS的副本ID
    /// </summary>
    static int getCDMapBossFubenID()
    {
        // Looks up by currentCDMapId, so AddMapCD sets that field before calling here.
        MapElementConf mapData = ConfigManager.Instance.mapElementConfMap[currentCDMapId];
        NpcNode[] nodes = mapData.npcNodes;
        // Returns the fubenId of the first NPC node whose config has funcType 12 and a positive
        // fubenId, or 0 when the map has none.
        for (int i = 0; i < nodes.Length; i++)
        {
            NpcConf npcData = ConfigManager.Instance.getNpcConfByID(nodes[i].id);
            if (npcData.funcType == 12 && npcData.fubenId > 0)
                return npcData.fubenId;
        }
        return 0;
    }
    /// <summary>
    /// 检查物体是否处于cd中
    /// </summary>
    static public bool CheckIsCDing(int mapID, int objectId)
    {
        // A map without an entry reports every object as not in CD. That covers a map never passed
        // to AddMapCD and the state after RemoveMapCD or Clear.
        if (fubenNpcCDMap.ContainsKey(mapID))
        {
            List<int> objectList = fubenNpcCDMap[mapID];
            // Linear search over the map's defeated ids. Duplicate ids in the list do not change
            // the result.
            return objectList.IndexOf(objectId) == -1 ? false : true;
        }
        return false;
    }

    static public void AddMapCD(int mapId)
    {
        // Repeated calls with a map id that is already tracked do nothing, so the request and the
        // win/fail listeners are not duplicated for that map.
        if (!fubenNpcCDMap.ContainsKey(mapId))
        {
            //创建副本地图怪物CD
            ProtoMsg.stReqBeginTrapBox_CS msg = new ProtoMsg.stReqBeginTrapBox_CS();
            ProtoManager.Send<ProtoMsg.stReqBeginTrapBox_CS>(msg);

            BuildManager.Instance.clearMapFubenInfo();
            // Must be set before getCDMapBossFubenID, which reads it.
            currentCDMapId = mapId;
            //先把副本内的boss副本ID记录下来
            currentBossFubenID = getCDMapBossFubenID();
            Toolbar.Instance.UpdateFuBenRes();
            // AddBuildCD and onSetObjectCD append defeated ids to this empty list.
            fubenNpcCDMap[mapId] = new List<int>();
            FightManager.AddEventListener("win", onSetObjectCD);
            FightManager.AddEventListener("fail", onSetObjectCD);
            // A newly tracked map starts with the boss not killed. IsFubenComplete reads this
            // flag.
            isBossKilled = false;
        }
    }

    static public void RemoveMapCD()
    {
        // A currentCDMapId of 0 means no map is tracked. A second call therefore leaves the
        // listeners and BuildManager alone.
        if (currentCDMapId > 0)
        {
            FightManager.RemoveEventListener("win", onSetObjectCD);
            FightManager.RemoveEventListener("fail", onSetObjectCD);
            BuildManager.Instance.clearMapFubenInfo();
            // Clears the lists of every map, not only the current one.
            fubenNpcCDMap.Clear();
            currentCDMapId = 0;
        }
    }

    static public void AddBuildCD(int id, int fubenId)
    {
        // With fubenId 0 the object is marked defeated at once. This needs an entry for
        // currentCDMapId from AddMapCD, or the Dictionary indexer throws KeyNotFoundException.
        if (fubenId == 0)
        {
            List<int> objectList = fubenNpcCDMap[currentCDMapId];
            objectList.Add(id);
        }
        else
        {
            currentBuildFubenId = fubenId;
            currentBuildId = id;
        }
    }

    /// <summary>
    /// 记录物体是否死亡
    /// </summary>
    static private void onSetObjectCD(BaseEvent obj)
    {
        // The cast assumes FightManager sends a FightResultEvent whose data is the int fubenId of
        // the fight.
        FightResultEvent evt = obj as FightResultEvent;
        int fubenId = (int)evt.data;
        // This check runs before the win/fail branch, so a fight in Global.defaultGuideMap marks
        // the boss killed whether it was won or lost.
        if (fubenId == Global.defaultGuideMap)
        {
            isBossKilled = true;
        }
        if (evt.Type == "win")
        {
            if (fubenNpcCDMap.ContainsKey(currentCDMapId) && fubenNpcCDMap.ContainsKey(currentCDMapId))
            {
                List<int> objectList = fubenNpcCDMap[currentCDMapId];
                //是否是在建筑中
                if (fubenId == currentBuildFubenId)
                {
                    objectList.Add(currentBuildId);
                    currentBuildFubenId = 0;
                    currentBuildId = 0;
                }
                else
                {
                    // Reverse lookup in npcMap. If nothing matches, GetMonsterIdByFubenId returns
                    // 0 and 0 is added to the list.
                    int monsterId = GetMonsterIdByFubenId(fubenId);
                    objectList.Add(monsterId);
                    NpcConf confd = !ConfigManager.Instance.npcMap.ContainsKey(monsterId) ? null : ConfigManager.Instance.npcMap[monsterId];
                    //判断是否是boss副本
                    if (confd != null && confd.funcType == 12)
                        isBossKilled = true;
                }
            }
        }
        else
        {
            // A fail drops any pending building, so that building stays undefeated.
            currentBuildFubenId = 0;
            currentBuildId = 0;
        }
    }

    /// <summary>
    /// 副本是否完成
    /// </summary>
    static public bool IsFubenComplete()
    {
        // True after a win against an NPC with funcType 12, or after any fight in
        // Global.defaultGuideMap, since the last Clear or the last AddMapCD for a new map.
        return isBossKilled;
    }

    static public void Setup()
    {
        // Registered for the whole session. This class never removes it.
        SocketManager.AddCmdListener(6216, OnFightingResultError);
    }

    static void OnFightingResultError(BaseEvent be)
    {
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗结算失败，请检查网络是否异常！"), 1.5f);
        FightManager.Instance.Quit(true);
    }

    /// <summary>
    /// 清理，退出清理
    /// </summary>
    static public void Clear()
    {
        // Resetting both flags makes the next Update request 6200 again. hasListen stays true
        // because the 6201 and 6209 listeners remain registered.
        hasUpdate_6201 = false;
        hasUpdate_6209 = false;
        // Runs while currentCDMapId is still set, so the fight listeners are removed before the
        // maps are cleared.
        RemoveMapCD();
        fubenList.Clear();
        fubenChaperList.Clear();
        fubenNpcCDMap.Clear();
        currentBuildFubenId = 0;
        currentBuildId = 0;
        isBossKilled = false;
        BufferManager.SetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE, false);
    }

    /// <summary>
    /// 副本信息
    /// </summary>
    static public int CurrentUnfinishedFuben
    {
        get
        {
            return currentUnfinishedFuben;
        }
        set
        {
            // Assigning the same value raises nothing. Every real change dispatches
            // "updateUnfinishedFuben" with no payload.
            if (currentUnfinishedFuben != value)
            {
                currentUnfinishedFuben = value;
                DispathcEvent(new FubenEvent("updateUnfinishedFuben", null, null));
            }
        }
    }

    static public void CheckCurrentUnfinishedFuben()
    {
        // Walks fubenList in server order and stops at the first entry with 0 stars. That entry
        // becomes current only if its config Type is 1; otherwise the loop still stops and the
        // value stays unchanged.
        foreach (FubenInfo info in fubenList)
        {
            if (info.Star == 0)
            {
                if (ConfigManager.Instance.fubenMap[info.ID].Type == 1)
                    CurrentUnfinishedFuben = info.ID;
                break;
            }
        }
        // Applies only while the value is still the starting -1. Example: the list [A with 3
        // stars, B with 0 stars and Type 2] leaves -1, which then becomes 0. A later pass that
        // finds nothing keeps the earlier value.
        if (CurrentUnfinishedFuben == -1)
            CurrentUnfinishedFuben = 0;
    }

    static public void Update()
    {
        // When both replies are cached, listeners get "update" at once, with no request sent.
        if (hasUpdate_6201 && hasUpdate_6209)
            DispathcEvent(new FubenEvent("update", null, null));
        else
        {
            // hasListen makes the listeners register only once. They are never removed, so every
            // later 6201 or 6209 reply refreshes the cache, requested or not.
            if (!hasListen)
            {
                hasListen = true;
                SocketManager.AddCmdListener(6201u, onCmd_6201);
                SocketManager.AddCmdListener(6209u, onCmd_6209);
            }
            // The single 6200 request is answered by both 6201 and 6209, and "update" fires from
            // whichever handler completes the pair.
            SocketManager.Send(6200u);
        }
    }

    /// <summary>
    /// Unlike Clear, this keeps the lists, the map CD state and the listeners. Only the next Update
    /// fetches again.
    /// </summary>
    static public void ClearCache()
    {
        hasUpdate_6201 = false;
        hasUpdate_6209 = false;
    }

    static private void onCmd_6201(BaseEvent e)
    {
        SocketEvent evt = (SocketEvent)e;
        Cmd_6201 cmd = new Cmd_6201(evt.Data);
        // Replaces the reference, so a list returned earlier by GetList keeps its old contents.
        fubenList = cmd.FubenList;
        // Runs before the flag is set, so any "updateUnfinishedFuben" dispatch comes before
        // "update".
        CheckCurrentUnfinishedFuben();
        hasUpdate_6201 = true;    
        // The 6209 flag may still be false here. The event then waits for onCmd_6209, so the order
        // of the two replies does not matter.
        if (hasUpdate_6201 && hasUpdate_6209)
            DispathcEvent(new FubenEvent("update", null, null));
    }

    static private void onCmd_6209(BaseEvent e)
    {
        SocketEvent evt = (SocketEvent)e;
        Cmd_6209 cmd = new Cmd_6209(evt.Data);
        // Replaces the reference in the same way as onCmd_6201 does.
        fubenChaperList = cmd.ChapterList;
        hasUpdate_6209 = true;
        if (hasUpdate_6201 && hasUpdate_6209)
            DispathcEvent(new FubenEvent("update", null, null));
    }

    /// <summary>
    /// 通过副本ID获取副本
    /// </summary>
    /// <param name="fubenID">副本ID</param>
    static public bool Contains(int fubenID)
    {
        foreach (FubenInfo info in fubenList)
        {
            if (info.ID == fubenID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 通过副本ID获取本地信息
    /// </summary>
    /// <param name="fubenID">副本ID</param>
    static public FubenInfo GetInfo(int fubenID)
    { 
        // Returns null when the id is not in fubenList. SaodangFuben calls Contains before using
        // this.
        foreach (FubenInfo info in fubenList)
        {
            if (info.ID == fubenID)
                return info;
        }
        return null;
    }

    static public List<FubenInfo> GetList()
    { 
        // Returns the cached list itself. Clear empties it in place, while onCmd_6201 replaces it.
        return fubenList;
    }

    static public bool GetChapterIsOpen(int chapterID)
    {
        foreach (FubenInfo info in fubenList)
        {
            // A chapter counts as open once any of its fubens appears in the player's list. The
            // fubenMap lookup expects a config for every listed id.
            if (ConfigManager.Instance.fubenMap[info.ID].ChapterID == chapterID)
            {
                return true;
            }
        }
        return false;
    }

    static public int GetChapterTotalStars(int chapterId)
    {
        int totolStars = 0;
        foreach (FubenInfo info in fubenList)
        {
            // Reads ChapterID through info.FubenConf. Example: fubens of the chapter with 3, 2 and
            // 0 stars give 5.
            if (info.FubenConf.ChapterID == chapterId)
            {
                totolStars += info.Star;
            }
        }
        return totolStars;
    }

    /// <summary>
    /// 通过副本章节ID获取副本
    /// </summary>
    /// <param name="chapterID">章节ID</param>
    static public bool ContainsChapter(int chapterID)
    {
        foreach (FubenChapterInfo info in fubenChaperList)
        {
            if (info.id == chapterID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 通过副本章节ID获取本地信息
    /// </summary>
    /// <param name="chapterID">副本章节ID</param>
    static public FubenChapterInfo GetChapterInfo(int chapterID)
    {
        foreach (FubenChapterInfo info in fubenChaperList)
        {
            if (info.id == chapterID)
                return info;
        }
        return null;
    }

    static public List<FubenChapterInfo> GetChapterList()
    {
        return fubenChaperList;
    }

    /// <summary>
    /// 进入副本
    /// </summary>
    /// <param name="fubenID">副本ID</param>
    static public void EnterFuben(int fubenID,Action<Cmd_6203> callback = null)
    {
        // Overwrites any earlier callback, so only the latest EnterFuben caller is answered.
        enterCallback = callback;
        // Added on each call and removed in onCmd_6203, so each request is handled once.
        SocketManager.AddCmdListener(6203u, onCmd_6203);
        SocketManager.Send(6202u, fubenID);
    }

    static public void onCmd_6203(BaseEvent e)
    {
        // Removed first, so the handler runs once per registration. The reply is parsed only when
        // a callback exists.
        SocketManager.RemoveCmdListener(6203u, onCmd_6203);
        SocketEvent evt = (SocketEvent)e;
        if(enterCallback != null)
            enterCallback(new Cmd_6203(evt.Data));
    }

    /// <summary>
    /// 副本结束
    /// </summary>
    /// <param name="fubenID">副本ID</param>
    static public void FinishFuben(int fubenID, int star, int addFubenId = 0, List<ItemSimpleInfo> list = null,Action<Cmd_6205> callback = null)
    {
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("副本结算") + fubenID);
        }

        int type = ConfigManager.Instance.fubenMap[fubenID].Type;
        finishCallback = callback;

        // Cleared so that onCmd_6205 does not merge a box reply left over from an earlier finish.
        stAckTrapBoxReward = null;

        // Saved for onBoxRewardBack, which sends the same reward request once the box reply
        // arrives.
        finishFuBenID = fubenID;
        finishFuBenStar = star;
        finishAddFubenId = addFubenId;
        finishItemList = list;

        // BossType 1 takes two steps: stReqTrapBoxReward_CS first, then 6204 from onBoxRewardBack.
        // Any other BossType sends 6204 directly.
        if (ConfigManager.Instance.fubenMap[fubenID].BossType == 1)
        {
            if (Global.IsDebug)
            {
                Debug.Log(LanguageXml.GetLanguage("发送副本宝箱协议"));
            }
            ProtoMsg.stReqTrapBoxReward_CS data = new ProtoMsg.stReqTrapBoxReward_CS();
            ProtoManager.Send<ProtoMsg.stReqTrapBoxReward_CS>(data);
            ProtoManager.AddMsgListener<stAckTrapBoxReward_SC>(onBoxRewardBack);
        }
        else
        {
            SocketManager.AddCmdListener(6205u, onCmd_6205);
            if (Global.IsDebug)
            {
                Debug.Log(LanguageXml.GetLanguage("副本管理中请求副本奖励") + fubenID);
            }
            RequestFubenReward(fubenID, star, addFubenId, list);
        }
    }

    static public void FinishFubenNotInList(int fubenID, int star, int addFubenId, List<ItemSimpleInfo> list = null, Action<Cmd_6205> callback = null)
    {
        // Skips the fubenMap lookups and the box step, and leaves the saved finish fields
        // unchanged.
        finishCallback = callback;
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("完成了没有在副本列表中的副本") + fubenID);
        }
        SocketManager.AddCmdListener(6205u, onCmd_6205);
        RequestFubenReward(fubenID, star, addFubenId, list);
    }

    static private void RequestFubenReward(int fubenID, int star, int addFubenId, List<ItemSimpleInfo> list = null)
    {
        // The payload is unsigned ints in this order: fubenID, star, addFubenId, item count, then
        // an ID and Count pair per item. Example: fuben 101, 3 stars, no extra id and one item (5,
        // 2) writes 101, 3, 0, 1, 5, 2.
        ByteArray bytes = new ByteArray();
        bytes.WriteUnsignedInt((uint)fubenID);
        bytes.WriteUnsignedInt((uint)star);
        bytes.WriteUnsignedInt((uint)addFubenId);
        if (list == null)
        {
            bytes.WriteUnsignedInt(0);
        }
        else
        {
            bytes.WriteUnsignedInt((uint)list.Count);
            foreach (var item in list)
            {
                bytes.WriteUnsignedInt((uint)item.ID);
                bytes.WriteUnsignedInt((uint)item.Count);
            }
        }
        SocketManager.Send(6204u, bytes);
    }

    static public void onCmd_6205(BaseEvent e)
    {
        // Removed before parsing, matching the AddCmdListener in each finish path.
        SocketManager.RemoveCmdListener(6205u, onCmd_6205);
        SocketEvent evt = (SocketEvent)e;
        Cmd_6205 cmd = new Cmd_6205(evt.Data);
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("副本管理中副本结束了6205返回了") + cmd.FubenID);
        }
        // Set only on the BossType 1 path. Box items are appended to the server's BonusList, and
        // the coins add the fuben's config GoldBonus. Example: 40 box coins and a GoldBonus of 60
        // give fubenCoins 100.
        if (stAckTrapBoxReward != null)
        {
            if (stAckTrapBoxReward.boxnum > 0 || stAckTrapBoxReward.coins > 0)
            {
                cmd.isBoxReward = true;
                for (int i = 0; i < stAckTrapBoxReward.rwdInfo.Count; i++)
                {
                    ItemSimpleInfo item = new ItemSimpleInfo(null);
                    item.ID = (int)stAckTrapBoxReward.rwdInfo[i].itemId;
                    item.Count = (int)stAckTrapBoxReward.rwdInfo[i].itemNum;
                    cmd.BonusList.Add(item);
                }

                cmd.boxNum = stAckTrapBoxReward.boxnum;
                cmd.fubenCoins = stAckTrapBoxReward.coins + ConfigManager.Instance.fubenMap[finishFuBenID].GoldBonus;
                // Cleared only when merged. A reply with no boxes and no coins stays stored until
                // the next FinishFuben clears it.
                stAckTrapBoxReward = null;
            }

        }

        if (finishCallback != null)
        {
            if (Global.IsDebug)
            {
                Debug.Log(LanguageXml.GetLanguage("执行回调结算面板函数"));
            }
            finishCallback(cmd);
        }
        
    }

    public static void onBoxRewardBack(BaseEvent e)
    {
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("副本结束宝箱协议返回 之后请求副本奖励") + finishFuBenID);
        }
        // Removed on the first reply, like the socket listeners.
        ProtoManager.RemoveMsgListener<stAckTrapBoxReward_SC>(onBoxRewardBack);
        ProtoEvent evt = (ProtoEvent)e;

        stAckTrapBoxReward = evt.GetData<stAckTrapBoxReward_SC>();
        SocketManager.AddCmdListener(6205u, onCmd_6205);
        // Uses the values FinishFuben saved, since this handler receives only the proto event.
        RequestFubenReward(finishFuBenID, finishFuBenStar, finishAddFubenId, finishItemList);
    }
    /// <summary>
    /// 副本扫荡
    /// </summary>
    /// <param name="fubenID">副本ID</param>
    static public void SaodangFuben(int fubenID, Action<Cmd_6207> callback = null, int time = 0)
    {
        // An unknown id returns silently, and the callback is never called.
        if (!FubenManager.Contains(fubenID))
            return;
        saodangCallback = callback;

        // A time of 0 means the stored PassTime of that fuben is used. GetInfo cannot return null
        // here after the Contains check.
        if (time == 0)
        {
            FubenInfo info = GetInfo(fubenID);
            time = info.PassTime;
        }
        
        SocketManager.AddCmdListener(6207u, onCmd_6207);
        // Sent as a two-element object array: the fuben id, then the time.
        SocketManager.Send(6206u, new object[] { fubenID, time });
    }

    static public void onCmd_6207(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6207u, onCmd_6207);
        SocketEvent evt = (SocketEvent)e;
        if (saodangCallback != null)
            saodangCallback(new Cmd_6207(evt.Data));
    }

    static public int GetFubenIdByMonsterId(int monsterId)
    {
        // Returns 0 for an unknown monster id or a null config entry, so 0 also means no fuben.
        if (ConfigManager.Instance.npcMap.ContainsKey(monsterId))
        {
            NpcConf monster = ConfigManager.Instance.npcMap[monsterId];
            if (monster != null)
            {
                return monster.fubenId;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }
    static public int GetMonsterIdByFubenId(int fubenId)
    {
        // Reverse search over all NPC configs. The first NPC with that fubenId, in the enumeration
        // order of npcMap.Values, wins; the result is 0 if none matches.
        foreach (NpcConf conf in ConfigManager.Instance.npcMap.Values)
        {
            if (conf.fubenId == fubenId)
            {
                return conf.ID;
            }
        }
        return 0;
    }
}
