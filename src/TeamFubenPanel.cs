/*
 * Lists the team fuben the player's level allows, shows a background picture for the selected one,
 * and offers a reward view, a fight button and ReqSaoDang. OnAwake caches widgets and hides every
 * background. Each OnShow rebuilds the filtered id list, adds one button per id and selects the
 * first, then subscribes to the remaining-count reply and sends the count request. That reply
 * fills leftCount, which gates both fighting and ReqSaoDang; OnHide drops the subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class TeamFubenPanel : AppModule
{
    private const uint MAX_LEVEL_ADD = 9;
    /// <summary>
    /// When there are fewer buttons than this, OnShow turns scrolling off.
    /// </summary>
    private const int SHOW_MAX_COUNT = 8;

    private UILabel fubenCountTxt;
    private UIScrollView scrollView;
    private UIGrid btnGrid;
    private ButtonGroup buttonGroup;
    private List<int> fubenIdList;
    private Dictionary<int, GameObject> textureDic;

    private GameObject curTextureGo;
    private int fubenId;

    /// <summary>
    /// Stays 0 until the count reply arrives, so pressing fight or ReqSaoDang before then shows the
    /// out-of-attempts popup.
    /// </summary>
    private uint leftCount;

    private string FIGHTING = LanguageXml.GetLanguage("进入战斗");

    public TeamFubenPanel()
    {

    }

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);

        fubenCountTxt = transform.Find("fubenCountTxt").gameObject.GetComponent<UILabel>();
        scrollView = transform.Find("listPanel").gameObject.GetComponent<UIScrollView>();
        btnGrid = transform.Find("listPanel/btnGrid").gameObject.GetComponent<UIGrid>();

        buttonGroup = new ButtonGroup();
        buttonGroup.OnSelect = OnSlect;

        textureDic = new Dictionary<int, GameObject>();
        GameObject go;
        int resFbId;
        // Backgrounds are keyed by 13001 plus their child index, and the children must be named to
        // match: with three children the keys are 13001 to 13003 and the objects bg13001 to
        // bg13003.
        int texCount = transform.Find("bgTexture").childCount;
        for (int i = 0; i < texCount; ++i)
        {
            resFbId = 13001 + i;
            go = transform.Find("bgTexture/bg" + resFbId).GetComponent<UITexture>().gameObject;
            go.SetActive(false);
            textureDic.Add(resFbId, go);
        }

        //按钮响应
        go = transform.Find("rewardBtn").gameObject;
        go.AddComponent<UIButton>();
        UIEventListener.Get(go).onClick = ShowRewad;

        go = transform.Find("startBtn").gameObject;
        go.AddComponent<UIButton>();
        UIEventListener.Get(go).onClick = StartFight;

        go = transform.Find("saoDangBtn").gameObject;
        go.AddComponent<UIButton>();
        UIEventListener.Get(go).onClick = ReqSaoDang;

        transform.Find("saoDangBtn/txt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键扫荡");
        transform.Find("title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("藏书阁");
        transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("提示：藏书阁副本难度较大，通关后必定可获取一本秘籍。");
        transform.Find("childPage/timeIntr").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日藏书阁剩余次数：");
        transform.Find("rewardBtn/nameTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看奖励");
        transform.Find("startBtn/searchTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("进入战斗");

        base.OnAwake();
    }

    protected override void OnShow()
    {
        fubenIdList = new List<int>();
        FubenConf conf;
        // Only fuben whose level limit is at or below the player's level get a button, in the
        // order TeamFubenXml lists them.
        foreach (int id in TeamFubenXml.Instance.FubenIdList)
        {
            conf = ConfigManager.Instance.fubenMap[id];
            if (conf.LevelLimit <= Global.ActorInfo.Level)
            {
                fubenIdList.Add(id);
            }
        }

        List<string> titleList = new List<string>();
        GameObject go;
        foreach (int id in fubenIdList)
        {
            go = Main.Instance.StartLoadGrid("TeamFubenGridBtn");
            conf = ConfigManager.Instance.fubenMap[id];
            titleList.Add(conf.Name);
            go.AddComponent<UIDragScrollView>().scrollView = scrollView;
            buttonGroup.AddBtn(go);
            btnGrid.AddChild(go.transform);
        }
        // With fewer than eight entries, a custom movement of zero stops the list from being
        // dragged.
        if (fubenIdList.Count < SHOW_MAX_COUNT)
        {
            scrollView.movement = UIScrollView.Movement.Custom;
            scrollView.customMovement = new Vector2(0, 0);
        }

        buttonGroup.UpdateTitle(titleList, true);
        // Button indexes are 1-based; OnSlect is also called directly so the first fuben's id and
        // background are current when the panel opens.
        buttonGroup.SelectButton(1, false);
        OnSlect(1);

        ProtoManager.Instance.AddMsgListener<stRetTMCountLeft_SC>(OnRetTMCountLeft);
        ProtoManager.Send(new stReqTMCountLeft_CS());

        base.OnShow();
    }

    protected override void OnHide()
    {
        ProtoManager.Instance.RemoveMsgListener<stRetTMCountLeft_SC>(OnRetTMCountLeft);

        base.OnHide();
    }

    private void OnRetTMCountLeft(BaseEvent be)
    {
        leftCount = (be as ProtoEvent).GetData<stRetTMCountLeft_SC>().left_count;
        // A zero count is shown in red, e.g. "[FF0000]0[-]/5" when the total is 5; other counts
        // are plain, such as "3/5".
        fubenCountTxt.text = (leftCount != 0 ? leftCount.ToString() : "[FF0000]0[-]")
            + "/" + TeamFubenXml.Instance.TotalCommonCount;
    }

    /// <summary>
    /// Maps a 1-based button index into fubenIdList (index 2 picks the second id), hides the
    /// previous background and shows the one that TeamFubenXml.ResIdDic gives for the new id.
    /// </summary>
    private void OnSlect(int index)
    {
        int resIndex = index - 1;
        fubenId = fubenIdList[resIndex];

        if (curTextureGo != null)
        {
            curTextureGo.SetActive(false);
        }

        curTextureGo = textureDic[TeamFubenXml.Instance.ResIdDic[fubenId]];
        curTextureGo.SetActive(true);
    }

    /// <summary>
    /// Refused when no attempts are left. Players below VIP level 4 are sent to SelectPrivilege(4).
    /// Otherwise the current fuben id is written as an unsigned int and sent over the socket.
    /// </summary>
    private void ReqSaoDang(GameObject go)
    {
        if (leftCount == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日挑战次数已用完！"), 1.5f);
        }
        else if (Global.ActorInfo.VipLevel < 4)
        {
            VipTripsPrivilege.SelectPrivilege(4);
        }
        else
        {
            ByteArray ba = new ByteArray();
            ba.WriteUnsignedInt((uint)fubenId);
            SocketManager.Send(6657, new object[] { ba });
        }
    }

    private void ShowRewad(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_TEAM_FUBEN_REWARD_PANEL,fubenId,false,false,true);
    }

    /// <summary>
    /// Only the daily count is checked here; the fight starts for whichever fuben OnSlect last made
    /// current.
    /// </summary>
    private void StartFight(GameObject go)
    {
        if (leftCount == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日挑战次数已用完！"), 1.5f);
        }
        else
        {
            BattleAIManager.BattleStart(fubenId, FightType.TEAM_FUBEN);
        }
    }
}
