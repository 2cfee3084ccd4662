/*
 * Shows a forging-rebate activity page whose only live data is the activity's end date. Init fills
 * the fixed labels from the language table and wires the forge button. Show registers a listener
 * for the open-time reply and then sends the request. OnForgingBack writes the reply's end time
 * into the deadline label and unregisters itself. The button opens the equipment refining panel
 * when the forging feature is open, and otherwise pops that feature's not-open tip.
 */
using UnityEngine;

public class ForgingRebatePage  : BasePage 
{
	private UILabel deadlineNum;
	private UIButton forgingBtn;

	public ForgingRebatePage(Transform parent, string type) : base(parent, type, null)
	{
		
	}

	protected override void Init()
	{
		transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动截止日期：");
		transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则");
		transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage(
			"1、所有35级以上开启了锻造玩法的玩家均可参与该活\n动。\n2、活动期间，玩家每升阶成功一次可获赠对应装备升\n下一阶的限时祝福值，直到升满10阶为止。\n3、获赠限时祝福值仅在活动期间有效，活动结束后，\n如您的装备未升阶成功，则当前装备的获赠祝福将\n会消失。\n4、活动结束后，玩家增加消耗的精炼符获得的祝福值\n不会消失。");

		deadlineNum = transform.Find("deadlineNum").GetComponent<UILabel>();
		// Left blank until OnForgingBack fills it, so the page never shows an earlier date while
		// the request is pending.
		deadlineNum.text = string.Empty;
	
		forgingBtn = transform.Find("forgingBtn").GetComponent<UIButton>();

		UIEventListener.Get(forgingBtn.gameObject).onClick = OnClickForgingBtn;
	}

	private void OnClickForgingBtn(GameObject obj)
	{
		TimeUtil.ParseToDateString(20);
		// When the forging feature is not open, the player gets its not-open tip for 1.5 seconds
		// instead of the panel.
		if (AppOpenManager.Contains((int)AppType.EQUIP_DUAN_ZAO))
		{
			ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP,new EquipPanelData(0, EquipNewPanel.EquipPanelFlag.REFINING), true, false, true);
		}
		else
		{
			PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.EQUIP_DUAN_ZAO), 1.5f);
		}
	}

	public override void Hide ()
	{
		// Removes the listener in case the page hides before any reply arrives.
		ProtoManager.RemoveMsgListener<ProtoMsg.stRetJLActOpenTime_SC> (OnForgingBack);
		base.Hide ();
	}

	public override void Show ()
	{
		// The listener is added before the request is sent, so the reply cannot arrive before the
		// handler is in place.
		ProtoManager.AddMsgListener<ProtoMsg.stRetJLActOpenTime_SC> (OnForgingBack);
		ProtoManager.Send<ProtoMsg.stReqJLActOpenTime_CS>(new ProtoMsg.stReqJLActOpenTime_CS());
		base.Show();
	}

	private void OnForgingBack(BaseEvent e)
	{
		// Unregisters on the first reply, so each Show produces exactly one deadline update.
		ProtoManager.RemoveMsgListener<ProtoMsg.stRetJLActOpenTime_SC> (OnForgingBack);
		ProtoMsg.stRetJLActOpenTime_SC data = ((ProtoEvent)e).GetData<ProtoMsg.stRetJLActOpenTime_SC>();
		deadlineNum.text = TimeUtil.ParseToDateString(data.end_time);
	}
}
