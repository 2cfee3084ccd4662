/*
 * Attaches a clickable voice bubble to a loaded UI prefab; the bubble shows a clip's duration and
 * replays the clip when clicked. GetItem adds the component to the loaded object and hands it to
 * the caller. Info must be set before Unity runs Start, because Init reads it to fill the time
 * label and hook up the click. Width either takes the background sprite's current width or pushes
 * a chosen width to the sprite, the collider and the text label.
 */
using System;
using UnityEngine;

public class SingleSimpleVoiceItem : MonoBehaviour
{
    public SingleSimpleVoiceItem()
    {
    }

    private SingleVoiceModel _Info;
    private int _width = 0;

    /// <summary>
    /// onComplete receives the component added to the loaded object; the name argument is not used.
    /// </summary>
    public static void GetItem(System.Action<SingleSimpleVoiceItem> onComplete)
    {
        Main.Instance.StartLoad("UI_SIMPLE_VOICE_ITEM", (go, name) =>
        {
            SingleSimpleVoiceItem item = go.AddComponent<SingleSimpleVoiceItem>();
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
        // A time of "3" is shown as "3s".
        transform.Find("timeLabel").GetComponent<UILabel>().text = Info.time + "s";
        UIEventListener.Get(transform.gameObject).onClick = OnPlayVoice;

        SetWidth();
        SetReverse();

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
    /// A zero width means unset, so the sprite's current width is read back into _width. Any other
    /// value resizes bg, the BoxCollider (keeping its y size, z set to 1) and the text label
    /// together.
    /// </summary>
    private void SetWidth()
    {
        if (_width == 0)
        {
            _width = transform.Find("bg").GetComponent<UISprite>().width;
        }
        else
        {
            transform.Find("bg").GetComponent<UISprite>().width = _width;
            this.GetComponent<BoxCollider>().size = new Vector3(_width, this.GetComponent<BoxCollider>().size.y, 1);
            transform.Find("text").GetComponent<UILabel>().width = _width;
        }
    }

    private void SetReverse()
    {
    }

    public void Dispose()
    {
       
    }
}
