/*
 * Builds the ranking page. It sorts the shared player score list from high to low score and shows
 * one FactionCombatInfoItem row per player under the Grid, each row 65 units below the one before.
 * Rows are kept between refreshes and reused by index. Refresh first empties every row, then
 * refills as many rows as there are players, creating new rows from the ItemBase template only
 * when the list has grown. Finally it lets every row fade in or out depending on whether it
 * received data.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FactionCombatInfoPage1 : FactionCombatInfoPage
{
    private GameObject Grid;
    private GameObject ItemBase;

    private UIScrollView SCROLLVIEW;

    private int FillCount;
    private int CurrentCount;

    private List<FactionCombatInfoItem> ITEMS = new List<FactionCombatInfoItem>();

    void Awake()
    {
        SCROLLVIEW = transform.Find("View"    ).gameObject.GetComponent<UIScrollView>();
        ItemBase   = transform.Find("View/ItemBase").gameObject;
        Grid       = transform.Find("View/Grid").gameObject;
    }
    
    /// <summary> 打開 </summary>
    public override void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary> 更新 </summary>
    public override void Refresh()
    {
        ClearData();
        CheckData();
        CreateItem();

        RefreshItem();
    }

    /// <summary> 關閉 </summary>
    public override void Close()
    {
        gameObject.SetActive(false);
    }

    // ■■■■■■■■■■ Function ■■■■■■■■■■

    /// <summary> 清除 CACHE DATA </summary>
    private void ClearData()
    {
        for (int i = 0; i < ITEMS.Count; i++)
        {
            ITEMS[i].Insert(null);
        }
    }
    
    /// <summary> 檢查資料量 </summary>
    private void CheckData()
    {
        CurrentCount = ITEMS.Count;
        // FillCount is negative when there are fewer players than rows. For example, 5 rows and 3
        // players give CurrentCount 5 and FillCount -2, so the loop in CreateItem runs for 3
        // players and rows 4 and 5 stay empty and fade out.
        FillCount = SingletonInstance<FCDInfo>.Instance.PlayerData.Count - ITEMS.Count;
    }

    /// <summary> 建立排名物件 </summary>
    private void CreateItem()
    {
        // Sorts the shared list in place, so other readers of PlayerData see the ranked order too.
        SingletonInstance<FCDInfo>.Instance.PlayerData.Sort(new RankCompair());

        for (int i = 0; i < CurrentCount + FillCount; i++)
        {
            ProtoMsg.stNewGBUserScore data = SingletonInstance<FCDInfo>.Instance.PlayerData[i];

            if (i < ITEMS.Count)
            {
                ITEMS[i].Insert(data);
            }
            else
            {
                // Copy activates the clone before AddComponent, so with the page active the row's
                // Awake runs at once and caches its labels before Insert and Refresh use them.
                GameObject g = Copy(ItemBase);
                

                FactionCombatInfoItem s = g.AddComponent<FactionCombatInfoItem>();
                // This is set only when a row is created; reused rows keep their index, so the
                // number still matches their rank.
                s.NumID = (i + 1);
                s.Insert(data);

                ITEMS.Add(s);
            }

            if (i == 0)
                ITEMS[i].transform.localPosition = Vector3.zero;
            else
                ITEMS[i].LinkTo(ITEMS[i - 1], 65f);
        }
    }

    /// <summary> 更新物件 </summary>
    private void RefreshItem()
    {
        for (int i = 0; i < ITEMS.Count; i++)
        {
            ITEMS[i].Refresh(i * 0.02f);
        }
    }

    /// <summary> 複製 GameObject </summary>
    private GameObject Copy(GameObject target)
    {
        GameObject g = (GameObject)GameObject.Instantiate(target);
        g.transform.SetParent(Grid.transform, false);
        g.transform.localPosition = Vector3.zero;
        g.transform.rotation = Quaternion.identity;
        g.SetActive(true);
        return g;
    }

    public class RankCompair : IComparer<ProtoMsg.stNewGBUserScore>
    {
        public int Compare(ProtoMsg.stNewGBUserScore x, ProtoMsg.stNewGBUserScore y)
        {
            // Comparing y to x reverses the usual order, so scores 30 and 10 put 30 first.
            return y.score.CompareTo(x.score);
        }
    }
}
