/*
 * Lists pending join applications and lets them be approved or rejected one by one or all at once,
 * as well as locking the guild and toggling automatic entry. OnShow subscribes to six reply
 * commands and sends 40630. The apply list arrives once as 40631, whose handler then requests
 * 40635 and removes its own listener. Approve and reject replies (40632 and 40634) remove entries
 * from the cached list and redraw it; 40642 carries the lock state and 40636 the member counts
 * checked before approving. Lock and auto-enter are kept apart: when one is turned on while the
 * other is on, a request is sent to turn the other off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildVerifyPanel : AppModule
{
    /// <summary>
    /// Rows are reused between redraws; CheckListNum adds or removes rows so their count matches
    /// the apply list.
    /// </summary>
    private UIGrid listGrid;
    /// <summary>
    /// Cached apply list, null until the first 40631 reply; the 40632 and 40634 handlers edit its
    /// ApplyList in place.
    /// </summary>
    private Cmd_40631 cmd_40631;
    private Cmd_40642 cmd_40642;
    private Cmd_40636 cmd_40636;
    /// <summary>
    /// True means auto-enter is on; the server encodes on as byte 0 and off as 1.
    /// </summary>
    private bool isSelectAutoEnter = false;
    private GameObject autoEnterBtn = null;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        listGrid = CommonUtil.GetComponent<UIGrid>(transform, "list/listPanel/listGrid");
        autoEnterBtn = transform.Find("autoEnter").gameObject;
        // The button starts hidden and only shows once 40652 reports auto-enter as on.
        autoEnterBtn.SetActive(false);
        RefreshLock(false);
        UIEventListener.Get(transform.Find("lockSprite").gameObject).onClick = OnLockClick;
        UIEventListener.Get(transform.Find("allOkSprite").gameObject).onClick = OnAllOkClick;
        UIEventListener.Get(transform.Find("allCancelSprite").gameObject).onClick = OnAllCancelClick;
        UIEventListener.Get(transform.Find("autoEnterSprite").gameObject).onClick = OnAutoEnter;

        transform.Find("label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("允许加入");
        transform.Find("label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("拒绝玩家申请");
        transform.Find("label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("操作");
        transform.Find("label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战力");
        transform.Find("label4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("等级");
        transform.Find("label5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("名称");
        transform.Find("allCancelSprite/UILabel_15").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("全部拒绝");
        transform.Find("allOkSprite/UILabel_17").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("全部批准");
    }

    protected override void OnShow()
    {
        SocketManager.AddCmdListener(40631u, OnCmd_40631);
        SocketManager.AddCmdListener(40632u, OnCmd_40632);
        SocketManager.AddCmdListener(40634u, OnCmd_40634);
        SocketManager.AddCmdListener(40642u, OnCmd_40642);
        SocketManager.AddCmdListener(40636u, OnCmd_40636);
        SocketManager.AddCmdListener(40652u, OnCmd_40652);
        SocketManager.Send(40630u);
    }

    private void OnCmd_40631(BaseEvent e)
    {
        SocketManager.Send(40635u);
        // Only the first list reply is used; later changes arrive through the 40632 and 40634
        // handlers.
        SocketManager.RemoveCmdListener(40631u, OnCmd_40631);
        var evt = (SocketEvent) e;
        cmd_40631 = new Cmd_40631(evt.Data);
        RefreshList();
    }

    private void OnCmd_40632(BaseEvent e)
    {
        var evt = (SocketEvent)e;
        var cmd = new Cmd_40632(evt.Data);

        // Replies that arrive before the list are ignored.
        if (cmd_40631 == null)
        {
            return;
        }
        // UserID 0 means every applicant was handled, matching the 0 that OnAllOkClick sends.
        if (cmd.UserID == 0)
        {
            cmd_40631.ApplyList.Clear();
        }
        else
        {
            foreach (var info in cmd_40631.ApplyList)
            {
                if (info.UserID == cmd.UserID)
                {
                    // The loop breaks right after Remove, so the enumerator never moves on over
                    // the changed list.
                    cmd_40631.ApplyList.Remove(info);
                    break;
                }
            }
        }
        RefreshList();
    }

    protected override void OnHide()
    {
        SocketManager.RemoveCmdListener(40631u, OnCmd_40631);
        SocketManager.RemoveCmdListener(40632u, OnCmd_40632);
        SocketManager.RemoveCmdListener(40634u, OnCmd_40634);
        SocketManager.RemoveCmdListener(40642u, OnCmd_40642);
        SocketManager.RemoveCmdListener(40636u, OnCmd_40636);
        SocketManager.RemoveCmdListener(40652u, OnCmd_40652);
        NguiUtil.RemoveGridAllChildren(listGrid);

        ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, 2, true, false);
    }

    private void OnCmd_40652(BaseEvent be)
    {
        SocketEvent evt = (SocketEvent) be;
        ByteArray ba = evt.Data;
        // Byte 0 means auto-enter is on, the same encoding OnAutoEnter sends; the button's
        // visibility follows this state.
        this.isSelectAutoEnter = ba.ReadUnsignedByte() == 0;
        this.autoEnterBtn.SetActive(this.isSelectAutoEnter);

        // If auto-enter comes on while the guild is locked, a toggle is sent to unlock it.
        if (this.isSelectAutoEnter && this.cmd_40642 != null && this.cmd_40642.IsLock)
        {
            OnLockClick(null);
        }
    }

    private void OnCmd_40636(BaseEvent e)
    {
        var evt = (SocketEvent) e;
        // Only stored here; OnOkClick compares its Member and MaxMember.
        cmd_40636 = new Cmd_40636(evt.Data);
    }

    private void OnCmd_40634(BaseEvent e)
    {
        var evt = (SocketEvent) e;
        var cmd = new Cmd_40634(evt.Data);
        if (cmd_40631 == null)
        {
            return;
        }
        // UserID 0 means every applicant was rejected, matching the 0 that OnAllCancelClick sends.
        if (cmd.UserID == 0)
        {
            cmd_40631.ApplyList.Clear();
        }
        else
        {
            foreach (var info in cmd_40631.ApplyList)
            {
                if (info.UserID == cmd.UserID)
                {
                    cmd_40631.ApplyList.Remove(info);
                    break;
                }
            }
        }
        RefreshList();
    }

    private void OnCmd_40642(BaseEvent e)
    {
        var evt = (SocketEvent)e;
        cmd_40642 = new Cmd_40642(evt.Data);
        RefreshLock(cmd_40642.IsLock);
    }

    private void RefreshList()
    {
        // Sorted before the rows are filled, so row i and entry i refer to the same applicant.
        cmd_40631.ApplyList.Sort(SortList);
        CheckListNum(listGrid, cmd_40631.ApplyList.Count);
        for (var i = 0; i < cmd_40631.ApplyList.Count; i++)
        {
            var info = cmd_40631.ApplyList[i];
            var tran = listGrid.GetChild(i);
            // The row name is the index that OnOkClick and OnCancelClick parse back to find the
            // applicant.
            tran.name = i.ToString();
            CommonUtil.GetComponent<UILabel>(tran, "nameLabel").text = info.UserName;
            CommonUtil.GetComponent<UILabel>(tran, "levelLabel").text = info.Level.ToString();
            CommonUtil.GetComponent<UILabel>(tran, "forceLabel").text = info.Force.ToString();  

            UIEventListener.Get(tran.Find("okSprite").gameObject).onClick = OnOkClick;
            UIEventListener.Get(tran.Find("cancelSprite").gameObject).onClick = OnCancelClick;
        }
    }

    private void RefreshLock(bool isLocked)
    {
        transform.Find("markSprite").gameObject.SetActive(isLocked);
        // Locking while auto-enter is on toggles auto-enter off and sends that to the server.
        if (isLocked && this.isSelectAutoEnter)
        {
            OnAutoEnter(null);
        }
    }

    private void OnLockClick(GameObject obj)
    {
        if (cmd_40642 != null)
        {
            // Sends the inverse of the current lock state as a byte; the mark only changes when
            // the 40642 reply arrives.
            SocketManager.Send(40642u, Convert.ToByte(!cmd_40642.IsLock));
        }
    }

    private void OnAllOkClick(GameObject obj)
    {
        // UserID 0 approves all applicants; the 40632 reply then clears the cached list.
        SocketManager.Send(40632u, 0ul, (byte) 0);
    }

    private void OnAllCancelClick(GameObject obj)
    {
        if (cmd_40631 == null)
        {
            return;
        }
        if (cmd_40631.ApplyList.Count > 0)
        {
            // Asks for confirmation before rejecting everyone; when the list is empty only a
            // message is shown.
            Alert.Show(LanguageXml.GetLanguage("是否全部拒绝？"), () => 
                { SocketManager.Send(40634u, 0ul, (byte) 0); });
        }
        else 
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有申请加入的玩家！"), 1.5f);
        }
    }

    private void OnOkClick(GameObject obj)
    {
        if (cmd_40631.ApplyList.Count > 0)
        {
            // Approval is refused here when the member count equals the maximum.
            if (cmd_40636.Member == cmd_40636.MaxMember)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("人员位置已满！"), 1.5f);
            }
            else
            {
                var tran = obj.transform.parent;
                // The row index comes from the parent name set in RefreshList.
                var index = Convert.ToInt32(tran.name);
                SocketManager.Send(40632u, cmd_40631.ApplyList[index].UserID, (byte) 0);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有申请加入的玩家！"), 1.5f);
        }
    }

    private void OnCancelClick(GameObject obj)
    {
        if (cmd_40631 == null)
        {
            return;
        }
        var tran = obj.transform.parent;
        var index = Convert.ToInt32(tran.name);
        SocketManager.Send(40634u, cmd_40631.ApplyList[index].UserID, (byte) 0);
    }

    private void OnAutoEnter(GameObject go)
    {
        // Flips the local flag first and then sends it, with 0 for on and 1 for off; the 40652
        // handler reads back the same encoding.
        this.isSelectAutoEnter = !this.isSelectAutoEnter;
        uint toggleOn = this.isSelectAutoEnter ? (uint)0 : (uint)1;
        ByteArray ba = new ByteArray();
        ba.WriteUnsignedByte(toggleOn);
        SocketManager.Send(40652u, ba);
    }

    /// <summary>
    /// Orders applicants by Force, highest first, then by Level, highest first. For example, Force
    /// 500 sorts before 300, and with equal Force, Level 40 sorts before Level 30.
    /// </summary>
    private int SortList(GuildApplyInfo info_1,GuildApplyInfo info_2)
    {
        if(info_1.Force > info_2.Force)
        {
            return -1;
        }
        else if(info_1.Force < info_2.Force)
        {
            return 1;
        }
        else
        {
                if(info_1.Level > info_2.Level)
                {
                    return -1;
                }
                else if(info_1.Level < info_2.Level)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
        }
    }

    private void CheckListNum(UIGrid grid,int numChildren)
    {
        // A positive difference adds rows and a negative one removes rows from the front; for
        // example, 5 needed with 8 present gives -3, so three rows are removed.
        var rowDiff = numChildren - grid.GetChildList().Count;
        for (var i = rowDiff; i > 0; i--)
        {
            var gameObject = Main.Instance.StartLoadGrid("UI_GUILD_VERIFY_ITEM");
            gameObject.transform.Find("okSprite/UILabel_13").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("批准");
            gameObject.transform.Find("cancelSprite/UILabel_14").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("拒绝");
            grid.AddChild(gameObject.transform);
            gameObject.transform.localScale = Vector3.one;
        }
        for (var i = rowDiff; i < 0; i++)
        {
            var obj = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, obj);
        }
    }
}
