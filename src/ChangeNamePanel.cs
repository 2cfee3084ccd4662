/*
 * Renaming panel: OK validates the typed name, then asks ItemManager to refresh the bag, and only
 * when that refresh reports back does it check for the rename card. With a card it sends
 * stReqUpdataUserName_CS; without one it offers to buy a card. OnShow attaches the button handlers
 * and the reply listener, and OnHide detaches the reply and item listeners, so results only arrive
 * while the panel is visible. Every stRetUpdataUserName_SC reply goes to onChangeNameFail,
 * including success, which hides the panel.
 */
using UnityEngine;
using System;
using System.Text;

public class ChangeNamePanel : AppModule
{

    /// <summary>
    /// Item id of the rename card, used both to count it in the bag and to look up its store entry
    /// when the player has none.
    /// </summary>
    public static int changeNameNeedCardId = 602500;

    private UnityEngine.GameObject okBtn;
    private UnityEngine.GameObject randomBtn;
    private UIInput _nameInput;
    private string DEFAULT_TEXT = LanguageXml.GetLanguage( "请输入角色名");
    /// <summary>
    /// A byte limit, not a character limit: in UTF-8 a CJK character takes three bytes, so seven of
    /// them make exactly 21 and an eighth is refused.
    /// </summary>
    private readonly int MAX_LEN = 21;

    protected override void OnAwake()
    {
        base.OnAwake();
        _nameInput = transform.Find("Content/nameInput").GetComponent<UIInput>();
        _nameInput.defaultText = DEFAULT_TEXT;
        EventDelegate.Add(_nameInput.onChange, OnNameChange);
        okBtn = transform.Find("OkBtn").gameObject;
        randomBtn = transform.Find("Content/RandomBtn").gameObject;
        CloseButton.AddCloseButton(this.transform, Hide, null);
		(transform.Find("titleSprite/Label").GetComponent<UILabel>() as UILabel).text = LanguageXml.GetLanguage ("改名");
		(transform.Find("OkBtn/Label").GetComponent<UILabel>() as UILabel).text = LanguageXml.GetLanguage ("确定");
    }

    /// 输入框文字变化时的处理器.
    private void OnNameChange()
    {
        var name = _nameInput.value;
        // Only the last character of the current text is removed when the byte count is over the
        // limit.
        if (Encoding.Default.GetBytes(name).Length > MAX_LEN)
        {
            _nameInput.value = name.Substring(0, name.Length - 1);
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("角色名字不能超过7个字！"), 1.5f); 
        }
    }
    
    private void onClose(GameObject go)
    {
        if (_nameInput.value == string.Empty || _nameInput.value == DEFAULT_TEXT)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请输入角色名字！"), 1.5f); 
            return;
        }
        // Measured again at submit time, this time in UTF-8, whereas the change handler measures
        // with Encoding.Default.
        if (Encoding.UTF8.GetBytes(_nameInput.value).Length > MAX_LEN)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("角色名字不能超过7个字！"), 1.5f); 
            return;
        }
        // The card check waits for a fresh bag list. The listener is removed in onItemUpdae and
        // again in OnHide, so hiding before the refresh arrives drops the request.
        ItemManager.AddEventListener("ItemUpdate", onItemUpdae);
        ItemManager.UpdateList(ItemEnum.BAG);
    }

    void onItemUpdae(BaseEvent be)
    {
        // Unsubscribed first, so later ItemUpdate events do not send the rename again.
        ItemManager.RemoveEventListener("ItemUpdate", onItemUpdae);

        if (ItemManager.GetItemCnt(changeNameNeedCardId) > 0)
        {
            ProtoMsg.stReqUpdataUserName_CS msg = new ProtoMsg.stReqUpdataUserName_CS();
            msg.newname = _nameInput.value;
            ProtoManager.Send<ProtoMsg.stReqUpdataUserName_CS>(msg);
        }else
        {
            string content = LanguageXml.GetLanguage("道具不足，是否购买改名卡道具？");
            // Confirming opens the store purchase window for the rename card's store entry.
            Action onConfirm = () => {
				ModuleManager.Show(ModuleEnum.UI_Store_Buy, SingletonInstance<ConfigManager>.Instance.getStoreItemInfoById(changeNameNeedCardId), false, false, true);
			};
            Alert.Show(content, onConfirm);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        UIEventListener.Get(okBtn).onClick = onClose;
        UIEventListener.Get(randomBtn).onClick = onRandomName;
        ProtoManager.AddMsgListener<ProtoMsg.stRetUpdataUserName_SC>(onChangeNameFail);
    }

    void onChangeNameFail(BaseEvent obj)
    {
        ProtoEvent msg = obj as ProtoEvent;
        ProtoMsg.stRetUpdataUserName_SC data = msg.GetData<ProtoMsg.stRetUpdataUserName_SC>();
        switch ((CHANGE_NAME_ERR)data.errcode)
        {
            case CHANGE_NAME_ERR.CHANGE_NAME_SUC:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("改名成功！"), 1.5f); 
                Hide();
                break;
            case CHANGE_NAME_ERR.CHANGE_NAME_RES:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有改名卡！"), 1.5f); 
                break;
            case CHANGE_NAME_ERR.CHANGE_NAME_REPEAT:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("角色名称重复！"), 1.5f); 
                break;
            case CHANGE_NAME_ERR.CHANGE_NAME_INVALID:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("角色名称不可用！"), 1.5f); 
                break;
            default :
                break;
        }
    }

    protected override void OnHide()
    {
        base.OnHide();

        ItemManager.RemoveEventListener("ItemUpdate", onItemUpdae);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetUpdataUserName_SC>(onChangeNameFail);
    }

    private void onRandomName(GameObject go)
    {
        _nameInput.value = SingletonInstance<ConfigManager>.Instance.GetRandomName(Global.ActorInfo.Sex);
    }
} 
