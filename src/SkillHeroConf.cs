/*
 * Reads one row that links a skill ID to two integer lists: hero IDs and affected state types.
 * Each list comes from a 32-byte text field split on Split.SPLIT_2. Both are parsed for every row,
 * including ID 0.
 */
using System;
using System.Collections.Generic;

//技能影响武将配置表
public class SkillHeroConf
{
    public int skillId;// 技能ID
    public List<int> heroIdList; // 武将ID列表
    public List<int> resultStateList; // 影响的状态类型

    public SkillHeroConf()
    {
    }

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out skillId);
        string idString;
        binayUtil.readUTFBytes(out idString, 32);
        heroIdList = new List<int>();

        string[] idList = idString.Split(Split.SPLIT_2);
        foreach (string id in idList)
        {
            // Skipping empty pieces lets an empty field or a trailing separator give an empty list
            // instead of an int.Parse failure.
            if (id != string.Empty)
            {
                heroIdList.Add(int.Parse(id));
            }
        }

        {
            string resultString;
            binayUtil.readUTFBytes(out resultString, 32);

            resultStateList = new List<int>();
            
            string[] resultList = resultString.Split(Split.SPLIT_2);
            foreach (string id in resultList)
            {
                if (id != string.Empty)
                {
                    resultStateList.Add(int.Parse(id));
                }
            }
        }
    }
}
