/*
 * Shows the red-packet store: the packets the player holds, the event end date and a grid of items
 * that can be exchanged for packets. Show registers the reply listeners and requests the store
 * info. The first info reply builds the grid, and later ones refill it in place. Clicking an item
 * checks stock and balance locally before opening the buy panel. The exchange reply updates the
 * balance and the matching grid item, or shows the reason it failed.
 */
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

public class StoreRedPacketPage : BasePage
{
    private UILabel redPacketNum;
    private UILabel deadlineNum;
    private UIScrollView scrollView;
    private UIGrid itemGrid;

    private List<storeRedPacketItemInfo> itemList = new List<storeRedPacketItemInfo>();
    private List<RedPacketItem> redPacketItemList = new List<RedPacketItem>();

    /// <summary>
    /// Balance from the last info or exchange reply, used by onClickItem for the local balance
    /// check.
    /// </summary>
    private int currentRedPacket;
    private int currentBuyIndex;
    public StoreRedPacketPage(Transform parent, string type) : base(parent, type)
    {
    }

    protected override void Init()
    {
        transform.Find("redPacket").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前拥有红包：");
        transform.Find("deadline").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动截止日期：");
        transform.Find("ruleLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则：");
        transform.Find("ruleLabel/rule1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("1、每日首次登陆可获得1枚红包。 2、进行江湖游历与侠客奇遇均有概率获得红包。");
        transform.Find("ruleLabel/rule2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("3、每充值10元宝即可获得1枚红包。4、红包仅在活动期间内有效，活动结束后红包数量自动清空。");

        var depth = parent.gameObject.GetComponent<UIPanel>().depth + 2;
        var panel = transform.Find("scrollView").gameObject.GetComponent<UIPanel>();
        // The scroll view is drawn 2 above the parent panel so the item grid draws over the page.
        panel.depth = depth;

        redPacketNum = transform.Find("redPacketNum").GetComponent<UILabel>();
        deadlineNum = transform.Find("deadlineNum").GetComponent<UILabel>();
        scrollView = transform.Find("scrollView").gameObject.GetComponent<UIScrollView>();
        itemGrid = transform.Find("scrollView/itemGrid").gameObject.GetComponent<UIGrid>();

    }

    public override void Hide()
    {
        ProtoManager.RemoveMsgListener<stRetExchangeRedEnvItem_SC>(onBuyItemBack);
        ProtoManager.RemoveMsgListener<stRetRedEnvStoreMsg_SC>(onMainInfoBack);
        base.Hide();
    }

    public override void Show()
    {
        ProtoManager.AddMsgListener<stRetExchangeRedEnvItem_SC>(onBuyItemBack);
        ProtoManager.AddMsgListener<stRetRedEnvStoreMsg_SC>(onMainInfoBack);
        ProtoManager.Send<stReqRedEnvStoreMsg_CS>(new stReqRedEnvStoreMsg_CS());
        base.Show();
    }

    private void onMainInfoBack(BaseEvent e)
    {
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("主信息返回"));
        }
        // The listener removes itself, so only the first info reply after each Show is handled.
        // The exchange listener stays until Hide.
        ProtoManager.RemoveMsgListener<stRetRedEnvStoreMsg_SC>(onMainInfoBack);
        stRetRedEnvStoreMsg_SC evt = ((ProtoEvent) e).GetData<stRetRedEnvStoreMsg_SC>();
        initUI(evt);
    }

    private void initUI(stRetRedEnvStoreMsg_SC stRetRedEnvMsg)
    {
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("主信息返回") + stRetRedEnvMsg.reitems.Count);
        }
        currentRedPacket = (int)stRetRedEnvMsg.rdnum;
        redPacketNum.text = stRetRedEnvMsg.rdnum.ToString();
        deadlineNum.text =TimeUtil.ParseToDateString(stRetRedEnvMsg.endtime);

        storeRedPacketItemInfo info;
        // Grid items are built only on the first reply; later replies replace the entries
        // by position, which assumes the sorted item list keeps the same length and order.
        var isFirst = itemList.Count == 0;
        // Sorting by id first makes grid positions follow ascending id order, the same order the
        // in-place refresh relies on.
        stRetRedEnvMsg.reitems.Sort(itemListSort);
        for (var i = 0; i < stRetRedEnvMsg.reitems.Count; i++)
        {
            if (isFirst)
            {
                info = new storeRedPacketItemInfo();
                itemList.Add(info);
            }
            else
            {
                info = new storeRedPacketItemInfo();
                itemList[i] = info;
            }
            info.xmlIndex = stRetRedEnvMsg.reitems[i].id;
            info.canbuy = (int) stRetRedEnvMsg.reitems[i].canbuy;
            info.havebuy = (int)stRetRedEnvMsg.reitems[i].havebuy;
            // Loads the icon and name of this entry's item through setConf.
            info.setConf(RedStoreXml.redStoreConfDict[info.xmlIndex]);
            if (!isFirst)
            {
                redPacketItemList[i].Info = info;
            }
        }

        if (isFirst)
        {
            // Creates the grid items only once, from the infos just built.
            showGridList();
        }
    }

    private int itemListSort(stRedEnvItem info1, stRedEnvItem info2)
    {
        if (info1.id < info2.id) return -1;
        return 1;
    }

    private void showGridList()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            var item = RedPacketItem.GetRedPacketItemGrid();
            item.Info = itemList[i];
            item.transform.parent = itemGrid.transform;
            redPacketItemList.Add(item);
            // Parented to the grid and added as a child before Reposition lays all items out; the
            // scroll view is then reset to its start.
            itemGrid.AddChild(item.transform);
            UIEventListener.Get(item.gameObject).onClick = onClickItem;

        }
        itemGrid.Reposition();
        scrollView.ResetPosition();
    }

    private void onClickItem(GameObject obj)
    {
        var item = obj.GetComponent<RedPacketItem>();
        // Checks sold-out before balance. With totalNum 3 and havebuy 3, only the exchanged-out
        // popup shows.
        if (item.Info.havebuy >= item.Info.getConf().totalNum)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此道具已全部兑换完毕"), 1.5f);
            return;
        }
        // Example: an item needing 5 packets with a balance of 3 is blocked here, and no request
        // is sent.
        if (item.Info.getConf().needRedPacket > currentRedPacket)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("红包不足，不可兑换"), 1.5f);
            return;
        }
        // Hands the current balance to the buy panel through the shared info object.
        item.Info.totalRedNum = currentRedPacket;

        ModuleManager.Show(ModuleEnum.UI_RedStoreBuy, item.Info, false);
    }

    private void onBuyItemBack(BaseEvent e)
    {
        var evt = ((ProtoEvent) e).GetData<stRetExchangeRedEnvItem_SC>();
        // The buy panel is closed whatever the result. Ret values other than 0 to 3 close it with
        // no message.
        ModuleManager.Hide(ModuleEnum.UI_RedStoreBuy);
        switch (evt.ret)
        {
            case 0:
                currentRedPacket = (int)evt.rdnum;
                redPacketNum.text = evt.rdnum.ToString();
                // Only the item named in the reply is refreshed; the other grid entries keep their
                // data.
                refreshItem(evt.ritem);
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("兑换成功"), 1.5f);
                break;
            case 1:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("红包数量不足"), 1.5f);
                break;
            case 2:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("兑换数量已达上限"), 1.5f);
                break;
            case 3:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前不是活动时间"), 1.5f);
                break;
        }
    }

    private void refreshItem(stRedEnvItem item)
    {
        for (var i = 0; i < redPacketItemList.Count;i++)
        {
            // Matches on item id and gives every matching grid item a new info object built from
            // the reply counts.
            if (redPacketItemList[i].Info.xmlIndex == item.id)
            {
                var info = new storeRedPacketItemInfo();
                info.xmlIndex = item.id;
                info.canbuy = (int)item.canbuy;
                info.havebuy = (int)item.havebuy;
                info.setConf(RedStoreXml.redStoreConfDict[info.xmlIndex]);

                redPacketItemList[i].Info = info;
            }
        }
    }
}

/// <summary>
/// Per-item data for the store grid: the server's buy counts plus the config and the icon and name
/// taken from it.
/// </summary>
public class storeRedPacketItemInfo
{
    public int xmlIndex;
    public int canbuy;
    public int havebuy;

    public int iconID;
    public string itemName;

    private RedStoreConf conf;
    /// <summary>
    /// Only filled by onClickItem just before the buy panel opens.
    /// </summary>
    public int totalRedNum;    
    public storeRedPacketItemInfo()
    {

    }

    /// <summary>
    /// Must be called before getConf is used, because conf stays null until then. Looks up the item
    /// twice to copy its Icon and Name.
    /// </summary>
    public void setConf(RedStoreConf obj)
    {
        conf = obj;
        iconID = SingletonInstance<ConfigManager>.Instance.getItemByID(conf.itemID).Icon;
        itemName = SingletonInstance<ConfigManager>.Instance.getItemByID(conf.itemID).Name;
    }

    public RedStoreConf getConf()
    {
        return conf;
    }
}
