/*
 * Runs a paged shop panel bound to an existing Transform. OnShow wires the arrow and refresh
 * buttons, registers socket handlers and sends command 6239. OnCmd_6240 then parses the balance,
 * refresh cost, refresh hour and per-slot states, filters the configured items by player level and
 * draws the current page. Pages hold six items, and showPage rebuilds the grid, the arrow states
 * and the page dots on every call. Buying opens a separate buy panel; on success the 6244 and 6242
 * replies send 6239 again so the 6240 handler redraws everything, and OnHide removes all handlers
 * and drops pageInfo and the transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreZiJin
{
    private Transform transform;
    private UITexture icon;
    private UIGrid Grid;
    private Transform BtnFresh;
    private UILabel time;

    private Transform leftBtn;
    private Transform rightBtn;

    private int haveUnions  = 0; // 紫禁币
    private int needUnions  = 0; // 所需紫禁币
    private int updateHour; // 更新时间
    private int totalPage;  // 总页数
    /// <summary>
    /// Zero-based page index; it is not reset when new data arrives, so a reload redraws the page
    /// that was already showing.
    /// </summary>
    private int currentPage;
    private List<ChildStoreConf> itemsConf; // 读表数据
    private C_6240 pageInfo;                // 后台返回数据
    private int currentPos;
    
    public StoreZiJin(Transform tran)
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
        // Handlers are registered before 6239 is sent, so the 6240 reply has a listener. The 6242
        // listener is added only by buyFlush.
        SocketManager.AddCmdListener(6244u, OnCmd_6244);
        SocketManager.AddCmdListener(6240u, OnCmd_6240);
        SocketManager.Send(6239u);
    }

    public void OnHide()
    {
        UIEventListener.Get(leftBtn.gameObject).onClick = null;
        UIEventListener.Get(rightBtn.gameObject).onClick = null;
        UIEventListener.Get(BtnFresh.gameObject).onClick = null;
        SocketManager.RemoveCmdListener(6240u, OnCmd_6240);
        SocketManager.RemoveCmdListener(6244u, OnCmd_6244);
        // Removed here even if buyFlush never added it; buyFlush adds it again on each confirmed
        // refresh.
        SocketManager.RemoveCmdListener(6242u, OnCmd_6242);

        pageInfo = null;
        transform = null;
    }

    // 初始化紫禁币数据
    private void OnCmd_6240(BaseEvent e)
    {
        SocketEvent tEvent = (SocketEvent)e;
        ByteArray data = new ByteArray();
        data.WriteBytes(tEvent.Data);

        // The first three unsigned ints are read in this fixed order, and C_6240 then reads the
        // rest of the same buffer, so reordering these reads would shift its input.
        haveUnions = (int)data.ReadUnsignedInt();
        needUnions = (int)data.ReadUnsignedInt();
        updateHour = (int)data.ReadUnsignedInt();

        pageInfo = new C_6240(data);
        if (null != pageInfo)
        {
            // 等_S_数据传完之后再初始化配置数据，否则读表可能读到缺失的数据
            itemsConf = new List<ChildStoreConf>(TotalStoreXML.getTotalStroeXMLInfo()[TotalStoreXML.STORE_TYPE.ziJin]);
            // Drops items whose openLevel exceeds the player's level. After RemoveAt the next item
            // shifts into slot i, so i-- makes the loop check that item too.
            for (int i = 0; i < itemsConf.Count; i++)
            {
                if (itemsConf[i].openLevel > Global.ActorInfo.Level)
                {
                    itemsConf.RemoveAt(i);
                    i--;
                }
            }
            // Six items per page, rounded up: 13 items give ceil(13/6.0) = 3 pages, 12 give 2, and
            // 0 give 0.
            totalPage = (int)Mathf.Ceil(itemsConf.Count * 1.0f / 6);
            showPage(currentPage);
        }
    }

    //根据页数显示商城
    private void showPage(int currentPage)
    {
        showTime();
        if (null != itemsConf)
        {
            ClearGrid();
            // begin and end are inclusive indices into itemsConf. With 13 items, page 2 gives
            // begin 12 and end min(17, 12) = 12, a single item.
            int begin = 0 + currentPage * 6;
            int end = Mathf.Min(5 + currentPage * 6 , itemsConf.Count-1);
            for (int i = begin; i <= end; i++)
            {
                ChildStoreConf item = itemsConf[i];
                ItemConf itemConf = ConfigManager.Instance.getItemByID(item.itemId);
                // The flag is true when the server entry for this slot is 0, which is the same
                // value onClickBuy requires before opening the buy panel.
                bool bought = pageInfo.list[i] == 0 ? true : false;
                // The absolute index i is passed as the last argument. onClickBuy later reads the
                // clicked item's index from its QualifyingShopGridPanel component and uses it for
                // both itemsConf and pageInfo.list.
                GameObject child = QualifyingShopGridPanel.show(TotalStoreXML.STORE_TYPE.ziJin,itemConf, itemConf.Name, item.itemNum, item.prize, bought, haveUnions, item.itemId, i);
                Grid.AddChild(child.transform);
                child.transform.localScale = Vector3.one;
                
                
                UIEventListener.Get(child).onClick = onClickBuy;
            }
            // A single page disables both arrows, the first page allows only right, the last page
            // allows only left, and middle pages allow both. With zero pages, page 0 takes the
            // first-page branch, and onClickRight still refuses to move.
            if (totalPage == 1)
            {
                NguiUtil.SetGrey(leftBtn.gameObject, true);
                leftBtn.GetComponent<BoxCollider>().enabled = false;
                NguiUtil.SetGrey(rightBtn.gameObject, true);
                rightBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else if (currentPage == 0)
            {
                showRight();
            }
            else if (currentPage == totalPage - 1)
            {
                showLeft();
            }
            else
            {
                NguiUtil.SetGrey(leftBtn.gameObject, false);
                leftBtn.GetComponent<BoxCollider>().enabled = true;
                NguiUtil.SetGrey(rightBtn.gameObject, false);
                rightBtn.GetComponent<BoxCollider>().enabled = true;
            }
            showPoint();
        }
    }
    
    private void showTime()
    {
        // 本地下一次刷新时间
        if (updateHour < 24)
        {
            // Below 24 the hour is shown as is. A value of 24 or more is a time on the next day,
            // so 26 is shown as the tomorrow text, then 2, then the hour suffix.
            time.text = updateHour + LanguageXml.GetLanguage("点");
        }
        else
        {
            time.text = LanguageXml.GetLanguage("明日") + (updateHour - 24) + LanguageXml.GetLanguage("点");
        }
    }

    // 刷新清空格子
    private void ClearGrid()
    {
        if (Grid.GetChildList().Count > 0)
        {
            List<Transform> girdlist = Grid.GetChildList();
            for (int i = 0; i < girdlist.Count; i++)
            {
                // DestroyImmediate removes the children now rather than at the end of the frame,
                // so they are gone before showPage adds the new page's items to the same grid.
                UnityEngine.Object.DestroyImmediate(girdlist[i].gameObject);
            }
        }
    }
    
    // 向左
    private void showLeft()
    {
        NguiUtil.SetGrey(leftBtn.gameObject, false);
        leftBtn.GetComponent<BoxCollider>().enabled = true;
        NguiUtil.SetGrey(rightBtn.gameObject, true);
        rightBtn.GetComponent<BoxCollider>().enabled = false;
    }
    
    private void showRight()
    {
        NguiUtil.SetGrey(leftBtn.gameObject, true);
        leftBtn.GetComponent<BoxCollider>().enabled = false;
        NguiUtil.SetGrey(rightBtn.gameObject, false);
        rightBtn.GetComponent<BoxCollider>().enabled = true;
    }
    
    //显示点点
    private void showPoint()
    {
        UIGrid pointGrid = transform.Find("Point").GetComponent<UIGrid>();
        // Clones the first dot until there is one per page, so the Point grid must start with at
        // least one child. Dots are never removed; with 3 pages and 1 existing dot, two clones are
        // added.
        while (pointGrid.GetChildList().Count < totalPage)
        {
            GameObject b = (GameObject)UnityEngine.Object.Instantiate(pointGrid.GetChild(0).gameObject);
            pointGrid.AddChild(b.transform);
            b.transform.localScale = Vector3.one;
        }
        pointGrid.Reposition();
        // Only the dot whose position equals currentPage keeps its sprite enabled.
        for (int i = 0; i < pointGrid.GetChildList().Count; i++)
        {
            if (currentPage != i)
            {
                pointGrid.GetChild(i).GetComponent<UISprite>().enabled = false;
            }
            else
            {
                pointGrid.GetChild(i).GetComponent<UISprite>().enabled = true;
            }


        }
        // With at most one page, the dot row is moved far to the side instead of being
        // deactivated.
        if (totalPage <= 1)
        {
            pointGrid.transform.localPosition = new Vector3(10000, -378f, 0);
        }
        else
        {
            pointGrid.transform.localPosition = new Vector3(-100, -378f, 0);
        }

    }

    private void onClickLeft(GameObject obj)
    {
        // This check and the one in onClickRight keep currentPage within 0 to totalPage - 1.
        if (currentPage > 0)
        {
            currentPage--;
            showPage(currentPage);
        }
    }

    private void onClickRight(GameObject obj)
    {
        
        if (currentPage < totalPage - 1)
        {
            currentPage++;
            showPage(currentPage);
        }
    }

    // 刷新商品
    private void onClickFresh(GameObject obj)
    {
        // Shows the refresh cost needUnions in a confirmation; only the confirm callback calls
        // buyFlush.
        Alert.Show(LanguageXml.GetLanguage("是否花费") + needUnions + LanguageXml.GetLanguage("紫禁币刷新商品？"), () => { buyFlush(); });

    }

    // 发送请求
    private void buyFlush()
    {
        // The 6242 handler is registered right before 6241 is sent and stays registered until
        // OnHide.
        SocketManager.AddCmdListener(6242u, OnCmd_6242);
        SocketManager.Send(6241u);
    }

    // 道具购买
    private void onClickBuy(GameObject obj)
    {
        int itemIndex = obj.GetComponent<QualifyingShopGridPanel>().index;
        // Opens the buy panel only when the slot's server entry is 0; any other value shows the
        // already-bought message.
        if (pageInfo.list[itemIndex] == 0)
        {
            //购买物品
            currentPos = itemIndex;
            TotalStoreBuyItemInfo info = new TotalStoreBuyItemInfo(itemsConf[itemIndex], itemIndex, TotalStoreXML.STORE_TYPE.ziJin);
            ModuleManager.Show(ModuleEnum.UI_TotalStoreBuyPanel, info, false, false, true);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此物已经购买了"));

        }
    }

    private void OnCmd_6244(BaseEvent e)
    {
        SocketEvent tEvent = (SocketEvent)e;

        ByteArray data = new ByteArray();
        data.WriteBytes(tEvent.Data);

        // The reply starts with a status byte, then the new balance. The balance is stored for
        // every status before the switch, and on status 0 the remainder is parsed as fresh slot
        // data.
        int index = (int)data.ReadUnsignedByte();
        haveUnions = (int)data.ReadUnsignedInt();

        switch (index)
        {
            // Status 0 requests 6239 again, and its reply rebuilds the filtered list and redraws
            // the current page. Statuses 1 to 3 only show a message, and other values are ignored.
            case 0:
                pageInfo = new C_6240(data);
                if (null != pageInfo)
                {
                    // 刷新所有界面
                    SocketManager.Send(6239u);

                    // 发送请求改变紫禁排名对应的字段
                    ProtoMsg.stReqMassiveShopRes_CS queryMsg = new ProtoMsg.stReqMassiveShopRes_CS();
                    ProtoManager.Send(queryMsg);
                }
                break;
            case 1:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("购买参数错误！！"));
                break;
            case 2:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("该位置需要刷新！！"));
                break;
            case 3:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("积分不够！！"));
                break;
        }
    }

    // 刷新返回
    private void OnCmd_6242(BaseEvent e)
    {
        SocketEvent tEvent = (SocketEvent)e;

        ByteArray data = new ByteArray();
        data.WriteBytes(tEvent.Data);
        // Carries the same leading fields as the 6240 reply, with an error byte in front. Balance,
        // cost, hour and slot data are stored even when errorCode is nonzero, but only success
        // requests a full reload.
        int errorCode = (int)data.ReadUnsignedByte();
        haveUnions = (int)data.ReadUnsignedInt();
        needUnions = (int)data.ReadUnsignedInt();
        updateHour = (int)data.ReadUnsignedInt();

        pageInfo = new C_6240(data);
        if (errorCode == 0)
        {
            SocketManager.Send(6239u);
            // 发送请求改变紫禁排名对应的字段
            ProtoMsg.stReqMassiveShopRes_CS queryMsg = new ProtoMsg.stReqMassiveShopRes_CS();
            ProtoManager.Send(queryMsg);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("紫禁币不足"));
        }

    }
}
