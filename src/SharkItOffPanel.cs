/*
 * Runs the shake panel. On show it loads the VIP quota and per-use gold cost tables, registers
 * handlers for commands 6691 and 6693, and sends 6690; the 6691 reply fills in the used count and
 * up to 20 history records. Each shake click sends 6692, and its 6693 reply updates the count, the
 * cost label and the history. The useCount field is shared state that indexes countNeedGold for
 * the next cost, so setGoldColor runs after each change to it. A record page slides sideways, and
 * the avatar loaded from moneyTreeID plays an action that a timer resets after 1.5 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class SharkItOffPanel:AppModule
{
	/// <summary>
	/// Distance the record page slides left from hidePos when shown; hidePos is the page's scene
	/// position captured in OnAwake.
	/// </summary>
	private const float moveWidth = 1920F;
    private const int moneyTreeID = 100038;
	private Vector3 hidePos;
	private Transform topLeft;
	private Transform bottonDown;
	private Avatar avatar;
	private Transform backBtn;
	private Transform recordBtn;
	private Transform recordPage;
	private Transform scrollView;
	private UIGrid recordGrid;
	
	private Transform shakeBtn;  //摇一摇按钮
	private UILabel goldNum;       //元宝
	private UILabel coinNum;       //铜钱
	private UILabel times;         //剩余次数、总次数
	
	/// <summary>
	/// Keyed by VIP level; OnShow reads the entry for the actor's level to get totalNum.
	/// </summary>
	private Dictionary<int, VipExchangeGoldConf> vipLevelCount;    //读表信息
	/// <summary>
	/// Indexed by uses so far: entry n is the cost of shake n+1, so after two uses the next cost is
	/// countNeedGold[2].
	/// </summary>
	private List<int> countNeedGold;
	
	
	private Animator animator;
	private int useCount;                //今天已用次数
	private int totalNum;                //总次数
	/// <summary>
	/// Only incremented, once per added record; it feeds the row's CurrentNum and its starting
	/// offset.
	/// </summary>
	private int currentNum;              //记录条数
	/// <summary>
	/// Time of the last accepted avatar click, used for a one-second throttle.
	/// </summary>
	private float startTime;
	
	protected override void OnAwake()
	{
		CloseButton.AddCloseButton(this.transform,Hide);
		this.topLeft = transform.Find("topLeft");
		this.bottonDown = transform.Find("bottonDown");
		this.backBtn = transform.Find("backBtn");
		this.recordBtn = transform.Find("recordBtn");
		backBtn.gameObject.SetActive(false);
				
		this.recordPage = transform.Find("recordPage");
		// Resting position that hideRecord tweens back to and showRecord offsets from.
		this.hidePos = recordPage.localPosition;
		
		this.scrollView = recordPage.Find("scrollView");
		
		this.recordGrid = scrollView.Find("recordGrid").GetComponent<UIGrid>();
		
		this.shakeBtn = transform.Find("shakeBtn");
		this.goldNum = transform.Find("goldNum").GetComponent<UILabel>();
		this.coinNum = transform.Find("coinNum").GetComponent<UILabel>();
		this.times = transform.Find("times").GetComponent<UILabel>();

		UIEventListener.Get(shakeBtn.gameObject).onClick = onClickUse;
        UIEventListener.Get(backBtn.gameObject).onClick = onClickBack;
        UIEventListener.Get(recordBtn.gameObject).onClick = onClickRecord;
		
		transform.Find("title/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("摇一摇");
		transform.Find("title/tipTxt").gameObject.GetComponent<UILabel>().text  = LanguageXml.GetLanguage("今日已用：");
		transform.Find("bottom/tipTxt1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("本次消耗：");
		transform.Find("bottom/tipTxt2").gameObject.GetComponent<UILabel>().text= LanguageXml.GetLanguage("VIP等级越高暴击倍率越高");
		transform.Find("backBtn/tipTxt").gameObject.GetComponent<UILabel>().text= LanguageXml.GetLanguage("返回");
		transform.Find("recordBtn/tipTxt").gameObject.GetComponent<UILabel>().text= LanguageXml.GetLanguage("记录");
		transform.Find("recordPage/tipTxt").gameObject.GetComponent<UILabel>().text= LanguageXml.GetLanguage("摇一摇记录");
	}	
	
	
	protected override void OnShow()
	{
		Avatar.GetAvatar(moneyTreeID, topLeft, bottonDown, GetNewAvatar,transform);//调用钱树的模型
		
		vipLevelCount = ConfigManager.Instance.getExchangeGoldConf().VipCountDict;
		countNeedGold = ConfigManager.Instance.getExchangeGoldConf().GoldList;
		// A VIP level missing from VipCountDict makes the dictionary indexer throw here.
		totalNum = vipLevelCount[(int)Global.ActorInfo.VipLevel].count;    //获取VIP等级对应的可换取次数
		
		// Both handlers are registered before 6690 is sent, so they are in place for the replies;
		// OnHide removes them.
		SocketManager.AddCmdListener(6691u,onCmd_6691);
		SocketManager.AddCmdListener(6693u,onCmd_6693);
		SocketManager.Send(6690u,new object[]{});    //6690
	}

	
	protected override void OnHide()
	{
		// Cancels a pending resetAnimator so it cannot run after hiding; 6691 may already have
		// been removed by its own handler.
		SetTimeout.Clear(resetAnimator);
		SocketManager.RemoveCmdListener(6691u,onCmd_6691);  
		SocketManager.RemoveCmdListener(6693u,onCmd_6693);
	}
	
	
	//摇一摇打开时收到的服务器消息,显示已使用次数、记录
	private void onCmd_6691(BaseEvent e)                 
	{		
		// Unsubscribes on first receipt, so only one initial snapshot is processed per show.
		SocketManager.RemoveCmdListener(6691u,onCmd_6691);
		
		SocketEvent  se = (SocketEvent)e;
		ByteArray data = se.Data;
		
		useCount = (int)data.ReadUnsignedInt();      //今日已用次数
		int cn = (int)data.ReadUnsignedByte();       //记录长度
		// Reads at most 20 records, the same cap addItem2Record keeps; with cn = 25 only the first
		// 20 triples are read.
		for(int i = 0; i < Mathf.Min(cn, 20); ++i)   //建立记录列表
		{
			int diamand = (int)data.ReadUnsignedInt();   //使用钻石数
			int coin    = (int)data.ReadUnsignedInt();   //获得铜钱
			int multiple = (int)data.ReadUnsignedInt();	 //获得倍数
			addItem2Record(diamand, multiple, coin);
		}
		
		// Reposition lays out the rows just added, and canDrag sets the collider from the new row
		// count.
		canDrag();
		recordGrid.Reposition();
		
		times.text = useCount.ToString() + "/" + totalNum.ToString();
		setGoldColor();
		coinNum.text = "20000";
	}
	
	
	//摇一摇兑换,收到响应数据
	private void onCmd_6693(BaseEvent e)                 
	{			
		SocketEvent  se = (SocketEvent)e;
		ByteArray data = se.Data;
		
		//三个参数：已使用次数，获得倍数，获得铜钱
		useCount = (int)data.ReadUnsignedInt();
		int multiple = (int)data.ReadUnsignedInt();
		int gainCoin = (int)data.ReadUnsignedInt();
		// The reply carries the updated count, so the cost of the shake just made is one entry
		// back: a reply of 3 reads countNeedGold[2].
		int costGold = countNeedGold[useCount - 1];
		
		//更新面板
		times.text = useCount.ToString() + "/" + totalNum.ToString();
		// Now shows the cost of the next shake and greys the button if the balance falls short.
		setGoldColor();
		
		// The coin effect plays only when the multiplier is above 1.
		if(multiple > 1)
			ShowEffect();
		
		SoundManager.Instance.Play(304001);   //播放声音
		
		addItem2Record(costGold, multiple, gainCoin);   //新增加一条记录
		canDrag();
	}
	
	
	private void canDrag()
	{
		// Six or more rows turn the record page collider on; five or fewer turn it off.
		if(this.recordGrid.GetChildList().Count > 5)
            this.recordPage.GetComponent<BoxCollider>().enabled = true;
        else
            this.recordPage.GetComponent<BoxCollider>().enabled = false;
	}
	
	//创建模型
	private void GetNewAvatar(Avatar instance)
	{
		// Callback from Avatar.GetAvatar, so avatar and animator stay null until the model has
		// loaded.
		avatar = instance;
        avatar.Model.transform.localPosition = new Vector3(0.5F, -6F, 17);
		avatar.Depth = 4;
		animator = avatar.Model.gameObject.GetComponent<Animator>();
		// Kept off until a click; playerAnimator enables it and resetAnimator disables it again.
		animator.enabled = false;
		
		UIEventListener.Get(avatar.gameObject).onClick = onClickAvatar;
	}
	
	
	//增加一条记录方法
	private void addItem2Record(int count, int time, int getNum)
	{
		ExchangeGoldGrid grid = ExchangeGoldGrid.GetGrid();
		
		int childCount = this.recordGrid.GetChildList().Count;
		// At 20 rows the child at the last index is removed first, so the count stays at 20;
		// DestroyImmediate removes it now rather than at frame end.
		if(childCount >= 20)    //到达20时，删除最后一项，使总项数保持为20
			GameObject.DestroyImmediate(this.recordGrid.GetChild(childCount-1).gameObject);
		
		grid.Coin = getNum;             //铜钱
		grid.UseDiamand = count;        //消耗元宝
		grid.TimesNum = time;           //倍数
		grid.CurrentNum = currentNum;   //当前条数
		
		if(recordGrid != null)
			grid.transform.parent = recordGrid.transform;
		// Starting offset of 300 units per record added so far; the grid's layout calls can move
		// it afterwards.
		grid.transform.localPosition = new Vector3(0, currentNum * 300, 0);
		this.recordGrid.AddChild(grid.transform);
		
		++currentNum;
	}
	
	//判断元宝自是否够用，提示用户或禁用按钮
	private void setGoldColor()
	{
		// Compares the diamond balance with the next cost, countNeedGold[useCount]; when short,
		// the cost turns red and the shake button is greyed and loses its collider, otherwise both
		// are restored.
		if(Global.ActorInfo.Diamand < countNeedGold[useCount])
		{
			// EncodeColor32 yields an RGBA hex string; its first six characters form the [rrggbb]
			// tag, which [-] closes.
			string str = "[" + NGUIText.EncodeColor32(Color.red).Substring(0, 6) + "]";
			str += countNeedGold[useCount].ToString();
			str += "[-]";
			goldNum.text = str;
			
			NguiUtil.SetGrey(this.shakeBtn.gameObject,true);
			this.shakeBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			goldNum.text = countNeedGold[useCount].ToString();
			NguiUtil.SetGrey(this.shakeBtn.gameObject,false);
			this.shakeBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	
	
	//点击摇一摇,发送摇一摇请求
	private void onClickUse(GameObject go)
	{
		// At the quota a short popup appears and nothing is sent; otherwise the animation starts
		// at once and the result arrives in onCmd_6693.
		if(useCount >= totalNum)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日次数已经用完"), 1.5F);
			return;
		}
		
		playerAnimator();
		
		SocketManager.Send(6692u,new object[]{});
	}
	
	//点击返回按钮,对记录界面操作
	private void onClickBack(GameObject obj)
	{
		hideRecord();
		
	}
	
	private void onClickRecord(GameObject obj)
	{
		showRecord();
	}
	
	//点击模型,显示动画
	private void onClickAvatar(GameObject obj)
	{
		float time = Time.time;
		// Ignores clicks within one second of the last accepted one: a click at 10.4 after one at
		// 10.0 returns without playing.
		if (time - startTime < 1F)
		{
			return;
		}
		startTime = Time.time;
		playerAnimator();
	}
	
	//点击模型或摇一摇，播放动作	
	private void playerAnimator()
	{
		if (null != animator)
		{
			animator.enabled = true;
			// actionType 101 starts the action; resetAnimator sets 102 and turns the Animator off
			// after 1.5 seconds.
			animator.SetInteger(Animator.StringToHash("actionType"), 101);
			SetTimeout.Start(resetAnimator, 1.5F);
		}
	}

	private void resetAnimator()
	{
		if (null != animator)
		{
			animator.SetInteger(Animator.StringToHash("actionType"), 102);
			animator.enabled = false;
			SetTimeout.Clear(resetAnimator);
		}
	}
	
	
	//隐藏记录界面
	private void hideRecord()
    {
        // Both buttons and the shake collider stay disabled for the 0.3-second slide back; the
        // timer matches the tween length and then restores the record button and shaking.
        backBtn.gameObject.SetActive(false);
        recordBtn.gameObject.SetActive(false);
		shakeBtn.GetComponent<BoxCollider>().enabled = false;

        var tp = TweenPosition.Begin(this.recordPage.gameObject, 0.3F, hidePos);
        SetTimeout.Start(()=>
        {
            recordBtn.gameObject.SetActive(true);
            backBtn.gameObject.SetActive(false);
			shakeBtn.GetComponent<BoxCollider>().enabled = true;
        }, 0.3F); 
    }

	//展示记录界面
    private void showRecord()
    {
        // Mirror of hideRecord: with hidePos.x = 0 the page slides to x = -1920, and afterwards
        // only the back button is shown.
        backBtn.gameObject.SetActive(false);
        recordBtn.gameObject.SetActive(false);
		shakeBtn.GetComponent<BoxCollider>().enabled = false;

        var tp = TweenPosition.Begin(this.recordPage.gameObject, 0.3F, new Vector3(hidePos.x - SharkItOffPanel.moveWidth, hidePos.y, hidePos.z)); 
        SetTimeout.Start(()=>
        {
            backBtn.gameObject.SetActive(true);
            recordBtn.gameObject.SetActive(false);
			shakeBtn.GetComponent<BoxCollider>().enabled = true;
        }, 0.3F);
    }
	
	
	
	//播放摇一摇后的金币特效
	private void ShowEffect()
	{
		// Once the particle has loaded, it is parented to the scene's UI layer at unit scale and
		// the layer's origin.
		NguiParticle.GetParticle(10001237, null, (GameObject go) => {
			go.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
		});
	}
}
