/*
 * Two-button prompt: the fight button asks TeamManager to enter the team fuben at once, and the
 * search button hides the panel and calls ReqIsAutoEnterTeam with the special select type and two
 * values taken from the panel data.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamFubenLeaderPanel : AppModule
{
    public TeamFubenLeaderPanel()
    {

    }

    protected override void OnAwake()
    {
        UIEventListener.Get(transform.Find("fightBtn").gameObject).onClick = EnterFuben;
        UIEventListener.Get(transform.Find("searchBtn").gameObject).onClick = SearchTeam;

        transform.Find("Sprite/title").GetComponent<UILabel>().text = LanguageXml.GetLanguage("队长选择");
        transform.Find("infoTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("队伍成员不足2名，是否进入战斗？");
        base.OnAwake();
    }

    private void EnterFuben(GameObject go)
    {
        TeamManager.Instance.ReqEnterTeamFuben();
    }

    private void SearchTeam(GameObject go)
    {
        Hide();
        // The panel's data must be a List<uint> with at least two entries; the first two are
        // passed on in order.
        List<uint> list = data as List<uint>;
        TeamManager.Instance.ReqIsAutoEnterTeam((uint)TeamSelectType.TEATE_TYPE_Specail, list[0], list[1]);
    }
}
