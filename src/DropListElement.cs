using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One drop-down list of a DropListGroup: where it sits, its entries, its title and what runs with
/// the chosen index.
/// </summary>
public class DropListElement
{
    public Transform Parent;
    public List<string> NameList;
    public string Title;
    public Action<int> CallBack;

    public DropListElement(Transform parent, List<string> nameList, string title, Action<int> callBack)
    {
        Parent = parent;
        NameList = nameList;
        Title = title;
        CallBack = callBack;
    }
}
