/*
 * Panel for picking one reward out of a selectable item. When shown, it reads the item's ID from
 * the module data, asks the server for the candidate rewards and fills matching slots in two
 * grids. Clicking a choice slot or its item icon marks that index as chosen. Confirm sends the
 * base item and the chosen type_id back and hides on the reply. The reply listeners are added in
 * OnShow and removed in OnHide, so they are live only while the panel is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class ChoiceItemPanel : AppModule
{
    /// <summary>
    /// ID of the item being used, taken from the ItemInfo passed as module data.
    /// </summary>
    private uint baseItemId;
    /// <summary>
    /// Chosen reward's type_id; 0 means nothing is selected yet, and ReqChoiceItem refuses to send
    /// in that state.
    /// </summary>
    private uint choiceItemId;
    List<stItemBaseInfo> itemList;
    /// <summary>
    /// Currently visible "rightTag" check mark, kept so the previous mark can be hidden when the
    /// selection changes.
    /// </summary>
    GameObject lastChoice;

    UIGrid choiceGrid;

    protected override void OnAwake()
    {
        UIEventListener.Get(this.transform.Find("cancelBtn").gameObject).onClick = Cancel;
        UIEventListener.Get(this.transform.Find("confirmBtn").gameObject).onClick = ReqChoiceItem;		
		transform.Find("cancelBtn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("取消");
		transform.Find("confirmBtn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");
		transform.Find("Sprite/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("请选择奖励");
        base.OnAwake();
    }
    protected override void OnShow()
    {        
        ProtoManager.AddMsgListener<stRetChooseItemList_SC>(OnRetChoiceItemList);
        ProtoManager.AddMsgListener<stRetUseChooseItem_SC>(OnRetUserChoiceItem);

        ItemInfo info = this.data as ItemInfo;
        baseItemId = (uint)info.ID;
        // Reset the selection on every show so a choice from an earlier opening is not reused.
        choiceItemId = 0;
        if (lastChoice != null)
        {
            lastChoice.SetActive(false);
            lastChoice = null;
        }

        stReqChooseItemList_CS req = new stReqChooseItemList_CS();
        req.item = baseItemId;
        ProtoManager.Send(req);
        base.OnShow();
    }
    protected override void OnHide()
    {
        ProtoManager.RemoveMsgListener<stRetChooseItemList_SC>(OnRetChoiceItemList);
        ProtoManager.RemoveMsgListener<stRetUseChooseItem_SC>(OnRetUserChoiceItem);
        base.OnHide();
    }

    /// <summary>
    /// Fills slot i of both grids from item_list[i] and hides the slots beyond the list. With three
    /// rewards and five slots, slots 0 to 2 are shown and slots 3 and 4 are hidden.
    /// </summary>
    void OnRetChoiceItemList(BaseEvent be)
    {
        itemList = (be as ProtoEvent).GetData<stRetChooseItemList_SC>().item_list;
        UIGrid grid = this.transform.Find("itemGrid").GetComponent<UIGrid>();
        choiceGrid = this.transform.Find("choiceGrid").GetComponent<UIGrid>();
        List<Transform> gridList = grid.GetChildList();
        List<Transform> choiceList = choiceGrid.GetChildList();
        int itemCount = itemList.Count;
        for (int i = 0, len = gridList.Count; i < len; i++)
        {
            ItemGrid itemGrid = gridList[i].gameObject.GetComponent<ItemGrid>();
            GameObject choiceObj = choiceList[i].gameObject;
            if (i < itemCount)
            {
                ItemInfo info = new ItemInfo();
                info.ID = (int)itemList[i].type_id;
                info.Count = (int)itemList[i].num;

                itemGrid.IsShowName = true;
                itemGrid.Info = info;

                itemGrid.gameObject.SetActive(true);
                choiceObj.SetActive(true);

                // Slots are named by their index so the click handlers can parse the name back
                // into an itemList index.
                choiceObj.name = i.ToString();
                itemGrid.gameObject.name = i.ToString();
                
                UIEventListener.Get(choiceObj).onClick = ChoiceItem;
                UIEventListener.Get(itemGrid.gameObject).onClick = ChoiceItemGrid;
            }
            else
            {
                itemGrid.gameObject.SetActive(false);
                choiceObj.SetActive(false);
            }
        }
        // Ask both grids to re-lay out, since slots were shown or hidden.
        grid.repositionNow = true;
        choiceGrid.repositionNow = true;
    }
    void OnRetUserChoiceItem(BaseEvent be)
    {
        Hide();
    }
    void Cancel(GameObject go)
    {
        Hide();
    }

    void ReqChoiceItem(GameObject go)
    {
        if (choiceItemId == 0)
        {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择一个奖励！"), 1.5f);
            return;
        }

        stReqUseChooseItem_CS req = new stReqUseChooseItem_CS();
        req.use_item = baseItemId;
        req.choose_item = choiceItemId;
        ProtoManager.Send(req);
    }
    
    void ChoiceItem(GameObject go)
    {
        if (lastChoice != null)
        {
            lastChoice.SetActive(false);
        }
        // The tag is the check-mark child of the clicked choice slot; only one is active at a
        // time.
        lastChoice = go.transform.Find("rightTag").gameObject;
        lastChoice.SetActive(true);
        choiceItemId = itemList[int.Parse(go.name)].type_id;
    }
    /// <summary>
    /// Routes a click on the item icon to the choice slot with the same index, so both targets
    /// select the same reward.
    /// </summary>
    void ChoiceItemGrid(GameObject go)
    {
        int index = int.Parse(go.name);
        ChoiceItem(choiceGrid.GetChildList()[index].gameObject);
        choiceItemId = itemList[index].type_id;
    }

}
