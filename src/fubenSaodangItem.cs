/*
 * Shows one sweep result row: the run label, experience, money and the dropped items. The Info
 * setter fills the labels and adds item grids at scale zero. Tween then pops them in one at a
 * time, every 0.3 s, through a self-rescheduling Invoke chain. Update acts as a timeout that ends
 * the run if the chain has not. Both the chain and the timeout clear isTweening and cancel the
 * chain before calling the finish callback.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;
class FubenSaodangItem : MonoBehaviour
{
    private UIGrid dropGrid;
    /// <summary>
    /// Set only while a Tween run is in progress; it stops Update from raising the callback a
    /// second time.
    /// </summary>
    private bool isTweening = false;
    private int tweenIndex;
    private float tweenStartTime;
    private float tweenDurationTime;
    private Action callback;

    private List<ItemGrid> gridList = new List<ItemGrid>();
    public void Awake()
    {
        this.dropGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "dropGrid");
        base.transform.Find("Label1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("经验：");
        base.transform.Find("Label2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("铜币：");
    }

    public void Update()
    {
        if (this.isTweening && Time.time - this.tweenStartTime > this.tweenDurationTime)
        {
            this.isTweening = false;
            base.CancelInvoke("StartTween");
            callback();
        }
    }

    public FubenSaodangInfo Info
    {
        set
        {
            if (value.saodangType == "exam")
            {
                // Exam sweeps show Time as is; other sweeps add one to it for display.
                CommonUtil.GetComponent<UILabel>(base.transform, "nameLabel").text = LanguageXml.GetLanguage("第") + value.Time.ToString() + LanguageXml.GetLanguage("关扫荡");
            }
            else
            {
                CommonUtil.GetComponent<UILabel>(base.transform, "nameLabel").text = LanguageXml.GetLanguage("第") + (value.Time + 1).ToString() + LanguageXml.GetLanguage("次扫荡");
            }
            CommonUtil.GetComponent<UILabel>(base.transform, "expLabel").text = value.Exp.ToString();
            CommonUtil.GetComponent<UILabel>(base.transform, "moneyLabel").text = value.Money.ToString();
            CommonUtil.GetComponent<UISprite>(base.transform, "dropSprite").gameObject.SetActive(value.dropList.Count > 0);
            foreach (FubenSaodangItemInfo saodangInfo in value.dropList)
            {
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.ID = saodangInfo.ID;
                itemInfo.Count = saodangInfo.Count;
                ItemGrid itemGrid = ItemGrid.GetItemGrid();
                // The collider is removed so the drop icons in this row do not take clicks.
                UnityEngine.Object.Destroy(itemGrid.GetComponent<BoxCollider>());
                this.dropGrid.AddChild(itemGrid.transform);
                itemGrid.Info = itemInfo;
                // Items start invisible until Tween scales them in.
                itemGrid.transform.localScale = Vector3.zero;
                gridList.Add(itemGrid);
                NguiUtil.BringToTop(gameObject, itemGrid.gameObject);
            }
        }
    }

    /// <summary>
    /// Stops any running animation without calling the callback, and snaps every item to its final
    /// scale.
    /// </summary>
    public void Clear()
    {
        isTweening = false;
        base.CancelInvoke("StartTween");
        RestItemGrid();
    }

    public void RestItemGrid()
    {
        foreach (var item in this.gridList)
        {
            // Destroys the tween so it cannot keep changing the scale set on the next line.
            UnityEngine.Object.Destroy(item.GetComponent<TweenScale>());
            item.transform.localScale = Vector3.one * 0.8f;
        }
    }

    public void Tween(Action finish)
    {
        this.callback = finish;
        this.tweenIndex = 0;
        this.tweenStartTime = Time.time;

        // A timeout with slack: with 3 items it is 2.4 s, while the chain normally finishes at 1.2
        // s (0.3 s for each of the three items plus the closing call).
        this.tweenDurationTime = (this.gridList.Count + 1) * 0.6f;
        this.isTweening = true;

        this.Invoke("StartTween", 0.3f);
    }

    private void StartTween()
    {
        // The call after the last item ends the run.
        if (this.tweenIndex >= this.gridList.Count)
        {
            this.isTweening = false;
            base.CancelInvoke("StartTween");
            callback();
        }
        else
        {
            AnimationCurve curve = new AnimationCurve();
            curve.AddKey(new Keyframe(0, 0f));
            // The 1.2 key at 0.6 lets the factor go past 1, so the scale dips below 0.8 before
            // settling at 0.8.
            curve.AddKey(new Keyframe(0.6f, 1.2f));
            curve.AddKey(new Keyframe(1, 1f));

            this.gridList[this.tweenIndex].transform.localScale = Vector3.one * 1.2f;
            TweenScale ts = this.gridList[this.tweenIndex].gameObject.AddComponent<TweenScale>();
            ts.animationCurve = curve;
            ts.from = Vector3.one * 1.2f;
            ts.to = Vector3.one * 0.8f;
            ts.duration = 0.3f;
            ts.Play(true);

            this.tweenIndex++;
            // Schedules the next item; the chain stops once tweenIndex passes the last item or
            // CancelInvoke runs.
            this.Invoke("StartTween", 0.3f);
        }
    }
}
