/*
 * Season ranking window with two tabs: the current season and the previous season. OnAwake adds a
 * UIButton to each tab, attaches the matching page component and hands the window to
 * FCDRankOfSeason through Init. ChoosePage highlights the tab, opens its page and closes the
 * previous one, then requests that page's data from the singleton. RefreshRankPage and RefreshTime
 * are public entry points for redrawing the current page and the season countdown. Hiding destroys
 * the whole object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactionCombatRankOfSeason : AppModule {

	/// <summary>
	/// The values double as indexes into INDEXES and PAGES, so the Add order in OnAwake must stay
	/// Page1 then Page2.
	/// </summary>
	public enum Flag {
		Page1,
		Page2,
	}
	
	private List<UIButton> INDEXES = new List<UIButton>();
	private List<FactionCombatRankOfSeasonPage> PAGES = new List<FactionCombatRankOfSeasonPage>();
	
	private UIButton CurrentIndex;
	private FactionCombatRankOfSeasonPage CurrentPage;
	private UILabel Timer;
	
	#region - 初始化 -

	protected override void OnAwake () {
		// The close button routes to OnHide, which destroys this window's GameObject rather than
		// just hiding it.
		CloseButton.AddCloseButton (this.transform, this.OnHide);
		this.Timer = this.transform.Find ("Time").gameObject.GetComponent<UILabel>();
		this.Timer.text = string.Empty;

		this.INDEXES.Add (this.transform.Find ("Index1").gameObject.AddComponent<UIButton> ());
		this.INDEXES.Add (this.transform.Find ("Index2").gameObject.AddComponent<UIButton> ());
		EventDelegate.Add (this.INDEXES[0].onClick, this.Page1OnClick);
		EventDelegate.Add (this.INDEXES[1].onClick, this.Page2OnClick);

		this.PAGES.Add (this.transform.Find ("Page1").gameObject.AddComponent<FactionCombatRankOfSeasonPage1>());
		this.PAGES.Add (this.transform.Find ("Page2").gameObject.AddComponent<FactionCombatRankOfSeasonPage2>());

		SingletonInstance<FCDRankOfSeason>.Instance.Init (this);

		this.transform.Find ("Top/PageName1").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("排行榜");
		this.transform.Find ("Index1/Label").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("本赛季");
		this.transform.Find ("Index2/Label").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("上赛季");
		this.transform.Find ("Page1/Title/Label1").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("名次");
		this.transform.Find ("Page1/Title/Label2").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("门派名称");
		this.transform.Find ("Page1/Title/Label3").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("等级");
		this.transform.Find ("Page1/Title/Label4").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("标识");
		this.transform.Find ("Page1/Title/Label5").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("总积分");
		this.transform.Find ("Page2/Title/Label1").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("名次");
		this.transform.Find ("Page2/Title/Label2").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("门派名称");
		this.transform.Find ("Page2/Title/Label3").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("等级");
		this.transform.Find ("Page2/Title/Label4").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("标识");
		this.transform.Find ("Page2/Title/Label5").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("总积分");
		this.transform.Find ("Page2/Bottom/Words1").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("上赛季结算奖励");
		this.transform.Find ("Page2/Bottom/Words2").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("奖励已通过邮件发送");
		this.transform.Find ("Page2/Bottom/Btn1/Label").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("门主分配");
		this.transform.Find ("Page2/Bottom/Btn2/Label").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("分配记录");
	}

	#endregion

	#region - 界面操作 -

	protected override void OnShow () {
		this.FirstChoosePage ();
	}

	protected override void OnHide () {
		GameObject.Destroy (this.gameObject);
	}

	/// <summary>
	/// Selecting page 1 and then page 0 sends both requests, previous season then current. It also
	/// leaves the tab sprites in a known state and ends with Page1 open and Page2 closed.
	/// </summary>
	public void FirstChoosePage () {
		this.ChoosePage (1);
		this.ChoosePage (0);
	}

	public void ChoosePage (int pageIndex) {
		this.GetIndex (pageIndex);
		this.GetPage (pageIndex);
		this.BeginRequest (pageIndex);
	}

	/// <summary>
	/// The old tab drops to depth 0 with sprite "yqxz1", and the chosen tab rises to depth 10 with
	/// "yqxz2" so it draws on top. Reselecting the same tab skips the reset.
	/// </summary>
	UIButton GetIndex (int _PageIndex) {
		UIButton Idx = this.INDEXES[_PageIndex];
		if (CurrentIndex != null && CurrentIndex != Idx) {
			this.CurrentIndex.tweenTarget.GetComponent<UISprite> ().depth = 0;
			this.CurrentIndex.normalSprite = "yqxz1";
		}
		Idx.tweenTarget.GetComponent<UISprite> ().depth = 10;
		Idx.normalSprite = "yqxz2";
		this.CurrentIndex = Idx;
		return Idx;
	}

	/// <summary>
	/// Reselecting the current page calls Open again without a Close first.
	/// </summary>
	FactionCombatRankOfSeasonPage GetPage (int _PageIndex) {
		FactionCombatRankOfSeasonPage Page = this.PAGES[_PageIndex];
		if (CurrentPage != null && CurrentPage != Page) {
			this.CurrentPage.Close ();
		}
		Page.Open ();
		this.CurrentPage = Page;
		return Page;
	}

	void BeginRequest (int _PageIndex) {
		// An index outside the enum matches no request here, but INDEXES[_PageIndex] in GetIndex
		// would already have thrown for it.
		switch ((Flag)_PageIndex)
        {
		case Flag.Page1:
                SingletonInstance<FCDRankOfSeason> .Instance.RequestOpenRankOfNow(ProtoMsg.RANK_TYPE.RANK_NEW_GUILD_BATTLE);
                break;
            case Flag.Page2:
                SingletonInstance<FCDRankOfSeason>.Instance.RequestOpenRankOfBefore();
                break;
            default:
                break;
        }
	}

	public void RefreshRankPage () {
		// CurrentPage is null until the first ChoosePage, so an early refresh does nothing.
		if (this.CurrentPage != null) {
			this.CurrentPage.Refresh ();
		}
	}

	public void RefreshTime () {
		Debug.Log ("LeftTime: " + SingletonInstance<FCDRankOfSeason>.Instance.LeftTime);
		// LeftTime is in seconds. For example, 200000 becomes 2 days, 7 hours, 33 min and 20 s.
		// Only the days and hours are shown, with hours formatted through CheckFormat; minutes and
		// seconds are dropped.
		System.TimeSpan T = System.TimeSpan.FromSeconds (SingletonInstance<FCDRankOfSeason>.Instance.LeftTime);
		this.Timer.text = LanguageXml.GetLanguage ("赛季剩余:") + T.Days + LanguageXml.GetLanguage ("天") + SingletonInstance<TIMER>.Instance.CheckFormat (T.Hours) + LanguageXml.GetLanguage ("小时");
	}

	#endregion

	#region - 更换页面 -

	void Page1OnClick () {
		this.ChoosePage (0);
	}

	void Page2OnClick () {
		this.ChoosePage (1);
	}

	#endregion

}
