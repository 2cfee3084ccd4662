using System;
using UnityEngine;

/// <summary>
/// The open and close effect of pop-up panels: the background grows from 80% to full size while
/// the mask fades in; closing shrinks the panel before the close callback runs.
/// </summary>
public class PanelEffectUtil
{
    public const float Duration = 0.15f;

    public static void Show(GameObject mask, GameObject bg, Action onComplete = null)
    {
        if (mask != null)
        {
            NguiUtil.SetAlpha(mask, 0f);
            TweenAlpha.Begin(mask, Duration, 1f);
        }
        if (bg == null)
        {
            if (onComplete != null)
            {
                onComplete();
            }
            return;
        }
        bg.transform.localScale = Vector3.one * 0.8f;
        TweenScale tween = TweenScale.Begin(bg, Duration, Vector3.one);
        if (onComplete != null)
        {
            // Begin reuses the object's tween, so a callback of an earlier open only runs once.
            bool fired = false;
            EventDelegate.Callback done = () =>
            {
                if (!fired)
                {
                    fired = true;
                    onComplete();
                }
            };
            tween.AddOnFinished(done);
        }
    }

    public static void Hide(GameObject panel, Action onComplete)
    {
        if (panel == null)
        {
            if (onComplete != null)
            {
                onComplete();
            }
            return;
        }
        Vector3 scale = panel.transform.localScale;
        TweenScale tween = TweenScale.Begin(panel, Duration, scale * 0.8f);
        bool fired = false;
        EventDelegate.Callback done = () =>
        {
            if (fired)
            {
                return;
            }
            fired = true;
            panel.transform.localScale = scale;
            if (onComplete != null)
            {
                onComplete();
            }
        };
        tween.AddOnFinished(done);
    }
}
