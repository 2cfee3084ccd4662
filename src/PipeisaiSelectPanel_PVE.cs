/*
 * Runs the hero draft before a PVE match: the player and a simulated opponent take four
 * alternating turns, and the player confirms up to three heroes. OnShow resets state, hides the
 * panel behind a loading alert and sends command 6740. OnHeroUpdate then builds the pickable
 * library from free and owned heroes, reveals the panel and picks at random who goes first.
 * ShowNotice starts each turn. On the player's turns, clicks collect in clickHeroList until OK or
 * the countdown confirms them. The opponent's turns only reveal more cells, which were filled from
 * command 6737. After the fourth turn, command 6742 carries the picks, and the 6739 reply stores
 * them in PipeisaiController and opens the formation module.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class PipeisaiSelectPanel_PVE : AppModule
{
    /// <summary>
    /// Seconds per turn. RefreshTime ticks once a second and shows 28 down to 0, so a turn
    /// auto-confirms on the 29th tick after ShowNotice resets the count.
    /// </summary>
    const int WAIT_TIME = 28;

    /// <summary>
    /// Option labels for the four filter drop lists, built once in the constructor and handed to
    /// the drop lists in OnAwake.
    /// </summary>
    private List<string> starNameList;
    private List<string> chaseStateNameList;
    private List<string> resultStateNameList;
    private List<string> featureStateNameList;

    private string STAR_TITLE ;
    private string CHASE_STATE_TITLE ;
    private string RESULT_STATE_TITLE ;
    private string FEATURE_TITLE ;

    /// <summary>
    /// selfHeroGrid shows the player's line-up, enemyHeroGrid the opponent's, and heroGrid the
    /// filtered library.
    /// </summary>
    private UIGrid selfHeroGrid;
    private UIGrid enemyHeroGrid;
    private UIGrid heroGrid;
    /// <summary>
    /// Enemy cells in command order, so HideNotice2 can reveal them by count.
    /// </summary>
    private List<PipeisaiSelectGrid> enemyHeroGridList;

    private UILabel statusLabel;
    private UISprite okButton;
    private UISprite randomButton;

    private Transform selectNotice;
    private UILabel noticeLabel;

    /// <summary>
    /// Clicks needed before OK is enabled. OnShow sets it to 1, and ShowNotice sets it to the
    /// turn's count.
    /// </summary>
    private int maxSelectCnt;
    /// <summary>
    /// Heroes the player picks in the current turn (1 or 2), set by ShowNotice. It also caps how
    /// many clicks clickHeroList holds.
    /// </summary>
    private int curSelectCount;

    /// <summary>
    /// Turn counter: 0 after OnShow, then raised to 1 through 4 by ShowNotice. Turn 4 is the last.
    /// </summary>
    private int selectRound;
    /// <summary>
    /// Countdown shown by RefreshTime. Dropping below 0 auto-confirms the turn.
    /// </summary>
    private int waitingTime;

    /// <summary> 侠库 </summary>
    private List<HeroInfo> libHeroList;
    /// <summary> 我方已选 </summary>
    private List<HeroInfo> selfHeroList;
    /// <summary> 全部已选的id列表 </summary>
    private List<int> selectHeroList;
    /// <summary> 请求自由英雄接口后获取的免费英雄列表 </summary>
    private List<int> freeHeroList;
    /// <summary> 此次选择的id </summary>
    private List<int> clickHeroList;

    private DropListGroup dropListGroup;
    private List<HeroHandbookInfo> allInfoList;
    private List<HeroInfo> searchHeroInfo;

    /// <summary>
    /// Current filter values. 0 means that category is not filtered, which is also the starting
    /// value.
    /// </summary>
    private int starIndex;
    private int chaseStateIndex;
    private int resultStateIndex;
    private int featureIndex;
    /// <summary>
    /// isSelfSelect is true during the player's turn. isSelfFirst, drawn once per show, decides
    /// which turns belong to the player and how many picks each has.
    /// </summary>
    private bool isSelfSelect;
    private bool isSelfFirst;

    public PipeisaiSelectPanel_PVE()
    {
        STAR_TITLE = LanguageXml.GetLanguage("星级");
        CHASE_STATE_TITLE = LanguageXml.GetLanguage("追打状态");
        RESULT_STATE_TITLE = LanguageXml.GetLanguage("造成状态");
        FEATURE_TITLE = LanguageXml.GetLanguage("特征");

        // Each list begins with the "all" option. The drop list callbacks lower the chosen index
        // by one before filtering.
        List<string> list = new List<string>();
        list.Add(LanguageXml.GetLanguage("全部"));
        list.Add(LanguageXml.GetLanguage("1星"));
        list.Add(LanguageXml.GetLanguage("2星"));
        list.Add(LanguageXml.GetLanguage("3星"));
        list.Add(LanguageXml.GetLanguage("4星"));
        list.Add(LanguageXml.GetLanguage("5星"));
        starNameList = list;

        list = new List<string>();
        list.Add(LanguageXml.GetLanguage("全部"));
        list.Add(LanguageXml.GetLanguage("追击天"));
        list.Add(LanguageXml.GetLanguage("追击地"));
        list.Add(LanguageXml.GetLanguage("追击人"));
        chaseStateNameList = list;

        list = new List<string>();
        list.Add(LanguageXml.GetLanguage("全部"));
        list.Add(LanguageXml.GetLanguage("天"));
        list.Add(LanguageXml.GetLanguage("地"));
        list.Add(LanguageXml.GetLanguage("人"));
        list.Add(LanguageXml.GetLanguage("中毒"));
        list.Add(LanguageXml.GetLanguage("点燃"));
        list.Add(LanguageXml.GetLanguage("流血"));
        list.Add(LanguageXml.GetLanguage("混乱"));
        list.Add(LanguageXml.GetLanguage("标记"));
        list.Add(LanguageXml.GetLanguage("眩晕"));
        list.Add(LanguageXml.GetLanguage("定身"));
        list.Add(LanguageXml.GetLanguage("麻痹"));
        list.Add(LanguageXml.GetLanguage("睡眠"));
        list.Add(LanguageXml.GetLanguage("封穴"));
        resultStateNameList = list;


        list = new List<string>();
        list.Add(LanguageXml.GetLanguage("全部"));
        list.Add(LanguageXml.GetLanguage("护盾"));
        list.Add(LanguageXml.GetLanguage("分身"));
        list.Add(LanguageXml.GetLanguage("治疗"));
        list.Add(LanguageXml.GetLanguage("多次攻击"));
        list.Add(LanguageXml.GetLanguage("中毒"));
        list.Add(LanguageXml.GetLanguage("点燃"));
        list.Add(LanguageXml.GetLanguage("定身"));
        list.Add(LanguageXml.GetLanguage("眩晕"));
        list.Add(LanguageXml.GetLanguage("混乱"));
        list.Add(LanguageXml.GetLanguage("封穴"));
        list.Add(LanguageXml.GetLanguage("麻痹"));
        list.Add(LanguageXml.GetLanguage("睡眠"));
        featureStateNameList = list;
    }


    protected override void OnAwake()
    {
        ResizeUtil.AlignToTop(transform.Find("top").gameObject);
        ResizeUtil.AlignToBottom(transform.Find("bottom").gameObject);
        ResizeUtil.ResizeHeight(transform.Find("midBg").gameObject);
        selfHeroGrid = CommonUtil.GetComponent<UIGrid>(transform, "selfHero/heroGrid");
        enemyHeroGrid = CommonUtil.GetComponent<UIGrid>(transform, "enemyHero/heroGrid");
        heroGrid = CommonUtil.GetComponent<UIGrid>(transform, "heroPanel/heroGrid");
        // Placeholder cells are removed so CheckGridNum in OnCmd_6737 starts from an empty grid
        // and child i lines up with enemy i.
        CommonUtil.RemoveAllChildren(enemyHeroGrid.gameObject, true);

        statusLabel = CommonUtil.GetComponent<UILabel>(transform, "statusLabel");
        okButton = CommonUtil.GetComponent<UISprite>(transform, "okSprite");
        randomButton = CommonUtil.GetComponent<UISprite>(transform, "randomSprite");

        selectNotice = transform.Find("selectNotice");
        noticeLabel = CommonUtil.GetComponent<UILabel>(transform, "selectNotice/noticeLabel");

        // Hero cells get their click handler in CheckGridNum, not here.
        UIEventListener.Get(okButton.gameObject).onClick = OnOkClick;
        UIEventListener.Get(randomButton.gameObject).onClick = OnRandomBtnClick;

        transform.Find("selfHero/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("我方阵容");
        transform.Find("tagSprite_1/Label_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("选择侠客");
        transform.Find("tagSprite_2/Label_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("调整阵型");
        transform.Find("enemyHero/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("敌方阵容");
        transform.Find("randomSprite/UILabel_26").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("随机选择");

        transform.Find("searchList").localPosition = new Vector3(150f,-65f,0f);
        

        List<DropListElement> eleList = new List<DropListElement>();
        DropListElement ele = new DropListElement(transform.Find("searchList/starLevelSearchList"), starNameList, STAR_TITLE, OnStarLevelSelect);
        eleList.Add(ele);
        ele = new DropListElement(transform.Find("searchList/chaseStateSearchList"), chaseStateNameList, CHASE_STATE_TITLE, OnChaseStateSelect);
        eleList.Add(ele);
        ele = new DropListElement(transform.Find("searchList/resultStateSearchList"), resultStateNameList, RESULT_STATE_TITLE, OnResultStateSelect);
        eleList.Add(ele);
        ele = new DropListElement(transform.Find("searchList/signSearchList"), featureStateNameList, FEATURE_TITLE, OnFeatureSelect);
        eleList.Add(ele);

        dropListGroup = new DropListGroup();
        dropListGroup.AddDropList(eleList);

        // Created once here. OnHide clears them, and GetAllHeroInfo refills them on each show.
        allInfoList = new List<HeroHandbookInfo>();
        searchHeroInfo = new List<HeroInfo>();
    }

    private void OnStarLevelSelect(int index)
    {
        starIndex = index;
        // UpdateSearchType reads a result of 0 as "any star". The other three handlers follow the
        // same rule.
        starIndex--;
        UpdateSearchType();
    }

    private void OnChaseStateSelect(int index)
    {
        chaseStateIndex = index;
        chaseStateIndex--;
        UpdateSearchType();
    }
    private void OnResultStateSelect(int index)
    {
        resultStateIndex = index;
        resultStateIndex--;
        UpdateSearchType();
    }

    private void OnFeatureSelect(int index)
    {
        featureIndex = index;
        featureIndex--;
        UpdateSearchType();
    }

    private void UpdateSearchType()
    {
        // Rebuilds the visible library from allInfoList. A hero stays only if it passes all four
        // filters, and a filter whose value is 0 always passes. Example: star 3 with the other
        // three at 0 keeps every 3-star hero, whatever its states.
        searchHeroInfo.Clear();
        HeroHandbookInfo info;
        foreach (HeroHandbookInfo cur in allInfoList)
        {
            info = cur;
            if (info.HeroInfoes.Star == starIndex || starIndex == 0)
            {
                if (info.ChaseStateList.Contains(chaseStateIndex) || chaseStateIndex == 0)
                {
                    if (info.ResultStateList.Contains(resultStateIndex) || resultStateIndex == 0)
                    {
                        if (info.SearchSignList.Contains(featureIndex) || featureIndex == 0)
                        {
                            searchHeroInfo.Add(info.HeroInfoes);
                        }
                    }
                }
            }
        }
        // Sorting like libHeroList keeps the same order in filtered and unfiltered views.
        // RefreshLib must run before RefreshClick, because RefreshClick walks heroGrid children by
        // searchHeroInfo's count.
        searchHeroInfo.Sort(SortHeroList);
        RefreshLib();
        RefreshClick();
    }

    // 获取图鉴
    private void GetAllHeroInfo()
    {
        // For each library hero, scans its skill lists for star levels 1 to 5 and builds the
        // handbook entry the filters read.
        HeroConf heroConf;
        int i;
        List<int> list;
        SkillConf skillConf;
        SkillHeroConf skillHeroConf;
        int cost = 0;
        foreach (HeroInfo info in libHeroList)
        {
            heroConf = ConfigManager.Instance.heroConfMap[info.HeroID];
            List<int> li = new List<int>();
            List<int> li1 = new List<int>();
            for (i = 1; i <= 5; i++)
            {
                list = heroConf.GetSkillList(heroConf.id, i);
                foreach (int skillId in list)
                {
                    skillConf = ConfigManager.Instance.skillMap[skillId];
                    skillHeroConf = ConfigManager.Instance.skillHeroDic[skillId];
                    // li gets each nonzero pursue type once, while li1 appends every result state
                    // list, so repeats remain in li1.
                    if (skillConf.PursueType != 0 && !li.Contains(skillConf.PursueType))
                    {
                        li.Add(skillConf.PursueType);
                    }
                    if (skillHeroConf.resultStateList.Count > 0)
                    {
                        li1 = li1.Concat(skillHeroConf.resultStateList).ToList();
                    }
                    if (skillConf.Type == 2)
                    {
                        cost = skillConf.CostChakra;
                    }
                }
            }


            allInfoList.Add(new HeroHandbookInfo(info, 0, true, li, li1, cost));
            // searchHeroInfo starts as the whole library in libHeroList's already sorted order,
            // which is the unfiltered view.
            searchHeroInfo.Add(info);
        }
    }

    protected override void OnShow()
    {
        // Both selections are cleared here. Only OnCmd_6739 and OnCmd_6737 fill them again.
        PipeisaiController.selfSelectList = null;
        PipeisaiController.enemySelectList = null;
        selectNotice.gameObject.SetActive(false);
        selectRound = 0;
        maxSelectCnt = 1;
        waitingTime = WAIT_TIME;
        InvokeRepeating("RefreshTime", 0f, 1f);
        PipeisaiController.RemoveListener();
        libHeroList = new List<HeroInfo>();
        selfHeroList = new List<HeroInfo>();
        freeHeroList = new List<int>();
        clickHeroList = new List<int>();
        selectHeroList = new List<int>();

        // The panel stays hidden behind the loading alert until OnHeroUpdate has built the
        // library.
        gameObject.SetActive(false);
        LoadingAlert.ShowAlarm(string.Empty, true, 0, true);

        // Listeners are registered before 6740 is sent, so an early reply is not missed. The
        // library itself is built in OnHeroUpdate on the hero manager's "update" event.
        SocketManager.AddCmdListener(6739u, OnCmd_6739);
        SocketManager.AddCmdListener(6737u, OnCmd_6737);
        HeroManager.AddEventListener("update", OnHeroUpdate);
        HeroManager.UpdateList();

        ByteArray ba = new ByteArray();
        ba.WriteUnsignedShort(0);
        SocketManager.Send(6740u, ba);
    }

    protected override void OnHide()
    {
        // Undoes what OnShow and the turns started: the drop lists, filter data, countdown,
        // pending notice timeouts and the three listeners. The "update" listener is removed again
        // in case the panel hides before OnHeroUpdate has run.
        dropListGroup.Dispose();
        searchHeroInfo.Clear();
        allInfoList.Clear();
        CancelInvoke("RefreshTime");
        SetTimeout.Clear(HideNotice1);
        SetTimeout.Clear(HideNotice2);
        SocketManager.RemoveCmdListener(6739u, OnCmd_6739);
        SocketManager.RemoveCmdListener(6737u, OnCmd_6737);
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
    }

    private void OnHeroUpdate(BaseEvent e)
    {
        // Unsubscribing first means the library is built only once per show, even if "update"
        // fires again.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        HeroConf heroConf;

        // Free heroes the player does not own are added at base star with their base-star skills
        // and recorded in freeHeroList for the free badge. Owned ones are skipped here and added
        // below from the player's own data.
        foreach (int heroId in PipeisaiController.cmd_6713.freeList)
        {
            if (!HeroManager.Contains(heroId))
            {
                heroConf = ConfigManager.Instance.heroConfMap[heroId];
                HeroInfo info1 = new HeroInfo(null);
                info1.HeroID = heroId;
                info1.Name = heroConf.name;
                info1.Level = 100;
                info1.Star = heroConf.baseStar;
                info1.Quality = 14;
                info1.SkillList = heroConf.GetSkillList(heroId, heroConf.baseStar);
                libHeroList.Add(info1);
                freeHeroList.Add(info1.HeroID);
            }
        }

        HeroInfo info;
        // Owned heroes other than the actor are copied into new HeroInfo objects at level 100 and
        // quality 14, keeping their star, index and skills.
        foreach (HeroInfo curInfo in HeroManager.GetList())
        {
            info = curInfo;
            if (!HeroInfo.IsActor(info.HeroID))
            {
                heroConf = ConfigManager.Instance.heroConfMap[info.HeroID];
                HeroInfo info2 = new HeroInfo(null);
                info2.HeroID = info.HeroID;
                info2.Name = heroConf.name;
                info2.Level = 100;
                info2.Star = info.Star;
                info2.Quality = 14;
                info2.Index = info.Index;
                info2.SkillList = info.SkillList;
                libHeroList.Add(info2);
            }
        }

        libHeroList.Sort(SortHeroList);

        // The actor goes straight into selfHeroList as the first line-up slot and is never added
        // to the library, so it cannot be clicked or drafted.
        HeroInfo info3 = new HeroInfo(null);
        info3.HeroID = Global.ActorHeroInfo.HeroID;
        info3.Name = Global.ActorHeroInfo.Name;
        info3.Level = 100;
        info3.Star = Global.ActorHeroInfo.Star;
        info3.Quality = 14;
        info3.SkillList = Global.ActorHeroInfo.SkillList;
        selfHeroList.Add(info3);

        gameObject.SetActive(true);
        LoadingAlert.HideAlarm();

        GetAllHeroInfo();
        RefreshLib();
        RefreshUser(selfHeroList);
        RefreshClick();

        // isSelfFirst must be set before ShowNotice, which uses it for the pick counts.
        // ShowNotice(true) starts the player's turn, ShowNotice(false) the opponent's.
        isSelfFirst = RandomUtil.Random(0, 2) == 0;
        ShowNotice(isSelfFirst);
    }

    private void OnCmd_6737(BaseEvent be)
    {
        SocketEvent em = (SocketEvent)be;
        Cmd_6737 cmd = new Cmd_6737(em.Data);

        // An empty enemy list ends the draft: the panel hides and the first matching module is
        // shown again.
        if (cmd.enemyList.Count == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("匹配失败，请稍后再试！"),1.5f);
            Hide();
            ModuleManager.Show(ModuleEnum.UI_PIPEI_FIRST);
            return;
        }

        // The grid is sized to the enemy count. Only the first cell is visible for now, and
        // HideNotice2 reveals more after each opponent turn.
        CheckGridNum(enemyHeroGrid, cmd.enemyList.Count);

        List<HeroInfo> heroList = new List<HeroInfo>();
        List<Transform> childList = enemyHeroGrid.GetChildList();
        enemyHeroGridList = new List<PipeisaiSelectGrid>();
        int i = 0;
        PipeisaiSelectGrid ps;
        foreach (HeroInfo enemyHero in cmd.enemyList)
        {
            ps = CommonUtil.GetComponent<PipeisaiSelectGrid>(childList[i], string.Empty);
            ps.gameObject.SetActive(i == 0);
            ps.Grid.Info = enemyHero;
            ps.NameLabel.text = enemyHero.GetQualityName();
            ps.NameLabel.effectColor = QualityColor.GetOutlineColor(HeroQuality.GetQualityType(enemyHero.Quality));
            NguiUtil.BringToTop(gameObject, ps.gameObject);
            heroList.Add(enemyHero);
            enemyHeroGridList.Add(ps);
            i++;
        }
        PipeisaiController.enemySelectList = heroList;
    }

    /// <summary>
    /// Orders heroes by ascending config type. Heroes of equal type compare as 0 and are not kept
    /// in a stable order.
    /// </summary>
    private int SortHeroList(HeroInfo info1, HeroInfo info2)
    {
        if (ConfigManager.Instance.heroConfMap[info1.HeroID].type >
            ConfigManager.Instance.heroConfMap[info2.HeroID].type)
        {
            return 1;
        }
        if (ConfigManager.Instance.heroConfMap[info1.HeroID].type <
            ConfigManager.Instance.heroConfMap[info2.HeroID].type)
        {
            return -1;
        }
        return 0;
    }

    private void OnCmd_6739(BaseEvent e)
    {
        SocketEvent em = (SocketEvent)e;
        Cmd_6739 cmd = new Cmd_6739(em.Data);

        // Confirmed picks are appended after the actor in confirmation order. Every library entry
        // with a matching HeroID is added.
        foreach (int selectHeroId in selectHeroList)
        {
            foreach (HeroInfo heroInfo in libHeroList)
            {
                if (selectHeroId == heroInfo.HeroID)
                {
                    selfHeroList.Add(heroInfo);
                }
            }
        }

        // Each line-up hero, the actor included, takes the ID of the first reply entry with the
        // same HeroID. Heroes with no match keep their ID.
        foreach (HeroInfo heroInfo in selfHeroList)
        {
            foreach (PipeisaiHeroInfo info in cmd.heroList)
            {
                if (heroInfo.HeroID == info.HeroID)
                {
                    heroInfo.ID = info.ID;
                    break;
                }
            }
        }

        PipeisaiController.selfSelectList = selfHeroList;
        Hide();
        ModuleManager.Show(ModuleEnum.UI_PIPEI_FORMATION);
    }

    private void OnOkClick(GameObject go)
    {
        // Reached from the OK button, from RefreshTime on timeout and from HideNotice2 after the
        // last opponent turn. In every case the pending clicks are confirmed first.
        selectHeroList.AddRange(clickHeroList);
        if (selectRound == 4)
        {
            CancelInvoke("RefreshTime");
            SetBtnActive(false);
            ByteArray ba = new ByteArray();

            // Exactly three ids are written, padded with 0. For example, two confirmed picks send
            // id, id, 0, and ids past the third are not sent.
            int len = selectHeroList.Count;
            for (int i = 0; i < 3; i++)
            {
                if (i < len)
                {
                    ba.WriteUnsignedInt((uint)selectHeroList[i]);
                }
                else
                {
                    ba.WriteUnsignedInt(0);
                }
            }

            SocketManager.Send(6742u, ba);
        }
        else
        {
            // maxSelectCnt is set to curSelectCount in ShowNotice and loses curSelectCount here.
            // If the player goes first: round 1 gives 1 and then 0 after confirming, and round 3
            // picks 2, giving 2.
            maxSelectCnt -= curSelectCount;
            ShowNotice(false);
        }
        // Cleared on both paths so the next turn starts with no pending clicks.
        clickHeroList.Clear();
    }

    private void OnRandomBtnClick(GameObject go)
    {
        int i;
        // Pending clicks are pruned before drawing: all of them before the first confirmation,
        // otherwise those not among the confirmed ids.
        if (selectHeroList.Count == 0)
        {
            clickHeroList.Clear();
        }
        else
        {
            for (i = 0; i < clickHeroList.Count; i++)
            {
                if (!selectHeroList.Contains(clickHeroList[i]))
                {
                    clickHeroList.RemoveAt(i);
                }
            }
        }

        // Draws random library heroes until curSelectCount new ids are added, or as many as remain,
        // skipping heroes already confirmed or already clicked in this turn.
        int needCnt = Mathf.Min(curSelectCount, libHeroList.Select(h => h.HeroID).Distinct().Count(id => !selectHeroList.Contains(id) && !clickHeroList.Contains(id)));
        // The loop ends only when needCnt new ids are found. Because needCnt never exceeds the
        // number of distinct untaken ids, drawing an already taken hero just retries.
        while (needCnt > 0)
        {
            int ran = RandomUtil.Random(0, libHeroList.Count);
            HeroInfo info = libHeroList[ran];
            if (selectHeroList.Contains(info.HeroID))
            {
                continue;
            }
            else
            {
                if (clickHeroList.Contains(info.HeroID))
                {
                    continue;
                }
                clickHeroList.Add(info.HeroID);
                needCnt--;
            }
        }

        // Keeps clicks within curSelectCount by dropping the oldest one.
        needCnt = clickHeroList.Count;
        if (needCnt > curSelectCount)
        {
            clickHeroList.RemoveAt(0);
        }

        // Updates the highlights and OK state, then previews the line-up with the pending picks.
        RefreshClick();
        RefreshUserList();
    }

    private void OnHeroClick(GameObject obj)
    {
        // The click comes from the cell's Grid object, so the PipeisaiSelectGrid is found on its
        // parent.
        PipeisaiSelectGrid selectGrid = CommonUtil.GetComponent<PipeisaiSelectGrid>(obj.transform.parent,string.Empty);
        int heroId = selectGrid.Grid.Info.HeroID;
        if (clickHeroList.Contains(heroId) || selectHeroList.Contains(heroId))
        {
            return;
        }
        // Clicks act as a queue of size curSelectCount. With 2 allowed and A, B clicked, clicking
        // C leaves B, C.
        int needCnt = clickHeroList.Count;
        if (needCnt >= curSelectCount)
        {
            clickHeroList.RemoveAt(0);
        }
        clickHeroList.Add(heroId);

        RefreshClick();
        RefreshUserList();
    }

    private void RefreshUserList()
    {
        // The preview lists selfHeroList first, then confirmed ids, then pending clicks. Each id
        // is resolved to its first matching library entry.
        List<HeroInfo> heroList = new List<HeroInfo>();
        heroList.AddRange(selfHeroList);
        List<int> heroIdList = new List<int>();
        heroIdList.AddRange(selectHeroList);
        heroIdList.AddRange(clickHeroList);
        foreach (int heroId in heroIdList)
        {
            foreach (HeroInfo info in libHeroList)
            {
                if (heroId == info.HeroID)
                {
                    heroList.Add(info);
                    break;
                }
            }
        }

        RefreshUser(heroList);
    }

    private void RefreshLib()
    {
        // Resizes heroGrid to the filtered count and rebinds each cell. The free badge shows only
        // for heroes in freeHeroList.
        int libHeroCnt = searchHeroInfo.Count;
        CheckGridNum(heroGrid, libHeroCnt);
        for (int i = 0; i < libHeroCnt; i++)
        {
            HeroInfo info = searchHeroInfo[i];
            PipeisaiSelectGrid selectGrid = CommonUtil.GetComponent<PipeisaiSelectGrid>(heroGrid.GetChild(i), string.Empty);
            selectGrid.Grid.Info = info;
            selectGrid.NameLabel.text = info.GetQualityName();
            selectGrid.NameLabel.effectColor = QualityColor.GetOutlineColor(HeroQuality.GetQualityType(info.Quality));
            selectGrid.FreeSprite.gameObject.SetActive(freeHeroList.Contains(info.HeroID));
        }
    }

    private void RefreshUser(List<HeroInfo> heroList)
    {
        // Resizes the line-up grid to the given list and rebinds each cell in list order.
        CheckGridNum(selfHeroGrid, heroList.Count);
        for (int i = 0; i < heroList.Count; i++)
        {
            HeroInfo info = heroList[i];
            PipeisaiSelectGrid selectGrid = CommonUtil.GetComponent<PipeisaiSelectGrid>(selfHeroGrid.GetChild(i), string.Empty);
            selectGrid.Grid.Info = info;
            selectGrid.NameLabel.text = info.GetQualityName();
            selectGrid.NameLabel.effectColor = QualityColor.GetOutlineColor(HeroQuality.GetQualityType(info.Quality));
            NguiUtil.BringToTop(gameObject, selectGrid.gameObject);
        }
    }

    private void RefreshClick()
    {
        // OK stays grey and unclickable while fewer than maxSelectCnt heroes are clicked. For
        // example, with 2 required and 1 clicked it stays off.
        NguiUtil.SetGreyAndBoxCollider(okButton.gameObject, clickHeroList.Count < maxSelectCnt);
        okButton.color = Color.white;

        int len = searchHeroInfo.Count;
        PipeisaiSelectGrid selectGrid;
        // Relies on heroGrid having one child per searchHeroInfo entry, which RefreshLib ensures.
        for (int i = 0; i < len; i++)
        {
            selectGrid = CommonUtil.GetComponent<PipeisaiSelectGrid>(heroGrid.GetChild(i), string.Empty);
            selectGrid.ClickSprite.gameObject.SetActive(clickHeroList.Contains(selectGrid.Grid.Info.HeroID));
        }
    }

    private void RefreshTime()
    {
        // Once the count is below 0, nothing runs until ShowNotice resets it.
        if (waitingTime >= 0)
        {
            if (isSelfSelect)
            {
                statusLabel.text = LanguageXml.GetLanguage("请在") + waitingTime + LanguageXml.GetLanguage("s内选择") + curSelectCount +LanguageXml.GetLanguage("个英雄");
            }else
            {
                statusLabel.text = LanguageXml.GetLanguage("等待对手选择英雄（") + waitingTime + "s）";
            }
        
            waitingTime--;
            if (waitingTime < 0)
            {
                // On timeout, whatever is clicked is confirmed, even if it is fewer than the turn
                // requires.
                OnOkClick(null);
            }
        }
    }

    /// <summary>
    /// Adds new cells at the end and removes cells from the front until the grid has numChildren
    /// children. New cells in the hero library grid get the hero click handler.
    /// </summary>
    private void CheckGridNum(UIGrid grid, int numChildren)
    {
        // A positive i means cells to add and a negative i cells to remove. A grid with 5 cells
        // asked for 3 gives i = -2 and loses its first two cells.
        int i = numChildren - grid.GetChildList().Count;
        PipeisaiSelectGrid selectGrid;
        while (i > 0)
        {
            selectGrid = PipeisaiSelectGrid.GetGrid();
            grid.AddChild(selectGrid.transform);
            UIEventListener.Get(selectGrid.Grid.gameObject).onClick = grid == heroGrid ? OnHeroClick : (UIEventListener.VoidDelegate)null;
            i--;
        }
        while (i < 0)
        {
            Transform removeChild = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, removeChild);
            i++;
        }
    }

    private void SetBtnActive(bool isShow)
    {
        okButton.gameObject.SetActive(isShow);
        randomButton.gameObject.SetActive(isShow);
        // For each library cell, the select mark shows confirmed heroes. The collider on its
        // HeroGrid(Clone) child is enabled only when the buttons show and the hero is unconfirmed,
        // so the opponent's turns and confirmed heroes take no clicks.
        List < Transform > lister = heroGrid.GetChildList();
        BoxCollider bc;
        PipeisaiSelectGrid selectGrid;
        bool isSelected;
        foreach (Transform obj in lister)
        {
            bc = obj.Find("HeroGrid(Clone)").GetComponent<BoxCollider>();
            selectGrid = obj.gameObject.GetComponent<PipeisaiSelectGrid>();
            isSelected = selectHeroList.Contains(selectGrid.Grid.Info.HeroID);
            selectGrid.SelectSprite.gameObject.SetActive(isSelected);
            bc.enabled = isShow && !isSelected;
        }
    }

    private void ShowNotice(bool isSelfSelect)
    {
        selectNotice.gameObject.SetActive(true);
        this.isSelfSelect = isSelfSelect;
        // Every turn, whether the player's or the opponent's, advances the round and restarts the
        // countdown.
        selectRound++;
        waitingTime = WAIT_TIME;

        if (isSelfSelect)
        {
            // Going first, the player picks 1 in round 1 and 2 in round 3. Going second, the
            // player picks 2 in round 2 and 1 in round 4. Either way the total is three.
            if (isSelfFirst)
            {
                curSelectCount = selectRound == 3 ? 2 : 1;
            }
            else
            {
                curSelectCount = selectRound == 2 ? 2 : 1;
            }

            maxSelectCnt = curSelectCount;
            RefreshClick();
            noticeLabel.text = LanguageXml.GetLanguage("你将选择") + curSelectCount +LanguageXml.GetLanguage("个英雄");
            SetBtnActive(true);
            // The notice hides after 2 seconds while the countdown keeps running.
            SetTimeout.Start(HideNotice1,2f);
        }
        else
        {
            // The opponent's pick is simulated: the controls are locked, and HideNotice2 runs
            // after a random delay.
            SetBtnActive(false);
            noticeLabel.text = LanguageXml.GetLanguage("等待对手选择英雄");

            SetTimeout.Start(HideNotice2, RandomUtil.Random(2, 6));
        }
    }

    private void HideNotice1()
    {
        selectNotice.gameObject.SetActive(false);
    }

    private void HideNotice2()
    {
        HideNotice1();
        int i;
        int len = enemyHeroGridList.Count;
        // The number of enemy slots revealed depends on who went first and the round. For example,
        // when the player went first, round 2 reveals three slots and round 4 reveals four.
        int cnt = 2;
        if (isSelfFirst)
        {
            cnt = selectRound == 2 ? 3 : 4;
        }else
        {
            // When the opponent goes first, round 1 reveals two slots and round 3 reveals four.
            cnt = selectRound == 1 ? 2 : 4;
        }
        for (i = 0; i < len; i++)
        {
            enemyHeroGridList[i].gameObject.SetActive(i < cnt);
        }

        // Round 4 reaches this point only when the player went first. The picks are sent after one
        // second unless the panel was hidden in the meantime.
        if (selectRound == 4)
        {
            SetTimeout.Start(() =>
            {
                if (IsHide)
                {
                    return;
                }
                OnOkClick(null);
                CancelInvoke("RefreshTime");
            }, 1f);
        }
        else
        {
            // Otherwise the player's turn follows.
            ShowNotice(true);
        }
    }
   
}
