/*
 * Runs the daily first-recharge reward panel. OnShow subscribes to the info and reward replies and
 * requests the current state. OnRetFirstRechargeInfo then picks which button to show, fills up to
 * MAX_NUM item slots from the DayFirstRechargeXml model for info.id, and for a hero item fills the
 * skill slots and loads that hero's avatar. The buttons either start a payment or send the claim
 * request. A successful claim reply shows the items of the last received model.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward states reported in info.state: nothing to claim, claimable, and already claimed.
/// </summary>
internal class FirstRechargeRwdType
{
    public const uint NO = 0;
    public const uint CAN_GET = 1;
    public const uint GETTED = 2;
}

//首充界面
public class FirstRechargePanel :AppModule
{
    /// <summary>
    /// Fixed number of item and skill slots created once in OnAwake. Reward lists longer than this
    /// are not shown.
    /// </summary>
    const int MAX_NUM = 5;

    private GameObject rechargeBtn;
    private GameObject getRewardBtn;
    private GameObject rewardGo;
    private UILabel tipTxt;

    private List<ItemGrid> itemGridList;
    private List<SkillGrid> skillGridList;
    private List<ItemInfo> itemList;
    private ProtoMsg.stRetDayRechargeInfo_SC info;
    private uint heroStar;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        rechargeBtn = transform.Find("reward/rechargeBtn").gameObject;
        getRewardBtn = transform.Find("reward/getRewardBtn").gameObject;
        rewardGo = transform.Find("reward").gameObject;
        tipTxt = transform.Find("tipTxt").gameObject.GetComponent<UILabel>();
        tipTxt.gameObject.SetActive(false);
        // Both buttons stay hidden until the first info reply arrives, so OnRecharge and
        // OnGetReward never run while info is still null.
        SetBtnActive(false, false);

        UIGrid skillGrid = transform.Find("reward/skillGrid").gameObject.GetComponent<UIGrid>();
        UIGrid itemGrid = transform.Find("itemGrid").gameObject.GetComponent<UIGrid>();
        itemGridList = new List<ItemGrid>();
        skillGridList = new List<SkillGrid>();
        // Each pass creates one item slot and one skill slot, giving five of each. Both lists are
        // indexed by position later.
        for (int i = 0; i < MAX_NUM; i++)
        {
            var grid = ItemGrid.GetItemGrid();
            grid.transform.localScale *= 0.82f;
            itemGrid.AddChild(grid.transform);
            UIEventListener.Get(grid.gameObject).onClick = ShowItemInfo;
            NguiUtil.BringToTop(gameObject, grid.gameObject);
            itemGridList.Add(grid);

            var skill = SkillGrid.GetSkillGrid();
            skill.transform.localScale *= 0.90f;
            skillGrid.AddChild(skill.transform);
            UIEventListener.Get(skill.gameObject).onClick = OnClickSkillGrid;
            NguiUtil.BringToTop(gameObject, skill.gameObject);
            skillGridList.Add(skill);
        }

        UIEventListener.Get(rechargeBtn).onClick = OnRecharge;
        UIEventListener.Get(getRewardBtn).onClick = OnGetReward;

        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("天天首充");
  
        base.OnAwake();
    }

    protected override void OnShow()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRetDayRechargeInfo_SC>(OnRetFirstRechargeInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stRetGetDayRechargeRwd_SC>(OnRetFirstRechargeReward);
        ProtoManager.Send(new ProtoMsg.stReqDayRechargeInfo_CS());

        base.OnShow();
    }
    protected override void OnHide()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetDayRechargeInfo_SC>(OnRetFirstRechargeInfo);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetGetDayRechargeRwd_SC>(OnRetFirstRechargeReward);

        base.OnHide();
    }

    private void OnRetFirstRechargeInfo(BaseEvent be)
    {
        var baseEvent = be as ProtoEvent;
        info = baseEvent.GetData<ProtoMsg.stRetDayRechargeInfo_SC>();
        // Closes the panel only when the reward is claimed and no days remain (left == 0); a
        // claimed reward with days left keeps the panel open.
        if (info.left == 0 && info.state == FirstRechargeRwdType.GETTED)
        {
            //领了
            Hide();
            return;
        }
        // The claim button shows only in CAN_GET, and the recharge button in every other state, so
        // exactly one of them is visible.
        SetBtnActive(info.state != FirstRechargeRwdType.CAN_GET, info.state == FirstRechargeRwdType.CAN_GET);
        if (info.id > 1 && info.left > 0)
        {
            tipTxt.gameObject.SetActive(true);
            tipTxt.text = LanguageXml.GetLanguage("再首充") + info.left + LanguageXml.GetLanguage("天即可集齐碎片获得3星花无缺！");
        }

        // Slots beyond the model's item count are hidden. Example: three items fill slots 0 to 2
        // and hide slots 3 and 4.
        var model = SingletonInstance<DayFirstRechargeXml>.Instance.GetDayFirstRechargeModel(info.id);
        itemList = model.itemList;
        var count = itemList.Count;
        for (int i = 0; i < MAX_NUM; i++)
        {
            var grid = itemGridList[i];
            if (i < count)
            {
                grid.gameObject.SetActive(true);
                grid.Info = itemList[i];

                int heroid = SingletonInstance<ConfigManager>.Instance.itemConfMap[grid.Info.ID].HeroId;
                // heroStar caches the star already shown, so repeated info replies with the same
                // star do not reload the skills or spawn another avatar.
                if (heroid != 0 && this.heroStar != model.star)
                {
                    this.heroStar = model.star;

                    var heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroid];
                    //显示技能
                    var skillList = heroConf.GetSkillList(heroid, (int)model.star);
                    var skillCount = skillList.Count;
                    // skillGridList has MAX_NUM entries, so the hero's skill list for this star
                    // must not be longer than that.
                    for (int j = 0; j < skillCount; j++)
                    {
                        var skillGrid = skillGridList[j];
                        skillGrid.SkillID = skillList[j];
                        skillGrid.name = skillGrid.SkillID.ToString();
                    }
                    
                    Avatar.GetAvatar(heroConf.actionResId, transform.Find("topLeft"), transform.Find("bottomRight"), GetAvatar, this.transform, 180f, true, false, 0, heroid);
                }
            }
            else
            {
                grid.gameObject.SetActive(false);
            }
        }
    }
    private void OnClickSkillGrid(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, new AlignData(go, AlignTypeEnum.ALIGN_TO_CENTER));
    }
    private void GetAvatar(Avatar avatar)
    {
        // The avatar loads asynchronously; if the panel was hidden meanwhile, the new avatar is
        // destroyed instead of being placed.
        if (IsHide)
        {
            GameObject.Destroy(avatar.gameObject);
        }
        else
        {
            avatar.Depth = 100;
            avatar.transform.localScale *= 1.5f;
            avatar.transform.localPosition = new Vector3(-485, 0, 0);
        }
    }

    #region 
    /// <summary>
    /// 领取首次奖励后
    /// </summary>
    /// <param name="be"></param>
    private void OnRetFirstRechargeReward(BaseEvent be)
    {
        var baseEvent = be as ProtoEvent;
        var ret = baseEvent.GetData<ProtoMsg.stRetGetDayRechargeRwd_SC>();
        // ret 0 counts as success. The items shown come from itemList, the model list stored by
        // the last info reply.
        if (ret.ret == 0)
        {
            ItemAlert.Show(itemList);
        }
    }
    #endregion

    private void ShowItemInfo(GameObject go)
    {
        ItemInfo itemInfo = go.GetComponent<ItemGrid>().Info;
        if(itemInfo != null)
            ItemTips.Show(itemInfo.ID);
    }

    private void SetBtnActive(bool isActive1, bool isActive2)
    {
        rechargeBtn.SetActive(isActive1);
        getRewardBtn.SetActive(isActive2);
    }

    private void OnRecharge(GameObject go)
    {
        // With info.first true the payment starts at once; otherwise the player must first confirm
        // a prompt that today's reward was already claimed.
        if (info.first)
        {
            PayManager.Pay();
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("今日奖励已领取，是否继续充值？"), ()=>
            {
                PayManager.Pay();
            }, null);
        }
    }

    private void OnGetReward(GameObject go)
    {
        // The claim is sent for the reward id from the last info reply.
        var stReqGetDayRechargeRwd_CS = new ProtoMsg.stReqGetDayRechargeRwd_CS { id = info.id };
        ProtoManager.Send(stReqGetDayRechargeRwd_CS);
    }
}
