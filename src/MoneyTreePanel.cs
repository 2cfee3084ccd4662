/*
 * Drives the money-tree panel: it shows the remaining tries, a per-second cooldown label and a
 * shake button. OnShow subscribes to the manager's panel-info and join events, then asks for the
 * panel info. The info reply is cached in stAckShakeMoneyInfo, which initUI renders before it
 * starts the repeating timer. A join reply updates that cached info on success and closes the
 * panel, and otherwise shows an error tip. OnHide cancels the timer and drops both subscriptions.
 */
using UnityEngine;

public class MoneyTreePanel : AppModule {

    /// <summary>
    /// Cached server state that showUI, updateTime and onParticipateBack all read. It stays null
    /// until the first panel-info reply arrives.
    /// </summary>
    private ProtoMsg.stAckShakeMoneyInfo_SC stAckShakeMoneyInfo;
    private UIButton participateBtn;
    private UILabel time;
    private UILabel cishu;
    private UILabel topNum;

    public MoneyTreePanel()
    {

    }

    protected override void OnAwake()
    {
        this.isStopTracking = true;
        CloseButton.AddCloseButton( this.transform , Hide, null );

        participateBtn = transform.Find("participateBtn").GetComponent<UIButton>();
        cishu = transform.Find("cishu").GetComponent<UILabel>();
        time = transform.Find("time").GetComponent<UILabel>();
        topNum = transform.Find("topNum").GetComponent<UILabel>();

        UIEventListener.Get(participateBtn.gameObject).onClick = onClickParticipate;  //参加按钮
        cishu.alignment = NGUIText.Alignment.Left;

        this.transform.Find("Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage( "摇钱树" );   
        this.transform.Find("Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage( "参与摇钱树活动可随机获得一定数量的铜钱奖励，获得铜钱数量将随着您的V等级提升而改变，赶紧来摇一下吧。" );   
        this.transform.Find("Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage( "活动详情" );   
        this.transform.Find("Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage( "距本次摇钱结束还剩：" );   
        this.transform.Find("Label4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage( "今日剩余次数：" );   
        this.transform.Find("Label5").gameObject.GetComponent<UILabel>().text = string.Empty;   
        this.transform.Find("participateBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage( "摇一摇" );   
    }

	protected override void OnShow()
	{
        // Both handlers must be registered before the request on the next line, or a fast reply
        // would be missed.
        MoneyTreeManager.AddEventListener("MoneyTree_PanelInfo", onGetMoneyTreeInfo); //协议
        MoneyTreeManager.AddEventListener("MoneyTree_Join", onParticipateBack); //协议
        MoneyTreeManager.Instance.applyMoneyTreePanelInfo();
    }

    protected override void OnHide()
    {
        // The timer is cancelled on hide so updateTime stops touching the panel after it is
        // hidden.
        this.CancelInvoke("updateTime");
        MoneyTreeManager.RemoveEventListener("MoneyTree_PanelInfo", onGetMoneyTreeInfo);
        MoneyTreeManager.RemoveEventListener("MoneyTree_Join", onParticipateBack);
    }

    // 点击 参与
    private void onClickParticipate(GameObject obj)
    {
        MoneyTreeManager.Instance.applyJoinMoneyTreeActive();
    }

    //  获取 面板信息 协议
    private void onGetMoneyTreeInfo(BaseEvent e)
    {
        // The panel-info listener is dropped after one reply. OnShow adds it again, so each
        // showing renders once.
        MoneyTreeManager.RemoveEventListener("MoneyTree_PanelInfo", onGetMoneyTreeInfo); //协议
        ActiveEvent ae = (ActiveEvent)e;
        stAckShakeMoneyInfo = ae.data as ProtoMsg.stAckShakeMoneyInfo_SC;  //获取摇钱树面板信息
        initUI();
    }

    //  参与  协议
    private void onParticipateBack(BaseEvent e)
    {
        ActiveEvent ae = (ActiveEvent)e;
        ProtoMsg.stAttendShakeMoney_SC msg = ae.data as ProtoMsg.stAttendShakeMoney_SC;   //  参与摇钱树
        // ret 0 means success, and the cached info is patched rather than re-requested. Codes 1 to
        // 3 pop a tip for 1.5 seconds, code 4 is only logged, and any other code is ignored.
        if(msg.ret == 0)
        { 
            stAckShakeMoneyInfo.attend = true;
            stAckShakeMoneyInfo.num = msg.num;
            stAckShakeMoneyInfo.leftcnt = msg.leftcnt;

            this.Hide();
        }
        else if( msg.ret == 1 )
        {
            PopGetItem.ShowSimplePop( LanguageXml.GetLanguage( "已参加过本次活动" ) , 1.5f );
        }
        else if( msg.ret == 2 )
        {
            PopGetItem.ShowSimplePop( LanguageXml.GetLanguage( "不在活动时间内" ) , 1.5f );       
        }
        else if( msg.ret == 3 )
        {
            PopGetItem.ShowSimplePop( LanguageXml.GetLanguage( "今日次数用完了" ) , 1.5f );  
        }
        else if( msg.ret == 4 )
        {
            Debug.Log( LanguageXml.GetLanguage( "其它错误" ) );
        }
    }


    //初始化
    private void initUI()
    {
        showUI();

        if( Global.IsDebug)
            Debug.Log( LanguageXml.GetLanguage( "添加倒计时" ) );

        // Cancelling first keeps a second info reply from stacking two repeating timers. The
        // repeat starts at once and then runs every second.
        this.CancelInvoke("updateTime");
        this.InvokeRepeating("updateTime", 0, 1.0f);
    }

    //  显示UI 内容
    private void showUI()
    {
        cishu.text = stAckShakeMoneyInfo.leftcnt.ToString();
        // Once the player has attended, the button is disabled, hidden and greyed. Otherwise all
        // three are reversed, so the button state always follows the cached info.
        if( stAckShakeMoneyInfo.attend )
        {
            participateBtn.GetComponent<BoxCollider>().enabled = false;
            participateBtn.gameObject.SetActive( false );
            NguiUtil.SetGrey(participateBtn.gameObject, true);
        }
        else
        {
            participateBtn.GetComponent<BoxCollider>().enabled = true;
            participateBtn.gameObject.SetActive( true );
            NguiUtil.SetGrey(participateBtn.gameObject, false);    
        }
    }


    //	每秒刷新倒计时
    private void updateTime()
    {
        // Each tick formats leftcd for the label. When leftcd is zero or less, the timer stops and
        // the panel closes.
        if (stAckShakeMoneyInfo.leftcd > 0)
        {
            time.text = CommonUtil.GetCoolingTime(stAckShakeMoneyInfo.leftcd);
        }
        else
        {
            CancelInvoke("updateTime");
            Hide();
        }
    }
}
