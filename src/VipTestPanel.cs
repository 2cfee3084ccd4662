/*
 * The VIP panel: on show it fills the recharge grid with one month-card row and one row per shop
 * pack, then positions them in two rows once the grid has children. It also subscribes to server
 * messages for pack purchases, VIP reward states, reward claims and card days left, and removes
 * those subscriptions on hide. Server replies update the remaining card days, the current VIP
 * level and the per-level reward states. Clicking a row confirms through Alert, then pays and
 * notifies the server with a command id. Further methods refresh VIP progress, privilege text,
 * reward items and button states from ConfigManager's vipConfDictionary and the latest reward
 * state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VipTestPanel : AppModule
{
    /// <summary>
    /// Days-left threshold: a month or year card with this many or more days remaining cannot be
    /// bought again (see OnCardGridClick).
    /// </summary>
    private const uint VIP_MAX_DAY = 90;

    private Transform recharge;
    private Transform privilege;
    // recharge
    private UIPanel rechargePanel;
    /// <summary>
    /// Holds the card row and all pack rows; SetGridPos positions its children by index.
    /// </summary>
    private UIGrid rechargeGrid;
    // privilege
    private UILabel privilegeLevelLabel;
    private UILabel privilegePrivilegeLabel;
    //获取下发的购买信息
    ProtoMsg.stVipBuyTaoCanInfo stVipBuyTaoCanInfo;
    //领取奖励
    ProtoMsg.stGetVipRew_SC vipBounsLingQu;
    //获取信息
    ProtoMsg.stUserVipRew_SC vipBounsState;

    /// <summary>
    /// Outgoing claim request, rebuilt on each claim in OnVipBounsLingQu_CS.
    /// </summary>
    ProtoMsg.stGetVipRew_CS cs_VipBounsLingQu;
    /// <summary>
    /// Outgoing reward-state request, rebuilt on each send in OnVipBounsState_CS.
    /// </summary>
    ProtoMsg.stUserVipRew_CS cs_VipBounsState;
    //当前等级
    int currentVipLevel;
    //礼包领取
    Transform lingqu;
    //vip背景切换
    Dictionary<int, UITexture> vipBgDic;
    //特权领取提示
    GameObject privilegeLingQu;
    //特权领取后不可点击
    UISprite sprite4;
    //鼠标的X坐标
    float mouseX;

    /// <summary>
    /// Days left on the month card (month or HK month type), set from the buy-info message and
    /// updated by RetVipDay.
    /// </summary>
    uint monthVipDay;
    /// <summary>
    /// Days left on the year card, set the same way as monthVipDay.
    /// </summary>
    uint yearVipDay;

    UILabel label_OldPrice;
    UILabel label_NewPrice;

    UILabel label_VipLevel;

    Transform libao_LingQu;

    /// <summary>
    /// Target of the VIP icon loaded in RefreshInfo; the load callbacks do nothing when it is null.
    /// </summary>
    UITexture v_Texture;
    /// <summary>
    /// The background now shown from vipBgDic; RefreshPrivilege hides it before showing the one for
    /// the new level.
    /// </summary>
    UITexture curVipTextureBg;

    Transform tequan_Buy;
    UILabel label_Buy;

    Transform xiake;

    Transform bouns1;
    Transform bouns2;

    Transform tequan;

    private UIScrollBar scrollBar;

    // Use by uibuilder
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        recharge = transform.Find("recharge");
        rechargePanel = CommonUtil.GetComponent<UIPanel>(transform, "recharge/rechargePanel");
        rechargeGrid = CommonUtil.GetComponent<UIGrid>(transform, "recharge/rechargePanel/rechargeGrid");
        rechargePanel.transform.localPosition = new Vector3(-400, 365, 0);
    }

    // Use by uibuilder
    protected override void OnShow()
    {
        // 充值
        OnRechargeClick(null);
        // The month card is added before any pack row.
        VipCardGrid card = VipCardGrid.GetCardGrid();
        card.Conf = VipRechargeXML.MonthCard;
        rechargeGrid.AddChild(card.transform);
        UIEventListener.Get(card.gameObject).onClick = OnCardGridClick;
        foreach (VipShopConf conf in VipRechargeXML.ShopList)
        {
            VipShopGrid shop = VipShopGrid.GetShopGrid();
            shop.Conf = conf;
            rechargeGrid.AddChild(shop.transform);
            UIEventListener.Get(shop.gameObject).onClick = OnShopGridClick;
        }
        // With 8 rows or fewer the flag is set, so the view stops dragging when its content fits;
        // with 9 or more the flag is cleared and dragging stays on.
        transform.Find("recharge/rechargePanel").GetComponent<UIScrollView>().disableDragIfFits = rechargeGrid.GetChildList().Count <= 8;
        // Each listener added here has a matching removal in OnHide, so adding or removing a
        // subscription means changing both methods.
        ProtoManager.AddMsgListener<ProtoMsg.stAckBuyTaoCanInfo_SC>(OnstAckBuyTaoCanInfo_SC);
        ProtoManager.AddMsgListener<ProtoMsg.stVipBuyTaoCanInfo>(OnstVipBuyTaoCanInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stGetVipRew_SC>(OnVipLingQuBouns);
        ProtoManager.AddMsgListener<ProtoMsg.stUserVipRew_SC>(OnVipBounsStates);
        ProtoManager.AddMsgListener<ProtoMsg.stAckTaoCanCardInfo_SC>(RetVipDay);
        SocketManager.AddCmdListener(6155u, OnCmd_6155);
        // Sent after the listeners are registered, so a reply that arrives at once still reaches a
        // handler.
        SocketManager.Send(6820u);
    }

    protected override void OnHide()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckBuyTaoCanInfo_SC>(OnstAckBuyTaoCanInfo_SC);
        ProtoManager.RemoveMsgListener<ProtoMsg.stVipBuyTaoCanInfo>(OnstVipBuyTaoCanInfo);
        ProtoManager.RemoveMsgListener<ProtoMsg.stGetVipRew_SC>(OnVipLingQuBouns);
        ProtoManager.RemoveMsgListener<ProtoMsg.stUserVipRew_SC>(OnVipBounsStates);
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckTaoCanCardInfo_SC>(RetVipDay);
        SocketManager.RemoveCmdListener(6155u, OnCmd_6155);
    }

    //VIP300 时间到期后协议
    void RetVipDay(BaseEvent be)
    {
        ProtoMsg.stAckTaoCanCardInfo_SC data = (be as ProtoEvent).GetData<ProtoMsg.stAckTaoCanCardInfo_SC>();

        // The month card and the HK month card share monthVipDay; any type other than the three
        // card constants is ignored.
        if (data.type == VipCardType.MONTH || data.type == VipCardType.MONTH_HK)
        {
            monthVipDay = data.leftDay;
        }
        else if (data.type == VipCardType.YEAR)
        {
            yearVipDay = data.leftDay;
        }
    }

    void OnstAckBuyTaoCanInfo_SC(BaseEvent e)
    {
        ProtoEvent _ProtoEvent = e as ProtoEvent;
        ProtoMsg.stAckBuyTaoCanInfo_SC data = _ProtoEvent.GetData<ProtoMsg.stAckBuyTaoCanInfo_SC>();
        bool has = false;
        // Merges the reply into the cached buy list: every entry of the same type takes the new
        // buycnt, and if none matches, one new entry with that type and count is appended.
        foreach (ProtoMsg.stAckBuyTaoCanInfo_SC info in stVipBuyTaoCanInfo.infos)
        {
            if (info.type == data.type)
            {
                has = true;
                info.buycnt = data.buycnt;
            }
        }

        if (!has)
        {
            ProtoMsg.stAckBuyTaoCanInfo_SC f = new ProtoMsg.stAckBuyTaoCanInfo_SC();
            f.type = data.type;
            f.buycnt = data.buycnt;
            stVipBuyTaoCanInfo.infos.Add(f);
        }
        // After recording the purchase, asks again for reward states; the reply is handled by
        // OnVipBounsStates.
        OnVipBounsState_CS();
    }

    void OnVipBounsState_CS()
    {
        // Sends an empty reward-state request; the reply is handled by OnVipBounsStates.
        cs_VipBounsState = new ProtoMsg.stUserVipRew_CS();
        ProtoManager.Send(cs_VipBounsState);
    }

    void OnVipBounsLingQu_CS(uint type)
    {
        // Claims reward vtype for currentVipLevel; the reply goes to OnVipLingQuBouns, where vtype
        // 1 is the free items and 2 the sale items.
        cs_VipBounsLingQu = new ProtoMsg.stGetVipRew_CS();
        cs_VipBounsLingQu.vip_lev = (uint)currentVipLevel;
        cs_VipBounsLingQu.vtype = type;
        ProtoManager.Send(cs_VipBounsLingQu);
    }

    void OnstVipBuyTaoCanInfo(BaseEvent e)
    {
        ProtoEvent _ProtoEvent = e as ProtoEvent;
        // Cached so later purchase replies can be merged into its infos list; both card day counts
        // are taken from it.
        stVipBuyTaoCanInfo = _ProtoEvent.GetData<ProtoMsg.stVipBuyTaoCanInfo>();
        monthVipDay = stVipBuyTaoCanInfo.kdaymonth;
        yearVipDay = stVipBuyTaoCanInfo.kdayyear;
        // Level rule, shared with OnVipBounsStates: the first level with a claimable free gift
        // wins; otherwise the actor's VIP level raised to at least 1, e.g. VipLevel 0 gives 1,
        // which keeps index currentVipLevel - 1 from going negative. GetStUserVipInfo reads
        // vipBounsState, so a reward-state reply must have been received first.
        if (GetStUserVipInfo() == null)
            currentVipLevel = Math.Max(1, (int)Global.ActorInfo.VipLevel);
        else
        {
            currentVipLevel = (int)GetStUserVipInfo().vip_lev;
        }
    }

    void OnVipLingQuBouns(BaseEvent e)
    {
        ProtoEvent _ProtoEvent = e as ProtoEvent;
        vipBounsLingQu = _ProtoEvent.GetData<ProtoMsg.stGetVipRew_SC>();
        // vip_lev is both the config key and, minus one, the index into vipBounsState.list, so
        // list[0] holds V1.
        VipConf vipConf = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[vipBounsLingQu.vip_lev];

        // vtype 1 stores free_state and pops one message per free item; vtype 2 stores sale_state
        // and pops one per sale item; other values change nothing.
        if (vipBounsLingQu.vtype == 1)
        {
            vipBounsState.list[vipBounsLingQu.vip_lev - 1].free_state = vipBounsLingQu.state;
            for (int i = 0; i < vipConf.freeItems.Count; i++)
            {
                ItemConf itemconf = SingletonInstance<ConfigManager>.Instance.itemConfMap[vipConf.freeItems[i].ID];
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得：") + itemconf.Name + " " + vipConf.freeItems[i].Count + LanguageXml.GetLanguage("个"), 1.5f);
            }
        }
        else if (vipBounsLingQu.vtype == 2)
        {
            vipBounsState.list[vipBounsLingQu.vip_lev - 1].sale_state = vipBounsLingQu.state;
            for (int i = 0; i < vipConf.saleItems.Count; i++)
            {
                ItemConf itemconf = SingletonInstance<ConfigManager>.Instance.itemConfMap[vipConf.saleItems[i].ID];
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得：") + itemconf.Name + " " + vipConf.saleItems[i].Count + LanguageXml.GetLanguage("个"), 1.5f);
            }
        }
    }

    void OnVipBounsStates(BaseEvent e)
    {
        ProtoEvent _ProtoEvent = e as ProtoEvent;
        // Replaces the whole reward-state snapshot; SetButtonState and GetStUserVipInfo read this
        // copy.
        vipBounsState = _ProtoEvent.GetData<ProtoMsg.stUserVipRew_SC>();

        if (GetStUserVipInfo() == null)
            currentVipLevel = Math.Max(1, (int)Global.ActorInfo.VipLevel);
        else
        {
            currentVipLevel = (int)GetStUserVipInfo().vip_lev;
        }

    }

    void OnCmd_6155(BaseEvent e)
    {

    }
    // 响应玩家点击充值按钮事件
    void OnRechargeClick(GameObject go)
    {
        // Requests fresh reward states, then starts the poll that positions the rows.
        OnVipBounsState_CS();
        Invoke();
    }

    /// <summary>
    /// Polls every 0.1 s until the rows exist, which is one card plus the packs, all added together
    /// in OnShow.
    /// </summary>
    void Invoke()
    {
        if (rechargeGrid.GetChildList().Count == 0)
        {
            // Unity's Invoke by method name schedules this same method again in 0.1 s; renaming
            // the method requires changing this string too.
            Invoke("Invoke", 0.1f);
        }
        else
        {
            SetGridPos();
        }
    }

    // 设置grid布局
    void SetGridPos()
    {
        // Two rows 400 apart: children 0 to 2 go to x 0, 400, 800 at y 0; children 3 onward go to
        // x -200, 200, 600 and so on at y -400, so the second row sits 200 to the left of the
        // first.
        for (int i = 0; i < rechargeGrid.GetChildList().Count; i++)
        {
            if (i < 3)
            {
                rechargeGrid.GetChild(i).transform.localPosition = new Vector3(400 * i, 0, 0);
			}
            else
            {
                rechargeGrid.GetChild(i).transform.localPosition = new Vector3(-200 + 400 * (i - 3), -400, 0);
            }
        }
    }

    // 月卡 or 年卡
    void OnCardGridClick(GameObject go)
    {
        VipCardGrid card = CommonUtil.GetComponent<VipCardGrid>(go.transform, string.Empty);
        // Guard: a month (or HK month) card or a year card with 90 or more days left only shows a
        // notice; e.g. 89 days still allows buying, 90 does not.
        if (card.Conf.type == VipCardType.MONTH || card.Conf.type == VipCardType.MONTH_HK)
        {
            if (monthVipDay >= VIP_MAX_DAY)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前月卡剩余天数过多，请过段时间再行够买！"), 1.5f);
                return;
            }
        }
        else if (card.Conf.type == VipCardType.YEAR)
        {
            if (yearVipDay >= VIP_MAX_DAY)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前年卡剩余天数过多，请过段时间再行够买！"), 1.5f);
                return;
            }
        }
        // The confirmation text is built from the card's price and name.
        Alert.Show(LanguageXml.GetLanguage("花费￥") + card.Conf.money + LanguageXml.GetLanguage("购买") + card.Conf.name + LanguageXml.GetLanguage("？"), () =>
        {
            if (card.Conf.type == VipCardType.MONTH || card.Conf.type == VipCardType.MONTH_HK)
            {
                //VIP
                PayManager.Pay(card.Conf.appleId);
            }
            else if (card.Conf.type == VipCardType.YEAR)
            {
                //VIP
                PayManager.Pay(card.Conf.appleId);
            }
            // The card type is cast to a byte for command 6817; 201, 202 and 204 all fit in a byte
            // unchanged. A card of any other type skips PayManager.Pay but still sends 6817.
            SocketManager.Send(6817u, (byte)card.Conf.type);
        });
    }

    void OnShopGridClick(GameObject go)
    {
        VipShopGrid shop = CommonUtil.GetComponent<VipShopGrid>(go.transform, string.Empty);
        // Confirms with the pack's price and gold, then pays with its appleId and sends command
        // 6821 with the pack type.
        Alert.Show(LanguageXml.GetLanguage("花费￥") + shop.Conf.money + LanguageXml.GetLanguage("购买") + shop.Conf.gold + LanguageXml.GetLanguage("元宝套餐？"), () =>
        {
            PayManager.Pay(shop.Conf.appleId);
            SocketManager.Send(6821u, shop.Conf.type);
        });
    }

    void RefreshInfo()
    {
        // VIP 0 loads item icon 285; VIP n of 1 or more loads icon n + 252, e.g. V3 loads 255.
        if (Global.ActorInfo.VipLevel == 0) TextureLoader.Load(AssetUtil.GetItemIconUrl(285), (Texture2D texture) => {
            if (v_Texture != null) { v_Texture.mainTexture = texture; v_Texture.MakePixelPerfect(); }
        });
        else TextureLoader.Load(AssetUtil.GetItemIconUrl((int)Global.ActorInfo.VipLevel + 252), (Texture2D texture) => {
            if (v_Texture != null) { v_Texture.mainTexture = texture; v_Texture.MakePixelPerfect(); }
        });
        // If the config has the next level, the next block shows recharge progress toward that
        // level's money; otherwise the max block shows and the current level's config is used.
        int VipNumber = (int)Global.ActorInfo.VipLevel + 1;
        if (SingletonInstance<ConfigManager>.Instance.vipConfDictionary.ContainsKey(VipNumber)) 
		{
            transform.Find("next").gameObject.SetActive(true);
            transform.Find("max").gameObject.SetActive(false);
            VipConf next = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[VipNumber];
            CommonUtil.GetComponent<UILabel>(transform, "progressLabel").text = Global.ActorInfo.RechargeNum + "/" + next.money;
            // The bar width scales to 668: e.g. RechargeNum 150 of next.money 600 gives 0.25 × 668
            // = 167; the bar is hidden while RechargeNum is 0.
            CommonUtil.GetComponent<UISprite>(transform, "progressSprite").width = (int)((float)Global.ActorInfo.RechargeNum / (float)next.money * 668.0f);
            CommonUtil.GetComponent<UISprite>(transform, "progressSprite").gameObject.SetActive(Global.ActorInfo.RechargeNum != 0);
            // Shows the amount still needed, next.money minus RechargeNum, after a gold-coloured
            // prefix, then the target level in red on the next label.
            CommonUtil.GetComponent<UILabel>(transform, "next/nextLabel_1").text = NguiUtil.GetColorString(LanguageXml.GetLanguage("再充值"), new Color(0.870588243f, 0.7333333f, 0.2627451f)) + (next.money - Global.ActorInfo.RechargeNum).ToString();
            CommonUtil.GetComponent<UILabel>(transform, "next/nextLabel_2").text = NguiUtil.GetColorString(LanguageXml.GetLanguage("升级为"), new Color(0.870588243f, 0.7333333f, 0.2627451f)) + NguiUtil.GetColorString("V" + VipNumber, Color.red);
        }
        else 
		{
            transform.Find("next").gameObject.SetActive(false);
            transform.Find("max").gameObject.SetActive(true);
            VipConf next = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[VipNumber-1];
            CommonUtil.GetComponent<UILabel>(transform, "progressLabel").text = Global.ActorInfo.RechargeNum + "/" + next.money;
            // At the top level the bar is always drawn at full width.
            CommonUtil.GetComponent<UISprite>(transform, "progressSprite").width = (int)668;
        }
    }

    void UpdateVipLingQu()
    {
    }

    void RefreshVipPrivilege()
    {
        // The hero preview shows only when the current level's config has an item, and takes that
        // item's HeroId; without an item it is hidden.
        VipConf conf = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel];
        if (conf.item != null)
        {
            xiake.gameObject.SetActive(true);
            ItemConf item = SingletonInstance<ConfigManager>.Instance.itemConfMap[conf.item.ItemId];
            if (item != null)
            {
                xiake.GetComponent<HeroSkillView>().HeroId = item.HeroId;
            }
        }
        else
        {
            xiake.gameObject.SetActive(false);
        }

    }

    /////松鼠购
    public void SetButtonState()
    {
        // Does nothing until a reward-state reply has arrived; entry currentVipLevel - 1 drives
        // both buttons.
        if(vipBounsState != null)
        {
            // free_state: 1 makes the gift button active with a red point; 0 and 2 grey it and
            // remove any red point; other values leave it unchanged.
            if (vipBounsState.list[currentVipLevel - 1].free_state == 0)
            {
                NguiUtil.SetGrey(libao_LingQu.gameObject, true);
                RedPoint point = libao_LingQu.gameObject.GetComponent<RedPoint>();
                if (point != null)
                {
                    // OnDestroy is called directly before Destroy, since Unity's Destroy only
                    // removes the component at the end of the frame.
                    point.OnDestroy();
                    Destroy(point);
                }
            }
            else if (vipBounsState.list[currentVipLevel - 1].free_state == 1)
            {
                NguiUtil.SetGrey(libao_LingQu.gameObject, false);
                RedPoint point = libao_LingQu.gameObject.GetComponent<RedPoint>();
                if (point == null)
                {
                    libao_LingQu.gameObject.AddComponent<RedPoint>();
                }
            }
            else if (vipBounsState.list[currentVipLevel - 1].free_state == 2)
            {
                NguiUtil.SetGrey(libao_LingQu.gameObject, true);
                RedPoint point = libao_LingQu.gameObject.GetComponent<RedPoint>();
                if (point != null)
                {
                    point.OnDestroy();
                    Destroy(point);
                }
            }

            // sale_state sets the buy button: 0 greyed as not reached, 1 active as buy, 2 greyed
            // as bought.
            if (vipBounsState.list[currentVipLevel - 1].sale_state == 0)
            {
                NguiUtil.SetGrey(tequan_Buy.gameObject, true);
                label_Buy.text = LanguageXml.GetLanguage("未达成");
            }
            else if (vipBounsState.list[currentVipLevel - 1].sale_state == 1)
            {
                NguiUtil.SetGrey(tequan_Buy.gameObject, false);
                label_Buy.text = LanguageXml.GetLanguage("购买");
            }
            else if (vipBounsState.list[currentVipLevel - 1].sale_state == 2)
            {
                NguiUtil.SetGrey(tequan_Buy.gameObject, true);
                label_Buy.text = LanguageXml.GetLanguage("已购买");
            }

            // The privilege tab keeps a red point while any level has a claimable free gift.
            if (GetStUserVipInfo() != null)
            {
                RedPoint point = tequan.gameObject.GetComponent<RedPoint>();
                if (point == null)
                {
                    tequan.gameObject.AddComponent<RedPoint>();
                }
            }
            else
            {
                RedPoint point = tequan.gameObject.GetComponent<RedPoint>();
                if (point != null)
                {
                    point.OnDestroy();
                    Destroy(point);
                }
            }
        }
    }

    // 获取VIP 信息
	public ProtoMsg.stUserVipInfo GetStUserVipInfo()
    {
        // Returns the first entry with free_state 1, which is the lowest claimable level because
        // list[i] holds level i + 1; returns null if none.
        for (int i = 0; i < vipBounsState.list.Count; i++)
        {
            if (vipBounsState.list[i].free_state == 1)
            {
                return vipBounsState.list[i];
            }
        }

        return null;
    }

    void RefreshPrivilege()
    {
        privilegeLevelLabel.text = "V" + currentVipLevel + LanguageXml.GetLanguage("特权");
        // Config text stores line breaks as a backslash followed by n; Replace turns them into
        // real newlines.
        privilegePrivilegeLabel.text = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel].privilegeDes.Replace("\\n", "\n");

        label_VipLevel.text = currentVipLevel.ToString();


        // Removing and then adding replaces the free items (type 7) and sale items (type 8) with
        // those of the current level.
        FactionItemBouns.Instance.ReMoveBounsDirt(FactionBounsEnum.FACTION_TYPE_7);
        FactionItemBouns.Instance.ReMoveBounsDirt(FactionBounsEnum.FACTION_TYPE_8);

        FactionItemBouns.Instance.AddBounsDirt(FactionBounsEnum.FACTION_TYPE_7, SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel].freeItems);
        FactionItemBouns.Instance.AddBounsDirt(FactionBounsEnum.FACTION_TYPE_8, SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel].saleItems);



        //移除礼  小
        foreach (ItemGrid grid in bouns1.GetComponentsInChildren<ItemGrid>()) {
            // Old item grids are destroyed before ShowItem refills bouns1 and bouns2.
            Destroy(grid.gameObject);
        }
        //购  大
        foreach (ItemGrid grid in bouns2.GetComponentsInChildren<ItemGrid>())
        {
            Destroy(grid.gameObject);
        }

        FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_7, bouns1, 3);
        FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_8, bouns2, 3);

        label_OldPrice.text = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel].peckOldPrice.ToString();
        label_NewPrice.text = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel].peckNewPrice.ToString();

        // 前进 后退按钮地灰度
        transform.Find("privilege/prevSprite").gameObject.SetActive(currentVipLevel > 1);
        // The previous arrow hides at V1, and the next arrow hides when the config has no higher
        // level.
        transform.Find("privilege/nextSprite").gameObject.SetActive(SingletonInstance<ConfigManager>.Instance.vipConfDictionary.ContainsKey(currentVipLevel + 1));


        //VIP背景
        if (curVipTextureBg != null) {
            curVipTextureBg.gameObject.SetActive(false);
        }
        // vipBgDic needs an entry for every level shown here; the previous background is hidden
        // first, so only one is visible.
        curVipTextureBg = vipBgDic[currentVipLevel];
        curVipTextureBg.gameObject.SetActive(true);

        // Each level change scrolls the privilege text back to its start.
        scrollBar.value = 0;
    }

}
