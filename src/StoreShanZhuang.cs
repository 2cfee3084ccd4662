/*
 * Drives one store tab over socket commands. On show it binds the page buttons, registers for
 * commands 6616 and 6620, and sends 6615. The 6616 reply becomes pageInfo, which holds per-slot
 * buy states, score, refresh cost and refresh hour. It also builds itemsConf, the configured items
 * for this store type minus those above the player's level, and showPage draws them six cells per
 * page with arrows and page dots. Buying opens the shared buy panel, and a 6620 reply updates
 * score and slot states. Refresh asks for confirmation and sends 6617, and its 6618 reply replaces
 * pageInfo. Both success paths redraw the current page and send a follow-up proto request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This is a plain object, not a component, so the owner must pass the panel root to the
/// constructor and call OnShow and OnHide itself.
/// </summary>
public class StoreShanZhuang
{
    private Transform transform;
    private UITexture icon;
    private UIGrid Grid;
    private Transform BtnFresh;
    private UILabel time;
    private Transform leftBtn;
    private Transform rightBtn;

    private int totalPage;
    /// <summary>
    /// currentPage is zero-based and OnHide does not reset it, so the next draw starts from the
    /// page last viewed.
    /// </summary>
    private int currentPage = 0;

    private List<ChildStoreConf> itemsConf;                                 //根据sl表取出的道具
    /// <summary>
    /// pageInfo.list is read with the same index k as the level-filtered itemsConf, both in
    /// showPage and in onClickBuy.
    /// </summary>
    private Cmd_6616 pageInfo;

    public StoreShanZhuang(Transform tran)
    {
        transform = tran;

        // Every lookup uses a fixed child path under the root, so a renamed child fails here at
        // construction.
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

        // Listeners go in before the 6615 request is sent so the 6616 reply is heard. The 6618
        // listener is added only when a refresh is requested.
        SocketManager.AddCmdListener(6620, OnCmd_6620);
        SocketManager.AddCmdListener(6616, OnCmd_6616);
        SocketManager.Send(6615, new object[1] { 0 });//请求敬城神的信息
    }

    public void OnHide()
    {
        UIEventListener.Get(leftBtn.gameObject).onClick = null;
        UIEventListener.Get(rightBtn.gameObject).onClick = null;
        SocketManager.RemoveCmdListener(6616, OnCmd_6616);
        SocketManager.RemoveCmdListener(6620, OnCmd_6620);
        // 6618 is removed here as well because a refresh reply may still be pending when the tab
        // closes.
        SocketManager.RemoveCmdListener(6618, OnCmd_6618);

        pageInfo = null;
        transform = null;
    }

    void OnCmd_6616(BaseEvent e)
    {
        ByteArray arr = (e as SocketEvent).Data;
        pageInfo = new Cmd_6616(arr);
        if (pageInfo != null)
        {
            // RemoveAt below works on a copy of the list this lookup returns, so the shared config list
            // stays whole.
            itemsConf = new List<ChildStoreConf>(TotalStoreXML.getTotalStroeXMLInfo()[TotalStoreXML.STORE_TYPE.shanZhuang]);
            // The loop walks forward and removes entries above the player's level, and i--
            // re-checks the slot the removal shifted down. With levels [10,30,35,5] at level 20,
            // both 30 and 35 go, leaving [10,5].
            for (int i = 0; i < itemsConf.Count; i++)
            {
                if (itemsConf[i].openLevel > Global.ActorInfo.Level)
                {
                    itemsConf.RemoveAt(i);
                    i--;
                }
            }

            // Six cells per page, rounded up: 13 items give Ceil(13/6)=3 pages, and 0 items give
            // 0.
            totalPage = (int)Mathf.Ceil((itemsConf.Count * 1.0f) / 6);      //每页显示6道具，故除以6,此处注意

            showPage(currentPage);
        }

        // The listener is dropped after the first reply, so later 6616 messages are ignored until
        // OnShow registers it again.
        SocketManager.RemoveCmdListener(6616, OnCmd_6616);
    }

    /// <summary>
    /// 展示每一页的信息
    /// </summary>
    /// <param name="currentPage"></param>
    private void showPage(int currentPage)
    {
        showTime();

        if (itemsConf != null)
        {
            ClearGrid();

            // Page p covers indexes 6p to 6p+5, clipped to the last item. With 13 items, page 2
            // gives start 12 and end min(17,12)=12, which is one cell.
            int start = 0 + currentPage * 6;
            int end = Mathf.Min(5 + currentPage * 6, itemsConf.Count - 1);

            for (int k = start; k <= end; k++)
            {
                ChildStoreConf childItemInfo = itemsConf[k];
                ItemConf itemConfinfo = ConfigManager.Instance.getItemByID(childItemInfo.itemId);                          //只有取到道具的id才能取到道具表里的道具                     
                bool isBought = pageInfo.list[k] == 0 ? false : true;                   //只有为0的时候是能购买的,其余状态下为已经购买过了

                // k, the index in the filtered list, is stored on the cell and read back by
                // onClickBuy.
                GameObject go = QualifyingShopGridPanel.show(TotalStoreXML.STORE_TYPE.shanZhuang, itemConfinfo, itemConfinfo.Name, childItemInfo.itemNum, childItemInfo.prize, isBought, pageInfo.score, childItemInfo.itemId, k);
                Grid.AddChild(go.transform);
                go.transform.localScale = Vector3.one;
                UIEventListener.Get(go).onClick = onClickBuy;
            }

            // Each branch greys an arrow and also turns off its BoxCollider, so a greyed arrow
            // stops taking clicks.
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
        // updateHour counts from today's midnight, and values of 24 or more mean tomorrow. For
        // example, 9 shows "9" plus the hour word, while 33 shows the tomorrow word, then 9, then
        // the hour word.
        if (pageInfo.updateHour < 24)
        {
            time.text = pageInfo.updateHour.ToString() + LanguageXml.GetLanguage("点");
        }
        else
        {
            time.text = LanguageXml.GetLanguage("明日") + (pageInfo.updateHour - 24).ToString() + LanguageXml.GetLanguage("点");
        }
    }


    /// <summary>
    /// 清空grid
    /// </summary>
    private void ClearGrid()
    {
        // DestroyImmediate removes the old cells at once, so the grid holds only the new cells
        // added in the same call.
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

        // Dots are only ever added, each one cloned from the first child until there is one per
        // page, so at least one dot child must already exist.
        while (Point.GetChildList().Count < totalPage)                                  //此处totalPage 会大于1
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Point.GetChild(0).gameObject);
            Point.AddChild(go.transform);
            go.transform.localScale = Vector3.one;
        }
        Point.Reposition();

        // Only the dot at the current page's position keeps its sprite enabled.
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
            // With one page or none, the dot row is pushed far off-screen on x rather than
            // deactivated.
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
        // Together with onClickRight, this bound keeps currentPage within 0 to totalPage-1.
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
        if (pageInfo != null)
        {
            // The balance is not checked here; a failed 6618 reply shows the not-enough-coin pop.
            Alert.Show(LanguageXml.GetLanguage("是否花费") + pageInfo.diamond_refresh + LanguageXml.GetLanguage("枚幽灵币刷新？"), () =>
            {
                buyFlush();
            });
        }
    }

    /// <summary>
    /// 直接刷新
    /// </summary>
    private void buyFlush()
    {
        // The listener is added per refresh and removed inside OnCmd_6618, so it handles one reply
        // per request.
        SocketManager.AddCmdListener(6618, OnCmd_6618);
        SocketManager.Send(6617, new object[0]);
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    /// <param name="obj"></param>
    void onClickBuy(GameObject obj)
    {
        int buyIndex = obj.GetComponent<QualifyingShopGridPanel>().index;           //取道列表中对应的index

        // A nonzero slot state means already bought, the same rule showPage uses. The index handed
        // on is the position in the filtered itemsConf.
        if (pageInfo.list[buyIndex] == 0)
        {
            TotalStoreBuyItemInfo totalStoreBuyItemInfo = new TotalStoreBuyItemInfo(itemsConf[buyIndex], buyIndex, TotalStoreXML.STORE_TYPE.shanZhuang);
            ModuleManager.Show(ModuleEnum.UI_TotalStoreBuyPanel, totalStoreBuyItemInfo, false);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此物已经购买了"), 1.5f);
        }
    }

    void OnCmd_6620(BaseEvent e)
    {
        ByteArray arr = (e as SocketEvent).Data;
        Cmd_6620 info = new Cmd_6620(arr);
        if (info.res == 0)
        {
            // Only score, size and list are taken, so updateHour and the refresh cost keep their
            // values from the earlier reply.
            pageInfo.score = info.score;
            pageInfo.size = info.size;          //可购买数量相应减少
            pageInfo.list = info.list;

            showPage(currentPage);
           
            // This follow-up request goes out after every successful buy or refresh; no handler
            // for its reply is registered in this class.
            ProtoMsg.stReqMassiveShopRes_CS msg = new ProtoMsg.stReqMassiveShopRes_CS();
            ProtoManager.Send(msg);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("幽灵币不足"), 1.5f);
        }
    }

    void OnCmd_6618(BaseEvent e)
    {
        ByteArray arr = (e as SocketEvent).Data;
        Cmd_6618 info = new Cmd_6618(arr);
        if (info.res == 0)
        {
            // The refresh reply replaces pageInfo whole, but updateHour is carried over from the
            // old object, so the shown refresh time stays the same.
            int temp = pageInfo.updateHour;
            pageInfo = info.info;
            pageInfo.updateHour = temp;
            showPage(currentPage);
            ProtoMsg.stReqMassiveShopRes_CS msg = new ProtoMsg.stReqMassiveShopRes_CS();
            ProtoManager.Send(msg);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("幽灵币不足"), 1.5f);
        }
        SocketManager.RemoveCmdListener(6618, OnCmd_6618);
    }
}
