/*
 * Shows the guild contribution ranking. Each time the panel is shown it requests the list from the
 * server, and each reply rebuilds the rows in the grid.
 */
using UnityEngine;
using ProtoMsg;
public class GuildDonateRankPanel : AppModule
{
    UIGrid listGrid;
    UIScrollView scrollView;
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(this.transform, Hide, null);
	    listGrid = this.transform.Find("list/listPanel/listGrid").gameObject.GetComponent<UIGrid>();
        scrollView = this.transform.Find("list/listPanel").gameObject.GetComponent<UIScrollView>();

        this.transform.Find("UILabel_9").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日排名");
        this.transform.Find("UILabel_10").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("角色名称");
        this.transform.Find("UILabel_11").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日贡献");
        this.transform.Find("UILabel_12").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("历史贡献");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        // The listener is added before the request so the reply is caught; OnHide removes it.
        SocketManager.AddCmdListener(40627u, OnUpdateRankInfoes);
        SocketManager.Send(40626u);
        base.OnShow();
    }

    protected override void OnHide()
    {
        SocketManager.RemoveCmdListener(40627u, OnUpdateRankInfoes);
        base.OnHide();
    }

    void OnUpdateRankInfoes(BaseEvent be)
    {
        Cmd_40627 cmd = new Cmd_40627((be as SocketEvent).Data);
        // Earlier items are cleared, then items are added to the grid on each reply.
        NguiUtil.RemoveGridAllChildren(listGrid);
        // Loops over cmd.count entries, so DonateList must hold at least that many.
        for (int i = 0; i < cmd.count; i++)
        {
            GuildDonateInfo info = cmd.DonateList[i];
            DonateRankItem dri = DonateRankItem.GetDonateRankItem();
            dri.SetScrollView(scrollView);
            // i is the zero-based position in reply order, passed in with the name and the today
            // and history contribution totals.
            dri.UpdateInfo(i, info.UserName, info.ContributeToday, info.ContributeHistroy);
            listGrid.AddChild(dri.transform);
        }
    }
}
