/*
 * On a logged-in-elsewhere message, marks the socket as kicked out and closes it. It then shows an
 * alert whose callback clears the game and opens the first login screen.
 */
using UnityEngine;

public class CmdListener_3010
{
    public CmdListener_3010()
    {
    }

    public static void Setup()
    {
        SocketManager.AddCmdListener((uint)CmdTypes.SC_BeOffLine, onData);
    }

    static void onData(BaseEvent e)
    {
        SocketManager.isKickout = true;
        SocketManager.Close(false);
        Alarm.Show(LanguageXml.GetLanguage("你的账号在其他地方登录了！"), () =>{
            Main.Instance.Clear();
            ModuleManager.Show(ModuleEnum.UI_LOGIN_FIRST, null);
        });
    }
}
