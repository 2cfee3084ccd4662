/*
 * Shows the combat-power comparison between the player and a matched opponent, with a live
 * countdown and buttons for rewards and adding a friend. OnShow registers for the stPinZhanInfo_SC
 * reply and sends the request. It then fills the labels at once from the copy cached in
 * FightCompareManager, and OnPinZhanInfo corrects the opponent labels when the reply arrives. Two
 * hero avatars load asynchronously into their GetMyAvatar and GetComparedAvatar callbacks. A
 * repeating LeftTime call counts endTime1 down once per second and writes the remaining time and
 * label text back to FightCompareManager. It hides the panel when the time runs out.
 */
using ProtoBuf;
using UnityEngine;

/// <summary>
/// 战斗力比拼详细界面
/// </summary>
public class FightComparePanel : AppModule
{
    #region 数据成员
    /// <summary>
    /// Scratch values for the countdown. LeftTime recomputes the parts and padding prefixes from
    /// endTime1 on every tick, and endTime1 holds the seconds still to show.
    /// </summary>
    private int second1;
    private int minute1;
    private int hour1;
    private int endTime1;
    private string secondTime1;
    private string minuteTime1;
    private string hourTime1;

    /// <summary>
    /// Counts clicks on the add-friend button for a non-friend opponent. Nothing in this class
    /// resets it, so only the first such click on this panel instance sends the requests.
    /// </summary>
    private int addcnt;

    //自己自身信息
    private UILabel myLevel;
    private UILabel myForce;
    private UILabel myName;
    //比拼对象信息
    private UILabel comparedLevel;
    private UILabel comparedForce;
    private UILabel comparedName;
    //倒计时
    private UILabel time;
    //查看奖励
    private UIButton jiangLi;
    //加为好友
    private UIButton addFriend;
    /// <summary>
    /// avatar points at whichever avatar callback ran last, while myAvatar and comparedAvatar each
    /// keep their own instance so the next OnShow can destroy both.
    /// </summary>
    private Avatar avatar;
    private Avatar myAvatar;
    private Avatar comparedAvatar;
    /// <summary>
    /// Last reply received through OnPinZhanInfo. It is only read to refresh the opponent's labels;
    /// the rest of the panel reads FightCompareManager's copy.
    /// </summary>
    ProtoMsg.stPinZhanInfo_SC stPinZhanInfo_SC;
    #endregion

    //定义回调
    private static System.Action<GameObject, string> aml;

    #region 基类
    /// <summary>
    /// 加载Panel方法 传参数名称
    /// </summary>
    protected override void OnAwake()
    {
        
        CloseButton.AddCloseButton(transform, Hide);
        myLevel = transform.Find("MyLevel").GetComponent<UILabel>();
        myForce = transform.Find("MyForce").GetComponent<UILabel>();
        myName = transform.Find("MyName").GetComponent<UILabel>();
        comparedLevel = transform.Find("ComparedLevel").GetComponent<UILabel>();
        comparedForce = transform.Find("ComparedForce").GetComponent<UILabel>();
        comparedName = transform.Find("ComparedName").GetComponent<UILabel>();

        time = transform.Find("Layer/time").GetComponent<UILabel>();
        jiangLi = transform.Find("Layer/JiangLi").GetComponent<UIButton>();
        addFriend = transform.Find("Layer/AddFriend").GetComponent<UIButton>();     
        // Handlers are bound once here, so repeated shows do not stack click callbacks.
        UIEventListener.Get(jiangLi.gameObject).onClick = JiangLi;
        UIEventListener.Get(addFriend.gameObject).onClick = AddFriend;
        transform.Find("Layer/UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("(活动奖励通过邮件自动发放）");
        transform.Find("Layer/UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("倒计时");
        transform.Find("Layer/UILabel_9").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看奖励");
        transform.Find("Layer/UILabel_10").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("加为好友");
        transform.Find("Layer/UILabel_11").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力比拼");
    
    }

    //消息来了赋值
    private void OnPinZhanInfo(BaseEvent obj)
    {
        // This is a direct cast, so the event must be a ProtoEvent or an InvalidCastException is
        // thrown.
        var baseEvent = (ProtoEvent)obj;
        stPinZhanInfo_SC = baseEvent.GetData<ProtoMsg.stPinZhanInfo_SC>(); 

        // The lambda reads the stPinZhanInfo_SC field when it runs, not when it is queued, so if a
        // second reply lands first, both deferred runs show the newer data.
        Main.RunInNextFrame(() =>
        {
            comparedForce.text = stPinZhanInfo_SC.fightPoint.ToString();
            comparedName.text = stPinZhanInfo_SC.name;
            comparedLevel.text = "Lv." + stPinZhanInfo_SC.level;
        });        
    }

    /// <summary>
    /// 显示方法
    /// </summary>
    protected override void OnShow()
    {
        // The listener is added before the request is sent so the reply cannot be missed; OnHide
        // removes it again.
        ProtoManager.AddMsgListener<ProtoMsg.stPinZhanInfo_SC>(OnPinZhanInfo);
        ProtoManager.Send(new ProtoMsg.stReqPinZhanInfo_CS());

        //获取当前层。调成顶层
        transform.GetComponent<UIPanel>().depth = ModuleManager.TopDepth - 10;

        // The earlier avatars are destroyed before the two new ones load; each load callback
        // keeps its own avatar reference.
        if (myAvatar)
        {
            myAvatar.GetComponent<AvatarAction>().DestroyEffect();
            DestroyImmediate(myAvatar.gameObject);
        }
        if (comparedAvatar)
        {
            comparedAvatar.GetComponent<AvatarAction>().DestroyEffect();
            DestroyImmediate(comparedAvatar.gameObject);
        }
        //自己              
        Avatar.GetAvatar(SingletonInstance<ConfigManager>.Instance.heroConfMap[Global.ActorHeroID].actionResId, transform.Find("myTopLeft"), transform.Find("myBottomRight"), GetMyAvatar, this.transform, 180.0f, true);

        //比拼对象
        Avatar.GetAvatar(SingletonInstance<ConfigManager>.Instance.heroConfMap[FightCompareManager.Instance.StPinZhanInfo_SC.sex == 1 ? 2000 : 2001].actionResId,
        transform.Find("comparedTopLeft"), transform.Find("comparedBottomRight"), GetComparedAvatar, this.transform, 180.0f, true);

        myLevel.text = "Lv." + Global.ActorInfo.Level.ToString();
        myForce.text = Global.ActorInfo.Force.ToString();
        myName.text = Global.ActorInfo.UserName;

        // These cached values show at once and are replaced if OnPinZhanInfo brings newer ones.
        comparedForce.text = FightCompareManager.Instance.StPinZhanInfo_SC.fightPoint.ToString();
        comparedName.text = FightCompareManager.Instance.StPinZhanInfo_SC.name;
        comparedLevel.text = "Lv." + FightCompareManager.Instance.StPinZhanInfo_SC.level;

        // Time holds the last text LeftTime produced, so a reopened panel shows the previous
        // reading until the first tick 0.2 s later.
        if (FightCompareManager.Instance.Time != string.Empty)
        {
            time.text = FightCompareManager.Instance.Time;
        }
      

        //倒计时1
        endTime1 = (int)FightCompareManager.Instance.StPinZhanInfo_SC.lefttime;
        // Stops any repeating LeftTime left from an earlier show. Without it, each show would add
        // another call per second and the countdown would run faster.
        CancelInvoke("LeftTime");
        InvokeRepeating("LeftTime", 0.2f, 1);
    }

    //倒计时1
    private void LeftTime()
    {
        // Example: endTime1 = 3725 gives second1 5, minute1 2, hour1 1. Every part is below 10, so
        // each gets a zero pad and the label reads "01:02:05".
        second1 = endTime1 % 60;
        minute1 = (endTime1 / 60) % 60;
        hour1 = endTime1 / 3600;

        if (second1 < 10)
        {
            secondTime1 = ":0";
        }
        else
        {
            secondTime1 = ":";
        }
        if (minute1 < 10)
        {
            minuteTime1 = ":0";
        }
        else
        {
            minuteTime1 = ":";
        }
        if (hour1 < 10)
        {
            hourTime1 = "0";
        }
        else
        {
            hourTime1 = string.Empty;
        }
        time.text = hourTime1 + hour1 + minuteTime1 + minute1 + secondTime1 + second1;
        // The value is decremented after it is displayed, so the first tick shows the full time
        // that was received.
        --endTime1;

        if (FightCompareManager.Instance.StPinZhanInfo_SC != null)
        {
            // The stored value is clamped to zero before the uint cast, so a negative endTime1 is
            // never written back as a huge unsigned number.
            FightCompareManager.Instance.StPinZhanInfo_SC.lefttime = (uint)Mathf.Max(endTime1, 0);
        }
        FightCompareManager.Instance.Time = time.text;
        // The panel closes on the tick that takes endTime1 below -1, and the label is forced to
        // 00:00:00.
        if (endTime1 < -1)
        {
            time.text = "00:00:00";
            Hide();
        }
    }

    //当这个窗口被关闭的时候调用
    protected override void OnHide()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stPinZhanInfo_SC>(OnPinZhanInfo);
    }
    #endregion

    //查看奖励。
    private void JiangLi(GameObject go)
    {
        //加载预设
        LoadingAlert.ShowAlarm(string.Empty, true);
        // The reward panel is loaded behind a loading alert. It is then re-parented to the scene's
        // UI layer with reset position and scale, and given the top depth so it covers this panel,
        // which sits at TopDepth - 10.
        Main.Instance.StartLoad("UI_REWAEDS_PANEL", (GameObject panel, string name) =>
        {
            LoadingAlert.HideAlarm();
            panel.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
            panel.transform.localPosition = Vector3.zero;
            panel.transform.localScale = Vector3.one;
            UIPanel scoll = panel.GetComponent<UIPanel>();
            scoll.depth = ModuleManager.TopDepth;
        });
    }
    //加为好友
    private void AddFriend(GameObject go)
    {
        // Both the error pops and the send path read the cached isfriend flag; OnPinZhanInfo does
        // not update FightCompareManager's copy.
        if (!FightCompareManager.Instance.StPinZhanInfo_SC.isfriend)
        {
            addcnt++;
            if(addcnt > 1)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能频繁发送！"), 1.5f);
                return;
            }
            // Two messages go out for one add: a socket message 40004 carrying the opponent's
            // charid and 0, and a proto stPinZhanAddFriend_CS.
            SocketManager.Send(40004, new object[] { FightCompareManager.Instance.StPinZhanInfo_SC.charid, 0 });
            ProtoManager.Send(new ProtoMsg.stPinZhanAddFriend_CS());
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经是好友！"), 1.5f);
        }
    }
    //avata播放动作就好了
    private void GetMyAvatar(Avatar instance)
    {
        // Stores the player's avatar so the next OnShow can destroy it, and adds the AvatarAction
        // component that OnShow calls DestroyEffect on.
        avatar = instance;
        myAvatar = instance;
        avatar.Depth = 100;
        avatar.HeroID = Global.ActorHeroID;
        avatar.gameObject.AddComponent<AvatarAction>();
    }

    //比拼对象
    private void GetComparedAvatar(Avatar instance)
    {
        avatar = instance;
        comparedAvatar = instance;
        avatar.Depth = 100;
        // The hero id uses the same sex-based rule as the GetAvatar call in OnShow, so HeroID
        // matches the loaded model.
        avatar.HeroID = FightCompareManager.Instance.StPinZhanInfo_SC.sex == 1 ? 2000 : 2001;
        avatar.gameObject.AddComponent<AvatarAction>();
    }
}
