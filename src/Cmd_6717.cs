/*
 * Holds one count read from a single byte, so it ranges from 0 to 255.
 */
using UnityEngine;

public class Cmd_6717
{
    public int cnt;
    public Cmd_6717(ByteArray data)
    {
        cnt = (int)data.ReadUnsignedByte();
    }
}
