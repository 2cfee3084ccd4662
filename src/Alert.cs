/*
 * Shows one modal confirm dialog built on AppModule. The static Show checks the shared alertGo
 * field. It then builds the panel from the UI_ALERT resource prefab, or, when a notice is given,
 * from the loader's UI_ALERT_1. One shared setup step then fills the labels, stores the callbacks,
 * sets the panel depth and dispatches a "show" module event. A button click hides the module,
 * whose OnHide clears alertGo and dispatches "hide", and then runs the stored callback once.
 * ShowExitApplication is a preset whose OK action exits the application and whose panel is raised
 * above the normal alert depth.
 */
using System;
using UnityEngine;

public class Alert : AppModule
{
	public static string COMFIRM = LanguageXml.GetLanguage("確 定");
	public static string CANCEL = LanguageXml.GetLanguage("取 消");
	
	/// <summary>
	/// Holds the alert created from the UI_ALERT prefab. While it is non-null, Show returns without
	/// opening another, and OnHide resets it to null.
	/// </summary>
	private static GameObject alertGo;
	
	private Action okCallback;
	private Action cancelCallback;
	private Action noticeFunCallBack;
	
	private UISprite alertBg;
	private UILabel msgTxt;
	private UILabel okTxt;
	private UILabel okTxt1;
	private UILabel cancelTxt;
	private UILabel cancelTxt1;
	private GameObject okBtn;
	private GameObject okBtn1;
	private GameObject cancelBtn;
	private GameObject cancelBtn1;
    private Transform rightTag;
	
	public static void ShowExitApplication(string message = "", Action onCancel = null)
	{
		if (message == string.Empty)
		{
			message = LanguageXml.GetLanguage("确定要离开当前游戏？");
		}
		// The onComplete hook runs after the shared setup has set depth to AlertDepth, so these
		// values replace it. A depth one above SuperDepth and a render queue starting at 6000 put
		// the exit prompt over other modules.
		Show(message, GeneralUtils.ExitApplication, onCancel, string.Empty, string.Empty, string.Empty, false, false, null, false, (alert) =>
		     {
				UIPanel panel = alert.GetComponent<UIPanel>();
				panel.depth = ModuleManager.SuperDepth + 1;
				panel.renderQueue = UIPanel.RenderQueue.StartAt;
				panel.startingRenderQueue = 6000;
			});
	}
	
	public static void Show(string message, Action onOk = null, Action onCancel = null, string notice = "", string okLabel = "", string cancelLabel = "", bool okVipColor = false, bool cancelVipColor = false, Action noticeFun = null, bool isAddCloseBtn = false, Action<Alert> onComplete = null)
	{
		// Only one prefab alert at a time: a second call while one is open is dropped, together
		// with its callbacks.
		if(alertGo != null)
		{
			return;
		}
		// Shared setup for both creation paths. It runs at once for the prefab, or inside the
		// loader callback for UI_ALERT_1. Empty labels fall back to the localized confirm and
		// cancel texts.
		Action<GameObject> update = (go) =>
	   {
		if (okLabel == string.Empty)
		{
		 okLabel = COMFIRM;
		}
		if (cancelLabel == string.Empty)
		{
		 cancelLabel = CANCEL;
		}
		// The module component is cast to Alert, so the loaded object must carry an Alert or a
		// subclass.
		var alert = (Alert)go.GetComponent<AppModule>();
		alert.ShowAlert(message, onOk, onCancel, notice, okLabel, cancelLabel, okVipColor, cancelVipColor, noticeFun);
		UIPanel panel = go.GetComponent<UIPanel>();
		panel.depth = ModuleManager.AlertDepth;
		panel.sortingOrder = 10;		
		if (isAddCloseBtn)
		{
		 CloseButton.AddCloseButton(go.transform, alert.Hide);
		}
		//提示界面显示
		ModuleManager.DispathcEvent(new ModuleEvent("show", ModuleEnum.UI_ALERT)); 
		if (onComplete != null)
		{
		 onComplete(alert);
		}
	   };
	    if (notice == string.Empty)
	    {
	        var prefab = Resources.Load("FixedModule/Prefabs/UI_ALERT");
	        alertGo = Instantiate(prefab) as GameObject;
	        update(alertGo);
	    }
	    else
	    {
	        Main.Instance.StartLoad("UI_ALERT_1", (go, name) =>
	        {
	            update(go);
	        });
	    }
	}
	
	protected override void OnAwake()
	{
        isTryGC = false;
        alertBg = this.transform.Find("alertBg").gameObject.GetComponent<UISprite>();
		msgTxt = CommonUtil.GetComponent<UILabel>(transform, "label");
		okTxt = CommonUtil.GetComponent<UILabel>(transform, "okBtn/Label");
		okTxt1 = CommonUtil.GetComponent<UILabel>(transform, "okBtn_1/Label");
		cancelTxt = CommonUtil.GetComponent<UILabel>(transform, "cancelBtn/Label");
		cancelTxt1 = CommonUtil.GetComponent<UILabel>(transform,  "cancelBtn_1/Label");
		okBtn = transform.Find("okBtn").gameObject;
		okBtn1 = transform.Find("okBtn_1").gameObject;
		cancelBtn = transform.Find("cancelBtn").gameObject;
		cancelBtn1 = transform.Find("cancelBtn_1").gameObject;
		// The plain and "_1" variants of each button share one handler, so the callback fires
		// whichever variant ShowAlert made visible.
		UIEventListener.Get(okBtn).onClick = OnOkClick;
        UIEventListener.Get(okBtn1).onClick = OnOkClick;
		UIEventListener.Get(cancelBtn).onClick = OnCancelClick;
		UIEventListener.Get(cancelBtn1).onClick = OnCancelClick;
		TextureLoader.SetUISpriteAndLabel(transform, "UI_ALERT");
	}
	
	protected override void OnHide()
	{
		alertGo = null;
		ModuleManager.DispathcEvent(new ModuleEvent("hide", ModuleEnum.UI_ALERT));
		base.OnHide();
	}
	
	public void ShowAlert(string message, Action onOk = null, Action onCancel = null, string notice = "", string okLabel = "", string cancelLabel = "", bool okVipColor = false, bool cancelVipColor = false, Action noticeFun = null, object data = null)
	{
		bool show = true;

		base.Show(data);
		
        okCallback = onOk;
		cancelCallback = onCancel;
        noticeFunCallBack = noticeFun;
		UpdateMsg(message);
		okTxt.text = okLabel;
		okTxt1.text = okLabel;
		cancelTxt.text = cancelLabel;
		cancelTxt1.text = cancelLabel;
		
		// Exactly one button of each pair is active. For example, okVipColor true hides okBtn and
		// shows okBtn_1, and false does the reverse. Both labels get the same text, so whichever
		// button shows is filled.
		okBtn.SetActive(!okVipColor);
		okBtn1.SetActive(okVipColor == show);
		
		cancelBtn.SetActive(!cancelVipColor);
		cancelBtn1.SetActive(cancelVipColor == show);

        // An empty notice leaves the noticeLabel text as the prefab has it.
        if (notice != string.Empty)
        {
            CommonUtil.GetComponent<UILabel>(transform, "noticeLabel").text = notice;
        }

        // With a notice callback the OKBox toggle is shown, and its tick (rightTag) is cached for
        // noticeClick.
        if (noticeFunCallBack != null)
        {
            (this.transform.Find("OKBox")).gameObject.SetActive(true);
            rightTag = this.transform.Find("OKBox/rightTag");
            UIEventListener.Get((this.transform.Find("OKBox")).gameObject).onClick = noticeClick;
        }
		
	}
	
	public void SetAlertBgAlpha(float value)
	{
		alertBg.alpha = value;
	}
	
	public void UpdateMsg(string message)
	{
		msgTxt.text = message;
	}
	
	private void OnOkClick(GameObject obj)
	{
		// Hide runs first, so OnHide has already cleared alertGo when the callback runs, and a
		// callback that opens another alert is not blocked. Clearing the field afterwards means a
		// repeated click runs it only once.
		Hide();
		if (okCallback != null)
		{
			okCallback();
	        okCallback = null;
		}
	}

	/// <summary>
	/// Virtual so subclasses can change cancel handling. It keeps the same hide-then-invoke-once
	/// order as OnOkClick.
	/// </summary>
	protected virtual void OnCancelClick(GameObject obj)
	{
		Hide();
	    if (cancelCallback != null)
	    {
	        cancelCallback();
            cancelCallback = null;
	    }
	}

    private void noticeClick(GameObject obj)
    {
        this.noticeFunCallBack();
        // Each click runs the callback and flips the tick's visibility, so the box acts as an
        // on/off toggle.
        rightTag.gameObject.SetActive(!rightTag.gameObject.activeSelf);
    }
}

class AlertType
{
	public const int DUAN_ZAO_ALERT = 0;      //锻造提醒
	public const int RONG_LIAN_ALERT = 1;      //熔炼提醒
}
