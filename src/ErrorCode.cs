/*
 * Turns a server error code plus a data value into a message for the player through a singleton.
 * Show casts the code to CODE. Three codes treat data as seconds until the next faction war opens
 * and show an Alarm with days, hours and minutes. Four codes show a 1.5-second PopGetItem popup.
 * Codes outside the enum match no case and show nothing.
 */
using UnityEngine;
using ProtoMsg;

public class ErrorCode : SingletonInstance<ErrorCode>
{
    /// <summary>
    /// Scratch value shared by the timed cases; each case overwrites it before reading it, so
    /// nothing carries over between calls.
    /// </summary>
    private System.TimeSpan span;
    public enum CODE : int
    {
        NEW_GB_ERR_NOTINTIME = 1,
        NEW_GB_ERR_EDIT_STATE = 2,
        NEW_GB_ERR_PB_STATE = 3,
        NEW_GB_ERR_ATK_NUM = 4,
        NEW_GB_ERR_ENTERROOM_ERRPOS = 5,
        NEW_GB_ERR_EMPTY_ROUND = 6,
        NEW_GB_ERR_NEW_CREATE_GUILD = 7,
    }


    /// <summary>
    /// data is read only by the three timed cases; the others ignore it.
    /// </summary>
    public void Show(uint code, uint data)
    {
        switch ((CODE)code)
        {
            case CODE.NEW_GB_ERR_NOTINTIME:
                // Seconds become a TimeSpan: data 3700 gives 0 days, 1 hour and 1 minute. When
                // hours and minutes both come out zero, as with data 30, the minute slot shows 1
                // instead of 0.
                span = System.TimeSpan.FromSeconds((double)data);
                Alarm.Show(string.Concat(
                     LanguageXml.GetLanguage("开服首日无法立即加入门派战,请少侠稍等片刻\n距离下次门派战开启还有:\n")
                 , span.Days.ToString()
                 , LanguageXml.GetLanguage("天")
                 , span.Hours.ToString()
                 , LanguageXml.GetLanguage("小时")
                 , span.Seconds >= 60 || span.Minutes != 0 || span.Hours != 0 ? span.Minutes : 1
                 , LanguageXml.GetLanguage("分钟")
                 ));
                break;
            case CODE.NEW_GB_ERR_EDIT_STATE:
                // Text-only cases like this one show their message for 1.5 seconds, and the
                // remaining popup cases follow the same pattern.
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前正有一名其他门派掌门或长老在进行布阵编辑"), 1.5f);
                break;
            case CODE.NEW_GB_ERR_PB_STATE:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此时防守阵型处于锁定状态,如需变更防守位置,请联系门派掌门或长老"), 1.5f);
                break;
            case CODE.NEW_GB_ERR_ATK_NUM:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("您的进攻次数已用完,无法再进攻任何战场"), 1.5f);
                break;
            case CODE.NEW_GB_ERR_ENTERROOM_ERRPOS:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("进入房间目标位置已有人"), 1.5f);
                break;
            case CODE.NEW_GB_ERR_EMPTY_ROUND:
                span = System.TimeSpan.FromSeconds((double)data);
                Alarm.Show(string.Concat(
                    LanguageXml.GetLanguage("本轮门派战轮空，系统默认您已胜利,稍后会将门派战胜利奖励发往您的邮箱\n距离下次门派战开启还有:\n")
               , span.Days.ToString()
               , LanguageXml.GetLanguage("天")
               , span.Hours.ToString()
               , LanguageXml.GetLanguage("小时")
               , span.Seconds >= 60 || span.Minutes != 0 || span.Hours != 0 ? span.Minutes : 1
               , LanguageXml.GetLanguage("分钟")
               ));
                break;
            case CODE.NEW_GB_ERR_NEW_CREATE_GUILD:
                span = System.TimeSpan.FromSeconds((double)data);
                Alarm.Show(string.Concat(
                       LanguageXml.GetLanguage("本轮门派战已经开启,新建门派无法立即加入,请少侠稍等片刻\n距离下次门派战开启还有:\n")
                 , span.Days.ToString()
                 , LanguageXml.GetLanguage("天")
                 , span.Hours.ToString()
                 , LanguageXml.GetLanguage("小时")
                 , span.Seconds >= 60 || span.Minutes != 0 || span.Hours != 0 ? span.Minutes : 1
                 , LanguageXml.GetLanguage("分钟")
                 ));
                break;
        }
    }
}
