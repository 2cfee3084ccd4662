/*
 * Reads convoy time and count as 4-byte values and a 1-byte state that is true only when it equals
 * 1. Time and count stay writable afterwards.
 */
using UnityEngine;

public class Cmd_6530 
{
    private uint convoyTime;
    private uint convoyNum;
    private bool isComvoying;
   
    public Cmd_6530(ByteArray ba)
    {
        convoyTime = ba.ReadUnsignedInt();
        convoyNum = ba.ReadUnsignedInt();
        isComvoying = ba.ReadUnsignedByte() == 1? true: false;
    }

   public uint ConvoyTime
    {
        get { return convoyTime; }
        set { convoyTime = value; }
    }

    public uint ConvoyNum
    {
        get { return convoyNum; }
        set { convoyNum = value; }
    }

    public bool IsComvoying
    {
        get { return isComvoying; }
    }
}
