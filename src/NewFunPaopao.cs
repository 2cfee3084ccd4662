/*
 * Runs one reward bubble, built on GoldPaopao, from sending through waiting for a helper, claiming
 * the reward and answering back by voice or text. InitView finds the extra buttons under
 * ActiveSprite and wires their handlers. The overridden state hooks (ShowActiveState, CheckIsEnd,
 * ResetClickState, AfterGetRewardResult) then switch which buttons are visible. The private
 * isGetReward flag changes how delete behaves and puts the bubble into reply mode once the reward
 * is in. A recorded voice is kept in the inherited voice field, and SendVoice and OnSend pass it
 * to HandlerPaopao.
 */
using System;
using UnityEngine;

public class NewFunPaopao : GoldPaopao
{
	private UIButton DelBtn;
	/// <summary>
	/// Set true only in AfterGetRewardResult. Until then OnDel asks for confirmation and
	/// ResetClickState leaves the send controls alone.
	/// </summary>
	private bool isGetReward;
	private UISprite SendAgainBtn;

	private UIButton ActiveVoiceBtn;

	private UIButton ActiveSendVoiceBtn;

	private UITexture bgTexure;

	protected override void InitView ()
	{
		base.InitView();
		ActiveVoiceBtn = CommonUtil.GetComponent<UIButton>(ActiveSprite.transform, "active_voice_btn");
		ActiveSendVoiceBtn = CommonUtil.GetComponent<UIButton>(ActiveSprite.transform, "active_send_voice_btn");
		UIEventListener.Get(ActiveSendVoiceBtn.gameObject).onClick = SendVoice;
		// VoiceManager hands recordings made on this button to OnRecordActiveVoice.
		VoiceManager.Instance.AddVoiceController(ActiveVoiceBtn.gameObject, OnRecordActiveVoice);
		// The voice, send-voice and text buttons start hidden. ResetClickState shows them after
		// the reward, and OnTxtSubmit or OnRecordActiveVoice swap them for the send-voice button.
		ActiveVoiceBtn.gameObject.SetActive(false);
		ActiveSendVoiceBtn.gameObject.SetActive(false);
		ActiveTxtBtn.gameObject.SetActive(false);

		DelBtn = CommonUtil.GetComponent<UIButton>(ActiveSprite.transform, "del_btn");
		UIEventListener.Get(DelBtn.gameObject).onClick = OnDel;
		UserSendBtn.gameObject.SetActive(false);
		MineLabel.gameObject.SetActive(false);

		UIButton friendBtn = CommonUtil.GetComponent<UIButton>(ActiveSprite.transform, "friend_btn");
		UIEventListener.Get(friendBtn.gameObject).onClick = OnAddFriend;

		SendAgainBtn = CommonUtil.GetComponent<UISprite>(ActiveSprite.transform, "sendAgain_btn");
		// Resend reuses OnSend, whose branches choose between the select panel and a direct
		// resend.
		UIEventListener.Get(SendAgainBtn.gameObject).onClick = OnSend;
		SendAgainBtn.gameObject.SetActive(false);

		ActiveSprite.transform.Find("send_btn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("领奖");
		ActiveSprite.transform.Find("sendAgain_btn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("再发一次");
	}

	protected override void LoadTexture()
	{
		// Copies the loaded texture onto bg, then destroys the loaded component and its object. bg
		// keeps the texture reference.
		Main.Instance.StartLoad("funcPaoPao",delegate(GameObject go, string name) {
			UITexture taTexture = go.GetComponent<UITexture>();
			bg.mainTexture = taTexture.mainTexture;
			UnityEngine.Object.Destroy(taTexture);
			UnityEngine.Object.Destroy(go);
			if (bg.transform != null) {
				// Keeps x and sets y to 0 and z to 1. The 592x602 size matches the refresh-task
				// case in SetTexture.
				bg.transform.localPosition = new Vector3(bg.transform.localPosition.x, 0, 1f);
			}
			bg.width = 592;
			bg.height = 602;
		});
	}

	private void OnDel (GameObject obj) {
		// Before the reward is claimed, deleting goes through a confirm dialog. ConfirmDel then
		// runs the same shrink-and-disappear steps as the claimed branch.
		if (! isGetReward) {
			Alert.Show(LanguageXml.GetLanguage("泡泡奖励还未领取，确定要删除该泡泡吗？"), ConfirmDel);
		}else {
			Small();
			DisappearRandom(true);
		}
	}

	private void ConfirmDel() {
		Small();
		DisappearRandom(true);
	}

	protected override void InitOpenState ()
	{
		base.InitOpenState();
		if (Global.IsDebug) {
			Debug.Log("funpaopaoinitopen");
		}
		// Reply bubbles get reply and send wording on the user's voice and send buttons.
		if (Info.IsReply) {
			UILabel label = CommonUtil.GetComponent<UILabel>(UserVoiceBtn.transform, "Label");
			label.text = LanguageXml.GetLanguage("回 复");
			label = CommonUtil.GetComponent<UILabel>(UserSendBtn.transform, "Label");
			label.text = LanguageXml.GetLanguage("发 送");
		}
	}

	protected override void ResetClickState (bool isOpen)
	{
		base.ResetClickState (isOpen);
		// After the reward, both views and both send buttons are hidden and the voice and text
		// buttons are shown, which leaves the bubble in reply mode.
		if (isGetReward) 
		{
			BigView.Trans.gameObject.SetActive(false);
			SmallView.Trans.gameObject.SetActive(false);
			SendAgainBtn.gameObject.SetActive(false);
			SendBtn.gameObject.SetActive(false);
			ActiveVoiceBtn.gameObject.SetActive(true);
			ActiveTxtBtn.gameObject.SetActive(true);
		}
	}

	protected override void OnTxtSubmit ()
	{
		// While a user or system sprite is showing, the base submit runs. Otherwise the typed text
		// is placed as the player's own message, and the send-voice button replaces the input
		// buttons. SendVoice later picks text or voice through isSendTxt.
		if (UserSprite.gameObject.activeSelf || SystemSprite.gameObject.activeSelf) {
			base.OnTxtSubmit();
		}else {
			SetMineTxtPos();
			ActiveVoiceBtn.gameObject.SetActive(false);
			ActiveTxtBtn.gameObject.SetActive(false);
			ActiveSendVoiceBtn.gameObject.SetActive(true);
		}
	}

	private void SendVoice (GameObject obj)
	{
		// isSendTxt picks the text path. Otherwise the voice stored by OnRecordActiveVoice is
		// sent, and the bubble shrinks and drifts away.
		if (isSendTxt) {
			HandlerTxtPaopao();
		}else {
			HandlerPaopao(true, voice);
			Small();
			DisappearRandom(false);
		}
	}

	private void OnRecordActiveVoice (SingleVoiceModel voice, GameObject obj)
	{
		this.voice = voice;
		// The item arrives through a callback, so the buttons are swapped only once it exists. It
		// sits 90 units below ActiveSprite's centre, reversed and 360 wide.
		SingleVoiceItem.GetItem(delegate(SingleVoiceItem svi) {
			MineVoiceItem = svi;
			MineVoiceItem.Info = voice;
			MineVoiceItem.transform.parent = ActiveSprite.transform;
			MineVoiceItem.transform.localPosition = new Vector3(0, -90, 0);
			MineVoiceItem.Reverse = true;
			MineVoiceItem.transform.localScale = Vector3.one;
			MineVoiceItem.Width = 360;
			ActiveVoiceBtn.gameObject.SetActive(false);
			ActiveTxtBtn.gameObject.SetActive(false);
			ActiveSendVoiceBtn.gameObject.SetActive(true);
		});
	}

	protected override void ShowActiveState ()
	{
		base.ShowActiveState();
		if (isOver) {
			SendBtn.gameObject.SetActive(true);
			SendAgainBtn.gameObject.SetActive(false);
			// Finished with Process below Max means nobody helped, so the send button is
			// relabelled as a plain confirm.
			if (Info.Process < Info.Max) {
				ActiveLabel.text = LanguageXml.GetLanguage("很遗憾，本次泡泡未获得帮助。您可以通过添加好友或加入门派结识更多玩家");
				UILabel label = CommonUtil.GetComponent<UILabel>(SendBtn.transform, "Label");
				label.text = LanguageXml.GetLanguage("确 定");
			}else {
				// The helper's name and the reward text from GetRewardText form the claim message.
				ActiveLabel.text = SENDER_COLOR + Info.SenderName + LanguageXml.GetLanguage("[-]已经帮助你完成了") + PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡，你可以获得[ff0000]")+GetRewardText()+LanguageXml.GetLanguage("[-]，赶快领奖吧");
				// A reply that contains TXT_TAG is shown as text with the tag stripped. Otherwise
				// an existing UserVoiceItem is moved under ActiveSprite.
				if (Info.Data.IndexOf(VoiceManager.TXT_TAG) != -1) {
					Receive_TxtLabel.text = Info.Data.Replace(VoiceManager.TXT_TAG, string.Empty);
				}else if (UserVoiceItem != null) {
					UserVoiceItem.transform.parent = ActiveSprite.transform;
					UserVoiceItem.transform.localScale = Vector3.one;
				}
			}
		}else {
			ActiveLabel.text = LanguageXml.GetLanguage("泡泡已发送，请耐心等待对方回应。（温馨提示：对方2分钟内不同意帮助，则无法领奖）");
			SendBtn.gameObject.SetActive(false);
			SendAgainBtn.gameObject.SetActive(true);
			// While waiting, resend is shown, and its grey state and collider are set from
			// Info.isReSend.
			NguiUtil.SetGreyAndBoxCollider(SendAgainBtn.gameObject, Info.isReSend);
		}
	}

	protected override void CheckIsEnd ()
	{
		// Once over, the send button is shown and passed false through SetGreyAndBoxCollider,
		// resend is hidden and the view is told it is over. Otherwise the view's countdown is
		// updated with overTime.
		if (isOver) {
			SendBtn.gameObject.SetActive(true);
			NguiUtil.SetGreyAndBoxCollider(SendBtn.gameObject, false);
			SendAgainBtn.gameObject.SetActive(false);
			CurrentView.Over();
		}else {
			CurrentView.ChangeCountTime(overTime);
		}
	}

	/// <summary>
	/// Maps ActiveType to reward wording. Any type outside the five listed cases gives an empty
	/// string.
	/// </summary>
	private string GetRewardText()
	{	
		string result = string.Empty;
		switch ((PbActiveType)Info.ActiveType) {
			case PbActiveType.ACTIVE_REFRESH_MOTIVATE_TASK: {
				result = LanguageXml.GetLanguage("一次免费刷新赏金任务机会");
			}
			break;
			case PbActiveType.ACTIVE_INTENSIFY: {
				result = LanguageXml.GetLanguage("一次免费强化的机会");
			}
			break;
			case PbActiveType.ACTIVE_STONE: {
				result = LanguageXml.GetLanguage("随机宝石一颗");
			}
			break;
			case PbActiveType.ACTIVE_UPGRADE_MATERIALS: {
				result = LanguageXml.GetLanguage("升阶材料一份");
			}
			break;
			case PbActiveType.ACTIVE_PRACTICE: {
				result = LanguageXml.GetLanguage("20修炼点数");
			}
			break;	
		}

		return result;
	}

	protected override void AfterGetRewardResult ()
	{
		// Marks the bubble over, stops the TimeHandler interval and records the claim before the
		// base handler runs.
		isOver = true;
		SetInterval.Clear(TimeHandler);
		isGetReward = true;
		base.AfterGetRewardResult();
	}

	protected override void AfterUserHelpBehavior ()
	{
		// After helping, the bubble drifts off and both views are hidden. The null checks skip
		// views that are missing.
		DisappearRandom(false);
		if (BigView != null && BigView.Trans != null) {
			BigView.Trans.gameObject.SetActive(false);
		}

		if (SmallView != null && SmallView.Trans != null) {
			SmallView.Trans.gameObject.SetActive(false);
		}
	}

	protected override void AfterSendMission ()
	{
		PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("泡泡已发送，请耐心等待对方回应"), 3f);
		// The bubble flies to the toolbar box only when the player is outside the receive tab, and
		// it drifts away in either case.
		if (! IsInReciveTab) {
			FlyToBoxTab();
		}
		DisappearRandom(false);
	}

	protected override string GetReplyPaopaoTitle ()
	{
		return SENDER_COLOR + Info.SenderName + LanguageXml.GetLanguage("[ffffff]回复了") + MINE_COLOR + Global.ActorInfo.UserName + LanguageXml.GetLanguage("[ffffff]的") + PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡。任务已完成，可以开始聊天和加好友啦");
	}

	protected override string GetUserPaopaoTitle ()
	{
		string rewardStr = string.Empty;
		switch ((PbActiveType)Info.ActiveType) {
			case PbActiveType.ACTIVE_REFRESH_MOTIVATE_TASK: {
				rewardStr = LanguageXml.GetLanguage("您可以帮助他获得一次免费刷新赏金任务");
			}
			break;
			case PbActiveType.ACTIVE_INTENSIFY: {
				rewardStr = LanguageXml.GetLanguage("您可以帮助他获得一块强化令牌");
			}
			break;
			case PbActiveType.ACTIVE_STONE: {
				rewardStr = LanguageXml.GetLanguage("您可以帮助他免费获得随机宝石一颗");
			}
			break;
			case PbActiveType.ACTIVE_UPGRADE_MATERIALS: {
				rewardStr = LanguageXml.GetLanguage("您可以帮助他免费获得升阶材料一份");
			}
			break;
			case PbActiveType.ACTIVE_PRACTICE: {
				rewardStr = LanguageXml.GetLanguage("您可以帮助他免费获得20修炼点数");
			}
			break;
		}

		// Building the title also loads the wz texture from Resources and sets ybTexture to
		// 480x76.
		UnityEngine.Object aa = Resources.Load("FixedModule/Texture/paopao/wz");
		Texture2D bb = (Texture2D)aa;
		ybTexture.width = 480;
		ybTexture.height = 76;
		ybTexture.mainTexture = bb;
		return "[ffffff]" + SENDER_COLOR + Info.SenderName + LanguageXml.GetLanguage("[ffffff]向你发出了") + PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡。")+rewardStr;
	}

	protected override void OnSend (GameObject obj)
	{
		// Type 1 bubbles, and other bubbles that are active and not yet resent, open the select
		// panel, passing true for active types 8 and 9. Every other bubble resends directly: text
		// through HandlerTxtPaopao, voice through HandlerPaopao followed by Small.
		if (Info.Type == 1) {
			if (Info.ActiveType == 9 || Info.ActiveType == 8) {
				ShowSelectPanel(true);
			}else {
				ShowSelectPanel(false);
			}
		}else {
			if (! Info.isReSend && isActive) {
				if (Info.ActiveType == 9 || Info.ActiveType == 8) {
					ShowSelectPanel(true);
				}else {
					ShowSelectPanel(false);
				}
			}else {
				if (isSendTxt) {
					HandlerTxtPaopao();
				}else {
					HandlerPaopao(true, voice);
					Small();
				}
			}
		}
	}

	/// <summary>
	/// Sets bg's y position and size for each active type. x is kept, z is set to 1, and unknown
	/// types leave bg untouched.
	/// </summary>
	private void SetTexture()
	{
		switch ((PbActiveType)Info.ActiveType) {
			case PbActiveType.ACTIVE_REFRESH_MOTIVATE_TASK: {
				bg.transform.localPosition = new Vector3(bg.transform.localPosition.x, 0, 1f);
				bg.width = 592;
				bg.height = 602;
			}
			break;
			case PbActiveType.ACTIVE_INTENSIFY: {
				bg.transform.localPosition = new Vector3(bg.transform.localPosition.x, 0, 1f);
				bg.width = 606;
				bg.height = 512;
			}
			break;
			case PbActiveType.ACTIVE_STONE: {
				bg.transform.localPosition = new Vector3(bg.transform.localPosition.x, 0, 1f);
				bg.width = 672;
				bg.height = 550;
			}
			break;
			case PbActiveType.ACTIVE_UPGRADE_MATERIALS: {
				bg.transform.localPosition = new Vector3(bg.transform.localPosition.x, 19, 1f);
				bg.width = 552;
				bg.height = 552;
			}
			break;
			case PbActiveType.ACTIVE_PRACTICE: {
				bg.transform.localPosition = new Vector3(bg.transform.localPosition.x, 83, 1f);
				bg.width = 692;
				bg.height = 644;
			}
			break;	
		}
	}	
}
