/*
 * Keeps one lazily created shared instance that loads a background sprite once, keeps it across
 * scene loads and attaches a QuickTalkComponent to it. ShowList stores the list and anchor object,
 * then places and sizes the sprite next to the anchor before passing the items to that component.
 * ClearList hides the sprite and clears the items. Until the load callback has run, nothing is
 * shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PaopaoQuickTalk
{
    
    private static PaopaoQuickTalk instance;

    #region 显示常用语部分
    
    private UISprite bg;
    private List<PaopaoChatCountInfo> list;         //记录显示的列表
    private GameObject parentObj;                   //该常用语挂在哪个child下

    public PaopaoQuickTalk()
    {

    }

    public static PaopaoQuickTalk Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PaopaoQuickTalk();
            }
            return instance;
        }
    }
    
    public void Init()
    {
        if (bg == null)
        {
            Main.Instance.StartLoad(
                "UI_PAOPAO_QUICK_TALK_BG",
                (GameObject obj, string name) =>
                {
                    bg = obj.GetComponent<UISprite>();
                    bg.gameObject.SetActive(false);
                    // ShowItems and ClearList both fetch this component from the sprite.
                    obj.AddComponent<QuickTalkComponent>();
                    UnityEngine.Object.DontDestroyOnLoad(obj);
                    return;
                }
            );

        }
    }

    
    /// <summary>
    /// 将需要显示的list传入
    /// </summary>
    /// <param name="_list"></param>
    public void ShowList(List<PaopaoChatCountInfo> _list, GameObject obj)
    {
        list = _list;
        parentObj = obj;
        ShowItems();
    }

    public void ClearList()
    {
        // Unity's object check is false before loading finishes or after destruction.
        if (bg)
        {
            bg.gameObject.SetActive(false);
            QuickTalkComponent component = bg.gameObject.GetComponent<QuickTalkComponent>();
            component.ClearItems();
        }
    }

    private void ShowItems()
    {
        int left = 10;
        // Stops early on an empty list or an unloaded sprite, so earlier display state stays as it
        // was.
        if (list == null || list.Count == 0 || bg == null)
        {
            return;
        }
        bg.gameObject.SetActive(true);
        Vector3 pos = parentObj.transform.localPosition;
        bg.transform.parent = parentObj.transform.parent;
        // Anchor x 200 gives 200 - 55 + 10 = 155.
        bg.transform.localPosition
            = new Vector3(pos.x - 55 + left, pos.y, pos.z);
        // The width is 110 per item, so three items give 330.
        bg.width = 110 * list.Count;    
        BoxCollider boxCollider 
            = bg.gameObject.GetComponent<BoxCollider>();
        boxCollider.size = new Vector3(bg.width, bg.height, 1);
        // A half-width center makes the collider cover x from 0 to the width locally.
        boxCollider.center = new Vector3(bg.width / 2, 0, 0);

        QuickTalkComponent component 
            = bg.gameObject.GetComponent<QuickTalkComponent>();
        component.ShowItems(list);
        return;
    }
    #endregion
}
