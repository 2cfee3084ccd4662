using UnityEngine;

/// <summary>
/// One row of the ranked-match (排位赛) report list: win or loss, the opponent's name, level and
/// power, and the rank change. Made from the prefab ReportGridPanel; the list parents it.
/// </summary>
public class ReportGridPanel : MonoBehaviour
{
    public static ReportGridPanel show(QualifyReportInfo info)
    {
        GameObject go = Main.Instance.StartLoadGrid("ReportGridPanel");
        ReportGridPanel item = go.GetComponent<ReportGridPanel>();
        if (item == null)
        {
            item = go.AddComponent<ReportGridPanel>();
        }
        item.SetInfo(info);
        return item;
    }

    public void SetInfo(QualifyReportInfo info)
    {
        transform.Find("winSprite").gameObject.SetActive(info.win != 0);
        transform.Find("loseSprite").gameObject.SetActive(info.win == 0);
        transform.Find("nameLabel").GetComponent<UILabel>().text = info.name;
        transform.Find("levelLabel").GetComponent<UILabel>().text = "Lv." + info.lv;
        transform.Find("powerLabel").GetComponent<UILabel>().text = info.fight_point.ToString();
        string change = info.rank_change > 0 ? "+" + info.rank_change : info.rank_change.ToString();
        transform.Find("rankLabel").GetComponent<UILabel>().text = change;
    }
}
