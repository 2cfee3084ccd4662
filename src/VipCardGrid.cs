/*
 * A recharge-panel row for a VIP card: GetCardGrid loads the row prefab through Main and attaches
 * this component, and assigning Conf writes the card's name, gold, daily gold and
 * currency-prefixed price into child labels.
 */
using UnityEngine;

public class VipCardGrid : MonoBehaviour
{
    private VipCardConf conf;

    // Use this for initialization
    void Awake()
    {
        transform.Find("UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每天领取");
    }

    public static VipCardGrid GetCardGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("VipCardGrid");
        return go.AddComponent<VipCardGrid>();
    }

    public VipCardConf Conf
    {
        get
        {
            return conf;
        }
        set
        {
            conf = value;
            // The setter reads conf at once, so a null value is not accepted here.
            CommonUtil.GetComponent<UILabel>(transform, "nameLabel").text = conf.name;
            CommonUtil.GetComponent<UILabel>(transform, "yuanbaoLabel").text = conf.gold.ToString();
            CommonUtil.GetComponent<UILabel>(transform, "bonusLabel").text = conf.everyDayGold.ToString();
            CommonUtil.GetComponent<UILabel>(transform, "priceLabel").text = LanguageXml.GetLanguage("￥") + conf.money.ToString();
        }
    }


}
