/*
 * One row of the battle log. Open stores the entry, colours and labels the result, writes the
 * guild name, scores, destruction percentages and round points, then plays the fade-in tween. The
 * parent window positions rows with DeployTo or LinkTo.
 */
using UnityEngine;
using ProtoMsg;

public class FactionCombatLogItem : MonoBehaviour {

	public TweenAlpha Alpher;
	private stNewGBattleLog CurrentData;
	private UILabel Result;
	private UILabel GuildName;
	private UILabel Total;
	private UILabel Destory;
	private UILabel Points;
	/// <summary>
	/// Values start at 1 so they match is_win directly; an is_win outside 1–3 matches no case and
	/// leaves the Result label unchanged.
	/// </summary>
	public enum RESULT {
		Win = 1,
		Lose,
		Draw,
	}

	void Awake () {
		Alpher = this.transform.Find ("TRoot").gameObject.GetComponent<TweenAlpha>();
		Result = this.transform.Find ("TRoot/Result").gameObject.GetComponent<UILabel>();
		GuildName = this.transform.Find ("TRoot/GuildName").gameObject.GetComponent<UILabel>();
		Total = this.transform.Find ("TRoot/Total").gameObject.GetComponent<UILabel>();
		Destory = this.transform.Find ("TRoot/Destory").gameObject.GetComponent<UILabel>();
		Points = this.transform.Find ("TRoot/Points").gameObject.GetComponent<UILabel>();
	}

	public void Open (stNewGBattleLog data) {
		this.CurrentData = data;
		this.CheckResult ();
		this.UpdateUI ();
		this.Alpher.PlayForward ();
	}

	void CheckResult () {
		switch ((RESULT)this.CurrentData.is_win) {
		case RESULT.Win:
			this.Result.color = Color.green;
			this.Result.text = LanguageXml.GetLanguage ("胜");
			break;
		case RESULT.Lose:
			this.Result.color = Color.red;
			this.Result.text = LanguageXml.GetLanguage ("负");
			break;
		case RESULT.Draw:
			this.Result.color = Color.grey;
			this.Result.text = LanguageXml.GetLanguage ("平");
			break;
		}
	}

	void UpdateUI () {
		this.GuildName.text = this.CurrentData.rhs_name;
		// Our score comes first: lhs_score 120 and rhs_score 80 show as "120 - 80".
		this.Total.text = this.CurrentData.lhs_score.ToString() + " - " + this.CurrentData.rhs_score.ToString();
		this.Destory.text = this.CurrentData.lhs_destory.ToString() + "% - " + this.CurrentData.rhs_destory + "%";
		// The plus sign is always added, so a negative lhs_round_score would show as "+-5".
		this.Points.text = "+" + this.CurrentData.lhs_round_score;
	}

	public void DeployTo (Vector3 _LocalPosition) {
		this.transform.localPosition = _LocalPosition;
	}

	public void LinkTo (FactionCombatLogItem target) {
		// Each row sits 82 units below the given row, so rows have to be linked in list order.
		this.transform.localPosition = target.transform.localPosition + (Vector3.down * 82);
	}

}
