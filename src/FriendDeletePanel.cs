/*
 * Lets the user pick friends from a list and delete them after confirmation. OnShow registers the
 * 40003 listener and sends command 40002. A type 0 reply replaces friendList, a type 2 reply
 * removes the one friend whose ID it carries, and either one rebuilds the rows a frame later.
 * Clicking a row toggles its user ID in selectList, and the delete button sends one 40005 command
 * per selected ID and then clears the selection.
 */
using ProtoMsg;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendDeletePanel : AppModule
{
    private List<RelationInfo> friendList;
    /// <summary>
    /// IDs chosen for deletion; OnHide does not clear it, and RefreshDeleteList restores each row's
    /// check mark from it.
    /// </summary>
    private List<ulong> selectList;

    private UIGrid friendGrid;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide, null);

        selectList = new List<ulong>();
        friendGrid = CommonUtil.GetComponent<UIGrid>(transform, "friendPanel/friendGrid");


        UIEventListener.Get(transform.Find("deleteSprite").gameObject).onClick = OnDeleteClick;
        UIEventListener.Get(transform.Find("cancelSprite").gameObject).onClick = OnCancelClick;
        UIEventListener.Get(transform.Find("mask").gameObject).onClick = OnMaskClick;


        transform.Find("storeName").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("删除好友");
        transform.Find("deleteSprite/requestLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确认删除");
        transform.Find("cancelSprite/requestLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("取消");
    }

    private void OnMaskClick(GameObject obj)
    {
        Hide();
    }

    protected override void OnShow()
    {
        // The listener is registered before the request is sent, so the reply is handled.
        SocketManager.AddCmdListener(40003, OnCmd_40003);
        SocketManager.Send(40002);
    }

    protected override void OnHide()
    {
        SocketManager.RemoveCmdListener(40003, OnCmd_40003);
    }

    private void OnCmd_40003(BaseEvent e)
    {
        SocketEvent socketEvent = e as SocketEvent;
        var response = new Cmd_40003(socketEvent.Data);
        if (response.Type == 0)
        { 
            friendList = response.RelationList;

            Main.RunInNextFrame(() =>
               {
                   RefreshDeleteList();
               });
        }
        else if (response.Type == 2)
        {
            // Only the first entry of the reply's list is matched. The loop breaks right after
            // Remove because changing a list during foreach throws on the next step.
            foreach (RelationInfo friend in friendList)
            {
                if (friend.UserID == response.RelationList[0].UserID)
                {
                    friendList.Remove(friend);
                    break;
                }
            }

            Main.RunInNextFrame(() =>
                {
                    RefreshDeleteList();

                });
        }
    }

    private void OnDeleteClick(GameObject obj)
    {
        // An empty selection shows a notice instead of the confirmation.
        if (selectList.Count <= 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未选择要删除的好友！"), 1.5f);
        }
        else
        {
            // Requests go out only when the confirm callback runs; cancelling keeps the selection.
            Alert.Show(LanguageXml.GetLanguage("确定要删除选中的好友吗？"), () =>
                {
                    foreach (ulong uid in selectList)
                    {
                        SocketManager.Send(40005, uid);
                    }
                    // Cleared after sending so a later delete does not resend the same IDs.
                    selectList.Clear();
                }, null, string.Empty, string.Empty, string.Empty, false, false);
        }
    }


    private void OnCancelClick(GameObject obj)
    {
        Hide();
    }

    private void RefreshDeleteList()
    {
        // The grid is resized to friendList.Count rows before filling, so GetChild(i) is valid.
        CheckDeleteCount(friendGrid, friendList.Count);
        for (int i = 0; i < friendList.Count; i++)
        {
            Transform child = friendGrid.GetChild(i);
            // OnFriendClick parses this name back into an index.
            child.name = i.ToString();


            RelationInfo info = friendList[i];


            LoadIcon(info.AvatarID, CommonUtil.GetComponent<UITexture>(child, "iconTexture"));
            UILabel nameLabel = CommonUtil.GetComponent<UILabel>(child, "nameLabel");

            UILabel friendLabelVal = CommonUtil.GetComponent<UILabel>(child, "friendlyLabel");
            UILabel offlineLabelValue = CommonUtil.GetComponent<UILabel>(child, "offlineLabel");
            UILabel rela_value = CommonUtil.GetComponent<UILabel>(child, "star/levelTxt");
            UISlider progressBar = CommonUtil.GetComponent<UISlider>(child, "Hp");

            var viptexture = CommonUtil.GetComponent<UITexture>(child, "vipTexture");
            // Vip 0 clears the badge and moves the name to x 274. Otherwise the badge loads
            // asynchronously, and the name moves to 345 only once the texture arrives.
            if (info.Vip == 0)
            {
                viptexture.mainTexture = null;
                nameLabel.transform.localPosition = new Vector3(274, -25, 0);
            }
            else
            {
                TextureLoader.Load(
                        AssetUtil.GetItemIconUrl(ConfigManager.Instance.vipConfDictionary[info.Vip].vipIcon),
                        (texture) =>
                        {
                            if (texture != null && viptexture != null)
                            {
                                viptexture.mainTexture = texture;
                                nameLabel.transform.localPosition = new Vector3(345, -25, 0);
                            }
                        });
            }
            rela_value.text = info.rela_level.ToString();
            // Fraction of relation experience for the slider; for example, 30 of 120 gives 0.25.
            progressBar.value = ((float)info.rela_exp / (float)info.rela_exp_max) * 1f;
            nameLabel.text = "Lv." + info.Level + " " + info.UserName;

            friendLabelVal.text = LanguageXml.GetLanguage("好感度：");

            // Offline time is the seconds since LastOffline, rounded up. Under 24 hours it shows
            // hours, so 5400 s gives ceil(1.5) = 2. Otherwise it shows days, so 90000 s gives
            // ceil(1.04) = 2.
            if (info.Online)
            {
                offlineLabelValue.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("在线"), Color.green);
            }
            else if ((long)TimeManager.Time - info.LastOffline < 24 * 60 * 60)
            {
                offlineLabelValue.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling(((long)TimeManager.Time - info.LastOffline) / (60.0f * 60.0f)) + LanguageXml.GetLanguage("小时"), Color.gray);
            }
            else
            {
                offlineLabelValue.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling(((long)TimeManager.Time - info.LastOffline) / (24.0f * 60.0f * 60.0f)) + LanguageXml.GetLanguage("天"), Color.gray);
            }

            // The check mark follows selectList, so selections survive rebuilds.
            child.Find("chooseSprite").gameObject.SetActive(selectList.Contains(info.UserID));
        }
    }

    /// <summary>
    /// Same resizing as in the add panel; here the click handler is attached to the whole row, and
    /// only when the row is created.
    /// </summary>
    private void CheckDeleteCount(UIGrid grid, int count)
    {
        int gridCount = count - grid.GetChildList().Count;
        for (; gridCount > 0; gridCount--)
        {
            GameObject go = Main.Instance.StartLoadGrid("UI_FRIEND_DELETE_GRID");
            grid.AddChild(go.transform);
            go.transform.localScale = Vector3.one;
            UIEventListener.Get(go.gameObject).onClick = OnFriendClick;
        }
        for (; gridCount < 0; gridCount++)
        {
            Transform firstGrid = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, firstGrid);
        }
    }

    private void OnFriendClick(GameObject obj)
    {
        // The row itself is the click target here, so its own name holds the index.
        int index = Convert.ToInt32(obj.transform.name);
        if (index >= 0 && index < friendList.Count)
        {
            RelationInfo info = friendList[index];
            // Toggles membership and the row's check mark together, keeping them in step.
            if (selectList.Contains(info.UserID))
            {
                selectList.Remove(info.UserID);
                obj.transform.Find("chooseSprite").gameObject.SetActive(false);
            }
            else
            {
                selectList.Add(info.UserID);
                obj.transform.Find("chooseSprite").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Loads the hero icon asynchronously; the null check covers a row destroyed before the load
    /// finishes.
    /// </summary>
    private void LoadIcon(int heroID, UITexture texture)
    {
        TextureLoader.Load(
            AssetUtil.GetHeroNormalIconUrl(ConfigManager.Instance.heroConfMap[heroID].actionResId),
            (tex) =>
            {
                if (texture != null)
                {
                    texture.mainTexture = tex;
                }
            });
    }
}
