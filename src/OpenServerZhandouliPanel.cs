/*
 * Each time the panel is shown it requests the player's own data with command 6883. When 6884
 * arrives, it registers for the ranking proto and sends 40682, and that reply fills the scroll
 * grid and shows the player's best power. Each handler removes its own listener on its first call,
 * and OnHide removes both listeners in case the panel closes partway through the chain. The order
 * matters because the ranking handler reads selfInfo, which comes from the first reply.
 */
using UnityEngine;
using ProtoMsg;

public class OpenServerZhandouliPanel : AppModule
{
    UIScrollView itemScrollView;
    UIGrid itemGrid;

    UILabel rankLabel;

    Cmd_6884 selfInfo;
    stOpenFtRank_SC rankInfo;

    public OpenServerZhandouliPanel()
    {
    }

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);

        itemScrollView = CommonUtil.GetComponent<UIScrollView>(transform, "itemPanel");
        itemGrid = CommonUtil.GetComponent<UIGrid>(transform, "itemPanel/itemGrid");

        rankLabel = CommonUtil.GetComponent<UILabel>(transform, "rankLabel");
        UIEventListener.Get(transform.Find("strongSprite").gameObject).onClick = OnStrongClick;

        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力排行榜");
        transform.Find("Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("排名");
        transform.Find("Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("角色名");
        transform.Find("Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力");
        transform.Find("Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("我要变强");
    }

    protected override void OnShow()
    {
        // The listener is registered before the send so that the reply is not missed.
        SocketManager.AddCmdListener(6884u, OnCmd_6884);

        SocketManager.Send(6883u);
    }

    private void OnCmd_6884(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6884u, OnCmd_6884);
        SocketEvent socketEvent = (SocketEvent)e;
        selfInfo = new Cmd_6884(socketEvent.Data);

        // This listener is registered only after selfInfo is set, so the ranking handler can read
        // selfInfo.maxForce.
        ProtoManager.AddMsgListener<stOpenFtRank_SC>(OnstOpenFtRank_SC);

        SocketManager.Send(40682);
    }

    private void OnstOpenFtRank_SC(BaseEvent be)
    {
        ProtoManager.RemoveMsgListener<stOpenFtRank_SC>(OnstOpenFtRank_SC);
        ProtoEvent protoEvent = (ProtoEvent)be;
        rankInfo = protoEvent.GetData<stOpenFtRank_SC>();

        if (this == null)
        {
            return;
        }

        // Rank numbers come from list order starting at 1, not from the message. For example, the
        // third entry is shown as rank 3.
        int index = 1;
        foreach (var v in rankInfo.info)
        {
            OpenServerZhandouliGrid grid = OpenServerZhandouliGrid.GetGrid();
            itemGrid.AddChild(grid.transform);
            grid.Rank = index;
            grid.Info = v;
            grid.transform.localScale = Vector3.one;
            index++;
        }
        // The scroll position is reset after all rows are added, so the view takes the new content
        // into account.
        itemScrollView.ResetPosition();

        // The best-power value comes from the 6884 reply, not from the ranking message.
        rankLabel.text = LanguageXml.GetLanguage("我的历史最高战力：") + selfInfo.maxForce;
    }

    private void OnStrongClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_StrongerPanel, null, true, false, true);
    }

    protected override void OnHide()
    {
        SocketManager.RemoveCmdListener(6884u, OnCmd_6884);
        ProtoManager.RemoveMsgListener<stOpenFtRank_SC>(OnstOpenFtRank_SC);
    }
}
