/*
 * Plain controller for the recharge-ranking tab, not a component, built from a parent transform
 * and driven by Show, Hide and Destory. The constructor sends one stOpenCharge_CS request whose
 * reply goes to OnUpdateRedPoint to set the tab's red dot. Each Show sends another request whose
 * reply goes to OnRetRechargeInfo, which refreshes the end time and claim button, builds the
 * avatar and reward rows once, and updates the red dot. The rank and claim buttons both check the
 * stored info, which comes from whichever reply arrived last. RechargeRewardState lists the three
 * claim states that the code compares against.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class RechargeRankPage
{
    private Transform transform;

    private GameObject rewardBtn;
    private GameObject btnGo;

    private Transform topLeftTf;
    private Transform bottomRightTf;

    private UILabel timeTxt;
    private UILabel stateTxt;

    private stOpenCharge_SC info;
    private Avatar avatar;

    //获奖用
    Dictionary<int, List<ItemInfo>> rewardDic;

    public RechargeRankPage(Transform tf)
    {
        // The red dot goes on tag button 1 of the parent, which lies outside this page's own
        // subtree.
        btnGo = tf.Find("tag/tagButton_" + 1).gameObject;

        transform = tf.Find("rechargeRank");

        topLeftTf = transform.Find("topLeft");
        bottomRightTf = transform.Find("bottomRight");

        timeTxt = transform.Find("timeTxt").gameObject.GetComponent<UILabel>();
        stateTxt = transform.Find("rewardBtn/stateTxt").gameObject.GetComponent<UILabel>();

        rewardBtn = transform.Find("rewardBtn").gameObject;
        
        UIEventListener.Get(transform.Find("ruleBtn").gameObject).onClick = ShowRule;
        UIEventListener.Get(transform.Find("rankBtn").gameObject).onClick = ShowRechargeRank;
        UIEventListener.Get(rewardBtn).onClick = ReqGetReward;
        // This listener removes itself on its first message, so it only catches the first reply.
        // After that, OnRetRechargeInfo calls it with null.
        ProtoManager.AddMsgListener<stOpenCharge_SC>(OnUpdateRedPoint);
        ProtoManager.Send<stOpenCharge_CS>(new stOpenCharge_CS());
        // The page starts hidden. Hide also removes OnRetRechargeInfo, which has not been added at
        // this point.
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);

        // The listener is added before the send so the reply is caught. Hide removes it again.
        ProtoManager.AddMsgListener<stOpenCharge_SC>(OnRetRechargeInfo);
        ProtoManager.Send<stOpenCharge_CS>(new stOpenCharge_CS());
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
        ProtoManager.RemoveMsgListener<stOpenCharge_SC>(OnRetRechargeInfo);
    }

    /// <summary>
    /// Destory also sets the avatar back to automatic destruction, undoing the setting from
    /// GetAvatar, and drops the red-dot listener if it is still waiting.
    /// </summary>
    public void Destory()
    {
        Hide();
        if (avatar != null)
        {
            avatar.isAutoDestroy = true;
        }
        ProtoManager.RemoveMsgListener<stOpenCharge_SC>(OnUpdateRedPoint);
    }

    void OnRetRechargeInfo(BaseEvent be)
    {
        info = (be as ProtoEvent).GetData<stOpenCharge_SC>();

        // Shows the end time as a date while server time is before end_time. Otherwise it shows a
        // localized "ended" label.
        timeTxt.text = LanguageXml.GetLanguage("活动截止时间：") + (TimeManager.Time < info.end_time ? TimeUtil.ParseToDateString(info.end_time) : LanguageXml.GetLanguage("已结束"));

        // The button reads "claimed" only in the GETTED state. It is greyed in every state except
        // GET, so NO and GETTED are both grey.
        stateTxt.text = info.state == RechargeRewardState.GETTED ? LanguageXml.GetLanguage("已领取") : LanguageXml.GetLanguage("领取奖励");

        NguiUtil.SetGrey(rewardBtn, info.state != RechargeRewardState.GET);

        CreateAvatarAndRewards();
        OnUpdateRedPoint(null);
    }

    /// <summary>
    /// Receives an event only from the constructor's request. When called with null, it reuses the
    /// info that OnRetRechargeInfo stored. Both RedPoint components are added or removed together,
    /// based on the tab's component: they are added when the state is GET and the tab has none, and
    /// removed when the state is anything else and the tab has one.
    /// </summary>
    void OnUpdateRedPoint(BaseEvent be)
    {
        if (be != null)
        {
            ProtoManager.RemoveMsgListener<stOpenCharge_SC>(OnUpdateRedPoint);
            info = (be as ProtoEvent).GetData<stOpenCharge_SC>();
        }

        RedPoint rp = btnGo.GetComponent<RedPoint>();

        if (info.state == RechargeRewardState.GET)
        {
            if (rp == null)
            {
                btnGo.AddComponent<RedPoint>();
                rewardBtn.AddComponent<RedPoint>();
            }
        }
        else
        {
            if (rp != null)
            {
                GameObject.Destroy(rp);
                GameObject.Destroy(rewardBtn.GetComponent<RedPoint>());
            }
        }
    }

    void ShowItemInfo(GameObject go)
    {
        ItemTips.Show(go.GetComponent<ItemGrid>().Info.ID);
    }

    /// <summary>
    /// Runs only while avatar is null. avatar is set later by the GetAvatar callback.
    /// </summary>
    void CreateAvatarAndRewards()
    {
        if (avatar == null)
        {
            // The model shown belongs to the first item in the "1" reward entry whose item config
            // has a nonzero HeroId. That hero's skill icons are built too, and the loop stops
            // after it.
            List<ItemInfo> list = OpenServerXML.openserverRechargeMap["1"];//固定第1名奖励 策划
            int heroId;
            foreach (ItemInfo info in list)
            {
                heroId = ConfigManager.Instance.itemConfMap[info.ID].HeroId;
                if (heroId != 0)
                {
                    HeroConf heroConf = ConfigManager.Instance.heroConfMap[heroId];
                    Avatar.GetAvatar(heroConf.actionResId, topLeftTf, bottomRightTf, GetAvatar, transform, 180, true, false, 0, heroId, true);
                    CreateHeroSkillGrids(heroId);
                    break;
                }
            }

            rewardDic = new Dictionary<int, List<ItemInfo>>();
            ItemGrid ig;
            string[] ranks;
            int count = 0, i;
            // Each config entry fills one row, so a rankTxt and an itemList child must exist for
            // every entry's position in iteration order. Items are scaled to 0.7 and spaced 138
            // units apart, so the third item sits at x 276.
            foreach (var kv in OpenServerXML.openserverRechargeMap)
            {
                transform.Find("rankTxt" + count).gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("第") + kv.Key + LanguageXml.GetLanguage("名");

                int j = 0;
                list = new List<ItemInfo>();
                foreach (ItemInfo info in kv.Value)
                {
                    list.Add(info);
                    ig = ItemGrid.GetItemGrid();
                    ig.Info = info;
                    ig.transform.parent = transform.Find("itemList" + count);
                    ig.transform.localScale *= 0.7f;
                    ig.transform.localPosition = new Vector3(138 * j, 0, 0);
                    NguiUtil.BringToTop(transform.gameObject, ig.gameObject);
                
                    UIEventListener.Get(ig.gameObject).onClick = ShowItemInfo;

                    j++;
                }
                count++;
       

                // A key is either a single rank or a range split by Split.SPLIT_1. A range is
                // expanded so that every rank from its first part to its last maps to the same
                // list, so parts 4 and 10 add ranks 4 through 10. A rank that appears twice makes
                // Add throw.
                ranks = kv.Key.Split(Split.SPLIT_1);
                if (ranks.Length == 1)
                {
                    rewardDic.Add(int.Parse(ranks[0]), list);
                }
                else
                {
                    for (i = int.Parse(ranks[0]); i <= int.Parse(ranks[ranks.Length - 1]); i++)
                    {
                        rewardDic.Add(i, list);
                    }
                }
            }
        }
    }

    void CreateHeroSkillGrids(int heroId)
    {
        HeroConf conf = ConfigManager.Instance.heroConfMap[heroId];
        List<int> skills = conf.GetSkillList(heroId, conf.baseStar);

        // Skill icons are scaled to 0.75 and spaced 120 apart starting at x -705, y -280, so the
        // third icon sits at x -465.
        int count = skills.Count;
        SkillGrid sg;
        for (int i = 0; i < count; i++)
        {
            sg = SkillGrid.GetSkillGrid();
            sg.SkillID = skills[i];
            sg.name = sg.SkillID.ToString();
            sg.transform.localScale *= 0.75f;
            sg.transform.parent = transform;
            sg.transform.localPosition = new Vector3(-705 + i * 120, -280, 0);
            NguiUtil.BringToTop(transform.gameObject, sg.gameObject);

            UIEventListener.Get(sg.gameObject).onClick = ShowSkllInfo;
        }
    }

    void ShowSkllInfo(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, new AlignData(go, AlignTypeEnum.ALIGN_TO_CENTER));
    }

    void GetAvatar(Avatar avatar)
    {
        // Keeps the avatar and turns off automatic destruction until Destory turns it back on.
        this.avatar = avatar;
        avatar.isAutoDestroy = false;
        avatar.Depth = 100;
        avatar.transform.localScale *= 1.3f;
        avatar.transform.localPosition = new Vector3(-405, 23, 0);
    }

    void ShowRule(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_RECHARGE_RANK_RULE_PANEL);
    }

    void ShowRechargeRank(GameObject go)
    {
        if (info == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_RECHARGE_RANK_PANEL, info.charge);
        }
    }

    /// <summary>
    /// Checks run in order: missing info, then rank above 10, then state. In the GET state the
    /// claim is sent and the reward list for the player's rank is shown at once, without waiting
    /// for any reply. The NO state does nothing.
    /// </summary>
    void ReqGetReward(GameObject go)
    {
        if (info == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
        }
        else if (info.rank > 10)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未上榜，不可领取！"), 1.5f);
        }
        else if (info.state == RechargeRewardState.GET)
        {
            SoundManager.Instance.Play(307002);
            ProtoManager.Send<stOpenChargeGetRew_CS>(new stOpenChargeGetRew_CS ());
            ItemAlert.Show(rewardDic[info.rank]);
        }
        else if (info.state == RechargeRewardState.GETTED)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励已领取，不可重复领取！"), 1.5f);
        }
    }
}

/// <summary>
/// 领取奖励状态
/// </summary>
class RechargeRewardState
{
    /// <summary>
    /// NO is 0, GET (claimable) is 1, and GETTED (claimed) is 2. These values are compared directly
    /// with the state field of stOpenCharge_SC.
    /// </summary>
    public const uint NO = 0;
    public const uint GET = 1;
    public const uint GETTED = 2;
}
