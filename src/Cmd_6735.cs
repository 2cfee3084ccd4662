/*
 * Reads one byte into result; nothing else is parsed.
 */
using UnityEngine;

public class Cmd_6735 {
    public int result;
	public Cmd_6735(ByteArray data)
	{
		result = (int)data.ReadUnsignedByte();
	}
}
