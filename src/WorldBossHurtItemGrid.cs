/*
 * One row of the world boss damage ranking, showing rank, player name and total damage with a
 * percentage. GetItemGrid loads the row prefab and attaches the component. Awake caches the three
 * labels, and assigning stWorldBossRankInfo colors and fills them. SetNotInRankInfo blanks the row
 * and shows only the localized not-ranked text.
 */
using ProtoMsg;
using UnityEngine;

public class WorldBossHurtItemGrid : MonoBehaviour {
    private UILabel rankLabel;
    private UILabel nameLabel;
    private UILabel hurtLabel;
    private stWBRankInfo _stWorldBossRankInfo;

    public WorldBossHurtItemGrid() {

    }

    public static WorldBossHurtItemGrid GetItemGrid() {
        GameObject go = Main.Instance.StartLoadGrid("WorldBossHurtItem");
        go.AddComponent<WorldBossHurtItemGrid>();
        return go.GetComponent<WorldBossHurtItemGrid>();
    }

    public void Awake() {
        rankLabel = CommonUtil.GetComponent<UILabel>(transform, "rankLabel");
        nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
        hurtLabel = CommonUtil.GetComponent<UILabel>(transform, "hurtLabel");
    }

    private void UpdateView() {
        // Ranks below 5 get their own color, and ranks 5 and above share the color of rank 4; rank
        // 7 is drawn like rank 4.
        if (stWorldBossRankInfo.rank < 5) {
            rankLabel.color = StringDesUtil.GetWorldBossLabelColor(stWorldBossRankInfo.rank);
            nameLabel.color = StringDesUtil.GetWorldBossLabelColor(stWorldBossRankInfo.rank);
            hurtLabel.color = StringDesUtil.GetWorldBossLabelColor(stWorldBossRankInfo.rank);
        } else {
            rankLabel.color = StringDesUtil.GetWorldBossLabelColor(4);
            nameLabel.color = StringDesUtil.GetWorldBossLabelColor(4);
            hurtLabel.color = StringDesUtil.GetWorldBossLabelColor(4);
        }
        rankLabel.text = stWorldBossRankInfo.rank.ToString();
        nameLabel.text = stWorldBossRankInfo.name.ToString();

        // Damage is followed by dps in parentheses; values 12000 and 35 give "12000(35%)".
        hurtLabel.text = stWorldBossRankInfo.sum_damage.ToString() + "(" + stWorldBossRankInfo.dps + "%)";
    }

    public void Clear() {
        rankLabel.text = string.Empty;
        nameLabel.text = string.Empty;
        hurtLabel.text = string.Empty;
    }

    public stWBRankInfo stWorldBossRankInfo {
        get {
            return _stWorldBossRankInfo;
        }

        set {
            // Assigning redraws at once, so Awake must already have cached the labels.
            _stWorldBossRankInfo = value;
            UpdateView();
        }
    }

    public void SetNotInRankInfo() {
        Clear();
        // Colors only the name label, using the color for rank 0.
        nameLabel.color = StringDesUtil.GetWorldBossLabelColor(0);
        nameLabel.text = LanguageXml.GetLanguage("未上榜");
    }
}
