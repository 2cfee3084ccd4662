/*
 * Tracks the current map's buildings and steers the hero to a chosen one. Setup creates the lists
 * and hooks the money tree message and the drink activity event. Map loading then feeds builds in
 * through AddNotPreloadBuild and AddPreloadBuild, and Clear empties them for the next scene. Money
 * tree and drink builds are kept as parked models while inactive and become live builds when the
 * server or the activity opens them. seekBuild finds the target's map, then targets the build
 * directly, loads its map, or walks a waypoint chain through StartPath and StartNewPath until
 * AutoWalkToBuild can set the build as the target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//导入建筑配置，收集交互建筑ID，管理重复建筑
//自动寻找建筑
public class BuildManager : EventDispatcher
{
	private static BuildManager instance;
	
	/// <summary>
	/// VIP level from which seekBuild loads the target map directly instead of walking waypoints.
	/// </summary>
	private const int directToMapLevel=6;
	
	public enum BuildActionType{
		close = 101,
		opening = 102,
		open = 103
	}
	
	public enum BuildType{
		none = 0,
		cangbaotu = 1,
		task = 2,
		zhenYing = 3,
		baoXiang = 4,
		coin = 5,
		moneyTree = 6,
		drink = 7,
	}
	
	//全部建筑
	private Dictionary<int,GameObject> buildMap;
	
	private List<Build> buildList;
	private List<Build> repeatBuildList;
	/// <summary>
	/// Holds a hidden GameObject and the time it was stored; assigning Build deactivates the object
	/// and restarts the clock.
	/// </summary>
	private class BuildCacheItem{
		private GameObject build;
		private float startTime;
		/// <summary>
		/// Seconds before TryDestroy frees the object: 3*60 = 180, so an item stored at Time.time
		/// 10 is destroyed on the first check at or after 190.
		/// </summary>
		public float maxCacheTime = 3*60;
		
		public GameObject Build{
			set{
				build = value;
				build.SetActive(false);
				this.startTime = Time.time;
			}
			
			get{
				return build;
			}
		}
		
		/// <summary>
		/// Returns true only when the object was destroyed, so the caller knows to drop the item.
		/// </summary>
		public bool TryDestroy(){
			if(Time.time - startTime >= maxCacheTime){
				Object.Destroy(build);
				return true;
			}else{
				return false;
			}
		}
	}
	/// <summary>
	/// Hidden objects that GetCacheBuild can reuse by name until CheckIsDestroyCacheBuild expires
	/// them.
	/// </summary>
	private List<BuildCacheItem> cacheBuildList;
	
	/// <summary>
	/// Subset of buildList whose model has a config entry; GetBuild and the money tree and drink
	/// removals search only this list.
	/// </summary>
	private List<Build> interactiveBuildList;
	
	// 隐藏的完成任务的npc
	private List<int> needHideBuildList;
	
	//副本拿到的宝物
	private List<string> baoXiangReward=new List<string>();
	
	//副本金币数量
	private int fubenCoin;
	
	//副本已开宝箱数量
	private int alreadyOpenBaoXiangNum;
	
	/// <summary>
	/// Remaining waypoints toward the target map; index 0 is the next one, and StartNewPath drops
	/// it at each step.
	/// </summary>
	private List<MapPathNode> _curPath=null;
	
	//当前打开的副本的摇钱树的建筑所在的地图
	private int currentMoneyTreeBuildMapID=0;
	
	//当前打开副本的摇钱树的建筑的index(控制摇钱树建筑开启和同步其他玩家我点开摇钱树之后的状态)
	private int currentMoneyTreeBuildIndex=-1;
	
	public ProtoMsg.stAckShakeMoneyPos_SC stAckShakeMoneyPos;
	
	//摇钱树建筑列表
	private List<BuildModel> moneyTreeBuildModelList;
	
	/// <summary>
	/// Parked drink model, held while the drink activity is closed so it can be added when the
	/// activity opens.
	/// </summary>
	private BuildModel currentDrinkActivityBuild;
	
	public BuildManager (){ 
		
	}
	
	/// <summary>
	/// Creates the instance lazily, but the lists stay null until Setup runs, so Setup must come
	/// before any build is added or searched.
	/// </summary>
	public static BuildManager Instance{
		get{
			if (instance == null){
				instance = new BuildManager();					
			}
			return instance;
		}		
	}
	
	public int AlreadyOpenBaoXiangNum
	{
		get { return alreadyOpenBaoXiangNum; }
		set { alreadyOpenBaoXiangNum = value; }
	}
	
	public int FubenCoin
	{
		get { return fubenCoin; }
		set { fubenCoin = value; }
	}
	
	public List<string> BaoXiangReward
	{
		get { return baoXiangReward; }
		set { baoXiangReward = value; }
	}
	
	
	/// <summary>
	/// Registers the handlers, then creates every list; the IDs added to needHideBuildList are the
	/// only ones CheckNeedHide reports.
	/// </summary>
	public void Setup(){
		ProtoManager.AddMsgListener<ProtoMsg.stAckShakeMoneyPos_SC>(onMoneyTreeOpenOrClose);
		
		DrinkActivityManager.Instance.AddEventListener("updateDrinkStatus",onShowOrHideDrinkBuild);
		
		buildMap = new Dictionary<int, GameObject>();
		moneyTreeBuildModelList = new List<BuildModel>();
		buildList = new List<Build>();
		repeatBuildList = new List<Build>();
		cacheBuildList = new List<BuildCacheItem>();
		interactiveBuildList = new List<Build>();
		needHideBuildList = new List<int>();
		
		needHideBuildList.Add(10000004);
		needHideBuildList.Add(10300001);
		needHideBuildList.Add(10300002);
		needHideBuildList.Add(11100001);
		needHideBuildList.Add(13000001);
		needHideBuildList.Add(13100001);
		needHideBuildList.Add(13200001);
		needHideBuildList.Add(13300001);
		needHideBuildList.Add(13400001);
		needHideBuildList.Add(13700001);
		needHideBuildList.Add(13800001);
	}
	
	/// <summary>
	/// When the activity opens, adds the parked drink build once and empties the slot; when it
	/// closes, RemoveDrinkBuild destroys the live build and parks its model again.
	/// </summary>
	private void onShowOrHideDrinkBuild(BaseEvent obj){
		if(DrinkActivityManager.Instance.IsDrinkActivityOpen){
			if(currentDrinkActivityBuild!=null){
				AddBuild(currentDrinkActivityBuild);
				currentDrinkActivityBuild=null;
			}
		}else{
			RemoveDrinkBuild();
		}
	}
	
	/// <summary>
	/// A state of true stores the opened tree's map and index and promotes the matching parked
	/// model; false removes the live tree and resets that state.
	/// </summary>
	private void onMoneyTreeOpenOrClose(BaseEvent baseEvent){
		ProtoEvent protoEvent=(ProtoEvent)baseEvent;
		
		stAckShakeMoneyPos=protoEvent.GetData<ProtoMsg.stAckShakeMoneyPos_SC>();
		
		if(stAckShakeMoneyPos.state){
			currentMoneyTreeBuildMapID=(int)stAckShakeMoneyPos.mapid;
			currentMoneyTreeBuildIndex=(int)stAckShakeMoneyPos.index;
			
			AddMoneyTreeBuild();
			
			MoneyTreeManager.Instance.IsGetMaxReward=false;
		}else{
			// Runs before the index is reset because RemoveMoneyTreeBuild matches the live tree by
			// currentMoneyTreeBuildIndex; with -1 it would find nothing.
			RemoveMoneyTreeBuild();
			
			currentMoneyTreeBuildMapID=0;
			currentMoneyTreeBuildIndex=-1;
			
			MoneyTreeManager.Instance.IsJoinMoneyTreeActive=false;
			
			PlayerManager.Instance.ClearMoneyTreeStatus();
		}
		
		MoneyTreeManager.Instance.applyMoneyTreePanelInfo();
	}
	
	public void CheckIsDestroyCacheBuild(){
		if(cacheBuildList != null){
			for(int i = 0; i < cacheBuildList.Count; i ++){
				
				BuildCacheItem buildCacheItem = cacheBuildList[i];
				
				if(buildCacheItem.TryDestroy()){
					// Steps back before the removal so the item that slides into slot i is not
					// skipped.
					i --;
					cacheBuildList.Remove(buildCacheItem);
				}
			}
		}
	}
	
	public void clearMapFubenInfo(){
		
		BaoXiangReward.Clear();
		AlreadyOpenBaoXiangNum=0;
		FubenCoin=0;
		
		BufferManager.SetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE,false);
	}
	
	public bool CheckNeedHide(int id){
		return !(needHideBuildList.IndexOf(id) == -1);
	}
	
	//根据ID获取交互建筑
	public Build GetBuild(int id){
		// Linear search that returns the first interactive build with a matching id, or null when
		// there is none.
		foreach(Build build in interactiveBuildList){
			if(build.Info.id == id){
				return build;
			}
		}
		return null;
	}
	
	//根据导出ID创建交互建筑
	public void AddNotPreloadBuild(BuildNode buildNode){
		
		// ActionResId starts as the node id and is replaced by the config resId when the build has
		// a config entry.
		BuildModel buildModel = new BuildModel();
		
		buildModel.id = (uint)buildNode.id;
		buildModel.ActionResId = buildNode.id;
		buildModel.position = buildNode.pos;
		buildModel.rotation = buildNode.rotation;
		buildModel.scale = buildNode.scale;
		
		if(SingletonInstance<ConfigManager>.Instance.buildMap.ContainsKey((int)buildModel.id)){
			buildModel.BuildConf = SingletonInstance<ConfigManager>.Instance.buildMap[(int)buildModel.id];
			buildModel.ActionResId = buildModel.BuildConf.resId;
		}else{
			buildModel.ActionResId = buildNode.id;
		}
		
		// A money tree stays parked unless it is the tree the server opened on this map; for
		// example, with map 5 and index 2 open, a model with index 3 is parked.
		if(buildModel.BuildConf!=null && buildModel.BuildConf.type == (int)BuildManager.BuildType.moneyTree && (SceneManager.Instance.MapID!=currentMoneyTreeBuildMapID || buildModel.BuildConf.index!=currentMoneyTreeBuildIndex)){
			
			moneyTreeBuildModelList.Add(buildModel);
		}else if(buildModel.BuildConf!=null && buildModel.BuildConf.type == (int)BuildManager.BuildType.drink){
			if(!SceneManager.Instance.IsInSelfCampMap)return;
			if(!DrinkActivityManager.Instance.IsDrinkActivityOpen){
				currentDrinkActivityBuild=buildModel;
			}else{
				AddBuild(buildModel);
			}
		}else{
			AddBuild(buildModel);
		}
	}
	
	//add寻路建筑到交互列表
	private void AddBuild(BuildModel buildModel){
		Build build = new Build();
		build.Info = buildModel;
		
		// Every build goes into buildList, but only builds with a config become interactive, so
		// GetBuild cannot find a build that has no config.
		buildList.Add(build);
		
		if(buildModel.BuildConf != null){
			interactiveBuildList.Add(build);
		}
		
		build.Show(false);
	}
	
	private void AddMoneyTreeBuild(){
		// Promotes only while the hero is on the tree's map; removing from the iterated list is
		// followed at once by break.
		if(SceneManager.Instance.MapID==currentMoneyTreeBuildMapID){
			foreach (BuildModel moneyTreeBuild in moneyTreeBuildModelList){
				if(moneyTreeBuild.BuildConf.index==currentMoneyTreeBuildIndex){
					AddBuild(moneyTreeBuild);
					
					moneyTreeBuildModelList.Remove(moneyTreeBuild);
					
					break;
				}
			}
		}
	}
	
	public void RemoveMoneyTreeBuild(){
		// Moves the live tree's model back to the parked list, destroys the build and drops it
		// from both lists, then stops.
		foreach (Build build in interactiveBuildList){
			if(build.BuildConf != null && build.BuildConf.type==(int)BuildManager.BuildType.moneyTree && build.BuildConf.index == currentMoneyTreeBuildIndex){
				moneyTreeBuildModelList.Add((BuildModel)build.Info);
				
				build.Destroy();
				interactiveBuildList.Remove(build);
				buildList.Remove(build);
				
				break;
			}
		}
	}
	
	public void RemoveDrinkBuild(){
		// Same pattern for the first live drink build, whose model goes back into the parked slot.
		foreach (Build build in interactiveBuildList){
			if(build.BuildConf != null && build.BuildConf.type==(int)BuildManager.BuildType.drink){
				currentDrinkActivityBuild=(BuildModel)build.Info;
				
				build.Destroy();
				interactiveBuildList.Remove(build);
				buildList.Remove(build);
				
				break;
			}
		}
	}
	
	//add预加载(地图机关)到交互列表
	public void AddPreloadBuild(GameObject buildObj){

		// Preloaded map objects are marked static and go only into buildList, so GetBuild never
		// returns them.
		Build build = new Build();
		build.GameObject = buildObj;
		build.Position = buildObj.transform.position;
		build.IsStatic = true;
		
		buildList.Add(build);
		
		build.InitComplete(true);
	}
	
	//清空场景时清空储存的建筑信息
	public void Clear(){
		// The removals run first so the money tree and drink builds are destroyed and detached;
		// the parked list and slot are then emptied, and every remaining build is destroyed.
		RemoveMoneyTreeBuild();
		RemoveDrinkBuild();
		
		currentDrinkActivityBuild=null;
		
		foreach(Build build in buildList){
			build.Destroy();
		}
		buildMap.Clear();
		buildList.Clear();
		interactiveBuildList.Clear();
		moneyTreeBuildModelList.Clear();
	}
	
	/// <summary>
	/// Resets the opened money tree state, so AddNotPreloadBuild parks every tree until the next
	/// server message.
	/// </summary>
	public void ClearCacheData(){
		currentMoneyTreeBuildMapID=0;
		currentMoneyTreeBuildIndex=-1;
		stAckShakeMoneyPos=null;
	}
	
	/// <summary>
	/// Checks repeatBuildList by Id first, then cached objects whose name equals the id as text. A
	/// hit is taken out of its list, and a cached object is reactivated; the method returns null
	/// when neither list has it.
	/// </summary>
	public GameObject GetCacheBuild(int id){
		for(int i = 0; i < repeatBuildList.Count; i ++){
			Build build = repeatBuildList[i];
			if(build.Id == id){
				repeatBuildList.RemoveAt(i);
				
				return build.GameObject;
			}
		}
		
		for(int i = 0; i < cacheBuildList.Count; i ++){
			BuildCacheItem buildCacheItem = cacheBuildList[i];
			GameObject build = buildCacheItem.Build;
			if(build.name == id.ToString()){
				cacheBuildList.RemoveAt(i);
				
				build.SetActive(true);
				
				return build;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same search as GetCacheBuild, but nothing is removed or activated.
	/// </summary>
	public bool HasCacheBuild(int id){
		for(int i = 0; i < repeatBuildList.Count; i ++){
			Build build = repeatBuildList[i];
			if(build.Id == id){
				return true;
			}
		}
		
		for(int i = 0; i < cacheBuildList.Count; i ++){
			BuildCacheItem buildCacheItem = cacheBuildList[i];
			GameObject build = buildCacheItem.Build;
			if(build.name == id.ToString()){
				return true;
			}
		}
		return false;
	}
	
	public void ClearMoreRepeatBuild(){
		for(int i = 0; i < repeatBuildList.Count; i ++){
			Build build = repeatBuildList[i];
			build.Destroy();
		}
		repeatBuildList.Clear();
	}
	#region 功能函数
	//开始寻找机关
	public void seekBuild(int buildID)
	{
		if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive){
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动"));
			return;
		}
		
		if(PlayerManager.Instance.HeroPlayer.IsBlock)
			return;
		
		// Seeking the build that is already being tracked does nothing, so a repeated request does
		// not restart the walk.
		if(PlayerManager.Instance.HeroPlayer.IsTracking && PlayerManager.Instance.HeroPlayer.TargetBuildId == buildID)
		{
			return;
		}

		PlayerManager.Instance.ClearTrackingTarget();
		
		int targetMapId = GetTargetMapId(buildID);
		// GetTargetMapId returns 0 when no map config lists this build.
		if (targetMapId == 0) {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("找不到机关 ") + buildID);
			return;
		}
		
		PlayerManager.Instance.HeroPlayer.TargetBuildId = buildID;
		
		//目标寻路建筑所在地图==当前地图
		if(SceneManager.Instance.MapID == targetMapId)
		{
			PlayerManager.Instance.HeroPlayer.IsTracking = true;
			
			PlayerManager.Instance.HeroPlayer.TurnAstar(true);
			PlayerManager.Instance.HeroPlayer.TurnCharacterControllerRadius(false);
			
			AutoWalkToBuild();
		}else if(Global.ActorInfo.VipLevel >= directToMapLevel){
			PlayerManager.Instance.HeroPlayer.IsTracking = true;
			SceneManager.Instance.Load(targetMapId, SceneEnum.CITY);
		}else{
			// Below that level the hero walks a waypoint chain; when no path is found, tracking
			// and A* are switched off.
			List<MapPathNode> nodeList = MapElementConf.FindMapPath(targetMapId);
			
			if(nodeList!=null){
				PlayerManager.Instance.HeroPlayer.IsTracking = true;
				
				PlayerManager.Instance.HeroPlayer.TurnAstar(true);
				PlayerManager.Instance.HeroPlayer.TurnCharacterControllerRadius(false);
				
				StartPath(nodeList);
			}else{
				PlayerManager.Instance.HeroPlayer.IsTracking = false;
				PlayerManager.Instance.HeroPlayer.TurnAstar(false);
				PlayerManager.Instance.HeroPlayer.TurnCharacterControllerRadius(false);
			}
		}
	}
	
	//查找地图类id
	//@param 地图中机关ID
	//@return 地图(父)类ID
	private int GetTargetMapId(int buildID) 
	{
		// Returns the id of the first map config whose build nodes contain buildID.
		foreach (MapElementConf loParentMap in SingletonInstance<ConfigManager>.Instance.mapElementConfMap.Values){
			if(loParentMap.buildNodes!=null && loParentMap.buildNodes.Count>0)
			{
				foreach (BuildNode loBuild in loParentMap.buildNodes)
				{
					if (loBuild.id == buildID)
					{
						return loParentMap.id;
					}
				}
			}
		}
		return 0;
	}
	
	private void AutoWalkToBuild()
	{
		// Sets the target only when the build is already interactive; unlike the coroutine
		// overload, it does not retry.
		Build build = GetBuild(PlayerManager.Instance.HeroPlayer.TargetBuildId);
		
		if(build!=null)
		{
			PlayerManager.Instance.HeroPlayer.TargetMapObject = build;

		}
	}
	
	//导航路线到路标
	public void StartPath(List<MapPathNode> path,bool isNew = true)
	{
		// A null or empty path is ignored and leaves _curPath unchanged.
		if(path == null || path.Count == 0)
		{
			return;
		}
		
		if(isNew)
		{
			// 先停下
			PlayerManager.Instance.HeroPlayer.Stand();
			
			_curPath = path;
		}
		
		// A new path targets its first waypoint at once; continuing steps wait
		// Global.defaultMapCameraPathTime first.
		if(isNew){
			Main.Instance.StartCoroutine(AutoWalkToWaypoint(0));
		}else{
			Main.Instance.StartCoroutine(AutoWalkToWaypoint(Global.defaultMapCameraPathTime));
		}
		
	}
	
	private IEnumerator AutoWalkToWaypoint(float time){
		
		yield return new WaitForSeconds(time);
		
		// Looks up the waypoint to the first node's target map in the current scene; when none
		// exists, the hero stops and the path is dropped.
		MapScene mapScene = SceneManager.Instance.Scene as MapScene;
		string targetMapId = _curPath[0].targetMapId.ToString();
		
		Waypoint mapWaypointTrigger = mapScene.GetWaypoint(targetMapId);
		
		if(mapWaypointTrigger!=null)
		{
			
			//设置为目标
			PlayerManager.Instance.HeroPlayer.TargetMapObject = mapWaypointTrigger;
			
		}else
		{
			PlayerManager.Instance.HeroPlayer.Stand();
			_curPath = null;
		}
	}
	
	public void StartNewPath()
	{
		
		// Advances only while a build is tracked: it drops the reached node and continues, or,
		// once the path is used up, waits and then targets the build itself.
		if(PlayerManager.Instance.HeroPlayer.IsTracking && PlayerManager.Instance.HeroPlayer.TargetBuildId > 0)
		{
			
			if(_curPath!=null && _curPath.Count>0)
			{
				_curPath.RemoveAt(0);
			}
			
			if(_curPath!=null && _curPath.Count>0)
			{
				StartPath(_curPath,false);
			}else
			{	
				Main.Instance.StartCoroutine(AutoWalkToBuild(Global.defaultMapCameraPathTime));
				_curPath = null;
				// 到达后查找机关走过去
			}
			
		}
	}
	
	private IEnumerator AutoWalkToBuild(float time){
		
		yield return new WaitForSeconds(time);
		
		// Stops when tracking ended or the target was cleared during the wait, which also ends the
		// retry chain.
		if(!PlayerManager.Instance.HeroPlayer.IsTracking || PlayerManager.Instance.HeroPlayer.TargetBuildId <= 0){
			yield break;
		}
		
		Build build=GetBuild(PlayerManager.Instance.HeroPlayer.TargetBuildId);
		
		if(build==null){
			// While tracking continues, retries every 0.2 s until the target building appears in the interactive list, for
			// example after the new map has added its builds.
			Main.Instance.StartCoroutine(AutoWalkToBuild(0.2f));
		}else{
			PlayerManager.Instance.HeroPlayer.TargetMapObject = build;
		}
	}
	
	public void HideAllBuild(){
		// Toggles every build's GameObject, preloaded ones included.
		for(int j=0;j<buildList.Count;j++){
			Build build=buildList[j];
			build.GameObject.SetActive(false);
		}
	}
	
	public void ShowAllBuild(){
		for(int j=0;j<buildList.Count;j++){
			Build build=buildList[j];
			build.GameObject.SetActive(true);
		}
	}
	
	public void RemoveBuild(Build build){
		// Removes the build from buildList only; it is neither destroyed nor taken out of the
		// interactive list.
		buildList.Remove(build);
	}
	#endregion
}
