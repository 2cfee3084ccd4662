using System.Collections.Generic;

/// <summary>
/// The opponent of a mountain-villa stage: who it is, its reinforcement skill and its heroes.
/// </summary>
public class Cmd_6603
{
    public ulong userID;
    public string name;
    public int level;
    public int fightPoint;
    public ulong guildID;
    public string guild;
    public int reinfSkillID;
    public int qualv;
    public List<ShanZhuangHeroInfo> list;

    public Cmd_6603(ByteArray data)
    {
        userID = data.ReadUnsignedLong();
        // Names are fixed 33-byte fields, as in 3005.
        name = data.ReadUTFBytes(33);
        level = (int)data.ReadUnsignedShort();
        fightPoint = (int)data.ReadUnsignedInt();
        guildID = data.ReadUnsignedLong();
        guild = data.ReadUTFBytes(33);
        reinfSkillID = (int)data.ReadUnsignedInt();
        qualv = (int)data.ReadUnsignedByte();
        int size = (int)data.ReadUnsignedByte();
        list = new List<ShanZhuangHeroInfo>();
        for (int i = 0; i < size; i++)
        {
            list.Add(new ShanZhuangHeroInfo(data));
        }
    }
}
