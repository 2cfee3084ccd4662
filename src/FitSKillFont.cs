/*
 * Plays a three-step reveal of three textures. The constructor hides them at alpha 0 and scale 5,
 * and opens the background by tweening its x scale from 0 to 1 over 0.2 s. DelayShow places a
 * particle on the texture at index. When the particle loads, OnLoadComplete fades that texture in,
 * shrinks it to 1.4, and chains ShowNormalScale to settle it at 1. The fields index,
 * curFontTexture and tweenScale carry state between these callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

internal class FitSKillFont
{
    private List<UITexture> heTiJiTextureList;
    //背景
    private UITexture bgTexture;

    private UITexture curFontTexture;
    //播特效时用
    private TweenScale tweenScale;

    private int index; //当前动画idx

    public FitSKillFont(UISprite uiSprite)
    {
        heTiJiTextureList = new List<UITexture>();
        heTiJiTextureList.Add(uiSprite.transform.Find("hePanel/heTexture").GetComponent<UITexture>());
        heTiJiTextureList.Add(uiSprite.transform.Find("tiPanel/tiTexture").GetComponent<UITexture>());
        heTiJiTextureList.Add(uiSprite.transform.Find("jiPanel/jiTexture").GetComponent<UITexture>());

        foreach (var ssprite in heTiJiTextureList)
        {
            TweenAlpha.Begin(ssprite.gameObject, 0f, 0f);
            ssprite.transform.localScale = new Vector3(5, 5);
        }

        bgTexture = uiSprite.transform.Find("bgPanel/bgTexture").GetComponent<UITexture>();
        // Zero-duration Begin calls set the start state at once, so the 0.2 s tweens that follow
        // run from alpha 0 and zero width.
        TweenAlpha.Begin(bgTexture.gameObject, 0f, 0f);
        TweenScale.Begin(bgTexture.gameObject, 0f, new Vector3(0, 1));
        TweenAlpha.Begin(bgTexture.gameObject, 0.2f, 1f);
        TweenScale.Begin(bgTexture.gameObject, 0.2f, new Vector3(1, 1));

        index = 0;
        DelayShow();
    }

    public void OnHide()
    {
        // Index 3 makes the index < 3 check fail, so no further DelayShow is scheduled.
        index = 3;

        heTiJiTextureList.Clear();
        if (tweenScale != null)
        {
            tweenScale.RemoveOnFinished(new EventDelegate(ShowNormalScale));
        }

        SetTimeout.Clear(DelayShow);
    }

    private void DelayShow()
    {
        curFontTexture = heTiJiTextureList[index];

        var particle = NguiParticle.GetParticle("10001133", null, OnLoadComplete);
        particle.transform.parent = curFontTexture.transform.parent;
        particle.transform.localPosition = curFontTexture.transform.localPosition;
    }

    private void OnLoadComplete(GameObject go)
    {
        TweenAlpha.Begin(curFontTexture.gameObject, 0.1f, 1f);
        tweenScale = TweenScale.Begin(curFontTexture.gameObject, 0.3f, new Vector3(1.4f, 1.4f));
        tweenScale.AddOnFinished(ShowNormalScale);

        SetTimeout.Clear(DelayShow);

        // Trace: index 0 shows the first texture, then 1 and 2 follow, each 0.5 s after the
        // previous particle loads; reaching 3 ends the chain.
        index++;

        if (index < 3)
        {
            SetTimeout.Start(DelayShow, 0.5f, true);
        }
    }

    //调小
    private void ShowNormalScale()
    {
        // TweenScale.Begin reuses the tween component on the same object, so without this removal
        // the 0.5 s shrink would call this method again when it ends.
        tweenScale.RemoveOnFinished(new EventDelegate(ShowNormalScale));
        TweenScale.Begin(curFontTexture.gameObject, 0.5f, new Vector3(1, 1));
    }
}
