/*
 * Reads one notice entry and splits its packed text fields into lists. Subtitles are split on '|'.
 * Content is split on '|' into sections keyed 0, 1, 2 and so on, and each section is split on '#'
 * into lines. Image ids are split on Split.SPLIT_3 and parsed as ints.
 */
using System.Collections.Generic;

public class ActiveSysMsgConf
{
	public int id;
	public string name;//名称
	public string title;//标题
	public List<string> littleTitle;//小标题
	public Dictionary<int, List<string>> content;//内容
	public int type;//新闻类型
	public List<int> resIdList;//图片资源ID

	public void Read (byte[] bytes, BinayUtil binayUtil)
	{
		binayUtil.readUnsignedInt (out id);
		binayUtil.readUTFBytes (out name, 20);
		binayUtil.readUTFBytes (out title, 100);
		string littleTitleStr;
		binayUtil.readUTFBytes (out littleTitleStr, 100);
		string[] littleTitleParts = littleTitleStr.Split ('|');
		littleTitle = new List<string>();
		foreach(var item in littleTitleParts)
		{
			littleTitle.Add(item);
		}
		string contentStr;
		binayUtil.readUTFBytes (out contentStr, 2400);
		string[] sections = contentStr.Split ('|');
		content = new Dictionary<int, List<string>>();
		int index = 0;
		
		
		// Example: "a#b|c" gives {0: [a, b], 1: [c]}. An empty string still yields one section
		// holding one empty line.
		foreach(var item in sections)
		{
			string[] contentArry = item.Split('#');
			
			List<string> tempList = new List<string>();
			foreach(var content in contentArry)
			{
				tempList.Add(content);
			}
			
			content.Add(index, tempList);
			index ++;
			
		}
		
		
		
		
		binayUtil.readUnsignedInt (out type);
		resIdList = new List<int> ();
		string resIdStr;
		binayUtil.readUTFBytes (out resIdStr, 15);
		// An empty id string leaves resIdList empty. Any non-numeric part makes int.Parse throw.
		if(resIdStr != string.Empty)
		{
			string[] resList = resIdStr.Split(Split.SPLIT_3);
			foreach(var item in resList)
			{
				resIdList.Add(int.Parse(item));
			}
		}
		
		
		
	}
}




/// <summary>
/// Integer constants 1 to 4 naming notice kinds.
/// </summary>
class ActiveSysType
{
	public const int COMMON = 1;
	public const int NEW_NOTIFY = 2;
	public const int MAINTENANCE_NOTIFY = 3;
	public const int PICTURE_NOTIFY = 4;
}
