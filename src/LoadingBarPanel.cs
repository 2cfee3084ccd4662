using UnityEngine;

/// <summary>
/// The loading screen: a progress bar with a title line and a random tip. One instance, made from
/// the fixed prefab FixedModule/Prefabs/UI_LoadingBar on first use and kept across level loads.
/// Main shows it through the start (hot update, config, UI preload) and SceneManager/LoadingScene
/// through every map change; the scene (or FightManager in battle) hides it when loaded.
/// </summary>
public class LoadingBarPanel : MonoBehaviour
{
    /// <summary>
    /// Bar speed while catching up with the loaded progress, in bar lengths per second.
    /// </summary>
    private const float BAR_SPEED = 2f;

    private static LoadingBarPanel instance;

    private UISlider progressBar;
    private UILabel titleLabel;
    private UILabel tipsLabel;
    private UILabel sizeLabel;
    private GameObject hotUpdateBg;
    private GameObject normalBg;
    private GameObject fubenBg;

    private float targetProgress = 0f;
    private float shownProgress = 0f;

    public static LoadingBarPanel Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("FixedModule/Prefabs/" + ModuleEnum.UI_LoadingBar));
                go.name = ModuleEnum.UI_LoadingBar.ToString();
                GameObject.DontDestroyOnLoad(go);
                go.transform.position = Global.GUIRootOffset;
                instance = go.GetComponent<LoadingBarPanel>();
                if (instance == null)
                {
                    instance = go.AddComponent<LoadingBarPanel>();
                }
                go.SetActive(false);
            }
            return instance;
        }
    }

    private void Awake()
    {
        progressBar = transform.Find("progressBar").GetComponent<UISlider>();
        titleLabel = transform.Find("titleLabel").GetComponent<UILabel>();
        tipsLabel = transform.Find("tipsLabel").GetComponent<UILabel>();
        sizeLabel = transform.Find("sizeLabel").GetComponent<UILabel>();
        hotUpdateBg = transform.Find("hotUpdateBg").gameObject;
        normalBg = transform.Find("normalBg").gameObject;
        fubenBg = transform.Find("fubenBg").gameObject;
    }

    /// <summary>
    /// Opens the bar empty, with the background of the load type (LoadingType).
    /// </summary>
    public void Show(uint loadingType)
    {
        gameObject.SetActive(true);
        hotUpdateBg.SetActive(false);
        normalBg.SetActive(loadingType != LoadingType.FUBEN_FIGHTING);
        fubenBg.SetActive(loadingType == LoadingType.FUBEN_FIGHTING);
        sizeLabel.text = string.Empty;
        titleLabel.text = string.Empty;
        string tips = SingletonInstance<ConfigManager>.Instance.LoadingTips;
        tipsLabel.text = tips != null ? tips : string.Empty;
        targetProgress = 0f;
        shownProgress = 0f;
        progressBar.value = 0f;
    }

    /// <summary>
    /// The start's background, shown until the game's own screens are ready.
    /// </summary>
    public void ShowHotUpdateBg()
    {
        hotUpdateBg.SetActive(true);
        normalBg.SetActive(false);
        fubenBg.SetActive(false);
    }

    public void Hide()
    {
        if (this == null)
        {
            return;
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves the bar towards progress (0..1); the shown bar follows over the next frames.
    /// </summary>
    public void UpdateProgress(float progress)
    {
        targetProgress = Mathf.Clamp01(progress);
        if (targetProgress < shownProgress)
        {
            shownProgress = targetProgress;
            progressBar.value = shownProgress;
        }
    }

    /// <summary>
    /// True once the shown bar has reached a full load: LoadingScene waits for it before it
    /// starts the level.
    /// </summary>
    public bool IsLoadingEffectPlayComplete
    {
        get { return targetProgress >= 1f && shownProgress >= 1f; }
    }

    public void UpdateTitle(string title)
    {
        titleLabel.text = title;
    }

    /// <summary>
    /// Title of a start stage (0 checking the version, 1 comparing resources, 2 downloading,
    /// 3 download finished, 4 no update needed) with that stage's progress.
    /// </summary>
    public void UpdateTitle(int stage, float progress)
    {
        string title;
        switch (stage)
        {
            case 0:
                title = LanguageXml.GetLanguage("正在检查版本...");
                break;
            case 1:
                title = LanguageXml.GetLanguage("正在对比资源...");
                break;
            case 2:
                title = LanguageXml.GetLanguage("正在下载资源...");
                break;
            case 3:
                title = LanguageXml.GetLanguage("资源下载完成");
                progress = 1f;
                break;
            default:
                title = LanguageXml.GetLanguage("版本检查完成");
                progress = 1f;
                break;
        }
        titleLabel.text = title + "(" + (int)(Mathf.Clamp01(progress) * 100) + "%)";
        UpdateProgress(progress);
    }

    /// <summary>
    /// Size line of the download: size in KB of the current file, KB of it loaded, its progress,
    /// and the file count; isComplete clears the line.
    /// </summary>
    public void UpdateTitleOfHotUpdateSize(int size, float loadedSize, float progress, bool isComplete, string countStr)
    {
        if (isComplete)
        {
            sizeLabel.text = string.Empty;
            return;
        }
        sizeLabel.text = (int)loadedSize + "KB/" + size + "KB " + countStr;
    }

    public void UpdateTitleForConf(float progress)
    {
        titleLabel.text = LanguageXml.GetLanguage("正在加载配置...") + "(" + (int)(Mathf.Clamp01(progress) * 100) + "%)";
        UpdateProgress(progress);
    }

    public void UpdateTitleForMenu(float progress)
    {
        titleLabel.text = LanguageXml.GetLanguage("正在加载界面...") + "(" + (int)(Mathf.Clamp01(progress) * 100) + "%)";
        UpdateProgress(progress);
    }

    private void Update()
    {
        if (shownProgress < targetProgress)
        {
            shownProgress = Mathf.MoveTowards(shownProgress, targetProgress, BAR_SPEED * Time.unscaledDeltaTime);
            progressBar.value = shownProgress;
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
