/*
 * Shows the player's mail as a paged list of six reused rows, split into an unread tab and a read
 * tab. OnShow builds the row pool, registers MailManager event handlers and requests the mail
 * model. Each reply handler edits the model's unread and read maps in place and calls UpdateView,
 * which binds the current page's mails to the rows. Dragging the list past a top or bottom
 * threshold flips the page, and while dragging a particle hints at that flip. The selected tab,
 * _mailListMap and _curMailItemModel are shared state: a click sets the current mail, and later
 * server results act on it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MailPanel : AppModule
{
    /// <summary>
    /// Both the page size and the number of pooled rows created in OnShow; UpdateView reads rows 0
    /// to 5, so the two uses must stay equal.
    /// </summary>
    private const int SHOW_MAX_COUNT = 6;
    /// <summary>
    /// Cap checked before a claimed mail's rewards are appended in OnGetAllRewardResult; once the
    /// collected list holds 15 or more entries, no further mail adds to it.
    /// </summary>
    private const int MAX_POP_SHOW = 15;
    protected override void OnAwake ()
    {
 isTryGC = true;
 isShowOpenEffect = true;
        base.OnAwake ();

        // The close button only hides the panel; OnHide then unregisters the listeners and
        // releases the avatar.
        CloseButton.AddCloseButton (transform, OnMailMailHide, null);

        mCont = transform.Find ("mailCont").gameObject;
        _unReadBtn = CommonUtil.GetComponent<NavigateItem> (transform, "tag/unReadBtn");

        _readBtn = CommonUtil.GetComponent<NavigateItem> (transform, "tag/readBtn");

        _getAllRewardBtn = CommonUtil.GetComponent<UIButton> (transform, "mailCont/getAllRewardBtn");
        // One button serves both tabs; OnGetAllRewardBtnClick picks claim-all or delete-all by the
        // label text that RefreshGetAllRewardBtnState writes.
        UIEventListener.Get (_getAllRewardBtn.gameObject).onClick = OnGetAllRewardBtnClick;

        _getAllRewardLabel = CommonUtil.GetComponent<UILabel> (transform, "mailCont/getAllRewardBtn/label");

        GameObject mailContObj = transform.Find ("mailCont").gameObject;

        _mailGrid = CommonUtil.GetComponent<UIGrid> (mailContObj.transform, "mailList/hasGrid");

        tagGroup = CommonUtil.GetComponent<NavigateGroup> (transform, "tagGroup");
        // Tab index 0 selects unread mail and any other index selects read mail; see SwitchTag.
        tagGroup.OnSelect = SwitchTag;

        _avatarCont = transform.Find ("avatarCont");

        _avatarCont.gameObject.SetActive (true);

        uiScrollBar = transform.Find ("mailCont/scrollBar").gameObject.GetComponent<UIScrollBar> ();
        // The bar stays invisible, but UpdateView still resets its value to 0 on each refresh.
        uiScrollBar.alpha = 0;

        mailListPanel = transform.Find ("mailCont/mailList");

        uiScrollView = mailListPanel.gameObject.GetComponent<UIScrollView> ();
        // Page changes happen only when a drag ends, in OnDragFinished.
        uiScrollView.onDragFinished = OnDragFinished;

        // OnShow fills this with the pooled rows, and UpdateView indexes it directly, so OnShow
        // must run before any refresh.
        mailItemList = new List<MailItemGrid> ();

        transform.Find ("UISprite_6/Sprite/UILabel_5").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("信箱");
        transform.Find ("avatarCont/Sprite/Label").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("一封邮件也没有喔");
    }

    

    /// <summary>
    /// While the list is dragged, shows a loading particle at the edge a release would page toward,
    /// using the same thresholds as OnDragFinished: y at or below 300 means the previous page,
    /// above 600 the next. The particle is created on the first drag and kept for later drags.
    /// </summary>
    private void Update ()
    {
        if (uiScrollView.isDragging) {
            if (loadParticle == null) {

                loadParticle = NguiParticle.GetParticle (10001220, null, null);

                loadParticle.transform.parent = transform;
                NguiUtil.BringToTop (gameObject, loadParticle.gameObject);
            }
            float posY = mailListPanel.transform.localPosition.y;
            // Example: on page 1, a drag to y 250 shows the hint at the top (y 290); on page 0
            // nothing shows, because there is no earlier page.
            if (posY <= startY) {
                if (_curPage > 0) {
                    loadParticle.gameObject.SetActive (true);
                    loadParticle.transform.localPosition = new Vector3 (-85, 290);
                }
            } else if (posY > lastY) {
                // With _maxPage 3 the hint shows only on pages 0 and 1, since page 2 is the last.
                if (_curPage < _maxPage - 1) {
                    loadParticle.gameObject.SetActive (true);
                    loadParticle.transform.localPosition = new Vector3 (-85, -290);
                }
            } else {
                SetLoadParticleActive (false);
            }
        } else {

            SetLoadParticleActive (false);

        }

    }

    /// <summary>
    /// Does nothing until the first drag has created the particle.
    /// </summary>
    private void SetLoadParticleActive(bool value)
    {
        if(loadParticle != null && loadParticle.gameObject)
        {
            loadParticle.gameObject.SetActive (value);
        }
    }

    /// <summary>
    /// List y positions that mark a drag as reaching the top (at or below startY) or the bottom
    /// (above lastY); Update and OnDragFinished both use them.
    /// </summary>
    private float startY = 300;
    private float lastY = 600;
    /// <summary>
    /// UpdateView recomputes this as the page count; it is 0 when the shown map is empty.
    /// </summary>
    private int _maxPage = 1;

    /// <summary>
    /// Refreshes the scrollbar, then flips at most one page per drag using the thresholds above.
    /// Example: with 13 mails (_maxPage 3) on page 2, ending a drag above y 600 changes nothing,
    /// because 2 &lt; 2 fails.
    /// </summary>
    private void OnDragFinished ()
    {
        uiScrollView.UpdateScrollbars (true);
        float posY = mailListPanel.transform.localPosition.y;
        if (posY <= startY) {
            if (_curPage > 0) {
                _curPage--;
                UpdateView (_curPage);
            }    
        } else if (posY > lastY) {
            if (_curPage < _maxPage - 1) {
                _curPage++;
                UpdateView (_curPage);
            }    
        }
    }

    private void OnGetAllRewardBtnClick (GameObject obj)
    {
        // The label doubles as the mode flag: it matches the unread-tab text only when _mailType
        // is 0, so this requests claiming all rewards; on the read tab it requests deleting all
        // mail. The results arrive in OnGetAllRewardResult and OnGetDeleteAllMailResult.
        if (_getAllRewardLabel.text == LanguageXml.GetLanguage ("一键读取")) {
            SingletonInstance<MailManager>.Instance.RequestGetAllReward ();
        } else {
            SingletonInstance<MailManager>.Instance.RequestDeleteAllMail ();
        }
    }

    private int _curPage = 0;

    private NavigateItem _unReadBtn;
    private NavigateItem _readBtn;
    private NavigateItem _curNavigateItem;

    /// <summary>
    /// Resets to the first page and hides the grid and the empty-state avatar; UpdateView shows
    /// them again, but both stay hidden until a mail model has arrived.
    /// </summary>
    private void SwitchTag (int index)
    {
        _curPage = 0;
        _mailGrid.gameObject.SetActive (false);
        _avatarCont.gameObject.SetActive (false);
        if (index == 0) {
            _mailType = 0;
        } else {
            _mailType = 1;
        }
        UpdateView ();
    }

    private UIGrid _mailGrid;
    /// <summary>
    /// Refers to whichever of the model's two maps the current tab shows, not a copy, so removals
    /// done on the model are seen here.
    /// </summary>
    public Dictionary<uint, MailItemModel> _mailListMap;
    private GameObject mCont;

    private uint _mailType;

    private UIButton _getAllRewardBtn;

    private NavigateGroup tagGroup;

    List<MailItemGrid> mailItemList;

    NguiParticle loadParticle;

    UILabel _getAllRewardLabel;

    private Transform _avatarCont;
    private Avatar _avater;

    private UIScrollView uiScrollView;

    private Transform mailListPanel;

    private UIScrollBar uiScrollBar;

    private List<MailItemModel> _mailItemModelList;

    /// <summary>
    /// Rebinds the six rows to the given page of the current tab, and does nothing until
    /// OnGetMailModel has stored a model. Callers that pass no argument, including every
    /// server-result handler, return the view to page 0.
    /// </summary>
    private void UpdateView (int page = 0)
    {
        if (_mailModel != null) {
            if (_mailType == 0) {
                _mailListMap = _mailModel.mailUnReadListMap;
            } else {
                _mailListMap = _mailModel.mailReadListMap;
            }

            _mailItemModelList = new List<MailItemModel> ();
            // Rows follow the dictionary's enumeration order; nothing here sorts them.
            foreach (MailItemModel model in _mailListMap.Values) {
                _mailItemModelList.Add (model);   
            }

            _curPage = page;
            // Ceiling division: 13 mails give 13 / 6 = 2.17, rounded up to 3 pages; 0 mails give
            // 0.
            _maxPage = (int)Math.Ceiling (_mailListMap.Count / (float)SHOW_MAX_COUNT);
            // Only a page count of exactly one turns on disable-drag-if-fits; any other count,
            // including 0 for an empty tab, leaves it off.
            uiScrollView.disableDragIfFits = _maxPage == 1;

            int itemCount = _mailItemModelList.Count;

            for (int i = 0; i < SHOW_MAX_COUNT; i++) {
                // Page p covers list indices p*6 to p*6+5. Example: page 2 of 13 mails maps row 0
                // to index 12 and hides rows 1 to 5, because indices 13 to 17 are past the end.
                int index = _curPage * SHOW_MAX_COUNT + i;
                MailItemGrid item = mailItemList [i];
                if (index < itemCount) {

                    item.mailItemModel = _mailItemModelList [index];
                    item.transform.gameObject.SetActive (true);
                } else {
                    item.transform.gameObject.SetActive (false);
                }
            }
            _mailGrid.gameObject.SetActive (true);

            uiScrollBar.value = 0;

            RefreshGetAllRewardBtnState ();

            // Runs after _mailListMap is set above, since both helpers read its count.
            RefreshAvatarView ();  
        }
    }

    /// <summary>
    /// Shows the empty-state avatar only when the current tab has no mail; the avatar is requested
    /// once and kept until OnHide releases it.
    /// </summary>
    private void RefreshAvatarView ()
    {
        if (_mailListMap.Count > 0) {
            
            _avatarCont.gameObject.SetActive (false);
            
        } else {
            _avatarCont.gameObject.SetActive (true);
            
            if (_avater == null) {

                // GetNewAvatar receives the created instance and stores it in _avater, which stops
                // later calls from requesting another one.
                GameObject avatarObj = Avatar.GetAvatar (1010, _avatarCont.Find ("left"), _avatarCont.Find ("right"), GetNewAvatar, _avatarCont, 180, true, false, 0, 0, true);

                // The field of view changes only when the returned object carries a Camera.
                Camera cam = avatarObj.GetComponent<Camera> ();
                if (cam != null) {
                    cam.fieldOfView = 56;    
                }
            }
        }
    }

    private void GetNewAvatar (Avatar instance)
    {
        _avater = instance; 
        // Auto-destroy is switched off so the avatar survives while the panel is shown; OnHide
        // switches it back on before disabling the avatar.
        _avater.isAutoDestroy = false;
        _avater.Depth = 1000;
    }


    private MailItemModel _curMailItemModel;
    /// <summary>
    /// Stores the clicked row's mail in _curMailItemModel for the result handlers. State 1 is the
    /// value this panel assigns after a successful open or reward claim, so such mail opens the
    /// detail view at once; any other state first asks the server to open the mail, and
    /// OnOpenMailResult then shows the detail.
    /// </summary>
    private void OnMailItemClick (GameObject obj)
    {
        MailItemGrid mailItem = obj.gameObject.GetComponent<MailItemGrid> ();

        _curMailItemModel = mailItem.mailItemModel;

        if (_curMailItemModel.mailState == 1u) {
            ModuleManager.Show (ModuleEnum.UI_MAIL_DETAIL, _curMailItemModel, false, false, true);  
        } else {
            SingletonInstance<MailManager>.Instance.RequestOpenMail (_curMailItemModel.mailId);
        }
    }

    private void OnMailMailHide ()
    {
        Hide ();
    }

    #region show and hide

    MailModel _mailModel;

    /// <summary>
    /// Builds the six pooled rows, each wired to OnMailItemClick and parented under the grid.
    /// </summary>
    protected override void OnShow ()
    {
        for (int i = 0; i < SHOW_MAX_COUNT; i++) {
            MailItemGrid mailItem = MailItemGrid.GetMailItemGrid ();

            UIEventListener.Get (mailItem.gameObject).onClick = OnMailItemClick;

            _mailGrid.AddChild (mailItem.transform);

            mailItem.transform.localScale = Vector3.one;
            NguiUtil.BringToTop (gameObject, mailItem.gameObject);

            mailItemList.Add (mailItem);
        }

        tagGroup.Labels = LanguageXml.GetLanguage("未读") + "|" +LanguageXml.GetLanguage("已读");

        _mailGrid.gameObject.SetActive (false);

        // SwitchTag is also called directly, so the unread state is set before any model arrives.
        tagGroup.SelectIndex = 0;
        SwitchTag (0);

        // Listeners are registered before RequestMailModel so that the reply, delivered as the
        // MailModel event to OnGetMailModel, is handled.
        SingletonInstance<MailManager>.Instance.AddCmdListener ();
        MailManager.AddEventListener ("MailModel", OnGetMailModel);
        MailManager.AddEventListener ("OpenMailResult", OnOpenMailResult);
        MailManager.AddEventListener ("MailRewardGet", OnGetRewardResult);
        MailManager.AddEventListener ("MailRewardGetAllModel", OnGetAllRewardResult);
        MailManager.AddEventListener ("MailDeleteAllResult", OnGetDeleteAllMailResult);

        SingletonInstance<MailManager>.Instance.RequestMailModel ();
    }

    /// <summary>
    /// Removes the same listeners OnShow added, and hands the avatar back to auto-destruction
    /// before disabling it.
    /// </summary>
    protected override void OnHide ()
    {
        base.OnHide ();
        SingletonInstance<MailManager>.Instance.RemoveCmdListener ();
        MailManager.RemoveEventListener ("MailModel", OnGetMailModel);
        MailManager.RemoveEventListener ("OpenMailResult", OnOpenMailResult);
        MailManager.RemoveEventListener ("MailRewardGet", OnGetRewardResult);
        MailManager.RemoveEventListener ("MailRewardGetAllModel", OnGetAllRewardResult);
        MailManager.RemoveEventListener ("MailDeleteAllResult", OnGetDeleteAllMailResult);

        if (_avater != null) {
            _avater.isAutoDestroy = true;
            _avater.OnDisable ();
            _avater = null;
        }

    }

    #endregion

    private void OnGetMailModel (BaseEvent e)
    {
        MailEvent evt = (MailEvent)e;
        // Stores the model whose maps all later handlers edit in place, then shows page 0 of the
        // current tab.
        _mailModel = (MailModel)evt.data;
        UpdateView ();
    }

    private void OnOpenMailResult (BaseEvent e)
    {
        MailEvent evt = (MailEvent)e;
        uint result = (uint)evt.data;

        // A result of 0 is success; any other result changes nothing. Only mail with no reward
        // items moves to the read map here; mail with rewards stays unread until OnGetRewardResult
        // confirms the claim.
        if (result == 0) { //成功
            
            if (_curMailItemModel.rewardItemCount == 0) {
                _curMailItemModel.mailState = 1u;
                _mailModel.mailUnReadListMap.Remove (_curMailItemModel.mailId);
                // The check keeps Dictionary.Add from throwing on a mail id already present in the
                // read map.
                if (!_mailModel.mailReadListMap.ContainsKey (_curMailItemModel.mailId)) {
                    _mailModel.mailReadListMap.Add (_curMailItemModel.mailId, _curMailItemModel);
                }
            }
            UpdateView ();

            // The detail view opens after the list refresh, with the same model the click stored.
            ModuleManager.Show (ModuleEnum.UI_MAIL_DETAIL, _curMailItemModel, false, false, true);  

        }
    }

    /// <summary>
    /// On success, marks the current mail read and moves it between the maps; the button state
    /// refreshed here is refreshed again inside UpdateView.
    /// </summary>
    private void OnGetRewardResult (BaseEvent e)
    {
        MailEvent evt = (MailEvent)e;
        uint result = (uint)evt.data;
        if (result == 0) {

            _curMailItemModel.mailState = 1u;
            _mailModel.mailUnReadListMap.Remove (_curMailItemModel.mailId);
            if (!_mailModel.mailReadListMap.ContainsKey (_curMailItemModel.mailId)) {
                _mailModel.mailReadListMap.Add (_curMailItemModel.mailId, _curMailItemModel);
            }

            RefreshGetAllRewardBtnState ();

            UpdateView ();
        }
    }

    /// <summary>
    /// Moves each reported mail id from the unread map to the read map if it is still unread; ids
    /// not in the unread map are skipped. A null model or a count of 0 leaves the view untouched.
    /// </summary>
    private void OnGetAllRewardResult (BaseEvent e)
    {
        MailEvent evt = (MailEvent)e;
        MailGetAllRewardModel model = (MailGetAllRewardModel)evt.data;
        if (model != null && model.count > 0) {
            List<ItemInfo> list = new List<ItemInfo> ();
            for (int i = 0; i < model.mailIdList.Count; i++) {
                uint mailId = model.mailIdList [i];

                if (_mailModel != null && _mailModel.mailUnReadListMap.ContainsKey (mailId)) {

                    MailItemModel mModel = _mailModel.mailUnReadListMap [mailId];
                    mModel.mailState = 1u;
                    _mailModel.mailUnReadListMap.Remove (mailId);
                    if (!_mailModel.mailReadListMap.ContainsKey (mailId)) {
                        _mailModel.mailReadListMap.Add (mailId, mModel);
                    }

                    if (mModel.rewardItemCount > 0 && list.Count < MAX_POP_SHOW) {
                        list.AddRange (mModel.popRewardList);
                    }
                }
            }

    
            UpdateView ();
        }
    }

    /// <summary>
    /// On success, empties the local read map to match the server's delete-all; the unread map
    /// stays as it is.
    /// </summary>
    private void OnGetDeleteAllMailResult (BaseEvent e)
    {
        MailEvent evt = (MailEvent)e;
        uint result = (uint)evt.data;

        if (result == 0) {
            if (_mailModel != null) {
                _mailModel.mailReadListMap.Clear ();
            }
            UpdateView ();
        }
    }

    /// <summary>
    /// Sets the button label for the current tab, which OnGetAllRewardBtnClick later compares
    /// against, and greys the button out and disables its collider when the shown map is null or
    /// empty.
    /// </summary>
    private void RefreshGetAllRewardBtnState ()
    {

        if (_mailType == 0) {
            _getAllRewardLabel.text = LanguageXml.GetLanguage ("一键读取");
        } else {
            _getAllRewardLabel.text = LanguageXml.GetLanguage ("一键删除");
        }

        if (_mailListMap != null && _mailListMap.Count > 0) {
            NguiUtil.SetGreyAndBoxCollider (_getAllRewardBtn.gameObject, false);
        } else {
            NguiUtil.SetGreyAndBoxCollider (_getAllRewardBtn.gameObject, true);
        }
    }

}
