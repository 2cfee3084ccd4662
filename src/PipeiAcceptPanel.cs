using UnityEngine;
using System;
public class PipeiAcceptPanel : AppModule {
    /// <summary>
    /// Name of the invite currently highlighted, or empty for none. Refresh falls back to the first
    /// invite when it is empty, and the accept click sends whatever it holds.
    /// </summary>
    string selectUserName;
    UIGrid userGrid;
    UIButton acceptSprite;
    /// <summary>
    /// These three flags record whether replies 6711, 6712 and 6713 have arrived. Check reveals the
    /// panel only when all three are true, and OnShow resets them so each showing waits for a fresh
    /// set.
    /// </summary>
    bool flag_6711 = false;
    bool flag_6712 = false;
    bool flag_6713 = false;
    protected override void OnAwake() {
        CloseButton.AddCloseButton(this.transform, Hide);
        userGrid = CommonUtil.GetComponent<UIGrid>(this.transform, "userPanel/userGrid");
        acceptSprite = CommonUtil.GetComponent<UIButton>(this.transform, "acceptSprite");
        UIEventListener.Get(acceptSprite.gameObject).onClick = OnAcceptlick;
        this.transform.Find("Label").gameObject.GetComponent<UILabel>().text =LanguageXml.GetLanguage("约战邀请");
        this.transform.Find("acceptSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("接受邀请");
    }
    /// <summary>
    /// The panel's own GameObject is deactivated and a loading alarm shown until Check sees all
    /// three replies. Listeners are registered before Send(6710) so its replies cannot arrive
    /// unheard.
    /// </summary>
    protected override void OnShow() {
        isStopTracking = true ;
        PipeisaiController.AddListener();
        flag_6711 = false;
        flag_6712 = false;
        flag_6713 = false;
        this.gameObject.SetActive(false);
        LoadingAlert.ShowAlarm(string.Empty, true, 0, true);
        SocketManager.AddCmdListener(6711, OnCmd_6711);
        SocketManager.AddCmdListener(6712, OnCmd_6712);
        SocketManager.AddCmdListener(6713, OnCmd_6713);
        SocketManager.AddCmdListener(60679, OnCmd_60679);
        SocketManager.AddCmdListener(60680, OnCmd_60680);
        SocketManager.AddCmdListener(6723, OnCmd_6723);
        SocketManager.Send(6710);
    }
    /// <summary>
    /// Removes exactly the six listeners OnShow adds; the two lists must stay paired.
    /// </summary>
    protected override void OnHide() {
        SocketManager.RemoveCmdListener(6711, OnCmd_6711);
        SocketManager.RemoveCmdListener(6712, OnCmd_6712);
        SocketManager.RemoveCmdListener(6713, OnCmd_6713);
        SocketManager.RemoveCmdListener(60679, OnCmd_60679);
        SocketManager.RemoveCmdListener(60680, OnCmd_60680);
        SocketManager.RemoveCmdListener(6723, OnCmd_6723);
    }

    /// <summary>
    /// Writes selectUserName into a fixed 33-byte UTF field and sends it with command 40675. If no
    /// row is selected, the empty name is sent.
    /// </summary>
    void OnAcceptlick(GameObject go)
    {
        ByteArray ba = new ByteArray();
        ba.WriteUTFBytes(selectUserName, 33);
        SocketManager.Send(40675, ba);
    }
    /// <summary>
    /// Takes the name from the clicked row's InviteInfo; Refresh then moves the highlight to that
    /// row.
    /// </summary>
    void OnGridClick(GameObject go)
    {
        PipeiAcceptUserGrid grid = go.GetComponent<PipeiAcceptUserGrid>();
        selectUserName = grid.InviteInfo.userName;
        Refresh();
    }
    /// <summary>
    /// Each of the three handlers stores its parsed reply on PipeisaiController, sets its flag and
    /// calls Check, so the replies may arrive in any order.
    /// </summary>
    void OnCmd_6711(BaseEvent e) {
        SocketEvent evt = e as SocketEvent;
        PipeisaiController.cmd_6711 = new Cmd_6711(evt.Data);
        flag_6711 = true;
        Check();
    }
    void OnCmd_6712(BaseEvent e) {
        SocketEvent evt = e as SocketEvent;
        PipeisaiController.cmd_6712 = new Cmd_6712(evt.Data);
        flag_6712 = true;
        Check();
    }
    void OnCmd_6713(BaseEvent e) {
        SocketEvent evt = e as SocketEvent;
        PipeisaiController.cmd_6713 = new Cmd_6713(evt.Data);
        flag_6713 = true;
        Check();
    }
    void OnCmd_60679(BaseEvent e) {
        Main.RunInNextFrame(()=> {
            Refresh();
        });
    }

	/// <summary>
	/// The reply is parsed at once from evt.Data, and the error alarm is shown on the next frame.
	/// </summary>
	void OnCmd_60680(BaseEvent e) {
        SocketEvent evt = e as SocketEvent;
        Cmd_60680 cmd = new Cmd_60680(evt.Data);
        Main.RunInNextFrame(()=> {
            Alarm.Show(cmd.GetError(), null);
        });
    }
    void OnCmd_6723(BaseEvent e) {
        SocketEvent evt = e as SocketEvent;
        Cmd_6723 cmd = new Cmd_6723(evt.Data);
        // Acts only when the reply's userID differs from the local actor's. OnHide is called at
        // once to drop the listeners before the deferred Hide, and the selected invite is removed
        // from the shared list afterwards.
        if (cmd.userID != Global.ActorInfo.UserID) {
            this.OnHide();
            PipeisaiController.cmd_6723 = cmd;
            Main.RunInNextFrame(() => {
                this.Hide();
                ModuleManager.Show(ModuleEnum.UI_PIPEI_SELECT);
                CmdListener_40674.RemoveAcceptInvite(selectUserName);
            });
        }
    }

    /// <summary>
    /// Only the call that completes the third flag passes the test. It then clears the selection
    /// and runs Refresh immediately and then every second.
    /// </summary>
    void Check() {
        if(flag_6711 && flag_6712 && flag_6713) {
            Main.RunInNextFrame(() => {
                this.gameObject.SetActive(true);
                LoadingAlert.HideAlarm();
                selectUserName = string.Empty;
                InvokeRepeating("Refresh", 0, 1);
            });
        }
    }

    void Refresh() {
        // Refresh keeps the grid rows in step with CmdListener_40674.inviteList and hides the
        // panel when that list is empty.
        if(CmdListener_40674.inviteList.Count <= 0) {
            Hide();
        }
        else {
            bool selNull = false;
            for(int i = 0; i < CmdListener_40674.inviteList.Count; i++) {
                if(CmdListener_40674.inviteList[i].userName == selectUserName) {
                    selNull = true;
                    break;
                }
            }
            // When the selected name is no longer in the list, it is cleared so the loop below
            // picks a new default.
            if(!selNull) {
                selectUserName = string.Empty;
            }
            // The difference gives rows to add or remove. For example, 3 invites and 1 row gives 2
            // rows created, while 1 invite and 3 rows removes the first child twice.
            int deltaCnt = CmdListener_40674.inviteList.Count- userGrid.GetChildList().Count;
            for(; deltaCnt > 0; deltaCnt--) {
                GameObject go = Main.Instance.StartLoadGrid("PipeiAcceptGrid");
                PipeiAcceptUserGrid grid = go.AddComponent<PipeiAcceptUserGrid>();
                grid.Select = false;
                grid.transform.localScale = Vector3.one;
                userGrid.AddChild(grid.transform);
                UIEventListener.Get(go).onClick = OnGridClick;
            }
            for(; deltaCnt < 0; deltaCnt++) {
                Transform child = userGrid.GetChild(0);
                NguiUtil.RemoveGridChild(userGrid, child);
            }
            // Rows are matched to invites by index. With an empty selection, invite 0 becomes
            // selected, so only row 0 is highlighted.
            for(int i = 0; i < CmdListener_40674.inviteList.Count; i++) {
                if(selectUserName == string.Empty) {
                    selectUserName = CmdListener_40674.inviteList[i].userName;
                }
                Transform grid = userGrid.GetChild(i);
                PipeiAcceptUserGrid comp = grid.GetComponent<PipeiAcceptUserGrid>();
                comp.Select = CmdListener_40674.inviteList[i].userName == selectUserName;
                comp.InviteInfo = CmdListener_40674.inviteList[i];
            }
            // The scroll view is reset on every refresh, which means once per second.
            CommonUtil.GetComponent<UIScrollView>(this.transform, "userPanel").ResetPosition();
        }
    }
}
/// <summary>
/// Shows one invite row. Both setters write directly to child widgets found by path.
/// </summary>
public class PipeiAcceptUserGrid : MonoBehaviour {
    Cmd_40674 inviteInfo;
    /// <summary>
    /// Write-only; it shows or hides the row's selectSprite child.
    /// </summary>
    public bool Select {
        set {
            CommonUtil.GetComponent<UISprite>(this.transform, "selectSprite").gameObject.SetActive(value);
        }
    }
    public Cmd_40674 InviteInfo {
        get { return inviteInfo; }
        // Stores the invite and fills in the name, "Lv." with the level, and the remaining time
        // between two localized words. Rows are reused, so this runs on every refresh.
        set {
            this.inviteInfo = value;
            CommonUtil.GetComponent<UILabel>(this.transform, "nameLabel").text = inviteInfo.userName;
            CommonUtil.GetComponent<UILabel>(this.transform, "levelLabel").text = "Lv." +inviteInfo.level;
            CommonUtil.GetComponent<UILabel>(this.transform, "timeLabel").text = LanguageXml.GetLanguage("剩余") + inviteInfo.remainTime +LanguageXml.GetLanguage("秒");
        }
    }
}
