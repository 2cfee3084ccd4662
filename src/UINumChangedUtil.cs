/*
 * Drives a quantity picker built from the child objects preBtn, nextBtn, numTxtInput (which
 * contains numTxt) and an optional maxBtn. It steps the value by turnPageNum, keeps it between
 * turnPageNum and MaxNum, enables or disables the buttons at those limits, and dispatches UPDATE
 * after each change it shows. Holding a button repeats the step through UpdatePressState, which is
 * registered with Main.RunInUpdate. Dispose must be called to unregister it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UINumChangedUtil
{

    public const string UPDATE = "UPDATE";

    public UINumChangedUtil(GameObject go, int turnPageNum = 1, bool isCanInput = true, bool isShowMax = true)
    {
        this.turnPageNum = turnPageNum;
        this.isShowMax = isShowMax;

        Transform tra = go.gameObject.transform;

        preBtn = tra.Find("preBtn").gameObject.GetComponent<UIButton>();
        nextBtn = tra.Find("nextBtn").gameObject.GetComponent<UIButton>();

        numTxt = tra.Find("numTxtInput/numTxt").gameObject.GetComponent<UILabel>();
        numTxtInput = tra.Find("numTxtInput").gameObject.GetComponent<UIInput>();
        // Turning the collider off makes the field impossible to edit.
        tra.Find("numTxtInput").gameObject.GetComponent<BoxCollider>().enabled = isCanInput;

        if (isCanInput)
        {
            EventDelegate.Add(numTxtInput.onChange, OnNumChanged);
        }

        Transform maxBtnTra = tra.Find("maxBtn");
        if (maxBtnTra != null)
        {
            maxBtn = maxBtnTra.gameObject.GetComponent<UIButton>();
            UIEventListener.Get(maxBtn.gameObject).onClick = OnMaxNum;
        }

        gapTime = 0f;


        UIEventListener.Get(preBtn.gameObject).onClick = OnPreNum;
        // onClick steps once, while onPress only sets the held flag that UpdatePressState reads.
        UIEventListener.Get(preBtn.gameObject).onPress = OnPreNum;
        UIEventListener.Get(nextBtn.gameObject).onClick = OnNextNum;
        UIEventListener.Get(nextBtn.gameObject).onPress = OnNextNum;

        Main.RunInUpdate(UpdatePressState);
    }

    /// <summary>
    /// gapTime adds up while a button is held, and once it passes 0.2 s one step is taken.
    /// UpdateNumTxt then resets it to zero, so a held button steps about every 0.2 s. If both are
    /// held, the previous button wins.
    /// </summary>
    void UpdatePressState()
    {
        if (isPressPre)
        {
            gapTime += Time.deltaTime;
            if (gapTime > GAP_TIME)
            {
                OnPreNum(null);
            }
        }
        else if (isPressNext)
        {
            gapTime += Time.deltaTime;
            if (gapTime > GAP_TIME)
            {
                OnNextNum(null);
            }
        }
    }

    private const float GAP_TIME = 0.2f;

    private UIButton preBtn;
    private UIButton nextBtn;
    private UIButton maxBtn;

    private UILabel numTxt;
    private UIInput numTxtInput;

    private int mCurNum;
    private int mMaxNum;
    private int turnPageNum;

    private float gapTime;
    private bool isShowMax;

    private bool isPressPre;
    private bool isPressNext;

    EventDispatcher eventDispatcher = new EventDispatcher();

    private void OnPreNum(GameObject go)
    {
        mCurNum -= turnPageNum;
        // The lower limit is turnPageNum, not zero. With a step of 5 and a value of 12, one step
        // gives 7; the next step gives 2, which is at most 5, so the value is clamped to 5 and
        // preBtn is disabled.
        if (mCurNum <= turnPageNum)
        {
            OnMiniNum();
        }
        else
        {
            SetPreBtnState(true);
            SetNextBtnState(true);
            UpdateNumTxt();
        }
    }

    private void OnPreNum(GameObject go, bool isPress)
    {
        isPressPre = isPress;
    }

    private void OnNextNum(GameObject go)
    {
        mCurNum += turnPageNum;
        // Reaching or passing the maximum clamps the value to mMaxNum and disables nextBtn.
        if (mCurNum >= mMaxNum)
        {
            OnMaxNum(null);
        }
        else
        {
            SetPreBtnState(true);
            SetNextBtnState(true);
            UpdateNumTxt();
        }
    }

    private void OnNextNum(GameObject go, bool isPress)
    {
        isPressNext = isPress;
    }

    private void OnMaxNum(GameObject go)
    {
        // preBtn stays enabled only when there is more than one value to go back to.
        SetPreBtnState(mMaxNum > 1);
        SetNextBtnState(false);

        mCurNum = mMaxNum;
        UpdateNumTxt();
    }

    private void UpdateNumTxt()
    {
        gapTime = 0f;
        // Writes both the label and the input field, then notifies listeners added through
        // AddEventListener.
        numTxt.text = numTxtInput.value = mCurNum.ToString();

        eventDispatcher.DispatchEvent(new BaseEvent(UPDATE));
    }

    private void OnNumChanged()
    {
        // An empty field is ignored so that it can be cleared while typing.
        if (numTxtInput.value == string.Empty)
            return;

        int i = numTxtInput.value.IndexOf("-");
        if (i == -1)
        {
            // int.Parse throws on text that is not a number or that overflows an int.
            mCurNum = int.Parse(numTxtInput.value);

            if (mCurNum >= mMaxNum)
            {
                OnMaxNum(null);
            }
            else if (mCurNum <= turnPageNum)
            {
                OnMiniNum();
            }
            else
            {
                SetPreBtnState(true);
                SetNextBtnState(true);
            }
        }
        else
        {
            // When the text contains a minus sign, mCurNum is left unchanged, and UpdateNumTxt
            // below writes the previous value back into the field.
            string str = numTxtInput.value;
            str.Remove(i);
        }

        UpdateNumTxt();
    }

    private void OnMiniNum()
    {
        SetPreBtnState(false);
        SetNextBtnState(true);

        mCurNum = turnPageNum;
        UpdateNumTxt();
    }

    public void AddEventListener(string type, System.Action<BaseEvent> listener)
    {
        eventDispatcher.AddEventListener(type, listener);
    }

    public void RemoveEventListener(string type, System.Action<BaseEvent> listener)
    {
        eventDispatcher.RemoveEventListener(type, listener);
    }


    public void Dispose()
    {
        // Stops the per-frame press check and the input change handler.
        Main.CancelRunInUpdate(UpdatePressState);
        EventDelegate.Remove(numTxtInput.onChange, OnNumChanged);
    }

    public void SetPreBtnState(bool value)
    {
        preBtn.isEnabled = value;
    }

    public void SetNextBtnState(bool value)
    {
        nextBtn.isEnabled = value;
    }

    public void SetMaxBtnState(bool value)
    {
        // maxBtn stays null when the maxBtn child is absent.
        maxBtn.isEnabled = value;
    }

    public int CurNum
    {
        get
        {
            return mCurNum;
        }
        set
        {
            // Sets the shown value directly, without clamping, button updates or an UPDATE event.
            mCurNum = value;
            numTxt.text = numTxtInput.value = mCurNum.ToString();
        }
    }

    public int MaxNum
    {
        get
        {
            return mMaxNum;
        }
        set
        {
            mMaxNum = value;
            // The input accepts only as many characters as the maximum has digits; for example, a
            // maximum of 250 allows 3.
            numTxtInput.characterLimit = mMaxNum.ToString().Length;

            // With isShowMax set, every new maximum also becomes the current value and dispatches
            // UPDATE; otherwise the current value and the buttons are left as they were.
            if (isShowMax)
            {
                numTxtInput.value = value.ToString();
                OnMaxNum(null);
            }
        }
    }
}
