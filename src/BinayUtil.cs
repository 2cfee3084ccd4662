/*
 * Reads values in order from a byte array through one cursor that starts at offset 4, so the first
 * four bytes are skipped; each read moves the cursor past the bytes it used.
 */
using System;

/// <summary>
/// byte工具
/// </summary>
public class BinayUtil
{
    private byte[] bytes;
    private int position = 4;

    public BinayUtil(byte[] bytes)
	{
		this.bytes = bytes;
	}

	public void readUnsignedInt(out int outInt)
	{
		outInt = 0;
        outInt = BitConverter.ToInt32(bytes, position);
        position += 4;
	}

	public void readUTFBytes(out string outStr,int strLen)
	{
		outStr = String.Empty;
		int j = 0;
		// Counts trailing zero bytes so they are left out of the decoded string. For example,
		// strLen 8 holding "ab" gives j 6, and 2 bytes are decoded.
		for (int i = position + strLen -1 ;i>=position; i--)
		{
			if (bytes[i] != 0)
			{
				break;
			}
			j++;
		}
		outStr = System.Text.Encoding.UTF8.GetString(this.bytes,position,strLen-j);
		position += strLen;
	}
}
