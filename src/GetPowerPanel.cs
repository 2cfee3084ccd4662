/*
 * Panel for claiming stamina from a timed activity. OnShow takes the activity id from the module
 * data, fills in the open time from the activity configuration, registers for ActivityBaseInfo and
 * requests that activity's status. The status reply greys and disables the claim button once
 * claimed, and enables it when claimable. Clicking sends the claim request unless the actor's
 * stamina is at the cap. OnHide removes the listener.
 */
using UnityEngine;

public class GetPowerPanel : AppModule
{
	const uint MAX_POWER = 10000;
	UILabel timeTxt;
	UILabel getTxt;
	UILabel getTipTxt;
	GameObject getBtn;
	uint actId;
	bool isGet;

	protected override void OnAwake()
	{
		CloseButton.AddCloseButton(transform, Hide, null);
		timeTxt = transform.Find("timeTxt").gameObject.GetComponent<UILabel>();
		getTxt = transform.Find("getTxt").gameObject.GetComponent<UILabel>();
		getTipTxt = transform.Find("getTipTxt").gameObject.GetComponent<UILabel>();
		getBtn = transform.Find("getBtn").gameObject;
		UIEventListener.Get(getBtn).onClick = ReqGetPower;

		transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("悦来客栈");
		transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每天可以领取2次体力呦！");
		transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("人是铁，饭是钢，一顿不吃饿的慌！\n咱小店的美食可是远近闻名的呦！");
		transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("领取时间");
		transform.Find("UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("午餐");
		transform.Find("UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("晚餐");

		base.OnAwake();
	}
	protected override void OnShow()
	{
		// data is cast straight to uint, so the module must be shown with a uint activity id. The
		// same id is used for the config lookup, the status request and the claim.
		actId = (uint)data;
		isGet = false;
		ActiveConf confActive = ConfigManager.Instance.getActiveConfByID((int)actId);
		timeTxt.text = GuildXml.Instance.GetTime(confActive.open_time, 1, true);
		// The amount shown is a constant string, not a value from the reply.
		getTxt.text = "60";

		ProtoManager.AddMsgListener<ProtoMsg.ActivityBaseInfo>(OnRetActiveInfo);
		ProtoMsg.stReqSingleActInfo_CS proto = new ProtoMsg.stReqSingleActInfo_CS();
		proto.act_id = actId;
		ProtoManager.Send(proto);

		base.OnShow();
	}
	protected override void OnHide()
	{
		ProtoManager.RemoveMsgListener<ProtoMsg.ActivityBaseInfo>(OnRetActiveInfo);
	}

	void OnRetActiveInfo(BaseEvent be)
	{
		ProtoMsg.ActivityBaseInfo proto = (be as ProtoEvent).GetData<ProtoMsg.ActivityBaseInfo>();
		// Status 1 enables the button with the claim text, and status 2 disables it with the
		// claimed text. Other values leave the button as it was.
		if(proto.status == 1)
		{
			NguiUtil.SetGreyAndBoxCollider(getBtn, false);
			getTipTxt.text = LanguageXml.GetLanguage("领取");

		}else if(proto.status == 2)
		{
			NguiUtil.SetGreyAndBoxCollider(getBtn, true);
			getTipTxt.text = LanguageXml.GetLanguage("已领取");
		}
	}

	void ReqGetPower(GameObject go)
	{
		// The cap is checked locally. At or above it, no request is sent and a pop appears
		// instead.
		if(Global.ActorInfo.Power >= MAX_POWER)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("体力已达上限，无法领取！"), 1.5f);
			return;
		}
		ProtoMsg.stReqPhyPowerAct_CS proto = new ProtoMsg.stReqPhyPowerAct_CS();
		proto.act_id = actId;
		ProtoManager.Send(proto);
		isGet = true;

	}
}
