/*
 * Builds one DropList per element, keyed by its position. Each list reports its Index when its
 * header is clicked, and BackIndex then closes the previously reported list if a different one was
 * clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 下拉框组
/// </summary>
public class DropListGroup
{
    private int lastIndex;
    private Dictionary<int, DropList> dropLists = new Dictionary<int, DropList>();
	private List<Action<int>> callBackList = new List<Action<int>>();

    /// <summary>
    /// 多个下拉列表构成一个列表组
    /// </summary>
	/// <param name="elementList">父 + 列表</param>
	public void AddDropList(List<DropListElement> elementList)
	{
		int count = elementList.Count;
        for (var i = 0; i < count; i++)
        {
            DropList dropList = new DropList();
            dropList.Setup(elementList[i].Parent, elementList[i].NameList, elementList[i].Title);

            //回调添加
            dropList.OnSelect = elementList[i].CallBack;
            
            dropList.BackIndex = BackIndex;

            // Index equals the dictionary key, so BackIndex can look the list up.
            dropList.Index = i;

            dropLists.Add(i, dropList);
        }
    }

    public Dictionary<int, DropList> DropLists
    {
        get { return dropLists; }
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Dispose()
    {
        foreach (var dropList in dropLists)
        {
            dropList.Value.Dispose();
        }
        dropLists.Clear();
    }

    void BackIndex(int index)
    {
        // Clicking the same header twice leaves lastIndex alone, and that list toggles itself.
        // lastIndex starts at 0, which is the first list.
        if (lastIndex != index)
        {
            if (dropLists.ContainsKey(lastIndex))
            {
                dropLists[lastIndex].SetActive(false);
            }

            lastIndex = index;
        }
    }

}
