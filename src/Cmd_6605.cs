using System.Collections.Generic;

/// <summary>
/// The player's own heroes in the mountain-villa mode, with the blood they have left there.
/// </summary>
public class Cmd_6605
{
    public List<ShanZhuangHeroInfo> list;

    public Cmd_6605(ByteArray data)
    {
        int size = (int)data.ReadUnsignedByte();
        list = new List<ShanZhuangHeroInfo>();
        for (int i = 0; i < size; i++)
        {
            list.Add(new ShanZhuangHeroInfo(data));
        }
    }
}
