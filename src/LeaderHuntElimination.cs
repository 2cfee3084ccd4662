/*
 * Shows an eight-player elimination bracket fed by a select-craft packet. Its group_info entries
 * 0-3 are the first-round pairs, 4-5 the semi-finals and 6 the final, and each has an st field
 * where 2 means side a won and 3 means side b won. createResult turns these states into per-round
 * win lists, marks losers on the buttons and greys or lights the bracket lines. At step 3 the
 * final's winner fills the centre name and icon. A countdown ticks each second, a selected player
 * button can be encouraged during step 1 while time remains, and later type-1 elimination events
 * replace the packet and redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class LeaderHuntElimination : AppModule
{
	public LeaderHuntElimination()
	{
	}

	protected override void OnAwake()
	{
		CloseButton.AddCloseButton(base.transform, new Action(this.Hide), null);
		this.mask = base.transform.Find("mask");
		this.timeLabel = base.transform.Find("timeLabel").GetComponent<UILabel>();
		// Buttons are named btn_0 to btn_7, and onClickBtn reads the index back from the name
		// after the underscore.
		for (int i = 0; i < 8; i++)
		{
			this.btnList.Add(base.transform.Find("btn_" + i));
			UIEventListener.Get(this.btnList[i].gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickBtn);
		}
		this.center = base.transform.Find("center");
		this.leaderName = this.center.Find("name").GetComponent<UILabel>();
		this.leaderIcon = this.center.Find("Texture").GetComponent<UITexture>();
		this.btnEncourage = base.transform.Find("btnEncourage");
		this.winLine = base.transform.Find("winLine");
		UIEventListener.Get(this.btnEncourage.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickEncourage);
		base.transform.Find("labelIntr").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("距离开战：");
	}

	protected override void OnShow()
	{
		if (this.data != null)
		{
			if (this.data is ackCLSelectCraft_SC)
			{
				this.ackCLSelectCraft = (this.data as ackCLSelectCraft_SC);
				// Only type 0 sets the step, time and player list; other types keep the previous
				// values and go straight to createResult.
				if (this.ackCLSelectCraft.type == 0u)
				{
					this.currentStep = (int)this.ackCLSelectCraft.st;
					this.timeLeft = (int)this.ackCLSelectCraft.time_left;
					if (this.currentStep == 1 && this.timeLeft > 0)
					{
						this.isFirstStepOver = false;
					}
					this.playerInfoList = this.ackCLSelectCraft.group_info;
					// At step 3, final entry 6 picks the leader: st 2 takes side a's name and sex,
					// and any other st above 1 takes side b's.
					if (this.currentStep == 3 && this.playerInfoList[6].st > 1u)
					{
						// A sex value of 0 or 1 selects one hero icon id, and a larger value
						// selects the other.
						TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl((this.playerInfoList[6].st != 2u) ? ((this.playerInfoList[6].sex_b <= 1u) ? 2001 : 2002) : ((this.playerInfoList[6].sex_a <= 1u) ? 2001 : 2002)), delegate(Texture2D texture)
						{
							this.leaderIcon.mainTexture = texture;
						});
						this.leaderName.text = ((this.playerInfoList[6].st != 2u) ? this.playerInfoList[6].name_b : this.playerInfoList[6].name_a);
					}
					else
					{
						this.leaderName.text = LanguageXml.GetLanguage("拭目以待");
					}
					// Cancelling before restarting keeps a single countdown running at one
					// decrement per second.
					base.CancelInvoke("updateTime");
					base.InvokeRepeating("updateTime", 0f, 1f);
				}
				this.createResult();
			}
			else
			{
				Debug.Log(LanguageXml.GetLanguage("初始化数据类型错误！"));
			}
		}
		else
		{
			Debug.Log(LanguageXml.GetLanguage("初始化数据为空!"));
		}
		// The listener is added even when the data was rejected, so later type-1 updates can still
		// fill the screen.
		CampWarManager.AddEventListener("leaderWarEliminationInfoUpdate", new Action<BaseEvent>(this.onInfoBack));
	}

	protected override void OnHide()
	{
		CampWarManager.RemoveEventListener("leaderWarEliminationInfoUpdate", new Action<BaseEvent>(this.onInfoBack));
		CampWarManager.RemoveEventListener("leaderWarEncourageSucc", new Action<BaseEvent>(this.onEncourageSucc));
	}

	private void createResult()
	{
		Main.RunInNextFrame(delegate
		{
			this.result.Clear();
			List<int> firstRoundResults = new List<int>();
			List<int> semiFinalResults = new List<int>();
			List<int> finalResults = new List<int>();
			// First-round entry i covers buttons 2i (side a) and 2i+1 (side b); for example, entry
			// 2 with st 3 marks btn_4 failed and records [0,1] in slots 4 and 5.
			for (int i = 0; i < this.playerInfoList.Count; i++)
			{
				if (i < 4)
				{
					firstRoundResults.Add(0);
					firstRoundResults.Add(0);
					if (this.playerInfoList[i].st == 2u)
					{
						this.btnList[i * 2 + 1].Find("fail").gameObject.SetActive(true);
						firstRoundResults[i * 2] = 1;
						firstRoundResults[i * 2 + 1] = 0;
					}
					else if (this.playerInfoList[i].st == 3u)
					{
						this.btnList[i * 2].Find("fail").gameObject.SetActive(true);
						firstRoundResults[i * 2] = 0;
						firstRoundResults[i * 2 + 1] = 1;
					}
					else
					{
						firstRoundResults[i * 2] = 0;
						firstRoundResults[i * 2 + 1] = 0;
					}
					// An empty side is marked failed; when only one side is empty, the checks
					// below record the other side as the winner, overriding st.
					if (this.playerInfoList[i].name_a == string.Empty || this.playerInfoList[i].name_a == null)
					{
						this.btnList[i * 2].Find("name").GetComponent<UILabel>().text = this.playerInfoList[i].name_a;
						this.btnList[i * 2].Find("fail").gameObject.SetActive(true);
						firstRoundResults[i * 2] = 0;
					}
					else
					{
						this.btnList[i * 2].Find("name").GetComponent<UILabel>().text = this.playerInfoList[i].name_a;
					}
					if (this.playerInfoList[i].name_b == string.Empty || this.playerInfoList[i].name_b == null)
					{
						this.btnList[i * 2 + 1].Find("name").GetComponent<UILabel>().text = this.playerInfoList[i].name_b;
						this.btnList[i * 2 + 1].Find("fail").gameObject.SetActive(true);
					}
					else
					{
						this.btnList[i * 2 + 1].Find("name").GetComponent<UILabel>().text = this.playerInfoList[i].name_b;
					}
					if (this.playerInfoList[i].name_a == string.Empty || this.playerInfoList[i].name_a == null)
					{
						if (this.playerInfoList[i].name_b != string.Empty && this.playerInfoList[i].name_b != null)
						{
							firstRoundResults[i * 2] = 0;
							firstRoundResults[i * 2 + 1] = 1;
						}
					}
					if (this.playerInfoList[i].name_b == string.Empty || this.playerInfoList[i].name_b == null)
					{
						if (this.playerInfoList[i].name_a != string.Empty && this.playerInfoList[i].name_a != null)
						{
							firstRoundResults[i * 2] = 1;
							firstRoundResults[i * 2 + 1] = 0;
						}
					}
				}
				else if (i >= 4 && i < 6)
				{
					// Semi entry 4 covers buttons 0-3 and entry 5 covers buttons 4-7, with st 2
					// failing the b half; for example, i=5 with st 2 fails btn_6 and btn_7.
					semiFinalResults.Add(0);
					semiFinalResults.Add(0);
					if (this.playerInfoList[i].st == 2u)
					{
						semiFinalResults[(i - 4) * 2] = 1;
						semiFinalResults[(i - 4) * 2 + 1] = 0;
						this.btnList[(i - 4) * 4 + 2].Find("fail").gameObject.SetActive(true);
						this.btnList[(i - 4) * 4 + 3].Find("fail").gameObject.SetActive(true);
					}
					else if (this.playerInfoList[i].st == 3u)
					{
						semiFinalResults[(i - 4) * 2] = 0;
						semiFinalResults[(i - 4) * 2 + 1] = 1;
						this.btnList[(i - 4) * 4].Find("fail").gameObject.SetActive(true);
						this.btnList[(i - 4) * 4 + 1].Find("fail").gameObject.SetActive(true);
					}
					else
					{
						semiFinalResults[(i - 4) * 2] = 0;
						semiFinalResults[(i - 4) * 2 + 1] = 0;
					}
				}
				else if (i == 6)
				{
					finalResults.Add(0);
					finalResults.Add(0);
					// In the final, st 2 fails the lower half btn_4 to btn_7, and st 3 fails the
					// upper half btn_0 to btn_3.
					if (this.playerInfoList[i].st == 2u)
					{
						for (int j = 4; j < 8; j++)
						{
							this.btnList[j].Find("fail").gameObject.SetActive(true);
						}
						finalResults[(i - 6) * 2] = 1;
						finalResults[(i - 6) * 2 + 1] = 0;
					}
					else if (this.playerInfoList[i].st == 3u)
					{
						for (int k = 0; k < 4; k++)
						{
							this.btnList[k].Find("fail").gameObject.SetActive(true);
						}
						finalResults[(i - 6) * 2] = 0;
						finalResults[(i - 6) * 2 + 1] = 1;
					}
					else
					{
						finalResults[(i - 6) * 2] = 0;
						finalResults[(i - 6) * 2 + 1] = 0;
					}
				}
			}
			// A round list is added only if the packet had entries for it, so result holds one
			// list per round present, and showWinLine relies on that count.
			if (firstRoundResults.Count > 0)
			{
				this.result.Add(firstRoundResults);
			}
			if (semiFinalResults.Count > 0)
			{
				this.result.Add(semiFinalResults);
			}
			if (finalResults.Count > 0)
			{
				this.result.Add(finalResults);
			}
			this.showWinLine(this.result);
		});
	}

	private void onInfoBack(BaseEvent e)
	{
		CampWarEvent campWarEvent = (CampWarEvent)e;
		this.ackCLSelectCraft = (campWarEvent.data as ackCLSelectCraft_SC);
		// Only type 1 packets are applied here; type 0 is handled in OnShow.
		if (this.ackCLSelectCraft.type == 1u)
		{
			this.currentStep = (int)this.ackCLSelectCraft.st;
			this.timeLeft = (int)this.ackCLSelectCraft.time_left;
			this.playerInfoList = this.ackCLSelectCraft.group_info;
			// The countdown restart is deferred to the next frame, while the bracket redraw is
			// queued by createResult.
			Main.RunInNextFrame(delegate
			{
				base.CancelInvoke("updateTime");
				base.InvokeRepeating("updateTime", 0f, 1f);
			});
			this.createResult();
		}
	}

	private void onClickBtn(GameObject obj)
	{
		// A name such as btn_5 gives index 5.
		int btnIndex = int.Parse(obj.name.Split(new char[]
		{
			'_'
		})[1]);
		// Clicking the selected button again deselects it and restores its unselected sprite.
		if (btnIndex == this.currentSelectBtn)
		{
			// Buttons 4-7 use the purple sprite pair and buttons 0-3 the blue pair, as the
			// constants below name them.
			if (btnIndex > 3)
			{
				this.btnList[this.currentSelectBtn].GetComponent<UISprite>().spriteName = "8q_btn1";
				this.btnList[this.currentSelectBtn].GetComponent<UISprite>().spriteName = "8q_btn1";
			}
			else
			{
				this.btnList[this.currentSelectBtn].GetComponent<UISprite>().spriteName = "8q_btn2";
				this.btnList[this.currentSelectBtn].GetComponent<UISprite>().spriteName = "8q_btn2";
			}
			this.currentSelectBtn = -1;
			return;
		}
		// Switching the selection first restores the old button's sprite, then highlights the new
		// one.
		if (this.currentSelectBtn != -1)
		{
			if (this.currentSelectBtn > 3)
			{
				this.btnList[this.currentSelectBtn].GetComponent<UISprite>().spriteName = "8q_btn1";
			}
			else
			{
				this.btnList[this.currentSelectBtn].GetComponent<UISprite>().spriteName = "8q_btn2";
			}
			this.currentSelectBtn = btnIndex;
			if (this.currentSelectBtn > 3)
			{
				this.btnList[this.currentSelectBtn].GetComponent<UISprite>().spriteName = "8q_btn11";
			}
			else
			{
				this.btnList[this.currentSelectBtn].GetComponent<UISprite>().spriteName = "8q_btn22";
			}
		}
		else
		{
			this.currentSelectBtn = btnIndex;
			if (this.currentSelectBtn > 3)
			{
				this.btnList[this.currentSelectBtn].GetComponent<UISprite>().spriteName = "8q_btn11";
			}
			else
			{
				this.btnList[this.currentSelectBtn].GetComponent<UISprite>().spriteName = "8q_btn22";
			}
		}
	}

	private void onClickMask(GameObject obj)
	{
		this.Hide();
	}

	private void onClickEncourage(GameObject obj)
	{
		// Encouragement is allowed only in step 1 while the countdown is above 0; with no button
		// selected, the click does nothing.
		if (this.currentStep == 1 && this.timeLeft > 0)
		{
			if (this.currentSelectBtn != -1)
			{
				// The listener is registered before the request and removes itself on the first
				// success event.
				CampWarManager.AddEventListener("leaderWarEncourageSucc", new Action<BaseEvent>(this.onEncourageSucc));
				// Server positions are 1-based, so btn_0 is sent as 1.
				CampWarManager.Instance.ApplyEncourageSomeone((uint)(this.currentSelectBtn + 1));
			}
		}
		else
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("助威时间已过"), 1.5f);
		}
	}

	private void onEncourageSucc(BaseEvent e)
	{
		CampWarManager.RemoveEventListener("leaderWarEncourageSucc", new Action<BaseEvent>(this.onEncourageSucc));
		Main.RunInNextFrame(delegate
		{
			// The count is read from the label and raised by one locally, so the label must hold
			// an integer and currentSelectBtn must still be a valid index.
			int encourageCount = int.Parse(this.btnList[this.currentSelectBtn].Find("encourage/encourageNum").GetComponent<UILabel>().text);
			this.btnList[this.currentSelectBtn].Find("encourage/encourageNum").GetComponent<UILabel>().text = (encourageCount + 1).ToString();
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("助威成功！"), 1.5f);
		});
	}

	private void showWinLine(List<List<int>> result)
	{
		// With first-round results only, the round 1 and round 2 lines are hidden; with two
		// rounds, only the round 2 final lines are hidden.
		if (result.Count == 1)
		{
			for (int i = 0; i < 4; i++)
			{
				this.winLine.Find(string.Concat(new object[]
				{
					"line_",
					1,
					"_",
					i
				})).gameObject.SetActive(false);
			}
			for (int j = 0; j < 2; j++)
			{
				this.winLine.Find(string.Concat(new object[]
				{
					"line_",
					2,
					"_",
					j
				})).gameObject.SetActive(false);
			}
		}
		if (result.Count == 2)
		{
			for (int k = 0; k < 2; k++)
			{
				this.winLine.Find(string.Concat(new object[]
				{
					"line_",
					2,
					"_",
					k
				})).gameObject.SetActive(false);
			}
		}
		// Line objects are named line_round_slot, for example line_1_3 for semi-final slot 3; a
		// slot recorded as 0 is greyed, a 1 is shown normally, and missing objects are skipped.
		for (int l = 0; l < result.Count; l++)
		{
			for (int m = 0; m < result[l].Count; m++)
			{
				if (this.winLine.Find(string.Concat(new object[]
				{
					"line_",
					l,
					"_",
					m
				})) != null)
				{
					NguiUtil.SetGrey(this.winLine.Find(string.Concat(new object[]
					{
						"line_",
						l,
						"_",
						m
					})).gameObject, result[l][m] < 1);
				}
			}
		}
	}

	private void updateTime()
	{
		if (this.timeLeft > 0)
		{
			// Shows the current value and then lowers it, so N seconds display N down to 1 before
			// the zero branch runs.
			this.timeLabel.text = CommonUtil.GetCoolingTime((uint)this.timeLeft);
			this.timeLeft--;
		}
		else
		{
			this.timeLabel.text = "00:00:00";
			// When the countdown ends, steps other than 3 show the start message, and step 3 shows
			// the end message.
			if (this.currentStep != 3)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("本次首领战开始"), 1.5f);
			}
			else
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("本次首领战已结束"), 1.5f);
			}
			base.CancelInvoke("updateTime");
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private const string notSelectBlueSprite = "8q_btn2";

	private const string SelectBlueSprite = "8q_btn22";

	private const string notSelectPurpleSprite = "8q_btn1";

	private const string SelectPurpleSprite = "8q_btn11";

	private Transform mask;

	private List<Transform> btnList = new List<Transform>();

	private UILabel timeLabel;

	private Transform center;

	private UILabel leaderName;

	private UITexture leaderIcon;

	private Transform btnEncourage;

	private Transform winLine;

	private List<stSelectGroupInfo> playerInfoList;

	private ackCLSelectCraft_SC ackCLSelectCraft;

	/// <summary>
	/// Holds the packet's st; it stays -1 until a type 0 or type 1 packet arrives.
	/// </summary>
	private int currentStep = -1;

	/// <summary>
	/// -1 means no button is selected.
	/// </summary>
	private int currentSelectBtn = -1;

	/// <summary>
	/// One list per round in bracket order, each holding a 0/1 win flag per side.
	/// </summary>
	private List<List<int>> result = new List<List<int>>();

	/// <summary>
	/// Seconds remaining; updateTime lowers it by one per tick.
	/// </summary>
	private int timeLeft = 9999;

	private bool isFirstStepOver = true;
}
