/*
 * Turns either of two server rank records into one RankData shape and assigns it to a season rank
 * row's DATA.
 */
using UnityEngine;
using ProtoMsg;

public class RankOfSeasonManager : SingletonInstance<RankOfSeasonManager>
{
    public class RankData
    {
        public uint rank;
        public ulong charid;
        public string name;
        public uint value;
        public string data;
        public string logo;
        public string data_1;
        public uint vip;

        public RankData() { }
    }

    public void RefreshItemData(FactionCombatRankOfSeasonItem target,stNewGBRankInfo _data)
    {
        // Guild ranks carry no character id or VIP level, so those are 0. The level becomes text
        // in data, score fills value, and data_1 gets the literal string "empty".
        var target_data = new RankData();
        target_data.rank = _data.rank;
        target_data.charid = 0;
        target_data.name = _data.name;
        target_data.value = _data.score;
        target_data.data = _data.lev.ToString();
        target_data.logo = _data.logo;
        target_data.data_1 = "empty";
        target_data.vip = 0;
        target.DATA = target_data;
    }

    public void RefreshItemData(FactionCombatRankOfSeasonItem target,ProtoMsg.stUserRankInfo _data)
    {
        // Player ranks copy every field across unchanged.
        var target_data = new RankData();
        target_data.rank = _data.rank;
        target_data.charid = _data.charid;
        target_data.name = _data.name;
        target_data.value = _data.value;
        target_data.data = _data.data;
        target_data.logo = _data.logo;
        target_data.data_1 = _data.data_1;
        target_data.vip = _data.vip;

        target.DATA = target_data;
    }
}
