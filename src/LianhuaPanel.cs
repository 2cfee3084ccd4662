/*
 * Hosts two tabs, lianhua and chongsheng, each with a main page and a select page. Child pages
 * switch views by firing the static events: onLianhuaShowSelectPage swaps the current tab's main
 * page for its select page and hides the tab bar, and onLianhuaItemChange swaps back. The static
 * lianhuaItem, lianhuaItemCount and chongshengItem carry the selection between pages, and OnHide
 * clears them. On show the panel waits for a HERO_PART item update before it opens the lianhua
 * tab.
 */
using UnityEngine;

public class LianhuaPanel : AppModule {
	
	public enum LianhuaTagType
	{
		lianhua,
		chongsheng,
	}

	/// <summary>
	/// Shared with the child pages through static access, and reset in OnHide.
	/// </summary>
	public static int lianhuaItemCount = 0;
	public static ItemConf lianhuaItem = null;

	public static HeroInfo chongshengItem = null;

	private Transform lianhuaTag;
	private Transform chongshengTag;
	
	private UILabel title;

	private LianhuaPage lianhuaPage;
	private ChongshengPage chongshengPage;

	private LianhuaSelectGridPage lianhuaSelectGridPage;
	private ChongshengSelectGridPage chongshengSelectGridPage;

	/// <summary>
	/// Starts at lianhua, the first enum value, until a tab is shown.
	/// </summary>
	private LianhuaTagType currentPage;

	/// <summary>
	/// True while a select page replaces a main page. The close button then goes back instead of
	/// hiding.
	/// </summary>
	private bool isShowSelectPage = false;

    private Transform switchTagTrans;


	//	由于这个面板有两个子面板上有子面板	需要管理好各个面板的切换
	//	所以这个面板也要实现切换功能
	//	实现通过通知事件来切换
	public delegate void LianhuaItemChange();
	public static event LianhuaItemChange onLianhuaItemChange;
	public delegate void LianhuaShowSelectPage();
	public static event LianhuaShowSelectPage onLianhuaShowSelectPage;

	/// <summary>
	/// The null check makes firing with no subscribers do nothing, as happens outside the OnShow to
	/// OnHide window.
	/// </summary>
	public static void FireLianhuaItemChange()
	{
		if (null != onLianhuaItemChange)
		{
			onLianhuaItemChange();
		}
	}

	public static void FireLianhuaShowSelectPage()
	{
		if (null != onLianhuaShowSelectPage)
		{
			onLianhuaShowSelectPage();
		}
	}

	protected override void OnAwake()
	{
		Debug.Log("OnAwake...");

		// Close goes through onHidePage, so a select page is closed first.
		CloseButton.AddCloseButton(transform, onHidePage);

		transform.Find("mask");
        switchTagTrans = transform.Find("switchTag");
		lianhuaTag = transform.Find("switchTag/lianhuaTag");
		chongshengTag = transform.Find("switchTag/chongshengTag");
		lianhuaPage = transform.Find("lianhuaPage").gameObject.AddComponent<LianhuaPage>();
		chongshengPage = transform.Find("chongshengPage").gameObject.AddComponent<ChongshengPage>();
		lianhuaSelectGridPage = transform.Find("lianhuaSelectPage").gameObject.AddComponent<LianhuaSelectGridPage>();
		chongshengSelectGridPage = transform.Find("chongshengSelectPage").gameObject.AddComponent<ChongshengSelectGridPage>();

		title = transform.Find("title").GetComponent<UILabel>();

		UIEventListener.Get(lianhuaTag.gameObject).onClick = onClickLianhua;
		UIEventListener.Get(chongshengTag.gameObject).onClick = onClickChongsheng;

		
		title.text = LanguageXml.GetLanguage("炼化");

		transform.Find("switchTag/lianhuaTag/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("炼化");
		transform.Find("switchTag/chongshengTag/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("重生");
	}

	private void onHidePage()
	{
		if (isShowSelectPage)
		{
			// Reuses the item-change handler to go back from the select page to the current tab's
			// main page.
			LianhuaPanel_onLianhuaItemChange();
		}
		else
		{
			Hide();
		}
	}

	protected override void OnShow()
	{
		// The events are static, so these handlers must be removed in OnHide. Otherwise a hidden
		// panel keeps reacting, and each reopen adds another copy.
		LianhuaPanel.onLianhuaItemChange += LianhuaPanel_onLianhuaItemChange;
		LianhuaPanel.onLianhuaShowSelectPage += LianhuaPanel_onLianhuaShowSelectPage;
		ItemManager.AddEventListener("ItemUpdate", OnItemUpdate);
		// The listener is added before the request. The first tab is shown only in OnItemUpdate.
		ItemManager.UpdateList(ItemEnum.HERO_PART);
		// Hides every page but lianhuaPage, which switchTag shows once items arrive.
		lianhuaSelectGridPage.Hide();
		chongshengSelectGridPage.Hide();
		chongshengPage.Hide();
	}

	void LianhuaPanel_onLianhuaShowSelectPage ()
	{
		// Opens the select page for whichever tab is current, and hides the tab bar so the tab
		// cannot change during selection.
		switch (currentPage) {
		case LianhuaTagType.lianhua:
			title.text = LanguageXml.GetLanguage("请选择放入的侠客碎片");
			lianhuaSelectGridPage.Show();
			lianhuaPage.Hide();

			isShowSelectPage = true;

            switchTagTrans.gameObject.SetActive(false);
			break;
		case LianhuaTagType.chongsheng:
			title.text = LanguageXml.GetLanguage("请加入需要重生的侠客");
			chongshengSelectGridPage.Show();
			chongshengPage.Hide();

			isShowSelectPage = true;

            switchTagTrans.gameObject.SetActive(false);
			break;
		}
	}

	void LianhuaPanel_onLianhuaItemChange ()
	{
		// Shows the current tab's main page again, restores its title and shows the tab bar.
		switch (currentPage) {
		case LianhuaTagType.lianhua:
			lianhuaSelectGridPage.Hide();
			lianhuaPage.Show();

			title.text = LanguageXml.GetLanguage("炼化");

			isShowSelectPage = false;

            switchTagTrans.gameObject.SetActive(true);
			break;
		case LianhuaTagType.chongsheng:
			chongshengSelectGridPage.Hide();
			chongshengPage.Show();

			title.text = LanguageXml.GetLanguage("重生");

			isShowSelectPage = false;

            switchTagTrans.gameObject.SetActive(true);
			break;
		}
	}

	private void showTopUI()
	{
		switch (currentPage) {
		case LianhuaTagType.lianhua:
			title.text = LanguageXml.GetLanguage("炼化");
			break;
		case LianhuaTagType.chongsheng:
			title.text = LanguageXml.GetLanguage("重生");
			break;
		}
	}

	private void OnItemUpdate(BaseEvent baseEvt)
	{
		ItemEvent evt = (ItemEvent)baseEvt;
		// Other item types are ignored, and the listener stays until a HERO_PART update arrives.
		if (evt.ItemType != ItemEnum.HERO_PART)
		{
			return;
		}
		// Removed before switching, so later item updates do not keep resetting the panel to the
		// lianhua tab.
		ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);
		showLianhua();
    }
	
	protected override void OnHide() {

		Debug.Log("OnHide...");

		lianhuaPage.Hide();
		chongshengPage.Hide();
		chongshengSelectGridPage.Hide();
		lianhuaSelectGridPage.Hide();

		ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);
		LianhuaPanel.onLianhuaShowSelectPage -= LianhuaPanel_onLianhuaShowSelectPage;
		LianhuaPanel.onLianhuaItemChange -= LianhuaPanel_onLianhuaItemChange;
		// Clears the shared selection so the next open starts empty.
		lianhuaItemCount = 0;
		lianhuaItem = null;
		chongshengItem = null;
	}

	private void showLianhua()
	{
		Debug.Log("showLianhua...");

		currentPage = LianhuaTagType.lianhua;
		switchTag();
	}

	private void showChongsheng()
	{
		currentPage = LianhuaTagType.chongsheng;
		switchTag();
	}

	private void onClickLianhua(GameObject obj)
	{
		// Clicking the active tab does nothing, so its page is not shown again.
		if (currentPage != LianhuaTagType.lianhua)
		{
			showLianhua();
		}
	}
	private void onClickChongsheng(GameObject obj)
	{
		if (currentPage != LianhuaTagType.chongsheng)
		{	
			showChongsheng();
		}
	}

	private void switchTag()
	{
		// Sets both tabs to normal first, then marks only the current one as selected.
		lianhuaTag.Find("select").gameObject.SetActive(false);
		lianhuaTag.Find("normal").gameObject.SetActive(true);
		
		chongshengTag.Find("select").gameObject.SetActive(false);
		chongshengTag.Find("normal").gameObject.SetActive(true);
		
		switch (currentPage) {
		case LianhuaTagType.lianhua:
			lianhuaTag.Find("select").gameObject.SetActive(true);
			lianhuaTag.Find("normal").gameObject.SetActive(false);
			// Passes the shared static selection so each page shows what was chosen before.
			lianhuaPage.Show(LianhuaPanel.lianhuaItem);
			chongshengPage.Hide();
			break;
		case LianhuaTagType.chongsheng:
			chongshengTag.Find("select").gameObject.SetActive(true);
			chongshengTag.Find("normal").gameObject.SetActive(false);
			lianhuaPage.Hide();
			chongshengPage.Show(LianhuaPanel.chongshengItem);
			break;
		}
		showTopUI();
	}
}
