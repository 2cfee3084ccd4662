/*
 * Shows the heroes that the selected lottery type can recruit, four slots per page, with paging
 * that wraps around. OnShow clears the slots and starts AddHeroAvatar, which fills one slot per
 * call and reschedules itself through SetTimeout until all four slots are done. It uses the shared
 * count field as the slot index, and the page buttons refuse to act while count is above 0. Page 0
 * reuses avatars preloaded by the recruit scene, while other pages create new avatars that are
 * disposed on the next clear or on hide. The static isFirstPage flag and the inherited data field
 * choose between the two.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecruitHeroPanel : AppModule
{
    //侠客组列
    private const int SHOW_MAX = 4;
    private List<GameObject> heroGOList;
    private List<UILabel> nameTxtList;
    private List<UISprite> ssTipsList;
    private List<AvatarActionIn3D> avatarList;
    private List<AvatarActionIn3D> preLoadAvatarList;
    private List<HeroConf> heroConfList;

    private Dictionary<int, List<GameObject>> starList;
    private double totalPage;
    private int totalHeroCount;
    private int count = 0;
    RecruitScene recruitScene;

    /// <summary>
    /// Static, so it keeps its value across panel instances; it starts false.
    /// </summary>
    static bool isFirstPage;

    protected override void OnAwake()
    {
        isTryGC = false;

        UIEventListener.Get(transform.FindChild("preBtn").gameObject).onClick = OnShowPreHero;
        UIEventListener.Get(transform.FindChild("nextBtn").gameObject).onClick = OnShowNextHero;

        GameObject titleContainerGo = transform.FindChild("topContainer").gameObject;
        ResizeUtil.AlignToTop(titleContainerGo);
        titleContainerGo.transform.localPosition -= new Vector3(0f, 70f, 0f);

        avatarList = new List<AvatarActionIn3D>();
        heroGOList = new List<GameObject>();
        nameTxtList = new List<UILabel>();
        ssTipsList = new List<UISprite>();
        starList = new Dictionary<int, List<GameObject>>();
        #region
        for (int i = 0; i < SHOW_MAX; i++)
        {
            GameObject go = transform.FindChild("hero" + i).gameObject;
            go.SetActive(false);
            heroGOList.Add(go);

            nameTxtList.Add(transform.FindChild("hero" + i + "/name").gameObject.GetComponent<UILabel>());
            ssTipsList.Add(transform.FindChild("hero" + i + "/level").gameObject.GetComponent<UISprite>());

            List<GameObject> unitList = new List<GameObject>();
            for (int j = 1; j <= 5; j++)
            {
                unitList.Add(transform.FindChild("hero" + i + "/starGrid/star_" + j).gameObject);
            }
            starList.Add(i, unitList);
        }
        #endregion

        heroConfList = SingletonInstance<ConfigManager>.Instance.GetRecruitHeroList(
        SingletonInstance<LotteryManager>.Instance.selectType);
        totalHeroCount = heroConfList.Count;
        // Pages of four, rounded up: 10 heroes give 3 pages and 8 give 2.
        totalPage = Mathf.Ceil((float)((float)totalHeroCount * 1.0f / 4));
        count = 0;
        recruitScene = SceneManager.Instance.Scene as RecruitScene;
        preLoadAvatarList = recruitScene.GetHeroAvatarList();
        base.OnAwake();
    }

    protected override void OnShow()
    {
        if (data != null && (bool)data)
        {
            recruitScene.SetHeroEffectActive(transform, true);
            SetTimeout.Start(ClearEffectTimeout, 1.6f);
        }
        UpdateHeroList();
    }

    protected override void OnHide()
    {
        // Cancels the pending staggered fill before clearing, so no slot is filled after the panel
        // is hidden.
        SetTimeout.Clear(AddHeroAvatar);
        ClearEffectTimeout();
        RemoveAvatarList();
    }

    void RemoveAvatarList()
    {
        for (int i = 0; i < heroGOList.Count; i++)
        {
            GameObject go = heroGOList[i];
            go.SetActive(false);
        }

        // Preloaded avatars belong to the scene, so they are only deactivated for reuse; avatars
        // created by this panel are disposed and dropped.
        for (int i = 0; i < preLoadAvatarList.Count; i++)
        {
            AvatarActionIn3D preLoadAvatar = preLoadAvatarList[i];
            preLoadAvatar.SetAvatarActive(false);
        }

        if (avatarList.Count > 0)
        {
            for (int i = 0; i < avatarList.Count; i++)
            {
                AvatarActionIn3D avatar = avatarList[i];
                avatar.Dispose();
            }

            avatarList.Clear();
        }
    }

    void ClearEffectTimeout()
    {
        // Cancels its own timeout first, so calling it directly from OnHide also drops the
        // scheduled run.
        SetTimeout.Clear(ClearEffectTimeout);

        if (recruitScene != null && recruitScene.transform != null)
        {
            recruitScene.SetHeroEffectActive(recruitScene.transform.parent, false);
        }
    }

    void UpdateHeroList()
    {
        RemoveAvatarList();
        AddHeroAvatar();
    }

    void AddHeroAvatar()
    {
        float time = 0.2f;
        // New avatars are built only when no data is set and the page is not page 0. The hero
        // index is page * 4 + slot, so page 2, slot 1 is hero 9. Past the end of the list the slot
        // is hidden, which happens on a last page holding fewer than four heroes.
        if (data == null && !isFirstPage)
        {
            int index = SingletonInstance<LotteryManager>.Instance.curPage * 4 + count;
            if (index < totalHeroCount)
            {
                HeroConf hconf = heroConfList[index];
                UpdateHeroInfo(count, hconf);
                avatarList.Add(new AvatarActionIn3D(hconf.id,
                    RecruitAsset.positionList[count],
                    RecruitAsset.rotationList[count],
                    false, true, true, false, 101, false));
            }
            else
            {
                UpdateHeroInfo(count, null, false);
            }
        }
        else
        {
            if (!isFirstPage)
            {
                time = 0.4f;
            }
            // Indexes heroConfList and preLoadAvatarList by slot 0 to 3, so both need at least
            // four entries; it shows the first four heroes whatever curPage is.
            UpdateHeroInfo(count, heroConfList[count]);
            preLoadAvatarList[count].SetAvatarActive(true);
        }

        SetTimeout.Clear(AddHeroAvatar);
        count++;
        // After the fourth slot the cycle ends: count returns to 0, which unlocks the page
        // buttons, and data is cleared so later fills build new avatars unless page 0 sets it
        // again.
        if (count == 4)
        {
            data = null;
            count = 0;
        }
        else
        {
            SetTimeout.Start(AddHeroAvatar, time);
        }
    }

    void UpdateHeroInfo(int index, HeroConf hc, bool isShow = true)
    {
        heroGOList[index].SetActive(isShow);

        List<GameObject> list = starList[index];
        if (hc != null)
        {
            nameTxtList[index].text = QualityColor.GetColorText(hc.name, hc.showQuality);
            ssTipsList[index].spriteName = QualityColor.GetSSRTip(hc.showQuality);

            for (int i = 1; i <= 5; i++)
            {
                // Stars 1 to baseStar are shown and the rest hidden, so baseStar 3 shows star_1 to
                // star_3 and hides star_4 and star_5. A null hero leaves the name, tip and stars
                // as they were.
                if (hc.baseStar >= i)
                {
                    list[i - 1].SetActive(true);
                }
                else
                {
                    list[i - 1].SetActive(false);
                }
            }
        }
    }

    void OnShowPreHero(GameObject go)
    {
        if (count > 0)
        {
            return;
        }

        // Also refuses while a full page of created avatars has a last one whose GetAvatar() is
        // still null.
        if (avatarList.Count == 4 && avatarList[3].GetAvatar() == null)
        {
            return;
        }

        if (totalPage == 1)
        {
            return;
        }

        SingletonInstance<LotteryManager>.Instance.curPage--;
        // Wraps backwards: with 3 pages, going back from page 0 lands on page 2.
        if (SingletonInstance<LotteryManager>.Instance.curPage == -1)
        {
            SingletonInstance<LotteryManager>.Instance.curPage = (int)totalPage - 1;
        }

        ShowFirstPage();
    }

    void OnShowNextHero(GameObject go)
    {
        if (count > 0)
        {
            return;
        }

        if (avatarList.Count == 4 && avatarList[3].GetAvatar() == null)
        {
            return;
        }

        if (totalPage == 1)
        {
            return;
        }

        SingletonInstance<LotteryManager>.Instance.curPage++;
        // Wraps forwards: the page after the last is page 0.
        if (SingletonInstance<LotteryManager>.Instance.curPage == totalPage)
        {
            SingletonInstance<LotteryManager>.Instance.curPage = 0;
        }

        ShowFirstPage();
    }

    void ShowFirstPage()
    {
        // Page 0 sets data to true, so AddHeroAvatar takes the preloaded-avatar branch.
        if (SingletonInstance<LotteryManager>.Instance.curPage == 0)
        {
            isFirstPage = true;
            data = true;
        }
        else
        {
            isFirstPage = false;
        }

        UpdateHeroList();
    }

}
