/*
 * Plays a short win or lose result animation over a dimmed mask, chosen from the integer passed as
 * show data, then closes itself. OnAwake caches the nodes, reads the animation endpoints from
 * marker children and puts each graphic at its start pose. OnShow picks the mode, and showMode
 * starts one chain of NGUI tweens whose last callback calls Hide. The overridden Hide also quits
 * the fight through FightManager, so the end of either animation ends the battle.
 */
using UnityEngine;
using System.Collections;

public class MonsterBattleResult : AppModule
{
    /**胜利的节点*/
    private Transform winTran;
    /**失败的节点*/
    private Transform loseTran;
    /**用于遮盖的节点*/
    private Transform mask;

    /**胜利的大背景*/
    private UITexture winBg;
    /**胜利文字*/
    private UITexture winWord;
    /**失败的大背景*/
    private UITexture loseBg;
    /**失败的文字*/
    private UITexture loseWord;

    /**背景开始位置*/
    private Vector3 winBgStartPos;
    /**背景结束位置*/
    private Vector3 winBgEndPos;
    /**背景中间位置*/
    private Vector3 winBgEndPosCenter;
    /**word开始位置*/
    private Vector3 winWordStartPos;
    /**word结束位置*/
    private Vector3 winWordEndPos;

    /**失败BG开始缩放*/
    private Vector3 loseBgStartScale = new Vector3(0.6f, 0.2f, 1);
    /**失败BG第二次缩放*/
    private Vector3 loseBgSecondScale = new Vector3(1.5f, 0.2f,1);
    /**失败BG第三次缩放*/
    private Vector3 loseBgThirdScale = new Vector3(0.8f, 0.8f, 1);
    /**失败BG结束缩放*/
    private Vector3 loseBgEndScale = Vector3.one;
    /**失败BG缩放位置*/
    private Vector3 loseBgPos;

    /**失败里面的文字开始缩放*/
    private Vector3 loseWordStartScale = Vector3.one * 3;
    /**失败里面的文字第二次缩放*/
    private Vector3 loseWordSecondScale = Vector3.one * 1.2f;
    /**失败里面的文字结束缩放*/
    private Vector3 loseWordEndScale = Vector3.one;

    /**中心位置*/
    private Vector3 centerPos;

    /**据显示的大背景胜负状态1为胜，2为败*/
    private BattleResultMode currentMode;

    /// <summary>
    /// Values 1 and 2 match the integer given as show data, which OnShow casts straight to this
    /// enum.
    /// </summary>
    public enum BattleResultMode
    {
        /**胜*/
        WIN = 1,
        /**败*/
        LOSE = 2,
    }

	protected override void OnAwake()
	{
        winTran = transform.Find("win");
        loseTran = transform.Find("lose");
        mask = transform.Find("mask");
        NguiUtil.SetAlpha(mask.gameObject, 0.3f);

        winBg = winTran.Find("bg").GetComponent<UITexture>();
        winWord = winTran.Find("word").GetComponent<UITexture>();
        loseBg = loseTran.Find("bg").GetComponent<UITexture>();
        loseBg.transform.localScale = loseBgStartScale;
        loseWord = loseTran.Find("word").GetComponent<UITexture>();
        loseWord.transform.localScale = loseWordStartScale;
        
        // Endpoints come from marker transforms in the prefab, so the animation path follows
        // wherever those markers are placed.
        centerPos = transform.Find("centerPos").localPosition;
        winBgStartPos = winTran.Find("winBgStartPos").localPosition;
        winBgEndPos = winTran.Find("winBgEndPos").localPosition;
        winBgEndPosCenter = winTran.Find("winBgEndPosCenter").localPosition;
        winWordStartPos = winTran.Find("winWordStartPos").localPosition;
        winWordEndPos = winTran.Find("winWordEndPos").localPosition;
        winBg.transform.localPosition = winBgStartPos;
        winWord.transform.localPosition = winWordStartPos;
        loseBgPos = loseTran.Find("loseBgPos").localPosition;
        loseBg.transform.localPosition = loseBgPos;
	}

    protected override void OnShow()
    {
        //修改战斗情况，然后显示对应数据
        if (data != null)
        {
            // Data must be a boxed int, because unboxing any other type throws. A value other than
            // 1 or 2 matches no case in showMode, so no animation plays and nothing calls Hide.
            currentMode = (BattleResultMode)((int)data);
        }
        else
        {
            // Without data, the win animation is shown.
            currentMode = BattleResultMode.WIN;
        }
        showMode();
    }

    /**依据data情况修改显示胜负状态*/
    private void showMode()
    {
        switch (currentMode)
        {
            case BattleResultMode.WIN:
                winTran.gameObject.SetActive(true);
               
                ///播放胜利的动画
                showWinAniMation();
                break;
            case BattleResultMode.LOSE:
                loseTran.gameObject.SetActive(true);
                //播放败北动画
                showLoseAnimation();
                break;
        }
    }

    /**胜利的动画，先显示bg，然后显示中间，最后显示word*/
    private void showWinAniMation()
    {
        SingletonInstance<SoundManager>.Instance.Play(306004, false, 0f, 0f, null, false, false, 2);
        NguiUtil.SetAlpha(winBg.gameObject, 0);
        // Win timeline: both graphics fade in and slide to their end positions over 0.2 s with
        // ease-out, then move linearly for 1 s, so each reaches its last step at about 1.2 s.
        TweenAlpha.Begin(winBg.gameObject, 0.2f, 1);
        NguiUtil.SetAlpha(winWord.gameObject, 0);
        TweenAlpha.Begin(winWord.gameObject, 0.2f, 1);

        //胜利背景播放200 1000毫秒的tween
        TweenPosition tween = TweenPosition.Begin(winBg.gameObject, 0.2f, winBgEndPos);
        tween.method = UITweener.Method.EaseOut;
        EventDelegate.Callback back = delegate()
        {
           
            TweenPosition tween1 = TweenPosition.Begin(winBg.gameObject, 1f, winBgEndPosCenter);
            tween1.method = UITweener.Method.Linear;
            EventDelegate.Callback back1 = delegate()
            {
                // The background hides at about 1.2 s; only the word's chain closes the module.
                winBg.gameObject.SetActive(false);
            };
            EventDelegate.Add(tween1.onFinished, back1);
            
        };
        EventDelegate.Add(tween.onFinished, back);
        //胜利文字播放200 1000毫秒的tween
        TweenPosition tween2 = TweenPosition.Begin(winWord.gameObject, 0.2f, winWordEndPos);
        tween2.method = UITweener.Method.EaseOut;
        EventDelegate.Callback back2 = delegate()
        {
            TweenPosition tween3 = TweenPosition.Begin(winWord.gameObject, 1f, centerPos);
            tween3.method = UITweener.Method.Linear;
            EventDelegate.Callback back3 = delegate()
            {
                // The word fades out while growing to three times its size over 0.15 s, and the
                // end of that scale at about 1.35 s hides the module.
                TweenAlpha.Begin(winWord.gameObject, 0.15f, 0);
                TweenScale tween4 = TweenScale.Begin(winWord.gameObject, 0.15f, Vector3.one * 3);
                EventDelegate.Callback back4 = delegate()
                {
                    winWord.gameObject.SetActive(false);
                    Hide();
                };
                EventDelegate.Add(tween4.onFinished, back4);
            };
            EventDelegate.Add(tween3.onFinished, back3);
        };
        EventDelegate.Add(tween2.onFinished, back2);
    }

    /**失败的动画*/
    private void showLoseAnimation()
    {
        //透明度渐变
        NguiUtil.SetAlpha(loseBg.gameObject, 0);
        TweenAlpha.Begin(loseBg.gameObject, 0.2f, 1);
        NguiUtil.SetAlpha(loseWord.gameObject, 0);
        TweenAlpha.Begin(loseWord.gameObject, 0.2f, 1);
        // Lose timeline for the background: it widens from (0.6, 0.2) to (1.5, 0.2) in 0.2 s, then
        // shrinks to 0.8 in 0.1 s, ending at 0.3 s.
        TweenScale tween = TweenScale.Begin(loseBg.gameObject, 0.2f, loseBgSecondScale);
        EventDelegate.Callback back = delegate()
        {
            TweenScale tween1 = TweenScale.Begin(loseBg.gameObject, 0.1f, loseBgThirdScale);
        };
        EventDelegate.Add(tween.onFinished, back);
        ///等待0.31秒后播放最后的缩放动画
        StartCoroutine(tweenLoseBgThird(0.3f + 0.01f));

        // The word shrinks from 3x to 1.2x in 0.2 s, then settles to 1x over 1 s; at 1.2 s both
        // graphics fade for 0.3 s, and the end of the word's fade at 1.5 s hides the module.
        TweenScale tween2 = TweenScale.Begin(loseWord.gameObject, 0.2f, loseWordSecondScale);
        EventDelegate.Callback back2 = delegate()
        {
            TweenScale tween3 = TweenScale.Begin(loseWord.gameObject, 1f, loseWordEndScale);
            EventDelegate.Callback back3 = delegate()
            {
                TweenAlpha.Begin(loseBg.gameObject, 0.3f, 0);
                TweenAlpha tweenAlpha = TweenAlpha.Begin(loseWord.gameObject, 0.3f, 0);
                EventDelegate.Callback back4 = delegate()
                {
                    loseBg.gameObject.SetActive(false);
                    loseWord.gameObject.SetActive(false);
                    Hide();
                };
                EventDelegate.Add(tweenAlpha.onFinished, back4);
            };
            EventDelegate.Add(tween3.onFinished, back3);
        };
        EventDelegate.Add(tween2.onFinished, back2);
    }

    /// <summary>
    /// Runs the background's final 1 s scale back to (1, 1) after the delay. TweenScale.Begin
    /// drives the same scale tweener on the object each time, so waiting 0.31 s lets the 0.1 s step
    /// to 0.8 finish before this one replaces it.
    /// </summary>
    private IEnumerator tweenLoseBgThird(float time)
    {
        yield return new WaitForSeconds(time);
        TweenScale.Begin(loseBg.gameObject,1f,loseBgEndScale);
    }

    /// <summary>
    /// Every hide, including the one at the end of each animation, calls FightManager.Quit(true)
    /// after the base hide.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        SingletonInstance<FightManager>.Instance.Quit(true);
    }
}
