/*
 * Holds one resource-recovery entry: reward amounts and types, costs, the observable hasRecovery
 * flag that rows watch, the reward items and the config found through Index.
 */
using System;
using System.Collections.Generic;
using Gamelogic.Extensions;

public class ResRecoveryModel
{
    private uint index;

    public uint res1Type;

    public uint res2Type = 8;

    public uint res1;

    public uint res2;

    public bool isNeedCoin = true;

    public uint needCoin;

    public uint needYb;
    //是不是一键找回
    public bool isOneKey;

    public ObservedValue<bool> hasRecovery = new ObservedValue<bool>(true);

    public List<ItemInfo> itemInfoList = new List<ItemInfo>();

    public ResRecoverConf resRecoverConf;

    public uint Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
            // isOneKey must be set before Index, because the map is chosen only at assignment. The
            // key is Index minus one, and a missing key leaves resRecoverConf at its default.
            if (isOneKey)
            {
                SingletonInstance<ResRecoverXml>.Instance.resRecoverMap2.TryGetValue(index - 1, out resRecoverConf);
            }
            else
            {

                SingletonInstance<ResRecoverXml>.Instance.resRecoverMap.TryGetValue(index - 1, out resRecoverConf);
            }
        }
    }
}
