/*
 * A modal buy panel shared by the store tabs, opened with a TotalStoreBuyItemInfo as data. OnShow
 * looks up the item config, and initUI fills in the name, description, quality background, price,
 * owned count and amount, then loads the icon through a callback. Hero pieces also get a route to
 * the hero skill panel. Confirming sends the purchase request that fits the store type, by socket
 * command or proto message. The panel then hides, and the result reaches whatever listener the
 * store tab registered.
 */
using UnityEngine;

/// <summary>
/// 总商店的物品购买界面
/// </summary>
public class StoreTotalBuyPanel : AppModule
{
    private TotalStoreBuyItemInfo totalStoreBuyItemInfo;
    private TotalStoreXML.STORE_TYPE storeType;
    /// <summary>
    /// What this index means depends on the caller. StoreShanZhuang passes the position in its
    /// level-filtered list, and StoreSuipian passes the config entry's index.
    /// </summary>
    private int buyIndex;                                   //商店道具下表
    private ChildStoreConf storeConf;
    private ItemConf itemConf;

    private Transform magnifyingGlass;                      //放大镜
    private UISprite iconBg;                                //icon背景图
    private UITexture icon;                                 //道具图标
    private UILabel itemName;                               //道具名称
    private UILabel haveNum;                                //已有数量
    private UILabel intrLabel;                              //道具简介
    private UILabel buyNum;                                 //购买数量
    private UILabel needMoney;                              //需要金钱
    private Transform ViewButtons;
    private UIButton ViewButton;
    private UIButton BuyButton;
    private UIButton Button;

    private string url;                                     //道具icon位置

    protected override void OnAwake()
    {
        magnifyingGlass = transform.Find("magnifyingGlass");
        iconBg = transform.Find("iconBg").GetComponent<UISprite>();
        icon = transform.Find("icon").GetComponent<UITexture>();
        itemName = transform.Find("itemName").GetComponent<UILabel>();
        haveNum = transform.Find("haveNum").GetComponent<UILabel>();
        intrLabel = transform.Find("intrLabel").GetComponent<UILabel>();
        buyNum = transform.Find("buy/buyNum").GetComponent<UILabel>();
        needMoney = transform.Find("buy/needMoney").GetComponent<UILabel>();
        ViewButtons = transform.Find("ViewButtons");
        ViewButton = ViewButtons.Find("ViewButton").GetComponent<UIButton>();
        BuyButton = ViewButtons.Find("BuyButton").GetComponent<UIButton>();
        Button = transform.Find("Button").GetComponent<UIButton>();

        // BuyButton and Button both route to onClickBuy. initUI shows ViewButtons and hides Button
        // for hero pieces.
        UIEventListener.Get(iconBg.gameObject).onClick = onClickIcon;
        UIEventListener.Get(ViewButton.gameObject).onClick = onClickView;
        UIEventListener.Get(BuyButton.gameObject).onClick = onClickBuy;
        UIEventListener.Get(Button.gameObject).onClick = onClickBuy;

        // "购买"3个本地文字重做
        transform.Find("buy/Label1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("购买");
        // "件"3个本地文字重做
        transform.Find("buy/Label2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("件");
        transform.Find("Button/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("确认购买");
        transform.Find("ViewButtons/ViewButton/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("武将预览");
        transform.Find("ViewButtons/BuyButton/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("确认购买");
    }

    protected override void OnHide()
    {

    }

    protected override void OnShow()
    {
        // Without data, the panel hides itself at once and draws nothing.
        if (data != null)
        {
            totalStoreBuyItemInfo = data as TotalStoreBuyItemInfo;
            storeType = totalStoreBuyItemInfo.storeType;
            storeConf = totalStoreBuyItemInfo.storeConf;
            buyIndex = totalStoreBuyItemInfo.index;
            itemConf = ConfigManager.Instance.getItemByID(storeConf.itemId);
            initUI();
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    private void initUI()
    {
        itemName.text = itemConf.Name;
        intrLabel.text = itemConf.Desc;
        iconBg.spriteName = QualifyingShopGridPanel.bgColor(itemConf.Quality);
        needMoney.text = storeConf.prize.ToString();
        haveNum.text = LanguageXml.GetLanguage("拥有") + ItemManager.GetItemCnt(storeConf.itemId) + LanguageXml.GetLanguage("件");
        buyNum.text = storeConf.itemNum.ToString();              //购买数量

        // Hero pieces and hero items take their icon from the hero icon path, and all other types
        // from the item icon path.
        if (itemConf.Type == ItemType.HERO_PART)            //加载武将碎片
        {
            Button.gameObject.SetActive(false);
            magnifyingGlass.gameObject.SetActive(true);
            ViewButtons.gameObject.SetActive(true);
            url = AssetUtil.GetHeroNormalIconUrl(itemConf.Icon);
        }
        else if (itemConf.Type == ItemType.HERO_ITEM)
        {
            url = AssetUtil.GetHeroNormalIconUrl(itemConf.Icon);
        }
        else                                                                   //加载其它物品的灯片
        {
            url = AssetUtil.GetItemIconUrl(itemConf.Icon);
        }

        // TextureLoader hands the texture to OnLoad, which puts it on the icon widget if that
        // widget still exists.
        TextureLoader.Load(url, OnLoad);
    }

    private void OnLoad(Texture2D texture)
    {
        if (icon != null)
        {
            icon.mainTexture = texture;
        }
    }

    /// <summary>
    /// 点中icon图标（目前只做了武将的跳转）
    /// </summary>
    /// <param name="obj"></param>
    void onClickIcon(GameObject obj)
    {
        // Only hero pieces react to an icon click, opening the skill panel for itemConf.HeroId.
        if (itemConf.Type == ItemType.HERO_PART)            //加载武将碎片
        {
            ModuleManager.Show(ModuleEnum.UI_HERO_SKILL_INFO_PANEL, itemConf.HeroId);
        }
    }

    /// <summary>
    /// 预览
    /// </summary>
    /// <param name="obj"></param>
    void onClickView(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_HERO_SKILL_INFO_PANEL, itemConf.HeroId);
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="obj"></param>
    void onClickBuy(GameObject obj)
    {
        // menPai sends item id and count, piPei sends the item id, and the others send the slot
        // index. zhenYing and suipian send proto messages with pos cast to uint. A store type with
        // no case sends nothing but the panel still hides.
        switch (storeType)
        {
            case TotalStoreXML.STORE_TYPE.menPai:
                SocketManager.Send(6537, storeConf.itemId, storeConf.itemNum);
                break;
            case TotalStoreXML.STORE_TYPE.piPei:
                SocketManager.Send(6726, storeConf.itemId);
                break;
            case TotalStoreXML.STORE_TYPE.shanZhuang:
                SocketManager.Send(6619, buyIndex);
                break;
            case TotalStoreXML.STORE_TYPE.zhenYing:
                ProtoMsg.reqCampShopBuy_CS msg1 = new ProtoMsg.reqCampShopBuy_CS();
                msg1.pos = (uint)buyIndex;
                ProtoManager.Send(msg1);
                break;
            case TotalStoreXML.STORE_TYPE.ziJin:
                SocketManager.Send(6243, buyIndex);
                break;
            case TotalStoreXML.STORE_TYPE.suipian:
                ProtoMsg.stReqPieceShopBuy_CS msg = new ProtoMsg.stReqPieceShopBuy_CS();
                msg.pos = (uint)buyIndex;
                ProtoManager.Send(msg);
                break;
        }
        // The panel closes right after sending, without waiting for the reply.
        Hide();
    }
}

/// <summary>
/// Data passed from a store tab to the buy panel: the config entry for display and price, the slot
/// index to send, and the store type that picks the request.
/// </summary>
public class TotalStoreBuyItemInfo
{
    public ChildStoreConf storeConf;                   //一个商店里道具的配置信息（数量，价格）
    public int index;
    public TotalStoreXML.STORE_TYPE storeType;

    public TotalStoreBuyItemInfo(ChildStoreConf storeConf, int index, TotalStoreXML.STORE_TYPE storeType)
    {
        this.storeConf = storeConf;
        this.index = index;                     //商店里的位置
        this.storeType = storeType;
    }
}
