using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The new-player guide. The guide table (Xml/guide, GuideConfig) lists the guides in order:
/// &lt;guide id="N"&gt; with &lt;step target="G" dir="right" label="..." mask="1"/&gt; children, where G is the
/// id of a GuideInfo that a screen put on the button to press (GuideUtils.AddGuideInfo). The
/// player's next guide is kept per role (PlayerPrefs); Setup reads it on the first city load.
/// While a guide runs (isFuncGuideRuning) the arrow points at the current step's button; the step
/// is done when the button's GuideInfo reports a click (GuideUtils.UpdateGuideInfo), and the guide
/// when its last step is. After the table's last guide the guide is over.
/// ShowTipsGuide/HideTipsGuide show a separate one-off hint arrow for screens.
/// </summary>
public class GuideManager
{
    private const string SAVE_KEY = "GUIDE_NEXT_ID_";

    /// <summary>
    /// A running guide: its id, its steps from the table and the current step.
    /// </summary>
    public class GuideData
    {
        public int guideId;
        public List<XmlElement> steps = new List<XmlElement>();
        public int stepIndex = 0;

        public XmlElement CurStep
        {
            get { return stepIndex < steps.Count ? steps[stepIndex] : null; }
        }
    }

    public GuideData curGuide = null;

    /// <summary>
    /// The next guide to run (saved); past the table's last id the guide is over.
    /// </summary>
    public int cacheGuideId = 0;

    public int curAutoGuideId = 0;

    public int curNotifyGuideId = 0;

    public bool isGuideOver = false;

    public bool isAutoGuideEnd = false;

    private bool isFuncGuideRuningValue = false;
    private bool isSetup = false;
    private bool isGuideStop = false;
    private bool isAutoStartGuide = true;
    private bool isUpdating = false;

    private GuideArrowView funcArrow;
    private GuideArrowView tipsArrow;
    private GuideInfo curTarget;

    public static GuideManager Instance
    {
        get { return SingletonInstance<GuideManager>.Instance; }
    }

    public bool isFuncGuideRuning
    {
        get { return isFuncGuideRuningValue; }
        set { isFuncGuideRuningValue = value; }
    }

    /// <summary>
    /// A fight pauses the guide while it shows its own hints; the arrow hides and comes back after.
    /// </summary>
    public bool IsGuideStop
    {
        set
        {
            isGuideStop = value;
            if (isGuideStop)
            {
                HideFuncTipsGuide();
            }
        }
    }

    /// <summary>
    /// Whether CheckGuideStep may start the next guide by itself.
    /// </summary>
    public bool IsAutoStartGuide
    {
        set { isAutoStartGuide = value; }
    }

    /// <summary>
    /// First city load: reads the player's next guide.
    /// </summary>
    public void Setup()
    {
        int first = GuideConfig.funcGuideIdList.Count > 0 ? GuideConfig.funcGuideIdList[0] : 0;
        cacheGuideId = PlayerPrefs.GetInt(SaveKey, first);
        isGuideOver = GuideConfig.funcGuideIdList.Count == 0 || cacheGuideId > GuideConfig.endGuideId;
        isAutoGuideEnd = isGuideOver;
        isSetup = true;
    }

    private string SaveKey
    {
        get { return SAVE_KEY + (Global.ActorInfo != null ? Global.ActorInfo.UserID.ToString() : "0"); }
    }

    /// <summary>
    /// After each scene load: starts the next guide, or shows the running one again.
    /// </summary>
    public void CheckGuideStep()
    {
        if (!isSetup || isGuideOver || isGuideStop)
        {
            return;
        }
        if (curGuide != null)
        {
            CheckCurGuide();
        }
        else if (isAutoStartGuide)
        {
            AutoStartGuide();
        }
    }

    /// <summary>
    /// Starts the player's next guide from the table.
    /// </summary>
    public void AutoStartGuide()
    {
        if (!isSetup || isGuideOver || curGuide != null)
        {
            return;
        }
        XmlElement node = GuideConfig.GetGuideNodeXml(cacheGuideId.ToString());
        if (node == null)
        {
            FinishGuide();
            return;
        }
        curGuide = new GuideData();
        curGuide.guideId = cacheGuideId;
        foreach (XmlNode child in node.ChildNodes)
        {
            XmlElement step = child as XmlElement;
            if (step != null && step.Name == "step")
            {
                curGuide.steps.Add(step);
            }
        }
        curAutoGuideId = cacheGuideId;
        isFuncGuideRuning = true;
        CheckCurGuide();
    }

    /// <summary>
    /// Looks for the current step's button again (a screen has just opened or moved).
    /// </summary>
    public void CheckCurGuide()
    {
        if (curGuide == null)
        {
            return;
        }
        curTarget = null;
        if (!isUpdating)
        {
            isUpdating = true;
            Main.RunInUpdate(UpdateGuide);
        }
    }

    private void UpdateGuide()
    {
        if (curGuide == null)
        {
            StopUpdate();
            return;
        }
        if (isGuideStop)
        {
            return;
        }
        XmlElement step = curGuide.CurStep;
        if (step == null)
        {
            CompleteGuide();
            return;
        }
        if (curTarget != null && curTarget.isClick)
        {
            curTarget = null;
            curGuide.stepIndex++;
            HideFuncTipsGuide();
            isFuncGuideRuning = true;
            return;
        }
        if (curTarget == null || !curTarget.gameObject.activeInHierarchy)
        {
            GuideInfo target = FindTarget(GetInt(step, "target"));
            if (target != null && target != curTarget)
            {
                curTarget = target;
                curTarget.isClick = false;
                ShowFuncGuide(step, target);
            }
        }
    }

    private GuideInfo FindTarget(int id)
    {
        foreach (GuideInfo info in UnityEngine.Object.FindObjectsOfType<GuideInfo>())
        {
            if (info.id == id && info.gameObject.activeInHierarchy)
            {
                return info;
            }
        }
        return null;
    }

    private void ShowFuncGuide(XmlElement step, GuideInfo target)
    {
        if (funcArrow == null)
        {
            funcArrow = GuideArrowView.GetGuideArrowView();
            AppModule mask = ModuleManager.GetGuideMask();
            mask.Show();
            funcArrow.topParent = mask.gameObject;
        }
        string dir = GetString(step, "dir", GuideDirectionType.RIGHT);
        bool isFinal = curGuide.stepIndex == curGuide.steps.Count - 1;
        funcArrow.MoveTo(target.gameObject, dir, LanguageXml.GetLanguage(GetString(step, "label", string.Empty)), GetInt(step, "mask") == 1, 1f, isFinal, true, dir);
        funcArrow.Show();
        isFuncGuideRuning = true;
    }

    private void CompleteGuide()
    {
        int index = GuideConfig.funcGuideIdList.IndexOf(curGuide.guideId);
        curGuide = null;
        StopUpdate();
        HideFuncTipsGuide();
        if (index < 0 || index + 1 >= GuideConfig.funcGuideIdList.Count)
        {
            FinishGuide();
            return;
        }
        cacheGuideId = GuideConfig.funcGuideIdList[index + 1];
        PlayerPrefs.SetInt(SaveKey, cacheGuideId);
        PlayerPrefs.Save();
        if (isAutoStartGuide)
        {
            AutoStartGuide();
        }
    }

    private void FinishGuide()
    {
        curGuide = null;
        cacheGuideId = GuideConfig.endGuideId + 1;
        PlayerPrefs.SetInt(SaveKey, cacheGuideId);
        PlayerPrefs.Save();
        isGuideOver = true;
        isAutoGuideEnd = true;
        isFuncGuideRuning = false;
        StopUpdate();
    }

    private void StopUpdate()
    {
        if (isUpdating)
        {
            isUpdating = false;
            Main.CancelRunInUpdate(UpdateGuide);
        }
    }

    /// <summary>
    /// Hides the guide's arrow (the map is being left); the next CheckGuideStep shows it again.
    /// </summary>
    public void HideFuncTipsGuide()
    {
        if (funcArrow != null)
        {
            funcArrow.Hide();
        }
        curTarget = null;
        isFuncGuideRuning = false;
    }

    /// <summary>
    /// A one-off hint arrow at target with a text, as screens show for a new feature.
    /// </summary>
    public void ShowTipsGuide(GameObject target, string dir, string label, bool isShowMask, float alpha, bool isFinalGuide, bool isShowEffect, string tipdir)
    {
        if (target == null)
        {
            return;
        }
        if (tipsArrow == null)
        {
            tipsArrow = GuideArrowView.GetGuideArrowView();
            AppModule mask = ModuleManager.GetGuideMask();
            mask.Show();
            tipsArrow.topParent = mask.gameObject;
        }
        tipsArrow.MoveTo(target, dir, label, isShowMask, alpha, isFinalGuide, isShowEffect, tipdir);
        tipsArrow.Show();
    }

    public void HideTipsGuide()
    {
        if (tipsArrow != null)
        {
            tipsArrow.Hide();
        }
    }

    /// <summary>
    /// Logout: drops the running guide and the arrows; Setup reads the progress again.
    /// </summary>
    public void Clear()
    {
        StopUpdate();
        HideTipsGuide();
        HideFuncTipsGuide();
        curGuide = null;
        curTarget = null;
        curAutoGuideId = 0;
        curNotifyGuideId = 0;
        cacheGuideId = 0;
        isGuideOver = false;
        isAutoGuideEnd = false;
        isGuideStop = false;
        isAutoStartGuide = true;
        isSetup = false;
    }

    private static int GetInt(XmlElement node, string name)
    {
        int value = 0;
        int.TryParse(node.GetAttribute(name), out value);
        return value;
    }

    private static string GetString(XmlElement node, string name, string defaultValue)
    {
        string value = node.GetAttribute(name);
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }
}
