/// <summary>
/// The guild prize wheel while its panel is open: the wheel's info (6504 asks, 6505 answers) and a
/// spin (6506 asks, 6512 answers with the prize's slot as a uint). Listeners are added by Setup
/// and dropped by Dispose.
/// </summary>
public class GangTurntableManager : EventDispatcher
{
    public const string RET_TURNTABLE_INFO = "RET_TURNTABLE_INFO";
    public const string RET_TURNTABLE_ITEM = "RET_TURNTABLE_ITEM";

    static GangTurntableManager instance;

    public static GangTurntableManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GangTurntableManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Null until the first info reply.
    /// </summary>
    public Cmd_6505 TurntableInfoes = null;

    public uint TurntableItemIndex = 0;

    public void Setup()
    {
        SocketManager.AddCmdListener(6505u, OnCmd_6505);
        SocketManager.AddCmdListener(6512u, OnCmd_6512);
    }

    public void Dispose()
    {
        SocketManager.RemoveCmdListener(6505u, OnCmd_6505);
        SocketManager.RemoveCmdListener(6512u, OnCmd_6512);
        this.TurntableInfoes = null;
    }

    public void ReqTurnbableInfoes()
    {
        SocketManager.Send(6504u);
    }

    public void ReqTurnbableaItem()
    {
        SocketManager.Send(6506u);
    }

    void OnCmd_6505(BaseEvent be)
    {
        this.TurntableInfoes = new Cmd_6505(((SocketEvent)be).Data);
        this.DispatchEvent(new BaseEvent(RET_TURNTABLE_INFO));
    }

    /// <summary>
    /// A spin costs contribution and a turn, so the wheel's info is asked again after the prize.
    /// </summary>
    void OnCmd_6512(BaseEvent be)
    {
        this.TurntableItemIndex = ((SocketEvent)be).Data.ReadUnsignedInt();
        this.DispatchEvent(new BaseEvent(RET_TURNTABLE_ITEM));
        this.ReqTurnbableInfoes();
    }
}
