/*
 * Shows a single modal alert at a time. Static Show instantiates the UI_ALARM prefab from
 * Resources, fills it through ShowAlarm, raises its panel above other modules and announces
 * "show". While the static instance is set, further Show calls return without displaying anything;
 * OnHide clears it and announces "hide". Either OK button runs the stored callback and then hides
 * the alert when isHideModule is set.
 */
using System;
using UnityEngine;

/// <summary>
/// 显示alarm面板
/// </summary>
public class Alarm : AppModule
{
    /// <summary>
    /// Static initializers run when the type is first used, so these texts are localized once with
    /// whatever language data is loaded at that moment.
    /// </summary>
    public static string NeedDownloadClientMsg = LanguageXml.GetLanguage("遊戲不是最新版本，請更新遊戲，並重試。");
    public static string NeedUpdateClientMsg = LanguageXml.GetLanguage("當前更新大小$num。");//当前更新大小$num。
    public static string CONFIRM = LanguageXml.GetLanguage("確定");//确定
    public static string CHECK_NET = LanguageXml.GetLanguage("網路異常，請檢查您的網路。");//网路异常，请检查您的网路。

    /// <summary>
    /// Non-null while an alert is up; Show drops any new message until OnHide resets it.
    /// </summary>
    private static GameObject alertGo;
    private System.Action okCallback;
    private bool isHideModule;

    /// <summary>
    /// 显示
    /// </summary>
    public static void Show(string message, System.Action onOk = null, string notice = "", string okLabel = "", bool okVipColor=false, bool isCanDestroy = true, bool isHide = true)
    {
        if (alertGo != null)
        {
            return;
        }

        // The prefab's AppModule must be an Alarm, or the cast below throws.
        alertGo = (GameObject)GameObject.Instantiate(Resources.Load("FixedModule/Prefabs/" + ModuleEnum.UI_ALARM));
        if (okLabel == string.Empty)
        {
            okLabel = LanguageXml.GetLanguage("确 定");
        }
        Alarm module = (Alarm)alertGo.GetComponent<AppModule>();
        module.ShowAlarm(message, onOk, notice, okLabel, okVipColor, isHide);

        UIPanel panel = alertGo.GetComponent<UIPanel>();
        panel.depth = ModuleManager.AlertDepth;
        panel.sortingOrder = 10;
        // A non-destroyable alert survives scene loads and stays up until it is hidden.
        if (!isCanDestroy)
        {
            GameObject.DontDestroyOnLoad(alertGo);
        }

        ModuleManager.DispathcEvent(new ModuleEvent("show", ModuleEnum.UI_ALERT));
    }

    protected override void OnAwake()
    {
        UIEventListener.Get(transform.Find("okBtn").gameObject).onClick = OnOkClick;
        UIEventListener.Get(transform.Find("okBtn_1").gameObject).onClick = OnOkClick;
    }

    protected override void OnHide()
    {
        // Clearing the static here is what allows the next Show call to create an alert.
        alertGo = null;

        ModuleManager.DispathcEvent(new ModuleEvent("hide", ModuleEnum.UI_ALERT));

        base.OnHide();

    }

    /// <summary>
    /// Both buttons get the same label; okVipColor selects which one is visible, okBtn_1 when true
    /// and okBtn when false, so exactly one shows.
    /// </summary>
    public void ShowAlarm(string message, System.Action onOk = null, string notice = "", string okLabel = "" , bool okVipColor = false, bool isHide = true)
    {
        bool b = true;
        base.Show(null);

        this.okCallback = onOk;
        this.isHideModule = isHide;
        UILabel _label = CommonUtil.GetComponent<UILabel>(transform, "label");
        TextureLoader.SetUILabel(_label);
        _label.text = message;

        _label = CommonUtil.GetComponent<UILabel>(transform, "okBtn/Label");
        TextureLoader.SetUILabel(_label);
        _label.text = okLabel;
        _label = CommonUtil.GetComponent<UILabel>(transform, "okBtn_1/Label");
        TextureLoader.SetUILabel(_label);
        _label.text = okLabel;
        transform.Find("okBtn").gameObject.SetActive(!okVipColor);
        transform.Find("okBtn_1").gameObject.SetActive(okVipColor == b);

        CommonUtil.GetComponent<UILabel>(transform, "noticeLabel").text = notice;
    }

    /// <summary>
    /// The callback runs before the hide, and when isHide was false the alert stays open after the
    /// click.
    /// </summary>
    private void OnOkClick(GameObject obj)
    {
        if (okCallback != null)
        {
            okCallback();
        }

        if (isHideModule)
        {
            Hide();
        }
    }

    protected override void OnClose()
    {

    }
}
