/*
 * Shows one shared loading overlay at a time. ShowAlarm builds it from a loaded prefab only when
 * none exists, swapping the prefab's AppModule for this class, and HideAlarm hides it and drops
 * the static reference so the next call builds a new overlay. While it is up, a repeating timer
 * animates dots after the message.
 */
using UnityEngine;

public class LoadingAlert : AppModule
{

    // 静态的对象
    static LoadingAlert alarm;

    int dotCnt = 0;
    UILabel label;
    UILabel dotLabel;
    UISprite bgSprite;
    UISprite bgOpenMask;
    NguiParticle connectParticle;

    /// <summary>
    /// These calls use the sprite and labels looked up in OnAwake, so that lookup must have run
    /// first. isShowLoadingNP goes to Show, and OnShow adds the particle only when data is a true
    /// bool.
    /// </summary>
    public static void ShowAlarm(string label = "", bool isShow = true, int sortingOrder = 0, bool isShowLoadingNP = true)
    {
        if (alarm == null)
        {
            GameObject go = Main.Instance.StartLoadGrid("UI_CONNECT_ALARM");
            Object.Destroy(go.GetComponent<AppModule>());
            alarm = go.AddComponent<LoadingAlert>();
            alarm.SetBgEnabled(isShow);
            alarm.Show(isShowLoadingNP);

            alarm.Label = label;
            UIPanel panel = go.GetComponent<UIPanel>();
            panel.depth = ModuleManager.TopDepth;
            panel.sortingOrder = sortingOrder;
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            // The panel takes the top module depth and starts its render queue at 4500; the
            // particle is set to 6000, above it.
            panel.startingRenderQueue = 4500;
        }
    }

    public static void HideAlarm()
    {
        if (alarm != null)
        {
            alarm.Hide();
            alarm = null;
        }
    }

    string Label
    {
        set
        {
            this.label.text = value;
            // Puts the dots half the message width plus 3 to the right of the origin, at y -100.
            this.dotLabel.transform.localPosition = new Vector3(this.label.width / 2f + 3f, -100);
        }
    }

    void SetBgEnabled(bool isShow)
    {
        this.bgSprite.enabled = isShow;
        if (isShow == false && this.bgOpenMask == null)
        {
            this.bgOpenMask = NguiUtil.CreatUIBgMask(this.gameObject, true);
        }
    }

    protected override void OnAwake()
    {
        this.isStopTracking = false;

        this.dotCnt = 0;
        this.bgSprite = transform.Find("Sprite").GetComponent<UISprite>();
        this.label = CommonUtil.GetComponent<UILabel>(transform, "Label");
        this.dotLabel = CommonUtil.GetComponent<UILabel>(transform, "dotLabel");
        // 会调用DotChange方法，每个时间间隔调用一次
        InvokeRepeating("DotChange", 0f, 0.33333334f);
    }

    protected override void OnShow()
    {
        if (data != null && (bool)data)
        {
            connectParticle = NguiParticle.GetParticle(10001220, null, null);
            connectParticle.RenderQueue = 6000;
            this.connectParticle.transform.parent = this.transform;
            this.connectParticle.transform.localPosition = Vector3.zero;
            NguiUtil.BringToTop(this.gameObject, this.connectParticle.gameObject);
        }
        base.OnShow();
    }

    protected override void OnHide()
    {
        if (this.connectParticle != null)
        {
            Destroy(this.connectParticle.gameObject);
        }
        base.OnHide();
    }

    // 等待界面上 . 一直在变的动画
    void DotChange()
    {
        // Runs every third of a second. dotCnt cycles 0, 1, 2, 3 and back to 0, so the dots read
        // "", ".", "..", "..." in turn; nothing changes while the message is empty.
        if (this.label != null && this.label.text != string.Empty)
        {
            string result = string.Empty;
            // 刷新界面上 . 显示
            for (int i = 0; i < dotCnt; i++)
            {
                result += ".";
            }
            dotCnt++;
            this.dotLabel.text = result;
            if (dotCnt > 3)
            {
                dotCnt = 0;
            }
        }
    }
}
