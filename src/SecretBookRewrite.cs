/*
 * Runs a secret book rewrite page: one extra attribute on the selected (main) book is replaced by
 * an attribute from a second (assist) book, and up to six material books raise the success rate.
 * Show takes the selected book from the parent SecretBookPanel, resets the page and fills the main
 * rows. The assist book is set when a dragged book is dropped on its grid through
 * HitTestScreenPoint, and other code adds or removes materials through addMaterial and
 * removeMaterial. Clicks on attribute rows pick one attribute per book, refusing picks that would
 * leave two attributes of the same type. onClickRewrite checks these picks and sends the shared
 * stReqReplaceAttr request through SecretBookProxy.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class SecretBookRewrite : MonoBehaviour
{
    /// <summary>
    /// Starting success percentage before any material is added; clearPage resets to it and
    /// showSuccAndMaterial adds material rates on top of it.
    /// </summary>
    private const int baseSuccRate = 10;

    private int currentSuccRate = baseSuccRate;

    private SecretBookPanel secretBookPanel;

    private SecretBookGrid currentShowSecretBook;

    /// <summary>
    /// Info of the main book; it is set only in Show and read by every duplicate check.
    /// </summary>
    private bookInfo currentShowInfo;

    /// <summary>
    /// Null means no assist book; the click handlers and onClickRewrite test this before using the
    /// assist selection.
    /// </summary>
    private bookInfo assistShowInfo;

    /// <summary>
    /// The request is built up over the page's life: addMaterial appends material ids, and rewrite
    /// fills the book ids and types just before sending. clearPage replaces it so ids from an
    /// earlier visit are not sent again.
    /// </summary>
    private stReqReplaceAttr_CS stReqReplaceAttr = new stReqReplaceAttr_CS();

    private SecretBookAttributeConf secretBookAttributeConf;

    private Transform mainBook;

    private SecretBookGrid mainSecretBook;

    private UILabel mainName;

    /// <summary>
    /// Both main lists hold four slots, indexed 0 to 3 by initAttriList; a select slot's "select"
    /// child is its highlight.
    /// </summary>
    private List<Transform> mainAttriList = new List<Transform>();

    private List<Transform> mainAttriSelectList = new List<Transform>();

    /// <summary>
    /// Attribute type on the main book that will be replaced; ATTR_NONE stands for an empty slot or
    /// for no pick.
    /// </summary>
    private SecretBookAttribute mainSelectAttri;

    private Transform assistBooK;

    private SecretBookGrid assistSecretBook;

    private UILabel assistName;

    private List<Transform> assistAttriList = new List<Transform>();

    private List<Transform> assistAttriSelectList = new List<Transform>();

    private SecretBookAttribute assistSelectAttri;

    private UILabel succPercentage;

    private UILabel alreadySelectNum;

    private Transform btnRewrite;

    private Transform btnAddMaterial;

    /// <summary>
    /// True while the assist grid is held down; Update only moves the drag copy while this is set.
    /// </summary>
    private bool isMatSecretBookPress;

    /// <summary>
    /// Mouse position at press time; isClickSecretBook stays true until the mouse leaves this exact
    /// position.
    /// </summary>
    private Vector3 eventMousePos;

    private bool isClickSecretBook;

    Transform dragSecretBookTransform;
    SecretBookGrid dragSecretBook;

    /// <summary>
    /// Parallel to stReqReplaceAttr.material_bookid, with the same index for the same material, so
    /// both lists must always be changed together.
    /// </summary>
    private List<SecretBookAttributeConf> materialConfList = new List<SecretBookAttributeConf>();

    void Awake()
    {
        // Child objects are found by name, so renaming them in the prefab breaks this setup; the
        // two grids get a new SecretBookGrid component here rather than an existing one.
        secretBookPanel = transform.parent.GetComponent<SecretBookPanel>();
        mainBook = transform.Find("mainBook");
        mainName = mainBook.Find("name").GetComponent<UILabel>();
        mainSecretBook = mainBook.Find("BookGrid").gameObject.AddComponent<SecretBookGrid>();
        assistBooK = transform.Find("assistBooK");
        assistName = assistBooK.Find("name").GetComponent<UILabel>();
        assistName.text = string.Empty;
        assistSecretBook = assistBooK.Find("BookGrid").gameObject.AddComponent<SecretBookGrid>();
        initAttriList();
        succPercentage = transform.Find("succPercentage").GetComponent<UILabel>();
        succPercentage.text = "0";
        alreadySelectNum = transform.Find("alreadySelectNum").GetComponent<UILabel>();
        alreadySelectNum.text = "0/6";
        btnRewrite = transform.Find("btnRewrite");
        btnAddMaterial = transform.Find("btnAddMaterial");
        // Only the assist grid reacts to clicks and presses; the main grid gets no listeners.
        UIEventListener.Get(assistSecretBook.gameObject).onClick = onClickAssist;
        UIEventListener.Get(assistSecretBook.gameObject).onPress = onPressAssist;
        UIEventListener.Get(btnRewrite.gameObject).onClick = onClickRewrite;
        UIEventListener.Get(btnAddMaterial.gameObject).onClick = onClickAddMaterial;
    }

    /// <summary>
    /// Builds four attribute slots for each book. The assist slots start hidden until an assist
    /// book is set. The select objects are named with an "_i" suffix, which the click handlers
    /// parse back into the slot index.
    /// </summary>
    private void initAttriList()
    {
        for (int i = 0; i < 4; i++)
        {
            mainAttriList.Add(mainBook.Find("attri_" + i));
            assistAttriList.Add(assistBooK.Find("attri_" + i));
            assistAttriList[i].gameObject.SetActive(false);
            mainAttriSelectList.Add(mainBook.Find("attriSelect_" + i));
            assistAttriSelectList.Add(assistBooK.Find("attriSelect_" + i));
            assistAttriSelectList[i].Find("select").gameObject.SetActive(false);
            UIEventListener.Get(mainAttriSelectList[i].gameObject).onClick = ocClickMainAttri;
            UIEventListener.Get(assistAttriSelectList[i].gameObject).onClick = ocClickAssistAttri;
        }
    }

    #region 按钮的回调
    /// <summary>
    /// Checks run in order: assist book present, assist attribute picked, no duplicate type, then
    /// the rate. With a rate of 40, the confirm Alert is shown and rewrite runs only from its
    /// confirm delegate.
    /// </summary>
    private void onClickRewrite(GameObject obj)
    {
        if (assistShowInfo == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有添加辅助材料"), 1.5f);
            return;
        }
        if (assistSelectAttri == SecretBookAttribute.ATTR_NONE)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未选择将要替换属性"), 1.5f);
            return;
        }
        if (isSameAttri())
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能附加两条相同属性"), 1.5f);
            return;
        }
        if (currentSuccRate < 50)
        {
            Alert.Show(LanguageXml.GetLanguage("成功率不足50%,将有很大风险导致失败，是否继续？"),
                delegate
                {
                    rewrite();
                },
                null,
                LanguageXml.GetLanguage("失败后辅助秘籍及消耗材料全部消失"),
                LanguageXml.GetLanguage("重写"),
                LanguageXml.GetLanguage("取消"), false, false);
            return;
        }
        rewrite();
    }

    /// <summary>
    /// True only when the two picks differ and the assist type already exists on the main book. For
    /// example, if the main book has A and B, main pick A and assist pick B gives true, because
    /// replacing A would leave B twice.
    /// </summary>
    bool isSameAttri()
    {
        if (mainSelectAttri != assistSelectAttri)
        {
            for (int i = 0; i < currentShowInfo.extraAttr.Count; i++)
            {
                if ((int)currentShowInfo.extraAttr[i].att_type == (int)assistSelectAttri)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The main pick may be ATTR_NONE, which is sent as-is for an empty slot; material ids were
    /// already added to the request by addMaterial.
    /// </summary>
    private void rewrite()
    {
        stReqReplaceAttr.master_bookid = currentShowInfo.bookid;
        stReqReplaceAttr.master_attr_type = (uint)mainSelectAttri;
        stReqReplaceAttr.slave_bookid = assistShowInfo.bookid;
        stReqReplaceAttr.slave_attr_type = (uint)assistSelectAttri;
        SingletonInstance<SecretBookProxy>.Instance.RequestRewrite(stReqReplaceAttr);
    }

    /// <summary>
    /// Switches the bag between NORMAL and REWRITE mode, but only once an assist book is set;
    /// initBtns then relabels the button to match.
    /// </summary>
    private void onClickAddMaterial(GameObject obj)
    {
        if (assistShowInfo != null)
        {
            if (secretBookPanel.SecretBookBagMode == SecretBookBagMode.REWRITE)
                secretBookPanel.SecretBookBagMode = SecretBookBagMode.NORMAL;
            else
                secretBookPanel.SecretBookBagMode = SecretBookBagMode.REWRITE;
            initBtns();
        }
        else
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请添加辅助秘籍"), 1.5f);
    }

    private void onClickAssist(GameObject obj)
    {
        SecretBookGrid tempItem = obj.GetComponent<SecretBookGrid>();
        removeAssist(tempItem);
    }

    /// <summary>
    /// Clicking an occupied assist grid clears the whole page, which also drops all materials and
    /// resets the bag mode, not just the assist book.
    /// </summary>
    public void removeAssist(SecretBookGrid tempItem)
    {
        if (tempItem.Info != null)
        {
            clearPage();
        }
    }

    /// <summary>
    /// Empty grids and mjLeafInfo items cannot be dragged. A press creates a drag copy with the
    /// same Info. A release destroys it and asks the panel to hit-test the drop point, with the
    /// assist grid as the source.
    /// </summary>
    private void onPressAssist(GameObject obj, bool state)
    {
        SecretBookGrid tempItem = obj.GetComponent<SecretBookGrid>();
        if (tempItem.Info == null || tempItem.Info is mjLeafInfo)
            return;

        isMatSecretBookPress = state;
        if (isMatSecretBookPress)
        {
            destroyDragSecretBook();
            isClickSecretBook = true;
            eventMousePos = Input.mousePosition;
            generateDragSecretBook();
            dragSecretBook.Info = tempItem.Info;
        }
        else
        {
            destroyDragSecretBook();
            secretBookPanel.HitTestScreenPoint(Input.mousePosition, tempItem);
        }
    }

    /// <summary>
    /// The copy gets its own UIPanel 100 depths above the parent panel so it draws over the page.
    /// It starts at x 10000, off screen, until Update moves it once the mouse has moved.
    /// </summary>
    private void generateDragSecretBook()
    {
        dragSecretBookTransform = new GameObject().transform;
        dragSecretBookTransform.gameObject.layer = LayerMask.NameToLayer("NGUI");
        dragSecretBookTransform.parent = transform.parent;
        dragSecretBookTransform.localPosition = Vector3.zero;
        dragSecretBookTransform.localScale = Vector3.one;
        //添加Panel控制Grid和Icon的深度
        UIPanel panel = dragSecretBookTransform.gameObject.AddComponent<UIPanel>();
        panel.depth = transform.parent.GetComponent<UIPanel>().depth + 100;
        dragSecretBook = SecretBookGrid.getSecretBookGrid();
        dragSecretBook.transform.parent = dragSecretBookTransform.transform;
        dragSecretBook.transform.localPosition = new Vector3(10000, 0, 0);
        dragSecretBook.transform.localScale = Vector3.one * 0.9f;
    }

    /// <summary>
    /// The index comes from the object name; for example, "attriSelect_2" gives 2. An index past
    /// the main book's attribute count is an empty slot, picked as ATTR_NONE. Clicking the
    /// attribute already picked clears the pick, and any other attribute is taken only after the
    /// duplicate check.
    /// </summary>
    private void ocClickMainAttri(GameObject obj)
    {
        int index = int.Parse(obj.name.Split('_')[1]);
        if (index >= currentShowInfo.extraAttr.Count)
        {
            if (isTempSameAttri(SecretBookAttribute.ATTR_NONE, assistSelectAttri))
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能附加两条相同属性"), 1.5f);
                return;
            }
            mainSelectAttri = SecretBookAttribute.ATTR_NONE;
        }
        else if (mainSelectAttri == (SecretBookAttribute)currentShowInfo.extraAttr[index].att_type)
        {
            mainSelectAttri = SecretBookAttribute.ATTR_NONE;
        }
        else
        {
            if (isTempSameAttri((SecretBookAttribute)currentShowInfo.extraAttr[index].att_type, assistSelectAttri))
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能附加两条相同属性"), 1.5f);
                return;
            }
            mainSelectAttri = (SecretBookAttribute)currentShowInfo.extraAttr[index].att_type;
        }

        changeMainAttriSelect(index);
    }

    /// <summary>
    /// Flips the highlight at index and clears every other slot; an index outside 0 to 3 just
    /// clears all of them.
    /// </summary>
    private void changeMainAttriSelect(int index)
    {
        for (int i = 0; i < mainAttriList.Count; i++)
        {
            if (i == index)
            {
                if (mainAttriSelectList[i].Find("select").gameObject.activeSelf)
                {
                    mainAttriSelectList[i].Find("select").gameObject.SetActive(false);
                }
                else
                {
                    mainAttriSelectList[i].Find("select").gameObject.SetActive(true);
                }
            }
            else
            {
                mainAttriSelectList[i].Find("select").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Empty assist slots cannot be picked. The duplicate check uses the current main pick, and
    /// clicking the current assist pick again clears it.
    /// </summary>
    void ocClickAssistAttri(GameObject obj)
    {
        if (assistShowInfo != null)
        {
            int index = int.Parse(obj.name.Split('_')[1]);

            if (index >= assistShowInfo.extraAttr.Count)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("被吸收的属性不能为空"), 1.5f);
                return;
            }
            if (isTempSameAttri(mainSelectAttri, (SecretBookAttribute)assistShowInfo.extraAttr[index].att_type))
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能附加两条相同属性"), 1.5f);
                return;
            }
            if (assistSelectAttri == (SecretBookAttribute)assistShowInfo.extraAttr[index].att_type)
                assistSelectAttri = SecretBookAttribute.ATTR_NONE;
            else
                assistSelectAttri = (SecretBookAttribute)assistShowInfo.extraAttr[index].att_type;
            changeAssistAttriSelect(index);
        }
        else
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请先添加辅秘籍"), 1.5f);
    }

    /// <summary>
    /// Simulates the main book after the rewrite. It copies the main attributes, appends the assist
    /// type, removes entries of the main pick's type, and then looks for any pair with an equal
    /// type. Example: main A,B,C with main pick A and assist B gives B,C,B, so the result is true.
    /// With main pick ATTR_NONE and assist D, the result is A,B,C,D, so it is false.
    /// </summary>
    bool isTempSameAttri(SecretBookAttribute mainAttri, SecretBookAttribute assist)
    {
        if (assist == SecretBookAttribute.ATTR_NONE)
        {
            return false;
        }
        if (mainAttri != assist)
        {
            List<bookAttr> tempA = new List<bookAttr>(currentShowInfo.extraAttr.ToArray());
            bookAttr newBookAttr = new bookAttr();
            newBookAttr.att_type = (uint)assist;
            tempA.Add(newBookAttr);
            for (int i = 0; i < tempA.Count; i++)
            {
                if (tempA[i].att_type == (uint)mainAttri)
                {
                    tempA.RemoveAt(i);
                }
            }
            if (tempA.Count > 1)
            {
                for (int i = 0; i < tempA.Count - 1; i++)
                {
                    for (int j = i + 1; j < tempA.Count; j++)
                    {
                        if (tempA[i].att_type == tempA[j].att_type)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same toggle as changeMainAttriSelect, applied to the assist highlights.
    /// </summary>
    void changeAssistAttriSelect(int index)
    {
        for (int i = 0; i < assistAttriList.Count; i++)
        {
            if (i == index)
            {
                if (assistAttriSelectList[i].Find("select").gameObject.activeSelf)
                {
                    assistAttriSelectList[i].Find("select").gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    assistAttriSelectList[i].Find("select").gameObject.SetActive(true);
                    continue;
                }
            }
            assistAttriSelectList[i].Find("select").gameObject.SetActive(false);
        }
    }
    #endregion
    public void Hide()
    {
    }

    /// <summary>
    /// clearPage runs first, so the assist book and materials are always empty here. The page is
    /// filled only when the panel has a serial id above zero and a selected installed book. The
    /// attribute config is looked up by that book's quality.
    /// </summary>
    public void Show()
    {
        clearPage();
        if (secretBookPanel.CurrentSerialID > 0 && secretBookPanel.SelectInstalledItemInChildPage != null)
        {
            currentShowSecretBook = secretBookPanel.SelectInstalledItemInChildPage;
            currentShowInfo = currentShowSecretBook.Info as bookInfo;

            secretBookAttributeConf = SingletonInstance<ConfigManager>.Instance.SecretBookAttributeConfDict[(int)currentShowInfo.quality];
            initMain();
            initAssist();
            initBtns();
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("没有选中"));
        }
    }

    /// <summary>
    /// Resets the bag to NORMAL mode, builds a fresh request, empties the assist book, and shows
    /// the base rate as "10%" and the count as "0/6".
    /// </summary>
    void clearPage()
    {
        secretBookPanel.SecretBookBagMode = SecretBookBagMode.NORMAL;
        stReqReplaceAttr = new stReqReplaceAttr_CS();
        clearAssist();
        currentSuccRate = baseSuccRate;
        secretBookPanel.bagToNormal();
        succPercentage.text = currentSuccRate + "%";
        alreadySelectNum.text = "0/6";
    }

    /// <summary>
    /// assistSelectAttri keeps its value here; onClickRewrite tests assistShowInfo first, and
    /// initAssist resets the pick.
    /// </summary>
    void clearAssist()
    {
        assistSecretBook.Info = null;
        assistShowInfo = null;
        assistName.text = null;
        materialConfList = new List<SecretBookAttributeConf>();
        for (int i = 0; i < assistAttriList.Count; i++)
        {
            assistAttriSelectList[i].Find("select").gameObject.SetActive(false);
            assistAttriList[i].gameObject.SetActive(false);
        }
    }

    #region 卷轴显示更新

    /// <summary>
    /// Each Show starts with no main pick, and the name is coloured by the book's quality.
    /// </summary>
    void initMain()
    {
        mainSelectAttri = SecretBookAttribute.ATTR_NONE;
        mainSecretBook.Info = currentShowInfo;
        mainSecretBook.Level = 0;
        mainName.text = QualityColor.GetColorText(currentShowSecretBook.Conf.name, currentShowSecretBook.Conf.quality);
        initMainAttris();
    }

    /// <summary>
    /// After filling the used slots, the first empty slot is toggled on. For example, with 2
    /// attributes slot 2 is highlighted, matching ATTR_NONE as the empty slot; with 4 attributes
    /// the index is 4, so nothing is highlighted.
    /// </summary>
    void initMainAttris()
    {
        int i = 0;
        for (; i < currentShowInfo.extraAttr.Count; i++)
        {
            showMainAttri(i);
            mainAttriList[i].gameObject.SetActive(true);
            mainAttriSelectList[i].Find("select").gameObject.SetActive(mainSelectAttri == (SecretBookAttribute)currentShowInfo.extraAttr[i].att_type);
        }
        int currentIndex = i;
        for (; i < mainAttriList.Count; i++)
        {
            mainAttriList[i].gameObject.SetActive(false);
            mainAttriSelectList[i].Find("select").gameObject.SetActive(false);
        }

        changeMainAttriSelect(currentIndex);
    }

    /// <summary>
    /// Clears the assist pick each time a new assist book is set, so a pick never carries over to
    /// another book.
    /// </summary>
    void initAssist()
    {
        assistSelectAttri = SecretBookAttribute.ATTR_NONE;
        assistSecretBook.Info = assistShowInfo;
        assistSecretBook.Level = 0;
        if (assistShowInfo != null)
        {
            assistName.text = QualityColor.GetColorText(assistSecretBook.Conf.name, assistSecretBook.Conf.quality);
        }
        else
            assistName.text = string.Empty;
        initAssistAttris();
    }

    /// <summary>
    /// With no assist book nothing changes, because clearAssist already hid the rows.
    /// </summary>
    void initAssistAttris()
    {
        if (assistShowInfo != null)
        {
            int i = 0;
            for (; i < assistShowInfo.extraAttr.Count; i++)
            {

                showAssistAttri(i);
                assistAttriList[i].gameObject.SetActive(true);
                assistAttriSelectList[i].Find("select").gameObject.SetActive(assistSelectAttri == (SecretBookAttribute)assistShowInfo.extraAttr[i].att_type);
            }
            for (; i < assistAttriList.Count; i++)
            {
                assistAttriList[i].gameObject.SetActive(false);
                assistAttriSelectList[i].Find("select").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the attribute name and its value with a "+" prefix; the index must be below the main
    /// book's attribute count.
    /// </summary>
    void showMainAttri(int index)
    {
        mainAttriList[index].Find("attriName").GetComponent<UILabel>().text = SecretBookManager.GetAttributeName((SecretBookAttribute)currentShowInfo.extraAttr[index].att_type);
        mainAttriList[index].Find("num").GetComponent<UILabel>().text = "+" + currentShowInfo.extraAttr[index].att_value;
    }

    void showAssistAttri(int index)
    {
        assistAttriList[index].Find("attriName").GetComponent<UILabel>().text = SecretBookManager.GetAttributeName((SecretBookAttribute)assistShowInfo.extraAttr[index].att_type);
        assistAttriList[index].Find("num").GetComponent<UILabel>().text = "+" + assistShowInfo.extraAttr[index].att_value;
    }
    #endregion
    #region 按钮状态和显示

    /// <summary>
    /// The label tracks the bag mode: NORMAL shows "add material" and any other mode shows "confirm
    /// add".
    /// </summary>
    void initBtns()
    {
        if (secretBookPanel.SecretBookBagMode == SecretBookBagMode.NORMAL)
            btnAddMaterial.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("添加材料");
        else
            btnAddMaterial.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定添加");
    }

    #endregion
    /// <summary>
    /// 点击放置辅助秘籍
    /// </summary>
    /// <param name="mousePos"></param>
    /// <param name="installSecretBook"></param>
    public void HitTestScreenPoint(Vector3 mousePos, SecretBookGrid installSecretBook)
    {
        // Acts only when the drop point lies over the assist grid. A replaced assist book is shown
        // in the bag again, the new one is hidden from the bag, and initAssist clears the assist
        // pick; materials already added are kept.
        if (CommonUtil.HitTestScreenPoint(assistSecretBook.gameObject, mousePos))
        {
            if (assistShowInfo != null)
                SecretBookProxy.DispatchEvent(new SecretBookEvent("SHOW_BAG_ITEM", assistShowInfo.bookid));
            SecretBookProxy.DispatchEvent(new SecretBookEvent("HIDE_BAG_ITEM", (installSecretBook.Info as bookInfo).bookid));
            assistShowInfo = installSecretBook.Info as bookInfo;
            initAssist();
        }
    }

    /// <summary>
    /// Accepts at most six materials and returns false when full, so the caller can refuse. Each
    /// material's rate comes from the config for its quality.
    /// </summary>
    public bool addMaterial(bookInfo addItem)
    {
        if (materialConfList.Count < 6)
        {
            SecretBookAttributeConf conf = SingletonInstance<ConfigManager>.Instance.SecretBookAttributeConfDict[(int)addItem.quality];
            materialConfList.Add(conf);
            stReqReplaceAttr.material_bookid.Add(addItem.bookid);
            showSuccAndMaterial();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes the first matching id from both parallel lists at the same index. An unknown id
    /// changes nothing but still refreshes the labels.
    /// </summary>
    public void removeMaterial(bookInfo removeItem)
    {
        for (int i = 0; i < stReqReplaceAttr.material_bookid.Count; i++)
        {
            if (stReqReplaceAttr.material_bookid[i] == removeItem.bookid)
            {
                stReqReplaceAttr.material_bookid.RemoveAt(i);
                materialConfList.RemoveAt(i);
                break;
            }
        }
        showSuccAndMaterial();
    }

    /// <summary>
    /// Example: two materials with addrate 15 and 20 give 10 + 35 = 45, shown as "45%" and "2/6",
    /// and 45 is below 50, so onClickRewrite will ask for confirmation.
    /// </summary>
    void showSuccAndMaterial()
    {
        int temp = 0;
        for (int i = 0; i < materialConfList.Count; i++)
        {
            temp += materialConfList[i].addrate;
        }
        currentSuccRate = temp + baseSuccRate;
        succPercentage.text = currentSuccRate.ToString() + "%";
        alreadySelectNum.text = materialConfList.Count + "/6";
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Any mouse movement during a press clears isClickSecretBook for the rest of that press,
        // after which the copy follows the mouse.
        if (isMatSecretBookPress)
        {
            /* 未拖动 */
            if (Input.mousePosition.x != eventMousePos.x ||
                Input.mousePosition.y != eventMousePos.y)
                isClickSecretBook = false;

            if (!isClickSecretBook)
            {
                Vector2 v2 = Vector2.zero;
                // Converts the screen position to a centred 1920 by 1080 space. For example, on a
                // screen 1280 wide, mouse x 960 gives (960 - 640) × 1.5 = 480.
                v2.x = (Input.mousePosition.x - (Screen.width / 2)) * (1920f / Screen.width);
                v2.y = (Input.mousePosition.y - (Screen.height / 2)) * (1080f / Screen.height);
                /* 拖动 */
                if (dragSecretBook != null)
                    dragSecretBook.transform.localPosition = v2;
            }

            // Releasing Fire1 also removes the copy here, in addition to the release path in
            // onPressAssist.
            if (Input.GetButtonUp("Fire1"))
                destroyDragSecretBook();
        }
    }

    /// <summary>
    /// Destroys the container object and then the copy's component; it is called before each new
    /// drag, so only one copy exists at a time.
    /// </summary>
    void destroyDragSecretBook()
    {
        if (dragSecretBookTransform != null)
            Destroy(dragSecretBookTransform.gameObject);
        if (dragSecretBook != null)
            Destroy(dragSecretBook);
    }
}
