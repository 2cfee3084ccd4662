/*
 * Holds one activity row read from a binary config record and turns its open-time text into
 * parallel lists of start and end offsets. Read pulls each field through BinayUtil in a fixed
 * order. For rows with a positive act_id, it then splits open_time into ranges and converts both
 * ends with time2Second.
 */
using System.Collections.Generic;

public class ActiveConf
{
	public int act_id;//活动ID
	public string name;//活动名称
	public int funOpen;//功能开启
	public int icon;//图标资源
	public int act_type;//活动类型
	public string constraint;// 限制条件
	public string constraintDesc;// 限制条件描述
	public string open_way;//位置
	public string open_time;// 开启时间描述，用|分割
	public string timedesc;// 时间描述，显示用
	public int num;// 每日次数
	public string rewards;//其他奖励
	public string rewardIntr;//奖励介绍
	public int activeness;//获得活跃度
	public string introduce;//活动介绍
	
	/// <summary>
	/// Entry k here pairs with entry k of endTimeList. Both lists are created with the object, so a
	/// second Read call appends to them instead of replacing them.
	/// </summary>
	public List<int> openTimeList = new List<int>();
	public List<int> endTimeList = new List<int>();
	
	

	public void Read (byte[] bytes, BinayUtil binayUtil)
	{
		
		binayUtil.readUnsignedInt (out act_id);
		binayUtil.readUTFBytes (out name, 32);
		binayUtil.readUnsignedInt (out funOpen);
		binayUtil.readUnsignedInt (out icon);
		binayUtil.readUnsignedInt (out act_type);
		binayUtil.readUTFBytes (out constraint, 32);
		binayUtil.readUTFBytes (out constraintDesc, 64);
		binayUtil.readUTFBytes (out open_way, 32);
		binayUtil.readUTFBytes (out open_time, 120);
		binayUtil.readUTFBytes (out timedesc, 64);
		binayUtil.readUnsignedInt (out num);
		binayUtil.readUTFBytes (out rewards, 48);
		binayUtil.readUTFBytes (out rewardIntr, 120);
		binayUtil.readUnsignedInt (out activeness);
		binayUtil.readUTFBytes (out introduce, 150);
		
		// Rows with act_id 0 or less leave both lists empty.
		if(act_id > 0)
		{
			// The literal "0" yields a single 0/0 pair instead of parsed ranges.
			if(open_time != "0")
			{
				// Example: "10:00-12:00;19:30-21:00" gives openTimeList [36000, 70200] and
				// endTimeList [43200, 75600]. A range without '-' throws IndexOutOfRangeException.
				string[] timeArr = open_time.Split(';');
				for(int k = 0; k < timeArr.Length; k ++)
				{
					timeArr[k].Split('-');
					openTimeList.Add(time2Second(timeArr[k].Split('-')[0]));
					endTimeList.Add(time2Second(timeArr[k].Split('-')[1]));
				}
			}
			else
			{
				openTimeList.Add(0);
				endTimeList.Add(0);
			}
		}
		
	}
	
	/// <summary>
	/// Converts "H:M" to H*3600 + M*60, so "19:30" becomes 70200. Text without ':' returns 0, and
	/// non-numeric parts make int.Parse throw.
	/// </summary>
	private int time2Second(string time)
	{
		if(time.IndexOf(":") != -1)
		{
			return int.Parse(time.Split(':')[0]) * 3600 + int.Parse(time.Split(':')[1]) * 60;
		}
		
		return 0;
	}
}
