/*
 * Flips a card made of two face objects, each turned around Y by a TweenRotation. The starting
 * face turns from 0° to 90° (edge-on) in 0.3 s, and its finish callback turns the other face from
 * 90° back to 0°. TweenFlipCardEffect must run first to attach the tweens and callbacks;
 * CardStartType then chooses which face starts visible. _curGameObject records which face the flip
 * began from, so only that face's finish starts the other and the flip stops after two legs.
 */
using UnityEngine;

public class LotteryEffectUtil
{
	// 正面
    private TweenRotation mPositiveTween;
    // 反面
    private TweenRotation mReverseTween;

    private GameObject _positiveObj;
    private GameObject _reverseObj;

    public bool IsFlip;

    private GameObject _curGameObject;

    float duration =0.3f;

    public void TweenFlipCardEffect(GameObject positiveObj, GameObject reverseObj)
    {
        _positiveObj = positiveObj;
        _reverseObj = reverseObj;

        mPositiveTween = positiveObj.GetComponent<TweenRotation>();
        if (mPositiveTween == null)
        {
            mPositiveTween = positiveObj.AddComponent<TweenRotation>();
        }
        mReverseTween = reverseObj.GetComponent<TweenRotation>();
        if (mReverseTween == null)
        {
            mReverseTween = reverseObj.AddComponent<TweenRotation>();
        }

        //停止播放 不然会播放
        
        mPositiveTween.enabled = false;
        mReverseTween.enabled = false;
    
        // The back starts edge-on at 90°, so only the front shows.
        reverseObj.gameObject.transform.localEulerAngles = new Vector3(0, 90, 0);
        
		mPositiveTween.from = Vector3.zero;
		mPositiveTween.to= new Vector3(0,90,0);
		mPositiveTween.duration = duration;
		
		mReverseTween.from = new Vector3(0,90,0);
		mReverseTween.to = Vector3.zero;
		mReverseTween.duration = duration;
		

		mPositiveTween.onFinished.Add(new EventDelegate(PositiveEventDelegate));
		
		mReverseTween.onFinished.Add(new EventDelegate (ReverseEventDelegate));

    }
    /// <summary>
    ///  false 从反面翻起
    /// </summary>
    /// <param name="isBack"></param>
    public void CardStartType(bool isBack = true)
    {
        if (isBack)
        {
            _reverseObj.gameObject.transform.localEulerAngles = new Vector3(0, 90, 0);

            mPositiveTween.from = Vector3.zero;
            mPositiveTween.to = new Vector3(0, 90, 0);
            mPositiveTween.duration = duration;

            mReverseTween.from = new Vector3(0, 90, 0);
            mReverseTween.to = Vector3.zero;
            mReverseTween.duration = duration;
        }
        else
        {
            // Front edge-on and back flat: the back shows first, and each tween runs the opposite
            // way.
            _positiveObj.gameObject.transform.localEulerAngles = new Vector3(0, 90, 0);
            _reverseObj.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);

            mPositiveTween.from = new Vector3(0, 90, 0);
            mPositiveTween.to = Vector3.zero;
            mPositiveTween.duration = duration;

            mReverseTween.from = Vector3.zero;
            mReverseTween.to = new Vector3(0, 90, 0);
            mReverseTween.duration = duration;
        }
    }


    public void PlayCardEffect()
    {
        OnClickCard(_positiveObj);
    }

    public void PlayReverseEffect()
    {
        OnClickCard(_reverseObj);
    }

	public void OnClickCard(GameObject obj)
	{
        _curGameObject = obj;
		if(obj == this._positiveObj){
			PlayPositive();
		}else if(obj == this._reverseObj){
			PlayReverse();
			// Set only for flips that start from the reverse face, and never cleared here.
			IsFlip = true;
		}
	}

	
	void PlayPositive ()
	{
		mPositiveTween.Play(true);
	}

	void PlayReverse ()
	{
		mReverseTween.Play(true);
	}
	
	
	void PositiveEventDelegate()
	{
        // Example: with the default start, PlayCardEffect turns the front 0°→90°, then this starts
        // the back 90°→0°, 0.6 s in all. When the back finishes, _curGameObject is still the
        // front, so ReverseEventDelegate does not restart it.
        if (_curGameObject == mPositiveTween.gameObject)
        {
            mReverseTween.Play(true);
        }
	}
	
	void ReverseEventDelegate()
	{
        if (_curGameObject == mReverseTween.gameObject)
        {
            mPositiveTween.Play(true);
        }
	}

}
