using System;

/// <summary>
/// A floor of the chat floor-grab event that wins a reward. Row layout: the floor number (32 bits).
/// </summary>
public class ChatFloorConf
{
    public int floor;

    public ChatFloorConf() { }

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out floor);
    }
}
