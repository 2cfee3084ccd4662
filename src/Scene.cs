using UnityEngine;

/// <summary>
/// Base of the level scripts (MapScene, RoleScene, BattleScene, RecruitScene): the script on a
/// level's root. Awake makes it SceneManager's current scene and finds what screens and scene
/// objects hang under: the GUI camera, the UI layer under GUIRoot, the main camera, the loaded map
/// and the build parent, then dispatches SceneEvent_LoadComplete (the level is loaded: the city's
/// Awake shows the screens queued for it after that, FubenPanel's among them). Start runs InitMap and then LoadCompleted, which hides the loading bar,
/// sets up the prefab pool (unless the subclass turned these off to do them later, as the battle
/// does) and tells SceneManager the load is over.
/// </summary>
public class Scene : MonoBehaviour
{
    public UILayer UILayer;

    public Camera GUICamera;

    /// <summary>
    /// NGUI's event camera on the GUI camera; screens and effects parent to its transform.
    /// </summary>
    public UICamera UICamera;

    /// <summary>
    /// The camera that renders the level; SceneManager turns it off while a full screen is shown.
    /// </summary>
    public Camera ContentMainCamera;

    /// <summary>
    /// The map prefab SceneAssetsManager loaded for this level.
    /// </summary>
    public GameObject mapAB;

    public GameObject BuildParent;

    protected bool isHideLoadingBarPanelImmediate = true;

    protected bool isSetPrefabPoolImmediate = true;

    private bool isLoadCompleted = false;

    public virtual void Awake()
    {
        SceneManager.Instance.Scene = this;

        GameObject guiRoot = GameObject.Find("GUIRoot");
        guiRoot.transform.position = Global.GUIRootOffset;
        GUICamera = guiRoot.transform.Find("GUICamera").GetComponent<Camera>();
        UICamera = GUICamera.GetComponent<UICamera>();
        if (UICamera == null)
        {
            UICamera = GUICamera.gameObject.AddComponent<UICamera>();
        }

        Transform layer = guiRoot.transform.Find("UILayer");
        if (layer == null)
        {
            GameObject layerGo = new GameObject("UILayer");
            layerGo.transform.parent = guiRoot.transform;
            layerGo.transform.localPosition = Vector3.zero;
            layerGo.transform.localScale = Vector3.one;
            layer = layerGo.transform;
        }
        UILayer = layer.GetComponent<UILayer>();
        if (UILayer == null)
        {
            UILayer = layer.gameObject.AddComponent<UILayer>();
        }

        ContentMainCamera = Camera.main;
        mapAB = SceneAssetsManager.mapAB;
        BuildParent = SceneManager.Instance.BuildParent;
        SceneManager.Instance.DispatchEvent(new SceneEvent(SceneEvent.LOAD_COMPLETE, this));
    }

    protected virtual void Start()
    {
        InitMap();
        LoadCompleted();
    }

    protected virtual void Update()
    {
        if (isLoadCompleted)
        {
            OnUpdate();
        }
    }

    /// <summary>
    /// Per-frame work of a subclass once the level is loaded.
    /// </summary>
    protected virtual void OnUpdate()
    {
    }

    /// <summary>
    /// Places the level's objects; subclasses add theirs and call this first.
    /// </summary>
    protected virtual void InitMap()
    {
        if (mapAB != null)
        {
            mapAB.SetActive(true);
        }
    }

    protected virtual void LoadCompleted()
    {
        isLoadCompleted = true;
        if (isHideLoadingBarPanelImmediate)
        {
            LoadingBarPanel.Instance.Hide();
        }
        if (isSetPrefabPoolImmediate)
        {
            PrefabPoolManager.Instance.Setup();
        }
        SceneManager.Instance.LoadComplete();
    }

    /// <summary>
    /// The level is being left (SceneManager.ClearMap disables the scene before the next load).
    /// </summary>
    public virtual void OnDisable()
    {
        StopAllCoroutines();
    }
}
