using System;
using System.Buffers.Binary;
using System.Text;

/// <summary>
/// Reads the raw fields of a packet in order, little-endian. A string is an int byte count followed
/// by that many UTF-8 bytes.
/// </summary>
public class BinarySerializer
{
    private byte[] data;
    private int pos = 0;

    public BinarySerializer(byte[] data)
    {
        this.data = data;
    }

    public int ReadInt()
    {
        return BinaryPrimitives.ReadInt32LittleEndian(Take(4));
    }

    public uint ReadUInt()
    {
        return BinaryPrimitives.ReadUInt32LittleEndian(Take(4));
    }

    public float ReadFloat()
    {
        return BinaryPrimitives.ReadSingleLittleEndian(Take(4));
    }

    public byte ReadByte()
    {
        return Take(1)[0];
    }

    public string ReadString()
    {
        int len = ReadInt();
        return Encoding.UTF8.GetString(Take(len));
    }

    /// <summary>
    /// The next count bytes; reading past the end of the packet throws.
    /// </summary>
    private ReadOnlySpan<byte> Take(int count)
    {
        ReadOnlySpan<byte> bytes = new ReadOnlySpan<byte>(data, pos, count);
        pos += count;
        return bytes;
    }
}
