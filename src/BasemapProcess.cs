/// <summary>
/// Sets up the toolbar and hero movement sync when a map starts, based on the current map's
/// configured process type. Subclasses can override Start and the empty hooks for add-hero
/// completion, per-frame Update and OnDisable.
/// </summary>
public class BaseMapProcess
{
    public BaseMapProcess()
    {
    }

    public virtual void Start()
    {
        if (SceneManager.Instance.MapConf != null)
        {
            TaskManager.Instance.IsOldFuben = false;
            // Types 1, 2 and 3 all give PK_MAP, and 0 or any unlisted value gives NORMAL. For
            // example, processType 7 falls to default: NORMAL mode with sync turned on.
            switch (SceneManager.Instance.MapConf.processType)
            {
                case 9:
                    Toolbar.Instance.CurrentMode = Toolbar.ToolBarMode.DONG_YING;
                    PlayerManager.Instance.HeroPlayer.IsNeedSyncMove = true;
                    break;
                // Types 6 and 5 are the only ones that leave IsNeedSyncMove unchanged.
                case 6:
                    Toolbar.Instance.CurrentMode = Toolbar.ToolBarMode.FUBEN;
                    break;
                case 5:
                    // Hides the toolbar without choosing a mode, so the previous CurrentMode stays
                    // set.
                    Toolbar.Instance.Hide();
                    break;
                case 4:
                    Toolbar.Instance.CurrentMode = Toolbar.ToolBarMode.ZHENYINGZHAN;
                    PlayerManager.Instance.HeroPlayer.IsNeedSyncMove = true;
                    break;
                case 3:
                    Toolbar.Instance.CurrentMode = Toolbar.ToolBarMode.PK_MAP;
                    PlayerManager.Instance.HeroPlayer.IsNeedSyncMove = true;
                    break;
                case 2:
                    Toolbar.Instance.CurrentMode = Toolbar.ToolBarMode.PK_MAP;
                    PlayerManager.Instance.HeroPlayer.IsNeedSyncMove = true;
                    break;
                case 1:
                    Toolbar.Instance.CurrentMode = Toolbar.ToolBarMode.PK_MAP;
                    PlayerManager.Instance.HeroPlayer.IsNeedSyncMove = true;
                    break;
                case 0:
                    Toolbar.Instance.CurrentMode = Toolbar.ToolBarMode.NORMAL;
                    PlayerManager.Instance.HeroPlayer.IsNeedSyncMove = true;
                    break;
                default:
                    Toolbar.Instance.CurrentMode = Toolbar.ToolBarMode.NORMAL;
                    PlayerManager.Instance.HeroPlayer.IsNeedSyncMove = true;
                    break;

            }
        }
        else
        {
            //保证有中立镇域战的时候 隐藏toobar
            Toolbar.Instance.Hide();
        }
        // Runs after both branches, so every Start removes the new-player tips.
        Toolbar.Instance.DeleteXinShouTips();
    }
    public virtual void onAddHeroComplete()
    {

    }
    public virtual void Update()
    {

    }
    public virtual void OnDisable()
    {
    }
}
