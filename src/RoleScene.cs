/*
 * Runs the character-selection scene with a boy and a girl avatar. OnUpdate raycasts each click: a
 * collider named BOY selects the boy, and GIRL or StandAvatar selects the girl, setting the sex on
 * the login role panel. Which camera path plays depends on the role recorded in curRole before the
 * click. Each selection moves one shared selection effect under the chosen avatar, shows that
 * role's tip particle after a delay and plays the avatar action after 1 s; BackMainCameraPath
 * returns curRole to MAIN.
 */
using System;
using UnityEngine;

public class RoleScene : Scene {

	/// <summary>
	/// These strings are compared with collider object names and with curRole; the avatars are
	/// created with the numeric ids 2000 and 2001.
	/// </summary>
	private const string BOY = "2000";
	private const string GIRL = "2001";
	private const string STAND_AVATAR = "StandAvatar";
	private const string MAIN = "Main";

	private GameObject boyCameraPath;
	private GameObject girlCameraPath;
	private GameObject girlCameraPath2;
	private GameObject boyCameraPath2;

	private GameObject mainCameraPath2;
	private GameObject mainCameraPath1;

	/// <summary>
	/// Last path started; used to avoid restarting a path that is already the current one.
	/// </summary>
	private GameObject curCameraPath;
	private GameObject selectEffect;

	private Transform boyTransform;
	private Transform girlTransform;

	private NguiParticle boyTipParticle;
	private NguiParticle girlTipParticle;

	private AvatarActionIn3D boyAction;
	private AvatarActionIn3D girlAction;

	/// <summary>
	/// One of MAIN, BOY or GIRL; it picks the camera transition and which tip particle
	/// ShowSelectEffect handles.
	/// </summary>
	private string curRole;

	/// <summary>
	/// Called directly by the selection methods and BackMainCameraPath, so it must be assigned
	/// before any of them run.
	/// </summary>
	public Action<bool> SetCloseBtnActive;

	public override void Awake () {

		base.Awake();

		boyCameraPath = GameObject.Find("boyCameraPath").gameObject;
		boyCameraPath2 = GameObject.Find("boyCameraPath2").gameObject;
		girlCameraPath = GameObject.Find("girlCameraPath").gameObject;
		girlCameraPath2 = GameObject.Find("girlCameraPath2").gameObject;

		mainCameraPath1 = GameObject.Find("mainCameraPath1").gameObject;
		mainCameraPath2 = GameObject.Find("mainCameraPath2").gameObject;

		boyTransform = GameObject.Find("boy").transform;
		girlTransform = GameObject.Find("girl").transform;
		curRole = MAIN;

		boyAction = new AvatarActionIn3D(2000, boyTransform.position, boyTransform.rotation, true, false, true);
		girlAction = new AvatarActionIn3D(2001, girlTransform.position, girlTransform.rotation, true, false, true);

		ModuleManager.AddEventListener("hide", ModuleHide);
	}

	/// <summary>
	/// Removes itself first, so only the first hide event destroys the tip particles.
	/// </summary>
	void ModuleHide(BaseEvent be){

		ModuleManager.RemoveEventListener("hide", ModuleHide);

		if (girlTipParticle != null) {
			GameObject.DestroyImmediate (girlTipParticle.gameObject);
		}

		if (boyTipParticle != null) {
			GameObject.DestroyImmediate (boyTipParticle.gameObject);
		}
	}

	protected override void LoadCompleted () {
		base.LoadCompleted ();

		ModuleManager.Show(ModuleEnum.UI_LOGIN_ROLE);
	}

	protected override void OnUpdate () {
		
		if(Input.GetButtonDown("Fire1")){
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			LoginPanel_Role loginRole = ModuleManager.GetModuleByType(ModuleEnum.UI_LOGIN_ROLE) as LoginPanel_Role;
			// Clicks are ignored unless the login role panel exists and the ray hits a collider.
			if(Physics.Raycast(ray, out hit) && loginRole != null){
				
				var obj = hit.collider.gameObject;
				// The hit name is kept local, so the camera methods still see the role shown
				// before this click.
				string hitRole = obj.name;
				if(hitRole == BOY){
					
					loginRole.SetSex(1);
					PlayBoyCameraPath();
				}
				else if(hitRole == GIRL || hitRole == STAND_AVATAR){

					loginRole.SetSex(2);
					PlayGirlCameraPath();
				}
			}
		}
	}

	public override void OnDisable() {

		SetTimeout.Clear(boyAction.PlayAction);
		SetTimeout.Clear(girlAction.PlayAction);
		SetTimeout.Clear(DelayShowTip);

		boyAction.Dispose();
		girlAction.Dispose();

		GameObject.DestroyImmediate(selectEffect);

		base.OnDisable();
	}

	/// <summary>
	/// The first call loads the effect and positions it in the load callback under the captured
	/// parent; later calls reactivate and move it. The caller must set curRole first: it hides the
	/// other role's tip and either creates this role's tip at a fixed UI x offset or restarts its
	/// delay, while MAIN touches no tip.
	/// </summary>
	void ShowSelectEffect(Transform parent){

		if(selectEffect == null){
			Main.Instance.StartLoad(100063, delegate(GameObject go, string str) {

				selectEffect = go;
				UpdateSelectEffectTransform(parent.position, parent.rotation, parent);
			});
		}
		else{

			selectEffect.gameObject.SetActive(true);
			UpdateSelectEffectTransform(parent.position, parent.rotation, parent);
		}

		if(curRole == BOY){
			
			if(girlTipParticle != null)
				girlTipParticle.gameObject.SetActive(false);

			if(boyTipParticle == null){

				boyTipParticle = NguiParticle.GetParticle(10001157, null, OnLoadComplete);
				boyTipParticle.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
				boyTipParticle.transform.localPosition = new Vector3(-645, 0, 0);
			}
			else{
				OnLoadComplete(null);
			}
		}
		else if(curRole == GIRL){

			if(boyTipParticle != null)
				boyTipParticle.gameObject.SetActive(false);

			if(girlTipParticle == null){

				girlTipParticle = NguiParticle.GetParticle(10001158, null, OnLoadComplete);
				girlTipParticle.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
				girlTipParticle.transform.localPosition = new Vector3(375, 0, 0);
			}
			else{
				OnLoadComplete(null);
			}
		}
	}

	void OnLoadComplete(GameObject go){
		
		// DelayShowTip reads curRole when it fires, so if the role changes during the delay the
		// tip for the newer role is shown.
		SetTimeout.Start(DelayShowTip, Global.defaultMapCameraPathTime);
	}

	void DelayShowTip(){

		SetTimeout.Clear(DelayShowTip);

		if(curRole == BOY && boyTipParticle.gameObject != null){
			boyTipParticle.gameObject.SetActive(true);
		}
		else if(curRole == GIRL && girlTipParticle.gameObject != null){
			girlTipParticle.gameObject.SetActive(true);
		}
	}

	void UpdateSelectEffectTransform(Vector3 position, Quaternion rotation, Transform parent){

		if(selectEffect != null){
			
			selectEffect.transform.position = position;
			selectEffect.transform.rotation = rotation;
			selectEffect.transform.parent = parent;
		}
	}

	/// <summary>
	/// Sex 1 plays mainCameraPath1 and sex 2 plays girlCameraPath2, each hiding that role's tip;
	/// any value resets to MAIN and hides the close button and selection effect, which must already
	/// exist here.
	/// </summary>
	public void BackMainCameraPath(uint sex){

		if(sex == 1){
			
			mainCameraPath1.SendMessage("Stop");
			mainCameraPath1.SendMessage("Play");
			
			curCameraPath = mainCameraPath1;
			
			if(boyTipParticle != null)
				boyTipParticle.gameObject.SetActive(false);
		}
		else if(sex == 2){
			
			girlCameraPath2.SendMessage("Stop");
			girlCameraPath2.SendMessage("Play");
			
			curCameraPath = girlCameraPath2;
			
			if(girlTipParticle != null)
				girlTipParticle.gameObject.SetActive(false);
		}

		curRole = MAIN;
		SetCloseBtnActive(false);
		selectEffect.gameObject.SetActive(false);
	}

	/// <summary>
	/// From GIRL the boy path plays; otherwise mainCameraPath2 plays unless it or the boy path is
	/// already current. For example, after BackMainCameraPath(1) the current path is
	/// mainCameraPath1, so mainCameraPath2 plays. curRole is set before ShowSelectEffect because
	/// that method reads it.
	/// </summary>
	public void PlayBoyCameraPath(){

		SetCloseBtnActive(true);

		if(curRole == GIRL){
			
			if(curCameraPath != boyCameraPath){

				boyCameraPath.SendMessage("Stop");
				boyCameraPath.SendMessage("Play");
				curCameraPath = boyCameraPath;
			}
		}
		else{
			
			if(curCameraPath != mainCameraPath2 && curCameraPath != boyCameraPath){

				mainCameraPath2.SendMessage("Stop");
				mainCameraPath2.SendMessage("Play");
				curCameraPath = mainCameraPath2;
			}
		}
		
		curRole = BOY;
		ShowSelectEffect(boyTransform);

		SetTimeout.Start(boyAction.PlayAction, 1);
	}

	/// <summary>
	/// Mirrors PlayBoyCameraPath: from BOY boyCameraPath2 plays, otherwise girlCameraPath unless it
	/// or boyCameraPath2 is already current, and the girl action plays after 1 s.
	/// </summary>
	public void PlayGirlCameraPath(){

		SetCloseBtnActive(true);
		
		if(curRole == BOY){

			if(curCameraPath != boyCameraPath2){
				boyCameraPath2.SendMessage("Stop");
				boyCameraPath2.SendMessage("Play");
				curCameraPath = boyCameraPath2;
			}
		}
		else{
			
			if(curCameraPath != girlCameraPath && curCameraPath != boyCameraPath2){
				
				girlCameraPath.SendMessage("Stop");
				girlCameraPath.SendMessage("Play");
				curCameraPath = girlCameraPath;
			}
		}
		
		curRole = GIRL;
		ShowSelectEffect(girlTransform);

		SetTimeout.Start(girlAction.PlayAction, 1);
	}
}
