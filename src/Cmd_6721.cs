/*
 * Parses a hero list: a 1-byte count, then per hero a 4-byte hero id followed by an 8-byte unique
 * id.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Plain holder that Cmd_6721 and Cmd_6739 fill with the same layout.
/// </summary>
public class PipeisaiHeroInfo{
    public int HeroID;
    public ulong ID;//英雄唯一ID
}

public class Cmd_6721 
{
    public List<PipeisaiHeroInfo> heroList;
    public Cmd_6721(ByteArray data)
    {
        heroList = new List<PipeisaiHeroInfo>();
        int len = (int)data.ReadUnsignedByte();
        for (int i = 0; i < len; i++) {
           
            PipeisaiHeroInfo heroinfo = new PipeisaiHeroInfo();

            heroinfo.HeroID = (int)data.ReadUnsignedInt();
            heroinfo.ID = data.ReadUnsignedLong();
            heroList.Add(heroinfo);
        }
    }
}
