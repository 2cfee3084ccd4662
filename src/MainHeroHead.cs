/*
 * Player header on the main UI: portrait, name and level, power, VIP, currencies, stamina bar,
 * camp, current map, and a left grid with two buttons plus the next-unlock tip. Setup starts an
 * asynchronous load of the UI prefab and keeps it inactive and persistent across scenes. Instance
 * returns null until that load completes. On first use afterwards it activates the object, sets
 * its panel depth and adds this component, whose Awake finds the widgets, wires the clicks and
 * shows the tip. Show redraws everything from Global.ActorInfo, and the Update methods each
 * refresh a single part.
 */
using System;
using UnityEngine;

///<summary>
///MainUI上面的玩家头像相关UI
///</summary>
public class MainHeroHead : MonoBehaviour
{
    /// <summary>
    /// Any caller before the load completes gets null and must check for it. Adding the component
    /// runs Awake, so all widgets are bound by the time the instance is returned. The panel is
    /// placed at ModuleManager.BottomDepth.
    /// </summary>
    public static MainHeroHead Instance { get { if(!isLoadComplete) return null;  if (instance == null) { GameObject obj = MainHeroHead.mainMenuGo; mainMenuGo.SetActive(true); DontDestroyOnLoad(obj); int bottom = ModuleManager.BottomDepth; CommonUtil.GetComponent<UIPanel>(obj.transform, string.Empty).depth = bottom; instance = obj.AddComponent<MainHeroHead>(); } return instance; } }
    private static MainHeroHead instance;
    Transform topParent;

    UIButton touxiangBtn;
    UITexture touxiangTexture;
    UILabel mingziLabel;

    UISprite tiliSprite;
    UILabel tiliLabel;
    UILabel jinbiLabel;
    UILabel goldLabel;
    UILabel vipLabel;
    UILabel zhanliLabel;
    UIButton worldMapBtn;     //世界地图
    UILabel mapAddress;          //地图名
    Transform stronger;
    Transform strongerBtn;

    Transform targetTf;

    Transform dp;

    Transform dpBtn;

    UIGrid grid_Left;

    AppOpenTips appOpenTips;
    public static bool isLoadComplete = false;
    private static GameObject mainMenuGo;

    static System.Action<GameObject, string> loadCallback;
    public static void Setup()
    {
        isLoadComplete = false;
        Main main = Main.Instance;
        string resName = "UI_MainHeroHead";
        // The callback is created once and reused by later Setup calls. Each call resets
        // isLoadComplete, so Instance returns null until the new load finishes.
        if (MainHeroHead.loadCallback == null)
        {
            MainHeroHead.loadCallback = delegate(GameObject go, string tag)
            {
                MainHeroHead.mainMenuGo = go;
                MainHeroHead.mainMenuGo.SetActive(false);
                UnityEngine.Object.DontDestroyOnLoad(MainHeroHead.mainMenuGo);
                MainHeroHead.isLoadComplete = true;
            };
        }
        main.StartLoad(resName, MainHeroHead.loadCallback);
    }

    public void Awake()
    {
        // initTransform must run first, because it creates appOpenTips and finds the buttons that
        // addEvent and the tip's Show use.
        initTransform();
        addEvent();
        appOpenTips.Show();
    }

    public void ShowOrHideAppOpenTips(bool b)
    {
        // The tip is moved off-screen instead of deactivated. AppOpenTips sets its own active
        // state on every update, so a SetActive call here would be undone.
        if (b)
        {
            appOpenTips.transform.localPosition = new Vector3(-360f, 470f, 0);
        }
        else
        {
            appOpenTips.transform.localPosition = new Vector3(-2360f, 470f, 0); 
        }
    }

    void initTransform()
    {
        stronger = base.transform.Find("topParent/grid_Left/stronger");
        strongerBtn = base.transform.Find("topParent/grid_Left/stronger/strongerBtn");
        dp = base.transform.Find("topParent/grid_Left/DP");
        dpBtn = base.transform.Find("topParent/grid_Left/DP/DPBtn");

        GuideUtils.AddGuideInfo(strongerBtn.gameObject, 96);

        targetTf = base.transform.Find("topParent/targetBtn");
        targetTf.gameObject.SetActive(false);
        topParent = base.transform.Find("topParent");
        // AppOpenTips is added at runtime, so its Awake runs here and subscribes to hero updates.
        appOpenTips = base.transform.Find("topParent/AppOpenTipsBtn").gameObject.AddComponent<AppOpenTips>();
        touxiangBtn = CommonUtil.GetComponent<UIButton>(topParent, "touxiangBtn");
        touxiangTexture = CommonUtil.GetComponent<UITexture>(topParent, "touxiangTexture");
        mingziLabel = CommonUtil.GetComponent<UILabel>(topParent, "mingziLabel");
        tiliSprite = CommonUtil.GetComponent<UISprite>(topParent, "tiliSprite");
        tiliLabel = CommonUtil.GetComponent<UILabel>(topParent, "tiliLabel");
        jinbiLabel = CommonUtil.GetComponent<UILabel>(topParent, "jinbiLabel");
        goldLabel = CommonUtil.GetComponent<UILabel>(topParent, "goldLabel");
        vipLabel = CommonUtil.GetComponent<UILabel>(topParent, "vipLabel");
        zhanliLabel = CommonUtil.GetComponent<UILabel>(topParent, "zhanliLabel");
        grid_Left = CommonUtil.GetComponent<UIGrid>(topParent, "grid_Left");

        worldMapBtn = CommonUtil.GetComponent<UIButton>(topParent, "worldMapBtn");
        mapAddress = CommonUtil.GetComponent<UILabel>(topParent, "worldMapBtn/mapAddress");

        // VIP label visibility is fixed at setup by Global.isOpenVip.
        vipLabel.gameObject.SetActive(Global.isOpenVip);

        ResizeUtil.AlignToTop(topParent.gameObject);

        // The stronger and DP entries are moved into the left grid, which lays them out when
        // Reposition is called.
        grid_Left.AddChild(stronger);
        grid_Left.AddChild(dp);

        // Add and remove events share one handler, which rechecks the current state instead of
        // relying on which event arrived.
        AppOpenManager.AddEventListener("ADD_RED_POINT", UpdateRedpoint);
        AppOpenManager.AddEventListener("REMOVE_RED_POINT", UpdateRedpoint);

        RedPoint redPoint = touxiangBtn.gameObject.GetComponent<RedPoint>();
    }

    private void UpdateRedpoint(BaseEvent be)
    {
        // With VIP closed, the red point is never added or removed here.
        if (!Global.isOpenVip) return;
        RedPoint redPoint = touxiangBtn.gameObject.GetComponent<RedPoint>();
        // The RedPoint component is added only when missing and destroyed when no longer needed,
        // so at most one exists on the button.
        if (AppOpenManager.IsHaveRedpint(69))
        {
            if (redPoint == null)
            {
                touxiangBtn.gameObject.AddComponent<RedPoint>();
            }
        }
        else if (redPoint != null)
        {
            Destroy(redPoint);
        }
    }

    void addEvent()
    {
        UIEventListener.Get(dpBtn.gameObject).onClick = OnDpClick;
        UIEventListener.Get(strongerBtn.gameObject).onClick = OnClickStronger;
        UIEventListener.Get(touxiangBtn.gameObject).onClick = OnTouxiangClick;
        UIEventListener.Get(touxiangTexture.gameObject).onClick = OnTouxiangTextureClick;
        UIEventListener.Get(worldMapBtn.gameObject).onClick = OnWorldMapClick;
        // The portrait reloads whenever the social panel's headIconId value changes.
        SocialInfoPanel.headIconId.OnValueChange += HeadIconId_OnValueChange;
    }


    private void HeadIconId_OnValueChange()
    {
        UpdateSex();
    }

    private void OnDpClick(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_DISTINGSHUED_PRIVILEGE);
    }

    private void OnClickStronger(GameObject obj)
    {
        GuideUtils.UpdateGuideInfo(obj);
        ModuleManager.Show(ModuleEnum.UI_StrongerPanel);
    }

    private void OnTouxiangClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_ACTOR_INFO);
    }

    private void OnTouxiangTextureClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_ACTOR_INFO);
        GuideUtils.UpdateGuideInfo(obj);
    }

    private void OnWorldMapClick(GameObject go)
    {
        // The world map opens only when it isn't already open, so repeated clicks don't stack
        // panels.
        if (ModuleManager.GetModuleByType(ModuleEnum.UI_WORLD_MAP_PANEL) == null)
        {
            ModuleManager.Show(ModuleEnum.UI_WORLD_MAP_PANEL);
        }
    }


    public void Hide()
    {
        gameObject.SetActive(false);
        TeamSearchPanel.Instance.Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.position = Global.GUIRootOffset;
        // Without actor data, Show leaves the header active but not redrawn and skips the team
        // search panel. The message appears only in debug mode.
        if (Global.ActorInfo == null)
        {
            if (Global.IsDebug)
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("用户数据为空"), 1.5f);
            return;
        }
        refreshUIDate();
        #region 跨服组队
        TeamSearchPanel.Instance.Show(transform);
        #endregion
    }

    public void refreshUIDate()
    {
        UpdateSex();
        UpdateNameAndLevel();
        UpdateForce((int)Global.ActorInfo.Force);
        UpdateVip();
        UpdateBaseResource();
        UpdateMap();
    }

    public void UpdateSex()
    {
        // The texture arrives later, so it is applied only if the widget still exists then.
        TextureLoader.Load(AssetUtil.GetHeroFightIconUrl((int)Global.ActorInfo.icon), (texture) =>
        {
            if (touxiangTexture != null)
                touxiangTexture.mainTexture = texture;
        });
    }

    public void UpdateNameAndLevel()
    {
        mingziLabel.text = "Lv." + Global.ActorInfo.Level.ToString() + " " + Global.ActorInfo.UserName.ToString();
    }

    public void UpdateForce(int force)
    {
        zhanliLabel.text = force.ToString();
    }

    public void UpdateVip()
    {
        vipLabel.text = "V" + Global.ActorInfo.VipLevel;
    }

    public void UpdateBaseResource()
    {

        jinbiLabel.text = CommonUtil.simplifyNum(Global.ActorInfo.Gold, false);
        goldLabel.text = CommonUtil.simplifyNum(Global.ActorInfo.Diamand);
        tiliLabel.text = Global.ActorInfo.Power.ToString() + "/" + Global.ActorInfo.MaxPower.ToString();
        // Bar width scales to 271 pixels and is capped there. Power 60 of 120 gives 135, while 150
        // of 120 gives 338, which is capped to 271.
        tiliSprite.width = Math.Min(271, (int)((float)Global.ActorInfo.Power / Global.ActorInfo.MaxPower * 271));

        // campId 1 and 2 each show their own sprite, and any other value hides both.
        base.transform.Find("topParent/campSprite_1").gameObject.SetActive(Global.ActorInfo.campId == 1);
        base.transform.Find("topParent/campSprite_2").gameObject.SetActive(Global.ActorInfo.campId == 2);
    }

    public void UpdateMap()
    {
        if (SceneManager.Instance.MapConf != null)
        {
            mapAddress.text = SceneManager.Instance.MapConf.mapName;
            // Known map names are tinted yellow, while the unknown-map text keeps whatever color
            // the label already had.
            mapAddress.color = new Color(1f, 0.9019608f, 0.19607843f);
        }
        else
        {
            mapAddress.text = LanguageXml.GetLanguage("未知地图");
        }
    }

    public void showTargetLevel()
    {
        if (targetTf != null)
            targetTf.gameObject.SetActive(true);

        if (stronger != null)
        {
            stronger.gameObject.SetActive(true);
            // The grid is repositioned so it closes or opens gaps after visibility changes.
            grid_Left.Reposition();
        }

        if (dp != null)
        {
            dp.gameObject.SetActive(true);
        }

        grid_Left.Reposition();
    }

    public void hideTargetLevel()
    {
        if (targetTf != null)
            targetTf.gameObject.SetActive(false);

        if (stronger != null)
            stronger.gameObject.SetActive(false);

        if (dp != null)
        {
            dp.gameObject.SetActive(false);
        }

        grid_Left.Reposition();
    }
}
