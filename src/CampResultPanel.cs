/*
 * Shows the end-of-battle result for the camp war. OnShow reads the final result message held by
 * CampWarManager, compares its winner with the player's campId, and takes the win, fail or draw
 * path. Each path sets the win and draw flags, switches the title sprite and the matching summary
 * label, then fills the camp name and score, personal stats, the top three names, the camp reward
 * from config, and the personal and rank rewards from the message. The flags must be set before
 * showCampReward reads them, and the message must stay present while the fill helpers run; each
 * path clears both copies only at its end.
 */
using System;
using ProtoMsg;
using UnityEngine;

public class CampResultPanel : AppModule
{
    /// <summary>
    /// Config row for the current battle grade, looked up again from the battle field map each time
    /// the camp reward is drawn.
    /// </summary>
    private BattleFieldConf battleFieldReward;
    /// <summary>
    /// The two BG constants skin both title backgrounds by camp; PINGJU_BG is used as the title
    /// sprite on a draw.
    /// </summary>
    private const string ERENGU_BG = "qz_di1";
    private const string WULINMENG_BG = "qz_di";
    private const string PINGJU_BG = "pj";

    /// <summary>
    /// Title sprite names for the win and fail paths.
    /// </summary>
    private const string WIN_TITLE = "gx";
    private const string FAIL_TITLE = "shibai";
    /// <summary>
    /// Final result message copied from CampWarManager; null when no result is pending, and set
    /// back to null once one has been displayed.
    /// </summary>
    private stNtyCBFinalRes_SC stNtyCBFinalRes;

    /// <summary>
    /// Key into the battle field config map, read from CampWarManager at awake and used by
    /// showCampReward to pick the reward row.
    /// </summary>
    private int battleGrade = 1;//战场战道场id

    private Transform mask;

    private UISprite title;
    private UILabel campName;
    private UILabel campScore;
    private UISprite titleBG0;
    private UISprite titleBG1;

    private Transform winLabel;
    private Transform failLabel;
    private Transform drawLabel;
    private Transform winCampReward;

    //个人信息
    private Transform personalReward;
    private UILabel presonalScore;
    private UILabel winTimes;
    private UILabel winStreak;
    //前三信息
    private Transform CampHero;
    private UILabel firstName;
    private UILabel secondName;
    private UILabel thirdName;
    //奖励
    private Transform compReward;
    private UILabel rank;

    /// <summary>
    /// Set by the show paths before showCampReward runs: isWIn decides whether the camp reward is
    /// greyed, and isDraw picks the draw reward string and turns greying off.
    /// </summary>
    private bool isWIn;
    private bool isDraw;

    /// <summary>
    /// Caches child widgets by fixed hierarchy paths. If a child is renamed in the prefab, Find
    /// returns null and the GetComponent call after it throws.
    /// </summary>
    protected override void OnAwake()
    {
        // The close button and the mask both route to quit, so every way of leaving the panel goes
        // through the same scene check.
        CloseButton.AddCloseButton(transform, quit);

        mask = transform.Find("mask");

        title = transform.Find("title").GetComponent<UISprite>();
        campName = transform.Find("campName").GetComponent<UILabel>();
        campScore = transform.Find("campScore").GetComponent<UILabel>();
        winLabel = transform.Find("winLabel");
        failLabel = transform.Find("failLabel");
        drawLabel = transform.Find("drawLabel");
        titleBG0 = transform.Find("bg/Sprite0").GetComponent<UISprite>();
        titleBG1 = transform.Find("bg/Sprite1").GetComponent<UISprite>();
        winCampReward = transform.Find("winCampReward");

        //个人信息
        personalReward = transform.Find("personalReward");
        presonalScore = personalReward.Find("presonalScore").GetComponent<UILabel>();
        winTimes = personalReward.Find("winTimes").GetComponent<UILabel>();
        winStreak = personalReward.Find("winStreak").GetComponent<UILabel>();
        //前三信息
        CampHero = transform.Find("CampHero");
        firstName = CampHero.Find("firstName").GetComponent<UILabel>();
        secondName = CampHero.Find("secondName").GetComponent<UILabel>();
        thirdName = CampHero.Find("thirdName").GetComponent<UILabel>();
        //个人奖励
        compReward = transform.Find("compReward");
        rank = compReward.Find("rank").GetComponent<UILabel>();

        // The result is read here and again at every show, so a result that arrives after awake
        // is still picked up.
        stNtyCBFinalRes = CampWarManager.Instance.stNtyCBFinalRes;
        battleGrade = CampWarManager.getCanEnterMapLevel();

        // Static captions are localized once here rather than on each show.
        transform.Find("winLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("在刚才的战斗中，            的总积分是                获得优胜！");
        transform.Find("drawLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("在刚才的战斗中，            的总积分是                平局！：");
        transform.Find("failLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("在刚才的战斗中，            的总积分是                遗憾战败！");
        transform.Find("personalReward/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("个人积分：");
        transform.Find("personalReward/UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("胜场：");
        transform.Find("personalReward/UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("最高连胜：");
        transform.Find("personalReward").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("个人积分奖励：");
        transform.Find("CampHero").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("所在阵营综合排名前三的玩家");
        transform.Find("compReward").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("你的综合排名：       ，获得以下奖励：");
    }

    /// <summary>
    /// Re-reads the result on every show. When none is present, only a log line is written and the
    /// widgets keep whatever they last displayed.
    /// </summary>
    protected override void OnShow()
    {
        stNtyCBFinalRes = CampWarManager.Instance.stNtyCBFinalRes;
        if (stNtyCBFinalRes != null)
        {
            // winner holds a camp id. The values 1 and 2 are compared with the player's campId,
            // and any other value counts as a draw. For example, winner 2 with campId 1 takes the
            // fail path.
            if (stNtyCBFinalRes.winner == 1)
            {
                if (Global.ActorInfo.campId == 1)
                {
                    showWinCampReward();
                }
                else
                {
                    showFailCampReward();
                }
            }
            else if (stNtyCBFinalRes.winner == 2)
            {
                if (Global.ActorInfo.campId == 2)
                {
                    showWinCampReward();
                }
                else
                {
                    showFailCampReward();
                }
            }
            else
            {
                showDrawCampReward();
            }
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("奖励信息出错"));
        }
    }

    /// <summary>
    /// Clears the manager and both copies of the result, so a later show without a new result logs
    /// instead of redisplaying the old one.
    /// </summary>
    protected override void OnHide()
    {
        CampWarManager.Instance.clear();
        CampWarManager.Instance.stNtyCBFinalRes = null;
        stNtyCBFinalRes = null;
    }
    /// <summary>
    /// Hides the panel first. It then loads scene 100 as SceneEnum.CITY only when the current map's
    /// processType is 4; otherwise the player stays in the current scene.
    /// </summary>
    private void quit()
    {
        Hide();
        if (SceneManager.Instance.MapConf.processType == 4)
        {
            SceneManager.Instance.Load(100, SceneEnum.CITY);
        }
    }
    private void onClickMask(GameObject obj)
    {
        quit();
    }
    /// <summary>
    /// Win path. The three result paths differ only in the flags, the title sprite, the visible
    /// summary label and, for a draw, the reward caption.
    /// </summary>
    private void showWinCampReward()
    {
        isWIn = true;
        title.spriteName = WIN_TITLE;
        drawLabel.gameObject.SetActive(false);
        failLabel.gameObject.SetActive(false);
        winLabel.gameObject.SetActive(true);
        showCampName();
        showScore();
        showCampReward();
        showPersonalReward();
        showThreeReward();
        // The mask handler is bound here rather than at awake, so in this code the mask closes the
        // panel only after a result has been shown.
        UIEventListener.Get(mask.gameObject).onClick = onClickMask;

        // Cleared last because every helper called above reads stNtyCBFinalRes.
        stNtyCBFinalRes = null;
        CampWarManager.Instance.stNtyCBFinalRes = null;
    }

    /// <summary>
    /// Fail path. The camp reward is still filled in but greyed, because isWIn is false.
    /// </summary>
    private void showFailCampReward()
    {
        isWIn = false;
        title.spriteName = FAIL_TITLE;
        drawLabel.gameObject.SetActive(false);
        winLabel.gameObject.SetActive(false);
        failLabel.gameObject.SetActive(true);
        showCampName();
        showScore();
        showCampReward();
        showPersonalReward();
        showThreeReward();
        UIEventListener.Get(mask.gameObject).onClick = onClickMask;

        stNtyCBFinalRes = null;
        CampWarManager.Instance.stNtyCBFinalRes = null;
    }

    /// <summary>
    /// Draw path. It sets isDraw so showCampReward switches to draw_reward and keeps the icons in
    /// colour, and it relabels the camp reward caption.
    /// </summary>
    private void showDrawCampReward()
    {

        isDraw = true;
        isWIn = false;
        title.spriteName = PINGJU_BG;
        winCampReward.GetComponent<UILabel>().text = LanguageXml.GetLanguage("平局奖励："); 
        winLabel.gameObject.SetActive(false);
        failLabel.gameObject.SetActive(false);
        drawLabel.gameObject.SetActive(true);
        showCampName();
        showScore();
        showCampReward();
        showPersonalReward();
        showThreeReward();
        UIEventListener.Get(mask.gameObject).onClick = onClickMask;

        stNtyCBFinalRes = null;
        CampWarManager.Instance.stNtyCBFinalRes = null;       
    }

    /// <summary>
    /// campId 1 gets red NGUI colour markup ([RRGGBB]…[-]) and the ERENGU_BG backgrounds; any other
    /// campId gets blue and WULINMENG_BG.
    /// </summary>
    private void showCampName()
    {
        if (Global.ActorInfo.campId == 1)
        {
            campName.text = "[FF0000]" + LanguageXml.GetLanguage("恶人谷") + "[-]";
            titleBG0.spriteName = ERENGU_BG;
            titleBG1.spriteName = ERENGU_BG;
        }
        else
        {
            campName.text = "[0000FF]" + LanguageXml.GetLanguage("武林盟") + "[-]";
            titleBG0.spriteName = WULINMENG_BG;
            titleBG1.spriteName = WULINMENG_BG;
        }

        campScore.text = stNtyCBFinalRes.camp_score.ToString();
    }

    /// <summary>
    /// Copies the scalar stats and the top three names straight from the message. Numbers are
    /// printed raw with ToString, while reward counts go through simplifyNum.
    /// </summary>
    private void showScore()
    {
        presonalScore.text = stNtyCBFinalRes.personal_score.ToString();
        winTimes.text = stNtyCBFinalRes.win_match.ToString();
        winStreak.text = stNtyCBFinalRes.max_win_streak.ToString();
        rank.text = stNtyCBFinalRes.score_rank.ToString();
        firstName.text = stNtyCBFinalRes.rank_no1_name;
        secondName.text = stNtyCBFinalRes.rank_no2_name;
        thirdName.text = stNtyCBFinalRes.rank_no3_name;
    }
    /// <summary>
    /// Reward strings are itemId:count pairs separated by '/'. For example, "1001:5/1002:20" fills
    /// slot icon0 with item 1001 and count 5, and icon1 with item 1002 and count 20. The map
    /// indexer throws if battleGrade is not a key, and the Parse calls throw on a malformed pair.
    /// </summary>
    private void showCampReward()
    {
        battleFieldReward = ConfigManager.Instance.getBattleFieldMap()[battleGrade];
        string winRewardString = battleFieldReward.winReward;

        if (isDraw)
        {
            winRewardString = battleFieldReward.draw_reward;          
        }

        string[] rewardString1 = winRewardString.Split('/');
        for (int i = 0; i < rewardString1.Length; i++)
        {
            string[] rewardString2 = rewardString1[i].Split(':');
            ItemConf ItemConf = ItemManager.GetItemConf(int.Parse(rewardString2[0]));
            winCampReward.Find("icon" + i + "/num").GetComponent<UILabel>().text = CommonUtil.simplifyNum(uint.Parse(rewardString2[1]));
            // A copy of i for the icon callback. The for variable is shared across iterations, so
            // capturing it directly would point every late-loading icon at the final index.
            int newI = i;
            TextureLoader.Load(AssetUtil.GetItemIconUrl(ItemConf.Icon), texture =>
            {
                winCampReward.Find("icon" + newI + "/icon").GetComponent<UITexture>().mainTexture = texture;
            });

        }

        // A draw shows the reward in colour; otherwise the reward is greyed when the player's camp
        // lost.
        if (isDraw)
        {
            NguiUtil.SetGrey(winCampReward.gameObject, false);
        }
        else
        {
            NguiUtil.SetGrey(winCampReward.gameObject, !isWIn);
        }
    }

    /// <summary>
    /// Fills one slot per personal reward, from icon0 upward, and activates it. There is no
    /// existence check here, so the prefab needs at least as many iconN slots as there are rewards.
    /// </summary>
    private void showPersonalReward()
    {
        for (int i = 0; i < stNtyCBFinalRes.score_personal_rewards.Count; i++)
        {
            uint id = stNtyCBFinalRes.score_personal_rewards[i].item;
            uint x = stNtyCBFinalRes.score_personal_rewards[i].count;
            ItemConf ItemConf = ItemManager.GetItemConf((int)id);
            int newI = i;
            personalReward.Find("icon" + i + "/num").GetComponent<UILabel>().text = CommonUtil.simplifyNum(x);

            TextureLoader.Load(AssetUtil.GetItemIconUrl(ItemConf.Icon), texture =>
            {
                personalReward.Find("icon" + newI + "/icon").GetComponent<UITexture>().mainTexture = texture;
            });

            personalReward.Find("icon" + newI).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Rank rewards go into compReward slots, and any reward beyond the last existing iconN slot is
    /// skipped by the null check. The item config is still fetched for skipped rewards.
    /// </summary>
    private void showThreeReward()
    {
        for (int i = 0; i < stNtyCBFinalRes.rank_rewards.Count; i++)
        {
            uint id = stNtyCBFinalRes.rank_rewards[i].item;
            uint x = stNtyCBFinalRes.rank_rewards[i].count;
            ItemConf ItemConf = ItemManager.GetItemConf((int)id);
            int newI = i;
            if ((compReward.Find("icon" + newI) != null))
            {
                compReward.Find("icon" + newI + "/num").GetComponent<UILabel>().text = CommonUtil.simplifyNum(x);

                TextureLoader.Load(AssetUtil.GetItemIconUrl(ItemConf.Icon), texture =>
                {
                    compReward.Find("icon" + newI + "/icon").GetComponent<UITexture>().mainTexture = texture;
                });

                compReward.Find("icon" + newI).gameObject.SetActive(true);
            }
        }
    }
}
