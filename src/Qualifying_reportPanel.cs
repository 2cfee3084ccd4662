/*
 * Shows the player's report list, fetched from the server each time the panel opens. OnShow
 * registers a handler for command 6231 and then sends 6230. The reply is parsed into a
 * QualifyReport and flush rebuilds the grid from it, creating one ReportGridPanel entry per
 * report. An empty list shows a placeholder node with an avatar instead.
 */
using System;
using UnityEngine;

public class Qualifying_reportPanel : AppModule {

    Transform grid;
    Transform no;
    Avatar avater;
    GameObject bgGO;
    QualifyReport reportInfo;

    protected override void OnAwake()
    {
        // The background and "none" placeholder start hidden; only flush shows them, and only for
        // an empty list.
        CloseButton.AddCloseButton(transform, Hide);
        bgGO = transform.Find("Texture").gameObject;
        grid = transform.Find("Node/Sprite/scroll/Grid") as Transform;
        no = transform.Find("Node/none") as Transform;
        no.gameObject.SetActive(false);
        bgGO.SetActive(false);
        transform.Find("Node/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战报");
        transform.Find("Node/none/Sprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一场战斗也没经历喔");
    }

    protected override void OnHide()
    {
        // The avatar only exists after an empty list was shown and GetNewAvatar ran.
        if(avater != null)
        {
            avater.OnDisable();
        } 
        // The handler is also removed here in case the panel closes before the reply arrives.
        SocketManager.RemoveCmdListener(6231u, OnCmd_6231);
    }

    protected override void OnShow()
    {
        // The listener is added before the request is sent, so the reply cannot arrive unhandled.
        SocketManager.AddCmdListener(6231u, OnCmd_6231);
        SocketManager.Send(6230u);
        base.OnShow();
        

    }

    void OnCmd_6231(BaseEvent e)
    {
        var evt = (SocketEvent)e;
        reportInfo = new QualifyReport(evt.Data);
        flush();
        // The listener is removed after the first reply, so each OnShow rebuilds the list once.
        SocketManager.RemoveCmdListener(6231u, OnCmd_6231);
    }

    void flush()
    {
        // DestroyImmediate lowers childCount at once; a deferred Destroy would leave the count
        // unchanged and this loop would never end.
        while (grid.childCount > 0)
            UnityEngine.Object.DestroyImmediate(grid.GetChild(0).gameObject);

        for (int i = 0; i < reportInfo.list.Count;i++)
        {
           
            var info = reportInfo.list[i];
            var item = ReportGridPanel.show(info);
            item.transform.parent = grid;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
        }
        grid.gameObject.GetComponent<UIGrid>().Reposition();
        
        // With fewer than 4 reports, a 222x864 spacer widget is added after Reposition and the
        // scroll bar is hidden.
        if (reportInfo.list.Count < 4)
        {
            UIWidget widget = new GameObject().AddComponent<UIWidget>();
            widget.name = "temp";
            widget.pivot = UIWidget.Pivot.TopLeft;
            widget.transform.parent = grid;
            widget.transform.localPosition = Vector3.zero;
            widget.transform.localScale = Vector3.one;
            widget.height = 864;
            widget.width = 222;
            transform.Find("Node/Sprite/Scroll Bar").gameObject.SetActive(false);
        }
        if (reportInfo.list.Count <= 0)
        {
            bgGO.SetActive(true);
            no.gameObject.SetActive(true);
       
            // The avatar loads asynchronously and arrives in GetNewAvatar.
            Avatar.GetAvatar(1024, no.Find("left"), no.Find("right"), GetNewAvatar, no, 180);

        }
    }

    void GetNewAvatar(Avatar instance)
    {
        // Kept so OnHide can disable it; the depth value draws it above the placeholder.
        avater = instance;
        avater.Depth = 2222;
    }
}
