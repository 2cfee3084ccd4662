/*
 * Read-only pair of a player id and a view type, passed as show data to the profile panel, whose
 * close button branches on Type.
 */
using System;

public class PlayerData
{
    private ulong id;
    /// <summary>
    /// 查看玩家1.所有聊天查看玩家,2.公会查看玩家
    /// </summary>
    private int type;

    public PlayerData(ulong id,int type=0)
    {
        this.id = id;
        this.type=type;
    }

    public ulong Id
    {
        get
        {
            return id;
        }
    }

    public int Type
    {
        get
        {
            return type;
        }
    }
}
