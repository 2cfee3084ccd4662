/*
 * Wraps a container object and fills it with the preliminary-round score ranking. Show builds the
 * ranking panel only on its first call: it loads the panel, sets its localized headings, parents
 * it under the container and adds one row per rank entry to the grid. Later calls only reactivate
 * the container, so data passed then is ignored; Hide deactivates it.
 */
using ProtoMsg;
using UnityEngine;

public class FactionScoreRank
{
	private UIGrid uigrid;
	private GameObject gameObject;
	private GameObject faction_Score;

	public FactionScoreRank(Transform transform)
	{
		this.gameObject = transform.gameObject;
	}

	public void Show(object data)
	{
		// faction_Score doubles as the built-once flag.
		if (this.faction_Score == null)
		{
			this.faction_Score = Main.Instance.StartLoadGrid("UI_FACTION_SCORE");
			this.faction_Score.transform.Find("UILabel_16").GetComponent<UILabel>().text = LanguageXml.GetLanguage("预选赛积分榜");
			this.faction_Score.transform.Find("UILabel_33").GetComponent<UILabel>().text = LanguageXml.GetLanguage("名次");
			this.faction_Score.transform.Find("titleLabel1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派名称");
			this.faction_Score.transform.Find("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("积分");
			this.faction_Score.transform.Find("titleLabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("等级");
			this.faction_Score.transform.Find("flagLabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("标识");
			this.faction_Score.transform.Find("UILabel_35").GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力");
			this.faction_Score.transform.Find("UILabel_37").GetComponent<UILabel>().text = LanguageXml.GetLanguage("提示：前16强可以进入复赛");
			this.gameObject.SetActive(true);
			this.uigrid = CommonUtil.GetComponent<UIGrid>(this.faction_Score.transform, "scroll/grid");
			// Parented after loading so the panel sits at the container's origin.
			this.faction_Score.transform.parent = this.gameObject.transform;
			this.faction_Score.transform.localPosition = new Vector3(0f, 0f, 0f);
			stRetGBPreRank_SC stRetGBPreRank_SC = (stRetGBPreRank_SC)data;
			// With null data the panel stays empty and, since faction_Score is already set, is
			// never filled later.
			if (stRetGBPreRank_SC != null)
			{
				for (int i = 0; i < stRetGBPreRank_SC.rank_list.Count; i++)
				{
					GameObject gameObject = Main.Instance.StartLoadGrid("ScoreRank");
					gameObject.GetComponent<ScriptScoreRank>().Init(stRetGBPreRank_SC.rank_list[i]);
					gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
					gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
					this.uigrid.AddChild(gameObject.transform);
				}
				// Reposition lays the rows out now; repositionNow asks the grid to do it again on
				// its next update.
				this.uigrid.Reposition();
				this.uigrid.repositionNow = true;
			}
			else
			{
				Debug.Log(LanguageXml.GetLanguage("预赛积分镑数据为空"));
			}
		}
		else
		{
			this.gameObject.SetActive(true);
		}
	}

	public void Hide()
	{
		if (this.gameObject != null)
		{
			this.gameObject.SetActive(false);
		}
	}
}
