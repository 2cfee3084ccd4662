/*
 * Drives the battle screen's overlay. Init runs on each show and locates every widget by a fixed
 * child path, so the other methods need Init to have run first. Two BottomView layouts receive the
 * same combo, chakra, skill and disable updates, and currentBottomView points at the one the chat
 * mode selects. That mode is saved as a bool in BufferManager. The top bar shows names, levels,
 * blood bars, wave and round. The enemy and self grids map a 0-based battle index to
 * BattleHeroInfo.Index == index + 1. The surprise box reward strip and the HappyForest damage
 * rewards are driven from the enemy blood and grid-status updates.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AppModule subclass: OnAwake localizes two fixed labels, and OnShow rebuilds all widget
/// references through Init.
/// </summary>
public class FightPanel : AppModule
{
	private GameObject fightUI;
	private GameObject fightLeftUI;
	private GameObject fightRightUI;
	private GameObject topUI;
	private GameObject bigSkillTipUI;
	private UILabel roundTxt;
	private UISlider selfBloodBar;
	private UISlider targetBloodBar;
	private GameObject targetEnemyGrid;
	private GameObject selfGrid;
	private UITexture selfRoleHead;
	private UITexture targetRoleHead;
	private UIGrid fightEnemyGrid;
	private UIGrid fightSelfGrid;
	private FightTargetGrid[] fightEnemyGrids;
	private FightTargetGrid[] fightSelfGrids;
	private GameObject roundBg;
	private GameObject autoFightTip;
	private GameObject skipBtn;
	private GameObject roundTip;
	private UILabel roundTipTxt;
	private UILabel enemyBloodTxt;
	private UILabel selfBloodTxt;
	private UILabel skillNameTxt;
	private UILabel bigSkillNameTxt;
	private int wave;
	private UITexture obSprite;
	private GameObject changeCameraViewBtn;
	private GameObject HappyForestRes;
	private GameObject skillNameTip;
	private GameObject bigSkillNameTxtBg;
	private GameObject changeChatViewBtn;
	private bool isCanChangeCameraView;
	/// <summary>
	/// bottomView1 is initialized with InitView(..., false) and used in noChat mode; bottomView2
	/// gets true and is used in hasChat mode.
	/// </summary>
	BottomView bottomView1;
	BottomView bottomView2;
	/// <summary>
	/// Getters such as Max_altogetherCombo and IsHeroSkillReady read only this view, while most
	/// setters write to both views so either one is current when the mode flips.
	/// </summary>
	BottomView currentBottomView;
	
	/// <summary>
	/// Init looks up exactly this many children, item0 to item3, under HappyForestRes, and
	/// showHappyForestReward never fills more slots than that.
	/// </summary>
	private int MaxHappyForestRewardCount = 4;
    private List<HappyForestRewardView> HappyForestRewardList = new List<HappyForestRewardView>();
    /// <summary>
    /// Loaded lazily from ConfigManager the first time a type-6 enemy's blood is shown; it stays
    /// null if the current fubenID has no entry, and then no tiered rewards are shown.
    /// </summary>
    private HappyForestFubenRewardConf happyForestFubenRewardConf;
    private UILabel HappyForestCoin;
    private UILabel HappyForestBlood;
    
    
    private bool isHeroFihgt; //当前玩家是否是英雄参战
    private int max_altogetherCombo;
    private int altogetherCombo;
    /// <summary>
    /// Last value accepted by UpdateChakela; AddChakra does not change it.
    /// </summary>
    private int currentChakela;
    private bool isShowedAutoFightTIPS;
    private SurpriseBox surpriseBox;
    private GameObject surpriseClickTip;
    private GameObject surpriseRewardTip;
    private UIGrid surpriseReward;
    /// <summary>
    /// Set by ShowSurpriseBox; when true, enemy deaths on the last wave credit reward item type 1
    /// in UpdateGridStatus.
    /// </summary>
    private bool isAddMonsterWave;
    /// <summary>
    /// Total item count passed to ShowSurpriseReward(int), later split evenly among the added
    /// monsters as they die.
    /// </summary>
    private int totalMonsterItemCount;
    private FightChatMode currentChatMode;
    /// <summary>
    /// True for 0.6 s after a chat-mode toggle; onChangeChatView ignores clicks while it is set.
    /// </summary>
    private bool isChangeChatViewBtnCD;
    /// <summary>
    /// Makes the bool overload of ShowSurpriseClick set its label text, particle and fade only once
    /// per panel instance.
    /// </summary>
    private bool isAddSurpriseClickEffect;
    /// <summary>
    /// Distinct reward item types in first-seen order; entry i feeds surpriseRewardViewList[i].
    /// </summary>
    private List<int> surpriseRewardDataList = new List<int>();
    private List<SurpriseRewardView> surpriseRewardViewList = new List<SurpriseRewardView>();

	/// <summary>
	/// Highest round number shown so far; UpdateRound reacts only to larger values.
	/// </summary>
	private int round;
	
	/// <summary>
	/// Fills two static labels with localized text before base.OnAwake runs.
	/// </summary>
	protected override void OnAwake ()
	{
		this.isTryGC = false;
		this.isHideSelf = false;
		UILabel loadTip = this.transform.Find("FightUI/SurpriseClickTip/Label").gameObject.GetComponent<UILabel>();
		loadTip.text = LanguageXml.GetLanguage("点击图标获得道具和装备！！");
		
		this.transform.Find("FightUI/Top/HappyForestRes/Sprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("本轮伤害:");
		
		
		base.OnAwake ();
	}

	private UILabel selfName;
	private UILabel enemyName;
	private UILabel selfLv;
	private UILabel enemyLv;
	/// <summary>
	/// Stays -1 until UpdateAutoFightButton is first called.
	/// </summary>
	private int operationType = -1;
	private bool isDisable;
	private bool isDisableSpeed;
	/// <summary>
	/// Reads the current bottom view, so it throws a NullReferenceException if used before Init has
	/// run.
	/// </summary>
	public bool IsShowTipsGuide{
		get{
			return currentBottomView.IsShowTipsGuide;
		}
	}
	protected override  void OnShow ()
	{
		Init ();
	}

	/// <summary>
	/// Cancels any pending chat-cooldown timeout, so ClearChangeChatViewCD cannot fire after the
	/// panel is gone.
	/// </summary>
	protected override void OnDestroy ()
	{
		if (bottomView1!=null) {
			bottomView1.Destroy();
		}
		if (bottomView2!=null) {
			bottomView2.Destroy();
		}
		SetTimeout.Clear(ClearChangeChatViewCD);
		base.OnDestroy ();
	}

	/// <summary>
	/// The getter reads the current view, and the setter caches the value and pushes it to both
	/// views.
	/// </summary>
	public int Max_altogetherCombo
	{
		get {
			return currentBottomView.Max_altogetherCombo;
		}
		set {
			max_altogetherCombo = value;
			bottomView1.Max_altogetherCombo = max_altogetherCombo;
			bottomView2.Max_altogetherCombo = max_altogetherCombo;
		}
	}

	/// <summary>
	/// Only a change to true is pushed down to the grids; setting it back to false leaves them as
	/// they are. Both bottom views receive the value on every set, even when it is unchanged.
	/// </summary>
	public bool IsDisable
	{
		get {
			return isDisable;
		}
		set {
			if (isDisable != value) {
				isDisable = value;
				if (isDisable) {
					foreach (FightTargetGrid grid in fightEnemyGrids) {
						grid.IsDisable = true;
					}
					foreach (FightTargetGrid grid in fightSelfGrids) {
						grid.IsDisable = true;
					}
				}
			}
			bottomView1.IsDisable = isDisable;
			bottomView2.IsDisable = isDisable;
		}
	}

	public bool IsDisableSpeed
	{
		get {
			return isDisableSpeed;
		}
		set {
			isDisableSpeed = value;
			bottomView1.IsDisableSpeed = isDisableSpeed;
			bottomView2.IsDisableSpeed = isDisableSpeed;
		}
	}

	public int AltogetherCombo
	{
		get {
			return currentBottomView.AltogetherCombo;
		}
		set {
			bottomView1.AltogetherCombo = value;
			bottomView2.AltogetherCombo = value;
		}
	}
	
	/// <summary>
	/// Does nothing before Init has assigned fightUI; otherwise it hides the toolbar chat, the
	/// fight UI and the surprise box.
	/// </summary>
	public void HideBy()
	{
		if (fightUI) {
			Toolbar.Instance.ChatInToolBar.Hide();
			fightUI.SetActive(false);
			surpriseBox.HideBy();
		}
	}
	
	/// <summary>
	/// Unlike HideBy this has no null guard, so it must not be called before Init.
	/// </summary>
	public void ShowBy()
	{
		// chat.Show puts the bar back at its saved place before it is moved down 52 units, so
		// repeated calls do not stack the offset.
		ChatInToolBar chat = Toolbar.Instance.ChatInToolBar;
		if (currentChatMode == FightChatMode.hasChat) {
			chat.Show();
			chat.transform.position -= new Vector3(0,52,0);
		} else {
			chat.Hide();
		}
		fightUI.SetActive(true);
	}
	
	public void HideBigSkillName()
	{
		bigSkillNameTxtBg.SetActive(false);
		bigSkillNameTxt.gameObject.SetActive(false);
	}
	
	public void ShowBigSkillName()
	{
		bigSkillNameTxtBg.SetActive(true);
		bigSkillNameTxt.gameObject.SetActive(true);
	} 
	/// <summary>
	/// On the guide map (fubenID == Global.defaultGuideMap) the skip button is never hidden by this
	/// method.
	/// </summary>
	public void HideSkipBtn()
	{
		if (BattleAIManager.fubenID != Global.defaultGuideMap) {
			skipBtn.SetActive(false);
		}
	}
	public void ShowSkipBtn()
	{
		skipBtn.SetActive(true);
	}
	/// <summary>
	/// Builds all references from the prefab hierarchy. Any missing path throws, which leaves later
	/// fields unassigned. Calls that need the bottom views and grids only work after this.
	/// </summary>
	void Init ()
	{
		fightUI = transform.Find ("FightUI").gameObject;
		bigSkillTipUI = this.transform.transform.Find ("BigSkill").gameObject;
		fightLeftUI = fightUI.transform.Find ("Left").gameObject;
		fightRightUI = fightUI.transform.Find ("Right").gameObject;
		topUI = fightUI.transform.Find ("Top").gameObject;
		GameObject surpriseBoxObj = topUI.transform.Find("SurpriseBox").gameObject;
		// The SurpriseBox behaviour is attached at runtime, and its object stays inactive until
		// ShowSurpriseBox.
		surpriseBox = surpriseBoxObj.AddComponent<SurpriseBox>();
		surpriseBoxObj.SetActive(false);
		ResizeUtil.AlignToTop (bigSkillTipUI);
		ResizeUtil.AlignToTop (topUI);
		
		HappyForestRes = topUI.transform.Find("HappyForestRes").gameObject;
        HappyForestRes.SetActive(false);
        // Clearing first keeps a repeated Init from appending a second set of reward views.
        HappyForestRewardList.Clear();
        for (int i = 0; i < MaxHappyForestRewardCount; i++)
        {
            HappyForestRewardList.Add(HappyForestRes.transform.Find("item" + i).GetComponent<HappyForestRewardView>());
        }
        HappyForestBlood = HappyForestRes.transform.Find("blood").GetComponent<UILabel>();
		
		bottomView1 = new BottomView();
		bottomView2 = new BottomView();
		// Restores the saved chat mode; both views get it before InitView, and the correct view is
		// made current by TweenBottomView(false) further down.
		currentChatMode = (BufferManager.GetBuffer(BufferEnum.IS_Fight_ChatMode) ? FightChatMode.hasChat : FightChatMode.noChat);
		bottomView1.CurrentChatMode = currentChatMode;
		bottomView2.CurrentChatMode = currentChatMode;
		bottomView1.InitView(fightUI.transform.Find ("Bottom1").gameObject,false);
		bottomView2.InitView(fightUI.transform.Find ("Bottom2").gameObject,true);
		bottomView1.Hide();
		bottomView2.Hide();
		// Provisional default; it is replaced without tweening by the TweenBottomView(false) call
		// near the end of Init.
		currentBottomView = bottomView1;
		
		
		enemyBloodTxt = topUI.transform.Find("LeftBloodTxt").gameObject.GetComponent<UILabel>();
		selfBloodTxt = topUI.transform.Find("RightBloodTxt").gameObject.GetComponent<UILabel>();
		bigSkillNameTxt = bigSkillTipUI.transform.Find("SkillNameTxt").GetComponent<UILabel>() as UILabel;
		bigSkillNameTxtBg = bigSkillTipUI.transform.Find("SkillNameTip").gameObject as GameObject;
		GameObject enemyBlood = topUI.transform.Find ("UISprite_9").gameObject;
		GameObject selfBlood = topUI.transform.Find ("UISprite_10").gameObject;
		selfBloodBar = selfBlood.GetComponentInChildren<UISlider> () as UISlider;
		targetBloodBar = enemyBlood.GetComponentInChildren<UISlider> () as UISlider;
		roundTxt = topUI.transform.Find ("UILabel_2").gameObject.GetComponent<UILabel> ();
		roundTip = topUI.transform.Find ("UISprite_40").gameObject;
		autoFightTip = topUI.transform.Find ("AutoFightTip").gameObject;
		roundTipTxt = topUI.transform.Find ("RoundTxt").gameObject.GetComponentInChildren<UILabel>();
		skillNameTip = topUI.transform.Find ("SkillNameTip").gameObject;
		skillNameTxt = topUI.transform.Find ("SkillNameTxt").gameObject.GetComponent<UILabel>();
		skillNameTip.gameObject.SetActive(false);
		roundBg = topUI.transform.Find ("UISprite_6").gameObject;
		
		
		
		// The Left panel holds the enemy column and the Right panel the player's column; both
		// arrays below take their slot order from hierarchy order.
		targetEnemyGrid = fightUI.transform.Find ("Left").gameObject;
		fightEnemyGrid = targetEnemyGrid.GetComponentInChildren<UIGrid> () as UIGrid;
		targetRoleHead = topUI.transform.Find("LeftRoleHead").GetComponent<UITexture> () as UITexture;

		selfGrid = fightUI.transform.Find ("Right").gameObject;
		fightSelfGrid = selfGrid.GetComponentInChildren<UIGrid> () as UIGrid;
		selfRoleHead = topUI.transform.Find("RightRoleHead").GetComponent<UITexture> () as UITexture;
		
		selfName = topUI.transform.Find("UILabel_0").GetComponent<UILabel>();
		enemyName = topUI.transform.Find("UILabel_1").GetComponent<UILabel>();
		selfLv = topUI.transform.Find("UILabel_5").GetComponent<UILabel>();
		enemyLv = topUI.transform.Find("UILabel_5_1").GetComponent<UILabel>();
		
		fightEnemyGrids = targetEnemyGrid.GetComponentsInChildren<FightTargetGrid>();
		fightSelfGrids = selfGrid.GetComponentsInChildren<FightTargetGrid>();
		
		surpriseReward = topUI.transform.Find("SurpriseReward").GetComponent<UIGrid>() as UIGrid;
		// Each child of the SurpriseReward grid gets a SurpriseRewardView, which is added when the
		// prefab lacks one; the list index then matches the child index.
		surpriseRewardViewList.Clear();
		for (int i = 0; i < surpriseReward.GetChildList().Count; i++) {
			GameObject item = surpriseReward.GetChild(i).gameObject;
			SurpriseRewardView view = item.GetComponent<SurpriseRewardView>();
			if (view == null) {
				view = item.AddComponent<SurpriseRewardView>();
			}
			surpriseRewardViewList.Add(view);
		}
		surpriseReward.gameObject.SetActive(false);
		surpriseRewardTip = topUI.transform.Find("SurpriseRewardTip").gameObject;
		surpriseRewardTip.gameObject.SetActive(false);
		
		changeCameraViewBtn = fightUI.transform.Find("ChangeCameraBtn").gameObject;
		UIEventListener.Get(changeCameraViewBtn).onClick = onChangeCameraView;
		changeCameraViewBtn.SetActive(false);
		ResizeUtil.AlignToBottom(changeCameraViewBtn);
		
		changeChatViewBtn = fightUI.transform.Find("ChangeChatBtn").gameObject;
		UIEventListener.Get(changeChatViewBtn).onClick = onChangeChatView;
		ResizeUtil.AlignToBottom(changeChatViewBtn);
		
		obSprite = fightUI.transform.Find("OBSprite").GetComponent<UITexture>() as UITexture;
		obSprite.gameObject.SetActive(false);
		ResizeUtil.AlignToBottom(obSprite.gameObject);

		// The TweenGrid helpers are not kept in fields; nothing in this class refers to them after
		// setup.
		TweenGrid tweenEnemyGrid = new TweenGrid ();
		tweenEnemyGrid.InitGridTween (targetEnemyGrid, HeroCampType.enemy);
		TweenGrid tweenSelfGrid = new TweenGrid ();
		tweenSelfGrid.InitGridTween (selfGrid, HeroCampType.self);
		
		// With a total of 1 the wave counter and its background are hidden until a multi-wave
		// UpdateWave call arrives.
		UpdateWave (1, 1);
		autoFightTip.SetActive (false);
		round = 0;
		
		surpriseClickTip = fightUI.transform.Find("SurpriseClickTip").gameObject;
		surpriseClickTip.gameObject.SetActive(false);
		ResizeUtil.AlignToBottom(surpriseClickTip);
		
		skipBtn = bigSkillTipUI.transform.Find("Skip").gameObject;
		HideBigSkillName();
		
		enemyName.text = string.Empty;
		selfName.text = string.Empty;
		selfLv.text = string.Empty;
		enemyLv.text = string.Empty;
		enemyBloodTxt.text = string.Empty;
		selfBloodTxt.text = string.Empty;
		// Reads the saved flag so the chat tip in onChangeChatView is shown at most once across
		// sessions.
		this.isShowedAutoFightTIPS = BufferManager.GetBuffer(BufferEnum.IS_SHOWED_AutoFight_TIPS);
		
		this.TweenBottomView(false);
		// On the guide map the skip button moves under fightUI at 0.8 scale and a fixed position.
		// Clicking it pauses the fight and asks for confirmation. Confirming marks
		// IsClickedHetiSkill, quits and resets fubenID to 0; cancelling resumes the fight.
		if(BattleAIManager.fubenID == Global.defaultGuideMap){
			ShowSkipBtn();
			skipBtn.transform.parent = fightUI.transform;
			skipBtn.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			skipBtn.transform.localPosition = new Vector3(875,470,0);
			UIEventListener.Get(skipBtn).onClick = 
				(go) => {
					FightManager.Instance.Pause();
					Alert.Show(LanguageXml.GetLanguage("退出新手战斗后无法再次进入，是否退出？"),
						() => {
						SettingManager.Instance.IsClickedHetiSkill = true;
						FightManager.Instance.Quit (false);
						BattleAIManager.fubenID = 0;
						},
						FightManager.Instance.Resume);
			};
		} else {
			// Outside the guide map the button starts hidden, and clicking it ends the current
			// action through OnSkip.
			HideSkipBtn();
			UIEventListener.Get(skipBtn).onClick = this.OnSkip;
		}
	}
	
	/// <summary>
	/// Toggles between noChat and hasChat and saves the choice. It then tweens the old bottom view
	/// out and the new one in, and starts a 0.6 s cooldown during which further clicks are ignored.
	/// SetOBView also calls this with a null GameObject.
	/// </summary>
	void onChangeChatView(GameObject go)
	{
		if (isChangeChatViewBtnCD) {
			return;
		}
		if (currentChatMode == FightChatMode.hasChat) {
			currentChatMode = FightChatMode.noChat;
		} else {
			currentChatMode = FightChatMode.hasChat;
		}
		bottomView1.CurrentChatMode = currentChatMode;
		bottomView2.CurrentChatMode = currentChatMode;
		BufferManager.SetBuffer(BufferEnum.IS_Fight_ChatMode, (currentChatMode == FightChatMode.hasChat ? true : false));
		TweenBottomView(true);
		// The one-time tip appears only when switching into hasChat.
		if (!this.isShowedAutoFightTIPS && currentChatMode == FightChatMode.hasChat) {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你可以在自动战斗时与其他侠客互动聊天"), 3);
			this.isShowedAutoFightTIPS = true;
			BufferManager.SetBuffer(BufferEnum.IS_SHOWED_AutoFight_TIPS, this.isShowedAutoFightTIPS);
		}
		
		SetTimeout.Start(ClearChangeChatViewCD, 0.6f, true);
		isChangeChatViewBtnCD = true;
	}
	
	void ClearChangeChatViewCD()
	{
		isChangeChatViewBtnCD = false;
	}
	
	/// <summary>
	/// Called with an argument, this is the one-time variant: after the first call, later calls
	/// only reactivate the tip. A bare ShowSurpriseClick() call binds to the parameterless overload
	/// below, because C# prefers the candidate that needs no optional arguments.
	/// </summary>
	public void ShowSurpriseClick(bool isAddMonsterWave = true)
	{
		surpriseClickTip.gameObject.SetActive(true);
		if (!isAddSurpriseClickEffect) {
			isAddSurpriseClickEffect = true;
			UILabel label = surpriseClickTip.GetComponentInChildren<UILabel>();
			if (isAddMonsterWave) {
				label.text = LanguageXml.GetLanguage("捉住宝箱将额外刷出一波奖励宝箱！");
			} else {
				label.text = LanguageXml.GetLanguage("倒数结束前点击头顶图标获取奖励！");
			}
			NguiParticle particle = NguiParticle.GetParticle(10001226);
			particle.transform.parent = surpriseClickTip.transform.Find("Sprite").transform;
			particle.transform.localPosition = Vector3.zero;
			particle.RenderQueue = 2000;
			// Snaps the label to alpha 0, then fades it to 1 over 0.1 s after a 1 s delay.
			TweenAlpha.Begin(label.gameObject, 0, 0);
			TweenAlpha alpha = TweenAlpha.Begin(label.gameObject, 0.1f, 1);
			alpha.delay = 1;
		}
	}
	
	/// <summary>
	/// Every call sets the label and attaches another particle under the tip's Sprite child; there
	/// is no once-only flag here.
	/// </summary>
	public void ShowSurpriseClick()
	{
		surpriseClickTip.gameObject.SetActive(true);
		UILabel label = surpriseClickTip.GetComponentInChildren<UILabel>();
		label.text = LanguageXml.GetLanguage("击败宝箱将获取额外奖励！");
		NguiParticle particle = NguiParticle.GetParticle(10001226);
		particle.transform.parent = surpriseClickTip.transform.Find("Sprite").transform;
		particle.transform.localPosition = Vector3.zero;
		particle.RenderQueue = 2000;
		TweenAlpha.Begin(label.gameObject, 0, 0);
		TweenAlpha alpha = TweenAlpha.Begin(label.gameObject, 0.1f, 1);
		alpha.delay = 1;
	}
	
	/// <summary>
	/// Merges the item types into surpriseRewardDataList and skips types already present, so
	/// repeated calls do not duplicate slots. The list is not cleared between calls.
	/// </summary>
	public void ShowSurpriseReward(List<BattleLuckyRewardInfo> battleLuckyRewardInfoList)
	{
		surpriseReward.gameObject.SetActive(true);
		surpriseRewardTip.gameObject.SetActive(true);
		
		for (int i = 0; i < battleLuckyRewardInfoList.Count; i++) {
			BattleLuckyRewardInfo info = battleLuckyRewardInfoList[i];
			if (surpriseRewardDataList.IndexOf(info.itemType) == -1) {
				surpriseRewardDataList.Add(info.itemType);
			}
		}
		ShowSurpriseReward();
	}
	
	/// <summary>
	/// Registers item type 1 and remembers the total count; UpdateGridStatus later divides that
	/// count among the added monsters.
	/// </summary>
	public void ShowSurpriseReward(int totalItemCount)
	{
		surpriseReward.gameObject.SetActive(true);
		surpriseRewardTip.gameObject.SetActive(true);
		totalMonsterItemCount = totalItemCount;
		int info = 1;
		if (surpriseRewardDataList.IndexOf(info) == -1) {
			surpriseRewardDataList.Add(info);
		}
		ShowSurpriseReward();
	}
	
	/// <summary>
	/// Fills views in order and blanks the rest with -1; with 3 views and data [5, 1] the views get
	/// 5, 1, -1.
	/// </summary>
	void ShowSurpriseReward()
	{
		for (int i = 0; i < surpriseRewardViewList.Count; i++) {
			SurpriseRewardView view = surpriseRewardViewList[i];
			if (i <= surpriseRewardDataList.Count-1) {
				view.Data = surpriseRewardDataList[i];
			} else {
				view.Data = -1;
			}
		}
	}
	
	/// <summary>
	/// Only the first view whose ItemType matches receives the count.
	/// </summary>
	public void UpdateSurpriseRewardStatus(int itemType, int itemCount)
	{
		for (int i = 0; i < surpriseRewardViewList.Count; i++) {
			SurpriseRewardView view = surpriseRewardViewList[i];
			if (view.ItemType == itemType) {
				view.AddNum (itemCount);
				break;
			}
		}
	}
	
	public void HideSurpriseClick()
	{
		surpriseClickTip.gameObject.SetActive(false);
	}
	
	public void TryShowTipsGuide()
	{
		if (this.currentBottomView != null) {
			this.currentBottomView.TryShowTipsGuide();
		}
	}
	
	/// <summary>
	/// Hides the strip and its tip only when the views' CurrentNum values sum to 0 or less.
	/// </summary>
	public void TryHideSurpriseReward()
	{
		int totalNum = 0;
		for (int i = 0; i < surpriseRewardViewList.Count; i++) {
			SurpriseRewardView view = surpriseRewardViewList[i];
			totalNum += view.CurrentNum;
		}
		if (totalNum <= 0) {
			surpriseReward.gameObject.SetActive(false);
			surpriseRewardTip.gameObject.SetActive(false);
		}
	}
	
	public void ShowSurpriseBox(bool isAddMonsterWave = false)
	{
		this.isAddMonsterWave = isAddMonsterWave;
		surpriseBox.Show(isAddMonsterWave);
	}
	
	public void HideSurpriseBox()
	{
		if (surpriseBox != null) {
			surpriseBox.Hide();
		}
	}
	
	/*****切换视角*****/
	public void ShowChangeCameraViewBtn()
	{
		isCanChangeCameraView = true;
		if (changeCameraViewBtn != null) {
			changeCameraViewBtn.SetActive(true);
		}
	}
	
	/// <summary>
	/// Leaves the button visible; clicks then show the "cannot switch view while chasing" popup
	/// instead of changing the camera.
	/// </summary>
	public void HideChangeCameraViewBtn()
	{
		isCanChangeCameraView = false;
	}
	
	void onChangeCameraView(GameObject go)
	{
		if (isCanChangeCameraView) {
			FightManager.Instance.ChangeCameraView();
		} else {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("追击中不可切换视角"), 1.5f);
		}
	}
	
	/// <summary>
	/// In observer mode this shows the overlay texture loaded from Resources. When the player is in
	/// a team with chat off, it switches chat on, and that switch is ignored during the toggle
	/// cooldown.
	/// </summary>
	public void SetOBView()
	{
		if (FightManager.Instance.IsOB) {
			Texture2D texture = UnityEngine.Object.Instantiate(Resources.Load("FixedModule/Texture/gzz")) as Texture2D;
			obSprite.mainTexture = texture;
			obSprite.gameObject.SetActive(true);
			if (PlayerManager.Instance.HeroModel.IsInTeam && currentChatMode == FightChatMode.noChat) {
				onChangeChatView(null);
			}
		} else {
			obSprite.gameObject.SetActive(false);
		}
		bottomView1.SetOBView();
		bottomView2.SetOBView();
	}
	
	/// <summary>
	/// The guide-end particle loads asynchronously and is parented to fightUI's parent at the local
	/// origin.
	/// </summary>
	public void ShowGuideEndEffect()
	{
		this.HideSkipBtn();
		Main.Instance.StartLoad (10001178, (particle, s) => {
			particle.transform.parent = fightUI.transform.parent.transform;
			particle.transform.localPosition = Vector3.zero;
		});
	}
	
	public void HideHetiWaitEffect()
	{
		bottomView1.HideHetiWaitEffect();
		bottomView2.HideHetiWaitEffect();
	}
	
	public void UseHetiSkillSucess()
	{
		bottomView2.UseHetiSkillSucess();
		bottomView1.UseHetiSkillSucess();
	}

	public void EnabledCloseButton()
	{
		bottomView1.EnabledCloseButton();
		bottomView2.EnabledCloseButton();
	}

	
	/// <summary>
	/// Null or empty names are ignored. A unique or assistant skill uses the big banner: background
	/// and text start opaque and fade over 2.5 s after 1 s. Other skills use the small tip:
	/// background fades over 0.5 s and text over 1.5 s, both after 1 s.
	/// </summary>
	public void ShowSkillName(string name,bool isUniqueOrAssistantSkill = false)
	{
		if (!string.IsNullOrEmpty(name)) {
			if (isUniqueOrAssistantSkill) {
				bigSkillNameTxt.text = name;
				TweenAlpha.Begin(bigSkillNameTxtBg, 0, 1);
				TweenAlpha alpha = TweenAlpha.Begin(bigSkillNameTxtBg, 2.5f, 0);
				alpha.delay = 1;
				TweenAlpha.Begin(bigSkillNameTxt.gameObject, 0, 1);
				TweenAlpha alpha2 = TweenAlpha.Begin(bigSkillNameTxt.gameObject, 2.5f, 0);
				alpha2.delay = 1;
			} else {
				skillNameTip.SetActive(true);
				skillNameTxt.text = name;
				TweenAlpha.Begin(skillNameTip, 0, 1);
				TweenAlpha alpha = TweenAlpha.Begin(skillNameTip, 0.5f, 0);
				alpha.delay = 1;
				TweenAlpha.Begin(skillNameTxt.gameObject, 0, 1);
				TweenAlpha alpha2 = TweenAlpha.Begin(skillNameTxt.gameObject, 1.5f, 0);
				alpha2.delay = 1;
			}
		}
	}

	public void UpdateHit (int addHit)
	{
		bottomView1.UpdateHit(addHit);
		bottomView2.UpdateHit(addHit);
	}

	/// <summary>
	/// Identical to UpdateHit; both views receive the amount.
	/// </summary>
	public void AddHit (int addHit)
	{
		UpdateHit (addHit);
	}

	/// <summary>
	/// Ignores rounds not above the last one shown. It restarts the hide coroutine by name so a
	/// pending fade from an earlier round cannot cut the new one short. Round 10 is displayed as
	/// "0".
	/// </summary>
	public void UpdateRound (int round)
	{
		if (this.round < round) {
			TweenAlpha.Begin(roundTip, 0, 1);
			TweenAlpha.Begin(roundTipTxt.gameObject, 0, 1);
			StopCoroutine ("TweenRoundTxtAlpha");
			StartCoroutine ("TweenRoundTxtAlpha", 2.5f);
			roundTipTxt.text = round == 10 ? "0" : round.ToString ();
			this.round = round;
		}
	}

	/// <summary>
	/// Keeps the round tip visible for the given delay, then fades it out over 0.3 s.
	/// </summary>
	IEnumerator TweenRoundTxtAlpha (float time)
	{
		yield return new WaitForSeconds (time);
		TweenAlpha.Begin(roundTip, 0.3f, 0);
		TweenAlpha.Begin(roundTipTxt.gameObject, 0.3f, 0);
	}

	/// <summary>
	/// The wave is stored even when the widgets are missing, because UpdateEnemyGrid uses it to
	/// pick the NPC. For example, (2, 3) shows "2 / 3", while any total of 1 hides the counter.
	/// </summary>
	public void UpdateWave (int current, int total)
	{
		wave = current;
		if (roundBg != null && roundTxt != null) {
			if (total == 1) {
				roundBg.SetActive (false);
				roundTxt.text = string.Empty;
				roundTxt.gameObject.SetActive (false);
			} else {
				roundTxt.text = current + " / " + total;
				roundBg.SetActive (true);
				roundTxt.gameObject.SetActive (true);
			}
		}
	}
	
	public void UpdateAutoFightButton (int operationType)
	{
		this.operationType = operationType;
		bottomView1.UpdateAutoFightButton(operationType);
		bottomView2.UpdateAutoFightButton(operationType);
		
		// Only operation type 0 shows the auto-fight tip.
		if (operationType == 0) {
			autoFightTip.SetActive (true);
		} else {
			autoFightTip.SetActive (false);
		}
	}
	
	/// <summary>
	/// With true, the current view tweens out, and NextTween swaps after the returned duration plus
	/// 0.1 s. With false, the swap is immediate and the inactive view is tweened out with true.
	/// </summary>
	void TweenBottomView (bool isNeedTweenBottomView)
	{
		if (isNeedTweenBottomView) {
			float nextTweenTime = currentBottomView.TweenOut(false)+0.1f;
			StartCoroutine(NextTween(nextTweenTime));
		} else if (currentChatMode == FightChatMode.hasChat) {
			bottomView1.Hide();
			bottomView2.Show();
			bottomView1.TweenOut(true);
			currentBottomView = bottomView2;
		} else {
			bottomView2.Hide();
			bottomView1.Show();
			bottomView2.TweenOut(true);
			currentBottomView = bottomView1;
		}
	}
	
	/// <summary>
	/// Reads currentChatMode when the wait ends rather than when it began.
	/// </summary>
	IEnumerator NextTween(float time)
	{
		yield return new WaitForSeconds(time);
		if (currentChatMode == FightChatMode.hasChat) {
			currentBottomView = bottomView2;
		} else {
			currentBottomView = bottomView1;
		}
		currentBottomView.Show();
		currentBottomView.TweenIn();
	}

	public void UpdateSpeedButton ()
	{
		bottomView1.UpdateSpeedButton();
		bottomView2.UpdateSpeedButton();
	}

	/// <summary>
	/// For example, 1500 / 3000 sets the bar to 0.5. When 0 / 0 gives NaN, the text still updates
	/// but the bar keeps its old value. The text shows the raw float values.
	/// </summary>
	public void UpdateSelfBlood (float current, float max)
	{
		float percent = current / max;
		selfBloodTxt.text = current + "/" + max;
		if (!float.IsNaN (percent)) {
			float speed = 10 * (selfBloodBar.value - percent);
			speed = Mathf.Max(speed, 0.5f);
			selfBloodBar.value = percent;
		}
	}

	/// <summary>
	/// Same bar logic as UpdateSelfBlood, with the text cast to int. Enemy type 6 also drives the
	/// HappyForest panel, which shows damage dealt as max minus current.
	/// </summary>
	public void UpdateEnemyBlood (float current, float max)
	{
		float percent = current / max;

		enemyBloodTxt.text = ((int)current) + "/" + ((int)max);
		
		if (!float.IsNaN (percent)) {
			float speed = 10 * (targetBloodBar.value - percent);
			speed = Mathf.Max(speed, 0.5f);
			targetBloodBar.value = percent;
		}
		if (FightManager.Instance.battleActionInfo.EnemyType == 6) {
			if (!HappyForestRes.activeSelf) {
				if (ConfigManager.Instance.happyForestFuebnRewardDict.ContainsKey(BattleAIManager.fubenID)) {
					happyForestFubenRewardConf = ConfigManager.Instance.happyForestFuebnRewardDict[BattleAIManager.fubenID];
				}
				HappyForestRes.gameObject.SetActive(true);
			}
			HappyForestBlood.text = (max - current).ToString();
			// Fuben type 3 shows a single slot with item 100000 at 60% of damage; for max 1000 and
			// current 400 the damage is 600, giving 360.
			if (HappyForestXML.GetFubenType(BattleAIManager.fubenID) == 3)
            {
                HappyForestRewardList[0].gameObject.SetActive(true);
                HappyForestRewardList[0].ItemID = 100000;
                HappyForestRewardList[0].CurrentNum = (int)((max - current)*0.6f);
            } else
            {
            	showHappyForestReward((int)(max - current));
            }
		}
	}
	
	/// <summary>
    /// 根据剩余的血量显示具体的奖励
    /// </summary>
    private void showHappyForestReward(int blood)
    {
        //计算level等级
        int levle = 0;
        if (happyForestFubenRewardConf != null)
        {
            // Scans thresholds from the highest down; for hurtList [100, 500, 1000] and blood 600,
            // index 1 is the first match, so the level is 2.
            for (int i = happyForestFubenRewardConf.hurtList.Count - 1; i >= 0; i--)
            {
                if (blood >= happyForestFubenRewardConf.hurtList[i])
                {
                    levle = i + 1;
                    break;
                }
            }
            if (levle > 0 && HappyForestRewardList != null)
            {
                // Tiers whose icon equals the icon in the current slot add to that slot; other
                // tiers open the next slot. For icons [A, A, B] with counts [1, 2, 3] at level 3,
                // slot 0 holds A with 3 and slot 1 holds B with 3. The m > 0 test keeps count at
                // -1 from being used as an index.
                int count = -1;
                for (int m = 0; m < levle; m++)
                {
                    if (m > 0 && HappyForestRewardList.Count > count &&
                        HappyForestRewardList[count] != null && HappyForestRewardList[count].ItemID == happyForestFubenRewardConf.iconList[m])
                    {
                        HappyForestRewardList[count].CurrentNum += happyForestFubenRewardConf.rewardNumList[m];
                    }
                    else
                    {
                        // A new slot is overwritten rather than added to, so values from the
                        // previous update do not carry over into it. Slots past the four found in
                        // Init are skipped.
                        count++;
                        if (HappyForestRewardList.Count > count && HappyForestRewardList[count] != null && HappyForestRewardList[count].gameObject != null)
                        {
                            HappyForestRewardList[count].gameObject.SetActive(true);
                            if (happyForestFubenRewardConf.iconList.Count > m && happyForestFubenRewardConf.rewardNumList.Count > m)
                            {
                                HappyForestRewardList[count].ItemID = happyForestFubenRewardConf.iconList[m];
                                HappyForestRewardList[count].CurrentNum = happyForestFubenRewardConf.rewardNumList[m];
                            }
                        }
                    }
                }
            }
        }
    }

	/// <summary>
	/// Dividing by the constant 100 cannot produce NaN, so the value is always stored and sent to
	/// both views.
	/// </summary>
	public void UpdateChakela (int currentChakela)
	{
		float percent = (float)currentChakela/100f;
		if (!float.IsNaN(percent)) {
			this.currentChakela = currentChakela;
			bottomView1.UpdateChakela(currentChakela);
			bottomView2.UpdateChakela(currentChakela);
		}
	}
	
	public void UpdateSkillGrid(List<BattleUniqueSkillInfo> uniqueSkillList)
	{
		bottomView1.UpdateSkillGrid(uniqueSkillList);
		bottomView2.UpdateSkillGrid(uniqueSkillList);
	}

	/// <summary>
	/// Slot i takes list entry i, and extra slots are cleared to null. Three specific hero IDs on
	/// the enemy team also turn on IsAdd30003GuideInfo.
	/// </summary>
	void UpdateGrid (FightTargetGrid[] fightGrids, List<BattleHeroInfo> comeInFirstList)
	{
		for (int i = 0; i < fightGrids.Length; i++) {
			FightTargetGrid grid = fightGrids [i];
			if (i >= comeInFirstList.Count) {
				grid.BattleHeroInfo = null;
			} else {
				BattleHeroInfo heroInfo = comeInFirstList [i];
				grid.BattleHeroInfo = heroInfo;
				if (heroInfo.HeroID == 2100318||heroInfo.HeroID == 2100518||heroInfo.HeroID == 342016) {
					if (heroInfo.TeamID == HeroCampType.enemy) {
					grid.IsAdd30003GuideInfo = true;
					}
				}
			}
		}
	}
	
    /// <summary>
    /// The top bar shows the last player hero in the list. If there is none, it shows the fuben's
    /// target NPC for the current wave. For example, with 3 NPCs wave 2 uses index 1, and wave 4
    /// falls back to index 0. Missing config keys throw KeyNotFoundException.
    /// </summary>
    public void UpdateEnemyGrid (List<BattleHeroInfo> comeInFirstList)
	{
		UpdateGrid (fightEnemyGrids, comeInFirstList);
		fightEnemyGrid.Reposition ();
		
		BattleHeroInfo selfHeroInfo = null;
		for (int i = 0; i < comeInFirstList.Count; i++) {
			BattleHeroInfo heroInfo = comeInFirstList[i];
			if (Global.IsPlayer(heroInfo.HeroID)) {
				selfHeroInfo = heroInfo;
			}
		}
		int resID = 0;
		if (selfHeroInfo == null) {
			int fubenId = BattleAIManager.fubenID;
			List<int> wave = ConfigManager.Instance.fubenMap [fubenId].TargetNpcList;
			int npcId = 0;
			if (wave.Count >= this.wave) {
				npcId = wave[this.wave - 1];
			} else {
				npcId = wave[0];
			}
			NpcConf npc = ConfigManager.Instance.npcMap [npcId];
			resID = npc.actionId;
			enemyLv.text = npc.level.ToString();
			// Enemy type 5 uses BattleAIManager.EnemyHeroName when it is not empty, and the NPC
			// name otherwise.
			if (FightManager.Instance.battleActionInfo.EnemyType == 5 && BattleAIManager.EnemyHeroName != string.Empty) {
				enemyName.text = BattleAIManager.EnemyHeroName;
			} else {
				enemyName.text = npc.name;
			}
		} else {
			HeroConf heroConf = ConfigManager.Instance.heroConfMap [selfHeroInfo.HeroID];
			resID = heroConf.actionResId;
			enemyLv.text = selfHeroInfo.Level.ToString();
			enemyName.text = selfHeroInfo.Name;
		}
		LoadIcon(targetRoleHead, resID);
		// For camp 2 against enemy type 7, a popup names the enemy who forced the duel.
		if (BattlePVPManager.selfCamp == 2 && FightManager.Instance.battleActionInfo.EnemyType == 7) {
			PopGetItem.ShowSimplePop(enemyName.text + LanguageXml.GetLanguage("对您进行了强制决斗"), 1.5f);
		}
	    
	}
	
	/// <summary>
	/// A player hero in the list supplies name, level and icon. Otherwise the values come from
	/// Global.ActorInfo, or from the default hero-copy NPC when ActorInfo is null.
	/// </summary>
	public void UpdateSelfGrid (List<BattleHeroInfo> comeInFirstList)
	{
		UpdateGrid (fightSelfGrids, comeInFirstList);
		fightSelfGrid.Reposition ();
		for (int i = 0; i < comeInFirstList.Count; i++) {
			BattleHeroInfo heroInfo = comeInFirstList [i];
			if (Global.IsPlayer(heroInfo.HeroID)) {
				isHeroFihgt = true;
				selfLv.text = heroInfo.Level.ToString();
				selfName.text = heroInfo.Name;
				LoadIcon(selfRoleHead, ConfigManager.Instance.heroConfMap[heroInfo.HeroID].actionResId);
			}
		}
		if (!isHeroFihgt) {
			uint lv;
			string name = string.Empty;
			int resId = 0;
			if (Global.ActorInfo != null) {
				lv = Global.ActorInfo.Level;
				name = Global.ActorInfo.UserName;
				resId = ConfigManager.Instance.heroConfMap [Global.ActorHeroID].actionResId;
			} else {
				lv = (uint)Global.defaultHeroCopyNpc.level;
				name = Global.defaultHeroCopyNpc.name;
				resId = Global.defaultHeroCopyNpc.actionId;
			}
			selfLv.text = lv.ToString();
			selfName.text = name;
			LoadIcon(selfRoleHead, resId);
		}
	}
	
	/// <summary>
	/// Loads asynchronously; the texture is assigned only when the loader's callback runs.
	/// </summary>
	void LoadIcon (UITexture tex, int resID)
	{
		TextureLoader.Load(AssetUtil.GetHeroFightIconUrl(resID), (texture) => {
			tex.mainTexture = texture;
		});
	}

	void OnSkip (GameObject go)
	{
		FightManager.Instance.ActionComplete ();
	}

	public bool IsHeroSkillReady ()
	{
		return currentBottomView.IsHeroSkillReady;
	}

	/// <summary>
	/// Amounts of 0 or less are ignored. Unlike UpdateChakela, this reaches only the current bottom
	/// view.
	/// </summary>
	public void AddChakra (int addChakra)
	{
		if (addChakra > 0) {
			currentBottomView.AddChakra(addChakra);
		}
	}
	
	public void UpdateEnemyGridBuff(int index, bool isBlock)
	{
		UpdateTargetGridBuff(fightEnemyGrids, index, isBlock);
	}
	/// <summary>
	/// index is 0-based. When an enemy dies on the last wave after monsters were added, item type 1
	/// gets totalMonsterItemCount / addMonsterNum with integer division; 10 items over 3 monsters
	/// credit 3 each. Both views refresh their lock sprites afterwards.
	/// </summary>
	public void UpdateGridStatus(int index, int camp, bool isDead)
	{
		if (camp == HeroCampType.self) {
			UpdateGridStatus(index, isDead, fightSelfGrids);
			UpdateSkillStatus(index, isDead);
		} else {
			if (isDead && isAddMonsterWave && FightManager.Instance.IsLastWave) {
				int itemCount = totalMonsterItemCount/FightManager.Instance.addMonsterNum;
				UpdateSurpriseRewardStatus(1, itemCount);
			}
			UpdateGridStatus(index, isDead, fightEnemyGrids);
		}
		bottomView1.UpdateLockSprite();
		bottomView2.UpdateLockSprite();
	}
	/// <summary>
	/// Updates only the first grid whose BattleHeroInfo.Index is index + 1; null grids and empty
	/// slots are skipped.
	/// </summary>
	private void UpdateGridStatus(int index, bool isDead, FightTargetGrid[] fightEnemyGrids)
	{
		for (int i = 0; i < fightEnemyGrids.Length; i++) {
			FightTargetGrid grid = fightEnemyGrids[i];
			if (grid != null && grid.BattleHeroInfo != null && grid.BattleHeroInfo.Index == index+1) {
				grid.IsDead = isDead;
				break;
			}
		}
	}
	
	public void UpdateSelfGridBuff(int index, bool isBlock)
	{
		bottomView1.UpdateSelfGridBuff(index, isBlock);
		bottomView2.UpdateSelfGridBuff(index, isBlock);
		UpdateTargetGridBuff(fightSelfGrids, index, isBlock);
	}
	
	private void UpdateSkillStatus(int index, bool isDead)
	{
		bottomView1.UpdateSkillStatus (index, isDead);
		bottomView2.UpdateSkillStatus (index, isDead);
	}
		
	/// <summary>
	/// Unlike UpdateGridStatus, there is no break here, so every grid with a matching index gets
	/// the flag.
	/// </summary>
	public void UpdateTargetGridBuff(FightTargetGrid[] fightEnemyGrids,int index, bool isBlock)
	{
		for (int i = 0; i < fightEnemyGrids.Length; i++) {
			FightTargetGrid grid = fightEnemyGrids[i];
			if (grid != null && grid.BattleHeroInfo != null && grid.BattleHeroInfo.Index == index+1) {
				grid.IsBlock = isBlock;
			}
		}
	}
	/// <summary>
	/// Does nothing while the fight UI is hidden; otherwise both columns are scanned, and the camp
	/// checks choose the right side.
	/// </summary>
	public void Select (int index, int lastIndex, int camp, int lastCamp)
	{
		if (fightUI.gameObject.activeSelf) {
			Select (index, lastIndex, camp, lastCamp, fightEnemyGrids);
			Select (index, lastIndex, camp, lastCamp, fightSelfGrids);
		}
	}

	/// <summary>
	/// A grid matching both the new index and camp is selected. Otherwise, a grid matching the
	/// previous index and camp is deselected, so the new selection wins when both match the same
	/// grid.
	/// </summary>
	void Select (int index, int lastIndex, int camp, int lastCamp, FightTargetGrid[] fightEnemyGrids)
	{
		for (int i = 0; i < fightEnemyGrids.Length; i++) {
			FightTargetGrid grid = fightEnemyGrids [i];
			if (grid != null) {
				if (grid.BattleHeroInfo != null) {
					
					
					if (grid.BattleHeroInfo.Index == index + 1 && camp == grid.BattleHeroInfo.TeamID) {
						grid.Select ();
					} else if (grid.BattleHeroInfo.Index == lastIndex + 1 && lastCamp == grid.BattleHeroInfo.TeamID) {
						grid.CancelSelect ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Saved in BufferManager as a bool, where true means hasChat.
	/// </summary>
	public enum FightChatMode {
		noChat = 0,
		hasChat = 1
	}
}
