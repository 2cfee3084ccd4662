/*
 * Data for one reward row: its reward items and the rank text shown in the row's level label.
 */
using System.Collections.Generic;
using UnityEngine;

public class QualitifyRewardItemInfo
{
    public List<ItemInfo> itemInfoList;
    public string levelStr;

    public QualitifyRewardItemInfo()
    {

    }
}
