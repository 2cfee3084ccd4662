/*
 * Parses convoy and wrest usage as four 4-byte values: used and maximum convoys, then used and
 * maximum wrests.
 */
using UnityEngine;

public class Cmd_6528 
{
    private uint usedConvoyNum;
    private uint convoyMaxNum;
    private uint usedWrestNum;
    private uint wrestMaxNum;

    private bool isHaveCount;

    public Cmd_6528(ByteArray ba)
    {
        usedConvoyNum = ba.ReadUnsignedInt();
        convoyMaxNum = ba.ReadUnsignedInt();
        usedWrestNum = ba.ReadUnsignedInt();
        wrestMaxNum = ba.ReadUnsignedInt();
        // True only when the convoy maximum and the used count differ: max 3 with used 1 gives
        // true, used 3 gives false. Wrest counts play no part.
        isHaveCount = convoyMaxNum - usedConvoyNum != 0? true: false;
    }

    public uint UsedConvoyNum
    {
        get
        {
            return usedConvoyNum;
        }
    }

    public uint ConvoyMaxNum
    {
        get
        {
            return convoyMaxNum;
        }
    }

    public uint UsedWrestNum
    {
        get
        {
            return usedWrestNum;
        }
    }

    public uint WrestMaxNum
    {
        get
        {
            return wrestMaxNum;
        }
    }

    public bool IsHaveCount
    {
        get
        {
            return isHaveCount;
        }
    }
}
