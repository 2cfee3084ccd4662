/*
 * Passes each _6154 item change to ItemManager, then appends its items to the static itemList.
 * Setup creates that list and nothing here clears it, so it grows across messages.
 */
using System.Collections.Generic;

public class CmdListener_6154
{
    public static List<ItemInfo> itemList;
    public CmdListener_6154()
    {
    }

    public static void  Setup()
    {
        itemList = new List<ItemInfo>();
        SocketManager.AddCmdListener(SocketCmdEnum._6154, onData);
    }

    static void  onData( BaseEvent e )
    {
        SocketEvent data = (SocketEvent) e;
        Cmd_6154	cmd = new Cmd_6154( data.Data );

            ItemManager.OnItemChange(cmd);

        foreach(ItemInfo item in cmd.itemList){
            itemList.Add(item);
        }
    }
}
