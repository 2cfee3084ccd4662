/*
 * Base behaviour for a battle character. It forwards health and overhead display calls to its
 * NameAndHp, spawns and tracks effects by id, and finds muzzle points for the current action. It
 * also handles turning, hit flash, layer-based hiding and a ghost trail. InitEffect marks an
 * effect id as loading and asks Main to load it; the callback passes the object to InitEffectBy,
 * which places it, may attach an AutoDispose and records it in one of two dictionaries. The
 * isDestroy and IsDestroyAll flags make a load that arrives late dispose of its effect instead.
 * Muzzle points are MuzzlePoint components whose comma-separated actionId and index strings are
 * matched against actionType and triggeredMuzzleIndex.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public delegate void AnimationCallBack();

public class BaseAnimation : MonoBehaviour {

	/// <summary>
	/// Zero means muzzle lookups ignore MuzzlePoint.index; any other value requires the point's
	/// index to equal it as well as the action to match.
	/// </summary>
	protected int triggeredMuzzleIndex = 0;
	protected int actionTypeHash = 0;

	protected SkinnedMeshRenderer meshRenderer;

	protected ActionAnimation actionAnimation;
	protected AnimatorStateInfo animatorStateInfo;
	protected Animator animator;

	// 光影拖尾
	protected GhostShadow ghostShadow;

	private NameAndHp nameAndHp;

	// 技能配置
	private SkillProcConf skillProcConf;

	// 特效
	protected Dictionary<int, GameObject> effectList = new Dictionary<int, GameObject>();
	protected Dictionary<int, GameObject> effectList2 = new Dictionary<int, GameObject>();

	// 正在加载特效的列表
	protected List<int> effectWaittingLoadList = new List<int>();
	
	// 头顶挂点
	private GameObject headMuzzle;

	// 是否隐藏全部
	private bool isDestroyAll = false;

	private bool isDestroy;
	/// <summary>
	/// Marks the character as gone, so effect loads that complete afterwards dispose of themselves
	/// instead of attaching.
	/// </summary>
	public void OnDestroy() {
		isDestroy = true;
	}
	
	public int actionType = 0;
	/// <summary>
	/// The muzzle lookups read the actionType field directly, so an override of this property does
	/// not change which muzzle they pick.
	/// </summary>
	public virtual int ActionType{
		get{
			return actionType;
		}
		set{
			actionType = value;
		}
	}

	public SkinnedMeshRenderer MeshRenderer{
		get{
			return meshRenderer;
		}
		set{
			meshRenderer = value;
		}
	}

	public GameObject HeadMuzzle {
		get {
			if (this.headMuzzle == null) {
				return this.gameObject;
			}
			return this.headMuzzle;
		}
		
		set {
			this.headMuzzle = value;
		}
	}

	// 总血量
	public float MaxHp{
		// This and the other health properties use nameAndHp without a null check, so they throw
		// until NameAndHp has been set.
		get {
			return this.nameAndHp.MAXHP;
		}
		set {
			this.nameAndHp.MAXHP = value;
		}
	}

	// 当前血量
	public float Hp{
		get {
			return this.nameAndHp.HP;
		}
		set {
			this.nameAndHp.HP = value;
		}
	}

	// 额外增加的总血量
	public float ExtraMaxHp{
		get {
			return this.nameAndHp.ExtraMAXHP;
		}
		set {
			this.nameAndHp.ExtraMAXHP = value;
		}
	}

	// 额外扣除的血量
	public float ExtraHp{
		get {
			return this.nameAndHp.ExtraHP;
		}
		set {
			this.nameAndHp.ExtraHP = value;
		}
	}

	public virtual void ShowBlood () {
		if (nameAndHp) {
			nameAndHp.ShowBloodBar ();
		}
	}

	/** 隐藏血条 */
	public void HideBlood () {
		if (nameAndHp != null) {
			nameAndHp.HideBloodBar ();
		}
	}

	/** 隐藏 */
	public virtual void Hide() {
		// Hiding moves the whole hierarchy to the Hide layer rather than deactivating it, and that
		// layer is what IsShow checks.
		CommonUtil.RecursiveAndSetLayer (gameObject, "Hide");
	}

	public virtual void Show() {
		CommonUtil.RecursiveAndSetLayer (gameObject, "Default");
	}

	/** 隐藏影子 */
	public void HideShadow () {
		if (nameAndHp != null) {
			nameAndHp.HideShadow ();
		}
	}

	/** 显示影子 */
	public void ShowShadow () {
		if (nameAndHp) {
			nameAndHp.ShowShadow ();
		}
	}

	// 显示头顶技能, 永久显示
	public void ShowSkillIcon(int skillId) {
		nameAndHp.ShowSkillIcon (skillId);
	}
	
	// 显示头顶技能, 永久显示
	public void ShowSkillIcon() {
		nameAndHp.ShowSkillIcon ();
	}

	// 隐藏头顶技能
	public void HideSkillIcon(bool isClear = true) {
		nameAndHp.HideSkillIcon (isClear);
	}

	/** 初始化特效 */
	protected void InitEffect(int id, float delayDispose, Vector3 transPosition, Quaternion rotation, int layer, bool isPushToList = true, Action<GameObject> onLoadComplete = null, bool isCache = false) {
		// The id is marked before the load starts because the callback keeps the effect only while
		// IsEffectLoading is still true for it.
		this.effectWaittingLoadList.Add (id);

		Main.Instance.StartLoad (id.ToString(), (GameObject go, string s) => {
			GameObject effect = go;

			if(IsEffectLoading(id)) {
				effectWaittingLoadList.Remove (id);

				if (effect != null) {
					// When the character is destroyed or hiding everything, the loaded effect gets
					// an AutoDispose with zero delay, whose Start destroys it at once.
					if(!isDestroy && !this.IsDestroyAll) {
						this.InitEffectBy(effect, id, delayDispose, transPosition, rotation ,layer, isPushToList,isCache);
						if(onLoadComplete != null){
							onLoadComplete(effect);
						}
					}else{
						AutoDispose effectDest = effect.AddComponent<AutoDispose> ();
						effectDest.delay = 0;
					}
				}
			}else{
				AutoDispose effectDest = effect.AddComponent<AutoDispose> ();
				effectDest.delay = 0;
				return;
			}
		});
	}
	
	protected void InitEffectBy(GameObject effect, int id, float delayDispose, Vector3 transPosition, Quaternion rotation, int layer, bool isPushToList = true,bool isCache = false) {
		if (effect != null) {
			effect.transform.position = transPosition;
			effect.transform.rotation = rotation;

			// A negative delayDispose keeps the effect until it is hidden. Otherwise the added
			// AutoDispose destroys or pools the effect after that many seconds, and at the same
			// moment the coroutine below drops its id from both dictionaries.
			if (delayDispose >= 0) {
				AutoDispose effectDest = effect.AddComponent<AutoDispose> ();
				effectDest.delay = delayDispose;
				effectDest.isCache = isCache;
				StartCoroutine (AutoDispose(delayDispose, id));
			}
			
			RecursiveAndSetLayer (effect, layer);
			
			// Only the first effect for each id is recorded, so a second effect with an already
			// tracked id is placed but never reached by HideAllEffect.
			if (isPushToList) {
				if (!effectList.ContainsKey (id)) {
					effectList.Add (id, effect);
				}
			}else{
				if(!effectList2.ContainsKey(id)){
					effectList2.Add(id, effect);
				}
			}
		}
	}

	/** 特效是否正在加载 */
	public bool IsEffectLoading (int id) {
		return !(effectWaittingLoadList.IndexOf (id) == -1);
	}

	/** 隐藏全部特效 */
	public void HideAllEffect() {
		this.HideEffectList (effectList);
	}
	
	/** 隐藏全部特效2 */
	public void HideAllEffect2() {
		this.HideEffectList (effectList2);
	}

	private void HideEffectList (Dictionary<int, GameObject> effectList) {
		// Effects with an AutoDispose are sent through DestroyThis so that cached ones go back to
		// the pool; the others are destroyed.
		Dictionary<int, GameObject>.ValueCollection values = effectList.Values;
		foreach (GameObject e in values) {
			GameObject effect = e;
			
			if (effect != null) {
				AutoDispose autoDispose = effect.GetComponent<AutoDispose>();
				if (autoDispose != null) {
					autoDispose.DestroyThis();
				}
				else {
					Destroy(effect);
				}
			}
		}
		effectList.Clear ();
	}

	/** 显示全部特效 */
	public void ShowAllEffect() {
		// Only effectList is reactivated; effects in effectList2 are left as they are.
		Dictionary<int, GameObject>.ValueCollection values = effectList.Values;
		foreach (GameObject e in values) {
			GameObject effect = e;
			
			if (effect) {
				effect.SetActive (true);
			}
		}
	}

	/** 自动销毁 */
	IEnumerator AutoDispose (float time, int id) {
		yield return new WaitForSeconds (time);
		effectList.Remove (id);
		effectList2.Remove (id);
	}

	/** 递归设置Layer */
	protected void RecursiveAndSetLayer(GameObject gameObject, int layer) {
		// Descent stops at any object already on the layer, so the children below it keep whatever
		// layers they have.
		if (gameObject != null && gameObject.layer != layer) {
			gameObject.layer = layer;
			
			foreach (Transform child in gameObject.transform) {
				RecursiveAndSetLayer(child.gameObject, layer);
			}
		}
	}

	/** 获得挂点 */
	public Vector3 GetMuzzlePoint() {
		GameObject muzzle = getMuzzle (this.gameObject);
		if (muzzle) {
			return muzzle.transform.position;
		}
		
		// Without a muzzle point, the fallback is one unit above the object's pivot.
		Vector3 effectShowPoint = this.transform.position;
		return new Vector3(effectShowPoint.x, this.transform.position.y + 1, this.transform.position.z);
	}

	/** 获得挂点 */
	public Vector3 GetMuzzlePoint(GameObject gameObject) {
		GameObject muzzle = getMuzzle (gameObject);
		if (muzzle) {
			return muzzle.transform.position;
		}
		
		Vector3 effectShowPoint = gameObject.transform.position;
		return new Vector3(effectShowPoint.x, gameObject.transform.position.y + 1, gameObject.transform.position.z);
	}
	
	/** 获得挂点 */
	public Vector3 GetMuzzlePoint(GameObject gameObject, int actionType) {
		GameObject muzzle = getMuzzle (gameObject, actionType, triggeredMuzzleIndex);
		if (muzzle) {
			return muzzle.transform.position;
		}
		
		Vector3 effectShowPoint = gameObject.transform.position;
		return new Vector3(effectShowPoint.x, gameObject.transform.position.y + 1, gameObject.transform.position.z);
	}

	/** 获得挂点 */
	public GameObject getMuzzle() {
		return getMuzzle (this.gameObject);
	}
	
	// 获得所有的挂点
	public List<GameObject> GetMuzzleList(GameObject gameObject) {
		List<GameObject> list = new List<GameObject>();
		
		MuzzlePoint[] muzzlePoints = gameObject.GetComponentsInChildren<MuzzlePoint>();
		
		foreach (MuzzlePoint muzzlePoint in muzzlePoints) {
			if (muzzlePoint) {
				string[] actions = muzzlePoint.actionId.Split(',');
				for(int i = 0; i < actions.Length; i ++) {
					if (this.triggeredMuzzleIndex != 0) {
						string[] indexList = muzzlePoint.index.Split(',');
						for(int j = 0; j < indexList.Length; j ++ ) {
							int muzzleIndex = 0;
							bool parseResult1 = int.TryParse (indexList[j], out muzzleIndex);
							
							int actionId = 0;
							bool parseResult2 = int.TryParse (actions[i], out actionId);
							
							if (parseResult2 && this.actionType == actionId) {
								if (parseResult1 && this.triggeredMuzzleIndex == muzzleIndex) {
									list.Add (muzzlePoint.gameObject);
								}
							}
						}
					} else {
						int actionId = 0;
						bool parseResult1 = int.TryParse (actions[i], out actionId);
						if (parseResult1) {
							list.Add (muzzlePoint.gameObject);
						}
					}
				}
			}
		
		}

		return list;
	}

	/** 获得挂点 */
	public GameObject getMuzzle(GameObject gameObject) {
		return getMuzzle (gameObject, this.actionType, triggeredMuzzleIndex);
	}

	/** 获得挂点 */
	public GameObject getMuzzle(GameObject gameObject, int actionType) {
		return getMuzzle (gameObject, actionType, triggeredMuzzleIndex);
	}
	
	/** 获得挂点 */
	public GameObject getMuzzle(GameObject gameObject, int actionType, int triggeredMuzzleIndex, bool isForce = false) {
		MuzzlePoint[] muzzlePoints = gameObject.GetComponentsInChildren<MuzzlePoint>();
		
		foreach (MuzzlePoint muzzlePoint in muzzlePoints) {
			if (muzzlePoint) {
				string[] actions = muzzlePoint.actionId.Split(',');
				int muzzleIndex = 0;
				for(int i = 0; i < actions.Length; i ++) {
					if (triggeredMuzzleIndex != 0) {
						bool parseResult1 = int.TryParse (muzzlePoint.index, out muzzleIndex);
						
						int actionId = 0;
						bool parseResult2 = int.TryParse (actions[i], out actionId);
						
						if (parseResult2 && actionType == actionId) {
							if (parseResult1 && triggeredMuzzleIndex == muzzleIndex) {
								return muzzlePoint.gameObject;
							}
						}
					} else {
						int actionId = 0;
						bool parseResult1 = int.TryParse (actions[i], out actionId);
						
						parseResult1 = parseResult1 && actionId == actionType;
						
						if (parseResult1 || isForce) {
							return muzzlePoint.gameObject;
						}
					}
				}
			}
			
		}
		
		return null;
	}

	// 面向
	protected void SmoothLookAt(Vector3 position, float turnSmoothing = 200f)
	{	
		if (!IsDestroyAll && !isDestroy && transform != null && position != transform.position) {
			Vector3 dir = position - transform.position;
			dir.y = 0; // This allows the character to smoothly turn towards the previous direction as it jumps up.
			Quaternion newRotation = Quaternion.LookRotation(dir, Vector3.up);
			// Quaternion.Lerp clamps its factor to 1, so the default 200 at 60 frames per second
			// (about 3.3) turns the character fully in one frame.
			transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, turnSmoothing * Time.deltaTime);
		}
	}

	// 面向
	protected void SmoothLookAt(GameObject gameObject, Vector3 position, float turnSmoothing = 200f)
	{
		Vector3 dir = position - gameObject.transform.position;
		dir.y = 0; // This allows the character to smoothly turn towards the previous direction as it jumps up.
		if (dir != Vector3.zero) {
			Quaternion newRotation = Quaternion.LookRotation(dir, Vector3.up);
			gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, newRotation, turnSmoothing * Time.deltaTime);
		}
	}

	// 设置游戏物体为红色
	protected void SetGameObjectColor() {
		if (meshRenderer) {
			// Renderer.material gives this renderer its own material copy, so the flash shows only
			// on this character.
			meshRenderer.material.SetInt("_Flash", 1);
		}
	}

	protected IEnumerator ResetGameObjectColor(float time) {
		yield return new WaitForSeconds(time);
		ResetGameObjectColor ();
	}

	protected void ResetGameObjectColor() {
		if (meshRenderer) {
			meshRenderer.material.SetInt("_Flash", 0);
		}
	}

	// 是否显示
	public bool IsShow() {
		return this.gameObject.activeSelf &&
			this.gameObject.layer != LayerMask.NameToLayer ("Hide");
	}

	// 显示残影
	public void ShowGhost() {
		if (this.ghostShadow == null) {
			this.ghostShadow = this.gameObject.AddComponent<GhostShadow>();
		}
		
		this.ghostShadow.Begin ();
	}

	// 隐藏残影
	public void HideGhost() {
		if (this.ghostShadow != null) {
			this.ghostShadow.Stop ();
		}
	}

	public NameAndHp NameAndHp
	{
		get { return nameAndHp; }
		set { nameAndHp = value; }
	}

	public SkillProcConf SkillProcConf {
		get {  return skillProcConf; }
		set {  skillProcConf = value; }
	}

	/// <summary>
	/// The is destroy all. 是否隐藏全部
	/// </summary>
	public bool IsDestroyAll {
		get {return isDestroyAll; }
		set { isDestroyAll = value; }
	}

	public int GetHeroResId(int HeroID){
		// Hero configs take priority; any other id is read from npcMap without a presence check.
		if (ConfigManager.Instance.heroConfMap.ContainsKey (HeroID)) {
			HeroConf heroConf = ConfigManager.Instance.heroConfMap[HeroID];
			return heroConf.actionResId;
		} else {
			NpcConf npcConf = ConfigManager.Instance.npcMap[HeroID];
			return npcConf.actionId;
		}
	}
}
