using LuaInterface;
using UnityEngine;

/// <summary>
/// Hands script messages (command 5153, unpacked by ProtoExtend) to the Lua side: the global
/// function Network.ReceiveMessage(name, bytes). Until the script side is loaded (the GameManager
/// object that ioo.gameManager makes) they are dropped; a message never starts it.
/// </summary>
public class NetworkManager
{
    public static void ReceiveMessage(string fullName, byte[] bytes)
    {
        GameObject go = GameObject.Find("GameManager");
        GameManager manager = go != null ? go.GetComponent<GameManager>() : null;
        if (manager == null)
        {
            Debug.LogWarning("NetworkManager: no script side loaded, message " + fullName + " dropped");
            return;
        }
        manager.uluaMgr.CallLuaFunction("Network.ReceiveMessage", fullName, new LuaStringBuffer(bytes));
    }
}
