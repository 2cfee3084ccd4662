/// <summary>
/// Integer ids for buff and debuff effects plus static tests on them. Every DEBUFF_ name sits in
/// the 2000s and none in the 1000s; in the attribute groups the hundreds digit picks the base (1),
/// ADD (2) or OWN_ADD (3) form and the last two digits pick the stat, so ATK, ATK_ADD and
/// DEBUFF_ATK_OWN_ADD are 1102, 1202 and 2302. The predicates test either inclusive ranges, exact
/// id sets or just the sign of a parameter, and GetDes maps a few ids to localized text.
/// </summary>
public class SkillBuff
{
	public const int WU_DI = 1001;

	public const int SHANG_HAI_XI_SHOU = 1002;

	public const int MIAN_YI_PU_GONG = 1003;

	public const int MIAN_YI_BI_SHA = 1004;

	public const int MIAN_YI_ZHUI_JI = 1005;

	public const int MIAN_YI_ZHUANG_TAI = 1006;

	public const int CHAO_FENG = 1007;

	public const int MIAN_YI_CHAO_FENG = 1008;

	public const int FAN_TAN_ZHUANG_TAI = 1009;

	public const int TIAN_JIA_ZHUANG_TAI = 1010;

	public const int CAN_NOT_KILL_ENEMY = 1012;

	public const int CURE_PLUS = 1101;

	public const int ATK = 1102;

	public const int MAGIC_ATK = 1103;

	public const int DEF = 1104;

	public const int MAGIC_DEF = 1105;

	public const int SPEED = 1106;

	public const int DAMAGE = 1107;

	public const int DAMAGE_REDUCE = 1108;

	public const int VAMPIRE = 1109;

	public const int CRITICAL = 1110;

	public const int CRITICAL_REDUCE = 1111;

	public const int CRITICALADD = 1112;

	public const int MULTIPLE = 1113;

	public const int CURE_PLUS_ADD = 1201;

	public const int ATK_ADD = 1202;

	public const int MAGIC_ATK_ADD = 1203;

	public const int DEF_ADD = 1204;

	public const int MAGIC_DEF_ADD = 1205;

	public const int SPEED_ADD = 1206;

	public const int DAMAGE_ADD = 1207;

	public const int DAMAGE_REDUCE_ADD = 1208;

	public const int VAMPIRE_ADD = 1209;

	public const int CRITICAL_ADD = 1210;

	public const int CRITICAL_REDUCE_ADD = 1211;

	public const int CRITICALADD_ADD = 1212;

	public const int MULTIPLE_ADD = 1213;

	public const int CURE_PLUS_OWN_ADD = 1301;

	public const int ATK_OWN_ADD = 1302;

	public const int MAGIC_ATK_OWN_ADD = 1303;

	public const int DEF_OWN_ADD = 1304;

	public const int MAGIC_DEF_OWN_ADD = 1305;

	public const int SPEED_OWN_ADD = 1306;

	public const int DAMAGE_OWN_ADD = 1307;

	public const int DAMAGE_REDUCE_OWN_ADD = 1308;

	public const int VAMPIRE_OWN_ADD = 1309;

	public const int CRITICAL_OWN_ADD = 1310;

	public const int CRITICAL_REDUCE_OWN_ADD = 1311;

	public const int CRITICALADD_OWN_ADD = 1312;

	public const int MULTIPLE_OWN_ADD = 1313;

	/// <summary>
	/// The 1500s and 2500s groups use the last digit instead: 1 for the base id, 2 for ADD and 3
	/// for OWN_ADD.
	/// </summary>
	public const int CHI_XU_ZHI_LIAO = 1501;

	public const int CHI_XU_ZHI_LIAO_ADD = 1502;

	public const int CHI_XU_ZHI_LIAO_OWN_ADD = 1503;

	public const int XUAN_YUN = 2001;

	public const int DING_SHEN = 2002;

	public const int JIN_MO = 2003;

	public const int MA_BI = 2004;

	public const int DEBUFF_CURE_PLUS = 2101;

	public const int DEBUFF_ATK = 2102;

	public const int DEBUFF_MAGIC_ATK = 2103;

	public const int DEBUFF_DEF = 2104;

	public const int DEBUFF_MAGIC_DEF = 2105;

	public const int DEBUFF_SPEED = 2106;

	public const int DEBUFF_DAMAGE = 2107;

	public const int DEBUFF_DAMAGE_REDUCE = 2108;

	public const int DEBUFF_VAMPIRE = 2109;

	public const int DEBUFF_CRITICAL = 2110;

	public const int DEBUFF_CRITICAL_REDUCE = 2111;

	public const int DEBUFF_CRITICALADD = 2112;

	public const int DEBUFF_MULTIPLE = 2113;

	public const int DEBUFF_CURE_PLUS_ADD = 2201;

	public const int DEBUFF_ATK_ADD = 2202;

	public const int DEBUFF_MAGIC_ATK_ADD = 2203;

	public const int DEBUFF_DEF_ADD = 2204;

	public const int DEBUFF_MAGIC_DEF_ADD = 2205;

	public const int DEBUFF_SPEED_ADD = 2206;

	public const int DEBUFF_DAMAGE_ADD = 2207;

	public const int DEBUFF_DAMAGE_REDUCE_ADD = 2208;

	public const int DEBUFF_VAMPIRE_ADD = 2209;

	public const int DEBUFF_CRITICAL_ADD = 2210;

	public const int DEBUFF_CRITICAL_REDUCE_ADD = 2211;

	public const int DEBUFF_CRITICALADD_ADD = 2212;

	public const int DEBUFF_MULTIPLE_ADD = 2213;

	public const int DEBUFF_CURE_PLUS_OWN_ADD = 2301;

	public const int DEBUFF_ATK_OWN_ADD = 2302;

	public const int DEBUFF_MAGIC_ATK_OWN_ADD = 2303;

	public const int DEBUFF_DEF_OWN_ADD = 2304;

	public const int DEBUFF_MAGIC_DEF_OWN_ADD = 2305;

	public const int DEBUFF_SPEED_OWN_ADD = 2306;

	public const int DEBUFF_DAMAGE_OWN_ADD = 2307;

	public const int DEBUFF_DAMAGE_REDUCE_OWN_ADD = 2308;

	public const int DEBUFF_VAMPIRE_OWN_ADD = 2309;

	public const int DEBUFF_CRITICAL_OWN_ADD = 2310;

	public const int DEBUFF_CRITICAL_REDUCE_OWN_ADD = 2311;

	public const int DEBUFF_CRITICALADD_OWN_ADD = 2312;

	public const int DEBUFF_MULTIPLE_OWN_ADD = 2313;

	public const int ZHONG_DU = 2501;

	public const int ZHONG_DU_ADD = 2502;

	public const int ZHONG_DU_OWN_ADD = 2503;

	/// <summary>
	/// Takes a debuff flag, not a buff id: zero or any negative value counts as a buff, so exactly
	/// one of IsBuff and IsDeBuff is true for any int.
	/// </summary>
	public static bool IsBuff(int isDebuff)
	{
		return isDebuff < 1;
	}

	public static bool IsDeBuff(int isDebuff)
	{
		return isDebuff > 0;
	}

	/// <summary>
	/// This and the next two tests take a parameter value, not an id, and return true just when it
	/// is positive; 0 and negatives give false.
	/// </summary>
	public static bool IsRoundBuff(int buffParam)
	{
		return buffParam > 0;
	}

	public static bool IsMianYiZhuangtaiBuff(int buffParam)
	{
		return buffParam > 0;
	}

	public static bool IsFantanZhuangtaiBuff(int buffParam)
	{
		return buffParam > 0;
	}

	/// <summary>
	/// Inclusive range 1101–1313, so any int inside passes, including values with no constant such
	/// as 1150, plus 1002 as the one id outside the range.
	/// </summary>
	public static bool IsAttributeBuff(int buffID)
	{
		return (buffID >= 1101 && buffID <= 1313) || buffID == 1002;
	}

	/// <summary>
	/// Same inclusive check for 2101–2313; it adds no single id, so 2001–2004 and the 2500s give
	/// false.
	/// </summary>
	public static bool IsAttributeDeBuff(int buffID)
	{
		return buffID >= 2101 && buffID <= 2313;
	}

	/// <summary>
	/// Matches the six ids ending in 02 across the base, ADD and OWN_ADD groups of both buffs and
	/// debuffs; for example 2202 gives true, 1402 gives false.
	/// </summary>
	public static bool IsAtkBuff(int buffID)
	{
		return buffID == 1102 || buffID == 1202 || buffID == 1302 || buffID == 2102 || buffID == 2202 || buffID == 2302;
	}

	/// <summary>
	/// Same six-id pattern with suffix 03; the def, magic def and speed tests below use 04, 05 and
	/// 06.
	/// </summary>
	public static bool IsMagicAtkBuff(int buffID)
	{
		return buffID == 1103 || buffID == 1203 || buffID == 1303 || buffID == 2103 || buffID == 2203 || buffID == 2303;
	}

	public static bool IsDefBuff(int buffID)
	{
		return buffID == 1104 || buffID == 1204 || buffID == 1304 || buffID == 2104 || buffID == 2204 || buffID == 2304;
	}

	public static bool IsMagicDefBuff(int buffID)
	{
		return buffID == 1105 || buffID == 1205 || buffID == 1305 || buffID == 2105 || buffID == 2205 || buffID == 2305;
	}

	public static bool IsSpeedBuff(int buffID)
	{
		return buffID == 1106 || buffID == 1206 || buffID == 1306 || buffID == 2106 || buffID == 2206 || buffID == 2306;
	}

	/// <summary>
	/// True only for 1002, the one id IsAttributeBuff accepts outside its range.
	/// </summary>
	public static bool IsShangHaiXiShou(int buffID)
	{
		return buffID == 1002;
	}

	/// <summary>
	/// Localized text for 2001 to 2004, one shared text for all three ids 2501–2503, and an empty
	/// string for every other id, including all attribute ids.
	/// </summary>
	public static string GetDes(int type)
	{
		switch (type)
		{
		case 2001:
			return LanguageXml.GetLanguage("眩晕");
		case 2002:
			return LanguageXml.GetLanguage("定身");
		case 2003:
			return LanguageXml.GetLanguage("禁魔");
		case 2004:
			return LanguageXml.GetLanguage("麻痹");
		case 2501:
		case 2502:
		case 2503:
			return LanguageXml.GetLanguage("中毒");
		}
		return string.Empty;
	}
}
