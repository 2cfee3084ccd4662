/*
 * Shows one red-packet exchange entry: item icon, name, bought versus available count, red packets
 * needed and the amount per exchange. GetRedPacketItemGrid loads the RPItem grid object and adds
 * this component, whose Awake caches the child widgets and sets two caption labels. Assigning Info
 * then fills everything from the record and its item config, and loads the icon asynchronously
 * into iconTexture through OnLoad.
 */
using UnityEngine;

public class RedPacketItem : MonoBehaviour
{
    private UITexture iconTexture;          //图标
    private UISprite heroFrag;              //英雄碎片边框
    private UILabel itemName;               //名称
    private UILabel nowNum;                 //当前数量
    private UILabel totalNum;               //总量
    private UILabel needNum;                //所需红包数量
    private UILabel onceNum;                //一次兑换数量

    private ItemConf itemConf;
    private storeRedPacketItemInfo info;

    private int iconID = 0;

    public static RedPacketItem GetRedPacketItemGrid()
    {
        GameObject rpItem = Main.Instance.StartLoadGrid("RPItem");
        rpItem.AddComponent<RedPacketItem>();
        // If the loaded object is active, Awake has already run during AddComponent, so Info can
        // be set on the returned item.
        return rpItem.GetComponent<RedPacketItem>();
    }

    public void Awake()
    {
        iconTexture = transform.Find("iconTexture").GetComponent<UITexture>();
        heroFrag = transform.Find("heroFrag").GetComponent<UISprite>();
        itemName = transform.Find("itemName").GetComponent<UILabel>();
        nowNum = transform.Find("nowNum").GetComponent<UILabel>();
        totalNum = transform.Find("totalNum").GetComponent<UILabel>();
        needNum = transform.Find("needNum").GetComponent<UILabel>();
        onceNum = transform.Find("onceNum").GetComponent<UILabel>();

        heroFrag.gameObject.SetActive(false);

        transform.Find("UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("需要红包：");
        transform.Find("UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("可兑换数量：");
    }


    public void Clear()
    {
               
    }


    public storeRedPacketItemInfo Info
    {
        get { return info; }
        set
        {
            info = value;
            if (info == null)
            {
                Clear();
            }
            else
            {
                string url = string.Empty;
                heroFrag.gameObject.SetActive(false);
              
                itemConf = SingletonInstance<ConfigManager>.Instance.getItemByID(info.getConf().itemID);
                // The hero fragment frame shows only for item type 2001.
                heroFrag.gameObject.SetActive(itemConf.Type == 2001);
               

                // The icon reloads only when its id changes, and iconID starts at 0, so the first
                // item with a non-zero icon always loads.
                if (iconID != itemConf.Icon)
                {
                    iconID = itemConf.Icon;
                    // Types 2001 and 2003 take hero icon URLs, and every other type takes an item
                    // icon URL.
                    if (itemConf.Type == 2001)
                    {
                        heroFrag.gameObject.SetActive(true);
                        url =  AssetUtil.GetHeroNormalIconUrl(iconID);
                    }
                     else if (itemConf.Type == 2003)
                    {
                        url = AssetUtil.GetHeroNormalIconUrl(iconID);
                    }
                    else
                    {
                        url = AssetUtil.GetItemIconUrl(iconID);
                    }
                    TextureLoader.Load(url, OnLoad);
                }

                itemName.text = info.itemName;
                nowNum.text = info.havebuy.ToString();
                // Counts render as two labels: for example havebuy 3 and canbuy 10 show "3" and
                // "/10".
                totalNum.text = "/" + info.canbuy;
                needNum.text = info.getConf().needRedPacket.ToString();
                onceNum.text = info.getConf().onceNum.ToString();
            }
        }
    }

    private void OnLoad(Texture2D texture)
    {
        // The load completes later, so the texture widget is checked before use.
        if (iconTexture != null)
        {
            iconTexture.mainTexture = texture;
        }
    }
}
