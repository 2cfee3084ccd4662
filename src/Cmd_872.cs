/*
 * Reads an error code byte. Only RQ_TOKEN_SAVEFAIL carries a 2-byte length and message text, so
 * other codes leave ErrorMessage null.
 */
using UnityEngine;

public class Cmd_872 {
    public uint ErrorCode;
    public string ErrorMessage;
    public Cmd_872(ByteArray data)
    {
        ErrorCode = data.ReadUnsignedByte();
        switch (ErrorCode)
        {
            case (uint)OperatingErrorCode.RQ_TOKEN_SAVEFAIL:
                int length = (int)data.ReadUnsignedShort();
                ErrorMessage = data.ReadUTFBytes(length);
                break;
        }
    }
}
