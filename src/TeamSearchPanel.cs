/*
 * Keeps a quick-match indicator on screen while a team search runs, showing animated dots, elapsed
 * time and a particle effect. Show loads the prefab asynchronously, and only its callback stores
 * the transform and subscribes to team and module events, so transform stays null until then.
 * SettingManager.SearchTeamTime acts as the search start stamp, with 0 meaning no search.
 * ReqFastEnterTeam starts a half-interval ticker, and Clear hides everything and stops it. Module
 * show and hide events keep the particle hidden under other panels.
 */
using UnityEngine;

/// <summary>
/// 快速组队面板
/// </summary>
public class TeamSearchPanel : SingletonInstance<TeamSearchPanel>
{
    private NguiParticle cdNp;
    private UILabel tipTxt;
    private UILabel timeTxt;
    private Transform transform;
    private int pointCount;
    private string dot;

    public void Show(Transform tf)
    {
        Main.Instance.StartLoad("TeamSearchPanel", delegate(GameObject go, string name)
        {
            Object.DontDestroyOnLoad(go); 
            transform = go.transform;
            tipTxt = transform.Find("tipTxt").gameObject.GetComponent<UILabel>();
            timeTxt = transform.Find("timeTxt").gameObject.GetComponent<UILabel>();
            UIEventListener.Get(go).onClick = ShowTeamFuben;
            go.SetActive(false);
            transform.parent = tf;
            transform.localPosition = new Vector3(-523, 374);
            NguiUtil.BringToTop(tf.gameObject, go);
            TeamManager.Instance.AddEventListener(TeamManager.REQ_FAST_ENTER_TEAM, ReqFastEnterTeam);
            TeamManager.Instance.AddEventListener(TeamManager.UPDATE_MY_TEAM_INFO, UpdateMyTeamInfo);
            TeamManager.Instance.AddEventListener(TeamManager.IS_AUTO_ENTER_TEAM, IsAutoEnterTeam);
            ModuleManager.AddEventListener("show", OnModuleShow);
            ModuleManager.AddEventListener("hide", OnModuleHide);

            // A search already under way when the indicator loads is resumed at once.
            if (SettingManager.Instance.SearchTeamTime > 0)
            {
                ReqFastEnterTeam(null);
            }
        });
    }

    public void Hide()
    {
        TeamManager.Instance.RemoveEventListener(TeamManager.REQ_FAST_ENTER_TEAM, ReqFastEnterTeam);
        TeamManager.Instance.RemoveEventListener(TeamManager.UPDATE_MY_TEAM_INFO, UpdateMyTeamInfo);
        TeamManager.Instance.RemoveEventListener(TeamManager.IS_AUTO_ENTER_TEAM, IsAutoEnterTeam);
        ModuleManager.RemoveEventListener("show", OnModuleShow);
        ModuleManager.RemoveEventListener("hide", OnModuleHide);
        Clear();
    }

    private void ReqFastEnterTeam(BaseEvent be)
    {
        pointCount = 0;
        if (transform != null)
        {
            transform.gameObject.SetActive(true);
        }
        // Ticks every 0.5, so the dots advance twice as often as the clock text.
        SetInterval.Start(OnUpdateTime, 0.5f, true);
        // The particle is created once and reused on later searches.
        if (cdNp == null)
        {
            cdNp = NguiParticle.GetParticle(10001243, null);
            cdNp.transform.parent = transform;
            cdNp.transform.localPosition = new Vector3(-58, 0, 0);
        }
        else
        {
            cdNp.gameObject.SetActive(true);
        }
    }

    private void IsAutoEnterTeam(BaseEvent be)
    {
        // NONE_STATE ends the indicator; any other state restarts it.
        if (TeamManager.Instance.EnterState == TeamState.NONE_STATE)
        {
            Clear();
        }
        else
        {
            ReqFastEnterTeam(null);
        }
    }

    private void UpdateMyTeamInfo(BaseEvent be)
    {
        // When this leader's team is full, the search ends and the team asks to enter the team
        // instance.
        if (TeamManager.Instance.IsTeamLeader && TeamManager.Instance.TeamIsFull) // 队伍已满
        {
            Clear();
            TeamManager.Instance.ReqEnterTeamFuben();
        }
        else if (!TeamManager.Instance.IsHaveTeam && SettingManager.Instance.SearchTeamTime == 0)
        {
            Clear();
        }
    }

    private void OnModuleShow(BaseEvent be)
    {
        SetCdNpActive(false);
    }

    private void OnModuleHide(BaseEvent be)
    {
        // Restores the particle only when no other module remains open.
        if (!ModuleManager.AnyModuleOpen)
        {
            SetCdNpActive(true);
        }
    }

    private void SetCdNpActive(bool value)
    {
        // Ignored while no search runs, so the particle stays hidden then.
        if (cdNp != null && SettingManager.Instance.SearchTeamTime > 0)
        {
            cdNp.gameObject.SetActive(value);
        }
    }

    public void Clear()
    {
        SetCdNpActive(false);
        if (transform != null)
        {
            transform.gameObject.SetActive(false);
        }
        SetInterval.Clear(OnUpdateTime);
    }

    private void ShowTeamFuben(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_TEAM_FUBEN_PANEL, null, true, false, true);
    }

    private void OnUpdateTime()
    {
        // A cleared start stamp stops the ticker from inside its own callback.
        if (SettingManager.Instance.SearchTeamTime == 0)
        {
            Clear();
        }
        else
        {
            pointCount++;
            // dot is not reset when a search starts. On the first search, with dot unset, ticks 1
            // to 6 give ".", "..", ".", "..", "..." and ".".
            if (pointCount%3 == 0)
            {
                dot =  ".";
            } else
            {
                dot += ".";
            }
            tipTxt.text = LanguageXml.GetLanguage("匹配中") + dot;
            // Elapsed seconds since the search began. It is shown only on even ticks, so once per
            // whole second, formatted by WatchFormat.
            int mySecond = (int)TimeManager.Time - SettingManager.Instance.SearchTeamTime;
            if (pointCount%2 == 0)
            {
                timeTxt.text = StringUtil.WatchFormat((uint)mySecond);
            }
        }
    }
}
