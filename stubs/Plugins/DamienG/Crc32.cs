// Stand-in for DamienG.Security.Cryptography.Crc32 (the CRC-32 class): hands on to System.IO.Hashing.Crc32, same polynomial and value.
namespace DamienG.Security.Cryptography
{
    public class Crc32
    {
        public static uint Compute(byte[] buffer)
        {
            return System.IO.Hashing.Crc32.HashToUInt32(buffer);
        }
    }
}
