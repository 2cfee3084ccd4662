/// <summary>
/// Shows the match result screen. OnAwake lays every element out hidden and starts loading the hero
/// bust. OnShow fills the win or lost labels from the Cmd_6741 in data, then starts a timed reveal:
/// ShowAvatar and ShowResult run at once, ShowDetail runs 0.2s later, and ShowDetailParticle_2 runs
/// 0.2s after that. OnShow and ShowDetail both compare PipeisaiController.cmd_6712.level with
/// info.level to choose the score block or the levelup block, so the block that gets filled is the
/// block that gets shown. A click on any background, or 15 seconds after OnShow, hides the panel
/// and quits the fight, and hiding queues the UI_PIPEI_FIRST panel.
/// </summary>
public class BattleResultPanel_Pipeisai : AppModule {
    #region Property
    /// <summary>
    /// Set in OnShow and read by every later step, including the methods run through Invoke, so
    /// none of them may run before OnShow.
    /// </summary>
    Cmd_6741 info;

    UnityEngine.Transform bg_1;
    UnityEngine.Transform bg_2;
    UnityEngine.Transform bg_3;

    UnityEngine.Transform leftRoot;
    
    UITexture heroTexture;
    UILabel closeLabel;
    UISprite winSprite;
    UISprite lostSprite;
    UnityEngine.Transform winRoot;
    UnityEngine.Transform lostRoot;
    UnityEngine.Transform iconRoot;
    UnityEngine.Transform scoreRoot;
    UnityEngine.Transform levelupRoot;
    #endregion

    #region System Function
    // Use this for initialization
    protected override void OnAwake() {
        // Restoring Time.timeScale matters because Unity scales Invoke delays by it, so the 0.2s
        // steps and the 15s auto-hide all depend on it.
        PrefabPoolManager.Instance.Clear();
        UnityEngine.Time.timeScale = Global.TimeScale;
        bg_1 = transform.Find("bg_1");
        // The three backgrounds are stacked at y 790, 0 and -734, and each closes the panel on
        // click, so a tap on any of them ends the fight.
        bg_1.localPosition = new UnityEngine.Vector3(0, 790, 0);
        UIEventListener.Get(bg_1.gameObject).onClick = OnHideClick;

        bg_2 = transform.Find("bg_2");
        bg_2.localPosition = new UnityEngine.Vector3(0, 0, 0);
        UIEventListener.Get(bg_2.gameObject).onClick = OnHideClick;

        bg_3 = transform.Find("bg_3");
        bg_3.localPosition = new UnityEngine.Vector3(0, -734, 0);
        UIEventListener.Get(bg_3.gameObject).onClick = OnHideClick;

        leftRoot = transform.Find("left");
        leftRoot.localPosition = new UnityEngine.Vector3(-440, 0);
        heroTexture = transform.Find("left/heroPanel/heroTexture").gameObject.GetComponent<UITexture>();
        closeLabel = CommonUtil.GetComponent<UILabel>(transform,"closeLabel");
        // The close label starts fully transparent, and nothing in this class raises its alpha.
        closeLabel.alpha = 0;

        winSprite = CommonUtil.GetComponent<UISprite>(transform,"winSprite");
        winSprite.alpha = 0;
        // The result sprites start transparent, four times their size and inactive, so that
        // ShowResult can tween them down to alpha 1 at scale 1.
        winSprite.transform.localScale = new UnityEngine.Vector3(4, 4, 4);
        winSprite.gameObject.SetActive(false);

        lostSprite = CommonUtil.GetComponent<UISprite>(transform,"lostSprite");
        lostSprite.alpha = 0;
        lostSprite.transform.localScale = new UnityEngine.Vector3(4, 4, 4);
        lostSprite.gameObject.SetActive(false);

        // These roots stay hidden until ShowDetail, which activates only the ones that match the
        // result and the level comparison.
        winRoot = transform.Find("win");
        winRoot.gameObject.SetActive(false);
        lostRoot = transform.Find("lost");
        lostRoot.gameObject.SetActive(false);

        iconRoot= transform.Find("icon");
        iconRoot.gameObject.SetActive(false);
        scoreRoot = transform.Find("score");
        scoreRoot.gameObject.SetActive(false);
        levelupRoot = transform.Find("levelup");
        levelupRoot.gameObject.SetActive(false);

        // All six rank icons are hidden here, and OnShow turns on exactly one of them, picked from
        // info.level.
        for (int i = 1; i <= 6; i++) {
            transform.Find("icon/iconSprite_" + i).gameObject.SetActive(false);
        }
        transform.Find("score").gameObject.SetActive(false);
        transform.Find("levelup").gameObject.SetActive(false);

        // The bust is loaded only when a HeroModel exists, and the callback sets the texture
        // whenever the load finishes, so the panel can appear before the bust does.
        if (PlayerManager.Instance.HeroModel != null) {
            int actionResId = PlayerManager.Instance.HeroPlayer.Info.ActionResId;
            TextureLoader.Load(AssetUtil.GetHeroBustIconUrl(actionResId), texture => {
                heroTexture.mainTexture = texture;
            });
        }
        transform.Find("closeLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击任意位置退出战斗");
    }

    #region Event Response
    /// <summary>
    /// Does the same as AutoHide, so a click and the timeout both end the fight the same way.
    /// </summary>
    void OnHideClick(UnityEngine.GameObject go) {
        Hide();
        SingletonInstance<FightManager>.Instance.Quit(true);
    }
    #endregion

    protected override void OnShow() {
        info = (Cmd_6741)data;
        // The three left effect textures are greyed when enemyInfo.isWin is true and shown in
        // normal colour otherwise.
        for (int i = 1; i <= 3; i++) {
            if (info.enemyInfo.isWin) {
                CommonUtil.GetComponent<UITexture>(transform, "left/effect_" + i).Grey = true;
            } else {
                CommonUtil.GetComponent<UITexture>(transform, "left/effect_" + i).Grey = false;
            }
        }

        // selfInfo.isWin chooses the win or the lost label set. The winner's score label uses the
        // key ending in + and the loser's uses the key ending in -, each followed by scoreChange
        // exactly as sent.
        if (info.selfInfo.isWin) {
            CommonUtil.GetComponent<UILabel>(transform,"win/self/selfNameLabel").text = info.selfInfo.userName;
            CommonUtil.GetComponent<UILabel>(transform,"win/self/selfScoreLabel").text = LanguageXml.GetLanguage("胜点+") + info.selfInfo.scoreChange;
            CommonUtil.GetComponent<UILabel>(transform,"win/enemy/enemyNameLabel").text = info.enemyInfo.userName;
            CommonUtil.GetComponent<UILabel>(transform,"win/enemy/enemyScoreLabel").text = LanguageXml.GetLanguage("胜点-") + info.enemyInfo.scoreChange;
        } else {
            CommonUtil.GetComponent<UILabel>(transform, "lost/self/selfNameLabel").text = info.selfInfo.userName;
            CommonUtil.GetComponent<UILabel>(transform, "lost/self/selfScoreLabel").text = LanguageXml.GetLanguage("胜点-") + info.selfInfo.scoreChange;
            CommonUtil.GetComponent<UILabel>(transform, "lost/enemy/enemyNameLabel").text = info.enemyInfo.userName;
            CommonUtil.GetComponent<UILabel>(transform, "lost/enemy/enemyScoreLabel").text = LanguageXml.GetLanguage("胜点+") + info.enemyInfo.scoreChange;
        }

        // The icon index is info.level + 1, so level 0 shows iconSprite_1 and level 5 shows
        // iconSprite_6.
        transform.Find("icon/iconSprite_" + (info.level + 1)).gameObject.SetActive(true);
        // Equal levels fill the score block with needScore. For example, cmd_6712.level 2 and
        // info.level 2 give the score block, while 1 and 2 give the levelup block, which uses the
        // promotion or demotion key depending on selfInfo.isWin.
        if (PipeisaiController.cmd_6712.level == info.level) {
            
            if (info.selfInfo.isWin) {
                CommonUtil.GetComponent<UILabel>(transform, "score/resultLabel").text = LanguageXml.GetLanguage("您获得了本次匹配赛胜利");
            } else {
                CommonUtil.GetComponent<UILabel>(transform, "score/resultLabel").text = LanguageXml.GetLanguage("您本次匹配赛失败了");
            }
            CommonUtil.GetComponent<UILabel>(transform,"score/levelLabel").text = LanguageXml.GetLanguage("当前段位：") + StringDesUtil.GetLevelDes(info.level);
            CommonUtil.GetComponent<UILabel>(transform,"score/scoreLabel").text = LanguageXml.GetLanguage("（距离下一段位胜点：")+info.needScore + LanguageXml.GetLanguage("）");
        } else {
            if (info.selfInfo.isWin) {
                CommonUtil.GetComponent<UILabel>(transform, "levelup/resultLabel").text = LanguageXml.GetLanguage("您获得了本次匹配赛胜利");
                CommonUtil.GetComponent<UILabel>(transform, "levelup/levelLabel").text = LanguageXml.GetLanguage("晋级：") + StringDesUtil.GetLevelDes(info.level);
            } else {
                CommonUtil.GetComponent<UILabel>(transform, "levelup/resultLabel").text = LanguageXml.GetLanguage("您本次匹配赛失败了");
                CommonUtil.GetComponent<UILabel>(transform, "levelup/levelLabel").text = LanguageXml.GetLanguage("降级：") + StringDesUtil.GetLevelDes(info.level);
            }
        }

        ShowAvatar();

        // The auto-hide timer starts at the same moment as the reveal chain, 15 scaled seconds
        // from now.
        Invoke("AutoHide", 15);
    }

    protected override void OnHide() {
        // The next panel is queued before base.OnHide runs, so it follows this panel's close.
        ModuleManager.AddDelayPanel(ModuleEnum.UI_PIPEI_FIRST, null, false, true);
        base.OnHide();
    }
    #endregion

    /// <summary>
    /// Plays the win or the lost sound, and on a win attaches a particle centred on the hero
    /// texture. It then calls ShowResult at once.
    /// </summary>
    void ShowAvatar() {
        if (info.selfInfo.isWin) {
            SingletonInstance<SoundManager>.Instance.Play(306001, false);
            NguiParticle guangzhuPatricle = NguiParticle.GetParticle("10001126");
            guangzhuPatricle.transform.parent = heroTexture.transform;
            guangzhuPatricle.transform.localPosition = UnityEngine.Vector3.zero;
        } else {
            SingletonInstance<SoundManager>.Instance.Play(306002, false);
        }
        ShowResult();
    }

    void ShowResult() {
        if (info.selfInfo.isWin) {
            winSprite.gameObject.SetActive(true);

            // The alpha tween takes 0.1s and the scale tween 0.2s, so the sprite becomes opaque
            // while it is still shrinking from 4 to 1.
            TweenAlpha.Begin(winSprite.gameObject, 0.1f, 1);

            TweenScale.Begin(winSprite.gameObject, 0.2f, UnityEngine.Vector3.one);

            NguiParticle sparkParticle = NguiParticle.GetParticle("10001140");
            sparkParticle.transform.parent = winSprite.transform;
            sparkParticle.transform.localPosition = UnityEngine.Vector3.zero;
        } else {
            lostSprite.gameObject.SetActive(true);

            TweenAlpha.Begin(lostSprite.gameObject, 0.1f, 1);

            TweenScale.Begin(lostSprite.gameObject, 0.2f, UnityEngine.Vector3.one);
        }
        // The 0.2s delay matches the length of the scale tween, so the details appear just as the
        // sprite settles.
        Invoke("ShowDetail", 0.2f);
    }

    /// <summary>
    /// Repeats the level comparison from OnShow, so the block it reveals is the block OnShow
    /// filled.
    /// </summary>
    void ShowDetail() {
        if (info.selfInfo.isWin) {
            winRoot.gameObject.SetActive(true);
        } else {
            lostRoot.gameObject.SetActive(true);
        }
        iconRoot.gameObject.SetActive(true);
        if (PipeisaiController.cmd_6712.level == info.level) {
            scoreRoot.gameObject.SetActive(true);
        } else {
            levelupRoot.gameObject.SetActive(true);
        }
        ShowDetailParticle_1();
    }

    void ShowDetailParticle_1() {
        if (info.selfInfo.isWin) {
            NguiParticle sparkParticle = NguiParticle.GetParticle("10001162");
            // The same particle id is placed 350 units left of the self row, and then of the enemy
            // row 0.2s later, under win or lost according to the result.
            sparkParticle.transform.parent = transform.Find("win/self");
            sparkParticle.transform.localPosition = new UnityEngine.Vector3(-350, 0, 0);
        } else {
            NguiParticle sparkParticle = NguiParticle.GetParticle("10001162");
            sparkParticle.transform.parent = transform.Find("lost/self");
            sparkParticle.transform.localPosition = new UnityEngine.Vector3(-350, 0, 0);
        }
        Invoke("ShowDetailParticle_2", 0.2f);
    }

    /// <summary>
    /// Last step of the reveal chain; it schedules nothing further.
    /// </summary>
    void ShowDetailParticle_2() {
        if (info.selfInfo.isWin) {
            NguiParticle sparkParticle = NguiParticle.GetParticle("10001162");
            sparkParticle.transform.parent = transform.Find("win/enemy");
            sparkParticle.transform.localPosition = new UnityEngine.Vector3(-350, 0, 0);
        } else {
            NguiParticle sparkParticle = NguiParticle.GetParticle("10001162");
            sparkParticle.transform.parent = transform.Find("lost/enemy");
            sparkParticle.transform.localPosition = new UnityEngine.Vector3(-350, 0, 0);
        }
    }

    /// <summary>
    /// Runs from the 15s Invoke in OnShow.
    /// </summary>
    void AutoHide() {
        Hide();
        SingletonInstance<FightManager>.Instance.Quit(true);
    }
}
