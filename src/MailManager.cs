/*
 * Singleton that handles mail traffic with the server. AddCmdListener registers five socket
 * handlers, each of which parses its reply, stores it in a field where one exists, and republishes
 * it as a MailEvent. Those events go to a static dispatcher whose listeners are added through the
 * static methods. The Request methods only send commands; results arrive later as those events.
 * Dispose removes the socket handlers, so no events fire until AddCmdListener is called again.
 */
using UnityEngine;
using System;

public class MailManager : SingletonInstance<MailManager>
{
    public uint mailId; 
    public MailManager():base()
    {
    }
    private MailModel _mailModel;
    /// <summary>
    /// Static, so listeners can subscribe through the static methods without touching the singleton
    /// instance.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();
    private uint _openMailResult;
    private uint _getRewardResult;
    private MailGetAllRewardModel _mailGetAllRewardModel;
    public void AddCmdListener()
    {
        SocketManager.AddCmdListener(SocketNetConst.CMD_40122, OnGetMailList);
        SocketManager.AddCmdListener(SocketNetConst.CMD_40124, OnOpenMailResult);
        SocketManager.AddCmdListener(SocketNetConst.CMD_40126, OnGetMailRewardResult);
        SocketManager.AddCmdListener(SocketNetConst.CMD_40136, OnGetAllMailRewardResult);
        SocketManager.AddCmdListener(SocketNetConst.CMD_40138, OnGetDeleteAllMailResult);
    }
    public void RemoveCmdListener()
    {
        SocketManager.RemoveCmdListener(SocketNetConst.CMD_40122, OnGetMailList);
        SocketManager.RemoveCmdListener(SocketNetConst.CMD_40124, OnOpenMailResult);
        SocketManager.RemoveCmdListener(SocketNetConst.CMD_40126, OnGetMailRewardResult);
        SocketManager.RemoveCmdListener(SocketNetConst.CMD_40136, OnGetAllMailRewardResult);
        SocketManager.RemoveCmdListener(SocketNetConst.CMD_40138, OnGetDeleteAllMailResult);
    }

    private void OnGetMailList(BaseEvent evt)
    {
        ByteArray data = (evt as SocketEvent).Data;
        
        // dataSize is compared with pageIndex below and acts as the last page number.
        uint dataSize = data.ReadUnsignedInt();
        uint pageIndex = data.ReadUnsignedInt();
        // Page 1 starts a fresh empty model, and later pages append to the model built so far.
        if (pageIndex == 1)
        {
            _mailModel = new MailModel(null);
        }
        
        uint mailCount = data.ReadUnsignedInt();
        for (int i = 0; i < mailCount; i++)
        {
            MailItemModel mailItemModel = new MailItemModel(data);
            // Dictionary.Add throws if the same mail id arrives twice across pages.
            _mailModel.mailListMap.Add(mailItemModel.mailId, mailItemModel);

            if (mailItemModel.mailState == MailStateConst.UN_READ)
            {
                _mailModel.mailUnReadListMap.Add(mailItemModel.mailId, mailItemModel);
            }
            else
            {
                _mailModel.mailReadListMap.Add(mailItemModel.mailId, mailItemModel);
            }
        }
        // count keeps the running total of mails over all pages received.
        _mailModel.count += mailCount;
        // With dataSize 3, page 1 resets the model, pages 1 to 3 append to it, and only page 3
        // dispatches MAIL_MODEL with the full model.
        if (pageIndex == dataSize)
        {
            DispathcEvent(new MailEvent(MailEvent.MAIL_MODEL, _mailModel));
        }
    }

    private void OnOpenMailResult(BaseEvent evt)
    {
        ByteArray data = (evt as SocketEvent).Data;
        _openMailResult = data.ReadUnsignedShort();
        DispathcEvent(new MailEvent(MailEvent.MAIL_OPEN_RESULT, _openMailResult));
    }

    private void OnGetMailRewardResult(BaseEvent evt)
    {
        ByteArray data = (evt as SocketEvent).Data;
        _getRewardResult = data.ReadUnsignedShort();
        DispathcEvent(new MailEvent(MailEvent.MAIL_REWARD_GET_RESULT, _getRewardResult));
    }

    private void OnGetAllMailRewardResult(BaseEvent evt)
    {
        ByteArray data = (evt as SocketEvent).Data;
        _mailGetAllRewardModel = new MailGetAllRewardModel(data);
        DispathcEvent(new MailEvent(MailEvent.MAIL_REWARD_GET_ALL_RESULT, _mailGetAllRewardModel));
    }

    private void OnGetDeleteAllMailResult(BaseEvent evt)
    {
        ByteArray data = (evt as SocketEvent).Data;
        // This result is read as a 4-byte value, unlike the 2-byte results of the open and reward
        // replies.
        uint result = data.ReadUnsignedInt();
        DispathcEvent(new MailEvent(MailEvent.MAIL_DELETE_ALL_RESULT, result));
    }


    public void RequestMailModel()
    {
        SocketManager.Send(SocketNetConst.CMD_40121);
    }

    public void RequestOpenMail(uint mailId)
    {
        SocketManager.Send(SocketNetConst.CMD_40123, mailId);
    }

    public void RequestGetReward(uint mailId)
    {
        SocketManager.Send(SocketNetConst.CMD_40125, mailId);
    }

    public void RequestGetAllReward()
    {
        SocketManager.Send(SocketNetConst.CMD_40135);
    }

    public void RequestDeleteAllMail()
    {
        SocketManager.Send(SocketNetConst.CMD_40137);
    }

    public static bool HasEventListener(string type)
    {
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
    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }

    public void Dispose()
    {
        RemoveCmdListener();
    }

}
