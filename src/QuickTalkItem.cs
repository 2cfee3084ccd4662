/*
 * Quick-chat entry for one contact. The Info setter reads the message content: content starting
 * with VoiceManager.VOICE_TAG becomes a pending voice message, shown by a flashing message icon.
 * Otherwise the mic button is shown for recording. Playing the voice clears the content and
 * restores the mic. Recording sends the clip to the contact through PrivateChatManager. The flash
 * interval keeps running until PlayVoice or Dispose clears it.
 */
using System;
using UnityEngine;
using ProtoMsg;

class QuickTalkItem : MonoBehaviour
{
    private UILabel label;
    private PaopaoChatCountInfo info;
    private UIButton MessageIcon;
    private UISprite MessageIconSprite;
    private UIButton MicIcon;
    private SingleVoiceModel voice;
    private bool flashBool;
    void Awake()
    {
        label = CommonUtil.GetComponent<UILabel>(transform, "Label");
        MessageIcon = CommonUtil.GetComponent<UIButton>(transform, "messageIcon");
        MessageIconSprite = CommonUtil.GetComponent<UISprite>(MessageIcon.transform, "Sprite");
        MicIcon = CommonUtil.GetComponent<UIButton>(transform, "micIcon");
        UIEventListener.Get(MessageIcon.gameObject).onClick = PlayVoice;
        VoiceManager.Instance.AddVoiceController(MicIcon.gameObject, OnRecordVoice);
		// This localised text is replaced by the contact name in Start.
		transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("快速聊");
    }

    void Start()
    {
        // Info must be set before Start runs, because info is read here.
        this.label.text = info.Name;
    }

    public PaopaoChatCountInfo Info
    {
        get { return info; }
        set
        {
            info = value;
            if (info.content.IndexOf(VoiceManager.VOICE_TAG) == 0)
            {
                // Replace removes every occurrence of the tag. The rest is split on '|', and parts
                // 0 and 2 are used, so "a|b|c" yields the IDs a and c.
                string _info = info.content.Replace(VoiceManager.VOICE_TAG, string.Empty);
                string[] _voiceIds = _info.Split('|');
                voice = new SingleVoiceModel(_voiceIds[0], string.Empty, _voiceIds[2]);
            }
            else
            {
                voice = null;
            }
            SetIconEffect();
        }
    }

    private void SetIconEffect()
    {
        if (voice != null)
        {
            // While this item's mic is the active recorder, the icons are left as they are so
            // recording is not interrupted.
            if (VoiceManager.Instance.RecordingObj != MicIcon.gameObject)
            {
                MicIcon.gameObject.SetActive(false);
                MessageIcon.gameObject.SetActive(true);
            }
            flashBool = true;
            SetInterval.Start(FlashIcon, 0.8f, true);
        }
        else
        {
            MicIcon.gameObject.SetActive(true);
            MessageIcon.gameObject.SetActive(false);
        }
    }

    private void FlashIcon()
    {
        // Toggles every 0.8 s, so the message sprite blinks; the mic stays hidden unless it is
        // recording.
        flashBool = !flashBool;
        if (VoiceManager.Instance.RecordingObj != MicIcon.gameObject)
        {
            MessageIconSprite.gameObject.SetActive(flashBool);
            MicIcon.gameObject.SetActive(false);
        }
    }

    public void Dispose()
    {
         SetInterval.Clear(FlashIcon);
    }

    private void PlayVoice(GameObject obj)
    {
        VoiceManager.Instance.PlayAudio(voice.id, true,true);
        info.content = string.Empty;
        SetInterval.Clear(FlashIcon);
        MicIcon.gameObject.SetActive(true);
        MessageIcon.gameObject.SetActive(false);
    }
    private void OnRecordVoice(SingleVoiceModel voice, GameObject obj)
    {
        // The recipient is found from the recording button's parent QuickTalkItem, not from this
        // component, and its Info.ID becomes the target user ID.
        QuickTalkItem item = obj.transform.parent.GetComponent<QuickTalkItem>();
        RelationInfo friendInfo = new RelationInfo(null);
        friendInfo.UserID = item.Info.ID;
        PrivateChatManager.Instance.ChatWithUser(friendInfo, voice);
    }
}
