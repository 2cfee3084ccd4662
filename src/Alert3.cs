/*
 * One-button notice dialog that reuses the UI_ALERT prefab. Show instantiates the prefab, disables
 * its Alert component and adds an Alert3 beside it. Alert3 centres the OK buttons, hides both
 * cancel buttons and wires the OK clicks. A static alertGo allows one instance at a time and is
 * cleared in OnHide, which also dispatches a "hide" module event.
 */
using System;
using UnityEngine;

public class Alert3 : AppModule
{
    public static string COMFIRM = LanguageXml.GetLanguage("確 定");
    public static string CANCEL = LanguageXml.GetLanguage("取 消");

    /// <summary>
    /// Separate from Alert.alertGo, so an Alert3 and an Alert can be open at the same time.
    /// </summary>
    private static GameObject alertGo;

    private Action okCallback;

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

    public static void Show(string message, Action onOk = null, string okLabel = "")
    {
        if (alertGo != null)
        {
            return;
        }

        Action<GameObject> update = (go) =>
        {
            if (okLabel == string.Empty)
            {
                okLabel = COMFIRM;
            }
            // The prefab's own Alert is disabled rather than removed. Alert3 is added next to it
            // and drives the same child widgets.
            var alert = go.GetComponent<Alert>();
            alert.enabled = false;
            var alert3 = go.AddComponent<Alert3>();
            alert3.ShowAlert(message, onOk, okLabel);
            UIPanel panel = go.GetComponent<UIPanel>();
            panel.depth = ModuleManager.AlertDepth;
            panel.sortingOrder = 10;
            //提示界面显示
            ModuleManager.DispathcEvent(new ModuleEvent("show", ModuleEnum.UI_ALERT));
        };

        var prefab = Resources.Load("FixedModule/Prefabs/UI_ALERT");
        alertGo = Instantiate(prefab) as GameObject;
        update(alertGo);
    }

    protected override void OnAwake()
    {
        isTryGC = false;
        alertBg = this.transform.Find("alertBg").gameObject.GetComponent<UISprite>();
        msgTxt = CommonUtil.GetComponent<UILabel>(transform, "label");
        okTxt = CommonUtil.GetComponent<UILabel>(transform, "okBtn/Label");
        okTxt1 = CommonUtil.GetComponent<UILabel>(transform, "okBtn_1/Label");
        cancelTxt = CommonUtil.GetComponent<UILabel>(transform, "cancelBtn/Label");
        cancelTxt1 = CommonUtil.GetComponent<UILabel>(transform, "cancelBtn_1/Label");
        okBtn = transform.Find("okBtn").gameObject;
        // Only x is reset to 0 and the prefab's y is kept, so the OK button sits centred. okBtn_1
        // takes okBtn's y, so both variants line up.
        okBtn.transform.localPosition = new Vector3(0, okBtn.transform.localPosition.y, 0);
        okBtn1 = transform.Find("okBtn_1").gameObject;
        okBtn1.transform.localPosition = new Vector3(0, okBtn.transform.localPosition.y, 0);
        cancelBtn = transform.Find("cancelBtn").gameObject;
        // Cancel buttons are hidden and never wired, so OK is the only button left to close the
        // dialog.
        cancelBtn.SetActive(false);
        cancelBtn1 = transform.Find("cancelBtn_1").gameObject;
        cancelBtn1.SetActive(false);
        UIEventListener.Get(okBtn).onClick = OnOkClick;
        UIEventListener.Get(okBtn1).onClick = OnOkClick;
        TextureLoader.SetUISpriteAndLabel(transform, "UI_ALERT");
    }

    protected override void OnHide()
    {
        alertGo = null;
        ModuleManager.DispathcEvent(new ModuleEvent("hide", ModuleEnum.UI_ALERT));
        base.OnHide();
    }

    public void ShowAlert(string message, Action onOk = null, string okLabel = "")
    {
        // data here is an inherited member, passed back into the base Show.
        base.Show(data);
        okCallback = onOk;
        UpdateMsg(message);
        okTxt.text = okLabel;
        okTxt1.text = okLabel;
    }

    public void SetAlertBgAlpha(float value)
    {
        alertBg.alpha = value;
    }

    public void UpdateMsg(string message)
    {
        msgTxt.text = message;
    }

    /// <summary>
    /// Unlike Alert, the callback runs before Hide and is not cleared afterwards.
    /// </summary>
    private void OnOkClick(GameObject obj)
    {
        if (okCallback != null)
        {
            okCallback();
        }
        Hide();
    }
}
