/*
 * Fills a static help panel with text. On awake it adds a close button that only hides the panel,
 * then sets labels UILabel_0 to UILabel_12 to localized text looked up through LanguageXml. Labels
 * 1 to 6 hold field titles and labels 7 to 12 hold their explanations. Nothing is refreshed on
 * show, so the text is set once per instance.
 */
using ProtoMsg;

public class GangExplanationPanel : AppModule
{
	protected override void OnAwake()
	{
        // Hide is passed directly, so unlike the convoy and skill panels, closing this one opens
        // no other module.
        CloseButton.AddCloseButton(this.transform,
                          Hide,
                          null);

        this.transform.Find("UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("说明");

        this.transform.Find("UILabel_1").GetComponent<UILabel>().text=LanguageXml.GetLanguage("门派等级：");
        this.transform.Find("UILabel_2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派首领：");
        this.transform.Find("UILabel_3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派成员：");
        this.transform.Find("UILabel_4").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派资金：");
        this.transform.Find("UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("总活跃度：");
        this.transform.Find("UILabel_6").GetComponent<UILabel>().text = LanguageXml.GetLanguage("三日活跃：");

        // The explanations follow the title order: 7 explains label 1 (level), 8 explains label 2
        // (leader), and so on up to 12, which explains label 6.
        this.transform.Find("UILabel_7").GetComponent<UILabel>().text = LanguageXml.GetLanguage("显示当前门派的等级，等级越高，门派转盘的参与次数和门派技能的等级上限越高");
        this.transform.Find("UILabel_8").GetComponent<UILabel>().text =LanguageXml.GetLanguage("门派首领拥有处理门派所有事物的权限，包括修改门派图标，编辑公告，提升门派等级和门派成员上限等特权");
        this.transform.Find("UILabel_9").GetComponent<UILabel>().text =LanguageXml.GetLanguage("显示当前门派成员数量和门派人数上限");
        this.transform.Find("UILabel_10").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派成员累计捐献的门派资金");
        this.transform.Find("UILabel_11").GetComponent<UILabel>().text =LanguageXml.GetLanguage("门派成员每完成1个日常任务，可增加1点活跃度");
        this.transform.Find("UILabel_12").GetComponent<UILabel>().text =LanguageXml.GetLanguage("累计三日的门派总活跃度");
        base.OnAwake();
	}
}
