/*
 * Shows a single mystery-merchant offer passed in as stMysteryItemInfo. OnShow looks the offer up
 * in the config's mysteryDict, first by the info's vip level and then by item id, and closes the
 * panel if any of these checks fails. initUI fills the icon, the quantity and the old and new
 * prices from that config entry. Buying sends one purchase request of the mystery type for the
 * configured quantity and closes the panel. Giving up sends a quit request.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

/// <summary>
/// 神秘商店
/// </summary>
public class StoreMysteryPanel : AppModule
{
    private UILabel labelTimeLeft;      //剩余时间
    private UILabel oldPrice;           //原价
    private UILabel nowPrice;           //现价
    private UILabel itemIntr;           //物品介绍
    private Transform iconBg;     //物品icon
    private UIButton btnBuy;            //购买
    private UIButton btnCancel;         //取消

    private stMysteryItemInfo mysinfo;
    private int itemID = 0;             //当前物品id
    private int vip_level = 0;          //请求信息时发送来的vip登记
    /// <summary>
    /// Nested lookup: the vip level maps to a table keyed by item id, which holds each
    /// StoreMysteryConf.
    /// </summary>
    public Dictionary<int, Dictionary<int, StoreMysteryConf>> mysteryDict;
    /// <summary>
    /// Set only after both lookups succeed; initUI and onClickBuy read it.
    /// </summary>
    private StoreMysteryConf smc;
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform,Hide);
        labelTimeLeft   = transform.Find("labelTimeLeft").GetComponent<UILabel>();
        oldPrice        = transform.Find("oldPrice").GetComponent<UILabel>();
        nowPrice        = transform.Find("nowPrice").GetComponent<UILabel>();
        itemIntr        = transform.Find("itemIntr").GetComponent<UILabel>();
        iconBg          = transform.Find("iconBg");
        btnBuy          = transform.Find("btnBuy").GetComponent<UIButton>();
        btnCancel       = transform.Find("btnCancel").GetComponent<UIButton>();
        UIEventListener.Get(btnBuy.gameObject).onClick = onClickBuy;
        UIEventListener.Get(btnCancel.gameObject).onClick = onClickCancel;


                transform.Find("labelTitle").GetComponent<UILabel>().text       = LanguageXml.GetLanguage("神秘商人");
                transform.Find("labelTime").GetComponent<UILabel>().text        = LanguageXml.GetLanguage("剩余时间：");
                transform.Find("labelIntr").GetComponent<UILabel>().text        = LanguageXml.GetLanguage("这位侠客，老夫看你骨骼惊奇，必然是练武奇才！老夫与你有缘，愿意将此宝物低价出售于你，你是否愿意购买？");
                transform.Find("itemIntr").GetComponent<UILabel>().text         = LanguageXml.GetLanguage("各位侠客，老夫看你骨骼惊奇，必然是练武");
                transform.Find("labelOld").GetComponent<UILabel>().text         = LanguageXml.GetLanguage("原价：");
                transform.Find("labelNow").GetComponent<UILabel>().text         = LanguageXml.GetLanguage("现价：");
                transform.Find("btnCancel/UILabel_9").GetComponent<UILabel>().text = LanguageXml.GetLanguage("放弃");
                transform.Find("btnBuy/UILabel_8").GetComponent<UILabel>().text    = LanguageXml.GetLanguage("购买");
    }

    protected override void OnShow()
    {
        if (data != null)
        {
            if (data is stMysteryItemInfo)
            {
                mysinfo         = data as stMysteryItemInfo;
                itemID          = (int)mysinfo.mysid;
                vip_level       = (int)mysinfo.vip_level;
                // The dictionary is taken fresh from the config manager on each show.
                mysteryDict     = ConfigManager.Instance.storeItemConf.mysteryDict;

                // Both keys must exist before smc is read; otherwise the panel logs a message and
                // closes.
                if (mysteryDict.ContainsKey(vip_level))
                {
                    if (mysteryDict[vip_level].ContainsKey(itemID))
                    {
                        smc = mysteryDict[vip_level][itemID];
                        initUI();
                    }
                    else
                    {
                        Debug.Log(LanguageXml.GetLanguage("对应V等级中没有此项物品。"));
                        Hide();
                    }
                }
                else
                {
                    Debug.Log(LanguageXml.GetLanguage("没有对应的V等级。"));
                    Hide();
                }
            }
            else
            {
                Debug.Log(LanguageXml.GetLanguage("初始化数据类型错误！"));
                Hide();
            }
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("没有初始数据！"));
            Hide();
        }
    }

    protected override void OnHide()
    {
        mysinfo = null;
    }


    /// <summary>
    /// 根据层数据刷新UI
    /// </summary>
    private void initUI()
    {
        ItemGrid itemGrid = ItemGrid.GetItemGrid();
        itemGrid.ItemID = itemID;
        itemGrid.transform.parent = iconBg;
        itemGrid.transform.localPosition = Vector3.zero;
        itemGrid.transform.localScale *= 0.9f;
        // The configured quantity is shown on the icon's label.
        itemGrid.Label = smc.num.ToString();

        NguiUtil.BringToTop(iconBg.gameObject, itemGrid.gameObject);


        oldPrice.text = smc.oldPrice.ToString();
        nowPrice.text = smc.nowPrice.ToString();
        // The description comes from the item config looked up by smc.id, not by itemID.
        itemIntr.text = ConfigManager.Instance.getItemByID(smc.id).Desc;
    }



    private void onClickBuy(GameObject go)
    {
        ProtoMsg.stReqBuyStoreItem_CS stReqBuyStoreItem_CS = new ProtoMsg.stReqBuyStoreItem_CS();
        stReqBuyStoreItem_CS.id = (uint)itemID;
        // The quantity is the configured bundle size, not a number the player chooses.
        stReqBuyStoreItem_CS.num = (uint)smc.num;
        stReqBuyStoreItem_CS.type = ProtoMsg.STORE_ITEM_TYPE.S_ITEM_MYSTERY;
        ProtoManager.Send(stReqBuyStoreItem_CS);
        // The panel closes right after sending, without waiting for a reply.
        Hide();
    }

    private void onClickCancel(GameObject go)
    {
        // Only the quit request is sent; this handler does not close the panel itself.
        ProtoMsg.stReqQuitMystery_CS stReqQuitMystery_CS = new ProtoMsg.stReqQuitMystery_CS();
        ProtoManager.Send(stReqQuitMystery_CS);
    }

    public void refreshMysteryTime()
    {
        // Reads mystime from the current offer, so it needs mysinfo, which is set in OnShow and
        // cleared in OnHide.
        labelTimeLeft.text = CommonUtil.GetCoolingTime(mysinfo.mystime);
    }
}
