/*
 * Keeps a table from each FactionBounsEnum value to a list of ItemInfo entries, and lays those
 * items out as clickable ItemGrid icons under a given Transform. The constructor seeds four types
 * from fixed item IDs. The AddBounsDirt overloads register more types from plain IDs, ready
 * ItemInfo lists or protocol stItemInfo records, and the first list for a type stays until
 * ReMoveBounsDirt clears it. ShowItem either reads a registered list or takes one directly, and
 * each icon opens ItemTips through ShowItemInfo when clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class FactionItemBouns {
    private static FactionItemBouns instance;
    /// <summary>
    /// Holds one list per bonus type and is filled only through the AddBounsDirt overloads.
    /// </summary>
    private Dictionary<FactionBounsEnum, List<ItemInfo>> bounsDict;

    /// <summary>
    /// ExchangeCoin and DragonPoint items get a count of 1, while ShowTime and CampaignExcelVit
    /// items get a count of 0.
    /// </summary>
    public FactionItemBouns() {
        bounsDict = new Dictionary<FactionBounsEnum, List<ItemInfo>>();
        {
            FactionBounsEnum type = FactionBounsEnum.ExchangeCoin;
            List<int> itemIdList = new List<int>() { 100013, 100011 };
            AddBounsDirt(type, itemIdList, 1);
        }

        {
            FactionBounsEnum type = FactionBounsEnum.DragonPoint;
            List<int> itemIdList = new List<int>() { 700029, 700030, 700031 };
            AddBounsDirt(type, itemIdList, 1);
        }


        {
            FactionBounsEnum type = FactionBounsEnum.ShowTime;
            List<int> itemIdList = new List<int>() { 100000, 100014 };
            AddBounsDirt(type, itemIdList, 0);
        }
        {
            FactionBounsEnum type = FactionBounsEnum.CampaignExcelVit;
            List<int> itemIdList = new List<int>() { 100008, 602300 };
            AddBounsDirt(type, itemIdList, 0);
        }
    }

    public static FactionItemBouns Instance {
        get {
            // Built on first read, so the seeded entries exist before any caller uses the table.
            if (instance == null) {
                instance = new FactionItemBouns();
            }
            return instance;
        }
    }

    /// <summary>
    /// 道具奖励
    /// </summary>
    /// <param name="type">奖励类型</param>
    /// <param name="itemId">道具ID</param>
    public void AddBounsDirt(FactionBounsEnum type, List<int> itemId, int count = 1) {
        // Every ID gets the same count, e.g. IDs {100013, 100011} with count 1 give two entries,
        // each with a count of 1.
        List<ItemInfo> itemIdTemp = new List<ItemInfo>();
        for (int i = 0; i < itemId.Count; i++) {
            ItemInfo itemInfo = new ItemInfo(null);
            itemInfo.ID = itemId[i];
            itemInfo.Count = count;
            itemIdTemp.Add(itemInfo);
        }
        // Calling again for a type that is already present, even with new IDs, changes nothing.
        if (!this.bounsDict.ContainsKey(type)) {
            this.bounsDict.Add(type, itemIdTemp);
        }
    }

    public void AddBounsDirt(FactionBounsEnum type, List<ItemInfo> list) {
        // Stores the caller's list object itself, so later edits to that list show up in the
        // table.
        if (!this.bounsDict.ContainsKey(type)) {
            this.bounsDict.Add(type, list);
        }
    }

    /// <summary>
    /// 公会宝箱展示道具删除
    /// </summary>
    public void ReMoveBounsDirt(FactionBounsEnum type) {
        if (this.bounsDict.ContainsKey(type)) {
            this.bounsDict.Remove(type);
        }
    }

    public void AddBounsDirt(FactionBounsEnum type, List<ProtoMsg.stItemInfo> itemId) {
        List<ItemInfo> itemIdTemp = new List<ItemInfo>();
        for (int i = 0; i < itemId.Count; i++) {
            ItemInfo itemInfo = new ItemInfo(null);
            itemInfo.ID = (int)itemId[i].itemid;
            itemInfo.Count = (int)itemId[i].num;
            itemIdTemp.Add(itemInfo);
        }
        if (!this.bounsDict.ContainsKey(type)) {
            this.bounsDict.Add(type, itemIdTemp);
        }
    }


    public void ShowItem(FactionBounsEnum type, Transform ts, int state = 0) {
        List<ItemInfo> list;
        // A type with no entry spawns no grids.
        if (this.bounsDict.ContainsKey(type)) {
            list = this.bounsDict[type];
        } else {
            return;
        }
        for (int i = 0; i < list.Count; i++) {
            // Each icon gets its own ItemInfo holding copies of ID, Count and Conf, not the stored
            // object.
            ItemInfo itemInfo = new ItemInfo(null);
            itemInfo.ID = list[i].ID;
            itemInfo.Count = list[i].Count;
            itemInfo.Conf = list[i].Conf;
            ItemGrid itemGird = ItemGrid.GetItemGrid();
            itemGird.Info = itemInfo;
            itemGird.transform.parent = ts;
            // All rows sit at y -248, and x advances by the step for the state: 110 for states 0
            // and 1, 190 for state 2, 130 for state 3. For example, state 2 with i = 1 gives x
            // -115. Any other state leaves the position and scale as GetItemGrid returned them.
            if (state == 0) {
                itemGird.transform.localPosition = new Vector3(-305 + i * 110, -248f, 0);
                itemGird.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            } else if (state == 1) {
                itemGird.transform.localPosition = new Vector3(-305 + i * 110, -248f, 0);
                itemGird.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            } else if (state == 2) {
                itemGird.transform.localPosition = new Vector3(-305 + i * 190, -248f, 0);
                itemGird.transform.localScale = new Vector3(1, 1, 1);
            } else if (state == 3) {
                itemGird.transform.localPosition = new Vector3(-305 + i * 130, -248f, 0);
                itemGird.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            UIEventListener.Get(itemGird.gameObject).onClick = ShowItemInfo;
            NguiUtil.BringToTop(ts.gameObject, itemGird.gameObject);
        }
    }


    /// <summary>
    /// Uses the same layout as the other ShowItem, but for a list passed in directly, and state 0
    /// places the row at y 72.
    /// </summary>
    public void ShowItem(List<ItemInfo> item, Transform ts, int state = 0) {
        for (int i = 0; i < item.Count; i++) {
            ItemInfo itemInfo = new ItemInfo(null);
            itemInfo.ID = item[i].ID;
            itemInfo.Count = item[i].Count;
            itemInfo.Conf = item[i].Conf;
            ItemGrid itemGird = ItemGrid.GetItemGrid();
            itemGird.Info = itemInfo;
            itemGird.transform.parent = ts;
            if (state == 0) {
                itemGird.transform.localPosition = new Vector3(-305 + i * 110, 72, 0);
                itemGird.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            } else if (state == 1) {
                // Wraps into rows of three that are 130 apart, e.g. i = 4 gives x -305 + 1*110 =
                // -195 and y 140 - 1*130 = 10.
                itemGird.transform.localPosition = new Vector3(-305 + i % 3 * 110, 140 - i / 3 * 130, 0);
                itemGird.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            } else if (state == 2) {
                itemGird.transform.localPosition = new Vector3(-305 + i * 190, -248f, 0);
                itemGird.transform.localScale = new Vector3(1, 1, 1);
            } else if (state == 3) {
                itemGird.transform.localPosition = new Vector3(-305 + i * 130, -248f, 0);
                itemGird.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            UIEventListener.Get(itemGird.gameObject).onClick = ShowItemInfo;
            NguiUtil.BringToTop(ts.gameObject, itemGird.gameObject);
        }
    }


    private void ShowItemInfo(GameObject go) {
        // Reads the item ID from the clicked object's ItemGrid and passes null as the second
        // argument to ItemTips.
        ItemTips.Show(go.GetComponent<ItemGrid>().Info.ID, null);
    }
}
