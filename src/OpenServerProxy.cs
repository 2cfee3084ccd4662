/*
 * Lazily created singleton that handles the daily-recharge socket commands, keeps the latest
 * recharge model, and re-broadcasts changes as OpenServerEvent dispatches. Setup registers the two
 * handlers and Dispose removes the same pair. Requests are sent on 6890 and 6892, and the handlers
 * read 6891 and 6893. The reward handler edits the model that the info handler built, so 6891 must
 * be handled before any 6893 message.
 */
using ProtoMsg;

public class OpenServerProxy : EventDispatcher
{
    private static OpenServerProxy instance;

    DayRechargeModel dayRechargeModel;

    public OpenServerProxy()
    {

    }

    public static OpenServerProxy Instance
    {
        get
        {
            // Created on first access with no locking.
            if (instance == null)
            {
                instance = new OpenServerProxy();
            }
            return instance;
        }
    }

    public void Setup()
    {
        SocketManager.AddCmdListener(6891u, OnDayRechargeInfo);
        SocketManager.AddCmdListener(6893u, OnGetDayRechargeReward);
    }

    public void Dispose()
    {
        SocketManager.RemoveCmdListener(6891u, OnDayRechargeInfo);
        SocketManager.RemoveCmdListener(6893u, OnGetDayRechargeReward);
    }

    public void ReqDayRechargeInfo()
    {
        SocketManager.Send(6890u);
    }

    public void ReqGetDayRechargeReward(uint rechargeYb)
    {
        ByteArray byteArray = new ByteArray();
        // The single uint is the whole payload of command 6892.
        byteArray.WriteUnsignedInt(rechargeYb);
        SocketManager.Send(6892u, byteArray);
    }

    public DayRechargeModel DayRechargeModel
    {
        get { return dayRechargeModel; }
    }

    public bool DayRechargeIsEnd
    {
        get
        {
            // Reports "not ended" until a 6891 message has built the model.
            if (dayRechargeModel == null)
            {
                return false;
            }
            return TimeManager.Time >= dayRechargeModel.endTime;
        }
    }

    private void OnDayRechargeInfo(BaseEvent be)
    {
        SocketEvent se = (SocketEvent)be;
        ByteArray byteArray = se.Data;

        // Each message replaces the whole model. The event carries no payload, so listeners read
        // DayRechargeModel instead.
        dayRechargeModel = new DayRechargeModel(byteArray);


        DispatchEvent(new OpenServerEvent(OpenServerEvent.DAY_RECHARGE_INFO));
    }

    private void OnGetDayRechargeReward(BaseEvent be)
    {
        SocketEvent se = (SocketEvent)be;
        ByteArray byteArray = se.Data;

        // The payload is a uint amount followed by a one-byte result flag. The read order must
        // match the message.
        uint rechargeYb = byteArray.ReadUnsignedInt();
        uint flag = byteArray.ReadUnsignedByte();

        // Flag 0 sets the state of the tier whose rechargeYb matches to 1 and dispatches the
        // amount. Only the first match is changed, and no event is sent when nothing matches.
        if (flag == 0)
        {
            foreach (DayRechargeState state in dayRechargeModel.list)
            {
                if (state.rechargeYb == rechargeYb)
                {
                    state.state = 1;
                    DispatchEvent(new OpenServerEvent(OpenServerEvent.GET_DAY_RECHARGE_REWARD, rechargeYb));
                    break;
                }
            }
        }
        else if (flag == 1)
        {
            // Flag 1 shows a failure popup. Any other flag value is ignored.
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("领取失败！"), 1.5f);
        }
    }
}
