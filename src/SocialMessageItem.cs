/*
 * Renders one social feed post as a UI row and keeps it in sync with server replies. Show fills in
 * the text, the liker names, the relative date and one label per reply. It then resizes the
 * background and collider so the parent list can lay out again. Clicks on the row, like button,
 * reply button and reply labels either send protocol requests or dispatch SocialInfoManager
 * events. Replies arrive through listeners registered in Awake and removed in OnDestroy, and each
 * handler filters on stMessageInfo.date. Show must run before any click or reply handler, since
 * they all read stMessageInfo and id.
 */
using ProtoMsg;
using System;
using System.Collections.Generic;
using UnityEngine;
public class SocialMessageItem : MonoBehaviour
{
    private UILabel dateTxt;     // The message date

    private UILabel content;     // The message text

    private GameObject like;     // Click to like

    private UILabel likeTxt;     // The Number of likes

    /// <summary>
    /// Set by onLike and cleared by LikeBtnCDTimeOut after likeBtnCD seconds; while set, further
    /// like clicks only show a popup and send nothing.
    /// </summary>
    private bool likeBtnLocked = false;

    public stMessageInfo stMessageInfo;

    /// <summary>
    /// Owner id passed to Show; it is compared with Global.ActorInfo.UserID to allow deletes and
    /// sent as charid in like requests.
    /// </summary>
    private ulong id;

    /// <summary>
    /// Written only through likeCount so the label always matches the stored count.
    /// </summary>
    private uint _likeCount;

    private UISprite bg;

    private BoxCollider bgCollider;

    private UISprite messageBg;  // Background

    private UILabel MessageLabelSample; // The template label for leaving a message
    private GameObject messageBtn;      // Click the message button

    private GameObject messageIcon;     // Message icon
    private GameObject likeListIcon;    // Who praised logo
    private UILabel likeListLabel;      // The list of people praised
    private GameObject line;            // Dividing line

    /// <summary>
    /// Clones of MessageLabelSample, one per reply; Show creates the list lazily, then destroys and
    /// rebuilds its labels on every call.
    /// </summary>
    private List<UILabel> messageList;

    private float likeBtnCD = 0.5f;

    public const int MAX_SHOW_FANS_LIST = 6;

    /// <summary>
    /// Every liker name joined with the separator, rebuilt in Show and handed to the full-list view
    /// when the like icon is clicked.
    /// </summary>
    private string allLikeListStr = string.Empty;

    /// <summary>
    /// Read by the parent after Show to place rows; for example a post with no likes and no replies
    /// gives 124.
    /// </summary>
    public float height
    {
        get { return bg.height; }
    }

    private uint likeCount
    {
        get { return _likeCount; }
        set
        {
            _likeCount = value;
            // For a count of 3 the label becomes the localized word followed by "(3)".
            likeTxt.text = LanguageXml.GetLanguage("赞") + "(" + _likeCount + ")";
        }
    }
    /// <summary>
    /// Finds children by fixed paths, so a missing child makes a GetComponent call on null and
    /// throws. The protocol listeners are registered per instance, so every item receives every
    /// like and delete reply, which is why the handlers compare dates.
    /// </summary>
    void Awake()
    {
        bg = GetComponent<UISprite>();
        bgCollider = GetComponent<BoxCollider>();

        dateTxt = transform.FindChild("date").GetComponent<UILabel>();
        content = transform.FindChild("content").GetComponent<UILabel>();
        like = transform.FindChild("likeBtn").gameObject;
        likeTxt = transform.FindChild("likeBtn/Label").GetComponent<UILabel>();

        messageBg = transform.FindChild("messageBg").GetComponent<UISprite>();

        MessageLabelSample = transform.FindChild("messageLabel").GetComponent<UILabel>();
        // The sample stays hidden; only the clones made in Show are visible.
        MessageLabelSample.gameObject.SetActive(false);

        messageBtn = transform.FindChild("messageBtn").gameObject;
        transform.FindChild("messageBtn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("留言");

        likeListIcon = transform.FindChild("likeList").gameObject;
        likeListLabel = transform.FindChild("likeList/Label").GetComponent<UILabel>();

        messageIcon = transform.FindChild("messageIcon").gameObject;

        line = transform.FindChild("Sprite").gameObject;

        UIEventListener.Get(messageBtn).onClick = OnSendLeaveMessage;
        UIEventListener.Get(this.gameObject).onClick = OnDelFeelMessage;

        // The content label gets its own listener so that clicks on the text also reach the delete
        // prompt.
        UIEventListener.Get(content.gameObject).onClick = OnDelFeelMessage;
        UIEventListener.Get(likeListIcon).onClick = OnShowAllLikeList;


        ProtoManager.AddMsgListener<stRetAddFans_SC>(onLikeSucess);

        ProtoManager.AddMsgListener<stRetDelMessage_SC>(OnDelMessageSuccess);

        SocialInfoManager.AddEventListener("DELETE_LEAVE_MESSAGE_SUCCESS", OnDelLeaveMessageSuccess);
    }


    void OnDestroy()
    {
        SocialInfoManager.RemoveEventListener("DELETE_LEAVE_MESSAGE_SUCCESS", OnDelLeaveMessageSuccess);

        ProtoManager.RemoveMsgListener<stRetAddFans_SC>(onLikeSucess);

        ProtoManager.RemoveMsgListener<stRetDelMessage_SC>(OnDelMessageSuccess);
    }


    private void OnShowAllLikeList(GameObject go)
    {
        SocialInfoManager.DispatchEvent(SocialInfoEvent.SHOW_SOCIAL_ALL_LIKE_VIEW, allLikeListStr);
    }

    private void OnDelFeelMessage(GameObject go)
    { 
        // Only the post's owner gets the confirm dialog; clicks from anyone else do nothing.
        if (Global.ActorInfo.UserID == id)
        {
            Alert.Show(LanguageXml.GetLanguage("是否删除这条心情?"), () =>
            {

                stReqDelMessage_CS req = new stReqDelMessage_CS();
                // The request identifies the post by its date alone.
                req.date = stMessageInfo.date;

                ProtoManager.Send(req);
            });
        }
    }

    private void OnDelMessageSuccess(BaseEvent obj)
    {
        stRetDelMessage_SC data = (obj as ProtoEvent).GetData<stRetDelMessage_SC>();
        // Only the item whose post date matches reacts, and it lets the list remove the post.
        if (data.date == stMessageInfo.date)
        {
            SocialInfoManager.DispatchEvent(SocialInfoEvent.DELETE_FEEL_MESSAGE_SUCCESS, stMessageInfo.date);
        }
    }

    private void OnDelLeaveMessageSuccess(BaseEvent obj)
    {
        DelLeaveMessageEvent selectLeaveMessageEvent = obj as DelLeaveMessageEvent;
        // The event reaches every item, so both the owner id and the post date must match.
        if (selectLeaveMessageEvent.charId == id && selectLeaveMessageEvent.date == stMessageInfo.date)
        {
            foreach (var item in stMessageInfo.message_list)
            {
                if (item.mid == selectLeaveMessageEvent.mid)
                {
                    // The break right after Remove ends the foreach before the changed list is
                    // enumerated again; Show then rebuilds the labels and height, and the relayout
                    // event moves the rows below.
                    stMessageInfo.message_list.Remove(item);
                    Show(stMessageInfo, id);

                    SocialInfoManager.DispatchEvent(SocialInfoEvent.RELAYOUT_FEEL_MESSAGE_LIST, null);
                    break;
                }
            }
        }
    }

    private void OnSendLeaveMessage(GameObject go)
    {
        SocialInfoManager.DispatchEvent(SocialInfoEvent.OPEN_SEND_LEAVE_MESSAGE_VIEW, stMessageInfo);
    }

    /// <summary>
    /// Update a message
    /// </summary>
    public void Show(stMessageInfo stMessageInfo, ulong id)
    {
        this.id = id;

        this.gameObject.SetActive(true);

        this.stMessageInfo = stMessageInfo;

        this.likeCount = stMessageInfo.count;

        // Assigning onClick replaces any earlier handler, so repeated Show calls do not stack like
        // handlers.
        UIEventListener.Get(like).onClick = onLike;

        content.text = stMessageInfo.message;
        // Resets to the unliked sprite; the loop switches it if the current user's name is among
        // the likers.
        like.GetComponent<UISprite>().spriteName = "zan1";

        //Praise the list
        likeListLabel.text = string.Empty;
        allLikeListStr = string.Empty;

        for (int i = 0; i < stMessageInfo.fans_list.Count; i++)
        {
            var item = stMessageInfo.fans_list[i];

            // The last name gets no separator.
            if (i >= stMessageInfo.fans_list.Count - 1)
            {
                allLikeListStr += item.name;
            }
            else
            {
                allLikeListStr += item.name + "、";
            }


            if (i < MAX_SHOW_FANS_LIST)
            {
                // The inline label takes the first six names and drops the separator after the
                // last name or the sixth. With 8 likers it shows names 0 to 5, and the ellipsis is
                // appended below.
                if (i >= stMessageInfo.fans_list.Count - 1 || i >= MAX_SHOW_FANS_LIST - 1)
                {
                    likeListLabel.text += item.name;
                }
                else
                {
                    likeListLabel.text += item.name + "、";
                }
            }

            // Compares by display name, not by user id.
            if (stMessageInfo.fans_list[i].name.Equals(Global.ActorInfo.UserName))
            {
                like.GetComponent<UISprite>().spriteName = "zan2";
            }
        }

        // Any count of six or more appends the ellipsis.
        if (stMessageInfo.fans_list.Count >= MAX_SHOW_FANS_LIST)
        {//Excessive omitted
            likeListLabel.text += "...";
        }

        //message
        messageIcon.gameObject.SetActive(stMessageInfo.message_list.Count > 0);

        if (stMessageInfo.fans_list.Count > 0)
        {
            line.SetActive(true);
            likeListLabel.gameObject.SetActive(true);
            likeListIcon.gameObject.SetActive(true);
            // The message icon sits lower when the like row is shown.
            messageIcon.transform.localPosition = new Vector3(-484, -190, 0);
        }
        else
                {
            line.SetActive(false);
            likeListLabel.gameObject.SetActive(false);
            likeListIcon.gameObject.SetActive(false);
                    messageIcon.transform.localPosition = new Vector3(-484, -154, 0);

        }

        float time;
        // A post date at or after the current time shows a fixed localized text instead of an
        // elapsed count.
        if (TimeManager.Time <= stMessageInfo.date)
        {
            dateTxt.text = LanguageXml.GetLanguage("刚刚");
        }
        else
        {
            // Seconds are truncated, but minutes, hours and days round up. Traced: 59.9 gives 59
            // seconds, 61 gives 2 minutes, 3600 gives 1 hour, and 90000 gives 2 days.
            time = TimeManager.Time - stMessageInfo.date;
            if (time < 60)
            {
                dateTxt.text = ((int)time).ToString() + LanguageXml.GetLanguage("秒") + LanguageXml.GetLanguage("之前");
            }
            else if (time < 3600)
            {
                dateTxt.text = Mathf.CeilToInt(time / 60).ToString() + LanguageXml.GetLanguage("分") + LanguageXml.GetLanguage("之前");
            }
            else if (time < 86400)
            {
                dateTxt.text = Mathf.CeilToInt(time / 3600).ToString() + LanguageXml.GetLanguage("小时") + LanguageXml.GetLanguage("之前");
            }
            else
            {
                dateTxt.text = Mathf.CeilToInt(time / 86400).ToString() + LanguageXml.GetLanguage("天") + LanguageXml.GetLanguage("之前");
            }
        }
        // The first reply's y position; each later reply sits 40 units lower.
        float posY = stMessageInfo.fans_list.Count <= 0 ? -154: -192;

        //Delete the original Message Clear data content
        while (messageList != null && messageList.Count > 0)
        {
            // Labels are detached and deactivated before DestroyImmediate, so they leave the
            // hierarchy within this call.
            messageList[0].transform.SetParent(null);
            messageList[0].gameObject.SetActive(false);
            UnityEngine.GameObject.DestroyImmediate(messageList[0].gameObject);
            messageList.RemoveAt(0);
        }

        if (messageList == null)
        {
            messageList = new List<UILabel>();
        }
        for (int i = 0; i < stMessageInfo.message_list.Count; i++)
        {
            UILabel messageLabel = Instantiate(MessageLabelSample) as UILabel;
            messageLabel.gameObject.SetActive(true);
            messageLabel.transform.SetParent(transform);
            messageLabel.transform.localScale = Vector3.one;
            messageLabel.transform.localPosition = new Vector3(24, posY - 40 * i);
            messageLabel.text = stMessageInfo.message_list[i].name + ":" + stMessageInfo.message_list[i].message;
            // The index stored as the name is how OnLeaveMessageClick finds the matching reply.
            messageLabel.name = i.ToString();
            
            messageList.Add(messageLabel);

            UIEventListener.Get(messageLabel.gameObject).onClick = OnLeaveMessageClick;
        }
        //size
        if (stMessageInfo.message_list.Count == 0)
        {
            // The base height is 124 for a bare post and 186 with likes, and each reply adds 40.
            // With likers and 3 replies, messageBg is 52+120=172 and bg is 186+120=306.
            if (stMessageInfo.fans_list.Count == 0)
            {
                messageBg.gameObject.SetActive(false);
                bg.height = 124;
            }
            else
            {
                messageBg.gameObject.SetActive(true);
                messageBg.height = 52;
                bg.height = 186;
            }
        }
        else
        {
            if (stMessageInfo.fans_list.Count == 0)
            {
                messageBg.height = 12 + 40 * stMessageInfo.message_list.Count;
                bg.height = 146 + 40 * stMessageInfo.message_list.Count;
            }
            else
            {
                messageBg.height = 52 + 40 * stMessageInfo.message_list.Count;
                bg.height = 186 + 40 * stMessageInfo.message_list.Count;
            }
        }

        //size
        bgCollider.center = new Vector3(0, -bg.height / 2);
        bgCollider.size = new Vector3(bgCollider.size.x, bg.height, bgCollider.size.z);
    }

    private void OnLeaveMessageClick(GameObject go)
    {
        Int32 tag = -1;
        // The label name set in Show is parsed back into an index in message_list.
        Int32.TryParse(go.name, out tag);
        if (tag >= 0)
        {
            stFansMessageInfo stFansMessageInfo = stMessageInfo.message_list[tag];
            //Only your own comments or messages can be deleted
            if (id == Global.ActorInfo.UserID || stFansMessageInfo.charid == Global.ActorInfo.UserID)
            {
                // Sums the local positions of the label, the row and the row's grandparent plus a
                // fixed 285 upward offset, and sends it with the owner id, the post date and the
                // reply's mid.
                Vector3 pos = go.transform.localPosition + this.transform.localPosition + this.transform.parent.parent.localPosition + new Vector3(0f, 285f);
                SocialInfoManager.DispatchEvent(new DelLeaveMessageEvent(pos, id, stMessageInfo.date, stFansMessageInfo.mid));
            }
        }
    }

    private void onLike(GameObject go)
    {
        if (!likeBtnLocked)
        {
            likeBtnLocked = true;
            // The lock lifts after likeBtnCD seconds whether or not the server has replied.
            SetTimeout.Start(LikeBtnCDTimeOut, likeBtnCD, true);
        
            stReqAddFans_CS Req = new stReqAddFans_CS();
            Req.charid = id;
            Req.date = stMessageInfo.date;
            ProtoManager.Send<stReqAddFans_CS>(Req);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("操作过快，请稍后！"), 1.5f);
        }
    }

    public void LikeBtnCDTimeOut()
    {
        likeBtnLocked = false;
    }

    private void onLikeSucess(BaseEvent obj)
    {
        stRetAddFans_SC data = (obj as ProtoEvent).GetData<stRetAddFans_SC>();

        // A positive flag is treated as a like being removed and anything else as a like being
        // added. Both branches re-render from data.info, which replaces stMessageInfo, and then
        // request a relayout; replies for other posts are ignored.
        if (data.flag > 0 && stMessageInfo.date == data.info.date)
        {
            //Like cancelled
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("取消点赞"), 1.5f);
            Show(data.info, id);
            SocialInfoManager.DispatchEvent(SocialInfoEvent.RELAYOUT_FEEL_MESSAGE_LIST, null);
        }
        else if (stMessageInfo.date == data.info.date)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("点赞成功"), 1.5f);
            Show(data.info, id);
            SocialInfoManager.DispatchEvent(SocialInfoEvent.RELAYOUT_FEEL_MESSAGE_LIST, null);
        }
    }

    //hide
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
