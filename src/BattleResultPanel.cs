/*
 * Shows the end-of-battle result screen. On show it loads the hero bust texture and asks
 * HeroManager to refresh. When the "update" event arrives, it builds one of several views from the
 * module's data. Null or an int gives the failure view. A HeroFubenRewardModel gives a three-star
 * win with gold and rewards but no role row. Anything else is read as an ArrayList of Cmd_6205,
 * hero ids and star count, and gives the full win with role exp. The win path chains coroutines:
 * avatar, title, stars, coin, roles, then a staggered reward reveal, and only then wires the
 * background clicks to Hide. AutoHide closes the panel after ten scaled seconds either way. OnHide
 * queues a follow-up panel chosen by battle type and leaves the fight. UIGridRoleItem fills one
 * hero slot of the role row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleResultPanel : AppModule
{
    private GameObject winSprite;
    private GameObject failSprite;

    private GameObject[] animationList;
    private UISprite[] starList;
    private UISprite[] starSprites;
    private GameObject roles;
    private GameObject rewards;

    private List<Transform> roleList;

    private GameObject closeBtn;

    /// <summary>
    /// Hero ids that fought, taken from arr[1]; entry i fills role slot i of roleList, and slots
    /// past its end are hidden.
    /// </summary>
    private List<int> selfInBattleList;
    private Cmd_6205 cmd_6205;
    private List<UILabel> itemNameList = new List<UILabel>();

    /// <summary>
    /// Starts as the grids found under Rewards in OnAwake. SetItemData replaces it after adding one
    /// grid per bonus, and ShowRewards and ShowNextReward index it by reward position.
    /// </summary>
    private ItemGrid[] itemGridList;

    private GameObject bg1;
    private GameObject bg2;
    private GameObject bg3;

    private UILabel moneyTxt;
    /// <summary>
    /// Earned star count, from arr[2] or fixed at 3 on the HeroFubenRewardModel path. ShowStar
    /// picks the casualty text from it and ShowStarAnimation lights that many star slots.
    /// </summary>
    private int star = 0;

    private GameObject titleSprite;
    private GameObject starTitleSprite;
    private UILabel deadTxt;
    private GameObject cointSprite;
    private Transform newReward;

    private GameObject avatarContainer;
    private GameObject avatarWinBg;
    private GameObject avatarFailBg;

    private UIGrid roleUIGrid;
    private UIGrid itemUIGrid;
    private UIGrid itemNameGrid;

    /// <summary>
    /// Next star slot ShowStarAnimation will light; each call of that coroutine advances it by one.
    /// </summary>
    private int starIndex = 0;

    private GameObject clickTips;

    private UITexture heroTexture;

    private Transform effectWinParent;
    private Transform effectPlayParent;

    private bool isWin;
    /// <summary>
    /// Set to 1 only on the HeroFubenRewardModel path. ShowTitle, ShowCoin, ShowRewards and
    /// ShowNextReward then skip the stars and roles and read gold and rewards from that model
    /// instead of cmd_6205.
    /// </summary>
    private int type = 0;

    /// <summary>
    /// Copied from cmd_6205; in ShowCoin it selects the newReward coin and chest counts over the
    /// plain coin label.
    /// </summary>
    bool isBoxReward = false;



    /// <summary>
    /// Caches children by hierarchy path, so a renamed prefab node makes the matching Find return
    /// null and the chained .gameObject or GetComponent throw. Also hides the star sprites and
    /// fills the static labels from LanguageXml.
    /// </summary>
    protected override void OnAwake()
    {
        PrefabPoolManager.Instance.Clear();//强制清理
        isTryGC = false;
        winSprite = transform.Find("WinSprite").gameObject;
        failSprite = transform.Find("FailSprite").gameObject;
        effectWinParent = winSprite.transform.Find("UISprite_5");
        animationList = new GameObject[3];
        roles = winSprite.transform.Find("Roles").gameObject;
        roleUIGrid = roles.GetComponent<UIGrid>();
        roleList = roleUIGrid.GetChildList();
        rewards = winSprite.transform.Find("Rewards").gameObject;
        itemUIGrid = rewards.GetComponent<UIGrid>();

        itemNameGrid = winSprite.transform.Find("itemNameGrid").GetComponent<UIGrid>();

        // Collects Label_0, Label_1 and onward until the first missing index, so the labels must
        // be numbered without gaps; itemNameList[i] later takes the name of reward i.
        for (int i = 0; itemNameGrid.transform.Find("Label_" + i) != null; i++)
        {
            itemNameList.Add(itemNameGrid.transform.Find("Label_" + i).GetComponent<UILabel>());
        }

        itemGridList = itemUIGrid.GetComponentsInChildren<ItemGrid>();

        bg1 = transform.Find("Bg1").gameObject;
        bg2 = transform.Find("Bg2").gameObject;
        bg3 = transform.Find("Bg3").gameObject;
        bg2.SetActive(false);
        bg3.SetActive(false);
        // bg1 starts far to the left and three times larger, while bg2 and bg3 are hidden; all
        // three still get the exit click handler later.
        bg1.transform.localPosition = new Vector3(-2500, 0, 0);
        bg1.transform.localScale = new Vector3(3, 3, 3);

        clickTips = transform.Find("UILabel_10").gameObject;

        titleSprite = winSprite.transform.Find("UISprite_5").gameObject;
        titleSprite.SetActive(false);
        starTitleSprite = winSprite.transform.Find("text/UISprite_6").gameObject;
        deadTxt = winSprite.transform.Find("text/UILabel_5").gameObject.GetComponent<UILabel>();
        cointSprite = winSprite.transform.Find("oldReward").gameObject;
        moneyTxt = winSprite.transform.Find("oldReward/num").gameObject.GetComponent<UILabel>();
        newReward = winSprite.transform.Find("newReward");

        avatarContainer = transform.Find("UISprite_36").gameObject;
        avatarWinBg = avatarContainer.transform.Find("winCircle").gameObject;
        avatarFailBg = avatarContainer.transform.Find("failCircle").gameObject;

        effectPlayParent = avatarContainer.transform.Find("avatarEffect");

        heroTexture = transform.Find("UISprite_36/heroPanel/heroTexture").gameObject.GetComponent<UITexture>();

        // Every WaitForSeconds below is scaled by Time.timeScale, so all reveal delays and the
        // ten-second AutoHide depend on this value.
        Time.timeScale = Global.TimeScale; 	

        // Both the empty (starn) and lit (star) sprites of the three slots start hidden;
        // ShowStarAnimation later hides starn and shows star only for earned slots.
        for (int i = 0; i < 3; i++)
        {
            winSprite.transform.Find("star/starn" + i).gameObject.SetActive(false);
            winSprite.transform.Find("star/star" + i).gameObject.SetActive(false);
        }

        // The three fail-screen icons share OnClickItem, which reads the digit in the object name
        // to pick a panel.
        UIEventListener.Get(failSprite.transform.Find("icon0").gameObject).onClick = OnClickItem;
        UIEventListener.Get(failSprite.transform.Find("icon1").gameObject).onClick = OnClickItem;
        UIEventListener.Get(failSprite.transform.Find("icon2").gameObject).onClick = OnClickItem;

        transform.Find("UILabel_10").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击任意位置退出战斗");
        transform.Find("FailSprite/Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("您可以使用以下途径提升自己：");
        transform.Find("FailSprite/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("培养侠客");
        transform.Find("FailSprite/Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("通过升级、升阶、升星、修炼提高侠客的实力");
        transform.Find("FailSprite/Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("强化装备");
        transform.Find("FailSprite/Label4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("通过强化、进阶、镶嵌宝石、提升封灵等级增加装备属性");
        transform.Find("FailSprite/Label5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("招募侠客");
        transform.Find("FailSprite/Label6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("招募新的侠客，配置新的组合");
    }

    /// <summary>
    /// Unsubscribes here as well, so a hide before the refresh arrives leaves no listener behind.
    /// The battle-type checks run in order and the first match wins. For example,
    /// BattleAIManager.enemyType 11 queues the gang trial panel even when PvpType is the online
    /// team type.
    /// </summary>
    protected override void OnHide()
    {
        BattlePVPManager.rewardItemList.Clear();
        HeroManager.RemoveEventListener("update", OnHeroUpdate);

        if (BattleAIManager.enemyType == 11)
        {
            ModuleManager.AddDelayPanel(ModuleEnum.UI_GANG_TRIAL_PANEL);
        }
        else if (BattleAIManager.enemyType == 4)
        {
            ModuleManager.AddDelayPanel(ModuleEnum.UI_Qualifying);
        }
        else if (BattlePVPManager.PvpType == (uint)PvpTypeEnum.ONLINE_PVE_TEAM)
        {
            ModuleManager.AddDelayPanel(ModuleEnum.UI_TEAM_FUBEN_PANEL);
        }
        else if (BattlePVPManager.enemyType == 14)
        {
            ModuleManager.AddDelayPanel(ModuleEnum.UI_PIPEI_FIRST);
        }
        else if (BattleAIManager.enemyType == FightType.TEAM_FUBEN)
        {
            ModuleManager.AddDelayPanel(ModuleEnum.UI_TEAM_FUBEN_PANEL);
        }

        // The fight is quit unless DongYingManager reports a return to the city; base.OnHide runs
        // in both cases.
        if (!DongYingManager.Instance.IsBackToCity)
        {
            FightManager.Instance.Quit(true);
        }
        base.OnHide();
    }



    /// <summary>
    /// Click-handler form that ignores its argument and calls Hide; OnClickItem passes null.
    /// </summary>
    private void OnHide(GameObject go)
    {
        Hide();
    }



    /// <summary>
    /// The result view is not built here. It waits for HeroManager's "update" event, so hero levels
    /// and exp read by UIGridRoleItem come from the refreshed list. With no hero info, the default
    /// copy NPC's action id picks the bust image.
    /// </summary>
    protected override void OnShow()
    {
        roles.SetActive(false);
        int heroId = 0;
        if (PlayerManager.Instance.HeroPlayer.Info != null)
        {
            heroId = PlayerManager.Instance.HeroPlayer.Info.ActionResId;
        }
        else
        {
            heroId = Global.defaultHeroCopyNpc.actionId;
        }

        TextureLoader.Load(AssetUtil.GetHeroBustIconUrl(heroId), delegate(Texture2D texture)
        {
            heroTexture.mainTexture = texture;
        });
        // Subscribed before UpdateList, so an update raised during that call still reaches
        // OnHeroUpdate.
        HeroManager.AddEventListener("update", OnHeroUpdate);
        HeroManager.UpdateList();
    }

    /// <summary>
    /// One-shot handler: it removes itself first, so later hero updates do not build the view
    /// again. It then dispatches on the runtime type of data.
    /// </summary>
    private void OnHeroUpdate(BaseEvent e)
    {
        HeroManager.RemoveEventListener("update", OnHeroUpdate);

        if (data == null)
        {
            dataIsNull();
        }
        else if (data is int)
        {
            dataIsInt();
        }
        else if (data is HeroFubenRewardModel)
        {
            dataIsHeroFubenRewardModel();
        }
        else
        {
            dataIsOther();
        }

        //显示10秒后消失
        StartCoroutine(AutoHide(10f));
    }

    /// <summary>
    /// Failure view. The rewards node is moved onto the role row position, and the exit clicks are
    /// wired at once; ShowFailRight wires them again after 0.5 s.
    /// </summary>
    private void dataIsNull()
    {
        isWin = false;
        rewards.transform.position = roles.transform.position;
        winSprite.SetActive(false);
        failSprite.SetActive(true);
        avatarWinBg.SetActive(false);
        avatarFailBg.SetActive(false);
        StartCoroutine(ShowAvatar(0f));

        UIEventListener.Get(bg1).onClick = OnHide;
        UIEventListener.Get(bg2).onClick = OnHide;
        UIEventListener.Get(bg3).onClick = OnHide;
    }

    /// <summary>
    /// Failure like the null case, but it also queues the strengthen panel. It sets failSprite's
    /// alpha to 0 so ShowFailRight can fade it in, and leaves exit clicks to ShowFailRight.
    /// </summary>
    private void dataIsInt()
    {
        isWin = false;
        rewards.transform.position = roles.transform.position;
        winSprite.SetActive(false);
        failSprite.SetActive(true);
        avatarWinBg.SetActive(false);
        avatarFailBg.SetActive(false);

        ModuleManager.AddDelayPanel(ModuleEnum.UI_Change_Strong);

        TweenAlpha.Begin(failSprite, 0f, 0f);
        StartCoroutine(ShowAvatar(0f));
    }

    /// <summary>
    /// Forces three stars and type 1, and hides both the rewards and role rows. SetRoleData is not
    /// started, so the role slots are never filled on this path.
    /// </summary>
    private void dataIsHeroFubenRewardModel()
    {
        type = 1;
        isWin = true;
        star = 3;
        winSprite.SetActive(true);
        failSprite.SetActive(false);
        avatarWinBg.SetActive(false);
        avatarFailBg.SetActive(false);

        // Zero-duration tweens to alpha 0 hide these elements at once; the later coroutines fade
        // each one back in.
        TweenAlpha.Begin(titleSprite, 0f, 0f);
        TweenAlpha.Begin(starTitleSprite, 0f, 0f);
        TweenAlpha.Begin(deadTxt.gameObject, 0f, 0f);
        TweenAlpha.Begin(cointSprite, 0f, 0f);
        TweenAlpha.Begin(moneyTxt.gameObject, 0f, 0f);
        TweenAlpha.Begin(clickTips, 0f, 0f);
        rewards.SetActive(false);
        roles.SetActive(false);

        StartCoroutine(SetItemData(0f));
        StartCoroutine(ShowAvatar(0f));

        showWinEffect();
    }

    /// <summary>
    /// Expects an ArrayList of Cmd_6205, List&lt;int&gt; and boxed int. A null list throws at
    /// arr[0], and a non-int third entry throws InvalidCastException on unboxing.
    /// </summary>
    private void dataIsOther()
    {
        isWin = true;

        ArrayList arr = data as ArrayList;
        cmd_6205 = arr[0] as Cmd_6205;
        isBoxReward = cmd_6205.isBoxReward;

        selfInBattleList = arr[1] as List<int>;
        star = (int)arr[2];

        winSprite.SetActive(true);
        failSprite.SetActive(false);
        avatarWinBg.SetActive(false);
        avatarFailBg.SetActive(false);

        TweenAlpha.Begin(titleSprite, 0f, 0f);
        TweenAlpha.Begin(starTitleSprite, 0f, 0f);
        TweenAlpha.Begin(deadTxt.gameObject, 0f, 0f);
        TweenAlpha.Begin(cointSprite, 0f, 0f);
        TweenAlpha.Begin(moneyTxt.gameObject, 0f, 0f);
        TweenAlpha.Begin(clickTips, 0f, 0f);
        roles.SetActive(false);

        StartCoroutine(SetRoleData(0f));
        StartCoroutine(SetItemData(0f));
        StartCoroutine(ShowAvatar(0f));

        showWinEffect();
    }

    /// <summary>
    /// Effects are added only at GameQuality 2. One particle is parented to the title sprite and
    /// one to the avatar effect node, both at local origin.
    /// </summary>
    private void showWinEffect()
    {
        if (SettingManager.Instance.GameQuality == 2)
        {
            NguiParticle lhcEffect = NguiParticle.GetParticle("10001140");
            lhcEffect.transform.parent = effectWinParent;
            lhcEffect.transform.localPosition = Vector3.zero;

            NguiParticle lhcEffect2 = NguiParticle.GetParticle("10001126");
            lhcEffect2.transform.parent = effectPlayParent;
            lhcEffect2.transform.localPosition = Vector3.zero;
        }
    }

    private IEnumerator AutoHide(float time)
    {
        yield return new WaitForSeconds(time);
        Hide();
    }

    /// <summary>
    /// Plays the win or lose sound and shows the matching avatar circle. After 0.5 s it branches:
    /// null or int data goes to ShowFailRight, and every other data goes to ShowTitle.
    /// </summary>
    private IEnumerator ShowAvatar(float time)
    {
        yield return new WaitForSeconds(time);

        if (isWin)
        {
            SoundManager.Instance.Play(306001);
            avatarWinBg.SetActive(true);
        }
        else
        {
            SoundManager.Instance.Play(306002);
            avatarFailBg.SetActive(true);
        }

        if (data is int)
        {
            StartCoroutine(ShowFailRight(0.5f));
        }
        else if (data == null)
        {
            StartCoroutine(ShowFailRight(0.5f));
        }
        else
        {
            StartCoroutine(ShowTitle(0.5f));
        }
    }

    void Update()
    {
        

    }

    /// <summary>
    /// Fades the fail content and the click tip in, then lets any background click close the panel.
    /// </summary>
    private IEnumerator ShowFailRight(float time)
    {
        yield return new WaitForSeconds(time);
        TweenAlpha.Begin(failSprite, 0f, 1f);
        TweenAlpha.Begin(clickTips, 0.1f, 1f);
        UIEventListener.Get(bg1).onClick = OnHide;
        UIEventListener.Get(bg2).onClick = OnHide;
        UIEventListener.Get(bg3).onClick = OnHide;
    }

    /// <summary>
    /// The title appears at scale 4 and shrinks to 1 over 0.2 s. With type 1 the star step is
    /// skipped and the chain goes straight to the coin display.
    /// </summary>
    private IEnumerator ShowTitle(float time)
    {
        yield return new WaitForSeconds(time);
        titleSprite.SetActive(true);
        TweenAlpha.Begin(titleSprite, 0f, 1f);
        titleSprite.transform.localScale = new Vector3(4, 4, 4);
        TweenScale.Begin(titleSprite, 0.2f, new Vector3(1, 1, 1));

        if (type == 1)
        {
            StartCoroutine(ShowCoin(0f));
        }
        else
        {
            StartCoroutine(ShowStar(0.3f));
        }
    }


    /// <summary>
    /// Casualty text by star count: 3 means none fell, 2 means one, 1 means several. With 0 the
    /// label keeps its previous text.
    /// </summary>
    private IEnumerator ShowStar(float time)
    {
        yield return new WaitForSeconds(time);
        TweenAlpha.Begin(starTitleSprite, 0.3f, 1f);
        TweenAlpha.Begin(deadTxt.gameObject, 0.3f, 1f);

        if (star == 2)
        {
            deadTxt.text = LanguageXml.GetLanguage("一名侠客阵亡");
        }
        else if (star == 1)
        {
            deadTxt.text = LanguageXml.GetLanguage("多名侠客阵亡");
        }
        else if (star == 3)
        {
            deadTxt.text = LanguageXml.GetLanguage("无侠客阵亡");
        }

        StartCoroutine(ShowStarAnimation(0.1f));
    }

    /// <summary>
    /// Re-schedules itself every 0.3 s, lighting one slot per call until a slot exceeds star. Trace
    /// with star = 2: slot 0 is lit (1 &lt;= 2), then slot 1 (2 &lt;= 2). On the third call 3 &lt;=
    /// 2 fails, so starIndex becomes 3 and ShowCoin starts.
    /// </summary>
    private IEnumerator ShowStarAnimation(float time)
    {
        yield return new WaitForSeconds(time);

        if (starIndex > 3)
        {
            StartCoroutine(ShowCoin(0f));
            yield break;
        }
        bool isShow;
        if (starIndex + 1 <= star)
        {
            isShow = true;
        }
        else
        {
            isShow = false;
        }
        starIndex++;

        if (!isShow)
        {
            StartCoroutine(ShowCoin(0f));
            yield break;
        }


        SoundManager.Instance.Play(306003);
        winSprite.transform.Find("star/starn" + (starIndex - 1)).gameObject.SetActive(false);
        winSprite.transform.Find("star/star" + (starIndex - 1)).gameObject.SetActive(true);

        // The lit star jumps to four times its current scale and then tweens back to 1 over 0.3 s.
        winSprite.transform.Find("star/star" + (starIndex - 1)).localScale = winSprite.transform.Find("star/star" + (starIndex - 1)).localScale * 4;
        TweenScale t = TweenScale.Begin(winSprite.transform.Find("star/star" + (starIndex - 1)).gameObject, 0.3f, new Vector3(1, 1, 1));
        // The particle is attached when the scale tween finishes, using starIndex as it stands at
        // that moment.
        EventDelegate.Callback callBack = delegate()
                    {
                        NguiParticle lhcEffect = NguiParticle.GetParticle("10001163");
                        lhcEffect.transform.parent = winSprite.transform.Find("star/star" + (starIndex - 1));
                        lhcEffect.transform.localPosition = new Vector3(0, 0, 0);

                    };
        EventDelegate.Add(t.onFinished, callBack);

        StartCoroutine(ShowStarAnimation(0.3f));
    }

    /// <summary>
    /// Three variants exist. Type 1 shows the model's gold and goes straight to rewards with no
    /// role row. A box reward shows the newReward coin and chest counts. Otherwise Coin goes to the
    /// plain label. Both cmd_6205 variants show roles after 0.5 s. The particle is attached to
    /// cointSprite in every variant.
    /// </summary>
    private IEnumerator ShowCoin(float time)
    {
        yield return new WaitForSeconds(time);

        if (type == 1)
        {
            TweenAlpha.Begin(cointSprite, 0f, 1f);
            TweenAlpha.Begin(moneyTxt.gameObject, 0.3f, 1f);
            moneyTxt.text = (data as HeroFubenRewardModel).gold + "";
            StartCoroutine(ShowRewards(0f));

        }
        else
        {
            if (isBoxReward)
            {
                newReward.gameObject.SetActive(true);
                newReward.Find("coin/num").GetComponent<UILabel>().text = this.cmd_6205.fubenCoins + "";
                newReward.Find("chest/num").GetComponent<UILabel>().text = this.cmd_6205.boxNum + "";
                StartCoroutine(ShowRoles(0.5f));

            }
            else
            {
                TweenAlpha.Begin(cointSprite, 0f, 1f);
                TweenAlpha.Begin(moneyTxt.gameObject, 0.3f, 1f);
                moneyTxt.text = this.cmd_6205.Coin + "";
                StartCoroutine(ShowRoles(0.5f));
            }

        }

        NguiParticle npEffect = NguiParticle.GetParticle("10001162");
        npEffect.transform.parent = cointSprite.transform;
        npEffect.transform.localPosition = new Vector3(-350, 0, 0);

    }

    /// <summary>
    /// Reveals the role row filled earlier by SetRoleData, then starts the reward reveal.
    /// </summary>
    private IEnumerator ShowRoles(float time)
    {
        yield return new WaitForSeconds(time);
        roles.SetActive(true);
        StartCoroutine(ShowRewards(0f));
    }

    /// <summary>
    /// Staggers the reveal: reward i appears after 0.3 * i seconds, so three rewards show at 0, 0.3
    /// and 0.6 s. On type 1 each grid is raised 150 units, since the role row stays hidden there.
    /// </summary>
    private IEnumerator ShowRewards(float time)
    {
        yield return new WaitForSeconds(time);
        List<ItemSimpleInfo> BonusList;
        if (type == 1)
        {
            BonusList = (data as HeroFubenRewardModel).rewardList;
        }
        else
        {
            BonusList = cmd_6205.BonusList;
        }
        rewards.SetActive(true);

        for (int i = 0; i < itemGridList.Length; i++)
        {
            ItemGrid item = itemGridList[i];
            if (type == 1)
            {
                Vector3 tarV3 = item.transform.localPosition;
                tarV3.y = tarV3.y + 150;
                item.transform.localPosition = tarV3;
            }

            if (i < BonusList.Count)
            {
                StartCoroutine(ShowNextReward(0.3f * i, i));
            }
        }
        // Exit clicks are enabled here, before the staggered items finish; ShowNextReward enables
        // them again after the last one.
        TweenAlpha.Begin(clickTips, 0.1f, 1f);
        UIEventListener.Get(bg1).onClick = OnHide;
        UIEventListener.Get(bg2).onClick = OnHide;
        UIEventListener.Get(bg3).onClick = OnHide;
        itemUIGrid.enabled = true;
    }

    /// <summary>
    /// Shows name label i and the grid named i (SetItemData names the grids by index), then
    /// repositions both grids. When i is the last reward index, it re-enables the tip and exit
    /// clicks.
    /// </summary>
    private IEnumerator ShowNextReward(float time, int i)
    {
        yield return new WaitForSeconds(time);

        if (itemGridList[i].gameObject != null)
        {
            itemNameList[i].gameObject.SetActive(true);
            itemNameGrid.Reposition();

            itemUIGrid.transform.Find(i.ToString()).gameObject.SetActive(true);
            itemUIGrid.Reposition();

            if (type == 1)
            {
                if (i + 1 >= (data as HeroFubenRewardModel).rewardList.Count)
                {
                    TweenAlpha.Begin(clickTips, 0.1f, 1f);
                    UIEventListener.Get(bg1).onClick = OnHide;
                    UIEventListener.Get(bg2).onClick = OnHide;
                    UIEventListener.Get(bg3).onClick = OnHide;
                }

            }
            else
            {
                if (i + 1 >= cmd_6205.BonusList.Count)
                {
                    TweenAlpha.Begin(clickTips, 0.1f, 1f);
                    UIEventListener.Get(bg1).onClick = OnHide;
                    UIEventListener.Get(bg2).onClick = OnHide;
                    UIEventListener.Get(bg3).onClick = OnHide;
                }
            }

        }

        itemUIGrid.Reposition();
    }



    /// <summary>
    /// Order matters for each slot. HeroFlag is set before Exp because the Exp setter scans it.
    /// HeroId is set before Exp because it binds the views and loads heroInfo. The hero matching
    /// Global.ActorHeroInfo.HeroID gets cmd_6205.Exp and the others get ActorExp; slots past
    /// selfInBattleList get HeroId 0 and are hidden.
    /// </summary>
    private IEnumerator SetRoleData(float time)
    {
        yield return new WaitForSeconds(time);

        // Any exception in the loop is caught and dropped; slots already filled keep their data,
        // and roleUIGrid is not enabled.
        try
        {
            for (int i = 0; i < roleList.Count; i++)
            {
                Transform t = roleList[i];
                UIGridRoleItem roleItem = t.gameObject.AddComponent<UIGridRoleItem>();
                roleItem.HeroFlag = cmd_6205.heroLvFlag;   //add lvup


                if (selfInBattleList.Count <= i)
                {
                    roleItem.HeroId = 0;
                }
                else
                {

                    if (selfInBattleList[i] == Global.ActorHeroInfo.HeroID)
                    {
                        roleItem.HeroId = selfInBattleList[i];
                        roleItem.Exp = (int)cmd_6205.Exp;
                    }
                    else
                    {
                        roleItem.HeroId = selfInBattleList[i];
                        roleItem.Exp = (int)cmd_6205.ActorExp;
                    }
                }
            }
            roleUIGrid.enabled = true;
        }
        catch (Exception)
        {
        }


    }

    /// <summary>
    /// Builds one ItemGrid per bonus at 0.8 scale, named by index and closing the panel when
    /// clicked. It writes each quality-coloured name into itemNameList[i], so more bonuses than
    /// Label_ nodes throws. All grids are then hidden for ShowNextReward to reveal; with no bonuses
    /// the rewards row is hidden.
    /// </summary>
    private IEnumerator SetItemData(float time)
    {
        yield return new WaitForSeconds(time);
        List<ItemSimpleInfo> BonusList;

        if (data is HeroFubenRewardModel)
        {
            BonusList = (data as HeroFubenRewardModel).rewardList;
        }
        else
        {
            BonusList = cmd_6205.BonusList;
        }

        if (BonusList.Count == 0)
        {
            rewards.SetActive(false);
        }
        else
        {
            ItemGrid iGrid = null;
            for (int i = 0; i < BonusList.Count; i++)
            {
                iGrid = ItemGrid.GetItemGrid();
                itemUIGrid.AddChild(iGrid.transform);
                iGrid.Info = BonusList[i].Info;
                iGrid.gameObject.name = i.ToString();
                iGrid.transform.localScale = iGrid.transform.localScale * 0.8f;
                NguiUtil.BringToTop(this.gameObject, iGrid.gameObject);
                UIEventListener.Get(iGrid.gameObject).onClick = OnHide;
                ItemConf itemConf = BonusList[i].Info.Conf;

                itemNameList[i].text = QualityColor.GetColorText(itemConf.Name, itemConf.Quality);
            }



            // Collected again after adding the children, so later indexing by reward position sees
            // the new grids.
            itemGridList = itemUIGrid.GetComponentsInChildren<ItemGrid>();
            for (int i = 0; i < itemGridList.Length; i++)
            {
                itemGridList[i].gameObject.SetActive(false);
            }
            itemNameGrid.Reposition();
            itemUIGrid.Reposition();
        }



    }

    /// <summary>
    /// The digit at index 4 of the name picks the panel: "icon1" gives "1" and opens the equipment
    /// panel. The panel is only queued, and OnHide(null) then closes this one.
    /// </summary>
    private void OnClickItem(GameObject obj)
    {
        int i = int.Parse(obj.name.Substring(4, 1));


        switch (i)
        {
            case 0: //侠客背包
                ModuleManager.AddDelayPanel(ModuleEnum.UI_HERO);
                break;
            case 1: //装备背包
                ModuleManager.AddDelayPanel(ModuleEnum.UI_NEW_EQUIP);
                break;
            case 2: //阵法
                ModuleManager.AddDelayPanel(ModuleEnum.UI_FORMATION);
                break;
        }

        OnHide(null);
    }


}

/// <summary>
/// One hero slot of the result role row, driven by its property setters. HeroFlag and HeroId must
/// be set before Exp, since the Exp setter reads the flags, the hero info and the views they
/// prepare.
/// </summary>
class UIGridRoleItem : MonoBehaviour
{
    private UITexture head;
    private UILabel expTxt;
    private UISlider expBar;
    private UILabel heroName;
    private UILabel Lv;
    private UISprite Lvup;

    int heroId;
    int exp;
    HeroConf conf;
    HeroInfo heroInfo;
    /// <summary>
    /// Keyed by hero config id; a true value marks a hero that levelled up, and the Exp setter
    /// shows Lvup for it.
    /// </summary>
    Dictionary<uint, bool> heroFlag;

    /// <summary>
    /// If HeroId was never set to a non-zero id, InitView has not run, so expBar and expTxt are
    /// null and the setter only stores the value. Otherwise it fills the bar, the "+exp" and "Lv."
    /// labels, and the level-up marker when this hero's flag is true.
    /// </summary>
    public int Exp
    {
        get
        {
            return exp;
        }

        set
        {
            exp = value;
            if (expBar)
            {
                // Bar ratio is current over required exp, so 300 of 1200 gives 0.25. A required
                // exp of 0 gives infinity or NaN from the float division instead of throwing.
                expBar.value = heroInfo.ExpCurrent * 1.0f / heroInfo.Exp * 1.0f;
                foreach (uint i in heroFlag.Keys)
                {
                    if ((int)i == conf.id)
                    {
                        if (heroFlag[i])
                        {
                            Lvup.gameObject.SetActive(true);
                        }
                        break;
                    }
                }
            }

            if (expTxt)
            {
                expTxt.text = "+" + exp.ToString();
                Lv.text = "Lv." + heroInfo.Level;
            }
        }

    }

    public Dictionary<uint, bool> HeroFlag
    {
        get
        {
            return heroFlag;
        }
        set
        {
            heroFlag = value;
        }
    }

    public void showExpAnimation()
    {

    }

    /// <summary>
    /// 0 deactivates the slot. Any other id activates it, binds the child views and looks up the
    /// config; the dictionary indexer throws for an unknown id. Ids 2000 and 2001 show the player's
    /// user name. The icon loads asynchronously and its callback checks head for null. heroInfo is
    /// fetched last, for the Exp setter.
    /// </summary>
    public int HeroId
    {
        get
        {
            return heroId;
        }
        set
        {
            heroId = value;
            if (heroId == 0)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(true);
                InitView();
                conf = ConfigManager.Instance.heroConfMap[heroId];
                if (conf.id == 2000 || conf.id == 2001)
                {
                    heroName.text = Global.ActorInfo.UserName;
                }
                else
                {
                    heroName.text = conf.name;
                }
                
                TextureLoader.Load(AssetUtil.GetHeroFightIconUrl(ConfigManager.Instance.heroConfMap[heroId].actionResId), delegate(Texture2D texture)
                {
                    if (head != null)
                    {
                        head.mainTexture = texture;
                    }
                });
                heroInfo = HeroManager.GetInfo(heroId);
            }
        }
    }

    /// <summary>
    /// Binds the slot's child views by name and hides the level-up marker until the Exp setter
    /// decides on it.
    /// </summary>
    private void InitView()
    {
        head = transform.Find("Head").gameObject.GetComponent<UITexture>();
        expTxt = transform.Find("ExpTxt").gameObject.GetComponent<UILabel>();
        expBar = transform.Find("Bar").gameObject.GetComponent<UISlider>(); ;
        heroName = transform.Find("Name").gameObject.GetComponent<UILabel>();
        Lvup = transform.Find("Lvup").gameObject.GetComponent<UISprite>();
        Lv = transform.Find("Lv").gameObject.GetComponent<UILabel>();
        Lvup.gameObject.SetActive(false);

    }


}
