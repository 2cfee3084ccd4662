/*
 * Runs the gang turntable: shows the contribution cost, the current contribution and the spins
 * left, lays out the prize icons, and turns the start button to the won prize. OnShow subscribes
 * to two GangTurntableManager events, sets the manager up and requests the info. OnHide undoes
 * this, disposes the manager and opens the guild info module. A click checks the stored info,
 * requests a spin and disables both colliders. The item reply starts a 1.5-second rotation, and
 * DelayRestar re-enables the colliders and shows the prize at TurntableItemIndex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GangTurntablePanel : AppModule
{
    private const int REMOVE_INDEX = 3;

    private uint INIT_SPEED = 8;
    private uint MAX_COUNT = 8;

    /// <summary>
    /// Local x and y pairs for the prize icons, read at i*2 and i*2+1, which gives eight positions.
    /// </summary>
    private List<int> itemPosList = new List<int>() {-400, 370, -182, 290, -102, 70, -168, -140, -400, -235, -633, -140, -696, 70, -626, 290  };

    private UILabel costContributeTxt;
    private UILabel curContributeTxt;
    private UILabel turnCountTxt;
    private GameObject startBtnGO;
    private BoxCollider startBgBC;
    private BoxCollider startBC;
    private TweenRotation tweenRotation;
    private List<ItemGrid> itemList;

    protected override void OnAwake()
    {
        isStopTracking = true;

        CloseButton.AddCloseButton(this.transform, Hide);

        costContributeTxt = transform.Find("costContributeTxt").gameObject.GetComponent<UILabel>();
        curContributeTxt = transform.Find("curContributeTxt").gameObject.GetComponent<UILabel>();
        turnCountTxt = transform.Find("turnCountTxt").gameObject.GetComponent<UILabel>();
        startBtnGO = transform.Find("startBtn").gameObject;
        GameObject startBgGO = transform.Find("startBg").gameObject;
        startBgBC = startBgGO.GetComponent<BoxCollider>();
        startBC = startBtnGO.GetComponent<BoxCollider>();
        itemList = new List<ItemGrid>();
        // The tween sits on the start button, so the button itself turns; OnRetTurntableItem sets
        // the end angle for each spin.
        tweenRotation = startBtnGO.AddComponent<TweenRotation>();
        tweenRotation.from = Vector3.zero;
        // 1.5 seconds matches the delay given to SetTimeout.Start, so the prize popup appears
        // after the spin ends.
        tweenRotation.duration = 1.5f;
        tweenRotation.method = UITweener.Method.EaseOut;
        
        // Clicks come in through the background object; the button's own collider is only switched
        // together with it.
        UIEventListener.Get(startBgGO).onClick = OnClickStart;

        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派转盘");
        transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("消耗贡献：");
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前贡献：");
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("转动次数：");
        transform.Find("UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每日免费抽取一次，每日凌晨5:00重置");

        base.OnAwake();
    }

    protected override void OnShow()
    {
        // Listeners are added before Setup and the request so the reply finds a handler.
        GangTurntableManager.Instance.AddEventListener(GangTurntableManager.RET_TURNTABLE_INFO, OnRetTurntableInfo);
        GangTurntableManager.Instance.AddEventListener(GangTurntableManager.RET_TURNTABLE_ITEM, OnRetTurntableItem);

        GangTurntableManager.Instance.Setup();
        GangTurntableManager.Instance.ReqTurnbableInfoes();

        base.OnShow();
    }

    protected override void OnHide()
    {
        RemoveItemList();

        // Cancelling a pending DelayRestar and turning the colliders back on keeps a reopened
        // panel clickable if it was closed during a spin.
        SetTimeout.Clear(DelayRestar);
        startBgBC.enabled = startBC.enabled = true;

        GangTurntableManager.Instance.RemoveEventListener(GangTurntableManager.RET_TURNTABLE_INFO, OnRetTurntableInfo);
        GangTurntableManager.Instance.RemoveEventListener(GangTurntableManager.RET_TURNTABLE_ITEM, OnRetTurntableItem);
        GangTurntableManager.Instance.Dispose();

        ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, 1);

        base.OnHide();
    }

    private void OnRetTurntableInfo(BaseEvent be)
    {
        uint cur_contribute = GangTurntableManager.Instance.TurntableInfoes.CurContribute;
        string cur_contribute_str = cur_contribute.ToString();
        // A contribution below the cost is wrapped in a red color tag.
        if (GangTurntableManager.Instance.TurntableInfoes.CurContribute < GangTurntableManager.Instance.TurntableInfoes.CostContribute)
        {
            cur_contribute_str = "[ff0000]" + cur_contribute_str + "[-]";
        }

        curContributeTxt.text = cur_contribute_str;
        // A cost of 0 shows the free text instead of a number.
        costContributeTxt.text = GangTurntableManager.Instance.TurntableInfoes.CostContribute == 0 ? LanguageXml.GetLanguage("免费") : GangTurntableManager.Instance.TurntableInfoes.CostContribute.ToString();
        // Remaining spins are MaxCount minus UsedCount: MaxCount 5 and UsedCount 2 show 3/5, and
        // when all spins are used it shows a red 0/5.
        uint itemCount = GangTurntableManager.Instance.TurntableInfoes.MaxCount - GangTurntableManager.Instance.TurntableInfoes.UsedCount;
        turnCountTxt.text = (itemCount == 0 ? "[FF0000]0[-]" : itemCount.ToString()) + "/" + GangTurntableManager.Instance.TurntableInfoes.MaxCount;

        // Icons are built once per opening; later info replies only refresh the labels.
        if (itemList.Count > 0)
        {
            return;
        }

        uint itemListCount = (uint)GangTurntableManager.Instance.TurntableInfoes.ItemList.Count;
        ItemSimpleInfo itemInfo;
        ItemGrid itemGrid;
        for (int i = 0; i < itemListCount; i++)
        {
            itemInfo = GangTurntableManager.Instance.TurntableInfoes.ItemList[i];
            itemGrid = ItemGrid.GetItemGrid();
            itemGrid.Info = itemInfo.Info;
            itemGrid.transform.localScale *= 0.8f;
            itemGrid.transform.parent = transform;
            // Example: i=2 places the icon at (-102, 70).
            itemGrid.transform.localPosition = new Vector3(itemPosList[i * 2], itemPosList[i * 2 + 1], 0);
            // The item ID is stored in the object name so ShowItemInfo can parse it back.
            itemGrid.gameObject.name = itemInfo.ID.ToString();
            UIEventListener.Get(itemGrid.gameObject).onClick = ShowItemInfo;
            NguiUtil.BringToTop(this.transform.gameObject, itemGrid.gameObject);

            itemList.Add(itemGrid);
        }
    }

    private void ShowItemInfo(GameObject go)
    {
        ItemTips.Show(Convert.ToInt32(go.name));
    }

    private void OnRetTurntableItem(BaseEvent be)
    {
        tweenRotation.ResetToBeginning();
        // Each index step adds 45 degrees clockwise on top of two full turns, so index 3 ends at
        // -3*45-720 = -855 degrees. ResetToBeginning makes every spin start from zero.
        tweenRotation.to = new Vector3(0, 0, -GangTurntableManager.Instance.TurntableItemIndex * 45 - 720);
        tweenRotation.PlayForward();

        SetTimeout.Start(DelayRestar, 1.5f);
    }

    private void RemoveItemList()
    {
        foreach (ItemGrid itGrid in itemList)
        {
            // This destroys the whole icon GameObject, and the list is then cleared so that
            // OnRetTurntableInfo rebuilds icons after a reopen.
            UnityEngine.Object.Destroy(itGrid.gameObject);
        }
        itemList.Clear();
    }

    private void OnClickStart(GameObject go)
    {
        // The checks run in order: info present, contribution at least the cost, spins left. The
        // first failure shows a popup and sends nothing.
        if (GangTurntableManager.Instance.TurntableInfoes == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("数据未返回，请尝试重新打开界面！"), 1.5f);
            return;
        }
        if (GangTurntableManager.Instance.TurntableInfoes.CurContribute < GangTurntableManager.Instance.TurntableInfoes.CostContribute)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前贡献不足！"), 1.5f);
            return;
        }
        if (GangTurntableManager.Instance.TurntableInfoes.UsedCount >= GangTurntableManager.Instance.TurntableInfoes.MaxCount)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日转盘次数已用完，请明日再来！"), 1.5f);
            return;
        }

        GangTurntableManager.Instance.ReqTurnbableaItem();

        // Both colliders stay off until DelayRestar or OnHide, which blocks a second spin while
        // one is running.
        startBgBC.enabled = startBC.enabled = false;
    }

    private void DelayRestar()
    {
        SetTimeout.Clear(DelayRestar);
        startBgBC.enabled = startBC.enabled = true;
        // The prize comes from the same index the rotation used, read from the stored item list.
        ItemSimpleInfo itemSimplify = GangTurntableManager.Instance.TurntableInfoes.ItemList[(int)GangTurntableManager.Instance.TurntableItemIndex];
        List<ItemInfo> infoes = new List<ItemInfo>();
        infoes.Add(itemSimplify.Info);
        ItemAlert.Show(infoes);
    }
}
