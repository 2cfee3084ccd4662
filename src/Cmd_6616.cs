using System.Collections.Generic;

/// <summary>
/// The mountain-villa shop (reply to 6615): refresh hour, the player's ghost coins (score) and
/// diamonds, the refresh price, and one byte per slot, 0 while it can still be bought.
/// </summary>
public class Cmd_6616
{
    /// <summary>
    /// Hour of the next restock; 24 and above mean the next day.
    /// </summary>
    public int updateHour;
    public int score;
    public int diamond;
    public int diamond_refresh;
    public int size;
    public List<int> list;

    public Cmd_6616(ByteArray data)
    {
        updateHour = (int)data.ReadUnsignedInt();
        score = (int)data.ReadUnsignedInt();
        diamond = (int)data.ReadUnsignedInt();
        diamond_refresh = (int)data.ReadUnsignedInt();
        size = (int)data.ReadUnsignedInt();
        list = new List<int>();
        for (int i = 0; i < size; i++)
        {
            list.Add((int)data.ReadUnsignedByte());
        }
    }
}
