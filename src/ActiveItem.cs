/*
 * Builds and drives one row of the activity list. GetGrid loads the "ActiveItem" prefab through
 * Main.Instance.StartLoad and attaches this component, whose Awake caches the child widgets and
 * localizes the fixed captions. Assigning ItemInfo then fills the row from the static config
 * (Conf) and the server state (Info). The setter chooses which widgets are visible from the
 * player's level against the level inside Conf.constraint and from Info.isOpen, and a null value
 * resets the row through clear. A click on the participate button passes money-tree and team
 * checks, then branches on Conf.act_id to open a module, seek an NPC, load a scene or send an
 * enter request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

/// <summary>
/// 活动prefab
/// </summary>
public class ActiveItem : MonoBehaviour
{
    /// <summary>
    /// NPC id sought for act 118 when the team-wanted info carries no task config; otherwise the
    /// task's monsterID is sought instead.
    /// </summary>
    private const int teamWantedNPC = 305003;   //组队讨伐npc

    private Transform mask; //活动未开启时背景blank
    private Transform festival; //春节活动label背景
    private UILabel nameLabel;
    private RedPoint redPoint;
    private UILabel rewardLabel;
    private UILabel activenessNum;
    private UILabel leftCount;
    private UILabel openLevel;  //未达到开放等级
    private UILabel openTime;
    private UITexture BgTexture;
    private UITexture iconTexture;
    private Transform ParticipateBtn;
    /// <summary>
    /// Denominator of the remaining-count text; zero makes the row show the unlimited text instead
    /// of a fraction.
    /// </summary>
    private int totalCount;

    /// <summary>
    /// Icon id of the last texture request; it starts at 0, and a new item with the same icon id
    /// issues no new load.
    /// </summary>
    private int textureID;
    private ActiveItemInfo itemInfo;

    private GuideInfo guideInfo;

    /// <summary>
    /// Info.finish_cnt from the last setter pass that had a non-zero total; act 114's click refuses
    /// to proceed when it is 0.
    /// </summary>
    private int leftNum;

    /// <summary>
    /// make sure Awake called
    /// </summary>
    public static void GetGrid(System.Action<ActiveItem> onComplete)
    {
        // The callback receives the loaded prefab instance; the component is added to it and
        // handed to the caller.
        Main.Instance.StartLoad("ActiveItem", delegate(GameObject go, string type)
        {
            onComplete(go.AddComponent<ActiveItem>());
        });
    }

    /// <summary>
    /// 实例化初始化
    /// </summary>
    public void Awake()
    {
        // Every path must exist in the prefab: Find returns null for a missing child, and the
        // GetComponent calls that follow would then throw.
        mask = transform.Find("mask");
        nameLabel = transform.Find("nameLabel").GetComponent<UILabel>();
        festival = transform.Find("festival");
        rewardLabel = transform.Find("rewardLabel").GetComponent<UILabel>();
        activenessNum = transform.Find("activenessNum").GetComponent<UILabel>();
        leftCount = transform.Find("leftCount").GetComponent<UILabel>();
        openLevel = transform.Find("openLevel").GetComponent<UILabel>();
        openTime = transform.Find("openTime").GetComponent<UILabel>();

        BgTexture = transform.Find("BgTexture").GetComponent<UITexture>();
        iconTexture = transform.Find("iconTexture").GetComponent<UITexture>();
        ParticipateBtn = transform.Find("ParticipateBtn");
        festival.gameObject.SetActive(false);

        // Only the participate button gets a click handler here.
        UIEventListener.Get(ParticipateBtn.gameObject).onClick = onClickParticipate;
        // These captions are set once; clear and the ItemInfo setter never touch them.
        transform.Find("rewardBg/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励");
        transform.Find("ParticipateBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("参加");
        transform.Find("activenessNum/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活跃：");
        transform.Find("leftCount/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余：");
    }

    /// <summary>
    /// 回收所有的component
    /// </summary>
    public void clear()
    {
        // Blanks every per-item text and hides the widgets that ItemInfo turns on conditionally,
        // leaving the row showing no activity.
        nameLabel.text = string.Empty;
        rewardLabel.text = string.Empty;
        activenessNum.text = string.Empty;
        leftCount.text = string.Empty;
        openLevel.text = string.Empty;
        openTime.text = string.Empty;
        iconTexture.mainTexture = null;
        openLevel.gameObject.SetActive(false);
        ParticipateBtn.gameObject.SetActive(false);
        activenessNum.gameObject.SetActive(false);
        leftCount.gameObject.SetActive(false);

        openTime.gameObject.SetActive(false);
        mask.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置itemInfo
    /// </summary>
    public ActiveItemInfo ItemInfo
    {
        set
        {
            // Stored before the null check, so the getter returns null after a null assignment has
            // cleared the row.
            itemInfo = value;

            if (value != null)
            {
                // Red-dot state comes from the server info, not the config.
                showRedPoint(itemInfo.Info.reddot);

                nameLabel.text = itemInfo.Conf.name;
                rewardLabel.text = itemInfo.Conf.rewardIntr;
                // Progress text, e.g. liveness 20 and Conf.activeness 40 give "20/40".
                activenessNum.text = itemInfo.Info.liveness.ToString() + "/" + itemInfo.Conf.activeness.ToString();
                // constraint is split on '-' and its second part is the opening level, e.g. "1-30"
                // gives "30" followed by the localized suffix; a constraint without '-' throws
                // here.
                openLevel.text = itemInfo.Conf.constraint.Split('-')[1] + LanguageXml.GetLanguage("级开启");

                // showTimeText returns empty unless the activity uses timed windows, so the
                // config's timedesc is the fallback text.
                string showtime = showTimeText(itemInfo.Conf);
                if (showtime == string.Empty)
                {
                    openTime.text = itemInfo.Conf.timedesc;
                }
                else
                {
                    openTime.text = showtime;
                }

                //摇钱树活动
                if (itemInfo.Conf.act_id == 115)
                {
                    // Act 115 ignores both results above and takes its time text from
                    // DrinkActivityManager.
                    if (DrinkActivityManager.Instance.IsTimeSet)
                    {
                        openTime.text = DrinkActivityManager.Instance.setOpenTime;
                    }
                    else
                    {
                        openTime.text = LanguageXml.GetLanguage("活动未开启");
                    }
                }

                // Skips a reload when the new item has the same icon as the last request; OnLoad
                // assigns the texture when it arrives.
                if (textureID != itemInfo.Conf.icon)
                {
                    textureID = itemInfo.Conf.icon;
                    TextureLoader.Load(AssetUtil.GetItemIconUrl(textureID), OnLoad);
                }

                if (itemInfo.Conf.act_id == 102)
                {
                    totalCount = ConfigManager.Instance.vipConfDictionary[(int)Global.ActorInfo.VipLevel].vip_ylcount;
                }
                else if (itemInfo.Conf.act_id == 105)
                {
                    totalCount = ConfigManager.Instance.vipConfDictionary[(int)Global.ActorInfo.VipLevel].vip_ZiJinCount;
                }
                else if (itemInfo.Conf.act_id == 112)
                {
                    totalCount = ConfigManager.Instance.vipConfDictionary[(int)Global.ActorInfo.VipLevel].exchangeGold_count;
                }
                else if (itemInfo.Conf.act_id == 118 && TaskManager.Instance.teamWantedInfos != null)
                {
                    totalCount = TaskManager.Instance.teamWantedInfos.totalNum;
                }
                else
                {
                    totalCount = itemInfo.Conf.num;
                }

                // The count displayed comes from the server's total_cnt.
                totalCount = (int)itemInfo.Info.total_cnt;

                if (totalCount == 0)
                {
                    leftCount.text = LanguageXml.GetLanguage("无限");
                }
                else
                {
                    // finish_cnt is shown as the numerator; zero is wrapped in NGUI color tags,
                    // e.g. 0 of 3 gives "[FF0000]0[-]/3", drawing the 0 in red.
                    int leftNum = (int)itemInfo.Info.finish_cnt;
                    this.leftNum = (int)itemInfo.Info.finish_cnt;
                    if (leftNum == 0)
                    {
                        leftCount.text = "[FF0000]" + leftNum.ToString() + "[-]/" + totalCount.ToString();
                    }
                    else
                    {
                        leftCount.text = leftNum.ToString() + "/" + totalCount.ToString();
                    }
                }             


                // Same level parse as the openLevel text; below that level the row is masked, only
                // the opening level is shown and the button is hidden.
                if (Global.ActorInfo.Level < int.Parse(itemInfo.Conf.constraint.Split('-')[1]))   //玩家等级小于配置等级
                {
                    mask.gameObject.SetActive(true);
                    openLevel.gameObject.SetActive(true);

                    leftCount.gameObject.SetActive(false);
                    activenessNum.gameObject.SetActive(false);
                    openTime.gameObject.SetActive(false);

                    ParticipateBtn.gameObject.SetActive(false);
                }
                else
                {
                    mask.gameObject.SetActive(false);
                    openLevel.gameObject.SetActive(false);

                    leftCount.gameObject.SetActive(true);
                    activenessNum.gameObject.SetActive(true);


                    // The open-time text appears only while the activity is not open; when it is
                    // open the button replaces it.
                    openTime.gameObject.SetActive(!itemInfo.Info.isOpen);
                    if (itemInfo.Info.isOpen)
                    {
                        ParticipateBtn.gameObject.SetActive(true);

                        // For these activities the button is greyed when nothing is left, and is
                        // reset to normal otherwise.
                        if (itemInfo.Conf.act_id == 111 ||
                            itemInfo.Conf.act_id == 109
                            || itemInfo.Conf.act_id == 110
                            || itemInfo.Conf.act_id == 113
                            || itemInfo.Conf.act_id == 114
                            || itemInfo.Conf.act_id == 103)
                        {
                            NguiUtil.SetGreyAndBoxCollider(ParticipateBtn.gameObject, itemInfo.Info.finish_cnt == 0);

                        }
                        else
                        {
                            // Resets any grey state an earlier assignment left on this component's
                            // button.
                            NguiUtil.SetGreyAndBoxCollider(ParticipateBtn.gameObject, false);
                        }

                    }
                    else
                    {
                        ParticipateBtn.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // A null item blanks the row instead of leaving the previous activity's data
                // visible.
                clear();
            }
        }
        get { return itemInfo; }
    }

    /// <summary>
    /// 计算段位时间
    /// </summary>
    /// <param name="activeConf">Active conf.</param>
    private string showTimeText(ActiveConf activeConf)
    {
        // Only an open_way starting with "1" uses time windows. open_time holds windows such as
        // "12:00-13:00;19:30-20:00", and the method returns the window containing the current
        // time, else the first window ending later today, else the first window. Example at 15:00
        // (54000 s): neither 43200–46800 nor 70200–72000 contains it, but 54000 < 72000, so
        // "19:30-20:00" is returned; at 21:00 every window has ended and "12:00-13:00" is
        // returned.
        if (activeConf.open_way.IndexOf("1") == 0)
        {
            string timeStr = activeConf.open_time;
            // A string of one character or less is treated as having no windows.
            if (timeStr.Length > 1)
            {
                List<List<int>> conList = new List<List<int>>();
                for (int i = 0; i < timeStr.Split(';').Length; i++)
                {
                    // Each entry holds [start, end] in seconds since midnight, in the same order
                    // as the segments of open_time, so index i maps back to segment i.
                    List<int> wayList = new List<int>();
                    string start = timeStr.Split(';')[i].Split('-')[0];
                    string end = timeStr.Split(';')[i].Split('-')[1];
                    int starNum = string2Num(start);
                    int endNum = string2Num(end);
                    wayList.Add(starNum);
                    wayList.Add(endNum);
                    conList.Add(wayList);
                }
                // Current time of day from TimeManager, in whole seconds, compared against the
                // parsed bounds.
                int now = (int)TimeManager.Date.TimeOfDay.TotalSeconds;
                for (int i = 0; i < conList.Count; i++)
                {
                    if (now >= conList[i][0] && now <= conList[i][1])
                    {
                        return timeStr.Split(';')[i];
                    }
                }
                for (int i = 0; i < conList.Count; i++)
                {
                    if (now < conList[i][1])
                    {
                        return timeStr.Split(';')[i];
                    }
                }
                return timeStr.Split(';')[0];
            }
            else
            {
                return string.Empty;
            }
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 转换时间为秒数
    /// </summary>
    /// <returns>The num.</returns>
    /// <param name="time">Time.</param>
    private int string2Num(string time)
    {
        // Converts "HH:MM" to seconds since midnight, e.g. "19:30" gives 19*3600 + 30*60 = 70200;
        // text without ':' gives 0, and non-numeric parts throw in int.Parse.
        if (time.IndexOf(':') != -1)
        {
            int hour = int.Parse(time.Split(':')[0]);
            int minute = int.Parse(time.Split(':')[1]);
            return hour * 3600 + minute * 60;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 更新引导信息
    /// </summary>
    private void UpdateGuide()
    {
        // Adds a GuideInfo to the button only once and then reuses it, pointing it at Conf.funOpen
        // and clearing its clicked flag; itemInfo must already be set.
        if (guideInfo == null)
        {
            guideInfo = ParticipateBtn.gameObject.AddComponent<GuideInfo>();
            guideInfo.transform = ParticipateBtn.gameObject.transform;
        }

        guideInfo.id = itemInfo.Conf.funOpen;
        guideInfo.isClick = false;
    }

    /// <summary>
    /// Same steps as UpdateGuide, exposed so callers can attach the guide target to the button
    /// after the item is filled.
    /// </summary>
    public void AddGuideInfo()
    {
        if (guideInfo == null)
        {
            guideInfo = ParticipateBtn.gameObject.AddComponent<GuideInfo>();
            guideInfo.transform = ParticipateBtn.gameObject.transform;
        }

        guideInfo.id = itemInfo.Conf.funOpen;
        guideInfo.isClick = false;
    }

    /// <summary>
    /// 图标加载完成
    /// </summary>
    private void OnLoad(Texture2D texture)
    {
        // The load completes asynchronously, so the widget is checked before the texture is
        // assigned.
        if (iconTexture != null)
        {
            iconTexture.mainTexture = texture;
        }
    }

    /// <summary>
    /// 响应参加按钮点击
    /// </summary>
    private void onClickParticipate(GameObject go)
    {
        // The guards run in a fixed order: money-tree participation blocks everything, a team
        // member is always refused, and a team leader may only enter acts 116, 118 and 120.
        if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动"), 1.5f);
            return;
        }
        else if ((PlayerManager.Instance.HeroModel.IsTeamMember))
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不是队长，无法进入！"), 1.5f);
            return;
        }
        else if (PlayerManager.Instance.HeroModel.IsTeamLeader &&
            ItemInfo.Conf.act_id != 116 &&
            ItemInfo.Conf.act_id != 118 &&
            ItemInfo.Conf.act_id != 120)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法进行。"), 1.5f);
            return;
        }

        // Marks the guide step as clicked before the act_id branch, so the guide records the click
        // even when a case below refuses.
        UpdateGuideInfo(go);

        switch (ItemInfo.Conf.act_id)
        {
            case 101:
                ModuleManager.Show(ModuleEnum.UI_HERO_FUBEN, null, true, false, true);
                break;
            case 102:
                if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动"), 1.5f);
                    return;
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_YOULINGSHANZHUANG, null, true, false, true);
                }
                break;
            case 103:
                if (Global.ActorInfo.GuildID == 0)
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null, true, false, true);
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_GANG_TRIAL_PANEL, null, true, false, true);
                }
                break;
            case 104:
                ModuleManager.HideAll();
                NpcManager.Instance.SeekNpc(305001, false);
                break;
            case 105:
                ModuleManager.Show(ModuleEnum.UI_Qualifying, null, true, false, true);

                break;
            case 106:
                if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动"), 1.5f);
                    return;
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_PIPEI_FIRST, null, true, false, true);
                }
                break;
            case 107:
                ModuleManager.Show(ModuleEnum.UI_CampPanel, null, true, false, true);
                break;
            case 108:
                ModuleManager.Show(ModuleEnum.UI_CampPanel, null, true, false, true);
                break;
            case 109:
            case 110:
                if (Global.ActorInfo.GuildID == 0)
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null, true, false, true);
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_CONVOY_WREST_PANEL, null, true, false, true);
                }
                
                break;
            case 111:
                ModuleManager.Show(ModuleEnum.UI_GET_POWER_PANEL, ((uint)itemInfo.Conf.act_id), true, false, true);
                break;
            case 112:
                ModuleManager.Show(ModuleEnum.UI_YAOYIYAO, null, true, false, true);
                break;
            case 113:
                ModuleManager.Show(ModuleEnum.UI_HappyForest, null, true, false, true);
                break;
            case 114:
                
                 // leftNum is the finish count from the last fill; zero refuses with the used-up
                 // message before any open checks.
                 if (leftNum == 0)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当天次数已经用完!"), 1.5f);
                    return;
                }
                
                if (itemInfo.Info.isOpen)
                {
                    // Travel needs the shake-money position from BuildManager and its state flag
                    // set; the target map id comes from that position.
                    if (BuildManager.Instance.stAckShakeMoneyPos == null || BuildManager.Instance.stAckShakeMoneyPos.state == false)
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动未开启!"), 1.5f);
                    }
                    else
                    {
                        SceneManager.Instance.Load((int)BuildManager.Instance.stAckShakeMoneyPos.mapid, SceneEnum.CITY);
                    }
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动未开启!"), 1.5f);
                }
                break;
            case 115:

                if (Global.ActorInfo.campId == 1)//阵营1去137
                {
                    SceneManager.Instance.Load(137, SceneEnum.CITY);
                }
                else//阵营二去136
                {
                    SceneManager.Instance.Load(136, SceneEnum.CITY);
                }
                break;
            case 116:
                // The team instance opens only when AppOpenManager lists it; otherwise the
                // manager's own not-open tip is shown.
                if (AppOpenManager.Contains((int)AppType.TEAM_FUBEN))
                {
                    ModuleManager.Show(ModuleEnum.UI_TEAM_FUBEN_PANEL, null, true, false, true);
                }
                else
                {
                    PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.TEAM_FUBEN), 1.5f);
                }
                
                break;
            case 117:
                // Without a guild (GuildID 0) the player gets a tip and the guild list; with one,
                // the open check decides whether the request to FCDArea is sent.
                if (Global.ActorInfo.GuildID == 0)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有创建或加入门派！"), 2.0f);
                    ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null, true, false, true);
                }
                else
                {
                    if (AppOpenManager.Contains((int)AppType.GANG_WAR))
                    {
                        FCDArea.Instance.RequestOpen(FCDArea.CMD.None);
                    }
                    else
                    {
                        PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.GANG_WAR), 1.5f);
                    }
                }
                break;
            case 118:
                //组队讨伐

                if (TeamManager.Instance.startTeamWantedTask())
                {
                    ModuleManager.DispathcEvent(new ModuleEvent("hide", ModuleEnum.UI_ACTIVE));

                    if (TaskManager.Instance.teamWantedInfos.taskConf == null)
                    {
                        NpcManager.Instance.SeekNpc(teamWantedNPC, false);
                    }
                    else
                    {
                        NpcManager.Instance.SeekNpc(TaskManager.Instance.teamWantedInfos.taskConf.monsterID, false);
                    }

                }
              
                break;
            case 119:

                WorldBossManager.Instance.RequestEnterWorldBoss();
                break;
			case 120://东营Boss
				DongYingManager.Instance.ReqEnterDongYingScene();
				break;
        }
    }

    /// <summary>
    /// 更新引导信息
    /// </summary>
    private void UpdateGuideInfo(GameObject obj)
    {
        // The clicked flag is set only while a function guide is running and only if the clicked
        // object carries a GuideInfo.
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            GuideInfo _guideInfo = obj.GetComponent<GuideInfo>();
            if(_guideInfo!=null){
                _guideInfo.isClick = true;
            }
        }
    }

    /// <summary>
    /// 响应图标点击
    /// </summary>
    private void onClickIcon(GameObject obj)
    {
        // Opens the tip module with the current itemInfo as its data.
        ModuleManager.Show(ModuleEnum.UI_ActiveTip, itemInfo, false, false, true);
    }

    /// <summary>
    /// 是否显示红点
    /// </summary>
    private void showRedPoint(bool isShow)
    {
        // True adds a new RedPoint to the button and keeps a reference to it; false destroys the
        // referenced RedPoint.
        if (isShow)
        {
            redPoint = ParticipateBtn.gameObject.AddComponent<RedPoint>();
        }
        else
        {
            GameObject.Destroy(redPoint);
        }
    }
}
