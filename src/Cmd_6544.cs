/*
 * Parses trial raid rewards: a 4-byte entry count, then per entry a 4-byte item id, a 4-byte item
 * count and a 2-byte floor. Entries are grouped into rewardMap by floor while the floor range is
 * tracked; with zero entries the map stays empty and both bounds stay 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cmd_6544 {
    public Dictionary<uint, List<TrialRaidsRwdModel>> rewardMap;
    public uint minFloor = 0;
    public uint maxFloor = 0;

    public Cmd_6544(ByteArray data)
    {
        rewardMap = new Dictionary<uint, List<TrialRaidsRwdModel>>();
        List<TrialRaidsRwdModel> list;
        TrialRaidsRwdModel model;
        uint len = data.ReadUnsignedInt();
        for (int i = 0; i < len; ++i)
        {
            // Arguments evaluate left to right, which fixes the wire order as id, count, floor.
            // For example, floors 5, 3, 5 give {5: two models, 3: one} with a range of 3 to 5.
            model = new TrialRaidsRwdModel(data.ReadUnsignedInt(), data.ReadUnsignedInt(), data.ReadUnsignedShort());
            // The first entry or a lower floor sets minFloor; the first entry or a higher floor
            // sets maxFloor, so together they hold the lowest and highest floors seen.
            if (i == 0 || model.Floor < minFloor)
            {
                minFloor = model.Floor;
            }
            if (i == 0 || model.Floor > maxFloor)
            {
                maxFloor = model.Floor;
            }

            if (rewardMap.ContainsKey(model.Floor))
            {
                rewardMap[model.Floor].Add(model);
            }
            else
            {
                list = new List<TrialRaidsRwdModel>();
                list.Add(model);
                rewardMap[model.Floor] = list;
            }
        }
    }
}

public class TrialRaidsRwdModel
{
    private ItemInfo itemInfo;
    private uint floor;

    /// <summary>
    /// Wraps the id and count in a new ItemInfo built with null and keeps the floor separately.
    /// </summary>
    public TrialRaidsRwdModel(uint itemId, uint itemCount, uint floor)
    {
        itemInfo = new ItemInfo(null);
        itemInfo.ID = (int)itemId;
        itemInfo.Count = (int)itemCount;
        this.floor = floor;
    }

    public ItemInfo ItemInfo {
		get {
			return itemInfo;
		}
	}

    public uint Floor {
		get {
			return floor;
		}
	}
}
