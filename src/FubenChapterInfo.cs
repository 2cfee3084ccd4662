using System;
using System.Collections.Generic;

/// <summary>
/// A dungeon chapter the player has reached, with the state of each of its star chests
/// (0 not reached, 1 can be taken, 2 taken). Read as the 32-bit chapter id, a 32-bit chest count
/// and one byte per chest. name and type come from the dungeon table, set by the dungeon panel.
/// </summary>
public class FubenChapterInfo
{
    public uint id;
    public string name = string.Empty;
    public FubenEnum type = FubenEnum.PU_TONG;
    /// <summary>
    /// The chest taken last.
    /// </summary>
    public uint index;
    public List<uint> rewardStateList = new List<uint>();

    public FubenChapterInfo(ByteArray data)
    {
        if (data == null)
            return;

        id = data.ReadUnsignedInt();
        uint size = data.ReadUnsignedInt();
        for (uint i = 0; i < size; i++)
        {
            rewardStateList.Add(data.ReadUnsignedByte());
        }
    }
}
