/*
 * Fills a notice page from the first ActiveNews config whose type is 2, or hides the page when
 * there is none; Show and Hide only toggle the root object.
 */
using UnityEngine;

public class NewNotifyPage
{
    private GameObject gameObject;

    public NewNotifyPage(Transform tranform)
    {
        gameObject = tranform.gameObject;

        foreach (ActiveSysMsgConf conf in SingletonInstance<ConfigManager>.Instance.ActiveNews)
        {
            if (conf.type == 2)
            {
                tranform.Find("scrollview/title").gameObject.GetComponent<UILabel>().text = conf.title;

                UILabel lable = tranform.Find("scrollview/content").gameObject.GetComponent<UILabel>();
                int i = 0;
                // littleTitle and content are parallel lists: the i-th subtitle is followed by
                // every line of content[i], and each block ends with a blank line. Text is
                // appended to whatever the label already holds.
                foreach (string litleTitle in conf.littleTitle)
                {
                    lable.text = lable.text + litleTitle + "\n\r\n";

                    foreach (string formBacth in conf.content[i])
                    {
                        lable.text = lable.text + formBacth + "\n";
                    }

                    i++;
                    lable.text += "\r\n";
                }

                return;
            }
        }

        this.Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
