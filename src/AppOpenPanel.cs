/*
 * Announces a newly opened feature. It shows the feature's text and icon, then flies a copy of the
 * icon to the matching toolbar entry. OnShow reads the feature id from the module data, loads its
 * icon and starts a 5 s timer. Both a click on the background and the timer run OnBgClick.
 * OnBgClick finds the toolbar target, hides this panel and tweens a separate top-depth panel
 * holding the icon copy. When the tween finishes, or at once when no target is found,
 * OnTweenFinish refreshes the toolbar, checks for the next new feature and hides this panel.
 */
using UnityEngine;


public class AppOpenPanel : AppModule {

    private int appID;
    private UITexture iconTexture;
    private UILabel introLabel;

    private GameObject iconPanel;

    protected override void OnAwake()
    {
        iconTexture = CommonUtil.GetComponent<UITexture>(transform, "iconTexture");
        introLabel = CommonUtil.GetComponent<UILabel>(transform,"introLabel");

        UIEventListener.Get(transform.Find("bgSprite").gameObject).onClick = OnBgClick;

        transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击任意位置关闭");
    }

    protected override void OnShow()
    {
        isStopTracking = true;
        // The module data must be a boxed int that is a key of appOpenConfMap, or the dictionary
        // lookup throws.
        appID = (int)data;
        AppOpenConf appOpenConf = SingletonInstance<ConfigManager>.Instance.appOpenConfMap[appID];

        introLabel.text = appOpenConf.intro;
        SetTimeout.Start( OnTimeout,5, true);
        // spriteName holds a numeric item id as text, and it is parsed to build the icon URL.
        TextureLoader.Load(AssetUtil.GetItemIconUrl(int.Parse(appOpenConf.spriteName)), OnLoad);
    }

    private void OnLoad(Texture2D texture)
    {
        if (iconTexture != null && texture != null)
        {
            iconTexture.mainTexture = texture;
            iconTexture.width = texture.width;
            iconTexture.height = texture.height;
        }
    }

    protected override void OnHide()
    {
        SetTimeout.Clear(OnTimeout);
        GameObject.DestroyImmediate(iconPanel);
        // OnHide runs for every close, whether from the tween or elsewhere, so the timer and the
        // flying icon are cleared here as well.
        ModuleManager.showDelayPanelNow();
    }

    private void OnBgClick(GameObject go)
    {
        AppOpenConf appOpenConf = SingletonInstance<ConfigManager>.Instance.appOpenConfMap[appID];
        AppInfo appInfo;
        
        // Three ways to find the toolbar target. If hotUpdate is above 0, the object at the
        // config's path gets a new AppInfo and is activated. If parentID is 0, the feature's own
        // entry is used. Otherwise the parent feature's entry is used.
        if (appOpenConf.hotUpdate > 0)
        {
            appInfo = Toolbar.Instance.transform.Find(appOpenConf.path).gameObject.AddComponent<AppInfo>();
            appInfo.id = appOpenConf.id;
            appInfo.needRedPoint = true;
            appInfo.transform = Toolbar.Instance.transform.Find(appOpenConf.path);
            appInfo.transform.gameObject.SetActive(true);
        }
        else if (appOpenConf.parentID == 0)
        {
            appInfo = Toolbar.Instance.GetAppInfo(appID);
        }
        else 
        { 
            appInfo = Toolbar.Instance.GetAppInfo(appOpenConf.parentID);
        }
		// Clearing the timer here keeps a click and the 5 s timeout from running this twice.
		SetTimeout.Clear(OnTimeout);
        if (appInfo != null && appInfo.transform != null)
        {
            iconPanel = new GameObject();
            CommonUtil.RecursiveAndSetLayer(iconPanel, "NGUI");
            UIPanel panel = iconPanel.AddComponent<UIPanel>();
            // The flying icon lives in its own UIPanel at TopDepth. It copies the already loaded
            // texture and size, so it still draws after this panel is deactivated below.
            panel.depth = ModuleManager.TopDepth;

            GameObject icon = new GameObject();
            icon.transform.parent = iconPanel.transform;
            CommonUtil.RecursiveAndSetLayer(icon, "NGUI");
            UITexture tex = icon.AddComponent<UITexture>();
            tex.mainTexture = iconTexture.mainTexture;
            tex.width = iconTexture.width;
            tex.height = iconTexture.height;

            TweenPosition tween = iconPanel.AddComponent<TweenPosition>();
            iconPanel.transform.localPosition = Global.GUIRootOffset;
            tween.from = iconPanel.transform.localPosition;
            // The tween runs 0.5 s, from the GUI root offset to the toolbar entry's position, and
            // calls OnTweenFinish when it ends.
            tween.to = appInfo.transform.position;
            tween.duration = 0.5f;
            tween.AddOnFinished(OnTweenFinish);
            tween.Play(true);


            if (this != null && this.gameObject != null)
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            OnTweenFinish();
        }
    }

    private void OnTimeout()
    {
        // A timeout takes the same path as a click, and go is null because OnBgClick never reads
        // it.
        OnBgClick(null);
    }

    private void OnTweenFinish()
    {
        Toolbar.Instance.UpdateApp();
        AppOpenManager.CheckNewApp(null);
        // The check on this skips Hide when the module has already been destroyed before the tween
        // ended.
        if (this != null)
        {
            Hide();
        }
        GameObject.DestroyImmediate(iconPanel);
    }
}
