/*
 * Draws one ranking row as rank, name and damage text, and redraws it whenever a rank record is
 * assigned. GetItemGrid loads the row prefab and attaches this component. Awake caches the three
 * labels that UpdateView, Clear and SetTitleLabel write to.
 */
using UnityEngine;
using ProtoMsg;
public class WorldBossResultRankItemGrid : MonoBehaviour {
    UILabel rankLabel;
    UILabel nameLabel;
    UILabel hurtLabel;
    private stWBRankInfo _stWorldBossRankInfo;

    public static WorldBossResultRankItemGrid GetItemGrid()
    {
        // If the loaded object is active, AddComponent runs Awake immediately, so the labels are
        // cached before the caller uses the row.
        GameObject gameObj = Main.Instance.StartLoadGrid("WorldBossResultRankItem");
        gameObj.AddComponent<WorldBossResultRankItemGrid>();
        return gameObj.GetComponent<WorldBossResultRankItemGrid>();
    }

	public void Awake () {
        rankLabel = CommonUtil.GetComponent<UILabel>(transform, "rankLabel");
        nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
        hurtLabel = CommonUtil.GetComponent<UILabel>(transform, "hurtLabel");
	}

    void UpdateView()
    {
        // All three labels get the same color, taken from one fixed code.
        rankLabel.color = StringDesUtil.GetWorldBossLabelColor(4u);
        nameLabel.color = StringDesUtil.GetWorldBossLabelColor(4u);
        hurtLabel.color = StringDesUtil.GetWorldBossLabelColor(4u);
        rankLabel.text = stWorldBossRankInfo.rank.ToString();
        nameLabel.text = stWorldBossRankInfo.name.ToString();
        // Example: sum_damage 12000 with dps 15 shows "12000(15%)".
        hurtLabel.text = stWorldBossRankInfo.sum_damage.ToString()+"("+stWorldBossRankInfo.dps.ToString()+"%"+")";
    }

    public void Clear()
    {
        rankLabel.text = string.Empty;
        nameLabel.text = string.Empty;
        hurtLabel.text = string.Empty;
    }

    public stWBRankInfo stWorldBossRankInfo
    {
        set
        {
            // Stores the record and then redraws. The value must not be null, because UpdateView
            // reads its fields.
            _stWorldBossRankInfo = value;
            UpdateView();
        }
        get
        {
            return _stWorldBossRankInfo;
        }
    }
    /// <summary>
    /// Replaces only the rank column text. A later record assignment overwrites it again.
    /// </summary>
    public void SetTitleLabel(string str)
    {
        rankLabel.text = str;
    }
}
