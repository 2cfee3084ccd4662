/*
 * Keeps which feature ids are open in static lists. OnStFunOpenList replaces appList with a full
 * received list. Each id from OnStRetFunOpen waits in newAppList until CheckNewApp moves it into
 * appList, one id at a time. CheckNewApp only does this in level "100" with no module open, so it
 * is also hooked to the scene-init and module-hide events to retry. A closing drops the id from
 * appList and refreshes the toolbar a frame later. A seen "new" tag is stored as a BufferManager
 * flag at Global.newTagAppOffset plus the id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**系统功能开启统一管理**/
public class AppOpenManager {
    //活动
    private const int activeOpenId = 88;
    public static List<int> appList = new List<int>();
    private static List<int> newAppList = new List<int>();
    public static List<int> addRedpointIdList = new List<int>();

    public static void Clear() {
        newAppList.Clear();
        appList.Clear();
        addRedpointIdList.Clear();
    }

    // 获取当前开启功能列表
    public static void OnStFunOpenList(List<uint> list) {
        appList.Clear();

        foreach(uint id in list) {
            appList.Add((int)id);
        }

        //隐藏不存在子功能的活动功能
        if (list.Contains(activeOpenId)) {
            bool hasChild = false;

            // The activeOpenId entry stays only if some other received id has a config whose
            // parentID is activeOpenId; ids missing from appOpenConfMap count as no child. For
            // example, {88, 5} where 5's parent is 88 keeps 88, while {88, 7} where 7's parent is
            // 3 removes it.
            for (int i = 0; i < list.Count; i++) {
                if (ConfigManager.Instance.appOpenConfMap.ContainsKey((int)list[i]) && ConfigManager.Instance.appOpenConfMap[(int)list[i]].parentID == activeOpenId) {
                    hasChild = true;
                }
            }

            if (!hasChild) {
                appList.Remove(activeOpenId);
            }
        }

        Toolbar.Instance.UpdateApp();

        // Ids left queued by the checks in CheckNewApp are retried when these events fire.
        SceneManager.Instance.AddEventListener("SceneEvent_InitComplete", CheckNewApp);
        ModuleManager.AddEventListener("hide", CheckNewApp);
    }

    // 功能开启
    public static void OnStRetFunOpen(uint id) {
        int newId = (int)id;

        // An id that is already open or already queued is ignored, so a pending id is queued at
        // most once.
        if (!appList.Contains(newId) && !newAppList.Contains(newId)) {
            newAppList.Add(newId);

            CheckNewApp();
        }
    }

    //功能停用
    public static void OnStRetFunClose(uint id) {
        int newId = (int)id;

        if (appList.Contains(newId)) {
            appList.Remove(newId);

            Main.RunInNextFrame(delegate {
                Toolbar.Instance.UpdateApp();
            });
        }
    }

    public static List<int> NewAppList {
        get { return newAppList; }
    }

    /// <summary>
    /// The tag shows until the flag is set; an index past the loaded flags reads false, so the tag
    /// shows then too.
    /// </summary>
    public static bool IsShowNewAppTag(int appId) {
        return !BufferManager.GetBuffer(Global.newTagAppOffset + appId);
    }

    public static void AlreadyShowNewAppTag(int appId) {
        // The flag is written locally only when the reply comes back, and updateNewAppTag runs at
        // that point.
        BufferManager.SetBuffer(Global.newTagAppOffset + appId, true, updateNewAppTag);
    }

    private static void updateNewAppTag() {
        Toolbar.Instance.updateAppNewTag();
    }

    // 功能是否开启了。
    public static bool Contains(int id) {
        return appList != null && appList.Contains(id);
    }
    public static bool IsOpen(int id) {
        return Contains(id);
    }

    // 是否实开启功能或者是新开的
    public static bool CheckFuncIsOpen(int id) {
        // Unlike Contains, this also counts ids still waiting in newAppList.
        if (appList != null) {
            return appList.Contains(id) || newAppList.Contains(id);
        }
        return false;
    }

    //获取提示
    public static string GetAppNotOpenTips(int id) {
        AppOpenConf conf = ConfigManager.Instance.appOpenConfMap[id];

        for (int i = 0; i < conf.conditionList.Count; i++) {
            AppOpenCondition condition= conf.conditionList[i];

            // Only the first condition of type 1 produces a tip, built around its value; if there
            // is no such condition, the result is an empty string.
            if (condition.type == 1) {
                return LanguageXml.GetLanguage("等级达到") + condition.value + LanguageXml.GetLanguage("级后开启");
            }
        }

        return string.Empty;
    }

    // 是否是最刚开的这个
    public static bool CurrentOpen(int id) {
        return newAppList != null && newAppList.Count > 0 && newAppList[0] == id;
    }

    public static void CheckNewApp(BaseEvent e = null) {
        if (newAppList.Count > 0) {
            if (Application.loadedLevelName != "100") {
                return;
            }

            if (ModuleManager.AnyModuleOpen) {
                return;
            }

            int id = newAppList[0];
            AppOpenConf conf = ConfigManager.Instance.appOpenConfMap[id];

            if (!appList.Contains(newAppList[0])) {
                appList.Add(newAppList[0]);
            }

            newAppList.RemoveAt(0);
            Toolbar.Instance.UpdateApp();

            // A noticed id shows the open panel, delayed behind a visible level-up panel, and
            // stops here, so later ids wait for the next hide or scene event. An unnoticed id
            // recurses at once to handle the next one, until the queue is empty or a check fails.
            if (conf.isNotice) {
                //升级界面存在时延后显示
                if (ModuleManager.CheckModuleIsShow(ModuleEnum.UI_LEVEL_UP_PANEL)) {
                    ModuleManager.AddDelayPanel(ModuleEnum.UI_APP_OPEN, id, false, true);
                } else {
                   ModuleManager.Show(ModuleEnum.UI_APP_OPEN, id, true);
                }
            } else {
                Toolbar.Instance.UpdateApp();

                CheckNewApp();
            }
        }
    }

    public static bool IsHaveRedpint(int appId) {
        return addRedpointIdList.Contains(appId);
    }

    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    public static void AddEventListener(string type, Action<BaseEvent> listener) {
        _eventDispatcher.AddEventListener(type, listener);
    }
    
    public static void RemoveEventListener(string type, Action<BaseEvent> listener) {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt) {
        _eventDispatcher.DispatchEvent(evt);
    }
}
