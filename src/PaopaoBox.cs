/*
 * Runs the bubble box window. On show it asks the server for the bubble list of the selected tab
 * (use or received) and turns each reply into PaopaoModel entries. It pages those entries six at a
 * time and asks PaopaoManager to create the current page's bubbles as children of this window. The
 * list reply and the draw reply both carry a draw count and a cooldown, which CheckCD and
 * CountCDTime turn into a greyed draw button with a countdown label. IDs of bubbles disposed while
 * the box is open are remembered, so paging does not recreate them until the next list arrives.
 * Listeners added in OnShow are removed in OnHide, which also clears the bubbles and stops the
 * countdown.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using ProtoMsg;

/// <summary>
/// 泡泡箱子
/// </summary>
public class PaopaoBox : AppModule {
	/// <summary>
	/// Tab root with "over" and "out" children; SetOver and SetOut switch which one is visible.
	/// </summary>
	Transform UseSprite;
	public Transform ReceiveSprite;
	/// <summary>
	/// Game object of the selected tab; onClickTab ignores a second click on it.
	/// </summary>
	private GameObject currentBtn;
	
	private UIButton ClearBtn;
	private UIButton BackBtn;
	private UIButton NextBtn;
	private UIButton GetBtn;
	
	private UILabel GetNumLabel;
	private UISprite GetRedSprite;
	
	/// <summary>
	/// Cooldown left before the draw button works again, decremented once per CountCDTime tick.
	/// </summary>
	private int CDTime = 0;
	/// <summary>
	/// Bubbles per page, used by RefreshPage and GetList.
	/// </summary>
	private int perNum = 6;
	
	private List<PaopaoModel> AllModelList;
	/// <summary>
	/// IDs reported by PAOPAO_DISPOSE since the last list reply; ShowCurrentPage never recreates
	/// them.
	/// </summary>
	private List<ulong> DeleteList;
	/// <summary>
	/// Page count from RefreshPage; 0 when the list is empty.
	/// </summary>
	private int pageNum = 0;
	/// <summary>
	/// Zero-based current page, reset to 0 on each list reply.
	/// </summary>
	private int index = 0;
	/// <summary>
	/// Size of the last page; it equals perNum when the total is an exact multiple, so 12 bubbles
	/// give two full pages.
	/// </summary>
	private int M = 0;
	
	private bool isUseFlag = false;
	private GuideInfo guideInfo;
	private GuideInfo getBtnGuideInfo;
	
	/// <summary>
	/// Copied onto every bubble created by PutPaopaoInBox.
	/// </summary>
	private bool isReciveTab = false;
	private GameObject guideObj;
	
	protected override void OnAwake ()
	{
		CloseButton.AddCloseButton(transform, Hide);
		guideObj = transform.Find("guideObj").gameObject;
		// The null checks keep a second GuideInfo from being added when the field is already set.
		if(guideInfo == null){
			guideInfo = transform.Find("guideObj").gameObject.AddComponent<GuideInfo>();
			guideInfo.id = 56001;
			guideInfo.transform = transform.Find("guideObj").gameObject.transform;
		}
		if(getBtnGuideInfo == null){
			getBtnGuideInfo = transform.Find("getBtn").gameObject.AddComponent<GuideInfo>();
			getBtnGuideInfo.id = 56003;
			getBtnGuideInfo.transform = transform.Find("getBtn").gameObject.transform;
		}
		PaopaoManager.AddEventListener(PaopaoEvent.PAOPAO_OPEN, OnPaopaoOpenClick);
		transform.Find ("useBtnSprite/over/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("可使用泡泡");
		transform.Find ("useBtnSprite/out/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("可使用泡泡");
		transform.Find ("receiveBtnSprite/over/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("已收到泡泡");
		transform.Find ("receiveBtnSprite/out/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("已收到泡泡");
	}

	protected override void OnShow ()
	{
		// Paired with ShowOrHidePaopaoOnUI(true) in OnHide.
		PaopaoManager.Instance.ShowOrHidePaopaoOnUI(false);
		// The lists are rebuilt before any request is sent, so OnPaopaoList always has them ready.
		AllModelList = new List<PaopaoModel>();
		DeleteList = new List<ulong>();
		index = 0;
		
		// These listeners must be in place before onClickTab sends the first list request at the
		// end of OnShow.
		ProtoManager.AddMsgListener<stRetBubbleBox_SC>(OnPaopaoList);
		ProtoManager.AddMsgListener<stRetBubbleError_SC>(OnError);
		
		ProtoManager.AddMsgListener<stRetBubbleRand_SC>(OnGetNum);
		ProtoManager.AddMsgListener<stRetBubbleRP_SC>(onRedPoint);
		PaopaoManager.AddEventListener(PaopaoEvent.BACK_IN_BOX, OnBackInBox);
		PaopaoManager.AddEventListener(PaopaoEvent.PAOPAO_DISPOSE, OnPaopaoDispose);
		
		
		UseSprite = transform.Find("useBtnSprite");
		ReceiveSprite = transform.Find("receiveBtnSprite");
		ClearBtn = CommonUtil.GetComponent<UIButton>(transform, "clearBtn");
		NextBtn = CommonUtil.GetComponent<UIButton>(transform, "nextBtn");
		BackBtn = CommonUtil.GetComponent<UIButton>(transform, "backBtn");
		GetBtn = CommonUtil.GetComponent<UIButton>(transform, "getBtn");
		
		// Shows either the draw prompt or the cooldown countdown, as set by CheckCD and
		// CountCDTime.
		GetNumLabel = CommonUtil.GetComponent<UILabel>(GetBtn.transform, "Label");
		GetNumLabel.text = LanguageXml.GetLanguage("发起泡泡交友");
		GetRedSprite = CommonUtil.GetComponent<UISprite>(GetBtn.transform, "Sprite");
		
		// Both tabs share one handler, which tells them apart by game object.
		UIEventListener.Get(UseSprite.gameObject).onClick = onClickTab;
		UIEventListener.Get(ReceiveSprite.gameObject).onClick = onClickTab;
		
		UIEventListener.Get(ClearBtn.gameObject).onClick = ClearHandler;
		UIEventListener.Get(NextBtn.gameObject).onClick = NextHandler;
		UIEventListener.Get(BackBtn.gameObject).onClick = BackHandler;
		
		UIEventListener.Get(GetBtn.gameObject).onClick = OnGetHandler;
		
		// currentBtn is cleared first so this call always selects the use tab and requests its list.
		currentBtn = null;
		onClickTab(UseSprite.gameObject);
	}

	protected override void OnClose ()
	{
	}
	
	/// <summary>
	/// Handled only while visible. Flag 0 replaces the RedPoint on the received tab (the old one is
	/// destroyed, then a new one added); any other flag just removes it.
	/// </summary>
	private void onRedPoint(BaseEvent e){
		ProtoEvent pe = e as ProtoEvent;
		stRetBubbleRP_SC cmdInfo = pe.GetData<stRetBubbleRP_SC>();
		
		if(IsHide){
			return;
		}
		if (ReceiveSprite != null) 
		{
			if (cmdInfo.flag == 0) 
			{
				GameObject.Destroy(ReceiveSprite.GetComponent<RedPoint>());
				if (ReceiveSprite.gameObject != null) 
				{
					ReceiveSprite.gameObject.AddComponent<RedPoint>();
				}
			}
			else 
			{
				GameObject.Destroy(ReceiveSprite.GetComponent<RedPoint>());
			}
		}
	}
	
	/// <summary>
	/// Codes 5, 6 and 7 each show a three-second pop-up; any other code shows nothing.
	/// </summary>
	private void OnError(BaseEvent e){
		ProtoEvent pe = e as ProtoEvent;
		stRetBubbleError_SC cmdInfo = pe.GetData<stRetBubbleError_SC>();
		switch(cmdInfo.err_code){
		case 5:
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有泡泡啦，请明天再来试试吧！~~o~~"), 3f);
			break;
		case 6:
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("泡泡箱已满啦，请使用掉一些吧！~~o~~"), 3f);
			break;
		case 7:
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("哎呀，没有泡泡了，请稍后再来试试哟。~~"), 3f);
			break;
		}
	}
	
	private void SetOver(Transform tran){
		tran.Find("over").gameObject.SetActive(true);
		tran.Find("out").gameObject.SetActive(false);
	}
	private void SetOut(Transform tran){
		tran.Find("over").gameObject.SetActive(false);
		tran.Find("out").gameObject.SetActive(true);
	}

	/// <summary>
	/// Removing the message and event listeners stops replies from touching this hidden window.
	/// Clearing the interval stops CountCDTime from running after the box closes.
	/// </summary>
	protected override void OnHide ()
	{
		base.OnHide ();
		ProtoManager.RemoveMsgListener<stRetBubbleBox_SC>(OnPaopaoList);
		ProtoManager.RemoveMsgListener<stRetBubbleError_SC>(OnError);
		ProtoManager.RemoveMsgListener<stRetBubbleRand_SC>(OnGetNum);
		ProtoManager.RemoveMsgListener<stRetBubbleRP_SC>(onRedPoint);
		PaopaoManager.RemoveEventListener(PaopaoEvent.BACK_IN_BOX, OnBackInBox);
		PaopaoManager.RemoveEventListener(PaopaoEvent.PAOPAO_DISPOSE, OnPaopaoDispose);
		PaopaoManager.RemoveEventListener(PaopaoEvent.PAOPAO_OPEN, OnPaopaoOpenClick);
		PaopaoManager.Instance.RemoveAll(true);
		PaopaoManager.Instance.ShowOrHidePaopaoOnUI(true);
		
		SetInterval.Clear(CountCDTime);
		
		// 关闭指导框
		GuideManager.Instance.HideTipsGuide();
	}
	
	/// <summary>
	/// Clear runs only as the Alert callback, so the clear request goes out only after the prompt.
	/// </summary>
	private void ClearHandler(GameObject obj){
		Alert.Show(LanguageXml.GetLanguage("是否删除所有聊天泡泡？"), Clear);
	}
	private void Clear(){
		stReqBubbleBoxClear_CS cmdInfo = new stReqBubbleBoxClear_CS();
		ProtoManager.Send(cmdInfo);
	}
	/// <summary>
	/// Moves forward one page and pins index at pageNum - 1; RestPageBtn greys Next on the last
	/// page.
	/// </summary>
	private void NextHandler(GameObject obj){
		index ++;
		if(index == pageNum){
			index = pageNum - 1;
		}
		ShowCurrentPage();
	}
	/// <summary>
	/// Moves back one page, never below 0.
	/// </summary>
	private void BackHandler(GameObject obj){
		index --;
		if(index < 0){
			index = 0;
		}
		ShowCurrentPage();
	}
	/// <summary>
	/// The selected tab gets its "over" state. The use tab shows the draw button, the received tab
	/// shows the clear button, and each sends its own list request.
	/// </summary>
	private void onClickTab(GameObject obj){
		if(obj == currentBtn){
			return;
		}
		currentBtn = obj;
		if(obj == UseSprite.gameObject){
			SetOver(UseSprite);
			SetOut(ReceiveSprite);
			ClearBtn.gameObject.SetActive(false);
			GetBtn.gameObject.SetActive(true);
			isReciveTab = false;
			ShowUseList();
		}else{
			SetOver(ReceiveSprite);
			SetOut(UseSprite);
			ClearBtn.gameObject.SetActive(true);
			GetBtn.gameObject.SetActive(false);
			isReciveTab = true;
			ShowReceiveList();
		}
		
		// 关闭指导框
		GuideManager.Instance.HideTipsGuide();
	}
	/// <summary>
	/// Sends a draw request and, while a guide runs, marks the button's GuideInfo as clicked.
	/// </summary>
	private void OnGetHandler(GameObject obj){
		stReqBubbleRand_CS cmdInfo = new stReqBubbleRand_CS();
		ProtoManager.Send(cmdInfo);
		
		UpdateGuideInfo(obj);
	}
	
	/// <summary>
	/// Stores the draw count on PaopaoManager and restarts the cooldown display from the reply's
	/// time.
	/// </summary>
	private void OnGetNum(BaseEvent e){
		ProtoEvent pe = e as ProtoEvent;
		stRetBubbleRand_SC cmdInfo = pe.GetData<stRetBubbleRand_SC>();
		PaopaoManager.Instance.CountTime = cmdInfo.rand_count;
		CDTime = (int)cmdInfo.rand_time;
		CheckCD();
	}
	
	
	/// <summary>
	/// Flag 1 asks for the usable list; the reply arrives in OnPaopaoList.
	/// </summary>
	private void ShowUseList(){
		isUseFlag = true;
		stReqBubbleBox_CS cmdInfo = new stReqBubbleBox_CS();
		cmdInfo.flag = 1;
		ProtoManager.Send(cmdInfo);
	}
	
	/// <summary>
	/// Flag 2 asks for the received list.
	/// </summary>
	private void ShowReceiveList(){
		isUseFlag = false;
		stReqBubbleBox_CS cmdInfo = new stReqBubbleBox_CS();
		cmdInfo.flag = 2;
		ProtoManager.Send(cmdInfo);
	}
	
	/// <summary>
	/// Resets to page 0, drops old models, disposed IDs and shown bubbles, then rebuilds the models
	/// in the server's order. RefreshPage then draws the first page.
	/// </summary>
	private void OnPaopaoList(BaseEvent e){
		index = 0;
		AllModelList.Clear();
		DeleteList.Clear();
		PaopaoManager.Instance.RemoveAll(true);
		ProtoEvent pe = e as ProtoEvent;
		stRetBubbleBox_SC cmdInfo = pe.GetData<stRetBubbleBox_SC>();
		PaopaoManager.Instance.CountTime = cmdInfo.rand_count;
		CDTime = (int)cmdInfo.rand_time;
		CheckCD();
		int total = cmdInfo.bubble_list.Count;
		for (int i = 0; i < total; i++) {
			stNotifyBubble_SC nBc = cmdInfo.bubble_list[i];
			PaopaoModel info = new PaopaoModel(nBc);
			AllModelList.Add(info);
		}
		RefreshPage();
		if(isUseFlag){
			
		}
	}
	
	/// <summary>
	/// Skipped while hidden, so no countdown starts then.
	/// </summary>
	private void CheckCD(){
		if(IsHide){
			return;
		}
		// With no cooldown the button is restored at once; CountCDTime restores it when a
		// countdown ends.
		if(CDTime > 0){
			NguiUtil.SetGreyAndBoxCollider(GetBtn.gameObject, true);
			// The label is the formatted remaining time followed by the localized suffix.
			GetNumLabel.text = StringUtil.WatchFormat((uint)CDTime, false) + LanguageXml.GetLanguage("后重新抽取");
			SetInterval.Start(CountCDTime, 1, true);
		}else{
			NguiUtil.SetGreyAndBoxCollider(GetBtn.gameObject, false);
			GetNumLabel.text = LanguageXml.GetLanguage("发起泡泡交友");
		}
	}
	
	/// <summary>
	/// Each tick takes one off CDTime. Starting from 3, the first two ticks keep the button grey;
	/// the third reaches 0, re-enables it and stops the interval.
	/// </summary>
	private void CountCDTime(){
		CDTime --;
		if(CDTime <= 0){
			NguiUtil.SetGreyAndBoxCollider(GetBtn.gameObject, false);
			GetNumLabel.text = LanguageXml.GetLanguage("发起泡泡交友");
			SetInterval.Clear(CountCDTime);
		}else{
			NguiUtil.SetGreyAndBoxCollider(GetBtn.gameObject, true);
			GetNumLabel.text = StringUtil.WatchFormat((uint)CDTime, false) + LanguageXml.GetLanguage("后重新抽取");
		}
	}
	
	/// <summary>
	/// Clears every bubble on screen, clamps index to the last page, then creates the page's
	/// bubbles.
	/// </summary>
	private void ShowCurrentPage(){
		RestPageBtn();
		PaopaoManager.Instance.RemoveAll(true);
		if(index > pageNum - 1){
			index = pageNum - 1;
		}
		List<PaopaoModel> _list = GetList(index);
		if(_list == null){
			return;
		}
		int total = _list.Count;
		for (int i = 0; i < total; i++) {
			PaopaoModel m = _list[i];
			// Skips bubbles already on the UI, such as one returned through BACK_IN_BOX, and those
			// disposed since the last list.
			if(!PaopaoManager.Instance.IsUIContainPaopao(m.ID) && !DeleteList.Contains(m.ID)){
				PutPaopaoInBox(m);
			}
		}
	}
	
	/// <summary>
	/// With 3 pages and index 0, Next stays active and Back is greyed; with no pages both are
	/// greyed.
	/// </summary>
	private void RestPageBtn(){
		if(pageNum == 0){
			NguiUtil.SetGreyAndBoxCollider(NextBtn.gameObject, true);
			NguiUtil.SetGreyAndBoxCollider(BackBtn.gameObject, true);
			return;
		}
		bool canTurn = (index < pageNum - 1);
		NguiUtil.SetGreyAndBoxCollider(NextBtn.gameObject, !canTurn);
		
		canTurn = index > 0;
		NguiUtil.SetGreyAndBoxCollider(BackBtn.gameObject, !canTurn);
	}
	
	
	/// <summary>
	/// Returns null when there are no pages. With 14 bubbles, page 2 is the last page, so this
	/// takes GetRange(12, 2).
	/// </summary>
	private List<PaopaoModel> GetList(int page){
		if(pageNum == 0){
			return null;
		}
		int k = 0;
		if(page == pageNum - 1){
			k = M;
		}else{
			k = perNum;
		}
		List<PaopaoModel> list = AllModelList.GetRange(page * perNum, k);
		return list;
	}
	
	/// <summary>
	/// The callback gives up if no object came back or this window's transform is gone. Otherwise
	/// it marks the bubble as boxed, records the tab, parents it here and lifts its panel to
	/// AlertDepth.
	/// </summary>
	private void PutPaopaoInBox(PaopaoModel info){
		PaopaoManager.Instance.CreatePaopao(info, true, 
			(GameObject obj)=>{
				if(obj == null){
					return;
				}
				if(transform == null){
					return;
				}
				BasePaopao b = obj.GetComponent<BasePaopao>();
				b.IsInBox = true;
				b.IsInReciveTab = isReciveTab;
				obj.transform.parent = transform;
				obj.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
		}
		);
	}
	
	/// <summary>
	/// Puts a returned bubble straight back into the box, without checking the page or DeleteList.
	/// </summary>
	private void OnBackInBox(BaseEvent e){
		PaopaoEvent be = e as PaopaoEvent;
		PutPaopaoInBox(be.Info);
	}
	
	/// <summary>
	/// While a functional guide runs, marks the guideObj step as clicked.
	/// </summary>
	private void OnPaopaoOpenClick(BaseEvent e){
		if(GuideManager.Instance.isFuncGuideRuning && guideInfo != null){
			guideInfo.isClick = true;
		}
	}
	
	private void UpdateGuideInfo(GameObject obj){
		if(GuideManager.Instance.isFuncGuideRuning){
			GuideInfo _c = obj.GetComponent<GuideInfo>();
			if(_c != null){
				_c.isClick = true;
			}
		}
	}
	
	/// <summary>
	/// The ID stays in DeleteList until the next list reply clears it.
	/// </summary>
	private void OnPaopaoDispose(BaseEvent e){
		PaopaoEvent be = e as PaopaoEvent;
		DeleteList.Add(be.Info.ID);
	}
	
	private void RefreshPage(){
		Debug.Log("paopao num:" + AllModelList.Count + "|" + pageNum +LanguageXml.GetLanguage("页"));
		// 14 bubbles give ceil(14 / 6) = 3 pages, and M = 14 % 6 = 2.
		pageNum = (int)Mathf.Ceil(AllModelList.Count / (float)perNum);
		M = AllModelList.Count % perNum;
		// A remainder of 0 means the last page is full; 12 bubbles give 2 pages with M = 6.
		if(M == 0){
			M = perNum;
		}
		ShowCurrentPage();
	}
	
	/// <summary>
	/// Resets the draw count held on PaopaoManager.
	/// </summary>
	protected override void OnDestroy ()
	{
		base.OnDestroy();
		PaopaoManager.Instance.CountTime = 0;
	}
}
