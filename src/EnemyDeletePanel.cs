/*
 * Shows the player's enemy list as a grid where several enemies can be ticked, then sends one
 * delete request per ticked character id once the player confirms. Showing the panel subscribes to
 * the RelationManager "RelationListInfo" event and requests the list. Each reply replaces
 * friendList and redraws the rows, and hiding the panel unsubscribes. Rows are reused:
 * CheckDeleteCount matches the row count to the list, and each row's name holds its list index so
 * OnFriendClick can map a click back to an entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyDeletePanel : AppModule
{
    /// <summary>
    /// Entries from the latest list reply, where row i of friendGrid shows entry i. It is null
    /// until the first reply arrives.
    /// </summary>
    private List<ProtoMsg.stEnemyInfo> friendList;
    /// <summary>
    /// Holds the character ids the player has ticked. It is keyed by id rather than by row, so
    /// ticks follow the same enemies across redraws, and it is emptied after the delete requests go
    /// out.
    /// </summary>
    private List<UInt64> selectList;
    private UIGrid friendGrid;
    private ProtoMsg.stRetEnemyList_SC stRetEnemyListModel = null;

    public EnemyDeletePanel()
    {
    }

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide, null);
        // Created once here rather than in OnShow, so ticks carry over when the panel is hidden
        // and shown again.
        selectList = new List<UInt64>();
        
        friendGrid = CommonUtil.GetComponent<UIGrid>(transform, "friendPanel/friendGrid");
        UIEventListener.Get(transform.Find("deleteSprite").gameObject).onClick = OnDeleteClick;
        UIEventListener.Get(transform.Find("cancelSprite").gameObject).onClick = OnCancelClick;
        
        transform.Find("storeName").gameObject.GetComponent<UILabel>().text =
            LanguageXml.GetLanguage("删除仇敌");
        transform.Find("deleteSprite/requestLabel").gameObject.GetComponent<UILabel>().text =
            LanguageXml.GetLanguage("确认删除");
        transform.Find("cancelSprite/requestLabel").gameObject.GetComponent<UILabel>().text =
            LanguageXml.GetLanguage("取消");
    }

    protected override void OnShow()
    {
        // The listener is added before the request goes out so the reply has a handler. OnHide
        // removes it, so later list events do not touch a hidden panel.
        RelationManager.AddEventListener("RelationListInfo",
                                         OnGetEnemyListInfo);
        SingletonInstance<RelationManager>.Instance.RequestEnemyListInfo();
    }

    protected override void OnHide()
    {
        RelationManager.RemoveEventListener("RelationListInfo",
                                            OnGetEnemyListInfo);
    }

    /// <summary>
    /// Any event raised under this name is cast to RelationEvent, and its data is cast to
    /// stRetEnemyList_SC. Then every row is redrawn from the new list.
    /// </summary>
    private void OnGetEnemyListInfo(BaseEvent e)
    {
        Debug.Log("@@@@@@@@@@@@");
        RelationEvent relationEvent = (RelationEvent)e;
        stRetEnemyListModel = (ProtoMsg.stRetEnemyList_SC) relationEvent.data;
        friendList = stRetEnemyListModel.enemy_list;

        RefreshDeleteList();
    }

    private void OnDeleteClick(GameObject obj)
    {
        // If nothing is ticked, a 1.5-second pop-up is shown and no request is sent.
        if (selectList.Count <= 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未选择要删除的仇敌！"), 1.5f);

            return;
        }

        // Requests go out only from the confirm callback, with one RequestDeleteEnemyList call per
        // ticked id. The selection is then cleared so the same ids are not sent again.
        Alert.Show(LanguageXml.GetLanguage("确定要删除选中的仇敌吗？"), delegate
        {
            foreach(var temp in selectList)
            {
                SingletonInstance<RelationManager>.Instance.RequestDeleteEnemyList(temp);
            }
            selectList.Clear();
        }, null,
        String.Empty, String.Empty, String.Empty, false, false, null, false, null);
    }

    private void OnCancelClick(GameObject obj)
    {
        Hide();
    }

    /// <summary>
    /// First matches the row count to friendList, then fills row i from entry i and restores its
    /// tick from selectList.
    /// </summary>
    private void RefreshDeleteList()
    {
        CheckDeleteCount(friendGrid, friendList.Count);

        for (int index = 0; index < friendList.Count; ++index)
        {
            Transform item = friendGrid.GetChild(index);
            // OnFriendClick parses this name back to an index, so row order must match friendList
            // order.
            item.name = index.ToString();

            ProtoMsg.stEnemyInfo info = friendList[index];
            // Career 1 picks hero config 2000 and any other value picks 2001. LoadIcon takes the
            // icon from that config's actionResId.
            int id = (info.career == 1) ? 2000 : 2001;
            LoadIcon(id,CommonUtil.GetComponent<UITexture>(item, "iconTexture"));
            UILabel nameLabel = CommonUtil.GetComponent<UILabel>(item, "nameLabel");
            UILabel friendlyLabel = CommonUtil.GetComponent<UILabel>(item, "friendlyLabel");
            UILabel offlineLabel = CommonUtil.GetComponent<UILabel>(item, "offlineLabel");
            var level = CommonUtil.GetComponent<UILabel>(item, "star/levelTxt");
            var hp = CommonUtil.GetComponent<UISlider>(item, "Hp");
            UITexture vipTexture = CommonUtil.GetComponent<UITexture>(item, "vipTexture");

            // With vip 0, the badge is cleared and the name sits at x 274. Otherwise the badge
            // loads asynchronously, and the name moves to x 345 only once a texture arrives, so a
            // failed load leaves the name where it was.
            if (info.vip == 0)
            {
                vipTexture.mainTexture = null;
                nameLabel.transform.localPosition = new Vector3(274, -25, 0);
            }
            else
            {
                TextureLoader.Load(
                    AssetUtil.GetItemIconUrl(
                        SingletonInstance<ConfigManager>.Instance.vipConfDictionary[info.vip].vipIcon),
                        delegate(Texture2D texture) {
                            if (texture != null && vipTexture != null)
                            {
                                vipTexture.mainTexture = texture;
                                nameLabel.transform.localPosition = new Vector3(345, -25, 0);
                            }
                        });
			}
            level.text = info.enemy_level.ToString();
            // The bar fills to enemy_exp over enemy_exp_max. For example, 30 of 120 gives 0.25.
            hp.value = (float)info.enemy_exp / (float)info.enemy_exp_max * 1.0f;
            nameLabel.text = "Lv." + info.level + " " + info.name;
            friendlyLabel.text = (LanguageXml.GetLanguage("仇恨度：") );

            // Offline time under 86400 s is shown in hours and longer times in days, both rounded
            // up. For example, 5400 s gives ceil(1.5) = 2 hours, and 90000 s gives ceil(1.04) = 2
            // days.
            if (info.online == 1)
            {
                offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("在线"), Color.green);
            }
            else if (TimeManager.Time - info.last_offline < 24 * 60 * 60)
            {
                offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling((TimeManager.Time - info.last_offline) * 1.0f / 3600) + LanguageXml.GetLanguage("小时"), Color.gray);
            }
            else
            {
                offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling((TimeManager.Time - info.last_offline) * 1.0f / 86400) + LanguageXml.GetLanguage("天"), Color.gray);
            }

            item.Find("chooseSprite").gameObject.SetActive(selectList.Contains(info.charid));
        }
    }

    /// <summary>
    /// Loads new rows or removes rows from the front until the grid holds count rows. With 3 rows
    /// and 5 entries, rowDiff is 2 and two rows load. With 5 rows and 2 entries, child 0 is removed
    /// three times.
    /// </summary>
    private void CheckDeleteCount(UIGrid grid, int count)
    {
        int rowDiff = count - grid.GetChildList().Count;

        while (rowDiff > 0)
        {
            GameObject grid1 = Main.Instance.StartLoadGrid("UI_ENEMY_DELETE_GRID");
            grid.AddChild(grid1.transform);
            grid1.transform.localScale = Vector3.one;
            // Only newly loaded rows get the click handler here. Reused rows keep the handler they
            // got when they were made.
            UIEventListener.Get(grid1.gameObject).onClick = OnFriendClick;
            --rowDiff;
        }

        while (rowDiff < 0)
        {
            Transform grid1 = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, grid1);
            ++rowDiff;
        }
    }

    private void OnFriendClick(GameObject obj)
    {
        // The row name is the index set in RefreshDeleteList, and indices outside friendList are
        // ignored. Each click toggles the id in selectList and the tick sprite together.
        int index = Convert.ToInt32(obj.transform.name);

        if (index >= 0 && index < friendList.Count)
        {

            ProtoMsg.stEnemyInfo info = friendList[index];
            if (selectList.Contains(info.charid))
            {
                selectList.Remove(info.charid);
                obj.transform.Find("chooseSprite").gameObject.SetActive(false);
            }
            else
            {
                selectList.Add(info.charid);
                obj.transform.Find("chooseSprite").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Looks up the hero config by id and loads its normal icon asynchronously. The null check
    /// skips writing to a texture that is gone or was destroyed before the load finished.
    /// </summary>
    private void LoadIcon(int heroID, UITexture texture)
    {
        string icon_path = AssetUtil.GetHeroNormalIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[heroID].actionResId);
        TextureLoader.Load(icon_path, (Texture2D tex) =>
        {
            if (texture != null)
            {
                texture.mainTexture = tex;
            }
        });
    }
}
