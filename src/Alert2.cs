/*
 * Variant of Alert that adds a check box with caller-supplied text. Show always loads UI_ALERT_2
 * through the loader, with no single-instance check. It fills the dialog through the base
 * ShowAlert, then sets the box text. IsBoxSelected reads the box state back.
 */
using System;
using UnityEngine;

public class Alert2 : Alert
{
	public static void Show(string message, string boxText, Action onOk = null, Action onCancel = null, string notice = "", string okLabel = "", string cancelLabel = "", bool okVipColor = false, bool cancelVipColor = false, Action<Alert2> onComplete = null)
	{
	    Main.Instance.StartLoad("UI_ALERT_2", (go, name) =>
	    {
            if (okLabel == string.Empty)
            {
                okLabel = LanguageXml.GetLanguage("确 定");
            }
            if (cancelLabel == string.Empty)
            {
                cancelLabel = LanguageXml.GetLanguage("取 消");
            }
	        var alert = (Alert2)go.GetComponent<AppModule>();
	        // This overload fills buttons and labels through the base ShowAlert, then finds the
	        // "checkBox" child.
	        alert.ShowAlert(message, boxText, onOk, onCancel, notice, okLabel, cancelLabel, okVipColor, cancelVipColor);
	        UIPanel panel = go.GetComponent<UIPanel>();
	        panel.depth = ModuleManager.AlertDepth;
	        
	        if (onComplete != null)
			{
				onComplete(alert);
			}
			
		});
	}
	
	protected override void OnAwake()
	{
		base.OnAwake();
	}
	
	private ChatCheckBox box;
	
	public void ShowAlert(string message, string boxText, Action onOk = null, Action onCancel = null, string notice = "", string okLabel = "", string cancelLabel = "", bool okVipColor = false, bool cancelVipColor = false)
	{		
		ShowAlert(message, onOk, onCancel, notice, okLabel, cancelLabel, okVipColor, cancelVipColor);
		
		box = CommonUtil.GetComponent<ChatCheckBox>(transform, "checkBox");
		box.Text = boxText;
	}
	
	/// <summary>
	/// Reads the box cached by ShowAlert, so it can only be used after ShowAlert has run.
	/// </summary>
	public bool IsBoxSelected
	{
		get
		{
			return box.Selected;
		}
	}
}
