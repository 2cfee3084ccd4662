/*
 * Drives the sect-store page inside a parent view: it loads the store's config entries, drops
 * those above the player's level, and pages them six at a time into a grid. OnShow asks the server
 * for the store state via socket command 6536 and listens for the stGuildShop reply. The reply is
 * matched to the filtered config list so each cell knows whether it was bought. Buying opens the
 * shared buy panel. A paid refresh sends command 6539, and its reply (6540) triggers a reload, as
 * does a 6538 reply. OnHide detaches the listeners and clears the stored state.
 */
using System;
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;
public class StoreMenPai
{
    private Transform transform;
    private UITexture icon;           //需要的资源icon
    private UIGrid Grid;              //物品网格
    private Transform BtnFresh;       //刷新按钮
    private UILabel time;             //时间
    private Transform leftBtn, rightBtn;//左右翻页
    /// <summary>
    /// Derived from the filtered item count as ceil(count / 6).
    /// </summary>
    private int totalPage;            //总页数
    private int currentPage;          //当前页
    /// <summary>
    /// Config entries that pass the level filter, in config order; showPage indexes this list and
    /// newList by the same value.
    /// </summary>
    private List<ChildStoreConf> itemsConf;
    private stGuildShop stGuildShopInfo;
    /// <summary>
    /// Server item entries listed in the order of itemsConf, rebuilt on every store reply.
    /// </summary>
    private List<stGuildShopItem> newList = new List<stGuildShopItem>();
    public StoreMenPai(Transform tran)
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
        // The "zhanGong" node is hidden while this store is shown.
        transform.Find("zhanGong").gameObject.SetActive(false);
        UIEventListener.Get(leftBtn.gameObject).onClick = onClickLeft;
        UIEventListener.Get(rightBtn.gameObject).onClick = onClickRight;
        UIEventListener.Get(BtnFresh.gameObject).onClick = onClickFresh;
        SocketManager.AddCmdListener(6538, onCmd_6538);
        ProtoManager.AddMsgListener<stGuildShop>(OnGetMenPaiStoreInfo);
        // Asks for the current store state; OnGetMenPaiStoreInfo handles the reply.
        SocketManager.Send(6536);
    }


    public void OnHide()
    {
        UIEventListener.Get(leftBtn.gameObject).onClick = null;
        UIEventListener.Get(rightBtn.gameObject).onClick = null;

        ProtoManager.RemoveMsgListener<stGuildShop>(OnGetMenPaiStoreInfo);
        // Also removes the 6540 listener, in case a refresh reply is still pending when the page
        // closes.
        SocketManager.RemoveCmdListener(6540, onCmd_6540);
        SocketManager.RemoveCmdListener(6538, onCmd_6538);
        stGuildShopInfo = null;
        // The transform is dropped, so OnShow cannot be used again on this instance.
        transform = null;
    }

    private void OnGetMenPaiStoreInfo(BaseEvent evt)
    {
        ProtoEvent pe = (ProtoEvent)evt;
        stGuildShopInfo = pe.GetData<stGuildShop>();
        
        // RemoveAt runs on a copy of the list returned by TotalStoreXML, so the shared config list
        // keeps its level-locked entries for later readers.
        itemsConf = new List<ChildStoreConf>(TotalStoreXML.getTotalStroeXMLInfo()[TotalStoreXML.STORE_TYPE.menPai]);
        for (int i = 0; i < itemsConf.Count; i++)
        {
            // Entries above the player's level are removed. i is stepped back so the entry that
            // slides into slot i is checked too.
            if (itemsConf[i].openLevel > Global.ActorInfo.Level)
            {
                itemsConf.RemoveAt(i);
                i--;
            }
        }
        // Must run after the filter, so that newList follows the filtered order.
        sortOrder();           

        // Example: 13 entries give ceil(13 / 6) = 3 pages.
        totalPage = (int)Mathf.Ceil((float)itemsConf.Count * 1.0f / 6f);
        showPage(currentPage);
    }
    private void sortOrder()
    {
        newList.Clear();
        // For each config entry, every server item with the same item id is appended, in server
        // order.
        for (int i = 0; i < itemsConf.Count; i++)
        {
                for (int k = 0; k < stGuildShopInfo.item.Count; k++)
                {
                    if (stGuildShopInfo.item[k].itemid == itemsConf[i].itemId)
                    {
                        newList.Add(stGuildShopInfo.item[k]);
                    }
                }         
        }        
    }
    private void showPage(int currentPage)
    {
        showTime();
        if (itemsConf != null)
        {
            ClearGrid();
            // Page p covers indices 6p through 6p+5, trimmed to the last entry. Example: with 13
            // entries, page 2 covers only index 12.
            int startNum = 0 + currentPage * 6;
            int endNum = Mathf.Min(5 + currentPage * 6, itemsConf.Count - 1);
            for (int i = startNum; i <= endNum; i++)
            {
                ChildStoreConf conf = itemsConf[i];
                ItemConf itemConf = ConfigManager.Instance.getItemByID(conf.itemId);
                // i picks the server entry, as newList follows the filtered itemsConf order.
                // buy_num == 0 marks an item that has not been bought.
                bool canBuy = (newList[i].buy_num == 0);

                // i is the index across all pages, not within the page, and the cell stores it for
                // onClickBuy.
                GameObject go = QualifyingShopGridPanel.show(TotalStoreXML.STORE_TYPE.menPai, itemConf, itemConf.Name, conf.itemNum, conf.prize, canBuy, (int)stGuildShopInfo.guild_money, conf.itemId, i);
                Grid.AddChild(go.transform);
                go.transform.localScale = Vector3.one;

                UIEventListener.Get(go).onClick = onClickBuy;
            }

            // With a single page, both arrows are greyed out and their colliders turned off. The
            // first and last pages enable only the arrow that leads inward.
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

    /// <summary>
    /// 显示时间
    /// </summary>
    private void showTime()
    {
        // Shows the next of the fixed hours 9, 12 and 21, or the next day's 9 o'clock from 21
        // onward. Example: hour 10 shows the 12 o'clock text.
        if (TimeManager.Date.Hour < 9)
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
    /// 清除所有网格
    /// </summary>
    private void ClearGrid()
    {
        if (Grid.GetChildList().Count > 0)
        {
            var list = Grid.GetChildList();
            for (int i = 0; i < list.Count; i++)
            {
                // Children are destroyed immediately, so cells from the previous page are not left
                // in the grid alongside the new ones.
                UnityEngine.Object.DestroyImmediate(list[i].gameObject);
            }
        }
    }
    /// <summary>
    /// 左箭头激活
    /// </summary>
    private void showLeft()
    {
        NguiUtil.SetGrey(leftBtn.gameObject, false);
        leftBtn.GetComponent<BoxCollider>().enabled = true;
        NguiUtil.SetGrey(rightBtn.gameObject, true);
        rightBtn.GetComponent<BoxCollider>().enabled = false;
    }
    /// <summary>
    /// 右箭头激活
    /// </summary>
    private void showRight()
    {
        NguiUtil.SetGrey(leftBtn.gameObject, true);
        leftBtn.GetComponent<BoxCollider>().enabled = false;
        NguiUtil.SetGrey(rightBtn.gameObject, false);
        rightBtn.GetComponent<BoxCollider>().enabled = true;
    }

    private void showPoint()
    {
        UIGrid Grid = transform.Find("Point").GetComponent<UIGrid>();
        // The first page dot is cloned until there is one dot per page. Extra dots are never
        // removed.
        while (Grid.GetChildList().Count < totalPage)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Grid.GetChild(0).gameObject);
            Grid.AddChild(go.transform);
            go.transform.localScale = Vector3.one;
        }
        Grid.Reposition();
        for (int i = 0; i < Grid.GetChildList().Count; i++)
        {
            // Only the current page's dot sprite stays visible.
            if (currentPage != i) Grid.GetChild(i).GetComponent<UISprite>().enabled = false;
            else Grid.GetChild(i).GetComponent<UISprite>().enabled = true;
        }
        // With one page or fewer, the dot row is moved far off-screen.
        if (totalPage <= 1)
            Grid.transform.localPosition = new Vector3(10000, -378, 0);
        else
            Grid.transform.localPosition = new Vector3(-100, -378, 0);
    }
    private void onClickLeft(GameObject obj)
    {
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

    private void onClickFresh(GameObject obj)
    {
        // The cost doubles with each refresh already made. Example: fresh_num 3 gives 10 × 8 = 80.
        int refreshCost = 10 * (int)Math.Pow(2, stGuildShopInfo.fresh_num);
        Alert.Show(LanguageXml.GetLanguage("是否花费") + refreshCost + LanguageXml.GetLanguage("门派币刷新？"),
                () =>
                {
                    buyFlush();
                });
    }

    private void buyFlush()
    {
        // The 6540 listener is added only for this request, and onCmd_6540 removes it on the first
        // reply.
        SocketManager.AddCmdListener(6540, onCmd_6540);
        SocketManager.Send(6539);
    }

    private void onClickBuy(GameObject obj)
    {
        // The cell holds the index across all pages, so it points straight into newList and
        // itemsConf.
        int index = obj.GetComponent<QualifyingShopGridPanel>().index;
        if (newList[index].buy_num <= 0)
        {
            TotalStoreBuyItemInfo itemInfo = new TotalStoreBuyItemInfo(itemsConf[index], index, TotalStoreXML.STORE_TYPE.menPai);
            ModuleManager.Show(ModuleEnum.UI_TotalStoreBuyPanel, itemInfo, false);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此物已经购买了"), 1.5f);
        }
    }

    private void onCmd_6538(BaseEvent evt)
    {
        SocketEvent se = (SocketEvent)evt;
        ByteArray ba = se.Data;
        // The first byte is a status code: 0 reloads the store via 6536 and a
        // stReqMassiveShopRes_CS request, while 1 and 2 show a pop-up. Any other value is ignored.
        int errorCode = (int)ba.ReadUnsignedByte();
        if (errorCode == 0)
        {
            SocketManager.Send(6536);
            ProtoMsg.stReqMassiveShopRes_CS req = new ProtoMsg.stReqMassiveShopRes_CS();
            ProtoManager.Send(req);

        }
        else if (errorCode == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("剩余数量不足"), 1.5f);
        }
        else if (errorCode == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("门派币不足"), 1.5f);
        }
    }

    private void onCmd_6540(BaseEvent evt)
    {
        SocketManager.RemoveCmdListener(6540, onCmd_6540);
        SocketEvent se = (SocketEvent)evt;
        ByteArray ba = se.Data;
        int errorCode = (int)ba.ReadUnsignedByte();
        // The reply contains a status byte followed by two uints, and all three are read in that
        // order.
        uint newFlushNum = ba.ReadUnsignedInt();//已刷新次数
        uint newNeedMoney = ba.ReadUnsignedInt();//刷新所需门派币
        // On success the store is reloaded in the same way as in onCmd_6538.
        if (errorCode == 0)
        {
            SocketManager.Send(6536);
            ProtoMsg.stReqMassiveShopRes_CS req = new ProtoMsg.stReqMassiveShopRes_CS();
            ProtoManager.Send(req);

        }
        else if (errorCode == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("门派币不足，不能刷新"), 1.5f);
        }
        else if (errorCode == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("刷新次数用尽"), 1.5f);
        }
    }
}
