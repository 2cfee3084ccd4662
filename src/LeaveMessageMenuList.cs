/*
 * A popup menu for one leave-message entry. Show stores the entry's char id, date and mid and
 * moves the menu into place. The delete button asks for confirmation before sending a delete
 * request with those values. The reply handler hides the menu and, when the result is zero,
 * dispatches a delete event built from the same stored values.
 */
using ProtoMsg;
using UnityEngine;

public class LeaveMessageMenuList : MonoBehaviour
{
    private GameObject DelBtn;
    private GameObject CancelBtn;
    private uint mid;
    private ulong id;
    private uint date;

    private void Awake()
    {
        DelBtn = transform.FindChild("DelBtn").gameObject;
        CancelBtn = transform.FindChild("CancelBtn").gameObject;
        DelBtn.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("删除");
        CancelBtn.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("取消");
        UIEventListener.Get(DelBtn).onClick = OnDelBtnClick;
        UIEventListener.Get(CancelBtn).onClick = OnCancelBtnClick;
        // The listener is added in Awake and removed in OnDestroy, so replies are handled even
        // while the menu is hidden.
        ProtoManager.AddMsgListener<stRetDelLevMessage_SC>(onDeleteLeaveMessageSuccess);
    }

    internal void Show(Vector3 pos, ulong id, uint date, uint mid)
    {
        this.mid = mid;
        this.id = id;
        this.date = date;
        transform.localPosition = pos;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnCancelBtnClick(GameObject go)
    {
        Hide();
    }

    void OnDelBtnClick(GameObject go)
    {
        Alert.Show(LanguageXml.GetLanguage("是否删除这条留言?"), delegate
           {
               stReqDelLevMessage_CS msg = new stReqDelLevMessage_CS();
               msg.charid = id;
               msg.date = date;
               msg.mid = mid;
               ProtoManager.Send(msg);
           });
        // The confirmation callback reads the fields when it runs, so a later Show before
        // confirming changes which entry is deleted.
        Hide();
    }

    private void onDeleteLeaveMessageSuccess(BaseEvent obj)
    {
        Hide();
        ProtoEvent pe = obj as ProtoEvent;
        stRetDelLevMessage_SC msg = pe.GetData<stRetDelLevMessage_SC>();
        if (msg.ret == 0)
        {
            SocialInfoManager.DispatchEvent(new DelLeaveMessageEvent(id, date, mid));
        }
    }

    void OnDestroy()
    {
        ProtoManager.RemoveMsgListener<stRetDelLevMessage_SC>(onDeleteLeaveMessageSuccess);
    }
}
