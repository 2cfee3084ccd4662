/*
 * Runs a paged shop whose prices are paid in the score currency. Start loads the "toyvilla" XML
 * table into shopxml and then requests the server page state (6615, answered by 6616). The reply
 * is kept in pageInfo, and the view is redrawn on the next frame by flush. A coroutine polls once
 * per second and requests the state again once the clock hour reaches updateHour. Buying a slot
 * (6619/6620) and paying for a refresh (6617/6618) each update pageInfo and redraw. Every request
 * adds its listener just before sending, and its handler removes the listener after one reply.
 * Slots are shown six per page with arrow buttons and dot indicators.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Collections;

public class ExploreShopPanelNew : AppModule
{

    private UILabel time;
    private GameObject btn;
    private UILabel haveUnion;
    private int haveUnions;
    private int needUnions;
    private UILabel labelGold;
    private UILabel labelDiamond;
    private UILabel labelJinbi;
    private GameObject showPanel;
    private UIScrollView view;
    /// <summary>
    /// Keyed by the XML pos attribute. showPage and ClickBuy look entries up by their position in
    /// pageInfo.list, so the pos values must cover 0 to list.Count-1.
    /// </summary>
    private Dictionary<int, shopXML> shopxml = new Dictionary<int, shopXML>();
    private int pageTotal;
    private int pageIndex;
    private UIGrid Grid;
    /// <summary>
    /// Horizontal distance between pages, used by NewVector3.
    /// </summary>
    int jianJu = 1312;

    /// <summary>
    /// Six slot offsets: three columns at x -390, 0 and 390, in two rows at y 232 and -128.
    /// </summary>
    Vector3[] itempos = new Vector3[]{
        new Vector3(-390f, 232f, 0f),
        new Vector3(0f, 232f, 0f),
        new Vector3(390f, 232f, 0f),
        new Vector3(-390f, -128f, 0f),
        new Vector3(0f, -128f, 0f),
        new Vector3(390f, -128f, 0f)
    };
	/// <summary>
	/// Latest server state. In list, 0 marks a slot that can still be bought; score is the shop
	/// currency, and updateHour is the refresh hour.
	/// </summary>
	Cmd_6616 pageInfo;
    private string errInfo;
    private int iconID;
    private bool isScroll;
    private float startT;
    private float endT;
    private float timeT;
    private float haveTime;

	/// <summary>
	/// Caches widget references. haveUnion and labelDiamond both point at the same cost label, so
	/// flush writes that label twice, and the score value wins.
	/// </summary>
	protected override void OnAwake()
	{
        CloseButton.AddCloseButton(transform, Hide);
		haveUnion = transform.Find("Node/top/cost/UILabel_65").gameObject.GetComponent<UILabel>();
        showPanel = transform.Find("Node/Panel").gameObject;
		time = transform.Find("Node/time").gameObject.GetComponent<UILabel>();
		btn = transform.Find("Node/Button").gameObject;
		view = transform.Find("Node/bg/scroll").gameObject.GetComponent<UIScrollView>();
		Grid = view.transform.Find("Grid").GetComponent<UIGrid>();
        labelDiamond = transform.Find("Node/top/cost/UILabel_65").gameObject.GetComponent<UILabel>();
        labelGold = transform.Find("Node/top/yuanbao/UILabel_66").gameObject.GetComponent<UILabel>();
        labelJinbi = transform.Find("Node/top/jinbi/UILabel_65").gameObject.GetComponent<UILabel>();
		pageIndex = 0;

		UIEventListener.Get(btn).onClick = ClickFlush;
		UIEventListener.Get(transform.Find("Node/bg/directorBts/left").gameObject).onClick = ClickLeft;
		UIEventListener.Get(transform.Find("Node/bg/directorBts/right").gameObject).onClick = ClickRight;
        transform.Find("Node/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("山庄宝库");
        transform.Find("Node/fsa").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("下次自动刷新时间:");
        transform.Find("Node/Button/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("立即刷新");
	}

    void Start()
    {
        initXML();
    }

    void applyInfos()
    {
        // The listener is added before the request goes out so the reply is not missed. OnCmd_6616
        // removes it after one reply.
        SocketManager.AddCmdListener(6616u, OnCmd_6616);
        SocketManager.Send(6615u, 0);
    }

    void OnCmd_6616(BaseEvent e)
    {
        ByteArray data = (e as SocketEvent).Data;
        pageInfo = new Cmd_6616(data);
        if (pageInfo != null)
        {
            // The three actions are queued for the next frame. Stopping all coroutines before
            // starting flushPoint leaves one polling loop, provided RunInNextFrame runs queued
            // actions in order.
            Main.RunInNextFrame(flush);
            Main.RunInNextFrame(() => { StopAllCoroutines(); });
            Main.RunInNextFrame(() => { StartCoroutine(flushPoint()); });
        }
        SocketManager.RemoveCmdListener(6616u, OnCmd_6616);
    }

    IEnumerator flushPoint()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            // An updateHour outside 0 to 23 turns polling off. For example, 30 shows as a next-day
            // time in flush and never matches the current hour.
            if (pageInfo.updateHour >= 0 && pageInfo.updateHour < 24)
            {
                // Once the hour is reached, the state is requested again and all coroutines, this
                // one included, are stopped on the next frame. The 6616 reply starts a new loop.
                if (TimeManager.Date.Hour >= pageInfo.updateHour)
                {
                    applyInfos();
                    Main.RunInNextFrame(() => { StopAllCoroutines(); });
                }
            }
        }
    }

	void buyInfo(int pos)
    {
		SocketManager.AddCmdListener(6620u, OnCmd_6620);
		SocketManager.Send(6619u, pos);
	}

	void OnCmd_6620(BaseEvent e)
	{
		ByteArray data = (e as SocketEvent).Data;
		Cmd_6620 cmd = new Cmd_6620(data);
		// On success only score, size and list are copied, so diamond, diamond_refresh and
		// updateHour keep their earlier values.
		if (cmd.res == 0)
        {
            pageInfo.score = cmd.score;
            pageInfo.size = cmd.size;
            pageInfo.list = cmd.list;
            Main.RunInNextFrame(flush);
        }
		else
        {
            // Any non-zero res shows this message.
            errInfo = LanguageXml.GetLanguage("幽灵币不够");
            Main.RunInNextFrame(showErr);
        }
        SocketManager.RemoveCmdListener(6620u, OnCmd_6620);
	}

	void buyFlush()
    {
		SocketManager.AddCmdListener(6618u, OnCmd_6618);
		SocketManager.Send(6617u);
	}

	void OnCmd_6618(BaseEvent e)
	{
		ByteArray data = (e as SocketEvent).Data;
		Cmd_6618 cmd = new Cmd_6618(data);
        if (cmd.res == 0)
        {
            // A refresh reply replaces the whole pageInfo with cmd.info but keeps the updateHour
            // already known on the client.
            int hour = pageInfo.updateHour;
            pageInfo = cmd.info;
            pageInfo.updateHour = hour;
            Main.RunInNextFrame(flush);
        }
        else
        {
            errInfo = LanguageXml.GetLanguage("幽灵币不足");
            Main.RunInNextFrame(showErr);
        }
		SocketManager.RemoveCmdListener(6618u, OnCmd_6618);
	}

    void showErr()
    {
        PopGetItem.ShowSimplePop(errInfo, 1.5f);
    }

	void ClickFlush(GameObject obj)
    {
        // The cost shown comes from diamond_refresh. buyFlush runs only if the player confirms the
        // alert.
        string info = LanguageXml.GetLanguage("是否花费") + pageInfo.diamond_refresh + LanguageXml.GetLanguage("枚幽灵币刷新？");
        Alert.Show(info, () => 
        {
            buyFlush();
        });
	}

    void ClickBuy(GameObject obj)
    {
        // The slot index that showPage passed to QualifyingShopGridPanel.show, counted across all
        // pages.
        int index = obj.GetComponent<QualifyingShopGridPanel>().index;
        if (pageInfo.list[index] == 0)
        {
            // Price is checked on the client against the current score before the detail panel
            // opens. The server still answers the purchase through 6620.
            if (shopxml[index].price > pageInfo.score)
            {
                 PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("幽灵币不足，无法购买"), 1.5f);
            }
            else
            {
                showPanelFun(index);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此物已经购买了"), 1.5f);
        }
        
    }
    private void showPanelFun(int i)
    {
        showPanel.SetActive(true);
        // 读取信息
        shopXML info = shopxml[i];
        int id = info.id;
        int price = info.price;
        // The item attribute has the form "itemID:count". For example, "1001:5" gives item 1001
        // with count 5.
        int itemID = int.Parse(info.item.Split(':')[0]);
        ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.getItemByID(itemID);
        int itemNum = int.Parse(info.item.Split(':')[1]);

        showPanel.transform.Find("bg/name").gameObject.GetComponent<UILabel>().text = itemConf.Name;
        showPanel.transform.Find("bg/des/Label").gameObject.GetComponent<UILabel>().text = itemConf.Desc;
        showPanel.transform.Find("bg/buy/Sprite/Label").gameObject.GetComponent<UILabel>().text = price.ToString();
        showPanel.transform.Find("bg/buy/Label").gameObject.GetComponent<UILabel>().text = itemNum.ToString();
        showPanel.transform.Find("bg/have").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("拥有") + ItemManager.GetItemCnt(itemID) + LanguageXml.GetLanguage("件");
        showPanel.transform.Find("bg/icon").gameObject.GetComponent<UISprite>().spriteName = QualifyingShopGridPanel.bgColor(itemConf.Quality);
        iconID = itemConf.HeroId;
        if (itemID != 0)
        {
            // Hero parts use the icon of their hero's actionResId, and other items use their own
            // icon. OnLoad applies the texture when it arrives.
            if (SingletonInstance<ConfigManager>.Instance.getItemByID(itemID).Type == ItemType.HERO_PART)
            {
                ItemConf iconInfo = SingletonInstance<ConfigManager>.Instance.getItemByID(itemID);
                TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[iconInfo.HeroId].actionResId), OnLoad);
            }
            else
            {
                TextureLoader.Load(AssetUtil.GetItemIconUrl(SingletonInstance<ConfigManager>.Instance.getItemByID(itemID).Icon), OnLoad);
            }
        }
        // Clicking the background closes the detail panel. The buy button carries the slot index
        // in PrefabData so that buyItem knows which slot to send.
        UIEventListener.Get(showPanel.transform.Find("bg").gameObject).onClick = closeItem;
        UIEventListener.Get(showPanel.transform.Find("bg/Button").gameObject).onClick = buyItem;
        GameObject tempBtn = showPanel.transform.Find("bg/Button").gameObject;
        // PrefabData is added only once. After that the same component is reused and its index is
        // overwritten on each open.
        if (tempBtn.GetComponent<PrefabData>() == null)
        {
            tempBtn.AddComponent<PrefabData>();
        }
        tempBtn.GetComponent<PrefabData>().index = i;
    }
    private void buyItem(GameObject obj)
    {
        PrefabData data = obj.GetComponent<PrefabData>();
        // The panel stays open here. A successful reply hides it through flush.
        buyInfo(data.index);
        
    }
    private void closeItem(GameObject obj)
    {
        showPanel.SetActive(false);
    }

    private void OnLoad(Texture2D texture)
    {
        // If the nested icon texture is missing, the loaded texture is dropped.
        UITexture tempT = showPanel.transform.Find("bg/icon/icon").gameObject.GetComponent<UITexture>();
        if (tempT != null)
        {
            tempT.mainTexture = texture;
        }
    }



	void flush()
	{
        showPanel.SetActive(false);
        // Rounds the page count up. For example, 13 entries give 12/6+1 = 3 pages, 6 give 1, and
        // an empty list gives (-1)/6+1 = 1 because integer division truncates toward zero.
        pageTotal = (pageInfo.list.Count - 1) / 6 + 1;
        // Every redraw returns to the first page, so a purchase made on page 2 shows page 1
        // afterwards.
        pageIndex = 0;
        showPage(pageIndex);
        // Hours above 24 are shown with the next-day label at updateHour-24; for example, 30 shows
        // as 6:00. Values up to 24 are shown as today at that hour.
        int a = pageInfo.updateHour - 24;
        if (a < 0)
            a = -a;
		int hour = pageInfo.updateHour <= 24 ? pageInfo.updateHour : a;
        string strday = pageInfo.updateHour <= 24 ? LanguageXml.GetLanguage("今日") : LanguageXml.GetLanguage("明日");
        time.text = strday + hour.ToString() + ":00";
        haveUnion.text = haveUnions.ToString();
        labelGold.text = pageInfo.diamond.ToString();
        labelDiamond.text = pageInfo.score.ToString();
        labelJinbi.text = Global.ActorInfo.Gold.ToString();
        // The refresh button is drawn in full white when haveUnions reaches needUnions. Otherwise
        // its red channel is zeroed.
        if (haveUnions >= needUnions)
        {
            transform.Find("Node/Button").gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            transform.Find("Node/Button").gameObject.GetComponent<UISprite>().color = new Color(0.0f, 1.0f, 1.0f, 1.0f);
        }
	}

    private void initXML()
    {
		// Parses the children of Config/xl_score_shop, reading pos, score and item from each. A
		// duplicate pos makes Dictionary.Add throw, and an empty pos or score attribute makes
		// Convert.ToInt32 throw.
		Main.Instance.StartLoadXml("toyvilla", "Xml", delegate(string txt, string tag){
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(txt);
			XmlNode node = xml.SelectSingleNode("Config");
			XmlElement toy = node["xl_score_shop"];
			foreach (XmlElement xe in toy)
			{
				int id = Convert.ToInt32(xe.GetAttribute("pos"));
				int price = Convert.ToInt32(xe.GetAttribute("score"));
				string item = xe.GetAttribute("item");

				shopXML info = new shopXML(id, item, price);
				shopxml.Add(info.id, info);
			}
			// Page info is requested only after the table is filled, because flush and showPage
			// index into shopxml.
			applyInfos ();
            showPanel.SetActive(false);
		});
    }

    void ClickLeft(GameObject obj)
	{
		// Stops at the first page. Clicks there do nothing.
		if (pageIndex > 0)
		{
			pageIndex--;
            showPage(pageIndex);
		}
	}
	
	void ClickRight(GameObject obj)
	{
		// Stops at the last page. With a single page, pageTotal-1 is 0, so the click never
		// advances.
		if (pageIndex < pageTotal - 1)
		{
			pageIndex++;
            showPage(pageIndex);
		}
	}

	// Update is called once per frame
	void Update()
	{
		   
	}
	
	/// <summary>
	/// Splits an absolute index into a page (index/6) and a slot (index%6). For example, index 8 is
	/// page 1, slot 2, which gives (390+1312, 232, 0) = (1702, 232, 0).
	/// </summary>
	private Vector3 NewVector3(int index)
	{
			int x = index / 6;
			int y = index % 6;
			return new Vector3(itempos[y].x + x * jianJu, itempos[y].y, itempos[y].z);
	}
	
	/// <summary>
	/// Maps a page index onto 0 to 1. For example, page 2 of 5 gives 2/4 = 0.5.
	/// </summary>
	private float barRate(int allPage, int index)
	{
			return index / (float)(allPage - 1);
	}

	private void turnPage(int dir)
	{
	}

	/// <summary>
	/// If the indicator node already has total children, it enables only the current dot and sets
	/// the arrows. Otherwise it clones the first child total-1 times, repositions the grid and
	/// calls itself again, which ends when the node started with one child.
	/// </summary>
	private void setProgress(int total, int current)
	{
			Transform parent = this.transform.Find("Node/bg/directorBts/node");
			if (parent.childCount == total)
			{
					// 修改显示效果
					for (int i = 0; i < parent.childCount; i++)
					{
							parent.GetChild(i).gameObject.GetComponent<UISprite>().enabled = ((current == i ? true : false));
					}
			    // With one page or fewer, the whole arrow group is hidden by scaling it to zero.
			    if (pageTotal <= 1)
			    {
					transform.Find("Node/bg/directorBts").localScale = Vector3.zero;
			    }
				else if (pageTotal > 1)
				{
						// The left arrow reuses the right arrow's art, mirrored by an x scale of
						// -1.
						this.transform.Find("Node/bg/directorBts/left").localScale = new Vector3(-1, 1, 1);
					NguiUtil.SetGrey(this.transform.Find("Node/bg/directorBts/left").gameObject, false);
					this.transform.Find("Node/bg/directorBts/left").GetComponent<BoxCollider>().enabled = true;
					this.transform.Find("Node/bg/directorBts/right").localScale = Vector3.one;
					NguiUtil.SetGrey(this.transform.Find("Node/bg/directorBts/right").gameObject, false);
					this.transform.Find("Node/bg/directorBts/right").GetComponent<BoxCollider>().enabled = true;

					if (pageIndex == 0)
					{
							NguiUtil.SetGrey(this.transform.Find("Node/bg/directorBts/left").gameObject, true);
							this.transform.Find("Node/bg/directorBts/left").GetComponent<BoxCollider>().enabled = false;
					}
					else if (pageIndex == pageTotal - 1)
					{
							NguiUtil.SetGrey(this.transform.Find("Node/bg/directorBts/right").gameObject, true);
							this.transform.Find("Node/bg/directorBts/right").GetComponent<BoxCollider>().enabled = false;
					}
				}
			}
			else
			{
					// 生成对应的数量
					for (int i = 0; i < total - 1; i++)
					{
							GameObject device = UnityEngine.Object.Instantiate(parent.GetChild(0).gameObject) as GameObject;
							device.transform.parent = parent;
							device.transform.localScale = Vector3.one;
							device.transform.localRotation = Quaternion.Euler(0, 0, 0);
							device.transform.localPosition = Vector3.zero;
					}
					parent.gameObject.GetComponent<UIGrid>().Reposition();
					// 调用自身
					setProgress(total, current);
			}
	}

    Vector3 downPos;
	/// <summary>
	/// The press stores the mouse position. The release compares the horizontal travel with a
	/// quarter of the screen width; at a width of 1280 the threshold is 320 pixels, and a drag of
	/// at least 320 pixels to the right gives turnPage(-1).
	/// </summary>
	private void drawShop(GameObject obj, bool shop)
	{
			// With a single page, drags are ignored.
			if (pageTotal <= 1) return;
			if (shop) downPos = Input.mousePosition;// down
			else// up
			{
					Vector3 upPos = Input.mousePosition;
					float changeX = Screen.width / 4f;
					if (upPos.x - downPos.x >= changeX)
					{// 往前翻页
							turnPage(-1);
                            Debug.Log(LanguageXml.GetLanguage("张三"));
					 }
					else if (upPos.x - downPos.x <= -changeX)
					{//往后翻页
							turnPage(1);
                            Debug.Log(LanguageXml.GetLanguage("张00"));
					}
					else
					{
							turnPage(0);
                            Debug.Log(LanguageXml.GetLanguage("书上说"));
					}
			}
	}
	
	/// <summary>
	/// Draws up to six slots, page*6 .. page*6+5, stopping at the last index of pageInfo.list.
	/// Every drawn index must exist in shopxml.
	/// </summary>
	private void showPage(int page)
	{
		
		ClearGrid();
		// Page 1, for example, covers indexes 6 to min(11, list.Count-1).
		int start = 0 + page * 6;
		int end = Math.Min(5 + page * 6, pageInfo.list.Count - 1);
		for (int i = start; i <= end; i++)
		{
			shopXML info = shopxml[i];
			// 读取信息
			int id = info.id;
			int price = info.price;
			int itemID = int.Parse(info.item.Split(':')[0]);
			ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.getItemByID(itemID);
			int itemNum = int.Parse(info.item.Split(':')[1]);
			bool isCanBuy = pageInfo.list[i] == 0;

			GameObject content = QualifyingShopGridPanel.show(TotalStoreXML.STORE_TYPE.shanZhuang, itemConf, itemConf.Name, itemNum, price, isCanBuy, pageInfo.score, itemID, i, -1, -1);
			// Dragging on an item no longer moves the scroll view, so pages change only through
			// the arrows.
			if (content.transform.GetComponent<UIDragScrollView>() != null)
			{
				content.transform.GetComponent<UIDragScrollView>().enabled = false;
			}
			Grid.AddChild(content.transform);
			content.transform.localScale = Vector3.one;

			UIEventListener.Get(content).onClick = ClickBuy;
		}
        // The first page greys the left arrow, and the last page greys the right one. With a
        // single page, index 0 takes the first branch and leaves the right arrow enabled, but
        // ClickRight's bound still blocks it.
        if (pageIndex == 0)
        {
            showRight();
        }
        else if (pageIndex == pageTotal - 1)
        {
            showLeft();
        }
        else
        {
            transform.Find("Node/bg/directorBts/left").localScale = new Vector3(-1, 1, 1);
            NguiUtil.SetGrey(transform.Find("Node/bg/directorBts/left").gameObject, false);
            transform.Find("Node/bg/directorBts/left").GetComponent<BoxCollider>().enabled = true;
            transform.Find("Node/bg/directorBts/right").localScale = Vector3.one;
            NguiUtil.SetGrey(transform.Find("Node/bg/directorBts/right").gameObject, false);
            transform.Find("Node/bg/directorBts/right").GetComponent<BoxCollider>().enabled = true;
        }
        showPoint();
       
	}

    private void showPoint()
    {
		UIGrid point = transform.Find("Node/bg/directorBts/node").GetComponent<UIGrid>();
        // Clones the first dot until there are at least pageTotal dots. Extra dots are never
        // removed, but the loop below disables their sprites.
        while (point.GetChildList().Count < pageTotal)
        {
            GameObject newPoint = UnityEngine.Object.Instantiate(point.GetChild(0).gameObject) as GameObject;
            point.AddChild(newPoint.transform);
            newPoint.transform.localScale = Vector3.one;
        }
            point.Reposition();
		for (int i = 0; i < point.GetChildList().Count; i++)
		{
			if (pageIndex != i)
			{
				point.GetChild(i).GetComponent<UISprite>().enabled = false;
			}
			else
			{
				point.GetChild(i).GetComponent<UISprite>().enabled = true;
			}
		}
    }

    private void ClearGrid()
    {
        // DestroyImmediate removes the child at once, so the count drops and the loop can end. A
        // deferred Destroy would leave the child in place until the end of the frame.
        while (Grid.GetChildList().Count > 0)
        {
            DestroyImmediate(Grid.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Set for the last page: the left arrow is active and the right one is greyed and has its
    /// collider turned off.
    /// </summary>
    private void showLeft()
    {
        this.transform.Find("Node/bg/directorBts/left").localScale = new Vector3(-1, 1, 1);
        NguiUtil.SetGrey(this.transform.Find("Node/bg/directorBts/left").gameObject, false);
        this.transform.Find("Node/bg/directorBts/left").GetComponent<BoxCollider>().enabled = true;
        this.transform.Find("Node/bg/directorBts/right").localScale = Vector3.one;
        NguiUtil.SetGrey(this.transform.Find("Node/bg/directorBts/right").gameObject, true);
        this.transform.Find("Node/bg/directorBts/right").GetComponent<BoxCollider>().enabled = false;

    }

    /// <summary>
    /// Set for the first page: the left arrow is greyed and has its collider turned off, and the
    /// right one is active.
    /// </summary>
    private void showRight()
    {
        this.transform.Find("Node/bg/directorBts/left").localScale = new Vector3(-1, 1, 1);
        NguiUtil.SetGrey(this.transform.Find("Node/bg/directorBts/left").gameObject, true);
        this.transform.Find("Node/bg/directorBts/left").GetComponent<BoxCollider>().enabled = false;
        this.transform.Find("Node/bg/directorBts/right").localScale = Vector3.one;
        NguiUtil.SetGrey(this.transform.Find("Node/bg/directorBts/right").gameObject, false);
        this.transform.Find("Node/bg/directorBts/right").GetComponent<BoxCollider>().enabled = true;
    }
}

/// <summary>
/// One row of the shop table: id comes from pos, price from score, and item holds the raw
/// "itemID:count" text.
/// </summary>
public class shopXML
{
    public int id;
    public int price;
    public string item;
    public shopXML(int _id, string _item, int _price)
    {
        id = _id;
        price = _price;
        item = _item;
    }
}
