/*
 * Keeps the player's equipment list and related counters in static state, fills it from a server
 * reply, derives per-item flags and offers display and stat helpers. UpdateEquip registers a
 * one-shot handler for command 6178 and then sends 6177. The handler rebuilds the list from the
 * reply, recalculates the upgrade flags and dispatches "EquipUpdate" through one shared static
 * dispatcher. checkUpGrade and checkBaoShiInset set flags on each item from config material
 * strings and item or jewel counts, and checkRedPointShow later reads those flags. The helpers
 * work on an equipment ID's last decimal digit, which stands for its slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipManager
{
    /// <summary>
    /// Created on the first call to instance(). Nearly all other state is static, so the instance
    /// itself only holds state and autoQiangHua.
    /// </summary>
    private static EquipManager _instance;

    public enum EQUIP_STATE
    {
        CHUANG_DAI,
        STRENGTHEN,
        ADVANCED,
        CAST,
        STONE,
        SEAL_SPRITE,
        QIANG_HUA
    }

    public EQUIP_STATE state;
    public bool autoQiangHua;
    public static int freeStrengthenItemCount = 0;
    public const int freeStrengthenItemID = 103001;
    /// <summary>
    /// OnCmd_6178 replaces this list wholesale, and changeEquip edits it in place. GetList hands
    /// out this live object.
    /// </summary>
    private static List<EquipItemInfo> EquipList = new List<EquipItemInfo>();
    private static Dictionary<int, JewelItemInfo> jewelDict = new Dictionary<int, JewelItemInfo>();
    public static HeroInfo currentHeroInfo;
    /// <summary>
    /// These three counters are set from the first three unsigned ints of the 6178 reply, cast to
    /// int.
    /// </summary>
    public static int freeQiangHuaNum = 0;
    public static int helpLeftStrengthenCount = 0;
    public static int helpLeftStrengthenTime = 0;
    /// <summary>
    /// Rows are indexed by the slot from getEquipPos (0..5). getEquipGrowAttribute reads columns 1
    /// to 4; column 0 is not read in this code.
    /// </summary>
    private static float[,] growFactor = new float[,]{ {3, 40, 7, 0.1f, 1.6f }, 
                                                    {4,40,7,0.1f,1.6f}, 
                                                    {5,80,9,0.1f,1.6f}, 
                                                    {1,60,12,0.1f,1.6f} ,
                                                    {2,60,12,0.1f,1.6f}, 
                                                    {5,80,9,0.1f,1.6f} };

    /// <summary>
    /// Shared by every static Add/Remove/Has/Dispatch wrapper below, so all listeners across the
    /// game use this single dispatcher.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    public static EquipManager instance()
    {
        if (_instance == null)
        {
            _instance = new EquipManager();
        }

        return _instance;
    }


    /// <summary>
    /// Pairs quality levels onto icons 1..6: 1→1, 2–3→2, 4–5→3, 6–7→4, 8–9→5, 10→6. Any other
    /// value, including 0 or negatives, gives 0. For example, quality 7 returns 4.
    /// </summary>
    public static int getEquipQualityIcon(int quality)
    {
        switch (quality)
        {
            case 1:
                return 1;
            case 2:
                return 2;
            case 3:
                return 2;
            case 4:
                return 3;
            case 5:
                return 3;
            case 6:
                return 4;
            case 7:
                return 4;
            case 8:
                return 5;
            case 9:
                return 5;
            case 10:
                return 6;
        }
        return 0;
    }

    /// <summary>
    /// qualityLevel is a row index into equipQualityInName, where column 0 is the text colour and
    /// column 1 the outline colour. It must be within that table's rows. The gradient is turned off
    /// so the flat colour shows.
    /// </summary>
    public static void setEquipQualityName(UILabel lab, string name, int qualityLevel)
    {
        lab.color = CommonUtil.equipQualityInName[qualityLevel, 0];

        lab.effectStyle = UILabel.Effect.Outline;
        lab.effectDistance = new Vector2(2, 2);
        lab.effectColor = CommonUtil.equipQualityInName[qualityLevel, 1];

        lab.applyGradient = false;

        lab.text = name;
    }

    public static void UpdateEquip()
    {
        // The listener is added before the send so the reply can't arrive unhandled. OnCmd_6178
        // removes it again, so each call handles exactly one reply.
        SocketManager.AddCmdListener(6178u, OnCmd_6178);
        SocketManager.Send(6177u, new object[0]);
    }

    private static void OnCmd_6178(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(6178u, OnCmd_6178);
        ByteArray _byteStream = (e as SocketEvent).Data;
        // The field is reassigned rather than cleared, so a list returned earlier by GetList keeps
        // the old items.
        EquipList = null;
        EquipList = new List<EquipItemInfo>();

        // The read order must match the reply layout: three counters, an item count, then that
        // many items. Each EquipItemInfo constructor consumes its own bytes from the shared
        // stream.
        freeQiangHuaNum = (int)_byteStream.ReadUnsignedInt();
        helpLeftStrengthenCount = (int)_byteStream.ReadUnsignedInt();
        helpLeftStrengthenTime = (int)_byteStream.ReadUnsignedInt();

        uint count = _byteStream.ReadUnsignedInt();
        for (uint i = 0; i < count; i++)
        {
            EquipItemInfo equipInfo = new EquipItemInfo(_byteStream);
            EquipList.Add(equipInfo);
        }
        // Upgrade flags are recomputed before "EquipUpdate" fires, so listeners see current flags.
        // Inset flags are not refreshed here.
        checkUpGrade();
        DispathcEvent(new EquipEvent("EquipUpdate", null));
    }

    /// <summary>
    /// Matches on ServerID. The first match is replaced in place and the method returns; otherwise
    /// the item is appended. A list with unique ServerIDs stays unique.
    /// </summary>
    public static void changeEquip(EquipItemInfo eii)
    {
        for (int i = 0; i < EquipList.Count; i++)
        {
            if (eii.ServerID == EquipList[i].ServerID)
            {
                EquipList[i] = eii;
                return;
            }
        }
        EquipList.Add(eii);
    }

    public static void setHeroInfo(HeroInfo hi)
    {
        currentHeroInfo = hi;
    }

    public static List<EquipItemInfo> GetList()
    {
        return EquipList;
    }

    public static Dictionary<int, JewelItemInfo> JewelDict
    {
        get { return jewelDict; }
        set { jewelDict = value; }
    }

    public static string getEquipAttributeName(int equipID)
    {
        // The last decimal digit picks the label, and digits 2 and 5 give the same label. Negative
        // IDs produce a negative remainder and fall to default, as do digits 6–9. For example, ID
        // 20013 → digit 3.
        switch (equipID % 10)
        {
            case 0:
                return LanguageXml.GetLanguage("外防：");
            case 1:
                return LanguageXml.GetLanguage("内防：");
            case 2:
                return LanguageXml.GetLanguage("生命：");
            case 3:
                return LanguageXml.GetLanguage("外攻：");
            case 4:
                return LanguageXml.GetLanguage("内攻：");
            case 5:
                return LanguageXml.GetLanguage("生命：");
            default:
                Debug.Log(LanguageXml.GetLanguage("装备ID错误！"));
                return String.Empty;
        }
    }

    /// <summary>
    /// Jewel types use a different order from equipment digits. checkBaoShiInset compares the
    /// returned strings, so matching depends on these label texts being identical.
    /// </summary>
    public static string getJewelAttributeName(int type)
    {
        switch (type)
        {
            case 1:
                return LanguageXml.GetLanguage("外攻：");
            case 2:
                return LanguageXml.GetLanguage("内攻：");
            case 3:
                return LanguageXml.GetLanguage("外防：");
            case 4:
                return LanguageXml.GetLanguage("内防：");
            case 5:
                return LanguageXml.GetLanguage("生命：");
            default:
                Debug.Log(LanguageXml.GetLanguage("装备ID错误！"));
                return String.Empty;
        }
    }

    public static int getEquipPos(int equipID)
    {
        // This accepts digits 0..5 as slot numbers and returns -1 after logging for 6–9 or
        // negative IDs. For example, ID 10004 → slot 4.
        if (equipID % 10 < 0 || equipID % 10 > 5)
        {
            Debug.Log(LanguageXml.GetLanguage("装备ID错误！"));
            return -1;
        }
        return equipID % 10;
    }

    public static int getActorEquipNum()
    {
        // currentHeroInfo must already be set through setHeroInfo. The hero is looked up again in
        // HeroManager's list by HeroID. The result is 0 if the hero isn't found or has a null or
        // empty equipment list.
        int currentHeroID = currentHeroInfo.HeroID;
        List<HeroInfo> heroList = HeroManager.GetList();
        foreach (HeroInfo hero in heroList)
        {
            if (hero.HeroID == currentHeroID)
            {
                if (hero.EquipList == null || hero.EquipList.Count == 0)
                {
                    return 0;
                }
                else
                {
                    return hero.EquipList.Count;
                }
            }
        }
        return 0;
    }

    public static int getEquipGrowAttribute(int pos, int upgradeLevel, int strengthenLevel)
    {
        // Computes ceil(f1 + (s+1)·f2·(1 + f3·((u−1)·0.5)^f4)). For pos 0, u=1, s=0: 40 + 1·7·1 =
        // 47. For pos 0, u=3, s=1: 40 + 2·7·1.1 = 55.4 → 56. pos must be 0..5, and u should be at
        // least 1 so the power's base isn't negative.
        return (int)Mathf.Ceil(growFactor[pos, 1] + (strengthenLevel + 1) * growFactor[pos, 2] *
            (1 + growFactor[pos, 3] * Mathf.Pow((upgradeLevel - 1) * 0.5f, growFactor[pos, 4])));
    }

    public static int StrengthenCost(int currentLevel)
    {
        // Returns the gold field from the strengthen config for the given level.
        return ConfigManager.Instance.getEquipStrengthenConfByLevel(currentLevel).gold;
    }

    public static EquipUpgradeConf getEquipAdvanceConf(int equipID)
    {
        return ConfigManager.Instance.getEquipUpgradeConfByID(equipID);
    }

    public static void checkUpGrade()
    {
        // When the feature isn't open, the method returns without touching anything, so the
        // existing flags stay as they were.
        if (!AppOpenManager.Contains((int)AppType.EQUIP_SHENG_JIE))
            return;
        if (EquipList.Count > 0)
        {
            for (int i = 0; i < EquipList.Count; i++)
            {
                EquipUpgradeConf upconf = getEquipAdvanceConf(EquipList[i].ID);
                EquipList[i].canUpGrade = false;
                // Material is a comma list of "itemID:count" pairs, and all pairs must be covered.
                // An empty string leaves the flag false. For example, with "501:3,502:1" while
                // holding 3 and 0, the flag ends false at the second pair.
                string material = upconf.upgrade_material;
                if (material != String.Empty)
                {
                    string[] item = material.Split(',');
                    EquipList[i].canUpGrade = true;
                    for (int j = 0; j < item.Length; j++)
                    {
                        string[] items = item[j].Split(':');
                        int currentGoodNum = ItemManager.GetItemCnt(int.Parse(items[0]));
                        if (currentGoodNum < int.Parse(items[1]))
                        {
                            EquipList[i].canUpGrade = false;
                            break;
                        }
                    }
                }
            }
        }
    }

    public static void checkBaoShiInset()
    {
        if (!AppOpenManager.Contains((int)AppType.JEWEL))
            return;
        for (int i = 0; i < EquipList.Count; i++)
        {
            // An item is flagged only when it has a slot whose value is 0 and some jewel in the
            // bag has a stone type whose label equals the equipment's label. Equipment digits 2
            // and 5 both match jewel type 5.
            EquipList[i].canInset = false;
            string att = getEquipAttributeName(EquipList[i].ID);
            bool hasEmptySlot = false;
            for (int j = 0; j < EquipList[i].jewel_slots.Count; j++)
            {
                if (EquipList[i].jewel_slots[j] == 0)
                {
                    hasEmptySlot = true;
                    break;
                }
            }
            if (hasEmptySlot)
            {
                foreach (int id in jewelDict.Keys)
                {
                    if (jewelDict[id].jewel_inBag > 0)
                    {
                        int stoneID = ConfigManager.Instance.getStoneByID(jewelDict[id].ID).stoneType;
                        string type = getJewelAttributeName(stoneID);
                        if (att == type)
                        {
                            EquipList[i].canInset = true;
                            break;
                        }
                    }
                }
            }
        }
    }

    public static void showFengLingRedPoint(bool onOff)
    {
        // Forwards the on/off flag to listeners as an EquipRedPointEvent.
        DispathcEvent(new EquipRedPointEvent("showFenglingRedPoint", onOff));
    }

    //是否检查了2个角色的装备
    public void checkRedPointShow()
    {
        // Six slots are assumed per hero with Index > 0. The early return below happens when there
        // are fewer items than that and some item is unworn. For example, 2 heroes, 10 items and 8
        // worn gives 12 > 10 and 8 < 10, so it returns.
        List<HeroInfo> hiList = HeroManager.GetList();
        int indexedHeroCount = 0;
        for (int i = 0; i < hiList.Count; i++)
        {
            if (hiList[i].Index > 0)
            {
                indexedHeroCount++;
            }
        }
        int equippedCount = 0;
        for (int i = 0; i < EquipList.Count; i++)
        {
            if (EquipList[i].heroID > 0)
            {
                equippedCount++;
            }
        }
        if (indexedHeroCount * 6 > EquipList.Count && equippedCount < EquipList.Count)//没侦查到
        {
            return;
        }

        // Stops at the first item flagged by checkUpGrade or checkBaoShiInset, so those must run
        // first for the flags to be current.
        for (int i = 0; i < EquipList.Count; i++)
        {
            if (EquipList[i].canUpGrade)
            {
                return;
            }
            if (EquipList[i].canInset)
            {
                return;
            }
        }

        if (Global.ActorInfo.SealLevel > 0)
        {
            // Runs only when SealLevel > 0. It uses the same "itemID:count" comma format, read
            // from the seal config for the current level.
            SealLevelConf slc = ConfigManager.Instance.getSealByLevel((int)Global.ActorInfo.SealLevel);
            string[] item = slc.fengling_item.Split(',');
            bool hasAllItems = true;
            // Unlike checkUpGrade, this loop does not break on the first shortfall. The result is
            // the same, because hasAllItems only ever goes from true to false.
            for (int j = 0; j < item.Length; j++)
            {
                string[] items = item[j].Split(':');
                int currentGoodNum = ItemManager.GetItemCnt(int.Parse(items[0]));
                if (currentGoodNum < int.Parse(items[1]))
                {
                    hasAllItems = false;
                }
            }
            if (hasAllItems)
            {
                return;
            }
        }
    }

    /// <summary>
    /// These wrappers pass straight through to the shared dispatcher. DispathcEvent keeps its
    /// spelling because callers use that name.
    /// </summary>
    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
}
