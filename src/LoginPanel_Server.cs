/*
 * Lets the player pick a login server. OnShow asks LoginManager for the list, and OnGetServerList
 * fills the last-login button and builds the left grid: my servers, recommended servers, then one
 * entry per block of ten display numbers. It then preselects my servers, or else the recommended
 * ones. Clicking a left entry clears the right grid and refills it through CreateServerList;
 * clicking a server with status 0 sets LoginManager.ServerID and hides the panel. columnLabel
 * holds the highlighted left entry, and _currentColumn holds the chosen block, or -1 for the two
 * fixed lists.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class LoginPanel_Server : AppModule
{
    private UIButton _lastBtn;
    private UILabel _lastNameLabel;
    private UILabel _lastStatusLabel;

    private UIGrid _leftGrid;
    /// <summary>
    /// Block indices in the order they are first met in the server list; block i holds display
    /// numbers 10·i to 10·i+9.
    /// </summary>
    private List<int> _columnList = new List<int>();

    private UILabel UILabel_20;
    private UILabel UILabel_21;
    private UILabel serverNameTxt;
    private UILabel columnLabel;
    private UIGrid _rightGrid;
    private List<ServerInfo> myServerList;
    private List<ServerInfo> recommendServerList;

    /// <summary>
    /// -1 while a fixed list (mine or recommended) is shown; otherwise the block index parsed from
    /// the clicked entry's name.
    /// </summary>
    private int _currentColumn = -1;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);

        UILabel_20 = transform.Find("UILabel_20").GetComponent<UILabel>();
        UILabel_21 = transform.Find("UILabel_21").GetComponent<UILabel>();
        serverNameTxt = transform.Find("serverNameTxt").GetComponent<UILabel>();

        // Both header labels and the list title stay hidden until a left entry is chosen.
        SetLabelActive(false, false);

        _lastBtn = CommonUtil.GetComponent<UIButton>(transform, "lastBtn");
        _lastNameLabel = CommonUtil.GetComponent<UILabel>(transform, "lastBtn/lastNameLabel");
        _lastStatusLabel = CommonUtil.GetComponent<UILabel>(transform, "lastBtn/lastStatusLabel");

        _leftGrid = CommonUtil.GetComponent<UIGrid>(transform, "leftPanel/leftGrid");
        _rightGrid = CommonUtil.GetComponent<UIGrid>(transform, "rightPanel/rightGrid");

        UITexture bgTexture = transform.Find("bgTexture").GetComponent<UITexture>();
        // Assigns a fresh copy of the background texture loaded from Resources.
        bgTexture.mainTexture = Instantiate(Resources.Load("FixedModule/Texture/loginBg")) as Texture2D;

        UIEventListener.Get(_lastBtn.gameObject).onClick = OnLastClick;
        transform.Find("UILabel_17").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("所有服务器");
        transform.Find("UILabel_18").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("上次登录");
        transform.Find("UILabel_20").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("服务器");

        NguiUtil.CreatUIBgMask(gameObject, false);
        ResizeUtil.AlignToCenter(gameObject);
    }

    protected override void OnShow()
    {
        // OnGetServerList is passed as the callback and builds the rest of the panel.
        LoginManager.GetServerList(OnGetServerList);
    }

    private void OnGetServerList()
    {
        // Unity's overloaded == makes this true once the panel has been destroyed, so a late
        // callback does nothing.
        if (this == null) return;
        // A null list means the request failed: a popup is shown and no grids are built.
        if (LoginManager.ServerList == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重试！"), 1.5f);
            return;
        }

        // With no previous server both labels show a dash. Otherwise the name is the display
        // number passed through StringUtil.RenewZero with width 3, then a dot, then the configured
        // name.
        if (LoginManager.LastServerID == 0)
        {
            _lastNameLabel.text = "-";
            _lastStatusLabel.text = "-";
        }
        else
        {
            if (ConfigManager.Instance.serverMap.ContainsKey((int)LoginManager.LastServerID))
            {
              _lastNameLabel.text = StringUtil.RenewZero(ConfigManager.Instance.serverMap[(int)LoginManager.LastServerID].showId.ToString(), 3) + "." + GetServerName((int)LoginManager.LastServerID);
            }
            ServerInfo lastServerInfo = LoginManager.GetServerInfo(LoginManager.LastServerID);
            if (lastServerInfo != null)
            {
                // A non-zero status is shown grey. Otherwise fewer than 10 online is green, e.g.
                // 9, and 10 or more is red. A last server missing from the list is also shown red.
                if (lastServerInfo.Status != 0)
                {
                    _lastStatusLabel.text = LanguageXml.GetLanguage("维护");
                    _lastStatusLabel.color = Color.grey;
                }
                else if (lastServerInfo.OnlineCnt < 10)
                {
                    _lastStatusLabel.text = LanguageXml.GetLanguage("正常");
                    _lastStatusLabel.color = Color.green;
                }
                else
                {
                    _lastStatusLabel.text = LanguageXml.GetLanguage("爆满");
                    _lastStatusLabel.color = Color.red;
                }
            }
            else
            {
                _lastStatusLabel.text = LanguageXml.GetLanguage("爆满");
                _lastStatusLabel.color = Color.red;
            }
        }

        foreach (ServerInfo info in LoginManager.ServerList)
        {
            // The block index is the display number divided by ten, e.g. showId 25 gives 2. Every
            // listed server must have an entry in serverMap, or this lookup throws.
            int c = (int)Math.Floor((double)(ConfigManager.Instance.serverMap[(int)info.ID].showId / 10));
            if (!_columnList.Contains(c))
            {
                _columnList.Add(c);
            }
        }

        GameObject go;

        // The two fixed entries go first and are kept in locals so the default selection below can
        // highlight them.
        go = Main.Instance.StartLoadGrid("UI_LOGIN_SERVER_ITEM_1");
        CommonUtil.GetComponent<UILabel>(go.transform, "columnLabel").text = LanguageXml.GetLanguage("我的服务器");
        UIEventListener.Get(go).onClick = OnMyServerList;
        _leftGrid.AddChild(go.transform);
        GameObject myServerGo = go;

        go = Main.Instance.StartLoadGrid("UI_LOGIN_SERVER_ITEM_1");
        CommonUtil.GetComponent<UILabel>(go.transform, "columnLabel").text = LanguageXml.GetLanguage("推荐服务器");
        UIEventListener.Get(go).onClick = OnRecommendServerList;
        _leftGrid.AddChild(go.transform);
        GameObject recommendGo = go;

        foreach (int i in _columnList)
        {
            go = Main.Instance.StartLoadGrid("UI_LOGIN_SERVER_ITEM_1");
            // The block index is stored in the object name for OnColumnClick to read back. The
            // label spans 1+10·i to 10+10·i, e.g. 21 to 30 for i = 2, each passed through
            // RenewZero with width 3.
            go.name = i.ToString();
            CommonUtil.GetComponent<UILabel>(go.transform, "columnLabel").text = StringUtil.RenewZero((1 + i * 10).ToString(), 3) + "-" + StringUtil.RenewZero((10 + i * 10).ToString(), 3);
            UIEventListener.Get(go).onClick = OnColumnClick;
            _leftGrid.AddChild(go.transform);
        }

        myServerList = new List<ServerInfo>();
        recommendServerList = new List<ServerInfo>();

        // Both lists follow the order of LoginManager.ServerList, not the order of the saved ID
        // lists; break stops after the first matching ID.
        foreach (ServerInfo info in LoginManager.ServerList)
        {
            foreach (uint id in SettingManager.Instance.MyServerList)
            {
                if (info.ID == id)
                {
                    myServerList.Add(info);
                    break;
                }
            }

            foreach (uint id in Main.Instance.RecommendServerList)
            {
                if (info.ID == id)
                {
                    recommendServerList.Add(info);
                    break;
                }
            }
        }

        // If neither list has entries, nothing is preselected and the right grid stays empty.
        if (myServerList.Count > 0)
        {
            OnMyServerList(myServerGo);
        }
        else if (recommendServerList.Count > 0)
        {
            OnRecommendServerList(recommendGo);
        }
    }

    /// <summary>
    /// The first flag toggles the two header labels used for a block; the second toggles the title
    /// used for the fixed lists.
    /// </summary>
    private void SetLabelActive(bool isShow1, bool isShow2)
    {
        UILabel_20.gameObject.SetActive(isShow1);
        UILabel_21.gameObject.SetActive(isShow1);
        serverNameTxt.gameObject.SetActive(isShow2);
    }

    void OnMyServerList(GameObject go)
    {
        SetSelectServerLabel(go);
        SetLabelActive(false, true);
        serverNameTxt.text = LanguageXml.GetLanguage("我的服务器");

        _currentColumn = -1;

        NguiUtil.RemoveGridAllChildren(_rightGrid);

        foreach (ServerInfo info in myServerList)
        {
            CreateServerList(info);
        }
    }

    void OnRecommendServerList(GameObject go)
    {
        SetSelectServerLabel(go);
        SetLabelActive(false, true);
        serverNameTxt.text = LanguageXml.GetLanguage("推荐服务器");

        _currentColumn = -1;

        NguiUtil.RemoveGridAllChildren(_rightGrid);

        foreach (ServerInfo info in recommendServerList)
        {
            CreateServerList(info);
        }
    }

    void OnLastClick(GameObject go)
    {
        // Only an existing server with status 0 is accepted: it becomes ServerID and
        // UI_LOGIN_FIRST opens. Otherwise the click does nothing.
        ServerInfo serverInfo = LoginManager.GetServerInfo(LoginManager.LastServerID);
        if (serverInfo != null && serverInfo.Status == 0)
        {
            LoginManager.ServerID = LoginManager.LastServerID;
            ModuleManager.Show(ModuleEnum.UI_LOGIN_FIRST);
        }
    }

    void OnColumnClick(GameObject go)
    {
        SetSelectServerLabel(go);
        SetLabelActive(true, false);
        // The header shows the same range text as the clicked entry.
        UILabel_21.text = go.transform.Find("columnLabel").GetComponent<UILabel>().text;

        // The name was set to the block index when the entry was built.
        _currentColumn = Convert.ToInt32(go.name);

        NguiUtil.RemoveGridAllChildren(_rightGrid);

        // Lists only the servers of the clicked column.
        foreach (ServerInfo info in LoginManager.ServerList)
        {
            if (ConfigManager.Instance.serverMap[(int)info.ID].showId / 10 == _currentColumn)
            {
                CreateServerList(info);
            }
        }
    }

    private void SetSelectServerLabel(GameObject go)
    {
        // The previous highlight is reset to white before the new entry turns yellow, so only one
        // left entry stays highlighted.
        if (columnLabel != null)
        {
            columnLabel.color = Color.white;
        }
        columnLabel = go.transform.Find("columnLabel").GetComponent<UILabel>();
        columnLabel.color = new Color(1, 1, 0);
    }

    private void CreateServerList(ServerInfo info)
    {
        var go = Main.Instance.StartLoadGrid("UI_LOGIN_SERVER_ITEM_2");
        // Keeping the ID in the name lets OnServerClick look the server up again.
        go.name = info.ID.ToString();
        UIEventListener.Get(go).onClick += OnServerClick;
        _rightGrid.AddChild(go.transform);

        // Relies on the item prefab's label order: the first label gets the server name and the
        // second the status, which uses the same colour rule as the last-login button.
        UILabel[] labels = go.GetComponentsInChildren<UILabel>();
        labels[0].text = ConfigManager.Instance.serverMap[(int)info.ID].Name;
        if (info.Status != 0)
        {
            labels[1].text = LanguageXml.GetLanguage("维护");
            labels[1].color = Color.grey;
        }
        else if (info.OnlineCnt < 10)
        {
            labels[1].text = LanguageXml.GetLanguage("正常");
            labels[1].color = Color.green;
        }
        else
        {
            labels[1].text = LanguageXml.GetLanguage("爆满");
            labels[1].color = Color.red;
        }
    }

    void OnServerClick(GameObject go)
    {
        // Parses the ID stored by CreateServerList. An unknown ID is ignored, and a server with
        // non-zero status opens the notification panel instead of being selected.
        uint serverID = Convert.ToUInt32(go.name);
        ServerInfo serverInfo = LoginManager.GetServerInfo(serverID);
        if (serverInfo != null)
        {
            if (serverInfo.Status == 0)
            {
                LoginManager.ServerID = serverID;
                Hide();
            }
            else
            {
                ModuleManager.Show(ModuleEnum.UI_SYS_TEXT_NOTIFY_PANEL, null, false);
            }
        }
    }

    private string GetServerName(int serverID)
    {
        if (ConfigManager.Instance.serverMap.ContainsKey(serverID))
        {
            return ConfigManager.Instance.serverMap[serverID].Name;
        }

        // Fallback name for IDs absent from serverMap.
        return LanguageXml.GetLanguage("测试服");
    }
}
