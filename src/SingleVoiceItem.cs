/*
 * Voice bubble that shows a clip's recognized text and duration, replays the clip on click, and
 * can be mirrored for the other side of a conversation. GetItem adds the component to a loaded
 * prefab. Info must be set before Start, since Init reads it. The text comes from VoiceExternal's
 * shared id-to-text store. Init also subscribes to GET_VOICE_TEXT, so the label refreshes when
 * text for this id arrives later. Dispose removes that listener from the static dispatcher.
 */
using System;
using UnityEngine;

public class SingleVoiceItem : MonoBehaviour
{
    public SingleVoiceItem()
    {
    }	

    private SingleVoiceModel _Info;
    private int _width = 0;
    
    private bool _reverse = false;

    public static void GetItem(System.Action<SingleVoiceItem> onComplete)
    {
        Main.Instance.StartLoad("UI_VOICE_ITEM", (go, name) =>
        {
            SingleVoiceItem item = go.AddComponent<SingleVoiceItem>();
            onComplete(item);
        });
    }
    

    public SingleVoiceModel Info
    {
        set
        {
            _Info = value;
        }

        get
        {
            return _Info;
        }
    }

    void Start()
    {
        Init();
    }

    protected virtual void Init()
    {
        // GetText returns an empty string until recognized text for this id has been stored.
        transform.Find("text").GetComponent<UILabel>().text = VoiceExternal.GetText(Info.id);
        transform.Find("timeLabel").GetComponent<UILabel>().text = Info.time + "s";
        UIEventListener.Get(transform.gameObject).onClick = OnPlayVoice;

        SetWidth();
        SetReverse();

        VoiceExternal.AddEventListener(VoiceEvent.GET_VOICE_TEXT, OnGetText);
    }

    /// <summary>
    /// Events for every voice id reach this handler, so it filters on Info.id. The text is read
    /// again from the store rather than taken from the event.
    /// </summary>
    private void OnGetText(BaseEvent e)
    {
        VoiceEvent ve = e as VoiceEvent;
        if (ve.ID == Info.id && this.transform != null)
        {
            transform.Find("text").GetComponent<UILabel>().text = VoiceExternal.GetText(Info.id);
        }
    }

    public void OnPlayVoice(GameObject obj)
    {
        VoiceManager.Instance.PlayAudio(Info.id, true, true);
    }

    public int Width
    {
        get
        {
            return _width;
        }
        set
        {
            _width = value;
            SetWidth();
        }
    }

    /// <summary>
    /// Write-only. Each assignment calls SetReverse, which changes the layout only when the value
    /// is true.
    /// </summary>
    public bool Reverse
    {
        set
        {
            _reverse = value;
            SetReverse();
        }
    }

    /// <summary>
    /// Same rule as the simple item: zero adopts the bg sprite width, and any other value resizes
    /// bg, the collider and the text label.
    /// </summary>
    private void SetWidth()
    {
        if (_width == 0) {
            _width = transform.Find("bg").GetComponent<UISprite>().width;
        }
        else
        {
            transform.Find("bg").GetComponent<UISprite>().width = _width;
            this.GetComponent<BoxCollider>().size = new Vector3(_width, this.GetComponent<BoxCollider>().size.y, 1);
            transform.Find("text").GetComponent<UILabel>().width = _width;
        }
    }

    /// <summary>
    /// Mirrors the background horizontally by scaling x by -1 and moves the time label to a fixed
    /// local position on the mirrored side.
    /// </summary>
    private void SetReverse()
    {
        if (_reverse)
        {
            transform.Find("bg").localScale = new Vector3(-1, 1, 1);
            transform.Find("timeLabel").localPosition = new Vector3(-23, -3, 1);
        }

    }

    public void Dispose()
    {
        // The dispatcher is static, so without this call it keeps a reference to OnGetText after
        // the bubble is gone.
        VoiceExternal.RemoveEventListener(VoiceEvent.GET_VOICE_TEXT, OnGetText);
    }
}
