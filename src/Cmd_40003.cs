/*
 * Decodes a typed relation list: a 2-byte Type, a 4-byte count, then that many RelationInfo
 * entries, each built from the same stream in order.
 */
using System;
using System.Collections.Generic;

public class Cmd_40003
{
    public uint Type;
    public List<RelationInfo> RelationList;

    public Cmd_40003(ByteArray data)
    {
        Type = data.ReadUnsignedShort();

        uint count = data.ReadUnsignedInt();
        RelationList = new List<RelationInfo>();

        for (int i = 0; i < count; i++)
        {
            RelationInfo info = new RelationInfo(data);
            RelationList.Add(info);
        }
    }
}
