/*
 * Parses both line-ups. The enemy and own counts come first as single bytes, then all enemy
 * HeroInfo records, then all own ones; swapping the loops would misassign heroes.
 */
using UnityEngine;
using System.Collections.Generic;
public class Cmd_6737
{
    public List<HeroInfo> selfList;
    public List<HeroInfo> enemyList;
    public Cmd_6737(ByteArray data)
	{
        uint enemyCount = data.ReadUnsignedByte();
        uint self = data.ReadUnsignedByte();
        enemyList = new List<HeroInfo>();
        selfList = new List<HeroInfo>(); 
		
        for(int i=0;i<enemyCount;i++)
        {
            HeroInfo hero = new HeroInfo(data);
            enemyList.Add(hero);
        }
        for (int i = 0; i < self; i++)
        {
            HeroInfo hero = new HeroInfo(data);
            selfList.Add(hero);
        }
	}
}
