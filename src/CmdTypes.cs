/// <summary>
/// Server-to-client command ids, each handled by the CmdListener_N of the same number.
/// </summary>
public enum CmdTypes : uint
{
    SC_ServerTime = 258,
    SC_UpdActorAttr = 3005,
    SC_BeOffLine = 3010,
    SC_ActorErrCode = 40006,
    SC_FRIEND_REQ = 40011,
    SC_SUBJECT_SESSION = 40112,
}
