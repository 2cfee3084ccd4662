/*
 * Lets the player place one hero in a slot and ask the server to rebirth it. Show(HeroInfo)
 * toggles between the filled slot and the add button, and both of those open the selection page
 * through LianhuaPanel. The rebirth button registers a reply listener and then sends a request for
 * the hero held in the static LianhuaPanel.chongshengItem. The reply handler removes that listener
 * and opens the recovery alert or a popup. It then clears that static and redraws the page empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class ChongshengPage : MonoBehaviour
{
	/// <summary>
	/// Added at runtime in Awake onto the "HeroGrid" child; its Info is only displayed and logged,
	/// never sent.
	/// </summary>
	private HeroGrid heroGrid;

	private UILabel chongshengTips;

	private Transform chongshengBtn;

	private Transform addBtn;

	/// <summary>
	/// Transform.Find returns null for a missing child, so each chained lookup here needs the named
	/// child to exist.
	/// </summary>
	private void Awake()
	{
		this.heroGrid = base.transform.Find("HeroGrid").gameObject.AddComponent<HeroGrid>();
		this.chongshengTips = base.transform.Find("chongshengTips").GetComponent<UILabel>();
		this.chongshengBtn = base.transform.Find("chongshengBtn");
		this.addBtn = base.transform.Find("btnadd");
		this.chongshengTips.text = LanguageXml.GetLanguage("请加入需要重生的侠客");
		// Only the rebirth button is bound here, once; the slot and add-button clicks are rebound
		// on every Show and cleared in Hide.
		UIEventListener.Get(this.chongshengBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onChongsheng);
	}

	private void onChongsheng(GameObject go)
	{
		Debug.Log("onChongsheng..." + this.heroGrid.Info.Name);
		// The listener is added before Send so the reply handler is in place when the response
		// arrives.
		ProtoManager.AddMsgListener<stRetHeroRelifeRew_SC>(new Action<BaseEvent>(this.onGetHeroRelifeRew));
		stReqHeroRelifeRew_CS msg = new stReqHeroRelifeRew_CS();
		// The request uses the shared static selection, not heroGrid.Info.
		msg.heroid = LianhuaPanel.chongshengItem.ID;
		ProtoManager.Send<stReqHeroRelifeRew_CS>(msg);
	}

	private void onGetHeroRelifeRew(BaseEvent obj)
	{
		ProtoEvent protoEvent = (ProtoEvent)obj;
		stRetHeroRelifeRew_SC data = protoEvent.GetData<stRetHeroRelifeRew_SC>();
		ProtoManager.RemoveMsgListener<stRetHeroRelifeRew_SC>(new Action<BaseEvent>(this.onGetHeroRelifeRew));
		// Return codes: 0 is success, and 1, 2 and 3 each show their own popup; any other value
		// shows nothing but still resets the page below.
		bool succeeded = data.ret == 0u;
		if (succeeded)
		{
			LianhuaChongshengModel lianhuaChongshengModel = new LianhuaChongshengModel();
			lianhuaChongshengModel.glod = (int)data.diamond;
			lianhuaChongshengModel.hero = LianhuaPanel.chongshengItem;
			lianhuaChongshengModel.itemList = new List<int>();
			lianhuaChongshengModel.itemCountList = new List<int>();
			lianhuaChongshengModel.itemInfoList = new List<ItemInfo>();
			// Builds three parallel lists in reply order; an entry with type_id 101 and num 5 adds
			// 101 to itemList, 5 to itemCountList and ItemInfo(101, 5) to itemInfoList.
			for (int i = 0; i < data.item_list.Count; i++)
			{
				stItemBaseInfo stItemBaseInfo = data.item_list[i];
				lianhuaChongshengModel.itemList.Add((int)stItemBaseInfo.type_id);
				lianhuaChongshengModel.itemCountList.Add((int)stItemBaseInfo.num);
				ItemInfo item = new ItemInfo((int)stItemBaseInfo.type_id, (int)stItemBaseInfo.num);
				lianhuaChongshengModel.itemInfoList.Add(item);
			}
			ModuleManager.Show(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL, lianhuaChongshengModel, false, false, true);
		}
		else
		{
			bool isLeadHero = data.ret == 1u;
			if (isLeadHero)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("主角不能重生"), 1.5f);
			}
			else
			{
				bool isInLineup = data.ret == 2u;
				if (isInLineup)
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("上阵侠客不能重生"), 1.5f);
				}
				else
				{
					bool isUntrained = data.ret == 3u;
					if (isUntrained)
					{
						PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未培养侠客不能重生"), 1.5f);
					}
				}
			}
		}
		// Runs for every return code, so after any reply Show() receives null and shows the add
		// button instead of the rebirth button.
		LianhuaPanel.chongshengItem = null;
		this.Show();
	}

	public void Show(HeroInfo heroInfo)
	{
		this.heroGrid.Info = heroInfo;
		this.heroGrid.IsShowName = true;
		bool noHero = heroInfo == null;
		if (noHero)
		{
			this.chongshengBtn.gameObject.SetActive(false);
			this.addBtn.gameObject.SetActive(true);
			this.heroGrid.gameObject.SetActive(false);
		}
		else
		{
			this.chongshengBtn.gameObject.SetActive(true);
			this.addBtn.gameObject.SetActive(false);
			this.heroGrid.gameObject.SetActive(true);
		}
		// Plain assignment replaces any earlier handler, so repeated Show calls never stack
		// clicks.
		UIEventListener.Get(this.heroGrid.gameObject).onClick = new UIEventListener.VoidDelegate(this.onShowChongshengSelectGridPage);
		UIEventListener.Get(this.addBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onShowChongshengSelectGridPage);
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the slot while the selection page is open.
	/// </summary>
	private void onShowChongshengSelectGridPage(GameObject go)
	{
		LianhuaPanel.FireLianhuaShowSelectPage();
		this.heroGrid.gameObject.SetActive(false);
	}

	public void Show()
	{
		this.Show(LianhuaPanel.chongshengItem);
	}

	/// <summary>
	/// The rebirth button's own click stays bound; only the slot handlers and the reply listener
	/// are removed.
	/// </summary>
	public void Hide()
	{
		UIEventListener.Get(this.heroGrid.gameObject).onClick = null;
		UIEventListener.Get(this.addBtn.gameObject).onClick = null;
		ProtoManager.RemoveMsgListener<stRetHeroRelifeRew_SC>(new Action<BaseEvent>(this.onGetHeroRelifeRew));
		base.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
	}
}
