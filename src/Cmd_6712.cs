/*
 * Reads a 1-byte level followed by a 4-byte score.
 */
using UnityEngine;

public class Cmd_6712
{
    public int level;
    public int score;
    public Cmd_6712(ByteArray data)
    {
        level = (int)data.ReadUnsignedByte();
        score = (int)data.ReadUnsignedInt();

    }
}
