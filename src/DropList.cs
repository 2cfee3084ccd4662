/*
 * Uses a ButtonGroup as a dropdown. Setup wires a header (upSprite) that toggles the list panel,
 * plus one btn child under downSprite/list/listPanel for each name. Picking an item runs the base
 * selection, shows the chosen name in the header and closes the list. Each header click reports
 * this list's Index through BackIndex, so a group can close the other dropdowns.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 当个的下拉框
/// </summary>
public class DropList : ButtonGroup
{
    private UILabel titleTxt;
    private GameObject downSpriteGo;
    private GameObject upBtnGO;
    private GameObject downBtnGO;

    private List<string> btnNameList;
    private Action<int> backIndex;

    private string title;
    private int index;

    public void Setup(Transform transform, List<string> btnNameList, string title = "")
    {
        this.btnNameList = btnNameList;
        // An empty title falls back to the first option's name.
        this.title = title == string.Empty? btnNameList[0] : title;

        UIEventListener.Get(transform.Find("upSprite").gameObject).onClick = OnShowList;

        titleTxt = transform.Find("upSprite/titleTxt").gameObject.GetComponent<UILabel>();
        titleTxt.text = this.title;
        upBtnGO = transform.Find("upSprite/up").gameObject;
        downBtnGO = transform.Find("upSprite/down").gameObject;
        downSpriteGo = transform.Find("downSprite").gameObject;

        SetActive(false);

        //添加按钮组
        int count = btnNameList.Count;
        AddBtnByGroup(transform.Find("downSprite/list/listPanel").gameObject, count);

        //设置名字
        for (var i = 0; i < count; i++)
        {
            UILabel nameTxt = groupList[i].Find("titleTxt").gameObject.GetComponent<UILabel>();
            nameTxt.text = btnNameList[i];
        }
    }

    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    public Action<int> BackIndex
    {
        set { backIndex = value; }
    }

    public void SetActive(bool isActive)
	{
	    downSpriteGo.SetActive(isActive);
		upBtnGO.SetActive(isActive);
		// The arrows swap: up shows while the list is open, and down shows while it is closed.
		downBtnGO.SetActive(!isActive);
	}

    private void OnShowList(GameObject go)
    {
        SetActive(!downSpriteGo.activeSelf);
        if (backIndex != null)
        {
            backIndex(index);
        }
    }

    protected override void OnClickBtn(GameObject go)
    {
        base.OnClickBtn(go);

        // Item 1 puts back the title instead of its own name. Picking item 3 shows btnNameList[2].
        titleTxt.text = selectIndex == 1 ? title : btnNameList[selectIndex - 1];
        SetActive(false);
    }
}
