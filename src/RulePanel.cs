using UnityEngine;

/// <summary>
/// Rules screen: shows the title and text of the RuleXml row named by its data (RuleData.GANG_TRIAL).
/// </summary>
public class RulePanel : AppModule
{
    private UILabel titleLabel;
    private UILabel contentLabel;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(this.transform, this.Hide);
        titleLabel = this.transform.Find("UILabel_0").gameObject.GetComponent<UILabel>();
        contentLabel = this.transform.Find("UILabel_1").gameObject.GetComponent<UILabel>();
        base.OnAwake();
    }

    protected override void OnShow()
    {
        RuleData ruleData = SingletonInstance<RuleXml>.Instance.GetRuleData((uint)data);
        titleLabel.text = ruleData.title;
        contentLabel.text = ruleData.content;
        base.OnShow();
    }
}
