/*
 * Reuses the store buy prefab to buy a holiday bargain pack. Setup loads UI_Store_Buy once, swaps
 * its StoreBuyPanel component for a VipBuyPanel held in a static field, and shows it. Later calls
 * reuse that instance until Dispose hides it and clears the field. OnShow turns a DayRechargeState
 * into a buy cap and unit price, then passes a storeItemInfo to the base OnShow. The plus and
 * minus buttons keep the quantity between 1 and the cap, and the total cost within Diamand.
 */
using UnityEngine;
using ProtoMsg;

public class VipBuyPanel : StoreBuyPanel
{
    static VipBuyPanel instance = null;
    BargainPriceModel brm;

    public static void Setup(object obj = null)
    {
        if (instance == null)
        {
            // A loading alarm covers the asynchronous load and is hidden in the load callback.
            LoadingAlert.ShowAlarm(string.Empty, false, 0, true);
            Main.Instance.StartLoad(ModuleEnum.UI_Store_Buy.ToString(), (go, type) =>
            {
                go.transform.localPosition = Global.GUIRootOffset;
                go.transform.parent = null;
                UIPanel panel = go.GetComponent<UIPanel>();
                panel.depth = ModuleManager.TopDepth;
                // The prefab's own StoreBuyPanel is destroyed so that only this subclass drives
                // the panel.
                Object.Destroy(go.GetComponent<StoreBuyPanel>());
                instance = go.AddComponent<VipBuyPanel>();
                instance.Show(obj);
                LoadingAlert.HideAlarm();
            });
        }
        else
        {
            instance.Show(obj);
        }
    }

    public static void Dispose()
    {
        if (instance != null)
        {
            instance.Hide();
            instance = null;
        }
    }

    protected override void OnShow()
    {
        DayRechargeState newData = data as DayRechargeState;
        brm = SingletonInstance<HolidayXml>.Instance.GetBargainPriceModel((int)newData.rechargeYb);
        int yb = (int)newData.rechargeYb;

        // When rechargeYb is 4, the count and price come from the first item's Count and
        // ExpiredTime instead of the model.
        if (yb == 4)
        {
            brm.count = brm.itemList[0].Count;
            brm.price = (int)brm.itemList[0].ExpiredTime;
        }
        // The cap is the remaining allowance. For example, a count of 5 with state 2 gives 3.
        maxBuyNum = brm.count-newData.state;

        storeItemInfo mInfo = new storeItemInfo();
        mInfo.ID = brm.itemList[0].ID;
        singlePrice = brm.price;
        // data is replaced so that the base OnShow sees a storeItemInfo holding only the item ID.
        data = mInfo;
        base.OnShow();
    }

    protected override void OnConfirm()
    {
        Hide();
        base.OnConfirm();
    }

    protected override void onClickAdd(GameObject go)
    {        
        if (currentBuyNum < maxBuyNum)
        {
            // For example, with a price of 100, a quantity of 2 (cost 200) and 250 Diamand, the
            // next step would cost 300, so an alert is shown.
            if (Global.ActorInfo.Diamand >= currentGoldNum + singlePrice)
            {
                currentBuyNum++;
                currentGoldNum = singlePrice * currentBuyNum;
            }
            else
            {
                Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), OnClose);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已达本次购买上限"), 1.5f);
        }
    }

    protected override void onClickReduce(GameObject go)
    {
        // The quantity never drops below 1.
        if (currentBuyNum > 1)
        {
            currentBuyNum--;
            currentGoldNum = singlePrice * currentBuyNum;
        }
    }

    protected override void ReqBuyItem()
    {
        stReqHolidayActAw_CS reqItem = new stReqHolidayActAw_CS();
        reqItem.func_type = (uint)HolidayEnum.SALEFUN;
        // The purchase is identified by the model's vipLevel and the chosen quantity.
        reqItem.value = (uint)brm.vipLevel;
        reqItem.count = (uint)currentBuyNum;
        ProtoManager.Send(reqItem);
    }

    /// <summary>
    /// Left empty because singlePrice is already set in OnShow.
    /// </summary>
    protected override void GetPrice()
    {
        
    }

    protected override void AddBuyListener()
    {
        
    }
}
