/*
 * Builds a tabbed welfare window whose tag buttons are named tagButton_N, where N is a
 * WelfarePanelPage value, and drops the first tag when VIP is disabled. OnShow picks the starting
 * page, subscribes to WelfareProxy events that add or remove red-point markers on the tags, and
 * then calls Setup on the proxy. SwitchTag builds one page object per tab on first use and caches
 * it in pageDic. OnHide disposes the proxy, removes its listeners and clears that cache. Enum
 * values must line up with button indices, because both lookups depend on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

	public class WelfarePanel : AppModule
	{
		/// <summary>
		/// Tab captions in button order. Entry i-1 labels tagButton_i, so the order must follow the
		/// enum values 1 to 5.
		/// </summary>
		private readonly List<string> btnNameList;
		public WelfarePanel()
		{
			var list = new List<string>();
			list.Add(LanguageXml.GetLanguage("每日签到"));
			list.Add(LanguageXml.GetLanguage("每日福利"));
			list.Add(LanguageXml.GetLanguage("等级礼包"));
			list.Add(LanguageXml.GetLanguage("战斗力礼包"));
			list.Add(LanguageXml.GetLanguage("资源追回"));

			btnNameList = list;
		}

		/// <summary>
		/// Highest button index; the buttons are numbered from 1 up to this value.
		/// </summary>
		private const int BTN_COUNT = 5;
		private WelfarePanelPage currentPage;
		/// <summary>
		/// Checked against the actor level in OnShow when AppOpenManager.Contains(60) is false, and
		/// shown in the locked-tab message.
		/// </summary>
		private int resRecoveryOpenLevel;
		private bool resRecoveryIsOpen;

		/// <summary>
		/// Holds only the buttons registered in OnAwake, so with VIP off there is no key for value
		/// 1.
		/// </summary>
		private Dictionary<WelfarePanelPage, GameObject> btnDic;
		/// <summary>
		/// Pages built so far, keyed by tab. SwitchTag fills it on demand and OnHide empties it.
		/// </summary>
		private Dictionary<WelfarePanelPage, WelfareBasePage> pageDic;


		protected override void OnAwake()
		{
			isTryGC = true;
			isHidePlayerWhenShow = true;
			isStopTracking = true;
			CloseButton.AddCloseButton(this.transform, Hide);

			btnDic = new Dictionary<WelfarePanelPage, GameObject>();
			pageDic = new Dictionary<WelfarePanelPage, WelfareBasePage>();

			GameObject btnObj;
			int start = 1;
			// Without VIP the first button is destroyed and the tag column is moved, so the loop
			// starts at 2 and page 1 is never registered.
			if (!Global.isOpenVip)
			{
				start = 2;
				GameObject.Destroy(this.transform.Find("tag/tagButton_1").gameObject);
				this.transform.Find("tag").transform.localPosition = new Vector3(814, 450, 0);
			}

			for (int i = start; i <= BTN_COUNT; i++)
			{
				btnObj = this.transform.Find("tag/tagButton_" + i).gameObject;
				btnDic.Add((WelfarePanelPage)i, btnObj);
				// sprite_1 is the unselected look and sprite_2 the selected one; UpdatePageState
				// flips between them.
				btnObj.transform.Find("sprite_1").gameObject.SetActive(true);
				btnObj.transform.Find("sprite_2").gameObject.SetActive(false);
				btnObj.transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = btnNameList[i - 1];
				// OnTagClick reads the page number back from the clicked object's name.
				UIEventListener.Get(btnObj).onClick = OnTagClick;
			}

			this.transform.Find("bg/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("福利大厅");
		}

		protected override void OnShow()
		{
			resRecoveryIsOpen = AppOpenManager.Contains(60);
			if (!resRecoveryIsOpen)
			{
				resRecoveryIsOpen = Global.ActorInfo.Level >= resRecoveryOpenLevel;
			}
			// A locked recovery button is greyed but still clickable; SwitchTag shows a level
			// message instead of opening it.
			NguiUtil.SetGrey(btnDic[WelfarePanelPage.RES_RECONVERY], !resRecoveryIsOpen);
			// data is the value the panel was shown with, and when set it must hold a boxed page
			// value. Without VIP the default is MONTH_VIP because the QIAN_DAO button no longer
			// exists.
			WelfarePanelPage defaultPage = Global.isOpenVip ? WelfarePanelPage.QIAN_DAO : WelfarePanelPage.MONTH_VIP;
			SwitchTag(data != null ? (WelfarePanelPage)data : defaultPage);

			//添加红点监听
			WelfareProxy.Instance.AddEventListener(WelfareEvent.RESP_DAIFY_SIGN_INFO, OnCheckNeedRedpointInSign);
			WelfareProxy.Instance.AddEventListener(WelfareEvent.RESP_TOTAL_SIGN_REW, OnCheckNeedRedpointInSign);
			WelfareProxy.Instance.AddEventListener(WelfareEvent.RESP_UNSIGN_VIP_REW, OnCheckNeedRedpointInSign);
			WelfareProxy.Instance.AddEventListener(WelfareEvent.DAIFY_SIGN_INFO, OnCheckNeedRedpointInSign);
			WelfareProxy.Instance.AddEventListener(WelfareEvent.LEVEL_GIFT_INFO, OnCheckNeedRedpointInLevel);
			WelfareProxy.Instance.AddEventListener(WelfareEvent.FIGHT_GIFT_INFO, OnCheckNeedRedpointInFight);
			WelfareProxy.Instance.AddEventListener(WelfareEvent.ACK_TAO_CAN_CARD_INFO, OnCheckNeedRedpointInMonth);
			WelfareProxy.Instance.AddEventListener(WelfareEvent.ACK_TAO_CAN_CARD_REWARD, OnCheckNeedRedpointInMonth);
			WelfareProxy.Instance.AddEventListener(WelfareEvent.RES_RECONVERY_INFO, OnCheckNeedRedpointInRes);

			// Listeners are added before Setup, so events raised from this point on reach the
			// red-point handlers.
			WelfareProxy.Instance.Setup();
		}

		protected override void OnHide()
		{
			// Drops every listener added in OnShow; the next show registers them again.
			WelfareProxy.Instance.Dispose();
			WelfareProxy.Instance.RemoveAllEventListener();

			// Only the visible page is hidden. The cache is then cleared, so pages are rebuilt the
			// next time they are chosen.
			if (pageDic != null && pageDic.ContainsKey(currentPage))
			{
				pageDic[currentPage].Hide();
				pageDic.Clear();
			}
		}

		private void OnCheckNeedRedpointInSign(BaseEvent be)
		{
			//由于相关红点功能需要VIP等级，因此必须在VIP开启下才会有相关显示
			if (Global.isOpenVip)
				AddOrRemoveRedpoint(WelfarePanelPage.QIAN_DAO, WelfareProxy.Instance.IsNeedRedPointInSign());
		}

		private void OnCheckNeedRedpointInLevel(BaseEvent be)
		{
			AddOrRemoveRedpoint(WelfarePanelPage.DENG_JI, WelfareProxy.Instance.IsNeedRedPointInLevel());
		}

		private void OnCheckNeedRedpointInFight(BaseEvent be)
		{
			AddOrRemoveRedpoint(WelfarePanelPage.ZHAN_DOU_LI, WelfareProxy.Instance.IsNeedRedPointInFight());
		}

		private void OnCheckNeedRedpointInMonth(BaseEvent be)
		{
			AddOrRemoveRedpoint(WelfarePanelPage.MONTH_VIP, WelfareProxy.Instance.IsNeedRedPointInMonthVip());
		}

		private void OnCheckNeedRedpointInRes(BaseEvent be)
		{
			AddOrRemoveRedpoint(WelfarePanelPage.RES_RECONVERY, WelfareProxy.Instance.IsNeedRedPointInResource());
		}

		/// <summary>
		/// Adds at most one RedPoint per button, because it only adds one when none is attached;
		/// clearing destroys the attached component.
		/// </summary>
		private void AddOrRemoveRedpoint(WelfarePanelPage page, bool isAdd)
		{
			GameObject btn = btnDic[page];
			RedPoint redPoint = btn.GetComponent<RedPoint>();

			if (isAdd)
			{
				if (redPoint == null)
				{
					btn.AddComponent<RedPoint>();
				}
			}
			else
			{
				GameObject.Destroy(redPoint);
			}
		}

		private void OnTagClick(GameObject obj)
		{
			// Splits the name on Split.SPLIT_UNDERLINE and parses part 1. With an underscore
			// separator, tagButton_3 gives 3.
			int page = Convert.ToInt32(obj.name.Split(Split.SPLIT_UNDERLINE)[1]);
			SwitchTag((WelfarePanelPage)page);
		}

		private void SwitchTag(WelfarePanelPage page)
		{
			// Choosing the current tab again does nothing. currentPage starts at
			// default(WelfarePanelPage).
			if (currentPage == page)
			{
				return;
			}

			if (page == WelfarePanelPage.RES_RECONVERY)
			{
				if (resRecoveryIsOpen)
				{
					// The first visit to an open recovery tab sets ResourceBack to 1 and rechecks
					// that tab's red point at once.
					if (SettingManager.Instance.ResourceBack == 0)
					{
						SettingManager.Instance.ResourceBack = 1;
						OnCheckNeedRedpointInRes(null);
					}
				}
				else
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("需要等级达到") + resRecoveryOpenLevel + LanguageXml.GetLanguage("级开启！"), 1.5f);
					// Returns before any state changes, so the previous tab stays selected and
					// visible.
					return;
				}
			}

			// Deselects and hides the old tab's page before currentPage changes, then highlights
			// the new tab; the page is shown or created below.
			UpdatePageState(currentPage, false);
			currentPage = page;
			UpdatePageState(currentPage, true);

			if (pageDic.ContainsKey(currentPage))
			{
				pageDic[currentPage].Show();
			}
			else
			{
				// Each page is built with the panel transform and its tab value. A value outside
				// these five would be cached as null.
				WelfareBasePage nextPage = null;
				if (currentPage == WelfarePanelPage.QIAN_DAO)
				{
					nextPage = new WelfareQiandaoPage(this.transform, currentPage);
				}
				else if (currentPage == WelfarePanelPage.MONTH_VIP)
				{
					nextPage = new MonthVipPage(this.transform, currentPage);
				}
				else if (currentPage == WelfarePanelPage.DENG_JI)
				{
					nextPage = new WelfareDengjiPage(this.transform, currentPage);
				}
				else if (currentPage == WelfarePanelPage.ZHAN_DOU_LI)
				{
					nextPage = new WelfareZhandouliPage(this.transform, currentPage);
				}
				else if (currentPage == WelfarePanelPage.RES_RECONVERY)
				{
					nextPage = new ResRecoveryPage(this.transform, currentPage);
				}
				pageDic.Add(currentPage, nextPage);
			}
		}

		private void UpdatePageState(WelfarePanelPage page, bool isSlect)
		{
			GameObject btnObj = btnDic.ContainsKey(page) ? btnDic[page] : null;
			if (btnObj != null)
			{
				btnObj.transform.Find("sprite_1").gameObject.SetActive(!isSlect);
				btnObj.transform.Find("sprite_2").gameObject.SetActive(isSlect);
			}

			// Hides pageDic[currentPage], which equals page here because SwitchTag deselects
			// before it reassigns currentPage.
			if (pageDic.ContainsKey(page))
			{
				if (!isSlect) //如果该标签要设置为非选中，则要将该标签对应的页面隐藏
					pageDic[currentPage].Hide();
			}
		}
	}
