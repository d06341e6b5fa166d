using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace NetKit
{
    /// <summary>
    /// The wire format of the game socket. All integers are big-endian.
    /// Frame (both directions):  u32 length of what follows (11 - 4 + body length), i16 handleId,
    /// u8 version, u32 CRC32 of the body, then the protobuf body.
    /// Batch (server to client, what the connection reads): u32 length of what follows, u8 zipped
    /// (0 = plain, 1 = GZip), then the payload: one or more frames back to back, GZip-compressed
    /// when zipped is 1.
    /// </summary>
    public static class BytesWrapper
    {
        public const int LENGTH_SIZE = 4;
        public const int FRAME_HEADER_SIZE = 4 + 2 + 1 + 4;
        public const int BATCH_HEADER_SIZE = 4 + 1;

        public static byte[] Wrap(SocketData socketData)
        {
            byte[] body = socketData.data ?? new byte[0];
            socketData.data = body;
            uint crc = socketData.GetCRC();
            byte[] frame = new byte[FRAME_HEADER_SIZE + body.Length];
            WriteUInt(frame, 0, (uint)(FRAME_HEADER_SIZE - LENGTH_SIZE + body.Length));
            frame[4] = (byte)(socketData.handleId >> 8);
            frame[5] = (byte)socketData.handleId;
            frame[6] = socketData.version;
            WriteUInt(frame, 7, crc);
            Array.Copy(body, 0, frame, FRAME_HEADER_SIZE, body.Length);
            return frame;
        }

        /// <summary>
        /// Reads one frame starting at index. Returns null and leaves index alone while the frame
        /// is incomplete; otherwise moves index past it. A frame whose CRC does not match is
        /// consumed and dropped (null).
        /// </summary>
        public static SocketData Unwrap(byte[] buf, ref int index, int len)
        {
            if (len - index < FRAME_HEADER_SIZE)
            {
                return null;
            }
            uint frameLen = ReadUInt(buf, index);
            if (frameLen < FRAME_HEADER_SIZE - LENGTH_SIZE)
            {
                throw new InvalidDataException("bad frame length " + frameLen);
            }
            if (len - index - LENGTH_SIZE < frameLen)
            {
                return null;
            }
            SocketData data = new SocketData();
            data.handleId = (short)((buf[index + 4] << 8) | buf[index + 5]);
            data.version = buf[index + 6];
            uint crc = ReadUInt(buf, index + 7);
            int bodyLen = (int)frameLen - (FRAME_HEADER_SIZE - LENGTH_SIZE);
            data.data = new byte[bodyLen];
            Array.Copy(buf, index + FRAME_HEADER_SIZE, data.data, 0, bodyLen);
            data.crc = crc;
            index += LENGTH_SIZE + (int)frameLen;
            if (!data.CheckCRC(crc))
            {
                DebugLogger.LogError("socket frame " + data.handleId + " dropped: crc mismatch", DebuggerType.Socket);
                return null;
            }
            return data;
        }

        /// <summary>
        /// Reads one batch starting at index. Returns null and leaves index alone while the batch is
        /// incomplete; otherwise moves index past it and returns its frames in order.
        /// </summary>
        public static List<SocketData> UnwrapZiped(byte[] buf, ref int index, int len)
        {
            if (len - index < BATCH_HEADER_SIZE)
            {
                return null;
            }
            uint batchLen = ReadUInt(buf, index);
            if (batchLen < 1)
            {
                throw new InvalidDataException("bad batch length " + batchLen);
            }
            if (len - index - LENGTH_SIZE < batchLen)
            {
                return null;
            }
            bool zipped = buf[index + 4] != 0;
            int payloadLen = (int)batchLen - 1;
            byte[] payload = new byte[payloadLen];
            Array.Copy(buf, index + BATCH_HEADER_SIZE, payload, 0, payloadLen);
            index += LENGTH_SIZE + (int)batchLen;

            if (zipped)
            {
                using (MemoryStream input = new MemoryStream(payload))
                using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
                using (MemoryStream output = new MemoryStream())
                {
                    gzip.CopyTo(output);
                    payload = output.ToArray();
                }
            }

            List<SocketData> ret = new List<SocketData>();
            int pos = 0;
            while (pos < payload.Length)
            {
                int before = pos;
                SocketData data = Unwrap(payload, ref pos, payload.Length);
                if (pos == before)
                {
                    throw new InvalidDataException("truncated frame in batch");
                }
                if (data != null)
                {
                    ret.Add(data);
                }
            }
            return ret;
        }

        private static uint ReadUInt(byte[] buf, int offset)
        {
            return ((uint)buf[offset] << 24) | ((uint)buf[offset + 1] << 16) | ((uint)buf[offset + 2] << 8) | buf[offset + 3];
        }

        private static void WriteUInt(byte[] buf, int offset, uint val)
        {
            buf[offset] = (byte)(val >> 24);
            buf[offset + 1] = (byte)(val >> 16);
            buf[offset + 2] = (byte)(val >> 8);
            buf[offset + 3] = (byte)val;
        }
    }
}
