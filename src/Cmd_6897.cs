/*
 * Stores a single 4-byte unsigned value from the payload.
 */
using UnityEngine;

public class Cmd_6897
{
    public uint value;
    public Cmd_6897(ByteArray data)
    {
        value = data.ReadUnsignedInt();
    }
}
