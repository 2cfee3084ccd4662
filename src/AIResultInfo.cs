/*
 * Holds the outcome of an AI battle: whether it ended, the end reason, winner id, star count,
 * enemy type, total hurt, an added fuben id and a list of items. Clone makes a copy and Clear
 * resets part of the state so the object can be reused.
 */
using System.Collections.Generic;

public class AIResultInfo
{
	public bool IsEnd=false;
	public int EndReason=0;
	public int WinnerID=0;
	public int Star=0;//氩难Ц?
	public int battleEnemyType=0;//霍唱反Ф?
	public int totalHurt=0;//苛伤害
	/**
	* 钱隧鹃顷皑啥 id
	*/
	public int addFubenId=0;
	/**
	 * 戒硃气砑?
	 */
	public List<ItemSimpleInfo> itemList=new List<ItemSimpleInfo>();

	public AIResultInfo()
	{
	}
	public AIResultInfo Clone()
	{
		AIResultInfo resultInfo=new AIResultInfo();
		resultInfo.IsEnd=IsEnd;
		resultInfo.EndReason=EndReason;
		resultInfo.WinnerID=WinnerID;
		resultInfo.Star=Star;
		resultInfo.battleEnemyType=battleEnemyType;
		resultInfo.totalHurt=totalHurt;
		resultInfo.addFubenId=addFubenId;
		// Clone gives the copy its own list, so adding or removing entries on either object leaves
		// the other's list unchanged.
		List<ItemSimpleInfo> itemInfoList=new List<ItemSimpleInfo>();
		itemInfoList.AddRange(itemList);
		resultInfo.itemList=itemInfoList;
		return resultInfo;
	}
	/// <summary>
	/// Clear resets only IsEnd, Star, addFubenId and the item list. EndReason, WinnerID,
	/// battleEnemyType and totalHurt keep their values.
	/// </summary>
	public void Clear()
	{
		IsEnd=false;
		Star=0;
		addFubenId=0;
		itemList.Clear();
	}
}
