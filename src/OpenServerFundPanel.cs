/*
 * Shows a two-tab panel for an investment fund and a group welfare list, driven by one server info
 * message. OnShow registers three message handlers and requests the info. onMainInfoBack caches
 * the reply, fills the deadline, buyer count and buy button, and then rebuilds the rows for the
 * active tab. Tab clicks change CurrentPage and rebuild the rows from the cached reply. A reward
 * reply patches that cache in place, and a purchase reply triggers a fresh request after a short
 * delay. OnHide removes the handlers and cancels any pending request.
 */
using ProtoMsg;
using System.Collections.Generic;
using UnityEngine;

public class OpenServerFundPanel : AppModule
{
    private UILabel deadline;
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
    /// Four single-digit labels, named Label_0 to Label_3, that setPeopleNum fills from left to
    /// right.
    /// </summary>
    private List<UILabel> allPeopleWelfareNumList = new List<UILabel>();
    /// <summary>
    /// Holds one highlight sprite per tab. setBtnState shows only the sprite whose index equals the
    /// integer value of CurrentPage.
    /// </summary>
    private List<UISprite> buttonStateList = new List<UISprite>();

    private OpenServerFundType currentPage;

    public OpenServerFundType CurrentPage
    {
        get {
            return currentPage;
        }
        set {
            // The setter does nothing when the value is unchanged. Otherwise it resets the scroll
            // and toggles the page roots, but it does not rebuild the rows, so callers follow it
            // with initInfo.
            if (currentPage != value)
            {
                currentPage = value;

                this.scrollView.ResetPosition();
                switch (currentPage) {
                    case OpenServerFundType.openServerFundPage:
                        showFundPage ();
                        break;
                    case OpenServerFundType.allPeopleWelfare:
                        showWelfarePage();
                        break;
                }
            }
        }
    }

    private const int MAX_LABEL_NUM = 4;
    private const int ACTIVE_NUM = 2;

    /// <summary>
    /// The last info reply. It is null until the first reply arrives, and initInfo does nothing
    /// while it is null. refreshItem writes claim results into its state lists so that later tab
    /// switches rebuild from current data.
    /// </summary>
    private ProtoMsg.stAckInvestInfo_SC stAckInvestInfo;

    /// <summary>
    /// Row data for the active tab only. It is cleared and refilled on every rebuild.
    /// </summary>
    private List<OpenServerFundGridInfo> rewardInfoList = new List<OpenServerFundGridInfo>();

    /// <summary>
    /// Pool of row objects that grows as needed and never shrinks. Rows beyond the current data are
    /// hidden rather than destroyed.
    /// </summary>
    private List<OpenServerFundGrid> openServerGridList = new List<OpenServerFundGrid>();

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(this.transform, Hide);

        deadline = this.transform.Find("deadline").GetComponent<UILabel>();

        openServerFundPage = this.transform.Find("openServerFundPage");
        allPeopleWelfare = this.transform.Find("allPeopleWelfare");

        scrollView = this.transform.Find("scrollView").GetComponent<UIScrollView>();
        fundGrid = this.transform.Find("scrollView/fundGrid").GetComponent<UIGrid>();

        // Each of the four welfare digit labels must exist, or GetComponent is called on a missing
        // child.
        for (int i = 0; i < MAX_LABEL_NUM; i++) {
            allPeopleWelfareNumList.Add (allPeopleWelfare.Find ("Label_" + i).GetComponent<UILabel> ());    
        }

        for (int i = 0; i < ACTIVE_NUM; i++) {
            buttonStateList.Add (this.transform.Find ("tag/tagButton_" + i + "/sprite_2").GetComponent<UISprite> ());   
        }
        buyFundBtn = openServerFundPage.Find ("buyFundBtn");
        buyStateLabel = buyFundBtn.transform.Find ("buyStateLabel").GetComponent<UILabel> ();

        haveBuy = buyFundBtn.Find ("haveBuy").GetComponent<UIButton>();
        notBuy = buyFundBtn.Find ("notBuy").GetComponent<UIButton>();

        willBtn = allPeopleWelfare.Find ("willBtn").GetComponent<UIButton>();

        tagButton_0 = this.transform.Find ("tag/tagButton_0").GetComponent<UIButton>();
        tagButton_1 = this.transform.Find ("tag/tagButton_1").GetComponent<UIButton>();

        UIEventListener.Get (haveBuy.gameObject).onClick = onClickBought;
        UIEventListener.Get (notBuy.gameObject).onClick = onClickBuyFund;

        UIEventListener.Get (tagButton_0.gameObject).onClick = onClickOpenServerFundPage;
        UIEventListener.Get (willBtn.gameObject).onClick = onClickOpenServerFundPage;

        UIEventListener.Get (tagButton_1.gameObject).onClick = onClickallPeopleWelfare;
        CurrentPage = OpenServerFundType.openServerFundPage;

        // If the CurrentPage assignment above matched the existing value, the setter skipped
        // setBtnState, so it is called here directly.
        setBtnState ();
    }

    protected override void OnShow ()
    {
        // Handlers are registered before the request is sent, so the reply reaches onMainInfoBack.
        ProtoManager.AddMsgListener<stAckTaoCanCardInfo_SC>(onBuyOpenServerFundBack);

        ProtoManager.AddMsgListener<stAckGetInvestReward_SC>(onRewardBack);

        ProtoManager.AddMsgListener<stAckInvestInfo_SC>(onMainInfoBack);

        ProtoManager.Send<stReqInvestInfo_CS>(new stReqInvestInfo_CS());
    }

    protected override void OnHide ()
    {
        // Cancels a delayed refetch scheduled by onBuyOpenServerFundBack, so no request goes out
        // after the panel is hidden.
        SetTimeout.Clear (this.applyMainInfo);

        ProtoManager.RemoveMsgListener<stAckTaoCanCardInfo_SC>(onBuyOpenServerFundBack);

        ProtoManager.RemoveMsgListener<stAckGetInvestReward_SC>(onRewardBack);

        ProtoManager.RemoveMsgListener<stAckInvestInfo_SC>(onMainInfoBack);
    }

    private void onClickBought(GameObject obj) {
        PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("已经购买开服基金"), 1.5f);
    }

    private void onClickBuyFund(GameObject obj) {
        // The VIP level is checked before diamonds, so a player lacking both sees only the VIP
        // prompt. Both prompts offer PayManager.Pay as their confirm action.
        if (Global.ActorInfo.VipLevel < OpenServerFundXml.vipLimit) {
            Alert.Show ( LanguageXml.GetLanguage ("当前V等级不足") + OpenServerFundXml.vipLimit + LanguageXml.GetLanguage ("级，无法购买！"), PayManager.Pay,null,string.Empty, LanguageXml.GetLanguage ("充 值"),LanguageXml.GetLanguage ("取 消"));
        } else if (Global.ActorInfo.Diamand < OpenServerFundXml.costDiamond) {
            Alert.Show ( LanguageXml.GetLanguage ("当前元宝不足，无法购买！"), PayManager.Pay,null,string.Empty, LanguageXml.GetLanguage ("充 值"),LanguageXml.GetLanguage ("取 消"));
        } else {
            // Only the confirmed dialog sends the buy request. Its reply arrives in
            // onBuyOpenServerFundBack, which refetches the info.
            Alert.Show ( LanguageXml.GetLanguage ("是否花费") + OpenServerFundXml.costDiamond + LanguageXml.GetLanguage ("元宝，购买开服基金？"), 
                () => { 
                    ProtoManager.Send<stReqBuyInvest_CS>(new stReqBuyInvest_CS());
                }, null, string.Empty, string.Empty, string.Empty, false);
        }
    }

    private void onClickOpenServerFundPage(GameObject obj) {
        CurrentPage = OpenServerFundType.openServerFundPage;

        // Rebuilds the rows for the newly selected tab from the cached reply.
        this.initInfo ();
    }

    private void onClickallPeopleWelfare(GameObject obj) {
        CurrentPage = OpenServerFundType.allPeopleWelfare;

        this.initInfo ();
    }

    private void showFundPage() {
        openServerFundPage.gameObject.SetActive (true);
        allPeopleWelfare.gameObject.SetActive (false);
        this.setBtnState ();
    }

    private void showWelfarePage() {
        openServerFundPage.gameObject.SetActive (false);
        allPeopleWelfare.gameObject.SetActive (true);
        this.setBtnState ();
    }

    private void setBtnState() {
        for (int i = 0; i < buttonStateList.Count; i++) {
            // For example, if CurrentPage has integer value 1, sprite 0 is hidden and sprite 1 is
            // shown.
            buttonStateList [i].gameObject.SetActive (i == (int)CurrentPage); 
        }
    }

    private void initInfo() {
        if (stAckInvestInfo != null) {
            switch (currentPage) {
            case OpenServerFundType.openServerFundPage:
                this.initFundInfo ();
                break;
            case OpenServerFundType.allPeopleWelfare:
                this.initWelfareInfo ();
                break;
            }
            // When the rebuilt list is empty, the grid is not redrawn and keeps its previous rows.
            if (rewardInfoList.Count > 0) {
                rewardInfoList.Sort(sortInfo);
                this.showRewardListGrid ();
            }
        }
    }

    private void initFundInfo() {
        this.rewardInfoList.Clear ();
        OpenServerFundGridInfo info;
        // Position i serves both as the row index and as the config key, so each server state
        // entry needs a config entry under the same number.
        for (int i = 0; i < stAckInvestInfo.invest_reward_state.Count;i++) {
            info = new OpenServerFundGridInfo ();
            info.type = OpenServerFundType.openServerFundPage;
            info.index = i;
            info.state = (int)stAckInvestInfo.invest_reward_state [i];
            info.openServerFundConf = OpenServerFundXml.openServerFundConfDict[i];
            this.rewardInfoList.Add (info);
        }
    }

    private void initWelfareInfo() {
        this.rewardInfoList.Clear ();
        OpenServerFundGridInfo info;
        for (int i = 0; i < stAckInvestInfo.buyed_reward_state.Count;i++) {
            info = new OpenServerFundGridInfo ();
            info.type = OpenServerFundType.allPeopleWelfare;
            info.index = i;
            info.state = (int)stAckInvestInfo.buyed_reward_state [i];
            info.openServerWelfareConf = OpenServerFundXml.openServerWelfareConfDict[i];
            this.rewardInfoList.Add (info);
        }
    }

    /// <summary>
    /// Rows with state 1 come first and ties are broken by ascending index. For example, states
    /// 2,1,0,1 at indices 0 to 3 sort to the order 1,3,0,2.
    /// </summary>
    private int sortInfo(OpenServerFundGridInfo info1,OpenServerFundGridInfo info2) {
        if (info1.state == 1 && info2.state != 1) {
            return -1;
        } else if (info1.state != 1 && info2.state == 1) {
            return 1;
        } else {
            if (info1.index > info2.index) {
                return 1;
            } else if (info1.index < info2.index) {
                return -1;
            } else {
                return 0;
            }
        }
    }

    private void showRewardListGrid() {
        // Existing pooled rows are rebound and shown, and a new row is created only when the pool
        // is shorter than the data.
        for (int i = 0; i < rewardInfoList.Count; i++) {
            if (openServerGridList.Count > i) {
                openServerGridList [i].Info = rewardInfoList [i];
                openServerGridList [i].gameObject.SetActive (true);
            } else {
                OpenServerFundGrid grid = OpenServerFundGrid.GetOpenServerFundGrid();
                grid.Info = rewardInfoList [i];
                this.fundGrid.AddChild (grid.transform);
                // The position is zeroed and then overwritten by the Reposition call below.
                grid.transform.localPosition = Vector3.zero;
                openServerGridList.Add (grid);
            }
        }

        if (openServerGridList.Count > rewardInfoList.Count) {
            for (int i = rewardInfoList.Count; i < openServerGridList.Count; i++) {
                openServerGridList [i].gameObject.SetActive (false);
            }
        }

        // Lays out only the active children, so hidden surplus rows take no space.
        this.fundGrid.Reposition ();
    }

    /// <summary>
    /// The count is clamped to 9999 and left-padded to four characters, one per label. For example,
    /// 57 becomes "0057", so the labels read 0,0,5,7. A value of 12345 shows 9,9,9,9.
    /// </summary>
    private void setPeopleNum(uint num) {
        if (num > 9999) {
            num = 9999;
        }
        string str = num.ToString ();
        while (str.Length < 4) {
            str = "0" + str;
        }
        char[] charArr = str.ToCharArray ();
        for (int i = 0; i < allPeopleWelfareNumList.Count; i++) {
            allPeopleWelfareNumList [i].text = charArr [i].ToString();
        }
    }

    private void onBuyOpenServerFundBack (BaseEvent e) {
        if (Global.IsDebug) {
            Debug.Log (LanguageXml.GetLanguage ("购买返回了"));
        }
        ProtoEvent evt = (ProtoEvent)e;
        stAckTaoCanCardInfo_SC info = evt.GetData<stAckTaoCanCardInfo_SC> ();
        // Instead of reading the purchase reply, the handler schedules applyMainInfo 0.1 seconds
        // later to fetch a fresh info message.
        SetTimeout.Start (this.applyMainInfo, 0.1f, true);
    }

    private void applyMainInfo() {
        // Cancels any other pending run of itself before sending the request, so one scheduled
        // refetch produces one request.
        SetTimeout.Clear (this.applyMainInfo);
        ProtoManager.Send<stReqInvestInfo_CS>(new stReqInvestInfo_CS());
    }

    private void onMainInfoBack (BaseEvent e) {
        ProtoEvent evt = (ProtoEvent)e;
        // Replaces the cache entirely, which discards any local edits made by refreshItem.
        stAckInvestInfo = evt.GetData<stAckInvestInfo_SC> ();

        deadline.text = LanguageXml.GetLanguage ("活动截止日期：") + TimeUtil.ParseToDateString (stAckInvestInfo.endtime);

        this.setPeopleNum (stAckInvestInfo.buyednum);

        this.buyStateLabel.text = stAckInvestInfo.have_buyed ? LanguageXml.GetLanguage ("已购买") : LanguageXml.GetLanguage ("购 买");

        // Exactly one of the two buy buttons is active, and it routes clicks to onClickBought or
        // onClickBuyFund.
        this.haveBuy.gameObject.SetActive (stAckInvestInfo.have_buyed);
        this.notBuy.gameObject.SetActive (!stAckInvestInfo.have_buyed);
        this.initInfo ();
        showRedPoint ();
    }


    private void showRedPoint()
    {
        // Removes both badges first and then adds at most one per tab. A tab gets a badge when any
        // entry in its state list equals 1.
        GameObject.Destroy (this.tagButton_0.gameObject.GetComponent<RedPoint> ());
        GameObject.Destroy (this.tagButton_1.gameObject.GetComponent<RedPoint> ());
        for (int i = 0; i < stAckInvestInfo.invest_reward_state.Count; i++) {
            if (stAckInvestInfo.invest_reward_state [i] == 1) {
                this.tagButton_0.gameObject.AddComponent<RedPoint> ();
                break;
            }
        }
        for (int i = 0; i < stAckInvestInfo.buyed_reward_state.Count; i++) {
            if (stAckInvestInfo.buyed_reward_state [i] == 1) {
                this.tagButton_1.gameObject.AddComponent<RedPoint> ();
                break;
            }
        }
    }


    private void onRewardBack (BaseEvent e) {
        ProtoEvent evt = (ProtoEvent)e;
        stAckGetInvestReward_SC info = evt.GetData<stAckGetInvestReward_SC> ();

        // Only err 0 changes data. Codes 1 to 3 show a message, and 4 or any other value is
        // silently ignored.
        switch (info.err) {
        case 0:
            this.refreshItem (info);
            break;
        case 1:
            PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("等级不足"), 1.5f);
            break;
        case 2:
            PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("购买人数不足"), 1.5f);
            break;
        case 3:
            PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("已经领取过"), 1.5f);
            break;
        case 4:
            break;
        }
    }

    private void refreshItem(stAckGetInvestReward_SC backInfo) {
        if (backInfo != null) {
            // ftype 1 writes into the fund state list and any other value writes into the welfare
            // list, at the position the reply gives.
            if (backInfo.ftype == 1) {
                this.stAckInvestInfo.invest_reward_state [backInfo.index] = backInfo.state;
            } else {
                this.stAckInvestInfo.buyed_reward_state [backInfo.index] = backInfo.state;
            }
            // Visible rows are patched, and the item alert shown, only when ftype equals the
            // integer value of the current page plus one. Otherwise only the cached lists change.
            if (backInfo.ftype == (uint)this.currentPage + 1) {
                for (int i = 0; i < rewardInfoList.Count; i++) {
                    if (backInfo.index == rewardInfoList[i].index) {
                        this.rewardInfoList[i].state = (int)backInfo.state;
                        if (backInfo.ftype == 1) {
                            ItemAlert.Show (this.rewardInfoList [i].openServerFundConf.rewardList);
                        } else {
                            ItemAlert.Show (this.rewardInfoList [i].openServerWelfareConf.rewardList);
                        }
                        break;
                    }
                }
            }
            // Re-sorts and redraws the current rows even when the reply was for the other tab, and
            // refreshes both badges.
            rewardInfoList.Sort (sortInfo);
            this.showRewardListGrid ();
            showRedPoint ();
        }
    }
}
