/*
 * Drives a panel for a timed camp gathering where the player idles in an area to earn stamina. It
 * shows the time left, the stamina gathered so far and one action button whose label and click
 * handler change with the activity state. OnShow registers protocol and manager listeners, sends
 * an info request and starts a one-second timer, and OnHide removes those same listeners and
 * timers. Server replies write into the shared DrinkActivityManager singleton, and
 * UpdateRewardStatus then reads its flags to choose the button state. Claiming goes through a
 * confirmation alert and a claim request, and the acknowledgment triggers a fresh info request.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoMsg;
using UnityEngine;

public class DrinkActivityPanel : AppModule
{
	/// <summary>
	/// Holds a "$num" placeholder that onUpdatePanel fills with the maximum hang time, so desTxt
	/// shows the raw placeholder until the first info reply arrives.
	/// </summary>
	private string desc = LanguageXml.GetLanguage("在宴席范围内可持续获得体力值，每天最多可持续参加$num，请各位切莫错过时机。注意：您在中立场景可能会受到敌对阵营玩家攻击，PK失败将会造成奖励损失。");
	private UILabel leftTime;
	private UILabel totalRewardGold;
	private UILabel addGold;
	/// <summary>
	/// Target of the short "+N" float-up tween; TweenComplete puts the label back at the origin
	/// afterwards.
	/// </summary>
	private Vector3 addGoldPos;
	private UILabel maxRewardTip;
	private GameObject okBtn;
	private UILabel desTxt;
	/// <summary>
	/// Set from both the info reply and the end-of-party reply, and used as the amount shown in the
	/// claim confirmation.
	/// </summary>
	private string rewardStr = string.Empty;
	/// <summary>
	/// Filled only by the end-of-party message; its count scales the loss percentage and supplies
	/// the names in the claim prompt.
	/// </summary>
	private List<string> atkNames;
	/// <summary>
	/// Stays 0 until an info reply arrives, so any loss shown before then reads 0%.
	/// </summary>
	private uint perLose;
	private UILabel okTxt;
	private UILabel tipGetRwdTxt;

	protected override void OnAwake()
	{
		base.OnAwake();

		CloseButton.AddCloseButton(transform, Hide);

		leftTime = transform.Find("Label1/Label").GetComponent<UILabel>();
		totalRewardGold = transform.Find("Label2/Label").GetComponent<UILabel>();
		maxRewardTip = transform.Find("Label4").GetComponent<UILabel>();
		addGold = transform.Find("Label2/Sprite/AddGold").GetComponent<UILabel>();
		desTxt = transform.Find("DescTxt").GetComponent<UILabel>();
		okBtn = transform.Find("OKBtn").gameObject;
		okTxt = okBtn.GetComponentInChildren<UILabel>();
		addGoldPos = new Vector3(0f, 50f, 0f);
		
		desTxt.text = desc;

		okTxt.width = 350;
		okTxt.text = LanguageXml.GetLanguage("开始挂机");
		tipGetRwdTxt = transform.Find("Label4").GetComponent<UILabel>();

		transform.Find("Label0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营聚义");
		transform.Find("Label1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余时间：");
		transform.Find("Label2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("累计获得体力：");
		transform.Find("Label3").GetComponent<UILabel>().text = string.Empty;
		tipGetRwdTxt.text = LanguageXml.GetLanguage("您可以下线，下线后系统会帮您自动挂机!");
		transform.Find("Label5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动详情");
	}

	protected override void OnShow()
	{
		base.OnShow();
		isStopTracking = true;
		addGold.text = string.Empty;
		addGold.text = string.Empty;
		// Shows the cached manager value at once, before the requested info reply replaces it.
		totalRewardGold.text = DrinkActivityManager.Instance.CurrentPhyPower.ToString();
		DrinkActivityManager.Instance.AddEventListener("updateGold", onUpdateGold);
		DrinkActivityManager.Instance.AddEventListener("updateDrinkStatus", onUpdateMaxRewardTip);
		
		ProtoManager.AddMsgListener<stAckCampPartyRwd_SC>(onUpdatePanelByCampPartyRwd);
		ProtoManager.AddMsgListener<stCampPartyRwd_SC>(onUpdatePanelByPartyOnEnd);
		ProtoManager.AddMsgListener<stAckCampPartyInfo_SC>(onUpdatePanel);
		ProtoManager.AddMsgListener<stAckEntryCampParty_SC>(onUpdatePanelByEntryCampParty);
		RequestCampPartyInfo();

		// Only refreshes the label from the manager each second; this panel never counts
		// LeftContinueTime down itself.
		SetInterval.Start(UpdateLeftTime, 1f, true);
	}
	
	private void onUpdatePanelByEntryCampParty(BaseEvent obj){
		ProtoEvent protoEvent = (ProtoEvent)obj;
		stAckEntryCampParty_SC rev = protoEvent.GetData<stAckEntryCampParty_SC>();
		DrinkActivityManager.Instance.CurrentPhyPower = (int)rev.curPhyPower;
		totalRewardGold.text = rev.curPhyPower.ToString ();
		DrinkActivityManager.Instance.LeftContinueTime = (int)rev.leftcd;
		UpdateRewardStatus();
		// After syncing stamina and time into the manager, entering the party closes the panel.
		Hide();
	}

	private void onUpdatePanelByCampPartyRwd(BaseEvent obj)
	{
		DrinkActivityManager.Instance.IsGettedReward = true;
		// The claim acknowledgment carries no data here, so the panel marks the reward as taken
		// and asks for the full state again.
		RequestCampPartyInfo();
	}

	private void RequestCampPartyInfo()
	{
		stReqCampPartyInfo_CS data = new stReqCampPartyInfo_CS();
		data.campid = Global.ActorInfo.campId;
		ProtoManager.Send(data);
	}

	private void onUpdatePanelByPartyOnEnd(BaseEvent obj)
	{
		ProtoEvent protoEvent = (ProtoEvent)obj;
		stCampPartyRwd_SC rev = protoEvent.GetData<stCampPartyRwd_SC>();

		rewardStr = rev.phyPower.ToString();
		totalRewardGold.text = rewardStr;
		atkNames = rev.atkNames;
	
		// Zeroes the remaining time so the countdown label reads zero once the party has ended.
		DrinkActivityManager.Instance.LeftContinueTime = 0;
		UpdateRewardStatus();
		UpdateLeftTime();
	}


	private void OnGetReward(GameObject go)
	{
		string nameStr = string.Empty;
		string tipStr = LanguageXml.GetLanguage("当前可领取奖励为") + rewardStr + LanguageXml.GetLanguage("体力，请确认是否领取？");
		string showStr = string.Empty;

		// Joins the attacker names with the localized separator between them and none after the
		// last, e.g. ["A","B","C"] gives A, B and C separated by two separators.
		if (this.atkNames != null) {
			for (int i = 0; i < this.atkNames.Count; i++) {
				string atkNameStr = this.atkNames [i];
				if (i < this.atkNames.Count - 1 && this.atkNames.Count > 1) {
					nameStr += atkNameStr + LanguageXml.GetLanguage ("、");
				} else {
					nameStr += atkNameStr;
				}
			}
		}
			
		// With no attackers the prompt is only the amount line; otherwise a colour-tagged attacker
		// notice comes before it.
		if (string.IsNullOrEmpty (nameStr)) {
			showStr = tipStr;
		} else {
			showStr	= LanguageXml.GetLanguage ("由于您在挂机过程中受到[ffd200]") + nameStr + LanguageXml.GetLanguage ("[-]的攻击，奖励有所损失。\n") + tipStr;
		}
			
		// GetReward runs only if the player confirms the alert.
		Alert.Show(showStr,GetReward);
	}

	private void Close(GameObject go)
	{
		Hide();
	}

	private void GetReward()
	{
		stReqCampPartyRwd_CS data = new stReqCampPartyRwd_CS();
		ProtoManager.Send(data);
	}

	private void onUpdateMaxRewardTip(BaseEvent obj)
	{
		UpdateRewardStatus();
	}


	/// <summary>
	/// Picks one of four button states: greyed and inert once the reward is taken, "claim" while a
	/// reward is pending, "confirm/close" inside the area, and "start hanging" otherwise.
	/// </summary>
	private void UpdateRewardStatus()
	{
		if (DrinkActivityManager.Instance.IsGetMaxReward) {
			//是否已领奖
			if (DrinkActivityManager.Instance.IsGettedReward) {
				okTxt.text = LanguageXml.GetLanguage("已领奖");
				UIEventListener.Get(okBtn).onClick = null;
				NguiUtil.SetGrey(okBtn, true);
				tipGetRwdTxt.text = LanguageXml.GetLanguage("今日奖励已领取，请明日再来！");
			} else {
				okTxt.text = LanguageXml.GetLanguage("领取奖励");
				if(this.atkNames != null && this.atkNames.Count > 0) {
					// Loss percentage is the attacker count times perLose, e.g. 3 attackers at 5
					// gives "15%".
					string lossStr = (this.atkNames.Count*perLose).ToString();
					maxRewardTip.text = LanguageXml.GetLanguage("您在挂机过程中，遭到了敌对阵营玩家的攻击，奖励损失") + lossStr + "%";
				} else {
					maxRewardTip.text = string.Empty;
				}
				UIEventListener.Get(okBtn).onClick = OnGetReward;

				NguiUtil.SetGrey(okBtn, false);
			}
		} else {
			if (DrinkActivityManager.Instance.IsInDrinkArea) {
				maxRewardTip.text = LanguageXml.GetLanguage("您可以下线，下线后系统会帮您自动挂机!");
				okTxt.text = LanguageXml.GetLanguage("确定");
				UIEventListener.Get(okBtn).onClick = Close;

				NguiUtil.SetGrey(okBtn, false);
			} else {
				okTxt.text = LanguageXml.GetLanguage("开始挂机");
				maxRewardTip.text = LanguageXml.GetLanguage("您可以下线，下线后系统会帮您自动挂机!");
				UIEventListener.Get(okBtn).onClick = OnStartHook;
				NguiUtil.SetGrey(okBtn, false);
			}
		}



	}

	private void UpdateLeftTime()
	{
		leftTime.text = CommonUtil.GetCoolingTime((uint)(DrinkActivityManager.Instance.LeftContinueTime));
	}

	private void onUpdatePanel(BaseEvent obj)
	{
		ProtoEvent protoEvent = (ProtoEvent)obj;
		stAckCampPartyInfo_SC rev = protoEvent.GetData<stAckCampPartyInfo_SC>();

		totalRewardGold.text = rev.curPhyPower.ToString();
		rewardStr = rev.curPhyPower.ToString();
		DrinkActivityManager.Instance.LeftContinueTime = (int)rev.leftcd;
		DrinkActivityManager.Instance.CurrentPhyPower = (int)rev.curPhyPower;

		perLose = rev.perLose;

		DrinkActivityManager.Instance.totalContinueTime = (int)rev.maxHangTime;

		// Uses integer division, so the largest fitting unit is truncated: 5400 seconds shows as 1
		// hour and 90 seconds as 1 minute.
		if (DrinkActivityManager.Instance.totalContinueTime >= 3600) {
			desTxt.text = desc.Replace ("$num", (rev.maxHangTime / 3600u).ToString () + LanguageXml.GetLanguage("小时") );
		} else if (DrinkActivityManager.Instance.totalContinueTime >= 60) {
			desTxt.text = desc.Replace ("$num", (rev.maxHangTime / 60u).ToString () + LanguageXml.GetLanguage("分钟"));
		} else {
			desTxt.text = desc.Replace ("$num", rev.maxHangTime.ToString () + LanguageXml.GetLanguage("秒"));
		}

		// A reply without a pending reward sets the taken flag instead; UpdateRewardStatus shows
		// the greyed state only if IsGetMaxReward is already true, and otherwise it still falls
		// through to the area-based branches.
		if (rev.hasrwd) {
			DrinkActivityManager.Instance.IsGetMaxReward = true;
		} else {
			DrinkActivityManager.Instance.IsGettedReward = true;
			
		}
		
		UpdateRewardStatus();
		UpdateLeftTime();
	}



	private void OnStartHook(GameObject go)
	{
		// Only sets the local flag and opens camp chat; no request is sent from here.
		DrinkActivityManager.Instance.IsInDrinkArea = true;
		ModuleManager.Show(ModuleEnum.UI_CHAT, ChatChannel.CAMP,true);
	}


	protected override void OnHide()
	{
		base.OnHide();
		// Clears the pending tween callbacks so they cannot touch the labels after the panel is
		// hidden.
		SetTimeout.Clear(TweenComplete);
		SetTimeout.Clear(UpdateTotalRewardGold);
		SetInterval.Clear(UpdateLeftTime);
		// Removes whichever handler UpdateRewardStatus last assigned.
		UIEventListener.Get(okBtn).onClick = null;

		ProtoManager.RemoveMsgListener<stAckCampPartyRwd_SC>(onUpdatePanelByCampPartyRwd);
		ProtoManager.RemoveMsgListener<stCampPartyRwd_SC>(onUpdatePanelByPartyOnEnd);
		ProtoManager.RemoveMsgListener<stAckCampPartyInfo_SC>(onUpdatePanel);
		ProtoManager.RemoveMsgListener<stAckEntryCampParty_SC>(onUpdatePanelByEntryCampParty);
		DrinkActivityManager.Instance.RemoveEventListener("updateGold", onUpdateGold);
		DrinkActivityManager.Instance.RemoveEventListener("updateDrinkStatus", onUpdateMaxRewardTip);
	}


	private void onUpdateGold(BaseEvent obj)
	{

		addGold.text = "+" + DrinkActivityManager.Instance.addPhyPower.ToString ();
		addGold.gameObject.SetActive(true);
		// The tween, the total refresh and the hide all use 0.3 seconds, so the total updates as
		// the "+N" finishes rising.
		TweenPosition.Begin(addGold.gameObject, 0.3f, addGoldPos);
		SetTimeout.Start(UpdateTotalRewardGold, 0.3f);
		SetTimeout.Start(TweenComplete, 0.3f);
	}

	private void UpdateTotalRewardGold()
	{
		totalRewardGold.text = DrinkActivityManager.Instance.CurrentPhyPower.ToString();
	}

	private void TweenComplete()
	{
		addGold.gameObject.SetActive(false);
		// Resets the position so the next gain starts its tween from the origin again.
		addGold.transform.localPosition = Vector3.zero;
	}
}
