/*
 * A recharge-panel row for a gold pack: GetShopGrid loads the row prefab and attaches this
 * component, Awake hides the badge and bonus blocks while localizing their labels, and assigning
 * Conf fills the gold and price labels and shows one of three tier sprites chosen by pack type.
 */
using UnityEngine;

public class VipShopGrid : MonoBehaviour
{
    private VipShopConf conf;

    // Use this for initialization
    void Awake()
    {
        transform.Find("UISprite_14").gameObject.SetActive(false);
        transform.Find("bonus").gameObject.SetActive(false);
        transform.Find("bonus/UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("额外送");
        transform.Find("UISprite_14/nameLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("首次双倍");
    }

    public static VipShopGrid GetShopGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("VipShopGrid");
        return go.AddComponent<VipShopGrid>();
    }

    public VipShopConf Conf
    {
        get
        {
            return conf;
        }
        set
        {
            conf = value;
            CommonUtil.GetComponent<UILabel>(transform, "yuanbaoLabel").text = conf.gold.ToString();
            CommonUtil.GetComponent<UILabel>(transform, "priceLabel").text = LanguageXml.GetLanguage("￥") + conf.money.ToString();
            // All three tier sprites are hidden first, so reassigning Conf never leaves the
            // previous type's sprite visible.
            CommonUtil.GetComponent<UISprite>(transform, "UISprite_1").gameObject.SetActive(false);
            CommonUtil.GetComponent<UISprite>(transform, "UISprite_2").gameObject.SetActive(false);
            CommonUtil.GetComponent<UISprite>(transform, "UISprite_3").gameObject.SetActive(false);
            // Tiers by type: any type of 2 or less shows UISprite_3, 3 or 4 shows UISprite_2, and
            // 5 and above shows UISprite_1.
            if (conf.type <= 2)
            {
                CommonUtil.GetComponent<UISprite>(transform, "UISprite_3").gameObject.SetActive(true);
            }
            else if (conf.type <= 4)
            {
                CommonUtil.GetComponent<UISprite>(transform, "UISprite_2").gameObject.SetActive(true);
            }
            else
            {
                CommonUtil.GetComponent<UISprite>(transform, "UISprite_1").gameObject.SetActive(true);
            }
        }
    }



}
