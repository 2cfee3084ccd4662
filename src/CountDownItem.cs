/*
 * Shows a countdown with an optional rebirth button. GetGrid loads the prefab asynchronously and
 * passes the new component to onComplete. Setting LeftTime above zero moves the item onto the
 * scene UI layer and starts a refresh once per second. Each tick counts down and redraws the text
 * between the front and back strings. At zero the timer stops, onCountDown runs and the object is
 * destroyed, while OnUpdateTime receives the remaining seconds on every tick.
 */
using UnityEngine;
using ProtoBuf;
using ProtoMsg;
using System;

public class CountDownItem : MonoBehaviour
{
	private UILabel txt;
	
	private uint leftTime;
	
	public Action onCountDown;
	
	public Action<uint> OnUpdateTime; 	//剩余的时候
	
	private Vector3 position;
	
	private string front;
	private string back;
	
	private Transform btnReborn;
	
	//倒计时按钮类型
	/// <summary>
	/// 1: 主城
	/// 2: 阵营战
	/// </summary>
	private int type;
	
	
	public static void GetGrid (bool showBtn=false, Action<CountDownItem> onComplete=null)
	{		
		Main.Instance.StartLoad("CountDownItem",delegate(GameObject go,string name) {
			CountDownItem item = go.AddComponent<CountDownItem>();
			go.transform.Find("btnReborn").gameObject.SetActive(showBtn);
			
			if(onComplete != null){
				onComplete(item);
			}
		});
	}
	
	public void Awake ()
	{
		txt = transform.Find ("txt").GetComponent<UILabel> ();
		btnReborn = transform.Find ("btnReborn");
		
		UIEventListener.Get (btnReborn.gameObject).onClick = onClickReborn;
		transform.Find ("btnReborn/Label").gameObject.GetComponent<UILabel>().text=LanguageXml.GetLanguage("复活");
	}
	
	public int Type{
		get {
			return type;   
		}
		set {
			type = value;
		}
	}
	
	public void setTips (string front="", string back="")
	{
		this.front = front;
		this.back = back;
	}
	
	void onClickReborn (GameObject go)
	{
		// Types 1 and 2 use their own camp rebirth actions, type 4 sends a gang rebirth request,
		// and any other value falls back to the type 1 path.
		switch (type) {
		case 1:
			Alert.Show(LanguageXml.GetLanguage("是否花费50元宝立即复活？"), rebornCampImmediate, null, string.Empty, string.Empty, string.Empty);
			break;
		case 2:
			Alert.Show(LanguageXml.GetLanguage("是否花费10元宝立即复活？"), rebornCampWarImmediate, null, string.Empty, string.Empty, string.Empty);
			break;
		case 4:
			Alert.Show(LanguageXml.GetLanguage("是否花费10元宝立即复活？"), rebornGangWarImmediate, null, string.Empty, string.Empty, string.Empty);
			break; 
		default:
			Alert.Show(LanguageXml.GetLanguage("是否花费50元宝立即复活？"), rebornCampImmediate, null, string.Empty, string.Empty, string.Empty);
			break;
		}
	}
	
	void rebornCampImmediate ()
	{
		// Rebirth is requested only while more than one second remains, so confirming in the last
		// second does nothing.
		if (leftTime > 1) {
			CampWarManager.Instance.ApplyUserGoldReborn ();
		}
	}
	
	void rebornCampWarImmediate ()
	{
		if (leftTime > 1) {
			CampWarManager.Instance.ApplyUserGoldRebornInCampWar ();
		}
	}
	
	void rebornGangWarImmediate ()
	{
		if (leftTime > 1) {
			stReqGBReborn_CS msg = new stReqGBReborn_CS ();
			ProtoManager.Send (msg);
		}
	}

	public void Stop ()
	{
		// Clearing onCountDown before the destroy means a stopped countdown never fires its
		// completion callback.
		CancelInvoke ("refresh");
		onCountDown = null;
		Destroy (gameObject, 0);
	}
	
	public uint LeftTime {
		get {
			return leftTime;
		}
		set {
			leftTime = value;
			// Setting 0 starts no count; setting it again while counting only updates the
			// remaining time.
			if (leftTime > 0 && !IsInvoking ("refresh")) {
				startCount ();
			}
		}
	}
	
	public Vector3 Position {
		get {
			return position;
		}
		set {
			position = value;
			transform.localPosition = position;
		}
	}
	
	void startCount ()
	{
		transform.GetComponent<UIPanel>().depth = ModuleManager.BottomDepth;
		transform.parent = SceneManager.Instance.Scene.UILayer.transform;
		// The item is moved 300 units above its local height, which is read after reparenting.
		transform.localPosition = new Vector3 (0, transform.localPosition.y + 300, 0);
		NguiUtil.BringToTop (SceneManager.Instance.Scene.UILayer, gameObject);
		InvokeRepeating ("refresh", 0, 1);
	}
	
	void refresh ()
	{
		// Example: LeftTime 3 shows 2, 1 and 0 on the first three ticks, the first running at
		// once. The fourth tick finishes the countdown, and OnUpdateTime still receives 0 on that
		// tick.
		if (leftTime > 0) {
			leftTime--;
			txt.text = front + CommonUtil.GetCoolingTime(leftTime) + back;
			
		} else {
			CancelInvoke ("refresh");
			
			if (onCountDown != null) {
				onCountDown ();
			}
			
			Destroy (gameObject, 0.1f);
		}
		
		if (OnUpdateTime != null) {
			OnUpdateTime (leftTime);
		}
	}
}
