/*
 * Escort-mission HUD showing the remaining time, the expected rewards and the escort count, all
 * read from GangConvoyManager. While time is left, a one-second interval decrements
 * Cmd6530.ConvoyTime; at zero it stops and calls ShowResult. If no time is left when shown,
 * ShowResult runs after a timeout of 2 instead. ShowResult dispatches RET_CONVOY_COMPLETE and
 * either returns to the city or opens the result panel. OnHide clears both timers so neither fires
 * after the panel closes.
 */
using UnityEngine;

public class ConvoyInfoPanel : AppModule
{
    UILabel timeTxt;
    UILabel gangContrubuteTxt;
    UILabel myGoldTxt;
    UILabel gangGoldTxt;
    UILabel countTxt;

    protected override void OnAwake()
    {
        // These flags are turned off for this module before base.OnAwake runs.
        isStopTracking = isHideSelf = false;
        ResizeUtil.AlignToTop(this.transform.Find("leftSprite").gameObject);
		ResizeUtil.AlignToTop(this.transform.Find("rightSprite").gameObject);
        gangContrubuteTxt = this.transform.Find("rightSprite/gangContrubuteTxt").gameObject.GetComponent<UILabel>();
        myGoldTxt = this.transform.Find("rightSprite/myGoldTxt").gameObject.GetComponent<UILabel>();
        gangGoldTxt = this.transform.Find("rightSprite/gangGoldTxt").gameObject.GetComponent<UILabel>();
        countTxt = this.transform.Find("rightSprite/countTxt").gameObject.GetComponent<UILabel>();
        timeTxt = this.transform.Find("leftSprite/timeTxt").gameObject.GetComponent<UILabel>();
		transform.Find("leftSprite/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余时间：");
		transform.Find("rightSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("押镖奖励：");
		transform.Find("rightSprite/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("铜币");
		transform.Find("rightSprite/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("护送次数：");
		transform.Find("rightSprite/UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派贡献");
		transform.Find("rightSprite/UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派资金");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        // When HavaAward is 1, every field shows "0" instead of the reward table values.
        if (GangConvoyManager.Instance.HavaAward == 1)
        {
            gangContrubuteTxt.text = timeTxt.text = myGoldTxt.text = gangGoldTxt.text = countTxt.text = "0";
        }
        else
        {
            // TeamType 0 selects the personal reward row for the gang level; any other value
            // selects the team row.
            ConvoyRewardModel rewardModel = GangConvoyManager.Instance.TeamType == 0 ? SingletonInstance<GangConvoyXml>.Instance.PersonalSucReward(GangConvoyManager.Instance.GangLevel) :
            SingletonInstance<GangConvoyXml>.Instance.TeamSucRewardReward(GangConvoyManager.Instance.GangLevel);

            gangContrubuteTxt.text = rewardModel.contribution.ToString();
            // The copper reward is the count of the first entry in itemList.
            myGoldTxt.text = rewardModel.itemList[0].Count.ToString();
            gangGoldTxt.text = rewardModel.gangCoin.ToString();
            countTxt.text = GangConvoyManager.Instance.Cmd6530.ConvoyNum.ToString();

            timeTxt.text = GangConvoyManager.Instance.Cmd6530.ConvoyTime.ToString();
        }

		if (GangConvoyManager.Instance.Cmd6530.ConvoyTime > 0)
		{
			SetInterval.Start(OnUpdateTime, 1f, true);
			
		}
		else
		{
			SetTimeout.Start(DelayShowResult, 2);
		}

        ChatInToolBar chat = Toolbar.Instance.ChatInToolBar;
        chat.Show();
        // The toolbar chat is lowered by 52 units in world space on each show.
        chat.transform.position -= new Vector3(0, 52f, 0);

        base.OnShow();
    }

    protected override void OnHide()
    {
        SetInterval.Clear(OnUpdateTime);
        SetTimeout.Clear(DelayShowResult);
        base.OnHide();
    }

    private void DelayShowResult()
    {
        // Clears its own timeout before showing the result.
        SetTimeout.Clear(DelayShowResult);
        ShowResult();
    }
    private void ShowResult()
    {
        GangConvoyManager.Instance.DispatchEvent(new BaseEvent("RET_CONVOY_COMPLETE"));
        if (GangConvoyManager.Instance.HavaAward == 1)
        {
            SceneManager.Instance.BackToCity();
        }
        else
        {
            // The result panel gets type 0 (escort) and the current ConvoyResult; the value is
            // reset to 2 only after the panel receives it.
            ModuleManager.Show(ModuleEnum.UI_CONVOY_RESULT_PANEL,new ResultType(0, GangConvoyManager.Instance.ConvoyResult), true, false, true);

            GangConvoyManager.Instance.ConvoyResult = 2;
        }
       
    }
    private void OnUpdateTime()
    {
        GangConvoyManager.Instance.Cmd6530.ConvoyTime -= 1;
        timeTxt.text = GangConvoyManager.Instance.Cmd6530.ConvoyTime.ToString();
        // Equality with 0 stops the countdown on the tick that reaches zero; the interval only
        // runs when the time started above 0.
        if (GangConvoyManager.Instance.Cmd6530.ConvoyTime == 0)
        {
            SetInterval.Clear(OnUpdateTime);
            this.ShowResult();
        }
    }
}
