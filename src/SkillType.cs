/*
 * Skill type codes and helpers that look a skill id up in ConfigManager's skillMap, read its Type,
 * map it to a localized label and wrap that label in a colored markup tag. GetColorText calls both
 * GetSkillTypeDes and GetSkillType, so it looks the id up twice.
 */
using System;

public class SkillType
{
	public const int UNKNOWN_SKILL = 0;

	public const int NORMAL = 1;

	public const int UNIQUE = 2;

	public const int PURSUE = 3;

	public const int PASSIVE = 4;

	public const int ASSISTANT_SKILL = 5;

	public const int NORMAL_PREV = 6;

	// Types past 1–6: the combined entry (合体, a skill row of Type 7 whose skillProc row names its
	// heroes) and its hidden combined hero, and the arena and single-target checks.
	public const int HETI_OUT = 7;

	public const int PURSUE_GANK = 8;

	public const int NIGIHAYAKI = 9;

	public const int COMBINED_FORCE = 10;

	public const int SKILL_HURT = 11;

	public const int SkillColiseum = 12;

	public const int SkillSingle = 13;

	public const int SkillSingleRenxing = 14;

	/// <summary>
	/// Rows are RGB components indexed by skill type 0–6; GetColorText falls back to white for any
	/// type outside that.
	/// </summary>
	private static int[,] textColorList = new int[,]
	{
		{
			255,
			255,
			255
		},
		{
			254,
			174,
			27
		},
		{
			229,
			0,
			15
		},
		{
			255,
			255,
			255
		},
		{
			255,
			255,
			255
		},
		{
			255,
			255,
			255
		},
		{
			255,
			255,
			255
		}
	};

	public static int GetSkillType(int skillID)
	{
		SkillConf skillConf = SingletonInstance<ConfigManager>.Instance.skillMap[skillID];
		// A null entry yields 0, the UNKNOWN_SKILL code.
		if (skillConf != null)
		{
			return skillConf.Type;
		}
		return 0;
	}

	public static string GetSkillTypeDes(int skillID)
	{
		SkillConf skillConf = SingletonInstance<ConfigManager>.Instance.skillMap[skillID];
		if (skillConf != null)
		{
			// Types 3, 4 and 6 share one label; 0 and every type from 7 up get an empty string.
			if (skillConf.Type == 1)
			{
				return LanguageXml.GetLanguage("普攻");
			}
			if (skillConf.Type == 2)
			{
				return LanguageXml.GetLanguage("必杀");
			}
			if (skillConf.Type == 3)
			{
				return LanguageXml.GetLanguage("被动");
			}
			if (skillConf.Type == 4)
			{
				return LanguageXml.GetLanguage("被动");
			}
			if (skillConf.Type == 5)
			{
				return LanguageXml.GetLanguage("绝杀");
			}
			if (skillConf.Type == 6)
			{
				return LanguageXml.GetLanguage("被动");
			}
			return string.Empty;
		}
		return string.Empty;
	}

	public static string GetColorText(int skillId)
	{
		// The label sits between localized opening and closing brackets, so an empty type
		// description still leaves the brackets.
		string label = LanguageXml.GetLanguage("（") + SkillType.GetSkillTypeDes(skillId) + LanguageXml.GetLanguage("）");
		int skillType = SkillType.GetSkillType(skillId);
		// Types 0–6 index a row; each component becomes two hex digits, for example 15 converts to
		// "f" and is padded to "0f", giving the form [rrggbb]label[-].
		if (skillType >= 0 && skillType < SkillType.textColorList.GetLength(0))
		{
			string hexColor = string.Empty;
			for (int i = 0; i < 3; i++)
			{
				string hexPair = Convert.ToString(SkillType.textColorList[skillType, i], 16);
				while (hexPair.Length < 2)
				{
					hexPair = "0" + hexPair;
				}
				hexColor += hexPair;
			}
			return string.Concat(new string[]
			{
				"[",
				hexColor,
				"]",
				label,
				"[-]"
			});
		}
		// Reached for types 7 and above or negatives, which fall back to white.
		return "[ffffff]" + label + "[-]";
	}
}
