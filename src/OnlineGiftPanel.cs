/*
 * Shows the online reward for the current gift and counts down until it can be claimed. OnShow
 * draws the state from OnlineGiftManager and then listens for its updates. A one-second interval
 * decrements the local time and swaps the countdown for the claim button once the time runs out.
 * Clicking the button sends a claim request, and a reward update closes the panel; OnHide stops
 * the interval and removes the listeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineGiftPanel : AppModule
{
  private GameObject getRewardBtn;
  private GameObject timeContainer;
  private UIGrid itemGrid;
  private UILabel timeTxt;
  /// <summary>
  /// Seconds left, copied from the manager and then decremented locally once per second.
  /// </summary>
  private int time;
  /// <summary>
  /// Set for one second after a claim click, so repeated clicks are ignored.
  /// </summary>
  private bool isCding;


  protected override void OnAwake()
  {
    timeTxt = transform.Find("timeContainer/timeTxt").GetComponent<UILabel>();
    itemGrid = transform.Find("itemGrid").GetComponent<UIGrid>();

    getRewardBtn = transform.Find("getRewardBtn").gameObject;
    timeContainer = transform.Find("timeContainer").gameObject;
    getRewardBtn.SetActive(false);
    timeContainer.SetActive(false);

    transform.Find("timeContainer/tipTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("后可领取");
    transform.Find("title").GetComponent<UILabel>().text = LanguageXml.GetLanguage("在线奖励");

    UIEventListener.Get(getRewardBtn).onClick = OnReqGetReward;
    UIEventListener.Get(transform.Find("closeBtn").gameObject).onClick = OnClosePanel;

    base.OnAwake();
  }

  protected override void OnShow()
  {
    // Called directly with a null event, so the panel is filled before any update event arrives.
    UpdateOnlineGiftInfo(null);

    OnlineGiftManager.Instance.AddEventListener("UPDATE_ONLINE_GIFT_INFO", UpdateOnlineGiftInfo);
    OnlineGiftManager.Instance.AddEventListener("UPDATE_REWARD_INFO", UpdateRewardInfo);
    base.OnShow();
  }

  protected override void OnHide()
  {
    SetInterval.Clear(UpdateOnlineTime);
    OnlineGiftManager.Instance.RemoveEventListener("UPDATE_ONLINE_GIFT_INFO", UpdateOnlineGiftInfo);
    OnlineGiftManager.Instance.RemoveEventListener("UPDATE_REWARD_INFO", UpdateRewardInfo);
    base.OnHide();
  }


  private void UpdateOnlineGiftInfo(BaseEvent be)
  {
    time = (int)OnlineGiftManager.Instance.OnlineGiftInfo.left_time;
    if (time > 0) {
      timeTxt.text = StringUtil.WatchFormat(OnlineGiftManager.Instance.OnlineGiftInfo.left_time, true);
      // Clearing first keeps repeated updates from running two countdown intervals at once.
      SetInterval.Clear(UpdateOnlineTime);
      SetInterval.Start(UpdateOnlineTime, 1f);
      getRewardBtn.SetActive(false);
      timeContainer.SetActive(true);
    } else {
      getRewardBtn.SetActive(true);
      timeContainer.SetActive(false);
    }

    // Rebuilds the reward items from scratch for the gift id and the player's sex.
    NguiUtil.RemoveGridAllChildren(itemGrid);

    List<ItemInfo> rewardList = OnlineGiftXml.Instance.GetRewardList(OnlineGiftManager.Instance.OnlineGiftInfo.id, Global.ActorInfo.Sex);
    if (rewardList != null) {
      foreach (var info in rewardList) {
        var item = ItemGrid.GetItemGrid();
        item.Info = info;
        itemGrid.AddChild(item.transform);
        item.transform.localScale = Vector3.one;
        UIEventListener.Get(item.gameObject).onClick = ShowItemInfo;
        NguiUtil.BringToTop(itemGrid.gameObject, item.gameObject);
      }
    }
  }

  private void UpdateRewardInfo(BaseEvent be)
  {
    // Any reward update closes the panel.
    Hide();
  }

  private void UpdateOnlineTime()
  {
    // The button appears on the tick after zero is shown. Starting from 2, the first two ticks
    // show 1 and 0, and the third tick reaches -1 and stops the interval.
    time--;
    if (time < 0) {
      SetInterval.Clear(UpdateOnlineTime);
      getRewardBtn.SetActive(true);
      timeContainer.SetActive(false);
    } else {
      timeTxt.text = StringUtil.WatchFormat((uint)time, true);
    }
  }

  private void ShowItemInfo(GameObject go)
  {
    ItemTips.Show(go.GetComponent<ItemGrid>().ItemID);
  }

  private void OnReqGetReward(GameObject go)
  {
    if (isCding) {
      return;
    }
    isCding = true;
    SetTimeout.Start(() =>{
      isCding = false;
    }, 1f);

    OnlineGiftManager.Instance.ReqGetOnlineGift();
  }
}
