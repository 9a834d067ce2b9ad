using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace Network
{
    /// <summary>
    /// One TCP connection to a server (login or game). A frame is a 4-byte little-endian payload
    /// length, a flags byte (1 = a CRC32 of the payload follows the payload), the payload, then the
    /// CRC when flagged. A background thread reads frames and queues their payloads; the main
    /// thread takes them with TryReceive.
    /// </summary>
    public class NetConnection
    {
        public const byte FlagCRC = 1;
        const int ConnectTimeout = 3000;

        private TcpClient client;
        private NetworkStream stream;
        // Guards client, stream and the queue.
        private readonly Queue<byte[]> received = new Queue<byte[]>();
        private static uint[] crcTable;

        /// <summary>
        /// Drops any earlier connection, then connects. Returns false when the server cannot be
        /// reached in time.
        /// </summary>
        public bool Connect(string ip, int port)
        {
            Quit();
            TcpClient tcp = new TcpClient();
            try
            {
                if (!tcp.ConnectAsync(ip, port).Wait(ConnectTimeout))
                {
                    tcp.Close();
                    return false;
                }
            }
            catch (AggregateException e)
            {
                Debug.Log("connect " + ip + ":" + port + " failed: " + e.InnerException.Message);
                tcp.Close();
                return false;
            }
            NetworkStream s = tcp.GetStream();
            lock (received)
            {
                client = tcp;
                stream = s;
            }
            Thread reader = new Thread(() => ReadLoop(tcp, s));
            reader.IsBackground = true;
            reader.Start();
            return true;
        }

        public void Send(byte[] data)
        {
            Write(data, true);
        }

        public void SendNoCRC(byte[] data)
        {
            Write(data, false);
        }

        /// <summary>
        /// Closes the connection and forgets what it had queued; later sends go nowhere.
        /// </summary>
        public void Quit()
        {
            lock (received)
            {
                if (client != null)
                    client.Close();
                client = null;
                stream = null;
                received.Clear();
            }
        }

        /// <summary>
        /// Takes the oldest received payload, split into its command header and body.
        /// </summary>
        public bool TryReceive(out CmdInfo cmd)
        {
            byte[] payload = null;
            lock (received)
            {
                if (received.Count > 0)
                    payload = received.Dequeue();
            }
            cmd = payload == null ? null : MySerializer.Parse(payload);
            return payload != null;
        }

        void Write(byte[] data, bool crc)
        {
            NetworkStream s;
            lock (received)
                s = stream;
            if (s == null)
                return;
            try
            {
                WriteFrame(s, data, crc);
            }
            catch (IOException e)
            {
                Debug.Log("send failed: " + e.Message);
            }
            catch (ObjectDisposedException) { }
        }

        void ReadLoop(TcpClient tcp, NetworkStream s)
        {
            byte[] payload;
            try
            {
                while (ReadFrame(s, out payload))
                {
                    if (payload == null)
                        continue;
                    lock (received)
                    {
                        // A connection already quit or replaced queues nothing more.
                        if (client != tcp)
                            return;
                        received.Enqueue(payload);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        public static void WriteFrame(Stream s, byte[] payload, bool crc)
        {
            byte[] frame = new byte[5 + payload.Length + (crc ? 4 : 0)];
            BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(frame, 0, 4), payload.Length);
            frame[4] = crc ? FlagCRC : (byte)0;
            Array.Copy(payload, 0, frame, 5, payload.Length);
            if (crc)
                BinaryPrimitives.WriteUInt32LittleEndian(new Span<byte>(frame, 5 + payload.Length, 4), CRC32(payload));
            s.Write(frame, 0, frame.Length);
            s.Flush();
        }

        /// <summary>
        /// Reads one frame. Returns false at the end of the stream; payload is null when the
        /// frame's CRC does not match (the frame is dropped).
        /// </summary>
        public static bool ReadFrame(Stream s, out byte[] payload)
        {
            payload = null;
            byte[] head = ReadBytes(s, 5);
            if (head == null)
                return false;
            byte[] data = ReadBytes(s, BinaryPrimitives.ReadInt32LittleEndian(head));
            if (data == null)
                return false;
            if ((head[4] & FlagCRC) != 0)
            {
                byte[] crc = ReadBytes(s, 4);
                if (crc == null)
                    return false;
                if (BinaryPrimitives.ReadUInt32LittleEndian(crc) != CRC32(data))
                {
                    Debug.Log("frame dropped: bad CRC");
                    return true;
                }
            }
            payload = data;
            return true;
        }

        static byte[] ReadBytes(Stream s, int count)
        {
            byte[] buf = new byte[count];
            int got = 0;
            while (got < count)
            {
                int n = s.Read(buf, got, count - got);
                if (n <= 0)
                    return null;
                got += n;
            }
            return buf;
        }

        /// <summary>
        /// CRC-32 (IEEE, reflected polynomial 0xEDB88320), as zlib computes it.
        /// </summary>
        public static uint CRC32(byte[] data)
        {
            if (crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    table[i] = c;
                }
                crcTable = table;
            }
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < data.Length; i++)
                crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFF;
        }
    }
}
