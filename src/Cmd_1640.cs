/*
 * Decodes a server list: a count, then for each server a 2-byte ID, a 4-byte online count and a
 * 1-byte status. Servers whose ID is not in ConfigManager's serverMap are read but dropped.
 */
using System.Collections.Generic;

public class Cmd_1640
{
    public List<ServerInfo> serverList;

    public Cmd_1640(ByteArray data)
    {
        uint serverNum = data.ReadUnsignedInt();
        serverList = new List<ServerInfo>();

        for (int i = 0; i < serverNum; i++)
        {
            ServerInfo info = new ServerInfo();

            info.ID = data.ReadUnsignedShort();
            info.OnlineCnt = data.ReadUnsignedInt();
            info.Status = data.ReadUnsignedByte();

            // The fields are read before this check, so a skipped entry still uses up its bytes
            // and the next entry stays aligned.
            if (ConfigManager.Instance.serverMap.ContainsKey((int)info.ID))
            {
                serverList.Add(info);
            }
        }       
    }
}

public class ServerInfo
{
    public uint ID;
    public uint OnlineCnt;

    /// <summary>
    /// 0 空闲
    /// 1 繁忙
    /// 2 爆满
    /// </summary>
    public uint Status;
}
