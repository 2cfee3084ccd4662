/*
 * Interprets a reinforcement level from 1 to MAX (25) as five tiers of five steps and builds a
 * coloured skill name for it. GetQualityType and GetQualityLevel split the level, GetQualityName
 * looks up the skill id and name through ConfigManager tables, and the text and outline colours
 * come from QualityColor.
 */
using ProtoMsg;
using System;
using UnityEngine;

public class ReinforcementQuality {
    /// <summary>
    /// 强化上限
    /// </summary>
    public const int MAX = 25;

    /// <summary>
    /// 获得强化品质
    /// </summary>
	public static int GetQualityType(int quality)
    {
        // Level 0, negatives and anything above 25 fall through to tier 0.
        if (quality >= 1 && quality <= 5)
        {
            return 1;
        }
        else if (quality >= 6 && quality <= 10)
        {
            return 2;
        }
        else if (quality >= 11 && quality <= 15)
        {
            return 3;
        }
        else if (quality >= 16 && quality <= 20)
        {
            return 4;
        }
        else if (quality >= 21 && quality <= ReinforcementQuality.MAX)
        {
            return 5;
        }
        return 0;
    }
    
    /// <summary>
    /// Offset inside a tier, 0 to 4; level 12 gives 1 and out-of-range levels give 0.
    /// </summary>
    public static int GetQualityLevel(int quality)
    {
        if (quality >= 1 && quality <= 5)
        {
            return quality - 1;
        }
        else if (quality >= 6 && quality <= 10)
        {
            return quality - 6;
        }
        else if (quality >= 11 && quality <= 15)
        {
            return quality - 11;
        }
        else if (quality >= 16 && quality <= 20)
        {
            return quality - 16;
        }
        else if (quality >= 21 && quality <= ReinforcementQuality.MAX)
        {
            return quality - 21;
        }
        return 0;
    }

    /// <summary>
    /// Grows quadratically and rounds up: level 3 gives ceil(1.8 + 9) = 11.
    /// </summary>
    public static int GetAttributeValue(int quality)
    {
        return (int)Math.Ceiling(0.2f * (quality * quality) + 3 * quality);
    }
    
    /// <summary>
    /// For qualv 12 the tier is 3 and the step 1, so the skill name gets "+1" and the purple tag;
    /// the skill id comes from the reinforcement entry for info.skillid at that level.
    /// </summary>
    public static string GetQualityName(stCompSkillMsg info)
    {
        int level = GetQualityLevel((int)info.qualv);
        if (level == 0)
        {
            int skillID = ConfigManager.Instance.reinforcementConfMap[(int)info.skillid].GetSkillID((int)info.qualv);
            return QualityColor.GetColorText(ConfigManager.Instance.skillMap[skillID].Name, GetQualityType((int)info.qualv));    
        }
        int skillID1 = ConfigManager.Instance.reinforcementConfMap[(int)info.skillid].GetSkillID((int)info.qualv);
        return QualityColor.GetColorText(ConfigManager.Instance.skillMap[skillID1].Name + "+" + level, GetQualityType((int)info.qualv));
    }

    /// <summary>
    /// Passes the tier straight on; GetOutlineColor subtracts one, so tier 1 uses the first outline
    /// row and tier 0 gives black.
    /// </summary>
    public static Color GetQualityOutline( stCompSkillMsg info) 
    {
        return QualityColor.GetOutlineColor(GetQualityType((int)info.qualv));
    }
}
