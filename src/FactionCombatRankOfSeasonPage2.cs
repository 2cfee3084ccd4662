/*
 * Shows the previous season's faction ranking, reusing rows the same way as the current-season
 * page but reading stNewGBRankInfo entries from BeforeRank.rank_list. It also has a reward strip
 * of four bonus slots. After the rows are laid out, it looks up the player's my_rank in
 * FactionCombatXml.Rank2 and fills each slot's count label and icon, loading the icons
 * asynchronously through TextureLoader.
 */
using UnityEngine;
using ProtoMsg;
using System.Collections.Generic;

public class FactionCombatRankOfSeasonPage2 : FactionCombatRankOfSeasonPage {

    #region Private
    Transform Grid;
    GameObject ItemBase;
    FactionCombatRankOfSeasonItem Self;

    GameObject Mask;

    int CurrentCount = 0;
    int FillCount = 0;

    /// <summary>
    /// Parallel lists filled in Awake from Bonus1 to Bonus4, so index i in one list belongs to the
    /// same slot as index i in the other.
    /// </summary>
    List<UITexture> BONUSICON = new List<UITexture>();
    List<UILabel> BONUSNUM = new List<UILabel>();

    List<FactionCombatRankOfSeasonItem> ITEMS = new List<FactionCombatRankOfSeasonItem>();
    #endregion

    void Awake()
    {
        Mask = transform.Find("NotData").gameObject;
        Grid = transform.Find("View/Grid");
        ItemBase = transform.Find("View/ItemBase").gameObject;
        Self = transform.Find("Self").gameObject.AddComponent<FactionCombatRankOfSeasonItem>();
        BONUSICON.Add(transform.Find("Bottom/Bg2/Bonus1/Icon").gameObject.GetComponent<UITexture>());
        BONUSICON.Add(transform.Find("Bottom/Bg2/Bonus2/Icon").gameObject.GetComponent<UITexture>());
        BONUSICON.Add(transform.Find("Bottom/Bg2/Bonus3/Icon").gameObject.GetComponent<UITexture>());
        BONUSICON.Add(transform.Find("Bottom/Bg2/Bonus4/Icon").gameObject.GetComponent<UITexture>());
        BONUSNUM.Add(transform.Find("Bottom/Bg2/Bonus1/Num").gameObject.GetComponent<UILabel>());
        BONUSNUM.Add(transform.Find("Bottom/Bg2/Bonus2/Num").gameObject.GetComponent<UILabel>());
        BONUSNUM.Add(transform.Find("Bottom/Bg2/Bonus3/Num").gameObject.GetComponent<UILabel>());
        BONUSNUM.Add(transform.Find("Bottom/Bg2/Bonus4/Num").gameObject.GetComponent<UILabel>());

        // Slots start empty, so nothing is shown until a Refresh finds bonus data for the player's
        // rank.
        for (int i = 0; i < BONUSICON.Count; i++)
        {
            BONUSICON[i].mainTexture = null;
            BONUSNUM[i].text = string.Empty;
        }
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
    /// Rows are cleared first so that those without a new entry fade out in the refresh loop. The
    /// loop bound CurrentCount + FillCount equals rank_list.Count: with 2 rows and 6 entries,
    /// FillCount is 4 and 4 new rows are created.
    /// </summary>
    public override void Refresh()
    {
        for (int i = 0; i < ITEMS.Count; i++)
        {
            ITEMS[i].Insert(null);
        }
        CurrentCount = ITEMS.Count;

        // With no BeforeRank the method stops after clearing the data, before any row is refreshed
        // or the bonus strip is touched.
        if (SingletonInstance<FCDRankOfSeason>.Instance.BeforeRank == null)
            return;
        FillCount = SingletonInstance<FCDRankOfSeason>.Instance.BeforeRank.rank_list.Count - ITEMS.Count;
        for (int i = 0; i < CurrentCount + FillCount; i++)
        {
            stNewGBRankInfo data = SingletonInstance<FCDRankOfSeason>.Instance.BeforeRank.rank_list[i];

            // Self is updated only when an entry carries the player's guild name.
            if (Global.ActorInfo.GuildName == data.name)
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

            // Each row is stacked 70 units below the previous one, and row 0 sits at the grid
            // origin.
            if (i == 0)
                ITEMS[i].SetTo(Vector3.zero);
            else
                ITEMS[i].LinkTo(ITEMS[i - 1], 70);
        }

        for (int i = 0; i < ITEMS.Count; i++)
        {
            ITEMS[i].Refresh(i * 0.02f);
        }

        if (SingletonInstance<FCDRankOfSeason>.Instance.BeforeRank.rank_list.Count <= 0)
        {
            Mask.gameObject.SetActive(true);
        }
        else
        {
            Mask.gameObject.SetActive(false);
        }

        // If my_rank has no key in Rank2, the bonus slots keep whatever they showed last.
        Settlement2 T = null;
        int rank = (int)SingletonInstance<FCDRankOfSeason>.Instance.BeforeRank.my_rank;
        if (SingletonInstance<FactionCombatXml>.Instance.Rank2.ContainsKey(rank))
        {
            T = SingletonInstance<FactionCombatXml>.Instance.Rank2[(int)SingletonInstance<FCDRankOfSeason>.Instance.BeforeRank.my_rank];
            {
                // Only the first T.Bonus.Count slots are written. With 2 bonuses, slots 2 and 3
                // keep their earlier text and texture.
                for (int i = 0; i < BONUSICON.Count; i++)
                {
                    if (i < T.Bonus.Count)
                    {
                        BonusItem item = T.Bonus[i];
                        // The slot is copied into Icon before the lambda captures it. The load
                        // callback may run after the loop has moved on, and capturing i instead
                        // would read its later value.
                        UITexture Icon = BONUSICON[i];
                        BONUSNUM[i].text = "x" + item.Count.ToString();
                        TextureLoader.Load(AssetUtil.GetItemIconUrl(item.Icon), (tex) =>
                        {
                            Icon.mainTexture = tex;
                        });
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Clones ItemBase under Grid without keeping its world position, attaches a new row component
    /// and passes the entry to RankOfSeasonManager.RefreshItemData. The caller positions the row
    /// afterwards.
    /// </summary>
    FactionCombatRankOfSeasonItem MakeItem(stNewGBRankInfo data)
    {
        GameObject go = (GameObject)GameObject.Instantiate(ItemBase);
        go.transform.SetParent(Grid, false);
        go.transform.localPosition = Vector3.zero;
        FactionCombatRankOfSeasonItem item = go.AddComponent<FactionCombatRankOfSeasonItem>();
        SingletonInstance<RankOfSeasonManager>.Instance.RefreshItemData(item, data);
        return item;
    }
}
