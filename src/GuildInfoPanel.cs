/*
 * Runs the guild window as a module with five tabs: home, member, donate, level-up and welfare.
 * Each tab is backed by a page object that OnAwake creates once and OnShow binds to its child
 * object on every show. OnShow hides all pages, resets the current tab, starts GangActiveProxy and
 * sends 40630. The active-state event picks the tab to open and sets red points, and the 40631
 * reply flags pending applications on the member tab. Tab switches go through OnSlect, which hides
 * every page before showing the chosen one.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class GuildInfoPanel : AppModule
{

	/// <summary>
	/// 0 matches no GangSubType, so after OnShow resets it the first OnSlect always goes through.
	/// </summary>
	int curIndex = 0;

    GuildInfoHomePage     homePage;
    /// <summary>
    /// The welfare tab reuses the home page class, with a cloned object and the FULI subtype.
    /// </summary>
    GuildInfoHomePage     fuliPage;
    GuildInfoMemberPage   memberPage;
    GuildInfoDonatePage   donatePage;
    GuildInfoLevelupPage  levelupPage;
    ButtonGroup           buttonGroup;
    GameObject            fuliGo;

    public GuildInfoPanel()
    {

    }

    protected override void OnAwake()
    {
        isShowOpenEffect = true;
        isHidePlayerWhenShow = true;
        CloseButton.AddCloseButton(transform, Hide);

        buttonGroup = new ButtonGroup();
        buttonGroup.AddBtnByGroup(transform.Find("btns").gameObject, 5);
        buttonGroup.OnSelect = OnSlect;
        // Titles follow the button order, so GroupList 0, 1 and 4 are the home, member and welfare
        // buttons that get red points below.
        buttonGroup.UpdateTitle(new List<string>() { LanguageXml.GetLanguage("首页"), LanguageXml.GetLanguage("成员"), LanguageXml.GetLanguage("捐献"), LanguageXml.GetLanguage("升级"), LanguageXml.GetLanguage("福利") }, false);

        homePage         = new GuildInfoHomePage();
        fuliPage         = new GuildInfoHomePage();
        memberPage       = new GuildInfoMemberPage();
        donatePage       = new GuildInfoDonatePage();
        levelupPage      = new GuildInfoLevelupPage();
    }

	protected override void OnShow()
	{
        Transform homeTran = transform.Find("home");
        // A copy of "home" is made on the first show to hold the welfare page.
        if (fuliGo == null)
        {
            fuliGo = (GameObject)Object.Instantiate(homeTran.gameObject);
            fuliGo.transform.parent = transform;
            fuliGo.transform.localPosition = homeTran.localPosition;
        }

        homePage.Setup(homeTran, GangSubType.HOME);
        fuliPage.Setup(fuliGo.transform, GangSubType.FULI);
        memberPage.Setup(transform.Find("member"));
        donatePage.Setup(transform.Find("donate"));
        levelupPage.Setup(transform.Find("levelup"));

		// Every page starts hidden; the tab is chosen later in OnUpdateActiveState.
		HidePage();
		curIndex = 0;

        SingletonInstance<GangActiveProxy>.Instance.AddEventListener(GangActiveProxy.UPDATE_ACTIVE_STATE, OnUpdateActiveState);
        SingletonInstance<GangActiveProxy>.Instance.Setup();

        SocketManager.AddCmdListener(40631, OnCmd_40631);
        SocketManager.Send(40630);
	}

    protected override void OnHide()
    {
        SocketManager.RemoveCmdListener(40631, OnCmd_40631);

        SingletonInstance<GangActiveProxy>.Instance.RemoveEventListener(GangActiveProxy.UPDATE_ACTIVE_STATE, OnUpdateActiveState);
        SingletonInstance<GangActiveProxy>.Instance.Dispose();

        HidePage();
        base.OnHide();
    }

    private void HidePage()
    {
        homePage.OnHide();
        fuliPage.OnHide();
        memberPage.OnHide();
        donatePage.OnHide();
        levelupPage.OnHide();
    }

    private void OnUpdateActiveState(BaseEvent be)
	{
        // A non-null data selects the tab; otherwise the home tab opens.
        int tag = data != null ? (int)data : GangSubType.HOME;
        buttonGroup.SelectButton(tag, false);
        OnSlect(tag);

        // 提醒每日福利
        bool isActiveHave = false;
        // Any state entry equal to 1 lights the home button, except entry 0, which counts only
        // while the GANG_TURN_TABALE app type is open.
        int count = SingletonInstance<GangActiveProxy>.Instance.StateList.Count;
        for (int i = 0; i < count; i++)
        {
            if (i == 0)
            {
                if (SingletonInstance<GangActiveProxy>.Instance.StateList[i] == 1 && AppOpenManager.Contains((int)AppType.GANG_TURN_TABALE))
                {
                    isActiveHave = true;
                    break;
                }
            }
            else
            {
                if (SingletonInstance<GangActiveProxy>.Instance.StateList[i] == 1)
                {
                    isActiveHave = true;
                    break;
                }
            }
        }

        GameObject homeBtn = buttonGroup.GroupList[0].gameObject;
        if (isActiveHave)
        {
            if (homeBtn.GetComponent<RedPoint>() == null)
                homeBtn.AddComponent<RedPoint>();
        }
        else if (homeBtn.GetComponent<RedPoint>() != null)
        {
            GameObject.Destroy(homeBtn.GetComponent<RedPoint>());
        }

        GameObject fuliBtn = buttonGroup.GroupList[4].gameObject;
        // The welfare button checks entries 0 and FULI (5), so StateList needs at least six
        // entries here.
        if (CheckIsAddRedPoint(0) || CheckIsAddRedPoint(GangSubType.FULI))
        {
            if (fuliBtn.GetComponent<RedPoint>() == null)
                fuliBtn.AddComponent<RedPoint>();
        }
        else if (fuliBtn.GetComponent<RedPoint>() != null)
        {
            GameObject.Destroy(fuliBtn.GetComponent<RedPoint>());
        }
    }

    private bool CheckIsAddRedPoint(int type)
    {
        // A null list yields false.
        if (SingletonInstance<GangActiveProxy>.Instance.StateList != null && SingletonInstance<GangActiveProxy>.Instance.StateList[type] == 1)
        {
            return true;
        }

        return false;
    }

	private void OnCmd_40631(BaseEvent e)
	{
        SocketEvent socketEvent = e as SocketEvent;
        Cmd_40631 info = new Cmd_40631(socketEvent.Data);
		bool hasApply = info.ApplyList.Count > 0;

        // Any pending application sets the member page flag and a red point on button 1, the
        // member tab.
        memberPage.IsHavaApply = hasApply;
        GameObject go = buttonGroup.GroupList[1].gameObject;
        if (hasApply)
        {
			if (go.GetComponent<RedPoint>() == null)
				go.AddComponent<RedPoint>();
		}
		else
		{
			GameObject.Destroy(go.GetComponent<RedPoint>());
		}
	}   
	
	private void OnSlect(int index)
	{
        // Reselecting the current tab does nothing.
        if (curIndex == index)
        {
            return;
        }

        // A GuildID of 0, as set by the member page's 40619 handler, closes the window instead of
        // switching.
        if (Global.ActorInfo.GuildID == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你已经被踢出门派，无权限操作！"), 1.5f);
            Hide();
            return;
        }

        curIndex = index;

        // All pages are hidden first, which also removes the member page's listeners, then the
        // chosen page is shown.
        HidePage();
        if (curIndex == GangSubType.HOME)
        {
            homePage.OnShow();
        }
        else if (curIndex == GangSubType.MEMBER)
        {
            memberPage.OnShow();
        }
        else if (curIndex == GangSubType.DONATE)
        {
            donatePage.OnShow();
        }
        else if (curIndex == GangSubType.LEVEL_UP)
        {
            levelupPage.OnShow();
        }
        else if (curIndex == GangSubType.FULI)
        {
            fuliPage.OnShow();
        }
    }
}

class GangSubType
{
    /// <summary>
    /// 门派首页
    /// </summary>
    public const int HOME     = 1;

    /// <summary>
    /// 成员页面
    /// </summary>
    public const int MEMBER   = 2;

    /// <summary>
    /// 捐献
    /// </summary>
    public const int DONATE   = 3;

    /// <summary>
    /// 升级
    /// </summary>
    public const int LEVEL_UP = 4;

    /// <summary>
    /// 福利页签
    /// </summary>
    public const int FULI = 5;
}
