/*
 * Runs a registration screen for a leader contest. It shows up to eight position cards from a
 * server registration packet, counts down the remaining registration time once a second, and lets
 * the player challenge a position. A click on a card asks the server to challenge that position
 * and waits for socket command 6785, which carries the opponent's heroes. It then refreshes the
 * player's own heroes, runs an immediate automatic battle and reports the outcome to the server.
 * Card state lives in PosInfoDict, keyed by 1-based position, and both the initial packet and
 * later challenge-update events overwrite it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class LeaderHuntApply : AppModule
{
	public LeaderHuntApply()
	{
	}

	protected override void OnAwake()
	{
		CloseButton.AddCloseButton(base.transform, new Action(this.Hide), null);
		this.mask = base.transform.Find("mask");
		this.personalTimeTran = base.transform.Find("personalTime");
		this.personalTimeTran.gameObject.SetActive(false);
		this.personalTimeLabel = this.personalTimeTran.Find("time").GetComponent<UILabel>();
		this.timeLabel = base.transform.Find("timeLabel").GetComponent<UILabel>();
		// Card transforms are named head0 to head7, and headList index i holds card i, which is
		// position i+1 in PosInfoDict.
		for (int i = 0; i < 8; i++)
		{
			this.headList.Add(base.transform.Find("head" + i));
			UIEventListener.Get(base.transform.Find("head" + i).gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickHead);
		}
		base.transform.Find("titleBg/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("报名赛");
		base.transform.Find("intrLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("距离八强争夺战：");
	}

	protected override void OnShow()
	{
		// Listeners are added on every show and removed in OnHide; removal works because delegates
		// built from the same method and target compare equal.
		CampWarManager.AddEventListener("leaderWarEliminationInfoUpdate", new Action<BaseEvent>(this.onEliminationBack));
		CampWarManager.AddEventListener("leaderWarChallengeInfoUpdate", new Action<BaseEvent>(this.onInfoUpdate));
		// The data must be the registration packet; any other type only logs, leaving the screen
		// without cards or a countdown.
		if (this.data is ackCLRegisInfo_SC)
		{
			this.ackCLRegisInfo = (this.data as ackCLRegisInfo_SC);
			this.initUI();
		}
		else
		{
			Debug.Log(LanguageXml.GetLanguage("界面初始化数据出错！"));
		}
	}

	protected override void OnHide()
	{
		CampWarManager.RemoveEventListener("leaderWarChallengeInfoUpdate", new Action<BaseEvent>(this.onInfoUpdate));
		CampWarManager.RemoveEventListener("leaderWarEliminationInfoUpdate", new Action<BaseEvent>(this.onEliminationBack));
		// Stopping both repeating invokes keeps a hidden screen from ticking its timers; a new
		// show restarts startUpdate through initUI.
		base.CancelInvoke("personalTime");
		base.CancelInvoke("startUpdate");
	}

	private void onEliminationBack(BaseEvent e)
	{
		// The listener removes itself on the first event whatever its type, so later elimination
		// updates are ignored until OnShow registers it again.
		CampWarManager.RemoveEventListener("leaderWarEliminationInfoUpdate", new Action<BaseEvent>(this.onEliminationBack));
		CampWarEvent campWarEvent = (CampWarEvent)e;
		ackCLSelectCraft_SC _d = campWarEvent.data as ackCLSelectCraft_SC;
		if (_d.type == 0u)
		{
			Main.RunInNextFrame(delegate
			{
				ModuleManager.Show(ModuleEnum.UI_LeaderHuntElimination, _d, true, false, true);
			});
		}
	}

	private void initUI()
	{
		this.cd_time = this.ackCLRegisInfo.cd_time;
		this.leftTime = this.ackCLRegisInfo.time_left;
		List<stCLPosInfo> pos_info = this.ackCLRegisInfo.pos_info;
		Debug.Log(LanguageXml.GetLanguage("首领战卡牌显示数量是") + pos_info.Count);
		// Clearing first drops positions that are absent from a new packet; when pos_info repeats
		// a number, the first entry wins.
		this.PosInfoDict.Clear();
		for (int i = 0; i < pos_info.Count; i++)
		{
			if (!this.PosInfoDict.ContainsKey(pos_info[i].no))
			{
				this.PosInfoDict.Add(pos_info[i].no, pos_info[i]);
			}
		}
		this.ShowHeadCard();
		// Cancelling before InvokeRepeating stops two ticks from stacking, which would lower
		// leftTime twice per second.
		base.CancelInvoke("startUpdate");
		base.InvokeRepeating("startUpdate", 1f, 1f);
	}

	private void ShowHeadCard()
	{
		Main.RunInNextFrame(delegate
		{
			// Keys must be 1 to 8, because position p maps to headList[p-1].
			foreach (uint pos in this.PosInfoDict.Keys)
			{
				// An empty or null name marks a free position: its icon is hidden, but the card
				// sprite is left unchanged.
				if (this.PosInfoDict[pos].name == string.Empty || this.PosInfoDict[pos].name == null)
				{
					this.headList[(int)pos - 1].Find("icon").gameObject.SetActive(false);
				}
				else
				{
					Debug.Log(LanguageXml.GetLanguage("当前的位置是") + pos);
					// newPos is captured per iteration, so the asynchronous texture callback
					// writes to the right card after the loop has moved on.
					int newPos = (int)pos - 1;
					// A sex value of 0 or 1 selects one hero icon id, and any larger value selects
					// the other.
					TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl((this.PosInfoDict[pos].sex <= 1u) ? 2001 : 2002), delegate(Texture2D texture)
					{
						this.headList[newPos].Find("icon/Texture").GetComponent<UITexture>().mainTexture = texture;
					});
					this.headList[newPos].Find("icon/name").GetComponent<UILabel>().text = this.PosInfoDict[pos].name;
					this.headList[newPos].Find("icon").gameObject.SetActive(true);
					this.headList[newPos].GetComponent<UISprite>().spriteName = "kpbm1";
				}
			}
		});
	}

	private void onInfoUpdate(BaseEvent e)
	{
		CampWarEvent campWarEvent = (CampWarEvent)e;
		ackCLRegisBattleRes_SC _d = campWarEvent.data as ackCLRegisBattleRes_SC;
		// Both type values take the same path: an update is applied only for a position already in
		// PosInfoDict, and any other position is dropped.
		if (_d.type == 0u)
		{
			if (this.PosInfoDict.ContainsKey(_d.pos_info.no))
			{
				this.PosInfoDict[_d.pos_info.no] = _d.pos_info;
				this.ShowHeadCard();
			}
		}
		else if (this.PosInfoDict.ContainsKey(_d.pos_info.no))
		{
			this.PosInfoDict[_d.pos_info.no] = _d.pos_info;
			this.ShowHeadCard();
		}
	}

	private void onClickMask(GameObject obj)
	{
		this.Hide();
	}

	private void onClickHead(GameObject obj)
	{
		// leftTime is the client countdown lowered by startUpdate, so once it reaches 0 no
		// challenge is sent.
		if (this.leftTime <= 0u)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("报名战已经结束，请大侠关注8强赛！"), 1.5f);
			return;
		}
		// Parses the single digit after "head" in the object name; for example, head3 gives 3+1 =
		// 4, the 1-based key used by PosInfoDict and the server.
		this.currentIndex = uint.Parse(obj.name.Substring(4, 1)) + 1u;
		// A player whose user name already holds any position cannot challenge again.
		foreach (uint pos in this.PosInfoDict.Keys)
		{
			if (this.PosInfoDict[pos].name == Global.ActorInfo.UserName)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经占领8强位置"), 1.5f);
				return;
			}
		}
		if (this.PosInfoDict.ContainsKey(this.currentIndex))
		{
			// A personalTimeLeft above 0 means the cooldown after a lost battle is still running.
			if (this.personalTimeLeft > 0)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("重伤未愈，请大侠稍事休息"), 1.5f);
				return;
			}
			// Only positions with st 0 or 1 can be challenged; a higher st, or a position missing
			// from the dictionary, makes the click do nothing.
			if (this.PosInfoDict[this.currentIndex].st <= 1u)
			{
				// The reply listener is registered before the request so the reply cannot be
				// missed, and OnCmd_6785 removes it again.
				SocketManager.AddCmdListener(6785u, new Action<BaseEvent>(this.OnCmd_6785));
				CampWarManager.Instance.ApplyChallengePos(this.currentIndex);
				this.playerEffect((int)this.currentIndex - 1);
			}
		}
	}

	private void playerEffect(int index)
	{
		// The card stays hidden while the effect plays, and clearEffect shows it again afterwards
		// with the FRONT sprite.
		this.headList[index].gameObject.SetActive(false);
		Main.Instance.StartLoad(10001143, delegate(GameObject go, string s)
		{
			// The effect is parented next to the card at the card's local position, so it covers
			// the same spot.
			go.transform.parent = this.headList[index].parent;
			go.transform.localPosition = this.headList[index].localPosition;
			Animation anim = go.GetComponent<Animation>();
			float length = anim.animation.clip.length;
			SingletonInstance<SoundManager>.Instance.Play(204007, false, 0f, 0f, null, false, false, 2);
			// The coroutine waits for the animation clip's length, then removes the effect.
			base.StartCoroutine(this.clearEffect(go, length, index));
		});
	}

	private IEnumerator clearEffect(GameObject effect, float time, int pos)
	{
		yield return new WaitForSeconds(time);
		UnityEngine.Object.DestroyImmediate(effect);
		// The card returns showing the FRONT sprite, whatever sprite it had before the effect.
		this.headList[pos].GetComponent<UISprite>().spriteName = "kpbm1";
		this.headList[pos].gameObject.SetActive(true);
		yield break;
	}

	private void OnCmd_6785(BaseEvent e)
	{
		SocketManager.RemoveCmdListener(6785u, new Action<BaseEvent>(this.OnCmd_6785));
		SocketEvent socketEvent = (SocketEvent)e;
		ByteArray data = socketEvent.Data;
		this.enemyInfo = new Cmd_6785(data);
		// A userID of 0 or less means no opponent came back, and the flow stops here without a
		// battle.
		if (this.enemyInfo.userID > 0L)
		{
			Debug.Log(LanguageXml.GetLanguage("可以开战++++++++++++++++++++++++++++"));
			// The hero list is refreshed first, so OnHeroUpdate builds the player's team from
			// current data; the listener is removed on its first call.
			HeroManager.AddEventListener("update", new Action<BaseEvent>(this.OnHeroUpdate));
			HeroManager.UpdateList();
		}
	}

	public void OnHeroUpdate(BaseEvent e)
	{
		HeroManager.RemoveEventListener("update", new Action<BaseEvent>(this.OnHeroUpdate));
		AIGroupInfo aigroupInfo = new AIGroupInfo();
		aigroupInfo.TeamID = BattleTeamType.MY_TEAM;
		aigroupInfo.AutoFight = true;
		aigroupInfo.TeamList = new List<AITeamInfo>();
		AITeamInfo aiteamInfo = new AITeamInfo();
		aiteamInfo.TeamID = BattleTeamType.MY_TEAM;
		aiteamInfo.HeroList = new List<AIHeroInfo>();
		// The player side uses HeroManager's battle hero list, and the enemy side is filled from
		// the 6785 reply below.
		aiteamInfo.HeroList = HeroManager.GetBattleAIHeroInfoList();
		aigroupInfo.TeamList.Add(aiteamInfo);
		AIGroupInfo aigroupInfo2 = new AIGroupInfo();
		aigroupInfo2.TeamID = BattleTeamType.ENEMY_TEAM;
		aigroupInfo2.TeamList = new List<AITeamInfo>();
		aigroupInfo2.AutoFight = true;
		AITeamInfo aiteamInfo2 = new AITeamInfo();
		aiteamInfo2.TeamID = BattleTeamType.ENEMY_TEAM;
		aiteamInfo2.HeroList = new List<AIHeroInfo>();
		aigroupInfo2.TeamList.Add(aiteamInfo2);
		for (int i = 0; i < this.enemyInfo.list.Count; i++)
		{
			// Reply entries with an Index of 0 or less are left out of the enemy team.
			if (this.enemyInfo.list[i].Index > 0)
			{
				AIHeroInfo aiheroInfo = this.enemyInfo.list[i].AIHeroInfo;
				aiheroInfo.TeamID = BattleTeamType.ENEMY_TEAM;
				aiteamInfo2.HeroList.Add(aiheroInfo);
			}
		}
		// The battle is resolved at once without being played out, and OnBattleEnd receives the
		// result.
		BattleAIManager.BattleImmediateResult(aigroupInfo, aigroupInfo2, new Action<AIResultInfo>(this.OnBattleEnd), 0xC);
	}

	private void OnBattleEnd(AIResultInfo aiResult)
	{
		// A WinnerID of 1 counts as a win here; the server is sent 0 for a win and 1 for a loss.
		if (aiResult.WinnerID == 1)
		{
			Main.RunInNextFrame(delegate
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("恭喜，挑战成功！"), 1.5f);
			});
			CampWarManager.Instance.ApplyResultToServer(0u);
		}
		else
		{
			CampWarManager.Instance.ApplyResultToServer(1u);
			Main.RunInNextFrame(delegate
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("挑战失败！"), 1.5f);
				// A loss sets a 5-second cooldown: the label shows 5 at once and personalTime
				// starts ticking immediately, once a second.
				this.personalTimeLeft = 5;
				this.personalTimeLabel.text = this.personalTimeLeft.ToString();
				this.personalTimeTran.gameObject.SetActive(true);
				base.CancelInvoke("personalTime");
				base.InvokeRepeating("personalTime", 0f, 1f);
			});
		}
	}

	private void personalTime()
	{
		if (this.personalTimeLeft > 0)
		{
			// Post-decrement shows the value before lowering it: starting at 5, the ticks at 0 to
			// 4 s show 5, 4, 3, 2, 1, and the tick at 5 s hides the panel.
			this.personalTimeLabel.text = (this.personalTimeLeft--).ToString();
		}
		else
		{
			this.personalTimeLeft = 0;
			this.personalTimeTran.gameObject.SetActive(false);
			base.CancelInvoke("personalTime");
		}
	}

	private void startUpdate()
	{
		if (this.leftTime > 0u)
		{
			// Shows the current value and then lowers it; for example, leftTime 3 shows 3, 2, 1 on
			// three ticks, and the fourth tick ends registration.
			this.timeLabel.text = CommonUtil.GetCoolingTime(this.leftTime--);
		}
		else
		{
			Main.RunInNextFrame(delegate
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("报名战已经结束，请大侠关注8强赛！"), 1.5f);
			});
			this.timeLabel.text = "00:00:00";
			base.CancelInvoke("startUpdate");
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private const string BACK = "kpbm";

	private const string FRONT = "kpbm1";

	/// <summary>
	/// Starts at 1, so clicks pass the time check until initUI sets the packet's time_left.
	/// </summary>
	private uint leftTime = 1u;

	private Transform mask;

	private Transform personalTimeTran;

	private UILabel personalTimeLabel;

	private UILabel timeLabel;

	/// <summary>
	/// Seconds left in the cooldown after a lost battle; challenges are refused while it is above
	/// 0.
	/// </summary>
	private int personalTimeLeft;

	private uint cd_time;

	private uint currentIndex;

	/// <summary>
	/// Keyed by the server's 1-based position number.
	/// </summary>
	private Dictionary<uint, stCLPosInfo> PosInfoDict = new Dictionary<uint, stCLPosInfo>();

	private List<Transform> headList = new List<Transform>();

	private Cmd_6785 enemyInfo;

	private Dictionary<int, float> countDownList = new Dictionary<int, float>();

	private ackCLRegisInfo_SC ackCLRegisInfo;
}
