/*
 * Draws one user row for the Paopao list panels: name, level, online text and a value from
 * rela_level, plus a selection mark and a lit or normal background. Assigning Info redraws the
 * labels, and IsSelected shows or hides the gg sprite, so the row's look follows those two
 * properties.
 */
using UnityEngine;

public class PaopaoUserListItem : MonoBehaviour
{
	private RelationInfo _Info;
	private UILabel NameLabel;
	private UILabel LevelLabel;
	private UILabel QmLabel;
	private UILabel OnlineLabel;
	private UISprite LightBg;
	private UISprite NormalBg;
	private UISprite gg;
	private bool _isSelected;

	private void Awake()
	{
		NameLabel = CommonUtil.GetComponent<UILabel>(base.transform, "nameLabel");
		LevelLabel = CommonUtil.GetComponent<UILabel>(base.transform, "levelLabel");
		QmLabel = CommonUtil.GetComponent<UILabel>(base.transform, "qmLabel");
		OnlineLabel = CommonUtil.GetComponent<UILabel>(base.transform, "onlineLabel");
		LightBg = CommonUtil.GetComponent<UISprite>(base.transform, "lightBg");
		NormalBg = CommonUtil.GetComponent<UISprite>(base.transform, "bg");
		gg = CommonUtil.GetComponent<UISprite>(base.transform, "gg");
	}

	public RelationInfo Info
	{
		get
		{
			return _Info;
		}
		set
		{
			// Stored before Show runs, because Show reads the field.
			_Info = value;
			Show();
		}
	}

	public bool IsSelected
	{
		get
		{
			return _isSelected;
		}
		set
		{
			_isSelected = value;
			gg.gameObject.SetActive(_isSelected);
		}
	}

	public bool IsLight
	{
		set
		{
			// The two backgrounds are set opposite to each other, so exactly one of them is
			// visible.
			LightBg.gameObject.SetActive(value);
			NormalBg.gameObject.SetActive(!value);
		}
	}

	private void Show()
	{
		NameLabel.text = _Info.UserName;
		LevelLabel.text = LanguageXml.GetLanguage("Lv：") + _Info.Level;
		OnlineLabel.text = ((!_Info.Online) ? string.Empty : LanguageXml.GetLanguage("在线"));
		// A rela_level of 0 shows a placeholder text instead of a number.
		if (Info.rela_level > 0u)
		{
			QmLabel.text = LanguageXml.GetLanguage("亲密度：") + Info.rela_level;
		}
		else
		{
			QmLabel.text = LanguageXml.GetLanguage("亲密度：--");
		}
	}
}
