/*
 * Wires a fixed set of existing child objects into a single-selection group. The constructor tags
 * each child with a NativgateItemComponent that carries its index and label, and routes the
 * child's click to OnItemClick, which feeds SelectIndex. The setter moves the IsSelect flag from
 * the previous item to the new one, then reports the index through the OnSelect callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativgateItemGroup
{
    List<NativgateItemComponent> list;
    
    Action<int> onSelect;

    NativgateItemComponent curItemComponent;

    int selectIndex = -1;

    public NativgateItemGroup(GameObject obj, List<string> nameStrList)
    {
        list = new List<NativgateItemComponent>();

        int index = 0;
        // Children are looked up by the names "0", "1" and so on, and index advances only when a
        // child is found, so list holds the items in that order.
        foreach (string s in nameStrList)
        {
            if (obj.transform.Find(index.ToString()) != null)
            {
                GameObject eachObj = obj.transform.Find(index.ToString()).gameObject;
                NativgateItemComponent component = eachObj.AddComponent<NativgateItemComponent>();
                component.Index = index;
                component.LabelStr = s;
                UIEventListener.Get(eachObj).onClick = OnItemClick;
                list.Add(component);
                index++;
            }
        }
    }

    void OnItemClick(GameObject obj)
    {
        NativgateItemComponent component = obj.GetComponent<NativgateItemComponent>();
        if (component != null)
        {
            SelectIndex = component.Index;
        }
    }

    public Action<int> OnSelect
    {
        set { onSelect = value; }
    }

    public int SelectIndex
    {
        set
        {
            // Setting the current index again does nothing, so the callback fires only on a
            // change, and value must be a valid index into list.
            if (selectIndex != value)
            {
                selectIndex = value;

                if (curItemComponent != null)
                {
                    curItemComponent.IsSelect = false;
                }
                curItemComponent = list[selectIndex];
                curItemComponent.IsSelect = true;

                if (onSelect != null)
                {
                    onSelect(selectIndex);
                }
            }
        }
    }
}
