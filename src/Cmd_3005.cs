/// <summary>
/// Decodes a player's profile from a ByteArray. The constructor just calls Read, which takes fields
/// strictly in wire order, so any change must match the sender's layout byte for byte. Some values
/// are read and thrown away to keep the stream aligned. pieceCount is taken from
/// MassiveBufferManager, not from the stream.
/// </summary>
public class Cmd_3005
{
    public string UserName;       
    public ulong UserID;       
    public uint Sex;
    public uint Hp;
    public uint Level;
    public uint VipLevel;
    public ulong Exp;
    public ulong MaxExp;
    public uint Force;
    public uint RechargeNum;
    public uint Diamand;      
    public uint Gold;      
    public uint Power;
    public uint MaxPower;
    public uint BuyPowerTime;
    public uint LastGetPowerTime;
    public uint ServerID;
    public uint MapID;
    public float x;
    public float y;
    public float z;
    public ulong GuildID;
    public string GuildName;
    public uint GuildJob;
    public uint SealLevel;
    public string GuildFlag;
    public uint campId;
    public int HeroChangeFaceId;
    public uint ChangeFaceCd;
    public bool IsShowFace;
    public int titleId;
    public int pieceCount;
    public ulong icon;
    public ulong image;

    public Cmd_3005(ByteArray data)
    {
        Read(data);
    }

    public void Read(ByteArray data)
    {
        // The leading 8-byte value is skipped.
        data.ReadUnsignedLong();
        UserName = data.ReadUTFBytes(33);
        UserID = data.ReadUnsignedLong();
        Sex = data.ReadUnsignedByte();
        Hp = data.ReadUnsignedInt();
        Level = data.ReadUnsignedShort();
        VipLevel = data.ReadUnsignedShort();
        Exp = data.ReadUnsignedLong();
        MaxExp = data.ReadUnsignedLong();
        Force = data.ReadUnsignedInt();
        RechargeNum = data.ReadUnsignedInt();
        // Two consecutive 4-byte values are summed into one field, e.g. 100 and 25 give 125.
        Diamand = data.ReadUnsignedInt() + data.ReadUnsignedInt();
        Gold = data.ReadUnsignedInt();
        Power = data.ReadUnsignedInt();
        MaxPower = data.ReadUnsignedInt();
        BuyPowerTime = data.ReadUnsignedShort();
        LastGetPowerTime = data.ReadUnsignedInt();
        ServerID = data.ReadUnsignedShort();
        MapID = data.ReadUnsignedInt();
        // Three floats are consumed but not stored, so x, y and z stay 0.
        data.ReadFloat();
        data.ReadFloat();
        data.ReadFloat();
        GuildID = data.ReadUnsignedLong();
        GuildName = data.ReadUTFBytes(33);
        // GuildFlag follows GuildName on the wire, even though GuildJob is declared between them.
        GuildFlag = data.ReadUTFBytes(257);
        GuildJob = data.ReadUnsignedByte();
        campId = data.ReadUnsignedInt();
        SealLevel = data.ReadUnsignedInt();
        //变脸处理
        HeroChangeFaceId = (int)data.ReadUnsignedInt();
        ChangeFaceCd = data.ReadUnsignedInt();
        IsShowFace = data.ReadBoolean();
        titleId = (int)data.ReadUnsignedInt();
        icon = data.ReadUnsignedLong();
        image = data.ReadUnsignedLong();
        // A negative piece_coin leaves pieceCount at its default of 0.
        if (MassiveBufferManager.piece_coin >= 0)
        {
            pieceCount = MassiveBufferManager.piece_coin;
        }
    }
}
