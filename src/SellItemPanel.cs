/*
 * Shows a sell dialog for one inventory item. OnShow reads the ItemInfo passed as data, fills the
 * labels and caps the quantity selector at the owned count. Each quantity change recomputes the
 * total as unit price times chosen count. The sell button sends a sale request with the item's
 * server ID and that count. Any inventory change event closes the panel, and OnHide detaches both
 * listeners.
 */
using UnityEngine;
using ProtoMsg;

public class SellItemPanel : AppModule
{
    private GameObject mask;

    private GameObject bg;

    private UILabel itemNameTxt;

    private UILabel itemNumTxt;

    private UILabel sellPriceTxt;

    private UILabel totalPriceTxt;

    private UIButton sellBtn;

    private ItemGrid itemGrid;

    private UINumChangedUtil numChange;

    private ItemInfo itemInfo;

    protected override void OnAwake()
    {
        // The close button only hides the panel; OnHide then removes the listeners that OnShow
        // added.
        CloseButton.AddCloseButton(base.transform, () => { Hide(); }, null);

        mask = this.transform.Find("mask").gameObject;
        bg = this.transform.Find("bg").gameObject;

        itemNameTxt = GameObject.Find("itemNameTxt").GetComponent<UILabel>();
        itemNumTxt = GameObject.Find("itemNumTxt").GetComponent<UILabel>();
        sellPriceTxt = GameObject.Find("sellPriceTxt").GetComponent<UILabel>();
        totalPriceTxt = GameObject.Find("totalPriceTxt").GetComponent<UILabel>();

        sellBtn = GameObject.Find("sellBtn").GetComponent<UIButton>();

        UIEventListener.Get(sellBtn.gameObject).onClick = OnSell;

        numChange = new UINumChangedUtil(GameObject.Find("numChangedBar"), 1, true, true);

        // The shared item grid is reparented under this panel, placed at (-280, 375) and shrunk to
        // 90% of its scale, then raised with NguiUtil.BringToTop.
        itemGrid = ItemGrid.GetItemGrid();
        itemGrid.gameObject.transform.parent = this.transform;
        itemGrid.transform.localPosition = new Vector3(-280f, 375f, 0);
        itemGrid.transform.localScale *= 0.9f;

        NguiUtil.BringToTop(this.gameObject, itemGrid.gameObject);
        itemGrid.Label = string.Empty;
        itemGrid.Select = false;

        // Static captions go through LanguageXml lookups so they follow the current language.
        this.transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("出售单价：");
        this.transform.Find("UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("选择出售数量：");
        this.transform.Find("UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("获得铜币：");
        this.transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确认出售");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        PanelEffectUtil.Show(mask, bg, null);

        // Precondition: data must be an ItemInfo, since the following lines dereference itemInfo
        // without a check.
        itemInfo = data as ItemInfo;
        itemGrid.Info = itemInfo;
        numChange.MaxNum = itemInfo.Count;
        numChange.AddEventListener("UPDATE", OnUpdateNum);
        itemNameTxt.text = itemInfo.Conf.Name;
        itemNumTxt.text = LanguageXml.GetLanguage("拥有 ") + itemInfo.Count + LanguageXml.GetLanguage(" 件");
        sellPriceTxt.text = itemInfo.Conf.Price.ToString();

        // Called once directly so the total label is right before the first quantity change.
        OnUpdateNum(null);
        ItemManager.AddEventListener("ItemChange", OnItemUpdate);
    }

    protected override void OnHide()
    {
        numChange.Dispose();
		numChange.RemoveEventListener ("UPDATE", OnUpdateNum);
        ItemManager.RemoveEventListener("ItemChange", OnItemUpdate);
        base.OnHide();
    }

    private void OnItemUpdate(BaseEvent be)
    {
        // Any ItemChange event closes the panel, whichever item changed; the listener is detached
        // first so it does not fire again.
        ItemManager.RemoveEventListener("ItemChange", OnItemUpdate);
        this.Hide();
    }

    private void OnSell(GameObject go)
    {
        SocketManager.Send((uint)EventProtoType.SALE_ITEM_REQ, (int)SALE_ITEM_TYPE.SALE_ITEM_TYPE_NORMAL, itemInfo.ServerID, numChange.CurNum);
    }

    private void OnUpdateNum(BaseEvent be)
    {
        // Example: a unit price of 20 and a quantity of 3 show 60.
        totalPriceTxt.text = (itemInfo.Conf.Price * numChange.CurNum).ToString();
    }
}
