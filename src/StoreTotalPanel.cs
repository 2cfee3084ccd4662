/*
 * Runs a tabbed store window where each tab opens a separate store page and shows that tab's
 * currency balance. OnShow starts a fixed chain of calls: refresh the BAG list, then the HERO_PART
 * list, then open the requested tab and ask the server for all balances. The reply lands in
 * onShopResBack, which fills the currency strip through showTopUI. Every tab switch goes through a
 * show method that sets currentPage, lets switchTag tear down the old page and mark the tab, then
 * builds a new page object on the shared childPage transform. StoreZhenYing is one such page: it
 * requests its shop state, filters the configured items by actor level, shows six per page, and
 * reports buy or refresh results by asking the panel's balance request again.
 */
using UnityEngine;
using ProtoMsg;
using System.Collections.Generic;

public class StoreTotalPanel:AppModule
{
	/// <summary>
	/// Item ids passed to the tips popup in onPressIcon; that method's switch picks one for the
	/// active tab.
	/// </summary>
	const int zhenYing_ID = 100008 ;
	const int menPai_ID = 100013 ;
	const int ziJIn_ID =100002 ;
	const int shanZhuang_ID =100005 ;
	const int piPei_ID = 100007 ;
	const int suipian_ID = 100018 ;
	
	Transform mask;
	Transform zhenYingTag;
	Transform menPaiTag;
	Transform ziJinTag;
	Transform shanZhuangTag;
	Transform piPeiTag;
	Transform suipianTag;
	
	/// <summary>
	/// Shared container that every tab page builds its grid, arrows and labels into; switchTag
	/// clears the old page before the next show method builds a new one here.
	/// </summary>
	Transform childPage;
	/// <summary>
	/// belowIcon, coinNum and title form the strip that showTopUI rewrites for the current tab;
	/// belowIcon also carries the press handler for the tips popup.
	/// </summary>
	UISprite belowIcon;
	UILabel coinNum;
	UILabel title;
	
	/// <summary>
	/// Each field holds a page only while that tab is shown; clearPage calls OnHide on any existing
	/// page and sets the field back to null.
	/// </summary>
	StoreZhenYing ZhenYingPage;
	StoreMenPai MenPaiPage;
	StoreShanZhuang ShanZhuangPage;
	StorePiPei PiPeiPage;
	StoreZiJin ZiJinPage;
	StoreSuipian SuipianPage;

    /// <summary>
    /// The active tab. The click handlers compare against it so that clicking the tab already shown
    /// does nothing. showTopUI, switchTag and onPressIcon all branch on it.
    /// </summary>
    private TotalStoreXML.STORE_TYPE currentPage;

    /// <summary>
    /// Runs once: caches child transforms, wires tab clicks, sets the localized labels and builds
    /// btnDic. Work needed on every opening happens in OnShow.
    /// </summary>
    protected override void OnAwake()
    {
        // Hiding the module runs OnHide, which removes the balance listener and tears down the
        // open page.
        CloseButton.AddCloseButton(transform, () =>
        {
            Hide();
        });

        mask = transform.Find("mask");
        zhenYingTag = transform.Find("switchTag/zhenYingTag");
        menPaiTag = transform.Find("switchTag/menPaiTag");
        ziJinTag = transform.Find("switchTag/ziJinTag");
        shanZhuangTag = transform.Find("switchTag/shanZhuangTag");
        piPeiTag = transform.Find("switchTag/piPeiTag");
		suipianTag = transform.Find("switchTag/suipianTag");
        childPage = transform.Find("childPage");
        belowIcon = transform.Find("belowIcon").GetComponent<UISprite>();
        coinNum = transform.Find("belowIcon/num").GetComponent<UILabel>();
        title = transform.Find("title").GetComponent<UILabel>();

        UIEventListener.Get(zhenYingTag.gameObject).onClick = onClickZhengYing;
        UIEventListener.Get(menPaiTag.gameObject).onClick = onClickMenPai;
        UIEventListener.Get(ziJinTag.gameObject).onClick = onClickZiJin;
        UIEventListener.Get(shanZhuangTag.gameObject).onClick = onClickShanZhuang;
        UIEventListener.Get(piPeiTag.gameObject).onClick = onClickPiPei;
		UIEventListener.Get(suipianTag.gameObject).onClick = onClickSuipian;
		// NGUI calls onPress with state true on press and false on release, so the tips stay up
		// only while the icon is held.
		UIEventListener.Get(belowIcon.gameObject).onPress = onPressIcon;
		
		
		// Static labels are localized once here; the title is later overwritten by showTopUI for
		// each tab.
		transform.Find("title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("游戏宝库");
		transform.Find("childPage/timeIntr").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("下次自动刷新时间:");	
		transform.Find("childPage/BtnFresh/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("立即刷新");
		
		transform.Find("switchTag/zhenYingTag/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营");
		transform.Find("switchTag/menPaiTag/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派");
		transform.Find("switchTag/ziJinTag/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("紫禁");
		transform.Find("switchTag/shanZhuangTag/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("山庄");
		transform.Find("switchTag/piPeiTag/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("天梯");
		transform.Find("switchTag/suipianTag/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("精华");

		// Maps each app to its tab button so OnShow can hide tabs whose app is not open and stack
		// the rest.
		btnDic = new Dictionary<AppType, Transform> ();
		btnDic.Add (AppType.ZHEN_YING, zhenYingTag);
		btnDic.Add (AppType.GANG, menPaiTag);
		btnDic.Add (AppType.ZI_JIN, ziJinTag);
		btnDic.Add (AppType.YOU_LING_SHAN_ZHUANG, shanZhuangTag);
		btnDic.Add (AppType.PI_PEI, piPeiTag);
		btnDic.Add (AppType.Lianhua, suipianTag);
    }
	
	/// <summary>
	/// Rebuilds the page only when the clicked tab differs from the active one, like the other tab
	/// click handlers.
	/// </summary>
	void onClickSuipian(GameObject go)
	{
		if(currentPage != TotalStoreXML.STORE_TYPE.suipian)
		{
			showSuipian();
		}
	}
	
	/// <summary>
	/// currentPage must be set before switchTag, because switchTag and showTopUI read it to pick
	/// the highlighted tab and the currency shown.
	/// </summary>
	void showSuipian()
	{
		currentPage = TotalStoreXML.STORE_TYPE.suipian;
        switchTag();
        SuipianPage = new StoreSuipian(childPage);
        SuipianPage.OnShow();
	}
	
	/// <summary>
	/// Picks the item id for the active tab's currency; a value with no case falls back to
	/// zhenYing_ID. Example: on the piPei tab, a press shows tips for piPei_ID aligned to the right
	/// of the icon, and the release hides them.
	/// </summary>
	void onPressIcon(GameObject go,bool state)
	{
		int id = 0;
		switch(currentPage)
		{
			case TotalStoreXML.STORE_TYPE.menPai:
				id = menPai_ID;
				break;
			case TotalStoreXML.STORE_TYPE.piPei:
				id = piPei_ID;
				break;
			case TotalStoreXML.STORE_TYPE.shanZhuang:
				id = shanZhuang_ID;
				break;
			case TotalStoreXML.STORE_TYPE.zhenYing:
				id = zhenYing_ID;
				break;
			case TotalStoreXML.STORE_TYPE.ziJin:
				id = ziJIn_ID;
				break;
			case TotalStoreXML.STORE_TYPE.suipian:
				id = suipian_ID;
				break;
			default:
				id = zhenYing_ID;
				break;
		}
		if(state)
		{
			ModuleManager.Show(ModuleEnum.UI_TASK_ITEM_TIPS, new TaskTipsAlignData(id,go,AlignTypeEnum.ALIGN_TO_RIGHT,null), false, false, true);
		}
		else
		{
			ModuleManager.Hide(ModuleEnum.UI_TASK_ITEM_TIPS);
		}
	}

    /// <summary>
    /// Lays out the tabs, then starts the load chain; the page itself is opened only at the end of
    /// the chain, in OnHeroPartUpdate.
    /// </summary>
    protected override void OnShow()
    {
		// Open tabs are stacked 120 units apart from the top, in enumeration order, and closed
		// tabs take no slot. Example: with three open apps the tabs sit at y 0, -120 and -240.
		int btnNum = 0;
		foreach(var item in btnDic)
		{
			if(AppOpenManager.Contains((int)item.Key))
			{
				item.Value.gameObject.SetActive(true);
				item.Value.localPosition = new Vector3(0,-120*btnNum,0);
				btnNum += 1;
			}
			else
			{
				item.Value.gameObject.SetActive(false);
			}
		}
		
        // The balance listener is registered before any balance request is sent, so the first
        // reply is caught; OnHide removes it.
        ProtoManager.AddMsgListener<stAckMassiveShopRes_SC>(onShopResBack);
        // ItemUpdate events can carry other list types, so OnItemUpdate checks the type before
        // moving on.
        ItemManager.AddEventListener("ItemUpdate", OnItemUpdate);
        ItemManager.UpdateList(ItemEnum.BAG);
    }

	private ProtoMsg.stAckMassiveShopRes_SC stAckMassiveShopRes;
    /// <summary>
    /// Copies all six balances from the reply, publishes the piece coin count to
    /// MassiveBufferManager and the actor info, then redraws the strip. Replies come after
    /// OnHeroPartUpdate and after each successful buy or refresh on the camp page.
    /// </summary>
    private void onShopResBack(BaseEvent evt)
    {
        ProtoEvent protoEvt = evt as ProtoEvent;
		stAckMassiveShopRes = protoEvt.GetData<ProtoMsg.stAckMassiveShopRes_SC>();
		
		zhengYingCoins = stAckMassiveShopRes.camp_coins;
		menPaiCoins = stAckMassiveShopRes.guild_coins;
		ziJinCoins = stAckMassiveShopRes.jjc_coins;
		piPeiCoins = stAckMassiveShopRes.match_coins;
		shanZhuangCoins = stAckMassiveShopRes.xiulian_coins;
		suipianCoins = stAckMassiveShopRes.piece_coins;
		
		MassiveBufferManager.piece_coin = (int)suipianCoins;
		Global.ActorInfo.pieceCount = (int)suipianCoins;
		
		showTopUI();
    }
	
    private Dictionary<AppType,Transform> btnDic;

    /// <summary>
    /// Balances from the last reply. They are not reset between openings, so the strip drawn by
    /// switchTag shows earlier values until a new reply arrives.
    /// </summary>
    private uint zhengYingCoins;
    private uint menPaiCoins;
    private uint ziJinCoins;
    private ulong piPeiCoins;
    private uint suipianCoins;
    private uint shanZhuangCoins;
    private uint xuanShangCoins;

    /// <summary>
    /// Sets the icon sprite, amount and title for the current tab. It runs from switchTag when the
    /// tab changes and from onShopResBack when balances arrive, so the strip follows both. A tab
    /// value with no case leaves the strip as it was.
    /// </summary>
    private void showTopUI()
    {
        switch (currentPage)
        {
            case TotalStoreXML.STORE_TYPE.zhenYing:
                belowIcon.spriteName = "zyb";
                coinNum.text = zhengYingCoins.ToString();
                title.text = LanguageXml.GetLanguage("阵营宝库");
                break;
            case TotalStoreXML.STORE_TYPE.menPai:
                belowIcon.spriteName = "mpb";
                coinNum.text = menPaiCoins.ToString();
                title.text = LanguageXml.GetLanguage("门派宝库");
                break;
            case TotalStoreXML.STORE_TYPE.shanZhuang:
                belowIcon.spriteName = "szb";
                coinNum.text = shanZhuangCoins.ToString();
                title.text = LanguageXml.GetLanguage("山庄宝库");
                break;
            case TotalStoreXML.STORE_TYPE.ziJin:
                belowIcon.spriteName = "zjb";
                coinNum.text = ziJinCoins.ToString();
                title.text = LanguageXml.GetLanguage("大内宝库");
                break;
            case TotalStoreXML.STORE_TYPE.piPei:
                belowIcon.spriteName = "jfb";
                coinNum.text = piPeiCoins.ToString();
                title.text = LanguageXml.GetLanguage("匹配宝库");
                break;
			case TotalStoreXML.STORE_TYPE.suipian:
                belowIcon.spriteName = "spb";
                coinNum.text = suipianCoins.ToString();
                title.text = LanguageXml.GetLanguage("精华宝库");
                break;
        }
    }

    /// <summary>
    /// Reacts only to the BAG list. It then swaps itself out for OnHeroPartUpdate, so each step of
    /// the chain runs once per OnShow.
    /// </summary>
    private void OnItemUpdate(BaseEvent e)
    {
        ItemEvent evt = (ItemEvent)e;
        if (evt.ItemType != ItemEnum.BAG)
            return;

        // The listener is swapped before the HERO_PART request is sent, so that list's update
        // finds OnHeroPartUpdate registered.
        ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);
        ItemManager.AddEventListener("ItemUpdate", OnHeroPartUpdate);
        ItemManager.UpdateList(ItemEnum.HERO_PART);
    }

    /// <summary>
    /// Last step of the chain. It opens the tab given by the module's data, read as a boxed int and
    /// cast to STORE_TYPE, or the zhenYing tab when no data was passed. Example: data holding the
    /// int value of STORE_TYPE.menPai calls showMenPai. A type with no case opens no page.
    /// </summary>
    private void OnHeroPartUpdate(BaseEvent e)
    {
        ItemEvent evt = (ItemEvent)e;
        if (evt.ItemType != ItemEnum.HERO_PART)
            return;
        ItemManager.RemoveEventListener("ItemUpdate", OnHeroPartUpdate);

        // data must hold a boxed int, because unboxing it with (int) fails at run time for any
        // other boxed type.
        if (data != null)
        {
            switch ((TotalStoreXML.STORE_TYPE)(int)data)
            {
                case TotalStoreXML.STORE_TYPE.zhenYing:
                    showZhenYing();
                    break;
                case TotalStoreXML.STORE_TYPE.menPai:
                    showMenPai();
                    break;
                case TotalStoreXML.STORE_TYPE.shanZhuang:
                    showShanZhuang();
                    break;
                case TotalStoreXML.STORE_TYPE.ziJin:
                    showZiJin();
                    break;
                case TotalStoreXML.STORE_TYPE.piPei:
                    showPiPei();
                    break;
				case TotalStoreXML.STORE_TYPE.suipian:
					showSuipian();
					break;
            }
        }
        else
        {
            showZhenYing();
        }
        // The balance request goes out after the page is opened, so showTopUI in onShopResBack
        // draws the strip for the new currentPage.
        stReqMassiveShopRes_CS msg = new stReqMassiveShopRes_CS();
        ProtoManager.Send(msg);
    }

    /// <summary>
    /// Stops balance updates, then hides and drops whichever page is open.
    /// </summary>
    protected override void OnHide()
    {
        ProtoManager.RemoveMsgListener<stAckMassiveShopRes_SC>(onShopResBack);
        clearPage();
    }

    /// <summary>
    /// Calls OnHide on every page that exists, letting each remove its own protocol listeners, then
    /// nulls the field. With no page open it does nothing.
    /// </summary>
    private void clearPage()
    {
        if (ZhenYingPage != null)
        {
            ZhenYingPage.OnHide();
            ZhenYingPage = null;
        }
        if (MenPaiPage != null)
        {
            MenPaiPage.OnHide();
            MenPaiPage = null;
        }
        if (ShanZhuangPage != null)
        {
            ShanZhuangPage.OnHide();
            ShanZhuangPage = null;
        }
        if (PiPeiPage != null)
        {
            PiPeiPage.OnHide();
            PiPeiPage = null;
        }
        if (ZiJinPage != null)
        {
            ZiJinPage.OnHide();
            ZiJinPage = null;
        }
		if(SuipianPage != null)
		{
			SuipianPage.OnHide();
			SuipianPage = null;
		}
    }

    /// <summary>
    /// The same order holds for every show method: set currentPage, let switchTag clear the old
    /// page and mark the tab, then build the page on childPage. The new page's OnShow sends that
    /// page's own request.
    /// </summary>
    private void showZhenYing()
    {
		currentPage = TotalStoreXML.STORE_TYPE.zhenYing;
        switchTag();
        ZhenYingPage = new StoreZhenYing(childPage);
        ZhenYingPage.OnShow();
    }

    private void showMenPai()
    {
		currentPage = TotalStoreXML.STORE_TYPE.menPai;
        switchTag();
        MenPaiPage = new StoreMenPai(childPage);
        MenPaiPage.OnShow();
    }

    private void showShanZhuang()
    {
		currentPage = TotalStoreXML.STORE_TYPE.shanZhuang;
        switchTag();
        ShanZhuangPage = new StoreShanZhuang(childPage);
        ShanZhuangPage.OnShow();
    }

    private void showZiJin()
    {
		currentPage = TotalStoreXML.STORE_TYPE.ziJin;
        switchTag();
        ZiJinPage = new StoreZiJin(childPage);
        ZiJinPage.OnShow();
    }

    private void showPiPei()
    {
        currentPage = TotalStoreXML.STORE_TYPE.piPei;
        switchTag();
        PiPeiPage = new StorePiPei(childPage);
        PiPeiPage.OnShow();
    }

    /// <summary>
    /// Ignoring clicks on the active tab avoids rebuilding the page and sending its request again.
    /// </summary>
    private void onClickZhengYing(GameObject obj)
    {
        if (currentPage != TotalStoreXML.STORE_TYPE.zhenYing)
        {
            showZhenYing();
        }
    }

    private void onClickMenPai(GameObject obj)
    {
        if (currentPage != TotalStoreXML.STORE_TYPE.menPai)
        {
            showMenPai();
        }
    }

    private void onClickZiJin(GameObject obj)
    {
        if (currentPage != TotalStoreXML.STORE_TYPE.ziJin)
        {
            showZiJin();
        }
    }

    private void onClickShanZhuang(GameObject obj)
    {
        if (currentPage != TotalStoreXML.STORE_TYPE.shanZhuang)
        {
            showShanZhuang();
        }
    }

    private void onClickPiPei(GameObject obj)
    {
        if (currentPage != TotalStoreXML.STORE_TYPE.piPei)
        {
            showPiPei();
        }
    }

    /// <summary>
    /// While the module is hidden it returns before touching the page or the tabs. Otherwise it
    /// clears all pages, resets every tab to its normal sprite, highlights only the current tab and
    /// redraws the strip.
    /// </summary>
    private void switchTag()
    {
        if (IsHide)
        {
            return;
        }

        clearPage();

        zhenYingTag.Find("select").gameObject.SetActive(false);
        zhenYingTag.Find("normal").gameObject.SetActive(true);
        menPaiTag.Find("select").gameObject.SetActive(false);
        menPaiTag.Find("normal").gameObject.SetActive(true);
        shanZhuangTag.Find("select").gameObject.SetActive(false);
        shanZhuangTag.Find("normal").gameObject.SetActive(true);
        ziJinTag.Find("select").gameObject.SetActive(false);
        ziJinTag.Find("normal").gameObject.SetActive(true);
        piPeiTag.Find("select").gameObject.SetActive(false);
        piPeiTag.Find("normal").gameObject.SetActive(true);
		suipianTag.Find("select").gameObject.SetActive(false);
        suipianTag.Find("normal").gameObject.SetActive(true);

        switch (currentPage)
        {
            case TotalStoreXML.STORE_TYPE.zhenYing:
                zhenYingTag.Find("select").gameObject.SetActive(true);
                zhenYingTag.Find("normal").gameObject.SetActive(false);
                break;
            case TotalStoreXML.STORE_TYPE.menPai:
                menPaiTag.Find("select").gameObject.SetActive(true);
                menPaiTag.Find("normal").gameObject.SetActive(false);
                break;
            case TotalStoreXML.STORE_TYPE.shanZhuang:
                shanZhuangTag.Find("select").gameObject.SetActive(true);
                shanZhuangTag.Find("normal").gameObject.SetActive(false);
                break;
            case TotalStoreXML.STORE_TYPE.ziJin:
                ziJinTag.Find("select").gameObject.SetActive(true);
                ziJinTag.Find("normal").gameObject.SetActive(false);
                break;
            case TotalStoreXML.STORE_TYPE.piPei:
                piPeiTag.Find("select").gameObject.SetActive(true);
                piPeiTag.Find("normal").gameObject.SetActive(false);
                break;
			case TotalStoreXML.STORE_TYPE.suipian:
				suipianTag.Find("select").gameObject.SetActive(true);
                suipianTag.Find("normal").gameObject.SetActive(false);
				break;
        }
        showTopUI();

    }
	#region 阵营
}

/// <summary>
/// Camp tab page, built on the panel's shared childPage. It requests the camp shop state in OnShow
/// and redraws the item grid, arrows, page dots, refresh time and rank label from each reply.
/// </summary>
public class StoreZhenYing
{
    private Transform transform;
    private UIGrid Grid;
    private Transform BtnFresh;
    private UILabel time;
    private Transform leftBtn;
    private Transform rightBtn;
    private UILabel zhanGongLabel;
    private UITexture icon;
    /// <summary>
    /// totalPage is set from each info reply. currentPage is zero-based and starts at 0, and since
    /// the panel builds a new instance on each tab switch, every visit starts on the first page.
    /// </summary>
    private int totalPage;
    private int currentPage;

    private List<ChildStoreConf> itemsConf;
    public StoreZhenYing(Transform tran)
    {
        transform = tran;
        Grid = transform.Find("Grid").GetComponent<UIGrid>();
        BtnFresh = transform.Find("BtnFresh");
        time = transform.Find("timeIntr/time").GetComponent<UILabel>();
        leftBtn = transform.Find("leftBtn");
        rightBtn = transform.Find("rightBtn");
        zhanGongLabel = transform.Find("zhanGong").GetComponent<UILabel>();
    }

    /// <summary>
    /// Wires the arrows and the refresh button, registers the buy and info listeners, then asks for
    /// the shop state. The refresh listener is added only for each refresh, in buyFlush.
    /// </summary>
    public void OnShow()
    {
        UIEventListener.Get(leftBtn.gameObject).onClick = onClickLeft;
        UIEventListener.Get(rightBtn.gameObject).onClick = onClickRight;
        UIEventListener.Get(BtnFresh.gameObject).onClick = onClickFresh;

        ProtoManager.AddMsgListener<ackCampShopBuy_SC>(onBuyItemBack);
        ProtoManager.AddMsgListener<ackCampShopMainInfo_SC>(OnGetZhenYingStoreInfo);
        reqCampShopMainInfo_CS msg = new reqCampShopMainInfo_CS();
        ProtoManager.Send(msg);
    }

    /// <summary>
    /// Removes the info and buy listeners, plus the refresh listener in case a refresh reply is
    /// still pending, and drops the cached reply and transform.
    /// </summary>
    public void OnHide()
    {
        UIEventListener.Get(leftBtn.gameObject).onClick = null;
        UIEventListener.Get(rightBtn.gameObject).onClick = null;

        ProtoManager.RemoveMsgListener<ackCampShopMainInfo_SC>(OnGetZhenYingStoreInfo);

        ProtoManager.RemoveMsgListener<ackCampShopBuy_SC>(onBuyItemBack);
        ProtoManager.RemoveMsgListener<ackCampShopRefresh_SC>(onFreshBack);

        ackCampShopMainInfo = null;
        transform = null;
    }

    private ProtoMsg.ackCampShopMainInfo_SC ackCampShopMainInfo;
    private int zhangong_lvl;

    /// <summary>
    /// Each info reply rebuilds the filtered item list, the page count and the rank label, then
    /// redraws the page held in currentPage.
    /// </summary>
    private void OnGetZhenYingStoreInfo(BaseEvent evt)
    {
        ProtoEvent protoEvt = evt as ProtoEvent;
        ackCampShopMainInfo = protoEvt.GetData<ProtoMsg.ackCampShopMainInfo_SC>();
        zhangong_lvl = (int)ackCampShopMainInfo.zhangong_lvl;
        // The level filter below removes entries from a copy of this list, so the shared store
        // config keeps every entry for later openings.
        itemsConf = new List<ChildStoreConf>(TotalStoreXML.getTotalStroeXMLInfo()[TotalStoreXML.STORE_TYPE.zhenYing]);

        // Entries whose openLevel is above the actor's level are dropped; the i-- keeps the loop
        // from skipping the entry that moves into slot i after RemoveAt.
        for (int i = 0; i < itemsConf.Count; i++)
        {
            if (itemsConf[i].openLevel > Global.ActorInfo.Level)
            {
                itemsConf.RemoveAt(i);
                i--;
            }
        }
        // Six items per page, rounded up: 13 entries give ceil(13/6) = 3 pages, and 0 entries give
        // 0 pages.
        totalPage = (int)Mathf.Ceil((itemsConf.Count * 1f) / 6f);
        zhanGongLabel.gameObject.SetActive(true);
        zhanGongLabel.text = num2Text(zhangong_lvl);

        showPage(currentPage);
    }

    /// <summary>
    /// The parameter has the same name as the field and hides it inside this method; every caller
    /// passes the field.
    /// </summary>
    private void showPage(int currentPage)
    {
        showTime();

        if (itemsConf != null)
        {
            ClearGrid();
            // Page p covers positions 6p through 6p+5, clamped to the last entry. Example: with 13
            // entries, page 2 covers only position 12.
            int minIndex = 0 + currentPage * 6;
            int maxIndex = Mathf.Min(5 + currentPage * 6, itemsConf.Count - 1);
            for (int i = minIndex; i <= maxIndex; i++)
            {
                // i indexes the filtered list and is also passed to the grid cell. onClickBuy
                // reads it back to find the entry in itemsConf.
                ChildStoreConf childConf = itemsConf[i];
                ItemConf itemConf = SingletonInstance<ConfigManager >.Instance .getItemByID(childConf.itemId);

                // The bought state is looked up by the entry's own index field, not by its
                // position i in the filtered list.
                bool isBought = ackCampShopMainInfo.buy_st[childConf.index];
                // The cell receives the inverse of the bought state as its buyable flag, plus the
                // current camp coins and the entry's rank level.
                GameObject go = QualifyingShopGridPanel.show(TotalStoreXML.STORE_TYPE.zhenYing, itemConf, itemConf.Name, childConf.itemNum, childConf.prize, !isBought, (int)ackCampShopMainInfo.camp_coins, childConf.itemId, i,childConf.zhangong_lvl);
                Grid.AddChild(go.transform);
                go.transform.localScale = Vector3.one;
                UIEventListener.Get(go).onClick = onClickBuy;
            }


            // Arrow states: with one page both arrows are grey and unclickable, the first page
            // allows only right, the last page allows only left, and middle pages allow both.
            // Example with 3 pages: page 0 uses showRight, page 2 uses showLeft, and page 1
            // enables both.
            if (totalPage == 1)
            {
                NguiUtil.SetGrey(leftBtn.gameObject, true);
                leftBtn.GetComponent<BoxCollider>().enabled = false;
                NguiUtil.SetGrey(rightBtn.gameObject, true);
                rightBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else if (currentPage == 0)
            {
                showRight();
            }
            else if (currentPage == totalPage - 1)
            {
                showLeft();
            }
            else
            {
                NguiUtil.SetGrey(leftBtn.gameObject, false);
                leftBtn.GetComponent<BoxCollider>().enabled = true;
                NguiUtil.SetGrey(rightBtn.gameObject, false);
                rightBtn.GetComponent<BoxCollider>().enabled = true;
            }
            showPoint();
        }
    }

    /// <summary>
    /// Hours of 24 or more mean the next day: 26 is shown as the tomorrow text, then 2, then the
    /// hour suffix. Hours below 24 are shown as they are.
    /// </summary>
    private void showTime()
    {
        if (ackCampShopMainInfo.update_hour < 24)
        {
            time.text = ackCampShopMainInfo.update_hour.ToString() + LanguageXml.GetLanguage("点");
        }
        else
        {
            time.text = LanguageXml.GetLanguage("明日") + (ackCampShopMainInfo.update_hour - 24).ToString() + LanguageXml.GetLanguage("点");
        }
    }

    /// <summary>
    /// DestroyImmediate removes the old cells at once, before showPage adds the next page's cells
    /// to the same grid.
    /// </summary>
    private void ClearGrid()
    {
        if (Grid.GetChildList().Count > 0)
        {
            List<Transform> trans = Grid.GetChildList();
            for (int i = 0; i < trans.Count; i++)
            {
                GameObject.DestroyImmediate(trans[i].gameObject);
            }
        }
    }

    private void showLeft()
    {
        NguiUtil.SetGrey(leftBtn.gameObject, false);
        leftBtn.GetComponent<BoxCollider>().enabled = true;
        NguiUtil.SetGrey(rightBtn.gameObject, true);
        rightBtn.GetComponent<BoxCollider>().enabled = false;
    }

    private void showRight()
    {
        NguiUtil.SetGrey(leftBtn.gameObject, true);
        leftBtn.GetComponent<BoxCollider>().enabled = false;
        NguiUtil.SetGrey(rightBtn.gameObject, false);
        rightBtn.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Clones the first dot until there is one per page, keeping any extra dots, and turns on only
    /// the sprite for currentPage. With at most one page, the dot grid is moved far off to the
    /// side.
    /// </summary>
    private void showPoint()
    {
        UIGrid pointGrid = transform.Find("Point").GetComponent<UIGrid>();

        while (pointGrid.GetChildList().Count < totalPage)
        {
            GameObject newPoint = (GameObject)GameObject.Instantiate(pointGrid.GetChild(0).gameObject);
            pointGrid.AddChild(newPoint.transform);
            newPoint.transform.localScale = Vector3.one;
        }
        pointGrid.Reposition();

        for (int i = 0; i < pointGrid.GetChildList().Count; i++)
        {
            if (currentPage != i)
            {
                pointGrid.GetChild(i).GetComponent<UISprite>().enabled = false;
            }
            else
            {
                pointGrid.GetChild(i).GetComponent<UISprite>().enabled = true;
            }
        }

        if (totalPage <= 1)
        {
            pointGrid.transform.localPosition = new Vector3 (10000, -378, 0);
        }
        else
        {
            pointGrid.transform.localPosition = new Vector3(-100, -378, 0);
        }
    }

    /// <summary>
    /// The bounds checks keep currentPage between 0 and totalPage - 1 even if an arrow is clicked
    /// while it is disabled.
    /// </summary>
    private void onClickLeft(GameObject obj)
    {
        if (currentPage > 0)
        {
            currentPage--;
            showPage(currentPage);
        }
    }

    private void onClickRight(GameObject obj)
    {
        if (currentPage < totalPage - 1)
        {
            currentPage++;
            showPage(currentPage);
        }
    }

    /// <summary>
    /// The confirm dialog shows the refresh price from the last info reply; only on confirm does
    /// buyFlush send the request.
    /// </summary>
    private void onClickFresh(GameObject obj)
    {
        Alert.Show(LanguageXml.GetLanguage("是否花费") + ackCampShopMainInfo.refresh_prize + LanguageXml.GetLanguage("阵营币刷新？"), () =>
        {
            buyFlush();
        });
    }

    /// <summary>
    /// The refresh listener is added for each request and removed in onFreshBack when the reply
    /// arrives.
    /// </summary>
    private void buyFlush()
    {
        ProtoManager.AddMsgListener<ackCampShopRefresh_SC>(onFreshBack);

        reqCampShopRefresh_CS msg = new reqCampShopRefresh_CS();
        ProtoManager.Send(msg);
    }

    /// <summary>
    /// Reads back the list position i stored on the cell. An item already bought shows a short pop;
    /// otherwise the buy panel opens with the entry, its position and the tab type.
    /// </summary>
    private void onClickBuy(GameObject obj)
    {
        int index = obj.GetComponent<QualifyingShopGridPanel>().index;
        if (!ackCampShopMainInfo.buy_st[itemsConf[index].index])
        {
            TotalStoreBuyItemInfo data = new TotalStoreBuyItemInfo(itemsConf[index], index, TotalStoreXML.STORE_TYPE.zhenYing);
            ModuleManager.Show(ModuleEnum.UI_TotalStoreBuyPanel, data, false);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此物已经购买了"), 1.5f);
        }
    }

    /// <summary>
    /// res 0 means success and triggers the panel's balance request, so the strip shows the new
    /// amount. Codes 1 to 4 each map to a message, and code 1 is only logged. Other codes show
    /// nothing.
    /// </summary>
    private void onBuyItemBack(BaseEvent evt)
    {
        ProtoEvent protoEvt = evt as ProtoEvent;
        ackCampShopBuy_SC msg;
        msg = protoEvt.GetData<ackCampShopBuy_SC>();

        if (msg.res != 0)
        {
            switch (msg.res)
            {
                case 1:
					Debug.Log(LanguageXml.GetLanguage("配置错误"));
                    break;
                case 2:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战功等级不够"), 1.5f);
                    break;
                case 3:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("阵营币不足"), 1.5f);
                    break;
                case 4:
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经购买"), 1.5f);
                    break;
            }
        }
        else
        {
            stReqMassiveShopRes_CS info = new stReqMassiveShopRes_CS();
            ProtoManager.Send(info);
        }
    }

    /// <summary>
    /// Any nonzero res shows the same not-enough-coins pop. Success asks for balances again, as a
    /// successful buy does.
    /// </summary>
    private void onFreshBack(BaseEvent evt)
    {
        ProtoManager.RemoveMsgListener<ackCampShopRefresh_SC>(onFreshBack);
        ProtoEvent protoEvt = evt as ProtoEvent;
        ackCampShopRefresh_SC msg = protoEvt.GetData<ackCampShopRefresh_SC>();

        if (msg.res != 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("阵营币不足，不能刷新"), 1.5f);
        }
        else
        {
            stReqMassiveShopRes_CS info = new stReqMassiveShopRes_CS();
            ProtoManager.Send(info);
        }
    }

    /// <summary>
    /// Levels 0 to 6 each map to a localized level word; any other value gives an empty word, so
    /// only the prefix is shown. QualityColor then colors the whole text by num.
    /// </summary>
    private string num2Text(int num)
    {
        string str = string.Empty;
        switch (num)
        {
            case 0:
                {
                    str = LanguageXml.GetLanguage("零级");
                }
                break;
            case 1:
                {
                    str = LanguageXml.GetLanguage("一级");
                }
                break;
            case 2:
                {
                    str = LanguageXml.GetLanguage("二级");
                }
                break;
            case 3:
                {
                    str = LanguageXml.GetLanguage("三级");
                }
                break;
            case 4:
                {
                    str = LanguageXml.GetLanguage("四级");
                }
                break;
            case 5:
                {
                    str = LanguageXml.GetLanguage("五级");
                }
                break;
            case 6:
                {
                    str = LanguageXml.GetLanguage("六级");
                }
                break;
            default:
                str = string.Empty ;
                break;

        }
        return QualityColor.GetColorText (LanguageXml.GetLanguage ("战功：") + str, num);
    }
}
#endregion
