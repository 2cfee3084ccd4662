/*
 * Shows the hero fuben victory panel after a battle and ends the fight when clicked. OnAwake
 * caches child objects, loads the hero bust texture and localizes the fixed labels. OnShow resets
 * scales and alphas, fills the item cells, then starts a chain of coroutines where each step
 * starts the next. The backgrounds open from 0s, the avatar slides at 0.5s, the title, coin, level
 * and rewards appear at 1.0s, and experience at 1.3s. The reward steps read data as a
 * HeroFubenRewardModel, and clicking any background hides the panel and quits the fight.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

//本文件定义了HeroFubenResultPanel
public class HeroFubenResultPanel : AppModule
{
    //当前进度奖励UI
    private GameObject winSprite;
    private GameObject[] animationList;

    private GameObject bg1;
    private GameObject bg2;
    private GameObject bg3;

    private Transform effectWinParent;
    private Transform effectPlayParent;

    //奖励容器
    private GameObject rewards;
    private List<Transform> rewardList;
    //关闭按钮
    private GameObject closeBtn;
    //奖励列表
    private UIGrid itemUIGrid;
    private ItemGrid[] itemGridList;
    /// <summary>
    /// Local positions of the item cells, captured on the first ShowRewards call and reused by
    /// every later call.
    /// </summary>
    private Vector3[] itemBasePositions;

    private GameObject clickTips;

    private GameObject titleSprite;
    private UILabel levelTxt;
    private UILabel moneyTxt;
    private GameObject cointSprite;

    private Animator animator;

    private GameObject avatarContainer;
    private GameObject avatarWinBg;
    private GameObject avatarFailBg;

    private UILabel expTxt;
    private GameObject expSprite;

    /// <summary>
    /// Chooses the win or fail sound and avatar ring in ShowAvatar.
    /// </summary>
    private bool isWin;

    protected override void OnAwake()
    {
        winSprite = transform.Find("WinSprite").gameObject;

        effectWinParent = winSprite.transform.Find("UISprite_5");

        animationList = new GameObject[3];

        rewards = winSprite.transform.Find("Rewards").gameObject;

        itemUIGrid = rewards.GetComponent<UIGrid>();

        // ShowNextReward toggles these children by index.
        rewardList = itemUIGrid.GetChildList();

        itemGridList = itemUIGrid.GetComponentsInChildren<ItemGrid>();

        bg1 = transform.Find("Bg1").gameObject;
        bg2 = transform.Find("Bg2").gameObject;
        bg3 = transform.Find("Bg3").gameObject;

        clickTips = transform.Find("UILabel_10").gameObject;

        ResizeUtil.ResizeWidth(bg1);
        ResizeUtil.ResizeWidth(bg2);
        ResizeUtil.ResizeWidth(bg3);

        titleSprite = winSprite.transform.Find("UISprite_5").gameObject;

        // Stays hidden until ShowTitle scales it in.
        titleSprite.SetActive(false);

        cointSprite = winSprite.transform.Find("UISprite_17").gameObject;

        moneyTxt = winSprite.transform.Find("text/UILabel_4").gameObject.GetComponent<UILabel>();

        expSprite = winSprite.transform.Find("UISprite_15").gameObject;

        expTxt = winSprite.transform.Find("text/UILabel_3").gameObject.GetComponent<UILabel>();
        levelTxt = winSprite.transform.Find("text/levelTxt").gameObject.GetComponent<UILabel>();

        avatarContainer = transform.Find("UISprite_36").gameObject;

        // Parked far to the left so ShowAvatar can slide it in to x -435.
        avatarContainer.transform.position = new Vector3(-2000, 66, 0);

        avatarWinBg = avatarContainer.transform.Find("winCircle").gameObject;
        avatarFailBg = avatarContainer.transform.Find("failCircle").gameObject;

        effectPlayParent = avatarContainer.transform.Find("avatar");

        UITexture heroTexture = transform.Find("UISprite_36/heroPanel/heroTexture").gameObject.GetComponent<UITexture>();

        TextureLoader.Load(AssetUtil.GetHeroBustIconUrl(PlayerManager.Instance.HeroPlayer.Info.ActionResId),
            (Texture2D texture) =>
            {
                heroTexture.mainTexture = texture;
            });

        // Sets Unity's global time scale, which also drives the WaitForSeconds delays used below.
        Time.timeScale = Global.TimeScale;

        // Every background closes the panel, so a tap anywhere on them exits.
        UIEventListener.Get(bg1).onClick = OnHide;
        UIEventListener.Get(bg2).onClick = OnHide;
        UIEventListener.Get(bg3).onClick = OnHide;



        transform.Find("UILabel_10").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击任意位置退出战斗");
        transform.Find("FailSprite/Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("您可以使用以下途径提升自己：");
        transform.Find("FailSprite/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("培养侠客");
        transform.Find("FailSprite/Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("通过升级、升阶、升星、修炼提高侠客的实力");
        transform.Find("FailSprite/Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("强化装备");
        transform.Find("FailSprite/Label4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("通过强化、进阶、镶嵌宝石、提升封灵等级增加装备属性");
        transform.Find("FailSprite/Label5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("招募侠客");
        transform.Find("FailSprite/Label6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("招募新的侠客，配置新的组合");

    }

    private void OnHide(GameObject go)
    {
        // For enemyType 3 the stored reward model is cleared and the hero fuben module is queued
        // to open later. In every case the panel hides before the fight quits.
        if (BattleAIManager.enemyType == 3)
        {
            SingletonInstance<HeroFubenProxy>.Instance.heroFubenRewardModel = null;
            ModuleManager.AddDelayPanel(ModuleEnum.UI_HERO_FUBEN, null, false, true);
        }
        Hide();
        SingletonInstance<FightManager>.Instance.Quit(true);
    }


    protected override void OnShow()
    {
        // Backgrounds start with zero width so that ShowBg1 to ShowBg3 can grow them; a zero
        // duration applies the value at once.
        TweenScale.Begin(bg1, 0, new Vector3(0, 1, 1));
        TweenScale.Begin(bg2, 0, new Vector3(0, 1, 1));
        TweenScale.Begin(bg3, 0, new Vector3(0, 1, 1));

        isWin = true;

        winSprite.SetActive(true);

        avatarWinBg.SetActive(false);
        avatarFailBg.SetActive(false);

        // Everything the chain fades in starts out transparent.
        TweenAlpha.Begin(titleSprite, 0, 0);
        TweenAlpha.Begin(cointSprite, 0, 0);

        TweenAlpha.Begin(moneyTxt.gameObject, 0, 0);

        TweenAlpha.Begin(levelTxt.gameObject, 0, 0);

        TweenAlpha.Begin(expSprite, 0, 0);
        TweenAlpha.Begin(expTxt.gameObject, 0, 0);

        TweenAlpha.Begin(clickTips, 0, 0);

        // The reward cells stay hidden until ShowRewards shows them.
        rewards.SetActive(false);

        // SetItemData and ShowBg1 both start with zero delay, so the item cells are filled while
        // the backgrounds begin growing.
        StartCoroutine(SetItemData(0));

        StartCoroutine(ShowBg1(0f));

        showWinEffect();
    }

    private void showWinEffect()
    {
        // Particles are created by id and placed at the origin of the title and avatar anchors.
        NguiParticle par = NguiParticle.GetParticle("10001140");
        par.transform.parent = effectWinParent;
        par.transform.localPosition = Vector3.zero;
        NguiParticle par2 = NguiParticle.GetParticle("10001126");
        par2.transform.parent = effectPlayParent;
        par2.transform.localPosition = Vector3.zero;
    }

    IEnumerator ShowBg1(float time)
    {
        yield return new WaitForSeconds(time);
        TweenScale.Begin(bg1, 0.1f, new Vector3(1, 1, 1));
        // bg2 starts as bg1 finishes and bg3 as bg2 finishes, but the avatar starts 0.1s before
        // bg3 finishes.
        StartCoroutine(ShowBg2(0.1f));
    }

    IEnumerator ShowBg2(float time)
    {
        yield return new WaitForSeconds(time);
        TweenScale.Begin(bg2, 0.2f, new Vector3(1, 1, 1));
        StartCoroutine(ShowBg3(0.2f));
    }

    IEnumerator ShowBg3(float time)
    {
        yield return new WaitForSeconds(time);
        TweenScale.Begin(bg3, 0.3f, new Vector3(1, 1, 1));
        StartCoroutine(ShowAvatar(0.2f));
    }

    IEnumerator ShowAvatar(float time)
    {
        yield return new WaitForSeconds(time);
        if (isWin)
        {
            SoundManager.Instance.Play(306001);
        }
        else
        {
            SoundManager.Instance.Play(306002);
        }
        TweenPosition move =  TweenPosition.Begin(avatarContainer, 0.5f, new Vector3(-435, 66,0));
        // The win or fail ring appears only after the 0.5s slide finishes.
        EventDelegate.Callback callBack = delegate()
        {
            if (isWin)
            {
                avatarWinBg.SetActive(true);
            }
            else
            {
                avatarFailBg.SetActive(true);
            }
        };
        EventDelegate.Add(move.onFinished, callBack);
        StartCoroutine(ShowTitle(0.5f));
    }

    IEnumerator ShowTitle(float time)
    {
        yield return new WaitForSeconds(time);
        titleSprite.SetActive(true);
        TweenAlpha.Begin(titleSprite, 0, 1);
        // The title starts at four times its size and shrinks to normal in 0.2s.
        titleSprite.transform.localScale = new Vector3(4, 4, 4);
        TweenScale.Begin(titleSprite, 0.2f, Vector3.one);

        StartCoroutine(ShowCoin(0f));
    }

    IEnumerator ShowCoin(float time)
    {
        yield return new WaitForSeconds(time);
        TweenAlpha.Begin(cointSprite, 0, 1);
        TweenAlpha.Begin(moneyTxt.gameObject, 0.3f, 1);
        moneyTxt.text = (data as HeroFubenRewardModel).gold.ToString();
        TweenAlpha.Begin(levelTxt.gameObject, 0.3f, 1);
        // The heading shows curLevel minus one, e.g. curLevel 5 is labelled as the reward for
        // level 4.
        levelTxt.text = LanguageXml.GetLanguage("第") + ((data as HeroFubenRewardModel).curLevel - 1).ToString() + LanguageXml.GetLanguage("关奖励：");
        StartCoroutine(ShowRewards(0f));
        StartCoroutine(ShowExp(0.3f));

        NguiParticle particle = NguiParticle.GetParticle("10001162");
        particle.transform.parent = cointSprite.transform;
        // Uses the same particle id as ShowExp, offset 350 to the left of the coin icon.
        particle.transform.localPosition = new Vector3(-350, 0, 0);
    }


    IEnumerator ShowExp(float time)
    {
        yield return new WaitForSeconds(time);
        TweenAlpha.Begin(expSprite, 0, 1);
        TweenAlpha.Begin(expTxt.gameObject, 0.3f, 1);
        expTxt.text = (data as HeroFubenRewardModel).exp.ToString();

        NguiParticle particle = NguiParticle.GetParticle("10001162");
        particle.transform.parent = expSprite.transform;
        particle.transform.localPosition = new Vector3(-350, 0, 0);
    }

    IEnumerator ShowRewards(float time)
    {
        yield return new WaitForSeconds(time);

        List<ItemSimpleInfo> BonusList = (data as HeroFubenRewardModel).rewardList;

        rewards.SetActive(true);

        if (itemBasePositions == null)
        {
            itemBasePositions = new Vector3[itemGridList.Length];
            for (int j = 0; j < itemGridList.Length; j++)
            {
                itemBasePositions[j] = itemGridList[j].transform.localPosition;
            }
        }

        for (int i = 0; i < itemGridList.Length; i++)
        {
            ItemGrid item = itemGridList[i];
            Vector3 v = itemBasePositions[i];
            // Each call places every item 150 above its position from the first showing.
            v.y = v.y + 150f;
            item.transform.localPosition = v;
            // Cells with a reward are revealed one by one 0.3s apart, and cells beyond the list
            // are hidden.
            if (i < BonusList.Count)
            {
                item.Info = BonusList[i].Info;
                StartCoroutine(ShowNextReward(0.3f * i));

            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
        // clickTips fades in here, and ShowNextReward fades it in again at the last reward.
        TweenAlpha.Begin(clickTips, 0.1f, 1);
        itemUIGrid.enabled = true;
    }

    IEnumerator ShowNextReward(float time)
    {
        yield return new WaitForSeconds(time);
        // Recovers the cell index from the delay, e.g. 0.6 / 0.3 gives 2.
        int index = (int)(time / 0.3f);
        if (rewardList[index].gameObject != null)
        {
            // Hides this cell and all later ones, then shows only this one; cells shown by earlier
            // steps stay visible.
            for (int i = index; i < rewardList.Count; i++)
            {
                rewardList[i].gameObject.SetActive(false);
            }
            rewardList[index].gameObject.SetActive(true);
            // When this is the last reward, the exit hint fades in.
            if (index + 1 >= (data as HeroFubenRewardModel).rewardList.Count)
            {
                TweenAlpha.Begin(clickTips, 0.1f, 1);
            }
        }
    }

    IEnumerator SetItemData(float time)
    {
        yield return new WaitForSeconds(time);
        // The list starts empty, so if data is not a HeroFubenRewardModel every cell is hidden.
        List<ItemSimpleInfo> BonusList = new List<ItemSimpleInfo>();
        if (data is HeroFubenRewardModel)
        {
            BonusList = (data as HeroFubenRewardModel).rewardList;
        }
        for (int i = 0; i < itemGridList.Length; i++)
        {
            ItemGrid item = itemGridList[i];
            if (i < BonusList.Count)
            {
                item.gameObject.SetActive(true);
                item.Info = BonusList[i].Info;
                
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
        itemUIGrid.enabled = true;
    }
}
