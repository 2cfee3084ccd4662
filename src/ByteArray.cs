using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

/// <summary>
/// Growable byte buffer for packet bodies, written by request code and read by the Cmd_N classes.
/// Byte order: every number is little-endian, the same in both directions (the server stand-in uses
/// this class too). Writes always append at the end (Length); reads start at Position, which only
/// the reads move, so a buffer just filled by writes is read from its start.
/// Strings are UTF-8. ReadUTFBytes/WriteUTFBytes use a fixed width: the text is cut or zero padded
/// to that many bytes, and a read stops at the first zero byte. ReadUTF/WriteUTF carry a ushort
/// byte count before the text.
/// </summary>
public class ByteArray
{
    private byte[] buffer;
    private int length;
    private int position;

    public ByteArray()
    {
        buffer = new byte[64];
    }

    public ByteArray(byte[] bytes)
    {
        buffer = new byte[Math.Max(bytes.Length, 64)];
        Array.Copy(bytes, buffer, bytes.Length);
        length = bytes.Length;
    }

    /// <summary>
    /// Read position, from 0 to Length.
    /// </summary>
    public int Position
    {
        get { return position; }
        set { position = Math.Max(0, Math.Min(value, length)); }
    }

    /// <summary>
    /// Number of bytes written.
    /// </summary>
    public int Length
    {
        get { return length; }
    }

    public int BytesAvailable
    {
        get { return length - position; }
    }

    /// <summary>
    /// A copy of the unread rest, from Position to the end; the position does not move.
    /// </summary>
    public byte[] Bytes
    {
        get
        {
            byte[] rest = new byte[length - position];
            Array.Copy(buffer, position, rest, 0, rest.Length);
            return rest;
        }
    }

    /// <summary>
    /// A copy of everything written, whatever the read position.
    /// </summary>
    public byte[] ToArray()
    {
        byte[] all = new byte[length];
        Array.Copy(buffer, all, length);
        return all;
    }

    public void Clear()
    {
        length = 0;
        position = 0;
    }

    #region Read

    private int Take(int count)
    {
        if (count < 0 || position + count > length)
        {
            throw new EndOfStreamException("ByteArray: read of " + count + " bytes at " + position + " past the end " + length);
        }
        int at = position;
        position += count;
        return at;
    }

    public bool ReadBoolean()
    {
        return buffer[Take(1)] != 0;
    }

    public int ReadByte()
    {
        return (sbyte)buffer[Take(1)];
    }

    public uint ReadUnsignedByte()
    {
        return buffer[Take(1)];
    }

    public int ReadShort()
    {
        return BinaryPrimitives.ReadInt16LittleEndian(new ReadOnlySpan<byte>(buffer, Take(2), 2));
    }

    public uint ReadUnsignedShort()
    {
        return BinaryPrimitives.ReadUInt16LittleEndian(new ReadOnlySpan<byte>(buffer, Take(2), 2));
    }

    public int ReadInt()
    {
        return BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(buffer, Take(4), 4));
    }

    public uint ReadUnsignedInt()
    {
        return BinaryPrimitives.ReadUInt32LittleEndian(new ReadOnlySpan<byte>(buffer, Take(4), 4));
    }

    public long ReadLong()
    {
        return BinaryPrimitives.ReadInt64LittleEndian(new ReadOnlySpan<byte>(buffer, Take(8), 8));
    }

    public ulong ReadUnsignedLong()
    {
        return BinaryPrimitives.ReadUInt64LittleEndian(new ReadOnlySpan<byte>(buffer, Take(8), 8));
    }

    public float ReadFloat()
    {
        return BinaryPrimitives.ReadSingleLittleEndian(new ReadOnlySpan<byte>(buffer, Take(4), 4));
    }

    public double ReadDouble()
    {
        return BinaryPrimitives.ReadDoubleLittleEndian(new ReadOnlySpan<byte>(buffer, Take(8), 8));
    }

    /// <summary>
    /// Reads a fixed-width field of length bytes; the text ends at the first zero byte.
    /// </summary>
    public string ReadUTFBytes(int length)
    {
        int at = Take(length);
        int end = Array.IndexOf(buffer, (byte)0, at, length);
        int count = end < 0 ? length : end - at;
        return Encoding.UTF8.GetString(buffer, at, count);
    }

    /// <summary>
    /// Reads a ushort byte count and then that many bytes of text.
    /// </summary>
    public string ReadUTF()
    {
        return ReadUTFBytes((int)ReadUnsignedShort());
    }

    /// <summary>
    /// Copies length bytes (0: all that are left) from the read position onto the end of dest.
    /// </summary>
    public void ReadBytes(ByteArray dest, int length)
    {
        if (length == 0)
        {
            length = BytesAvailable;
        }
        int from = Take(length);
        int at = dest.Grow(length);
        Array.Copy(buffer, from, dest.buffer, at, length);
    }

    #endregion

    #region Write

    private int Grow(int count)
    {
        if (length + count > buffer.Length)
        {
            Array.Resize(ref buffer, Math.Max(buffer.Length * 2, length + count));
        }
        int at = length;
        length += count;
        return at;
    }

    private Span<byte> Next(int count)
    {
        int at = Grow(count);
        return new Span<byte>(buffer, at, count);
    }

    public void WriteBoolean(bool value)
    {
        Next(1)[0] = (byte)(value ? 1 : 0);
    }

    public void WriteByte(int value)
    {
        Next(1)[0] = (byte)value;
    }

    public void WriteUnsignedByte(uint value)
    {
        Next(1)[0] = (byte)value;
    }

    public void WriteShort(int value)
    {
        BinaryPrimitives.WriteInt16LittleEndian(Next(2), (short)value);
    }

    public void WriteUnsignedShort(uint value)
    {
        BinaryPrimitives.WriteUInt16LittleEndian(Next(2), (ushort)value);
    }

    public void WriteInt(int value)
    {
        BinaryPrimitives.WriteInt32LittleEndian(Next(4), value);
    }

    public void WriteUnsignedInt(uint value)
    {
        BinaryPrimitives.WriteUInt32LittleEndian(Next(4), value);
    }

    public void WriteLong(long value)
    {
        BinaryPrimitives.WriteInt64LittleEndian(Next(8), value);
    }

    public void WriteUnsignedLong(ulong value)
    {
        BinaryPrimitives.WriteUInt64LittleEndian(Next(8), value);
    }

    public void WriteFloat(float value)
    {
        BinaryPrimitives.WriteSingleLittleEndian(Next(4), value);
    }

    public void WriteDouble(double value)
    {
        BinaryPrimitives.WriteDoubleLittleEndian(Next(8), value);
    }

    /// <summary>
    /// Writes value into a field of exactly length bytes: zero padded, or cut at a whole character.
    /// </summary>
    public void WriteUTFBytes(string value, int length)
    {
        byte[] text = Encoding.UTF8.GetBytes(value ?? string.Empty);
        int count = Math.Min(text.Length, length);
        // A multi-byte character that does not fit whole is left out.
        while (count > 0 && count < text.Length && (text[count] & 0xC0) == 0x80)
        {
            count--;
        }
        int at = Grow(length);
        Array.Copy(text, 0, buffer, at, count);
        Array.Clear(buffer, at + count, length - count);
    }

    /// <summary>
    /// Writes the text in the named character set (see ENCODE), with no width and no count.
    /// </summary>
    public void WriteUTFBytes(string value, string charSet)
    {
        byte[] text = Encoding.GetEncoding(charSet).GetBytes(value ?? string.Empty);
        WriteBytes(text, 0, text.Length);
    }

    /// <summary>
    /// Writes a ushort byte count and then the text.
    /// </summary>
    public void WriteUTF(string value)
    {
        byte[] text = Encoding.UTF8.GetBytes(value ?? string.Empty);
        WriteUnsignedShort((uint)text.Length);
        WriteBytes(text, 0, text.Length);
    }

    /// <summary>
    /// Appends bytes from offset on, length of them (0: up to the end of the array).
    /// </summary>
    public void WriteBytes(byte[] bytes, int offset = 0, int length = 0)
    {
        if (length == 0)
        {
            length = bytes.Length - offset;
        }
        int at = Grow(length);
        Array.Copy(bytes, offset, buffer, at, length);
    }

    /// <summary>
    /// Appends the bytes of source counted from its start (not its read position), from offset on,
    /// length of them (0: up to its end). The source's read position does not move.
    /// </summary>
    public void WriteBytes(ByteArray source, int offset = 0, int length = 0)
    {
        if (length == 0)
        {
            length = source.length - offset;
        }
        int at = Grow(length);
        Array.Copy(source.buffer, offset, buffer, at, length);
    }

    #endregion
}
