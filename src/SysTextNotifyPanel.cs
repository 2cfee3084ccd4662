/*
 * Fills the announcement popup from the SYS_TXT notify configuration. The title goes to titleTxt,
 * and each heading in littleTitle is appended to the content label, followed by the lines of the
 * matching content group.
 */
using ProtoBuf;
using ProtoMsg;
using UnityEngine;
public class SysTextNotifyPanel : AppModule
{
    UILabel titleTxt;
    UILabel contentTxt;

    public SysTextNotifyPanel()
    {
    }

    protected override void OnAwake()
    {
        titleTxt = transform.Find("Parent/scrollview/title").GetComponent<UILabel>();
        contentTxt = transform.Find("Parent/scrollview/content").GetComponent<UILabel>();
        UIEventListener.Get(transform.Find("confirmBtn").gameObject).onClick = OnClosePanel;
        
        transform.Find("UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("公告");
        transform.Find("confirmBtn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("我知道了");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        ActiveSysMsgConf conf = ConfigManager.Instance.GetSysNotifyConf((int)SysNotfyType.SYS_TXT);
        titleTxt.text = conf.title;
        // i pairs the nth heading with the nth content list.
        int i = 0;
        int listCount = conf.content.Count;
        foreach (string sLittleTitle in conf.littleTitle )
        {
            contentTxt.text += sLittleTitle + "\n\r\n";
            // Each heading is followed by its own content section; nothing is added past the
            // last section.
            if (i < listCount)
            {
                foreach (string sContent in conf.content[i++])
                {
                    contentTxt.text += sContent + "\n";
                }
            }
            // A blank line closes every heading block, including headings that have no content
            // group.
            contentTxt.text += "\r\n";
        }
        base.OnShow();
    }

    private void OnClosePanel(GameObject go)
    {
        Hide();
    }

}
