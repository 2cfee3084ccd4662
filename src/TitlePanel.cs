/*
 * Title window that lists the titles of the selected tab, shows details of the chosen one, and
 * lets the player show or hide an owned title. OnShow registers TitleManager's socket handlers and
 * event listeners and requests the list; OnHide undoes both. When the list arrives, UpdateView
 * rebuilds grid entries for titles whose creatType matches the tab. Clicking an entry comes back
 * through the titleItemClick event to OnTitleItemClick, which moves the selection and fills the
 * detail labels. The show and hide buttons send operate requests, and a successful reply refreshes
 * which button is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitlePanel : AppModule {
    private UIGrid _titleGrid;
    private UIScrollBar _uiScrollBar;
    private UILabel _nameLabel;
    private UILabel _conditionLabel;
    private UILabel _limitLabel;
    private UISprite _showTitleSp;
    private UISprite _hideTitleSp;
    /// <summary>
    /// Maps title id to the entry built by the last UpdateView, so it holds only entries of the
    /// current tab.
    /// </summary>
    private Dictionary<int, TitleItemGrid> _titleItemDictionary = new Dictionary<int, TitleItemGrid>();
    private NativgateItemGroup _tagGroup;
    private UITexture _titleTexture;

    /// <summary>
    /// Tab index plus one, compared with each title's creatType; it starts at 1 for the first tab.
    /// </summary>
    private int _creatType = 1;

    private List<TitleItemInfo> _titleInfoList;
    /// <summary>
    /// Selected title; UpdateView auto-selects the first matching entry while this is null.
    /// </summary>
    private TitleItemInfo _curTitleItemInfo;
    private TitleItemGrid _curTitleItem;
    private int _curIconId;
    public TitlePanel() {

    }

    protected override void OnAwake() {
        base.OnAwake();
        CloseButton.AddCloseButton(transform, Hide, null);
        _titleTexture = CommonUtil.GetComponent<UITexture>(transform, "titleTexture");
        _titleGrid = CommonUtil.GetComponent<UIGrid>(transform, "titleCont/titleList/hasGrid");
        _uiScrollBar = CommonUtil.GetComponent<UIScrollBar>(transform, "titleCont/scrollBar");
        _nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
        _conditionLabel = CommonUtil.GetComponent<UILabel>(transform, "conditionLabel");
        _limitLabel = CommonUtil.GetComponent<UILabel>(transform, "limitLabel");

        _uiScrollBar.value = 0;

        _showTitleSp = CommonUtil.GetComponent<UISprite>(transform, "upStarBtn");
        UIEventListener.Get(_showTitleSp.gameObject).onClick = OnShowTitleBtnClick;

        _hideTitleSp = CommonUtil.GetComponent<UISprite>(transform, "cancelBtn");
        UIEventListener.Get(_hideTitleSp.gameObject).onClick = OnHideTitleBtnClick;

        List<string> texts = new List<string> { LanguageXml.GetLanguage("排行榜"), LanguageXml.GetLanguage("活动") };
        // Tab positions 0 and 1 become creatType 1 and 2 in SwitchTag.
        _tagGroup = new NativgateItemGroup(transform.Find("tagGroup").gameObject, texts);
        _tagGroup.OnSelect = SwitchTag;


        transform.Find("UISprite_6/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("称号");
        transform.Find("UILabel_9").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("条件：");
        transform.Find("UILabel_10").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("限制：");
        transform.Find("cancelBtn/UILabel_18").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("隐藏称号");
        transform.Find("upStarBtn/UILabel_19").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("显示称号");
    }

    /// <summary>
    /// Clears the selection so the rebuild selects the tab's first entry. The rebuild runs only
    /// when the last build produced entries, which also keeps UpdateView from running before any
    /// list has arrived.
    /// </summary>
    private void SwitchTag(int index) {
        _creatType = index + 1;
        if (_curTitleItem != null) {
            _curTitleItem.CancelSelectItem();
        }
        _curTitleItemInfo = null;
        if (_titleItemDictionary.Count > 0) {
            UpdateView();
        }

    }

    private void OnShowTitleBtnClick(GameObject obj) {
        if (_curTitleItemInfo != null) {
            SingletonInstance<TitleManager>.Instance.RequestOperateTitle(_curTitleItemInfo.titleId);
        }
    }

    private void OnHideTitleBtnClick(GameObject obj) {
        if (_curTitleItemInfo != null) {
            // Hiding sends 0 as the title id; the selection only decides whether the click does
            // anything.
            SingletonInstance<TitleManager>.Instance.RequestOperateTitle(0);
        }
    }

    protected override void OnShow() {
        base.OnShow();
        SingletonInstance<TitleManager>.Instance.Setup();
        TitleManager.AddEventListener("TitleEvent_titleListInfo", OnGetTitleInfoList);
        TitleManager.AddEventListener("TitleEvent_titleItemClick", OnTitleItemClick);
        TitleManager.AddEventListener("TitleEvent_operateResult", OnTitleOperateResult);
        SingletonInstance<TitleManager>.Instance.RequestTitleListInfo();
        // Resets to the first tab each time the panel opens.
        _tagGroup.SelectIndex = 0;
    }

    protected override void OnHide() {
        base.OnHide();
        SingletonInstance<TitleManager>.Instance.Clear();
        TitleManager.RemoveEventListener("TitleEvent_titleListInfo", OnGetTitleInfoList);
        TitleManager.RemoveEventListener("TitleEvent_titleItemClick", OnTitleItemClick);
        TitleManager.RemoveEventListener("TitleEvent_operateResult", OnTitleOperateResult);
    }

    private void OnGetTitleInfoList(BaseEvent e) {
        TitleEvent te = (TitleEvent)e;
        // Keeps the whole sorted list so a tab switch can rebuild without another request.
        _titleInfoList = (List<TitleItemInfo>)te.data;

        UpdateView();
    }

    private void UpdateView() {
        // Old entries are removed and the id map emptied before rebuilding, so ids from the
        // previous tab cannot be looked up.
        NguiUtil.RemoveGridAllChildren(_titleGrid);
        _titleItemDictionary.Clear();
        foreach (TitleItemInfo info in _titleInfoList) {
            if (info.titleConf.creatType == _creatType) {
                TitleItemGrid titleItemGrid = TitleItemGrid.GetTitleItemGrid();
                titleItemGrid.titleItemInfo = info;
                _titleGrid.AddChild(titleItemGrid.transform);
				NguiUtil.BringToTop(gameObject,titleItemGrid.gameObject);

                // Added to the map before the auto-click, because OnTitleItemClick looks the entry
                // up by id.
                _titleItemDictionary.Add(info.titleId, titleItemGrid);

                if (_curTitleItemInfo == null) { //选中第一项
                    titleItemGrid.OnItemClick(null);
                }
            }
        }
        // Scrolls back to the top after every rebuild.
        _uiScrollBar.value = 0;
    }

    /// <summary>
    /// Deselects the previous entry before looking up the new one. The lookup throws if the clicked
    /// id is not in the current tab's map.
    /// </summary>
    private void OnTitleItemClick(BaseEvent e) {
        TitleEvent te = (TitleEvent)e;
        _curTitleItemInfo = (TitleItemInfo)te.data;
        if (_curTitleItem != null) {
            _curTitleItem.CancelSelectItem();
        }
        _curTitleItem = GetTitleItemGridById(_curTitleItemInfo.titleId);
        RefreshSelectItemView();
    }

    private void RefreshSelectItemView() {
        // showType 1 shows the name and clears the texture. Other types load the icon only when
        // its id differs from the last one loaded, so reselecting the same icon skips the load.
        // _curIconId is reset to 0 here so the next icon title always loads.
        if (_curTitleItemInfo.titleConf.showType == 1) {
            _nameLabel.text = _curTitleItemInfo.titleConf.name;
            _titleTexture.mainTexture = null;
            _curIconId = 0;
        } else {
            if (_curIconId != _curTitleItemInfo.titleConf.iconId) {
                _curIconId = _curTitleItemInfo.titleConf.iconId;
                TextureLoader.Load(AssetUtil.GetTitleIconUrl(_curTitleItemInfo.titleConf.iconId), OnLoadComplete);
            }
            _nameLabel.text = string.Empty;
        }


        _conditionLabel.text = _curTitleItemInfo.titleConf.conditionStr;
        _limitLabel.text = _curTitleItemInfo.titleConf.limitStr;
        // Both buttons are disabled for unowned titles. For owned titles, UpdateOperateBtn then
        // enables both and disables the one that does not apply.
        NguiUtil.SetGreyAndBoxCollider(_hideTitleSp.gameObject, !_curTitleItemInfo.IsHadGet);
        NguiUtil.SetGreyAndBoxCollider(_showTitleSp.gameObject, !_curTitleItemInfo.IsHadGet);
        UpdateOperateBtn();
    }

    /// <summary>
    /// Sizes the texture to the loaded image's own pixel size.
    /// </summary>
    private void OnLoadComplete(Texture2D texture) {
        if (_titleTexture != null) {
            _titleTexture.mainTexture = texture;
            _titleTexture.width = _titleTexture.mainTexture.width;
            _titleTexture.height = _titleTexture.mainTexture.height;
        }
    }

    private void OnTitleOperateResult(BaseEvent e) {
        // The reply's title id is not read; button state is recomputed from
        // Global.ActorInfo.titleId.
        UpdateOperateBtn();
    }

    /// <summary>
    /// For an owned title that the actor currently shows, only Hide stays usable; for other owned
    /// titles only Show stays usable. Unowned titles keep the state set by RefreshSelectItemView.
    /// </summary>
    private void UpdateOperateBtn() {
        if (_curTitleItemInfo.IsHadGet) {
            NguiUtil.SetGreyAndBoxCollider(_showTitleSp.gameObject, false);
            NguiUtil.SetGreyAndBoxCollider(_hideTitleSp.gameObject, false);
            if (Global.ActorInfo.titleId == _curTitleItemInfo.titleId) {
                NguiUtil.SetGreyAndBoxCollider(_showTitleSp.gameObject, true);
            } else {
                NguiUtil.SetGreyAndBoxCollider(_hideTitleSp.gameObject, true);
            }
        }
    }

    private TitleItemGrid GetTitleItemGridById(int titleId) {
        return _titleItemDictionary[titleId];
    }

}
