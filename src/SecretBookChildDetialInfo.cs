/*
 * Fills one page of the secret book detail window from a bookInfo record and its SecretBookConf
 * row, and gives the page's two buttons actions that depend on the mode. The parent
 * SecretBookDetialInfo first assigns currentShowItemInfo. For the right-hand compare page it also
 * assigns slaveShowItemInfo. It then calls Show with a mode. Show looks up the config row and runs
 * the base-info, button, base-attribute, extra-attribute and compare steps in that order, then
 * activates the page. Button clicks dispatch SecretBookEvent messages through SecretBookProxy or
 * call its uninstall and sell requests. Hide drops the stored references so the next Show works
 * only from newly assigned data.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using ProtoMsg;

/// <summary>
/// SecretBookDetialInfo.OnAwake adds this component at runtime to its leftPage and rightPage
/// children, so Awake expects the parent transform to carry a SecretBookDetialInfo.
/// </summary>
public class SecretBookChildDetialInfo : MonoBehaviour
{
    private Transform BookGrid;
    private SecretBookGrid secretBook;
    private SecretBookConf secretBookConf;
    //当前显示的宝书的类型
    private SecretBookDetialType secretBookDetialType;
    private SecretBookDetialInfo secretBookDetialInfoPage;
    //显示模式相关信息
    private UISprite bg;
    private UISprite installedTag;
    private UILabel secretBookName;
    private UILabel secretBookLevel;
    private UILabel understandLevel;
    private UILabel breakthroughLevel;
    private Transform leftBtn;
    private Transform rightBtn;
    private UILabel leftBtnName;
    private UILabel rightBtnName;
    //基础属性
    private List<Transform> baseAttriList = new List<Transform>();
    //附加属性
    private List<Transform> extraAttriList = new List<Transform>();
    private UIGrid extraAttributeGrid;
    //点击穿戴时的指引
    private GuideInfo guideInfo;

    //显示宝书
    public bookInfo currentShowItemInfo;
    //只在对比界面用，进入穿戴界面的宝书vo对象
    public bookInfo slaveShowItemInfo;
    /// <summary>
    /// Set from currentShowItemInfo when Show runs, and every fill step and button handler reads
    /// this field. Changing currentShowItemInfo after Show therefore has no effect until the next
    /// Show.
    /// </summary>
    private bookInfo secretBookInfo;

    private void Awake()
    {
        // Attaches a SecretBookGrid to the BookGrid child; initBaseInfo later gives that grid the
        // shown book.
        secretBookDetialInfoPage = transform.parent.GetComponent<SecretBookDetialInfo>();
        BookGrid = transform.Find("BookGrid");
        secretBook = BookGrid.gameObject.AddComponent<SecretBookGrid>();
        initTransform();
    }

    private void initTransform()
    {
        bg = transform.Find("bg").GetComponent<UISprite>();
        installedTag = bg.transform.Find("installedTag").GetComponent<UISprite>();
        installedTag.gameObject.SetActive(false);

        secretBookName = transform.Find("secretBookName").GetComponent<UILabel>();
        secretBookLevel = transform.Find("secretBookLevel").GetComponent<UILabel>();
        understandLevel = transform.Find("understandLevel").GetComponent<UILabel>();
        breakthroughLevel = transform.Find("breakthroughLevel").GetComponent<UILabel>();

        leftBtn = transform.Find("leftBtn");
        leftBtnName = leftBtn.Find("funName").GetComponent<UILabel>();

        rightBtn = transform.Find("rightBtn");
        rightBtnName = rightBtn.Find("funName").GetComponent<UILabel>();

        // Exactly two base-attribute rows are looked up. initBaseAttri and initCompare index this
        // list by position in the book's baseAttr, so a book may carry at most two base
        // attributes.
        for (int i = 0; i < 2; i++)
        {
            baseAttriList.Add(transform.Find("baseAttribute_" + i));
        }

        extraAttributeGrid = transform.Find("extraAttributeGrid").GetComponent<UIGrid>();
        // Eight extra-attribute rows sit under the grid, and initExtraAttri indexes them the same
        // way, so a book can show at most eight extra attributes.
        for (int i = 0; i < 8; i++)
        {
            extraAttriList.Add(extraAttributeGrid.transform.Find("attri_" + i));
        }

        UIEventListener.Get(leftBtn.gameObject).onClick = onClickLeftBtn;
        UIEventListener.Get(rightBtn.gameObject).onClick = onClickRightBtn;
        
        // The page starts hidden; only Show activates it.
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the shown and compared books, the config row and the grid's Info. It does not
    /// deactivate the page object itself.
    /// </summary>
    public void Hide()
    {
        currentShowItemInfo = null;
        slaveShowItemInfo = null;
        secretBook.Info = null;
        secretBookConf = null;
    }

    /// <summary>
    /// Precondition: currentShowItemInfo is set and its baseid is a key in SecretBookConfDict,
    /// otherwise the lookup throws. secretBookConf is assigned before the init steps because each
    /// of them reads it.
    /// </summary>
    public void Show(SecretBookDetialType openType)
    {
        this.secretBookDetialType = openType;
        this.secretBookInfo = currentShowItemInfo;
        this.secretBookConf = ConfigManager.Instance.SecretBookConfDict[(int)secretBookInfo.baseid];
        initBaseInfo();
        initBtns();
        initBaseAttri();
        initExtraAttri();
        initCompare();

        transform.gameObject.SetActive(true);

    }

    private void initBaseInfo()
    {
        // The tag is shown only in COMPARE_LEFT mode and is hidden in every other mode.
        this.installedTag.gameObject.SetActive(secretBookDetialType == SecretBookDetialType.COMPARE_LEFT);

        secretBook.Info = currentShowItemInfo;
        secretBook.Level = 0;
        secretBookName.text = QualityColor.GetColorText(this.secretBookConf.name, this.secretBookConf.quality);
        secretBookLevel.text = LanguageXml.GetLanguage("经脉：") + ConfigManager.Instance.SecretBookConfDict[(int)secretBookInfo.baseid].serialName;
        // If the player's level is below the book's useLevel, the number is wrapped in a red color
        // tag. For example, useLevel 30 at player level 25 gives "[FF0000]30[-]"; at level 30 or
        // above it gives plain "30".
        if (Global.ActorInfo.Level < secretBookConf.useLevel)
        {
            understandLevel.text = "[FF0000]" + secretBookConf.useLevel + "[-]";
        }
        else
        {
            understandLevel.text = secretBookConf.useLevel.ToString();
        }
        
        // Shows the current breakthrough level over the max level for the book's quality. For
        // example, level 3 with a quality whose maxlevel is 10 reads "3/10". The quality must be a
        // key in SecretBookAttributeConfDict.
        breakthroughLevel.text = secretBookInfo.level + "/" + ConfigManager.Instance.SecretBookAttributeConfDict[(int)secretBookInfo.quality].maxlevel;
    }

    private void initBtns()
    {
        // Both buttons are hidden on the left compare page and shown in every other mode.
        leftBtn.gameObject.SetActive(!(secretBookDetialType == SecretBookDetialType.COMPARE_LEFT));
        rightBtn.gameObject.SetActive(!(secretBookDetialType == SecretBookDetialType.COMPARE_LEFT));

        // IN_BAG and COMPARE_RIGHT share the same button labels. Because guideInfo survives Hide,
        // the guide is attached to the left button only once for the lifetime of this component.
        // Modes not handled here keep the labels set by the parent's OnAwake.
        if (secretBookDetialType == SecretBookDetialType.IN_BAG || secretBookDetialType == SecretBookDetialType.COMPARE_RIGHT)
        {
            leftBtnName.text = LanguageXml.GetLanguage("添加");
            rightBtnName.text = LanguageXml.GetLanguage("出售");
            
            //技能书添加的引导
            if (guideInfo == null)
            {
                guideInfo = GuideUtils.AddGuideInfo(leftBtn.gameObject, 51302);
            }
        }
        if (secretBookDetialType == SecretBookDetialType.INSTALL)
        {
            leftBtnName.text = LanguageXml.GetLanguage("突破");
            rightBtnName.text = LanguageXml.GetLanguage("卸下");
        }
    }

    private void initBaseAttri()
    {

        // The used slots are filled and shown; slots left over from an earlier, longer book are
        // hidden below.
        int i = 0;
        for (; i < secretBookInfo.baseAttr.Count; i++)
        {
            setBaseAttriInfo(baseAttriList[i], secretBookInfo.baseAttr[i]);
            baseAttriList[i].gameObject.SetActive(true);
        }

        for (int j = i; j < baseAttriList.Count; j++)
        {
            baseAttriList[j].gameObject.SetActive(false);
        }
    }

    private void initExtraAttri()
    {
        int i = 0;
        // Uses the same fill-then-hide pattern as initBaseAttri, applied to the eight extra rows.
        for (; i < secretBookInfo.extraAttr.Count; i++)
        {
            setExtraAttriInfo(extraAttriList[i], secretBookInfo.extraAttr[i]);
            
            extraAttriList[i].gameObject.SetActive(true);
        }

        for (int j = i; j < extraAttriList.Count; j++)
        {
            extraAttriList[j].gameObject.SetActive(false);
        }
    }

    private void initCompare()
    {
        //设定基础属性的比较箭头
        if (secretBookDetialType != SecretBookDetialType.COMPARE_RIGHT)
        {
            // Outside COMPARE_RIGHT, all arrows are cleared so that a page reused after an earlier
            // compare shows none.
            for (int i = 0; i < baseAttriList.Count; i++)
            {
                baseAttriList[i].Find("up").gameObject.SetActive(false);
                baseAttriList[i].Find("down").gameObject.SetActive(false);
            }
        }
        else if (slaveShowItemInfo != null)
        {
            // slaveShowItemInfo is the book on the left page. If it is null, the arrows keep
            // whatever state they had from before.
            bookInfo leftSecretBook = slaveShowItemInfo;

            // Attributes are compared by position, bounded by this book's count, so the left book
            // must list at least as many base attributes. A down arrow means the left value is
            // higher and an up arrow means this page's value is higher; for example, left 120
            // against right 150 shows up. Equal values show neither arrow.
            for (int i = 0; i < secretBookInfo.baseAttr.Count; i++)
            {
                if (leftSecretBook.baseAttr[i].att_value > secretBookInfo.baseAttr[i].att_value)
                {
                    baseAttriList[i].Find("up").gameObject.SetActive(false);
                    baseAttriList[i].Find("down").gameObject.SetActive(true);
                }
                else if (leftSecretBook.baseAttr[i].att_value < secretBookInfo.baseAttr[i].att_value)
                {
                    baseAttriList[i].Find("up").gameObject.SetActive(true);
                    baseAttriList[i].Find("down").gameObject.SetActive(false);
                }
                else
                {
                    baseAttriList[i].Find("up").gameObject.SetActive(false);
                    baseAttriList[i].Find("down").gameObject.SetActive(false);
                }
            }
        }

    }

    private void setBaseAttriInfo(Transform baseAttriTran, bookAttr baseAttri)
    {
        // The configured value for this attribute type counts as the normal amount. att_type must
        // be one of the five types that SecretBookConf.Read adds, or the dictionary lookup throws.
        int normalValue = secretBookConf.SecretBookAttr[(SecretBookAttribute)baseAttri.att_type];
        baseAttriTran.Find("attriName").GetComponent<UILabel>().text = SecretBookManager.GetAttributeName((SecretBookAttribute)(baseAttri.att_type));
        // Any amount above normal is shown as a green breakthrough bonus. For example, config 100
        // with att_value 130 shows "+100" followed by a green note of 30. Values at or below 100
        // show only "+100".
        if ((baseAttri.att_value - normalValue) > 0)
        {
            baseAttriTran.Find("attriNum").GetComponent<UILabel>().text = "+" + secretBookConf.SecretBookAttr[(SecretBookAttribute)baseAttri.att_type] + LanguageXml.GetLanguage("[00FF00]（突破+") + (baseAttri.att_value - normalValue) + LanguageXml.GetLanguage("）[-]");
        }
        else
        {
            baseAttriTran.Find("attriNum").GetComponent<UILabel>().text = "+" + secretBookConf.SecretBookAttr[(SecretBookAttribute)baseAttri.att_type];
        }

    }

    private void setExtraAttriInfo(Transform extraAttriTran, bookAttr extraAttri)
    {
        // GetAttributeColor colors both the name and the number from the attribute type and its
        // integer value.
        extraAttriTran.Find("attriName").GetComponent<UILabel>().text = SecretBookManager.GetAttributeColor((SecretBookAttribute)(extraAttri.att_type), (int)extraAttri.att_value, SecretBookManager.GetAttributeName((SecretBookAttribute)(extraAttri.att_type)));
        
        extraAttriTran.Find("attriNum").GetComponent<UILabel>().text = SecretBookManager.GetAttributeColor((SecretBookAttribute)(extraAttri.att_type), (int)extraAttri.att_value, "+" + extraAttri.att_value);
    }
    
    private void onClickLeftBtn(GameObject obj)
    {
        //点击过添加的按钮了，那就结束该引导
        GuideUtils.UpdateGuideInfo(obj);

        // The left button's action depends on the mode. COMPARE_LEFT does nothing, but its buttons
        // are hidden anyway.
        if(secretBookDetialType == SecretBookDetialType.IN_BAG)
        {
            SecretBookProxy.DispatchEvent(new SecretBookEvent(SecretBookEvent.BEGIN_INSTALL, secretBookInfo));
        }

        if(secretBookDetialType == SecretBookDetialType.COMPARE_RIGHT)
        {
            // The order is fixed: the left page's book id comes first, then this page's book id.
            // slaveShowItemInfo must be set in this mode.
            List<ulong> temp = new List<ulong>();
            temp.Add(slaveShowItemInfo.bookid);
            temp.Add(secretBookInfo.bookid);
            SecretBookProxy.DispatchEvent(new SecretBookEvent(SecretBookEvent.BEGIN_EXCHANGE, temp));
        }

        if (secretBookDetialType == SecretBookDetialType.INSTALL)
        {
            //跳转到突破界面
            SecretBookProxy.DispatchEvent(new SecretBookEvent(SecretBookEvent.CHANGE_PAGE, SecretBookShowPage.BREAKTHROUGH));
            // After requesting the breakthrough page, the whole detail window is closed.
            ModuleManager.Hide(ModuleEnum.UI_SecretBookDetialInfo);
        }
        
    }

    private void onClickRightBtn(GameObject obj)
    {
        // In these modes the sale waits for a confirmation dialog that shows the price from the
        // item config for the grid's book baseid. Only confirming calls sellItem.
        if (secretBookDetialType == SecretBookDetialType.IN_BAG || secretBookDetialType == SecretBookDetialType.COMPARE_RIGHT)
        {
            Alert.Show(LanguageXml.GetLanguage("是否出售") + secretBook.Conf.name + LanguageXml.GetLanguage("换取") + ConfigManager.Instance.getItemByID(secretBook.Conf.baseid).Price + LanguageXml.GetLanguage("铜币"), new System.Action(sellItem), null, string.Empty,
            LanguageXml.GetLanguage("出售"), LanguageXml.GetLanguage("取消"), false, false, null, false, null);
        }
        else if (secretBookDetialType == SecretBookDetialType.INSTALL)
        {
            // Uninstall is requested at once, with no confirmation.
            SecretBookProxy.Instance.RequestUnInstall(secretBookInfo.bookid);
        }
    }

    private void sellItem()
    {
        // Sells this page's book with a count of 1.
        SecretBookProxy.Instance.RequestSellSecretBook(secretBookInfo.bookid, 1);
    }

    void Start()
    {
        
    }
	
	void Update () {
	
	}
}
