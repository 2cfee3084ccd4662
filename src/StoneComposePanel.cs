/*
 * Shows a stone compose popup whose public fields are set by the caller before Start runs. OnAwake
 * binds the close, one and all buttons and caches the count labels. Start then removes ButtonAll
 * when composeFrom is 0 and calls flush. Clicking the screen closes the panel, and ButtonOne
 * closes it only when composeFrom is 0. ClickAll, flush and Update contain no code, and
 * setTextNums writes three counts into the slot labels.
 */
using UnityEngine;
using ProtoMsg;

public class StoneComposePanel : AppModule
{
    private int stoneComposeNums = 3;
    //=============================be call before start()=====================
    //the itemid  
    public int stoneID = 0;
    // form 0：背包1：普通宝石 2：皇家宝石
    public int composeFrom = 0;
    // wearPos = stoneComposeSuitPos
    public int composeSuitPos = 0;
    // build pos = stoneComposeEquipPos
    public int composeEquipPos = 0;
    // the stone origin slot = stoneComposeSlot
    public int composeSlot = 0;
    // compose ID = stoneComposeID
    public int composeID = 0;
    // origin num = stoneComposeNums
    public int composeNums = 0;


    void Start()
    {

        // OnAwake has already run by now, so the composeFrom value that the caller set before
        // Start decides whether ButtonAll stays.
        if (composeFrom == 0)
        {
            // DestroyImmediate removes the button in this frame, together with the click listener
            // that OnAwake attached to it.
            DestroyImmediate(transform.Find("stoneCompose/ButtonAll").gameObject);
        }
        flush();
    }
    private UILabel label1;
    private UILabel label2;
    private UILabel label3;
    private UILabel label;
    // Use this for initialization
    //================================before this maybe=======================
    protected override void OnAwake()
    {
        // OnAwake runs before Start, so all listeners and labels exist by the time Start calls
        // flush. ButtonAll gets its listener here even if Start then destroys it.
        UIEventListener.Get(transform.Find("ScreenClick").gameObject).onClick = ClickClose;

        UIEventListener.Get(transform.Find("stoneCompose/ButtonOne").gameObject).onClick = ClickOne;
        UIEventListener.Get(transform.Find("stoneCompose/ButtonAll").gameObject).onClick = ClickAll;

        label1 = transform.Find("stoneCompose/1/num").gameObject.GetComponent<UILabel>();
        label2 = transform.Find("stoneCompose/2/num").gameObject.GetComponent<UILabel>();
        label3 = transform.Find("stoneCompose/3/num").gameObject.GetComponent<UILabel>();
        label = transform.Find("stoneCompose/main/num").gameObject.GetComponent<UILabel>();

        transform.Find("stoneCompose/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("山庄宝库");
        transform.Find("stoneCompose/ButtonOne/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("合成1个");
        transform.Find("stoneCompose/ButtonAll/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击屏幕任何地方关闭Tips");

    }

    //========================after  the  start()============================
    public void Update()
    {

    }

    void ClickClose(GameObject obj)
    {
        Hide();
    }

    void ClickOne(GameObject obj)
    {

        // For any composeFrom other than 0, this button has no effect.
        if (composeFrom == 0)
        {
            ClickClose(null);
        }
    }

    void ClickAll(GameObject obj)
    {

    }

    public void flush()
    {

    }
    /// <summary>
    /// Fills the three slot labels in order, 1 to 3, and leaves the main label unchanged.
    /// </summary>
    void setTextNums(int num1, int num2, int num3)
    {
        label1.text = num1.ToString();
        label2.text = num2.ToString();
        label3.text = num3.ToString();
    }
}
