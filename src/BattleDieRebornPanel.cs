/*
 * Death dialog inside an instance, offering to revive with item 102001 (left card) or with the
 * currency on the right card, or to quit. OnShow hides the toolbar and asks for a bag refresh. The
 * first item update fills both counts and picks a default choice. Update keeps the currency count
 * current. The revive button sends request 6214 and waits for reply 6215, whose result either
 * revives the hero, offers a payment or shows a notice. Every exit path shows the toolbar again.
 */
using UnityEngine;

public class BattleDieRebornPanel : AppModule 
{
    private UISprite leftItem;
    private UISprite rightItem;
    private UILabel fuHuoYao_Num;
    private UILabel yuanBao_Num;
    private UITexture fuHuoYao_Icon;
    private UITexture yuanBao_Icon;
    private Transform fuHuoYao_Select;
    private Transform yuanBao_Select;
    private UIButton fuHuoBtn;
    private UIButton cancelBtn;

    /// <summary>
    /// true = pay with the left item, false = pay with the right-hand currency. The default is
    /// reset on each item update.
    /// </summary>
    private bool isSelectFuHuoYao = true;

    protected override void OnAwake()
    {
        leftItem = transform.Find("leftItem").GetComponent<UISprite>();
        rightItem = transform.Find("rightItem").GetComponent<UISprite>();

        fuHuoYao_Num = leftItem.transform.Find("itemNum").GetComponent<UILabel>();
        yuanBao_Num = rightItem.transform.Find("itemNum").GetComponent<UILabel>();
        fuHuoYao_Icon = leftItem.transform.Find("icon").GetComponent<UITexture>();
        yuanBao_Icon = rightItem.transform.Find("icon").GetComponent<UITexture>();
        fuHuoYao_Select = leftItem.transform.Find("select");
        yuanBao_Select = rightItem.transform.Find("select");
        fuHuoBtn = transform.Find("rebornBtn").GetComponent<UIButton>();
        cancelBtn = transform.Find("cancelBtn").GetComponent<UIButton>();


        UIEventListener.Get(leftItem.gameObject).onClick = onClick_FuHuoYao;
        UIEventListener.Get(rightItem.gameObject).onClick = onClick_YuanBao;
        UIEventListener.Get(fuHuoBtn.gameObject).onClick = onClick_ReBorn;
        UIEventListener.Get(cancelBtn.gameObject).onClick = onClick_CancelBtn;

        // Both icons load once per panel instance, and each callback only sets the texture.
        TextureLoader.Load(AssetUtil.GetItemIconUrl(102001), OnLoadFuHuoYao);
        TextureLoader.Load(AssetUtil.GetItemIconUrl(100001), OnLoadYuanBao);

        transform.Find("titleBg/intr").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("[fff799]你已死亡，选择复活或退出副本？[-]");
        transform.Find("leftItem/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("[fff799]复活药X1[-]");
        transform.Find("rightItem/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("[fff799]元宝X10[-]");
        transform.Find("cancelBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("退出");
        transform.Find("rebornBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("复活");
    }

    private void OnHide(GameObject go)
    {

    }

    protected override void OnShow()
    {
        Toolbar.Instance.Hide();

        // The listener is added before UpdateList, so the refresh's update event is not missed.
        ItemManager.AddEventListener(ItemEvent.ITEM_UPDATE, onItemUpdate);

        ItemManager.UpdateList(ItemEnum.BAG);
    }

    void onItemUpdate(BaseEvent e)
    {
        // The listener removes itself, so only the first bag update after OnShow sets the counts
        // and the default choice.
        ItemManager.RemoveEventListener(ItemEvent.ITEM_UPDATE, onItemUpdate);
        int count = ItemManager.GetItemCnt(102001);
        fuHuoYao_Num.text = LanguageXml.GetLanguage("[FFF799]剩余：") + count + "[-]";
        yuanBao_Num.text = LanguageXml.GetLanguage("[FFF799]剩余：") + CommonUtil.simplifyNum(Global.ActorInfo.Diamand, true) + "[-]";

        // The left item is chosen by default only when at least one is owned, so a count of 0
        // selects the currency.
        if (count > 0)
        {
            isSelectFuHuoYao = true;
            this.fuHuoYao_Select.gameObject.SetActive(true);
            this.yuanBao_Select.gameObject.SetActive(false);
        }
        else
        {
            isSelectFuHuoYao = false;
            this.fuHuoYao_Select.gameObject.SetActive(false);
            this.yuanBao_Select.gameObject.SetActive(true);
        }
    }


    void onClick_FuHuoYao(GameObject obj)
    {
        isSelectFuHuoYao = true;
        this.fuHuoYao_Select.gameObject.SetActive(true);
        this.yuanBao_Select.gameObject.SetActive(false);
    }
    void onClick_YuanBao(GameObject obj)
    {
        isSelectFuHuoYao = false;
        this.fuHuoYao_Select.gameObject.SetActive(false);
        this.yuanBao_Select.gameObject.SetActive(true);
    }

    void onClick_ReBorn(GameObject obj)
    {
        // The reply listener is added before the request is sent and removes itself when the reply
        // comes. The request's value is 2 for the left item and 1 for the currency.
        SocketManager.AddCmdListener(6215, onCmd_6215Back);
        SocketManager.Send(6214, !isSelectFuHuoYao?1:2);
    }

    void onClick_CancelBtn(GameObject obj)
    {
        Toolbar.Instance.Show();
        Hide();
        // Quitting shows the toolbar again and hides the dialog before leaving the instance for
        // the city.
        SceneManager.Instance.BackToLinkCity();
    }

    void Update()
    {
        // The static flag is polled every frame and reset once read, so each currency change
        // refreshes the right-hand count once.
        if (CmdListener_6155.baseResUpdate)
        {
            CmdListener_6155.baseResUpdate = false;
            yuanBao_Num.text = LanguageXml.GetLanguage("[FFF799]剩余：") + CommonUtil.simplifyNum(Global.ActorInfo.Diamand, true)+ "[-]";
        }
    }

    void onCmd_6215Back(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6215, onCmd_6215Back);

        SocketEvent se = (SocketEvent)e;
        ByteArray data = se.Data;
        // The reply holds two unsigned ints in a fixed order, read in that order.
        int lastTime = (int)data.ReadUnsignedInt();
        int result = (int)data.ReadUnsignedInt();

        // Result 0 revives the hero and closes the dialog; 1 opens an alert whose confirm button
        // starts a payment; 2 shows a notice for 1.5 s. Any other value changes nothing.
        if (result == 0)
        {
            PlayerManager.Instance.HeroPlayer.Alive();
            QuitPanel();
        }
        else if (result == 1)
        {
            Alert.Show(LanguageXml.GetLanguage("需要10元宝才能复活，是否充值？"), onChongZhi, null);
        }
        else if (result == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("复活药不足"), 1.5f);
        }
    }


    void onChongZhi()
    {
        PayManager.Pay();
    }

    private void QuitPanel()
    {
        Toolbar.Instance.Show();
        Hide();
    }

    void OnLoadFuHuoYao(Texture2D texture)
    {
        fuHuoYao_Icon.mainTexture = texture;
    }

    void OnLoadYuanBao(Texture2D texture)
    {
        yuanBao_Icon.mainTexture = texture;
    }
}
