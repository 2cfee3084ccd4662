/*
 * Drives the camp-war overlay as a lazily created singleton. It shows both camps' scores, the
 * local actor's stats and resources, a collapsible roster of scene players split by camp_id, a
 * 3-2-1 start countdown and a respawn timer. Callers get it through Instance and then call OnShow,
 * which fills the title and left panel and picks the first roster page. addPlayerAll, addPlayer,
 * updateState and removePlayer each edit playerDict and, when something changed, rebuild the whole
 * grid from it. Clicking a roster row tries to make that player the hero's target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class CampPlayerList : MonoBehaviour
{
	private UnityEngine.Transform mask;

	private UnityEngine.Transform title;

	private UILabel erenguScore;

	private UILabel wulinmengScore;

	private UILabel personalScore;

	private UILabel winTimes;

	private UILabel morale;

	private UILabel playerCount;

	private UnityEngine.Transform extend;

	private UnityEngine.Transform ScrollView;

	private UIGrid PlayerGrid;

	private UISprite smallOrBig;

	private UnityEngine.Transform backToCity;

	private UISprite count321;

	private UnityEngine.Transform leftTitle;

	private UnityEngine.Transform rightTitle;

	private UnityEngine.Transform leftItem;

	private UnityEngine.Transform leftList;

	private UIButton touxiangBtn;

	private UITexture touxiangTexture;

	private UILabel mingziLabel;

	private UILabel zhanliLabel;

	private UILabel vipLabel;

	private UILabel jinbiLabel;

	private UILabel shuijingLabel;

	private UISprite tiliSprite;

	private UILabel tiliLabel;

	private UIButton zhuangbeiBtn;

	private UIButton zhenxingBtn;

	private UIButton shangchengBtn;

	private UIButton xiakeBtn;

	private UIButton liaotianBtn;

	private UIScrollView liaotianPanel;

	private UILabel liaotianLabel;

	/// <summary>
	/// True while the roster panel sits at extendPos; onClickBigOrSmall flips it, so it has to
	/// agree with the TO_SMALL_ICON sprite set in Awake.
	/// </summary>
	private bool isExtend = true;

	private Vector3 btnPos;

	private Vector3 extendPos;

	/// <summary>
	/// Selects which camp_id the roster lists: true lists camp_id 1 (set by onClick_ERENGU), false
	/// lists camp_id 2 (set by onClick_WULINMENG).
	/// </summary>
	private bool currentPage = true;

	private stAckCBInfo_SC stAckCBInfo;

	private stNtyCBChallengeRes_SC stNtyCBChallengeRes;

	/// <summary>
	/// Roster keyed by charid; the grid is always rebuilt from this dictionary rather than patched
	/// row by row.
	/// </summary>
	private Dictionary<ulong, stSceneUserInfo> playerDict = new Dictionary<ulong, stSceneUserInfo>();

    private const string TO_BIG_ICON = "addbt1";

	private const string TO_SMALL_ICON = "addbt2";

	private stSceneUserInfo minfo;

	/// <summary>
	/// Ticks left in the start countdown; countDown321 decrements it and nothing in this class sets
	/// it back.
	/// </summary>
	private int countFlag = 3;

	/// <summary>
	/// Set while a respawn countdown runs, so showRebornTime ignores further calls until
	/// onCountDown clears it.
	/// </summary>
	private bool countDownFlag;

	private static CampPlayerList instance;

	/// <summary>
	/// On first access this loads and instantiates the prefab and shifts it by
	/// Global.GUIRootOffset. It puts the root panel at ModuleManager.BottomDepth and the scroll
	/// panel one above. If the prefab is active, Awake has already run inside Instantiate, so the
	/// scroll panel depth of 1000 set there is replaced here by bottomDepth + 1.
	/// </summary>
	public static CampPlayerList Instance
	{
		get
		{
			if (instance == null)
			{
				UnityEngine.Object @object = UnityEngine.Resources.Load("FixedModule/Prefabs/UI_CampPlayerList");
				GameObject gameObject = UnityEngine.Object.Instantiate(@object) as GameObject;
				gameObject.transform.position += Global.GUIRootOffset;
				int bottomDepth = ModuleManager.BottomDepth;
				CommonUtil.GetComponent<UIPanel>(gameObject.transform, string.Empty).depth = bottomDepth;
				CommonUtil.GetComponent<UIPanel>(gameObject.transform, "extend/ScrollView").depth = bottomDepth + 1;
				instance = gameObject.GetComponent<CampPlayerList>();
			}
			return instance;
		}
	}

	private NguiParticle effect321;

	/// <summary>
	/// Time.time of the last accepted roster click; onClickPlayer compares it against gapTime to
	/// drop clicks that come too soon.
	/// </summary>
	private float startTime;

	private float gapTime = 1f;

	/// <summary>
	/// Caches child widgets by fixed hierarchy paths, so a missing child ends in a
	/// NullReferenceException here. Also wires the button handlers and aligns the top and bottom
	/// groups to the screen edges.
	/// </summary>
	public void Awake()
	{
		this.mask = base.transform.Find("mask");
		this.title = base.transform.Find("title");
		this.erenguScore = this.title.Find("erenguScore").GetComponent<UILabel>();
		this.wulinmengScore = this.title.Find("wulinmengScore").GetComponent<UILabel>();
		this.personalScore = this.title.Find("personalScore").GetComponent<UILabel>();
		this.winTimes = this.title.Find("winTimes").GetComponent<UILabel>();
		this.morale = this.title.Find("morale").GetComponent<UILabel>();
		this.playerCount = this.title.Find("playerCount").GetComponent<UILabel>();
		this.extend = base.transform.Find("extend");
		this.ScrollView = this.extend.Find("ScrollView");
		this.PlayerGrid = this.ScrollView.Find("grid").GetComponent<UIGrid>();
		this.smallOrBig = this.extend.Find("smallOrBig").GetComponent<UISprite>();
        this.smallOrBig.spriteName = TO_SMALL_ICON;
		this.backToCity = base.transform.Find("backToCity");
		this.leftTitle = this.extend.Find("leftTitle");
		this.rightTitle = this.extend.Find("rightTitle");
		this.count321 = base.transform.Find("mask/count").GetComponent<UISprite>();
		this.leftItem = base.transform.Find("leftItem");
		this.leftList = this.leftItem.Find("leftList");
		this.touxiangBtn = this.leftItem.Find("touxiangBtn").GetComponent<UIButton>();
		this.touxiangTexture = this.leftItem.Find("touxiangTexture").GetComponent<UITexture>();
		this.mingziLabel = this.leftItem.Find("mingziLabel").GetComponent<UILabel>();
		this.zhanliLabel = this.leftItem.Find("zhanliLabel").GetComponent<UILabel>();
		this.vipLabel = this.leftItem.Find("vipLabel").GetComponent<UILabel>();
		this.jinbiLabel = this.leftItem.Find("jinbiLabel").GetComponent<UILabel>();
		this.shuijingLabel = this.leftItem.Find("shuijingLabel").GetComponent<UILabel>();
		this.tiliSprite = this.leftItem.Find("tiliSprite").GetComponent<UISprite>();
		this.tiliLabel = this.leftItem.Find("tiliLabel").GetComponent<UILabel>();
		this.zhuangbeiBtn = this.leftList.Find("zhuangbeiBtn").GetComponent<UIButton>();
		this.zhenxingBtn = this.leftList.Find("zhenxingBtn").GetComponent<UIButton>();
		this.shangchengBtn = this.leftList.Find("shangchengBtn").GetComponent<UIButton>();
		this.xiakeBtn = this.leftList.Find("xiakeBtn").GetComponent<UIButton>();
		this.ScrollView.GetComponent<UIPanel>().depth = 1000;
		UIEventListener.Get(this.zhuangbeiBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickZhuangBei);
		UIEventListener.Get(this.zhenxingBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickZhengXing);
		UIEventListener.Get(this.shangchengBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickShangCheng);
		UIEventListener.Get(this.xiakeBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickXiaKe);
		UIEventListener.Get(this.backToCity.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickChuqu);
		UIEventListener.Get(this.smallOrBig.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickBigOrSmall);
		UIEventListener.Get(this.leftTitle.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick_WULINMENG);
		UIEventListener.Get(this.rightTitle.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick_ERENGU);
		ResizeUtil.AlignToTop(this.leftItem.gameObject);
		ResizeUtil.AlignToTop(this.title.gameObject);
		ResizeUtil.AlignToTop(this.backToCity.gameObject);
		ResizeUtil.AlignToBottom(this.extend.gameObject);
		// extendPos is read after AlignToBottom, so it is the aligned resting spot. btnPos is 450
		// units to its right, where the collapsed panel slides; for example, an extendPos.x of 100
		// gives a btnPos.x of 550.
		this.extendPos = this.extend.position;
		this.btnPos = new Vector3(this.extendPos.x + 450f, this.extendPos.y, this.extendPos.z);
		this.extend.Find("erenName").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("恶人谷");
		this.extend.Find("wulinName").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("武林盟");
		this.title.Find("LabelERENGU").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("恶人谷") + ":";
		this.title.Find("LabelWULINMENG").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("武林盟") + ":";
		this.title.Find("someLabel/someLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("个人积分：               胜场：           士气：              剩余人数 ：");
	}

	/// <summary>
	/// Asks for confirmation first; only the confirm callback ends the camp war through
	/// CampWarManager.
	/// </summary>
	private void onClickChuqu(GameObject obj)
	{
		Alert.Show(LanguageXml.GetLanguage("战斗开始后撤退个人士气将清零，是否强行撤退？"), delegate
		{
			CampWarManager.Instance.OnCampWarOver();
		}, null, string.Empty, string.Empty, string.Empty, false, false, null, false, null);
	}

	/// <summary>
	/// Replaces an existing entry only; info for a charid not already in the roster is dropped, so
	/// this cannot add players.
	/// </summary>
	public void updateState(stSceneUserInfo userInfo)
	{
		if (this.playerDict.ContainsKey(userInfo.charid))
		{
			this.playerDict[userInfo.charid] = userInfo;
			this.ShowPlayList();
		}
	}

	/// <summary>
	/// Replaces the whole roster. A null message, or a null or empty suinfo, leaves the current
	/// roster and grid as they are instead of clearing them. A charid repeated within suinfo makes
	/// Dictionary.Add throw.
	/// </summary>
	public void addPlayerAll(stRetSceneUserInfo_SC userInfoALL)
	{
		if (userInfoALL == null)
		{
			return;
		}
		if (userInfoALL.suinfo != null && userInfoALL.suinfo.Count > 0)
		{
			this.playerDict.Clear();
			for (int i = 0; i < userInfoALL.suinfo.Count; i++)
			{
				this.playerDict.Add(userInfoALL.suinfo[i].charid, userInfoALL.suinfo[i]);
			}
			this.ShowPlayList();
		}
	}

	/// <summary>
	/// Adds only unseen charids; a duplicate is ignored and the grid is not rebuilt.
	/// </summary>
	public void addPlayer(stSceneUserInfo userInfo)
	{
		if (this.playerDict != null && !this.playerDict.ContainsKey(userInfo.charid))
		{
			this.playerDict.Add(userInfo.charid, userInfo);
			this.ShowPlayList();
		}
	}

	public void removePlayer(ulong charId)
	{
		if (this.playerDict.ContainsKey(charId))
		{
			this.playerDict.Remove(charId);
			this.ShowPlayList();
		}
	}

	/// <summary>
	/// Returns this for chaining, or null when data is missing, in which case the camp war is ended
	/// instead. The first page depends on the actor's campId. A campId of 1 calls
	/// onClick_WULINMENG, which sets currentPage false and lists camp_id 2; any other campId lists
	/// camp_id 1.
	/// </summary>
	public CampPlayerList OnShow(stAckCBInfo_SC data = null)
	{
		if (data != null)
		{
			this.stAckCBInfo = data;
			this.showTitleInfo(this.stAckCBInfo);
		}
		else
		{
			Debug.Log(LanguageXml.GetLanguage("顶部信息初始化失败"));
			CampWarManager.Instance.OnCampWarOver();
			return null;
		}
		this.showLeftItem();
		if (Global.ActorInfo.campId == 1u)
		{
			this.onClick_WULINMENG(null);
		}
		else
		{
			this.onClick_ERENGU(null);
		}
		return this;
	}

	/// <summary>
	/// Fills the left panel from Global.ActorInfo. The hero icon arrives later through OnSexLoad.
	/// One camp sprite is shown when campId is 1 or 2, and none for any other value.
	/// </summary>
	private void showLeftItem()
	{
		TextureLoader.Load(AssetUtil.GetHeroFightIconUrl(ConfigManager.Instance.heroConfMap[Global.ActorHeroID].actionResId), new Action<Texture2D>(this.OnSexLoad));
		this.mingziLabel.text = "Lv." + Global.ActorInfo.Level + " " + Global.ActorInfo.UserName;
		this.mingziLabel.text = "Lv." + Global.ActorInfo.Level + " " + Global.ActorInfo.UserName;
		this.zhanliLabel.text = Global.ActorInfo.Force.ToString();
		this.vipLabel.text = "V" + Global.ActorInfo.VipLevel;
		this.leftItem.Find("campSprite_1").gameObject.SetActive(Global.ActorInfo.campId == 1u);
		this.leftItem.Find("campSprite_2").gameObject.SetActive(Global.ActorInfo.campId == 2u);
		this.UpdateBaseResource();
	}

	/// <summary>
	/// Public so gold, diamonds and power can be refreshed without redrawing the rest of the left
	/// panel.
	/// </summary>
	public void UpdateBaseResource()
	{
		this.jinbiLabel.text = Global.ActorInfo.Gold.ToString();
		this.shuijingLabel.text = Global.ActorInfo.Diamand.ToString();
		this.tiliLabel.text = Global.ActorInfo.Power.ToString() + "/" + Global.ActorInfo.MaxPower;
		// The power bar scales to a 271-pixel maximum and is capped there. Power 60 of MaxPower
		// 120 gives 135.5, truncated to 135; Power 150 of 120 would give 338, capped at 271.
		this.tiliSprite.width = Mathf.Min(271, (int)((float)Global.ActorInfo.Power / (float)Global.ActorInfo.MaxPower * 271f));
	}

	/// <summary>
	/// Starts the respawn countdown only when time is above zero and none is already running.
	/// onCountDown, passed as the finish callback, clears countDownFlag so a later call can start a
	/// new countdown.
	/// </summary>
	public void showRebornTime(uint time = 0u)
	{
		if (this.countDownFlag)
		{
			return;
		}
		if (time > 0u)
		{
			this.countDownFlag = true;
			ScenePVPManager.Instance.showCountDown(time, true, 2, string.Empty, LanguageXml.GetLanguage(" 后复活"), new Action(this.onCountDown), 284, null);
		}
	}

	/// <summary>
	/// Public entry that re-shows the roster panel and its toggle before rebuilding; showPlayerList
	/// only rebuilds.
	/// </summary>
	public void ShowPlayList()
	{
		this.smallOrBig.gameObject.SetActive(true);
		this.extend.gameObject.SetActive(true);
		this.showPlayerList();
	}

	public void HidePlayerList()
	{
		this.smallOrBig.gameObject.SetActive(false);
		this.extend.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the mask and the dao3 sprite, which grows to double size over 0.3 s before bigAndSmall
	/// shrinks it back. countDown321 then runs once a second, starting one second later.
	/// </summary>
	public void show321Count()
	{
		this.mask.gameObject.SetActive(true);
		this.count321.spriteName = "dao3";
		this.count321.transform.localScale = Vector3.one;
		TweenScale.Begin(this.count321.gameObject, 0.3f, new Vector3(2f, 2f, 2f));
		base.StartCoroutine(this.bigAndSmall(0.3f));
		base.InvokeRepeating("countDown321", 1f, 1f);
	}

	/// <summary>
	/// With countFlag at 3, the first tick shows dao2 and the second shows dao1. The third tick
	/// reaches 0, hides the mask, stops the repeat and plays the effect.
	/// </summary>
	private void countDown321()
	{
		this.countFlag--;
		if (this.countFlag <= 0)
		{
			this.mask.gameObject.SetActive(false);
			base.CancelInvoke("countDown321");
			this.showEffectCount321();
		}
		else
		{
			this.count321.spriteName = "dao" + this.countFlag;
			this.count321.transform.localScale = Vector3.one;
			TweenScale.Begin(this.count321.gameObject, 0.3f, new Vector3(2f, 2f, 2f));
			base.StartCoroutine(this.bigAndSmall(0.3f));
		}
	}

	/// <summary>
	/// Waits for the grow tween to end, then tweens the sprite back to normal size over 0.1 s.
	/// </summary>
	private IEnumerator bigAndSmall(float time)
	{
		yield return new WaitForSeconds(time);
		TweenScale.Begin(this.count321.gameObject, 0.1f, Vector3.one);
		yield break;
	}

	/// <summary>
	/// Creates the finish particle only once; later calls find effect321 set and do nothing. The
	/// load callback parents it under the scene's UI layer, turns it -90 degrees on x and resets
	/// its scale and position.
	/// </summary>
	private void showEffectCount321()
	{
		if (this.effect321 == null)
		{
			this.effect321 = NguiParticle.GetParticle(10001207, null, delegate(GameObject go)
			{
				this.effect321.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
				this.effect321.transform.Rotate(-90f, 0f, 0f);
				this.effect321.transform.localScale = Vector3.one;
				this.effect321.transform.localPosition = Vector3.zero;
			});
		}
	}

	private void onCountDown()
	{
		if (this.countDownFlag)
		{
			this.countDownFlag = false;
		}
	}

	/// <summary>
	/// Slides the roster between extendPos and btnPos over 0.2 s and swaps the icon to match the
	/// next action.
	/// </summary>
	private void onClickBigOrSmall(GameObject obj)
	{
		if (this.isExtend)
		{
			this.smallOrBig.spriteName = TO_BIG_ICON;
			TweenPosition.Begin(this.extend.gameObject, 0.2f, this.btnPos);
		}
		else
		{
			this.smallOrBig.spriteName = TO_SMALL_ICON;
			TweenPosition.Begin(this.extend.gameObject, 0.2f, this.extendPos);
		}
		this.isExtend = !this.isExtend;
	}

	/// <summary>
	/// Lists camp_id 1 and leaves only leftTitle visible. leftTitle's click calls
	/// onClick_WULINMENG, so the visible title always switches to the other page.
	/// </summary>
	private void onClick_ERENGU(GameObject obj)
	{
		this.currentPage = true;
		this.leftTitle.gameObject.SetActive(true);
		this.rightTitle.gameObject.SetActive(false);
		this.showPlayerList();
	}

	/// <summary>
	/// Mirror of onClick_ERENGU: lists camp_id 2 and leaves only rightTitle, which switches back,
	/// visible.
	/// </summary>
	private void onClick_WULINMENG(GameObject obj)
	{
		this.currentPage = false;
		this.leftTitle.gameObject.SetActive(false);
		this.rightTitle.gameObject.SetActive(true);
		this.showPlayerList();
	}

	/// <summary>
	/// Stores the event's payload. The cast of e throws if the event is not a CampWarEvent, and the
	/// as-cast leaves stAckCBInfo null if the payload is another type.
	/// </summary>
	private void onCampWarInfoUpdate(BaseEvent e)
	{
		Debug.Log(LanguageXml.GetLanguage("收到了更新"));
		CampWarEvent campWarEvent = (CampWarEvent)e;
		this.stAckCBInfo = (campWarEvent.data as stAckCBInfo_SC);
		if (SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.processType == 4)
		{
		}
	}

	/// <summary>
	/// Finds the title labels by name on each call instead of using the cached fields. A null
	/// message is stored, but the labels keep their previous values.
	/// </summary>
	public void showTitleInfo(stAckCBInfo_SC tempStAckCBInfo)
	{
		this.stAckCBInfo = tempStAckCBInfo;
		if (this.stAckCBInfo != null)
		{
			this.title.Find("erenguScore").GetComponent<UILabel>().text = this.stAckCBInfo.erg_score.ToString();
			this.title.Find("wulinmengScore").GetComponent<UILabel>().text = this.stAckCBInfo.wlm_score.ToString();
			this.title.Find("personalScore").GetComponent<UILabel>().text = this.stAckCBInfo.score.ToString();
			this.title.Find("winTimes").GetComponent<UILabel>().text = this.stAckCBInfo.win_match.ToString();
			this.title.Find("morale").GetComponent<UILabel>().text = this.stAckCBInfo.morale.ToString();
		}
	}

	/// <summary>
	/// Rebuilds the grid from scratch. playerCount shows every stored entry plus one, across both
	/// camps and whatever the page; 4 entries show 5. Rows are numbered from 1 within the page, in
	/// dictionary order. Entries whose camp_id is neither 1 nor 2 are never listed.
	/// </summary>
	private void showPlayerList()
	{
		this.clearGrid();
		this.playerCount.text = (this.playerDict.Count + 1).ToString();
		if (this.playerDict.Count > 0)
		{
			int index = 1;
			int index2 = 1;
			using (Dictionary<ulong, stSceneUserInfo>.KeyCollection.Enumerator charIdEnumerator = this.playerDict.Keys.GetEnumerator())
			{
				while (charIdEnumerator.MoveNext())
				{
					ulong charId = charIdEnumerator.Current;
					if (this.currentPage)
					{
						if (this.playerDict[charId].camp_id == 1u)
						{
							CampPlayerName campPlayerNameItem = CampPlayerName.GetCampPlayerNameItem();
							campPlayerNameItem.Index = index;
							campPlayerNameItem.UserInfo = this.playerDict[charId];
							this.PlayerGrid.AddChild(campPlayerNameItem.transform);
							UIEventListener.Get(campPlayerNameItem.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickPlayer);
							NguiUtil.BringToTop(this.ScrollView.gameObject, campPlayerNameItem.gameObject);
							index++;
						}
					}
					else if (this.playerDict[charId].camp_id == 2u)
					{
						CampPlayerName campPlayerNameItem2 = CampPlayerName.GetCampPlayerNameItem();
						campPlayerNameItem2.Index = index2;
						campPlayerNameItem2.UserInfo = this.playerDict[charId];
						this.PlayerGrid.AddChild(campPlayerNameItem2.transform);
						UIEventListener.Get(campPlayerNameItem2.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickPlayer);
						NguiUtil.BringToTop(this.ScrollView.gameObject, campPlayerNameItem2.gameObject);
						index2++;
					}
				}
			}
		}
	}

	/// <summary>
	/// DestroyImmediate removes the old rows at once. With Destroy they would stay under the grid
	/// until the end of the frame while the new rows are added.
	/// </summary>
	private void clearGrid()
	{
		List<Transform> childList = this.PlayerGrid.GetChildList();
		for (int i = 0; i < childList.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(childList[i].gameObject);
		}
	}

	/// <summary>
	/// A click is handled only if more than gapTime (1 s) has passed since the last accepted one:
	/// accepted at 10.0, a click at 10.6 is ignored, one at 11.2 is accepted. A target is then set
	/// only for a player of another camp, during battle time, who exists in the scene. Every other
	/// case shows a short popup instead.
	/// </summary>
	private void onClickPlayer(GameObject obj)
	{
		float time = Time.time;
		float num = time - this.startTime;
		if (num > this.gapTime)
		{
			this.startTime = Time.time;
		}
		else
		{
			return;
		}
		this.minfo = obj.GetComponent<CampPlayerName>().UserInfo;
		if (this.minfo.camp_id != Global.ActorInfo.campId)
		{
			if (CampWarManager.Instance.inCampWarBattleTime)
			{
				if (PlayerManager.Instance.GetPlayerBy(this.minfo.charid, false) != null)
				{
					PlayerManager.Instance.HeroPlayer.TargetMapObject = PlayerManager.Instance.GetPlayerBy(this.minfo.charid, false);
				}
				else
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("场景上没有这个人"), 1.5f);
				}
			}
			else
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("准备阶段不可战斗"), 1.5f);
			}
		}
		else
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("同阵营不可击杀"), 1.5f);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void onClickTouXiang(GameObject go)
	{
		ModuleManager.Show(ModuleEnum.UI_ACTOR_INFO, null, false, false, true);
	}

	private void onClickZhuangBei(GameObject go)
	{
		ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, null, false, false, true);
	}

	private void onClickZhengXing(GameObject go)
	{
		ModuleManager.Show(ModuleEnum.UI_FORMATION, null, false, false, true);
	}

	private void onClickShangCheng(GameObject go)
	{
		ModuleManager.Show(ModuleEnum.UI_STORE, null, false, false, true);
	}

	private void onClickXiaKe(GameObject go)
	{
		ModuleManager.Show(ModuleEnum.UI_HERO, null, false, false, true);
	}

	/// <summary>
	/// Finish callback for the hero icon load; the null check skips the assignment if the texture
	/// widget has been destroyed before the load completes.
	/// </summary>
	private void OnSexLoad(Texture2D texture)
	{
		if (this.touxiangTexture != null)
		{
			this.touxiangTexture.mainTexture = texture;
		}
	}

	private static Action akk;
}
