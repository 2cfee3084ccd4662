/*
 * Parses a player and hero profile. userName and guideName each take a fixed 33-byte text field,
 * with a 1-byte sex and three 4-byte hero values between them.
 */
using UnityEngine;


public class Cmd_6723
{
    public ulong userID;//玩家ID
    public string userName;//玩家昵称
    public int sex;//性别
    public int heroID;//英雄ID
    public int heroStar;//英雄星级
    public int heroQuality;//英雄品阶
    public string guideName;//军师名称
    public Cmd_6723(ByteArray data)
    {
        userID = data.ReadUnsignedLong();
        userName = data.ReadUTFBytes(33);
        sex = (int)data.ReadUnsignedByte();
        heroID = (int)data.ReadUnsignedInt();
        heroStar = (int)data.ReadUnsignedInt();
        heroQuality = (int)data.ReadUnsignedInt();
        guideName = data.ReadUTFBytes(33);

    }
}
