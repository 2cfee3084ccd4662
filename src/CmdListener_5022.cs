/*
 * On a successful skill change (Result 0), removes from the actor hero's skill list every skill
 * that ActorSkillXML lists for cmd.Row. It then adds the new SkillID and sorts the list.
 */
using System.Collections.Generic;

public class CmdListener_5022
{
    public CmdListener_5022()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._5022, onData);
    }

    static void  onData(BaseEvent e)
    {
        SocketEvent data = (SocketEvent) e;
        Cmd_5022	cmd = new Cmd_5022( data.Data );

        if( cmd.Result == 0 )
        {
            IList<ActorSkillSingleInfo> skillList = ActorSkillXML.GetSkillList( System.Convert.ToInt32( cmd.Row ) );
            foreach (ActorSkillSingleInfo si in skillList) {
                Global.ActorHeroInfo.SkillList.Remove( si.id );
            }
            // Sorting keeps the list ordered after the append.
            Global.ActorHeroInfo.SkillList.Add( System.Convert.ToInt32( cmd.SkillID ) );
            Global.ActorHeroInfo.SkillList.Sort();
        }
    }
}
