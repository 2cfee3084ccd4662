/*
 * A team member card. GetTeamMemberGrid instantiates the prefab from Resources and adds this
 * component. Its Awake caches the labels and logos, hides the camp logos and leader icon, and
 * places a scaled hero portrait on the card. Assigning TeamMember fills in the name, level, guild
 * and camp logo and rebuilds the portrait from the member's sex.
 */
using UnityEngine;
using ProtoMsg;

public class TeamMemberGrid : MonoBehaviour
{
    private UILabel playerNameTxt;
    private UILabel levelTxt;
    private UILabel gangNameTxt;
    private GameObject ergLogo;
    private GameObject wlmLogo;
    private GameObject teamLeaderIcon;

    private HeroGrid heroGrid;


    private TeamMember teamMember;

    public TeamMemberGrid()
    {
    }

    public static TeamMemberGrid GetTeamMemberGrid()
    {
        GameObject go = GameObject.Instantiate(Resources.Load("FixedModule/Prefabs/TeamMemberGrid")) as GameObject;
        // Awake runs inside AddComponent when the instantiated object is active, so the returned
        // grid is ready for its TeamMember setter.
        TeamMemberGrid grid = go.AddComponent<TeamMemberGrid>();
        return grid;
    }

    private void Awake()
    {
        playerNameTxt = transform.Find("playerNameTxt").gameObject.GetComponent<UILabel>();
        gangNameTxt = transform.Find("gangNameTxt").gameObject.GetComponent<UILabel>();
        levelTxt = transform.Find("levelTxt").gameObject.GetComponent<UILabel>();

        ergLogo = transform.Find("ergLogo").gameObject;
        wlmLogo = transform.Find("wlmLogo").gameObject;
        teamLeaderIcon = transform.Find("teamLeaderIcon").gameObject;

        ergLogo.SetActive(false);
        wlmLogo.SetActive(false);
        teamLeaderIcon.SetActive(false);

        heroGrid = HeroGrid.GetHeroGrid();
        heroGrid.transform.parent = transform;
        heroGrid.transform.localScale = Vector3.one * 0.57f;
        heroGrid.transform.localPosition = new Vector3(-163, 91, 0);

        NguiUtil.BringToTop(gameObject, heroGrid.gameObject);
    }

    public TeamMember TeamMember
    {
        get { return teamMember; }
        set
        {
            teamMember = value;
            playerNameTxt.text = teamMember.username;
            levelTxt.text = "Lv " + teamMember.level;
            // An empty guild name is replaced by a localized fallback label.
            gangNameTxt.text = teamMember.guildname == string.Empty ? LanguageXml.GetLanguage("暂无门派") : teamMember.guildname;
            // Camp 2 shows only ergLogo, camp 1 shows only wlmLogo, and any other camp value hides
            // both.
            ergLogo.SetActive(teamMember.camp == 2);
            wlmLogo.SetActive(teamMember.camp == 1);

            HeroInfo info = new HeroInfo(null);
            info.HeroID = Global.GetHeroIdBySex(teamMember.sex);
            info.Name = teamMember.username;
            heroGrid.Info = info;
        }
    }

    public bool IsTeamLeader
    {
        set { teamLeaderIcon.SetActive(value); }
    }
}
