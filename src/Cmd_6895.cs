/*
 * Holds one 4-byte unsigned value read from the message.
 */
using UnityEngine;

public class Cmd_6895
{
    public uint value;
    public Cmd_6895(ByteArray data)
    {
        value = data.ReadUnsignedInt();
    }
}
