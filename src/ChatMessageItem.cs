/*
 * Displays one chat message row: Awake caches the child widgets by path, and assigning Info lays
 * out the whole row from a ChatMessageInfo. The setter decides whether a portrait is shown from
 * the channel and sender, fills the channel and name labels, and then builds either a voice bubble
 * (fetched asynchronously) with floor badges or a plain text body. It then measures the content
 * label, caps its width, sizes the bubble to fit, and mirrors everything to the right side when
 * the sender is the local player. Awake must have run before Info is set, and Height is only
 * meaningful after Info is set.
 */
using System;
using UnityEngine;
using Debug = GameLog;

public class ChatMessageItem : MonoBehaviour
{
	private Vector3 leftVipPos = new Vector3(247, -24, 0);

	/// <summary>
	/// Only leftNamePos1 and rightNamePos1 are read by the setter: the first for other players'
	/// messages, the second for the local player's own.
	/// </summary>
	private Vector3 leftNamePos1 = new Vector3(200, -24, 0);
	private Vector3 leftNamePos2 = new Vector3(245, -24, 0);

	private Vector3 rightVipPos = new Vector3(-188, -24, 0);

	private Vector3 rightNamePos1 = new Vector3(-200, -24, 0);
	private Vector3 rightNamePos2 = new Vector3(-245, -24, 0);

	private ChatMessageInfo info;

	/// <summary>
	/// Icon of the portrait last requested, so reassigning a message with the same icon skips the
	/// reload; it starts at 0, so a message whose icon is 0 starts no load.
	/// </summary>
	private int iconID;

	private Transform contentTF;
	private GameObject iconGO;
	private UISprite iconSprite;
	private UITexture iconTexture;

	private UISprite channelSprite;
	private UILabel channelLabel;

	private UILabel nameLabel;
	private UISprite bgSprite;
	private UILabel contentLabel;

	private UISprite caiSprite;
	private SingleVoiceItem voiceItem;
	/// <summary>
	/// Generation counter bumped on every Info assignment; voice callbacks compare their captured
	/// copy against it to drop results from an earlier assignment.
	/// </summary>
	private int voiceRequest;


	private UITexture FloorSprite2;
	private UISprite FloorSprite;

	private UIButton policeIcon;
	private UIButton flowerIcon;


	/// <summary>
	/// 获取实例
	/// </summary>
	/// <returns></returns>
	public static ChatMessageItem GetItem()
	{
		// Loads the row prefab and attaches this component to it; the caller gets the new
		// component and must set Info before reading Height.
		GameObject go = Main.Instance.StartLoadGrid("UI_CHAT_MESSAGE_ITEM");
		go.AddComponent<ChatMessageItem>();
		ChatMessageItem item = go.GetComponent<ChatMessageItem>();

		return item;
	}

	public ChatMessageInfo Info
	{
		get { return info; }
		set
		{
			info = value;
			// The text tag is only stripped when the content starts with it, but Replace then
			// removes every occurrence, and it edits the passed-in info object itself.
			if (info.content.IndexOf(VoiceManager.TXT_TAG) == 0)
			{
				info.content = info.content.Replace(VoiceManager.TXT_TAG, string.Empty);
			}
			bool isText = false;
			FloorSprite.gameObject.SetActive(false);
			FloorSprite2.gameObject.SetActive(false);
			// Bumping the counter before discarding the current voice item makes any still-pending
			// voice load from an earlier assignment destroy its own item when it arrives.
			voiceRequest++;
			if (voiceItem)
			{
				voiceItem.Dispose();
				DestroyImmediate(voiceItem.gameObject);
			}

			// These messages have no sender (system, or guild and paopao messages with userID
			// 0). They get no portrait, the content shifts left, and the text may be up to 490
			// wide instead of 408.
			if (info.channel == (int)ChatChannel.SYSTEM ||
					(info.channel == (int)ChatChannel.GUILD && info.userID == 0) ||
					(info.channel == (int)ChatChannel.PAOPAO && info.userID == 0))
			{
				contentTF.localPosition = new Vector3(-100, 0, 0);
				iconGO.SetActive(false);
				isText = true;
			}
			else
			{
				contentTF.localPosition = Vector3.zero;
				iconGO.SetActive(true);

				//头像
				int avatarID = info.avatarID;
				// An avatar with no hero config entry hides the flower button.
				if(!ConfigManager.Instance.heroConfMap.ContainsKey(avatarID))
				{
					flowerIcon.gameObject.SetActive(false);
					avatarID = 1001;
				}
				else
				{
					flowerIcon.gameObject.SetActive(true);
				}
				
				// The portrait texture is requested only when the icon differs from the last one;
				// OnLoad applies it when it arrives.
				if (iconID != (int)info.icon)
				{
					iconID = (int)info.icon;
					TextureLoader.Load(AssetUtil.GetHeroFightIconUrl(iconID), OnLoad);
				}
			}


			//频道
			switch (info.channel)
			{
				case (int)ChatChannel.CURRENT:
					channelLabel.text = LanguageXml.GetLanguage("区域");
					break;
				case (int)ChatChannel.SYSTEM:
					channelLabel.text = LanguageXml.GetLanguage("系统");
					break;
				case (int)ChatChannel.WORLD:
					channelLabel.text = LanguageXml.GetLanguage("世界");
					break;
				case (int)ChatChannel.CAMP:
					channelLabel.text = LanguageXml.GetLanguage("阵营");
					break;
				case (int)ChatChannel.GUILD:
					channelLabel.text = LanguageXml.GetLanguage("门派");
					break;
				case (int)ChatChannel.TEAM:
					channelLabel.text = LanguageXml.GetLanguage("队伍");
					break;
				case (int)ChatChannel.PRIVATE:
					channelLabel.text = LanguageXml.GetLanguage("私聊");
					break;
				case (int)ChatChannel.PAOPAO:
					channelLabel.text = LanguageXml.GetLanguage("泡泡");
					break;
			}
			nameLabel.text = info.userName;

			// Voice messages fill the content label with blank lines so the label, and the bubble
			// sized from it, reserve room for the voice widget, with the experience line below
			// that space.
			if (info.content.IndexOf(VoiceManager.VOICE_TAG) == 0)
			{
				if (info.exp > 0)
				{
					contentLabel.text = LanguageXml.GetLanguage("                        \n\n\n\n(经验值+") + info.exp + ") ";
				}
				else
				{
					contentLabel.text = "                        \n\n\n";
				}

				string voiceContent = info.content.Replace(VoiceManager.VOICE_TAG, string.Empty);
				// The payload after the voice tag is split on '|' and needs at least three parts:
				// "a|b|c" builds a model from "a", an empty string and "c", and part 1 is ignored.
				// With fewer parts no voice widget is made, but the blank text remains.
				string[] tempArr = voiceContent.Split('|');
				if (tempArr.Length > 2)
				{
					SingleVoiceModel voiceModel = new SingleVoiceModel(tempArr[0], string.Empty, tempArr[2]);

					// Captures the generation at request time, so the callback can tell if Info
					// was reassigned meanwhile.
					int request = voiceRequest;
					SingleVoiceItem.GetItem((svi) =>
					{
						// A stale result is disposed and destroyed instead of being shown.
						if (request != voiceRequest)
						{
							svi.Dispose();
							DestroyImmediate(svi.gameObject);
							return;
						}
						// Drops any voice item that is already present so only one stays attached
						// under contentTF.
						if (voiceItem)
						{
							voiceItem.Dispose();
							DestroyImmediate(voiceItem.gameObject);
						}
						voiceItem = svi;
						voiceItem.Info = voiceModel;
						voiceItem.transform.parent = contentTF;
						if (info.userID == Global.ActorInfo.UserID)
						{
							voiceItem.transform.localPosition = new Vector3(-196, -100, 0);
							voiceItem.Reverse = true;
						}
						else
						{
							voiceItem.transform.localPosition = new Vector3(195, -100, 0);
						}
					}
					);
				}

				// A floor above zero shows one badge: FloorSprite2 for floors the config marks as
				// reward floors, FloorSprite otherwise. Zero or less clears both labels; both
				// sprites are already hidden earlier in the setter.
				if (info.floor > 0)
				{
					if (ConfigManager.Instance.GetIsReardFloor(info.floor))
					{
						FloorSprite.gameObject.SetActive(false);
						FloorSprite2.gameObject.SetActive(true);
						UILabel label = CommonUtil.GetComponent<UILabel>(FloorSprite2.transform, "Label");
						label.text = LanguageXml.GetLanguage("恭喜抢到") + info.floor + LanguageXml.GetLanguage("楼");
					}
					else
					{
						FloorSprite.gameObject.SetActive(true);
						FloorSprite2.gameObject.SetActive(false);
						UILabel label = CommonUtil.GetComponent<UILabel>(FloorSprite.transform, "Label");
						label.text = LanguageXml.GetLanguage("抢到") + info.floor + LanguageXml.GetLanguage("楼");

					}
				}
				else
				{
					UILabel label = CommonUtil.GetComponent<UILabel>(FloorSprite2.transform, "Label");
					label.text = string.Empty;
					label = CommonUtil.GetComponent<UILabel>(FloorSprite.transform, "Label");
					label.text = string.Empty;
				}
			}
			else
			{
				if (info.exp > 0)
				{
					contentLabel.text = info.content + LanguageXml.GetLanguage("\n(经验值+") + info.exp + ") ";
				}
				else
				{
					contentLabel.text = info.content;
				}

				FloorSprite.gameObject.SetActive(false);
				FloorSprite2.gameObject.SetActive(false);
			}
			// First measures the text's natural width. If it exceeds the limit it switches to a
			// fixed width that wraps and grows in height: natural width 600 with limit 408 gives
			// width 408 and a taller label.
			contentLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
			contentLabel.ProcessText();
			int textWidth = 408;
			if (isText)
			{
				textWidth = 490;
			}
			if (contentLabel.width > textWidth)
			{
				contentLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
				contentLabel.width = textWidth;
			}
			contentLabel.ProcessText();

			// The local player's own messages are mirrored to the right side.
			if (info.userID == Global.ActorInfo.UserID)
			{
				iconSprite.transform.localPosition = new Vector3(-48f, -48f, 0);
				iconTexture.transform.localPosition = new Vector3(-48f, -48f, 0);

				channelSprite.transform.localPosition = new Vector3(-147f, -22, 0);
				channelLabel.transform.localPosition = new Vector3(-147f, -24, 0);

				if (voiceItem)
				{
					voiceItem.transform.localPosition = new Vector3(-196, -100, 0);
					voiceItem.Reverse = true;
				}


				nameLabel.pivot = UIWidget.Pivot.Right;
				nameLabel.transform.localPosition = rightNamePos1;

				// Right-aligns the text so its right edge stays at x = -118: a label width of 200
				// gives x = -318.
				contentLabel.transform.localPosition = new Vector3(-118 - contentLabel.width, -60, 0);

				// The x scale of -1 flips the bubble graphic horizontally; the bubble adds 30 to
				// the label width and 18 to its height as padding.
				bgSprite.transform.localScale = new Vector3(-1, 1, 1);
				bgSprite.transform.localPosition = new Vector3(-100, -50, 0);
				bgSprite.width = contentLabel.width + 30;
				bgSprite.height = contentLabel.height + 18;

				// Own messages never show the report and flower buttons.
				caiSprite.gameObject.SetActive(false);
				FloorSprite2.transform.localPosition = new Vector3(-438, -115f, 0);
				// Puts the badge near the bubble's bottom: bubble y -50 and height 100 give y =
				// -50 - 100 + 22 = -128.
				FloorSprite.transform.localPosition = new Vector3(-376, bgSprite.transform.localPosition.y - bgSprite.height + 22, 0);
			}
			else
			{
				iconSprite.transform.localPosition = new Vector3(48f, -48f, 0);
				iconTexture.transform.localPosition = new Vector3(48f, -48f, 0);

				channelSprite.transform.localPosition = new Vector3(147, -22, 0);
				channelLabel.transform.localPosition = new Vector3(147, -24, 0);

				if (voiceItem)
				{
					voiceItem.transform.localPosition = new Vector3(195, -100, 0);
				}

				nameLabel.pivot = UIWidget.Pivot.Left;
				nameLabel.transform.localPosition = leftNamePos1;

				contentLabel.transform.localPosition = new Vector3(118, -60, 0);

				bgSprite.transform.localScale = new Vector3(1, 1, 1);
				bgSprite.transform.localPosition = new Vector3(100, -50, 0);
				bgSprite.width = contentLabel.width + 30;
				bgSprite.height = contentLabel.height + 18;

				// The report and flower buttons are shown only for messages that have a sender.
				caiSprite.gameObject.SetActive(!isText);
				caiSprite.transform.localPosition = new Vector3(653, -73, 0);

				policeIcon.transform.localPosition = new Vector3(-80f, 0);
				flowerIcon.transform.localPosition = new Vector3(-3.5f, 0);

				FloorSprite2.transform.localPosition = new Vector3(438, -115f, 0);
				FloorSprite.transform.localPosition = new Vector3(368, bgSprite.transform.localPosition.y - bgSprite.height + 22, 0);
			}
		}
	}

	public int Height
	{
		// Adds 66 to the label height for the name and channel row and the padding; it reads
		// contentLabel, so Info must already be set.
		get { return contentLabel.height + 66; }
	}


	/// <summary>
	/// All widget paths are relative to this row. The report button is hidden and the flower button
	/// moved to its spot, so the flower button alone takes the first position.
	/// </summary>
	public void Awake()
	{
		contentTF = transform.Find("content");
		iconGO = transform.Find("icon").gameObject;
		iconSprite = CommonUtil.GetComponent<UISprite>(transform, "icon/iconSprite");
		iconTexture = CommonUtil.GetComponent<UITexture>(transform, "icon/iconTexture");

		channelSprite = CommonUtil.GetComponent<UISprite>(transform, "content/channelSprite");
		channelLabel = CommonUtil.GetComponent<UILabel>(transform, "content/channelLabel");
		nameLabel = CommonUtil.GetComponent<UILabel>(transform, "content/nameLabel");
		bgSprite = CommonUtil.GetComponent<UISprite>(transform, "content/bgSprite");
		contentLabel = CommonUtil.GetComponent<UILabel>(transform, "content/contentLabel");
		caiSprite = CommonUtil.GetComponent<UISprite>(transform, "content/caiSprite");

		FloorSprite2 = CommonUtil.GetComponent<UITexture>(transform, "content/FloorSprite2");
		FloorSprite = CommonUtil.GetComponent<UISprite>(transform, "content/FloorSprite");

		policeIcon = CommonUtil.GetComponent<UIButton>(caiSprite.transform, "police_icon");
		flowerIcon = CommonUtil.GetComponent<UIButton>(caiSprite.transform, "flower_icon");
		policeIcon.gameObject.SetActive(false);
		flowerIcon.transform.localPosition = policeIcon.transform.localPosition;
		UIEventListener.Get(policeIcon.gameObject).onClick = OnPoliceHandler;
		UIEventListener.Get(flowerIcon.gameObject).onClick = OnFlowerHandler;
	}

	private void OnLoad(Texture2D texture)
	{
		// The texture arrives asynchronously, so the widget reference is checked before use.
		if (iconTexture != null)
		{
			iconTexture.mainTexture = texture;
		}
	}

	/// <summary>
	/// Asks for confirmation first; SendPolice runs only if the player confirms.
	/// </summary>
	private void OnPoliceHandler(GameObject obj)
	{
		////发送举报
		Alert.Show(LanguageXml.GetLanguage("确认对[ff0000]") + info.userName + LanguageXml.GetLanguage("[-]的本次言论进行举报吗，核实后对方可能会受到禁言处罚！"), SendPolice,
		null, string.Empty, string.Empty, string.Empty, false, false, null, false, null);
	}

	private void SendPolice()
	{
		// Sends the reported sender's user ID and the message channel to the server.
		SocketManager.Send(6106u, new object[] { Info.userID, info.channel });
	}

	/// <summary>
	/// Builds the target's relation data from the message, refuses during battle scenes, and
	/// otherwise opens the flower panel, passing false for its first flag when in camp mode or
	/// while a faction battle is active.
	/// </summary>
	private void OnFlowerHandler(GameObject obj)
	{
		RelationInfo relationInfo = new RelationInfo(null);
		relationInfo.AvatarID = info.avatarID;
		relationInfo.UserID = info.userID;
		relationInfo.UserName = info.userName;
		relationInfo.icon = (int)info.icon;
		if (SceneManager.Instance.SceneType == SceneEnum.BATTLE)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前正在战斗中，请在战斗结束后再送花！"), 1.5f);
		}
		else
		{
			if (CampTuiController.isCamp || FactionBattleManager.primary != null)
			{
				ModuleManager.Show(ModuleEnum.UI_FLOWER_PANEL, relationInfo, false, false, true);
			}
			else
			{
				ModuleManager.Show(ModuleEnum.UI_FLOWER_PANEL, relationInfo, true, false, true);
			}
		}
	}
}
