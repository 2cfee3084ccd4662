
/// <summary>
/// When a chapter reward claim succeeds (result 1), it marks that reward index as state 2 in the
/// matching chapter, records the index, and dispatches UPDATE_CHAPTER_STATE. Other results and
/// unknown chapter ids change nothing.
/// </summary>
public class CmdListener_6211
{
    public CmdListener_6211()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6211, onData);
    }

    static void  onData( BaseEvent e )
    {
        SocketEvent data	= (SocketEvent) e;
        Cmd_6211	cmd		= new Cmd_6211( data.Data );

        if (cmd.result == 1)
        {
            foreach(FubenChapterInfo info in FubenManager.GetChapterList())
            {
                if(info.id == cmd.id)
                {
                    info.rewardStateList[(int)cmd.index] = 2;
                    info.index = cmd.index;
                    FubenManager.DispathcEvent(new FubenEvent(FubenEvent.UPDATE_CHAPTER_STATE,null,info));
                    break;
                }
            }
        }
    }
}
