/*
 * Drives an equipment strengthening panel: it shows the selected equipment's level, attribute gain
 * and costs, and sends strengthen requests in single, five-step and all-auto modes. SetEquipInfo
 * stores the equipment, and showInfo or checkInfo draws it; gold-change events rerun the cost part
 * through onCoinChange. Cost previews come from AutoNeedCoin, which walks levels until gold or the
 * actor level runs out and then spends the shared freeNum counter on free strengthen items.
 * getAllAutoCoin repeats that over all of the hero's equipment and also sets the canStrengthenOne
 * and strengthenNotFull flags that the click handlers read later. Help requests are sent with a
 * one-shot reply listener, and playerEffect batches success tips in auto mode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EquipQiangHuaPage
{

    private Transform transform;
    private HeroInfo currentHeroInfo;
    private EquipItemInfo currentEquipInfo;
    private EquipUpgradeConf currentEquipConf;
    private Transform qiangHuaFullPage, detail,consumeCoin,consumeToken;
    private UIButton normalBtn, autoBtn,allAutoBtn;
    /// <summary>
    /// VIP level that enables the all-auto button; below it the button is greyed and a click opens
    /// the privilege view for this level.
    /// </summary>
    private const int SAO_DANG_VIP = 5;
    private string attString;
    private string typeName;
    /// <summary>
    /// Attribute values at the current strengthen level and at the next one, used for the detail
    /// labels and the success text.
    /// </summary>
    private int currentNum, nextNum;
    private int lastNum;
    private int totalCount;
    /// <summary>
    /// Set to the current equipment just before each strengthen request is sent.
    /// </summary>
    private EquipItemInfo lastInfo;
    Transform qiuzhu;
    UIButton qiuzhuBtn;
    UILabel qiuzhuNum,qiuzhuTime, qiuzhuIntr;
    UILabel allAutoNumTxt, allAutoItemTxt;
    public EquipQiangHuaPage(Transform tran)
    {
        // Starts the working free-item counter from the manager's count; the cost methods reset
        // and consume it later.
        freeNum = EquipManager.freeStrengthenItemCount;
        transform = tran;
        normalBtn = transform.Find("buttons/normalBtn").GetComponent<UIButton>();
        autoBtn = transform.Find("buttons/autoBtn").GetComponent<UIButton>();
        qiangHuaFullPage = transform.Find("jiangHuaFull");
        detail = transform.Find("detail");
        consumeCoin = detail.Find("consumeCoin");
        consumeToken = detail.Find("consumeToken");
        qiuzhu = transform.Find("qiuzhu");
        qiuzhuBtn = qiuzhu.Find("qiuzhuBtn").GetComponent<UIButton>();
        qiuzhuNum = qiuzhu.Find("num").GetComponent<UILabel>();
        qiuzhuTime = qiuzhu.Find("time").GetComponent<UILabel>();
        // Cooldown label starts at zero time until UpDateHelpTime or updateQiuzhu replaces it.
        qiuzhuTime.text = CommonUtil.GetCoolingTime(0);
        qiuzhuIntr = qiuzhu.Find("qiuzhuBtn/intr").GetComponent<UILabel>();
        allAutoNumTxt = consumeCoin.Find("allAutoNum").GetComponent<UILabel>();
        allAutoItemTxt = consumeToken.Find("allAutoNum").GetComponent<UILabel>();
        allAutoBtn = transform.Find("buttons/allAutoBtn").GetComponent<UIButton>();
        // The max-level panel stays hidden until showInfo finds level 100 or more.
        qiangHuaFullPage.gameObject.SetActive(false);

        qiuzhu.Find("qiuzhuBtn/intr").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("免费求助");
        qiuzhu.Find("num/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余    次");
        transform.Find("jiangHuaFull/level/lab").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("等级：");
        transform.Find("jiangHuaFull/level/labNow").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("级");
        transform.Find("jiangHuaFull/des0/name").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("生命：");
        transform.Find("jiangHuaFull/gold/lab0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("恭喜！");
        transform.Find("jiangHuaFull/gold/lab1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("此装备已强化至满级");
        transform.Find("buttons/normalBtn/lable").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("强化");
        transform.Find("buttons/autoBtn/lable").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("强化5次");
        transform.Find("buttons/allAutoBtn/lable").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键强化");
        transform.Find("detail/level/lab").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("等级：");
        transform.Find("detail/level/labNow").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("级");
        transform.Find("detail/level/labNext").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("级");
        transform.Find("detail/des0/name").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("生命：");
        transform.Find("detail/gold/lab1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("拥有铜币：");
        transform.Find("detail/gold/lab0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("拥有令牌：");
        transform.Find("detail/consumeToken/lab0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("单次消耗");
        // Every label named lab1 under consumeCoin gets the same localized text, however deep it
        // sits in the hierarchy.
        List<UILabel> labelList = CommonUtil.GetComponentsInChildren<UILabel>(transform.Find("detail/consumeCoin"));
        foreach (UILabel label in labelList)
        {
            if (label.name == "lab1")
            {
                label.text = LanguageXml.GetLanguage("自动消耗");
            }
        }
    }

    public void UpDateHelpTime()
    {
        // The manager holds remaining seconds as an int, and it is cast to uint for the
        // cooling-time formatter.
        qiuzhuTime.text = CommonUtil.GetCoolingTime((uint)EquipManager.helpLeftStrengthenTime);
    }

    public void updateQiuzhu()
    {
        qiuzhuNum.text = EquipManager.helpLeftStrengthenCount.ToString();
        // Any remaining cooldown counts as active and greys the help button.
        setTimeVisible(EquipManager.helpLeftStrengthenTime > 0);
    }

    void setTimeVisible(bool isVisible)
    {
        // With no cooldown, the label shows that no cooldown is running, and the button is greyed
        // only when no help uses are left.
        if (!isVisible)
        {
            qiuzhuTime.text = LanguageXml.GetLanguage("无冷却");
            NguiUtil.SetGrey(qiuzhuBtn.gameObject, EquipManager.helpLeftStrengthenCount <= 0);
        }
        else
        {
            NguiUtil.SetGrey(qiuzhuBtn.gameObject, true);
        }
    }

    /// <summary>
    /// The page hides itself when no equipment is set; otherwise it redraws everything through
    /// showInfo.
    /// </summary>
    public void checkInfo()
    {
        if (currentEquipInfo == null)
        {
            transform.gameObject.SetActive(false);
        }
        else
        {
            transform.gameObject.SetActive(true);
            showInfo();
        }
    }

    private GuideInfo guideInfo;
    public void OnShow(int page = -1)
    {
        // The check is on the event name only, so a listener already registered for that name
        // stops this one from being added.
        if (!CampManager.HasEventListener("updateGoldChange"))
        {
            CampManager.AddEventListener("updateGoldChange", onCoinChange);
        }
        // Assigning onClick replaces any earlier delegate, so repeated OnShow calls do not stack
        // handlers.
        UIEventListener.Get(normalBtn.gameObject).onClick = ClickNormalQiangHua;
        UIEventListener.Get(autoBtn.gameObject).onClick = ClickAutoQiangHua;
        UIEventListener.Get(allAutoBtn.gameObject).onClick = ClickAllAutoQiangHua;
        UIEventListener.Get(qiuzhuBtn.gameObject).onClick = onClickHelpStrengthen;
        qiuzhuNum.text = EquipManager.helpLeftStrengthenCount.ToString();

        //*** 自动强化新手引导
        if (autoBtn.gameObject.GetComponent<GuideInfo>() == null)
        {
            guideInfo = autoBtn.gameObject.AddComponent<GuideInfo>();
            guideInfo.transform = autoBtn.gameObject.transform;
            guideInfo.id = 50012;
        }
        else
        {
            guideInfo = autoBtn.gameObject.GetComponent<GuideInfo>();
        }
        guideInfo.isClick = false;

    }

    /// <summary>
    /// Removes the gold listener and any help-reply listener still waiting, then drops the root
    /// transform that the Find-based methods use.
    /// </summary>
    public void OnHide()
    {
        CampManager.RemoveEventListener("updateGoldChange", onCoinChange);
        ProtoManager.RemoveMsgListener<ProtoMsg.stReqHelpBubble_SC>(onGetHelpStrengthenBack);
        transform = null;
    }

    /// <summary>
    /// Recomputes only the cost labels and button states; it returns early while the new-equipment
    /// module is not in the module dictionary.
    /// </summary>
    void onCoinChange(BaseEvent e)
    {
        if (!ModuleManager.GetModuleDictionary.ContainsKey(ModuleEnum.UI_NEW_EQUIP))
        {
            return;
        }
        if (currentEquipInfo != null)
        {
            int level = currentEquipInfo.strengthen_level;
            int cost = 0;
            // When any free strengthen item is held, the single-step gold cost counts as zero, so
            // the gold label turns green.
            if (EquipManager.freeStrengthenItemCount == 0)
            {
                cost = EquipManager.StrengthenCost(level);
            }
            Color color = Global.ActorInfo.Gold < cost ? Color.red : Color.green;

            detail.Find("gold/total").GetComponent<UILabel>().text = TaskManager.stringColor(Global.ActorInfo.Gold.ToString(), color);
            // freeNum is reset before each preview because AutoNeedCoin decrements it.
            freeNum = EquipManager.freeStrengthenItemCount;
            int costCoin = AutoNeedCoin(level, SAO_DANG_VIP);


            // A non-positive auto cost falls back to the single-step cost; for example, when free
            // items cover every level in the run, the label shows cost (0 with free items).
            consumeCoin.Find("autoNum").GetComponent<UILabel>().text = costCoin <= 0 ? cost.ToString() : CommonUtil.simplifyNum((uint)costCoin);
            consumeToken.Find("autoNum").GetComponent<UILabel>().text = autoNeedToken.ToString();

            freeNum = EquipManager.freeStrengthenItemCount;
            // The all-auto preview also refreshes canStrengthenOne and strengthenNotFull for the
            // click handlers.
            costCoin = getAllAutoCoin(TOTAL_MAX_QH);
            allAutoNumTxt.text = costCoin <= 0 ? cost.ToString() : CommonUtil.simplifyNum((uint)costCoin);
            allAutoItemTxt.text = totalNeedToken.ToString();

            // Strengthening is blocked when gold is below the single cost or the equipment has
            // already reached the actor level.
            if (Global.ActorInfo.Gold < cost || level >= Global.ActorInfo.Level)
            {
                NguiUtil.SetGrey(normalBtn.gameObject, true);
                NguiUtil.SetGrey(autoBtn.gameObject, true);
                NguiUtil.SetGrey(allAutoBtn.gameObject, true);
            }
            else
            {
                NguiUtil.SetGrey(normalBtn.gameObject, false);
                NguiUtil.SetGrey(autoBtn.gameObject, false);
                NguiUtil.SetGrey(allAutoBtn.gameObject, Global.ActorInfo.VipLevel < SAO_DANG_VIP);
            }
        }
    }

    public void SetHeroInfo(HeroInfo info)
    {
        currentHeroInfo = info;
    }

    /// <summary>
    /// With re set, the same equipment ID is replaced and redrawn, a different ID only refreshes
    /// costs and keeps the old equipment, and an empty slot takes the new one and draws it. Without
    /// re, the value is only stored, and checkInfo or showInfo must draw it.
    /// </summary>
    public void SetEquipInfo(EquipItemInfo equipInfo, bool re = false)
    {
        if (re)
        {
            if (currentEquipInfo != null)
            {
                if (currentEquipInfo.ID == equipInfo.ID)
                {
                    currentEquipInfo = equipInfo;
                    showInfo();
                }
                else
                {
                    onCoinChange(null);
                }
            }
            else
            {
                currentEquipInfo = equipInfo;
                showInfo();
            }
        }
        else
        {
            currentEquipInfo = equipInfo;
        }
    }

    public void showInfo()
    {
        if (currentEquipInfo != null)
        {
            // The upgrade config is found through the equipment's own config ID, and the attribute
            // name and slot position come from that config ID.
            currentEquipConf = EquipManager.getEquipAdvanceConf(currentEquipInfo.Conf.ID);
            typeName = EquipManager.getEquipAttributeName(currentEquipConf.id);
            int pos = EquipManager.getEquipPos(currentEquipConf.id);
            int level = currentEquipInfo.strengthen_level;
            int upgradeLevel = currentEquipInfo.upgrade_level;
            currentNum = EquipManager.getEquipGrowAttribute(pos, upgradeLevel, level);
            EquipManager.setEquipQualityName(transform.Find("target/name").gameObject.GetComponent<UILabel>(), currentEquipConf.name, upgradeLevel);
            setCurrEqpOfIcon(transform.Find("target/icon"));

            // Strengthen level can't exceed the actor level, so all three buttons grey at that
            // bound; otherwise all-auto still needs the VIP level.
            if (level >= Global.ActorInfo.Level)
            {
                NguiUtil.SetGrey(normalBtn.gameObject, true);
                NguiUtil.SetGrey(autoBtn.gameObject, true);
                NguiUtil.SetGrey(allAutoBtn.gameObject, true);
            }
            else
            {
                NguiUtil.SetGrey(normalBtn.gameObject, false);
                NguiUtil.SetGrey(autoBtn.gameObject, false);
                NguiUtil.SetGrey(allAutoBtn.gameObject, Global.ActorInfo.VipLevel < SAO_DANG_VIP);
            }

            // From level 100 on, the max-level panel replaces the detail view and the single, auto
            // and help controls.
            if(level >= 100)
            {
                qiangHuaFullPage.gameObject.SetActive(true);
                qiangHuaFullPage.Find("des0/name").GetComponent<UILabel>().text = typeName;
                qiangHuaFullPage.Find("des0/currentNum").GetComponent<UILabel>().text = currentNum.ToString();
                detail.gameObject.SetActive(false);
                normalBtn.gameObject.SetActive(false);
                autoBtn.gameObject.SetActive(false);
                qiuzhu.gameObject.SetActive(false);
            }
            else
            {
                qiangHuaFullPage.gameObject.SetActive(false);
                detail.gameObject.SetActive(true);
                normalBtn.gameObject.SetActive(true);
                autoBtn.gameObject.SetActive(true);
                qiuzhu.gameObject.SetActive(true);

                detail.Find("level/currentLevel").GetComponent<UILabel>().text = level.ToString();
                detail.Find("level/nextLevel").GetComponent<UILabel>().text = (level + 1).ToString();
                // The next-level attribute is computed only below level 100; the full page uses
                // currentNum alone.
                nextNum = EquipManager.getEquipGrowAttribute(pos, upgradeLevel, level + 1);
                detail.Find("des0/name").GetComponent<UILabel>().text = typeName;
                detail.Find("des0/currentNum").GetComponent<UILabel>().text = currentNum.ToString();
                detail.Find("des0/nextNum").GetComponent<UILabel>().text = nextNum.ToString();
                // Preset success text using the one-level attribute gain, e.g. current 120 and
                // next 130 gives "+10".
                attString = LanguageXml.GetLanguage("强化成功！") + typeName + "+" + (nextNum - currentNum);

                int cost = 0;
                if (EquipManager.freeStrengthenItemCount == 0)
                {
                    cost = EquipManager.StrengthenCost(level);
                }
                Color color = Global.ActorInfo.Gold < cost ? Color.red : Color.green;
                detail.Find("gold/total").GetComponent<UILabel>().text = TaskManager.stringColor(Global.ActorInfo.Gold.ToString(), color);
                detail.Find("gold/totalNum").GetComponent<UILabel>().text = EquipManager.freeStrengthenItemCount.ToString();
                freeNum = EquipManager.freeStrengthenItemCount;
                // Five-step preview for the auto button: gold and free items are spread over up to
                // five levels from the current one.
                int costCoin = AutoNeedCoin(level, SAO_DANG_VIP);


                consumeCoin.Find("autoNum").GetComponent<UILabel>().text = costCoin <= 0 ? cost.ToString() : CommonUtil.simplifyNum((uint)costCoin);
                consumeToken.Find("autoNum").GetComponent<UILabel>().text = autoNeedToken.ToString();


                freeNum = EquipManager.freeStrengthenItemCount;
                // TOTAL_MAX_QH removes the step limit, so the all-auto preview runs each item
                // until gold or the actor level stops it.
                costCoin = getAllAutoCoin(TOTAL_MAX_QH);
                allAutoNumTxt.text = costCoin <= 0 ? cost.ToString() : CommonUtil.simplifyNum((uint)costCoin);
                allAutoItemTxt.text = totalNeedToken.ToString();

                // Single-step gold is 0 when a free item is held; otherwise it is the cost of the
                // current level.
                consumeCoin.Find("onceNum").GetComponent<UILabel>().text = EquipManager.freeStrengthenItemCount <= 0 ? EquipManager.StrengthenCost(level).ToString() : "0";
                if(level >= Global.ActorInfo.Level)
                {
                    consumeToken.Find("onceNum").GetComponent<UILabel>().text = "0";
                }
                else
                {
                    // Below the actor level, one free item is shown as the single-step item cost
                    // when any is held.
                    consumeToken.Find("onceNum").GetComponent<UILabel>().text = EquipManager.freeStrengthenItemCount <= 0 ? "0" : "1";
                }
                if (Global.ActorInfo.Gold < cost || level >= Global.ActorInfo.Level)
                {
                    NguiUtil.SetGrey(normalBtn.gameObject, true);
                    NguiUtil.SetGrey(autoBtn.gameObject, true);
                    NguiUtil.SetGrey(allAutoBtn.gameObject, true);
                }
                else
                {
                    NguiUtil.SetGrey(normalBtn.gameObject, false);
                    NguiUtil.SetGrey(autoBtn.gameObject, false);
                    NguiUtil.SetGrey(allAutoBtn.gameObject, Global.ActorInfo.VipLevel < SAO_DANG_VIP);
                }
            }

            
        }
    }
    /// <summary>
    /// Flags and token totals written by getAllAutoCoin and AutoNeedCoin and read later by the
    /// click handlers and NeedRedPoint.
    /// </summary>
    private bool strengthenNotFull = false;
    private bool canStrengthenOne = false;
    private int totalNeedToken = 0;
    private int autoNeedToken = 0;
    private const int TOTAL_QH = 5;
    private const int TOTAL_MAX_QH = 999999;//写的很大，直到游戏中主角对应装备不能强化为止
    /// <summary>
    /// 一键强化需要多少铜币
    /// </summary>
    /// <param name="strengthMaxNum">强化几次</param>
    /// <returns>n次，不是3次全部满级，算n次</returns>
    int getAllAutoCoin(int strengthMaxNum = 5)
    {
        // Resets the token total before any early return, so a missing hero leaves it at zero.
        totalNeedToken = 0;
        if (currentHeroInfo == null)
        {
            return 0;
        }
        strengthenNotFull = false;
        canStrengthenOne = false;

        freeNum = EquipManager.freeStrengthenItemCount;
        // The hero's equipment list is refilled from the manager's list before it is sorted and
        // summed.
        currentHeroInfo.addEquip2Me(EquipManager.GetList());
        List<EquipItemInfo> equipInfoList = currentHeroInfo.EquipList;
        int myneed = 0;
        if (equipInfoList.Count > 0)
        {
            // Sorting puts the lowest strengthen levels first, so they use up the shared free-item
            // counter before higher ones.
            equipInfoList.Sort(sortEquip);
            bool isFirstEnough = false;
            for (int i = 0; i < equipInfoList.Count; i++)
            {
                // Each item adds its own gold need, and freeNum carries over between items, so
                // free items used on one are not counted again for the next.
                myneed += AutoNeedCoin(equipInfoList[i].strengthen_level, strengthMaxNum);
                if (equipInfoList[i].strengthen_level < Global.ActorInfo.Level)
                {
                    strengthenNotFull = true;
                    //* 第一次铜币够强化。假如第一次不够强化铜币不足，后面不强化了（包括装备之间的）
                    if (!isFirstEnough)
                    {
                        // Checked against each below-level item in sort order until one passes:
                        // its cost must be strictly less than gold, or any free item must be held.
                        if (EquipManager.StrengthenCost(equipInfoList[i].strengthen_level) < Global.ActorInfo.Gold || EquipManager.freeStrengthenItemCount > 0)
                        {
                            isFirstEnough = true;
                            canStrengthenOne = true;
                        }
                    }

                }
                // autoNeedToken holds the free items the last AutoNeedCoin call used, and these
                // add up to the all-auto item count.
                totalNeedToken += autoNeedToken;
            }
        }
        return myneed;
    }
    /// <summary>
    /// Working copy of the free strengthen item count; AutoNeedCoin uses it up, and callers reset
    /// it from EquipManager before each pass.
    /// </summary>
    private int freeNum = 0;
    /// <summary>
    /// Comparer for ascending strengthen level, with ties broken by the config's
    /// autoStrengthenOrder, looked up by each item's ID.
    /// </summary>
    int sortEquip(EquipItemInfo info1, EquipItemInfo info2)
    {
        EquipUpgradeConf info1Conf = ConfigManager.Instance.getEquipUpgradeConfByID(info1.ID);
        EquipUpgradeConf info2Conf = ConfigManager.Instance.getEquipUpgradeConfByID(info2.ID);
        if (info1.strengthen_level > info2.strengthen_level)
        {
            return 1;
        }
        else if (info1.strengthen_level < info2.strengthen_level)
        {
            return -1;
        }

        if (info1Conf.autoStrengthenOrder > info2Conf.autoStrengthenOrder)
        {
            return 1;
        }
        else if (info1Conf.autoStrengthenOrder < info2Conf.autoStrengthenOrder)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// 自动强化需要的开销
    /// </summary>
    /// <param name="strengthenLevel">现有强化等级</param>
    /// <param name="strengthMaxNum">连续强化几次</param>
    int AutoNeedCoin(int strengthenLevel, int strengthMaxNum = 5)
    {

        // Token count for this call only; getAllAutoCoin sums it across items.
        autoNeedToken = 0;
        int selflevel = strengthenLevel;
        int coin = 0;
        int count = 0;//计数
        // count starts at 1, so the loop runs at most strengthMaxNum times.
        ++count;
        // The gold sum stops once it reaches or passes current gold, and the step that passes gold
        // is still counted. For example, gold 250 with a cost of 100 per level stops after three
        // steps at 300.
        while (coin < Global.ActorInfo.Gold && selflevel < Global.ActorInfo.Level && count <= strengthMaxNum)
        {
            coin += EquipManager.StrengthenCost(selflevel);
            ++selflevel;
            ++count;
        }

        // Free items are applied from the starting level upward, each removing that level's cost.
        // With 500 summed over five levels of 100 and two free items, 300 is returned and
        // autoNeedToken is 2.
        selflevel = strengthenLevel;
        // The loop removes the same costs in the same order as they were added, so it stops at
        // zero once free items cover the whole run.
        while (freeNum > 0 && coin > 0)
        {
            coin -= EquipManager.StrengthenCost(selflevel);
            --freeNum;
            ++selflevel;
            ++autoNeedToken;
        }
       
        return coin;
    }

    ItemGrid item;
    void setCurrEqpOfIcon(Transform place)
    {
        // The previous icon is destroyed at once so that only one grid sits under the icon slot.
        if (item != null)
        {
            GameObject.DestroyImmediate(item.gameObject);
        }
        if (currentEquipInfo != null)
        {
            item = ItemGrid.GetItemGrid();
            item.transform.parent = place;
            item.transform.localPosition = Vector3.zero;
            // Scales the grid's own local scale down to 85 percent after it is reparented.
            item.transform.localScale *= 0.85f;
            NguiUtil.BringToTop(place.gameObject, item.gameObject);
            item.Select = false;
            item.Info = currentEquipInfo;
            // The icon label shows the strengthen level, not a count.
            item.Label = currentEquipInfo.strengthen_level.ToString();
           
        }
    }

    void ClickNormalQiangHua(GameObject obj)
    {
        // With a free item, only the actor-level cap is checked; gold is not checked because the
        // step uses the item.
        if (EquipManager.freeStrengthenItemCount > 0)
        {
            if (currentEquipInfo.strengthen_level >= Global.ActorInfo.Level)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("强化等级不能超过主角等级！"));
                return;
            }
            lastInfo = currentEquipInfo;
            isAutoQiangHua = false;
            // Mode byte 0 is the single strengthen; the auto and all-auto handlers send the same
            // message with 1 and 2.
            SocketManager.Send(6156u, currentEquipInfo.ServerID, Convert.ToByte(0), Convert.ToUInt64(currentHeroInfo.ID));
        }

        else
        {
            // The gold check runs before the level check, so an item that is both unaffordable and
            // capped shows the gold message.
            if (Global.ActorInfo.Gold < EquipManager.StrengthenCost(currentEquipInfo.strengthen_level))
            {
                if (AppOpenManager.Contains((int)AppType.YAO_YI_YAO))
                {
                    Alert.Show(LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？"), () => {
                        ModuleManager.Show(ModuleEnum.UI_YAOYIYAO);
                    });
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"));
                }
                return;
            }
            if (currentEquipInfo.strengthen_level >= Global.ActorInfo.Level)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("强化等级不能超过主角等级！"));
                return;
            }
            lastInfo = currentEquipInfo;
            isAutoQiangHua = false;
            SocketManager.Send(6156u, currentEquipInfo.ServerID, Convert.ToByte(0), Convert.ToUInt64(currentHeroInfo.ID));
        }       
        // The sound plays only when a request was sent; the failure paths return earlier.
        SingletonInstance<SoundManager>.Instance.Play(204002);
    }

    private void onClickHelpStrengthen(GameObject obj)
    {
        // Any remaining cooldown blocks the request; no count check is made here.
        if (EquipManager.helpLeftStrengthenTime > 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("冷却时间未到"));
        }
        else
        {
            // The reply listener is registered before sending so the answer is not missed, and the
            // reply handler removes it again.
            ProtoManager.AddMsgListener<ProtoMsg.stReqHelpBubble_SC>(onGetHelpStrengthenBack);
            ProtoMsg.stReqHelpBubble_CS req = new ProtoMsg.stReqHelpBubble_CS();
            req.type = 9;
            ProtoManager.Send<ProtoMsg.stReqHelpBubble_CS>(req);
        }
    }

    private void onGetHelpStrengthenBack(BaseEvent e)
    {
        // Removing the listener first makes each reply handling one-shot.
        ProtoManager.RemoveMsgListener<ProtoMsg.stReqHelpBubble_SC>(onGetHelpStrengthenBack);
        ProtoEvent protoEvent = (ProtoEvent)e;
        ProtoMsg.stReqHelpBubble_SC data = protoEvent.GetData<ProtoMsg.stReqHelpBubble_SC>();
        // Only type 9 replies update the help count and cooldown, notify other listeners through
        // EquipManager and refresh the help widgets.
        if (data.type == 9)
        {
            EquipManager.helpLeftStrengthenCount = (int)data.left_help_count;
            EquipManager.helpLeftStrengthenTime = (int)data.left_cd_time;
            EquipManager.DispathcEvent(new EquipEvent("EQUIP_HELP_STRENGTHEN"));
            updateQiuzhu();
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("求助类型错误"));
        }
    }

    /// <summary>
    /// Marks the auto-button guide as clicked, but only while a function guide is running.
    /// </summary>
    private void UpdateGuideInfo()
    {
        if (guideInfo != null && GuideManager.Instance.isFuncGuideRuning)
        {
            guideInfo.isClick = true;
        }
    }

    bool isAutoQiangHua;
    void ClickAutoQiangHua(GameObject obj)
    {
        UpdateGuideInfo();
        // Reads the flag left by the last getAllAutoCoin call in showInfo or onCoinChange, not a
        // fresh calculation.
        if (canStrengthenOne)
        {
            isAutoQiangHua = true;
            // Both branches send the same request; the first also turns on EquipManager's auto
            // flag when it is off and no guide is running.
            if (!EquipManager.instance().autoQiangHua && !GuideManager.Instance.isFuncGuideRuning)
            {
                EquipManager.instance().autoQiangHua = true;
                lastInfo = currentEquipInfo;
                SocketManager.Send(6156u, currentEquipInfo.ServerID, Convert.ToByte(1), Convert.ToUInt64(currentHeroInfo.ID));
            }
            else
            {
                UpdateGuideInfo();
                lastInfo = currentEquipInfo;
                SocketManager.Send(6156u, currentEquipInfo.ServerID, Convert.ToByte(1), Convert.ToUInt64(currentHeroInfo.ID));
            }
            SingletonInstance<SoundManager>.Instance.Play(204002);
        }
        else
        {
            // With no item below the actor level, the cap message is shown; otherwise the block is
            // put down to gold.
            if (!strengthenNotFull)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("强化等级不能超过主角等级！"));
                return;
            }
            if (AppOpenManager.Contains((int)AppType.YAO_YI_YAO))
            {
                Alert.Show(LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？"), () => {
                    ModuleManager.Show(ModuleEnum.UI_YAOYIYAO);
                });
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"));
            }
            return;
        }
    }

    void ClickAllAutoQiangHua(GameObject obj)
    {
        // The VIP check comes before any guide or gold handling.
        if (Global.ActorInfo.VipLevel < SAO_DANG_VIP)
        {
            VipTripsPrivilege.SelectPrivilege(SAO_DANG_VIP);
            return;
        }
        UpdateGuideInfo();

        // Uses the same flags and send path as the five-step handler, with mode byte 2.
        if (canStrengthenOne)
        {
            isAutoQiangHua = true;
            if (!EquipManager.instance().autoQiangHua && !GuideManager.Instance.isFuncGuideRuning)
            {
                EquipManager.instance().autoQiangHua = true;
                lastInfo = currentEquipInfo;
                SocketManager.Send(6156u, currentEquipInfo.ServerID, Convert.ToByte(2), Convert.ToUInt64(currentHeroInfo.ID));
            }
            else
            {
                UpdateGuideInfo();
                lastInfo = currentEquipInfo;
                SocketManager.Send(6156u, currentEquipInfo.ServerID, Convert.ToByte(2), Convert.ToUInt64(currentHeroInfo.ID));
            }
            SingletonInstance<SoundManager>.Instance.Play(204002);
        }
        else
        {
            if (!strengthenNotFull)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("强化等级不能超过主角等级！"));
                return;
            }
            if (AppOpenManager.Contains((int)AppType.YAO_YI_YAO))
            {
                Alert.Show(LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？"), () => {
                    ModuleManager.Show(ModuleEnum.UI_YAOYIYAO);
                });
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"));
            }
            return;
        } 
    }

    /// <summary>
    /// Called for each strengthen result. In auto mode, results are counted and one tip is shown
    /// when the count reaches TOTAL_QH; a single strengthen shows its tip at once.
    /// </summary>
    public void playerEffect(EquipItemInfo eInfo)
    {
        if (eInfo != null)
        {
            if (isAutoQiangHua)
            {
                totalCount++;
                if (totalCount == TOTAL_QH)
                {
                    ShowTip(eInfo);
                }

            }
            else
            {
                ShowTip(eInfo);
            }
        }
    }

    /// <summary>
    /// 强化成功的提示语
    /// </summary>
    /// <param name="eInfo"></param>
    private void ShowTip(EquipItemInfo eInfo)
    {
        string attributeName = EquipManager.getEquipAttributeName(eInfo.ID);
        // The gain is the attribute difference between the new level and the level below it.
        int oldNum = EquipManager.getEquipGrowAttribute(EquipManager.getEquipPos(eInfo.ID), eInfo.upgrade_level, eInfo.strengthen_level - 1);
        int newNum = EquipManager.getEquipGrowAttribute(EquipManager.getEquipPos(eInfo.ID), eInfo.upgrade_level, eInfo.strengthen_level);
        // In auto mode the one-level gain is multiplied by the counted results, e.g. a gain of 10
        // over 5 results shows "+50". The attribute name comes from typeName, set by showInfo.
        attString = LanguageXml.GetLanguage("强化成功！") + typeName + "+" + (newNum - oldNum) * (isAutoQiangHua ? totalCount : 1);
        PopGetItem.ShowSimplePop(attString);
        // The particle is created once, placed 330 units left of the target, and reused after
        // that.
        if (particle == null)
        {
            particle = NguiParticle.GetParticle("10001103", null, null);
            particle.transform.parent = transform.Find("target");
            particle.transform.localPosition = Vector3.zero + new Vector3(-330f, 0f, 0f);
        }
        // Resetting here starts the next auto batch counting from zero.
        totalCount = 0;
    }
    NguiParticle particle;

    bool IsCoinEnough()
    {
        // Calling getAllAutoCoin here also resets the flags, free counter and token totals and
        // re-sorts the hero's equipment list. Holding item 103001 counts as enough.
        return Global.ActorInfo.Gold >= getAllAutoCoin(5) || ItemManager.Contains(103001,1);
    }

    public bool NeedRedPoint()
    {
        bool showRed = true;
        if (AppOpenManager.Contains((int)AppType.EQUIP_QIANG_HUA))
        {            
            // strengthenNotFull is read before IsCoinEnough runs, so it comes from the previous
            // computation; the comparison with showRed just tests IsCoinEnough for true.
            return strengthenNotFull && IsCoinEnough() == showRed;
        }
        return false;
    }

}
