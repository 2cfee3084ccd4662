/*
 * Shows one title either as a colored text label or as a loaded icon image, depending on the
 * title's configured showType. Awake caches the child label and texture, and Start draws the
 * current id. Later TitleId assignments redraw only when the id actually changes. For icon titles
 * the texture loads through a callback, which sizes and positions the icon and records the
 * resulting height in TranHeight.
 */
using UnityEngine;

public class TitleInfoComponent : MonoBehaviour {
    private const int WORD_TYPE = 1;
    private UILabel _titleLabel;
    private UITexture _icon;
    /// <summary>
    /// -1 means no title; UpdateView shows nothing for any id of zero or below.
    /// </summary>
    private int _titleId = -1;

    private int tranHeight;

    public TitleInfoComponent() {
    }

    public void Awake() {
        _titleLabel = CommonUtil.GetComponent<UILabel>(transform, "titleLabel");
        _icon = CommonUtil.GetComponent<UITexture>(transform, "icon");
        _titleLabel.text = string.Empty;

    }

    public void Start() {
        UpdateView();
    }

    public int TitleId {
        get {
            return _titleId;
        }

        set {
            if (_titleId != value) {
                _titleId = value;
                UpdateView();
            }
        }
    }

    private void UpdateView() {
        // Drawing is skipped until Awake has cached the label; Start then draws the current id.
        if (_titleLabel != null) {
            _titleLabel.text = string.Empty;
            _icon.gameObject.SetActive(false);
            if (_titleId > 0) {
                // The dictionary indexer throws KeyNotFoundException if the id has no
                // configuration entry.
                TitleConf conf = SingletonInstance<ConfigManager>.Instance.titleConfDictionary[_titleId];
                // showType 1 is drawn as text colored by quality; every other showType is drawn as
                // an icon.
                if (conf.showType == WORD_TYPE) {
                    _titleLabel.color = StringDesUtil.GetTitleNameColor(conf.quality);
                    _titleLabel.text = conf.name;
                } else {
                    _icon.gameObject.SetActive(true);
                    TextureLoader.Load(AssetUtil.GetTitleIconUrl(conf.iconId), OnLoadComplete);
                }
            }
        }
    }

    private void OnLoadComplete(Texture2D texture) {
        if (_icon != null) {
            _icon.mainTexture = texture;
            _icon.width = _icon.mainTexture.width;
            _icon.height = _icon.mainTexture.height;
            // Raises the icon by half its height minus 40; a 100-pixel-tall icon is placed at y =
            // 50 - 40 = 10.
            _icon.transform.localPosition = new Vector3(0, _icon.height / 2f - 40f, 0);
            // For the same 100-pixel icon this stores 100 + 50 - 40 = 110.
            TranHeight = (int)(_icon.height + _icon.height / 2f - 40f);
        }
    }

    public int TranHeight
    {
        get
        {
            return tranHeight;
        }
        set
        {
            tranHeight = value;
        }

    }
}
