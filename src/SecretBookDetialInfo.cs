/*
 * Module window that shows one secret book, or two side by side. OnAwake adds a
 * SecretBookChildDetialInfo to each of the leftPage and rightPage children and sets their static
 * labels. OnShow takes a SecretBookDetialModel from data and routes by openType: COMPARE fills
 * both pages, IN_BAG fills only the left and INSTALL fills only the right. OnHide clears both
 * pages and the stored books.
 */
using UnityEngine;
using ProtoBuf;
using ProtoMsg;

public class SecretBookDetialInfo : AppModule
{
    //左侧显示的宝物
    public bookInfo leftSecretBookInfo;
    //右侧显示的宝物
    public bookInfo rightSecretBookInfo;
    private SecretBookDetialType openType;

    private Transform clickClose;
    private Transform leftPage;
    private Transform rightPage;
    private SecretBookChildDetialInfo leftSecretBookChildDetialInfo;
    private SecretBookChildDetialInfo rightSecretBookChildDetialInfo;
    private SecretBookDetialModel secretBookDetialModel;

    protected override void OnAwake()
    {
        clickClose = transform.Find("clickClose");
        leftPage = transform.Find("leftPage");
        rightPage = transform.Find("rightPage");
        // Each child's Awake looks up this component on its parent transform.
        leftSecretBookChildDetialInfo = leftPage.gameObject.AddComponent<SecretBookChildDetialInfo>();
        rightSecretBookChildDetialInfo = rightPage.gameObject.AddComponent<SecretBookChildDetialInfo>();

        UIEventListener.Get(clickClose.gameObject).onClick = onClickClose;

        // These labels are set once. The button names are overwritten by the child's initBtns in
        // IN_BAG, COMPARE_RIGHT and INSTALL modes.
        transform.Find("leftPage/understandLevel/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("参悟等级：");
        transform.Find("leftPage/breakthroughLevel/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("突破等级：");
        transform.Find("leftPage/Sprite1/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("基础属性");
        transform.Find("leftPage/Sprite2/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("附加属性");
        transform.Find("leftPage/leftBtn/funName").GetComponent<UILabel>().text = LanguageXml.GetLanguage("参悟");
        transform.Find("leftPage/rightBtn/funName").GetComponent<UILabel>().text = LanguageXml.GetLanguage("出售");

        transform.Find("rightPage/understandLevel/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("参悟等级：");
        transform.Find("rightPage/breakthroughLevel/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("突破等级：");
        transform.Find("rightPage/Sprite1/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("基础属性");
        transform.Find("rightPage/Sprite2/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("附加属性");
        transform.Find("rightPage/leftBtn/funName").GetComponent<UILabel>().text = LanguageXml.GetLanguage("参悟");
        transform.Find("rightPage/rightBtn/funName").GetComponent<UILabel>().text = LanguageXml.GetLanguage("出售");
    }

    protected override void OnHide()
    {
        transform.gameObject.SetActive(false);

        leftSecretBookChildDetialInfo.Hide();
        rightSecretBookChildDetialInfo.Hide();
        leftSecretBookInfo = null;
        rightSecretBookInfo = null;
    }

    protected override void OnShow()
    {
        // Nothing happens when data is null. Any openType other than the three handled leaves both
        // pages as they were, although the window is still activated.
        if (data != null)
        {
            // data must be a SecretBookDetialModel; with any other type the cast yields null and
            // the next line throws.
            secretBookDetialModel = data as SecretBookDetialModel;
            openType = secretBookDetialModel.openType;
            leftSecretBookInfo = secretBookDetialModel.leftSecretBookInfo;
            rightSecretBookInfo = secretBookDetialModel.rightSecretBookInfo;

            switch (openType)
            {
                case SecretBookDetialType.COMPARE:
                    showAll();
                    break;
                case SecretBookDetialType.IN_BAG:
                    showLeft(openType);
                    // The unused page is hidden explicitly because an earlier compare may have
                    // left it active.
                    rightSecretBookChildDetialInfo.gameObject.SetActive(false);
                    break;
                case SecretBookDetialType.INSTALL:
                    showRight(openType);
                    leftSecretBookChildDetialInfo.gameObject.SetActive(false);
                    break;
            }

            transform.gameObject.SetActive(true);
        }
    }

    private void showAll()
    {
        showLeft(SecretBookDetialType.COMPARE_LEFT);
        // This must be set before showRight, because Show runs initCompare against it. The right
        // page then draws its arrows relative to the left book.
        rightSecretBookChildDetialInfo.slaveShowItemInfo = leftSecretBookInfo;
        showRight(SecretBookDetialType.COMPARE_RIGHT);
    }

    private void showLeft(SecretBookDetialType openType)
    {
        // The book is assigned before Show, because Show reads currentShowItemInfo into its own
        // field.
        leftSecretBookChildDetialInfo.currentShowItemInfo = leftSecretBookInfo;
        leftSecretBookChildDetialInfo.Show(openType);
        transform.gameObject.SetActive(true);
        leftSecretBookChildDetialInfo.gameObject.SetActive(true);
    }

    private void showRight(SecretBookDetialType openType)
    {
        rightSecretBookChildDetialInfo.currentShowItemInfo = rightSecretBookInfo;
        rightSecretBookChildDetialInfo.Show(openType);
        transform.gameObject.SetActive(true);
        rightSecretBookChildDetialInfo.gameObject.SetActive(true);
    }

    private void onClickClose(GameObject obj)
    {
        this.Hide();
    }

    void Start()
    {
        
    }
	
	void Update ()
    {
	
	}
}
