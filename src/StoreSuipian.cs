/*
 * Runs the piece store tab over proto messages. OnShow binds buttons and three reply handlers,
 * then sends stReqPieceShop_CS. Each stRetPieceShop_SC reply stores the coin balance globally and
 * keeps the refresh price and per-slot buy states. It then pairs each slot whose state is 0 or 1
 * with the config entry at the same position, building suipianItemShopInfosList, which showPage
 * draws six cells per page. A successful buy reply asks for the whole shop again, so the redraw
 * comes from a fresh stRetPieceShop_SC. Refresh is checked against the local coin count and
 * confirmed before it is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ProtoMsg;

/// <summary>
/// This is a plain object, so the owner passes the panel root to the constructor and calls OnShow
/// and OnHide.
/// </summary>
public class StoreSuipian
{
    private Transform transform;
    private UITexture icon;
    private UIGrid Grid;
    private Transform BtnFresh;
    private UILabel time;
    private Transform leftBtn;
    private Transform rightBtn;

    private int totalPage;
    private int currentPage = 0;

    private int refreshTime;
    /// <summary>
    /// This is the coin cost of one refresh, compared with Global.ActorInfo.pieceCount before the
    /// confirm dialog.
    /// </summary>
    private int refresh_prize;

    private List<ChildStoreConf> itemsConf;                                 //根据sl表取出的道具
    /// <summary>
    /// It holds only slots with state 0 or 1, so its indexes drift from slot indexes whenever a
    /// slot is skipped. conf.index is what onClickBuy sends as the buy position.
    /// </summary>
    private List<SuipianItemShopInfo> suipianItemShopInfosList;                         //对于list里面数据对应的信息
    /// <summary>
    /// Raw buy_st from the last shop reply, one state per config slot.
    /// </summary>
    public List<uint> itemStateList;

    public StoreSuipian(Transform tran)
    {
        transform = tran;

        Grid = transform.Find("Grid").GetComponent<UIGrid>();
        BtnFresh = transform.Find("BtnFresh");
        time = transform.Find("timeIntr/time").GetComponent<UILabel>();
        leftBtn = transform.Find("leftBtn");
        rightBtn = transform.Find("rightBtn");
    }

    public void OnShow()
    {
        transform.Find("zhanGong").gameObject.SetActive(false);
        UIEventListener.Get(leftBtn.gameObject).onClick = onClickLeft;
        UIEventListener.Get(rightBtn.gameObject).onClick = onClickRight;
        UIEventListener.Get(BtnFresh.gameObject).onClick = onClickFresh;

        // All three handlers are registered before the first request goes out.
        ProtoManager.AddMsgListener<stRetPieceShopRefresh_SC>(onRefreshShop);
        ProtoManager.AddMsgListener<stRetPieceShop_SC>(onUpdateShopPage);
        ProtoManager.AddMsgListener<stRetPieceShopBuy_SC>(onBuyItem);

        ProtoManager.Send(new stReqPieceShop_CS());
    }

    /// <summary>
    /// 刷新当前商店
    /// </summary>
    /// <param name="obj"></param>
    private void onRefreshShop(BaseEvent obj)
    {
        ProtoEvent evt = obj as ProtoEvent;
        stRetPieceShopRefresh_SC msg = evt.GetData<stRetPieceShopRefresh_SC>();

        // Only ret 1 is acted on, with a coin-shortage pop; no redraw starts from this handler.
        if (msg.ret == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("精华币不够"), 1.5f);
        }
    }

    /// <summary>
    /// 购买物品得到的回复
    /// </summary>
    /// <param name="obj"></param>
    private void onBuyItem(BaseEvent obj)
    {
        ProtoEvent evt = obj as ProtoEvent;
        stRetPieceShopBuy_SC msg = evt.GetData<stRetPieceShopBuy_SC>();

        // On success no local state is patched. The whole shop is requested again and
        // onUpdateShopPage redraws. Ret 2 means too few coins and ret 3 means already bought.
        if (msg.ret == 0)
        {
            ProtoManager.Send(new stReqPieceShop_CS());
        }
        else if (msg.ret == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("精华币不够"), 1.5f);
        }
        else if (msg.ret == 3)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经购买过了"), 1.5f);
        }
    }

    /// <summary>
    /// 更新当前页
    /// </summary>
    /// <param name="obj"></param>
    private void onUpdateShopPage(BaseEvent obj)
    {
        ProtoEvent evt = obj as ProtoEvent;
        stRetPieceShop_SC msg = evt.GetData<stRetPieceShop_SC>();

        // The balance is written to two places; showPage and onClickFresh read the
        // Global.ActorInfo copy.
        MassiveBufferManager.piece_coin = (int)msg.piece_coins;                                     //刷新碎片精华
        Global.ActorInfo.pieceCount = (int)msg.piece_coins;
        refreshTime = (int)msg.update_hour;
        refresh_prize = (int)msg.refresh_prize;
        itemStateList = msg.buy_st;

        //处理碎片商店数据
        itemsConf = TotalStoreXML.getTotalStroeXMLInfo()[TotalStoreXML.STORE_TYPE.suipian];
        suipianItemShopInfosList = new List<SuipianItemShopInfo>();
        // Slot n of buy_st is paired with itemsConf[n], so both lists must be in the same order
        // and buy_st no longer than the config. States [0,2,1] keep slots 0 and 2 as list entries
        // 0 and 1.
        for (int n = 0; n < itemStateList.Count; n++)
        {
            uint itemState = itemStateList[n];
            if (itemState == 0 || itemState == 1)
            {
                SuipianItemShopInfo suipianItemShopInfo = new SuipianItemShopInfo();
                suipianItemShopInfo.state = itemState;
                suipianItemShopInfo.conf = itemsConf[n];
                suipianItemShopInfosList.Add(suipianItemShopInfo);
            }
        }



        // Six per page, rounded up: 7 shown slots give 2 pages, and none gives 0, so the page loop
        // draws nothing.
        totalPage = (int)Mathf.Ceil((suipianItemShopInfosList.Count * 1.0f) / 6);      //考虑没东西的情况
        // currentPage carries over between replies, so the re-request after a buy redraws the page
        // the player was on.
        showPage(currentPage);
    }

    public void OnHide()
    {
        // Every listener and button handler bound in OnShow is removed here.
        ProtoManager.RemoveMsgListener<stRetPieceShop_SC>(onUpdateShopPage);
        ProtoManager.RemoveMsgListener<stRetPieceShopBuy_SC>(onBuyItem);
        ProtoManager.RemoveMsgListener<stRetPieceShopRefresh_SC>(onRefreshShop);
        UIEventListener.Get(leftBtn.gameObject).onClick = null;
        UIEventListener.Get(rightBtn.gameObject).onClick = null;
        UIEventListener.Get(BtnFresh.gameObject).onClick = null;
        transform = null;
    }

    /// <summary>
    /// 展示每一页的信息
    /// </summary>
    /// <param name="currentPage"></param>
    private void showPage(int currentPage)
    {
        showTime();

        if (suipianItemShopInfosList != null)
        {
            ClearGrid();

            // k indexes the filtered list. With 8 entries, page 1 runs from 6 to min(11,7)=7.
            int start = 0 + currentPage * 6;
            int end = Mathf.Min(5 + currentPage * 6, suipianItemShopInfosList.Count - 1);

            for (int k = start; k <= end; k++)
            {
                SuipianItemShopInfo suipianItemShopInfo = suipianItemShopInfosList[k];
                ChildStoreConf childItemInfo = suipianItemShopInfo.conf;
                ItemConf itemConfinfo = ConfigManager.Instance.getItemByID(childItemInfo.itemId);                          //只有取到道具的id才能取到道具表里的道具       
                bool isBought = suipianItemShopInfo.state == 0;

                // The player's current coin count goes to every cell as the balance.
                int jingHuaBiValue = Global.ActorInfo.pieceCount;             //取到信存任的值

                // The filtered-list index k is stored on the cell for onClickBuy to map back.
                GameObject go = QualifyingShopGridPanel.show(TotalStoreXML.STORE_TYPE.suipian, itemConfinfo, itemConfinfo.Name, childItemInfo.itemNum, childItemInfo.prize, isBought, jingHuaBiValue, childItemInfo.itemId, k);
                Grid.AddChild(go.transform);
                go.transform.localScale = Vector3.one;
                UIEventListener.Get(go).onClick = onClickBuy;
            }

            if (totalPage == 1)         //一页就能搞定的情况
            {
                NguiUtil.SetGrey(leftBtn.gameObject, true);
                leftBtn.GetComponent<BoxCollider>().enabled = false;
                NguiUtil.SetGrey(rightBtn.gameObject, true);
                rightBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else if (currentPage == 0)          //第一页
            {
                showRight();
            }
            else if (currentPage == totalPage - 1)  //最后一页
            {
                showLeft();
            }
            else                                    //中间的
            {
                NguiUtil.SetGrey(leftBtn.gameObject, false);
                leftBtn.GetComponent<BoxCollider>().enabled = true;
                NguiUtil.SetGrey(rightBtn.gameObject, false);
                rightBtn.GetComponent<BoxCollider>().enabled = true;
            }

            showPoint();
        }
    }

    /// <summary>
    /// 显示刷新时间
    /// </summary>
    private void showTime()
    {
        // The hint comes from TimeManager's current hour against fixed points 9, 12 and 21,
        // rolling to tomorrow's 9 after 21. For example, 14:30 shows 21.
        DateTime now = TimeManager.Date;
        if (now.Hour < 9)
        {
            time.text = LanguageXml.GetLanguage("9点");
        }
        else if (TimeManager.Date.Hour < 12)
        {
            time.text = LanguageXml.GetLanguage("12点");
        }
        else if (TimeManager.Date.Hour < 21)
        {
            time.text = LanguageXml.GetLanguage("21点");
        }
        else
        {
            time.text = LanguageXml.GetLanguage("明日9点");
        }
    }


    /// <summary>
    /// 清空grid
    /// </summary>
    private void ClearGrid()
    {
        // Old cells are destroyed immediately so only this page's new cells remain in the grid.
        if (Grid.GetChildList().Count > 0)
        {
            List<Transform> list = Grid.GetChildList();
            for (int k = 0; k < list.Count; k++)
            {
                UnityEngine.Object.DestroyImmediate(list[k].gameObject);
            }
        }
    }

    /// <summary>
    /// 显示左
    /// </summary>
    private void showLeft()
    {
        NguiUtil.SetGrey(leftBtn.gameObject, false);
        leftBtn.GetComponent<BoxCollider>().enabled = true;
        NguiUtil.SetGrey(rightBtn.gameObject, true);
        rightBtn.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// 显示右
    /// </summary>
    private void showRight()
    {
        NguiUtil.SetGrey(leftBtn.gameObject, true);
        leftBtn.GetComponent<BoxCollider>().enabled = false;
        NguiUtil.SetGrey(rightBtn.gameObject, false);
        rightBtn.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// 显示点
    /// </summary>
    private void showPoint()
    {
        UIGrid Point = transform.Find("Point").GetComponent<UIGrid>();

        // One dot is cloned from the first child per page and none are removed, so the first dot
        // must exist.
        while (Point.GetChildList().Count < totalPage)                                  //此处totalPage 会大于1
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Point.GetChild(0).gameObject);
            Point.AddChild(go.transform);
            go.transform.localScale = Vector3.one;
        }
        Point.Reposition();

        for (int k = 0; k < Point.GetChildList().Count; k++)
        {
            if (currentPage != k)
            {
                Point.GetChild(k).GetComponent<UISprite>().enabled = false;
            }
            else
            {
                Point.GetChild(k).GetComponent<UISprite>().enabled = true;
            }
        }
        if (totalPage <= 1)             //总页数为1
        {
            // With one page or none, the dot row is pushed off-screen on x.
            Point.transform.localPosition = new Vector3(10000, -378, 0);
        }
        else
        {
            Point.transform.localPosition = new Vector3(-100, -378, 0);
        }
    }

    /// <summary>
    /// 向左点击
    /// </summary>
    /// <param name="obj"></param>
    void onClickLeft(GameObject obj)
    {
        if (currentPage > 0)
        {
            currentPage--;
            showPage(currentPage);
        }
    }

    /// <summary>
    /// 向右点击
    /// </summary>
    /// <param name="obj"></param>
    void onClickRight(GameObject obj)
    {
        // Together with onClickLeft, this keeps currentPage within 0 to totalPage-1.
        if (currentPage < totalPage - 1)
        {
            currentPage++;
            showPage(currentPage);
        }
    }

    /// <summary>
    /// 点中刷新
    /// </summary>
    /// <param name="obj"></param>
    void onClickFresh(GameObject obj)
    {
        // The check uses the last known balance, and &num is replaced by the shortfall. A price of
        // 50 with 30 coins shows 20.
        if (Global.ActorInfo.pieceCount < refresh_prize)
        {
            string str = LanguageXml.GetLanguage("当前精华币不足，还差&num个才能刷新");
            str = str.Replace("&num", "" + (refresh_prize - Global.ActorInfo.pieceCount));
            PopGetItem.ShowSimplePop(str, 1.5f);
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("是否花费") + refresh_prize + LanguageXml.GetLanguage("枚碎片精華刷新？"), () =>
            {
                // The request is sent only after the dialog is confirmed, and only a failed reply
                // is shown.
                ProtoManager.Send(new stReqPieceShopRefresh_CS());
            });
        }
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    /// <param name="obj"></param>
    void onClickBuy(GameObject obj)
    {
        // The cell holds the filtered-list index, which is mapped back to the config entry's own
        // index for the request.
        int currentIndexInList = obj.GetComponent<QualifyingShopGridPanel>().index;           //取道列表中对应的index  不算空
        int buyIndex = suipianItemShopInfosList[currentIndexInList].conf.index;
        UnityEngine.Debug.Log("onClickBuy buyIndex " + buyIndex + " index " + currentIndexInList);
        // State is not checked before the panel opens; a repeat buy comes back as ret 3 in
        // onBuyItem.
        TotalStoreBuyItemInfo totalStoreBuyItemInfo = new TotalStoreBuyItemInfo(suipianItemShopInfosList[currentIndexInList].conf, buyIndex, TotalStoreXML.STORE_TYPE.suipian);
        ModuleManager.Show(ModuleEnum.UI_TotalStoreBuyPanel, totalStoreBuyItemInfo, false);
    }
}

/// <summary>
/// Pairs one displayed slot's config entry with its raw server state, 0 or 1 after the filter in
/// onUpdateShopPage.
/// </summary>
public class SuipianItemShopInfo
{
    public ChildStoreConf conf;
    public uint state;
}
