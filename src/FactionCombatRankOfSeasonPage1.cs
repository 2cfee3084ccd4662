/*
 * Shows the current season's faction ranking. Refresh reads CurrentRank.urinfos from the
 * FCDRankOfSeason singleton, reuses or instantiates one row per entry under Grid, and stacks the
 * rows 70 units apart. It then refreshes every row, so rows left without an entry fade out. The
 * entry matching the player's guild name is also shown in the separate Self row, and the NotData
 * mask is shown when the list is empty.
 */
using UnityEngine;
using ProtoMsg;
using System.Collections.Generic;

public class FactionCombatRankOfSeasonPage1 : FactionCombatRankOfSeasonPage {

    #region Private
    Transform Grid;
    GameObject ItemBase;
    /// <summary>
    /// Fixed row outside the grid for the player's own guild. It is refreshed only when an entry's
    /// name matches Global.ActorInfo.GuildName; otherwise it keeps its earlier content.
    /// </summary>
    FactionCombatRankOfSeasonItem Self;

    GameObject Mask;

    int CurrentCount = 0;
    int FillCount = 0;

    List<FactionCombatRankOfSeasonItem> ITEMS = new List<FactionCombatRankOfSeasonItem>();
    #endregion

    void Awake()
    {
        Mask = transform.Find("NotData").gameObject;
        Grid = transform.Find("View/Grid");
        ItemBase = transform.Find("View/ItemBase").gameObject;
        Self = transform.Find("Self").gameObject.AddComponent<FactionCombatRankOfSeasonItem>();
    }

    public override void Open()
    {
        this.gameObject.SetActive(true);
    }

    public override void Close()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clearing every row first means that rows with no new entry keep null data and fade out in
    /// the final loop. CurrentCount + FillCount equals urinfos.Count: with 5 rows and 3 entries,
    /// FillCount is -2, the loop runs 3 times, and rows 3 and 4 close.
    /// </summary>
    public override void Refresh()
    {
        for (int i = 0; i < ITEMS.Count; i++)
        {
            ITEMS[i].Insert(null);
        }
        CurrentCount = ITEMS.Count;

        if (SingletonInstance<FCDRankOfSeason>.Instance.CurrentRank == null)
            return;
        FillCount = SingletonInstance<FCDRankOfSeason>.Instance.CurrentRank.urinfos.Count - ITEMS.Count;
        for (int i = 0; i < CurrentCount + FillCount; i++)
        {
            stUserRankInfo data = SingletonInstance<FCDRankOfSeason>.Instance.CurrentRank.urinfos[i];
            if(Global.ActorInfo.GuildName==data.name)
            {
                SingletonInstance<RankOfSeasonManager>.Instance.RefreshItemData(Self, data);
                Self.Refresh(0);
            }

            if (i < ITEMS.Count)
            {
                SingletonInstance<RankOfSeasonManager>.Instance.RefreshItemData(ITEMS[i], data);
            }
            else
            {
                FactionCombatRankOfSeasonItem item = MakeItem(data);
                ITEMS.Add(item);
            }

            // Row 0 sits at the grid origin and each later row sits 70 below the one before, so
            // row 3 ends up at y = -210.
            if (i == 0)
                ITEMS[i].SetTo(Vector3.zero);
            else
                ITEMS[i].LinkTo(ITEMS[i - 1], 70);
        }

        for (int i = 0; i < ITEMS.Count; i++)
        {
            ITEMS[i].Refresh(i * 0.02f);
        }

        if (SingletonInstance<FCDRankOfSeason>.Instance.CurrentRank.urinfos.Count <= 0)
        {
            Mask.gameObject.SetActive(true);
        }
        else
        {
            Mask.gameObject.SetActive(false);
        }
    }

    FactionCombatRankOfSeasonItem MakeItem(stUserRankInfo data)
    {
        GameObject go = (GameObject)GameObject.Instantiate(ItemBase);
        go.transform.SetParent(Grid, false);
        go.transform.localPosition = Vector3.zero;
        FactionCombatRankOfSeasonItem item = go.AddComponent<FactionCombatRankOfSeasonItem>();
        SingletonInstance<RankOfSeasonManager>.Instance.RefreshItemData(item, data);
        return item;
    }

}
