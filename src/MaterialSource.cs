/*
 * Tip popup that shows an item's configured name under fixed localized captions and hides itself
 * when the screen is clicked.
 */
using UnityEngine;

public class MaterialSource : AppModule
{


    private UILabel namess;

    private int matID;

    /// <summary>
    /// Setting the id reloads the name label at once through flush, so it must be set after OnAwake
    /// has found the label.
    /// </summary>
    public int MATID {
        set {
            matID = value;
            flush ();
        }
    }

    protected override void OnAwake ()
    {
        // 设置关闭提示框按钮
        UIEventListener.Get(transform.Find("ScreenClick").gameObject).onClick = this.ClickClose;
        namess = transform.Find("Sprite/name").gameObject.GetComponent<UILabel>();
        transform.Find("Sprite/sourceLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("来源:");
        transform.Find("Sprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击屏幕任何地方关闭tips");
    }

    void Update () {
         
    }

    void ClickClose(GameObject obj)
    {
         Debug.Log("has close!!!!!!!!!!");
        Hide();
    }

    void flush()
    {
       ItemConf itc = SingletonInstance<ConfigManager>.Instance.getItemByID(matID);
        namess.text = itc.Name;
    }

}
