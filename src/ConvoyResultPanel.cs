/*
 * End-of-escort reward panel. The ResultType in the module data chooses the title: type 0 is an
 * escort, any other value is a robbery. The result code picks the reward: 0 takes the success
 * reward by team type, other values take the failure reward, and 2 halves it. Ten seconds after
 * showing, or on close, it leaves through BackToCity. OnHide resets TeamType, cancels the timer
 * and queues the wrest panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConvoyResultPanel : AppModule
{
    UILabel titleTxt;
    UILabel gangContrubuteTxt;
    UILabel myGoldTxt;
    UILabel gangGoldTxt;
    protected override void OnAwake()
    {
        titleTxt = this.transform.Find("titleTxt").gameObject.GetComponent<UILabel>();
        gangContrubuteTxt = this.transform.Find("gangContrubuteTxt").gameObject.GetComponent<UILabel>();
        myGoldTxt = this.transform.Find("myGoldTxt").gameObject.GetComponent<UILabel>();
        gangGoldTxt = this.transform.Find("gangGoldTxt").gameObject.GetComponent<UILabel>();
        this.transform.Find("mask").gameObject.GetComponent<UISprite>().alpha = 0.6f;
		transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派贡献：");
		transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("铜币：");
		transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("个人奖励");
		transform.Find("UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派奖励");
		transform.Find("UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派资金：");
		transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击屏幕任意位置可关闭界面");

        base.OnAwake();
    }

    protected override void OnShow()
    {
        ResultType type = this.data as ResultType;
        titleTxt.text = type.type != 0 ? LanguageXml.GetLanguage("劫镖奖励") : LanguageXml.GetLanguage("押镖奖励");
        
        ConvoyRewardModel rewardModel;
        if (type.result == 0)
        {
            if (GangConvoyManager.Instance.TeamType == 0)
            {
                rewardModel = SingletonInstance<GangConvoyXml>.Instance.PersonalSucReward(GangConvoyManager.Instance.GangLevel);
            }
            else
            {
                rewardModel = SingletonInstance<GangConvoyXml>.Instance.TeamSucRewardReward(GangConvoyManager.Instance.GangLevel);
            }
        }
        else
        {
            // The robbed-and-halved notice appears only for escorts (type 0), but the halving
            // itself below depends only on result being 2.
            if (type.type == 0)
            {
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你的镖车被打劫，获得的奖励减半！"), 2f);
            }
            ConvoyRewardModel rawRewardModel = SingletonInstance<GangConvoyXml>.Instance.FailRewardReward(GangConvoyManager.Instance.GangLevel);
            if (type.result == 2 && rawRewardModel != null)
            {
                rewardModel = new ConvoyRewardModel();
                // Halving truncates toward zero: contribution 30 becomes 15, and an item count of
                // 7 becomes (int)3.5 = 3.
                rewardModel.contribution = (uint)(rawRewardModel.contribution * 0.5f);
                rewardModel.gangCoin = (uint)(rawRewardModel.gangCoin * 0.5f);
                rewardModel.itemList = new List<ItemInfo>();
                // Only Count is filled in, since this item is used just for the copper amount
                // shown below.
                ItemInfo itemInfo=new ItemInfo();
                itemInfo.Count = (int)(rawRewardModel.itemList[0].Count * 0.5f);
                rewardModel.itemList.Add(itemInfo);
            }
            else
            {
                rewardModel = rawRewardModel;
            }
        }

        // With no reward row, the panel warns and returns before base.OnShow and the ten-second
        // timer are reached.
        if (rewardModel == null)
        {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，即将退出！"), 1.5f);
            return;
        }

        gangContrubuteTxt.text = rewardModel.contribution.ToString();
        gangGoldTxt.text = rewardModel.gangCoin.ToString();
        myGoldTxt.text = rewardModel.itemList[0].Count.ToString();
        SetTimeout.Start(BackToCity, 10f);
        base.OnShow();
    }
    protected override void OnHide()
    {
        GangConvoyManager.Instance.TeamType = 0;
        SetTimeout.Clear(BackToCity);
		ModuleManager.AddDelayPanel(ModuleEnum.UI_CONVOY_WREST_PANEL);
        base.OnHide();
    }

    protected override void OnClose()
    {
        BackToCity();
    }

    /// <summary>
    /// Hides the panel, then returns to the city when the current map's processType is 5; otherwise
    /// it quits the fight.
    /// </summary>
    private void BackToCity()
    {
        Hide();
        if (SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.processType == 5)
        {
            SceneManager.Instance.BackToCity();
        }
        else
        {
            SingletonInstance<FightManager>.Instance.Quit(true);
        }
    }
}

/// <summary>
/// Data passed to this panel: type 0 means escort and anything else robbery; result 0 means
/// success, 2 a halved failure reward.
/// </summary>
class ResultType
{
    public uint type;
    public uint result;

    public ResultType(uint type,uint result)
    {
        this.type = type;
        this.result = result;
    }
}
