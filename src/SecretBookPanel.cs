/*
 * Runs a bag panel with three child pages, kept in step with server replies. SecretBookProxy
 * events update two cached replies, the bag list stAckStoreBook and the installed list
 * stAckInstalledBook. The handlers mostly edit those lists in place and then call refreshBag,
 * which paints one 24-slot page from the sorted bag list. CurrentShowPage and showCurrentPage pick
 * the visible page: the understand page is built in OnAwake, while breakthrough, rewrite and the
 * installed list are loaded lazily by their property getters. Pressing a filled slot spawns a
 * floating copy that UpdateDrag moves each frame, and on release the current page's
 * HitTestScreenPoint decides the result. OnShow registers the listeners before requesting data,
 * and OnHide removes the same set.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class SecretBookPanel : AppModule
{
    /// <summary>
    /// Slots per bag page, used as the page size in refreshBag, in the maxPage arithmetic and for
    /// the slot count in generateBag.
    /// </summary>
    private const int DEFAULT_BAG_CAPACITY = 24;

    /// <summary>
    /// Bag slot that currently shows the selection highlight; onClickBagItem moves the highlight
    /// here, and paging clears it because the same slot object then shows a different book.
    /// </summary>
    public SecretBookGrid lastSelectItem;

    /// <summary>
    /// Installed grid for currentSerialID, looked up again from secretBookUnderstand after every
    /// change to the installed list.
    /// </summary>
    private SecretBookGrid selectInstalledItemInChildPage;

    public SecretBookGrid SelectInstalledItemInChildPage
    {
        get { return selectInstalledItemInChildPage; }
        set { selectInstalledItemInChildPage = value; }
    }

    /// <summary>
    /// The event handlers write this field directly, bypassing the property, so showCurrentPage
    /// does not run; zero means no serial is chosen.
    /// </summary>
    private int currentSerialID;

    private SecretBookBagMode secretBookBagMode;
    /// <summary>
    /// Acts only when the value changes. NORMAL hides the rewrite overlay and clears IsSelect on
    /// every slot, REWRITE shows the overlay and drops the last selection, and REWRITE_SURE only
    /// hides the overlay. Assigning NORMAL while already NORMAL therefore leaves any selection in
    /// place.
    /// </summary>
    public SecretBookBagMode SecretBookBagMode
    {
        get { return secretBookBagMode; }
        set
        {
            if (secretBookBagMode != value)
            {
                secretBookBagMode = value;
                switch (secretBookBagMode)
                {
                    case SecretBookBagMode.NORMAL:
                        rewritePageBg.gameObject.SetActive(false);
                        for (int i = 0; i < bagItemList.Count; i++)
                        {
                            bagItemList[i].IsSelect = false;
                        }
                        break;
                    case SecretBookBagMode.REWRITE:
                        rewritePageBg.gameObject.SetActive(true);
                        if (lastSelectItem != null)
                        {
                            lastSelectItem.IsSelect = false;
                        }
                        break;
                    case SecretBookBagMode.REWRITE_SURE:
                        rewritePageBg.gameObject.SetActive(false);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The enum values double as tab indices: appIsOpen indexes navigateGroup.ItemList with them
    /// and switchTag casts a tab index back to this enum.
    /// </summary>
    private SecretBookShowPage currentShowPage;

    /// <summary>
    /// One slot per bag position on the current page; slot i shows the book at curPage * 24 + i.
    /// </summary>
    private List<SecretBookGrid> bagItemList = new List<SecretBookGrid>();
    /// <summary>
    /// Slots that are currently deactivated; refreshBag rebuilds this list from scratch.
    /// </summary>
    private List<SecretBookGrid> hideBagItemList = new List<SecretBookGrid>();

    /// <summary>
    /// Book ids to keep hidden; unlike the slot list it survives refreshBag, so paging re-hides
    /// them, and only the CurrentShowPage setter clears it.
    /// </summary>
    private List<ulong> hideBagBookIdList = new List<ulong>();

    /// <summary>
    /// On change, reselects the installed grid for the new serial, then calls showCurrentPage. That
    /// call closes the detail module and resets the bag mode.
    /// </summary>
    public int CurrentSerialID
    {
        get
        {
            return currentSerialID;
        }
        set
        {
            if (currentSerialID != value)
            {
                currentSerialID = value;
                SelectInstalledItemInChildPage = secretBookUnderstand.getSerialSecretBookInstalled(currentSerialID);

                showCurrentPage();
            }
        }
    }

    /// <summary>
    /// True between press and release of a filled bag slot; UpdateDrag only works while it is set.
    /// </summary>
    private bool isSecretBookPress = false;
    /// <summary>
    /// Stays true until the mouse leaves the press position; while true the drag copy stays
    /// off-screen at x = 10000.
    /// </summary>
    private bool isClickSecretBook = false;//让button可以点击，当点击时间长的时候强制转化为拖动状态

    /// <summary>
    /// Screen position recorded at press, compared each frame to detect movement.
    /// </summary>
    private Vector3 eventMousePos;

    /// <summary>
    /// Root object of the floating copy, with its own UIPanel; destroying it removes the copy.
    /// </summary>
    private Transform dragSecretBookTransform;
    private SecretBookGrid dragSecretBook;

    /// <summary>
    /// Cached bag reply. Install, uninstall, swap and sell results edit its lists locally rather
    /// than requesting the bag again.
    /// </summary>
    private stAckStoreBook_SC stAckStoreBook;
    private List<bookInfo> bagBooksTempList = new List<bookInfo>();
    /// <summary>
    /// Cached installed reply; switchTag, showCurrentPage and the success handlers read it, so it
    /// must have arrived before those pages are used.
    /// </summary>
    private stAckInstalledBook_SC stAckInstalledBook;

    //page
    private Transform bagPage;
    private UIScrollView scrollView;
    private Transform understandPage;
    private Transform breakthroughPage;
    private Transform rewritePage;
    private Transform installedListPage;

    //参悟界面的当前装备的秘籍面板
    private SecretBookInfoPanel secretBookInfoPanel;
    private GameObject showInfoBtn;

    /// <summary>
    /// Created in OnAwake, unlike the other pages, so it can be used without null checks.
    /// </summary>
    private SecretBookUnderstand secretBookUnderstand;
    private SecretBookBreakthrough breakthrough;
    /// <summary>
    /// Any read of this property loads the page prefab if needed, so code that must not create it
    /// reads the field breakthrough instead. The page's panel depth is one above this panel so it
    /// draws on top.
    /// </summary>
    public SecretBookBreakthrough Breakthrough
    {
        get
        {
            if (breakthrough == null)
            {
                breakthroughPage = Main.Instance.StartLoadGrid("Breakthrough").transform;
                breakthroughPage.parent = this.transform;
                breakthroughPage.localPosition = Vector3.zero;
                breakthroughPage.GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth + 1;

                breakthrough = breakthroughPage.gameObject.AddComponent<SecretBookBreakthrough>();
            }
            return breakthrough;
        }
        set { breakthrough = value; }
    }

    private SecretBookRewrite secretBookRewrite;
    /// <summary>
    /// Same lazy loading as Breakthrough; showCurrentPage reads the field secretBookRewrite when
    /// the page should stay unloaded.
    /// </summary>
    public SecretBookRewrite SecretBookRewrite
    {
        get
        {
            if (secretBookRewrite == null)
            {
                rewritePage = Main.Instance.StartLoadGrid("Rewrite").transform;
                rewritePage.parent = this.transform;
                rewritePage.localPosition = Vector3.zero;
                rewritePage.GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth + 1;

                secretBookRewrite = rewritePage.gameObject.AddComponent<SecretBookRewrite>();
            }
            return secretBookRewrite;
        }
        set { secretBookRewrite = value; }
    }

    private SecretBookInstalledList secretBookInstalledList;//装配列别
    /// <summary>
    /// Lazily loaded like the other pages; the inner scrollView panel sits at depth +2, one above
    /// its own page frame.
    /// </summary>
    public SecretBookInstalledList SecretBookInstalledList
    {
        get
        {
            if (secretBookInstalledList == null)
            {
                installedListPage = Main.Instance.StartLoadGrid("InstallList").transform;
                installedListPage.parent = this.transform;
                installedListPage.localPosition = Vector3.zero;
                installedListPage.GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth + 1;
                installedListPage.Find("scrollView").GetComponent<UIPanel>().depth =
                    transform.GetComponent<UIPanel>().depth + 2;

                secretBookInstalledList = installedListPage.gameObject.AddComponent<SecretBookInstalledList>();
            }
            return secretBookInstalledList;
        }
        set { secretBookInstalledList = value; }
    }
    //组件
    private UIGrid bigGrid;
    private UISprite bagCollision;
    private UISprite rewritePageBg;

    private NavigateGroup navigateGroup;
    /// <summary>
    /// bagPage must be found before initTransform, which resolves everything under it. The info
    /// panel is hidden here and opened only by its button.
    /// </summary>
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        bagPage = transform.Find("bagPage");
        understandPage = transform.Find("understandPage");

        secretBookUnderstand = understandPage.gameObject.AddComponent<SecretBookUnderstand>();

        initTransform();

        transform.Find("bagPage/bg/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("背包");
        transform.Find("understandPage/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("打通经脉将提升全小队属性");
        secretBookInfoPanel = transform.Find("understandPage/InfoPanel").gameObject.AddComponent<SecretBookInfoPanel>();
        secretBookInfoPanel.Hide();
        showInfoBtn = transform.Find("understandPage/InfoBtn").gameObject;
        UIEventListener.Get(showInfoBtn).onClick = onShowInfoPanel;
    }

    private void onShowInfoPanel(GameObject go)
    {
        secretBookInfoPanel.Show();
    }

    /// <summary>
    /// Hooks scroll drag-end for paging and tab selection to switchTag, so tab clicks go through
    /// the same checks as CHANGE_PAGE events.
    /// </summary>
    private void initTransform()
    {
        scrollView = bagPage.Find("scrollView").GetComponent<UIScrollView>();
        scrollView.onDragFinished = onDragFinished;

        bigGrid = bagPage.Find("scrollView/bigGrid").GetComponent<UIGrid>();
        bagCollision = bagPage.Find("bg").GetComponent<UISprite>();

        rewritePageBg = bagPage.Find("bg/rewritePageBg").GetComponent<UISprite>();

        navigateGroup = transform.Find("navigateGroup").GetComponent<NavigateGroup>();
        navigateGroup.OnSelect = switchTag;
    }

    /// <summary>
    /// curPage is zero-based and maxPage is the page count, so valid pages run from 0 to maxPage -
    /// 1.
    /// </summary>
    private int curPage;
    private int maxPage;
    /// <summary>
    /// Pages on the scroll view's resting y: 135 or more moves forward, 35 or less moves back, and
    /// anything between does nothing. With maxPage 3 and curPage 2, a drag to y 140 leaves the page
    /// unchanged.
    /// </summary>
    private void onDragFinished()
    {
        float y = scrollView.transform.localPosition.y;
        if (y >= 135)
        {
            if (curPage < maxPage - 1)
            {
                curPage++;
                if (lastSelectItem != null && lastSelectItem.Info != null)
                {
                    lastSelectItem.IsSelect = false;
                    lastSelectItem = null;
                }
                refreshBag();
            }
        }
        else if (y <= 35)
        {
            if (curPage > 0)
            {
                curPage--;
                if (lastSelectItem != null && lastSelectItem.Info != null)
                {
                    lastSelectItem.IsSelect = false;
                    lastSelectItem = null;
                }
                refreshBag();
            }
        }
    }

    private GuideInfo guideInfo;
    /// <summary>
    /// Builds the 24 slots with click and press listeners; addSecretBook2Bag builds the same kind
    /// of slot on demand when bagItemList is short.
    /// </summary>
    private void generateBag()
    {
        for (int i = 0; i < DEFAULT_BAG_CAPACITY; i++)
        {
            SecretBookGrid secretBookGrid = SecretBookGrid.getSecretBookGrid();
            UIEventListener.Get(secretBookGrid.gameObject).onClick = onClickBagItem;
            UIEventListener.Get(secretBookGrid.gameObject).onPress = onPressBagItem;
            bagItemList.Add(secretBookGrid);
            bigGrid.AddChild(secretBookGrid.transform);
        }
    }

    /// <summary>
    /// Ignored while the panel is hidden. For a filled slot, sends the hide-new request and clears
    /// isnew in the cached bag, so the next refreshBag does not show the badge again. The action
    /// then depends on page and bag mode: rewrite in REWRITE mode toggles the book as material,
    /// rewrite in REWRITE_SURE only shows a locked message, and every other case selects the slot
    /// and opens details. An empty slot in that last case does nothing.
    /// </summary>
    private void onClickBagItem(GameObject obj)
    {
        if (IsHide || obj == null)
        {
            return;
        }
        GuideUtils.UpdateGuideInfo(obj);
        SecretBookGrid clickItem = obj.GetComponent<SecretBookGrid>();

        if (clickItem.Info != null)
        {
            if (clickItem.Info == null) return;
            stReqHideNewBook_CS hideBook = new stReqHideNewBook_CS();
            ulong id = (clickItem.Info as bookInfo).bookid;
            hideBook.bookid = id;
            ProtoManager.Send(hideBook);
            clickItem.IsNew = false;
            if (stAckStoreBook != null)
            {
                for (int i = 0; i < stAckStoreBook.bookinfo.Count; i++)
                {
                    if (stAckStoreBook.bookinfo[i].bookid == id)
                    {
                        stAckStoreBook.bookinfo[i].isnew = false;
                    }
                }
            }
        }

        if (currentShowPage == SecretBookShowPage.REWRITE && secretBookBagMode == global::SecretBookBagMode.REWRITE)
        {
            //重写
            rewritePageAddMaterial(clickItem);
        }
        else if (currentShowPage == SecretBookShowPage.REWRITE && secretBookBagMode == global::SecretBookBagMode.REWRITE_SURE)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("材料添加已锁定"), 1.5f);
        }
        else
        {
            if (clickItem.Info != null)
            {
                if (lastSelectItem != null && lastSelectItem.Info != null && !lastSelectItem.Equals(clickItem))
                {
                    lastSelectItem.IsSelect = false;
                }
                lastSelectItem = clickItem;
                lastSelectItem.IsSelect = true;

                showClickItemInfo(clickItem);
            }
        }
    }

    /// <summary>
    /// RightTagSelect mirrors whether the book sits in the rewrite material list. The tag flips on
    /// add only when addMaterial returns true, so a full list leaves it off and shows a message.
    /// </summary>
    private void rewritePageAddMaterial(SecretBookGrid clickItem)
    {
        if (clickItem.Info != null)
        {
            if (clickItem.RightTagSelect)
            {
                SecretBookRewrite.removeMaterial(clickItem.Info as bookInfo);
                clickItem.RightTagSelect = !clickItem.RightTagSelect;
            }
            else
            {
                if (SecretBookRewrite.addMaterial(clickItem.Info as bookInfo))
                {
                    clickItem.RightTagSelect = !clickItem.RightTagSelect;
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("添加材料已满"), 1.5f);
                }
            }
        }
    }

    /// <summary>
    /// Compare mode is used only on the understand page when a book of the same serial is
    /// installed, with the installed book left and the clicked one right. Otherwise the clicked
    /// book opens alone in IN_BAG mode, placed on the left.
    /// </summary>
    private void showClickItemInfo(SecretBookGrid clickSecretBook)
    {
        if (clickSecretBook.Info is bookInfo)
        {
                 //已经鉴定的秘籍
                SecretBookGrid installedBook = secretBookUnderstand.getSerialSecretBookInstalled(clickSecretBook.SerialID);
                SecretBookDetialModel model = new SecretBookDetialModel();
                if (installedBook != null && currentShowPage == SecretBookShowPage.UNDERSTAND)
                {
                    //比较模式
                    model.openType = SecretBookDetialType.COMPARE;
                    model.leftSecretBookInfo = installedBook.Info as bookInfo;
                    model.rightSecretBookInfo = clickSecretBook.Info as bookInfo;
                }
                else
                {
                    //只有右边
                    model.openType = SecretBookDetialType.IN_BAG;
                    model.leftSecretBookInfo = clickSecretBook.Info as bookInfo;
                }
                ModuleManager.Show(ModuleEnum.UI_SecretBookDetialInfo, model, false, false, true);
        }
        if (clickSecretBook.Info is mjLeafInfo)
        {
        }
    }

    /// <summary>
    /// Empty and leaf slots cannot be dragged. Press removes any earlier copy, records the mouse
    /// position and builds a copy showing the same Info. Release removes the copy and hands the
    /// release point and source slot to the current page's HitTestScreenPoint, which decides
    /// whether the drop landed anywhere.
    /// </summary>
    private void onPressBagItem(GameObject obj, bool state)
    {
        SecretBookGrid secretBookGrid = obj.GetComponent<SecretBookGrid>();
        if (secretBookGrid.Info == null || secretBookGrid.Info is mjLeafInfo)
        {
            //空位置
            //碎片
            return;
        }
        isSecretBookPress = state;
        if (isSecretBookPress)
        {
            destroyDragSecretBook();
            isClickSecretBook = true;
            eventMousePos = Input.mousePosition;
            generateDragSecretBook();
            dragSecretBook.Info = secretBookGrid.Info;
        }
        else
        {
            destroyDragSecretBook();

            //拖到上面的经脉位置了
            switch (currentShowPage)
            {
                //参悟
                case SecretBookShowPage.UNDERSTAND:
                    secretBookUnderstand.HitTestScreenPoint(Input.mousePosition, secretBookGrid);
                    break;
                case SecretBookShowPage.BREAKTHROUGH:
                    Breakthrough.HitTestScreenPoint(Input.mousePosition, secretBookGrid);
                    break;
                case SecretBookShowPage.REWRITE:
                    SecretBookRewrite.HitTestScreenPoint(Input.mousePosition, secretBookGrid);
                    break;
            }

        }
    }

    /// <summary>
    /// The copy gets its own UIPanel 100 depths above this panel so it draws over every child page.
    /// It starts at x = 10000, off-screen, until UpdateDrag moves it, and it is scaled to 0.9.
    /// </summary>
    private void generateDragSecretBook()
    {
        dragSecretBookTransform = new GameObject().transform;
        dragSecretBookTransform.gameObject.layer = LayerMask.NameToLayer("NGUI");
        dragSecretBookTransform.parent = this.transform;
        dragSecretBookTransform.localPosition = Vector3.zero;
        dragSecretBookTransform.localScale = Vector3.one;
        UIPanel dragPanel = dragSecretBookTransform.gameObject.AddComponent<UIPanel>();
        dragPanel.depth = this.transform.GetComponent<UIPanel>().depth + 100;
        dragSecretBook = SecretBookGrid.getSecretBookGrid();
        dragSecretBook.transform.parent = dragSecretBookTransform.transform;
        dragSecretBook.transform.localPosition = new Vector3(10000, 0, 0);
        dragSecretBook.transform.localScale = Vector3.one * 0.9f;
    }

    /// <summary>
    /// Removes exactly the thirteen listeners OnShow adds and stops the per-frame drag update; an
    /// event added in one method must be added to the other too.
    /// </summary>
    protected override void OnHide()
    {
        Main.CancelRunInUpdate(UpdateDrag);

        SingletonInstance<SecretBookProxy>.Instance.RemoveProtoListener();
        SecretBookProxy.RemoveEventListener("BAG_UPDATE", OnBagUpdateBack);
        SecretBookProxy.RemoveEventListener("INSTALLED_UPDATE", OnInstallUpdateBack);
        SecretBookProxy.RemoveEventListener("INSTALL", OnInstallBack);
        SecretBookProxy.RemoveEventListener("UNINSTALL", OnUninstallBack);
        SecretBookProxy.RemoveEventListener("EXCHANGE_SUCC", OnExchangeBack);
        SecretBookProxy.RemoveEventListener("SELL", OnSellBack);
        SecretBookProxy.RemoveEventListener("BREAKTHROUGH_SUCC", OnBreakthroughSuccBack);
        SecretBookProxy.RemoveEventListener("REWRITE_SUCC", OnRewriteBack);
        SecretBookProxy.RemoveEventListener("CHANGE_PAGE", OnChangePageBack);
        SecretBookProxy.RemoveEventListener("HIDE_BAG_ITEM", OnHideBagItemBack);
        SecretBookProxy.RemoveEventListener("SHOW_BAG_ITEM", OnShowBagItemBack);
        SecretBookProxy.RemoveEventListener("BEGIN_INSTALL", OnBeginInstall);
        SecretBookProxy.RemoveEventListener("BEGIN_EXCHANGE", OnBeginExchange);
    }
    /// <summary>
    /// Sets the understand page before any data arrives; that path does not touch
    /// stAckInstalledBook, which only non-understand pages read. Listeners are registered before
    /// the two requests so the replies are caught. The bag is first painted in OnBagUpdateBack.
    /// </summary>
    protected override void OnShow()
    {
        navigateGroup.Labels = string.Concat(new object[] { LanguageXml.GetLanguage("参悟"), "|", LanguageXml.GetLanguage("突破"), "|", LanguageXml.GetLanguage("重写") });
        isStopTracking = isHidePlayerWhenShow = true;
        CurrentShowPage = SecretBookShowPage.UNDERSTAND;
        appIsOpen();

        Main.RunInUpdate(UpdateDrag);

        SingletonInstance<SecretBookProxy>.Instance.AddProtoListener();
        SecretBookProxy.AddEventListener("BAG_UPDATE", OnBagUpdateBack);
        SecretBookProxy.AddEventListener("INSTALLED_UPDATE", OnInstallUpdateBack);
        SecretBookProxy.AddEventListener("INSTALL", OnInstallBack);
        SecretBookProxy.AddEventListener("UNINSTALL", OnUninstallBack);
        SecretBookProxy.AddEventListener("EXCHANGE_SUCC", OnExchangeBack);
        SecretBookProxy.AddEventListener("SELL", OnSellBack);
        SecretBookProxy.AddEventListener("BREAKTHROUGH_SUCC", OnBreakthroughSuccBack);
        SecretBookProxy.AddEventListener("REWRITE_SUCC", OnRewriteBack);
        SecretBookProxy.AddEventListener("CHANGE_PAGE", OnChangePageBack);
        SecretBookProxy.AddEventListener("HIDE_BAG_ITEM", OnHideBagItemBack);
        SecretBookProxy.AddEventListener("SHOW_BAG_ITEM", OnShowBagItemBack);
        SecretBookProxy.AddEventListener("BEGIN_INSTALL", OnBeginInstall);
        SecretBookProxy.AddEventListener("BEGIN_EXCHANGE", OnBeginExchange);

        SingletonInstance<SecretBookProxy>.Instance.RequestSecretBookBag();
        SingletonInstance<SecretBookProxy>.Instance.RequestSecretBookInStalled();
    }

    /// <summary>
    /// Each tab's button is enabled, or greyed, by its open check; switchTag repeats the check for
    /// the breakthrough and rewrite tabs so a click on a disabled tab still gets a message.
    /// </summary>
    private void appIsOpen()
    {
        var items = navigateGroup.ItemList;
        CommonUtil.GetComponent<UIButton>(items[(int)SecretBookShowPage.UNDERSTAND].transform, string.Empty).enabled = AppOpenManager.Contains((int)AppType.MIJI_CANWU);
        NguiUtil.SetGrey(items[(int)SecretBookShowPage.UNDERSTAND].gameObject, !AppOpenManager.Contains((int)AppType.MIJI_CANWU));
        CommonUtil.GetComponent<UIButton>(items[(int)SecretBookShowPage.BREAKTHROUGH].transform, string.Empty).enabled = AppOpenManager.Contains((int)AppType.MIJI_TUPO);
        NguiUtil.SetGrey(items[(int)SecretBookShowPage.BREAKTHROUGH].gameObject, !AppOpenManager.Contains((int)AppType.MIJI_TUPO));
        CommonUtil.GetComponent<UIButton>(items[(int)SecretBookShowPage.REWRITE].transform, string.Empty).enabled = AppOpenManager.Contains((int)AppType.MIJI_CHONGXIE);
        NguiUtil.SetGrey(items[(int)SecretBookShowPage.REWRITE].gameObject, !AppOpenManager.Contains((int)AppType.MIJI_CHONGXIE));
    }

    /// <summary>
    /// Scales the panel from zero to full size over 0.5 seconds.
    /// </summary>
    private void showSmallAndBigEffect()
    {
        transform.localScale = Vector3.zero;
        TweenScale.Begin(gameObject, 0.5f, Vector3.one);
    }

    //背包更新
    private void OnBagUpdateBack(BaseEvent e)
    {
        SecretBookEvent data = (SecretBookEvent)e;
        stAckStoreBook = (stAckStoreBook_SC)data.Data;
        // Page count rounds up, for example 50 books give ceil(50 / 24) = 3 pages.
        maxPage = Mathf.CeilToInt(stAckStoreBook.bookinfo.Count / (float)DEFAULT_BAG_CAPACITY);
        refreshBag();
        secretBookUnderstand.showRedPoint();
    }

    //秘籍更新
    private void OnInstallUpdateBack(BaseEvent e)
    {
        SecretBookEvent data = (SecretBookEvent)e;
        stAckInstalledBook = (stAckInstalledBook_SC)data.Data;
        secretBookUnderstand.refreshInstall(stAckInstalledBook);
        // Defaults the serial to the first installed book's serial, or 0 when none is installed,
        // writing the field so showCurrentPage does not run.
        if (CurrentSerialID == 0)
        {
            currentSerialID = stAckInstalledBook.bookinfo.Count <= 0 ? 0 : SingletonInstance<ConfigManager>.Instance.SecretBookConfDict[(int)stAckInstalledBook.bookinfo[0].baseid].serialID;
            SelectInstalledItemInChildPage = secretBookUnderstand.getSerialSecretBookInstalled(currentSerialID);
        }
    }

    //秘籍装备成功
    private void OnInstallBack(BaseEvent e)
    {
        // The detail module that started the install is closed first.
        ModuleManager.Hide(ModuleEnum.UI_SecretBookDetialInfo);

        SecretBookEvent data = (SecretBookEvent)e;
        bookInfo secretBook = (bookInfo)data.Data;
        secretBook.isnew = false;//远程修改，看不到那个new了
        //刷新背包
        removeSecretBookFromBag(secretBook);
        insertSecretBook2InstalledList(secretBook);

        secretBookUnderstand.installSecretBook(secretBook);
        if (CurrentSerialID == 0)
        {
            currentSerialID = stAckInstalledBook.bookinfo.Count <= 0 ? 0 : SingletonInstance<ConfigManager>.Instance.SecretBookConfDict[(int)stAckInstalledBook.bookinfo[0].baseid].serialID;
            SelectInstalledItemInChildPage = secretBookUnderstand.getSerialSecretBookInstalled(currentSerialID);
        }
        refreshBag();
    }

    //秘籍卸下成功
    private void OnUninstallBack(BaseEvent e)
    {
        ModuleManager.Hide(ModuleEnum.UI_SecretBookDetialInfo);

        SecretBookEvent data = (SecretBookEvent)e;
        bookInfo secretBook = (bookInfo)data.Data;
        secretBook.isnew = false;//远程修改，看不到那个new了
        // Removing from the installed list first means bookinfo[0] below can no longer be the
        // removed book.
        removeSecretBookFromInstalledList(secretBook);
        insertSecretBook2Bag(secretBook);

        // When the removed book's serial was selected, falls back to the first remaining installed
        // serial, or 0 if none is left.
        if (CurrentSerialID == SingletonInstance<ConfigManager>.Instance.SecretBookConfDict[(int)secretBook.baseid].serialID)
        {
            currentSerialID = stAckInstalledBook.bookinfo.Count <= 0 ? 0 : SingletonInstance<ConfigManager>.Instance.SecretBookConfDict[(int)stAckInstalledBook.bookinfo[0].baseid].serialID;
            SelectInstalledItemInChildPage = secretBookUnderstand.getSerialSecretBookInstalled(currentSerialID);
        }
        //设置中间界面

        secretBookUnderstand.unInstallSecretBook(secretBook);
        //设置背包界面
        refreshBag();
    }

    //秘籍交换成功
    private void OnExchangeBack(BaseEvent e)
    {
        ModuleManager.Hide(ModuleEnum.UI_SecretBookDetialInfo);

        SecretBookEvent data = (SecretBookEvent)e;
        stAckSwapBook_SC stSwapBook = (stAckSwapBook_SC)data.Data;
        // The destination book moves from bag to installed and the source book from installed to
        // bag.
        removeSecretBookFromBag(stSwapBook.dstbookinfo);
        insertSecretBook2Bag(stSwapBook.srcbookinfo);

        removeSecretBookFromInstalledList(stSwapBook.srcbookinfo);
        insertSecretBook2InstalledList(stSwapBook.dstbookinfo);
        // Only the outgoing source book's serial can invalidate the selection.
        if (CurrentSerialID == SingletonInstance<ConfigManager>.Instance.SecretBookConfDict[(int)stSwapBook.srcbookinfo.baseid].serialID)
        {
            currentSerialID = stAckInstalledBook.bookinfo.Count <= 0 ? 0 : SingletonInstance<ConfigManager>.Instance.SecretBookConfDict[(int)stAckInstalledBook.bookinfo[0].baseid].serialID;
            SelectInstalledItemInChildPage = secretBookUnderstand.getSerialSecretBookInstalled(currentSerialID);
        }
        secretBookUnderstand.installSecretBook(stSwapBook.dstbookinfo);

        //设置背包界面
        refreshBag();
    }

    /// <summary>
    /// Appends at the end; the book gets its place from the sort in refreshBag. maxPage is
    /// recomputed because the count grew.
    /// </summary>
    private void insertSecretBook2Bag(bookInfo installedBookInfo)
    {
        stAckStoreBook.bookinfo.Add(installedBookInfo);
        maxPage = Mathf.CeilToInt(stAckStoreBook.bookinfo.Count / (float)DEFAULT_BAG_CAPACITY);
    }

    /// <summary>
    /// Removes only the first entry with a matching bookid.
    /// </summary>
    private void removeSecretBookFromBag(bookInfo installBookInfo)
    {
        for (int i = 0; i < stAckStoreBook.bookinfo.Count; i++)
        {
            if (stAckStoreBook.bookinfo[i].bookid == installBookInfo.bookid)
            {
                stAckStoreBook.bookinfo.RemoveAt(i);
                break;
            }
        }
    }

    private void insertSecretBook2InstalledList(bookInfo installBookInfo)
    {
        stAckInstalledBook.bookinfo.Add(installBookInfo);
    }

    private void removeSecretBookFromInstalledList(bookInfo installedBookInfo)
    {
        for (int i = 0; i < stAckInstalledBook.bookinfo.Count; i++)
        {
            if (stAckInstalledBook.bookinfo[i].bookid == installedBookInfo.bookid)
            {
                stAckInstalledBook.bookinfo.RemoveAt(i);
                break;
            }
        }
    }


    //秘籍和碎片卖掉了
    private void OnSellBack(BaseEvent e)
    {
        ModuleManager.Hide(ModuleEnum.UI_SecretBookDetialInfo);

        SecretBookEvent data = (SecretBookEvent)e;
        stAckSellBookLeaf_SC stSellBookLeaf = (stAckSellBookLeaf_SC)data.Data;
        // type picks the list: a whole book is removed by id, while a leaf has its count replaced
        // by the remaining num.
        if (stSellBookLeaf.type == (uint)SellType.TYPE_SELL_BOOKINFO)
        {
            removeSecretBookFromBagByServerID(stSellBookLeaf.itemID);
        }
        if (stSellBookLeaf.type == (uint)SellType.TYPE_SELL_BOOKLEAF)
        {
            refreshSecretBookPartFromBagByID(stSellBookLeaf.itemID, (int)stSellBookLeaf.num);
        }
        refreshBag();
        secretBookUnderstand.showRedPoint();
        // Message shows the gold amount from the reply.
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获取铜币X") + stSellBookLeaf.gold, 1.5f);
    }


    private void removeSecretBookFromBagByServerID(ulong serverID)
    {
        for (int i = 0; i < stAckStoreBook.bookinfo.Count; i++)
        {
            if (stAckStoreBook.bookinfo[i].bookid == serverID)
            {
                stAckStoreBook.bookinfo.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// leftNum is the count left after the sale: above zero it overwrites the entry's num, and zero
    /// or less removes the entry.
    /// </summary>
    private void refreshSecretBookPartFromBagByID(ulong serverID, int leftNum)
    {
        for (int i = 0; i < stAckStoreBook.leafs.Count; i++)
        {
            if (stAckStoreBook.leafs[i].itemid == serverID)
            {
                if (leftNum > 0)
                {
                    stAckStoreBook.leafs[i].num = (uint)leftNum;
                }
                else
                {
                    stAckStoreBook.leafs.RemoveAt(i);
                }
            }
        }
    }


    //突破成功
    private void OnBreakthroughSuccBack(BaseEvent e)
    {
        SecretBookEvent secretBookEvent = (SecretBookEvent)e;
        stAckEnhanceBook_SC stEnhanceBook = (stAckEnhanceBook_SC)secretBookEvent.Data;
        // The cached entry is replaced only after the gain is computed, because the gain reads the
        // old values.
        for (int i = 0; i < stAckInstalledBook.bookinfo.Count; i++)
        {
            if (stEnhanceBook.bookinfo.bookid == stAckInstalledBook.bookinfo[i].bookid)
            {
                // Gain in the first base attribute, for example old 100 and new 115 give +15. The
                // message lists it together with the second attribute's gain; a zero first gain
                // shows only the plain success text.
                uint addAttributeNum = stEnhanceBook.bookinfo.baseAttr[0].att_value - stAckInstalledBook.bookinfo[i].baseAttr[0].att_value;
                if (addAttributeNum != 0)
                {
                    string tips = SecretBookManager.GetAttributeName((SecretBookAttribute)stEnhanceBook.bookinfo.baseAttr[0].att_type) + "+" + addAttributeNum;
                    tips += "," + SecretBookManager.GetAttributeName((SecretBookAttribute)stEnhanceBook.bookinfo.baseAttr[1].att_type) + "+" + (stEnhanceBook.bookinfo.baseAttr[1].att_value - stAckInstalledBook.bookinfo[i].baseAttr[1].att_value);
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("突破成功,") + tips, 1.5f);
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("突破成功"), 1.5f);
                }
                stAckInstalledBook.bookinfo[i] = stEnhanceBook.bookinfo;
                break;
            }
        }
        secretBookUnderstand.refreshInstall(stAckInstalledBook);
        SelectInstalledItemInChildPage = secretBookUnderstand.getSerialSecretBookInstalled(currentSerialID);
        // Refreshes this book's row in the installed list, and Breakthrough.Show redraws the page
        // with the new values.
        SecretBookInstalledList.refreshItem(stEnhanceBook.bookinfo);
        Breakthrough.Show();
    }

    private void OnRewriteBack(BaseEvent e)
    {
        SecretBookEvent secretBookEvent = (SecretBookEvent)e;
        stAckReplaceAttr_SC stReplaceAttr = (stAckReplaceAttr_SC)secretBookEvent.Data;

        // The message depends on ret, but the cached book is replaced from the reply either way
        // before the page is rebuilt.
        if (!stReplaceAttr.ret)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("重写失败"), 1.5f);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("恭喜重写成功"), 1.5f);
        }
        for (int i = 0; i < stAckInstalledBook.bookinfo.Count; i++)
        {
            if (stReplaceAttr.bookinfo.bookid == stAckInstalledBook.bookinfo[i].bookid)
            {
                stAckInstalledBook.bookinfo[i] = stReplaceAttr.bookinfo;
                break;
            }
        }

        secretBookUnderstand.refreshInstall(stAckInstalledBook);
        SelectInstalledItemInChildPage = secretBookUnderstand.getSerialSecretBookInstalled(currentSerialID);
        showCurrentPage();
    }

    private void OnChangePageBack(BaseEvent e)
    {
        SecretBookEvent data = (SecretBookEvent)e;
        // The event carries a tab index, which passes through the same open and installed-book
        // checks as a tab click.
        int index = (int)data.Data;
        switchTag(index);
    }

    private void OnHideBagItemBack(BaseEvent e)
    {
        SecretBookEvent data = (SecretBookEvent)e;
        ulong hideBookID = (ulong)(data.Data);
        hideSecretBookID(hideBookID);
        // Reposition packs the visible slots again after one is deactivated or reactivated.
        bigGrid.Reposition();
    }

    private void OnShowBagItemBack(BaseEvent e)
    {
        SecretBookEvent data = (SecretBookEvent)e;
        ulong showBookID = (ulong)data.Data;
        showSecretBookID(showBookID);
        bigGrid.Reposition();
    }

    private void OnBeginInstall(BaseEvent e)
    {
        SecretBookEvent data = (SecretBookEvent)e;
        bookInfo installBookInfo = data.Data as bookInfo;
        // The breakthrough page takes the book as material and closes details, the understand page
        // asks the server to install it, and the rewrite page ignores the event.
        if (currentShowPage == SecretBookShowPage.BREAKTHROUGH)
        {
            Breakthrough.addMaterial(installBookInfo);
            ModuleManager.Hide(ModuleEnum.UI_SecretBookDetialInfo);
        }
        else if (currentShowPage == SecretBookShowPage.UNDERSTAND)
        {
            SingletonInstance<SecretBookProxy>.Instance.RequestInstall(installBookInfo.bookid);
        }
    }

    private void OnBeginExchange(BaseEvent e)
    {
        if (currentShowPage != SecretBookShowPage.UNDERSTAND)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("非参悟界面"), 1.5f);
            return;
        }
        SecretBookEvent data = (SecretBookEvent)e;
        // Expects two ids, passed in the same order to the swap request.
        List<ulong> idList = (List<ulong>)data.Data;

        //发送交换协议
        SingletonInstance<SecretBookProxy>.Instance.RequestExchangeInstall(idList[0], idList[1]);
    }

    /// <summary>
    /// Searches only the slots on the current page. The id is recorded so refreshBag hides it again
    /// when its page comes back; a book not on this page is neither hidden nor recorded.
    /// </summary>
    private void hideSecretBookID(ulong hideSecretBookID)
    {
        for (int i = 0; i < bagItemList.Count; i++)
        {
            if (bagItemList[i].Info != null)
            {
                if (bagItemList[i].Info is bookInfo)
                {
                    if ((bagItemList[i].Info as bookInfo).bookid == hideSecretBookID)
                    {
                        hideBagItemList.Add(bagItemList[i]);
                        hideBagBookIdList.Add(hideSecretBookID);
                        bagItemList[i].gameObject.SetActive(false);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Searches only hidden slots, reactivates the first match and forgets its id.
    /// </summary>
    private void showSecretBookID(ulong showSecretBookID)
    {
        for (int i = 0; i < hideBagItemList.Count; i++)
        {
            if (hideBagItemList[i].Info != null)
            {
                if (hideBagItemList[i].Info is bookInfo)
                {
                    if ((hideBagItemList[i].Info as bookInfo).bookid == showSecretBookID)
                    {
                        hideBagItemList[i].gameObject.SetActive(true);
                        hideBagItemList.RemoveAt(i);
                        if (hideBagBookIdList.Count > 0)
                        {
                            hideBagBookIdList.Remove(showSecretBookID);
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reactivates every hidden slot but keeps both hidden lists, so the next refreshBag hides
    /// those books again.
    /// </summary>
    public void showHideItems()
    {
        for (int i = 0; i < hideBagItemList.Count; i++)
        {
            hideBagItemList[i].gameObject.SetActive(true);
        }
        bigGrid.Reposition();
    }

    /// <summary>
    /// Sorts the whole cache, then rebuilds the hidden list while painting. With 30 books on page
    /// 1, slots 0 to 5 show books 24 to 29, and slots 6 to 23 get null Info and stay active. The
    /// guide marker is attached once, to the first slot.
    /// </summary>
    public void refreshBag()
    {
        stAckStoreBook.bookinfo.Sort(sortBookInfo);
        hideBagItemList.Clear();
        for (int i = 0; i < DEFAULT_BAG_CAPACITY; i++)
        {
            int index = curPage * DEFAULT_BAG_CAPACITY + i;
            if (index < stAckStoreBook.bookinfo.Count)
            {
                if (hideBagBookIdList.Contains(stAckStoreBook.bookinfo[index].bookid))
                {
                    addSecretBook2Bag(stAckStoreBook.bookinfo[index], i, false);
                }
                else
                {
                    addSecretBook2Bag(stAckStoreBook.bookinfo[index], i, true);
                }
                continue;
            }
            addSecretBook2Bag(null, i, true);
        }
        bigGrid.Reposition();

        if (guideInfo == null)
        {
            guideInfo = GuideUtils.AddGuideInfo(bagItemList[0].gameObject, 51301);
        }
    }

    /// <summary>
    /// Descending by baseid, then level, then bookid, so two entries tie only when all three match.
    /// </summary>
    private int sortBookInfo(bookInfo info1, bookInfo info2)
    {
        if (info1.baseid < info2.baseid)
        {
            return 1;
        }
        if (info1.baseid > info2.baseid)
        {
            return -1;
        }
        if (info1.level < info2.level)
        {
            return 1;
        }
        if (info1.level > info2.level)
        {
            return -1;
        }
        if (info1.bookid < info2.bookid)
        {
            return 1;
        }
        if (info1.bookid > info2.bookid)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The flag is passed straight to SetActive: true shows the slot, false hides it and records it
    /// in hideBagItemList. A slot created because the list is too short gets the book but no
    /// active-state change.
    /// </summary>
    private void addSecretBook2Bag(bookInfo secretBook, int index, bool hide = true)
    {
        if (bagItemList.Count > index)
        {
            bagItemList[index].Info = secretBook;
            bagItemList[index].gameObject.SetActive(hide);
            if (!hide)
            {
                hideBagItemList.Add(bagItemList[index]);
            }
        }
        else
        {
            SecretBookGrid secretBookGrid = SecretBookGrid.getSecretBookGrid();
            UIEventListener.Get(secretBookGrid.gameObject).onClick = onClickBagItem;
            UIEventListener.Get(secretBookGrid.gameObject).onPress = onPressBagItem;
            secretBookGrid.Info = secretBook;
            bagItemList.Add(secretBookGrid);
            bigGrid.AddChild(secretBookGrid.transform);
        }

    }

    private void addSecretBookPart2Bag(mjLeafInfo secretBookPart, int index)
    {
    }

    /// <summary>
    /// Called for a grid dragged out of a child page. Only a drop over the bag background counts:
    /// understand asks the server to uninstall, breakthrough drops the material and rewrite drops
    /// the assist.
    /// </summary>
    public void HitTestScreenPoint(Vector3 mousePos, SecretBookGrid unInstallSecretBook)
    {
        switch (currentShowPage)
        {
            case SecretBookShowPage.UNDERSTAND:
                if (CommonUtil.HitTestScreenPoint(bagCollision.gameObject, mousePos))
                {
                    SingletonInstance<SecretBookProxy>.Instance.RequestUnInstall((unInstallSecretBook.Info as bookInfo).bookid);
                }
                break;
            case SecretBookShowPage.BREAKTHROUGH:
                if (CommonUtil.HitTestScreenPoint(bagCollision.gameObject, mousePos))
                {
                    //下装 
                    Breakthrough.removePosItem(unInstallSecretBook);
                }
                break;
            case SecretBookShowPage.REWRITE:
                if (CommonUtil.HitTestScreenPoint(bagCollision.gameObject, mousePos))
                {
                    //下装 
                    SecretBookRewrite.removeAssist(unInstallSecretBook);
                }
                break;
        }
    }

    /// <summary>
    /// Setting the serial first runs showCurrentPage, which closes the detail module, so opening
    /// details in INSTALL mode must come after it.
    /// </summary>
    public void clickInstallSecretBook(SecretBookGrid clickSecretBook)
    {
        //安装秘籍
        CurrentSerialID = clickSecretBook.SerialID;
        SecretBookDetialModel model = new SecretBookDetialModel();
        model.openType = SecretBookDetialType.INSTALL;
        model.rightSecretBookInfo = clickSecretBook.Info as bookInfo;
        ModuleManager.Show(ModuleEnum.UI_SecretBookDetialInfo, model, false, false, true);
    }

    /// <summary>
    /// Does nothing when hidden or before the bag arrives. Sorts a copy by quality, then level,
    /// both descending, and requests install of the first book whose serial matches. Without a
    /// match it shows a message.
    /// </summary>
    public void autoInstallBook(int serialID)
    {
        if (IsHide)
        {
            return;
        }
        if (stAckStoreBook != null)
        {
            // Sorting a copy leaves the cached bag order alone for refreshBag.
            List<bookInfo> tempList = new List<bookInfo>();
            tempList.AddRange(stAckStoreBook.bookinfo.ToArray());
            tempList.Sort(qualitySort);
            SecretBookConf conf;
            for (int i = 0; i < tempList.Count; i++)
            {
                conf = SingletonInstance<ConfigManager>.Instance.SecretBookConfDict[(int)tempList[i].baseid];
                if (conf.serialID == serialID)
                {
                    SingletonInstance<SecretBookProxy>.Instance.RequestInstall(tempList[i].bookid);
                    return;
                }
            }
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("缺少对应的经脉秘籍"), 1.5f);
        }
    }

    /// <summary>
    /// Higher quality first, then higher level; equal on both gives 0.
    /// </summary>
    private int qualitySort(bookInfo info1, bookInfo info2)
    {
        if (info1.quality > info2.quality)
        {
            return -1;
        }
        if (info1.quality < info2.quality)
        {
            return 1;
        }
        if (info1.level > info2.level)
        {
            return -1;
        }
        if (info1.level < info2.level)
        {
            return 1;
        }
        return 0;
    }

    public SecretBookShowPage CurrentShowPage
    {
        get
        {
            return this.currentShowPage;
        }
        // Runs on every assignment, even the same value; switchTag does the same-page check.
        // Hidden ids survive only a move to the breakthrough page.
        set
        {
            if (value != SecretBookShowPage.BREAKTHROUGH)
            {
                hideBagBookIdList.Clear();
            }
            currentShowPage = value;
            showCurrentPage();
        }
    }

    /// <summary>
    /// The understand page is active only on UNDERSTAND, and the installed list on every other
    /// page. The breakthrough and rewrite pages load through their properties only when their own
    /// page is shown; otherwise the fields are null-checked so nothing loads.
    /// </summary>
    private void showCurrentPage()
    {
        secretBookUnderstand.gameObject.SetActive(currentShowPage == SecretBookShowPage.UNDERSTAND);
        if (currentShowPage == SecretBookShowPage.BREAKTHROUGH)
        {
            Breakthrough.gameObject.SetActive(currentShowPage == SecretBookShowPage.BREAKTHROUGH);
            SecretBookInstalledList.gameObject.SetActive(!(currentShowPage == SecretBookShowPage.UNDERSTAND));
        }
        else
        {
            if (breakthrough != null)
            {
                breakthrough.gameObject.SetActive(currentShowPage == SecretBookShowPage.BREAKTHROUGH);
            }
            if (secretBookInstalledList != null)
            {
                secretBookInstalledList.gameObject.SetActive(!(currentShowPage == SecretBookShowPage.UNDERSTAND));
            }
        }
        if (currentShowPage == SecretBookShowPage.REWRITE)
        {
            SecretBookRewrite.gameObject.SetActive(currentShowPage == SecretBookShowPage.REWRITE);
            SecretBookInstalledList.gameObject.SetActive(!(currentShowPage == SecretBookShowPage.UNDERSTAND));
        }
        else
        {
            if (secretBookRewrite != null)
            {
                secretBookRewrite.gameObject.SetActive(currentShowPage == SecretBookShowPage.REWRITE);
            }
            if (secretBookInstalledList != null)
            {
                secretBookInstalledList.gameObject.SetActive(!(currentShowPage == SecretBookShowPage.UNDERSTAND));
            }
        }

        ModuleManager.Hide(ModuleEnum.UI_SecretBookDetialInfo);
        // Non-understand pages pass the installed cache to the list, so it must already be loaded.
        if (currentShowPage != SecretBookShowPage.UNDERSTAND)
        {
            SecretBookInstalledList.Show(stAckInstalledBook);
        }

        showChildPage();
    }

    /// <summary>
    /// Clears the highlight directly, since the bag-mode setter does nothing when the mode is
    /// already NORMAL, then resets every slot before showing the child page.
    /// </summary>
    private void showChildPage()
    {
        if (lastSelectItem)
        {
            lastSelectItem.IsSelect = false;
        }
        SecretBookBagMode = SecretBookBagMode.NORMAL;
        bagToNormal();
        switch (currentShowPage)
        {
            case SecretBookShowPage.UNDERSTAND:
                break;
            case SecretBookShowPage.BREAKTHROUGH:
                Breakthrough.Show();
                break;
            case SecretBookShowPage.REWRITE:
                SecretBookRewrite.Show();
                break;
        }
    }

    /// <summary>
    /// Clears all material tags and reactivates every slot, but leaves both hidden lists as they
    /// are.
    /// </summary>
    public void bagToNormal()
    {
        for (int i = 0; i < bagItemList.Count; i++)
        {
            bagItemList[i].RightTagSelect = false;
            bagItemList[i].gameObject.SetActive(true);
        }
        bigGrid.Reposition();
    }

    /// <summary>
    /// 获取背包最新一下秘籍
    /// </summary>
    /// <param name="num">多少件</param>
    /// <returns></returns>
    public List<bookInfo> getLastItemList(int num = 3, List<ulong> inList = null)
    {
        if (IsHide)
        {
            return null;
        }
        stAckStoreBook.bookinfo.Sort(sortBookInfo);
        if (stAckStoreBook.bookinfo.Count > 0)
        {
            List<bookInfo> tempList = new List<bookInfo>();
            for (int i = stAckStoreBook.bookinfo.Count - 1; i >= 0; i--)
            {
                if (inList != null)
                {
                    if (inList.Contains(stAckStoreBook.bookinfo[i].bookid))
                    {
                        continue;
                    }
                    tempList.Add(stAckStoreBook.bookinfo[i]);
                }
                else
                {
                    tempList.Add(stAckStoreBook.bookinfo[i]);
                }
                if (tempList.Count > (num - 1))
                {
                    break;
                }
            }
            return tempList;
        }
        return null;
    }

    /// <summary>
    /// True as soon as any bag book's configured serial equals serialID; false when the bag has not
    /// arrived.
    /// </summary>
    public bool isHaveSerialID(int serialID)
    {
        if (stAckStoreBook != null)
        {
            for (int i = 0; i < stAckStoreBook.bookinfo.Count; i++)
            {
                if (SingletonInstance<ConfigManager>.Instance.SecretBookConfDict[(int)stAckStoreBook.bookinfo[i].baseid].serialID == serialID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks run in order: ignored while hidden; a closed breakthrough or rewrite tab gives its
    /// message; reselecting the current tab does nothing; those two tabs also need at least one
    /// installed book, or the selection snaps back to understand. Only then is the page switched.
    /// </summary>
    private void switchTag(int index)
    {
        if (IsHide)
        {
            return;
        }
        switch (index)
        {
            case (int)SecretBookShowPage.BREAKTHROUGH:
                if (!AppOpenManager.Contains((int)AppType.MIJI_TUPO))
                {
                    PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.MIJI_TUPO), 1.5f);
                    return;
                }
                break;
            case (int)SecretBookShowPage.REWRITE:
                if (!AppOpenManager.Contains((int)AppType.MIJI_CHONGXIE))
                {
                    PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.MIJI_CHONGXIE), 1.5f);
                    return;
                }
                break;
        }

        if (index == (int)currentShowPage) return;

        switch (index)
        {
            case (int)SecretBookShowPage.BREAKTHROUGH:
                if (stAckInstalledBook.bookinfo.Count == 0)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有可突破的秘籍，请先参悟"), 1.5f);
                    navigateGroup.SelectIndex = (int)SecretBookShowPage.UNDERSTAND;
                    return;
                }
                break;
            case (int)SecretBookShowPage.REWRITE:
                if (stAckInstalledBook.bookinfo.Count == 0)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有可重写的秘籍，请先参悟"), 1.5f);
                    navigateGroup.SelectIndex = (int)SecretBookShowPage.UNDERSTAND;
                    return;
                }
                break;
        }
        navigateGroup.SelectIndex = index;
        CurrentShowPage = (SecretBookShowPage)index;
    }

    void Start()
    {
    }

    /// <summary>
    /// Runs every frame while shown. Any move away from the press position ends click mode for the
    /// rest of the press, and the copy then follows the mouse.
    /// </summary>
    void UpdateDrag()
    {
        if (isSecretBookPress)
        {
            Vector2 localPos;
            if (Input.mousePosition.x != eventMousePos.x || Input.mousePosition.y != eventMousePos.y)
            {
                isClickSecretBook = false;
            }

            if (!isClickSecretBook)
            {
                localPos = Vector2.zero;
                // Maps the mouse from the screen centre into a 1920 by 1080 space, for example x
                // 960 on a 1280-wide screen gives (960 - 640) * 1.5 = 480.
                localPos.x = (Input.mousePosition.x - Screen.width / 2) * (1920 / (float)Screen.width);
                localPos.y = (Input.mousePosition.y - Screen.height / 2) * (1080 / (float)Screen.height);
                if (dragSecretBook != null)
                {
                    dragSecretBook.transform.localPosition = localPos;
                }
            }

            // Also removes the copy when Fire1 is released, independent of the slot's release
            // callback.
            if (Input.GetButtonUp("Fire1"))
            {
                destroyDragSecretBook();
            }
        }
    }

    /// <summary>
    /// Null checks let it run when no copy exists, as on the first press.
    /// </summary>
    void destroyDragSecretBook()
    {
        if (dragSecretBookTransform != null)
        {
            Destroy(dragSecretBookTransform.gameObject);
        }
        if (dragSecretBook != null)
        {
            Destroy(dragSecretBook);
        }
    }
}
