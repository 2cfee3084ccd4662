/*
 * Decodes a 4-byte count followed by that many RelationInfo entries, each read from the stream in
 * turn.
 */
using System.Collections.Generic;

public class Cmd_40010
{
    public List<RelationInfo> relationList;

    public Cmd_40010(ByteArray data)
    { 
        uint count = data.ReadUnsignedInt();

        relationList = new List<RelationInfo>();

        for (int i = 0; i < count; i++)
        {
            RelationInfo info = new RelationInfo(data);
            relationList.Add(info);
        }  
    }
}
