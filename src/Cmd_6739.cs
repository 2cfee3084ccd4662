/*
 * Parses a 1-byte count of heroes, each a 4-byte hero id then an 8-byte unique id, in the same
 * layout as Cmd_6721.
 */
using UnityEngine;
using System.Collections.Generic;
public class Cmd_6739
{
    public List<PipeisaiHeroInfo> heroList;
    public Cmd_6739(ByteArray data)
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
