/*
 * Displays fixed rule text. OnAwake sets it once: a title, and a body made by joining two
 * localized rule blocks with a close button wired in.
 */
using UnityEngine;
using ProtoBuf;
using LitJson;

public class PipeisaiRulePanel : AppModule
{
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, OnClose);
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("匹配赛规则");
        // The first block ends in a blank line, so the two blocks read as separate sections.
        transform.Find("Panel/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("匹配赛侠客规则：\n1.每周有十个免费侠客供玩家使用。\n2.每周免费侠客一律为100级，绿色品质，装备强化至100级。\n3.每週免费侠客保留星级与速度属性。\n4.已招募的所有侠客一律为100级，绿色品质，装备强化至100级。\n5.已招募的所有侠客保留星级与速度属性。\n\n")
            + LanguageXml.GetLanguage("匹配赛匹配规则：\n1.匹配赛中同段位的玩家进行战斗，获胜后会获得积分奖励，胜利得10分，失败扣10分。\n2.打败高于自身段位的玩家可获得额外积分，败给低于自身段位的玩家会丢失额外的积分。\n3.积分可以提升自身的段位，每周一早上5:00会结算段位，发送段位奖励。\n4.在选择英雄、调整阵型、对战的过程中，如果一方关闭客户端或者掉线，则判定为失败。\n5.匹配赛选人的先后手顺序是通过随机获取的。\n6.玩家可以和在线的门派成员或好友进行约战切磋。");
    }
}
