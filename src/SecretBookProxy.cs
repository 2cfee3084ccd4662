/*
 * Connects the secret-book feature to the network protocol layer and the UI. Request methods build
 * or forward CS messages and pass them to ProtoManager.Send. Server replies arrive as ProtoEvents
 * on the handlers that AddProtoListener registers. Each handler unwraps its SC payload and
 * re-broadcasts it as a SecretBookEvent under a string type, through one static dispatcher shared
 * by every instance. Error replies are instead turned directly into popups or a confirmation
 * alert. AddProtoListener must have run before any reply can be relayed to subscribers.
 */
using System;
using ProtoMsg;

public class SecretBookProxy : SingletonInstance<SecretBookProxy>
{
    /// <summary>
    /// Guards AddProtoListener so repeated calls do not register each handler twice;
    /// RemoveProtoListener clears it so a later call registers them again.
    /// </summary>
    private bool isAddListener = false;
    /// <summary>
    /// Callback for the not-enough-gold alert, created on first need and reused for every later
    /// alert; it is static, so all instances share it.
    /// </summary>
    private static Action m_addGold;

    /// <summary>
    /// Static, so every subscriber and every DispatchEvent call share one dispatcher whichever
    /// instance received the reply.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    public void AddProtoListener()
    {
        if (isAddListener == false)
        {
            // Each handler registered here is removed with the same delegate in
            // RemoveProtoListener, so adding a message type means updating both lists.
            ProtoManager.AddMsgListener<ProtoMsg.stAckErrorBook_SC>(OnErrorBack);
            ProtoManager.AddMsgListener<ProtoMsg.stAckInstalledBook_SC>(OnInstalledBack);
            ProtoManager.AddMsgListener<ProtoMsg.stAckStoreBook_SC>(OnBagBack);
            ProtoManager.AddMsgListener<ProtoMsg.stAckSellBookLeaf_SC>(OnSellBack);
            ProtoManager.AddMsgListener<ProtoMsg.stAckUpdateSlotBook_SC>(OnInstallOrUninstallBack);
            ProtoManager.AddMsgListener<ProtoMsg.stAckSwapBook_SC>(OnExchangeBack);
            ProtoManager.AddMsgListener<ProtoMsg.stAckEnhanceBook_SC>(OnBreakthroughBack);
            ProtoManager.AddMsgListener<ProtoMsg.stAckReplaceAttr_SC>(OnRewriteBack);
            isAddListener = true;
        }
    }

    /// <summary>
    /// Unregisters all eight handlers without checking the flag, then resets it so the next
    /// AddProtoListener registers them again.
    /// </summary>
    public void RemoveProtoListener()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckErrorBook_SC>(OnErrorBack);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckInstalledBook_SC>(OnInstalledBack);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckStoreBook_SC>(OnBagBack);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckSellBookLeaf_SC>(OnSellBack);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckUpdateSlotBook_SC>(OnInstallOrUninstallBack);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckSwapBook_SC>(OnExchangeBack);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckEnhanceBook_SC>(OnBreakthroughBack);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckReplaceAttr_SC>(OnRewriteBack);
        isAddListener = false;
    }

    //收到错误码通知
    void OnErrorBack(BaseEvent e)
    {
        ProtoEvent _event = e as ProtoEvent;
        // Unwraps the typed payload from the generic protocol event; each ret code below maps to
        // one localized popup shown for 1.5 seconds, and codes not listed show nothing.
        ProtoMsg.stAckErrorBook_SC recvMsg = _event.GetData<ProtoMsg.stAckErrorBook_SC>();
        if (recvMsg.ret == ProtoMsg.ERRBOOK_TYPE.ERR_OK)
        {
            PopGetItem.ShowSimplePop(string.Empty, 1.5f);
        }
        else if (recvMsg.ret == ProtoMsg.ERRBOOK_TYPE.ERR_NOT_EXISTS)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("秘籍不存在"), 1.5f);
        }
        else if (recvMsg.ret == ProtoMsg.ERRBOOK_TYPE.ERR_NOT_OPEN)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级不够，经脉未打通"), 1.5f);
        }
        else if (recvMsg.ret == ProtoMsg.ERRBOOK_TYPE.ERR_IN_SLOT)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能重复镶嵌"), 1.5f);
        }
        else if (recvMsg.ret == ProtoMsg.ERRBOOK_TYPE.ERR_TYPE_REPEATED)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("重复类型镶嵌"), 1.5f);
        }
        else if(recvMsg.ret == ProtoMsg.ERRBOOK_TYPE.ERR_NOT_USE_LEVEL)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("秘籍使用等级不够"), 1.5f);
        }
        else if (recvMsg.ret == ProtoMsg.ERRBOOK_TYPE.ERR_REPLACE_ATTR_FULL)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("秘籍附加属性已满"), 1.5f);
        }
        else if (recvMsg.ret == ProtoMsg.ERRBOOK_TYPE.ERR_GOLD_NOT_ENOUGH)
        {
            // Offers a shortcut only when the YAO_YI_YAO app type is open: confirming the alert
            // opens the UI_YAOYIYAO module, and the cancel action is null. Otherwise a plain popup
            // is shown.
            if (AppOpenManager.Contains((int)AppType.YAO_YI_YAO))
            {
                string str = LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？");
                if (m_addGold == null)
                {
                    m_addGold = delegate ()
                    {
                        ModuleManager.Show(ModuleEnum.UI_YAOYIYAO);
                    };
                }
                Alert.Show(str, m_addGold, null);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"), 1.5f);
            }
        }
    }


    //已经镶嵌的秘籍信息
    void OnInstalledBack(BaseEvent e)
    {
        ProtoEvent _event = e as ProtoEvent;
        ProtoMsg.stAckInstalledBook_SC recvMsg = _event.GetData<ProtoMsg.stAckInstalledBook_SC>();
        // The whole reply object becomes the event data, so "INSTALLED_UPDATE" subscribers read
        // stAckInstalledBook_SC fields from the SecretBookEvent.
        DispatchEvent(new SecretBookEvent("INSTALLED_UPDATE", recvMsg));
    }

    //仓库中所有秘籍信息
    void OnBagBack(BaseEvent e)
    {
        ProtoEvent _event = e as ProtoEvent;
        ProtoMsg.stAckStoreBook_SC recvMsg = _event.GetData<ProtoMsg.stAckStoreBook_SC>();
        // Subscribers to "BAG_UPDATE" receive the full stAckStoreBook_SC reply.
        DispatchEvent(new SecretBookEvent("BAG_UPDATE", recvMsg));
    }

    //回收成功或回收碎片成功
    void OnSellBack(BaseEvent e)
    {
        ProtoEvent _event = e as ProtoEvent;
        ProtoMsg.stAckSellBookLeaf_SC recvMsg = _event.GetData<ProtoMsg.stAckSellBookLeaf_SC>();
        // Selling whole books and selling fragments both end up here, so "SELL" subscribers cannot
        // tell them apart from the event type alone.
        DispatchEvent(new SecretBookEvent("SELL", recvMsg));
    }

    //镶嵌或拆除成功 
    void OnInstallOrUninstallBack(BaseEvent e)
    {
        ProtoEvent _event = e as ProtoEvent;
        ProtoMsg.stAckUpdateSlotBook_SC recvMsg = _event.GetData<ProtoMsg.stAckUpdateSlotBook_SC>();
        // Only type 1 counts as install; any other value is treated as uninstall. Only bookinfo is
        // forwarded, not the whole reply.
        if (recvMsg.type == 1)  //镶嵌
        {
            DispatchEvent(new SecretBookEvent("INSTALL", recvMsg.bookinfo));
        }
        else                     //拆除
        {
            DispatchEvent(new SecretBookEvent("UNINSTALL", recvMsg.bookinfo));
        }
    }

    //调换位置成功
    void OnExchangeBack(BaseEvent e)
    {
        ProtoEvent _event = e as ProtoEvent;
        ProtoMsg.stAckSwapBook_SC recvMsg = _event.GetData<ProtoMsg.stAckSwapBook_SC>();
        DispatchEvent(new SecretBookEvent("EXCHANGE_SUCC", recvMsg));
    }

    //突破秘籍成功
    void OnBreakthroughBack(BaseEvent e)
    {
        ProtoEvent _event = e as ProtoEvent;
        ProtoMsg.stAckEnhanceBook_SC recvMsg = _event.GetData<ProtoMsg.stAckEnhanceBook_SC>();
        DispatchEvent(new SecretBookEvent("BREAKTHROUGH_SUCC", recvMsg));
    }

    //重写属性成功
    void OnRewriteBack(BaseEvent e)
    {
        ProtoEvent _event = e as ProtoEvent;
        ProtoMsg.stAckReplaceAttr_SC recvMsg = _event.GetData<ProtoMsg.stAckReplaceAttr_SC>();
        DispatchEvent(new SecretBookEvent("REWRITE_SUCC", recvMsg));
    }

    /** 请求信息 **/
    //己镶嵌秘籍信息
    public void RequestSecretBookInStalled()
    {
        ProtoMsg.stReqBookList_CS send = new ProtoMsg.stReqBookList_CS();
        // Same message as RequestSecretBookBag; the type field alone selects which list the server
        // returns.
        send.type = 1;
        ProtoManager.Send(send);
    }

    //未镶嵌秘籍信息
    public void RequestSecretBookBag()
    {
        ProtoMsg.stReqBookList_CS send = new ProtoMsg.stReqBookList_CS();
        send.type = 2;
        ProtoManager.Send(send);
    }

    //回收秘籍请求
    public void RequestSellSecretBook(UInt64 serverID, uint num)
    {
        ProtoMsg.stReqSellBookLeaf_CS send = new ProtoMsg.stReqSellBookLeaf_CS();
        // Type 1 here and type 2 in RequestSellSecretBookPart share one message; itemID carries
        // the server-side ID and num the quantity.
        send.type = 1;
        send.itemID = serverID;
        send.num = num;
        ProtoManager.Send(send);
    }

    //回收秘籍碎片
    public void RequestSellSecretBookPart(UInt64 serverID, uint num)
    {
        ProtoMsg.stReqSellBookLeaf_CS send = new ProtoMsg.stReqSellBookLeaf_CS();
        send.type = 2;
        send.itemID = serverID;
        send.num = num;
        ProtoManager.Send(send);
    }

    //镶嵌
    public void RequestInstall(UInt64 serverID)
    {
        ProtoMsg.stReqInstallBook_CS send = new ProtoMsg.stReqInstallBook_CS();
        send.bookid = serverID;
        ProtoManager.Send(send);
    }

    //拆除
    public void RequestUnInstall(UInt64 serverID)
    {
        ProtoMsg.stReqUninstallBook_CS send = new ProtoMsg.stReqUninstallBook_CS();
        send.bookid = serverID;
        ProtoManager.Send(send);
    }

    //调换位置
    public void RequestExchangeInstall(UInt64 alreadyInstalledBookServerID, UInt64 inBagBookServerID)
    {
        ProtoMsg.stReqSwapBook_CS send = new ProtoMsg.stReqSwapBook_CS();
        // The installed book goes in srcbookid and the bag book in dstbookid; swapping the
        // arguments swaps their roles in the request.
        send.srcbookid = alreadyInstalledBookServerID;
        send.dstbookid = inBagBookServerID;
        ProtoManager.Send(send);
    }

    //突破 
    public void RequsetBreakthrough(ProtoMsg.stReqEnhanceBook_CS stReqEnhanceBook)
    {
        // The caller fills in the whole message; this only sends it, and success comes back
        // through OnBreakthroughBack as "BREAKTHROUGH_SUCC".
        ProtoManager.Send(stReqEnhanceBook);
    }

    //重写属性
    public void RequestRewrite(ProtoMsg.stReqReplaceAttr_CS stReqReplaceAttr)
    {
        // Like RequsetBreakthrough, the message is prebuilt by the caller; success arrives as
        // "REWRITE_SUCC", and a full attribute list comes back through OnErrorBack.
        ProtoManager.Send(stReqReplaceAttr);
    }


    //system
    public static bool HasEventListener(string type)
    {
        // These static wrappers let UI code subscribe without holding the singleton; type strings
        // must match those the handlers above pass to SecretBookEvent, such as "BAG_UPDATE" or
        // "INSTALL".
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    /// <summary>
    /// Also called by the reply handlers, so anything dispatched here reaches the same listeners as
    /// server-driven events.
    /// </summary>
    public static void DispatchEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
}
