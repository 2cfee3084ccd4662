/*
 * A panel where the user picks one member row and one item, then sends an allotment request; the
 * server's reply takes one off that item's count and removes that member's row. OnShow builds both
 * lists from the module's data and registers the reply listener, which OnHide removes. The click
 * handlers fill the two selection fields, and DistributionReward checks them before
 * ReqDistributionReward reads them to build the request.
 */
using UnityEngine;
using ProtoMsg;

public class DistributionRewardPanel : AppModule
{
    /// <summary>
    /// Holds the selected DistributionRewardGrid as a plain object, so every use casts it back.
    /// </summary>
    protected object selectDistributionGrid;
    protected UIScrollView scrolView;
    protected UIGrid listGrid;
    protected UIGrid itemGrid;
    protected ItemGrid selectItem;
    protected GameObject noTipTxt;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(gameObject.transform,Hide);


        scrolView = transform.Find("listPanel").gameObject.GetComponent<UIScrollView>();
        listGrid = transform.Find("listPanel/listGrid").gameObject.GetComponent<UIGrid>();
        itemGrid = transform.Find("itemGrid").gameObject.GetComponent<UIGrid>();
        noTipTxt = transform.Find("noTipTxt").gameObject;
        // Stays hidden until OnShow knows whether the member list is empty.
        noTipTxt.SetActive(false);


        UIEventListener.Get(transform.Find("disctributionBtn").gameObject).onClick = DistributionReward;

        transform.Find("noTipTxt").GetComponent<UILabel>().text=LanguageXml.GetLanguage("没有可分配的门派成员");

        Init();

        base.OnAwake();
    }

    protected virtual void Init()
    {
        transform.Find("labelSprite1/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("选择分配礼包的成员");
        transform.Find("labelSprite1/Sprite/Label1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("玩家");
        transform.Find("labelSprite1/Sprite/Label2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("职位");
        transform.Find("labelSprite1/Sprite/Label3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("参战次数");
        transform.Find("labelSprite2/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("选择要分配的礼包");
        transform.Find("disctributionBtn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("分配");

    }

    protected override void OnShow()
    {
        // The module's data must be a stRetGBRewUI_SC; its member_list and item_list drive the two
        // grids.
        stRetGBRewUI_SC rewData = data as stRetGBRewUI_SC;

        foreach (stRetGBMemberInfo info in rewData.member_list)
        {
            GameObject go = Main.Instance.StartLoadGrid("DistributionRewardGrid");
            // The drag component is tied to the scroll view, so dragging a row scrolls the whole
            // list instead of only taking clicks.
            go.AddComponent<UIDragScrollView>().scrollView = scrolView;
            DistributionRewardGrid gridCtrl = go.AddComponent<DistributionRewardGrid>();
            gridCtrl.Data = info;
            NguiUtil.BringToTop(listGrid.gameObject,go);
            UIEventListener.Get(go).onClick = SelectRewardGrid;
            listGrid.AddChild(gridCtrl.transform);
        }
        // The empty-list message shows only when the reply had zero members.
        noTipTxt.SetActive(rewData.member_list.Count==0);

        foreach (stItemBaseInfo item in rewData.item_list)
        {
            CreateItemGrid(item.type_id, item.num);
        }

        // Registered on every show and removed in OnHide, so the reply is handled only while the
        // panel is visible.
        FactionBattleManager.Instance.AddEventListener("UPDATE_DISTRIBUTION_REWARD",RetDistributionReward);

        base.OnShow();
    }

    protected override void OnHide()
    {
        FactionBattleManager.Instance.RemoveEventListener("UPDATE_DISTRIBUTION_REWARD", RetDistributionReward);
        base.OnHide();
    }

    protected virtual void CreateItemGrid(uint itemId,uint count)
    {
        ItemInfo itemInfo = new ItemInfo();
        itemInfo.ID = (int)itemId;
        itemInfo.Count = (int)count;
        ItemGrid itemGrid = ItemGrid.GetItemGrid();
        // Each item grid is shrunk to 80% of its current scale before it is placed.
        itemGrid.transform.localScale *=0.8f;
        itemGrid.Info = itemInfo;
        UIEventListener.Get(itemGrid.gameObject).onClick = SelectItem;
        this.itemGrid.AddChild(itemGrid.transform);
        NguiUtil.BringToTop(this.itemGrid.gameObject, itemGrid.gameObject);
    }

    protected virtual void ReqDistributionReward()
    {
        // The request pairs the selected row's charid with the selected item's ID;
        // DistributionReward has already checked that both are set.
        stRetGBMemberInfo info = (selectDistributionGrid as DistributionRewardGrid).Data as stRetGBMemberInfo;
      FactionBattleManager.Instance.ReqDistributionReward(info.charid, selectItem.Info.ID);
    }

    private void RetDistributionReward(BaseEvent be)        
    {
        stRetGBRewAllot_SC rewInfo = (be as GangWarEvent).Data as stRetGBRewAllot_SC;
        // Only a ret of 0 changes the view; any other value leaves both grids as they were.
        if(rewInfo.ret==0)
        {
            ItemGrid oldSelectItem=null;
           // Only the first item grid with a matching ID and a count above zero loses one. For
           // example, a count of 2 drops to 1 and the grid stays, while a count of 1 drops to 0
           // and the grid is destroyed.
           foreach(Transform trans in itemGrid.GetChildList())
            {
                oldSelectItem = trans.gameObject.GetComponent<ItemGrid>();
                if(oldSelectItem.Info.ID==rewInfo.item_type && oldSelectItem.Info.Count>0)
                {
                    oldSelectItem.Info.Count-=1;
                    // Assigning Info back to itself makes its setter run again with the lowered
                    // count.
                    oldSelectItem.Info = oldSelectItem.Info;
                    if (oldSelectItem.Info.Count == 0)
                    {
                        GameObject.Destroy(oldSelectItem.gameObject);
                        itemGrid.Reposition();
                        // Destroy takes effect at the end of the frame, so repositionNow asks the
                        // grid to lay out again on its next update as well as now.
                        itemGrid.repositionNow = true;
                    }
                    break;
                }
            }

           // Removes the row whose charid matches the reply, clears the selection that pointed at
           // it, and relays out the list.
           foreach(Transform trans in listGrid.GetChildList())
            {
                stRetGBMemberInfo info = trans.gameObject.GetComponent<DistributionRewardGrid>().Data as stRetGBMemberInfo;
                if(info.charid==rewInfo.charid)
                {
                    GameObject.Destroy(trans.gameObject);
                    selectDistributionGrid = null;
                    listGrid.Reposition();
                    listGrid.repositionNow = true;
                    noTipTxt.SetActive(listGrid.GetChildList().Count == 0);
                    return ;
                }
            }
        }
    }

    private void SelectRewardGrid(GameObject go)
    {
        DistributionRewardGrid selInfo = go.GetComponent<DistributionRewardGrid>();
        // The previous row's highlight is turned off before the new row becomes the selection, so
        // only one row is highlighted.
        if (this.selectDistributionGrid!=null)
        {
            (selectDistributionGrid as DistributionRewardGrid).IsSelect = false;
        }
        this.selectDistributionGrid = selInfo;
        selInfo.IsSelect = true;
    }

    private void SelectItem(GameObject go)
    {
        // Same single-selection rule as for rows: the old item is deselected before the clicked
        // one is taken.
        if(this.selectItem != null)
        {
            selectItem.Select = false;
        }
        selectItem = go.GetComponent<ItemGrid>();
        selectItem.Select = true;
    }

    private void DistributionReward(GameObject go)
    {
        // The checks run in order (member chosen, item chosen, item count above zero), and each
        // failing one shows a short pop-up and returns without sending.
        if (selectDistributionGrid == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择要分配奖励的玩家！"),1.5f);
            return;
        }
        if (selectItem == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择要分配的奖励！"), 1.5f);
            return;
        }
        if(selectItem.Info.Count == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("该道具已分配完！"),1.5f);
            return;
        }

        ReqDistributionReward();
    }
}
