
/// <summary>
/// Handles a hero swap message. For Type 1 it walks HeroManager's list: the FromID hero gets the
/// ToPos index and scrOrder, and the ToID hero gets the FromPos index and desOrder. Other Type
/// values are ignored. Both checks run on each entry, so if the IDs are equal the second assignment
/// wins.
/// </summary>
public class CmdListener_5013
{
    public CmdListener_5013()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._5013, onData);
    }

    static void  onData(BaseEvent e)
    {
        SocketEvent data = (SocketEvent) e;
        Cmd_5013	cmd = new Cmd_5013( data.Data );

        switch( cmd.Type )
        {
            case 1://交换
                foreach(HeroInfo info in HeroManager.GetList())
                {
                    if( info.ID == cmd.FromID )
                    {
                        info.Index = System.Convert.ToInt32( cmd.ToPos );
						info.order = cmd.scrOrder;
                    }
                    if( info.ID == cmd.ToID )
                    {
                        info.Index = System.Convert.ToInt32( cmd.FromPos );
						info.order = cmd.desOrder;
                    }
                }
                break;
        }
    }
}
