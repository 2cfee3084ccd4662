/*
 * Static rules popup for the combat-power ranking event, which adds a close button and fills two
 * labels with localized rule text once on awake.
 */
using UnityEngine;
using ProtoMsg;

public class OpenServerZhandouliIntroPanel : AppModule
{
    public OpenServerZhandouliIntroPanel()
    {
    }

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        
        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则");
        transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("1.活动截止时间内，按照玩家[ff0000]历史最高战斗力[-]排名，排名前十的玩家可获得指定奖励；\n\n2.奖励需在活动结束后及时领取，未及时领取的玩家无法补领奖励。");
    }

}
