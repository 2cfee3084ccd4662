/// <summary>
/// Shows a newly obtained hero. OnShow reads the hero id from the panel data and fills the name and
/// star row from the hero config. It then spawns a 3D avatar, plays the intro sound if one is set,
/// and polls every 0.5 s until the avatar's last action ends, then hides the panel. OnHide stops
/// the poll and disposes the avatar. While guide 17 is cached it returns to the city; otherwise it
/// tells the lottery flow what to show next.
/// </summary>
public class GetHeroPanel : AppModule
{
    AvatarActionIn3D avatarAction;
    UILabel nameTxt;
    int heroId;
    public GetHeroPanel()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        CloseButton.AddCloseButton(this.transform, Hide);
        nameTxt = this.transform.Find("hero/name").gameObject.GetComponent<UILabel>();
    }

    protected override void OnShow()
    {
        heroId = (int)this.data;
        HeroConf conf = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroId];
        nameTxt.text = QualityColor.GetColorText(conf.name, conf.showQuality);
        avatarAction = new AvatarActionIn3D(heroId, RecruitAsset.heroShowTf.position, RecruitAsset.heroShowTf.rotation, false, false, true, true, 101, true);
        SetInterval.Start(UpdateAction, 0.5f);

        if (conf.introductionSound != 0)
        {
            SingletonInstance<SoundManager>.Instance.Play(conf.introductionSound, false, 0f, 0f, null, false, false, 2);
        }

        // Star i is visible when baseStar >= i; for example, baseStar 3 shows star_1 to star_3 and
        // hides star_4 and star_5.
        for (int i = 1; i <= 5; i++)
        {
            transform.Find("hero/starGrid/star_" + i).gameObject.SetActive(conf.baseStar >= i);
        }
    }

    protected override void OnHide()
    {
        SetInterval.Clear(UpdateAction);
        avatarAction.Dispose();
        if (GuideManager.Instance.cacheGuideId == 17)
        {
            SceneManager.Instance.BackToCity();
        }
        else
        {
            int heroCount = SingletonInstance<LotteryManager>.Instance.ResultModel.heroList.Count;
            int itemCount = SingletonInstance<LotteryManager>.Instance.ResultModel.itemList.Count;
            // When both lottery result lists are empty, the recruit-hero event is sent; if either
            // list has entries, the open-door effect event is sent instead.
            if (heroCount == 0 && itemCount == 0)
            {
                LotteryManager.DispathcEvent(new BaseEvent("SHOW_RECRUIT_HERO"));
            }
            else if (heroCount > 0 || itemCount > 0)
            {
                LotteryManager.DispathcEvent(new BaseEvent("SHOW_OPEN_DOOR_EFEECT"));
            }
        }
        base.OnHide();
    }

    private void UpdateAction()
    {
        if (avatarAction.HeroAvatarAction != null && avatarAction.HeroAvatarAction.LastActionPlayEnd)
        {
            Hide();
        }
    }
}
