/*
 * Reads two 4-byte values, a total and the current seek id, in that order, and exposes both
 * through read-write properties.
 */
using UnityEngine;

public class Cmd_6331 
{
    private int totalNum;
    private int currentSeekID;

    public Cmd_6331(ByteArray data)
    {
        TotalNum = (int)data.ReadUnsignedInt();
        CurrentSeekID = (int)data.ReadUnsignedInt();
    }

    public int TotalNum
    {
        get { return totalNum; }
        set { totalNum = value; }
    }

    public int CurrentSeekID
    {
        get { return currentSeekID; }
        set { currentSeekID = value; }
    }
}
