// Stands in for SLua's ByteArray: raw bytes carried between C# and Lua as one object.
namespace SLua
{
    public class ByteArray
    {
        public byte[] data;

        public ByteArray(byte[] data)
        {
            this.data = data;
        }
    }
}
