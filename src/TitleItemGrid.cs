/*
 * One entry in the title list, showing a title's name on a background that reflects whether the
 * title is selected, owned or not owned. Setting titleItemInfo redraws the entry. A click
 * dispatches a titleItemClick event through TitleManager and then marks this entry selected.
 * Selection state lives on the shared TitleItemInfo, and the panel handling the event deselects
 * the previous entry.
 */
using UnityEngine;

public class TitleItemGrid : MonoBehaviour {
    private UILabel _nameLabel;
    private UISprite _bgSp;
    private TitleItemInfo _titleItemInfo;
    public TitleItemGrid() {
    }

    /// <summary>
    /// Loads the grid prefab and attaches the component; the returned entry is drawn only after
    /// titleItemInfo is set.
    /// </summary>
    public static TitleItemGrid GetTitleItemGrid() {
        GameObject go = Main.Instance.StartLoadGrid("TitleItemGrid");
        go.AddComponent<TitleItemGrid>();
        return go.GetComponent<TitleItemGrid>();
    }

    public void Awake() {
        _nameLabel = CommonUtil.GetComponent<UILabel>(transform, "label");
        _bgSp = CommonUtil.GetComponent<UISprite>(transform, "bg");
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public TitleItemInfo titleItemInfo {
        get {
            return _titleItemInfo;
        }

        set {
            _titleItemInfo = value;
            UpdateView();
        }
    }

    public void UpdateView() {
        if (_titleItemInfo != null) {
            _nameLabel.text = _titleItemInfo.titleConf.name;
            // Names of titles not yet obtained are greyed.
            NguiUtil.SetGrey(_nameLabel.gameObject, !_titleItemInfo.IsHadGet);
            RefreshItemBg();
        }
    }


    public void OnItemClick(GameObject obj) {
        TitleManager.DispathcEvent(new TitleEvent("TitleEvent_titleItemClick", _titleItemInfo));
        SelectItem();
    }

    public void CancelSelectItem() {
        _titleItemInfo.IsClick = false;
        RefreshItemBg();
    }

    public void SelectItem() {
        _titleItemInfo.IsClick = true;
        RefreshItemBg();
        
    }

    /// <summary>
    /// Selected takes priority over owned, so a selected owned title shows the selected sprite.
    /// </summary>
    private void RefreshItemBg() {
        if (_titleItemInfo.IsClick) {
            _bgSp.spriteName = "channiur";
        } else if (_titleItemInfo.IsHadGet) {
            _bgSp.spriteName = "channiu";
        } else {
            _bgSp.spriteName = "channiud";
        }
    }
}
