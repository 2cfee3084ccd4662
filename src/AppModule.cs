/*
 * Base behaviour for UI panels. Awake wires an optional "mask" child to close the panel, runs the
 * OnAwake hook and may schedule a GC. Show stores the data, fills in the module type, parents and
 * resets the transform, applies the player and scene options, activates the object, then calls
 * OnShow. Hide runs TryDestroy, restores the scene, cancels the pending GC and either destroys the
 * object or keeps it inactive as a cache. The isHide flag links Show, Hide and OnDestroy so that
 * OnHide runs once per Show.
 */
using UnityEngine;
using System;

public class AppModule:MonoBehaviour
{
	private ModuleEnum type;
    protected Transform mask;
    protected object data;
    protected bool isStopTracking = false;
	/// <summary>
	/// 是否在Show的时候进行gc
	/// </summary>
	protected bool isTryGC = false;
	
    /// <summary>
    /// 缓存机制 
    /// </summary>
    protected bool isNeedCache = false;

    /// <summary>
    /// NonSerialized keeps Unity from overwriting these defaults with serialized values.
    /// </summary>
    [NonSerialized]
    public float startCacheTime = 0f;

    [NonSerialized]
    public float maxCacheTime = 30f;

    /// <summary>
    /// 是否在打开的时候隐藏玩家
    /// </summary>
    protected bool isHidePlayerWhenShow = false;
	
	/// <summary>
	/// 是否在打开的时候隐藏场景
	/// </summary>
	protected bool isHideSceneWhenShow = false;
	
    /// <summary>
    /// 是否开启开窗动画
    /// </summary>
    protected bool isShowOpenEffect = false;

    /// <summary>
    /// 加载预加载精灵所用数据
    /// </summary>
    public ModulePreloadGridConf modulePreloadGridConf;

    /// <summary>
    /// 是否缓存时改变地图就删掉
    /// </summary>
    protected bool isDestroyByChangeMap = true;

    #region for gc

    /// <summary>
    /// 延迟GC时间 
    /// </summary>
    protected float isTryGCDelay = 1.5f;

    #endregion
    /// <summary>
    /// 标示是否为lua中的module
    /// default:empty 
    /// 若在lua中创建module,使用该字段标示module类型
    /// </summary>
    private string typeOfLuaModule = string.Empty;

	public void Awake()
	{
		mask = transform.Find("mask");
		if(mask != null) 
		{
			// Doubles x and y and keeps z at 1.
			mask.transform.localScale = new Vector3(2f, 2f, 1f) ;
			// A mask click goes through OnClosePanel to the virtual OnClose, which calls Hide by
			// default.
			UIEventListener.Get(transform.Find("mask").gameObject).onClick = OnClosePanel;
		}
		
		OnAwake();
		
		if(isTryGC)
		{
			if(isTryGCDelay>0)
			{
				// Hide passes the same TryGC to SetTimeout.Clear.
				SetTimeout.Start(TryGC,isTryGCDelay,true);
			}
			else
			{
				TryGC();
			}
		}
	}
	/// <summary>
	/// 界面显示代码
	/// </summary>
	/// <param name="obj"></param>
    public void Show(object obj = null)
	{
		data = obj;
		// Example: an object named "Bag(Clone)" splits to "Bag" and parses to that enum member.
		// Enum.Parse throws if no member matches. Lua modules skip this step.
		if(type == ModuleEnum.UI_NONE && string.IsNullOrEmpty(typeOfLuaModule))
		{
			string[] s = gameObject.name.Split('(');// hard code
			            type = (ModuleEnum)Enum.Parse(typeof(ModuleEnum),s[0]);
		}

		if(!isDestroyByChangeMap)
		{
			DontDestroyOnLoad(gameObject);
		}
		else if(IsCanPushModuleInGUIRoot)
     	{
			transform.parent = SceneManager.Instance.Scene.UILayer.transform;
		}
        
		// With no parent, localPosition is the world position, so the panel is placed at the GUI
		// root offset.
		if(transform.parent == null)	
		{
			transform.localPosition = Global.GUIRootOffset;
		}
		else
		{
			transform.localPosition = Vector3.zero;
		}
		transform.localScale = Vector3.one;
		
        // Marks the panel as shown so that TryDestroy will run OnHide.
        isHide = false;
		
        if( isStopTracking && type!=ModuleEnum.UI_NONE)
        {
            PlayerManager.Instance.StopTracking();
        }

        // Both flags are needed to hide the scene, but Hide restores it on isHidePlayerWhenShow
        // alone.
        if(isHidePlayerWhenShow && isStopTracking)
        {
            SceneManager.Instance.HideAll();
        }
        
		gameObject.SetActive(true);
        
		OnShow();
	}

    bool IsCanPushModuleInGUIRoot
    {
        get { return isPushModuleInGUIRoot && SceneManager.Instance.Scene != null && SceneManager.Instance.Scene.UILayer != null; }
    }

	protected virtual void OnDestroy()
	{
		TryDestroy();
	}
    
    /// <summary>
    /// The isHide guard runs OnHide at most once, whichever of Hide or OnDestroy comes first.
    /// ModuleManager.Remove runs on every call.
    /// </summary>
    private void TryDestroy()
	{
        if(!isHide)
        {
            isHide = true;
            OnHide();
        }
        ModuleManager.Remove(type,typeOfLuaModule);
	}
	
    public virtual void Hide()
    {
        TryDestroy();
		
		if(isHidePlayerWhenShow)
        {
            SceneManager.Instance.ShowAll();
        }

        SetTimeout.Clear(TryGC);

        if(this.gameObject != null)
        {
            if(!isNeedCache)
            {
                Destroy(this.gameObject);
            }
            else
            {
                // A cached panel survives scene loads and is detached and inactive until it is
                // shown again.
                DontDestroyOnLoad(this.gameObject);
                this.gameObject.SetActive(false);
                this.gameObject.transform.parent = null;
            }
        }
        modulePreloadGridConf = null;
    }
	
	public ModuleEnum Type
	{
		get{return type;}
		set{type = value;}
	}
	public string TypeOfLuaModule
	{
		get{return typeOfLuaModule;}
		set{typeOfLuaModule = value;}
	}
	protected void OnClosePanel(GameObject go)
	{
		OnClose();
	}
	
	private void TryGC()
	{
		Main.GC();
	}
	
	protected virtual void OnAwake(){}
	
	protected virtual void OnShow(){}
	
	protected virtual void OnHide(){}
	
	protected virtual void OnClose()
	{
        Hide();
	}
    
    public bool IsNeedCache
    {
        get{return isNeedCache;}
        set{isNeedCache = value;}
    }
    /// <summary>
    /// Starts true, so a module destroyed without ever being shown skips OnHide.
    /// </summary>
    private bool isHide = true;

    /// <summary>
    /// 模块 是否已经摧毁或正在摧毁
    /// </summary>
    public bool IsHide
    {
        get { return isHide; }
        set { isHide = value; }
    }
    protected bool isPushModuleInGUIRoot = true;
    //用来防止被打tips的时候打开DOUCanvasModule界面关闭
    protected bool isHideSelf = true;
    /// <summary>
    /// 判断界面关闭的时候关闭自己
    /// </summary>
    public bool IsHideSelf
    {
        get { return isHideSelf; }
        set {isHideSelf = value; }
    }
}
