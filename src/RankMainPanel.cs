/*
 * Drives a leaderboard panel with two parts: a collapsible left menu of five groups (F1 to F5)
 * whose child buttons each name a rank type, and a right-hand list filled from a server reply.
 * When the panel is shown, it reads the module's data as a TypeB value and selects the matching
 * button. LeftBts moves the selection marker, expands that button's group and calls
 * RequestRankInfo, which sets the column headers and asks RankManager for the list by numeric id.
 * The reply arrives as a RankEvent_RankModel event: OnGetRankInfo stores it in _model, and
 * UpdateView binds up to 100 pooled rows plus a separate row for the player's own rank. Clicking
 * any row stores its charid and opens a tips menu whose buttons act on that charid.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

/// <summary>
/// OnAwake wires the hierarchy and handlers, while OnShow and OnHide add and remove the reply
/// listeners as a pair. Every rank list shown goes through the path LeftBts, RequestRankInfo,
/// OnGetRankInfo, UpdateView.
/// </summary>
public class RankMainPanel:AppModule
{
    //人物榜
    public enum TypeA
    {
        genrenxinxi = 0,
        gonghui = 1,
        zhenyin = 2,
        jianghu = 3,
    }
    /// <summary>
    /// Each name matches a left-menu GameObject name, which LeftBts passes as a string to
    /// RequestRankInfo. Each value equals the numeric id RequestRankInfo sends to RankManager; for
    /// example, flower_rank is 15 and sends RequestRankInfo(15). Values 13 and 14 are not defined.
    /// startLeftPage casts the module data to this enum.
    /// </summary>
    public enum TypeB
    {
        genrenxinxi_level = 1,
        genrenxinxi_zhandouli = 2,
        genrenxinxi_heroCount = 3,
        genrenxinxi_heroPower = 4,
        gonghui_gonghui = 5,
        zhenyin_wlm = 6,
        zhenyin_erg = 7,
        jianghu_paiweisai = 8,
        jianghu_ylsz = 9,
        jianghu_kaoshi = 10,
        jianghu_fuben = 11,
        genrenxinxi_rolePower = 12,
        flower_rank = 15,
        jianghu_pipei = 16,
        gonghui_sl = 17,
        jianghu_world_boss = 18,
        gonghui_zhan = 19,
    }
    /// <summary>
    /// Number of the group whose children are expanded: 1 to 5 for F1 to F5, or -1 when none is
    /// recorded as open. Left4 compares it to decide between collapsing and opening.
    /// </summary>
    private int indexPage = -1;
    /// <summary>
    /// Size of the row pool built in UpdateView and the cap on rows shown. The placeholder rank 101
    /// used for the player's own row is one past it.
    /// </summary>
    private const int MAX_COUNT = 100;

    private Transform grid;
    private UITable table;
    /// <summary>
    /// Selection frame and its background. LeftBts reparents them under the clicked button and its
    /// group header on every click.
    /// </summary>
    private Transform seleted;
    private Transform seletedBg;

    private UILabel _titleLabel;//等级 or 战力

    private UILabel _titleLabel1;//经验 or 等级
    private UILabel _titleLabel2;//角色名称
    private UILabel _myRankLabel;
    private UILabel _flagLabel;
    private UIScrollBar _uiScrollBar;
    /// <summary>
    /// Holds only the player's own rank row. UpdateView destroys its children and attaches a
    /// freshly built row on every redraw.
    /// </summary>
    private GameObject _myRankObj;
	/// <summary>
	/// Row context menu and the mask behind it. The code shows and hides them together in
	/// ClickRankItem, onHideTips and the four button handlers.
	/// </summary>
	private GameObject selectTips;
    private GameObject tipsMask;
    /// <summary>
    /// charid of the last clicked row, set by ClickRankItem and read by the four tips buttons. Each
    /// button resets it to 0 after acting; a mask click leaves it as it was.
    /// </summary>
    private ulong currentCharid=0;

    /// <summary>
    /// Title label of the currently highlighted menu button, kept so the next LeftBts call can
    /// restore its colour. It is null until the first selection.
    /// </summary>
    private UILabel _curTitleLabel;

    /// <summary>
    /// Name of the selected menu button, which doubles as the rank type key. UpdateView compares it
    /// to choose per-type extras such as gang flags, using whatever value is current when the reply
    /// arrives.
    /// </summary>
    private string curRankType;

    /// <summary>
    /// Created on the first UpdateView and reused afterwards; entries are cleared and hidden rather
    /// than destroyed.
    /// </summary>
    private List<RankItemGrid> itemGridList;//加载的预设实例

    /// <summary>
    /// Last rank reply received. It stays null until the first RankEvent_RankModel event, and
    /// UpdateView dereferences it, so UpdateView only runs from OnGetRankInfo.
    /// </summary>
    private ProtoMsg.stRetRankList_SC _model;
    /// <summary>
    /// Runs once per panel instance. It looks up every node by fixed hierarchy path, wires click
    /// handlers and writes localized static texts. A renamed node makes Find return null, and the
    /// chained gameObject access then throws here.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
        // UpdateView raises the alarm again and ends with HideAlarm once the list is drawn.
        LoadingAlert.ShowAlarm ("", false, 0, true);
        this.isTryGC = true;
        this.isShowOpenEffect = true;

        CloseButton.AddCloseButton(base.transform, Hide, null);
        // grid is the parent of the pooled list rows, while table lays out the five menu groups
        // and is repositioned whenever a group's scale changes.
        grid = transform.Find("Layer5/scroll/grid");
        table = transform.Find("Layer5/leftbtn/scrollview/grid").gameObject.GetComponent<UITable>();

        _titleLabel = transform.Find("Layer5/UILabel_35").gameObject.GetComponent<UILabel>();
        _titleLabel1 = transform.Find("Layer5/titleLabel").gameObject.GetComponent<UILabel>();
        _titleLabel2 = transform.Find("Layer5/titleLabel1").gameObject.GetComponent<UILabel>();
        _myRankLabel = transform.Find("Layer5/UILabel_37").gameObject.GetComponent<UILabel>();
        _flagLabel = transform.Find("Layer5/flagLabel").gameObject.GetComponent <UILabel>();
        _uiScrollBar = transform.Find("Layer5/Scroll Bar").gameObject.GetComponent<UIScrollBar>();
        tipsMask = transform.Find ("TipsMask").gameObject;
        selectTips = transform.Find("Tips").gameObject;
        UIEventListener.Get (tipsMask).onClick = onHideTips;
        // Each tips button first hides the tips and mask, then uses currentCharid.
        UIEventListener.Get(transform.Find("Tips/Btn1").gameObject).onClick = onShowActorPanel;
        UIEventListener.Get(transform.Find("Tips/Btn2").gameObject).onClick = onAddFriendPanel; 
        UIEventListener.Get(transform.Find("Tips/Btn3").gameObject).onClick =onAddBlackPanel;
        UIEventListener.Get(transform.Find("Tips/Btn4").gameObject).onClick = onShowSocialPanel;
        transform.Find("Tips/Btn1/Label").gameObject.GetComponent<UILabel >().text =LanguageXml.GetLanguage ("玩家讯息");
        transform.Find("Tips/Btn2/Label").gameObject.GetComponent<UILabel >().text =LanguageXml.GetLanguage ("加好友");
        transform.Find("Tips/Btn3/Label").gameObject.GetComponent<UILabel >().text =LanguageXml.GetLanguage ("黑名单");
        transform.Find("Tips/Btn4/Label").gameObject.GetComponent<UILabel >().text =LanguageXml.GetLanguage ("咨询界面");
        seleted = transform.Find("Layer5/leftbtn/scrollview/selected");
        seletedBg = transform.Find("Layer5/leftbtn/scrollview/selectedBg");

        _myRankObj = transform.Find("Layer5/myRankObj").gameObject;

        // Every child button shares LeftBts, which reads the clicked object's name as the rank
        // type. These GameObject names must therefore stay identical to the case strings in
        // RequestRankInfo and to the paths in startLeftPage.
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_zhandouli").gameObject).onClick = this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_level").gameObject).onClick =this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_heroCount").gameObject).onClick =this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_heroPower").gameObject).onClick =this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_rolePower").gameObject).onClick = this.LeftBts;
        
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F2/Child/gonghui_zhan").gameObject).onClick = this.LeftBts;
        // Forces this button to unit scale on load. Elsewhere only the Child containers are
        // scaled, never the buttons themselves.
        Transform cs = transform.Find("Layer5/leftbtn/scrollview/grid/F2/Child/gonghui_zhan");
        cs.transform.localScale = Vector3.one;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F2/Child/gonghui_gonghui").gameObject).onClick =this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F2/Child/gonghui_sl").gameObject).onClick = this.LeftBts;

        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F3/Child/zhenyin_wlm").gameObject).onClick =this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F3/Child/zhenyin_erg").gameObject).onClick = this.LeftBts;

        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_paiweisai").gameObject).onClick =this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_ylsz").gameObject).onClick =this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_kaoshi").gameObject).onClick =this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_fuben").gameObject).onClick =this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_pipei").gameObject).onClick = this.LeftBts;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_world_boss").gameObject).onClick = this.LeftBts;

        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F5/Child/flower_rank").gameObject).onClick = this.LeftBts;

        // Group headers go to Left4, which toggles a group open or closed.
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F1").gameObject).onClick = this.Left4;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F2").gameObject).onClick = this.Left4;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F3").gameObject).onClick = this.Left4;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F4").gameObject).onClick = this.Left4;
        UIEventListener.Get(transform.Find("Layer5/leftbtn/scrollview/grid/F5").gameObject).onClick = this.Left4;

        //vip判断
		if(!Global.isOpenVip)
        {
            // Without VIP, the first two jianghu entries are hidden and the remaining four are
            // restacked at 65-unit steps (y = -5, -70, -135, -200), which puts jianghu_pipei last.
            transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_paiweisai").gameObject.SetActive(false);
            transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_ylsz").gameObject.SetActive(false);
            transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_kaoshi").localPosition = new Vector3(0,-5,0);
            transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_fuben").localPosition = new Vector3(0, -70, 0);
            transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_world_boss").localPosition = new Vector3(0, -135, 0);
            transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_pipei").localPosition = new Vector3(0, -200, 0);

        }
        


        //设置文字
        transform.Find("Layer5/UILabel_16").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("排行榜");
        transform.Find("Layer5/UILabel_33").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("名次"); ;
        transform.Find("Layer5/titleLabel1").gameObject.GetComponent<UILabel>().text =LanguageXml.GetLanguage ("名称");
        transform.Find("Layer5/titleLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力"); ;
        transform.Find("Layer5/flagLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("标识"); ;
        transform.Find("Layer5/UILabel_35").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力");

        transform.Find("Layer5/leftbtn/scrollview/grid/F1/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("个人"); ;
        transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_zhandouli/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力");
        transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_level/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("等级");
        transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_heroCount/title").gameObject.GetComponent<UILabel>().text =LanguageXml.GetLanguage("侠客数"); ;
        transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_heroPower/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("巅峰侠客"); ;
        transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_rolePower/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("巅峰主角"); ;

        transform.Find("Layer5/leftbtn/scrollview/grid/F2/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派");
        transform.Find("Layer5/leftbtn/scrollview/grid/F2/Child/gonghui_gonghui/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战力");
        transform.Find("Layer5/leftbtn/scrollview/grid/F2/Child/gonghui_sl/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派试炼"); ;
        transform.Find("Layer5/leftbtn/scrollview/grid/F2/Child/gonghui_zhan/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战"); ;

        transform.Find("Layer5/leftbtn/scrollview/grid/F3/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营"); ;
        transform.Find("Layer5/leftbtn/scrollview/grid/F3/Child/zhenyin_wlm/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("武林盟"); ;
        transform.Find("Layer5/leftbtn/scrollview/grid/F3/Child/zhenyin_erg/title").gameObject.GetComponent<UILabel>().text =LanguageXml.GetLanguage ("恶人谷"); ;

        transform.Find("Layer5/leftbtn/scrollview/grid/F4/title").gameObject.GetComponent<UILabel>().text =LanguageXml.GetLanguage ("江湖");
        transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_paiweisai/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("紫禁之巅");
        transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_ylsz/title").gameObject.GetComponent<UILabel>().text =LanguageXml.GetLanguage ("侠客山庄"); ;
        transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_kaoshi/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("五绝密藏");
        transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_fuben/title").gameObject.GetComponent<UILabel>().text =LanguageXml.GetLanguage ("侠客奇遇");
        transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_world_boss/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("外敌来袭");
        transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_pipei/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("匹配赛"); ;

        transform.Find("Layer5/leftbtn/scrollview/grid/F5/title").gameObject.GetComponent<UILabel>().text =LanguageXml.GetLanguage ("魅力");
        transform.Find("Layer5/leftbtn/scrollview/grid/F5/Child/flower_rank/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("鲜花榜"); ;
        // Tips start hidden; ClickRankItem repeats the same BringToTop call each time the menu
        // opens.
        selectTips.gameObject.SetActive(false);
        tipsMask.gameObject.SetActive(false);
        NguiUtil.BringToTop(gameObject, selectTips);
    }
    /// <summary>
    /// Mask click closes the menu without clearing currentCharid, so the old id stays until another
    /// row is clicked.
    /// </summary>
    void onHideTips(GameObject go)
    {
        selectTips.gameObject.SetActive(false);
        tipsMask.gameObject.SetActive(false);
    }
    void onShowSocialPanel(GameObject go)
    {
        selectTips.gameObject.SetActive(false);
        tipsMask.gameObject.SetActive(false);
        // currentCharid is passed into the event here, so the reset below must stay after the
        // dispatch.
        SocialInfoManager.DispatchEvent(new SocialInfoEvent(SocialInfoEvent.OPEN_SOCIAL_PANEL, currentCharid, false));
        currentCharid = 0;
    }
    void onAddBlackPanel(GameObject go)
    {
        selectTips.gameObject.SetActive(false);
        tipsMask.gameObject.SetActive(false);
        SingletonInstance<RelationManager>.Instance.ReqAddBlackList(currentCharid);
        currentCharid = 0;
    }
    void onAddFriendPanel(GameObject go)
    {
        selectTips.gameObject.SetActive(false);
        tipsMask.gameObject.SetActive(false);
		// Message 40004 carries the stored charid and 0, and the reset follows so the id is read
		// before it is cleared.
		SocketManager.Send (40004, new object[]{currentCharid,0});
		currentCharid = 0;
    }
    void onShowActorPanel(GameObject go)
    {
        selectTips.gameObject.SetActive(false);
        tipsMask.gameObject.SetActive (false);
        // The player info module is opened with a PlayerData built from the stored charid and 0,
        // after which the id is cleared.
        var data = new PlayerData(currentCharid, 0);
		ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, data, false, false, true);
		currentCharid = 0;
    }
    /// <summary>
    /// Set as the click callback on every list row in UpdateView, including the player's own row.
    /// It records that row's charid and opens the tips menu over it.
    /// </summary>
    private void ClickRankItem(RankItemGrid rankItemGrid)
    {
        currentCharid = rankItemGrid.info.charid;
        selectTips.gameObject.SetActive(true);
        tipsMask.gameObject.SetActive(true);
        // Copies world position rather than local, so the menu lands on the clicked row wherever
        // the list has scrolled.
        selectTips.transform.position = rankItemGrid.transform.position;
        NguiUtil.BringToTop(gameObject, selectTips);

    }

    /// <summary>
    /// Menu button click. Buttons sit at F#/Child/&lt;name&gt;, so obj.transform.parent is the
    /// group's Child container and the grandparent is the F# header.
    /// </summary>
    private void LeftBts(GameObject obj)
    {
        //设置选择框位置
        seleted.parent = obj.transform;
        // Setting parent keeps the world transform, so local scale and position are reset to place
        // the frame exactly on the button.
        seleted.localScale = Vector3.one;
        seleted.localPosition = Vector3.zero;
        //设置选择框底图位置
        seletedBg.parent = obj.transform.parent.transform.parent.transform;
        seletedBg.localScale = Vector3.one;
        // The background attaches to the group header with a 5-unit x offset.
        seletedBg.localPosition = new Vector3(5, 0, 0);
        // Collapse all five groups by scaling their Child containers to zero, then reopen only the
        // clicked button's own group.
        transform.Find("Layer5/leftbtn/scrollview/grid/F1").Find("Child").localScale = Vector3.zero;
        transform.Find("Layer5/leftbtn/scrollview/grid/F2").Find("Child").localScale = Vector3.zero;
        transform.Find("Layer5/leftbtn/scrollview/grid/F3").Find("Child").localScale = Vector3.zero;
        transform.Find("Layer5/leftbtn/scrollview/grid/F4").Find("Child").localScale = Vector3.zero;
        transform.Find("Layer5/leftbtn/scrollview/grid/F5").Find("Child").localScale = Vector3.zero;

        obj.transform.parent.localScale = Vector3.one;

        // Restore the previously highlighted title's colour before highlighting the new one; it is
        // skipped on the very first selection, when nothing is stored.
        if (_curTitleLabel)
        {
            _curTitleLabel.color = new Color(0, 210, 255);
        }

        UILabel title = obj.transform.Find("title").gameObject.GetComponent<UILabel>();;

        _curTitleLabel = title;
        title.color = new Color(255, 255, 255);
        // Restack the table after the scale changes, then request data using the button name as
        // the rank type.
        this.table.Reposition();
        this.RequestRankInfo(obj.name);
    }

    /// <summary>
    /// 请求排行榜信息
    /// </summary>
    /// <param name="type"></param>
    private void RequestRankInfo(string type)
    {
        // Stored before the request goes out; UpdateView reads it later when the reply is drawn.
        curRankType = type;

        //清空右侧底部底层
        _flagLabel.text = string.Empty;

        // Each case sets the three column headers (and, for some types, the flag header), then
        // requests the list by the matching TypeB value; for example, "zhenyin_erg" sends 7. A
        // name with no case sends no request and leaves the previous headers in place, with only
        // the flag header cleared.
        switch (type)
        {
            case "genrenxinxi_level":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel.text = LanguageXml.GetLanguage("等级");
                _titleLabel1.text = LanguageXml.GetLanguage("经验量");

                SingletonInstance<RankManager>.Instance.RequestRankInfo(1);
                break;
            case "genrenxinxi_zhandouli":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel.text = LanguageXml.GetLanguage("战力");
                _titleLabel1.text = LanguageXml.GetLanguage("等级");

                SingletonInstance<RankManager>.Instance.RequestRankInfo(2);
                break;
            case "genrenxinxi_heroCount":
                _titleLabel2.text = LanguageXml.GetLanguage("拥有者");
                _titleLabel.text = LanguageXml.GetLanguage("侠客数量");
                _titleLabel1.text = LanguageXml.GetLanguage("总战力");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(3);
                break;
            case "genrenxinxi_heroPower":
                _titleLabel2.text = LanguageXml.GetLanguage("拥有者");
                _titleLabel.text = LanguageXml.GetLanguage("侠客战力");
                _titleLabel1.text = LanguageXml.GetLanguage("侠客名称");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(4);
                break;
            case "gonghui_gonghui":
                _titleLabel2.text = LanguageXml.GetLanguage("门派名称");
                _titleLabel.text = LanguageXml.GetLanguage("总战力");
                _titleLabel1.text = LanguageXml.GetLanguage("等级");
                // Only gonghui_gonghui, flower_rank, gonghui_sl and gonghui_zhan write a fourth
                // header into _flagLabel; every other type leaves it empty after the clear above.
                _flagLabel.text = LanguageXml.GetLanguage("标识");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(5);
                break;
            case "zhenyin_wlm":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel.text = LanguageXml.GetLanguage("总战力");
                _titleLabel1.text = LanguageXml.GetLanguage("门派名称");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(6);
                break;
            case "zhenyin_erg":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel.text = LanguageXml.GetLanguage("总战力");
                _titleLabel1.text = LanguageXml.GetLanguage("门派名称");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(7);
                break;
            case "jianghu_paiweisai":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel.text = LanguageXml.GetLanguage("等级");
                _titleLabel1.text = LanguageXml.GetLanguage("战斗力");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(8);
                break;
            case "jianghu_ylsz":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel.text = LanguageXml.GetLanguage("破城数");
                _titleLabel1.text = LanguageXml.GetLanguage("战斗力");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(9);
                break;
            case "jianghu_kaoshi":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel.text = LanguageXml.GetLanguage("破关数");
                _titleLabel1.text = LanguageXml.GetLanguage("战斗力");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(10);
                break;
            case "jianghu_fuben":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel.text = LanguageXml.GetLanguage("副本通关数");
                _titleLabel1.text = LanguageXml.GetLanguage("副本星数");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(11);
                break;
            case "genrenxinxi_rolePower":
                _titleLabel2.text = LanguageXml.GetLanguage("侠客名称");
                _titleLabel.text = LanguageXml.GetLanguage("侠客战力");
                _titleLabel1.text = LanguageXml.GetLanguage("阵营");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(12);
                break;
            case "flower_rank":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel.text = LanguageXml.GetLanguage("收到鲜花数");
                _titleLabel1.text = LanguageXml.GetLanguage("头号粉丝");
                _flagLabel.text = LanguageXml.GetLanguage("  门派名称");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(15);
                break;
            case "jianghu_pipei":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel.text = LanguageXml.GetLanguage("积分");
                _titleLabel1.text = LanguageXml.GetLanguage("段位");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(16);

                break;
            case "jianghu_world_boss":
                _titleLabel2.text = LanguageXml.GetLanguage("角色名称");
                _titleLabel1.text = LanguageXml.GetLanguage("等级");
                _titleLabel.text = LanguageXml.GetLanguage("造成伤害");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(18);
                break;
            case "gonghui_sl":
                _titleLabel2.text = LanguageXml.GetLanguage("门派名称");
                _titleLabel.text = LanguageXml.GetLanguage("礼包奖励");
                _titleLabel1.text = LanguageXml.GetLanguage("门派等级");
                _flagLabel.text = LanguageXml.GetLanguage(" 活动总积分");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(17);
                break;
            case "gonghui_zhan":
                _titleLabel2.text = LanguageXml.GetLanguage("门派名字");
                _titleLabel.text = LanguageXml.GetLanguage("总积分");
                _flagLabel.text = LanguageXml.GetLanguage("标识");
                _titleLabel1.text = LanguageXml.GetLanguage("等级");
                SingletonInstance<RankManager>.Instance.RequestRankInfo(19);
                break;
        }
    }

    /// <summary>
    /// Reads the module's data as a TypeB value, selects that button through LeftBts (which also
    /// sends the request), and records the owning group in indexPage. A value with no case here,
    /// such as gonghui_zhan, selects nothing and leaves indexPage unchanged.
    /// </summary>
    private void startLeftPage()
    {
        // data is unboxed to int before the enum cast, so it must hold an int or a TypeB value for
        // the cast to succeed.
        switch ((RankMainPanel.TypeB)(int)this.data)
        {
            case RankMainPanel.TypeB.genrenxinxi_zhandouli:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_zhandouli").gameObject);
                indexPage = 1;
                break;
            case RankMainPanel.TypeB.genrenxinxi_level:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_level").gameObject);
                indexPage = 1;
                break;
            case RankMainPanel.TypeB.genrenxinxi_heroCount:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_heroCount").gameObject);
                indexPage = 1;
                break;
            case RankMainPanel.TypeB.genrenxinxi_heroPower:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_heroPower").gameObject);
                indexPage = 1;
                break;
            case RankMainPanel.TypeB.gonghui_gonghui:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F2/Child/gonghui_gonghui").gameObject);
                indexPage = 2;
                break;
            case RankMainPanel.TypeB.gonghui_sl:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F2/Child/gonghui_sl").gameObject);
                indexPage = 2;
                break;
            case RankMainPanel.TypeB.zhenyin_wlm:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F3/Child/zhenyin_wlm").gameObject);
                indexPage = 3;
                break;
            case RankMainPanel.TypeB.zhenyin_erg:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F3/Child/zhenyin_erg").gameObject);
                indexPage = 3;
                break;
            case RankMainPanel.TypeB.jianghu_paiweisai:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_paiweisai").gameObject);
                indexPage = 4;
                break;
            case RankMainPanel.TypeB.jianghu_ylsz:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_ylsz").gameObject);
                indexPage = 4;
                break;
            case RankMainPanel.TypeB.jianghu_kaoshi:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_kaoshi").gameObject);
                indexPage = 4;
                break;
            case RankMainPanel.TypeB.jianghu_fuben:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_fuben").gameObject);
                indexPage = 4;
                break;
            case RankMainPanel.TypeB.genrenxinxi_rolePower:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F1/Child/genrenxinxi_rolePower").gameObject);
                indexPage = 1;
                break;
            case RankMainPanel.TypeB.flower_rank:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F5/Child/flower_rank").gameObject);
                indexPage = 5;
                break;
            case RankMainPanel.TypeB.jianghu_pipei:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_pipei").gameObject);
                indexPage = 4;
                break;
            case RankMainPanel.TypeB.jianghu_world_boss:
                LeftBts(transform.Find("Layer5/leftbtn/scrollview/grid/F4/Child/jianghu_world_boss").gameObject);
                indexPage = 4;
                break;
        }
    }

    /// <summary>
    /// 左侧选项点击
    /// </summary>
    /// <param name="obj"></param>
    private void Left4(GameObject obj)
    {
        // Header click closes the tips menu before the group changes.
        selectTips.gameObject.SetActive(false);
        // Each header sets data to its group's default entry, then toggles. If indexPage already
        // names that group, all groups collapse and indexPage becomes -1; otherwise startLeftPage
        // opens the default entry, which expands the group, requests its list and sets indexPage.
        // Example: F3 with indexPage 1 opens zhenyin_wlm and sets indexPage to 3, and a second F3
        // click collapses everything.
        switch (obj.name)
        {
            case "F1":
                data = TypeB.genrenxinxi_zhandouli;
                if (indexPage == 1)
                {
                    setOpenLog(0);
                    indexPage = -1;
                }
                else
                {
                    startLeftPage();
                    // setOpenLog handles only 0, so this call with a group number changes nothing.
                    setOpenLog(1);
                }
                break;
            case "F2":
                data = TypeB.gonghui_gonghui;
                if (indexPage == 2)
                {
                    setOpenLog(0);
                    indexPage = -1;
                }
                else
                {
                    startLeftPage();
                    setOpenLog(2);
                }
                break;
            case "F3":
                data = TypeB.zhenyin_wlm;
                if (indexPage == 3)
                {
                    setOpenLog(0);
                    indexPage = -1;
                }
                else
                {
                    startLeftPage();
                    setOpenLog(3);
                }
                break;
            case "F4":
                data = TypeB.jianghu_paiweisai;
                if (indexPage == 4)
                {
                    setOpenLog(0);
                    indexPage = -1;
                }
                else
                {
                    startLeftPage();
                    setOpenLog(4);
                }
                break;
            case "F5":
                data = TypeB.flower_rank;
                if (indexPage == 5)
                {
                    setOpenLog(0);
                    indexPage = -1;
                }
                else
                {
                    startLeftPage();
                    setOpenLog(5);
                }
                break;

        }
    }

    /// <summary>
    /// Only index 0 is handled: it collapses every group and restacks the table. Any other index
    /// falls through the switch untouched.
    /// </summary>
    private void setOpenLog(int index)
    {
        switch (index)
        {
            case 0:
                transform.Find("Layer5/leftbtn/scrollview/grid/F1").Find("Child").localScale = Vector3.zero;
                transform.Find("Layer5/leftbtn/scrollview/grid/F2").Find("Child").localScale = Vector3.zero;
                transform.Find("Layer5/leftbtn/scrollview/grid/F3").Find("Child").localScale = Vector3.zero;
                transform.Find("Layer5/leftbtn/scrollview/grid/F4").Find("Child").localScale = Vector3.zero;
                transform.Find("Layer5/leftbtn/scrollview/grid/F5").Find("Child").localScale = Vector3.zero;
                table.Reposition();
                break;
           
        }
    }

    /// <summary>
    /// Redraws the list from _model. Rows come from a pool of MAX_COUNT entries, and the player's
    /// own row is rebuilt in _myRankObj on every call.
    /// </summary>
    private void UpdateView()
    {
        LoadingAlert.ShowAlarm("", true, 0,true);

        // The first call builds the pool under grid with every row inactive. Later calls clear and
        // hide every pooled row, so leftovers from a longer previous list do not stay visible.
        if (itemGridList == null)
        {
            //生成显示实例
            itemGridList = new List<RankItemGrid>();
            for (int i = 0; i < MAX_COUNT; i++)
            {
                RankItemGrid rankItemGrid = RankItemGrid.GetRankItemGrid();
                GameObject o = rankItemGrid.gameObject;
                o.transform.parent = grid.transform;
                o.transform.localPosition = Vector3.zero;
                o.transform.localScale = new Vector3(1, 1, 1);
                rankItemGrid.gameObject.SetActive(false);
                itemGridList.Add(rankItemGrid);
            }
        }
        else
        {
            //重置
            foreach (RankItemGrid i in itemGridList)
            {
                i.Clear();
                i.gameObject.SetActive(false);
            }
        }

        //默认玩家数据
        ProtoMsg.stUserRankInfo myInfo = new ProtoMsg.stUserRankInfo();
        // Default for the player's row is rank 101 with an empty name. It is replaced only if a
        // listed row's rank equals my_rank.
        myInfo.rank = 101;
        myInfo.name = string.Empty;

        //开始加载列表
        if (_model.urinfos != null)
        {
            // Entries past index 99 are skipped, so a reply with 150 entries shows indices 0 to 99
            // only. A null list leaves every row hidden.
            for (int i = 0; i < _model.urinfos.Count; i++)
            {
                if (i < MAX_COUNT)
                {
                    ProtoMsg.stUserRankInfo u = _model.urinfos[i];
                    RankItemGrid rankItemGrid = itemGridList[i];
                    rankItemGrid.info = u;
                    rankItemGrid.clickRankItem = ClickRankItem;
                    rankItemGrid.gameObject.SetActive(true);
                    // rank, value and vip are cast to int before display, and the final true marks
                    // a list row, unlike the player's row, which passes false.
                    rankItemGrid.UpdateView((int)u.rank , u.name, (int)u.value, u.data, string.Empty, curRankType, true, (int)u.vip);
                    // Per-type extras: gang flag for gonghui_gonghui and gonghui_zhan, flower rank
                    // from data and data_1 for flower_rank, and guild rank from data, data_1 and
                    // value for gonghui_sl.
                    if (curRankType == "gonghui_gonghui")rankItemGrid.ShowGangFlag(u.logo);
                    //鲜花排行榜和头号粉丝 加Flag
                    if (curRankType == "flower_rank")rankItemGrid.ShowFlowerRank(u.data.ToString(), u.data_1);
                    if (curRankType == "gonghui_sl") rankItemGrid.ShowGonghuiRank(u.data.ToString(),u.data_1,u.value.ToString());
                    if (curRankType == "gonghui_zhan") rankItemGrid.ShowGangFlag(u.logo);
                    // Match is by rank value, not list position; if several entries share my_rank,
                    // the last one wins.
                    if (_model.my_rank == u.rank) myInfo = u;
                }
            }
        }

        // Relayout after toggling rows, then reset the scroll bar value to 0 so every new list
        // starts from the same scroll position.
        grid.GetComponent<UIGrid>().Reposition();
        _uiScrollBar.value = 0;

        //自身排名
        while (_myRankObj.transform.childCount > 0)
            GameObject.DestroyImmediate(_myRankObj.transform.GetChild(0).gameObject);

        // The loop above uses DestroyImmediate so childCount drops at once and the loop ends; a
        // deferred Destroy would leave the count unchanged within the loop.
        RankItemGrid myRankItemGrid;
        // A my_rank of 100 or less uses myInfo, which still holds the rank-101 default if no
        // listed row matched. A larger my_rank builds a blank rank-101 row instead.
        if (_model.my_rank <= 100)
        {
            myRankItemGrid = RankItemGrid.GetRankItemGrid();
            myRankItemGrid.UpdateView((int)myInfo.rank, myInfo.name, (int)myInfo.value, myInfo.data, string.Empty, curRankType, false, (int)myInfo.vip);
            if (curRankType == "gonghui_gonghui")myRankItemGrid.ShowGangFlag(myInfo.logo);
            //鲜花排行榜|头号粉丝 加Flag
            if (curRankType == "flower_rank")myRankItemGrid.ShowFlowerRank(myInfo.data.ToString(), myInfo.data_1);
            if (curRankType == "gonghui_sl") myRankItemGrid.ShowGonghuiRank(myInfo.data.ToString(), myInfo.data_1, myInfo.value.ToString());
            if (curRankType == "gonghui_zhan") myRankItemGrid.ShowGangFlag(myInfo.logo);
        }
        else
        {
            myRankItemGrid = RankItemGrid.GetRankItemGrid();
            myRankItemGrid.UpdateView(101, string.Empty, 0, String.Empty,string.Empty,curRankType,false,0);
            // For the two camp rankings, the blank row shows an explanatory text when IsMyCamp
            // returns false.
            if (curRankType == "zhenyin_wlm" || curRankType == "zhenyin_erg")
            {
                if (!IsMyCamp())
                {
                    string str = LanguageXml.GetLanguage("非本方阵营，不列入榜中");
                    myRankItemGrid.UpdateRankInfoText(str);
                }
            }
        }
        // myInfo is attached in both branches, so clicking the player's row uses either the
        // matched entry's charid or the default object's.
        myRankItemGrid.info = myInfo;
        myRankItemGrid.clickRankItem = ClickRankItem;
        myRankItemGrid.transform.parent = _myRankObj.transform;
        myRankItemGrid.transform.localPosition = Vector3.zero;
        myRankItemGrid.transform.localScale = new Vector3(1, 1, 1);
        // Label depths are recomputed over the whole panel after the rows are attached, and
        // HideAlarm then closes the alarm raised at the start.
        NguiUtil.OptimizeLabelDepth(gameObject);
        LoadingAlert.HideAlarm();
    }

    //是不是本方阵营
    private bool IsMyCamp()
    {
        // True only for campId 1 on zhenyin_erg or campId 2 on zhenyin_wlm. Any other campId, or
        // any other rank type, gives false.
        if ((Global.ActorInfo.campId == 1 && curRankType == "zhenyin_erg") || (Global.ActorInfo.campId == 2 && curRankType == "zhenyin_wlm")) return true;
        return false;
    }

    /// <summary>
    /// 获取排行数据
    /// </summary>
    /// <param name="e"></param>
    private void OnGetRankInfo(BaseEvent e)
    {
        // Both casts throw if the event is not a RankEvent or its data is not a stRetRankList_SC.
        // A successful reply replaces _model and redraws at once.
        RankEvent rankEvent = (RankEvent)e;
        _model = (ProtoMsg.stRetRankList_SC)rankEvent.data;
        UpdateView();
    }


    /// <summary>
    /// Selects the entry named by data, which issues the first request, then registers for command
    /// events and for the RankEvent_RankModel event that delivers replies.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        startLeftPage();
        SingletonInstance<RankManager>.Instance.AddCmdEventListener();
        RankManager.AddEventListener("RankEvent_RankModel", OnGetRankInfo);
    }



    /// <summary>
    /// Removes the same two registrations added in OnShow, so a hidden panel no longer redraws on
    /// replies. The two methods must stay paired to avoid duplicate handlers on the next show.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        SingletonInstance<RankManager>.Instance.RemoveCmdEventListener();
        RankManager.RemoveEventListener("RankEvent_RankModel", OnGetRankInfo);
    }
}
