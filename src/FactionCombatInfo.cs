/*
 * Runs a window with three tab buttons that share two header panels and two content panels.
 * Picking a tab highlights its button, closes the current header and page only when the tab needs
 * a different page, and asks the FCDInfo singleton for data: tabs 0 and 1 become RequestInfo(0)
 * and RequestInfo(1), and tab 2 asks for totals. Nothing here reopens the panels after a choice.
 * That happens only in RefreshInfoPage, which opens and refreshes whichever header and page are
 * current. Each show starts again on the first tab.
 */
using System.Collections.Generic;
using UnityEngine;

public class FactionCombatInfo : AppModule
{
    /// <summary>
    /// The values 0, 1 and 2 also serve as positions in INDEX and as the switch keys in GetPage,
    /// GetTop and BeginRequest, so they must stay in the same order as the buttons.
    /// </summary>
    public enum Flag
    {
        Page1,
        Page2,
        Page3,
    }

    private GameObject ItemBase,Grid;

    private FactionCombatInfoTop1 TOP1;
    private FactionCombatInfoTop2 TOP2;

    private FactionCombatInfoTop CurrentTop;
    private UIButton CurrentIndex;
    private FactionCombatInfoPage CurrentPage;

    private List<UIButton> INDEX = new List<UIButton>();
    private List<FactionCombatInfoItem> ITEMS = new List<FactionCombatInfoItem>();
    private List<FactionCombatInfoTop> TOPS = new List<FactionCombatInfoTop>();
    private List<FactionCombatInfoPage> PAGES = new List<FactionCombatInfoPage>();

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform,Hide);
        // The order of these adds fixes positions 0 and 1, which GetTop and GetPage read directly.
        TOPS.Add(transform.Find("Top1").gameObject.AddComponent<FactionCombatInfoTop1>());
        TOPS.Add(transform.Find("Top2").gameObject.AddComponent<FactionCombatInfoTop2>());
        PAGES.Add(transform.Find("Page1").gameObject.AddComponent<FactionCombatInfoPage1>());
        PAGES.Add(transform.Find("Page2").gameObject.AddComponent<FactionCombatInfoPage2>());
        // Btn1 to Btn3 must be added in Flag order, because GetIndex indexes this list with the
        // tab number.
        INDEX.Add(transform.Find("Btn1").gameObject.GetComponent<UIButton>());
        INDEX.Add(transform.Find("Btn2").gameObject.GetComponent<UIButton>());
        INDEX.Add(transform.Find("Btn3").gameObject.GetComponent<UIButton>());

        EventDelegate.Add(INDEX[0].onClick, Page1OnClick);
        EventDelegate.Add(INDEX[1].onClick, Page2OnClick);
        EventDelegate.Add(INDEX[2].onClick, Page3OnClick);

        transform.Find("Page1/Title/Label1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("序号");
        transform.Find("Page1/Title/Label2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("名称");
        transform.Find("Page1/Title/Label3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("进攻战场");
        transform.Find("Page1/Title/Label4").GetComponent<UILabel>().text = LanguageXml.GetLanguage("获得积分");

        transform.Find("Page2/Index1/PageName1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("积分相关");
        transform.Find("Page2/Index2/PageName2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗相关");

        transform.Find("Btn1/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("我方");
        transform.Find("Btn2/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("敌方");
        transform.Find("Btn3/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("统计");

        // Called after the lists and labels are set up, so the module handed over is fully built.
        SingletonInstance<FCDInfo>.Instance.Init(this);

    }

    protected override void OnShow()
    {
        // Every show resets to the first tab and sends a new request, even if another tab was open
        // before.
        FirstChoosePage((int)Flag.Page1);
    }

    public void RefreshUI()
    {
    }

    void LateUpdate()
    {
    }

    public void Page1OnClick()
    {
        ChoosePage((int)Flag.Page1);
    }

    public void Page2OnClick()
    {
        ChoosePage((int)Flag.Page2);
    }

    public void Page3OnClick()
    {
        ChoosePage((int)Flag.Page3);
    }

    /// <summary>
    /// A header and page left open from an earlier show are closed first when they differ from the
    /// ones for this tab.
    /// </summary>
    private void FirstChoosePage(int PageIndex)
    {
        if (CurrentPage != null && CurrentPage != GetPage(PageIndex))
        {
            CurrentTop.Close();
            CurrentPage.Close();
        }
        CurrentTop = GetTop(PageIndex);
        CurrentPage = GetPage(PageIndex);
        CurrentIndex = GetIndex(PageIndex);
        BeginRequest(PageIndex);
    }

    private void ChoosePage(int PageIndex)
    {
        FactionCombatInfoPage _page = GetPage(PageIndex);
        FactionCombatInfoTop _top = GetTop(PageIndex);
        // GetIndex moves the highlight and stores CurrentIndex itself, so the button changes
        // before the data arrives.
        CurrentIndex = GetIndex(PageIndex);
        // Tabs 0 and 1 share one page, so moving between them closes nothing and only sends a new
        // request. Moving from tab 1 to tab 2 closes TOPS[0] and PAGES[0].
        if (CurrentPage != _page)
        {
            CurrentTop.Close();
            CurrentPage.Close();
        }
        CurrentTop = _top;
        CurrentPage = _page;
        BeginRequest(PageIndex);

    }

    private UIButton GetIndex(int PageIndex)
    {
        UIButton _button = INDEX[PageIndex];
        // On the first selection CurrentIndex is null, so there is no earlier button to reset.
        if (CurrentIndex != null && CurrentIndex != _button)
        {
            CurrentIndex.tweenTarget.GetComponent<UISprite>().depth = 0;
            CurrentIndex.normalSprite = "yqxz1";
        }
        // The chosen button is drawn above the others with depth 10 and keeps its selected sprite
        // until another tab is picked.
        _button.tweenTarget.GetComponent<UISprite>().depth = 10;
        _button.normalSprite = "yqxz2";
        CurrentIndex = _button;
        return _button;
    }

    private FactionCombatInfoPage GetPage(int PageIndex)
    {
        FactionCombatInfoPage _page = null;
        // Tabs 0 and 1 both map to PAGES[0], and only tab 2 uses PAGES[1]. Any value outside 0 to
        // 2 returns null.
        switch ((Flag)PageIndex)
        {
            case Flag.Page1:
                _page = PAGES[0];
                break;
            case Flag.Page2:
                _page = PAGES[0];
                break;
            case Flag.Page3:
                _page = PAGES[1];
                break;
        }
        return _page;
    }

    private FactionCombatInfoTop GetTop(int PageIndex)
    {
        FactionCombatInfoTop _top = null;
        // This follows the same mapping as GetPage: tabs 0 and 1 share TOPS[0], and tab 2 uses
        // TOPS[1].
        switch ((Flag)PageIndex)
        {
            case Flag.Page1:
                _top = TOPS[0];
                break;
            case Flag.Page2:
                _top = TOPS[0];
                break;
            case Flag.Page3:
                _top = TOPS[1];
                break;
        }
        return _top;
    }

    private void BeginRequest(int PageIndex)
    {
        // For example, tab 1 sends RequestInfo(1), while tab 2 sends no index and asks for totals
        // instead.
        switch ((Flag)PageIndex)
        {
            case Flag.Page1:
                SingletonInstance<FCDInfo>.Instance.RequestInfo(0);
                break;
            case Flag.Page2:
                SingletonInstance<FCDInfo>.Instance.RequestInfo(1);
                break;
            case Flag.Page3:
                SingletonInstance<FCDInfo>.Instance.RequeststTotal();
                break;
        }
    }

    public void RefreshInfoPage()
    {
        // The header is opened and refreshed before the page. Both use the Current fields set by
        // the last tab choice.
        CurrentTop.Open();
        CurrentTop.Refresh();
        CurrentPage.Open();
        CurrentPage.Refresh();
    }

}
