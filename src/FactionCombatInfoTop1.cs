/*
 * Fills the header that describes one faction: its logo, name, combat rank and score, total power,
 * leader, level and member count. Awake caches each value label, which sits one level below a
 * caption label of the same name, and sets the captions' localized text once. Refresh then writes
 * the values from FCDInfo.CurrentInfo each time it is called.
 */
using UnityEngine;

public class FactionCombatInfoTop1 : FactionCombatInfoTop
{
    private UITexture FactionIcon;  // DATA 門派圖案
    private UILabel   FactionName;  // DATA 門派名稱

    private UILabel   PointsRank;   // DATA 積分排名
    private UILabel   PointsTotal;  // DATA 積分總分
    private UILabel   FactionPower; // DATA 門派總戰力
    private UILabel   FactionLeader;// DATA 門派首領
    private UILabel   FactionLevel; // DATA 門派等級
    private UILabel   MemberCount;  // DATA 門派成員數/總數
    
	void Awake()
	{
        FactionIcon             = transform.Find("Info0/FactionIcon")                               .gameObject.GetComponent<UITexture>();
        FactionName             = transform.Find("Info0/FactionName")                               .gameObject.GetComponent<UILabel>();
        
        // Each value label sits at Info/X/X, a child of the caption label at Info/X that is filled
        // further below.
        PointsRank              = transform.Find("Info1/PointsRank/PointsRank")                     .gameObject.GetComponent<UILabel>();
        PointsTotal             = transform.Find("Info1/PointsTotal/PointsTotal")                   .gameObject.GetComponent<UILabel>();
        FactionPower            = transform.Find("Info1/FactionPower/FactionPower")                 .gameObject.GetComponent<UILabel>();
        FactionLeader           = transform.Find("Info2/FactionLeader/FactionLeader")               .gameObject.GetComponent<UILabel>();
        FactionLevel            = transform.Find("Info2/FactionLevel/FactionLevel")                 .gameObject.GetComponent<UILabel>();
        MemberCount             = transform.Find("Info2/MemberCount/MemberCount")                   .gameObject.GetComponent<UILabel>();
        // Caption text is set only here because it does not depend on faction data.
        transform.Find("Info1/PointsRank").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战积分榜：");
        transform.Find("Info1/PointsTotal").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战积分：");
        transform.Find("Info1/FactionPower").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派总战力：");
        transform.Find("Info2/FactionLeader").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派首领：");
        transform.Find("Info2/FactionLevel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派等级：");
        transform.Find("Info2/MemberCount").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派成员：");
    }

    /// <summary> 打開 </summary>
    public override void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary> 關閉 </summary>
    public override void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary> 更新 </summary>
    public override void Refresh()
    {
        // The logo is drawn into the UITexture from guild_logo with a factor of 1.2.
        GangLogo.DrawLogoWithTexture(FactionIcon, SingletonInstance<FCDInfo>.Instance.CurrentInfo.guild_logo, 1.2f);

        FactionName.text = SingletonInstance<FCDInfo>.Instance.CurrentInfo.guild_name;

        // The rank number is placed between two localized pieces with no spaces added, so rank 3
        // becomes the first piece, then 3, then the second piece.
        PointsRank.text = LanguageXml.GetLanguage("第") + SingletonInstance<FCDInfo>.Instance.CurrentInfo.guild_rank.ToString() + LanguageXml.GetLanguage("名");
        PointsTotal.text = SingletonInstance<FCDInfo>.Instance.CurrentInfo.guild_score.ToString() + LanguageXml.GetLanguage("分");
        FactionPower.text = SingletonInstance<FCDInfo>.Instance.CurrentInfo.guild_ft.ToString();
        FactionLeader.text = SingletonInstance<FCDInfo>.Instance.CurrentInfo.leader_name;
        FactionLevel.text = SingletonInstance<FCDInfo>.Instance.CurrentInfo.guild_lev.ToString();

        // Capacity is looked up with the level plus one, so a level 3 faction asks GuildXml for
        // entry 4; guild_lev is cast to int first.
        int maxMember = SingletonInstance<GuildXml>.Instance.GetMemberNum((int)SingletonInstance<FCDInfo>.Instance.CurrentInfo.guild_lev + 1);

        // For example, 18 current members and a capacity of 30 read "18/30".
        MemberCount.text = SingletonInstance<FCDInfo>.Instance.CurrentInfo.cur_num.ToString() + "/" + maxMember.ToString();
    }
}
