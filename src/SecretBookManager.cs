/// <summary>
/// Provides display helpers for secret-book attributes: a shared instance created on first access,
/// a lookup from listed attribute values to localized labels, and a routine that colors text by
/// where a number falls among configured ranges.
/// </summary>
public class SecretBookManager
{
	#region 实例
	private static SecretBookManager instance;
	public SecretBookManager() {}
	public static SecretBookManager Instance
	{
		get
		{
			if(instance == null)
				instance = new SecretBookManager();
			
			return instance;
		}
	}
	#endregion
	
	public static string GetAttributeName(SecretBookAttribute secretBookAttribute)
	{
		switch(secretBookAttribute)
		{
		case SecretBookAttribute.ATTR_NONE:
			return LanguageXml.GetLanguage("无");
		
		case SecretBookAttribute.ATTR_PHYSIC_DMG:
			return LanguageXml.GetLanguage("外攻");
		
		case SecretBookAttribute.ATTR_MAGIC_DMG:
			return LanguageXml.GetLanguage("内攻");
		
		case SecretBookAttribute.ATTR_PHYSIC_DEF:
			return LanguageXml.GetLanguage("外防");
		
		case SecretBookAttribute.ATTR_MAGIC_DEF:
			return LanguageXml.GetLanguage("内防");
		
		case SecretBookAttribute.ATTR_HP:
			return LanguageXml.GetLanguage("生命");
		
		case SecretBookAttribute.ATTR_ATK_SPEED:
			return LanguageXml.GetLanguage("攻速");
		
		case SecretBookAttribute.ATTR_CHASE:
			return LanguageXml.GetLanguage("追击");
		
		case SecretBookAttribute.ATTR_CRIT:
			return LanguageXml.GetLanguage("暴击");
		
		case SecretBookAttribute.ATTR_CRIT_ADD:
			return LanguageXml.GetLanguage("暴伤");
		
		case SecretBookAttribute.ATTR_CAPTIVE:
			return LanguageXml.GetLanguage("控制");
		
		case SecretBookAttribute.ATTR_SHOT:
			return LanguageXml.GetLanguage("命中");
		
		case SecretBookAttribute.ATTR_DODGE:
			return LanguageXml.GetLanguage("闪避");
		
		// Any attribute not listed above gets an empty label rather than an exception.
		default:
			return string.Empty;
		}
	}
	
	public static string GetAttributeColor(SecretBookAttribute secretBookAttribute, int attriNum, string txt)
	{
		// The dictionary indexer throws if the attribute has no entry, so the null check below
		// only covers a stored null.
		SecretBookColorConf secretBookColorConf = SingletonInstance<ConfigManager>.Instance.secretBookColorConfDict[secretBookAttribute];
		if(secretBookColorConf != null)
		{
			foreach(int key in secretBookColorConf.SecretBookAttriColor.Keys)
			{
				// Both bounds are inclusive, so with a range of [10, 20] both 10 and 20 match; the
				// first matching key in enumeration order wins.
				if(attriNum >= secretBookColorConf.SecretBookAttriColor[key][0] && attriNum <= secretBookColorConf.SecretBookAttriColor[key][1])
				{
					return QualityColor.GetColorText(txt, key);
				}
			}
		}
		
		// Falls back to uncolored text when no range contains the number.
		return txt;
	}
	
}
