/*
 * Sells one item, PriceXml.Instance.ItemID, at PriceXml.Instance.NowPrice through the store buy
 * panel UI. The quantity is capped by ServiceCombinePage3.lastItemCount and by the player's
 * diamonds. Setup loads the UI_Store_Buy module while no instance exists, swaps its StoreBuyPanel
 * component for this subclass and shows the item. The overridden handlers keep currentBuyNum and
 * currentGoldNum in step, and buying sends stReqBuyMergeServerItem_CS.
 */
using System;
using ProtoMsg;
using UnityEngine;

public class SpecialBuyPanel : StoreBuyPanel
{
    private static SpecialBuyPanel instance;

    private static Action<GameObject, string> arg;

    public static void Setup()
    {
        if (instance == null)
        {
            Main.Instance.StartLoad(ModuleEnum.UI_Store_Buy.ToString(),
                delegate(GameObject go, string tag)
                {
                    go.transform.localPosition = Global.GUIRootOffset;
                    go.transform.parent = null;
                    var panel = go.GetComponent<UIPanel>();
                    panel.depth = ModuleManager.TopDepth;
                    // The base component is removed before this subclass is added, so only the
                    // overrides below handle this panel's clicks.
                    Destroy(go.GetComponent<StoreBuyPanel>());
                    instance = go.AddComponent<SpecialBuyPanel>();
                    instance.Show(ConfigManager.Instance.getStoreItemInfoById(PriceXml.Instance.ItemID));
                });
        }
    }

    protected override void ShowPrice()
    {
        singlePrice = PriceXml.Instance.NowPrice;
        maxBuyNum = (int)ServiceCombinePage3.lastItemCount;
        base.ShowPrice();
    }

    protected override void onClickMax(GameObject go)
    {
        var diamond = (int)Global.ActorInfo.Diamand;
        if (diamond >= singlePrice)
        {
            // Example: 250 diamonds at a price of 40 gives 6. If maxBuyNum is 4, the cap lowers
            // this to 4 and the cost to 160.
            var i = (int)Mathf.Floor(diamond / singlePrice);
            if (i > Mathf.Min(maxBuyNum, 999)) i = Mathf.Min(maxBuyNum, 999);
            currentBuyNum = i;
            currentGoldNum = i * singlePrice;
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }
    }

    protected override void onClickAdd(GameObject go)
    {
        if (currentBuyNum < maxBuyNum)
        {
            // Checks whether one more unit still fits within the diamond balance before raising
            // the count.
            if (Global.ActorInfo.Diamand >= currentGoldNum + singlePrice)
            {
                ++currentBuyNum;
                currentGoldNum = singlePrice * currentBuyNum;
            }
            else
            {
                Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已达本次购买上限"), 1.5f);
        }
    }

    protected override void onClickReduce(GameObject go)
    {
        // The quantity never drops below 1 through this button.
        if (currentBuyNum > 1)
        {
            --currentBuyNum;
            currentGoldNum = singlePrice * currentBuyNum;
        }
    }

    protected override void onClickBuy(GameObject go)
    {
        if (currentGoldNum > Global.ActorInfo.Diamand)
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }
        else
        {
            var storepkg = new stReqBuyMergeServerItem_CS();
            storepkg.item = (uint)PriceXml.Instance.ItemID;
            storepkg.num = (uint)currentBuyNum;
            ProtoManager.Send(storepkg);
        }
        // Hide runs in both branches, so the panel also closes after the recharge alert is shown.
        Hide();
    }
}
