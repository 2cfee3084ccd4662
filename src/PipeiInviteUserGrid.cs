/*
 * Displays one row of the invite list. Setting GuildMemberInfo or RelationInfo stores the record
 * and fills the name, a "Lv." level and an online label, green when online and grey when offline.
 * Select shows or hides the highlight sprite. The panel reads the stored record back when the row
 * is clicked.
 */
using UnityEngine;
using ProtoBuf;
using ProtoMsg;

public class PipeiInviteUserGrid : MonoBehaviour
{
	private stGuildMember guildMemberInfo;
	private RelationInfo relationInfo;

	/// <summary>
	/// Write-only; each assignment looks up selectSprite by path again.
	/// </summary>
	public bool Select
	{
		set
		{
			CommonUtil.GetComponent<UISprite>(transform, "selectSprite").gameObject.SetActive(value);
		}
	}

	public stGuildMember GuildMemberInfo
	{
		get { return guildMemberInfo; }
		set
		{
			guildMemberInfo = value;
			CommonUtil.GetComponent<UILabel>(transform, "nameLabel").text = guildMemberInfo.membername;
			CommonUtil.GetComponent<UILabel>(transform, "levelLabel").text = "Lv." + guildMemberInfo.level;
			if (guildMemberInfo.byonline != 0)
			{
				CommonUtil.GetComponent<UILabel>(transform, "onlineLabel").text = NguiUtil.GetColorString(LanguageXml.GetLanguage("在线"), Color.green);
			}
			else
			{
				CommonUtil.GetComponent<UILabel>(transform, "onlineLabel").text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线"), Color.grey);
			}
		}
	}

	public RelationInfo RelationInfo
	{
		get { return relationInfo; }
		set
		{
			this.relationInfo = value;
			CommonUtil.GetComponent<UILabel>(transform, "nameLabel").text = value.UserName;
			CommonUtil.GetComponent<UILabel>(transform, "levelLabel").text = "Lv." + value.Level;
			if (relationInfo.Online)
			{
				CommonUtil.GetComponent<UILabel>(transform, "onlineLabel").text = NguiUtil.GetColorString(LanguageXml.GetLanguage("在线"), Color.green);
			}
			else
			{
				CommonUtil.GetComponent<UILabel>(transform, "onlineLabel").text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线"), Color.grey);
			}
		}
	}
}
