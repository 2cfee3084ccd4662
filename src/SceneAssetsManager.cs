/*
 * Loads the assets of a large map in a fixed chain of callbacks and coroutines: the map prefab,
 * then the lightmap bundle and its XML index, then the preloadable buildings, then (on first load)
 * the boy and girl hero bundles, and for city scenes the A* graph data, ending with a COMPLETE
 * event. All state is static and shared across the chain, so LoadAsset must start each run and the
 * steps must run in this order. Each stage adds a weight to totalSize up front and adds it to
 * loadedSize when done, which drives LoadingProgress.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Pathfinding;

/// <summary>
/// 旧的大场景资源加载
/// </summary>
public class SceneAssetsManager
{

    /// <summary>
    /// Id of the lightmap now held in farMap and nearMap; it is set when a lightmap bundle is
    /// accepted and compared against the scene's lightmap id to decide whether to reload.
    /// </summary>
    public static string lightMapResId = string.Empty;
    #region 方法
    /// <summary>
    /// Resetting lightMapResId makes the next lightmap check compare against an empty id instead of
    /// the last loaded one.
    /// </summary>
    public static void Clear()
    {
        lightMapResId = string.Empty;
        isLoadingLightmap = false;
    }




    public static bool isLoading = false;//是否正在加载

    /// <summary>
    /// Per building id, the nodes whose load has started but whose completion has not yet consumed
    /// them; the completion callback only receives the id string, so it looks up the node's
    /// position, rotation and scale here.
    /// </summary>
    private static Dictionary<int, List<BuildNode>> loadingBuildMap = new Dictionary<int, List<BuildNode>>();

    public static GameObject mapAB = null;//大地图预设体
    public static GameObject aStarInitor = null;

    /// <summary>
    /// Loaded building instances grouped by id, kept across scene loads via DontDestroyOnLoad.
    /// </summary>
    public static Dictionary<int, List<GameObject>> preloadBuildMap = new Dictionary<int, List<GameObject>>();
    public static List<BuildNode> notPreloadBuildMap = new List<BuildNode>();

    /// <summary>
    /// loadCompletedBuildABIndex counts nodes finished (loaded or skipped), startLoadBuildABIndex
    /// counts nodes started; building loading ends when the finished count reaches the node count.
    /// </summary>
    private static int loadCompletedBuildABIndex = 0;
    private static int startLoadBuildABIndex = 0;

    public static XmlDocument configDoc = null;

    public static Texture2D[] farMap = null;   // 远 贴图 
    public static Texture2D[] nearMap = null;  // 近贴图

    /// <summary>
    /// Weight of each pending resource keyed by the tag its completion callback receives, so a
    /// callback can add exactly its own share to loadedSize.
    /// </summary>
    private static Dictionary<string, int> sizeMap = new Dictionary<string, int>();
    /// <summary>
    /// Starts at 1 rather than 0 so LoadingProgress never divides by zero; the extra 1 is only
    /// covered when LoadComplete sets loadedSize to totalSize.
    /// </summary>
    private static int totalSize = 1;
    private static float loadedSize = 0;
    public static bool isLoadCompleted = false;

    public static float LoadingProgress
    {
        get
        {
            // Example: a new map, a new lightmap, a first load and three buildings give totalSize
            // 1+1+1+2+3 = 8, so after the map prefab arrives the progress is 1/8 = 0.125.
            return loadedSize / totalSize;
        }
    }

    public static void LoadAsset()
    {
        isLoading = true;

        // Clearing the caches first resets totalSize to 1 and loadedSize to 0 before the weights
        // below are added.
        ClearMapCache();

        isLoadCompleted = false;
        isLoadingLightmap = false;

		int weight = 1;

        // 是不是与之前的地图一样
        if (CheckNeedLoadMap())
        {
			totalSize += weight;
			sizeMap.Add(SceneManager.Instance.MapResId.ToString(), weight);
        }

        if (CheckNeedLightMap())
        {
			totalSize += weight;
			sizeMap.Add(SceneManager.Instance.MapLightMapResId + "_lightmap", weight);
        }

        if (SceneManager.Instance.SyncLoadSceneStatusType == SceneManager.SyncLoadSceneStatus.IS_FIRST_LOAD)
        {
			totalSize += weight;
			sizeMap.Add(Global.BoyResId.ToString(), weight);
			totalSize += weight;
			sizeMap.Add(Global.GirlResId.ToString(), weight);
        }

        // 读取对应的建筑信息  
        MapElementConf config = SceneManager.Instance.MapElementConf;
        if (config != null)
        {
            if (config.buildNodes != null)
            {
                for (int k = 0; k < config.buildNodes.Count; k++)
                {
					BuildNode buildInfo = config.buildNodes[k];

					// Only buildings that will really be fetched are weighted; CheckNeedLoadBuild
					// uses the same skip rules as LoadBuildAB.
					if(CheckNeedLoadBuild(buildInfo))
					{
						totalSize += weight;
						string id = buildInfo.id.ToString();
						// A repeated building id is added to sizeMap once, because all its
						// instances complete under the same tag.
						if(!sizeMap.ContainsKey(id))
						{
							sizeMap.Add(id, weight);
						}
					}
                }
            }
        }

        // 加载地图prefab
        Main.Instance.StartCoroutine(LoadMapPrefab());
    }

	public static bool CheckNeedLoadMap(){
        // The prefab's name is set to the map id when loaded, so the name is what gets compared
        // with the scene's new map.
        return mapAB == null || SceneManager.Instance.CheckNewMapRepeat(mapAB.name) == false;
	}


	public static bool CheckNeedLightMap(){
        return SceneManager.Instance.CheckNewLightMapRepeat(lightMapResId) == false;
    }

	public static bool CheckNeedLoadBuild(BuildNode buildInfo){
		// Builds already held by BuildManager's cache are reused rather than loaded, so they carry
		// no weight.
		if (BuildManager.Instance.HasCacheBuild(buildInfo.id))
		{
			return false;
		}
        else if (buildInfo.id == 0 || buildInfo.isNeedPreload == false
								   || SingletonInstance<ConfigManager>.Instance.buildMap.ContainsKey(buildInfo.id))
        {
			return false;
		}

		// On any quality setting but HIGH, buildings BuildManager marks as hidden are not loaded
		// at all.
		if (SingletonInstance<SettingManager>.Instance.GameQuality != GameQualityType.HIGH && BuildManager.Instance.CheckNeedHide(buildInfo.id))
		{
			return false;
		}

		return true;
	}



    private static void ClearMapCache()
    {
        loadCompletedBuildABIndex = 0;
        startLoadBuildABIndex = 0;
        preloadBuildMap.Clear();
        notPreloadBuildMap.Clear();

        loadingBuildMap.Clear();

        sizeMap.Clear();

        totalSize = 1;
        loadedSize = 0;
    }

    // 加载需要的地图prefab
    private static IEnumerator LoadMapPrefab()
    {
        // Waiting one frame lets LoadAsset return before any load begins.
        yield return null;

        if (CheckNeedLoadMap())
        {
            Main.Instance.StartLoad(SceneManager.Instance.MapResId.ToString(), LoadMapPrefabComplete);
        }
        else
        {
            // The map is unchanged, so the existing prefab is passed straight to the completion
            // handler to keep the chain going.
            LoadMapPrefabComplete(mapAB, SceneManager.Instance.MapResId.ToString());
        }
    }

    private static void LoadMapPrefabComplete(GameObject go, String tag)
    {
        if (go != null)
        {
            // Only a different old prefab is destroyed; the same instance passed back from
            // LoadMapPrefab is kept.
            if (mapAB != null && mapAB != go)
            {
                UnityEngine.Object.Destroy(mapAB);
            }
            mapAB = go;
            mapAB.name = tag;
            mapAB.SetActive(true);
            MonoBehaviour.DontDestroyOnLoad(mapAB);
        }
        else
        {
            // A failed load still falls through and continues with the lightmap step, leaving
            // mapAB as it was.
            PopGetItem.ShowSimplePop("LoadMapPrefabComplete Fail...", 1.5f);
        }

        if(sizeMap.ContainsKey(tag))
        {
            loadedSize += sizeMap[tag];
        }

        // The lightmap step always follows, whether or not the map prefab loaded.
        Main.Instance.StartCoroutine(LoadLightmap());
    }
    
	private static bool isLoadingLightmap = false;
	private static AssetBundleRequest mapLightmapRequest = null;
    private static IEnumerator LoadLightmap()
    {
        yield return null;
		
		string mapLightMapResIdKey = SceneManager.Instance.MapLightMapResId + "_lightmap";
        // On a new lightmap the old textures and config are dropped before the bundle request;
        // otherwise the lightmap step is skipped and building loading begins.
        if (SceneManager.Instance.CheckNewLightMapRepeat(lightMapResId) == false)
        {
			configDoc = null;
			farMap = null;
			nearMap = null;

			Main.Instance.StartLoadNoDepend(mapLightMapResIdKey, "Map", LoadLightmapComplete, true);
        }
        else
        {
			isLoadingLightmap = false;
			LoadBuild();
        }
    }

	private static void LoadLightmapComplete(AssetBundle assetBundle, String tag)
	{
        // The flag stops a second callback from starting another parse while one is already being
        // queued.
        if (isLoadingLightmap == false)
        {
            isLoadingLightmap = true;
            lightMapResId = SceneManager.Instance.MapLightMapResId.ToString();

            Main.Instance.StartCoroutine(LoadAsyncLightmap(assetBundle, tag));
        }
	}
	

	private static IEnumerator LoadAsyncLightmap(AssetBundle assetBundle, String tag)
	{
		isLoadingLightmap = false;
        string mapLightMapResIdKey = SceneManager.Instance.MapLightMapResId + "_lightmap";
		if (assetBundle != null)
		{
			// The bundle's "config" TextAsset is an XML index of the lightmap textures held in the
			// same bundle.
			mapLightmapRequest = assetBundle.LoadAsync("config", typeof(TextAsset));

			yield return mapLightmapRequest;
			// The lightmap weight is credited once the request yields, before the XML is read.
			if(sizeMap.ContainsKey(mapLightMapResIdKey))
			{
				loadedSize += sizeMap[mapLightMapResIdKey];
			}

			if(mapLightmapRequest.isDone == true)
			{
				if (mapLightmapRequest.asset != null)
				{
					TextAsset configTxt = UnityEngine.Object.Instantiate(mapLightmapRequest.asset) as TextAsset;

					configDoc = new XmlDocument();
					// A null XmlResolver keeps LoadXml from fetching any external entities or
					// DTDs.
					configDoc.XmlResolver = null;
					configDoc.LoadXml(configTxt.text);

					XmlNode xmlRoot = configDoc.SelectSingleNode("root");
					XmlNodeList fileList = xmlRoot.SelectSingleNode("lightMapFiles").ChildNodes;
					int cnt = fileList.Count;
					// Arrays are sized by the number of file entries, and each entry's idx
					// attribute picks its slot, so idx must be below that count; an empty far or
					// near attribute leaves its slot null.
					farMap = new Texture2D[cnt];
					nearMap = new Texture2D[cnt];

					foreach (XmlElement file in fileList)
					{
						string farName = file.GetAttribute("far");
						string nearName = file.GetAttribute("near");
						int idx = int.Parse(file.GetAttribute("idx"));

						if (farName != null && farName != string.Empty)
						{
							farMap[idx] = assetBundle.Load(farName, typeof(Texture2D)) as Texture2D;
							MonoBehaviour.DontDestroyOnLoad(farMap[idx]);
						}
						if (nearName != null && nearName != string.Empty)
						{
							nearMap[idx] = assetBundle.Load(nearName, typeof(Texture2D)) as Texture2D;
							MonoBehaviour.DontDestroyOnLoad(nearMap[idx]);
						}
					}
				}
                else
                {
	                if (Global.IsDebug)
                    PopGetItem.ShowSimplePop("lightMap is null. " + mapLightMapResIdKey, 1.5f);
                }
                // Unload(false) frees the bundle itself while keeping the textures already loaded
                // from it.
                assetBundle.Unload(false);
                mapLightmapRequest = null;
                //读取地图灯光数据完成

                LoadBuild();
			}
		}
		else
		{
            if (Global.IsDebug)
            {
                PopGetItem.ShowSimplePop("lightMap is null. " + mapLightMapResIdKey, 1.5f);
             }
            mapLightmapRequest = null;
            LoadBuild();
        }

		
	}

    // 得到所有的未合并的build
    private static void LoadBuild()
    {
        AddBuild();
    }

    private static void  AddBuildNode(BuildNode buildNode)
    {
        List<BuildNode> list;
        // Nodes sharing an id are queued in start order, so GetBuildNode hands them out first-in
        // first-out.
        if (loadingBuildMap.ContainsKey(buildNode.id))
        {
            list = loadingBuildMap[buildNode.id];
        }
        else
        {
            list = new List<BuildNode>();
            loadingBuildMap.Add(buildNode.id, list);
        }
        list.Add(buildNode);
    }

    private static BuildNode GetBuildNode(int id)
    {
        List<BuildNode>list= loadingBuildMap[id];
        // Assumes a node for this id was queued by AddBuild before its load was started.
        BuildNode node = list[0];
        list.Remove(node);
        return node;
    }

    private static void AddBuild()
    {
        MapElementConf config = SceneManager.Instance.MapElementConf;
        // Each call starts up to three more nodes; every finished or skipped node calls back here,
        // so loading continues until all nodes have finished, then the else branch runs once.
        if (config != null && config.buildNodes != null && loadCompletedBuildABIndex < config.buildNodes.Count)
        {
            // 一次加载三个
            for (int i = 0; i < 3; i++)
            {
                if (startLoadBuildABIndex < config.buildNodes.Count)
                {
                    BuildNode buildInfo = config.buildNodes[startLoadBuildABIndex];
                    startLoadBuildABIndex++;

                    AddBuildNode(buildInfo);
                    // The coroutine waits a frame before loading, so all three starts are
                    // registered before any of them can complete.
                    Main.Instance.StartCoroutine(LoadBuildAB(buildInfo));
                }
            }
        }
        else
        {
            // 丢掉重复的建筑
            BuildManager.Instance.ClearMoreRepeatBuild();
            if (SceneManager.Instance.SyncLoadSceneStatusType == SceneManager.SyncLoadSceneStatus.IS_FIRST_LOAD)
            {
                Main.Instance.StartCoroutine(Main.Instance.StartLoadAB(Global.BoyResId.ToString(), LoadHeroBoyComplete));
            }
            else
            {
                LoadComplete();
            }
        }
    }

	private static IEnumerator LoadBuildAB(BuildNode buildInfo){
		yield return null;
		GameObject build = BuildManager.Instance.GetCacheBuild(buildInfo.id);
		if(build != null){
			// A cached build completes under its own name as tag, which is expected to be its id.
			LoadBuildABComplete(build, build.name);
			yield break;
		}
		
		// Nodes that are not preloaded or that appear in ConfigManager's buildMap are recorded in
		// notPreloadBuildMap and counted as finished without loading.
		if (buildInfo.isNeedPreload == false || SingletonInstance<ConfigManager>.Instance.buildMap.ContainsKey(buildInfo.id) == true)
        {
			loadCompletedBuildABIndex++;
            notPreloadBuildMap.Add(buildInfo);

            AddBuild();
            yield break;
		}
		
		if (buildInfo.id == 0)
		{
			loadCompletedBuildABIndex++;
			AddBuild();

			yield break;
		}
	
		if (SingletonInstance<SettingManager>.Instance.GameQuality != GameQualityType.HIGH && BuildManager.Instance.CheckNeedHide(buildInfo.id))
		{
			loadCompletedBuildABIndex++;
			AddBuild();
			yield break;
		}
		
        // LoadBuildABComplete will receive the id string as its tag.
        Main.Instance.StartLoad(buildInfo.id.ToString(), LoadBuildABComplete);
    }

    private static void LoadBuildABComplete(GameObject build, String tag)
    {
		
        if (build != null)
        {
            build.name = tag;
			
			if(sizeMap.ContainsKey(tag))
			{
				loadedSize += sizeMap[tag];
			}

            // The tag is the building id, used to take the matching queued node and place the
            // instance at its stored transform.
            int id = int.Parse(tag);
            BuildNode buildInfo = GetBuildNode(id);
            List<GameObject> li = null;
            if (preloadBuildMap.ContainsKey(id) == false)
            {
                li = new List<GameObject>();
                preloadBuildMap.Add(id, li);
            }
            else
            {
                li = preloadBuildMap[id];
            }

            build.transform.position = buildInfo.pos;
            build.transform.rotation = buildInfo.rotation;
            build.transform.localScale = buildInfo.scale;

            MonoBehaviour.DontDestroyOnLoad(build);

            li.Add(build);
        }

        // Counted as finished even when build is null, so one failed load does not stall the
        // chain.
        loadCompletedBuildABIndex++;
        AddBuild();
    }

    private static void LoadHeroBoyComplete(AssetBundle ab, String name)
    {
		// The boy bundle's weight is credited and the girl bundle is requested only after it, so
		// both load in sequence.
		loadedSize += sizeMap[Global.BoyResId.ToString()];
		Main.Instance.StartCoroutine(Main.Instance.StartLoadAB(Global.GirlResId.ToString(), LoadHeroGirlComplete));
    }

    private static void LoadHeroGirlComplete(AssetBundle ab, String name)
    {
		loadedSize += sizeMap[Global.GirlResId.ToString()];
		LoadComplete();
    }

    private static void LoadComplete()
    {
        isLoading = false;

        if (SceneManager.Instance.SceneType == SceneEnum.CITY)
        {
			// The A* graph is reloaded only when none exists or its object's name, set to the map
			// id, no longer matches the new map.
			if(aStarInitor == null || SceneManager.Instance.CheckNewAstarDataRepeat(aStarInitor.name) == false)
			{
	            if (aStarInitor == null)
	            {
	                aStarInitor = new GameObject();
	                MonoBehaviour.DontDestroyOnLoad(aStarInitor);
	            }

				var mapId = SceneManager.Instance.MapResId;
	            aStarInitor.name = mapId.ToString();

				// The graph bytes are read from the map id's "Conf" entry and loaded into an
				// AstarPath component on the persistent object, which is created if missing.
				Main.Instance.StartLoadBytes(mapId.ToString(), "Conf", (bytes, tag) =>
	            {
	                var astarpath = aStarInitor.GetComponent<AstarPath>();
	                if (astarpath == null)
	                {
	                    astarpath = aStarInitor.AddComponent<AstarPath>();
	                }

	                astarpath.astarData.LoadFromCache(bytes);
	                // 地图初始化完成
	                isLoadCompleted = true;

					// Setting loadedSize to totalSize covers the initial 1 in totalSize so
					// LoadingProgress reports exactly 1.
					loadedSize = totalSize;
					
	                DispatchEvent(new BaseEvent(COMPLETE));
	            });
			}
			else
			{
                // 地图初始化完成
                isLoadCompleted = true;
				loadedSize = totalSize;
                DispatchEvent(new BaseEvent(COMPLETE));
			}
        }
        else
        {
            // 地图初始化完成
            isLoadCompleted = true;

			loadedSize = totalSize;

            DispatchEvent(new BaseEvent(COMPLETE));
        }
    }
    #endregion
    #region 事件接口
    /// <summary>
    /// Event type dispatched once a map load has fully finished.
    /// </summary>
    public const string COMPLETE = "complete";

    private static EventDispatcher dispather = new EventDispatcher();

    public static bool HasEventListener(string type)
    {
        return dispather.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        dispather.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        dispather.RemoveEventListener(type, listener);
    }

    public static void DispatchEvent(BaseEvent evt)
    {
        dispather.DispatchEvent(evt);
    }

    #endregion
}
