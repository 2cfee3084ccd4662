/*
 * A tabbed panel with four tab buttons, each shown only when its app id from appIdList is open.
 * Clicking a tab swaps the highlight sprites of the old and new tab, and only tab 1 shows the
 * recharge rank page. OnShow picks the starting tab from data. While shown, the panel listens to
 * OpenServerProxy for daily recharge updates and adds or removes a red point on tagButton_3.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;


public class OpenServerPanel : AppModule
{
  /// <summary>
  /// appIdList must be filled before OnAwake reads it; entry i decides whether tagButton_i is
  /// visible.
  /// </summary>
  public OpenServerPanel()
  {
    List<int> idList = new List<int>();
    idList.Add((int)AppType.OPEN_SERVER_RECHARGE_RANK);
    idList.Add((int)AppType.OPEN_SERVER_ACTIVITY);
    idList.Add((int)AppType.RECHARGE_EVERYDAY);
    idList.Add((int)AppType.OPEN_SERVER_LEVEL_UP);
    appIdList = idList;
  }

  private const int OPEN_LEVEL_UP=10;
  private const int ACTIVE_COUNT=4;
  private List<int> appIdList;
  private Transform zhandouli;
  private RechargeRankPage rechargeRankPage;
  private int currentPage;
  /// <summary>
  /// The first four entries are each tab's sprite_1 and the next four are its sprite_2, so tab i's
  /// second sprite is at index i + 4.
  /// </summary>
  private List<GameObject> btnStateList;
  private GameObject dayRechargeBtn;

  protected override void OnAwake()
  {
    this.isStopTracking = true;
    this.isHidePlayerWhenShow = true;
    CloseButton.AddCloseButton(transform, Hide);
    zhandouli = transform.Find("zhandouli");

    dayRechargeBtn = transform.Find("tag/tagButton_3").gameObject;
    rechargeRankPage=new RechargeRankPage(transform);
    currentPage = -1;
    btnStateList = new List<GameObject>();
    List<GameObject> btnSpriteList2 = new List<GameObject>();
    GameObject go;
    for(int i=0;i<ACTIVE_COUNT;i++)
    {
      go = transform.Find("tag/tagButton_"+i).gameObject;
      // The button is renamed to its index, so OnTagClick can parse the tab number back from the
      // name.
      go.name = i.ToString();
      go.SetActive(AppOpenManager.Contains(appIdList[i]));

      UIEventListener.Get(go).onClick=OnTagClick;

      btnStateList.Add(go.transform.Find("sprite_1").gameObject);
      go = go.transform.Find("sprite_2").gameObject;
      go.SetActive(false);
      btnSpriteList2.Add(go);
    }
    btnStateList.AddRange(btnSpriteList2);
  }

  protected override void OnShow()
  {
    OpenServerProxy.Instance.AddEventListener("DAY_RECHARGE_INFO", OnDayRechargeInfo);
    OpenServerProxy.Instance.AddEventListener("GET_DAY_RECHARGE_REWARD", OnDayRechargeInfo);

    OpenServerProxy.Instance.Setup();
    OpenServerProxy.Instance.ReqDayRechargeInfo();
    // With no data the first tab opens; otherwise data is read as an OpenServerPanelPage and used
    // as the tab index.
    if (data == null) {
      SwitchTag(0);
    } else {
      int page = (int)((OpenServerPanelPage)((int)data));
      SwitchTag(page);
    }
  }

  protected override void OnHide()
  {
    OpenServerProxy.Instance.Dispose();

    OpenServerProxy.Instance.RemoveEventListener("DAY_RECHARGE_INFO", OnDayRechargeInfo);
    OpenServerProxy.Instance.RemoveEventListener("GET_DAY_RECHARGE_REWARD", OnDayRechargeInfo);

    rechargeRankPage.Destory();
  }

  private void OnDayRechargeInfo(BaseEvent be)
  {
    RedPoint point = dayRechargeBtn.GetComponent<RedPoint>();

    // Any entry in CAN_BE_RECEIVED state ensures a red point and returns; if no entry is, an
    // existing red point is removed.
    foreach (var state in OpenServerProxy.Instance.DayRechargeModel.list) {
      if (state.state == (uint)DAY_RECHARGE_STATE.CAN_BE_RECEIVED) {
        if (point == null) {
          dayRechargeBtn.AddComponent<RedPoint>();
        }
        return;
      }
    }
    if (point != null) {
      Destroy(point);
    }
  }

  private void OnTagClick(GameObject obj)
  {
    SwitchTag(int.Parse(obj.name));
  }

  private void SwitchTag(int page)
  {
    // Reselecting the current tab does nothing, and currentPage -1 means no tab is chosen yet.
    // Otherwise the previous tab goes back to sprite_1 and the new tab shows sprite_2.
    if (currentPage == page) return;
    if (currentPage != -1)
    {
      btnStateList[currentPage].SetActive(true);
      btnStateList[currentPage+4].SetActive(false);
    }
    currentPage = page;
    btnStateList[page].SetActive(false);
    btnStateList[page + 4].SetActive(true);
    
    // The rank page is hidden on every switch and shown again only for page 1.
    rechargeRankPage.Hide();

    if (page == 1) {
      rechargeRankPage.Show();
    }
  }
}
