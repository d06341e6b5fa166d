using System.IO;
using proto_structs;
using ProtoBuf;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void MessageSurvivesTheWireFormat()
    {
        var sent = new Boost { id = -3, endAt = 4000000000u };
        var stream = new MemoryStream();
        Serializer.Serialize(stream, sent);
        stream.Position = 0;
        var got = Serializer.Deserialize<Boost>(stream);
        Assert.Equal(-3, got.id);
        Assert.Equal(4000000000u, got.endAt);
    }
}
