/*
 * Runs a clickable surprise box in the fight UI. Show starts a shake and, through the BoxType
 * setter, a one-second countdown, the click handler and the async load of a monster model. Each
 * click drains the blood bar and tweens the box to a random spot with the monster shown; when a
 * tween ends, the box either moves again or rests, shakes and later moves by itself. Reaching
 * maxNeedClickCount clicks opens the box through FightManager, running out of time hides it, and
 * Hide clears the timers, which SetTimeout and SetInterval key by method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SurpriseBox : MonoBehaviour 
{

    public enum BoxEnum
    {
        addMonsterBox = 0,
        addRewardBox = 1,

    }


    int clickCount =0;
    int currentWaitTime = 0;
    /// <summary>
    /// Clicks needed to open the box; at the default of 5, each click lowers the blood bar by one
    /// fifth.
    /// </summary>
    int maxNeedClickCount = 5;
    int maxWaitTime = 30;
    BoxEnum boxType;
    UISprite boxSprite;
    NguiParticle boxMovePs;
    bool isShow = false;
    Vector3 pos;
    GameObject boxMonster;
    Transform boxMonsterTrans;

    Vector3 shakeScale = new Vector3(1.5f, 1.5f, 1.0f);
    Vector3 boxMonsterOffset = new Vector3(0,-50f,0);
    Vector3 fightChatOffset = new Vector3(130f,70f,0f);
    float speed = 1.5f;
    iTween.EaseType easetype = iTween.EaseType.easeInBack;

    bool isPlayingTween = false;
    GameObject openSurpriseBox;

    /// <summary>
    /// Set by the first click; only then does StartShake show the chat bubble.
    /// </summary>
    bool isPlayedTipForMonster = false;

    GameObject fightChat;
    UILabel fightChatTxt;
    List<string> fightChatTxtList;
    int chatIndex = 0;

    Animator monsterBoxAnimator;

    public void HideBy()
    {
        if(fightChat != null)
        {
            fightChat.SetActive(false);
        }
    }

    /// <summary>
    /// Cancels each pending callback by the same method reference it was started with before
    /// destroying the spawned objects, so none of them fires on a destroyed object.
    /// </summary>
    public void Hide()
    {
        SetTimeout.Clear(HideOpenSurpriseBox);
        SetTimeout.Clear(HideBox);
        SetTimeout.Clear(HideBoxMovePs);
        SetTimeout.Clear(StartShake);
        SetInterval.Clear(ShowFightChat);
        SetTimeout.Clear(MoveMonsterBox);

        SetInterval.Clear(CountDown);

        Destroy(boxMovePs);
        Destroy(fightChat);
        Destroy(boxMonster);
       
        gameObject.SetActive(false);
    }

    public void Show(bool isAddMonsterWave)
    {
        // Only the first call does anything, since isShow is set here and Hide leaves it set.
        if(!isShow)
        {
            isShow = true;
            SetTimeout.Start(StartShake, 0.5f);
            gameObject.SetActive(true);

            BoxType = isAddMonsterWave ? BoxEnum.addMonsterBox : BoxEnum.addRewardBox;
        }

    }

    IconAnimation iconAnimation;
    List<IAnimationEffect> animationEffectList;
    private void StartShake()
    {
        iconAnimation.PlayList(animationEffectList, 0);

        if (isPlayedTipForMonster)
        {
            if (fightChat == null)
            {
                // The bubble is made once and reused; its TweenAlpha is disabled so it doesn't
                // fade.
                fightChat = GameObject.Instantiate(Resources.Load("UI/FightChat", typeof(GameObject))) as GameObject;
                fightChat.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
                fightChatTxt = fightChat.GetComponentInChildren<UILabel>();
                TweenAlpha ta = fightChat.GetComponent<TweenAlpha>();
                ta.enabled = false;
                
            }

            fightChat.SetActive(true);
            fightChat.transform.localPosition = gameObject.transform.localPosition + fightChatOffset;

            ShowFightChat();
            // Shows the first line at once, then the next every two seconds until StopShake or
            // Hide clears the interval.
            SetInterval.Start(ShowFightChat, 2f);
        }
  
    }

    void ShowFightChat()
    {

        fightChatTxt.text = fightChatTxtList[chatIndex];
        chatIndex = chatIndex < fightChatTxtList.Count - 1 ? chatIndex + 1 : 0;
        
    }

    private void StopShake()
    {
        iconAnimation.Stop();
        SetInterval.Clear(ShowFightChat);

        if(fightChat != null)
        {
            fightChat.SetActive(false);
        }

    }

    private BoxEnum BoxType
    {
        get
        { return boxType; }

        set
        {
            boxType = value;
            countDownTxt.text = maxWaitTime + LanguageXml.GetLanguage("秒");
            bloodBar.value = 1;

            // CountDown runs every second from here; OpenBox and Hide are the only places that
            // clear it.
            SetInterval.Start(CountDown, 1);
            UIEventListener.Get(gameObject).onClick = onClick;
            
            Main.Instance.StartLoad(100037, delegate(GameObject go, string s)
                {
                    // The load finishes later, and the box may be destroyed by then; in that case
                    // the loaded model is destroyed instead of kept.
                    if (gameObject != null)
                    {
                        boxMonster = go;
						 
						// Scale 100 and the NGUI layer let the 3D model render with the UI; it
						// starts with actionType 301 and stays hidden until a click.
						boxMonster.transform.localScale = new Vector3(100, 100, 100);
                        CommonUtil.RecursiveAndSetLayer(boxMonster, "NGUI");
						
						monsterBoxAnimator = boxMonster.GetComponent<Animator>();
						int AnimaID = Animator.StringToHash("actionType");
						monsterBoxAnimator.SetInteger(AnimaID, 301);
						monsterBoxAnimator.speed = 1f;
						
						
                        NGUIMath.OverlayPosition(boxMonster.transform, gameObject.transform);
                        boxMonster.SetActive(false);
                        boxMonsterTrans = boxMonster.transform;

                    }
                    else
                    {
                        Destroy(go);
                    }
                });


        }
    }

    private void CountDown()
    {
        
        currentWaitTime++;
        // With maxWaitTime 30, the first tick shows 29 and the thirtieth tick hides the box.
        countDownTxt.text = (maxWaitTime-currentWaitTime) + LanguageXml.GetLanguage("秒");
        
        if (currentWaitTime >= maxWaitTime)
        {
            //表示失败了，从按钮显示恢复到箱子显示
            SingletonInstance<FightManager>.Instance.FightPanel.HideSurpriseClick();
            SingletonInstance<FightManager>.Instance.FightPanel.TryHideSurpriseReward();
            Hide();
        }

    }

    GameObject box;
    UILabel countDownTxt;
    UISlider bloodBar;
    /// <summary>
    /// Child names Box, Time and Blood and the sibling OpenSurpriseBox must exist, or Find returns
    /// null and these lines throw.
    /// </summary>
    void Awake()
    {
        
        openSurpriseBox = gameObject.transform.parent.Find("OpenSurpriseBox").gameObject;
        box = gameObject.transform.Find("Box").gameObject;
        countDownTxt = gameObject.transform.Find("Time").GetComponent<UILabel>();
        bloodBar = gameObject.transform.Find("Blood").GetComponent<UISlider>();
        openSurpriseBox.SetActive(false);


        boxSprite = box.GetComponent<UISprite>();
        pos = gameObject.transform.localPosition;

        fightChatTxtList = new List<string>();
        fightChatTxtList.Add(LanguageXml.GetLanguage("快来捉我啊！"));
        fightChatTxtList.Add(LanguageXml.GetLanguage("捉不到我，哈哈！"));

        iconAnimation = gameObject.AddComponent<IconAnimation>();
        animationEffectList = new List<IAnimationEffect>();
        animationEffectList.Clear();
        animationEffectList.Add(new RotationShakeEffect(0.5f, 1, 0.5f));

        uiCamera = SceneManager.Instance.Scene.GUICamera;

    }
    Camera uiCamera;


    int lastMoveXDirection = 0;
    int lastMoveYDirection = 0;
    /// <summary>
    /// Returns a local offset of up to half the free screen space on each axis, scaled by a random
    /// factor and by 1536 over the screen width. With width 768 and a 100-wide sprite, x is at most
    /// (768 - 100) / 2 = 334, times random, times 2, so up to 668. A click after a move toward +x
    /// and +y flips both directions; otherwise each direction is random.
    /// </summary>
    private Vector3 GetTweenPos(bool isClick)
    {
        float rad = 1536f / Screen.width;
        float maxMoveX = ((Screen.width - boxSprite.width) / 2) * UnityEngine.Random.value * rad;
        float maxMoveY = ((Screen.height - boxSprite.height) / 2) * UnityEngine.Random.value * rad;
        int xdirection, ydirection;

        if (isClick && lastMoveXDirection > 0 && lastMoveYDirection > 0)
        {
            xdirection = -lastMoveXDirection;
            ydirection = -lastMoveYDirection;

        }
        else
        {
             xdirection = UnityEngine.Random.value >= 0.5f ? -1 : 1;
             ydirection = UnityEngine.Random.value >= 0.5f ? -1 : 1;

        }

        Vector3 newPos = Vector3.zero;
        newPos.x = xdirection*maxMoveX;
        newPos.y = ydirection * maxMoveY;
        newPos.z = 0;

        lastMoveXDirection = xdirection;
        lastMoveYDirection = ydirection;
        return newPos;
    }


    /// <summary>
    /// Turns the monster about the vertical axis only, since y is zeroed; -1 snaps, while the
    /// default 5 at 30 fps moves about a sixth of the way each frame.
    /// </summary>
    public void SmoothLookAt(Vector3 position, float turnSmoothing = 5)
    {
        
        Vector3 deltaPosition = position - boxMonster.transform.position;
        deltaPosition.y = 0;
        if (deltaPosition != Vector3.zero)
        {
            Quaternion newLookRotation = Quaternion.LookRotation(deltaPosition, Vector3.up);
            if (turnSmoothing == -1f)
            {
                boxMonster.transform.rotation = newLookRotation;
            }
            else
            {
                boxMonster.transform.rotation = Quaternion.Lerp(boxMonster.transform.rotation, newLookRotation, turnSmoothing * Time.deltaTime);
            }
        }
    }

    void Update()
    {
        // While a move tween runs, the monster turns toward the box and follows it.
        if(isPlayingTween && boxMonster != null)
        {
            SmoothLookAt(transform.position);
            boxMonsterTrans.localPosition = transform.position;
        }

      
    }

    private void HideBox()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A real click passes the clicked object; MoveMonsterBox and HideBoxMovePs pass null for a
    /// move the box makes by itself, which costs no click and runs slower and linear.
    /// </summary>
    void onClick(GameObject go)
    {
        Vector3 toPos;
        if (go != null)
        {
            clickCount++;
            // float keeps the division fractional: after 2 clicks of 5 the bar shows 3 / 5 = 0.6.
            float blood = maxNeedClickCount - clickCount;
            bloodBar.value = blood / maxNeedClickCount;
            speed = 0.5f;
            easetype = iTween.EaseType.easeInBack;
            toPos = GetTweenPos(true);
        }
        else
        {
            speed = 2.5f;
            easetype = iTween.EaseType.linear;
            toPos = GetTweenPos(false);
        }

        

        // Stopping the shake and cancelling pending StartShake and MoveMonsterBox keeps a timer
        // set before this move from firing during it.
        StopShake();
        SetTimeout.Clear(StartShake);
        SetTimeout.Clear(MoveMonsterBox);
        gameObject.transform.localScale = Vector3.one;


        if (clickCount >= maxNeedClickCount)
        {
            //爆炸效果
            OpenBox();

        }
        else
        {


            isPlayedTipForMonster = true;

            if (boxMovePs == null)
            {
                boxMovePs = NguiParticle.GetParticle(10001228, null);
                boxMovePs.transform.parent = transform;
                boxMovePs.transform.localPosition = Vector3.zero;
            }
            boxMovePs.gameObject.SetActive(true);

            Hashtable args = new Hashtable();
            args.Add("easetype", easetype);
            args.Add("time", speed);
            args.Add("position", toPos);
            args.Add("islocal", true);
            // iTween calls this method by name on the box when the move ends, so renaming
            // HideBoxMovePs breaks the chain.
            args.Add("oncomplete", "HideBoxMovePs");
            iTween.MoveTo(gameObject, args);

            if (boxMonster != null)
            {
                TweenAlpha.Begin(box, 0, 0);
                boxMonster.SetActive(true);
            }
            
            isPlayingTween = true;

        }
    }

    private void MoveMonsterBox()
    {
        onClick(null);
    }

    private void HideBoxMovePs()
    {

        // With a random value of 0.4 or more, about 60% of the time, the box moves again at once;
        // otherwise it rests.
        if (UnityEngine.Random.value >= 0.4)
        {

            onClick(null);

        }
        else
        {
			int AnimaID = Animator.StringToHash("actionType");
			if (boxMonster != null)
			{
				monsterBoxAnimator.SetInteger(AnimaID, 401);
			}
			
			// The next move starts after 1.5 to 3 seconds unless a click cancels it first.
			SetTimeout.Start(MoveMonsterBox, 1.5f + (float)UnityEngine.Random.value * 1.5f);
            isPlayingTween = false;

            boxMovePs.gameObject.SetActive(false);

            SetTimeout.Start(StartShake, 0.5f);
            TweenAlpha.Begin(box, 0, 1);
            if (boxMonster != null)
            {
                boxMonster.SetActive(false);
            }
        }
    }

    void OpenBox()
    {

        

        // Removing the click handler and the countdown first keeps further clicks and the timeout
        // from acting on an opened box; if ClickSurpriseBox returns false, the box stays shown
        // without either.
        UIEventListener.Get(gameObject).onClick = null;
        SetInterval.Clear(CountDown);

        if (boxMonster != null)
        {
            boxMonster.SetActive(false);
        }

        //表示成功了，从箱子显示到领取显示
        bool clickSuccess = SingletonInstance<FightManager>.Instance.ClickSurpriseBox();
        if (clickSuccess)
        {
            NguiParticle opBox = NguiParticle.GetParticle(10001227, null);

            opBox.transform.parent = gameObject.transform;
            opBox.transform.localPosition = Vector3.zero;
            
            TweenAlpha.Begin(box, 0, 1);

            gameObject.SetActive(false);

            openSurpriseBox.SetActive(true);

            //开启领取动作显示
            SingletonInstance<FightManager>.Instance.FightPanel.HideSurpriseClick();

            openSurpriseBox.transform.localPosition = gameObject.transform.localPosition;

            SetTimeout.Start(HideOpenSurpriseBox, 0.5f);
        }
     
    }

    void HideOpenSurpriseBox()
    {
        openSurpriseBox.SetActive(false);
    }


}
