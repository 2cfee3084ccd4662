/*
 * Shows the loading bar while scene assets load, then loads the target level asynchronously. Awake
 * sizes the GUI camera, subscribes to the asset manager's "complete" event and starts the asset
 * load. Every frame, Update writes the asset loading progress into the bar and its title.
 * onAssetLoaded sets a flag, and Update then waits for the bar's loading effect to finish before
 * it calls LoadLevelAsync, which picks a level name from the current scene type.
 */
#region using
using UnityEngine;

#endregion

/// <summary>
/// 登录时 游戏主场景资源加载
/// </summary>
public class LoadingScene : MonoBehaviour
{
    /// <summary>
    /// Title template: Update replaces "$num" with the whole-number percentage, so the localized
    /// text has to keep that token.
    /// </summary>
    private string loadingProgressStr = LanguageXml.GetLanguage("资源加载中...($num%)");

    /// <summary>
    /// 读条
    /// </summary>
    private LoadingBarPanel loadingBarPanel;

	private string targetLevel;
    /// <summary>
    /// 初始化进度
    /// </summary>
    private float progerssValue;
    private bool isCheckLoadingEffectPlayComplete;

	GameObject GUIRoot;

    #region 关卡加载

    private void Awake()
    {
		GameObject GUICamera = GameObject.Find("GUICamera");
		GUIRoot = GameObject.Find("GUIRoot");
		GUIRoot.transform.position = Global.GUIRootOffset;
		Camera guiCamera = GUICamera.GetComponent<Camera>();
		// Makes the view 1920 units wide at any aspect: on a 1920x1080 screen, 1920 * 1080 / 1920
		// / 2 = 540, so the view is 1080 units high.
		guiCamera.orthographicSize = 1920f * (float)(Screen.height) / (float)(Screen.width) / 2f;
        // The handler is in place before LoadAsset starts, so a "complete" raised during that call
        // is not lost.
        SceneAssetsManager.AddEventListener("complete", onAssetLoaded);
        SceneAssetsManager.LoadAsset();
        loadingBarPanel = LoadingBarPanel.Instance;
        loadingBarPanel.UpdateProgress(progerssValue);
        isCheckLoadingEffectPlayComplete = false;
        progerssValue = 0;
        Main.GC();
    }

    public void OnDestroy()
    {
        loadingBarPanel = null;
    }

    private void Update()
    {
        float progress = 0;
       
        if (SceneAssetsManager.isLoadCompleted && Application.GetStreamProgressForLevel(targetLevel) == 1)
        {
            progress = 1;
        }
        else
        {
            progress = SceneAssetsManager.LoadingProgress;
        }

        loadingBarPanel.UpdateProgress(SceneAssetsManager.LoadingProgress);
        // The percentage is truncated, so 0.999 shows as 99 and the title only reads 100 once
        // LoadingProgress reaches 1.
        int progressNum = (int)(SceneAssetsManager.LoadingProgress * 100);
        loadingBarPanel.UpdateTitle(loadingProgressStr.Replace("$num", progressNum.ToString()));

        if (isCheckLoadingEffectPlayComplete && loadingBarPanel.IsLoadingEffectPlayComplete)
        {
            // The flag is cleared first, so the level load starts once even though the effect
            // stays complete on later frames.
            isCheckLoadingEffectPlayComplete = false;
            LoadLevelAsync();
        }
    }

    #endregion

    private void onAssetLoaded(BaseEvent evt)
    {
        SceneAssetsManager.RemoveEventListener("complete", onAssetLoaded);

        isCheckLoadingEffectPlayComplete = true; //资料加载完成，开始等待加载条播放完成
    }

    private void LoadLevelAsync()
    {
        // Scene types map to level names 100, 10000, 20000, 30000 and 40000; any other type leaves
        // targetLevel as it was.
        if(SceneManager.Instance.SceneType == SceneEnum.CITY)
        {
            targetLevel = "100";
		}
		else if(SceneManager.Instance.SceneType == SceneEnum.BATTLE)
		{
			targetLevel = "10000";
		}
		else if(SceneManager.Instance.SceneType == SceneEnum.ACTIVE)
		{
			targetLevel = "20000";
		}
		else if(SceneManager.Instance.SceneType == SceneEnum.ROLE)
		{
			targetLevel = "30000";
		}
		else if(SceneManager.Instance.SceneType == SceneEnum.RECRUIT)
		{
			targetLevel = "40000";
		}

        Application.LoadLevelAsync(targetLevel);
    }
}
