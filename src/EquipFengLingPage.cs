/*
 * Runs a seal-level upgrade panel. It shows the player's seal level, the bonus percentages at this
 * level and the next, the materials the next seal costs against bag counts, and a tally of
 * socketed gems of levels 6 to 10. OnShow refreshes the bag. Once an item update arrives, it
 * registers handlers for commands 6172 and 6174 and sends 6173. Both handlers set
 * currentFengLingLevel and call refreshInfo, which redraws the labels and greys the seal button
 * when materials fall short. The button sends 6171 below level 50, and OnHide removes the
 * listeners.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipFengLingPage
{
    private Transform transform;
    /// <summary>
    /// Starts at 1. The 6172 handler replaces it and a successful 6174 result increments it. Level
    /// 50 is treated as the cap throughout.
    /// </summary>
    private int currentFengLingLevel = 1;
    private HeroInfo currentHeroInfo;
    /// <summary>
    /// Pool of material icon grids indexed by material slot. addItemIcon reuses the entry at a
    /// slot, and clearMat hides them all before each redraw.
    /// </summary>
    private List<ItemGrid> fengLingMat = new List<ItemGrid>();
    private EquipItemInfo currentEquipInfo;

    private Transform detail0;
    private Transform detail1;

    private Transform sealSpiritLeft;
    private Transform sealSpiritRight;
    private Transform fullSeal;
    private Transform canSeal;

    /// <summary>
    /// Set once the level reaches 50 and never reset in this class. In showSealRightFull it picks
    /// detail1 over detail0.
    /// </summary>
    private bool sealLvFull = false;
    private EquipChuanDaiPage chuanDaiPage;

    GuideInfo guideInfo;
    private bool flag;
    /// <summary>
    /// Recomputed on each below-cap refreshInfo. It greys the seal button and stops onClickSeal
    /// from sending 6171. At the cap it keeps its last value.
    /// </summary>
    private bool materialNotEnough = false;
    /// <summary>
    /// One-shot flag that refreshInfo consumes to switch to the full-level view once.
    /// </summary>
    private bool isSocket = false;

    public EquipFengLingPage(Transform tran, EquipChuanDaiPage cDaiPage = null)
    {
        transform = tran;
        chuanDaiPage = cDaiPage;

        sealSpiritLeft = transform.Find("sealSpiritLeft");
        sealSpiritRight = transform.Find("sealSpiritRight");

        // fullSeal starts hidden. Only showSealRightFull shows it, and that call also hides
        // canSeal.
        fullSeal = sealSpiritRight.Find("fullSeal");
        fullSeal.gameObject.SetActive(false);
        canSeal = sealSpiritRight.Find("canSeal");

        detail0 = sealSpiritLeft.Find("detail0");
        detail1 = sealSpiritLeft.Find("detail1");

        UIEventListener.Get(canSeal.Find("buttonSeal").gameObject).onClick = onClickSeal;

        // guideInfo is always null here, so the seal button always gets a GuideInfo with id 50082.
        // UpdateGuideInfo later marks it clicked.
        if (guideInfo == null)
        {
            guideInfo = canSeal.Find("buttonSeal").gameObject.AddComponent<GuideInfo>();
            guideInfo.id = 50082;
            guideInfo.transform = canSeal.Find("buttonSeal").gameObject.transform;
        }

    }

    public void OnShow()
    {
        ItemManager.AddEventListener("ItemUpdate", onItemUpdata);
        // The socket handlers are registered only in onItemUpdata, after an ItemUpdate event
        // arrives following this bag refresh.
        ItemManager.UpdateList(ItemEnum.BAG);
    }

    private void onItemUpdata(BaseEvent e)
    {
        // Unsubscribes at once, so later item updates do not re-register the socket handlers or
        // resend 6173.
        ItemManager.RemoveEventListener("ItemUpdate", onItemUpdata);
        SocketManager.AddCmdListener(6174u, OnCmd_6174);
        SocketManager.AddCmdListener(6172u, OnCmd_6172);

        SocketManager.Send(6173u);

        // Update has an empty body, so this per-frame callback does no work. OnHide cancels it.
        Main.RunInUpdate(Update);
    }

    public void OnHide()
    {
        SocketManager.RemoveCmdListener(6172u, OnCmd_6172);
        SocketManager.RemoveCmdListener(6174u, OnCmd_6174);

        ItemManager.RemoveEventListener("ItemUpdate", onItemUpdata);
        Main.CancelRunInUpdate(Update);
    }

    public void SetHeroInfo(HeroInfo info)
    {
        currentHeroInfo = info;
    }

    void Update()
    {
    }

    public void refreshInfo()
    {
        // A level of 0 is shown and looked up as level 1.
        if (currentFengLingLevel == 0)
        {
            currentFengLingLevel = 1;
        }
        sealSpiritRight.Find("title/sealSpiritLv").GetComponent<UILabel>().text = currentFengLingLevel.ToString();
        SealLevelConf currSealLevelConf = SingletonInstance<ConfigManager>.Instance.getSealByLevel(currentFengLingLevel);        
        // At 50 and above no next level is read. Only the detail1 percentages are filled, and the
        // material slots are left as they were.
        if (currentFengLingLevel >= 50)
        {
            sealLvFull = true;

            //升到50级的时候的动画效果
            if (isSocket)
            {
                isSocket = false;
                showSealRightFull();
            }
            // Config bonuses are in tenths of a percent: an attr_add_6 of 125 shows as "12.5%".
            detail1.Find("full6").GetComponent<UILabel>().text = (currSealLevelConf.attr_add_6 / 10.0f).ToString() + "%";
            detail1.Find("full7").GetComponent<UILabel>().text = (currSealLevelConf.attr_add_7 / 10.0f).ToString() + "%";
            detail1.Find("full8").GetComponent<UILabel>().text = (currSealLevelConf.attr_add_8 / 10.0f).ToString() + "%";
            detail1.Find("full9").GetComponent<UILabel>().text = (currSealLevelConf.attr_add_9 / 10.0f).ToString() + "%";
            detail1.Find("full10").GetComponent<UILabel>().text = (currSealLevelConf.attr_add_10 / 10.0f).ToString() + "%";
        }
        else
        {
            materialNotEnough = false;
            // The next level's bonuses fill the "Next" labels below.
            SealLevelConf nextSealLevelConf = SingletonInstance<ConfigManager>.Instance.getSealByLevel(currentFengLingLevel + 1);
            clearMat();
            // fengling_item holds "itemID:count" pairs separated by commas. For example,
            // "1001:3,1002:5" gives two materials, shown in icon0 and icon1. The code addresses
            // slots icon0 to icon2.
            string[] mats = currSealLevelConf.fengling_item.Split(new char[] { ',' });
            for (int i = 0; i < mats.Length; i++)
            {
                string[] item = mats[i].Split(new char[] { ':' });
                int count = ItemManager.GetItemCnt(int.Parse(item[0]));
                // Any one material short of its required count makes materialNotEnough true, which
                // greys the button.
                if (count < int.Parse(item[1]))
                {
                    materialNotEnough = true;
                }
                Color color = count < int.Parse(item[1]) ? Color.red : Color.green;
                addItemIcon(int.Parse(item[0]), sealSpiritRight.Find("canSeal/icon" + i + "/icon"), i);
                sealSpiritRight.Find("canSeal/icon" + i + "/have").GetComponent<UILabel>().text = TaskManager.stringColor(count.ToString(), color);
                sealSpiritRight.Find("canSeal/icon" + i + "/Label").GetComponent<UILabel>().text = item[1];
                sealSpiritRight.Find("canSeal/icon" + i + "/gsdg").GetComponent<UILabel>().text = "/";
            }
            // Blanks the count labels of unused slots. With two materials only icon2 is cleared;
            // with one, icon2 and icon1 are. The grids in those slots were already hidden by
            // clearMat.
            if (mats.Length < 3)
            {
                for (int i = 2; i > mats.Length - 1; i--)
                {
                    sealSpiritRight.Find("canSeal/icon" + i + "/have").GetComponent<UILabel>().text = string.Empty;
                    sealSpiritRight.Find("canSeal/icon" + i + "/Label").GetComponent<UILabel>().text = string.Empty;
                    sealSpiritRight.Find("canSeal/icon" + i + "/gsdg").GetComponent<UILabel>().text = string.Empty;
                }
            }

            detail0.Find("6lableNow").GetComponent<UILabel>().text = (currSealLevelConf.attr_add_6 / 10.0f).ToString() + "%";
            detail0.Find("6lableNext").GetComponent<UILabel>().text = (nextSealLevelConf.attr_add_6 / 10.0f).ToString() + "%";
            detail0.Find("7lableNow").GetComponent<UILabel>().text = (currSealLevelConf.attr_add_7 / 10.0f).ToString() + "%";
            detail0.Find("7lableNext").GetComponent<UILabel>().text = (nextSealLevelConf.attr_add_7 / 10.0f).ToString() + "%";
            detail0.Find("8lableNow").GetComponent<UILabel>().text = (currSealLevelConf.attr_add_8 / 10.0f).ToString() + "%";
            detail0.Find("8lableNext").GetComponent<UILabel>().text = (nextSealLevelConf.attr_add_8 / 10.0f).ToString() + "%";
            detail0.Find("9lableNow").GetComponent<UILabel>().text = (currSealLevelConf.attr_add_9 / 10.0f).ToString() + "%";
            detail0.Find("9lableNext").GetComponent<UILabel>().text = (nextSealLevelConf.attr_add_9 / 10.0f).ToString() + "%";
            detail0.Find("10lableNow").GetComponent<UILabel>().text = (currSealLevelConf.attr_add_10 / 10.0f).ToString() + "%";
            detail0.Find("10lableNext").GetComponent<UILabel>().text = (nextSealLevelConf.attr_add_10 / 10.0f).ToString() + "%";
        }

        // Counts come back in order of stone level 6, 7, 8, 9, 10 and fill num6 to num10.
        List<int> stonecount = getStoneThanSix();
        sealSpiritLeft.Find("stoneNum/num6").GetComponent<UILabel>().text = stonecount[0].ToString() + LanguageXml.GetLanguage("颗");
        sealSpiritLeft.Find("stoneNum/num7").GetComponent<UILabel>().text = stonecount[1].ToString() + LanguageXml.GetLanguage("颗");
        sealSpiritLeft.Find("stoneNum/num8").GetComponent<UILabel>().text = stonecount[2].ToString() + LanguageXml.GetLanguage("颗");
        sealSpiritLeft.Find("stoneNum/num9").GetComponent<UILabel>().text = stonecount[3].ToString() + LanguageXml.GetLanguage("颗");
        sealSpiritLeft.Find("stoneNum/num10").GetComponent<UILabel>().text = stonecount[4].ToString() + LanguageXml.GetLanguage("颗");
        // Runs at every level. At the cap materialNotEnough is not recomputed, so the button keeps
        // its previous shade.
        if (materialNotEnough)
        {
            NguiUtil.SetGrey(canSeal.Find("buttonSeal").gameObject, true);
        }
        else
        {
            NguiUtil.SetGrey(canSeal.Find("buttonSeal").gameObject, false);
        }
    }

    private void showSealLeftCan()
    {
        detail1.gameObject.SetActive(false);
        detail0.gameObject.SetActive(true);
    }

    private void showSealLeftFull()
    {
        detail0.gameObject.SetActive(false);
        detail1.gameObject.SetActive(true);
    }

    private void showSealRightCan()
    {
        // Chooses only the left detail panel. Unlike showSealRightFull, it does not touch canSeal
        // or fullSeal.
        if (sealLvFull)
        {
            showSealLeftFull();
        }
        else
            showSealLeftCan();
    }
    private void showSealRightFull()
    {
        // Hides the cost panel and shows the full-seal panel. This swap is only triggered from
        // refreshInfo when isSocket is set.
        sealSpiritRight.Find("canSeal").gameObject.SetActive(false);
        sealSpiritRight.Find("fullSeal").gameObject.SetActive(true);
        if (sealLvFull)
        {
            showSealLeftFull();
        }
        else
            showSealLeftCan();

    }

    private void onClickSeal(GameObject obj)
    {
        // The level cap is checked first, then materials. Only when both pass is the seal request
        // 6171 sent, and its outcome arrives on 6174.
        if (currentFengLingLevel >= 50)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("封灵等级已满！"), 1.5f);
        }
        else if (materialNotEnough)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你的封灵材料不足，无法封灵！！"), 1.5f);
        }
        else
        {
            SocketManager.Send(6171u);
        }
        // Runs after every click, including rejected ones, so a guide step counts the tap whether
        // or not a request was sent.
        UpdateGuideInfo(obj);
    }
    #region  引导相关代码
    /// <summary>
    /// 更新引导状态信息
    /// </summary>
    private void UpdateGuideInfo(GameObject obj)
    {
        // The click flag is set on the clicked object's GuideInfo only while a function guide is
        // running.
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            GuideInfo gInfo = obj.GetComponent<GuideInfo>();
            if (gInfo != null)
            {
                gInfo.isClick = true;
            }
        }
    }
    #endregion
    private List<int> getStoneThanSix()
    {
        // Five counters for stone levels 6 to 10, in that order.
        List<int> toReturn = new List<int>(5);
        toReturn.Add(0);
        toReturn.Add(0);
        toReturn.Add(0);
        toReturn.Add(0);
        toReturn.Add(0);
        List<EquipItemInfo> allProof = EquipManager.GetList();
        for (int i = 0; i < allProof.Count; i++)
        {
            EquipItemInfo tempInfo = allProof[i];
            List<int> tempProof = tempInfo.jewel_slots;
            List<int> tempProofCfgID = new List<int>();
            for (int j = 0; j < tempProof.Count; j++)
            {
                // Slot values above zero are server-side jewel IDs. Empty slots are skipped, and
                // IDs with no jewel info are dropped.
                if (tempProof[j] > 0)
                {
                    if (ItemManager.getJewelInfoByServerID(tempProof[j]) == null)
                    {
                        continue;
                    }
                    tempProofCfgID.Add(ItemManager.getJewelInfoByServerID(tempProof[j]).ID);
                }
            }
            for (int m = 0; m < tempProofCfgID.Count; m++)
            {
                Stone tempStone = SingletonInstance<ConfigManager>.Instance.getStoneByID(tempProofCfgID[m]);
                if (tempStone != null)
                {
                    int stoneLevel = tempStone.stoneLevel;
                    // Maps stone level to counter index by subtracting 6, and other levels are not
                    // counted. For example, stones of levels 6, 6 and 9 give [2, 0, 0, 1, 0].
                    switch (stoneLevel)
                    {
                        case 6:
                            toReturn[0]++;
                            break;
                        case 7:
                            toReturn[1]++;
                            break;
                        case 8:
                            toReturn[2]++;
                            break;
                        case 9:
                            toReturn[3]++;
                            break;
                        case 10:
                            toReturn[4]++;
                            break;
                    }
                }
            }
        }
        return toReturn;
    }

    private void clearMat()
    {
        for (int i = 0; i < fengLingMat.Count; i++)
        {
            // Hides each pooled grid instead of destroying it, so addItemIcon can reuse it at the
            // same slot.
            if (fengLingMat[i] != null)
            {
                fengLingMat[i].Clear();
                fengLingMat[i].gameObject.SetActive(false);
            }
        }

    }
    private void addItemIcon(int itemID, Transform icon, int pos)
    {
        // Reuses the pooled grid for this slot and moves it under the slot's icon transform. A new
        // grid is created and appended only when the pool has no entry at pos.
        if (fengLingMat.Count > pos && null != fengLingMat[pos])
        {
            fengLingMat[pos].Clear();
            fengLingMat[pos].transform.parent = icon;
            fengLingMat[pos].transform.localPosition = Vector3.zero;
            fengLingMat[pos].ItemID = itemID;
            fengLingMat[pos].Select = false;
            fengLingMat[pos].gameObject.SetActive(true);
            NguiUtil.BringToTop(icon.gameObject, fengLingMat[pos].gameObject);
        }
        else
        {
            ItemGrid temp = ItemGrid.GetItemGrid();
            fengLingMat.Add(temp);
            temp.transform.parent = icon;
            temp.transform.localPosition = Vector3.zero;
            // Scaling and the click handler are applied only when the grid is created, so a reused
            // grid keeps both without reapplying them.
            temp.transform.localScale *= 0.91f;
            temp.ItemID = itemID;
            temp.Select = false;
            UIEventListener.Get(temp.gameObject).onClick = onClickMaterial;
            NguiUtil.BringToTop(icon.gameObject, temp.gameObject);
        }
    }

    private void OnCmd_6172(BaseEvent e)
    {
        // Handles one 6172 message per registration. The next one is received only after
        // onItemUpdata adds the listener again.
        SocketManager.RemoveCmdListener(6172u, OnCmd_6172);
        ByteArray ba = (e as SocketEvent).Data;
        int level = (int)ba.ReadUnsignedInt();
        // A stored level of 0 becomes 1 and the received value is ignored. Otherwise the received
        // value replaces the local level.
        if (currentFengLingLevel == 0)
        {

            currentFengLingLevel = 1;
        }
        else
        {
            currentFengLingLevel = level;
        }
        // A level already at the cap shows the full-level view as a seal reaching it does.
        isSocket = currentFengLingLevel >= 50;
        refreshInfo();
    }

    private void OnCmd_6174(BaseEvent e)
    {
        ByteArray ba = (e as SocketEvent).Data;
        // Result byte: 0 is success, 1 means the level is already at the cap, 2 means materials
        // are short. Any other value is ignored.
        int result = (int)ba.ReadUnsignedByte();
        if (result == 0)//成功
        {
            // Logs the level after this seal, since the increment follows on the next line.
            Debug.Log(LanguageXml.GetLanguage("当前的封灵等级是") + (currentFengLingLevel + 1));
            currentFengLingLevel++;
            // The new level is also written to the actor's global seal level.
            Global.ActorInfo.SealLevel = (uint)currentFengLingLevel;

            // Reaching 50 arms isSocket, so the following refreshInfo switches to the full-level
            // view.
            if (currentFengLingLevel >= 50)
            {
                isSocket = true;
            }

            playerEffect();
            refreshInfo();
        }
        else if (result == 1)//封灵等级已经达到最高等级！
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("封灵已经达到最高等级！"), 1.5f);
        }
        else if (result == 2)//材料不足
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("封灵材料不足！"), 1.5f);
        }

    }

    private void onClickMaterial(GameObject obj)
    {
        ItemGrid temp = obj.GetComponent<ItemGrid>();
        // Shows the drop tips for the material's item ID.
        ItemDropTips.Show(temp.ItemID, null, -1);
    }

    private void playerEffect()
    {
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("封灵成功，封灵等级提升！"), 1.5f);//封灵特效

        NguiParticle temp = NguiParticle.GetParticle("10001103", null, null);
        // The particle is attached under the seal button at its local origin.
        temp.transform.parent = sealSpiritRight.Find("canSeal/buttonSeal");
        temp.transform.localPosition = Vector3.zero;
    }



}
