/*
 * Decodes one fuben record from binayUtil, then expands its packed strings into lists. Read must
 * consume every field in order, and it parses only when ID is nonzero. ItemBonus, FristBonus and
 * TargetNpcList are always created, possibly empty. The probability lists and bloodList stay null
 * when ID is 0 or their string is empty, and groupNpcList stays null when ID is 0. GroupInfo
 * rebuilds an AIGroupInfo from GroupStr on every access and looks each role up in
 * ConfigManager.Instance.npcMap, so roles not yet in npcMap are left out.
 */
using System;
using System.Collections.Generic;

#region HAB
public class FubenConf
{
	public int ID;
	public int Type;
	public string Name;
	public string GroupStr;
	public int ChapterID;
	public string ChapterName;
	public bool ChapterLast;
	public int NextFubenID;
	public bool Once;
	public int NeedPower;
	public int PassTime;
	public int TaskLimit;
	public int LevelLimit;
	public int BattleMapID;
	public int GoldBonus;
	public int ExpBonus;
	public int HeroExpBonus;
	public List<int> ItemBonus;
	public List<ItemInfo> FristBonus;
	public string Intro;
	public List<int> TargetNpcList;
	public string BgTexture;
	public int Heti;
	public int Xingbie;
	public int BossType;
	public string triggerRewardStr;
	public int specialRewardId;
	public bool isInsert;
    public int fbMinPower;

    public List<ProbabilityItemInfo> ProbabilityList;
    public List<ProbabilityItemInfo> personProbList;
    public List<ProbabilityItemInfo> rewardTypeProbList;
    public List<ProbabilityItemInfo> qualityProbList;

    public string bloodPercentStr;
    public List<int> bloodList;
    /// <summary>
    /// 用于统计 这个关卡中出现了多少种NPC
    /// </summary>
    public List<int> groupNpcList;
    private AIGroupInfo _groupInfo;
    /// <summary>
    /// These separators serve Read and GroupInfo: '|' between items, heroes or blood values; ':'
    /// and '-' inside an item entry; ';' between teams; ',' inside a hero entry.
    /// </summary>
    private char[] split_1 = new char[] { '|' };
    private char[] split_2 = new char[] { ':' };
    private char[] split_3 = new char[] { ';' };
    private char[] split_4 = new char[] { '-' };
    private char[] split_5 = new char[] { ',' };
	
    public FubenConf() { }

    public void Read(byte[] buf, BinayUtil binayUtil) 
    {
        binayUtil.readUnsignedInt(out ID);
        binayUtil.readUnsignedInt(out Type);
        binayUtil.readUTFBytes(out Name, 32);
        binayUtil.readUTFBytes(out GroupStr, 256);
        binayUtil.readUnsignedInt(out ChapterID);
        binayUtil.readUTFBytes(out ChapterName, 32);

        int temp;
        binayUtil.readUnsignedInt(out temp);
        // Any nonzero value counts as true here and for Once, while isInsert below needs exactly
        // 1.
        ChapterLast = temp == 0 ? false : true;

        binayUtil.readUnsignedInt(out NextFubenID);

        binayUtil.readUnsignedInt(out temp);
        Once = temp == 0 ? false : true;

        binayUtil.readUnsignedInt(out NeedPower);
        binayUtil.readUnsignedInt(out PassTime);
        binayUtil.readUnsignedInt(out TaskLimit);
        binayUtil.readUnsignedInt(out LevelLimit);
        binayUtil.readUnsignedInt(out BattleMapID);
        binayUtil.readUnsignedInt(out GoldBonus);
        binayUtil.readUnsignedInt(out ExpBonus);
        binayUtil.readUnsignedInt(out HeroExpBonus);

        ItemBonus = new List<int>();
        string bonus;
        binayUtil.readUTFBytes(out bonus, 256);
        // Only entries containing ':' are kept, and only their first part: "101:2|102:5" gives 101
        // and 102, while a bare "103" or an empty string adds nothing.
        if (ID != 0)
        {
            foreach (string it in bonus.Split(split_1))
            {
                string[] tmp = it.Split(split_2);
                if (tmp.Length > 1)
                    ItemBonus.Add(Convert.ToInt32(tmp[0]));
            }
        }

        FristBonus = new List<ItemInfo>();
        string fristBonus;
        binayUtil.readUTFBytes(out fristBonus, 256);
        if (ID != 0)
        {
            // "101-2|102-5" yields two ItemInfo entries, ID 101 with Count 2 and ID 102 with Count
            // 5; empty pieces from a trailing '|' are skipped.
            foreach (string it in fristBonus.Split(split_1))
            {
                if (!string.IsNullOrEmpty(it))
                {
                    string[] tmp = it.Split(split_4);
                    ItemInfo iif = new ItemInfo(null);

                    iif.ID = Convert.ToInt32(tmp[0]);
                    iif.Count = Convert.ToInt32(tmp[1]);

                    FristBonus.Add(iif);
                }
            }
        }

        binayUtil.readUTFBytes(out Intro, 128);

        TargetNpcList = new List<int>();
        string targetStr;
        binayUtil.readUTFBytes(out targetStr, 128);
        if (ID != 0)
        {
            // Targets are ';'-separated NPC ids: "5;6;" gives 5 and 6, and the trailing empty
            // piece is skipped.
            foreach (string it in targetStr.Split(new char[] { ';' }))
            {
                if (!string.IsNullOrEmpty(it))
                    TargetNpcList.Add(Convert.ToInt32(it));
            }
        }

        binayUtil.readUTFBytes(out BgTexture, 16);

        binayUtil.readUnsignedInt(out Heti);
        binayUtil.readUnsignedInt(out Xingbie);
        binayUtil.readUnsignedInt(out BossType);

        binayUtil.readUTFBytes(out triggerRewardStr, 64);
        // Each '|' entry is type-percent: "1-30|2-70" gives type 1 at 30 and type 2 at 70. The
        // three lists below use the same format.
        if (ID != 0 && !string.IsNullOrEmpty(triggerRewardStr))
        {
            ProbabilityList = new List<ProbabilityItemInfo>();
            foreach (string it in triggerRewardStr.Split(split_1))
            {
                if (!string.IsNullOrEmpty(it))
                {
                    string[] tmp = it.Split(split_4);
                    ProbabilityItemInfo iif = new ProbabilityItemInfo();

                    iif.type = Convert.ToInt32(tmp[0]);
                    iif.percent = Convert.ToInt32(tmp[1]);

                    ProbabilityList.Add(iif);
                }
            }
        }

        string personProbStr;
        binayUtil.readUTFBytes(out personProbStr, 128);
        if (ID != 0 && !string.IsNullOrEmpty(personProbStr))
        {
            personProbList = new List<ProbabilityItemInfo>();
            foreach (string it in personProbStr.Split(split_1))
            {
                if (!string.IsNullOrEmpty(it))
                {
                    string[] tmp = it.Split(split_4);
                    ProbabilityItemInfo iif = new ProbabilityItemInfo();

                    iif.type = Convert.ToInt32(tmp[0]);
                    iif.percent = Convert.ToInt32(tmp[1]);

                    personProbList.Add(iif);
                }
            }
        }
        string rewardTypeStr;
        binayUtil.readUTFBytes(out rewardTypeStr, 64);
        if (ID != 0 && !string.IsNullOrEmpty(rewardTypeStr))
        {
            rewardTypeProbList = new List<ProbabilityItemInfo>();
            foreach (string it in rewardTypeStr.Split(split_1))
            {
                if (!string.IsNullOrEmpty(it))
                {
                    string[] tmp = it.Split(split_4);
                    ProbabilityItemInfo iif = new ProbabilityItemInfo();

                    iif.type = Convert.ToInt32(tmp[0]);
                    iif.percent = Convert.ToInt32(tmp[1]);

                    rewardTypeProbList.Add(iif);
                }
            }
        }
        string qualityStr;
        binayUtil.readUTFBytes(out qualityStr, 64);
        if (ID != 0 && !string.IsNullOrEmpty(qualityStr))
        {
            qualityProbList = new List<ProbabilityItemInfo>();
            foreach (string it in qualityStr.Split(split_1))
            {
                if (!string.IsNullOrEmpty(it))
                {
                    string[] tmp = it.Split(split_4);
                    ProbabilityItemInfo iif = new ProbabilityItemInfo();

                    iif.type = Convert.ToInt32(tmp[0]);
                    iif.percent = Convert.ToInt32(tmp[1]);

                    qualityProbList.Add(iif);
                }
            }
        }
        binayUtil.readUTFBytes(out bloodPercentStr, 64);
        // Blood values are '|'-separated integers: "50|20" gives 50, then 20.
        if (ID != 0 && !string.IsNullOrEmpty(bloodPercentStr))
        {
            bloodList = new List<int>();
            foreach (string it in bloodPercentStr.Split(split_1))
            {
                if (!string.IsNullOrEmpty(it))
                {

                    int tmp = Convert.ToInt32(it);
                    bloodList.Add(tmp);               

                }
            }
        }
        // The group parsing below reads nothing from binayUtil, so only this read and the two
        // after it affect alignment.
        binayUtil.readUnsignedInt(out specialRewardId);
        if (ID != 0)
        {
            groupNpcList = new List<int>();
            // Collects each distinct first field of the entries, split on both the '|' hero and
            // ';' team separators used by GroupInfo.
            string[] teamStrArray = GroupStr.Split(new char[] { '|', ';' });
            string[] heroStrArray;
            int npcId;
            foreach (string str in teamStrArray)
            {
                // Empty pieces are not skipped here, so every piece must start with a number. For
                // example, "3001,1|3002,2;3001,3" gives groupNpcList 3001, 3002 in first-seen
                // order.
                heroStrArray = str.Split(',');
                npcId = Convert.ToInt32(heroStrArray[0]);
                if (!groupNpcList.Contains(npcId))
                {
                    groupNpcList.Add(npcId);
                }
            }
        }
        int temp2;
        binayUtil.readUnsignedInt(out temp2);
        // isInsert is true only when the stored value is 1.
        isInsert = temp2 == 1;
        binayUtil.readUnsignedInt(out fbMinPower);
    }

    /// <summary>
    /// Each access builds a new AIGroupInfo and stores it in _groupInfo. GroupStr splits on ';'
    /// into monster-camp teams, each team on '|' into heroes, and each hero on ',' into a role id
    /// and an Index. Unknown roles are skipped, but their team is still added, possibly with no
    /// heroes.
    /// </summary>
    public AIGroupInfo GroupInfo
    {
        get
        {
            _groupInfo = new AIGroupInfo();

            AITeamInfo aii;
            foreach (string it1 in GroupStr.Split(split_3))
            {
                aii = new AITeamInfo();
                aii.TeamID = (int)(CampType.monster);
                AIHeroInfo ahi;
                foreach (string it2 in it1.Split(split_1))
                {
                    string[] prop = it2.Split(split_5);
                    int roleId = int.Parse(prop[0]);
                    if (ConfigManager.Instance.npcMap.ContainsKey(roleId))
                    {
                        NpcConf npc = ConfigManager.Instance.npcMap[roleId];
                        ahi = npc.AIHeroInfo;
                        ahi.Index = int.Parse(prop[1]);
                        aii.HeroList.Add(ahi);
                    }
                }
                _groupInfo.TeamList.Add(aii);
            }
            return _groupInfo;
        }
    }

}
#endregion
