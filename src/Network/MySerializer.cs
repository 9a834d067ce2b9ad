/*
 * Turns message objects into payloads and back. Serialize writes a 4-byte header from the class's
 * [Cmd] attribute, then the protobuf-net body. Parse splits a received payload into a CmdInfo, and
 * Deserialize reads that body as whatever type the handler names.
 */
using System;
using System.IO;
using ProtoBuf;

/// <summary>
/// Message payloads: 2 bytes little-endian Cmd, 2 bytes little-endian Param, then the protobuf-net
/// body. Cmd and Param come from the message class's [Cmd] attribute.
/// </summary>
public static class MySerializer
{
    const int HeadSize = 4;

    public static byte[] Serialize(object msg)
    {
        // The message class must carry [Cmd]; without it cmd is null and the header writes below
        // throw.
        CmdAttribute cmd = (CmdAttribute)Attribute.GetCustomAttribute(msg.GetType(), typeof(CmdAttribute));
        using (MemoryStream stream = new MemoryStream())
        {
            WriteUShort(stream, (int)cmd.Cmd);
            WriteUShort(stream, cmd.Param);
            Serializer.NonGeneric.Serialize(stream, msg);
            return stream.ToArray();
        }
    }

    public static T Deserialize<T>(byte[] body)
    {
        using (MemoryStream stream = new MemoryStream(body))
        {
            return Serializer.Deserialize<T>(stream);
        }
    }

    public static CmdInfo Parse(byte[] payload)
    {
        CmdInfo info = new CmdInfo();
        // Both header fields are little-endian 16-bit: bytes 02 00 05 01 give Cmd 2 and Param
        // 0x0105 = 261. A payload shorter than 4 bytes throws here.
        info.Cmd = payload[0] | (payload[1] << 8);
        info.Param = payload[2] | (payload[3] << 8);
        info.body = new byte[payload.Length - HeadSize];
        Array.Copy(payload, HeadSize, info.body, 0, info.body.Length);
        return info;
    }

    static void WriteUShort(Stream stream, int value)
    {
        // Only the low 16 bits are written: 261 becomes 05 01.
        stream.WriteByte((byte)value);
        stream.WriteByte((byte)(value >> 8));
    }
}
