/*
 * Gift-card redemption panel: OnAwake wires the input field, the close and exchange buttons and
 * the localized labels, OnChange keeps the typed code within MAX_LEN characters, and
 * OnExchangeClick checks the code and sends it to the server as a stUsePcard_CS message.
 */
using UnityEngine;
using System.Text.RegularExpressions;
public class CdKeyExchangePanel : AppModule
{
    private UIInput cdkeyInput;
	/// <summary>
	/// Anchored at both ends and needs one or more ASCII letters, digits or hyphens, so "AB12-CD"
	/// passes while "AB 12" and the empty string fail.
	/// </summary>
	private const string REGEX_STR = "^[A-Za-z0-9-]+$";
	private Regex regex;
    private string DEFAULT_TEXT = LanguageXml.GetLanguage( "请输入礼品卡");
	private const int MAX_LEN = 32;

    protected override void  OnAwake()
    {
        cdkeyInput = transform.Find("inputSprite").gameObject.GetComponent<UIInput>() as UIInput;
        cdkeyInput.defaultText = DEFAULT_TEXT;
        EventDelegate.Add(cdkeyInput.onChange, OnChange);  

        UIEventListener.Get(transform.Find("closeBtn").gameObject).onClick = OnCloseClick;
        UIEventListener.Get(transform.Find("exchangeBtn").gameObject).onClick = OnExchangeClick;

		regex = new Regex(REGEX_STR);
		(transform.Find("UILabel_0").gameObject.GetComponent<UILabel>() as UILabel).text = LanguageXml.GetLanguage("输入礼品卡");
		(transform.Find("closeBtn/UILabel_2").gameObject.GetComponent<UILabel>() as UILabel).text = LanguageXml.GetLanguage("取消");
		(transform.Find("exchangeBtn/UILabel_1").gameObject.GetComponent<UILabel>() as UILabel).text = LanguageXml.GetLanguage("确定");

        base.OnAwake();
    }

    /// 输入框文字变化时的处理器.
    private void OnChange()
    {
		var value = cdkeyInput.value;
		if (value.Length > MAX_LEN)
		{
			cdkeyInput.value = StringUtil.CheckStrLen(value, MAX_LEN);
		}
    }

    private void OnCloseClick(GameObject go)
    {
        Hide();
    }

    private void OnExchangeClick(GameObject go)
    {
		string cdkey = cdkeyInput.value;
		// The placeholder text counts as empty, so an untouched field shows a prompt instead of
		// being sent.
		if(cdkey == DEFAULT_TEXT || cdkey == string.Empty)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请输入礼品卡！"),1.5f); 
			return;
		}
		// No reply is handled in this class, and the panel stays open after the request is sent.
		if (regex.IsMatch(cdkey))
		{
			ProtoMsg.stUsePcard_CS msg = new ProtoMsg.stUsePcard_CS();
			msg.cardno = cdkey;
			ProtoManager.Send<ProtoMsg.stUsePcard_CS>(msg);
		}
		else 
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("礼品卡中含有非法字符！"),1.5f); 
			return;
		}
    }
}
