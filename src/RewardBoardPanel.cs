/*
 * Shows the bounty board for a camp. On show it requests the kill ranking (rtype 1) of the camp
 * opposite the player's, and each stAckXSBoard_SC reply rebuilds the grid with one RewardRankItem
 * per entry and fills in the player's kill count, camp coins and rank. The two camp buttons send
 * the same request for camp 2 or camp 1. The camp ID in the reply, not the click, decides the
 * highlighted button through the CurrentPage setter. The reply listener lives from OnShow to
 * OnHide.
 */
using UnityEngine;
using ProtoMsg;

public class RewardBoardPanel : AppModule
{
    /// <summary>
    /// Sprite names for each camp button in its normal and selected state, applied by showUpBtn.
    /// </summary>
    const string eRenGuNotSelect = "8q_btn1";
    const string wuLinMengNotSelect = "8q_btn2";
    const string eRenGuSelect = "8q_btn11";
    const string wuLinMengSelect = "8q_btn22";

    UIScrollView ScrollView;
    UIScrollBar ScrollBar;
    UIGrid grid;
    UIButton storeBtn;
    UILabel coinNum;
    UILabel killNum;
    UILabel titleName;
    UISprite wulinmengBtn;
    UISprite erenguBtn;
    System.Collections.Generic.List<stXSBoardInfo> infoList;
    CampRank currentPage = CampRank.wulinmeng;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        ScrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        ScrollBar = transform.Find("ScrollBar").GetComponent<UIScrollBar>();
        grid = ScrollView.transform.Find("grid").GetComponent<UIGrid>();
        storeBtn = transform.Find("storeBtn").GetComponent<UIButton>();
        coinNum = transform.Find("coinNum").GetComponent<UILabel>();
        killNum = transform.Find("killNum").GetComponent<UILabel>();
        titleName = transform.Find("titleName").GetComponent<UILabel>();
        wulinmengBtn = transform.Find("wulinmengBtn").GetComponent<UISprite>();
        erenguBtn = transform.Find("erenguBtn").GetComponent<UISprite>();
        UIEventListener.Get(storeBtn.gameObject).onClick = onClickStore;
        UIEventListener.Get(wulinmengBtn.gameObject).onClick = onClikcWuLinMeng;
        UIEventListener.Get(erenguBtn.gameObject).onClick = onClickERenGu;

        transform.Find("bg/labelSprite/Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("排行");
        transform.Find("bg/labelSprite/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("名称");
        transform.Find("bg/labelSprite/Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("历史缉凶数");
        transform.Find("bg/labelSprite/Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("所在地");
        transform.Find("bg/labelSprite/Label4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("缉凶");
        transform.Find("Label5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营币：");
        transform.Find("Label6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("历史缉凶人数：");
        transform.Find("wulinmengBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("武林盟");
        transform.Find("erenguBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("恶人谷");
        transform.Find("storeBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("商店");
        transform.Find("title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("悬赏列表");
    }

    protected override void OnShow()
    {
        ProtoManager.AddMsgListener<stAckXSBoard_SC>(onChaseRankBack);
        stReqCampKillRank_CS cs = new stReqCampKillRank_CS();
        cs.rtype = 1;
        if (data != null)
        {
            currentPage = (CampRank)(int)data;
        }
        // Camp 1 asks for camp 2, and any other camp asks for camp 1.
        cs.camp_id = (uint)(Global.ActorInfo.campId == 1 ? 2 : 1);
        // Assigns the field directly rather than through CurrentPage, so the buttons only change
        // when the reply arrives.
        currentPage = (CampRank)(int)cs.camp_id;
        ProtoManager.Send<stReqCampKillRank_CS>(cs);
    }

    protected override void OnHide()
    {
        ProtoManager.RemoveMsgListener<stAckXSBoard_SC>(onChaseRankBack);
    }

    private void onChaseRankBack(BaseEvent e)
    {
        ProtoEvent proto = e as ProtoEvent;
        stAckXSBoard_SC sc = proto.GetData<stAckXSBoard_SC>();
        // Going through the setter refreshes the buttons for the camp the server actually answered
        // for.
        CurrentPage = (CampRank)(int)sc.camp_id;
        infoList = sc.info;
        killNum.text = sc.self_kill + "";
        coinNum.text = sc.camp_coins + "";
        // The title label shows the player's own rank.
        titleName.text = sc.self_rank+"";
        // An empty list shows a pop-up and still clears the grid, so rows from the previous camp
        // do not stay.
        if (infoList.Count == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有数据"), 1.5f);
            clearGrid();
        }
        else
        {
			clearGrid();
            for (int i = 0; i < infoList.Count; ++i)
            {
                // Each item is placed at the origin and brought to the top of the grid. Layout is
                // done once by Reposition after all rows are added.
                RewardRankItem pvpItem = RewardRankItem.GetGrid();
                pvpItem.transform.localPosition = Vector3.zero;
                grid.AddChild(pvpItem.transform);
                pvpItem.Info = infoList[i];
                NguiUtil.BringToTop(grid.gameObject, pvpItem.gameObject);
            }

            grid.Reposition();
        }
    }
    void clearGrid()
    {
        // DestroyImmediate removes the child at once, so the child count drops on every pass. A
        // deferred destroy would keep the count unchanged inside this loop.
        while (grid.GetChildList().Count > 0)
        {
            DestroyImmediate(grid.GetChild(0).gameObject);
        }
    }
    void onClickStore(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.zhenYing, true, false, true);
    }
    void onClikcWuLinMeng(GameObject obj)
    {
        stReqCampKillRank_CS cs = new stReqCampKillRank_CS();
        cs.rtype = 1;
        // The request carries camp 2; the reply decides which button is shown.
        cs.camp_id = 2;
        ProtoManager.Send<stReqCampKillRank_CS>(cs);
    }
    void onClickERenGu(GameObject obj)
    {
        stReqCampKillRank_CS cs = new stReqCampKillRank_CS();
        cs.rtype = 1;
        cs.camp_id = 1;
        ProtoManager.Send<stReqCampKillRank_CS>(cs);
    }

    CampRank CurrentPage
    {
        get
        {
            return currentPage;
        }
        set
        {
            currentPage = value;
            showUpBtn();
        }
    }
    void showUpBtn()
    {
        // Only the displayed camp's button stays active, with its selected sprite; the other is
        // hidden. Any other CampRank value leaves both buttons unchanged.
        switch (currentPage)
        {
            case CampRank.wulinmeng:
                wulinmengBtn.spriteName = wuLinMengSelect;
                erenguBtn.spriteName = eRenGuNotSelect;
                wulinmengBtn.gameObject.SetActive(true);
                erenguBtn.gameObject.SetActive(false);
                break;
            case CampRank.erengu:
                wulinmengBtn.spriteName = wuLinMengNotSelect;
                erenguBtn.spriteName = eRenGuSelect;
                wulinmengBtn.gameObject.SetActive(false);
                erenguBtn.gameObject.SetActive(true);
                break;
        }
    }
}
