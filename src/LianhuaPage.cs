/*
 * Runs a refining page where the player picks hero pieces, confirms, and sends a split request to
 * the server. Awake caches child widgets, localizes labels and wires the buttons. Tapping the grid
 * or the add button passes control to LianhuaPanel's select page and hides this page's controls.
 * Show() later reads the chosen item and count from LianhuaPanel's static fields and redraws
 * through UpdateItem. The refine button opens a confirmation alert; accepting it sends the
 * request, clears the shared selection and waits for one reply in onPieceSplit, which unregisters
 * itself and pops a result message.
 */
using UnityEngine;

public class LianhuaPage : MonoBehaviour
{
    private UILabel lianhuaTips;
    private Transform lianhuaBtn;
    private Transform shopBtn;
    private Transform lianhuaGrid;
    private string url;
    public int rewardID;
    public UITexture icon;

    public ItemConf itemConf;
    public UISprite heroPart;
    private UILabel nameTxt;
    private UILabel countTxt;
    private UILabel count2Txt;
    
    private UISprite qualitySprite;
    private Transform addBtn;
    /// <summary>
    /// Number of pieces to refine. UpdateItem reads it for both count labels, and the confirmation
    /// text and request read it too, so it must be set before UpdateItem runs.
    /// </summary>
    public int itemCount;

    /// <summary>
    /// Every Find path here must exist under this object. The page starts with an empty, hidden
    /// grid and a hidden refine button, with only the add button visible, which is the same state
    /// UpdateItem(null) produces.
    /// </summary>
    void Awake()
    {
        lianhuaBtn = transform.Find("lianhuaBtn");
        shopBtn = transform.Find("shopBtn");
        lianhuaTips = transform.Find("lianhuaTips").GetComponent<UILabel>();
        lianhuaGrid = transform.Find("lianhuaGrid");
        addBtn = transform.Find("btnadd");
        
        nameTxt = lianhuaGrid.Find("name").gameObject.GetComponent<UILabel>();
        countTxt = lianhuaGrid.Find("nums").gameObject.GetComponent<UILabel>();
        count2Txt = lianhuaGrid.Find("icon/Label").gameObject.GetComponent<UILabel>();
        qualitySprite = lianhuaGrid.Find("icon/Sprite").gameObject.GetComponent<UISprite>();
        icon = lianhuaGrid.Find("icon").gameObject.GetComponent<UITexture>();
        heroPart = lianhuaGrid.Find("icon/heroPart").gameObject.GetComponent<UISprite>();
        lianhuaTips.text = LanguageXml.GetLanguage("请加入需要炼化的侠客碎片");
        shopBtn.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("精华商城");
        lianhuaBtn.transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("炼化");

        UIEventListener.Get( shopBtn.gameObject).onClick = onShowShop;
        UIEventListener.Get(lianhuaBtn.gameObject).onClick = onStartLianhua; //炼化按钮
        UIEventListener.Get(lianhuaGrid.gameObject).onClick = onShowHeroComponentPanel;//显示碎片选择界面
        UIEventListener.Get(addBtn.gameObject).onClick = onShowHeroComponentPanel;//显示碎片选择界面

        nameTxt.text = string.Empty;
        countTxt.text = string.Empty;
        count2Txt.text = string.Empty;
        icon.mainTexture = null;
        lianhuaGrid.gameObject.SetActive(false);
        lianhuaBtn.gameObject.SetActive(false);
        addBtn.gameObject.SetActive(true);


    }


    /// <summary>
    /// Hides every control on this page, including the tips and the shop button. Only Show()
    /// reactivates the tips and the shop button.
    /// </summary>
    void onShowHeroComponentPanel(GameObject go)
    {

        LianhuaPanel.FireLianhuaShowSelectPage(); //打开侠客碎片选择页面

        lianhuaBtn.gameObject.SetActive(false);
        lianhuaTips.gameObject.SetActive(false);
        lianhuaGrid.gameObject.SetActive(false);
        shopBtn.gameObject.SetActive(false);
        addBtn.gameObject.SetActive(false);
    }

    void onShowShop(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.suipian, false, false, true);
    }

    /// <summary>
    /// The refine button is only active while UpdateItem has set a non-null itemConf, so the map
    /// lookup below always has an ID to use.
    /// </summary>
    void onStartLianhua(GameObject go)
    {
        //给出提示
        PieceSplitConf pieceSplitConf = SingletonInstance<ConfigManager>.Instance.pieceSplitMap[this.itemConf.ID];

        // Joins the two with no separator: a piece name X with itemCount 3 yields X3.
        string itemName = pieceSplitConf.pieceName + this.itemCount; //碎片的名称

        // Example: a splitCount of 5 and an itemCount of 3 give 15.
        string pieceCoin = (pieceSplitConf.splitCount * this.itemCount).ToString();  //碎片币数量;

        string str = LanguageXml.GetLanguage("确认将[fff799]&name个[-]炼化成[fff799]碎片精华&num个[-]？");

        str = str.Replace("&name", itemName);
        str = str.Replace("&num", pieceCoin);

        // onLianhua is the only confirm callback, so nothing is sent unless the alert is accepted.
        Alert.Show(str, onLianhua, null, string.Empty, string.Empty, string.Empty, false, false, null, false, null);
    }


    void onLianhua()
    {
        // Registers onPieceSplit, sends the piece ID and count as unsigned values, then clears the
        // static selection in LianhuaPanel and this page's display without waiting for the reply.
        Debug.Log("onLianhua..." + itemConf.Name + this.itemCount);

        //监听返回信息
        ProtoManager.AddMsgListener<ProtoMsg.stRetPieceSplit_SC>(onPieceSplit);

        //通知服务端
        ProtoMsg.stReqPieceSplit_CS req = new ProtoMsg.stReqPieceSplit_CS();
        req.piece_id    = (uint)this.itemConf.ID;
        req.piece_count = (uint)this.itemCount;

        ProtoManager.Send(req);

        // Clearing the shared fields makes a later Show() draw the empty state instead of the item
        // that was just refined.
        LianhuaPanel.lianhuaItemCount = 0;
        LianhuaPanel.lianhuaItem = null;

        UpdateItem(null);
    }

    /// <summary>
    /// Handles one reply per registration and removes itself first. A ret of 0 shows the coin
    /// amount sent by the server; any other ret shows a fixed failure message.
    /// </summary>
    void onPieceSplit(BaseEvent obj)
    {
        
        //移除监听
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetPieceSplit_SC>(onPieceSplit);
        ProtoEvent e = (ProtoEvent)obj;
        ProtoMsg.stRetPieceSplit_SC data = e.GetData<ProtoMsg.stRetPieceSplit_SC>();

        //操作成功
        if (data.ret == 0)
        {
            string txt = LanguageXml.GetLanguage("获得碎片币&num个");
            txt = txt.Replace("&num", data.piece_coin.ToString());

            PopGetItem.ShowSimplePop(txt, 1.5f);
        }
        else //操作失败
        {
            string txt = LanguageXml.GetLanguage("该碎片不能分解");
            PopGetItem.ShowSimplePop(txt, 1.5f);
        }
    }


    #region 显示炼化后的物品


    public void Show()
    {
        //激活UI
        lianhuaBtn.gameObject.SetActive(true);
        lianhuaTips.gameObject.SetActive(true);
        lianhuaGrid.gameObject.SetActive(true);
        shopBtn.gameObject.SetActive(true);
        addBtn.gameObject.SetActive(true);

        // Copied before Show(item) because UpdateItem formats the count labels from itemCount.
        this.itemCount = LianhuaPanel.lianhuaItemCount;
        Show(LianhuaPanel.lianhuaItem);
    }

    public void Show(ItemConf itemConf)
    {
        UpdateItem(itemConf);

        this.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Stores the item, then either blanks the grid and shows only the add button, or fills the
    /// name and count in the item's quality colour, picks an icon URL by Type and starts the
    /// texture load.
    /// </summary>
    void UpdateItem(ItemConf itemConf)
    {

        this.itemConf = itemConf; //选中的物品

        if (itemConf == null)
        {
            nameTxt.text = string.Empty;
            countTxt.text = string.Empty;
            count2Txt.text = string.Empty;
            icon.mainTexture = null;
            lianhuaGrid.gameObject.SetActive(false);
            lianhuaBtn.gameObject.SetActive(false);
            addBtn.gameObject.SetActive(true);

        }
        else
        {

            nameTxt.text = QualityColor.GetColorText(itemConf.Name, itemConf.Quality);
            // Example: an itemCount of 3 renders as *3.
            countTxt.text = QualityColor.GetColorText("*" + this.itemCount, itemConf.Quality);
            count2Txt.text = this.itemCount.ToString();
            qualitySprite.spriteName = QualifyingShopGridPanel.bgColor(itemConf.Quality);

            //显示碎片的icon
            if (itemConf.Type == 2001) //碎片
            {
                heroPart.gameObject.SetActive(true);
                url = AssetUtil.GetHeroNormalIconUrl(itemConf.Icon);
            }
            else if (itemConf.Type == 2003) //整卡
            {
                url = AssetUtil.GetHeroNormalIconUrl(itemConf.Icon);
            }
            else //其他物品的icon
            {
                url = AssetUtil.GetItemIconUrl(itemConf.Icon);

            }
            TextureLoader.Load(url, OnLoad);


            icon.gameObject.SetActive(true);
            lianhuaGrid.gameObject.SetActive(true);
            lianhuaBtn.gameObject.SetActive(true);
            addBtn.gameObject.SetActive(false);

        }
    }


    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Load callback: assigns the texture only while icon still exists.
    /// </summary>
    void OnLoad(Texture2D texture)
    {
        if (icon != null)
        {
            icon.mainTexture = texture;
        }
    }


}
