/*
 * Shows the seven-day login event: one button per day, a reward list for the selected day, two
 * hero icons and the event end time. Show sets up SevenDaysActiveProxy, subscribes to its info,
 * reward and hero replies, and then requests the event info. The info reply decides which day
 * buttons are open, selects the current day and adds red points to days that have rewards to
 * claim. Reward and hero replies remove those red points again. Hide disposes the proxy, drops the
 * listeners and hides the reward list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SevenDaysActivePage : BasePage
{
    private const int TOTAL_DAYS = 7;
    private const int TOTAL_HERO_COUNT = 2;

    private UILabel timeTxt;
    private ButtonGroup buttonGroup;
    private SevenDaysRewardPage rewardPage;
    private Transform selectHeroTf;
    public SevenDaysActivePage(Transform parent, string type) : base(parent, type)
    {
    }

    protected override void Init()
    {
        transform.Find("heroIconContainer/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击侠客可查看详情");

        // The button panel is drawn 2 above the parent panel and the reward list 4 above it, so
        // both draw over the page.
        var depth = parent.gameObject.GetComponent<UIPanel>().depth + 2;
        var panel = transform.Find("btnPanel").gameObject.GetComponent<UIPanel>();
        panel.depth = depth;
        panel = transform.Find("rewardContainer/listPanel").gameObject.GetComponent<UIPanel>();
        panel.depth = depth + 2;

        timeTxt = transform.Find("middleTexture/timeTxt").gameObject.GetComponent<UILabel>();

        for (var i = 0; i < TOTAL_HERO_COUNT; i++)
        {
            var go = transform.Find("heroIconContainer/hero" + i).gameObject;
            // Each icon is renamed to its index, which ShowHeroInfo parses back to pick the hero
            // id from HeroIdList.
            go.name = i.ToString();
            UIEventListener.Get(go).onClick = ShowHeroInfo;
        }

        buttonGroup = new ButtonGroup();

        buttonGroup.AddBtnByGroup(transform.Find("btnPanel/btns").gameObject, TOTAL_DAYS);
        buttonGroup.OnSelect = OnSelect;
        // IsRepeatSelect is set to false.
        buttonGroup.IsRepeatSelect = false;
        buttonGroup.UpdateTitle(new List<string>
        {
            LanguageXml.GetLanguage("第一天"),
            LanguageXml.GetLanguage("第二天"),
            LanguageXml.GetLanguage("第三天"),
            LanguageXml.GetLanguage("第四天"),
            LanguageXml.GetLanguage("第五天"),
            LanguageXml.GetLanguage("第六天"),
            LanguageXml.GetLanguage("第七天")
        },false);

        // The reward list reuses the existing rewardContainer node.
        rewardPage = new SevenDaysRewardPage(transform.Find("rewardContainer"));
    }

    public override void Show()
    {
        // The proxy is set up before listeners are added and before the request, so the reply is
        // routed through it.
        SevenDaysActiveProxy.Instance.Setup();
        SevenDaysActiveProxy.Instance.AddEventListener("RET_ACTIVE_INFO", RetActiveInfo);
        SevenDaysActiveProxy.Instance.AddEventListener("RET_GET_RWD", RetGetReward);
        SevenDaysActiveProxy.Instance.AddEventListener("RET_GET_HERO", RetGetHero);
        SevenDaysActiveProxy.Instance.ReqActiveInfo();
        base.Show();
    }

    public override void Hide()
    {
        SevenDaysActiveProxy.Instance.Dispose();
        SevenDaysActiveProxy.Instance.RemoveEventListener("RET_ACTIVE_INFO", RetActiveInfo);
        SevenDaysActiveProxy.Instance.RemoveEventListener("RET_GET_RWD", RetGetReward);
        SevenDaysActiveProxy.Instance.RemoveEventListener("RET_GET_HERO", RetGetHero);
        rewardPage.Hide();
        base.Hide();
    }

    private void RetActiveInfo(BaseEvent be)
    {
        var openList = new List<bool>();

        // With day_index 3, the buttons at positions 0, 1 and 2 are open and the rest are closed.
        for (var i = 0; i < TOTAL_DAYS; i++)
        {
            openList.Add(i < SevenDaysActiveProxy.Instance.SevenDaysInfo.day_index);
        }

        buttonGroup.IsOpenList = openList;
        buttonGroup.SelectButton(SevenDaysActiveProxy.Instance.SevenDaysInfo.day_index,false);
        // Called directly as well, so the reward list updates even though SelectButton is given
        // false.
        OnSelect(SevenDaysActiveProxy.Instance.SevenDaysInfo.day_index);

        CheckAddRedPoint();

        timeTxt.text = LanguageXml.GetLanguage("[FFF799]活动截止时间：[-]") + TimeUtil.ParseToDateString(SevenDaysActiveProxy.Instance.SevenDaysInfo.time_end);
    }

    private void RetGetReward(BaseEvent be)
    {
        rewardPage.UpdateRewardState();
        CheckRemoveRedPoint();
    }

    private void RetGetHero(BaseEvent be)
    {
        RemoveRedPoint(TOTAL_DAYS);
    }

    private void CheckAddRedPoint()
    {
        foreach (var info in SevenDaysActiveProxy.Instance.SevenDaysInfo.st)
        {
            if (info.status == SevenDaysRewardState.GET)
            {
                // Days are 1-based, so day 1 maps to button 0. The null check below stops a second
                // red point being added when the info arrives again.
                var btnGo = buttonGroup.GroupList[(int)info.day - 1].gameObject;

                if(btnGo.GetComponent<RedPoint>() == null)
                {
                    var redPoint = btnGo.AddComponent<RedPoint>();
                    redPoint.LocalScale = new Vector3(0.7f, 0.7f, 0.7f);
                    redPoint.LocalPosition -= new Vector3(20, 0, 0);
                }
            }
        }

        // A hero_status of 1 marks the last day's button, which RetGetHero clears.
        if (SevenDaysActiveProxy.Instance.SevenDaysInfo.hero_status == 1 && buttonGroup.GroupList[TOTAL_DAYS - 1].gameObject.GetComponent<RedPoint>() == null)
        {
            var redPoint = buttonGroup.GroupList[TOTAL_DAYS - 1].gameObject.AddComponent<RedPoint>();
            redPoint.LocalScale = new Vector3(0.7f, 0.7f, 0.7f);
            redPoint.LocalPosition -= new Vector3(20, 0, 0);
        }        
    }

    private void CheckRemoveRedPoint()
    {                
        foreach (var info in SevenDaysActiveProxy.Instance.SevenDaysInfo.st)
        {
            // The red point stays while any entry for the rewarded day is still in the GET state.
            if(info.day == SevenDaysActiveProxy.Instance.SevenDaysRwdModel.day && info.status == SevenDaysRewardState.GET)
            {
                return;
            }
        }
        RemoveRedPoint((int)SevenDaysActiveProxy.Instance.SevenDaysRwdModel.day);
    }

    private void RemoveRedPoint(int day)
    {
        // day is 1-based. A day of 0 would index -1 and throw.
        var redPoint = buttonGroup.GroupList[day - 1].gameObject.GetComponent<RedPoint>();

        if(redPoint != null)
        {
            GameObject.Destroy(redPoint);
        }
    }

    private void ShowHeroInfo(GameObject go)
    {
        var index = int.Parse(go.name);

        // Clicking the selected icon again leaves the scales alone but still opens the panel.
        // Otherwise the old icon goes back to scale one and the new one is enlarged.
        if (selectHeroTf != go.transform)
        { 
            if (selectHeroTf != null)
            {
                selectHeroTf.localScale = Vector3.one;
            }

            selectHeroTf = go.transform;

            selectHeroTf.localScale = new Vector3(1.1f, 1.1f);
        }

        ModuleManager.Show(ModuleEnum.UI_HERO_SKILL_INFO_PANEL, SingletonInstance<SevenDaysActiveXml>.Instance.HeroIdList[index]);
    }

    private void OnSelect(int index)
    {
        // SevenDaysInfo stays null until an info reply arrives, so a selection before that shows
        // the network error popup instead.
        if(SevenDaysActiveProxy.Instance.SevenDaysInfo == null)
        {
            PopGetItem.ShowPopItem(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"));
            return;
        }
        // Days up to and including day_index show their rewards; later days only get the
        // not-yet-open popup.
        if(index <= SevenDaysActiveProxy.Instance.SevenDaysInfo.day_index)
        {
            rewardPage.Show(index);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("连续登陆天数未到，该日活动尚未开放！"), 2f);
        }

    }
}
