/*
 * Runs the single-draw and ten-draw buttons of the recruit panel for the coin or diamond lottery,
 * whichever LotteryManager has selected. OnUpdateInfo reads prices from ChouJiangXml and the
 * free-draw timeout from the panel model. It then either marks the single draw as free or starts a
 * one-second countdown in UpdateTime, which calls OnUpdateInfo again when it runs out.
 * OnRecruitType checks level and token counts before asking LotteryManager for a draw, and the
 * isClick flag with FlushCd lets through at most one click per second. OnHide stops both timers
 * before the base class hides the panel.
 */
using System;
using UnityEngine;


public class SingleRecruitPanel : CommonRecruitPanel
{
    private UILabel oneCostTxt;
    private UILabel timeTxt;    //有效时间
    private UILabel freeTipTxt;//免费时间
    private UILabel oneBtnTxt;
    private UILabel tenCostTxt;
    private UILabel tenTipTxt;
    private UILabel oneItemCostTxt;
    private UILabel tenItemCostTxt;

    private GameObject coinIcon1;
    private GameObject coinIcon2;
    private GameObject diamondIcon1;
    private GameObject diamondIcon2;
    private GameObject freeGetTxt;

    private GameObject oneBtnGo;

    /// <summary>
    /// Set from the model's timeout, then replaced by the remaining seconds when a countdown
    /// starts; UpdateTime counts it down.
    /// </summary>
    private uint time;

    bool isClick;

    GuideInfo guideInfo;
    protected override void OnAwake()
    {
        isTryGC = false;
        isClick = false;
        oneCostTxt = transform.Find("bottomContainer/oneCostTxt").gameObject.GetComponent<UILabel>();
        timeTxt = transform.Find("bottomContainer/timeTxt").gameObject.GetComponent<UILabel>();
        freeTipTxt = transform.Find("bottomContainer/freeTipTxt").gameObject.GetComponent<UILabel>();
        tenCostTxt = transform.Find("bottomContainer/tenCostTxt").gameObject.GetComponent<UILabel>();
        oneBtnTxt = transform.Find("bottomContainer/oneBtn/oneBtnTxt").gameObject.GetComponent<UILabel>();
        tenTipTxt = transform.Find("bottomContainer/tenTipTxt").gameObject.GetComponent<UILabel>();
        oneItemCostTxt = transform.Find("bottomContainer/oneItemCostTxt").gameObject.GetComponent<UILabel>();
        tenItemCostTxt = transform.Find("bottomContainer/tenItemCostTxt").gameObject.GetComponent<UILabel>();
        coinIcon1 = transform.Find("bottomContainer/coinIcon1").gameObject;
        coinIcon2 = transform.Find("bottomContainer/coinIcon2").gameObject;
        diamondIcon1 = transform.Find("bottomContainer/diamondIcon1").gameObject;
        diamondIcon2 = transform.Find("bottomContainer/diamondIcon2").gameObject;
        freeGetTxt = transform.Find("bottomContainer/freeGetTxt").gameObject;
        freeGetTxt.SetActive(false);
        SetCostIconActive(false, false);
        oneBtnGo = transform.Find("bottomContainer/oneBtn").gameObject;
        // The button names carry the draw count, and OnRecruitType parses them back with
        // Convert.ToUInt16, so they must stay numeric.
        oneBtnGo.name = 1.ToString();
        UIEventListener.Get(oneBtnGo).onClick = OnRecruitType;
        guideInfo = GuideUtils.AddGuideInfo(oneBtnGo, 58002);//设置新手引导


        UIButton tenBtn = transform.Find("bottomContainer/tenBtn").gameObject.GetComponent<UIButton>();
        tenBtn.name = 10.ToString();
        UIEventListener.Get(tenBtn.gameObject).onClick = OnRecruitType;
        freeTipTxt.text = LanguageXml.GetLanguage("后免费");
        freeGetTxt.GetComponent<UILabel>().text = LanguageXml.GetLanguage("本次招募免费");
        transform.Find("bottomContainer/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("或");
        transform.Find("bottomContainer/Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("或");
        transform.Find("bottomContainer/Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("招募时优先使用令牌");

        base.OnAwake();
    }


    protected override void OnHide()
    {
        SetTimeout.Clear(FlushCd);
        SetInterval.Clear(UpdateTime);
        base.OnHide();
    }

    protected override void ClosePanel()
    {
        base.ClosePanel();
        LotteryManager.DispathcEvent(new BaseEvent("BACK_TO_SELECT_TYPE"));
        ModuleManager.Show(ModuleEnum.UI_RECRUIT_PANEL, null);
    }

    protected override void OnUpdateInfo(BaseEvent be)
    {
        uint count = 0;
        int cdTime = 0;//本次cd走完的时间
        string tenTipStr = string.Empty;
        if (SingletonInstance<LotteryManager>.Instance.selectType == LotteryTypeConst.COIN)
        {
            oneCostTxt.text = SingletonInstance<ChouJiangXml>.Instance.OneGold.ToString();
            tenCostTxt.text = SingletonInstance<ChouJiangXml>.Instance.TenGold.ToString();
            count = SingletonInstance<LotteryManager>.Instance.PanelModel.gold_count;
            time = SingletonInstance<LotteryManager>.Instance.PanelModel.gold_time_out;
            SetCostIconActive( true, false);
            // Remaining cooldown is the timeout minus the current time, each cast to int so a
            // passed timeout goes negative instead of wrapping. Timeout 1000 and time 940 give 60
            // seconds, while timeout 900 gives -40 and a free draw.
            cdTime = (int)SingletonInstance<LotteryManager>.Instance.PanelModel.gold_time_out - (int)TimeManager.Time;
            tenTipStr = LanguageXml.GetLanguage("招募十次必得侠客碎片");
            // The ten-draw token count shown is 10 for coin and 9 for diamond, matching the token
            // thresholds OnRecruitType uses for each type.
            tenItemCostTxt.text = "x" + 10;

        }
        else if (SingletonInstance<LotteryManager>.Instance.selectType == LotteryTypeConst.DAIMOND)
        {
            oneCostTxt.text = SingletonInstance<ChouJiangXml>.Instance.OneYb.ToString();
            tenCostTxt.text = SingletonInstance<ChouJiangXml>.Instance.TenYb.ToString();
            count = SingletonInstance<LotteryManager>.Instance.PanelModel.yb_count;
            time = SingletonInstance<LotteryManager>.Instance.PanelModel.yb_time_out;
            SetCostIconActive(false, true);
            cdTime = (int)SingletonInstance<LotteryManager>.Instance.PanelModel.yb_time_out - (int)TimeManager.Time;
            tenTipStr = LanguageXml.GetLanguage("招募十次必得金色侠客");
            tenItemCostTxt.text = "x" + 9;

        }

        tenTipTxt.text = tenTipStr;
        // Zero or less means the single draw is free: the cost labels read 0, the countdown is
        // hidden and the button gets a red point.
        if (cdTime <= 0)
        {
            SetFreeActive(false);
            oneCostTxt.text = "0";
            oneBtnTxt.text = LanguageXml.GetLanguage("免费");
            freeGetTxt.SetActive(true);
            oneItemCostTxt.text = "0";
        }
        else
        {
            time = (uint)cdTime;
            SetFreeActive(true);
            oneBtnTxt.text = LanguageXml.GetLanguage("招募一次");
            freeGetTxt.SetActive(false);
            // Runs once straight away so the label is filled before the first interval tick; since
            // it decrements before formatting, a cdTime of 60 shows 59 at once.
            UpdateTime();
            SetInterval.Start(UpdateTime, 1);
            oneItemCostTxt.text = "x1";
        }
    }

    protected override void OnResultInfo(BaseEvent be)
    {
        base.OnResultInfo(be);
        // A result hides every module and hands over to the reward sequence through the
        // PLAY_REWARD_PATH event.
        ModuleManager.HideAll();
        LotteryManager.DispathcEvent(new BaseEvent("PLAY_REWARD_PATH"));
    }

    private void UpdateTime()
    {
        // On reaching zero the interval stops and OnUpdateInfo re-reads the timeout. That switches
        // the panel to the free state once the current time has passed it, or starts a new
        // countdown otherwise.
        if (time == 0)
        {
            SetInterval.Clear(UpdateTime);
            OnUpdateInfo(null);
            return;
        }
        time--;
        timeTxt.text = StringUtil.WatchFormat(time, true);
    }

    private void SetFreeActive(bool value)
    {
        timeTxt.gameObject.SetActive(value);
        freeTipTxt.gameObject.SetActive(value);
        // A countdown removes the red point from the single-draw button; a free draw adds one.
        if (value)
        {
            if (oneBtnGo.GetComponent<RedPoint>() != null)
            {
                Destroy(oneBtnGo.GetComponent<RedPoint>());
            }
        }
        else
        {
            oneBtnGo.AddComponent<RedPoint>();
        }
    }

    private void SetCostIconActive(bool value1, bool value2)
    {
        // The null check on coinIcon1 alone guards all four icons; the first flag drives both coin
        // icons and the second both diamond icons.
        if (coinIcon1 != null)
        {
            coinIcon1.SetActive(value1);
            coinIcon2.SetActive(value1);
            diamondIcon1.SetActive(value2);
            diamondIcon2.SetActive(value2);
        }
    }

    private void OnRecruitType(GameObject go)
    {
        if (isClick)
        {
            return;
        }
        // FlushCd is scheduled before any check, so even a click that returns early below keeps
        // the buttons locked for one second.
        isClick = true;
        SetTimeout.Start(FlushCd, 1f);

        //新手引导
        GuideUtils.UpdateGuideInfo(go);
        // Gives 1 for the single button and 10 for the ten button, from the names set in OnAwake.
        UInt16 countType = Convert.ToUInt16(go.name);
        if (SingletonInstance<LotteryManager>.Instance.selectType == LotteryTypeConst.COIN)
        {
            int itemCount = ItemManager.GetItemCnt(SingletonInstance<ChouJiangXml>.Instance.YinlingId);
            if (countType == 10)
            {
                // Ten draws need level 10 or higher, regardless of tokens.
                if (Global.ActorInfo.Level < 10)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
                    return;
                }
                // With some but fewer than 10 YinlingId tokens, the missing draws are paid in coin
                // after a confirmation: 3 tokens and OneGold 1000 need 7 × 1000 = 7000. The coin
                // balance is checked only when the player confirms.
                if ((itemCount > 0) && (itemCount < countType))
                {
                    int needGold = (countType - itemCount) * SingletonInstance<ChouJiangXml>.Instance.OneGold;
                    Alert.Show(LanguageXml.GetLanguage("当前背包中有") + itemCount + LanguageXml.GetLanguage("张银令卡，还需") + needGold
                               + LanguageXml.GetLanguage("铜币，是否确定？"),
                               () =>
                               {
                                   if (needGold <= Global.ActorInfo.Gold)
                                   {
                                       SingletonInstance<LotteryManager>.Instance.RequestLottery(true, countType);
                                   }
                                   else
                                   {
                                       // Without enough coin, the alert offering the UI_YAOYIYAO
                                       // module appears only when AppOpenManager contains 21;
                                       // otherwise a short popup is shown.
                                       if (AppOpenManager.Contains(21))
                                       {
                                           Alert.Show(LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？"),
                                                       () =>
                                                       {
                                                           ModuleManager.Show(ModuleEnum.UI_YAOYIYAO, null, false);
                                                       }, null);
                                       }
                                       else
                                       {
                                           PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"), 1.5f);
                                       }
                                   }
                               }, null);
                    return;
                }
                // Enough tokens use the overload with true; no tokens fall through to the plain
                // currency request.
                if (itemCount >= countType)
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(true, countType);
                }
                else
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(countType);
                }

            }
            else
            {
                // Level 10 is required only for a paid single draw; while the button shows the
                // free label, a lower-level player may still draw.
                if (oneBtnTxt.text != LanguageXml.GetLanguage("免费") && Global.ActorInfo.Level < 10)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
                    return;
                }
                // A single draw uses the true overload when at least one token is held.
                if (itemCount >= countType)
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(true, countType);
                }
                else
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(countType);
                }
            }
        }
        else if (SingletonInstance<LotteryManager>.Instance.selectType == LotteryTypeConst.DAIMOND)
        {
            int itemCount = ItemManager.GetItemCnt(SingletonInstance<ChouJiangXml>.Instance.JinlingId);
            if (countType == 10)
            {
                if (Global.ActorInfo.Level < 10)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
                    return;
                }
                // The diamond ten-draw counts 9 tokens as enough, so 4 tokens with OneYb 200 make
                // the confirmation ask for (9 - 4) × 200 = 1000, checked against Diamand on
                // confirm.
                if ((itemCount > 0) && (itemCount < 9))
                {
                    int needGold = (9 - itemCount) * SingletonInstance<ChouJiangXml>.Instance.OneYb;
                    Alert.Show(LanguageXml.GetLanguage("当前背包中有") + itemCount + LanguageXml.GetLanguage("张金令卡，还需") + needGold
                               + LanguageXml.GetLanguage("元宝，是否确定？"),
                               () =>
                               {
                                   if (needGold <= Global.ActorInfo.Diamand)
                                   {
                                       SingletonInstance<LotteryManager>.Instance.RequestLottery(true, countType);
                                   }
                                   else
                                   {
                                       // Too few diamonds brings up a further alert that offers
                                       // PayManager.Pay.
                                       Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
                                   }
                               }, null);
                    return;
                }
                // 9 or more tokens use the true overload; none go straight to the plain request.
                if (itemCount >= 9)
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(true, countType);
                }
                else
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(countType);
                }
            }
            else
            {
                if (oneBtnTxt.text != LanguageXml.GetLanguage("免费") && Global.ActorInfo.Level < 10)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
                    return;
                }
                if (itemCount >= countType)
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(true, countType);
                }
                else
                {
                    SingletonInstance<LotteryManager>.Instance.RequestLottery(countType);
                }
            }
        }

    }

    private void FlushCd()
    {
        // Unlocks the buttons one second after a click.
        isClick = false;
    }
}
