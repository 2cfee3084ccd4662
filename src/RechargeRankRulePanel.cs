/*
 * Displays the recharge ranking rules. On awake it adds a close button that hides the panel, then
 * fills the title and rule labels with localized text, including NGUI color tags.
 */
using System;
using UnityEngine;
public class RechargeRankRulePanel : AppModule
{
	public RechargeRankRulePanel():base()
	{
	}
	protected override void OnAwake()
	{
        CloseButton.AddCloseButton(base.transform, new System.Action(Hide), null);
        this.transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则");
        this.transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("1.活动截止时间内，按照玩家[ff0000]充值元宝数量[-]排名，排名前十的玩家可获得指定奖励；\n\n2.奖励需在活动结束后及时领取，未及时领取的玩家无法补领奖励。");
		base.OnAwake();
	}
}
