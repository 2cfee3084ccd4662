/*
 * Fills the six comparison cards of the head-to-head page from the current totals of the two
 * factions. Awake attaches a FactionCombatInfoPage2Card to each of the children Card1 to Card6 in
 * order. Refresh passes each card the left side's value, the right side's value and a localized
 * title. Totals are read from FCDInfo.CurrentTotal at each Refresh, so the cards show whatever the
 * totals hold at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactionCombatInfoPage2 : FactionCombatInfoPage
{
    private List<FactionCombatInfoPage2Card> CARDS = new List<FactionCombatInfoPage2Card>();

    void Awake()
    {
        // The list order fixes which child gets which statistic: CARDS[0] is Card1, and so on
        // through CARDS[5] for Card6.
        CARDS.Add(transform.transform.Find("Card1").gameObject.AddComponent<FactionCombatInfoPage2Card>());
        CARDS.Add(transform.transform.Find("Card2").gameObject.AddComponent<FactionCombatInfoPage2Card>());
        CARDS.Add(transform.transform.Find("Card3").gameObject.AddComponent<FactionCombatInfoPage2Card>());
        CARDS.Add(transform.transform.Find("Card4").gameObject.AddComponent<FactionCombatInfoPage2Card>());
        CARDS.Add(transform.transform.Find("Card5").gameObject.AddComponent<FactionCombatInfoPage2Card>());
        CARDS.Add(transform.transform.Find("Card6").gameObject.AddComponent<FactionCombatInfoPage2Card>());
    }

    /// <summary> 打開 </summary>
    public override void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary> 更新 </summary>
    public override void Refresh()
    {
        // Card 1 compares total score and card 2 the destruction rate with a percent sign. Cards 3
        // to 6 show counts of total, made, won and remaining attacks, each followed by a localized
        // unit word with no space.
        CARDS[0].Open(SingletonInstance<FCDInfo>.Instance.CurrentTotal.lhs_score      .ToString(), SingletonInstance<FCDInfo>.Instance.CurrentTotal.rhs_score      .ToString(), LanguageXml.GetLanguage("总积分比"));
        CARDS[1].Open(SingletonInstance<FCDInfo>.Instance.CurrentTotal.lhs_destory    .ToString() + "%", SingletonInstance<FCDInfo>.Instance.CurrentTotal.rhs_destory    .ToString() + "%", LanguageXml.GetLanguage("总摧毁率"));
        CARDS[2].Open(SingletonInstance<FCDInfo>.Instance.CurrentTotal.lhs_total_atk_num.ToString() + LanguageXml.GetLanguage(LanguageXml.GetLanguage("次")), SingletonInstance<FCDInfo>.Instance.CurrentTotal.rhs_total_atk_num.ToString() + LanguageXml.GetLanguage("次"), LanguageXml.GetLanguage("总攻击数"));
        CARDS[3].Open(SingletonInstance<FCDInfo>.Instance.CurrentTotal.lhs_atk_num    .ToString() + LanguageXml.GetLanguage(LanguageXml.GetLanguage("次")), SingletonInstance<FCDInfo>.Instance.CurrentTotal.rhs_atk_num    .ToString() + LanguageXml.GetLanguage("次"), LanguageXml.GetLanguage("已攻击数"));
        CARDS[4].Open(SingletonInstance<FCDInfo>.Instance.CurrentTotal.lhs_win_num    .ToString() + LanguageXml.GetLanguage(LanguageXml.GetLanguage("次")), SingletonInstance<FCDInfo>.Instance.CurrentTotal.rhs_win_num    .ToString() + LanguageXml.GetLanguage("次"), LanguageXml.GetLanguage("攻击获胜数"));
        CARDS[5].Open(SingletonInstance<FCDInfo>.Instance.CurrentTotal.lhs_left_num   .ToString() + LanguageXml.GetLanguage(LanguageXml.GetLanguage("次")), SingletonInstance<FCDInfo>.Instance.CurrentTotal.rhs_left_num   .ToString() + LanguageXml.GetLanguage("次"), LanguageXml.GetLanguage("剩余攻击数"));
    }

    /// <summary> 關閉 </summary>
    public override void Close()
    {
        gameObject.SetActive(false);
    }
}
