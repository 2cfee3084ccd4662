/*
 * Decodes one hero record from binayUtil in a fixed order: ids, star and quality, seven growth
 * rates stored as text, a mingke map, prices, a skill table, flags, sign lists and extra
 * attributes. The growth rates, mingke map and skill table are parsed only for a nonzero id. The
 * sign lists and the extra attribute list are parsed for every row. GetSkillList and
 * GetSkillListOfArray look skills up by the same "id-star" key that Read builds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

//武将信息
public class HeroConf
{
	public int id;
    public string name;

    public int baseStar;           //初始星级——初始武将星级
    public int baseQuality;        //初始品质——初始武将品阶

    public float growth;           //成长率
    public float qualityAdd;       //随品阶增加的攻击
    public float bloodGrowth;      //血量成长率
    public float atkGrowth;        //物攻成长率
    public float defGrowth;        //物防成长率
    public float magicAtkGrowth;   //技攻成长率
    public float magicDefGrowth;   //技防成长率

    public Dictionary<int, int> MingkeDict;

    public int chipId;    // 武将碎片ID
    public int actionResId;

	public string intro;

    public int silver;             //售价1——银币
    public int gold;               //售价2——金币
	
	public int sex;				   //性别（1为男 2为女性）
	public bool isOpen;			   //是否开放
    public int showQuality;        //图鉴展示品阶
    public int introductionSound;    //武将介绍配音 1~21
	
    private Dictionary<string,List<int>> skillIdDic;
    public int type;               //武将类型
    public List<int> signList = new List<int>();   //武将签章类型列表
    public int godLike;            //是否是神武将-1/0 是否是神品则能上武将榜
    public List<int> searchSignList;                //抽奖出来的武将签章类型列表
    public List<SingleExAttribute> exAttributeList;  //附加属性列表
    public HeroConf () { }

    public void Read(byte[] buf, BinayUtil binayUtil)
	{
		binayUtil.readUnsignedInt( out id );
        binayUtil.readUTFBytes(out name, 32);
        binayUtil.readUnsignedInt(out baseStar);        // 初始星级 
        binayUtil.readUnsignedInt(out baseQuality);     // 初始品质

        string tempformat = string.Empty;
        binayUtil.readUTFBytes(out tempformat, 32);
        // Parsing uses InvariantCulture, so "1.25" reads with '.' as the decimal point whatever
        // the device locale. With id 0 the rate stays 0, and a malformed string throws
        // FormatException.
        if (id != 0)
        {
            growth =(float) Convert.ToDouble(tempformat, CultureInfo.InvariantCulture);
        }
        binayUtil.readUTFBytes(out tempformat, 32);
        if (id != 0)
        {
            qualityAdd = (float)Convert.ToDouble(tempformat, CultureInfo.InvariantCulture);
        }


        // 血量成长率
		binayUtil.readUTFBytes( out tempformat, 32 );
        if (id != 0)
        {
            bloodGrowth = (float)Convert.ToDouble(tempformat, CultureInfo.InvariantCulture);
        }

        binayUtil.readUTFBytes(out tempformat, 32);
        if (id != 0)
        {
            atkGrowth =(float) Convert.ToDouble(tempformat, CultureInfo.InvariantCulture);
        }

        binayUtil.readUTFBytes(out tempformat, 32);
        if (id != 0)
        {
            defGrowth = (float)Convert.ToDouble(tempformat, CultureInfo.InvariantCulture);
        }

        binayUtil.readUTFBytes(out tempformat, 32);
        if (id != 0)
        {
            magicAtkGrowth = (float)Convert.ToDouble(tempformat, CultureInfo.InvariantCulture);
        }

        binayUtil.readUTFBytes(out tempformat, 32);
        if (id != 0)
        {
            magicDefGrowth =(float) Convert.ToDouble(tempformat, CultureInfo.InvariantCulture);
        }


        MingkeDict = new Dictionary<int, int>();
        string mingKeStr;
        binayUtil.readUTFBytes(out mingKeStr, 48);
        if (id != 0)
        {
            // Empty entries from stray separators are skipped. Each remaining entry must split on
            // SPLIT_1 into a key and a value, and a repeated key throws ArgumentException.
            foreach (string it in mingKeStr.Split(Split.SPLIT_3))
            {
                if (it == string.Empty)
                {
                    continue;
                }
                MingkeDict.Add(Convert.ToInt32(it.Split(Split.SPLIT_1)[0]), Convert.ToInt32(it.Split(Split.SPLIT_1)[1]));
            }
        }

        binayUtil.readUnsignedInt(out chipId);         // 碎片ID
        binayUtil.readUnsignedInt(out actionResId);

        binayUtil.readUTFBytes(out intro, 180);      // 武将简介

        binayUtil.readUnsignedInt(out silver);     // 银币售出价
        binayUtil.readUnsignedInt(out gold);       // 金币售出价
		
		string skillIdStr;
		binayUtil.readUTFBytes( out skillIdStr, 256 );
		if( id != 0 )
		{
			// skillIdDic is created only here, so it exists only for rows with a nonzero id.
			skillIdDic = new Dictionary<string, List<int>>();
			//1-5-1|2-5-2|3-5-3;5-5-5;9-5-9|10-5-10|11-5-11;13-5-13;15-5-15 
			string[] skillTypeArray = skillIdStr.Split( Split.SPLIT_3 );
			string[] skillDetailsArray;
			List<int> tempSkillList;
			foreach( string str in skillTypeArray )
			{
				if( str == string.Empty )
				{
					continue;
				}
				// The key is id, "-", then the first part. For example, id 1001 with first part
				// "3" gives "1001-3", which GetSkillList(1001, 3) finds. The second part, split on
				// SPLIT_1, gives the skill ids.
				skillDetailsArray = str.Split( Split.SPLIT_4 );
				tempSkillList = new List<int>();
				string[] tempArray = skillDetailsArray[ 1 ].Split( Split.SPLIT_1 );
				foreach( string str1 in tempArray )
				{
					tempSkillList.Add( Convert.ToInt32( str1 ) );
				}
				skillIdDic.Add( id + "-" +skillDetailsArray[ 0 ], tempSkillList );
			}
		}
		
		binayUtil.readUnsignedInt( out sex );
		int temp;
		binayUtil.readUnsignedInt( out temp );
		// isOpen is true only when the stored value is 1.
		isOpen = temp == 1;
        binayUtil.readUnsignedInt(out showQuality);

        binayUtil.readUnsignedInt(out introductionSound);
        binayUtil.readUnsignedInt(out type);

        string signStr;
        binayUtil.readUTFBytes(out signStr, 32);
		// signList is created with the object, so each Read appends to it rather than replacing
		// it.
		if( !string.IsNullOrEmpty(signStr) )
		{
			string[] strArray = signStr.Split(Split.SPLIT_5);
			foreach(string str in strArray)
			{
				if( !string.IsNullOrEmpty(str) )
				{
					int sign = 0;
					GeneralUtils.TryParseInt(str,out sign);
					signList.Add(sign);
				}
			}
		}
        binayUtil.readUnsignedInt(out godLike);
		
        searchSignList = new List<int>();
		//搜索签章
		binayUtil.readUTFBytes(out signStr, 12);
		// short.Parse throws OverflowException for values outside -32768..32767, even though the
		// list stores ints.
		if( signStr != string.Empty )
		{
			//签章
			string[] strArray = signStr.Split( Split.SPLIT_5 );
			foreach( string str in strArray )
			{
				if( str != string.Empty )
				{
					searchSignList.Add( short.Parse(  str ) );
				}
			}
		}
		
		exAttributeList = new List<SingleExAttribute>();
		string exAttributeStr = string.Empty;
		binayUtil.readUTFBytes( out exAttributeStr, 60 );
		// Only entries with at least two SPLIT_4 parts are kept, as a type and a value. An empty
		// string splits into one empty piece, so it adds nothing.
		string[] exAttributeArray = exAttributeStr.Split( Split.SPLIT_5 );
		string[] tempDetailsArray;
		for( int i = 0; i < exAttributeArray.Length; i++ )
		{
			SingleExAttribute tmpSEA = new SingleExAttribute();
			
			string strValue = exAttributeArray[ i ];
			tempDetailsArray = strValue.Split( Split.SPLIT_4 );
			if( tempDetailsArray.Length > 1 )
			{
				strValue = tempDetailsArray[ 1 ];
				int exValue;
				GeneralUtils.TryParseInt(strValue,out exValue);
				strValue = tempDetailsArray[ 0 ];
				int exType;
				GeneralUtils.TryParseInt(strValue,out exType);
				tmpSEA.type = (SingleExAttributeType)exType;
				tmpSEA.exAttribute = exValue;
				exAttributeList.Add( tmpSEA );
			}
		}
	}
	
	// 根据武将ID，武将星级，获取武将技能列表，ID为空对象为0
	public List<int> GetSkillList( int heroId, int star )
	{
		// The key uses the heroId argument rather than this.id, and a missing key makes the
		// indexer throw KeyNotFoundException. The stored list itself is returned, not a copy.
		return this.skillIdDic[heroId + "-" + star];
	}
	
	public object[] GetSkillListOfArray( int heroId ,int star)
	{
		List<int> skillList = this.skillIdDic[heroId+ "-"+ star];
		// Each skill id is boxed into an object array of the same length and order.
		object[] objectArray = new object[skillList.Count];
		for(int i = 0;i < skillList.Count;i++)
		{
			objectArray[i] = skillList[i];
		}
		return objectArray;
    }
}

#region 属性加成
/// <summary>
/// Pairs one extra attribute type with its value, taken from an exAttribute entry.
/// </summary>
public struct SingleExAttribute
{
	public SingleExAttributeType type;
	public int exAttribute;
}
#endregion
