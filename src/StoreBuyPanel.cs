/*
 * A quantity-and-purchase dialog for one store item, paid in diamonds (Global.ActorInfo.Diamand).
 * OnShow takes a storeItemInfo, shows how many the player already owns, and loads the item config.
 * initUI draws the icon, GetPrice sets the unit price and purchase cap, and ShowPrice seeds the
 * count and hooks typed input. The add, reduce, max and submit handlers all change currentBuyNum
 * and currentGoldNum, whose setters copy each value into its label. Buy sends
 * stReqBuyStoreItem_CS; the reply listener, added on show and removed on hide, closes the panel.
 * Most steps are virtual so subclasses can change pricing and requests.
 */
using System;
using UnityEngine;

/// <summary>
/// 通用购买界面
/// </summary>
public class StoreBuyPanel : AppModule
{
    #region implement
    private Transform mask;
    private UILabel haveNum;
    private UILabel name;
    private Transform iconBg;
    private UILabel labelItemIntr;
    private UIInput buyNum;
    private UILabel goldNum;
    private UIButton btnAdd;
    private UIButton btnReduce;
    private UIButton btnMax;
    private UIButton btnBuy;
    private UIButton btnCancel;

    /// <summary>
    /// Set in OnShow and read by initUI, GetPrice and ReqBuyItem; currentInfo is cleared again in
    /// OnHide.
    /// </summary>
    private storeItemInfo currentInfo;
    private ItemConf itemConf;
    private int itemID;
    protected int singlePrice = 0;                      //单个商品的价格
    /// <summary>
    /// GetPrice may overwrite this cap. Every check uses Math.Min(maxBuyNum, System_Max_Buy_Num),
    /// so the effective limit never exceeds 999.
    /// </summary>
    protected int maxBuyNum = 999;                      //目前规定最大购买数量为999
    private const int System_Max_Buy_Num = 999;         //系统最大允许购买数量为999
    protected int _currentBuyNum = 0;                    //当前购买数量
    private int _currentGoldNum = 0;                    //当前花费元宝数量

    /// <summary>
    /// Copied from currentInfo in GetPrice and sent back in ReqBuyItem, so GetPrice must run before
    /// a purchase request.
    /// </summary>
    private ProtoMsg.STORE_ITEM_TYPE type;
    private int kind;

    protected override void OnAwake()
    {
        mask = transform.Find("mask");
        haveNum = transform.Find("haveNum").GetComponent<UILabel>();
        name = transform.Find("name").GetComponent<UILabel>();
        labelItemIntr = transform.Find("labelItemIntr").GetComponent<UILabel>();
        buyNum = transform.Find("buyNum").GetComponent<UIInput>();
        goldNum = transform.Find("goldNum").GetComponent<UILabel>();
        iconBg = transform.Find("iconBg");
        
        // These setters also write to the buyNum and goldNum widgets, so they must come after
        // those lookups above.
        currentBuyNum = 0;
        currentGoldNum = 0;
        btnAdd = transform.Find("btnAdd").GetComponent<UIButton>();
        btnReduce = transform.Find("btnReduce").GetComponent<UIButton>();
        btnMax = transform.Find("btnMax").GetComponent<UIButton>();
        btnBuy = transform.Find("btnBuy").GetComponent<UIButton>();
        btnCancel = transform.Find("btnCancel").GetComponent<UIButton>();
        UIEventListener.Get(btnAdd.gameObject).onClick = onClickAdd;
        UIEventListener.Get(btnAdd.gameObject).onPress = onPressAdd;
        UIEventListener.Get(btnReduce.gameObject).onClick = onClickReduce;
        UIEventListener.Get(btnReduce.gameObject).onPress = onPressReduce;
        UIEventListener.Get(btnMax.gameObject).onClick = onClickMax;
        UIEventListener.Get(btnBuy.gameObject).onClick = onClickBuy;
        UIEventListener.Get(btnCancel.gameObject).onClick = onClickCancel;
        // Clicking the background mask closes the dialog just like the cancel button.
        UIEventListener.Get(mask.gameObject).onClick = onClickCancel;

                transform.Find("labelIntr").GetComponent<UILabel>().text           = LanguageXml.GetLanguage("拥有");
                transform.Find("labelUnit").GetComponent<UILabel>().text           = LanguageXml.GetLanguage("件");
                transform.Find("labelConsume").GetComponent<UILabel>().text        = LanguageXml.GetLanguage("消耗：");
                transform.Find("btnCancel/UILabel_8").GetComponent<UILabel>().text = LanguageXml.GetLanguage("取消");
                transform.Find("btnBuy/UILabel_7").GetComponent<UILabel>().text    = LanguageXml.GetLanguage("购买");
    }

    protected override void OnShow()
    {
        // The listener is registered before the data check; OnHide removes it again.
        AddBuyListener();

        if (data is storeItemInfo)
        {
            currentInfo     = data as storeItemInfo;
            itemID          = currentInfo.ID;
            // The owned count comes from ItemManager, and "0" is shown when it has no entry for
            // this item.
            if (ItemManager.GetItemInfo(itemID) != null)
            {
                haveNum.text = ItemManager.GetItemInfo(itemID).Count.ToString();
            }
            else
            {
                haveNum.text = "0";
            }
            itemConf        = ConfigManager.Instance.getItemByID(itemID);

            // initUI reads itemConf and currentInfo, so it must run after both are assigned.
            initUI();
        }
        else
        {
            // Any other kind of show data closes the panel at once.
            Debug.Log(LanguageXml.GetLanguage("购买信息错误！"));
            Hide();
        }
    }

    protected override void OnHide()
    {
        currentInfo = null;
        // Pairs with AddBuyListener so a later purchase reply does not reach a hidden panel.
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetBuyStoreItem_SC>(onBuyItemBack);
    }

    protected virtual void AddBuyListener()
    {
        // Virtual so a subclass can listen for a different reply message.
        ProtoManager.AddMsgListener<ProtoMsg.stRetBuyStoreItem_SC>(onBuyItemBack);
    }

    /// <summary>
    /// 执行购买
    /// </summary>
    protected virtual void ReqBuyItem()
    {
        ProtoMsg.stReqBuyStoreItem_CS stReqBuyStoreItem_CS = new ProtoMsg.stReqBuyStoreItem_CS();
        // The count is sent as uint. onClickBuy only reaches this with a positive count that the
        // player can afford.
        stReqBuyStoreItem_CS.id = (uint)itemID;
        stReqBuyStoreItem_CS.num = (uint)this.currentBuyNum;
        stReqBuyStoreItem_CS.type = this.type;
        ProtoManager.Send(stReqBuyStoreItem_CS);
    }

    /// <summary>
    /// 请求购买返回消息
    /// </summary>
    /// <param name="be"></param>
    private void onBuyItemBack(BaseEvent be)
    {
        ProtoMsg.stRetBuyStoreItem_SC data = ((ProtoEvent)be).GetData<ProtoMsg.stRetBuyStoreItem_SC>();
        // The panel closes as soon as the buy reply arrives; it does not look at the reply's
        // fields.
        Hide();
    }

    protected virtual void OnConfirm()
    {
        // Opens the VIP module on its recharge page.
        ModuleManager.Show(ModuleEnum.UI_VIP, VipPanelPageEnum.RECHARGE);
    }

    /// <summary>
    /// 根据层数据刷新UI
    /// </summary>
    private void initUI()
    {
        // The name is tinted by the item's quality.
        name.text               = QualityColor.GetColorText(itemConf.Name, itemConf.Quality);
        labelItemIntr.text      = itemConf.Desc;

        ItemGrid itemGrid       = ItemGrid.GetItemGrid();
        itemGrid.ItemID         = itemID;
        // The shared item grid is reparented under iconBg and centred. The scale line multiplies
        // the grid's current scale by 0.9 rather than setting an absolute value.
        itemGrid.transform.parent=iconBg;
        itemGrid.transform.localPosition = Vector3.zero;
        itemGrid.transform.localScale *= 0.9f;

        NguiUtil.BringToTop(iconBg.gameObject, itemGrid.gameObject);

        // GetPrice must run first, because ShowPrice depends on singlePrice and maxBuyNum.
        GetPrice();
        ShowPrice();
    }

    /// <summary>
    /// 获取价格
    /// </summary>
    protected virtual void GetPrice()
    {
        type = currentInfo.type;

        switch (type)
        {
            //普通商品
            case ProtoMsg.STORE_ITEM_TYPE.S_ITEM_NORMAL:
                // Each store type has its own config class, and getConf is cast to match.
                StoreNormalConf conf = currentInfo.getConf() as StoreNormalConf;
                singlePrice = conf.price;
                break;
            //限购商品
            case ProtoMsg.STORE_ITEM_TYPE.S_ITEM_SPECIAL:
                StoreSpecialConf spconf = currentInfo.getConf() as StoreSpecialConf;
                singlePrice = spconf.price;
                // A half-price kind lifts the cap to 999999, but the 999 system cap still applies.
                if (spconf.kind == (int)ProtoMsg.STORE_ITEM_KIND.S_ITEM_NORMAL_HALF)
                {
                    maxBuyNum = 999999;
                }
                else if (spconf.kind == (int)ProtoMsg.STORE_ITEM_KIND.S_ITEM_LIMIT_ACCOUNT || spconf.kind == (int)ProtoMsg.STORE_ITEM_KIND.S_ITEM_LIMIT_USER)
                {
                    // For a per-account or per-user limit, the remaining amount is the total minus
                    // what was already bought. Example: totalNum 5 and num 2 give a cap of 3.
                    maxBuyNum = spconf.totalNum - currentInfo.num;
                    Debug.Log(LanguageXml.GetLanguage("现在的数量是") + maxBuyNum);
                }
                else
                {
                    // Other special kinds subtract the bought count from maxBuyNum's current
                    // value.
                    maxBuyNum -= currentInfo.num;
                }
                break;
            //神秘商店
            case ProtoMsg.STORE_ITEM_TYPE.S_ITEM_MYSTERY:
                // This branch only fetches the config and leaves singlePrice as it was.
                StoreMysteryConf smconf = currentInfo.getConf() as StoreMysteryConf;
                break;
        }
    }

    /// <summary>
    /// 显示价格
    /// </summary>
    protected virtual void ShowPrice()
    {
        // Below the cap, the count starts at 1 and the cost at one unit price. Otherwise a
        // sold-out pop-up is shown.
        if (currentBuyNum < Math.Min(maxBuyNum, System_Max_Buy_Num))
        {
            if (Global.ActorInfo.Diamand >= currentGoldNum * singlePrice)
            {
                currentBuyNum += 1;
                currentGoldNum += singlePrice;
            }
            else
            {
                // When diamonds fall short, the fields show a count of 1 and the unit price in
                // red.
                int price = singlePrice;
                this.buyNum.value = "1";
                this.goldNum.text = "[FF0000]" + price.ToString() + "[-]";

            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("物品已售完！"), 1.5f);
        }

        // Runs when the typed quantity is submitted, and clamps it to what the player can afford
        // and to the cap.
        EventDelegate.Callback cb = () =>
        {
            string a = buyNum.value;
            // Minus signs are removed so the parsed number is never negative, and empty text
            // counts as 0.
            if (a.IndexOf('-') != -1)
            {
                a = a.Replace("-", string.Empty);
            }
            if (a == string.Empty)
            {
                a = "0";
            }
            int textNumber = int.Parse(a);

            int currentNumber, deduce;
            if (Global.ActorInfo.Diamand >= singlePrice)
            {
                //一次能买这么多？

                currentNumber = (int)Mathf.Floor(Global.ActorInfo.Diamand / singlePrice);

                if (currentNumber > Math.Min(maxBuyNum, System_Max_Buy_Num))
                {
                    currentNumber = Math.Min(maxBuyNum, System_Max_Buy_Num);
                }

                deduce = currentNumber;
            }
            else
            {
                // When not even one unit is affordable, the limit stays at the current count and
                // the recharge alert opens.
                deduce = currentBuyNum;
                Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), OnClose);
            }

            // Example: typing 20 with an affordable limit of 8 gives 8, a cost of 240, and a field
            // rewritten to "8".
            textNumber = Math.Min(deduce, textNumber);
            buyNum.value = textNumber.ToString();
            currentBuyNum = textNumber;
            currentGoldNum = textNumber * singlePrice;
        };
        // EventDelegate.Add attaches this callback to the input's onSubmit list each time
        // ShowPrice runs.
        EventDelegate.Add(buyNum.onSubmit, cb);
    }

    #region UI响应
    //购买个数改变的时候
    protected int currentBuyNum
    {
        get { return _currentBuyNum; }
        set
        {
            // Each write also refreshes the input text, which keeps the field and the stored count
            // equal.
            _currentBuyNum = value;
            buyNum.value = _currentBuyNum.ToString();
        }
    }

    protected int currentGoldNum
    {
        get { return _currentGoldNum; }
        set
        {
            _currentGoldNum = value;
            // The displayed cost always mirrors the stored value.
            goldNum.text = _currentGoldNum.ToString();
        }
    }

    #region button up down images
    private void onPressAdd(GameObject go,bool state)
    {
    }

    private void onPressReduce(GameObject go, bool state)
    {
    }
    #endregion

    /// <summary>
    /// A step is accepted only if the new total is affordable. Example: 100 diamonds at price 30
    /// with a count of 3 stops, because 4 × 30 = 120 is more than 100.
    /// </summary>
    protected virtual void onClickAdd(GameObject go)
    {
        if (currentBuyNum < Math.Min(maxBuyNum, System_Max_Buy_Num))
        {
            if (Global.ActorInfo.Diamand >= currentBuyNum * singlePrice)
            {
                if ((currentBuyNum + 1) * singlePrice > Global.ActorInfo.Diamand)
                {
                    Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), OnClose);
                }
                else
                {
                    currentBuyNum += 1;
                    currentGoldNum = currentBuyNum * singlePrice;
                }
            }
            else
            {
                Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), OnClose);
            }
        }
        else if (maxBuyNum >= System_Max_Buy_Num)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已达本次购买上限"), 1.5f);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("物品已售完！"), 1.5f);
        }
    }

    protected virtual void onClickReduce(GameObject go)
    {
        // The count never goes below 0, and the cost is recomputed from the new count.
        if (currentBuyNum > 0)
        {
            currentBuyNum -= 1;
            currentGoldNum = currentBuyNum * singlePrice;
        }
    }

    /// <summary>
    /// 根据玩家元宝数量积极响应结果
    /// </summary>
    /// <param name="go"></param>
    protected virtual void onClickMax(GameObject go)
    {
        // The diamond total is cast to int before the integer division below.
        int diamond = (int)Global.ActorInfo.Diamand;

        {
            if (diamond >= singlePrice)
            {
                // Example: 250 diamonds at price 30 gives 8. With a limited item capped at 3, the
                // count becomes 3 and the cost 90.
                int currentNumber = (int)Mathf.Floor(diamond / singlePrice);

                if (currentNumber > Math.Min(maxBuyNum, System_Max_Buy_Num))
                {
                    currentNumber = Math.Min(maxBuyNum, System_Max_Buy_Num);
                }

                currentBuyNum = currentNumber;
                currentGoldNum = currentNumber * singlePrice;
            }
            else
            {
                Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), OnClose);
            }
        }
    }

    /// <summary>
    /// The cost is cast to ulong to compare with the diamond total. A count of 0 passes the money
    /// check but stops at the prompt to add quantity.
    /// </summary>
    protected virtual void onClickBuy(GameObject go)
    {
        //判断钱是否够用
        if (Global.ActorInfo.Diamand < (ulong)(currentBuyNum * singlePrice))
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), OnClose);
            return;
        }

        else if (currentBuyNum > 0)
        {
            ReqBuyItem();
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请增加购买数量。"), 1.5f);
        }
    }

    

    private void onClickCancel(GameObject go)
    {
        this.Hide();
    }

    /// <summary>
    /// Passed as the callback to every insufficient-diamond alert in this class. It runs the base
    /// close and then opens the payment flow.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        //打开充值界面
        PayManager.Pay();
    }
    #endregion
    #endregion
}
