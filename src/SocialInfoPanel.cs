/*
 * Hosts the social profile module and the static state its child views share: the observed head
 * icon id, the isSelf flag and the Facebook picture URL format. OnAwake attaches the
 * HeadIconSelector, SocialDetailInfo and ChangeSkinView components to their child objects and
 * hides the selector and the skin view. OnShow reads the module data as a stRetGetTwExtraInfo_SC,
 * keeps its color as curSkin and passes a callback to the detail view. That callback opens the
 * head selector only for the player's own profile.
 */
using Gamelogic.Extensions;
using UnityEngine;

public class SocialInfoPanel : AppModule
{
  
  /// <summary>
  /// HeadIconSelector writes this id and SocialDetailInfo reloads the head image whenever it
  /// changes.
  /// </summary>
  public static ObservedValue<ulong> headIconId = new ObservedValue<ulong>(0);
  public static bool isSelf = false;
  /// <summary>
  /// Format string whose {0} placeholder takes the Facebook id.
  /// </summary>
  public static string FaceBook_Icon_Url_Large =  "https://graph.facebook.com/v2.9/{0}/picture?type=large";
  public SocialInfoManager.Skin curSkin;
  private ChangeSkinView changeSkinView;
  private HeadIconSelector headIconSelector;
  private SocialDetailInfo detailInfo;

  protected override void OnAwake()
  {
    base.OnAwake();
    headIconSelector = transform.FindChild("HeadIcon").gameObject.AddComponent<HeadIconSelector>();
    headIconSelector.Hide();
    detailInfo = transform.FindChild("Info").gameObject.AddComponent<SocialDetailInfo>();
    changeSkinView = transform.FindChild("ChangeSkinView").gameObject.AddComponent<ChangeSkinView>();
    changeSkinView.Hide();
    SocialInfoManager.AddEventListener(SocialInfoEvent.SOCIAL_PANEL_OPEN_CHANGE_SKIN_VIEW, OnOpenChangeSkinView);
  }

  #region 换颜色相
  private void OnOpenChangeSkinView(BaseEvent obj)
  {
    this.changeSkinView.Show(curSkin);
  }

  #endregion

  protected override void OnShow()
  {
    base.OnShow();
    // The module data must be a stRetGetTwExtraInfo_SC; its color field is cast to the Skin enum.
    ProtoMsg.stRetGetTwExtraInfo_SC info = data as ProtoMsg.stRetGetTwExtraInfo_SC;
    curSkin = (SocialInfoManager.Skin)info.color;
    detailInfo.Show(info, ShowHeadIcon);
  }

  protected override void OnHide()
  {
    base.OnHide();
    // Hiding the detail view may send the signature, so it runs before the selector is closed.
    detailInfo.Hide();
    headIconSelector.Hide();
  }

  void ShowHeadIcon()
  {
    if (isSelf)
    {
      headIconSelector.Show();
    }
  }

  protected override void OnDestroy()
  {
    base.OnDestroy();
    SocialInfoManager.RemoveEventListener(SocialInfoEvent.SOCIAL_PANEL_OPEN_CHANGE_SKIN_VIEW, OnOpenChangeSkinView);
  }
}
