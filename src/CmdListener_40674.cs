/*
 * Keeps a static list of pending team invites received from the server. Each _40674 message drops
 * any earlier invite from the same userName and appends the new one. _60679 messages and
 * RemoveAcceptInvite each drop an invite by name. After any change the whole list is broadcast
 * through NotifyManager as UPDATE_PI_PEI_INVITE. Setup must run before any message arrives,
 * because it creates the list the handlers use.
 */
using System.Collections.Generic;

public class CmdListener_40674
{
    
    //list 用于记录组队邀请
    public static List<Cmd_40674> inviteList;

    public CmdListener_40674( )
    {
    }

    public static void  Setup( )
    {
        inviteList = new List<Cmd_40674>();
        
        SocketManager.AddCmdListener(SocketCmdEnum._40674 , OnCmd_40674);
        SocketManager.AddCmdListener(SocketCmdEnum._60679, OnCmd_60679);//那些组队相关命令干掉了 ，准备添加一个移除邀请信的，结果点移除后直接收到副本拒绝，所以拿这个用
    }

    static void  OnCmd_40674( BaseEvent e )
    {
        SocketEvent	data =  (SocketEvent)e;
        Cmd_40674	cmd = new Cmd_40674( data.Data );

        Cmd_40674 c;
        // Breaking right after Remove ends the enumeration before the changed list is read again.
        foreach (Cmd_40674 item in inviteList){
            c = item;
            if (c.userName == cmd.userName) {
                inviteList.Remove(c);
                break;
            }
        }
        inviteList.Add( cmd);
        NotifyManager.Instance.DispatchEvent( new NotifyEvent( NotifyEvent.UPDATE_PI_PEI_INVITE, inviteList ) );
    }
    static void OnCmd_60679(BaseEvent e)
    {
        SocketEvent data = (SocketEvent)e;
        Cmd_60679 cmd = new Cmd_60679(data.Data);
        //通知格子
        Cmd_40674 c;
        foreach (Cmd_40674 item in inviteList)
        {
            c = item;
            if (c.userName == cmd.userName)
            {
                inviteList.Remove(c);
                NotifyManager.Instance.DispatchEvent(new NotifyEvent(NotifyEvent.UPDATE_PI_PEI_INVITE, inviteList));
                break;
            }
        }
    }
    public static void RemoveAcceptInvite(string selectName) {
        if (inviteList != null && inviteList.Count > 0) {
            Cmd_40674 c;
            // Walking backwards from the end means a removal never shifts an index that is still
            // to be visited.
            for (int i = inviteList.Count - 1; i >= 0; i--) {
                c = inviteList[i];
                if (c.userName == selectName) {
                    inviteList.Remove(c);
                    NotifyManager.Instance.DispatchEvent( new NotifyEvent( NotifyEvent.UPDATE_PI_PEI_INVITE, inviteList ) );
                    break;
                }
            }
        }
    }
}
