/*
 * Lists the team invitations passed in as module data, one TeamInviteGrid per entry, and lets the
 * player pick one and act on it. The first entry's Type decides whether the button invites players
 * or accepts an invite, and InviteClick later reads that mode back from the button text. The
 * chosen row is tracked in selectInviteGride. While shown, the panel listens for RET_INVITE_SUC to
 * switch to the waiting panel.
 */
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 组队邀请面板
/// </summary>
public class TeamInvitePanel : AppModule
{
    private Transform listPanelTf;

    private UIGrid listGrid;
    private UILabel nameTxt;
    private TeamInviteGrid selectInviteGride;

    private string INVITE = LanguageXml.GetLanguage("邀请玩家");
    private string AGREE = LanguageXml.GetLanguage("接受邀请");

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, OnClose);
        listPanelTf = transform.Find("list/listPanel");

        listGrid = transform.Find("list/listPanel/listGrid").gameObject.GetComponent<UIGrid>();

        nameTxt = transform.Find("inviteBtn/nameTxt").gameObject.GetComponent<UILabel>();

        UIEventListener.Get(transform.Find("inviteBtn").gameObject).onClick = InviteClick;
        transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("组队邀请");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        // data must be a non-empty List of InviteData, because list[0] fails on an empty list.
        List<InviteData> list = (List<InviteData>)data;
        InviteData firstInviteData = list[0];
        nameTxt.text = firstInviteData.Type != InviteType.AGREE_INVITE ? INVITE : AGREE;
        TeamInviteGrid grid;
        foreach (InviteData inviteData in list)
        {
            grid = TeamInviteGrid.GetTeamInviteGrid();
            grid.InviteData = inviteData;
            grid.transform.parent = listPanelTf;
            grid.transform.localPosition = Vector3.zero;
            listGrid.AddChild(grid.transform);
            UIEventListener.Get(grid.gameObject).onClick = SelctInvite;
        }
        // Preselects the first row so the button has a target right after showing.
        SelctInvite(listGrid.GetChild(0).gameObject);
        TeamManager.Instance.AddEventListener(TeamManager.RET_INVITE_SUC, RetInviteSuc);
        base.OnShow();
    }

    protected override void OnHide()
    {
        TeamManager.Instance.RemoveEventListener(TeamManager.RET_INVITE_SUC, RetInviteSuc);
        base.OnHide();
    }

    private void RetInviteSuc(BaseEvent be)
    {
        ModuleManager.Hide(ModuleEnum.UI_TEAM_INVITE_PANEL);
        // Hands the same invite list on to the waiting panel.
        ModuleManager.Show(ModuleEnum.UI_WAIT_ENTER_TEAM_PANEL, data, false, false, true);
    }

    private void SelctInvite(GameObject go)
    {
        // Unmarks the previous row so only one row shows the selection marker.
        if (selectInviteGride != null)
        {
            selectInviteGride.IsSelect = false;
        }
        selectInviteGride = go.GetComponent<TeamInviteGrid>();
        selectInviteGride.IsSelect = true;
    }

    private void InviteClick(GameObject go)
    {
        // The label set in OnShow doubles as the mode flag, so the two must stay in step.
        if (nameTxt.text == INVITE)
        {
            if (selectInviteGride == null)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择要邀请的玩家！"), 1.5f);
            }
            else
            {
                TeamManager.Instance.ReqInviteEnterTeam(selectInviteGride.InviteData.UserId);
            }
        }
        else
        {
            if (selectInviteGride == null)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择要加入的玩家队伍！"), 1.5f);
            }
            else
            {
                TeamManager.Instance.ReqEnterTeamFromInviting(selectInviteGride.InviteData.UserId);
                // 删除组队申请信息
                NotifyManager.Instance.DispatchEvent(new NotifyEvent(NotifyEvent.REMOVE_INVITE_ENTER_TEAM_NOTIFY, 
                    selectInviteGride.InviteData.UserId));
                Hide();
            }
        }
    }
}
