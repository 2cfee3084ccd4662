/*
 * Prompt with two choices: open the team panel to build a party, or hide and ask TeamManager for
 * fast matching. Matching reads the fuben chosen in TeamManager.Instance.FubenId, so that id must
 * be set before the search button is pressed.
 */
using UnityEngine;

public class TeamFubenCreatePanel : AppModule
{
    private const uint MAX_LEVEL_ADD = 9;

    public TeamFubenCreatePanel()
    {

    }

    protected override void OnAwake()
    {
        UIEventListener.Get(transform.Find("createBtn").gameObject).onClick = CreateTeam;
        UIEventListener.Get(transform.Find("searchBtn").gameObject).onClick = SearchTeam;

        transform.Find("Sprite/title").GetComponent<UILabel>().text = LanguageXml.GetLanguage("匹配选择");
        transform.Find("infoTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("请创建队伍或匹配其他玩家！");
        transform.Find("createBtn/nameTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("创建队伍");
        transform.Find("searchBtn/nameTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("匹配");
        base.OnAwake();
    }

    private void CreateTeam(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_TEAM_PANEL,null,true,false,true);
    }

    private void SearchTeam(GameObject go)
    {
        Hide();
        uint minLevel = (uint) ConfigManager.Instance.fubenMap[TeamManager.Instance.FubenId].LevelLimit;
        // The requested range covers ten levels starting at the fuben's level limit, so a limit of
        // 30 gives 30 to 39.
        uint maxLevel = minLevel + MAX_LEVEL_ADD;
        TeamManager.Instance.ReqFastEnterTeam((int)TeamSelectType.TEATE_TYPE_Specail,minLevel,maxLevel);
    }
}
