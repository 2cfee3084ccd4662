/*
 * Builds a vertical single-choice menu from a delimited labels string, keeping one NavigateItem
 * child per label. Awake destroys any items already under the object and calls Refresh, which
 * every property setter also calls. Refresh loads or destroys prefab instances until the counts
 * match, then names, labels, sets depths for and positions each one. Clicks land in OnItemClick,
 * which reads the index back from the item name, updates the selection flags and reports through
 * OnSelect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class NavigateGroup : MonoBehaviour
{
    [SerializeField] private string labels = string.Empty;

    [SerializeField] private int selectIndex = 0;

    [SerializeField] private int gapY = 140;

    [SerializeField] private int normalDepth = 0;
    [SerializeField] private int selectDepth = 0;

    [SerializeField] private string navigateItemStr = "NavigateItem";

    private List<string> labelList;
    private List<NavigateItem> childList;

    private Action<int> onSelect;

    public void Awake()
    {
        labelList = new List<string>();
        // Any NavigateItem already under this transform is destroyed so Refresh starts with an
        // empty childList, and the setters rely on the childList created here.
        childList = CommonUtil.GetComponentsInChildren<NavigateItem>(transform, null);
        foreach (var item in childList)
        {
            DestroyImmediate(item.gameObject);
        }
        childList.Clear();
        Refresh();
    }

    public string NavigateItemStr
    {
        get { return navigateItemStr; }
        set
        {
            navigateItemStr = value;
            Refresh();
        }
    }

    public int GapY
    {
        get { return gapY; }
        set
        {
            gapY = value;
            Refresh();
        }
    }

    public int SelectIndex
    {
        get { return selectIndex; }
        set
        {
            selectIndex = value;
            Refresh();
        }
    }

    public string Labels
    {
        get { return labels; }
        set
        {
            labels = value;
            Refresh();
        }
    }

    public int NormalDepth
    {
        get { return normalDepth; }
        set
        {
            normalDepth = value;
            Refresh();
        }
    }

    public int SelectDepth
    {
        get { return selectDepth; }
        set
        {
            selectDepth = value;
            Refresh();
        }
    }

    public List<NavigateItem> ItemList
    {
        get { return childList; }
    }

    public Action<int> OnSelect
    {
        set { onSelect = value; }
    }

    void Refresh()
    {
        if (labelList == null)
        {
            labelList = new List<string>();
        }
        labelList.Clear();
        if (labels != string.Empty)
        {
            string[] temp = labels.Split(Split.SPLIT_5);
            for (int i = 0; i < temp.Length; i++)
            {
                labelList.Add(temp[i]);
            }
        }

        // A positive value means prefabs must be added and a negative one means items are removed
        // from the front; for example 3 labels and 5 items give -2, which removes the first two.
        int num = labelList.Count - childList.Count;

        while (num > 0)
        {
            // Falls back to the default NavigateItem prefab when the named one is not found under
            // Resources.
            UnityEngine.Object item = Resources.Load("FixedModule/Prefabs/" + navigateItemStr);
            if (item == null)
            {
                item = Resources.Load("FixedModule/Prefabs/NavigateItem");
            }
            GameObject obj = (GameObject)Instantiate(item);
            NavigateItem navigateItem = obj.transform.GetComponent<NavigateItem>();
            navigateItem.transform.parent = transform;
            navigateItem.transform.localScale = Vector3.one;

            childList.Add(navigateItem);
            num--;
        }
        while (num < 0)
        {
            NavigateItem item = childList[0];
            DestroyImmediate(item.gameObject);
            childList.RemoveAt(0);
            num++;
        }

        for (int i = 0; i < childList.Count; i++)
        {
            NavigateItem item = childList[i];
            // The name is the index as text and OnItemClick parses it back, so it must stay
            // numeric.
            item.name = i.ToString();
            item.Select = i == selectIndex;
            item.Label = labelList[i];
            item.NormalDepth = normalDepth;
            item.SelectDepth = selectDepth;

            UIEventListener.Get(item.gameObject).onClick = OnItemClick;

            if (item.transform.parent == transform)
            {
                // Items stack downward gapY apart: with gapY 140, item 2 sits at y = -280.
                item.transform.localPosition = new Vector3(0, -i * gapY);
            }
        }
    }

    void OnItemClick(GameObject obj)
    {
        int index = Convert.ToInt32(obj.name);
        // Clicking the current item does nothing, and a greyed item (its UIWidget Grey set) still
        // reports its index through onSelect but keeps the selection unchanged.
        if (index != selectIndex)
        {
            //检测点亮灭
            if ((((childList[index].transform as Transform).GetComponent<UIWidget>() as UIWidget).Grey))
            {
                //点击置灰的按钮

                if (onSelect != null)
                {
                    onSelect(index);
                }
                return;
            }
            selectIndex = index;

            //显示选中
            changeSelect();

            if (onSelect != null)
            {
                onSelect(selectIndex);
            }
        }
    }    

    //显示选中
    void changeSelect()
    {
        // Only toggles the Select flags, unlike Refresh, which also rebuilds and repositions the
        // items.
        for (int i = 0; i < childList.Count; i++)
        {
            childList[i].Select = (i == selectIndex);
        }
    }
}
