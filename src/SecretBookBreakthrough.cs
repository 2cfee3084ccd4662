/*
 * Drives the breakthrough view for one selected book, where up to three material books are placed
 * into slots. Every slot change updates a pending enhance request and redraws the gold cost,
 * gained experience, experience bar, previewed level and attribute preview. Show sets up the state
 * the other handlers read: it rebuilds the request through clearAddPos, reads the selected book
 * and its quality's max level, then draws the view. Materials come in by auto-add, by slot clicks,
 * by external addMaterial calls, or by a dragged copy that is hit-tested against the slots on
 * release. Placements hide the book in the bag with HIDE_BAG_ITEM, and removals by click, clear or
 * swap restore it with SHOW_BAG_ITEM.
 */
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

public class SecretBookBreakthrough : MonoBehaviour
{

    /// <summary>
    /// Full pixel width of the experience bar sprites; a bar at this width reads as full, and the
    /// top-level and overflow branches set 434 directly.
    /// </summary>
    private const float jingyanWidth = 434;
    /// <summary>
    /// Highest breakthrough level for the shown book's quality, read in Show; most handlers compare
    /// the book's level against it before accepting materials.
    /// </summary>
    private int maxLevel;

    #region UI组件
    private SecretBookPanel secretBookPanel;

    /// <summary>
    /// Experience thresholds for the current and next level, indexed by quality; samllThanMaxLevel
    /// subtracts one from the other to get the span of the bar.
    /// </summary>
    private SecretBookExpConf currentExpConf;
    private SecretBookExpConf nextExpConf;

    private SecretBookGrid targetSecretBook;
    private Transform BookGrid;

    private UILabel targetName;
    private Transform breakthroughLevel;
    private UILabel currentLevel;
    private UILabel nextLevel;

    private UISprite nextSprite;

    private UISlider jingyanSlider;
    private UISprite expMiddle;
    private UISprite expUp;
    private UILabel expNum;

    private UILabel needCoin;
    private UILabel getExpNum;

    private Transform btnBreakthrough;
    private Transform btnAutoAdd;
    #endregion

    private SecretBookGrid currentShowSecretBook;
    private bookInfo currentShowInfo;

    private List<Transform> baseAttriList = new List<Transform>();

    /// <summary>
    /// Per-quality config also used for maxLevel; setBaseAttriInfo reads the per-level attribute
    /// gain from it.
    /// </summary>
    SecretBookAttributeConf secretBookAttributeConf;

    //突破消耗,产出
    ProtoMsg.stReqEnhanceBook_CS stReqEnhanceBook = new stReqEnhanceBook_CS();

    /// <summary>
    /// Count of materials added through the add paths; addAutoMaterials resets it and removePosItem
    /// keeps it from going below zero.
    /// </summary>
    int addIndex = 0;
    /// <summary>
    /// Level the current materials would reach, written by samllThanMaxLevel and read by
    /// setBaseAttriInfo to scale the attribute preview.
    /// </summary>
    int nextShow = 0;
    //拖拽处理
    private bool isMatSecretBookPress;
    private List<Transform> addPosList = new List<Transform>();
    private List<SecretBookGrid> addPosSecretBookList = new List<SecretBookGrid>();
    Vector3 eventMousePos;
    /// <summary>
    /// Stays true while the pointer has not moved since the press, so a press without movement does
    /// not move the drag copy.
    /// </summary>
    bool isClickSecretBook = false;
    Transform dragSecretBookTransform;
    SecretBookGrid dragSecretBook;

    void Awake()
    {
        // The view expects to be a child of a SecretBookPanel, which supplies the selected book,
        // the bag items and hit testing.
        secretBookPanel = transform.parent.GetComponent<SecretBookPanel>();

        BookGrid = transform.Find("BookGrid");
        targetSecretBook = BookGrid.gameObject.AddComponent<SecretBookGrid>();
        targetName = transform.Find("targetName").GetComponent<UILabel>();
        breakthroughLevel = transform.Find("breakthroughLevel");
        currentLevel = breakthroughLevel.Find("currentLevel").GetComponent<UILabel>();
        nextLevel = breakthroughLevel.Find("nextLevel").GetComponent<UILabel>();
        nextSprite = breakthroughLevel.Find("nextSprite").GetComponent<UISprite>();

        jingyanSlider = transform.Find("jingyanSlider").GetComponent<UISlider>();
        expMiddle = jingyanSlider.transform.Find("expMiddle").GetComponent<UISprite>();
        expUp = jingyanSlider.transform.Find("expUp").GetComponent<UISprite>();
        expNum = jingyanSlider.transform.Find("expNum").GetComponent<UILabel>();

        // Two attribute rows, attri_0 and attri_1; initBaseAttri fills them by index from the
        // book's base attributes.
        for (int i = 0; i < 2; i++)
        {
            baseAttriList.Add(transform.Find("attri_" + i));
        }

        // Three material slots, addPos_0 to addPos_2; each one gets a SecretBookGrid on its
        // BookGrid child that routes clicks and presses to this class, and its "plus" child marks
        // it as empty.
        for (int i = 0; i < 3; i++)
        {
            addPosList.Add(transform.Find("addPos_" + i));
            addPosSecretBookList.Add(addPosList[i].Find("BookGrid").gameObject.AddComponent<SecretBookGrid>());
            UIEventListener.Get(addPosSecretBookList[i].gameObject).onClick = onClickPos;
            UIEventListener.Get(addPosSecretBookList[i].gameObject).onPress = onPressPos;
        }

        needCoin = transform.Find("needCoin").GetComponent<UILabel>();
        getExpNum = transform.Find("getExpNum").GetComponent<UILabel>();

        btnBreakthrough = transform.Find("btnBreakthrough");
        btnAutoAdd = transform.Find("btnAutoAdd");

        UIEventListener.Get(btnBreakthrough.gameObject).onClick = onClickBreakthrough;
        UIEventListener.Get(btnAutoAdd.gameObject).onClick = onClickAutoAdd;

        transform.Find("bg/title/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("突破");
        transform.Find("breakthroughLevel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("等级：");
        transform.Find("jingyanSlider/name").GetComponent<UILabel>().text = LanguageXml.GetLanguage("经验：");
        transform.Find("needCoin/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("消耗：");
        transform.Find("getExpNum/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("获得经验：");
        transform.Find("btnBreakthrough/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("突破");
        transform.Find("btnAutoAdd/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("自动添加");
    }

    void onClickBreakthrough(GameObject obj)
    {
        // At the top level nothing is sent, even when materials are present.
        if (maxLevel == currentShowInfo.level)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已突破至顶级"), 1.5f);
            return;
        }

        // The request is sent only when it carries material ids or leafs; otherwise a prompt asks
        // for materials.
        if (stReqEnhanceBook.mjids.Count > 0 || stReqEnhanceBook.leafs.Count > 0)
        {
            SecretBookProxy.Instance.RequsetBreakthrough(stReqEnhanceBook);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请添加突破材料"), 1.5f);
        }
    }

    void onClickAutoAdd(GameObject obj)
    {
        if (currentShowInfo.level < maxLevel)
        {
            // Asks the panel for candidates with a count of 3 and no excluded ids; the old slot
            // contents are returned to the bag only when candidates exist, so a failed auto-add
            // leaves the slots as they were.
            List<bookInfo> addMaterialList = secretBookPanel.getLastItemList(3, null);
            if (addMaterialList != null && addMaterialList.Count > 0)
            {
                clearMaterials();
                addAutoMaterials(addMaterialList);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前没有可以添加的秘籍"), 1.5f);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("突破等级已满"), 1.5f);
        }
    }

    private void clearMaterials()
    {
        // Returns every filled slot to the bag: removes its id from the request, shows it in the
        // bag again and turns the "plus" marker back on. Empty slots are skipped.
        for (int i = 0; i < addPosSecretBookList.Count; i++)
        {
            if (addPosSecretBookList[i].Info != null)
            {
                stReqEnhanceBook.mjids.Remove(((bookInfo)addPosSecretBookList[i].Info).bookid);
                SecretBookProxy.DispatchEvent(new SecretBookEvent("SHOW_BAG_ITEM", ((bookInfo)addPosSecretBookList[i].Info).bookid));

                addPosSecretBookList[i].Info = null;
                addPosSecretBookList[i].transform.parent.Find("plus").gameObject.SetActive(true);
            }
        }
    }

    private void addAutoMaterials(List<bookInfo> addMaterialList)
    {
        // Slots are filled from index 0 in list order, so the list is expected to fit the three
        // slots; clearMaterials runs first, so every slot is empty here.
        addIndex = 0;

        for (int i = 0; i < addMaterialList.Count; i++)
        {
            addPosSecretBookList[i].Info = addMaterialList[i];

            addPosList[i].Find("plus").gameObject.SetActive(false);
            SecretBookProxy.DispatchEvent(new SecretBookEvent("HIDE_BAG_ITEM", addMaterialList[i].bookid));

            stReqEnhanceBook.mjids.Add(addMaterialList[i].bookid);
            addIndex++;
        }
        // Recomputes the cost and previews once all materials are placed.
        showGoldAndExp();

    }

    void onClickPos(GameObject obj)
    {
        SecretBookGrid target = obj.GetComponent<SecretBookGrid>();
        //移除到背包
        if (target.Info != null)
        {
            removePosItem(target);
        }
        //补到秘籍栏
        else
        {
            autoAddMaterial(target);
        }
    }

    private void autoAddMaterial(SecretBookGrid secretBookGrid)
    {
        if (currentShowInfo.level < maxLevel)
        {
            // Passes the ids already in the request so that books already placed are not offered
            // again.
            List<bookInfo> canAddList = secretBookPanel.getLastItemList(1, stReqEnhanceBook.mjids);
            if (canAddList != null && canAddList.Count > 0)
            {
                // Each returned book is written into the clicked slot and its id is added to the
                // request.
                for (int i = 0; i < canAddList.Count; i++)
                {
                    secretBookGrid.Info = canAddList[i];
                    secretBookGrid.transform.parent.Find("plus").gameObject.SetActive(false);
                    SecretBookProxy.DispatchEvent(new SecretBookEvent("HIDE_BAG_ITEM", canAddList[i].bookid));

                    stReqEnhanceBook.mjids.Add(canAddList[i].bookid);

                    addIndex++;
                }
                showGoldAndExp();
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前没有可以添加的秘籍"), 1.5f);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("突破等级已满"), 1.5f);
        }
    }
    public void addMaterial(bookInfo secretBookInfo)
    {
        // Refused at or above the top level.
        if (currentShowInfo.level >= maxLevel)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("突破等级已满"), 1.5f);
            return;
        }

        // The request already holds three or more ids, which matches the three slots.
        if (stReqEnhanceBook.mjids.Count > 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("添加材料已满"), 1.5f);
            return;
        }

        // Uses the first empty slot in slot order; if none is empty nothing is placed, but the
        // display is still refreshed.
        for (int i = 0; i < addPosSecretBookList.Count; i++)
        {
            if (addPosSecretBookList[i].Info == null)
            {
                addPosSecretBookList[i].Info = secretBookInfo;
                addPosSecretBookList[i].transform.parent.Find("plus").gameObject.SetActive(false);
                SecretBookProxy.DispatchEvent(new SecretBookEvent("HIDE_BAG_ITEM", secretBookInfo.bookid));

                stReqEnhanceBook.mjids.Add(secretBookInfo.bookid);

                addIndex++;
                break;
            }
        }
        showGoldAndExp();
    }

    public void removePosItem(SecretBookGrid secretBookGrid)
    {
        // Expects a filled slot, since Info is cast to bookInfo to get the id.
        stReqEnhanceBook.mjids.Remove(((bookInfo)secretBookGrid.Info).bookid);
        SecretBookProxy.DispatchEvent(new SecretBookEvent("SHOW_BAG_ITEM", ((bookInfo)secretBookGrid.Info).bookid));

        secretBookGrid.Info = null;
        secretBookGrid.transform.parent.Find("plus").gameObject.SetActive(true);
        if (addIndex > 0)
        {
            addIndex -= 1;
        }
        showGoldAndExp();
    }

    #region 拖拽与点击处理
    void onPressPos(GameObject obj, bool state)
    {
        SecretBookGrid target = obj.GetComponent<SecretBookGrid>();
        //只有点击啦已经安装了道具
        if (target.Info == null || target.Info is mjLeafInfo)
        {
            return;
        }
        isMatSecretBookPress = state;

        if (isMatSecretBookPress)
        {
            // Any leftover drag copy from an earlier press is removed before a new one is created,
            // so at most one exists.
            destroyDragSecretBook();
            isClickSecretBook = true;
            // Press position kept so Update can tell a still press from a drag.
            eventMousePos = Input.mousePosition;

            generateDragSecretBook();

            dragSecretBook.Info = target.Info;
        }
        else
        {
            // On release the copy is removed and the panel hit-tests the release point with the
            // pressed slot as the source.
            destroyDragSecretBook();

            Vector3 mousePos = Input.mousePosition;

            //查询不成功的话啥都不做，如果成功的话，通知panel发出请求
            secretBookPanel.HitTestScreenPoint(mousePos, target);
        }
    }

    void generateDragSecretBook()
    {
        // The drag copy lives in its own container under the panel's parent on the NGUI layer.
        dragSecretBookTransform = new GameObject().transform;
        dragSecretBookTransform.gameObject.layer = LayerMask.NameToLayer("NGUI");
        dragSecretBookTransform.parent = transform.parent;
        dragSecretBookTransform.localPosition = Vector3.zero;
        dragSecretBookTransform.localScale = Vector3.one;

        UIPanel dragSecretBookPanel = dragSecretBookTransform.gameObject.AddComponent<UIPanel>();
        // Its own UIPanel sits 100 depth levels above the parent panel, so the copy draws over the
        // view.
        dragSecretBookPanel.depth = transform.parent.GetComponent<UIPanel>().depth + 100;

        dragSecretBook = SecretBookGrid.getSecretBookGrid();
        dragSecretBook.transform.parent = dragSecretBookTransform.transform;
        // Starts at x 10000 until Update places it at the pointer; it is drawn at 0.9 scale.
        dragSecretBook.transform.localPosition = new Vector3(10000, 0, 0);
        dragSecretBook.transform.localScale = Vector3.one * .9f;
    }
    #endregion

    public void Hide()
    {
        // Show must run before the request is used again; clearAddPos gives it a new request.
        stReqEnhanceBook = null;
    }

    public void Show()
    {
        // Clearing first gives a new request, so bookid below is set on the request that will be
        // sent.
        clearAddPos();

        // Needs a selected installed book from the panel; otherwise only a debug message is logged
        // and the previous state stays.
        if (secretBookPanel.CurrentSerialID > 0 && secretBookPanel.SelectInstalledItemInChildPage != null)
        {
            currentShowSecretBook = secretBookPanel.SelectInstalledItemInChildPage;
            currentShowInfo = (bookInfo)currentShowSecretBook.Info;

            // maxLevel and secretBookAttributeConf both come from the same quality entry.
            maxLevel = ConfigManager.Instance.SecretBookAttributeConfDict[(int)currentShowInfo.quality].maxlevel;
            stReqEnhanceBook.bookid = currentShowInfo.bookid;

            secretBookAttributeConf = ConfigManager.Instance.SecretBookAttributeConfDict[(int)currentShowInfo.quality];

            initShow();
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("没有选中"));
        }
    }

    void clearAddPos()
    {
        // A new request drops all material ids; slots are emptied without SHOW_BAG_ITEM events,
        // and the panel's showHideItems handles the bag.
        stReqEnhanceBook = new stReqEnhanceBook_CS();

        for (int i = 0; i < addPosList.Count; i++)
        {
            addPosSecretBookList[i].Info = null;
            addPosList[i].Find("plus").gameObject.SetActive(true);
        }
        secretBookPanel.showHideItems();
    }

    void initShow()
    {
        targetSecretBook.Info = currentShowInfo;
        // The target grid shows the selected book with Level set to 0.
        targetSecretBook.Level = 0;
        targetName.text = QualityColor.GetColorText(currentShowSecretBook.Conf.name, targetSecretBook.Conf.quality);
        currentLevel.text = "Lv" + currentShowInfo.level;
        // At the top level, nextExpConf is not looked up, since level + 1 has no entry to read;
        // samllThanMaxLevel, which uses it, runs only below the top level.
        if (currentShowInfo.level >= maxLevel)
        {
            nextLevel.text = "Lv" + maxLevel + LanguageXml.GetLanguage("（顶级）");
            nextLevel.gameObject.SetActive(true);
        }
        else
        {
            nextExpConf = ConfigManager.Instance.SecretBookExpConfDict[(int)currentShowInfo.level + 1];
            nextLevel.text = "Lv" + (currentShowInfo.level + 1);
        }
        // Threshold of the current level, the base that the experience bar measures from.
        currentExpConf = ConfigManager.Instance.SecretBookExpConfDict[(int)currentShowInfo.level];

        initBtns();
        showGoldAndExp();
    }

    private void initBtns()
    {
        // Breakthrough is active when materials are present or the book is at the top level, where
        // a click shows the top-level prompt. showGoldAndExp, called right after, sets this
        // button's grey state again through goldIsEnough.
        if (stReqEnhanceBook.mjids.Count > 0 || stReqEnhanceBook.leafs.Count > 0 || currentShowInfo.level >= maxLevel)
        {
            NguiUtil.SetGrey(btnBreakthrough.gameObject, false);
        }
        else
        {
            NguiUtil.SetGrey(btnBreakthrough.gameObject, true);
        }

        // Auto-add is greyed only when the panel returns null for the same query onClickAutoAdd
        // uses.
        if(secretBookPanel.getLastItemList(3,null)==null)
        {
            NguiUtil.SetGrey(btnAutoAdd.gameObject, true);
        }
        else
        {
            NguiUtil.SetGrey(btnAutoAdd.gameObject, false);
        }
    }

    void initBaseAttri()
    {
        // One attribute row per base attribute, by index into the two rows found in Awake.
        for (int i = 0; i < currentShowInfo.baseAttr.Count; i++)
        {
            setBaseAttriInfo(baseAttriList[i], currentShowInfo.baseAttr[i]);
        }
    }

    void setBaseAttriInfo(Transform baseAttriTran, ProtoMsg.bookAttr baseAttri)
    {
        int increaseBaseAttri = currentShowSecretBook.Conf.SecretBookAttr[(SecretBookAttribute)(int)baseAttri.att_type];
        baseAttriTran.GetComponent<UILabel>().text = SecretBookManager.GetAttributeName((SecretBookAttribute)baseAttri.att_type);
        baseAttriTran.Find("nowNum").GetComponent<UILabel>().text = baseAttri.att_value.ToString();

        // At the top level only the current value is shown.
        if (currentShowInfo.level == maxLevel)
        {
            baseAttriTran.Find("nextNum").gameObject.SetActive(false);
        }
        else
        {
            baseAttriTran.Find("nextNum").gameObject.SetActive(true);
            // Preview = current value + per-level gain × (nextShow − level). Example: value 50,
            // gain 5, level 3, nextShow 5 gives 50 + 5 × 2 = 60.
            baseAttriTran.Find("nextNum").GetComponent<UILabel>().text = (baseAttri.att_value + secretBookAttributeConf.SecretBookBaseAttribute[(SecretBookAttribute)baseAttri.att_type] * (nextShow - currentShowInfo.level)).ToString();
        }
    }

    public void HitTestScreenPoint(Vector3 mousePos, SecretBookGrid installSecretBook)
    {
        // Only the first slot under the point is used; the loop stops there whether or not
        // anything is placed.
        for (int i = 0; i < addPosSecretBookList.Count; i++)
        {
            if (CommonUtil.HitTestScreenPoint(addPosSecretBookList[i].gameObject, mousePos))
            {
                //有经验书
                if (addPosSecretBookList[i].Info != null)
                {
                    // Swap: the old book returns to the bag and its id leaves the request, then
                    // the dragged book takes its place and is hidden in the bag. The level is not
                    // checked, because the slot count does not change.
                    SecretBookProxy.DispatchEvent(new SecretBookEvent("SHOW_BAG_ITEM", ((bookInfo)addPosSecretBookList[i].Info).bookid));
                    stReqEnhanceBook.mjids.Remove(((bookInfo)addPosSecretBookList[i].Info).bookid);
                    addPosSecretBookList[i].Info = installSecretBook.Info;
                    stReqEnhanceBook.mjids.Add(((bookInfo)installSecretBook.Info).bookid);
                    SecretBookProxy.DispatchEvent(new SecretBookEvent("HIDE_BAG_ITEM", ((bookInfo)installSecretBook.Info).bookid));
                    showGoldAndExp();
                }
                //没有经验书，等级小于顶级
                else if (currentShowInfo.level < maxLevel)
                {
                    // An empty slot accepts the book only below the top level.
                    addPosSecretBookList[i].Info = installSecretBook.Info;
                    addPosList[i].Find("plus").gameObject.SetActive(false);
                    SecretBookProxy.DispatchEvent(new SecretBookEvent("HIDE_BAG_ITEM", ((bookInfo)installSecretBook.Info).bookid));

                    stReqEnhanceBook.mjids.Add(((bookInfo)installSecretBook.Info).bookid);

                    showGoldAndExp();
                }
                //等级满级
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("突破等级已满"), 1.5f);
                }
                break;
            }
        }
    }

    void showGoldAndExp()
    {
        int needGold = 0;
        int getExp = 0;
        expNum.text = string.Empty;
        // Cost and gain come from filled slots only: gold is summed from each slot's config and
        // experience from each book's exp.
        for (int i = 0; i < addPosSecretBookList.Count; i++)
        {
            //材料有经验值
            if (addPosSecretBookList[i].Info != null)
            {
                needGold += addPosSecretBookList[i].Conf.cost_gold;
                getExp += (int)((bookInfo)addPosSecretBookList[i].Info).exp;
            }
        }

        // Below the top level the bar, level preview and nextShow are updated first, because
        // initBaseAttri reads nextShow.
        if (currentShowInfo.level < maxLevel)
        {
            samllThanMaxLevel(getExp);
        }
        else
        {
            currentLevel.text = "Lv" + currentShowInfo.level + LanguageXml.GetLanguage("（顶级）");
            // At the top level the current-experience bar is drawn full and the next-level arrow
            // and label are hidden.
            expUp.width = 434;
            nextSprite.gameObject.SetActive(false);
            nextLevel.gameObject.SetActive(false);
        }
        initBaseAttri();
        // Also sets the breakthrough button's grey state, overriding initBtns.
        goldIsEnough(needGold);

        getExpNum.text = getExp.ToString();
    }

    void samllThanMaxLevel(int getExp)
    {
        // Bar span is the distance between this level's threshold and the next level's threshold
        // for the book's quality; currentExp is the book's experience above this level's
        // threshold.
        float expCount = nextExpConf.SecretBookQualityExp[(int)currentShowInfo.quality] - currentExpConf.SecretBookQualityExp[(int)currentShowInfo.quality];
        int currentExp = (int)(currentShowInfo.exp - currentExpConf.SecretBookQualityExp[(int)currentShowInfo.quality]);
        if (currentExp == 0)
        {
            expUp.width = 0;
        }
        else
        {
            // Example: thresholds 1000 and 1500 give a span of 500; with book exp 1200, currentExp
            // is 200 and the width is 200 / 500 × 434 = 173 after truncation.
            expUp.width = (int)((currentExp / expCount) * jingyanWidth);
        }

        // Continuing the example, 200 gained experience gives 400, so expMiddle is 400 / 500 × 434
        // = 347 and the label reads "400/500"; a result over 500 draws expMiddle at the full 434.
        int showNewExp = currentExp + getExp;

        if (showNewExp > nextExpConf.SecretBookQualityExp[(int)currentShowInfo.quality] - currentExpConf.SecretBookQualityExp[(int)currentShowInfo.quality])
        {
            expMiddle.width = 434;
        }
        else
        {
            expMiddle.width = (int)((showNewExp / expCount) * jingyanWidth);
        }
        expNum.text = showNewExp + "/" + expCount;

        // Previewed level from total experience; setBaseAttriInfo uses it later in the same
        // refresh.
        nextShow = getShowLevel(getExp);

        if (nextShow >= maxLevel)
        {
            nextLevel.text = "Lv" + maxLevel + LanguageXml.GetLanguage("（顶级）");
        }
        else
        {
            nextLevel.text = "Lv" + nextShow;
        }

        nextLevel.gameObject.SetActive(true);

        // When one level remains or the preview reaches the top, the label shows the top level
        // with the arrow visible.
        if (((maxLevel - currentShowInfo.level) == 1) || maxLevel == nextShow)
        {
            currentLevel.text = "Lv" + currentShowInfo.level;
            nextSprite.gameObject.SetActive(true);
            nextLevel.text = "Lv" + maxLevel + LanguageXml.GetLanguage("（顶级）");
            nextLevel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Finds the level the materials would reach. It starts from the book's current experience plus
    /// the gained experience, then steps up while that total is above the threshold of the level
    /// after nextLevel. Example: current level 3, the book holds 100 and getExp is 260, so the
    /// total is 360. If the level 5 threshold is 350, the loop advances from 4 to 5 and stops at
    /// the first threshold not passed.
    /// </summary>
    int getShowLevel(int getExp)
    {
        int currentExp = (int)currentShowInfo.exp + getExp;
        int nextLevel = (int)currentShowInfo.level + 1;
        while (nextLevel < maxLevel)
        {
            // Compares the book's total experience, not the part above the current level, with the
            // absolute threshold; strict > means a total equal to a threshold does not advance.
            // With no gain the result is still level + 1, and it does not pass maxLevel when level
            // + 1 ≤ maxLevel.
            if (currentExp > ConfigManager.Instance.SecretBookExpConfDict[nextLevel + 1].SecretBookQualityExp[(int)currentShowInfo.quality])
            {
                nextLevel++;
            }
            else
            {
                break;
            }
        }

        return nextLevel;
    }

    void goldIsEnough(int gold)
    {
        // Insufficient gold shows the cost in red using NGUI colour markup and greys the button.
        if (Global.ActorInfo.Gold < gold)
        {
            needCoin.text = "[FF0000]" + gold + "[-]";
            NguiUtil.SetGrey(btnBreakthrough.gameObject, true);
        }
        else
        {
            // With enough gold the button is greyed only when the cost is 0, which happens when no
            // slot is filled.
            NguiUtil.SetGrey(btnBreakthrough.gameObject, gold == 0);
            needCoin.text = gold.ToString();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isMatSecretBookPress)
        {
            // Any movement from the press position turns the press into a drag for the rest of the
            // hold.
            if (Input.mousePosition.x != eventMousePos.x || Input.mousePosition.y != eventMousePos.y)
            {
                isClickSecretBook = false;
            }

            if (!isClickSecretBook)
            {
                Vector2 mousePos = Vector2.zero;
                // Maps the pointer to an offset from screen centre scaled to a 1920×1080 space.
                // Example: on a 1280×720 screen, a pointer at (960, 540) gives (320 × 1.5, 180 ×
                // 1.5) = (480, 270).
                mousePos.x = (Input.mousePosition.x - Screen.width / 2) * (1920f / Screen.width);
                mousePos.y = (Input.mousePosition.y - Screen.height / 2) * (1080f / Screen.height);
                if (dragSecretBook != null)
                {
                    dragSecretBook.transform.localPosition = mousePos;
                }
            }

            // A Fire1 release also removes the copy, along with the release handled in onPressPos.
            if (Input.GetButtonUp("Fire1"))
            {
                destroyDragSecretBook();
            }
        }
    }

    void destroyDragSecretBook()
    {
        if (dragSecretBookTransform != null)
        {
            // Removing the container also removes the drag grid under it; the fields keep their
            // references, and the null checks rely on Unity treating destroyed objects as null.
            Destroy(dragSecretBookTransform.gameObject);
        }

        if (dragSecretBook != null)
        {
            Destroy(dragSecretBook);
        }
    }
}
