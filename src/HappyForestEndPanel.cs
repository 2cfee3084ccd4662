/*
 * Shows the end-of-fight result panel for a Happy Forest stage. OnAwake caches every child and
 * hides the parts the animation reveals later, so it must run before OnShow. OnShow reads the
 * damage, coin amount and stage id from the data list, then starts a chain of coroutines: the
 * three backgrounds scale in, the hero circle slides in, the title pops up, and finally either a
 * coin count or tiered item rewards appear, based on the stage reward config. A click on any
 * background, or 15 seconds passing, hides the panel; OnHide then quits the fight and queues the
 * Happy Forest panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HappyForestEndPanel : AppModule
{
    private Transform circle;
    private Transform winCircle;
    private Transform tongGuan;

    private Transform hurtSprite;
    private Transform coinSprite;

    private UILabel hurtLabel;
    private UILabel coinLabel;

    private UISprite coinIcon;
    private UIGrid rewardGrid;

    private GameObject bg1;
    private GameObject bg2;
    private GameObject bg3;

    private int _hurt;
    private int _coin;
    private int _fubenID;

    private List<int> resultList;

    private UITexture heroTexture;

    private HappyForestFubenRewardConf happyForestFubenRewardConf;

    protected override void OnAwake()
	{
        circle = transform.Find("circle");
        winCircle = circle.Find("winCircle");
        tongGuan = transform.Find("tongGuan");
        hurtSprite = transform.Find("hurtSprite");
        coinSprite = transform.Find("coinSprite");

        coinIcon = transform.Find("coinIcon").GetComponent<UISprite>();
        hurtLabel = transform.Find("hurtLabel").GetComponent<UILabel>();
        coinLabel = transform.Find("coinLabel").GetComponent<UILabel>();
        rewardGrid = transform.Find("rewardGrid").GetComponent<UIGrid>();

        heroTexture = transform.Find("circle/winCircle/heroTexture").gameObject.GetComponent<UITexture>();

        bg1 = transform.Find("Bg1").gameObject;
        bg2 = transform.Find("Bg2").gameObject;
        bg3 = transform.Find("Bg3").gameObject;

        // The circle starts far off-screen at x -2000; ShowAvatar later tweens it to x -435 on the
        // same y.
        circle.position = new Vector3(-2000, 66, 0);
        Time.timeScale = Global.TimeScale;
        winCircle.gameObject.SetActive(false);
        tongGuan.gameObject.SetActive(false);
        hurtSprite.gameObject.SetActive(false);
        coinSprite.gameObject.SetActive(false);
        hurtLabel.gameObject.SetActive(false);
        coinLabel.gameObject.SetActive(false);
        coinIcon.gameObject.SetActive(false);
        // Each of the three background strips works as a close button covering the panel.
        UIEventListener.Get(bg1).onClick = OnHide;
        UIEventListener.Get(bg2).onClick = OnHide;
        UIEventListener.Get(bg3).onClick = OnHide;

        transform.Find("hurtSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("本轮伤害:");
        transform.Find("coinSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("本轮奖励:");
        transform.Find("UILabel_10").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击任意位置退出战斗");
	}

    private void OnHide(GameObject go)
    {
        Hide();
    }

	/// <summary>
	/// Every hide path quits the fight with true and queues UI_HappyForest as a delayed panel
	/// before the base teardown runs.
	/// </summary>
	protected override void OnHide()
	{
        SingletonInstance<FightManager>.Instance.Quit(true);
        ModuleManager.AddDelayPanel(ModuleEnum.UI_HappyForest);  
		base.OnHide();
	}

	protected override void OnShow()
	{
        // Zero-duration tweens collapse each background to zero width, so ShowBg1 to ShowBg3 can
        // widen them one after another.
        TweenScale.Begin(bg1, 0f, new Vector3(0f, 1f, 1f));
        TweenScale.Begin(bg2, 0f, new Vector3(0f, 1f, 1f));
        TweenScale.Begin(bg3, 0f, new Vector3(0f, 1f, 1f));
        showWinEffect();

        // With no data, every value falls back to zero. Data of any other type leaves the fields
        // as a previous showing set them.
        if(data == null)
        {
            _hurt = 0;
            _coin = 0;
            _fubenID = 0;
        }
        else
        {
            // The list is read by position: index 0 is damage, 1 is coin, 2 is stage id, so it
            // needs at least three entries.
            if (data is List<int>)
            {
                resultList = data as List<int>;
                _hurt = resultList[0];
                _coin = resultList[1];
                _fubenID = resultList[2];
            }
        }
        
        hurtLabel.text = _hurt.ToString();

        // The hero bust loads asynchronously, and the callback assigns it whenever loading
        // completes.
        TextureLoader.Load(AssetUtil.GetHeroBustIconUrl(PlayerManager.Instance.HeroPlayer.Info.ActionResId), texture =>
        {
            heroTexture.mainTexture = texture;
        });

        StartCoroutine(ShowBg1(0));
        SingletonInstance<SoundManager>.Instance.Play(307002);

        // Closes the panel automatically after 15 seconds if the player has not clicked.
        StartCoroutine(AutoHide(15f));
	}

    private void showWinEffect()
    {
        // Particles are attached only when the quality setting equals 2; at other qualities the
        // panel shows without them.
        if (SingletonInstance<SettingManager>.Instance.GameQuality == 2)
        {
            NguiParticle part = NguiParticle.GetParticle("10001140");
            part.transform.parent = tongGuan;
            part.transform.localPosition = Vector3.zero;

            NguiParticle part2 = NguiParticle.GetParticle("10001126");
            part2.transform.parent = winCircle;
            part2.transform.localPosition = Vector3.zero;
        }
    }

    private IEnumerator AutoHide(float time)
    {
        yield return new WaitForSeconds(time);
        Hide();
        SingletonInstance<FightManager>.Instance.Quit(true);
    }

    /// <summary>
    /// Each step waits its delay, starts its own tween, then starts the next coroutine. The waits
    /// are 0, 0.1, 0.2, 0.2, 0.5 and 0.2 seconds, so rewards appear about 1.2 seconds after
    /// showing.
    /// </summary>
    private IEnumerator ShowBg1(float time)
    {
        yield return new WaitForSeconds(time);
        TweenScale.Begin(bg1, 0.1f, new Vector3(1f, 1f, 1f));
        StartCoroutine(ShowBg2(0.1f));
    }

    private IEnumerator ShowBg2(float time)
    {
        yield return new WaitForSeconds(time);
        TweenScale.Begin(bg2, 0.2f, new Vector3(1f, 1f, 1f));
        StartCoroutine(ShowBg3(0.2f));
    }

    private IEnumerator ShowBg3(float time)
    {
        yield return new WaitForSeconds(time);
        TweenScale.Begin(bg3, 0.3f, new Vector3(1f, 1f, 1f));
        StartCoroutine(ShowAvatar(0.2f));
    }

    private IEnumerator ShowAvatar(float time)
    {
        yield return new WaitForSeconds(time);
        TweenPosition move = TweenPosition.Begin(circle.gameObject, 0.5f, new Vector3(-435, 66, 0));
        // winCircle, along with any particle parented to it, appears only once the slide-in tween
        // finishes.
        EventDelegate.Callback callBack = delegate()
        {

            winCircle.gameObject.SetActive(true);
        };
        EventDelegate.Add(move.onFinished, callBack);
        StartCoroutine(ShowTitle(0.5f));
    }

    private IEnumerator ShowTitle(float time)
    {
        yield return new WaitForSeconds(time);
        tongGuan.gameObject.SetActive(true);
        // The title starts at four times its size and shrinks to normal in 0.2 seconds.
        tongGuan.transform.localScale = new Vector3(4, 4, 4);
        TweenScale.Begin(tongGuan.gameObject, 0.2f, Vector3.one);
        StartCoroutine(ShowCoin(0.2f));
    }

    private IEnumerator ShowCoin(float time)
    {
        yield return new WaitForSeconds(time);
        hurtSprite.gameObject.SetActive(true);
        coinSprite.gameObject.SetActive(true);
        hurtLabel.gameObject.SetActive(true);

        // The stage id indexes the reward config dictionary. Type 3 shows the _coin amount with
        // the coin icon; any other type uses the damage-tier rewards.
        happyForestFubenRewardConf = SingletonInstance<ConfigManager>.Instance.happyForestFuebnRewardDict[_fubenID];

        if (happyForestFubenRewardConf.type == 3)
        {
            coinLabel.text = _coin.ToString();
            coinLabel.gameObject.SetActive(true);
            coinIcon.gameObject.SetActive(true);
        }
        else
        {
            showReward();
        }
    }

    private void showReward()
    {
        int i = 0;
        // Scans the thresholds from the last one down, and i becomes one past the first index met.
        // For example, with hurtList [100,500,1000] and _hurt 600, k=1 passes, so i=2 and tiers 0
        // and 1 are granted.
        for(int k = happyForestFubenRewardConf.hurtList.Count - 1; k >= 0; --k)
        {
            if(_hurt >= happyForestFubenRewardConf.hurtList[k])
            {
                i = k + 1;
                break;
            }
        }

        if(i > 0)
        {
            // Tiers sharing an item id are merged by summing their counts. For example, iconList
            // [5,5] with rewardNumList [10,20] gives one grid showing 30.
            Dictionary<int, int> rewardDict = new Dictionary<int, int>();
            for(int j = 0; j < i; ++j)
            {
                if(!rewardDict.ContainsKey(happyForestFubenRewardConf.iconList[j]))
                {
                    rewardDict.Add(happyForestFubenRewardConf.iconList[j], happyForestFubenRewardConf.rewardNumList[j]);
                }
                else
                {
                    rewardDict[happyForestFubenRewardConf.iconList[j]] = rewardDict[happyForestFubenRewardConf.iconList[j]] + happyForestFubenRewardConf.rewardNumList[j];
                }
            }

            foreach(int key in rewardDict.Keys)
            {
                ItemGrid itemGrid = ItemGrid.GetItemGrid();
                itemGrid.ItemID = key;
                itemGrid.Label = rewardDict[key].ToString();
                // Each reward icon is shrunk to three quarters of its size before being added to
                // the grid.
                itemGrid.transform.localScale *= 0.75f;
                rewardGrid.AddChild(itemGrid.transform);
            }
        }
        else
        {
            // When no threshold is met, the coin label shows the localized no-reward text and the
            // coin icon is hidden.
            coinLabel.text = LanguageXml.GetLanguage("未获得奖励");
            coinLabel.gameObject.SetActive(true);
            coinIcon.gameObject.SetActive(false);
        }
    }
}
