/*
 * Reads an 8-byte user id, then two 4-byte values for hero id and star, cast to int.
 */
using UnityEngine;

public class Cmd_6720
{
    //--已放入的英雄 
    public ulong userID;//玩家ID
    public int heroID;//英雄ID
    public int star;//英雄星级


    public Cmd_6720(ByteArray data)
    {
        userID = data.ReadUnsignedLong();
        heroID = (int)data.ReadUnsignedInt();
        star = (int)data.ReadUnsignedInt();

    }
}
