/*
 * Shows a tooltip panel for one configured item. The static Show loads the "UI_ITEM_TIPS" prefab,
 * attaches this module, fills it through ShowTips and raises its panel to the alert depth.
 * ShowTips depends on the item grid that OnAwake creates under "content". It reads the item's
 * config, writes the name, description and price, then grows the backgrounds and moves the close
 * label by the description's rendered height. Closing the module runs the caller's callback before
 * the base close logic.
 */
using UnityEngine;
using System;

public class ItemTips : AppModule {
    /// <summary>
    /// Item ID for gold; for this item the price label and the "content/Sprite" object are hidden.
    /// </summary>
    private const int GOLD_ITEM_ID = 100000;
    private int itemID;
	private System.Action closeCallback;
	private ItemGrid itemGrid;

	public ItemTips() {
	}
	
	/// <summary>
	/// onClose is kept in closeCallback and invoked from OnClose; passing null means nothing extra
	/// runs on close.
	/// </summary>
	public static void Show(int itemID, System.Action onClose = null) {
		Main.Instance.StartLoad("UI_ITEM_TIPS", delegate(GameObject go, string name) {
			ItemTips itemTips = go.AddComponent<ItemTips>();		
			itemTips.ShowTips(itemID, onClose);
			UIPanel uiPanel = go.GetComponent<UIPanel>();
            // The depth is assigned after ShowTips has filled the panel.
            uiPanel.depth = ModuleManager.AlertDepth;
		});
	}
		
	protected override void OnAwake() {
		isTryGC = false;
		itemGrid = ItemGrid.GetItemGrid();
		itemGrid.transform.parent = this.transform.Find("content");
		// The grid is shown at 90% size, left of centre inside "content".
		itemGrid.transform.localScale = Vector3.one * 0.9f;
		itemGrid.transform.localPosition = new Vector3(-240, -45);
		NguiUtil.BringToTop(this.gameObject, itemGrid.gameObject);
		this.transform.Find("content/closeLabel").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("点击空白处关闭");
	}
	
	public void ShowTips(int id, System.Action onClose = null) {
		Show(null);
		this.itemID = id;
		closeCallback = onClose;
		itemGrid.ItemID = itemID;
		ItemConf itemData = SingletonInstance<ConfigManager>.Instance.itemConfMap[itemID];
		
		UILabel qualityName = CommonUtil.GetComponent<UILabel>(this.transform, "content/nameLabel");
		UILabel itemIntro = CommonUtil.GetComponent<UILabel>(this.transform, "content/introLabel");
        UILabel itemPrice = CommonUtil.GetComponent<UILabel>(this.transform, "content/priceLabel");
        itemPrice.text = itemData.IsForSell ? itemData.Price.ToString() : LanguageXml.GetLanguage("不可出售");
					
		qualityName.text = QualityColor.GetColorText(itemData.Name, itemData.Quality);
		qualityName.effectColor = QualityColor.GetOutlineColor(itemData.Quality);
		itemIntro.text = itemData.Desc;
		// ProcessText lays out the description now, so itemIntro.height already matches the new
		// text when it sizes the backgrounds below.
		itemIntro.ProcessText();
        // Each background keeps a fixed base height plus the description height; for an 80-pixel
        // description the heights become 426, 402 and 316.
        CommonUtil.GetComponent<UISprite>(this.transform, "content/bgSprite_1").height = 346 + itemIntro.height;
        CommonUtil.GetComponent<UISprite>(this.transform, "content/bgSprite_2").height = 322 + itemIntro.height;
        CommonUtil.GetComponent<UISprite>(this.transform, "content/bgSprite_3").height = 236 + itemIntro.height;
        this.transform.Find("content/closeLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击空白处关闭");
        // The close label moves down by the same amount, so with an 80-pixel description it sits
        // at y = -376.
        this.transform.Find("content/closeLabel").localPosition = new Vector3(0, -296 - itemIntro.height);
        // Content is lifted by half of the first background's integer height, for example 426 / 2
        // = 213, so the grown panel stays centred.
        this.transform.Find("content").localPosition = new Vector3(0, CommonUtil.GetComponent<UISprite>(this.transform, "content/bgSprite_1").height / 2);

        if (itemID == GOLD_ITEM_ID) {
            itemPrice.gameObject.SetActive(false);
            this.transform.Find("content/Sprite").gameObject.SetActive(false);
        }
	}
	
	protected override void OnClose() {
		// The caller's callback runs before base.OnClose.
		if (closeCallback != null) {
			closeCallback();
		}
		base.OnClose ();
	}
}
