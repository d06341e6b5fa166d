/*
 * Holds one decoded message (payload, handle id, version, optional CRC32) and a fixed 1 MiB
 * receive buffer that collects raw socket bytes under a lock. Write appends incoming bytes. Read
 * and ReadList pass the buffer to BytesWrapper, which moves an index past the bytes it consumed,
 * and the leftover tail is then shifted to the front.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NetKit
{
    public class SocketData
    {
        public byte[] data;
        public short handleId;
        public byte version;

        public uint crc;
        /// <summary>
        /// Process-wide switch; while it is false, CheckCRC accepts every message without hashing
        /// the payload.
        /// </summary>
        public static bool NeedCheckCRC = false;
        public uint GetCRC()
        {
            crc = DamienG.Security.Cryptography.Crc32.Compute(data);
            return crc;
        }

        public bool CheckCRC(uint uncheckedCrc)
        {
            if (!NeedCheckCRC)
            {
                return true;
            }
            GetCRC();
            return DamienG.Security.Cryptography.Crc32.Compute(data) == uncheckedCrc;
        }
    }

    public abstract class SocketDataBuffer
    {
        protected const int BUF_LEN = 1024 * 1024;

        protected object bufferLock = new object();

        /// <summary>
        /// dataLength counts the valid bytes at the start of buffer; every read or write of either
        /// one holds bufferLock.
        /// </summary>
        protected byte[] buffer = new byte[BUF_LEN];
        protected int dataLength;

        protected SocketDataBuffer() { }

        public virtual void Clear()
        {
            lock (bufferLock)
            {
                dataLength = 0;
            }
        }
    }

    public class RecvBuffer : SocketDataBuffer
    {
        public RecvBuffer() { }

        public void Write(byte[] data, int len)
        {
            lock (bufferLock)
            {
                // Rejects rather than truncates: with 1,048,000 bytes held, a 1,000-byte write
                // passes 1,048,576 and throws, leaving the buffer unchanged.
                if (dataLength + len > BUF_LEN)
                {
                    throw new Exception("recv buffer is full");
                }
                Array.Copy(data, 0, buffer, dataLength, len);
                dataLength += len;
            }
        }

        public SocketData Read()
        {
            lock (bufferLock)
            {
                int index = 0;
                SocketData data = BytesWrapper.Unwrap(buffer, ref index, dataLength);
                // index is the number of bytes the unwrap consumed; e.g. 100 held and 60 consumed
                // leaves dataLength 40 and moves bytes 60..99 to the front. Zero leaves the buffer
                // untouched.
                if (index != 0)
                {
                    dataLength -= index;
                    Array.Copy(buffer, index, buffer, 0, Math.Min(dataLength, BUF_LEN - index));
                }

                return data;
            }
        }

        public List<SocketData> ReadList()
        {
            lock (bufferLock)
            {
                int index = 0;
                List<SocketData> ret = BytesWrapper.UnwrapZiped(buffer, ref index, dataLength);
                if (index != 0)
                {
                    dataLength -= index;
                    Array.Copy(buffer, index, buffer, 0, Math.Min(dataLength, BUF_LEN - index));
                }

                return ret;
            }
        }
    }
}
