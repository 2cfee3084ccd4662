/*
 * Combat power rank activity page. Init labels the buttons, shows the hero granted by the top
 * tier's rewards with its skills, and arms isInit. Show re-shows that avatar, listens for command
 * 6884 and sends 6883. The first 6884 reply after Init is parsed into selfInfo; it fills each
 * tier's rank range and reward items and greys the reward button unless the player may claim.
 * Clicking the reward button checks end time, rank and bonus flag in that order, then sends 6885
 * and updates local state without waiting for a reply.
 */
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

public class FightingRankPage : BasePage
{
    private UILabel timeLabel;
    private Cmd_6884 selfInfo;

    private GameObject getBtn;

    private Avatar avatar;

    /// <summary>
    /// Set by Init and cleared by the first 6884 reply, so tier rows are filled once; later replies
    /// are ignored and selfInfo keeps its first value.
    /// </summary>
    private bool isInit;

    public FightingRankPage(Transform parent, string type) : base(parent, type) { }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Init()
    {
        transform.Find("jiangliSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("领取奖励");
        transform.Find("guizeSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则");
        transform.Find("paimingSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看排名");
        timeLabel = CommonUtil.GetComponent<UILabel>(transform, "timeLabel");

        getBtn = transform.Find("jiangliSprite").gameObject;

        // Only tier 0's items are checked, and only the first item whose config has a non-zero
        // HeroId gets an avatar and skill grids.
        OpenServerZhandouliConf conf = OpenServerXML.GetZhandouliList()[0];
        foreach(ItemInfo info in conf.itemList)
        {
            int heroId = SingletonInstance<ConfigManager>.Instance.itemConfMap[info.ID].HeroId;

            if(heroId != 0)
            {
                Avatar.GetAvatar(SingletonInstance<ConfigManager>.Instance.heroConfMap[heroId].actionResId, transform.Find("topLeft")
                    , transform.Find("bottomRight"), GetAvatar, transform, 180, true, false, 0, heroId, true);
                CreateHeroSkillGrids(heroId);

                break;
            }
        }

        isInit = true;

        UIEventListener.Get(transform.Find("guizeSprite").gameObject).onClick = OnGuizeClick;
        UIEventListener.Get(transform.Find("paimingSprite").gameObject).onClick = OnPaimingClick;
        UIEventListener.Get(getBtn).onClick = OnJiangliClick;
    }

    public override void Show()
    {
        // The avatar arrives through the GetAvatar callback, so it may still be null on the first
        // Show.
        if (avatar != null && avatar.gameObject != null)
        {
            avatar.gameObject.SetActive(true);
        }

        SocketManager.AddCmdListener(6884, OnCmd_6884);
        SocketManager.Send(6883);

        base.Show();
    }

    public override void Hide()
    {
        if (avatar != null && avatar.gameObject != null)
        {
            avatar.gameObject.SetActive(false);
        }

        SocketManager.RemoveCmdListener(6884, OnCmd_6884);
        base.Hide();
    }

    private void Destory()
    {
        if (avatar != null)
        {
            // Turns isAutoDestroy back on, undoing the setting made in GetAvatar.
            avatar.isAutoDestroy = true;
        }
    }

    void GetAvatar(Avatar avatar)
    {
        this.avatar = avatar;
        // Keeps the avatar alive across Hide, where it is only deactivated.
        avatar.isAutoDestroy = false;
        avatar.Depth = 400;
        avatar.transform.localScale *= 1.3f;
        avatar.transform.localPosition = new Vector3(-505, -53, 0);
    }

    private void CreateHeroSkillGrids(int heroId)
    {
        HeroConf heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroId];
        List<int> skillList = heroConf.GetSkillList(heroId, heroConf.baseStar);
        int length = skillList.Count;
        SkillGrid skillGrid;
        for (int i = 0; i < length; i++)
        {
            skillGrid = SkillGrid.GetSkillGrid();
            skillGrid.SkillID = skillList[i];
            skillGrid.name = skillGrid.SkillID.ToString();
            skillGrid.transform.localScale *= 0.75f;            
            skillGrid.transform.parent = transform;
            // Skills sit in a row 120 apart at scale 0.75; the third skill (i = 2) lands at x =
            // -593, y = -324.
            skillGrid.transform.localPosition = new Vector3(-833 + i * 120, -324, 0);
            NguiUtil.BringToTop(gameObject, skillGrid.gameObject);
            UIEventListener.Get(skillGrid.gameObject).onClick = ShowSkllInfo;
        }
    }

    private void ShowSkllInfo(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, new AlignData(go, AlignTypeEnum.ALIGN_TO_CENTER));
    }

    private void OnCmd_6884(BaseEvent e)
    {
        if (!isInit)
        {
            return;
        }

        isInit = false;

        SocketEvent se = (SocketEvent)e;
        selfInfo = new Cmd_6884(se.Data);
        timeLabel.text = LanguageXml.GetLanguage("活动截止时间：") + TimeUtil.ParseToDateString(selfInfo.endTime);

        List<OpenServerZhandouliConf> confList = OpenServerXML.GetZhandouliList();
        for (int i = 1; i <= confList.Count; i++)
        {
            // Row i uses the 1-based grid_i objects and tier i-1. The label shows one rank when
            // min equals max, or a range; with the raw texts, min 4 and max 10 give 第4-10名.
            CommonUtil.GetComponent<UILabel>(transform
                , "grid_" + i + "/rankLabel").text = LanguageXml.GetLanguage("第") + confList[i - 1].minRank + (confList[i - 1].minRank != confList[i - 1].maxRank?"-" + confList[i - 1].maxRank : string.Empty) + LanguageXml.GetLanguage("名");
            RefreshItem(CommonUtil.GetComponent<UIGrid>(transform, "grid_" + i + "/itemGrid"), confList[i - 1].itemList);
        }

        // Greyed while the activity is running, for ranks outside 1 to 10, and when bonusFlag is 0
        // or 2. NeedRedPoint applies the matching positive test with bonusFlag 1.
        NguiUtil.SetGrey(getBtn, TimeManager.Time <= selfInfo.endTime || selfInfo.rank <= 0 || selfInfo.rank > 10 || selfInfo.bonusFlag == 0 || selfInfo.bonusFlag == 2);
    }

    private void RefreshItem(UIGrid grid, List<ItemInfo> item)
    {
        foreach(ItemInfo info in item)
        {
            ItemGrid itemGrid = ItemGrid.GetItemGrid();
            grid.AddChild(itemGrid.transform);
            itemGrid.Info = info;
            itemGrid.transform.localScale = Vector3.one * 0.9f;
            NguiUtil.BringToTop(gameObject, itemGrid.gameObject);
            UIEventListener.Get(itemGrid.gameObject).onClick = OnItemClick;
        }
    }

    private void OnGuizeClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_OPEN_SERVER_ZHAN_DOU_LI_INTRO, null);
    }

    private void OnPaimingClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_OPEN_SERVER_ZHAN_DOU_LI, null);
    }

    private void OnJiangliClick(GameObject obj)
    {
        // selfInfo stays null until the first 6884 reply has been handled.
        if (selfInfo == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"));
            return;
        }

        if (TimeManager.Time > selfInfo.endTime)
        {
            if (selfInfo.rank > 0 && selfInfo.rank <= 10)
            {
                // With a valid rank and bonusFlag 0, nothing is shown.
                if (selfInfo.bonusFlag == 1)
                {
                    SingletonInstance<SoundManager>.Instance.Play(307002);
                    SocketManager.Send(6885);

                    List<OpenServerZhandouliConf> confList = OpenServerXML.GetZhandouliList();
                    foreach(OpenServerZhandouliConf conf in confList)
                    {
                        // Shows the items of the first tier whose rank range contains the player's
                        // rank.
                        if (selfInfo.rank >= conf.minRank && selfInfo.rank <= conf.maxRank)
                        {
                            ItemAlert.Show(conf.itemList);
                            break;
                        }
                    }
                    // The claimed state is set locally right after sending 6885, so a second click
                    // shows the already-claimed popup.
                    selfInfo.bonusFlag = 2;

                    CommonUtil.GetComponent<UISprite>(transform, "jiangliSprite").Grey = true;

                    GameObject.Destroy(getBtn.GetComponent<RedPoint>());
                }
                else if (selfInfo.bonusFlag == 2)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励已领取，不可重复领取！"));
                }
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有前十名才可以领奖！"));
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动结束后才可领取！"));
        }
    }

    private void OnItemClick(GameObject obj)
    {
        ItemGrid itemGrid = CommonUtil.GetComponent<ItemGrid>(obj.transform, string.Empty);
        // Tips open only for grids that hold item info.
        if (itemGrid.Info != null)
        {
            ItemTips.Show(itemGrid.Info.ID);
        }
    }

    /// <summary>
    /// Reads selfInfo, so it must only be called after the first 6884 reply.
    /// </summary>
    private bool NeedRedPoint()
    {
        if (TimeManager.Time > selfInfo.endTime && selfInfo.rank > 0 && selfInfo.rank <= 10 && selfInfo.bonusFlag == 1)
        {
            return true;
        }

        return false;
    }
} 
