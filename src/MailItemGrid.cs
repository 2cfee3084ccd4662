/*
 * List row for one mail, showing its title, a fixed system-mail label, a reward icon and the
 * creation time. The factory gets the row object from Main's grid loader and adds this component.
 * Awake finds the labels and creates a scaled ItemGrid child. Assigning mailItemModel redraws the
 * row.
 */
using UnityEngine;

/// <summary>
/// 邮件条目
/// </summary>

public class MailItemGrid : MonoBehaviour
{
    private WWW www;
    private int iconID;
    private UISprite _icon;
    private UILabel _titleTxt;
    private UILabel _contentTxt;
    private UILabel _timeTxt;
    private ItemGrid _itemGrid;
    private MailItemModel _mailItemModel;
    public static MailItemGrid GetMailItemGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("MailItemGrid");
        go.AddComponent<MailItemGrid>();
        return go.GetComponent <MailItemGrid>();
    }

    public void Awake()
    {
        _icon        = CommonUtil.GetComponent<UISprite>(transform, "icon");
        _titleTxt    = CommonUtil.GetComponent<UILabel>(transform, "Info/titleTxt");
        _contentTxt  = CommonUtil.GetComponent<UILabel>(transform, "Info/contentTxt");
        _timeTxt     = CommonUtil.GetComponent<UILabel>(transform, "Info/timeTxt");
        _itemGrid    = ItemGrid.GetItemGrid();
        _itemGrid.gameObject.transform.parent        = transform;
        _itemGrid.gameObject.transform.localScale    = new Vector3(0.7f, 0.7f);
        _itemGrid.transform.localPosition = new Vector3(-806f, 185f, 0f);
        _itemGrid.Select = false;

         transform.Find("Info/UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("主题：");
    }

    private void UpdateView()
    {
        _titleTxt.text = _mailItemModel.title;
        _contentTxt.text = _mailItemModel.content;
        if (_mailItemModel.mailState == 1)
        {
            _contentTxt.text  = LanguageXml.GetLanguage("系统邮件");
        }

        _contentTxt.text  = LanguageXml.GetLanguage("系统邮件");

		ItemSimpleInfo itemSimple  = new ItemSimpleInfo(null);
        itemSimple.ID = 100010;

		// The first reward supplies the icon, and a mail with no rewards shows item ID 100010.
		if (_mailItemModel.rewardList.Count > 0)
		{
		    itemSimple = _mailItemModel.rewardList[0];
		}
		else
		{
			itemSimple.ID = 100010;
		}
        _itemGrid.Info = itemSimple.Info;

        NguiUtil.BringToTop(gameObject, _itemGrid.gameObject);

        // createTime is counted in seconds from 1970-01-01 UTC and then shifted eight hours ahead.
        // For example, 0 displays 1970-01-01 08:00:00 in the current culture's format.
        System.DateTime dt; string time; System.DateTime dt1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        dt = dt1970.AddHours(8f).AddSeconds(_mailItemModel.createTime);
        time = dt.ToString();
		_timeTxt.text = time;
    }

    public MailItemModel mailItemModel
    {
        get { return _mailItemModel; }
        set
        {
            _mailItemModel = value;
            UpdateView();
        }
    }
}
