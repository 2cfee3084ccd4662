/*
 * Lets the player use a bag item in a chosen quantity. OnAwake binds the widgets, creates a
 * quantity stepper and a scaled item grid placed inside the panel. OnShow takes an ItemInfo as its
 * data, caps the stepper at the item's count and starts listening for item changes. The use button
 * sends ItemManager.UseItem with the stepper's current value. When items change, the cap follows
 * the new count, and the panel hides once the count reaches zero. Hiding reopens the bag module
 * whenever a bag dictionary exists.
 */
using UnityEngine;

public class UseItemPanel : AppModule
{
    GameObject mask;
    GameObject bg;
    UILabel itemNameTxt;
    UILabel itemNumTxt;
    UIButton useBtn;

    ItemGrid itemGrid;
    UINumChangedUtil numChange;
    ItemInfo itemInfo;
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        mask = transform.Find("mask").gameObject;
        bg = transform.Find("bg").gameObject;
        // These three are found by name across the whole scene, not under this panel's transform.
        itemNameTxt = GameObject.Find("itemNameTxt").GetComponent<UILabel>();
        itemNumTxt = GameObject.Find("itemNumTxt").GetComponent<UILabel>();
        useBtn = GameObject.Find("useBtn").GetComponent<UIButton>();
        UIEventListener.Get(useBtn.gameObject).onClick = OnSell;
        numChange = new UINumChangedUtil(GameObject.Find("numChangedBar"), 1, true, true);
        itemGrid = ItemGrid.GetItemGrid();
        itemGrid.gameObject.transform.parent = transform;
        itemGrid.transform.localPosition = new Vector3(-280, 245, 0);
        itemGrid.transform.localScale *= 0.9f;
        NguiUtil.BringToTop(gameObject, itemGrid.gameObject);
        itemGrid.Label = string.Empty;
        itemGrid.Select = false;



        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("选择使用数量：");
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确认使用");

        base.OnAwake();
    }

    protected override void OnShow()
    {
        PanelEffectUtil.Show(mask, bg);
        itemInfo = data as ItemInfo;
        itemGrid.Info = itemInfo;
        // The chosen quantity can never go above what the player owns.
        numChange.MaxNum = itemInfo.Count;
        itemNameTxt.text = itemInfo.Conf.Name;
        itemNumTxt.text = LanguageXml.GetLanguage("拥有 ") + itemInfo.Count + LanguageXml.GetLanguage(" 件");

        ItemManager.AddEventListener("ItemChange", OnItemUpdate);
    }

    protected override void OnHide()
    {
        // The stepper is disposed on every hide, while it is created only once in OnAwake.
        numChange.Dispose();
        ItemManager.RemoveEventListener("ItemChange", OnItemUpdate);
        if (ItemManager.GetItemDict(ItemEnum.BAG) != null)
        {
            ModuleManager.Show(ModuleEnum.UI_ITEM_BAG, null, true, false, true);
        }
        base.OnHide();
    }

    void OnItemUpdate(BaseEvent be)
    {
        // The count is read again by item ID because the event carries no count.
        int cnt = ItemManager.GetItemCnt(itemInfo.ID);
        if (cnt == 0)
        {
            Hide();
        }
        else
        {
            numChange.MaxNum = cnt;
        }
    }
    void OnSell(GameObject go)
    {
        // The stepper value is cast to uint and sent with the item's server ID.
        ItemManager.UseItem(ItemEnum.BAG, itemInfo.ServerID, (uint)numChange.CurNum);
    }
}
