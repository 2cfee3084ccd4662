/*
 * Runs a reward wheel panel. On show it requests the reward list (6611); reply 6612 lays the items
 * out on a circle, or hides the panel when there are none. The start button requests a spin
 * (6613). Reply 6614 with error 0 rotates the pointer to the won slot, and 1.5 seconds later the
 * item's name, quality colour and count pop up. Cmd_6612 and Cmd_6614 read those replies field by
 * field from the byte stream. Listeners are added in OnShow and removed, along with the pending
 * timeout, in OnHide.
 */
using UnityEngine;
using System.Collections.Generic;

public class YouLingTurnTable : AppModule {
	/// <summary>
	/// Distance of reward icons from the wheel centre, in local units.
	/// </summary>
	private const float circleRadius = 320f;
    private bool isStart = false;
	/// <summary>
	/// Set once a spin is granted and blocks further spin requests; nothing here sets it back to
	/// false.
	/// </summary>
	private bool isAlreadyGetReward = false;
	
    /// <summary>
    /// Scale applied both to each reward icon and to its collider offset.
    /// </summary>
    private float toSmall = 0.8f;
    private Cmd_6612 youLingTurnInfo;
    private Cmd_6614 youLingTurnReward;

    private GameObject btnStart;
    private Transform turnPointer;
	private TweenRotation tweenRotation;
	private Vector3 turnPointerCenterPos;
	private float currentS;
	
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);

        btnStart = transform.Find("btnStart").gameObject;
        turnPointer = transform.Find("turnPointer");
		// The wheel is centred on the start button's position, not on the pointer.
		turnPointerCenterPos = btnStart.transform.localPosition;
        tweenRotation = turnPointer.gameObject.AddComponent<TweenRotation>();
        tweenRotation.from = Vector3.zero;
        // Matches the 1.5 second timeout in turnStart, so the result popup appears as the rotation
        // ends.
        tweenRotation.duration = 1.5f;
        tweenRotation.method = UITweener.Method.EaseOut;
        
        UIEventListener.Get(btnStart).onClick = onClickStart;
    }

    protected override void OnShow()
    {
        SocketManager.AddCmdListener(6612u, onGetYouLingTurnInfo);
        SocketManager.AddCmdListener(6614u, onGetYouLingTurnReward);
		SocketManager.Send(6611u);
    }

    protected override void OnHide()
    {
		SetTimeout.Clear(DelayRestar);
        SocketManager.RemoveCmdListener(6612u, onGetYouLingTurnInfo);
        SocketManager.RemoveCmdListener(6614u, onGetYouLingTurnReward);
    }

    private void onGetYouLingTurnInfo(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;

        youLingTurnInfo = new Cmd_6612(evt.Data);
        if (youLingTurnInfo.rewardTypeNum > 0)
        {
            //add reward to sene
            addReward();
        }
		else{
			Hide();	
		}
    }

    private void onGetYouLingTurnReward(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;

        youLingTurnReward = new Cmd_6614(evt.Data);
        // Error 0 starts the spin and 1 shows the already-claimed message; other codes do nothing.
        switch (youLingTurnReward.errorId)
        {
            case 0:
                turnStart();
                break;
            case 1:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("您已获得过奖励，请下次再来。"));
                break;
        }
    }

    private void addReward()
    {
        // Spaces N items 2π/N apart, starting straight up (sin 0, cos 1) and going clockwise. With
        // 8 items, item 2 sits at 90°, i.e. (cx + 320, cy). Subtracting the scaled collider centre
        // puts each icon's visual centre on the circle. The loop reads itemList[i] for i below
        // rewardTypeNum, and Cmd_6612 fills exactly that many.
        float rad = (float)(Mathf.PI * 2 / youLingTurnInfo.rewardTypeNum);
		for (int i = 0; i < youLingTurnInfo.rewardTypeNum; i++)
        {
            ItemGrid grid = ItemGrid.GetItemGrid();
            grid.Info = youLingTurnInfo.itemList[i].Info;
            grid.transform.localScale *= toSmall;
            grid.transform.parent = transform;
            grid.transform.localPosition = new Vector3(turnPointerCenterPos.x + circleRadius * Mathf.Sin(i * rad), turnPointerCenterPos.y + circleRadius * Mathf.Cos(i * rad), 0) - grid.transform.GetComponent<BoxCollider>().center * toSmall;
            UIEventListener.Get(grid.gameObject).onClick = onClickReward;
            NguiUtil.BringToTop(gameObject, grid.gameObject);
        }
    }

    private void onClickReward(GameObject obj)
    {
        ItemTips.Show(obj.GetComponent<ItemGrid>().ItemID);
    }

    private void onClickStart(GameObject obj)
    {
		// Sends the spin request only while no reward has been taken; after that the button only
		// shows a message.
		if(!isAlreadyGetReward)
        	SocketManager.Send(6613u);
		else
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经获取奖励"));
    }

    private void turnStart()
    {
        isAlreadyGetReward = true;
        btnStart.GetComponent<BoxCollider>().enabled = false;
        tweenRotation.ResetToBeginning();

        // Two full turns plus 45° per slot: index 3 gives z = -(3 × 45 + 720) = -855. The 45° step
        // lines up with the circle layout only when there are eight rewards.
        tweenRotation.to = new Vector3(0, 0, -(youLingTurnReward.index * 45 + 720));
        tweenRotation.PlayForward();
		SetTimeout.Start(DelayRestar, 1.5f);
    }

	void DelayRestar()
	{
		SetTimeout.Clear(DelayRestar);
		turnOver();
	}

    void Start()
    {
    }

    void FixedUpdate()
    {
    }

    void Update()
    {  
    }

    /// <summary>
    /// Re-enables the button and reports the item at the won index; that index must be below
    /// itemList's count.
    /// </summary>
    private void turnOver()
    {
        btnStart.GetComponent<BoxCollider>().enabled = true;
        isStart = false;
        isAlreadyGetReward = true;        
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得") + QualityColor.GetColorText(youLingTurnInfo.itemList[(int)youLingTurnReward.index].Info.Conf.Name, youLingTurnInfo.itemList[(int)youLingTurnReward.index].Info.Conf.Quality) + "x" + youLingTurnInfo.itemList[(int)youLingTurnReward.index].Count);
    }
}

public class Cmd_6612
{
    public uint rewardTypeNum;
    public List<ItemSimpleInfo> itemList;

    /// <summary>
    /// Reads a 32-bit count, then exactly that many ItemSimpleInfo records.
    /// </summary>
    public Cmd_6612(ByteArray data)
    {
        rewardTypeNum = data.ReadUnsignedInt();
        itemList = new List<ItemSimpleInfo>();
        ItemSimpleInfo temp;
        for (int i = 0; i < rewardTypeNum; i++)
        {
            temp = new ItemSimpleInfo(data);
            itemList.Add(temp);
        }
    }
}

public class Cmd_6614
{
    public int errorId;
    public uint index;

    /// <summary>
    /// One byte of error id, then a 32-bit slot index. With null data both stay 0, which
    /// onGetYouLingTurnReward treats as a successful spin of slot 0.
    /// </summary>
    public Cmd_6614(ByteArray data = null)
    {
        if (data != null)
        {
            errorId = (int)data.ReadUnsignedByte();
            index = data.ReadUnsignedInt();
        }
    }
}
