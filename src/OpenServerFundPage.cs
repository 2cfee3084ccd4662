/*
 * Drives a two-tab reward screen: one tab lists fund rewards, the other lists welfare rewards
 * alongside a buyer count. Show registers four server reply handlers and requests the fund info.
 * onMainInfoBack stores that reply in stAckInvestInfo, which is the shared state every later step
 * reads. From it, initInfo builds rewardInfoList for the current tab, sorts it and pushes it into
 * pooled grid rows, while showRedPoint marks tabs that have state-1 entries. Purchase and claim
 * replies either request the info again or patch stAckInvestInfo in place and redraw, and Hide
 * removes the handlers and any pending timer.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

/// <summary>
/// 开服基金的主界面
/// </summary>

public class OpenServerFundPage : BasePage {
	// 当前页面
	#region
	private OpenServerFundType _currentPage;
	#endregion

	private const int MAX_LABEL_NUM = 4;			// 文本显示的最大数值
	private const int ACTIVE_NUM = 2;				 // 激活的数量

	private Transform openServerFundPage;
	private Transform allPeopleWelfare;

	private UIGrid fundGrid;
	private UIScrollView scrollView;
	private Transform buyFundBtn;
	private UIButton haveBuy;
	private UIButton notBuy;
	private UILabel buyStateLabel;
	private UIButton willBtn;
	private UIButton tagButton_0;
	private UIButton tagButton_1;

	/// <summary>
	/// Last info reply from the server; null until the first reply arrives, and patched in place by
	/// refreshItem after a claim.
	/// </summary>
	private ProtoMsg.stAckInvestInfo_SC stAckInvestInfo;
	

	private List<UILabel> allPeopleWelfareNumList = new List<UILabel>();

	private List<UISprite> buttonStateList = new List<UISprite>();
	private List<UISprite> buttonSelectList = new List<UISprite>(); 

	/// <summary>
	/// Rows for the current tab in display order, rebuilt from stAckInvestInfo each time initInfo
	/// runs.
	/// </summary>
	private List<OpenServerFundGridInfo> rewardInfoList = new List<OpenServerFundGridInfo>();
	/// <summary>
	/// Pooled grid rows; this can hold more entries than rewardInfoList, and the extras are hidden
	/// rather than destroyed.
	/// </summary>
	private List<OpenServerFundGrid> openServerGridList = new List<OpenServerFundGrid>();


	public OpenServerFundPage(Transform parent, string type)
		: base(parent, type, null)
    {

    }

	#region 属性
	public OpenServerFundType CurrentPage
	{
		get
		{
			return _currentPage;
		}
		set
		{
			// Only a real change switches panels and resets the scroll, so setting the same page
			// twice does nothing; scrollView must already be found before the first assignment.
			if(_currentPage != value)
			{
				_currentPage = value;
				scrollView.ResetPosition();
				switch(_currentPage)
				{
				case OpenServerFundType.openServerFundPage:
				{
					showFundPage();
					break;
				}
				case OpenServerFundType.allPeopleWelfare:
				{
					showWelfarePage();
					break;
				}
				}
			}
		}
	}
	#endregion

	public override void Show()
	{
		ProtoManager.AddMsgListener<ProtoMsg.stAckTaoCanCardInfo_SC>(onBuyOpenServerFundBack);
		ProtoManager.AddMsgListener<ProtoMsg.stAckGetInvestReward_SC>(onRewardBack);
		ProtoManager.AddMsgListener<ProtoMsg.stAckInvestInfo_SC>(onMainInfoBack);
		ProtoManager.AddMsgListener<ProtoMsg.stRetBuyInvest_SC>(OnRetBuyInvest);

		ProtoManager.Send<ProtoMsg.stReqInvestInfo_CS>(new ProtoMsg.stReqInvestInfo_CS());
		base.Show();
	}

	public override void Hide()
	{
		SetTimeout.Clear(applyMainInfo);

		ProtoManager.RemoveMsgListener<stRetBuyInvest_SC>(OnRetBuyInvest);
		ProtoManager.RemoveMsgListener<ProtoMsg.stAckTaoCanCardInfo_SC>(onBuyOpenServerFundBack);
		ProtoManager.RemoveMsgListener<ProtoMsg.stAckGetInvestReward_SC>(onRewardBack);
		ProtoManager.RemoveMsgListener<ProtoMsg.stAckInvestInfo_SC>(onMainInfoBack);

		base.Hide();
	}

	protected override void Init()
	{	
		//多语言文本
		transform.Find("tag/tagButton_0/sprite_1/Label").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage("投资基金");
		transform.Find("tag/tagButton_0/sprite_2/Label").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage("投资基金");

		transform.Find("tag/tagButton_1/sprite_1/Label").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage("全民福利");
		transform.Find("tag/tagButton_1/sprite_2/Label").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage("全民福利");

		// The scroll panel is placed two depth steps above the parent panel, so the list draws
		// over it.
		int depth = (parent.gameObject.GetComponent<UIPanel>().depth) + 2;
		UIPanel panel = transform.Find("scrollView").gameObject.GetComponent<UIPanel>();
		panel.depth = depth;

		openServerFundPage = transform.Find("openServerFundPage");
		allPeopleWelfare = transform.Find("allPeopleWelfare");
		scrollView = transform.Find("scrollView").GetComponent<UIScrollView>();
		fundGrid = transform.Find("scrollView/fundGrid").GetComponent<UIGrid>();

		// Four single-digit labels, Label_0 to Label_3, together show the buyer count.
		for(int i = 0; i < MAX_LABEL_NUM; i++)
		{
			allPeopleWelfareNumList.Add(allPeopleWelfare.Find("Label_" + i).GetComponent<UILabel>());
		}
		

		// Each tab has two sprites: sprite_2 is shown when the tab is current and sprite_1
		// otherwise, as setBtnState sets them.
		for(int i = 0; i < ACTIVE_NUM; i++)
		{
			buttonSelectList.Add(transform.Find("tag/tagButton_" + i + "/sprite_1").GetComponent<UISprite>());
			buttonStateList.Add(transform.Find("tag/tagButton_" + i + "/sprite_2").GetComponent<UISprite>());
		}

		buyFundBtn = openServerFundPage.Find("buyFundBtn");
		buyStateLabel = buyFundBtn.transform.Find("buyStateLabel").GetComponent<UILabel>();
		buyStateLabel.text = LanguageXml.GetLanguage("购 买");

		haveBuy = buyFundBtn.Find("haveBuy").GetComponent<UIButton>();
		notBuy = buyFundBtn.Find("notBuy").GetComponent<UIButton>();
		willBtn = allPeopleWelfare.Find("willBtn").GetComponent<UIButton>();
		tagButton_0 = transform.Find("tag/tagButton_0").GetComponent<UIButton>();
		tagButton_1 = transform.Find("tag/tagButton_1").GetComponent<UIButton>();
		
		UIEventListener.Get(haveBuy.gameObject).onClick = onClickBought;
		UIEventListener.Get(notBuy.gameObject).onClick = onClickBuyFund;
		UIEventListener.Get(tagButton_0.gameObject).onClick = onClickOpenServerFundPage;
		UIEventListener.Get(willBtn.gameObject).onClick = onClickOpenServerFundPage;				// 待开启的开服基金按钮，和“领取”按钮指向同一个回调方法
		UIEventListener.Get(tagButton_1.gameObject).onClick = onClickallPeopleWelfare;

		CurrentPage = OpenServerFundType.openServerFundPage;			// 默认加载投资基金页面
		// Called again because the setter does nothing when the value already equals the field,
		// which would leave the tab highlight unset.
		setBtnState();

	}


	// 已购买开服基金
	private void onClickBought(GameObject obj)
	{
		PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经购买开服基金"), 1.5f);
	}

	// 购买开服基金的点击函数
	private void onClickBuyFund(GameObject obj)
	{
		// VIP level is checked before diamonds, and each failure offers a top-up through
		// PayManager.Pay; only when both pass is the buy request sent after confirmation, with the
		// reply handled by OnRetBuyInvest.
		if(Global.ActorInfo.VipLevel < OpenServerFundXml.vipLimit)
		{
			Alert.Show(LanguageXml.GetLanguage("当前V等级不足") + OpenServerFundXml.vipLimit + LanguageXml.GetLanguage("级，无法购买！"), PayManager.Pay, null, string.Empty, LanguageXml.GetLanguage("充 值"), LanguageXml.GetLanguage("取 消"), true, false, null, false, null);
		}
		else if(Global.ActorInfo.Diamand < OpenServerFundXml.costDiamond)
		{
			Alert.Show(LanguageXml.GetLanguage("当前元宝不足，无法购买！"), PayManager.Pay, null, string.Empty, LanguageXml.GetLanguage("充 值"), LanguageXml.GetLanguage("取 消"), true, false, null, false, null);
		}
		else
		{
			Alert.Show(LanguageXml.GetLanguage("是否花费") + OpenServerFundXml.costDiamond + LanguageXml.GetLanguage("元宝，购买开服基金？"), () =>
			                        {
				ProtoManager.Send<ProtoMsg.stReqBuyInvest_CS>(new ProtoMsg.stReqBuyInvest_CS());
			}, null, string.Empty, string.Empty, string.Empty, false, false, null, false, null);
		}
	}


	// 点击开服基金的按钮
	private void onClickOpenServerFundPage(GameObject obj)
	{
		// The setter switches panels, while initInfo rebuilds the list from the stored reply;
		// before the first reply, initInfo does nothing.
		CurrentPage = OpenServerFundType.openServerFundPage;
		initInfo();
	}

	// 点击全民福利的按钮
	private void onClickallPeopleWelfare(GameObject obj)
	{
		CurrentPage = OpenServerFundType.allPeopleWelfare;
		initInfo();
	}

	// 展示开服基金的界面
	private void showFundPage()
	{
		openServerFundPage.gameObject.SetActive(true);
		allPeopleWelfare.gameObject.SetActive(false);

		setBtnState();
	}

	// 展示福利的界面
	private void showWelfarePage()
	{
		openServerFundPage.gameObject.SetActive(false);
		allPeopleWelfare.gameObject.SetActive(true);

		setBtnState();
	}

	// 设置按钮选中的效果
	private void setBtnState()
	{
		bool state = false;

		for(int i = 0; i < buttonStateList.Count; i++)
		{
			// Relies on tab i matching the integer value of the page enum, so tagButton_0 pairs
			// with value 0.
			state = (i == (int)CurrentPage) ? true : false;
			
			buttonStateList[i].gameObject.SetActive(state);
			buttonSelectList[i].gameObject.SetActive(!state);
		}
	}

	// 页面显示基金的信息
	private void initInfo()
	{
		// A null snapshot means no info reply has come yet, so nothing is built.
		if(stAckInvestInfo != null)
		{
			switch(CurrentPage)
			{
			case  OpenServerFundType.openServerFundPage:
			{
				initFundInfo();
				break;
			}
			case OpenServerFundType.allPeopleWelfare:
			{
				initWelfareInfo();
				break;
			}
			}

			// When the chosen list is empty, the grid rows are left as they were.
			if(rewardInfoList.Count > 0)
			{
				rewardInfoList.Sort(sortInfo);
				showRewardListGrid();
			}
		}
		

	}

	// 初始化开服基金的信息
	private void initFundInfo()
	{
		// 列表信息置空
		rewardInfoList.Clear();

		OpenServerFundGridInfo info;
		// Row i takes its config from the dictionary at key i, so every position sent by the
		// server needs a matching entry; with three states, keys 0, 1 and 2 are looked up.
		for(int i = 0; i < stAckInvestInfo.invest_reward_state.Count; i++)
		{
			info = new OpenServerFundGridInfo();
			info.type = OpenServerFundType.openServerFundPage;
			info.index = i;
			info.state = (int)stAckInvestInfo.invest_reward_state[i];
			info.openServerFundConf = OpenServerFundXml.openServerFundConfDict[i];

			rewardInfoList.Add(info);
		}
	}

	// 初始化福利的信息
	private void initWelfareInfo()
	{
		// 列表信息置空
		rewardInfoList.Clear();

		OpenServerFundGridInfo info;
		// Same build as initFundInfo, but from buyed_reward_state and the welfare config.
		for(int i = 0;  i < stAckInvestInfo.buyed_reward_state.Count; i++)
		{
			info = new OpenServerFundGridInfo();
			info.type = OpenServerFundType.allPeopleWelfare;
			info.index = i;
			info.state = (int)stAckInvestInfo.buyed_reward_state[i];
			info.openServerWelfareConf = OpenServerFundXml.openServerWelfareConfDict[i];

			rewardInfoList.Add(info);
		}
	}

	// 对数据进行排序
	private int sortInfo(OpenServerFundGridInfo info1, OpenServerFundGridInfo info2)
	{
		// State 1 rows go first, the same state showRedPoint treats as worth a marker; all others
		// keep index order. For example, states 2,1,0,1 at indexes 0 to 3 sort to indexes 1, 3, 0,
		// 2.
		if(info1.state == 1 && info2.state != 1)
		{
			return -1;
		}
		
		if(info1.state != 1 && info2.state == 1)
		{
			return 1;
		}
		
		if(info1.index > info2.index)
		{
			return 1;
		}
		else if(info1.index < info2.index)
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}

	// 展示奖励
	private void showRewardListGrid()
	{
		// 显示列表
		OpenServerFundGrid grid;
		for(int i = 0; i < rewardInfoList.Count; i++)
		{
			// Existing rows are reused and shown again; new ones are created only when the list
			// has grown past the pool.
			if(openServerGridList.Count > i)
			{
				openServerGridList[i].Info = rewardInfoList[i];
				openServerGridList[i].gameObject.SetActive(true);
			}
			else
			{
				grid = OpenServerFundGrid.GetOpenServerFundGrid();
				grid.Info = rewardInfoList[i];
				
				fundGrid.AddChild(grid.transform);
				grid.transform.localPosition = Vector3.zero;
				openServerGridList.Add(grid);
			}
		}

		// 将超出的item隐藏掉
		if(openServerGridList.Count > rewardInfoList.Count)
		{
			// Rows past the list length are hidden so they can be reused later.
			for(int i = rewardInfoList.Count; i < openServerGridList.Count; i++)
			{
				openServerGridList[i].gameObject.SetActive(false);
			}
		}

		// Lays the grid out again after rows were shown, hidden or added.
		fundGrid.Reposition();
	}

	// 设置购买人数
	private void setPeopleNum(uint num)
	{
		// The count is clamped to four digits and left-padded with zeros, then each label gets one
		// digit; 37 becomes 0037, and 12345 becomes 9999.
		if(num > 9999)
		{
			num = 9999;
		}

		string peopleNum = num.ToString();

		while(peopleNum.Length < MAX_LABEL_NUM)
		{
			peopleNum = "0" + peopleNum;
		}

		char[] chs = peopleNum.ToCharArray();

		for(int i = 0; i < allPeopleWelfareNumList.Count; i++)
		{
			allPeopleWelfareNumList[i].text = chs[i].ToString();
		}
	}

	// 购买之后，返回消息
	private void OnRetBuyInvest(BaseEvent be)
	{
		ProtoEvent pe = (ProtoEvent)be;
		ProtoMsg.stRetBuyInvest_SC backInfo = pe.GetData<ProtoMsg.stRetBuyInvest_SC>();

		// On ret 0 the info is requested again to refresh the button and lists; ret 1 shows a
		// repeat-purchase notice, and any other value is ignored.
		if(backInfo.ret == 0)
		{
			ProtoManager.Send<ProtoMsg.stReqInvestInfo_CS>(new ProtoMsg.stReqInvestInfo_CS());
		}
		else if(backInfo.ret == 1)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已购买，不能重复购买！"), 1.5f);
		}
	}


	// 开服基金
	// 开服基金购买成功，返回消息
	private void onBuyOpenServerFundBack(BaseEvent e)
	{
		if(Global.IsDebug)
		{
			Debug.Log(LanguageXml.GetLanguage("购买返回了"));
		}

		ProtoEvent pEvent = (ProtoEvent)e;
		ProtoMsg.stAckTaoCanCardInfo_SC backData = pEvent.GetData<ProtoMsg.stAckTaoCanCardInfo_SC>();
		
        // Instead of requesting at once, a 0.1 second timer calls applyMainInfo; Hide clears this
        // timer when the page closes.
        SetTimeout.Start(applyMainInfo, 0.1f, true);
	}

	// 使用计时器请求主面板的数据（由于购买基金之后，关闭充值界面服务器行动有一定滞后，因此使用计时器）
	private void applyMainInfo()
	{
		// 重新请求数据
		SetTimeout.Clear(applyMainInfo);
		ProtoManager.Send<ProtoMsg.stReqInvestInfo_CS>(new ProtoMsg.stReqInvestInfo_CS());
	}

	// 基金界面的信息返回
	private void onMainInfoBack(BaseEvent e)
	{
		ProtoEvent pe = (ProtoEvent)e;
		// Replaces the stored snapshot, then updates the buyer count, the buy buttons, the list
		// for the current tab and the red points in turn.
		stAckInvestInfo = pe.GetData<ProtoMsg.stAckInvestInfo_SC>();

		// 购买人数数据
		setPeopleNum(stAckInvestInfo.buyednum);

		// 基金购买的信息
		buyStateLabel.text = stAckInvestInfo.have_buyed == false ? LanguageXml.GetLanguage("购 买") : LanguageXml.GetLanguage("已购买");
		// Exactly one of the two buy buttons is active, so a click reaches either onClickBought or
		// onClickBuyFund.
		haveBuy.gameObject.SetActive(stAckInvestInfo.have_buyed);
		notBuy.gameObject.SetActive(!stAckInvestInfo.have_buyed);

		// 初始化基金奖励列表信息
		initInfo();

		// 是否存在红点
		showRedPoint();
	}

	// 设置红点
	private void showRedPoint()
	{
		// Existing markers are removed first so they do not pile up; each tab then gets one marker
		// if any of its states is 1.
		Object.Destroy(tagButton_0.gameObject.GetComponent<RedPoint>());
		Object.Destroy(tagButton_1.gameObject.GetComponent<RedPoint>());

		for(int i = 0; i < stAckInvestInfo.invest_reward_state.Count; i++)
		{
			if(stAckInvestInfo.invest_reward_state[i] == 1)
			{
				tagButton_0.gameObject.AddComponent<RedPoint>();
				break;
			}
		}

		for(int i = 0; i < stAckInvestInfo.buyed_reward_state.Count; i++)
		{
			if(stAckInvestInfo.buyed_reward_state[i] == 1)
			{
				tagButton_1.gameObject.AddComponent<RedPoint>();
				break;
			}
		}
	}

	// 奖励领取情况
	private void onRewardBack(BaseEvent e)
	{
		ProtoEvent pe = (ProtoEvent)e;
		ProtoMsg.stAckGetInvestReward_SC backInfo = pe.GetData<ProtoMsg.stAckGetInvestReward_SC>();
		// Code 0 updates the row, codes 1 to 3 show a notice, and 4 or any other code does
		// nothing.
		switch(backInfo.err)
		{
		case 0:
		{
			refreshItem(backInfo);
			break;
		}
		case 1:
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级不足"), 1.5f);
			break;
		}
		case 2:
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("购买人数不足"), 1.5f);
			break;
		}
		case 3:
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经领取过"), 1.5f);
			break;
		}
		case 4:
		{
			break;
		}
		}
	}

	// 刷新item的状态
	private void refreshItem(ProtoMsg.stAckGetInvestReward_SC backInfo)
	{
		if(backInfo != null)
		{
			// 先刷新数据
			if(backInfo.ftype == 1)
			{
				// The change is written back into the stored reply, so a later tab switch rebuilds
				// with the new state; ftype 1 addresses the fund list, and any other value
				// addresses the welfare list.
				stAckInvestInfo.invest_reward_state[backInfo.index] = backInfo.state;
			}
			else
			{
				stAckInvestInfo.buyed_reward_state[backInfo.index] = backInfo.state;
			}

			// 再刷新已显示的UI
			if(backInfo.ftype == (int)CurrentPage + 1)
			{
				// Reached only when ftype equals the current page value plus one, which ties ftype
				// 1 to the page whose enum value is 0; the matching row gets the new state and its
				// rewards are shown.
				for(int i = 0; i < rewardInfoList.Count; i++)
				{
					if(backInfo.index == rewardInfoList[i].index)
					{
						rewardInfoList[i].state = (int)backInfo.state;

						if(backInfo.ftype == 1)
						{
							ItemAlert.Show(rewardInfoList[i].openServerFundConf.rewardList);
						}
						else
						{
							ItemAlert.Show(rewardInfoList[i].openServerWelfareConf.rewardList);
						}

						break;
					}
				}
			}

			// 对列表进行重新排序，加载index变化后的数据
			rewardInfoList.Sort(sortInfo);
			// Sorting again moves the claimed row to its new place, and the pooled rows are
			// refilled in that order.
			showRewardListGrid();

			// 刷新红点显示
			showRedPoint();
		}
	}
}
