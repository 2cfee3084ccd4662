/*
 * Reads a 4-byte index followed by a boolean flag.
 */
using UnityEngine;

public class Cmd_6782 {
    public int index;
    public bool flag;

    public Cmd_6782(ByteArray data) {
        index = (int)data.ReadUnsignedInt();
        flag = data.ReadBoolean();
    }
}
