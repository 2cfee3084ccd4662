/*
 * Shows the rewards from a recruit draw and, when the panel's data flag is false, offers to repeat
 * the same draw. OnShow reads the draw count, currency type and rewards from the LotteryManager
 * singleton. It fills the grid with one RewardItemGrid per reward and keeps the count in
 * recuitCount. The repeat button's handler uses that count and the player's token count to pick a
 * token draw, a currency draw or a confirm dialog for a mixed cost. When LotteryManager raises its
 * result event, the panel dispatches the reward-path event and hides itself.
 */
using UnityEngine;

public class RecruitRewardPanel : AppModule
{
    UIScrollView scrollView;
    UIGrid itemGrid;
    private GameObject againGO;
    private GameObject diamondIconGo;
    private GameObject goldIconGo;
    Transform confirmBtnTf;
    UILabel againCountTxt;
    UILabel costTxt;
    UILabel itemTxt;

    /// <summary>
    /// Number of results in the last draw, set in OnShow only when the repeat group is shown;
    /// OnRecruitAgain treats 10 as the ten-draw case and any other value as the single-draw case.
    /// </summary>
    private uint recuitCount;
    #region Awake, Show Hide Close
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, OnClose);
        scrollView = transform.Find("list/listPanel").gameObject.GetComponent<UIScrollView>();
        itemGrid = transform.Find("list/listPanel/listGrid").gameObject.GetComponent<UIGrid>();
        againCountTxt = transform.Find("againGO/againBtn/label").gameObject.GetComponent<UILabel>();
        costTxt = transform.Find("againGO/costTxt").gameObject.GetComponent<UILabel>();
        itemTxt = transform.Find("againGO/itemTxt").gameObject.GetComponent<UILabel>();

        againGO = transform.Find("againGO").gameObject;
        goldIconGo = transform.Find("againGO/goldIconGo").gameObject;
        diamondIconGo = transform.Find("againGO/diamondIconGo").gameObject;

        // The repeat group and both currency icons start hidden and stay hidden unless OnShow
        // takes its repeat branch, so the confirm button alone remains in the other mode.
        againGO.SetActive(false);
        goldIconGo.SetActive(false);
        diamondIconGo.SetActive(false);

        confirmBtnTf = transform.Find("confirmBtn");
        confirmBtnTf.gameObject.SetActive(false);
        UIEventListener.Get(confirmBtnTf.gameObject).onClick = OnClosePanel;

        UIEventListener.Get(transform.Find("againGO/againBtn").gameObject).onClick = OnRecruitAgain;

        transform.Find("label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("本次招募获得");
        transform.Find("confirmBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");
        transform.Find("againGO/againBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("再来一次");

        base.OnAwake();
    }

    /// <summary>
    /// data must be a boxed bool or the cast throws. True shows only the confirm button, centred;
    /// false also builds the repeat group and subscribes to the lottery result.
    /// </summary>
    protected override void OnShow()
    {
        if ((bool)data)
        {
            confirmBtnTf.localPosition = new Vector3(5f, -318f);
        }
        else
        {
            // Only one of the two icons can be active, and neither is active for a select type
            // that matches neither constant.
            bool isCoin = (SingletonInstance<LotteryManager>.Instance.selectType == LotteryTypeConst.COIN);
            bool isDiamond = (SingletonInstance<LotteryManager>.Instance.selectType == LotteryTypeConst.DAIMOND);
            goldIconGo.SetActive(isCoin);
            diamondIconGo.SetActive(isDiamond);

            // Taken from the current result list, so a repeat always asks for the same number of
            // draws as the one just shown.
            recuitCount = (uint)SingletonInstance<LotteryManager>.Instance.ResultModel.list.Count;
            // Any count other than 1 is labelled and priced as a ten-draw.
            if (recuitCount == 1)
            {
                againCountTxt.text = LanguageXml.GetLanguage("再来一次");
                // Every type that is not COIN is priced in the diamond currency here, including
                // types that match neither constant.
                costTxt.text = !isCoin ? SingletonInstance<ChouJiangXml>.Instance.OneYb.ToString() : SingletonInstance<ChouJiangXml>.Instance.OneGold.ToString();
                itemTxt.text = "x1";
            }
            else
            {
                againCountTxt.text = LanguageXml.GetLanguage("再来十次");
                if (isDiamond)
                {
                    costTxt.text = SingletonInstance<ChouJiangXml>.Instance.TenYb.ToString();
                    // A diamond ten-draw shows 9 tokens while a gold ten-draw shows 10, matching
                    // the token counts that OnRecruitAgain compares against.
                    itemTxt.text = "x" + (10 - 1);
                }
                else
                {

                    costTxt.text = SingletonInstance<ChouJiangXml>.Instance.TenGold.ToString();
                    itemTxt.text = "x" + (10);
                }
            }

            // Moves the confirm button to the left so it sits beside the repeat group.
            confirmBtnTf.localPosition = new Vector3(-411f, -318f);
            againGO.SetActive(true);

            // Removed again in OnHide; OnResultInfo hides the panel once a repeat draw's result
            // arrives.
            LotteryManager.AddEventListener("lotteryResultInfo", OnResultInfo);
            SingletonInstance<LotteryManager>.Instance.RequestLotteryPanelInfo();
        }

        confirmBtnTf.gameObject.SetActive(true);
        // One cell is added per reward, in list order; Reposition and ResetPosition then lay out
        // the grid and scroll it back to its start.
        for (int i = 0, imax = SingletonInstance<LotteryManager>.Instance.ResultModel.list.Count; i < imax; i++)
        {
            RewardItemGrid rawardItem = RewardItemGrid.GetRewardItemGrid(SingletonInstance<LotteryManager>.Instance.ResultModel.list[i]);
            itemGrid.AddChild(rawardItem.transform);
        }

        itemGrid.Reposition();
        scrollView.ResetPosition();

        base.OnShow();
    }

    protected override void OnHide()
    {
        LotteryManager.RemoveEventListener("lotteryResultInfo", OnResultInfo);

        // While guide step 17 is cached, hiding the panel also returns to the city scene.
        if (GuideManager.Instance.cacheGuideId == 17)
        {
            SceneManager.Instance.BackToCity();
        }
        base.OnHide();
    }
    #endregion

    #region Action
    /// <summary>
    /// Runs after a repeat draw's result: it dispatches the reward-path event, then hides this
    /// panel so the new result can be shown.
    /// </summary>
    private void OnResultInfo(BaseEvent be)
    {
        LotteryManager.DispathcEvent(new BaseEvent("PLAY_REWARD_PATH"));
        Hide();
    }

    private void OnClosePanel(GameObject go)
    {
        OnClose();
    }

    /// <summary>
    /// base.OnClose runs first. HIDE_REWARD_PANEL is dispatched only outside guide step 17, which
    /// OnHide handles by returning to the city.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        if (GuideManager.Instance.cacheGuideId != 17)
        {
            LotteryManager.DispathcEvent(new BaseEvent("HIDE_REWARD_PANEL"));
        }
    }

    /// <summary>
    /// Checks are by currency type and draw count. Tokens that cover the whole draw give a token
    /// request, RequestLottery(true, n). No tokens give a currency request, RequestLottery(n). A
    /// partial token count on a ten-draw opens a confirm dialog priced in currency for the missing
    /// draws.
    /// </summary>
    private void OnRecruitAgain(GameObject go)
    {
        if (SingletonInstance<LotteryManager>.Instance.selectType == LotteryTypeConst.COIN)
        {
            long yinlingCnt = ItemManager.GetItemCnt(SingletonInstance<ChouJiangXml>.Instance.YinlingId);

            if (recuitCount == 10)
            {
                // The partial case: some coin tokens, but fewer than 10. It is the only ten-draw
                // path that checks the level.
                if (yinlingCnt > 0 && yinlingCnt < recuitCount)
                {
                    if (Global.ActorInfo.Level < 10)
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
                        return;
                    }
                    // Example: 3 tokens give 10 - 3 = 7 missing draws, so gold is 7 × OneGold.
                    var lingNum = recuitCount - yinlingCnt;
                    int gold = ((int)lingNum) * SingletonInstance<ChouJiangXml>.Instance.OneGold;
                    Alert.Show(LanguageXml.GetLanguage("当前背包中有") + yinlingCnt + LanguageXml.GetLanguage("张银令卡，还需") + gold + LanguageXml.GetLanguage("铜币，是否确定？"), () =>
                    {
                        // Gold is read when the dialog is confirmed, not when it opened. The
                        // request still passes true, so the server gets a token draw with the
                        // shortfall paid in gold.
                        long goldCount = Global.ActorInfo.Gold;
                        if (gold <= goldCount)
                        {
                            SingletonInstance<LotteryManager>.Instance.RequestLottery(true, recuitCount);
                        }
                        else
                        {
                            // If the shake-for-coins module is open, a second dialog offers to
                            // open it; otherwise a short popup reports the gold shortfall.
                            if (AppOpenManager.Contains((int)AppType.YAO_YI_YAO))
                            {
                                Alert.Show(LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？"), () =>
                                {
                                    ModuleManager.Show(ModuleEnum.UI_YAOYIYAO);
                                });
                            }
                            else
                            {
                                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"), 1.5f);
                            }

                        }
                    }, null);
                }
                else if (yinlingCnt >= recuitCount)
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(true, recuitCount);
                }
                else
                {
                    // No tokens at all: a plain currency draw, with no client-side level or
                    // balance check.
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(recuitCount);
                }
            }
            else
            {
                // The non-ten branch, which includes single draws, requires level 10 before any
                // request is sent.
                if (Global.ActorInfo.Level < 10)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
                    return;
                }
                if (yinlingCnt >= recuitCount)
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(true, recuitCount);
                }
                else
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(recuitCount);
                }
            }
        }
        else if (SingletonInstance<LotteryManager>.Instance.selectType == LotteryTypeConst.DAIMOND)
        {
            long jinlingCnt = ItemManager.GetItemCnt(SingletonInstance<ChouJiangXml>.Instance.JinlingId);
            if (recuitCount == 10)
            {
                // Diamond ten-draws need 9 gold tokens rather than 10, so the partial case is
                // between 1 and 8 tokens.
                if (jinlingCnt > 0 && jinlingCnt < (recuitCount - 1))
                {
                    if (Global.ActorInfo.Level < 10)
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
                        return;
                    }
                    // Example: 4 tokens give 10 - 1 - 4 = 5 missing draws, so the price is 5 ×
                    // OneYb diamonds.
                    var lingNum = recuitCount - 1 - jinlingCnt;
                    int daimand = ((int)lingNum) * SingletonInstance<ChouJiangXml>.Instance.OneYb;
                    Alert.Show(LanguageXml.GetLanguage("当前背包中有") + jinlingCnt + LanguageXml.GetLanguage("张金令卡，还需") + daimand + LanguageXml.GetLanguage("元宝，是否确定？"), () =>
                    {
                        long diamandCount = Global.ActorInfo.Diamand;
                        if (daimand <= diamandCount)
                        {
                            SingletonInstance<LotteryManager>.Instance.RequestLottery(true, recuitCount);
                        }
                        else
                        {
                            // Not enough diamonds opens a second dialog whose confirm action is
                            // PayManager.Pay.
                            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay, null);
                        }
                    }, null);
                }
                else if (jinlingCnt >= (recuitCount - 1))
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(true, recuitCount);
                }
                else
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(recuitCount);
                }
            }
            else
            {
                // Single diamond draws compare tokens with the full count, 1, without the
                // minus-one used for ten-draws.
                if (Global.ActorInfo.Level < 10)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
                    return;
                }
                if (jinlingCnt >= recuitCount)
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(true, recuitCount);
                }
                else
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(recuitCount);
                }
            }
        }
    }
    #endregion

}
