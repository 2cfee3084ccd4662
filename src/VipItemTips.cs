/*
 * Shows a popup describing one item, with a VIP text and two buttons. Show loads the prefab,
 * attaches this module and calls ShowTips. ShowTips fills the labels and resizes the background
 * around the item description. Each button runs its optional callback and then hides the popup.
 */
using UnityEngine;
using System;

public class VipItemTips : AppModule
{

    private int itemID;
    private string vipText;
    private Action okCallback;
    private Action cancelCallback;
    private ItemGrid itemGrid;

    public static void Show(int itemID, string vipText, Action onOk = null, Action onCancel = null)
    {
        // The setup runs inside the load callback, after which the panel depth is set to
        // ModuleManager.TopDepth.
        Main.Instance.StartLoad("UI_VIP_ITEM_TIPS", (GameObject go, string name) =>
        {
            VipItemTips module = go.AddComponent<VipItemTips>();
            module.ShowTips(itemID, vipText, onOk, onCancel);

            UIPanel panel = go.GetComponent<UIPanel>();
            panel.depth = ModuleManager.TopDepth;
        });
    }

    /// <summary>
    /// Creates itemGrid, which ShowTips reads, so this has to run before ShowTips.
    /// </summary>
    protected override void OnAwake()
    {

        this.itemGrid = ItemGrid.GetItemGrid();
        itemGrid.transform.parent = this.transform.Find("content");
        itemGrid.transform.localScale = Vector3.one * 0.9f;
        itemGrid.transform.localPosition = new Vector3(-290, -45);

        NguiUtil.BringToTop(gameObject, itemGrid.gameObject);

        UIEventListener.Get(this.transform.Find("content/okBtn").gameObject).onClick = OnOkClick;
        UIEventListener.Get(this.transform.Find("content/cancelBtn").gameObject).onClick = OnCancelClick;

        this.transform.Find("content/okBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("充值");
        this.transform.Find("content/cancelBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("取消");

    }

    public void ShowTips(int itemID, string vipText, Action onOk = null, Action onCancel = null)
    {
        Show();

        this.itemID = itemID;
        this.vipText = vipText;
        this.okCallback = onOk;
        this.cancelCallback = onCancel;

        itemGrid.ItemID = itemID;      

		ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.itemConfMap[itemID];
        UILabel nameLabel = CommonUtil.GetComponent<UILabel>(transform, "content/nameLabel");
        UILabel introLabel = CommonUtil.GetComponent<UILabel>(transform, "content/introLabel");
        UILabel vipLabel = CommonUtil.GetComponent<UILabel>(transform, "content/vipLabel");

       

		nameLabel.text = QualityColor.GetColorText(itemConf.Name, itemConf.Quality);
		nameLabel.effectColor = QualityColor.GetOutlineColor(itemConf.Quality);
        introLabel.text = itemConf.Desc;
        // Updates the label's height for the new text before that height is read below.
        introLabel.ProcessText();

        vipLabel.text = vipText;

        // The layout grows with the description, which is counted as at least 78 high. Example: a
        // 120-high description gives bgSprite_1 a height of 452 and puts the buttons at y -382.
        // The content is then raised by half of 452, which is 226.
        int textHeight = Math.Max(78, introLabel.height);

        CommonUtil.GetComponent<UISprite>(transform, "content/bgSprite_1").height = 332 + textHeight;
        CommonUtil.GetComponent<UISprite>(transform, "content/bgSprite_2").height = 308 + textHeight;
        CommonUtil.GetComponent<UISprite>(transform, "content/bgSprite_3").height = 182 + textHeight;
        transform.Find("content/lineSprite").localPosition = new Vector3(0, -132 - textHeight);
        transform.Find("content/vipLabel").localPosition = new Vector3(0, -154 - textHeight);
        transform.Find("content/okBtn").localPosition = new Vector3(-140, -262 - textHeight);
        transform.Find("content/cancelBtn").localPosition = new Vector3(140, -262 - textHeight);

        transform.Find("content").localPosition = new Vector3(0, CommonUtil.GetComponent<UISprite>(transform, "content/bgSprite_1").height / 2);
    }


    private void OnOkClick(GameObject obj)
    {
        if (okCallback != null)
        {
            okCallback();
        }
        Hide();
    }

    private void OnCancelClick(GameObject obj)
    {
        if (cancelCallback != null)
        {
            cancelCallback();
        }
        Hide();
    }

	
}
