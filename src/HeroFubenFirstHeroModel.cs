/*
 * Parses one player's record from a ByteArray in a fixed field order: hero count, user id, a
 * 33-byte name, level, fight point, five skill ids, then one block per hero. Reading any field out
 * of order would shift every later field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 最高关卡信息的数据
/// </summary>
public class HeroFubenFirstHeroModel
{
    public uint size;
    public ulong UserID;
    public string UserName;
    public uint level;
    public uint fightPoint;
    public List<uint> skillList;
    public List<HeroInfo> heroList;

    public HeroFubenFirstHeroModel(ByteArray data)
    {
        size = data.ReadUnsignedInt();
        UserID = data.ReadUnsignedLong();
        UserName = data.ReadUTFBytes(33);
        level = data.ReadUnsignedInt();
        fightPoint = data.ReadUnsignedInt();
        skillList = new List<uint>();
        for (int i = 0; i < 5; i++)
        {
            uint temp = data.ReadUnsignedInt();
            skillList.Add(temp);
        }
        heroList = new List<HeroInfo>();
        // size, read first, sets how many hero blocks follow. Each block reads id, byte-sized
        // index and position, level, star, quality and a flag.
        for (int i = 0; i < size; i++)
        {
            HeroInfo temp = new HeroInfo(null);
            temp.HeroID = (int)data.ReadUnsignedInt();
            temp.Index = (int)data.ReadUnsignedByte();
            temp.PosOrder = (int)data.ReadUnsignedByte();
            temp.Level = (int)data.ReadUnsignedInt();
            temp.Star = (int)data.ReadUnsignedInt();
            int quality =(int) data.ReadUnsignedInt();
            temp.Quality = quality;
            // A flag of 1 gives the hero the record's user name; any other value takes the name
            // from heroConfMap by HeroID.
            uint isUser =  data.ReadUnsignedByte();
            if (isUser == 1)
            {
                temp.Name = UserName;
            }
            else
            {
                temp.Name = SingletonInstance<ConfigManager>.Instance.heroConfMap[temp.HeroID].name;
            }
            heroList.Add(temp);
        }
    }
}
