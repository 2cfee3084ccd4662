/*
 * Keeps the red-dot markers on the toolbar's app buttons in step with the server. A proto notify
 * list either adds function IDs (atype 0) to AppOpenManager.addRedpointIdList or removes them
 * (atype 1), dispatching one event per change. Refresh then rebuilds the markers. Each listed ID
 * and its configured parent button get a RedPoint, other buttons lose it, and each button
 * container is marked if any child is listed. A second proto message shows or hides count badges,
 * and two socket commands send their value back under another command.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class CmdListener_6781 : EventDispatcher {

    /// <summary>
    /// Last received atype; it only selects the branch taken in OnCmd_6781.
    /// </summary>
    private static uint type;

    public CmdListener_6781()
    {
    }

    public static void  Setup()
    {
        ProtoManager.AddMsgListener<stFuncNotifyList_SC>(OnCmd_6781);
        ProtoManager.AddMsgListener<stFuncNotifyListEx_SC>(OnFuncNotifyCount);
        SocketManager.AddCmdListener(SocketCmdEnum._6895 , onCmd_6895);
        SocketManager.AddCmdListener(SocketCmdEnum._6897 , onCmd_6897);
    }

    public static void onCmd_6895(BaseEvent e) {
        SocketEvent sEvent = (SocketEvent)e;
        ByteArray sData = sEvent.Data;
        Cmd_6895 _cmd_6895 = new Cmd_6895(sData);
        Debug.Log("###### onCmd_6895 testOne" + _cmd_6895.value);
        ByteArray data = new ByteArray();
        data.WriteUnsignedInt(_cmd_6895.value);
        SocketManager.Send(SocketCmdEnum._6894,data);
    }

    public static void onCmd_6897(BaseEvent e) {
        
        SocketEvent sEvent = (SocketEvent)e;
        ByteArray sData = sEvent.Data;
        Cmd_6897 _cmd_6897 = new Cmd_6897(sData);
        Debug.Log("###### onCmd_6897 testTwo " + _cmd_6897.value);
        ByteArray data = new ByteArray();
        data.WriteUnsignedInt(_cmd_6897.value);
        SocketManager.Send(SocketCmdEnum._6896, data);
    }

    /// <summary>
    /// Removes the app's red dot, if it has one, and refreshes the markers. REMOVE_APP is
    /// dispatched for the app in every case.
    /// </summary>
    public static void Remove(int app)
    {
        if (AppOpenManager.IsHaveRedpint(app))
        {
            AppOpenManager.addRedpointIdList.Remove(app);
            Refresh();
        }
        AppOpenManager.DispathcEvent(new AppOpenEvent(AppOpenEvent.REMOVE_APP, app));
    }

    /// <summary>
    /// Updates every toolbar button whose id matches a function ID. SHOW turns on the button's bg
    /// child and writes param into its countTxt label; HIDE turns bg off. Other atype values change
    /// nothing.
    /// </summary>
    static void OnFuncNotifyCount(BaseEvent be)
    {
        ProtoEvent e = (ProtoEvent)be;
        stFuncNotifyListEx_SC data = e.GetData<stFuncNotifyListEx_SC>();
        foreach (stFuncInfo info in data.funcids)
        {
            foreach (AppInfo appInfo in Toolbar.Instance.GetAppInfoList())
            {
                if (info.funcid == appInfo.id)
                {
                    GameObject icon = appInfo.transform.Find("bg").gameObject;
                    if (data.atype == ShowType.SHOW)
                    {
                        icon.SetActive(true);
                        TextureLoader.SetUILabel(appInfo.transform.Find("countTxt").gameObject);
                        appInfo.transform.Find("countTxt").gameObject.GetComponent<UILabel>().text = info.param.ToString();
                    }
                    else if (data.atype == ShowType.HIDE)
                    {
                        icon.SetActive(false);
                    }
                }
                
            }
        }
    }

    static void  OnCmd_6781(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        stFuncNotifyList_SC data = protoEvent.GetData<stFuncNotifyList_SC>();
        type = data.atype;
        List<uint> list = data.funcids;
        // Type 0 adds only IDs not already listed, so repeated IDs cause no duplicate entries or
        // events.
        if (type == 0)
        {
            for (var i = 0; i < list.Count; i++)
            {
                // ID 46 is skipped unless Global.isOpenVip is set.
                if (!Global.isOpenVip && list[i] == 46)
                {
                    continue;
                }
                if (!AppOpenManager.IsHaveRedpint((int)list[i]) )
                {
                    if (Global.IsDebug)
                    {
                        Debug.Log(LanguageXml.GetLanguage("添加小红点") + list[i]);
                    }
                    AppOpenManager.addRedpointIdList.Add((int)list[i]);
                    AppOpenManager.DispathcEvent(new AppOpenEvent(AppOpenEvent.ADD_RED_POINT, (int)list[i]));
                }
            }
        }
        else if (type == 1)
        {
            // Type 1 removes only IDs that are listed. Other types change nothing but still lead
            // to a refresh.
            for (var i = 0; i < list.Count; i++)
            {
                if ( AppOpenManager.IsHaveRedpint((int)list[i]) )
                {
                    AppOpenManager.addRedpointIdList.Remove((int)list[i]);
                    AppOpenManager.DispathcEvent(new AppOpenEvent(AppOpenEvent.REMOVE_RED_POINT, (int)list[i]));
                }
            }
        }
        Refresh();
    }

    /// <summary>
    /// Works in three passes. First it builds btnList from the listed IDs plus each one's non-zero
    /// parentID from appOpenConfMap, skipping IDs missing from that map. Then it adds or removes a
    /// RedPoint on each toolbar button. Finally it marks the parent containers.
    /// </summary>
    static void Refresh()
    {
        List<int> btnList = new List<int>();
        List<Transform> parentList = new List<Transform>();
        for (var i = 0; i < AppOpenManager.addRedpointIdList.Count; i++)
        {
            if (ConfigManager.Instance.appOpenConfMap.ContainsKey(AppOpenManager.addRedpointIdList[i]))
            {
                int parentId = ConfigManager.Instance.appOpenConfMap[AppOpenManager.addRedpointIdList[i]].parentID;
                // The Contains checks keep btnList free of duplicates when several children share
                // a parent.
                if (!btnList.Contains(AppOpenManager.addRedpointIdList[i]))
                {
                    btnList.Add(AppOpenManager.addRedpointIdList[i]);
                }
                if (parentId != 0 && !btnList.Contains(parentId))
                {
                    btnList.Add(parentId);
                }
            }
        }
        List<AppInfo> appList = Toolbar.Instance.GetAppInfoList();
        for (var i = 0; i < appList.Count; i++)
        {
            if (appList[i] != null)
            {
                if (appList[i].gameObject != null)
                {
                    // A button needs both a listed ID and needRedPoint to get a marker, and an
                    // existing marker is kept rather than added twice.
                    if (btnList.Contains(appList[i].id) && appList[i].needRedPoint)
                    {
                        if (appList[i].gameObject.GetComponent<RedPoint>() == null)
                        {
                            appList[i].gameObject.AddComponent<RedPoint>();
                            // The VIP_PRIVILEGE button gets its marker placed at (70, 70).
                            if (appList[i].id == (int)AppType.VIP_PRIVILEGE)
                            {
                                RedPoint rp = appList[i].gameObject.GetComponent<RedPoint>();
                                rp.LocalPosition = new Vector3(70, 70, 0);
                            }
                        }
                    }
                    else
                    {
                        // Buttons that are not in btnList, or that do not need a red point, lose
                        // any marker they have.
                        UnityEngine.Object.Destroy(appList[i].gameObject.GetComponent<RedPoint>());
                    }
                }
                // Distinct parent transforms are collected for the container pass.
                if (appList[i].parentTransform != null && !parentList.Contains(appList[i].parentTransform))
                {
                    parentList.Add(appList[i].parentTransform);
                }
            }
        }

        for (var i = 0; i < parentList.Count; i++)
        {
            bool isNeedRed = false;
            // A container is marked when any AppInfo below it has an ID in btnList, even one whose
            // needRedPoint is false.
            List<AppInfo> childList = CommonUtil.GetComponentsInChildren<AppInfo>(parentList[i]);
            for (var j = 0; j < childList.Count; j++)
            {
                if (btnList.Contains(childList[j].id))
                {
                    isNeedRed = true;
                    break;
                }
            }
            if (parentList[i] != null && parentList[i].gameObject != null)
            {
                if (isNeedRed)
                {
                    if (parentList[i].gameObject.GetComponent<RedPoint>() == null)
                    {
                        RedPoint rp = parentList[i].gameObject.AddComponent<RedPoint>();
                        // Container markers are placed at (55, 55).
                        rp.LocalPosition = new Vector3(55, 55);
                    }
                }
                else
                {
                    UnityEngine.Object.Destroy(parentList[i].gameObject.GetComponent<RedPoint>());
                }
            }
        }
    }

}

/// <summary>
/// Values of atype in stFuncNotifyListEx_SC: 0 shows the count badge and 1 hides it.
/// </summary>
class ShowType
{
    public const uint SHOW = 0;
    public const uint HIDE = 1;
}
