/*
 * Displays a player's profile from a stRetGetTwExtraInfo_SC reply: name, level, head icon, title,
 * location, guild, signature and a list of messages. Show caches the reply, fills the widgets
 * through RefreshByRetGetTwExtraInfo and sets SocialInfoPanel.isSelf, which switches the buttons
 * between own-profile actions and actions on another player. The head texture is reloaded whenever
 * the shared SocialInfoPanel.headIconId changes. Events from SocialInfoManager open the write and
 * delete-menu views, show the like list, delete or relayout message items and refresh with new
 * data. OnDestroy undoes every subscription made in Awake, and Hide uploads the edited signature
 * when the profile is the player's own.
 */
using UnityEngine;
using System;
using Gamelogic.Extensions;

public class SocialDetailInfo : MonoBehaviour
{
  /// <summary>
  /// Inactive template that every message item is cloned from.
  /// </summary>
  Transform MessageItemSample;
  #region UI
  GameObject sendMessageBtn;
  UILabel sendMessageBtnTxt;
  GameObject changeSkinBtn;
  UILabel changeSkinBtnTxt;
  UILabel nameLabel;
  UILabel levelLabel;
  UILabel changeIconTips;
  GameObject headImageBtn;
  UITexture headImage;
  UILabel chenghaoTitle;
  UILabel chenghao;
  UILabel positionTitle;
  UILabel position;
  UILabel campTitle;
  UILabel camp;
  UIInput messageInput;
  BoxCollider messageInputCollider;
  Action showHeadIcon;
  SocialWriteMessage writeMessage;
  /// <summary>
  /// Limits how many message items are built, not the length of a message's text.
  /// </summary>
  public static int MAX_MESSAGE_LENGTH = 20;
  #endregion
  UIScrollView scrollView;
  Transform messageContainer;

  #region UI2
  /// <summary>
  /// False until the first refresh finishes; it forces the head image to load once even when the
  /// shared id did not change.
  /// </summary>
  bool inited = false;
  NguiParticle connectParticle;
  GameObject allLikeView;
  UILabel allLikeList;
  GameObject allLikeOKBtn;
  LeaveMessageMenuList menuList;
  #endregion

  #region 数据缓存
  /// <summary>
  /// Last reply shown; its charid is the profile owner passed to the write-message view.
  /// </summary>
  ProtoMsg.stRetGetTwExtraInfo_SC socialInfo;
  #endregion
  void Awake()
  {
    #region 初始化一 - 用于展示
    nameLabel = transform.FindChild("Name").GetComponent<UILabel>();
    levelLabel = transform.FindChild("Level").GetComponent<UILabel>();
    headImageBtn = transform.FindChild("headImage").gameObject;
    headImage = transform.FindChild("headImage/Texture").GetComponent<UITexture>();
    changeIconTips = transform.FindChild("headImage/Label").GetComponent<UILabel>();
    changeIconTips.text = LanguageXml.GetLanguage("点击头像修改图片");
    changeSkinBtn = transform.FindChild("ChangeSkin").gameObject;
    sendMessageBtn = transform.FindChild("Add").gameObject;
    sendMessageBtnTxt = transform.FindChild("Add/UILabel").GetComponent<UILabel>();
    changeSkinBtnTxt = transform.FindChild("ChangeSkin/UILabel").GetComponent<UILabel>();
    chenghaoTitle = transform.FindChild("chenghao/chenghaoTitle").GetComponent<UILabel>();
    chenghao = transform.FindChild("chenghao").GetComponent<UILabel>();
    positionTitle = transform.FindChild("position/positionTitle").GetComponent<UILabel>();
    position = transform.FindChild("position").GetComponent<UILabel>();
    campTitle = transform.FindChild("camp/campTitle").GetComponent<UILabel>();
    camp = transform.FindChild("camp").GetComponent<UILabel>();
    messageInput = transform.FindChild("messageInput").GetComponent<UIInput>();
    // Clears the input's label so that only the default hint shows until a signature is loaded.
    messageInput.GetComponent<UILabel>().text = string.Empty;
    messageInput.defaultText = LanguageXml.GetLanguage("关于我");
    messageInputCollider = transform.FindChild("messageInput").GetComponent<BoxCollider>();
    chenghaoTitle.text = LanguageXml.GetLanguage("称号") + "：";
    positionTitle.text = LanguageXml.GetLanguage("位置") + "：";
    campTitle.text = LanguageXml.GetLanguage("门派") + "：";
    MessageItemSample = transform.FindChild("ItemSample");
    // Hidden so that only clones appear in the list.
    MessageItemSample.gameObject.SetActive(false);
    scrollView = transform.FindChild("MessageScorllView").GetComponent<UIScrollView>();
    messageContainer = transform.FindChild("MessageScorllView/container");
    writeMessage = transform.FindChild("WriteMessage").gameObject.AddComponent<SocialWriteMessage>();
    writeMessage.Hide();
    transform.FindChild("UILabel_11").GetComponent<UILabel>().text = LanguageXml.GetLanguage("个人资料");
    #endregion

    #region 初始化二
    allLikeView = transform.FindChild("LikeList").gameObject;
    allLikeList = allLikeView.transform.FindChild("Label").GetComponent<UILabel>();
    allLikeOKBtn = allLikeView.transform.FindChild("OK").gameObject;
    allLikeView.transform.FindChild("OK/UILabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("确 定");

    allLikeView.gameObject.SetActive(false);

    menuList = transform.FindChild("MenuList").gameObject.AddComponent<LeaveMessageMenuList>();

    var mask = transform.FindChild("MenuList/mask");
    // The mask is optional; when present, clicking it closes the delete menu.
    if (mask != null)
    {
      UIEventListener.Get(mask.gameObject).onClick = OnCloseDelLeaveMessageView;
    }

    menuList.Hide();
    #endregion

    UIEventListener.Get(headImageBtn).onClick = onShowHeadSelector;
    UIEventListener.Get(changeSkinBtn).onClick = onChangeSkin;
    UIEventListener.Get(sendMessageBtn).onClick = onAddFriends;
    UIEventListener.Get(allLikeOKBtn).onClick = onHideAllLikeView;

    // headIconId is static, so this subscription must be removed in OnDestroy or the shared value
    // would keep calling a destroyed component.
    SocialInfoPanel.headIconId.OnValueChange += HeadIconId_OnValueChange;

    SocialInfoManager.AddEventListener(SocialInfoEvent.OPEN_SEND_LEAVE_MESSAGE_VIEW, OnOpenSendLeaveMessageView);
    SocialInfoManager.AddEventListener(SocialInfoEvent.SHOW_SOCIAL_ALL_LIKE_VIEW, onShowAllLikeView);
    SocialInfoManager.AddEventListener("DELETE_LEAVE_MESSAGE", OnShowDelLeaveMessagePopView);

    SocialInfoManager.AddEventListener(SocialInfoEvent.RELAYOUT_FEEL_MESSAGE_LIST, OnRelayoutFeelMessageList);
    SocialInfoManager.AddEventListener(SocialInfoEvent.DELETE_FEEL_MESSAGE_SUCCESS, OnDeleteFeelMessageSuccess);

    SocialInfoManager.AddEventListener(SocialInfoEvent.REFRESH_SOCIAL_INFO_PANEL_WITH_NEW_DATA, OnRefresh);
  }

  #region 留言界面接口
  #region 删除相
  private void OnDeleteFeelMessageSuccess(BaseEvent obj)
  {
    // The event carries the deleted message's date, and items are matched by that date; only the
    // first match is removed.
    uint date = (uint)obj.eventObj;
    for (int i = 0; i < messageContainer.childCount; i++)
    {
      var item = messageContainer.GetChild(i).GetComponent<SocialMessageItem>();
      if (item.stMessageInfo.date == date)
      {
        // The item is detached before it is destroyed so the relayout that follows walks only the
        // remaining children.
        item.transform.SetParent(null);
        item.gameObject.SetActive(false);
        DestroyImmediate(item.gameObject);
        break;
      }
    }

    OnRelayoutFeelMessageList();
  }

  /// <summary>
  /// 删除掉留言中之后要重新布局
  /// </summary>
  private void OnRelayoutFeelMessageList(BaseEvent obj = null)
  {
    // Stacks items downward with a 2-unit gap: heights 50 and 30 put them at y 0 and -52, and the
    // next one would go at -84.
    float curY = 0;
    for (int i = 0; i < messageContainer.childCount; i++)
    {
      var item = messageContainer.GetChild(i).GetComponent<SocialMessageItem>();
      item.transform.localPosition = new Vector3(0, -curY, 0);
      curY += item.height + 2;
    }
  }
  /// <summary>
  /// 关闭留言删除界面的回调
  /// </summary>
  /// <param name="go"></param>
  private void OnCloseDelLeaveMessageView(GameObject go)
  {
    menuList.Hide();
  }
  /// <summary>
  /// 通知在留言滚屏器上显示删除留言的界面
  /// </summary>
  /// <param name="obj"></param>
  private void OnShowDelLeaveMessagePopView(BaseEvent obj)
  {
    // The event must be a DelLeaveMessageEvent carrying the menu position and the message's
    // charId, date and mid.
    DelLeaveMessageEvent evt = obj as DelLeaveMessageEvent;
    menuList.Show(evt.pos, evt.charId, evt.date, evt.mid);
  }
  #endregion

  #region 写留言相关
  private void OnOpenSendLeaveMessageView(BaseEvent obj)
  {
    //通知创建在当前窗口上创建留言输入界面
    this.writeMessage.Show(SocialWriteMessage.TYPE.LEAVE_MESSAGE, socialInfo.charid, obj.eventObj as ProtoMsg.stMessageInfo);
  }
  #endregion
  #endregion


  #region 显示隐藏
  public void Show(ProtoMsg.stRetGetTwExtraInfo_SC msg, Action showHeadIcon)
  {
    gameObject.SetActive(true);
    socialInfo = msg;
    RefreshByRetGetTwExtraInfo(socialInfo);
    // isSelf is static and set here; onAddFriends, onChangeSkin, Hide and
    // SocialInfoPanel.ShowHeadIcon all read it later.
    SocialInfoPanel.isSelf = Global.ActorInfo.UserID == socialInfo.charid;
    this.showHeadIcon = showHeadIcon;

    if (SocialInfoPanel.isSelf)
    {
      sendMessageBtnTxt.text = LanguageXml.GetLanguage("发布");
      // Only the owner gets an enabled input collider, so only the owner can edit the signature.
      messageInputCollider.enabled = true;
      changeSkinBtnTxt.text = LanguageXml.GetLanguage("更改外观");
      changeIconTips.gameObject.SetActive(true);
    }
    else
    {
      changeIconTips.gameObject.SetActive(false);
        sendMessageBtnTxt.text = LanguageXml.GetLanguage("添加好友");
      messageInputCollider.enabled = false;
      changeSkinBtnTxt.text = LanguageXml.GetLanguage("我的资料");
    }
  }

  void onShowAllLikeView(BaseEvent evt)
  {
    allLikeList.text = evt.eventObj.ToString();
    allLikeView.SetActive(true);
  }

  void onHideAllLikeView(GameObject go)
  {
    allLikeView.SetActive(false);
  }
  /// <summary>
  /// On the own profile this button posts a new message; on another player's profile it sends
  /// socket message 40004 with that player's charid.
  /// </summary>
  void onAddFriends(GameObject go)
  {
    if (SocialInfoPanel.isSelf)
    {
      writeMessage.Show(SocialWriteMessage.TYPE.FEEL_MESSAGE, socialInfo.charid, null);
    }
    else
    {
      SocketManager.Send(40004, socialInfo.charid, 0);
    }
  }

  /// <summary>
  /// 如果是本人那么打开换颜色皮肤，否则通知父界面刷新
  /// </summary>
  /// <param name="go"></param>
  void onChangeSkin(GameObject go)
  {
    if (SocialInfoPanel.isSelf)
    {
      SocialInfoManager.DispatchEvent(SocialInfoEvent.SOCIAL_PANEL_OPEN_CHANGE_SKIN_VIEW);
    }
    else
    {
      // Closes this panel, then asks for it to reopen on the local user's id, so the button jumps
      // back to the player's own profile.
      SocialInfoManager.DispatchEvent(SocialInfoEvent.CLOSE_SOCIAL_PANEL);
      SocialInfoManager.DispatchEvent(new SocialInfoEvent(SocialInfoEvent.OPEN_SOCIAL_PANEL, Global.ActorInfo.UserID, false));
    }
  }

  /// <summary>
  /// Creates a loading particle on the head image, then loads the texture asynchronously; the load
  /// callback sets the texture and destroys the particle.
  /// </summary>
  void HeadIconId_OnValueChange()
  {
    connectParticle = NguiParticle.GetParticle(10001220, null, null);
    connectParticle.RenderQueue = 6000;
    connectParticle.SortingOrder = 2;
    connectParticle.transform.parent = headImage.transform;
    connectParticle.transform.localPosition = Vector3.zero;
    NguiUtil.BringToTop(gameObject, connectParticle.gameObject);

    // Ids of 10000 and above are formatted into the Facebook picture URL; smaller ids such as 2001
    // load a hero icon asset.
    if (SocialInfoPanel.headIconId.Value >= 10000)
    {
      TextureLoader.LoadFromHttps(string.Format(SocialInfoPanel.FaceBook_Icon_Url_Large, SocialInfoPanel.headIconId.Value), (texture) =>
      {
        headImage.mainTexture = texture;
        if (connectParticle != null)
        {
          UnityEngine.Object.Destroy(connectParticle.gameObject);
        }
      });
    }
    else
    {
      TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl((int)SocialInfoPanel.headIconId.Value), (texture) =>
      {
        headImage.mainTexture = texture;
        if (connectParticle != null)
        {
          UnityEngine.Object.Destroy(connectParticle.gameObject);
        }

      });
    }
  }
  void onShowHeadSelector(GameObject go)
  {
    if (showHeadIcon != null)
    {
      showHeadIcon();
    }
  }

  void onShowChangeNamePanel(GameObject go)
  {
    ModuleManager.Show(ModuleEnum.UI_ChangeNamePanel);
  }

  void RefreshByRetGetTwExtraInfo(ProtoMsg.stRetGetTwExtraInfo_SC msg)
  {
    scrollView.verticalScrollBar.value = 0;
    nameLabel.text = msg.name;
    levelLabel.text = string.Concat("Lv", msg.lev);

    // A nonzero image takes priority over icon. On the first refresh, when the shared id already
    // equals the new value, the loader is called directly instead of relying on a value change;
    // otherwise setting the value triggers it.
    if (msg.image > 0)
    {
      if (SocialInfoPanel.headIconId.Value == msg.image && !inited)
      {
        HeadIconId_OnValueChange();
      }
      else
      {
        SocialInfoPanel.headIconId.Value = msg.image;
      }
    }
    else
    {
      if (SocialInfoPanel.headIconId.Value == msg.icon && !inited)
      {
        HeadIconId_OnValueChange();
      }
      else
      {
        SocialInfoPanel.headIconId.Value = msg.icon;
      }
    }

    // Replaces the click handler set in Awake; both handlers call the same showHeadIcon callback.
    UIEventListener.Get(headImageBtn.gameObject).onClick = onShowHeadIconSelector;

    camp.text = msg.guild_name;
    // A title of zero or less shows the no-title text; any other value must exist in
    // titleConfDictionary.
    if (msg.title <= 0)
    {
      chenghao.text = LanguageXml.GetLanguage("无称号");
    }
    else
    {
      TitleConf conf = ConfigManager.Instance.titleConfDictionary[msg.title];
      chenghao.text = conf.name;
    }

    LocationConf locConf = ConfigManager.Instance.GetLocationConf((int)msg.pos_id);
    position.text = locConf.area1 + " " + locConf.area2 + " " + locConf.area3;

    // The signature is written only when it is non-empty.
    if (!string.IsNullOrEmpty(msg.sign))
    {
      messageInput.value = msg.sign;
    }

    // Always takes child 0, because detaching a child shifts the others down until the container
    // is empty.
    while (messageContainer.childCount > 0)
    {
      GameObject obj = messageContainer.GetChild(0).gameObject;
      obj.transform.SetParent(null);
      obj.SetActive(false);
      DestroyImmediate(obj);
    }
    // Sorts the reply's own list in place, newest first; with 25 messages only the 20 newest get
    // items.
    msg.message_list.Sort(SortMessageListByDate);
    float curY = 0;
    for (int i = 0; i < msg.message_list.Count && i < MAX_MESSAGE_LENGTH; i++)
    {
      ProtoMsg.stMessageInfo item = msg.message_list[i];
      SocialMessageItem go = GetMessageItem(item.date);
      go.Show(item, socialInfo.charid);
      go.transform.localPosition = new Vector3(0, -curY, 0);
      curY += go.height + 2;
    }

    inited = true;
  }

  private void OnRefresh(BaseEvent obj)
  {
    ProtoMsg.stRetGetTwExtraInfo_SC info = obj.eventObj as ProtoMsg.stRetGetTwExtraInfo_SC;
    RefreshByRetGetTwExtraInfo(info);
  }

  /// <summary>
  /// Descending comparator on date: for dates 9 and 5 it returns -1, so 9 is placed before 5.
  /// </summary>
  private int SortMessageListByDate(ProtoMsg.stMessageInfo a, ProtoMsg.stMessageInfo b)
  {
    if (a.date > b.date)
    {
      return -1;
    }
    else if (a.date == b.date)
    {
      return 0;
    }
    else
    {
      return 1;
    }
  }

  SocialMessageItem GetMessageItem(UInt32 date)
  {
    SocialMessageItem item = null;
    GameObject go;
    // The clone copies the inactive template and is reparented under the container, with its scale
    // reset to one and the date string as its name.
    go = UnityEngine.Object.Instantiate(MessageItemSample.gameObject) as GameObject;
    item = go.AddComponent<SocialMessageItem>();
    item.transform.SetParent(messageContainer);
    item.transform.localScale = Vector3.one;
    item.name = date.ToString();
    return item;
  }

  void onShowHeadIconSelector(GameObject go)
  {
    if (showHeadIcon != null)
    {
      showHeadIcon();
    }
  }

  public void Hide()
  {
    // Sends the current input text as the signature on every hide of the own profile, whether or
    // not it was edited.
    if (SocialInfoPanel.isSelf)
    {
      ProtoMsg.stReqTwSign_CS req = new ProtoMsg.stReqTwSign_CS();
      req.sign = messageInput.value;
      ProtoManager.Send(req);
    }

    gameObject.SetActive(false);
  }

  void OnDestroy()
  {
    if (headImageBtn != null)
    {
      UIEventListener.Get(headImageBtn).onClick = null;
    }

    SocialInfoManager.RemoveEventListener(SocialInfoEvent.SHOW_SOCIAL_ALL_LIKE_VIEW, onShowAllLikeView);
    SocialInfoManager.RemoveEventListener(SocialInfoEvent.OPEN_SEND_LEAVE_MESSAGE_VIEW, OnOpenSendLeaveMessageView);
    SocialInfoManager.RemoveEventListener("DELETE_LEAVE_MESSAGE", OnShowDelLeaveMessagePopView);

    SocialInfoManager.RemoveEventListener(SocialInfoEvent.RELAYOUT_FEEL_MESSAGE_LIST, OnRelayoutFeelMessageList);
    SocialInfoManager.RemoveEventListener(SocialInfoEvent.DELETE_FEEL_MESSAGE_SUCCESS, OnDeleteFeelMessageSuccess);

    SocialInfoManager.RemoveEventListener(SocialInfoEvent.REFRESH_SOCIAL_INFO_PANEL_WITH_NEW_DATA, OnRefresh);
    SocialInfoPanel.headIconId.OnValueChange -= HeadIconId_OnValueChange;
    // Destroys a loading particle whose texture load has not yet completed.
    if (connectParticle != null)
    {
      UnityEngine.Object.Destroy(connectParticle.gameObject);
    }

  }
  #endregion
}
