/// <summary>
/// Wires up the client's handling of server messages: Setup calls the static Setup of each listener
/// class listed here, and the CmdListener_* classes register callbacks with
/// SocketManager.AddCmdListener for their message types. The grouped comments mark the
/// protocol-based listeners for skills, feature opening and closing, stamina purchase and payment
/// errors.
/// </summary>
public class CmdListener
{
    /// <summary>
    /// Runs each Setup in the listed order and takes no arguments, so adding a listener means
    /// adding one more line here.
    /// </summary>
    public static void Setup()
    {
        CmdListener_258.Setup();
        SocketHeartBeat.Setup();
        CmdListener_3010.Setup();
        CmdListener_5010.Setup();
        CmdListener_5013.Setup();
        CmdListener_5022.Setup();
        CmdListener_5115.Setup();
        CmdListener_5120.Setup();
        CmdListener_6102.Setup();
        CmdListener_6105.Setup();
        CmdListener_6154.Setup();
        CmdListener_6155.Setup();
        CmdListener_6205.Setup();
        CmdListener_6207.Setup();
        CmdListener_6208.Setup();
        CmdListener_6211.Setup();
        CmdListener_40006.Setup();
        CmdListener_40011.Setup();
        CmdListener_40112.Setup();
        CmdListener_3005.Setup();
        CmdListener_40674.Setup();
        CmdListener_6781.Setup();
        CmdListener_6525.Setup();
        CmdListener_6533.Setup();
        CmdListener_6196.Setup();
        CmdListener_6197.Setup();
        //协议
        ProtoListener_stRefCompSkill_SC.Setup();
        ProtoListener_stReqEquipCompSkill_CSC.Setup();
        ProtoListener_stRefCompSkillID_SC.Setup();
        //功能开启
        ProtoListener_stFunOpenList.Setup();
        ProtoListener_stRetFunOpen.Setup();
        //关闭功能
        ProtoListener_stRetFunClose.Setup();
        //购买体力
        ProtoListener_stRetBuyPhyPower_SC.Setup();
        //sdk充值
        ProtoListener_PayTokenError.Setup();
        ComonErrorMsgListener.Setup();
        
    }
   
   
   
}
