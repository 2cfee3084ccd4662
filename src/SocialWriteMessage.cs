/*
 * 
 * 社交 发布心情和留言
 * 2014/02/19
 * 
 * */

using UnityEngine;
using ProtoMsg;
/// <summary>
/// A panel that sends either a mood post or a message to another character, depending on the TYPE
/// given to Show. It closes itself and asks for a refresh once the server confirms.
/// </summary>
public class SocialWriteMessage : MonoBehaviour
{

    /// <summary>
    /// 发布留言按钮的冷却时间
    /// </summary>
    private const float SEND_BTN_CD_TIME = 0.5f;

    private GameObject writeOkBtn;              //发布  按钮
    private GameObject writeCancelBtn;          //取消  按钮
    private UIInput writeMessageInput;          //发布留言信息
    private UILabel title;                      //标题
    public enum TYPE { FEEL_MESSAGE, LEAVE_MESSAGE };           //此界面的类型
    private TYPE type;
    /// <summary>
    /// Only the date of this info is sent with a leave message. When it is null, a LEAVE_MESSAGE
    /// send still starts the cooldown but sends nothing.
    /// </summary>
    private stMessageInfo leaveMessageTargetInfo = null;        //留言的目标对象Did信息
    /// <summary>
    /// Used as the receiver of a leave message and passed on in the refresh event after a send
    /// succeeds.
    /// </summary>
    private ulong charId;                       //发送目标id
    /// <summary>
    /// Set on each accepted send and cleared by CDTimeOut after SEND_BTN_CD_TIME, or by Hide.
    /// </summary>
    private bool inCD = false;                  //是否在冷却

    void Awake()
    {

        writeOkBtn = transform.FindChild("Info/Ok").gameObject;
        writeCancelBtn = transform.FindChild("Info/Cancel").gameObject;
        writeMessageInput = transform.FindChild("Info/messageInput").GetComponent<UIInput>();
        title = transform.FindChild("Info/UILabel_11").GetComponent<UILabel>();

        transform.FindChild("Info/Ok/UILabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");
        transform.FindChild("Info/Cancel/UILabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("取消");

        UIEventListener.Get(writeOkBtn).onClick = onSendMessage;
        UIEventListener.Get(writeCancelBtn).onClick = onHideWriteMessage;

        // Both reply types go to the same handler, so either confirmation hides the panel and
        // refreshes. OnDestroy removes both listeners.
        ProtoManager.AddMsgListener<stRetWriteMessage_SC>(onSendMessageSucess);
        ProtoManager.AddMsgListener<stRetLeaveMessage_SC>(onSendMessageSucess);
    }

    void OnDestroy()
    {
        ProtoManager.RemoveMsgListener<stRetLeaveMessage_SC>(onSendMessageSucess);
        ProtoManager.RemoveMsgListener<stRetWriteMessage_SC>(onSendMessageSucess);
    }

    void onHideWriteMessage(GameObject go)
    {
        Hide();
    }

    /// <summary>
    /// 点击发布按钮 发布心情或者留言
    /// </summary>
    /// <param name="go"></param>
    void onSendMessage(GameObject go)
    {
        //发送信息时 判断信息输入是否合法
        if (writeMessageInput.value.Length == 0 || writeMessageInput.value.Equals(string.Empty))
        {
            // Empty input shows a prompt matching the panel type and returns without starting the
            // cooldown.
            if (type == TYPE.FEEL_MESSAGE)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请输入心情"), 1.5f);
            }
            else if (type == TYPE.LEAVE_MESSAGE)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请输入留言"), 1.5f);
            }
        }
        else
        {
            // Clicks during the 0.5 second cooldown are ignored, so quick repeated clicks do not
            // send the same text twice.
            if (inCD)
            {
                return;
            }
            else
            {
                inCD = true;
                SetTimeout.Start(CDTimeOut, SEND_BTN_CD_TIME, true);     //设置冷却时间

                if (type == TYPE.FEEL_MESSAGE)
                {
                    //写心情协议信息
                    stReqWriteMessage_CS info = new stReqWriteMessage_CS();
                    info.message = writeMessageInput.value;
                    ProtoManager.Send<stReqWriteMessage_CS>(info);
                }
                else if (type == TYPE.LEAVE_MESSAGE)
                {
                    //写留言协议信息
                    if (leaveMessageTargetInfo != null)
                    {
                        stReqLeaveMessage_CS info = new stReqLeaveMessage_CS();
                        info.charid = charId;
                        info.date = leaveMessageTargetInfo.date;
                        info.messae = writeMessageInput.value;
                        ProtoManager.Send<stReqLeaveMessage_CS>(info);
                    }
                }
            }

        }
    }

    //发布按钮冷却时间完毕
    void CDTimeOut()
    {
        inCD = false;
    }

    /// <summary>
    /// 发布成功处理
    /// </summary>
    /// <param name="obj"></param>
    void onSendMessageSucess(BaseEvent obj)
    {
        Hide();
        // charId goes with the refresh event, so in FEEL_MESSAGE mode it is whatever id Show last
        // received.
        SocialInfoManager.DispatchEvent(SocialInfoEvent.REFRESH_SOCIAL_INFO_PANEL, charId);
    }


    /// <summary>
    /// 展示留言界面
    /// </summary>
    /// <param name="type">留言界面类型 （发布心情/留言）</param>
    /// <param name="id">目标id</param>
    /// <param name="info">留言的服务器返回信息</param>
    public void Show(TYPE type, ulong id, stMessageInfo info = null)
    {
        charId = id;
        leaveMessageTargetInfo = info;
        this.type = type;
        // The input is cleared on every Show, so text from an earlier opening does not carry over.
        writeMessageInput.value = string.Empty;
        if (type == TYPE.FEEL_MESSAGE)                                                  //发布心情界面
        {
            // Mood posts allow 60 characters, while leave messages below allow 25.
            writeMessageInput.characterLimit = 60;
            title.text = LanguageXml.GetLanguage("发布心情");
            writeMessageInput.defaultText = LanguageXml.GetLanguage("你现在想些什么?");
        }
        else                                                                            //留言界面
        {
            writeMessageInput.characterLimit = 25;
            title.text = LanguageXml.GetLanguage("发布留言");
            writeMessageInput.defaultText = LanguageXml.GetLanguage("你现在想些什么?");
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void Hide()
    {
        // Resetting the flag and clearing the pending timer lets a reopened panel send at once. It
        // also stops CDTimeOut from firing after the panel is hidden.
        inCD = false;
        gameObject.SetActive(false);
        SetTimeout.Clear(CDTimeOut);
    }
}
