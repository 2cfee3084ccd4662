/*
 * Rule window that fills its title and body once, on awake, from FactionCombatRuleConf. The body
 * splits RuleWords on Split.SPLIT_7 and appends a newline after each piece, so every separator
 * becomes a line break and the text ends with one too.
 */
using UnityEngine;
using LitJson;

public class FactionCombatRule : AppModule {

	UILabel TitleName;
	UILabel RuleWords;


	protected override void OnAwake () {
		CloseButton.AddCloseButton (this.transform, this.Hide);
		TitleName = this.transform.Find ("BG/Title/Label").gameObject.GetComponent<UILabel>();
		RuleWords = this.transform.Find ("BG/ScrollView/Label").gameObject.GetComponent<UILabel>();
		string txt = string.Empty;
		string[] arr = SingletonInstance<FactionCombatRuleConf>.Instance.RuleWords.Split (Split.SPLIT_7);
		foreach (string a in arr) {
			txt += a + "\n";
		}
		this.RuleWords.text = txt;
		this.TitleName.text = SingletonInstance<FactionCombatRuleConf>.Instance.TitleWords;
	}

}
