/*
 * Hosts the target list and swaps among three detail pages, each of which renders one entry.
 * OnAwake publishes this instance to TargetLevelController.targetLevelSys, which is how pages and
 * list entries call back, and fills fixed labels from LanguageXml. Init takes the server's entry
 * list and records it and its count on the controller. It then shows the page for
 * TargetLevelController.iconId, builds one list entry per item and updates the claim button.
 * SetPage chooses between first show, refresh and switch by using currentPage together with the
 * controller's chioseId and currentId. HidePage runs before a page is re-initialised, so the
 * content that page built is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 浪客榜界面
/// </summary>
public class TargetLevelSystem : AppModule
{
    /// <summary>
    /// 获取组件
    /// </summary>
    protected override void OnAwake()
    {
        // Pages and list entries reach this instance only through this static, so it must be set
        // before any of them calls SetPage, SetButton or UpdateButtonState.
        TargetLevelController.targetLevelSys = this;
        grid = CommonUtil.GetComponent<UIGrid>(transform, "BG/UIScrollView/grid");
        page1 = transform.Find("Page/page1");
        page2 = transform.Find("Page/page2");
        page3 = transform.Find("Page/page3");
        scrollBar = transform.Find("BG/UIScrollView/ScrollBar").GetComponent<UIScrollBar>();
        transform.Find("BG/title/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("目录");
        transform.Find("Page/page3/Label/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵容点评");
        transform.Find("Page/page3/Sprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("达成奖励");
        transform.Find("Page/page3/lingqu/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("领取");
        transform.Find("Page/page2/right/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("必杀");
        transform.Find("Page/page2/right/Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("被动");
        transform.Find("Page/page2/right/Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("普攻");
        transform.Find("Page/page2/Formation").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("新手速成流");
        transform.Find("Page/page2/Label/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵容点评");
        transform.Find("Page/page2/zhuangbei/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("装备阵容");
        transform.Find("Page/page2/Sprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("达成奖励");
        transform.Find("Page/page2/lingqu/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("领取");
        transform.Find("Page/page1/Sprite_ditu/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("技能名称");
        transform.Find("Page/page1/Label/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("侠客点评");
        transform.Find("Page/page1/Sprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("达成奖励");
        transform.Find("Page/page1/lingqu/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("领取");
    }

    protected override void OnShow()
    {
        HeroManager.AddEventListener("update", OnHeroUpdate);
        HeroManager.UpdateList();
        TargetLevelController.Instance.RequestInfro(gameObject);
        CloseButton.AddCloseButton(transform, Close, null);
    }

    private void OnHeroUpdate(BaseEvent obj)
    {
    }

    protected override void OnHide()
    {
        // Pairs with the AddEventListener call in OnShow.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        base.OnHide();
    }
    /// <summary>
    /// 界面关闭
    /// </summary>
    public void Close()
    {
        // Close destroys the list entries before hiding; the open detail page is not torn down
        // here.
        Remove();
        Hide();
        SetInterval.Clear(UpdateRemainingTime);
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    public void Init(ProtoMsg.stRetGogalGuidanceInfo_SC msg)
    {
        if (grid != null && grid.GetChildList() != null)
        {
            grid.GetChildList().Clear();
        }
        // The entry list and count are kept on the controller, where UpdateRemainingTime reads
        // targetCount.
        TargetLevelController.list = msg.entries;
        int id = TargetLevelController.iconId;
        TargetLevelController.targetCount = msg.entries.Count;
        // The page is set before the entries are built. The matching entry's Init calls SetPage
        // again with chioseId equal to currentId, and SetPage treats that as no change.
        SetPage(id);
        for (int i = 0; i < msg.entries.Count; i++)
        {
            GameObject childGameObject = Main.Instance.StartLoadGrid("TargetTask");
            // CloseJianTou and UpdateTaskSprite find an entry by the name targetLevel plus
            // chioseIndex, so this name must use the same index that is passed to Init.
            childGameObject.name = "targetLevel" + i;
            // The guide marker goes on the second entry, and only once per instance, because
            // guideInfo stays set afterwards.
            if (guideInfo == null && i == 1)
            {
                guideInfo = GuideUtils.AddGuideInfo(childGameObject, 51402);
            }
            if (id == msg.entries[i].id)
            {
                childGameObject.GetComponentInChildren<TargetLevelTaskScript>().Init(msg.entries[i], i, true);
            }
            else
            {
                childGameObject.GetComponentInChildren<TargetLevelTaskScript>().Init(msg.entries[i], i, false);
            }
            childGameObject.transform.localPosition = new Vector3(0, 0, 0);
            childGameObject.transform.localScale = new Vector3(1, 1, 1);
            grid.AddChild(childGameObject.transform);
        }
        grid.Reposition();
        grid.repositionNow = true;
        // Runs after the entries are built, because the matching entry's Init sets chioseId, which
        // this method reads.
        UpdateButtonState();
        SetInterval.Start(UpdateRemainingTime, 0.1f, true);
    }

    /// <summary>
    /// 状态更新
    /// </summary>
    private void UpdateRemainingTime()
    {
        // Places the scrollbar by the selected id's position in the list. With iconId 3 and 10
        // entries, the value is (3 - 1) / 10 = 0.2.
        scrollBar.value = (TargetLevelController.iconId - 1f) / (float)TargetLevelController.targetCount;
        SetInterval.Clear(UpdateRemainingTime);
    }

    /// <summary>
    /// 卸载
    /// </summary>
    public void Remove()
    {
        foreach (Transform item in grid.GetChildList())
        {
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// 界面切换
    /// </summary>
    public void SetPage(int id)
    {
        Transform outGaobj = GetPage(id);
        // On the first call no page is shown yet, so the chosen page is initialised and activated
        // without any HidePage.
        if (currentPage == null)
        {
            TargetLevelController.isOpenPage = true;
            currentPage = outGaobj.gameObject;
            RefrushPage(id);
            currentPage.SetActive(true);
            return;
        }

        if (currentPage.name == outGaobj.name)
        {
            //当前目标的id和之前的目标id相同
            if (TargetLevelController.chioseId == TargetLevelController.currentId)
            {

                return;
            }
            else
            {
                // Same page but a different entry: ChioseTarget sets chioseId before calling
                // SetPage and sets currentId after it, so the two differ here when another entry
                // was picked. The page's built content is destroyed, and the page is then
                // initialised again for the new id.
                HidePage();
                currentPage.SetActive(false);
                outGaobj.gameObject.SetActive(true);
                RefrushPage(id);
            }
        }
        else
        {
            // Different page type: the old page's content is destroyed and the page is hidden
            // before the new page becomes currentPage and is initialised.
            HidePage();
            currentPage.SetActive(false);
            outGaobj.gameObject.SetActive(true);
            currentPage = outGaobj.gameObject;
            RefrushPage(id);
        }
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    public void RefrushPage(int id)
    {
        // Dispatch is by GameObject name, so the children must keep the names page1, page2 and
        // page3; any other name does nothing.
        if (currentPage.name == "page1")
        {
            currentPage.GetComponent<TargetLevelPageOne>().Init(id);
        }
        else if (currentPage.name == "page2")
        {
            currentPage.GetComponent<TargetLevelPageTwo>().Init(id);
        }
        else if (currentPage.name == "page3")
        {
            currentPage.GetComponent<TargetLevelPageThree>().Init(id);
        }
    }

    /// <summary>
    /// 隐藏页面
    /// </summary>
    public void HidePage()
    {
        if (currentPage.name == "page1")
        {
            currentPage.GetComponent<TargetLevelPageOne>().Remove();
        }
        else if (currentPage.name == "page2")
        {
            currentPage.GetComponent<TargetLevelPageTwo>().Remove();
        }
        else if (currentPage.name == "page3")
        {
            currentPage.GetComponent<TargetLevelPageThree>().Remove();
        }

    }
    /// <summary>
    /// 获取对应页面
    /// </summary>
    /// <param name="id">任务ID</param>
    /// <returns></returns>
    public Transform GetPage(int id)
    {
        TargetLevelConf conf = SingletonInstance<ConfigManager>.Instance.TargetLevelConfDictionary[id];
        // OpenType 1, 2 and 3 select page1, page2 and page3; any other value returns null.
        if (conf.OpenType == (int)TargetLevelType.TARGET_LEVEL_TYPE_ONE)
        {
            return page1;
        }
        else if (conf.OpenType == (int)TargetLevelType.TARGET_LEVEL_TYPE_TWO)
        {
            return page2;
        }
        else if (conf.OpenType == (int)TargetLevelType.TARGET_LEVEL_TYPE_THREE)
        {
            return page3;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 关闭箭头
    /// </summary>
    public void CloseJianTou()
    {
        // Uses the index of the entry that is currently selected, so it must run before
        // chioseIndex is changed to the new selection.
        grid.transform.Find("targetLevel" + TargetLevelController.chioseIndex).GetComponent<TargetLevelTaskScript>().CloseJianTou();
    }

    /// <summary>
    /// 更新状态block，在领取完以后更新图片
    /// </summary>
    public void UpdateTaskSprite()
    {
        grid.transform.Find("targetLevel" + TargetLevelController.chioseIndex).GetComponent<TargetLevelTaskScript>().UpdateSprite();
    }

    /// <summary>
    /// 更新按钮状态，领取是灰色不能点
    /// </summary>
    public void UpdateButtonState()
    {
        Transform outGaobj = GetPage(TargetLevelController.chioseId);
        // state is looked up by the controller for the selected id and applied to whichever page
        // is current.
        int state = TargetLevelController.Instance.GetState(TargetLevelController.chioseId);

        if (currentPage.name == "page1")
        {
            currentPage.GetComponent<TargetLevelPageOne>().SetButton(state);
        }
        else if (currentPage.name == "page2")
        {
            currentPage.GetComponent<TargetLevelPageTwo>().SetButton(state);
        }
        else if (currentPage.name == "page3")
        {
            currentPage.GetComponent<TargetLevelPageThree>().SetButton(state);
        }
    }

    /// <summary>
    /// 设置领取按钮状态
    /// </summary>
    /// <param name="state">领取状态</param>
    /// <param name="ts">领取按钮</param>
    public void SetButton(int state, Transform ts)
    {
        // State 0 greys the button, shows the claim text and drops any RedPoint. State 1 enables
        // it and adds a RedPoint if none exists. State 2 greys it, shows the claimed text and
        // drops any RedPoint. Any other value changes nothing.
        if (state == 0)
        {
            NguiUtil.SetGrey(ts.gameObject, true);
            ts.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("领取");
            RedPoint mIsNewEnter = ts.gameObject.GetComponent("RedPoint") as RedPoint;
            if (mIsNewEnter != null)
            {
                // The RedPoint's OnDestroy is called directly before the component is destroyed,
                // since Unity's Destroy only takes effect at the end of the frame.
                mIsNewEnter.OnDestroy();
                Destroy(mIsNewEnter);//新手指引需用到，直接摧毁
            }
        }
        else if (state == 1)
        {
            NguiUtil.SetGrey(ts.gameObject, false);
            ts.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("领取");
            RedPoint mIsNewEnter = ts.gameObject.GetComponent("RedPoint") as RedPoint;
            if (mIsNewEnter == null)
            {
                ts.gameObject.AddComponent<RedPoint>();
            }
        }
        else if (state == 2)
        {
            NguiUtil.SetGrey(ts.gameObject, true);
            ts.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("已领取");
            RedPoint mIsNewEnter = ts.gameObject.GetComponent("RedPoint") as RedPoint;
            if (mIsNewEnter != null)
            {
                mIsNewEnter.OnDestroy();
                Destroy(mIsNewEnter);//新手指引需用到，直接摧毁
            }
        }

    }

    private Transform page1;
    private Transform page2;
    private Transform page3;
    private UIGrid grid;
    private GameObject currentPage;
    private UIScrollBar scrollBar;
    private GuideInfo guideInfo;
}
