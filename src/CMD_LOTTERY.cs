/// <summary>
/// Recruit (lottery) command ids: panel info request and reply, draw request and result.
/// </summary>
public enum CMD_LOTTERY : uint
{
    REQ_GET_PICK_INFO_CS = 5060,
    GET_PICK_INFO_SC = 5061,
    REQ_CS = 5062,
    RES = 5063,
}
