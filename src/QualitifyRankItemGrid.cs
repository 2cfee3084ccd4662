/*
 * Shows one row of a rank list: rank, name and the ft value. Setting info fills all three. Rank
 * shows one of three sprites for ranks 1 to 3 and the number as text for any other rank; for
 * example, rank 7 hides every sprite and shows "7".
 */
using UnityEngine;

public class QualitifyRankItemGrid : MonoBehaviour
{
	private UILabel rankLabel;
	private UILabel nameLabel;
	private UILabel forceLabel;
	private UISprite rankSprite_1;
	private UISprite rankSprite_2;
	private UISprite rankSprite_3;
	private int rank;
	private ProtoMsg.stPaiWeiRankInfo _info;

	/// <summary>
	/// Loads the row object through Main.StartLoadGrid, attaches this component and returns it.
	/// </summary>
	public static QualitifyRankItemGrid GetQualitifyRankItemGrid()
	{
		GameObject gameObject = Main.Instance.StartLoadGrid("QualitifyRankItemGrid");
		gameObject.AddComponent<QualitifyRankItemGrid>();
		return gameObject.GetComponent<QualitifyRankItemGrid>();
	}

	public void Awake()
	{
		rankSprite_1 = CommonUtil.GetComponent<UISprite>(base.transform, "rankSprite_1");
		rankSprite_2 = CommonUtil.GetComponent<UISprite>(base.transform, "rankSprite_2");
		rankSprite_3 = CommonUtil.GetComponent<UISprite>(base.transform, "rankSprite_3");
		rankLabel = CommonUtil.GetComponent<UILabel>(base.transform, "rankLabel");
		nameLabel = CommonUtil.GetComponent<UILabel>(base.transform, "nameLabel");
		forceLabel = CommonUtil.GetComponent<UILabel>(base.transform, "forceLabel");
	}

	public int Rank
	{
		get
		{
			return rank;
		}
		set
		{
			rank = value;
			// All markers are cleared first, so a reused row drops the sprite or text left from
			// its previous rank.
			rankLabel.text = string.Empty;
			rankSprite_1.gameObject.SetActive(false);
			rankSprite_2.gameObject.SetActive(false);
			rankSprite_3.gameObject.SetActive(false);
			if (rank == 1)
			{
				rankSprite_1.gameObject.SetActive(true);
			}
			else if (rank == 2)
			{
				rankSprite_2.gameObject.SetActive(true);
			}
			else if (rank == 3)
			{
				rankSprite_3.gameObject.SetActive(true);
			}
			else
			{
				rankLabel.text = rank.ToString();
			}
		}
	}

	public ProtoMsg.stPaiWeiRankInfo info
	{
		set
		{
			_info = value;
			Rank = (int)_info.rank;
			// An empty name falls back to a localized placeholder.
			nameLabel.text = ((!(_info.name == string.Empty)) ? _info.name : LanguageXml.GetLanguage("无"));
			forceLabel.text = _info.ft.ToString();
		}
	}
}
