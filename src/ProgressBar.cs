/*
 * Loads the "UI_ProgressBar" prefab, places it at the top panel depth, and fills its slider with
 * the elapsed time as a fraction of the requested duration. Once that duration passes, it fills
 * the bar, runs the caller's callback, fades out and hides. Per-frame updates are cancelled on
 * stop, hide and destroy.
 */
using System;
using UnityEngine;

public class ProgressBar : AppModule
{
    private float totaltime;

    private UISlider force;
    private Action finishCallback;

    public static  void Show(float time,Action onOverFunction=null)
    {
        Main.Instance.StartLoad("UI_ProgressBar", (go, name) =>
        {
            // The loaded object's AppModule component is cast to ProgressBar, so the prefab must
            // carry this class.
            ProgressBar progressbar = (ProgressBar)go.GetComponent<AppModule>();
            progressbar.ShowProgress(time, onOverFunction);

            UIPanel panel = go.GetComponent<UIPanel>();
            panel.depth = ModuleManager.TopDepth;
        });
    }

    protected override void OnAwake()
    {
        force = transform.Find("force").GetComponent<UISlider>();
    }
    public void ShowProgress(float time, Action onOverFunction = null)
    {
        Show(null);

        totaltime = time;
        finishCallback = onOverFunction;
        
        // lastTime is set only here, so delta measures the total time since this call.
        lastTime = Time.time;

        Main.RunInUpdate(UpdateProgress);
    }

    public void StopProgress()
    {
        force.value = 1;
        if (finishCallback != null)
        {
            finishCallback();
        }

        // The callback has already run, so it fires before the 0.2-second fade to zero alpha ends
        // in Hide.
        TweenAlpha ta = TweenAlpha.Begin( transform.gameObject,0.2f,0);
        EventDelegate.Add(ta.onFinished, delegate ()
        {
            Hide();
        });
        Main.CancelRunInUpdate(UpdateProgress);
    }
    private float nowTime;
    private float lastTime;
    private void UpdateProgress()
    {
        nowTime = Time.time;

        float delta = nowTime - lastTime;
        // Completion depends on totaltime, the requested duration; StopProgress sets the bar
        // to 1.
        if (delta>totaltime)
        {
            StopProgress();
        }
        else
        {
            // For example, with totaltime 2 and delta 1, progress is 0.5 and the slider shows 0.6.
            float progress = (delta) / totaltime;

        force.value = progress+0.1f;
        }

    }

    public override void Hide()
    {
        base.Hide();
        // This also cancels updates when the bar is hidden before it completes.
        Main.CancelRunInUpdate(UpdateProgress);
    }

    protected override void OnDestroy()
    {
        Main.CancelRunInUpdate(UpdateProgress);
        base.OnDestroy();
    }
}
