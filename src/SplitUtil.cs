/*
 * Splits totalNum into count equal parts by integer division and adds the remainder to the last
 * part, so 10 and 3 give 3, 3, 4.
 */
using System.Collections.Generic;
using UnityEngine;


public class SplitUtil  {
	
	public static void TrySplitNum(int totalNum,int count,out List<int> splitList)
	{
		splitList = new List<int>();
		int initNum = (int)Mathf.Ceil(totalNum/count);
		int subNum = totalNum - initNum*count;
		for(int i = 0;i<count;i++)
		{
			splitList.Add(initNum);
		}
		splitList[count-1] = splitList[count-1]+subNum;

	}


}
