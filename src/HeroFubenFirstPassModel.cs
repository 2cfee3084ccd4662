/*
 * Reads a stage level and then a 33-byte player name from the buffer; rewardList is left unset.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 某第几关通关玩家数据
/// </summary>
public class HeroFubenFirstPassModel
{
    public uint level;
    public string passName;
    public List<ItemSimpleInfo> rewardList;

    public HeroFubenFirstPassModel(ByteArray data)
    {
        level = data.ReadUnsignedInt();
        passName = data.ReadUTFBytes(33);
    }
}
