/*
 * Holds a single result read from one unsigned byte, so 0 to 255.
 */
using UnityEngine;

public class Cmd_6733 {
    public int result;
	public Cmd_6733(ByteArray data)
	{
		result = (int)data.ReadUnsignedByte();
	}
}
