/*
 * Settings window for the chat channels that are shown and the channels whose voice plays by
 * itself, plus two extra boxes in OtherGrid. OnAwake appends the UserID to the PlayerPrefs keys
 * and strips unneeded boxes and grid layouts. OnShow places the boxes and sets defaults, then
 * CheckLocalCache overrides them from PlayerPrefs, pushes them into ChatSettingManager and asks
 * the server for box_1's state. OnHide writes every state back to ChatSettingManager, to
 * PlayerPrefs as "|"-joined strings, to SettingManager, and to the server when box_1 changed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ChatSettingPanel : AppModule{
    /// <summary>
    /// Indexed by channel number: entries 0 and 1 are empty so that index i lines up with box_i.
    /// OnShow reads only entries 2 to 6.
    /// </summary>
    private string[] NameStr;
	private string[] OtherNameStr;
	/// <summary>
	/// Positions for boxes 2 to 6, stored at index i-2: three per row, 270 apart, with the second
	/// row at y -80. For example, box_5 reads index 3 and lands at (0, -80).
	/// </summary>
	private List<int> btmXList;
    private List<int> btmYList;
    /// <summary>
    /// Key prefixes. OnAwake completes them by appending the UserID, so each account keeps its own
    /// settings.
    /// </summary>
    private string LOCAL_CHAT_CHANNEL;
    private string LOCAL_VOICE_CHANNEL;

	private string LOCAL_AUTO_PLAY_VOICE;
	
	public ChatSettingPanel()
    {
        NameStr = new string[] { "",
                                "", 
                                LanguageXml.GetLanguage("世界频道"),
                                LanguageXml.GetLanguage("阵营频道"),
                                LanguageXml.GetLanguage("门派频道"),
                                LanguageXml.GetLanguage("队伍频道"),
                                LanguageXml.GetLanguage("私聊频道"),
                                LanguageXml.GetLanguage("区域频道")
        };

		OtherNameStr = new string[]{
			LanguageXml.GetLanguage("免疫泡泡"),
			LanguageXml.GetLanguage("自动购买传音符")
		};

        btmXList = new System.Collections.Generic.List<int>(6);
        btmXList.Add(0);
        btmXList.Add(270);
        btmXList.Add(540);
        btmXList.Add(0);
        btmXList.Add(270);
        btmXList.Add(540);

        btmYList = new System.Collections.Generic.List<int>(6);
        btmYList.Add(0);
        btmYList.Add(0);
        btmYList.Add(0);
        btmYList.Add(-80);
        btmYList.Add(-80);
        btmYList.Add(-80);

        LOCAL_CHAT_CHANNEL = "localChatChannel";
        LOCAL_VOICE_CHANNEL = "localVoiceChannel";
		LOCAL_AUTO_PLAY_VOICE = "localAutoPlayVoice";
    }
    protected override void OnAwake()
    {
        this.isStopTracking = false;
        CloseButton.AddCloseButton(this.transform, new Action(this.Hide),
            cb =>
            {
                // Screen width scaled to a height of 1080. At 1920x1080 the width stays 1920, so
                // the close button sits at x = 960 minus the panel's own x, and y = 540.
                float width = Screen.width*(1080.0f/Screen.height);
                cb.transform.localPosition = new Vector3(width / 2 - this.transform.localPosition.x, 540, 0);
            });

        this.LOCAL_CHAT_CHANNEL = this.LOCAL_CHAT_CHANNEL + Global.ActorInfo.UserID;
        this.LOCAL_VOICE_CHANNEL = this.LOCAL_VOICE_CHANNEL + Global.ActorInfo.UserID;
		this.LOCAL_AUTO_PLAY_VOICE = this.LOCAL_AUTO_PLAY_VOICE + Global.ActorInfo.UserID;

        //标题使用panel的物体，需要把多余的删掉
        UnityEngine.Object.Destroy(transform.Find("Panel/ChannelGrid/box_7").gameObject);
        UnityEngine.Object.Destroy(transform.Find("Panel/VoiceGrid/box_7").gameObject);

        // Removing the UIGrid components stops them laying out the children, so the positions
        // OnShow sets by hand stay as they are.
        UnityEngine.Object.Destroy(transform.Find("Panel/ChannelGrid").GetComponent<UIGrid>());
        UnityEngine.Object.Destroy(transform.Find("Panel/VoiceGrid").GetComponent<UIGrid>());

		transform.Find("Panel/OtherGrid/box_1").gameObject.SetActive(false); // 购买传音符一期先屏蔽
		
        // 标题
		transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("聊天设置");
		transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("聊天频道选择：");
		transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("自动播放语音频道选择：");
		
    }

	protected override void OnShow() {
		// By default every shown channel is checked; the voice boxes below start unchecked.
		for (int i = 2; i <= 6; i++)
        {
			GameObject gameObjectControl = transform.Find("Panel/ChannelGrid/box_" + i).gameObject;
            gameObjectControl.transform.localPosition = new Vector3(btmXList[i-2], btmYList[i-2], 0);

            ChatCheckBox checkBoxControl = gameObjectControl.GetComponent<ChatCheckBox>();
            checkBoxControl.Text = NameStr[i];
            checkBoxControl.Selected = true;
        }
		

        for (int k = 2; k <= 6; k++)
        {
			GameObject gameObjectControl = transform.Find("Panel/VoiceGrid/box_" + k).gameObject;
            gameObjectControl.transform.localPosition = new Vector3(btmXList[k - 2], btmYList[k - 2], 0);

            ChatCheckBox checkBoxControl = gameObjectControl.GetComponent<ChatCheckBox>();
			checkBoxControl.Text = NameStr[k];
			checkBoxControl.Selected = false;
        }

		for (int i = 0; i < 2; i++) {
			GameObject gameObjectControl = transform.Find("Panel/OtherGrid/box_" + i).gameObject;
			ChatCheckBox checkBoxControl = gameObjectControl.GetComponent<ChatCheckBox>();
            checkBoxControl.Text = OtherNameStr[i];
		}

        // Runs last so that saved values replace the defaults just set.
        CheckLocalCache();
	}

    private void CheckLocalCache()
    {
        // The saved string has the form "0|1|a|b|c|d|e", as written by OnHide. Entries 0 and 1 are
        // skipped, so entry i drives box_i and channel i. For example, "0|1|1|0|1|1|1" leaves only
        // box_3 unchecked.
        if (PlayerPrefs.HasKey(LOCAL_CHAT_CHANNEL))
        {
            String str = PlayerPrefs.GetString(LOCAL_CHAT_CHANNEL);
            string[] strArray = str.Split(new char[]{'|'});
            int strLength = strArray.Length;
            for (int i = 2; i < strLength; i++) {
                GameObject gameObjectControl = transform.Find("Panel/ChannelGrid/box_" + i).gameObject;
                ChatCheckBox checkBoxControl = gameObjectControl.GetComponent<ChatCheckBox>();
                bool isShow = strArray[i] == "1";
				checkBoxControl.Selected = isShow;
				ChatSettingManager.Instance.SetChannelState(i, isShow);
            }
        }

        if (PlayerPrefs.HasKey(LOCAL_VOICE_CHANNEL))
        {
            String str = PlayerPrefs.GetString(LOCAL_VOICE_CHANNEL);
            string[] strArray = str.Split(new char[] { '|' });
            int strLength = strArray.Length;
            for (int i = 2; i < strLength; i++)
            {
                GameObject gameObjectControl = transform.Find("Panel/VoiceGrid/box_" + i).gameObject;
                ChatCheckBox checkBoxControl = gameObjectControl.GetComponent<ChatCheckBox>();
                bool isShow = strArray[i] == "1";
				checkBoxControl.Selected = isShow;
				ChatSettingManager.Instance.SetVoiceState(i, isShow);
            }
        }

        GameObject gameObjectControl2 = transform.Find("Panel/OtherGrid/box_0").gameObject;
        ChatCheckBox checkBoxControl2 = gameObjectControl2.GetComponent<ChatCheckBox>();
        // A PaopaoIsShow value of 1 means the box is checked.
        checkBoxControl2.Selected = SettingManager.Instance.PaopaoIsShow == 1;
		
		// 自动购买传音符请求
		SocketManager.AddCmdListener(6111, onChannelState);
		SocketManager.Send(6110);
	}
	
	/// <summary>
	/// box_1's state as the server last reported it. OnHide sends a request only when the box
	/// differs from it.
	/// </summary>
	private bool autoBuyVoiceState = false; // 自动购买传音符初始状态

	private void onChannelState(BaseEvent e) {
		SocketEvent eve = (SocketEvent)e;
		Cmd_6111 cmd = new Cmd_6111(eve.Data);
		GameObject gameObjectControl2 = transform.Find("Panel/OtherGrid/box_1").gameObject;
        ChatCheckBox checkBoxControl2 = gameObjectControl2.GetComponent<ChatCheckBox>();
		checkBoxControl2.Selected = cmd.isAutoBuyVoice;
		autoBuyVoiceState = checkBoxControl2.Selected;
	}

    protected override void OnHide() {
        base.OnHide();

		SocketManager.RemoveCmdListener(6111, onChannelState);
        // The "0|1" prefix fills indices 0 and 1, so index i of the saved string matches box_i
        // when CheckLocalCache reads it back.
        String channelStates = "0|1";
        String voiceStates = "0|1";
        for (int i = 2; i <= 6; i++)
        {
            GameObject gameObjectControl = transform.Find("Panel/ChannelGrid/box_" + i).gameObject;
            ChatCheckBox checkBoxControl = gameObjectControl.GetComponent<ChatCheckBox>();
            String boxState = checkBoxControl.Selected ? "1" : "0";
            channelStates = channelStates + "|" + boxState;
			ChatSettingManager.Instance.SetChannelState(i, checkBoxControl.Selected);

            gameObjectControl = transform.Find("Panel/VoiceGrid/box_" + i).gameObject;
            checkBoxControl = gameObjectControl.GetComponent<ChatCheckBox>();
            boxState = checkBoxControl.Selected ? "1" : "0";
            voiceStates = voiceStates + "|" + boxState;
			ChatSettingManager.Instance.SetVoiceState(i, checkBoxControl.Selected);
        }
        PlayerPrefs.SetString(LOCAL_CHAT_CHANNEL, channelStates);
        PlayerPrefs.SetString(LOCAL_VOICE_CHANNEL, voiceStates);

        GameObject gameObjectControl2 = transform.Find("Panel/OtherGrid/box_0").gameObject;
        ChatCheckBox checkBoxControl2 = gameObjectControl2.GetComponent<ChatCheckBox>();
        int show = checkBoxControl2.Selected ? 1 : 0;
        SettingManager.Instance.PaopaoIsShow = show;

		gameObjectControl2 = transform.Find("Panel/OtherGrid/box_1").gameObject;
        checkBoxControl2 = gameObjectControl2.GetComponent<ChatCheckBox>();
		// 自动购买传音符
		if (checkBoxControl2.Selected != autoBuyVoiceState) {
			SocketManager.Send(6112, 14);
		}
    }
}
