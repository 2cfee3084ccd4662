/*
 * Challenge-invite list. OnShow listens for UPDATE_PK_APPLY_LIST and requests the list, and each
 * list event rebuilds one PkApplyGrid row per invite and selects the first. The reply button
 * accepts the selected invite. pkApplyGrid holds the single selected row, and OnSelectUser keeps
 * only that row highlighted.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

/// <summary>
/// 挑战列表邀请界面
/// </summary>
public class PkApplyPanel : AppModule
{
    private UIGrid listGrid;
    private PkApplyGrid pkApplyGrid;        //被选择PkApplyGrid

    protected override void OnAwake()
    {
        this.listGrid = transform.Find("list/listPanel/listGrid").gameObject.GetComponent<UIGrid>();

        UIEventListener.Get(this.transform.Find("replyBtn").gameObject).onClick = ReplyPk;
        //国际化接口
        this.transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("切磋邀请");
        this.transform.Find("replyBtn/nameTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("接受邀请");

        base.OnAwake();
    }

    protected override void OnShow()
    {
        NotifyManager.Instance.AddEventListener("UPDATE_PK_APPLY_LIST", OnRetPkApplyList);

        NotifyManager.Instance.ReqPkApplyList();
    }

    protected override void OnHide()
    {
        NotifyManager.Instance.RemoveEventListener("UPDATE_PK_APPLY_LIST", OnRetPkApplyList);

        base.OnHide();
    }

    /// <summary>
    /// 返回后端挑战列表
    /// </summary>
    /// <param name="be"></param>
    private void OnRetPkApplyList(BaseEvent be)
    {
        // Old rows are removed before the new list is added, so each list event rebuilds the grid.
        List<UserInviteInfo> list = (be as NotifyEvent).data as List<UserInviteInfo>;

        // Cleared before the rows are removed so the selection never points at a destroyed row; an
        // empty list leaves nothing selected.
        this.pkApplyGrid = null;
        NguiUtil.RemoveGridAllChildren(this.listGrid);

        foreach (UserInviteInfo info in list)
        {
            PkApplyGrid grid = PkApplyGrid.GetPkApplyGrid();
            grid.UserInviteInfo = info;
            this.listGrid.AddChild(grid.transform);
            UIEventListener.Get(grid.gameObject).onClick = OnSelectUser;
        }

        //设置默认选中第一个
        if (list.Count > 0)
        {
            // Going through OnSelectUser keeps the highlight and the selection field in step.
            OnSelectUser(this.listGrid.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// 前端临时列表选中玩家
    /// </summary>
    /// <param name="go"></param>
    private void OnSelectUser(GameObject go)
    {
        // Unhighlights the previous row so at most one row shows the select marker.
        if (this.pkApplyGrid != null)
        {
            this.pkApplyGrid.IsSelect = false;
        }

        this.pkApplyGrid = go.GetComponent<PkApplyGrid>();
        this.pkApplyGrid.IsSelect = true;
    }

    /// <summary>
    /// 同意挑战
    /// </summary>
    /// <param name="go"></param>
    private void ReplyPk(GameObject go)
    {
        // A selected row is required; after an empty list nothing is selected.
        if (this.pkApplyGrid == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请先选择一个玩家！"), 1.5f);
            return;
        }

        // Tests lsec as received in the list, not the row's running countdown.
        if (this.pkApplyGrid.UserInviteInfo.lsec == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("挑战邀请已过期！"), 1.5f);
        }
        else if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动！"), 1.5f);
        }
        else
        {
            // Accepts with the selected user's id, 0, and is_pk cast to FightWithOtherType; it is
            // reached only when the invite is not expired and the player is not joining the
            // money-tree activity.
            NotifyManager.Instance.ReqReplyPk(this.pkApplyGrid.UserInviteInfo.userid,0, (FightWithOtherType)this.pkApplyGrid.UserInviteInfo.is_pk);
        }
    
    }

}
