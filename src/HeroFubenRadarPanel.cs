/*
 * Shows sweep results for a set of levels. OnShow turns the model into one row per level and
 * places each reward in its level's row. StartTween then creates rows one at a time, and each
 * row's tween calls it again, until the finish button and particle appear. A click on the mask
 * skips the rest of the chain by building the remaining rows at once. While tweening, Update keeps
 * the scroll bar pinned to the bottom.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroFubenRadarPanel : AppModule
{
    private UISprite dragSprite;
    private UIScrollBar dropScrollBar;
    private UIPanel dropPanel;
    private UIScrollView dropScrollView;
    private Transform finishButton;

    private List<FubenSaodangInfo> infoList;

    /// <summary>
    /// Index of the next row to create. It equals infoList.Count once every row exists, and both
    /// click handlers check that.
    /// </summary>
    private int tweenIndex;
    private bool tweening;

    private List<FubenSaodangItem> saodangItemList;

    public void Update()
    {
        // When the content is taller than the view (bar size below 0.95), the view stays scrolled
        // to the newest row.
        if (tweening && dropScrollBar.barSize < 0.95f)
        {
            dropScrollBar.value = 1;
        }
    }

    NguiParticle finishParticle;
    public void OnDisable()
    {
        // The particle is parented to this panel, so it is destroyed here rather than left behind.
        if (finishParticle != null && finishParticle.gameObject != null)
            Destroy(finishParticle.gameObject);
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        CloseButton.AddCloseButton(transform, Hide);
        dragSprite = CommonUtil.GetComponent<UISprite>(transform, "maskBg");
        dropScrollBar = CommonUtil.GetComponent<UIScrollBar>(transform, "scrollBar");
        dropPanel = CommonUtil.GetComponent<UIPanel>(transform, "dropPanel");
        dropScrollView = CommonUtil.GetComponent<UIScrollView>(transform, "dropPanel");
        finishButton = transform.Find("dropPanel/finishSprite");
        UIEventListener.Get(dragSprite.gameObject).onClick = OnDragClick;
        UIEventListener.Get(finishButton.gameObject).onClick = OnFinishClick;

        transform.Find("nameLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("扫荡收益");
    }

    /// <summary>
    /// Flattens every level's rewards into one list. It reads _model, so OnShow must assign _model
    /// before calling it.
    /// </summary>
    private Cmd_6207 TransformModel(HeroFubenRadarModel model)
    {
        Cmd_6207 info = new Cmd_6207(null);
        info.BonusList = new List<FubenSaodangItemInfo>();
        for (int i = 0; i < model.radarList.Count; i++)
        {
            HeroFubenRadarItemModel itemModel = _model.radarList[i];
            foreach (ItemSimpleInfo itemInfo in itemModel.rewardList)
            {
                FubenSaodangItemInfo dropInfo = new FubenSaodangItemInfo(null);
                dropInfo.Count = itemInfo.Count;
                dropInfo.ID = itemInfo.ID;
                // The index is later used directly as a position in infoList. Level 3 lands in the
                // third row, and a level beyond the row count would throw.
                dropInfo.Index = itemModel.level - 1;
                info.BonusList.Add(dropInfo);
            }
        }
        return info;
    }

    protected override void OnShow()
    {
        infoList = new List<FubenSaodangInfo>();
        tweenIndex = 0;
        tweening = false;
        // Rows from the previous show are destroyed before a new list is started.
        if (saodangItemList != null)
        {
            foreach (FubenSaodangItem oldItem in saodangItemList)
            {
                if (oldItem != null)
                    Destroy(oldItem.gameObject);
            }
        }
        saodangItemList = new List<FubenSaodangItem>();

        finishButton.transform.localPosition = Vector3.zero;
        finishButton.gameObject.SetActive(false);

        _model = data as HeroFubenRadarModel;
        info = TransformModel(data as HeroFubenRadarModel);

        for (int i = 0; i < _model.radarList.Count; i++)
        {
            HeroFubenRadarItemModel itemModel = _model.radarList[i];
            FubenSaodangInfo item = new FubenSaodangInfo();
            item.saodangType = "exam";
            // The row number counts up from startLevel. For example, a startLevel of 5 gives rows
            // 5, 6 and 7.
            item.Time = _model.startLevel + i;
            item.Exp = itemModel.exp;
            item.Money = itemModel.gold;
            item.dropList = new List<FubenSaodangItemInfo>();

            infoList.Add(item);
        }

        foreach (FubenSaodangItemInfo dropInfo in info.BonusList)
        {
            FubenSaodangInfo item = infoList[dropInfo.Index];
            item.dropList.Add(dropInfo);
        }
        StartTween();
    }

    /// <summary>
    /// Each row's Tween receives this method as its completion callback, so the rows animate one
    /// after another. When the index passes the end, the finish state is set up.
    /// </summary>
    private void StartTween()
    {
        if (tweenIndex >= infoList.Count)
        {
            tweening = false;
            // The finish button sits 150 units below the stacked height of all the rows.
            finishButton.transform.localPosition = new Vector3(0, -GetHeight(tweenIndex) - 150);
            finishButton.gameObject.SetActive(true);
            NguiUtil.BringToTop(dropPanel.gameObject, finishButton.gameObject);

            //刷新ScorllView
            dropScrollView.ResetPosition();
            if (dropScrollBar.barSize < 0.95f)
            {
                dropScrollBar.value = 1;
            }

            SingletonInstance<SoundManager>.Instance.Play(307002);

            CloseButton.AddCloseButton(transform, Hide);

            finishParticle = NguiParticle.GetParticle("10001190");
            finishParticle.transform.parent = transform;
            finishParticle.transform.localPosition = Vector3.zero;
            finishParticle.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        }
        else
        {
            tweening = true;
            GameObject itemGo = Main.Instance.StartLoadGrid("UI_FUEBN_SAODANG_ITEM");
            FubenSaodangItem saodangItem = itemGo.AddComponent<FubenSaodangItem>();
            saodangItem.Info = infoList[tweenIndex];

            saodangItem.transform.parent = dropPanel.transform;
            saodangItem.transform.localScale = Vector3.one;
            // Each row is placed at the stacked height of the rows before it, offset upward by
            // 100.
            saodangItem.transform.localPosition = new Vector3(0, -GetHeight(tweenIndex) + 100);

            saodangItemList.Add(saodangItem);

            saodangItem.Tween(StartTween);
            tweenIndex++;
        }
    }

    /// <summary>
    /// A click after all rows are built closes the panel. Otherwise it stops tweening, builds the
    /// missing rows without animation and shows the finish button.
    /// </summary>
    private void OnDragClick(GameObject obj)
    {
        if (tweenIndex >= infoList.Count)
        {
            Hide();
            return;
        }

        tweening = false;

        // 加载所有没有动画的
        int count = infoList.Count - saodangItemList.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject itemGo = Main.Instance.StartLoadGrid("UI_FUEBN_SAODANG_ITEM");
            FubenSaodangItem saodangItem = itemGo.AddComponent<FubenSaodangItem>();
            saodangItem.Info = infoList[tweenIndex];

            saodangItem.transform.parent = dropPanel.transform;
            saodangItem.transform.localScale = Vector3.one;
            saodangItem.transform.localPosition = new Vector3(0, -GetHeight(tweenIndex) + 100);

            saodangItemList.Add(saodangItem);

            tweenIndex++;
        }

        // 刷新所有对象
        foreach (FubenSaodangItem item in saodangItemList)
        {
            // Clear is called on every row, including the ones that already animated.
            item.Clear();
        }

        finishButton.transform.localPosition = new Vector3(0, -GetHeight(tweenIndex) - 150);
        finishButton.gameObject.SetActive(true);
        NguiUtil.BringToTop(dropPanel.gameObject, finishButton.gameObject);

        //刷新ScorllView
        dropScrollView.ResetPosition();
        if (dropScrollBar.barSize < 0.95f)
        {
            dropScrollBar.value = 1;
        }

        CloseButton.AddCloseButton(transform, Hide);
    }

    private void OnFinishClick(GameObject obj)
    {
        Hide();
    }

    /// <summary>
    /// Starts at 20, then adds 150 for a row without drops and 350 for a row with drops. For
    /// example, index 2 over rows [empty, has drops] gives 20 + 150 + 350 = 520.
    /// </summary>
    private int GetHeight(int index)
    {
        int height = 20;
        for (int i = 0; i < index; i++)
        {
            FubenSaodangInfo info = infoList[i];
            if (info.dropList.Count <= 0)
            {
                height = height + 150;
            }
            else
            {
                height = height + 350;
            }
        }
        return height;
    }

    private Cmd_6207 info;

    private HeroFubenRadarModel _model;
}
