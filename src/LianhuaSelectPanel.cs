/*
 * Quantity picker that chooses an item and an amount for LianhuaPanel. OnShow expects an ItemConf
 * in data, caps the amount at the held count (at most 999) and draws the item. The add, reduce and
 * max buttons and the typed input each set _currentBuyNum and write it back to the input field.
 * Confirming writes the item and amount to LianhuaPanel's static fields, fires its change event
 * and hides the panel. Cancel or the mask only hides it.
 */
using UnityEngine;
public class LianhuaSelectPanel : AppModule
{

    /// <summary>
    /// 拥有数量label
    /// </summary>
    private UILabel haveNum;
    /// <summary>
    /// 道具名字label
    /// </summary>
    private UILabel itemName;
    private Transform iconBg;
    private UILabel labelItemIntr;
    /// <summary>
    /// 购买数量输入
    /// </summary>
    private UIInput buyNum;
    private UIButton btnAdd;
    private UIButton btnReduce;
    private UIButton btnMax;
    private UIButton btnBuy;
    private UIButton btnCancel;
    /// <summary>
    /// 道具配置
    /// </summary>
    private ItemConf itemConf;
    /// <summary>
    /// 道具ID
    /// </summary>
    private int itemID;

    /// <summary>
    /// 当前购买数量，可以在子类中修改数值进行其它运算
    /// </summary>
    protected int _currentBuyNum = 1;
    /// <summary>
    /// Upper bound on the amount. It is 999 until OnShow replaces it with the held count, capped at
    /// 999.
    /// </summary>
    protected int maxBuyNum = 999;
    protected override void OnAwake()
    {
        mask = transform.Find("mask");
        haveNum = transform.Find("haveNum").GetComponent<UILabel>();
        itemName = transform.Find("name").GetComponent<UILabel>();
        labelItemIntr = transform.Find("labelItemIntr").GetComponent<UILabel>();
        buyNum = transform.Find("buyNum").GetComponent<UIInput>();
        iconBg = transform.Find("iconBg");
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
        // Clicking the mask cancels, the same as the cancel button.
        UIEventListener.Get(mask.gameObject).onClick = onClickCancel;

        transform.Find("labelIntr").GetComponent<UILabel>().text = LanguageXml.GetLanguage("拥有");
        transform.Find("labelUnit").GetComponent<UILabel>().text = LanguageXml.GetLanguage("件");
        transform.Find("btnCancel/UILabel_8").GetComponent<UILabel>().text = LanguageXml.GetLanguage("取消");
        transform.Find("btnBuy/UILabel_7").GetComponent<UILabel>().text =LanguageXml.GetLanguage("确定");
        buyNum.onChange.Add(new EventDelegate(OnBuyNumChange));
        buyNum.value = "1";
    }

    private void OnBuyNumChange()
    {
        // Typed text is parsed, then clamped and written back. With maxBuyNum 999, typing 1500
        // gives 999, and typing 0 or a negative number gives 1.
        GeneralUtils.TryParseInt(buyNum.value, out _currentBuyNum);
        _currentBuyNum = Mathf.Min(maxBuyNum, Mathf.Max(1, _currentBuyNum));
        buyNum.value = _currentBuyNum.ToString();
    }

    protected override void OnShow()
    {
        if (data is ItemConf)
        {
            itemConf = data as ItemConf;
            itemID = itemConf.ID;
            // An item the player does not hold gets a maximum of 0. Min(0, Max(1, n)) then yields
            // 0, and onClickAdd cannot raise it.
            if(ItemManager.GetItemInfo(itemID)!=null){
                haveNum.text = ItemManager.GetItemInfo(itemID).Count.ToString();
                maxBuyNum=ItemManager.GetItemInfo(itemID).Count;
                
            }else{
                haveNum.text = "0";
                maxBuyNum=0;
            }
            maxBuyNum=Mathf.Min(maxBuyNum,999);
            initUI();
        }
        else
        {
            // Any other data type is logged, and the panel closes without drawing.
            Debug.Log( LanguageXml.GetLanguage("购买信息错误！"));
            Hide();
        }
    }

    private void initUI()
    {
        itemName.text = QualityColor.GetColorText(itemConf.Name, itemConf.Quality);
        labelItemIntr.text = itemConf.Desc;
        ItemGrid item = ItemGrid.GetItemGrid();
        item.ItemID = itemID;
        item.transform.parent = iconBg;
        item.transform.localPosition = Vector3.zero;
        // This multiplies the grid's current scale, so the result depends on the scale returned by
        // ItemGrid.GetItemGrid.
        item.transform.localScale *= 0.9f;
        NguiUtil.BringToTop(iconBg.gameObject, item.gameObject);
    }
    private void onPressAdd(GameObject go, bool state)
    {

    }
    private void onPressReduce(GameObject go, bool state)
    {

    }

    /// <summary>
    /// 点击增加按钮
    /// </summary>
    protected virtual void onClickAdd(GameObject go)
    {
        // The field is rewritten even when the count is already at the limit.
        if (_currentBuyNum < maxBuyNum)
        {
            _currentBuyNum++;
        }
        buyNum.value = _currentBuyNum.ToString();
    }
    /// <summary>
    /// 点击减少按钮
    /// </summary>
    protected virtual void onClickReduce(GameObject go)
    {
        if (_currentBuyNum > 1)
        {
            _currentBuyNum--;
        }
        buyNum.value = _currentBuyNum.ToString();
    }
    /// <summary>
    /// 点击最大按钮
    /// </summary>
    protected virtual void onClickMax(GameObject go)
    {

        // Takes the held-count cap, which is 0 for an item the player does not hold.
        _currentBuyNum = maxBuyNum;
        buyNum.value = _currentBuyNum.ToString();
    }
    /// <summary>
    /// 点击确定按钮
    /// </summary>
    protected virtual void onClickBuy(GameObject go)
    {
        // Both static fields are set before the change event fires, so handlers of that event see
        // the new item and amount together.
        LianhuaPanel.lianhuaItem = itemConf;
        LianhuaPanel.lianhuaItemCount = _currentBuyNum;
        LianhuaPanel.FireLianhuaItemChange();
        Hide();
    }

    private void onClickCancel(GameObject go)
    {
        Hide();
    }

}
