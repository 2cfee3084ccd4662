/*
 * Runs the qualifying arena screen: it shows the player's rank, remaining challenges and daily
 * reward, loads three opponents with 3D avatars, and takes a chosen opponent through a comparison
 * view into a battle. Data arrives through paired socket commands: OnShow sends 6220, whose reply
 * fills myInfo and then sends 6224 for the opponent list, which either goes straight to NpcManager
 * or first fetches player summaries with 6232. The NpcManager "update" event then calls
 * flushOther, which fills each slot and the parallel per-slot lists. A click on an opponent
 * gathers heroes, reinforcements and the formation (5016) for the comparison. Its fight callback
 * checks the lineup (5018), confirms the challenge with 6226, and starts the battle from
 * OnCmd_5019. Slots are 1-based in currentLevel, while the per-slot lists are read at currentLevel
 * - 1, so flushOther must have run before any challenge.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

public class QualifyingPanel : AppModule
{
    private string SHOW_ALL = LanguageXml.GetLanguage("显示全部");
    private string SHOW_THREE = LanguageXml.GetLanguage("显示前三");
    /// <summary>
    /// Cooldown added to TimeManager.Time when the opponent list is refreshed by hand;
    /// UpdateFlushCd counts it down once per interval tick.
    /// </summary>
    private const int FLUSH_CD = 180;
    /// <summary>
    /// Ranks above this value are shown as localised text in flushRole instead of a number.
    /// </summary>
    private int maxRank = 10000;
    /// <summary>
    /// Type of the selected opponent's list entry: 0 means an NPC lineup built from config, 1 means
    /// another player whose heroes come from the server.
    /// </summary>
    private int currentChanggleType;
    /// <summary>
    /// Selected opponent slot, 1 to 3, parsed from the clicked object's name; most per-slot lookups
    /// subtract one from it.
    /// </summary>
    private int currentLevel;
    /// <summary>
    /// Enemy lineup handed to the battle by Changgle and read in OnCmd_5019; flushOther declares a
    /// local list with the same name, which does not touch this field.
    /// </summary>
    private List<HeroInfo> tempList;
    /// <summary>
    /// fubenIds, sexs and names are parallel lists filled in slot order by flushOther and indexed
    /// by currentLevel - 1 when a challenge is sent or started; player slots store 999998 as their
    /// dungeon id.
    /// </summary>
    private List<int> fubenIds = new List<int>();
    private List<int> sexs = new List<int>();
    private List<string> names = new List<string>();
    /// <summary>
    /// Dungeon config chosen for each NPC slot, keyed by slot number 1 to 3, so the comparison view
    /// can show the same lineup that flushOther rolled.
    /// </summary>
    private Dictionary<int, FubenConf> npcDict = new Dictionary<int, FubenConf>();
    /// <summary>
    /// Stays false until the first manual refresh, so the refresh particle only plays after
    /// ClickSwitch; nothing in this class sets it back to false.
    /// </summary>
    private bool firstTexxiao;
    private UILabel cdTxt;
    private UILabel coinTxt;
    private UILabel zijinTxt;
    private GameObject flushBtn;
    /// <summary>
    /// Force shown for each slot in slot order, rebuilt by flushOther and read by OnCmd_5017 as the
    /// NPC's force in the comparison.
    /// </summary>
    public static List<int> enomylist = new List<int>();
    /// <summary>
    /// Force sent with the challenge request for slots 0 to 2; for NPC slots it is the summed
    /// estimate from flushOther, for player slots the server's value.
    /// </summary>
    public int[] tempForce = new int[4];

    private GuideInfo guideInfo;
    /// <summary>
    /// Zero-based index of the avatar last clicked, written by ClickAvater.
    /// </summary>
    public static int currentAvatorindex = 0;
    /// <summary>
    /// Player's rank from the latest 6221 reply.
    /// </summary>
    public static uint currentPos = 0u;
    /// <summary>
    /// Hero data for a player opponent fetched by LookOther, used only to fill the comparison view.
    /// </summary>
    private QualifyHero lookInfo;
    private GameObject chanllengeBtn0;
    private GameObject chanllengeBtn1;
    private GameObject chanllengeBtn2;
    private GameObject allInfoGo;
    private GameObject showAllLabelGo;
    private GameObject showThreeLabelGo;
    private GameObject rewardSprite;

    private ZjzdPreThreePanel preThreePanel;

    private Avatar selfAvatar;
    private Avatar rivalAvatar1;
    private Avatar rivalAvatar2;
    private Avatar rivalAvatar3;
    private GameObject tempObj;
    /// <summary>
    /// NPC lineups keyed by slot number 1 to 3; only NPC slots get an entry, so reading it for a
    /// player slot would throw.
    /// </summary>
    private Dictionary<int, List<HeroInfo>> rankList;
    /// <summary>
    /// myInfo holds the player's own arena state from 6221, myList holds the opponent entries from
    /// 6225 and showOtherInfo holds the player summaries from 6233.
    /// </summary>
    private QualifyingInfo myInfo;
    private QualifyEnomyInfoList myList;
    private List<stSimpleUserInfov> showOtherInfo;

    protected override void OnAwake()
    {
        // Stops tracking and hides the player's scene character while this panel is visible.
        isStopTracking = isHidePlayerWhenShow = true;
        CloseButton.AddCloseButton(transform, OnClose, null);
        allInfoGo = transform.Find("Layer").gameObject;

        preThreePanel = new ZjzdPreThreePanel(transform.Find("preThreeSprite"));

        GameObject topContainer = transform.Find("Layer/topContainer").gameObject;
        ResizeUtil.AlignToTop(topContainer);
        // Both top containers, the main layer's and the top-three view's, are pinned to the top
        // edge.
        topContainer = transform.Find("preThreeSprite/topContainer").gameObject;
        ResizeUtil.AlignToTop(topContainer);

        GameObject bgTextureContainer = transform.Find("bgTexture").gameObject;
        // After the height is fitted, the y scale is copied to x so the background keeps its
        // aspect ratio instead of stretching.
        ResizeUtil.ResizeHeight(bgTextureContainer);
        bgTextureContainer.transform.localScale = new Vector3(bgTextureContainer.transform.localScale.y, bgTextureContainer.transform.localScale.y, bgTextureContainer.transform.localScale.z);

        GameObject tempButton;
        // Buttons chanllengeBtn1 to chanllengeBtn3 are renamed "1" to "3" so ClickAvater and
        // ClickChallange can parse the slot number straight from obj.name; the fields are
        // zero-based, so chanllengeBtn0 holds button 1.
        for (int i = 1; i < 4; i++)
        {
            tempButton = transform.Find("Layer/btns/chanllengeBtn" + i).gameObject;
            tempButton.name = i.ToString();
            UIEventListener.Get(tempButton).onClick = ClickAvater;
            if (i == 1)
            {
                chanllengeBtn0 = tempButton;
            }
            else if (i == 2)
            {
                chanllengeBtn1 = tempButton;
            }
            else if (i == 3)
            {
                chanllengeBtn2 = tempButton;
            }
        }
        for (int i = 0; i < 4; i++)
        {
            transform.Find("Layer/info/" + i + "/UILabel_40").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("排名");
            transform.Find("Layer/info/" + i + "/UILabel_44").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战力");
        }
        // The guide marker is attached to the third challenge button only once, and
        // UpdateGuideInfo later flags it as clicked.
        if (guideInfo == null)
        {
            guideInfo = chanllengeBtn2.AddComponent<GuideInfo>();
            guideInfo.id = 50041;
            guideInfo.transform = chanllengeBtn2.transform;
        }
        flushBtn = transform.Find("Layer/btns/ClickFlush").gameObject;
        cdTxt = flushBtn.transform.Find("cdTxt").gameObject.GetComponent<UILabel>();

        showAllLabelGo = transform.Find("showBtn/showAllLabel").gameObject;
        showThreeLabelGo = transform.Find("showBtn/showThreeLabel").gameObject;
        // The toggle starts in the full view, so only the label that offers the top three is
        // visible.
        showAllLabelGo.SetActive(false);

        UIEventListener.Get(transform.Find("showBtn").gameObject).onClick = OnShowThreeHeroInfo;
        // The refresh button, the challenge-count area and the five top-bar entries share
        // handlers; ClickRightList tells the entries apart by GameObject name.
        UIEventListener.Get(flushBtn).onClick = ClickSwitch;
        UIEventListener.Get(transform.Find("Layer/topContainer/shengyucishu").gameObject).onClick = ClickAddLife;
        UIEventListener.Get(transform.Find("Layer/topContainer/fangshou").gameObject).onClick = ClickRightList;
        UIEventListener.Get(transform.Find("Layer/topContainer/zhanbao").gameObject).onClick = ClickRightList;
        UIEventListener.Get(transform.Find("Layer/topContainer/paihang").gameObject).onClick = ClickRightList;
        UIEventListener.Get(transform.Find("Layer/topContainer/shangdian").gameObject).onClick = ClickRightList;
        UIEventListener.Get(transform.Find("Layer/topContainer/jifen").gameObject).onClick = ClickRightList;

        // The help text under the challenge count is laid out here; when Global.isOpenVip is false
        // it and its sprite are hidden.
        UILabel label = transform.Find("Layer/topContainer/shengyucishu/UILabel_40").GetComponent<UILabel>();
        label.transform.localPosition = new Vector3(68, -45, 0);
        label.fontSize = 28;
        label.alignment = NGUIText.Alignment.Left;
        label.text = LanguageXml.GetLanguage("1.免费可挑战次数随V等级递增") + "\n" + LanguageXml.GetLanguage("2.每提升1级V等级可增加2次购买次数");
        if (!Global.isOpenVip)
        {
            label.gameObject.SetActive(false);
            transform.Find("Layer/topContainer/Sprite").gameObject.SetActive(false);
        }
        rewardSprite = transform.Find("rewardSprite").gameObject;
        coinTxt = transform.Find("rewardSprite/CoinTxt").GetComponent<UILabel>();
        zijinTxt = transform.Find("rewardSprite/ZijinTxt").GetComponent<UILabel>();
        UIEventListener.Get(transform.Find("rewardSprite/checkRewardBtn").gameObject).onClick = onShowPaiweiRankRewardPanel;
        transform.Find("preThreeSprite/rankSprite0/UILabel_44").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战力") + "";
        transform.Find("preThreeSprite/rankSprite1/UILabel_44").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战力") + "";
        transform.Find("preThreeSprite/rankSprite2/UILabel_44").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战力") + "";

        transform.Find("preThreeSprite/rankSprite0/lookOverBtn/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击查看");
        transform.Find("preThreeSprite/rankSprite1/lookOverBtn/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击查看");
        transform.Find("preThreeSprite/rankSprite2/lookOverBtn/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击查看");
        transform.Find("rewardSprite/rewardTxt1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当日奖励：");
        transform.Find("rewardSprite/rewardTxt2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励将于21点通过邮件发送");
        transform.Find("rewardSprite/checkRewardBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击查看");
    }

    protected override void OnShow()
    {
        // The listener goes on before any request so that the NpcManager update caused by the
        // opponent replies reaches flushOther.
        NpcManager.Instance.AddEventListener("update", OnUpdateNpcConf);

        // Starts the 6220 to 6221 to 6224 chain; the player's own avatar loads at once from the
        // actor's sex without waiting for it.
        applyQualify();
        showModule(1, (int)Global.ActorInfo.Sex);

        // A cooldown saved in SettingManager from an earlier refresh survives closing the panel,
        // so the button stays greyed and the countdown resumes until it expires.
        if (SingletonInstance<SettingManager>.Instance.FlushZijinCd > TimeManager.Time)
        {
            NguiUtil.SetGreyAndBoxCollider(flushBtn, true);
            UpdateFlushCd();
            SetInterval.Start(UpdateFlushCd, 1, true);
        }
        else
        {
            cdTxt.text = LanguageXml.GetLanguage("立即刷新");
        }
        base.OnShow();
    }

    protected override void OnHide()
    {
        // Avatars were kept with isAutoDestroy false while shown; setting it back to true releases
        // each loaded one.
        if (selfAvatar != null)
        {
            selfAvatar.isAutoDestroy = true;
        }
        if (rivalAvatar1 != null)
        {
            rivalAvatar1.isAutoDestroy = true;
        }
        if (rivalAvatar2 != null)
        {
            rivalAvatar2.isAutoDestroy = true;
        }
        if (rivalAvatar3 != null)
        {
            rivalAvatar3.isAutoDestroy = true;
        }
        if (preThreePanel != null)
        {
            preThreePanel.Hide();
        }
        // Clears the countdown and every socket and manager listener this panel may have
        // registered, so replies that arrive after hiding do not reach it; 5019 and 6235 each have
        // two handlers, and both are removed.
        SetInterval.Clear(UpdateFlushCd);

        SocketManager.RemoveCmdListener(6233, OnCmd_6233);
        SocketManager.RemoveCmdListener(6221, OnCmd_6221);
        SocketManager.RemoveCmdListener(6231, OnCmd_6231);
        SocketManager.RemoveCmdListener(5019, shangzhengNumsBack);
        SocketManager.RemoveCmdListener(5019, OnCmd_5019);
        SocketManager.RemoveCmdListener(6225, OnCmd_6225);
        SocketManager.RemoveCmdListener(6227, OnCmd_6227);
        SocketManager.RemoveCmdListener(6235, OnCmd_6235);
        SocketManager.RemoveCmdListener(5017, OnCmd_5017);
        SocketManager.RemoveCmdListener(6235, LookOtherBack);

        HeroManager.RemoveEventListener("update", OnHero);
        ReinforcementManager.RemoveEventListener("update", OnReinforcement);
        NpcManager.Instance.RemoveEventListener("update", OnUpdateNpcConf);
    }

    /// <summary>
    /// With the top-three view open, close only switches back to the main view; a second close then
    /// closes the panel.
    /// </summary>
    protected override void OnClose()
    {
        if (preThreePanel.IsShow)
        {
            OnShowThreeHeroInfo(null);
        }
        else
        {
            base.OnClose();
        }
    }

    private void onShowPaiweiRankRewardPanel(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_PaiweiRankReward);
    }

    /// <summary>
    /// Raised by NpcManager after UpdateNpcList, which both opponent reply paths call, so the slots
    /// are rebuilt only once the player summaries have arrived.
    /// </summary>
    private void OnUpdateNpcConf(BaseEvent be)
    {
        flushOther();
    }

    /// <summary>
    /// pos 1 is the player's own model and pos 2 to 4 are opponent slots 1 to 3 (rivalAvatar1 to
    /// rivalAvatar3), each with its own anchor pair under Layer/model; a nonzero actionid loads
    /// that model, otherwise hero config 2000 is used when sex is 1 and 2001 for any other value.
    /// </summary>
    private void showModule(int pos, int sex, int actionid = 0)
    {
        switch (pos)
        {
            case 1:
                // Any previous model in the slot is released first so that refreshing does not
                // stack avatars.
                if (selfAvatar != null)
                {
                    selfAvatar.isAutoDestroy = true;
                    selfAvatar.OnDisable();
                }
                Avatar.GetAvatar(
                    sex == 1
                        ? SingletonInstance<ConfigManager>.Instance.heroConfMap[2000].actionResId
                        : SingletonInstance<ConfigManager>.Instance.heroConfMap[2001].actionResId,
                    transform.Find("Layer/model/1_1"),
                    transform.Find("Layer/model/1_2"),
                    delegate(Avatar instance)
                        {
                            // The instance is only kept while the panel is shown; otherwise its
                            // isAutoDestroy is left unchanged here.
                            if (!IsHide)
                            {
                                selfAvatar = instance;
                                selfAvatar.Depth = 0;
                                selfAvatar.isAutoDestroy = false;
                                selfAvatar.Model.transform.localPosition += new Vector3(0, 0.3f, 0);
                            }
                        }, transform.Find("Layer/model"), 130f, true, true, 0f, 0, true
                    );
                break;
            case 2:
                if (rivalAvatar1 != null)
                {
                    rivalAvatar1.isAutoDestroy = true;
                    rivalAvatar1.OnDisable();
                }
                // For example, an NPC slot whose dungeon supplies an actionId loads that model,
                // while a player slot or an NPC slot without one falls back to a model chosen by
                // sex.
                if (actionid != 0)
                {
                    Avatar.GetAvatar(actionid
                                     , transform.Find("Layer/model/2_1")
                                     , transform.Find("Layer/model/2_2")
                                     , delegate(Avatar instance)
                                           {
                                               if (!IsHide)
                                               {
                                                   rivalAvatar1 = instance;
                                                   rivalAvatar1.Depth = 0;
                                                   // The name "1" matches the challenge button's, so a
                                                   // click on the model selects slot 1 through
                                                   // ClickAvater.
                                                   rivalAvatar1.name = 1.ToString();
                                                   rivalAvatar1.isAutoDestroy = false;
                                                   rivalAvatar1.Model.transform.localPosition += new Vector3(0, 0.15f, 0);
                                                   UIEventListener.Get(rivalAvatar1.gameObject).onClick = ClickAvater;
                                               }
                                           },
                                     transform.Find("Layer/model"),
                                     -150f,
                                     true,
                                     true,
                                     0f,
                                     0
                                     , true
                        );
                }
                else
                {
                    Avatar.GetAvatar(
                        sex == 1
                            ? SingletonInstance<ConfigManager>.Instance.heroConfMap[2000].actionResId
                            : SingletonInstance<ConfigManager>.Instance.heroConfMap[2001].actionResId,
                        transform.Find("Layer/model/2_1"),
                        transform.Find("Layer/model/2_2"),
                        delegate(Avatar instance)
                            {
                                if (!IsHide)
                                {
                                    rivalAvatar1 = instance;
                                    rivalAvatar1.Depth = 0;
                                    rivalAvatar1.name = 1.ToString();
                                    rivalAvatar1.isAutoDestroy = false;
                                    rivalAvatar1.Model.transform.localPosition += new Vector3(0, 0.15f, 0);
                                    UIEventListener.Get(rivalAvatar1.gameObject).onClick = ClickAvater;
                                }
                            }, transform.Find("Layer/model"), -150f, true, true, 0f, 0, true
                        );
                }
                // Plays only after the first manual refresh, because AddFlushParticle checks
                // firstTexxiao.
                AddFlushParticle(transform.Find("Layer/model/texiao1"));
                break;
            case 3:
                if (rivalAvatar2 != null)
                {
                    rivalAvatar2.isAutoDestroy = true;
                    rivalAvatar2.OnDisable();
                }
                if (actionid != 0)
                {
                    Avatar.GetAvatar(actionid
                                     , transform.Find("Layer/model/3_1")
                                     , transform.Find("Layer/model/3_2")
                                     , delegate(Avatar instance)
                                           {
                                               if (!IsHide)
                                               {
                                                   rivalAvatar2 = instance;
                                                   rivalAvatar2.Depth = 0;
                                                   rivalAvatar2.name = 2.ToString();
                                                   rivalAvatar2.isAutoDestroy = false;
                                                   rivalAvatar2.Model.transform.localPosition += new Vector3(0, 0.12f, 0);
                                                   UIEventListener.Get(rivalAvatar2.gameObject).onClick = ClickAvater;
                                               }
                                           },
                                     transform.Find("Layer/model"),
                                     -150f,
                                     true,
                                     true,
                                     0f,
                                     0
                                     , true
                        );
                }
                else
                {
                    Avatar.GetAvatar(
                        sex == 1
                            ? SingletonInstance<ConfigManager>.Instance.heroConfMap[2000].actionResId
                            : SingletonInstance<ConfigManager>.Instance.heroConfMap[2001].actionResId,
                        transform.Find("Layer/model/3_1"),
                        transform.Find("Layer/model/3_2"),
                        delegate(Avatar instance)
                            {
                                if (!IsHide)
                                {
                                    rivalAvatar2 = instance;
                                    rivalAvatar2.Depth = 0;
                                    rivalAvatar2.name = 2.ToString();
                                    rivalAvatar2.isAutoDestroy = false;
                                    rivalAvatar2.Model.transform.localPosition += new Vector3(0, 0.12f, 0);
                                    UIEventListener.Get(rivalAvatar2.gameObject).onClick = ClickAvater;
                                }
                            }, transform.Find("Layer/model"), -150f, true, true, 0f, 0, true
                        );
                }
                // Slot 2 uses the same loading path as slot 1 with its own anchors, name "2", a
                // smaller vertical lift and the texiao2 particle.
                AddFlushParticle(transform.Find("Layer/model/texiao2"));
                break;
            case 4:
                if (rivalAvatar3 != null)
                {
                    rivalAvatar3.isAutoDestroy = true;
                    rivalAvatar3.OnDisable();
                }
                if (actionid != 0)
                {
                    Avatar.GetAvatar(actionid
                                     , transform.Find("Layer/model/4_1")
                                     , transform.Find("Layer/model/4_2")
                                     , delegate(Avatar instance)
                                           {
                                               if (!IsHide)
                                               {
                                                   rivalAvatar3 = instance;
                                                   rivalAvatar3.Depth = 0;
                                                   rivalAvatar3.name = 3.ToString();
                                                   rivalAvatar3.isAutoDestroy = false;
                                                   rivalAvatar3.Model.transform.localPosition += new Vector3(0, 0.12f, 0);
                                                   UIEventListener.Get(rivalAvatar3.gameObject).onClick = ClickAvater;
                                               }
                                           },
                                     transform.Find("Layer/model"),
                                     -150f,
                                     true,
                                     true,
                                     0f,
                                     0
                                     , true
                        );
                }
                else
                {
                    Avatar.GetAvatar(
                        sex == 1
                            ? SingletonInstance<ConfigManager>.Instance.heroConfMap[2000].actionResId
                            : SingletonInstance<ConfigManager>.Instance.heroConfMap[2001].actionResId,
                        transform.Find("Layer/model/4_1"),
                        transform.Find("Layer/model/4_2"),
                        delegate(Avatar instance)
                            {
                                if (!IsHide)
                                {
                                    rivalAvatar3 = instance;
                                    rivalAvatar3.Depth = 0;
                                    rivalAvatar3.name = 3.ToString();
                                    rivalAvatar3.isAutoDestroy = false;
                                    rivalAvatar3.Model.transform.localPosition += new Vector3(0, 0.12f, 0);
                                    UIEventListener.Get(rivalAvatar3.gameObject).onClick = ClickAvater;
                                }
                            }, transform.Find("Layer/model"), -150f, true, true, 0f, 0, true
                        );
                }
                // Slot 3 mirrors slot 2 with anchors 4_1 and 4_2, name "3" and the texiao3
                // particle.
                AddFlushParticle(transform.Find("Layer/model/texiao3"));
                break;
        }
    }

    private void AddFlushParticle(Transform parent)
    {
        // A new particle is parented under the given slot transform at its origin with unit scale;
        // nothing here removes particles from earlier refreshes.
        if (parent != null && firstTexxiao)
        {
            NguiParticle effect = NguiParticle.GetParticle("10001170");
            effect.transform.parent = parent;
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// With a null argument the challenge button is chosen from currentLevel, for example level 2
    /// selects chanllengeBtn1, whose name is "2"; any other level leaves tempObj null, which
    /// ClickChallange rejects.
    /// </summary>
    public void ChallangeFromOut(GameObject obj)
    {
        tempObj = obj;
        if (obj == null)
        {
            if (currentLevel == 1)
            {
                tempObj = chanllengeBtn0;
            }
            else if (currentLevel == 2)
            {
                tempObj = chanllengeBtn1;
            }
            else if (currentLevel == 3)
            {
                tempObj = chanllengeBtn2;
            }
        }
        shangzhengNums();
    }

    private void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning && guideInfo != null)
        {
            guideInfo.isClick = true;
        }
    }

    /// <summary>
    /// Asks for the attack formation (5018 with argument 1); shangzhengNumsBack counts the heroes
    /// placed before the challenge goes on.
    /// </summary>
    public void shangzhengNums()
    {
        SocketManager.AddCmdListener(5019, shangzhengNumsBack);
        SocketManager.Send(5018, 1);
    }

    private void shangzhengNumsBack(BaseEvent e)
    {
        SocketEvent socketEvent = (SocketEvent)e;
        ByteArray byteArray = socketEvent.Data;
        // 获取上阵人数
        Cmd_5019 cmd1 = new Cmd_5019(byteArray);
        // 布阵人物小于四人弹出提示
        if (cmd1.list.Count < 4)
        {
            string str = LanguageXml.GetLanguage("上阵人数不足4人是否继续？");

            // The handler is created once and reused; it opens the formation screen in its ZI_JIN
            // type.
            if (null == goFormationHandler)
            {
                goFormationHandler = () =>
                {
                    FormationPanelData data = new FormationPanelData();
                    data.type = FormationType.ZI_JIN;
                    ModuleManager.Show(ModuleEnum.UI_FORMATION, data);
                };
            }

            // Lets the player go to the formation screen, or fight anyway with fewer than four
            // heroes, which carries on with the saved tempObj.
            Alert.Show
                (
                    str,
                    goFormationHandler,
                    () =>
                    {
                        ClickChallange(tempObj);
                    },
                    string.Empty,
                    LanguageXml.GetLanguage("布阵"),
                    LanguageXml.GetLanguage("战斗")
                );
        }
        else
        {
            ClickChallange(tempObj);
        }
        // The listener is removed after every reply, so OnCmd_5019 can later use 5019 for the
        // battle step without this handler also firing.
        SocketManager.RemoveCmdListener(5019, shangzhengNumsBack);
    }

    private void ClickChallange(GameObject obj)
    {
        // The guard covers tempObj and myList; for the slot index below, myList.list must hold at
        // least currentLevel entries.
        if (tempObj == null || myList == null || myList.list == null || myList.list.Count == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }
        if (myInfo.challenge_count_left <= 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("挑战次数用完!"), 1.5f);
            return;
        }

        // The slot comes from the button name set in OnAwake: "3" gives currentLevel 3, reads
        // myList.list[2] and tempForce[2], and sends that entry's rank position and player id.
        currentLevel = Convert.ToInt16(obj.name);
        int index = currentLevel - 1;
        currentChanggleType = (int)myList.list[index].type;
        applyChanglle((int)myList.list[index].pos, (long)myList.list[index].playerid, tempForce[index]);
    }

    private void ClickSwitch(GameObject obj)
    {
        // A zero cooldown means no refresh has been made yet. For example, with Time 1000 the new
        // cooldown is 1180 and the countdown starts at 180.
        if (SingletonInstance<SettingManager>.Instance.FlushZijinCd == 0 || TimeManager.Time > SingletonInstance<SettingManager>.Instance.FlushZijinCd)
        {
            NguiUtil.SetGreyAndBoxCollider(flushBtn, true);
            SingletonInstance<SettingManager>.Instance.FlushZijinCd = FLUSH_CD + (int)TimeManager.Time;
            UpdateFlushCd();
            SetInterval.Start(UpdateFlushCd, 1, true);

            firstTexxiao = true;
            // State 1 asks the server for a new opponent list, unlike the default 0 that
            // OnCmd_6221 sends.
            applyEnemys(1);
        }
    }

    private void UpdateFlushCd()
    {
        // Once Time passes the stored cooldown the button is re-enabled and the timer stops; until
        // then the remainder, for example 1180 - 1000 = 180, is formatted for the label.
        if (TimeManager.Time > SingletonInstance<SettingManager>.Instance.FlushZijinCd)
        {
            cdTxt.text = LanguageXml.GetLanguage("立即刷新");
            SetInterval.Clear(UpdateFlushCd);
            NguiUtil.SetGreyAndBoxCollider(flushBtn, false);
        }
        else
        {
            cdTxt.text = StringUtil.WatchFormat((uint)SingletonInstance<SettingManager>.Instance.FlushZijinCd - TimeManager.Time);
        }
    }

    private void ClickAddLife(GameObject obj)
    {
        // The checks run in order: VIP level below 1 is turned away first, then missing data, then
        // no purchases left, and only then the price against the diamond balance.
        if (Global.ActorInfo.VipLevel < 1)
        {
            Alert.Show(LanguageXml.GetLanguage("此功能需达到V") + 1 + LanguageXml.GetLanguage("后开启！"), PayManager.Pay, null, string.Empty, LanguageXml.GetLanguage("充 值"), string.Empty, true);
            return;
        }
        if (myInfo == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }
        if (myInfo.rest_challenge_buy <= 0)
        {
            // At the highest VIP level nothing more can be unlocked, so only the daily limit is
            // shown; below it the prompt offers a top-up.
            if (Global.ActorInfo.VipLevel == SingletonInstance<ConfigManager>.Instance.maxVipLevel)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日购买次数已用尽，每日凌晨5点刷新！"), 1.5f);
            }
            else
            {
                Alert.Show(LanguageXml.GetLanguage("提升V等级可增加每日购买次数上限！"), PayManager.Pay, null, string.Empty, LanguageXml.GetLanguage("充 值"), string.Empty, true);
            }
        }
        else
        {
            if (myInfo.buy_changgleTimes > Global.ActorInfo.Diamand)
            {
                Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
            }
            else
            {
                string str = LanguageXml.GetLanguage("是否花费") + myInfo.buy_changgleTimes + LanguageXml.GetLanguage("元宝购买一次挑战次数？") + "\n" + LanguageXml.GetLanguage("每提升1级V等级增加每天购买次数2次！");
                Alert.Show(str
                    , () =>
                    {
                        // Sends the purchase request only; no reply listener is registered in this
                        // class.
                        this.applyLifes();
                    }
                    , null, string.Empty, string.Empty
                    , string.Empty, false
                    );
            }
        }
    }

    private void ClickRightList(GameObject obj)
    {
        switch (obj.name)
        {
            case "fangshou":
                FormationPanelData formationPanelData = new FormationPanelData();
                formationPanelData.type = FormationType.FANG_SHOU;
                ModuleManager.Show(ModuleEnum.UI_FORMATION, formationPanelData);
                break;
            case "zhanbao":
                ModuleManager.Show(ModuleEnum.UI_Qualifying_report);
                break;
            case "paihang":
                ModuleManager.Show(ModuleEnum.UI_RANKING_MAIN, RankMainPanel.TypeB.jianghu_paiweisai);
                break;
            case "shangdian":
                ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.ziJin);
                break;
            case "jifen":
                ModuleManager.Show(ModuleEnum.UI_Qualifying_score);
                break;
        }
    }

    private Action goFormationHandler;

    /// <summary>
    /// Toggles between the full view and the top-three panel, swapping which label is visible and
    /// hiding the reward box while the top three are shown.
    /// </summary>
    private void OnShowThreeHeroInfo(GameObject go)
    {
        if (preThreePanel.IsShow)
        {
            rewardSprite.SetActive(true);
            showThreeLabelGo.SetActive(true);
            showAllLabelGo.SetActive(false);

            preThreePanel.Hide();
            allInfoGo.SetActive(true);
        }
        else
        {
            rewardSprite.SetActive(false);
            showThreeLabelGo.SetActive(false);
            showAllLabelGo.SetActive(true);

            allInfoGo.SetActive(false);
            preThreePanel.Show();
        }
    }

    /// <summary>
    /// The 6221 listener stays registered until OnHide rather than removing itself.
    /// </summary>
    public void applyQualify()
    {
        SocketManager.AddCmdListener(6221, OnCmd_6221);
        SocketManager.Send(6220);
    }

    private void OnCmd_6221(BaseEvent e)
    {
        SocketEvent socketEvent = (SocketEvent)e;
        ByteArray byteArray = socketEvent.Data;
        // A rank position of 0 in the reply is treated as a failed load; the opponent list is
        // still requested either way.
        myInfo = null;
        myInfo = new QualifyingInfo(byteArray);

        currentPos = myInfo.pos;
        if (myInfo.pos == 0)
        {
            Alert.Show(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"));
        }
        else
        {
            flushRole();
        }
        applyEnemys();
    }

    public void applyEnemys(int state = 0)
    {
        SocketManager.AddCmdListener(6225, OnCmd_6225);
        SocketManager.Send(6224, (byte)state);
    }

    /// <summary>
    /// The list is stored before anything else because flushOther, ClickAvater and ClickChallange
    /// all read myList later.
    /// </summary>
    private void OnCmd_6225(BaseEvent e)
    {
        SocketEvent socketEvent = (SocketEvent)e;
        ByteArray byteArray = socketEvent.Data;
        myList = null;
        myList = new QualifyEnomyInfoList(byteArray);
        List<UInt64> tempOtherInfo = OtherInfo();
        // With no player entries the NPC config can be updated at once; otherwise the update waits
        // for OnCmd_6233 so that showOtherInfo is filled before flushOther runs.
        if (tempOtherInfo.Count == 0)
        {
            NpcManager.Instance.UpdateNpcList(SingletonInstance<ConfigManager>.Instance.robitNpcList);
        }
        else
        {
            applyOtherPlayers(tempOtherInfo.Count, tempOtherInfo);
        }
        SocketManager.RemoveCmdListener(6225, OnCmd_6225);
    }

    /// <summary>
    /// Collects the player ids of entries with type 1, in list order; flushOther later uses the
    /// replies in that same order.
    /// </summary>
    private List<UInt64> OtherInfo()
    {
        List<UInt64> otherInfo = new List<ulong>();
        for (int i = 0; i < myList.list.Count; i++)
        {
            QualifyEnomyInfo temp = myList.list[i];
            if (temp.type == 1)
            {
                otherInfo.Add(temp.playerid);
            }
        }
        return otherInfo;
    }

    /// <summary>
    /// The request body is a one-byte count followed by each id as an unsigned long, so size should
    /// equal id.Count and fit in a byte.
    /// </summary>
    public void applyOtherPlayers(int size, List<UInt64> id)
    {
        ByteArray ba = new ByteArray();
        ba.WriteUnsignedByte((uint)size);
        for (int i = 0; i < id.Count; i++)
        {
            ba.WriteUnsignedLong(id[i]);
        }
        SocketManager.AddCmdListener(6233, OnCmd_6233);
        SocketManager.Send(6232, ba);
    }

    private void OnCmd_6233(BaseEvent e)
    {
        SocketEvent socketEvent = (SocketEvent)e;
        ByteArray byteArray = socketEvent.Data;
        // The reply mirrors the request: a one-byte count followed by that many user records,
        // stored in reply order.
        int size = (int)byteArray.ReadUnsignedByte();
        showOtherInfo = null;
        showOtherInfo = new List<stSimpleUserInfov>();
        for (int i = 0; i < size; i++)
        {
            stSimpleUserInfov enimeInfo = new stSimpleUserInfov(byteArray);
            showOtherInfo.Add(enimeInfo);
        }
        // Triggers the NpcManager "update" event that leads to flushOther, now that the player
        // summaries are in place.
        NpcManager.Instance.UpdateNpcList(SingletonInstance<ConfigManager>.Instance.robitNpcList);
        SocketManager.RemoveCmdListener(6233, OnCmd_6233);
    }

    public void applyScore_Report()
    {
        SocketManager.AddCmdListener(6231, OnCmd_6231);
        SocketManager.Send(6230);
    }

    /// <summary>
    /// The reply is not read; the handler only removes itself.
    /// </summary>
    private void OnCmd_6231(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6231, OnCmd_6231);
    }

    public void applyLifes()
    {
        SocketManager.Send(6238);
    }

    private void flushRole()
    {
        if (myInfo != null)
        {
            // For example, position 12345 is above maxRank (10000) and shows the localised text,
            // while 42 shows "42"; the daily reward amounts are then looked up by the same
            // position.
            transform.Find("Layer/info/0/rank").gameObject.GetComponent<UILabel>().text = myInfo.pos <= maxRank ? myInfo.pos.ToString() : LanguageXml.GetLanguage("万名之外");
            transform.Find("Layer/topContainer/shengyucishu/UILabel_39").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余次数:") + myInfo.challenge_count_left.ToString();
            transform.Find("Layer/info/0/force").gameObject.GetComponent<UILabel>().text = myInfo.fight_point.ToString();
            transform.Find("Layer/info/0/name").gameObject.GetComponent<UILabel>().text = Global.ActorInfo.UserName.ToString();
            transform.Find("Layer/info/0/level").gameObject.GetComponent<UILabel>().text = "Lv." + Global.ActorInfo.Level.ToString();
            // The badge is shown by scaling it to one when get_score_reward is 1, and to zero
            // otherwise.
            transform.Find("Layer/topContainer/jifen/show").localScale = myInfo.get_score_reward == 1 ? Vector3.one : Vector3.zero;
            PaiweiRankRewardItem item = SingletonInstance<PaiweiScoreXml>.Instance.GetRankRewardItem((int)myInfo.pos);
            this.coinTxt.text = item.item1Count.ToString();
            this.zijinTxt.text = item.item2Count.ToString();
        }
    }

    private void flushOther()
    {
        // The per-slot lists and rankList are rebuilt from scratch so their indexes line up with
        // slots 1 to 3 of the newest opponent list.
        enomylist.Clear();
        fubenIds.Clear();
        sexs.Clear();
        names.Clear();
        rankList = null;
        rankList = new Dictionary<int, List<HeroInfo>>();
        // A copy is used so that taking the front entry for each player slot leaves showOtherInfo
        // whole for OnCmd_5017.
        List<stSimpleUserInfov> tempShowOtherInfo = null;
        if (showOtherInfo != null)
        {
            tempShowOtherInfo = new List<stSimpleUserInfov>(showOtherInfo);
        }
        if (myList != null && myList.list.Count > 0)
        {
            // The first three entries of myList.list are read, one for each slot. The values -9999
            // and "-9999" stay on the labels for an entry whose type is neither 0 nor 1, and such
            // an entry adds nothing to fubenIds, sexs or names, which would shift later slots.
            for (int i = 0; i < 3; i++)
            {
                QualifyEnomyInfo info = myList.list[i];
                int posInfo = -9999;
                string nameInfo = "-9999";
                int forceInfo = 0;
                int levelInfo = 1;
                int sexInfo = 1;
                if (info.type == 0)
                {
                    posInfo = (int)info.pos;
                    RobitRankConf robitConf = SingletonInstance<ConfigManager>.Instance.getRobitRankConfByRank(posInfo);
                    List<HeroInfo> tempList = new List<HeroInfo>();
                    rankList.Add(i + 1, tempList);
                    // A dungeon is drawn at random from the rank's list on each refresh, so the
                    // same rank can show a different lineup each time.
                    int fubenId = robitConf.funbenIdList[RandomUtil.Random(0, robitConf.funbenIdList.Count)];
                    FubenConf confInfo = SingletonInstance<ConfigManager>.Instance.fubenMap[fubenId];
                    // Each refresh stores the slot's current dungeon, so the compare view matches
                    // the lineup shown.
                    npcDict[i + 1] = confInfo;
                    levelInfo = SingletonInstance<ConfigManager>.Instance.getNpcConfByID(confInfo.TargetNpcList[0]).level;
                    nameInfo = confInfo.Name;
                    sexInfo = confInfo.Xingbie;
                    fubenIds.Add(fubenId);
                    sexs.Add(sexInfo);
                    names.Add(nameInfo);
                    // GroupStr is split on "|" into hero entries, each "npcId,index"; the id
                    // selects the NPC config and the index becomes the hero's formation position.
                    string[] heroGroups = confInfo.GroupStr.Split('|');
                    int lookOverID = 0;
                    for (int k = 0; k < heroGroups.Length; k++)
                    {
                        HeroInfo heroInfo = new HeroInfo(null);
                        string[] heros = heroGroups[k].Split(',');
                        NpcConf confNpc = SingletonInstance<ConfigManager>.Instance.getNpcConfByID(int.Parse(heros[0]));
                        // The model shown for slot i is the NPC in group entry i, so slot 1 shows
                        // the first entry; with fewer entries lookOverID stays 0 and showModule
                        // falls back to the model chosen by sex.
                        if (i == k)
                        {
                            lookOverID = confNpc.actionId;//获取可查看的enimy  id
                        }
                        // Only the dungeon's target NPC gets the dungeon's sex.
                        if (int.Parse(heros[0]) == confInfo.TargetNpcList[0])
                        {
                            heroInfo.sex = (uint)sexInfo;
                        }
                        tempList.Add(heroInfo);
                        heroInfo.HeroID = confNpc.ID;
                        heroInfo.Level = confNpc.level;
                        heroInfo.AtkOf = confNpc.Atk;
                        heroInfo.MagicAtkOf = confNpc.MagicAtk;
                        heroInfo.DefOf = confNpc.Def;
                        heroInfo.MagicDefOf = confNpc.MagicDef;
                        heroInfo.BloodOf = confNpc.Blood;
                        heroInfo.BloodCurrentOf = confNpc.BloodCurrent;
                        heroInfo.SpeedOf = confNpc.Speed;
                        heroInfo.Index = int.Parse(heros[1]);
                        heroInfo.SkillList = new List<int>();
                        string[] skills = confNpc.skillInfoStr.Split(',');
                        for (int j = 0; j < skills.Length; j++)
                        {
                            heroInfo.SkillList.Add(int.Parse(skills[j]));
                        }
                        // Each hero adds a weighted sum of its six stats, truncated to int. For
                        // example, Atk 100 at rate 2 plus Blood 1000 at rate 0.5, with the other
                        // terms 0, adds 700. tempForce[i] ends up as the total over all heroes.
                        forceInfo +=
                            (int)
                            ((heroInfo.AtkOf) * HeroMingkeXML.GetRateProperties(1) +
                             (heroInfo.MagicAtkOf) * HeroMingkeXML.GetRateProperties(2) +
                             (heroInfo.DefOf) * HeroMingkeXML.GetRateProperties(3) +
                             (heroInfo.MagicDefOf) * HeroMingkeXML.GetRateProperties(4) +
                             (heroInfo.BloodOf) * HeroMingkeXML.GetRateProperties(5) +
                             (heroInfo.SpeedOf) * HeroMingkeXML.GetRateProperties(6));
                        tempForce[i] = forceInfo;
                    }
                    showModule(i + 2, sexInfo, lookOverID);
                }
                else if (info.type == 1)
                {
                    posInfo = (int)info.pos;
                    // Player entries take summaries from the front of the copied list, so the nth
                    // type-1 entry gets the nth reply record.
                    stSimpleUserInfov userInfo = tempShowOtherInfo[0];
                    nameInfo = userInfo.userName;
                    forceInfo = (int)userInfo.force;
                    tempForce[i] = forceInfo;
                    levelInfo = (int)userInfo.level;
                    sexInfo = (int)userInfo.sex;
                    tempShowOtherInfo.RemoveAt(0);
                    fubenIds.Add(999998);
                    sexs.Add(sexInfo);
                    names.Add(nameInfo);
                    showModule(i + 2, sexInfo);
                }
                // Display rows 1 to 3 match the slots; row 0 is the player's own and is filled by
                // flushRole.
                Transform parent = transform.Find("Layer/info/" + (i + 1));
                parent.Find("rank").gameObject.GetComponent<UILabel>().text = posInfo.ToString();
                parent.Find("name").gameObject.GetComponent<UILabel>().text = nameInfo;
                parent.Find("force").gameObject.GetComponent<UILabel>().text = forceInfo.ToString();
                parent.Find("level").gameObject.GetComponent<UILabel>().text = "Lv." + levelInfo.ToString();
                enomylist.Add(forceInfo);
            }
        }
    }

    /// <summary>
    /// The body is the target rank position (uint), the player id (ulong), the force (uint), the
    /// slot's sex (byte) and the slot's name written with length 33; the sex and name come from the
    /// lists flushOther filled.
    /// </summary>
    public void applyChanglle(int target, long playerID, int tempForce)
    {
        SocketManager.AddCmdListener(6227, OnCmd_6227);
        ByteArray byteArray = new ByteArray();
        byteArray.WriteUnsignedInt((uint)target);
        byteArray.WriteUnsignedLong((ulong)playerID);
        byteArray.WriteUnsignedInt((uint)tempForce);
        byteArray.WriteUnsignedByte((byte)sexs[currentLevel - 1]);
        byteArray.WriteUTFBytes(names[currentLevel - 1], 33);
        SocketManager.Send(6226, byteArray);
    }

    private void OnCmd_6227(BaseEvent e)
    {
        SocketEvent socketEvent = (SocketEvent)e;
        ByteArray byteArray = socketEvent.Data;
        uint status = byteArray.ReadUnsignedByte();
        // Status 0 lets the fight go ahead: an NPC slot fights its stored lineup, while a player
        // slot first fetches that player's heroes with 6234.
        if (status == 0)
        {
            if (currentChanggleType == 0)
            {
                Changgle(rankList[currentLevel]);
            }
            else if (currentChanggleType == 1)
            {
                QualifyingFight((long)myList.list[currentLevel - 1].playerid);
            }
        }
        SocketManager.RemoveCmdListener(6227, OnCmd_6227);
    }

    public void QualifyingFight(long userID)
    {
        SocketManager.AddCmdListener(6235, OnCmd_6235);
        SocketManager.Send(6234, userID);
    }

    private void OnCmd_6235(BaseEvent e)
    {
        SocketEvent socketEvent = (SocketEvent)e;
        ByteArray byteArray = socketEvent.Data;
        QualifyHero enemyInfo = new QualifyHero(byteArray);
        // Actor heroes in the reply get the sex stored for the slot.
        for (int i = 0; i < enemyInfo.list.Count; i++)
        {
            if (HeroInfo.IsActor(enemyInfo.list[i].HeroID))
            {
                enemyInfo.list[i].sex = (uint)sexs[currentLevel - 1];
            }
        }
        if (enemyInfo.size > 0)
        {
            Changgle(enemyInfo.list);
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("挑战的对手信息未空..."));
        }
        SocketManager.RemoveCmdListener(6235, OnCmd_6235);
    }

    /// <summary>
    /// Stores the enemy lineup, then fetches the player's own formation; the battle starts in
    /// OnCmd_5019.
    /// </summary>
    private void Changgle(List<HeroInfo> list)
    {
        tempList = list;
        GetMyAttackFormation();
    }

    /// <summary>
    /// This request matches the one in shangzhengNums; by the time it is sent, shangzhengNumsBack
    /// has already removed itself.
    /// </summary>
    public void GetMyAttackFormation()
    {
        SocketManager.AddCmdListener(5019, OnCmd_5019);
        SocketManager.Send(5018, 1);
    }

    private void OnCmd_5019(BaseEvent e)
    {
        SocketEvent socketEvent = (SocketEvent)e;
        ByteArray byteArray = socketEvent.Data;
        Cmd_5019 cmd1 = new Cmd_5019(byteArray);

        AIGroupInfo playerAIGroupInfo = new AIGroupInfo();
        playerAIGroupInfo.TeamID = BattleTeamType.MY_TEAM;
        playerAIGroupInfo.AutoFight = true;
        playerAIGroupInfo.TeamList = new List<AITeamInfo>();
        AITeamInfo playerAITeamInfo = new AITeamInfo();
        playerAITeamInfo.TeamID = BattleTeamType.MY_TEAM;
        playerAITeamInfo.HeroList = new List<AIHeroInfo>();
        playerAIGroupInfo.TeamList.Add(playerAITeamInfo);
        // Each hero reported in the player's attack formation becomes an AI hero on the player's
        // team.
        for (int i = 0; i < cmd1.list.Count; i++)
        {
            var heroInfo = cmd1.list[i];
            AIHeroInfo playerAIHeroInfo = heroInfo.AIHeroInfo;
            playerAIHeroInfo.TeamID = BattleTeamType.MY_TEAM;
            playerAITeamInfo.HeroList.Add(playerAIHeroInfo);
        }

        AIGroupInfo enemyAIGroupInfo = new AIGroupInfo();
        enemyAIGroupInfo.TeamID = BattleTeamType.ENEMY_TEAM;
        enemyAIGroupInfo.AutoFight = true;
        enemyAIGroupInfo.TeamList = new List<AITeamInfo>();
        AITeamInfo enemyAITeamInfo = new AITeamInfo();
        enemyAITeamInfo.TeamID = BattleTeamType.ENEMY_TEAM;
        enemyAITeamInfo.HeroList = new List<AIHeroInfo>();
        enemyAIGroupInfo.TeamList.Add(enemyAITeamInfo);

        for (int i = 0; i < tempList.Count; i++)
        {
            HeroInfo heroInfo = tempList[i];
            // Enemy heroes with an index of 0 or less are left out of the battle.
            if (heroInfo.Index <= 0)
            {
                continue;
            }
            AIHeroInfo enemyAIHeroInfo = heroInfo.AIHeroInfo;
            enemyAIHeroInfo.TeamID = BattleTeamType.ENEMY_TEAM;
            enemyAITeamInfo.HeroList.Add(enemyAIHeroInfo);
        }

        // The battle uses the slot's dungeon id, which is 999998 for player opponents, then the
        // panel hides itself, which also clears its listeners.
        BattleAIManager.StartContinueBattle(playerAIGroupInfo, enemyAIGroupInfo, fubenIds[currentLevel - 1], 4);
        SocketManager.RemoveCmdListener(5019, OnCmd_5019);
        Hide();
    }

    private void ClickAvater(GameObject obj)
    {
        if (myInfo == null || myList == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }
        // Unlike ClickChallange, this only rejects a count of exactly 0.
        if (myInfo.challenge_count_left == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("挑战次数已用完！"), 1.5f);
            return;
        }
        UpdateGuideInfo(obj);
        // The name is "1" to "3" on both the challenge buttons and the opponent models, so either
        // one selects the slot.
        currentLevel = int.Parse(obj.name);
        currentAvatorindex = currentLevel - 1;
        currentChanggleType = (int)myList.list[currentAvatorindex].type;

        // An NPC slot already has its lineup in rankList, so it goes straight to refreshing
        // heroes; a player slot first fetches that player's heroes.
        if (currentChanggleType == 0)// npc
        {
            HeroManager.AddEventListener("update", OnHero);
            HeroManager.UpdateList();
        }
        else if (currentChanggleType == 1)// player
        {
            LookOther(myList.list[currentLevel - 1].playerid);
        }
    }

    // enemy new avatar info
    public void LookOther(UInt64 userID)
    {
        // Uses the same 6234/6235 pair as QualifyingFight, but with a separate handler that only
        // stores the data for the comparison.
        SocketManager.AddCmdListener(6235, LookOtherBack);
        SocketManager.Send(6234, userID);
    }

    private void LookOtherBack(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6235, LookOtherBack);
        SocketEvent socketEvent = (SocketEvent)e;
        ByteArray byteArray = socketEvent.Data;
        lookInfo = new QualifyHero(byteArray);
        // The heroes and reinforcements are then refreshed in turn (OnHero, then OnReinforcement,
        // then 5016), and each handler removes itself before starting the next step.
        if (lookInfo.size > 0)
        {
            HeroManager.AddEventListener("update", OnHero);
            HeroManager.UpdateList();
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("挑战的对手信息为空...."), 1.5f);
        }
    }

    #region Actor Info

    /// <summary>
    /// Each step waits for the manager's "update" event before starting the next, so the compare
    /// view sees current hero and reinforcement data.
    /// </summary>
    private void OnHero(BaseEvent e)
    {
        HeroManager.RemoveEventListener("update", OnHero);
        ReinforcementManager.AddEventListener("update", OnReinforcement);
        ReinforcementManager.UpdateList();
    }

    private void OnReinforcement(BaseEvent e)
    {
        ReinforcementManager.RemoveEventListener("update", OnReinforcement);
        SocketManager.AddCmdListener(5017, OnCmd_5017);
        // Requests formation 2 (a ushort); its reply gives the reinforcement id and the hero id
        // for each position.
        SocketManager.Send(5016, (ushort)2);
    }

    private void OnCmd_5017(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(5017, OnCmd_5017);
        SocketEvent socketEvent = (SocketEvent)e;
        Cmd_5017 cmd = new Cmd_5017(socketEvent.Data);

        // if is deconstructed, just skip the code.
        if (this == null)
        {
            return;
        }

        FormationCompareUserInfo compareUser0 = new FormationCompareUserInfo();
        compareUser0.userID = Global.ActorInfo.UserID;
        compareUser0.userName = Global.ActorInfo.UserName;
        compareUser0.level = (int)Global.ActorInfo.Level;
        compareUser0.force = (int)Global.ActorInfo.Force;
        compareUser0.guideID = Global.ActorInfo.GuildID;
        compareUser0.guideName = Global.ActorInfo.GuildName;
        compareUser0.reinforcementInfo = ReinforcementManager.GetInfo((int)cmd.reinfid);

        compareUser0.heroList = new List<HeroInfo>();
        // Positions are 1-based and follow the reply's order; a zero id marks an empty position
        // and is skipped, so for example ids [a, 0, b] give heroes at positions 1 and 3.
        for (int i = 1; i <= cmd.list.Count; i++)
        {
            UInt64 userId = cmd.list[i - 1];
            if (userId != 0)
            {
                HeroInfo heroInfo = new HeroInfo(null);
                HeroManager.GetInfo(userId).Clone(heroInfo);
                heroInfo.Index = i;
                compareUser0.heroList.Add(heroInfo);
            }
        }

        FormationCompareUserInfo compareUser1 = new FormationCompareUserInfo();
        if (currentChanggleType == 0)
        {
            // npcDict only has entries for slots that flushOther filled as NPCs, so a missing key
            // stops here with a message.
            if (!npcDict.ContainsKey(currentLevel))
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
                return;
            }
            FubenConf confInfo = npcDict[currentLevel];
            compareUser1.userID = 0;
            compareUser1.userName = confInfo.Name;
            compareUser1.level = SingletonInstance<ConfigManager>.Instance.getNpcConfByID(confInfo.TargetNpcList[0]).level;
            compareUser1.force = enomylist[currentLevel - 1];
            compareUser1.guideID = 0;
            compareUser1.guideName = string.Empty;
            compareUser1.reinforcementInfo = null;
            compareUser1.heroList = rankList[currentLevel];
            foreach (HeroInfo temp in compareUser1.heroList)
            {
                // Heroes with ids of 100000 and up get their names from the NPC config.
                if (temp.HeroID >= 100000)
                {
                    temp.Name = SingletonInstance<ConfigManager>.Instance.npcMap[temp.HeroID].name;
                }
            }

            FormationCompare.Show(FormationType.ZI_JIN, compareUser0, compareUser1, new Action(OnFight));
        }
        else if (currentChanggleType == 1)
        {
            // Finds the summary whose id matches the selected entry; with no match no comparison
            // is shown.
            foreach (stSimpleUserInfov temp in showOtherInfo)
            {
                if (temp.userID == myList.list[currentLevel - 1].playerid)
                {
                    compareUser1.userID = temp.userID;
                    compareUser1.userName = temp.userName;
                    compareUser1.level = (int)temp.level;
                    compareUser1.force = (int)temp.force;
                    compareUser1.guideID = temp.guideID;
                    compareUser1.guideName = temp.guideName;
                    // A reinforcement is only added when the fetched hero data names one.
                    if (lookInfo.reinforcementID != 0)
                    {
                        compareUser1.reinforcementInfo = new ProtoMsg.stCompSkillMsg();
                        compareUser1.reinforcementInfo.skillid = lookInfo.reinforcementID;
                        compareUser1.reinforcementInfo.qualv = lookInfo.reinforcementQuality;
                    }
                    compareUser1.heroList = lookInfo.list;

                    FormationCompare.Show(FormationType.ZI_JIN, compareUser0, compareUser1, new Action(OnFight));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Confirming in the compare view starts the challenge for the slot still held in currentLevel.
    /// </summary>
    private void OnFight()
    {
        ChallangeFromOut(null);
    }

    #endregion Actor Info
}
