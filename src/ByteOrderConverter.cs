/*
 * Converts short, int, long and uint values between host byte order and network (big-endian) byte
 * order, handing the signed types straight to IPAddress. On a little-endian host each call
 * reverses the bytes, and on a big-endian host each call returns the value unchanged.
 */
using System;
using System.Net;

public class ByteOrderConverter
{
    public static short HostToNetworkOrder(short val)
    {
        return IPAddress.HostToNetworkOrder(val);
    }

    public static short NetworkToHostOrder(short val)
    {
        return IPAddress.NetworkToHostOrder(val);
    }

    public static int HostToNetworkOrder(int val)
    {
        return IPAddress.HostToNetworkOrder(val);
    }

    public static int NetworkToHostOrder(int val)
    {
        return IPAddress.NetworkToHostOrder(val);
    }

    public static long HostToNetworkOrder(long val)
    {
        return IPAddress.HostToNetworkOrder(val);
    }

    public static long NetworkToHostOrder(long val)
    {
        return IPAddress.NetworkToHostOrder(val);
    }

    public static uint HostToNetworkOrder(uint val)
    {
        // IPAddress has no uint overload, so the same 32 bits are read as an int, swapped, and
        // read back as a uint. Values above int.MaxValue survive because only the bit pattern
        // moves. For example, 0x01020304 becomes 0x04030201 on a little-endian host.
        byte[] buffer = BitConverter.GetBytes(val);
        int val32 = BitConverter.ToInt32(buffer, 0);
        int result = IPAddress.HostToNetworkOrder(val32);
        buffer = BitConverter.GetBytes(result);
        return BitConverter.ToUInt32(buffer, 0);
    }

    public static uint NetworkToHostOrder(uint val)
    {
        // Same bit-pattern round trip as HostToNetworkOrder(uint).
        byte[] buffer = BitConverter.GetBytes(val);
        int val32 = BitConverter.ToInt32(buffer, 0);
        int result = IPAddress.NetworkToHostOrder(val32);
        buffer = BitConverter.GetBytes(result);
        return BitConverter.ToUInt32(buffer, 0);
    }
}
