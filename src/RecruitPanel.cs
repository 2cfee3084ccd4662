/*
 * Runs the recruit screen with two lotteries: silver (coin) and gold (diamond). Showing the panel
 * loads two scene models named "1" and "2". Hiding it cancels those loads, destroys the models and
 * stops both countdowns. OnUpdateInfo reads each lottery's free-draw timeout from LotteryManager
 * and does one of two things: it counts down once per second, or it shows the free button with a
 * red point. Clicking a model or a free button stores the lottery type on LotteryManager, hides
 * this panel and raises SHOW_RECRUIT_HERO.
 */
using UnityEngine;
public class RecruitPanel : CommonRecruitPanel
{
	private const string SILVER = "1";
	private const string GOLD = "2";
	/// <summary>
	/// These labels and objects are found once in OnAwake, and the countdown and button logic below
	/// use them.
	/// </summary>
	private UILabel silverTimeTxt;
	private UILabel goldTimeTxt;
	private GameObject freeTipTxt1;
	private GameObject freeTipTxt2;
	private GameObject silverGO;
	private GameObject goldGO;
	private GameObject coinFreeBtnGO;
	private GameObject diamondFreeBtnGO;
	/// <summary>
	/// Seconds left until each free draw. The matching Update method takes one off per tick and
	/// reacts when the value reaches zero.
	/// </summary>
	private uint selverTime;
	private uint diamondTime;
	/// <summary>
	/// Guide data attached to the diamond free button. OnDiamondFreeClick advances it through
	/// GuideUtils.
	/// </summary>
	private GuideInfo guideInfo;
	public RecruitPanel():base()
	{
	}
	protected override void OnAwake()
	{
		this.silverTimeTxt = this.transform.Find("bottomContainer/silverTimeTxt").gameObject.GetComponent<UILabel>();
		this.goldTimeTxt = this.transform.Find("bottomContainer/goldTimeTxt").gameObject.GetComponent<UILabel>();
		this.freeTipTxt1 = this.transform.Find("bottomContainer/freeTipTxt1").gameObject;
		this.freeTipTxt2 = this.transform.Find("bottomContainer/freeTipTxt2").gameObject;
		this.coinFreeBtnGO = this.transform.Find("bottomContainer/coinFreeBtn").gameObject;
		this.diamondFreeBtnGO = this.transform.Find("bottomContainer/diamondFreeBtn").gameObject;
		// Both free buttons start hidden. OnUpdateInfo or a finished countdown reveals them later.
		this.coinFreeBtnGO.SetActive(false);
		this.diamondFreeBtnGO.SetActive(false);
		UIEventListener.Get(this.coinFreeBtnGO).onClick = new UIEventListener.VoidDelegate(this.OnCoinFreeClick);
		UIEventListener.Get(this.diamondFreeBtnGO).onClick = new UIEventListener.VoidDelegate(this.OnDiamondFreeClick);
		this.guideInfo = GuideUtils.AddGuideInfo(this.diamondFreeBtnGO, 58001);
        this.transform.Find("bottomContainer/freeTipTxt1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("后免费");
        this.transform.Find("bottomContainer/freeTipTxt2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("后免费");
        this.transform.Find("bottomContainer/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("可招募[FFD22A]1星2星[-]侠客");
        this.transform.Find("bottomContainer/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("可招募[FFD22A]2星3星[-]侠客");
        this.transform.Find("bottomContainer/UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("招募十次更优惠");
        this.transform.Find("bottomContainer/UILabel_11").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("招募十次必得金色侠客");
        this.transform.Find("bottomContainer/coinFreeBtn/freeBtnTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("免费招募");
        this.transform.Find("bottomContainer/diamondFreeBtn/freeBtnTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("免费招募");
		base.OnAwake();
	}
	protected override void OnShow()
	{
		// Resets the lottery page to 0 each time the panel opens.
		SingletonInstance<LotteryManager>.Instance.curPage = 0;
		// Both loads finish asynchronously. 40000002 feeds LoadSilverGoComplete and 40000001 feeds
		// LoadGoldGoComplete, which place the models.
		Main.Instance.StartLoad(40000002, new System.Action<GameObject, string>(this.LoadSilverGoComplete));
		Main.Instance.StartLoad(40000001, new System.Action<GameObject, string>(this.LoadGoldGoComplete));
		base.OnShow();
	}
	protected override void OnHide()
	{
		// The ids are passed here as strings with the same callbacks used in OnShow. The loaded
		// models are then destroyed, and both per-second countdowns are cleared.
		Main.Instance.CancelLoad("40000001", new System.Action<GameObject, string>(this.LoadGoldGoComplete));
		Main.Instance.CancelLoad("40000002", new System.Action<GameObject, string>(this.LoadSilverGoComplete));
		UnityEngine.Object.Destroy(this.silverGO);
		UnityEngine.Object.Destroy(this.goldGO);
		SetInterval.Clear(new System.Action(this.UpdateSelverTime));
		SetInterval.Clear(new System.Action(this.UpdateDiamondTime));
		base.OnHide();
	}
	private void LoadGoldGoComplete(GameObject go, string s)
	{
		this.goldGO = go;
		// The loaded model takes the position and rotation of the anchor transform stored in
		// RecruitAsset.
		this.goldGO.transform.position = RecruitAsset.goldTf.position;
		this.goldGO.transform.rotation = RecruitAsset.goldTf.rotation;
		// Update parses this name as the lottery type when the model is clicked, so "2" becomes
		// type 2.
		this.goldGO.name = "2";
	}
	private void LoadSilverGoComplete(GameObject go, string s)
	{
		this.silverGO = go;
		this.silverGO.transform.position = RecruitAsset.silverTf.position;
		this.silverGO.transform.rotation = RecruitAsset.silverTf.rotation;
		this.silverGO.name = "1";
	}
	/// <summary>
	/// Closing this panel also returns the player to the city scene, after the base close runs.
	/// </summary>
	protected override void ClosePanel()
	{
		base.ClosePanel();
		SceneManager.Instance.BackToCity();
	}
	protected override void OnUpdateInfo(BaseEvent be)
	{
		// The silver countdown starts from 0, so an expired timeout leaves it at 0 and
		// UpdateSelverTime takes its finished branch.
		this.selverTime = 0u;
		// Timeout minus current time, cast to int, so a passed timeout comes out zero or negative.
		// For example, a timeout 30 seconds in the past gives -30 and goes to the else branch.
		int leftSeconds = (int)(SingletonInstance<LotteryManager>.Instance.PanelModel.gold_time_out - TimeManager.Time);
		if (leftSeconds > 0)
		{
			this.selverTime = (uint)leftSeconds;
			this.freeTipTxt1.SetActive(true);
			this.coinFreeBtnGO.SetActive(false);
			// Calling it once here shows the time at once instead of after the first one-second
			// tick. This call already takes a second off, so 90 seconds left displays as 89.
			this.UpdateSelverTime();
			// Calls UpdateSelverTime every second until it clears itself at zero, or until OnHide
			// clears it.
			SetInterval.Start(new System.Action(this.UpdateSelverTime), 1f, true);
		}
		else
		{
			this.CheckIsAddFreeRedPoint(LotteryTypeConst.COIN, true);
			this.UpdateSelverTime();
		}
		// The same check is repeated for the gold lottery's yb_time_out.
		leftSeconds = (int)(SingletonInstance<LotteryManager>.Instance.PanelModel.yb_time_out - TimeManager.Time);
		if (leftSeconds > 0)
		{
			this.diamondTime = (uint)leftSeconds;
			this.freeTipTxt2.SetActive(true);
			this.diamondFreeBtnGO.SetActive(false);
			this.UpdateDiamondTime();
			SetInterval.Start(new System.Action(this.UpdateDiamondTime), 1f, true);
		}
		else
		{
			this.CheckIsAddFreeRedPoint(LotteryTypeConst.DAIMOND, true);
			this.UpdateDiamondTime();
		}
	}
	/// <summary>
	/// Shows or hides one free button by lottery type. When isAdd is true, a RedPoint component is
	/// added on each call; when it is false, an existing RedPoint is destroyed. Types other than
	/// COIN and DAIMOND do nothing.
	/// </summary>
	private void CheckIsAddFreeRedPoint(uint type, bool isAdd)
	{
		if (type == LotteryTypeConst.COIN)
		{
			this.coinFreeBtnGO.SetActive(isAdd);
			if (isAdd)
			{
				this.coinFreeBtnGO.AddComponent<RedPoint>();
			}
			else if (this.coinFreeBtnGO.GetComponent<RedPoint>() != null)
			{
				UnityEngine.Object.Destroy(this.coinFreeBtnGO.GetComponent<RedPoint>());
			}
		}
		else if (type == LotteryTypeConst.DAIMOND)
		{
			this.diamondFreeBtnGO.SetActive(isAdd);
			if (isAdd)
			{
				this.diamondFreeBtnGO.AddComponent<RedPoint>();
			}
			else if (this.diamondFreeBtnGO.GetComponent<RedPoint>() != null)
			{
				UnityEngine.Object.Destroy(this.diamondFreeBtnGO.GetComponent<RedPoint>());
			}
		}
	}
	private void Update()
	{
		// A left click casts a ray from the main camera through the mouse position to find which
		// scene model was hit.
		if (Input.GetButtonDown("Fire1"))
		{
			RaycastHit raycastHit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out raycastHit))
			{
				string name = raycastHit.collider.gameObject.name;
				// BoxCollider hits are ignored, and so are clicks while a function guide is
				// running and objects with an empty name. Any other collider's name is parsed as a
				// lottery type number.
				if (raycastHit.collider is BoxCollider || GuideManager.Instance.isFuncGuideRuning || name == string.Empty)
				{
					return;
				}
				this.ShowRecruitHeroPanel(System.Convert.ToUInt16(name));
			}
		}
	}
	private void UpdateSelverTime()
	{
		// At zero the repeating timer stops, the "free later" tip hides and the coin free button
		// appears. Otherwise one second is taken off and WatchFormat shows it, so 61 becomes 60.
		if (this.selverTime <= 0u)
		{
			SetInterval.Clear(new System.Action(this.UpdateSelverTime));
			this.freeTipTxt1.SetActive(false);
			this.CheckIsAddFreeRedPoint(LotteryTypeConst.COIN, true);
		}
		else
		{
			this.selverTime -= 1u;
			this.silverTimeTxt.text = StringUtil.WatchFormat(this.selverTime, true);
		}
	}
	private void UpdateDiamondTime()
	{
		// Same countdown as UpdateSelverTime, but for the gold lottery, its tip label and the
		// diamond free button.
		if (this.diamondTime <= 0u)
		{
			SetInterval.Clear(new System.Action(this.UpdateDiamondTime));
			this.freeTipTxt2.SetActive(false);
			this.CheckIsAddFreeRedPoint(LotteryTypeConst.DAIMOND, true);
		}
		else
		{
			this.diamondTime -= 1u;
			this.goldTimeTxt.text = StringUtil.WatchFormat(this.diamondTime, true);
		}
	}
	private void OnCoinFreeClick(GameObject go)
	{
		this.ShowRecruitHeroPanel(LotteryTypeConst.COIN);
	}
	private void OnDiamondFreeClick(GameObject go)
	{
		// Advances the guide attached to this button in OnAwake before the recruit flow opens.
		GuideUtils.UpdateGuideInfo(go);
		this.ShowRecruitHeroPanel(LotteryTypeConst.DAIMOND);
	}
	private void ShowRecruitHeroPanel(uint type)
	{
		// The type is stored before the panel hides and before the event is raised, so it is
		// already set when SHOW_RECRUIT_HERO goes out.
		SingletonInstance<LotteryManager>.Instance.selectType = type;
		this.Hide();
		LotteryManager.DispathcEvent(new BaseEvent("SHOW_RECRUIT_HERO"));
	}
}
