/*
 * Static rules panel for the ranking event: on awake it adds a close button and fills the title
 * and the description, which uses inline colour markup, with localized text.
 */
using UnityEngine;
public class QualitifyRankRulePanel : AppModule
{
	public QualitifyRankRulePanel ()
	{
	}

    protected override void OnAwake()
    {
        base.OnAwake();
        CloseButton.AddCloseButton(this.transform, this.Hide);
        //title
        this.transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则");
        //说明
        this.transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动截止时间内，按照玩家[ff0000]紫禁之巅实际排名[-]，排名前十的玩家可获得指定奖励。");
    }
}
