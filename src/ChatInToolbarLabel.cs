/*
 * One chat row for the toolbar. The constructor builds a 520-wide label whose height grows with
 * its text, with a collider and a button; setting Info re-renders it through SetText, and a click
 * reopens the chat module with that message. For voice messages, the text before the tag is
 * measured with the shared ltLabel to place a voice item inside a run of spaces.
 */
using UnityEngine;
using System;


public class ChatInToolbarLabel
{
    private UILabel label;
    private string _text;
    private ChatMessageInfo _info;
    private BoxCollider box;
    private bool _isVoice;
    private UIButton btn;

    /// <summary>
    /// Shared measuring label from the toolbar; set to ResizeFreely so its width follows the text
    /// placed before a voice clip.
    /// </summary>
    UILabel ltLabel;
    SingleSimpleVoiceItem voiceItem;

    public ChatInToolbarLabel(UILabel _ltLabel)
    {
        ltLabel = _ltLabel;
        ltLabel.overflowMethod = UILabel.Overflow.ResizeFreely;

        label = NguiUtil.CreateNewLabel();
        label.fontSize = 32;
        label.width = 520;
        label.spacingY = 2;
        label.overflowMethod = UILabel.Overflow.ResizeHeight;
        UIWidget widget = label.GetComponent<UIWidget>();
        widget.pivot = UIWidget.Pivot.TopLeft;

        box = label.gameObject.AddComponent<BoxCollider>();

        btn = label.gameObject.AddComponent<UIButton>();
        btn.tweenTarget = null;
        UIEventListener.Get(btn.gameObject).onClick = ClickHandler;
    }

    public UILabel Label
    {
        get
        {
            return label;
        }
    }

    public ChatMessageInfo Info
    {
        get
        {
            return _info;
        }
        set
        {
            _info = value;
            _text = Info.content;
            SetText();
        }
    }

    public int Height
    {
        get
        {
            return label.height;
        }
    }

    private void SetText()
    {
        if (voiceItem != null)
        {
            // The previous voice item is destroyed first, because a recycled row may now hold a
            // text message.
            UnityEngine.GameObject.DestroyImmediate(voiceItem.gameObject);
        }

        int start = _text.IndexOf(VoiceManager.VOICE_TAG);
        int end = start >= 0 ? _text.IndexOf(VoiceManager.VOICE_END_TAG) : -1;
        string[] infoArray = null;
        // The span from the start tag to 11 characters past the end tag's start is cut from the
        // displayed text, so it must fit inside the string.
        if (start >= 0 && end >= start && end + 11 <= _text.Length)
        {
            string voiceStr = _text.Substring(start, end - start + 11);
            voiceStr = voiceStr.Replace(VoiceManager.VOICE_END_TAG, string.Empty);
            string info = voiceStr.Replace(VoiceManager.VOICE_TAG, string.Empty);
            infoArray = info.Split('|');
        }
        // Needs at least three parts: id||time splits into id, empty and time, so infoArray[2] is
        // the time.
        if (infoArray != null && infoArray.Length > 2)
        {
            string ltStr = _text.Substring(0, start);
            string rtStr = _text.Substring(end + 11);
            ltLabel.text = ltStr;
            // The spaces leave room for the voice item, which is placed at the prefix width plus
            // 45.
            label.text = ltStr + "              " + rtStr;
            SingleVoiceModel voiceModel = new SingleVoiceModel(infoArray[0], string.Empty, infoArray[2]);


            SingleSimpleVoiceItem.GetItem((ssv) =>
            {
                voiceItem = ssv;
                voiceItem.Info = voiceModel;
                voiceItem.transform.parent = label.transform;
                voiceItem.transform.localPosition = new Vector3(ltLabel.width + 45, -15, 0);
            });

        }
        else if (_text.IndexOf(VoiceManager.TXT_TAG) != -1)
        {
            label.text = _text.Replace(VoiceManager.TXT_TAG, string.Empty);
        }
        else
        {
            label.text = _text;
        }

        // The collider matches the 520 width and the current height and extends down from the
        // top-left pivot; a height of 80 gives a centre of (260, -40).
        box.size = new Vector3(520, label.height);
        box.center = new Vector3(260, -label.height / 2);
    }

    private void ClickHandler(GameObject obj)
    {
        Debug.Log(Info.channel + "  " + Info.userID);
        if (SceneManager.Instance.SceneType == SceneEnum.BATTLE || SceneManager.Instance.ProcessType == SCENE_PLAY_TYPE.ARENA
            || CampTuiController.isCamp || FactionBattleManager.primary != null)
        {
            ModuleManager.Show(ModuleEnum.UI_CHAT, _info, false, false, true);
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_CHAT, _info);
        }
    }
}
