/*
 * Holds one target-level record and fills it from a binary reader, taking numeric and fixed-width
 * text fields in a set order. Four of the text fields are parsed into lists: formation pairs,
 * skill triples, image ids and reward pairs, where the text "0" means an empty list.
 */
using System;
using System.Collections.Generic;

public class TargetLevelConf {

	public int Id; //等级
	public string name; //备注
	public int OpenLevel; //开启等级
	public int OpenType;//开启类型
	public int  RoleShow;//展示英雄
	public List<TargetLevelInfo> RoleFormation;//英雄阵容
	public List<TargetLevelSkillInfo> RoleSkill; //英雄技能
	public List<int>  Image; //图片掉落
	public List<ItemInfo> Bouns; // 界面掉落
	public int levelIcon; //图标
	public string formationNmae;//阵容名字
	public string dec; //阵容描述

	public TargetLevelConf() {

	}

	/// <summary>
	/// Each read advances binayUtil, so the order and width arguments here must match the record
	/// layout exactly.
	/// </summary>
	public void Read(byte[] buf, BinayUtil binayUtil)
	{
		string str = string.Empty;

		binayUtil.readUnsignedInt(out Id);
		binayUtil.readUTFBytes(out name, 32);
		binayUtil.readUnsignedInt(out OpenLevel);
		binayUtil.readUnsignedInt(out OpenType);
		binayUtil.readUnsignedInt(out RoleShow);
		binayUtil.readUTFBytes(out str, 256);

	   // All four lists are created before parsing, so they are empty rather than null when a
	   // field is "0".
	   RoleFormation = new List<TargetLevelInfo>(); 
	   RoleSkill = new List<TargetLevelSkillInfo>();
       Image = new List<int> ();
        Bouns = new List<ItemInfo>();
		if (str != "0") {

			// Formation text is groups split by '|' with id:pos pairs inside, stepping by two;
			// "101:1|102:2" yields two entries, so each group needs an even number of parts.
			string[] roleInfoValues = str.Split('|');
			foreach(string roleValueStr in roleInfoValues)
		    {
			    string[] roleValueStrList = roleValueStr.Split(':');
			    for (int i =0; i < roleValueStrList.Length;i=i+2)
			    {
                    TargetLevelInfo roleInfo= new  TargetLevelInfo();
                    roleInfo.roleId = int.Parse(roleValueStrList[i]);

                    roleInfo.pos = int.Parse(roleValueStrList[i + 1]);
                    RoleFormation.Add(roleInfo);
			    }
           }
		}


		    binayUtil.readUTFBytes(out str, 256);

		if (str != "0") {

			string[] roleSkillValues = str.Split('|');
			
			
		    foreach(string roleSkillValueStr in roleSkillValues)
		     {
		       string[]  roleSkillValueStrs = roleSkillValueStr.Split(':');
		    	// Skills come in type:skillId:openLevel triples, so each group needs a multiple of
		    	// three parts.
		    	for (int i =0; i<roleSkillValueStrs.Length; i=i+3)
				{
			    TargetLevelSkillInfo roleSkill = new TargetLevelSkillInfo();
		     	roleSkill.type = int.Parse(roleSkillValueStrs[i]);
				roleSkill.skillId = int.Parse(roleSkillValueStrs[i+1]);
			    roleSkill.openLevel = int.Parse(roleSkillValueStrs[i+2]);
			    RoleSkill.Add(roleSkill);
				}
		     }

		}
			binayUtil.readUTFBytes(out str, 256);

		if (str != "0") {

			// Image ids are comma separated, for example "3,7" gives two ids.
			string[] ImageValues = str.Split(',');
			foreach (string ImageStr in ImageValues) {
				Image.Add (int.Parse (ImageStr));
			}

		}
	    binayUtil.readUTFBytes(out str, 256);
		
		if (str != "0") {
			// Rewards form one flat id:count list with no '|' groups; "5:10:6:1" gives two items.
			string[] BounsValues = str.Split(':');
			for (int i=0; i<BounsValues.Length;i=i+2) {
				ItemInfo itemInfo = new ItemInfo();
				itemInfo.ID=int.Parse(BounsValues[i]);
				itemInfo.Count = int.Parse(BounsValues[i+1]);
				Bouns.Add(itemInfo);
			}
		}
		// Read only after all four list fields have been consumed.
		binayUtil.readUnsignedInt(out levelIcon);
        binayUtil.readUTFBytes(out formationNmae, 256);
        binayUtil.readUTFBytes(out dec, 256);
	    }
    }
