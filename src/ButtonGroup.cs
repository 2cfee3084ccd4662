/*
 * Runs a set of UI buttons as a single-choice group. Each added GameObject needs "normal" and
 * "select" children, is renamed to its 1-based position, and gets a click handler. A click parses
 * that name back to the index, swaps which child is shown on the old and new buttons, and reports
 * the index through the OnSelect callback. selectIndex is shared by every method here, and 0 means
 * no button is highlighted.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 按钮组
/// </summary>
public class ButtonGroup
{
    /// <summary>
    /// 1-based index of the highlighted button. SelectButton and OnClickBtn test it against 0
    /// before touching the lists.
    /// </summary>
    protected int selectIndex;
    private Action<int> onSelect;

    /// <summary>
    /// Optional per-button gate read at index - 1. When it is null, every click changes the
    /// highlighted button.
    /// </summary>
    private List<bool> isOpenList;
    protected List<Transform> groupList = new List<Transform>();
    private List<GameObject> normalList = new List<GameObject>();
    private List<GameObject> selectList = new List<GameObject>();
    /// <summary>
    /// When false, clicking the button that is already selected returns before the callback fires.
    /// </summary>
    private bool isRepeatSelect = true;

    public List<bool> IsOpenList
    {
        get { return isOpenList; }
        set { isOpenList = value; }
    }
    /// <summary>
    /// 是否可以重复选择
    /// </summary>
    public bool IsRepeatSelect
    {
        get { return isRepeatSelect; }
        set { isRepeatSelect = value; }
    }

    /// <summary>
    /// 回调设置
    /// </summary>
    public Action<int> OnSelect
    {
        set { onSelect = value; }
    }

    public List<GameObject> NormalList
    {
        get { return normalList; }
    }

    public List<GameObject> SelectList
    {
        get { return selectList; }
    }

    public List<Transform> GroupList
    {
        get { return groupList; }
    }

    /// <summary>
    /// 设置标题
    /// </summary>
    /// <param name="nameList"></param>
    /// <param name="isSame">是否是titleTxt，否则是普通按钮的form</param>
    public void UpdateTitle(List<string> nameList, bool isSame = true)
    {
        // nameList is read by position and needs at least as many entries as there are buttons.
        for (var i = 0; i < groupList.Count; i++)
        {
            if (isSame)
            {
                groupList[i].Find("titleTxt").gameObject.GetComponent<UILabel>().text = nameList[i];
            }
            else
            {
                groupList[i].Find("normal/Label").gameObject.GetComponent<UILabel>().text = nameList[i];
                groupList[i].Find("select/Label").gameObject.GetComponent<UILabel>().text = nameList[i];
            }
        }
    }

    /// <summary>
    /// 通过按钮添加
    /// </summary>
    /// <param name="go"></param>
    public void AddBtn(GameObject go)
    {
        //添加组
        Transform goT = go.transform;
        // A button sits at the same position in all three lists, so index - 1 finds its transform,
        // normal child and select child alike.
        groupList.Add(goT);
        normalList.Add(goT.Find("normal").gameObject);
        selectList.Add(goT.Find("select").gameObject);

        //update
        var index = normalList.Count;
        //隐藏
        SelectButton(index,true);
        //显示第一个
        selectIndex = 1;
        // The name holds the 1-based index, which is the list count just after adding. OnClickBtn
        // turns the name back into this index.
        go.name = index.ToString();

        //注册事件
        UIEventListener.Get(go).onClick = OnClickBtn;
    }

    /// <summary>
    /// 通过按钮添加
    /// </summary>
    public void AddBtn(GameObject go, string name)
    {
        AddBtn(go);
        go.transform.Find("nameTxt").gameObject.GetComponent<UILabel>().text = name;
    }

    /// <summary>
    /// 通过按钮列表添加接口
    /// </summary>
    /// <param name="list"></param>
    public void AddBtnByList(List<GameObject> list)
    {
        foreach (var go in list)
        {
            AddBtn(go);
        }
    }

    /// <summary>
    /// 通过按钮路径添加接口
    /// </summary>
    /// <param name="group"></param>
    public void AddBtnByGroup(GameObject group, int count)
    {
        for (var i = 0; i < count; i++)
        {
            // Children must be named btn0 to btn(count-1). btn0 becomes index 1.
            Transform childT = group.transform.Find("btn" + i);
            AddBtn(childT.gameObject);
        }
    }

    /// <summary>
    /// 选中
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isNormal"></param>
    public void SelectButton(int index, bool isNormal)
    {
        int indexs;
        // First puts the previously highlighted button back to its normal look. isNormal true then
        // shows the target's normal child, and false shows its select child.
        if (selectIndex != 0)
        {
            indexs = selectIndex - 1;
            normalList[indexs].SetActive(true);
            selectList[indexs].SetActive(false);
        }

        selectIndex = index;
        // Turns the 1-based index into a list position. An index of 0 here would be out of range.
        indexs = index - 1;
        normalList[indexs].SetActive(isNormal);
        selectList[indexs].SetActive(!isNormal);
    }
        
    /// <summary>
    /// 释放
    /// </summary>
    public void Dispose()
    {
        groupList.Clear();
        normalList.Clear();
        selectList.Clear();

        groupList = null;
        selectList = null;
        normalList = null;
    }

    protected virtual void OnClickBtn(GameObject go)
    {
        // The name was set to the button's 1-based index in AddBtn.
        var index = Convert.ToInt16(go.name);
        if (!isRepeatSelect && selectIndex == index)
        {
            return;
        }
        // The callback below still fires when the gate blocks the change. For example, with
        // selectIndex 2, a click on "3" with isOpenList[2] true turns button 2 normal, shows
        // button 3's select child, then calls onSelect(3).
        if (isOpenList == null || isOpenList[index - 1])
        {
            if (selectIndex != 0)
            {
                SelectButton(selectIndex, true);
            }
            selectIndex = index;
            SelectButton(selectIndex, false);
        }
        if (onSelect != null)
        {
            onSelect(index);
        }
    }
}
