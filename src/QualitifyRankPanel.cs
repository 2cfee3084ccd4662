/*
 * Shows the ranking list of the ranked event. OnShow registers the reply listener and sends the
 * rank request, and Hide removes that listener. Each reply is stored, and UpdateView adds one row
 * per entry to the grid, finds the local player's rank and lays the grid out again. The strong
 * button opens the qualifying module.
 */
using UnityEngine;

public class QualitifyRankPanel : AppModule
{
    UIGrid _listGrid;
    UILabel _rankLabel;
    ProtoMsg.stRetPaiWeiActRankInfo_SC _model;
    public QualitifyRankPanel()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        CloseButton.AddCloseButton(this.transform, this.Hide);
        _listGrid = CommonUtil.GetComponent<UIGrid>(this.transform, "rankList/hasGrid");
        _rankLabel = CommonUtil.GetComponent<UILabel>(this.transform, "rankLabel");

        UISprite strongSprite = CommonUtil.GetComponent<UISprite>(this.transform, "strongSprite");
        UIEventListener.Get(strongSprite.gameObject).onClick = OnStrongBtnClick;
        //文字
        this.transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("紫禁之巅排行榜");
        this.transform.Find("Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("排名");
        this.transform.Find("Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("角色名");
        this.transform.Find("Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力");
        this.transform.Find("strongSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("提升排名");
    }

    private void OnStrongBtnClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_Qualifying, null, true, false, true);
    }

    protected override void OnShow()
    {
        base.OnShow();
        ProtoManager.AddMsgListener<ProtoMsg.stRetPaiWeiActRankInfo_SC>(OnGetRankInfo);
        ProtoManager.Send(new ProtoMsg.stReqPaiWeiActRankInfo_CS());
    }

    public override void Hide()
    {
        base.Hide();
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetPaiWeiActRankInfo_SC>(OnGetRankInfo);
    }

    private void OnGetRankInfo(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        _model = protoEvent.GetData<ProtoMsg.stRetPaiWeiActRankInfo_SC>();
        UpdateView();
    }

    private void UpdateView()
    {
        // 0 means the player is not on the list. It changes only when an entry's charid equals the
        // player's user id.
        uint rank = 0;
        if (_model.rank_list != null)
        {
            for (int i = 0; i < _model.rank_list.Count; i++)
            {
                ProtoMsg.stPaiWeiRankInfo info = _model.rank_list[i];
                QualitifyRankItemGrid item = QualitifyRankItemGrid.GetQualitifyRankItemGrid();
                GameObject itemGo = item.gameObject;
                item.info = info;
                // Each row goes under the grid at zero offset and unit scale; Reposition below
                // lays them out.
                itemGo.transform.parent = _listGrid.transform;
                itemGo.transform.localPosition = Vector3.zero;
                itemGo.transform.localScale = new Vector3(1, 1, 1);
                if (Global.ActorInfo.UserID == info.charid)
                {
                    rank = info.rank;
                }
            }
            // For example, a matching entry with rank 7 shows the localized "my rank" prefix
            // followed by 7. With no match, the off-list text is shown.
            if (rank == 0)
            {
                _rankLabel.text = LanguageXml.GetLanguage("榜外");
            }
            else
            {
                _rankLabel.text = LanguageXml.GetLanguage("我的排名：") + rank.ToString();
            }
        }
        // Layout and label depth are updated even when rank_list is null; in that case the rank
        // label keeps its previous text.
        _listGrid.Reposition();
        NguiUtil.OptimizeLabelDepth(base.gameObject);
    }
}
