/*
 * Drives the blacklist tab: the constructor caches widgets under the given transform, Show
 * activates it, subscribes to three RelationManager events and requests the list, and Hide
 * unsubscribes and destroys every row. The full list is built once from the BLACK_LIST_INFO reply,
 * one BlackListGrid per entry on copies of the BlacklistGrid prefab. Later add and remove events
 * patch single rows and recount online/total from RelationManager.blackList instead of requesting
 * the list again. gridList mirrors the rows on screen and is what Hide and the removal handler
 * walk.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class BlackListView
{
    #region UIComponent

    private GameObject gameObject;
    private UILabel countTxt;
    private UIGrid listGrid;
    private UIScrollView scrollView;
    private UIScrollBar scrollBar;
   
    /// <summary>
    /// Rows currently on screen; OnRemoveFromBlackSuc finds a row by the charid in its Info.
    /// </summary>
    private List<BlackListGrid> gridList;

    #endregion

    public BlackListView(Transform transform)
    {
        gameObject = transform.gameObject;

        listGrid = transform.Find("friend/friendPanel/friendGrid").GetComponent<UIGrid>();
        scrollView = transform.Find("friend/friendPanel").GetComponent<UIScrollView>();
        scrollBar = transform.Find("friend/friendScrollBar").GetComponent<UIScrollBar>();
        gridList = new List<BlackListGrid>();

        UIEventListener.Get(transform.Find("addSprite").gameObject).onClick = AddBlackList;
        transform.Find("addSprite/requestLabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("添加黑名单");

        countTxt = transform.Find("applySprite/applyLabel").GetComponent<UILabel>();
        // Placeholder until list data arrives; the label always has the form name(online/total).
        countTxt.text = LanguageXml.GetLanguage("黑名单") + "(0/0)";
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // Listeners are attached before ReqBlackList below so the handlers are in place whenever
        // the reply event fires.
        RelationManager.AddEventListener("BLACK_LIST_INFO", OnBlackListInfo);
        //添加黑名单后收到黑名单请求，需要刷新。
        RelationManager.AddEventListener("ADD_TO_BLACK_SUC", OnAddToBlackSuc);
        RelationManager.AddEventListener("REMOVE_FROM_BLACK_SUC", OnRemoveFromBlackSuc);

        RelationManager.Instance.ReqBlackList();
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        RelationManager.RemoveEventListener("BLACK_LIST_INFO", OnBlackListInfo);
        RelationManager.RemoveEventListener("ADD_TO_BLACK_SUC", OnAddToBlackSuc);
        RelationManager.RemoveEventListener("REMOVE_FROM_BLACK_SUC", OnRemoveFromBlackSuc);

        // Rows are destroyed on hide, so each Show rebuilds them from a fresh reply instead of
        // stacking duplicates.
        foreach (BlackListGrid grid in gridList)
        {
            MonoBehaviour.Destroy(grid.gameObject);
        }
        gridList.Clear();
    }

    #region click events

    private void AddBlackList(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_FRIEND_ADD, 0, false, false, true);
    }
    #endregion

    #region recive events

    private void OnBlackListInfo(BaseEvent be)
    {
        // Unsubscribes at once so only the first list reply after Show builds rows; further
        // changes arrive through the add and remove events.
        RelationManager.RemoveEventListener("BLACK_LIST_INFO", OnBlackListInfo);

        int totalCount = RelationManager.blackList.Count;
        int onlineCount = 0;

        // With an empty list no prefab is loaded and the count label keeps its current text.
        if (totalCount > 0)
        {
            LoadingAlert.ShowAlarm(string.Empty);

            // The loaded object is only a template: each entry gets an instantiated copy, and the
            // template is destroyed after the loop.
            Main.Instance.StartLoad("BlacklistGrid", (obj, type) =>
            {
                obj.transform.parent = gameObject.transform;

                foreach (stBlackInfoMsg blackInfo in RelationManager.blackList)
                {
                    // Example: entries with online values 1, 0, 1 end as (2/3).
                    if (blackInfo.online == 1)
                    {
                        onlineCount++;
                    }
                    GameObject grid_obj = (GameObject)GameObject.Instantiate(obj);
                    listGrid.AddChild(grid_obj.transform);
                    BlackListGrid grid = grid_obj.AddComponent<BlackListGrid>();
                    grid.Info = blackInfo;
                    gridList.Add(grid);
                    scrollView.ResetPosition();
                    scrollBar.value = 0;
                }

                MonoBehaviour.Destroy(obj);
                LoadingAlert.HideAlarm();

                //对在线和总在线人数进行赋值
                countTxt.text = LanguageXml.GetLanguage("黑名单") + "(" + onlineCount + "/" + totalCount + ")";
            });
        }
    }

    private void OnAddToBlackSuc(BaseEvent be)
    {

        // The event data holds the charid of the newly blocked player, whose entry is looked up in
        // RelationManager.blackList.
        ulong friendId = (ulong)((RelationEvent)be).data;

        //获取当前总人数，和在线人数。显示在好友面板，切不需要向后台请求
        int onlineCount = 0;
        stBlackInfoMsg addBlackInfo = null;
        foreach (stBlackInfoMsg blackInfo in RelationManager.blackList)
        {
            if (blackInfo.online == 1)
            {
                onlineCount++;
            }
            if (blackInfo.charid == friendId)//如果找到新添加的黑名单
            {
                addBlackInfo = blackInfo;
            }
        }
        //刷新在线人数、
        countTxt.text = LanguageXml.GetLanguage("黑名单") + "(" + onlineCount + "/" + RelationManager.blackList.Count + ")";

        //增加添加的黑名单 gird
        Main.Instance.StartLoad("BlacklistGrid", (obj, type) =>
        {
            // Unlike the initial build, the loaded object itself becomes the row, so there is no
            // template to destroy here.
            listGrid.AddChild(obj.transform);
            scrollView.ResetPosition();
            scrollBar.value = 0;
            BlackListGrid grid = obj.AddComponent<BlackListGrid>();
            grid.Info = addBlackInfo;
            gridList.Add(grid);
        });
    }
    /// <summary>
    /// 从黑名单里面移除
    /// </summary>
    /// <param name="be"></param>
    private void OnRemoveFromBlackSuc(BaseEvent be)
    {
        //根据 friendId 删除相应的grid
        ulong removeChardId = (ulong)((RelationEvent)be).data;

        // The online count is recomputed over the whole list rather than adjusted.
        int onlineCount = 0;
        foreach (stBlackInfoMsg blackInfo in RelationManager.blackList)
        {
            if (blackInfo.online == 1)
            {
                onlineCount++;
            }
        }
        //刷新在线人数、
        countTxt.text = LanguageXml.GetLanguage("黑名单") + "(" + onlineCount + "/" + RelationManager.blackList.Count + ")";
        
        foreach (BlackListGrid grid in gridList)
        {
            // Only the first row with a matching charid is removed; breaking right after
            // gridList.Remove keeps the foreach from advancing over the modified list, which would
            // throw.
            if (grid.Info.charid == removeChardId)
            {
                MonoBehaviour.Destroy(grid.gameObject);
                gridList.Remove(grid);
                scrollView.ResetPosition();
                scrollBar.value = 0;
                break;
            }
        }
    }
    #endregion
}
