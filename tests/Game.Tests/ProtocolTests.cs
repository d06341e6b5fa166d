/*
 * Checks two parts of the wire protocol. First, a protobuf round trip of a Boost message keeps a
 * negative id and an unsigned value above int range. Second, RecvBuffer returns a batch of wrapped
 * frames only once all of its bytes have arrived. Batch builds the layout that test feeds in: a
 * 4-byte big-endian length, a compression flag, then the frames, gzipped or not.
 */
using System.IO;
using System.IO.Compression;
using NetKit;
using proto_structs;
using ProtoBuf;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void MessageSurvivesTheWireFormat()
    {
        // 4000000000 is above int.MaxValue, so this checks that endAt keeps its full unsigned
        // range.
        var sent = new Boost { id = -3, endAt = 4000000000u };
        var stream = new MemoryStream();
        Serializer.Serialize(stream, sent);
        // Rewinds the stream so Deserialize reads from the first byte Serialize wrote.
        stream.Position = 0;
        var got = Serializer.Deserialize<Boost>(stream);
        Assert.Equal(-3, got.id);
        Assert.Equal(4000000000u, got.endAt);
    }

    static byte[] Batch(bool zipped, params byte[][] frames)
    {
        var payload = new MemoryStream();
        Stream sink = zipped ? (Stream)new GZipStream(payload, CompressionMode.Compress, true) : payload;
        foreach (byte[] f in frames) sink.Write(f, 0, f.Length);
        // Disposing the GZipStream writes its trailer; leaveOpen true keeps payload usable for
        // ToArray.
        if (zipped) sink.Dispose();
        byte[] body = payload.ToArray();
        var batch = new byte[5 + body.Length];
        // The length counts the flag byte plus the body; a 20-byte body gives 21, written as 00 00
        // 00 15.
        uint len = (uint)(1 + body.Length);
        batch[0] = (byte)(len >> 24); batch[1] = (byte)(len >> 16); batch[2] = (byte)(len >> 8); batch[3] = (byte)len;
        batch[4] = (byte)(zipped ? 1 : 0);
        body.CopyTo(batch, 5);
        return batch;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ReceiveBufferYieldsABatchOnlyOnceItIsWhole(bool zipped)
    {
        byte[] first = BytesWrapper.Wrap(new SocketData { handleId = 1, data = new byte[] { 8, 7 } });
        byte[] second = BytesWrapper.Wrap(new SocketData { handleId = 3, data = new byte[] { 8, 9 } });
        byte[] batch = Batch(zipped, first, second);
        var buffer = new RecvBuffer();

        // Six bytes are the header, the flag and one body byte, so no batch is complete yet.
        buffer.Write(batch, 6);
        Assert.Null(buffer.ReadList());
        byte[] rest = new byte[batch.Length - 6];
        System.Array.Copy(batch, 6, rest, 0, rest.Length);
        buffer.Write(rest, rest.Length);

        var frames = buffer.ReadList();
        Assert.Equal(new short[] { 1, 3 }, frames.ConvertAll(f => f.handleId).ToArray());
        Assert.Equal(new byte[] { 8, 9 }, frames[1].data);
        // The whole batch was consumed, so nothing is left to return.
        Assert.Null(buffer.ReadList());
    }
}
