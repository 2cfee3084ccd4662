/*
 * Shows the recharge ranking panel. On awake it fills the fixed labels with localized text and
 * links the recharge button to PayManager. Each show registers a handler for the ranking reply and
 * then sends a request; hiding removes that handler. The handler builds one grid row per entry in
 * the reply. It also finds the player's own entry by character id and writes a summary line with
 * the player's rank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class RechargeRankPanel : AppModule 
{
	private UILabel rechargeTxt;
	public RechargeRankPanel():base()
	{
	}
	protected override void OnAwake()
	{
		this.rechargeTxt = this.transform.Find("rechargeTxt").gameObject.GetComponent<UILabel>();
		UIEventListener.Get(this.transform.Find("rechargeBtn").gameObject).onClick = new UIEventListener.VoidDelegate(this.GoRecharge);
        this.transform.Find("title_bg/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("充值排行榜");
        this.transform.Find("labelSprite/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("排名");
        this.transform.Find("labelSprite/Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("角色名");
        this.transform.Find("labelSprite/Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("充值元宝数量");
        this.transform.Find("rechargeBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("充值");
		base.OnAwake();
	}
	protected override void OnShow()
	{
		// The handler is registered before the request is sent, so it is already in place when the
		// reply comes back.
		ProtoManager.AddMsgListener<stOpenChargeRank_SC>(new Action<BaseEvent>(this.OnRetRechargeRankInfo));
		ProtoManager.Send<stOpenChargeRank_CS>(new stOpenChargeRank_CS());
		base.OnShow();
	}
	protected override void OnHide()
	{
		ProtoManager.RemoveMsgListener<stOpenChargeRank_SC>(new Action<BaseEvent>(this.OnRetRechargeRankInfo));
		base.OnHide();
	}
	private void OnRetRechargeRankInfo(BaseEvent be)
	{
		List<stOpenChargeRank> info = ((ProtoEvent)be).GetData<stOpenChargeRank_SC>().info;
		UIGrid itemGrid = this.transform.Find("itemPanel/itemGrid").gameObject.GetComponent<UIGrid>();
		UIScrollView scrollView = this.transform.Find("itemPanel").gameObject.GetComponent<UIScrollView>();
		// The value stays 0 when the player's UserID matches no charid in the list. In that case
		// the summary shows the not-ranked text instead of a number.
		uint myRank = 0u;
		for (int i = 0, info_Count = info.Count; i < info_Count; i++)
		{
			GameObject row = Main.Instance.StartLoadGrid("RechargeRankGrid");
			// UIDragScrollView makes dragging a row scroll the panel's UIScrollView, so the list
			// can be dragged from any row.
			row.AddComponent<UIDragScrollView>().scrollView = scrollView;
			RechargeRankGrid rechargeRankGrid = row.AddComponent<RechargeRankGrid>();
			itemGrid.AddChild(rechargeRankGrid.transform);
			stOpenChargeRank rank = info[i];
			// The player's rank is taken from whichever entry carries the player's UserID. If
			// several entries match, the last one wins.
			if (rank.charid == Global.ActorInfo.UserID)
			{
				myRank = rank.rank;
			}
			rechargeRankGrid.RechargeRank = rank;
		}
		// The summary joins the localized prefix, data, the rank label, and either the player's
		// rank or the not-ranked text. For example, rank 5 prints "5", and rank 0 prints the
		// not-ranked text.
		this.rechargeTxt.text = string.Concat(new object[]
		{
			LanguageXml.GetLanguage("我的充值元宝："),
			data,
			LanguageXml.GetLanguage("   我的排名："),
			myRank != 0u ? myRank.ToString() : LanguageXml.GetLanguage("未上榜")
		});
	}
	private void GoRecharge(GameObject go)
	{
		PayManager.Pay();
	}
}
