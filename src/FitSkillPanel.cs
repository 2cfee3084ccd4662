/*
 * Plays a combination-skill splash with two to four hero cards, then asks for the panel to be
 * hidden. OnShow takes the hero id list from data and picks start positions off-screen (y ±1100)
 * and final positions in a row at y 0. DelayShow and ShowHero alternate on 0.2 s timeouts: one
 * slides the next card in, the other creates a HeroUnit for it that fades in its art and loads the
 * hero bust texture. Update polls the units, and once every texture has loaded, OnClose runs 1.5 s
 * later. OnHide clears pending timeouts and destroys the units and card sprites.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

//伴侣技背景界面
public class FitSkillPanel : AppModule
{
    /// <summary>
    /// Start positions per hero count. The cards alternate between below and above the screen, and
    /// the index matches heroSkillList and heroIdList.
    /// </summary>
    private List<Vector3> initPos2 = new List<Vector3> { new Vector3(-400f, -1100f), new Vector3(360f, 1100f) };
    private List<Vector3> initPos3 = new List<Vector3> { new Vector3(-600f, -1100f), new Vector3(160f, 1100f), new Vector3(200f, -1100f) };
    private List<Vector3> initPos4 = new List<Vector3> { new Vector3(-800f, -1100f), new Vector3(-50f, 1100f), new Vector3(100f, -1100f), new Vector3(800f, 1100f) };

    /// <summary>
    /// Final positions are evenly spaced 400 units apart and centred on x 0.
    /// </summary>
    private List<Vector3> lastPos2 = new List<Vector3> { new Vector3(-200f, 0f), new Vector3(200f, 0f) };
    private List<Vector3> lastPos3 = new List<Vector3> { new Vector3(-400f, 0f), new Vector3(0f, 0f), new Vector3(400f, 0f) };
    private List<Vector3> lastPos4 = new List<Vector3> { new Vector3(-600f, 0f), new Vector3(-200f, 0f), new Vector3(200f, 0f), new Vector3(600f, 0f) };

    private List<UISprite> heroSkillList;
    private List<HeroUnit> heroUnitList;

    private List<Vector3> intPos;
    private List<Vector3> lastPos;
    private List<int> heroIdList;
    private int count;
    private int index;

    private bool isLoadComplete;

    //技能特效
    private UISprite fitSKill;
    GameObject bgEffect;

    private FitSKillFont fitSkillFont;

    protected override void OnAwake()
    {
        isTryGC = false;

        var particle = NguiParticle.GetParticle(10001132);
        bgEffect = particle.gameObject;

        heroSkillList = new List<UISprite>();
        for (int i = 0; i < 4; i++)
        {
            var uiSprite = transform.Find("heroSkill/heroSKill" + i).gameObject.GetComponent<UISprite>();
            uiSprite.gameObject.SetActive(false);
            heroSkillList.Add(uiSprite);
        }

        fitSKill = transform.Find("fitSKill").gameObject.GetComponent<UISprite>();
        transform.Find("bg").transform.localScale = new Vector3(2f, 2f, 1f);

    }
    protected override void OnShow()
    {
        // Only counts of 2, 3 or 4 select a layout. heroSkillList holds four sprites, which caps
        // the count.
        heroIdList = data as List<int>;
        count = heroIdList.Count;
        if (count == 2)
        {
            intPos = initPos2; lastPos = lastPos2;
        }
        else if (count == 3)
        {
            intPos = initPos3; lastPos = lastPos3;
        }
        else if (count == 4)
        {
            intPos = initPos4; lastPos = lastPos4;
        }

        for (int i = 0; i < count; i++)
        {
            heroSkillList[i].transform.localPosition = intPos[i];
        }

        index = 0;
        isLoadComplete = false;

        heroUnitList = new List<HeroUnit>();

        // Starts the chain. Example with 3 heroes: DelayShow takes count 3→2 and slides card 0,
        // ShowHero adds unit 0 and sets index 1, and so on for cards 1 and 2. The fourth DelayShow
        // takes count to -1 and stops, so the cards appear 0.4 s apart.
        DelayShow();

        fitSkillFont = new FitSKillFont(fitSKill);
    }

    protected override void OnHide()
    {
        // Clearing all three timeouts stops a chain still in progress from touching the sprites
        // destroyed below.
        SetTimeout.Clear(ShowHero);
        SetTimeout.Clear(OnClose);
        SetTimeout.Clear(DelayShow);

        fitSkillFont.OnHide();

        foreach (var heroUnit in heroUnitList)
        {
            heroUnit.Dispose();
        }

        foreach (var uiSprite in heroSkillList)
        {
            Destroy(uiSprite);
        }

        heroSkillList.Clear();
        heroUnitList.Clear();

        Destroy(bgEffect);
    }

    private void Update()
    {
        // The local index shadows the field and only counts loaded units. isLoadComplete makes
        // sure OnClose is scheduled once.
        if (!isLoadComplete && heroIdList!=null)
        {
            int index = 0;
            foreach (var heroUnit in heroUnitList)
            {
                if (heroUnit.IsLoadComplete)
                {
                    index++;
                }
            }

            // This compares with heroIdList.Count, not heroUnitList.Count, so the wait lasts until
            // every hero has a unit and that unit's texture has loaded.
            if (index == heroIdList.Count)
            {
                isLoadComplete = true;
                SetTimeout.Start(OnClose, 1.5f);
            }

        }
    }

    protected override void OnClose()
    {
        ModuleManager.DispathcEvent(new ModuleEvent("hide", ModuleEnum.UI_FIT_SKILL_PANEL));
        base.OnClose();
    }

    private void DelayShow()
    {
        SetTimeout.Clear(DelayShow);
        count--;
        // count doubles as the number of cards still to show, and the field index picks the card,
        // so cards slide in from 0 upward.
        if (count >= 0 && heroSkillList.Count > count)
        {
            GameObject go = heroSkillList[index].gameObject;
            go.SetActive(true);
            TweenPosition.Begin(go, 0.2f, lastPos[index]);
           
            SetTimeout.Start(ShowHero, 0.2f);
        }
    }

    /// <summary>
    /// index advances only after the unit is created, so the following DelayShow slides in the next
    /// card.
    /// </summary>
    private void ShowHero()
    {
        if (heroSkillList.Count > index && heroIdList.Count > index)
        {
            heroUnitList.Add(new HeroUnit(heroSkillList[index], heroIdList[index], index));
            SetTimeout.Start(DelayShow, 0.2f);
            index++;
        }
    }
}

/// <summary>
/// Animates one hero card. The background fades in, a white overlay fades out while moving up, and
/// the hero bust loads asynchronously and fades in. Dispose cancels the load and destroys the three
/// texture components.
/// </summary>
internal class HeroUnit
{
    private UITexture bgTexture;
    private UITexture whiteTexture;
    private UITexture heroTexture;

    private TweenPosition tweenPosition;
    private bool isDestroy;
    private bool isLoadComplete;
    private string url;

    public HeroUnit(UISprite uiSprite, int heroId, int index)
    {
        isDestroy = isLoadComplete = false;
        bgTexture = uiSprite.transform.Find("bgPanel/bgTexture").GetComponent<UITexture>();
        whiteTexture = uiSprite.transform.Find("whiteTexture").GetComponent<UITexture>();
        heroTexture = uiSprite.transform.Find("heroPanel/heroTexture").GetComponent<UITexture>();
        
        // The first zero-duration call sets alpha to 0 at once, so the 0.4 s fade that follows
        // always starts from transparent.
        TweenAlpha.Begin(bgTexture.gameObject, 0f, 0f);
        TweenAlpha.Begin(bgTexture.gameObject, 0.4f, 1f);
        
        // ShowHeroImg runs when the overlay tween ends. If the texture is already set, the hero
        // fades in; otherwise OnLoad starts the fade later.
        TweenAlpha.Begin(whiteTexture.gameObject, 0.5f, 0f);
        tweenPosition = TweenPosition.Begin(whiteTexture.gameObject, 0.5f, new Vector3(175f, 1100f));
        tweenPosition.AddOnFinished(ShowHeroImg);

        url = AssetUtil.GetHeroBustIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[heroId].actionResId);
        TextureLoader.Load(url, OnLoad);
    }

    public void Dispose()
    {
        isDestroy = true;
        // isDestroy is set before the load is cancelled, so a callback that still arrives leaves
        // the destroyed textures alone.
        TextureLoader.CancelLoad(url, OnLoad);

        GameObject.Destroy(bgTexture);
        GameObject.Destroy(whiteTexture);
        GameObject.Destroy(heroTexture);
    }

    public bool IsLoadComplete
    {
        get { return isLoadComplete; }
    }

    private void ShowHeroImg()
    {
        if (heroTexture.mainTexture != null)
        {
            TweenAlpha.Begin(heroTexture.gameObject, 0.4f, 1f);
        }
    }

    private void OnLoad(Texture2D texture)
    {
        // Setting isLoadComplete is what lets FitSkillPanel.Update count this unit. Alpha is reset
        // to 0 first so the new texture fades in rather than popping.
        if (!isDestroy)
        {
            isLoadComplete = true;
            heroTexture.mainTexture = texture;
            TweenAlpha.Begin(heroTexture.gameObject, 0f, 0f);
            ShowHeroImg();
        }
    }
}
