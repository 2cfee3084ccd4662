/*
 * One row of the daily recharge list. It reuses DailyOnlineGiftGrid's Data flow but takes its
 * description and items from HolidayXml's daily recharge model, keyed by the row's recharge value.
 * It claims with function type 105 and sends the player to payment while the target is unmet.
 */
using UnityEngine;


public class DailyRechargeGrid : DailyOnlineGiftGrid
{    

    public DailyRechargeGrid()
    { }



    protected override void CreateItemList()
    {        
        funType = 105;

        // The local variable data shadows the inherited field, hence base.data for the key.
        var data = HolidayXml.Instance.GetDailyRechargeModel((int)base.data.rechargeYb);
        nameTxt.text = data.desc;
        UpdateItemList(data.itemList);
    }
    /// <summary>
    /// Closes every open module before opening payment.
    /// </summary>
    protected override void GoCompleteTarget(GameObject go)
    {
        ModuleManager.HideAll();

        PayManager.Pay();
    }

    /// <summary>
    /// 0未达成, 1可领取, 2已领取
    /// </summary>
    public int ButtonState
    {
        get
        {
            return data.state;
        }
        // This property hides rather than overrides the base one, so the base Data setter runs the
        // base version. DailyRechargePage sets it again through a DailyRechargeGrid reference to
        // get the go and claim button swap.
        set
        {
            data.state = value;

            string btn = string.Empty;
            
            if (value == 0)
            {
                btn = LanguageXml.GetLanguage("前往");
                goBtn.SetActive(true);
                getBtn.SetActive(false);
            }
            else if (value == 1)
            {
                btn = LanguageXml.GetLanguage("领取");
                goBtn.SetActive(false);
                getBtn.SetActive(true);
                NguiUtil.SetGreyAndBoxCollider(getBtn, false);
            }
            else if (value == 2)
            {
                btn = LanguageXml.GetLanguage("已领取");
                goBtn.SetActive(false);
                getBtn.SetActive(true);
                NguiUtil.SetGreyAndBoxCollider(getBtn, true);
            }

            stateTxt.text = btn;

        }

    }
}
