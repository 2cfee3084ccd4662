/*
 * Represents one side in an AI battle: its heroes, combo and chakra. Speed and blood totals sum
 * only heroes that are not copies. Chakra is stored as a base value; the heroes' chakra buff total
 * and an accumulated copy param are added on read, and the result is clamped to 0..MaxChakra. The
 * setter back-solves that base value. SetSpeedOrderIndex sorts the heroes and assigns speed order
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AITeamInfo
{
	public ulong CharID;
	public int UserID=99999;
	public int TeamID;
	public int Combo;
	private int _Chakra;
    //赚未
    public bool HasComeIn = false;
	//////////赚欹ず///////////
	public List<AIHeroInfo> HeroList=new List<AIHeroInfo>();
	//青
	public int MaxChakra=100;

    public int SelectTeamID = 1;//眔计雅
    public int SelectHeroIndex = 1;//眔计ず

	//雅小T
	public int TeamSpeed
	{
		get{
			int speed=0;
			foreach(AIHeroInfo aiHero in HeroList)
			{
				if(!aiHero.IsCopy)
				{
					speed+=aiHero.SpeedFix;
				}
			}
			return speed;
		}
	}
	//雅諶X
	public int TeamBlood
	{
		get{
			int blood=0;
			foreach(AIHeroInfo aiHero in HeroList)
			{
				if(!aiHero.IsCopy)
				{
					blood+=aiHero.Blood;
				}
			}
			return blood;
		}
	}

	//雅諶X甅
	public int TeamBloodCurrent
	{
		get{
			int bloodCurrent=0;
			foreach(AIHeroInfo aiHero in HeroList)
			{
				if(!aiHero.IsCopy)
				{
					bloodCurrent+=aiHero.BloodCurrent;
				}
			}
			return bloodCurrent;
		}
	}
    /*
   * 雅でС
   * 
  */
    public void RemoveHeroInfoFromHeroList(int index)
    {
        // Iterates backwards so removing an entry does not skip the next one; every hero with a
        // matching Index is removed.
        for (int i = HeroList.Count - 1; i >= 0; i--)
        {
            AIHeroInfo aiHero = HeroList[i];
            if (aiHero.Index == index)
            {
                HeroList.Remove(aiHero);
            }
        }
    }

    private int _CopyChakraParam=0;

    public void AddCopyChakraParam(int count)
    {
        _CopyChakraParam+=count;
    }

	public int ChakraRating
	{
		get
		{
            // Unlike the speed and blood totals, this sum includes copy heroes.
            int chakraParam = 0;
			foreach(AIHeroInfo aiHero in HeroList)
			{
                chakraParam += aiHero.GetChakraBuffParam();
			}
            return chakraParam;
		}
	}

	public int Chakra
	{
		get{
			// E.g. base 50, rating 10, copy param 5 gives 65. A sum of 130 reads as 100, and -20
			// reads as 0.
			int tempChakra=Math.Max(_Chakra + ChakraRating+_CopyChakraParam,0);
			return Math.Min(MaxChakra,tempChakra);
		}
		set{
			// Compares against the clamped value. It stores value minus the current buffs, so
			// setting 80 with rating 10 and copy param 5 stores 65. A set above MaxChakra still
			// reads back as MaxChakra.
			if(Chakra!=value)
			{
				int newChakra=value;
                _Chakra = newChakra - ChakraRating - _CopyChakraParam;
			}
		}
	}
	//瓜恧矫
    public void SetSpeedOrderIndex()
    {
        HeroList.Sort(AIUtils.SortAIHeroInfo);
        // Non-copy heroes are numbered 1..n in sorted order, then living copies continue the
        // count. Dead copies keep their previous speedOrder.
        int index = 1;
        List<AIHeroInfo> tempCopyHeroList = new List<AIHeroInfo>();
        foreach (AIHeroInfo aiHero in HeroList)
        {
            if (!aiHero.IsCopy)
            {
                aiHero.speedOrder = index;
                index++;
            }
            else
            {
                tempCopyHeroList.Add(aiHero);
            }
        }
        foreach (AIHeroInfo aiHero in tempCopyHeroList)
        {
            if (!aiHero.IsDead)
            {
                aiHero.speedOrder = index;
                index++;
            }
        }
    }
}
