/*
 * Drives the faction battle map screen. OnAwake caches child widgets, attaches a
 * FactionCombatField to each of ten map nodes and two top-panel controllers, then hands itself to
 * the FCDArea singleton. OnShow and UpdateUI run the same sequence: honour a pending jump, switch
 * the top panel by FCDArea.date, grey the button that does not apply to that phase, and push each
 * DATAINVIEW record into its field node. The side buttons open other FCD singletons, and the camp
 * button flips FCDArea.FactionInView and redraws the nodes for the other side. LateUpdate counts
 * FCDArea.TotalSeconds down every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactionCombatArea : AppModule {

	public UIPanel PANEL { get; set; }

	public enum CAMP
	{
		Self,
		Enemy
	}

	private CAMP CampInView;

	private UIEventListener eCheckRule,eCheckEmBattle,eCheckCombatInfo,eCheckLog,eCheckRank,eCheckCamp;

	private UIButton BtnCheckRule,BtnCheckEmBattle,BtnCheckCombatInfo,BtnCheckLog,BtnCheckRank,BtnCheckCamp;
	private UISprite SpCheckRule,SpCheckEmBattle,SpCheckCombatInfo,SpCheckLog,SpCheckRank,SpCheckCamp;
	private UILabel LbCheckRule,LbCheckEmBattle,LbCheckCombatInfo,LbCheckLog,LbCheckRank,LbCheckCamp;

	private UILabel CampWords;
	private UILabel CurrentTime,CurrentDate;

	private UISprite Arrow;

	private Transform Field;
	private List<FactionCombatField> FIELDS; 

	private FactionCombatAreaTopReady TOPREADY;
	private FactionCombatAreaTopBattle TOPBATTLE;

	public class JumpInfo
	{
		public ModuleEnum Target;
	}

	protected override void OnAwake ()
	{
		CloseButton.AddCloseButton(transform, Hide);
		PANEL = gameObject.GetComponent<UIPanel>();

		// AddComponent attaches the top-panel controllers at runtime, so the prefab only needs the
		// TopReady and TopBattle child objects; a missing child makes Find return null and this
		// line throw.
		TOPREADY = transform.Find("TopReady").gameObject.AddComponent<FactionCombatAreaTopReady>();
		TOPBATTLE = transform.Find("TopBattle").gameObject.AddComponent<FactionCombatAreaTopBattle>();

		CurrentTime = transform.Find("Timer/Time").gameObject.GetComponent<UILabel>();
		CurrentDate = transform.Find("Timer/Date").gameObject.GetComponent<UILabel>();

		BtnCheckRule = transform.Find("Btn1").gameObject.GetComponent<UIButton>();
		BtnCheckEmBattle = transform.Find("Btn2").gameObject.GetComponent<UIButton>();
		BtnCheckCombatInfo = transform.Find("Btn3").gameObject.GetComponent<UIButton>();
		BtnCheckLog = transform.Find("Btn4").gameObject.GetComponent<UIButton>();
		BtnCheckRank = transform.Find("Btn5").gameObject.GetComponent<UIButton>();
		// Btn6 is the camp toggle; it gets no sprite lookup, and its label is cached below as
		// CampWords because its text changes with the faction in view.
		BtnCheckCamp = transform.Find("Btn6").gameObject.GetComponent<UIButton>();

		SpCheckRule = transform.Find("Btn1").gameObject.GetComponent<UISprite>();
		SpCheckEmBattle = transform.Find("Btn2").gameObject.GetComponent<UISprite>();
		SpCheckCombatInfo = transform.Find("Btn3").gameObject.GetComponent<UISprite>();
		SpCheckLog = transform.Find("Btn4").gameObject.GetComponent<UISprite>();
		SpCheckRank = transform.Find("Btn5").gameObject.GetComponent<UISprite>();

		LbCheckRule = transform.Find("Btn1/Label").gameObject.GetComponent<UILabel>();
		LbCheckEmBattle = transform.Find("Btn2/Label").gameObject.GetComponent<UILabel>();
		LbCheckCombatInfo = transform.Find("Btn3/Label").gameObject.GetComponent<UILabel>();
		LbCheckLog = transform.Find("Btn4/Label").gameObject.GetComponent<UILabel>();
		LbCheckRank = transform.Find("Btn5/Label").gameObject.GetComponent<UILabel>();

		LbCheckRule.text = LanguageXml.GetLanguage("查看规则");
		LbCheckEmBattle.text = LanguageXml.GetLanguage("防守布阵");
		LbCheckCombatInfo.text = LanguageXml.GetLanguage("对战信息");
		LbCheckLog.text = LanguageXml.GetLanguage("对战日志");
		LbCheckRank.text = LanguageXml.GetLanguage("赛季排名");

		EventDelegate.Add(BtnCheckRule.onClick, CheckRule);
		EventDelegate.Add(BtnCheckEmBattle.onClick, CheckEmBattle);
		EventDelegate.Add(BtnCheckCombatInfo.onClick, CheckCombatInfo);
		EventDelegate.Add(BtnCheckLog.onClick, CheckLog);
		EventDelegate.Add(BtnCheckRank.onClick, CheckRank);
		EventDelegate.Add(BtnCheckCamp.onClick, CheckCamp);

		CampWords = transform.Find("Btn6/Label").gameObject.GetComponent<UILabel>();

		Field = transform.Find("Field");

		// The order here is the slot order RefreshField uses: DATAINVIEW[0] goes to the primary
		// node, [1] to [3] to the secondary nodes and [4] to [9] to the third-tier nodes.
		FIELDS = new List<FactionCombatField>();
		FIELDS.Add(transform.Find("Field/FieldPrimary1").gameObject.AddComponent<FactionCombatField>());
		FIELDS.Add(transform.Find("Field/FieldSecondary1").gameObject.AddComponent<FactionCombatField>());
		FIELDS.Add(transform.Find("Field/FieldSecondary2").gameObject.AddComponent<FactionCombatField>());
		FIELDS.Add(transform.Find("Field/FieldSecondary3").gameObject.AddComponent<FactionCombatField>());
		FIELDS.Add(transform.Find("Field/FieldThirdly1").gameObject.AddComponent<FactionCombatField>());
		FIELDS.Add(transform.Find("Field/FieldThirdly2").gameObject.AddComponent<FactionCombatField>());
		FIELDS.Add(transform.Find("Field/FieldThirdly3").gameObject.AddComponent<FactionCombatField>());
		FIELDS.Add(transform.Find("Field/FieldThirdly4").gameObject.AddComponent<FactionCombatField>());
		FIELDS.Add(transform.Find("Field/FieldThirdly5").gameObject.AddComponent<FactionCombatField>());
		FIELDS.Add(transform.Find("Field/FieldThirdly6").gameObject.AddComponent<FactionCombatField>());

		// Runs last so FCDArea receives this module only after every widget reference above is
		// set.
		SingletonInstance<FCDArea>.Instance.Init(this);
	}

	protected override void OnShow()
	{
		CheckJump();
		CheckDate();
		RefreshUI();
		RefreshField();
	}

	protected override void OnHide ()
	{
		// Shows the guild info module before the base hide logic runs, so closing this screen
		// brings that module up.
		ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, 1, true);
		base.OnHide ();
	}

	/// <summary>
	/// Refreshes while already shown; keep it in step with OnShow, which runs the same four steps
	/// in the same order.
	/// </summary>
	public void UpdateUI()
	{
		CheckJump();
		CheckDate();
		RefreshUI();
		RefreshField();
	}

	private void LateUpdate()
	{
		// Uses unscaled time so the countdown keeps running when Time.timeScale is changed; at 60
		// frames per second each frame removes about 0.0167 seconds, and the label shows the value
		// truncated to whole seconds.
		SingletonInstance<FCDArea>.Instance.TotalSeconds -= Time.unscaledDeltaTime;
		CurrentTime.text = LanguageXml.GetLanguage("剩余: ")  + StringUtil.WatchFormat((uint)SingletonInstance<FCDArea>.Instance.TotalSeconds, true);
	}

	private void CheckJump()
	{
		// data is the value passed when the module was shown and must be a JumpInfo or the cast
		// throws. The embattle window is reopened with the field and room FCDEmbattle last stored,
		// and data is cleared so a later UpdateUI does not reopen it.
		if(data != null)
		{
			FactionCombatArea.JumpInfo _jump = (FactionCombatArea.JumpInfo)data;
			SingletonInstance<FCDEmbattle>.Instance.RequestOpen(
				SingletonInstance<FCDEmbattle>.Instance.FieldDataOnChoose,
				SingletonInstance<FCDEmbattle>.Instance.RoomDataOnChoose);
			data = null;
		}
	}

	private void CheckDate()
	{
		switch(SingletonInstance<FCDArea>.Instance.date)
		{
			// With no phase set, both top panels keep whatever visibility they already had.
			case FCDArea.DATE.None:

				break;
			case FCDArea.DATE.Ready:
				TOPREADY.Show();
				TOPBATTLE.Hide();
				TOPREADY.RefreshUI();
				break;
			case FCDArea.DATE.Battle:
				TOPREADY.Hide();
				TOPBATTLE.Show();
				TOPBATTLE.RefreshUI();
				break;
		}
	}

	private void RefreshUI()
	{
		switch(SingletonInstance<FCDArea>.Instance.date)
		{
			case FCDArea.DATE.None:

				break;
			case FCDArea.DATE.Ready:
				CurrentDate.text = LanguageXml.GetLanguage("准备日");
				// Greying mirrors the click handlers: combat info only opens in the battle phase
				// and defence setup only in the ready phase, and the handlers check the date
				// themselves and show a popup otherwise.
				SpCheckCombatInfo.Grey = true;
				LbCheckCombatInfo.Grey = true;
				SpCheckEmBattle.Grey = false;
				LbCheckEmBattle.Grey = false;
				break;
			case FCDArea.DATE.Battle:
				CurrentDate.text = LanguageXml.GetLanguage("战斗日");
				SpCheckCombatInfo.Grey = false;
				LbCheckCombatInfo.Grey = false;
				SpCheckEmBattle.Grey = true;
				LbCheckEmBattle.Grey = true;
				break;
		}
		CampWords.text = GetFieldWords();
	}

	/// <summary>
	/// Returns the camp button caption for the faction in view and, as a side effect, swaps the
	/// camp button's normal sprite, so calling it just for the text still changes the button.
	/// </summary>
	public string GetFieldWords()
	{
		string words = string.Empty;
		switch(SingletonInstance<FCDArea>.Instance.FactionInView)
		{
			case FCDArea.FACTION.Self:
			words = LanguageXml.GetLanguage("敌");
				BtnCheckCamp.normalSprite = "jt";
				break;
			case FCDArea.FACTION.Enemy:
				words = LanguageXml.GetLanguage("我");
				BtnCheckCamp.normalSprite = "jt0";
				break;
		}
		return words;
	}

	private void RefreshField()
	{
		// DATAINVIEW must hold at most ten records, since FIELDS[i] throws past index 9; nodes
		// beyond the record count keep whatever they showed before.
		for(int i = 0; i < SingletonInstance<FCDArea>.Instance.DATAINVIEW.Count; i++)
		{
			ProtoMsg.stNewGBInfo _faildata = SingletonInstance<FCDArea>.Instance.DATAINVIEW[i];
			FIELDS[i].RefreshData(_faildata);
		}
	}

	private void CheckRule()
	{
		SingletonInstance<FCDRule>.Instance.RequestOpen();
	}

	private void CheckEmBattle()
	{
		// With no phase set neither branch runs and the click does nothing; CheckCombatInfo below
		// behaves the same way.
		switch(SingletonInstance<FCDArea>.Instance.date)
		{
			case FCDArea.DATE.Ready:
				SingletonInstance<FCDLeaderDefence>.Instance.RequestOpen();
			break;
			case FCDArea.DATE.Battle:
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗日期间无法进行防守布阵"));
				break;
		}
	}

	private void CheckCombatInfo()
	{
		switch(SingletonInstance<FCDArea>.Instance.date)
		{
			case FCDArea.DATE.Ready:
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前为准备日阶段，无任何对战信息"));
				break;
			case FCDArea.DATE.Battle:
				SingletonInstance<FCDInfo>.Instance.RequestOpen();
				break;
		}
	}

	private void CheckLog()
	{
		SingletonInstance<FCDLog>.Instance.RequestOpen();
	}

	public void CheckRank()
	{
		SingletonInstance<FCDRankOfSeason>.Instance.RequestOpen();
	}

	public void CheckCamp()
	{
		// Flips the faction in view, then redraws only the caption and the field nodes; the top
		// panels are not refreshed here.
		SingletonInstance<FCDArea>.Instance.FactionChange();
		CampWords.text = GetFieldWords();
		RefreshField();
	}
}
