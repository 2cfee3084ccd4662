/*
 * Drives the defence formation screen. On awake it finds its child objects, attaches the room,
 * scroll, edit-view and top-panel components, wires the lock and auto-format buttons, and
 * registers itself with LeaderDefenceManager and FCDLeaderDefence. Each show fills up to ten room
 * panels from FactionCombatXml, redraws edit and lock state, builds one player card per
 * FCDLeaderDefence.DefencePlayer entry, and seats every card either in the edit view or in a room
 * cell. The buttons only send requests through FCDLeaderDefence; the public Change(EditType,
 * LockType) and Refresh redraw from that singleton's current state. CreateDefPlayer must have run
 * before Refresh or SetPlayer, since both walk PLAYERS.
 */
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

//----------------------------------------------------------------------
//主显示界面类管理器
//----------------------------------------------------------------------
public class FactionCombatLeaderDefence : AppModule
{
    public enum MODE
    {
        Type1,
        Type2
    }

    public enum JOB
    {
        Member,
        Elit,
        Master,
        Boss,
        None = 999999
    }

    public enum LockType
    {
        Not,
        Is
    };

    #region RUNTIMEDATA

    /// <summary>
    /// Read only by Change(MODE), where Not unlocks the rooms and any other value locks them; it
    /// starts as Is.
    /// </summary>
    private LockType CurrentLock = LockType.Is;
    private FactionCombatLeaderDefenceTopPanel m_TopPanel;

    //-------数据列表
    private List<FactionCombatLeaderDefenceRoom> ROOMS = new List<FactionCombatLeaderDefenceRoom>();

    #region 组件

    //------一级组件
    private GameObject BasePlayerInfo;

    public FactionCombatLeaderDefenceTopPanel TOPPANEL
    {
        get { return m_TopPanel; }
        set { m_TopPanel = value; }
    }

    private Transform Cover;
    private UIButton BtnLock;
    private UILabel LockWords;
    private UIButton BtnFormat;

    //------二级组件
    private FactionCombatLeaderDefenceScroll SCROLL;
    private FactionCombatLeaderDefenceCell2 VIEW;

    #endregion

    #endregion

    #region ANCHOR

    #region 以下为AppModule标准继承方法

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, OnClose, null);

        // 获得需要用到的组件

        // 卡片展示的侧边栏
        Cover = transform.Find("Cover");

        //卡片编辑界面
        VIEW = transform.Find("View").gameObject.AddComponent<FactionCombatLeaderDefenceCell2>();

        //阵型滚动界面
        SCROLL = transform.Find("Scroll").gameObject.AddComponent<FactionCombatLeaderDefenceScroll>();
        SCROLL.MANAGER = this;

        BasePlayerInfo = transform.Find("BasePlayerInfo").gameObject;

        TOPPANEL = transform.Find("TopPanel").gameObject.AddComponent<FactionCombatLeaderDefenceTopPanel>();

        BtnLock = transform.Find("View/btn1").gameObject.GetComponent<UIButton>();
        LockWords = transform.Find("View/btn1/Label").gameObject.GetComponent<UILabel>();
        EventDelegate.Add(BtnLock.onClick, LockOnClick);

        BtnFormat = transform.Find("View/btn2").gameObject.GetComponent<UIButton>();
        EventDelegate.Add(BtnFormat.onClick, FormatOnClick);

        //------------卡片信息
        for (var i = 0; i < 10; i++)
        {
            // Child names are one-based, so i = 0 finds Team/Card1 and ROOMS[0] becomes the panel
            // for room 1.
            ROOMS.Add(transform.Find("Team/Card" + (i + 1)).gameObject.AddComponent<FactionCombatLeaderDefenceRoom>());
        }

        //设置文字
        transform.Find("View/btn2/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键布阵");

        transform.Find("Title/TitleName").GetComponent<UILabel>().text = LanguageXml.GetLanguage("防守布阵");

        transform.Find("Scroll/Cover/Body/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("布阵编辑");

        // Both singletons get this module only after every component above is found, so VIEW,
        // SCROLL, ROOMS and TOPPANEL are already set whenever they use it.
        SingletonInstance<LeaderDefenceManager>.Instance.Init(this);
        SingletonInstance<FCDLeaderDefence>.Instance.MANAGER = this;
    }

    /// <summary>
    /// Order matters: rooms need their Room data before cells are filled, and PLAYERS must be built
    /// before SetPlayer walks it.
    /// </summary>
    protected override void OnShow()
    {
        CheckRoom();

        CheckState();

        CreateDefPlayer();

        SetPlayer();
    }

    protected override void OnHide()
    {
        // The open request with CMD.None is sent only when the area is in Ready state; editing is
        // switched off on every hide.
        if (SingletonInstance<FCDArea>.Instance.date == FCDArea.DATE.Ready)
        {
            SingletonInstance<FCDArea>.Instance.RequestOpen(FCDArea.CMD.None);
        }

        SingletonInstance<FCDLeaderDefence>.Instance.RequestCheckEditor(FCDLeaderDefence.EditType.Off);
    }

    #endregion

    /// <summary>
    /// Reuses the cards from CreateDefPlayer instead of creating new ones. It empties every cell
    /// and the edit view, reloads each card from DefencePlayer at the same index, then seats them
    /// again. If DefencePlayer is shorter than PLAYERS, the lookup in RefreshDefPlayer goes out of
    /// range.
    /// </summary>
    public void Refresh()
    {
        for (var i = 0; i < ROOMS.Count; i++)
        {
            ROOMS[i].Clear();
        }

        VIEW.Clear();

        RefreshDefPlayer();

        SetPlayer();
    }

    public void Change(FCDLeaderDefence.EditType type1, FCDLeaderDefence.LockType type2)
    {
        RefreshEditor(type1);
        RefreshLock(type2);
    }

    private void RefreshEditor(FCDLeaderDefence.EditType type1)
    {
        // The type1 argument is not read; the branch follows the edit state FCDLeaderDefence holds
        // right now.
        switch (SingletonInstance<FCDLeaderDefence>.Instance.CurrentEdit)
        {
            case FCDLeaderDefence.EditType.On:
                VIEW.Open();
                SCROLL.Open();
                Cover.gameObject.SetActive(false);
                break;
            case FCDLeaderDefence.EditType.Off:
                VIEW.Close();
                SCROLL.Close();
                Cover.gameObject.SetActive(true);
                break;
        }
    }

    private void RefreshLock(FCDLeaderDefence.LockType type2)
    {
        // The argument is not read here either. The button text names the action a click would
        // take, which matches LockOnClick asking for the opposite state.
        switch (SingletonInstance<FCDLeaderDefence>.Instance.CurrentLock)
        {
            case FCDLeaderDefence.LockType.On:

                BtnLock.normalSprite = "anniu";

                LockWords.text = LanguageXml.GetLanguage("取消锁定");

                Lock(true);

                break;
            case FCDLeaderDefence.LockType.Off:

                BtnLock.normalSprite = "changbtn";

                LockWords.text = LanguageXml.GetLanguage("锁定阵型");

                Lock(false);

                break;
        }
    }

    /// <summary>
    /// Rooms are paired with panels in the order rooms.Values yields them. Rooms past the tenth are
    /// ignored, and with fewer than ten rooms the panels left over receive no Insert.
    /// </summary>
    private void CheckRoom()
    {
        var rooms = SingletonInstance<FactionCombatXml>.Instance.ROOM;

        var Counter = 0;

        foreach (var room in rooms.Values)
        {
            if (Counter < ROOMS.Count)
            {
                ROOMS[Counter].Insert(room);
                Counter++;
            }
            else
            {
                break;
            }
        }
    }

    private void CheckState()
    {
        // Because RefreshEditor and RefreshLock ignore their arguments, this redraws from
        // FCDLeaderDefence's current edit and lock state, not from Off/Off.
        Change(FCDLeaderDefence.EditType.Off, FCDLeaderDefence.LockType.Off);
    }

    /// <summary>
    /// Builds a fresh PLAYERS list on each show, one card per DefencePlayer entry, made by
    /// CreateCard with BasePlayerInfo. A null entry logs and returns, so no cards are made for that
    /// entry or any after it, and PLAYERS ends up shorter than DefencePlayer.
    /// </summary>
    private void CreateDefPlayer()
    {
        PLAYERS = new List<FactionCombatLeaderDefencePlayerInfo>();

        for (var i = 0; i < SingletonInstance<FCDLeaderDefence>.Instance.DefencePlayer.Count; i++)
        {
            var pst = SingletonInstance<FCDLeaderDefence>.Instance.DefencePlayer[i];

            if (null == pst)
            {
                Debug.Log("data error null");
                return;
            }

            var card = SingletonInstance<LeaderDefenceManager>.Instance.CreateCard(BasePlayerInfo);

            card.Insert(pst);

            PLAYERS.Add(card);
        }
    }

    private List<FactionCombatLeaderDefencePlayerInfo> PLAYERS;

    private void RefreshDefPlayer()
    {
        for (var i = 0; i < PLAYERS.Count; i++)
        {
            var pst = SingletonInstance<FCDLeaderDefence>.Instance.DefencePlayer[i];

            PLAYERS[i].Insert(pst);
        }
    }

    /// <summary>
    /// Room 0 means the player is not placed, so the card goes to the edit view. Otherwise room is
    /// one-based: room 3 maps to ROOMS[2], and that room then picks a cell from the player's pos. A
    /// room above 10 would be out of range.
    /// </summary>
    private void SetPlayer()
    {
        for (var i = 0; i < PLAYERS.Count; i++)
        {
            var Player = PLAYERS[i];

            if (0 == Player.PLAYERDATA.room)
            {
                VIEW.FirstTake(Player);
            }
            else
            {
                var Index = Player.PLAYERDATA.room - 1;

                ROOMS[Index].FirstTake(Player);
            }
        }
    }

    private int Counter;

    //控制阵型解锁
    public void Change(MODE mode)
    {
        // Type1 locks every room and hides the edit view. Type2 shows the edit view and unlocks
        // the rooms only when CurrentLock is Not.
        var CurrentMode = mode;

        switch (CurrentMode)
        {
            case MODE.Type1:
                Lock(true);
                VIEW.Show(false);
                break;
            case MODE.Type2:

                if (CurrentLock == LockType.Not)
                {
                    Lock(false);
                }
                else
                {
                    Lock(true);
                }

                VIEW.Show(true);
                break;
        }
    }

    /// <summary>
    /// Each room passes the flag on to its cells, which toggle their own colliders and the collider
    /// of any seated card.
    /// </summary>
    private void Lock(bool isLock)
    {
        for (var i = 0; i < ROOMS.Count; i++)
        {
            ROOMS[i].Lock(isLock);
        }
    }

    #endregion


    #region CLICK

    /// <summary>
    /// Only a request is sent here. The label and the room locks change later, when RefreshLock
    /// runs for the new state.
    /// </summary>
    private void LockOnClick()
    {
        switch (SingletonInstance<FCDLeaderDefence>.Instance.CurrentLock)
        {
            case FCDLeaderDefence.LockType.On:
                SingletonInstance<FCDLeaderDefence>.Instance.RequestCheckLock(FCDLeaderDefence.LockType.Off);
                break;
            case FCDLeaderDefence.LockType.Off:
                SingletonInstance<FCDLeaderDefence>.Instance.RequestCheckLock(FCDLeaderDefence.LockType.On);
                break;
        }
    }

    /// <summary>
    /// While locked, a popup asks the player to unlock first and no request is sent; while
    /// unlocked, auto-arrangement is requested from FCDLeaderDefence.
    /// </summary>
    private void FormatOnClick()
    {
        switch (SingletonInstance<FCDLeaderDefence>.Instance.CurrentLock)
        {
            case FCDLeaderDefence.LockType.On:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前阵型处于锁定状态，请解锁后再进行此操作"), 1.5f);
                break;
            case FCDLeaderDefence.LockType.Off:
                SingletonInstance<FCDLeaderDefence>.Instance.RequestAutoFormat();
                break;
        }
    }

    #endregion
}
