/*
 * Drives the recruitment scene. Awake builds four display slots, shifted by screen aspect, into
 * RecruitAsset, registers LotteryManager event handlers and starts asset loads. PreLoadHero then
 * creates one avatar per slot for each of two recruit hero lists. A reward run is a chain of load
 * callbacks and SetTimeout delays: reward effect, then open-door effect, then either the hero
 * panel or an item avatar with landing and open-box effects. Skipping, or DelayHideResult, cancels
 * the pending loads and timers through DestroyChildren, adds a reward box and shows the reward
 * panel; OnDisable disposes the avatars, clears timers and removes the listeners Awake added.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecruitScene : Scene {

	/// <summary>
	/// Bounds the slot loop in Awake and both loops in PreLoadHero, so each recruit hero list from
	/// ConfigManager needs at least four entries or list[i] throws.
	/// </summary>
	private const uint SHOW_MAX = 4;

	private const string SILVER = "1";
	private const string GOLD = "2";

	private GameObject showRewardGO;

	private GameObject showOpenDoorGO;

	private GameObject openBoxEffectGO;

	private GameObject skipEffectGO;

	private GameObject rewardOnLandEffectGO;

	private GameObject showHeroEffectGo;

	private GameObject showHeroCameraPath;
	private GameObject showGetRewardPath;
	private GameObject showRewardBoxPath;

	private GameObject rewardBoxGO;

	private List<AvatarActionIn3D> goldHeroAvtarList;
	private List<AvatarActionIn3D> diamondHeroAvtarList;
	private AvatarActionIn3D itemBusinessMan;

	private RewardBox rewardBox;

	/// <summary>
	/// Kept so DestroyChildren can cancel the same load PlayRewardPath started; stays 0 when
	/// selectType matches neither lottery type.
	/// </summary>
	private int selectEffectId = 0;

	/// <summary>
	/// Set by DelaySkip and consumed once by HideRewardPanel, which resets it before showing the
	/// recruit hero panels.
	/// </summary>
	private bool isRecruitResult = false;

	/// <summary>
	/// Remembers the requested visibility so LoadShowHeroEffect can apply it if the effect finishes
	/// loading after SetHeroEffectActive was called.
	/// </summary>
	private bool isActiveHeroEffect = false;

	public override void Awake () {

		base.Awake();

		LoadingAlert.ShowAlarm(string.Empty, false, 0, true);

		RecruitAsset.positionList = new List<Vector3>();
		RecruitAsset.rotationList = new List<Quaternion>();

		Transform positionTf;

		// Default slot x positions, used when the aspect ratio is above 1.6; narrower screens pull
		// the slots inward. For example 1024x768 gives 1.333, which fails the 1.25 test, passes
		// the 4/3 test and uses -5.4 to 3.9.
		List<float> xPosList = new List<float>();
		xPosList.Add(-6.5f);
		xPosList.Add(-2.8f);
		xPosList.Add(0.9f);
		xPosList.Add(5.2f);

		float scale = (float)Screen.width/Screen.height;
		if(scale <= 1.25f){
			xPosList = new List<float>();
			xPosList.Add(-4.8f);
			xPosList.Add(-2f);
			xPosList.Add(0.5f);
			xPosList.Add(3.6f);
		}
		else if(scale <= 4f/3f){
			xPosList = new List<float>();
			xPosList.Add(-5.4f);
			xPosList.Add(-2.1f);
			xPosList.Add(0.6f);
			xPosList.Add(3.9f);
		}
		else if(scale <= 1.5f){
			xPosList = new List<float>();
			xPosList.Add(-5.6f);
			xPosList.Add(-2.4f);
			xPosList.Add(0.7f);
			xPosList.Add(4.2f);
		}
		else if(scale <= 1.6f){
			xPosList = new List<float>();
			xPosList.Add(-5.9f);
			xPosList.Add(-2.5f);
			xPosList.Add(0.8f);
			xPosList.Add(4.6f);
		}

		// Each slot keeps y, z and rotation from the scene markers position0 to position3, but x
		// is replaced by the aspect-dependent value.
		for(int i = 0; i < SHOW_MAX; i++){

			positionTf = GameObject.Find("choujiangjingtou/juse/position" + i).transform;

			RecruitAsset.positionList.Add(new Vector3(xPosList[i], positionTf.position.y, positionTf.position.z));
			RecruitAsset.rotationList.Add(positionTf.rotation);;
		}

		RecruitAsset.silverTf = GameObject.Find("lingpai02").transform;
		RecruitAsset.goldTf = GameObject.Find("lingpai01").transform;

		RecruitAsset.heroPreTf = GameObject.Find("choujiangjingtou/juse/position4").transform;
		RecruitAsset.heroShowTf = GameObject.Find("choujiangjingtou/juse/position5").transform;

		// 相机动画
		showHeroCameraPath = GameObject.Find("choujiangjingtou/showHeroCameraPath").gameObject;
		showGetRewardPath = GameObject.Find("showGetRewardPath/New Camera Path").gameObject;
		showRewardBoxPath = GameObject.Find("showRewardBoxPath/New Camera Path").gameObject;

		// PreLoadHero reads the slot lists filled above, so it must run after them.
		SetTimeout.Start(PreLoadHero, 0.1f);

		// Every listener added here has a matching RemoveEventListener in OnDisable; a new event
		// must be added to both places.
		SingletonInstance<LotteryManager>.Instance.AddCmdListener();
		LotteryManager.AddEventListener("BACK_TO_SELECT_TYPE", BackToSelectType);
		LotteryManager.AddEventListener("SHOW_OPEN_DOOR_EFEECT", ShowOpenDoorEffect);
		LotteryManager.AddEventListener("PLAY_REWARD_PATH", PlayRewardPath);
		LotteryManager.AddEventListener("PLAY_CAMARA_PATH", PlayCamaraPath);
		LotteryManager.AddEventListener("SHOW_RECRUIT_HERO", ShowRecruitHero);
		LotteryManager.AddEventListener("ADD_REWARD_BOX", AddRewardBox);
		LotteryManager.AddEventListener("DELAY_HIDE_RESULT", DelayHideResult);
		LotteryManager.AddEventListener("DELAY_SHOW_RECRUIT_HERO", DelayShowRecuitHero);
		LotteryManager.AddEventListener("HIDE_REWARD_PANEL", HideRewardPanel);

		ModuleManager.Show(ModuleEnum.UI_RECRUIT_PANEL);

		//播放声音
		SingletonInstance<SoundManager>.Instance.PlaySceneSound(102007, 0.3f, 0.3f);

		// 开始新手指引
		GuideManager.Instance.AutoStartGuide();

		// The box prefab is kept inactive until AddRewardBox activates it and wraps it in a
		// RewardBox.
		Main.Instance.StartLoad("RewardBox", delegate(GameObject go, string name) {

			rewardBoxGO = go;
			go.SetActive(false);

		});
	}

	protected override void LoadCompleted () {
		base.LoadCompleted ();

		Toolbar.Instance.Hide();
	}

	/// <summary>
	/// Clears every pending SetTimeout callback of the reward chain so none fires after the scene
	/// is disabled.
	/// </summary>
	public override void OnDisable() {

		foreach(AvatarActionIn3D e in goldHeroAvtarList){
			e.Dispose();
		}

		goldHeroAvtarList.Clear();

		foreach(AvatarActionIn3D e in diamondHeroAvtarList){
			e.Dispose();
		}

		diamondHeroAvtarList.Clear();

		SetTimeout.Clear(ShowOpenDoorEffect);
		SetTimeout.Clear(ShowRewardEffect);
		SetTimeout.Clear(ShowOpenBoxEffect);
		SetTimeout.Clear(ShowRewardOnLandEffect);

		SetTimeout.Clear(DelaySkip);

		SingletonInstance<LotteryManager>.Instance.RemoveCmdListener();
		LotteryManager.RemoveEventListener("BACK_TO_SELECT_TYPE", BackToSelectType);
		LotteryManager.RemoveEventListener("SHOW_OPEN_DOOR_EFEECT", ShowOpenDoorEffect);
		LotteryManager.RemoveEventListener("PLAY_REWARD_PATH", PlayRewardPath);
		LotteryManager.RemoveEventListener("PLAY_CAMARA_PATH", PlayCamaraPath);
		LotteryManager.RemoveEventListener("SHOW_RECRUIT_HERO", ShowRecruitHero);
		LotteryManager.RemoveEventListener("ADD_REWARD_BOX", AddRewardBox);
		LotteryManager.RemoveEventListener("DELAY_HIDE_RESULT", DelayHideResult);
		LotteryManager.RemoveEventListener("DELAY_SHOW_RECRUIT_HERO", DelayShowRecuitHero);
		LotteryManager.RemoveEventListener("HIDE_REWARD_PANEL", HideRewardPanel);

		base.OnDisable();
	}

	/// <summary>
	/// Maps LotteryManager.selectType to a list: 1 returns the gold list, 2 the diamond list, any
	/// other value null.
	/// </summary>
	public List<AvatarActionIn3D> GetHeroAvatarList(){

		if(SingletonInstance<LotteryManager>.Instance.selectType == 1){
			return goldHeroAvtarList;
		}
		else if(SingletonInstance<LotteryManager>.Instance.selectType == 2){
			return diamondHeroAvtarList;
		}

		return null;
	}

	/// <summary>
	/// Stores the state even when the effect has not loaded yet; if it exists it is reparented
	/// under parent and placed at its origin.
	/// </summary>
	public void SetHeroEffectActive(Transform parent, bool active){

		isActiveHeroEffect = active;

		if(showHeroEffectGo != null){

			showHeroEffectGo.SetActive(active);
			showHeroEffectGo.transform.parent = parent;
			showHeroEffectGo.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Builds one avatar per slot for recruit list 1 and list 2 at the positions computed in Awake,
	/// resets the stored effect state to hidden and then starts loading the hero effect.
	/// </summary>
	private void PreLoadHero(){

		List<HeroConf> list = SingletonInstance<ConfigManager>.Instance.GetRecruitHeroList(1);
		goldHeroAvtarList = new List<AvatarActionIn3D>();

		HeroConf heroConf;
		for(int i = 0; i < SHOW_MAX; i++){

			heroConf = list[i];
			goldHeroAvtarList.Add(new AvatarActionIn3D(heroConf.id, RecruitAsset.positionList[i], RecruitAsset.rotationList[i], false, true));
		}

		list = SingletonInstance<ConfigManager>.Instance.GetRecruitHeroList(2);
		diamondHeroAvtarList = new List<AvatarActionIn3D>();

		for(int i = 0; i < SHOW_MAX; i++){

			heroConf = list[i];
			diamondHeroAvtarList.Add(new AvatarActionIn3D(heroConf.id, RecruitAsset.positionList[i], RecruitAsset.rotationList[i], false, true));
		}

		isActiveHeroEffect = false;

		Main.Instance.StartLoad(10001131, LoadShowHeroEffect);
	}

	private void LoadShowHeroEffect(GameObject go, string str){
		this.showHeroEffectGo = go;
		showHeroEffectGo.SetActive(isActiveHeroEffect);
	}

	/// <summary>
	/// Clears the last result and hides the reward box, leaving the box object in place so
	/// AddRewardBox will not create another.
	/// </summary>
	private void BackToSelectType(BaseEvent be){

		if(SingletonInstance<LotteryManager>.Instance.ResultModel != null)
			SingletonInstance<LotteryManager>.Instance.ResultModel.Clear();

		SetRewardBoxActive(false);
	}

	private void ShowOpenDoorEffect(BaseEvent be){
		ShowOpenDoorEffect();
	}

	private void PlayRewardPath(BaseEvent be){

		// 隐藏盒子
		SetRewardBoxActive(false);

		PlayRewardPath();
	}

	/// <summary>
	/// Starts the reward chain: LoadShowRewardEffect waits 2.2 s before ShowOpenDoorEffect, whose
	/// door effect waits 2.8 s before ShowRewardEffect.
	/// </summary>
	private void PlayRewardPath(){

		SkipButton.AddButton(UILayer.transform, OnSkipClick);

		// 路径动画飞行
		showGetRewardPath.SendMessage("Stop");
		showGetRewardPath.SendMessage("Play");

		selectEffectId = 0;
		if(SingletonInstance<LotteryManager>.Instance.selectType == LotteryTypeConst.DAIMOND){
			selectEffectId = 10001194;
		}
		else if(SingletonInstance<LotteryManager>.Instance.selectType == LotteryTypeConst.COIN){
			selectEffectId = 10001195;
		}

		Main.Instance.StartLoad(selectEffectId, LoadShowRewardEffect);
	}

	private void LoadShowRewardEffect(GameObject go, string str){

		showRewardGO = go;
		showRewardGO.transform.localPosition = Vector3.zero;
		// The SHOW_OPEN_DOOR_EFEECT event can also trigger ShowOpenDoorEffect early;
		// ShowRewardBoxPath clears this timer so the door effect does not start twice.
		SetTimeout.Start(ShowOpenDoorEffect, 2.2f);

		SingletonInstance<SoundManager>.Instance.Play(305003);
	}

	private void ShowOpenDoorEffect(){

		// 显示盒子
		ShowRewardBoxPath();

		Main.Instance.StartLoad(10001197, LoadShowDoorEffect);
	}

	/// <summary>
	/// Removes the reward effect and plays the box camera path only while that effect exists, so a
	/// second call skips that part; it always clears the pending ShowOpenDoorEffect timer.
	/// </summary>
	private void ShowRewardBoxPath(){

		if(showRewardGO != null){

			GameObject.Destroy(showRewardGO);
			showRewardGO = null;

			showRewardBoxPath.SendMessage("Stop");
			showRewardBoxPath.SendMessage("Play");
		}

		SetTimeout.Clear(ShowOpenDoorEffect);
	}

	/// <summary>
	/// Tears down the running chain, then loads the skip effect, whose callback adds the box and
	/// schedules DelaySkip.
	/// </summary>
	private void OnSkipClick(){

		DestroyChildren();
		Main.Instance.StartLoad(10001211, LoadSkipEffect);
	}

	/// <summary>
	/// Cancels the four effect loads by their ids as strings, matching the numeric ids used to
	/// start them, then clears timers, removes the skip button and result panel, and destroys any
	/// effects already spawned.
	/// </summary>
	private void DestroyChildren(){

		Main.Instance.CancelLoad(selectEffectId + "", LoadShowRewardEffect);
		Main.Instance.CancelLoad("10001197", LoadShowDoorEffect);
		Main.Instance.CancelLoad("10001204", LoadOpenBoxEffect);
		Main.Instance.CancelLoad("10001206", LoadRewardOnLandEffect);

		SetTimeout.Clear(ShowOpenDoorEffect);
		SetTimeout.Clear(ShowRewardEffect);
		SetTimeout.Clear(ShowOpenBoxEffect);
		SetTimeout.Clear(ShowRewardOnLandEffect);

		if(SkipButton.skipButton != null)
			GameObject.Destroy(SkipButton.skipButton.gameObject);

		ModuleManager.Hide(ModuleEnum.UI_RECRUIT_RESULT_PANEL);

		ShowRewardBoxPath();

		if(showOpenDoorGO != null) GameObject.Destroy(showOpenDoorGO);
		if(rewardOnLandEffectGO != null) GameObject.Destroy(rewardOnLandEffectGO);
		if(openBoxEffectGO != null) GameObject.Destroy(openBoxEffectGO);
		if(itemBusinessMan != null) itemBusinessMan.Dispose();

		showOpenDoorGO = null;
		rewardOnLandEffectGO = null;
		openBoxEffectGO = null;
	}

	private void LoadSkipEffect(GameObject go, string str){

		AddRewardBox();

		skipEffectGO = go;
		// The tween lasts 0.8 s and DelaySkip is scheduled for the same 0.8 s, so the box appears
		// as the skip effect reaches its target.
		skipEffectGO.transform.localPosition = new Vector3(0, 6.5f, -15.6f);
		TweenPosition.Begin(skipEffectGO, 0.8f, new Vector3(8.58f, 0.98f, -24.6f));
		SetTimeout.Start(DelaySkip, 0.8f);
	}

	/// <summary>
	/// Setting box state 1 is what ShowRewardList checks before it opens the reward panel.
	/// </summary>
	private void DelaySkip(){

		isRecruitResult = true;

		SetTimeout.Clear(DelaySkip);

		SetRewardBoxActive(true);
		rewardBox.SetBoxState(1);

		if(skipEffectGO != null) GameObject.Destroy(skipEffectGO);
		skipEffectGO = null;

		ShowRewardList(false);
	}

	private void SetRewardBoxActive(bool isShow){

		if(rewardBox != null){
			rewardBox.gameObject.SetActive(isShow);
		}
	}

	private void ShowRewardResult(){

		ShowRewardList(true);
	}

	/// <summary>
	/// isClickOpen is passed to the panel: true when the box is clicked through ShowRewardResult,
	/// false from DelaySkip.
	/// </summary>
	private void ShowRewardList(bool isClickOpen){

		if(rewardBox != null && rewardBox.State == 1){

			ModuleManager.Show(ModuleEnum.UI_RECRUIT_REWARD_PANEL, isClickOpen);
		}
	}

	private void LoadShowDoorEffect(GameObject go, string str){
	
		showOpenDoorGO = go;
		showOpenDoorGO.transform.localPosition = Vector3.zero;
		SetTimeout.Start(ShowRewardEffect, 2.8f);

		SingletonInstance<SoundManager>.Instance.Play(305004);
	}

	/// <summary>
	/// Heroes go first: the first hero is removed from heroList so the next call gets the next one,
	/// and the skip button is hidden while the hero panel is shown. With no heroes, items spawn an
	/// avatar with a landing effect after 1.55 s and an open-box effect after 2.7 s.
	/// </summary>
	private void ShowRewardEffect(){

		GameObject.Destroy(showOpenDoorGO);
		SetTimeout.Clear(ShowRewardEffect);

		bool isItem = false;
		if(SingletonInstance<LotteryManager>.Instance.ResultModel.heroList.Count > 0){

			isItem = false;

			SkipButton.skipButton.gameObject.SetActive(false);

			CardRewardInfo cardRewardInfo = SingletonInstance<LotteryManager>.Instance.ResultModel.heroList[0];
			SingletonInstance<LotteryManager>.Instance.ResultModel.heroList.Remove(cardRewardInfo);
			ModuleManager.Show(ModuleEnum.UI_GET_HERO_PANEL, cardRewardInfo.GetHeroId());
		}
		else if(SingletonInstance<LotteryManager>.Instance.ResultModel.itemList.Count > 0){

			isItem = true;
			itemBusinessMan = new AvatarActionIn3D(100034, new Vector3(0, 2.07f, -22.88f),
			                                       RecruitAsset.heroShowTf.rotation, false, false, true, true, 401);
			SetTimeout.Start(ShowRewardOnLandEffect, 1.55f);
			SetTimeout.Start(ShowOpenBoxEffect, 2.7f);
			SingletonInstance<SoundManager>.Instance.Play(305005);
		}

		// The skip button stays visible only in the item branch; with both lists empty isItem
		// stays false and it is hidden.
		if(SkipButton.skipButton != null)
			SkipButton.skipButton.gameObject.SetActive(isItem);
	}

	private void ShowRewardOnLandEffect(){

		SetTimeout.Clear(ShowRewardOnLandEffect);
		Main.Instance.StartLoad(10001206, LoadRewardOnLandEffect);
	}

	private void LoadRewardOnLandEffect(GameObject go, string str){

		rewardOnLandEffectGO = go;
		// Unlike the other effects, these are parented to the scene with fixed local offsets
		// rather than placed at the origin.
		rewardOnLandEffectGO.transform.parent = transform;
		rewardOnLandEffectGO.transform.localPosition = new Vector3(-47.27f, -97.8f, -607.4f);
	}

	private void ShowOpenBoxEffect(){

		SetTimeout.Clear(ShowOpenBoxEffect);
		Main.Instance.StartLoad(10001204, LoadOpenBoxEffect);
	}

	private void LoadOpenBoxEffect(GameObject go, string str){

		// The result panel opens only once the open-box effect has loaded, about 2.7 s plus load
		// time after the item avatar appears.
		ModuleManager.Show(ModuleEnum.UI_RECRUIT_RESULT_PANEL);

		openBoxEffectGO = go;
		openBoxEffectGO.transform.parent = transform;
		openBoxEffectGO.transform.localPosition = new Vector3(-47.3f, -96.85f, -609.11f);
	}

	private void PlayCamaraPath(BaseEvent be){

		showHeroCameraPath.SendMessage("Stop");
		showHeroCameraPath.SendMessage("Play");
	}

	private void HideRewardPanel(BaseEvent be){

		if(isRecruitResult)
		{
			isRecruitResult = false;
			ShowRecruitHero(null);
		}
	}

	/// <summary>
	/// Restarts the hero camera path and opens the hero panels 1 s later through the parameterless
	/// overload.
	/// </summary>
	private void ShowRecruitHero(BaseEvent be){

		PlayCamaraPath(null);
		SetTimeout.Start(ShowRecruitHero, 1f);
	}

	/// <summary>
	/// Reaches the same end state as a skip, without the skip effect: teardown, box, then DelaySkip
	/// at once.
	/// </summary>
	private void DelayHideResult(BaseEvent be){

		DestroyChildren();
		AddRewardBox();
		DelaySkip();
	}

	private void DelayShowRecuitHero(BaseEvent be){

		OnSkipClick();
	}

	/// <summary>
	/// Creates the box only once, while rewardBox is null and a result model exists, and relies on
	/// the RewardBox prefab from Awake having loaded; ShowRewardResult becomes its click callback.
	/// </summary>
	private void AddRewardBox(BaseEvent be = null){

		if(rewardBox == null && SingletonInstance<LotteryManager>.Instance.ResultModel != null){

			rewardBoxGO.SetActive(true);
			rewardBox = RewardBox.AddBox(rewardBoxGO, UICamera.transform, ShowRewardResult);
		}
	}

	private void ShowRecruitHero(){

		SetTimeout.Clear(ShowRecruitHero);
		ModuleManager.Show(ModuleEnum.UI_RECRUIT_HERO_PANEL, true);
		ModuleManager.Show(ModuleEnum.UI_SINGLE_RECRUIT_PANEL, null, false);
	}
}
